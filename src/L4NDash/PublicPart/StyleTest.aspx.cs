using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace L4NDash
{
  public class StyleTest : System.Web.UI.Page
  {
    private void Page_Load(object sender, System.EventArgs e)
    {
    }

    /// <summary>
    /// InitializeComponent runs before base.OnInit so the Load handler is attached before the Init
    /// event is raised.
    /// </summary>
    override protected void OnInit(EventArgs e)
    {
      //
      // CODEGEN: This call is required by the ASP+ Windows Form Designer.
      //
      InitializeComponent();
      base.OnInit(e);
    }

    /// <summary>
    ///    Required method for Designer support - do not modify
    ///    the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {    
      this.Load += new System.EventHandler(this.Page_Load);
    }
  }
}
