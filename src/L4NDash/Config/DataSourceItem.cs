/*
 * Holds one configured log data source: its name, its database connection string and the table
 * that holds log rows. All three start as empty strings rather than null.
 */
namespace L4NDash.Config
{
	public class DataSourceItem
	{
		private string mName;
		private string mConnectionString;
		private string mL4NTableName;

		public DataSourceItem()
		{
			mName = mConnectionString = mL4NTableName = "";
		}

		public string Name { get{ return mName;} set{mName = value;} } 
		public string ConnectionString { get{ return mConnectionString;} set{mConnectionString = value;} } 
		public string L4NTableName { get{ return mL4NTableName;} set{mL4NTableName = value;} } 
	}
}
