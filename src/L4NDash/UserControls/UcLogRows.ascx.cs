/*
 * LogItemCol is bound to the grid in PreRender, after the request's paging and row events, so the
 * grid shows the latest page index and collection. A "Show" row command becomes an index into the
 * whole collection, with CommandArgument read as the row's position on the current page. For
 * example, with PageSize 20 on PageIndex 2, row 3 gives 2 * 20 + 3 = 43.
 */
namespace L4NDash
{
	using System;
	using System.Web.UI.WebControls;
	using L4NDash.Database;

	// The log rows of LogItemCol, paged; selecting a row raises ShowDetailedView with its index in LogItemCol
	public class UcLogRows : System.Web.UI.UserControl
	{
		protected GridView LogGrid;
		private LogItemCollection mLogItemCol;

		public event ShowDetailedViewHandler ShowDetailedView;

		public LogItemCollection LogItemCol
		{
			get { return mLogItemCol; }
			set { mLogItemCol = value; }
		}

		public void ResetPageIndex()
		{
			LogGrid.PageIndex = 0;
		}

		public void SetPageSize(int PageSize)
		{
			LogGrid.PageSize = PageSize;
		}

		protected override void OnPreRender(EventArgs e)
		{
			LogGrid.DataSource = mLogItemCol;
			LogGrid.DataBind();
			base.OnPreRender(e);
		}

		private void LogGrid_PageIndexChanging(object sender, GridViewPageEventArgs e)
		{
			LogGrid.PageIndex = e.NewPageIndex;
		}

		private void LogGrid_RowCommand(object sender, GridViewCommandEventArgs e)
		{
			if (e.CommandName == "Show" && ShowDetailedView != null)
				ShowDetailedView(LogGrid.PageIndex * LogGrid.PageSize + Convert.ToInt32(e.CommandArgument));
		}

		override protected void OnInit(EventArgs e)
		{
			LogGrid.PageIndexChanging += new GridViewPageEventHandler(this.LogGrid_PageIndexChanging);
			LogGrid.RowCommand += new GridViewCommandEventHandler(this.LogGrid_RowCommand);
			base.OnInit(e);
		}
	}//End UcLogRows
}
