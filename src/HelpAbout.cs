using System;
using System.Windows.Forms;

namespace PokerLogger {
	/// <summary>
	/// Shows the program's name and version.
	/// </summary>
	public class HelpAbout : System.Windows.Forms.Form {
		private System.Windows.Forms.Label lblAppName;
		private System.Windows.Forms.Button butClose;

		/// <summary>
		/// Parent form
		/// </summary>
		private MainForm frmParent;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public HelpAbout(MainForm frmParent) {
			InitializeComponent();
			this.frmParent = frmParent;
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
			this.lblAppName = new System.Windows.Forms.Label();
			this.butClose = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// lblAppName
			// 
			this.lblAppName.Location = new System.Drawing.Point(16, 16);
			this.lblAppName.Name = "lblAppName";
			this.lblAppName.Size = new System.Drawing.Size(216, 40);
			this.lblAppName.TabIndex = 0;
			this.lblAppName.Text = "Poker Logger " + Application.ProductVersion;
			// 
			// butClose
			// 
			this.butClose.Location = new System.Drawing.Point(168, 64);
			this.butClose.Name = "butClose";
			this.butClose.Size = new System.Drawing.Size(64, 24);
			this.butClose.TabIndex = 1;
			this.butClose.Text = "Close";
			this.butClose.Click += new System.EventHandler(this.butClose_Click);
			// 
			// HelpAbout
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(248, 96);
			this.Controls.Add(this.lblAppName);
			this.Controls.Add(this.butClose);
			this.Font = new System.Drawing.Font("Trebuchet MS", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "HelpAbout";
			this.Text = "About";
			this.ResumeLayout(false);

		}
		#endregion
		/// <summary>
		/// Setup language definition.
		/// </summary>
		private void UseLanguageDefinition() {
			butClose.Text = frmParent.LangDefinition.GetValue("butClose");
			this.Text = frmParent.LangDefinition.GetValue("miAbout");
		}
		// Close is clicked.
		private void butClose_Click(object sender, System.EventArgs e) {
			this.Close();
		}
	}
}
