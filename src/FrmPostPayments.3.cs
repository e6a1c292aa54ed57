/*
 * Posts direct-debit receipts for one run into Sage through a late-bound COM engine and flags each
 * posted row in the local database. PostSage22 reads the unprocessed tblTrans rows for the run
 * shown in cobRun and connects to Sage only if any exist. For each row whose customer account Sage
 * can find, it builds a bank receipt and posts it. It flags the row processed only when the post
 * succeeds, through one connection shared by the reader and the update command.
 */
#region Using directives

using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using System;
using System.Data.OleDb;
using System.Windows.Forms;

#endregion

namespace SEPA_DD
{
    public partial class frmPostPayments : Form
    {
        
        #region Internal methods

        /// <summary>
        /// Takes the Sage login and bank code, and returns true when the loop finishes or false
        /// after any exception has been shown to the user.
        /// </summary>
        public bool PostSage22(string SageCompany, string SageUser, string SagePassword, string SageBankCode)
        {
            // The reader and the update command both use this one connection, so it stays open for
            // the whole loop.
            OleDbConnection myConnection = new OleDbConnection(GVSEPA.StrCon);
            // Declared outside the try so the finally block can disconnect it, and null there
            // means the engine was never started.
            dynamic objSage = null;
            try
            {
                //Starte Sage Objekt...
                dynamic objSageEngine = Activator.CreateInstance(Type.GetTypeFromCLSID(new Guid("822F6971-7E17-4C51-9CBC-A01B25D534C1")));

                //Starte Sage Programm...
                objSage = objSageEngine.Workspaces.Add("Example");

                //Suche offene Forderungen...
                myConnection.Open();

                //进行Sage方面处理，去除录数已经入帐的记录

                string strcomm = "Select * from tblTrans Where D_SEPARunNumber = @D_SEPARunNumber and AR_Porcessed = @AR_Porcessed";
                OleDbCommand gettingAllRecords = new OleDbCommand
                (strcomm, myConnection);
                // OleDb matches parameters by position, not by name, so they must be added in the
                // same order as the placeholders in the SQL.
                gettingAllRecords.Parameters.Add("@D_SEPARunNumber", OleDbType.Integer);
                gettingAllRecords.Parameters.Add("@AR_Porcessed", OleDbType.Boolean);
                // The combo box text is passed as the run number and converted to the Integer type
                // declared above.
                gettingAllRecords.Parameters["@D_SEPARunNumber"].Value = this.cobRun.Text;
                gettingAllRecords.Parameters["@AR_Porcessed"].Value = false;


                // The reader stays open while updates run for each row it returns.
                OleDbDataReader myReader = gettingAllRecords.ExecuteReader();

                // One update command is reused for every row, and its parameter is rebuilt each
                // time before it runs.
                strcomm = "Update tblTrans set AR_Porcessed=true where D_ID=@D_ID";
                OleDbCommand UpdateRecord = new OleDbCommand
                (strcomm, myConnection);

                // Sage is logged into only when there are unposted rows; otherwise the method goes
                // straight to the finish messages.
                if (myReader.HasRows)
                {
                    objSage.Connect(SageCompany, SageUser, SagePassword, "Example");

                    //Start Invoice object...
                    dynamic objInvoice = objSage.CreateObject("SalesRecord");

                    while (myReader.Read())
                    {
                        

                        // Sage looks up the customer account by this reference, and rows with no
                        // match are skipped and stay unprocessed.
                        objInvoice.Fields["Account_Ref"].Value = myReader["D_CCode"].ToString();
                        bool boolFound = objInvoice.Find(false);
                        if (boolFound)
                        {
                            // The cast needs D_Value to come back as a double, and rows with a
                            // zero total are left unprocessed.
                            double dblDocumentTotal = (double)(myReader["D_Value"]);
                            if (dblDocumentTotal != 0)
                            {
                                //Create a module 4 (Bank) transaction...
                                dynamic objSalesPosting = objSage.CreateObject("TransactionPost");

                                //Header values...
                                objSalesPosting.Header["Account_Ref"].Value = myReader["D_CCode"].ToString();
                                objSalesPosting.Header["Date"].Value = myReader["D_TDate"].ToString();
                                // The posted date is always today, while the transaction date
                                // comes from the row.
                                objSalesPosting.Header["Posted_Date"].Value = System.DateTime.Now.ToShortDateString();
                                objSalesPosting.Header["Type"].Value = 4;
                                objSalesPosting.Header["Details"].Value = "Sales Receipt"; ;
                                // For example, run 12 gives the reference "DD Run No: 12" on every
                                // receipt in the run.
                                objSalesPosting.Header["Inv_Ref"].Value = "DD Run No: " + this.cobRun.Text;
                                objSalesPosting.Header["Bank_Code"].Value = SageBankCode;

                                //Item lines...
                                dynamic objItem = objSalesPosting.Items.Add();
                                objItem.Fields["Type"].Value = 4;
                                // The bank code is also used as the item's nominal code.
                                objItem.Fields["Nominal_Code"].Value = SageBankCode;
                                objItem.Fields["Tax_Code"].Value = 9;
                                objItem.Fields["Net_Amount"].Value = dblDocumentTotal;
                                objItem.Fields["Tax_Amount"].Value = 0;
                                // The item takes its date and details from the header set above.
                                objItem.Fields["Date"].Value = objSalesPosting.Header["Date"].Value;
                                objItem.Fields["Details"].Value = objSalesPosting.Header["Details"].Value;

                                //Post...
                                bool boolPosted = objSalesPosting.Update();
                                // Only a successful post marks the row processed, so a failed row
                                // is picked up again on a later run.
                                if (boolPosted)
                                {
                                    frmMain.SendStatusMessage("Posting Receipt " + myReader["D_ID"].ToString());

                                    UpdateRecord.Parameters.Clear();
                                    UpdateRecord.Parameters.Add("@D_ID", OleDbType.Integer);
                                    // The cast needs D_ID to be an integer column.
                                    UpdateRecord.Parameters["@D_ID"].Value = (Int32)myReader["D_ID"];
                                    UpdateRecord.ExecuteNonQuery();
                                }
                                else
                                {
                                    frmMain.SendStatusMessage("Posting Receipt Failed " + myReader["D_ID"].ToString());
                                }
                            }
                        }
                    }
                }
                myReader.Close();
                frmMain.SendStatusMessage("Post back Finished");
                myConnection.Close();
                objSage.Disconnect();
                MessageBox.Show("Post back Finished");
                return true;
            }
            catch (Exception ex)
            {
                // Shows the message and stack trace with the form's title, then reports failure to
                // the caller.
                MessageBox.Show(((ex.Message + Environment.NewLine) + ex.StackTrace), this.Text, MessageBoxButtons.OK, MessageBoxIcon.Hand, MessageBoxDefaultButton.Button1, 0);
                return false;
            }
            finally
            {
                // Runs after both return paths, so the connection is closed and Sage is
                // disconnected even when an exception stops the loop.
                myConnection.Close();
                if (objSage != null)
                    objSage.Disconnect();
            }

        }

        #endregion

        #region Private methods



        #endregion

    }

}
