// Stand-in for Mono.Data.Sqlite.SqliteTransaction: wraps Microsoft.Data.Sqlite's transaction (which has no public constructor).
using System;

namespace Mono.Data.Sqlite
{
    public class SqliteTransaction : IDisposable
    {
        internal readonly Microsoft.Data.Sqlite.SqliteTransaction inner;
        internal bool done;

        internal SqliteTransaction(Microsoft.Data.Sqlite.SqliteTransaction inner)
        {
            this.inner = inner;
        }

        public void Commit()
        {
            inner.Commit();
            done = true;
        }

        // Disposing an uncommitted transaction rolls it back.
        public void Dispose()
        {
            inner.Dispose();
            done = true;
        }
    }
}
