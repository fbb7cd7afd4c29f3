/*
 * Holds application-wide state: a product key loaded from LicenseFile.xml in the application
 * directory, or an evaluation key when that key is not valid, and the l4ndash configuration
 * section. The constructor throws when the section cannot be read or comes back null.
 * GetApplication casts the object held by the base class.
 */
namespace L4NDash.State
{
	using System;
	using System.Configuration;
	using System.Web;
	using System.Web.SessionState;
	using TelraLor;
	using L4NDash.Config;

	public class ApplicationData : TelraLor.FNApplicationData
	{
		public FNProductKey				ProdKey  = null;
		public L4NDashConfig			L4NDashConf = null;

		public static ApplicationData GetApplication()
		{
			return (ApplicationData) FNApplicationData.GetApplication();
		}
		public ApplicationData()
		{
			string LicenseFile = FNUtil.GetAppDirectory() + @"/LicenseFile.xml";
			ProdKey = new FNProductKey(LicenseFile);
			
			// if no valid license has been found then make an evaluation key 
			if (ProdKey.IsValidKey == false)
			{
				ProdKey.MakeEvaluationKey("Developer User", "L4ND", "L4N Dashboard", "00");
			}

			// Keeps any exception from GetConfig so it can become the inner exception; it stays
			// null when GetConfig returns null without throwing.
			Exception cofigRetException = null;
			try
			{
				L4NDashConf = (L4NDashConfig) ConfigurationSettings.GetConfig("l4ndash");
			}
			catch (Exception x)
			{
				L4NDashConf = null;
				cofigRetException = x;
			}
			if (L4NDashConf == null)
			{
				throw new Exception("Error reading config",cofigRetException);
			}
		}
	}
}
