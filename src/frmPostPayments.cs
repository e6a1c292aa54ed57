using System;
using System.Data.OleDb;
using System.Windows.Forms;

namespace SEPA_DD
{
    

    public partial class frmPostPayments : Form
    {
        public frmPostPayments()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Fills the run list with the runs not yet processed, newest first.
        /// </summary>
        private void frmPostPayments_Load(object sender, EventArgs e)
        {
            // Created outside the try so the finally block can close it even when opening or
            // reading throws.
            OleDbConnection conn = new OleDbConnection(GVSEPA.StrCon);
            try
            {
                // GROUP BY collapses the many transaction rows of each run into one row, so each
                // run number appears once in the list.
                string sql = "Select D_SEPARunNumber from tblTrans WHERE D_Processed=0 GROUP BY D_SEPARunNumber ORDER BY D_SEPARunNumber DESC";
                conn.Open();
                OleDbCommand command = new OleDbCommand(sql, conn);
                OleDbDataReader DR = command.ExecuteReader();
                while (DR.Read())
                {
                    // Assumes the column is an integer type. Items are stored as ints, and the
                    // combo box shows their decimal text.
                    cobRun.Items.Add(DR.GetInt32(0));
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
                // Runs after either catch as well, so a failed query still releases the
                // connection.
                conn.Close();
            }
        }

        private void btnPostPayments_Click(object sender, EventArgs e)
        {
            // The list is DropDownList style, so Text stays empty until an item is chosen. This
            // includes the case where loading found no runs or failed.
            if (cobRun.Text == "")
            {
                MessageBox.Show("Please select run number");
                return;
            }

            string ver = GVSEPA.GetPrefs("Sage Version");
            string comp = GVSEPA.GetPrefs("Sage Company");
            string user = GVSEPA.GetPrefs("Sage Username");
            string pasw = GVSEPA.GetPrefs("Sage Password");
            string acc = GVSEPA.GetPrefs("Sage Bank Account");

            // Version and company need at least two characters, and user and bank account need at
            // least one. The password is not checked and may be empty.
            if (ver.Length < 2 || comp.Length < 2 || user.Length < 1 || acc.Length < 1 )
            {
                MessageBox.Show("Please complete Sage details in Preferences");
                return;
            }

            // The version must match one of the listed strings exactly. Text matching none of them
            // ends the method with no message.
            if (ver == "Sage Line 50 2016 (Version 22)")
            {
                // A true result ends the method silently. False gives the same failure message
                // used by every branch.
                if (PostSage22(comp, user, pasw, acc))
                    return;
                else
                {
                    MessageBox.Show("Sage post back not Completed Successfully");
                    frmMain.SendStatusMessage("Sage Refresh Failed");
                    return;
                }
            }

            if (ver == "Sage Line 50 2015 (Version 21)")
            {
                if (PostSage21(comp, user, pasw, acc))
                    return;
                else
                {
                    MessageBox.Show("Sage post back not Completed Successfully");
                    frmMain.SendStatusMessage("Sage Refresh Failed");
                    return;
                }
            }

            if (ver == "Sage Line 50 2014 (Version 20)")
            {
                if (PostSage20(comp, user, pasw, acc))
                    return;
                else
                {
                    MessageBox.Show("Sage post back not Completed Successfully");
                    frmMain.SendStatusMessage("Sage Refresh Failed");
                    return;
                }
            }

            if (ver == "Sage Line 50 2013 (Version 19)")
            {
                if (PostSage19(comp, user, pasw, acc))
                    return;
                else
                {
                    MessageBox.Show("Sage post back not Completed Successfully");
                    frmMain.SendStatusMessage("Sage Refresh Failed");
                    return;
                }
            }

            if (ver == "Sage Line 50 2012 (Version 18)")
            {
                if (PostSage18(comp, user, pasw, acc))
                    return;
                else
                {
                    MessageBox.Show("Sage post back not Completed Successfully");
                    frmMain.SendStatusMessage("Sage Refresh Failed");
                    return;
                }
            }

            if (ver == "Sage Line 50 2011 (Version 17)")
            {
                if (PostSage17(comp, user, pasw, acc))
                    return;
                else
                {
                    MessageBox.Show("Sage post back not Completed Successfully");
                    frmMain.SendStatusMessage("Sage Refresh Failed");
                    return;
                }
            }

            if (ver == "Sage Line 50 2010 (Version 16)")
            {
                if (PostSage16(comp, user, pasw, acc))
                    return;
                else
                {
                    MessageBox.Show("Sage post back not Completed Successfully");
                    frmMain.SendStatusMessage("Sage Refresh Failed");
                    return;
                }
            }

            if (ver == "Sage Line 50 2009 (Version 15)")
            {
                if (PostSage15(comp, user, pasw, acc))
                    return;
                else
                {
                    MessageBox.Show("Sage post back not Completed Successfully");
                    // No return is needed here because the method ends after this branch.
                    frmMain.SendStatusMessage("Sage Refresh Failed");
                }
            }
        }
    }
}
