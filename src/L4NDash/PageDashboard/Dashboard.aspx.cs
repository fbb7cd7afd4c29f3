namespace L4NDash.PageDashboard
{
	using System;
	using System.Reflection;
	using System.Web;
	using System.Web.Caching;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using L4NDash.State;
	using L4NDash.Database;
	using log4net;
	
	/// <summary>
	///		Summary description for Dashboard.
	/// </summary>
	public partial class Dashboard : TelraLor.FNPage
	{
        private static readonly ILog log = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

		private string mQueryLevel = "";
		private string mQueryTime = "";
		private string mQueryId = "";

		private void Page_Load(object sender, System.EventArgs e)
		{
			L4NDash.State.SessionData sd = L4NDash.State.SessionData.GetSession();
			log.Debug("WebPage Dashboard: Page_Load");
			L4NDash.L4NDashUtil.CheckLicense();

			Help.HelpFile1 = "HelpDashboard.txt";
			Help.HelpFile2 = "HelpFilter.txt";

			// If the user has clicked on any of the summary rows, we get som querystring parameters
			// These parameters will be used to Get the specified rows later
			foreach(string s in Request.QueryString.AllKeys)
			{
				// AllKeys holds null for a query string entry that has no '='.
				if (s == null) continue;
				switch (s.ToUpper()) 
				{
					case "LEVEL":
						// QueryString lookups ignore case, so the upper-cased key finds the entry;
						// only the first value is used.
						mQueryLevel = Request.QueryString.GetValues(s.ToUpper())[0];
						break ;
					case "TIME":
						mQueryTime = Request.QueryString.GetValues(s.ToUpper())[0];
						break ;
					case "ID":
						mQueryId = Request.QueryString.GetValues(s.ToUpper())[0];
						break ;
				}
			} 
			
			// First visit to the page
			if (!this.Page.IsPostBack) 
			{
				// Very important: the session logitem collection must be reset so that query string parameters will be used.
				sd.LogItemCollection = null;
				sd.PutSession() ;

				// No detailed log view is shown at this state
				LogRowDetailView.Visible = false;
			} 
			else // Not first visit
			{
				if (sd.LogItemCollection != null) 
				{
					// On postback the list from the session is restored, so paging and detail
					// clicks work on the same rows.
					LogRows.LogItemCol = sd.LogItemCollection;
				}
			}
		}

		protected override void OnPreRender(EventArgs e)
		{
			L4NDash.State.SessionData sd = L4NDash.State.SessionData.GetSession();
			string sqlFilter = null ;

			base.OnPreRender (e);
			
			// Initiate database object used to get rows
			L4Ndb db = new L4Ndb();

			// Generate the record selection part of the sql statement
			if (sd.Filter != null) 
			{
				sqlFilter = sd.Filter.GetSqlFilter() ;
			}

			// Try to get the summary items from the cache
			SummaryItemCollection sumCol = null ;
			// The key includes connection string, table name and filter, so each database, table
			// and filter gets its own cached summary.
			string SumKey = "L4NSummaryTable" + sd.ConnectionString + sd.L4NTableName ;
			if (sqlFilter != null) SumKey += sqlFilter ;
			sumCol = (SummaryItemCollection) Cache.Get(SumKey) ;
			if (sumCol == null) 
			{
				sumCol = db.GetSummary(sqlFilter) ;
				DateTime sumExpires = DateTime.Now.AddSeconds(L4NDashUtil.GetSummaryTableCacheTime());
				// Absolute expiry after GetSummaryTableCacheTime seconds, with no sliding renewal.
				Cache.Add(SumKey, sumCol, null, sumExpires, TimeSpan.Zero, CacheItemPriority.Default, null);	
			}

			// The summary table must allways contain rows
			if (sumCol == null) throw new System.Exception("Missing SummaryCollection");

			// Update the summary table
			Summary.SumCollection = sumCol ;
			
			// If dorm has ben posted back, get the logrows list from the session object
			if ( (this.Page.IsPostBack) && (sd.LogItemCollection != null) ) 
			{
				// Returning here keeps the saved list and its page index; ResetPageIndex below
				// runs only for a new query.
				return ;
			}
	
			// If the user has clicked on any of the summary rows, get the relevnt LogItems
			LogItemCollection LogItemCol = null ;
			if ( (mQueryLevel.Length > 0) || (mQueryTime.Length > 0) ) 
			{
				// Set the default to the row with the most data
				int queryTime = 3 ;
				// Without TIME the range runs from the start of summary row 3 to the end of row 0.
				int timeLow = 0 ;
				// If a specific time has ben selected, update queryTime
				if (mQueryTime.Length > 0) 
				{
					int.TryParse(mQueryTime, out queryTime);
					// TIME is 1-based and picks a single row for both ends: TIME=2 uses row 1 for
					// start and end. A non-numeric TIME parses as 0, becomes -1 and lists nothing.
					queryTime = timeLow = queryTime - 1;
				}

				// A time that names no period of the summary table lists no rows
				if (queryTime >= 0 && queryTime < sumCol.Count)
					LogItemCol = db.GetLogItems(mQueryLevel, sumCol[queryTime].StartDate, sumCol[timeLow].EndDate, sqlFilter);
				// Storing null makes the next postback run the query again instead of returning
				// early.
				sd.LogItemCollection = LogItemCol ;
				LogRows.LogItemCol = LogItemCol ;
				LogRows.ResetPageIndex() ;
				if (LogItemCol == null || LogItemCol.Count == 0) 
				{
					LogRows.Visible = false;
				}
				else
				{
					LogRows.Visible = true;
				}
			} 
			else 
			{
				LogRows.Visible = false;
			}

			// Saves the session after the summary and list are set; the early return above skips
			// this.
			sd.PutSession() ;
		}

		public void ShowDetailedView(int LogRowIndex)
		{
			// LogRowIndex indexes the list currently bound to LogRows.
			LogItem li = LogRows.LogItemCol[LogRowIndex];						
			if (li != null) 
			{
				LogRowDetailView.ViewLogItem = li;
				LogRowDetailView.Visible = true;
				LogRowDetailView.ShowItem();
			}
		}

		#region Web Form Designer generated code
		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: This call is required by the ASP.NET Web Form Designer.
			//
			InitializeComponent();
			// Handlers are attached before base.OnInit so they exist before the child controls
			// raise events.
			LogRows.ShowDetailedView += new L4NDash.ShowDetailedViewHandler(this.ShowDetailedView);
            Filter.ShowErrorMessage += new ShowErrorMessageHandeler(this.ErrorMessage.SetErrorText);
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
