// Stand-in for Mono.Data.Sqlite's SqliteDataReader, handed on to Microsoft.Data.Sqlite's: rows read one at a
// time, columns by index.
using Ms = Microsoft.Data.Sqlite;

namespace Mono.Data.Sqlite
{
    public class SqliteDataReader
    {
        private readonly Ms.SqliteDataReader inner;

        internal SqliteDataReader(Ms.SqliteDataReader inner) { this.inner = inner; }

        public int FieldCount { get { return inner.FieldCount; } }

        public bool Read() { return inner.Read(); }

        public int GetInt32(int i) { return inner.GetInt32(i); }

        public string GetString(int i) { return inner.GetString(i); }

        public float GetFloat(int i) { return inner.GetFloat(i); }

        public void Close() { inner.Dispose(); }
    }
}
