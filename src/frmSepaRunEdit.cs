/*
 * Lists the open SEPA run numbers, shows the transactions of the chosen run in a grid with a
 * running total, and lets the user delete a payment, open its details, change its sequence code or
 * open a report of missing information. Load fills the run combo box; picking a run rebinds the
 * grid, adds the Details and Delete button columns and sets fload. The click and edit handlers
 * then read cells by fixed column index, so they depend on the column order built in
 * cobRun_SelectedIndexChanged. Each database action opens its own OleDb connection and closes it
 * before returning.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Data.OleDb;
using System.Linq;
using System.Windows.Forms;

namespace SEPA_DD
{
    public partial class frmSepaRunEdit : Form
    {
        /// <summary>
        /// Stays false until a run has been loaded into the grid; CellValueChanged ignores edits
        /// until then.
        /// </summary>
        bool fload;
        public frmSepaRunEdit()
        {
            InitializeComponent();
            fload = false;
        }

        private void frmSepaRunEdit_Load(object sender, EventArgs e)
        {
            System.Data.OleDb.OleDbConnection conn = new System.Data.OleDb.OleDbConnection(GVSEPA.StrCon);
            try
            {
                string strSQL = null;
                // GROUP BY returns each run number once, and only runs that still have unprocessed
                // transactions are listed, highest number first.
                strSQL = "Select D_SEPARunNumber from tblTrans WHERE D_Processed=0 GROUP BY D_SEPARunNumber ORDER BY D_SEPARunNumber DESC";

                conn.Open();

                System.Data.OleDb.OleDbCommand cmd = new System.Data.OleDb.OleDbCommand(strSQL, conn);
                System.Data.OleDb.OleDbDataReader dr = cmd.ExecuteReader();

                if (dr.HasRows)
                {
                    while (dr.Read())
                    {
                        // Run numbers are read as 32-bit integers, so the other handlers parse
                        // cobRun.Text back into an int.
                        cobRun.Items.Add(dr.GetInt32(0));
                    }
                }

                dr.Close();
                conn.Close();

                // The template height applies only to rows created later, i.e. when a run is bound
                // to the grid.
                dgvSEPARun.RowTemplate.Height = 25;
                
            }
            catch (System.Data.OleDb.OleDbException exc)
            {
                MessageBox.Show(exc.Message, "Oledb Error");
            }
            catch (Exception excgen)
            {
                MessageBox.Show(excgen.Message, "General Error");
            }
            finally
            {
                conn.Close();
            }
        }

        private void cobRun_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Clearing the columns drops the button columns added for the previous run, so Details
            // and Delete stay at indexes 10 and 11 rather than piling up at every change.
            dgvSEPARun.Columns.Clear();

            int runno = 0;
            // Text that is not a number leaves runno at 0, and the query then looks for run 0.
            int.TryParse(cobRun.Text, out runno);

            System.Data.OleDb.OleDbConnection conn = new System.Data.OleDb.OleDbConnection(GVSEPA.StrCon);
            conn.Open();

            // The LEFT JOINs keep transactions whose customer or direct debit record is missing,
            // with nulls in those columns. The select order fixes grid indexes 0 to 9 (0 TransID,
            // 1 D_CCode, 2 NAME, 8 D_TransCode) that the other handlers rely on.
            string strSQL = "SELECT tblTrans.D_ID AS TransID, tblTrans.D_CCode, tblCustomers.NAME, tblTrans.D_TDate, tblTrans.D_Value AS Amount, tblCustDD.Cust_BankName, \r\n                            tblCustDD.Cust_BIC AS BIC, tblCustDD.Cust_IBAN AS IBAN, tblTrans.D_TransCode, tblTrans.D_SEPARunNumber AS RunNo\r\n                            FROM (tblTrans LEFT JOIN tblCustomers ON tblTrans.D_CCode = tblCustomers.ACCOUNT_REF) LEFT JOIN tblCustDD ON \r\n                            tblTrans.D_CCode = tblCustDD.Cust_Code WHERE (((tblTrans.D_SEPARunNumber)=@D_SEPARunNumber)) ORDER BY tblTrans.D_CCode";
            
            System.Data.OleDb.OleDbCommand cmd = new System.Data.OleDb.OleDbCommand(strSQL, conn);
            cmd.Parameters.Add("@D_SEPARunNumber", OleDbType.Integer);
            cmd.Parameters["@D_SEPARunNumber"].Value = runno;

            using (System.Data.OleDb.OleDbDataAdapter da = new System.Data.OleDb.OleDbDataAdapter(cmd))
            {
                DataSet dsdb = new DataSet();
                da.Fill(dsdb);
                dgvSEPARun.DataSource = dsdb.Tables[0];
                // Compute gives DBNull for a run with no rows, which formats to an empty string.
                // With amounts 100 and 25.5 the label reads "Total: 125.50"; the delete handler
                // parses the number back from this text.
                lblTotal.Text = "Total: " + String.Format("{0:n}", dsdb.Tables[0].Compute("sum(Amount)", ""));
                lblTotal.Visible = true;

            }
            conn.Close();

            // Added after the ten bound columns, Details becomes column 10 and Delete column 11.
            DataGridViewButtonColumn btnDetails = new DataGridViewButtonColumn();
            btnDetails.Name = "Details";
            btnDetails.Text = "Details";
            btnDetails.HeaderText = "Details";
            btnDetails.UseColumnTextForButtonValue = true;
            this.dgvSEPARun.Columns.Add(btnDetails);

            DataGridViewButtonColumn btnDelete = new DataGridViewButtonColumn();
            btnDelete.Name = "btnDelete";
            btnDelete.Text = "Delete";
            btnDelete.HeaderText = "Delete";
            btnDelete.UseColumnTextForButtonValue = true;
            this.dgvSEPARun.Columns.Add(btnDelete);
            
        
            // The transaction id is hidden but stays in the grid because the delete handler reads
            // it from cell 0.
            dgvSEPARun.Columns[0].Visible = false;
            dgvSEPARun.Columns[1].HeaderText = "Cust Code";
            dgvSEPARun.Columns[2].HeaderText = "Customer Name";
            dgvSEPARun.Columns[3].HeaderText = "Date";
            dgvSEPARun.Columns[4].HeaderText = "Balance";
            dgvSEPARun.Columns[5].HeaderText = "SEPA Code";
            dgvSEPARun.Columns[6].HeaderText = "BIC";
            dgvSEPARun.Columns[7].HeaderText = "IBAN";
            dgvSEPARun.Columns[8].HeaderText = "SEQ";
            dgvSEPARun.Columns[9].HeaderText = "Run";

            dgvSEPARun.Columns[1].Width = 90;
            dgvSEPARun.Columns[2].Width = 155;
            dgvSEPARun.Columns[3].Width = 85;
            dgvSEPARun.Columns[4].Width = 80;
            dgvSEPARun.Columns[5].Width = 100;
            dgvSEPARun.Columns[6].Width = 90;
            dgvSEPARun.Columns[7].Width = 90;
            dgvSEPARun.Columns[8].Width = 40;
            dgvSEPARun.Columns[9].Width = 40;
            dgvSEPARun.Columns[10].Width = 60;
            dgvSEPARun.Columns[11].Width = 60;
           
            

            // Column 8 (the SEQ transaction code) is left editable; CellValueChanged writes its
            // changes to the database.
            dgvSEPARun.Columns[1].ReadOnly = true;
            dgvSEPARun.Columns[2].ReadOnly = true;
            dgvSEPARun.Columns[3].ReadOnly = true;
            dgvSEPARun.Columns[4].ReadOnly = true;
            dgvSEPARun.Columns[5].ReadOnly = true;
            dgvSEPARun.Columns[6].ReadOnly = true;
            dgvSEPARun.Columns[7].ReadOnly = true;
            dgvSEPARun.Columns[9].ReadOnly = true;
            dgvSEPARun.Columns[10].ReadOnly = true;
            dgvSEPARun.Columns[11].ReadOnly = true;

            dgvSEPARun.Columns["Amount"].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
            dgvSEPARun.Columns["Amount"].DefaultCellStyle.Format = "n";
            // From here on, edits to column 8 are written to the database.
            fload = true;

        }

        private void dgvSEPARun_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
            System.Data.OleDb.OleDbConnection conn = new System.Data.OleDb.OleDbConnection(GVSEPA.StrCon);
            try
            {
                // Column 11 is the Delete button; a RowIndex of -1 is the header row.
                if (e.ColumnIndex == 11 && e.RowIndex >= 0)
                {
                    if (MessageBox.Show("This will cancel the payment for this customer, continue ?", "Payment Delete", MessageBoxButtons.YesNo) == DialogResult.Yes)
                    {
                        conn.Open();
                        string ccode = dgvSEPARun.Rows[e.RowIndex].Cells[1].Value.ToString();
                        int runnumber = 0;
                        int.TryParse(cobRun.Text, out runnumber);
                        string transid = dgvSEPARun.Rows[e.RowIndex].Cells[0].Value.ToString();
                        int id = 0;
                        int.TryParse(transid, out id);
                        // The transaction's value is read before the delete so the shown total can
                        // be reduced by it.
                        string SQL = "Select * from tblTrans where D_CCode = @D_CCode and D_SEPARunNumber = @D_SEPARunNumber and D_ID =@D_ID";
                        System.Data.OleDb.OleDbCommand cmd = new System.Data.OleDb.OleDbCommand(SQL, conn);
                        cmd.Parameters.Add("@D_CCode", OleDbType.VarChar, 50);
                        cmd.Parameters.Add("@D_SEPARunNumber", OleDbType.Integer);
                        cmd.Parameters.Add("@D_ID", OleDbType.Integer);
                        cmd.Parameters["@D_CCode"].Value = ccode;
                        cmd.Parameters["@D_SEPARunNumber"].Value = runnumber;
                        cmd.Parameters["@D_ID"].Value = id;
                        System.Data.OleDb.OleDbDataReader dr = cmd.ExecuteReader();

                        if (dr.Read())
                        {
                            // An empty string means the field is DBNull, which counts as 0.
                            double balance = dr["D_Value"].ToString().Length > 0 ? (double)dr["D_Value"] : 0;
                            double total = 0;
                            // Substring(7) skips "Total: ". From "Total: 125.50" with a balance of
                            // 25.50 the label becomes "Total: 100.00"; text that won't parse
                            // counts as 0.
                            double.TryParse(lblTotal.Text.Substring(7), out total);

                            lblTotal.Text = "Total: " + String.Format("{0:n}", (total - balance));
                        }
                        dr.Close();

                        // All three keys are matched, so only the clicked transaction is deleted
                        // from tblTrans.
                        SQL = "DELETE FROM tblTrans WHERE D_CCode = @D_CCode and D_SEPARunNumber = @D_SEPARunNumber and D_ID =@D_ID";
                        System.Data.OleDb.OleDbCommand cmd1 = new System.Data.OleDb.OleDbCommand(SQL, conn);
                        cmd1.Parameters.Add("@D_CCode", OleDbType.VarChar, 50);
                        cmd1.Parameters.Add("@D_SEPARunNumber", OleDbType.Integer);
                        cmd1.Parameters.Add("@D_ID", OleDbType.Integer);
                        cmd1.Parameters["@D_CCode"].Value = ccode;
                        cmd1.Parameters["@D_SEPARunNumber"].Value = runnumber;
                        cmd1.Parameters["@D_ID"].Value = id;
                        cmd1.ExecuteNonQuery();

                        // This delete matches customer and run only, so it removes every
                        // tblSEPATrans row of that customer in the run, not one per transaction.
                        SQL = "DELETE FROM tblSEPATrans WHERE S_CCode = @S_CCode and S_RunNumber = @S_RunNumber";
                        System.Data.OleDb.OleDbCommand cmd2 = new System.Data.OleDb.OleDbCommand(SQL, conn);
                        cmd2.Parameters.Add("@S_CCode", OleDbType.VarChar, 50);
                        cmd2.Parameters.Add("@S_RunNumber", OleDbType.Integer);
                        cmd2.Parameters["@S_CCode"].Value = ccode;
                        cmd2.Parameters["@S_RunNumber"].Value = runnumber;
                        cmd2.ExecuteNonQuery();

                        conn.Close();
                        // The row is deleted from the bound table: on Mono, Rows.RemoveAt takes the row off
                        // the grid only, which then shows the wrong rows.
                        ((DataRowView)dgvSEPARun.Rows[e.RowIndex].DataBoundItem).Row.Delete();
                    }
                }
                else if (e.ColumnIndex == 10 && e.RowIndex >= 0)
                {
                    // Any open details form is closed first. The loop stops at the first match
                    // because closing a form takes it out of OpenForms, and enumerating on would
                    // then throw.
                    FormCollection fcCollection = Application.OpenForms;
                    foreach (Form frm in fcCollection)
                    {
                        if (frm.Name == "frmRunDetails")
                        {
                            frm.Close();
                            break;
                        }
                    }
                    string ccode = dgvSEPARun.Rows[e.RowIndex].Cells[1].Value.ToString();
                    string cname = dgvSEPARun.Rows[e.RowIndex].Cells[2].Value.ToString();
                    int runnumber = 0;
                    int.TryParse(cobRun.Text, out runnumber);
                    frmRunDetails frm2 = new frmRunDetails(ccode, cname, runnumber);
                    // The details form opens in the same MDI container as this form.
                    frm2.MdiParent = this.ParentForm;
                    frm2.Show();
                }
            }
            catch (Exception exc)
            {
                // Errors from opening the connection, null cells or the queries all end here;
                // finally still closes the connection.
                MessageBox.Show(exc.Message);
            }
            finally
            {
                conn.Close();
            }
        }

        private void btnSave_Click(object sender, EventArgs e)
        {

        }

        private void dgvSEPARun_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            
        }




        private void dgvSEPARun_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            // Reacts only to the SEQ column of a data row, and only after a run has been loaded.
            if (fload && e.ColumnIndex == 8 && e.RowIndex > -1)
            {
                string transid = dgvSEPARun.Rows[e.RowIndex].Cells[0].Value.ToString();
                string transcode = dgvSEPARun.Rows[e.RowIndex].Cells[8].Value.ToString();
                // Only the exact strings "17" and "01" are written back; other values get the
                // message and no update.
                if (transcode == "17" || transcode == "01")
                {
                    System.Data.OleDb.OleDbConnection conn = new System.Data.OleDb.OleDbConnection(GVSEPA.StrCon);
                    conn.Open();
                    string SQL = "Update tblTrans Set D_TransCode = @D_TransCode  where D_ID = @D_ID";
                    System.Data.OleDb.OleDbCommand cmd = new System.Data.OleDb.OleDbCommand(SQL, conn);
                    cmd.Parameters.Add("@D_TransCode", OleDbType.VarChar, 50);
                    cmd.Parameters.Add("@D_ID", OleDbType.Integer);
                    cmd.Parameters["@D_TransCode"].Value = transcode;
                    cmd.Parameters["@D_ID"].Value = transid;
                    cmd.ExecuteNonQuery();
                    conn.Close();
                }
                else
                {
                    MessageBox.Show("Please enter either 01 or 17, 01 is for First Time and 17 is for Recurring");
                }

            }
        }

        private void button1_Click(object sender, EventArgs e)
        {
            // An empty combo box is refused; any other text that is not a number gives run 0.
            if (cobRun.Text == "")
            {
                MessageBox.Show("Please select a run number");
                return;
            }
            int runnumber = 0;
            int.TryParse(cobRun.Text, out runnumber);
            frmMissingInfo frm = new frmMissingInfo(runnumber);
            frm.MdiParent = this.ParentForm;
            frm.Show();
        }

        /// <summary>
        /// Makes the combo box search as you type: it builds the text the box would hold after the
        /// keystroke, selects the first item starting with it and highlights the rest of that item.
        /// Every key is marked handled, so nothing but a list item can end up in the box, and each
        /// match changes SelectedIndex, which reloads the grid. With items 125 and 124, typing "1"
        /// shows 125 with "25" highlighted; then typing "2" and "4" gives "124".
        /// </summary>
        private void cobRun_KeyPress(object sender, KeyPressEventArgs e)
        {
            ComboBox cob = (ComboBox)sender;
            cob.DroppedDown = true;
            string strFind = "";
            //Check backspace
            if (e.KeyChar == (char)8)
            {
                // Backspace with the caret at 0 or 1 leaves no prefix to search for, so the box is
                // cleared.
                if (cob.SelectionStart <= 1)
                {
                    cob.Text = "";
                    return;
                }

                if (cob.SelectionLength == 0)
                {
                    strFind = cob.Text.Substring(0, cob.Text.Length - 1);
                }
                else
                {
                    // With a highlighted completion, backspace drops the character before it: in
                    // "125" with "25" highlighted, SelectionStart is 1, so the search text becomes
                    // "" and is handled above; with only "5" highlighted it becomes "1".
                    strFind = cob.Text.Substring(0, cob.SelectionStart - 1);
                }

            }
            else
            {
                if (cob.SelectionLength == 0)
                {
                    strFind = cob.Text + e.KeyChar;
                }
                else
                {
                    // A typed key replaces the highlighted completion rather than being added
                    // after it.
                    strFind = cob.Text.Substring(0, cob.SelectionStart) + e.KeyChar;
                }

            }

            int intIdx = -1;
            // FindString matches items that start with the text, ignoring case, and returns -1
            // when none does.
            intIdx = cob.FindString(strFind);
            if (intIdx != -1)
            {
                // Clearing the selected text first means that setting SelectedIndex puts the whole
                // item text in the box.
                cob.SelectedText = "";
                cob.SelectedIndex = intIdx;
                cob.SelectionStart = strFind.Length;
                cob.SelectionLength = cob.Text.Length;
                e.Handled = true;
            }
            else
            {
                // An unmatched key is swallowed, so the text stays as it was.
                e.Handled = true;
            }
        }

    }
}
