/*
 * Checks start-up through frmLogin and the main window. WriteLocations writes the two location
 * files the login reads; AddCustomers adds active direct-debit customers up to a given count. The
 * login opens frmCustInfo on first run, which OnDialog fills in; with more than ten customers it
 * demands registration, and frmRegister must refuse a wrong key without changing what is stored.
 * The last test opens every form from the menus and checks the status bar message.
 */
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Microsoft.VisualBasic;
using Xunit;

namespace SEPA_DD.Tests
{
    public class StartTests : UiTest
    {
        void WriteLocations()
        {
            Directory.CreateDirectory("C:\\SEPADD");
            // Each file holds one key=value line; dblocation points at the test database.
            File.WriteAllText("C:\\SEPADD\\dblocation.txt", "dblocation=" + DbPath);
            File.WriteAllText("C:\\SEPADD\\xmllocation.txt", "xmllocation=" + Dir);
        }

        void AddCustomers(int count)
        {
            for (int i = 1; i <= count; i++)
                Exec("INSERT INTO tblCustDD(Cust_Code, Cust_Active, Cust_FirstDD) VALUES('C" + i + "', 1, 1)");
        }

        [Fact]
        public void FirstRunAsksForSepaDetailsAndLogsIn()
        {
            WriteLocations();
            // Cleared so the test can check that login sets it from xmllocation.txt.
            GVSEPA.SetXMLLoc(null);
            // Saves three times: empty, with the user ID only, then with both fields, giving the
            // two validation messages.
            OnDialog = form =>
            {
                if (!(form is frmCustInfo))
                    return;
                Click(form, "btnSave");
                Find<TextBox>(form, "txtSEPAUserID").Text = "IE98ZZZ123456";
                Click(form, "btnSave");
                Find<TextBox>(form, "txtSEPAName").Text = "Example Ltd";
                Click(form, "btnSave");
            };

            // ShowDialog blocks while the harness timer answers message boxes and runs OnDialog.
            Assert.Equal(DialogResult.OK, new frmLogin().ShowDialog());

            Assert.Equal(new[] { "Please enter SEPA user ID", "Please enter company name" }, Messages);
            var sepa = Query("SELECT SEPA_UserID, SEPA_Name FROM tblSEPA").Rows[0];
            Assert.Equal("IE98ZZZ123456", sepa[0]);
            Assert.Equal("Example Ltd", sepa[1]);
            Assert.Equal(Dir, GVSEPA.XMLLoc);
        }

        [Fact]
        public void ElevenCustomersNeedARegistrationThatRefusesAWrongKey()
        {
            WriteLocations();
            Exec("UPDATE tblSEPA SET SEPA_UserID='IE98ZZZ123456', SEPA_Name='Example Ltd'");
            AddCustomers(11);
            // Removes any stored registration so the customer limit applies; ArgumentException
            // when nothing is stored is ignored.
            try { Interaction.DeleteSetting("EMS"); } catch (System.ArgumentException) { }

            // Eleven customers exceed the limit of ten, so login ends with Abort.
            Assert.Equal(DialogResult.Abort, new frmLogin().ShowDialog());
            Assert.StartsWith("You have more than 10 customers in the system.", string.Join("|", Messages));

            var register = Show(new frmRegister());
            Assert.NotEmpty(Find<TextBox>(register, "txtSerial").Text);
            Find<TextBox>(register, "txtLicence").Text = "123456";
            // Values stored before the wrong key is tried, compared again afterwards.
            string stored = Interaction.GetSetting("EMS", "SEPA", "7431") + Interaction.GetSetting("EMS", "SEPA", "7432");
            Click(register, "btnRegister");

            Assert.StartsWith("The licence key is not valid", Messages.Last());
            Assert.NotEqual(DialogResult.OK, register.DialogResult);
            Assert.Equal(stored, Interaction.GetSetting("EMS", "SEPA", "7431") + Interaction.GetSetting("EMS", "SEPA", "7432"));
        }

        [Fact]
        public void TenCustomersAreFreeToUse()
        {
            WriteLocations();
            Exec("UPDATE tblSEPA SET SEPA_UserID='IE98ZZZ123456', SEPA_Name='Example Ltd'");
            // Exactly ten customers pass without any message.
            AddCustomers(10);

            Assert.Equal(DialogResult.OK, new frmLogin().ShowDialog());
            Assert.Empty(Messages);
        }

        [Fact]
        public void MainWindowMenusOpenEveryForm()
        {
            var main = Show(new frmMain());
            var expected = new (string, System.Type)[]
            {
                ("mnuNewCustomer", typeof(frmNewCustomer)), ("mnuCustType", typeof(frmCustType)),
                ("mnuSage", typeof(frmSage)), ("mnuWRAP", typeof(frmWRAP)),
                ("mnuProcess", typeof(frmProcess)), ("mnuSepaRunEdit", typeof(frmSepaRunEdit)), ("mnuCreateFile", typeof(frmCreateFile)),
                ("mnuPostPayments", typeof(frmPostPayments)), ("mnuPostMASC", typeof(frmPostMASC)), ("mnuPostWrap", typeof(frmPostWrap)),
                ("mnuPref", typeof(frmPref)),
            };
            foreach (var (item, form) in expected)
            {
                // Prepend adds each top-level item as well, so entries sitting directly on the
                // menu bar are found too.
                main.MainMenuStrip.Items.Cast<ToolStripMenuItem>().SelectMany(m => m.DropDownItems.Cast<ToolStripItem>().Prepend(m)).Single(m => m.Name == item).PerformClick();
                Application.DoEvents();
                Assert.IsType(form, main.ActiveMdiChild);
            }
            Assert.Empty(Messages);

            // The static call reaches the open main window's status strip; its first item shows
            // the text.
            frmMain.SendStatusMessage("Processing finished");
            Assert.Equal("Processing finished", main.Controls.OfType<StatusStrip>().Single().Items[0].Text);
        }
    }
}
