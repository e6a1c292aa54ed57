/*
 * Exercises SEPA run maintenance, run details and pain.008 file creation over one fixed dataset.
 * AddRun seeds the creditor settings, three direct-debit customers, run 5 transactions with their
 * open items, and an already processed run 4. ChooseRun selects the single run offered in a form's
 * cobRun combo. The tests edit or delete through grid cells and check that tblTrans, tblSEPATrans
 * and the total label stay in step, then read the generated XML through a namespace manager bound
 * to the pain.008.001.02 namespace.
 */
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using Xunit;

namespace SEPA_DD.Tests
{
    public class SepaFileTests : UiTest
    {
        /// <summary>
        /// Every XPath below maps prefix p to this URI; without it SelectSingleNode finds nothing
        /// in a document whose elements carry this namespace.
        /// </summary>
        const string Pain = "urn:iso:std:iso:20022:tech:xsd:pain.008.001.02";

        /// <summary>
        /// Run 5: ABC01 first debit of 100 (open items 60 and 40), BRO01 recurring of 250.50 (one
        /// item); CAR01 (30, recurring) only when withIncomplete, with no IBAN. Run 4 is processed.
        /// </summary>
        void AddRun(bool withIncomplete)
        {
            // Trans code '01' marks a first debit and '17' a recurring one; ABC01's 100 equals its
            // open items 60 + 40, BRO01's 250.5 matches its single item, and CAR01's mandate has a
            // NULL IBAN.
            Exec("UPDATE tblSEPA SET SEPA_UserID='IE98ZZZ123456', SEPA_Name='Example Ltd', SEPA_IBAN='IE29AIBK93115212345678', SEPA_BIC='AIBKIE2D';" +
                 "INSERT INTO tblCustomers(ACCOUNT_REF, NAME) VALUES('ABC01', 'Abbey & Sons'), ('BRO01', 'Brown Ltd'), ('CAR01', 'Carey Ltd');" +
                 "INSERT INTO tblCustDD(Cust_Code, Cust_Active, Cust_BankName, Cust_IBAN, Cust_BIC, Cust_ManDate) VALUES" +
                 " ('ABC01', 1, 'MANDATE-ABC01', 'IE64IRCE92050112345678', 'IRCEIE2D', '2020-01-15 00:00:00')," +
                 " ('BRO01', 1, 'MANDATE-BRO01', 'IE02BOFI90001712345678', 'BOFIIE2D', '2019-06-30 00:00:00')," +
                 " ('CAR01', 1, 'MANDATE-CAR01', NULL, 'BOFIIE2D', '2019-06-30 00:00:00');" +
                 "INSERT INTO tblTrans(D_CCode, D_TDate, D_Value, D_SEPARunNumber, D_TransCode, D_Processed) VALUES" +
                 " ('ABC01', '2026-12-01 00:00:00', 100, 5, '01', 0), ('BRO01', '2026-12-01 00:00:00', 250.5, 5, '17', 0), ('ABC01', '2026-11-01 00:00:00', 9, 4, '01', 1);" +
                 "INSERT INTO tblSEPATrans(S_CCode, S_TDate, S_Ref, S_Type, S_Value, S_IBalance, S_RunNumber) VALUES" +
                 " ('ABC01', '2026-11-20 00:00:00', 'INV1', 'SI', 60, 60, 5), ('ABC01', '2026-11-25 00:00:00', 'INV2', 'SI', 40, 40, 5), ('BRO01', '2026-11-25 00:00:00', 'INV3', 'SI', 250.5, 250.5, 5)");
            // With CAR01 the run 5 total is 100 + 250.5 + 30 = 380.50.
            if (withIncomplete)
                Exec("INSERT INTO tblTrans(D_CCode, D_TDate, D_Value, D_SEPARunNumber, D_TransCode, D_Processed) VALUES ('CAR01', '2026-12-01 00:00:00', 30, 5, '17', 0)");
        }

        /// <summary>
        /// Asserts the run is the only entry, so processed run 4 must not be offered.
        /// </summary>
        static void ChooseRun(Form form, int run)
        {
            var runs = Find<ComboBox>(form, "cobRun");
            Assert.Equal(new object[] { run }, runs.Items.Cast<object>());
            runs.SelectedIndex = 0;
            // Lets the selection handlers fill the form before the test reads it.
            Application.DoEvents();
        }

        [Fact]
        public void SepaMaintenanceListsEditsDeletesAndOpensDetailsAndMissingInformation()
        {
            AddRun(true);
            var main = Show(new frmMain());
            // Opens the form through its menu entry so it becomes the main window's active MDI
            // child; only drop-down items are searched.
            main.MainMenuStrip.Items.Cast<ToolStripMenuItem>().SelectMany(m => m.DropDownItems.Cast<ToolStripItem>()).Single(m => m.Name == "mnuSepaRunEdit").PerformClick();
            Application.DoEvents();
            var edit = Assert.IsType<frmSepaRunEdit>(main.ActiveMdiChild);
            // Clicked before a run is chosen, giving "Please select a run number".
            Click(edit, "button1");
            ChooseRun(edit, 5);
            var grid = Find<DataGridView>(edit, "dgvSEPARun");
            // Column 1 holds the customer code.
            Assert.Equal(new[] { "ABC01", "BRO01", "CAR01" }, grid.Rows.Cast<DataGridViewRow>().Select(r => r.Cells[1].Value));
            Assert.Equal("Total: 380.50", Find<Label>(edit, "lblTotal").Text);

            // Column 8 is the trans code: "17" is accepted and written to tblTrans at once, while
            // "5" is refused with a message and BRO01 keeps its 17.
            grid.Rows[0].Cells[8].Value = "17";
            grid.Rows[1].Cells[8].Value = "5";
            Assert.Equal("17", Scalar("SELECT D_TransCode FROM tblTrans WHERE D_CCode='ABC01' AND D_SEPARunNumber=5"));
            Assert.Equal("17", Scalar("SELECT D_TransCode FROM tblTrans WHERE D_CCode='BRO01'"));

            // Column 10 opens the details form for that row's customer; its two rows are INV1 and
            // INV2.
            ClickCell(grid, 10, 0);
            Application.DoEvents();
            var details = main.MdiChildren.OfType<frmRunDetails>().Single();
            Assert.Equal("Details of ABC01 -- Abbey & Sons for Run: 5", details.Text);
            Assert.Equal(2, Find<DataGridView>(details, "dgvSepaDetails").Rows.Count);

            // With a run chosen, the same button opens the missing-information report instead.
            Click(edit, "button1");
            var missing = main.MdiChildren.OfType<frmMissingInfo>().Single();
            var row = Find<DataGridView>(missing, "dgvMissing").Rows.Cast<DataGridViewRow>().Single();
            // Only CAR01 is reported: its value comes back as the double 30.0 and its IBAN cell as
            // DBNull.
            Assert.Equal(new object[] { "CAR01", "Carey Ltd", 30.0, "MANDATE-CAR01", System.DBNull.Value, "BOFIIE2D" }, row.Cells.Cast<DataGridViewCell>().Take(6).Select(c => c.Value));
            // A non-zero alpha shows a colour was set on the reported row.
            Assert.NotEqual(0, row.Cells[0].InheritedStyle.ForeColor.A);

            // Column 11 cancels BRO01's payment; the harness answers Yes to the confirmation, its
            // rows go from both tables, and the total falls to 380.50 - 250.50 = 130.00.
            ClickCell(grid, 11, 1);
            Application.DoEvents();
            Assert.Equal(new[] { "Please select a run number", "Please enter either 01 or 17, 01 is for First Time and 17 is for Recurring", "This will cancel the payment for this customer, continue ?" }, Messages);
            Assert.Equal(0L, Scalar("SELECT count(*) FROM tblTrans WHERE D_CCode='BRO01'"));
            Assert.Equal(0L, Scalar("SELECT count(*) FROM tblSEPATrans WHERE S_CCode='BRO01'"));
            Assert.Equal(new[] { "ABC01", "CAR01" }, grid.Rows.Cast<DataGridViewRow>().Select(r => r.Cells[1].Value));
            Assert.Equal("Total: 130.00", Find<Label>(edit, "lblTotal").Text);
        }

        [Fact]
        public void RunDetailsDeleteALineAndEditABalance()
        {
            // Without CAR01, ABC01's details show INV1 and INV2 totalling 60 + 40.
            AddRun(false);
            var details = Show(new frmRunDetails("ABC01", "Abbey & Sons", 5));
            var grid = Find<DataGridView>(details, "dgvSepaDetails");
            Assert.Equal("Total: 100.00", Find<Label>(details, "lblTotal").Text);

            // The first delete is answered No and removes nothing; the second uses the default
            // Yes.
            Answers.Enqueue(DialogResult.No);
            ClickCell(grid, 7, 0);
            Assert.Equal(2L, Scalar("SELECT count(*) FROM tblSEPATrans WHERE S_CCode='ABC01'"));
            // Deleting INV1 takes 60 off the run 5 debit: 100 - 60 = 40.
            ClickCell(grid, 7, 0);
            Assert.Equal(new[] { "INV2" }, grid.Rows.Cast<DataGridViewRow>().Select(r => r.Cells[2].Value));
            Assert.Equal(new object[] { "INV2" }, Query("SELECT S_Ref FROM tblSEPATrans WHERE S_CCode='ABC01'").Rows.Cast<DataRow>().Select(r => r[0]));
            Assert.Equal(40.0, Scalar("SELECT D_Value FROM tblTrans WHERE D_CCode='ABC01' AND D_SEPARunNumber=5"));
            Assert.Equal("Total: 40.00", Find<Label>(details, "lblTotal").Text);

            // Column 6 is the balance; the edit is written to S_IBalance and the run 5 D_Value is
            // recomputed, while run 4's 9 is left unchanged.
            grid.Rows[0].Cells[6].Value = 25.5;
            Assert.Equal(25.5, Scalar("SELECT S_IBalance FROM tblSEPATrans WHERE S_Ref='INV2'"));
            Assert.Equal(25.5, Scalar("SELECT D_Value FROM tblTrans WHERE D_CCode='ABC01' AND D_SEPARunNumber=5"));
            Assert.Equal(9.0, Scalar("SELECT D_Value FROM tblTrans WHERE D_SEPARunNumber=4"));
            Assert.Equal("Total: 25.50", Find<Label>(details, "lblTotal").Text);
            // Both messages are the delete confirmations; the balance edit raises none.
            Assert.Equal(2, Messages.Count);
        }

        static XmlNamespaceManager Ns(XmlDocument doc)
        {
            var ns = new XmlNamespaceManager(doc.NameTable);
            ns.AddNamespace("p", Pain);
            return ns;
        }

        [Fact]
        public void CreateFileWritesFirstAndRecurringPain008Files()
        {
            AddRun(false);
            // The output folder is created under Dir before the form writes into it.
            GVSEPA.SetXMLLoc(Path.Combine(Dir, "out"));
            Directory.CreateDirectory(GVSEPA.XMLLoc);
            var create = Show(new frmCreateFile());
            // Clicked before a run is chosen, giving the first message.
            Click(create, "btnCreate");
            ChooseRun(create, 5);
            Click(create, "btnCreate");

            Assert.Equal("Please select a run number", Messages[0]);
            // Only the opening words are checked.
            Assert.StartsWith("Two files Created", Messages[1]);
            // Sorted by path, so the FRST file comes before the RCUR file.
            var files = Directory.GetFiles(GVSEPA.XMLLoc).OrderBy(f => f).ToArray();
            Assert.Equal(2, files.Length);
            // Each run splits into one file per sequence type, each holding one transaction; "&"
            // in the debtor name is expected as "+".
            foreach (var (file, seq, amount, mandate, date, iban, bic, name) in new[]
            {
                (files[0], "FRST", "100.00", "MANDATE-ABC01", "2020-01-15", "IE64IRCE92050112345678", "IRCEIE2D", "Abbey + Sons"),
                (files[1], "RCUR", "250.50", "MANDATE-BRO01", "2019-06-30", "IE02BOFI90001712345678", "BOFIIE2D", "Brown Ltd"),
            })
            {
                Assert.EndsWith("RUN5" + seq + "PAIN008.xml", file);
                // An empty namespace declaration would move child elements out of the pain
                // namespace, and the XPath below would then miss them.
                Assert.DoesNotContain("xmlns=\"\"", File.ReadAllText(file));
                var doc = new XmlDocument();
                doc.Load(file);
                var ns = Ns(doc);
                string Text(string path) => doc.SelectSingleNode("/p:Document/p:CstmrDrctDbtInitn/" + path, ns).InnerText;
                Assert.Equal("1", Text("p:GrpHdr/p:NbOfTxs"));
                Assert.Equal(amount, Text("p:GrpHdr/p:CtrlSum"));
                Assert.Equal("IE98ZZZ123456", Text("p:GrpHdr/p:InitgPty/p:Id/p:OrgId/p:Othr/p:Id"));
                Assert.Equal("1", Text("p:PmtInf/p:NbOfTxs"));
                Assert.Equal(amount, Text("p:PmtInf/p:CtrlSum"));
                Assert.Equal(seq, Text("p:PmtInf/p:PmtTpInf/p:SeqTp"));
                // The requested collection date is six days ahead for FRST and three for RCUR,
                // counted from today.
                Assert.Equal(System.DateTime.Now.AddDays(seq == "FRST" ? 6 : 3).ToString("yyyy-MM-dd"), Text("p:PmtInf/p:ReqdColltnDt"));
                Assert.Equal("Example Ltd", Text("p:PmtInf/p:Cdtr/p:Nm"));
                Assert.Equal("IE29AIBK93115212345678", Text("p:PmtInf/p:CdtrAcct/p:Id/p:IBAN"));
                Assert.Equal("AIBKIE2D", Text("p:PmtInf/p:CdtrAgt/p:FinInstnId/p:BIC"));
                string tx = "p:PmtInf/p:DrctDbtTxInf/";
                Assert.Equal(amount, Text(tx + "p:InstdAmt"));
                Assert.Equal(mandate, Text(tx + "p:DrctDbtTx/p:MndtRltdInf/p:MndtId"));
                Assert.Equal(date, Text(tx + "p:DrctDbtTx/p:MndtRltdInf/p:DtOfSgntr"));
                // The creditor ID appears both in the group header and inside each transaction.
                Assert.Equal("IE98ZZZ123456", Text(tx + "p:DrctDbtTx/p:CdtrSchmeId/p:Id/p:PrvtId/p:Othr/p:Id"));
                Assert.Equal(bic, Text(tx + "p:DbtrAgt/p:FinInstnId/p:BIC"));
                Assert.Equal(name, Text(tx + "p:Dbtr/p:Nm"));
                Assert.Equal(iban, Text(tx + "p:DbtrAcct/p:Id/p:IBAN"));
            }
        }

        [Fact]
        public void CreateFileRefusesARunWithMissingInformation()
        {
            // CAR01 has no IBAN, so run 5 has missing information.
            AddRun(true);
            GVSEPA.SetXMLLoc(Path.Combine(Dir, "out"));
            Directory.CreateDirectory(GVSEPA.XMLLoc);
            var create = Show(new frmCreateFile());
            ChooseRun(create, 5);
            Click(create, "btnCreate");
            // The IBAN is supplied but the name is cleared, so the second click still finds
            // information missing.
            Exec("UPDATE tblCustDD SET Cust_IBAN='IE02BOFI90001712345679' WHERE Cust_Code='CAR01'; UPDATE tblCustomers SET NAME=NULL WHERE ACCOUNT_REF='CAR01'");
            Click(create, "btnCreate");

            // Both clicks give the same refusal and no file is written.
            Assert.Equal(Enumerable.Repeat("Essential Information missing please review the report under SEPA -> SEPA Maintenance", 2), Messages);
            Assert.Empty(Directory.GetFiles(GVSEPA.XMLLoc));
        }
    }
}
