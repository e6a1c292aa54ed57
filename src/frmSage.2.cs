/*
 * Reloads the local customer and sales transaction tables from a Sage company through the Sage
 * data objects, inside one database transaction. RefreshSage21 empties tblCustomers and
 * tblSalTrans, connects a Sage workspace with the given company, user and password, then walks
 * every sales record and every sales header. Customers are inserted as read, while transactions
 * are inserted only when they are open, with signed and rounded amounts. Progress goes to
 * frmMain.SendStatusMessage, and the method returns true after the commit or false after showing
 * the exception.
 */
using System;
using System.Data.OleDb;
using System.Linq;
using System.Windows.Forms;
using Microsoft.Reporting.WinForms;

namespace SEPA_DD
{
	public partial class frmSage : Form
	{
		#region Sage Refresh
		/// <summary>
		/// Callers learn of a failure only through the false return value, because every exception
		/// is caught and shown in a message box.
		/// </summary>
		public bool RefreshSage21(string SageCompany, string SageUser, string SagePassword)
		{
			// Create connection to DB
			OleDbConnection connection = new OleDbConnection(GVSEPA.StrCon);
			SageDataObject210.WorkSpace workspace = null;
			try
			{
				connection.Open();
				OleDbTransaction transaction = connection.BeginTransaction();
				OleDbCommand insertCommand = new OleDbCommand();
				insertCommand.Connection = connection;
				insertCommand.Transaction = transaction;
				// Both tables are emptied before reading, so the reload replaces the earlier rows
				// rather than merging with them. The transaction keeps the earlier rows if any
				// later step throws.
				insertCommand.CommandText = "Delete * from tblCustomers";
				insertCommand.ExecuteNonQuery();

				insertCommand.CommandText = "Delete * from tblSalTrans";
				insertCommand.ExecuteNonQuery();

				// create SageEngine and connect to workspace.
				SageDataObject210.SDOEngine sageEngine = new SageDataObject210.SDOEngine();
				workspace = sageEngine.Workspaces.Add("Example");
				workspace.Connect(SageCompany, SageUser, SagePassword, "Example");

				SageDataObject210.SalesRecord salesRecord = workspace.CreateObject("SalesRecord");
				SageDataObject210.SalesDeliveryRecord salesDeliveryRecord = workspace.CreateObject("SalesDeliveryRecord");
				SageDataObject210.HeaderData salesHeaderData = workspace.CreateObject("HeaderData");


				// MoveFirst returns false for a company with no sales records, which skips the
				// loop and leaves tblCustomers empty once the commit runs.
				bool hasCustomers = salesRecord.MoveFirst();

				//Sage Customers
				string sqlInsert;
				string sqlSelect;
				sqlInsert = "INSERT INTO tblCustomers(ACCOUNT_REF, NAME, ADDRESS_1, ADDRESS_2, ADDRESS_3, ADDRESS_4, ADDRESS_5) VALUES(@ACCOUNT_REF, @NAME, @ADDRESS_1, @ADDRESS_2, @ADDRESS_3, @ADDRESS_4, @ADDRESS_5)";
				insertCommand = new OleDbCommand(sqlInsert, connection, transaction);
				// Sizes match the declared column lengths: up to 8 characters for the account
				// reference, and up to 60 for the name and each address line.
				insertCommand.Parameters.Add("@ACCOUNT_REF", OleDbType.VarChar, 8);
				insertCommand.Parameters.Add("@NAME", OleDbType.VarChar, 60);
				insertCommand.Parameters.Add("@ADDRESS_1", OleDbType.VarChar, 60);
				insertCommand.Parameters.Add("@ADDRESS_2", OleDbType.VarChar, 60);
				insertCommand.Parameters.Add("@ADDRESS_3", OleDbType.VarChar, 60);
				insertCommand.Parameters.Add("@ADDRESS_4", OleDbType.VarChar, 60);
				insertCommand.Parameters.Add("@ADDRESS_5", OleDbType.VarChar, 60);
				// The do/while loop processes the record that MoveFirst landed on before MoveNext
				// is called, and runs only when MoveFirst found one.
				if (hasCustomers)
					do
					{
						frmMain.SendStatusMessage("Refreshing Customer: " + salesRecord.Fields["ACCOUNT_REF"].Value);

						// Blank Sage fields are stored as NULL, except NAME, which gets a single
						// space, so every inserted customer has a non-empty name.
						insertCommand.Parameters["@ACCOUNT_REF"].Value = (salesRecord.Fields["ACCOUNT_REF"].Value == "") ? System.DBNull.Value : salesRecord.Fields["ACCOUNT_REF"].Value;
						insertCommand.Parameters["@NAME"].Value = (salesRecord.Fields["NAME"].Value == "") ? " " : salesRecord.Fields["NAME"].Value;
						insertCommand.Parameters["@ADDRESS_1"].Value = (salesRecord.Fields["ADDRESS_1"].Value == "") ? System.DBNull.Value : salesRecord.Fields["ADDRESS_1"].Value;
						insertCommand.Parameters["@ADDRESS_2"].Value = (salesRecord.Fields["ADDRESS_2"].Value == "") ? System.DBNull.Value : salesRecord.Fields["ADDRESS_2"].Value;
						insertCommand.Parameters["@ADDRESS_3"].Value = (salesRecord.Fields["ADDRESS_3"].Value == "") ? System.DBNull.Value : salesRecord.Fields["ADDRESS_3"].Value;
						insertCommand.Parameters["@ADDRESS_4"].Value = (salesRecord.Fields["ADDRESS_4"].Value == "") ? System.DBNull.Value : salesRecord.Fields["ADDRESS_4"].Value;
						insertCommand.Parameters["@ADDRESS_5"].Value = (salesRecord.Fields["ADDRESS_5"].Value == "") ? System.DBNull.Value : salesRecord.Fields["ADDRESS_5"].Value;
						insertCommand.ExecuteNonQuery();

					}
					while (salesRecord.MoveNext());

				//Sage Transactions Query
				bool hasHeaders = salesHeaderData.MoveFirst();

				//Customer, Date, Ref, Description
				sqlInsert = "INSERT INTO tblSalTrans(T_CCode, T_Date, T_InvRef, T_Desc, T_Type, T_Amount, T_AmountPaid, T_Balance) VALUES(@T_Date, @NAME, @T_InvRef, @T_Desc, @T_Type, @T_Amount, @T_AmountPaid, @T_Balance)";
				//Net Amount, Tax Amount, Type, Gross, Amount Paid
				insertCommand = new OleDbCommand(sqlInsert, connection, transaction);
				// OleDb binds parameters by their position in this collection, not by the names in
				// the SQL text, so the order of these Add calls decides which value lands in which
				// column.
				insertCommand.Parameters.Add("@T_CCode", OleDbType.VarChar, 50);
				insertCommand.Parameters.Add("@T_Date", OleDbType.Date);
				insertCommand.Parameters.Add("@T_InvRef", OleDbType.VarChar, 50);
				insertCommand.Parameters.Add("@T_Desc", OleDbType.VarChar, 250);
				insertCommand.Parameters.Add("@T_Type", OleDbType.VarChar, 50);
				insertCommand.Parameters.Add("@T_Amount", OleDbType.Double);
				insertCommand.Parameters.Add("@T_AmountPaid", OleDbType.Double);
				insertCommand.Parameters.Add("@T_Balance", OleDbType.Double);
				if (hasHeaders)
					do
					{
						// tbGross starts as the net amount and becomes the gross once tax is added
						// below; for example, net 100.00 and tax 20.00 give 120.00.
						double tbGross = salesHeaderData.Fields["NET_AMOUNT"].Value;
						double tbPaid = (salesHeaderData.Fields["AMOUNT_PAID"].Value == 0) ? 0 : salesHeaderData.Fields["AMOUNT_PAID"].Value;
						int tbDeleted = salesHeaderData.Fields["DELETED_FLAG"].Value;
						int tbType = 0;
						tbType = salesHeaderData.Fields["TYPE"].Value;
						double tbTax = (salesHeaderData.Fields["TAX_AMOUNT"].Value == 0) ? 0 : salesHeaderData.Fields["TAX_AMOUNT"].Value;
						tbGross += tbTax;

						// Types 2 to 5 are stored as negative amounts: a gross of 120.00 and a
						// paid amount of 50.00 become -120.00 and -50.00, giving a balance of
						// -70.00.
						if (tbType > 1 && tbType < 6)
						{
							tbGross = -tbGross;
							tbPaid = -tbPaid;
						}

						// Rounding to two places happens before the comparison below, so tiny
						// floating-point differences between gross and paid don't keep a settled
						// transaction in the table.
						tbGross = Math.Round(tbGross, 2);
						tbPaid = Math.Round(tbPaid, 2);
						double tbBalance = Math.Round(tbGross - tbPaid, 2);

						// Only unsettled, undeleted transactions of types 1 to 5 are inserted. A
						// transaction whose rounded gross equals its rounded paid amount is
						// skipped, as is any type of 0, or of 6 and above.
						if (tbGross != tbPaid && tbDeleted != 1 && tbType > 0 && tbType < 6)
						{
							frmMain.SendStatusMessage("Refreshing Transaction: " + salesHeaderData.Fields["INV_REF"].Value + " for Customer: " + salesHeaderData.Fields["ACCOUNT_REF"].Value);

							insertCommand.Parameters["@T_CCode"].Value = (salesHeaderData.Fields["ACCOUNT_REF"].Value == "") ? System.DBNull.Value : salesHeaderData.Fields["ACCOUNT_REF"].Value;
							insertCommand.Parameters["@T_Date"].Value = salesHeaderData.Fields["DATE"].Value;
							// A blank invoice reference is stored as 0 rather than NULL, while
							// T_Type holds whatever GVSEPA.SageTransType maps the numeric type to.
							insertCommand.Parameters["@T_InvRef"].Value = (salesHeaderData.Fields["INV_REF"].Value == "") ? 0 : salesHeaderData.Fields["INV_REF"].Value;
							insertCommand.Parameters["@T_Desc"].Value = (salesHeaderData.Fields["DETAILS"].Value == "") ? System.DBNull.Value : salesHeaderData.Fields["DETAILS"].Value;
							insertCommand.Parameters["@T_Type"].Value = GVSEPA.SageTransType(salesHeaderData.Fields["TYPE"].Value);
							insertCommand.Parameters["@T_Amount"].Value = tbGross;
							insertCommand.Parameters["@T_AmountPaid"].Value = tbPaid;
							insertCommand.Parameters["@T_Balance"].Value = tbBalance;
							insertCommand.ExecuteNonQuery();
						}
					}
					while (salesHeaderData.MoveNext());

				frmMain.SendStatusMessage("Refresh Finished");
				// The connection and workspace are closed here on success, and by the finally
				// below, which rolls the deletes back, on failure.
				transaction.Commit();
				connection.Close();
				workspace.Disconnect();
				MessageBox.Show("Refresh Finished");

				return true;
			}
			catch (Exception ex)
			{
				// The user sees the full stack trace along with the message, under the form's
				// title as caption.
				MessageBox.Show(ex.Message + Environment.NewLine + ex.StackTrace, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Hand);
				return false;
			}
			finally
			{
				connection.Close();
				// The null check covers a failure that happens before the workspace was added,
				// such as an error opening the connection or running the deletes.
				if (workspace != null) workspace.Disconnect();
			}
		}
		#endregion
	}
}
