/*
 * Checks the language editor: entering a translation with the TAB key, and saving the language in
 * use. Both tests start with empty settings and an empty lang folder. The messages shown at that
 * first start are collected but not checked.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace PokerLogger.Tests {
	public class LanguageTests {
		[Fact]
		public void TabStoresTheTranslationWithoutTheTabAndMovesToTheNextRow() {
			if(Program.RunInOwnProcess(this)) return;
			Db.ClearSettings();
			List<string> messages;
			MainForm main = Db.Start(out messages);

			Priv.Call(main, "miNewChangeLang_Click");
			LanguageForm editor = Application.OpenForms.OfType<LanguageForm>().Single();
			ListView rows = Priv.Get<ListView>(editor, "lwTranslations");
			TextBox translation = Priv.Get<TextBox>(editor, "txtObjTranslation");
			// The translation box edits the selected row.
			rows.Items[0].Selected = true;
			// Under Mono the TAB is already in the text when the key handler runs.
			translation.Text = "Arkiv\t";
			// Calls the key handler directly with a TAB, as a key press would.
			Priv.Call(editor, "txtObjTranslation_KeyPress", translation, new KeyPressEventArgs('\t'));

			// The third column holds the translation.
			Assert.Equal("Arkiv", rows.Items[0].SubItems[2].Text);
			Assert.True(rows.Items[1].Selected);
		}

		[Fact]
		public void SavingTheLanguageInUseChangesTheWindowAtOnce() {
			if(Program.RunInOwnProcess(this)) return;
			Db.ClearSettings();
			// A language file with a single translation, for miFile. Its Language attribute is the
			// text looked for in the Language menu.
			File.WriteAllText(Path.Combine(Db.LangFolder, "Svenska.xml"), "<LanguageDefinition AppName=\"PokerLogger\" Language=\"Svenska\"><Translation><Object>miFile</Object><Value>Arkiv</Value></Translation></LanguageDefinition>");
			List<string> messages;
			MainForm main = Db.Start(out messages);
			// Picking Svenska makes it the language in use before the editor opens.
			Priv.Get<MenuItem>(main, "miLanguage").MenuItems.Cast<MenuItem>().Single(item => item.Text == "Svenska").PerformClick();

			Priv.Call(main, "miNewChangeLang_Click");
			LanguageForm editor = Application.OpenForms.OfType<LanguageForm>().Single();
			// Index 0 is expected to be Svenska.xml, the one file written to the lang folder.
			Priv.Get<ComboBox>(editor, "cmbLangFilename").SelectedIndex = 0;
			ListView rows = Priv.Get<ListView>(editor, "lwTranslations");
			rows.Items.Cast<ListViewItem>().Single(row => row.Text == "miHistory").SubItems[2].Text = "Historik";
			// The save dialog offers Svenska.xml, and overwriting it is confirmed.
			Dialogs.Answer(() => Priv.Call(editor, "butSave_Click"), (string)null, DialogResult.OK);

			// The main menu shows the new translation without a restart.
			Assert.Equal("Historik", Priv.Get<MenuItem>(main, "miHistory").Text);
		}
	}
}
