namespace SEPA_DD
{
    partial class frmSage
    {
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
            this.btmRefresh = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // btmRefresh
            // 
            this.btmRefresh.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btmRefresh.Location = new System.Drawing.Point(70, 30);
            this.btmRefresh.Name = "btmRefresh";
            this.btmRefresh.Size = new System.Drawing.Size(426, 37);
            this.btmRefresh.TabIndex = 0;
            this.btmRefresh.Text = "Refresh Data from Sage";
            this.btmRefresh.UseVisualStyleBackColor = true;
            this.btmRefresh.Click += new System.EventHandler(this.btmRefresh_Click);
            // 
            // frmSage
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(564, 96);
            this.Controls.Add(this.btmRefresh);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.Name = "frmSage";
            this.Text = "Refresh Data from Sage";
            this.Load += new System.EventHandler(this.frmSage_Load);
            this.ResumeLayout(false);

        }

        #endregion
    }
}
