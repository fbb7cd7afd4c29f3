/*
 * Holds the dashboard's row filter and renders it as a SQL condition with no leading Where or And.
 * Thread, logger, message and exception each have a match-type character and a text, set through
 * the Set*Filter methods, and the five level flags have plain setters. GetSqlFilterWithoutLevels
 * joins the non-empty text conditions built by AddSqlFilterElement, and GetSqlFilter adds a Level
 * clause when at least one level is off. A new Filter has empty texts, type 'T' and all levels on,
 * which yields an empty string.
 */
using System;
using System.Text;

namespace L4NDash.Database
{
		/// <summary>
		/// Describes the string match of the filter
		/// </summary>
		[Serializable]
		public class Filter
		{
			/// <summary>
			/// Type characters: 'S' means starts with, 'C' contains, 'E' ends with and 'T' exact
			/// match. An empty filter string means the column is not filtered.
			/// </summary>
			private char mThreadType;
			private string mThreadFilter;
			private char mLoggerType;
			private string mLoggerFilter;
			private char mMessageType;
			private string mMessageFilter;
			private char mExceptionType;
			private string mExceptionFilter;
			private bool mIncludeLevelFatal;
			private bool mIncludeLevelError;
			private bool mIncludeLevelWarn;
			private bool mIncludeLevelInfo;
			private bool mIncludeLevelDebug;


		public Filter()
		{
			mThreadType = mLoggerType = mMessageType = mExceptionType = 'T';
			mThreadFilter = mLoggerFilter = mMessageFilter = mExceptionFilter = "";
			mIncludeLevelFatal = mIncludeLevelError = mIncludeLevelWarn = mIncludeLevelInfo = mIncludeLevelDebug = true;
		}

		public char ThreadType { 
			get {return mThreadType;}
		}
		public string ThreadFilter { 
			get { return mThreadFilter;}
		}
		
		public char LoggerType { 
			get {return mLoggerType;}
		}
		public string LoggerFilter { 
			get { return mLoggerFilter;}
		}
		
		public char MessageType { 
			get {return mMessageType;}
		}
		public string MessageFilter { 
			get { return mMessageFilter;}
		}


		public char ExceptionType { 
			get {return mExceptionType;}
		}
		public string ExceptionFilter { 
			get { return mExceptionFilter;}
		}

		
		public bool IncludeLevelFatal {
			get {return mIncludeLevelFatal;}
			set {mIncludeLevelFatal = value;}
		}
		public bool IncludeLevelError {
			get {return mIncludeLevelError;}
			set {mIncludeLevelError = value;}
		}
		public bool IncludeLevelWarn {
			get {return mIncludeLevelWarn;}
			set {mIncludeLevelWarn = value;}
		}
		public bool IncludeLevelInfo {
			get {return mIncludeLevelInfo;}
			set {mIncludeLevelInfo = value;}
		}
		public bool IncludeLevelDebug {
			get {return mIncludeLevelDebug;}
			set {mIncludeLevelDebug = value;}
		}


		/// <summary>
		/// Only types accepted by ValidateParameter are stored. With any other character the text
		/// is cleared, which removes this column's condition, and the previous type is kept.
		/// </summary>
		public void SetThreadFilter(char ThreadType, string ThreadFilter)
		{
			if (ValidateParameter(ThreadType, ThreadFilter))
			{
				mThreadType = ThreadType;
				mThreadFilter = ThreadFilter;
			}
			else
				mThreadFilter = "";
		}
		public void SetLoggerFilter(char LoggerType, string LoggerFilter)
		{
			if (ValidateParameter(LoggerType, LoggerFilter))
			{
				mLoggerType = LoggerType;
				mLoggerFilter = LoggerFilter;
			}
			else
				mLoggerFilter = "";
		}
		public void SetMessageFilter(char MessageType, string MessageFilter)
		{
			if (ValidateParameter(MessageType, MessageFilter))
			{
				mMessageType = MessageType;
				mMessageFilter = MessageFilter;
			}
			else
				mMessageFilter = "";
		}
		public void SetExceptionFilter(char ExceptionType, string ExceptionFilter)
		{
			if (ValidateParameter(ExceptionType, ExceptionFilter))
			{
				mExceptionType = ExceptionType;
				mExceptionFilter = ExceptionFilter;
			}
			else
				mExceptionFilter = "";
		}


		/// <summary>
		/// AddSqlFilterElement prefixes And to each element when the text built so far is
		/// non-empty. Example: logger 'S' App plus message 'C' fail gives Logger Like on App% And
		/// Message Like on %fail%.
		/// </summary>
		public string GetSqlFilterWithoutLevels()
		{
			string Filter = "";
			
			if (mThreadFilter.Length > 0)
				Filter += AddSqlFilterElement(Filter, "Thread", mThreadType, mThreadFilter);
			if (mLoggerFilter.Length > 0)
				Filter += AddSqlFilterElement(Filter, "Logger", mLoggerType, mLoggerFilter);
			if (mMessageFilter.Length > 0)
				Filter += AddSqlFilterElement(Filter, "Message", mMessageType, mMessageFilter);
			if (mExceptionFilter.Length > 0)
				Filter += AddSqlFilterElement(Filter, "Exception", mExceptionType, mExceptionFilter);

			return Filter;
		}

		public string GetSqlFilter()
		{
			//if all levels is included, we dont need to include it
			if (  mIncludeLevelFatal && mIncludeLevelError && mIncludeLevelWarn
				  && mIncludeLevelInfo && mIncludeLevelDebug )
			{
				return GetSqlFilterWithoutLevels();
			}

			//let's make the levels part of the filter
			StringBuilder Filter = new StringBuilder();
			Filter.Append(GetSqlFilterWithoutLevels());


			string[] IncLvl = {"FATAL", "ERROR", "WARN", "INFO", "DEBUG"};
			int NoOfLvl = IncLvl.Length;
			// Excluded levels are blanked and counted off. If every level is off, this throws
			// instead of producing a condition.
			if (!mIncludeLevelFatal) 
			{
				IncLvl[0] = "";
				NoOfLvl--;
			}
			if (!mIncludeLevelError)
			{
				IncLvl[1] = "";
				NoOfLvl--;
			}
			if (!mIncludeLevelWarn)
			{
				IncLvl[2] = "";
				NoOfLvl--;
			}
			if (!mIncludeLevelInfo)
			{
				IncLvl[3] = "";
				NoOfLvl--;
			}
			if (!mIncludeLevelDebug)
			{
				IncLvl[4] = "";
				NoOfLvl--;
			}
			if (NoOfLvl == 0)
				throw(new Exception("Filter defined without incuding any levels."));

			if (Filter.Length > 0)
				Filter.Append(" And ");

			//If only one level is appened we dont need to use SQL IN ( )
			if (NoOfLvl == 1)
			{
				int LvlNo = -1;
				for (int No=0; No < IncLvl.Length; No++)
				{
					// Blanked entries have length 0 and every level name is longer than one
					// character, so this test finds the kept levels.
					if (IncLvl[No].Length > 1)
					{
						LvlNo = No;
						break;
					}
				}
				Filter.AppendFormat(" Level='{0}' ", IncLvl[LvlNo]);
			}
			else
			{
				// Example: with Fatal and Error off, this gives Level In ('WARN','INFO','DEBUG'),
				// placed after And when text conditions exist.
				Filter.Append(" Level In (");
				bool First = true;
				for (int No=0; No < IncLvl.Length; No++)
				{
					if (IncLvl[No].Length > 1)
					{
						if (!First)
							Filter.Append(",");
						Filter.AppendFormat("'{0}'", IncLvl[No]);
						First = false;
					}
				}
				Filter.Append(") ");
			}

			return Filter.ToString();
		}



		private string AddSqlFilterElement(string PrevFilter, string Column, char FilterType, string FilterValue)
		{
			string WildCard = "%";
			string LikeOp = " Like ";

			string RetVal = "";
			if (PrevFilter.Length > 0)
				RetVal = " And ";
			RetVal = RetVal + " " + Column + " ";

			// S, C and E build a Like pattern by placing % after, around or before the value, and
			// T compares with =. Each pattern or value is passed through FNUtil.SafeSqlParameter
			// before it is added.
			switch (FilterType)
			{
				case 'S':
					RetVal = RetVal + LikeOp + TelraLor.FNUtil.SafeSqlParameter(FilterValue + WildCard);
					break;
				case 'C':
					RetVal = RetVal + LikeOp + TelraLor.FNUtil.SafeSqlParameter(WildCard + FilterValue + WildCard);
					break;
				case 'E':
					RetVal = RetVal + LikeOp + TelraLor.FNUtil.SafeSqlParameter(WildCard + FilterValue);
					break;
				case 'T':
					RetVal = RetVal + "=" + TelraLor.FNUtil.SafeSqlParameter(FilterValue);
					break;
				default:
					break;
			}
			return RetVal + " ";
		}


		/// <summary>
		/// Valides the values for Type and FilterValue
		/// </summary>
		private bool ValidateParameter(char Type, string Filter)
		{
			// Only the type character is checked. The Filter text is accepted as it is, including
			// an empty one.
			switch (Type)
			{
				case 'S':
					break;
				case 'C':
					break;
				case 'E':
					break;
				case 'T':
                    break;
				default:
                    return false;
			}
			return true;
		}


	}
}
