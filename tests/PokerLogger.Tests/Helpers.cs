using System;
using System.Collections.Generic;
using System.Data.Odbc;
using System.IO;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using Microsoft.Win32;

namespace PokerLogger.Tests {
	/// <summary>
	/// Answers the modal dialogs that an action opens, in order: a DialogResult closes a message
	/// box with that result, a string is typed as the file name of a file dialog
	/// and accepted (null accepts the name the dialog offers).
	/// Returns the texts of the message boxes that were shown.
	/// </summary>
	public static class Dialogs {
		private const BindingFlags Any = BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public;

		public static List<string> Answer(Action action, params object[] answers) {
			List<string> texts = new List<string>();
			Queue<object> queue = new Queue<object>(answers);
			Timer timer = new Timer();
			timer.Interval = 50;
			timer.Tick += delegate {
				// The newest dialog first: a file dialog's overwrite question opens over it.
				for(int i = Application.OpenForms.Count - 1; i >= 0; i--) {
					Form form = Application.OpenForms[i];
					if(!form.Visible || !form.Modal || form.DialogResult != DialogResult.None)
						continue;
					if(form.GetType().Name == "MessageBoxForm") {
						texts.Add(form.GetType().GetField("msgbox_text", Any).GetValue(form).ToString());
						form.DialogResult = queue.Count > 0 ? (DialogResult)queue.Dequeue() : DialogResult.OK;
					} else if(form.GetType().Name == "DialogForm") {
						object dialog = form.GetType().GetField("owner", Any).GetValue(form);
						string name = (string)queue.Dequeue();
						if(name != null)
							((ComboBox)typeof(FileDialog).GetField("fileNameComboBox", Any).GetValue(dialog)).Text = name;
						// Clicked after this tick, so that the timer goes on to answer a question the click asks.
						form.BeginInvoke((MethodInvoker)((Button)typeof(FileDialog).GetField("openSaveButton", Any).GetValue(dialog)).PerformClick);
					}
					return;
				}
			};
			timer.Start();
			try {
				action();
			} finally {
				timer.Stop();
			}
			return texts;
		}
	}

	/// <summary>
	/// Reaches the program's private members, as the designer's event wiring does.
	/// </summary>
	public static class Priv {
		private const BindingFlags Any = BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public;

		public static T Get<T>(object obj, string field) {
			return (T)obj.GetType().GetField(field, Any).GetValue(obj);
		}

		public static void Call(object obj, string method, params object[] args) {
			MethodInfo info = obj.GetType().GetMethod(method, Any);
			if(args.Length == 0 && info.GetParameters().Length == 2)
				args = new object[] { obj, EventArgs.Empty };
			try {
				info.Invoke(obj, args);
			} catch(TargetInvocationException exc) {
				System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(exc.InnerException).Throw();
			}
		}
	}

	/// <summary>
	/// The test database poker_test (made by setup.sh) and the program's settings in the registry.
	/// </summary>
	public static class Db {
		public const string Database = "poker_test";
		public static readonly string LangFolder = Path.Combine(Application.StartupPath, "lang");

		public static void Reset() {
			Exec("DELETE FROM clients");
			Exec("DELETE FROM banktrans");
			Exec("DELETE FROM gametrans");
		}

		public static int Exec(string sql) {
			using(OdbcConnection conn = Open()) {
				return new OdbcCommand(sql, conn).ExecuteNonQuery();
			}
		}

		public static object Scalar(string sql) {
			using(OdbcConnection conn = Open()) {
				return new OdbcCommand(sql, conn).ExecuteScalar();
			}
		}

		private static OdbcConnection Open() {
			OdbcConnection conn = new OdbcConnection("DRIVER={MySQL ODBC 3.51 Driver};SERVER=localhost;DATABASE=" + Database + ";UID=poker;PASSWORD=poker;OPTION=3");
			conn.Open();
			return conn;
		}

		/// <summary>
		/// Leaves the settings as on a first start.
		/// </summary>
		public static void ClearSettings() {
			RegistryKey software = Registry.CurrentUser.CreateSubKey("Software");
			if(software.OpenSubKey("Poker") != null)
				software.DeleteSubKeyTree("Poker");
			Directory.CreateDirectory(LangFolder);
			foreach(string file in Directory.GetFiles(LangFolder))
				File.Delete(file);
		}

		/// <summary>
		/// Saves the settings of the test database as the connection dialog does.
		/// </summary>
		public static void SaveSettings(string password) {
			ClearSettings();
			RegistryKey poker = Registry.CurrentUser.CreateSubKey("Software").CreateSubKey("Poker");
			poker.SetValue("DBInterface", "MySQL");
			poker.SetValue("MySQL-Server", "localhost");
			poker.SetValue("MySQL-Username", "poker");
			poker.SetValue("MySQL-Password", Convert.ToBase64String(Encoding.UTF7.GetBytes(password)));
			poker.SetValue("MySQL-Database", Database);
		}

		/// <summary>
		/// Starts the main window and returns it with the texts of the messages its start showed.
		/// </summary>
		public static MainForm Start(out List<string> messages) {
			MainForm main = new MainForm();
			messages = Dialogs.Answer(main.Show);
			return main;
		}

		public static MainForm Start() {
			List<string> messages;
			MainForm main = Start(out messages);
			Xunit.Assert.Empty(messages);
			return main;
		}
	}
}
