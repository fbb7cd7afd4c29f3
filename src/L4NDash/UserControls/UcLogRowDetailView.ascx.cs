/*
 * ShowItem copies ViewLogItem into the labels. Every text field is HTML-encoded, so markup in a
 * message or exception shows as plain text, while the id and the formatted date go in as they are.
 * ViewLogItem must be set first; if it is null, ShowItem throws.
 */
namespace L4NDash
{
	using System.Web;
	using System.Web.UI.WebControls;
	using L4NDash.Database;

	// One log row shown whole
	public class UcLogRowDetailView : System.Web.UI.UserControl
	{
		protected Label laId;
		protected Label laDate;
		protected Label laLevel;
		protected Label laLogger;
		protected Label laThread;
		protected Label laMessage;
		protected Label laException;
		private LogItem mViewLogItem;

		public LogItem ViewLogItem
		{
			get { return mViewLogItem; }
			set { mViewLogItem = value; }
		}

		public void ShowItem()
		{
			laId.Text = mViewLogItem.Id.ToString();
			laDate.Text = mViewLogItem.DateUserFmt;
			laLevel.Text = HttpUtility.HtmlEncode(mViewLogItem.Level);
			laLogger.Text = HttpUtility.HtmlEncode(mViewLogItem.Logger);
			laThread.Text = HttpUtility.HtmlEncode(mViewLogItem.Thread);
			laMessage.Text = HttpUtility.HtmlEncode(mViewLogItem.Message);
			laException.Text = HttpUtility.HtmlEncode(mViewLogItem.Exception);
		}
	}//End UcLogRowDetailView
}
