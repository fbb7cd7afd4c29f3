<%@ Control Language="C#" Inherits="L4NDash.UcLogRows" %>
<div class="PanelContainer">
	<asp:GridView id="LogGrid" runat="server" AutoGenerateColumns="false" AllowPaging="true" PageSize="25" CssClass="LogRows">
		<Columns>
			<asp:ButtonField CommandName="Show" DataTextField="DateUserFmt" HeaderText="Date" />
			<asp:BoundField DataField="Level" HeaderText="Level" />
			<asp:BoundField DataField="Logger" HeaderText="Logger" />
			<asp:BoundField DataField="Thread" HeaderText="Thread" />
			<asp:BoundField DataField="ShortMessage" HeaderText="Message" />
		</Columns>
	</asp:GridView>
</div>
