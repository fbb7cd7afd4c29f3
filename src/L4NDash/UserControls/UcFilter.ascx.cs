/*
 * Lets the user edit the session's log filter. On the first request only, Page_Load fills the four
 * match-type lists with the codes S, C, E and T, fills the thread and logger name pickers from
 * L4Ndb, and shows the session's Filter, or a default one when there is none. BtSet_Click builds a
 * new Filter from the controls, has GetSqlFilter check it, and either passes the error to
 * ShowErrorMessage or stores the filter through PutFilter. BtClear_Click shows the defaults and
 * stores null. Picking a known name copies it into the matching text box.
 */
namespace L4NDash
{
	using System;
	using System.Web.UI.WebControls;
	using L4NDash.Database;
	using L4NDash.State;

	// Sets the session's Filter: thread, logger, message and exception matched S/C/E/T, and the levels
	public class UcFilter : System.Web.UI.UserControl
	{
		protected DropDownList DdThreadType;
		protected TextBox TbThread;
		protected DropDownList DdThreadName;
		protected DropDownList DdLoggerType;
		protected TextBox TbLogger;
		protected DropDownList DdLoggerName;
		protected DropDownList DdMessageType;
		protected TextBox TbMessage;
		protected DropDownList DdExceptionType;
		protected TextBox TbException;
		protected CheckBox CbFatal;
		protected CheckBox CbError;
		protected CheckBox CbWarn;
		protected CheckBox CbInfo;
		protected CheckBox CbDebug;
		protected Button BtSet;
		protected Button BtClear;

		public event ShowErrorMessageHandeler ShowErrorMessage;

		private void Page_Load(object sender, System.EventArgs e)
		{
			// Page_Load runs before the button events, so on a postback it would overwrite the
			// user's edits before BtSet_Click reads them, and Items.Add would append every option
			// again.
			if (Page.IsPostBack)
				return;

			foreach (DropDownList dd in new DropDownList[] {DdThreadType, DdLoggerType, DdMessageType, DdExceptionType})
			{
				dd.Items.Add(new ListItem("starts with", "S"));
				dd.Items.Add(new ListItem("contains", "C"));
				dd.Items.Add(new ListItem("ends with", "E"));
				dd.Items.Add(new ListItem("equals", "T"));
			}

			// The known names to pick from
			L4Ndb db = new L4Ndb();
			// The empty first entry means no name is picked at first; choosing it copies an empty
			// string into TbThread.
			DdThreadName.Items.Add("");
			ThreadItemCollection threads = db.GetThreadItems();
			// A null collection leaves the picker with only the empty entry.
			if (threads != null)
				foreach (ThreadItem t in threads)
					DdThreadName.Items.Add(t.Name);
			DdLoggerName.Items.Add("");
			LoggerItemCollection loggers = db.GetLoggerItems();
			if (loggers != null)
				foreach (LoggerItem l in loggers)
					DdLoggerName.Items.Add(l.Name);

			Filter f = SessionData.GetSession().Filter;
			ShowFilter(f != null ? f : new Filter());
		}

		private void ShowFilter(Filter f)
		{
			// Setting SelectedValue to a value that is not in the list throws, so each match type
			// must print as S, C, E or T.
			DdThreadType.SelectedValue = f.ThreadType.ToString();
			TbThread.Text = f.ThreadFilter;
			DdLoggerType.SelectedValue = f.LoggerType.ToString();
			TbLogger.Text = f.LoggerFilter;
			DdMessageType.SelectedValue = f.MessageType.ToString();
			TbMessage.Text = f.MessageFilter;
			DdExceptionType.SelectedValue = f.ExceptionType.ToString();
			TbException.Text = f.ExceptionFilter;
			CbFatal.Checked = f.IncludeLevelFatal;
			CbError.Checked = f.IncludeLevelError;
			CbWarn.Checked = f.IncludeLevelWarn;
			CbInfo.Checked = f.IncludeLevelInfo;
			CbDebug.Checked = f.IncludeLevelDebug;
		}

		private void BtSet_Click(object sender, System.EventArgs e)
		{
			Filter f = new Filter();
			// SelectedValue[0] passes the one-letter code as a char, so "C" becomes 'C'. The text
			// is trimmed so that leading or trailing spaces do not become part of the pattern.
			f.SetThreadFilter(DdThreadType.SelectedValue[0], TbThread.Text.Trim());
			f.SetLoggerFilter(DdLoggerType.SelectedValue[0], TbLogger.Text.Trim());
			f.SetMessageFilter(DdMessageType.SelectedValue[0], TbMessage.Text.Trim());
			f.SetExceptionFilter(DdExceptionType.SelectedValue[0], TbException.Text.Trim());
			f.IncludeLevelFatal = CbFatal.Checked;
			f.IncludeLevelError = CbError.Checked;
			f.IncludeLevelWarn = CbWarn.Checked;
			f.IncludeLevelInfo = CbInfo.Checked;
			f.IncludeLevelDebug = CbDebug.Checked;

			// The filter refuses to be without levels
			try
			{
				// The SQL text is thrown away; the call only checks the filter. If it throws, the
				// session keeps its old filter.
				f.GetSqlFilter();
			}
			catch (Exception ex)
			{
				// When no handler is attached, the error is dropped silently and nothing is
				// stored.
				if (ShowErrorMessage != null)
					ShowErrorMessage(ex.Message);
				return;
			}
			PutFilter(f);
		}

		private void BtClear_Click(object sender, System.EventArgs e)
		{
			// The controls show a new Filter's defaults while the session stores null, which
			// Page_Load also reads as a default Filter.
			ShowFilter(new Filter());
			PutFilter(null);
		}

		// The lists are read again under the new filter
		private void PutFilter(Filter f)
		{
			SessionData sd = SessionData.GetSession();
			sd.Filter = f;
			sd.LogItemCollection = null;
			sd.PutSession();
		}

		private void DdThreadName_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Only the text changes; the match type chosen in DdThreadType stays as it is.
			TbThread.Text = DdThreadName.SelectedValue;
		}

		private void DdLoggerName_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			TbLogger.Text = DdLoggerName.SelectedValue;
		}

		#region Web Form Designer generated code
		/// <summary>
		/// The handlers, Page_Load included, are attached during Init, so they are in place before
		/// Load and the postback events are raised.
		/// </summary>
		override protected void OnInit(EventArgs e)
		{
			InitializeComponent();
			base.OnInit(e);
		}

		private void InitializeComponent()
		{
			this.BtSet.Click += new System.EventHandler(this.BtSet_Click);
			this.BtClear.Click += new System.EventHandler(this.BtClear_Click);
			this.DdThreadName.SelectedIndexChanged += new System.EventHandler(this.DdThreadName_SelectedIndexChanged);
			this.DdLoggerName.SelectedIndexChanged += new System.EventHandler(this.DdLoggerName_SelectedIndexChanged);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion
	}//End UcFilter
}
