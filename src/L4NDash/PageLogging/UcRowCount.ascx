<%@ Control Language="C#" Inherits="L4NDash.PageNewEvents.UcRowCount" %>
<div class="PanelContainer">
	<asp:Table id="Table1" runat="server">
		<asp:TableRow>
			<asp:TableCell CssClass="PanelItemLabel">Number of rows to retrieve from log table</asp:TableCell>
			<asp:TableCell><asp:TextBox id="TBRetrieveCount" runat="server" Columns="6" /></asp:TableCell>
		</asp:TableRow>
		<asp:TableRow>
			<asp:TableCell CssClass="PanelItemLabel">Number of rows to show on each page</asp:TableCell>
			<asp:TableCell><asp:TextBox id="TBPageSize" runat="server" Columns="6" /></asp:TableCell>
		</asp:TableRow>
	</asp:Table>
	<asp:Button id="BTUse" runat="server" Text="Use" />
</div>
