/*
 * Tests of the dashboard write log rows at set ages under a fresh logger, filter the page to that
 * logger, and read the summary table and the drill-down grid. The summary has one row per period.
 * The grid lists a period's rows, a level's rows or both when the page is opened with Time and
 * Level in its query. Filter, paging and detail posts go back through the page's own form, and the
 * filter set by one Browser holds over its later requests.
 */
using System;
using Xunit;

namespace L4NDash.Tests
{
	public class DashboardTests
	{
		private const string Dashboard = "/PageDashboard/Dashboard.aspx";

		private static DateTime HoursAgo(double Hours)
		{
			// Ages count back from this machine's clock, and the site runs on the same machine.
			return DateTime.Now.AddHours(-Hours);
		}

		[Fact]
		public void SummaryCountsEachPeriodAndLevel()
		{
			string logger = Browser.NewLogger();
			Browser.Log("Log", logger, "ERROR", HoursAgo(1), "a");
			Browser.Log("Log", logger, "ERROR", HoursAgo(2), "b");
			Browser.Log("Log", logger, "INFO", HoursAgo(3), "c");
			Browser.Log("Log", logger, "WARN", HoursAgo(30), "d");
			Browser.Log("Log", logger, "FATAL", HoursAgo(5 * 24), "e");
			Browser.Log("Log", logger, "DEBUG", HoursAgo(20 * 24), "f");
			// Sixty days back lies outside even the last-month row, so this row is counted in no
			// period.
			Browser.Log("Log", logger, "DEBUG", HoursAgo(60 * 24), "before every period");

			Browser b = new Browser();
			b.Get(Dashboard);
			b.FilterLogger(logger);
			Assert.Equal("Period|Status/Total|Fatal|Error|Warning|Info|Debug", b.SummaryRow(0));
			// Each row joins name, total and the Fatal to Debug counts with '|', and a level with
			// no rows leaves an empty cell. Today, for example, has two ERROR rows and one INFO
			// row, which gives a total of 3.
			Assert.Equal("Today|3||2||1|", b.SummaryRow(1));
			Assert.Equal("Yesterday|1|||1||", b.SummaryRow(2));
			Assert.Equal("Last week|1|1||||", b.SummaryRow(3));
			Assert.Equal("Last month|1|||||1", b.SummaryRow(4));
			// The total cell links to its period's drill-down, and its span class marks the
			// period's status.
			Assert.Contains("<a href=\"Dashboard.aspx?Time=1\"><span class=\"Error\">3</span></a>", b.Html);
			Assert.Contains("<span class=\"SumOk\">1</span>", b.Html);
		}

		[Fact]
		public void DrillDownListsTheMatchingRowsAndShowsOneWhole()
		{
			string logger = Browser.NewLogger();
			int newest = Browser.Log("Log", logger, "ERROR", HoursAgo(1), "newest error", "System.Exception: newest");
			Browser.Log("Log", logger, "INFO", HoursAgo(1.5), "info today");
			Browser.Log("Log", logger, "ERROR", HoursAgo(2), "older error");
			Browser.Log("Log", logger, "ERROR", HoursAgo(30), "error yesterday");
			Browser.Log("Log", logger, "ERROR", HoursAgo(60 * 24), "error before every period");

			Browser b = new Browser();
			b.Get(Dashboard);
			b.FilterLogger(logger);
			// Time=1 with Level=ERROR lists today's ERROR rows, newest first. The row from
			// yesterday and the sixty-day-old row stay out.
			b.Get(Dashboard + "?Time=1&Level=ERROR");
			Assert.Equal(new[] {"newest error", "older error"}, b.Messages());
			// A filter that lists no rows, then one that does: the rows are shown again
			b.FilterLogger(logger + ".none");
			Assert.Empty(b.Messages());
			b.FilterLogger(logger);
			Assert.Equal(new[] {"newest error", "older error"}, b.Messages());
			b.Get(Dashboard + "?Time=1");
			Assert.Equal(new[] {"newest error", "info today", "older error"}, b.Messages());
			// Level alone takes in yesterday's error too, but not the row older than every period.
			b.Get(Dashboard + "?Level=ERROR");
			Assert.Equal(new[] {"newest error", "older error", "error yesterday"}, b.Messages());

			// Show$0 opens the first listed row in the detail view, and the list under it stays as
			// it was.
			b.PostBack("LogRows$LogGrid", "Show$0");
			Assert.Equal(newest.ToString(), b.Text("LogRowDetailView_laId"));
			Assert.Equal(logger, b.Text("LogRowDetailView_laLogger"));
			Assert.Equal("System.Exception: newest", b.Text("LogRowDetailView_laException"));
			Assert.Equal(new[] {"newest error", "older error", "error yesterday"}, b.Messages());
		}

		[Fact]
		public void DrillDownPagesThroughTheRows()
		{
			string logger = Browser.NewLogger();
			for (int i = 1; i <= 27; i++)
				Browser.Log("Log", logger, "WARN", HoursAgo(i / 10.0), "row " + i);

			Browser b = new Browser();
			b.Get(Dashboard);
			b.FilterLogger(logger);
			b.Get(Dashboard + "?Time=1&Level=WARN");
			Assert.Equal(25, b.Messages().Count);
			Assert.Equal("row 1", b.Messages()[0]);
			b.PostBack("LogRows$LogGrid", "Page$2");
			Assert.Equal(new[] {"row 26", "row 27"}, b.Messages());
			// The Show index counts within the current page, so Show$1 on page 2 opens row 27.
			b.PostBack("LogRows$LogGrid", "Show$1");
			Assert.Equal("row 27", b.Text("LogRowDetailView_laMessage"));
		}

		[Fact]
		public void FilterMatchesLoggerAndLevels()
		{
			string logger = Browser.NewLogger();
			Browser.Log("Log", logger + ".Alpha", "ERROR", HoursAgo(1), "a");
			Browser.Log("Log", logger + ".Beta", "INFO", HoursAgo(1), "b");
			Browser.Log("Log", logger + ".Beta", "DEBUG", HoursAgo(1), "c");
			// Substring(5) drops the "Test." that NewLogger puts in front. The E and C posts can
			// then give a text that is not the start of any logger name, and they still match
			// rows, as their counts show.
			string id = logger.Substring(5);

			Browser b = new Browser();
			b.Get(Dashboard);
			// Choosing a name in DdLoggerName posts back with the list as event target, which
			// copies the name into the TbLogger box.
			b.Post("Filter$DdLoggerName", logger + ".Alpha", "__EVENTTARGET", "Filter$DdLoggerName");
			Assert.Contains("value=\"" + logger + ".Alpha\" name=\"Filter$TbLogger\"", b.Html);
			b.Post("Filter$TbLogger", logger, "Filter$DdLoggerType", "S", "Filter$BtSet", "Set filter");
			Assert.Equal("Today|3||1||1|1", b.SummaryRow(1));
			b.Post("Filter$TbLogger", id + ".Beta", "Filter$DdLoggerType", "E", "Filter$BtSet", "Set filter");
			Assert.Equal("Today|2||||1|1", b.SummaryRow(1));
			b.Post("Filter$TbLogger", id + ".Al", "Filter$DdLoggerType", "C", "Filter$BtSet", "Set filter");
			Assert.Equal("Today|1||1|||", b.SummaryRow(1));
			b.Post("Filter$TbLogger", logger + ".Beta", "Filter$DdLoggerType", "T", "Filter$BtSet", "Set filter");
			Assert.Equal("Today|2||||1|1", b.SummaryRow(1));
			// Posting null for CbInfo and CbDebug unticks them, which leaves only the ERROR row of
			// the three.
			b.Post("Filter$TbLogger", logger, "Filter$DdLoggerType", "S", "Filter$CbInfo", null, "Filter$CbDebug", null, "Filter$BtSet", "Set filter");
			Assert.Equal("Today|1||1|||", b.SummaryRow(1));
		}

		[Fact]
		public void FilterWithoutLevelIsRefusedAndClearShowsAllRows()
		{
			string logger = Browser.NewLogger();
			// FATAL and DEBUG: no summary cached unfiltered before this test holds just these two
			Browser.Log("Log", logger, "FATAL", HoursAgo(1), "a");
			Browser.Log("Log", logger, "DEBUG", HoursAgo(1), "b");
			// Another logger's row makes the unfiltered Today row differ from the filtered one,
			// which the final NotEqual relies on.
			Browser.Log("Log", Browser.NewLogger(), "INFO", HoursAgo(1), "another logger's");

			Browser b = new Browser();
			b.Get(Dashboard);
			b.FilterLogger(logger);
			Assert.Equal("Today|2|1||||1", b.SummaryRow(1));

			// Unticking every level gets the filter refused, and the previous filter stays, so the
			// summary is unchanged.
			b.Post("Filter$TbLogger", "", "Filter$CbFatal", null, "Filter$CbError", null, "Filter$CbWarn", null,
				"Filter$CbInfo", null, "Filter$CbDebug", null, "Filter$BtSet", "Set filter");
			Assert.Equal("Filter defined without incuding any levels.", b.Text("ErrorMessage_laErrorText"));
			Assert.Equal("Today|2|1||||1", b.SummaryRow(1));

			b.Post("Filter$BtClear", "Clear filter");
			Browser unfiltered = new Browser();
			unfiltered.Get(Dashboard);
			// A fresh Browser has never set a filter, so its Today row is the unfiltered count to
			// compare against.
			Assert.Equal(unfiltered.SummaryRow(1), b.SummaryRow(1));
			Assert.NotEqual("Today|2|1||||1", b.SummaryRow(1));
		}
	}
}
