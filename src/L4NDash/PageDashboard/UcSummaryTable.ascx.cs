/*
 * Builds a summary table of log event counts per time period, whose rows must already exist in the
 * markup. OnPreRender turns header row 0 into links that filter the dashboard by level, then fills
 * one row per SummaryItem from row 1 on: a period link in column 0, a total styled by status in
 * column 1, and counts for FATAL, ERROR, WARN, INFO and DEBUG in columns 2 to 6. UpdateCell and
 * TableItemHref build the anchor and span markup for those cells. SumCollection must be set before
 * prerender, and the table needs more rows than there are items; the rows left over are hidden.
 */
namespace L4NDash.PageDashboard
{
	using System;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using System.Text;

	using L4NDash.State;
	using L4NDash.Database;

	public class UcSummaryTable : System.Web.UI.UserControl
	{
		protected System.Web.UI.WebControls.Table SummaryTable;
		/// <summary>
		/// Set by the host page through SumCollection and enumerated in OnPreRender, so it must be
		/// assigned before then.
		/// </summary>
		private SummaryItemCollection sCol;

		public SummaryItemCollection SumCollection
		{
			get{ return sCol; } 
			set{ sCol = value; }
		}		

		private void Page_Load(object sender, System.EventArgs e)
		{
		}

		
		protected override void OnPreRender(EventArgs e)
		{
			int totalCount;
			int rowCount = 0;

			// Header columns 2 to 6 map to FATAL, ERROR, WARN, INFO and DEBUG, the same column
			// numbers that UpdateCell fills on each item row.
			SummaryTable.Rows[0].Cells[2].Text = TableHeaderHref("Dashboard.aspx?Level=FATAL", "Fatal");
			SummaryTable.Rows[0].Cells[2].ToolTip = "Show all fatal logg events";
			SummaryTable.Rows[0].Cells[3].Text = TableHeaderHref("Dashboard.aspx?Level=ERROR", "Error");
			SummaryTable.Rows[0].Cells[3].ToolTip = "Show all error logg events";
			SummaryTable.Rows[0].Cells[4].Text = TableHeaderHref("Dashboard.aspx?Level=WARN", "Warning");
			SummaryTable.Rows[0].Cells[4].ToolTip = "Show all warning logg events";
			SummaryTable.Rows[0].Cells[5].Text = TableHeaderHref("Dashboard.aspx?Level=INFO", "Info");
			SummaryTable.Rows[0].Cells[5].ToolTip = "Show all info logg events";
			SummaryTable.Rows[0].Cells[6].Text = TableHeaderHref("Dashboard.aspx?Level=DEBUG", "Debug");
			SummaryTable.Rows[0].Cells[6].ToolTip = "Show all debug logg evenst";

			string statusText;
			foreach (SummaryItem sItem in sCol)
			{
				// Incremented before use so the first item lands in row 1, below the header.
				rowCount++;

				// Level is null here, so the link carries only Time and the period name is not
				// styled; for Period 3 named "Today" this yields <a
				// href="Dashboard.aspx?Time=3">Today</a>.
				SummaryTable.Rows[rowCount].Cells[0].Text = TableItemHref(null, sItem.Period.ToString(), sItem.PeriodName, true);
				SummaryTable.Rows[rowCount].Cells[0].ToolTip = sItem.PeriodComment + "\n(" +
																sItem.StartDateUserFmt + " - " +
																sItem.EndDateUserFmt + ")";
				UpdateCell(rowCount, 2, sItem.NoOfFatal, "FATAL", sItem.Period);
				UpdateCell(rowCount, 3, sItem.NoOfError, "ERROR", sItem.Period);
				UpdateCell(rowCount, 4, sItem.NoOfWarn, "WARN", sItem.Period);
				UpdateCell(rowCount, 5, sItem.NoOfInfo, "INFO", sItem.Period);
				UpdateCell(rowCount, 6, sItem.NoOfDebug, "DEBUG", sItem.Period);
			
				// The checks run in rising severity and the last true one wins, so a period with 2
				// warnings and 1 fatal ends as FATAL.
				statusText = "OK";
				if (sItem.NoOfWarn > 0)
					statusText = "WARN";
				if (sItem.NoOfError > 0)
					statusText = "ERROR";
				if (sItem.NoOfFatal > 0)
					statusText = "FATAL";

				totalCount = sItem.NoOfDebug + sItem.NoOfInfo + sItem.NoOfWarn + sItem.NoOfError + sItem.NoOfFatal;

				// IsSumItem keeps Level out of the URL, but Level still picks the span class: a
				// total of 12 with ERROR gives <a href="Dashboard.aspx?Time=3"><span
				// class="Error">12</span></a>, and a total of 0 with OK gives an unlinked <span
				// class="SumOk">0</span>.
				SummaryTable.Rows[rowCount].Cells[1].Text = TableItemHref(statusText, sItem.Period.ToString(), totalCount.ToString(), true);
			}

			// The increment sits in the condition, so the loop starts at the first unused row;
			// with 4 items and 8 rows, rows 5, 6 and 7 are hidden.
			while( (rowCount = rowCount + 1) < SummaryTable.Rows.Count )
			{
				SummaryTable.Rows[rowCount].Visible = false;
			}
		}

		/// <summary>
		/// A zero count gets a non-breaking space with no link or tooltip; any other count links
		/// with both Time and Level, since IsSumItem is false.
		/// </summary>
		void UpdateCell( int Row, int Col, int NoOf, string Level, int TimePeriod)
		{
			if ( NoOf == 0 )
			{
				SummaryTable.Rows[Row].Cells[Col].Text = "&nbsp;";
			}
			else
			{
				SummaryTable.Rows[Row].Cells[Col].Text = TableItemHref(Level, 
																TimePeriod.ToString(), 
																NoOf.ToString(), 
																false);
				SummaryTable.Rows[Row].Cells[Col].ToolTip = "Clik to show the event(s)";
			}
		}
		/// <summary>
		/// Returns raw HTML. Text "0" with a level other than OK gives a bare non-breaking space,
		/// and text "0" with OK gives an unlinked span. A null Level gives plain text, and any
		/// other Level gives a span whose class comes from the switch; a level outside the switch
		/// gets an empty class.
		/// </summary>
		private string TableItemHref(string Level, string Time, string UrlText, bool IsSumItem)
		{
			StringBuilder str = new StringBuilder();
			if( UrlText.CompareTo("0") == 0 && Level.CompareTo("OK") != 0)
			{
				return "&nbsp;";
			}
			if( UrlText.CompareTo("0") != 0)
			{
				str.Append("<a href=\"Dashboard.aspx");
				if ( Level != null || Time != null)
				{
					str.Append("?");
				}
				if ( Time != null )
				{
					str.Append("Time=");
					str.Append(Time);
				}
				if ( Level != null && !IsSumItem)
				{
					if ( Time != null)
					{
						str.Append("&");
					}
					str.Append("Level=");
					str.Append(Level);
				}
				str.Append("\">");
			}
			if ( Level != null)
			{
				str.Append("<span class=\"");

				switch (Level) 
				{
					case "FATAL" : 
						str.Append("Fatal"); 
						break;
					case "ERROR" : 
						str.Append("Error"); 
						break;
					case "WARN" : 
						str.Append("Warn"); 
						break;
					case "INFO" : 
						str.Append("Info"); 
						break;
					case "DEBUG" : 
						str.Append("Debug"); 
						break;
					case "OK" : 
						str.Append("SumOk"); 
						break;
				}
				str.Append("\">");
				str.Append(UrlText);
				str.Append("</span>");
			}
			else
			{
				str.Append(UrlText);
			}
			if( UrlText.CompareTo("0") != 0)
			{
				str.Append("</a>");
			}
			return(str.ToString());
		}
		/// <summary>
		/// Wraps text in an anchor pointing at url; the header cells in OnPreRender use it.
		/// </summary>
		private string TableHeaderHref(string url, string text)
		{
			StringBuilder str = new StringBuilder();
			str.Append("<a href=\"" + url +"\">");
			str.Append(text);
			str.Append("</a>");
			return(str.ToString());
		}

		#region Web Form Designer generated code
		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: This call is required by the ASP.NET Web Form Designer.
			//
			InitializeComponent();
			base.OnInit(e);
		}
		
		/// <summary>
		///		Required method for Designer support - do not modify
		///		the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{    
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion
	}
}
