/*
 * Tests of the settings and help pages cover saving a data source and style sheet and carrying
 * them into a new session through the L4NDash cookie. They also cover switching page help on and
 * off, and the error page for an unreachable data source or a broken config section. The data
 * source test writes one ERROR row to Log and one WARN row to TestLog under the same logger, so
 * the summary's level shows which database a session reads.
 */
using System;
using System.Net;
using Xunit;

namespace L4NDash.Tests
{
	public class SettingsTests
	{
		private const string Dashboard = "/PageDashboard/Dashboard.aspx";

		[Fact]
		public void SettingsSwitchDataSourceAndStyleSheetAndCookieKeepsThem()
		{
			string logger = Browser.NewLogger();
			Browser.Log("Log", logger, "ERROR", DateTime.Now.AddHours(-1), "in Log");
			Browser.Log("TestLog", logger, "WARN", DateTime.Now.AddHours(-1), "in TestLog");

			Browser b = new Browser();
			b.Get("/PageSettings/Settings.aspx");
			Assert.Contains("<option value=\"GreyArial.css\">GreyArial.css</option>", b.Html);
			// Ticking cbCreateCookie makes the save also write the L4NDash cookie. The settings
			// page then shows both choices selected and no password from the connection string.
			b.Post("LBDataSource", "Test", "LBStyleSheet", "GreyArial.css", "cbCreateCookie", "on", "btSave", "Save");
			b.Get("/PageSettings/Settings.aspx");
			Assert.Contains("<option selected=\"selected\" value=\"Test\">Test</option>", b.Html);
			Assert.DoesNotContain("Password=", b.Html);
			Assert.Contains("<option selected=\"selected\" value=\"GreyArial.css\">", b.Html);
			b.Post("btSave", "Save");
			b.Get(Dashboard);
			Assert.Contains("StyleSheet/GreyArial.css", b.Html);
			b.FilterLogger(logger);
			Assert.Equal("Today|1|||1||", b.SummaryRow(1));

			// A new session reads the cookie back
			Browser next = new Browser();
			Uri site = new Uri(Browser.Site);
			// Only the L4NDash cookie is copied into the new Browser, so its new session has
			// nothing but the cookie to go on.
			next.Cookies.Add(site, b.Cookies.GetCookies(site)["L4NDash"]);
			next.Get(Dashboard);
			Assert.Contains("StyleSheet/GreyArial.css", next.Html);
			next.FilterLogger(logger);
			Assert.Equal("Today|1|||1||", next.SummaryRow(1));

			// Without the cookie a session reads the first data source
			Browser other = new Browser();
			other.Get(Dashboard);
			Assert.Contains("StyleSheet/OceanVerdana.css", other.Html);
			other.FilterLogger(logger);
			// Without the cookie the summary counts the ERROR row from Log rather than the WARN
			// row from TestLog.
			Assert.Equal("Today|1||1|||", other.SummaryRow(1));
		}

		[Fact]
		public void HelpShowsTheTextsAndTurnsThePagesHelpOnAndOff()
		{
			// Clean up shows a log table with rows only (on an empty one it ends in a server error)
			Browser.Log("Log", Browser.NewLogger(), "INFO", DateTime.Now, "for Clean up");
			Browser b = new Browser();
			b.Get("/PageHelp/Help.aspx");
			Assert.Contains("Clean up shows the number of rows", b.Text("laText4"));
			Assert.Contains("AdoNetAppender", b.Text("laText6"));
			// Page help stays off until cbShowHelp is saved on the Help page. It then shows on
			// each page, and saving the box unticked hides it again.
			Assert.DoesNotContain("Clean up shows the number of rows", b.Get("/CleanUp.aspx"));

			b.Get("/PageHelp/Help.aspx");
			b.Post("cbShowHelp", "on", "btSave", "Save");
			Assert.Contains("Clean up shows the number of rows", b.Get("/CleanUp.aspx"));
			Assert.Contains("Settings chooses the stylesheet", b.Get("/PageSettings/Settings.aspx"));
			b.Get(Dashboard);
			Assert.Contains("The dashboard counts the rows", b.Text("Help_laHelpText1"));
			Assert.Contains("The filter narrows", b.Text("Help_laHelpText2"));
			Assert.Contains("New events lists the newest rows", b.Get("/PageLogging/NewEvents.aspx"));

			b.Get("/PageHelp/Help.aspx");
			b.Post("cbShowHelp", null, "btSave", "Save");
			Assert.DoesNotContain("Clean up shows the number of rows", b.Get("/CleanUp.aspx"));
		}

		[Fact]
		public void UnreachableDataSourceOrBrokenConfigEndsInTheErrorPage()
		{
			// The /nodb and /badconfig paths serve the site with a data source that can't be
			// reached and with an unknown element in its config section, and each ends in the
			// error page with its own message.
			string page = new Browser().Get("/nodb" + Dashboard);
			Assert.Contains("L4NDashboard - Unexpected Error!", page);
			Assert.Contains("Error Connection to Datasource. Error message: ", page);
			Assert.DoesNotContain("Password=", page);
			page = new Browser().Get("/badconfig" + Dashboard);
			Assert.Contains("Error reading &lt;l4ndash&gt; config section in web.config", page);
			Assert.Contains("Unknown section/element in config: bogus", page);
		}
	}
}
