// Stand-in for Mono.Data.Sqlite.SqliteException: Microsoft.Data.Sqlite's exception with Mono's message-only constructor.
namespace Mono.Data.Sqlite
{
    public class SqliteException : Microsoft.Data.Sqlite.SqliteException
    {
        public SqliteException(string message) : base(message, 0)
        {
        }
    }
}
