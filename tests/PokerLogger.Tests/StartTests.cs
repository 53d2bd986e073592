/*
 * Checks the main window at a start with no saved settings, the About box, and a translation saved
 * from the language editor being offered and kept across restarts. Each body runs only when
 * Program.RunInOwnProcess returns false, and reaches private controls and click handlers by name
 * through Priv.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace PokerLogger.Tests {
	public class StartTests {
		[Fact]
		public void FirstStartShowsEnglishTextsAndAsksForADatabase() {
			if(Program.RunInOwnProcess(this)) return;
			Db.ClearSettings();
			// On a first start the lang folder may not be there yet.
			Directory.Delete(Db.LangFolder);
			List<string> messages;
			MainForm main = Db.Start(out messages);

			// Exactly one start-up message is expected, yet the default English texts checked
			// below are still applied.
			Assert.Equal(new[] { "No database interface chosen.\r\nGo to Settings > Connection and correct this." }, messages);
			Assert.True(Directory.Exists(Db.LangFolder));
			Assert.Equal("Disconnected", main.sbConnection.Text);
			Assert.Equal("File", main.mainMenu.MenuItems[0].Text);
			Assert.Equal("Statistics", Priv.Get<GroupBox>(main, "gbStatistics").Text);
			Assert.Equal("Profit:", Priv.Get<Label>(main, "lblTitProfit").Text);
			Assert.Equal("Submit", Priv.Get<Button>(main, "butBankTrans").Text);
			MenuItem english = Priv.Get<MenuItem>(main, "miLanguage").MenuItems[0];
			Assert.Equal("English (default)", english.Text);
			Assert.True(english.Checked);

			// Update and Exit need no database.
			Priv.Call(main, "miUpdate_Click");
			Priv.Call(main, "miExit_Click");
			// Exit closes the main form, leaving no window open.
			Assert.Empty(Application.OpenForms);
		}

		[Fact]
		public void AboutShowsNameAndVersionAndCloses() {
			if(Program.RunInOwnProcess(this)) return;
			Db.ClearSettings();
			List<string> messages;
			MainForm main = Db.Start(out messages);

			Priv.Call(main, "miAbout_Click");
			// Single fails unless exactly one About box opened.
			HelpAbout about = Application.OpenForms.OfType<HelpAbout>().Single();
			Assert.Equal("About", about.Text);
			Assert.Equal("Poker Logger 1.0.0", Priv.Get<Label>(about, "lblAppName").Text);
			Priv.Get<Button>(about, "butClose").PerformClick();
			Assert.Empty(Application.OpenForms.OfType<HelpAbout>());
		}

		[Fact]
		public void SavedTranslationIsOfferedAndStaysChosenAfterRestart() {
			if(Program.RunInOwnProcess(this)) return;
			Db.ClearSettings();
			File.WriteAllText(Path.Combine(Db.LangFolder, "Other.xml"), "<LanguageDefinition AppName=\"PokerLogger\" Language=\"Other\"><Translation><Object>miFile</Object><Value>X</Value></Translation></LanguageDefinition>");
			List<string> messages;
			MainForm main = Db.Start(out messages);

			Priv.Call(main, "miNewChangeLang_Click");
			LanguageForm editor = Application.OpenForms.OfType<LanguageForm>().Single();
			Assert.Equal(new object[] { "Other.xml" }, Priv.Get<ComboBox>(editor, "cmbLangFilename").Items.Cast<object>());
			Priv.Get<TextBox>(editor, "txtLangName").Text = "Svenska";
			ListView rows = Priv.Get<ListView>(editor, "lwTranslations");
			// SubItems[2] holds the translated value; miFile is the first top menu, which is
			// checked later as Arkiv.
			rows.Items.Cast<ListViewItem>().Single(row => row.Text == "miFile").SubItems[2].Text = "Arkiv";
			// The save dialog offers Svenska.xml in the lang folder.
			Dialogs.Answer(() => Priv.Call(editor, "butSave_Click"), (string)null);
			Assert.True(File.Exists(Path.Combine(Db.LangFolder, "Svenska.xml")));

			// The restarted form lists the file under the name typed in txtLangName, and clicking
			// it relabels the menu at once.
			main = Db.Start(out messages);
			MenuItem svenska = Priv.Get<MenuItem>(main, "miLanguage").MenuItems.Cast<MenuItem>().Single(item => item.Text == "Svenska");
			svenska.PerformClick();
			Assert.Equal("Arkiv", main.mainMenu.MenuItems[0].Text);

			// Arkiv after a third start without a click shows the choice was kept.
			main = Db.Start(out messages);
			Assert.Equal("Arkiv", main.mainMenu.MenuItems[0].Text);
		}
	}
}
