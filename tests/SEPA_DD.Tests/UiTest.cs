/*
 * Shared harness for the UI tests: every test class joins the "ui" collection, so tests run one at
 * a time and share one LicenceServer process. The constructor gives each test a fresh temporary
 * folder and current directory, builds a SQLite database there from db/SEPADD.sql, points GVSEPA
 * at it and starts a timer. On each tick the timer records and closes message boxes, using the
 * private fields of the MessageBoxForm type and any queued answers, and hands other modal forms to
 * OnDialog. Show, Find, Click and ClickCell drive forms and pump messages, while Exec, Query and
 * Scalar each open their own connection to reach the database.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Mono.Data.Sqlite;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace SEPA_DD.Tests
{
    /// <summary>
    /// Starts the licence server stand-in once for all tests.
    /// </summary>
    public sealed class LicenceServer : IDisposable
    {
        /// <summary>
        /// The repository root, found by walking up from the test binaries until db/SEPADD.sql
        /// exists.
        /// </summary>
        public static readonly string Root = FindRoot();
        readonly Process server;

        public LicenceServer()
        {
            // Starts the server script with python3 on port 8765.
            server = Process.Start(new ProcessStartInfo("python3", "\"" + Path.Combine(Root, "stubs", "LicenceServer", "server.py") + "\" 8765") { UseShellExecute = false });
            // Half a second for the server to start listening before the first test runs.
            System.Threading.Thread.Sleep(500);
        }

        public void Dispose()
        {
            if (!server.HasExited)
                server.Kill();
        }

        static string FindRoot()
        {
            string dir = AppDomain.CurrentDomain.BaseDirectory;
            // If no ancestor holds the file, GetDirectoryName eventually returns null and
            // Path.Combine throws.
            while (!File.Exists(Path.Combine(dir, "db", "SEPADD.sql")))
                dir = Path.GetDirectoryName(dir);
            return dir;
        }
    }

    /// <summary>
    /// xUnit creates one LicenceServer for all classes in this collection and disposes it after the
    /// last one.
    /// </summary>
    [CollectionDefinition("ui")]
    public class UiCollection : ICollectionFixture<LicenceServer> { }

    /// <summary>
    /// Each test gets a working folder of its own (where the C:\SEPADD files land) with a new
    /// database made from db/SEPADD.sql, and a timer that answers every MessageBox, recording its
    /// text, and hands any other modal form to OnDialog.
    /// </summary>
    [Collection("ui")]
    public abstract class UiTest : IDisposable
    {
        protected readonly string Dir;
        protected readonly string DbPath;
        /// <summary>
        /// Message box texts in the order shown, plus any unhandled exceptions.
        /// </summary>
        protected readonly List<string> Messages = new List<string>();
        /// <summary>
        /// Answers used by the next message boxes in turn, before the default answer.
        /// </summary>
        protected readonly Queue<DialogResult> Answers = new Queue<DialogResult>();
        /// <summary>
        /// Called once for each other modal form.
        /// </summary>
        protected Action<Form> OnDialog;
        /// <summary>
        /// A Windows Forms timer ticks on the UI thread, including inside the modal loops of
        /// ShowDialog and MessageBox, so it can answer dialogs that block the test.
        /// </summary>
        readonly Timer timer = new Timer { Interval = 50 };
        /// <summary>
        /// Lets each modal form go to OnDialog only once, though it stays open across many ticks.
        /// </summary>
        readonly HashSet<Form> handled = new HashSet<Form>();
        /// <summary>
        /// A non-public nested type of MessageBox, found by name through reflection.
        /// </summary>
        static readonly Type MessageBoxForm = typeof(MessageBox).GetNestedType("MessageBoxForm", BindingFlags.NonPublic);

        protected UiTest()
        {
            Dir = Path.Combine(Path.GetTempPath(), "sepadd-test-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Dir);
            // Relative paths opened by the forms, such as the C:\SEPADD files, resolve here.
            Environment.CurrentDirectory = Dir;
            DbPath = Path.Combine(Dir, "SEPADD.mdb");
            Exec(File.ReadAllText(Path.Combine(LicenceServer.Root, "db", "SEPADD.sql")));
            GVSEPA.SetdbLoc(DbPath);
            // GVSEPA keeps the database path and connection string that the forms use.
            GVSEPA.SetStrCon("Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + DbPath + ";Persist Security Info=True");
            Application.ThreadException += RecordError;
            timer.Tick += AnswerDialogs;
            timer.Start();
        }

        void AnswerDialogs(object sender, EventArgs e)
        {
            // A snapshot is taken because setting DialogResult closes forms while the loop runs.
            foreach (Form form in Application.OpenForms.Cast<Form>().ToList())
            {
                if (form.GetType() == MessageBoxForm)
                {
                    Messages.Add((string)MessageBoxForm.GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form));
                    var buttons = (MessageBoxButtons)MessageBoxForm.GetField("msgbox_buttons", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
                    // A queued answer wins; otherwise YesNo boxes get Yes and all others OK.
                    form.DialogResult = Answers.Count > 0 ? Answers.Dequeue() : buttons == MessageBoxButtons.YesNo ? DialogResult.Yes : DialogResult.OK;
                }
                else if (form.Modal && OnDialog != null && handled.Add(form))
                {
                    // Posted, so that the dialog's own message boxes are answered by later ticks.
                    form.BeginInvoke(OnDialog, form);
                }
            }
        }

        /// <summary>
        /// An exception that escapes a form's event handler is kept as a message, so the test
        /// that expects none fails.
        /// </summary>
        void RecordError(object sender, System.Threading.ThreadExceptionEventArgs e)
        {
            Messages.Add("Unhandled: " + e.Exception);
        }

        public virtual void Dispose()
        {
            Application.ThreadException -= RecordError;
            timer.Stop();
            // Forms left open are closed so the next test starts without them.
            foreach (Form form in Application.OpenForms.Cast<Form>().ToList())
                form.Close();
            // The current directory is moved out of the folder before the folder is deleted.
            Environment.CurrentDirectory = Path.GetTempPath();
            Directory.Delete(Dir, true);
        }

        protected static T Show<T>(T form) where T : Form
        {
            form.Show();
            Application.DoEvents();
            return form;
        }

        protected static T Find<T>(Control parent, string name) where T : Control
        {
            // Searches all descendants; Single throws if the name is missing or repeated.
            return (T)parent.Controls.Find(name, true).Single();
        }

        protected static void Click(Control parent, string name)
        {
            Find<Button>(parent, name).PerformClick();
            // Pumps messages so handlers raised by the click finish before the test checks
            // results.
            Application.DoEvents();
        }

        /// <summary>
        /// A click on a grid cell, as the user makes it: the grid raises CellContentClick.
        /// </summary>
        protected static void ClickCell(DataGridView grid, int column, int row)
        {
            // OnCellContentClick is protected, so reflection calls it to raise the event.
            typeof(DataGridView).GetMethod("OnCellContentClick", BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(grid, new object[] { new DataGridViewCellEventArgs(column, row) });
        }

        /// <summary>Runs SQL on the test's database, or on the database at path.</summary>
        protected void Exec(string sql, string path = null)
        {
            // Each call opens and closes its own connection; path lets a test reach another
            // database file.
            using (var cn = new SqliteConnection("Data Source=" + (path ?? DbPath)))
            {
                cn.Open();
                new SqliteCommand(sql, cn).ExecuteNonQuery();
            }
        }

        protected DataTable Query(string sql, string path = null)
        {
            using (var cn = new SqliteConnection("Data Source=" + (path ?? DbPath)))
            {
                cn.Open();
                var table = new DataTable();
                // Load reads every row before the connection is disposed.
                table.Load(new SqliteCommand(sql, cn).ExecuteReader());
                return table;
            }
        }

        protected object Scalar(string sql)
        {
            using (var cn = new SqliteConnection("Data Source=" + DbPath))
            {
                cn.Open();
                // Returns the first column of the first row.
                return new SqliteCommand(sql, cn).ExecuteScalar();
            }
        }
    }
}
