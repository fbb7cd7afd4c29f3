/*
 * Holds one period of the summary built by L4Ndb.GetSummary: the period's number, name, comment
 * and date range, and how many rows of each level fall inside it. The date range is also offered
 * as display strings through TelraLor.FNUtil.DateTime2UserFormat.
 */
using System;

namespace L4NDash.Database

    {
	/// <summary>
	/// Summary description for Summary.
	/// </summary>
	public class SummaryItem
        {
		private int		    	mPeriod;
		private string	     	mPeriodName;
		private string	     	mPeriodComment;
		private DateTime	    mStartDate;
		private DateTime	    mEndDate;
		/// <summary>
		/// The five level counters are int, unlike the long counters of LogTableRowCount. Each is
		/// filled from ordinal 4 of one level row, read with GetInt32.
		/// </summary>
		private int		     	mNoOfFatal;
		private int		     	mNoOfError;
		private int		     	mNoOfWarn;
		private int		     	mNoOfInfo;
		private int		     	mNoOfDebug;

		
		public int Period
			{
			get
				{
				return mPeriod;
				}
				
			set{
			   mPeriod = value;
			   }//End Set
			}
			
		public string PeriodName
			{
			get
				{
				return mPeriodName;
				}
				
			set{
			   mPeriodName = value;
			   }//End Set
			}
		
		public string PeriodComment
			{
			get
				{
				return mPeriodComment;
				}
				
			set{
			   mPeriodComment = value;
			   }//End Set
			}
				
		public DateTime StartDate
			{
			get
				{
				return mStartDate;
				}
				
			set{
			   mStartDate = value;
			   }//End Set
			}
				
		public DateTime EndDate
			{
			get
				{
				return mEndDate;
				}
				
			set{
			   mEndDate = value;
			   }//End Set
			}

		public int NoOfFatal
			{
			get
				{
				return mNoOfFatal;
				}
				
			set{
			   mNoOfFatal = value;
			   }//End Set
			}
			
		public int NoOfError
			{
			get
				{
				return mNoOfError;
				}
				
			set{
			   mNoOfError = value;
			   }//End Set
			}
		
		public int NoOfWarn
			{
			get
				{
				return mNoOfWarn;
				}
				
			set{
			   mNoOfWarn = value;
			   }//End Set
			}
			
		public int NoOfInfo
			{
			get
				{
				return mNoOfInfo;
				}
				
			set{
			   mNoOfInfo = value;
			   }//End Set
			}
			
		public int NoOfDebug
			{
			get
				{
				return mNoOfDebug;
				}
				
			set{
			   mNoOfDebug = value;
			   }//End Set
			}
		
		
		public string StartDateUserFmt
			{
			get
				{
				return TelraLor.FNUtil.DateTime2UserFormat(mStartDate);
				}

			}//End StartDateUserFmt

		public string EndDateUserFmt
			{
			get
				{
				return TelraLor.FNUtil.DateTime2UserFormat(mEndDate);
				}

			}//End EndDateUserFmt
      
      	}//End class
	  }//End namespace
