// Stand-in for System.Data.SqlClient.SqlConnectionStringBuilder (SQL Server can't be had here):
// reads a SQL Server style connection string and gives the Npgsql one for the same database.
using System;
using System.Collections.Generic;

namespace System.Data.SqlClient
{
	public class SqlConnectionStringBuilder
	{
		private Dictionary<string, string> mValues = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);

		public SqlConnectionStringBuilder(string ConnectionString)
		{
			foreach (string part in ConnectionString.Split(';'))
			{
				int eq = part.IndexOf('=');
				if (eq > 0)
					mValues[part.Substring(0, eq).Trim()] = part.Substring(eq + 1).Trim();
			}
		}

		public string DataSource
		{
			get { return Value("Data Source", "Server"); }
		}

		// Data Source "host" or "host,port"; Initial Catalog, User ID and Password as they are
		internal string ToNpgsql()
		{
			string[] hostPort = DataSource.Split(',');
			return "Host=" + hostPort[0] + (hostPort.Length > 1 ? ";Port=" + hostPort[1] : "")
				+ ";Database=" + Value("Initial Catalog", "Database")
				+ ";Username=" + Value("User ID", "UID") + ";Password=" + Value("Password", "PWD")
				+ ";Pooling=false";
		}

		private string Value(string Key, string OtherKey)
		{
			string v;
			if (mValues.TryGetValue(Key, out v) || mValues.TryGetValue(OtherKey, out v))
				return v;
			return "";
		}
	}
}
