/*
 * Lists the latest log rows, cached in the session between requests. A first load clears that
 * cache, and each postback reattaches it to LogRows. OnPreRender runs after control events such as
 * UcRowCount's Use button, which may clear the cache; when the cache is empty and RetrieveCount is
 * positive, it queries the database with the session filter and stores the result. Row clicks in
 * LogRows raise ShowDetailedView, and errors from Filter and RowCount go to ErrorMessage; both are
 * wired in OnInit.
 */
namespace L4NDash.PageNewEvents
{
	using System;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using log4net;

	using L4NDash.State;
	using L4NDash.Database;
	using TelraLor;

	public class NewEvents : FNPage
	{
		private static readonly ILog log = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

		protected UcLogRows				LogRows;
		protected UcLogRowDetailView	LogRowDetailView;
		protected UcFilter				Filter;
		protected UcHelp				Help;
		protected UcRowCount			RowCount;
		protected UcErrorMessage		ErrorMessage;
		
		private void Page_Load(object sender, System.EventArgs e)
		{
			log.Debug("WebPage New events: Page_Load");

			// The license check runs before any other work on every request.
			L4NDashUtil.CheckLicense();
			
			Help.HelpFile1 = "HelpNewEvents.txt";
			Help.HelpFile2 = "HelpFilter.txt";

			L4NDash.State.SessionData sesData = L4NDash.State.SessionData.GetSession();

			if ( Page.IsPostBack )
			{
				LogRows.LogItemCol = sesData.LogItemCollection;
				return;
			}
			// On a first load the cache is emptied, which forces OnPreRender to query afresh.
			LogRowDetailView.Visible = false;
			LogRows.LogItemCol = null;
			LogRows.ResetPageIndex();
			sesData.LogItemCollection = null;
			sesData.PutSession();
		}

		protected override void OnPreRender(EventArgs e)
		{
			string SqlFilter = "";
			base.OnPreRender (e);

			L4NDash.State.SessionData sesData = L4NDash.State.SessionData.GetSession();
			LogRows.LogItemCol = sesData.LogItemCollection;
			
			// RetrieveCount is -1 after invalid input in UcRowCount, which skips the query and
			// leaves the grid hidden when nothing is cached.
			if ( LogRows.LogItemCol == null && RowCount.RetrieveCount > 0)
			{
				if ( sesData.Filter != null )
				{
					// Stays an empty string when no filter has been set.
					SqlFilter = sesData.Filter.GetSqlFilter();
				}
				L4Ndb l4n = new L4Ndb();
				LogItemCollection logItemCol = l4n.GetLatestLogItems(RowCount.RetrieveCount, SqlFilter);
				LogRows.LogItemCol = logItemCol;
				sesData.LogItemCollection = logItemCol;
				sesData.PutSession();
			}
			// A PageSize of -1 after invalid input leaves the grid's current page size unchanged.
			if  ( RowCount.PageSize > 0 )
			{
				LogRows.SetPageSize(RowCount.PageSize);
			}
			if ( LogRows.LogItemCol == null || LogRows.LogItemCol.Count == 0)
			{
				LogRows.Visible = false;
			}
			else
			{
				LogRows.Visible = true;
			}
		}
		/// <summary>
		/// LogRowIndex indexes the collection LogRows currently shows; a null item leaves the
		/// detail view as it was.
		/// </summary>
		public void ShowDetailedView(int LogRowIndex)
		{
			L4NDash.Database.LogItem logItem = LogRows.LogItemCol[LogRowIndex];

			if ( logItem != null )
			{
				LogRowDetailView.ViewLogItem = logItem;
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
			// Handlers are attached in OnInit, before postback events fire, so those events reach
			// this page.
			this.LogRows.ShowDetailedView	+= new ShowDetailedViewHandler(ShowDetailedView);

			Filter.ShowErrorMessage += new ShowErrorMessageHandeler(ErrorMessage.SetErrorText);
			RowCount.ShowErrorMessage += new ShowErrorMessageHandeler(ErrorMessage.SetErrorText);
			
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
