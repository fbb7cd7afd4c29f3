<%@ Control Language="C#" Inherits="L4NDash.UcFilter" %>
<div class="PanelContainer">
	<div class="PanelHeading">Filter</div>
	<table>
		<tr>
			<td class="PanelItemLabel">Thread</td>
			<td><asp:DropDownList id="DdThreadType" runat="server" /></td>
			<td><asp:TextBox id="TbThread" runat="server" /></td>
			<td><asp:DropDownList id="DdThreadName" runat="server" AutoPostBack="true" /></td>
		</tr>
		<tr>
			<td class="PanelItemLabel">Logger</td>
			<td><asp:DropDownList id="DdLoggerType" runat="server" /></td>
			<td><asp:TextBox id="TbLogger" runat="server" /></td>
			<td><asp:DropDownList id="DdLoggerName" runat="server" AutoPostBack="true" /></td>
		</tr>
		<tr>
			<td class="PanelItemLabel">Message</td>
			<td><asp:DropDownList id="DdMessageType" runat="server" /></td>
			<td colspan="2"><asp:TextBox id="TbMessage" runat="server" /></td>
		</tr>
		<tr>
			<td class="PanelItemLabel">Exception</td>
			<td><asp:DropDownList id="DdExceptionType" runat="server" /></td>
			<td colspan="2"><asp:TextBox id="TbException" runat="server" /></td>
		</tr>
		<tr>
			<td class="PanelItemLabel">Levels</td>
			<td colspan="3">
				<asp:CheckBox id="CbFatal" runat="server" Text="Fatal" />
				<asp:CheckBox id="CbError" runat="server" Text="Error" />
				<asp:CheckBox id="CbWarn" runat="server" Text="Warn" />
				<asp:CheckBox id="CbInfo" runat="server" Text="Info" />
				<asp:CheckBox id="CbDebug" runat="server" Text="Debug" />
			</td>
		</tr>
	</table>
	<asp:Button id="BtSet" runat="server" Text="Set filter" />
	<asp:Button id="BtClear" runat="server" Text="Clear filter" />
</div>
