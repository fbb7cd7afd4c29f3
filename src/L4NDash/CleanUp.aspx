<%@ Page Language="C#" Inherits="L4NDash.CleanUp" %>
<html>
<head>
	<meta charset="utf-8" />
	<title>L4NDash - Clean up</title>
	<%= L4NDash.L4NDashUtil.StyleSheetRef() %>
</head>
<body>
<form runat="server">
<div class="Container">
	<L4N:Heading id="Heading" runat="server" />
	<L4N:ErrorMessage id="ErrorMessage" runat="server" />
	<div class="PanelContainer">
		<div class="PanelHeading">Rows in the log table</div>
		<asp:Table id="RowTable" runat="server">
			<asp:TableRow><asp:TableCell CssClass="PanelItemLabel" Text="Total" /><asp:TableCell /></asp:TableRow>
			<asp:TableRow><asp:TableCell CssClass="Fatal" Text="Fatal" /><asp:TableCell /></asp:TableRow>
			<asp:TableRow><asp:TableCell CssClass="Error" Text="Error" /><asp:TableCell /></asp:TableRow>
			<asp:TableRow><asp:TableCell CssClass="Warn" Text="Warn" /><asp:TableCell /></asp:TableRow>
			<asp:TableRow><asp:TableCell CssClass="Info" Text="Info" /><asp:TableCell /></asp:TableRow>
			<asp:TableRow><asp:TableCell CssClass="Debug" Text="Debug" /><asp:TableCell /></asp:TableRow>
		</asp:Table>
		<div class="PanelHeading">Space used</div>
		<asp:Table id="SpaceTable" runat="server">
			<asp:TableRow><asp:TableCell CssClass="PanelItemLabel" Text="Total size" /><asp:TableCell /></asp:TableRow>
			<asp:TableRow><asp:TableCell CssClass="PanelItemLabel" Text="Data size" /><asp:TableCell /></asp:TableRow>
			<asp:TableRow><asp:TableCell CssClass="PanelItemLabel" Text="Index size" /><asp:TableCell /></asp:TableRow>
			<asp:TableRow><asp:TableCell ColumnSpan="2" Text="&nbsp;" /></asp:TableRow>
			<asp:TableRow><asp:TableCell ColumnSpan="2" CssClass="PanelHeading" Text="Log table" /></asp:TableRow>
			<asp:TableRow><asp:TableCell CssClass="PanelItemLabel" Text="Oldest row" /><asp:TableCell /></asp:TableRow>
		</asp:Table>
	</div>
	<div class="PanelContainer">
		<div class="PanelHeading">Purge the log table</div>
		<asp:Table id="Table1" runat="server">
			<asp:TableRow>
				<asp:TableCell CssClass="PanelItemLabel" Text="Delete rows older than" />
				<asp:TableCell>
					<asp:RadioButtonList id="RblPeriod" runat="server" RepeatDirection="Horizontal">
						<asp:ListItem Value="1W" Text="1 week" />
						<asp:ListItem Value="2W" Text="2 weeks" />
						<asp:ListItem Value="1M" Text="1 month" />
						<asp:ListItem Value="6M" Text="6 months" />
						<asp:ListItem Value="D" Text="this date:" />
					</asp:RadioButtonList>
					<asp:TextBox id="TxFromDate" runat="server" Columns="12" />
					<asp:Label id="laUserDateFormat" runat="server" Text="Date format:" />
					<asp:Label id="aUserDateFormat" runat="server" />
				</asp:TableCell>
			</asp:TableRow>
			<asp:TableRow>
				<asp:TableCell CssClass="PanelItemLabel" Text="Levels" />
				<asp:TableCell>
					<asp:CheckBoxList id="CblLevel" runat="server" RepeatDirection="Horizontal">
						<asp:ListItem Value="FATAL" Text="Fatal" />
						<asp:ListItem Value="ERROR" Text="Error" />
						<asp:ListItem Value="WARN" Text="Warn" />
						<asp:ListItem Value="INFO" Text="Info" />
						<asp:ListItem Value="DEBUG" Text="Debug" />
					</asp:CheckBoxList>
				</asp:TableCell>
			</asp:TableRow>
			<asp:TableRow>
				<asp:TableCell CssClass="PanelItemLabel" Text="Action" />
				<asp:TableCell><asp:CheckBox id="cbAction" runat="server" Text="Delete the rows" /></asp:TableCell>
			</asp:TableRow>
		</asp:Table>
		<asp:Button id="BtExec" runat="server" Text="Execute" />
	</div>
	<L4N:Help id="Help" runat="server" />
</div>
</form>
</body>
</html>
