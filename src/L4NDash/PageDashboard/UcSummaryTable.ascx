<%@ Control Language="C#" Inherits="L4NDash.PageDashboard.UcSummaryTable" %>
<div class="PanelContainer">
	<asp:Table id="SummaryTable" runat="server" CssClass="SummaryTable">
		<asp:TableHeaderRow><asp:TableHeaderCell Text="Period" /><asp:TableHeaderCell Text="Status/Total" /><asp:TableHeaderCell /><asp:TableHeaderCell /><asp:TableHeaderCell /><asp:TableHeaderCell /><asp:TableHeaderCell /></asp:TableHeaderRow>
		<asp:TableRow><asp:TableCell /><asp:TableCell /><asp:TableCell /><asp:TableCell /><asp:TableCell /><asp:TableCell /><asp:TableCell /></asp:TableRow>
		<asp:TableRow><asp:TableCell /><asp:TableCell /><asp:TableCell /><asp:TableCell /><asp:TableCell /><asp:TableCell /><asp:TableCell /></asp:TableRow>
		<asp:TableRow><asp:TableCell /><asp:TableCell /><asp:TableCell /><asp:TableCell /><asp:TableCell /><asp:TableCell /><asp:TableCell /></asp:TableRow>
		<asp:TableRow><asp:TableCell /><asp:TableCell /><asp:TableCell /><asp:TableCell /><asp:TableCell /><asp:TableCell /><asp:TableCell /></asp:TableRow>
		<asp:TableRow><asp:TableCell /><asp:TableCell /><asp:TableCell /><asp:TableCell /><asp:TableCell /><asp:TableCell /><asp:TableCell /></asp:TableRow>
		<asp:TableRow><asp:TableCell /><asp:TableCell /><asp:TableCell /><asp:TableCell /><asp:TableCell /><asp:TableCell /><asp:TableCell /></asp:TableRow>
	</asp:Table>
</div>
