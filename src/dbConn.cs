using System;
using System.Data;
using System.Windows.Forms;

namespace PokerLogger {
	/// <summary>
	/// The database connection of the main window: keeps the connection settings, opens and
	/// closes the connection, runs queries and refreshes the main window from the database.
	/// The subclasses only make the connection object.
	/// </summary>
	public abstract class dbConn {
		// Idle time before the connection is closed, 120000 = 2 minutes.
		private const int TIMEOUT = 120000;

		private string dbInterface = "";
		private string connServer = "";
		private string connPassword = "";
		private string connUsername = "";
		private string connDatabase = "";
		private MainForm frm;
		private IDbConnection dbConnection;

		/**
		 * Method createConnection:
		 *   Makes the connection object from the settings.
		 * 
		 * Parameters:
		 *   none.
		 * 
		 * Return Value:
		 *  The connection, not yet opened.
		 */
		protected abstract IDbConnection createConnection();

		public void setDBInterface(string dbInterface) {
			this.dbInterface = dbInterface;
		}

		public void setFrm(MainForm frm) {
			this.frm = frm;
		}

		public void setConnServer(string server) {
			connServer = server;
		}

		public void setConnPassword(string password) {
			connPassword = password;
		}

		public void setConnUsername(string username) {
			connUsername = username;
		}

		public void setConnDatabase(string database) {
			connDatabase = database;
		}

		public string getConnServer() {
			return connServer;
		}

		public string getConnPassword() {
			return connPassword;
		}

		public string getConnUsername() {
			return connUsername;
		}

		public string getConnDatabase() {
			return connDatabase;
		}

		public IDbConnection getDbConn() {
			return dbConnection;
		}

		public bool isConnected() {
			return dbConnection != null && dbConnection.State == ConnectionState.Open;
		}

		/**
		 * Method connect:
		 *   Opens the connection and shows it in the main window. A failure is shown as a message,
		 *   and the buttons that need the database are disabled.
		 * 
		 * Parameters:
		 *   none.
		 * 
		 * Return Value:
		 *  void.
		 */
		public void connect() {
			try {
				dbConnection = createConnection();
				dbConnection.Open();
			} catch(Exception exc) {
				MessageBox.Show(frm.LangDefinition.GetValue("msgError") + ": " + exc.Message, "Poker Logger", MessageBoxButtons.OK, MessageBoxIcon.Error);
				frm.disableButtons();
				return;
			}
			frm.sbConnection.Text = frm.LangDefinition.GetValue("sbarConnected");
			frm.miConnect.Text = frm.LangDefinition.GetValue("miDisconnect");
			frm.enableButtons();
			frm.setStartTimTimeout(TIMEOUT);
		}

		/**
		 * Method disconnect:
		 *   Closes the connection and stops the idle timeout.
		 * 
		 * Parameters:
		 *   none.
		 * 
		 * Return Value:
		 *  void.
		 */
		public void disconnect() {
			if(dbConnection != null)
				dbConnection.Close();
			frm.stopTimTimeout();
			frm.sbConnection.Text = frm.LangDefinition.GetValue("sbarDisconnected");
			frm.miConnect.Text = frm.LangDefinition.GetValue("miConnect");
		}

		/**
		 * Method createCommand:
		 *   Opens the connection when it is closed, restarts the idle timeout and makes a command.
		 * 
		 * Parameters:
		 *   sql - The SQL of the command.
		 * 
		 * Return Value:
		 *  The command.
		 */
		private IDbCommand createCommand(string sql) {
			if(!isConnected())
				connect();
			frm.stopTimTimeout();
			frm.setStartTimTimeout(TIMEOUT);
			IDbCommand command = dbConnection.CreateCommand();
			command.CommandText = sql;
			return command;
		}

		/**
		 * Method executeSelectQuery:
		 *   Runs a query that returns rows.
		 * 
		 * Parameters:
		 *   sql - The query.
		 * 
		 * Return Value:
		 *  A reader over the rows.
		 */
		public IDataReader executeSelectQuery(string sql) {
			return createCommand(sql).ExecuteReader();
		}

		/**
		 * Method executeQuery:
		 *   Runs a statement that changes rows.
		 * 
		 * Parameters:
		 *   sql - The statement.
		 * 
		 * Return Value:
		 *  The number of rows affected.
		 */
		public int executeQuery(string sql) {
			return createCommand(sql).ExecuteNonQuery();
		}

		/**
		 * Method update:
		 *   Fills the client lists and the statistics of the main window from the database.
		 * 
		 * Parameters:
		 *   db - Connection to read through.
		 * 
		 * Return Value:
		 *  void.
		 */
		public void update(dbConn db) {
			if(!db.isConnected())
				return;

			frm.cmbBankClient.Items.Clear();
			frm.cmbGameClient.Items.Clear();
			IDataReader idr = db.executeSelectQuery("SELECT cid, name FROM clients ORDER BY cid ASC");
			while(idr.Read()) {
				// The submit handlers read the client id in front of the ':'.
				string client = idr.GetInt32(0) + ": " + idr.GetString(1);
				frm.cmbBankClient.Items.Add(client);
				frm.cmbGameClient.Items.Add(client);
			}
			idr.Close();

			double profit = selectSum(db, "SELECT SUM(endvalue - chipvalue) FROM gametrans");
			// Type is the index of cmbBankType: 0 is a deposit, 1 a withdrawal.
			double deposit = selectSum(db, "SELECT SUM(transvalue) FROM banktrans WHERE type = 0");
			double withdraw = selectSum(db, "SELECT SUM(transvalue) FROM banktrans WHERE type = 1");

			double minutesplayed = 0;
			idr = db.executeSelectQuery("SELECT timestart, timestop FROM gametrans");
			while(idr.Read()) {
				double minutes = getMinutes(idr.GetValue(1)) - getMinutes(idr.GetValue(0));
				// A stop before the start means the session went past midnight.
				if(minutes < 0)
					minutes += 24*60;
				minutesplayed += minutes;
			}
			idr.Close();

			frm.setStatistics(profit, deposit - withdraw + profit, deposit, withdraw, minutesplayed);
		}

		/**
		 * Method selectSum:
		 *   Reads the single sum a query returns.
		 * 
		 * Parameters:
		 *   db  - Connection to read through.
		 *   sql - Query of one SUM.
		 * 
		 * Return Value:
		 *  The sum, 0 when there are no rows.
		 */
		private static double selectSum(dbConn db, string sql) {
			double sum = 0;
			IDataReader idr = db.executeSelectQuery(sql);
			if(idr.Read() && !idr.IsDBNull(0))
				sum = Convert.ToDouble(idr.GetValue(0));
			idr.Close();
			return sum;
		}

		/**
		 * Method getMinutes:
		 *   Minutes since midnight of a time column, which MySQL gives as a TimeSpan and Access as
		 *   a DateTime.
		 * 
		 * Parameters:
		 *   time - Value of the column.
		 * 
		 * Return Value:
		 *  The minutes.
		 */
		private static double getMinutes(object time) {
			if(time is DateTime)
				return ((DateTime)time).TimeOfDay.TotalMinutes;
			return ((TimeSpan)time).TotalMinutes;
		}
	}
}
