// Stand-in for Sage 50's SDO (Sage Data Objects) COM interop, shared by all versions.
// The accounting program is not rebuilt here; this plain implementation lets frmSage and
// frmPostPayments run against a company that is a folder of data files. The per-version
// namespaces SageDataObject150 ... SageDataObject220 (SageDataObject*.cs beside this file) are
// thin subclasses of the classes below.
//
// Company folder (the "Sage Company" preference), read on WorkSpace.Connect:
//   customers.tsv  the customers, read by SalesRecord
//                  columns ACCOUNT_REF, NAME, ADDRESS_1, ADDRESS_2, ADDRESS_3, ADDRESS_4, ADDRESS_5
//   headers.tsv    the transaction headers, read by HeaderData, appended to by TransactionPost.Update
//                  columns TYPE, ACCOUNT_REF, DATE, INV_REF, DETAILS, NET_AMOUNT, TAX_AMOUNT,
//                  AMOUNT_PAID, DELETED_FLAG
// Each file is UTF-8 text, one record a line, cells separated by a tab; the first line names the
// columns (any order, any case; other columns are kept and read as text). File names match
// without regard to case. A field's type comes from its name: TYPE and DELETED_FLAG are integers,
// NET_AMOUNT, TAX_AMOUNT and AMOUNT_PAID are numbers with a '.' decimal point, DATE and
// POSTED_DATE are dates written yyyy-MM-dd, all others are text. An empty cell reads as 0, "" or
// 0001-01-01. A missing folder or file makes Connect throw.
namespace SageSdo
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Globalization;
    using System.IO;
    using System.Linq;

    /// <summary>One record: values by field name, the name matched without regard to case.</summary>
    public sealed class Row : Dictionary<string, object>
    {
        public Row() : base(StringComparer.OrdinalIgnoreCase) { }
        public Row(IDictionary<string, object> values) : base(values, StringComparer.OrdinalIgnoreCase) { }
    }

    /// <summary>Field types by field name, and conversions to and from the file text.</summary>
    public static class FieldTypes
    {
        public static Type Of(string field)
        {
            switch (field.ToUpperInvariant())
            {
                case "TYPE": case "DELETED_FLAG": return typeof(int);
                case "NET_AMOUNT": case "TAX_AMOUNT": case "AMOUNT_PAID": return typeof(double);
                case "DATE": case "POSTED_DATE": return typeof(DateTime);
                default: return typeof(string);
            }
        }

        public static object Default(string field)
        {
            Type t = Of(field);
            return t == typeof(string) ? "" : Activator.CreateInstance(t);
        }

        /// <summary>Gives a value the field's type; a string is read in the given culture.</summary>
        public static object Coerce(string field, object value, IFormatProvider culture)
        {
            Type t = Of(field);
            if (value == null || value is DBNull || (t != typeof(string) && value is string s && s.Trim().Length == 0))
                return Default(field);
            return Convert.ChangeType(value, t, culture);
        }

        public static string Format(object value)
        {
            if (value is DateTime d) return d.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture);
            string text = Convert.ToString(value, CultureInfo.InvariantCulture) ?? "";
            return text.Replace('\t', ' ').Replace('\r', ' ').Replace('\n', ' ');
        }
    }

    /// <summary>One data file: its columns and records.</summary>
    public sealed class Table
    {
        public readonly string Path;
        public readonly string[] Columns;
        public readonly List<Row> Rows = new List<Row>();

        public Table(string folder, string fileName)
        {
            Path = Directory.GetFiles(folder).FirstOrDefault(f => string.Equals(System.IO.Path.GetFileName(f), fileName, StringComparison.OrdinalIgnoreCase));
            if (Path == null)
                throw new FileNotFoundException("Sage company file not found: " + System.IO.Path.Combine(folder, fileName));
            string[] lines = File.ReadAllLines(Path);
            if (lines.Length == 0)
                throw new InvalidDataException(Path + ": the first line must name the columns");
            Columns = lines[0].Split('\t').Select(c => c.Trim()).ToArray();
            for (int n = 1; n < lines.Length; n++)
            {
                if (lines[n].Trim().Length == 0) continue;
                string[] cells = lines[n].Split('\t');
                Row row = new Row();
                try
                {
                    for (int i = 0; i < Columns.Length; i++)
                        row[Columns[i]] = FieldTypes.Coerce(Columns[i], i < cells.Length ? cells[i] : "", CultureInfo.InvariantCulture);
                }
                catch (FormatException ex)
                {
                    throw new InvalidDataException(Path + " line " + (n + 1) + ": " + ex.Message, ex);
                }
                Rows.Add(row);
            }
        }

        public bool HasColumn(string name) => Columns.Contains(name, StringComparer.OrdinalIgnoreCase);

        /// <summary>Writes the row's values for this file's columns as a new last line.</summary>
        public void Append(Row row)
        {
            string line = string.Join("\t", Columns.Select(c => FieldTypes.Format(row.TryGetValue(c, out object v) ? v : FieldTypes.Default(c))));
            string text = File.ReadAllText(Path);
            File.AppendAllText(Path, (text.Length > 0 && !text.EndsWith("\n") ? Environment.NewLine : "") + line + Environment.NewLine);
            Rows.Add(row);
        }
    }

    /// <summary>A company folder, read on Connect.</summary>
    public sealed class Company
    {
        public readonly Table Customers, Headers;

        public Company(string folder)
        {
            if (string.IsNullOrEmpty(folder) || !Directory.Exists(folder))
                throw new DirectoryNotFoundException("Sage company folder not found: " + folder);
            Customers = new Table(folder, "customers.tsv");
            Headers = new Table(folder, "headers.tsv");
        }

        /// <summary>Index of the customer whose ACCOUNT_REF equals (or, partial, starts with) key; -1 if none.</summary>
        public int FindCustomer(string key, bool partial) => Customers.Rows.FindIndex(r =>
        {
            string acc = Convert.ToString(r.TryGetValue("ACCOUNT_REF", out object v) ? v : "");
            return partial ? acc.StartsWith(key, StringComparison.OrdinalIgnoreCase) : string.Equals(acc, key, StringComparison.OrdinalIgnoreCase);
        });
    }

    /// <summary>Base of the objects WorkSpace.CreateObject gives.</summary>
    public abstract class SdoObject
    {
        internal Company Company;
        internal virtual void Attach(Company company) => Company = company;
    }

    public class FieldCore
    {
        internal FieldsBase Owner;
        internal string Name;
        public dynamic Value { get => Owner.Read(Name); set => Owner.Write(Name, value); }
    }

    /// <summary>The fields of one record. With a table, a name that is not a column is an error;
    /// without (a posting's header and items), any name can be set.</summary>
    public abstract class FieldsBase
    {
        internal Func<Row> Current;
        internal Table Table;

        internal static TFields Bind<TFields>(Func<Row> current, Table table) where TFields : FieldsBase, new()
            => new TFields { Current = current, Table = table };

        internal object Read(string name)
        {
            if (Current().TryGetValue(name, out object value)) return value;
            if (Table != null && !Table.HasColumn(name))
                throw new ArgumentException("Sage field not found: " + name + " (" + Table.Path + ")");
            return FieldTypes.Default(name);
        }

        internal void Write(string name, object value) => Current()[name] = FieldTypes.Coerce(name, value, CultureInfo.CurrentCulture);
    }

    public class FieldsCore<TField> : FieldsBase, IEnumerable where TField : FieldCore, new()
    {
        public TField Item(string Name) => new TField { Owner = this, Name = Name };
        [System.Runtime.CompilerServices.IndexerName("Field")] // "Item" is taken by the method
        public TField this[string Name] => Item(Name);
        public IEnumerator GetEnumerator() => (Table?.Columns ?? Current().Keys.ToArray()).Select(Item).GetEnumerator();
    }

    /// <summary>A cursor over one table; Fields shows a copy of the current record.</summary>
    public abstract class RecordCore<TFields> : SdoObject where TFields : FieldsBase, new()
    {
        Table table;
        int position = -1;
        Row buffer = new Row();

        internal abstract Table TableOf(Company company);

        internal override void Attach(Company company)
        {
            base.Attach(company);
            table = TableOf(company);
            Fields = FieldsBase.Bind<TFields>(() => buffer, table);
        }

        public TFields Fields { get; set; }
        public bool MoveFirst() => MoveTo(0);
        public bool MoveNext() => MoveTo(position + 1);

        internal bool MoveTo(int index)
        {
            if (index < 0 || index >= table.Rows.Count) return false;
            position = index;
            buffer = new Row(table.Rows[index]);
            return true;
        }
    }

    public class SalesRecordCore<TFields> : RecordCore<TFields> where TFields : FieldsBase, new()
    {
        internal override Table TableOf(Company company) => company.Customers;

        /// <summary>Moves to the customer whose ACCOUNT_REF was set into Fields.</summary>
        public bool Find(bool Partial) => MoveTo(Company.FindCustomer(Convert.ToString(Fields.Read("ACCOUNT_REF")), Partial));
    }

    public class HeaderDataCore<TFields> : RecordCore<TFields> where TFields : FieldsBase, new()
    {
        internal override Table TableOf(Company company) => company.Headers;
    }

    public class SplitDataCore<TFields> where TFields : FieldsBase, new()
    {
        internal readonly Row Row = new Row();
        public SplitDataCore() { Fields = FieldsBase.Bind<TFields>(() => Row, null); }
        public TFields Fields { get; set; }
    }

    public class SplitItems<TSplit> where TSplit : new()
    {
        internal readonly List<TSplit> List = new List<TSplit>();
        public TSplit Add() { TSplit item = new TSplit(); List.Add(item); return item; }
    }

    /// <summary>A posting: header fields and split items; Update appends it to headers.tsv.</summary>
    public class TransactionPostCore<TFields, TSplit> : SdoObject
        where TFields : FieldsBase, new() where TSplit : SplitDataCore<TFields>, new()
    {
        readonly Row header = new Row();
        protected readonly TFields HeaderFields;

        public TransactionPostCore() { HeaderFields = FieldsBase.Bind<TFields>(() => header, null); }

        public SplitItems<TSplit> Items { get; } = new SplitItems<TSplit>();

        /// <summary>False when there is no item or the header's account is not a customer.</summary>
        public bool Update()
        {
            if (Items.List.Count == 0 || Company.FindCustomer(Convert.ToString(HeaderFields.Read("ACCOUNT_REF")), false) < 0)
                return false;
            Row row = new Row(header);
            row["NET_AMOUNT"] = Items.List.Sum(s => (double)s.Fields.Read("NET_AMOUNT"));
            row["TAX_AMOUNT"] = Items.List.Sum(s => (double)s.Fields.Read("TAX_AMOUNT"));
            row["AMOUNT_PAID"] = 0.0;
            row["DELETED_FLAG"] = 0;
            Company.Headers.Append(row);
            return true;
        }
    }

    public class WorkSpaceCore
    {
        Company company;

        /// <summary>Reads the company folder; throws when it or one of its files is missing.</summary>
        public bool Connect(string Path = "", string Usr = "", string Psw = "", string Unique = "")
        {
            company = new Company(Path);
            return true;
        }

        /// <summary>Gives the object of that name from this workspace's own namespace.</summary>
        public dynamic CreateObject(string Name)
        {
            if (company == null)
                throw new InvalidOperationException("The Sage workspace is not connected");
            Type type = GetType().Assembly.GetType(GetType().Namespace + "." + Name, false, true);
            if (type == null || !typeof(SdoObject).IsAssignableFrom(type))
                throw new ArgumentException("Unknown Sage object: " + Name);
            SdoObject created = (SdoObject)Activator.CreateInstance(type);
            created.Attach(company);
            return created;
        }

        public void Disconnect() => company = null;
    }

    public class WorkspacesCore<TWorkSpace> where TWorkSpace : WorkSpaceCore, new()
    {
        public TWorkSpace Add(string Name) => new TWorkSpace();
    }

    public class EngineCore<TWorkspaces> where TWorkspaces : new()
    {
        public TWorkspaces Workspaces { get; set; } = new TWorkspaces();
    }
}
