/*
 * Rebuilds two local tables from an accounting company read through its data objects, as one OleDb
 * transaction on the connection string in GVSEPA.StrCon. Customers are copied as they are, but a
 * sales header is copied only when it is open and not flagged deleted, with its signed gross
 * amount, paid amount and balance. Progress goes to frmMain.SendStatusMessage after each record.
 * The method returns true after committing and showing a message box, or false after showing the
 * exception; both paths close the local connection and disconnect the workspace.
 */
using System;
using System.Windows.Forms;

using System.Data.OleDb;

using System.Runtime.CompilerServices;
using System.Diagnostics;

namespace SEPA_DD
{
    public partial class frmSage : Form
    {
        public bool RefreshSage22(string SageCompany, string SageUser, string SagePassword)
        {

            // The connection is opened inside the try, so an unreachable database is reported by
            // the catch block.
            OleDbConnection objConRead = new OleDbConnection(GVSEPA.StrCon);
            // Declared outside the try so the finally can tell whether a workspace was ever
            // created.
            SageDataObject220.WorkSpace workspace = null;
            try
            {
                objConRead.Open();
                // Every command below must carry this transaction, or OleDb rejects it on a
                // connection with a pending transaction.
                OleDbTransaction objTransaction = objConRead.BeginTransaction();

                OleDbCommand objCmdCreate = new OleDbCommand();
                objCmdCreate.Connection = objConRead;
                objCmdCreate.Transaction = objTransaction;

                // Both tables are emptied before the accounting connection is attempted, inside a
                // transaction committed only after the reload, so a failed login or read
                // afterwards leaves the old rows in place.
                objCmdCreate.CommandText = "Delete * from tblCustomers";
                objCmdCreate.ExecuteNonQuery();

                objCmdCreate.CommandText = "Delete * from tblSalTrans";
                objCmdCreate.ExecuteNonQuery();

                SageDataObject220.SDOEngine SDOEngine = new SageDataObject220.SDOEngine();
                // The same name is passed to Add and to Connect, which ties the login to the
                // workspace just added.
                workspace = SDOEngine.Workspaces.Add("Example");
                ((SageDataObject220.IWorkSpace)(workspace)).Connect(SageCompany, SageUser, SagePassword, "Example");

                // Each object is a cursor over its own table; the delivery record is created but
                // never read here.
                SageDataObject220.SalesRecord objCus = workspace.CreateObject("SalesRecord");
                SageDataObject220.SalesDeliveryRecord objCusDel = workspace.CreateObject("SalesDeliveryRecord");
                SageDataObject220.HeaderData objTrans = workspace.CreateObject("HeaderData");


                bool hasCustomers = objCus.MoveFirst();

                // OleDb binds these parameters by position, so the Add calls below must stay in
                // the same order as the column list.
                string StrSQLCustomer = "INSERT INTO tblCustomers(ACCOUNT_REF, NAME, ADDRESS_1, ADDRESS_2, ADDRESS_3, ADDRESS_4, ADDRESS_5) " +
                "VALUES(@ACCOUNT_REF, @NAME, @ADDRESS_1, @ADDRESS_2, @ADDRESS_3, @ADDRESS_4, @ADDRESS_5)";

                OleDbCommand cmdInsert = new OleDbCommand(StrSQLCustomer, objConRead, objTransaction);
                // The sizes given here cap the text sent for each column.
                cmdInsert.Parameters.Add("@ACCOUNT_REF", OleDbType.VarChar, 8);
                cmdInsert.Parameters.Add("@NAME", OleDbType.VarChar, 60);
                cmdInsert.Parameters.Add("@ADDRESS_1", OleDbType.VarChar, 60);
                cmdInsert.Parameters.Add("@ADDRESS_2", OleDbType.VarChar, 60);
                cmdInsert.Parameters.Add("@ADDRESS_3", OleDbType.VarChar, 60);
                cmdInsert.Parameters.Add("@ADDRESS_4", OleDbType.VarChar, 60);
                cmdInsert.Parameters.Add("@ADDRESS_5", OleDbType.VarChar, 60);

                // The loops run only when MoveFirst finds a record.
                if (hasCustomers)
                    do
                    {

                        frmMain.SendStatusMessage(("Refreshing Customer: " + objCus.Fields.Item("ACCOUNT_REF").Value));

                        // An empty field is sent as a database null, except NAME, which becomes a
                        // single space so the row always has a name.
                        cmdInsert.Parameters["@ACCOUNT_REF"].Value = objCus.Fields.Item("ACCOUNT_REF").Value == "" ? System.DBNull.Value : objCus.Fields.Item("ACCOUNT_REF").Value;
                        cmdInsert.Parameters["@NAME"].Value = objCus.Fields.Item("NAME").Value == "" ? " " : objCus.Fields.Item("NAME").Value;
                        cmdInsert.Parameters["@ADDRESS_1"].Value = objCus.Fields.Item("ADDRESS_1").Value == "" ? System.DBNull.Value : objCus.Fields.Item("ADDRESS_1").Value;
                        cmdInsert.Parameters["@ADDRESS_2"].Value = objCus.Fields.Item("ADDRESS_2").Value == "" ? System.DBNull.Value : objCus.Fields.Item("ADDRESS_2").Value;
                        cmdInsert.Parameters["@ADDRESS_3"].Value = objCus.Fields.Item("ADDRESS_3").Value == "" ? System.DBNull.Value : objCus.Fields.Item("ADDRESS_3").Value;
                        cmdInsert.Parameters["@ADDRESS_4"].Value = objCus.Fields.Item("ADDRESS_4").Value == "" ? System.DBNull.Value : objCus.Fields.Item("ADDRESS_4").Value;
                        cmdInsert.Parameters["@ADDRESS_5"].Value = objCus.Fields.Item("ADDRESS_5").Value == "" ? System.DBNull.Value : objCus.Fields.Item("ADDRESS_5").Value;

                        cmdInsert.ExecuteNonQuery();

                    } while (objCus.MoveNext() == true);

                bool hasTrans = objTrans.MoveFirst();

                // The placeholder names in VALUES do not matter, because positional binding pairs
                // each slot with the Add call in the same place.
                StrSQLCustomer = "INSERT INTO tblSalTrans(T_CCode, T_Date, T_InvRef, T_Desc, T_Type, T_Amount, T_AmountPaid, T_Balance) " +
                 "VALUES(@T_Date, @NAME, @T_InvRef, @T_Desc, @T_Type, @T_Amount, @T_AmountPaid, @T_Balance)";

                cmdInsert = new OleDbCommand(StrSQLCustomer, objConRead, objTransaction);
                // As with customers, this Add order must match the column order of the INSERT.
                cmdInsert.Parameters.Add("@T_CCode", OleDbType.VarChar, 50);
                cmdInsert.Parameters.Add("@T_Date", OleDbType.Date);
                cmdInsert.Parameters.Add("@T_InvRef", OleDbType.VarChar, 50);
                cmdInsert.Parameters.Add("@T_Desc", OleDbType.VarChar, 250);
                cmdInsert.Parameters.Add("@T_Type", OleDbType.VarChar, 50);
                cmdInsert.Parameters.Add("@T_Amount", OleDbType.Double);
                cmdInsert.Parameters.Add("@T_AmountPaid", OleDbType.Double);
                cmdInsert.Parameters.Add("@T_Balance", OleDbType.Double);

                // TB is the gross amount, TC the tax, TT the amount paid and TD the balance that
                // is left.
                double TB, TC, TT, TD;
                int IsPaid, TrType;

                if (hasTrans)
                    do
                    {
                        TB = objTrans.Fields.Item("NET_AMOUNT").Value;
                        // A paid amount of zero stays zero; any other value is used as read.
                        TT = objTrans.Fields.Item("AMOUNT_PAID").Value == 0 ? 0 : objTrans.Fields.Item("AMOUNT_PAID").Value;
                        IsPaid = objTrans.Fields.Item("DELETED_FLAG").Value;
                        TrType = 0;
                        TrType = objTrans.Fields.Item("TYPE").Value;

                        TC = objTrans.Fields.Item("TAX_AMOUNT").Value == 0 ? 0 : objTrans.Fields.Item("TAX_AMOUNT").Value;
                        // The amount stored is net plus tax, so it matches what is compared
                        // against the paid amount.
                        TB += TC;

                        // Types 2 to 5 are stored negated, so their amount and paid amount both
                        // become negative and the balance keeps the same sign.
                        if (TrType > 1 && TrType < 6)
                        {
                            TB = -TB;
                            TT = -TT;
                        }

                        TB = Math.Round(TB, 2);
                        TT = Math.Round(TT, 2);
                        // Rounding happens before the comparison below, so differences under half
                        // a penny count as settled. Example: type 3, net 100, tax 20, paid 50
                        // gives TB -120, TT -50 and TD -70.
                        TD = Math.Round((TB - TT), 2);

                        // A row is written only when it still has a balance, DELETED_FLAG is not 1
                        // and TYPE is 1 to 5; type 0 and types 6 and up are skipped.
                        if (TB != TT && IsPaid != 1 && TrType > 0 && TrType < 6)
                        {
                            frmMain.SendStatusMessage(("Refreshing Transaction: " + objTrans.Fields.Item("INV_REF").Value + " for Customer: " + objTrans.Fields.Item("ACCOUNT_REF").Value));

                            cmdInsert.Parameters["@T_CCode"].Value = objTrans.Fields.Item("ACCOUNT_REF").Value == "" ? System.DBNull.Value : objTrans.Fields.Item("ACCOUNT_REF").Value;

                            cmdInsert.Parameters["@T_Date"].Value = objTrans.Fields.Item("DATE").Value;
                            // An empty invoice reference is sent as 0, not as null as the other
                            // text fields are.
                            cmdInsert.Parameters["@T_InvRef"].Value = objTrans.Fields.Item("INV_REF").Value == "" ? 0 : objTrans.Fields.Item("INV_REF").Value;
                            cmdInsert.Parameters["@T_Desc"].Value = objTrans.Fields.Item("DETAILS").Value == "" ? System.DBNull.Value : objTrans.Fields.Item("DETAILS").Value;
                            // The numeric TYPE is turned into its stored text by
                            // GVSEPA.SageTransType.
                            cmdInsert.Parameters["@T_Type"].Value = GVSEPA.SageTransType(objTrans.Fields.Item("TYPE").Value);

                            cmdInsert.Parameters["@T_Amount"].Value = TB;
                            cmdInsert.Parameters["@T_AmountPaid"].Value = TT;
                            cmdInsert.Parameters["@T_Balance"].Value = TD;

                            cmdInsert.ExecuteNonQuery();
                        }

                    } while (objTrans.MoveNext() == true);

                // The status line is sent before the commit, so a failed commit still shows this
                // message before the error box.
                frmMain.SendStatusMessage(("Refresh Finished"));

                // The local connection and the accounting workspace are closed here on success,
                // and by the finally below, which rolls the deletes back, on failure.
                objTransaction.Commit();
                objConRead.Close();
                workspace.Disconnect();

                // The box blocks until the user closes it, so the caller gets true only after
                // that.
                MessageBox.Show("Refresh Finished");

                return true;
            }
            catch (Exception ex)
            {

                // The stack trace is shown to the user along with the message, and the caller sees
                // only false.
                MessageBox.Show(ex.Message + Environment.NewLine + ex.StackTrace, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            finally
            {
                // Closing again after a successful close does nothing; on failure this close ends
                // the uncommitted transaction.
                objConRead.Close();
                // The check skips Disconnect when the failure came before a workspace was added.
                if (workspace != null) workspace.Disconnect();
            }

        }


    }
}
