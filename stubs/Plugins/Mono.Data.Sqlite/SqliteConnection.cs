// Stand-in for Mono.Data.Sqlite.SqliteConnection: Microsoft.Data.Sqlite's connection plus Mono's CreateFile and its implicit transaction joining.
using System.IO;

namespace Mono.Data.Sqlite
{
    public class SqliteConnection : Microsoft.Data.Sqlite.SqliteConnection
    {
        // Mono's commands run inside the connection's open transaction without being told; Microsoft's must name it.
        internal SqliteTransaction pending;

        public SqliteConnection(string connectionString) : base(connectionString)
        {
        }

        // An empty file is an empty SQLite database; an existing file is replaced.
        public static void CreateFile(string databaseFileName)
        {
            File.WriteAllBytes(databaseFileName, new byte[0]);
        }

        public new SqliteTransaction BeginTransaction()
        {
            pending = new SqliteTransaction(base.BeginTransaction());
            return pending;
        }
    }
}
