using System;
using System.Linq;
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

			main.cmbBankClient.Text = "Alice";
			Priv.Get<TextBox>(main, "txtValue").Text = "100.5";
			Priv.Get<TextBox>(main, "txtRate").Text = "1";
			Assert.Equal(new[] { "Transaction OK!" }, Dialogs.Answer(() => Priv.Call(main, "butBankTrans_Click")));
			Assert.Equal(new object[] { "1: Alice" }, main.cmbBankClient.Items.Cast<object>());
			Assert.Equal(new object[] { "1: Alice" }, main.cmbGameClient.Items.Cast<object>());

			Priv.Get<ComboBox>(main, "cmbBankType").SelectedIndex = 1;
			main.cmbBankClient.Text = "1: Alice";
			Priv.Get<TextBox>(main, "txtValue").Text = "40";
			Priv.Get<TextBox>(main, "txtRate").Text = "1";
			Assert.Equal(new[] { "Transaction OK!" }, Dialogs.Answer(() => Priv.Call(main, "butBankTrans_Click")));

			Assert.Equal("100,5", Priv.Get<Label>(main, "lblDeposits").Text);
			Assert.Equal("40", Priv.Get<Label>(main, "lblWithdrawals").Text);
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
			Priv.Get<DateTimePicker>(main, "dtpTimeStop").Value = DateTime.Today.AddHours(1);
			Assert.Equal(new[] { "Transaction OK!" }, Dialogs.Answer(() => Priv.Call(main, "butGameTrans_Click")));

			Assert.Equal("150", Priv.Get<Label>(main, "lblProfit").Text);
			Assert.Equal("1h 30min", Priv.Get<Label>(main, "lblHoursPlayed").Text);
			Assert.Equal("100", Priv.Get<Label>(main, "lblProfitHour").Text);
			Assert.Equal(new object[] { "1: Bob" }, main.cmbGameClient.Items.Cast<object>());
			Assert.Equal("0,5", Registry.CurrentUser.OpenSubKey("Software\\Poker").GetValue("SmallBlind"));
		}
	}
}
