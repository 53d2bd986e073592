using System;
using System.Windows.Forms;
using System.Data.OleDb;
using System.Data.Odbc;
using Microsoft.Win32;

namespace PokerLogger {

	/// <summary>
	/// Dialog for the database connection settings, kept under HKEY_CURRENT_USER\Software\Poker.
	/// Load fills the fields from there. OK writes every field back, whichever database is
	/// selected, so the unused settings survive a switch. It then reconnects the parent's
	/// connection. Cancel writes nothing.
	/// </summary>
	public class ConnSettingsForm : System.Windows.Forms.Form {
		private System.Windows.Forms.RadioButton radAccess;
		private System.Windows.Forms.RadioButton radMySQL;
		private System.Windows.Forms.TextBox txtAccessPath;
		private System.Windows.Forms.GroupBox grpMySQL;
		private System.Windows.Forms.GroupBox grpAccess;
		private System.Windows.Forms.TextBox txtMySQLPassword;
		private System.Windows.Forms.TextBox txtMySQLUsername;
		private System.Windows.Forms.TextBox txtMySQLDatabase;
		private System.Windows.Forms.TextBox txtMySQLServer;
		private System.Windows.Forms.Label lblConnMySQLPassword;
		private System.Windows.Forms.Label lblConnMySQLUsername;
		private System.Windows.Forms.Label lblConnMySQLDatabase;
		private System.Windows.Forms.Label lblConnMySQLServer;
		private System.Windows.Forms.Button butTest;
		private System.Windows.Forms.Button butCancel;
		private System.Windows.Forms.Button butOK;
		private System.Windows.Forms.Label lblConnAccessFilepath;

		/// <summary>
		/// Parent form
		/// </summary>
		private MainForm frmParent;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public ConnSettingsForm(MainForm frmParent) {
			InitializeComponent();
			this.frmParent = frmParent;
			// Must stay after the assignment above, because the labels are read from
			// frmParent.LangDefinition.
			UseLanguageDefinition();
		}
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing ) {
			if( disposing ) {
				if(components != null) {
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
		private void InitializeComponent() {
			this.grpMySQL = new System.Windows.Forms.GroupBox();
			this.txtMySQLPassword = new System.Windows.Forms.TextBox();
			this.lblConnMySQLPassword = new System.Windows.Forms.Label();
			this.txtMySQLUsername = new System.Windows.Forms.TextBox();
			this.lblConnMySQLUsername = new System.Windows.Forms.Label();
			this.txtMySQLDatabase = new System.Windows.Forms.TextBox();
			this.lblConnMySQLDatabase = new System.Windows.Forms.Label();
			this.txtMySQLServer = new System.Windows.Forms.TextBox();
			this.lblConnMySQLServer = new System.Windows.Forms.Label();
			this.radMySQL = new System.Windows.Forms.RadioButton();
			this.radAccess = new System.Windows.Forms.RadioButton();
			this.grpAccess = new System.Windows.Forms.GroupBox();
			this.txtAccessPath = new System.Windows.Forms.TextBox();
			this.lblConnAccessFilepath = new System.Windows.Forms.Label();
			this.butTest = new System.Windows.Forms.Button();
			this.butCancel = new System.Windows.Forms.Button();
			this.butOK = new System.Windows.Forms.Button();
			this.grpMySQL.SuspendLayout();
			this.grpAccess.SuspendLayout();
			this.SuspendLayout();
			// 
			// grpMySQL
			// 
			this.grpMySQL.Controls.Add(this.txtMySQLPassword);
			this.grpMySQL.Controls.Add(this.lblConnMySQLPassword);
			this.grpMySQL.Controls.Add(this.txtMySQLUsername);
			this.grpMySQL.Controls.Add(this.lblConnMySQLUsername);
			this.grpMySQL.Controls.Add(this.txtMySQLDatabase);
			this.grpMySQL.Controls.Add(this.lblConnMySQLDatabase);
			this.grpMySQL.Controls.Add(this.txtMySQLServer);
			this.grpMySQL.Controls.Add(this.lblConnMySQLServer);
			this.grpMySQL.Enabled = false;
			this.grpMySQL.Location = new System.Drawing.Point(16, 24);
			this.grpMySQL.Name = "grpMySQL";
			this.grpMySQL.Size = new System.Drawing.Size(184, 136);
			this.grpMySQL.TabIndex = 11;
			this.grpMySQL.TabStop = false;
			// 
			// txtMySQLPassword
			// 
			this.txtMySQLPassword.Location = new System.Drawing.Point(88, 96);
			this.txtMySQLPassword.Name = "txtMySQLPassword";
			this.txtMySQLPassword.PasswordChar = '*';
			this.txtMySQLPassword.Size = new System.Drawing.Size(88, 20);
			this.txtMySQLPassword.TabIndex = 18;
			this.txtMySQLPassword.Text = "";
			// 
			// lblConnMySQLPassword
			// 
			this.lblConnMySQLPassword.Location = new System.Drawing.Point(8, 96);
			this.lblConnMySQLPassword.Name = "lblConnMySQLPassword";
			this.lblConnMySQLPassword.Size = new System.Drawing.Size(56, 16);
			this.lblConnMySQLPassword.TabIndex = 17;
			this.lblConnMySQLPassword.Text = "Password:";
			// 
			// txtMySQLUsername
			// 
			this.txtMySQLUsername.Location = new System.Drawing.Point(88, 72);
			this.txtMySQLUsername.Name = "txtMySQLUsername";
			this.txtMySQLUsername.Size = new System.Drawing.Size(88, 20);
			this.txtMySQLUsername.TabIndex = 16;
			this.txtMySQLUsername.Text = "";
			// 
			// lblConnMySQLUsername
			// 
			this.lblConnMySQLUsername.Location = new System.Drawing.Point(8, 72);
			this.lblConnMySQLUsername.Name = "lblConnMySQLUsername";
			this.lblConnMySQLUsername.Size = new System.Drawing.Size(88, 16);
			this.lblConnMySQLUsername.TabIndex = 15;
			this.lblConnMySQLUsername.Text = "Username:";
			// 
			// txtMySQLDatabase
			// 
			this.txtMySQLDatabase.Location = new System.Drawing.Point(88, 48);
			this.txtMySQLDatabase.Name = "txtMySQLDatabase";
			this.txtMySQLDatabase.Size = new System.Drawing.Size(88, 20);
			this.txtMySQLDatabase.TabIndex = 14;
			this.txtMySQLDatabase.Text = "";
			// 
			// lblConnMySQLDatabase
			// 
			this.lblConnMySQLDatabase.Location = new System.Drawing.Point(8, 48);
			this.lblConnMySQLDatabase.Name = "lblConnMySQLDatabase";
			this.lblConnMySQLDatabase.Size = new System.Drawing.Size(56, 16);
			this.lblConnMySQLDatabase.TabIndex = 13;
			this.lblConnMySQLDatabase.Text = "Database:";
			// 
			// txtMySQLServer
			// 
			this.txtMySQLServer.Location = new System.Drawing.Point(88, 24);
			this.txtMySQLServer.Name = "txtMySQLServer";
			this.txtMySQLServer.Size = new System.Drawing.Size(88, 20);
			this.txtMySQLServer.TabIndex = 12;
			this.txtMySQLServer.Text = "";
			// 
			// lblConnMySQLServer
			// 
			this.lblConnMySQLServer.Location = new System.Drawing.Point(8, 24);
			this.lblConnMySQLServer.Name = "lblConnMySQLServer";
			this.lblConnMySQLServer.Size = new System.Drawing.Size(40, 16);
			this.lblConnMySQLServer.TabIndex = 11;
			this.lblConnMySQLServer.Text = "Server:";
			// 
			// radMySQL
			// 
			this.radMySQL.Location = new System.Drawing.Point(40, 16);
			this.radMySQL.Name = "radMySQL";
			this.radMySQL.TabIndex = 12;
			this.radMySQL.Text = "MySQL";
			this.radMySQL.Size = new System.Drawing.Size(56, 24);
			this.radMySQL.CheckedChanged += new System.EventHandler(this.radMySQL_CheckedChanged);
			// 
			// radAccess
			// 
			this.radAccess.Location = new System.Drawing.Point(240, 16);
			this.radAccess.Name = "radAccess";
			this.radAccess.TabIndex = 13;
			this.radAccess.Text = "Microsoft Access";
			this.radAccess.Size = new System.Drawing.Size(112, 24);
			this.radAccess.CheckedChanged += new System.EventHandler(this.radAccess_CheckedChanged);
			// 
			// grpAccess
			// 
			this.grpAccess.Controls.Add(this.txtAccessPath);
			this.grpAccess.Controls.Add(this.lblConnAccessFilepath);
			this.grpAccess.Enabled = false;
			this.grpAccess.Location = new System.Drawing.Point(216, 24);
			this.grpAccess.Name = "grpAccess";
			this.grpAccess.Size = new System.Drawing.Size(160, 136);
			this.grpAccess.TabIndex = 14;
			this.grpAccess.TabStop = false;
			// 
			// txtAccessPath
			// 
			this.txtAccessPath.Location = new System.Drawing.Point(64, 24);
			this.txtAccessPath.Name = "txtAccessPath";
			this.txtAccessPath.Size = new System.Drawing.Size(88, 20);
			this.txtAccessPath.TabIndex = 2;
			this.txtAccessPath.Text = "";
			// 
			// lblConnAccessFilepath
			// 
			this.lblConnAccessFilepath.Location = new System.Drawing.Point(8, 24);
			this.lblConnAccessFilepath.Name = "lblConnAccessFilepath";
			this.lblConnAccessFilepath.Size = new System.Drawing.Size(56, 16);
			this.lblConnAccessFilepath.TabIndex = 0;
			this.lblConnAccessFilepath.Text = "Filepath:";
			// 
			// butTest
			// 
			this.butTest.Location = new System.Drawing.Point(304, 168);
			this.butTest.Name = "butTest";
			this.butTest.Size = new System.Drawing.Size(64, 24);
			this.butTest.TabIndex = 24;
			this.butTest.Text = "Test";
			this.butTest.Click += new System.EventHandler(this.butTest_Click);
			// 
			// butCancel
			// 
			this.butCancel.Location = new System.Drawing.Point(232, 200);
			this.butCancel.Name = "butCancel";
			this.butCancel.Size = new System.Drawing.Size(64, 24);
			this.butCancel.TabIndex = 23;
			this.butCancel.Text = "Cancel";
			this.butCancel.Click += new System.EventHandler(this.butCancel_Click);
			// 
			// butOK
			// 
			this.butOK.Location = new System.Drawing.Point(304, 200);
			this.butOK.Name = "butOK";
			this.butOK.Size = new System.Drawing.Size(64, 24);
			this.butOK.TabIndex = 22;
			this.butOK.Text = "OK";
			this.butOK.Click += new System.EventHandler(this.butOK_Click);
			// 
			// ConnSettingsForm
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(386, 232);
			this.Controls.Add(this.radMySQL);
			this.Controls.Add(this.butTest);
			this.Controls.Add(this.butCancel);
			this.Controls.Add(this.butOK);
			this.Controls.Add(this.radAccess);
			this.Controls.Add(this.grpAccess);
			this.Controls.Add(this.grpMySQL);
			this.Font = new System.Drawing.Font("Trebuchet MS", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "ConnSettingsForm";
			this.Text = "Connection";
			this.Load += new System.EventHandler(this.ConnSettingsForm_Load);
			this.grpMySQL.ResumeLayout(false);
			this.grpAccess.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion
		/// <summary>
		/// Setup language definition.
		/// </summary>
		private void UseLanguageDefinition() {
			// Only the field labels get a trailing colon; button texts and the title are used as
			// stored. The title reuses the menu key miConnection.
			lblConnAccessFilepath.Text = frmParent.LangDefinition.GetValue("lblConnAccessFilepath") + ":";
			lblConnMySQLDatabase.Text  = frmParent.LangDefinition.GetValue("lblConnMySQLDatabase") + ":";
			lblConnMySQLPassword.Text  = frmParent.LangDefinition.GetValue("lblConnMySQLPassword") + ":";
			lblConnMySQLServer.Text    = frmParent.LangDefinition.GetValue("lblConnMySQLServer") + ":";
			lblConnMySQLUsername.Text  = frmParent.LangDefinition.GetValue("lblConnMySQLUsername") + ":";
			butCancel.Text             = frmParent.LangDefinition.GetValue("butCancel");
			butOK.Text                 = frmParent.LangDefinition.GetValue("butOK");
			butTest.Text               = frmParent.LangDefinition.GetValue("butTest");
			this.Text					 = frmParent.LangDefinition.GetValue("miConnection");
		}
		// Form is being shown.
		private void ConnSettingsForm_Load(object sender, System.EventArgs e) {
			// Gets settings.
			RegistryKey rk = Registry.CurrentUser;
			// Opens the Software subkey of HKEY_CURRENT_USER.
			rk = rk.OpenSubKey("Software", true);
			// Opens/creates a subkey of Software.
			rk = rk.CreateSubKey("Poker");
			// Gets the key-value for the 'MySQL-Server' key.
			Object keyData = rk.GetValue("MySQL-Server");
			// Check if value was retrieved.
			if (keyData != null) {
				// Show server name in the textbox control.
				txtMySQLServer.Text = keyData.ToString();
			}
			// Gets the key-value for the 'MySQL-Password' key.
			keyData = rk.GetValue("MySQL-Password");
			// Check if value was retrieved.
			if (keyData != null) {
				// Gets bytes from retrieved value.
				Byte[] encodedBytes = Convert.FromBase64String(keyData.ToString());
				// Shows plain password from the encoded bytes.
				txtMySQLPassword.Text = System.Text.Encoding.UTF7.GetString(encodedBytes);
			}
			// Gets the key-value for the 'MySQL-Username' key.
			keyData = rk.GetValue("MySQL-Username");
			// Check if value was retrieved.
			if (keyData != null) {
				// Show username in the textbox control.
				txtMySQLUsername.Text = keyData.ToString();
			}
			// Gets the key-value for the 'MySQL-Database' key.
			keyData = rk.GetValue("MySQL-Database");
			// Check if value was retrieved.
			if (keyData != null) {
				// Show database in the textbox control.
				txtMySQLDatabase.Text = keyData.ToString();
			}
			// Gets the key-value for the 'MSAccess-Database' key.
			keyData = rk.GetValue("MSAccess-Database");
			// Check if value was retrieved.
			if (keyData != null) {
				// Show Access path in the textbox control.
				txtAccessPath.Text = keyData.ToString();
			}
			// Gets the key-value for the 'DBInterface' key.
			keyData = rk.GetValue("DBInterface");
			// Check if value was retrieved.
			if (keyData != null) {
				// The comparison is exact and case-sensitive. A missing key or any other value
				// leaves both radio buttons unchecked and both groups disabled, as the designer
				// set them. Then Test does nothing and OK leaves DBInterface as it was.
				if (keyData.ToString().CompareTo("MySQL") == 0) {
					// Enable MySQL settings.
					radMySQL.Checked = true;
					// Setting Checked above already runs radMySQL_CheckedChanged with the same
					// effect. These lines state the final enabled state directly.
					grpMySQL.Enabled = true;
					grpAccess.Enabled = false;
				}
				else if (keyData.ToString().CompareTo("MSAccess") == 0) {
					// Enable Access settings.
					radAccess.Checked = true;
					grpAccess.Enabled = true;
					grpMySQL.Enabled = false;
				}
			}

		}
		// OK is clicked.
		private void butOK_Click(object sender, System.EventArgs e) {
			// Gets settings.
			RegistryKey rk = Registry.CurrentUser;
			// Opens the Software subkey of HKEY_CURRENT_USER.
			rk = rk.OpenSubKey("Software", true);
			// Opens/creates a subkey of Software.
			rk = rk.CreateSubKey("Poker");
			// Sets server name.
			rk.SetValue("MySQL-Server", txtMySQLServer.Text);
			
			// Encode password.
			// Represent password string.   
			Byte[] password = System.Text.Encoding.UTF7.GetBytes(txtMySQLPassword.Text);
			// Convert password to Base64 encoding. Eases transition to non-ASCII. 
			String encodedPassword =  Convert.ToBase64String(password);
			// Sets password.
			rk.SetValue("MySQL-Password", encodedPassword);
			
			// Sets username.
			rk.SetValue("MySQL-Username", txtMySQLUsername.Text);
			// Sets database.
			rk.SetValue("MySQL-Database", txtMySQLDatabase.Text);
			// Sets MySQL as interface if radio button is checked.
			if (radMySQL.Checked == true) {
				// Sets MySQL as interface.
				rk.SetValue("DBInterface", "MySQL");
				// Let parent form know that we have to change database interface.
				frmParent.setDB("MySQL");
				// Sets MySQL interface settings.
				frmParent.getdbConnection().setConnServer(txtMySQLServer.Text);
				// The registry holds the password as Base64 of its UTF-7 bytes, and Load reverses
				// exactly that. Changing the encoding on one side makes saved passwords unreadable
				// on the other. The connection itself gets the plain text.
				frmParent.getdbConnection().setConnPassword(txtMySQLPassword.Text);
				frmParent.getdbConnection().setConnUsername(txtMySQLUsername.Text);
				// setConnDatabase takes the MySQL database name here and the Access file path in
				// the Access branch below. Only the branch for the checked button runs.
				frmParent.getdbConnection().setConnDatabase(txtMySQLDatabase.Text);
			}
			// Sets Access path.
			rk.SetValue("MSAccess-Database", txtAccessPath.Text);
			// Sets Access as interface if radio button is checked.
			if (radAccess.Checked == true) {
				// Sets Access as interface.
				rk.SetValue("DBInterface", "MSAccess");
				// Let parent form know that we have to change database interface.
				frmParent.setDB("MSAccess");
				// Set Access database file.
				frmParent.getdbConnection().setConnDatabase(txtAccessPath.Text);
			}
			
			// Disconnect from database.
			frmParent.getdbConnection().disconnect();
			// Reconnect to database.
			frmParent.getdbConnection().connect();
			// Update data.
			frmParent.getdbConnection().update(frmParent.getdbConnection());
			// Close form.
			this.Close();
		}
		// Cancel is clicked.
		private void butCancel_Click(object sender, System.EventArgs e) {
			// Close without commiting changes.
			this.Close();
		}
		// Check connection data.
		private void butTest_Click(object sender, System.EventArgs e) {
			// Tests the values in the text boxes as typed; nothing is saved. With neither button
			// checked, the click does nothing.
			if (radMySQL.Checked) {
				// MySQL ODBC connection.
				string connectionString = "DRIVER={MySQL ODBC 3.51 Driver};SERVER=" + txtMySQLServer.Text + ";DATABASE=" + txtMySQLDatabase.Text + ";UID=" + txtMySQLUsername.Text + ";PASSWORD=" + txtMySQLPassword.Text + ";OPTION=3";
				// Try to open database.
				try {	
					// Setting up connection.			
					OdbcConnection db = new OdbcConnection(connectionString);
					// Open connection.
					db.Open();
					db.Close();
				}
				catch (Exception exc) {
					// Connection failed.
					if (exc.Message.IndexOf("Access denied") != -1) {
						// Database was found.
						if (exc.Message.IndexOf("to database") != -1) {
							// Access denied to database.
							MessageBox.Show(frmParent.LangDefinition.GetValue("msgErrDBAccessDenied") + " " + txtMySQLUsername.Text + ".", frmParent.LangDefinition.GetValue("miConnection"), MessageBoxButtons.OK,MessageBoxIcon.Error);
							// Each failure branch returns, so the success message after the catch
							// shows only when Open did not throw.
							return;
						}
						else {
							// Username/Password incorrect.
							MessageBox.Show(frmParent.LangDefinition.GetValue("msgErrDBUsernamePassword"), frmParent.LangDefinition.GetValue("miConnection"), MessageBoxButtons.OK, MessageBoxIcon.Error);
							return;
						}
					}
					else if (exc.Message.IndexOf("Unknown MySQL server host") != -1) {
						// Server name incorrect.
						MessageBox.Show(frmParent.LangDefinition.GetValue("msgErrDBConnectServer") + " " + txtMySQLServer.Text + ".", frmParent.LangDefinition.GetValue("miConnection"), MessageBoxButtons.OK, MessageBoxIcon.Error);
						// Errors are told apart only by English substrings of the driver's
						// message. An "Access denied" message that mentions "to database" is
						// reported as missing rights to the database; any other is reported as a
						// wrong username or password. A reworded or localized message falls
						// through to the unknown-error branch.
						return;
					}
					else {
						// Unknown error.
						MessageBox.Show(frmParent.LangDefinition.GetValue("msgErrUnknown") + ":\r\n" + exc.Message, frmParent.LangDefinition.GetValue("miConnection"), MessageBoxButtons.OK, MessageBoxIcon.Error);
						// Unmatched errors show the driver's own message after the localized
						// prefix.
						return;
					}
				}
				// Everything OK.
				MessageBox.Show(frmParent.LangDefinition.GetValue("msgDBOK"), frmParent.LangDefinition.GetValue("miConnection"), MessageBoxButtons.OK, MessageBoxIcon.Information);
			}
			else if (radAccess.Checked) {
				// MSAccess OLE DB connection.
				string connectionString = "Provider=Microsoft.Jet.OLEDB.4.0;data source=" + txtAccessPath.Text + ";";
				// Try to open/close database.
				try {
					// Setting up connection.			
					OleDbConnection db = new OleDbConnection(connectionString);
					// Open connection.
					db.Open();
					// The success message sits inside the try, so it appears only if both Open and
					// Close succeed. A failure in either goes to msgError.
					db.Close();
					// Everything OK.
					MessageBox.Show(frmParent.LangDefinition.GetValue("msgDBOK"), frmParent.LangDefinition.GetValue("miConnection"), MessageBoxButtons.OK, MessageBoxIcon.Information);
				}
				catch (Exception exc) {
					// Unknown error.
					MessageBox.Show(frmParent.LangDefinition.GetValue("msgError") + ": " + exc.Message, frmParent.LangDefinition.GetValue("miConnection"), MessageBoxButtons.OK, MessageBoxIcon.Error);
				}
			}
		}
		// Enables Access settings and disables MySQL settings when Access is checked.
		private void radAccess_CheckedChanged(object sender, System.EventArgs e) {
			// Enable the different settings for different database implementations.
			grpMySQL.Enabled = false;
			// This runs when the button is checked and also when it is unchecked, and it ignores
			// Checked. The handler that runs last decides which group stays enabled.
			grpAccess.Enabled = true;
		}
		// Enables MySQL settings and disables Access settings when MySQL is checked.
		private void radMySQL_CheckedChanged(object sender, System.EventArgs e) {
			// Enable the different settings for different database implementations.
			grpAccess.Enabled = false;
			grpMySQL.Enabled = true;
		}
	}
}
