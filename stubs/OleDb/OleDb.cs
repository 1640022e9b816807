// Stand-in for the Jet OLE DB provider (System.Data.OleDb), which Mono does not implement.
// Compiled into the library on non-Windows builds (see README); its types win over System.Data's.
// Only the members ProfilemdbCtrl calls, handing the work to Mono.Data.Sqlite: the connection
// string's Data Source names a SQLite file that takes the Access MDB's place.
using System.Collections.Generic;
using System.Data.Common;
using Mono.Data.Sqlite;

namespace System.Data.OleDb
{
    public class OleDbConnection : IDisposable
    {
        private readonly SqliteConnection sqlite;

        public OleDbConnection(string connectionString)
        {
            sqlite = new SqliteConnection(ToSqlite(connectionString));
        }

        public OleDbCommand CreateCommand()
        {
            return new OleDbCommand(sqlite.CreateCommand());
        }

        public void Open()
        {
            sqlite.Open();
        }

        public void Close()
        {
            sqlite.Close();
        }

        public void Dispose()
        {
            sqlite.Dispose();
        }

        // "Provider=...;Data Source=path": the SQLite file at that path, which must exist, as an
        // MDB must for Jet. The path's Windows separators become this system's.
        internal static string ToSqlite(string connectionString)
        {
            DbConnectionStringBuilder jet = new DbConnectionStringBuilder();
            jet.ConnectionString = connectionString;
            SqliteConnectionStringBuilder builder = new SqliteConnectionStringBuilder();
            builder.DataSource = ((string)jet["Data Source"]).Replace('\\', '/');
            builder.FailIfMissing = true;
            return builder.ConnectionString;
        }
    }

    public class OleDbCommand
    {
        private readonly SqliteCommand command;
        private readonly List<OleDbParameter> parameters = new List<OleDbParameter>();

        internal OleDbCommand(SqliteCommand command)
        {
            this.command = command;
        }

        public string CommandText
        {
            get { return command.CommandText; }
            set { command.CommandText = value; }
        }

        // OLE DB binds parameters by position ("?"), not by name.
        public List<OleDbParameter> Parameters
        {
            get { return parameters; }
        }

        public OleDbDataReader ExecuteReader()
        {
            command.Parameters.Clear();
            foreach (OleDbParameter parameter in parameters)
            {
                SqliteParameter positional = new SqliteParameter();
                positional.Value = parameter.Value;
                command.Parameters.Add(positional);
            }
            return new OleDbDataReader(command.ExecuteReader());
        }
    }

    public class OleDbDataReader
    {
        private readonly SqliteDataReader reader;

        internal OleDbDataReader(SqliteDataReader reader)
        {
            this.reader = reader;
        }

        public bool Read()
        {
            return reader.Read();
        }

        public string GetString(int ordinal)
        {
            return reader.GetString(ordinal);
        }

        public void Close()
        {
            reader.Close();
        }
    }

    public class OleDbDataAdapter
    {
        private readonly SqliteDataAdapter adapter;

        public OleDbDataAdapter(string selectCommandText, string selectConnectionString)
        {
            adapter = new SqliteDataAdapter(selectCommandText, OleDbConnection.ToSqlite(selectConnectionString));
        }

        public int Fill(DataSet dataSet, string srcTable)
        {
            return adapter.Fill(dataSet, srcTable);
        }
    }

    public class OleDbParameter
    {
        private readonly object value;

        // The name only documents the parameter; OLE DB binds by position.
        public OleDbParameter(string name, object value)
        {
            this.value = value;
        }

        public object Value
        {
            get { return value; }
        }
    }
}
