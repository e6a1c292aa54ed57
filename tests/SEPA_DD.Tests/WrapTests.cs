/*
 * Tests that the WRAP refresh form copies customers and open billings from a WRAP database, and
 * that the WRAP and MASC posting forms write one SEPA run's collections back into a billing
 * database. Each billing database is built by MakeBillingDb from the same stubs/WRAP/billing.sql
 * script plus test rows, and its path is stored under the named preference. Each test first clicks
 * with no path set to check the prompt, then builds the database and clicks again. The Messages
 * list is checked in click order, and Rows turns query results into arrays so whole tables compare
 * at once.
 */
using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace SEPA_DD.Tests
{
    public class WrapTests : UiTest
    {
        /// <summary>A WRAP or MASC database made from stubs/WRAP/billing.sql, its path set as the preference.</summary>
        string MakeBillingDb(string preference, string sql)
        {
            // Spaces become underscores, so "WRAP Database" gives WRAP_Database.mdb in Dir.
            string path = Path.Combine(Dir, preference.Replace(' ', '_') + ".mdb");
            // The test rows are appended to the schema script so both run in one Exec against the
            // new file.
            Exec(File.ReadAllText(Path.Combine(LicenceServer.Root, "stubs", "WRAP", "billing.sql")) + sql, path);
            // Until this update runs, the forms report that the database location is unset.
            Exec("UPDATE tblPreferences SET DataText='" + path + "' WHERE Name='" + preference + "'");
            return path;
        }

        /// <summary>
        /// One item array per row lets Assert.Equal compare values in column order, DBNull
        /// included.
        /// </summary>
        static object[][] Rows(DataTable table)
        {
            return table.Rows.Cast<DataRow>().Select(r => r.ItemArray).ToArray();
        }

        [Fact]
        public void RefreshFromWrapCopiesCustomersAndOpenBillingsOfActiveCustomers()
        {
            // OLD01 and its transaction are absent from the final tables, so the refresh replaces
            // local customers and sales lines instead of merging. BRO01 is marked inactive to test
            // the billing filter.
            Exec("INSERT INTO tblCustomers(ACCOUNT_REF, NAME) VALUES('OLD01', 'Gone Ltd'); INSERT INTO tblSalTrans(T_CCode, T_Amount) VALUES('OLD01', 5);" +
                 "INSERT INTO tblCustDD(Cust_Code, Cust_Active) VALUES('ABC01', 1); INSERT INTO tblCustDD(Cust_Code, Cust_Active) VALUES('BRO01', 0)");
            var form = Show(new frmWRAP());
            Click(form, "btnWRAP");
            Assert.Equal(new[] { "Please set the WRAP Database location in Preference" }, Messages);

            MakeBillingDb("WRAP Database",
                "INSERT INTO tblCustomers VALUES('ABC01', 'Abbey Stores', 'Main St', NULL, '', 'Ennis', 'Clare');" +
                "INSERT INTO tblCustomers(ID, CompanyName) VALUES('BRO01', 'Brown Ltd');" +
                "INSERT INTO tblBillings(BID, CCode, TDate, Ref, Type, Details, Value, IBalance) VALUES(7, 'ABC01', '2026-03-01 00:00:00', 1001, 'IN', 'March', 200.5, 150.25);" +
                "INSERT INTO tblBillings(BID, CCode, TDate, Ref, Type, Value, IBalance) VALUES(8, 'ABC01', '2026-02-01 00:00:00', 1000, 'IN', 80, 0);" +
                "INSERT INTO tblBillings(BID, CCode, TDate, Ref, Type, Value, IBalance) VALUES(9, 'BRO01', '2026-03-01 00:00:00', 1002, 'IN', 60, 60)");
            Click(form, "btnWRAP");

            Assert.Equal(new[] { "Please set the WRAP Database location in Preference", "Refresh Finished" }, Messages);
            // The NULL address line and the empty-string one both read back as DBNull, and BRO01's
            // unset columns stay DBNull.
            Assert.Equal(new[] {
                new object[] { "ABC01", "Abbey Stores", "Main St", DBNull.Value, DBNull.Value, "Ennis", "Clare" },
                new object[] { "BRO01", "Brown Ltd", DBNull.Value, DBNull.Value, DBNull.Value, DBNull.Value, DBNull.Value } },
                Rows(Query("SELECT * FROM tblCustomers ORDER BY ACCOUNT_REF")));
            // Only billing 7 is copied: 8 has no balance left and 9 belongs to inactive BRO01. Its
            // Ref reads back as text, and 50.25 is 200.5 minus the open 150.25.
            Assert.Equal(new[] { new object[] { 7L, "ABC01", new DateTime(2026, 3, 1), "1001", "March", "IN", 200.5, 50.25, 150.25 } },
                Rows(Query("SELECT * FROM tblSalTrans")));
        }

        /// <summary>
        /// Run 3 collects 150.25 from ABC01 against billings 7 and 8 and 60 from BRO01 against
        /// billing 9; run 4 (also offered) and run 2 (offered no longer) touch billing 7 too.
        /// </summary>
        void PostsRunBack(Form form, string preference, string program)
        {
            Exec("INSERT INTO tblTrans(D_CCode, D_TDate, D_Value, D_SEPARunNumber, D_Processed) VALUES('ABC01', '2026-03-10 00:00:00', 150.25, 3, 0);" +
                 "INSERT INTO tblTrans(D_CCode, D_TDate, D_Value, D_SEPARunNumber, D_Processed) VALUES('BRO01', '2026-03-10 00:00:00', 60, 3, 0);" +
                 "INSERT INTO tblTrans(D_CCode, D_TDate, D_Value, D_SEPARunNumber, D_Processed) VALUES('ABC01', '2026-04-10 00:00:00', 9, 4, 0);" +
                 "INSERT INTO tblTrans(D_CCode, D_TDate, D_Value, D_SEPARunNumber, D_Processed) VALUES('ABC01', '2026-02-10 00:00:00', 9, 2, 1);" +
                 "INSERT INTO tblSEPATrans(S_CCode, S_BIB, S_IBalance, S_RunNumber) VALUES('ABC01', 7, 100.25, 3);" +
                 "INSERT INTO tblSEPATrans(S_CCode, S_BIB, S_IBalance, S_RunNumber) VALUES('ABC01', 8, 50, 3);" +
                 "INSERT INTO tblSEPATrans(S_CCode, S_BIB, S_IBalance, S_RunNumber) VALUES('BRO01', 9, 60, 3);" +
                 "INSERT INTO tblSEPATrans(S_CCode, S_BIB, S_IBalance, S_RunNumber) VALUES('ABC01', 7, 9, 4)");
            Show(form);
            var runs = Find<ComboBox>(form, "cobRun");
            // Run 2 is left out because its tblTrans row is already processed, and the remaining
            // runs are listed highest first.
            Assert.Equal(new object[] { 4, 3 }, runs.Items.Cast<object>());
            // With nothing selected, the form only asks for a run.
            Click(form, "btnPostPayments");
            runs.SelectedItem = 3;
            Click(form, "btnPostPayments");
            string path = MakeBillingDb(preference,
                "INSERT INTO tblBillings(BID, CCode, TDate, Ref, Type, Value, IBalance) VALUES(7, 'ABC01', '2026-03-01 00:00:00', 1001, 'IN', 200.5, 150.25);" +
                "INSERT INTO tblBillings(BID, CCode, TDate, Ref, Type, Value, IBalance) VALUES(8, 'ABC01', '2026-02-01 00:00:00', 1000, 'IN', 80, 50);" +
                "INSERT INTO tblBillings(BID, CCode, TDate, Ref, Type, Value, IBalance) VALUES(9, 'BRO01', '2026-03-01 00:00:00', 1002, 'IN', 60, 60)");
            Click(form, "btnPostPayments");
            // This second click must change nothing. If the run were posted again, billing 7 would
            // drop from 50 to -50 and rows 12 and 13 would appear.
            Click(form, "btnPostPayments");

            Assert.Equal(new[] { "Please select run number", "Please set the " + program + " Database location in Preference", "Finished Payments", "Finished Payments" }, Messages);
            // Balances fall by the run 3 amounts: 150.25-100.25=50, 50-50=0 and 60-60=0, while run
            // 4's 9 on billing 7 is not applied. Each customer gets one payment row holding minus
            // its collected total, with Ref 0.
            Assert.Equal(new[] {
                new object[] { 7L, "ABC01", 50.0, 200.5, 1001, false },
                new object[] { 8L, "ABC01", 0.0, 80.0, 1000, false },
                new object[] { 9L, "BRO01", 0.0, 60.0, 1002, false },
                new object[] { 10L, "ABC01", 0.0, -150.25, 0, false },
                new object[] { 11L, "BRO01", 0.0, -60.0, 0, false } },
                Rows(Query("SELECT BID, CCode, IBalance, Value, Ref, AR_Processed FROM tblBillings ORDER BY BID", path)));
            // Payment rows take type PD, the run number in Details, and the collection date from
            // tblTrans.
            Assert.Equal(new[] { new object[] { "PD", "SEPA Run No: 3", new DateTime(2026, 3, 10) }, new object[] { "PD", "SEPA Run No: 3", new DateTime(2026, 3, 10) } },
                Rows(Query("SELECT Type, Details, TDate FROM tblBillings WHERE BID > 9", path)));
            // Only run 3's two tblTrans rows get AR_Porcessed set. Run 4 and the already processed
            // run 2 row stay false.
            Assert.Equal(new object[] { true, true, false, false },
                Query("SELECT AR_Porcessed FROM tblTrans ORDER BY D_ID").Rows.Cast<DataRow>().Select(r => r[0]));
        }

        [Fact]
        public void PostToWrapLowersBillingsAndAddsOnePaymentPerCustomerOnce()
        {
            PostsRunBack(new frmPostWrap(), "WRAP Database", "WRAP");
        }

        [Fact]
        public void PostToMascLowersBillingsAndAddsOnePaymentPerCustomerOnce()
        {
            // This is the same scenario as the WRAP test, with the prompt naming MASC.
            PostsRunBack(new frmPostMASC(), "MASC Database", "MASC");
        }
    }
}
