/*
 * Rebuilds the local customer and sales-transaction tables from a Sage company. Both tables are
 * emptied, then each Sage sales record is copied into tblCustomers and each qualifying header
 * record into tblSalTrans. All deletes and inserts share one OleDb transaction on GVSEPA.StrCon,
 * which is committed only after both loops finish. Progress is reported through
 * frmMain.SendStatusMessage for each row, and the method returns true on success, or false after
 * showing the error.
 */
using System;
using System.Data.OleDb;
using System.Windows.Forms;
using Microsoft.Win32;
using SageDataObject160;

namespace SEPA_DD
{
    public partial class frmSage : Form
    {
        /// <summary>
        /// The three arguments are passed unchanged to the Sage workspace Connect call. No local
        /// table is touched until the OleDb connection has opened and the transaction has begun.
        /// </summary>
        public bool RefreshSage16(string SageCompany,string SageUser,string SagePassword)
        {
            OleDbConnection myConnection = new OleDbConnection(GVSEPA.StrCon);
            // Declared outside the try so the finally block can disconnect it. It stays null if
            // the failure happens before Add returns, which is why the finally tests it.
            WorkSpace SageWorkSpace = null;
            try
            {
                myConnection.Open();
                // The reload runs in a transaction, so a failure keeps the existing rows.
                OleDbTransaction myTransaction = myConnection.BeginTransaction();
                OleDbCommand myCommand = new OleDbCommand();
                myCommand.Connection = myConnection;
                myCommand.Transaction = myTransaction;
                //empty existing customer table
                myCommand.CommandText = "Delete * from tblCustomers";
                // Both deletes run inside the transaction before Sage is opened. A failed Sage
                // login therefore still leaves the old rows recoverable.
                myCommand.ExecuteNonQuery();
                myCommand.CommandText = "Delete * from tblSalTrans";
                myCommand.ExecuteNonQuery();

                SDOEngine SageEngine = new SDOEngine();
                SageWorkSpace = SageEngine.Workspaces.Add("Example");
                SageWorkSpace.Connect(SageCompany, SageUser, SagePassword, "Example");
                // All three record objects come from the same connected workspace, so Connect must
                // succeed before any of them is created.
                SalesRecord SageSalesRecord = SageWorkSpace.CreateObject("SalesRecord");
                SalesDeliveryRecord SageDeliveryAddressRecord = SageWorkSpace.CreateObject("SalesDeliveryRecord");
                HeaderData SageHeaderData = SageWorkSpace.CreateObject("HeaderData");

                // MoveFirst returns false for a company with no sales records, and the customer
                // loop is then skipped entirely.
                bool HasSalesRecord = SageSalesRecord.MoveFirst();
                string strQuerycust = "INSERT INTO tblCustomers(ACCOUNT_REF, NAME, ADDRESS_1, ADDRESS_2, ADDRESS_3, ADDRESS_4, ADDRESS_5) VALUES(@ACCOUNT_REF, @NAME, @ADDRESS_1, @ADDRESS_2, @ADDRESS_3, @ADDRESS_4, @ADDRESS_5)";
                // One prepared command is reused for every customer. Only the parameter values
                // change from row to row.
                OleDbCommand CustInsertCmd = new OleDbCommand(strQuerycust, myConnection, myTransaction);
                CustInsertCmd.Parameters.Add("@ACCOUNT_REF", OleDbType.VarChar, 8);
                CustInsertCmd.Parameters.Add("@NAME", OleDbType.VarChar, 60);
                CustInsertCmd.Parameters.Add("@ADDRESS_1", OleDbType.VarChar, 60);
                CustInsertCmd.Parameters.Add("@ADDRESS_2", OleDbType.VarChar, 60);
                CustInsertCmd.Parameters.Add("@ADDRESS_3", OleDbType.VarChar, 60);
                CustInsertCmd.Parameters.Add("@ADDRESS_4", OleDbType.VarChar, 60);
                CustInsertCmd.Parameters.Add("@ADDRESS_5", OleDbType.VarChar, 60);
                // When MoveFirst finds a record, the body runs once before MoveNext is tested, so
                // the first record after MoveFirst is processed.
                if (HasSalesRecord)
                    do
                    {
                        frmMain.SendStatusMessage("Refreshing Customer: " + SageSalesRecord.Fields.Item("ACCOUNT_REF").Value);
                        // Empty Sage fields are stored as database NULL, with one exception: NAME
                        // becomes a single space instead.
                        CustInsertCmd.Parameters["@ACCOUNT_REF"].Value = (SageSalesRecord.Fields.Item("ACCOUNT_REF").Value != "") ? SageSalesRecord.Fields.Item("ACCOUNT_REF").Value : DBNull.Value;
                        CustInsertCmd.Parameters["@NAME"].Value = (SageSalesRecord.Fields.Item("NAME").Value != "") ? SageSalesRecord.Fields.Item("NAME").Value : " ";
                        CustInsertCmd.Parameters["@ADDRESS_1"].Value = (SageSalesRecord.Fields.Item("ADDRESS_1").Value != "") ? SageSalesRecord.Fields.Item("ADDRESS_1").Value : DBNull.Value;
                        CustInsertCmd.Parameters["@ADDRESS_2"].Value = (SageSalesRecord.Fields.Item("ADDRESS_2").Value != "") ? SageSalesRecord.Fields.Item("ADDRESS_2").Value : DBNull.Value;
                        CustInsertCmd.Parameters["@ADDRESS_3"].Value = (SageSalesRecord.Fields.Item("ADDRESS_3").Value != "") ? SageSalesRecord.Fields.Item("ADDRESS_3").Value : DBNull.Value;
                        CustInsertCmd.Parameters["@ADDRESS_4"].Value = (SageSalesRecord.Fields.Item("ADDRESS_4").Value != "") ? SageSalesRecord.Fields.Item("ADDRESS_4").Value : DBNull.Value;
                        CustInsertCmd.Parameters["@ADDRESS_5"].Value = (SageSalesRecord.Fields.Item("ADDRESS_5").Value != "") ? SageSalesRecord.Fields.Item("ADDRESS_5").Value : DBNull.Value;
                        CustInsertCmd.ExecuteNonQuery();
                    } while (SageSalesRecord.MoveNext());

                bool HasHeaderData = SageHeaderData.MoveFirst();
                string strQuerysaltrans = "INSERT INTO tblSalTrans(T_CCode, T_Date, T_InvRef, T_Desc, T_Type, T_Amount, T_AmountPaid, T_Balance) VALUES(@T_Date, @NAME, @T_InvRef, @T_Desc, @T_Type, @T_Amount, @T_AmountPaid, @T_Balance)";
                // OleDb binds parameters by position, not by the names in the SQL text. The order
                // of the Parameters.Add calls below must therefore match the column list T_CCode,
                // T_Date, T_InvRef and so on.
                OleDbCommand SalTransInsertCmd = new OleDbCommand(strQuerysaltrans, myConnection, myTransaction);
                SalTransInsertCmd.Parameters.Add("@T_CCode", OleDbType.VarChar, 50);
                SalTransInsertCmd.Parameters.Add("@T_Date", OleDbType.Date);
                SalTransInsertCmd.Parameters.Add("@T_InvRef", OleDbType.VarChar, 50);
                SalTransInsertCmd.Parameters.Add("@T_Desc", OleDbType.VarChar, 250);
                SalTransInsertCmd.Parameters.Add("@T_Type", OleDbType.VarChar, 50);
                SalTransInsertCmd.Parameters.Add("@T_Amount", OleDbType.Double);
                SalTransInsertCmd.Parameters.Add("@T_AmountPaid", OleDbType.Double);
                SalTransInsertCmd.Parameters.Add("@T_Balance", OleDbType.Double);

                if (HasHeaderData)
                    do
                    {
                        // The stored amount is net plus tax. For example, NET_AMOUNT 100 and
                        // TAX_AMOUNT 23 give 123.
                        double T_Amount = SageHeaderData.Fields.Item("NET_AMOUNT").Value;
                        double T_Amountpaid = (SageHeaderData.Fields.Item("AMOUNT_PAID").Value != 0) ? SageHeaderData.Fields.Item("AMOUNT_PAID").Value : 0;
                        int T_DELETEDFLAG = SageHeaderData.Fields.Item("DELETED_FLAG").Value;
                        int T_TYPE = 0;
                        T_TYPE = SageHeaderData.Fields.Item("TYPE").Value;
                        double T_TaxAmount = (SageHeaderData.Fields.Item("TAX_AMOUNT").Value != 0) ? SageHeaderData.Fields.Item("TAX_AMOUNT").Value : 0;
                        T_Amount = T_Amount + T_TaxAmount;
                        // TYPE values 2 to 5 have both the amount and the amount paid negated. For
                        // example, type 3 with net 100, tax 23 and paid 50 gives amount -123 and
                        // paid -50.
                        if ((T_TYPE > 1) & (T_TYPE < 6))
                        {
                            T_Amount = T_Amount * -1;
                            T_Amountpaid = T_Amountpaid * -1;
                        }
                        T_Amount = Math.Round(T_Amount, 2);
                        T_Amountpaid = Math.Round(T_Amountpaid, 2);
                        // The balance is the rounded difference. For type 1 with 123 due and 50
                        // paid it is 73, and in the type 3 case above it is -123 - (-50) = -73.
                        double T_Amountdue = Math.Round(T_Amount - T_Amountpaid, 2);

                        // A row is inserted only if it is not fully paid (compared after
                        // rounding), is not flagged deleted, and has a TYPE from 1 to 5. All other
                        // headers are read but skipped.
                        if ((T_Amount != T_Amountpaid) & (T_DELETEDFLAG != 1) & (T_TYPE > 0) & (T_TYPE < 6))
                        {
                            frmMain.SendStatusMessage("Refreshing Transaction: " + SageHeaderData.Fields.Item("INV_REF").Value + " for Customer: " + SageHeaderData.Fields.Item("ACCOUNT_REF").Value);
                            SalTransInsertCmd.Parameters["@T_CCode"].Value = SageHeaderData.Fields.Item("ACCOUNT_REF").Value != "" ? SageHeaderData.Fields.Item("ACCOUNT_REF").Value : DBNull.Value;
                            SalTransInsertCmd.Parameters["@T_Date"].Value = SageHeaderData.Fields.Item("DATE").Value;
                            // An empty invoice reference is stored as 0 rather than NULL, unlike
                            // the description and account fields.
                            SalTransInsertCmd.Parameters["@T_InvRef"].Value = SageHeaderData.Fields.Item("INV_REF").Value != "" ? SageHeaderData.Fields.Item("INV_REF").Value : 0;
                            SalTransInsertCmd.Parameters["@T_Desc"].Value = SageHeaderData.Fields.Item("DETAILS").Value != "" ? SageHeaderData.Fields.Item("DETAILS").Value : DBNull.Value;
                            // The stored type text comes from GVSEPA.SageTransType, applied to the
                            // raw TYPE field. The numeric value used in the filter above is not
                            // stored.
                            SalTransInsertCmd.Parameters["@T_Type"].Value = GVSEPA.SageTransType(SageHeaderData.Fields.Item("TYPE").Value);
                            SalTransInsertCmd.Parameters["@T_Amount"].Value = T_Amount;
                            SalTransInsertCmd.Parameters["@T_AmountPaid"].Value = T_Amountpaid;
                            SalTransInsertCmd.Parameters["@T_Balance"].Value = T_Amountdue;
                            SalTransInsertCmd.ExecuteNonQuery();
                        }
                    } while (SageHeaderData.MoveNext());
                frmMain.SendStatusMessage("Refresh Finished");
                // Both the database connection and the Sage workspace are closed here on success,
                // and by the finally below, which rolls the deletes back, on failure.
                myTransaction.Commit();
                myConnection.Close();
                SageWorkSpace.Disconnect();
                // The success message box appears only after the commit and the disconnect, so the
                // user is not told the refresh finished until the data is saved.
                MessageBox.Show("Refresh Finished");
                return true;
            }
            catch (Exception exRefreshSage16Error)
            {
                // The message and stack trace are shown under the form's title. The method then
                // returns false rather than rethrowing, so callers learn of the failure only
                // through the return value.
                MessageBox.Show(exRefreshSage16Error.Message + Environment.NewLine + exRefreshSage16Error.StackTrace, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            finally
            {
                // This block runs after the success return as well as after the catch, so Close
                // and Disconnect run again on the success path.
                myConnection.Close();
                if (SageWorkSpace != null) SageWorkSpace.Disconnect();
            }

        }
    }
}
