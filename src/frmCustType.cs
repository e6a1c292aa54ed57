/*
 * Lets the user edit the rows of tblCustType in a grid and write them back to the database. The
 * constructor fills one DataTable from the table and binds the grid to it. The Load handler then
 * adds a Delete button column, hides the first column and sets the headers. A Delete click marks
 * the bound row deleted. Save builds insert, update and delete commands from the same SELECT and
 * pushes every pending change in that shared DataTable to the database.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using System.Data.OleDb;
using System.Data;


namespace SEPA_DD
{
    public partial class frmCustType : Form
    {
        /// <summary>
        /// Holds the loaded rows and all unsaved edits, additions and deletions until Save runs; it
        /// is the grid's data source.
        /// </summary>
        private DataTable detailTable = null;
        public frmCustType()
        {
            InitializeComponent();
            // GVSEPA.StrCon must already hold a working connection string when this form is
            // constructed.
            OleDbConnection cn = new OleDbConnection(GVSEPA.StrCon);
            cn.Open();
            try
            {
                detailTable = new DataTable();
                string sSQL = string.Format("SELECT * from tblCustType");
                OleDbDataAdapter adapter = new OleDbDataAdapter(sSQL, cn);
                if (adapter != null) adapter.Fill(detailTable);
                dgvCustType.DataSource = detailTable;
                cn.Close();
            }
            finally
            {
                cn.Close();
            }
        }

        private void frmCustType_Load(object sender, EventArgs e)
        {
            DataGridViewButtonColumn dtbc = new DataGridViewButtonColumn();
            dtbc.Name = "btnDelete";
            dtbc.Text = "Delete";
            dtbc.HeaderText = "Delete";

            dtbc.UseColumnTextForButtonValue = true;
            dgvCustType.Columns.Add(dtbc);

            // Column 0 is treated as the hidden id and column 1 as the type name, so the button
            // column added above sits at index 2 only when tblCustType has two columns; the click
            // handler relies on the same index 2.
            dgvCustType.Columns[0].Visible = false;
            dgvCustType.Columns[0].HeaderText = "TID";
            dgvCustType.Columns[1].HeaderText = "Customer Type";
            dgvCustType.Columns[1].Width = 200;
            dgvCustType.Columns[2].HeaderText = "Delete";
            dgvCustType.Columns[2].Width = 50;
        }

        private void dgvCustType_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
            try
            {
                //delete 
                if (e.ColumnIndex == 2 && e.RowIndex >= 0)
                {
                    // The row is deleted from the bound table, so that Save deletes it: on Mono,
                    // Rows.RemoveAt takes the row off the grid only, and a current cell left on
                    // the new row's Delete column breaks the next click.
                    dgvCustType.CurrentCell = null;
                    ((DataRowView)dgvCustType.Rows[e.RowIndex].DataBoundItem).Row.Delete();
                    
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        private void cmdSave_Click(object sender, EventArgs e)
        {
            OleDbConnection cn = new OleDbConnection(GVSEPA.StrCon);
            try
            {
                cn.Open();

                // The command builder derives the INSERT, UPDATE and DELETE commands from this
                // SELECT, which needs a primary key on tblCustType; Update then applies each row
                // by its RowState, so rows marked by Delete() are removed from the table.
                OleDbDataAdapter oOleDbDataAdapter = new OleDbDataAdapter();
                oOleDbDataAdapter.SelectCommand = new OleDbCommand("SELECT * from tblCustType", cn);
                OleDbCommandBuilder oOleDbCommandBuilder = new OleDbCommandBuilder(oOleDbDataAdapter);

                // A successful Update accepts the changed rows, so pressing Save again does not
                // send them a second time.
                oOleDbDataAdapter.Update(detailTable);
                cn.Close();
                MessageBox.Show("Customer types updated successfully");
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
            finally
            {
                cn.Close();
            }
        }
    }
}
