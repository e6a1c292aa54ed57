/*
 * Runs at startup to find the Access database, load the XML location, make sure a SEPA user id and
 * name exist, and decide whether the program may go on. The database path comes from a text file
 * under C:\SEPADD, or from a file picker in SetDBLocation when the path is missing or the file is
 * gone; either way the GVSEPA connection string is set for the forms that follow. With fewer than
 * 11 rows in tblCustDD it sends the id and name to the licence server in checkRegOnline and
 * returns OK. Otherwise it checks values kept through the VisualBasic settings API and sets
 * DialogResult to OK, Cancel or Abort.
 */
using System;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.IO;
using System.Data.OleDb;
using System.Net;


namespace SEPA_DD
{
    public partial class frmLogin : Form
    {
        public frmLogin()
        {
            InitializeComponent();
        }
        /// <summary>
        /// Apart from exceptions, every path through this handler ends either in Application.Exit
        /// or with DialogResult set.
        /// </summary>
        private void frmLogin_Load(object sender, EventArgs e)
        {


            //read the data file location from textfile
            // system initialization, check the datafile location

            string readText = "";
            // Receives the database path, which is the text after the "dblocation=" prefix.
            string sloc="";
            int iStrlen=0;
            bool dbexits = false;

            //if folder/ file does not exits, create
            if (File.Exists("C:\\SEPADD\\dblocation.txt") == false)
            {

                //make directory
                if (Directory.Exists("C:\\SEPADD") == false)
                {
                    Directory.CreateDirectory("C:\\SEPADD");
                }

                //make file
                using (File.Create("C:\\SEPADD\\dblocation.txt"))
                {
                }

                // A new file is seeded with the bare prefix and no path, so the length check below
                // sends a first run straight to the file picker.
                FileStream fssr3 = new FileStream("C:\\SEPADD\\dblocation.txt", FileMode.OpenOrCreate, FileAccess.Write);
                StreamWriter swsr3 = new StreamWriter(fssr3);
                swsr3.Write("dblocation=");
                swsr3.Close();

            }
            //end                        
            FileStream fssr = new FileStream("C:\\SEPADD\\dblocation.txt", FileMode.OpenOrCreate, FileAccess.Read);
            StreamReader sr = new StreamReader(fssr);
            readText = sr.ReadToEnd();
            sr.Close();

            //if db exists, set
            bool bCon = false;
            iStrlen = (int)readText.Length;
            // "dblocation=" is 11 characters, so only longer text carries a path; for
            // "dblocation=D:\a.mdb" (19 characters) Substring(11, 8) gives "D:\a.mdb".
            if (iStrlen > 11)
            {
                sloc = readText.Substring(11, iStrlen - 11);
                // A stored path whose file no longer exists also falls back to the picker.
                if (File.Exists(sloc))
                {
                    //database exits 
                    GVSEPA.SetdbLoc(sloc);
                    GVSEPA.SetStrCon("Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + GVSEPA.dbsepa + ";Persist Security Info=True");
                    bCon = true;
                }
                else
                {
                    MessageBox.Show("Database Location Could not Found, Please Change location");
                    bCon = SetDBLocation();

                }
            }
            else
            {
                MessageBox.Show("Database Location Could not Found, Please Change location");
                bCon = SetDBLocation();

            }
            // bCon is still false only when the picker was cancelled, and the application then
            // exits before the database is opened.
            if (bCon == false)
            {
                MessageBox.Show("Database location could Found, Program will close now");
                Application.Exit();
                return;
            }
            //end database initialization

            //the SEPA XML folder saved in Preferences
            if (File.Exists("C:\\SEPADD\\xmllocation.txt"))
            {
                FileStream fsxml = new FileStream("C:\\SEPADD\\xmllocation.txt", FileMode.Open, FileAccess.Read);
                StreamReader srxml = new StreamReader(fsxml);
                string xmlText = srxml.ReadToEnd();
                srxml.Close();
                // "xmllocation=" is 12 characters, so Substring(12) keeps the path after it;
                // shorter text leaves the XML location unchanged.
                if (xmlText.Length > 12)
                {
                    GVSEPA.SetXMLLoc(xmlText.Substring(12));
                }
            }

            //check sepa user id exits
            string uID = "0";
            string usname = "";

            // This connection stays open for the user check and the customer count, and it is
            // closed before any licence step runs.
            OleDbConnection cn = new OleDbConnection(GVSEPA.StrCon);
            cn.Open();
            string sqlquery = "select * from tblSEPA";
            OleDbCommand cmdquery = new OleDbCommand(sqlquery, cn);
            OleDbDataReader dreader = cmdquery.ExecuteReader();
            if (dreader.Read())
            {
                // DBNull and empty fields both give an empty ToString, so either one becomes "0",
                // the same value as a missing row, and any of these cases opens the info form.
                uID = dreader["SEPA_UserID"].ToString().Length > 0 ? (string)dreader["SEPA_UserID"] : "0";
                usname = dreader["SEPA_Name"].ToString().Length > 0 ? (string)dreader["SEPA_Name"] : "0";
            }
            dreader.Close();

            //if user id not found, open customer form to add necessery Info
            if (uID == "0" || usname == "0")
            {
                // The table is read again only when the info form returns OK; if that second read
                // still yields "0", the code carries on with those values.
                frmCustInfo ofrm = new frmCustInfo();
                DialogResult dr = ofrm.ShowDialog(this);
                ofrm.Dispose();

                if (dr == DialogResult.OK)
                {
                    sqlquery = "select * from tblSEPA";
                    cmdquery = new OleDbCommand(sqlquery, cn);
                    dreader = cmdquery.ExecuteReader();
                    if (dreader.Read())
                    {
                        uID = dreader["SEPA_UserID"].ToString().Length > 0 ? (string)dreader["SEPA_UserID"] : "0";
                        usname = dreader["SEPA_Name"].ToString().Length > 0 ? (string)dreader["SEPA_Name"] : "0";
                    }

                    dreader.Close();
                }
                else
                {
                    MessageBox.Show("SEPA User ID is not provided, Program will close now");
                    cn.Close();
                    Application.Exit();
                    return;
                }
            }


            // The cast to int needs the provider to return Count(*) as an Int32.
            sqlquery = "select Count(*) from tblCustDD"; cmdquery = new OleDbCommand(sqlquery, cn); dreader = cmdquery.ExecuteReader();
            int icnt = 0; if (dreader.Read()) icnt = (int)(dreader[0]); dreader.Close(); cn.Close();


            // With 10 customers icnt < 11 holds, so the server is contacted and the form returns
            // OK without any registry check; an exception from the web request is not caught here
            // and leaves this handler.
            if (icnt < 11)
            {
                checkRegOnline(uID, usname);
                this.DialogResult = DialogResult.OK;
            }
            else
            {
                // verification starts for complete licensed versions
                //get status in the registry
                string Sreg = GVSEPA.Decrypt(Microsoft.VisualBasic.Interaction.GetSetting("EMS", "SEPA", "7432", GVSEPA.Encrypt("0")));
                if (Sreg == "0")
                {
                    //read registry, if exits
                    string kreg = Microsoft.VisualBasic.Interaction.GetSetting("EMS", "SEPA", "7433", "0");
                    // kreg is compared as read, without Decrypt, so the register prompt appears
                    // only while this entry is absent or holds "0"; choosing No returns Cancel.
                    if (kreg == "0")
                    {
                        //generate new with mask
                        if (MessageBox.Show("You have more than 10 customers in the system." + System.Environment.NewLine +
                                        "If you want to continue, you have to register the program with vendor.example. " + System.Environment.NewLine +
                                        "Would you like to register now?", "Program Registeration", MessageBoxButtons.YesNo) ==
                                        System.Windows.Forms.DialogResult.No)
                        {
                            this.DialogResult = DialogResult.Cancel;
                            return;
                        }
                        else
                        {
                            // The stamp joins hour, minute and second with no padding, so 9:05:07
                            // is stored as "957".
                            Microsoft.VisualBasic.Interaction.SaveSetting("EMS", "SEPA", "7435", GVSEPA.Encrypt(DateTime.Now.Hour.ToString() + DateTime.Now.Minute.ToString() + DateTime.Now.Second.ToString()));
                        }
                    }


                    string t = GVSEPA.Decrypt(Microsoft.VisualBasic.Interaction.GetSetting("EMS", "SEPA", "7433", GVSEPA.Encrypt("0")));
                    string p = Microsoft.VisualBasic.Interaction.GetSetting("EMS", "SEPA", "7434", "0");

                    // Entry 7433 is kept encrypted and 7434 in plain text; each pass through here
                    // raises both by one, and TryParse leaves 0 for text that is not a number.
                    int ti, pi;

                    int.TryParse(t, out ti);
                    int.TryParse(p, out pi);


                    Microsoft.VisualBasic.Interaction.SaveSetting("EMS", "SEPA", "7432", GVSEPA.Encrypt("0"));
                    Microsoft.VisualBasic.Interaction.SaveSetting("EMS", "SEPA", "7433", GVSEPA.Encrypt((ti + 1).ToString()));
                    Microsoft.VisualBasic.Interaction.SaveSetting("EMS", "SEPA", "7434", (pi + 1).ToString());


                    t = GVSEPA.Decrypt(Microsoft.VisualBasic.Interaction.GetSetting("EMS", "SEPA", "7433", GVSEPA.Encrypt("0")));
                    p = Microsoft.VisualBasic.Interaction.GetSetting("EMS", "SEPA", "7434", "0");

                    // After the increment both counters must read back equal: if 7433 decrypts to
                    // 4 while 7434 holds 6, they become 5 and 7 and the form returns Cancel.
                    if (t != p)
                    {
                        MessageBox.Show("Your registry has been changed - call vendor.example 555-0100 for support");
                        this.DialogResult = DialogResult.Cancel;
                        return;
                    }

                    // Counters that still match end in Abort, not OK.
                    this.DialogResult = DialogResult.Abort;

                }
                else
                {
                    // Three matches are needed in turn: the stored SEPA id against the one from
                    // tblSEPA, the stored serial against GetRealSerial, and the stored key against
                    // GenerateLicence of that serial and id; any failure falls through to the
                    // block below.
                    string regID = GVSEPA.Decrypt(Microsoft.VisualBasic.Interaction.GetSetting("EMS", "SEPA", "7431", "0"));
                    string sREAL = GVSEPA.GetRealSerial();
                    string dsp = GVSEPA.Decrypt(Microsoft.VisualBasic.Interaction.GetSetting("EMS", "SEPA", "7436", "0"));

                    if (dsp == uID)
                    {
                        if (regID == sREAL)
                        {
                            string sRegkey = GVSEPA.GenerateLicence(sREAL, uID);
                            string regLoader = GVSEPA.Decrypt(Microsoft.VisualBasic.Interaction.GetSetting("EMS", "SEPA", "7432", "0"));

                            if (sRegkey == regLoader)
                            {
                                // Convert.ToDateTime parses with the current culture and throws on
                                // text that is not a date, such as the "0" default.
                                string sexpd = Microsoft.VisualBasic.Interaction.GetSetting("EMS", "SEPA", "7439", "0");
                                DateTime edate = Convert.ToDateTime(sexpd);
                                edate =edate.Date;
                                DateTime cDate = DateTime.Now.Date; ;

                                // Both dates are cut to midnight, so remDays is a whole number: an
                                // expiry on the 20th seen on the 5th gives 15 and a warning, seen
                                // on the 20th gives 0 and counts as expired, and more than 30 days
                                // returns OK with no message.
                                double remDays = (edate - cDate).TotalDays;
                                if (remDays <= 30)
                                {
                                    //if expired show
                                    if (remDays <= 30 && remDays >= 1)
                                    {
                                        //if remaining 30 days, show message
                                        MessageBox.Show("The program license will expire in "
                                                         + remDays + " Days" + System.Environment.NewLine +
                                                            "You can renew your license by contacting vendor.example");
                                    }
                                    else
                                    {
                                        MessageBox.Show("The system license has expired " + System.Environment.NewLine +
                                                          "Contact vendor.example for support");
                                        // On expiry the stored serial and key are reset and both
                                        // counters rise by one, so counters that matched before
                                        // still match for the unregistered branch; the form then
                                        // returns Abort.
                                        Microsoft.VisualBasic.Interaction.SaveSetting("EMS", "SEPA", "7431", GVSEPA.Encrypt("0"));

                                        // Convert.ToInt32 throws here when 7433 does not decrypt
                                        // to a number, unlike the TryParse used in the
                                        // unregistered branch.
                                        int ti = System.Convert.ToInt32(
                                                                    GVSEPA.Decrypt(
                                                                    Microsoft.VisualBasic.Interaction.GetSetting("EMS", "SEPA", "7433",
                                                                                                                 GVSEPA.Encrypt("0"))));

                                        Microsoft.VisualBasic.Interaction.SaveSetting("EMS", "SEPA", "7432", GVSEPA.Encrypt("0"));
                                        Microsoft.VisualBasic.Interaction.SaveSetting("EMS", "SEPA", "7433", GVSEPA.Encrypt((ti + 1).ToString()));
                                        Microsoft.VisualBasic.Interaction.SaveSetting("EMS", "SEPA", "7434",
                                                                                  (System.Convert.ToInt32(
                                                                                      Microsoft.VisualBasic.Interaction.GetSetting(
                                                                                          "EMS", "SEPA", "7434", "0")) + 1).
                                                                                      ToString());

                                        Microsoft.VisualBasic.Interaction.SaveSetting("EMS", "SEPA", "7435",
                                                                                      GVSEPA.Encrypt(DateTime.Now.Hour.ToString() + DateTime.Now.Minute.ToString() +
                                                                                                     DateTime.Now.Second.ToString()));
                                        this.DialogResult = DialogResult.Abort;
                                        return;
                                    }
                                }

                                this.DialogResult = DialogResult.OK;
                                return;
                            }
                        }
                    }
                    else
                    {
                        //if user is using diffeernt ID without registering
                        MessageBox.Show("The program is registerd with SEPA ID: " + dsp + System.Environment.NewLine + "But you have another SEPA ID in the system");
                    }
                }

                //everything failed, let's see what happens
                MessageBox.Show("The system was not installed correctly " + System.Environment.NewLine +
                                "The serial number is invalid");
                // Reached after a serial or key mismatch or after the id-mismatch message; it
                // resets the stored serial and key, raises both counters the same way as the
                // expiry path, and ends with Abort.
                Microsoft.VisualBasic.Interaction.SaveSetting("EMS", "SEPA", "7431", GVSEPA.Encrypt("0"));

                int i = System.Convert.ToInt32(
                                            GVSEPA.Decrypt(
                                            Microsoft.VisualBasic.Interaction.GetSetting("EMS", "SEPA", "7433",
                                                                                         GVSEPA.Encrypt("0"))));
                Microsoft.VisualBasic.Interaction.SaveSetting("EMS", "SEPA", "7432", GVSEPA.Encrypt("0"));
                Microsoft.VisualBasic.Interaction.SaveSetting("EMS", "SEPA", "7433", GVSEPA.Encrypt((i + 1).ToString()));
                Microsoft.VisualBasic.Interaction.SaveSetting("EMS", "SEPA", "7434",
                                                              (System.Convert.ToInt32(
                                                                  Microsoft.VisualBasic.Interaction.GetSetting(
                                                                      "EMS", "SEPA", "7434", "0")) + 1).ToString());

                this.DialogResult = DialogResult.Abort;
                //file verification end  above: program verification ends 

            }

        }

        /// <summary>
        /// Lets the user pick the database file, points GVSEPA at it, and rewrites dblocation.txt
        /// as "dblocation=" plus the full path so the next start finds it; the result is false only
        /// when the dialog is cancelled.
        /// </summary>
        private bool SetDBLocation()
        {
            OpenFileDialog ofd = new OpenFileDialog();
            ofd.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
            ofd.Filter = "Access Database (*.mdb)|*.mdb|All Files (*.*)|*.*";

            if (ofd.ShowDialog(this) == DialogResult.OK)
            {
                string s1 = ofd.FileName;
                GVSEPA.SetdbLoc(s1);
                GVSEPA.SetStrCon("Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + GVSEPA.dbsepa + ";Persist Security Info=True");

                // Deleting and recreating the file empties it, because opening with OpenOrCreate
                // would keep the tail of a longer old path after the new text.
                File.Delete("C:\\SEPADD\\dblocation.txt");
                using (File.Create("C:\\SEPADD\\dblocation.txt"))
                {
                }

                FileStream fssr = new FileStream("C:\\SEPADD\\dblocation.txt", FileMode.OpenOrCreate, FileAccess.Write);
                StreamWriter swsr = new StreamWriter(fssr);
                s1 = "dblocation=" + s1;
                swsr.Write(s1);
                swsr.Close();

                MessageBox.Show("Database Location Changed Successfully");
                return true;
            }
            return false;
        }
        /// <summary>
        /// Works like SetDBLocation for the XML file, writing the "xmllocation=" prefix that the
        /// Load handler strips off.
        /// </summary>
        private void SetXMLLocation()
        {
            OpenFileDialog ofd = new OpenFileDialog();
            ofd.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
            ofd.Filter = "Access Database (*.xml)|*.xml";

            if (ofd.ShowDialog(this) == DialogResult.OK)
            {
                string s1 = ofd.FileName;
                GVSEPA.SetXMLLoc(s1);

                File.Delete("C:\\SEPADD\\xmllocation.txt");
                using (File.Create("C:\\SEPADD\\xmllocation.txt"))
                {
                }

                FileStream fssr = new FileStream("C:\\SEPADD\\xmllocation.txt", FileMode.OpenOrCreate, FileAccess.Write);
                StreamWriter swsr = new StreamWriter(fssr);
                s1 = "xmllocation=" + s1;
                swsr.Write(s1);
                swsr.Close();

                MessageBox.Show("SEPA XML file Location Changed Successfully");
            }
        }

        /// <summary>
        /// Sends the SEPA id and name to the server named by the LicenceServer app setting and
        /// reads fields out of the page it returns. Only spaces and ampersands are percent-encoded
        /// and apostrophes become "z", so "A &amp; B" is sent as "A%20%26%20B".
        /// </summary>
        private string checkRegOnline(string SepaCID,string SepaCName)
        {
            string urlAddress = null; 

            //clean up the company-
            SepaCID = SepaCID.Replace(" ", "%20");
            SepaCID = SepaCID.Replace("&", "%26");
            SepaCID = SepaCID.Replace("'", "z");
            SepaCName = SepaCName.Replace(" ", "%20");
            SepaCName = SepaCName.Replace("&", "%26");
            SepaCName = SepaCName.Replace("'", "z");

            urlAddress = System.Configuration.ConfigurationManager.AppSettings["LicenceServer"] + "CustomerDetails.aspx?CName=" + SepaCID + "&PName=SEPA&SCom=" + SepaCName;
            // GetResponse throws on network failures and HTTP error statuses, and nothing here
            // catches the exception.
            WebRequest objRequest = WebRequest.Create(urlAddress);
            WebResponse objResponse = objRequest.GetResponse();
            Stream objStream = objResponse.GetResponseStream();
            StreamReader objReader = new StreamReader(objStream, Encoding.ASCII);
            string strData = objReader.ReadToEnd();

            
            int indx = 0;
            int indx2 = 0;
            string sLiceneStatus=null;

            //Company
            indx = Microsoft.VisualBasic.Strings.InStr(strData, "IDcompany", Microsoft.VisualBasic.CompareMethod.Binary);
            // When the marker is absent InStr returns 0, and the VisualBasic InStr then throws
            // because its start position must be at least 1.
            indx2 = Microsoft.VisualBasic.Strings.InStr(indx, strData, "</span>", Microsoft.VisualBasic.CompareMethod.Binary);
            string IDcompany = Microsoft.VisualBasic.Strings.Trim(Microsoft.VisualBasic.Strings.Mid(strData, indx + 11, indx2 - indx - 11));
            
            //Software
            indx = Microsoft.VisualBasic.Strings.InStr(strData, "IDProduct", Microsoft.VisualBasic.CompareMethod.Binary);
            indx2 = Microsoft.VisualBasic.Strings.InStr(indx, strData, "</span>", Microsoft.VisualBasic.CompareMethod.Binary);
            string IDProduct = Microsoft.VisualBasic.Strings.Trim(Microsoft.VisualBasic.Strings.Mid(strData, indx + 11, indx2 - indx - 11));
            
            //expd
            indx = Microsoft.VisualBasic.Strings.InStr(strData, "IDExp", Microsoft.VisualBasic.CompareMethod.Binary);
            indx2 = Microsoft.VisualBasic.Strings.InStr(indx, strData, "</span>", Microsoft.VisualBasic.CompareMethod.Binary);
            string IDExp = Microsoft.VisualBasic.Strings.Trim(Microsoft.VisualBasic.Strings.Mid(strData, indx + 7, indx2 - indx - 7));

            //paid
            indx = Microsoft.VisualBasic.Strings.InStr(strData, "IDPaid", Microsoft.VisualBasic.CompareMethod.Binary);
            indx2 = Microsoft.VisualBasic.Strings.InStr(indx, strData, "</span>", Microsoft.VisualBasic.CompareMethod.Binary);
            // The IDPaid text, trimmed, is what this method returns.
            sLiceneStatus = Microsoft.VisualBasic.Strings.Trim(Microsoft.VisualBasic.Strings.Mid(strData, indx + 8, indx2 - indx - 8));
            
            
            return sLiceneStatus;
        }

        private void frmLogin_FormClosing(object sender, FormClosingEventArgs e)
        {

        }
    }
}
