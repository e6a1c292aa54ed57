/*
 * Rebuilds the local customer and outstanding-transaction tables from a Sage company.
 * RefreshSage20 empties tblCustomers and tblSalTrans inside one OleDb transaction, connects a Sage
 * Data Objects workspace with the given credentials, copies every sales record into tblCustomers,
 * then copies the header records that still carry a balance into tblSalTrans. Progress goes to
 * frmMain.SendStatusMessage, and the transaction is committed only after both loops finish. It
 * returns true on success; on an exception the message and stack trace are shown and false is
 * returned.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using System.Data.OleDb;
using SageDataObject200;

namespace SEPA_DD
{
    public partial class frmSage : Form
    {
        /// <summary>
        /// The three arguments go straight to WorkSpace.Connect, and GVSEPA.StrCon must name the
        /// local database. A message box is shown whether the refresh succeeds or fails.
        /// </summary>
        public bool RefreshSage20(string SageCompany, string SageUser, string SagePassword)
        {
            OleDbConnection conn = new OleDbConnection(GVSEPA.StrCon);
            // Declared outside the try so finally can reach it; if the failure comes before
            // Workspaces.Add it is still null and the disconnect is skipped.
            WorkSpace _workspace = null;
            try
            {
                conn.Open();
                OleDbTransaction tran = conn.BeginTransaction();
                OleDbCommand cmd = new OleDbCommand();

                cmd.Connection = conn;
                cmd.Transaction = tran;

                // Both tables are emptied before the company is connected, inside a transaction
                // committed only after the reload, so an exception later on leaves the old rows.
                cmd.CommandText = "Delete * from tblCustomers";
                cmd.ExecuteNonQuery();
                cmd.CommandText = "Delete * from tblSalTrans";
                cmd.ExecuteNonQuery();

                var _engine = new SDOEngine();
                _workspace = _engine.Workspaces.Add("Example");
                _workspace.Connect(SageCompany, SageUser, SagePassword, "Example");
                SalesRecord cus = _workspace.CreateObject("SalesRecord");
                SalesDeliveryRecord _sordelrec = _workspace.CreateObject("SalesDeliveryRecord");
                HeaderData sls = _workspace.CreateObject("HeaderData");

                // The do/while processes the current record before the first MoveNext, so the
                // record reached by MoveFirst is included; it runs only when there is one.
                bool anyCus = cus.MoveFirst();


                String sql = "INSERT INTO tblCustomers(ACCOUNT_REF, NAME, ADDRESS_1, ADDRESS_2, ADDRESS_3, ADDRESS_4, ADDRESS_5) " +
                             "VALUES(@ACCOUNT_REF, @NAME, @ADDRESS_1, @ADDRESS_2, @ADDRESS_3, @ADDRESS_4, @ADDRESS_5)";
                // A new command is built on the same connection and transaction, so the inserts
                // stay uncommitted together with the deletes.
                cmd = new OleDbCommand(sql, conn, tran);
                // OleDb binds parameters by their position, so these Add calls must keep the order
                // of the column list; the names are only used to look the parameters up inside the
                // loop.
                cmd.Parameters.Add("@ACCOUNT_REF", OleDbType.VarChar, 8);
                cmd.Parameters.Add("@NAME", OleDbType.VarChar, 60);
                cmd.Parameters.Add("@ADDRESS_1", OleDbType.VarChar, 60);
                cmd.Parameters.Add("@ADDRESS_2", OleDbType.VarChar, 60);
                cmd.Parameters.Add("@ADDRESS_3", OleDbType.VarChar, 60);
                cmd.Parameters.Add("@ADDRESS_4", OleDbType.VarChar, 60);
                cmd.Parameters.Add("@ADDRESS_5", OleDbType.VarChar, 60);
                if (anyCus)
                    do
                    {
                        frmMain.SendStatusMessage("Refreshing Customer: " + cus.Fields.Item("ACCOUNT_REF").Value);

                        // Empty Sage strings become database nulls, except NAME, which is stored
                        // as a single space.
                        cmd.Parameters["@ACCOUNT_REF"].Value = (cus.Fields.Item("ACCOUNT_REF").Value != "") ? cus.Fields.Item("ACCOUNT_REF").Value : System.DBNull.Value;
                        cmd.Parameters["@NAME"].Value = (cus.Fields.Item("NAME").Value != "") ? cus.Fields.Item("NAME").Value : " ";

                        cmd.Parameters["@ADDRESS_1"].Value = (cus.Fields.Item("ADDRESS_1").Value != "") ? cus.Fields.Item("ADDRESS_1").Value : System.DBNull.Value;
                        cmd.Parameters["@ADDRESS_2"].Value = (cus.Fields.Item("ADDRESS_2").Value != "") ? cus.Fields.Item("ADDRESS_2").Value : System.DBNull.Value;
                        cmd.Parameters["@ADDRESS_3"].Value = (cus.Fields.Item("ADDRESS_3").Value != "") ? cus.Fields.Item("ADDRESS_3").Value : System.DBNull.Value;
                        cmd.Parameters["@ADDRESS_4"].Value = (cus.Fields.Item("ADDRESS_4").Value != "") ? cus.Fields.Item("ADDRESS_4").Value : System.DBNull.Value;
                        cmd.Parameters["@ADDRESS_5"].Value = (cus.Fields.Item("ADDRESS_5").Value != "") ? cus.Fields.Item("ADDRESS_5").Value : System.DBNull.Value;
                        cmd.ExecuteNonQuery();
                    }  while (cus.MoveNext());

                bool anySls = sls.MoveFirst();

                sql = "INSERT INTO tblSalTrans(T_CCode, T_Date, T_InvRef, T_Desc, T_Type, T_Amount, T_AmountPaid, T_Balance) " +
                             "VALUES(@T_Date, @NAME, @T_InvRef, @T_Desc, @T_Type, @T_Amount, @T_AmountPaid, @T_Balance)";
                cmd = new OleDbCommand(sql, conn, tran);
                cmd.Parameters.Add("@T_CCode", OleDbType.VarChar, 50);
                cmd.Parameters.Add("@T_Date", OleDbType.Date);
                cmd.Parameters.Add("@T_InvRef", OleDbType.VarChar, 50);
                cmd.Parameters.Add("@T_Desc", OleDbType.VarChar, 250);
                cmd.Parameters.Add("@T_Type", OleDbType.VarChar, 50);
                cmd.Parameters.Add("@T_Amount", OleDbType.Double);
                cmd.Parameters.Add("@T_AmountPaid", OleDbType.Double);
                cmd.Parameters.Add("@T_Balance", OleDbType.Double);

                if (anySls)
                    do
                    {
                        // The stored amount is the gross value: NET_AMOUNT plus TAX_AMOUNT.
                        double amt = sls.Fields.Item("NET_AMOUNT").Value;
                        double paid = (sls.Fields.Item("AMOUNT_PAID").Value != 0) ? sls.Fields.Item("AMOUNT_PAID").Value : 0;
                        // Records with DELETED_FLAG equal to 1 are read here but filtered out
                        // below.
                        int del = sls.Fields.Item("DELETED_FLAG").Value;
                        int typ = 0;
                        typ = sls.Fields.Item("TYPE").Value;

                        double vat = (sls.Fields.Item("TAX_AMOUNT").Value != 0) ? sls.Fields.Item("TAX_AMOUNT").Value : 0;
                        amt = amt + vat;

                        // Types 2 to 5 are stored as negative amounts and payments, and type 1
                        // stays positive.
                        if (typ > 1 && typ < 6)
                        {
                            amt = -amt;
                            paid = -paid;
                        }

                        // Both values are rounded before they are compared, so tiny floating-point
                        // remainders do not count as an open balance.
                        amt = Math.Round(amt, 2);
                        paid = Math.Round(paid, 2);
                        double bal = Math.Round(amt-paid, 2);
                        // Only type 1 to 5 records that are not deleted and not fully paid are
                        // inserted. Example: type 1, net 100, tax 20, paid 50 gives amount 120,
                        // paid 50 and balance 70. Type 3, net 10, tax 2, paid 0 gives amount -12
                        // and balance -12. Net 100, tax 0, paid 100 is skipped.
                        if (amt != paid && del!=1 && typ > 0 && typ < 6)
                        {
                            frmMain.SendStatusMessage("Refreshing Transaction: " + sls.Fields.Item("INV_REF").Value + " for Customer: " + sls.Fields.Item("ACCOUNT_REF").Value);
                            cmd.Parameters["@T_CCode"].Value = (sls.Fields.Item("ACCOUNT_REF").Value != "") ? sls.Fields.Item("ACCOUNT_REF").Value : System.DBNull.Value;
                            cmd.Parameters["@T_Date"].Value = sls.Fields.Item("DATE").Value;
                            cmd.Parameters["@T_InvRef"].Value = (sls.Fields.Item("INV_REF").Value != "") ? sls.Fields.Item("INV_REF").Value : 0;
                            cmd.Parameters["@T_Desc"].Value = (sls.Fields.Item("DETAILS").Value != "") ? sls.Fields.Item("DETAILS").Value : System.DBNull.Value;
                            // The numeric TYPE is stored as the text that GVSEPA.SageTransType
                            // returns for it.
                            cmd.Parameters["@T_Type"].Value = GVSEPA.SageTransType(sls.Fields.Item("TYPE").Value);
                            cmd.Parameters["@T_Amount"].Value = amt;
                            cmd.Parameters["@T_AmountPaid"].Value = paid;
                            cmd.Parameters["@T_Balance"].Value = bal;
                        
                            cmd.ExecuteNonQuery();
                        }
                    
                    } while (sls.MoveNext());
                frmMain.SendStatusMessage("Refresh Finished");
                // The commit comes only after both loops, so the deletes and all the inserts
                // become visible together.
                tran.Commit();
                conn.Close();

                _workspace.Disconnect();

                MessageBox.Show("Refresh Finished");
                return true;

            }
            catch (Exception ex)
            {
                // Reached from any failed step, before or after the Sage connect; the transaction
                // is never committed on this path.
                MessageBox.Show(ex.Message + Environment.NewLine + ex.StackTrace, this.Text, MessageBoxButtons.OK);
            }
            finally
            {
                // Runs on both paths, including after return true; closing a connection that is
                // already closed does nothing.
                conn.Close();
                if (_workspace != null) _workspace.Disconnect();
            }
            // Only reached after the catch block has shown the error.
            return false;
        }
    }
}
