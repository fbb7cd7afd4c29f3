/*
 * Builds SQL text for the dashboard queries against the configured log table. The class is
 * static-only, and its constructor throws. Every builder gets the table name from the session
 * through GetLog4NetTableName, and the summary query also reads the summary periods from the
 * application's config. GetSqlSummaryStatment fills the SqlSummary template with the table, an
 * extra filter and the period rows from MakePeriodStatment, while the other builders concatenate
 * or format short statements. SqlFilter arguments are appended exactly as given.
 */
using System;
using System.Text;

namespace L4NDash.Database
{
	public class DbStatements
	{
		public DbStatements()
		{
			throw new Exception("Wrong use of DatabaseStatments class, this class should not be instansiated");
		}


		private static string GetLog4NetTableName()
		{
			// The table name comes from the current session. A null or empty value throws before
			// any SQL is built.
			L4NDash.State.SessionData sd = L4NDash.State.SessionData.GetSession();

			string Table = sd.L4NTableName;
			if ( Table == null || Table.Length < 1 )
				throw new Exception("Missing configuration settings under <appsettings>, need the "+
					"<add key=\"Log4Net_TableName\" ...... to be spesified");
			return Table;
		}


		public static string GetSqlSummaryStatment(string SqlFilter)
		{
			// The filter fills the template's {1} slot, right after a Between condition, so it
			// needs a leading And. A null or empty filter adds no condition.
			if (SqlFilter != null && SqlFilter.Length > 0)
				SqlFilter = " And " + SqlFilter;
			else
				SqlFilter = "";

			StringBuilder Sql = new StringBuilder();
			// Template slots: {0} is the table name, {1} the filter and {2} the #Period inserts.
			Sql.AppendFormat(SqlSummary,
							 GetLog4NetTableName(),
							 SqlFilter,
							 MakePeriodStatment()
							);	

			return Sql.ToString();
		}

		
		private static string MakePeriodStatment()
		{
			L4NDash.State.ApplicationData ad = L4NDash.State.ApplicationData.GetApplication();
			StringBuilder st = new StringBuilder();

			Config.SummaryTablePeriodItemCollection SumTableDef = ad.L4NDashConf.SumTableCol;
			// MaxValue marks that no earlier period exists yet, so using previousperiodend or
			// previousperiodstart in the first period throws.
			DateTime PrevStart = DateTime.MaxValue;
			DateTime PrevEnd   = DateTime.MaxValue;

			for (int LoopPeriod=0; LoopPeriod < SumTableDef.Count; LoopPeriod++)
			{
				Config.SummaryTablePeriodItem d = SumTableDef[LoopPeriod];
				DateTime StartDate = DateTime.MaxValue;
				DateTime EndDate = DateTime.MaxValue;

				switch(d.PeriodStartType)
				{
					case L4NDash.Config.SummaryTablePeriodItem.PeriodStartTypeValues.Now :
						StartDate = DateTime.Now;
						break;
					case L4NDash.Config.SummaryTablePeriodItem.PeriodStartTypeValues.PreviousPeriodEnd:
						if (PrevEnd == DateTime.MaxValue)
							throw new ApplicationException("Config - <l4ndash> summarytableperiod using previousperiodend in first period");
						StartDate =	PrevEnd;
						break;
					case L4NDash.Config.SummaryTablePeriodItem.PeriodStartTypeValues.PreviousPeriodStart:
						if (PrevStart == DateTime.MaxValue)
							throw new ApplicationException("Config - <l4ndash> summarytableperiod using previousperiodstart in first period");
						StartDate =	PrevStart;
						break;
				}

				switch(d.TimeDiffType)
				{
					case L4NDash.Config.SummaryTablePeriodItem.TimeDiffTypeValues.Hour :
						// TimeDiffValue is subtracted, so EndDate is the earlier edge. Example: a
						// first period starting Now with 1 day, followed by previousperiodend with
						// 7 days, gives windows of now-1d..now and now-8d..now-1d.
						EndDate = StartDate.AddHours(d.TimeDiffValue * -1);
						break;
					case L4NDash.Config.SummaryTablePeriodItem.TimeDiffTypeValues.Day :
						EndDate = StartDate.AddDays(d.TimeDiffValue * -1);
						break;
					case L4NDash.Config.SummaryTablePeriodItem.TimeDiffTypeValues.Month :
						EndDate = StartDate.AddMonths(d.TimeDiffValue * -1);
						break;
					case L4NDash.Config.SummaryTablePeriodItem.TimeDiffTypeValues.Year :
						EndDate = StartDate.AddYears(d.TimeDiffValue * -1);
						break;
				}

				// EndDate goes into the #Period StartDate column and StartDate into the EndDate
				// column, so the template's Between gets the earlier time first. Periods are
				// numbered 1, 2, ... in collection order.
				st.AppendFormat(@"
Insert #Period Values ({0}, {1}, {2}, {3}, {4} ) ", 
					LoopPeriod+1,
					TelraLor.FNUtil.SafeSqlParameter(d.Name),
					TelraLor.FNUtil.SafeSqlParameter(d.Comment), 
					TelraLor.FNUtil.DateTime2dbFormat(EndDate, true), 
					TelraLor.FNUtil.DateTime2dbFormat(StartDate, true) 
				);


				// The next period chains from these values, whatever its own start type.
				PrevStart = StartDate;
				PrevEnd = EndDate;
			}

			return st.ToString();
		}


		public static string GetSqlLogRowsStatment(string Level,
													DateTime StartDate, 
													DateTime EndDate, 
													string SqlFilter) 
		{
			string Sql = @"Select Id, Date, Thread, Level, Logger, Message, Exception From ";
			Sql += GetLog4NetTableName();


			// Between includes both ends, and StartDate is the lower bound. An empty Level skips
			// the level condition.
			Sql += " Where Date Between " + TelraLor.FNUtil.DateTime2dbFormat(StartDate, true) + 
				" And " + TelraLor.FNUtil.DateTime2dbFormat(EndDate, true);

			if (Level.Length > 0)
				Sql += " And Level=" + TelraLor.FNUtil.SafeSqlParameter(Level);

			if (SqlFilter != null && SqlFilter.Length > 0)
				Sql += " And " + SqlFilter;

			// Rows are listed newest first, and Id breaks ties between rows with the same
			// timestamp.
			Sql += " Order By Date desc, Id desc ";
 
			return Sql;
		}


		public static string GetSqlLatestLogRowsStatment(int NoOfRows, string SqlFilter) 
		{
			StringBuilder Sql = new StringBuilder();
			// There is no date range here, only the latest NoOfRows rows overall, so any filter
			// begins the Where clause.
			Sql.AppendFormat(@"Select Top {0} Id, Date, Thread, Level, Logger, Message, Exception From ",
				NoOfRows
				);
			Sql.Append(GetLog4NetTableName());

			if (SqlFilter != null && SqlFilter.Length > 0)
				Sql.Append(" Where " + SqlFilter);

			Sql.Append(" Order By Date desc, Id desc ");
 
			return Sql.ToString();
		}



		public static string GetSqlRowCountStatment() 
		{
			StringBuilder Sql = new StringBuilder();
			// SqlRowCount returns three result sets: row counts per level, the oldest Date, and
			// the sp_spaceused output for the table.
			Sql.AppendFormat(SqlRowCount,
							 GetLog4NetTableName()
							);	

			return Sql.ToString();
		}


		public static string GetSqlCleanUpStatument(DateTime Date, string[] Levels)
		{
			StringBuilder Sql = new StringBuilder();

			StringBuilder Lvl = new StringBuilder();
			int No=0;
			// Levels may be only partly filled: the first null ends the list, and the names before
			// it, joined by commas, fill the In clause.
			for (; No < Levels.Length; No++)
			{
				if (Levels[No] == null) //No more levels
					break;
				if (No > 0)
					Lvl.Append(",");
				Lvl.Append(TelraLor.FNUtil.SafeSqlParameter(Levels[No]));
			}
			

			// Deletes rows dated at or before Date whose Level is in the list.
			Sql.AppendFormat(SqlCleanUp,
							GetLog4NetTableName(),
							TelraLor.FNUtil.DateTime2dbFormat(Date, true),
							Lvl
						 );	
	 
			return Sql.ToString();
		}

		public static string GetSqlAllLoggerStatement()
		{
			StringBuilder Sql = new StringBuilder();
			// Lists each distinct logger with the time of its newest row, sorted by logger name.
			Sql.AppendFormat(@"Select Logger, Max(Date) From {0} Group By Logger Order By Logger",
							 GetLog4NetTableName());
			return Sql.ToString();
		}

		public static string GetSqlAllThreadStatement()
		{
			StringBuilder Sql = new StringBuilder();
			// Lists each distinct thread with the time of its newest row, sorted by thread name.
			Sql.AppendFormat(@"Select Thread, Max(Date) From {0} Group By Thread Order By Thread",
							 GetLog4NetTableName());
			return Sql.ToString();
		}


		private static string SqlCleanUp = 
@"Delete From {0}
   Where Date <= {1} 
     And Level In ({2})   
";

		private static string SqlRowCount = 
@"Select count(*) as Count, Level
From {0}
Group By Level

Select Min(Date) as Maxdate From {0}

Execute sp_spaceused {0}
";

		/// <summary>
		/// The {2} inserts fill #Period. #Summary first gets hit counts per period and level, then
		/// zero-count rows for every period and level pair not yet present, so each period reports
		/// all five levels. The final join with #SortLevel drops any other level names and orders
		/// rows by period, then FATAL through DEBUG.
		/// </summary>
		private static string SqlSummary =
@"
Declare @Today     datetime
Declare @Yesterday datetime
Declare @LastWeek  datetime
Declare @PrevWeek  datetime
Declare @LastMonth datetime
Declare @FromDate  datetime

	Create Table #SortLevel (SortCode char(1), Level Varchar(20))

	Insert #SortLevel Values ('1', 'FATAL')
	Insert #SortLevel Values ('2', 'ERROR')
	Insert #SortLevel Values ('3', 'WARN')
	Insert #SortLevel Values ('4', 'INFO')
	Insert #SortLevel Values ('5', 'DEBUG')
   
	Select @FromDate  = GetDate()
	Select @Today     = DateAdd(day, -1, @FromDate)
	Select @Yesterday = DateAdd(day, -1, @Today)
	Select @LastWeek  = DateAdd(day, -7, @Yesterday)
	Select @LastMonth = DateAdd(month, -1, @LastWeek)
    
	Create Table #Period (Period int, Name varchar(20), Comment varchar(255), StartDate datetime, EndDate Datetime)

	{2}

    Select Period, Level, Count(id) as Hits
       Into #Summary
       From {0}, #Period
       Where {0}.Date Between #Period.StartDate And #Period.EndDate {1}
       Group By Period, Level

    Insert #Summary
    Select Period, Level, 0
       From #Period    P
           ,#SortLevel L
       Where Not Exists (Select 1 from #Summary S Where S.Period = P.Period And S.Level = L.Level)


Select P.Period, P.Name, P.Comment, L.Level, S.Hits, P.StartDate, P.EndDate
	From #Summary S Join #Period P    On S.Period = P.Period
                    Join #SortLevel L On S.Level  = L.Level
        Order By P.Period, L.SortCode 
";		
	}

}
