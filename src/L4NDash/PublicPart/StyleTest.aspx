<%@ Page Language="C#" Inherits="L4NDash.StyleTest" %>
<html>
<head>
	<meta charset="utf-8" />
	<title>L4NDash - Style test</title>
	<%= L4NDash.L4NDashUtil.StyleSheetRef() %>
</head>
<body>
<div class="Container">
	<L4N:Heading id="Heading" runat="server" />
	<div class="PanelContainer">
		<div class="PanelHeading">PanelHeading</div>
		<span class="PanelItemLabel">PanelItemLabel</span><br>
		<span class="Fatal">Fatal</span>
		<span class="Error">Error</span>
		<span class="Warn">Warn</span>
		<span class="Info">Info</span>
		<span class="Debug">Debug</span>
		<span class="SumOk">SumOk</span>
		<div class="MessagePanel">MessagePanel</div>
		<div class="HelpPanel">HelpPanel</div>
	</div>
</div>
</body>
</html>
