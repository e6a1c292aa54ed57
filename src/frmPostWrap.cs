/*
 * Posts the payments of one SEPA run into a second Access database named by the "WRAP Database"
 * preference. On load, the combo box is filled with run numbers from tblTrans. On click, each
 * unposted tblTrans row of the chosen run is handled in turn. Its customer's billing balances in
 * tblBillings are reduced by that customer's tblSEPATrans lines, a negative "PD" payment row is
 * inserted, and the tblTrans row is marked posted. Two connections are open at once: the SEPA one
 * from GVSEPA.StrCon and the WRAP one built from the preference path.
 */
using System;
using System.Data;
using System.Linq;
using System.Windows.Forms;
namespace SEPA_DD
{
    public partial class frmPostWrap : Form
    {
        public frmPostWrap()
        {
            InitializeComponent();
        }

        private void btnPostPayments_Click(object sender, EventArgs e)
        {
            // An empty text means nothing was chosen or typed, so no connection is opened.
            if (cobRun.Text == "")
            {
                MessageBox.Show("Please select run number");
                return;
            }

            System.Data.OleDb.OleDbConnection ConSepa = new System.Data.OleDb.OleDbConnection(GVSEPA.StrCon );
            ConSepa.Open();
            string WrapDB = GVSEPA.GetPrefs("WRAP Database");
            // A path shorter than three characters is treated as an unset preference, and the SEPA
            // connection is closed before returning.
            if (WrapDB.Length < 3)
            {
                ConSepa.Close();
                MessageBox.Show("Please set the WRAP Database location in Preference");
                return;
            }
            // The Jet 4.0 provider opens the WRAP file as an Access database.
            System.Data.OleDb.OleDbConnection ConWrap = new System.Data.OleDb.OleDbConnection("Provider=Microsoft.Jet.OLEDB.4.0;" + "Data Source=" + WrapDB + ";" + "Persist Security Info=True");
            try
            {
                ConWrap.Open();

                string strSQL;
                System.Data.OleDb.OleDbDataReader ReadTran;
                System.Data.OleDb.OleDbDataReader ReadBT;
                System.Data.OleDb.OleDbCommand cmdUpdate = new System.Data.OleDb.OleDbCommand();
                System.Data.OleDb.OleDbCommand cmdUpdate2 = new System.Data.OleDb.OleDbCommand();
                System.Data.OleDb.OleDbTransaction TranWrap;

                // OleDb binds parameters by position, not by name, so each Parameters.Add below
                // must follow the order of the placeholders in the SQL text.
                strSQL = "Select * from tblTrans Where D_SEPARunNumber = @D_SEPARunNumber and AR_Porcessed = @AR_Porcessed";
                System.Data.OleDb.OleDbCommand cmdread = new System.Data.OleDb.OleDbCommand(strSQL, ConSepa);
                cmdread.Parameters.Add("@D_SEPARunNumber", System.Data.OleDb.OleDbType.Integer);
                cmdread.Parameters.Add("@AR_Porcessed", System.Data.OleDb.OleDbType.Boolean);
                // The combo text, typed or selected, is passed as the Integer parameter.
                cmdread.Parameters["@D_SEPARunNumber"].Value = cobRun.Text;
                cmdread.Parameters["@AR_Porcessed"].Value = false;

                ReadTran = cmdread.ExecuteReader();

                // Only rows still flagged AR_Porcessed = false are read, so rows posted on an
                // earlier click are not posted twice.
                while (ReadTran.Read())
                {
                    var CCode = ReadTran["D_CCode"].ToString();
                    // The customer's billing changes are one transaction, committed below only
                    // once the row is marked posted; a failure before that undoes them all.
                    TranWrap = ConWrap.BeginTransaction();

                    // Reads every SEPA line for this customer in this run; each one lowers one
                    // billing row.
                    strSQL = "Select * from tblSEPATrans Where S_CCode = @S_CCode and S_RunNumber = @S_RunNumber";
                    cmdread = new System.Data.OleDb.OleDbCommand(strSQL, ConSepa);
                    cmdread.Parameters.Add("@S_CCode", System.Data.OleDb.OleDbType.VarChar, 50);
                    cmdread.Parameters.Add("@S_RunNumber", System.Data.OleDb.OleDbType.Integer);
                    cmdread.Parameters["@S_CCode"].Value = CCode;
                    cmdread.Parameters["@S_RunNumber"].Value = cobRun.Text;
                    ReadBT = cmdread.ExecuteReader();


                    while (ReadBT.Read())
                    {
                        // For example, a billing with IBalance 120 and a SEPA line with S_IBalance
                        // 50 ends with IBalance 70. A BID/CCode pair with no match updates
                        // nothing.
                        strSQL = "Update tblBillings set IBalance = IBalance - @IBalance Where BID=@BID and CCode=@CCode";
                        cmdread = new System.Data.OleDb.OleDbCommand(strSQL, ConWrap, TranWrap);
                        cmdread.Parameters.Add("@IBalance", System.Data.OleDb.OleDbType.Double);
                        cmdread.Parameters.Add("@BID", System.Data.OleDb.OleDbType.Integer);
                        cmdread.Parameters.Add("@CCode", System.Data.OleDb.OleDbType.VarChar, 50);
                        cmdread.Parameters["@IBalance"].Value = (double)ReadBT["S_IBalance"];
                        // S_BIB supplies the BID of the billing row being reduced.
                        cmdread.Parameters["@BID"].Value = (int)ReadBT["S_BIB"];
                        cmdread.Parameters["@CCode"].Value = CCode;
                        cmdread.ExecuteNonQuery();
                    }
                    ReadBT.Close();

                    //Insert Payment record in Sage's Billings
                    strSQL = "Insert into tblBillings (CCode, TDate, Ref, Type, Details, [Value], IBalance, AR_Processed) Values (@CCode, @TDate, @Ref, @Type, @Details, @Value, @IBalance, @AR_Processed)";
                    // The payment row carries the run in Details, 0 as Ref and 0 as its own
                    // IBalance. Its Value is the negated D_Value, so a D_Value of 80 is stored as
                    // -80.
                    cmdUpdate = new System.Data.OleDb.OleDbCommand(strSQL, ConWrap, TranWrap);
                    cmdUpdate.Parameters.Add("@CCode", System.Data.OleDb.OleDbType.VarChar, 50);
                    cmdUpdate.Parameters.Add("@TDate", System.Data.OleDb.OleDbType.Date);
                    cmdUpdate.Parameters.Add("@Ref", System.Data.OleDb.OleDbType.Integer);
                    cmdUpdate.Parameters.Add("@Type", System.Data.OleDb.OleDbType.VarChar, 50);
                    cmdUpdate.Parameters.Add("@Details", System.Data.OleDb.OleDbType.VarChar, 100);
                    cmdUpdate.Parameters.Add("@Value", System.Data.OleDb.OleDbType.Double);
                    cmdUpdate.Parameters.Add("@IBalance", System.Data.OleDb.OleDbType.Double);
                    cmdUpdate.Parameters.Add("@AR_Processed", System.Data.OleDb.OleDbType.Boolean);
                    cmdUpdate.Parameters["@CCode"].Value = CCode;
                    cmdUpdate.Parameters["@TDate"].Value = (DateTime)ReadTran["D_TDate"];
                    cmdUpdate.Parameters["@Ref"].Value = 0;
                    cmdUpdate.Parameters["@Type"].Value = "PD";
                    cmdUpdate.Parameters["@Details"].Value = "SEPA Run No: " + cobRun.Text;
                    cmdUpdate.Parameters["@Value"].Value = -(double)ReadTran["D_Value"];
                    cmdUpdate.Parameters["@IBalance"].Value = 0;
                    cmdUpdate.Parameters["@AR_Processed"].Value = false;
                    cmdUpdate.ExecuteNonQuery();

                    // Setting the flag removes this row from the reader's filter on any later run,
                    // which is what makes a repeat click skip it.
                    strSQL = "Update tblTrans set AR_Porcessed=true where D_ID=@D_ID";
                    // This update runs on the SEPA connection, outside TranWrap.
                    cmdUpdate2 = new System.Data.OleDb.OleDbCommand(strSQL, ConSepa);
                    cmdUpdate2.Parameters.Add("@D_ID", System.Data.OleDb.OleDbType.Integer);
                    cmdUpdate2.Parameters["@D_ID"].Value = (int)ReadTran["D_ID"];
                    cmdUpdate2.ExecuteNonQuery();
                    TranWrap.Commit();
                }
                ReadTran.Close();
                ConSepa.Close();
                ConWrap.Close();
                MessageBox.Show("Finished Payments");
            }
            finally
            {
                // Both connections are closed again here, so they are released when a query or
                // cast above throws; Close on an already closed connection does nothing.
                ConSepa.Close();
                ConWrap.Close();
            }
        }

        /// <summary>
        /// Lists each run number once, highest first, for the combo box.
        /// </summary>
        private void frmPostWrap_Load(object sender, EventArgs e)
        {
            System.Data.OleDb.OleDbConnection reportConnection = new System.Data.OleDb.OleDbConnection(GVSEPA.StrCon);
            try
            {
                //Populate combobox with all runs from tblTrans that are not processed

                string strSQL = null;
                // Runs are chosen by D_Processed, a different column from the AR_Porcessed flag
                // that posting sets. A run therefore stays listed after posting as long as its
                // D_Processed is 0.
                strSQL = "Select D_SEPARunNumber from tblTrans WHERE D_Processed=0 GROUP BY D_SEPARunNumber ORDER BY D_SEPARunNumber DESC";

                reportConnection.Open();
                System.Data.OleDb.OleDbCommand cmdRun = new System.Data.OleDb.OleDbCommand(strSQL, reportConnection);
                System.Data.OleDb.OleDbDataReader drRun = cmdRun.ExecuteReader();

                if (drRun.HasRows)
                {
                    while (drRun.Read())
                    {
                        // GetInt32 needs D_SEPARunNumber to be stored as a 32-bit integer.
                        cobRun.Items.Add(drRun.GetInt32(0));                        
                    }
                }
                drRun.Close();
                reportConnection.Close();
            }
            catch (System.Data.OleDb.OleDbException throOledbException)
            {
                MessageBox.Show(throOledbException.Message, "Oledb Error");
            }
            catch (System.Exception throwException)
            {
                MessageBox.Show(throwException.Message, "General Error");
            }
            finally
            {
                reportConnection.Close();
            }
        }
    }
}
