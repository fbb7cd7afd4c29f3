/*
 * Holds one log row as read by L4Ndb.FetchLogItems, with plain get/set properties for the stored
 * columns. Two read-only views serve display: a shortened message, and the date formatted by
 * TelraLor.FNUtil. The class is marked Serializable, as is LogItemCollection.
 */
using System;

namespace L4NDash.Database
    {
	/// <summary>
	/// Summary description for LogItem.
	/// </summary>
    [Serializable]
	public class LogItem
        {
        private int		    	mId;
        private DateTime        mDate;
        /// <summary>
        /// Thread, Level, Logger, Message and Exception stay null when the matching database column
        /// is NULL.
        /// </summary>
        private string          mThread;
        private string          mLevel;
        private string          mLogger;
        private string          mMessage;
        private string          mException;
		
		public LogItem()
			{
 			}


        public int Id
            {
            get
                {
                return mId;
                }
                
            set{
               mId = value;
               }//End Set
            }

        public DateTime Date
            {
            get
                {
                return mDate;
                }
                
            set{
               mDate = value;
               }//End Set
            }

        public string Thread
            {
            get
                {
                return mThread;
                }
                
            set{
               mThread = value;
               }//End Set
            }

        public string Level
            {
            get
                {
                return mLevel;
                }        
            set{
               mLevel = value;
               }//End Set
            }

        public string Logger
            {
            get
                {
                return mLogger;
                }        
            set{
               mLogger = value;
               }//End Set
            }

        public string Message
            {
            get
                {
                return mMessage;
                }
                
            set{
               mMessage = value;
               }//End Set
            }

        public string Exception
            {
            get
                {
                return mException;
                }
                
            set{
               mException = value;
               }//End Set
            }

        public string ShortMessage
            {
            get
                {
                // Messages longer than 73 characters are cut to 70 characters plus " ...", which
                // makes 74 in all. A message of 73 characters or fewer is kept whole, because
                // cutting it would not make it shorter. A 100-character message, for example,
                // becomes its first 70 characters followed by " ...". A null message is returned
                // as null.
                if(mMessage != null && mMessage.Length > 73)
                    {
                    return mMessage.Substring(0,70) + " ...";
                    }//End If
                
                return mMessage;
                }

            }//ShortMessage
 
        public string DateUserFmt
            {
            get
                {
                return TelraLor.FNUtil.DateTime2UserFormat(mDate);
                }

            }//End DateUserFmt

		}//End class
	}//End namespace
