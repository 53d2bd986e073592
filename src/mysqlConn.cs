using System;
using System.Data;
using System.Data.Odbc;

namespace PokerLogger {
	/// <summary>
	/// Connection to a MySQL server through its ODBC driver.
	/// </summary>
	public class mysqlConn : dbConn {

		/**
		 * Method createConnection:
		 *   Makes the ODBC connection from server, database, username and password.
		 * 
		 * Parameters:
		 *   none.
		 * 
		 * Return Value:
		 *  The connection, not yet opened.
		 */
		protected override IDbConnection createConnection() {
			return new OdbcConnection("DRIVER={MySQL ODBC 3.51 Driver};SERVER=" + getConnServer() + ";DATABASE=" + getConnDatabase() + ";UID=" + getConnUsername() + ";PASSWORD=" + getConnPassword() + ";OPTION=3");
		}
	}
}
