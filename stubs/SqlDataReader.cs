// Stand-in for System.Data.SqlClient.SqlDataReader (SQL Server can't be had here):
// the result sets of a batch, as PostgreSQL returned them.
using System.Collections.Generic;

namespace System.Data.SqlClient
{
	public class SqlDataReader
	{
		private List<List<object[]>> mResults;
		private int mResult = 0;
		private int mRow = -1;

		internal SqlDataReader(List<List<object[]>> Results)
		{
			mResults = Results;
		}

		public bool HasRows
		{
			get { return mResult < mResults.Count && mResults[mResult].Count > 0; }
		}

		public bool Read()
		{
			return mResult < mResults.Count && ++mRow < mResults[mResult].Count;
		}

		public bool NextResult()
		{
			mRow = -1;
			return ++mResult < mResults.Count;
		}

		public bool IsDBNull(int i)
		{
			return Value(i) is DBNull;
		}

		// SQL Server's count(*) is an int; PostgreSQL's is a bigint
		public int GetInt32(int i)
		{
			return Convert.ToInt32(Value(i));
		}

		public string GetString(int i)
		{
			return (string)Value(i);
		}

		public DateTime GetDateTime(int i)
		{
			return (DateTime)Value(i);
		}

		private object Value(int i)
		{
			return mResults[mResult][mRow][i];
		}
	}
}
