<%@ Control Language="C#" Inherits="L4NDash.UcErrorMessage" %>
<asp:Panel id="MessagePanel" runat="server" CssClass="MessagePanel">
	<asp:Label id="laErrorText" runat="server" />
</asp:Panel>
