/*
 * Shows the stored bank transactions, game sessions and clients one table at a time, picked by the
 * selected tab, and lets the user edit or delete rows. Construction builds the controls and fills
 * their texts from the parent's language definition. Load fills both client combos and then calls
 * tabHistory_Click, which resizes the layout and refills the list for the current tab. Picking a
 * list entry loads that row into the tab's fields, Update writes the fields back with an UPDATE,
 * and Delete removes the selected or checked rows; each of these then rebuilds the list. All
 * database work goes through the parent's shared connection, and the key of a row travels only as
 * the text after "ID: " in its list entry.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;
using System.Globalization;

namespace PokerLogger
{
	/// <summary>
	/// Lets the user browse, edit and delete stored bank transactions, game sessions and clients.
	/// </summary>
	public class HistoryForm : System.Windows.Forms.Form
	{
		/// <summary>
		/// The Name of the selected page ("tpBankTrans", "tpGameTrans" or "tpClients") decides
		/// which table every handler below works on, so renaming a page breaks each branch.
		/// </summary>
		private System.Windows.Forms.TabControl tabHistory;
		private System.Windows.Forms.TabPage tpBankTrans;
		private System.Windows.Forms.TabPage tpGameTrans;
		/// <summary>
		/// Items read "&lt;id&gt;: &lt;name&gt;". On update, text without a colon is taken as the
		/// name of a new client to insert.
		/// </summary>
		public System.Windows.Forms.ComboBox cmbBankClient;
		private System.Windows.Forms.ComboBox cmbBankType;
		private System.Windows.Forms.DateTimePicker dtpBank;
		private System.Windows.Forms.Button butClose;
		private System.Windows.Forms.Button butDelete;
		/// <summary>
		/// Supplies the shared database connection and the language definition. It must be set
		/// before UseLanguageDefinition runs and is still used by Dispose.
		/// </summary>
		private MainForm frmParent;
		/// <summary>
		/// Every entry ends in "ID: &lt;key&gt;", and each handler takes the key as the substring
		/// after that marker, so the entry formats in tabHistory_Click must keep it last.
		/// </summary>
		private System.Windows.Forms.CheckedListBox listBoxHistory;
		private System.Windows.Forms.TextBox txtBankRate;
		private System.Windows.Forms.TextBox txtBankValue;
		public System.Windows.Forms.ComboBox cmbGameClient;
		/// <summary>
		/// Each item starts with a one-digit code. Update reads the code from the first character
		/// and the selection handler maps a stored code c to index c-1.
		/// </summary>
		private System.Windows.Forms.ComboBox cmbGameType;
		/// <summary>
		/// Items run from 1 to 10, so a stored size n sits at index n-1.
		/// </summary>
		private System.Windows.Forms.ComboBox cmbGameTableSize;
		private System.Windows.Forms.DateTimePicker dtpGameTimeStop;
		private System.Windows.Forms.DateTimePicker dtpGameTimeStart;
		private System.Windows.Forms.TextBox txtGameComment;
		/// <summary>
		/// Same one-digit-code scheme as the game type: "2: Pot Limit" is stored as 2 and shown
		/// again at index 1.
		/// </summary>
		private System.Windows.Forms.ComboBox cmbGameLimit;
		private System.Windows.Forms.TextBox txtGameBigBlind;
		private System.Windows.Forms.TextBox txtGameSmallBlind;
		/// <summary>
		/// Items run from 1 to 5, so a stored count n sits at index n-1.
		/// </summary>
		private System.Windows.Forms.ComboBox cmbGameNumTables;
		private System.Windows.Forms.TextBox txtGameEndValue;
		private System.Windows.Forms.TextBox txtGameChipValue;
		private System.Windows.Forms.DateTimePicker dtpGame;
		private System.Windows.Forms.Label lblBankClient;
		private System.Windows.Forms.Label lblBankRate;
		private System.Windows.Forms.Label lblBankValue;
		private System.Windows.Forms.Label lblBankDate;
		private System.Windows.Forms.Label lblBankType;
		private System.Windows.Forms.Label lblGameSeats;
		private System.Windows.Forms.Label lblTimeStop;
		private System.Windows.Forms.Label lblTimeStart;
		private System.Windows.Forms.Label lblGameComment;
		private System.Windows.Forms.Label lblGameLimit;
		private System.Windows.Forms.Label lblSmallBigBlind;
		private System.Windows.Forms.Label lblGameTables;
		private System.Windows.Forms.Label lblChipValueEnd;
		private System.Windows.Forms.Label lblChipValueStart;
		private System.Windows.Forms.Label lblGameDate;
		private System.Windows.Forms.Label lblGameClient;
		private System.Windows.Forms.Label lblGameType;
		private System.Windows.Forms.Button butUpdate;
		private System.Windows.Forms.TabPage tpClients;
		private System.Windows.Forms.Label lblClientsName;
		private System.Windows.Forms.TextBox txtClientsName;
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// InitializeComponent must run first so the controls exist when UseLanguageDefinition
		/// writes their texts.
		/// </summary>
		public HistoryForm(MainForm frmParent)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			// Set before UseLanguageDefinition, which reads LangDefinition through this field.
			this.frmParent = frmParent;
			UseLanguageDefinition();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
					components.Dispose();
			}
			base.Dispose( disposing );

			// After the form's own resources are released, the parent's connection is handed to
			// its own update method. This runs on each Dispose call, whatever the value of
			// disposing.
			frmParent.getdbConnection().update(frmParent.getdbConnection());
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.tabHistory = new System.Windows.Forms.TabControl();
			this.tpBankTrans = new System.Windows.Forms.TabPage();
			this.cmbBankClient = new System.Windows.Forms.ComboBox();
			this.lblBankClient = new System.Windows.Forms.Label();
			this.txtBankRate = new System.Windows.Forms.TextBox();
			this.lblBankRate = new System.Windows.Forms.Label();
			this.txtBankValue = new System.Windows.Forms.TextBox();
			this.lblBankValue = new System.Windows.Forms.Label();
			this.lblBankDate = new System.Windows.Forms.Label();
			this.lblBankType = new System.Windows.Forms.Label();
			this.cmbBankType = new System.Windows.Forms.ComboBox();
			this.dtpBank = new System.Windows.Forms.DateTimePicker();
			this.tpGameTrans = new System.Windows.Forms.TabPage();
			this.cmbGameTableSize = new System.Windows.Forms.ComboBox();
			this.lblGameSeats = new System.Windows.Forms.Label();
			this.dtpGameTimeStop = new System.Windows.Forms.DateTimePicker();
			this.dtpGameTimeStart = new System.Windows.Forms.DateTimePicker();
			this.lblTimeStop = new System.Windows.Forms.Label();
			this.lblTimeStart = new System.Windows.Forms.Label();
			this.lblGameComment = new System.Windows.Forms.Label();
			this.txtGameComment = new System.Windows.Forms.TextBox();
			this.cmbGameLimit = new System.Windows.Forms.ComboBox();
			this.lblGameLimit = new System.Windows.Forms.Label();
			this.txtGameBigBlind = new System.Windows.Forms.TextBox();
			this.txtGameSmallBlind = new System.Windows.Forms.TextBox();
			this.lblSmallBigBlind = new System.Windows.Forms.Label();
			this.cmbGameNumTables = new System.Windows.Forms.ComboBox();
			this.lblGameTables = new System.Windows.Forms.Label();
			this.txtGameEndValue = new System.Windows.Forms.TextBox();
			this.lblChipValueEnd = new System.Windows.Forms.Label();
			this.txtGameChipValue = new System.Windows.Forms.TextBox();
			this.lblChipValueStart = new System.Windows.Forms.Label();
			this.lblGameDate = new System.Windows.Forms.Label();
			this.dtpGame = new System.Windows.Forms.DateTimePicker();
			this.cmbGameClient = new System.Windows.Forms.ComboBox();
			this.lblGameClient = new System.Windows.Forms.Label();
			this.cmbGameType = new System.Windows.Forms.ComboBox();
			this.lblGameType = new System.Windows.Forms.Label();
			this.butUpdate = new System.Windows.Forms.Button();
			this.butDelete = new System.Windows.Forms.Button();
			this.butClose = new System.Windows.Forms.Button();
			this.listBoxHistory = new System.Windows.Forms.CheckedListBox();
			this.tpClients = new System.Windows.Forms.TabPage();
			this.lblClientsName = new System.Windows.Forms.Label();
			this.txtClientsName = new System.Windows.Forms.TextBox();
			this.tabHistory.SuspendLayout();
			this.tpBankTrans.SuspendLayout();
			this.tpGameTrans.SuspendLayout();
			this.tpClients.SuspendLayout();
			this.SuspendLayout();
			// 
			// tabHistory
			// 
			this.tabHistory.Controls.Add(this.tpBankTrans);
			this.tabHistory.Controls.Add(this.tpGameTrans);
			this.tabHistory.Controls.Add(this.tpClients);
			this.tabHistory.Font = new System.Drawing.Font("Trebuchet MS", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.tabHistory.Location = new System.Drawing.Point(8, 8);
			this.tabHistory.Name = "tabHistory";
			this.tabHistory.SelectedIndex = 0;
			this.tabHistory.Size = new System.Drawing.Size(352, 272);
			this.tabHistory.TabIndex = 0;
			this.tabHistory.Click += new System.EventHandler(this.tabHistory_Click);
			// 
			// tpBankTrans
			// 
			this.tpBankTrans.Controls.Add(this.cmbBankClient);
			this.tpBankTrans.Controls.Add(this.lblBankClient);
			this.tpBankTrans.Controls.Add(this.txtBankRate);
			this.tpBankTrans.Controls.Add(this.lblBankRate);
			this.tpBankTrans.Controls.Add(this.txtBankValue);
			this.tpBankTrans.Controls.Add(this.lblBankValue);
			this.tpBankTrans.Controls.Add(this.lblBankDate);
			this.tpBankTrans.Controls.Add(this.lblBankType);
			this.tpBankTrans.Controls.Add(this.cmbBankType);
			this.tpBankTrans.Controls.Add(this.dtpBank);
			this.tpBankTrans.Font = new System.Drawing.Font("Trebuchet MS", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.tpBankTrans.Location = new System.Drawing.Point(4, 25);
			this.tpBankTrans.Name = "tpBankTrans";
			this.tpBankTrans.Size = new System.Drawing.Size(344, 243);
			this.tpBankTrans.TabIndex = 0;
			this.tpBankTrans.Text = "Bank";
			// 
			// cmbBankClient
			// 
			this.cmbBankClient.Font = new System.Drawing.Font("Trebuchet MS", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.cmbBankClient.Location = new System.Drawing.Point(88, 72);
			this.cmbBankClient.Name = "cmbBankClient";
			this.cmbBankClient.Size = new System.Drawing.Size(104, 24);
			this.cmbBankClient.TabIndex = 20;
			// 
			// lblBankClient
			// 
			this.lblBankClient.Location = new System.Drawing.Point(8, 72);
			this.lblBankClient.Name = "lblBankClient";
			this.lblBankClient.Size = new System.Drawing.Size(72, 16);
			this.lblBankClient.TabIndex = 19;
			this.lblBankClient.Text = "Klient:";
			// 
			// txtBankRate
			// 
			this.txtBankRate.Location = new System.Drawing.Point(88, 136);
			this.txtBankRate.Name = "txtBankRate";
			this.txtBankRate.Size = new System.Drawing.Size(56, 20);
			this.txtBankRate.TabIndex = 18;
			this.txtBankRate.Text = "";
			// 
			// lblBankRate
			// 
			this.lblBankRate.Location = new System.Drawing.Point(8, 136);
			this.lblBankRate.Name = "lblBankRate";
			this.lblBankRate.Size = new System.Drawing.Size(72, 16);
			this.lblBankRate.TabIndex = 17;
			this.lblBankRate.Text = "Kurs:";
			// 
			// txtBankValue
			// 
			this.txtBankValue.Location = new System.Drawing.Point(88, 104);
			this.txtBankValue.Name = "txtBankValue";
			this.txtBankValue.Size = new System.Drawing.Size(56, 20);
			this.txtBankValue.TabIndex = 16;
			this.txtBankValue.Text = "";
			// 
			// lblBankValue
			// 
			this.lblBankValue.Location = new System.Drawing.Point(8, 104);
			this.lblBankValue.Name = "lblBankValue";
			this.lblBankValue.Size = new System.Drawing.Size(72, 16);
			this.lblBankValue.TabIndex = 15;
			this.lblBankValue.Text = "Värde:";
			// 
			// lblBankDate
			// 
			this.lblBankDate.Location = new System.Drawing.Point(8, 40);
			this.lblBankDate.Name = "lblBankDate";
			this.lblBankDate.Size = new System.Drawing.Size(72, 16);
			this.lblBankDate.TabIndex = 14;
			this.lblBankDate.Text = "Datum:";
			// 
			// lblBankType
			// 
			this.lblBankType.Location = new System.Drawing.Point(8, 8);
			this.lblBankType.Name = "lblBankType";
			this.lblBankType.Size = new System.Drawing.Size(72, 24);
			this.lblBankType.TabIndex = 13;
			this.lblBankType.Text = "Typ:";
			// 
			// cmbBankType
			// 
			this.cmbBankType.Font = new System.Drawing.Font("Trebuchet MS", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.cmbBankType.Items.AddRange(new object[] {
															 "Deposit",
															 "Withdraw"});
			this.cmbBankType.Location = new System.Drawing.Point(88, 8);
			this.cmbBankType.Name = "cmbBankType";
			this.cmbBankType.Size = new System.Drawing.Size(104, 24);
			this.cmbBankType.TabIndex = 12;
			this.cmbBankType.Text = "Deposit";
			// 
			// dtpBank
			// 
			this.dtpBank.Font = new System.Drawing.Font("Trebuchet MS", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.dtpBank.Location = new System.Drawing.Point(88, 40);
			this.dtpBank.Name = "dtpBank";
			this.dtpBank.Size = new System.Drawing.Size(104, 20);
			this.dtpBank.TabIndex = 11;
			// 
			// tpGameTrans
			// 
			this.tpGameTrans.Controls.Add(this.cmbGameTableSize);
			this.tpGameTrans.Controls.Add(this.lblGameSeats);
			this.tpGameTrans.Controls.Add(this.dtpGameTimeStop);
			this.tpGameTrans.Controls.Add(this.dtpGameTimeStart);
			this.tpGameTrans.Controls.Add(this.lblTimeStop);
			this.tpGameTrans.Controls.Add(this.lblTimeStart);
			this.tpGameTrans.Controls.Add(this.lblGameComment);
			this.tpGameTrans.Controls.Add(this.txtGameComment);
			this.tpGameTrans.Controls.Add(this.cmbGameLimit);
			this.tpGameTrans.Controls.Add(this.lblGameLimit);
			this.tpGameTrans.Controls.Add(this.txtGameBigBlind);
			this.tpGameTrans.Controls.Add(this.txtGameSmallBlind);
			this.tpGameTrans.Controls.Add(this.lblSmallBigBlind);
			this.tpGameTrans.Controls.Add(this.cmbGameNumTables);
			this.tpGameTrans.Controls.Add(this.lblGameTables);
			this.tpGameTrans.Controls.Add(this.txtGameEndValue);
			this.tpGameTrans.Controls.Add(this.lblChipValueEnd);
			this.tpGameTrans.Controls.Add(this.txtGameChipValue);
			this.tpGameTrans.Controls.Add(this.lblChipValueStart);
			this.tpGameTrans.Controls.Add(this.lblGameDate);
			this.tpGameTrans.Controls.Add(this.dtpGame);
			this.tpGameTrans.Controls.Add(this.cmbGameClient);
			this.tpGameTrans.Controls.Add(this.lblGameClient);
			this.tpGameTrans.Controls.Add(this.cmbGameType);
			this.tpGameTrans.Controls.Add(this.lblGameType);
			this.tpGameTrans.Location = new System.Drawing.Point(4, 25);
			this.tpGameTrans.Name = "tpGameTrans";
			this.tpGameTrans.Size = new System.Drawing.Size(344, 243);
			this.tpGameTrans.TabIndex = 1;
			this.tpGameTrans.Text = "Game";
			// 
			// cmbGameTableSize
			// 
			this.cmbGameTableSize.Items.AddRange(new object[] {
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
			this.cmbGameTableSize.Location = new System.Drawing.Point(144, 144);
			this.cmbGameTableSize.Name = "cmbGameTableSize";
			this.cmbGameTableSize.Size = new System.Drawing.Size(48, 24);
			this.cmbGameTableSize.TabIndex = 43;
			this.cmbGameTableSize.Text = "6";
			// 
			// lblGameSeats
			// 
			this.lblGameSeats.Location = new System.Drawing.Point(8, 144);
			this.lblGameSeats.Name = "lblGameSeats";
			this.lblGameSeats.Size = new System.Drawing.Size(136, 24);
			this.lblGameSeats.TabIndex = 62;
			this.lblGameSeats.Text = "Antal sittplatser/bord:";
			// 
			// dtpGameTimeStop
			// 
			this.dtpGameTimeStop.CustomFormat = "HH:mm";
			this.dtpGameTimeStop.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
			this.dtpGameTimeStop.Location = new System.Drawing.Point(280, 80);
			this.dtpGameTimeStop.Name = "dtpGameTimeStop";
			this.dtpGameTimeStop.ShowUpDown = true;
			this.dtpGameTimeStop.Size = new System.Drawing.Size(56, 20);
			this.dtpGameTimeStop.TabIndex = 46;
			// 
			// dtpGameTimeStart
			// 
			this.dtpGameTimeStart.CustomFormat = "HH:mm";
			this.dtpGameTimeStart.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
			this.dtpGameTimeStart.Location = new System.Drawing.Point(280, 56);
			this.dtpGameTimeStart.Name = "dtpGameTimeStart";
			this.dtpGameTimeStart.ShowUpDown = true;
			this.dtpGameTimeStart.Size = new System.Drawing.Size(56, 20);
			this.dtpGameTimeStart.TabIndex = 45;
			// 
			// lblTimeStop
			// 
			this.lblTimeStop.Location = new System.Drawing.Point(216, 80);
			this.lblTimeStop.Name = "lblTimeStop";
			this.lblTimeStop.Size = new System.Drawing.Size(56, 16);
			this.lblTimeStop.TabIndex = 61;
			this.lblTimeStop.Text = "Slut:";
			// 
			// lblTimeStart
			// 
			this.lblTimeStart.Location = new System.Drawing.Point(216, 56);
			this.lblTimeStart.Name = "lblTimeStart";
			this.lblTimeStart.Size = new System.Drawing.Size(56, 16);
			this.lblTimeStart.TabIndex = 60;
			this.lblTimeStart.Text = "Start:";
			// 
			// lblGameComment
			// 
			this.lblGameComment.Location = new System.Drawing.Point(8, 176);
			this.lblGameComment.Name = "lblGameComment";
			this.lblGameComment.Size = new System.Drawing.Size(160, 16);
			this.lblGameComment.TabIndex = 59;
			this.lblGameComment.Text = "Kommentar:";
			// 
			// txtGameComment
			// 
			this.txtGameComment.Location = new System.Drawing.Point(24, 200);
			this.txtGameComment.Multiline = true;
			this.txtGameComment.Name = "txtGameComment";
			this.txtGameComment.Size = new System.Drawing.Size(168, 32);
			this.txtGameComment.TabIndex = 52;
			this.txtGameComment.Text = "";
			// 
			// cmbGameLimit
			// 
			this.cmbGameLimit.Items.AddRange(new object[] {
															  "1: No Limit",
															  "2: Pot Limit",
															  "3: Fixed Limit"});
			this.cmbGameLimit.Location = new System.Drawing.Point(88, 80);
			this.cmbGameLimit.Name = "cmbGameLimit";
			this.cmbGameLimit.Size = new System.Drawing.Size(104, 24);
			this.cmbGameLimit.TabIndex = 41;
			this.cmbGameLimit.Text = "1: No Limit";
			// 
			// lblGameLimit
			// 
			this.lblGameLimit.Location = new System.Drawing.Point(8, 80);
			this.lblGameLimit.Name = "lblGameLimit";
			this.lblGameLimit.Size = new System.Drawing.Size(72, 24);
			this.lblGameLimit.TabIndex = 57;
			this.lblGameLimit.Text = "Begränsning:";
			// 
			// txtGameBigBlind
			// 
			this.txtGameBigBlind.Location = new System.Drawing.Point(256, 176);
			this.txtGameBigBlind.Name = "txtGameBigBlind";
			this.txtGameBigBlind.Size = new System.Drawing.Size(40, 20);
			this.txtGameBigBlind.TabIndex = 50;
			this.txtGameBigBlind.Text = "";
			// 
			// txtGameSmallBlind
			// 
			this.txtGameSmallBlind.Location = new System.Drawing.Point(208, 176);
			this.txtGameSmallBlind.Name = "txtGameSmallBlind";
			this.txtGameSmallBlind.Size = new System.Drawing.Size(40, 20);
			this.txtGameSmallBlind.TabIndex = 49;
			this.txtGameSmallBlind.Text = "";
			// 
			// lblSmallBigBlind
			// 
			this.lblSmallBigBlind.Location = new System.Drawing.Point(208, 160);
			this.lblSmallBigBlind.Name = "lblSmallBigBlind";
			this.lblSmallBigBlind.Size = new System.Drawing.Size(96, 24);
			this.lblSmallBigBlind.TabIndex = 56;
			this.lblSmallBigBlind.Text = "Lilla/Stora mörk:";
			// 
			// cmbGameNumTables
			// 
			this.cmbGameNumTables.Items.AddRange(new object[] {
																  "1",
																  "2",
																  "3",
																  "4",
																  "5"});
			this.cmbGameNumTables.Location = new System.Drawing.Point(144, 112);
			this.cmbGameNumTables.Name = "cmbGameNumTables";
			this.cmbGameNumTables.Size = new System.Drawing.Size(48, 24);
			this.cmbGameNumTables.TabIndex = 42;
			this.cmbGameNumTables.Text = "1";
			// 
			// lblGameTables
			// 
			this.lblGameTables.Location = new System.Drawing.Point(8, 112);
			this.lblGameTables.Name = "lblGameTables";
			this.lblGameTables.Size = new System.Drawing.Size(120, 24);
			this.lblGameTables.TabIndex = 55;
			this.lblGameTables.Text = "Antal bord:";
			// 
			// txtGameEndValue
			// 
			this.txtGameEndValue.Location = new System.Drawing.Point(280, 136);
			this.txtGameEndValue.Name = "txtGameEndValue";
			this.txtGameEndValue.Size = new System.Drawing.Size(56, 20);
			this.txtGameEndValue.TabIndex = 48;
			this.txtGameEndValue.Text = "";
			// 
			// lblChipValueEnd
			// 
			this.lblChipValueEnd.Location = new System.Drawing.Point(208, 136);
			this.lblChipValueEnd.Name = "lblChipValueEnd";
			this.lblChipValueEnd.Size = new System.Drawing.Size(64, 24);
			this.lblChipValueEnd.TabIndex = 54;
			this.lblChipValueEnd.Text = "Slutvärde:";
			// 
			// txtGameChipValue
			// 
			this.txtGameChipValue.Location = new System.Drawing.Point(280, 112);
			this.txtGameChipValue.Name = "txtGameChipValue";
			this.txtGameChipValue.Size = new System.Drawing.Size(56, 20);
			this.txtGameChipValue.TabIndex = 47;
			this.txtGameChipValue.Text = "";
			// 
			// lblChipValueStart
			// 
			this.lblChipValueStart.Location = new System.Drawing.Point(208, 112);
			this.lblChipValueStart.Name = "lblChipValueStart";
			this.lblChipValueStart.Size = new System.Drawing.Size(64, 24);
			this.lblChipValueStart.TabIndex = 53;
			this.lblChipValueStart.Text = "Markköp:";
			// 
			// lblGameDate
			// 
			this.lblGameDate.Location = new System.Drawing.Point(248, 8);
			this.lblGameDate.Name = "lblGameDate";
			this.lblGameDate.Size = new System.Drawing.Size(48, 16);
			this.lblGameDate.TabIndex = 51;
			this.lblGameDate.Text = "Datum:";
			// 
			// dtpGame
			// 
			this.dtpGame.Font = new System.Drawing.Font("Trebuchet MS", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.dtpGame.Location = new System.Drawing.Point(216, 24);
			this.dtpGame.Name = "dtpGame";
			this.dtpGame.Size = new System.Drawing.Size(104, 20);
			this.dtpGame.TabIndex = 44;
			// 
			// cmbGameClient
			// 
			this.cmbGameClient.Font = new System.Drawing.Font("Trebuchet MS", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.cmbGameClient.Location = new System.Drawing.Point(72, 48);
			this.cmbGameClient.Name = "cmbGameClient";
			this.cmbGameClient.Size = new System.Drawing.Size(120, 24);
			this.cmbGameClient.TabIndex = 40;
			// 
			// lblGameClient
			// 
			this.lblGameClient.Location = new System.Drawing.Point(8, 48);
			this.lblGameClient.Name = "lblGameClient";
			this.lblGameClient.Size = new System.Drawing.Size(56, 16);
			this.lblGameClient.TabIndex = 39;
			this.lblGameClient.Text = "Klient:";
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
			this.cmbGameType.Location = new System.Drawing.Point(72, 16);
			this.cmbGameType.Name = "cmbGameType";
			this.cmbGameType.Size = new System.Drawing.Size(120, 24);
			this.cmbGameType.TabIndex = 38;
			this.cmbGameType.Text = "1: Normal - Texas Hold\'em";
			// 
			// lblGameType
			// 
			this.lblGameType.Location = new System.Drawing.Point(8, 16);
			this.lblGameType.Name = "lblGameType";
			this.lblGameType.Size = new System.Drawing.Size(64, 16);
			this.lblGameType.TabIndex = 37;
			this.lblGameType.Text = "Spelform:";
			// 
			// butUpdate
			// 
			this.butUpdate.Location = new System.Drawing.Point(8, 288);
			this.butUpdate.Name = "butUpdate";
			this.butUpdate.Size = new System.Drawing.Size(80, 24);
			this.butUpdate.TabIndex = 2;
			this.butUpdate.Text = "Update";
			this.butUpdate.Click += new System.EventHandler(this.butUpdate_Click);
			// 
			// butDelete
			// 
			this.butDelete.Location = new System.Drawing.Point(104, 288);
			this.butDelete.Name = "butDelete";
			this.butDelete.Size = new System.Drawing.Size(80, 24);
			this.butDelete.TabIndex = 3;
			this.butDelete.Text = "Delete";
			this.butDelete.Click += new System.EventHandler(this.butDelete_Click);
			// 
			// butClose
			// 
			this.butClose.Location = new System.Drawing.Point(480, 288);
			this.butClose.Name = "butClose";
			this.butClose.Size = new System.Drawing.Size(80, 24);
			this.butClose.TabIndex = 4;
			this.butClose.Text = "Close";
			this.butClose.Click += new System.EventHandler(this.butClose_Click);
			// 
			// listBoxHistory
			// 
			this.listBoxHistory.Location = new System.Drawing.Point(368, 32);
			this.listBoxHistory.Name = "listBoxHistory";
			this.listBoxHistory.Size = new System.Drawing.Size(192, 244);
			this.listBoxHistory.TabIndex = 5;
			this.listBoxHistory.SelectedIndexChanged += new System.EventHandler(this.listBoxHistory_SelectedIndexChanged);
			// 
			// tpClients
			// 
			this.tpClients.Controls.Add(this.txtClientsName);
			this.tpClients.Controls.Add(this.lblClientsName);
			this.tpClients.Location = new System.Drawing.Point(4, 25);
			this.tpClients.Name = "tpClients";
			this.tpClients.Size = new System.Drawing.Size(344, 243);
			this.tpClients.TabIndex = 2;
			this.tpClients.Text = "Clients";
			// 
			// lblClientsName
			// 
			this.lblClientsName.Location = new System.Drawing.Point(8, 16);
			this.lblClientsName.Name = "lblClientsName";
			this.lblClientsName.Size = new System.Drawing.Size(64, 16);
			this.lblClientsName.TabIndex = 2;
			this.lblClientsName.Text = "Name:";
			// 
			// txtClientsName
			// 
			this.txtClientsName.Location = new System.Drawing.Point(80, 16);
			this.txtClientsName.Name = "txtClientsName";
			this.txtClientsName.Size = new System.Drawing.Size(96, 20);
			this.txtClientsName.TabIndex = 3;
			this.txtClientsName.Text = "";
			// 
			// HistoryForm
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(570, 320);
			this.Controls.Add(this.listBoxHistory);
			this.Controls.Add(this.butClose);
			this.Controls.Add(this.butDelete);
			this.Controls.Add(this.butUpdate);
			this.Controls.Add(this.tabHistory);
			this.Font = new System.Drawing.Font("Trebuchet MS", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.MaximizeBox = false;
			this.Name = "HistoryForm";
			this.Text = "Historik";
			this.Load += new System.EventHandler(this.HistoryForm_Load);
			this.tabHistory.ResumeLayout(false);
			this.tpBankTrans.ResumeLayout(false);
			this.tpGameTrans.ResumeLayout(false);
			this.tpClients.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		#region Language definition
		/// <summary>
		/// Updates all messages according to the language definition
		/// </summary>
		private void UseLanguageDefinition() {
			// Update combos content
			cmbBankType.Items.Clear();
			// The Add order puts deposit at index 0 and withdraw at 1. The bank type is read and
			// written as this index, so the order must match the type codes stored in banktrans.
			cmbBankType.Items.Add(frmParent.LangDefinition.GetValue("cmbDeposit"));
			// Shows deposit as the default choice until a row is loaded.
			cmbBankType.Text = frmParent.LangDefinition.GetValue("cmbDeposit");
			cmbBankType.Items.Add(frmParent.LangDefinition.GetValue("cmbWithdraw"));

			// Update labels
			lblBankClient.Text = frmParent.LangDefinition.GetValue("lblBankClient")+":";
			// Every label gets the translated text plus a trailing colon, as the designer texts
			// had.
			lblBankDate.Text = frmParent.LangDefinition.GetValue("lblBankDate")+":";
			lblBankRate.Text = frmParent.LangDefinition.GetValue("lblBankRate")+":";
			lblBankType.Text = frmParent.LangDefinition.GetValue("lblBankType")+":";
			lblBankValue.Text = frmParent.LangDefinition.GetValue("lblBankValue")+":";
			lblChipValueEnd.Text = frmParent.LangDefinition.GetValue("lblChipValueEnd")+":";
			lblChipValueStart.Text = frmParent.LangDefinition.GetValue("lblChipValueStart")+":";
			lblGameClient.Text = frmParent.LangDefinition.GetValue("lblGameClient")+":";
			lblGameComment.Text = frmParent.LangDefinition.GetValue("lblGameComment")+":";
			lblGameDate.Text = frmParent.LangDefinition.GetValue("lblGameDate")+":";
			lblGameLimit.Text = frmParent.LangDefinition.GetValue("lblGameLimit")+":";
			lblGameSeats.Text = frmParent.LangDefinition.GetValue("lblGameSeats")+":";
			lblGameTables.Text = frmParent.LangDefinition.GetValue("lblGameTables")+":";
			lblGameType.Text = frmParent.LangDefinition.GetValue("lblGameType")+":";
			lblSmallBigBlind.Text = frmParent.LangDefinition.GetValue("lblSmallBigBlind")+":";
			lblTimeStart.Text = frmParent.LangDefinition.GetValue("lblTimeStart")+":";
			lblTimeStop.Text = frmParent.LangDefinition.GetValue("lblTimeStop")+":";

			// Update button text
			butClose.Text = frmParent.LangDefinition.GetValue("butClose");
			butDelete.Text = frmParent.LangDefinition.GetValue("butDelete");
			butUpdate.Text = frmParent.LangDefinition.GetValue("butUpdate");

			// Update tabpage text
			tabHistory.TabPages[0].Text = frmParent.LangDefinition.GetValue("tabBank");
			// Index 0 is the bank page, 1 the game page and 2 the clients page, following the
			// Controls.Add order in InitializeComponent. Only Text is changed; Name, which the
			// handlers compare, stays.
			tabHistory.TabPages[1].Text = frmParent.LangDefinition.GetValue("tabGame");
			tabHistory.TabPages[2].Text = frmParent.LangDefinition.GetValue("tabClients");
		}
		#endregion

		/// <summary>
		/// Closing the form leads to Dispose, which calls the connection's update step.
		/// </summary>
		private void butClose_Click(object sender, System.EventArgs e) {
			this.Close();
		}

		/// <summary>
		/// Reads every client row (column 0 the integer id, column 1 the name) into both combos as
		/// "&lt;id&gt;: &lt;name&gt;", then fills the list for the tab open at start. With no
		/// clients, both combos stay empty with empty text.
		/// </summary>
		private void HistoryForm_Load(object sender, System.EventArgs e) {
			// Get clients
			IDataReader rs = frmParent.getdbConnection().executeSelectQuery("SELECT * FROM clients");
			// Makes only the first row read become the shown text of both combos.
			bool first = true;
			cmbBankClient.Items.Clear();
			cmbGameClient.Items.Clear();
			while (rs.Read())
			{
				int id = rs.GetInt32(0);
				string name = rs.GetString(1);
				if (first) {
					cmbBankClient.Text = id.ToString() + ": " + name;
					cmbGameClient.Text = id.ToString() + ": " + name;
				}
				cmbBankClient.Items.Add(id.ToString() + ": " + name);
				cmbGameClient.Items.Add(id.ToString() + ": " + name);
				first = false;
			}
			// The reader is closed before tabHistory_Click runs its own query on the same
			// connection.
			rs.Close();

			// Update history list
			tabHistory_Click(null, null);
		}

		/// <summary>
		/// Sets the layout for the selected tab and refills the list with its table's keys. The
		/// game tab needs room for more fields: tab 352, list at 368, form 576 wide. The bank and
		/// clients tabs use tab 208, list at 224, form 432. Load, Update and Delete also call this
		/// with null arguments to refresh, and the arguments are never read.
		/// </summary>
		private void tabHistory_Click(object sender, System.EventArgs e) {
			if (tabHistory.SelectedTab.Name.CompareTo("tpBankTrans") == 0) {
				tabHistory.Width = 208;
				listBoxHistory.Left = 224;
				butClose.Left = 336;
				this.Width = 432;

				// Reconnects the shared connection only if it is down; the other queries follow
				// the same pattern.
				if (!frmParent.getdbConnection().isConnected()) frmParent.getdbConnection().connect();
				string strSQL = "SELECT bid, datestamp FROM banktrans ORDER BY datestamp ASC, bid ASC";
				IDataReader rs = null;
				try {
					rs = frmParent.getdbConnection().executeSelectQuery(strSQL);
				} catch (Exception ex) {
					MessageBox.Show(frmParent.LangDefinition.GetValue("msgError") + ": \r\n" + ex.Message, frmParent.LangDefinition.GetValue("miHistory"), MessageBoxButtons.OK, MessageBoxIcon.Error);
					return;
				}

				// The list is cleared only after the query succeeds, so a failed query leaves the
				// old entries in place. An entry reads "<short date> ID: <bid>", ordered by date
				// and then by bid.
				listBoxHistory.Items.Clear();
				while (rs.Read()) listBoxHistory.Items.Add(Convert.ToDateTime(rs[1]).ToShortDateString() + " ID: " + rs[0].ToString());
				rs.Close();

			} else if (tabHistory.SelectedTab.Name.CompareTo("tpGameTrans") == 0) {
				// Entries here read "<short date> <timestart> ID: <gid>", ordered by date, start
				// time and gid, so sessions on one day keep their time order.
				tabHistory.Width = 352;
				listBoxHistory.Left = 368;
				butClose.Left = 480;
				this.Width = 576;

				if (!frmParent.getdbConnection().isConnected()) frmParent.getdbConnection().connect();
				string strSQL = "SELECT gid, datestamp, timestart FROM gametrans ORDER BY datestamp ASC, timestart ASC, gid ASC";
				IDataReader rs = null;
				try {
					rs = frmParent.getdbConnection().executeSelectQuery(strSQL);
				} catch (Exception ex) {
					MessageBox.Show(frmParent.LangDefinition.GetValue("msgError") + ": \r\n" + ex.Message, frmParent.LangDefinition.GetValue("miHistory"), MessageBoxButtons.OK, MessageBoxIcon.Error);
					return;
				}

				listBoxHistory.Items.Clear();
				while (rs.Read())
					listBoxHistory.Items.Add(Convert.ToDateTime(rs[1]).ToShortDateString() + " " + rs[2].ToString() + " ID: " + rs[0].ToString());
				rs.Close();

			} else if (tabHistory.SelectedTab.Name.CompareTo("tpClients") == 0) {
				// Client entries read "<name> ID: <cid>", in cid order.
				tabHistory.Width = 208;
				listBoxHistory.Left = 224;
				butClose.Left = 336;
				this.Width = 432;

				if (!frmParent.getdbConnection().isConnected()) frmParent.getdbConnection().connect();
				string strSQL = "SELECT cid, name FROM clients ORDER BY cid ASC";
				IDataReader rs = null;
				try {
					rs = frmParent.getdbConnection().executeSelectQuery(strSQL);
				} catch (Exception ex) {
					MessageBox.Show(frmParent.LangDefinition.GetValue("msgError") + ": \r\n" + ex.Message, frmParent.LangDefinition.GetValue("miHistory"), MessageBoxButtons.OK, MessageBoxIcon.Error);
					return;
				}

				// Same clear-after-success rule as the other tabs.
				listBoxHistory.Items.Clear();
				while (rs.Read()) listBoxHistory.Items.Add(rs[1].ToString() + " ID: " + rs[0].ToString());
				rs.Close();

			}
		}

		/// <summary>
		/// Loads the row behind the chosen entry into the open tab's fields. The -1 guard covers
		/// the time when the list has just been cleared, as each refresh does.
		/// </summary>
		private void listBoxHistory_SelectedIndexChanged(object sender, System.EventArgs e) {
			if (listBoxHistory.SelectedIndex == -1) return;
			if (tabHistory.SelectedTab.Name.CompareTo("tpBankTrans") == 0) {
				if (!frmParent.getdbConnection().isConnected()) frmParent.getdbConnection().connect();

				// For "05/01/2010 ID: 17", IndexOf finds "ID: " at 11, adding 4 gives 15, and
				// Substring(15) is "17".
				string id = listBoxHistory.SelectedItem.ToString().Substring (listBoxHistory.SelectedItem.ToString().IndexOf("ID: ")+4);

				string strSQL = "SELECT * FROM banktrans WHERE bid = " + id;
				IDataReader rs = null;
				try {
					rs = frmParent.getdbConnection().executeSelectQuery(strSQL);
				} catch (Exception ex) {
					MessageBox.Show(frmParent.LangDefinition.GetValue("msgError") + ": \r\n" + ex.Message, frmParent.LangDefinition.GetValue("miHistory"), MessageBoxButtons.OK, MessageBoxIcon.Error);
					return;
				}

				// banktrans columns are used by position: 1 type, 2 date, 3 value, 4 rate, 5
				// client id.
				if (rs.Read()) {
					// The stored type is used directly as the combo index, matching how
					// butUpdate_Click saves SelectedIndex.
					cmbBankType.SelectedIndex = Convert.ToInt32(rs[1]);
					dtpBank.Value = Convert.ToDateTime(rs[2].ToString());
					txtBankValue.Text = rs[3].ToString();
					txtBankRate.Text = rs[4].ToString();
					// The client is the combo item that starts with "<id>: ", as HistoryForm_Load
					// builds them.
					cmbBankClient.SelectedIndex = cmbBankClient.FindString(rs[5].ToString() + ": ");
				} else {
					// Shown when no row has that key; the fields keep their previous values.
					MessageBox.Show(frmParent.LangDefinition.GetValue("msgErrFieldID") + " " + id + ".", frmParent.LangDefinition.GetValue("miHistory"), MessageBoxButtons.OK, MessageBoxIcon.Error);
				}
				rs.Close();
				
			} else if (tabHistory.SelectedTab.Name.CompareTo("tpGameTrans") == 0) {
				if (!frmParent.getdbConnection().isConnected()) frmParent.getdbConnection().connect();

				string id = listBoxHistory.SelectedItem.ToString().Substring (listBoxHistory.SelectedItem.ToString().IndexOf("ID: ")+4);

				string strSQL = "SELECT * FROM gametrans WHERE gid = " + id;
				IDataReader rs = null;
				try {
					rs = frmParent.getdbConnection().executeSelectQuery(strSQL);
				} catch (Exception ex) {
					MessageBox.Show(frmParent.LangDefinition.GetValue("msgError") + ": \r\n" + ex.Message, frmParent.LangDefinition.GetValue("miHistory"), MessageBoxButtons.OK, MessageBoxIcon.Error);
					return;
				}

				// gametrans columns by position: 1 type, 2 client, 3 chip value, 4 end value, 5
				// date, 6 table count, 7 table size, 8 and 9 blinds, 10 limit, 11 and 12 start and
				// stop times, 13 comment.
				if (rs.Read()) {
					// Game type, table count, table size and limit are stored 1-based, so each is
					// shifted down by one to become a combo index. The client is found by its id.
					cmbGameType.SelectedIndex = Convert.ToInt32(rs[1])-1;
					cmbGameClient.SelectedIndex = cmbGameClient.FindString(rs[2].ToString() + ": ");
					txtGameChipValue.Text = rs[3].ToString();
					txtGameEndValue.Text = rs[4].ToString();
					dtpGame.Value = Convert.ToDateTime(rs[5].ToString());
					cmbGameNumTables.SelectedIndex = Convert.ToInt32(rs[6])-1;
					// A NULL table size selects index 6, which is the item "7".
					if (rs.IsDBNull(7)) cmbGameTableSize.SelectedIndex = 6;
					else cmbGameTableSize.SelectedIndex = Convert.ToInt32(rs[7])-1;
					txtGameSmallBlind.Text = rs[8].ToString();
					txtGameBigBlind.Text = rs[9].ToString();
					cmbGameLimit.SelectedIndex = Convert.ToInt32(rs[10])-1;
					// The times are converted through their string form; the pickers show only
					// hours and minutes of the result.
					dtpGameTimeStart.Value = Convert.ToDateTime(rs[11].ToString());
					dtpGameTimeStop.Value = Convert.ToDateTime(rs[12].ToString());
					txtGameComment.Text = rs[13].ToString();
				} else {
					MessageBox.Show(frmParent.LangDefinition.GetValue("msgErrFieldID") + " " + id + ".", frmParent.LangDefinition.GetValue("miHistory"), MessageBoxButtons.OK, MessageBoxIcon.Error);
				}
				rs.Close();

			} else if (tabHistory.SelectedTab.Name.CompareTo("tpClients") == 0) {
				if (!frmParent.getdbConnection().isConnected()) frmParent.getdbConnection().connect();

				string id = listBoxHistory.SelectedItem.ToString().Substring (listBoxHistory.SelectedItem.ToString().IndexOf("ID: ")+4);

				// Only the name is needed, since the key is already in the list entry.
				string strSQL = "SELECT name FROM clients WHERE cid = " + id;
				IDataReader rs = null;
				try {
					rs = frmParent.getdbConnection().executeSelectQuery(strSQL);
				} catch (Exception ex) {
					MessageBox.Show(frmParent.LangDefinition.GetValue("msgError") + ": \r\n" + ex.Message, frmParent.LangDefinition.GetValue("miHistory"), MessageBoxButtons.OK, MessageBoxIcon.Error);
					return;
				}

				if (rs.Read()) {
					txtClientsName.Text = rs[0].ToString();
				} else {
					MessageBox.Show(frmParent.LangDefinition.GetValue("msgErrFieldID") + " " + id + ".", frmParent.LangDefinition.GetValue("miHistory"), MessageBoxButtons.OK, MessageBoxIcon.Error);
				}
				rs.Close();
			}
		}

		/// <summary>
		/// Checks the fields of the open tab, resolves the client and runs one UPDATE keyed by the
		/// id in the selected entry, then rebuilds the list. Any early return (no selection, bad
		/// input, failed query) skips the rebuild.
		/// </summary>
		private void butUpdate_Click(object sender, System.EventArgs e) {
			if (tabHistory.SelectedTab.Name.CompareTo("tpBankTrans") == 0) {
				string strId = "";
				// With no selection nothing is parsed or written.
				if (listBoxHistory.SelectedIndex == -1) return;
				strId = listBoxHistory.SelectedItem.ToString().Substring (listBoxHistory.SelectedItem.ToString().IndexOf("ID: ")+4);

				// The combo index is stored as the type code, the same mapping the selection
				// handler reads back.
				int type = cmbBankType.SelectedIndex;
				// The date alone in the database's form, for example "2010-01-05".
				string datestamp = dtpBank.Value.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture);
				// Both stay 0 only until the try below; a failed parse returns before anything is
				// written.
				double transvalue = 0, rate = 0;
				try {
					// Commas become points before parsing with the invariant culture, so "12.5" and
					// "12,5" both parse as 12.5 under any culture. The UPDATE below turns commas
					// back into points, so SQL receives "12.5".
					transvalue = Convert.ToDouble(txtBankValue.Text.Replace(",","."), CultureInfo.InvariantCulture);
					rate = Convert.ToDouble(txtBankRate.Text.Replace(",","."), CultureInfo.InvariantCulture);
				} catch (Exception) {
					MessageBox.Show(frmParent.LangDefinition.GetValue("msgCheckFieldValues"), frmParent.LangDefinition.GetValue("miHistory"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
					return;
				}

				// Clients
				int client = 0;
				// Runs only after the value and rate have parsed, so bad numbers never leave a new
				// client behind.
				if (cmbBankClient.Text.IndexOf(":") == -1) {	// New client, insert into database
					if (!frmParent.getdbConnection().isConnected()) frmParent.getdbConnection().connect();
					int cid = 0;
					string sql = "SELECT cid FROM clients ORDER BY cid ASC";
					IDataReader rs = frmParent.getdbConnection().executeSelectQuery(sql);
					while (rs.Read())
						cid = rs.GetInt32(0);
					// The next id is one more than the last cid in ascending order: with cids 1, 2
					// and 5 the new client gets 6, and with an empty table it gets 1.
					cid++;
					rs.Close();
					// Single quotes in the name are doubled so they stay inside the SQL string
					// literal.
					sql = "INSERT INTO clients (cid, name) VALUES (" + cid + ", '" + cmbBankClient.Text.Replace("'", "''") + "')";
					frmParent.getdbConnection().executeQuery(sql);
					client = cid;
				} else {										// Old client
					try {
						// Takes the text before the first colon, so "3: ..." gives client 3. A
						// non-numeric prefix makes ToInt32 throw, and the method shows the error
						// and returns.
						client = Convert.ToInt32(cmbBankClient.Text.Substring(0, cmbBankClient.Text.IndexOf(":")));
					} catch (Exception ex) {
						MessageBox.Show(frmParent.LangDefinition.GetValue("msgError") + ": \r\n" + ex.Message, frmParent.LangDefinition.GetValue("miHistory"), MessageBoxButtons.OK, MessageBoxIcon.Error);
						return;
					}
				}

				if (!frmParent.getdbConnection().isConnected()) frmParent.getdbConnection().connect();
				// The date goes in quoted and the numbers bare, and only the row whose bid was in
				// the selected entry is changed.
				string strSQL = "UPDATE banktrans SET type = " + type+
								", datestamp = '" + datestamp+
								"', transvalue = " + transvalue.ToString().Replace(",",".")+
								", rate = " + rate.ToString().Replace(",",".")+
								", client = " + client +
								" WHERE bid = " + strId;
				try {
					frmParent.getdbConnection().executeQuery(strSQL);
				} catch (Exception ex) {
					// An error text containing "Unknown column" gets its own message
					// (msgErrOldDB); any other failure gets the generic query error.
					if (ex.Message.IndexOf("Unknown column") >= 0) MessageBox.Show(frmParent.LangDefinition.GetValue("msgErrOldDB"), frmParent.LangDefinition.GetValue("miHistory"), MessageBoxButtons.OK, MessageBoxIcon.Error);
					else MessageBox.Show(frmParent.LangDefinition.GetValue("msgErrWhileExecutingQuery"), frmParent.LangDefinition.GetValue("miHistory"), MessageBoxButtons.OK, MessageBoxIcon.Error);
					return;
				}
				
				// Reached only when the UPDATE did not throw.
				MessageBox.Show(frmParent.LangDefinition.GetValue("msgTransUpdated"), frmParent.LangDefinition.GetValue("miHistory"), MessageBoxButtons.OK, MessageBoxIcon.Information);

			} else if (tabHistory.SelectedTab.Name.CompareTo("tpGameTrans") == 0) {
				string strId = "";
				if (listBoxHistory.SelectedIndex == -1) return;
				strId = listBoxHistory.SelectedItem.ToString().Substring (listBoxHistory.SelectedItem.ToString().IndexOf("ID: ")+4);
				
				// The type code is the first character of the combo text, as in "3: Normal -
				// Omaha" giving 3. This works only while codes stay single digits. It and the
				// other combo codes are parsed in the try below.
				int type = 0;
				
				// The client is resolved before the fields are parsed, so a typed new client is
				// inserted even when the field check below then returns.
				int client = 0;
				if (cmbGameClient.Text.IndexOf(":") == -1) {	// New client, insert into database
					if (!frmParent.getdbConnection().isConnected()) frmParent.getdbConnection().connect();
					int cid = 0;
					string sql = "SELECT cid FROM clients ORDER BY cid ASC";
					IDataReader rs = frmParent.getdbConnection().executeSelectQuery(sql);
					while (rs.Read())
						cid = rs.GetInt32(0);
					cid++;
					rs.Close();
					sql = "INSERT INTO clients (cid, name) VALUES (" + cid + ", '" + cmbGameClient.Text.Replace("'", "''") + "')";
					frmParent.getdbConnection().executeQuery(sql);
					client = cid;
				} else {											// Old client
					try {
						// Same rule as the bank branch: the number before the first colon.
						client = Convert.ToInt32(cmbGameClient.Text.Substring(0, cmbGameClient.Text.IndexOf(":")));
					} catch (Exception ex) {
						MessageBox.Show(frmParent.LangDefinition.GetValue("msgError") + ": " + ex.Message, frmParent.LangDefinition.GetValue("miHistory"), MessageBoxButtons.OK, MessageBoxIcon.Error);
						return;
					}
				}

				int gamelimit = 0;

				string datestamp = dtpGame.Value.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture);
				// Commas become points and single quotes are doubled, so "a, it's" is stored as
				// "a. it''s" in the SQL text and read back as "a. it's".
				string comment = txtGameComment.Text.Replace(",", ".").Replace("'", "''");
				int numtables = 0, tablesize = 0;
				double chipvalue=0, endvalue=0, smallblind=0, bigblind=0;
				string timestart="", timestop="";
				try {
					type = Convert.ToInt32(cmbGameType.Text.Substring(0,1));
					// Same first-character rule as the type: "3: Fixed Limit" gives 3.
					gamelimit = Convert.ToInt32(cmbGameLimit.Text.Substring(0,1));
					// Parsed from the combo text, so a typed number outside the listed items is
					// accepted as well.
					numtables = Convert.ToInt32(cmbGameNumTables.Text);
					tablesize = Convert.ToInt32(cmbGameTableSize.Text);
					chipvalue = Convert.ToDouble(txtGameChipValue.Text.Replace(",","."), CultureInfo.InvariantCulture);
					endvalue = Convert.ToDouble(txtGameEndValue.Text.Replace(",","."), CultureInfo.InvariantCulture);
					// The picker text uses the custom "HH:mm" format, so a start at quarter past
					// eight in the evening is stored as the string "20:15".
					timestart = dtpGameTimeStart.Text;
					timestop = dtpGameTimeStop.Text;
					smallblind = Convert.ToDouble(txtGameSmallBlind.Text.Replace(",","."), CultureInfo.InvariantCulture);
					bigblind = Convert.ToDouble(txtGameBigBlind.Text.Replace(",","."), CultureInfo.InvariantCulture);
				} catch (Exception) {
					MessageBox.Show(frmParent.LangDefinition.GetValue("msgCheckFieldValues"), frmParent.LangDefinition.GetValue("miHistory"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
					return;
				}

				if (!frmParent.getdbConnection().isConnected()) frmParent.getdbConnection().connect();
				// Every column of the session is rewritten from the form. Text and time values are
				// quoted and numbers are bare, with the number strings changed as in the bank
				// branch.
				string strSQL = "UPDATE gametrans SET type = " + type+
								", client = " + client +
								", chipvalue = " + chipvalue.ToString().Replace(",",".")+
								", endvalue = " + endvalue.ToString().Replace(",",".")+
								", datestamp = '" + datestamp+
								"', numtables = " + numtables.ToString() +
								", tablesize = " + tablesize +
								", smallblind = " + smallblind.ToString().Replace(",",".")+
								", bigblind = " + bigblind.ToString().Replace(",",".")+
								", gamelimit = " + gamelimit.ToString() +
								", timestart = '" + timestart +
								"', timestop = '" + timestop +
								"', comment = '" + comment + "'"+
								" WHERE gid = " + strId;
				try {
					frmParent.getdbConnection().executeQuery(strSQL);
				} catch (Exception ex) {
					// Same error split as the bank branch.
					if (ex.Message.IndexOf("Unknown column") >= 0) MessageBox.Show(frmParent.LangDefinition.GetValue("msgErrOldDB"), frmParent.LangDefinition.GetValue("miHistory"), MessageBoxButtons.OK, MessageBoxIcon.Error);
					else MessageBox.Show(frmParent.LangDefinition.GetValue("msgErrWhileExecutingQuery"), frmParent.LangDefinition.GetValue("miHistory"), MessageBoxButtons.OK, MessageBoxIcon.Error);
					return;
				}

				MessageBox.Show(frmParent.LangDefinition.GetValue("msgTransUpdated"), frmParent.LangDefinition.GetValue("miHistory"), MessageBoxButtons.OK, MessageBoxIcon.Information);

			} else if (tabHistory.SelectedTab.Name.CompareTo("tpClients") == 0) {
				string strId = "";
				if (listBoxHistory.SelectedIndex == -1) return;
				strId = listBoxHistory.SelectedItem.ToString().Substring (listBoxHistory.SelectedItem.ToString().IndexOf("ID: ")+4);

				// Doubling single quotes keeps names such as "O'Neil" intact inside the literal.
				string strName = txtClientsName.Text.Replace("'", "''");

				if (!frmParent.getdbConnection().isConnected()) frmParent.getdbConnection().connect();
				string strSQL = "UPDATE clients SET name = '"+strName+"' WHERE cid = " + strId;
				try {
					frmParent.getdbConnection().executeQuery(strSQL);
				} catch (Exception ex) {
					// Here the generic message also includes the full exception text.
					if (ex.Message.IndexOf("Unknown column") >= 0) MessageBox.Show(frmParent.LangDefinition.GetValue("msgErrOldDB"), frmParent.LangDefinition.GetValue("miHistory"), MessageBoxButtons.OK, MessageBoxIcon.Error);
					else MessageBox.Show(frmParent.LangDefinition.GetValue("msgErrWhileExecutingQuery") + "\r\n" + ex.ToString(), frmParent.LangDefinition.GetValue("miHistory"), MessageBoxButtons.OK, MessageBoxIcon.Error);
					return;
				}

				MessageBox.Show(frmParent.LangDefinition.GetValue("msgClientUpdated"), frmParent.LangDefinition.GetValue("miHistory"), MessageBoxButtons.OK, MessageBoxIcon.Information);
			}

			// Rebuilds the list after a successful update so renamed clients and changed dates
			// show at once; the selection is lost.
			tabHistory_Click(null,null);
		}

		/// <summary>
		/// The table and key column come from the open tab. With more than one checked entry the
		/// user chooses Yes for the selected entry, No for all checked entries, or Cancel. With
		/// zero or one checked entry the selected entry is deleted after a single confirmation.
		/// </summary>
		private void butDelete_Click(object sender, System.EventArgs e) {
			if (listBoxHistory.SelectedIndex == -1) return;

			string table = "";
			string field = "";
			string id = "";
			string description = "";
			if (tabHistory.SelectedTab.Name.CompareTo("tpBankTrans") == 0) {
				table = "banktrans";
				field = "bid";
			} else if (tabHistory.SelectedTab.Name.CompareTo("tpGameTrans") == 0) {
				table = "gametrans";
				field = "gid";
			} else if (tabHistory.SelectedTab.Name.CompareTo("tpClients") == 0) {
				table = "clients";
				field = "cid";
			} else {
				return;
			}

			// Starts at Yes so that, without the three-way question, the code goes straight to
			// deleting the selected entry.
			DialogResult drChoice = DialogResult.Yes;
			if (listBoxHistory.CheckedItems.Count > 1) {
				drChoice = MessageBox.Show("Vill du ta bort aktiv transaktion (1) eller förkryssade transaktioner (" + listBoxHistory.CheckedItems.Count.ToString() + ")?\r\nTryck Ja för att ta bort aktiv och Nej för att ta bort förkryssade transaktioner.", "Historik", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
				// The choice is tested by comparing the names of the DialogResult values.
				if (drChoice.ToString().CompareTo("Cancel") == 0) return;
				if (drChoice.ToString().CompareTo("No") == 0) {		// Remove checked ones
					DialogResult drConfirm = MessageBox.Show("Vill du verkligen ta bort transaktionerna?", "Historik", MessageBoxButtons.YesNo, MessageBoxIcon.Warning);
					if (drConfirm.ToString().CompareTo("Yes") == 0) {
						int deleted = 0;
						// The list is rebuilt only after the loop ends, since rebuilding clears
						// the items this loop is walking.
						foreach(Object checkedItem in listBoxHistory.CheckedItems) {
							description = checkedItem.ToString();
							id = description.Substring(description.IndexOf("ID: ")+4);
							string sql = "DELETE FROM "+ table +" WHERE " + field + " = "+id;
							// Only a return value of 1 counts as deleted. Any other value shows a
							// message naming that id, and the loop goes on with the rest.
							if (frmParent.getdbConnection().executeQuery(sql)==1) deleted++;
							else MessageBox.Show("Transaktionen (id "+id+") kunde inte tas bort!", "Historik", MessageBoxButtons.OK, MessageBoxIcon.Error);
						}
						// Reports how many of the checked rows were removed, for example 2 when
						// three were checked and one failed.
						MessageBox.Show(deleted + " transaktion(er) togs bort!", "Historik", MessageBoxButtons.OK, MessageBoxIcon.Information);
						tabHistory_Click(null,null);
					}
				}
			}
			// After the No path drChoice is No, so this block is skipped and checked rows are not
			// followed by a second deletion.
			if (drChoice.ToString().CompareTo("Yes") == 0) {		// Remove active one
				// Same "ID: " parsing as the other handlers; the id is shown in the confirmation
				// so the user sees which row goes.
				id = listBoxHistory.SelectedItem.ToString().Substring (listBoxHistory.SelectedItem.ToString().IndexOf("ID: ")+4);
				DialogResult drConfirm = MessageBox.Show("Vill du verkligen ta bort transaktionen?\r\nTransaktionsid "+id, "Historik", MessageBoxButtons.YesNo, MessageBoxIcon.Warning);
				if (drConfirm.ToString().CompareTo("Yes") == 0) {
					string sql = "DELETE FROM "+ table +" WHERE " + field + " = "+id;
					if (frmParent.getdbConnection().executeQuery(sql)==1) MessageBox.Show("Transaktionen tog bort!", "Historik", MessageBoxButtons.OK, MessageBoxIcon.Information);
					else MessageBox.Show("Transaktionen kunde inte tas bort!", "Historik", MessageBoxButtons.OK, MessageBoxIcon.Error);
					// Runs whether or not the delete succeeded, as long as the user confirmed.
					tabHistory_Click(null,null);
				}
			}			
		}

	}
}
