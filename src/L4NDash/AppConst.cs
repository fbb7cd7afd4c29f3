namespace L4NDash
{
  // Names and texts used across L4NDash
  public class AppConst
  {
    // appSettings keys in web.config
    public const string SummaryTableCacheTime = "SummaryTableCacheTime";
    /// <summary>
    /// Read with int.Parse before every reader query, so a missing or non-numeric value makes each
    /// read fail. The delete in CleanUpLogTable does not use it.
    /// </summary>
    public const string SqlCommandTimeout = "SqlCommandTimeout";
    public const string ConfigHelpModus = "HelpModus";
    public const string ConfigDemoModus = "DemoModus";

    // the cookie that keeps the user's settings
    public const string CookiName = "L4NDash";
    /// <summary>
    /// Value names inside the L4NDash cookie.
    /// </summary>
    public const string CookiValueStyleSheet = "StyleSheet";
    public const string CookiValueDatasource = "DataSource";

    // where a request without a license is sent (relative to the application)
    public const string DeveloperOnlyPage = "PublicPart/License.aspx";

    public const string LicenseAgreement =
      "<b>L4NDash license agreement</b><br><br>" +
      "Without a license file L4NDash runs under an evaluation license. The evaluation license serves " +
      "this machine only: the pages that read the log table answer requests from the local machine " +
      "(127.0.0.1), and a request from any other address is sent to this page.<br><br>" +
      "A license for more users and machines is given in a license file (LicenseFile.xml) in the " +
      "application folder. The software is provided as is, without warranty of any kind.";
  }
}
