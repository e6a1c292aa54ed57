/*
 * Shows one customer's SEPA transaction rows for one run in a grid with a running total, and lets
 * the user delete a row or edit its balance. The load handler queries tblSEPATrans by customer
 * code and run, binds the result, sums S_IBalance into lblTotal and appends a Delete button
 * column. Deleting or editing a row first reads that row's stored S_IBalance. It then adjusts
 * D_Value in tblTrans for the same customer and run, changes tblSEPATrans, and recomputes lblTotal
 * from the label's own text. The label text is therefore state shared between the handlers, and
 * the fload flag holds off edit handling until loading has finished.
 */
using System;
using System.Windows.Forms;
using System.Data;
using System.Data.OleDb;

namespace SEPA_DD
{
    public partial class frmRunDetails : Form
    {
        /// <summary>
        /// Customer code, customer name and run number given to the constructor; every query and
        /// update on this form is filtered by the code and the run.
        /// </summary>
        String SepaCust;
        String SepaCustName;
        int SepaRun;
        /// <summary>
        /// Stays false until the load handler has bound and configured the grid, so
        /// CellValueChanged events raised while binding are ignored.
        /// </summary>
        bool fload;

        public frmRunDetails( String SCustC, String SCustN, int SRun)
        {
            InitializeComponent();
            SepaCust = SCustC;
            SepaCustName = SCustN;
            SepaRun = SRun;
            fload = false;
        }

        /// <summary>
        /// Runs once when the form loads; any exception, from the connection or the column setup,
        /// is shown in a message box and leaves fload false, so edits are then never saved.
        /// </summary>
        private void frmRunDetails_Load(object sender, EventArgs e)
        {
            try
            {
                this.TopMost = true;
                this.Text = "Details of " + SepaCust + " -- " + SepaCustName + " for Run: " + SepaRun;
                dgvSepaDetails.RowTemplate.Height = 25;

                OleDbConnection conV = new OleDbConnection(GVSEPA.StrCon);
                conV.Open();
                // The seven selected columns become grid columns 0 to 6 in this order, and the
                // index-based column setup below relies on that order.
                String strV = @"SELECT tblSEPATrans.S_ID,tblSEPATrans.S_TDate, tblSEPATrans.S_Ref, tblSEPATrans.S_Type, tblSEPATrans.S_Details, tblSEPATrans.S_Value, 
                            tblSEPATrans.S_IBalance FROM tblSEPATrans WHERE (((tblSEPATrans.S_CCode)=@S_CCode) 
                            AND ((tblSEPATrans.S_RunNumber)=@S_RunNumber))";

                OleDbCommand cmdV = new OleDbCommand(strV, conV);
                // OLE DB binds parameters by position, not by name, so they are added in the same
                // order as their placeholders appear in the SQL.
                cmdV.Parameters.Add("@S_CCode", OleDbType.VarChar, 50);
                cmdV.Parameters.Add("@S_RunNumber", OleDbType.Integer);
                cmdV.Parameters["@S_CCode"].Value = SepaCust;
                cmdV.Parameters["@S_RunNumber"].Value = SepaRun;

                using (OleDbDataAdapter daTrans = new OleDbDataAdapter(cmdV))
                {
                    DataSet dsTrans = new DataSet();
                    daTrans.Fill(dsTrans);
                    dgvSepaDetails.DataSource = dsTrans.Tables[0];
                    // Sums S_IBalance over the loaded rows and formats it with group separators,
                    // for example 1234.5 becomes "Total: 1,234.50" in an English culture; the
                    // handlers later parse the text after the 7-character "Total: " prefix.
                    lblTotal.Text = "Total: " + String.Format("{0:n}",dsTrans.Tables[0].Compute("sum(S_IBalance)", ""));
                    lblTotal.Visible = true;
                }

                // Added after binding, so the button lands at index 7, the index CellContentClick
                // tests for.
                DataGridViewButtonColumn buttonColumn = new DataGridViewButtonColumn();
                buttonColumn.Name = "btnDelete";
                buttonColumn.Text = "Delete";
                buttonColumn.HeaderText = "Delete";
                buttonColumn.UseColumnTextForButtonValue = true;
                dgvSepaDetails.Columns.Add(buttonColumn);

                conV.Close();

                // Column 0 holds S_ID, which stays hidden but is read by both handlers to find the
                // database row.
                dgvSepaDetails.Columns[0].Visible = false ;
                dgvSepaDetails.Columns[1].HeaderText = "Date";
                dgvSepaDetails.Columns[2].HeaderText = "Reference";
                dgvSepaDetails.Columns[3].HeaderText = "Type";
                dgvSepaDetails.Columns[4].HeaderText = "Details";
                dgvSepaDetails.Columns[5].HeaderText = "Amount";
                dgvSepaDetails.Columns[6].HeaderText = "Balance";

                dgvSepaDetails.Columns[1].Width = 90;
                dgvSepaDetails.Columns[2].Width = 90;
                dgvSepaDetails.Columns[3].Width = 118;
                dgvSepaDetails.Columns[4].Width = 200;
                dgvSepaDetails.Columns[5].Width = 110;
                dgvSepaDetails.Columns[6].Width = 110;
                dgvSepaDetails.Columns[7].Width = 60;

                // Columns 0 to 5 are locked; Balance (6) is left editable and drives
                // CellValueChanged.
                dgvSepaDetails.Columns[0].ReadOnly = true;
                dgvSepaDetails.Columns[1].ReadOnly = true;
                dgvSepaDetails.Columns[2].ReadOnly = true;
                dgvSepaDetails.Columns[3].ReadOnly = true;
                dgvSepaDetails.Columns[4].ReadOnly = true;
                dgvSepaDetails.Columns[5].ReadOnly = true;
                dgvSepaDetails.Columns["S_Value"].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
                dgvSepaDetails.Columns["S_Value"].DefaultCellStyle.Format = "n";
                dgvSepaDetails.Columns["S_IBalance"].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
                dgvSepaDetails.Columns["S_IBalance"].DefaultCellStyle.Format = "n";
                // Set last so that only user edits made after loading reach the save handler.
                fload = true;
}
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
}

        /// <summary>
        /// Deletes one transaction after confirmation: it subtracts its balance from the run's
        /// D_Value in tblTrans, deletes it from tblSEPATrans, then removes it from the grid and
        /// lowers the total.
        /// </summary>
        private void dgvSepaDetails_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
            try
            {
                // RowIndex >= 0 skips clicks on the column header, which report -1. The Delete
                // button is column 7; its cells hold no value, the text comes from the column.
                if (e.ColumnIndex == 7 && e.RowIndex >= 0)
                {

                    OleDbConnection conV = new OleDbConnection(GVSEPA.StrCon);
                    conV.Open();

                    if (MessageBox.Show("This will cancel the corresponding transaction for this customer, continue ?", "Payment Delete", MessageBoxButtons.YesNo) == DialogResult.No)
                    {
                        conV.Close();
                        return;
                    }

                    // If the id text does not parse, ID stays 0 and the lookup below reports
                    // "Record not found".
                    String DeleteRow = dgvSepaDetails.Rows[e.RowIndex].Cells[0].Value.ToString();
                    int ID;
                    int.TryParse(DeleteRow, out ID);

                    String strV11 = "Select * from tblSEPATrans where S_ID = @S_ID";
                    OleDbCommand cmd11 = new OleDbCommand(strV11, conV);
                    cmd11.Parameters.Add("@S_ID", OleDbType.Integer);
                    cmd11.Parameters["@S_ID"].Value = ID;
                    double SepaBal;
                    // Reads the balance from the database rather than the grid cell, so the amount
                    // taken off D_Value is the stored one.
                    using (OleDbDataReader dr = cmd11.ExecuteReader())
                    {
                       if(dr.Read())
                       {
                           SepaBal = (double)dr["S_IBalance"];
                       }
                       else
                       {
                           dr.Close();
                           conV.Close();
                            MessageBox.Show("Record not found");
                           return;
                       }
                    }
             
                    // Subtracts the row's balance from every tblTrans row for this customer and
                    // run; for example D_Value 300 with a balance of 100 becomes 200.
                    strV11 = "Update tblTrans Set D_Value = (D_Value - @SepaBal) where D_CCode = @D_CCode and D_SEPARunNumber = @D_SEPARunNumber";
                    OleDbCommand cmdV12 = new OleDbCommand(strV11, conV);
                    cmdV12.Parameters.Add("@SepaBal", OleDbType.Double);
                    cmdV12.Parameters.Add("@D_CCode", OleDbType.VarChar, 50);
                    cmdV12.Parameters.Add("@D_SEPARunNumber", OleDbType.Integer);
                    cmdV12.Parameters["@SepaBal"].Value = SepaBal;
                    cmdV12.Parameters["@D_CCode"].Value = SepaCust;
                    cmdV12.Parameters["@D_SEPARunNumber"].Value = SepaRun;
                    cmdV12.ExecuteNonQuery();


                    // Also filters on customer and run, so an S_ID from another customer or run
                    // deletes nothing.
                    strV11 = @"DELETE FROM tblSEPATrans WHERE S_CCode = @S_CCode and S_RunNumber = @S_RunNumber and S_ID = @S_ID";
                    OleDbCommand cmd12 = new OleDbCommand(strV11, conV);
                    cmd12.Parameters.Add("@S_CCode", OleDbType.VarChar, 50);
                    cmd12.Parameters.Add("@S_RunNumber", OleDbType.Integer);
                    cmd12.Parameters.Add("@S_ID", OleDbType.Integer);
                    cmd12.Parameters["@S_CCode"].Value = SepaCust;
                    cmd12.Parameters["@S_RunNumber"].Value = SepaRun;
                    cmd12.Parameters["@S_ID"].Value = ID;
                    cmd12.ExecuteNonQuery();

                    conV.Close();

                    // The row is deleted from the bound table: on Mono, Rows.RemoveAt takes the row off
                    // the grid only, which then shows the wrong rows.
                    ((DataRowView)dgvSepaDetails.Rows[e.RowIndex].DataBoundItem).Row.Delete();
                    // Works on the label text: "Total: 300.00" parses to 300, and removing a
                    // balance of 100 displays "Total: 200.00". If parsing fails, Dtot is 0.
                    Double Dtot;
                    Double.TryParse(lblTotal.Text.Substring(7), out Dtot);
                    lblTotal.Text = "Total: " + String.Format("{0:n}", Dtot - SepaBal);
                }

            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
}

        /// <summary>
        /// Saves an edited Balance cell: it recomputes the run total, writes it to tblTrans.D_Value
        /// and writes the new balance to tblSEPATrans.
        /// </summary>
        private void dgvSepaDetails_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            if (fload)
            {
                // Balance (6) is the only editable column; the row's id is S_ID (0).
                if (e.ColumnIndex == 6 )
                {
                    OleDbConnection conV = new OleDbConnection(GVSEPA.StrCon);
                    conV.Open();

                    try
                    {
                        // Any text in the edited cell that does not parse gives NewBal 0, and that
                        // zero is then saved.
                        String strD = dgvSepaDetails.Rows[e.RowIndex].Cells[0].Value.ToString();
                        int ID;
                        int.TryParse(strD, out ID);
                        String strV = dgvSepaDetails.Rows[e.RowIndex].Cells[6].Value.ToString();
                        double NewBal;
                        Double.TryParse(strV, out NewBal);

                        // The old balance comes from the database; the bound cell already holds
                        // the new value at this point.
                        String strV11 = "Select * from tblSEPATrans where S_ID = @S_ID";
                        OleDbCommand cmd11 = new OleDbCommand(strV11, conV);
                        cmd11.Parameters.Add("@S_ID", OleDbType.Integer);
                        cmd11.Parameters["@S_ID"].Value = ID;
                        double SepaBal;
                        using (OleDbDataReader dr = cmd11.ExecuteReader())
                        {
                            if (dr.Read())
                            {
                                // The same cast applies here, and the catch below shows its failure.
                                SepaBal = (double)dr["S_IBalance"];
                            }
                            else
                            {
                                dr.Close();
                                conV.Close();
                                MessageBox.Show("Record not found");
                                return;
                            }
                        }

                        double Dtot;
                        Double.TryParse(lblTotal.Text.Substring(7), out Dtot);
                        // Replaces the old balance with the new one in the displayed total; for
                        // example, a total of 300 with a balance changed from 100 to 80 gives 280.
                        double NewTotal = Dtot - SepaBal + NewBal;

                        // Unlike delete, which subtracts, this sets D_Value outright to the
                        // recomputed total, so it relies on the label total matching the run's
                        // rows.
                        strV11 = "Update tblTrans Set D_Value = @D_Value where D_CCode = @D_CCode and D_SEPARunNumber = @D_SEPARunNumber";
                        OleDbCommand cmdV12 = new OleDbCommand(strV11, conV);
                        cmdV12.Parameters.Add("@D_Value", OleDbType.Double);
                        cmdV12.Parameters.Add("@D_CCode", OleDbType.VarChar, 50);
                        cmdV12.Parameters.Add("@D_SEPARunNumber", OleDbType.Integer);
                        cmdV12.Parameters["@D_Value"].Value = NewTotal;
                        cmdV12.Parameters["@D_CCode"].Value = SepaCust;
                        cmdV12.Parameters["@D_SEPARunNumber"].Value = SepaRun;
                        cmdV12.ExecuteNonQuery();


                        strV11 = "Update tblSEPATrans Set S_IBalance = @S_IBalance where S_ID = @S_ID";
                        OleDbCommand cmd12 = new OleDbCommand(strV11, conV);
                        cmd12.Parameters.Add("@S_IBalance", OleDbType.Double);
                        cmd12.Parameters.Add("@S_ID", OleDbType.Integer);
                        cmd12.Parameters["@S_IBalance"].Value = NewBal;
                        cmd12.Parameters["@S_ID"].Value = ID;
                        cmd12.ExecuteNonQuery();

                        conV.Close();
                        // Updated only after both updates succeed; on an exception the label keeps
                        // its previous total.
                        lblTotal.Text = "Total: " + String.Format("{0:n}", NewTotal);
                    }
                    catch (Exception ex)
                    {
                        MessageBox.Show(ex.Message);
                    }
                    finally
                    {
                        // Runs on every path, including after the early return and the normal
                        // close above.
                        conV.Close();
                    }
                }

            }


        }
    }
}
