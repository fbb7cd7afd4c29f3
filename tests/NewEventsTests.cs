/*
 * Tests of the new events page check the default retrieve count and page size, and that the grid
 * lists the filtered logger's newest rows within those limits. They also check that values out of
 * range are refused with one message per field.
 */
using System;
using Xunit;

namespace L4NDash.Tests
{
	public class NewEventsTests
	{
		private const string NewEvents = "/PageLogging/NewEvents.aspx";

		[Fact]
		public void ListsTheNewestRowsByRowCountAndPageSize()
		{
			string logger = Browser.NewLogger();
			for (int i = 1; i <= 8; i++)
				Browser.Log("Log", logger, "INFO", DateTime.Now.AddMinutes(-i), "event " + i);

			Browser b = new Browser();
			b.Get(NewEvents);
			Assert.Contains("value=\"300\" size=\"6\" name=\"RowCount$TBRetrieveCount\"", b.Html);
			Assert.Contains("value=\"25\" size=\"6\" name=\"RowCount$TBPageSize\"", b.Html);
			// A filter that lists no rows, then one that does: the rows are shown again
			b.FilterLogger(logger + ".none");
			Assert.Empty(b.Messages());
			b.FilterLogger(logger);
			Assert.Equal(8, b.Messages().Count);
			// Retrieving 6 of the 8 rows at 5 per page puts events 1 to 5 on page 1 and event 6
			// alone on page 2. Events 7 and 8, the oldest, are not retrieved.
			b.Post("RowCount$TBRetrieveCount", "6", "RowCount$TBPageSize", "5", "RowCount$BTUse", "Use");
			Assert.Equal(new[] {"event 1", "event 2", "event 3", "event 4", "event 5"}, b.Messages());
			b.PostBack("LogRows$LogGrid", "Page$2");
			Assert.Equal(new[] {"event 6"}, b.Messages());
			b.PostBack("LogRows$LogGrid", "Show$0");
			Assert.Equal("event 6", b.Text("LogRowDetailView_laMessage"));
		}

		[Fact]
		public void RowCountAndPageSizeOutOfRangeAreRefused()
		{
			Browser b = new Browser();
			b.Get(NewEvents);
			b.Post("RowCount$TBRetrieveCount", "3001", "RowCount$TBPageSize", "4", "RowCount$BTUse", "Use");
			Assert.Equal("'Number of rows to retrieve from log table': The value must be between 1 and 3000 "
				+ "'Number of rows to show on each page': The value must be between 5 and 200", b.Text("ErrorMessage_laErrorText"));
			// A value that is not a number is refused like one out of range, while 200, the page
			// size's upper bound, is accepted, so only one message remains.
			b.Post("RowCount$TBRetrieveCount", "many", "RowCount$TBPageSize", "200", "RowCount$BTUse", "Use");
			Assert.Equal("'Number of rows to retrieve from log table': The value must be between 1 and 3000", b.Text("ErrorMessage_laErrorText"));
		}
	}
}
