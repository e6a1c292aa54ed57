using System;
using System.Data.OleDb;
using System.Windows.Forms;
using Microsoft.VisualBasic;

namespace SEPA_DD
{
    /// <summary>
    /// Shows this machine's serial and registers the licence key the vendor sends for it.
    /// </summary>
    public partial class frmRegister : Form
    {
        string uID = "0";

        public frmRegister()
        {
            InitializeComponent();
        }

        private void frmRegister_Load(object sender, EventArgs e)
        {
            OleDbConnection cn = new OleDbConnection(GVSEPA.StrCon);
            cn.Open();
            OleDbCommand cmd = new OleDbCommand("select * from tblSEPA", cn);
            OleDbDataReader dr = cmd.ExecuteReader();
            if (dr.Read())
            {
                uID = dr["SEPA_UserID"].ToString().Length > 0 ? (string)dr["SEPA_UserID"] : "0";
            }
            dr.Close();
            cn.Close();

            // The serial is made from the company stored in the registry, so the SEPA user ID is
            // stored there first.
            Interaction.SaveSetting("EMS", "SEPA", "7436", GVSEPA.Encrypt(uID));
            txtSerial.Text = GVSEPA.GetRealSerial();
        }

        private void btnRegister_Click(object sender, EventArgs e)
        {
            try
            {
                if (GVSEPA.TestLicense(txtSerial.Text, uID, txtLicence.Text, "N"))
                {
                    MessageBox.Show("Program registered successfully");
                    this.DialogResult = DialogResult.OK;
                }
                else
                {
                    MessageBox.Show("The licence key is not valid" + Environment.NewLine + "Contact vendor.example for your licence key");
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }
    }
}
