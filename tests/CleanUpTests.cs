/*
 * Tests of the clean-up page drive it through Browser and check its figures and purges against
 * direct queries on the Log table. Each test first calls OldRows, which writes four rows under a
 * fresh logger, so counting by that logger sees only those rows. The purge tests post the form
 * with cbAction, a time frame choice, a date and level boxes. They then read
 * ErrorMessage_laErrorText and count the logger's rows again.
 */
using System;
using System.Collections.Generic;
using Xunit;

namespace L4NDash.Tests
{
	public class CleanUpTests
	{
		// The purge tests' rows are older than every other test's
		private static string OldRows()
		{
			// Deleting every row before the cutoff first makes the first row written here the
			// oldest in the table, which ShowsCountsSpaceAndOldestRow reads back from the space
			// table.
			Browser.Sql("DELETE FROM Log WHERE Date < '2002-01-01'");
			string logger = Browser.NewLogger();
			Browser.Log("Log", logger, "ERROR", new DateTime(2001, 3, 1), "old error");
			Browser.Log("Log", logger, "WARN", new DateTime(2001, 6, 1), "old warn");
			Browser.Log("Log", logger, "INFO", new DateTime(2001, 6, 1), "old info");
			Browser.Log("Log", logger, "ERROR", new DateTime(2003, 1, 1), "newer error");
			return logger;
		}

		private static long Count(string Logger)
		{
			// PostgreSQL returns count(*) as a bigint, so the scalar unboxes as long.
			return (long)Browser.Sql("SELECT count(*) FROM Log WHERE Logger = @g", "g", Logger);
		}

		[Fact]
		public void ShowsCountsSpaceAndOldestRow()
		{
			OldRows();
			Browser b = new Browser();
			b.Get("/CleanUp.aspx");
			List<string[]> rows = b.Rows("RowTable");
			Assert.Equal(Browser.Sql("SELECT count(*) FROM Log").ToString(), rows[0][1]);
			Assert.Equal(Browser.Sql("SELECT count(*) FROM Log WHERE Level = 'WARN'").ToString(), rows[3][1]);
			List<string[]> space = b.Rows("SpaceTable");
			// Rows 0 to 2 of the space table are total, data and index size in KB, and row 5 is
			// the date of the oldest row.
			Assert.Equal("2001/03/01 00:00:00", space[5][1]);
			long index = (long)Browser.Sql("SELECT pg_indexes_size('log') / 1024");
			long data = (long)Browser.Sql("SELECT pg_relation_size('log') / 1024");
			Assert.Equal(index + " KB", space[2][1]);
			Assert.Equal(data + " KB", space[1][1]);
			Assert.Equal(index + data + " KB", space[0][1]);
			Assert.Equal("yyyy/MM/dd", b.Text("aUserDateFormat"));
		}

		[Fact]
		public void PurgeDeletesTheOldRowsOfTheTickedLevels()
		{
			string logger = OldRows();
			Browser b = new Browser();
			b.Get("/CleanUp.aspx");
			// Three rows lie before the cutoff (ERROR, WARN, INFO) and one after it. With only
			// ERROR and WARN ticked, two rows go, leaving "old info" and "newer error".
			b.Post("cbAction", "on", "RblPeriod", "D", "TxFromDate", "2002/01/01",
				"CblLevel$1", "ERROR", "CblLevel$2", "WARN", "BtExec", "Execute");
			Assert.Equal("2 row(s) is deleted from the log table", b.Text("ErrorMessage_laErrorText"));
			Assert.Equal(new object[] {"newer error", "old info"},
				Browser.Sql("SELECT array_agg(Message ORDER BY Message) FROM Log WHERE Logger = @g", "g", logger));

			// The second post moves the cutoff before every row left in the table, so nothing
			// matches.
			b.Post("cbAction", "on", "RblPeriod", "D", "TxFromDate", "2001/01/01", "BtExec", "Execute");
			Assert.Equal("No rows was deleted from the log table (your criterieas did't match any rows)", b.Text("ErrorMessage_laErrorText"));
		}

		[Fact]
		public void PurgeIsRefusedWithoutActionTimeFrameValidDateOrLevel()
		{
			string logger = OldRows();
			Browser b = new Browser();
			b.Get("/CleanUp.aspx");
			// Each post changes one field from the form as the page last rendered it, so that a
			// different check refuses it. The final count of 4 shows that none of them deleted a
			// row.
			b.Post("cbAction", "on", "CblLevel$0", "FATAL", "BtExec", "Execute");
			Assert.Equal("You must spesify the time frame", b.Text("ErrorMessage_laErrorText"));
			b.Post("cbAction", null, "RblPeriod", "6M", "BtExec", "Execute");
			Assert.Equal("No action selected", b.Text("ErrorMessage_laErrorText"));
			b.Post("cbAction", "on", "RblPeriod", "D", "TxFromDate", "01.01.2002", "BtExec", "Execute");
			Assert.Equal("Invalid date", b.Text("ErrorMessage_laErrorText"));
			b.Post("cbAction", "on", "RblPeriod", "D", "TxFromDate", "2002/01/01", "CblLevel$0", null, "BtExec", "Execute");
			Assert.Equal("You must include at least one level.", b.Text("ErrorMessage_laErrorText"));
			Assert.Equal(4, Count(logger));
		}

		[Fact]
		public void DemonstrationModeDeletesNothing()
		{
			string logger = OldRows();
			Browser b = new Browser();
			b.Get("/demo/CleanUp.aspx");
			// The same form under /demo is refused with the demonstration message, and all four
			// rows stay.
			b.Post("cbAction", "on", "RblPeriod", "6M", "CblLevel$1", "ERROR", "BtExec", "Execute");
			Assert.Equal("L4NDash is running in demonstration modus, rows will not be delete.", b.Text("ErrorMessage_laErrorText"));
			Assert.Equal(4, Count(logger));
		}
	}
}
