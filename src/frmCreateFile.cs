/*
 * Builds ISO 20022 pain.008.001.02 direct-debit XML files for one chosen run of transactions held
 * in an OLE DB database. On load the form lists the run numbers that still have unprocessed
 * transactions and sets default collection dates. Clicking Create first checks the run's customers
 * for missing or short bank data. It then sets the two output paths in the RecFile and FirstFile
 * fields, deletes any files already at those paths, and calls CreateFirst then CreateRecur. Each
 * builder pairs a header query (creditor settings plus the run's total and count for one
 * transaction code) with a detail query (one row per transaction), writes the document with
 * Chilkat.Xml, then reloads it with System.Xml to set the control sums and the declared encoding.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Data.OleDb;
using System.IO;
using System.Xml;
using Chilkat;

namespace SEPA_DD
{
    public partial class frmCreateFile : Form
    {
        /// <summary>
        /// Output path of the recurring file. It holds "" until btnCreate_Click sets it, and
        /// CreateRecur saves to whatever it holds, so that click must come before CreateRecur runs.
        /// </summary>
        string RecFile = "";
        /// <summary>
        /// Output path of the first-collection file. It is set in btnCreate_Click alongside RecFile
        /// and read only by CreateFirst.
        /// </summary>
        string FirstFile = "";

        public frmCreateFile()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Fills the run combo box and sets the default collection dates. A database error shows an
        /// "Oledb Error" box, and the date lines after the query are then skipped. Any other
        /// exception shows a "General Error" box.
        /// </summary>
        private void frmCreateFile_Load(object sender, EventArgs e)
        {
            try
            {
                string SqlFields;

                // GROUP BY gives each run number once, even if the run has many unprocessed
                // transactions. DESC puts the highest run first, so prefix matching in
                // cobRun_KeyPress lands on the newest matching run.
                SqlFields = "Select D_SEPARunNumber from tblTrans WHERE D_Processed=0 GROUP BY D_SEPARunNumber ORDER BY D_SEPARunNumber DESC";
                OleDbConnection IXVARIXCon = new OleDbConnection(GVSEPA.StrCon);
                IXVARIXCon.Open();

                OleDbCommand IXVARIXCom = new OleDbCommand(SqlFields, IXVARIXCon);
                OleDbDataReader Dbrdr = IXVARIXCom.ExecuteReader();
                if (Dbrdr.HasRows)
                {
                    while (Dbrdr.Read())
                    {
                        cobRun.Items.Add(Dbrdr.GetInt32(0));
                    }
                }
                Dbrdr.Close();
                IXVARIXCon.Close();

                // The recurring date defaults to three days ahead and the first-collection date to
                // six days ahead. Both are set as short-date text in the current culture, and the
                // builders later parse that text back with DateTime.Parse.
                dtpCollectionDate.Text = DateTime.Now.AddDays(3).ToShortDateString();
                dtpFirstCollectionDate.Text = DateTime.Now.AddDays(6).ToShortDateString();

            }
            catch (OleDbException sqlError)
            {
                MessageBox.Show(sqlError.Message, "Oledb Error");
            }
            catch (Exception Ex)
            {
                MessageBox.Show(Ex.Message, "General Error");

            }
        }

        /// <summary>
        /// Runs the whole export for the selected run: it validates the data, sets the paths,
        /// clears any old files, builds both files and reports the result. The two builders run one
        /// after the other, and the first file is built whether or not the recurring file will
        /// succeed.
        /// </summary>
        private void btnCreate_Click(object sender, EventArgs e)
        {
            if (cobRun.Text == "")
            {
                MessageBox.Show("Please select a run number");
                return;
            }
            // If the text is not a whole number, TryParse leaves ID at 0, and every query below
            // then runs for run 0.
            Int32.TryParse(cobRun.Text, out Int32 ID);

            OleDbConnection IXVARIXCon = new OleDbConnection(GVSEPA.StrCon);
            IXVARIXCon.Open();

            // The LEFT JOINs keep transactions whose customer has no tblCustDD row. Those come
            // back with every bank field null and so block the run. Any transaction of the run,
            // first or recurring, stops both files if it has a missing customer name, bank name,
            // IBAN, BIC or mandate date, an IBAN under 22 characters, a BIC under 8, or a mandate
            // date under 6.
            String Chkmissing = @"SELECT tblCustDD.Cust_Code AS CustCode, tblCustomers.NAME AS CustName, tblTrans.D_Value AS Balance, tblCustDD.Cust_BankName AS SEPACode, tblCustDD.Cust_IBAN AS IBAN, tblCustDD.Cust_BIC AS BIC, tblCustDD.Cust_ManDate AS Mandate
                            FROM (tblTrans LEFT JOIN tblCustomers ON tblTrans.D_CCode = tblCustomers.ACCOUNT_REF) LEFT JOIN tblCustDD ON tblTrans.D_CCode = tblCustDD.Cust_Code
                            WHERE tblTrans.D_SEPARunNumber=" + ID + " AND (tblCustomers.NAME Is Null OR tblCustDD.Cust_BankName Is Null OR tblCustDD.Cust_IBAN Is Null OR tblCustDD.Cust_BIC Is Null or Len(tblCustDD.Cust_IBAN) < 22 or len(tblCustDD.Cust_BIC) < 8 or tblCustDD.Cust_ManDate Is Null  or len(tblCustDD.Cust_ManDate) <6)";

            // The run number is placed into the SQL text, so ID must already be a parsed integer
            // at this point; the TryParse above ensures that.
            OleDbCommand IXVARIXCom = new OleDbCommand(Chkmissing, IXVARIXCon);
            OleDbDataReader qry = IXVARIXCom.ExecuteReader();

            // One returned row is enough to stop the export. In that case neither file is touched,
            // and any files from an earlier click stay where they are.
            if (qry.HasRows)
            {
                MessageBox.Show("Essential Information missing please review the report under SEPA -> SEPA Maintenance");
                qry.Close();
                IXVARIXCon.Close();
                return;
            }
            qry.Close();
            IXVARIXCon.Close();
            // The date part of the name is not zero-padded, so month 3 and day 7 add just the
            // characters "37". Run 42 then ends the name with "RUN42RCURPAIN008.xml". A null
            // XMLLoc gives a bare file name, which resolves against the current directory.
            RecFile = Path.Combine(GVSEPA.XMLLoc ?? "", "" + DateTime.Now.Year + DateTime.Now.Month + DateTime.Now.Day + "RUN" + ID.ToString() + "RCURPAIN008.xml");
            FirstFile = Path.Combine(GVSEPA.XMLLoc ?? "", "" + DateTime.Now.Year + DateTime.Now.Month + DateTime.Now.Day + "RUN" + ID.ToString() + "FRSTPAIN008.xml");

            // Old files are deleted first. Otherwise a run that no longer has first or recurring
            // transactions would leave a file from an earlier click that day, and the builders
            // only overwrite a file when they have rows to write.
            if (System.IO.File.Exists(RecFile))
                System.IO.File.Delete(RecFile);
            if (System.IO.File.Exists(FirstFile))
                System.IO.File.Delete(FirstFile);

            // CreateFirst must run after the path fields above are set. Its result only decides
            // which message is shown below.
            bool First = CreateFirst();
            bool Recur = CreateRecur();

            if (First && Recur)
                MessageBox.Show("Two files Created" + Environment.NewLine + "1st File Location: " + RecFile + Environment.NewLine + "2nd File Location: " + FirstFile);
            else if (First && !Recur)
                MessageBox.Show("One file Created" + Environment.NewLine + "File Location: " + FirstFile);
            else if (!First && Recur)
                MessageBox.Show("One file Created" + Environment.NewLine + "File Location: " + RecFile);
            else if (!First && !Recur)
                MessageBox.Show("No Files Created");

        }

        /// <summary>
        /// Writes the first-collection file: transactions of the run with D_TransCode '01', dated
        /// from dtpFirstCollectionDate and saved to FirstFile. It returns true only when the file
        /// was saved and re-saved. When either query returns no rows it returns false and writes
        /// nothing.
        /// </summary>
        public bool CreateFirst()
        {
            Int32.TryParse(cobRun.Text, out Int32 ID);
            bool Success = false;
            string CollectionDate = dtpFirstCollectionDate.Text;

            OleDbConnection IXVARIXCon = new OleDbConnection(GVSEPA.StrCon);
            IXVARIXCon.Open();

            try
            {
                // This is a cross join of tblSEPA with tblTrans, grouped per tblSEPA setting and
                // filtered by HAVING to this run and code '01'. DDTotal and TotalTrans are
                // therefore the run's sum and count for that code, repeated for each distinct
                // settings row. Only the first header row is read below.
                String SqlHeader = @"SELECT tblSEPA.SEPA_UserID, tblSEPA.SEPA_Name, tblSEPA.SEPA_IBAN, tblSEPA.SEPA_BIC, tblSEPA.SEPA_BankName, tblTrans.D_SEPARunNumber AS RunNo, 
                                    Sum(tblTrans.D_Value) AS DDTotal, Count(tblTrans.D_CCode) AS TotalTrans, tblSEPA.SEPA_ExportFile AS ExportFileName FROM 
                                    tblSEPA, tblTrans GROUP BY tblSEPA.SEPA_UserID, tblSEPA.SEPA_Name, tblSEPA.SEPA_IBAN, tblSEPA.SEPA_BIC, tblSEPA.SEPA_BankName, 
                                    tblTrans.D_SEPARunNumber, tblSEPA.SEPA_ExportFile, tblTrans.D_TransCode HAVING tblTrans.D_SEPARunNumber=" + ID+ " and tblTrans.D_TransCode='01'";


                // LEFT JOINs bring in the debtor's name and bank data. The IIf yields 'RCUR' for
                // code '17' and 'FRST' otherwise, so every row selected here carries FRST. ORDER
                // BY D_CCode sets both the transaction order in the file and which row supplies
                // PmtInfId.
                String SqlDetail = @"SELECT tblTrans.D_ID AS TransID, tblCustomers.NAME AS DebtorsName, tblTrans.D_Value AS Amount, tblTrans.D_BankName, tblTrans.D_SEPARunNumber AS RunNo, 
                                  IIf([D_TransCode]='17','RCUR','FRST') AS SEQ, tblCustDD.Cust_BankName AS MandateID, tblCustDD.Cust_IBAN AS IBAN, tblCustDD.Cust_BIC AS BIC, tblCustDD.Cust_ManDate AS MandateDate
                                  FROM (tblTrans LEFT JOIN tblCustomers ON tblTrans.D_CCode = tblCustomers.ACCOUNT_REF) LEFT JOIN tblCustDD ON tblTrans.D_CCode = tblCustDD.Cust_Code
                                  WHERE tblTrans.D_SEPARunNumber=@D_SEPARunNumber and tblTrans.D_TransCode='01'
                                  ORDER BY tblTrans.D_CCode";

                OleDbCommand ComHeader = new OleDbCommand(SqlHeader, IXVARIXCon);
                OleDbCommand ComDetail = new OleDbCommand(SqlDetail, IXVARIXCon);
                ComDetail.Parameters.Add("@D_SEPARunNumber", OleDbType.Integer);
                ComDetail.Parameters["@D_SEPARunNumber"].Value = ID;

                // Both readers stay open on the same connection while the document is built: the
                // header row is read once, and the detail rows are read one by one.
                OleDbDataReader rdrHead = ComHeader.ExecuteReader();

                OleDbDataReader rdrDetail = ComDetail.ExecuteReader();

                if(rdrDetail.HasRows)
                {
                    // This Read positions the reader on the first detail row before the payment
                    // block is built, because PmtInfId and SeqTp come from it. The do-while below
                    // then writes that same row first rather than skipping it.
                    rdrDetail.Read();

                    if (rdrHead.HasRows)
                    {
                        rdrHead.Read();
                        bool success = false;
                        decimal CtrlSum = 0;

                        // Each NewChild call returns the new element, which then becomes the
                        // parent of deeper elements. The tree is Document, then CstmrDrctDbtInitn
                        // holding GrpHdr, then a single PmtInf that holds one DrctDbtTxInf per
                        // detail row. The variables declared here are reused for each such
                        // element.
                        Chilkat.Xml XMLDoc = new Chilkat.Xml();
                        Chilkat.Xml CstmrDrctDbtInit = null;
                        Chilkat.Xml GrpHdr = null;
                        Chilkat.Xml PmtInf = null;
                        Chilkat.Xml DrctDbtTx = null;
                        Chilkat.Xml InitgPty = null;
                        Chilkat.Xml ID2 = null;
                        Chilkat.Xml OrgId = null;
                        Chilkat.Xml Othr = null;
                        Chilkat.Xml PmtTpInf = null;
                        Chilkat.Xml SvcLvl = null;
                        Chilkat.Xml LclInstrm = null;
                        Chilkat.Xml Cdtr = null;
                        Chilkat.Xml CdtrAcct = null;
                        Chilkat.Xml ID1 = null;
                        Chilkat.Xml CdtrAgt = null;
                        Chilkat.Xml FinInstnId = null;
                        Chilkat.Xml PmtID = null;
                        Chilkat.Xml InstdAmt = null;
                        Chilkat.Xml MndtRltdInfo = null;
                        Chilkat.Xml MndtRltdInf = null;
                        Chilkat.Xml CdtrSchmeId = null;
                        Chilkat.Xml Id1 = null;
                        Chilkat.Xml PrvtId = null;
                        Chilkat.Xml othr = null;
                        Chilkat.Xml SchmeNm = null;
                        Chilkat.Xml DbtrAgt = null;
                        Chilkat.Xml Dbtr = null;
                        Chilkat.Xml DbtrAcct = null;

                        XMLDoc.Tag = "Document";
                        XMLDoc.AddAttribute("xmlns", "urn:iso:std:iso:20022:tech:xsd:pain.008.001.02");
                        XMLDoc.AddAttribute("xmlns:xsi", "http://www.w3.org/2001/XMLSchema-instance");

                        CstmrDrctDbtInit = XMLDoc.NewChild("CstmrDrctDbtInitn", "");
                        GrpHdr = CstmrDrctDbtInit.NewChild("GrpHdr", "");
                        // MsgId is the date, the run number and a 12-hour time with milliseconds,
                        // ending in "-F". For run 42 it reads yyyyMMdd-42-hhmmssfff-F. CreateRecur
                        // ends the same pattern in "-R", so the two files of one run get different
                        // ids.
                        GrpHdr.NewChild("MsgId", DateTime.Now.ToString("yyyyMMdd")+"-"+(int)rdrHead["RunNo"]+"-" + DateTime.Now.ToString("hhmmssfff")+"-F");
                        // CreDtTm uses the 24-hour HH, unlike the hh in MsgId. Both read
                        // DateTime.Now separately.
                        GrpHdr.NewChild("CreDtTm", (DateTime.Now.ToString("yyyy-MM-dd") + "T" + DateTime.Now.ToString("HH:mm:ss")));
                        GrpHdr.NewChild("NbOfTxs", Convert.ToString(rdrHead["TotalTrans"]));
                        // CtrlSum is first the run's summed D_Value for this transaction code. Once the
                        // file is saved, both CtrlSums are set to the sum of the InstdAmt values as
                        // written, which can differ from it when a value has more than two decimals.
                        GrpHdr.NewChild("CtrlSum", Convert.ToDecimal(rdrHead["DDTotal"].ToString()).ToString("F"));

                        InitgPty = GrpHdr.NewChild("InitgPty", "");
                        ID2 = InitgPty.NewChild("Id", "");

                        // A null bank name becomes "", which falls through to the default case.
                        string SEPA = rdrHead["SEPA_BankName"] is System.DBNull ? "" : (string)rdrHead["SEPA_BankName"];

                        // Only the second case label writes PrvtId under InitgPty/Id. The first
                        // label and the default both write OrgId, and all three put SEPA_UserID in
                        // Othr/Id.
                        switch(SEPA)
                        {                        
                            case "AIB":
                                OrgId = ID2.NewChild("OrgId", "");
                                Othr = OrgId.NewChild("Othr", "");
                                Othr.NewChild("Id", (string)rdrHead["SEPA_UserID"]);
                                break;
                                case "Bank of Ireland":
                                OrgId = ID2.NewChild("PrvtId", "");
                                Othr = OrgId.NewChild("Othr", "");
                                Othr.NewChild("Id", (string)rdrHead["SEPA_UserID"]);
                                break;
                            default:
                                OrgId = ID2.NewChild("OrgId", "");
                                Othr = OrgId.NewChild("Othr", "");
                                Othr.NewChild("Id", (string)rdrHead["SEPA_UserID"]);
                                break;
                        }


                        // All transactions share this one PmtInf block, so a file carries one
                        // collection date, one sequence type and one creditor account.
                        PmtInf = CstmrDrctDbtInit.NewChild("PmtInf", "");
                        // PmtInfId is the TransID of the first detail row, which is the
                        // transaction whose D_CCode sorts first.
                        PmtInf.NewChild("PmtInfId", rdrDetail["TransID"].ToString());
                        PmtInf.NewChild("PmtMtd", "DD");
                        PmtInf.NewChild("BtchBookg", "true");
                        PmtInf.NewChild("NbOfTxs", rdrHead["TotalTrans"].ToString());
                        PmtInf.NewChild("CtrlSum", Convert.ToDecimal(rdrHead["DDTotal"].ToString()).ToString("F"));
                        PmtTpInf = PmtInf.NewChild("PmtTpInf", "");
                        SvcLvl = PmtTpInf.NewChild("SvcLvl", "");
                        SvcLvl.NewChild("Cd", "SEPA");
                        LclInstrm = PmtTpInf.NewChild("LclInstrm", "");
                        LclInstrm.NewChild("Cd", "CORE");
                        // The reader looks up the column "SEQ" under the name "Seq". For this
                        // query the value is always "FRST".
                        PmtTpInf.NewChild("SeqTp", (string)rdrDetail["Seq"]);
                        // The picker's short-date text is parsed in the same culture that
                        // formatted it and is written as yyyy-MM-dd.
                        PmtInf.NewChild("ReqdColltnDt", DateTime.Parse(CollectionDate).ToString("yyyy-MM-dd"));
                        Cdtr = PmtInf.NewChild("Cdtr", "");
                        Cdtr.NewChild("Nm", (string)rdrHead["SEPA_Name"]);
                        CdtrAcct = PmtInf.NewChild("CdtrAcct", "");
                        ID1 = CdtrAcct.NewChild("Id", "");
                        ID1.NewChild("IBAN", (string)rdrHead["SEPA_IBAN"]);
                        CdtrAgt = PmtInf.NewChild("CdtrAgt", "");
                        FinInstnId = CdtrAgt.NewChild("FinInstnId", "");
                        FinInstnId.NewChild("BIC", (string)rdrHead["SEPA_BIC"]);

                        // A do-while is used because the reader already stands on the first row.
                        // Each pass writes the current row, and the loop ends when Read finds no
                        // further row.
                        do
                        {
                            DrctDbtTx = PmtInf.NewChild("DrctDbtTxInf", "");
                            PmtID = DrctDbtTx.NewChild("PmtId", "");

                            // add unique ID 
                            PmtID.NewChild("EndToEndId",  DateTime.Now.ToString("yyyyMMdd") + "T" + rdrDetail["TransID"].ToString() + DateTime.Now.ToString("hhmmss"));

                            // The amount is rounded to two decimals with "F" through a
                            // culture-formatted string, so 10.126 becomes "10.13". CtrlSum adds
                            // the rounded value, so it matches what is written. For amounts 2.006
                            // and 3.006 the header total is 5.01, while the rounded amounts add up
                            // to 5.02.
                            string Amount = Convert.ToDecimal(rdrDetail["Amount"].ToString()).ToString("F");
                            CtrlSum += Convert.ToDecimal(Amount);
                            InstdAmt = DrctDbtTx.NewChild("InstdAmt", Amount);
                            InstdAmt.AddAttribute("Ccy", "EUR");
                            MndtRltdInfo = DrctDbtTx.NewChild("DrctDbtTx", "");
                            MndtRltdInf = MndtRltdInfo.NewChild("MndtRltdInf", "");

                            // MndtId is filled from Cust_BankName, aliased MandateID. The check in
                            // btnCreate_Click rejects a run where it is null, as it does for the BIC,
                            // name and IBAN read below, and the string casts here rely on that check.
                            MndtRltdInf.NewChild("MndtId", (string)rdrDetail["MandateId"]);

                            // The mandate date is read as text and parsed in the current culture.
                            // The length check in btnCreate_Click only ensures at least six
                            // characters, and DateTime.Parse decides the rest.
                            MndtRltdInf.NewChild("DtOfSgntr", DateTime.Parse(rdrDetail["MandateDate"].ToString()).ToString("yyyy-MM-dd"));

                            CdtrSchmeId = MndtRltdInfo.NewChild("CdtrSchmeId", "");
                            Id1 = CdtrSchmeId.NewChild("Id", "");
                            PrvtId = Id1.NewChild("PrvtId", "");
                            othr = PrvtId.NewChild("Othr", "");
                            // The creditor scheme id repeats the same SEPA_UserID that was written
                            // under InitgPty.
                            othr.NewChild("Id", (string)rdrHead["SEPA_UserID"]);
                            SchmeNm = othr.NewChild("SchmeNm", "");
                            SchmeNm.NewChild("Prtry", "SEPA");

                            DbtrAgt = DrctDbtTx.NewChild("DbtrAgt", "");
                            FinInstnId = DbtrAgt.NewChild("FinInstnId", "");
                            FinInstnId.NewChild("BIC", (string)rdrDetail["BIC"]);
                            Dbtr = DrctDbtTx.NewChild("Dbtr", "");
                            // Ampersands in the debtor name become plus signs, so "A & B Ltd" is
                            // written as "A + B Ltd".
                            Dbtr.NewChild("Nm", ((string)rdrDetail["DebtorsName"]).Replace("&", "+"));
                            DbtrAcct = DrctDbtTx.NewChild("DbtrAcct", "");
                            ID1 = DbtrAcct.NewChild("Id", "");
                            ID1.NewChild("IBAN", (string)rdrDetail["IBAN"]);
                        }
                        while (rdrDetail.Read());


                        // If Chilkat cannot save, its error text is shown and false is returned.
                        // The System.Xml re-save below is then skipped.
                        success = XMLDoc.SaveXml(FirstFile);
                        if (success != true)
                        {
                            MessageBox.Show(XMLDoc.LastErrorText);
                            Success = false;
                        }
                        else
                        {

                            // The file Chilkat wrote is reloaded so its declaration can name utf-8.
                            // XmlDocument.Save writes the file in the encoding its declaration names,
                            // so the label and the bytes agree. Without a declaration the document is
                            // still saved again. The control sums are set here to the total of the
                            // amounts written.
                            System.Xml.XmlDocument xNode = new System.Xml.XmlDocument();
                            xNode.Load(FirstFile);
                            // This matches both CtrlSum elements, the one in GrpHdr and the one in
                            // PmtInf, and sets each to the total of the rounded amounts.
                            foreach (XmlNode Sum in xNode.GetElementsByTagName("CtrlSum"))
                                Sum.InnerText = CtrlSum.ToString("F");

                            if (xNode.FirstChild.NodeType == XmlNodeType.XmlDeclaration)
                            {
                                XmlDeclaration xFirstNode1 = (XmlDeclaration)xNode.FirstChild;

                                xFirstNode1.Encoding = "utf-8";
                            }

                            xNode.Save(FirstFile);

                            Success = true;
                        }

                    }
                }
                else
                {
                    // With no detail rows for this code the method returns false without saving. A
                    // run that has only recurring transactions therefore yields a single file.
                    Success = false;
                }

                rdrHead.Close();

                rdrDetail.Close();

                // Closing here and again in finally does no harm, because Close on a closed
                // connection does nothing. The finally block also closes the connection when an
                // exception leaves the method early.
                IXVARIXCon.Close();

                return Success;
            }
            finally
            {
                IXVARIXCon.Close();
            }
        }

        /// <summary>
        /// Mirrors CreateFirst for D_TransCode '17'. It takes its date from dtpCollectionDate,
        /// saves to RecFile, and ends the MsgId in "-R", so every detail row gets SeqTp RCUR. The
        /// same empty-query and save-failure results apply.
        /// </summary>
        public bool CreateRecur()
        {
            Int32.TryParse(cobRun.Text, out Int32 ID);
            bool Success = false;
            string CollectionDate = dtpCollectionDate.Text;

            OleDbConnection IXVARIXCon = new OleDbConnection(GVSEPA.StrCon);
            IXVARIXCon.Open();

            try
            {
                // This is the same cross-join header as in CreateFirst, filtered to this run and
                // code '17'.
                String SqlHeader = @"SELECT tblSEPA.SEPA_UserID, tblSEPA.SEPA_Name, tblSEPA.SEPA_IBAN, tblSEPA.SEPA_BIC, tblSEPA.SEPA_BankName, tblTrans.D_SEPARunNumber AS RunNo, 
                                    Sum(tblTrans.D_Value) AS DDTotal, Count(tblTrans.D_CCode) AS TotalTrans, tblSEPA.SEPA_ExportFile AS ExportFileName FROM 
                                    tblSEPA, tblTrans GROUP BY tblSEPA.SEPA_UserID, tblSEPA.SEPA_Name, tblSEPA.SEPA_IBAN, tblSEPA.SEPA_BIC, tblSEPA.SEPA_BankName, 
                                    tblTrans.D_SEPARunNumber, tblSEPA.SEPA_ExportFile, tblTrans.D_TransCode HAVING tblTrans.D_SEPARunNumber=" + ID + " and tblTrans.D_TransCode='17'";


                // The IIf gives "RCUR" for every row here, because the WHERE clause keeps only
                // code '17'.
                String SqlDetail = @"SELECT tblTrans.D_ID AS TransID, tblCustomers.NAME AS DebtorsName, tblTrans.D_Value AS Amount, tblTrans.D_BankName, tblTrans.D_SEPARunNumber AS RunNo, 
                                  IIf([D_TransCode]='17','RCUR','FRST') AS SEQ, tblCustDD.Cust_BankName AS MandateID, tblCustDD.Cust_IBAN AS IBAN, tblCustDD.Cust_BIC AS BIC, tblCustDD.Cust_ManDate AS MandateDate
                                  FROM (tblTrans LEFT JOIN tblCustomers ON tblTrans.D_CCode = tblCustomers.ACCOUNT_REF) LEFT JOIN tblCustDD ON tblTrans.D_CCode = tblCustDD.Cust_Code
                                  WHERE tblTrans.D_SEPARunNumber=@D_SEPARunNumber and tblTrans.D_TransCode='17'
                                  ORDER BY tblTrans.D_CCode";

                OleDbCommand ComHeader = new OleDbCommand(SqlHeader, IXVARIXCon);
                OleDbCommand ComDetail = new OleDbCommand(SqlDetail, IXVARIXCon);
                ComDetail.Parameters.Add("@D_SEPARunNumber", OleDbType.Integer);
                ComDetail.Parameters["@D_SEPARunNumber"].Value = ID;

                OleDbDataReader rdrHead = ComHeader.ExecuteReader();

                OleDbDataReader rdrDetail = ComDetail.ExecuteReader();

                // As in CreateFirst, the first Read feeds PmtInfId and SeqTp, and the do-while
                // then starts from that same row.
                if (rdrDetail.HasRows)
                {
                    rdrDetail.Read();

                    if (rdrHead.HasRows)
                    {
                        rdrHead.Read();
                        bool success = false;
                        decimal CtrlSum = 0;

                        Chilkat.Xml XMLDoc = new Chilkat.Xml();
                        Chilkat.Xml CstmrDrctDbtInit = null;
                        Chilkat.Xml GrpHdr = null;
                        Chilkat.Xml PmtInf = null;
                        Chilkat.Xml DrctDbtTx = null;
                        Chilkat.Xml InitgPty = null;
                        Chilkat.Xml ID2 = null;
                        Chilkat.Xml OrgId = null;
                        Chilkat.Xml Othr = null;
                        Chilkat.Xml PmtTpInf = null;
                        Chilkat.Xml SvcLvl = null;
                        Chilkat.Xml LclInstrm = null;
                        Chilkat.Xml Cdtr = null;
                        Chilkat.Xml CdtrAcct = null;
                        Chilkat.Xml ID1 = null;
                        Chilkat.Xml CdtrAgt = null;
                        Chilkat.Xml FinInstnId = null;
                        Chilkat.Xml PmtID = null;
                        Chilkat.Xml InstdAmt = null;
                        Chilkat.Xml MndtRltdInfo = null;
                        Chilkat.Xml MndtRltdInf = null;
                        Chilkat.Xml CdtrSchmeId = null;
                        Chilkat.Xml Id1 = null;
                        Chilkat.Xml PrvtId = null;
                        Chilkat.Xml othr = null;
                        Chilkat.Xml SchmeNm = null;
                        Chilkat.Xml DbtrAgt = null;
                        Chilkat.Xml Dbtr = null;
                        Chilkat.Xml DbtrAcct = null;

                        XMLDoc.Tag = "Document";
                        XMLDoc.AddAttribute("xmlns", "urn:iso:std:iso:20022:tech:xsd:pain.008.001.02");
                        XMLDoc.AddAttribute("xmlns:xsi", "http://www.w3.org/2001/XMLSchema-instance");

                        CstmrDrctDbtInit = XMLDoc.NewChild("CstmrDrctDbtInitn", "");
                        GrpHdr = CstmrDrctDbtInit.NewChild("GrpHdr", "");
                        // The "-R" suffix keeps this id distinct from the first-collection file of
                        // the same run. The time part uses the 12-hour clock with milliseconds.
                        GrpHdr.NewChild("MsgId", DateTime.Now.ToString("yyyyMMdd") + "-" + (int)rdrHead["RunNo"] + "-" + DateTime.Now.ToString("hhmmssfff")+"-R");
                        GrpHdr.NewChild("CreDtTm", (DateTime.Now.ToString("yyyy-MM-dd") + "T" + DateTime.Now.ToString("HH:mm:ss")));
                        GrpHdr.NewChild("NbOfTxs", Convert.ToString(rdrHead["TotalTrans"]));
                        GrpHdr.NewChild("CtrlSum", Convert.ToDecimal(rdrHead["DDTotal"].ToString()).ToString("F"));

                        InitgPty = GrpHdr.NewChild("InitgPty", "");
                        ID2 = InitgPty.NewChild("Id", "");

                        string SEPA = rdrHead["SEPA_BankName"] is System.DBNull ? "" : (string)rdrHead["SEPA_BankName"];

                        // The PrvtId/OrgId choice works exactly as in CreateFirst.
                        switch (SEPA)
                        {
                       
                                case "AIB":
                                    OrgId = ID2.NewChild("OrgId", "");
                                    Othr = OrgId.NewChild("Othr", "");
                                    Othr.NewChild("Id", (string)rdrHead["SEPA_UserID"]);
                                    break;
                                case "Bank of Ireland":
                                    OrgId = ID2.NewChild("PrvtId", "");
                                    Othr = OrgId.NewChild("Othr", "");
                                    Othr.NewChild("Id", (string)rdrHead["SEPA_UserID"]);
                                    break;
                                default:
                                    OrgId = ID2.NewChild("OrgId", "");
                                    Othr = OrgId.NewChild("Othr", "");
                                    Othr.NewChild("Id", (string)rdrHead["SEPA_UserID"]);
                                    break;
                        }


                        PmtInf = CstmrDrctDbtInit.NewChild("PmtInf", "");
                        PmtInf.NewChild("PmtInfId", rdrDetail["TransID"].ToString());
                        PmtInf.NewChild("PmtMtd", "DD");
                        PmtInf.NewChild("BtchBookg", "true");
                        PmtInf.NewChild("NbOfTxs", rdrHead["TotalTrans"].ToString());
                        PmtInf.NewChild("CtrlSum", Convert.ToDecimal(rdrHead["DDTotal"].ToString()).ToString("F"));
                        PmtTpInf = PmtInf.NewChild("PmtTpInf", "");
                        SvcLvl = PmtTpInf.NewChild("SvcLvl", "");
                        SvcLvl.NewChild("Cd", "SEPA");
                        LclInstrm = PmtTpInf.NewChild("LclInstrm", "");
                        LclInstrm.NewChild("Cd", "CORE");
                        PmtTpInf.NewChild("SeqTp", (string)rdrDetail["Seq"]);
                        // Uses the recurring date picker, which defaults to three days ahead, not
                        // the first-collection picker.
                        PmtInf.NewChild("ReqdColltnDt", DateTime.Parse(CollectionDate).ToString("yyyy-MM-dd"));
                        Cdtr = PmtInf.NewChild("Cdtr", "");
                        Cdtr.NewChild("Nm", (string)rdrHead["SEPA_Name"]);
                        CdtrAcct = PmtInf.NewChild("CdtrAcct", "");
                        ID1 = CdtrAcct.NewChild("Id", "");
                        ID1.NewChild("IBAN", (string)rdrHead["SEPA_IBAN"]);
                        CdtrAgt = PmtInf.NewChild("CdtrAgt", "");
                        FinInstnId = CdtrAgt.NewChild("FinInstnId", "");
                        FinInstnId.NewChild("BIC", (string)rdrHead["SEPA_BIC"]);

                        do
                        {
                            DrctDbtTx = PmtInf.NewChild("DrctDbtTxInf", "");
                            PmtID = DrctDbtTx.NewChild("PmtId", "");

                            // add unique ID 
                            PmtID.NewChild("EndToEndId", DateTime.Now.ToString("yyyyMMdd") + "T" + rdrDetail["TransID"].ToString() + DateTime.Now.ToString("hhmmss"));

                            // Each amount is rounded to two decimals and accumulated exactly as in
                            // CreateFirst, so the control sums set after saving match the written
                            // InstdAmt values.
                            string Amount = Convert.ToDecimal(rdrDetail["Amount"].ToString()).ToString("F");
                            CtrlSum += Convert.ToDecimal(Amount);
                            InstdAmt = DrctDbtTx.NewChild("InstdAmt", Amount);
                            InstdAmt.AddAttribute("Ccy", "EUR");
                            MndtRltdInfo = DrctDbtTx.NewChild("DrctDbtTx", "");
                            MndtRltdInf = MndtRltdInfo.NewChild("MndtRltdInf", "");

                            MndtRltdInf.NewChild("MndtId", (string)rdrDetail["MandateId"]);

                            MndtRltdInf.NewChild("DtOfSgntr", DateTime.Parse(rdrDetail["MandateDate"].ToString()).ToString("yyyy-MM-dd"));

                            CdtrSchmeId = MndtRltdInfo.NewChild("CdtrSchmeId", "");
                            Id1 = CdtrSchmeId.NewChild("Id", "");
                            PrvtId = Id1.NewChild("PrvtId", "");
                            othr = PrvtId.NewChild("Othr", "");
                            othr.NewChild("Id", (string)rdrHead["SEPA_UserID"]);
                            SchmeNm = othr.NewChild("SchmeNm", "");
                            SchmeNm.NewChild("Prtry", "SEPA");

                            DbtrAgt = DrctDbtTx.NewChild("DbtrAgt", "");
                            FinInstnId = DbtrAgt.NewChild("FinInstnId", "");
                            FinInstnId.NewChild("BIC", (string)rdrDetail["BIC"]);
                            Dbtr = DrctDbtTx.NewChild("Dbtr", "");
                            // Ampersands in the debtor name are replaced with plus signs, as in
                            // CreateFirst.
                            Dbtr.NewChild("Nm", ((string)rdrDetail["DebtorsName"]).Replace("&", "+"));
                            DbtrAcct = DrctDbtTx.NewChild("DbtrAcct", "");
                            ID1 = DbtrAcct.NewChild("Id", "");
                            ID1.NewChild("IBAN", (string)rdrDetail["IBAN"]);
                        }
                        while (rdrDetail.Read());


                        // On failure the error text is shown and false is returned without the
                        // System.Xml pass.
                        success = XMLDoc.SaveXml(RecFile);
                        if (success != true)
                        {
                            MessageBox.Show(XMLDoc.LastErrorText);
                            Success = false;
                        }
                        else
                        {
                            // Same re-save as in CreateFirst, so the declaration names utf-8 and the
                            // control sums total the amounts written.
                            System.Xml.XmlDocument xNode = new System.Xml.XmlDocument();
                            xNode.Load(RecFile);
                            foreach (XmlNode Sum in xNode.GetElementsByTagName("CtrlSum"))
                                Sum.InnerText = CtrlSum.ToString("F");

                            if (xNode.FirstChild.NodeType == XmlNodeType.XmlDeclaration)
                            {
                                XmlDeclaration xFirstNode1 = (XmlDeclaration)xNode.FirstChild;

                                xFirstNode1.Encoding = "utf-8";
                            }

                            xNode.Save(RecFile);
                            Success= true; 
                        }

                    }
                }
                else
                {
                    // A run with no recurring transactions returns false and leaves RecFile
                    // absent, since btnCreate_Click deleted any earlier copy.
                    Success = false;
                }

                rdrHead.Close();

                rdrDetail.Close();

                IXVARIXCon.Close();

                return Success;
            }
            finally
            {
                IXVARIXCon.Close();
            }
        }

        /// <summary>
        /// Completes the run number from the list as keys are typed. It builds the text the key
        /// would produce, selects the first list item starting with that text, and highlights the
        /// completed tail. For items 105 then 104, typing "10" selects "105" with "5" highlighted;
        /// typing "4" next replaces the highlight and gives "104".
        /// </summary>
        private void cobRun_KeyPress(object sender, KeyPressEventArgs e)
        {
            ComboBox cb = (ComboBox)sender;
            // The list is dropped down on every key press, so the matches stay visible while
            // typing.
            cb.DroppedDown = true;

            string s = "";

            // if user is deleting, do not add current character
            if (e.KeyChar == 8)
            {
                // if we are at the beginning of the string, erase the whole string
                if (cb.SelectionStart <= 1)
                {
                    cb.Text = "";
                    return;
                }
                else
                {
                    // With no selection, backspace drops the last character of the text. With a
                    // selection, it keeps only the text up to one character before the selection
                    // start, so the highlighted completion and the character before it are both
                    // removed.
                    if (cb.SelectionLength == 0)
                        s = cb.Text.Substring(0, cb.Text.Length - 1);
                    else
                        s = cb.Text.Substring(0, cb.SelectionStart - 1);
                }
            }
            else
            {
                // With a highlighted completion, the key replaces the highlight: the text before
                // the selection plus the typed character.
                if (cb.SelectionLength == 0)
                    s = cb.Text + e.KeyChar;
                else
                    s = cb.Text.Substring(0, cb.SelectionStart) + e.KeyChar;
            }

            int i = -1;
            // FindString matches items by prefix, ignoring case, and returns the first match in
            // list order.
            i = cb.FindString(s);
            if (i != -1)
            {
                cb.SelectedText = "";
                cb.SelectedIndex = i;
                // The caret goes just after the matched prefix, and the rest of the item is
                // selected, so the next key overwrites the suggested tail.
                cb.SelectionStart = s.Length;
                cb.SelectionLength = cb.Text.Length;
                e.Handled = true;
            }
            else
            {
                // Marking the key handled stops the combo box from inserting it. A key that
                // matches no item therefore changes nothing, which keeps the typed text to
                // prefixes of listed run numbers.
                e.Handled = true;
            }
        }
    }
}

namespace SEPA_DD
{
    partial class frmCreateFile
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Label label1;
        /// <summary>
        /// Holds the run numbers loaded in frmCreateFile_Load. Its text is parsed as the run number
        /// by btnCreate_Click and by both builders.
        /// </summary>
        private System.Windows.Forms.ComboBox cobRun;
        private System.Windows.Forms.Button btnCreate;
        private System.Windows.Forms.Label label2;
        /// <summary>
        /// Collection date for the recurring file, read as text by CreateRecur.
        /// </summary>
        private System.Windows.Forms.DateTimePicker dtpCollectionDate;
        private System.Windows.Forms.Label label3;
        /// <summary>
        /// Collection date for the first-collection file, read as text by CreateFirst.
        /// </summary>
        private System.Windows.Forms.DateTimePicker dtpFirstCollectionDate;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // Only the designer container is disposed here. The controls added to the form are
            // disposed by base.Dispose.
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
            this.cobRun = new System.Windows.Forms.ComboBox();
            this.btnCreate = new System.Windows.Forms.Button();
            this.label2 = new System.Windows.Forms.Label();
            this.dtpCollectionDate = new System.Windows.Forms.DateTimePicker();
            this.label3 = new System.Windows.Forms.Label();
            this.dtpFirstCollectionDate = new System.Windows.Forms.DateTimePicker();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.Location = new System.Drawing.Point(11, 109);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(157, 16);
            this.label1.TabIndex = 0;
            this.label1.Text = "Select SEPA Run Number:";
            // 
            // cobRun
            // 
            this.cobRun.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.SuggestAppend;
            this.cobRun.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cobRun.FormattingEnabled = true;
            this.cobRun.Location = new System.Drawing.Point(178, 106);
            this.cobRun.Name = "cobRun";
            this.cobRun.Size = new System.Drawing.Size(107, 24);
            this.cobRun.TabIndex = 1;
            this.cobRun.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.cobRun_KeyPress);
            // 
            // btnCreate
            // 
            this.btnCreate.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnCreate.Location = new System.Drawing.Point(178, 148);
            this.btnCreate.Name = "btnCreate";
            this.btnCreate.Size = new System.Drawing.Size(107, 33);
            this.btnCreate.TabIndex = 2;
            this.btnCreate.Text = "Create";
            this.btnCreate.UseVisualStyleBackColor = true;
            this.btnCreate.Click += new System.EventHandler(this.btnCreate_Click);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label2.Location = new System.Drawing.Point(12, 38);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(157, 16);
            this.label2.TabIndex = 4;
            this.label2.Text = "Recurring Collection Date:";
            // 
            // dtpCollectionDate
            // 
            this.dtpCollectionDate.CalendarFont = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.dtpCollectionDate.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.dtpCollectionDate.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.dtpCollectionDate.Location = new System.Drawing.Point(178, 35);
            this.dtpCollectionDate.Name = "dtpCollectionDate";
            this.dtpCollectionDate.Size = new System.Drawing.Size(107, 23);
            this.dtpCollectionDate.TabIndex = 3;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label3.Location = new System.Drawing.Point(12, 74);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(160, 16);
            this.label3.TabIndex = 6;
            this.label3.Text = "First Time Collection Date:";
            // 
            // dtpFirstCollectionDate
            // 
            this.dtpFirstCollectionDate.CalendarFont = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.dtpFirstCollectionDate.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.dtpFirstCollectionDate.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.dtpFirstCollectionDate.Location = new System.Drawing.Point(178, 71);
            this.dtpFirstCollectionDate.Name = "dtpFirstCollectionDate";
            this.dtpFirstCollectionDate.Size = new System.Drawing.Size(107, 23);
            this.dtpFirstCollectionDate.TabIndex = 5;
            // 
            // frmCreateFile
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(330, 193);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.dtpFirstCollectionDate);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.dtpCollectionDate);
            this.Controls.Add(this.btnCreate);
            this.Controls.Add(this.cobRun);
            this.Controls.Add(this.label1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.Name = "frmCreateFile";
            this.Text = "Create SEPA File";
            this.Load += new System.EventHandler(this.frmCreateFile_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
