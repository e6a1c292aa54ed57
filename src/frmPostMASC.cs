/*
 * Lists SEPA run numbers from the main database and, for a chosen run, posts its unprocessed
 * debits into a separate payers database. On load the combo box is filled with the distinct run
 * numbers whose tblTrans rows have D_Processed=0. On click, each tblTrans row of that run not yet
 * flagged AR_Porcessed has its tblSEPATrans lines taken off the payer's outstanding tblBillings
 * balances. A payment row is then added to the payer's statement and the tblTrans row is flagged.
 * Two connections are used: the main one from GVSEPA.StrCon and a Jet file whose path comes from
 * the "MASC Database" preference.
 */
using System;
using System.Data.OleDb;
using System.Windows.Forms;

namespace SEPA_DD
{
    public partial class frmPostMASC : Form
    {
        public frmPostMASC()
        {
            InitializeComponent();
        }

        private void btnPostPayments_Click(object sender, EventArgs e)
        {
            if (cobRun.Text == "")
            {
                MessageBox.Show("Please select run number");
                return;
            }
            OleDbConnection OleConMASC = new OleDbConnection(GVSEPA.StrCon);
            OleConMASC.Open();

            // A path shorter than three characters counts as not set; the main connection opened
            // above is closed before returning.
            string mFileName = GVSEPA.GetPrefs("MASC Database");
            if (mFileName.Length < 3)
            {
                OleConMASC.Close();
                MessageBox.Show("Please set the MASC Database location in Preference");
                return;
            }

            // The payers database is opened as a Jet OLEDB 4.0 file by the path read from
            // preferences.
            OleDbConnection OleConPayers = new OleDbConnection("Provider=Microsoft.Jet.OLEDB.4.0;" + "Data Source=" + mFileName + "" + ";Persist Security Info=True");
            try
            {
                OleConPayers.Open();

                String sqlPayers;
                OleDbDataReader DRPayers;
                OleDbDataReader DRMASC;
                OleDbCommand command = new OleDbCommand();
                OleDbCommand cmdPayers = new OleDbCommand();
                OleDbTransaction tranPayers;
                String sqlDD = "Select * from tblTrans Where D_SEPARunNumber = @D_SEPARunNumber and AR_Porcessed = @AR_Porcessed";
                OleDbCommand cmdDD = new OleDbCommand(sqlDD, OleConMASC);
                // OLE DB binds parameters by position, not by name, so each Add must follow the
                // order of the placeholders in the SQL text.
                cmdDD.Parameters.Add("@D_SEPARunNumber", OleDbType.Integer);
                cmdDD.Parameters.Add("@AR_Porcessed", OleDbType.Boolean);
                cmdDD.Parameters["@D_SEPARunNumber"].Value = cobRun.Text;
                cmdDD.Parameters["@AR_Porcessed"].Value = false;
                DRMASC = cmdDD.ExecuteReader();
                while (DRMASC.Read())
                {
                    // The account code links this debit to its tblSEPATrans lines and to the
                    // payer's tblBillings rows.
                    string payerAccountNumber = DRMASC["D_CCode"].ToString();
                    // The payer's statement changes are one transaction, committed below only once
                    // the row is marked posted; a failure before that undoes them all.
                    tranPayers = OleConPayers.BeginTransaction();

                    //Get Transactions
                    sqlDD = "Select * from tblSEPATrans Where S_CCode = @S_CCode and S_RunNumber = @S_RunNumber";
                    cmdDD = new OleDbCommand(sqlDD, OleConMASC);
                    cmdDD.Parameters.Add("@S_CCode", OleDbType.VarChar, 50);
                    cmdDD.Parameters.Add("@S_RunNumber", OleDbType.Integer);
                    cmdDD.Parameters["@S_CCode"].Value = payerAccountNumber;
                    cmdDD.Parameters["@S_RunNumber"].Value = cobRun.Text;
                    DRPayers = cmdDD.ExecuteReader();
                    while (DRPayers.Read())
                    {
                        //Update Balances
                        sqlPayers = "Update tblBillings set IBalance = IBalance - @IBalance Where BID=@BID and CCode=@CCode";
                        cmdPayers = new OleDbCommand(sqlPayers, OleConPayers, tranPayers);
                        cmdPayers.Parameters.Add("@IBalance", OleDbType.Double);
                        cmdPayers.Parameters.Add("@BID", OleDbType.Integer);
                        cmdPayers.Parameters.Add("@CCode", OleDbType.VarChar, 50);
                        // Subtracts each SEPA line's amount from the billing row whose BID equals
                        // S_BIB for this payer, e.g. an IBalance of 120 with S_IBalance 45 leaves
                        // 75.
                        cmdPayers.Parameters["@IBalance"].Value = DRPayers["S_IBalance"];
                        cmdPayers.Parameters["@BID"].Value = DRPayers["S_BIB"];
                        cmdPayers.Parameters["@CCode"].Value = payerAccountNumber;
                        cmdPayers.ExecuteNonQuery();
                    }
                    DRPayers.Close();

                    //Put Payment Record into Statement
                    sqlPayers = "Insert into tblBillings (CCode, TDate, Ref, Type, Details, [Value], IBalance, AR_Processed) Values (@CCode, @TDate, @Ref, @Type, @Details, @Value, @IBalance, @AR_Processed)";
                    cmdPayers = new OleDbCommand(sqlPayers, OleConPayers, tranPayers);
                    cmdPayers.Parameters.Add("@CCode", OleDbType.VarChar, 50);
                    cmdPayers.Parameters.Add("@TDate", OleDbType.Date);
                    cmdPayers.Parameters.Add("@Ref", OleDbType.Integer);
                    cmdPayers.Parameters.Add("@Type", OleDbType.VarChar, 50);
                    cmdPayers.Parameters.Add("@Details", OleDbType.VarChar, 100);
                    cmdPayers.Parameters.Add("@Value", OleDbType.Double);
                    cmdPayers.Parameters.Add("@IBalance", OleDbType.Double);
                    cmdPayers.Parameters.Add("@AR_Processed", OleDbType.Boolean);
                    cmdPayers.Parameters["@CCode"].Value = payerAccountNumber;
                    cmdPayers.Parameters["@TDate"].Value = DRMASC["D_TDate"];
                    cmdPayers.Parameters["@Ref"].Value = 0;
                    cmdPayers.Parameters["@Type"].Value = "PD";
                    cmdPayers.Parameters["@Details"].Value = "SEPA Run No: " + cobRun.Text;
                    // The cast requires D_Value to come back as a double; any other stored type
                    // throws InvalidCastException.
                    cmdPayers.Parameters["@Value"].Value = -(double)DRMASC["D_Value"];
                    cmdPayers.Parameters["@IBalance"].Value = 0;
                    cmdPayers.Parameters["@AR_Processed"].Value = false;
                    cmdPayers.ExecuteNonQuery();

                    //Post back to MASC
                    sqlDD = "Update tblTrans set AR_Porcessed=true where D_ID=@D_ID";
                    command = new OleDbCommand(sqlDD, OleConMASC);
                    command.Parameters.Add("@D_ID", OleDbType.Integer);
                    command.Parameters["@D_ID"].Value = DRMASC["D_ID"];
                    command.ExecuteNonQuery();
                    tranPayers.Commit();
                }
                // The same connections are closed again in finally; closing an already closed
                // connection does not throw.
                DRMASC.Close();
                OleConMASC.Close();
                OleConPayers.Close();
                MessageBox.Show("Finished Payments");
            }
            finally
            {
                // With no catch here, an exception still propagates after the close, and closing
                // the payers connection rolls back any transaction not yet committed.
                OleConMASC.Close();
                OleConPayers.Close();
            }
        }

        private void frmPostMASC_Load(object sender, EventArgs e)
        {
            OleDbConnection conn = new OleDbConnection(GVSEPA.StrCon);
            try
            {
                string sql = null;
                // GROUP BY gives one row per run, and the descending order puts the highest run
                // number first in the list.
                sql = "Select D_SEPARunNumber from tblTrans WHERE D_Processed=0 GROUP BY D_SEPARunNumber ORDER BY D_SEPARunNumber DESC";
                conn.Open();
                OleDbCommand command = new OleDbCommand(sql, conn);
                OleDbDataReader DR = command.ExecuteReader();
                if (DR.HasRows == true)
                {
                    while (DR.Read())
                    {
                        // GetInt32 requires the run number column to be a 32-bit integer, so the
                        // items are stored as ints and shown as numbers.
                        cobRun.Items.Add(DR.GetInt32(0));
                    }
                }
                DR.Close();
                conn.Close();
            }
            catch (OleDbException ex)
            {
                MessageBox.Show(ex.Message, "Oledb Error");
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "General Error");
            }
            finally
            {
                conn.Close();
            }
        }
    }
}
