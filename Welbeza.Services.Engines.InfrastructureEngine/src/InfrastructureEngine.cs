using System;
using System.Xml.XPath;
using System.Web;

namespace Welbeza.Services.Engines.InfrastructureEngine
{
    /// <summary>
    /// Summary description for InfrastructureEngine
    /// </summary>
    public class InfrastructureEngine : ALBaseEngine
    {
       public ALEngineError ALEngineErrorObj;
        /// <summary>
        /// Sets the base session fields to zero and null. The four-argument constructor does not
        /// create ALEngineErrorObj, so it stays null there.
        /// </summary>
        public InfrastructureEngine()
        {
            base.UserID = 0;
            base.Language = null;
            base.TenantName = null;
            base.SessionID = 0;
            ALEngineErrorObj = new ALEngineError();
        }

        /// <summary>
        /// Class con structor
        /// </summary>
        /// <param name="Language">Language in which the session was registered</param>
        /// <param name="SessionID">session ID of the session that we are continuing</param>
        /// <param name="TenantName">Name of tenant i.e.Vendor</param>
        /// <param name="UserID">UserName with which we are registering</param>
        /// <returns>void</returns>
        public InfrastructureEngine(ulong SessionID, ulong UserID, string Language, string TenantName)
            : base(SessionID, UserID, Language, TenantName)
        {
        }


        /// <summary>
        /// To receive ALEngineError XML and returns errors in readable format
        /// </summary>
        /// <param name="ErrorXml">ALEngineError XML</param>
        /// <returns>xml</returns>
        public string GetErrorMessage(string ErrorXml)
        {
            // Returns the first ERROR/MESSAGE text. If there is none, the input is returned
            // unchanged; if the XML cannot be parsed, the parser's exception message is returned.
            XPathDocument objdoc = null;
            XPathNavigator objXPathNav = null;
            try
            {
                objdoc = new XPathDocument(new System.IO.StringReader(ErrorXml));
                objXPathNav = objdoc.CreateNavigator();
                if (objXPathNav.SelectSingleNode("//ERROR/MESSAGE") != null)
                    return objXPathNav.SelectSingleNode("//ERROR/MESSAGE").Value;
            }
            catch (Exception er)
            {
                return er.Message;
            }
            return ErrorXml;
        }

        /// <summary>
        /// Check for Admin
        /// </summary>
        /// <param name="UserID">User ID</param>
        public static bool IsUserAdmin(string UserID)
        {
            // Only the exact text "102" counts as admin; a null UserID throws.
            if (UserID.Equals("102"))
                return true;
            else
                return false;
        }
    }
}
