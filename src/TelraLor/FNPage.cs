using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.SessionState;

namespace TelraLor
{
   /// <summary>
   /// Adds nothing to Page, so pages deriving from it behave as plain pages.
   /// </summary>
   public class FNPage : System.Web.UI.Page
    {
    }//End Page
}// End Namespace

//END OF FILE
