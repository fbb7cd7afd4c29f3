/*
 * Static helpers for the dashboard pages: they build the stylesheet link tags, read the
 * summary-table cache time from configuration, write a standalone HTML error page, limit
 * unlicensed use to local requests, and format version and license text. The error page embeds the
 * output of StyleSheetRef. A malformed cache-time setting is sent to that error page, which logs
 * the error and ends the response.
 */
using System;
using System.Web;
using System.Reflection;
using L4NDash.State;
using log4net;

namespace L4NDash
{
  public class L4NDashUtil
  {
    /// <summary>
    /// Logger named after this class; ShowErrorPage and CheckLicense write to it.
    /// </summary>
    private static readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

    // Don't allow instanstiation, class has only static mtd.s
    public L4NDashUtil()
    {
      // throw a reader friendly message
      throw new Exception("Wrong use of L4NDashUtil class, this class should not be instansiated");
    }

    // Public stylesheet ref
    public static string StyleSheetRef()
    {
      SessionData sd = SessionData.GetSession();

      // A single-character path such as "/" gets no extra slash, giving "/MainStyle.css";
      // "/L4NDash" becomes "/L4NDash/MainStyle.css".
      string appPath = TelraLor.FNUtil.GetAppPath();
      if (appPath.Length > 1)
        appPath += "/";

      // this style
      string styleStr = "<LINK href=\""+appPath+"MainStyle.css";
      styleStr += "\" rel=\"stylesheet\">\n";

      // user stylesheet ref
      styleStr += "<LINK href=\""+appPath+"StyleSheet/";
      // Without a session the user stylesheet falls back to the fixed default file name.
      if (sd!=null)
        styleStr += sd.StyleSheet;
      else
        styleStr += "OceanVerdana.css";
      styleStr += "\" rel=\"stylesheet\">";

      return styleStr;
    }

    // Returns cache time for SummaryTablePage, default 180
    public static int GetSummaryTableCacheTime()
    {
      string str = System.Configuration.ConfigurationSettings.AppSettings[AppConst.SummaryTableCacheTime];
      // Used when the setting is absent, and kept as the result if parsing fails.
      int iNumber = 180;
      if (str == null)
        return iNumber;
      try
      {
        iNumber = int.Parse(str);
      }
      catch (Exception exp)
      {
        // Writes the error page and ends the response instead of silently using the default.
        ShowErrorPage("Error parsing web.config parameter: "+AppConst.SummaryTableCacheTime, exp);
      }
      return iNumber;
    }

    // Page for showing an error message, and an exception
    public static void ShowErrorPage(string Message, Exception ex)
    {
      HttpContext ctx = HttpContext.Current;

      // With no exception passed, the server's last recorded error is shown, if there is one.
      if (ex==null)
        ex = ctx.Server.GetLastError();

      log.Error(Message, ex);

      // Clearing first discards any partial page output, so only the error page is sent.
      ctx.Response.Clear();
      ctx.Response.Write("<html><head><meta charset=\"utf-8\" />"+StyleSheetRef()+"</head><body>");
      ctx.Response.Write("\r\n<div class=\"Container\">");
      ctx.Response.Write("\r\n<div class=\"HeadingBar\">L4NDashboard - Unexpected Error!</div>");
      ctx.Response.Write("\r\n<div class=\"PanelContainer\">");

      ctx.Response.Write("\r\n<br><br><br>");

      ctx.Response.Write("\r\nMessage:<br>" + ErrorString2Html(Message));

      ctx.Response.Write("\r\n<br><br><br>");

      if (ex!=null)
      {
        ctx.Response.Write("\r\nException:<br>" + ErrorString2Html(ex.Message));
        ctx.Response.Write("\r\n<br><br>Stack:<br>" + ErrorString2Html(ex.StackTrace));

        int i = 0;
        // The condition checks inner!=null before incrementing i, so at most 10 inner messages are
        // written (i goes 0..9 before each pass), which bounds long exception chains.
        for(Exception inner=ex.InnerException; inner!=null && i++<10; inner=inner.InnerException)
        {
          ctx.Response.Write("\r\n<br><br>Inner exception");
          ctx.Response.Write("\r\n<br>" + ErrorString2Html(inner.Message));
        }
      }

      ctx.Response.Write("\r\n<br><br><br><br></div></div></body></html>");
      // Ends the request, so nothing the caller writes afterwards reaches the client.
      ctx.Response.End();
    }

    // private error message 2 html text
    private static string ErrorString2Html(string str)
    {
      // Null becomes an empty string. Encoding happens before the breaks are inserted, so only the
      // added <br> tags render as markup.
      if (str==null)
        return "";

      // insert html line breaks
      string msgstr = HttpUtility.HtmlEncode(str).Replace("\r\n", "<br>");

      msgstr = "<span class=\"PanelItemLabel\">"+msgstr+"</span>";

      return msgstr;
    }

    // check if license is ok
    public static void CheckLicense()
    {
      SessionData sd = SessionData.GetSession();
      ApplicationData ad = ApplicationData.GetApplication();

      // a valid key, not an eval key, license is ok - quit
      if (ad.ProdKey.IsValidKey && !ad.ProdKey.IsEvalKey)
        return;

      // If we are not local then redirect. Developer Only fuction
      string ip = TelraLor.FNUtil.GetRequestIp();
      // Only loopback requests may continue without a full license; any other address is
      // redirected.
      if (string.Compare(ip, "127.0.0.1")!=0)
      {
        string page = TelraLor.FNUtil.PagePath(AppConst.DeveloperOnlyPage);

        log.Warn("Remote request and no license redirecting to: "+page);
        TelraLor.FNUtil.Redirect(page);
      }
    }

    // current license info in readable text
    public static string CurrentLicenseSummaryText()
    {
      string str;

      ApplicationData ad = ApplicationData.GetApplication();

      Assembly assembly = System.Reflection.Assembly.GetExecutingAssembly(); 
      Version ver = assembly.GetName().Version; 

      // Build was used as number of daysafter 2000-01-01
      DateTime fromDate = new DateTime(2000, 1, 1);
      // For example, Build 366 gives 2001-01-01.
      DateTime verDate = fromDate.AddDays(ver.Build);

      str = "L4NDash version: " + ver + "&nbsp;&nbsp;&nbsp;Build date: " + TelraLor.FNUtil.Date2UserFormat(verDate);

      // Without application data, only the version line is returned.
      if (ad!=null)
      {
        str += "<br>License to: " + ad.ProdKey.CompanyName;
        str += "<br>Number of users: " + ad.ProdKey.NumberOfUsers;
        str += "<br>Free upgrade until: " + TelraLor.FNUtil.Date2UserFormat(ad.ProdKey.UpgradeUntilDateTime);
        str += "<br>License valid until: " + TelraLor.FNUtil.Date2UserFormat(ad.ProdKey.ValidUntilDateTime);
      }

      return str;
    }

  }
}
