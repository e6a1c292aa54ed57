/*
 * A preferences dialog that loads settings into five tabs and saves each tab on its own. On load
 * it fills the program tab from the database and XML locations held in GVSEPA, the Sage, MASC and
 * WRAP fields from GVSEPA.GetPrefs, and the SEPA company fields from the first row of tblSEPA,
 * then adds every tblBankNames entry to the bank combo. Changing the database or XML location
 * updates GVSEPA and rewrites a one-line "key=value" text file under C:\SEPADD. The Sage, MASC and
 * WRAP tabs save through GVSEPA.SetPrefs, while the SEPA tab runs an UPDATE on tblSEPA over its
 * own OleDb connection.
 */
using System;
using System.Windows.Forms;

namespace SEPA_DD
{
    public partial class frmPref : Form
    {
        public frmPref()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Any exception is shown as a message box, and the form still opens with whatever fields
        /// were filled before the failure. The finally block closes the connection on both paths;
        /// the Close at the end of the try is a repeat that OleDbConnection allows.
        /// </summary>
        private void frmPref_Load(object sender, EventArgs e)
        {
            System.Data.OleDb.OleDbConnection objCon = new System.Data.OleDb.OleDbConnection(GVSEPA.StrCon);
            try
            {
                txtDBLoc.Text = GVSEPA.dbsepa;
                txtXMLLoc.Text = GVSEPA.XMLLoc;

                // The combo's Text is set directly, so a stored version that matches none of the
                // listed items still shows as typed text.
                cobSageVersion.Text = GVSEPA.GetPrefs("Sage Version");
                txtSagePass.Text = GVSEPA.GetPrefs("Sage Password");
                txtSageUser.Text = GVSEPA.GetPrefs("Sage Username");
                txtSageCompany.Text = GVSEPA.GetPrefs("Sage Company");

                txtMASCData.Text = GVSEPA.GetPrefs("MASC Database");
                txtWRAPData.Text = GVSEPA.GetPrefs("WRAP Database");
                txtSageBank.Text = GVSEPA.GetPrefs("Sage Bank Account");

                string strSql = null;
                strSql = "Select * from tblSEPA";
                objCon.Open();
                System.Data.OleDb.OleDbCommand objCmd = new System.Data.OleDb.OleDbCommand(strSql, objCon);
                System.Data.OleDb.OleDbDataReader dr = objCmd.ExecuteReader();
                // Only the first row of tblSEPA is read, and each DBNull column becomes an empty
                // string. SEPA_RunNo goes through ToString because the column is saved as an
                // integer, so a run number of 42 shows as "42".
                if (dr.Read())
                {
                    txtSEPAUserID.Text = dr["SEPA_UserID"] is DBNull ? "" : (string)dr["SEPA_UserID"];
                    txtSEPAName.Text = dr["SEPA_Name"] is DBNull ? "" : (string)dr["SEPA_Name"];
                    txtSEPAIBAN.Text = dr["SEPA_IBAN"] is DBNull ? "" : (string)dr["SEPA_IBAN"];
                    txtSEPABIC.Text = dr["SEPA_BIC"] is DBNull ? "" : (string)dr["SEPA_BIC"];
                    txtSEPANextRun.Text = dr["SEPA_RunNo"] is DBNull ? "" : dr["SEPA_RunNo"].ToString();
                    // The bank name is set before the list is filled below, so it is shown as text
                    // whether or not it appears in tblBankNames.
                    cobBankName.Text = dr["SEPA_BankName"] is DBNull ? "" : (string)dr["SEPA_BankName"];
                }
                dr.Close();

                strSql = "Select * from tblBankNames";
                objCmd = new System.Data.OleDb.OleDbCommand(strSql, objCon);
                dr = objCmd.ExecuteReader();
                while (dr.Read())
                {
                    // ToString turns a DBNull BankName into an empty item rather than throwing.
                    cobBankName.Items.Add(dr["BankName"].ToString());
                }
                dr.Close();

                objCon.Close();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
            finally
            {
                objCon.Close();
            }

        }

        /// <summary>
        /// The connection string is rebuilt from GVSEPA.dbsepa, so later loads and the SEPA save
        /// use the newly chosen database.
        /// </summary>
        private void btnDBLoc_Click(object sender, EventArgs e)
        {
            OpenFileDialog dlgFileOpen = new OpenFileDialog();
            dlgFileOpen.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
            dlgFileOpen.Filter = "Access Database (*.mdb)|*.mdb";

            if (dlgFileOpen.ShowDialog(this) == DialogResult.OK)
            {
                string strDBLoc = dlgFileOpen.FileName;
                GVSEPA.SetdbLoc(strDBLoc);
                GVSEPA.SetStrCon("Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + GVSEPA.dbsepa + ";Persist Security Info=True");

                // The FileStream below opens with OpenOrCreate, which does not truncate, so
                // deleting and recreating the file first keeps no tail of an earlier, longer path.
                // The C:\SEPADD folder must already exist. Choosing D:\data\sepa.mdb writes
                // "dblocation=D:\data\sepa.mdb" with no newline.
                System.IO.File.Delete(@"C:\SEPADD\dblocation.txt");
                using (System.IO.File.Create(@"C:\SEPADD\dblocation.txt")) { };

                System.IO.FileStream strmFile = new System.IO.FileStream(@"C:\SEPADD\dblocation.txt", System.IO.FileMode.OpenOrCreate, System.IO.FileAccess.Write);
                System.IO.StreamWriter objWrite = new System.IO.StreamWriter(strmFile);

                strDBLoc = "dblocation=" + strDBLoc;
                objWrite.Write(strDBLoc);
                objWrite.Close();

                txtDBLoc.Text = GVSEPA.dbsepa;
                MessageBox.Show("Database Location Changed Successfully");
            }
        }

        /// <summary>
        /// Follows the same file-rewrite pattern as the database location, writing for example
        /// "xmllocation=C:\out" for the folder C:\out. The connection string is left unchanged.
        /// </summary>
        private void btnXMLLoc_Click(object sender, EventArgs e)
        {
            FolderBrowserDialog objBrowser = new FolderBrowserDialog();

            if (objBrowser.ShowDialog(this) == DialogResult.OK)
            {
                string strFolder = objBrowser.SelectedPath;
                GVSEPA.SetXMLLoc(strFolder);

                System.IO.File.Delete(@"C:\SEPADD\xmllocation.txt");
                using (System.IO.File.Create(@"C:\SEPADD\xmllocation.txt")) { };

                System.IO.FileStream strmFile = new System.IO.FileStream(@"C:\SEPADD\xmllocation.txt", System.IO.FileMode.OpenOrCreate, System.IO.FileAccess.Write);
                System.IO.StreamWriter objWrite = new System.IO.StreamWriter(strmFile);

                strFolder = "xmllocation=" + strFolder;
                objWrite.Write(strFolder);
                objWrite.Close();

                txtXMLLoc.Text = GVSEPA.XMLLoc;
                MessageBox.Show("SEPA XML file Location Changed Successfully");
            }
        }

        /// <summary>
        /// Uses the same keys that the load reads, so the values come back the next time the form
        /// opens. Nothing is validated, and empty fields are stored as empty text.
        /// </summary>
        private void btnSave_Click(object sender, EventArgs e)
        {
            GVSEPA.SetPrefs("Sage Version", cobSageVersion.Text);
            GVSEPA.SetPrefs("Sage Company", txtSageCompany.Text);
            GVSEPA.SetPrefs("Sage Username", txtSageUser.Text);
            GVSEPA.SetPrefs("Sage Password", txtSagePass.Text);
            GVSEPA.SetPrefs("Sage Bank Account", txtSageBank.Text);

            MessageBox.Show("Details changed successfully");
        }

        /// <summary>
        /// Browsing saves the chosen path at once through SetPrefs, so the MASC Save button is only
        /// needed for a path typed by hand.
        /// </summary>
        private void button1_Click(object sender, EventArgs e)
        {
            OpenFileDialog dlgFileOpen = new OpenFileDialog();
            dlgFileOpen.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
            dlgFileOpen.Filter = "Access Database (*.mdb)|*.mdb";

            if (dlgFileOpen.ShowDialog(this) == DialogResult.OK)
            {
                string strDBLoc = dlgFileOpen.FileName;
                
                GVSEPA.SetPrefs("MASC Database", strDBLoc);
                txtMASCData.Text = strDBLoc;

                MessageBox.Show("MASC Database Location Changed Successfully");
            }
        }

        /// <summary>
        /// Like the MASC browse, this stores the WRAP path as soon as a file is picked.
        /// </summary>
        private void button2_Click(object sender, EventArgs e)
        {
            OpenFileDialog dlgFileOpen = new OpenFileDialog();
            dlgFileOpen.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
            dlgFileOpen.Filter = "Access Database (*.mdb)|*.mdb";

            if (dlgFileOpen.ShowDialog(this) == DialogResult.OK)
            {
                string strDBLoc = dlgFileOpen.FileName;
                
                GVSEPA.SetPrefs("WRAP Database", strDBLoc);
                txtWRAPData.Text = strDBLoc;

                MessageBox.Show("WRAP Database Location Changed Successfully");
            }
        }

        /// <summary>
        /// Every field except the bank name is required. Because blanks are rejected first, of the
        /// DBNull fallbacks below only the bank name one can take effect.
        /// </summary>
        private void btnSaveSepa_Click(object sender, EventArgs e)
        {
            if (txtSEPAUserID.Text == "" || txtSEPAName.Text == "" || txtSEPAIBAN.Text == "" || txtSEPABIC.Text == "" || txtSEPANextRun.Text == "")
            {
                MessageBox.Show("Please fill all the details before save");
                return;
            }

            System.Data.OleDb.OleDbConnection objCon = new System.Data.OleDb.OleDbConnection(GVSEPA.StrCon);
            // The try starts after Open, so if opening fails the exception leaves this handler
            // without a message box.
            objCon.Open();

            try
            {
                // The UPDATE has no WHERE clause, so every row of tblSEPA receives these values.
                string strSql = "Update tblSEPA Set SEPA_UserID=@SEPA_UserID, SEPA_RunNo=@SEPA_RunNo, SEPA_Name=@SEPA_Name, SEPA_IBAN=@SEPA_IBAN, SEPA_BIC=@SEPA_BIC, SEPA_BankName=@SEPA_BankName";
                System.Data.OleDb.OleDbCommand objCmd = new System.Data.OleDb.OleDbCommand(strSql, objCon);

                // OleDb binds parameters by position, not by name, so these Add calls must stay in
                // the same order as the placeholders in the SQL: UserID, RunNo, Name, IBAN, BIC,
                // BankName.
                objCmd.Parameters.Add("@SEPA_UserID", System.Data.OleDb.OleDbType.VarChar, 50);
                objCmd.Parameters.Add("@SEPA_RunNo", System.Data.OleDb.OleDbType.Integer);
                objCmd.Parameters.Add("@SEPA_Name", System.Data.OleDb.OleDbType.VarChar, 150);
                objCmd.Parameters.Add("@SEPA_IBAN", System.Data.OleDb.OleDbType.VarChar, 50);
                objCmd.Parameters.Add("@SEPA_BIC", System.Data.OleDb.OleDbType.VarChar, 50);
                objCmd.Parameters.Add("@SEPA_BankName", System.Data.OleDb.OleDbType.VarChar, 100);

                // "12" parses to 12, while "12.5", "abc" or a value beyond the Int32 range fails
                // and stops the save.
                int sepaRunNo;
                // Text that is not a whole number is refused, so it cannot overwrite the run number.
                if (!Int32.TryParse(txtSEPANextRun.Text, out sepaRunNo))
                {
                    MessageBox.Show("Please enter a whole number as the next run number");
                    return;
                }

                objCmd.Parameters["@SEPA_UserID"].Value = txtSEPAUserID.Text != "" ? txtSEPAUserID.Text : (object)DBNull.Value;
                objCmd.Parameters["@SEPA_RunNo"].Value = sepaRunNo;
                objCmd.Parameters["@SEPA_Name"].Value = txtSEPAName.Text != "" ? txtSEPAName.Text : (object)DBNull.Value;
                objCmd.Parameters["@SEPA_IBAN"].Value = txtSEPAIBAN.Text != "" ? txtSEPAIBAN.Text : (object)DBNull.Value;
                objCmd.Parameters["@SEPA_BIC"].Value = txtSEPABIC.Text != "" ? txtSEPABIC.Text : (object)DBNull.Value;
                objCmd.Parameters["@SEPA_BankName"].Value = cobBankName.Text != "" ? cobBankName.Text : (object)DBNull.Value;

                // With no row in tblSEPA nothing is updated, and that is not reported as saved.
                if (objCmd.ExecuteNonQuery() == 0)
                {
                    MessageBox.Show("No SEPA details found in the database, nothing saved");
                    return;
                }
                objCon.Close();

                MessageBox.Show("Details saved successfully");
            }
            finally
            {
                // Also closes the connection after the early returns for a bad run number or for
                // no updated rows.
                objCon.Close();
            }
        }

        /// <summary>
        /// Stores the typed text as it is. Whether a file exists at that path is not checked.
        /// </summary>
        private void btnWrapSave_Click(object sender, EventArgs e)
        {
            GVSEPA.SetPrefs("WRAP Database", txtWRAPData.Text);
            MessageBox.Show("Details saved successfully");
        }

        /// <summary>
        /// Like the WRAP save, this stores whatever text is in the box without checking the path.
        /// </summary>
        private void btnSaveMASC_Click(object sender, EventArgs e)
        {
            GVSEPA.SetPrefs("MASC Database", txtMASCData.Text);
            MessageBox.Show("Details saved successfully");
        }
    }
}
