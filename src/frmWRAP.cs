/*
 * Replaces the local tblCustomers and tblSalTrans with data read from a Jet database whose path is
 * stored as the "WRAP Database" preference. Every source customer is copied. Billing rows are
 * copied only for locally active customers in tblCustDD, and only those with a nonzero IBalance.
 * All local deletes and inserts share one transaction on the StrCon connection, while reads from
 * the source database run on a second connection. Progress goes to frmMain.SendStatusMessage.
 */
using System;
using System.Windows.Forms;
using System.Data.OleDb;
namespace SEPA_DD
{
    public partial class frmWRAP : Form
    {
        public frmWRAP()
        {
            InitializeComponent();
        }
        private void btnWRAP_Click(object sender, EventArgs e)
        {
            OleDbConnection myConnection = new OleDbConnection(GVSEPA.StrCon);
            OleDbConnection sageCon = null;
            try
            {
                myConnection.Open();
                // The reload runs in a transaction, so a failure keeps the existing rows.
                OleDbTransaction myTransaction = myConnection.BeginTransaction();
                // GetPrefs gives "" for a NULL value and the preference name itself for a missing
                // row; only values shorter than three characters are rejected here.
                string strSage = GVSEPA.GetPrefs("WRAP Database");
                if(strSage.Length<3)
                    {
                        MessageBox.Show("Please set the WRAP Database location in Preference");
                        return;
                    }
                // The stored path is placed straight into a Jet 4.0 connection string, so it must
                // point to a file that provider can open.
                sageCon = new OleDbConnection("Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + strSage + ";Persist Security Info=True");
                sageCon.Open();
 
                OleDbCommand myCommand = new OleDbCommand();
                myCommand.Connection = myConnection;
                myCommand.Transaction = myTransaction;
                // Both tables are emptied before any insert, so the refresh replaces rows instead
                // of merging them; the deletes take effect only at Commit.
                myCommand.CommandText = "Delete * from tblCustomers";
                myCommand.ExecuteNonQuery();
                myCommand.CommandText = "Delete * from tblSalTrans";
                myCommand.ExecuteNonQuery();
 
                string strCust = "SELECT * from tblCustomers";
                // This reader runs on the source connection, which is outside the local
                // transaction.
                OleDbCommand cmdCust = new OleDbCommand(strCust, sageCon);  
                OleDbDataReader rdCust = cmdCust.ExecuteReader();
                if (rdCust.HasRows)
                {
                    // OLE DB binds parameters by position, so the Add calls must follow the
                    // placeholder order in the VALUES list.
                    string strInsertCust = "INSERT INTO tblCustomers(ACCOUNT_REF, NAME, ADDRESS_1, ADDRESS_2, ADDRESS_3, ADDRESS_4, ADDRESS_5) VALUES(@ACCOUNT_REF, @NAME, @ADDRESS_1, @ADDRESS_2, @ADDRESS_3, @ADDRESS_4, @ADDRESS_5)";
                    OleDbCommand cmdInsertCust = new OleDbCommand(strInsertCust, myConnection, myTransaction);
                    cmdInsertCust.Parameters.Add("@ACCOUNT_REF", OleDbType.VarChar, 8);
                    cmdInsertCust.Parameters.Add("@NAME", OleDbType.VarChar, 60);
                    cmdInsertCust.Parameters.Add("@ADDRESS_1", OleDbType.VarChar, 60);
                    cmdInsertCust.Parameters.Add("@ADDRESS_2", OleDbType.VarChar, 60);
                    cmdInsertCust.Parameters.Add("@ADDRESS_3", OleDbType.VarChar, 60);
                    cmdInsertCust.Parameters.Add("@ADDRESS_4", OleDbType.VarChar, 60);
                    cmdInsertCust.Parameters.Add("@ADDRESS_5", OleDbType.VarChar, 60);
                    
                    while (rdCust.Read())
                    {
                        // The (string) casts need text values; a NULL ID fails the cast here, and
                        // the catch block reports the exception.
                        frmMain.SendStatusMessage("Refreshing Customer: " + (string)rdCust["ID"]);
                        // Empty source values are written as NULL; Town and County go into
                        // ADDRESS_4 and ADDRESS_5.
                        cmdInsertCust.Parameters["@ACCOUNT_REF"].Value = rdCust["ID"].ToString().Length > 0 ? (string)rdCust["ID"] : (object)DBNull.Value;
                        cmdInsertCust.Parameters["@NAME"].Value = rdCust["CompanyName"].ToString().Length > 0 ? (string)rdCust["CompanyName"] : (object)DBNull.Value;
                        cmdInsertCust.Parameters["@ADDRESS_1"].Value = rdCust["Add1"].ToString().Length > 0 ? (string)rdCust["Add1"] : (object)DBNull.Value;
                        cmdInsertCust.Parameters["@ADDRESS_2"].Value = rdCust["Add2"].ToString().Length > 0 ? (string)rdCust["Add2"] : (object)DBNull.Value;
                        cmdInsertCust.Parameters["@ADDRESS_3"].Value = rdCust["Add3"].ToString().Length > 0 ? (string)rdCust["Add3"] : (object)DBNull.Value;
                        cmdInsertCust.Parameters["@ADDRESS_4"].Value = rdCust["Town"].ToString().Length > 0 ? (string)rdCust["Town"] : (object)DBNull.Value;
                        cmdInsertCust.Parameters["@ADDRESS_5"].Value = rdCust["County"].ToString().Length > 0 ? (string)rdCust["County"] : (object)DBNull.Value;
                        cmdInsertCust.ExecuteNonQuery();
                    }
                }
                rdCust.Close();

                string strCustList = "SELECT Cust_Code from tblCustDD Where Cust_Active=True";
                // A command on a connection with a pending transaction must carry that
                // transaction, so the local list query is given myTransaction as well.
                OleDbCommand cmdCustList = new OleDbCommand(strCustList, myConnection, myTransaction);
                OleDbDataReader rdCustList = cmdCustList.ExecuteReader();
                string strTrans = "SELECT * from tblBillings Where CCode=@CCode and IBalance <> 0";
                while (rdCustList.Read())
                {
                    string sCode = (string)rdCustList["Cust_Code"];
                    // A new command and reader are made for each active customer, and the reader
                    // is closed at the end of each pass.
                    OleDbCommand cmdTrans = new OleDbCommand(strTrans, sageCon);
                    cmdTrans.Parameters.Add("@CCode", OleDbType.VarChar, 50);
                    cmdTrans.Parameters["@CCode"].Value = sCode;
                    OleDbDataReader rdTrans = cmdTrans.ExecuteReader();
                    if (rdTrans.HasRows)
                    {
                        // Values reach the columns in the order the parameters are added (T_CCode,
                        // T_BID, T_Date and so on), because OLE DB matches them by position and
                        // not by the names in the VALUES list.
                        string strInsertTrans = "INSERT INTO tblSalTrans(T_CCode, T_BID, T_Date, T_InvRef, T_Desc, T_Type, T_Amount, T_AmountPaid, T_Balance) VALUES(@T_Date, @T_BID, @NAME, @T_InvRef, @T_Desc, @T_Type, @T_Amount, @T_AmountPaid, @T_Balance)";
                        OleDbCommand cmdInsertTrans = new OleDbCommand(strInsertTrans, myConnection, myTransaction);
                        cmdInsertTrans.Parameters.Add("@T_CCode", OleDbType.VarChar, 50);
                        cmdInsertTrans.Parameters.Add("@T_BID", OleDbType.Integer);
                        cmdInsertTrans.Parameters.Add("@T_Date", OleDbType.Date);
                        cmdInsertTrans.Parameters.Add("@T_InvRef", OleDbType.VarChar, 50);
                        cmdInsertTrans.Parameters.Add("@T_Desc", OleDbType.VarChar, 250);
                        cmdInsertTrans.Parameters.Add("@T_Type", OleDbType.VarChar, 50);
                        cmdInsertTrans.Parameters.Add("@T_Amount", OleDbType.Double);
                        cmdInsertTrans.Parameters.Add("@T_AmountPaid", OleDbType.Double);
                        cmdInsertTrans.Parameters.Add("@T_Balance", OleDbType.Double);
                        double dAmt;
                        double dBal;
                        double dPaid;
                        while (rdTrans.Read())
                        {
                            // Text that fails to parse leaves 0. Paid is computed from the
                            // unrounded values and then rounded: Value 120.456 and IBalance 20.1
                            // give 100.356, so paid 100.36, amount 120.46 and balance 20.1.
                            double.TryParse(rdTrans["Value"].ToString(), out dAmt);
                            double.TryParse(rdTrans["IBalance"].ToString(), out dBal);
                            dPaid = dAmt - dBal;
                            dPaid = Math.Round(dPaid, 2);
                            dAmt = Math.Round(dAmt, 2);
                            dBal = Math.Round(dBal, 2);
                            frmMain.SendStatusMessage("Refreshing Transaction: " + rdTrans["Ref"].ToString() + " for Customer: " + sCode);
                            cmdInsertTrans.Parameters["@T_CCode"].Value = sCode;
                            // BID and TDate are passed through as the source objects without
                            // conversion.
                            cmdInsertTrans.Parameters["@T_BID"].Value = rdTrans["BID"];
                            cmdInsertTrans.Parameters["@T_Date"].Value = rdTrans["TDate"];
                            cmdInsertTrans.Parameters["@T_InvRef"].Value = rdTrans["Ref"].ToString().Length > 0 ? rdTrans["Ref"].ToString() : (object)DBNull.Value;
                            cmdInsertTrans.Parameters["@T_Desc"].Value = rdTrans["Details"].ToString().Length > 0 ? rdTrans["Details"].ToString() : (object)DBNull.Value;
                            cmdInsertTrans.Parameters["@T_Type"].Value = rdTrans["Type"].ToString().Length > 0 ? rdTrans["Type"].ToString() : (object)DBNull.Value;
                            cmdInsertTrans.Parameters["@T_Amount"].Value = dAmt;
                            cmdInsertTrans.Parameters["@T_AmountPaid"].Value = dPaid;
                            cmdInsertTrans.Parameters["@T_Balance"].Value = dBal;
                            cmdInsertTrans.ExecuteNonQuery();
                        }
                    }
                    rdTrans.Close();
                }
                rdCustList.Close();
                // Commit runs only after every insert succeeds; an exception before this point
                // skips it.
                myTransaction.Commit();
                myConnection.Close();
 
                rdCust.Close();
                frmMain.SendStatusMessage("Refresh Finished");
                MessageBox.Show("Refresh Finished");
                frmMain.SendStatusMessage("Ready");
 
            }
            catch (Exception ex)
            {
                // Shows the message and stack trace of any failure, including a failure to open
                // either database.
                MessageBox.Show(ex.Message + Environment.NewLine + ex.StackTrace, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                myConnection.Close();
                // sageCon is still null when the handler leaves before the source connection is
                // created.
                if (sageCon != null) sageCon.Close();
            }
        }
    }
}
