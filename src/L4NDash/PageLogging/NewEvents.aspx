<%@ Page Language="C#" Inherits="L4NDash.PageNewEvents.NewEvents" %>
<%@ Register TagPrefix="L4N" TagName="RowCount" Src="UcRowCount.ascx" %>
<html>
<head>
	<meta charset="utf-8" />
	<title>L4NDash - New events</title>
	<%= L4NDash.L4NDashUtil.StyleSheetRef() %>
</head>
<body>
<form runat="server">
<div class="Container">
	<L4N:Heading id="Heading" runat="server" />
	<L4N:ErrorMessage id="ErrorMessage" runat="server" />
	<L4N:RowCount id="RowCount" runat="server" />
	<L4N:LogRows id="LogRows" runat="server" />
	<L4N:LogRowDetailView id="LogRowDetailView" runat="server" />
	<L4N:Filter id="Filter" runat="server" />
	<L4N:Help id="Help" runat="server" />
</div>
</form>
</body>
</html>
