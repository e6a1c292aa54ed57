/*
 * Posts the selected direct debit run's unprocessed receipts from the Access table tblTrans into a
 * Sage company through Sage Data Objects, then marks each posted row as processed so a later call
 * skips it. PostSage17 reads the rows for the run number in cobRun, connects to Sage only when
 * rows exist, looks up each customer account, and builds a sales receipt with one split line. Only
 * after Sage accepts a receipt does it flag that row. Progress goes to frmMain.SendStatusMessage.
 * Any exception shows a message box and returns false, and finally closes the Access connection
 * and disconnects the workspace.
 */
using System;
using System.Net.Mail;
using System.Data.OleDb;
using System.Windows.Forms;
namespace SEPA_DD
{
    public partial class frmPostPayments : Form
    {
        /// <summary>
        /// Returns true once the loop finishes, even if some receipts failed or were skipped; false
        /// only when an exception reached the catch.
        /// </summary>
        public bool PostSage17(string SageCompany, string SageUser, string SagePassword, string SageBankCode)
        {
            bool Flag;
            bool result;
            // Declared outside the try, so finally can disconnect it; it stays null if the engine
            // or workspace creation threw.
            SageDataObject170.WorkSpace WorkSpace1 = null;
            OleDbConnection AccessCon = new OleDbConnection(GVSEPA.StrCon);
            try 
	{
                SageDataObject170.SDOEngine SDOEngine1;
                SageDataObject170.SalesRecord SalesRecordDataObject;
                SageDataObject170.TransactionPost TransactionPostDataObject; ;
                SageDataObject170.SplitData SplitDataObject;
                bool nItemNo;
                bool iProcessed;
                SDOEngine1 = new SageDataObject170.SDOEngine ();
                WorkSpace1 = SDOEngine1.Workspaces.Add("Example");
                double decTransAmount;
                AccessCon.Open();
                string strSQL;
                OleDbDataReader RS;
                strSQL = "Select * from tblTrans Where D_SEPARunNumber = @D_SEPARunNumber and AR_Porcessed = @AR_Porcessed";
                OleDbCommand cmdAccess;
                cmdAccess = new OleDbCommand(strSQL, AccessCon);
                // OleDb matches parameters by position, not by name, so these Adds must stay in
                // the same order as the placeholders in the query.
                cmdAccess.Parameters.Add("@D_SEPARunNumber", OleDbType.Integer);
                cmdAccess.Parameters.Add("@AR_Porcessed", OleDbType.Boolean);
                cmdAccess.Parameters["@D_SEPARunNumber"].Value = cobRun.Text;
                cmdAccess.Parameters["@AR_Porcessed"].Value = false;
                RS = cmdAccess.ExecuteReader();
                strSQL = "Update tblTrans set AR_Porcessed=true where D_ID=@D_ID";
                OleDbCommand cmdAccessUpdate;
                cmdAccessUpdate = new OleDbCommand(strSQL, AccessCon);
                // With no rows, the Sage connection is never opened, yet the finish message and a
                // true result still follow.
                if (RS.HasRows == true)
                {
                    WorkSpace1.Connect(SageCompany, SageUser , SagePassword, "Example");
                    SalesRecordDataObject = WorkSpace1.CreateObject("SalesRecord");
                    while (RS.Read())
                    {
                        //Find the customer record to attach a new transaction
                        SalesRecordDataObject.Fields.Item("Account_Ref").Value = RS["D_CCode"].ToString();
                        // When the account is not found, the row is skipped without a message and
                        // stays unprocessed, so the next call picks it up again.
                        nItemNo = SalesRecordDataObject.Find(false);
                        if (nItemNo == true)
                        {
                            //Access the transaction header and add details
                            decTransAmount = (double)RS["D_Value"];
                            // Zero-value rows are left unposted and unflagged.
                            if (decTransAmount != 0)
                            {
                                TransactionPostDataObject = WorkSpace1.CreateObject("TransactionPost");
                                TransactionPostDataObject.Header("Account_Ref").Value = RS["D_CCode"].ToString();
                                TransactionPostDataObject.Header("Date").Value = RS["D_TDate"].ToString();
                                TransactionPostDataObject.Header("Posted_Date").Value = System.DateTime.Now.ToShortDateString();
                                TransactionPostDataObject.Header("Type").Value = 4;
                                TransactionPostDataObject.Header("Details").Value = "Sales Receipt";
                                TransactionPostDataObject.Header("Inv_Ref").Value = "DD Run No: " + cobRun.Text;
                                TransactionPostDataObject.Header("Bank_Code").Value = SageBankCode;
                                //Now add a row in SplitDataObject
                                //Split data to overide VAT and Nominal codes
                                SplitDataObject = TransactionPostDataObject.Items.Add();
                                SplitDataObject.Fields.Item("Type").Value = 4;
                                SplitDataObject.Fields.Item("Nominal_Code").Value = SageBankCode;
                                SplitDataObject.Fields.Item("Tax_Code").Value = 9;
                                SplitDataObject.Fields.Item("Net_Amount").Value = decTransAmount;
                                SplitDataObject.Fields.Item("Tax_Amount").Value = 0;
                                // The split line copies its date and details from the header, so
                                // both parts of the receipt agree.
                                SplitDataObject.Fields.Item("Date").Value = TransactionPostDataObject.Header("Date").Value;
                                SplitDataObject.Fields.Item("Details").Value = TransactionPostDataObject.Header("Details").Value;
                                // Update reports whether Sage accepted the receipt; a false result
                                // leaves the row unflagged so it can be retried.
                                iProcessed = TransactionPostDataObject.Update();
                                if (iProcessed == true)
                                {
                                    frmMain.SendStatusMessage("Posting Receipt " + RS["D_ID"].ToString());
                                    // Clearing first keeps exactly one @D_ID parameter on the
                                    // reused command for each posted row.
                                    cmdAccessUpdate.Parameters.Clear();
                                    cmdAccessUpdate.Parameters.Add("@D_ID", OleDbType.Integer);
                                    cmdAccessUpdate.Parameters["@D_ID"].Value = (int)RS["D_ID"];
                                    cmdAccessUpdate.ExecuteNonQuery();
                                }
                                else
                                {
                                    frmMain.SendStatusMessage("Posting Receipt Failed " + RS["D_ID"].ToString());
                                }
                            }
                        }
                    }
                }
                RS.Close();
                frmMain.SendStatusMessage("Post back Finished");
                AccessCon.Close();
                WorkSpace1.Disconnect();
                MessageBox.Show("Post back Finished");
                result = true;
            }
            catch (Exception ex)
            {
                // The message box shows the exception text and stack trace under the form's
                // caption before returning false.
                MessageBox.Show(ex.Message + Environment.NewLine + ex.StackTrace, Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                result = false;
            }
            finally
            {
                // Runs on both the success and error paths, so the connection and workspace are
                // released even after a failure part-way through the loop.
                AccessCon.Close();
                if (WorkSpace1 != null)
                    WorkSpace1.Disconnect();
            }
            Flag = result;
            return Flag;
        }
    }
}
