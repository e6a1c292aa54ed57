/*
 * Checks the preference, customer type and direct-debit customer forms by filling controls,
 * clicking buttons and reading the results back from tblPreferences, tblSEPA, tblCustType,
 * tblCustDD and tblCustomers. Pref reads one DataText value by preference name. Each expected
 * Messages list follows the order of the test's clicks, including the validation messages that
 * incomplete input raises.
 */
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace SEPA_DD.Tests
{
    public class SetupTests : UiTest
    {
        string Pref(string name)
        {
            // The name is placed into the SQL text; callers pass only fixed preference names.
            return Scalar("SELECT DataText FROM tblPreferences WHERE Name='" + name + "'").ToString();
        }

        [Fact]
        public void PreferencesSaveSageSepaMascAndWrapDetails()
        {
            var pref = Show(new frmPref());
            var tabs = Find<TabControl>(pref, "tabControl1");
            // Each section is saved with its own button on its own tab.
            tabs.SelectedTab = Find<TabPage>(pref, "tabSage");
            Find<ComboBox>(pref, "cobSageVersion").Text = "Sage Line 50 2015 (Version 21)";
            Find<TextBox>(pref, "txtSageCompany").Text = "/data/company";
            Find<TextBox>(pref, "txtSageUser").Text = "manager";
            Find<TextBox>(pref, "txtSageBank").Text = "1200";
            // Saving the Sage tab reports "Details changed successfully", unlike the other tabs.
            Click(pref, "btnSave");
            tabs.SelectedTab = Find<TabPage>(pref, "tabSepaComp");
            // Clicked with the SEPA fields empty, giving "Please fill all the details before
            // save".
            Click(pref, "btnSaveSepa");
            Find<TextBox>(pref, "txtSEPAUserID").Text = "IE98ZZZ123456";
            Find<TextBox>(pref, "txtSEPAName").Text = "Example Ltd";
            Find<TextBox>(pref, "txtSEPAIBAN").Text = "IE29AIBK93115212345678";
            Find<TextBox>(pref, "txtSEPABIC").Text = "AIBKIE2D";
            Find<TextBox>(pref, "txtSEPANextRun").Text = "7";
            Click(pref, "btnSaveSepa");
            tabs.SelectedTab = Find<TabPage>(pref, "tabMASC");
            Find<TextBox>(pref, "txtMASCData").Text = "/data/masc.mdb";
            Click(pref, "btnSaveMASC");
            tabs.SelectedTab = Find<TabPage>(pref, "tabWRAP");
            Find<TextBox>(pref, "txtWRAPData").Text = "/data/wrap.mdb";
            Click(pref, "btnWrapSave");

            Assert.Equal(new[] { "Details changed successfully", "Please fill all the details before save", "Details saved successfully", "Details saved successfully", "Details saved successfully" }, Messages);
            Assert.Equal("Sage Line 50 2015 (Version 21)", Pref("Sage Version"));
            Assert.Equal("/data/company", Pref("Sage Company"));
            // The password box was left untouched and is stored as an empty string.
            Assert.Equal("", Pref("Sage Password"));
            Assert.Equal("1200", Pref("Sage Bank Account"));
            Assert.Equal("/data/masc.mdb", Pref("MASC Database"));
            Assert.Equal("/data/wrap.mdb", Pref("WRAP Database"));
            var sepa = Query("SELECT SEPA_UserID, SEPA_RunNo, SEPA_IBAN, SEPA_BankName FROM tblSEPA").Rows[0];
            // The run number is stored as the integer 7, and SEPA_BankName is not set by this
            // form, so it stays DBNull.
            Assert.Equal(new object[] { "IE98ZZZ123456", 7, "IE29AIBK93115212345678", System.DBNull.Value }, sepa.ItemArray);

            // A new form reloads the saved values into its controls.
            var again = Show(new frmPref());
            Assert.Equal("/data/company", Find<TextBox>(again, "txtSageCompany").Text);
            Assert.Equal("7", Find<TextBox>(again, "txtSEPANextRun").Text);
        }

        [Fact]
        public void CustomerTypesAreAddedRenamedAndDeleted()
        {
            Exec("INSERT INTO tblCustType(CustType) VALUES('Retail'); INSERT INTO tblCustType(CustType) VALUES('Trade'); INSERT INTO tblCustType(CustType) VALUES('Old')");
            var form = Show(new frmCustType());
            var grid = Find<DataGridView>(form, "dgvCustType");
            var types = (DataTable)grid.DataSource;

            // The new row has a null key and the name Wholesale.
            types.Rows.Add(null, "Wholesale");
            // Renames Retail, the first row.
            grid.Rows[0].Cells[1].Value = "Retail Shops";
            grid.CurrentCell = grid.Rows[1].Cells[1];
            // Column 2 on row 2 deletes "Old".
            ClickCell(grid, 2, 2);
            // One save commits the addition, rename and deletion together, with a single message.
            Click(form, "cmdSave");

            Assert.Equal("Customer types updated successfully", Messages.Single());
            // Sorted by name: Old is gone and Trade is unchanged.
            Assert.Equal(new[] { "Retail Shops", "Trade", "Wholesale" },
                Query("SELECT CustType FROM tblCustType ORDER BY CustType").Rows.Cast<DataRow>().Select(r => (string)r[0]));
        }

        [Fact]
        public void DirectDebitCustomersAreListedFilteredAndAdded()
        {
            // OLD01 has a direct-debit record but no tblCustomers row, so it counts towards the
            // total without being listed.
            Exec("INSERT INTO tblCustomers(ACCOUNT_REF, NAME) VALUES('ABC01', 'Abbey Stores'); INSERT INTO tblCustomers(ACCOUNT_REF, NAME) VALUES('BRO01', 'Brown Ltd');" +
                 "INSERT INTO tblCustType(CustType) VALUES('Retail'); INSERT INTO tblCustDD(Cust_Code, Cust_Active, Cust_BankName, Cust_FirstDD) VALUES('OLD01', 1, 'OLD01', 1)");
            var form = Show(new frmNewCustomer());
            var grid = Find<DataGridView>(form, "dgvCust");
            // The grid lists customers that have no direct-debit record yet: ABC01 and BRO01.
            Assert.Equal(2, grid.Rows.Count);

            // Matching is case-insensitive on the name, so "brown" finds Brown Ltd.
            Find<TextBox>(form, "txtFilter").Text = "brown";
            Assert.Equal("BRO01", grid.Rows.Cast<DataGridViewRow>().Single().Cells[0].Value);

            // Five clicks: no code, code but no bank name, a complete BRO01, a repeated BRO01,
            // then a code absent from tblCustomers.
            Click(form, "btnAddNew");
            Find<TextBox>(form, "txtCustCode").Text = "BRO01";
            Click(form, "btnAddNew");
            Find<TextBox>(form, "txtBankName").Text = "MANDATE-BRO01";
            Find<TextBox>(form, "txtIBAN").Text = "IE29AIBK93115212345678";
            Find<TextBox>(form, "txtBIC").Text = "AIBKIE2D";
            // Index 0 is Retail, the only customer type.
            Find<ComboBox>(form, "cobCustType").SelectedIndex = 0;
            Click(form, "btnAddNew");
            Find<TextBox>(form, "txtCustCode").Text = "BRO01";
            Find<TextBox>(form, "txtBankName").Text = "OTHER";
            Find<TextBox>(form, "txtIBAN").Text = "IE29AIBK93115212345678";
            Find<TextBox>(form, "txtBIC").Text = "AIBKIE2D";
            Click(form, "btnAddNew");
            // A code with no tblCustomers row is still accepted, and a row for it is added there.
            Find<TextBox>(form, "txtCustCode").Text = "NEWCUST001";
            Find<TextBox>(form, "txtBankName").Text = "MANDATE-NEW";
            Find<TextBox>(form, "txtIBAN").Text = "IE29AIBK93115212345678";
            Find<TextBox>(form, "txtBIC").Text = "AIBKIE2D";
            Click(form, "btnAddNew");

            Assert.Equal(new[] { "Please enter customer code", "Please enter SEPA customer code", "New Customer added", "Entered customer code already exists in the system", "New Customer added" }, Messages);
            Assert.Equal(1L, Scalar("SELECT count(*) FROM tblCustomers WHERE ACCOUNT_REF='NEWCUST001'"));
            var added = Query("SELECT Cust_BankName, Cust_IBAN, Cust_Type, Cust_Active, Cust_FirstDD FROM tblCustDD WHERE Cust_Code='BRO01'").Rows.Cast<DataRow>().Single();
            // The new record is marked active and as awaiting its first debit.
            Assert.Equal(new object[] { "MANDATE-BRO01", "IE29AIBK93115212345678", "Retail", true, true }, added.ItemArray);
            // BRO01 now has a direct-debit record, so only ABC01 remains listed.
            Assert.Equal("ABC01", grid.Rows.Cast<DataGridViewRow>().Single().Cells[0].Value);
            // Three customers: OLD01, BRO01 and NEWCUST001.
            Assert.Contains("Currently you have 3 customers", Find<Label>(form, "lblNote").Text);
        }
    }
}
