namespace SEPA_DD
{
    partial class frmPref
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
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.txtDBLoc = new System.Windows.Forms.TextBox();
            this.txtXMLLoc = new System.Windows.Forms.TextBox();
            this.btnDBLoc = new System.Windows.Forms.Button();
            this.btnXMLLoc = new System.Windows.Forms.Button();
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tabProgram = new System.Windows.Forms.TabPage();
            this.tabSage = new System.Windows.Forms.TabPage();
            this.txtSageBank = new System.Windows.Forms.TextBox();
            this.label14 = new System.Windows.Forms.Label();
            this.btnSave = new System.Windows.Forms.Button();
            this.txtSageCompany = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.txtSagePass = new System.Windows.Forms.TextBox();
            this.txtSageUser = new System.Windows.Forms.TextBox();
            this.cobSageVersion = new System.Windows.Forms.ComboBox();
            this.label3 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.tabMASC = new System.Windows.Forms.TabPage();
            this.btnSaveMASC = new System.Windows.Forms.Button();
            this.txtMASCData = new System.Windows.Forms.TextBox();
            this.label7 = new System.Windows.Forms.Label();
            this.button1 = new System.Windows.Forms.Button();
            this.tabWRAP = new System.Windows.Forms.TabPage();
            this.btnWrapSave = new System.Windows.Forms.Button();
            this.txtWRAPData = new System.Windows.Forms.TextBox();
            this.label8 = new System.Windows.Forms.Label();
            this.button2 = new System.Windows.Forms.Button();
            this.tabSepaComp = new System.Windows.Forms.TabPage();
            this.cobBankName = new System.Windows.Forms.ComboBox();
            this.label15 = new System.Windows.Forms.Label();
            this.btnSaveSepa = new System.Windows.Forms.Button();
            this.txtSEPANextRun = new System.Windows.Forms.TextBox();
            this.label13 = new System.Windows.Forms.Label();
            this.txtSEPAIBAN = new System.Windows.Forms.TextBox();
            this.label12 = new System.Windows.Forms.Label();
            this.txtSEPABIC = new System.Windows.Forms.TextBox();
            this.label11 = new System.Windows.Forms.Label();
            this.txtSEPAName = new System.Windows.Forms.TextBox();
            this.label10 = new System.Windows.Forms.Label();
            this.txtSEPAUserID = new System.Windows.Forms.TextBox();
            this.label9 = new System.Windows.Forms.Label();
            this.tabControl1.SuspendLayout();
            this.tabProgram.SuspendLayout();
            this.tabSage.SuspendLayout();
            this.tabMASC.SuspendLayout();
            this.tabWRAP.SuspendLayout();
            this.tabSepaComp.SuspendLayout();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(6, 35);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(117, 16);
            this.label1.TabIndex = 0;
            this.label1.Text = "Database Location:";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(6, 70);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(118, 16);
            this.label2.TabIndex = 1;
            this.label2.Text = "SEPA File Location:";
            // 
            // txtDBLoc
            // 
            this.txtDBLoc.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtDBLoc.Location = new System.Drawing.Point(129, 32);
            this.txtDBLoc.Name = "txtDBLoc";
            this.txtDBLoc.Size = new System.Drawing.Size(415, 23);
            this.txtDBLoc.TabIndex = 2;
            // 
            // txtXMLLoc
            // 
            this.txtXMLLoc.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtXMLLoc.Location = new System.Drawing.Point(129, 70);
            this.txtXMLLoc.Name = "txtXMLLoc";
            this.txtXMLLoc.Size = new System.Drawing.Size(415, 23);
            this.txtXMLLoc.TabIndex = 3;
            // 
            // btnDBLoc
            // 
            this.btnDBLoc.Location = new System.Drawing.Point(550, 32);
            this.btnDBLoc.Name = "btnDBLoc";
            this.btnDBLoc.Size = new System.Drawing.Size(25, 22);
            this.btnDBLoc.TabIndex = 4;
            this.btnDBLoc.Text = "..";
            this.btnDBLoc.UseVisualStyleBackColor = true;
            this.btnDBLoc.Click += new System.EventHandler(this.btnDBLoc_Click);
            // 
            // btnXMLLoc
            // 
            this.btnXMLLoc.Location = new System.Drawing.Point(550, 71);
            this.btnXMLLoc.Name = "btnXMLLoc";
            this.btnXMLLoc.Size = new System.Drawing.Size(25, 22);
            this.btnXMLLoc.TabIndex = 5;
            this.btnXMLLoc.Text = "..";
            this.btnXMLLoc.UseVisualStyleBackColor = true;
            this.btnXMLLoc.Click += new System.EventHandler(this.btnXMLLoc_Click);
            // 
            // tabControl1
            // 
            this.tabControl1.Controls.Add(this.tabProgram);
            this.tabControl1.Controls.Add(this.tabSage);
            this.tabControl1.Controls.Add(this.tabMASC);
            this.tabControl1.Controls.Add(this.tabWRAP);
            this.tabControl1.Controls.Add(this.tabSepaComp);
            this.tabControl1.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.tabControl1.Location = new System.Drawing.Point(12, 12);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(630, 357);
            this.tabControl1.TabIndex = 6;
            // 
            // tabProgram
            // 
            this.tabProgram.Controls.Add(this.txtDBLoc);
            this.tabProgram.Controls.Add(this.btnXMLLoc);
            this.tabProgram.Controls.Add(this.label1);
            this.tabProgram.Controls.Add(this.btnDBLoc);
            this.tabProgram.Controls.Add(this.label2);
            this.tabProgram.Controls.Add(this.txtXMLLoc);
            this.tabProgram.Location = new System.Drawing.Point(4, 25);
            this.tabProgram.Name = "tabProgram";
            this.tabProgram.Padding = new System.Windows.Forms.Padding(3);
            this.tabProgram.Size = new System.Drawing.Size(622, 328);
            this.tabProgram.TabIndex = 2;
            this.tabProgram.Text = "Program";
            this.tabProgram.UseVisualStyleBackColor = true;
            // 
            // tabSage
            // 
            this.tabSage.Controls.Add(this.txtSageBank);
            this.tabSage.Controls.Add(this.label14);
            this.tabSage.Controls.Add(this.btnSave);
            this.tabSage.Controls.Add(this.txtSageCompany);
            this.tabSage.Controls.Add(this.label4);
            this.tabSage.Controls.Add(this.txtSagePass);
            this.tabSage.Controls.Add(this.txtSageUser);
            this.tabSage.Controls.Add(this.cobSageVersion);
            this.tabSage.Controls.Add(this.label3);
            this.tabSage.Controls.Add(this.label5);
            this.tabSage.Controls.Add(this.label6);
            this.tabSage.Location = new System.Drawing.Point(4, 25);
            this.tabSage.Name = "tabSage";
            this.tabSage.Padding = new System.Windows.Forms.Padding(3);
            this.tabSage.Size = new System.Drawing.Size(622, 328);
            this.tabSage.TabIndex = 1;
            this.tabSage.Text = "Sage";
            this.tabSage.UseVisualStyleBackColor = true;
            // 
            // txtSageBank
            // 
            this.txtSageBank.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtSageBank.Location = new System.Drawing.Point(151, 177);
            this.txtSageBank.Name = "txtSageBank";
            this.txtSageBank.Size = new System.Drawing.Size(244, 23);
            this.txtSageBank.TabIndex = 17;
            // 
            // label14
            // 
            this.label14.AutoSize = true;
            this.label14.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label14.Location = new System.Drawing.Point(14, 180);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(122, 16);
            this.label14.TabIndex = 18;
            this.label14.Text = "Sage Bank Account:";
            // 
            // btnSave
            // 
            this.btnSave.Location = new System.Drawing.Point(151, 222);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new System.Drawing.Size(149, 33);
            this.btnSave.TabIndex = 16;
            this.btnSave.Text = "Save Details";
            this.btnSave.UseVisualStyleBackColor = true;
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
            // 
            // txtSageCompany
            // 
            this.txtSageCompany.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtSageCompany.Location = new System.Drawing.Point(151, 138);
            this.txtSageCompany.Name = "txtSageCompany";
            this.txtSageCompany.Size = new System.Drawing.Size(458, 23);
            this.txtSageCompany.TabIndex = 14;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label4.Location = new System.Drawing.Point(14, 145);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(123, 16);
            this.label4.TabIndex = 15;
            this.label4.Text = "Sage Data Location:";
            // 
            // txtSagePass
            // 
            this.txtSagePass.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtSagePass.Location = new System.Drawing.Point(151, 100);
            this.txtSagePass.Name = "txtSagePass";
            this.txtSagePass.PasswordChar = '*';
            this.txtSagePass.Size = new System.Drawing.Size(244, 23);
            this.txtSagePass.TabIndex = 13;
            // 
            // txtSageUser
            // 
            this.txtSageUser.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtSageUser.Location = new System.Drawing.Point(151, 66);
            this.txtSageUser.Name = "txtSageUser";
            this.txtSageUser.Size = new System.Drawing.Size(244, 23);
            this.txtSageUser.TabIndex = 12;
            // 
            // cobSageVersion
            // 
            this.cobSageVersion.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cobSageVersion.FormattingEnabled = true;
            this.cobSageVersion.Items.AddRange(new object[] {
            "Sage Line 50 2016 (Version 22)",
            "Sage Line 50 2015 (Version 21)",
            "Sage Line 50 2014 (Version 20)",
            "Sage Line 50 2013 (Version 19)",
            "Sage Line 50 2012 (Version 18)",
            "Sage Line 50 2011 (Version 17)",
            "Sage Line 50 2010 (Version 16)",
            "Sage Line 50 2009 (Version 15)"});
            this.cobSageVersion.Location = new System.Drawing.Point(151, 32);
            this.cobSageVersion.Name = "cobSageVersion";
            this.cobSageVersion.Size = new System.Drawing.Size(244, 24);
            this.cobSageVersion.TabIndex = 9;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label3.Location = new System.Drawing.Point(14, 107);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(101, 16);
            this.label3.TabIndex = 11;
            this.label3.Text = "Sage Password:";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label5.Location = new System.Drawing.Point(14, 66);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(104, 16);
            this.label5.TabIndex = 10;
            this.label5.Text = "Sage Username:";
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label6.Location = new System.Drawing.Point(14, 32);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(89, 16);
            this.label6.TabIndex = 8;
            this.label6.Text = "Sage Version:";
            // 
            // tabMASC
            // 
            this.tabMASC.Controls.Add(this.btnSaveMASC);
            this.tabMASC.Controls.Add(this.txtMASCData);
            this.tabMASC.Controls.Add(this.label7);
            this.tabMASC.Controls.Add(this.button1);
            this.tabMASC.Location = new System.Drawing.Point(4, 25);
            this.tabMASC.Name = "tabMASC";
            this.tabMASC.Size = new System.Drawing.Size(622, 328);
            this.tabMASC.TabIndex = 3;
            this.tabMASC.Text = "MASC";
            this.tabMASC.UseVisualStyleBackColor = true;
            // 
            // btnSaveMASC
            // 
            this.btnSaveMASC.Location = new System.Drawing.Point(135, 247);
            this.btnSaveMASC.Name = "btnSaveMASC";
            this.btnSaveMASC.Size = new System.Drawing.Size(112, 44);
            this.btnSaveMASC.TabIndex = 8;
            this.btnSaveMASC.Text = "Save";
            this.btnSaveMASC.UseVisualStyleBackColor = true;
            this.btnSaveMASC.Click += new System.EventHandler(this.btnSaveMASC_Click);
            // 
            // txtMASCData
            // 
            this.txtMASCData.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtMASCData.Location = new System.Drawing.Point(135, 22);
            this.txtMASCData.Name = "txtMASCData";
            this.txtMASCData.Size = new System.Drawing.Size(415, 23);
            this.txtMASCData.TabIndex = 6;
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(12, 24);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(117, 16);
            this.label7.TabIndex = 5;
            this.label7.Text = "Database Location:";
            // 
            // button1
            // 
            this.button1.Location = new System.Drawing.Point(556, 24);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(25, 22);
            this.button1.TabIndex = 7;
            this.button1.Text = "..";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // tabWRAP
            // 
            this.tabWRAP.Controls.Add(this.btnWrapSave);
            this.tabWRAP.Controls.Add(this.txtWRAPData);
            this.tabWRAP.Controls.Add(this.label8);
            this.tabWRAP.Controls.Add(this.button2);
            this.tabWRAP.Location = new System.Drawing.Point(4, 25);
            this.tabWRAP.Name = "tabWRAP";
            this.tabWRAP.Size = new System.Drawing.Size(622, 328);
            this.tabWRAP.TabIndex = 4;
            this.tabWRAP.Text = "WRAP";
            this.tabWRAP.UseVisualStyleBackColor = true;
            // 
            // btnWrapSave
            // 
            this.btnWrapSave.Location = new System.Drawing.Point(135, 261);
            this.btnWrapSave.Name = "btnWrapSave";
            this.btnWrapSave.Size = new System.Drawing.Size(100, 37);
            this.btnWrapSave.TabIndex = 8;
            this.btnWrapSave.Text = "Save";
            this.btnWrapSave.UseVisualStyleBackColor = true;
            this.btnWrapSave.Click += new System.EventHandler(this.btnWrapSave_Click);
            // 
            // txtWRAPData
            // 
            this.txtWRAPData.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtWRAPData.Location = new System.Drawing.Point(135, 22);
            this.txtWRAPData.Name = "txtWRAPData";
            this.txtWRAPData.Size = new System.Drawing.Size(415, 23);
            this.txtWRAPData.TabIndex = 6;
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(12, 24);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(117, 16);
            this.label8.TabIndex = 5;
            this.label8.Text = "Database Location:";
            // 
            // button2
            // 
            this.button2.Location = new System.Drawing.Point(556, 23);
            this.button2.Name = "button2";
            this.button2.Size = new System.Drawing.Size(25, 22);
            this.button2.TabIndex = 7;
            this.button2.Text = "..";
            this.button2.UseVisualStyleBackColor = true;
            this.button2.Click += new System.EventHandler(this.button2_Click);
            // 
            // tabSepaComp
            // 
            this.tabSepaComp.Controls.Add(this.cobBankName);
            this.tabSepaComp.Controls.Add(this.label15);
            this.tabSepaComp.Controls.Add(this.btnSaveSepa);
            this.tabSepaComp.Controls.Add(this.txtSEPANextRun);
            this.tabSepaComp.Controls.Add(this.label13);
            this.tabSepaComp.Controls.Add(this.txtSEPAIBAN);
            this.tabSepaComp.Controls.Add(this.label12);
            this.tabSepaComp.Controls.Add(this.txtSEPABIC);
            this.tabSepaComp.Controls.Add(this.label11);
            this.tabSepaComp.Controls.Add(this.txtSEPAName);
            this.tabSepaComp.Controls.Add(this.label10);
            this.tabSepaComp.Controls.Add(this.txtSEPAUserID);
            this.tabSepaComp.Controls.Add(this.label9);
            this.tabSepaComp.Location = new System.Drawing.Point(4, 25);
            this.tabSepaComp.Name = "tabSepaComp";
            this.tabSepaComp.Size = new System.Drawing.Size(622, 328);
            this.tabSepaComp.TabIndex = 5;
            this.tabSepaComp.Text = "SEPA Company";
            this.tabSepaComp.UseVisualStyleBackColor = true;
            // 
            // cobBankName
            // 
            this.cobBankName.FormattingEnabled = true;
            this.cobBankName.Location = new System.Drawing.Point(191, 194);
            this.cobBankName.Name = "cobBankName";
            this.cobBankName.Size = new System.Drawing.Size(193, 24);
            this.cobBankName.TabIndex = 12;
            // 
            // label15
            // 
            this.label15.AutoSize = true;
            this.label15.Location = new System.Drawing.Point(38, 202);
            this.label15.Name = "label15";
            this.label15.Size = new System.Drawing.Size(72, 16);
            this.label15.TabIndex = 11;
            this.label15.Text = "Bank Name";
            // 
            // btnSaveSepa
            // 
            this.btnSaveSepa.Location = new System.Drawing.Point(191, 275);
            this.btnSaveSepa.Name = "btnSaveSepa";
            this.btnSaveSepa.Size = new System.Drawing.Size(110, 37);
            this.btnSaveSepa.TabIndex = 10;
            this.btnSaveSepa.Text = "Save Changes";
            this.btnSaveSepa.UseVisualStyleBackColor = true;
            this.btnSaveSepa.Click += new System.EventHandler(this.btnSaveSepa_Click);
            // 
            // txtSEPANextRun
            // 
            this.txtSEPANextRun.Location = new System.Drawing.Point(191, 233);
            this.txtSEPANextRun.Name = "txtSEPANextRun";
            this.txtSEPANextRun.Size = new System.Drawing.Size(110, 23);
            this.txtSEPANextRun.TabIndex = 9;
            // 
            // label13
            // 
            this.label13.AutoSize = true;
            this.label13.Location = new System.Drawing.Point(38, 236);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(147, 16);
            this.label13.TabIndex = 8;
            this.label13.Text = "SEPA Next Run Number:";
            // 
            // txtSEPAIBAN
            // 
            this.txtSEPAIBAN.Location = new System.Drawing.Point(191, 159);
            this.txtSEPAIBAN.Name = "txtSEPAIBAN";
            this.txtSEPAIBAN.Size = new System.Drawing.Size(390, 23);
            this.txtSEPAIBAN.TabIndex = 7;
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.Location = new System.Drawing.Point(38, 162);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(74, 16);
            this.label12.TabIndex = 6;
            this.label12.Text = "SEPA IBAN:";
            // 
            // txtSEPABIC
            // 
            this.txtSEPABIC.Location = new System.Drawing.Point(191, 120);
            this.txtSEPABIC.Name = "txtSEPABIC";
            this.txtSEPABIC.Size = new System.Drawing.Size(390, 23);
            this.txtSEPABIC.TabIndex = 5;
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Location = new System.Drawing.Point(38, 120);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(66, 16);
            this.label11.TabIndex = 4;
            this.label11.Text = "SEPA BIC:";
            // 
            // txtSEPAName
            // 
            this.txtSEPAName.Location = new System.Drawing.Point(191, 78);
            this.txtSEPAName.Name = "txtSEPAName";
            this.txtSEPAName.Size = new System.Drawing.Size(390, 23);
            this.txtSEPAName.TabIndex = 3;
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Location = new System.Drawing.Point(38, 81);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(80, 16);
            this.label10.TabIndex = 2;
            this.label10.Text = "SEPA Name:";
            // 
            // txtSEPAUserID
            // 
            this.txtSEPAUserID.Location = new System.Drawing.Point(191, 41);
            this.txtSEPAUserID.Name = "txtSEPAUserID";
            this.txtSEPAUserID.Size = new System.Drawing.Size(390, 23);
            this.txtSEPAUserID.TabIndex = 1;
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(38, 41);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(85, 16);
            this.label9.TabIndex = 0;
            this.label9.Text = "SEPA UserID:";
            // 
            // frmPref
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(661, 394);
            this.Controls.Add(this.tabControl1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.Name = "frmPref";
            this.Text = "Set Preference";
            this.Load += new System.EventHandler(this.frmPref_Load);
            this.tabControl1.ResumeLayout(false);
            this.tabProgram.ResumeLayout(false);
            this.tabProgram.PerformLayout();
            this.tabSage.ResumeLayout(false);
            this.tabSage.PerformLayout();
            this.tabMASC.ResumeLayout(false);
            this.tabMASC.PerformLayout();
            this.tabWRAP.ResumeLayout(false);
            this.tabWRAP.PerformLayout();
            this.tabSepaComp.ResumeLayout(false);
            this.tabSepaComp.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox txtDBLoc;
        private System.Windows.Forms.TextBox txtXMLLoc;
        private System.Windows.Forms.Button btnDBLoc;
        private System.Windows.Forms.Button btnXMLLoc;
        private System.Windows.Forms.TabControl tabControl1;
        private System.Windows.Forms.TabPage tabSage;
        private System.Windows.Forms.TabPage tabProgram;
        private System.Windows.Forms.Button btnSave;
        private System.Windows.Forms.TextBox txtSageCompany;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.TextBox txtSagePass;
        private System.Windows.Forms.TextBox txtSageUser;
        private System.Windows.Forms.ComboBox cobSageVersion;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.TabPage tabMASC;
        private System.Windows.Forms.TextBox txtMASCData;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.TabPage tabWRAP;
        private System.Windows.Forms.TextBox txtWRAPData;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.Button button2;
        private System.Windows.Forms.TabPage tabSepaComp;
        private System.Windows.Forms.TextBox txtSEPAIBAN;
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.TextBox txtSEPABIC;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.TextBox txtSEPAName;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.TextBox txtSEPAUserID;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.Button btnSaveSepa;
        private System.Windows.Forms.TextBox txtSEPANextRun;
        private System.Windows.Forms.Label label13;
        private System.Windows.Forms.TextBox txtSageBank;
        private System.Windows.Forms.Label label14;
        private System.Windows.Forms.ComboBox cobBankName;
        private System.Windows.Forms.Label label15;
        private System.Windows.Forms.Button btnWrapSave;
        private System.Windows.Forms.Button btnSaveMASC;
    }
}
