/*
 * Drives frmProcess through its preview and process buttons against a seeded database, then checks
 * the report viewer's label and grid, the message shown, and the rows the run writes. ShowWithRun
 * seeds the data and picks a customer type. Each test then clicks one button and reads back the
 * form or the tables through the UiTest helpers.
 */
using System;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace SEPA_DD.Tests
{
    public class ProcessTests : UiTest
    {
        /// <summary>
        /// Retail customers ABB (first debit, an item on the process date and one after it), BRO
        /// and CRE (in credit overall); DOR inactive; TRD of type Trade. Run number 5.
        /// </summary>
        frmProcess ShowWithRun(string type)
        {
            // The company name holds an ampersand so the report label is checked to show it as
            // plain text. INV3 falls after the process date, and CRE's credit note outweighs its
            // invoice.
            Exec("UPDATE tblSEPA SET SEPA_Name='Example & Co', SEPA_RunNo=5;" +
                 "INSERT INTO tblCustType(CustType) VALUES('Retail'); INSERT INTO tblCustType(CustType) VALUES('Trade');" +
                 "INSERT INTO tblCustomers(ACCOUNT_REF, NAME) VALUES('ABB', 'Abbey Stores'), ('BRO', 'Brown Ltd'), ('CRE', 'Credit Co'), ('DOR', 'Dormant Ltd'), ('TRD', 'Trade Ltd');" +
                 "INSERT INTO tblCustDD(Cust_Code, Cust_Active, Cust_FirstDD, Cust_Type, Cust_BankName, Cust_IBAN, Cust_BIC) VALUES" +
                 " ('ABB', 1, 1, 'Retail', 'M-ABB', 'IE29AIBK93115212345678', 'AIBKIE2D'), ('BRO', 1, 0, 'Retail', 'M-BRO', '', NULL)," +
                 " ('CRE', 1, 1, 'Retail', 'M-CRE', NULL, NULL), ('DOR', 0, 0, 'Retail', 'M-DOR', NULL, NULL), ('TRD', 1, 0, 'Trade', 'M-TRD', NULL, NULL);" +
                 "INSERT INTO tblSalTrans(T_CCode, T_Date, T_InvRef, T_Desc, T_Type, T_Amount, T_AmountPaid, T_Balance) VALUES" +
                 " ('ABB', '2026-03-31 00:00:00', 'INV1', 'Goods', '1', 100.006, 0, 100.006), ('ABB', '2026-03-01 00:00:00', 'INV2', 'More', '1', 50, 20, 30)," +
                 " ('ABB', '2026-04-01 00:00:00', 'INV3', 'Later', '1', 999, 0, 999), ('BRO', '2026-02-15 00:00:00', 'INV4', 'Goods', '1', 40.5, 0, 40.5)," +
                 " ('CRE', '2026-03-02 00:00:00', 'INV5', 'Goods', '1', 50, 0, 50), ('CRE', '2026-03-03 00:00:00', 'CRN1', 'Credit', '2', -80, 0, -80)," +
                 " ('DOR', '2026-03-04 00:00:00', 'INV6', 'Goods', '1', 70, 0, 70), ('TRD', '2026-03-05 00:00:00', 'INV7', 'Goods', '1', 60, 0, 60)");
            var form = Show(new frmProcess());
            // The picker's value carries the time of day the user opened it.
            Find<DateTimePicker>(form, "dtpProcessDate").Value = new DateTime(2026, 3, 31, 15, 45, 0);
            // The type chosen here ("All" or "Retail") decides whether TRD, of type Trade, is
            // taken into the run.
            Find<ComboBox>(form, "cobCustType").SelectedItem = type;
            return form;
        }

        [Fact]
        public void PreviewShowsCompanyRunAndCustomersOwingUpToTheDate()
        {
            var form = ShowWithRun("All");
            Click(form, "cmdPreview");

            Assert.Empty(Messages);
            Assert.Equal("rptCompany: Example & Co" + Environment.NewLine + "rptRunDetails: Details of SEPA Run Number: 5", Find<Label>(form, "lblReportParameters").Text);
            var grid = Find<DataGridView>(form, "dgvReportRows");
            Assert.Equal(new[] { "CustCode", "Name", "Amount", "Paid", "Balance", "Cust_FirstDD" }, grid.Columns.Cast<DataGridViewColumn>().Select(c => c.Name), StringComparer.OrdinalIgnoreCase);
            var rows = grid.Rows.Cast<DataGridViewRow>().Select(r => r.Cells.Cast<DataGridViewCell>().Select(c => c.Value).ToArray()).ToArray();
            // ABB sums INV1 and INV2 only: 100.006 + 50 = 150.006 with 20 paid, leaving 130.006.
            // INV3, dated the day after, is left out, while INV1 at midnight on the process date
            // is kept. CRE (50 − 80 = −30) and inactive DOR give no row.
            Assert.Equal(3, rows.Length);
            Assert.Equal(new object[] { "ABB", "Abbey Stores", 150.006, 20.0, 130.006, true }, rows[0]);
            Assert.Equal(new object[] { "BRO", "Brown Ltd", 40.5, 0.0, 40.5, false }, rows[1]);
            Assert.Equal("TRD", rows[2][0]);
        }

        [Fact]
        public void ProcessWritesTheRunForOneTypeAndMovesTheCounterOn()
        {
            var form = ShowWithRun("Retail");
            Click(form, "cmdProcess");

            Assert.Equal("Process Finished Successfully" + Environment.NewLine + Environment.NewLine + "SEPA Run Number :5" + Environment.NewLine + "Note this number, you will need it to create SEPA file", Messages.Single());
            var trans = Query("SELECT D_CCode, D_TDate, D_Value, D_BankName, D_BIC, D_IBAN, D_SEPARunNumber, D_TransCode FROM tblTrans ORDER BY D_CCode").Rows.Cast<DataRow>().Select(r => r.ItemArray).ToArray();
            Assert.Equal(2, trans.Length);
            // The debit value is ABB's balance 130.006 rounded to two places, 130.01. ABB, flagged
            // for a first debit, carries code 01, while BRO carries 17.
            Assert.Equal(new object[] { "ABB", new DateTime(2026, 3, 31), 130.01, "M-ABB", "AIBKIE2D", "IE29AIBK93115212345678", 5, "01" }, trans[0]);
            // BRO's empty IBAN and null BIC both come back as DBNull.
            Assert.Equal(new object[] { "BRO", new DateTime(2026, 3, 31), 40.5, "M-BRO", DBNull.Value, DBNull.Value, 5, "17" }, trans[1]);
            // Every item up to the date of each Retail customer is recorded, CRE's included,
            // although CRE gets no debit row. INV1's balance is stored rounded to 100.01, while
            // its value keeps 100.006.
            Assert.Equal(new[] { "ABB INV1 2026-03-31 100.006 100.01 5", "ABB INV2 2026-03-01 50.0 30.0 5", "BRO INV4 2026-02-15 40.5 40.5 5", "CRE CRN1 2026-03-03 -80.0 -80.0 5", "CRE INV5 2026-03-02 50.0 50.0 5" },
                Query("SELECT S_CCode || ' ' || S_Ref || ' ' || date(S_TDate) || ' ' || S_Value || ' ' || S_IBalance || ' ' || S_RunNumber FROM tblSEPATrans ORDER BY S_CCode, S_Ref").Rows.Cast<DataRow>().Select(r => (string)r[0]));
            // The run counter moves from 5 to 6 once the run is written.
            Assert.Equal(6, Convert.ToInt32(Scalar("SELECT SEPA_RunNo FROM tblSEPA")));
            // Only ABB's first-debit flag is cleared; CRE keeps its flag since it was not debited.
            Assert.Equal("ABB 0 BRO 0 CRE 1 DOR 0 TRD 0", string.Join(" ", Query("SELECT Cust_Code, Cust_FirstDD FROM tblCustDD ORDER BY Cust_Code").Rows.Cast<DataRow>().Select(r => r[0] + " " + ((bool)r[1] ? 1 : 0))));
        }
    }
}
