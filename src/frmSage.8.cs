/*
 * Reloads the local customer and sales-transaction tables from accounting data reached through
 * SageDataObject150. RefreshSage15 opens the OleDb database named by GVSEPA.StrCon and clears both
 * tables inside one transaction. It then connects an SDO workspace with the given company, user
 * and password. It copies each sales record into tblCustomers, then copies into tblSalTrans each
 * transaction header that has a type from 1 to 5, is not deleted and is not fully paid. Progress
 * is posted through frmMain.SendStatusMessage. It returns true after the commit, and any exception
 * is shown in a message box and gives false.
 */
using System;
using System.Windows.Forms;
using SageDataObject150;

namespace SEPA_DD
{
	public partial class frmSage : Form
	{
		public bool RefreshSage15(string SageCompany, string SageUser, string SagePassword)
		{
			bool functionReturnValue = false;
			// Declared outside the try so the finally block can reach the connection and the
			// workspace whichever way the try exits.
			System.Data.OleDb.OleDbConnection MyConnection = default(System.Data.OleDb.OleDbConnection);
			WorkSpace myWorkSpace = null;
			try
			{
				System.Data.OleDb.OleDbCommand Cmd = default(System.Data.OleDb.OleDbCommand);
				MyConnection = new System.Data.OleDb.OleDbConnection(GVSEPA.StrCon);
				MyConnection.Open();
				System.Data.OleDb.OleDbTransaction MyTransaction = MyConnection.BeginTransaction();
				Cmd = new System.Data.OleDb.OleDbCommand();
				Cmd.Connection = MyConnection;
				Cmd.Transaction = MyTransaction;
				// Both tables are emptied before the accounting system is opened, inside a
				// transaction committed only after the reload. If the connection or a read fails
				// after this point, the old rows stay.
				Cmd.CommandText = "Delete * from tblCustomers";
				Cmd.ExecuteNonQuery();
				Cmd.CommandText = "Delete * from tblSalTrans";
				Cmd.ExecuteNonQuery();

				SDOEngine mySDOEngine = new SDOEngine();
				// The same workspace name is passed to both Workspaces.Add and Connect.
				myWorkSpace = mySDOEngine.Workspaces.Add("Example");
				myWorkSpace.Connect(SageCompany, SageUser, SagePassword, "Example");

			 
				SalesRecord mySalesRecord = myWorkSpace.CreateObject("SalesRecord");
				SalesDeliveryRecord myDeliveryRecord = myWorkSpace.CreateObject("SalesDeliveryRecord");
				HeaderData myHeader = myWorkSpace.CreateObject("HeaderData");
			
				bool hasSalesRecord = mySalesRecord.MoveFirst();
				string insQry = "INSERT INTO tblCustomers(ACCOUNT_REF, NAME, ADDRESS_1, ADDRESS_2, ADDRESS_3, ADDRESS_4, ADDRESS_5) " + "VALUES(@ACCOUNT_REF, @NAME, @ADDRESS_1, @ADDRESS_2, @ADDRESS_3, @ADDRESS_4, @ADDRESS_5)";
				// OleDb binds parameters by position, so the order of the Add calls below must
				// follow the column list. The sizes cap the account reference at 8 characters and
				// each other text field at 60.
				Cmd = new System.Data.OleDb.OleDbCommand(insQry, MyConnection, MyTransaction);
				Cmd.Parameters.Add("@ACCOUNT_REF", System.Data.OleDb.OleDbType.VarChar, 8);
				Cmd.Parameters.Add("@NAME", System.Data.OleDb.OleDbType.VarChar, 60);
				Cmd.Parameters.Add("@ADDRESS_1", System.Data.OleDb.OleDbType.VarChar, 60);
				Cmd.Parameters.Add("@ADDRESS_2", System.Data.OleDb.OleDbType.VarChar, 60);
				Cmd.Parameters.Add("@ADDRESS_3", System.Data.OleDb.OleDbType.VarChar, 60);
				Cmd.Parameters.Add("@ADDRESS_4", System.Data.OleDb.OleDbType.VarChar, 60);
				Cmd.Parameters.Add("@ADDRESS_5", System.Data.OleDb.OleDbType.VarChar, 60);
				// The loops run only when MoveFirst finds a record.
				if (hasSalesRecord)
					do
					{
						frmMain.SendStatusMessage("Refreshing Customer: " + mySalesRecord.Fields["ACCOUNT_REF"].Value);

						// An empty account reference or address line is stored as DBNull, while an
						// empty name is stored as a single space.
						Cmd.Parameters["@ACCOUNT_REF"].Value = (mySalesRecord.Fields["ACCOUNT_REF"].Value == "" ? (object)DBNull.Value : mySalesRecord.Fields["ACCOUNT_REF"].Value);
						Cmd.Parameters["@NAME"].Value = (mySalesRecord.Fields["NAME"].Value == "" ? (object)" " : mySalesRecord.Fields["NAME"].Value);
						Cmd.Parameters["@ADDRESS_1"].Value = (mySalesRecord.Fields["ADDRESS_1"].Value == "" ? (object)DBNull.Value : mySalesRecord.Fields["ADDRESS_1"].Value);
						Cmd.Parameters["@ADDRESS_2"].Value = (mySalesRecord.Fields["ADDRESS_2"].Value == "" ? (object)DBNull.Value : mySalesRecord.Fields["ADDRESS_2"].Value);
						Cmd.Parameters["@ADDRESS_3"].Value = (mySalesRecord.Fields["ADDRESS_3"].Value == "" ? (object)DBNull.Value : mySalesRecord.Fields["ADDRESS_3"].Value);
						Cmd.Parameters["@ADDRESS_4"].Value = (mySalesRecord.Fields["ADDRESS_4"].Value == "" ? (object)DBNull.Value : mySalesRecord.Fields["ADDRESS_4"].Value);
						Cmd.Parameters["@ADDRESS_5"].Value = (mySalesRecord.Fields["ADDRESS_5"].Value == "" ? (object)DBNull.Value : mySalesRecord.Fields["ADDRESS_5"].Value);
						Cmd.ExecuteNonQuery();
					} while (!(mySalesRecord.MoveNext() == false));

				bool hasHeader = myHeader.MoveFirst();

				insQry = "INSERT INTO tblSalTrans(T_CCode, T_Date, T_InvRef, T_Desc, T_Type, T_Amount, T_AmountPaid, T_Balance) " + "VALUES(@T_Date, @NAME, @T_InvRef, @T_Desc, @T_Type, @T_Amount, @T_AmountPaid, @T_Balance)";
				Cmd = new System.Data.OleDb.OleDbCommand(insQry, MyConnection, MyTransaction);
				Cmd.Parameters.Add("@T_CCode", System.Data.OleDb.OleDbType.VarChar, 50);
				Cmd.Parameters.Add("@T_Date", System.Data.OleDb.OleDbType.Date);
				Cmd.Parameters.Add("@T_InvRef", System.Data.OleDb.OleDbType.VarChar, 50);
				Cmd.Parameters.Add("@T_Desc", System.Data.OleDb.OleDbType.VarChar, 250);
				Cmd.Parameters.Add("@T_Type", System.Data.OleDb.OleDbType.VarChar, 50);
				Cmd.Parameters.Add("@T_Amount", System.Data.OleDb.OleDbType.Double);
				Cmd.Parameters.Add("@T_AmountPaid", System.Data.OleDb.OleDbType.Double);
				Cmd.Parameters.Add("@T_Balance", System.Data.OleDb.OleDbType.Double);

				if (hasHeader)
					do
					{
						double dblAmount = myHeader.Fields["NET_AMOUNT"].Value;
						double dblAmountPaid = (myHeader.Fields["AMOUNT_PAID"].Value != 0 ? myHeader.Fields["AMOUNT_PAID"].Value : 0);
						int intDeleted = myHeader.Fields["DELETED_FLAG"].Value;
						int intType = 0;
						intType = myHeader.Fields["TYPE"].Value;
						double tax = (myHeader.Fields["TAX_AMOUNT"].Value != 0 ? myHeader.Fields["TAX_AMOUNT"].Value : 0);
						// The stored amount is gross: NET_AMOUNT plus TAX_AMOUNT.
						dblAmount = dblAmount + tax;
						// Types 2 to 5 are stored with the amount and the paid figure negated.
						// Example: net 100, tax 20, paid 50 and type 3 give an amount of -120, a
						// paid figure of -50 and a balance of -120 - (-50) = -70.
						if (intType > 1 && intType < 6)
						{
							dblAmount = -dblAmount;
							dblAmountPaid = -dblAmountPaid;
						}
						dblAmount = Math.Round(dblAmount, 2);
						dblAmountPaid = Math.Round(dblAmountPaid, 2);
						double Balance = Math.Round(dblAmount - dblAmountPaid,2);
						// A header is inserted only if its rounded amount differs from its rounded
						// paid figure, its DELETED_FLAG is not 1 and its type is 1 to 5. Net 100,
						// tax 20 and paid 120 give equal figures, so that header is skipped.
						if ((dblAmount != dblAmountPaid) && (intDeleted != 1) && (intType > 0 && intType < 6))
						{
						
							frmMain.SendStatusMessage("Refreshing Transaction: " + myHeader.Fields["INV_REF"].Value + " for Customer: " + myHeader.Fields["ACCOUNT_REF"].Value);
							Cmd.Parameters["@T_CCode"].Value = (myHeader.Fields["ACCOUNT_REF"].Value == "" ? (object)DBNull.Value : myHeader.Fields["ACCOUNT_REF"].Value);
							Cmd.Parameters["@T_Date"].Value = myHeader.Fields["DATE"].Value;
							// An empty invoice reference is written as 0 rather than DBNull.
							Cmd.Parameters["@T_InvRef"].Value = (myHeader.Fields["INV_REF"].Value == "" ? (object)0 : myHeader.Fields["INV_REF"].Value);
							Cmd.Parameters["@T_Desc"].Value = (myHeader.Fields["DETAILS"].Value == "" ? (object)DBNull.Value : myHeader.Fields["DETAILS"].Value);
							// The numeric TYPE is converted by GVSEPA.SageTransType before it is
							// stored.
							Cmd.Parameters["@T_Type"].Value = GVSEPA.SageTransType(myHeader.Fields["TYPE"].Value);
							Cmd.Parameters["@T_Amount"].Value = dblAmount;
							Cmd.Parameters["@T_AmountPaid"].Value = dblAmountPaid;
							Cmd.Parameters["@T_Balance"].Value = Balance;
							Cmd.ExecuteNonQuery();
						}
					} while (!(myHeader.MoveNext() == false));

				frmMain.SendStatusMessage("Refresh Finished");
				MyTransaction.Commit();
				MyConnection.Close();
				myWorkSpace.Disconnect();
				// The message box appears only after the commit and the disconnect. The method
				// waits here until the user dismisses it, and only then records true.
				System.Windows.Forms.MessageBox.Show("Refresh Finished");
				functionReturnValue = true;
			}
			catch (Exception ex)
			{
				// Any failure from the database or the workspace lands here. The message and stack
				// trace are shown with the form's Text as the caption, and the method returns
				// false.
				MessageBox.Show(ex.Message + Environment.NewLine + ex.StackTrace, Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
				functionReturnValue = false;
			}
			finally
			{
				// Runs on success as well as on failure, repeating the Close and Disconnect done
				// after the commit. The null checks cover a failure before the connection or the
				// workspace was created.
				if (MyConnection != null) MyConnection.Close();
				if (myWorkSpace != null) myWorkSpace.Disconnect();
			}

			return functionReturnValue;

		}
	}
	
}
