using System;
using System.Data;
using System.Data.OleDb;

namespace PokerLogger {
	/// <summary>
	/// Connection to an MS Access database file through OLE DB.
	/// </summary>
	public class accessConn : dbConn {

		/**
		 * Method createConnection:
		 *   Makes the OLE DB connection to the database file, with its password when one is set.
		 * 
		 * Parameters:
		 *   none.
		 * 
		 * Return Value:
		 *  The connection, not yet opened.
		 */
		protected override IDbConnection createConnection() {
			string connectionString = "Provider=Microsoft.Jet.OLEDB.4.0;data source=" + getConnDatabase() + ";";
			if(getConnPassword() != "")
				connectionString += "Jet OLEDB:Database Password=" + getConnPassword() + ";";
			return new OleDbConnection(connectionString);
		}
	}
}
