// Stand-in for System.Data.SqlClient.SqlConnection (SQL Server can't be had here):
// a connection to the PostgreSQL database that the SQL Server style connection string names.
using Npgsql;

namespace System.Data.SqlClient
{
	public class SqlConnection
	{
		private NpgsqlConnection mConnection;

		public SqlConnection(string ConnectionString)
		{
			mConnection = new NpgsqlConnection(new SqlConnectionStringBuilder(ConnectionString).ToNpgsql());
		}

		public void Open()
		{
			mConnection.Open();
		}

		public void Close()
		{
			mConnection.Close();
		}

		public SqlCommand CreateCommand()
		{
			return new SqlCommand(mConnection);
		}
	}
}
