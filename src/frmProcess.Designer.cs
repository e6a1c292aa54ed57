namespace SEPA_DD
{
	partial class frmProcess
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

		#region Windows Form Designer generated code

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
			Microsoft.Reporting.WinForms.ReportDataSource reportDataSource1 = new Microsoft.Reporting.WinForms.ReportDataSource();
			this.dtpProcessDate = new System.Windows.Forms.DateTimePicker();
			this.label1 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.cobCustType = new System.Windows.Forms.ComboBox();
			this.label4 = new System.Windows.Forms.Label();
			this.lblRun = new System.Windows.Forms.Label();
			this.dgvProcessView = new System.Windows.Forms.DataGridView();
			this.cmdPreview = new System.Windows.Forms.Button();
			this.lblTotal = new System.Windows.Forms.Label();
			this.cmdProcess = new System.Windows.Forms.Button();
			this.RunPreview = new SEPA_DD.RunPreview();
			this.DataTable1BindingSource = new System.Windows.Forms.BindingSource(this.components);
			this.reportViewer1 = new Microsoft.Reporting.WinForms.ReportViewer();
			((System.ComponentModel.ISupportInitialize)(this.dgvProcessView)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.RunPreview)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.DataTable1BindingSource)).BeginInit();
			this.SuspendLayout();
			// 
			// dtpProcessDate
			// 
			this.dtpProcessDate.CalendarFont = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.dtpProcessDate.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.dtpProcessDate.Format = System.Windows.Forms.DateTimePickerFormat.Short;
			this.dtpProcessDate.Location = new System.Drawing.Point(146, 30);
			this.dtpProcessDate.Name = "dtpProcessDate";
			this.dtpProcessDate.Size = new System.Drawing.Size(106, 23);
			this.dtpProcessDate.TabIndex = 0;
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.label1.Location = new System.Drawing.Point(9, 35);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(87, 16);
			this.label1.TabIndex = 1;
			this.label1.Text = "Process Date:";
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.label2.Location = new System.Drawing.Point(9, 62);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(100, 16);
			this.label2.TabIndex = 2;
			this.label2.Text = "Customer Type:";
			// 
			// cobCustType
			// 
			this.cobCustType.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.cobCustType.FormattingEnabled = true;
			this.cobCustType.Location = new System.Drawing.Point(146, 59);
			this.cobCustType.Name = "cobCustType";
			this.cobCustType.Size = new System.Drawing.Size(209, 24);
			this.cobCustType.TabIndex = 3;
         this.cobCustType.SelectedIndexChanged += new System.EventHandler(this.cobCustType_SelectedIndexChanged);
			// 
			// label4
			// 
			this.label4.AutoSize = true;
			this.label4.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.label4.Location = new System.Drawing.Point(9, 11);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(84, 16);
			this.label4.TabIndex = 5;
			this.label4.Text = "Run Number:";
			// 
			// lblRun
			// 
			this.lblRun.AutoSize = true;
			this.lblRun.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lblRun.Location = new System.Drawing.Point(143, 11);
			this.lblRun.Name = "lblRun";
			this.lblRun.Size = new System.Drawing.Size(84, 16);
			this.lblRun.TabIndex = 6;
			this.lblRun.Text = "Run Number:";
			// 
			// dgvProcessView
			// 
			this.dgvProcessView.AllowUserToAddRows = false;
			this.dgvProcessView.AllowUserToDeleteRows = false;
			this.dgvProcessView.AllowUserToResizeRows = false;
			dataGridViewCellStyle1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
			dataGridViewCellStyle1.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.dgvProcessView.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle1;
			dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
			dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Control;
			dataGridViewCellStyle2.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.WindowText;
			dataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.Highlight;
			dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
			dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
			this.dgvProcessView.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle2;
			this.dgvProcessView.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
			dataGridViewCellStyle3.BackColor = System.Drawing.SystemColors.Window;
			dataGridViewCellStyle3.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			dataGridViewCellStyle3.ForeColor = System.Drawing.SystemColors.ControlText;
			dataGridViewCellStyle3.SelectionBackColor = System.Drawing.SystemColors.Highlight;
			dataGridViewCellStyle3.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
			dataGridViewCellStyle3.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
			this.dgvProcessView.DefaultCellStyle = dataGridViewCellStyle3;
			this.dgvProcessView.Location = new System.Drawing.Point(12, 130);
			this.dgvProcessView.Name = "dgvProcessView";
			this.dgvProcessView.ReadOnly = true;
			this.dgvProcessView.RowHeadersVisible = false;
			this.dgvProcessView.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
			this.dgvProcessView.Size = new System.Drawing.Size(551, 60);
			this.dgvProcessView.TabIndex = 7;
			this.dgvProcessView.Visible = false;
			// 
			// cmdPreview
			// 
			this.cmdPreview.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.cmdPreview.Location = new System.Drawing.Point(146, 89);
			this.cmdPreview.Name = "cmdPreview";
			this.cmdPreview.Size = new System.Drawing.Size(95, 32);
			this.cmdPreview.TabIndex = 8;
			this.cmdPreview.Text = "Preview";
			this.cmdPreview.UseVisualStyleBackColor = true;
			this.cmdPreview.Click += new System.EventHandler(this.cmdPreview_Click);
			// 
			// lblTotal
			// 
			this.lblTotal.Font = new System.Drawing.Font("Tahoma", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lblTotal.Location = new System.Drawing.Point(329, 478);
			this.lblTotal.Name = "lblTotal";
			this.lblTotal.Size = new System.Drawing.Size(320, 23);
			this.lblTotal.TabIndex = 9;
			this.lblTotal.Text = "l";
			this.lblTotal.TextAlign = System.Drawing.ContentAlignment.TopRight;
			this.lblTotal.Visible = false;
			// 
			// cmdProcess
			// 
			this.cmdProcess.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.cmdProcess.Location = new System.Drawing.Point(263, 89);
			this.cmdProcess.Name = "cmdProcess";
			this.cmdProcess.Size = new System.Drawing.Size(92, 32);
			this.cmdProcess.TabIndex = 10;
			this.cmdProcess.Text = "Process";
			this.cmdProcess.UseVisualStyleBackColor = true;
			this.cmdProcess.Click += new System.EventHandler(this.cmdProcess_Click);
			// 
			// RunPreview
			// 
			this.RunPreview.DataSetName = "RunPreview";
			this.RunPreview.SchemaSerializationMode = System.Data.SchemaSerializationMode.IncludeSchema;
			// 
			// DataTable1BindingSource
			// 
			this.DataTable1BindingSource.DataMember = "DataTable1";
			this.DataTable1BindingSource.DataSource = this.RunPreview;
			// 
			// reportViewer1
			// 
			reportDataSource1.Name = "RunPreview";
			reportDataSource1.Value = this.DataTable1BindingSource;
			this.reportViewer1.LocalReport.DataSources.Add(reportDataSource1);
			this.reportViewer1.LocalReport.ReportEmbeddedResource = "SEPA_DD.RunPreview.rdlc";
			this.reportViewer1.Location = new System.Drawing.Point(12, 130);
			this.reportViewer1.Name = "reportViewer1";
			this.reportViewer1.Size = new System.Drawing.Size(653, 345);
			this.reportViewer1.TabIndex = 11;
			// 
			// frmProcess
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(677, 524);
			this.Controls.Add(this.reportViewer1);
			this.Controls.Add(this.cmdProcess);
			this.Controls.Add(this.lblTotal);
			this.Controls.Add(this.cmdPreview);
			this.Controls.Add(this.dgvProcessView);
			this.Controls.Add(this.lblRun);
			this.Controls.Add(this.label4);
			this.Controls.Add(this.cobCustType);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.dtpProcessDate);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.Name = "frmProcess";
			this.Text = "Create Payment";
			this.Load += new System.EventHandler(this.frmProcess_Load);
			((System.ComponentModel.ISupportInitialize)(this.dgvProcessView)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.RunPreview)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.DataTable1BindingSource)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		#endregion

		private System.Windows.Forms.DateTimePicker dtpProcessDate;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.ComboBox cobCustType;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.Label lblRun;
		private System.Windows.Forms.DataGridView dgvProcessView;
		private System.Windows.Forms.Button cmdPreview;
		private System.Windows.Forms.Label lblTotal;
		private System.Windows.Forms.Button cmdProcess;
		private System.Windows.Forms.BindingSource DataTable1BindingSource;
		private RunPreview RunPreview;
		private Microsoft.Reporting.WinForms.ReportViewer reportViewer1;
	}
}
