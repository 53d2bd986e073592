using System;
using System.Diagnostics;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

// The tests share the test database and the settings, so they run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace PokerLogger.Tests {
	/// <summary>
	/// The program reads its files beside the exe that started the process (Application.StartupPath),
	/// which in the test host is the SDK's folder. So each test runs its body again in a process of
	/// this exe, which the build puts beside PokerLogger.exe, default_lang.xml and lang/.
	/// </summary>
	public static class Program {
		private static bool inProgram;

		[STAThread]
		public static int Main(string[] args) {
			inProgram = true;
			try {
				Type type = typeof(Program).Assembly.GetType(args[0]);
				type.GetMethod(args[1]).Invoke(Activator.CreateInstance(type), null);
				return 0;
			} catch(TargetInvocationException exc) {
				Console.WriteLine(exc.InnerException);
				return 1;
			}
		}

		/// <summary>
		/// In the test host: runs the calling test in a process of this exe and returns true.
		/// In that process: returns false, so the test body runs.
		/// </summary>
		public static bool RunInOwnProcess(object test, [System.Runtime.CompilerServices.CallerMemberName] string method = "") {
			if(inProgram)
				return false;
			ProcessStartInfo start = new ProcessStartInfo("mono", "\"" + System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "PokerLogger.Tests.exe") + "\" " + test.GetType().FullName + " " + method);
			start.UseShellExecute = false;
			start.RedirectStandardOutput = true;
			start.RedirectStandardError = true;
			using(Process process = Process.Start(start)) {
				System.Threading.Tasks.Task<string> output = process.StandardOutput.ReadToEndAsync();
				System.Threading.Tasks.Task<string> error = process.StandardError.ReadToEndAsync();
				bool exited = process.WaitForExit(120000);
				if(!exited)
					process.Kill();
				Assert.True(exited && process.ExitCode == 0, method + (exited ? " failed:\n" : " timed out:\n") + output.Result + error.Result);
			}
			return true;
		}
	}
}
