namespace SEPA_DD
{
    partial class frmMain
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.mnuCustomers = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuNewCustomer = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuCustType = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuAccounts = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuSage = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuWRAP = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuSEPA = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuProcess = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuSepaRunEdit = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuCreateFile = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuPostBack = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuPostPayments = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuPostMASC = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuPostWrap = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuPref = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuExit = new System.Windows.Forms.ToolStripMenuItem();
            this.statusStrip1 = new System.Windows.Forms.StatusStrip();
            this.lblStatus = new System.Windows.Forms.ToolStripStatusLabel();
            this.menuStrip1.SuspendLayout();
            this.statusStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // menuStrip1
            // 
            this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuCustomers,
            this.mnuAccounts,
            this.mnuSEPA,
            this.mnuPostBack,
            this.mnuPref,
            this.mnuExit});
            this.menuStrip1.Location = new System.Drawing.Point(0, 0);
            this.menuStrip1.Name = "menuStrip1";
            this.menuStrip1.Size = new System.Drawing.Size(1000, 24);
            this.menuStrip1.TabIndex = 0;
            // 
            // mnuCustomers
            // 
            this.mnuCustomers.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuNewCustomer,
            this.mnuCustType});
            this.mnuCustomers.Name = "mnuCustomers";
            this.mnuCustomers.Text = "Customers";
            // 
            // mnuNewCustomer
            // 
            this.mnuNewCustomer.Name = "mnuNewCustomer";
            this.mnuNewCustomer.Text = "Direct Debit Customers";
            this.mnuNewCustomer.Click += new System.EventHandler(this.mnuNewCustomer_Click);
            // 
            // mnuCustType
            // 
            this.mnuCustType.Name = "mnuCustType";
            this.mnuCustType.Text = "Customer Types";
            this.mnuCustType.Click += new System.EventHandler(this.mnuCustType_Click);
            // 
            // mnuAccounts
            // 
            this.mnuAccounts.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuSage,
            this.mnuWRAP});
            this.mnuAccounts.Name = "mnuAccounts";
            this.mnuAccounts.Text = "Accounts";
            // 
            // mnuSage
            // 
            this.mnuSage.Name = "mnuSage";
            this.mnuSage.Text = "Refresh from Sage";
            this.mnuSage.Click += new System.EventHandler(this.mnuSage_Click);
            // 
            // mnuWRAP
            // 
            this.mnuWRAP.Name = "mnuWRAP";
            this.mnuWRAP.Text = "Refresh from WRAP";
            this.mnuWRAP.Click += new System.EventHandler(this.mnuWRAP_Click);
            // 
            // mnuSEPA
            // 
            this.mnuSEPA.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuProcess,
            this.mnuSepaRunEdit,
            this.mnuCreateFile});
            this.mnuSEPA.Name = "mnuSEPA";
            this.mnuSEPA.Text = "SEPA";
            // 
            // mnuProcess
            // 
            this.mnuProcess.Name = "mnuProcess";
            this.mnuProcess.Text = "Process Payment Run";
            this.mnuProcess.Click += new System.EventHandler(this.mnuProcess_Click);
            // 
            // mnuSepaRunEdit
            // 
            this.mnuSepaRunEdit.Name = "mnuSepaRunEdit";
            this.mnuSepaRunEdit.Text = "SEPA Maintenance";
            this.mnuSepaRunEdit.Click += new System.EventHandler(this.mnuSepaRunEdit_Click);
            // 
            // mnuCreateFile
            // 
            this.mnuCreateFile.Name = "mnuCreateFile";
            this.mnuCreateFile.Text = "Create SEPA File";
            this.mnuCreateFile.Click += new System.EventHandler(this.mnuCreateFile_Click);
            // 
            // mnuPostBack
            // 
            this.mnuPostBack.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuPostPayments,
            this.mnuPostMASC,
            this.mnuPostWrap});
            this.mnuPostBack.Name = "mnuPostBack";
            this.mnuPostBack.Text = "Post back";
            // 
            // mnuPostPayments
            // 
            this.mnuPostPayments.Name = "mnuPostPayments";
            this.mnuPostPayments.Text = "Post Payments to Sage";
            this.mnuPostPayments.Click += new System.EventHandler(this.mnuPostPayments_Click);
            // 
            // mnuPostMASC
            // 
            this.mnuPostMASC.Name = "mnuPostMASC";
            this.mnuPostMASC.Text = "Post Payments to MASC";
            this.mnuPostMASC.Click += new System.EventHandler(this.mnuPostMASC_Click);
            // 
            // mnuPostWrap
            // 
            this.mnuPostWrap.Name = "mnuPostWrap";
            this.mnuPostWrap.Text = "Post Payments to WRAP";
            this.mnuPostWrap.Click += new System.EventHandler(this.mnuPostWrap_Click);
            // 
            // mnuPref
            // 
            this.mnuPref.Name = "mnuPref";
            this.mnuPref.Text = "Preferences";
            this.mnuPref.Click += new System.EventHandler(this.mnuPref_Click);
            // 
            // mnuExit
            // 
            this.mnuExit.Name = "mnuExit";
            this.mnuExit.Text = "Exit";
            this.mnuExit.Click += new System.EventHandler(this.mnuExit_Click);
            // 
            // statusStrip1
            // 
            this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.lblStatus});
            this.statusStrip1.Location = new System.Drawing.Point(0, 678);
            this.statusStrip1.Name = "statusStrip1";
            this.statusStrip1.Size = new System.Drawing.Size(1000, 22);
            this.statusStrip1.TabIndex = 1;
            // 
            // lblStatus
            // 
            this.lblStatus.Name = "lblStatus";
            this.lblStatus.Size = new System.Drawing.Size(39, 17);
            this.lblStatus.Text = "Ready";
            // 
            // frmMain
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1000, 700);
            this.Controls.Add(this.statusStrip1);
            this.Controls.Add(this.menuStrip1);
            this.IsMdiContainer = true;
            this.MainMenuStrip = this.menuStrip1;
            this.Name = "frmMain";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "SEPA Direct Debit";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.frmMain_FormClosed);
            this.Load += new System.EventHandler(this.frmMain_Load);
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            this.statusStrip1.ResumeLayout(false);
            this.statusStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.MenuStrip menuStrip1;
        private System.Windows.Forms.ToolStripMenuItem mnuCustomers;
        private System.Windows.Forms.ToolStripMenuItem mnuNewCustomer;
        private System.Windows.Forms.ToolStripMenuItem mnuCustType;
        private System.Windows.Forms.ToolStripMenuItem mnuAccounts;
        private System.Windows.Forms.ToolStripMenuItem mnuSage;
        private System.Windows.Forms.ToolStripMenuItem mnuWRAP;
        private System.Windows.Forms.ToolStripMenuItem mnuSEPA;
        private System.Windows.Forms.ToolStripMenuItem mnuProcess;
        private System.Windows.Forms.ToolStripMenuItem mnuSepaRunEdit;
        private System.Windows.Forms.ToolStripMenuItem mnuCreateFile;
        private System.Windows.Forms.ToolStripMenuItem mnuPostBack;
        private System.Windows.Forms.ToolStripMenuItem mnuPostPayments;
        private System.Windows.Forms.ToolStripMenuItem mnuPostMASC;
        private System.Windows.Forms.ToolStripMenuItem mnuPostWrap;
        private System.Windows.Forms.ToolStripMenuItem mnuPref;
        private System.Windows.Forms.ToolStripMenuItem mnuExit;
        private System.Windows.Forms.StatusStrip statusStrip1;
        private System.Windows.Forms.ToolStripStatusLabel lblStatus;
    }
}
