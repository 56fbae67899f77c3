/*
 * Wraps an ALICM web service proxy so callers can create, update, delete, copy, read, list and
 * test treatments, link them to offers, and stage their content files. Each request is built as an
 * INPUTXML string by concatenation, and the call's status string is returned: null means success,
 * and anything else is an error. CreateTreatment can hand off to UpdateTreatment. UpdateTreatment
 * works out the treatment's content folder, rewrites image links in Email.htm, then copies the
 * folder either through a file-transfer service or by direct file copy. It then sends the
 * resulting locations in an UPDATEDATA request. The proxy is built once in the constructor and
 * shared by every method.
 */
using System;
using System.Text;
using static Welbeza.Solutions.Facade.CampaignManagerFacade.CampaignManager.TreatmentFacade;
using System.Data.OleDb;
using System.IO;
using System.Security;
using System.Text.RegularExpressions;
using Welbeza.Solutions.Facade.CampaignManagerFacade.Common;
using Welbeza.Solutions.Facade.CommonFacade;
using System.Web;

namespace Welbeza.Solutions.Facade.CampaignManagerFacade.CognitoDataAccess
{
    /// <summary>
    /// Each public method except CopyTreatmentAttachments follows one pattern: profile log "Start",
    /// build the XML, call the proxy, catch any exception into exception error XML, and profile log
    /// "End" in the finally block, so the "End" entry is written even on early returns.
    /// </summary>
    class Treatment : BaseFacade
    {
        /// <summary>
        /// Holds the path returned by ALSolutionCommon.GetInstallationDir() at construction time.
        /// </summary>
        String InstallationDir;
        /// <summary>
        /// Tenant-specific address of the Cognito web service, resolved once in the constructor and
        /// copied onto the proxy.
        /// </summary>
        String WebServiceUrl;
        /// <summary>
        /// Built with the same session, user, tenant and language values as the base facade.
        /// </summary>
        Manager ManagerObj;
        /// <summary>
        /// Supplies the request header that is attached to the web service proxy.
        /// </summary>
        CampaignManagerFacade.Common.Helper HelperObj;
        /// <summary>
        /// Shared proxy for every service call in this class. Construction throws if no URL is
        /// configured, so on any constructed instance this field is set.
        /// </summary>
        Welbeza.WebServices.ALICMService.ALICMService ALICMWebService;

        /// <summary>
        /// Fails fast: a tenant with no Cognito web service URL gets an exception here rather than
        /// null proxy errors later in every method.
        /// </summary>
        public Treatment(String SessionID, String UserID, String TenantName, String CurrentLanguage)
            : base(SessionID, UserID, TenantName, CurrentLanguage)
        {
            InstallationDir = ALSolutionCommon.GetInstallationDir();
            ManagerObj = new Manager(SessionID, UserID, TenantName, CurrentLanguage);
            HelperObj = new CampaignManagerFacade.Common.Helper(SessionID, UserID, TenantName, CurrentLanguage);

            // The lookup is keyed by tenant, so two instances for different tenants can talk to
            // different services.
            WebServiceUrl = Welbeza.Solutions.Facade.CampaignManagerFacade.Common.Settings.GetCampaignManagerWebserviceUrl(TenantName, Welbeza.Solutions.Facade.CampaignManagerFacade.Common.Settings.ServiceName.CognitoWebService);
            if (String.IsNullOrEmpty(WebServiceUrl) != true)
            {
                ALICMWebService = new Welbeza.WebServices.ALICMService.ALICMService();
                // The header must be set before any call; every later request from this proxy
                // carries it.
                ALICMWebService.ALICMServiceHeaderValue = HelperObj.GetRequestHeader();
                ALICMWebService.Url = WebServiceUrl;
            }
            else
                throw new Exception("WebService Url Not Found in web configuration xml");
        }
        #region Public Methods 
        /// <summary>
        /// Creates the treatment record first with empty content locations and UPDATEFILE 0. The ID
        /// comes back from the service. When UpdateContentLocation is true, the content is then
        /// copied and the locations filled in through UpdateTreatment. Returns null on success, and
        /// TreatmentID stays null if the create fails.
        /// </summary>
        public String CreateTreatment(String TreatmentName, String TreatmentDescription, String FolderID, String ChannelType, UInt64 UnitCost, String FolderPath, String TextEmailContent, String Subject, String From, String CognitoTemplateID, Boolean UpdateContentLocation, out String TreatmentID, Boolean UseCognitoServerVirtualDirectoryPath, String CognitoTreatmentContentPath, String CognitoEmailContentVirtualDirectory)
        {
            String InputXml = null;
            String RetStatus = null;
            Boolean IsEmailContent = false;
            TreatmentID = null;

            try
            {
                Welbeza.Solutions.Facade.CampaignManagerFacade.Common.Logger.WriteProfileLog("CreateTreatment", "Start");

                // For DIRECT MAIL or TELEMARKETING this replaces CognitoTreatmentContentPath with
                // a path fetched from the service. For EMAIL it only sets the flag. An error here
                // returns before anything is created.
                RetStatus = GetTreatmentContentLocation(ChannelType, ref CognitoTreatmentContentPath, out IsEmailContent);
                if (RetStatus != null)
                    return RetStatus;

                // Name, description, subject and sender are escaped with SecurityElement.Escape;
                // folder ID, channel type and template ID are inserted as given. CONTENTTYPE is
                // the negated email flag as a number: EMAIL gives 0, any other channel gives 1.
                // USERID is always the shared Cognito admin ID, not the caller's user.
                InputXml = "<INPUTXML>\r\n                                <TRANSACTION>True</TRANSACTION>\r\n                                <OPERATION>\r\n\t                                <OBJECTNAME>ENTITY</OBJECTNAME>\r\n\t                                <METHOD>CREATEDATA</METHOD>\r\n\t                                <PARAM Name='INPUTXML'>\r\n\t\t                                <ELEMENT>\r\n\t\t\t                                <NAME>" + SecurityElement.Escape(TreatmentName) + "</NAME>\r\n\t\t\t                                <DESCRIPTION>" + SecurityElement.Escape(TreatmentDescription) + "</DESCRIPTION>\r\n\t\t\t                                <FOLDERID>" + FolderID + "</FOLDERID>\r\n                                            <CHANNELTYPE>" + ChannelType + "</CHANNELTYPE>\r\n\t\t\t                                <USERID>" + CampaignManagerFacade.Common.Helper.CognitoAdminID + "</USERID>\r\n\t\t\t                                <UNITCOST>" + UnitCost + "</UNITCOST>\r\n\t\t\t                                <ITEMSPERUNIT>1</ITEMSPERUNIT>\r\n\t\t\t                                <CONTENTTYPE>" + Convert.ToUInt32(!IsEmailContent) + "</CONTENTTYPE>\r\n\t\t\t                                <STATICCONTENTLOCATION></STATICCONTENTLOCATION>\r\n\t\t\t                                <TEXTTYPE>0</TEXTTYPE>\r\n\t\t\t                                <SUBJECTLINE>" + SecurityElement.Escape(Subject) + "</SUBJECTLINE>\r\n                                            <FROMADDRESS>" + SecurityElement.Escape(From) + "</FROMADDRESS>\r\n\t\t\t                                <HTMLEMAILCONTENTLOCATION></HTMLEMAILCONTENTLOCATION>\r\n                                            <TEXTEMAILCONTENT></TEXTEMAILCONTENT>\r\n                                            <UPDATEFILE>0</UPDATEFILE>\r\n                                            <TEMPLATEID>" + CognitoTemplateID + "</TEMPLATEID>\r\n\t\t                                </ELEMENT>\r\n\t                                </PARAM>\r\n                                </OPERATION>\r\n                            </INPUTXML>";

                // InputXml is passed by ref, and the ID of the new element is read from the string
                // the service hands back, not from the request that was sent.
                RetStatus = ALICMWebService.CreateElement(ref InputXml);
                
                if (RetStatus == null)
                {
                    // The ID read here is the one UpdateTreatment uses to name the content folder,
                    // for example ID 42 gives TREATMENT_42.
                    Welbeza.Solutions.Facade.CampaignManagerFacade.Common.Helper.GetElementValue(InputXml, "ID", out TreatmentID);

                    if (UpdateContentLocation)
                    {
                        // The already-resolved content path is passed on, and UpdateTreatment
                        // resolves it again by channel. If this update fails, the treatment record
                        // still exists and TreatmentID still holds its ID.
                        RetStatus = UpdateTreatment(TreatmentID, TreatmentName, TreatmentDescription, FolderID, ChannelType, UnitCost, FolderPath, TextEmailContent, Subject, From, CognitoTemplateID, UpdateContentLocation, UseCognitoServerVirtualDirectoryPath, CognitoTreatmentContentPath, CognitoEmailContentVirtualDirectory);
                    }

                    if (RetStatus != null)
                        Welbeza.Solutions.Facade.CampaignManagerFacade.Common.Helper.PrepareErrorXML(RetStatus, "CreateTreatment");
                }
                else
                    Welbeza.Solutions.Facade.CampaignManagerFacade.Common.Helper.PrepareErrorXML(RetStatus, "CreateTreatment");
            }
            catch (Exception Ex)
            {
                RetStatus = Welbeza.Solutions.Facade.CampaignManagerFacade.Common.Helper.PrepareExceptionErrorXML(Ex, "CreateTreatment");
            }
            finally
            {
                Welbeza.Solutions.Facade.CampaignManagerFacade.Common.Logger.WriteProfileLog("CreateTreatment", "End");
            }

            return RetStatus;
        }

        /// <summary>
        /// Sends a full UPDATEDATA for an existing treatment after staging its content. The order
        /// is: resolve the content root, rewrite image links in the source Email.htm, copy the
        /// source folder under root\TREATMENT_&lt;id&gt;, then send the record with the resulting
        /// HTML and static locations.
        /// </summary>
        public String UpdateTreatment(String TreatmentID, String TreatmentName, String TreatmentDescription, String FolderID, String ChannelType, UInt64 UnitCost, String FolderPath, String TextEmailContent, String Subject, String From, String CognitoTemplateID, Boolean UpdateContentLocation, Boolean UseCognitoServerVirtualDirectoryPath, String CognitoTreatmentContentPath, String CognitoEmailContentVirtualDirectory)
        {
            String InputXml = null;
            String RetStatus = null;
            String StaticFilePath = null;
            String HTMLFilePath = null;
            String DestinationFolderPath = null;
            String CognitoDestinationFilePath = null;
            String TreatmentFolderName = null;
            Boolean IsEmailContent = false;

            try
            {
                Welbeza.Solutions.Facade.CampaignManagerFacade.Common.Logger.WriteProfileLog("UpdateTreatment", "Start");
                // Any channel other than EMAIL, DIRECT MAIL or TELEMARKETING (for example SMS)
                // leaves the passed path and the email flag untouched. A null ChannelType throws
                // inside ToUpper and is caught below as exception error XML.
                RetStatus = GetTreatmentContentLocation(ChannelType, ref CognitoTreatmentContentPath, out IsEmailContent);
                if (RetStatus != null)
                    return RetStatus;

                TreatmentFolderName = GetTreatmentFolderName(TreatmentID);
                DestinationFolderPath = CognitoTreatmentContentPath;
                // Example: root \\srv\content and treatment ID 42 give \\srv\content\TREATMENT_42.
                // A null root gives just \TREATMENT_42, because concatenation treats null as
                // empty.
                DestinationFolderPath = DestinationFolderPath + "\\" + TreatmentFolderName;
                if (IsEmailContent)
                {
                    // Only a file named Email.htm directly in FolderPath is treated as the HTML
                    // body; other files are copied but never rewritten.
                    HTMLFilePath = FolderPath + "\\Email.htm";
                    if (File.Exists(HTMLFilePath))
                    {
                        String FileContent;
                        FileContent = File.ReadAllText(HTMLFilePath);
                        String imgFileName;
                        // A missing Images subfolder yields an empty list, so the HTML is
                        // rewritten unchanged rather than failing.
                        foreach (String Path in System.IO.Directory.Exists(FolderPath + "\\Images") ? System.IO.Directory.GetFiles(FolderPath + "\\Images") : new String[0])
                        {
                            // Takes the text after the last backslash as the file name. For
                            // example C:\t\Images\logo.png gives logo.png, and a path with no
                            // backslash is kept whole because -1 + 1 is 0.
                            imgFileName = Path.Substring(Path.LastIndexOf("\\") + 1); ;
                            // Relative references in single quotes are redirected to the virtual
                            // directory, matched case-insensitively. For the file logo 1.png,
                            // 'Images/logo 1.png' becomes '<virtual dir>/TREATMENT_42/Images/logo
                            // 1.png'. UrlEncode turns the space into +, and the Replace turns it
                            // back into a space, while other characters keep their percent
                            // encoding.
                            FileContent = Regex.Replace(FileContent, Regex.Escape("'Images/" + imgFileName + "'"), "'" + CognitoEmailContentVirtualDirectory + "/" + TreatmentFolderName + "/Images/" + System.Web.HttpUtility.UrlEncode(imgFileName).Replace("+", " ") + "'", RegexOptions.IgnoreCase);
                            // Same rewrite for references in double quotes; unquoted references
                            // are left as they are.
                            FileContent = Regex.Replace(FileContent, Regex.Escape("\"Images/" + imgFileName + "\""), "\"" + CognitoEmailContentVirtualDirectory + "/" + TreatmentFolderName + "/Images/" + System.Web.HttpUtility.UrlEncode(imgFileName).Replace("+", " ") + "\"", RegexOptions.IgnoreCase);
                        }

                        // The source Email.htm is overwritten in place before the copy below, so
                        // the copied file carries the rewritten links and the caller's folder is
                        // changed as well.
                        File.Delete(HTMLFilePath);
                        File.WriteAllText(HTMLFilePath, FileContent);
                    }
                }
                
                // The flag chooses between shipping files through the file-transfer service and
                // copying them directly with System.IO to the destination path.
                if (UseCognitoServerVirtualDirectoryPath == true)
                    RetStatus = CopyEmailContentToCognitoMachine(FolderPath, DestinationFolderPath, out CognitoDestinationFilePath);
                else
                    RetStatus = CopyEmailContent(FolderPath, DestinationFolderPath, out CognitoDestinationFilePath);

                // A failed copy returns before the record is updated, so the service never points
                // at a partially staged folder through this call.
                if (RetStatus != null)
                    return RetStatus;

                // When the copy produced a first file, the HTML location becomes the copied
                // Email.htm. Otherwise, for email, it stays at the source FolderPath\Email.htm
                // when that file exists, and null when it does not.
                if (CognitoDestinationFilePath != null)
                {
                    if (IsEmailContent)
                        HTMLFilePath = DestinationFolderPath + "\\Email.htm";
                }

                // SMS gets no static location, so StaticFilePath stays null and the element is
                // sent empty. Every other channel points at the treatment folder, even if nothing
                // was copied there.
                if (ChannelType.ToUpper() != "SMS")
                    StaticFilePath = DestinationFolderPath;

                // Unlike the create request, this one carries the ID and real content locations. A
                // null StaticFilePath or HTMLFilePath leaves its element empty.
                InputXml = "<INPUTXML>\r\n\t                            <TRANSACTION>True</TRANSACTION>\r\n\t                            <OPERATION>\r\n\t\t                            <OBJECTNAME>ENTITY</OBJECTNAME>\r\n\t\t                            <METHOD>UPDATEDATA</METHOD>\r\n\t\t                            <PARAM Name='INPUTXML'>\r\n                                        <ELEMENT>\r\n                                            <ID>" + TreatmentID + "</ID>\r\n\t\t\t                                <NAME>" + SecurityElement.Escape(TreatmentName) + "</NAME>\r\n\t\t\t                                <DESCRIPTION>" + SecurityElement.Escape(TreatmentDescription) + "</DESCRIPTION>\r\n\t\t\t                                <FOLDERID>" + FolderID + "</FOLDERID>\r\n                                            <CHANNELTYPE>" + ChannelType + "</CHANNELTYPE>\r\n\t\t\t                                <UNITCOST>" + UnitCost + "</UNITCOST>\r\n\t\t\t                                <ITEMSPERUNIT>1</ITEMSPERUNIT>\r\n\t\t\t                                <CONTENTTYPE>" + Convert.ToUInt32(!IsEmailContent) + "</CONTENTTYPE>\r\n\t\t\t                                <STATICCONTENTLOCATION>" + SecurityElement.Escape(StaticFilePath) + "</STATICCONTENTLOCATION>\r\n\t\t\t                                <TEXTTYPE>0</TEXTTYPE>\r\n\t\t\t                                <SUBJECTLINE>" + SecurityElement.Escape(Subject) + "</SUBJECTLINE>\r\n                                            <FROMADDRESS>" + SecurityElement.Escape(From) + "</FROMADDRESS>\r\n\t\t\t                                <HTMLEMAILCONTENTLOCATION>" + SecurityElement.Escape(HTMLFilePath) + "</HTMLEMAILCONTENTLOCATION>";
                                            // TEXTEMAILCONTENT is omitted entirely when null,
                                            // rather than sent empty.
                                            if (TextEmailContent != null)
                                                InputXml += "<TEXTEMAILCONTENT>" + SecurityElement.Escape(TextEmailContent) + "</TEXTEMAILCONTENT>";

                // UPDATEFILE is the caller's UpdateContentLocation as 0 or 1. This is the only
                // place where the flag reaches the service.
                InputXml +="<TEMPLATEID>" + CognitoTemplateID + "</TEMPLATEID>\r\n                                            <UPDATEFILE>" + Convert.ToUInt32(UpdateContentLocation) + "</UPDATEFILE>\r\n\t\t                                </ELEMENT>\r\n                                    </PARAM>\r\n\t                            </OPERATION>\r\n                            </INPUTXML>";

                RetStatus = ALICMWebService.UpdateElement(ref InputXml);

                if (RetStatus != null)
                    Welbeza.Solutions.Facade.CampaignManagerFacade.Common.Helper.PrepareErrorXML(RetStatus, "UpdateTreatment");
            }
            catch (Exception Ex)
            {
                RetStatus = Welbeza.Solutions.Facade.CampaignManagerFacade.Common.Helper.PrepareExceptionErrorXML(Ex, "UpdateTreatment");
            }
            finally
            {
                Welbeza.Solutions.Facade.CampaignManagerFacade.Common.Logger.WriteProfileLog("UpdateTreatment", "End");
            }

            return RetStatus;
        }

        /// <summary>
        /// Deletes a treatment record by ID. Its content folder is not removed here.
        /// </summary>
        public String DeleteTreatment(String TreatmentID)
        {
            String InputXml = null;
            String RetStatus = null;

            try
            {
                Welbeza.Solutions.Facade.CampaignManagerFacade.Common.Logger.WriteProfileLog("DeleteTreatment", "Start");

                InputXml = "<INPUTXML>\r\n\t                            <TRANSACTION>True</TRANSACTION>\r\n\t                            <OPERATION>\r\n\t\t                            <OBJECTNAME>ENTITY</OBJECTNAME>\r\n\t\t                            <METHOD>DELETEDATA</METHOD>\r\n\t\t                            <PARAM Name='INPUTXML'>\r\n\t\t\t                            <ELEMENT>\r\n\t\t\t\t                            <ID>" + TreatmentID + "</ID>\r\n\t\t\t                            </ELEMENT>\r\n\t\t                            </PARAM>\r\n\t                            </OPERATION>\r\n                            </INPUTXML>";

                RetStatus = ALICMWebService.DeleteElement(ref InputXml);

                if (RetStatus != null)
                {
                    // A status containing the data-table message for a missing row is cleared to
                    // null, so deleting a treatment the service cannot find still reports success.
                    if (RetStatus.Contains("There is no row at position 0") == true)
                        RetStatus = null;
                    else
                        Welbeza.Solutions.Facade.CampaignManagerFacade.Common.Helper.PrepareErrorXML(RetStatus, "DeleteTreatment");
                }
            }
            catch (Exception Ex)
            {
                RetStatus = Welbeza.Solutions.Facade.CampaignManagerFacade.Common.Helper.PrepareExceptionErrorXML(Ex, "DeleteTreatment");
            }
            finally
            {
                Welbeza.Solutions.Facade.CampaignManagerFacade.Common.Logger.WriteProfileLog("DeleteTreatment", "End");
            }

            return RetStatus;
        }
        /// <summary>
        /// Asks the service to duplicate a treatment into FolderID under a new name. NewTreatmentID
        /// is read from the string the service returns through the ref argument, and stays null on
        /// failure.
        /// </summary>
        public String CopyTreatment(String TreatmentID, String FolderID, String TreatmentName, out String NewTreatmentID)
        {
            String InputXml = null;
            String RetStatus = null;
            NewTreatmentID = null;

            try
            {
                Welbeza.Solutions.Facade.CampaignManagerFacade.Common.Logger.WriteProfileLog("CopyTreatment", "Start");

                InputXml = "<INPUTXML>\r\n\t                            <TRANSACTION>True</TRANSACTION>\r\n\t                            <OPERATION>\r\n\t\t                            <OBJECTNAME>ENTITY</OBJECTNAME>\r\n\t\t                            <METHOD>COPYDATA</METHOD>\r\n\t\t                            <PARAM Name='INPUTXML'>\r\n\t\t\t                            <ELEMENT>\r\n\t\t\t\t                            <SOURCEID>" + TreatmentID + "</SOURCEID>\r\n                                            <NAME>" + SecurityElement.Escape(TreatmentName) + "</NAME>\r\n                                            <FOLDERID>" + FolderID + "</FOLDERID>\r\n\t\t\t                            </ELEMENT>\r\n\t\t                            </PARAM>\r\n\t                            </OPERATION>\r\n                            </INPUTXML>";

                RetStatus = ALICMWebService.CopyElement(ref InputXml);

                if (RetStatus == null)
                    Welbeza.Solutions.Facade.CampaignManagerFacade.Common.Helper.GetElementValue(InputXml, "ID", out NewTreatmentID);
                else
                    Welbeza.Solutions.Facade.CampaignManagerFacade.Common.Helper.PrepareErrorXML(RetStatus, "CopyTreatment");
            }
            catch (Exception Ex)
            {
                RetStatus = Welbeza.Solutions.Facade.CampaignManagerFacade.Common.Helper.PrepareExceptionErrorXML(Ex, "CopyTreatment");
            }
            finally
            {
                Welbeza.Solutions.Facade.CampaignManagerFacade.Common.Logger.WriteProfileLog("CopyTreatment", "End");
            }

            return RetStatus;
        }
        /// <summary>
        /// Fetches one treatment's data. OutputXml is whatever the proxy returns and is null if an
        /// exception occurs before the call.
        /// </summary>
        public String GetTreatmentByID(String TreatmentID, out String OutputXml)
        {
            String InputXml = null;
            String RetStatus = null;
            OutputXml = null;

            try
            {
                Welbeza.Solutions.Facade.CampaignManagerFacade.Common.Logger.WriteProfileLog("GetTreatmentByID", "Start");
                InputXml = "<INPUTXML>\r\n                                <TRANSACTION>True</TRANSACTION>\r\n                                <OPERATION>\r\n                                    <OBJECTNAME>ENTITY</OBJECTNAME>\r\n                                    <METHOD>GETDATA</METHOD>\r\n                                    <PARAM Name='INPUTXML'>\r\n\t                                    <ELEMENT>\r\n\t\t                                    <ID>" + TreatmentID + "</ID>\r\n\t                                    </ELEMENT>\r\n                                    </PARAM>\r\n                                </OPERATION>\r\n                            </INPUTXML>";

                RetStatus = ALICMWebService.GetElementByID(ref InputXml, out OutputXml);

                if (RetStatus != null)
                    Welbeza.Solutions.Facade.CampaignManagerFacade.Common.Helper.PrepareErrorXML(RetStatus, "GetTreatmentByID");
            }
            catch (Exception Ex)
            {
                RetStatus = Welbeza.Solutions.Facade.CampaignManagerFacade.Common.Helper.PrepareExceptionErrorXML(Ex, "GetTreatmentByID");
            }
            finally
            {
                Welbeza.Solutions.Facade.CampaignManagerFacade.Common.Logger.WriteProfileLog("GetTreatmentByID", "End");
            }

            return RetStatus;
        }

        /// <summary>
        /// Lists treatments under a folder, capped by MaxCount.
        /// </summary>
        public String GetTreatmentList(String TreatmentParentFolderID, Int32 MaxCount, out String OutputXml)
        {
            String InputXml = null;
            String RetStatus = null;
            OutputXml = null;

            try
            {
                Welbeza.Solutions.Facade.CampaignManagerFacade.Common.Logger.WriteProfileLog("GetTreatmentList", "Start");

                // Negative counts are sent as 0, so the MAXIMUM element never carries a minus
                // sign.
                if (MaxCount < 0)
                    MaxCount = 0;

                InputXml = "<INPUTXML>\r\n                                <TRANSACTION>True</TRANSACTION>\r\n                                <OPERATION>\r\n                                    <OBJECTNAME>ENTITY</OBJECTNAME>\r\n                                    <METHOD>GETDATA</METHOD>\r\n                                    <PARAM Name='INPUTXML'>\r\n                                        <ELEMENT>\r\n                                            <FOLDERID>" + TreatmentParentFolderID + "</FOLDERID>\r\n                                            <MAXIMUM>" + MaxCount.ToString() + "</MAXIMUM>\r\n                                        </ELEMENT>\r\n                                    </PARAM>\r\n                                 </OPERATION>\r\n                            </INPUTXML>";

                RetStatus = ALICMWebService.GetElementList(ref InputXml, out OutputXml);

                if (RetStatus != null)
                    Welbeza.Solutions.Facade.CampaignManagerFacade.Common.Helper.PrepareErrorXML(RetStatus, "GetTreatmentList");
            }
            catch (Exception Ex)
            {
                RetStatus = Welbeza.Solutions.Facade.CampaignManagerFacade.Common.Helper.PrepareExceptionErrorXML(Ex, "GetTreatmentList");
            }
            finally
            {
                Welbeza.Solutions.Facade.CampaignManagerFacade.Common.Logger.WriteProfileLog("GetTreatmentList", "End");
            }

            return RetStatus;
        }

        /// <summary>
        /// Links treatments to an offer. TreatmentIDList goes into ELEMENTID exactly as given, so
        /// its format is whatever the service accepts.
        /// </summary>
        public String CreateElementForOffer(String OfferID, String TreatmentIDList)
        {
            String InputXml = null;
            String RetStatus = null;

            try
            {
                Welbeza.Solutions.Facade.CampaignManagerFacade.Common.Logger.WriteProfileLog("CreateElementForOffer", "Start");

                InputXml = "<INPUTXML>\r\n\t                            <TRANSACTION>True</TRANSACTION>\r\n\t                            <OPERATION>\r\n\t\t                            <OBJECTNAME>ENTITY</OBJECTNAME>\r\n\t\t                            <METHOD>CREATEDATA</METHOD>\r\n\t\t                            <PARAM Name='INPUTXML'>\r\n\t\t\t                            <OFFER>\r\n\t\t\t\t                            <ID>" + OfferID + "</ID>\r\n\t\t\t\t                            <ELEMENTID>" + TreatmentIDList + "</ELEMENTID>\r\n\t\t\t                            </OFFER>\r\n\t\t                            </PARAM>\r\n\t                            </OPERATION>\r\n                            </INPUTXML>";

                RetStatus = ALICMWebService.CreateElementForOffer(ref InputXml);

                if (RetStatus != null)
                    Welbeza.Solutions.Facade.CampaignManagerFacade.Common.Helper.PrepareErrorXML(RetStatus, "CreateElementForOffer");
            }
            catch (Exception Ex)
            {
                RetStatus = Welbeza.Solutions.Facade.CampaignManagerFacade.Common.Helper.PrepareExceptionErrorXML(Ex, "CreateElementForOffer");
            }
            finally
            {
                Welbeza.Solutions.Facade.CampaignManagerFacade.Common.Logger.WriteProfileLog("CreateElementForOffer", "End");
            }

            return RetStatus;
        }

        /// <summary>
        /// Mirror of CreateElementForOffer with DELETEDATA, removing the listed treatment links
        /// from the offer.
        /// </summary>
        public String DeleteElementForOffer(String OfferID, String TreatmentIDList)
        {
            String InputXml = null;
            String RetStatus = null;

            try
            {
                Welbeza.Solutions.Facade.CampaignManagerFacade.Common.Logger.WriteProfileLog("DeleteElementForOffer", "Start");
                InputXml = "<INPUTXML>\r\n\t                            <TRANSACTION>True</TRANSACTION>\r\n\t                            <OPERATION>\r\n\t\t                            <OBJECTNAME>ENTITY</OBJECTNAME>\r\n\t\t                            <METHOD>DELETEDATA</METHOD>\r\n\t\t                            <PARAM Name='INPUTXML'>\r\n\t\t\t                            <OFFER>\r\n\t\t\t\t                            <ID>" + OfferID + "</ID>\r\n\t\t\t\t                            <ELEMENTID>" + TreatmentIDList + "</ELEMENTID>\r\n\t\t\t                            </OFFER>\r\n\t\t                            </PARAM>\r\n\t                            </OPERATION>\r\n                            </INPUTXML>";
                RetStatus = ALICMWebService.DeleteElementForOffer(ref InputXml);

                if (RetStatus != null)
                    Welbeza.Solutions.Facade.CampaignManagerFacade.Common.Helper.PrepareErrorXML(RetStatus, "DeleteElementForOffer");
            }
            catch (Exception Ex)
            {
                RetStatus = Welbeza.Solutions.Facade.CampaignManagerFacade.Common.Helper.PrepareExceptionErrorXML(Ex, "DeleteElementForOffer");
            }
            finally
            {
                Welbeza.Solutions.Facade.CampaignManagerFacade.Common.Logger.WriteProfileLog("DeleteElementForOffer", "End");
            }

            return RetStatus;
        }

        /// <summary>
        /// Runs a test of the treatment against the chosen source (segment, extract template and/or
        /// explicit recipients) and returns the service's output in OutputXml.
        /// </summary>
        public String TestTreatment(String TreatmentID, TestTreatmentSourceType TestSourceType, String ExtractTemplateID, String SegmentID, String RecipientsXml, Int64 MaxCount, out String OutputXml)
        {
            String InputXml = null;
            String RetStatus = null;
            OutputXml = null;

            try
            {
                Welbeza.Solutions.Facade.CampaignManagerFacade.Common.Logger.WriteProfileLog("TestTreatment", "Start");

                // Only negative values are actually changed, since 0 maps to itself; for example
                // -5 is sent as 0.
                if (MaxCount <= 0)
                    MaxCount = 0;

                // The enum is sent as its numeric value. The ELEMENT is left open here so
                // recipients can be appended before it is closed.
                InputXml = "<INPUTXML>\r\n                                <TRANSACTION>True</TRANSACTION>\r\n                                <OPERATION>\r\n                                    <OBJECTNAME>ENTITY</OBJECTNAME>\r\n                                    <METHOD>GETDATA</METHOD>\r\n                                    <PARAM Name='INPUTXML'>\r\n\t                                    <ELEMENT>\r\n\t\t                                    <ID>" + TreatmentID + "</ID>\r\n                                            <SOURCETYPE>" + Convert.ToString(Convert.ToUInt64(TestSourceType)) + "</SOURCETYPE>\r\n\t\t\t\t                            <SEGMENTID>" + SegmentID + "</SEGMENTID>\r\n\t\t\t\t                            <TEMPLATEID>" + ExtractTemplateID + "</TEMPLATEID>\r\n\t\t\t\t                            <MAXIMUM>" + MaxCount.ToString() + "</MAXIMUM>";

                // RecipientsXml is appended raw inside ELEMENT, so it must already be a
                // well-formed XML fragment; null or empty adds nothing.
                if (String.IsNullOrEmpty(RecipientsXml) != true)
                    InputXml += RecipientsXml;

                InputXml += "</ELEMENT>\r\n                                    </PARAM>\r\n                                </OPERATION>\r\n                            </INPUTXML>";
                
                RetStatus = ALICMWebService.TestElementForEmail(ref InputXml, out OutputXml);

                if (RetStatus != null)
                    Welbeza.Solutions.Facade.CampaignManagerFacade.Common.Helper.PrepareErrorXML(RetStatus, "TestTreatment");
            }
            catch (Exception Ex)
            {
                RetStatus = Welbeza.Solutions.Facade.CampaignManagerFacade.Common.Helper.PrepareExceptionErrorXML(Ex, "TestTreatment");
            }
            finally
            {
                Welbeza.Solutions.Facade.CampaignManagerFacade.Common.Logger.WriteProfileLog("TestTreatment", "End");
            }

            return RetStatus;
        }
        /// <summary>
        /// Replaces a treatment's attachment content. It has no try/catch and no profile logging,
        /// so exceptions, including a NullReferenceException for a null ChannelType, reach the
        /// caller instead of becoming error XML.
        /// </summary>
        public String CopyTreatmentAttachments(String TreatmentID, String AttachmentFolderLocation, Boolean UseCognitoServerVirtualDirectoryPath, String CognitoTreatmentContentPath, String ChannelType)
        {
            String RetStatus = null;
            String DestinationFolderPath = null;
            String CognitoDestinationFilePath = null;
            Boolean IsEmailContent = false;
            RetStatus = GetTreatmentContentLocation(ChannelType, ref CognitoTreatmentContentPath, out IsEmailContent);
            if (RetStatus != null)
                return RetStatus; 
            
            DestinationFolderPath = CognitoTreatmentContentPath;

            // Email attachments go to TREATMENT_<id>\Attachments. Every other channel uses
            // TREATMENT_<id> itself.
            if (ChannelType.ToUpper() == "EMAIL") 
                DestinationFolderPath = DestinationFolderPath + "\\" + GetTreatmentFolderName(TreatmentID) + "\\Attachments";
            else
                DestinationFolderPath = DestinationFolderPath + "\\" + GetTreatmentFolderName(TreatmentID);

            // Clears the destination through the service before copying, even when the direct-copy
            // path is used. For non-email channels this clears the whole treatment folder.
            ALICMWebService.FileSystemDeleteFolder(DestinationFolderPath);

            if (UseCognitoServerVirtualDirectoryPath == true)
                RetStatus = CopyEmailContentToCognitoMachine(AttachmentFolderLocation, DestinationFolderPath, out CognitoDestinationFilePath);
            else
                RetStatus = CopyEmailContent(AttachmentFolderLocation, DestinationFolderPath, out CognitoDestinationFilePath);

            return RetStatus;
        }
        #endregion 

        #region Private Methods
        /// <summary>
        /// Copies a file or folder tree by describing it as FILECOLLECTION XML and handing that to
        /// the FileTransfer facade against the Cognito MTOM service URL. FirstFilePath reports the
        /// destination of the first file at the top level, and it decides whether anything is sent.
        /// Returns null on success, including when the source is empty, null or missing.
        /// </summary>
        String CopyEmailContentToCognitoMachine(String SourcePath, String DestinationFolderPath, out String FirstFilePath)
        {
            String RetStatus = null;
            String[] FilesCollection = null;
            Welbeza.Solutions.Facade.CommonFacade.FileTransfer ALFileTransferObj = null;
            StringBuilder FileCollectionXml = null;
            String Coll;
            FirstFilePath = null;
            try
            {
                if (String.IsNullOrEmpty(SourcePath) == false)
                {
                    FileCollectionXml = new StringBuilder(1024);

                    // A single file becomes one FILE entry. Path, name and destination all pass
                    // through TrimAndReplaceSpecialChars, but FirstFilePath is built from the raw
                    // values.
                    if (File.Exists(SourcePath))
                    {
                        FileCollectionXml.Append("<FILECOLLECTION>");
                        FileCollectionXml.Append("<FILE>");
                        FileCollectionXml.Append("<PATH>" + ALSpecialCharHandling.TrimAndReplaceSpecialChars(SourcePath) + "</PATH>");
                        FileCollectionXml.Append("<NAME>" + ALSpecialCharHandling.TrimAndReplaceSpecialChars(Path.GetFileName(SourcePath)) + "</NAME>");
                        FileCollectionXml.Append("<DESTINATIONPATH>" + ALSpecialCharHandling.TrimAndReplaceSpecialChars(DestinationFolderPath) + "\\" + ALSpecialCharHandling.TrimAndReplaceSpecialChars(Path.GetFileName(SourcePath)) + "</DESTINATIONPATH>");
                        FileCollectionXml.Append("</FILE>");
                        FileCollectionXml.Append("</FILECOLLECTION>");

                        FirstFilePath = DestinationFolderPath + "\\" + Path.GetFileName(SourcePath);
                    }
                    else if (Directory.Exists(SourcePath))
                    {
                        // Subfolders are handled first, each in its own recursive call and its own
                        // transfer batch. Each one's remote destination is cleared first, so stale
                        // files from an earlier staging do not remain.
                        foreach (String Path in Directory.GetDirectories(SourcePath))
                        {
                            String path = DestinationFolderPath + "\\" + Path.Substring(Path.LastIndexOf("\\") + 1);
                            ALICMWebService.FileSystemDeleteFolder(path);
                            RetStatus = CopyEmailContentToCognitoMachine(Path, path, out FirstFilePath);
                            // The first failing subfolder stops the whole copy, and later
                            // subfolders and this level's files are not sent.
                            if (RetStatus != null)
                                return RetStatus;
                        }

                        // Reset after recursion, so files found only in subfolders never count as
                        // this level's first file. A folder with files only in subfolders returns
                        // null here, which makes UpdateTreatment keep the source HTML path.
                        FirstFilePath = null;
                        FilesCollection = System.IO.Directory.GetFiles(SourcePath);
                        FileCollectionXml.Append("<FILECOLLECTION>");
                        foreach (String Path in FilesCollection)
                        {
                            String path = DestinationFolderPath + "\\" + Path.Substring(Path.LastIndexOf("\\") + 1);

                            FileCollectionXml.Append("<FILE>");
                            FileCollectionXml.Append("<PATH>" + ALSpecialCharHandling.TrimAndReplaceSpecialChars(Path) + "</PATH>");
                            FileCollectionXml.Append("<NAME>" + ALSpecialCharHandling.TrimAndReplaceSpecialChars(System.IO.Path.GetFileName(Path)) + "</NAME>");
                            FileCollectionXml.Append("<DESTINATIONPATH>" + ALSpecialCharHandling.TrimAndReplaceSpecialChars(path) + "</DESTINATIONPATH>");
                            FileCollectionXml.Append("</FILE>");
                            // Records the destination of the first entry returned by
                            // Directory.GetFiles. For source C:\t with files a.htm and b.png and
                            // destination D, it might be D\a.htm.
                            if (FirstFilePath == null)
                                FirstFilePath = path;
                        }
                        FileCollectionXml.Append("</FILECOLLECTION>");
                    }

                    // Nothing is sent unless at least one file was listed at this level, so an
                    // empty folder makes no service call.
                    if (FirstFilePath != null)
                    {
                        Coll = FileCollectionXml.ToString();
                        ALFileTransferObj = new Welbeza.Solutions.Facade.CommonFacade.FileTransfer(SessionID, UserID, TenantName, CurrentLanguage);
                        // File bytes go through a different service than the rest of this class:
                        // the MTOM service URL for the same tenant.
                        ALFileTransferObj.ToUseServiceURL = Welbeza.Solutions.Facade.CampaignManagerFacade.Common.Settings.GetCampaignManagerWebserviceUrl(TenantName, Welbeza.Solutions.Facade.CampaignManagerFacade.Common.Settings.ServiceName.CognitoMTOMService);
                        RetStatus = ALFileTransferObj.SaveFile(ref Coll);
                    }
                }
            }
            catch (Exception Ex)
            {
                RetStatus = Welbeza.Solutions.Facade.CampaignManagerFacade.Common.Helper.PrepareExceptionErrorXML(Ex, "CopyEmailContentToCognitoMachine");
            }
            return RetStatus;
        }
        /// <summary>
        /// Local counterpart of CopyEmailContentToCognitoMachine. It copies with File.Copy,
        /// creating folders as needed and overwriting existing files, and reports FirstFilePath the
        /// same way: the first top-level file, or null.
        /// </summary>
        String CopyEmailContent(String SourcePath, String DestinationFolderPath, out String FirstFilePath)
        {
            String RetStatus = null;
            String[] FilesCollection = null;
            FirstFilePath = null;

            try
            {
                if (String.IsNullOrEmpty(SourcePath) == false)
                {
                    if (File.Exists(SourcePath))
                    {
                        // For a single file the destination folder is created if missing, and the
                        // file keeps its name. For example C:\t\Email.htm to D gives D\Email.htm.
                        FirstFilePath = DestinationFolderPath + "\\" + SourcePath.Substring(SourcePath.LastIndexOf("\\") + 1);
                        if (!Directory.Exists(DestinationFolderPath))
                            Directory.CreateDirectory(DestinationFolderPath);
                        File.Copy(SourcePath, FirstFilePath, true);
                    }
                    else if (Directory.Exists(SourcePath))
                    {
                        foreach (String Path in Directory.GetDirectories(SourcePath))
                        {
                            String path = DestinationFolderPath + "\\" + Path.Substring(Path.LastIndexOf("\\") + 1);

                            // An existing destination subfolder is deleted with all its contents
                            // before recursing, so it ends up matching the source rather than
                            // merging with it.
                            if (Directory.Exists(path))
                                Directory.Delete(path, true);


                            RetStatus = CopyEmailContent(Path, DestinationFolderPath + "\\" + Path.Substring(Path.LastIndexOf("\\") + 1), out FirstFilePath);
                            // A recursive failure returns at once, and files at this level are not
                            // copied.
                            if (RetStatus != null)
                                return RetStatus;
                        }
                        // Same reset as in the remote copy: only files directly in SourcePath can
                        // set FirstFilePath.
                        FirstFilePath = null;
                        FilesCollection = System.IO.Directory.GetFiles(SourcePath);
                        // Created even when the folder has no files, so an empty source still
                        // leaves an empty destination folder.
                        if (!Directory.Exists(DestinationFolderPath))
                            Directory.CreateDirectory(DestinationFolderPath);

                        foreach (String Path in FilesCollection)
                        {
                            String path = DestinationFolderPath + "\\" + Path.Substring(Path.LastIndexOf("\\") + 1);

                            File.Copy(Path, path, true);
                            // The first path returned by Directory.GetFiles sets FirstFilePath;
                            // all files are still copied.
                            if (FirstFilePath == null)
                                FirstFilePath = path;
                        }
                    }
                }
            }
            catch (Exception Ex)
            {
                RetStatus = Welbeza.Solutions.Facade.CampaignManagerFacade.Common.Helper.PrepareExceptionErrorXML(Ex, "CopyEmailContent");
            }
            return RetStatus;
        }

        /// <summary>
        /// Builds the per-treatment folder name used by both update and attachment copying. For
        /// example ID 42 gives TREATMENT_42, and a null ID gives TREATMENT_.
        /// </summary>
        String GetTreatmentFolderName(String TreatmentID)
        {
            String FolderneName = null;
            FolderneName = "TREATMENT_" + TreatmentID;

            return FolderneName;
        }

        /// <summary>
        /// Maps the channel to its content root and flags email content, and it runs before any
        /// folder path is built. It is matched after ToUpper, so "Email" and "EMAIL" are treated
        /// alike. A null ChannelType throws.
        /// </summary>
        String GetTreatmentContentLocation(String ChannelType, ref String CognitoTreatmentContentPath, out Boolean IsEmailContent)
        {
            String RetStatus = null;
            IsEmailContent = false;
            switch (ChannelType.ToUpper())
            {
                // Email keeps the caller's path unchanged; only the flag is set.
                case "EMAIL":
                    IsEmailContent = true;
                    break;
                case "DIRECT MAIL":
                    // Direct mail and telemarketing take their root from the service, replacing
                    // whatever the caller passed. Any non-null status from GetPath is returned as
                    // the error.
                    RetStatus = ALICMWebService.GetPath("DIRECTMAILCONTENTPATH", out CognitoTreatmentContentPath);
                    break;
                case "TELEMARKETING":
                    RetStatus = ALICMWebService.GetPath("TELEMARKETINGCONTENTPATH", out CognitoTreatmentContentPath);
                    break;
            }
            return RetStatus;
        }
        #endregion 
    }
}
