namespace L4NDash
{
	using System;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;

	using L4NDash.State;
	
	public class UcErrorMessage : System.Web.UI.UserControl
	{
		protected System.Web.UI.WebControls.Label laErrorText;
		protected System.Web.UI.WebControls.Panel MessagePanel;
		private int ErrMsgCount = 0;
		
		/// <summary>
		/// This resets on every request, so any message set before this control's Load is
		/// discarded.
		/// </summary>
		private void Page_Load(object sender, System.EventArgs e)
		{
			laErrorText.Text = "";
			ErrMsgCount = 0;
		}
		protected override void OnPreRender(EventArgs e)
		{
			// The panel is shown only when at least one message was set.
			if( ErrMsgCount == 0)
			{
				this.MessagePanel.Visible = false;
			}
			else
			{
				this.MessagePanel.Visible = true;
			}
		}
		
		public void SetErrorText(string text)
		{
			// Post-increment: the first call replaces the text and later calls append after a
			// <br>; the text goes into the HTML as given.
			if (ErrMsgCount++ > 0)
			{
				laErrorText.Text += "<br>" + text;
			}
			else
			{
				laErrorText.Text = text;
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
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion
	}
}
