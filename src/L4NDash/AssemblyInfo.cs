using System.Reflection;

// License.aspx shows the Build number as the build date (days after 2000-01-01)
[assembly: AssemblyVersion("1.0.*")]
