/*
 * Wraps calls to the ALICMService web service for channel types, e-mail servers and the scheduler
 * clock, and turns each into a string result for the caller. The constructor looks up the tenant's
 * Cognito service URL and fails at once if none is configured. It then primes the proxy with a
 * request header built by a Helper for the same session, user, tenant and language. Each public
 * method follows one pattern: log a profile start, build an INPUTXML request where the call takes
 * one, call the proxy, and pass a non-null reply to Helper.PrepareErrorXML. Any exception is
 * turned into error XML, and the end is logged in a finally block.
 */
#region Using Directives

using System;
using System.Security;
using Welbeza.Solutions.Facade.CommonFacade;
using Welbeza.Solutions.Facade.CampaignManagerFacade.Common;
using Welbeza.WebServices.ALICMService;

#endregion

namespace Welbeza.Solutions.Facade.CampaignManagerFacade.CognitoDataAccess
{
    /// <summary>
    ///  This class is being used to consume web methods for Manager object of Campaign Manager
    /// </summary>
    /// <Name>Manager</Name>
    internal class Manager : BaseFacade
    {
        #region Private Variables & Properties

        /// <summary>
        /// installation directory
        /// </summary>
        private string InstallationDir;
        /// <summary>
        /// Resolved per tenant in the constructor. The proxy is created only when this value is
        /// non-empty.
        /// </summary>
        private string WebServiceUrl;

        /// <summary>
        /// Built from the same four constructor arguments as the base class, and used only to
        /// produce the request header.
        /// </summary>
        private Helper HelperObj;

        /// <summary>
        /// Proxy shared by every public method. It is assigned only on the success branch of the
        /// constructor, so a Manager that finishes construction always has one.
        /// </summary>
        ALICMService ALICMWebService;

        #endregion

        #region Public Methods & Constructors
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="SessionID"></param>
        /// <param name="UserID"></param>
        /// <param name="TenantName"></param>
        /// <param name="CurrentLanguage"></param>
        public Manager(string SessionID, string UserID, string TenantName, string CurrentLanguage)
            : base(SessionID, UserID, TenantName, CurrentLanguage)
        {
            InstallationDir = ALSolutionCommon.GetInstallationDir();
            HelperObj = new Helper(SessionID, UserID, TenantName, CurrentLanguage);

            WebServiceUrl = Settings.GetCampaignManagerWebserviceUrl(TenantName, Settings.ServiceName.CognitoWebService);
            // Null and empty both count as missing. Throwing here stops construction instead of
            // leaving ALICMWebService null for later calls.
            if (!string.IsNullOrEmpty(WebServiceUrl))
            {
                ALICMWebService = new Welbeza.WebServices.ALICMService.ALICMService();
                // The header is attached before the URL is set and before any method runs, so
                // every request through this proxy carries it.
                ALICMWebService.ALICMServiceHeaderValue = HelperObj.GetRequestHeader();
                ALICMWebService.Url = WebServiceUrl;
            }
            else
            {
                throw new Exception("WebService Url Not Found in web configuration xml");
            }        
           
        }

        /// <summary>
        /// Get Channel Type List
        /// </summary>
        /// <param name="OutputXml">This will be an Out Param</param>
        ///<returns>error xml</returns>
        public string GetChannelTypes(out string OutputXml)
        {
            // Both results start as null. If the proxy throws, the caller gets a null OutputXml
            // and exception error XML as the return value.
            string outputMsg = null; OutputXml = null;

            try
            {
                Logger.WriteProfileLog("GetChannelTypes", "Start");


                // This call takes no request XML; the channel type list comes back only through
                // OutputXml.
                outputMsg = ALICMWebService.GetChannelTypes( out OutputXml);

                // A null reply means success and is returned as null. Any other reply is treated
                // as the error message and becomes the return value.
                if (outputMsg != null)
                {
                    Helper.PrepareErrorXML(outputMsg, "GetChannelTypes");
                }
                
            }
            catch(Exception e)
            {
                // Any exception, including a SOAP or network failure, is caught and handed to
                // Helper.PrepareExceptionErrorXML with the method name. Its result becomes the
                // return value.
                outputMsg = Helper.PrepareExceptionErrorXML(e, "GetChannelTypes");
            }
            finally
            {
                // Runs on success and on failure alike, so each Start entry in the profile log is
                // paired with an End.
                Logger.WriteProfileLog("GetChannelTypes", "End");
            }
            return outputMsg;
        }

        /// <summary>
        /// Get Channel Type Folders
        /// </summary>
        /// <param name="OutputXml">This will be an Out Param</param>
        ///<returns>error xml</returns>
        public string GetChannelTypeFolders(string RootFolderID, out string OutputXml)
        {
            string strInputXml = null; string outputMsg = null; OutputXml = null;

            try
            {
                Logger.WriteProfileLog("GetChannelTypeFolders", "Start");

                // The request wraps a GETDATA call on ENTITY with a CHANNELTYPE filter on
                // PARENTFOLDERID. SecurityElement.Escape keeps the folder ID from breaking the
                // markup: an ID of "a<b&c" is sent as "a&lt;b&amp;c".
                strInputXml = "<INPUTXML>\r\n" +
	                            "\t                            <TRANSACTION>True</TRANSACTION>\r\n" +
	                            "\t                            <OPERATION>\r\n" +
		                            "\t\t                            <OBJECTNAME>ENTITY</OBJECTNAME>\r\n" +
		                            "\t\t                            <METHOD>GETDATA</METHOD>\r\n" +
		                            "\t\t                            <PARAM Name='INPUTXML'>\r\n" +
			                            "\t\t\t                            <CHANNELTYPE>\r\n" +
				                            "\t\t\t\t                            <PARENTFOLDERID>" + SecurityElement.Escape(RootFolderID) + "</PARENTFOLDERID>\r\n" +
			                            "\t\t\t                            </CHANNELTYPE>\r\n" +
		                            "\t\t                            </PARAM>\r\n" +
	                            "\t                            </OPERATION>\r\n" +
                            "                            </INPUTXML>";

                // The request is passed by ref, so the service may hand back a rewritten copy.
                // This method reads only OutputXml and the reply.
                outputMsg = ALICMWebService.GetChannelTypeFolders(ref  strInputXml, out OutputXml);

                if (outputMsg != null)
                {
                    Helper.PrepareErrorXML(outputMsg, "GetChannelTypeFolders");
                }
            }
            catch (Exception e)
            {
                outputMsg = Helper.PrepareExceptionErrorXML(e, "GetChannelTypeFolders");
            }
            finally
            {
                Logger.WriteProfileLog("GetChannelTypeFolders", "End");
            }
            return outputMsg;
        }

        /// <summary>
        /// Get Channel Type Hierarchy
        /// </summary>
        /// <param name="OutputXml">This will be an Out Param</param>
        ///<returns>error xml</returns>
        public string GetChannelTypeHierarchy(string EntityName, out string OutputXml)
        {
            string strInputXml = null; string outputMsg = null; OutputXml = null;

            try
            {
                Logger.WriteProfileLog("GetChannelTypeHierarchy", "Start");

                // Same envelope as the folder query, but the CHANNELTYPE filter carries an escaped
                // ENTITY name instead of a parent folder ID.
                strInputXml = "<INPUTXML>\r\n" +
	                            "\t                            <TRANSACTION>True</TRANSACTION>\r\n" +
	                            "\t                            <OPERATION>\r\n" +
		                            "\t\t                            <OBJECTNAME>ENTITY</OBJECTNAME>\r\n" +
		                            "\t\t                            <METHOD>GETDATA</METHOD>\r\n" +
		                            "\t\t                            <PARAM Name='INPUTXML'>\r\n" +
			                            "\t\t\t                            <CHANNELTYPE>\r\n" +
				                            "\t\t\t\t                            <ENTITY>" + SecurityElement.Escape(EntityName) + "</ENTITY>\r\n" +
			                            "\t\t\t                            </CHANNELTYPE>\r\n" +
		                            "\t\t                            </PARAM>\r\n" +
	                            "\t                            </OPERATION>\r\n" +
                            "                            </INPUTXML>";

                // The hierarchy arrives in OutputXml, which stays null if the call throws.
                outputMsg = ALICMWebService.GetChannelTypeHierarchy(ref  strInputXml, out OutputXml);

                if (outputMsg != null)
                {
                    Helper.PrepareErrorXML(outputMsg, "GetChannelTypeHierarchy");
                }
            }
            catch (Exception e)
            {
                outputMsg = Helper.PrepareExceptionErrorXML(e, "GetChannelTypeHierarchy");
            }
            finally
            {
                Logger.WriteProfileLog("GetChannelTypeHierarchy", "End");
            }
            return outputMsg;
        }

        /// <summary>
        /// Get Mail Servers
        /// </summary>
        /// <param name="EmailServerXml"></param>
        /// <returns>error xml</returns>
        public string GetEmailServers(out string EmailServerXml)
        {
            string outputMsg = null; EmailServerXml = null;

            try
            {
                Logger.WriteProfileLog("GetEmailServers", "Start");

                // No request XML is built. The proxy call takes only the out parameter that
                // receives the server list.
                outputMsg = ALICMWebService.GetEmailServers(out EmailServerXml);

                if (outputMsg != null)
                {
                    Helper.PrepareErrorXML(outputMsg, "GetEmailServers");
                }
            }
            catch (Exception e)
            {
                outputMsg = Helper.PrepareExceptionErrorXML(e, "GetEmailServers");
            }
            finally
            {
                Logger.WriteProfileLog("GetEmailServers", "End");
            }
            return outputMsg;
        }
        /// <summary>
        /// Get EmailServer By ID
        /// </summary>
        /// <param name="MailServerByID"></param>
        /// <param name="OutputXml"></param>
        /// <returns>error xml</returns>
        public string GetEMailServerByID(string MailServerByID, out string OutputXml)
        {
            string strInputXml = null; string outputMsg = null; OutputXml = null;

            try
            {
                Logger.WriteProfileLog("GetEMailServerByID", "Start");

                // A MAILSERVER element holding a single escaped ID picks one server for the
                // GETDATA request.
                strInputXml = "<INPUTXML>\r\n" +
                                "                                <TRANSACTION>True</TRANSACTION>\r\n" +
                                "                                <OPERATION>\r\n" +
                                    "                                    <OBJECTNAME>ENTITY</OBJECTNAME>\r\n" +
                                    "                                    <METHOD>GETDATA</METHOD>\r\n" +
                                    "                                    <PARAM Name='INPUTXML'>\r\n" +
	                                    "\t                                    <MAILSERVER>\r\n" +
		                                    "\t\t                                    <ID>" + SecurityElement.Escape(MailServerByID) + "</ID>\r\n" +
	                                    "\t                                    </MAILSERVER>\r\n" +
                                    "                                    </PARAM>\r\n" +
                                "                                </OPERATION>\r\n" +
                            "                            </INPUTXML>";

                // The proxy method is named GetMailServerByID, while this wrapper's log entries
                // and error XML use the name GetEMailServerByID.
                outputMsg = ALICMWebService.GetMailServerByID(ref  strInputXml, out OutputXml);

                if (outputMsg != null)
                {
                    Helper.PrepareErrorXML(outputMsg, "GetEMailServerByID");
                }
            }
            catch(Exception e)
            {
                outputMsg = Helper.PrepareExceptionErrorXML(e, "GetEMailServerByID");
            }
            finally
            {
                Logger.WriteProfileLog("GetEMailServerByID", "End");
            }
            return outputMsg;
        }

        /// <summary>
        /// To get Scheduler Current DateTime
        /// </summary>
        /// <param name="SchedulerCurrentDateTime"></param>
        /// <returns>error xml</returns>
        public string GetSchedulerCurrentDateTime(out string SchedulerCurrentDateTime)
        {
            string outputMsg = null;
            SchedulerCurrentDateTime = null;

            try
            {
                Logger.WriteProfileLog("GetSchedulerCurrentDateTime", "Start");
                // The scheduler's date and time comes back as a string in
                // SchedulerCurrentDateTime. No parsing happens here, so its format is whatever the
                // service returns.
                outputMsg = ALICMWebService.GetSchedulerCurrentDateTime(out SchedulerCurrentDateTime);
                if (outputMsg != null)
                {
                    Helper.PrepareErrorXML(outputMsg, "GetSchedulerCurrentDateTime");
                }
            }
            catch (Exception e)
            {
                outputMsg = Helper.PrepareExceptionErrorXML(e, "GetSchedulerCurrentDateTime");
            }
            finally
            {
                Logger.WriteProfileLog("GetSchedulerCurrentDateTime", "End");
            }
            return outputMsg;
        }

        #endregion

    }
}
