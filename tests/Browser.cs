using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Text.RegularExpressions;
using System.Web;
using Npgsql;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace L4NDash.Tests
{
	// A browser on the running site: keeps its cookies and posts the page's form back as a browser does
	public class Browser
	{
		public const string Site = "http://127.0.0.1:8080";
		public const string Database = "Host=localhost;Database=l4ndash;Username=l4ndash;Password=l4ndash";
		public const string TestDatabase = "Host=localhost;Database=l4ndash_test;Username=l4ndash;Password=l4ndash";

		public readonly CookieContainer Cookies = new CookieContainer();
		private HttpClient mClient;
		public string Html = "";
		public Uri Url;

		public Browser()
		{
			// The handler shares Cookies, so the session cookie goes with every request and a test
			// can copy it into another Browser.
			mClient = new HttpClient(new HttpClientHandler { CookieContainer = Cookies });
			mClient.Timeout = TimeSpan.FromMinutes(3);
		}

		public string Get(string Path)
		{
			return Send(new HttpRequestMessage(HttpMethod.Get, Site + Path));
		}

		// Posts the form with its fields as they stand, changed by Fields (a null value leaves the field out)
		public string Post(params string[] Fields)
		{
			Dictionary<string, string> form = new Dictionary<string, string>();
			foreach (Match m in Regex.Matches(Html, "<input\\b[^>]*>"))
			{
				string type = Attr(m.Value, "type"), name = Attr(m.Value, "name");
				// Submit buttons are left out, since the clicked one is passed in Fields. Unticked
				// checkboxes and radios are left out too, as a browser does.
				if (name == null || type == "submit" || ((type == "checkbox" || type == "radio") && !m.Value.Contains("checked")))
					continue;
				// A ticked checkbox without a value posts "on".
				form[name] = Attr(m.Value, "value") ?? (type == "checkbox" ? "on" : "");
			}
			foreach (Match m in Regex.Matches(Html, "<select\\b[^>]*name=\"([^\"]*)\"[^>]*>(.*?)</select>", RegexOptions.Singleline))
			{
				// Takes the selected option, else the first. The pattern expects
				// selected="selected" right before value.
				Match option = Regex.Match(m.Groups[2].Value, "<option selected=\"selected\" value=\"([^\"]*)\"");
				if (!option.Success)
					option = Regex.Match(m.Groups[2].Value, "<option\\b[^>]*value=\"([^\"]*)\"");
				form[HttpUtility.HtmlDecode(m.Groups[1].Value)] = HttpUtility.HtmlDecode(option.Groups[1].Value);
			}
			// Fields are name/value pairs: ("a", "1", "b", null) sets a to 1 and removes b. An odd
			// count throws.
			for (int i = 0; i < Fields.Length; i += 2)
			{
				if (Fields[i + 1] == null)
					form.Remove(Fields[i]);
				else
					form[Fields[i]] = Fields[i + 1];
			}
			// The action is resolved against Url, the address after any redirect.
			string action = HttpUtility.HtmlDecode(Regex.Match(Html, "<form[^>]*action=\"([^\"]*)\"").Groups[1].Value);
			HttpRequestMessage request = new HttpRequestMessage(HttpMethod.Post, new Uri(Url, action));
			request.Content = new FormUrlEncodedContent(form);
			return Send(request);
		}

		// A click on a link that posts back, such as javascript:__doPostBack('LogRows$LogGrid','Show$0')
		public string PostBack(string Target, string Argument)
		{
			return Post("__EVENTTARGET", Target, "__EVENTARGUMENT", Argument);
		}

		// The text of the label (span) with the id
		public string Text(string Id)
		{
			return Clean(Regex.Match(Html, "<span id=\"" + Id + "\"[^>]*>(.*?)</span>", RegexOptions.Singleline).Groups[1].Value);
		}

		// The cell texts of each row of the table with the id
		public List<string[]> Rows(string Id)
		{
			List<string[]> rows = new List<string[]>();
			// Takes the text from the id to the first </table>, so a nested table would cut it
			// short.
			string table = Regex.Match(Html, "id=\"" + Id + "\".*?</table>", RegexOptions.Singleline).Value;
			foreach (Match tr in Regex.Matches(table, "<tr.*?</tr>", RegexOptions.Singleline))
			{
				List<string> cells = new List<string>();
				foreach (Match td in Regex.Matches(tr.Value, "<t[dh][^>]*>(.*?)</t[dh]>", RegexOptions.Singleline))
					cells.Add(Clean(td.Groups[1].Value));
				rows.Add(cells.ToArray());
			}
			return rows;
		}

		// The summary table's row of the period (1..4): name, total and the five level counts
		public string SummaryRow(int Period)
		{
			// Row 0 is the heading, so Period indexes the rows directly.
			return string.Join("|", Rows("Summary_SummaryTable")[Period]);
		}

		// The messages of the listed log rows
		public List<string> Messages()
		{
			List<string> messages = new List<string>();
			foreach (string[] row in Rows("LogRows_LogGrid"))
				if (row.Length == 5 && row[0] != "Date")
					messages.Add(row[4]);
			return messages;
		}

		private static string Clean(string Html)
		{
			// Tags become spaces so the texts of adjacent elements stay apart.
			return HttpUtility.HtmlDecode(Regex.Replace(Html, "<[^>]*>", " ")).Trim();
		}

		private string Send(HttpRequestMessage Request)
		{
			HttpResponseMessage response = mClient.SendAsync(Request).Result;
			Url = response.RequestMessage.RequestUri;
			Html = response.Content.ReadAsStringAsync().Result;
			return Html;
		}

		private static string Attr(string Tag, string Name)
		{
			Match m = Regex.Match(Tag, "\\b" + Name + "=\"([^\"]*)\"");
			return m.Success ? HttpUtility.HtmlDecode(m.Groups[1].Value) : null;
		}

		// Writes a log row into Table (TestLog is in the Test data source's database); returns its Id
		public static int Log(string Table, string Logger, string Level, DateTime Date, string Message, string Exception = null)
		{
			// TestLog rows go to the test database, and rows of any other table go to the main
			// one.
			return (int)SqlIn(Table == "TestLog" ? TestDatabase : Database, "INSERT INTO " + Table + " (Date, Thread, Level, Logger, Message, Exception) VALUES (@d, 'T1', @l, @g, @m, @e) RETURNING Id",
				"d", Date, "l", Level, "g", Logger, "m", Message, "e", (object)Exception ?? DBNull.Value);
		}

		public static object Sql(string Statement, params object[] Parameters)
		{
			return SqlIn(Database, Statement, Parameters);
		}

		public static object SqlIn(string ConnectionString, string Statement, params object[] Parameters)
		{
			using (NpgsqlConnection c = new NpgsqlConnection(ConnectionString))
			{
				c.Open();
				NpgsqlCommand cmd = new NpgsqlCommand(Statement, c);
				// Parameters alternate name and value.
				for (int i = 0; i < Parameters.Length; i += 2)
					cmd.Parameters.AddWithValue((string)Parameters[i], Parameters[i + 1]);
				return cmd.ExecuteScalar();
			}
		}

		// A logger name of the test's own, so that it counts only its own rows
		public static string NewLogger()
		{
			// "N" gives 32 hex digits without hyphens.
			return "Test." + Guid.NewGuid().ToString("N");
		}

		// Sets the filter of the page (Dashboard or New events) to the logger
		public void FilterLogger(string Logger)
		{
			Post("Filter$TbLogger", Logger, "Filter$DdLoggerType", "T", "Filter$BtSet", "Set filter");
		}
	}
}
