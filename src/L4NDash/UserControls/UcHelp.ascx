<%@ Control Language="C#" Inherits="L4NDash.UcHelp" %>
<asp:Panel id="HelpPanel" runat="server" CssClass="HelpPanel">
	<div class="PanelHeading">Help</div>
	<asp:Label id="laHelpText1" runat="server" />
	<br>
	<asp:Label id="laHelpText2" runat="server" />
</asp:Panel>
