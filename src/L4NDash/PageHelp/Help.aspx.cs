/*
 * Shows the help page and the setting that controls whether help is shown. On first load the
 * checkbox mirrors the session's HelpModus, and six labels are filled with text files read from
 * the HelpText folder in the application directory. On postbacks Page_Load returns at once, and
 * btSave_Click then writes the checkbox back to the session as 1 or 0 and passes the session back
 * through PutSession.
 */
namespace L4NDash.PageHelp
{
	using System;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using log4net;

	using L4NDash.State;
	using TelraLor;

	public class Help : TelraLor.FNPage
	{
		private static readonly ILog log = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
		
		protected System.Web.UI.WebControls.CheckBox		cbShowHelp;
		protected System.Web.UI.WebControls.Button			btSave;

		protected System.Web.UI.WebControls.Label laText1;
		protected System.Web.UI.WebControls.Label laText2;
		protected System.Web.UI.WebControls.Label laText3;
		protected System.Web.UI.WebControls.Label laText4;
		protected System.Web.UI.WebControls.Label laText5;
		protected System.Web.UI.WebControls.Label laText6;

		private void Page_Load(object sender, System.EventArgs e)
		{
			log.Debug("WebPage Settings: Page_Load");

			if (Page.IsPostBack)
            {
				return;
			}
			// The session object is fetched fresh on each request rather than kept in a field.
			L4NDash.State.SessionData sesData = L4NDash.State.SessionData.GetSession();
			// Only the value 1 checks the box; 0 or any other value leaves it clear.
			if ( sesData.HelpModus == 1 )
			{
				cbShowHelp.Checked = true;
			}
			else
			{
				cbShowHelp.Checked = false;
			}

			// Dashboard page

			laText1.Text = FNUtil.ReadTextFile(FNUtil.GetAppDirectory() + "\\HelpText\\HelpDashboard.txt");
			
			laText2.Text = FNUtil.ReadTextFile(FNUtil.GetAppDirectory() + "\\HelpText\\HelpNewEvents.txt");
			
			laText3.Text = FNUtil.ReadTextFile(FNUtil.GetAppDirectory() + "\\HelpText\\HelpFilter.txt");
			
			laText4.Text = FNUtil.ReadTextFile(FNUtil.GetAppDirectory() + "\\HelpText\\HelpCleanUp.txt");

			laText5.Text = FNUtil.ReadTextFile(FNUtil.GetAppDirectory() + "\\HelpText\\HelpSettings.txt");

			laText6.Text = FNUtil.ReadTextFile(FNUtil.GetAppDirectory() + "\\HelpText\\HelpSetup.txt");
		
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
			this.btSave.Click += new System.EventHandler(this.btSave_Click);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion

		/// <summary>
		/// Runs on postback after Page_Load has returned early, so the checkbox holds the user's
		/// choice, not a value reloaded from the session.
		/// </summary>
		private void btSave_Click(object sender, System.EventArgs e)
		{
			L4NDash.State.SessionData sesData = L4NDash.State.SessionData.GetSession();
			if (cbShowHelp.Checked == true)
			{
				sesData.HelpModus = 1;
			}
			else
			{
				sesData.HelpModus = 0;
			}
			// Called after the change, as the other pages do whenever they alter session data.
			sesData.PutSession();
		}
	}
}
