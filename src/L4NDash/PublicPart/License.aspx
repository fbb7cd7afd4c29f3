<%@ Page Language="C#" Inherits="L4NDash.License" %>
<html>
<head>
	<meta charset="utf-8" />
	<title>L4NDash - License</title>
	<%= L4NDash.L4NDashUtil.StyleSheetRef() %>
</head>
<body>
<form runat="server">
<div class="Container">
	<L4N:Heading id="Heading" runat="server" />
	<div class="PanelContainer">
		<asp:Label id="laVersionInfo" runat="server" />
	</div>
	<div class="PanelContainer">
		<asp:Label id="laMainText" runat="server" />
	</div>
</div>
</form>
</body>
</html>
