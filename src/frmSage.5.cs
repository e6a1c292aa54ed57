/*
 * Rebuilds the local customer and open-transaction tables from a Sage company. One OleDb
 * transaction covers the whole run: it empties tblCustomers and tblSalTrans, then connects a Sage
 * workspace with the caller's credentials. It copies every customer record, then only the
 * transaction headers that pass an amount, type and deleted-flag filter. Each written record is
 * reported through frmMain.SendStatusMessage. The method returns true after the commit, or false
 * after showing the error in a message box.
 */
using System;
using System.Windows.Forms;
using System.Data.OleDb;
using SageDataObject190;

namespace SEPA_DD
{
    public partial class frmSage : System.Windows.Forms.Form
    {
        public bool RefreshSage19(String SageCompany, String SageUser, String SagePassword)
        {
            // The connection string comes from GVSEPA.StrCon, so the target database is whatever
            // that shared setting names at call time.
            System.Data.OleDb.OleDbConnection Conn = new System.Data.OleDb.OleDbConnection(GVSEPA.StrCon);
            WorkSpace objWSpace = null;
            try
            {
                // First Delete Whole of the tblCustomers and refresh with new data
                Conn.Open();
                // A single local transaction spans both deletes and every insert, so the tables
                // are replaced together or not at all.
                System.Data.OleDb.OleDbTransaction Transaction = Conn.BeginTransaction();

                System.Data.OleDb.OleDbCommand Command = new System.Data.OleDb.OleDbCommand();
                Command.Connection = Conn;
                Command.Transaction = Transaction;
                // Both tables are emptied before reloading, so running the refresh again does not
                // duplicate rows. The transaction keeps the old rows if any later step throws.
                Command.CommandText = "Delete * from tblCustomers";
                Command.ExecuteNonQuery();

                // Delete whole of the tblSalTrans and refresh with new data
                Command.CommandText = "Delete * from tblSalTrans";
                Command.ExecuteNonQuery();

                // Setup Required Variables for Sage Connections and Searching.
                SDOEngine objSDO = new SDOEngine();
                // The same workspace name is passed to Add and to Connect. objWSpace is assigned
                // here, before Connect, so the finally block sees it as non-null from this point
                // on.
                objWSpace = objSDO.Workspaces.Add("Example");
                objWSpace.Connect(SageCompany, SageUser, SagePassword, "Example"); // Connect to Sage

                SalesRecord objSalesView = objWSpace.CreateObject("SalesRecord");
                SalesDeliveryRecord objSalesViewDel = objWSpace.CreateObject("SalesDeliveryRecord");
                HeaderData objSalesViewHdr = objWSpace.CreateObject("HeaderData");

                // MoveFirst returns false on an empty customer list, and then the insert loop is
                // skipped entirely.
                bool HasCustomers = objSalesView.MoveFirst();

                // Load all of the Customers from Sage
                String MySQLText = "INSERT INTO tblCustomers(ACCOUNT_REF, NAME, " +
                    "ADDRESS_1, ADDRESS_2, ADDRESS_3, ADDRESS_4, ADDRESS_5) VALUES(@ACCOUNT_REF, @NAME, " +
                    "@ADDRESS_1, @ADDRESS_2, @ADDRESS_3, @ADDRESS_4, @ADDRESS_5)";

                // Each new command must carry the open transaction, because OleDb refuses to run a
                // command on a connection that has a pending local transaction unless the command
                // is enlisted in it.
                Command = new System.Data.OleDb.OleDbCommand(MySQLText, Conn, Transaction);
                // OleDb binds parameters by position, not by name, so these Add calls must stay in
                // the same order as the column list in the INSERT text.
                Command.Parameters.Add("@ACCOUNT_REF", OleDbType.VarChar, 8);
                Command.Parameters.Add("@NAME", OleDbType.VarChar, 60);
                Command.Parameters.Add("@ADDRESS_1", OleDbType.VarChar, 60);
                Command.Parameters.Add("@ADDRESS_2", OleDbType.VarChar, 60);
                Command.Parameters.Add("@ADDRESS_3", OleDbType.VarChar, 60);
                Command.Parameters.Add("@ADDRESS_4", OleDbType.VarChar, 60);
                Command.Parameters.Add("@ADDRESS_5", OleDbType.VarChar, 60);

                // When MoveFirst finds a record, the body runs once before MoveNext is first
                // tested, so the record reached by MoveFirst is written.
                if (HasCustomers)
                    do
                    {
                        frmMain.SendStatusMessage("Refreshing Customer: " + objSalesView.Fields["ACCOUNT_REF"].Value);
                        // An empty account reference is stored as NULL. An empty NAME on the next
                        // line becomes a single space instead of NULL.
                        Command.Parameters["@ACCOUNT_REF"].Value = (objSalesView.Fields["ACCOUNT_REF"].Value != "" ? objSalesView.Fields["ACCOUNT_REF"].Value : DBNull.Value);
                        Command.Parameters["@NAME"].Value = (objSalesView.Fields["NAME"].Value != "" ? objSalesView.Fields["NAME"].Value : " ");
                        Command.Parameters["@ADDRESS_1"].Value = (objSalesView.Fields["ADDRESS_1"].Value != "" ? objSalesView.Fields["ADDRESS_1"].Value : DBNull.Value);
                        Command.Parameters["@ADDRESS_2"].Value = (objSalesView.Fields["ADDRESS_2"].Value != "" ? objSalesView.Fields["ADDRESS_2"].Value : DBNull.Value);
                        Command.Parameters["@ADDRESS_3"].Value = (objSalesView.Fields["ADDRESS_3"].Value != "" ? objSalesView.Fields["ADDRESS_3"].Value : DBNull.Value);
                        Command.Parameters["@ADDRESS_4"].Value = (objSalesView.Fields["ADDRESS_4"].Value != "" ? objSalesView.Fields["ADDRESS_4"].Value : DBNull.Value);
                        Command.Parameters["@ADDRESS_5"].Value = (objSalesView.Fields["ADDRESS_5"].Value != "" ? objSalesView.Fields["ADDRESS_5"].Value : DBNull.Value);
                        Command.ExecuteNonQuery();
                    }
                    while (objSalesView.MoveNext());

                // Refresh Sage Transactions
                bool HasHeaders = objSalesViewHdr.MoveFirst();

                // The placeholder names in VALUES differ from the columns, but binding is
                // positional. The eight values therefore land in the columns in the order the
                // parameters below are added.
                MySQLText = "INSERT INTO tblSalTrans(T_CCode, T_Date, T_InvRef, T_Desc, T_Type, T_Amount, T_AmountPaid, T_Balance) VALUES(@T_Date, @NAME, @T_InvRef, @T_Desc, @T_Type, @T_Amount, @T_AmountPaid, @T_Balance)";

                Command = new System.Data.OleDb.OleDbCommand(MySQLText, Conn, Transaction);
                Command.Parameters.Add("@T_CCode", OleDbType.VarChar, 50);
                Command.Parameters.Add("@T_Date", OleDbType.Date);
                Command.Parameters.Add("@T_InvRef", OleDbType.VarChar, 50);
                Command.Parameters.Add("@T_Desc", OleDbType.VarChar, 250);
                Command.Parameters.Add("@T_Type", OleDbType.VarChar, 50);
                Command.Parameters.Add("@T_Amount", OleDbType.Double);
                Command.Parameters.Add("@T_AmountPaid", OleDbType.Double);
                Command.Parameters.Add("@T_Balance", OleDbType.Double);

                Double T_Amount; 
                Double T_AmountPaid;
                Double T_Balance;
                int Deleted;
                int T_Type;
                Double T_Tax;

                if (HasHeaders)
                    do
                    {
                        // The stored amount is the net plus the tax, so the gross value is what
                        // gets compared against the amount paid.
                        T_Amount = objSalesViewHdr.Fields["NET_AMOUNT"].Value;
                        T_AmountPaid = (objSalesViewHdr.Fields["AMOUNT_PAID"].Value != 0 ? objSalesViewHdr.Fields["AMOUNT_PAID"].Value : 0);

                        Deleted = objSalesViewHdr.Fields["DELETED_FLAG"].Value;
                        T_Type = 0; T_Type = objSalesViewHdr.Fields["TYPE"].Value;
                        T_Tax = (objSalesViewHdr.Fields["TAX_AMOUNT"].Value != 0 ? objSalesViewHdr.Fields["TAX_AMOUNT"].Value : 0);
                        T_Amount = T_Amount + T_Tax;

                        // Types 2 to 5 are stored as negatives. Example: TYPE 3, net 100, tax 20,
                        // paid 50 gives an amount of -120, paid -50 and a balance of -70. Type 1
                        // keeps positive signs.
                        if (T_Type > 1 && T_Type < 6)
                        { 
                            T_Amount = -T_Amount;
                            T_AmountPaid = -T_AmountPaid;
                        }

                        // Rounding to two places before the comparison below stops tiny
                        // floating-point residues from making a settled item look unpaid.
                        T_Amount = Math.Round(T_Amount, 2);
                        T_AmountPaid = Math.Round(T_AmountPaid, 2);

                        // The balance is taken from the already rounded values and then rounded
                        // again, so it matches amount minus paid to the penny.
                        T_Balance = Math.Round(T_Amount - T_AmountPaid, 2);

                        // Only items that are not fully paid, not flagged deleted, and have a TYPE
                        // from 1 to 5 are written. Every other header is read and skipped.
                        if (T_Amount != T_AmountPaid && Deleted != 1 && T_Type > 0 && T_Type < 6)
                        {
                            frmMain.SendStatusMessage("Refreshing Transaction: " + objSalesViewHdr.Fields["INV_REF"].Value + " for Customer: " + objSalesViewHdr.Fields["ACCOUNT_REF"].Value);
                            Command.Parameters["@T_CCode"].Value = (objSalesViewHdr.Fields["ACCOUNT_REF"].Value != "" ? objSalesViewHdr.Fields["ACCOUNT_REF"].Value : DBNull.Value);
                            Command.Parameters["@T_Date"].Value = objSalesViewHdr.Fields["DATE"].Value;
                            // An empty invoice reference is stored as 0 rather than NULL, unlike
                            // the other text fields.
                            Command.Parameters["@T_InvRef"].Value = (objSalesViewHdr.Fields["INV_REF"].Value != "" ? objSalesViewHdr.Fields["INV_REF"].Value : 0);
                            Command.Parameters["@T_Desc"].Value = (objSalesViewHdr.Fields["DETAILS"].Value != "" ? objSalesViewHdr.Fields["DETAILS"].Value : DBNull.Value);
                            // The type column gets the value GVSEPA.SageTransType returns for the
                            // raw Sage TYPE, not the number itself.
                            Command.Parameters["@T_Type"].Value = GVSEPA.SageTransType(objSalesViewHdr.Fields["TYPE"].Value);
                            Command.Parameters["@T_Amount"].Value = T_Amount;
                            Command.Parameters["@T_AmountPaid"].Value = T_AmountPaid;
                            Command.Parameters["@T_Balance"].Value = T_Balance;
                            Command.ExecuteNonQuery();
                        }

                    }
                    while (objSalesViewHdr.MoveNext());

                // Close Up	
                frmMain.SendStatusMessage("Refresh Finished");

                // The local connection is closed before the Sage workspace is disconnected. If any
                // earlier step throws, the finally below does both instead.
                Transaction.Commit();
                // After the commit, closing here releases the connection before the user sees the
                // finish message.
                Conn.Close();
                objWSpace.Disconnect();

                // The message box blocks until dismissed, so the method returns only after the
                // user acknowledges it.
                MessageBox.Show("Refresh Finished");

                return true;
            }
            catch (System.Exception ErrorMessage)
            {
                // Any failure in deleting, connecting or inserting ends up here. Closing the
                // connection in the finally below rolls back everything done before the failure.
                MessageBox.Show(ErrorMessage.Message + Environment.NewLine + ErrorMessage.StackTrace, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);

                // Returning false tells the caller the tables were not replaced. The transaction
                // was never committed, so the old rows remain.
                return false;
            }
            finally
            {
                // This block runs on success too, after the explicit close and disconnect above.
                // On failure, it is where the connection and the workspace are actually released.
                Conn.Close();
                if (objWSpace != null) objWSpace.Disconnect();
            }
        }
    }
}
