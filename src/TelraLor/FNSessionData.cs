using System;
using System.Web;

namespace TelraLor
{
	/// <summary>
	/// This class is used for storing relevent data during the session.
	/// When the session starts a Session instance is created, and pu in the Session object.
	/// </summary>
	[Serializable()]
    public class FNSessionData
	{
        private string mUserId;
        public string UserId
        {
            get { return mUserId; }
        }

        private string mAuthenticationType;

        /// <summary>
        /// Without an HTTP context, or with an empty identity name, the user id is "Guest".
        /// </summary>
        public FNSessionData()
        {
            HttpContext c = HttpContext.Current;
            mUserId = "";
            if (c != null)
            {
                mUserId = c.User.Identity.Name;
                mAuthenticationType = c.User.Identity.AuthenticationType;
            }
            if (mUserId.Length == 0) mUserId = "Guest";
        }


        /// <summary>
        /// This static funciton must allways be used to load the session.
        /// 
        /// The function return the SessionData instance stored in the session, or null if none is stored.
        /// </summary>
        public static FNSessionData GetSession() 
		{
            HttpContext c = HttpContext.Current;
            // Returns null if nothing was stored under this key yet; callers must create an
            // instance and call PutSession.
            FNSessionData s = (FNSessionData)c.Session["FNFRMWsession"];
			return s;
		}

        /// <summary>
        /// This method saves the current state of a Session object.
        /// </summary>
        public void PutSession()
        {
            HttpContext c = HttpContext.Current;
            // GetSession reads from this same key.
            c.Session["FNFRMWsession"] = this;
        }
	}
}
