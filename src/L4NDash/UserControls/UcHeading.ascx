<%@ Control Language="C#" Inherits="L4NDash.UcHeading" %>
<div class="HeadingBar">
	L4NDash
	<a runat="server" href="~/PageDashboard/Dashboard.aspx">Dashboard</a>
	<a runat="server" href="~/PageLogging/NewEvents.aspx">New events</a>
	<a runat="server" href="~/CleanUp.aspx">Clean up</a>
	<a runat="server" href="~/PageSettings/Settings.aspx">Settings</a>
	<a runat="server" href="~/PageHelp/Help.aspx">Help</a>
	<a runat="server" href="~/PublicPart/License.aspx">License</a>
</div>
