<%@ Page Language="C#" Inherits="L4NDash.PageHelp.Help" %>
<html>
<head>
	<meta charset="utf-8" />
	<title>L4NDash - Help</title>
	<%= L4NDash.L4NDashUtil.StyleSheetRef() %>
</head>
<body>
<form runat="server">
<div class="Container">
	<L4N:Heading id="Heading" runat="server" />
	<div class="PanelContainer">
		<asp:CheckBox id="cbShowHelp" runat="server" Text="Show help on the pages" />
		<asp:Button id="btSave" runat="server" Text="Save" />
	</div>
	<div class="PanelContainer">
		<div class="PanelHeading">Dashboard</div><asp:Label id="laText1" runat="server" />
		<div class="PanelHeading">New events</div><asp:Label id="laText2" runat="server" />
		<div class="PanelHeading">Filter</div><asp:Label id="laText3" runat="server" />
		<div class="PanelHeading">Clean up</div><asp:Label id="laText4" runat="server" />
		<div class="PanelHeading">Settings</div><asp:Label id="laText5" runat="server" />
		<div class="PanelHeading">Setup</div><asp:Label id="laText6" runat="server" />
	</div>
</div>
</form>
</body>
</html>
