/*
 * Runs the main window of a poker session logger. It records bank transactions (deposits and
 * withdrawals) and game sessions as SQL inserts through the single dbConn that setDB picks, shows
 * totals passed in through setStatistics, and exports or imports whole tables as text files. On
 * load, MainForm_Load reads the per-user registry key Software\Poker to choose the language file,
 * refill the blinds and set up the MySQL or MSAccess interface. LoadLanguageDefinition fills
 * LangDefinition from an XML file and then UseLanguageDefinition rewrites the menu, label and
 * combo texts from it. The submit, import and export handlers connect on demand before querying,
 * and most of them call update after a successful write.
 */
using System;
using System.Drawing;
using System.Collections;
using System.Xml;
using System.Windows.Forms;
using System.Data;
using System.Text;
using System.IO;
using System.Globalization;
using System.Resources;
using Microsoft.Win32;

namespace PokerLogger {
	/// <summary>
	/// The form owns the one dbConn that every handler uses. The public members setStatistics,
	/// setStartTimTimeout, stopTimTimeout, enableButtons, disableButtons and
	/// ReloadLanguageDefinition are never called inside this class; other code drives the form
	/// through them.
	/// </summary>
	public class MainForm : System.Windows.Forms.Form {
		private System.Windows.Forms.MenuItem miShowHistory;
		private System.Windows.Forms.MenuItem miExport;
		private System.Windows.Forms.MenuItem miImport;
		private System.Windows.Forms.MenuItem miExportGameTrans;
		private System.Windows.Forms.MenuItem miExportBankTrans;
		private System.Windows.Forms.MenuItem miExportClients;
		private System.Windows.Forms.MenuItem miImportGameTrans;
		/// <summary>
		/// Starts disabled. Once enabled by setStartTimTimeout it fires after that interval and
		/// disconnects the database.
		/// </summary>
		private System.Windows.Forms.Timer timTimeout;
		private System.ComponentModel.IContainer components;
		public System.Windows.Forms.StatusBar statusBar;
		public System.Windows.Forms.StatusBarPanel sbConnection;
		private System.Windows.Forms.Label lblProfit;
		private System.Windows.Forms.Label lblBalance;
		private System.Windows.Forms.Label lblHoursPlayed;
		private System.Windows.Forms.StatusBarPanel sbTitTimeout;
		/// <summary>
		/// Holds the remaining minutes as plain integer text. timDecrement_Tick parses this text
		/// back, so anything written here must stay a whole number.
		/// </summary>
		private System.Windows.Forms.StatusBarPanel sbTimeout;
		/// <summary>
		/// Ticks every 60000 ms (one minute) while enabled, counting sbTimeout down alongside
		/// timTimeout.
		/// </summary>
		private System.Windows.Forms.Timer timDecrement;
		private System.Windows.Forms.DateTimePicker dtpBank;
		private System.Windows.Forms.TextBox txtValue;
		private System.Windows.Forms.TextBox txtRate;
		private System.Windows.Forms.Button butBankTrans;
		private System.Windows.Forms.ToolTip toolTip1;
		private System.Windows.Forms.DateTimePicker dtpGame;
		private System.Windows.Forms.TextBox txtChipValue;
		private System.Windows.Forms.TextBox txtEndValue;
		private System.Windows.Forms.TextBox txtSmallBlind;
		private System.Windows.Forms.TextBox txtBigBlind;
		private System.Windows.Forms.Button butGameTrans;
		private System.Windows.Forms.TextBox txtComment;
		private System.Windows.Forms.DateTimePicker dtpTimeStart;
		private System.Windows.Forms.DateTimePicker dtpTimeStop;
		private System.Windows.Forms.Label lblTimeStop;
		private System.Windows.Forms.Label lblTimeStart;
		private System.Windows.Forms.Label lblTitProfitHour;
		private System.Windows.Forms.Label lblProfitHour;
		private System.Windows.Forms.MenuItem miImportBankTrans;
		private System.Windows.Forms.ComboBox cmbTableSize;
		private System.Windows.Forms.ComboBox cmbNumTables;
		private System.Windows.Forms.ComboBox cmbLimit;
		private System.Windows.Forms.MenuItem miImportClients;
		// Language
		private System.Windows.Forms.MenuItem miLanguage;
		public System.Windows.Forms.MainMenu mainMenu;
		private System.Windows.Forms.MenuItem miFile;
		public System.Windows.Forms.MenuItem miConnect;
		public System.Windows.Forms.MenuItem miDBInfo;
		private System.Windows.Forms.MenuItem miUpdate;
		private System.Windows.Forms.MenuItem miExit;
		private System.Windows.Forms.MenuItem miSettings;
		private System.Windows.Forms.MenuItem miConnection;
		private System.Windows.Forms.MenuItem miHistory;
		private System.Windows.Forms.MenuItem miDiagram;
		private System.Windows.Forms.MenuItem miFormCurve;
		private System.Windows.Forms.MenuItem miHelp;
		private System.Windows.Forms.MenuItem miAbout;
		private System.Windows.Forms.MenuItem miLine1;
		private System.Windows.Forms.MenuItem miLine2;
		private System.Windows.Forms.MenuItem miNewChangeLang;
		private System.Windows.Forms.GroupBox gbStatistics;
		private System.Windows.Forms.GroupBox gbBankTrans;
		private System.Windows.Forms.GroupBox gbGameTrans;

		private System.Windows.Forms.Label lblTitPlaytime;
		private System.Windows.Forms.Label lblTitWithdrawals;
		private System.Windows.Forms.Label lblTitDeposits;
		private System.Windows.Forms.Label lblTitBalance;
		private System.Windows.Forms.Label lblTitProfit;
		private System.Windows.Forms.Label lblBankClient;
		private System.Windows.Forms.Label lblBankRate;
		private System.Windows.Forms.Label lblBankValue;
		private System.Windows.Forms.Label lblBankDate;
		private System.Windows.Forms.Label lblBankType;
		private System.Windows.Forms.Label lblGameSeats;
		private System.Windows.Forms.Label lblGameComment;
		private System.Windows.Forms.Label lblGameLimit;
		private System.Windows.Forms.Label lblSmallBigBlind;
		private System.Windows.Forms.Label lblGameTables;
		private System.Windows.Forms.Label lblChipValueEnd;
		private System.Windows.Forms.Label lblChipValueStart;
		private System.Windows.Forms.Label lblGameDate;
		private System.Windows.Forms.Label lblGameClient;
		private System.Windows.Forms.Label lblWithdrawals;
		private System.Windows.Forms.Label lblDeposits;
		/// <summary>
		/// Controls whose Text is replaced by the LangDefinition entry keyed by the control's Name.
		/// It is filled once by AddLanguageComponents and read on every language change.
		/// </summary>
		private System.Collections.ArrayList LangComponents;

		// Database connection variable
		private dbConn dbConnection;

		// Language variables
		private System.Collections.ArrayList LangMenuItems;
		/// <summary>
		/// Holds the file path for the LangMenuItems entry at the same index. Index 0 is the
		/// default entry and holds the text DEFAULT instead of a path, and IndexOf on the menu list
		/// finds the matching file.
		/// </summary>
		private System.Collections.ArrayList LangFilenames;
		/// <summary>
		/// This form never adds items to this combo itself; it is public for code outside the
		/// class. The submit handler reads the client id as the text before the first ':'.
		/// </summary>
		public System.Windows.Forms.ComboBox cmbBankClient;
		private System.Windows.Forms.ComboBox cmbBankType;
		public System.Windows.Forms.ComboBox cmbGameClient;
		private System.Windows.Forms.Label lblGameType;
		private System.Windows.Forms.ComboBox cmbGameType;
		/// <summary>
		/// Maps text keys to translated strings: control and menu names plus msg, cmb, sbar and tt
		/// keys. Every message box in the form takes its text from here, so the texts depend on the
		/// language file loaded last.
		/// </summary>
		public ExtHashtable LangDefinition;

		/// <summary>
		/// The language lists are created after InitializeComponent, because AddLanguageComponents
		/// adds controls that must already exist and needs LangComponents to exist first. No
		/// language is applied here; MainForm_Load does that when the form loads.
		/// </summary>
		public MainForm() {
			// Required for Windows Form Designer support
			InitializeComponent();

			// Language variables
			LangMenuItems = new ArrayList();
			LangFilenames = new ArrayList();
			LangDefinition = new ExtHashtable();
			LangComponents = new ArrayList();

			AddLanguageComponents();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// The timers and the tooltip were created with components as their container, so
			// disposing it stops and releases them.
			if( disposing ) {
				if(components != null) {
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// Designer-built layout. The English and Swedish texts set here are shown only until a
		/// language file is applied. The two Submit buttons, miDBInfo and miFormCurve start
		/// disabled until enableButtons runs.
		/// </summary>
		private void InitializeComponent() {
			this.components = new System.ComponentModel.Container();
			this.statusBar = new System.Windows.Forms.StatusBar();
			this.sbConnection = new System.Windows.Forms.StatusBarPanel();
			this.sbTitTimeout = new System.Windows.Forms.StatusBarPanel();
			this.sbTimeout = new System.Windows.Forms.StatusBarPanel();
			this.gbStatistics = new System.Windows.Forms.GroupBox();
			this.lblProfitHour = new System.Windows.Forms.Label();
			this.lblTitProfitHour = new System.Windows.Forms.Label();
			this.lblHoursPlayed = new System.Windows.Forms.Label();
			this.lblWithdrawals = new System.Windows.Forms.Label();
			this.lblDeposits = new System.Windows.Forms.Label();
			this.lblBalance = new System.Windows.Forms.Label();
			this.lblProfit = new System.Windows.Forms.Label();
			this.lblTitPlaytime = new System.Windows.Forms.Label();
			this.lblTitWithdrawals = new System.Windows.Forms.Label();
			this.lblTitDeposits = new System.Windows.Forms.Label();
			this.lblTitBalance = new System.Windows.Forms.Label();
			this.lblTitProfit = new System.Windows.Forms.Label();
			this.mainMenu = new System.Windows.Forms.MainMenu();
			this.miFile = new System.Windows.Forms.MenuItem();
			this.miConnect = new System.Windows.Forms.MenuItem();
			this.miDBInfo = new System.Windows.Forms.MenuItem();
			this.miUpdate = new System.Windows.Forms.MenuItem();
			this.miLine1 = new System.Windows.Forms.MenuItem();
			this.miExit = new System.Windows.Forms.MenuItem();
			this.miSettings = new System.Windows.Forms.MenuItem();
			this.miConnection = new System.Windows.Forms.MenuItem();
			this.miLanguage = new System.Windows.Forms.MenuItem();
			this.miLine2 = new System.Windows.Forms.MenuItem();
			this.miNewChangeLang = new System.Windows.Forms.MenuItem();
			this.miHistory = new System.Windows.Forms.MenuItem();
			this.miShowHistory = new System.Windows.Forms.MenuItem();
			this.miExport = new System.Windows.Forms.MenuItem();
			this.miExportGameTrans = new System.Windows.Forms.MenuItem();
			this.miExportBankTrans = new System.Windows.Forms.MenuItem();
			this.miExportClients = new System.Windows.Forms.MenuItem();
			this.miImport = new System.Windows.Forms.MenuItem();
			this.miImportGameTrans = new System.Windows.Forms.MenuItem();
			this.miImportBankTrans = new System.Windows.Forms.MenuItem();
			this.miImportClients = new System.Windows.Forms.MenuItem();
			this.miDiagram = new System.Windows.Forms.MenuItem();
			this.miFormCurve = new System.Windows.Forms.MenuItem();
			this.miHelp = new System.Windows.Forms.MenuItem();
			this.miAbout = new System.Windows.Forms.MenuItem();
			this.timTimeout = new System.Windows.Forms.Timer(this.components);
			this.timDecrement = new System.Windows.Forms.Timer(this.components);
			this.gbBankTrans = new System.Windows.Forms.GroupBox();
			this.cmbBankClient = new System.Windows.Forms.ComboBox();
			this.lblBankClient = new System.Windows.Forms.Label();
			this.butBankTrans = new System.Windows.Forms.Button();
			this.txtRate = new System.Windows.Forms.TextBox();
			this.lblBankRate = new System.Windows.Forms.Label();
			this.txtValue = new System.Windows.Forms.TextBox();
			this.lblBankValue = new System.Windows.Forms.Label();
			this.lblBankDate = new System.Windows.Forms.Label();
			this.lblBankType = new System.Windows.Forms.Label();
			this.cmbBankType = new System.Windows.Forms.ComboBox();
			this.dtpBank = new System.Windows.Forms.DateTimePicker();
			this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
			this.cmbGameClient = new System.Windows.Forms.ComboBox();
			this.gbGameTrans = new System.Windows.Forms.GroupBox();
			this.cmbTableSize = new System.Windows.Forms.ComboBox();
			this.lblGameSeats = new System.Windows.Forms.Label();
			this.dtpTimeStop = new System.Windows.Forms.DateTimePicker();
			this.dtpTimeStart = new System.Windows.Forms.DateTimePicker();
			this.lblTimeStop = new System.Windows.Forms.Label();
			this.lblTimeStart = new System.Windows.Forms.Label();
			this.lblGameComment = new System.Windows.Forms.Label();
			this.txtComment = new System.Windows.Forms.TextBox();
			this.butGameTrans = new System.Windows.Forms.Button();
			this.cmbLimit = new System.Windows.Forms.ComboBox();
			this.lblGameLimit = new System.Windows.Forms.Label();
			this.txtBigBlind = new System.Windows.Forms.TextBox();
			this.txtSmallBlind = new System.Windows.Forms.TextBox();
			this.lblSmallBigBlind = new System.Windows.Forms.Label();
			this.cmbNumTables = new System.Windows.Forms.ComboBox();
			this.lblGameTables = new System.Windows.Forms.Label();
			this.txtEndValue = new System.Windows.Forms.TextBox();
			this.lblChipValueEnd = new System.Windows.Forms.Label();
			this.txtChipValue = new System.Windows.Forms.TextBox();
			this.lblChipValueStart = new System.Windows.Forms.Label();
			this.lblGameDate = new System.Windows.Forms.Label();
			this.dtpGame = new System.Windows.Forms.DateTimePicker();
			this.lblGameClient = new System.Windows.Forms.Label();
			this.cmbGameType = new System.Windows.Forms.ComboBox();
			this.lblGameType = new System.Windows.Forms.Label();
			((System.ComponentModel.ISupportInitialize)(this.sbConnection)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.sbTitTimeout)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.sbTimeout)).BeginInit();
			this.gbStatistics.SuspendLayout();
			this.gbBankTrans.SuspendLayout();
			this.gbGameTrans.SuspendLayout();
			this.SuspendLayout();
			// 
			// timTimeout
			// 
			this.timTimeout.Tick += new System.EventHandler(this.timTimeout_Tick);
			// 
			// statusBar
			// 
			this.statusBar.Font = new System.Drawing.Font("Trebuchet MS", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.statusBar.Location = new System.Drawing.Point(0, 347);
			this.statusBar.Name = "statusBar";
			this.statusBar.Panels.AddRange(new System.Windows.Forms.StatusBarPanel[] {
			  this.sbConnection,
			  this.sbTitTimeout,
			  this.sbTimeout});
			this.statusBar.ShowPanels = true;
			this.statusBar.Size = new System.Drawing.Size(482, 24);
			this.statusBar.TabIndex = 1;
			// 
			// sbConnection
			// 
			this.sbConnection.BorderStyle = System.Windows.Forms.StatusBarPanelBorderStyle.Raised;
			this.sbConnection.Text = "Disconnected";
			this.sbConnection.Width = 75;
			// 
			// sbTitTimeout
			// 
			this.sbTitTimeout.BorderStyle = System.Windows.Forms.StatusBarPanelBorderStyle.Raised;
			this.sbTitTimeout.Text = "Timeout (min):";
			// 
			// sbTimeout
			// 
			this.sbTimeout.BorderStyle = System.Windows.Forms.StatusBarPanelBorderStyle.Raised;
			this.sbTimeout.Text = "0";
			this.sbTimeout.Width = 35;
			// 
			// gbStatistics
			// 
			this.gbStatistics.Controls.Add(this.lblProfitHour);
			this.gbStatistics.Controls.Add(this.lblTitProfitHour);
			this.gbStatistics.Controls.Add(this.lblHoursPlayed);
			this.gbStatistics.Controls.Add(this.lblWithdrawals);
			this.gbStatistics.Controls.Add(this.lblDeposits);
			this.gbStatistics.Controls.Add(this.lblBalance);
			this.gbStatistics.Controls.Add(this.lblProfit);
			this.gbStatistics.Controls.Add(this.lblTitPlaytime);
			this.gbStatistics.Controls.Add(this.lblTitWithdrawals);
			this.gbStatistics.Controls.Add(this.lblTitDeposits);
			this.gbStatistics.Controls.Add(this.lblTitBalance);
			this.gbStatistics.Controls.Add(this.lblTitProfit);
			this.gbStatistics.Font = new System.Drawing.Font("Trebuchet MS", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.gbStatistics.Location = new System.Drawing.Point(8, 8);
			this.gbStatistics.Name = "gbStatistics";
			this.gbStatistics.Size = new System.Drawing.Size(168, 160);
			this.gbStatistics.TabIndex = 2;
			this.gbStatistics.TabStop = false;
			this.gbStatistics.Text = "Statistics";
			// 
			// lblProfitHour
			// 
			this.lblProfitHour.Location = new System.Drawing.Point(88, 48);
			this.lblProfitHour.Name = "lblProfitHour";
			this.lblProfitHour.Size = new System.Drawing.Size(48, 16);
			this.lblProfitHour.TabIndex = 11;
			// 
			// lblTitProfitHour
			// 
			this.lblTitProfitHour.Location = new System.Drawing.Point(8, 48);
			this.lblTitProfitHour.Name = "lblTitProfitHour";
			this.lblTitProfitHour.Size = new System.Drawing.Size(72, 16);
			this.lblTitProfitHour.TabIndex = 10;
			this.lblTitProfitHour.Text = "Profit/hour:";
			// 
			// lblHoursPlayed
			// 
			this.lblHoursPlayed.Location = new System.Drawing.Point(88, 136);
			this.lblHoursPlayed.Name = "lblHoursPlayed";
			this.lblHoursPlayed.Size = new System.Drawing.Size(72, 16);
			this.lblHoursPlayed.TabIndex = 9;
			// 
			// lblWithdrawals
			// 
			this.lblWithdrawals.Location = new System.Drawing.Point(88, 112);
			this.lblWithdrawals.Name = "lblWithdrawals";
			this.lblWithdrawals.Size = new System.Drawing.Size(48, 16);
			this.lblWithdrawals.TabIndex = 8;
			// 
			// lblDeposits
			// 
			this.lblDeposits.Location = new System.Drawing.Point(88, 96);
			this.lblDeposits.Name = "lblDeposits";
			this.lblDeposits.Size = new System.Drawing.Size(48, 16);
			this.lblDeposits.TabIndex = 7;
			// 
			// lblBalance
			// 
			this.lblBalance.Location = new System.Drawing.Point(88, 72);
			this.lblBalance.Name = "lblBalance";
			this.lblBalance.Size = new System.Drawing.Size(48, 16);
			this.lblBalance.TabIndex = 6;
			// 
			// lblProfit
			// 
			this.lblProfit.Location = new System.Drawing.Point(88, 24);
			this.lblProfit.Name = "lblProfit";
			this.lblProfit.Size = new System.Drawing.Size(48, 16);
			this.lblProfit.TabIndex = 5;
			// 
			// lblTitPlaytime
			// 
			this.lblTitPlaytime.Location = new System.Drawing.Point(8, 136);
			this.lblTitPlaytime.Name = "lblTitPlaytime";
			this.lblTitPlaytime.Size = new System.Drawing.Size(72, 16);
			this.lblTitPlaytime.TabIndex = 4;
			this.lblTitPlaytime.Text = "Playtime:";
			// 
			// lblTitWithdrawals
			// 
			this.lblTitWithdrawals.Location = new System.Drawing.Point(8, 112);
			this.lblTitWithdrawals.Name = "lblTitWithdrawals";
			this.lblTitWithdrawals.Size = new System.Drawing.Size(72, 16);
			this.lblTitWithdrawals.TabIndex = 3;
			this.lblTitWithdrawals.Text = "Withdrawals:";
			// 
			// lblTitDeposits
			// 
			this.lblTitDeposits.Location = new System.Drawing.Point(8, 96);
			this.lblTitDeposits.Name = "lblTitDeposits";
			this.lblTitDeposits.Size = new System.Drawing.Size(72, 16);
			this.lblTitDeposits.TabIndex = 2;
			this.lblTitDeposits.Text = "Deposits:";
			// 
			// lblTitBalance
			// 
			this.lblTitBalance.Location = new System.Drawing.Point(8, 72);
			this.lblTitBalance.Name = "lblTitBalance";
			this.lblTitBalance.Size = new System.Drawing.Size(64, 16);
			this.lblTitBalance.TabIndex = 1;
			this.lblTitBalance.Text = "Balance:";
			// 
			// lblTitProfit
			// 
			this.lblTitProfit.Location = new System.Drawing.Point(8, 24);
			this.lblTitProfit.Name = "lblTitProfit";
			this.lblTitProfit.Size = new System.Drawing.Size(64, 16);
			this.lblTitProfit.TabIndex = 0;
			this.lblTitProfit.Text = "Profit:";
			// 
			// mainMenu
			// 
			this.mainMenu.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
			  this.miFile,
			  this.miSettings,
			  this.miHistory,
			  this.miDiagram,
			  this.miHelp});
			// 
			// miFile
			// 
			this.miFile.Index = 0;
			this.miFile.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
			  this.miConnect,
			  this.miDBInfo,
			  this.miUpdate,
			  this.miLine1,
			  this.miExit});
			this.miFile.Text = "File";
			// 
			// miConnect
			// 
			this.miConnect.Index = 0;
			this.miConnect.Text = "Connect";
			this.miConnect.Click += new System.EventHandler(this.miConnect_Click);
			// 
			// miDBInfo
			// 
			this.miDBInfo.Enabled = false;
			this.miDBInfo.Index = 1;
			this.miDBInfo.Text = "Database info";
			this.miDBInfo.Click += new System.EventHandler(this.miDBInfo_Click);
			// 
			// miUpdate
			// 
			this.miUpdate.Index = 2;
			this.miUpdate.Text = "Update";
			this.miUpdate.Click += new System.EventHandler(this.miUpdate_Click);
			// 
			// miLine1
			// 
			this.miLine1.Index = 3;
			this.miLine1.Text = "-";
			// 
			// miExit
			// 
			this.miExit.Index = 4;
			this.miExit.Text = "Exit";
			this.miExit.Click += new System.EventHandler(this.miExit_Click);
			// 
			// miSettings
			// 
			this.miSettings.Index = 1;
			this.miSettings.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
			  this.miConnection,
			  this.miLanguage});
			this.miSettings.Text = "Settings";
			// 
			// miConnection
			// 
			this.miConnection.Index = 0;
			this.miConnection.Text = "Connection";
			this.miConnection.Click += new System.EventHandler(this.miConnection_Click);
			// 
			// miLanguage
			// 
			this.miLanguage.Index = 1;
			this.miLanguage.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
			  this.miLine2,
			  this.miNewChangeLang});
			this.miLanguage.Text = "Language";
			// 
			// miLine2
			// 
			this.miLine2.Index = 0;
			this.miLine2.Text = "-";
			// 
			// miNewChangeLang
			// 
			this.miNewChangeLang.Index = 1;
			this.miNewChangeLang.Text = "New/Change";
			this.miNewChangeLang.Click += new System.EventHandler(this.miNewChangeLang_Click);
			// 
			// miHistory
			// 
			this.miHistory.Index = 2;
			this.miHistory.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
			  this.miShowHistory,
			  this.miExport,
			  this.miImport});
			this.miHistory.Text = "History";
			// 
			// miShowHistory
			// 
			this.miShowHistory.Index = 0;
			this.miShowHistory.Text = "Show history";
			this.miShowHistory.Click += new System.EventHandler(this.miShowHistory_Click);
			// 
			// miExport
			// 
			this.miExport.Index = 1;
			this.miExport.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
			  this.miExportGameTrans,
			  this.miExportBankTrans,
			  this.miExportClients});
			this.miExport.Text = "Export";
			// 
			// miExportGameTrans
			// 
			this.miExportGameTrans.Index = 0;
			this.miExportGameTrans.Text = "Game transactions";
			this.miExportGameTrans.Click += new System.EventHandler(this.miExportGameTrans_Click);
			// 
			// miExportBankTrans
			// 
			this.miExportBankTrans.Index = 1;
			this.miExportBankTrans.Text = "Bank transactions";
			this.miExportBankTrans.Click += new System.EventHandler(this.miExportBankTrans_Click);
			// 
			// miExportClients
			// 
			this.miExportClients.Index = 2;
			this.miExportClients.Text = "Clients";
			this.miExportClients.Click += new System.EventHandler(this.miExportClients_Click);
			// 
			// miImport
			// 
			this.miImport.Index = 2;
			this.miImport.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
			  this.miImportGameTrans,
			  this.miImportBankTrans,
			  this.miImportClients});
			this.miImport.Text = "Import";
			// 
			// miImportGameTrans
			// 
			this.miImportGameTrans.Index = 0;
			this.miImportGameTrans.Text = "Speltransaktioner";
			this.miImportGameTrans.Click += new System.EventHandler(this.miImportGameTrans_Click);
			// 
			// miImportBankTrans
			// 
			this.miImportBankTrans.Index = 1;
			this.miImportBankTrans.Text = "Banktransaktioner";
			this.miImportBankTrans.Click += new System.EventHandler(this.miImportBankTrans_Click);
			// 
			// miImportClients
			// 
			this.miImportClients.Index = 2;
			this.miImportClients.Text = "Klienter";
			this.miImportClients.Click += new System.EventHandler(this.miImportClients_Click);
			// 
			// miDiagram
			// 
			this.miDiagram.Index = 3;
			this.miDiagram.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
			  this.miFormCurve});
			this.miDiagram.Text = "Diagram";
			// 
			// miFormCurve
			// 
			this.miFormCurve.Enabled = false;
			this.miFormCurve.Index = 0;
			this.miFormCurve.Text = "Form curve";
			this.miFormCurve.Click += new System.EventHandler(this.miFormCurve_Click);
			// 
			// miHelp
			// 
			this.miHelp.Index = 4;
			this.miHelp.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
			  this.miAbout});
			this.miHelp.Text = "Help";
			// 
			// miAbout
			// 
			this.miAbout.Index = 0;
			this.miAbout.Text = "About Poker Logger";
			this.miAbout.Click += new System.EventHandler(this.miAbout_Click);
			// 
			// timDecrement
			// 
			this.timDecrement.Interval = 60000;
			this.timDecrement.Tick += new System.EventHandler(this.timDecrement_Tick);
			// 
			// gbBankTrans
			// 
			this.gbBankTrans.Controls.Add(this.cmbBankClient);
			this.gbBankTrans.Controls.Add(this.lblBankClient);
			this.gbBankTrans.Controls.Add(this.butBankTrans);
			this.gbBankTrans.Controls.Add(this.txtRate);
			this.gbBankTrans.Controls.Add(this.lblBankRate);
			this.gbBankTrans.Controls.Add(this.txtValue);
			this.gbBankTrans.Controls.Add(this.lblBankValue);
			this.gbBankTrans.Controls.Add(this.lblBankDate);
			this.gbBankTrans.Controls.Add(this.lblBankType);
			this.gbBankTrans.Controls.Add(this.cmbBankType);
			this.gbBankTrans.Controls.Add(this.dtpBank);
			this.gbBankTrans.Font = new System.Drawing.Font("Trebuchet MS", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.gbBankTrans.Location = new System.Drawing.Point(184, 8);
			this.gbBankTrans.Name = "gbBankTrans";
			this.gbBankTrans.Size = new System.Drawing.Size(288, 160);
			this.gbBankTrans.TabIndex = 3;
			this.gbBankTrans.TabStop = false;
			this.gbBankTrans.Text = "Bank transaction";
			// 
			// cmbBankClient
			// 
			this.cmbBankClient.Font = new System.Drawing.Font("Trebuchet MS", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.cmbBankClient.Location = new System.Drawing.Point(56, 88);
			this.cmbBankClient.Name = "cmbBankClient";
			this.cmbBankClient.Size = new System.Drawing.Size(104, 24);
			this.cmbBankClient.TabIndex = 10;
			// 
			// lblBankClient
			// 
			this.lblBankClient.Location = new System.Drawing.Point(8, 88);
			this.lblBankClient.Name = "lblBankClient";
			this.lblBankClient.Size = new System.Drawing.Size(56, 16);
			this.lblBankClient.TabIndex = 9;
			this.lblBankClient.Text = "Client:";
			// 
			// butBankTrans
			// 
			this.butBankTrans.Enabled = false;
			this.butBankTrans.Location = new System.Drawing.Point(208, 120);
			this.butBankTrans.Name = "butBankTrans";
			this.butBankTrans.Size = new System.Drawing.Size(72, 32);
			this.butBankTrans.TabIndex = 8;
			this.butBankTrans.Text = "Submit";
			this.butBankTrans.Click += new System.EventHandler(this.butBankTrans_Click);
			// 
			// txtRate
			// 
			this.txtRate.Location = new System.Drawing.Point(216, 56);
			this.txtRate.Name = "txtRate";
			this.txtRate.Size = new System.Drawing.Size(56, 20);
			this.txtRate.TabIndex = 7;
			this.txtRate.Text = "";
			// 
			// lblBankRate
			// 
			this.lblBankRate.Location = new System.Drawing.Point(168, 56);
			this.lblBankRate.Name = "lblBankRate";
			this.lblBankRate.Size = new System.Drawing.Size(48, 16);
			this.lblBankRate.TabIndex = 6;
			this.lblBankRate.Text = "Rate:";
			// 
			// txtValue
			// 
			this.txtValue.Location = new System.Drawing.Point(216, 24);
			this.txtValue.Name = "txtValue";
			this.txtValue.Size = new System.Drawing.Size(56, 20);
			this.txtValue.TabIndex = 5;
			this.txtValue.Text = "";
			// 
			// lblBankValue
			// 
			this.lblBankValue.Location = new System.Drawing.Point(168, 24);
			this.lblBankValue.Name = "lblBankValue";
			this.lblBankValue.Size = new System.Drawing.Size(48, 16);
			this.lblBankValue.TabIndex = 4;
			this.lblBankValue.Text = "Value:";
			// 
			// lblBankDate
			// 
			this.lblBankDate.Location = new System.Drawing.Point(8, 56);
			this.lblBankDate.Name = "lblBankDate";
			this.lblBankDate.Size = new System.Drawing.Size(48, 16);
			this.lblBankDate.TabIndex = 3;
			this.lblBankDate.Text = "Date:";
			// 
			// lblBankType
			// 
			this.lblBankType.Location = new System.Drawing.Point(8, 24);
			this.lblBankType.Name = "lblBankType";
			this.lblBankType.Size = new System.Drawing.Size(48, 24);
			this.lblBankType.TabIndex = 2;
			this.lblBankType.Text = "Type:";
			// 
			// cmbBankType
			// 
			this.cmbBankType.Font = new System.Drawing.Font("Trebuchet MS", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.cmbBankType.Items.AddRange(new object[] {
			  "Deposit",
			  "Withdraw"});
			this.cmbBankType.Location = new System.Drawing.Point(56, 24);
			this.cmbBankType.Name = "cmbBankType";
			this.cmbBankType.Size = new System.Drawing.Size(104, 24);
			this.cmbBankType.TabIndex = 1;
			this.cmbBankType.Text = "Deposit";
			// 
			// dtpBank
			// 
			this.dtpBank.Font = new System.Drawing.Font("Trebuchet MS", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.dtpBank.Location = new System.Drawing.Point(56, 56);
			this.dtpBank.Name = "dtpBank";
			this.dtpBank.Size = new System.Drawing.Size(104, 20);
			this.dtpBank.TabIndex = 0;
			// 
			// cmbGameClient
			// 
			this.cmbGameClient.Font = new System.Drawing.Font("Trebuchet MS", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.cmbGameClient.Location = new System.Drawing.Point(72, 48);
			this.cmbGameClient.Name = "cmbGameClient";
			this.cmbGameClient.Size = new System.Drawing.Size(120, 24);
			this.cmbGameClient.TabIndex = 2;

			// 
			// gbGameTrans
			// 
			this.gbGameTrans.Controls.Add(this.cmbTableSize);
			this.gbGameTrans.Controls.Add(this.lblGameSeats);
			this.gbGameTrans.Controls.Add(this.dtpTimeStop);
			this.gbGameTrans.Controls.Add(this.dtpTimeStart);
			this.gbGameTrans.Controls.Add(this.lblTimeStop);
			this.gbGameTrans.Controls.Add(this.lblTimeStart);
			this.gbGameTrans.Controls.Add(this.lblGameComment);
			this.gbGameTrans.Controls.Add(this.txtComment);
			this.gbGameTrans.Controls.Add(this.butGameTrans);
			this.gbGameTrans.Controls.Add(this.cmbLimit);
			this.gbGameTrans.Controls.Add(this.lblGameLimit);
			this.gbGameTrans.Controls.Add(this.txtBigBlind);
			this.gbGameTrans.Controls.Add(this.txtSmallBlind);
			this.gbGameTrans.Controls.Add(this.lblSmallBigBlind);
			this.gbGameTrans.Controls.Add(this.cmbNumTables);
			this.gbGameTrans.Controls.Add(this.lblGameTables);
			this.gbGameTrans.Controls.Add(this.txtEndValue);
			this.gbGameTrans.Controls.Add(this.lblChipValueEnd);
			this.gbGameTrans.Controls.Add(this.txtChipValue);
			this.gbGameTrans.Controls.Add(this.lblChipValueStart);
			this.gbGameTrans.Controls.Add(this.lblGameDate);
			this.gbGameTrans.Controls.Add(this.dtpGame);
			this.gbGameTrans.Controls.Add(this.cmbGameClient);
			this.gbGameTrans.Controls.Add(this.lblGameClient);
			this.gbGameTrans.Controls.Add(this.cmbGameType);
			this.gbGameTrans.Controls.Add(this.lblGameType);
			this.gbGameTrans.Font = new System.Drawing.Font("Trebuchet MS", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.gbGameTrans.Location = new System.Drawing.Point(8, 176);
			this.gbGameTrans.Name = "gbGameTrans";
			this.gbGameTrans.Size = new System.Drawing.Size(464, 168);
			this.gbGameTrans.TabIndex = 4;
			this.gbGameTrans.TabStop = false;
			this.gbGameTrans.Text = "Game transaction";
			// 
			// cmbTableSize
			// 
			this.cmbTableSize.Items.AddRange(new object[] {
			  "1",
			  "2",
			  "3",
			  "4",
			  "5",
			  "6",
			  "7",
			  "8",
			  "9",
			  "10"});
			this.cmbTableSize.Location = new System.Drawing.Point(144, 120);
			this.cmbTableSize.Name = "cmbTableSize";
			this.cmbTableSize.Size = new System.Drawing.Size(48, 24);
			this.cmbTableSize.TabIndex = 5;
			this.cmbTableSize.Text = "6";
			// 
			// lblGameSeats
			// 
			this.lblGameSeats.Location = new System.Drawing.Point(8, 120);
			this.lblGameSeats.Name = "lblGameSeats";
			this.lblGameSeats.Size = new System.Drawing.Size(120, 24);
			this.lblGameSeats.TabIndex = 36;
			this.lblGameSeats.Text = "Seats/table:";
			// 
			// dtpTimeStop
			// 
			this.dtpTimeStop.CustomFormat = "HH:mm";
			this.dtpTimeStop.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
			this.dtpTimeStop.Location = new System.Drawing.Point(256, 80);
			this.dtpTimeStop.Name = "dtpTimeStop";
			this.dtpTimeStop.ShowUpDown = true;
			this.dtpTimeStop.Size = new System.Drawing.Size(56, 20);
			this.dtpTimeStop.TabIndex = 8;
			// 
			// dtpTimeStart
			// 
			this.dtpTimeStart.CustomFormat = "HH:mm";
			this.dtpTimeStart.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
			this.dtpTimeStart.Location = new System.Drawing.Point(256, 56);
			this.dtpTimeStart.Name = "dtpTimeStart";
			this.dtpTimeStart.ShowUpDown = true;
			this.dtpTimeStart.Size = new System.Drawing.Size(56, 20);
			this.dtpTimeStart.TabIndex = 7;
			// 
			// lblTimeStop
			// 
			this.lblTimeStop.Location = new System.Drawing.Point(208, 80);
			this.lblTimeStop.Name = "lblTimeStop";
			this.lblTimeStop.Size = new System.Drawing.Size(40, 16);
			this.lblTimeStop.TabIndex = 32;
			this.lblTimeStop.Text = "End:";
			this.lblTimeStop.Click += new System.EventHandler(this.lblTimeStop_Click);
			// 
			// lblTimeStart
			// 
			this.lblTimeStart.Location = new System.Drawing.Point(208, 56);
			this.lblTimeStart.Name = "lblTimeStart";
			this.lblTimeStart.Size = new System.Drawing.Size(40, 16);
			this.lblTimeStart.TabIndex = 31;
			this.lblTimeStart.Text = "Start:";
			this.lblTimeStart.Click += new System.EventHandler(this.lblTimeStart_Click);
			// 
			// lblGameComment
			// 
			this.lblGameComment.Location = new System.Drawing.Point(208, 112);
			this.lblGameComment.Name = "lblGameComment";
			this.lblGameComment.Size = new System.Drawing.Size(72, 16);
			this.lblGameComment.TabIndex = 30;
			this.lblGameComment.Text = "Comment:";
			// 
			// txtComment
			// 
			this.txtComment.Location = new System.Drawing.Point(208, 128);
			this.txtComment.Multiline = true;
			this.txtComment.Name = "txtComment";
			this.txtComment.Size = new System.Drawing.Size(168, 32);
			this.txtComment.TabIndex = 13;
			this.txtComment.Text = "";
			// 
			// butGameTrans
			// 
			this.butGameTrans.Enabled = false;
			this.butGameTrans.Location = new System.Drawing.Point(384, 128);
			this.butGameTrans.Name = "butGameTrans";
			this.butGameTrans.Size = new System.Drawing.Size(72, 32);
			this.butGameTrans.TabIndex = 28;
			this.butGameTrans.Text = "Submit";
			this.butGameTrans.Click += new System.EventHandler(this.butGameTrans_Click);
			// 
			// cmbLimit
			// 
			this.cmbLimit.Items.AddRange(new object[] {
			  "1: No Limit",
			  "2: Pot Limit",
			  "3: Fixed Limit"});
			this.cmbLimit.Location = new System.Drawing.Point(88, 72);
			this.cmbLimit.Name = "cmbLimit";
			this.cmbLimit.Size = new System.Drawing.Size(104, 24);
			this.cmbLimit.TabIndex = 3;
			this.cmbLimit.Text = "1: No Limit";
			// 
			// lblGameLimit
			// 
			this.lblGameLimit.Location = new System.Drawing.Point(8, 72);
			this.lblGameLimit.Name = "lblGameLimit";
			this.lblGameLimit.Size = new System.Drawing.Size(72, 24);
			this.lblGameLimit.TabIndex = 26;
			this.lblGameLimit.Text = "Limit:";
			// 
			// txtBigBlind
			// 
			this.txtBigBlind.Location = new System.Drawing.Point(384, 88);
			this.txtBigBlind.Name = "txtBigBlind";
			this.txtBigBlind.Size = new System.Drawing.Size(40, 20);
			this.txtBigBlind.TabIndex = 12;
			this.txtBigBlind.Text = "";
			// 
			// txtSmallBlind
			// 
			this.txtSmallBlind.Location = new System.Drawing.Point(336, 88);
			this.txtSmallBlind.Name = "txtSmallBlind";
			this.txtSmallBlind.Size = new System.Drawing.Size(40, 20);
			this.txtSmallBlind.TabIndex = 11;
			this.txtSmallBlind.Text = "";
			// 
			// lblSmallBigBlind
			// 
			this.lblSmallBigBlind.Location = new System.Drawing.Point(328, 72);
			this.lblSmallBigBlind.Name = "lblSmallBigBlind";
			this.lblSmallBigBlind.Size = new System.Drawing.Size(128, 24);
			this.lblSmallBigBlind.TabIndex = 22;
			this.lblSmallBigBlind.Text = "Small/Big blind";
			// 
			// cmbNumTables
			// 
			this.cmbNumTables.Items.AddRange(new object[] {
			  "1",
			  "2",
			  "3",
			  "4",
			  "5"});
			this.cmbNumTables.Location = new System.Drawing.Point(144, 96);
			this.cmbNumTables.Name = "cmbNumTables";
			this.cmbNumTables.Size = new System.Drawing.Size(48, 24);
			this.cmbNumTables.TabIndex = 4;
			this.cmbNumTables.Text = "1";
			// 
			// lblGameTables
			// 
			this.lblGameTables.Location = new System.Drawing.Point(8, 96);
			this.lblGameTables.Name = "lblGameTables";
			this.lblGameTables.Size = new System.Drawing.Size(64, 24);
			this.lblGameTables.TabIndex = 18;
			this.lblGameTables.Text = "Tables:";
			// 
			// txtEndValue
			// 
			this.txtEndValue.Location = new System.Drawing.Point(400, 48);
			this.txtEndValue.Name = "txtEndValue";
			this.txtEndValue.Size = new System.Drawing.Size(56, 20);
			this.txtEndValue.TabIndex = 10;
			this.txtEndValue.Text = "";
			// 
			// lblChipValueEnd
			// 
			this.lblChipValueEnd.Location = new System.Drawing.Point(328, 48);
			this.lblChipValueEnd.Name = "lblChipValueEnd";
			this.lblChipValueEnd.Size = new System.Drawing.Size(72, 24);
			this.lblChipValueEnd.TabIndex = 16;
			this.lblChipValueEnd.Text = "End value:";
			// 
			// txtChipValue
			// 
			this.txtChipValue.Location = new System.Drawing.Point(400, 24);
			this.txtChipValue.Name = "txtChipValue";
			this.txtChipValue.Size = new System.Drawing.Size(56, 20);
			this.txtChipValue.TabIndex = 9;
			this.txtChipValue.Text = "";
			// 
			// lblChipValueStart
			// 
			this.lblChipValueStart.Location = new System.Drawing.Point(328, 24);
			this.lblChipValueStart.Name = "lblChipValueStart";
			this.lblChipValueStart.Size = new System.Drawing.Size(72, 24);
			this.lblChipValueStart.TabIndex = 14;
			this.lblChipValueStart.Text = "Buy-In";
			// 
			// lblGameDate
			// 
			this.lblGameDate.Location = new System.Drawing.Point(240, 8);
			this.lblGameDate.Name = "lblGameDate";
			this.lblGameDate.Size = new System.Drawing.Size(48, 16);
			this.lblGameDate.TabIndex = 13;
			this.lblGameDate.Text = "Date:";
			// 
			// dtpGame
			// 
			this.dtpGame.Font = new System.Drawing.Font("Trebuchet MS", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.dtpGame.Location = new System.Drawing.Point(208, 24);
			this.dtpGame.Name = "dtpGame";
			this.dtpGame.Size = new System.Drawing.Size(104, 20);
			this.dtpGame.TabIndex = 6;
			// 
			// lblGameClient
			// 
			this.lblGameClient.Location = new System.Drawing.Point(8, 48);
			this.lblGameClient.Name = "lblGameClient";
			this.lblGameClient.Size = new System.Drawing.Size(56, 16);
			this.lblGameClient.TabIndex = 2;
			this.lblGameClient.Text = "Client:";
			// 
			// cmbGameType
			// 
			this.cmbGameType.Items.AddRange(new object[] {
			  "1: Normal - Texas Hold\'em",
			  "2: Turnerning - Texas Hold\'em",
			  "3: Normal - Omaha",
			  "4: Turnering - Omaha",
			  "5: Normal - O H/L",
			  "6: Turnering - O H/L"});
			this.cmbGameType.Location = new System.Drawing.Point(72, 24);
			this.cmbGameType.Name = "cmbGameType";
			this.cmbGameType.Size = new System.Drawing.Size(120, 24);
			this.cmbGameType.TabIndex = 1;
			this.cmbGameType.Text = "1: Normal - Texas Hold\'em";
			// 
			// lblGameType
			// 
			this.lblGameType.Location = new System.Drawing.Point(8, 24);
			this.lblGameType.Name = "lblGameType";
			this.lblGameType.Size = new System.Drawing.Size(56, 16);
			this.lblGameType.TabIndex = 0;
			this.lblGameType.Text = "Type:";
			// 
			// MainForm
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(482, 371);
			this.Controls.Add(this.gbGameTrans);
			this.Controls.Add(this.gbBankTrans);
			this.Controls.Add(this.gbStatistics);
			this.Controls.Add(this.statusBar);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.MaximizeBox = false;
			this.Menu = this.mainMenu;
			this.Name = "MainForm";
			this.Text = "Poker Logger";
			this.Load += new System.EventHandler(this.MainForm_Load);
			((System.ComponentModel.ISupportInitialize)(this.sbConnection)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.sbTitTimeout)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.sbTimeout)).EndInit();
			this.gbStatistics.ResumeLayout(false);
			this.gbBankTrans.ResumeLayout(false);
			this.gbGameTrans.ResumeLayout(false);
			this.ResumeLayout(false);
		}

		/// <summary>
		/// Registers the controls whose texts come from the language file. Each control's Name is
		/// its lookup key, so renaming a control means renaming its key in every language file.
		/// Labels get a ':' added when the texts are applied; group boxes and buttons do not.
		/// </summary>
		private void AddLanguageComponents() {
			this.LangComponents.Add(this.lblBankClient);
			this.LangComponents.Add(this.lblBankDate);
			this.LangComponents.Add(this.lblBankRate);
			this.LangComponents.Add(this.lblBankType);
			this.LangComponents.Add(this.lblBankValue);
			this.LangComponents.Add(this.lblChipValueEnd);
			this.LangComponents.Add(this.lblChipValueStart);
			this.LangComponents.Add(this.lblGameClient);
			this.LangComponents.Add(this.lblGameComment);
			this.LangComponents.Add(this.lblGameDate);
			this.LangComponents.Add(this.lblGameType);
			this.LangComponents.Add(this.lblGameLimit);
			this.LangComponents.Add(this.lblGameSeats);
			this.LangComponents.Add(this.lblGameTables);
			this.LangComponents.Add(this.lblSmallBigBlind);
			this.LangComponents.Add(this.lblTimeStart);
			this.LangComponents.Add(this.lblTimeStop);
			this.LangComponents.Add(this.lblTitBalance);
			this.LangComponents.Add(this.lblTitDeposits);
			this.LangComponents.Add(this.lblTitPlaytime);
			this.LangComponents.Add(this.lblTitProfit);
			this.LangComponents.Add(this.lblTitProfitHour);
			this.LangComponents.Add(this.lblTitWithdrawals);
			this.LangComponents.Add(this.gbBankTrans);
			this.LangComponents.Add(this.gbGameTrans);
			this.LangComponents.Add(this.gbStatistics);
			this.LangComponents.Add(this.butBankTrans);
			this.LangComponents.Add(this.butGameTrans);
		}

		/// <summary>
		/// The main entry point for the application.
		/// </summary>
		[STAThread]
		static void Main() {
			// Runs the message loop until the form closes or Application.Exit is called from
			// miExit_Click.
			Application.Run(new MainForm());
		}

		/// <summary>
		/// Replaces the connection with a new object of the named kind and links it back to this
		/// form. Any other name leaves dbConnection null, which miConnect_Click reports with the
		/// msgNoDBInterface text.
		/// </summary>
		public void setDB(string dbinterface) {
			dbConnection = null;
			// String CompareTo is case-sensitive, so a value such as "mysql" matches neither
			// branch.
			if(dbinterface.CompareTo("MySQL") == 0) {
				dbConnection = new mysqlConn();
				dbConnection.setDBInterface("MySQL");
				dbConnection.setFrm(this);
			}
			else if(dbinterface.CompareTo("MSAccess") == 0) {
				dbConnection = new accessConn();
				dbConnection.setDBInterface("MSAccess");
				dbConnection.setFrm(this);
			}
		}

		/// <summary>
		/// Returns null until setDB has been given one of the two known interface names.
		/// </summary>
		public dbConn getdbConnection() {
			return dbConnection;
		}

		/**
		 * Method EscapeSql:
		 *   Escapes a value that is placed inside a quoted SQL string.
		 * 
		 * Parameters:
		 *   value - Text to escape.
		 * 
		 * Return Value:
		 *  The escaped text.
		 */
		private static string EscapeSql(string value) {
			// Doubles each single quote so the text stays inside one quoted SQL literal, e.g. it's
			// becomes it''s. A null value is returned unchanged.
			if(value == null)
				return value;
			return value.Replace("'", "''");
		}

		/**
		 * Method GetTableColumns:
		 *   Reads the column names of a table in the database.
		 * 
		 * Parameters:
		 *   table - Name of the table.
		 * 
		 * Return Value:
		 *  The column names.
		 */
		private ArrayList GetTableColumns(string table) {
			ArrayList columns = new ArrayList();
			// WHERE 1=0 matches no row, so only the reader's schema is used: one ColumnName per
			// table column, in table order. The table name is pasted in unescaped, and every
			// caller in this class passes a literal name.
			IDataReader idr = this.getdbConnection().executeSelectQuery("SELECT * FROM "+table+" WHERE 1=0");
			DataTable schemaTable = idr.GetSchemaTable();
			foreach(DataRow row in schemaTable.Rows) {
				columns.Add(row["ColumnName"].ToString());
			}
			idr.Close();
			return columns;
		}

		/**
		 * Method FindTableColumn:
		 *   Looks up a column name among the columns of a table.
		 * 
		 * Parameters:
		 *   columns - Column names of the table.
		 *   name    - Column name to look up.
		 * 
		 * Return Value:
		 *  The matching column name, or null if the table has no such column.
		 */
		private static string FindTableColumn(ArrayList columns, string name) {
			// Compares ignoring case and returns the table's own spelling, so a header "CID" maps
			// to the column "cid". The import handlers stop the whole import when this returns
			// null.
			foreach(string column in columns) {
				if(string.Compare(column, name, true) == 0)
					return column;
			}
			return null;
		}

		/**
		 * Method ReloadLanguageDefinition:
		 *   Used to reload an definition file.
		 * 
		 * Parameters:
		 *   filename - Filename of XML language file.
		 * 
		 * Return Value:
		 *  void.
		 */
		public void ReloadLanguageDefinition(string filename) {
			// Looks for the checked language entry. LangMenuItem_Click and MainForm_Load leave at
			// most one entry checked, so the loop reloads at most once and then stops.
			foreach(MenuItem mi in this.LangMenuItems) {
				// The file is reloaded only when it is the language currently checked, so editing
				// another language file does not change the interface. The names are compared as
				// full paths, as the list and the save dialog may write the same file differently.
				if(mi.Checked && Path.GetFullPath(this.LangFilenames[this.LangMenuItems.IndexOf(mi)].ToString()).Equals(Path.GetFullPath(filename))) {
					this.LoadLanguageDefinition(filename);
					break;
				}
			}
		}

		/**
		 * Method UseLanguageDefinition:
		 *   Used to update all the strings in GUI to current language.
		 * 
		 * Parameters:
		 *   none.
		 * 
		 * Return Value:
		 *  void.
		 */
		private void UseLanguageDefinition() {
			// Menu texts change only when their key exists, so a partial file keeps the earlier
			// text for any missing menu key. The LangComponents controls, the combos and the
			// status panels call GetValue without that check.
			Control ctrl;

			if(this.LangDefinition.ContainsKey("miFile"))
				this.miFile.Text = this.LangDefinition["miFile"].ToString();

			// The first File item reads Disconnect or Connect depending on the connection state at
			// the moment the language is applied. A null connection counts as disconnected.
			if(this.getdbConnection()!=null && this.getdbConnection().isConnected()) {
				if(this.LangDefinition.ContainsKey("miDisconnect"))
					this.miConnect.Text = this.LangDefinition["miDisconnect"].ToString();
			} else {
				if(this.LangDefinition.ContainsKey("miConnect"))
					this.miConnect.Text = this.LangDefinition["miConnect"].ToString();
			}

			if(this.LangDefinition.ContainsKey("miDBInfo"))
				this.miDBInfo.Text = this.LangDefinition["miDBInfo"].ToString();
			if(this.LangDefinition.ContainsKey("miUpdate"))
				this.miUpdate.Text = this.LangDefinition["miUpdate"].ToString();
			if(this.LangDefinition.ContainsKey("miExit"))
				this.miExit.Text = this.LangDefinition["miExit"].ToString();

			if(this.LangDefinition.ContainsKey("miSettings"))
				this.miSettings.Text = this.LangDefinition["miSettings"].ToString();
			if(this.LangDefinition.ContainsKey("miConnection"))
				this.miConnection.Text = this.LangDefinition["miConnection"].ToString();

			if(this.LangDefinition.ContainsKey("miLanguage"))
				this.miLanguage.Text = this.LangDefinition["miLanguage"].ToString();
			if(this.LangDefinition.ContainsKey("miNewChangeLang"))
				this.miNewChangeLang.Text = this.LangDefinition["miNewChangeLang"].ToString();

			if(this.LangDefinition.ContainsKey("miHistory"))
				this.miHistory.Text = this.LangDefinition["miHistory"].ToString();
			if(this.LangDefinition.ContainsKey("miShowHistory"))
				this.miShowHistory.Text = this.LangDefinition["miShowHistory"].ToString();

			if(this.LangDefinition.ContainsKey("miExport"))
				this.miExport.Text = this.LangDefinition["miExport"].ToString();
			if(this.LangDefinition.ContainsKey("miExportGameTrans"))
				this.miExportGameTrans.Text = this.LangDefinition["miExportGameTrans"].ToString();
			if(this.LangDefinition.ContainsKey("miExportBankTrans"))
				this.miExportBankTrans.Text = this.LangDefinition["miExportBankTrans"].ToString();
			if(this.LangDefinition.ContainsKey("miExportClients"))
				this.miExportClients.Text = this.LangDefinition["miExportClients"].ToString();
			
			if(this.LangDefinition.ContainsKey("miImport"))
				this.miImport.Text = this.LangDefinition["miImport"].ToString();
			if(this.LangDefinition.ContainsKey("miImportGameTrans"))
				this.miImportGameTrans.Text = this.LangDefinition["miImportGameTrans"].ToString();
			if(this.LangDefinition.ContainsKey("miImportBankTrans"))
				this.miImportBankTrans.Text = this.LangDefinition["miImportBankTrans"].ToString();
			if(this.LangDefinition.ContainsKey("miImportClients"))
				this.miImportClients.Text = this.LangDefinition["miImportClients"].ToString();

			if(this.LangDefinition.ContainsKey("miDiagram"))
				this.miDiagram.Text = this.LangDefinition["miDiagram"].ToString();
			if(this.LangDefinition.ContainsKey("miFormCurve"))
				this.miFormCurve.Text = this.LangDefinition["miFormCurve"].ToString();

			if(this.LangDefinition.ContainsKey("miHelp"))
				this.miHelp.Text = this.LangDefinition["miHelp"].ToString();
			// The product name is appended after the translated word instead of being part of the
			// entry.
			if(this.LangDefinition.ContainsKey("miAbout"))
				this.miAbout.Text = this.LangDefinition["miAbout"].ToString()+" Poker Logger";

			// Each control is looked up by its Name, so the entry keyed lblGameDate becomes that
			// label's text.
			foreach(object obj in this.LangComponents) {
				ctrl = (Control)obj;
				ctrl.Text = this.LangDefinition.GetValue(ctrl.Name);
				// The type name is compared exactly, so only plain Label controls get the ':'
				// suffix. GroupBox and Button texts are used as they are.
				if(ctrl.GetType().ToString().Equals("System.Windows.Forms.Label"))
					ctrl.Text += ":";
			}

			// The items are rebuilt in a fixed order because butBankTrans_Click stores
			// SelectedIndex as the transaction type: 0 for the deposit entry and 1 for the
			// withdraw entry.
			this.cmbBankType.Items.Clear();
			this.cmbBankType.Items.Add(this.LangDefinition.GetValue("cmbDeposit"));
			this.cmbBankType.Text = this.LangDefinition.GetValue("cmbDeposit");
			this.cmbBankType.Items.Add(this.LangDefinition.GetValue("cmbWithdraw"));

			// Each entry keeps an "n: " prefix, with n running from 1 at the top to 6, so the
			// number parsed on submit matches the entry's position plus one.
			this.cmbGameType.Items.Clear();
			this.cmbGameType.Items.Add("1: "+this.LangDefinition.GetValue("cmbGameType1"));
			this.cmbGameType.Text = "1: "+this.LangDefinition.GetValue("cmbGameType1");
			this.cmbGameType.Items.Add("2: "+this.LangDefinition.GetValue("cmbGameType2"));
			this.cmbGameType.Items.Add("3: "+this.LangDefinition.GetValue("cmbGameType3"));
			this.cmbGameType.Items.Add("4: "+this.LangDefinition.GetValue("cmbGameType4"));
			this.cmbGameType.Items.Add("5: "+this.LangDefinition.GetValue("cmbGameType5"));
			this.cmbGameType.Items.Add("6: "+this.LangDefinition.GetValue("cmbGameType6"));

			// The connection panel shows the sbarConnected or sbarDisconnected text for the
			// current state.
			if(getdbConnection()==null || !getdbConnection().isConnected())
				this.sbConnection.Text = this.LangDefinition.GetValue("sbarDisconnected");
			else
				this.sbConnection.Text = this.LangDefinition.GetValue("sbarConnected");
			this.sbTitTimeout.Text = this.LangDefinition.GetValue("sbarTimeout")+":";
		}

		/**
		 * Method LoadLanguageDefinition:
		 *   Used to update the ExtHashtable variable 'LangDefinition' with information from XML language file.
		 *   Also calls method 'UseLanguageDefinition'.
		 * 
		 * Parameters:
		 *   filename - Filename of XML language file.
		 * 
		 * Return Value:
		 *  void.
		 */
		private void LoadLanguageDefinition(string filename) {
			XmlDocument xDoc = new XmlDocument();
			// Load throws on a missing or malformed file. Of the calls in this class, only the one
			// inside MainForm_Load's file loop is wrapped in a try.
			xDoc.Load(filename);
			XmlNodeList xList = xDoc.GetElementsByTagName("LanguageDefinition");
			
			// The file is accepted when any LanguageDefinition element carries a Language
			// attribute. The AppName branch is empty, so that attribute does not change the
			// result.
			bool defFileForThisApp = false;
			XmlAttributeCollection mCol;
			foreach(XmlNode xLang in xList) {
				mCol = xLang.Attributes;
				foreach(XmlAttribute xAttr in mCol) {
					if(xAttr.Name.Equals("AppName") && xAttr.Value.Equals("PokerLogger")) {
						// ok
					} else if(xAttr.Name.Equals("Language")) {
						// Bingo. This language definition is for this app
						defFileForThisApp = true;
					}
				}

				if(defFileForThisApp) {
					break;
				}
			}

			if(defFileForThisApp) {
				// The old entries are cleared before the new ones are read. On a count mismatch
				// the table stays empty, and the error box takes its own text from that emptied
				// table.
				this.LangDefinition.Clear();
				XmlNodeList objNames = xDoc.GetElementsByTagName("Object");
				XmlNodeList objValues = xDoc.GetElementsByTagName("Value");
				// Object and Value elements are paired purely by document order, so the third
				// Object gets the third Value. The two counts must therefore be equal.
				if(objNames.Count != objValues.Count) {
					MessageBox.Show(this.LangDefinition.GetValue("msgCorruptObjValLangugageFile"), "Poker Logger", MessageBoxButtons.OK, MessageBoxIcon.Error);
				} else {
					for(int i=0;i<objNames.Count;i++) {
						this.LangDefinition.Add(objNames[i].InnerText, objValues[i].InnerText);
					}
				}
			}
			// Runs even when the file was not accepted; in that case it reapplies the definitions
			// already held.
			this.UseLanguageDefinition();
		}
	
		/**
		 * Method LangMenuItem_Click:
		 *   A language menuitem was clicked.
		 * 
		 * Parameters:
		 *   sender - A Menuitem in the language menu.
		 *   e      - ...
		 * 
		 * Return Value:
		 *   void
		 */
		private void LangMenuItem_Click(Object sender, System.EventArgs e) { 
			// The clicked item's position in LangMenuItems selects the file at the same index in
			// LangFilenames.
			MenuItem clickedItem = (MenuItem)sender;
			int index = this.LangMenuItems.IndexOf(clickedItem);

			// Index 0 is the default entry. It loads default_lang.xml from the program folder and
			// stores DEFAULT in the registry instead of a path, which MainForm_Load recognises on
			// the next start.
			if(index!=0) {
				this.LoadLanguageDefinition(this.LangFilenames[index].ToString());
				RegistryKey hk = Registry.CurrentUser;
				// Opening Software with write access and then calling CreateSubKey opens
				// HKCU\Software\Poker, creating the key on first use.
				hk = hk.OpenSubKey("Software", true);
				hk = hk.CreateSubKey("Poker");
				hk.SetValue("Language", this.LangFilenames[index].ToString());
			} else {
				this.LoadLanguageDefinition(Application.StartupPath+"\\default_lang.xml");
				RegistryKey rk = Registry.CurrentUser;
				rk = rk.OpenSubKey("Software", true);
				rk = rk.CreateSubKey("Poker");
				rk.SetValue("Language", "DEFAULT");
			}

			// Acts as a radio group: only the clicked entry stays checked, and
			// ReloadLanguageDefinition relies on that to find the current language.
			foreach(MenuItem mi in this.LangMenuItems) {
				if(mi==clickedItem) {
					mi.Checked = true;
				} else {
					mi.Checked = false;
				}
			}


		}

		/**
		 * Method MainForm_Load:
		 *   Method is called when form is initialized.
		 * 
		 * Parameters:
		 *   sender  - ...
		 *   e  - ...
		 * 
		 * Return Value:
		 *  void.
		 */
		private void MainForm_Load(object sender, System.EventArgs e) {
			// Load language definition 
			RegistryKey hk = Registry.CurrentUser; 
			// Opens or creates the same HKCU\Software\Poker key that the click handlers write to.
			// It is kept open for the blind and database values read further down.
			hk = hk.OpenSubKey("Software", true);
			hk = hk.CreateSubKey("Poker");
			// Holds either DEFAULT or the full path of a file in the lang folder, as
			// LangMenuItem_Click writes it. A missing value means no language has been chosen yet.
			Object keyData = hk.GetValue("Language");
			string language = "";

			if(keyData != null) {
				language = keyData.ToString();
			}

			// The default entry is created first, so it lands at index 0 of both parallel lists
			// and at the top of the Language menu.
			System.Windows.Forms.MenuItem defLang = new MenuItem("English (default)");
			defLang.RadioCheck = true;
			if(keyData == null) {
				defLang.Checked = true;
			}
			defLang.Click+=new EventHandler(LangMenuItem_Click);
			this.LangMenuItems.Add(defLang);
			this.LangFilenames.Add("DEFAULT");
			// Applies the default file now when nothing or DEFAULT is stored. The default never
			// sets hasChosenLanguage, so the fallback below applies it again and checks this
			// entry.
			if(keyData == null || (keyData != null && keyData.ToString().Equals("DEFAULT"))) {
				this.LoadLanguageDefinition(Application.StartupPath+"\\default_lang.xml");
			}
			// Inserted at position 0, above the separator and New/Change items that the designer
			// placed in this menu.
			this.miLanguage.MenuItems.Add(0, defLang);

			// A missing lang folder lists no files. The folder is created further down in this
			// method.
			string[] filelist = Directory.Exists(Application.StartupPath+"\\lang") ? Directory.GetFiles(Application.StartupPath+"\\lang\\", "*.xml") : new string[0];
			bool hasChosenLanguage = false;
			// Each LanguageDefinition element with a Language attribute adds one menu entry,
			// titled with that attribute's value, and records the file's path at the same index.
			foreach(string filename in filelist) {
				try {
					XmlDocument xDoc = new XmlDocument();
					xDoc.Load(filename);
					XmlNodeList xList = xDoc.GetElementsByTagName("LanguageDefinition");
			
					XmlAttributeCollection mCol;
					foreach(XmlNode xLang in xList) {
						mCol = xLang.Attributes;
						foreach(XmlAttribute xAttr in mCol) {
							if(xAttr.Name.Equals("AppName") && xAttr.Value.Equals("PokerLogger")) {
								// ok
							} else if(xAttr.Name.Equals("Language")) {
								// Bingo. This language definition is for this app
								MenuItem newLang = new MenuItem(xAttr.Value);
								newLang.RadioCheck = true;
								newLang.Click+=new EventHandler(LangMenuItem_Click);
								this.LangMenuItems.Add(newLang);
								this.LangFilenames.Add(filename);
								this.miLanguage.Checked = false;
								// Inserting at position 1 puts each new entry right under the
								// default one, so the entries appear in the reverse of the order
								// the files were listed.
								this.miLanguage.MenuItems.Add(1, newLang);

								// The stored path must equal the listed file name exactly,
								// character for character, for the saved choice to be restored.
								if(language.Equals(filename)) {
									// Use preferred language 
									if(keyData != null && keyData.ToString().Equals(filename)) {
										newLang.Checked = true;
										this.LoadLanguageDefinition(filename);
									}
									hasChosenLanguage = true;
								}
								break;
							}
						}
					}
				} catch(Exception exc) {
					// A file that cannot be read or parsed is reported and skipped, and the
					// remaining files are still processed. The box title uses the miLanguage text
					// of whichever language is loaded so far.
					MessageBox.Show(exc.Message, this.LangDefinition.GetValue("miLanguage"), MessageBoxButtons.OK, MessageBoxIcon.Error);
				}
			}

			// Also covers a stored path whose file is gone or no longer matches. That case falls
			// back to the default file and checks the default entry.
			if(!hasChosenLanguage) { // Falls back to default (english)
				this.LoadLanguageDefinition(Application.StartupPath+"\\default_lang.xml");
				((MenuItem)this.LangMenuItems[0]).Checked = true;
			}

			// Refills the blinds with the raw text that butGameTrans_Click saved after the last
			// successful insert.
			if((keyData = hk.GetValue("SmallBlind"))!=null)
				this.txtSmallBlind.Text = keyData.ToString();
			if((keyData = hk.GetValue("BigBlind"))!=null)
				this.txtBigBlind.Text = keyData.ToString();

			// Without a DBInterface value, setDB is not called and dbConnection stays null.
			// Handlers that check for null then show msgNoDBInterface.
			if((keyData = hk.GetValue("DBInterface"))!=null) {// Use database settings recieved from register
				string dbinterface = keyData.ToString();
				if(dbinterface.CompareTo("MySQL")==0) {
					setDB("MySQL");
					if((keyData = hk.GetValue("MySQL-Server"))!=null)
						dbConnection.setConnServer(keyData.ToString());
					else 
						dbConnection.setConnServer("");

					if((keyData = hk.GetValue("MySQL-Password"))!=null) {
						// The stored password is Base64 text of its UTF-7 bytes. It is turned back
						// into a string before being handed to the connection.
						byte[] b = Convert.FromBase64String(keyData.ToString());
						dbConnection.setConnPassword(Encoding.UTF7.GetString(b));
					} else
						dbConnection.setConnPassword("");

					if((keyData = hk.GetValue("MySQL-Username"))!=null)
						dbConnection.setConnUsername(keyData.ToString());
						else
						dbConnection.setConnUsername("");

					if((keyData = hk.GetValue("MySQL-Database"))!=null)
						dbConnection.setConnDatabase(keyData.ToString());
					else
						dbConnection.setConnDatabase("");

					// Connects at start only when all four values are non-empty. Otherwise the
					// interface is set up but stays disconnected until File > Connect is used.
					if(!(dbConnection.getConnPassword()=="" ||
						dbConnection.getConnUsername()=="" || dbConnection.getConnServer()=="" ||
						dbConnection.getConnDatabase()=="")) {
						dbConnection.connect();
						dbConnection.update(dbConnection);
					}

					dbConnection.setDBInterface("MySQL");
				} else if(dbinterface.CompareTo("MSAccess")==0) {
					setDB("MSAccess");
					if((keyData = hk.GetValue("MSAccess-Database"))!=null)
						dbConnection.setConnDatabase(keyData.ToString());
					if((keyData = hk.GetValue("MSAccess-Password"))!=null) {
						byte[] b = Convert.FromBase64String(keyData.ToString());
						dbConnection.setConnPassword(Encoding.UTF7.GetString(b));
					}
					dbConnection.setDBInterface("MSAccess");
					// MSAccess needs only a non-empty database value to connect at start.
					if(dbConnection.getConnDatabase().CompareTo("")!=0) {
						dbConnection.connect();
						dbConnection.update(dbConnection);
					}
				}
				dbConnection.setFrm(this);
			}
			else
				MessageBox.Show(this.LangDefinition.GetValue("msgNoDBInterface"), "Poker Logger", MessageBoxButtons.OK, MessageBoxIcon.Warning);

			//---------------------------------
			//Create directory if it does not exist
			if(!Directory.Exists(Application.StartupPath+"\\lang")) {
				 // The lang folder is created only after the scan above. On first start the scan
				 // therefore finds nothing, and only the default entry appears.
				 try {
					Directory.CreateDirectory(Application.StartupPath+"\\lang");
				} catch(Exception exc) {
					MessageBox.Show(this.LangDefinition.GetValue("msgErrCreateDirectory")+"\r\n"+exc.Message);
				} 
			}

			// Add tooltips
			toolTip1.SetToolTip( this.txtRate, this.LangDefinition.GetValue("ttTxtRate") );
			// Tooltips take the language loaded at startup. UseLanguageDefinition does not touch
			// them, so a later language change leaves them as they are.
			toolTip1.SetToolTip( this.txtValue, this.LangDefinition.GetValue("ttTxtValue") );
			toolTip1.SetToolTip( this.cmbBankClient, this.LangDefinition.GetValue("ttCmbClient") );
			toolTip1.SetToolTip( this.cmbGameClient, this.LangDefinition.GetValue("ttCmbClient") );
		}


		/**
		 * Method timTimeout_Tick:
		 *   This method is called when Timer 'timTimeout' has reached its end.
		 * 
		 * Parameters:
		 *   sender  - ...
		 *   e  - ...
		 * 
		 * Return Value:
		 *  void.
		 */
		private void timTimeout_Tick(object sender, System.EventArgs e) {
			// Windows Forms timers repeat, so this disconnects again after each further interval
			// until stopTimTimeout disables the timer. It calls dbConnection without checking for
			// null.
			dbConnection.disconnect();
		}
		/**
		 * Method setStartTimTimeout:
		 *   Starts timer timTimeout with interval 'miliseconds'.
		 * 
		 * Parameters:
		 *   miliseconds  - Interval in miliseconds.
		 * 
		 * Return Value:
		 *  void.
		 */
		public void setStartTimTimeout(int miliseconds) {
			// An interval of 10 ms or less leaves both timers as they are, but the panel text
			// below is still rewritten.
			if(miliseconds > 10) {
				timTimeout.Interval = miliseconds; // 120000 = 2 minutes
				timTimeout.Enabled = true;
				timDecrement.Enabled = true;
			}
			// Integer division gives whole minutes, e.g. 120000 ms shows 2 and 90000 ms shows 1.
			// timDecrement then subtracts one per minute.
			int minutes = miliseconds/60000;
			sbTimeout.Text = minutes.ToString();
		}

		/**
		 * Method stopTimTimeout:
		 *   Stops timers.
		 * 
		 * Parameters:
		 *   none.
		 * 
		 * Return Value:
		 *  void.
		 */
		public void stopTimTimeout() 
		{
			// Only stops the counting; the sbTimeout text keeps its last value.
			timTimeout.Enabled = false;
			timDecrement.Enabled = false;
		}

		/**
		 * Method setStatistics:
		 *   Sets statistics.
		 * 
		 * Parameters:
		 *   profit        - Winnings.
		 *   balance       - Amount owned.
		 *   deposit       - How much you have deposit.
		 *   withdraw      - How much you have withdrown.
		 *   minutesplayed - Minutes played.
		 * 
		 * Return Value:
		 *  void.
		 */
		public void setStatistics(double profit, double balance, double deposit, double withdraw, double minutesplayed) 
		{
			// Every figure is rounded to two decimals and printed in the current culture's number
			// format.
			lblProfit.Text = Math.Round(profit, 2).ToString();
			lblBalance.Text = Math.Round(balance, 2).ToString();
			lblDeposits.Text = Math.Round(deposit, 2).ToString();
			lblWithdrawals.Text = Math.Round(withdraw, 2).ToString();
			// Profit per hour divides profit by minutes over 60, e.g. a profit of 30 over 90
			// minutes gives 30 / 1.5 = 20. With zero minutes, the double division gives infinity
			// or NaN, and that is printed as text.
			lblProfitHour.Text = Math.Round(profit/(minutesplayed/60), 2).ToString();
			// Whole hours are cut off and the rest stays in minutes, e.g. 135 minutes shows "2h
			// 15min" and 45 shows "45min". Fractional minutes carry through, so 135.5 shows "2h
			// 15.5min".
			int hoursplayed = (int)(minutesplayed/60);
			minutesplayed = minutesplayed - (hoursplayed*60);
			if(hoursplayed > 0) 
				lblHoursPlayed.Text = hoursplayed.ToString()+"h ";
			else
				lblHoursPlayed.Text = "";
			lblHoursPlayed.Text += minutesplayed.ToString()+"min";
		}

		/**
		 * Method miUpdate_Click:
		 *   Calls database updating method.
		 * 
		 * Parameters:
		 *   sender  - ...
		 *   e  - ...
		 * 
		 * Return Value:
		 *  void.
		 */
		private void miUpdate_Click(object sender, System.EventArgs e) {
			// Does nothing when no interface has been set up.
			if(dbConnection!=null)
				dbConnection.update(dbConnection);
		}

		/**
		 * Method timDecrement_Tick:
		 *   This method will decrease text in statusbar panel 'sbTimeout' by 1 when timer 'timDecrement' is up.
		 * 
		 * Parameters:
		 *   sender  - ...
		 *   e  - ...
		 * 
		 * Return Value:
		 *  void.
		 */
		private void timDecrement_Tick(object sender, System.EventArgs e) {
			// Reads the shown count back from the panel. The count is not clamped, so it goes
			// below zero if the timer keeps running.
			int minutes = Convert.ToInt32(sbTimeout.Text);
			minutes--;
			sbTimeout.Text = minutes.ToString();
		}

		/**
		 * Method miConnect_Click:
		 *   If not connected - Connect.
		 *   If already connected - Disconnect.
		 * 
		 * Parameters:
		 *   sender  - ...
		 *   e  - ...
		 * 
		 * Return Value:
		 *  void.
		 */
		private void miConnect_Click(object sender, System.EventArgs e) {
			// With no connection object it only warns. Otherwise the item toggles the connection
			// state.
			if(dbConnection==null)
				MessageBox.Show(this.LangDefinition.GetValue("msgNoDBInterface"), "Poker Logger", MessageBoxButtons.OK, MessageBoxIcon.Warning);
			else if(dbConnection.isConnected())
				dbConnection.disconnect();
			else
				dbConnection.connect();
		}

		/**
		 * Method miDBInfo_Click:
		 *   This method is called when menuitem 'miDBInfo' was clicked.
		 * 
		 * Parameters:
		 *   sender  - ...
		 *   e  - ...
		 * 
		 * Return Value:
		 *  void.
		 */
		private void miDBInfo_Click(object sender, System.EventArgs e) {
			// Shows the connection string, timeout and database name of the underlying connection
			// object. The item is enabled only by enableButtons.
			string msg = dbConnection.getDbConn().ConnectionString + "\n" + dbConnection.getDbConn().ConnectionTimeout + "\n"
				+ dbConnection.getDbConn().Database +"\n";
			MessageBox.Show(msg, "Poker Logger", MessageBoxButtons.OK, MessageBoxIcon.Information);
		}

		/**
		 * Method butBankTrans_Click:
		 *   Button 'Bank transaction' is clicked.
		 * 
		 * Parameters:
		 *   sender  - ...
		 *   e  - ...
		 * 
		 * Return Value:
		 *  void.
		 */
		private void butBankTrans_Click(object sender, System.EventArgs e) {
			// Stores the selected position as the type: the place in the list
			// UseLanguageDefinition built, or -1 when no item is selected.
			int type = this.cmbBankType.SelectedIndex;
			// The stored date is the picker's date in the database's form, such as "2010-01-05".
			string datestamp = this.dtpBank.Value.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture);
			double transvalue = 0.0;
			double rate = 0.0;

			try {
				// The entered text is parsed with the invariant culture after ',' is replaced
				// with '.', so either separator works under any culture, and the stored value is
				// turned back to '.' for SQL.
				transvalue = Convert.ToDouble(this.txtValue.Text.Replace(",", "."), CultureInfo.InvariantCulture);
				rate = Convert.ToDouble(this.txtRate.Text.Replace(",", "."), CultureInfo.InvariantCulture);
			} catch(Exception) {
				MessageBox.Show(this.LangDefinition.GetValue("msgCheckFieldValues"), this.LangDefinition.GetValue("gbBankTrans"), MessageBoxButtons.OK, MessageBoxIcon.Error);
				return;
			}
			// The client id is settled before the insert, either by creating a new client or by
			// parsing an existing one from the combo text.
			int client = 0;

			// A client text without ':' is taken as a new client name. Text such as "3: Name"
			// selects the existing client with id 3.
			if(cmbBankClient.Text.IndexOf(":")==-1) {
				// Must create new client in database
				
				if(!dbConnection.isConnected())
					dbConnection.connect();

				int cid = 0;
				string searchQuery = "SELECT cid FROM clients ORDER BY cid ASC";
				IDataReader idr = dbConnection.executeSelectQuery(searchQuery);
				// Reads every cid in ascending order and keeps the last one, then adds one. For
				// example, ids 1, 2 and 5 give 6, and an empty table gives 1.
				while(idr.Read()) {
					cid = idr.GetInt32(0);
				}
				cid++;
				idr.Close();
				
				// The whole typed text is stored as the name, with its quotes doubled by
				// EscapeSql.
				searchQuery = "INSERT INTO clients (cid, name) VALUES ("+cid+", '"+EscapeSql(this.cmbBankClient.Text)+"')";
				dbConnection.executeQuery(searchQuery);

				client = cid;
			} else {
				try {
					// Parses the text before the first ':'. Text such as "x: name" fails to parse,
					// and the transaction is abandoned before anything is written.
					client = Convert.ToInt32(this.cmbBankClient.Text.Substring(0, this.cmbBankClient.Text.IndexOf(":")));
				} catch(Exception exc) {
					MessageBox.Show(this.LangDefinition.GetValue("msgError")+": "+exc.Message, this.LangDefinition.GetValue("gbBankTrans"), MessageBoxButtons.OK, MessageBoxIcon.Error);
					return;
				}
			}
			// Checked again here because the branch that parses an existing client id does not
			// connect.
			if(!dbConnection.isConnected())
				dbConnection.connect();
		
			// The date is quoted and the numbers are not. ToString uses the current culture, and
			// Replace turns a decimal comma into '.', so 12,5 is written as 12.5.
			string insertQuery = "INSERT INTO banktrans (type, datestamp, transvalue, rate, client) VALUES ("+type+", '"+datestamp+"', "+
				transvalue.ToString().Replace(",",".") + ", "+rate.ToString().Replace(",",".")+", "+client+")";

			try {
				dbConnection.executeQuery(insertQuery);
			} catch(Exception) {
				MessageBox.Show(this.LangDefinition.GetValue("msgErrWhileExecutingQuery"), this.LangDefinition.GetValue("gbBankTrans"), MessageBoxButtons.OK, MessageBoxIcon.Error);
				return;
			}
			// After success only the amount and rate are cleared; the date, type and client stay
			// for the next entry.
			MessageBox.Show(this.LangDefinition.GetValue("msgTransOK"), this.LangDefinition.GetValue("gbBankTrans"), MessageBoxButtons.OK, MessageBoxIcon.Information);
			this.txtValue.Text = "";
			this.txtRate.Text = "";
			dbConnection.update(dbConnection);
		}

		/**
		 * Method miExit_Click:
		 *   This method is called when menuitem 'miExit' was clicked.
		 * 
		 * Parameters:
		 *   sender  - ...
		 *   e  - ...
		 * 
		 * Return Value:
		 *  void.
		 */
		private void miExit_Click(object sender, System.EventArgs e) {
			// Disconnects first when a connection is open, then ends the message loop.
			if(dbConnection!=null && dbConnection.isConnected())
				dbConnection.disconnect();
			Application.Exit();
		}

		/**
		 * Method butGameTrans_Click:
		 *   This method is called when button 'Submit' in Game transaction-groupBox was clicked.
		 * 
		 * Parameters:
		 *   sender  - ...
		 *   e  - ...
		 * 
		 * Return Value:
		 *  void.
		 */
		private void butGameTrans_Click(object sender, System.EventArgs e) {
			// The game type and the limit come from the leading digit of the combo text.
			// UseLanguageDefinition keeps the "n: " prefix so this parse still works. They and
			// the table numbers are parsed in the try below.
			int type = 0;
			int client = 0;
			// The client step runs before any other field is checked. A new client row is
			// therefore already inserted even when a later parse fails and the method returns.
			if(cmbGameClient.Text.IndexOf(":")==-1) {
				// Must create new client in database
				
				if(!dbConnection.isConnected())
					dbConnection.connect();

				int cid = 0;
				string searchQuery = "SELECT cid FROM clients ORDER BY cid ASC";
				IDataReader idr = dbConnection.executeSelectQuery(searchQuery);
				while(idr.Read()) {
					cid = idr.GetInt32(0);
				}
				cid++;
				idr.Close();
				
				searchQuery = "INSERT INTO clients (cid, name) VALUES ("+cid+", '"+EscapeSql(this.cmbGameClient.Text)+"')";
				dbConnection.executeQuery(searchQuery);

				client = cid;
			} else {
				try {
					client = Convert.ToInt32(this.cmbGameClient.Text.Substring(0, this.cmbGameClient.Text.IndexOf(":")));
				} catch(Exception exc) {
					MessageBox.Show(this.LangDefinition.GetValue("msgError")+": "+exc.Message, this.LangDefinition.GetValue("gbGameTrans"), MessageBoxButtons.OK, MessageBoxIcon.Error);
					return;
				}
			}
			int limit = 0;
			string datestamp = dtpGame.Value.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture);
			// Commas in the comment become '.' before the text is quoted.
			string comment = txtComment.Text.Replace(",", ".");
			int tables = 0;
			int seats = 0;
			double chipvaluestart = 0;
			double chipvalueend = 0;
			double smallblind = 0;
			double bigblind = 0;
			try {
				// Only the first character is read, which works because each list has fewer than
				// ten entries, e.g. "2: Pot Limit" gives limit 2.
				type = System.Convert.ToInt32(this.cmbGameType.Text.Substring(0,1));
				limit = Convert.ToInt32(this.cmbLimit.Text.Substring(0, 1));
				// The table and seat combos accept typed text. Anything that is not an integer
				// lands in the catch below, and nothing more is written.
				tables = Convert.ToInt32(cmbNumTables.Text);
				seats = Convert.ToInt32(cmbTableSize.Text);
				chipvaluestart = Convert.ToDouble(txtChipValue.Text.Replace(",", "."), CultureInfo.InvariantCulture);
				chipvalueend = Convert.ToDouble(txtEndValue.Text.Replace(",", "."), CultureInfo.InvariantCulture);
				smallblind = Convert.ToDouble(txtSmallBlind.Text.Replace(",", "."), CultureInfo.InvariantCulture);
				bigblind = Convert.ToDouble(txtBigBlind.Text.Replace(",", "."), CultureInfo.InvariantCulture);
			} catch(Exception exc) {
				MessageBox.Show(this.LangDefinition.GetValue("msgCheckFieldValues")+"\r\n"+exc.Message, this.LangDefinition.GetValue("gbGameTrans"), MessageBoxButtons.OK, MessageBoxIcon.Error);
				return;
			}
			if(!dbConnection.isConnected())
				dbConnection.connect();
			// timestart and timestop are the pickers' display text in the HH:mm format set in the
			// designer, e.g. '21:05'.
			string insertQuery = "INSERT INTO gametrans (type, client, chipvalue, endvalue, datestamp, numtables, tablesize, smallblind, bigblind, gamelimit, timestart, timestop, comment) VALUES ("
				+type+", "+client+", "+chipvaluestart.ToString().Replace(",",".")+", "+chipvalueend.ToString().Replace(",",".")+", '"+datestamp+"', "+tables.ToString()+", "+seats+", "+smallblind.ToString().Replace(",",".") +", "+
				bigblind.ToString().Replace(",",".")+", "+limit.ToString()+", '"+dtpTimeStart.Text + "', '"+dtpTimeStop.Text+"', '"+EscapeSql(comment)+"')";
			try {
				dbConnection.executeQuery(insertQuery);
			} catch(Exception exc) {
				// An error text containing "Unknown column" is shown with the msgErrOldDB message.
				// Any other error shows the message together with the failed query.
				if(exc.Message.IndexOf("Unknown column")>=0) {
					MessageBox.Show(this.LangDefinition.GetValue("msgErrOldDB"), this.LangDefinition.GetValue("gbGameTrans"), MessageBoxButtons.OK, MessageBoxIcon.Error);
				} else {
					MessageBox.Show(this.LangDefinition.GetValue("msgErrWhileExecutingQuery")+"\r\n"+exc.Message+"\r\n"+insertQuery, this.LangDefinition.GetValue("gbGameTrans"), MessageBoxButtons.OK, MessageBoxIcon.Error);
				}
				return;
			}
			
			MessageBox.Show(this.LangDefinition.GetValue("msgTransOK"), this.LangDefinition.GetValue("gbGameTrans"), MessageBoxButtons.OK, MessageBoxIcon.Information);
			// Opens or creates HKCU\Software\Poker with write access for saving the blinds.
			RegistryKey rk = Registry.CurrentUser;
			rk = rk.OpenSubKey("Software", true);
			rk = rk.CreateSubKey("Poker");
			// The blinds are saved only after a successful insert, and MainForm_Load reads them back
			// to refill the fields.
			rk.SetValue("SmallBlind", this.txtSmallBlind.Text);
			rk.SetValue("BigBlind", this.txtBigBlind.Text);
			dbConnection.update(dbConnection);
		}

		
		/**
		 * Method enableButtons:
		 *   Enable all the buttons in the menu.
		 * 
		 * Parameters:
		 *   none.
		 * 
		 * Return Value:
		 *  void.
		 */
		public void enableButtons() {
			// Turns on the same seven controls that disableButtons turns off.
			this.butBankTrans.Enabled = true;
			this.butGameTrans.Enabled = true;
			this.miFormCurve.Enabled = true;
			this.miShowHistory.Enabled = true;
			this.miExport.Enabled = true;
			this.miImport.Enabled = true;
			this.miDBInfo.Enabled = true;
		}

		/**
		 * Method disableButtons:
		 *   Disable all the buttons in the menu.
		 * 
		 * Parameters:
		 *   none.
		 * 
		 * Return Value:
		 *  void.
		 */
		public void disableButtons() {
			this.butBankTrans.Enabled = false;
			this.butGameTrans.Enabled = false;
			this.miFormCurve.Enabled = false;
			this.miShowHistory.Enabled = false;
			this.miExport.Enabled = false;
			this.miImport.Enabled = false;
			this.miDBInfo.Enabled = false;
		}

		/**
		 * Method miConnection_Click:
		 *   This method is called when menuitem 'Connection' was clicked.
		 * 
		 * Parameters:
		 *   sender  - ...
		 *   e  - ...
		 * 
		 * Return Value:
		 *  void.
		 */
		private void miConnection_Click(object sender, System.EventArgs e) {
			// Show opens the window without blocking, so this form stays usable and each click
			// opens another window. The same holds for the About, graph, history and language
			// windows.
			ConnSettingsForm connsettingsform = new ConnSettingsForm(this);
			connsettingsform.Show();
		}

		/**
		 * Method miAbout_Click:
		 *   This method is called when menuitem 'about' is clicked.
		 * 
		 * Parameters:
		 *   sender  - ...
		 *   e  - ...
		 * 
		 * Return Value:
		 *  void.
		 */
		private void miAbout_Click(object sender, System.EventArgs e) {
			HelpAbout aboutform = new HelpAbout(this);
			aboutform.Show();
		}

		/**
		 * Method miFormCurve_Click:
		 *   This method is called when menuitem 'miFormCurve' is clicked.
		 * 
		 * Parameters:
		 *   sender  - ...
		 *   e  - ...
		 * 
		 * Return Value:
		 *  void.
		 */
		private void miFormCurve_Click(object sender, System.EventArgs e) {
			GraphForm gf = new GraphForm(this);
			gf.Show();
		}

		/**
		 * Method miExportGameTrans_Click:
		 *   This method is called when menuitem 'miExportGameTrans' is clicked.
		 * 
		 * Parameters:
		 *   sender  - ...
		 *   e  - ...
		 * 
		 * Return Value:
		 *  void.
		 */
		private void miExportGameTrans_Click(object sender, System.EventArgs e) {
			// Exports every column of gametrans, suggesting gametrans.tdb as the file name.
			this.ExportTable("SELECT * FROM gametrans", "gametrans.tdb");
		}


		/// <summary>
		/// Writes one table's query result to a text file that the import handlers can read back.
		/// The format is described at the value loop below.
		/// </summary>
		private void ExportTable(string searchQuery, string filename) {
			// Dereferences the connection without a null check and connects if needed before the
			// dialog opens.
			if(!this.getdbConnection().isConnected())
				this.getdbConnection().connect();
			SaveFileDialog sfd = new SaveFileDialog();
			sfd.Filter = "Exporterad tabell (*.tdb)|*.tdb|Alla filer (*.*)|*.*";
			sfd.InitialDirectory = Application.StartupPath;
			sfd.FileName = filename;
			
			if(sfd.ShowDialog()!=DialogResult.OK)
				return;

			TextWriter tw = null;
			try {
				// Opening fails on a path that cannot be written. In that case the message is
				// shown and nothing is written.
				tw = new StreamWriter(sfd.FileName);
			} catch(Exception) {
				MessageBox.Show(this.LangDefinition.GetValue("msgErrOpenFileWrite"), this.LangDefinition.GetValue("miExport"), MessageBoxButtons.OK, MessageBoxIcon.Error);
				return;
			}
			string storetxt = "";

			IDataReader idr = this.getdbConnection().executeSelectQuery(searchQuery);
			DataTable schemaTable = idr.GetSchemaTable();
			// For clients with the columns cid and name, the header is "cid:name:". The trailing
			// ':' leaves an empty last part, which the import loops skip.
			foreach(DataRow row in schemaTable.Rows) {
				storetxt += row["ColumnName"] +":";
			}

			object obj;
			int i;
			while(idr.Read()) {
				// Each row starts with a line feed instead of ending with one, so the file has no
				// final newline, e.g. "cid:name:\n1|Club|\n2|Home|".
				storetxt += "\n";
				obj = null;
				for(i=0;i<idr.FieldCount;i++) {
					try {
						// A field whose read throws is reported and written with no value and no
						// '|' after it.
						obj = idr.GetValue(i);
						// The exported format is a header of column names each followed by ':',
						// then one line per row with every value followed by '|'. Line feeds in
						// a value become spaces.
						storetxt += obj.ToString().Replace('\n', ' ')+"|";
					} catch(Exception exc) {
						MessageBox.Show(exc.Message, "Poker Logger", MessageBoxButtons.OK, MessageBoxIcon.Error);
					}
					// Carriage returns anywhere in the text so far become spaces. A Windows line
					// break inside a value therefore ends up as two spaces.
					storetxt = storetxt.Replace('\r', ' ');
				}
			}
			// The whole table is built in memory as one string and written at once. The reader is
			// closed after the file.
			tw.Write(storetxt);
			tw.Close();
			idr.Close();
			MessageBox.Show(this.LangDefinition.GetValue("msgExportOK"), this.LangDefinition.GetValue("miExport"), MessageBoxButtons.OK, MessageBoxIcon.Information);
		}
	
		/**
		 * Method miExportBankTrans_Click:
		 *   This method is called when menuitem 'Export bank transactions' was clicked.
		 * 
		 * Parameters:
		 *   sender  - ...
		 *   e  - ...
		 * 
		 * Return Value:
		 *  void.
		 */
		private void miExportBankTrans_Click(object sender, System.EventArgs e) {
			this.ExportTable("SELECT * FROM banktrans", "banktrans.tdb");
		}

		private void miImportGameTrans_Click(object sender, System.EventArgs e) {
			DialogResult result = MessageBox.Show(this.LangDefinition.GetValue("msgImportIDQuestion"), this.LangDefinition.GetValue("miImport")+" "+this.LangDefinition.GetValue("miImportGameTrans"), MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
			int mode = 0;

			// Yes sets mode 1, which leaves out the gid column so the database assigns ids. No
			// sets mode 2, which copies gid values as they are. Cancel, or closing the box,
			// returns.
			if(result.ToString().CompareTo("Yes")==0) {
				mode = 1;
			} else if(result.ToString().CompareTo("No")==0) {
				mode = 2;
			}

			if(mode==0)
				return;
			OpenFileDialog ofd = new OpenFileDialog();
			ofd.Filter = "Exporterad databas (*.tdb)|*.tdb|Alla filer (*.*)|*.*";
			ofd.InitialDirectory = Application.StartupPath;

			if(ofd.ShowDialog()!=DialogResult.OK)
				return;

			if(!this.getdbConnection().isConnected())
				this.getdbConnection().connect();
			// The table's columns are read first, so each header name can be mapped to a real
			// column before any row is inserted.
			ArrayList tableColumns = this.GetTableColumns("gametrans");

			TextReader tr = new StreamReader(ofd.FileName);
			string text = tr.ReadLine();
			string[] header = text.Split(":".ToCharArray());
			string sqlTxt = "INSERT INTO gametrans (";
			for(int i=0;i<header.Length-1;i++) {
				bool usedField = false;
				// A header named hoursplayed is turned into the two columns timestart and
				// timestop.
				if(header[i].CompareTo("hoursplayed")==0) {
					sqlTxt += "timestart, timestop";
					usedField = true;
				} else if(!(mode==1 && header[i].CompareTo("gid")==0)) {
					string column = FindTableColumn(tableColumns, header[i]);
					// An unknown header name stops the import before any row is written.
					if(column == null) {
						tr.Close();
						MessageBox.Show(this.LangDefinition.GetValue("msgError")+": "+header[i], this.LangDefinition.GetValue("miImport"), MessageBoxButtons.OK, MessageBoxIcon.Error);
						return;
					}
					sqlTxt += column;
					usedField = true;
				}
				// A separator follows every used field except the one at the last real header
				// position, Length-2, because the last part after the split is empty.
				if(usedField && i<(header.Length-2))
					sqlTxt += ", ";
			}
			sqlTxt += ") VALUES (";

			if(!this.getdbConnection().isConnected())
				this.getdbConnection().connect();
			// Peek returns -1 at end of file, so each remaining line is one row. An empty line
			// gives an insert with no values, which goes to the error prompt if the database
			// rejects it.
			while(tr.Peek() >= 0) {
				text = tr.ReadLine();
				string[] values = text.Split("|".ToCharArray());
				string sqlRow = sqlTxt;
				for(int i=0;i<values.Length-1;i++) {
					bool usedField = false;
					if(header[i].CompareTo("hoursplayed")==0) {
						// Hours become minutes, e.g. "1,5" becomes 1.5 and then 90 minutes. With
						// the fixed 12:00 start, that gives timestart '12:00' and timestop
						// '13:30'.
						int mins = Convert.ToInt32(Convert.ToDouble(values[i].Replace(",", "."), CultureInfo.InvariantCulture)*60);
						// The fixed date only serves the clock arithmetic. A session of 13 hours
						// wraps past midnight and gives timestop '01:00'.
						DateTime dt = new DateTime(2000, 1, 1, 12, 0 ,0);
						sqlRow += "'"+fixTimeFormat(dt.Hour.ToString()) + ":"+ fixTimeFormat(dt.Minute.ToString())+"', ";
						TimeSpan ts = new TimeSpan(0, mins, 0);
						dt = dt.Add(ts);
						sqlRow += "'"+fixTimeFormat(dt.Hour.ToString()) + ":"+ fixTimeFormat(dt.Minute.ToString())+"'";
						usedField = true;
					} else if(!(mode==1 && header[i].CompareTo("gid")==0)) {
						// Every value is written as a quoted string with ',' turned into '.', so a
						// decimal that the export wrote in a comma-decimal culture reaches SQL with
						// the decimal point.
						sqlRow += "'"+EscapeSql(values[i].Replace(",", "."))+"'";
						usedField = true;
					}
					// The separator follows the same rule as in the header, counted on this line's
					// values.
					if(usedField && i<(values.Length-2))
						sqlRow += ",";
				}
				sqlRow += ")";
				try {
					this.getdbConnection().executeQuery(sqlRow);
				} catch(Exception) {
					// Yes on this prompt stops the import and skips the final message and update.
					// No moves on to the next line.
					result = MessageBox.Show(this.LangDefinition.GetValue("msgErrImportCont"), this.LangDefinition.GetValue("miImport")+" "+this.LangDefinition.GetValue("miImportGameTrans"), MessageBoxButtons.YesNo);
					if(result.ToString().CompareTo("Yes")==0) {
						tr.Close();
						return;
					}
				}
			}
			MessageBox.Show(this.LangDefinition.GetValue("msgImportOK"), this.LangDefinition.GetValue("miImport"), MessageBoxButtons.OK, MessageBoxIcon.Information);
			// Runs once after all lines are read, not after each row.
			this.getdbConnection().update(this.getdbConnection());
			
			tr.Close();
		}
		/**
		 * Method miShowHistory_Click:
		 *   This method is called when menuitem 'miShowHistory' is clicked.
		 * 
		 * Parameters:
		 *   sender  - ...
		 *   e  - ...
		 * 
		 * Return Value:
		 *  void.
		 */
		private void miShowHistory_Click(object sender, System.EventArgs e) {
			HistoryForm histform = new HistoryForm(this);
			histform.Show();
		}

		private void lblTimeStart_Click(object sender, System.EventArgs e) {
			// Clicking the label sets the picker to the current hour and minute. Text such as
			// "9:5" is parsed with the current culture into today's date at that time, so the
			// seconds are dropped.
			this.dtpTimeStart.Value = Convert.ToDateTime(DateTime.Now.Hour.ToString()+":"+DateTime.Now.Minute.ToString());
		}

		private void lblTimeStop_Click(object sender, System.EventArgs e) {
			// Same as the start label, for the end picker.
			this.dtpTimeStop.Value = Convert.ToDateTime(DateTime.Now.Hour.ToString()+":"+DateTime.Now.Minute.ToString());
		}

		/// <summary>
		/// Pads a one-character number with a leading zero, e.g. "7" becomes "07". Longer text,
		/// such as "12", is returned unchanged.
		/// </summary>
		public static string fixTimeFormat(string strTime) {
			if(strTime.Length == 1)
				strTime = "0"+strTime;
			return strTime;
		}
		/**
		 * Method miExportClients_Click:
		 *   This method is called when menuitem 'miExportClients' was clicked.
		 * 
		 * Parameters:
		 *   sender  - ...
		 *   e  - ...
		 * 
		 * Return Value:
		 *  void.
		 */
		private void miExportClients_Click(object sender, System.EventArgs e) {
			// Exports every column of clients, suggesting clients.tdb as the file name.
			this.ExportTable("SELECT * FROM clients", "clients.tdb");
		}

		/// <summary>
		/// Mirrors miImportGameTrans_Click, with bid as the id column and no hoursplayed
		/// conversion.
		/// </summary>
		private void miImportBankTrans_Click(object sender, System.EventArgs e) {
			DialogResult result = MessageBox.Show(this.LangDefinition.GetValue("msgImportIDQuestion"), this.LangDefinition.GetValue("miImport")+" "+this.LangDefinition.GetValue("miImportBankTrans"), MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
			int mode = 0;

			if(result.ToString().CompareTo("Yes")==0)
				mode = 1;
			else if(result.ToString().CompareTo("No")==0)
				mode = 2;

			if(mode==0)
				return;
			OpenFileDialog ofd = new OpenFileDialog();
			ofd.Filter = "Exporterad databas (*.tdb)|*.tdb|Alla filer (*.*)|*.*";
			ofd.InitialDirectory = Application.StartupPath;

			if(ofd.ShowDialog()!=DialogResult.OK)
				return;

			if(!this.getdbConnection().isConnected())
				this.getdbConnection().connect();
			ArrayList tableColumns = this.GetTableColumns("banktrans");

			TextReader tr = new StreamReader(ofd.FileName);
			string text = tr.ReadLine();
			string[] header = text.Split(":".ToCharArray());
			string sqlTxt = "INSERT INTO banktrans (";
			for(int i=0;i<header.Length-1;i++) {
				bool usedField = false;
				if(!(mode==1 && header[i].CompareTo("bid")==0)) {
					string column = FindTableColumn(tableColumns, header[i]);
					if(column == null) {
						tr.Close();
						MessageBox.Show(this.LangDefinition.GetValue("msgError")+": "+header[i], this.LangDefinition.GetValue("miImport"), MessageBoxButtons.OK, MessageBoxIcon.Error);
						return;
					}
					sqlTxt += column;
					usedField = true;
				}
				if(usedField && i<(header.Length-2))
					sqlTxt += ", ";
			}
			sqlTxt += ") VALUES (";

			if(!this.getdbConnection().isConnected())
				this.getdbConnection().connect();
			while(tr.Peek() >= 0) {
				text = tr.ReadLine();
				string[] values = text.Split("|".ToCharArray());
				string sqlRow = sqlTxt;
				for(int i=0;i<values.Length-1;i++) {
					bool usedField = false;
					if(!(mode==1 && header[i].CompareTo("bid")==0)) {
						// Every value is quoted and has ',' turned into '.', as in the game
						// import.
						sqlRow += "'"+EscapeSql(values[i].Replace(",", "."))+"'";
						usedField = true;
					}
					if(usedField && i<(values.Length-2))
						sqlRow += ",";
				}
				sqlRow += ")";
				try {
					this.getdbConnection().executeQuery(sqlRow);
				} catch(Exception) {
					result = MessageBox.Show(this.LangDefinition.GetValue("msgErrImportCont"), this.LangDefinition.GetValue("miImport")+" "+this.LangDefinition.GetValue("miImportBankTrans"), MessageBoxButtons.YesNo);
					if(result.ToString().CompareTo("Yes")==0) {
						tr.Close();
						return;
					}
				}
			}
			MessageBox.Show(this.LangDefinition.GetValue("msgImportOK"), this.LangDefinition.GetValue("miImport"), MessageBoxButtons.OK, MessageBoxIcon.Information);
			this.getdbConnection().update(this.getdbConnection());
			
			tr.Close();
		}

		/// <summary>
		/// Asks no id question: cid is always taken from the file. Rows whose name already exists
		/// are skipped and counted.
		/// </summary>
		private void miImportClients_Click(object sender, System.EventArgs e) {
			OpenFileDialog ofd = new OpenFileDialog();
			ofd.Filter = "Exporterad databas (*.tdb)|*.tdb|Alla filer (*.*)|*.*";
			ofd.InitialDirectory = Application.StartupPath;

			if(ofd.ShowDialog()!=DialogResult.OK)
				return;

			if(!this.getdbConnection().isConnected())
				this.getdbConnection().connect();
			ArrayList tableColumns = this.GetTableColumns("clients");

			TextReader tr = new StreamReader(ofd.FileName);
			string text = tr.ReadLine();
			string[] header = text.Split(":".ToCharArray());
			string sqlTxt = "INSERT INTO clients (";
			// Counts skipped rows for the closing message.
			int ignored = 0;
			int i;
			for(i=0;i<header.Length-1;i++) {
				string column = FindTableColumn(tableColumns, header[i]);
				if(column == null) {
					tr.Close();
					MessageBox.Show(this.LangDefinition.GetValue("msgError")+": "+header[i], this.LangDefinition.GetValue("miImport"), MessageBoxButtons.OK, MessageBoxIcon.Error);
					return;
				}
				sqlTxt += column;
				if(i<(header.Length-2))
					sqlTxt += ", ";
			}
			sqlTxt += ") VALUES (";

			if(!this.getdbConnection().isConnected())
				this.getdbConnection().connect();
			while(tr.Peek() >= 0) {
				text = tr.ReadLine();
				string[] values = text.Split("|".ToCharArray());
				string sqlRow = sqlTxt;
				bool ignoreRow = false;
				// Building stops as soon as a name match is found, and the partial row is dropped.
				for(i=0;i<values.Length-1 && !ignoreRow;i++) {
					if(header[i].CompareTo("name")==0) {
						// Looks up a client with exactly this name. A match marks the row as
						// skipped.
						string query = "SELECT cid FROM clients WHERE name = '"+EscapeSql(values[i])+"'";
						IDataReader idr = this.getdbConnection().executeSelectQuery(query);
						if(idr.Read()) {
							ignoreRow = true;
							ignored++;
						}
						idr.Close();
					}
					// Unlike the transaction imports, these values keep their commas.
					sqlRow += "'"+EscapeSql(values[i])+"'";
					if(i<(values.Length-2))
						sqlRow += ",";
				}
				if(!ignoreRow) {
					sqlRow += ")";
					try {
						this.getdbConnection().executeQuery(sqlRow);
					} catch(Exception exc) {
						// An error text with "Duplicate" and "key 1" is treated as an id clash.
						// The row is then retried with an id one above the current highest.
						if(exc.Message.IndexOf("Duplicate") >= 0 && exc.Message.IndexOf("key 1") >= 0) {
							MessageBox.Show(this.LangDefinition.GetValue("msgErrClientExists"), this.LangDefinition.GetValue("miImport"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
							// Hitta det sista cid.
							string sqlSelect = "SELECT cid FROM clients ORDER BY cid DESC";
							IDataReader idr = this.getdbConnection().executeSelectQuery(sqlSelect);
							// DESC puts the highest cid first. An empty table leaves 1, which
							// gives a new id of 2.
							int newId = 1;
							if(idr.Read()) {
								newId = idr.GetInt32(0);
							}
							idr.Close();
							newId++;
							char[] delimiters = "(".ToCharArray();
							// Splits into at most three parts at '(' so that parts[2] holds the
							// value list and the first value, the old cid, can be replaced.
							string[] parts = sqlRow.Split(delimiters, 3);
							delimiters = ",".ToCharArray();
							string[] theRest = parts[2].Split(delimiters);
							sqlRow = parts[0]+"("+parts[1]+"(";
							// Replaces the first value, so this takes the file's first column to
							// be the cid. Commas inside later values are split and then joined
							// back unchanged.
							sqlRow += "'"+newId.ToString()+"',";
							for(i=1;i<theRest.Length;i++) {
								sqlRow += theRest[i];
								if(i<(theRest.Length-1))
									sqlRow += ",";
							}
							// The retry has no try of its own, so an exception from it leaves the
							// handler.
							this.getdbConnection().executeQuery(sqlRow);
						} else {// Not a duplicate client
							DialogResult result = MessageBox.Show(this.LangDefinition.GetValue("msgErrImportCont"), this.LangDefinition.GetValue("miImport")+" "+this.LangDefinition.GetValue("miImportClients"), MessageBoxButtons.YesNo);
							if(result.ToString().CompareTo("Yes")==0) {
								tr.Close();
								return;
							}
						}
					}
				}
			}
			string message = "Importering klar!";
			if(ignored > 0) {
				message += "\r\n"+ignored+" "+this.LangDefinition.GetValue("msgImportIgnored");
			}
			MessageBox.Show(message, this.LangDefinition.GetValue("miImport"), MessageBoxButtons.OK, MessageBoxIcon.Information);
			// Refreshes through update once after the loop, the same way the other imports end.
			this.getdbConnection().update(this.getdbConnection());
			tr.Close();
		}

		private void miNewChangeLang_Click(object sender, System.EventArgs e) {
			// Opens the language editor without blocking. Saved changes come back through
			// ReloadLanguageDefinition.
			LanguageForm langform = new LanguageForm(this);
			langform.Show();
		}

	
	}
}
