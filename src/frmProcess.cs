/*
 * Runs a direct-debit run against an OLE DB database. On load it fills the customer-type list and
 * shows the stored run number from tblSEPA. Preview fills a local report with each customer's
 * outstanding balance, and Process writes the run. Preview and Process use the same filter, built
 * from the combo text and the picker date, and the same join of tblCustDD and tblSalTrans limited
 * to active customers. Process inserts one tblTrans row per customer with a positive balance and
 * one tblSEPATrans row per open transaction, stamping both with the number shown in lblRun. Only
 * then does it advance the stored run number and clear the first-debit flag.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using System.Data.OleDb;

namespace SEPA_DD
{
	public partial class frmProcess : Form
	{
		public frmProcess()
		{
			InitializeComponent();
		}

		private void frmProcess_Load(object sender, EventArgs e)
		{
			// "All" is added before the database types so it is always the first entry; GetData
			// and cmdProcess_Click turn it into the bare "%" pattern, which matches every type.
			cobCustType.Items.Add("All");

			OleDbConnection con = new OleDbConnection(GVSEPA.StrCon);
			con.Open(); 
			string query = "select * from tblCustType";
			OleDbCommand cmd = new OleDbCommand(query, con);
			OleDbDataReader dr = cmd.ExecuteReader();
			while (dr.Read())
			{
				cobCustType.Items.Add(dr["CustType"]);
			}
			dr.Close();

			query = "select * from tblSEPA";
			cmd = new OleDbCommand(query, con);
			dr = cmd.ExecuteReader();
			// Only the first tblSEPA row is read; if the table is empty lblRun keeps its designer
			// text, which int.TryParse in cmdProcess_Click turns into run number 0.
			if (dr.Read())
			{ 
				lblRun.Text = dr["SEPA_RunNo"].ToString();
			}
			dr.Close();
			con.Close();

			reportViewer1.RefreshReport();
			reportViewer1.RefreshReport();
		}

		private void cmdPreview_Click(object sender, EventArgs e)
		{
			string query = "SELECT tblSalTrans.T_CCode, tblCustomers.NAME, Sum(tblSalTrans.T_Amount) AS SumOfT_Amount, Sum(tblSalTrans.T_AmountPaid) AS SumOfT_AmountPaid, " +
           "                 Sum(tblSalTrans.T_Balance) AS Balance FROM (tblCustDD INNER JOIN tblSalTrans ON tblCustDD.Cust_Code = tblSalTrans.T_CCode) " +
           "                 INNER JOIN tblCustomers ON tblCustDD.Cust_Code = tblCustomers.ACCOUNT_REF WHERE (((tblCustDD.Cust_Type) Like @Cust_Type) AND ((tblSalTrans.T_Date)<=@T_Date)" +
           "                 AND ((tblCustDD.Cust_Active)=Yes)) GROUP BY tblSalTrans.T_CCode, tblCustomers.NAME HAVING (((Sum(tblSalTrans.T_Balance))>0)) ORDER BY tblSalTrans.T_CCode";

			string query2 = "Select * from tblSEPA";

			string company = "";

			OleDbConnection con = new OleDbConnection(GVSEPA.StrCon);
			con.Open();
			OleDbCommand cmd = new OleDbCommand(query2, con);
			OleDbDataReader dr = cmd.ExecuteReader();
			if (dr.Read())
			{
				// A null SEPA_Name becomes an empty string, so the rptCompany parameter always
				// receives a string.
				company = dr["SEPA_Name"] is DBNull ? "" : (string)dr["SEPA_Name"];
			}
			dr.Close();
			con.Close();

			string Processdate = Convert.ToDateTime(dtpProcessDate.Text).ToString("dd/MM/yyyy");
			string customerType;
			if (cobCustType.Text != "All")
			{
				customerType = "%" + cobCustType.Text + "%";
			}

			// This query replaces the one assigned above. Its aliases CustCode, Name, Amount,
			// Paid, Balance and Cust_FirstDD are the column names that land in DataTable1, and
			// HAVING keeps only customers whose summed balance is above zero.
			query = "SELECT tblSalTrans.T_CCode as CustCode, tblCustomers.Name, Sum(tblSalTrans.T_Amount) AS Amount, Sum(tblSalTrans.T_AmountPaid) AS Paid, Sum(tblSalTrans.T_Balance) AS Balance,tblCustDD.Cust_FirstDD " +
				"                 FROM (tblCustDD INNER JOIN tblSalTrans ON tblCustDD.Cust_Code = tblSalTrans.T_CCode) INNER JOIN tblCustomers ON tblCustDD.Cust_Code = tblCustomers.ACCOUNT_REF WHERE (((tblCustDD.Cust_Type) Like @Cust_Type) AND ((tblSalTrans.T_Date)<= @T_Date) AND ((tblCustDD.Cust_Active)=Yes)) GROUP BY tblSalTrans.T_CCode, tblCustomers.NAME, tblCustDD.Cust_FirstDD HAVING (((Sum(tblSalTrans.T_Balance))>0)) ORDER BY tblSalTrans.T_CCode";

			reportViewer1.ProcessingMode = Microsoft.Reporting.WinForms.ProcessingMode.Local;
			// The report file lies beside the program, whatever the current working directory.
			reportViewer1.LocalReport.ReportPath = System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "RunPreview.rdlc");

			var data = GetData(query);
			Microsoft.Reporting.WinForms.ReportDataSource reportDataSource =
				new Microsoft.Reporting.WinForms.ReportDataSource("RunPreview", data.Tables[0]);
			


			// rptCompany and rptRunDetails are set by name, so the report must declare parameters
			// with exactly these names.
			Microsoft.Reporting.WinForms.ReportParameter para = new Microsoft.Reporting.WinForms.ReportParameter();
			para = new Microsoft.Reporting.WinForms.ReportParameter("rptCompany", company);
			reportViewer1.LocalReport.SetParameters(new Microsoft.Reporting.WinForms.ReportParameter[] { para });

			para = new Microsoft.Reporting.WinForms.ReportParameter("rptRunDetails", "Details of SEPA Run Number: " + lblRun.Text);
			reportViewer1.LocalReport.SetParameters(new Microsoft.Reporting.WinForms.ReportParameter[] { para });

			// Clearing first drops the binding source added in the designer, so only the freshly
			// filled table feeds the "RunPreview" dataset.
			reportViewer1.LocalReport.DataSources.Clear();
			reportViewer1.LocalReport.DataSources.Add(reportDataSource);
			reportViewer1.RefreshReport();

		}

		private RunPreview GetData(string query)
		{

			string constr = GVSEPA.StrCon;
			OleDbCommand cmd = new OleDbCommand(query);

			// OLE DB binds parameters by position, not by name, so they are added in the order the
			// placeholders appear in the SQL: the type pattern first, then the date.
			cmd.Parameters.Add("@Cust_Type", OleDbType.VarChar, 50);
			cmd.Parameters.Add("@T_Date", OleDbType.Date, 50);

			// For example, "Retail" becomes "%Retail%", which matches any Cust_Type containing
			// that text, while "All" gives "%", which matches every type.
			cmd.Parameters["@Cust_Type"].Value = (cobCustType.Text != "All" ? "%" + cobCustType.Text + "%" : "%");
			cmd.Parameters["@T_Date"].Value = Convert.ToDateTime(dtpProcessDate.Text).ToString("dd/MM/yyyy");


			using (OleDbConnection con = new OleDbConnection(constr))
			{
				using (OleDbDataAdapter sda = new OleDbDataAdapter())
				{
					cmd.Connection = con;
					sda.SelectCommand = cmd;
					using (RunPreview dsCustomers = new RunPreview())
					{
						sda.Fill(dsCustomers, "DataTable1");
						return dsCustomers;
					}
				}
			}
		}

		private void cmdProcess_Click(object sender, EventArgs e)
		{
			string query = "SELECT tblSalTrans.T_CCode, tblCustDD.Cust_BIC, tblCustDD.Cust_IBAN, tblCustDD.Cust_BankName, tblCustDD.Cust_FirstDD, Sum(tblSalTrans.T_Balance) AS Balance" +
							"                FROM (tblCustDD INNER JOIN tblSalTrans ON tblCustDD.Cust_Code = tblSalTrans.T_CCode) INNER JOIN tblCustomers ON tblCustDD.Cust_Code = tblCustomers.ACCOUNT_REF" +
							"                WHERE (((tblCustDD.Cust_Type) Like @Cust_Type) AND ((tblSalTrans.T_Date)<=@T_Date) AND ((tblCustDD.Cust_Active)=Yes))" +
							"                GROUP BY tblSalTrans.T_CCode, tblCustDD.Cust_BIC, tblCustDD.Cust_IBAN, tblCustDD.Cust_BankName, tblCustDD.Cust_FirstDD" +
							"                HAVING (((Sum(tblSalTrans.T_Balance))>0)) ORDER BY tblSalTrans.T_CCode";


			OleDbConnection con = new OleDbConnection(GVSEPA.StrCon);
			con.Open();
			try
			{
				OleDbCommand cmd = new OleDbCommand(query,con);
				cmd.Parameters.Add("@Cust_Type", OleDbType.VarChar, 50);
				cmd.Parameters.Add("@T_Date", OleDbType.Date, 50);

				cmd.Parameters["@Cust_Type"].Value = (cobCustType.Text != "All" ? "%" + cobCustType.Text + "%" : "%");
				cmd.Parameters["@T_Date"].Value = Convert.ToDateTime(dtpProcessDate.Text).ToString("dd/MM/yyyy");

				OleDbDataReader dr = cmd.ExecuteReader();

				int runNum;
				// If the label text does not parse, runNum stays at 0, and that 0 is written into
				// both tblTrans and tblSEPATrans.
				int.TryParse(lblRun.Text, out runNum);

				if (dr.HasRows)
				{
					// The placeholders in the VALUES list appear in the same order as the Add
					// calls below, which is how OLE DB pairs them with their values.
					query = "Insert into tblTrans (D_CCode, D_TDate, D_Value, D_BankName, D_BIC, D_IBAN, D_SEPARunNumber, D_TransCode) Values (@D_CCode, @D_TDate, @D_Value, @D_BankName, @D_BIC, @D_IBAN, @D_SEPARunNumber, @D_TransCode)";

					cmd = new OleDbCommand(query, con);
					cmd.Parameters.Add("@D_CCode", OleDbType.VarChar, 50);
					cmd.Parameters.Add("@D_TDate", OleDbType.Date);
					cmd.Parameters.Add("@D_Value", OleDbType.Double);
					cmd.Parameters.Add("@D_BankName", OleDbType.VarChar, 50);
					cmd.Parameters.Add("@D_BIC", OleDbType.VarChar, 50);
					cmd.Parameters.Add("@D_IBAN", OleDbType.VarChar, 50);
					cmd.Parameters.Add("@D_SEPARunNumber", OleDbType.Integer);
					cmd.Parameters.Add("@D_TransCode", OleDbType.VarChar, 50);

					while (dr.Read())
					{
						double bal = 0;

						frmMain.SendStatusMessage("Porcessing Customer: " + (string)dr["T_CCode"]);
						// Balance goes through ToString and TryParse, so a value that cannot be
						// parsed gives 0 instead of throwing. The stored value is rounded to two
						// places; for example, 10.456 becomes 10.46.
						double.TryParse(dr["Balance"].ToString(), out bal);

						cmd.Parameters["@D_CCode"].Value = (string)dr["T_CCode"];
						cmd.Parameters["@D_TDate"].Value = dtpProcessDate.Text;
						cmd.Parameters["@D_Value"].Value = Math.Round(bal,2);
						cmd.Parameters["@D_BankName"].Value = (dr["Cust_BankName"].ToString().Length > 0 ? dr["Cust_BankName"].ToString() : (object)DBNull.Value);
						cmd.Parameters["@D_BIC"].Value = (dr["Cust_BIC"].ToString().Length > 0 ? dr["Cust_BIC"].ToString() : (object)DBNull.Value);
						cmd.Parameters["@D_IBAN"].Value = (dr["Cust_IBAN"].ToString().Length > 0 ? dr["Cust_IBAN"].ToString() : (object)DBNull.Value);
						cmd.Parameters["@D_SEPARunNumber"].Value = runNum;
						// A customer flagged for a first debit gets transaction code "01", all
						// others get "17"; the flag column is cast directly to bool.
						cmd.Parameters["@D_TransCode"].Value = ((bool)dr["Cust_FirstDD"] ? "01" : "17");

						cmd.ExecuteNonQuery();
					}
				}
				dr.Close();

				// Grouping on T_BID together with the other columns yields one row per sales
				// transaction, with Balance computed as T_Amount less T_AmountPaid. HAVING keeps
				// transactions dated on or before the process date with a non-zero balance; there
				// is no per-customer positive-total test here, unlike the query above.
				query = "SELECT tblSalTrans.T_BID, tblSalTrans.T_CCode, tblSalTrans.T_Date, tblSalTrans.T_InvRef, tblSalTrans.T_Type, tblSalTrans.T_Desc, tblSalTrans.T_Amount, " +
						"                        Sum([T_Amount]-[T_AmountPaid]) AS Balance FROM tblCustDD INNER JOIN tblSalTrans ON tblCustDD.Cust_Code = tblSalTrans.T_CCode" +
						"                        WHERE (((tblCustDD.Cust_Type) Like @Cust_Type) AND ((tblCustDD.Cust_Active)=Yes)) GROUP BY tblSalTrans.T_BID, tblSalTrans.T_CCode, tblSalTrans.T_Date, " +
						"                        tblSalTrans.T_InvRef, tblSalTrans.T_Type, tblSalTrans.T_Desc, tblSalTrans.T_Amount HAVING (((tblSalTrans.T_Date)<=@T_Date) AND " +
						"                        ((Sum(tblSalTrans.T_Balance))<>0)) ORDER BY tblSalTrans.T_CCode";

				cmd = new OleDbCommand(query, con);
				cmd.Parameters.Add("@Cust_Type", OleDbType.VarChar, 50);
				cmd.Parameters.Add("@T_Date", OleDbType.Date, 50);

				cmd.Parameters["@Cust_Type"].Value = (cobCustType.Text != "All" ? "%" + cobCustType.Text + "%" : "%");
				cmd.Parameters["@T_Date"].Value = dtpProcessDate.Text;

				dr = cmd.ExecuteReader();
				if (dr.HasRows)
				{
					query = "Insert into tblSEPATrans (S_CCode, S_BIB, S_TDate, S_Ref, S_Type, S_Details, S_Value, S_IBalance, S_RunNumber) Values (@S_CCode, @S_BIB, @S_TDate, @S_Ref, @S_Type, @S_Details, @S_Value, @S_IBalance, @S_RunNumber)";

					cmd = new OleDbCommand(query, con);
					cmd.Parameters.Add("@S_CCode", OleDbType.VarChar, 50);
					cmd.Parameters.Add("@S_BIB", OleDbType.Integer);
					cmd.Parameters.Add("@S_TDate", OleDbType.Date);
					cmd.Parameters.Add("@S_Ref", OleDbType.VarChar, 50);
					cmd.Parameters.Add("@S_Type", OleDbType.VarChar, 50);
					cmd.Parameters.Add("@S_Details", OleDbType.VarChar, 100);
					cmd.Parameters.Add("@S_Value", OleDbType.Double);
					cmd.Parameters.Add("@S_IBalance", OleDbType.Double);
					cmd.Parameters.Add("@S_RunNumber", OleDbType.Integer);

					while (dr.Read())
					{
						double bal = 0;
					
						frmMain.SendStatusMessage("Porcessing transaction: " + (string)dr["T_CCode"]);
						double.TryParse(dr["Balance"].ToString(), out bal);

						// Each column whose text is empty is sent as DBNull, so null source values
						// are stored as nulls and the casts only run on columns that have content.
						cmd.Parameters["@S_CCode"].Value = (dr["T_CCode"].ToString().Length > 0 ? dr["T_CCode"].ToString() : (object)DBNull.Value);
						cmd.Parameters["@S_BIB"].Value = (dr["T_BID"].ToString().Length > 0 ? (int)dr["T_BID"] : (object)DBNull.Value); 
						cmd.Parameters["@S_TDate"].Value = (dr["T_Date"].ToString().Length > 0 ? (DateTime)dr["T_Date"] : (object)DBNull.Value);
						cmd.Parameters["@S_Ref"].Value = (dr["T_InvRef"].ToString().Length > 0 ? (string)dr["T_InvRef"] : (object)DBNull.Value);
						cmd.Parameters["@S_Type"].Value = (dr["T_Type"].ToString().Length > 0 ? dr["T_Type"].ToString() : (object)DBNull.Value);
						cmd.Parameters["@S_Details"].Value = (dr["T_Desc"].ToString().Length > 0 ? dr["T_Desc"].ToString() : (object)DBNull.Value);
						cmd.Parameters["@S_Value"].Value = (dr["T_Amount"].ToString().Length > 0 ? (double)dr["T_Amount"] : (object)DBNull.Value);
						cmd.Parameters["@S_IBalance"].Value = Math.Round(bal,2);
						cmd.Parameters["@S_RunNumber"].Value = runNum ;



						cmd.ExecuteNonQuery();

					}
				}
				dr.Close();

				MessageBox.Show("Process Finished Successfully"+Environment.NewLine+Environment.NewLine+"SEPA Run Number :"+ runNum+Environment.NewLine+"Note this number, you will need it to create SEPA file");

				frmMain.SendStatusMessage("Processing finished");


				// The stored run number advances only after both insert loops finish, so an
				// exception in either loop leaves it unchanged.
				query = "Update tblSEPA set SEPA_RunNo = SEPA_RunNo + 1";
				cmd = new OleDbCommand(query, con);
				cmd.ExecuteNonQuery();

				// This must run after the tblTrans inserts. It clears Cust_FirstDD for every
				// customer that got a row under this run number, so that customer's next run uses
				// code "17".
				query = "UPDATE tblCustDD INNER JOIN tblTrans ON tblCustDD.Cust_Code = tblTrans.D_CCode SET tblCustDD.Cust_FirstDD = 0 WHERE tblTrans.D_SEPARunNumber ="+runNum;
				cmd = new OleDbCommand(query, con);
				cmd.ExecuteNonQuery();

				con.Close();
			}
			finally
			{
				con.Close();
			}

			// Re-reads tblSEPA so lblRun shows the advanced run number before the form closes.
			frmProcess_Load(this,null);
			this.Close();
		}

      private void cobCustType_SelectedIndexChanged(object sender, EventArgs e)
      {
         // Changing the customer type unbinds the grid, so rows fetched under a previous filter
         // are no longer shown.
         dgvProcessView.DataSource = null;
         dgvProcessView.Refresh();
      }



	}
}
