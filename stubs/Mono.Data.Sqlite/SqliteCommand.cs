// Stand-in for Mono.Data.Sqlite's SqliteCommand, SqliteParameterCollection and SqliteParameter, handed on to
// Microsoft.Data.Sqlite. ExecuteReader runs the statements (an UPDATE or INSERT too) and returns the rows of the
// first one that has any. A null parameter value is SQL NULL.
using System;
using Ms = Microsoft.Data.Sqlite;

namespace Mono.Data.Sqlite
{
    public class SqliteCommand
    {
        internal readonly Ms.SqliteCommand inner;
        private readonly SqliteParameterCollection parameters;

        public SqliteCommand(string commandText, SqliteConnection connection)
        {
            inner = new Ms.SqliteCommand(commandText, connection?.inner);
            parameters = new SqliteParameterCollection(inner.Parameters);
        }

        public SqliteParameterCollection Parameters { get { return parameters; } }

        public SqliteDataReader ExecuteReader() { return new SqliteDataReader(inner.ExecuteReader()); }
    }

    public class SqliteParameterCollection
    {
        private readonly Ms.SqliteParameterCollection inner;

        internal SqliteParameterCollection(Ms.SqliteParameterCollection inner) { this.inner = inner; }

        public SqliteParameter AddWithValue(string parameterName, object value)
        {
            var parameter = new SqliteParameter(parameterName, value);
            Add(parameter);
            return parameter;
        }

        // Returns the parameter's index in the collection.
        public int Add(SqliteParameter parameter)
        {
            inner.Add(parameter.inner);
            return inner.Count - 1;
        }
    }

    public class SqliteParameter
    {
        internal readonly Ms.SqliteParameter inner;

        public SqliteParameter(string parameterName, object value)
        {
            inner = new Ms.SqliteParameter(parameterName, value ?? DBNull.Value);
        }
    }
}
