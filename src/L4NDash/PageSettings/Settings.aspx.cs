/*
 * Lets the user choose a stylesheet and a data source for the session, and optionally remember
 * both in a cookie. A first load fills LBStyleSheet with the file names in the StyleSheet folder
 * and LBDataSource with the configured data sources, then preselects the session's current values.
 * Save copies the selections into the session. If the checkbox is set, it also writes a cookie
 * that the SessionData constructor reads back when a new session starts.
 */
namespace L4NDash.PageSettings
{
	using System;
	using System.IO;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using log4net;

	using L4NDash.State;
	using L4NDash.Config;
	using L4NDash.Database;
	using TelraLor;

	public class Settings : System.Web.UI.Page
	{
		private static readonly ILog log = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
		protected System.Web.UI.WebControls.CheckBox		cbCreateCookie;
		protected System.Web.UI.WebControls.Button			btSave;

		protected System.Web.UI.WebControls.ListBox LBStyleSheet;
		protected System.Web.UI.WebControls.ListBox LBDataSource;
		protected L4NDash.UcHelp Help;

		private void Page_Load(object sender, System.EventArgs e)
		{
			log.Debug("WebPage Settings: Page_Load");

			// Set on every request, before the postback check.
			Help.HelpFile1 = "HelpSettings.txt";
	
			if (Page.IsPostBack)
            {
				return;
			}

			DirectoryInfo dirInfo = new DirectoryInfo(FNUtil.GetAppDirectory() + "/StyleSheet");
			FileInfo[] files;
			files = dirInfo.GetFiles();
			foreach (FileInfo file in files)
			{
				LBStyleSheet.Items.Add(file.Name);
			}


			L4NDash.State.SessionData sesData = L4NDash.State.SessionData.GetSession();
			// Falls back to the first stylesheet when SetCurrentInListBox reports that the
			// session's stylesheet is not in the list.
			if (!FNUtil.SetCurrentInListBox(this.LBStyleSheet, sesData.StyleSheet))
			{
				this.LBStyleSheet.SelectedIndex = 0;
			}

			L4NDash.State.ApplicationData appData = L4NDash.State.ApplicationData.GetApplication();

			int index = -1;
			int i = 0;
			// Data sources are matched by connection string and the first match wins, so when two
			// entries share a connection string the first one is selected; with no match, index 0
			// is used.
			foreach( DataSourceItem dtsItem in appData.L4NDashConf.DataSourceCol)
			{
				this.LBDataSource.Items.Add(new ListItem(dtsItem.Name, dtsItem.Name));
				if ( dtsItem.ConnectionString.CompareTo(sesData.ConnectionString) == 0 && index == -1)
				{
					index = i;
				}
				i++;
			}
			if ( index == -1)
			{
				index = 0;
			}
			this.LBDataSource.SelectedIndex = index;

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

		private void btSave_Click(object sender, System.EventArgs e)
		{
			L4NDash.State.ApplicationData appData = L4NDash.State.ApplicationData.GetApplication();
			L4NDash.State.SessionData sesData = L4NDash.State.SessionData.GetSession();

			sesData.StyleSheet = this.LBStyleSheet.SelectedItem.Text;

			// SelectedIndex can index DataSourceCol directly because Page_Load added the list
			// items in collection order.
			int dtsIndex = this.LBDataSource.SelectedIndex;
			sesData.ConnectionString = appData.L4NDashConf.DataSourceCol[dtsIndex].ConnectionString;
			sesData.L4NTableName = appData.L4NDashConf.DataSourceCol[dtsIndex].L4NTableName;

			if (cbCreateCookie.Checked == true)
			{
				// The cookie stores the data source name, not the connection string, and
				// SessionData resolves it with FindByName; it expires one year from now.
				HttpCookie myCooki = new HttpCookie(AppConst.CookiName);
				myCooki.Expires = DateTime.Now.AddYears(1);
				myCooki.Values[AppConst.CookiValueStyleSheet] = sesData.StyleSheet;
				myCooki.Values[AppConst.CookiValueDatasource] = appData.L4NDashConf.DataSourceCol[dtsIndex].Name;
				Response.Cookies.Add(myCooki);
			}
			sesData.PutSession();
		}
	}
}
