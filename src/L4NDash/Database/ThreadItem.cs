/*
 * Holds one thread name with the time it was last used, as read by L4Ndb.GetThreadItems, and
 * formats that time for display through TelraLor.FNUtil.DateTime2UserFormat. It has the same
 * fields and properties as LoggerItem.
 */
using System;

namespace L4NDash.Database
{
    
	/// <summary>
	/// Summary description for ThreadItem.
	/// </summary>
	public class ThreadItem
	{
		private string           mName;
        private DateTime         mLastUsed;
		
		public ThreadItem()
		{
 		}

        public string Name
            {
            get
                {
                return mName;
                }
                
            set{
               mName = value;
               }//End Set
            }

        public DateTime LastUsed
            {
            get
                {
                return mLastUsed;
                }
                
            set{
               mLastUsed = value;
               }//End Set
            }

        public string LastUsedUsrFmt
            {
            get
                {
                return TelraLor.FNUtil.DateTime2UserFormat(mLastUsed);
                }

            }//End LastUsedUsrFmt
          
        }//End class
    
}
