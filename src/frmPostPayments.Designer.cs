namespace SEPA_DD
{
    partial class frmPostPayments
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.btnPostPayments = new System.Windows.Forms.Button();
            this.cobRun = new System.Windows.Forms.ComboBox();
            this.label2 = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // btnPostPayments
            // 
            this.btnPostPayments.Location = new System.Drawing.Point(227, 15);
            this.btnPostPayments.Name = "btnPostPayments";
            this.btnPostPayments.Size = new System.Drawing.Size(99, 23);
            this.btnPostPayments.TabIndex = 0;
            this.btnPostPayments.Text = "Post Payments";
            this.btnPostPayments.UseVisualStyleBackColor = true;
            this.btnPostPayments.Click += new System.EventHandler(this.btnPostPayments_Click);
            // 
            // cobRun
            // 
            this.cobRun.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cobRun.FormattingEnabled = true;
            this.cobRun.Location = new System.Drawing.Point(99, 17);
            this.cobRun.Name = "cobRun";
            this.cobRun.Size = new System.Drawing.Size(122, 21);
            this.cobRun.TabIndex = 1;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(13, 20);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(80, 13);
            this.label2.TabIndex = 29;
            this.label2.Text = "Run to be Post:";
            // 
            // frmPostPayments
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(345, 50);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.cobRun);
            this.Controls.Add(this.btnPostPayments);
            this.Name = "frmPostPayments";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Post Payments to Accounting Software";
            this.Load += new System.EventHandler(this.frmPostPayments_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        private System.Windows.Forms.Button btnPostPayments;
        private System.Windows.Forms.ComboBox cobRun;
        private System.Windows.Forms.Label label2;
    }
}
