/*
 * Holds per-user session state: the filter, cached log items, data source, stylesheet, and help
 * and demo flags. The constructor makes sure ApplicationData exists, creating and storing one if
 * needed. It takes defaults from the first configured data source and from app settings, then lets
 * the cookie written by the Settings page override the stylesheet and data source, and refreshes
 * that cookie's expiry. Pages fetch the object with GetSession and call PutSession after changing
 * it.
 */
namespace L4NDash.State
{
	using System;
	using System.Configuration;
	using System.Web;
	using System.Web.SessionState;
	using log4net;
	using log4net.Util;

	using TelraLor;
	using L4NDash.Config;
	using L4NDash.Database;

	/// <summary>
	/// Marked serializable so a session store that serializes objects can hold it; its fields must
	/// then be serializable as well.
	/// </summary>
	[Serializable]
	public class SessionData : TelraLor.FNSessionData
	{
		private static readonly ILog log = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
		private Filter					mFilter;
		/// <summary>
		/// Caches the latest query result; null means NewEvents must query the database again.
		/// </summary>
		private LogItemCollection		mLogItemCollection;

		private string mConnectionString;
		private string mL4NTableName;
		private string mStyleSheet;
		private int mHelpModus;
		private int mDemoModus;

		private DateTime mRequestStart;

		public DateTime RequestStart
		{
			set{ mRequestStart = value;	}
			get{ return mRequestStart;	}
		}
		public Filter Filter
		{
			set{ mFilter = value;	}
			get{ return mFilter;	}
		}

		public LogItemCollection LogItemCollection
		{
			set{ mLogItemCollection = value;		}
			get{ return mLogItemCollection;	}
		}

		public string ConnectionString
		{
			set{ mConnectionString = value;	}
			get{ return mConnectionString;	}
		}
		public string L4NTableName
		{
			set{ mL4NTableName = value;	}
			get{ return mL4NTableName;	}
		}
		public string StyleSheet
		{
			set{ mStyleSheet = value;	}
			get{ return mStyleSheet;	}
		}
		public int HelpModus
		{
			set{ mHelpModus = value;	}
			get{ return mHelpModus;	}
		}
		public int DemoModus
		{
			set{ mDemoModus = value;	}
			get{ return mDemoModus;	}
		}

		public static SessionData GetSession()
		{
			return (SessionData) FNSessionData.GetSession();
		}
		public SessionData()
		{
		    // Application state is created here when no page has created it yet.
		    ApplicationData aData = ApplicationData.GetApplication();

			if ( aData == null )
			{
			    aData = new ApplicationData();
				aData.PutApplication();
			}

			mFilter = null;
			mLogItemCollection = null;
			mHelpModus = 0;
			
			// Stores the client IP as the log4net thread context property "ip", so later log
			// entries on this thread can include it.
			ThreadContext.Properties["ip"] = FNUtil.GetRequestIp();
			log.Debug("Session object created for connection from: " + FNUtil.GetRequestIp());

			// Throws when no data source is configured, because index 0 is used as the default
			// below.
			if (aData.L4NDashConf.DataSourceCol.Count < 1)
			{
				throw new System.ApplicationException("Missing datasource defenition in web.config");
			}
			mConnectionString = aData.L4NDashConf.DataSourceCol[0].ConnectionString;
			mL4NTableName = aData.L4NDashConf.DataSourceCol[0].L4NTableName;
			mStyleSheet = "OceanVerdana.css";

			// Int32.Parse throws when the setting is missing or not numeric.
			mHelpModus = Int32.Parse(ConfigurationSettings.AppSettings[AppConst.ConfigHelpModus]);

			mDemoModus = Int32.Parse(ConfigurationSettings.AppSettings[AppConst.ConfigDemoModus]);

			HttpContext tmpContext = HttpContext.Current;
			HttpCookie tmpCooki = tmpContext.Request.Cookies.Get(AppConst.CookiName);
			if (tmpCooki != null)
			{
				log.Debug("Client side cookie: " + tmpCooki.Value);
				string tmpSS = tmpCooki.Values[AppConst.CookiValueStyleSheet];
				if ( tmpSS != null)
				{
					mStyleSheet = tmpSS;
				}
				string tmpDS = tmpCooki.Values[AppConst.CookiValueDatasource];
				if ( tmpDS != null)
				{
					// When the cookie names a data source that is no longer configured, the
					// defaults stay and a warning is logged.
					DataSourceItem tmpDataSource = aData.L4NDashConf.DataSourceCol.FindByName(tmpDS);
					if ( tmpDataSource != null)
					{
						mConnectionString = tmpDataSource.ConnectionString;
						mL4NTableName = tmpDataSource.L4NTableName;
					}
					else
					{
						log.Warn("Cooki datasource named: " + tmpDS + " is no longer avaiable - using default datasource");
					}
				}
				// Adding the cookie back to the response with a new expiry extends it for a year
				// each time a session is created.
				tmpCooki.Expires = System.DateTime.Now.AddYears(1);
				tmpContext.Response.Cookies.Add(tmpCooki);
			}
		}
	}
}
