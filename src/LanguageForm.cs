/*
 * Lets a user translate the program's interface texts and write them to an XML language file. Load
 * fills the list with one row per text key, holding the key, its English default and an empty
 * translation. It also fills the combo with every lang-folder file that passes the AppName check.
 * Picking a file copies its translations into the third column. Clicking a row fills the editor.
 * TAB stores the typed text in that row and moves to the next row. Save writes every row to a file
 * and asks the parent form to reload it, so the list rows are the only store of translations the
 * form keeps.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using System.Xml;

namespace PokerLogger
{
	/// <summary>
	/// Editor for translations: lists every text of the program with its English default, loads
	/// a language file from the lang folder and saves the translations as a language file.
	/// </summary>
	public class LanguageForm : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label lblObjDefault;
		private System.Windows.Forms.TextBox txtObjTranslation;
		/// <summary>
		/// Each row holds the key as item Text (SubItems[0]), the English default as SubItems[1]
		/// and the translation as SubItems[2]; rows are built only in LanguageForm_Load, and their
		/// order is the order of TAB traversal and of the saved file.
		/// </summary>
		private System.Windows.Forms.ListView lwTranslations;
		private System.Windows.Forms.Button butSave;
		/// <summary>
		/// Holds bare file names (no folder), so the selection handler prefixes the lang folder
		/// again; its Text is also the default file name in the save dialog.
		/// </summary>
		private System.Windows.Forms.ComboBox cmbLangFilename;
		/// <summary>
		/// Written as the Language attribute on save, used for the default file name when no file
		/// is chosen, and overwritten from the Language attribute when a file is picked.
		/// </summary>
		private System.Windows.Forms.TextBox txtLangName;
		private System.Windows.Forms.Button butClose;
		private System.Windows.Forms.Label lblLangFilename;
		private System.Windows.Forms.GroupBox gbObject;
		private System.Windows.Forms.Label lblLangName;
		private System.Windows.Forms.Label lblLangDescr;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// Supplies LangDefinition for this form's own captions and message texts and receives
		/// ReloadLanguageDefinition after a save; every handler and Load dereference it, so it must
		/// not be null.
		/// </summary>
		private MainForm frmParent;

		/// <summary>
		/// The parent is stored after InitializeComponent but is first used in Load, which runs
		/// only once the form is shown.
		/// </summary>
		public LanguageForm(MainForm frmParent)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			this.frmParent = frmParent;
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				// components stays null unless the designer adds container-owned components, hence
				// the null check.
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}


		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.lblLangFilename = new System.Windows.Forms.Label();
			this.gbObject = new System.Windows.Forms.GroupBox();
			this.lblObjDefault = new System.Windows.Forms.Label();
			this.txtObjTranslation = new System.Windows.Forms.TextBox();
			this.lwTranslations = new System.Windows.Forms.ListView();
			this.butSave = new System.Windows.Forms.Button();
			this.cmbLangFilename = new System.Windows.Forms.ComboBox();
			this.lblLangName = new System.Windows.Forms.Label();
			this.txtLangName = new System.Windows.Forms.TextBox();
			this.butClose = new System.Windows.Forms.Button();
			this.lblLangDescr = new System.Windows.Forms.Label();
			this.gbObject.SuspendLayout();
			this.SuspendLayout();
			// 
			// lblLangFilename
			// 
			this.lblLangFilename.Location = new System.Drawing.Point(8, 8);
			this.lblLangFilename.Name = "lblLangFilename";
			this.lblLangFilename.Size = new System.Drawing.Size(160, 16);
			this.lblLangFilename.TabIndex = 2;
			this.lblLangFilename.Text = "Choose language definition:";
			// 
			// gbObject
			// 
			this.gbObject.Controls.AddRange(new System.Windows.Forms.Control[] {
																				   this.lblObjDefault,
																				   this.txtObjTranslation});
			this.gbObject.Location = new System.Drawing.Point(168, 8);
			this.gbObject.Name = "gbObject";
			this.gbObject.Size = new System.Drawing.Size(280, 88);
			this.gbObject.TabIndex = 3;
			this.gbObject.TabStop = false;
			this.gbObject.Text = "Object";
			// 
			// lblObjDefault
			// 
			this.lblObjDefault.Location = new System.Drawing.Point(8, 16);
			this.lblObjDefault.Name = "lblObjDefault";
			this.lblObjDefault.Size = new System.Drawing.Size(264, 24);
			this.lblObjDefault.TabIndex = 4;
			// 
			// txtObjTranslation
			// 
			this.txtObjTranslation.AcceptsTab = true;
			this.txtObjTranslation.Location = new System.Drawing.Point(8, 40);
			this.txtObjTranslation.Multiline = true;
			this.txtObjTranslation.Name = "txtObjTranslation";
			this.txtObjTranslation.Size = new System.Drawing.Size(264, 40);
			this.txtObjTranslation.TabIndex = 4;
			this.txtObjTranslation.Text = "";
			this.txtObjTranslation.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtObjTranslation_KeyPress);
			// 
			// lwTranslations
			// 
			this.lwTranslations.FullRowSelect = true;
			this.lwTranslations.GridLines = true;
			this.lwTranslations.Location = new System.Drawing.Point(8, 144);
			this.lwTranslations.MultiSelect = false;
			this.lwTranslations.Name = "lwTranslations";
			this.lwTranslations.Size = new System.Drawing.Size(440, 280);
			this.lwTranslations.TabIndex = 4;
			this.lwTranslations.MouseUp += new System.Windows.Forms.MouseEventHandler(this.lwTranslations_MouseUp);
			this.lwTranslations.SelectedIndexChanged += new System.EventHandler(this.lwTranslations_SelectedIndexChanged);
			// 
			// butSave
			// 
			this.butSave.Location = new System.Drawing.Point(8, 432);
			this.butSave.Name = "butSave";
			this.butSave.Size = new System.Drawing.Size(72, 24);
			this.butSave.TabIndex = 5;
			this.butSave.Text = "Save";
			this.butSave.Click += new System.EventHandler(this.butSave_Click);
			// 
			// cmbLangFilename
			// 
			this.cmbLangFilename.Location = new System.Drawing.Point(8, 24);
			this.cmbLangFilename.Name = "cmbLangFilename";
			this.cmbLangFilename.Size = new System.Drawing.Size(160, 21);
			this.cmbLangFilename.TabIndex = 6;
			this.cmbLangFilename.SelectedIndexChanged += new System.EventHandler(this.cmbLangFilename_SelectedIndexChanged);
			// 
			// lblLangName
			// 
			this.lblLangName.Location = new System.Drawing.Point(8, 56);
			this.lblLangName.Name = "lblLangName";
			this.lblLangName.Size = new System.Drawing.Size(136, 16);
			this.lblLangName.TabIndex = 7;
			this.lblLangName.Text = "Language:";
			// 
			// txtLangName
			// 
			this.txtLangName.Location = new System.Drawing.Point(8, 72);
			this.txtLangName.Name = "txtLangName";
			this.txtLangName.Size = new System.Drawing.Size(152, 20);
			this.txtLangName.TabIndex = 5;
			this.txtLangName.Text = "";
			// 
			// butClose
			// 
			this.butClose.Location = new System.Drawing.Point(376, 432);
			this.butClose.Name = "butClose";
			this.butClose.Size = new System.Drawing.Size(72, 24);
			this.butClose.TabIndex = 8;
			this.butClose.Text = "Close";
			this.butClose.Click += new System.EventHandler(this.butClose_Click);
			// 
			// lblLangDescr
			// 
			this.lblLangDescr.Location = new System.Drawing.Point(8, 104);
			this.lblLangDescr.Name = "lblLangDescr";
			this.lblLangDescr.Size = new System.Drawing.Size(440, 40);
			this.lblLangDescr.TabIndex = 9;
			this.lblLangDescr.Text = "Click on a row in the list below to translate the chosen object. Write the transl" +
				"ation in the textbox and press TAB to save it and go to next object.";
			// 
			// LanguageForm
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(456, 462);
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																		  this.lblLangDescr,
																		  this.butClose,
																		  this.lblLangName,
																		  this.cmbLangFilename,
																		  this.butSave,
																		  this.lwTranslations,
																		  this.gbObject,
																		  this.lblLangFilename,
																		  this.txtLangName});
			this.ForeColor = System.Drawing.SystemColors.ControlText;
			this.Name = "LanguageForm";
			this.Text = "Language";
			this.Resize += new System.EventHandler(this.LanguageForm_Resize);
			this.Load += new System.EventHandler(this.LanguageForm_Load);
			this.gbObject.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Replaces the English captions with the parent's current translations, looked up by the
		/// same keys the rows use. It indexes Columns[0] to Columns[2], which exist only after Load
		/// adds them, so it must run at the end of Load and not earlier. The key "gbObject" is
		/// reused for the first column header. A colon is appended to the two label captions, so
		/// those translations should not end with one.
		/// </summary>
		private void UseLanguageDefinition()
		{
			lblLangFilename.Text = frmParent.LangDefinition.GetValue("lblLangFilename") + ":";
			lblLangName.Text = frmParent.LangDefinition.GetValue("lblLangName") + ":";
			lblLangDescr.Text = frmParent.LangDefinition.GetValue("lblLangDescr");
			gbObject.Text = frmParent.LangDefinition.GetValue("gbObject");
			butClose.Text = frmParent.LangDefinition.GetValue("butClose");
			butSave.Text = frmParent.LangDefinition.GetValue("butSave");
			lwTranslations.Columns[0].Text = frmParent.LangDefinition.GetValue("gbObject");
			lwTranslations.Columns[1].Text = frmParent.LangDefinition.GetValue("lblDefault");
			lwTranslations.Columns[2].Text = frmParent.LangDefinition.GetValue("lblTranslation");
		}

		private void LanguageForm_Resize(object sender, System.EventArgs e)
		{
			// Clamps the window to at least 410 x 290 before laying out, so the widths and heights
			// computed below stay positive.
			if(this.Width < 410)
				this.Width = 410;
			if(this.Height < 290)
				this.Height = 290;
			// All sizes follow the outer window size: at Width 500 and Height 500 the list becomes
			// 474 x 284, both buttons move to Top 434, Close moves to Left 410 and the group box
			// becomes 316 wide.
			this.lblLangDescr.Width = this.Width - 26;
			this.lwTranslations.Width = this.Width - 26;
			this.lwTranslations.Height = this.Height - 216;
			this.butSave.Top = this.Height - 66;
			this.butClose.Left = this.Width - 90;
			this.butClose.Top = this.Height - 66;
			this.gbObject.Width = this.Width-184;
			this.lblObjDefault.Width = this.Width - 200;
			this.txtObjTranslation.Width = this.Width - 200;
		}

		/// <summary>
		/// Runs once when the form is first shown: it lists usable language files, builds the three
		/// columns, adds the fixed key rows and finally translates the form's own captions.
		/// </summary>
		private void LanguageForm_Load(object sender, System.EventArgs e)
		{
			// Start by populating the combo box with available lang files
			string[] langFiles = System.IO.Directory.GetFiles(Application.StartupPath + "\\lang\\", "*.xml");
			// Each file is scanned element by element until the first LanguageDefinition element
			// whose first attribute is AppName="PokerLogger"; a file with no such element is read
			// to its end and not listed.
			foreach(string langFile in langFiles)
			{
				XmlTextReader reader = null;
				try
				{
					reader = new XmlTextReader(langFile);
					// With no resolver, DTDs or other external resources referenced by the file
					// are not fetched.
					reader.XmlResolver = null;
					while(reader.Read())
					{
						if(reader.NodeType == XmlNodeType.Element && reader.LocalName.Equals("LanguageDefinition"))
						{
							// From the element node this moves to its first attribute only, so
							// AppName must be written first; butSave_Click writes it in that
							// position.
							reader.MoveToNextAttribute();
							if(reader.Name.Equals("AppName") && reader.Value.Equals("PokerLogger"))
							{
								// Only the file name is kept; the lang folder is prefixed again
								// when the file is opened.
								cmbLangFilename.Items.Add(System.IO.Path.GetFileName(langFile));
								// Leaves the read loop at the first match so the rest of the file
								// is not parsed.
								break;
							}
						}
					}
					reader.Close();
				}
				catch(Exception exp)
				{
					// A file that cannot be read or parsed is closed and reported, and the loop
					// goes on to the next file.
					if(reader != null)
						reader.Close();
					// The dialog title is the translated "miLanguage" text, as in the other error
					// boxes of this form.
					MessageBox.Show(exp.Message, frmParent.LangDefinition.GetValue("miLanguage"), MessageBoxButtons.OK, MessageBoxIcon.Error);
				}
			}

			// Set up list view and populate it
			lwTranslations.View = View.Details;
			// Widths are 140, 200 and 200 pixels; the English header captions are replaced by
			// UseLanguageDefinition at the end of Load.
			lwTranslations.Columns.Add("Object", 140, HorizontalAlignment.Left);
			lwTranslations.Columns.Add("Default", 200, HorizontalAlignment.Left);
			lwTranslations.Columns.Add("Translation", 200, HorizontalAlignment.Left);

			// Every row gets exactly three parts (key, default, empty translation), which is what
			// the Count == 3 checks in the selection handler and in butSave_Click expect. The key
			// must equal the name the program passes to GetValue, because files are matched by
			// exact string. A new translatable text needs a row built the same way.
			ListViewItem item = new ListViewItem("miFile");
			item.SubItems.Add("File");
			item.SubItems.Add("");
			lwTranslations.Items.Add(item);
			item = new ListViewItem("miConnect");
			item.SubItems.Add("Connect");
			item.SubItems.Add("");
			lwTranslations.Items.Add(item);
			item = new ListViewItem("miDisconnect");
			item.SubItems.Add("Disconnect");
			item.SubItems.Add("");
			lwTranslations.Items.Add(item);
			item = new ListViewItem("miDBInfo");
			item.SubItems.Add("Database info");
			item.SubItems.Add("");
			lwTranslations.Items.Add(item);
			item = new ListViewItem("miUpdate");
			item.SubItems.Add("Update");
			item.SubItems.Add("");
			lwTranslations.Items.Add(item);
			item = new ListViewItem("miExit");
			item.SubItems.Add("Exit");
			item.SubItems.Add("");
			lwTranslations.Items.Add(item);
			item = new ListViewItem("miSettings");
			item.SubItems.Add("Settings");
			item.SubItems.Add("");
			lwTranslations.Items.Add(item);
			item = new ListViewItem("miConnection");
			item.SubItems.Add("Connection");
			item.SubItems.Add("");
			lwTranslations.Items.Add(item);
			item = new ListViewItem("miLanguage");
			item.SubItems.Add("Language");
			item.SubItems.Add("");
			lwTranslations.Items.Add(item);
			item = new ListViewItem("miNewChangeLang");
			item.SubItems.Add("New/Change");
			item.SubItems.Add("");
			lwTranslations.Items.Add(item);
			item = new ListViewItem("miHistory");
			item.SubItems.Add("History");
			item.SubItems.Add("");
			lwTranslations.Items.Add(item);
			item = new ListViewItem("miShowHistory");
			item.SubItems.Add("Show hishory");
			item.SubItems.Add("");
			lwTranslations.Items.Add(item);
			item = new ListViewItem("miExport");
			item.SubItems.Add("Export");
			item.SubItems.Add("");
			lwTranslations.Items.Add(item);
			item = new ListViewItem("miImport");
			item.SubItems.Add("Import");
			item.SubItems.Add("");
			lwTranslations.Items.Add(item);
			// Texts that share an English default, such as the export and import "Game
			// transactions" rows, are still separate keys and are translated separately.
			item = new ListViewItem("miExportGameTrans");
			item.SubItems.Add("Game transactions");
			item.SubItems.Add("");
			lwTranslations.Items.Add(item);
			item = new ListViewItem("miExportBankTrans");
			item.SubItems.Add("Bank transactions");
			item.SubItems.Add("");
			lwTranslations.Items.Add(item);
			item = new ListViewItem("miExportClients");
			item.SubItems.Add("Clients");
			item.SubItems.Add("");
			lwTranslations.Items.Add(item);
			item = new ListViewItem("miImportGameTrans");
			item.SubItems.Add("Game transactions");
			item.SubItems.Add("");
			lwTranslations.Items.Add(item);
			item = new ListViewItem("miImportBankTrans");
			item.SubItems.Add("Bank transactions");
			item.SubItems.Add("");
			lwTranslations.Items.Add(item);
			item = new ListViewItem("miImportClients");
			item.SubItems.Add("Clients");
			item.SubItems.Add("");
			lwTranslations.Items.Add(item);
			item = new ListViewItem("miDiagram");
			item.SubItems.Add("Diagram");
			item.SubItems.Add("");
			lwTranslations.Items.Add(item);
			item = new ListViewItem("miFormCurve");
			item.SubItems.Add("Form curve");
			item.SubItems.Add("");
			lwTranslations.Items.Add(item);
			item = new ListViewItem("miHelp");
			item.SubItems.Add("Help");
			item.SubItems.Add("");
			lwTranslations.Items.Add(item);
			item = new ListViewItem("miAbout");
			item.SubItems.Add("About");
			item.SubItems.Add("");
			lwTranslations.Items.Add(item);
			// Rows for the labels of the bank, game and statistics areas follow.
			item = new ListViewItem("lblBankClient");
			item.SubItems.Add("Client");
			item.SubItems.Add("");
			lwTranslations.Items.Add(item);
			item = new ListViewItem("lblBankDate");
			item.SubItems.Add("Date");
			item.SubItems.Add("");
			lwTranslations.Items.Add(item);
			item = new ListViewItem("lblBankRate");
			item.SubItems.Add("Rate");
			item.SubItems.Add("");
			lwTranslations.Items.Add(item);
			item = new ListViewItem("lblBankType");
			item.SubItems.Add("Type");
			item.SubItems.Add("");
			lwTranslations.Items.Add(item);
			item = new ListViewItem("lblBankValue");
			item.SubItems.Add("Value");
			item.SubItems.Add("");
			lwTranslations.Items.Add(item);
			item = new ListViewItem("lblChipValueEnd");
			item.SubItems.Add("End value");
			item.SubItems.Add("");
			lwTranslations.Items.Add(item);
			item = new ListViewItem("lblChipValueStart");
			item.SubItems.Add("Buy-In");
			item.SubItems.Add("");
			lwTranslations.Items.Add(item);
			item = new ListViewItem("lblGameClient");
			item.SubItems.Add("Client");
			item.SubItems.Add("");
			lwTranslations.Items.Add(item);
			item = new ListViewItem("lblGameComment");
			item.SubItems.Add("Comment");
			item.SubItems.Add("");
			lwTranslations.Items.Add(item);
			item = new ListViewItem("lblGameDate");
			item.SubItems.Add("Date");
			item.SubItems.Add("");
			lwTranslations.Items.Add(item);
			item = new ListViewItem("lblGameType");
			item.SubItems.Add("Type");
			item.SubItems.Add("");
			lwTranslations.Items.Add(item);
			item = new ListViewItem("lblGameLimit");
			item.SubItems.Add("Limit");
			item.SubItems.Add("");
			lwTranslations.Items.Add(item);
			item = new ListViewItem("lblGameSeats");
			item.SubItems.Add("Seats/table");
			item.SubItems.Add("");
			lwTranslations.Items.Add(item);
			item = new ListViewItem("lblGameTables");
			item.SubItems.Add("Tables");
			item.SubItems.Add("");
			lwTranslations.Items.Add(item);
			item = new ListViewItem("lblSmallBigBlind");
			item.SubItems.Add("Small/Big blind");
			item.SubItems.Add("");
			lwTranslations.Items.Add(item);
			item = new ListViewItem("lblTimeStart");
			item.SubItems.Add("Start");
			item.SubItems.Add("");
			lwTranslations.Items.Add(item);
			item = new ListViewItem("lblTimeStop");
			item.SubItems.Add("End");
			item.SubItems.Add("");
			lwTranslations.Items.Add(item);
			item = new ListViewItem("lblTitBalance");
			item.SubItems.Add("Balance");
			item.SubItems.Add("");
			lwTranslations.Items.Add(item);
			item = new ListViewItem("lblTitDeposits");
			item.SubItems.Add("Deposits");
			item.SubItems.Add("");
			lwTranslations.Items.Add(item);
			item = new ListViewItem("lblTitPlaytime");
			item.SubItems.Add("Playtime");
			item.SubItems.Add("");
			lwTranslations.Items.Add(item);
			item = new ListViewItem("lblTitProfit");
			item.SubItems.Add("Profit");
			item.SubItems.Add("");
			lwTranslations.Items.Add(item);
			item = new ListViewItem("lblTitProfitHour");
			item.SubItems.Add("Profit/hour");
			item.SubItems.Add("");
			lwTranslations.Items.Add(item);
			item = new ListViewItem("lblTitWithdrawals");
			item.SubItems.Add("Withdrawals");
			item.SubItems.Add("");
			lwTranslations.Items.Add(item);
			item = new ListViewItem("gbBankTrans");
			item.SubItems.Add("Bank transactions");
			item.SubItems.Add("");
			lwTranslations.Items.Add(item);
			item = new ListViewItem("gbGameTrans");
			item.SubItems.Add("Game transactions");
			item.SubItems.Add("");
			lwTranslations.Items.Add(item);
			item = new ListViewItem("gbStatistics");
			item.SubItems.Add("Statistics");
			item.SubItems.Add("");
			lwTranslations.Items.Add(item);
			item = new ListViewItem("butBankTrans");
			item.SubItems.Add("Submit");
			item.SubItems.Add("");
			lwTranslations.Items.Add(item);
			item = new ListViewItem("butGameTrans");
			item.SubItems.Add("Submit");
			item.SubItems.Add("");
			lwTranslations.Items.Add(item);
			item = new ListViewItem("cmbDeposit");
			item.SubItems.Add("Deposit");
			item.SubItems.Add("");
			lwTranslations.Items.Add(item);
			item = new ListViewItem("cmbWithdraw");
			item.SubItems.Add("Withdraw");
			item.SubItems.Add("");
			lwTranslations.Items.Add(item);
			item = new ListViewItem("cmbGameType1");
			item.SubItems.Add("Cashgame - Texas Hold'em");
			item.SubItems.Add("");
			lwTranslations.Items.Add(item);
			item = new ListViewItem("cmbGameType2");
			item.SubItems.Add("Tournament - Texas Hold'em");
			item.SubItems.Add("");
			lwTranslations.Items.Add(item);
			item = new ListViewItem("cmbGameType3");
			item.SubItems.Add("Cashgame - Omaha");
			item.SubItems.Add("");
			lwTranslations.Items.Add(item);
			item = new ListViewItem("cmbGameType4");
			item.SubItems.Add("Tournament - Omaha");
			item.SubItems.Add("");
			lwTranslations.Items.Add(item);
			item = new ListViewItem("cmbGameType5");
			item.SubItems.Add("Cashgame - O H/L");
			item.SubItems.Add("");
			lwTranslations.Items.Add(item);
			item = new ListViewItem("cmbGameType6");
			item.SubItems.Add("Tournament - O H/L");
			item.SubItems.Add("");
			lwTranslations.Items.Add(item);
			// Status bar texts; "sbarTimeout" carries its unit in the default text.
			item = new ListViewItem("sbarConnected");
			item.SubItems.Add("Connected");
			item.SubItems.Add("");
			lwTranslations.Items.Add(item);
			item = new ListViewItem("sbarDisconnected");
			item.SubItems.Add("Disconnected");
			item.SubItems.Add("");
			lwTranslations.Items.Add(item);
			item = new ListViewItem("sbarTimeout");
			item.SubItems.Add("Timeout (min)");
			item.SubItems.Add("");
			lwTranslations.Items.Add(item);
			item = new ListViewItem("lblConnAccessFilepath");
			item.SubItems.Add("Filepath");
			item.SubItems.Add("");
			lwTranslations.Items.Add(item);
			item = new ListViewItem("lblConnMySQLDatabase");
			item.SubItems.Add("Database");
			item.SubItems.Add("");
			lwTranslations.Items.Add(item);
			item = new ListViewItem("lblConnMySQLPassword");
			item.SubItems.Add("Password");
			item.SubItems.Add("");
			lwTranslations.Items.Add(item);
			item = new ListViewItem("lblConnMySQLServer");
			item.SubItems.Add("Server");
			item.SubItems.Add("");
			lwTranslations.Items.Add(item);
			item = new ListViewItem("lblConnMySQLUsername");
			item.SubItems.Add("Username");
			item.SubItems.Add("");
			lwTranslations.Items.Add(item);
			// These rows are this form's own captions, read back by UseLanguageDefinition through
			// the same keys.
			item = new ListViewItem("lblLangFilename");
			item.SubItems.Add("Choose language definition");
			item.SubItems.Add("");
			lwTranslations.Items.Add(item);
			item = new ListViewItem("lblLangName");
			item.SubItems.Add("Language");
			item.SubItems.Add("");
			lwTranslations.Items.Add(item);
			item = new ListViewItem("lblLangDescr");
			item.SubItems.Add("Click on a row in the list below to translate the chosen object. Write" +
				" the translation in the textbox and press TAB to save it and go to next object.");
			item.SubItems.Add("");
			lwTranslations.Items.Add(item);
			item = new ListViewItem("gbObject");
			item.SubItems.Add("Object");
			item.SubItems.Add("");
			lwTranslations.Items.Add(item);
			item = new ListViewItem("lblDefault");
			item.SubItems.Add("Default");
			item.SubItems.Add("");
			lwTranslations.Items.Add(item);
			item = new ListViewItem("lblTranslation");
			item.SubItems.Add("Translation");
			item.SubItems.Add("");
			lwTranslations.Items.Add(item);
			item = new ListViewItem("butCancel");
			item.SubItems.Add("Cancel");
			item.SubItems.Add("");
			lwTranslations.Items.Add(item);
			item = new ListViewItem("butClose");
			item.SubItems.Add("Close");
			item.SubItems.Add("");
			lwTranslations.Items.Add(item);
			item = new ListViewItem("butDelete");
			item.SubItems.Add("Delete");
			item.SubItems.Add("");
			lwTranslations.Items.Add(item);
			item = new ListViewItem("butOK");
			item.SubItems.Add("OK");
			item.SubItems.Add("");
			lwTranslations.Items.Add(item);
			item = new ListViewItem("butSave");
			item.SubItems.Add("Save");
			item.SubItems.Add("");
			lwTranslations.Items.Add(item);
			item = new ListViewItem("butTest");
			item.SubItems.Add("Test");
			item.SubItems.Add("");
			lwTranslations.Items.Add(item);
			item = new ListViewItem("butUpdate");
			item.SubItems.Add("Update");
			item.SubItems.Add("");
			lwTranslations.Items.Add(item);
			item = new ListViewItem("tabBank");
			item.SubItems.Add("Bank");
			item.SubItems.Add("");
			lwTranslations.Items.Add(item);
			item = new ListViewItem("tabGame");
			item.SubItems.Add("Game");
			item.SubItems.Add("");
			lwTranslations.Items.Add(item);
			item = new ListViewItem("tabClients");
			item.SubItems.Add("Clients");
			item.SubItems.Add("");
			lwTranslations.Items.Add(item);
			// Tooltip texts follow.
			item = new ListViewItem("ttCmbClient");
			item.SubItems.Add("Choose client. For a new client, just write its name in the field.");
			item.SubItems.Add("");
			lwTranslations.Items.Add(item);
			item = new ListViewItem("ttTxtRate");
			item.SubItems.Add("The currency rate of the transaction.");
			item.SubItems.Add("");
			lwTranslations.Items.Add(item);
			item = new ListViewItem("ttTxtValue");
			item.SubItems.Add("The value of the transaction.");
			item.SubItems.Add("");
			lwTranslations.Items.Add(item);
			// Message texts follow. Markers such as $[miSettings] name other keys, and this form
			// stores them exactly as typed, with no substitution.
			item = new ListViewItem("msgNoDBInterface");
			item.SubItems.Add("No database interface chosen.\r\nGo to $[miSettings] > $[miConnection] and co" +
				"rrect this.");
			item.SubItems.Add("");
			lwTranslations.Items.Add(item);
			// The key string must stay identical to the one passed to GetValue in
			// cmbLangFilename_SelectedIndexChanged, spelling included, or that lookup and this row
			// no longer match.
			item = new ListViewItem("msgCorruptObjValLangugageFile");
			item.SubItems.Add("This is a language definition for Poker Logger but it seems to be corrupt" +
				".\r\nNumber of objects does not correspond to the number of values. Could not loa" +
				"d definition file.");
			item.SubItems.Add("");
			lwTranslations.Items.Add(item);
			item = new ListViewItem("msgErrCreateDirectory");
			item.SubItems.Add("Couldn't create directory");
			item.SubItems.Add("");
			lwTranslations.Items.Add(item);
			item = new ListViewItem("msgCheckFieldValues");
			item.SubItems.Add("Check field values!");
			item.SubItems.Add("");
			lwTranslations.Items.Add(item);
			item = new ListViewItem("msgErrWhileExecutingQuery");
			item.SubItems.Add("An error occured while executing query!");
			item.SubItems.Add("");
			lwTranslations.Items.Add(item);
			item = new ListViewItem("msgTransOK");
			item.SubItems.Add("Transaction OK!");
			item.SubItems.Add("");
			lwTranslations.Items.Add(item);
			item = new ListViewItem("msgTransUpdated");
			item.SubItems.Add("Transaction updated!");
			item.SubItems.Add("");
			lwTranslations.Items.Add(item);
			item = new ListViewItem("msgClientUpdated");
			item.SubItems.Add("Client updated!");
			item.SubItems.Add("");
			lwTranslations.Items.Add(item);
			item = new ListViewItem("msgErrClientIDExists");
			item.SubItems.Add("A Client with this ID already exists.");
			item.SubItems.Add("");
			lwTranslations.Items.Add(item);
			item = new ListViewItem("msgChangeClientIDQuestion");
			item.SubItems.Add("Do you want to change the ID of this client in game and bank transactions" +
				" too?\r\nIf you're uncertain, answer 'Yes'.");
			item.SubItems.Add("");
			lwTranslations.Items.Add(item);
			item = new ListViewItem("msgErrOldDB");
			item.SubItems.Add("A problem occured!\r\nIt seems like the database has an old database struc" +
				"ture. You should export your tables and update your database shell.\r\nVisit the " +
				"homepage for more information.");
			item.SubItems.Add("");
			lwTranslations.Items.Add(item);
			item = new ListViewItem("msgErrOpenFileWrite");
			item.SubItems.Add("Couldn't open file for writing!");
			item.SubItems.Add("");
			lwTranslations.Items.Add(item);
			item = new ListViewItem("msgExportOK");
			item.SubItems.Add("Export successfull!");
			item.SubItems.Add("");
			lwTranslations.Items.Add(item);
			item = new ListViewItem("msgImportOK");
			item.SubItems.Add("Import successfull!");
			item.SubItems.Add("");
			lwTranslations.Items.Add(item);
			item = new ListViewItem("msgImportIDQuestion");
			item.SubItems.Add("Do you want to create new id numbers?\r\nIf you press 'No' the id numbers w" +
				"ill be preserved but this might cause duplication errors.\r\nIf the database whic" +
				"h you import to is empty you're recommended to answer 'No'.\r\nOtherwise, or if y" +
				"ou uncertain, press 'Yes'");
			item.SubItems.Add("");
			lwTranslations.Items.Add(item);
			item = new ListViewItem("msgErrImportCont");
			item.SubItems.Add("An error occured.\r\nDo you want to abort the importation?\r\nIf you answer 'No" +
				"' next transaction will be imported.");
			item.SubItems.Add("");
			lwTranslations.Items.Add(item);
			item = new ListViewItem("msgErrClientExists");
			item.SubItems.Add("A client with this ID already exists!\r\nNext available ID number will be us" +
				"ed instead.");
			item.SubItems.Add("");
			lwTranslations.Items.Add(item);
			item = new ListViewItem("msgImportIgnored");
			item.SubItems.Add("clients ignored because they already existed.");
			item.SubItems.Add("");
			lwTranslations.Items.Add(item);
			item = new ListViewItem("msgError");
			item.SubItems.Add("Error");
			item.SubItems.Add("");
			lwTranslations.Items.Add(item);
			item = new ListViewItem("msgErrDBAccessDenied");
			item.SubItems.Add("Couldn't use the database.\r\nCheck that the database exists and that you ha" +
				"ve correct permissions for user");
			item.SubItems.Add("");
			lwTranslations.Items.Add(item);
			item = new ListViewItem("msgErrDBUsernamePassword");
			item.SubItems.Add("Couldn't connect. Check username and password.");
			item.SubItems.Add("");
			lwTranslations.Items.Add(item);
			item = new ListViewItem("msgErrDBConnectServer");
			item.SubItems.Add("Couldn't connect to");
			item.SubItems.Add("");
			lwTranslations.Items.Add(item);
			item = new ListViewItem("msgErrUnknown");
			item.SubItems.Add("Unknown error occured");
			item.SubItems.Add("");
			lwTranslations.Items.Add(item);
			item = new ListViewItem("msgDBOK");
			item.SubItems.Add("Successfully connected to database!");
			item.SubItems.Add("");
			lwTranslations.Items.Add(item);
			item = new ListViewItem("msgErrOpenLink");
			item.SubItems.Add("Couldn't open link!");
			item.SubItems.Add("");
			lwTranslations.Items.Add(item);
			item = new ListViewItem("msgErrFieldID");
			item.SubItems.Add("Didn't find any field with ID");
			item.SubItems.Add("");
				lwTranslations.Items.Add(item);
			// Last row; its text is appended after a file name in the error shown when a picked
			// file fails the AppName check.
			item = new ListViewItem("msgErrLangDef");
			item.SubItems.Add("is not a language definition of this program.");
			item.SubItems.Add("");
			lwTranslations.Items.Add(item);

			// Called only now, because it writes to the three columns added above.
			UseLanguageDefinition();
		}

		/// <summary>
		/// Moves the focus to the editor after a click so the user can type straight away; the
		/// selection handler has already filled it.
		/// </summary>
		public void lwTranslations_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			txtObjTranslation.Focus();
		}

		/// <summary>
		/// Copies the selected row into the editor. When the selection is briefly empty while
		/// switching rows, Count is 0 and the editor keeps its previous contents.
		/// </summary>
		private void lwTranslations_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if(lwTranslations.SelectedItems.Count == 1)
			{
				// OK, as we only let the user to choose one object at a time, the following control isn't necessery
				ListViewItem item = lwTranslations.SelectedItems[0];
				// item.Text is the key in the first column, so the label shows the key rather than
				// the English default.
				lblObjDefault.Text = item.Text;
				// Every row built in Load has three parts, so the empty-text branch is reached
				// only by a row built some other way.
				if(item.SubItems.Count == 3)
					txtObjTranslation.Text = item.SubItems[2].Text;
				else
					txtObjTranslation.Text = "";
			}
		}

		/// <summary>
		/// Writes all rows to a file the user picks and then makes the parent reload that file.
		/// Nothing is written if the dialog is cancelled.
		/// </summary>
		private void butSave_Click(object sender, System.EventArgs e)
		{
			SaveFileDialog saveDialog = new SaveFileDialog();
			saveDialog.Filter = "Språkdefinition (*.xml)|*.xml|Alla filer (*.*)|*.*";
			saveDialog.InitialDirectory = Application.StartupPath + "\\lang\\";
			// An empty combo means no file was picked, so the language name gives the default:
			// "Svenska" becomes "Svenska.xml".
			if(cmbLangFilename.Text.Equals(""))
				saveDialog.FileName = txtLangName.Text + ".xml";
			else
				saveDialog.FileName = cmbLangFilename.Text;
			if(saveDialog.ShowDialog() == DialogResult.OK)
			{
				Version version = new Version(Application.ProductVersion);
				XmlTextWriter writer = new XmlTextWriter(saveDialog.FileName, System.Text.Encoding.UTF8);
				writer.Formatting = Formatting.Indented;
				writer.WriteStartDocument();
				writer.WriteStartElement("LanguageDefinition");
				// AppName is the first attribute written, which is what the first-attribute check
				// in LanguageForm_Load and the AppName test in the selection handler need to
				// accept the file again.
				writer.WriteAttributeString("AppName", "PokerLogger");
				writer.WriteAttributeString("AppVersion", version.Major + "." + version.Minor + "." + version.Build);
				writer.WriteAttributeString("Language", txtLangName.Text);
				// Each three-part row becomes one Translation element with Object and Value
				// children, empty translations included; reloading such a file sets those rows
				// back to empty text.
				foreach(ListViewItem item in lwTranslations.Items)
				{
					if(item.SubItems.Count == 3)
					{
						writer.WriteStartElement("Translation");
						writer.WriteElementString("Object", item.SubItems[0].Text);
						writer.WriteElementString("Value", item.SubItems[2].Text);
						writer.WriteEndElement();
					}
				}
				writer.WriteEndElement();
				writer.WriteEndDocument();
				// Flushing and closing finish the file before the parent reads it on the next
				// line.
				writer.Flush();
				writer.Close();

				// The parent reloads from the path just written, so the new translations take
				// effect right away.
				frmParent.ReloadLanguageDefinition(saveDialog.FileName);
			}
		}

		/// <summary>
		/// Loads the picked file and copies its translations into the third column. Rows whose key
		/// is not in the file keep whatever they held before, from an earlier file or from typing.
		/// </summary>
		private void cmbLangFilename_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			XmlDocument langDef = new XmlDocument();
			// External DTDs or entities referenced by the file are not fetched.
			langDef.XmlResolver = null;
			// Combo entries are bare file names, so the lang folder path is added back here. A file
			// that cannot be read or parsed is reported and nothing is loaded.
			try
			{
				langDef.Load(Application.StartupPath + "\\lang\\" + cmbLangFilename.Text);
			}
			catch(Exception exp)
			{
				MessageBox.Show(exp.Message, frmParent.LangDefinition.GetValue("miLanguage"), MessageBoxButtons.OK, MessageBoxIcon.Error);
				return;
			}
			// Matches LanguageDefinition elements anywhere in the document; the first element that
			// carries AppName="PokerLogger" ends the search.
			XmlNodeList nodeList = langDef.GetElementsByTagName("LanguageDefinition");
			bool appNameOK = false;
			foreach(XmlNode node in nodeList)
			{
				XmlAttributeCollection collection = node.Attributes;
				// Attributes are read in document order. Reaching Language copies it to the text
				// box and stops the loop, so if Language comes before AppName, AppName is never
				// seen and the file is rejected. The text box has already changed by then.
				foreach(XmlAttribute attribute in collection)
				{
					if(attribute.Name.Equals("AppName") && attribute.Value.Equals("PokerLogger"))
						appNameOK = true;
					else if(attribute.Name.Equals("Language"))
					{
						txtLangName.Text = attribute.Value;
						break;
					}
				}
				if(appNameOK)
					break;
			}
			// With the English default this reads, for example, "x.xml is not a language
			// definition of this program."
			if(!appNameOK)
				MessageBox.Show(cmbLangFilename.Text + " " + frmParent.LangDefinition.GetValue("msgErrLangDef"), frmParent.LangDefinition.GetValue("miLanguage"), MessageBoxButtons.OK, MessageBoxIcon.Error);
			else
			{
				// The i-th Object is paired with the i-th Value purely by position, so both lists
				// must have the same length and order; a file where they differ is reported as
				// the main window does, and nothing is loaded. With "Object: butSave, Value:
				// Spara" first, row butSave gets "Spara". Keys that match no row are ignored. If a
				// key appears twice, the later value wins.
				XmlNodeList objs = langDef.GetElementsByTagName("Object");
				XmlNodeList objVals = langDef.GetElementsByTagName("Value");
				// GetElementsByTagName collects Object and Value elements from the whole document
				// in document order, which is the order butSave_Click writes them.
				if(objs.Count != objVals.Count)
					MessageBox.Show(frmParent.LangDefinition.GetValue("msgCorruptObjValLangugageFile"), frmParent.LangDefinition.GetValue("miLanguage"), MessageBoxButtons.OK, MessageBoxIcon.Error);
				else for(int i = 0; i < objs.Count; i++)
				{
					// Every row is compared with every Object, so all rows with an equal key
					// receive the value.
					for(int j = 0; j < lwTranslations.Items.Count; j++)
					{
						if(lwTranslations.Items[j].Text.Equals(objs[i].InnerText))
							lwTranslations.Items[j].SubItems[2].Text = objVals[i].InnerText;
					}
				}
			}
		}

		/// <summary>
		/// TAB commits the edited translation to the selected row and selects the next row, so a
		/// file can be translated by typing and pressing TAB repeatedly.
		/// </summary>
		private void txtObjTranslation_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			// AcceptsTab on the text box lets TAB reach this handler instead of moving focus.
			if(e.KeyChar == '\t')
			{
				// Marking the key as handled keeps the tab out of the text box on Windows; under Mono
				// it is already in Text here.
				e.Handled = true;	
				if(lwTranslations.SelectedItems.Count == 1)
				{
					// The typed text, without tab characters, is stored in the translation column
					// before the selection moves.
					lwTranslations.SelectedItems[0].SubItems[2].Text = txtObjTranslation.Text.Replace("\t", "");
					// Example: with row 4 (miUpdate) selected, the text goes into that row and row
					// 5 (miExit) is selected. Because MultiSelect is off, the old row is
					// deselected and the selection handler loads row 5 into the editor.
					int index = lwTranslations.SelectedIndices[0];
					index += 1;
					// On the last row the text is stored but the selection and editor stay as they
					// are.
					if(index < lwTranslations.Items.Count)
						lwTranslations.Items[index].Selected = true;
				}
			}
		}

		/// <summary>
		/// Translations typed but not saved exist only in the list rows, so they are not written
		/// anywhere when the form closes.
		/// </summary>
		private void butClose_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}
	}
}
