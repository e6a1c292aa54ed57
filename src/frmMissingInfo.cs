/*
 * Opens with a run number and loads that run's payments whose customer or direct debit details are
 * absent or too short. It shows them read-only in a grid. The load handler runs one query, binds
 * the result table to the grid, then relabels and formats columns. Any exception is shown in a
 * message box.
 */
using System;
using System.Data;
using System.Data.OleDb;
using System.Windows.Forms;

namespace SEPA_DD
{
    /// <summary>
    /// Lists the payments of a run that stop the SEPA file, by the same test as the check in
    /// frmCreateFile.btnCreate_Click.
    /// </summary>
    public partial class frmMissingInfo : Form
    {
        /// <summary>
        /// Run number from the constructor, used in the title and as the query's only parameter.
        /// </summary>
        int SepaRun;

        public frmMissingInfo(int SRun)
        {
            InitializeComponent();
            SepaRun = SRun;
        }

        private void frmMissingInfo_Load(object sender, EventArgs e)
        {
            try
            {
                this.Text = "Missing Information for Run: " + SepaRun;
                OleDbConnection conV = new OleDbConnection(GVSEPA.StrCon);
                conV.Open();
                // LEFT JOINs keep payments whose customer code has no match in tblCustomers or
                // tblCustDD; those rows come back with nulls and so pass the Is Null tests. A row
                // is listed if any one test holds: a 20 character IBAN is listed because 20 < 22,
                // while an 8 character BIC passes.
                String strV = @"SELECT tblTrans.D_CCode AS CustCode, tblCustomers.NAME AS CustName, tblTrans.D_Value AS Amount, tblCustDD.Cust_BankName AS SEPACode, tblCustDD.Cust_IBAN AS IBAN, tblCustDD.Cust_BIC AS BIC, tblCustDD.Cust_ManDate AS Mandate
                            FROM (tblTrans LEFT JOIN tblCustomers ON tblTrans.D_CCode = tblCustomers.ACCOUNT_REF) LEFT JOIN tblCustDD ON tblTrans.D_CCode = tblCustDD.Cust_Code
                            WHERE tblTrans.D_SEPARunNumber=@D_SEPARunNumber AND (tblCustomers.NAME Is Null OR tblCustDD.Cust_BankName Is Null OR tblCustDD.Cust_IBAN Is Null OR tblCustDD.Cust_BIC Is Null or Len(tblCustDD.Cust_IBAN) < 22 or len(tblCustDD.Cust_BIC) < 8 or tblCustDD.Cust_ManDate Is Null  or len(tblCustDD.Cust_ManDate) <6)
                            ORDER BY tblTrans.D_CCode";
                OleDbCommand cmdV = new OleDbCommand(strV, conV);
                cmdV.Parameters.Add("@D_SEPARunNumber", OleDbType.Integer);
                cmdV.Parameters["@D_SEPARunNumber"].Value = SepaRun;
                using (OleDbDataAdapter daTrans = new OleDbDataAdapter(cmdV))
                {
                    DataSet dsTrans = new DataSet();
                    daTrans.Fill(dsTrans);
                    dgvMissing.DataSource = dsTrans.Tables[0];
                }
                conV.Close();

                // Headers are set by index, which depends on the SELECT's column order: 0 is
                // CustCode, 1 CustName, 3 SEPACode and 6 Mandate, and columns 2, 4 and 5 keep
                // their alias names.
                dgvMissing.Columns[0].HeaderText = "Cust Code";
                dgvMissing.Columns[1].HeaderText = "Customer Name";
                dgvMissing.Columns[3].HeaderText = "SEPA Code";
                dgvMissing.Columns[6].HeaderText = "Mandate Date";
                dgvMissing.Columns["Amount"].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
                // The "n" format shows the amount in the culture's number format with group
                // separators.
                dgvMissing.Columns["Amount"].DefaultCellStyle.Format = "n";
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }
    }
}
