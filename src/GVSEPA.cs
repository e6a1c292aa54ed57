/*
 * Keeps application-wide static state, such as the OLE DB connection string, the selected customer
 * and form flags, which other code changes only through the Set methods because the property
 * setters are private. It also reads and writes name/value rows in tblPreferences, turns
 * transaction type numbers into labels, and runs a licence check. Encrypt and Decrypt are a
 * reversible character transform used for values kept with Interaction.SaveSetting. GetRealSerial
 * builds a serial from the stored company value and the machine name. GenerateLicence, TestLicense
 * and TestLicenseOnline derive the same licence string from a serial and a company name, and the
 * two Test methods save it when it matches.
 */
using System;
using System.Windows.Forms;
using System.Data.OleDb;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using Microsoft.Win32;

namespace SEPA_DD
{
    class GVSEPA
    {
        public static string dbsepa { get; private set; } = "";

        /// <summary>
        /// Connection string opened by SetPrefs, GetPrefs and frmWRAP; it starts empty, so
        /// SetStrCon must run before any of them.
        /// </summary>
        public static string StrCon { get; private set; } = "";

        public static string XMLLoc { get; private set; }

        public static bool CustChanged { get; private set; }

        public static string SeletedCust { get; private set; }

        /// <summary>
        /// Starts false and changes only through SetMformOpened.
        /// </summary>
        public static bool MformOpened { get; private set; } = false;

        public static void SetdbLoc(string newstr)
        {
            GVSEPA.dbsepa = newstr;
        }

        public static void SetStrCon(string newstr)
        {
            GVSEPA.StrCon = newstr;
        }

        public static void SetXMLLoc(string newstr)
        {
            GVSEPA.XMLLoc = newstr;
        }

        public static void SetCustChanged(bool newbool)
        {
            GVSEPA.CustChanged = newbool;
        }

        public static void SetSelectedCust(string newstr)
        {
            GVSEPA.SeletedCust = newstr;
        }

        public static void SetMformOpened(bool boolMOpen)
        {
            GVSEPA.MformOpened = boolMOpen;
        }

        /// <summary>
        /// Runs an UPDATE only, so a PrefName with no row in tblPreferences changes nothing and
        /// adds no row.
        /// </summary>
        public static void SetPrefs(string PrefName, string PrefText)
        {
            OleDbConnection dataConnection = new OleDbConnection(GVSEPA.StrCon);
            dataConnection.Open();
            string strSQL = "UPDATE tblPreferences SET DataText=@DataText WHERE Name=@Name";
            OleDbCommand dataCommand = new OleDbCommand(strSQL, dataConnection);
            // OLE DB binds parameters by position, so they must be added in the order their
            // placeholders appear in strSQL: DataText first, then Name.
            dataCommand.Parameters.Add("@DataText", OleDbType.VarChar, 255);
            dataCommand.Parameters.Add("@Name", OleDbType.VarChar, 100);
            OleDbParameter oledbParameter = dataCommand.Parameters["@DataText"];
            object obj;
            // An empty PrefText is stored as NULL, not as an empty string.
            if (!(PrefText == ""))
            {
                obj = PrefText;
            }
            else
            {
                obj = DBNull.Value;
            }
            oledbParameter.Value = obj;
            dataCommand.Parameters["@Name"].Value = PrefName;
            dataCommand.ExecuteNonQuery();
            dataConnection.Close();
        }

        /// <summary>
        /// Returns the stored DataText as a string; a NULL value comes back as "" because
        /// DBNull.ToString gives an empty string.
        /// </summary>
        public static string GetPrefs(string PrefName)
        {
            OleDbConnection dataConnection = new OleDbConnection(GVSEPA.StrCon);
            dataConnection.Open();
            try
            {
                string strSQL = "SELECT DataText from tblPreferences Where Name=@Name";
                OleDbCommand dataCommand = new OleDbCommand(strSQL, dataConnection);
                dataCommand.Parameters.Add("@Name", OleDbType.VarChar, 100);
                dataCommand.Parameters["@Name"].Value = PrefName;
                OleDbDataReader dataReader = dataCommand.ExecuteReader();
                if (dataReader.Read())
                {
                    return dataReader["DataText"].ToString();
                }
                // When no row matches, the requested name itself is returned, so callers get a
                // non-empty string even for a preference that has never been saved.
                return PrefName;
            }
            finally
            {
                // Closing the connection in finally also runs after the return inside try, and it
                // closes the reader with it.
                dataConnection.Close();
            }
        }

        /// <summary>
        /// Maps codes 1 to 18 to fixed labels; zero, negative and larger values all give "Unknown".
        /// </summary>
        public static string SageTransType(int TType)
        {
            switch (TType)
            {
                case 1:
                    return "Sales Invoice";
                case 2:
                    return "Sales Credit";
                case 3:
                    return "Sales Receipt";
                case 4:
                    return "Sales Receipt on Account";
                case 5:
                    return "Sales Discount";
                case 6:
                    return "Purchase Invoice";
                case 7:
                    return "Purchase Credit";
                case 8:
                    return "Purchase Payment";
                case 9:
                    return "Purchase Payment on Account";
                case 10:
                    return "Purchase Discount";
                case 11:
                    return "Bank Payment";
                case 12:
                    return "Bank Receipt";
                case 13:
                    return "Cash Payment";
                case 14:
                    return "Cash Receipt";
                case 15:
                    return "Journal Debit";
                case 16:
                    return "Journal Credit";
                case 17:
                    return "Visa Payment";
                case 18:
                    return "Visa Receipt";
                default:
                    return "Unknown";
            }
        }

        /// <summary>
        /// Turns each character into its code with Strings.Asc, transforms the codes with
        /// EncryptBytes and rebuilds a string with Strings.Chr. For an empty Source no character is
        /// appended, so str stays null and null is returned. Asc and Chr go through the system ANSI
        /// code page for non-ASCII characters.
        /// </summary>
        public static string Encrypt(string Source)
        {
            int[] codes = null;
            codes = new int[Strings.Len(Source)];
            int index;

            for (index = 0; index <= Strings.Len(Source) - 1; ++index)
                codes[index] = Strings.Asc(Strings.Mid(Source, index + 1, 1));
            int[] aBytes = GVSEPA.EncryptBytes(codes);
            string str = null;
            int length = aBytes.Length;
            for (int i = 0; i <= length - 1; ++i)
                str += Strings.Chr(aBytes[i]).ToString();
            return str;
        }


        /// <summary>
        /// Builds each output code from the input in reverse order: result[i] = (271 + i -
        /// source[upper - i]) masked to 0..255. Example: codes [65, 66] give upper = 1, result[0] =
        /// 271 - 66 = 205 and result[1] = 272 - 65 = 207, so the output is [205, 207].
        /// </summary>
        public static int[] EncryptBytes(int[] aBytes)
        {
            int[] source = null;
            int[] result = new int[Information.UBound(aBytes, 1) + 1];
            source = aBytes;
            int upper = Information.UBound(aBytes, 1);
            int index = 0;
            while (index <= upper)
            {
                // & binds looser than + and -, so the whole difference is masked, and a negative
                // value wraps into range: 271 + 0 - 300 = -29, and -29 & 255 = 227.
                result[index] = 271 + index - source[upper - index] & byte.MaxValue;

                ++index;
            }
            return result;
        }

        /// <summary>
        /// Reverses Encrypt for any string whose character codes lie in 0..255, using the same Asc
        /// and Chr conversions, and it also returns null for an empty Source.
        /// </summary>
        public static string Decrypt(string Source)
        {
            int[] codes = null;
            codes = new int[Strings.Len(Source)];
            int index;

            for (index = 0; index <= Strings.Len(Source) - 1; ++index)
                codes[index] = Strings.Asc(Strings.Mid(Source, index + 1, 1));
            int[] aBytes = GVSEPA.DecryptBytes(codes);
            string str = null;
            int length = aBytes.Length;
            for (int i = 0; i <= length - 1; ++i)
                str = str + Conversions.ToString(Strings.Chr(aBytes[i]));
            return str;

        }

        /// <summary>
        /// Inverts EncryptBytes by writing position upper - i from input i: result[upper - i] =
        /// (271 + i - source[i]) &amp; 255. Example: [205, 207] gives result[1] = 271 - 205 = 66
        /// and result[0] = 272 - 207 = 65, which restores [65, 66].
        /// </summary>
        public static int[] DecryptBytes(int[] aBytes)
        {
            int[] source = null;
            int[] result = new int[Information.UBound(aBytes, 1) + 1];
            source = aBytes;
            int upper = Information.UBound(aBytes, 1);
            int index = 0;
            while (index <= upper)
            {
                result[upper - index] = 271 + index - source[index] & byte.MaxValue;
                ++index;
            }
            return result;
        }

        /// <summary>
        /// Returns null unless the decrypted value under "7436" is longer than two characters.
        /// Otherwise it returns the machine name's first character, then days - 650, then a
        /// checksum, joined by "-".
        /// </summary>
        public static string GetRealSerial()
        {
            string Tmpposn = null;
            string Tmpres = null;
            int count = 0;
            int trialdays;
            // Both reads use the same setting "7435" and differ only in their defaults, so they
            // can give different numbers only when the setting is absent. The defaults are
            // encrypted first, so Decrypt turns them back into "9" and "3"; text that does not
            // parse leaves 0.
            int.TryParse(GVSEPA.Decrypt(Interaction.GetSetting("EMS", "SEPA", "7435", GVSEPA.Encrypt("9"))), out trialdays);
            int days;
            int.TryParse(GVSEPA.Decrypt(Interaction.GetSetting("EMS", "SEPA", "7435", GVSEPA.Encrypt("3"))), out days);
            // TestLicense and TestLicenseOnline save the encrypted company name under "7436". The
            // plain default "0" decrypts to one character, so it fails the length check below.
            Tmpposn = GVSEPA.Decrypt(Interaction.GetSetting("EMS", "SEPA", "7436", "0"));

            if (Strings.Len(Tmpposn ?? "") > 2)
            {
                string tmp = null;
                tmp = System.Environment.MachineName;

                // Example: stored value "Acme", trialdays 9 and machine "PC1" give 65 + 101 + 4 *
                // 9 = 202, then + 80 + 80 + 49 = 411. The machine name's first character is added
                // twice.
                count = Strings.Asc(Strings.Left(Tmpposn, 1));
                count = Convert.ToInt32(count + Strings.Asc(Strings.Right(Tmpposn, 1)));
                count = Convert.ToInt32(count + (Strings.Len(Tmpposn) * trialdays));
                count = Convert.ToInt32(count + Strings.Asc(Strings.Left(tmp, 1)));
                count = Convert.ToInt32(count + Strings.Asc(Strings.Left(tmp, 1)));
                count = Convert.ToInt32(count + Strings.Asc(Strings.Right(tmp, 1)));
                // With the default days of 3, the middle part is -647, so the result reads
                // "P--647-411".
                Tmpres = Strings.Left(tmp, 1) + "-" + (days - 650).ToString() + "-" + count;
            }
            return Tmpres;
        }

        /// <summary>
        /// Produces the last serial character, then ckTotal, then the company name length plus the
        /// number in the last five serial characters. Example: a serial ending "12345" and company
        /// "Acme" give totl = 4 + 12345 = 12349, so the licence is "5" + ckTotal + "12349". An
        /// empty or null serial shows a message box and returns null.
        /// </summary>
        public static string GenerateLicence(string tmpSerial, string tmpCompany)
        {
            int Lencode = 0;
            string tmpLicense = null;
            int ckTotal = 0;

            int i = 0;

            if (Strings.Len(tmpSerial ?? "") != 0)
            {
                Lencode = Strings.Len(tmpSerial);
                var loopTo = Lencode;
                // Right(tmpSerial, Lencode - i) then Left 1 picks the character at 0-based index
                // i, so the first serial character is never counted. On the last pass, when i
                // equals Lencode, an empty string is passed, which ChkInstr scores as 3.
                for (i = 1; i <= loopTo; i++)
                    ckTotal = ckTotal + ChkInstr(Strings.Left(Strings.Right(tmpSerial, Lencode - i), 1));
                // The last five characters of the serial must parse as an integer, or
                // Convert.ToInt32 throws; a serial shorter than five characters is converted
                // whole.
                int totl = Strings.Len(tmpCompany) + Convert.ToInt32(Strings.Right(tmpSerial, 5));
                tmpLicense = Strings.Right(tmpSerial, 1) + ckTotal.ToString() + totl.ToString();
            }
            else
            {
                Interaction.MsgBox("The system was not installed correctly " + Environment.NewLine + "The serial number is invalid");
            }
            return tmpLicense;
        }

        /// <summary>
        /// Scores one character by its 1-based position in hdnInst plus 2, using a case-insensitive
        /// Text comparison, so the first position scores 3. A character that is not found scores 7.
        /// An empty tmpVl makes InStr return its start position 1, which gives 3.
        /// </summary>
        public static int ChkInstr(string tmpVl)
        {
            int vlOutput = 0;
            string hdnInst = null;
            hdnInst = "A;M!N=XYOP123BW7ZECDLQRS8TUGHIJV6FK509-+;4";

            if (Strings.InStr(1, hdnInst, tmpVl, Microsoft.VisualBasic.CompareMethod.Text) == 0)
                vlOutput = 7;
            else
                vlOutput = Strings.InStr(1, hdnInst, tmpVl, Microsoft.VisualBasic.CompareMethod.Text) + 2;

            return vlOutput;
        }

        /// <summary>
        /// Rebuilds the licence string exactly as GenerateLicence does and returns true only when
        /// it equals tmpLicense, with null treated as "". A match is also saved, and an empty
        /// serial shows a message box and returns false.
        /// </summary>
        public static bool TestLicense(string tmpSerial, string tmpCompany, string tmpLicense, string tmpCheckonly)
        {
            bool vlOutput = false;
            int Lencode = 0;
            string tmplength = null;
            int ckTotal = 0;
            int i = 0;

            if (Strings.Len(tmpSerial ?? "") != 0)
            {
                Lencode = Strings.Len(tmpSerial);
                var loopTo = Lencode;
                for (i = 1; i <= loopTo; i++)
                    ckTotal = ckTotal + ChkInstr(Strings.Left(Strings.Right(tmpSerial, Lencode - i), 1));
                int totl = Strings.Len(tmpCompany) + Convert.ToInt32(Strings.Right(tmpSerial, 5));
                tmplength = Strings.Right(tmpSerial, 1) + ckTotal.ToString() + totl.ToString();
            }
            else
            {
                Interaction.MsgBox("The system was not installed correctly " + Environment.NewLine + "The serial number is invalid");
                return vlOutput;
            }
            if ((tmplength ?? "") == (tmpLicense ?? ""))
            {
                // The expiry is 31 December of the current year, formatted with the current
                // culture's month abbreviation.
                string expiry = new DateTime(System.DateTime.Now.Year, 12, 31).ToString("dd-MMM-yyyy");
                vlOutput = true;
                // "N" saves the encrypted licence, serial and company plus the plain expiry; any
                // other value, including null, saves only the encrypted licence.
                if ((tmpCheckonly ?? "") == "N")
                {
                    Interaction.SaveSetting("EMS", "SEPA", "7432", GVSEPA.Encrypt(tmplength));
                    Interaction.SaveSetting("EMS", "SEPA", "7431", GVSEPA.Encrypt(tmpSerial));
                    Interaction.SaveSetting("EMS", "SEPA", "7436", GVSEPA.Encrypt(tmpCompany));
                    Interaction.SaveSetting("EMS", "SEPA", "7439", expiry);
                }
                else
                {
                    Interaction.SaveSetting("EMS", "SEPA", "7432", GVSEPA.Encrypt(tmplength));
                }
            }
            return vlOutput;
        }

        /// <summary>
        /// Works the same way as TestLicense, except that on a full save it stores the caller's
        /// expdate string as given instead of a year-end date.
        /// </summary>
        public static bool TestLicenseOnline(string tmpSerial, string tmpCompany, string tmpLicense, string tmpCheckonly, string expdate)
        {
            bool vlOutput = false;
            int Lencode = 0;
            string tmplength = null;
            int ckTotal = 0;
            int i = 0;

            if (Strings.Len(tmpSerial ?? "") != 0)
            {
                Lencode = Strings.Len(tmpSerial);
                var loopTo = Lencode;
                for (i = 1; i <= loopTo; i++)
                    ckTotal = ckTotal + ChkInstr(Strings.Left(Strings.Right(tmpSerial, Lencode - i), 1));
                int totl = Strings.Len(tmpCompany) + Convert.ToInt32(Strings.Right(tmpSerial, 5));
                tmplength = Strings.Right(tmpSerial, 1) + ckTotal.ToString() + totl.ToString();
            }
            else
            {
                Interaction.MsgBox("The system was not installed correctly " + Environment.NewLine + "The serial number is invalid");
                return vlOutput;
            }
            if ((tmplength ?? "") == (tmpLicense ?? ""))
            {
                vlOutput = true;
                if ((tmpCheckonly ?? "") == "N")
                {
                    Interaction.SaveSetting("EMS", "SEPA", "7432", GVSEPA.Encrypt(tmplength));
                    Interaction.SaveSetting("EMS", "SEPA", "7431", GVSEPA.Encrypt(tmpSerial));
                    Interaction.SaveSetting("EMS", "SEPA", "7436", GVSEPA.Encrypt(tmpCompany));
                    Interaction.SaveSetting("EMS", "SEPA", "7439", expdate);
                }
                else
                {
                    Interaction.SaveSetting("EMS", "SEPA", "7432", GVSEPA.Encrypt(tmplength));
                }
            }
            return vlOutput;
        }
    }

}
