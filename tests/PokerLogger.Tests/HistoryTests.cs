/*
 * Checks the history window: listing bank and game transactions, loading a selected entry into the
 * edit fields, updating it, refusing bad field values and deleting selected or checked entries.
 * Each test fills poker_test with fixed ids, opens the window from the main window's menu handler,
 * and reads the results back from both the database and the list. The expected entry texts hold
 * the date, a start time for games, then ID and the row id. Amounts are expected with a comma as
 * the decimal separator.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace PokerLogger.Tests {
	public class HistoryTests {
		[Fact]
		public void HistoryShowsChangesAndDeletesABankTransaction() {
			if(Program.RunInOwnProcess(this)) return;
			Db.SaveSettings("poker");
			Db.Reset();
			// Client ids with a gap, as after a client was deleted.
			Db.Exec("INSERT INTO clients (cid, name) VALUES (2, 'Bob'), (5, 'Carol')");
			// Type 1 is a withdrawal, so with no deposits or games the balance is 0 - 12.5 + 0 =
			// -12.5.
			Db.Exec("INSERT INTO banktrans (bid, type, datestamp, transvalue, rate, client) VALUES (7, 1, '2026-03-04', 12.5, 1, 5)");
			MainForm main = Db.Start();
			Assert.Equal("-12,5", Priv.Get<Label>(main, "lblBalance").Text);

			Priv.Call(main, "miShowHistory_Click");
			HistoryForm history = Application.OpenForms.OfType<HistoryForm>().Single();
			CheckedListBox list = Priv.Get<CheckedListBox>(history, "listBoxHistory");
			// One entry, built from the date and the bid.
			Assert.Equal(new object[] { "2026-03-04 ID: 7" }, list.Items.Cast<object>());
			list.SelectedIndex = 0;
			// Carol is second in the client list while her cid is 5, so seeing "5: Carol" here
			// shows the entry was matched by id.
			Assert.Equal("5: Carol", history.cmbBankClient.Text);
			// Index 1 of the type combo matches the stored type 1.
			Assert.Equal(1, Priv.Get<ComboBox>(history, "cmbBankType").SelectedIndex);
			Assert.Equal("12,5", Priv.Get<TextBox>(history, "txtBankValue").Text);

			Priv.Get<TextBox>(history, "txtBankValue").Text = "20";
			Assert.Equal(new[] { "Transaction updated!" }, Dialogs.Answer(() => Priv.Call(history, "butUpdate_Click")));
			Assert.Equal(20.0, Convert.ToDouble(Db.Scalar("SELECT transvalue FROM banktrans WHERE bid = 7")));
			// A client written as its list position would give 1 here instead of 5.
			Assert.Equal(5, Convert.ToInt32(Db.Scalar("SELECT client FROM banktrans WHERE bid = 7")));
			// On Windows the reload clears the selection, which loads nothing.
			list.SelectedIndex = 0;
			list.SelectedIndex = -1;

			list.SelectedIndex = 0;
			// Yes confirms the delete; Last takes the final message shown.
			Assert.Equal("Transaktionen tog bort!", Dialogs.Answer(() => Priv.Call(history, "butDelete_Click"), DialogResult.Yes).Last());
			Assert.Equal(0, Convert.ToInt32(Db.Scalar("SELECT COUNT(*) FROM banktrans")));
			// The list is emptied along with the table.
			Assert.Empty(list.Items);

			history.Close();
			// Closing the history window is expected to refresh the main window's balance, now
			// that no transaction is left.
			Assert.Equal("0", Priv.Get<Label>(main, "lblBalance").Text);
		}

		[Fact]
		public void HistoryGameEntryKeepsItsClientAndRefusesBadValues() {
			if(Program.RunInOwnProcess(this)) return;
			Db.SaveSettings("poker");
			Db.Reset();
			Db.Exec("INSERT INTO clients (cid, name) VALUES (2, 'Bob'), (5, 'Carol')");
			Db.Exec("INSERT INTO gametrans (gid, type, client, chipvalue, endvalue, datestamp, numtables, tablesize, smallblind, bigblind, gamelimit, timestart, timestop, comment) "
				+ "VALUES (3, 2, 5, 100, 90, '2026-03-04', 2, NULL, 0.5, 1, 3, '21:30', '23:00', 'late')");
			MainForm main = Db.Start();

			Priv.Call(main, "miShowHistory_Click");
			HistoryForm history = Application.OpenForms.OfType<HistoryForm>().Single();
			// Tab 1 holds the game transactions.
			Priv.Get<TabControl>(history, "tabHistory").SelectedIndex = 1;
			// Setting SelectedIndex does not raise the tab's Click event, so the click handler is
			// called by hand.
			Priv.Call(history, "tabHistory_Click");
			CheckedListBox list = Priv.Get<CheckedListBox>(history, "listBoxHistory");
			// Game entries add the start time after the date.
			Assert.Equal(new object[] { "2026-03-04 21:30:00 ID: 3" }, list.Items.Cast<object>());
			list.SelectedIndex = 0;
			Assert.Equal("5: Carol", history.cmbGameClient.Text);
			// The stored table size is NULL, yet the combo is expected to show 7; the later update
			// stores 7 in its place.
			Assert.Equal("7", Priv.Get<ComboBox>(history, "cmbGameTableSize").Text);
			// Limit 3 is shown as its number followed by its name.
			Assert.Equal("3: Fixed Limit", Priv.Get<ComboBox>(history, "cmbGameLimit").Text);

			Priv.Get<TextBox>(history, "txtGameChipValue").Text = "abc";
			Assert.Equal(new[] { "Check field values!" }, Dialogs.Answer(() => Priv.Call(history, "butUpdate_Click")));
			// The refused update leaves the stored chip value at 100.
			Assert.Equal(100.0, Convert.ToDouble(Db.Scalar("SELECT chipvalue FROM gametrans WHERE gid = 3")));
			Priv.Get<ComboBox>(history, "cmbGameTableSize").Text = "";
			// An empty table size is refused the same way as a chip value that is not a number.
			Assert.Equal(new[] { "Check field values!" }, Dialogs.Answer(() => Priv.Call(history, "butUpdate_Click")));
			Priv.Get<ComboBox>(history, "cmbGameTableSize").Text = "7";

			Priv.Get<TextBox>(history, "txtGameChipValue").Text = "80";
			Assert.Equal(new[] { "Transaction updated!" }, Dialogs.Answer(() => Priv.Call(history, "butUpdate_Click")));
			Assert.Equal(80.0, Convert.ToDouble(Db.Scalar("SELECT chipvalue FROM gametrans WHERE gid = 3")));
			Assert.Equal(5, Convert.ToInt32(Db.Scalar("SELECT client FROM gametrans WHERE gid = 3")));
			// The NULL table size is replaced by the 7 the form showed.
			Assert.Equal(7, Convert.ToInt32(Db.Scalar("SELECT tablesize FROM gametrans WHERE gid = 3")));
			history.Close();
		}

		[Fact]
		public void DeleteWithSeveralCheckedRemovesTheSelectedOrTheCheckedEntries() {
			if(Program.RunInOwnProcess(this)) return;
			Db.SaveSettings("poker");
			Db.Reset();
			// Four deposits for client 1 on consecutive dates, so the list runs from ID 1 to ID 4.
			Db.Exec("INSERT INTO banktrans (bid, type, datestamp, transvalue, rate, client) VALUES (1, 0, '2026-03-01', 1, 1, 1), (2, 0, '2026-03-02', 2, 1, 1), (3, 0, '2026-03-03', 3, 1, 1), (4, 0, '2026-03-04', 4, 1, 1)");
			MainForm main = Db.Start();
			Priv.Call(main, "miShowHistory_Click");
			HistoryForm history = Application.OpenForms.OfType<HistoryForm>().Single();
			CheckedListBox list = Priv.Get<CheckedListBox>(history, "listBoxHistory");

			// Yes takes the selected entry alone.
			list.SetItemChecked(0, true);
			list.SetItemChecked(1, true);
			list.SelectedIndex = 3;
			// Both question boxes are answered Yes. Only the selected ID 4 goes, while the checked
			// IDs 1 and 2 remain.
			Assert.Equal("Transaktionen tog bort!", Dialogs.Answer(() => Priv.Call(history, "butDelete_Click"), DialogResult.Yes, DialogResult.Yes).Last());
			Assert.Equal(new object[] { "2026-03-01 ID: 1", "2026-03-02 ID: 2", "2026-03-03 ID: 3" }, list.Items.Cast<object>());

			// No takes the checked entries and leaves the selected one.
			list.SetItemChecked(0, true);
			// Entries 0 and 1 are checked again, now with ID 3 selected.
			list.SetItemChecked(1, true);
			list.SelectedIndex = 2;
			Assert.Equal("2 transaktion(er) togs bort!", Dialogs.Answer(() => Priv.Call(history, "butDelete_Click"), DialogResult.No, DialogResult.Yes).Last());
			// IDs 1 and 2 are removed and the selected ID 3 is left.
			Assert.Equal(new object[] { "2026-03-03 ID: 3" }, list.Items.Cast<object>());
			history.Close();
		}
	}
}
