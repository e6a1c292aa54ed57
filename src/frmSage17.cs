/*
 * Replaces the local tblCustomers and tblSalTrans tables with data read from a Sage 17 company
 * through its data objects. One OleDb transaction covers the whole refresh: it deletes both
 * tables, copies every Sage customer, then copies those transaction headers that are not deleted,
 * have a type from 1 to 5 and whose rounded amount differs from their rounded payments. Progress
 * goes to frmMain.SendStatusMessage and the outcome to a message box. The method returns true only
 * when the commit is reached.
 */
#region Namespaces

using System;
using System.Linq;
using System.Windows.Forms;
using SageDataObject170;
using System.Data.OleDb;

#endregion

namespace SEPA_DD
{
	public partial class frmSage : Form
	{
        #region Sage 17.0 Routines
        /// <summary>
        /// The Sage company, user and password are passed straight to the workspace Connect call. A
        /// bad login surfaces as an exception and a false result, with nothing committed.
        /// </summary>
        public bool RefreshSage17(string SageCompany, string SageUser, string SagePassword)
        {
            // The target database is whatever GVSEPA.StrCon points at. The connection is created
            // outside the try so the finally block can close it.
            OleDbConnection thisConnection = new OleDbConnection(GVSEPA.StrCon);
            // This stays null until the Sage workspace exists, so the finally block disconnects
            // only a workspace that was actually added.
            WorkSpace objWorkSpace = null;
            try
            {
                /* Sage code */
                thisConnection.Open();
                OleDbTransaction thisTransaction = thisConnection.BeginTransaction();
                // The delete command must carry the transaction. OleDb rejects commands on a
                // connection with a pending transaction unless they are enlisted in it.
                OleDbCommand DeleteCommand = new OleDbCommand();
                DeleteCommand.Connection = thisConnection;
                DeleteCommand.Transaction = thisTransaction;
                // Both tables are emptied before the Sage connection opens, inside a transaction
                // that is committed only after both are reloaded, so any exception from here on
                // leaves the old rows in place.
                DeleteCommand.CommandText = "Delete * from tblCustomers";
                DeleteCommand.ExecuteNonQuery();
                DeleteCommand.CommandText = "Delete * from tblSalTrans";
                DeleteCommand.ExecuteNonQuery();
                SDOEngine mySDOEngine = new SDOEngine();
                objWorkSpace = mySDOEngine.Workspaces.Add("Example");
                // Open a company and connect to a datasource
                ((IWorkSpace)objWorkSpace).Connect(SageCompany, SageUser, SagePassword, "Example");
                // SalesRecord supplies the customer rows and HeaderData the transaction headers.
                // Each object is walked with its own MoveFirst/MoveNext cursor.
                SalesRecord CustRecord = objWorkSpace.CreateObject("SalesRecord");
                SalesDeliveryRecord CustDelRecord = objWorkSpace.CreateObject("SalesDeliveryRecord");
                HeaderData HeaderDataObject = objWorkSpace.CreateObject("HeaderData");
                // The do-while loop runs only when MoveFirst finds a customer, and then writes the
                // record at MoveFirst before MoveNext is checked.
                bool HasCustomers = CustRecord.MoveFirst();
                string StrSQL = "INSERT INTO tblCustomers(ACCOUNT_REF, NAME, ADDRESS_1, ADDRESS_2, ADDRESS_3, ADDRESS_4, ADDRESS_5) VALUES(@ACCOUNT_REF, @NAME, @ADDRESS_1, @ADDRESS_2, @ADDRESS_3, @ADDRESS_4, @ADDRESS_5)";
                // The command and its parameters are built once and reused for every customer.
                // Only the values change per row. OleDb binds values in the order the parameters
                // are added, so that order must follow the column list.
                OleDbCommand SQLCommand = new OleDbCommand(StrSQL, thisConnection, thisTransaction);
                SQLCommand.Parameters.Add("@ACCOUNT_REF", OleDbType.VarChar, 8);
                SQLCommand.Parameters.Add("@NAME", OleDbType.VarChar, 60);
                SQLCommand.Parameters.Add("@ADDRESS_1", OleDbType.VarChar, 60);
                SQLCommand.Parameters.Add("@ADDRESS_2", OleDbType.VarChar, 60);
                SQLCommand.Parameters.Add("@ADDRESS_3", OleDbType.VarChar, 60);
                SQLCommand.Parameters.Add("@ADDRESS_4", OleDbType.VarChar, 60);
                SQLCommand.Parameters.Add("@ADDRESS_5", OleDbType.VarChar, 60);
                if (HasCustomers)
                    do
                    {
                        frmMain.SendStatusMessage("Refreshing Customer: " + CustRecord.Fields["ACCOUNT_REF"].Value);
                        // An empty account reference is stored as NULL and an empty name as a
                        // single space. Empty address lines become NULL.
                        SQLCommand.Parameters["@ACCOUNT_REF"].Value = (CustRecord.Fields["ACCOUNT_REF"].Value == "" ? (Object)DBNull.Value : CustRecord.Fields["ACCOUNT_REF"].Value);
                        SQLCommand.Parameters["@NAME"].Value = (CustRecord.Fields["NAME"].Value == "" ? (Object)" " : CustRecord.Fields["NAME"].Value);
                        SQLCommand.Parameters["@ADDRESS_1"].Value = (CustRecord.Fields["ADDRESS_1"].Value == "" ? (Object)DBNull.Value : CustRecord.Fields["ADDRESS_1"].Value);
                        SQLCommand.Parameters["@ADDRESS_2"].Value = (CustRecord.Fields["ADDRESS_2"].Value == "" ? (Object)DBNull.Value : CustRecord.Fields["ADDRESS_2"].Value);
                        SQLCommand.Parameters["@ADDRESS_3"].Value = (CustRecord.Fields["ADDRESS_3"].Value == "" ? (Object)DBNull.Value : CustRecord.Fields["ADDRESS_3"].Value);
                        SQLCommand.Parameters["@ADDRESS_4"].Value = (CustRecord.Fields["ADDRESS_4"].Value == "" ? (Object)DBNull.Value : CustRecord.Fields["ADDRESS_4"].Value);
                        SQLCommand.Parameters["@ADDRESS_5"].Value = (CustRecord.Fields["ADDRESS_5"].Value == "" ? (Object)DBNull.Value : CustRecord.Fields["ADDRESS_5"].Value);
                        SQLCommand.ExecuteNonQuery();
                    } while (CustRecord.MoveNext());
                // The do-while loop processes the record at MoveFirst before testing MoveNext, the
                // same as the customer loop, and likewise runs only when there is one.
                bool HasHeaders = HeaderDataObject.MoveFirst();
                // From here SQLCommand is rebuilt for transactions. The customer command is no
                // longer used.
                StrSQL = "INSERT INTO tblSalTrans(T_CCode, T_Date, T_InvRef, T_Desc, T_Type, T_Amount, T_AmountPaid, T_Balance) VALUES(@T_Date, @NAME, @T_InvRef, @T_Desc, @T_Type, @T_Amount, @T_AmountPaid, @T_Balance)";
                SQLCommand = new OleDbCommand(StrSQL, thisConnection, thisTransaction);
                // As with customers, values are bound by the position in which these parameters
                // are added, not by their names.
                SQLCommand.Parameters.Add("@T_CCode", OleDbType.VarChar, 50);
                SQLCommand.Parameters.Add("@T_Date", OleDbType.Date);
                SQLCommand.Parameters.Add("@T_InvRef", OleDbType.VarChar, 50);
                SQLCommand.Parameters.Add("@T_Desc", OleDbType.VarChar, 250);
                SQLCommand.Parameters.Add("@T_Type", OleDbType.VarChar, 50);
                SQLCommand.Parameters.Add("@T_Amount", OleDbType.Double);
                SQLCommand.Parameters.Add("@T_AmountPaid", OleDbType.Double);
                SQLCommand.Parameters.Add("@T_Balance", OleDbType.Double);
                Double dblOnInvoice, dblPayments;
                int intDelFlag, intType;
                double dblVAT, dblBalance;
                if (HasHeaders)
                    do
                    {
                        // The gross amount is the net amount plus the tax added just below.
                        // Payments are the header's amount paid.
                        dblOnInvoice = HeaderDataObject.Fields["NET_AMOUNT"].Value;
                        dblPayments = (HeaderDataObject.Fields["AMOUNT_PAID"].Value != 0 ? HeaderDataObject.Fields["AMOUNT_PAID"].Value : 0);
                        intDelFlag = HeaderDataObject.Fields["DELETED_FLAG"].Value;
                        intType = 0;
                        intType = HeaderDataObject.Fields["TYPE"].Value;
                        dblVAT = (HeaderDataObject.Fields["TAX_AMOUNT"].Value != 0 ? HeaderDataObject.Fields["TAX_AMOUNT"].Value : 0);
                        dblOnInvoice += dblVAT;
                        // For types 2 to 5 both the amount and the payments are negated. For
                        // example, type 3 with net 100, tax 20 and paid 50 gives amount -120, paid
                        // -50 and balance -70.
                        if (intType >= 2 && intType <= 5)
                        {
                            dblOnInvoice = -dblOnInvoice;
                            dblPayments = -dblPayments;
                        }
                        // Rounding to two places before the comparison below makes a fully paid
                        // header, such as 120 against 120, compare equal and be skipped.
                        dblOnInvoice = Math.Round(dblOnInvoice, 2);
                        dblPayments = Math.Round(dblPayments, 2);
                        dblBalance = Math.Round(dblOnInvoice - dblPayments, 2);
                        // Headers are written only when money is still outstanding, the deleted
                        // flag is not 1 and the type lies from 1 to 5. Every other header is
                        // skipped without a message.
                        if (dblOnInvoice != dblPayments && intDelFlag != 1 && intType > 0 && intType < 6)
                        {
                            frmMain.SendStatusMessage("Refreshing Transaction: " + HeaderDataObject.Fields["INV_REF"].Value + " for Customer: " + HeaderDataObject.Fields["ACCOUNT_REF"].Value);
                            SQLCommand.Parameters["@T_CCode"].Value = (HeaderDataObject.Fields["ACCOUNT_REF"].Value == "" ? (Object)DBNull.Value : HeaderDataObject.Fields["ACCOUNT_REF"].Value);
                            SQLCommand.Parameters["@T_Date"].Value = HeaderDataObject.Fields["DATE"].Value;
                            // An empty invoice reference is stored as 0, and an empty description
                            // as NULL.
                            SQLCommand.Parameters["@T_InvRef"].Value = (HeaderDataObject.Fields["INV_REF"].Value == "" ? (Object)0 : HeaderDataObject.Fields["INV_REF"].Value);
                            SQLCommand.Parameters["@T_Desc"].Value = (HeaderDataObject.Fields["DETAILS"].Value == "" ? (Object)DBNull.Value : HeaderDataObject.Fields["DETAILS"].Value);
                            // The stored type is the text GVSEPA.SageTransType returns for the raw
                            // Sage TYPE code, not the code itself.
                            SQLCommand.Parameters["@T_Type"].Value = GVSEPA.SageTransType(HeaderDataObject.Fields["TYPE"].Value);
                            SQLCommand.Parameters["@T_Amount"].Value = dblOnInvoice;
                            SQLCommand.Parameters["@T_AmountPaid"].Value = dblPayments;
                            SQLCommand.Parameters["@T_Balance"].Value = dblBalance;
                            SQLCommand.ExecuteNonQuery();
                        }
                    } while (HeaderDataObject.MoveNext());
                frmMain.SendStatusMessage("Refresh Finished");
                // Both tables are replaced only at this commit. Until then, other readers still
                // see the previous data.
                thisTransaction.Commit();
                thisConnection.Close();
                objWorkSpace.Disconnect();
                /* End of Sage code */
                MessageBox.Show("Refresh Finished");
                return true;
            }
            catch (Exception ex)
            {
                // Every failure is reported with its stack trace and returns false. The finally
                // below closes the connection, which rolls the deletes back.
                MessageBox.Show(ex.Message + Environment.NewLine + ex.StackTrace, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return false;
            }
            finally
            {
                // This runs on both the success and failure paths. On failure it releases the
                // connection while the transaction is still uncommitted, and disconnects Sage only
                // if the workspace was created.
                thisConnection.Close();
                if (objWorkSpace != null) objWorkSpace.Disconnect();
            }
        }
        #endregion
    }
}
