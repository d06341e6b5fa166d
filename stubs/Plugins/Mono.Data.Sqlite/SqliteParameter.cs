// Stand-in for Mono.Data.Sqlite.SqliteParameter: Microsoft.Data.Sqlite's parameter under Mono's name.
namespace Mono.Data.Sqlite
{
    public class SqliteParameter : Microsoft.Data.Sqlite.SqliteParameter
    {
        public SqliteParameter(string parameterName, object value) : base(parameterName, value)
        {
        }
    }
}
