// Stand-in for Mono.Data.Sqlite.SqliteCommand: Microsoft.Data.Sqlite's command, built from a connection, joining its open transaction.
namespace Mono.Data.Sqlite
{
    public class SqliteCommand : Microsoft.Data.Sqlite.SqliteCommand
    {
        public SqliteCommand(SqliteConnection connection) : base(null, connection)
        {
        }

        public new SqliteDataReader ExecuteReader()
        {
            JoinTransaction();
            return new SqliteDataReader(base.ExecuteReader());
        }

        public override int ExecuteNonQuery()
        {
            JoinTransaction();
            return base.ExecuteNonQuery();
        }

        void JoinTransaction()
        {
            SqliteConnection c = Connection as SqliteConnection;
            // Microsoft.Data.Sqlite throws when the connection has an open transaction that the
            // command does not carry; this stub joins the pending one instead.
            Transaction = c != null && c.pending != null && !c.pending.done ? c.pending.inner : null;
        }
    }
}
