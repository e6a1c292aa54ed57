/*
 * Shows the login dialog before anything else. OK from it runs frmMain; Abort opens frmRegister,
 * and frmMain runs only if registration returns OK; any other result ends the application without
 * a main form.
 */
using System;
using System.Windows.Forms;
namespace SEPA_DD
{
    static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            frmLogin f = new frmLogin();
            DialogResult dr;
            dr = f.ShowDialog();
            if (dr == DialogResult.OK)
            {
                Application.Run(new frmMain());
            }
            else if (dr == DialogResult.Abort)
            {
                frmRegister r = new frmRegister();
                DialogResult rr = r.ShowDialog();
                r.Dispose();
                if (rr == DialogResult.OK)
                {
                    Application.Run(new frmMain());
                }
            }
            // Reached after frmMain closes or when no main form was started.
            Application.Exit();
        }
    }
}
