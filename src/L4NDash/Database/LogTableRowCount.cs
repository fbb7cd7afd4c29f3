/*
 * Holds the log table statistics that L4Ndb.GetLogTableRowCount fills in: row counts for five
 * levels, the data and index sizes, and the oldest row's timestamp. The two totals are computed
 * from the stored fields on each read, so they always match the current values and have no setter.
 */
using System;
using System.Web;

namespace L4NDash.Database
{
	/// <summary>
	/// Summary description for LogTableRowCount.
	/// </summary>
	public class LogTableRowCount
	{
		/// <summary>
		/// All counters and sizes start at 0, so a level missing from the query result adds 0 to
		/// the totals. OldesRow is not set here and stays DateTime.MinValue until it is assigned.
		/// </summary>
		public LogTableRowCount()
			{
			//Init the data values
			mFatalRowCount = mErrorRowCount = mWarnRowCount
				= mInfoRowCount = mDebugRowCount = 0;
			mDataSize = mIndexSize = 0;
			}
		
		private long mFatalRowCount;
		private long mErrorRowCount;
		private long mWarnRowCount;
		private long mInfoRowCount; 
		private long mDebugRowCount;
		private long mDataSize;
		private long mIndexSize;
		private DateTime mOldesRow;


		
	       
		public long FatalRowCount
			{
			get
				{
				return mFatalRowCount;
				}
				
			set{
			   mFatalRowCount = value;
			   }//End Set
			}

		public long ErrorRowCount
			{
			get
				{
				return mErrorRowCount;
				}
				
			set{
			   mErrorRowCount = value;
			   }//End Set
			}
			
		public long WarnRowCount
			{
			get
				{
				return mWarnRowCount;
				}
				
			set{
			   mWarnRowCount = value;
			   }//End Set
			}
			
		public long InfoRowCount
			{
			get
				{
				return mInfoRowCount;
				}
				
			set{
			   mInfoRowCount = value;
			   }//End Set
			}
			
		public long DebugRowCount
			{
			get
				{
				return mDebugRowCount;
				}
				
			set{
			   mDebugRowCount = value;
			   }//End Set
			}

		public long TotalRowCount
			{
			get
				{
				// Only the five named levels are summed. Example: 3 FATAL, 10 ERROR, 0 WARN, 40
				// INFO and 7 DEBUG give 60.
				return mFatalRowCount + mErrorRowCount + mWarnRowCount + mInfoRowCount 
					+ mDebugRowCount;
				}
			}

		public long DataSize
			{
			get
				{
				return mDataSize;
				}
				
			set{
			   mDataSize = value;
			   }//End Set
			}

		public long IndexSize
			{
			get
				{
				return mIndexSize;
				}
				
			set{
			   mIndexSize = value;
			   }//End Set
			}

		public long TotalSize
			{
			get
				{
				// Adds the two parsed size values as they are, in whatever unit the size strings
				// used; no conversion is done.
				return mDataSize + mIndexSize;
				}
			}
		
		public System.DateTime OldesRow
			{
			get
				{
				return mOldesRow;
				}
				
			set{
			   mOldesRow = value;
			   }//End Set
			}
		
		
	} //End class

} //End namespace
