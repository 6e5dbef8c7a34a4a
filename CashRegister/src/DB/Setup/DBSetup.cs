/*
 * Prepares the local database. It builds the connection string, creates the file in the data
 * folder if needed, then runs schema conversion.
 */
using System;
using System.Data.SQLite;
using System.IO;

namespace CashRegister.DB.Setup
{
    internal class DBSetup
    {
        public static void Setup()
        {
            // The connection string is set before the file is created and converted. The data
            // folder must already exist, which the start-up sequence ensures before calling this.
            CreateDBConnect();
            CreateDB();

            Convert.DBConvert.Convert();
        }

        public static void Shutdown()
        {
            try
            {
                // Closes pooled connections so the database file is released. Any failure is
                // ignored.
                SQLiteConnection.ClearAllPools();
            }
            catch { }
        }

        private static string GetDbFile()
        {
            return Path.Combine(Core.Cfg.App.DataPath, "cr.db");
        }


        private static void CreateDBConnect()
        {
            DBConnect.ConnectionString = new SQLiteConnectionStringBuilder { Pooling = true, DataSource = GetDbFile(), }.ConnectionString;
        }

        private static void CreateDB()
        {
            var file = GetDbFile();

            if (!File.Exists(file)) SQLiteConnection.CreateFile(file);
        }
    }
}
