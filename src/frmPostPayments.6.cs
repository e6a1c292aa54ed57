/*
 * Posts the unprocessed direct debit rows of the run chosen in cobRun to the accounts system as
 * sales receipts, and marks each posted row as processed. PostSage18 reads matching tblTrans rows
 * over one OleDb connection and connects the workspace only when rows exist. For each row it looks
 * up the customer account and builds a one-line transaction for a nonzero amount. A row is flagged
 * only after its posting succeeds, so skipped or failed rows stay unprocessed for a later call on
 * the same run.
 */
using System;
using System.Windows.Forms;

namespace SEPA_DD
{
    public partial class frmPostPayments : Form
    {
        /// <summary>
        /// Returns true once every row of the run has been handled and false after any exception;
        /// the four arguments go straight to the workspace connection and the bank fields.
        /// </summary>
        public bool PostSage18(string SageCompany, string SageUser, string SagePassword, string SageBankCode)
        {
            System.Data.OleDb.OleDbConnection cnn = new System.Data.OleDb.OleDbConnection(GVSEPA.StrCon);
            SageDataObject180.WorkSpace ws = null;
            try
            {
                SageDataObject180.SDOEngine sdo = new SageDataObject180.SDOEngine();
                ws = sdo.Workspaces.Add("Example");
                cnn.Open();
                string sqlstring = "Select * from tblTrans Where D_SEPARunNumber = @D_SEPARunNumber and AR_Porcessed = @AR_Porcessed";
                System.Data.OleDb.OleDbCommand cmd1 = new System.Data.OleDb.OleDbCommand(sqlstring, cnn);
                // OleDb binds parameters by position, so these Add calls must stay in the same
                // order as the placeholders in the query.
                cmd1.Parameters.Add("@D_SEPARunNumber", System.Data.OleDb.OleDbType.Integer);
                cmd1.Parameters.Add("@AR_Porcessed", System.Data.OleDb.OleDbType.Boolean);
                cmd1.Parameters["@D_SEPARunNumber"].Value = cobRun.Text;
                cmd1.Parameters["@AR_Porcessed"].Value = false;
                System.Data.OleDb.OleDbDataReader rsBank = cmd1.ExecuteReader();
                sqlstring = "Update tblTrans set AR_Porcessed=true where D_ID=@D_ID";
                System.Data.OleDb.OleDbCommand cmd2 = new System.Data.OleDb.OleDbCommand(sqlstring, cnn);
                // With no matching rows no company connection is made, yet the method still
                // reports the run finished and returns true.
                if (rsBank.HasRows)
                {
                    ws.Connect(SageCompany, SageUser, SagePassword, "Example");
                    SageDataObject180.SalesRecord objBankCash = ws.CreateObject("SalesRecord");
                    while (rsBank.Read())
                    {
                        objBankCash.Fields.Item("Account_Ref").Value = rsBank["D_CCode"].ToString();
                        // Find looks up the Account_Ref just set; a row whose account is not found
                        // is skipped and keeps AR_Porcessed false.
                        bool lngResult = objBankCash.Find(false);
                        if (lngResult)
                        {
                            // The cast needs D_Value stored as a double; any other type throws,
                            // which ends the loop with earlier rows already posted and flagged.
                            double amt = (double)rsBank["D_Value"];
                            // Zero amounts are not posted and remain unprocessed.
                            if (amt != 0)
                            {
                                SageDataObject180.TransactionPost objTrans = ws.CreateObject("TransactionPost");
                                objTrans.Header("Account_Ref").Value = rsBank["D_CCode"].ToString();
                                objTrans.Header("Date").Value = rsBank["D_TDate"].ToString();
                                objTrans.Header("Posted_Date").Value = DateTime.Now.ToShortDateString();
                                objTrans.Header("Type").Value = 4;
                                objTrans.Header("Details").Value = "Sales Receipt";
                                objTrans.Header("Inv_Ref").Value = "DD Run No: " + cobRun.Text;
                                objTrans.Header("Bank_Code").Value = SageBankCode;
                                SageDataObject180.SplitData objItem = objTrans.Items.Add();
                                objItem.Fields.Item("Type").Value = 4;
                                objItem.Fields.Item("Nominal_Code").Value = SageBankCode;
                                objItem.Fields.Item("Tax_Code").Value = 9; //Outside Scope 
                                objItem.Fields.Item("Net_Amount").Value = amt;
                                objItem.Fields.Item("Tax_Amount").Value = 0;
                                // The split line copies the header date and details so both parts
                                // of the posting agree.
                                objItem.Fields.Item("Date").Value = objTrans.Header("Date").Value;
                                objItem.Fields.Item("Details").Value = objTrans.Header("Details").Value;

                                bool blnResult = objTrans.Update();
                                if (blnResult)
                                {
                                    frmMain.SendStatusMessage("Posting Receipt " + rsBank["D_ID"]);
                                    // cmd2 is reused for every row, so its parameter is cleared
                                    // and added again before each update.
                                    cmd2.Parameters.Clear();
                                    cmd2.Parameters.Add("@D_ID", System.Data.OleDb.OleDbType.Integer);
                                    cmd2.Parameters["@D_ID"].Value = (int)rsBank["D_ID"];
                                    cmd2.ExecuteNonQuery();
                                }
                                else
                                {
                                    frmMain.SendStatusMessage("Posting Receipt Failed " + rsBank["D_ID"]);
                                }
                            }
                        }
                    }
                }
                rsBank.Close();
                frmMain.SendStatusMessage("Post back Finished");
                // The database connection closes before the workspace disconnects; after an
                // exception before this point the finally below closes both.
                cnn.Close();
                ws.Disconnect();
                MessageBox.Show("Post back Finished");
                return true;
            }
            catch (Exception Ex)
            {
                // Rows posted and flagged before the exception keep their flag, so a rerun picks
                // up only the rest.
                MessageBox.Show(Ex.Message + Environment.NewLine + Ex.StackTrace, Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            finally
            {
                cnn.Close();
                if (ws != null)
                    ws.Disconnect();
            }
        }
    }


}
