<%@ Control Language="C#" Inherits="L4NDash.UcLogRowDetailView" %>
<div class="PanelContainer">
	<table class="DetailView">
		<tr><td class="PanelItemLabel">Id</td><td><asp:Label id="laId" runat="server" /></td></tr>
		<tr><td class="PanelItemLabel">Date</td><td><asp:Label id="laDate" runat="server" /></td></tr>
		<tr><td class="PanelItemLabel">Level</td><td><asp:Label id="laLevel" runat="server" /></td></tr>
		<tr><td class="PanelItemLabel">Logger</td><td><asp:Label id="laLogger" runat="server" /></td></tr>
		<tr><td class="PanelItemLabel">Thread</td><td><asp:Label id="laThread" runat="server" /></td></tr>
		<tr><td class="PanelItemLabel">Message</td><td><asp:Label id="laMessage" runat="server" /></td></tr>
		<tr><td class="PanelItemLabel">Exception</td><td><asp:Label id="laException" runat="server" /></td></tr>
	</table>
</div>
