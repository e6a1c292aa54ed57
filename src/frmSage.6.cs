/*
 * Reloads the local customer and sales-transaction tables from company accounts data read through
 * the SDO COM engine. RefreshSage18 opens the OLE DB connection from GVSEPA.StrCon and starts one
 * transaction. It connects a workspace with the company, user and password it is given, then
 * copies every customer record and each sales transaction that still has an unpaid balance.
 * Progress goes to frmMain.SendStatusMessage. The method returns true after the commit, or false
 * after it shows the error.
 */
using System;
using System.Windows.Forms;
using SageDataObject180;
using System.Data.OleDb;

namespace SEPA_DD
{
    public partial class frmSage : Form
    {
        public bool RefreshSage18(string SageCompany, string SageUser, string SagePassword)
        {
            OleDbConnection con = new OleDbConnection(GVSEPA.StrCon);
            // Starts as null so the finally block can tell whether a workspace was ever created
            // before disconnecting it.
            WorkSpace space = null;
            try
            {
                con.Open();
                // Every delete and insert below runs on this one transaction, so nothing is kept
                // unless the commit near the end is reached.
                OleDbTransaction tran = con.BeginTransaction();
                OleDbCommand cmd = new OleDbCommand();
                cmd.Connection = con;
                cmd.Transaction = tran;
                // Both tables are emptied before the company connection is opened, inside a
                // transaction committed only after the reload. If the connect or a later read
                // throws, the old rows stay.
                cmd.CommandText = "Delete * from tblCustomers";
                cmd.ExecuteNonQuery(); // this clears Customers before loading with new data

                cmd.CommandText = "Delete * from tblSalTrans"; // this truncates SageTransactions before loading with new data
                cmd.ExecuteNonQuery();

                // Builds the engine from its COM class ID, so the matching COM server must be
                // registered on the machine or this line throws into the catch block.
                SDOEngine engine = (SDOEngine)Activator.CreateInstance(Type.GetTypeFromCLSID(new Guid("3CCA7768-E5C4-420E-B75D-754E0477A028")));
                space = engine.Workspaces.Add("Example");
                // "Example" is passed both as the workspace name and as the connection label. A
                // wrong company path or bad credentials throw here.
                space.Connect(SageCompany, SageUser, SagePassword, "Example");
                SalesRecord customer = space.CreateObject("SalesRecord");
                SalesDeliveryRecord salesDel = space.CreateObject("SalesDeliveryRecord");
                HeaderData salTrans = space.CreateObject("HeaderData");

                // MoveFirst returns false when the company has no customer records, which skips
                // the do-while below.
                bool hasCustomer = customer.MoveFirst();

                string sqlstr;
                sqlstr = "INSERT INTO tblCustomers";
                sqlstr = sqlstr + "(ACCOUNT_REF, NAME, ADDRESS_1, ADDRESS_2, ADDRESS_3, ADDRESS_4, ADDRESS_5)";
                sqlstr = sqlstr + " VALUES(@ACCOUNT_REF, @NAME, @ADDRESS_1, @ADDRESS_2, @ADDRESS_3, @ADDRESS_4, @ADDRESS_5)";

                // The insert command shares the connection and transaction. OLE DB binds
                // parameters by position, so the order of the Add calls decides which value fills
                // each placeholder.
                OleDbCommand cmdInsCus = new OleDbCommand(sqlstr, con, tran);
                cmdInsCus.Parameters.Add("@ACCOUNT_REF", OleDbType.VarChar, 8);
                cmdInsCus.Parameters.Add("@NAME", OleDbType.VarChar, 60);
                cmdInsCus.Parameters.Add("@ADDRESS_1", OleDbType.VarChar, 60);
                cmdInsCus.Parameters.Add("@ADDRESS_2", OleDbType.VarChar, 60);
                cmdInsCus.Parameters.Add("@ADDRESS_3", OleDbType.VarChar, 60);
                cmdInsCus.Parameters.Add("@ADDRESS_4", OleDbType.VarChar, 60);
                cmdInsCus.Parameters.Add("@ADDRESS_5", OleDbType.VarChar, 60);

                // The loop body runs for the current record before MoveNext is checked, so the
                // first record is processed; it runs only when MoveFirst found one.
                if (hasCustomer)
                    do
                    {
                        frmMain.SendStatusMessage("Refreshing Customer: " + customer.Fields.Item("ACCOUNT_REF").Value);
                        // An empty account reference is stored as a database null. An empty name
                        // becomes a single space instead.
                        cmdInsCus.Parameters["@ACCOUNT_REF"].Value = customer.Fields.Item("ACCOUNT_REF").Value == "" ? DBNull.Value : customer.Fields.Item("ACCOUNT_REF").Value;
                        cmdInsCus.Parameters["@NAME"].Value = customer.Fields.Item("NAME").Value == "" ? " " : customer.Fields.Item("NAME").Value;
                        cmdInsCus.Parameters["@ADDRESS_1"].Value = customer.Fields.Item("ADDRESS_1").Value == "" ? DBNull.Value : customer.Fields.Item("ADDRESS_1").Value;
                        cmdInsCus.Parameters["@ADDRESS_2"].Value = customer.Fields.Item("ADDRESS_2").Value == "" ? DBNull.Value : customer.Fields.Item("ADDRESS_2").Value;
                        cmdInsCus.Parameters["@ADDRESS_3"].Value = customer.Fields.Item("ADDRESS_3").Value == "" ? DBNull.Value : customer.Fields.Item("ADDRESS_3").Value;
                        cmdInsCus.Parameters["@ADDRESS_4"].Value = customer.Fields.Item("ADDRESS_4").Value == "" ? DBNull.Value : customer.Fields.Item("ADDRESS_4").Value;
                        cmdInsCus.Parameters["@ADDRESS_5"].Value = customer.Fields.Item("ADDRESS_5").Value == "" ? DBNull.Value : customer.Fields.Item("ADDRESS_5").Value;

                        cmdInsCus.ExecuteNonQuery();

                    } while (customer.MoveNext()); // moves to next record in table

                bool hasTrans = salTrans.MoveFirst();

                sqlstr = "INSERT INTO tblSalTrans";
                sqlstr = sqlstr + "(T_CCode, T_Date, T_InvRef, T_Desc, T_Type, T_Amount, T_AmountPaid, T_Balance)";
                sqlstr = sqlstr + " VALUES(@T_Date, @NAME, @T_InvRef, @T_Desc, @T_Type, @T_Amount, @T_AmountPaid, @T_Balance)";

                // The transaction insert is prepared once and reused for each qualifying record,
                // with only parameter values changed per row.
                OleDbCommand cmdInsSalTrans = new OleDbCommand(sqlstr, con, tran);
                cmdInsSalTrans.Parameters.Add("@T_CCode", OleDbType.VarChar, 50);
                cmdInsSalTrans.Parameters.Add("@T_Date", OleDbType.Date);
                cmdInsSalTrans.Parameters.Add("@T_InvRef", OleDbType.VarChar, 50);
                cmdInsSalTrans.Parameters.Add("@T_Desc", OleDbType.VarChar, 250);
                cmdInsSalTrans.Parameters.Add("@T_Type", OleDbType.VarChar, 50);
                cmdInsSalTrans.Parameters.Add("@T_Amount", OleDbType.Double);
                cmdInsSalTrans.Parameters.Add("@T_AmountPaid", OleDbType.Double);
                cmdInsSalTrans.Parameters.Add("@T_Balance", OleDbType.Double);

                if (hasTrans)
                    do
                    {
                        // The gross amount is net plus tax. For example, NET_AMOUNT 100 with
                        // TAX_AMOUNT 20 gives 120.
                        double TranAmt = salTrans.Fields.Item("NET_AMOUNT").Value;
                        double TranAmtPaid = salTrans.Fields.Item("AMOUNT_PAID").Value == 0 ? 0 : salTrans.Fields.Item("AMOUNT_PAID").Value;
                        int Deleted = salTrans.Fields.Item("DELETED_FLAG").Value;
                        int TranType = 0;

                        TranType = salTrans.Fields.Item("TYPE").Value;

                        double tax = salTrans.Fields.Item("TAX_AMOUNT").Value == 0 ? 0 : salTrans.Fields.Item("TAX_AMOUNT").Value;
                        TranAmt += tax;

                        // Types 2 to 5 are stored as negatives. With type 3, a gross 120 and 50
                        // paid become -120 and -50, giving a balance of -70.
                        if (TranType > 1 && TranType < 6) // = -ive trans
                        {
                            TranAmt = -TranAmt;
                            TranAmtPaid = -TranAmtPaid;
                        }

                        // Rounding to two places before comparing stops double error leaving a
                        // phantom balance, for example 0.1 + 0.2 giving 0.30000000000000004
                        // instead of 0.3.
                        TranAmt = Math.Round(TranAmt, 2);
                        TranAmtPaid = Math.Round(TranAmtPaid, 2);
                        double TranBalance = Math.Round(TranAmt - TranAmtPaid, 2);

                        // Only rows that are not fully paid, not flagged deleted and of type 1 to
                        // 5 are inserted. A type 1 invoice of 120 with 120 paid is skipped. The
                        // single & evaluates every test, which is harmless here since none has
                        // side effects.
                        if (TranAmt != TranAmtPaid & Deleted != 1 & TranType > 0 & TranType < 6)
                        {
                            frmMain.SendStatusMessage("Refreshing Transaction: " + salTrans.Fields.Item("INV_REF").Value +
                                " for Customer: " + salTrans.Fields.Item("ACCOUNT_REF").Value);

                            cmdInsSalTrans.Parameters["@T_CCode"].Value = salTrans.Fields.Item("ACCOUNT_REF").Value == "" ? DBNull.Value : salTrans.Fields.Item("ACCOUNT_REF").Value;
                            cmdInsSalTrans.Parameters["@T_Date"].Value = salTrans.Fields.Item("DATE").Value;
                            // An empty invoice reference is stored as 0 rather than null.
                            cmdInsSalTrans.Parameters["@T_InvRef"].Value = salTrans.Fields.Item("INV_REF").Value == "" ? 0 : salTrans.Fields.Item("INV_REF").Value;
                            cmdInsSalTrans.Parameters["@T_Desc"].Value = salTrans.Fields.Item("DETAILS").Value == "" ? DBNull.Value : salTrans.Fields.Item("DETAILS").Value;
                            // The numeric TYPE is passed through GVSEPA.SageTransType before it
                            // goes into the text column.
                            cmdInsSalTrans.Parameters["@T_Type"].Value = GVSEPA.SageTransType(salTrans.Fields.Item("TYPE").Value);
                            cmdInsSalTrans.Parameters["@T_Amount"].Value = TranAmt;
                            cmdInsSalTrans.Parameters["@T_AmountPaid"].Value = TranAmtPaid;
                            cmdInsSalTrans.Parameters["@T_Balance"].Value = TranBalance;

                            cmdInsSalTrans.ExecuteNonQuery();
                        }
                    } while (salTrans.MoveNext()); // moves to next transaction in table

                frmMain.SendStatusMessage("Refresh Finished");
                // The commit happens only after both loops finish, so the cleared tables and the
                // new rows become visible together.
                tran.Commit();
                con.Close();
                space.Disconnect();
                MessageBox.Show("Refresh Finished");
                return true;

            }
            catch (Exception e)
            {
                // The error text and stack trace are shown with the form's title. The uncommitted
                // deletes and inserts are not kept, and the caller gets false.
                MessageBox.Show(e.Message + Environment.NewLine + e.StackTrace, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            finally
            {
                // Runs on both the success and failure paths. It closes the connection and
                // disconnects the workspace only if one was created.
                con.Close();
                if (space != null) space.Disconnect();
            }
        }
    }
}
