<%@ Page Language="C#" Inherits="L4NDash.PageSettings.Settings" %>
<html>
<head>
	<meta charset="utf-8" />
	<title>L4NDash - Settings</title>
	<%= L4NDash.L4NDashUtil.StyleSheetRef() %>
</head>
<body>
<form runat="server">
<div class="Container">
	<L4N:Heading id="Heading" runat="server" />
	<div class="PanelContainer">
		<div class="PanelHeading">Stylesheet</div>
		<asp:ListBox id="LBStyleSheet" runat="server" Rows="4" />
		<div class="PanelHeading">Data source</div>
		<asp:ListBox id="LBDataSource" runat="server" Rows="4" />
		<br>
		<asp:CheckBox id="cbCreateCookie" runat="server" Text="Remember in a cookie" />
		<asp:Button id="btSave" runat="server" Text="Save" />
	</div>
	<L4N:Help id="Help" runat="server" />
</div>
</form>
</body>
</html>
