/*
 * Posts a run's payments from tblTrans to Sage as sales receipts through the SageDataObject150 COM
 * engine. One reader walks the unprocessed rows of the run chosen in cobRun, while a second
 * command on the same connection flags each row that Sage accepted. Later runs therefore pick up
 * only what is left. Progress goes to the main window's status bar.
 */
using System;
using System.Windows.Forms;

namespace SEPA_DD
{
    public partial class frmPostPayments : Form
    {
		/// <summary>
		/// Posts each unprocessed, non-zero payment of the run in cobRun to Sage 50 2009 as a
		/// receipt to SageBankCode and flags the row once Sage accepts it. Returns false only when
		/// an exception is raised.
		/// </summary>
		public bool PostSage15(string SageCompany, string SageUser, string SagePassword, string SageBankCode)
		{
			SageDataObject150.SDOEngine SageEngine;
			// Null until the workspace exists, so finally disconnects only a workspace that was
			// created.
			SageDataObject150.WorkSpace SageWorkSpace = null;
			SageDataObject150.SalesRecord SageSalesRecord;
			SageDataObject150.TransactionPost SageTransPost;
			SageDataObject150.SplitData SageSplitData;
			bool rc = false;
			bool bUpdate;
			double dValue;
			System.Data.OleDb.OleDbConnection con = new System.Data.OleDb.OleDbConnection(GVSEPA.StrCon);

			try
			{
				SageEngine = new SageDataObject150.SDOEngine();
				SageWorkSpace = SageEngine.Workspaces.Add("Example");

				con.Open();
				string strS = "Select * from tblTrans Where D_SEPARunNumber = @D_SEPARunNumber and AR_Porcessed = @AR_Porcessed";
				System.Data.OleDb.OleDbCommand cmdSelect = new System.Data.OleDb.OleDbCommand(strS, con);
				cmdSelect.Parameters.Add("@D_SEPARunNumber", System.Data.OleDb.OleDbType.Integer);
				cmdSelect.Parameters.Add("@AR_Porcessed", System.Data.OleDb.OleDbType.Boolean);
				// The run number goes in as the combo box text; the provider converts it to
				// Integer, so non-numeric text throws and ends in the catch.
				cmdSelect.Parameters["@D_SEPARunNumber"].Value = cobRun.Text;
				cmdSelect.Parameters["@AR_Porcessed"].Value = false;
				System.Data.OleDb.OleDbDataReader objRecordset = cmdSelect.ExecuteReader();

				strS = "Update tblTrans set AR_Porcessed=true where D_ID=@D_ID";
				System.Data.OleDb.OleDbCommand cmdUpdate = new System.Data.OleDb.OleDbCommand(strS, con);
				cmdUpdate.Parameters.Add("@D_ID", System.Data.OleDb.OleDbType.Integer);

				// Sage is connected only when the run has rows to post; an empty run still reports
				// finished and returns true.
				if (objRecordset.HasRows)
				{
					SageWorkSpace.Connect(SageCompany, SageUser, SagePassword, "Example");
					SageSalesRecord = SageWorkSpace.CreateObject("SalesRecord");
					while (objRecordset.Read())
					{
						// Rows whose customer code has no Sage account are skipped and stay
						// unprocessed.
						SageSalesRecord.Fields["Account_Ref"].Value = objRecordset["D_CCode"].ToString();
						if (SageSalesRecord.Find(false))
						{
							// The cast needs D_Value to be a Double column. A zero amount is
							// skipped and its row stays unprocessed, so it is selected again on
							// every later post back.
							dValue = (double)objRecordset["D_Value"];
							if (dValue != 0)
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
								SageSplitData.Fields["Type"].Value = 4;
								// The same bank code serves as the header's bank account and as
								// the split's nominal code.
								SageSplitData.Fields["Nominal_Code"].Value = SageBankCode;
								SageSplitData.Fields["Tax_Code"].Value = 9;
								SageSplitData.Fields["Net_Amount"].Value = dValue;
								SageSplitData.Fields["Tax_Amount"].Value = 0;
								// Date and details are copied from the header, so the header and
								// split carry the same values.
								SageSplitData.Fields["Date"].Value = SageTransPost.Header("Date").Value;
								SageSplitData.Fields["Details"].Value = SageTransPost.Header("Details").Value;

								// The row is flagged only after Sage accepts the posting, so a
								// failed posting is retried on the next run.
								bUpdate = SageTransPost.Update();
								if (bUpdate)
								{
									frmMain.SendStatusMessage("Posting Receipt " + objRecordset["D_ID"].ToString());
									// The cast needs D_ID to be an Integer column.
									cmdUpdate.Parameters["@D_ID"].Value = (int)objRecordset["D_ID"];
									cmdUpdate.ExecuteNonQuery();
								}
								else
								{
									frmMain.SendStatusMessage("Posting Receipt Failed " + objRecordset["D_ID"].ToString());
								}
							}
						}
					}
				}
				objRecordset.Close();
				frmMain.SendStatusMessage("Post back Finished");
				con.Close();

				SageWorkSpace.Disconnect();
				MessageBox.Show("Post back Finished");
				rc = true;
			}
			catch (Exception ex)
			{
				// Rows flagged before a failure stay flagged, and the rows after it stay
				// unprocessed for the next post back.
				MessageBox.Show(ex.Message + Environment.NewLine + ex.StackTrace, Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
				rc = false;
			}
			finally
			{
				// Closing a connection that is already closed does nothing, so this is harmless
				// after the close on success.
				con.Close();
				if (SageWorkSpace != null)
					SageWorkSpace.Disconnect();
			}
			return rc;
		}
    }
}
