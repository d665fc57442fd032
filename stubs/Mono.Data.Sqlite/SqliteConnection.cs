// Stand-in for Mono.Data.Sqlite's SqliteConnection, handed on to Microsoft.Data.Sqlite. It reads Mono's
// connection string ("URI=file:path", ';'-separated settings) and opens the same file with Microsoft's
// ("Data Source=path"), without connection pooling, so that Close releases the file as Mono's does.
using System;
using Ms = Microsoft.Data.Sqlite;

namespace Mono.Data.Sqlite
{
    public class SqliteConnection
    {
        internal readonly Ms.SqliteConnection inner;

        public SqliteConnection(string connectionString)
        {
            inner = new Ms.SqliteConnection(Translate(connectionString));
        }

        public void Open() { inner.Open(); }

        public void Close() { inner.Close(); }

        // "URI=file:/data/game.db" -> "Data Source=/data/game.db;Pooling=False". Mono's version setting is dropped.
        internal static string Translate(string connectionString)
        {
            var builder = new Ms.SqliteConnectionStringBuilder { Pooling = false };
            foreach (string part in (connectionString ?? "").Split(';'))
            {
                int eq = part.IndexOf('=');
                if (eq < 0) continue;
                string key = part.Substring(0, eq).Trim().ToLowerInvariant();
                string value = part.Substring(eq + 1).Trim();
                switch (key)
                {
                    case "uri":
                        if (value.StartsWith("file://", StringComparison.OrdinalIgnoreCase)) value = value.Substring(7);
                        else if (value.StartsWith("file:", StringComparison.OrdinalIgnoreCase)) value = value.Substring(5);
                        builder.DataSource = value;
                        break;
                    case "data source":
                    case "datasource":
                        builder.DataSource = value;
                        break;
                    case "read only":
                        if (bool.TryParse(value, out bool readOnly) && readOnly) builder.Mode = Ms.SqliteOpenMode.ReadOnly;
                        break;
                }
            }
            // Mono throws this on Open; here it is thrown when the connection is made.
            if (string.IsNullOrEmpty(builder.DataSource)) throw new ArgumentException("Data Source cannot be empty.  Use :memory: to open an in-memory database");
            return builder.ConnectionString;
        }
    }
}
