/*
 * Coordinates campaign and campaign-folder work across two stores: local records reached through
 * the Campaign, Folder and Helper objects, and an external campaign engine reached through the
 * CognitoDataAccess Campaign, Folder and Manager objects. Most public methods first look up the
 * engine ID linked to a local ID, act on the engine, and then write the local record. When a local
 * create fails after the engine object was made, the engine object is deleted again. Most calls
 * return null on success and an error XML string on failure, with results passed back through out
 * or ref parameters, so each step runs only when the previous string is null. Folder trees are
 * built by running folder and campaign lists through CampaignTree.xslt, and the analytics calls
 * forward straight to the engine.
 */
#region NameSpaces

using System;
using System.Text;
using System.Data.SqlClient;
using System.Xml;
using System.Xml.Xsl;
using System.Xml.XPath;
using System.IO;
using Welbeza.Solutions.Facade.CampaignManagerFacade.DataAccess;
using Welbeza.Solutions.Facade.CampaignManagerFacade.Common;
using Welbeza.Solutions.Facade.CommonFacade;

#endregion

namespace Welbeza.Solutions.Facade.CampaignManagerFacade.CampaignManager
{
    /// <summary>
    /// Holds one data-access object per store, all built in the constructor from the same session,
    /// user, tenant and language values, so each instance acts for a single caller session.
    /// </summary>
    public class CampaignFacade : BaseFacade
    {

        #region Constants

        /// <summary>
        /// Put in front of the engine folder ID passed to engine campaign create and update, so
        /// engine folder ID 42 is sent as B42.
        /// </summary>
        private const string CognitoCampaignFolderPreFix = "B";
        /// <summary>
        /// Folder type code sent with every engine folder create, update and delete made by this
        /// class.
        /// </summary>
        private const string CognitoCampaignFolderType = "10";
        private const string CognitoCampaignTreeRootFolderID = "1";
        private const string CognitoCampaignTreeRootFolderName = "Marketing Campaigns";

        /// <summary>
        /// Hierarchy type used to fetch the campaign folder tree; the same literal is written into
        /// the root folder that CreateCampaignFoldeRoot creates.
        /// </summary>
        public const string CampaignFolderTreeType = "CAMPAIGNTREE";
        public const string CampaignFolderRootFolderName = "Marketing Campaigns";
        /// <summary>
        /// Passed unchanged to the engine when a campaign is scheduled.
        /// </summary>
        public enum CampaignScheduleType : int
        {
            RunOnce = 1,
            RunBetween = 2
        }

        /// <summary>
        /// Repeat cycle passed unchanged to the engine together with RunFrequency and Weekdays.
        /// </summary>
        public enum CampaignScheduleCycle : int
        {
            Daily = 1,
            Weekly = 2,
            Monthly = 3
        }

        /// <summary>
        /// Chooses which path GetCognitoFolderPath resolves: EmailContent comes from
        /// TreatmentSettings, and the other values come from the engine through a key string.
        /// </summary>
        public enum CampaignFolderPath : int
        {
            CognitoInstallation = 0,
            EmailContent = 1,
            DirectMailContent = 2,
            TelemarketingContent = 3,
            DefaultOutPut = 4
        }

        /// <summary>
        /// The numeric values match the RESTRICTIONS field read in GetCognitoCampaignDetails, where
        /// Enum.GetName turns 1 into OncePerMarketingOffer and 2 into OncePerMarketingCampaign.
        /// </summary>
        public enum CampaignIndividualsInclusionRule : int
        {
            None = 0,
            OncePerMarketingOffer = 1,
            OncePerMarketingCampaign = 2
        }

        #endregion

        #region Private Members

        /// <summary>
        /// Engine data-access objects; the constructor leaves these three null when
        /// Helper.IsCampaignManagerSupported() returns false.
        /// </summary>
        private CognitoDataAccess.Campaign CognitoCampaignObject = null;
        private CognitoDataAccess.Folder CognitoFolderObject = null;
        private CognitoDataAccess.Manager CognitoManagerObject = null;
        /// <summary>
        /// Used only for the hierarchical search that counts the campaigns in a folder.
        /// </summary>
        private Common.Helper HelperObj = null;

        /// <summary>
        /// Local-store access for campaigns, including the lookup from a local campaign ID to its
        /// engine campaign ID.
        /// </summary>
        private Campaign CampaignObject = null;
        /// <summary>
        /// Local-store access for folders, including the lookup of the engine folder ID linked to a
        /// local folder.
        /// </summary>
        private Folder FolderObject = null;

        #endregion
        #region Properties
        /// <summary>
        /// Backing field for CampaignSettings; stays null until the property is first read.
        /// </summary>
        private CampaignSettings m_CampaignSettings = null;

        /// <summary>
        /// Built on first read from the tenant and solution names and reused afterwards; the
        /// analytics methods read IncludeClicksOfUnsubscribedUsers from it.
        /// </summary>
        public CampaignSettings CampaignSettings
        {
            get
            {
                if (this.m_CampaignSettings == null)
                {
                    this.m_CampaignSettings = new CampaignSettings(
                        this.TenantName, this.SolutionName);
                }

                return this.m_CampaignSettings;
            }
        }
        #endregion

        #region Constructors

        /// <summary>
        /// Passes the full session context to BaseFacade and builds each data-access object from
        /// the session, user, tenant and language only; SolutionName and ThemeName reach this class
        /// through the base members.
        /// </summary>
        public CampaignFacade(string SessionID, string UserID, string TenantName, 
            string CurrentLanguage, string SolutionName, string ThemeName)
            : base(SessionID, UserID, TenantName, CurrentLanguage, SolutionName, ThemeName)
        {
            // The engine objects exist only when campaign manager support is on, while the local
            // Helper, Campaign and Folder objects are always created, so methods that reach the
            // engine depend on that support.
            if (Helper.IsCampaignManagerSupported())
            {
                CognitoCampaignObject = new CognitoDataAccess.Campaign(SessionID,
                UserID, TenantName, CurrentLanguage);
                CognitoFolderObject = new CognitoDataAccess.Folder(SessionID,
                    UserID, TenantName, CurrentLanguage);
                CognitoManagerObject = new CognitoDataAccess.Manager(SessionID,
                    UserID, TenantName, CurrentLanguage);
            }
            HelperObj = new Helper(SessionID, UserID, TenantName, CurrentLanguage);

            CampaignObject = new Campaign(SessionID,
                UserID, TenantName, CurrentLanguage);
            FolderObject = new Folder(SessionID,
                UserID, TenantName, CurrentLanguage);
        }

        #endregion

        #region Folder Related API

        /// <summary>
        /// Creates a folder under ParentFolderID in the engine and returns its engine ID through
        /// CognitoFolderID; exceptions become error XML tagged with the method name, so callers
        /// only need to check the returned string.
        /// </summary>
        private string CreateCognitoCampaignFolder(string CognitoCampaignFolderName,
            string ParentFolderID, out string CognitoFolderID)
        {
            string ErrorXml = null;
            // Set before the try so the out parameter has a value even when the engine call
            // throws.
            CognitoFolderID = null;

            try
            {
                ErrorXml = CognitoFolderObject.CreateFolder(CognitoCampaignFolderName,
                    ParentFolderID, CognitoCampaignFolderType, out CognitoFolderID);

                return ErrorXml;
            }
            catch (Exception ex)
            {
                return Welbeza.Solutions.Facade.CampaignManagerFacade.Common.Helper.PrepareExceptionErrorXML(ex, 
                    "CreateCognitoCampaignFolder");
            }
        }

        /// <summary>
        /// Renames an engine folder; the engine call takes the ID first and the new name second,
        /// the reverse of this method's parameter order.
        /// </summary>
        private string UpdateCognitoCampaignFolder(string NewCognitoCampaignFolderName, string CognitoFolderID)
        {
            string ErrorXml = null;
            try
            {
                ErrorXml = CognitoFolderObject.UpdateFolder(CognitoFolderID,
                    NewCognitoCampaignFolderName, CognitoCampaignFolderType);

                return ErrorXml;
            }
            catch (Exception ex)
            {
                return Welbeza.Solutions.Facade.CampaignManagerFacade.Common.Helper.PrepareExceptionErrorXML(ex, 
                    "UpdateCognitoCampaignFolder");
            }
        }

        /// <summary>
        /// Deletes the engine folder with the campaign folder type; CreateCampaignFolder also calls
        /// it to undo an engine folder when the local create fails.
        /// </summary>
        private string DeleteCognitoCampaignFolder(string CognitoFolderID)
        {
            string ErrorXml = null;
            try
            {
                ErrorXml = CognitoFolderObject.DeleteFolder(CognitoFolderID, CognitoCampaignFolderType);

                return ErrorXml;
            }
            catch (Exception ex)
            {
                return Welbeza.Solutions.Facade.CampaignManagerFacade.Common.Helper.PrepareExceptionErrorXML(ex, 
                    "DeleteCognitoCampaignFolder");
            }
        }

        #endregion

        #region Campaign Schema Details Related API

        /// <summary>
        /// Creates the engine campaign in the given engine folder; CampaignDetails carries the
        /// configuration XML in and may be rewritten by the engine call, and the new engine ID
        /// comes back through CognitoCampaignID.
        /// </summary>
        private string CreateCognitoCampaign(string CognitoCampaignName,
            string CognitoCampaignDescription, string CampaignCode,
            CampaignIndividualsInclusionRule CampaignIndividualsInclusionRule,
            string FolderID, ref string CampaignDetails, out string CognitoCampaignID)
        {
            string ErrorXml = null;
            CognitoCampaignID = null;
            try
            {
                // The engine receives the folder reference with the B prefix, so engine folder 42
                // is sent as B42; only the local copy of the parameter changes.
                FolderID = CognitoCampaignFolderPreFix + FolderID; 
                ErrorXml = CognitoCampaignObject.CreateCampaign(CognitoCampaignName, CognitoCampaignDescription,
                    CampaignCode, CampaignIndividualsInclusionRule, FolderID, ref CampaignDetails, out CognitoCampaignID);

                return ErrorXml;
            }
            catch (Exception ex)
            {
                return Welbeza.Solutions.Facade.CampaignManagerFacade.Common.Helper.PrepareExceptionErrorXML(ex, 
                    "CreateCognitoCampaign");
            }
        }

        /// <summary>
        /// Same argument handling as CreateCampaign on the engine side, except that it targets an
        /// existing engine campaign and returns no new ID.
        /// </summary>
        private string UpdateCognitoCampaign(string CognitoCampaignID, string CognitoCampaignName,
            string CognitoCampaignDescription, string CampaignCode,
            CampaignIndividualsInclusionRule CampaignIndividualsInclusionRule,
            string FolderID, ref string CampaignDetails)
        {
            string ErrorXml = null;
            try
            {
                // Uses the same B prefix as CreateCognitoCampaign, so create and update name
                // engine folders in the same form.
                FolderID = CognitoCampaignFolderPreFix + FolderID;
                ErrorXml = CognitoCampaignObject.UpdateCampaign(CognitoCampaignID, CognitoCampaignName, CognitoCampaignDescription,
                    CampaignCode, CampaignIndividualsInclusionRule, FolderID, ref CampaignDetails);

                return ErrorXml;
            }
            catch (Exception ex)
            {
                return Welbeza.Solutions.Facade.CampaignManagerFacade.Common.Helper.PrepareExceptionErrorXML(ex, 
                    "UpdateCognitoCampaign");
            }
        }

        /// <summary>
        /// DeleteHistory is passed through unchanged; the undo deletes in CreateCampaign and
        /// CopyCampaign pass false.
        /// </summary>
        private string DeleteCognitoCampaign(string CognitoCampaignID,bool DeleteHistory)
        {
            string ErrorXml = null;
            try
            {
                ErrorXml = CognitoCampaignObject.DeleteCampaign(CognitoCampaignID, DeleteHistory);

                return ErrorXml;
            }
            catch (Exception ex)
            {
                return Welbeza.Solutions.Facade.CampaignManagerFacade.Common.Helper.PrepareExceptionErrorXML(ex, 
                    "DeleteCognitoCampaign");
            }
        }

        /// <summary>
        /// Reads the engine campaign and parses it into an XmlDocument; CampaignXmlDoc stays null
        /// when the engine reports an error or returns empty text, so callers must test both the
        /// string and the document.
        /// </summary>
        private string GetCognitoCampaignByID(string CognitoCampaignID, out XmlDocument CampaignXmlDoc)
        {
            string ErrorXml = null;
            string CampaignXml = null;
            CampaignXmlDoc = null;
            try
            {
                ErrorXml = CognitoCampaignObject.GetCampaignByID(CognitoCampaignID, out CampaignXml);
                // A null error with empty text is still a success, so the method returns null
                // while the document stays null.
                if ((ErrorXml == null) && (!string.IsNullOrEmpty(CampaignXml)))
                {
                    CampaignXmlDoc = new XmlDocument();
                    CampaignXmlDoc.LoadXml(CampaignXml);
                }
                return ErrorXml;
            }
            catch (Exception ex)
            {
                return Welbeza.Solutions.Facade.CampaignManagerFacade.Common.Helper.PrepareExceptionErrorXML(ex, 
                    "GetCognitoCampaignByID");
            }
        }

        /// <summary>
        /// Forwards every schedule argument unchanged and returns the engine's task list XML
        /// through ScheduleTaskListXml.
        /// </summary>
        private string ScheduleCognitoCampaign(string CognitoCampaignID, CampaignScheduleType ScheduleType, CampaignScheduleCycle ScheduleCycle,
            long RunFrequency, string Weekdays, DateTime StartDateTime, DateTime EndtDate, out string ScheduleTaskListXml)
        {
            string ErrorXml = null;
            ScheduleTaskListXml = null;
            try
            {
                ErrorXml = CognitoCampaignObject.ScheduleCampaign(CognitoCampaignID, ScheduleType, ScheduleCycle, RunFrequency, Weekdays,
                    StartDateTime, EndtDate, out ScheduleTaskListXml);

                return ErrorXml;
            }
            catch (Exception ex)
            {
                return Helper.PrepareExceptionErrorXML(ex, "ScheduleCognitoCampaign");
            }
        }

        /// <summary>
        /// Returns the engine's execution task list for one approval cycle; ApprovalCycleNumber
        /// passes through as text.
        /// </summary>
        private string GetCognitoCampaignExecutionTaskList(string CognitoCampaignID,
            string ApprovalCycleNumber, out string ScheduleTaskListXml)
        {
            string ErrorXml = null;
            ScheduleTaskListXml = null;
            try
            {
                ErrorXml = CognitoCampaignObject.GetCampaignExecutionTaskList(CognitoCampaignID,
                    ApprovalCycleNumber, out ScheduleTaskListXml);

                return ErrorXml;
            }
            catch (Exception ex)
            {
                return Welbeza.Solutions.Facade.CampaignManagerFacade.Common.Helper.PrepareExceptionErrorXML(ex, 
                    "GetCognitoCampaignExecutionTaskList");
            }
        }

        /// <summary>
        /// Loads the local campaign, then, if it has an engine campaign ID, fills
        /// CAMPAIGNCONFIGURATIONXML with the engine's CAMPAIGN/OFFERS element, so callers see the
        /// offers as the engine holds them.
        /// </summary>
        public string GetCampaignByID(string CampaignID, bool GetCampaignFolderDetails, 
            out XmlDocument CampaignXmlDoc)
        {
            string ErrorXml = null;
            string CampaignXml = null;
            string CognitoCampaignID = null;
            XmlDocument CognitoCampaignXmlDoc = null;
            CampaignXmlDoc = null;
            try
            {
                //Get campaign details for db
                ErrorXml = CampaignObject.GetCampaignByID(CampaignID, GetCampaignFolderDetails, false,
                    out CampaignXml);

                //Get campaign selected offer information from XML
                if (ErrorXml == null)
                {
                    // Built only on local success; if the engine read then fails, the engine error
                    // is returned while CampaignXmlDoc still holds the local data.
                    CampaignXmlDoc = new XmlDocument();
                    CampaignXmlDoc.LoadXml(CampaignXml);

                    // A campaign without CAMPAIGNCOGNITOCAMPAIGNID has no engine counterpart and
                    // is returned as stored locally.
                    if (CampaignXmlDoc.DocumentElement.SelectSingleNode("CAMPAIGN/CAMPAIGNCOGNITOCAMPAIGNID") != null)
                        CognitoCampaignID = CampaignXmlDoc.DocumentElement.SelectSingleNode(
                            "CAMPAIGN/CAMPAIGNCOGNITOCAMPAIGNID").InnerText;

                    if (!string.IsNullOrEmpty(CognitoCampaignID))
                    {
                        //Get campaign details from Cognito
                        ErrorXml = GetCognitoCampaignByID(CognitoCampaignID, out CognitoCampaignXmlDoc);
                        if ((ErrorXml == null) && (CognitoCampaignXmlDoc != null))
                        {
                            //Get campaign selected offer details
                            if (CampaignXmlDoc.DocumentElement.SelectSingleNode("CAMPAIGN/CAMPAIGNCONFIGURATIONXML") != null )
                            {
                                // Replaces the children of the existing configuration node with
                                // the whole OFFERS element, giving CAMPAIGNCONFIGURATIONXML
                                // containing OFFERS and its offers.
                                CampaignXmlDoc.DocumentElement.SelectSingleNode(
                                    "CAMPAIGN/CAMPAIGNCONFIGURATIONXML").InnerXml =
                                            CognitoCampaignXmlDoc.DocumentElement.SelectSingleNode("CAMPAIGN/OFFERS").OuterXml;                            
                            }
                            else 
                            {
                                // When there is no configuration node, one is appended to CAMPAIGN
                                // by setting its InnerXml again, which reparses all the existing
                                // children together with the new element.
                                CampaignXmlDoc.DocumentElement.SelectSingleNode(
                                    "CAMPAIGN").InnerXml = CampaignXmlDoc.DocumentElement.SelectSingleNode(
                            "CAMPAIGN").InnerXml + "<CAMPAIGNCONFIGURATIONXML>" 
                            +  CognitoCampaignXmlDoc.DocumentElement.SelectSingleNode("CAMPAIGN/OFFERS").OuterXml  
                            + "</CAMPAIGNCONFIGURATIONXML>";
                            }
                                        
                        }
                    }
                }
                return ErrorXml;
            }
            catch (Exception ex)
            {
                return Welbeza.Solutions.Facade.CampaignManagerFacade.Common.Helper.PrepareExceptionErrorXML(ex, "GetCampaignByID");
            }
        }


        /// <summary>
        /// When CreateInCognitoSystem is set, creates the engine campaign first and records its ID
        /// in the local input, then creates the local campaign linked to FolderID and refreshes
        /// that folder's campaign count. CampaignInputXml must contain a closing CAMPAIGN tag,
        /// because both insertions are string replacements of that tag, and string.Replace changes
        /// every occurrence of it.
        /// </summary>
        public string CreateCampaign(string CampaignName, string CampaignDescription,
            string CampaignCode, CampaignIndividualsInclusionRule CampaignIndividualsInclusionRule,
            string FolderID, string CampaignConfigurationXml,
            ref string CampaignInputXml, bool CreateInCognitoSystem,
            out string CampaignID)
        {
            string ErrorXml = null;
            string CognitoFolderID = null;          
            string CognitoCampaignID = null;
            CampaignID = null;

            try
            {
                //Create campaign on Cognito
                if (CreateInCognitoSystem)
                {                   

                    //Get cognito folder ID
                    ErrorXml = FolderObject.GetCognitoFolderID(FolderID, out CognitoFolderID);
                    // The target folder must be linked to an engine folder; a lookup error and an
                    // empty link both end here with the same message.
                    if ((ErrorXml != null) || string.IsNullOrEmpty(CognitoFolderID))
                    {
                        return Welbeza.Solutions.Facade.CampaignManagerFacade.Common.Helper.PrepareErrorXML("<ERROR>Cognito Folder is not associated with this folder</ERROR>",
                            "CreateCampaign");
                    }
                    // Create Cognito campaign
                    ErrorXml = CreateCognitoCampaign(CampaignName, CampaignDescription, CampaignCode, CampaignIndividualsInclusionRule,
                        CognitoFolderID, ref CampaignConfigurationXml, out CognitoCampaignID);
                    // Inserts the engine ID just before the closing tag, so for engine ID 77 the
                    // input ends with CAMPAIGNCOGNITOCAMPAIGNID 77 followed by the closing
                    // CAMPAIGN tag.
                    if (ErrorXml == null)
                    {
                        //Update cognito campaign detail in local campaign
                        CampaignInputXml = CampaignInputXml.Replace("</CAMPAIGN>",
                       "<CAMPAIGNCOGNITOCAMPAIGNID>" + CognitoCampaignID + "</CAMPAIGNCOGNITOCAMPAIGNID></CAMPAIGN>");
                    }
                }

                // Adds a FOLDER_CAMPAIGN relation element with PARENTID='TRUE' and
                // DISASSOCIATE='FALSE' naming FolderID, which the local create uses to place the
                // new campaign in that folder.
                if (ErrorXml == null)
                {
                    //Create campaign in local
                    CampaignInputXml = CampaignInputXml.Replace("</CAMPAIGN>",
                        "<FOLDER_CAMPAIGN TYPE='RELATION' DISASSOCIATE='FALSE' PARENTID='TRUE'>" +
                        FolderID + "</FOLDER_CAMPAIGN></CAMPAIGN>");
                    // The local create may rewrite CampaignInputXml through ref, and the caller
                    // sees the final text including the inserted elements.
                    ErrorXml = CampaignObject.CreateCampaign(ref CampaignInputXml, out CampaignID);
                    // On local failure the engine campaign is deleted without history and the
                    // local error is returned, since the delete's own result is not kept; on
                    // success the folder recount supplies the return value.
                    if (ErrorXml != null)
                    {
                        //Delete cognito campaign if local campaign creation fails
                        DeleteCognitoCampaign(CognitoCampaignID,false);
                    }
                    else
                    {
                        //Update campaign count in folder
                        ErrorXml = UpdateCampaignFolderCampaignCount(FolderID);
                    }
                }

                return ErrorXml;
            }
            catch (Exception ex)
            {
                return Welbeza.Solutions.Facade.CampaignManagerFacade.Common.Helper.PrepareExceptionErrorXML(ex, 
                    "CreateCampaign");
            }
        }


        /// <summary>
        /// Updates the engine campaign when both the target folder and the campaign have engine
        /// links, then updates the local record. When the folder changes it first attaches the new
        /// folder and then detaches the old one, in two separate local updates.
        /// </summary>
        public string UpdateCampaign(string CampaignID, string CampaignName, string CampaignDescription,
                string CampaignCode, CampaignIndividualsInclusionRule CampaignIndividualsInclusionRule,
                string FolderID, string CampaignConfigurationXml, ref string CampaignInputXml)
        {
            string ErrorXml = null;
            string CognitoFolderID = null;
            string CognitoCampaignID = null;
            string CurrentFolderID = null;
            bool UpdateFolder = false;
            string FolderInputXml = null;
            try
            {
                //Get current folder ID of the campaign
                ErrorXml = CampaignObject.GetCampaignFolderID(
                    CampaignID, out CurrentFolderID);
                // A move is detected only when the current folder is known and differs from
                // FolderID, for example current folder 12 and FolderID 15.
                if ((ErrorXml == null) && (!string.IsNullOrEmpty(CurrentFolderID))
                    && (CurrentFolderID != FolderID))
                {
                    UpdateFolder = true;
                }

                //Get cognito folder ID
                ErrorXml = FolderObject.GetCognitoFolderID(FolderID, out CognitoFolderID);
                // The engine campaign ID is looked up only when the target folder is linked, so
                // campaigns in unlinked folders skip the engine update.
                if ((ErrorXml == null) && (!string.IsNullOrEmpty(CognitoFolderID)))
                {
                    //Get cognito campaign ID
                    ErrorXml = CampaignObject.GetCognitoCampaignID(
                    CampaignID, out CognitoCampaignID);
                }

                //Update Cognito Campaign
                if ((ErrorXml == null) && (!string.IsNullOrEmpty(CognitoCampaignID)))
                {
                    // Sends the target engine folder, so a folder move is carried to the engine
                    // side in the same call.
                    ErrorXml = UpdateCognitoCampaign(CognitoCampaignID, CampaignName, CampaignDescription,
                    CampaignCode, CampaignIndividualsInclusionRule, CognitoFolderID, ref CampaignConfigurationXml);
                }

                // Update campaign
                if (ErrorXml == null)
                {
                    if (UpdateFolder)
                    {
                        //update campaign folder
                        FolderInputXml = CampaignInputXml.Replace("</CAMPAIGN>",
                        "<FOLDER_CAMPAIGN TYPE='RELATION' DISASSOCIATE='FALSE' PARENTID='TRUE'>" +
                        FolderID + "</FOLDER_CAMPAIGN></CAMPAIGN>");
                        // Attaches the campaign to the new folder. Both updates are built from the
                        // original CampaignInputXml, so the detach input does not repeat the
                        // attach element.
                        ErrorXml = CampaignObject.UpdateCampaign(ref FolderInputXml);

                        //delete old mapping
                        if (ErrorXml == null)
                        {
                            // DISASSOCIATE='TRUE' with the previous folder ID detaches the old
                            // parent; this runs only after the attach succeeded, so a failed
                            // attach leaves the campaign in its old folder.
                            FolderInputXml = CampaignInputXml.Replace("</CAMPAIGN>",
                            "<FOLDER_CAMPAIGN TYPE='RELATION' DISASSOCIATE='TRUE' PARENTID='FALSE'>" +
                            CurrentFolderID + "</FOLDER_CAMPAIGN></CAMPAIGN>");
                            ErrorXml = CampaignObject.UpdateCampaign(ref FolderInputXml);
                        }
                    }
                    else
                    {
                        // When the campaign stays in its folder, the caller's input is sent as
                        // given and may be rewritten through ref.
                        ErrorXml = CampaignObject.UpdateCampaign(ref CampaignInputXml);
                    }
                }

                return ErrorXml;
            }
            catch (Exception ex)
            {
                return Welbeza.Solutions.Facade.CampaignManagerFacade.Common.Helper.PrepareExceptionErrorXML(ex, 
                    "UpdateCampaign");
            }
        }


        /// <summary>
        /// Deletes the engine campaign first, then the local campaign, and refreshes the count of
        /// the folder it was in; an engine failure stops before anything local is deleted.
        /// </summary>
        public string DeleteCampaign(string CampaignID, bool DeleteHistory)
        {
            string ErrorXml = null;
            string CognitoCampaignID = null;
            string DeleteInputXml = null;
            string FolderID = null;

            try
            {
                //Get cognito Campaign ID
                ErrorXml = CampaignObject.GetCognitoCampaignID(
                    CampaignID, out CognitoCampaignID);
                // Campaigns with no engine ID skip the engine step and go straight to the local
                // delete.
                if (ErrorXml == null && (!string.IsNullOrEmpty(CognitoCampaignID)))
                {
                    ErrorXml = DeleteCognitoCampaign(CognitoCampaignID, DeleteHistory);
                }

                //Delete campaign from local
                if (ErrorXml == null)
                {
                    //Get folderID
                    CampaignObject.GetCampaignFolderID(
                    CampaignID, out FolderID);
                
                
                
                    //Delete campaign
                    DeleteInputXml = "<CAMPAIGN><CAMPAIGNID>" + CampaignID + "</CAMPAIGNID></CAMPAIGN>";
                    // Minimal delete input naming only the campaign ID; the folder ID was read
                    // just above, before the record is removed, so the right folder can be
                    // recounted.
                    ErrorXml = CampaignObject.DeleteCampaign(ref DeleteInputXml);

                    //Update campaign count in folder
                    if ((ErrorXml == null) && (FolderID != null))
                    {
                        // Skipped when no folder ID was found; otherwise the recount result
                        // becomes the return value.
                        ErrorXml = UpdateCampaignFolderCampaignCount(FolderID);
                    }
                }

                return ErrorXml;
            }
            catch (Exception ex)
            {
                return Welbeza.Solutions.Facade.CampaignManagerFacade.Common.Helper.PrepareExceptionErrorXML(ex, 
                    "DeleteCampaign");
            }
        }

        /// <summary>
        /// Cancels the engine campaign linked to CampaignID; no local data is changed here.
        /// </summary>
        public string CancelCampaign(string CampaignID)
        {
            string ErrorXml = null;
            string CognitoCampaignID = null;

            try
            {
                //Get cognito Campaign ID
                ErrorXml = CampaignObject.GetCognitoCampaignID(
                    CampaignID, out CognitoCampaignID);
                if (ErrorXml == null)
                {
                    ErrorXml = CognitoCampaignObject.CancelCampaign(CognitoCampaignID);
                }               

                return ErrorXml;
            }
            catch (Exception ex)
            {
                return Welbeza.Solutions.Facade.CampaignManagerFacade.Common.Helper.PrepareExceptionErrorXML(ex, 
                    "CancelCampaign");
            }
        }

        /// <summary>
        /// Forwards to the local lookup; there is no try block, so exceptions from the call reach
        /// the caller.
        /// </summary>
        public string GetCognitoCampaignID(string CampaignID, out string CognitoCampaignID)
        {
            return CampaignObject.GetCognitoCampaignID(
                    CampaignID, out CognitoCampaignID);
        }

        /// <summary>
        /// Forwards the ID list to the engine's GetCampaignListByIDs with no lookup or exception
        /// handling.
        /// </summary>
        public string GetCognitoCampaignListByIDs(string CampaignIDList,
             out string CognitoCampaignID)
        {
                return CognitoCampaignObject.GetCampaignListByIDs(CampaignIDList,
                    out CognitoCampaignID);
        }
        

        #endregion

        #region Copy Campaign

            /// <summary>
            /// With CreateInCognitoSystem set, reads the source engine campaign, creates a new
            /// engine campaign under the target engine folder with the source description, code,
            /// rule and offers, and then asks the local store to copy the source campaign as
            /// directed by CopyCampaignEntityConfigXml. Finally it refreshes the target folder's
            /// count.
            /// </summary>
            public string CopyCampaign(string SourceCampaignID,
            string CampaignName, string FolderID,
            ref string NewCampaignInputXml,
            string CopyCampaignEntityConfigXml, bool CreateInCognitoSystem,
            out string CampaignID)
        {
            string ErrorXml = null;
            string CognitoFolderID = null;
            string SourceCognitoCampaignID = null;
            string SourceCognitoCampaignXml = null;
            string CognitoCampaignDescription = null;
            string CampaignCode = null;
            string CampaignRule = null;
            string CampaignConfigurationXml = null;

            CampaignID = null;

            try
            {
                //Create campaign on Cognito
                if (CreateInCognitoSystem)
                {
                    //Get cognito folder ID
                    ErrorXml = FolderObject.GetCognitoFolderID(FolderID, out CognitoFolderID);
                    // The target folder must be linked to an engine folder before anything is read
                    // from the source.
                    if ((ErrorXml != null) || string.IsNullOrEmpty(CognitoFolderID))
                    {
                        return Welbeza.Solutions.Facade.CampaignManagerFacade.Common.Helper.PrepareErrorXML("<ERROR>Cognito Folder is not associated with this folder</ERROR>",
                            "CopyCampaign");
                    }

                    //Get source cognito campaign ID
                    if (ErrorXml == null)
                    {
                        // A source without an engine ID is not an error; the later steps then run
                        // with a null description, code, rule and configuration.
                        ErrorXml = CampaignObject.GetCognitoCampaignID(SourceCampaignID,
                            out SourceCognitoCampaignID);
                    }

                    //Get source cognito campaign xml
                    if ((ErrorXml == null) && (!string.IsNullOrEmpty(SourceCognitoCampaignID)))
                    {
                        ErrorXml = CognitoCampaignObject.GetCampaignByID(SourceCognitoCampaignID,
                            out SourceCognitoCampaignXml);
                    }

                    //Get campaign details
                    if ((ErrorXml == null) && (!string.IsNullOrEmpty(SourceCognitoCampaignXml)))
                    {
                        // Offers and segments come back marked Operation='Create' and become the
                        // configuration sent for the new engine campaign.
                        GetCognitoCampaignDetails(SourceCognitoCampaignXml, out CognitoCampaignDescription,
                            out CampaignCode, out CampaignRule, out CampaignConfigurationXml);
                    }

                    // A null rule falls back to None; otherwise the enum name from
                    // GetCognitoCampaignDetails is parsed back, so OncePerMarketingCampaign
                    // becomes value 2.
                    if (ErrorXml == null)
                    {
                        // create cognito campaign
                        ErrorXml = CreateCognitoCampaign(CampaignName, CognitoCampaignDescription, CampaignCode,
                            (CampaignIndividualsInclusionRule)Enum.Parse(typeof(CampaignFacade.CampaignIndividualsInclusionRule),
                            CampaignRule ?? CampaignIndividualsInclusionRule.None.ToString()), CognitoFolderID, ref CampaignConfigurationXml, out SourceCognitoCampaignID);
                    }

                    // SourceCognitoCampaignID now holds the new engine campaign's ID, and that ID
                    // is written into the new local input.
                    if (ErrorXml == null)
                    {
                        //Update cognito campaign detail in campaign
                        NewCampaignInputXml = NewCampaignInputXml.Replace("</CAMPAIGN>",
                       "<CAMPAIGNCOGNITOCAMPAIGNID>" + SourceCognitoCampaignID + "</CAMPAIGNCOGNITOCAMPAIGNID></CAMPAIGN>");
                    }
                }

                if (ErrorXml == null)
                {
                    // The local copy reads from SourceCampaignID and writes the new record from
                    // NewCampaignInputXml, which it may rewrite through ref.
                    ErrorXml = CampaignObject.CopyCampaign(SourceCampaignID,
                        ref NewCampaignInputXml, CopyCampaignEntityConfigXml, out CampaignID);

                    // If the local copy fails, the engine campaign just created is deleted.
                    // The copy error is still returned.
                    if (ErrorXml != null)
                    {
                        DeleteCognitoCampaign(SourceCognitoCampaignID, false);
                    }
                    else
                    {
                        //Update campaign count in folder
                        ErrorXml = UpdateCampaignFolderCampaignCount(FolderID);
                    }
                }

                return ErrorXml;
            }
            catch (Exception ex)
            {
                return Welbeza.Solutions.Facade.CampaignManagerFacade.Common.Helper.PrepareExceptionErrorXML(ex, 
                    "CopyCampaign");
            }
        }
       

        #endregion

        #region Services

        /// <summary>
        /// Returns null on success with the path in the out parameter. Engine-backed keys return
        /// the engine call's own result directly, while the email path comes from TreatmentSettings
        /// without touching the engine.
        /// </summary>
        public string GetCognitoFolderPath(CampaignFolderPath Key,
            out string CognitoTreatmentContentPath )
        {
            TreatmentSettings TreatmentObject = null;
            CognitoTreatmentContentPath = null;

            try
            {
                switch (Key)
                {
                    case CampaignFolderPath.CognitoInstallation:                        
                        return this.CognitoCampaignObject.GetFolderPath("INSTALLATIONPATH",
                            out CognitoTreatmentContentPath);
                    case CampaignFolderPath.EmailContent:
                        // Built on each call from the tenant and solution names; after the break
                        // the method reaches the final return of null.
                        TreatmentObject = new TreatmentSettings(this.TenantName, this.SolutionName);
                        CognitoTreatmentContentPath = TreatmentObject.EmailContentPath;                      
                        break;
                    case CampaignFolderPath.DirectMailContent:
                        return this.CognitoCampaignObject.GetFolderPath("DIRECTMAILCONTENTPATH",
                            out CognitoTreatmentContentPath);
                    case CampaignFolderPath.TelemarketingContent:
                        return this.CognitoCampaignObject.GetFolderPath("TELEMARKETINGCONTENTPATH",
                            out CognitoTreatmentContentPath);
                    case CampaignFolderPath.DefaultOutPut:
                        return this.CognitoCampaignObject.GetFolderPath("OUTPUTCONTENTPATH",
                            out CognitoTreatmentContentPath);
                }
            }
            catch (Exception ex)
            {
                return Welbeza.Solutions.Facade.CampaignManagerFacade.Common.Helper.PrepareExceptionErrorXML(ex, "GetCognitoFolderPath");
            }
            // Reached after EmailContent and for a Key outside the enum, where the path stays
            // null.
            return null;
        }

        #endregion 

        #region Data Access Layer

        #region Campaign Folders



        /// <summary>
        /// Works like CreateCampaign but for folders: creates the engine folder under the parent's
        /// engine folder, stores its ID in FOLDERREFERENCEENTITYID of the local input, then creates
        /// the local folder. FolderInputXml must contain a closing FOLDER tag for that insertion.
        /// </summary>
        public string CreateCampaignFolder(string CampaignFolderName,
            string ParentFolderID, ref string FolderInputXml, bool CreateInCognitoSystem,
            out string FolderID)
        {
            string ErrorXml = null;
            string CognitoFolderID = null;
            string CognitoFolderinkID = null; 
            FolderID = null;

            try
            {
                //Create campaign folder on Cognito
                if (CreateInCognitoSystem)
                {                
                    //Get cognito folder ID of the parent folder
                    ErrorXml = FolderObject.GetCognitoFolderID(ParentFolderID, out CognitoFolderID);
                    // The parent must be linked to an engine folder; a lookup error and an empty
                    // link give the same message.
                    if ((ErrorXml != null) || string.IsNullOrEmpty(CognitoFolderID))
                    {
                        return Welbeza.Solutions.Facade.CampaignManagerFacade.Common.Helper.PrepareErrorXML("<ERROR>Cognito Folder is not associated with this folder</ERROR>",
                            "CreateCampaign");
                    }

                    // create cognito campaign folder 
                    ErrorXml = CreateCognitoCampaignFolder(CampaignFolderName, CognitoFolderID, 
                        out CognitoFolderinkID);
                    // The engine folder ID is inserted before the closing FOLDER tag only when the
                    // engine create succeeded.
                    if (ErrorXml == null)
                    {
                        //Update cognito folder detail in local folder
                        FolderInputXml = FolderInputXml.Replace("</FOLDER>",
                       "<FOLDERREFERENCEENTITYID>" + CognitoFolderinkID + "</FOLDERREFERENCEENTITYID></FOLDER>");
                    }
                }

                // Runs when the engine step succeeded or was not requested; ParentFolderID places
                // the new local folder.
                if (ErrorXml == null)
                {
                    //Create folder in local
                    ErrorXml = FolderObject.CreateFolder(ParentFolderID, ref FolderInputXml, out FolderID);
                    // If the local create fails, the engine folder is deleted and the local
                    // error is still returned.
                    if (ErrorXml != null)
                    {
                        //Delete cognito folder if local folder creation fails
                        DeleteCognitoCampaignFolder(CognitoFolderinkID);
                    }
                }                

                return ErrorXml;
            }
            catch (Exception ex)
            {
                return Welbeza.Solutions.Facade.CampaignManagerFacade.Common.Helper.PrepareExceptionErrorXML(ex, 
                    "CreateCampaignFolder");
            }
        }

        /// <summary>
        /// Renames the engine folder when one is linked, then updates the local folder from
        /// FolderInputXml. NewCampaignFolderName reaches only the engine, so the local name change
        /// must already be in the input XML.
        /// </summary>
        public string UpdateCampaignFolder(string NewCampaignFolderName, string FolderID,
            ref string FolderInputXml)
        {
            string ErrorXml = null;
            string CognitoFolderID = null;

            try
            {
                //Get cognito folder ID
                ErrorXml = FolderObject.GetCognitoFolderID(FolderID, out CognitoFolderID);

                //Update Cognito Folder
                if ((ErrorXml == null) && (!string.IsNullOrEmpty(CognitoFolderID)))
                {
                    // An engine rename failure stops the local update, so the two stores are not
                    // left with different names.
                    ErrorXml = UpdateCognitoCampaignFolder(NewCampaignFolderName, CognitoFolderID);
                }

                // Update folder
                if (ErrorXml == null)
                {
                    ErrorXml = FolderObject.UpdateFolder(ref FolderInputXml);                  
                }

                return ErrorXml;
            }
            catch (Exception ex)
            {
                return Welbeza.Solutions.Facade.CampaignManagerFacade.Common.Helper.PrepareExceptionErrorXML(ex, 
                    "UpdateCampaignFolder");
            }
        }


        /// <summary>
        /// Deletes the linked engine folder first, then the local folder using minimal input that
        /// names only FolderID; an engine error leaves the local folder in place.
        /// </summary>
        public string DeleteCampaignFolder(string FolderID)
        {
            string ErrorXml = null;
            string CognitoFolderID = null;
            string InputXml = null;

            try
            {
                //Get cognito folder ID
                ErrorXml = FolderObject.GetCognitoFolderID(
                    FolderID, out CognitoFolderID);
                if (ErrorXml == null )
                {
                    if (!string.IsNullOrEmpty(CognitoFolderID))
                    {
                        ErrorXml = DeleteCognitoCampaignFolder(CognitoFolderID);     
                    }
                }

                //Delete folder from local
                if (ErrorXml == null)
                {
                    //Delete folder
                    InputXml = "<FOLDER><FOLDERID>" + FolderID + "</FOLDERID></FOLDER>";
                    ErrorXml = FolderObject.DeleteFolder(ref InputXml);
                }

                return ErrorXml;
            }
            catch (Exception ex)
            {
                return Welbeza.Solutions.Facade.CampaignManagerFacade.Common.Helper.PrepareExceptionErrorXML(ex, 
                    "DeleteCampaignFolder");
            }
        }


        #region UpdateCampaignFolderCampaignCount

        /// <summary>
        /// Counts the campaigns linked to a folder through FOLDER_CAMPAIGN with a hierarchical
        /// search and stores the number in that folder's FOLDERITEMCOUNT. CreateCampaign,
        /// DeleteCampaign and CopyCampaign call it after each local change.
        /// </summary>
        public string UpdateCampaignFolderCampaignCount(string CampaignParentFolderID)
        {
            string ErrorXml = null;
            StringBuilder InputXml = null;
            string CountXml = null;
            string FolderInputXml = null;
            XmlDocument CountXmlDocument = null;
            try
            {
                InputXml = new StringBuilder();
                // The session values fill the SESSIONINFO attributes, and the folder ID is the
                // FOLDERID filter value, matched through the FOLDER_CAMPAIGN relationship read
                // top-down.
                InputXml.AppendFormat(@"<SEARCH>
                                        <SESSIONINFO Language='{0}' TenantName='{1}' UserID='{2}' SessionID='{3}'/>
						                <TARGETOBJECT>CAMPAIGN</TARGETOBJECT>
						                <TARGETOBJECTTYPE>ENTITY</TARGETOBJECTTYPE>
										<THRESHOLD_COUNT>0</THRESHOLD_COUNT>
						                <TARGETENTITY>
							                <FILTERLIST>
								                <FILTER>
									                <EXPRESSION>FOLDERID</EXPRESSION>
									                <OPERATOR>EQUALTO</OPERATOR>
									                <EXPRESSIONVALUE>{4}</EXPRESSIONVALUE>
									                <ISCASESENSITIVE>False</ISCASESENSITIVE>
                                                    <RELATIONSHIPNAME IsParent='TOPDOWN'>FOLDER_CAMPAIGN</RELATIONSHIPNAME>
								                </FILTER>
							                </FILTERLIST>
						                </TARGETENTITY>
					                </SEARCH>",
                                CurrentLanguage, TenantName, UserID, SessionID, CampaignParentFolderID);

                // The count is read from ERRORINFORMATION/SEARCHRESULT_COUNT in the string that
                // this call returns.
                ErrorXml = this.HelperObj.GetHierarchialData(InputXml.ToString(), out CountXml);

                // A non-null result is parsed for the count, so SEARCHRESULT_COUNT 3 gives
                // FOLDERITEMCOUNT 3; a null result writes 0.
                if (ErrorXml != null)
                {
                    CountXmlDocument = new XmlDocument();
                    CountXmlDocument.LoadXml(ErrorXml);
                    FolderInputXml = @"<FOLDER>
                                    <FOLDERID>" + CampaignParentFolderID + @"</FOLDERID>
                                    <FOLDERITEMCOUNT>" +
                                CountXmlDocument.DocumentElement.SelectSingleNode("ERRORINFORMATION/SEARCHRESULT_COUNT").InnerText + @"</FOLDERITEMCOUNT>
                                  </FOLDER>";
                    ErrorXml = FolderObject.UpdateFolder(ref FolderInputXml);
                }
                else
                {

                    FolderInputXml = @"<FOLDER>
                                    <FOLDERID>" + CampaignParentFolderID + @"</FOLDERID>
                                    <FOLDERITEMCOUNT>0</FOLDERITEMCOUNT>
                                  </FOLDER>";
                    ErrorXml = FolderObject.UpdateFolder(ref FolderInputXml);
                }               
            }
            catch (Exception ex)
            {
                // Exceptions from parsing, the count lookup or the folder update become the
                // returned error XML.
                ErrorXml = Helper.PrepareExceptionErrorXML(ex, "UpdateCampaignFolderCampaignCount");
            }

            return ErrorXml;
        }

        #endregion   



        /// <summary>
        /// Returns the count directly rather than error XML; GetGrossCount is passed through
        /// unchanged.
        /// </summary>
        public int GetCampaignFolderItemCount(string FolderID, bool GetGrossCount)
        {
            return FolderObject.GetFolderItemCount(FolderID, GetGrossCount);
        }

        /// <summary>
        /// Loads the folder record that holds the campaign and parses it; the document stays null
        /// on error.
        /// </summary>
        public string GetCampaignParentFolderByID(string CampaignID, out XmlDocument SearchOutputXmlDoc)
        {
            string ErrorXml = null;
            string SearchOutputXml = null;
            SearchOutputXmlDoc = null;
            try
            {
                ErrorXml = CampaignObject.GetCampaignFolderByID(CampaignID, out SearchOutputXml);
                if (ErrorXml == null)
                {
                    SearchOutputXmlDoc = new XmlDocument();
                    SearchOutputXmlDoc.LoadXml(SearchOutputXml);
                }

                return ErrorXml;
            }
            catch (Exception ex)
            {
                return Helper.PrepareExceptionErrorXML(ex,
                    "GetCampaignParentFolderByID");
            }
        }
        /// <summary>
        /// Loads one folder, with its configuration when GetFolderConfiguration is set, and parses
        /// it; the document stays null on error.
        /// </summary>
        public string GetCampaignFolderByID(string FolderID, bool GetFolderConfiguration, out XmlDocument SearchOutputXmlDoc)
        {
            string ErrorXml = null;
            string SearchOutputXml = null;
            SearchOutputXmlDoc = null;
            try
            {
                ErrorXml = FolderObject.GetFolderByID(FolderID,
                    GetFolderConfiguration, false, out SearchOutputXml);
                if (ErrorXml == null)
                {
                    SearchOutputXmlDoc = new XmlDocument();
                    SearchOutputXmlDoc.LoadXml(SearchOutputXml);
                }

                return ErrorXml;
            }
            catch (Exception ex)
            {
                return Helper.PrepareExceptionErrorXML(ex,
                    "GetCampaignFolderByID");
            }
        }
        #endregion

        #region Folder Tree Hierarychy

        /// <summary>
        /// Fetches the whole CAMPAIGNTREE folder list, creates the root folder first when the list
        /// is empty and CreateIfNotFound is set, then renders it through CampaignTree.xslt as a
        /// fully loaded tree with icons, drag-and-drop and on-demand loading turned off.
        /// </summary>
        public string GetCampaignFolderTreeHierarchy(string TreePostBackType, string TreeSelectionMode,
            bool GetCampaignCount, bool CreateIfNotFound,out  XmlDocument TreeXmlDoc)
        {
            string ErrorXml = null;
            string InputXml = null;
            XmlDocument DBFolderListXmlDoc = null;
            string XSLTPath = null;
            XsltArgumentList FolderTreeXsltArgumentList = null;

            TreeXmlDoc = null;

            try
            {
                ErrorXml = FolderObject.GetFolderHierarchyTypeList(CampaignFolderTreeType,
                    false, out InputXml);
                if ((ErrorXml == null) && (!string.IsNullOrEmpty(InputXml)))
                {
                    DBFolderListXmlDoc = new XmlDocument();
                    DBFolderListXmlDoc.LoadXml(InputXml);

                    // An empty root element means there are no campaign folders yet; without
                    // CreateIfNotFound the empty list is still transformed.
                    if (DBFolderListXmlDoc.DocumentElement.ChildNodes.Count == 0)
                    {
                        if (CreateIfNotFound)
                        {
                            // After the root is created the list is fetched again, so the rendered
                            // tree includes it.
                            ErrorXml = CreateCampaignFoldeRoot();
                            if (ErrorXml == null)
                            {
                                ErrorXml = FolderObject.GetFolderHierarchyTypeList(CampaignFolderTreeType,
                                    false, out InputXml);
                                if ((ErrorXml == null) && (!string.IsNullOrEmpty(InputXml)))
                                {
                                    DBFolderListXmlDoc = new XmlDocument();
                                    DBFolderListXmlDoc.LoadXml(InputXml);
                                }
                            }
                        }
                    }

                    if (DBFolderListXmlDoc != null)
                    {
                        // Set up XSLT, Xslt args and perform transformation
                        XSLTPath = ALSolutionCommon.GetXSLTPath(this.TenantName, this.SolutionName)
                            + "CampaignTree.xslt";
                        // Parameters read by CampaignTree.xslt; the bool values go in as the text
                        // True or False, and Level 0 renders from the top of the hierarchy.
                        FolderTreeXsltArgumentList = new XsltArgumentList();
                        FolderTreeXsltArgumentList.AddParam("TenantName", "",
                            this.TenantName);
                        FolderTreeXsltArgumentList.AddParam("PostbackType", "",
                            TreePostBackType);
                        FolderTreeXsltArgumentList.AddParam("SelectionMode", "",
                            TreeSelectionMode);
                        FolderTreeXsltArgumentList.AddParam("GetOnDemand", "",
                            "false");
                        FolderTreeXsltArgumentList.AddParam("UseIcons", "",
                            "false");
                        FolderTreeXsltArgumentList.AddParam("ThemeName", "", ThemeName);
                        FolderTreeXsltArgumentList.AddParam("EnableDragDrop", "",
                            "false");
                        FolderTreeXsltArgumentList.AddParam("Level", "",
                            "0");
                        FolderTreeXsltArgumentList.AddParam("DisplayCampaignCount", "",
                            GetCampaignCount.ToString());

                        ErrorXml = Helper.XsltTransformation(ref DBFolderListXmlDoc, XSLTPath,
                            FolderTreeXsltArgumentList, out TreeXmlDoc);
                        // After the transformation, the first child of the tree root gets fixed
                        // attributes, here with Selectionmode set to None and PostbackType set to
                        // Select, whatever was passed in.
                        if ((ErrorXml == null) && (TreeXmlDoc != null))
                        {
                            ((XmlElement)TreeXmlDoc.DocumentElement.FirstChild).SetAttribute(
                                "GetDataOnDemand", "false");
                            ((XmlElement)TreeXmlDoc.DocumentElement.FirstChild).SetAttribute(
                                "Selectionmode", "None");
                            ((XmlElement)TreeXmlDoc.DocumentElement.FirstChild).SetAttribute(
                                "PostbackType", "Select");
                        }
                    }
                }
                return ErrorXml;
            }
            catch (Exception ex)
            {
                return Welbeza.Solutions.Facade.CampaignManagerFacade.Common.Helper.PrepareExceptionErrorXML(ex, 
                    "GetCampaignFolderTreeHierarchy");
            }
        }

        /// <summary>
        /// Creates the top folder named Marketing Campaigns in the CAMPAIGNTREE hierarchy with no
        /// parent and FOLDERREFERENCEENTITYID 1; the new folder ID is not passed back to the
        /// caller.
        /// </summary>
        private string CreateCampaignFoldeRoot()
        {
            string ErrorXml = null;
            string InputXml = null;
            string FolderID = null;
            try
            {
                InputXml = @"<FOLDER>
                                    <FOLDERNAME>Marketing Campaigns</FOLDERNAME>
                                    <FOLDERHIERARCHYTYPE>CAMPAIGNTREE</FOLDERHIERARCHYTYPE>
                                    <FOLDERREFERENCEENTITYID>1</FOLDERREFERENCEENTITYID>
                              </FOLDER>";
                 ErrorXml = FolderObject.CreateFolder(null,ref InputXml,out FolderID);
            }
            catch (Exception ex)
            {
                return Welbeza.Solutions.Facade.CampaignManagerFacade.Common.Helper.PrepareExceptionErrorXML(ex, 
                    "CreateCampaignFoldeRoot");
            } 
            return ErrorXml;
        }

        /// <summary>
        /// Shortcut overload with campaigns, icons, drag-and-drop and on-demand loading all turned
        /// off.
        /// </summary>
        public string GetCampaignFolderRootTree(string TreePostBackType, string TreeSelectionMode,  
            bool GetCampaignCount, bool CreateIfNotFound, out XmlDocument TreeXmlDoc)
        {
            return GetCampaignFolderRootTree(TreePostBackType, TreeSelectionMode, false,
                false, false, false, GetCampaignCount, CreateIfNotFound, out TreeXmlDoc);
    }
        /// <summary>
        /// Fetches only the first level of the campaign tree and renders it with the caller's
        /// display options. The list is transformed even when empty, and after a root is created
        /// the full hierarchy list is fetched again rather than the first level.
        /// </summary>
        public string GetCampaignFolderRootTree(string TreePostBackType, string TreeSelectionMode,            
            bool IncludeCampaigns, bool ShowIcons,
            bool EnableDragDrop, bool GetOnDemand, bool GetCampaignCount, bool CreateIfNotFound, out XmlDocument TreeXmlDoc)
        {
            string ErrorXml = null;
            string InputXml = null;
            XmlDocument DBFolderListXmlDoc = null;
            string XSLTPath = null;
            XsltArgumentList FolderTreeXsltArgumentList = null;

            TreeXmlDoc = null;

            try
            {
                ErrorXml = FolderObject.GetFirstLevelFolderHierarchyTypeList(CampaignFolderTreeType,
                    false, out InputXml);
                if (ErrorXml == null)
                {
                    DBFolderListXmlDoc = new XmlDocument();
                    DBFolderListXmlDoc.LoadXml(InputXml);

                    if (DBFolderListXmlDoc.DocumentElement.ChildNodes.Count == 0)
                    {
                        if (CreateIfNotFound)
                        {
                            ErrorXml = CreateCampaignFoldeRoot();
                            if (ErrorXml == null)
                            {
                                ErrorXml = FolderObject.GetFolderHierarchyTypeList(CampaignFolderTreeType,
                                    false, out InputXml);
                                if ((ErrorXml == null) && (!string.IsNullOrEmpty(InputXml)))
                                {
                                    DBFolderListXmlDoc = new XmlDocument();
                                    DBFolderListXmlDoc.LoadXml(InputXml);
                                }
                            }
                        }
                    }

                    // Set up XSLT, Xslt args and perform transformation
                    XSLTPath = ALSolutionCommon.GetXSLTPath(this.TenantName, this.SolutionName)
                        + "CampaignTree.xslt";
                    // Same parameter set as the full hierarchy, except that icons, drag-and-drop
                    // and on-demand loading follow the caller.
                    FolderTreeXsltArgumentList = new XsltArgumentList();
                    FolderTreeXsltArgumentList.AddParam("TenantName", "",
                        this.TenantName);
                    FolderTreeXsltArgumentList.AddParam("PostbackType", "",
                        TreePostBackType);
                    FolderTreeXsltArgumentList.AddParam("SelectionMode", "",
                        TreeSelectionMode);
                    FolderTreeXsltArgumentList.AddParam("GetOnDemand", "",
                        GetOnDemand.ToString());
                    FolderTreeXsltArgumentList.AddParam("UseIcons", "",
                        ShowIcons.ToString());
                    FolderTreeXsltArgumentList.AddParam("ThemeName", "", ThemeName);
                    FolderTreeXsltArgumentList.AddParam("EnableDragDrop", "",
                        EnableDragDrop.ToString());
                    FolderTreeXsltArgumentList.AddParam("Level", "",
                        "0");
                    FolderTreeXsltArgumentList.AddParam("DisplayCampaignCount", "",
                        GetCampaignCount.ToString());

                    ErrorXml = Helper.XsltTransformation(ref DBFolderListXmlDoc, XSLTPath,
                        FolderTreeXsltArgumentList, out TreeXmlDoc);
                    // The root element's Selectionmode is set to Select here, while the full
                    // hierarchy sets None.
                    if ((ErrorXml == null) && (TreeXmlDoc != null))
                    {
                        ((XmlElement)TreeXmlDoc.DocumentElement.FirstChild).SetAttribute(
                            "GetDataOnDemand", "false");
                        ((XmlElement)TreeXmlDoc.DocumentElement.FirstChild).SetAttribute(
                            "Selectionmode", "Select");
                        ((XmlElement)TreeXmlDoc.DocumentElement.FirstChild).SetAttribute(
                            "PostbackType", "Select");
                    }
                }
                return ErrorXml;
            }
            catch (Exception ex)
            {
                return Welbeza.Solutions.Facade.CampaignManagerFacade.Common.Helper.PrepareExceptionErrorXML(ex, 
                    "GetCampaignFolderRootTree");
            }
        }

        /// <summary>
        /// Shortcut overload with campaigns, icons and drag-and-drop turned off.
        /// </summary>
        public string GetCampaignSubFolderTree(string ParentFolderID, string TreePostBackType,
            string TreeSelectionMode, bool GetOnDemand, bool GetCampaignCount, out XmlDocument TreeXmlDoc)
        {
            return GetCampaignSubFolderTree(ParentFolderID, TreePostBackType, TreeSelectionMode, 
                false, false, false, GetOnDemand, GetCampaignCount, out TreeXmlDoc);
        }

        /// <summary>
        /// Loads the direct children of ParentFolderID when GetOnDemand is set, or the whole
        /// subtree otherwise. With IncludeCampaigns it appends the folder's campaigns to the same
        /// collection, then renders everything with CampaignTree.xslt.
        /// </summary>
        public string GetCampaignSubFolderTree(string ParentFolderID, string TreePostBackType, 
            string TreeSelectionMode,bool IncludeCampaigns, bool ShowIcons, bool EnableDragDrop, 
            bool GetOnDemand, bool GetCampaignCount, out XmlDocument TreeXmlDoc)
        {
            string ErrorXml = null;
            string InputXml = null;
            string CampaignInputXml = null;
            XmlDocument DBFolderListXmlDoc = null;
            XmlDocument DBCampaignListXmlDoc = null;
            string XSLTPath = null;
            XsltArgumentList FolderTreeXsltArgumentList = null;

            TreeXmlDoc = null;
            XmlElement FolderlevelNode = null;
            XmlElement ParentfolderNode = null;
            // -1 is sent as Level when no level can be worked out, such as in on-demand mode or
            // when the parent is not in the list.
            int level = -1;
            try
            {
                if (GetOnDemand)
                {
                    ErrorXml = FolderObject.GetFolderList(ParentFolderID,
                        false, out InputXml);
                }
                else
                {
                    ErrorXml = FolderObject.GetAllSubFolderList(ParentFolderID,
                        false, out InputXml);
                }

                if (ErrorXml == null)
                {
                    DBFolderListXmlDoc = new XmlDocument();
                    DBFolderListXmlDoc.LoadXml(InputXml);
                    if (!GetOnDemand)
                    {
                        // The full-subtree list includes the parent itself; its FOLDERLEVEL plus
                        // one becomes the children's Level, so parent level 2 gives Level 3.
                        ParentfolderNode = (XmlElement)(DBFolderListXmlDoc.SelectSingleNode("FOLDERCOLLECTION/FOLDER[FOLDERID='" + ParentFolderID + "']"));
                        if (ParentfolderNode != null)
                        {
                            FolderlevelNode = (XmlElement)(ParentfolderNode.SelectSingleNode("FOLDERLEVEL"));
                            if (FolderlevelNode != null)
                            {
                                level = int.Parse(FolderlevelNode.InnerText) + 1;
                                // The parent's FOLDERLEVEL element is removed from the list after
                                // its value is read.
                                FolderlevelNode.ParentNode.RemoveChild(FolderlevelNode);
                            }
                        }
                    }


                if (IncludeCampaigns)
                {
                    // Campaigns placed directly in ParentFolderID, added as siblings of the folder
                    // entries so that one transformation renders both.
                    ErrorXml = CampaignObject.GetCampaignList(ParentFolderID, out CampaignInputXml);
                    if (ErrorXml == null)
                    {
                        DBCampaignListXmlDoc = new XmlDocument();
                        DBCampaignListXmlDoc.LoadXml(CampaignInputXml);
                        if (DBFolderListXmlDoc != null && DBCampaignListXmlDoc != null)
                        {
                            // Joins the child markup of both root elements under the folder list's
                            // root element.
                            DBFolderListXmlDoc.FirstChild.InnerXml += DBCampaignListXmlDoc.FirstChild.InnerXml;
                        }
                        else if (DBCampaignListXmlDoc != null)
                        {
                            DBFolderListXmlDoc = DBCampaignListXmlDoc;
                        }
                    }
                }

                    // Set up XSLT, Xslt args and perform transformation
                    XSLTPath = ALSolutionCommon.GetXSLTPath(this.TenantName, this.SolutionName)
                        + "CampaignTree.xslt";
                    // Built only when the folder list call succeeded, since this block sits inside
                    // that success branch.
                    FolderTreeXsltArgumentList = new XsltArgumentList();
                    FolderTreeXsltArgumentList.AddParam("TenantName", "",
                        this.TenantName);
                    FolderTreeXsltArgumentList.AddParam("PostbackType", "",
                        TreePostBackType);
                    FolderTreeXsltArgumentList.AddParam("SelectionMode", "",
                        TreeSelectionMode);
                    FolderTreeXsltArgumentList.AddParam("GetOnDemand", "",
                        GetOnDemand.ToString());
                    FolderTreeXsltArgumentList.AddParam("UseIcons", "",
                        ShowIcons.ToString());
                    FolderTreeXsltArgumentList.AddParam("ThemeName", "", ThemeName);
                    FolderTreeXsltArgumentList.AddParam("EnableDragDrop", "",
                        EnableDragDrop.ToString());
                    FolderTreeXsltArgumentList.AddParam("Level", "",
                        level.ToString());
                    FolderTreeXsltArgumentList.AddParam("DisplayCampaignCount", "",
                        GetCampaignCount.ToString());

                    ErrorXml = Helper.XsltTransformation(ref DBFolderListXmlDoc, XSLTPath,
                        FolderTreeXsltArgumentList, out TreeXmlDoc);
                }
                return ErrorXml;
            }
            catch (Exception ex)
            {
                return Welbeza.Solutions.Facade.CampaignManagerFacade.Common.Helper.PrepareExceptionErrorXML(ex, 
                    "GetCampaignSubFolderTree");
            }
        }

    #endregion

        #region Campaign Execution
      

        /// <summary>
        /// Schedules the engine campaign linked to CampaignID; a campaign with no engine ID returns
        /// null with CampaignTaskListXml left null.
        /// </summary>
        public string ScheduleCampaign(string CampaignID, CampaignScheduleType ScheduleType,
          CampaignScheduleCycle ScheduleCycle, long RunFrequency, string Weekdays,
          DateTime StartDateTime, DateTime EndtDate, out string CampaignTaskListXml)
        {
            string ErrorXml = "";
            string CognitoCampaignID = null;
            CampaignTaskListXml = null;
            try
            {
                //get CognitoCampaignID

                ErrorXml = CampaignObject.GetCognitoCampaignID(CampaignID, out CognitoCampaignID);

                // Scheduling goes only to the engine, and no local record is written here.
                if (ErrorXml == null && (!string.IsNullOrEmpty(CognitoCampaignID)))
                {
                    ErrorXml = ScheduleCognitoCampaign(CognitoCampaignID, ScheduleType, ScheduleCycle, RunFrequency, Weekdays,
                        StartDateTime, EndtDate, out CampaignTaskListXml);
                }

                return ErrorXml;
            }
            catch (Exception ex)
            {
                return Helper.PrepareExceptionErrorXML(ex, "ScheduleCampaign");
            }
        }
        /// <summary>
        /// Gets the engine task list for the campaign linked to CampaignID; a campaign with no
        /// engine ID returns null with an empty result.
        /// </summary>
        public string GetCampaignExecutionTaskList(string CampaignID,
            string ApprovalCycleNumber,out string CampaignTaskListXml)
        {
            string ErrorXml = "";
            string CognitoCampaignID = null;
            CampaignTaskListXml = null;
            try
            {
                //get CognitoCampaignID

                ErrorXml = CampaignObject.GetCognitoCampaignID(CampaignID, out CognitoCampaignID);

                if (ErrorXml == null && (!string.IsNullOrEmpty(CognitoCampaignID)))
                {
                    ErrorXml = GetCognitoCampaignExecutionTaskList(CognitoCampaignID, 
                        ApprovalCycleNumber, out CampaignTaskListXml);                
                }

                return ErrorXml;
            }
            catch (Exception ex)
            {
                return Helper.PrepareExceptionErrorXML(ex, "GetCampaignExecutionTaskList");
            }
        }        
        #endregion

        #region Campaign Manager

        /// <summary>
        /// Lists the engine's email servers and writes Start and End profile log entries around the
        /// call; the outer try exists so that the End entry is written in finally after the return
        /// value is set.
        /// </summary>
        public string GetEmailServers(out string EmailServersXml)
        {
            string ErrorXml = null;
            EmailServersXml = null;

            try
            {
                try
                {
                    Logger.WriteProfileLog("GetEmailServers", "Start");

                    ErrorXml = CognitoManagerObject.GetEmailServers(out EmailServersXml);
                    if (ErrorXml!=null)
                        Helper.PrepareErrorXML(ErrorXml, "GetEmailServers");
                }
                catch (Exception ex)
                {
                    ErrorXml = Helper.PrepareExceptionErrorXML(ex, "GetEmailServers");
                }

                return ErrorXml;
            }

            finally
            {
                Logger.WriteProfileLog("GetEmailServers", "End");
            }
        }

        /// <summary>
        /// Reads one engine email server by ID, with the same Start and End profile logging and
        /// error handling as GetEmailServers.
        /// </summary>
        public string GetEMailServerByID(string EmailServerID, out string EmailServerDetailsXml)
        {
            string ErrorXml = null;
            EmailServerDetailsXml = null;

            try
            {
                try
                {
                    Logger.WriteProfileLog("GetEMailServerByID", "Start");

                    ErrorXml = CognitoManagerObject.GetEMailServerByID(EmailServerID , out EmailServerDetailsXml);
                    if (ErrorXml != null)
                        Helper.PrepareErrorXML(ErrorXml, "GetEMailServerByID");
                }
                catch (Exception ex)
                {
                    ErrorXml = Helper.PrepareExceptionErrorXML(ex, "GetEMailServerByID");
                }

                return ErrorXml;
            }

            finally
            {
                Logger.WriteProfileLog("GetEMailServerByID", "End");
            }
        }

        #endregion 

        #region GetCampaignDetails
      
        #region GetCognitoCampaignDetails
        
        /// <summary>
        /// Takes the description, code, inclusion rule and offers from the engine's campaign XML
        /// rooted at TABLECOLLECTION/CAMPAIGN; a field whose element is missing stays null. There
        /// is no try block, so parse errors reach CopyCampaign's catch.
        /// </summary>
        private void GetCognitoCampaignDetails(string CampaignXml, out string CampaignDescription,
            out string CampaignCode, out string CampaignRule, out string CampaignConfigurationXml)
            {
                XPathDocument XpathDoc = null;
                XPathNavigator XpathNav = null;
                XPathNavigator TableCollection = null;
                XPathNavigator RootNode = null;
                XmlDocument OfferXmlDocument = null;
                XmlNodeList NodeList = null;
                XmlElement OfferElement = null;
                XmlElement SegmentElement = null;

                CampaignDescription = null;
                CampaignCode = null;
                CampaignRule = null;
                CampaignConfigurationXml = null;
                
                //Convert campaign xml to xpath
                XpathDoc = new XPathDocument(new StringReader(CampaignXml));
                XpathNav = XpathDoc.CreateNavigator();

                // Without a TABLECOLLECTION/CAMPAIGN element every out value stays null.
                TableCollection = XpathNav.SelectSingleNode("TABLECOLLECTION/CAMPAIGN");
                if (TableCollection != null )
                {
                    RootNode = TableCollection.SelectSingleNode("RESTRICTIONS");
                    if (RootNode != null )
                    {
                        // The numeric restriction becomes an enum name, so 1 gives
                        // OncePerMarketingOffer; a number outside the enum gives null, which
                        // CopyCampaign treats as None.
                        CampaignRule = Enum.GetName(typeof(CampaignIndividualsInclusionRule), Convert.ToInt32(RootNode.Value));                        
                    }

                    RootNode = TableCollection.SelectSingleNode("DESCRIPTION");
                    if (RootNode != null)
                    {
                        // Description and code both go through
                        // ALSolutionCommon.TrimAndReplaceSpecialChars before they are reused for
                        // the new campaign.
                        CampaignDescription = ALSolutionCommon.TrimAndReplaceSpecialChars(RootNode.Value);
                    }

                    RootNode = TableCollection.SelectSingleNode("CODE");
                    if (RootNode != null)
                    {
                        CampaignCode = ALSolutionCommon.TrimAndReplaceSpecialChars(RootNode.Value);
                    }

                    RootNode = TableCollection.SelectSingleNode("OFFERS");
                    if (RootNode != null)
                    {
                        // OFFERS is copied into a separate XmlDocument because an XPathDocument is
                        // read-only and the offers must be edited.
                        OfferXmlDocument = new XmlDocument();
                        OfferXmlDocument.LoadXml(RootNode.OuterXml);
                        NodeList = OfferXmlDocument.SelectNodes("OFFERS/OFFER");

                        foreach (XmlNode ele in NodeList)
                        {
                            OfferElement = (XmlElement)ele;
                            // Each offer, and then each segment under each offer, is marked
                            // Operation='Create' before the whole OFFERS element is returned as
                            // the copy's configuration.
                            OfferElement.SetAttribute("Operation", "Create");
                        }

                        NodeList = OfferXmlDocument.SelectNodes("OFFERS/OFFER/SEGMENTS/SEGMENT");

                        
                        foreach (XmlNode ele in NodeList)
                        {
                            SegmentElement = (XmlElement)ele;
                            SegmentElement.SetAttribute("Operation", "Create");
                        }
                        CampaignConfigurationXml = OfferXmlDocument.OuterXml;
                    }
                }

            }
        
        #endregion

        #endregion

        #region Campaign Analytical Dashboard API

        /// <summary>
        /// Resolves the engine campaign ID unless IsCognitoCampaignID says CampaignID already is
        /// one, fetches the dashboard data and renames SEARCHRESULT to CAMPAIGNDATA. With
        /// CompressDataXml it folds each LINKCLICKS element into one delimited text value. There is
        /// no try block, so exceptions reach the caller.
        /// </summary>
        public string GetCampaignAnalyticalDashboardData(string CampaignID, bool IsCognitoCampaignID, 
            bool CompressDataXml, out string OutputXml)
        {
            string ErrorXml = null;
            string CognitoCampaignID = null;
            OutputXml = null;

            if (IsCognitoCampaignID)
            {
                CognitoCampaignID = CampaignID ;
            }
            else
            {
                ErrorXml = CampaignObject.GetCognitoCampaignID(CampaignID, out CognitoCampaignID);
                if (ErrorXml != null)
                {
                    return ErrorXml;
                }
            }
            
            // The flag sent is the negation of IncludeClicksOfUnsubscribedUsers, so a setting of
            // true sends false.
            ErrorXml = CognitoCampaignObject.GetCampaignAnalyticalDashboardData(
                CognitoCampaignID, !(this.CampaignSettings.IncludeClicksOfUnsubscribedUsers), out OutputXml);

            if (ErrorXml == null)
            {
                // A plain text replace, so every occurrence of SEARCHRESULT is renamed, whether in
                // element names or in values.
                OutputXml = OutputXml.Replace("SEARCHRESULT", "CAMPAIGNDATA");
            }

            if (ErrorXml == null)
            {
                if (CompressDataXml)
                {
                    XmlDocument AnalysisXmlDoc = new XmlDocument();
                    XmlNode LinkClickHistoryNode = null;
                    StringBuilder LinkClickHistoryResultBuilder = new StringBuilder(1024);
                    string Meridian = null;

                    AnalysisXmlDoc.LoadXml(OutputXml);
                    LinkClickHistoryNode = AnalysisXmlDoc.SelectSingleNode("CAMPAIGNDATA/LINKCLICKHISTORY");
                    if (LinkClickHistoryNode != null)
                    {
                        foreach (XmlNode LinkClickDetailNode in LinkClickHistoryNode.SelectNodes("LINKCLICKS"))
                        {
                            string TimeString = "";
                            // TIME_OPENED is split on colons, and the first part is taken as the
                            // hour.
                            string[] TimeParts = LinkClickDetailNode.Attributes["TIME_OPENED"].Value.Split(':');
                            long LinkHour = Convert.ToInt64(TimeParts[0]);
                            
                            // Hours above 12 become afternoon times, so 14:05 gives 2:05pm, while
                            // 9 gives 9am.
                            if (LinkHour > 12)
                            {
                                Meridian = "pm";
                                LinkHour -= 12;
                            }
                            else
                            {
                                Meridian = "am";
                            }

                            // An hour-only value has no minutes part, so only the hour and the
                            // suffix are written.
                            if (TimeParts.Length == 1)
                            {
                                TimeString = String.Format("{0}{1}", LinkHour, Meridian);
                            }
                            else
                            {
                                TimeString = String.Format("{0}:{1}{2}", LinkHour, TimeParts[1], Meridian);
                            }

                            // Each click row becomes date$:$time$:$opens$:$unsubscribe$:$clicks
                            // followed by $;$, for example D$:$2:05pm$:$3$:$0$:$1$;$ where D is
                            // the DATE_OPENED text.
                            LinkClickHistoryResultBuilder.AppendFormat("{0}$:${1}$:${2}$:${3}$:${4}$;$",
                                LinkClickDetailNode.Attributes["DATE_OPENED"].Value,
                                TimeString,
                                LinkClickDetailNode.Attributes["OPENS"].Value,
                                LinkClickDetailNode.Attributes["UNSUBSCRIBE"].Value,
                                LinkClickDetailNode.Attributes["CLICKS"].Value);

                            LinkClickDetailNode.ParentNode.RemoveChild(LinkClickDetailNode);
                        }

                        // All rows end up as the text of LINKCLICKHISTORY, taking the place of its
                        // removed child elements.
                        LinkClickHistoryNode.InnerText = LinkClickHistoryResultBuilder.ToString();

                        // The output is replaced only when the history node exists; otherwise the
                        // renamed XML is returned unchanged.
                        OutputXml = AnalysisXmlDoc.OuterXml;
                    }
                }
            }

            return ErrorXml;
        }

        /// <summary>
        /// Uses the same ID resolution as the dashboard call, then fetches the segment analysis
        /// with the negated unsubscribed-clicks flag.
        /// </summary>
        public string GetCampaignAnalysisDataBySegment(string CampaignID, bool IsCognitoCampaignID,
            out string OutputXml)
        {
            string ErrorXml = null;
            string CognitoCampaignID = null;
            OutputXml = null;
            
            if (IsCognitoCampaignID)
            {
                CognitoCampaignID = CampaignID;
            }
            else
            {
                ErrorXml = CampaignObject.GetCognitoCampaignID(CampaignID, out CognitoCampaignID);
                if (ErrorXml != null)
                {
                    return ErrorXml;
                }
            }
            
            ErrorXml = CognitoCampaignObject.GetCampaignAnalysisDataBySegment(CognitoCampaignID,
                !(this.CampaignSettings.IncludeClicksOfUnsubscribedUsers), out OutputXml);

            return ErrorXml;
        }

        /// <summary>
        /// Uses the same ID resolution as the dashboard call; unsubscribe reasons are fetched
        /// without the unsubscribed-clicks setting.
        /// </summary>
        public string GetCampaignUnsubscribeResonsDetails(string CampaignID, bool IsCognitoCampaignID, 
            out string OutputXml)
        {
            string ErrorXml = null;
            string CognitoCampaignID = null;
            OutputXml = null;

            if (IsCognitoCampaignID)
            {
                CognitoCampaignID = CampaignID;
            }
            else
            {
                ErrorXml = CampaignObject.GetCognitoCampaignID(CampaignID, out CognitoCampaignID);
                if (ErrorXml != null)
                {
                    return ErrorXml;
                }
            }
            
            ErrorXml = CognitoCampaignObject.GetCampaignUnsubscribeResonsDetails(CognitoCampaignID,
                out OutputXml);

            return ErrorXml;
        }

        /// <summary>
        /// Uses the same ID resolution as the dashboard call, then fetches URL clicks and domains
        /// with the negated unsubscribed-clicks flag.
        /// </summary>
        public string GetCampaignURLClicksAndDomainDetails(string CampaignID, bool IsCognitoCampaignID, out string OutputXml)
        {
            string ErrorXml = null;
            string CognitoCampaignID = null;
            OutputXml = null;

            if (IsCognitoCampaignID)
            {
                CognitoCampaignID = CampaignID;
            }
            else
            {
                ErrorXml = CampaignObject.GetCognitoCampaignID(CampaignID, out CognitoCampaignID);
                if (ErrorXml != null)
                {
                    return ErrorXml;
                }
            }
            
            ErrorXml = CognitoCampaignObject.GetCampaignURLClicksAndDomainDetails(CognitoCampaignID,
                !(this.CampaignSettings.IncludeClicksOfUnsubscribedUsers), out OutputXml);

            return ErrorXml;
        }

        #endregion

        #region Campaign Analysis Aggregate API

        /// <summary>
        /// This and the following aggregate calls take engine IDs directly and forward them with no
        /// ID lookup or exception handling.
        /// </summary>
        public string GetCampaignEmailSentByTreatment(string CognitoCampaignID, string CognitoTreatmentID,
            string CognitoCampaignSegmentID, out string OutputXml)
        {
            string ErrorXml = null;
            OutputXml = null;

            ErrorXml = CognitoCampaignObject.GetCampaignEmailSentByTreatment(
                    CognitoCampaignID, CognitoTreatmentID, CognitoCampaignSegmentID, out OutputXml);

            return ErrorXml;
        }

        public string GetCampaignEmailOpenByTreatment(string CognitoCampaignID, string CognitoTreatmentID,
            string CognitoCampaignSegmentID, out string OutputXml)
        {
            string ErrorXml = null;
            OutputXml = null;
            
            ErrorXml = CognitoCampaignObject.GetCampaignEmailOpenByTreatment(
                    CognitoCampaignID, CognitoTreatmentID, CognitoCampaignSegmentID, out OutputXml);

            return ErrorXml;
        }

        public string GetCampaignEmailNotOpenByTreatment(string CognitoCampaignID, string CognitoTreatmentID,
            string CognitoCampaignSegmentID, out string OutputXml)
        {
            string ErrorXml = null;
            OutputXml = null;
            
            ErrorXml = CognitoCampaignObject.GetCampaignEmailNotOpenByTreatment(
                    CognitoCampaignID, CognitoTreatmentID, CognitoCampaignSegmentID, out OutputXml);

            return ErrorXml;
        }

        /// <summary>
        /// GetResultByBounceCategory is passed through unchanged to the engine's bounce query.
        /// </summary>
        public string GetCampaignEmailBounceByTreatment(string CognitoCampaignID, string CognitoTreatmentID,
            string CognitoCampaignSegmentID, bool GetResultByBounceCategory, out string OutputXml)
        {
            string ErrorXml = null;
            OutputXml = null;

            ErrorXml = CognitoCampaignObject.GetCampaignEmailBounceByTreatment(
                    CognitoCampaignID, CognitoTreatmentID, CognitoCampaignSegmentID, GetResultByBounceCategory,
                    out OutputXml);

            return ErrorXml;
        }

        /// <summary>
        /// Filters the engine's bounce data by the given email domain name for one engine campaign.
        /// </summary>
        public string GetCampaignEmailBounceByDomainName(string CognitoCampaignID,
            string EmailDomainName, out string OutputXml)
        {
            string ErrorXml = null;
            OutputXml = null;

            ErrorXml = CognitoCampaignObject.GetCampaignEmailBounceByDomainName(
                    CognitoCampaignID,  EmailDomainName, out OutputXml);

            return ErrorXml;
        }

        public string GetCampaignEmailUnSubscribeByTreatment(string CognitoCampaignID, string CognitoTreatmentID,
            string CognitoCampaignSegmentID, out string OutputXml)
        {
            string ErrorXml = null;
            OutputXml = null;

            ErrorXml = CognitoCampaignObject.GetCampaignEmailUnSubscribeByTreatment(
                    CognitoCampaignID, CognitoTreatmentID, CognitoCampaignSegmentID, out OutputXml);

            return ErrorXml;
        }

        public string GetCampaignEmailLinkClicksByTreatment(string CognitoCampaignID, string CognitoTreatmentID,
            string CognitoCampaignSegmentID, out string OutputXml)
        {
            string ErrorXml = null;
            OutputXml = null;
            
            ErrorXml = CognitoCampaignObject.GetCampaignEmailLinkClicksByTreatment(
                    CognitoCampaignID, CognitoTreatmentID, CognitoCampaignSegmentID, out OutputXml);

            return ErrorXml;
        }

        public string GetCampaignEmailFTFByTreatment(string CognitoCampaignID, string CognitoTreatmentID,
            string CognitoCampaignSegmentID, out string OutputXml)
        {
            string ErrorXml = null;
            OutputXml = null;
            
            ErrorXml = CognitoCampaignObject.GetCampaignEmailFTFByTreatment(
                    CognitoCampaignID, CognitoTreatmentID, CognitoCampaignSegmentID, out OutputXml);

            return ErrorXml;
        }



        #endregion

        #region Campaign Email Report Drilldown API


        /// <summary>
        /// Forwards the engine campaign ID and OutBoundID to the engine's FTF lookup by
        /// communication ID.
        /// </summary>
        public string GetCampaignEmailFTFByCommunicationID(string CognitoCampaignID, string OutBoundID, 
            string CognitoCampaignSegmentID, out string OutputXml)
        {
            string ErrorXml = null;
            OutputXml = null;
            
            ErrorXml = CognitoCampaignObject.GetCampaignEmailFTFByCommunicationID(
                    CognitoCampaignID, OutBoundID, out OutputXml);

            return ErrorXml;
        }

        /// <summary>
        /// Forwards the engine campaign ID and OutBoundID to the engine's link-click lookup.
        /// </summary>
        public string GetCampaignEmailLinkClicksByOutBoundID(string CognitoCampaignID, string OutBoundID, out string OutputXml)
        {
            string ErrorXml = null;
            OutputXml = null;
            
            ErrorXml = CognitoCampaignObject.GetCampaignEmailLinkClicksByOutBoundID(
                    CognitoCampaignID, OutBoundID, out OutputXml);

            return ErrorXml;
        }

        #endregion       

        #region Manager

        /// <summary>
        /// Reads the scheduler's clock from the engine and parses it with DateTime.Parse under the
        /// current culture; the out value starts as local DateTime.Now and keeps that value when
        /// the engine call fails or throws.
        /// </summary>
        public string GetSchedulerCurrentDateTime(out DateTime SchedulerCurrentDateTime)
        {
            string ErrorXml = null;
            string DateTimeString = null;

            SchedulerCurrentDateTime = DateTime.Now;

            try
            {
                Logger.WriteProfileLog("GetSchedulerCurrentDateTime", "Start");
                ErrorXml = CognitoManagerObject.GetSchedulerCurrentDateTime(out DateTimeString);
                if (ErrorXml != null)
                {
                    Helper.PrepareErrorXML(ErrorXml, "GetSchedulerCurrentDateTime");
                }
                else
                {
                    // A string that does not parse throws here, and the catch turns it into error
                    // XML while the DateTime.Now value stays in place.
                    SchedulerCurrentDateTime = DateTime.Parse(DateTimeString);
                }
            }
            catch (Exception ex)
            {
                ErrorXml = Helper.PrepareExceptionErrorXML(ex, "GetSchedulerCurrentDateTime");
            }
            finally
            {
                Logger.WriteProfileLog("GetSchedulerCurrentDateTime", "End");
            }

            return ErrorXml;
        }
        #endregion
        #endregion
    }
}
