namespace SEPA_DD
{
    partial class frmPostMASC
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
            this.cobRun = new System.Windows.Forms.ComboBox();
            this.label2 = new System.Windows.Forms.Label();
            this.btnPostPayments = new System.Windows.Forms.Button();
            this.SuspendLayout();

            // cobRun
            this.cobRun.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cobRun.FormattingEnabled = true;
            this.cobRun.Location = new System.Drawing.Point(182, 21);
            this.cobRun.Name = "cobRun";
            this.cobRun.Size = new System.Drawing.Size(107, 24);
            this.cobRun.TabIndex = 11;

            // label2
            this.label2.AutoSize = true;
            this.label2.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label2.Location = new System.Drawing.Point(24, 24);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(157, 16);
            this.label2.TabIndex = 10;
            this.label2.Text = "Select SEPA Run Number:";

            // btnPostPayments
            this.btnPostPayments.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnPostPayments.Location = new System.Drawing.Point(27, 76);
            this.btnPostPayments.Name = "btnPostPayments";
            this.btnPostPayments.Size = new System.Drawing.Size(271, 35);
            this.btnPostPayments.TabIndex = 9;
            this.btnPostPayments.Text = "Post Payments back to MASC";
            this.btnPostPayments.UseVisualStyleBackColor = true;
            this.btnPostPayments.Click += new System.EventHandler(this.btnPostPayments_Click);

            // frmPostMASC
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(332, 140);
            this.Controls.Add(this.cobRun);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.btnPostPayments);
            this.Name = "frmPostMASC";
            this.Text = "Post Payments back to MASC";
            this.Load += new System.EventHandler(this.frmPostMASC_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.ComboBox cobRun;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Button btnPostPayments;
    }
}
