/*
 * Hosts the application's MDI window: each menu item creates a new child form and shows it inside
 * this window. A static reference lets any code write to the status bar. The reference is set on
 * Load and cleared on FormClosed, so status messages sent before the window loads or after it
 * closes are dropped.
 */
using System;
using System.Windows.Forms;

namespace SEPA_DD
{
    public partial class frmMain : Form
    {
        /// <summary>
        /// The open main window, or null while none is open, so SendStatusMessage does nothing.
        /// </summary>
        private static frmMain mainWindow;

        public frmMain()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Shows progress in the main window's status bar.
        /// </summary>
        public static void SendStatusMessage(string message)
        {
            if (mainWindow == null)
                return;
            mainWindow.lblStatus.Text = message;
            // Refresh repaints the strip at once, so the text shows even while a long loop on the
            // UI thread, such as the one in PostSage15, keeps the message pump from running.
            mainWindow.statusStrip1.Refresh();
        }

        private void frmMain_Load(object sender, EventArgs e)
        {
            // Set before the first message, so that SendStatusMessage can reach this window's
            // label.
            mainWindow = this;
            SendStatusMessage("Ready");
        }

        private void frmMain_FormClosed(object sender, FormClosedEventArgs e)
        {
            mainWindow = null;
        }

        /// <summary>
        /// Makes the form an MDI child of this window; every handler passes a new instance, so
        /// clicking an item twice opens two copies.
        /// </summary>
        private void OpenChild(Form child)
        {
            child.MdiParent = this;
            child.Show();
        }

        private void mnuNewCustomer_Click(object sender, EventArgs e)
        {
            OpenChild(new frmNewCustomer());
        }

        private void mnuCustType_Click(object sender, EventArgs e)
        {
            OpenChild(new frmCustType());
        }

        private void mnuSage_Click(object sender, EventArgs e)
        {
            OpenChild(new frmSage());
        }

        private void mnuWRAP_Click(object sender, EventArgs e)
        {
            OpenChild(new frmWRAP());
        }

        private void mnuProcess_Click(object sender, EventArgs e)
        {
            OpenChild(new frmProcess());
        }

        private void mnuSepaRunEdit_Click(object sender, EventArgs e)
        {
            OpenChild(new frmSepaRunEdit());
        }

        private void mnuCreateFile_Click(object sender, EventArgs e)
        {
            OpenChild(new frmCreateFile());
        }

        private void mnuPostPayments_Click(object sender, EventArgs e)
        {
            OpenChild(new frmPostPayments());
        }

        private void mnuPostMASC_Click(object sender, EventArgs e)
        {
            OpenChild(new frmPostMASC());
        }

        private void mnuPostWrap_Click(object sender, EventArgs e)
        {
            OpenChild(new frmPostWrap());
        }

        private void mnuPref_Click(object sender, EventArgs e)
        {
            OpenChild(new frmPref());
        }

        private void mnuExit_Click(object sender, EventArgs e)
        {
            // Closing raises FormClosed, which clears mainWindow.
            this.Close();
        }
    }
}
