/*
 * Describes one summary period: a name, a comment, and a window of TimeDiffValue units of
 * TimeDiffType counted backwards from a start chosen by PeriodStartType. The constructor sets only
 * the strings and the count, so the enums keep their first members, Hour and Now, until they are
 * assigned.
 */
namespace L4NDash.Config
{
	public class SummaryTablePeriodItem
	{
		public enum PeriodStartTypeValues {Now, PreviousPeriodStart, PreviousPeriodEnd};
		public enum TimeDiffTypeValues {Hour, Day, Month, Year};

		private string mName;
		private string mComment;
		private int mTimeDiffValue;
		private TimeDiffTypeValues mTimeDiffType;		
		private PeriodStartTypeValues mPeriodStartType;

		public SummaryTablePeriodItem()
		{
			mName       = mComment     = "";
			mTimeDiffValue             = 0;
		}

		public string Name { get{ return mName;}    set{mName  = value;} } 
		public string Comment { get{ return mComment;}    set{mComment  = value;} } 
		public int TimeDiffValue { get{ return mTimeDiffValue;} set {mTimeDiffValue = value;}}
		public TimeDiffTypeValues TimeDiffType { get{ return mTimeDiffType;} set {mTimeDiffType = value;}}		
		public PeriodStartTypeValues PeriodStartType { get{ return mPeriodStartType;}  set{mPeriodStartType = value;} } 
	}
}
