/*
 * Tests check the license page's licensee, build date and text. They also check that, with no
 * license file, the pages over the log table redirect a request from another address to that page.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using Xunit;

namespace L4NDash.Tests
{
	public class LicenseTests
	{
		[Fact]
		public void LicensePageShowsLicenseeAndBuildDate()
		{
			Browser b = new Browser();
			b.Get("/PublicPart/License.aspx");
			string info = b.Text("laVersionInfo");
			Assert.Contains("License to: Developer User", info);
			Assert.Contains("Build date: " + DateTime.Now.ToString("yyyy/MM/dd"), info);
			Assert.Contains("evaluation license serves this machine only", b.Text("laMainText"));
		}

		// Without a license file the pages over the log table serve 127.0.0.1 only
		[Theory]
		[InlineData("/PageDashboard/Dashboard.aspx")]
		[InlineData("/PageLogging/NewEvents.aspx")]
		[InlineData("/CleanUp.aspx")]
		public void RequestFromAnotherAddressIsSentToTheLicensePage(string Page)
		{
			// Binding the socket to a second loopback address gives the site a caller other than
			// the one the evaluation license serves. HTTP/1.0 has the server close the connection
			// afterwards, so ReadToEnd returns the whole response.
			using (TcpClient tcp = new TcpClient(new IPEndPoint(IPAddress.Parse("127.0.0.2"), 0)))
			{
				Uri site = new Uri(Browser.Site);
				tcp.Connect(site.Host, site.Port);
				StreamWriter w = new StreamWriter(tcp.GetStream());
				w.Write("GET " + Page + " HTTP/1.0\r\nHost: " + site.Authority + "\r\n\r\n");
				w.Flush();
				string response = new StreamReader(tcp.GetStream()).ReadToEnd();
				Assert.StartsWith("HTTP/1.1 302", response);
				Assert.Matches(@"\nLocation: \S*/PublicPart/License\.aspx\r", response);
			}
			// From the usual address the same page must answer without the error page.
			Assert.DoesNotContain("Unexpected Error", new Browser().Get(Page));
		}
	}
}
