/*
 * Before each render, the help panel is shown only when the session's HelpModus is 1. When it is
 * shown, the two labels get the text of HelpFile1 and HelpFile2, read from the HelpText folder
 * under the application directory. An empty file name gives an empty label and no file is read.
 */
namespace L4NDash
{
	using System;
	using System.Web.UI.WebControls;
	using TelraLor;

	// Shows the page's own help texts (HelpText/) while the session's HelpModus is 1
	public class UcHelp : System.Web.UI.UserControl
	{
		protected Panel HelpPanel;
		protected Label laHelpText1;
		protected Label laHelpText2;
		private string mHelpFile1 = "";
		private string mHelpFile2 = "";

		public string HelpFile1
		{
			get { return mHelpFile1; }
			set { mHelpFile1 = value; }
		}

		public string HelpFile2
		{
			get { return mHelpFile2; }
			set { mHelpFile2 = value; }
		}

		protected override void OnPreRender(EventArgs e)
		{
			HelpPanel.Visible = L4NDash.State.SessionData.GetSession().HelpModus == 1;
			if (HelpPanel.Visible)
			{
				laHelpText1.Text = ReadHelpText(mHelpFile1);
				laHelpText2.Text = ReadHelpText(mHelpFile2);
			}
			base.OnPreRender(e);
		}

		private string ReadHelpText(string HelpFile)
		{
			if (HelpFile.Length == 0)
				return "";
			return FNUtil.ReadTextFile(FNUtil.GetAppDirectory() + "/HelpText/" + HelpFile);
		}
	}//End UcHelp
}
