/*
 * Posts direct debit receipts for one run into Sage accounts and flags each posted row so it is
 * not posted again. PostSage19 reads the unprocessed tblTrans rows for the run number selected in
 * cobRun. It looks up each row's customer code as a sales account, and for each match with a
 * non-zero value it builds and saves a single-line receipt transaction. Only after a successful
 * save does a second command on the same open connection set the row's AR_Porcessed flag. The
 * method returns true when the loop completes and false after showing any exception.
 */
using System;
using System.Windows.Forms;
using System.Data.OleDb;
using SageDataObject190;
using Microsoft.VisualBasic;

namespace SEPA_DD
{
    public partial class frmPostPayments : Form
    {
        /// <summary>
        /// Returns true even when some rows fail to post; those failures appear only as status
        /// messages.
        /// </summary>
        public bool PostSage19(string SageCompany, string SageUser, string SagePassword, string SageBankCode)
        {
            OleDbConnection cSEPA = new OleDbConnection(GVSEPA.StrCon);
            // Declared outside the try so the finally block can reach it; it stays null if
            // creating the engine or workspace throws.
            WorkSpace WrkSpace = null;
            try
            {

                SDOEngine SDOEng = new SDOEngine();
                WrkSpace = SDOEng.Workspaces.Add("Example");
                cSEPA.Open();
                // Only rows with AR_Porcessed false are selected, so rerunning the same run number
                // skips rows already posted and retries the rest.
                string StrSQL = "Select * from tblTrans Where D_SEPARunNumber = @D_SEPARunNumber and AR_Porcessed = @AR_Porcessed";
                OleDbCommand Cmdrecords = new OleDbCommand(StrSQL, cSEPA);
                Cmdrecords.Parameters.Add("@D_SEPARunNumber", OleDbType.Integer);
                Cmdrecords.Parameters.Add("@AR_Porcessed", OleDbType.Boolean);
                Cmdrecords.Parameters["@D_SEPARunNumber"].Value = cobRun.Text;
                Cmdrecords.Parameters["@AR_Porcessed"].Value = false;

                OleDbDataReader results = Cmdrecords.ExecuteReader();

                // One update command is built once here and reused for every posted row in the
                // loop below.
                StrSQL = "Update tblTrans set AR_Porcessed=true where D_ID=@D_ID";

                OleDbCommand CmdUpdate = new OleDbCommand(StrSQL, cSEPA);


                // The Sage login is made only when there is at least one row to post.
                if (results.HasRows)
                {
                    WrkSpace.Connect(SageCompany, SageUser, SagePassword, "Example");

                    SalesRecord SalesRecord = WrkSpace.CreateObject("SalesRecord");


                    while (results.Read())
                    {
                        SalesRecord.Fields.Item("Account_Ref").Value = results["D_CCode"].ToString();

                        // Rows whose customer code matches no sales account are skipped without a
                        // message and stay unprocessed.
                        bool Found = SalesRecord.Find(false); //Customer Code

                        if (Found)
                        {
                            // A DBNull or non-double D_Value throws here and ends the whole run in
                            // the catch block, but rows posted before it keep their processed
                            // flag.
                            var IntDebit = (double)results["D_Value"];
                            // Zero-value rows are neither posted nor flagged, so they are selected
                            // again on every later run.
                            if (IntDebit != 0)
                            {
                                //Credit This Account

                                TransactionPost Transaction = WrkSpace.CreateObject("TransactionPost");
                                Transaction.Header("Account_Ref").Value = results["D_CCode"].ToString();
                                Transaction.Header("Date").Value = results["D_TDate"].ToString();
                                Transaction.Header("Posted_Date").Value = System.DateTime.Now.ToShortDateString();
                                Transaction.Header("Type").Value = 4;
                                Transaction.Header("Details").Value = "Sales Receipt";
                                // Tags the receipt with the run number, for example "DD Run No:
                                // 12" when run 12 is selected.
                                Transaction.Header("Inv_Ref").Value = "DD Run No: " + cobRun.Text ;
                                Transaction.Header("Bank_Code").Value = SageBankCode;
                                SplitData Entry = Transaction.Items.Add();

                                Entry.Fields.Item("Type").Value = 4;
                                Entry.Fields.Item("Nominal_Code").Value = SageBankCode;
                                Entry.Fields.Item("Tax_Code").Value = 9;
                                Entry.Fields.Item("Net_Amount").Value = IntDebit;
                                Entry.Fields.Item("Tax_Amount").Value = 0;
                                // The split line copies its date and details from the header so
                                // both parts of the transaction agree.
                                Entry.Fields.Item("Date").Value = Transaction.Header("Date").Value;
                                Entry.Fields.Item("Details").Value = Transaction.Header("Details").Value;

                                var ret = Transaction.Update();
                                // A failed save leaves the row unflagged, so a later run for this
                                // run number tries it again.
                                if (ret) //Saved to Repository
                                {
                                    frmMain.SendStatusMessage("Posting Receipt " + results["D_ID"].ToString());
                                    // The parameter is cleared and added again on every successful
                                    // row, because the same command is reused.
                                    CmdUpdate.Parameters.Clear();
                                    CmdUpdate.Parameters.Add("@D_ID", OleDbType.Integer);
                                    CmdUpdate.Parameters["@D_ID"].Value = (int)results["D_ID"];
                                    CmdUpdate.ExecuteNonQuery();
                                }
                                else
                                {

                                    frmMain.SendStatusMessage("Posting Receipt Failed " + results["D_ID"].ToString());

                                }

                            }
                        }
                    }//While Sage Records

                }

                results.Close();
                frmMain.SendStatusMessage("Post back Finished");
                cSEPA.Close();
                WrkSpace.Disconnect();
                
                MessageBox.Show("Post back Finished");
                return true;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message + Environment.NewLine + ex.StackTrace, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            finally
            {
                // Runs after both the success return and the error path, so the database
                // connection is closed even when the loop throws.
                cSEPA.Close();
                if (WrkSpace != null)
                    WrkSpace.Disconnect();
            }

        }

    }

}
