<%@ Application Language="C#" %>
<script runat="server">
	// Each session gets its SessionData (the first one also creates the ApplicationData)
	void Session_Start(object sender, System.EventArgs e)
	{
		new L4NDash.State.SessionData().PutSession();
	}
</script>
