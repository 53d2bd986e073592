/*
 * Drives the connection through the main window as a user would, checking the status bar text, the
 * Connect menu item and the database buttons after each step. Each test runs its body in its own
 * process against poker_test, with the registry settings set up by Db, so every test starts from
 * known values.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace PokerLogger.Tests {
	public class ConnectionTests {
		[Fact]
		public void ConnectionSettingsConnectAndComeBackAtTheNextStart() {
			if(Program.RunInOwnProcess(this)) return;
			Db.ClearSettings();
			List<string> messages;
			MainForm main = Db.Start(out messages);

			Priv.Call(main, "miConnection_Click");
			ConnSettingsForm settings = Application.OpenForms.OfType<ConnSettingsForm>().Single();
			Priv.Get<RadioButton>(settings, "radMySQL").Checked = true;
			Priv.Get<TextBox>(settings, "txtMySQLServer").Text = "localhost";
			Priv.Get<TextBox>(settings, "txtMySQLDatabase").Text = Db.Database;
			Priv.Get<TextBox>(settings, "txtMySQLUsername").Text = "poker";
			Priv.Get<TextBox>(settings, "txtMySQLPassword").Text = "poker";
			// Clicking OK in the settings dialog is expected to connect without showing any
			// message box.
			Assert.Empty(Dialogs.Answer(() => Priv.Call(settings, "butOK_Click")));

			Assert.Equal("Connected", main.sbConnection.Text);
			Assert.Equal("Disconnect", main.miConnect.Text);
			Assert.True(Priv.Get<Button>(main, "butBankTrans").Enabled);
			Assert.Equal("2", main.statusBar.Panels[2].Text);
			string info = Dialogs.Answer(() => Priv.Call(main, "miDBInfo_Click")).Single();
			// The prefix matches the string mysqlConn builds and stops before UID, so the username
			// and password are not part of the check.
			Assert.StartsWith("DRIVER={MySQL ODBC 3.51 Driver};SERVER=localhost;DATABASE=poker_test;", info);
			Assert.EndsWith("\n" + Db.Database + "\n", info);

			// File > Connect toggles the connection.
			Priv.Call(main, "miConnect_Click");
			Assert.Equal("Disconnected", main.sbConnection.Text);
			Assert.Equal("Connect", main.miConnect.Text);
			Priv.Call(main, "miConnect_Click");
			Assert.Equal("Connected", main.sbConnection.Text);

			// A second main window is started without touching the settings and connects at once.
			// This works only because the dialog stored its settings, which are read at start.
			// Db.Start also fails if any message was shown.
			main = Db.Start();
			Assert.True(main.getdbConnection().isConnected());
			Assert.Equal("Connected", main.sbConnection.Text);
		}

		[Fact]
		public void IdleTimeoutDisconnectsAndTheNextQueryConnectsAgain() {
			if(Program.RunInOwnProcess(this)) return;
			Db.SaveSettings("poker");
			MainForm main = Db.Start();

			// Calls the timer handler directly instead of waiting out the two-minute idle timeout
			// that dbConn sets.
			Priv.Call(main, "timTimeout_Tick");
			Assert.False(main.getdbConnection().isConnected());
			Assert.Equal("Disconnected", main.sbConnection.Text);
			// An idle disconnect leaves the buttons on, unlike a failed connect.
			Assert.True(Priv.Get<Button>(main, "butBankTrans").Enabled);

			// executeSelectQuery goes through createCommand, which reconnects when isConnected is
			// false. The reader is closed so it does not stay open.
			main.getdbConnection().executeSelectQuery("SELECT cid FROM clients").Close();
			Assert.True(main.getdbConnection().isConnected());
			Assert.Equal("Connected", main.sbConnection.Text);
		}

		[Fact]
		public void WrongPasswordShowsTheErrorAndLeavesTheButtonsOff() {
			if(Program.RunInOwnProcess(this)) return;
			Db.SaveSettings("wrong");
			List<string> messages;
			MainForm main = Db.Start(out messages);

			// connect shows the msgError text, a colon and the driver's message, and msgError is
			// expected to read Error.
			Assert.StartsWith("Error: ", messages.Single());
			Assert.Contains("Access denied for user 'poker'@'localhost'", messages.Single());
			Assert.False(main.getdbConnection().isConnected());
			Assert.Equal("Disconnected", main.sbConnection.Text);
			Assert.False(Priv.Get<Button>(main, "butBankTrans").Enabled);
		}
	}
}
