/*
 * Posts the unprocessed direct debit rows for the run chosen in cobRun to Sage as sales receipts,
 * then marks each posted row as processed in the local database. The method reads the matching
 * tblTrans rows and connects to the Sage workspace only if there are any. For each row whose
 * account is found in Sage and whose value is non-zero, it builds one transaction with a single
 * split and posts it. Each successful post runs an update on the same connection while the reader
 * is still open. Errors are shown in a message box and return false, and the finally block closes
 * the connection and disconnects the workspace.
 */
namespace SEPA_DD
{
    partial class frmPostPayments
    {
        /// <summary>
        /// Returns true once every row has been read. Rows with an unknown account, a zero value or
        /// a failed post keep AR_Porcessed false, so a later call selects them again.
        /// </summary>
        public bool PostSage21(string SageCompany, string SageUser, string SagePassword, string SageBankCode)
        {
            System.Data.OleDb.OleDbConnection SQLConnection = new System.Data.OleDb.OleDbConnection(GVSEPA.StrCon);
            // Declared outside the try so the finally block can reach it. It stays null if
            // creating the engine or the workspace throws.
            SageDataObject210.WorkSpace objWorkspace = null;
            try
            {
                SageDataObject210.SDOEngine objEngine = new SageDataObject210.SDOEngine();
                objWorkspace = objEngine.Workspaces.Add("Example");
                SQLConnection.Open();
                // OleDb binds parameters in the order they are added, so the Add calls below must
                // follow the placeholder order.
                string sSQLString = "Select * from tblTrans Where D_SEPARunNumber = @D_SEPARunNumber and AR_Porcessed = @AR_Porcessed";
                System.Data.OleDb.OleDbCommand edition7 = new System.Data.OleDb.OleDbCommand(sSQLString, SQLConnection);
                edition7.Parameters.Add("@D_SEPARunNumber", System.Data.OleDb.OleDbType.Integer);
                edition7.Parameters.Add("@AR_Porcessed", System.Data.OleDb.OleDbType.Boolean);
                // The run number is the combo box text. Text that cannot convert to an integer
                // raises an exception, which the catch block reports.
                edition7.Parameters["@D_SEPARunNumber"].Value = cobRun.Text;
                edition7.Parameters["@AR_Porcessed"].Value = false;
                System.Data.OleDb.OleDbDataReader myReader7 = edition7.ExecuteReader();
                sSQLString = "Update tblTrans set AR_Porcessed=true where D_ID=@D_ID";
                System.Data.OleDb.OleDbCommand PostCommand = new System.Data.OleDb.OleDbCommand(sSQLString, SQLConnection);
                // An empty run skips the Sage login and goes straight to the closing steps.
                if (myReader7.HasRows)
                {
                    objWorkspace.Connect(SageCompany, SageUser, SagePassword, "Example");
                    SageDataObject210.SalesRecord objSalesRecord = objWorkspace.CreateObject("SalesRecord");
                    while (myReader7.Read())
                    {
                        objSalesRecord.Fields.Item("Account_Ref").Value = myReader7["D_CCode"].ToString();
                        // The lookup uses the Account_Ref set just above. When no sales record is
                        // found, the row is skipped without a status message.
                        bool bFoundReceiptRecord = objSalesRecord.Find(false);
                        if (bFoundReceiptRecord)
                        {
                            // The direct cast requires D_Value to come back as a double. Any other
                            // type throws InvalidCastException.
                            double edition1 = (double)myReader7["D_Value"];
                            if (edition1 != 0)
                            {
                                SageDataObject210.TransactionPost objTransaction = objWorkspace.CreateObject("TransactionPost");
                                objTransaction.Header("Account_Ref").Value = myReader7["D_CCode"].ToString();
                                objTransaction.Header("Date").Value = myReader7["D_TDate"].ToString();
                                objTransaction.Header("Posted_Date").Value = System.DateTime.Now.ToShortDateString();
                                objTransaction.Header("Type").Value = 4;
                                objTransaction.Header("Details").Value = "Sales Receipt";
                                objTransaction.Header("Inv_Ref").Value = "DD Run No: " + cobRun.Text;
                                objTransaction.Header("Bank_Code").Value = SageBankCode;
                                SageDataObject210.SplitData objFTrans = objTransaction.Items.Add();
                                objFTrans.Fields.Item("Type").Value = 4;
                                // The bank code serves as both the header's bank and the split's
                                // nominal code.
                                objFTrans.Fields.Item("Nominal_Code").Value = SageBankCode;
                                objFTrans.Fields.Item("Tax_Code").Value = 9;
                                objFTrans.Fields.Item("Net_Amount").Value = edition1;
                                objFTrans.Fields.Item("Tax_Amount").Value = 0;

                                // The date and details are copied from the header so that the
                                // split and header carry the same values.
                                objFTrans.Fields.Item("Date").Value = objTransaction.Header("Date").Value;
                                objFTrans.Fields.Item("Details").Value = objTransaction.Header("Details").Value;

                                // Only a successful Update marks the row processed, so a failed
                                // post can be retried on a later call.
                                bool bPostSuccessful = objTransaction.Update();
                                if (bPostSuccessful)
                                {
                                    frmMain.SendStatusMessage("Posting Receipt " + myReader7["D_ID"].ToString());
                                    // The parameters are cleared and rebuilt for each row, so the
                                    // update affects only the current D_ID.
                                    PostCommand.Parameters.Clear();
                                    PostCommand.Parameters.Add("@D_ID", System.Data.OleDb.OleDbType.Integer);
                                    PostCommand.Parameters["@D_ID"].Value = (int)myReader7["D_ID"];
                                    PostCommand.ExecuteNonQuery();
                                }
                                else
                                {
                                    frmMain.SendStatusMessage("Posting Receipt Failed " + myReader7["D_ID"].ToString());
                                }
                            }
                        }
                    }
                }
                // Close the recordset.
                myReader7.Close();
                frmMain.SendStatusMessage("Post back Finished");
                SQLConnection.Close();
                // Disconnect from the workspace.
                objWorkspace.Disconnect();
                System.Windows.Forms.MessageBox.Show("Post back Finished");
                return true;
            }
            catch (System.Exception ex)
            {
                System.Windows.Forms.MessageBox.Show(ex.Message + System.Environment.NewLine + ex.StackTrace, this.Text, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);
                return false;
            }
            finally
            {
                // Runs after both success and failure, so the connection is closed and the
                // workspace disconnected even when posting throws.
                SQLConnection.Close();
                if (objWorkspace != null)
                    objWorkspace.Disconnect();
            }
        }
    }
}
