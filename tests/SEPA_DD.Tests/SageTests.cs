/*
 * Drives the Sage forms against a company folder of tab-separated files and checks what reaches
 * the test database. Company writes customers.tsv and headers.tsv, SetSage points the preferences
 * at a folder, and Rows turns query results into pipe-joined strings for comparison. The refresh
 * test depends on three clicks in order: no Sage preferences, a folder that does not exist, then
 * the real folder, each adding dialogs to Messages. The posting test checks both the receipt line
 * appended to headers.tsv and the processed flag left in tblTrans.
 */
using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace SEPA_DD.Tests
{
    public class SageTests : UiTest
    {
        /// <summary>
        /// SetSage writes this into tblPreferences, where the refresh and posting forms read it.
        /// </summary>
        const string Version = "Sage Line 50 2015 (Version 21)";

        /// <summary>A Sage company folder with customers A001 and B002 (no name) and the given headers.</summary>
        string Company(params string[] headers)
        {
            // The folder sits under the per-test Dir, so it is removed with it.
            string folder = Path.Combine(Dir, "company");
            Directory.CreateDirectory(folder);
            // B002 has only its reference, and the refresh test expects its NAME as a single space
            // with the other fields null.
            File.WriteAllLines(Path.Combine(folder, "customers.tsv"), new[] {
                "ACCOUNT_REF\tNAME\tADDRESS_1\tADDRESS_2\tADDRESS_3\tADDRESS_4\tADDRESS_5",
                "A001\tAbbey Stores\t1 Main St\tCork\t\t\t",
                "B002\t\t\t\t\t\t" });
            // The header line is always written, so Company() with no arguments yields a one-line
            // file; the posting test skips that line.
            File.WriteAllLines(Path.Combine(folder, "headers.tsv"),
                new[] { "TYPE\tACCOUNT_REF\tDATE\tINV_REF\tDETAILS\tNET_AMOUNT\tTAX_AMOUNT\tAMOUNT_PAID\tDELETED_FLAG" }.Concat(headers));
            return folder;
        }

        void SetSage(string company)
        {
            // UPDATE changes existing rows only, so these preference names must already exist in
            // the schema built from SEPADD.sql.
            foreach (var pref in new[] { ("Sage Version", Version), ("Sage Company", company), ("Sage Username", "manager"), ("Sage Bank Account", "1200") })
                Exec("UPDATE tblPreferences SET DataText='" + pref.Item2 + "' WHERE Name='" + pref.Item1 + "'");
        }

        string[] Rows(string sql)
        {
            // DBNull becomes "null" so expected strings can show empty columns; other values use
            // ToString, which is why dates are expected as 15/01/2026 00:00:00.
            return Query(sql).Rows.Cast<DataRow>().Select(r => string.Join("|", r.ItemArray.Select(v => v is DBNull ? "null" : v))).ToArray();
        }

        [Fact]
        public void RefreshFromSageLoadsCustomersAndOpenItems()
        {
            // Columns follow headers.tsv: type, account, date, reference, details, net, tax, paid,
            // deleted flag; e.g. 100.004 + 20.003 = 120.007, rounded to 120.01, less 50 paid gives
            // 70.01.
            string company = Company(
                "1\tA001\t2026-01-15\tINV1\tGoods\t100.004\t20.003\t50\t0",   // gross rounded: 120.01, balance 70.01
                "3\tA001\t2026-01-20\t\t\t30\t0\t10\t0",                       // flipped; no ref gives 0
                "2\tB002\t2026-01-25\tCR1\tCredit\t5\t1\t0\t0",                // flipped
                "1\tB002\t2026-01-21\tINV2\tPaid\t50\t10\t60\t0",              // fully paid
                "1\tB002\t2026-01-24\tINV4\tNearly\t99.999\t0\t100\t0",        // paid once rounded
                "1\tA001\t2026-01-22\tINV3\tGone\t10\t0\t0\t1",                // deleted
                "6\tA001\t2026-01-23\tPI1\tPurchase\t10\t0\t0\t0",             // not a sales type
                "0\tA001\t2026-01-23\tX\tNone\t10\t0\t0\t0");
            // One stale customer and one stale transaction that a successful refresh must remove.
            Exec("INSERT INTO tblCustomers(ACCOUNT_REF, NAME) VALUES('OLD', 'Old'); INSERT INTO tblSalTrans(T_CCode) VALUES('OLD')");
            var form = Show(new frmSage());

            Click(form, "btmRefresh");
            // Without Sage preferences the refresh leaves tblCustomers alone, so the OLD row is
            // still counted.
            Assert.Equal(1L, Scalar("SELECT count(*) FROM tblCustomers"));
            SetSage(Path.Combine(Dir, "wrong company"));   // connect fails after the deletes
            Click(form, "btmRefresh");
            // One customer plus one transaction: the failed connection leaves both OLD rows in
            // place.
            Assert.Equal(2L, Scalar("SELECT (SELECT count(*) FROM tblCustomers) + (SELECT count(*) FROM tblSalTrans)"));
            // Only the start is checked because the text goes on with the folder path; the full
            // list below reuses Messages[1] for that reason.
            Assert.StartsWith("Sage company folder not found", Messages[1]);

            SetSage(company);
            Click(form, "btmRefresh");

            // The missing-preferences notice, the folder error and the failure summary from the
            // second click, then the finish notice of the third.
            Assert.Equal(new[] { "Please set Sage details in Preferences", Messages[1], "Sage Refresh not Completed Successfully", "Refresh Finished" }, Messages);
            Assert.Equal(new[] { "A001|Abbey Stores|1 Main St|Cork|null|null|null", "B002| |null|null|null|null|null" },
                Rows("SELECT * FROM tblCustomers ORDER BY ACCOUNT_REF"));
            // Only unpaid, undeleted types 1 to 3 remain; types 2 and 3 are negated (receipt 30
            // paid 10 becomes -30, -10, balance -20), and INV4's 99.999 rounds to 100, equal to
            // the amount paid, so it drops out.
            Assert.Equal(new[] {
                "A001|15/01/2026 00:00:00|INV1|Goods|Sales Invoice|120.01|50|70.01",
                "A001|20/01/2026 00:00:00|0|null|Sales Receipt|-30|-10|-20",
                "B002|25/01/2026 00:00:00|CR1|Credit|Sales Credit|-6|0|-6" },
                Rows("SELECT T_CCode, T_Date, T_InvRef, T_Desc, T_Type, T_Amount, T_AmountPaid, T_Balance FROM tblSalTrans ORDER BY T_Date"));
        }

        [Fact]
        public void PostPaymentsToSageAddsReceiptsAndMarksThemPosted()
        {
            // headers.tsv starts with only its header line; posted receipts are appended after it.
            string company = Company();
            // Run 5 holds an existing account, an account absent from customers.tsv and a zero
            // value; run 4 is a separate, earlier run.
            Exec("INSERT INTO tblTrans(D_CCode, D_TDate, D_Value, D_SEPARunNumber) VALUES" +
                 "('A001', '2026-03-01 00:00:00', 120.01, 5), ('ZZZ99', '2026-03-01 00:00:00', 40, 5), ('B002', '2026-03-01 00:00:00', 0, 5), ('B002', '2026-02-01 00:00:00', 9, 4)");
            var form = Show(new frmPostPayments());
            var run = Find<ComboBox>(form, "cobRun");
            // Runs are listed newest first, each number once.
            Assert.Equal(new object[] { 5, 4 }, run.Items.Cast<object>());

            // Three clicks in turn: no run chosen, run chosen but no Sage preferences, then both
            // set.
            Click(form, "btnPostPayments");
            run.SelectedItem = 5;
            Click(form, "btnPostPayments");
            SetSage(company);
            Click(form, "btnPostPayments");

            Assert.Equal(new[] { "Please select run number", "Please complete Sage details in Preferences", "Post back Finished" }, Messages);
            // Only A001 is posted: a type 4 Sales Receipt dated from D_TDate, with the run number
            // in the details.
            Assert.Equal(new[] { "4\tA001\t2026-03-01\tDD Run No: 5\tSales Receipt\t120.01\t0\t0\t0" },
                File.ReadAllLines(Path.Combine(company, "headers.tsv")).Skip(1));
            // AR_Porcessed turns true only for the posted row; the unknown account, the zero value
            // and the run 4 row stay false.
            Assert.Equal(new[] { "A001|True", "ZZZ99|False", "B002|False", "B002|False" },
                Rows("SELECT D_CCode, AR_Porcessed FROM tblTrans ORDER BY D_ID"));
        }
    }
}
