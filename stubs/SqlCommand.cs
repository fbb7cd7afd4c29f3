// Stand-in for System.Data.SqlClient.SqlCommand (SQL Server can't be had here): runs a T-SQL batch of
// the forms DbStatements writes on PostgreSQL, statement by statement, with SQL Server's meaning:
// batches without semicolons, #temp tables, Declare @v / Select @v = .., Select Top N and sp_spaceused.
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Npgsql;
using NpgsqlTypes;

namespace System.Data.SqlClient
{
	public class SqlCommand
	{
		private const RegexOptions Opt = RegexOptions.IgnoreCase | RegexOptions.Singleline;
		private static readonly Regex Literal = new Regex("'(?:[^']|'')*'");
		private static readonly Regex Word = new Regex(@"[@#]?\w+");

		private NpgsqlConnection mConnection;
		private Dictionary<string, NpgsqlParameter> mVariables = new Dictionary<string, NpgsqlParameter>(StringComparer.OrdinalIgnoreCase);
		private List<string> mLiterals = new List<string>();

		public string CommandText;
		public int CommandTimeout = 30;

		/// <summary>
		/// SqlClient's constructors are public and can take a command text. This one is internal
		/// and takes an NpgsqlConnection. The stub also has no Parameters collection.
		/// </summary>
		internal SqlCommand(NpgsqlConnection Connection)
		{
			mConnection = Connection;
		}

		/// <summary>
		/// SqlClient's reader streams rows from the server, but this stub reads every result set of
		/// the batch into memory before it returns.
		/// </summary>
		public SqlDataReader ExecuteReader()
		{
			List<List<object[]>> results = new List<List<object[]>>();
			Execute(results);
			return new SqlDataReader(results);
		}

		/// <summary>
		/// When no statement inserts, updates or deletes, SqlClient returns -1; this stub returns
		/// 0, because it adds up only positive counts.
		/// </summary>
		public int ExecuteNonQuery()
		{
			return Execute(new List<List<object[]>>());
		}

		// Runs each statement of the batch; the selects that return rows add a result set, the others count affected rows
		private int Execute(List<List<object[]>> Results)
		{
			int affected = 0;
			mVariables.Clear();
			mLiterals.Clear();
			string batch = Literal.Replace(CommandText, delegate(Match m) { mLiterals.Add(m.Value); return "\u0001" + (mLiterals.Count - 1) + "\u0002"; });

			foreach (string statement in SplitBatch(batch))
			{
				Match m = Regex.Match(statement, @"^declare\s+@(\w+)\s+(\w+)", Opt);
				if (m.Success)
				{
					mVariables[m.Groups[1].Value] = new NpgsqlParameter(m.Groups[1].Value, DbType(m.Groups[2].Value)) { Value = DBNull.Value };
					continue;
				}
				m = Regex.Match(statement, @"^select\s+@(\w+)\s*=(.*)$", Opt);
				if (m.Success)
				{
					mVariables[m.Groups[1].Value].Value = Command(Translate("SELECT " + m.Groups[2].Value)).ExecuteScalar();
					continue;
				}
				string sql = Translate(statement);
				if (Regex.IsMatch(sql, @"^select\b", Opt) && !Regex.IsMatch(sql, @"\binto\s+temp\b", Opt))
				{
					List<object[]> rows = new List<object[]>();
					using (NpgsqlDataReader reader = Command(sql).ExecuteReader())
					{
						while (reader.Read())
						{
							object[] row = new object[reader.FieldCount];
							reader.GetValues(row);
							rows.Add(row);
						}
					}
					Results.Add(rows);
				}
				else
				{
					int n = Command(sql).ExecuteNonQuery();
					if (n > 0) affected += n;
				}
			}
			return affected;
		}

		// A T-SQL batch has no semicolons: a statement begins at a keyword outside parentheses,
		// but for the Select that fills an "Insert #X"
		private static List<string> SplitBatch(string Batch)
		{
			List<string> statements = new List<string>();
			int depth = 0, start = 0;
			string prev = "", prev2 = "";
			for (int i = 0; i < Batch.Length; i++)
			{
				char c = Batch[i];
				if (c == '(') depth++;
				else if (c == ')') depth--;
				else if (char.IsLetter(c) || c == '@' || c == '#')
				{
					string w = Word.Match(Batch, i).Value.ToLower();
					if (depth == 0 && i > start && !char.IsLetterOrDigit(Batch[i - 1])
						&& Regex.IsMatch(w, "^(declare|create|insert|delete|update|execute|exec|select)$")
						&& !(w == "select" && prev2 == "insert"))
					{
						statements.Add(Batch.Substring(start, i - start).Trim());
						start = i;
					}
					prev2 = prev;
					prev = w;
					i += w.Length - 1;
				}
			}
			statements.Add(Batch.Substring(start).Trim());
			statements.RemoveAll(delegate(string s) { return s.Length == 0; });
			return statements;
		}

		// T-SQL forms written the PostgreSQL way
		private static string Translate(string Sql)
		{
			Match m = Regex.Match(Sql, @"^exec(?:ute)?\s+sp_spaceused\s+([\w.]+)", Opt);
			if (m.Success)
			{
				string t = "'" + m.Groups[1].Value + "'";
				return string.Format(@"SELECT {0}::text AS name, (SELECT count(*) FROM {1})::text AS rows,
	pg_total_relation_size({0}) / 1024 || ' KB' AS reserved, pg_relation_size({0}) / 1024 || ' KB' AS data,
	pg_indexes_size({0}) / 1024 || ' KB' AS index_size,
	(pg_total_relation_size({0}) - pg_relation_size({0}) - pg_indexes_size({0})) / 1024 || ' KB' AS unused", t, m.Groups[1].Value);
			}
			Sql = Regex.Replace(Sql, @"^select\s+top\s+(\d+)\s+(.*)$", "SELECT $2 LIMIT $1", Opt);
			Sql = Regex.Replace(Sql, @"^insert\s+(?!into\b)", "INSERT INTO ", Opt);
			Sql = Regex.Replace(Sql, @"(?<!\binsert\s+)\binto\s+#", "INTO TEMP #", Opt);
			Sql = Regex.Replace(Sql, @"^create\s+table\s+#", "CREATE TEMP TABLE #", Opt);
			Sql = Regex.Replace(Sql, @"#(\w+)", "tmp_$1");
			Sql = Regex.Replace(Sql, @"\bdatetime\b", "timestamp", Opt);
			Sql = Regex.Replace(Sql, @"\bgetdate\(\)", "LOCALTIMESTAMP", Opt);
			return Regex.Replace(Sql, @"\bdateadd\(\s*(\w+)\s*,([^,]+),([^()]+)\)", "(($3) + ($2) * interval '1 $1')", Opt);
		}

		// The translated statement with its literals back, and the variables it reads
		private NpgsqlCommand Command(string Sql)
		{
			Sql = Regex.Replace(Sql, "\u0001(\\d+)\u0002", delegate(Match m) { return mLiterals[int.Parse(m.Groups[1].Value)]; });
			NpgsqlCommand cmd = new NpgsqlCommand(Sql, mConnection);
			cmd.CommandTimeout = CommandTimeout;
			foreach (KeyValuePair<string, NpgsqlParameter> v in mVariables)
				if (Regex.IsMatch(Sql, "@" + v.Key + @"\b", RegexOptions.IgnoreCase))
					cmd.Parameters.Add(new NpgsqlParameter(v.Key, v.Value.NpgsqlDbType) { Value = v.Value.Value });
			return cmd;
		}

		private static NpgsqlDbType DbType(string SqlServerType)
		{
			switch (SqlServerType.ToLower())
			{
				case "datetime": return NpgsqlDbType.Timestamp;
				case "int": return NpgsqlDbType.Integer;
				default: return NpgsqlDbType.Text;
			}
		}
	}
}
