/*
 * Shows how many rows the log table holds per level and how much space it uses, then purges rows
 * older than a chosen cutoff for the ticked levels. Page_Load fills the figures only on the first
 * request. BtExec_Click checks its inputs in a fixed order: confirmation checkbox, period, levels,
 * then demo mode. It stops at the first failure with a message, so L4Ndb.CleanUpLogTable is
 * reached only when every check has passed.
 */
namespace L4NDash
{
	using System;
	using L4NDash.Database;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using log4net;
    using System.Reflection;
	
	public partial class CleanUp : TelraLor.FNPage
	{
        private static readonly ILog log = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

		private void Page_Load(object sender, System.EventArgs e)
		{
			log.Debug("WebPage CleanUp: Page_Load");
			L4NDash.L4NDashUtil.CheckLicense();
			Help.HelpFile1 = "HelpCleanUp.txt";

			if (!this.IsPostBack) 
			{
				L4Ndb dbo = new L4Ndb();
				LogTableRowCount rc = dbo.GetLogTableRowCount() ;
				// Row and cell indexes must match the table layout in the page markup, with cell 1
				// of each row holding the value.
				RowTable.Rows[0].Cells[1].Text = rc.TotalRowCount.ToString() ;
				RowTable.Rows[1].Cells[1].Text = rc.FatalRowCount.ToString() ;
				RowTable.Rows[2].Cells[1].Text = rc.ErrorRowCount.ToString() ;
				RowTable.Rows[3].Cells[1].Text = rc.WarnRowCount.ToString() ;
				RowTable.Rows[4].Cells[1].Text = rc.InfoRowCount.ToString() ;
				RowTable.Rows[5].Cells[1].Text = rc.DebugRowCount.ToString() ;

				SpaceTable.Rows[0].Cells[1].Text = rc.TotalSize.ToString() + " KB";
				SpaceTable.Rows[1].Cells[1].Text = rc.DataSize.ToString() + " KB";
				SpaceTable.Rows[2].Cells[1].Text = rc.IndexSize.ToString() + " KB";

				SpaceTable.Rows[5].Cells[1].Text = TelraLor.FNUtil.DateTime2UserFormat(rc.OldesRow);

				// Shows the same configured format that DateTimeFromUser later uses to parse
				// TxFromDate, so the user knows what to type.
				aUserDateFormat.Text = TelraLor.FNUtil.ConfigUserInputDateFormat();
			}
		}

		// When the user clicks execute the logtable is purged
		private void BtExec_Click(object sender, System.EventArgs e)
		{
			L4NDash.State.SessionData sd = L4NDash.State.SessionData.GetSession();
			log.Debug("WebPage CleanUp: BtExec_Click");

			// User must tick of Action checkbox
			if (!cbAction.Checked) 
			{
				ErrorMessage.SetErrorText("No action selected");
				return;
			}

			// Delete time must be calculated
			DateTime dt = DateTime.Now ;
			// SelectedIndex is -1 when no option is chosen, and SelectedItem would then be null,
			// so this check must come before the switch.
			if (RblPeriod.SelectedIndex < 0) 
			{
				ErrorMessage.SetErrorText("You must spesify the time frame");
				return;
			}
			switch (RblPeriod.SelectedItem.Value) 
			{
				case "1W": 
					// For example, "1W" moves the cutoff exactly seven days back from the current
					// moment, keeping the time of day.
					dt = dt.AddDays(-7);
					break;
				case "2W":
					dt = dt.AddDays(-14);
					break;
				case "1M":
					// AddMonths clamps the day: from the 31st, going back into a 30-day month
					// gives the 30th.
					dt = dt.AddMonths(-1);
					break;
				case "6M": 
					dt = dt.AddMonths(-6);
					break;
				case "D":
					// DateTimeFromUser returns DateTime.MinValue when parsing fails, which is used
					// here as the failure sign; a parsed date has midnight as its time.
					dt = TelraLor.FNUtil.DateTimeFromUser(TxFromDate.Text);
					if (dt == DateTime.MinValue)
					{
						ErrorMessage.SetErrorText("Invalid date");
						return;
					}
					break;
				default:
					// An option value not handled above ends the click silently, with no message.
					return;
			}

			// Build string array with sellected log levels
			string[] logLevels = new string[CblLevel.Items.Count];
			int logLevelCount = 0;
			for (int i=0; i<CblLevel.Items.Count; i++)
			{
				if (CblLevel.Items[i].Selected) 
				{
					logLevels[logLevelCount++] = CblLevel.Items[i].Value ;
				}
			}
			if (logLevelCount == 0) 
			{
				ErrorMessage.SetErrorText("You must include at least one level.");
				return;
			}

			// If running in demostration mus, fele free to play, but no rows will be deleted
			if (sd.DemoModus == 1)
			{
				ErrorMessage.SetErrorText("L4NDash is running in demonstration modus, rows will not be delete.");
				return;
			}

			// Execute the purge of the log table
			L4Ndb dbo = new L4Ndb();
			int DeletedRecords = dbo.CleanUpLogTable(dt, logLevels);

			// Show the reports to the user, or tell him no action has ben taken because no row maches the criteria
			if (DeletedRecords > 0) 
			{
				ErrorMessage.SetErrorText(DeletedRecords.ToString() + " row(s) is deleted from the log table");
			} 
			else 
			{
				ErrorMessage.SetErrorText("No rows was deleted from the log table (your criterieas did't match any rows)") ;
			}
		}

		#region Web Form Designer generated code
		override protected void OnInit(EventArgs e)
		{
			InitializeComponent();
			base.OnInit(e);
		}

		private void InitializeComponent()
		{
			this.BtExec.Click += new System.EventHandler(this.BtExec_Click);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion
	}
}
