/*
 * Posts Sage sales receipts for the unprocessed transactions of the direct debit run chosen in
 * cobRun. Rows are read from tblTrans, and each customer account is looked up in Sage. A receipt
 * is posted for each nonzero value, and a row is marked processed only after Sage accepts it. The
 * reader and the update command share one open connection.
 */
using System;
using System.Windows.Forms;

namespace SEPA_DD
{
    public partial class frmPostPayments : Form
    {
		/// <summary>
		/// Returns true only if every row was handled without an exception. SageBankCode is used
		/// both as the header bank code and as the split's nominal code.
		/// </summary>
		public bool PostSage16(string SageCompany, string SageUser, string SagePassword,string SageBankCode)
		{
			SageDataObject160.SDOEngine SageEngine;
			SageDataObject160.WorkSpace SageWorkSpace = null;
            SageDataObject160.SalesRecord SageSalesRecord;
			SageDataObject160.TransactionPost SageTransPost;
			SageDataObject160.SplitData SageSplitData;
			bool rc=false;
			bool bUpdate;
			double ulValue;
			// The update command runs on this connection while the reader is still open on it.
			System.Data.OleDb.OleDbConnection con = new System.Data.OleDb.OleDbConnection(GVSEPA.StrCon);

            try
            {
                SageEngine = new SageDataObject160.SDOEngine();
                SageWorkSpace = SageEngine.Workspaces.Add("Example");

                con.Open();
                string strS = "Select * from tblTrans Where D_SEPARunNumber = @D_SEPARunNumber and AR_Porcessed = @AR_Porcessed";
                System.Data.OleDb.OleDbCommand cmdSelect = new System.Data.OleDb.OleDbCommand(strS, con);
                cmdSelect.Parameters.Add("@D_SEPARunNumber", System.Data.OleDb.OleDbType.Integer);
                cmdSelect.Parameters.Add("@AR_Porcessed", System.Data.OleDb.OleDbType.Boolean);
                // OleDb binds parameters by position, so the Add order must match the placeholder
                // order in the SQL.
                cmdSelect.Parameters["@D_SEPARunNumber"].Value = cobRun.Text;
                cmdSelect.Parameters["@AR_Porcessed"].Value = false;
                System.Data.OleDb.OleDbDataReader objRecordset = cmdSelect.ExecuteReader();

                strS = "Update tblTrans set AR_Porcessed=true where D_ID=@D_ID";
                System.Data.OleDb.OleDbCommand cmdUpdate = new System.Data.OleDb.OleDbCommand(strS, con);

				// Sage is connected to only when there is at least one row to post.
				if (objRecordset.HasRows)
				{
					// Connect to Sage database.
					SageWorkSpace.Connect(SageCompany, SageUser, SagePassword, "Example");
					// One SalesRecord is reused; each Find looks up the account set in
					// Account_Ref.
					SageSalesRecord = SageWorkSpace.CreateObject("SalesRecord");
					while (objRecordset.Read())
					{
						SageSalesRecord.Fields.Item("Account_Ref").Value = objRecordset["D_CCode"].ToString();
						// Rows whose account is not found are skipped and stay unprocessed, so a
						// later post of the same run retries them.
						bUpdate = SageSalesRecord.Find(false);
						if (bUpdate)
						{
							ulValue = (double)objRecordset["D_Value"];
							// Zero-value rows are skipped and are not marked processed.
							if (ulValue!=0)
							{
								SageTransPost = SageWorkSpace.CreateObject("TransactionPost");
								SageTransPost.Header("Account_Ref").Value = objRecordset["D_CCode"].ToString();
								SageTransPost.Header("Date").Value = objRecordset["D_TDate"].ToString();
								SageTransPost.Header("Posted_Date").Value = DateTime.Now.ToShortDateString();
								SageTransPost.Header("Type").Value = 4;
								SageTransPost.Header("Details").Value = "Sales Receipt";
								SageTransPost.Header("Inv_Ref").Value = "DD Run No: " + cobRun.Text;
								SageTransPost.Header("Bank_Code").Value = SageBankCode;
								SageSplitData = SageTransPost.Items.Add();
								SageSplitData.Fields.Item("Type").Value = 4;
								SageSplitData.Fields.Item("Nominal_Code").Value = SageBankCode;
								SageSplitData.Fields.Item("Tax_Code").Value = 9;
								SageSplitData.Fields.Item("Net_Amount").Value = ulValue;
								SageSplitData.Fields.Item("Tax_Amount").Value = 0;
								// The split takes the header's date and details so that both parts
								// of the receipt match.
								SageSplitData.Fields.Item("Date").Value = SageTransPost.Header("Date").Value;
								SageSplitData.Fields.Item("Details").Value = SageTransPost.Header("Details").Value;

								bUpdate = SageTransPost.Update();
								if (bUpdate==true)
								{
									frmMain.SendStatusMessage("Posting Receipt " + objRecordset["D_ID"].ToString());
                                    // The parameter is added on the first successful post only;
                                    // later rows just set its value.
                                    if (!cmdUpdate.Parameters.Contains("@D_ID"))
                                    {
                                        cmdUpdate.Parameters.Add("@D_ID", System.Data.OleDb.OleDbType.Integer);
                                    }
                                    // Only accepted posts are marked, so failed ones remain false
                                    // and are selected again next time.
                                    cmdUpdate.Parameters["@D_ID"].Value = (int)objRecordset["D_ID"];
                                    cmdUpdate.ExecuteNonQuery();
								}
								else
								{
									frmMain.SendStatusMessage("Posting Receipt Failed "+ objRecordset["D_ID"].ToString());
								}
							}
						}

					}
				}
				objRecordset.Close();
				frmMain.SendStatusMessage("Post back Finished");
				con.Close();
				
				SageWorkSpace.Disconnect();
                System.Windows.Forms.MessageBox.Show("Post back Finished");
                rc = true;
			}
			catch (System.Exception ex)
			{
                // An exception stops the remaining rows, but rows already marked stay marked.
                System.Windows.Forms.MessageBox.Show(ex.Message + Environment.NewLine + ex.StackTrace, Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
				rc = false;
			}
			finally
			{
				// This runs on both paths, so the connection and workspace are released even after
				// a failure part way through.
				con.Close();
				if (SageWorkSpace != null)
					SageWorkSpace.Disconnect();
			}
			return (rc);
		}

    }
}
