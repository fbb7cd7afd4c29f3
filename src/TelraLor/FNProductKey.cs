/*
 * Builds and checks license keys. MakeLicenseKey and mrk pack a version letter, product code,
 * functionality code, user count, issue day, and expiry and upgrade dates into hex fields. They
 * append a SHA1 hash of those fields plus the product and company names, then scramble the
 * character order. The constructors run DecodeKey, which descrambles, reads the fields at fixed
 * offsets, and rebuilds the key with mrk. The key is valid only if the rebuilt string equals the
 * input, so encoding and decoding must stay in step. The file constructor also matches the product
 * code against a deserialized License.
 */
using System;
using System.IO;
using System.Xml.Serialization;
using System.Text;

namespace TelraLor
{
    /// <summary>
    /// Summary description for ProductKey.
    /// </summary>
    public class FNProductKey
    {
        /// <summary>
        /// Offset subtracted from the day number before it is written into its 4 hex digits, and
        /// added back in DecodeKey.
        /// </summary>
        private static readonly long StartDayNo = 732200; 
        /// <summary>
        /// Offset subtracted from yyyymmdd values so they fit 5 hex digits: 20991231 - 20050101 =
        /// 941130 = "e5c4a".
        /// </summary>
        private static readonly long StartMonth = 20050101;
        /// <summary>
        /// Appended to the hashed text, so changing this string changes the hash part of every key
        /// and makes existing keys fail verification.
        /// </summary>
        private static readonly string Message = "Unable to decode productkey based on SHA256 or SHA512";
        /// <summary>
        /// Position table shared by scramble and descramble; any change to it makes previously
        /// issued keys decode differently and fail.
        /// </summary>
        private static readonly int[] pos = 
			{
                   0,24,44, 2, 7,40,
                  17,46,27,45,31,10,
                  18,43,12, 6,13,47,
                  15,41,19,50, 5,20,
                  21,22,11,25,48,26,
                  29,39,30,23,32,33,
                   3,35,36,37,34,14,
                   8,42,16, 1,28, 9,
                  38, 4
			} ;

        private string mProductCode;
        public string ProductCode
        {
            get { return mProductCode; }
        }

        private string mFunctionality;
        public string Functionality
        {
            get { return mFunctionality; }
        }

        private int mNumberOfUsers;
        public int NumberOfUsers
        {
            get { return mNumberOfUsers; }
        }

        private long mValidUntil;
        public long ValidUntil
        {
            get { return mValidUntil; }
        }

        private long mUpgradeUntil;
        public long UpgradeUntil
        {
            get { return mUpgradeUntil; }
        }

        /// <summary>
        /// Has no public getter and is used by ToString and by the verification rebuild in
        /// DecodeKey.
        /// </summary>
        private long mDayNoIssued;

        private bool mIsValidKey;
        public bool IsValidKey
        {
            get { return mIsValidKey; }
        }

        private bool mIsEvalKey;
        public bool IsEvalKey
        {
            get { return mIsEvalKey; }
        }

        private string mKey;
        public string Key
        {
            get { return mKey; }
        }

        private string mCompanyName;
        public string CompanyName
        {
            get { return mCompanyName; }
        }

        private string mProductName;
        public string ProductName
        {
            get { return mProductName; }
        }

        public DateTime ValidUntilDateTime
        {
            get
            {
                // Splits a yyyymmdd number: 20991231 gives 2099, 12 and 31. When no key was
                // decoded the value is 0, and the DateTime constructor throws
                // ArgumentOutOfRangeException.
                long yy = mValidUntil / 10000;
                long mm = ((mValidUntil % 10000) / 100);
                long dd = mValidUntil % 100;
                return new DateTime((int)yy, (int)mm, (int)dd);
            }
        }

        public DateTime UpgradeUntilDateTime
        {
            get
            {
                long yy = UpgradeUntil / 10000;
                long mm = ((UpgradeUntil % 10000) / 100);
                long dd = UpgradeUntil % 100;
                return new DateTime((int)yy, (int)mm, (int)dd);
            }
        }


        /// <summary>
        /// Initializes a class based on a license file that has been xml serialized.
        /// 
        /// If the productkey is invalid, the constructor will return properyy set. 
        /// It is up to the caller to read IsValidKey, and handle invalidkeys approprietly.
        /// </summary>
        /// <param name="LicenseFileName">
        ///		Name of .fln file containing the serialized xml file.
        /// </param>
        public FNProductKey(string LicenseFileName)
        {
            // A missing file leaves every field at its default and marks the key invalid without
            // throwing.
            if (!File.Exists(LicenseFileName))
            {
                mIsValidKey = false;
                return;
            }
            XmlSerializer xsInMemory = new XmlSerializer(typeof(License), "http://www.dashboard-vendor.example");
            FileStream fs = new FileStream(LicenseFileName, FileMode.Open, FileAccess.Read);
            License lic = (License)xsInMemory.Deserialize(fs);
            fs.Close();
            // Both checks must pass: the key must rebuild exactly from the file's names, and its
            // embedded product code must equal the file's ProductCode.
            mIsValidKey = DecodeKey(lic.LicenseKey, lic.CompanyName, lic.ProductName);
            if (String.Compare(lic.ProductCode, mProductCode) != 0)
                mIsValidKey = false;
        }


        /// <summary>
        /// Creates a new ProductKey instance for the given key.
        /// 
        /// If the productkey is invalid, the constructor will return properyy set. 
        /// It is up to the caller to read IsValidKey, and handle invalidkeys approprietly.
        /// </summary>
        /// <param name="Key">
        /// The string that represents the product key.
        /// </param>
        /// <param name="CompName">
        /// The name of the company must exacly match what was inputted to the keygenerator, and sendt to the costumer
        /// </param>
        public FNProductKey(string Key, string CompName, string ProdName)
        {
            mIsValidKey = DecodeKey(Key, CompName, ProdName);
        }


        /// <summary>
        /// Makes an evaluation key based on the remaining parameters in this class
        /// </summary>
        /// <param name="CompName"></param>
        /// <param name="ProdCode"></param>
        /// <param name="ProdName"></param>
        /// <param name="Func"></param>
        public void MakeEvaluationKey(string CompName, string ProdCode, string ProdName, string Func)
        {
            // Sets the fields directly without producing a key string, so Key keeps whatever value
            // it had before.
            mProductCode = ProdCode;
            mFunctionality = Func;
            mProductName = ProdName;
            mCompanyName = CompName;
            mIsEvalKey = true;
            mIsValidKey = true;
            mNumberOfUsers = 1;
            mUpgradeUntil = 20991231;
            mValidUntil = 20991231;
            // Using the offset itself makes the stored day offset zero.
            mDayNoIssued = StartDayNo;
        }


        /// <summary>
        /// Generates a new ProductKey, and returns it from the function.
        /// </summary>
        /// <param name="ProdCode"></param>
        /// <param name="ProdName"></param>
        /// <param name="Func"></param>
        /// <param name="CompName"></param>
        /// <param name="NoOfUsers"></param>
        /// <param name="KeyValidUntil"></param>
        /// <param name="KeyUpgradeUntil"></param>
        /// <returns></returns>
        public static string MakeLicenseKey(string ProdCode, string ProdName, string Func,
                                            string CompName, int NoOfUsers,
                                            long KeyValidUntil, long KeyUpgradeUntil)
        {
            // A tick is 100 ns, so 864000000000 ticks make one day, and this is the whole number
            // of days since DateTime.MinValue.
            long DayNoIssued = DateTime.Now.Ticks / 864000000000;
            return mrk(ProdCode, ProdName, Func, CompName, NoOfUsers,
                       KeyValidUntil, KeyUpgradeUntil, DayNoIssued);
        }


        /// <summary>
        /// Calls ValidUntilDateTime and UpgradeUntilDateTime, so it throws when those values are
        /// not real dates, for instance 0.
        /// </summary>
        public string ToString()
        {
            StringBuilder sb = new StringBuilder();
            sb.AppendFormat("Key:             {0}", mKey);
            sb.AppendFormat("\r\nCompany name:    {0}", mCompanyName);
            sb.AppendFormat("\r\nProduct name:    {0}", mProductName);
            sb.AppendFormat("\r\nProduct code:    {0}", mProductCode);
            sb.AppendFormat("\r\nFunctionality:   {0}", mFunctionality);
            sb.AppendFormat("\r\nDay no issued:   {0}", mDayNoIssued);
            sb.AppendFormat("\r\nNumber of users: {0}", mNumberOfUsers);
            sb.AppendFormat("\r\nValid until:     {0} - {1}", mValidUntil, ValidUntilDateTime);
            sb.AppendFormat("\r\nUpgrade Until:   {0} - {1}", mUpgradeUntil, UpgradeUntilDateTime);
            sb.AppendFormat("\r\nIs valid key:    {0}", mIsValidKey.ToString() );
            return sb.ToString();
        }


        private static string mrk(string ProdCode, string ProdName, string Func,
                                  string CompName, int NoOfUsers,
                                  long KeyValidUntil, long KeyUpgradeUntil, long DayNoIssued)
        {
            // The resulting key layout has a 24-character header (1+4+2+3+4+5+5), then 40 hex
            // digits for the 20 SHA1 bytes, then 10 more for five repeated bytes, 74 characters
            // before scrambling.
            StringBuilder sb = new StringBuilder();

            KeyValidUntil -= StartMonth;
            KeyUpgradeUntil -= StartMonth;
            DayNoIssued -= StartDayNo;

            // The product and functionality codes are passed as format strings, so a brace in
            // either makes AppendFormat throw FormatException.
            sb.AppendFormat("A", new object[0]);
            sb.AppendFormat(ProdCode.PadRight(4, ' ').Substring(0, 4), new object[0]);
            sb.AppendFormat(Func.PadRight(2, ' ').Substring(0, 2), new object[0]);
            // L2H pads but never truncates, so a value wider than its field shifts every later
            // field; the user count must stay at or below 0xfff (4095).
            sb.Append(L2H(NoOfUsers, 3));
            sb.Append(L2H(DayNoIssued, 4));
            sb.Append(L2H(KeyValidUntil, 5));
            sb.Append(L2H(KeyUpgradeUntil, 5));
            string result = sb.ToString();

            // ProdName and CompName are hashed but not stored in the key, so DecodeKey can verify
            // only when given exactly the same names; the company name is padded or cut to 20
            // characters first.
            sb.Append(ProdName);
            sb.Append(CompName.PadRight(20, ' ').Substring(0, 20));
            sb.Append(Message);

            byte[] crypt = FNUtil.CryptPassword(sb.ToString());
            for (int i = 0; i < crypt.Length; i++)
            {
                result += L2H(crypt[i], 2);
            }

            // Every modulus is below 20, so these indexes stay inside the SHA1 output; for
            // example, a day offset of 10 picks crypt[10 % 4] = crypt[2].
            result += L2H(crypt[DayNoIssued % 4], 2);
            result += L2H(crypt[KeyValidUntil % 12], 2);
            result += L2H(crypt[KeyUpgradeUntil % 6], 2);
            result += L2H(crypt[NoOfUsers % 15], 2);
            result += L2H(crypt[DayNoIssued % 9], 2);

            return scramble(result);
        }

        private bool DecodeKey(string KeyVal, string CompName, string ProdName)
        {
            string s;

            // A key shorter than the largest position in pos makes descramble throw, and one
            // shorter than 24 characters makes the Substring calls throw, rather than returning
            // false.
            string de = descramble(KeyVal);
            mKey = KeyVal;
            mCompanyName = CompName;
            mProductName = ProdName;

            char KeyVers = de.Substring(0, 1)[0];

            mProductCode = de.Substring(1, 4);
            mFunctionality = de.Substring(5, 2);

            s = de.Substring(7, 3);
            mNumberOfUsers = (int)H2L(s);

            s = de.Substring(10, 4);
            mDayNoIssued = H2L(s) + StartDayNo;

            s = de.Substring(14, 5);
            mValidUntil = H2L(s) + StartMonth;

            s = de.Substring(19, 5);
            mUpgradeUntil = H2L(s) + StartMonth;

            // Verify key
            string DecodeTest = mrk(mProductCode, ProdName, mFunctionality, CompName,
                                    mNumberOfUsers, mValidUntil, mUpgradeUntil, mDayNoIssued);

            // L2H emits lowercase hex, and this comparison is case-sensitive. An uppercase key
            // parses fine through H2L, but it fails here.
            if (String.Compare(DecodeTest, KeyVal) == 0)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Only the first pos.Length characters are rearranged, each taking the character at
        /// key[pos[i]]; characters after them keep their places.
        /// </summary>
        private static string scramble(string key)
        {
            StringBuilder sb = new StringBuilder(key);
            for (int i = 0; i < pos.Length; i++)
            {
                sb[i] = key[pos[i]];
            }
            return sb.ToString();
        }

        /// <summary>
        /// Writes each of the first pos.Length characters back to the position scramble read it
        /// from.
        /// </summary>
        private static string descramble(string key)
        {
            StringBuilder sb = new StringBuilder(key);
            for (int i = 0; i < pos.Length; i++)
            {
                sb[pos[i]] = key[i];
            }
            return sb.ToString();
        }

        /// <summary>
        /// Lowercase hex left-padded with zeros to at least p digits: 255 with p = 4 gives "00ff",
        /// while a longer value is kept whole.
        /// </summary>
        private static string L2H(long v, int p)
        {
            // Convert to hex
            string s = v.ToString("x");
            
            // Make sure length is larger than or equal p
            return s.PadLeft(p, '0');
        }


        private static long H2L(string h)
        {
            long v = 0;
            char c;
            // Powers of 16 from 16^0 to 16^5, so at most six digits can be read; a longer string
            // runs past hv and throws IndexOutOfRangeException.
            long[] hv = { 1, 16, 256, 4 * 1024, 64 * 1024, 1024 * 1024 };
            int hvi = 0;

            // Reads digits from the right: "e5c4a" gives 10 + 4*16 + 12*256 + 5*4096 + 14*65536 =
            // 941130.
            for (int n = h.Length - 1; n >= 0; n--)
            {
                c = h[n];
                if (c >= '0' && c <= '9')
                {
                    c = (char)(c - '0');
                    v += c * hv[hvi];
                }
                else
                {
                    // Letters are not range-checked, so any letter maps to 10 plus its distance
                    // from 'A', for example 'G' gives 16.
                    c = Char.ToUpper(c);
                    long hex = 10 + (c - 'A');
                    v += hex * hv[hvi];
                }
                hvi++;
            }
            return v;
        }
    }
}
