// Stand-in for the Access database engine's OLE DB provider, which Mono lacks: it opens the file
// that the connection string's Data Source names as a SQLite database through Mono.Data.Sqlite.
using System.Text.RegularExpressions;
using Mono.Data.Sqlite;

namespace System.Data.OleDb
{
    public class OleDbConnection : IDisposable
    {
        internal readonly SqliteConnection Connection;

        public OleDbConnection(string connectionString)
        {
            Connection = new SqliteConnection(Regex.Match(connectionString, "Data Source=[^;]*").Value);
        }

        public void Open() => Connection.Open();

        public void Dispose() => Connection.Dispose();
    }

    public class OleDbCommand
    {
        readonly SqliteCommand command;

        public OleDbCommand(string query, OleDbConnection connection)
        {
            // Access's SELECT TOP n ... is SQLite's SELECT ... LIMIT n.
            var top = Regex.Match(query, @"^SELECT TOP (\d+) (.*)$", RegexOptions.IgnoreCase);
            if (top.Success) query = $"SELECT {top.Groups[2].Value} LIMIT {top.Groups[1].Value}";
            command = new SqliteCommand(query, connection.Connection);
        }

        public SqliteParameterCollection Parameters => command.Parameters;

        public object ExecuteScalar() => command.ExecuteScalar();

        public int ExecuteNonQuery() => command.ExecuteNonQuery();
    }
}
