/*
 * Drives the main window's bank and game transaction handlers and the history window's update,
 * then checks the statistics labels, client combo boxes, saved settings and stored database rows.
 * Each test saves settings for the poker database and resets it before Db.Start, and its body runs
 * only when Program.RunInOwnProcess returns false. Dialogs.Answer runs a handler and returns the
 * texts of the message boxes it raised.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Microsoft.Win32;
using Xunit;

namespace PokerLogger.Tests {
	public class TransactionTests {
		[Fact]
		public void BankTransactionsWithANewClientChangeTheStatistics() {
			if(Program.RunInOwnProcess(this)) return;
			Db.SaveSettings("poker");
			Db.Reset();
			MainForm main = Db.Start();
			Assert.Equal("0", Priv.Get<Label>(main, "lblBalance").Text);

			// A name not in the list creates a client, which then appears as "1: Alice" in both
			// the bank and game combo boxes.
			main.cmbBankClient.Text = "Alice";
			Priv.Get<TextBox>(main, "txtValue").Text = "100.5";
			Priv.Get<TextBox>(main, "txtRate").Text = "1";
			Assert.Equal(new[] { "Transaction OK!" }, Dialogs.Answer(() => Priv.Call(main, "butBankTrans_Click")));
			Assert.Equal(new object[] { "1: Alice" }, main.cmbBankClient.Items.Cast<object>());
			Assert.Equal(new object[] { "1: Alice" }, main.cmbGameClient.Items.Cast<object>());

			// Index 1 of the bank type is a withdrawal, as lblWithdrawals later shows; the
			// existing client is picked by its "id: name" entry.
			Priv.Get<ComboBox>(main, "cmbBankType").SelectedIndex = 1;
			main.cmbBankClient.Text = "1: Alice";
			Priv.Get<TextBox>(main, "txtValue").Text = "40";
			Priv.Get<TextBox>(main, "txtRate").Text = "1";
			Assert.Equal(new[] { "Transaction OK!" }, Dialogs.Answer(() => Priv.Call(main, "butBankTrans_Click")));

			Assert.Equal("100,5", Priv.Get<Label>(main, "lblDeposits").Text);
			Assert.Equal("40", Priv.Get<Label>(main, "lblWithdrawals").Text);
			// Balance is deposits minus withdrawals, 100.5 - 40 = 60.5, shown with a comma decimal
			// separator like the other labels.
			Assert.Equal("60,5", Priv.Get<Label>(main, "lblBalance").Text);
			Assert.Equal(2, Convert.ToInt32(Db.Scalar("SELECT COUNT(*) FROM banktrans WHERE client = 1")));
			Assert.Equal(1, Convert.ToInt32(Db.Scalar("SELECT COUNT(*) FROM clients")));
		}

		[Fact]
		public void GameTransactionPastMidnightCountsProfitAndPlaytime() {
			if(Program.RunInOwnProcess(this)) return;
			Db.SaveSettings("poker");
			Db.Reset();
			MainForm main = Db.Start();

			main.cmbGameClient.Text = "Bob";
			Priv.Get<TextBox>(main, "txtChipValue").Text = "100";
			Priv.Get<TextBox>(main, "txtEndValue").Text = "250";
			Priv.Get<TextBox>(main, "txtSmallBlind").Text = "0,5";
			Priv.Get<TextBox>(main, "txtBigBlind").Text = "1";
			Priv.Get<DateTimePicker>(main, "dtpTimeStart").Value = DateTime.Today.AddHours(23.5);
			// A stop at 01:00 on the same day as the 23:30 start is earlier, so play runs past
			// midnight and counts as 1h 30min.
			Priv.Get<DateTimePicker>(main, "dtpTimeStop").Value = DateTime.Today.AddHours(1);
			Assert.Equal(new[] { "Transaction OK!" }, Dialogs.Answer(() => Priv.Call(main, "butGameTrans_Click")));

			Assert.Equal("150", Priv.Get<Label>(main, "lblProfit").Text);
			Assert.Equal("1h 30min", Priv.Get<Label>(main, "lblHoursPlayed").Text);
			// Profit is end value minus chip value, 250 - 100 = 150, and 150 over 1.5 hours gives
			// 100 per hour.
			Assert.Equal("100", Priv.Get<Label>(main, "lblProfitHour").Text);
			Assert.Equal(new object[] { "1: Bob" }, main.cmbGameClient.Items.Cast<object>());
			// The small blind is written as text to the current user's Software\Poker key.
			Assert.Equal("0,5", Registry.CurrentUser.OpenSubKey("Software\\Poker").GetValue("SmallBlind"));

			main.cmbGameClient.Text = "1: Bob";
			Priv.Get<ComboBox>(main, "cmbNumTables").Text = "";
			// An empty table count is rejected with a message starting "Check field values!" and
			// adds no row, so gametrans keeps its one row.
			Assert.StartsWith("Check field values!", Dialogs.Answer(() => Priv.Call(main, "butGameTrans_Click")).Single());
			Assert.Equal(1, Convert.ToInt32(Db.Scalar("SELECT COUNT(*) FROM gametrans")));
		}

		[Fact]
		public void DecimalsAndDatesAreStoredUnderAPointDecimalCulture() {
			if(Program.RunInOwnProcess(this)) return;
			// Under en-US, "12.5" parses with a point, and the stored values and dates must match
			// exactly.
			Thread.CurrentThread.CurrentCulture = new CultureInfo("en-US");
			Db.SaveSettings("poker");
			Db.Reset();
			MainForm main = Db.Start();
			DateTime day = new DateTime(2026, 3, 4);

			main.cmbBankClient.Text = "Alice";
			Priv.Get<DateTimePicker>(main, "dtpBank").Value = day;
			Priv.Get<TextBox>(main, "txtValue").Text = "12.5";
			Priv.Get<TextBox>(main, "txtRate").Text = "1";
			Assert.Equal(new[] { "Transaction OK!" }, Dialogs.Answer(() => Priv.Call(main, "butBankTrans_Click")));
			Assert.Equal(12.5, Convert.ToDouble(Db.Scalar("SELECT transvalue FROM banktrans")));
			Assert.Equal(day, Db.Scalar("SELECT datestamp FROM banktrans"));

			main.cmbGameClient.Text = "1: Alice";
			Priv.Get<DateTimePicker>(main, "dtpGame").Value = day;
			Priv.Get<TextBox>(main, "txtChipValue").Text = "100.5";
			Priv.Get<TextBox>(main, "txtEndValue").Text = "90";
			Priv.Get<TextBox>(main, "txtSmallBlind").Text = "0.5";
			Priv.Get<TextBox>(main, "txtBigBlind").Text = "1";
			Assert.Equal(new[] { "Transaction OK!" }, Dialogs.Answer(() => Priv.Call(main, "butGameTrans_Click")));
			Assert.Equal(100.5, Convert.ToDouble(Db.Scalar("SELECT chipvalue FROM gametrans")));
			Assert.Equal(day, Db.Scalar("SELECT datestamp FROM gametrans"));

			// The history window writes them back the same way.
			Priv.Call(main, "miShowHistory_Click");
			HistoryForm history = Application.OpenForms.OfType<HistoryForm>().Single();
			CheckedListBox list = Priv.Get<CheckedListBox>(history, "listBoxHistory");
			list.SelectedIndex = 0;
			Priv.Get<TextBox>(history, "txtBankValue").Text = "20.25";
			// Row 0 of the bank list is the only transaction; changing its value must leave the
			// stored date unchanged.
			Assert.Equal(new[] { "Transaction updated!" }, Dialogs.Answer(() => Priv.Call(history, "butUpdate_Click")));
			Assert.Equal(20.25, Convert.ToDouble(Db.Scalar("SELECT transvalue FROM banktrans")));
			Assert.Equal(day, Db.Scalar("SELECT datestamp FROM banktrans"));

			Priv.Get<TabControl>(history, "tabHistory").SelectedIndex = 1;
			// Setting SelectedIndex does not raise Click, so the handler is called directly to
			// load the game list before row 0 is picked.
			Priv.Call(history, "tabHistory_Click");
			list.SelectedIndex = 0;
			Priv.Get<TextBox>(history, "txtGameEndValue").Text = "80.75";
			Assert.Equal(new[] { "Transaction updated!" }, Dialogs.Answer(() => Priv.Call(history, "butUpdate_Click")));
			Assert.Equal(80.75, Convert.ToDouble(Db.Scalar("SELECT endvalue FROM gametrans")));
			Assert.Equal(day, Db.Scalar("SELECT datestamp FROM gametrans"));
			history.Close();
		}
	}
}
