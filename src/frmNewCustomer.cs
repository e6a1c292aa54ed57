/*
 * Windows Forms dialog that registers customers for direct debit by writing rows to tblCustDD, and
 * creates the matching tblCustomers row when that table lacks the code. On load it binds a grid to
 * tblCustomers rows that have no tblCustDD row, fills the customer-type list and shows a
 * customer-count note, which it hides when two decrypted stored settings match values computed by
 * GVSEPA. Double-clicking a grid row copies its code and name into the entry fields, and the add
 * button validates them, rejects duplicates, inserts, then re-queries the grid and the count.
 * Typing in the filter box narrows the bound table's view in memory. Each handler opens and closes
 * its own connection from GVSEPA.StrCon.
 */
namespace SEPA_DD
{
    using Microsoft.VisualBasic;
    using System;
    using System.ComponentModel;
    using System.Data;
    using System.Data.OleDb;
    using System.Drawing;
    using System.Windows.Forms;

    public class frmNewCustomer : Form
    {
        private IContainer components;
        private DataGridView dgvCust;
        private Label label1;
        private Button btnAddSageCustomers;
        private TextBox txtCustCode;
        private Label label8;
        private TextBox txtBIC;
        private Label label6;
        private TextBox txtIBAN;
        private Label label5;
        /// <summary>
        /// Labelled as the SEPA customer code on screen; its text goes into Cust_BankName, and
        /// btnAddNew_Click refuses a value that any tblCustDD row already holds.
        /// </summary>
        private TextBox txtBankName;
        private Label label4;
        private Label label2;
        private TextBox txtCustName;
        private Label label3;
        private Button btnAddNew;
        private TextBox txtFilter;
        private Label lblFilter;
        /// <summary>
        /// A DateTimePicker despite its prefix; btnAddNew_Click reads its displayed Text and
        /// converts it back into a date.
        /// </summary>
        private DateTimePicker txtManDate;
        /// <summary>
        /// Items come from tblCustType in frmNewCustomer_Load; the selected item object itself, not
        /// the combo's text, is stored as Cust_Type.
        /// </summary>
        private ComboBox cobCustType;
        private Label label11;
        /// <summary>
        /// Its text is set in code with the current tblCustDD row count; it is hidden only when
        /// both stored-setting comparisons in frmNewCustomer_Load succeed.
        /// </summary>
        private Label lblNote;

        public frmNewCustomer()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// Validates six required inputs in screen order and stops at the first empty one. It then
        /// runs every database step on one connection: two duplicate checks on tblCustDD, a lookup
        /// in tblCustomers, the insert, an optional second insert, a grid reload and a recount. Any
        /// exception is shown in a message box, and the finally block closes the connection;
        /// closing an already closed OleDbConnection does nothing, so the earlier Close calls on
        /// the duplicate paths do not conflict with it.
        /// </summary>
        private void btnAddNew_Click(object sender, EventArgs e)
        {
            OleDbConnection connection = new OleDbConnection(GVSEPA.StrCon);
            try
            {
                // Customer name is not among the checked fields; an empty name is written as
                // DBNull when a tblCustomers row is created.
                if (this.txtCustCode.Text == "")
                {
                    MessageBox.Show("Please enter customer code");
                }
                else if (this.txtBankName.Text == "")
                {
                    MessageBox.Show("Please enter SEPA customer code");
                }
                else if (this.txtIBAN.Text == "")
                {
                    MessageBox.Show("Please enter customer IBAN");
                }
                else if (this.txtBIC.Text == "")
                {
                    MessageBox.Show("Please enter customer BIC");
                }
                else if (this.txtManDate.Text == "")
                {
                    MessageBox.Show("Please enter Mandate Date");
                }
                else if (this.cobCustType.Text == "")
                {
                    MessageBox.Show("Please select customer type");
                }
                else
                {
                    connection.Open();
                    string cmdText = "SELECT * from tblCustDD where Cust_Code = @Cust_Code";
                    OleDbCommand command = new OleDbCommand(cmdText, connection);
                    // OLE DB binds parameters by position, not by name, so in every command here
                    // the Add calls must follow the order in which the placeholders appear in the
                    // SQL.
                    command.Parameters.Add("@Cust_Code", OleDbType.VarChar, 50);
                    command.Parameters["@Cust_Code"].Value = this.txtCustCode.Text;
                    OleDbDataReader reader = command.ExecuteReader();
                    // Only HasRows is tested and no row is read. For example, entering a code that
                    // an earlier add stored ends the handler with this message and nothing is
                    // written.
                    if (reader.HasRows)
                    {
                        MessageBox.Show("Entered customer code already exists in the system");
                        reader.Close();
                        connection.Close();
                    }
                    else
                    {
                        reader.Close();
                        // The value typed as the SEPA customer code must also be unique across
                        // tblCustDD, because it is matched against Cust_BankName rather than
                        // Cust_Code.
                        cmdText = "SELECT * from tblCustDD Where Cust_BankName=@Cust_BankName";
                        command = new OleDbCommand(cmdText, connection);
                        command.Parameters.Add("@Cust_BankName", OleDbType.VarChar, 50);
                        command.Parameters["@Cust_BankName"].Value = this.txtBankName.Text;
                        reader = command.ExecuteReader();
                        if (reader.HasRows)
                        {
                            MessageBox.Show("You have entered a SEPA customer code that is already set to another customer" + Environment.NewLine + "So please chose another SEPA customer code");
                            reader.Close();
                            connection.Close();
                        }
                        else
                        {
                            reader.Close();
                            // flag records whether tblCustomers already has this code, so that
                            // table only receives a new row for codes it lacks.
                            bool flag = false;
                            cmdText = "SELECT * from tblCustomers where ACCOUNT_REF = @ACCOUNT_REF";
                            command = new OleDbCommand(cmdText, connection);
                            command.Parameters.Add("@ACCOUNT_REF", OleDbType.VarChar, 50);
                            command.Parameters["@ACCOUNT_REF"].Value = this.txtCustCode.Text;
                            reader = command.ExecuteReader();
                            if (reader.HasRows)
                            {
                                flag = true;
                            }
                            reader.Close();
                            // Cust_Active and Cust_FirstDD are both set to true for each new row;
                            // the eight Add calls below follow the column order of this VALUES
                            // list.
                            cmdText = "INSERT INTO tblCustDD(Cust_Code, Cust_Active, Cust_BIC, Cust_IBAN, Cust_BankName, Cust_ManDate, Cust_FirstDD, Cust_Type) VALUES(@Cust_Code, @Cust_Active, @Cust_BIC, @Cust_IBAN, @Cust_BankName, @Cust_ManDate, @Cust_FirstDD, @Cust_Type)";
                            command = new OleDbCommand(cmdText, connection);
                            command.Parameters.Add("@Cust_Code", OleDbType.VarChar, 50);
                            command.Parameters.Add("@Cust_Active", OleDbType.Boolean);
                            command.Parameters.Add("@Cust_BIC", OleDbType.VarChar, 50);
                            command.Parameters.Add("@Cust_IBAN", OleDbType.VarChar, 50);
                            command.Parameters.Add("@Cust_BankName", OleDbType.VarChar, 50);
                            command.Parameters.Add("@Cust_ManDate", OleDbType.Date);
                            command.Parameters.Add("@Cust_FirstDD", OleDbType.Boolean);
                            command.Parameters.Add("@Cust_Type", OleDbType.VarChar, 50);
                            command.Parameters["@Cust_Code"].Value = this.txtCustCode.Text;
                            command.Parameters["@Cust_Active"].Value = true;
                            command.Parameters["@Cust_BIC"].Value = (this.txtBIC.Text != "") ? ((object) this.txtBIC.Text) : ((object) DBNull.Value);
                            command.Parameters["@Cust_IBAN"].Value = (this.txtIBAN.Text != "") ? ((object) this.txtIBAN.Text) : ((object) DBNull.Value);
                            command.Parameters["@Cust_BankName"].Value = (this.txtBankName.Text != "") ? ((object) this.txtBankName.Text) : ((object) DBNull.Value);
                            // Converts the picker's displayed short date back into a DateTime for
                            // the Date parameter.
                            command.Parameters["@Cust_ManDate"].Value = (this.txtManDate.Text != "") ? ((object) Convert.ToDateTime(this.txtManDate.Text)) : ((object) DBNull.Value);
                            command.Parameters["@Cust_FirstDD"].Value = true;
                            command.Parameters["@Cust_Type"].Value = (this.cobCustType.Text != "") ? this.cobCustType.SelectedItem : DBNull.Value;
                            command.ExecuteNonQuery();
                            // Runs after the tblCustDD insert, so if this second insert throws,
                            // the tblCustDD row remains and the exception goes to the catch block.
                            if (!flag)
                            {
                                cmdText = "INSERT INTO tblCustomers(ACCOUNT_REF, NAME) VALUES(@ACCOUNT_REF, @NAME)";
                                command = new OleDbCommand(cmdText, connection);
                                command.Parameters.Add("@ACCOUNT_REF", OleDbType.VarChar, 50);
                                command.Parameters.Add("@NAME", OleDbType.VarChar, 60);
                                command.Parameters["@ACCOUNT_REF"].Value = this.txtCustCode.Text;
                                command.Parameters["@NAME"].Value = (this.txtCustName.Text != "") ? ((object) this.txtCustName.Text) : ((object) DBNull.Value);
                                command.ExecuteNonQuery();
                            }
                            // Rebuilds the grid with the same query as frmNewCustomer_Load, so the
                            // customer just added drops out of the list.
                            cmdText = "SELECT ACCOUNT_REF, NAME FROM tblCustomers WHERE ACCOUNT_REF NOT IN (SELECT Cust_Code FROM tblCustDD)";
                            command = new OleDbCommand(cmdText, connection);
                            using (OleDbDataAdapter adapter = new OleDbDataAdapter(cmdText, connection))
                            {
                                DataSet dataSet = new DataSet();
                                adapter.Fill(dataSet);
                                this.dgvCust.DataSource = dataSet.Tables[0];
                            }
                            // Binding a new table regenerates the columns, so headers and widths
                            // are set again after each reload. Both columns exist even when the
                            // query returns no rows, because the fill still creates the table's
                            // schema.
                            this.dgvCust.Columns[0].HeaderText = "Cust. Code";
                            this.dgvCust.Columns[0].Width = 110;
                            this.dgvCust.Columns[1].Width = 220;
                            this.dgvCust.Columns[1].HeaderText = "Cust. Name";
                            // cobCustType is not cleared and keeps its selection.
                            this.txtCustCode.Text = "";
                            this.txtBankName.Text = "";
                            this.txtBIC.Text = "";
                            this.txtCustName.Text = "";
                            this.txtIBAN.Text = "";
                            this.txtManDate.Text = "";
                            cmdText = "select Count(*) from tblCustDD";
                            command = new OleDbCommand(cmdText, connection);
                            reader = command.ExecuteReader();
                            int num = 0;
                            // Count(*) returns one row with one column; num stays 0 if no row is
                            // read.
                            if (reader.Read())
                            {
                                num = (int) reader[0];
                            }
                            reader.Close();
                            this.lblNote.Text = "Note: You are using an unregistered version of this program. You can use this program for free maximum of 10 customers. Currently you have " + num + " customers in the system.";
                            connection.Close();
                            MessageBox.Show("New Customer added");
                        }
                    }
                }
            }
            catch (Exception exception)
            {
                MessageBox.Show(exception.Message);
            }
            finally
            {
                connection.Close();
            }
        }

        /// <summary>
        /// Bulk-registers every tblCustomers row whose code or name contains the filter text and
        /// that has no tblCustDD row yet. Each inserted row uses ACCOUNT_REF as both Cust_Code and
        /// Cust_BankName and sets Cust_Active and Cust_FirstDD to true, leaving the other tblCustDD
        /// columns unset. Afterwards it re-runs frmNewCustomer_Load to rebuild the grid and the
        /// count.
        /// </summary>
        private void btnAddSageCustomers_Click(object sender, EventArgs e)
        {
            // Example: filter text ab becomes %ab%, which matches any code or name containing ab;
            // an empty filter becomes %% and matches every non-null value.
            string filterText = "%" + this.txtFilter.Text + "%";
            string commandText = "SELECT ACCOUNT_REF, NAME FROM tblCustomers WHERE (ACCOUNT_REF like @Filter1 or Name like @Filter2) and  ACCOUNT_REF NOT IN (SELECT Cust_Code  FROM tblCustDD)";
            OleDbConnection connection = new OleDbConnection(GVSEPA.StrCon);
            connection.Open();
            OleDbCommand command = new OleDbCommand(commandText, connection);
            // Two parameters carry the same pattern because OLE DB binds each placeholder position
            // separately.
            command.Parameters.AddWithValue("@Filter1", filterText);
            command.Parameters.AddWithValue("@Filter2", filterText);
            OleDbDataReader reader = command.ExecuteReader();
            if (reader.HasRows)
            {
                commandText = "INSERT INTO tblCustDD(Cust_Code,Cust_Active,Cust_BankName,Cust_FirstDD) VALUES(@Cust_Code,@Cust_Active,@Cust_BankName,@Cust_FirstDD)";
                // The insert command and its parameters are created once and only their values
                // change per row, while the reader stays open on the same connection.
                OleDbCommand command2 = new OleDbCommand(commandText, connection);
                command2.Parameters.Add("@Cust_Code", OleDbType.VarChar, 50);
                command2.Parameters.Add("@Cust_Active", OleDbType.Boolean);
                command2.Parameters.Add("@Cust_BankName", OleDbType.VarChar, 50);
                command2.Parameters.Add("@Cust_FirstDD", OleDbType.Boolean);
                while (reader.Read())
                {
                    // A row whose ACCOUNT_REF reads as empty is written with DBNull for the code
                    // and the bank name.
                    command2.Parameters["@Cust_Code"].Value = (reader["ACCOUNT_REF"].ToString().Length > 0) ? ((object) ((string) reader["ACCOUNT_REF"])) : ((object) DBNull.Value);
                    command2.Parameters["@Cust_Active"].Value = true;
                    command2.Parameters["@Cust_BankName"].Value = (reader["ACCOUNT_REF"].ToString().Length > 0) ? ((object) ((string) reader["ACCOUNT_REF"])) : ((object) DBNull.Value);
                    command2.Parameters["@Cust_FirstDD"].Value = true;
                    command2.ExecuteNonQuery();
                    frmMain.SendStatusMessage("Adding Customer: " + ((string) reader["ACCOUNT_REF"]));
                }
            }
            reader.Close();
            connection.Close();
            // Calling the Load handler directly runs all of its steps again, not only the grid
            // reload.
            this.frmNewCustomer_Load(this, null);
            MessageBox.Show("Customer(s) Added");
            frmMain.SendStatusMessage("Added all missing customers");
        }

        /// <summary>
        /// Copies the selected row into the entry fields. Cells are looked up by the data column
        /// names ACCOUNT_REF and NAME, which the generated columns keep after their header text
        /// changes. The code is also placed in txtBankName, where it can be edited before adding.
        /// </summary>
        private void dgvCust_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            // Nothing happens when no row is selected, for example when the grid is empty.
            if (this.dgvCust.SelectedRows.Count != 0)
            {
                DataGridViewRow row = this.dgvCust.SelectedRows[0];
                this.txtCustCode.Text = row.Cells["ACCOUNT_REF"].Value.ToString();
                this.txtCustName.Text = row.Cells["NAME"].Value.ToString();
                this.txtBankName.Text = row.Cells["ACCOUNT_REF"].Value.ToString();
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Passes Ready to frmMain.SendStatusMessage when the form closes, pairing with the text
        /// sent at load.
        /// </summary>
        private void frmNewCustomer_FormClosing(object sender, FormClosingEventArgs e)
        {
            frmMain.SendStatusMessage("Ready");
        }

        /// <summary>
        /// Runs on form load and again after the bulk add. The SEPA_UserID and the count are read
        /// while the connection is open, and the connection is closed before the stored-setting
        /// check, which needs sUserID.
        /// </summary>
        private void frmNewCustomer_Load(object sender, EventArgs e)
        {
            frmMain.SendStatusMessage("Add New Customers");
            this.btnAddSageCustomers.Visible = false;
            string cmdText = "SELECT ACCOUNT_REF, NAME FROM tblCustomers WHERE ACCOUNT_REF NOT IN (SELECT Cust_Code FROM tblCustDD)";
            OleDbConnection connection = new OleDbConnection(GVSEPA.StrCon);
            connection.Open();
            OleDbCommand command = new OleDbCommand(cmdText, connection);
            using (OleDbDataAdapter adapter = new OleDbDataAdapter(cmdText, connection))
            {
                DataSet dataSet = new DataSet();
                adapter.Fill(dataSet);
                this.dgvCust.DataSource = dataSet.Tables[0];
            }
            this.dgvCust.Columns[0].HeaderText = "Cust. Code";
            this.dgvCust.Columns[0].Width = 110;
            this.dgvCust.Columns[1].Width = 220;
            this.dgvCust.Columns[1].HeaderText = "Cust. Name";
            cmdText = "select * from tblCustType";
            command = new OleDbCommand(cmdText, connection);
            OleDbDataReader reader = command.ExecuteReader();
            while (reader.Read())
            {
                // Each tblCustType row contributes its CustType value as an item object.
                this.cobCustType.Items.Add(reader["CustType"]);
            }
            reader.Close();
            cmdText = "select * from tblSEPA";
            command = new OleDbCommand(cmdText, connection);
            reader = command.ExecuteReader();
            // sUserID stays empty when tblSEPA has no rows, and only the first row is read.
            string sUserID = "";
            if (reader.Read())
            {
                // A null or empty SEPA_UserID becomes "0" because DBNull's ToString is empty; a
                // non-empty value is cast to string.
                sUserID = (reader["SEPA_UserID"].ToString().Length > 0) ? ((string) reader["SEPA_UserID"]) : "0";
            }
            reader.Close();
            cmdText = "select Count(*) from tblCustDD";
            command = new OleDbCommand(cmdText, connection);
            reader = command.ExecuteReader();
            int num = 0;
            if (reader.Read())
            {
                num = (int) reader[0];
            }
            reader.Close();
            connection.Close();
            this.lblNote.Text = "Note: You are using an unregistered version of this program. You can use this program for free maximum of 10 customers. Currently you have " + num + " customers in the system.";
            // GetSetting returns the default "0" when the setting is missing. The first decrypted
            // setting must equal GVSEPA.GetRealSerial() before the second setting is read.
            string encKey = Interaction.GetSetting("EMS", "SEPA", "7431", "0");
            string s = GVSEPA.Decrypt(encKey);
            string realSerial = GVSEPA.GetRealSerial();
            if (s == realSerial)
            {
                encKey = Interaction.GetSetting("EMS", "SEPA", "7432", "0");
                string strB = GVSEPA.Decrypt(encKey);
                // The second decrypted setting must equal what GVSEPA.GenerateLicence returns for
                // the serial and sUserID. Only when both comparisons hold is the note hidden;
                // otherwise it stays visible with the count.
                if (GVSEPA.GenerateLicence(realSerial, sUserID) == strB)
                {
                    this.lblNote.Visible = false;
                }
            }
        }

        /// <summary>
        /// Creates every control, sets fonts, positions and tab order, and wires the handlers for
        /// the grid double-click, both buttons, filter text changes, form closing and form load.
        /// BeginInit on the grid and SuspendLayout on the form hold back layout until all
        /// properties are set.
        /// </summary>
        private void InitializeComponent()
        {
            DataGridViewCellStyle style = new DataGridViewCellStyle();
            DataGridViewCellStyle style2 = new DataGridViewCellStyle();
            DataGridViewCellStyle style3 = new DataGridViewCellStyle();
            this.dgvCust = new DataGridView();
            this.label1 = new Label();
            this.btnAddSageCustomers = new Button();
            this.txtCustCode = new TextBox();
            this.label8 = new Label();
            this.txtBIC = new TextBox();
            this.label6 = new Label();
            this.txtIBAN = new TextBox();
            this.label5 = new Label();
            this.txtBankName = new TextBox();
            this.label4 = new Label();
            this.label2 = new Label();
            this.txtCustName = new TextBox();
            this.label3 = new Label();
            this.btnAddNew = new Button();
            this.txtFilter = new TextBox();
            this.lblFilter = new Label();
            this.txtManDate = new DateTimePicker();
            this.cobCustType = new ComboBox();
            this.label11 = new Label();
            this.lblNote = new Label();
            ((ISupportInitialize) this.dgvCust).BeginInit();
            base.SuspendLayout();
            this.dgvCust.AllowUserToAddRows = false;
            this.dgvCust.AllowUserToDeleteRows = false;
            this.dgvCust.AllowUserToResizeRows = false;
            style.BackColor = Color.FromArgb(0xe0, 0xe0, 0xe0);
            this.dgvCust.AlternatingRowsDefaultCellStyle = style;
            style2.Alignment = DataGridViewContentAlignment.MiddleLeft;
            style2.BackColor = SystemColors.Control;
            style2.Font = new Font("Tahoma", 9.75f, FontStyle.Regular, GraphicsUnit.Point, 0);
            style2.ForeColor = SystemColors.WindowText;
            style2.SelectionBackColor = SystemColors.Highlight;
            style2.SelectionForeColor = SystemColors.HighlightText;
            style2.WrapMode = DataGridViewTriState.True;
            this.dgvCust.ColumnHeadersDefaultCellStyle = style2;
            this.dgvCust.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvCust.Location = new Point(12, 0x21);
            this.dgvCust.Name = "dgvCust";
            this.dgvCust.ReadOnly = true;
            this.dgvCust.RowHeadersVisible = false;
            style3.Font = new Font("Tahoma", 9.75f, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.dgvCust.RowsDefaultCellStyle = style3;
            this.dgvCust.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            this.dgvCust.Size = new Size(350, 0x10d);
            this.dgvCust.TabIndex = 0x10;
            this.dgvCust.CellDoubleClick += new DataGridViewCellEventHandler(this.dgvCust_CellDoubleClick);
            this.label1.AutoSize = true;
            this.label1.Font = new Font("Tahoma", 9f, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.label1.Location = new Point(9, 12);
            this.label1.Name = "label1";
            this.label1.Size = new Size(0xd6, 14);
            this.label1.TabIndex = 0x11;
            this.label1.Text = "List of missing customers after refresh";
            this.btnAddSageCustomers.Font = new Font("Tahoma", 9.75f, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.btnAddSageCustomers.Location = new Point(9, 0x151);
            this.btnAddSageCustomers.Name = "btnAddSageCustomers";
            this.btnAddSageCustomers.Size = new Size(0x161, 0x21);
            this.btnAddSageCustomers.TabIndex = 0x12;
            this.btnAddSageCustomers.Text = "Add all customers from above list";
            this.btnAddSageCustomers.UseVisualStyleBackColor = true;
            this.btnAddSageCustomers.Click += new EventHandler(this.btnAddSageCustomers_Click);
            this.txtCustCode.BorderStyle = BorderStyle.FixedSingle;
            this.txtCustCode.Font = new Font("Tahoma", 9.75f, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.txtCustCode.Location = new Point(0x1f2, 0x20);
            this.txtCustCode.Name = "txtCustCode";
            this.txtCustCode.Size = new Size(0x67, 0x17);
            this.txtCustCode.TabIndex = 0x26;
            this.label8.AutoSize = true;
            this.label8.Font = new Font("Tahoma", 9.75f, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.label8.Location = new Point(0x183, 0xb3);
            this.label8.Name = "label8";
            this.label8.Size = new Size(0x5c, 0x10);
            this.label8.TabIndex = 0x24;
            this.label8.Text = "Mandate Date:";
            this.txtBIC.BorderStyle = BorderStyle.FixedSingle;
            this.txtBIC.Font = new Font("Tahoma", 9.75f, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.txtBIC.Location = new Point(0x1f2, 0x94);
            this.txtBIC.Name = "txtBIC";
            this.txtBIC.Size = new Size(0xd3, 0x17);
            this.txtBIC.TabIndex = 0x23;
            this.label6.AutoSize = true;
            this.label6.Font = new Font("Tahoma", 9.75f, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.label6.Location = new Point(0x183, 0x96);
            this.label6.Name = "label6";
            this.label6.Size = new Size(0x20, 0x10);
            this.label6.TabIndex = 0x22;
            this.label6.Text = "BIC:";
            this.txtIBAN.BorderStyle = BorderStyle.FixedSingle;
            this.txtIBAN.Font = new Font("Tahoma", 9.75f, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.txtIBAN.Location = new Point(0x1f2, 0x77);
            this.txtIBAN.Name = "txtIBAN";
            this.txtIBAN.Size = new Size(0xd3, 0x17);
            this.txtIBAN.TabIndex = 0x21;
            this.label5.AutoSize = true;
            this.label5.Font = new Font("Tahoma", 9.75f, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.label5.Location = new Point(0x183, 0x79);
            this.label5.Name = "label5";
            this.label5.Size = new Size(0x28, 0x10);
            this.label5.TabIndex = 0x20;
            this.label5.Text = "IBAN:";
            this.txtBankName.BorderStyle = BorderStyle.FixedSingle;
            this.txtBankName.Font = new Font("Tahoma", 9.75f, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.txtBankName.Location = new Point(0x1f2, 90);
            this.txtBankName.Name = "txtBankName";
            this.txtBankName.Size = new Size(0xd3, 0x17);
            this.txtBankName.TabIndex = 0x1f;
            this.label4.AutoSize = true;
            this.label4.Font = new Font("Tahoma", 9.75f, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.label4.Location = new Point(0x183, 0x5c);
            this.label4.Name = "label4";
            this.label4.Size = new Size(0x68, 0x10);
            this.label4.TabIndex = 30;
            this.label4.Text = "Sepa Cust Code:";
            this.label2.AutoSize = true;
            this.label2.Font = new Font("Tahoma", 9.75f, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.label2.Location = new Point(0x183, 0x22);
            this.label2.Name = "label2";
            this.label2.Size = new Size(0x65, 0x10);
            this.label2.TabIndex = 0x1d;
            this.label2.Text = "Customer Code:";
            this.txtCustName.BorderStyle = BorderStyle.FixedSingle;
            this.txtCustName.Font = new Font("Tahoma", 9.75f, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.txtCustName.Location = new Point(0x1f2, 0x3d);
            this.txtCustName.Name = "txtCustName";
            this.txtCustName.Size = new Size(0x128, 0x17);
            this.txtCustName.TabIndex = 0x27;
            this.label3.AutoSize = true;
            this.label3.Font = new Font("Tahoma", 9.75f, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.label3.Location = new Point(0x183, 0x3f);
            this.label3.Name = "label3";
            this.label3.Size = new Size(0x69, 0x10);
            this.label3.TabIndex = 40;
            this.label3.Text = "Customer Name:";
            this.btnAddNew.Font = new Font("Tahoma", 9.75f, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.btnAddNew.Location = new Point(0x1f2, 0xfc);
            this.btnAddNew.Name = "btnAddNew";
            this.btnAddNew.Size = new Size(0x70, 0x21);
            this.btnAddNew.TabIndex = 0x29;
            this.btnAddNew.Text = "Add New";
            this.btnAddNew.UseVisualStyleBackColor = true;
            this.btnAddNew.Click += new EventHandler(this.btnAddNew_Click);
            this.txtFilter.BorderStyle = BorderStyle.FixedSingle;
            this.txtFilter.Font = new Font("Tahoma", 9.75f, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.txtFilter.Location = new Point(0x3b, 0x134);
            this.txtFilter.Name = "txtFilter";
            this.txtFilter.Size = new Size(0x12f, 0x17);
            this.txtFilter.TabIndex = 0x2b;
            this.txtFilter.TextChanged += new EventHandler(this.txtFilter_TextChanged);
            this.lblFilter.AutoSize = true;
            this.lblFilter.Font = new Font("Tahoma", 9.75f, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.lblFilter.Location = new Point(11, 310);
            this.lblFilter.Name = "lblFilter";
            this.lblFilter.Size = new Size(0x2a, 0x10);
            this.lblFilter.TabIndex = 0x2a;
            this.lblFilter.Text = "Filter:";
            this.txtManDate.Font = new Font("Tahoma", 10f, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.txtManDate.Format = DateTimePickerFormat.Short;
            this.txtManDate.Location = new Point(0x1f2, 0xb1);
            this.txtManDate.Name = "txtManDate";
            this.txtManDate.Size = new Size(0x66, 0x18);
            this.txtManDate.TabIndex = 0x2c;
            this.cobCustType.Font = new Font("Tahoma", 9.75f, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.cobCustType.FormattingEnabled = true;
            this.cobCustType.Location = new Point(0x1f2, 0xcf);
            this.cobCustType.Name = "cobCustType";
            this.cobCustType.Size = new Size(0xbd, 0x18);
            this.cobCustType.TabIndex = 0x2e;
            this.label11.AutoSize = true;
            this.label11.Font = new Font("Tahoma", 9.75f, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.label11.Location = new Point(0x183, 210);
            this.label11.Name = "label11";
            this.label11.Size = new Size(100, 0x10);
            this.label11.TabIndex = 0x2d;
            this.label11.Text = "Customer Type:";
            this.lblNote.Font = new Font("Tahoma", 9f, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.lblNote.ForeColor = Color.Red;
            this.lblNote.Location = new Point(0x183, 0x12a);
            this.lblNote.Name = "lblNote";
            this.lblNote.Size = new Size(0x192, 0x48);
            this.lblNote.TabIndex = 0x2f;
            base.AutoScaleDimensions = new SizeF(6f, 13f);
            base.AutoScaleMode = AutoScaleMode.Font;
            base.ClientSize = new Size(0x321, 0x17e);
            base.Controls.Add(this.lblNote);
            base.Controls.Add(this.cobCustType);
            base.Controls.Add(this.label11);
            base.Controls.Add(this.txtManDate);
            base.Controls.Add(this.txtFilter);
            base.Controls.Add(this.lblFilter);
            base.Controls.Add(this.btnAddNew);
            base.Controls.Add(this.label3);
            base.Controls.Add(this.txtCustName);
            base.Controls.Add(this.txtCustCode);
            base.Controls.Add(this.label8);
            base.Controls.Add(this.txtBIC);
            base.Controls.Add(this.label6);
            base.Controls.Add(this.txtIBAN);
            base.Controls.Add(this.label5);
            base.Controls.Add(this.txtBankName);
            base.Controls.Add(this.label4);
            base.Controls.Add(this.label2);
            base.Controls.Add(this.btnAddSageCustomers);
            base.Controls.Add(this.label1);
            base.Controls.Add(this.dgvCust);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            base.Name = "frmNewCustomer";
            this.Text = "Add New Customer";
            base.FormClosing += new FormClosingEventHandler(this.frmNewCustomer_FormClosing);
            base.Load += new EventHandler(this.frmNewCustomer_Load);
            ((ISupportInitialize) this.dgvCust).EndInit();
            base.ResumeLayout(false);
            base.PerformLayout();
        }

        /// <summary>
        /// Filters the bound table's DefaultView in memory without a database query.
        /// </summary>
        private void txtFilter_TextChanged(object sender, EventArgs e)
        {
            try
            {
                // Doubling single quotes keeps the text inside the quoted literal of the filter
                // expression; for example ab'c becomes ab''c and the filter reads ACCOUNT_REF like
                // '%ab''c%' or NAME like '%ab''c%'. Other characters the filter syntax rejects
                // raise an exception, which the catch shows. The filter lives on the current
                // table's view, so each reload that binds a new table shows all rows until the
                // text changes again.
                string filterText = this.txtFilter.Text.Replace("'", "''");
                (this.dgvCust.DataSource as DataTable).DefaultView.RowFilter = string.Format("ACCOUNT_REF like '%{0}%' or NAME like '%{1}%'", filterText, filterText);
            }
            catch (Exception exception)
            {
                MessageBox.Show(exception.Message);
            }
        }
    }
}
