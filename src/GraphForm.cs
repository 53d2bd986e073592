using System;
using System.Drawing;
using System.Windows.Forms;
using System.Data;
using ZedGraph;

namespace PokerLogger {
	/// <summary>
	/// Shows the running win/loss total over game dates as a zoomable, pannable line chart.
	/// </summary>
	public class GraphForm : System.Windows.Forms.Form {
		private ZedGraph.ZedGraphControl z1;

		/// <summary>
		/// Parent form
		/// </summary>
		private MainForm frmParent;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public GraphForm(MainForm frmParent) {
			InitializeComponent();
			this.frmParent = frmParent;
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
			this.z1 = new ZedGraph.ZedGraphControl();
			this.SuspendLayout();
			// 
			// z1
			// 
			this.z1.IsEnableHPan = true;
			this.z1.IsEnableVPan = true;
			this.z1.IsEnableZoom = true;
			this.z1.IsScrollY2 = false;
			this.z1.IsShowContextMenu = true;
			this.z1.IsShowHScrollBar = false;
			this.z1.IsShowPointValues = false;
			this.z1.IsShowVScrollBar = false;
			this.z1.IsZoomOnMouseCenter = false;
			this.z1.Location = new System.Drawing.Point(8, 8);
			this.z1.Name = "z1";
			this.z1.PanButtons = System.Windows.Forms.MouseButtons.Left;
			this.z1.PanButtons2 = System.Windows.Forms.MouseButtons.Middle;
			this.z1.PanModifierKeys = System.Windows.Forms.Keys.Control;
			this.z1.PanModifierKeys2 = System.Windows.Forms.Keys.None;
			this.z1.PointDateFormat = "g";
			this.z1.PointValueFormat = "G";
			this.z1.ScrollMaxX = 0;
			this.z1.ScrollMaxY = 0;
			this.z1.ScrollMaxY2 = 0;
			this.z1.ScrollMinX = 0;
			this.z1.ScrollMinY = 0;
			this.z1.ScrollMinY2 = 0;
			this.z1.Size = new System.Drawing.Size(520, 296);
			this.z1.TabIndex = 0;
			this.z1.ZoomButtons = System.Windows.Forms.MouseButtons.Left;
			this.z1.ZoomButtons2 = System.Windows.Forms.MouseButtons.None;
			this.z1.ZoomModifierKeys = System.Windows.Forms.Keys.None;
			this.z1.ZoomModifierKeys2 = System.Windows.Forms.Keys.None;
			this.z1.ZoomStepFraction = 0.1;
			// 
			// GraphForm
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(536, 318);
			this.Controls.Add(this.z1);
			this.Name = "GraphForm";
			this.Text = "Diagram";
			this.Resize += new System.EventHandler(this.GraphForm_Resize);
			this.Load += new System.EventHandler(this.GraphForm_Load);
			this.ResumeLayout(false);

		}
		#endregion
		/// <summary>
		/// Resize z1 (ZedGraph object) on resize of form.
		/// </summary>
		private void GraphForm_Resize(object sender, System.EventArgs e) {
			// Get a reference to the sender and cast it back to a Control
			Control ctrl = (Control)sender;
			// Changes the width and height of the z1.
			z1.Width = ctrl.Size.Width - 25;
			// The sender is this form, and its outer Size includes the borders. The chart is kept
			// 25 px narrower and 50 px shorter, so a 552×357 form gives a 527×307 chart.
			z1.Height = ctrl.Size.Height - 50;
		}
		/// <summary>
		/// Draws curves when form is constructed.
		/// </summary>
		private void GraphForm_Load(object sender, System.EventArgs e) {
			// Sets the title of the form.
			this.Text = frmParent.LangDefinition.GetValue("miDiagram");
			// Creates an SQL that collects all games.
			string strSQLString = "SELECT sum(chipvalue), sum(endvalue), datestamp FROM gametrans GROUP BY datestamp;";
            // Checks if connection is alive, else reconnect.
            if (!(frmParent.getdbConnection().isConnected())) {
                // The select below runs on this connection, so it is opened first if it reports as
                // not connected.
                frmParent.getdbConnection().connect();
            }
			// Creates the query.
			IDataReader dr = frmParent.getdbConnection().executeSelectQuery(strSQLString);
			// Init a point list.
			PointPairList points = new PointPairList();
			// Init base value for chipcount.
			double baseValue = 0;
			// Iterator for starting value.
			Boolean first = true;
			// Iterates through all rows.
			while (dr.Read()) {
				// Gets the first column (chipvalue).
				double chipVal = dr.GetDouble(0);
				// Gets the second column (endvalue).
				double endVal = dr.GetDouble(1);
				// Gets the third column (datestamp).
				DateTime dat = dr.GetDateTime(2);
				// Calculates y value.
				double yVal = baseValue + (endVal - chipVal);
				// Calculates x value.
				double xVal = new XDate( dat );
				// Creates a value 6 hours before the earliest.
				if ( first == true ) points.Add( new XDate( dat.Subtract(new TimeSpan(0,6,0,0,0) ) ), 0 );
				// No longer on first row. Not the first time we made calculations.
				first = false;
				// Add the point to the list.
				points.Add( xVal, yVal );
				// Saves last nfo.
				baseValue = yVal;
			}
			// Closes the datastream.
			dr.Close();
			// Set the fill style of the x- and yaxis.
			z1.GraphPane.Chart.Fill = new Fill( Color.White, Color.LightGoldenrodYellow, 45.0f);
			// Sets titles.
			z1.GraphPane.Title.Text = frmParent.LangDefinition.GetValue("miFormCurve");
			// Y values are a running total of sum(endvalue) − sum(chipvalue) per datestamp, taken
			// in the order the reader returns the rows. A zero point six hours before the first
			// date starts the line. For example, (chip 100, end 150) then (200, 120) gives the
			// points 0, +50, −30. With no rows the curve has no points. This title is a fixed
			// string, not a language key.
			z1.GraphPane.YAxis.Title.Text = "+/-";
			// X values are ZedGraph XDate numbers, so the Date axis type set below is what makes
			// them display as dates.
			z1.GraphPane.XAxis.Title.Text = frmParent.LangDefinition.GetValue("lblGameDate");
			// Use date on x-axis.
			z1.GraphPane.XAxis.Type = AxisType.Date;
			// Creates the list on the graph.
			LineItem myCurve = z1.GraphPane.AddCurve("", points, Color.FromArgb(200, 55, 135), SymbolType.Default);
			// Sets line width between the dots.
			myCurve.Line.Width = 1.6F;
			//Sets grid x.
			z1.GraphPane.XAxis.MajorGrid.IsVisible = true;
			//Sets grid y.
			z1.GraphPane.YAxis.MajorGrid.IsVisible = true;
			// Updates the y-axis autoscaling on the graph.
			z1.AxisChange();
			// Updates the graph.
			z1.Invalidate();
		}
		
	}
}
