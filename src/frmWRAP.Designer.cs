namespace SEPA_DD
{
    partial class frmWRAP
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
            this.btnWRAP = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // btnWRAP
            // 
            this.btnWRAP.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnWRAP.Location = new System.Drawing.Point(70, 30);
            this.btnWRAP.Name = "btnWRAP";
            this.btnWRAP.Size = new System.Drawing.Size(426, 37);
            this.btnWRAP.TabIndex = 1;
            this.btnWRAP.Text = "Refresh Data from WRAP";
            this.btnWRAP.UseVisualStyleBackColor = true;
            this.btnWRAP.Click += new System.EventHandler(this.btnWRAP_Click);
            // 
            // frmWRAP
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(564, 96);
            this.Controls.Add(this.btnWRAP);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.Name = "frmWRAP";
            this.Text = "Refresh Data from WRAP";
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.Button btnWRAP;
    }
}
