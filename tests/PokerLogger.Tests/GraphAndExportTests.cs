/*
 * Checks the form curve graph, and the export and import of game transactions, bank transactions
 * and clients, through the main window's menu handlers. Dialogs.Answer uses its answers in the
 * order the dialogs open: file names go to the save and open dialogs, DialogResult values go to
 * the message boxes, and it returns the texts of the message boxes shown. Rows are written and
 * read through Db directly in poker_test, so the checks see what the program stored.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;
using ZedGraph;

namespace PokerLogger.Tests {
	public class GraphAndExportTests {
		/// <summary>
		/// Column list shared by the game inserts; gid is left out of it.
		/// </summary>
		private const string Game = "INSERT INTO gametrans (type, client, chipvalue, endvalue, datestamp, numtables, tablesize, smallblind, bigblind, gamelimit, timestart, timestop, comment) VALUES ";

		[Fact]
		public void FormCurveIsTheRunningResultByDate() {
			if(Program.RunInOwnProcess(this)) return;
			Db.SaveSettings("poker");
			Db.Reset();
			Db.Exec(Game + "(1, 1, 100, 150, '2026-01-02', 1, 6, 1, 2, 1, '20:00', '21:00', ''), (1, 1, 200, 120, '2026-01-05', 1, 6, 1, 2, 1, '20:00', '21:00', '')");
			MainForm main = Db.Start();

			Priv.Call(main, "miFormCurve_Click");
			GraphForm graph = Application.OpenForms.OfType<GraphForm>().Single();
			IPointList points = Priv.Get<ZedGraphControl>(graph, "z1").GraphPane.CurveList[0].Points;
			// The first game gives 150 - 100 = 50 and the second 120 - 200 = -80. Starting from 0,
			// the running result is therefore 0, 50, -30.
			Assert.Equal(new double[] { 0, 50, -30 }, Enumerable.Range(0, points.Count).Select(i => points[i].Y));
			// The last point lies on the date of the second game, on ZedGraph's XDate scale.
			Assert.Equal(new XDate(new DateTime(2026, 1, 5)).XLDate, points[2].X);
		}

		[Fact]
		public void ExportedGameTransactionsComeBackWithTheirDecimals() {
			if(Program.RunInOwnProcess(this)) return;
			Db.SaveSettings("poker");
			Db.Reset();
			Db.Exec(Game + "(3, 1, 12.5, 20.25, '2026-01-02', 2, 6, 0.5, 1, 2, '20:00', '21:15', 'late.\ntired')");
			MainForm main = Db.Start();
			string file = Path.Combine(Path.GetTempPath(), "gametrans.tdb");
			File.Delete(file);

			// The file name goes to the save dialog, and the only message expected is the success
			// text.
			Assert.Equal(new[] { "Export successfull!" }, Dialogs.Answer(() => Priv.Call(main, "miExportGameTrans_Click"), file));
			Db.Exec("DELETE FROM gametrans");
			// The queue answers a question box with Yes before the open dialog takes the file
			// name. Last takes the final message shown.
			Assert.Equal("Import successfull!", Dialogs.Answer(() => Priv.Call(main, "miImportGameTrans_Click"), DialogResult.Yes, file).Last());

			Assert.Equal(12.5, Convert.ToDouble(Db.Scalar("SELECT chipvalue FROM gametrans")));
			Assert.Equal(20.25, Convert.ToDouble(Db.Scalar("SELECT endvalue FROM gametrans")));
			// The line break would split the row in the file: it comes back as a space.
			Assert.Equal("late. tired", Db.Scalar("SELECT comment FROM gametrans"));
			// The ODBC driver returns the MySQL time column as a TimeSpan, the same case
			// getMinutes handles.
			Assert.Equal(new TimeSpan(21, 15, 0), Db.Scalar("SELECT timestop FROM gametrans"));
			// The profit is 20.25 - 12.5 = 7.75, shown with a comma as the decimal separator.
			Assert.Equal("7,75", Priv.Get<System.Windows.Forms.Label>(main, "lblProfit").Text);
		}

		[Fact]
		public void ExportedBankTransactionsAndClientsComeBackWithTheirIds() {
			if(Program.RunInOwnProcess(this)) return;
			Db.SaveSettings("poker");
			Db.Reset();
			Db.Exec("INSERT INTO clients (cid, name) VALUES (3, 'Ann'), (4, 'Bo')");
			Db.Exec("INSERT INTO banktrans (bid, type, datestamp, transvalue, rate, client) VALUES (9, 0, '2026-02-03', 12.5, 1.25, 4)");
			MainForm main = Db.Start();
			string bankFile = Path.Combine(Path.GetTempPath(), "banktrans.tdb");
			string clientFile = Path.Combine(Path.GetTempPath(), "clients.tdb");
			File.Delete(bankFile);
			File.Delete(clientFile);

			Dialogs.Answer(() => Priv.Call(main, "miExportBankTrans_Click"), bankFile);
			Dialogs.Answer(() => Priv.Call(main, "miExportClients_Click"), clientFile);
			Db.Exec("DELETE FROM banktrans");
			// Client 3 stays, so the import meets a client that already exists, while client 4 has
			// to come back with its id.
			Db.Exec("DELETE FROM clients WHERE cid = 4");

			// A client whose name is stored already is left out.
			Assert.Equal("Importering klar!\r\n1 clients ignored because they already existed.", Dialogs.Answer(() => Priv.Call(main, "miImportClients_Click"), clientFile).Single());
			// Here the question before the open dialog is answered No.
			Assert.Equal("Import successfull!", Dialogs.Answer(() => Priv.Call(main, "miImportBankTrans_Click"), DialogResult.No, bankFile).Last());

			Assert.Equal("Bo", Db.Scalar("SELECT name FROM clients WHERE cid = 4"));
			Assert.Equal(12.5, Convert.ToDouble(Db.Scalar("SELECT transvalue FROM banktrans WHERE bid = 9")));
			Assert.Equal(1.25, Convert.ToDouble(Db.Scalar("SELECT rate FROM banktrans WHERE bid = 9")));
			// Both client combos list "cid: name" in cid order, as dbConn.update fills them.
			Assert.Equal(new object[] { "3: Ann", "4: Bo" }, main.cmbBankClient.Items.Cast<object>());
		}
	}
}
