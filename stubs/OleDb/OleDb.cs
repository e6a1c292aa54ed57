// Stand-in for the Access/Jet database engine that the program reaches through System.Data.OleDb
// ("Provider=Microsoft.Jet.OLEDB.4.0"), replaced by SQLite through Mono.Data.Sqlite. Mono has no
// OleDb and Linux has no Jet, so these classes, compiled into the program, take the place of
// System.Data's own (warning CS0436). The file named by the connection string's Data Source (the
// .mdb path) is a SQLite database; db/SEPADD.sql holds its schema.
//
// Only what the program calls is here, and it keeps the Jet behaviour the program relies on:
// parameters bind by position, whatever their names; values are converted by their OleDbType;
// integers come back as Int32, as Jet has no 64-bit integer; column names match without regard to
// case; a reader reads all its rows at once and holds no lock; a command on a connection with a
// pending transaction must name it, and closing the connection rolls it back; and the Access SQL
// in the program is translated where SQLite lacks it.

using System.Collections.Generic;
using System.Data.Common;
using System.Globalization;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using Mono.Data.Sqlite;

namespace System.Data.OleDb
{
    public enum OleDbType
    {
        Integer = 3,
        Double = 5,
        Date = 7,
        Boolean = 11,
        VarChar = 200,
    }

    /// <summary>Thrown when the database refuses a connection or a statement; carries SQLite's message.</summary>
    public sealed class OleDbException : DbException
    {
        internal OleDbException(string message, Exception inner = null) : base(message, inner) { }
    }

    public sealed class OleDbConnection : IDisposable
    {
        internal SqliteConnection Sqlite;

        public OleDbConnection(string connectionString)
        {
            ConnectionString = connectionString;
        }

        /// <summary>Only Data Source counts; Provider and Persist Security Info are ignored.</summary>
        public string ConnectionString { get; set; }

        internal bool IsOpen => Sqlite != null;

        /// <summary>The pending transaction, if any.</summary>
        internal OleDbTransaction Pending;

        /// <summary>Starts a transaction; a second one while one is pending is refused, as in Jet.</summary>
        public OleDbTransaction BeginTransaction()
        {
            if (!IsOpen)
                throw new InvalidOperationException("BeginTransaction requires an open and available Connection.");
            if (Pending != null)
                throw new InvalidOperationException("OleDbConnection does not support parallel transactions.");
            return Pending = new OleDbTransaction(this, Sqlite.BeginTransaction());
        }

        public void Open()
        {
            if (IsOpen)
                throw new InvalidOperationException("The connection was not closed. The connection's current state is open.");
            var builder = new DbConnectionStringBuilder { ConnectionString = ConnectionString };
            string file = builder.TryGetValue("Data Source", out object value) ? value.ToString() : "";
            // Like Jet, fail on a missing file instead of creating an empty database.
            if (!File.Exists(file))
                throw new OleDbException("Could not find file '" + file + "'.");
            var connection = new SqliteConnection("Data Source=" + file);
            try
            {
                connection.Open();
                // A file that is not a SQLite database fails here, at Open, as it does under Jet.
                using (var check = new SqliteCommand("SELECT count(*) FROM sqlite_master", connection))
                    check.ExecuteScalar();
            }
            catch (SqliteException e)
            {
                connection.Dispose();
                throw new OleDbException(e.Message, e);
            }
            Sqlite = connection;
        }

        public void Close()
        {
            Pending?.Rollback();
            if (Sqlite != null)
                Sqlite.Dispose();
            Sqlite = null;
        }

        public void Dispose() => Close();
    }

    public sealed class OleDbTransaction
    {
        readonly OleDbConnection connection;
        internal readonly SqliteTransaction Sqlite;

        internal OleDbTransaction(OleDbConnection connection, SqliteTransaction sqlite)
        {
            this.connection = connection;
            Sqlite = sqlite;
        }

        internal bool IsPending => connection.Pending == this;

        public void Commit() => End(Sqlite.Commit);

        public void Rollback() => End(Sqlite.Rollback);

        void End(Action end)
        {
            if (!IsPending)
                throw new InvalidOperationException("This OleDbTransaction has completed; it is no longer usable.");
            connection.Pending = null;
            end();
        }
    }

    public sealed class OleDbParameter
    {
        internal OleDbParameter(string name, OleDbType type)
        {
            ParameterName = name;
            OleDbType = type;
        }

        public string ParameterName { get; set; }
        public OleDbType OleDbType { get; set; }
        public int Size { get; set; }
        public object Value { get; set; }

        /// <summary>Dates are stored in this one text form, so that they compare and sort as dates.</summary>
        internal const string DateFormat = "yyyy-MM-dd HH:mm:ss";

        /// <summary>
        /// The value converted by OleDbType as OLE DB converts it, text being read in the current
        /// culture; DBNull stays NULL. Booleans become 1 or 0 and dates text in DateFormat.
        /// </summary>
        internal object BoundValue()
        {
            if (Value == null)
                throw new OleDbException("Parameter " + ParameterName + " has no default value.");
            if (Value is DBNull)
                return Value;
            CultureInfo culture = CultureInfo.CurrentCulture;
            switch (OleDbType)
            {
                case OleDbType.Integer:
                    return Convert.ToInt32(Value, culture);
                case OleDbType.Double:
                    return Convert.ToDouble(Value, culture);
                case OleDbType.Boolean:
                    return Convert.ToBoolean(Value, culture) ? 1 : 0;
                case OleDbType.Date:
                    return Convert.ToDateTime(Value, culture).ToString(DateFormat, CultureInfo.InvariantCulture);
                default:
                    // A text longer than the parameter's size is cut to it, as OLE DB does.
                    string text = Convert.ToString(Value, culture);
                    return Size > 0 && text.Length > Size ? text.Substring(0, Size) : text;
            }
        }
    }

    public sealed class OleDbParameterCollection
    {
        internal readonly List<OleDbParameter> List = new List<OleDbParameter>();

        public OleDbParameter Add(string parameterName, OleDbType oleDbType)
        {
            var parameter = new OleDbParameter(parameterName, oleDbType);
            List.Add(parameter);
            return parameter;
        }

        public OleDbParameter Add(string parameterName, OleDbType oleDbType, int size)
        {
            OleDbParameter parameter = Add(parameterName, oleDbType);
            parameter.Size = size;
            return parameter;
        }

        public OleDbParameter AddWithValue(string parameterName, object value)
        {
            OleDbType type = value is bool ? OleDbType.Boolean
                : value is DateTime ? OleDbType.Date
                : value is int || value is short || value is byte ? OleDbType.Integer
                : value is double || value is float || value is decimal ? OleDbType.Double
                : OleDbType.VarChar;
            OleDbParameter parameter = Add(parameterName, type);
            parameter.Value = value;
            return parameter;
        }

        public void Clear() => List.Clear();

        public bool Contains(string parameterName) => IndexOf(parameterName) >= 0;

        /// <summary>The first parameter of that name; names may repeat, and only positions bind.</summary>
        public OleDbParameter this[string parameterName]
        {
            get
            {
                int index = IndexOf(parameterName);
                if (index < 0)
                    throw new IndexOutOfRangeException("An OleDbParameter with ParameterName '" + parameterName + "' is not contained by this OleDbParameterCollection.");
                return List[index];
            }
        }

        int IndexOf(string parameterName) =>
            List.FindIndex(p => string.Equals(p.ParameterName, parameterName, StringComparison.OrdinalIgnoreCase));
    }

    public sealed class OleDbCommand
    {
        public OleDbCommand() { }

        public OleDbCommand(string cmdText)
        {
            CommandText = cmdText;
        }

        public OleDbCommand(string cmdText, OleDbConnection connection)
        {
            CommandText = cmdText;
            Connection = connection;
        }

        public OleDbCommand(string cmdText, OleDbConnection connection, OleDbTransaction transaction)
            : this(cmdText, connection)
        {
            Transaction = transaction;
        }

        public string CommandText { get; set; }
        public OleDbConnection Connection { get; set; }
        public OleDbTransaction Transaction { get; set; }
        public OleDbParameterCollection Parameters { get; } = new OleDbParameterCollection();

        public int ExecuteNonQuery() => Execute(command => command.ExecuteNonQuery());

        /// <summary>Reads every row at once, so the reader holds no lock on the database.</summary>
        public OleDbDataReader ExecuteReader() => Execute(command =>
        {
            using (SqliteDataReader reader = command.ExecuteReader())
                return new OleDbDataReader(reader);
        });

        T Execute<T>(Func<SqliteCommand, T> run)
        {
            if (Connection == null || !Connection.IsOpen)
                throw new InvalidOperationException("The command requires an open and available Connection.");
            // A completed transaction counts as none.
            if (Connection.Pending != (Transaction?.IsPending == true ? Transaction : null))
                throw new InvalidOperationException("Execute requires the command to have a transaction when the connection assigned to the command is in a pending local transaction.");
            string sql = Translate(CommandText, out int placeholders);
            // The n-th placeholder takes the n-th parameter, whatever the names; parameters
            // beyond the placeholders are ignored.
            if (Parameters.List.Count < placeholders)
                throw new OleDbException("No value given for one or more required parameters.");
            using (var command = new SqliteCommand(sql, Connection.Sqlite))
            {
                for (int i = 0; i < placeholders; i++)
                    command.Parameters.AddWithValue("@p" + i, Parameters.List[i].BoundValue());
                try
                {
                    return run(command);
                }
                catch (SqliteException e)
                {
                    throw new OleDbException(e.Message, e);
                }
            }
        }

        // Tokens of Access SQL: string literals and [names] (left alone), placeholders, words (a
        // word with its opening parenthesis if it is a function call), and everything else.
        static readonly Regex Token = new Regex(@"'[^']*'|""[^""]*""|\[[^\]]*\]|@\w+|\?|\w+(\s*\()?|.",
            RegexOptions.Singleline);
        static readonly Regex DeleteStar = new Regex(@"^\s*DELETE\s+\*\s+FROM\b", RegexOptions.IgnoreCase);
        static readonly Regex UpdateJoin = new Regex(
            @"^\s*UPDATE\s+(?<target>\w+)\s+INNER\s+JOIN\s+(?<other>\w+)\s+ON\s+(?<on>.+?)\s+SET\s+(?<set>.+?)(\s+WHERE\s+(?<where>.+))?$",
            RegexOptions.IgnoreCase | RegexOptions.Singleline);

        /// <summary>
        /// Rewrites the Access SQL the program uses into SQLite's: placeholders (@name or ?) become
        /// @p0, @p1... in order of appearance, so a name used twice takes two positions; Yes
        /// becomes 1; Len( becomes length(; "Delete * from" becomes "DELETE FROM"; and
        /// "UPDATE a INNER JOIN b ON c SET a.x = v WHERE w" becomes
        /// "UPDATE a SET x = v FROM b WHERE (c) AND (w)". IIf, True, False and [names] work as
        /// they are.
        /// </summary>
        internal static string Translate(string sql, out int placeholders)
        {
            var text = new StringBuilder();
            int count = 0;
            foreach (Match token in Token.Matches(sql))
            {
                string value = token.Value;
                if (value[0] == '@' || value == "?")
                    value = "@p" + count++;
                else if (value.Equals("Yes", StringComparison.OrdinalIgnoreCase))
                    value = "1";
                else if (Regex.IsMatch(value, @"^Len\s*\($", RegexOptions.IgnoreCase))
                    value = "length(";
                text.Append(value);
            }
            placeholders = count;
            sql = DeleteStar.Replace(text.ToString(), "DELETE FROM");

            Match update = UpdateJoin.Match(sql);
            if (update.Success)
            {
                // SQLite takes no table name before the columns in SET.
                string set = Regex.Replace(update.Groups["set"].Value, @"(^|,)\s*\w+\.", "$1 ");
                sql = "UPDATE " + update.Groups["target"].Value + " SET" + set
                    + " FROM " + update.Groups["other"].Value + " WHERE (" + update.Groups["on"].Value + ")"
                    + (update.Groups["where"].Success ? " AND (" + update.Groups["where"].Value + ")" : "");
            }
            return sql;
        }
    }

    /// <summary>
    /// The rows of a query, read into memory, with values as Jet gives them: Int32 for integers,
    /// Boolean, DateTime, Double, String, and DBNull for NULL.
    /// </summary>
    public sealed class OleDbDataReader : IDisposable
    {
        internal readonly string[] Names;
        internal readonly Type[] Types;
        internal readonly List<object[]> Rows = new List<object[]>();
        int current = -1;

        internal OleDbDataReader(SqliteDataReader reader)
        {
            int count = reader.FieldCount;
            Names = new string[count];
            Types = new Type[count];
            for (int i = 0; i < count; i++)
                Names[i] = reader.GetName(i);
            while (reader.Read())
            {
                var row = new object[count];
                for (int i = 0; i < count; i++)
                {
                    object value = reader.GetValue(i);
                    // Mono.Data.Sqlite gives Int64 for INTEGER columns and for expressions such as Count(*).
                    row[i] = value is long number ? checked((int)number) : value;
                    if (Types[i] == null && !(row[i] is DBNull))
                        Types[i] = row[i].GetType();
                }
                Rows.Add(row);
            }
            // A column with no value to go by takes the type of its declaration.
            for (int i = 0; i < count; i++)
                if (Types[i] == null)
                    Types[i] = reader.GetFieldType(i) == typeof(long) ? typeof(int) : reader.GetFieldType(i);
        }

        public bool HasRows => Rows.Count > 0;

        public bool Read()
        {
            if (current < Rows.Count)
                current++;
            return current < Rows.Count;
        }

        public object this[int ordinal]
        {
            get
            {
                if (current < 0 || current >= Rows.Count)
                    throw new InvalidOperationException("No data exists for the row/column.");
                return Rows[current][ordinal];
            }
        }

        /// <summary>Column names match without regard to case, as in Jet.</summary>
        public object this[string name] => this[GetOrdinal(name)];

        public int GetInt32(int ordinal) => (int)this[ordinal];

        internal int GetOrdinal(string name)
        {
            int ordinal = Array.FindIndex(Names, n => string.Equals(n, name, StringComparison.OrdinalIgnoreCase));
            if (ordinal < 0)
                throw new IndexOutOfRangeException(name);
            return ordinal;
        }

        public void Close() { }

        public void Dispose() => Close();
    }

    public sealed class OleDbDataAdapter : IDisposable
    {
        internal OleDbCommandBuilder Builder;

        public OleDbDataAdapter() { }

        public OleDbDataAdapter(OleDbCommand selectCommand)
        {
            SelectCommand = selectCommand;
        }

        public OleDbDataAdapter(string selectCommandText, OleDbConnection selectConnection)
            : this(new OleDbCommand(selectCommandText, selectConnection)) { }

        public OleDbCommand SelectCommand { get; set; }

        public int Fill(DataSet dataSet) => Fill(dataSet, "Table");

        public int Fill(DataSet dataSet, string srcTable) =>
            Fill(dataSet.Tables[srcTable] ?? dataSet.Tables.Add(srcTable));

        /// <summary>Adds the query's rows, unchanged, adding any column the table lacks.</summary>
        public int Fill(DataTable dataTable)
        {
            OleDbDataReader reader = WithConnection(SelectCommand.ExecuteReader);
            var columns = new DataColumn[reader.Names.Length];
            for (int i = 0; i < columns.Length; i++)
                columns[i] = dataTable.Columns[reader.Names[i]] ?? dataTable.Columns.Add(reader.Names[i], reader.Types[i]);
            dataTable.BeginLoadData();
            foreach (object[] values in reader.Rows)
            {
                DataRow row = dataTable.NewRow();
                for (int i = 0; i < columns.Length; i++)
                    row[columns[i]] = values[i];
                dataTable.Rows.Add(row);
                row.AcceptChanges();
            }
            dataTable.EndLoadData();
            return reader.Rows.Count;
        }

        /// <summary>Writes the table's added, changed and deleted rows through the command builder.</summary>
        public int Update(DataTable dataTable)
        {
            if (Builder == null)
                throw new InvalidOperationException("Update requires an OleDbCommandBuilder for this adapter.");
            DataRow[] changed = dataTable.Select(null, null,
                DataViewRowState.Added | DataViewRowState.ModifiedCurrent | DataViewRowState.Deleted);
            return WithConnection(() =>
            {
                foreach (DataRow row in changed)
                {
                    if (Builder.CommandFor(row).ExecuteNonQuery() != 1)
                        throw new DBConcurrencyException("Concurrency violation: the command affected 0 of the expected 1 records.");
                    row.AcceptChanges();
                }
                return changed.Length;
            });
        }

        /// <summary>Runs with the select connection open, opening and closing it if it was closed.</summary>
        T WithConnection<T>(Func<T> run)
        {
            OleDbConnection connection = SelectCommand.Connection;
            bool opened = connection != null && !connection.IsOpen;
            if (opened)
                connection.Open();
            try
            {
                return run();
            }
            finally
            {
                if (opened)
                    connection.Close();
            }
        }

        public void Dispose() { }
    }

    /// <summary>
    /// Makes the INSERT, UPDATE and DELETE statements for its adapter's Update, on the one table
    /// the adapter's SelectCommand reads; rows are found by the table's primary key.
    /// </summary>
    public sealed class OleDbCommandBuilder
    {
        readonly OleDbDataAdapter adapter;

        public OleDbCommandBuilder(OleDbDataAdapter adapter)
        {
            this.adapter = adapter;
            adapter.Builder = this;
        }

        internal OleDbCommand CommandFor(DataRow row)
        {
            OleDbCommand select = adapter.SelectCommand;
            string table = Regex.Match(select.CommandText, @"\bFROM\s+\[?(\w+)", RegexOptions.IgnoreCase).Groups[1].Value;

            // The table's columns that the row holds, its key, and whether the key numbers itself.
            var columns = new List<string>();
            string key = null;
            bool autoNumber = false;
            OleDbDataReader info = new OleDbCommand("PRAGMA table_info([" + table + "])", select.Connection).ExecuteReader();
            while (info.Read())
            {
                string name = (string)info["name"];
                if (!row.Table.Columns.Contains(name))
                    continue;
                if ((int)info["pk"] == 1)
                {
                    key = name;
                    autoNumber = string.Equals((string)info["type"], "INTEGER", StringComparison.OrdinalIgnoreCase);
                }
                else
                    columns.Add(name);
            }
            if (key == null)
                throw new InvalidOperationException("Dynamic SQL generation is not supported against a SelectCommand that does not return any key column information.");

            var command = new OleDbCommand { Connection = select.Connection };
            switch (row.RowState)
            {
                case DataRowState.Added:
                    if (!autoNumber)
                        columns.Insert(0, key);
                    command.CommandText = "INSERT INTO [" + table + "] ([" + string.Join("], [", columns) + "]) VALUES ("
                        + string.Join(", ", columns.ConvertAll(c => "?")) + ")";
                    foreach (string column in columns)
                        command.Parameters.AddWithValue(column, row[column]);
                    break;
                case DataRowState.Modified:
                    command.CommandText = "UPDATE [" + table + "] SET " + string.Join(", ", columns.ConvertAll(c => "[" + c + "] = ?"))
                        + " WHERE [" + key + "] = ?";
                    foreach (string column in columns)
                        command.Parameters.AddWithValue(column, row[column]);
                    command.Parameters.AddWithValue(key, row[key, DataRowVersion.Original]);
                    break;
                default:
                    command.CommandText = "DELETE FROM [" + table + "] WHERE [" + key + "] = ?";
                    command.Parameters.AddWithValue(key, row[key, DataRowVersion.Original]);
                    break;
            }
            return command;
        }
    }
}
