namespace L4NDash
{
	// The heading bar with the links to the pages (all in UcHeading.ascx)
	public class UcHeading : System.Web.UI.UserControl
	{
	}//End UcHeading
}
