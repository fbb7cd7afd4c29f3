/*
 * Holds two settings, the number of rows to retrieve and the page size, with defaults of 300 and
 * 25 on first load. The values survive postbacks through the LoadViewState and SaveViewState
 * overrides. The Use button parses and range-checks both text boxes and reports each failure
 * through ShowErrorMessage. Only when both values are valid does it clear the cached log items in
 * the session, so the host page queries again in its prerender.
 */
namespace L4NDash.PageNewEvents
{
	using System;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;

	using L4NDash.State;
	using TelraLor;

	public class UcRowCount : System.Web.UI.UserControl
	{
		protected System.Web.UI.WebControls.TextBox TBRetrieveCount;
		protected System.Web.UI.WebControls.TextBox TBPageSize;
		protected System.Web.UI.WebControls.Button BTUse;
		private int mRetrieveCount;
		protected System.Web.UI.WebControls.Table Table1;
		private int mPageSize;

		/// <summary>
		/// A subscriber is required: SetErrorText throws when no handler is attached.
		/// </summary>
		public event ShowErrorMessageHandeler ShowErrorMessage;
		public int RetrieveCount
		{
			get {return mRetrieveCount; }
		}
		public int PageSize
		{
			get {return mPageSize; }
		}
		private void Page_Load(object sender, System.EventArgs e)
		{
			if ( Page.IsPostBack )
			{
				return;
			}
			mRetrieveCount = 300;
			mPageSize = 25;
			TBRetrieveCount.Text = mRetrieveCount.ToString();
			TBPageSize.Text = mPageSize.ToString();
		}
		protected override void OnPreRender(EventArgs e)
		{
			base.OnPreRender (e);
		}
		/// <summary>
		/// Runs only on postback and restores the values SaveViewState stored in the previous
		/// response; the casts expect both keys to be present as ints.
		/// </summary>
		protected override void LoadViewState(object savedState)
		{
			base.LoadViewState (savedState);
			mRetrieveCount = (int) ViewState["RetCount"];
			mPageSize = (int) ViewState["PageSize"];
		}

		/// <summary>
		/// The fields go into ViewState before the base class saves it, so the values survive to
		/// the next postback, including -1 after bad input.
		/// </summary>
		protected override object SaveViewState()
		{
			ViewState["RetCount"] = mRetrieveCount;
			ViewState["PageSize"] = mPageSize;
			return base.SaveViewState ();
		}

		/// <summary>
		/// A parse failure sets a value to -1, the same marker the range checks use.
		/// </summary>
		private void BTUse_Click(object sender, System.EventArgs e)
		{
			try
			{
				mRetrieveCount = Int32.Parse(TBRetrieveCount.Text);
			}
			catch
			{
				mRetrieveCount = -1;
			}

			try
			{
				mPageSize = Int32.Parse(TBPageSize.Text);
			}
			catch
			{
				mPageSize = -1;
			}


			// Allowed range is 1 to 3000: "5000" parses but becomes -1 with an error, and "abc"
			// fails to parse, becomes -1, then fails this check too, so the message is shown.
			if ( mRetrieveCount < 1 || mRetrieveCount > 3000)
			{
				SetErrorText("'Number of rows to retrieve from log table': The value must be between 1 and 3000");
				mRetrieveCount = -1;
			}
			
			// Allowed range is 5 to 200; values outside it become -1 and an error is reported.
			if ( mPageSize < 5 || mPageSize > 200 )
			{
				SetErrorText("'Number of rows to show on each page': The value must be between 5 and 200");
				mPageSize = -1;
			}

			// When either value is invalid, the cached log items are left as they are.
			if ( mPageSize != -1 &&  mRetrieveCount != -1)
			{
				L4NDash.State.SessionData sesData = L4NDash.State.SessionData.GetSession();
				sesData.LogItemCollection = null;
				sesData.PutSession();
			}
		}
		private void SetErrorText(string ErrorText)
		{
			if (ShowErrorMessage != null)
			{
				ShowErrorMessage(ErrorText);
			}
			else
			{
				throw new Exception("Missing errormessage handeler in UcRowCount ErrorText: " + ErrorText);
			}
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
			this.BTUse.Click += new System.EventHandler(this.BTUse_Click);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion
	}
}
