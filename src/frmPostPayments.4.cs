/*
 * Posts the unprocessed transactions of the run chosen in cobRun to a Sage company as sales
 * receipts, flagging each row in tblTrans once Sage accepts it. One database connection serves
 * both the reader over the run's rows and a reused update command. The Sage workspace connects
 * only when rows exist. Each row's customer is looked up by D_CCode and a one-split receipt is
 * posted for each nonzero value. Returns true when finished, false after showing any exception.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using System.Data.OleDb;

namespace SEPA_DD
{
    public partial class frmPostPayments : Form
    {
        public bool PostSage20(string SageCompany, string SageUser, string SagePassword, string SageBankCode)
        {
            OleDbConnection con = new OleDbConnection(GVSEPA.StrCon);
            // Declared outside the try so the finally block can disconnect it; it stays null if
            // engine creation fails.
            SageDataObject200.WorkSpace WS = null;
            try
            {
                SageDataObject200.SDOEngine Sage =  new SageDataObject200.SDOEngine();
                
                WS =  Sage.Workspaces.Add("Example");

                con.Open();
                string sql = "Select * from tblTrans Where D_SEPARunNumber = @D_SEPARunNumber and AR_Porcessed = @AR_Porcessed";

                OleDbCommand cmd = new OleDbCommand(sql, con);
                cmd.Parameters.Add("@D_SEPARunNumber", OleDbType.Integer);
                cmd.Parameters.Add("@AR_Porcessed", OleDbType.Boolean);
                // The combo box text is passed unchanged into an Integer parameter.
                cmd.Parameters["@D_SEPARunNumber"].Value = cobRun.Text;
                // Only rows not yet flagged are read, so rerunning the same run skips receipts
                // already posted.
                cmd.Parameters["@AR_Porcessed"].Value = false;
                OleDbDataReader Trans = cmd.ExecuteReader();

                sql = "Update tblTrans set AR_Porcessed=true where D_ID=@D_ID";
                OleDbCommand cmdUp = new OleDbCommand(sql, con);
                // Sage is connected only when there is something to post; with no rows the method
                // still reports finished and returns true.
                if (Trans.HasRows == true)
                {
                    WS.Connect(SageCompany, SageUser, SagePassword, "Example");
                    // One SalesRecord is reused for every row, purely as a customer lookup.
                    SageDataObject200.SalesRecord sr = WS.CreateObject("SalesRecord");

                    while (Trans.Read() == true)
                    {
                        sr.Fields["Account_Ref"].Value = Trans["D_CCode"].ToString();
                        // Rows whose account isn't found in Sage are skipped without a message and
                        // stay unflagged, so a later run picks them up again.
                        bool findCustomer = sr.Find(false);

                        if (findCustomer == true)
                        {
                            // The cast needs D_Value to arrive as a double; zero-value rows are
                            // skipped and also stay unflagged.
                            double Value = (double)Trans["D_Value"];

                            if (Value != 0)
                            {
                                SageDataObject200.TransactionPost tp = WS.CreateObject("TransactionPost");
                                tp.Header["Account_Ref"].Value = Trans["D_CCode"].ToString();

                                tp.Header["Date"].Value = Trans["D_TDate"].ToString();

                                tp.Header["Posted_Date"].Value = DateTime.Now.ToShortDateString();

                                tp.Header["Type"].Value = 4;

                                tp.Header["Details"].Value = "Sales Receipt";

                                tp.Header["Inv_Ref"].Value = "DD Run No: " + cobRun.Text;

                                tp.Header["Bank_Code"].Value = SageBankCode;

                                // A single split carries the whole value as net amount with zero
                                // tax against the bank code.
                                SageDataObject200.SplitData sd = tp.Items.Add();
                                sd.Fields["Type"].Value = 4;
                                sd.Fields["Nominal_Code"].Value = SageBankCode;
                                sd.Fields["Tax_Code"].Value = 9;
                                sd.Fields["Net_Amount"].Value = Value;
                                sd.Fields["Tax_Amount"].Value = 0;
                                // The split copies the header's date and details so both match.
                                sd.Fields["Date"].Value = tp.Header["Date"].Value;
                                sd.Fields["Details"].Value = tp.Header["Details"].Value;


                                bool update = tp.Update();

                                // Only a receipt Sage accepted is flagged; a failed post leaves
                                // the row for retry.
                                if (update == true)
                                {
                                    frmMain.SendStatusMessage("Posting Receipt " + Trans["D_ID"].ToString());
                                    
                                    // cmdUp is reused for every row, so its parameter is cleared
                                    // and rebuilt each time.
                                    cmdUp.Parameters.Clear();
                                    cmdUp.Parameters.Add("@D_ID", OleDbType.Integer);
                                    cmdUp.Parameters["@D_ID"].Value = (int)Trans["D_ID"];

                                    cmdUp.ExecuteNonQuery();
                                }
                                else
                                {
                                    frmMain.SendStatusMessage("Posting Receipt Failed " + Trans["D_ID"].ToString());
                                }
                            }
                        }
                    }
                }

                Trans.Close();
                frmMain.SendStatusMessage("Post back Finished");
                con.Close();
                WS.Disconnect();
                MessageBox.Show("Post back Finished");
                return true;
            }
            catch (Exception ex)
            {
                // Rows flagged before the exception stay flagged, so a rerun resumes from the
                // failing row.
                MessageBox.Show(ex.Message + Environment.NewLine + ex.StackTrace, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            finally
            {
                // Runs on both the success and the failure path, releasing the connection and
                // workspace.
                con.Close();
                if (WS != null)
                    WS.Disconnect();
            }
        }
    }
}
