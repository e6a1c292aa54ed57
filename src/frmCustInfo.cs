/*
 * Validates the two text boxes, writes both values into tblSEPA with one parameterized UPDATE,
 * then sets DialogResult to OK so the caller's ShowDialog can tell a save from Cancel.
 */
using System;
using System.Data.OleDb;
using System.Windows.Forms;

namespace SEPA_DD
{
    /// <summary>
    /// Asks for the SEPA user ID (creditor ID) and the company name on first run, and saves both
    /// into tblSEPA.
    /// </summary>
    public partial class frmCustInfo : Form
    {
        public frmCustInfo()
        {
            InitializeComponent();
        }

        private void btnSave_Click(object sender, EventArgs e)
        {
            // Only an exact empty string is rejected, so text of spaces passes; each failed check
            // returns before any connection opens.
            if (txtSEPAUserID.Text == "")
            {
                MessageBox.Show("Please enter SEPA user ID");
                return;
            }
            if (txtSEPAName.Text == "")
            {
                MessageBox.Show("Please enter company name");
                return;
            }

            OleDbConnection cn = new OleDbConnection(GVSEPA.StrCon);
            cn.Open();
            // With no WHERE clause every row of tblSEPA gets both values; if the table has no rows
            // nothing is saved and no error is raised.
            OleDbCommand cmd = new OleDbCommand("Update tblSEPA Set SEPA_UserID=@SEPA_UserID, SEPA_Name=@SEPA_Name", cn);
            // OleDb binds parameters by position, not by name, so they must be added in the same
            // order as the placeholders.
            cmd.Parameters.Add("@SEPA_UserID", OleDbType.VarChar, 50);
            cmd.Parameters.Add("@SEPA_Name", OleDbType.VarChar, 150);
            cmd.Parameters["@SEPA_UserID"].Value = txtSEPAUserID.Text;
            cmd.Parameters["@SEPA_Name"].Value = txtSEPAName.Text;
            cmd.ExecuteNonQuery();
            cn.Close();

            this.DialogResult = DialogResult.OK;
        }
    }
}
