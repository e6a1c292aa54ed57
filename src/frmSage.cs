/*
 * Handles the refresh button: reads the version, company, username and password preferences,
 * checks them, and calls the one refresh routine whose version string matches exactly. Each
 * routine returns a bool; true ends the handler silently, and false shows a message box and sends
 * a failure status through frmMain. Any exception thrown along the way is caught and shown with
 * its stack trace.
 */
using System;
using System.Diagnostics;
using System.Windows.Forms;

namespace SEPA_DD
{
    public partial class frmSage : Form
    {
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Button whose Click event runs btmRefresh_Click.
        /// </summary>
        private System.Windows.Forms.Button btmRefresh;

        public frmSage()
        {
            // Standard WinForms setup that must run before any control field, such as btmRefresh,
            // is used.
            InitializeComponent();
        }

        

        


        /// <summary>
        /// Tries the version branches in turn. Each branch returns whatever its result, so at most
        /// one refresh runs per click.
        /// </summary>
        private void btmRefresh_Click(System.Object sender, System.EventArgs e)
        {
            try
            {
                // The password is read but not length-checked below, so an empty password still
                // reaches the refresh routine.
                string SageVersion = GVSEPA.GetPrefs("Sage Version");
                string SageCompany  = GVSEPA.GetPrefs("Sage Company");
                string SageUsername = GVSEPA.GetPrefs("Sage Username");
                string SagePassword = GVSEPA.GetPrefs("Sage Password");
                // Version and company need at least two characters and the username at least one.
                // For example, a one-character version value stops here with the preferences
                // prompt.
                if (SageVersion.Length < 2 || SageCompany.Length < 2 || SageUsername.Length < 1)
                {
                    MessageBox.Show("Please set Sage details in Preferences");
                    return;
                }

                bool ret = false;
                // String == is ordinal and case-sensitive. A stored version that differs only by
                // case or a trailing space matches no branch, so the handler ends without running
                // a refresh or showing any message.
                if (SageVersion == "Sage Line 50 2016 (Version 22)")
                {
                    ret = RefreshSage22(SageCompany, SageUsername, SagePassword);
                    // Success gives no confirmation here. Any success feedback has to come from
                    // the refresh routine itself.
                    if (ret == true)
                        return;
                    // Failure is reported twice: a modal box for the user, then a status message
                    // on the main form. The status message is sent only after the box is
                    // dismissed.
                    MessageBox.Show("Sage Refresh not Completed Successfully");
                    frmMain.SendStatusMessage("Sage Refresh Failed");
                    return;
                }
                if (SageVersion == "Sage Line 50 2015 (Version 21)")
                {

                    ret = RefreshSage21(SageCompany, SageUsername, SagePassword);
                    if (ret == true)
                        return;
                    MessageBox.Show("Sage Refresh not Completed Successfully");
                    frmMain.SendStatusMessage("Sage Refresh Failed");
                    return;
                }
                if (SageVersion == "Sage Line 50 2014 (Version 20)")
                {
                    
                    ret = RefreshSage20(SageCompany, SageUsername, SagePassword);
                    if (ret == true)
                        return;
                    MessageBox.Show("Sage Refresh not Completed Successfully");
                    frmMain.SendStatusMessage("Sage Refresh Failed");
                    return;
                }
                if (SageVersion == "Sage Line 50 2013 (Version 19)")
                {
                    ret = RefreshSage19(SageCompany, SageUsername, SagePassword);
                    if (ret == true)
                        return;
                    MessageBox.Show("Sage Refresh not Completed Successfully");
                    frmMain.SendStatusMessage("Sage Refresh Failed");
                    return;
                }
                if (SageVersion == "Sage Line 50 2012 (Version 18)")
                {
                    ret = RefreshSage18(SageCompany, SageUsername, SagePassword);
                    if (ret == true)
                        return;
                    MessageBox.Show("Sage Refresh not Completed Successfully");
                    frmMain.SendStatusMessage("Sage Refresh Failed");
                    return;
                }
                if (SageVersion == "Sage Line 50 2011 (Version 17)")
                {
                    ret = RefreshSage17(SageCompany, SageUsername, SagePassword);
                    if (ret == true)
                        return;
                    MessageBox.Show("Sage Refresh not Completed Successfully");
                    frmMain.SendStatusMessage("Sage Refresh Failed");
                    return;
                }
                if (SageVersion == "Sage Line 50 2010 (Version 16)")
                {
                    ret = RefreshSage16(SageCompany, SageUsername, SagePassword);
                    if (ret == true)
                        return;
                    MessageBox.Show("Sage Refresh not Completed Successfully");
                    frmMain.SendStatusMessage("Sage Refresh Failed");
                    return;
                }
                if (SageVersion == "Sage Line 50 2009 (Version 15)")
                {
                    ret = RefreshSage15(SageCompany, SageUsername, SagePassword);
                    if (ret == true)
                        return;
                    MessageBox.Show("Sage Refresh not Completed Successfully");
                    frmMain.SendStatusMessage("Sage Refresh Failed");
                    return;
                }

                
            }
            catch (Exception ex)
            {
                // Covers failures in reading preferences as well as exceptions thrown by any
                // refresh routine. It shows the exception message and stack trace in an error box
                // titled with the form's caption.
                MessageBox.Show(ex.Message + Environment.NewLine + ex.StackTrace, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void frmSage_Load(object sender, EventArgs e)
        {

        }
    }
}
