/*
 * Keeps one shared instance in ASP.NET application state under the key "TELRALORApplication".
 * PutApplication stores the current object there, and GetApplication fetches it back for any
 * request. Both methods read HttpContext.Current, so they need a current HTTP context.
 * GetApplication returns null until PutApplication has run.
 */
using System;
using System.Web;

namespace TelraLor
{
    /// <summary>
    /// Summary description for FNApplicationData.
    /// </summary>
    [Serializable]
    public class FNApplicationData
    {
    
        public FNApplicationData()
            {
            }//End Construkctor

        public static FNApplicationData GetApplication()
            {
            HttpContext context = HttpContext.Current;
            
            FNApplicationData mApplication
                            = (FNApplicationData)context.Application["TELRALORApplication"];
            
            return mApplication;
            }//End GetApplication
        

        public void PutApplication()
            {
            HttpContext context = HttpContext.Current;

            context.Application["TELRALORApplication"] = this;
            }//End PutApplication
    }
}
