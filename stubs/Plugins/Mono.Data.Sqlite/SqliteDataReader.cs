// Stand-in for Mono.Data.Sqlite.SqliteDataReader: wraps Microsoft.Data.Sqlite's reader; like Mono's, the first row is already there before Read.
namespace Mono.Data.Sqlite
{
    public class SqliteDataReader
    {
        readonly Microsoft.Data.Sqlite.SqliteDataReader inner;
        // Mono steps to the first row when the command runs, so GetValue works before the first Read
        // (e.g. SELECT COUNT): the row is fetched on demand and the next Read then only reports it.
        bool started, aheadRow, aheadHasRow;

        internal SqliteDataReader(Microsoft.Data.Sqlite.SqliteDataReader inner)
        {
            this.inner = inner;
        }

        public bool Read()
        {
            if (!started)
            {
                started = true;
                if (aheadRow)
                {
                    return aheadHasRow;
                }
            }
            return inner.Read();
        }

        public object GetValue(int i)
        {
            if (!started && !aheadRow)
            {
                aheadRow = true;
                aheadHasRow = inner.Read();
            }
            return inner.GetValue(i);
        }

        public int GetOrdinal(string name)
        {
            return inner.GetOrdinal(name);
        }

        public void Close()
        {
            inner.Close();
        }
    }
}
