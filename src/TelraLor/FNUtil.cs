/*
 * Static helpers shared by the pages: app settings with fallback defaults, date formatting and
 * parsing, list selection, request and path helpers, SHA1 hashing and byte comparison, text file
 * reading, and SQL string quoting. The constructor throws, so members are reached only statically.
 * The Config*Format readers feed DateTime2UserFormat, Date2UserFormat and DateTimeFromUser, so
 * changing a setting changes both display and parsing. CryptPassword is used by IsCorrectPassword
 * and by FNProductKey, whose key layout depends on its 20-byte output.
 */
using System;
using System.Text;
using System.IO;
using System.Globalization;
using System.Configuration;
using System.Data;
using System.Web;
using System.Security;
using System.Security.Cryptography;
using System.Web.UI.WebControls;
using System.Reflection;
using log4net;

namespace TelraLor
{
	/// <summary>
	/// Used in to combine a common set of utilities needed by most of the logic.
	/// Mostly commen config/connect and date/time convertion stuff
	/// </summary>
	public class FNUtil
	{
        /// <summary>
        /// Used only by ReadTextFile to record missing files and read errors.
        /// </summary>
        private static readonly ILog log = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        // This class is just a helper clas thus should not be instantiated
        public FNUtil()
		{
			// Throwing here stops any instance from being created.
			throw new Exception("Wrong use of FNUtil class, this class should not be instansiated");
		}

		/// <summary>
		/// Returns the ConnectionString based on the values in the web.config file
		/// </summary>
		/// <returns></returns>
		public static string GetConnectionString()
		{
            // Returns null when the DataSource key is absent.
            return ConfigurationSettings.AppSettings["DataSource"];
		}

        public static string ConfigDateTimeFormat()
        {
            string s = null;
            // Used both when the setting is missing and when reading the settings throws.
            string df = "yyyy/MM/dd HH:mm:ss";
            try 
            {
                s = ConfigurationSettings.AppSettings["DateTimeFormat"];
                if (s == null) s = df;
            }
            catch 
            {
                s = df;
            }
            return s;
        }

        public static string ConfigDateFormat()
        {
            string s = null;
            string df = "yyyy/MM/dd";
            try 
            {
                s = ConfigurationSettings.AppSettings["DateFormat"];
                if (s == null) s = df;
            }
            catch
            {
                s = df;
            }
            return s;
        }

        public static string ConfigUserInputDateFormat()
        {
            string s = null;
            string df = "yyyy/MM/dd";
            try 
            {
                s = ConfigurationSettings.AppSettings["UserInputDateFormat"];
                if (s == null) s = df;
            }
            catch
            {
                s = df;
            }
            return s;
        }

        public static string DateTime2UserFormat(System.DateTime dt)
        {
            string dtf = ConfigDateTimeFormat();
            // InvariantInfo keeps separators and month names independent of the server culture; a
            // "/" in the format always comes out as "/".
            return dt.ToString(dtf, System.Globalization.DateTimeFormatInfo.InvariantInfo);
        }

        public static string Date2UserFormat(System.DateTime dt)
        {
            string dtf = ConfigDateFormat();
            return dt.ToString(dtf, System.Globalization.DateTimeFormatInfo.InvariantInfo);
        }

        public static string DateTime2dbFormat(System.DateTime dt, bool UseApos)
        {
            string dtf = "";

            // Builds a fixed yyyyMMdd HH:mm:ss.fff string by hand, ignoring configuration, so
            // database literals do not depend on culture or settings.
            dtf += dt.Year.ToString("0000") + dt.Month.ToString("00") + dt.Day.ToString("00") + " "
                 + dt.Hour.ToString("00") + ":" + dt.Minute.ToString("00") + ":" + dt.Second.ToString("00")
                 + "." + dt.Millisecond.ToString("000");

            // UseApos wraps the value in single quotes for use as a literal inside SQL text.
            if (UseApos) dtf = "'" + dtf + "'";

            return dtf;
        }

        public static System.DateTime DateTimeFromUser(string UserInput)
        {
            try
            {
                // Any mismatch with the configured format, including null or empty input, is
                // caught and reported as DateTime.MinValue, which callers test for.
                return System.DateTime.ParseExact(UserInput, ConfigUserInputDateFormat(), DateTimeFormatInfo.InvariantInfo);
            } 
            catch 
            {
                return DateTime.MinValue;
            }
        }

        public static bool SetCurrentInDropDown(DropDownList ddl, string val)
        {
            ListItem li;

            // FindByValue returns null when no item has that value, and the method then returns
            // false. Other items' Selected state is left unchanged.
            li = ddl.Items.FindByValue(val);
            if (li != null)
            {
                li.Selected = true;
                return true;
            } 
            else return false;
        }

        public static bool SetCurrentInListBox(ListBox lb, string val)
        {
            ListItem li;

            li = lb.Items.FindByValue(val);
            if (li != null)
            {
                li.Selected = true;
                return true;
            } 
            else return false;
        }

        public static void Redirect(string url)
        {
            HttpContext ctx = HttpContext.Current;
            // Response.Redirect with this overload ends the current response by throwing
            // ThreadAbortException, so code after the call does not run.
            ctx.Response.Redirect(url);
        }

        public static string GetRequestIp()
        {
            HttpContext ctx = HttpContext.Current;
            string ip = ctx.Request.UserHostAddress;

            // An empty address is reported as "Unknown".
            if (ip.Length == 0) ip = "Unknown";
            return ip;
        }

        /// <summary>
        /// If you need to save passwords in a database, this method must be called before the password is stored
        /// Then the method IsCorrectPassword can be used to verify if the inputted password is correct or not.
        /// (The method may return an array of differnt length if you assign Algorithm to other than SHA1)
        /// </summary>
        public static byte[] CryptPassword(string Password)
        {
            System.Text.UnicodeEncoding UnicodeEncoding = new UnicodeEncoding();
            SHA1 Algorithm = new SHA1Managed();

            byte[] PasswordBytes;
            // UTF-16 encoding of the string, so the same text always hashes to the same 20 SHA1
            // bytes. A different algorithm would change both stored hashes and every FNProductKey
            // key.
            PasswordBytes = UnicodeEncoding.GetBytes(Password);

            byte[] Crypt = Algorithm.ComputeHash(PasswordBytes);

            return Crypt;
        }

        /// <summary>
        /// Returns true is the inputted password (inputted as a string) is correct. 
        /// In other words - it checks the inputted (clear text) password against the stored (encrypted) password. 
        /// </summary>
        public static Boolean IsCorrectPassword(string Password, byte[] StoredPassword)
        {
            byte[] UserInput = CryptPassword(Password);
            return ByteArrayCompare(UserInput, StoredPassword);
        }

        public static bool ByteArrayCompare(byte[] b1, byte[] b2)
        {
            int b1Size = b1.GetLength(0);
            // Arrays of different length differ at once; otherwise the first unequal byte returns
            // false. Null arguments throw.
            if (b1Size != b2.GetLength(0)) return false;
            for(int i=0; i < b1Size; i++)
            {
                if (b1[i] != b2[i]) return false;
            }
            return true;
        }

        public static string GetAppDirectory()
        {
            HttpContext c = HttpContext.Current;
            // Physical folder of the application root.
            return c.Server.MapPath(c.Request.ApplicationPath);
        }

        public static string GetAppPath() 
        {
            HttpContext ctx = HttpContext.Current;
            return ctx.Request.ApplicationPath;
        }

        public static string PagePath(string Page) 
        {
            string p = GetAppPath();    
            if (p.Length > 0) 
            {
                // Adds a separator only when missing: "/app" and "x.aspx" give "/app/x.aspx",
                // while root "/" gives "/x.aspx".
                if ((p[p.Length-1] != '/') && (p[p.Length-1] != '\\')) 
                {
                    p += "/";
                }
            }
            return p + Page;
        }


        public static string ReadTextFile(string FileName)
        {
            // Returns null both for a missing file and for a read error, logging each, so callers
            // must handle null.
            if (!File.Exists(FileName))
            {
                log.Error("File not found: " + FileName);
                return null;
            }

            log.Debug("Reading file: " + FileName);

            StreamReader sr = null;

            try
            {
                sr = File.OpenText(FileName);
                string txt = sr.ReadToEnd();
                sr.Close();
                return txt;
            }
            catch ( Exception ex )
            {
                log.Error("Error reading file: " + FileName, ex);
                if (sr != null) sr.Close();
                return null;
            }
        }

        public static string SafeSqlParameter(string s) {
            // Doubles embedded single quotes and wraps the text: it's becomes 'it''s'.
            s = s.Replace("'", "''");
            return "'" + s + "'";
        }




	}
}
