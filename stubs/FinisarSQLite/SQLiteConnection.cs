// Stand-in for the Finisar.SQLite ADO.NET provider (not served by any package registry), as far as the
// installer updates (ScoInstaller.UpdatesManager) use it: a connection that opens an SQLite file and creates commands. It hands
// on to Mono.Data.Sqlite, which ships with Mono and reads the Finisar connection string as it is.
using System;
using Mono.Data.Sqlite;

namespace Finisar.SQLite
{
    public class SQLiteConnection : IDisposable
    {
        private readonly SqliteConnection connection;

        public SQLiteConnection(string connectionString)
        {
            connection = new SqliteConnection(connectionString);
        }

        public void Open() { connection.Open(); }

        public SqliteCommand CreateCommand() { return connection.CreateCommand(); }

        public void Close() { connection.Close(); }

        public void Dispose() { connection.Dispose(); }
    }
}
