/*
 * Keeps one process-wide connection string in a static field and opens SQLite connections from it.
 */
using System.Data.SQLite;

namespace CashRegister.DB
{
    class DBConnect
    {
        private static string _conStr;
        public static string ConnectionString
        {
            get
            {
                return _conStr;
            }
            set
            {
                _conStr = value;
            }
        }

        /// <summary>
        /// ConnectionString must be set before the first call. The returned connection is already
        /// open, and the caller owns it and must dispose it.
        /// </summary>
        public static SQLiteConnection Open()
        {
            var con = new SQLiteConnection(ConnectionString);
            con.Open();
            return con;
        }
    }
}
