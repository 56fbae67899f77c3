/*
 * Creates, updates, deletes and reads offers, and lists campaigns tied to an offer and a
 * treatment, by calling ALICMService with hand-built INPUTXML requests. The constructor resolves
 * the tenant's service URL and prepares the proxy with a request header, as Manager does, after
 * first constructing a Manager that runs its own URL check. Every public method logs a profile
 * start and end and escapes caller-supplied text into the request. Each returns null on success or
 * an error string otherwise, with exceptions converted to error XML. CreateOffer is the only
 * method that reads data back from the request it sent, taking the new ID from the rewritten input
 * XML.
 */
#region Using Directives

using System;
using System.Security;
using System.Xml;
using Welbeza.Solutions.Facade.CommonFacade;
using Welbeza.Solutions.Facade.CampaignManagerFacade.Common;
using Welbeza.WebServices.ALICMService;

#endregion

namespace Welbeza.Solutions.Facade.CampaignManagerFacade.CognitoDataAccess
{
    /// <summary>
    /// This class is being used to consume web methods for Offer object of Campaign Manager
    /// </summary>
    /// <Name>Offer</Name>
    internal class Offer : BaseFacade
    {
        #region Private Variables & Properties

        /// <summary>
        /// installation directory
        /// </summary>
        private string InstallationDir;
        /// <summary>
        /// Holds the tenant's Cognito service URL. A null or empty value stops construction.
        /// </summary>
        private string WebServiceUrl;
        Manager ManagerObj;
        Helper HelperObj;

        /// <summary>
        /// Proxy shared by all methods. It is set only on the success branch of the constructor, so
        /// a constructed Offer always has one.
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
        public Offer(string SessionID, string UserID, string TenantName, string CurrentLanguage)
            : base(SessionID, UserID, TenantName, CurrentLanguage)
        {
            InstallationDir = ALSolutionCommon.GetInstallationDir();
            // Manager's constructor does its own URL lookup and throws the same exception when the
            // URL is missing. With no configured URL, construction therefore fails here, before
            // the check below is reached.
            ManagerObj = new Manager(SessionID, UserID, TenantName, CurrentLanguage);
            HelperObj = new Helper(SessionID, UserID, TenantName, CurrentLanguage);

            WebServiceUrl = Settings.GetCampaignManagerWebserviceUrl(TenantName, Settings.ServiceName.CognitoWebService);
            if (!string.IsNullOrEmpty(WebServiceUrl))
            {
                ALICMWebService = new Welbeza.WebServices.ALICMService.ALICMService();
                // The header comes from HelperObj, built from the same session, user, tenant and
                // language as the base class. It is set before any request is sent.
                ALICMWebService.ALICMServiceHeaderValue = HelperObj.GetRequestHeader();
                ALICMWebService.Url = WebServiceUrl;
            }
            else
            {
                throw new Exception("WebService Url Not Found in web configuration xml");
            }        
        }

        /// <summary>
        /// Create Offer Defintion
        /// </summary>
        /// <param name="OfferName">Offer Name</param>
        /// <param name="OfferDescription">Offer Description</param>
        /// <param name="FolderID">FolderID</param>
        /// <returns>Error Message if any error has occured otherwise NULL</returns>
        public string CreateOffer(string OfferName, string OfferDescription, string FolderID, out  string OfferID)
        {
            // OfferID starts as null and is assigned only on the success branch below, so error
            // paths leave it unset.
            string strInputXml = null; string returnXML = null; OfferID = null;

            try
            {
                Logger.WriteProfileLog("CreateOffer", "Start");

                // The CREATEDATA request carries the escaped name, description and folder, an
                // empty ATTACHMENT, and Helper.CognitoAdminID as USERID rather than the caller's
                // UserID. For example, a name of "Spring & Save" is sent as "Spring &amp; Save".
                strInputXml = "<INPUTXML>\r\n" +
	                            "\t                            <TRANSACTION>True</TRANSACTION>\r\n" +
	                            "\t                            <OPERATION>\r\n" +
		                            "\t\t                            <OBJECTNAME>ENTITY</OBJECTNAME>\r\n" +
		                            "\t\t                            <METHOD>CREATEDATA</METHOD>\r\n" +
		                            "\t\t                            <PARAM Name='INPUTXML'>\r\n" +
                                        "                                        <OFFER>\r\n" +
                                            "                                            <NAME>" + SecurityElement.Escape(OfferName) + "</NAME>\r\n" +
                                            "                                            <DESCRIPTION>" + SecurityElement.Escape(OfferDescription) + "</DESCRIPTION>\r\n" +
                                            "                                            <FOLDERID>" + SecurityElement.Escape(FolderID) + "</FOLDERID>\r\n" +
                                            "                                            <ATTACHMENT></ATTACHMENT>\r\n" +
                                            "                                            <USERID>" + Helper.CognitoAdminID + "</USERID>\r\n" + 
                                        "                                        </OFFER>\r\n" +
		                            "\t\t                            </PARAM>\r\n" +
	                            "\t                            </OPERATION>\r\n" +
                            "                            </INPUTXML>";

                // strInputXml is passed by ref because the service writes the created record back
                // into it. A null return value means the create succeeded.
                returnXML = ALICMWebService.CreateOffer(ref strInputXml);

                if (returnXML == null)
                {
                    // The new offer's ID is read from the ID element of the XML the service wrote
                    // back, not from a separate output parameter.
                    Helper.GetElementValue(strInputXml, "ID", out OfferID);
                }
                else 
                {
                    // On failure the reply becomes the return value and OfferID stays null.
                    Helper.PrepareErrorXML(returnXML, "CreateOffer");
                }
            }
            catch (Exception e)
            {
                returnXML = Helper.PrepareExceptionErrorXML(e, "CreateOffer");
            }
            finally
            {
                Logger.WriteProfileLog("CreateOffer", "End");
            }
            return returnXML;
        }
        /// <summary>
        /// Update Offer
        /// </summary>
        /// <param name="OfferID">OfferID to update</param>
        /// <param name="OfferName">Offer Name to Update</param>
        /// <param name="OfferDescription">Offer Description to update</param>
        /// <param name="FolderID">folder ID where the offer to be put</param>
        /// <returns>Error Message if any error has occured otherwise NULL</returns>
        public string UpdateOffer(string OfferID, string OfferName, string OfferDescription, string FolderID)
        {
            string outputMsg = null; string strInputXml = null;
            try
            {
                Logger.WriteProfileLog("UpdateOffer", "Start");
                // UPDATEDATA sends the same OFFER fields as CreateOffer, plus the escaped ID of
                // the offer to change. ATTACHMENT is again sent empty and USERID is again
                // Helper.CognitoAdminID.
                strInputXml = "<INPUTXML>\r\n" +
	                            "\t                            <TRANSACTION>True</TRANSACTION>\r\n" +
	                            "\t                            <OPERATION>\r\n" +
		                            "\t\t                            <OBJECTNAME>ENTITY</OBJECTNAME>\r\n" +
		                            "\t\t                            <METHOD>UPDATEDATA</METHOD>\r\n" +
		                            "\t\t                            <PARAM Name='INPUTXML'>\r\n" +
                                        "                                        <OFFER>\r\n" + 
                                            "                                            <ID>" + SecurityElement.Escape(OfferID) + "</ID>\r\n" +
                                            "                                            <NAME>" + SecurityElement.Escape(OfferName) + "</NAME>\r\n" +
                                            "                                            <DESCRIPTION>" + SecurityElement.Escape(OfferDescription) + "</DESCRIPTION>\r\n" +
                                            "                                            <FOLDERID>" + SecurityElement.Escape(FolderID) + "</FOLDERID>\r\n" +
                                            "                                            <ATTACHMENT></ATTACHMENT>\r\n" +
                                            "                                            <USERID>" + Helper.CognitoAdminID + "</USERID>\r\n" + 
                                        "                                        </OFFER>\r\n" +
                                    "                                    </PARAM>\r\n" +
	                            "\t                            </OPERATION>\r\n" +
                            "                            </INPUTXML>";

                // The rewritten request is not read back; success is signalled only by a null
                // reply.
                outputMsg = ALICMWebService.UpdateOffer(ref  strInputXml);

                if (outputMsg != null)
                {
                    Helper.PrepareErrorXML(outputMsg, "UpdateOffer");
                }
            }
            catch (Exception e)
            {
                outputMsg = Helper.PrepareExceptionErrorXML(e, "UpdateOffer");
            }
            finally
            {
                Logger.WriteProfileLog("UpdateOffer", "End");
            }
            return outputMsg;
        }
       /// <summary>
        /// Delete Offer
       /// </summary>
       /// <param name="OfferID">Offer ID to delete</param>
       /// <returns>Error Message if any error has occured otherwise NULL</returns>
        public string DeleteOffer(string OfferID)
        {
            string strInputXml = null; string outputMsg = null;

            try
            {
                Logger.WriteProfileLog("DeleteOffer", "Start");

                // DELETEDATA needs only the escaped offer ID inside an OFFER element.
                strInputXml = "<INPUTXML>\r\n" +
                                "                                <TRANSACTION>True</TRANSACTION>\r\n" +
                                "                                <OPERATION>\r\n" +
	                                "\t                                <OBJECTNAME>ENTITY</OBJECTNAME>\r\n" +
	                                "\t                                <METHOD>DELETEDATA</METHOD>\r\n" +
	                                "\t                                <PARAM Name='INPUTXML'>\r\n" +
		                                "\t\t                                <OFFER>\r\n" +
			                                "\t\t\t                                <ID>" + SecurityElement.Escape(OfferID) + "</ID>\r\n" +
		                                "\t\t                                </OFFER>\r\n" +
	                                "\t                                </PARAM>\r\n" +
                                "                                </OPERATION>\r\n" +
                            "                            </INPUTXML>";

                // Returns null when the delete succeeds; otherwise the reply becomes the return
                // value.
                outputMsg = ALICMWebService.DeleteOffer(ref  strInputXml);

                if (outputMsg != null)
                {
                    Helper.PrepareErrorXML(outputMsg, "DeleteOffer");
                }
            }
            catch (Exception ex)
            {
                outputMsg = Helper.PrepareExceptionErrorXML(ex, "DeleteOffer");
            }
            finally
            {
                Logger.WriteProfileLog("DeleteOffer", "End");
            }

            return outputMsg;
        }

        /// <summary>
        /// Get Offer By ID
        /// </summary>
        /// <param name="OfferID">Offer ID to get the offfer</param>
        /// <param name="OutputXml">output xml</param>
        /// <returns>Error Message if any error has occured otherwise NULL</returns>
        public string GetOfferByID(string OfferID, out string OutputXml)
        {
            // OutputXml is set to null first, so it has a defined value even when the proxy call
            // throws.
            string strInputXml = null; string outputMsg = null; OutputXml = null;

            try
            {
                Logger.WriteProfileLog("GetOfferByID", "Start");

                // GETDATA is keyed by a single escaped offer ID, and the offer data arrives in
                // OutputXml.
                strInputXml = "<INPUTXML>\r\n" +
                                "                                <TRANSACTION>True</TRANSACTION>\r\n" +
                                "                                <OPERATION>\r\n" +
                                    "                                    <OBJECTNAME>ENTITY</OBJECTNAME>\r\n" +
                                    "                                    <METHOD>GETDATA</METHOD>\r\n" +
                                    "                                    <PARAM Name='INPUTXML'>\r\n" +
	                                    "\t                                    <OFFER>\r\n" +
		                                    "\t\t                                    <ID>" + SecurityElement.Escape(OfferID) + "</ID>\r\n" +
	                                    "\t                                    </OFFER>\r\n" +
                                    "                                    </PARAM>\r\n" +
                                "                                </OPERATION>\r\n" +
                            "                            </INPUTXML>";

                outputMsg = ALICMWebService.GetOfferByID(ref  strInputXml, out OutputXml);

                if (outputMsg != null)
                {
                    Helper.PrepareErrorXML(outputMsg, "GetOfferByID");
                }
            }
            catch (Exception ex)
            {
                outputMsg = Helper.PrepareExceptionErrorXML(ex, "GetOfferByID");
            }
            finally
            {
                Logger.WriteProfileLog("GetOfferByID", "End");
            }

            return outputMsg;
        }

        /// <summary>
        /// Get Offer List By FolderID
        /// </summary>
        /// <param name="OfferParentFolderID">Offer ParentFolder ID</param>
        /// <param name="MaxCount">Maximum no of content items</param>
        /// <param name="OutputXml">output xml</param>
        /// <returns>Error Message if any error has occured otherwise NULL</returns>
        public string GetOfferList(string OfferParentFolderID, int MaxCount, out string OutputXml)
        {
            string strInputXml = null; string outputMsg = null; OutputXml = null;
            try
            {
                Logger.WriteProfileLog("GetOfferList", "Start");

                // Negative counts are clamped so the request never carries a negative MAXIMUM: -5
                // is sent as 0, while 25 is sent unchanged as 25.
                if (MaxCount < 0)
                {
                    MaxCount = 0;
                }

                // GETDATA on OFFER is filtered by FOLDERID and MAXIMUM. The count is not escaped;
                // after clamping, its string form holds only digits.
                strInputXml = "<INPUTXML>\r\n" +
                                "                                <TRANSACTION>True</TRANSACTION>\r\n" +
                                "                                <OPERATION>\r\n" +
                                    "                                    <OBJECTNAME>ENTITY</OBJECTNAME>\r\n" +
                                    "                                    <METHOD>GETDATA</METHOD>\r\n" +
                                    "                                    <PARAM Name='INPUTXML'>\r\n" +
                                        "                                        <OFFER>\r\n" +
                                            "                                            <FOLDERID>" + SecurityElement.Escape(OfferParentFolderID) + "</FOLDERID>\r\n" +
                                            "                                            <MAXIMUM>" + MaxCount.ToString() + "</MAXIMUM>\r\n" +
                                        "                                        </OFFER>\r\n" +
                                    "                                    </PARAM>\r\n" +
                                 "                                 </OPERATION>\r\n" +
                            "                            </INPUTXML>";

                // The list arrives in OutputXml, which stays null if the proxy throws.
                outputMsg = ALICMWebService.GetOfferList(ref  strInputXml, out OutputXml);

                if (outputMsg != null)
                {
                    Helper.PrepareErrorXML(outputMsg, "GetOfferList");
                }
            }
            catch (Exception ex)
            {
                outputMsg = Helper.PrepareExceptionErrorXML(ex, "GetOfferList");
            }
            finally
            {
                Logger.WriteProfileLog("GetOfferList", "End");
            }

            return outputMsg;
        }

        /// <summary>
        /// Get campaigns for Offer which are also having Treatment defined
        /// </summary>
        /// <param name="OfferID">CognitoOfferID</param>
        /// <param name="OutputXml">Output Xml containing list of Campaigns</param>
        /// <returns>error xml</returns>
        public string GetCampaignsForTreatmentAssoOffer(string OfferID, string TreatmentID, out string OutputXml)
        {
            string strInputXml = null; string outputMsg = null; OutputXml = null;
            try
            {
                Logger.WriteProfileLog("GetCampaignsForTreatmentAssoOffer", "Start");

                // The OFFER element carries both the escaped offer ID and the escaped TREATMENTID
                // in one GETDATA request.
                strInputXml = "<INPUTXML>\r\n" +
                                "                                <TRANSACTION>True</TRANSACTION>\r\n" +
                                "                                <OPERATION>\r\n" +
                                    "                                    <OBJECTNAME>ENTITY</OBJECTNAME>\r\n" +
                                    "                                    <METHOD>GETDATA</METHOD>\r\n" +
                                    "                                    <PARAM Name='INPUTXML'>\r\n" +
                                        "                                        <OFFER>\r\n" +
                                            "                                            <ID>" + SecurityElement.Escape(OfferID) + "</ID>\r\n" +
                                            "                                            <TREATMENTID>" + SecurityElement.Escape(TreatmentID) + "</TREATMENTID>\r\n" +
                                        "                                        </OFFER>\r\n" +
                                    "                                    </PARAM>\r\n" +
                                 "                                 </OPERATION>\r\n" +
                            "                            </INPUTXML>";

                // Calls the proxy's GetCampaignsForElementAssoTreatment, while log entries and
                // error XML use this wrapper's own name.
                outputMsg = ALICMWebService.GetCampaignsForElementAssoTreatment(ref  strInputXml, out OutputXml);

                if (outputMsg != null)
                {
                    Helper.PrepareErrorXML(outputMsg, "GetCampaignsForTreatmentAssoOffer");
                }
            }
            catch (Exception ex)
            {
                // The exception is turned into error XML labelled with this wrapper's name and
                // returned in place of a service reply.
                outputMsg = Helper.PrepareExceptionErrorXML(ex, "GetCampaignsForTreatmentAssoOffer");
            }
            finally
            {
                Logger.WriteProfileLog("GetCampaignsForTreatmentAssoOffer", "End");
            }

            return outputMsg;
        }

        #endregion
    }
}
