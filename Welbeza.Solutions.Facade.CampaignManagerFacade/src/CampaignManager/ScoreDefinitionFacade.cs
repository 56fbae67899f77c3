/*
 * Keeps score definitions and their folders in step between a local data-access store and an
 * optional second store reached through the Cognito-prefixed classes. Most public methods return
 * null on success and an error XML string on failure, and turn any thrown exception into error
 * XML, so callers chain steps by checking that the result is still null. Create and copy write to
 * Cognito first, copy the Cognito IDs into the local XML, then save locally, and delete the new
 * Cognito record if the local save fails. After a definition is created, copied or deleted, the
 * folder's item count is recomputed from a search. The tree methods fetch folder lists and run
 * them through ScoreDefinitionNavigation.xslt to produce navigation XML.
 */
using System;
using System.Text;
using System.Data;
using System.Security;
using System.Xml;
using System.Xml.Xsl;

using Welbeza.Solutions.Facade.CampaignManagerFacade.CampaignManager;
using Welbeza.Solutions.Facade.CampaignManagerFacade.Common;
using Welbeza.Solutions.Facade.CampaignManagerFacade.CognitoDataAccess;
using Welbeza.Solutions.Facade.CommonFacade;



namespace Welbeza.Solutions.Facade.CampaignManagerFacade.CampaignManager
{
    /// <summary>
    /// Derives from BaseFacade, whose SessionID, UserID, TenantName, CurrentLanguage, SolutionName
    /// and ThemeName members are read by the count search and the tree transforms below; the
    /// constructor hands all six to the base.
    /// </summary>
    public class ScoreDefinitionFacade:BaseFacade
    {
        #region Private Variables

        // Cognito
        private const string CognitoScoreDefinitionFolderPreFix = "F11";
        /// <summary>
        /// Folder type code sent with every Cognito folder create, update and delete. The "F11"
        /// prefix above is put in front of folder IDs before they go to Cognito: always for score
        /// definitions, and for folders unless the parent is the root ID on the next line.
        /// </summary>
        private const string CognitoScoreDefinitionFolderType = "11";
        /// <summary>
        /// Compared case-insensitively with the parent ID when a Cognito folder is created, so a
        /// parent of "scoredefinition" is passed through without the prefix.
        /// </summary>
        private const string CognitoScoreDefinitionRootFolderID = "SCOREDEFINITION";
        private const string CognitoScoreDefinitionRootFolderName = "Score Definitions";

        // Campaign Manager


        public const string ScoreDefinitionFolderTreeType = "SCOREDEFINITIONTREE";
        public const string ScoreDefinitionFolderRootFolderName = "Score Definitions";

        /// <summary>
        /// Cognito-side objects are created only when Helper.IsCampaignManagerSupported() is true.
        /// Otherwise they stay null, and any Cognito call throws inside a try block and comes back
        /// as exception error XML.
        /// </summary>
        private ScoreDefinition CognitoScoreDefinitionObject;
        private Segment CognitoSegmentObject;
        private Folder CognitoFolderObject;
        /// <summary>
        /// Instance helper used only for the hierarchical count search in
        /// UpdateScoreDefinitionFolderCount; the static Helper methods are used everywhere else.
        /// </summary>
        private Helper HelperObj;

        /// <summary>
        /// Local store for score definitions; it also records each definition's folder and its
        /// Cognito ID.
        /// </summary>
        private DataAccess.ScoreDefinition ScoreDefinitionObject;
        /// <summary>
        /// Local folder store; GetCognitoFolderID maps a local folder ID to its Cognito folder ID,
        /// and every Cognito path starts from that mapping.
        /// </summary>
        private DataAccess.Folder FolderObject;
        #endregion

        #region Constructor

        /// <summary>
        /// All six values go to the base class, and the data-access objects get the first four.
        /// </summary>
        public ScoreDefinitionFacade(string SessionID, string UserID, string TenantName, string CurrentLanguage, string SolutionName, string ThemeName):base(SessionID, UserID, TenantName, CurrentLanguage, SolutionName, ThemeName)
        {
            if (Helper.IsCampaignManagerSupported())
            {
                 CognitoScoreDefinitionObject = new ScoreDefinition(SessionID, UserID, TenantName, CurrentLanguage);
                 CognitoSegmentObject = new Segment(SessionID, UserID, TenantName, CurrentLanguage);
                 CognitoFolderObject = new Folder(SessionID, UserID, TenantName, CurrentLanguage);
            }

            // The helper and both local stores are built whatever the support check returns, so
            // the local-only paths keep working when the Cognito objects are null.
            HelperObj = new Helper(SessionID, UserID, TenantName, CurrentLanguage);

            ScoreDefinitionObject = new DataAccess.ScoreDefinition(SessionID, UserID, TenantName, CurrentLanguage);
            FolderObject = new DataAccess.Folder(SessionID, UserID, TenantName, CurrentLanguage);
        }
      
        #endregion

        #region Cognito Methods

        #region ScoreDefinition Folder

        /// <summary>
        /// Creates a score-definition folder in Cognito under the given Cognito parent.
        /// CognitoFolderID receives the new folder's ID from the folder service and is null if the
        /// call throws.
        /// </summary>
        private string CreateCognitoScoreDefinitiontFolder(string CognitoScoreDefinitionFolderName, string ParentFolderID, out string CognitoFolderID)
        {
            string RetVal = null;
            CognitoFolderID = null;

            try
            {
                // For example, a parent of "123" becomes "F11123", while "SCOREDEFINITION" in any
                // letter case is sent unchanged. A null ParentFolderID throws here and is returned
                // as exception error XML.
                if (CognitoScoreDefinitionRootFolderID.ToUpper() != ParentFolderID.ToUpper())
                {
                    ParentFolderID = CognitoScoreDefinitionFolderPreFix + ParentFolderID;
                }
                
                // The folder type "11" goes with the call so Cognito files the folder as a
                // score-definition folder.
                RetVal = CognitoFolderObject.CreateFolder(CognitoScoreDefinitionFolderName, ParentFolderID, CognitoScoreDefinitionFolderType, out CognitoFolderID);

                return RetVal;
            }
            catch (Exception ex)
            {
                return Helper.PrepareExceptionErrorXML(ex, "CreateCognitoScoreDefinitionFolder");
            }
        }

        /// <summary>
        /// The Cognito folder ID is passed as given, with no prefix, because callers supply the ID
        /// already stored in the local folder mapping.
        /// </summary>
        private string UpdateCognitoScoreDefinitionFolder(string NewCognitoScoreDefinitionFolderName, string CognitoFolderID)
        {
            string RetVal = null;

            try
            {
                RetVal = CognitoFolderObject.UpdateFolder(CognitoFolderID, NewCognitoScoreDefinitionFolderName, CognitoScoreDefinitionFolderType);
                return RetVal;
            }
            catch (Exception ex)
            {
                return Helper.PrepareExceptionErrorXML(ex, "UpdateCognitoScoreDefinitionFolder");
            }
        }

        /// <summary>
        /// Like the update, this passes the stored Cognito folder ID unchanged together with the
        /// score-definition folder type.
        /// </summary>
        private string DeleteCognitoScoreDefinitionFolder(string CognitoFolderID)
        {
            string RetVal = null;

            try
            {
                RetVal = CognitoFolderObject.DeleteFolder(CognitoFolderID, CognitoScoreDefinitionFolderType);
                return RetVal;
            }
            catch (Exception ex)
            {
                return Helper.PrepareExceptionErrorXML(ex, "DeleteCognitoScoreDefinitionFolder");
            }
        }

        #endregion

        #region ScoreDefinition

        /// <summary>
        /// Creates the definition in Cognito inside the given folder. The XML is passed by ref
        /// because callers then read SCOREDEFINITION/ID from it through MergeCognitoIDs, so the
        /// rewritten XML must carry the new ID.
        /// </summary>
        private string CreateCognitoScoreDefinition(ref string ScoreDefinitionInputXml, string FolderID)
        {
            string RetVal = null;


            try
            {
                // The prefix is always added here, with no root exception, so folder "57" becomes
                // "F1157".
                FolderID = CognitoScoreDefinitionFolderPreFix + FolderID;

                RetVal = CognitoScoreDefinitionObject.CreateScoreDefinition(ref ScoreDefinitionInputXml, FolderID);

                return RetVal;
            }
            catch (Exception ex)
            {
                return Helper.PrepareExceptionErrorXML(ex, "CreateCognitoScoreDefinition");
            }
        }

        /// <summary>
        /// Same prefixing as create, so folder "57" is sent as "F1157". The config XML is passed by
        /// ref so the caller can merge the returned IDs into the local XML.
        /// </summary>
        private string UpdateCognitoScoreDefinition(string CognitoScoreDefinitionID, ref string ScoreDefinitionInputXml, string FolderID)
        {
            string RetVal = null;

            try
            {
                FolderID = CognitoScoreDefinitionFolderPreFix + FolderID;

                RetVal = CognitoScoreDefinitionObject.UpdateScoreDefinition(CognitoScoreDefinitionID, ref ScoreDefinitionInputXml, FolderID);

                return RetVal;
            }
            catch (Exception ex)
            {
                return Helper.PrepareExceptionErrorXML(ex, "UpdateCognitoScoreDefinition");
            }
        }

        /// <summary>
        /// The Cognito ID is passed unchanged. Callers run this both for a plain delete and to undo
        /// a Cognito create whose local save failed.
        /// </summary>
        private string DeleteCognitoScoreDefinition(string CognitoScoreDefinitionID)
        {
            string RetVal = null;

            try
            {
                RetVal = CognitoScoreDefinitionObject.DeleteScoreDefinition(CognitoScoreDefinitionID);

                return RetVal;
            }
            catch (Exception ex)
            {
                return Helper.PrepareExceptionErrorXML(ex, "DeleteCognitoScoreDefinition");
            }
        }

        /// <summary>
        /// Returns null and a loaded document on success. On failure the out document stays null,
        /// which CopyScoreDefinition uses to decide whether a Cognito copy is made.
        /// </summary>
        private string GetCognitoScoreDefinitionByID(string CognitoScoreDefinitionID, out XmlDocument ScoreDefinitionXmlDoc)
        {
            string RetVal = null;
            string SearchOutputXml = null;

            ScoreDefinitionXmlDoc = null;

            try
            {
                RetVal = CognitoScoreDefinitionObject.GetScoreDefinitionByID(CognitoScoreDefinitionID, out SearchOutputXml);
                if (RetVal == null)
                {
                    ScoreDefinitionXmlDoc = new XmlDocument();
                    ScoreDefinitionXmlDoc.LoadXml(SearchOutputXml);
                }

                return RetVal;
            }
            catch (Exception ex)
            {
                return Helper.PrepareExceptionErrorXML(ex, "GetCognitoScoreDefinitionByID");
            }
        }

        #endregion
        
        #endregion

        #region Campaign Manager Methods

        #region ScoreDefinition
        
        /// <summary>
        /// Reads a definition from the local store. The folder-details and basic-info flags are
        /// forwarded, and the returned string is loaded into ScoreDefinitionXmlDoc only when the
        /// call succeeds.
        /// </summary>
        public string GetScoreDefinitionByID(string ScoreDefinitionID, bool GetScoreDefinitionFolderDetails, bool GetOnlyBasicInfo, bool GetInclusionExclusion, bool GetAssociatedSegmentDetails, bool GetAssociatedCampaignDetails, out XmlDocument ScoreDefinitionXmlDoc)
        {
            string RetVal = null;
            string SearchOutputXml = null;

            ScoreDefinitionXmlDoc = null;

            try
            {
                RetVal = ScoreDefinitionObject.GetScoreDefinitionByID(ScoreDefinitionID, GetScoreDefinitionFolderDetails, GetOnlyBasicInfo, out SearchOutputXml);
                if (RetVal == null)
                {
                    ScoreDefinitionXmlDoc = new XmlDocument();
                    ScoreDefinitionXmlDoc.LoadXml(SearchOutputXml);
                }

                return RetVal;
            }
            catch (Exception ex)
            {
                return Helper.PrepareExceptionErrorXML(ex, "GetScoreDefinitionByID");
            }
        }
        
        /// <summary>
        /// Creates a definition in the local store and, on request, in Cognito as well. Cognito
        /// goes first, so the local XML can be given the Cognito IDs before it is saved. The local
        /// XML also gets a relation to its folder, and the folder count is refreshed afterwards.
        /// ScoreDefinitionID stays null unless the local create succeeds.
        /// </summary>
        public string CreateScoreDefinition(ref string ScoreDefinitionInputXml, ref string CognitoScoreDefinitionInputXml, string FolderID, bool CreateInCognitoSystem, out string ScoreDefinitionID)
        {
            string RetVal = null;
            string CognitoFolderID = null;
            string CognitoScoreDefinitionID = null;
            ScoreDefinitionID = null;

            try
            {
                if (CreateInCognitoSystem)
                {
                    RetVal = FolderObject.GetCognitoFolderID(FolderID, out CognitoFolderID);

                    // A failed lookup and a folder with no Cognito mapping give the same error,
                    // and nothing is written to either store.
                    if (RetVal != null || string.IsNullOrEmpty(CognitoFolderID))
                    {
                        return Helper.PrepareErrorXML(@"<ERROR>Cognito Folder is not associated with this folder</ERROR>", "CreateScoreDefinition");
                    }

                    RetVal = CreateCognitoScoreDefinition(ref CognitoScoreDefinitionInputXml, CognitoFolderID);

                    if (RetVal == null)
                    {
                        // Copies the Cognito IDs of rules and elements onto the local nodes with
                        // the same UID attribute, and returns the Cognito ID of the definition
                        // itself.
                        MergeCognitoIDs(ref ScoreDefinitionInputXml, ref CognitoScoreDefinitionInputXml, out CognitoScoreDefinitionID);

                        // String replace adds the Cognito ID as the last child of each element
                        // whose closing tag is exactly "</SCOREDEFINITION>". For example,
                        // "<SCOREDEFINITION><NAME>A</NAME></SCOREDEFINITION>" with ID "C9" gets
                        // "<SCOREDEFCOGNITOID>C9</SCOREDEFCOGNITOID>" added before the closing
                        // tag.
                        ScoreDefinitionInputXml = ScoreDefinitionInputXml.Replace("</SCOREDEFINITION>", "<SCOREDEFCOGNITOID>" + SecurityElement.Escape(CognitoScoreDefinitionID) + "</SCOREDEFCOGNITOID></SCOREDEFINITION>");
                    }
                }

                // Reached when Cognito was not requested or the Cognito create succeeded; after a
                // Cognito failure the Cognito error is returned and nothing is saved locally.
                if (RetVal == null)
                {
                    // Adds a folder relation with PARENTID='TRUE' and DISASSOCIATE='FALSE', so the
                    // new definition is stored inside FolderID. The ID is escaped because it is
                    // spliced into XML text.
                    ScoreDefinitionInputXml = ScoreDefinitionInputXml.Replace("</SCOREDEFINITION>", "<FOLDER_SCOREDEFINITION TYPE='RELATION' DISASSOCIATE='FALSE' PARENTID='TRUE'>" + SecurityElement.Escape(FolderID) + "</FOLDER_SCOREDEFINITION></SCOREDEFINITION>");

                    RetVal = ScoreDefinitionObject.CreateScoreDefinition(ref ScoreDefinitionInputXml, out ScoreDefinitionID);

                    // If the local save fails, the Cognito definition created above is deleted so
                    // that the two systems stay in step. The local error is still returned.
                    if (RetVal != null)
                    {
                        if (!string.IsNullOrEmpty(CognitoScoreDefinitionID)) DeleteCognitoScoreDefinition(CognitoScoreDefinitionID);
                    }
                    else
                    {
                        // Once the local save succeeds, the result of the count refresh becomes
                        // the return value, so a count failure is reported even though the
                        // definition exists.
                        RetVal = UpdateScoreDefinitionFolderCount(FolderID);
                    }
                }

                return RetVal;
            }
            catch (Exception ex)
            {
                return Helper.PrepareExceptionErrorXML(ex, "CreateScoreDefinition");
            }
        }

        /// <summary>
        /// Updates a definition and keeps Cognito in step only when the target folder has a Cognito
        /// mapping and the definition has a Cognito ID; otherwise only the local store changes.
        /// When the stored folder differs from FolderID, the local update is done in two passes to
        /// move it between folders.
        /// </summary>
        public string UpdateScoreDefinition(string ScoreDefinitionID, ref string ScoreDefinitionConfigXml, ref string CognitoScoreDefinitionConfigXml,  string FolderID)
        {
            string RetVal = null;
            string CognitoFolderID = null;
            string CognitoScoreDefinitionID = null;
            string CurrentFolderID = null;
            bool ChangedFolder = false;
            string ScoreDefinitionConfigXmlWithFolder = null;
 
            try
            {
                // Check whether the Campaign Folder has changed for the ScoreDefinition
                RetVal = ScoreDefinitionObject.GetScoreDefinitionFolderID(ScoreDefinitionID, out CurrentFolderID);
                // Ordinal, case-sensitive comparison. A definition with no stored folder is never
                // treated as moved.
                if (RetVal == null && !string.IsNullOrEmpty(CurrentFolderID) && CurrentFolderID != FolderID)
                {
                    ChangedFolder = true;
                }

                // This result replaces the one from the folder lookup above, so later steps depend
                // only on the Cognito folder mapping.
                RetVal = FolderObject.GetCognitoFolderID(FolderID, out CognitoFolderID);

                if (RetVal == null && !string.IsNullOrEmpty(CognitoFolderID))
                {
                    RetVal = ScoreDefinitionObject.GetCognitoScoreDefinitionID(ScoreDefinitionID, out CognitoScoreDefinitionID);
                }

                // CognitoScoreDefinitionID is filled only when the folder mapping exists, so an
                // unmapped folder skips the Cognito update even for a definition that has a
                // Cognito ID.
                if (RetVal == null && !string.IsNullOrEmpty(CognitoScoreDefinitionID))
                {
                    RetVal = UpdateCognitoScoreDefinition(CognitoScoreDefinitionID, ref CognitoScoreDefinitionConfigXml, CognitoFolderID);

                    if (RetVal == null)
                    {
                        // Refreshes the Cognito ID children on the local rule and element nodes
                        // from the Cognito update's output before the local save.
                        MergeCognitoIDs(ref ScoreDefinitionConfigXml, ref CognitoScoreDefinitionConfigXml, out CognitoScoreDefinitionID);
                    }
                }

                if (RetVal == null)
                {
                    // Both passes start from the unchanged ScoreDefinitionConfigXml, so each
                    // carries one relation node. Moving from folder "A" to "B" first saves a
                    // PARENTID='TRUE' link to "B", then a DISASSOCIATE='TRUE' link to "A". The
                    // second pass runs only if the first succeeds.
                    if (ChangedFolder)
                    {
                        ScoreDefinitionConfigXmlWithFolder = ScoreDefinitionConfigXml.Replace("</SCOREDEFINITION>", "<FOLDER_SCOREDEFINITION TYPE='RELATION' DISASSOCIATE='FALSE' PARENTID='TRUE'>" + SecurityElement.Escape(FolderID) + "</FOLDER_SCOREDEFINITION></SCOREDEFINITION>");
                        RetVal = ScoreDefinitionObject.UpdateScoreDefinition(ref ScoreDefinitionConfigXmlWithFolder);

                        if (RetVal == null)
                        {
                            ScoreDefinitionConfigXmlWithFolder = ScoreDefinitionConfigXml.Replace("</SCOREDEFINITION>", "<FOLDER_SCOREDEFINITION TYPE='RELATION' DISASSOCIATE='TRUE' PARENTID='FALSE'>" + SecurityElement.Escape(CurrentFolderID) + "</FOLDER_SCOREDEFINITION></SCOREDEFINITION>");
                            RetVal = ScoreDefinitionObject.UpdateScoreDefinition(ref ScoreDefinitionConfigXmlWithFolder);
                        }
                    }
                    else
                    {
                        // With no folder change, the caller's XML is saved as it stands, including
                        // any Cognito IDs merged above.
                        RetVal = ScoreDefinitionObject.UpdateScoreDefinition(ref ScoreDefinitionConfigXml);
                    }
                }

                return RetVal;
            }
            catch (Exception ex)
            {
                return Helper.PrepareExceptionErrorXML(ex, "UpdateScoreDefinition");
            }
        }
        
        /// <summary>
        /// Deletes from Cognito first, and only if that succeeds (or there is no Cognito ID)
        /// deletes locally, so a Cognito failure leaves the local record in place.
        /// </summary>
        public string DeleteScoreDefinition(string ScoreDefinitionID)
        {
            string RetVal = null;
            string CognitoScoreDefinitionID = null;
            string ScoreDefinitionInputXml = null;
            string FolderID = null;

            try
            {
                RetVal = ScoreDefinitionObject.GetCognitoScoreDefinitionID(ScoreDefinitionID, out CognitoScoreDefinitionID);
               
                if (RetVal == null && !string.IsNullOrEmpty(CognitoScoreDefinitionID))
                {
                    RetVal = DeleteCognitoScoreDefinition(CognitoScoreDefinitionID);
                }

                if(RetVal == null)
                {
                    // The folder is read before the local delete so its count can be refreshed
                    // afterwards. The result of this lookup is not checked, and only a null
                    // FolderID skips the count.
                    ScoreDefinitionObject.GetScoreDefinitionFolderID(ScoreDefinitionID, out FolderID);

                    // The local delete needs only the ID wrapped in a SCOREDEFINITION element; the
                    // ID is escaped for the XML text.
                    ScoreDefinitionInputXml = "<SCOREDEFINITION><SCOREDEFINITIONID>" + SecurityElement.Escape(ScoreDefinitionID) + "</SCOREDEFINITIONID></SCOREDEFINITION>";
                    RetVal = ScoreDefinitionObject.DeleteScoreDefinition(ref ScoreDefinitionInputXml);

                    if (RetVal == null && FolderID != null)
                    {
                        RetVal = UpdateScoreDefinitionFolderCount(FolderID);
                    }
                }

                return RetVal;
            }

            catch (Exception ex)
            {
                return Helper.PrepareExceptionErrorXML(ex, "DeleteScoreDefinition");
            }
        }

        /// <summary>
        /// Direct pass-through with no try/catch, so exceptions from the store reach the caller
        /// instead of becoming error XML.
        /// </summary>
        public string GetCognitoScoreDefinitionID(string ScoreDefinitionID, out string CognitoScoreDefinitionID) 
        {
            return ScoreDefinitionObject.GetCognitoScoreDefinitionID(ScoreDefinitionID, out CognitoScoreDefinitionID);
        }

        /// <summary>
        /// Copies a definition. It loads the full source, optionally recreates the Cognito side
        /// under new UIDs, overlays the caller's new values on the source XML, removes local IDs so
        /// rules and elements are created fresh, and saves the copy locally. The Cognito copy is
        /// deleted if the local copy fails, and the folder count is refreshed on success.
        /// </summary>
        public string CopyScoreDefinition(string SourceScoreDefinitionID, string ScoreDefinitionName, string FolderID, ref string NewScoreDefinitionInputXml, string CopyScoreDefinitionEntityConfigXml, bool CreateInCognitoSystem, out string ScoreDefinitionID)
        {
            string RetVal = null;
            XmlDocument CognitoScoreDefinitionXmlDOC = null;
            XmlDocument ScoreDefinitionXmlDOC = null;
            string CognitoFolderID = null;
            string CognitoScoreDefinitionID = null;
            string CognitoScoreDefinitionInputXml = null;
            XmlDocument NewScoreDefinitionConfigXmlDOC = null;
 
            ScoreDefinitionID = null;

            try
            {
                if (RetVal == null)
                {
                    // Folder details are requested, so the source XML includes
                    // FOLDER_SCOREDEFINITION, which PrepareScoreDefinitionInputXML later removes.
                    RetVal = GetScoreDefinitionByID(SourceScoreDefinitionID, true, false, true, true, false, out ScoreDefinitionXmlDOC);
                }

                if (CreateInCognitoSystem)
                {
                    RetVal = FolderObject.GetCognitoFolderID(FolderID, out CognitoFolderID);

                    if (RetVal != null || string.IsNullOrEmpty(CognitoFolderID))
                    {
                        return Helper.PrepareErrorXML(@"<ERROR>Cognito Folder is not associated with this folder</ERROR>", "CopyScoreDefinition");
                    }

                    // Get the CognitoScoreDefinitionID from ScoreDefinition
                    if (RetVal == null)
                    {
                        // The source must carry a SCOREDEFCOGNITOID node. Its text may be
                        // empty, in which case the source is not in Cognito and is copied
                        // locally only.
                        CognitoScoreDefinitionID = ScoreDefinitionXmlDOC.SelectSingleNode("SCOREDEFINITIONCOLLECTION/SCOREDEFINITION/SCOREDEFCOGNITOID").InnerText;
                    }

                    // Get the CognitoScoreDefinitionByID from Cognito System
                    if (RetVal == null && !string.IsNullOrEmpty(CognitoScoreDefinitionID))
                    {
                        RetVal = GetCognitoScoreDefinitionByID(CognitoScoreDefinitionID, out CognitoScoreDefinitionXmlDOC);
                    }
                                        
                    // The Cognito document is null when the source had no Cognito ID, and then no
                    // Cognito copy is made even though Cognito was requested.
                    if (RetVal == null && CognitoScoreDefinitionXmlDOC != null)
                    {
                        // Gives matching Cognito and local nodes the same new UID, removes the
                        // Cognito IDs, sets the new name and marks the remaining fragments for
                        // creation.
                        PrepareCognitoScoreDefinitionInputXML(ScoreDefinitionName, ref CognitoScoreDefinitionXmlDOC, ref ScoreDefinitionXmlDOC);
                        // The inner XML of SEARCHRESULT is the SCOREDEFINITION element alone,
                        // which is the form CreateCognitoScoreDefinition takes.
                        CognitoScoreDefinitionInputXml = CognitoScoreDefinitionXmlDOC.SelectSingleNode("SEARCHRESULT").InnerXml;

                        RetVal = CreateCognitoScoreDefinition(ref CognitoScoreDefinitionInputXml, CognitoFolderID);
                    }
                }

                if (RetVal == null)
                {
                    NewScoreDefinitionConfigXmlDOC = new XmlDocument();

                    // Each child of the caller's root element replaces the inner XML of the source
                    // child with the same name. For example,
                    // "<SCOREDEFINITION><NAME>Copy</NAME></SCOREDEFINITION>" sets the source NAME
                    // to "Copy". Every child name must already exist under the source
                    // SCOREDEFINITION.
                    NewScoreDefinitionConfigXmlDOC.LoadXml(NewScoreDefinitionInputXml);

                    foreach (XmlNode childNode in NewScoreDefinitionConfigXmlDOC.FirstChild.ChildNodes)
                    {
                        ScoreDefinitionXmlDOC.SelectSingleNode("SCOREDEFINITIONCOLLECTION/SCOREDEFINITION/" + childNode.Name).InnerXml = childNode.InnerXml;
                    }

                    // Must run after the overlay so that any IDs or relations the caller passed in
                    // are also stripped or rewritten.
                    PrepareScoreDefinitionInputXML(ref ScoreDefinitionXmlDOC);

                    // The source's Cognito ID node is dropped and a new one is added for the copy,
                    // so the copy is linked to its own Cognito record rather than the source's.
                    if (CreateInCognitoSystem && CognitoScoreDefinitionXmlDOC != null)
                    {
                        // Remove the Cognito ID Info from Xml
                        XmlNode wipNode = ScoreDefinitionXmlDOC.SelectSingleNode("SCOREDEFINITIONCOLLECTION/SCOREDEFINITION/SCOREDEFCOGNITOID");
                        if (wipNode != null)
                        {
                            wipNode.ParentNode.RemoveChild(wipNode);
                        }

                        NewScoreDefinitionInputXml = ScoreDefinitionXmlDOC.SelectSingleNode("SCOREDEFINITIONCOLLECTION/SCOREDEFINITION").OuterXml;
                        // The UIDs set on both documents by PrepareCognitoScoreDefinitionInputXML
                        // tie each Cognito node to its local node, so the IDs of the new Cognito
                        // copy land on the matching local nodes.
                        MergeCognitoIDs(ref NewScoreDefinitionInputXml, ref CognitoScoreDefinitionInputXml, out CognitoScoreDefinitionID);
                        NewScoreDefinitionInputXml = NewScoreDefinitionInputXml.Replace("</SCOREDEFINITION>", "<SCOREDEFCOGNITOID>" + SecurityElement.Escape(CognitoScoreDefinitionID) + "</SCOREDEFCOGNITOID></SCOREDEFINITION>");
                    }

                    // NewScoreDefinitionInputXml is replaced by the whole prepared SCOREDEFINITION
                    // only in the Cognito branch; otherwise the caller's original XML is what gets
                    // sent.
                    RetVal = ScoreDefinitionObject.CopyScoreDefinition(SourceScoreDefinitionID, ref NewScoreDefinitionInputXml, CopyScoreDefinitionEntityConfigXml, out ScoreDefinitionID);

                    // If the local copy fails, the Cognito copy made above is deleted, and the
                    // local error is still returned.
                    if (RetVal != null)
                    {
                        if (!string.IsNullOrEmpty(CognitoScoreDefinitionID)) DeleteCognitoScoreDefinition(CognitoScoreDefinitionID);
                    }
                    else
                    {
                        // On success the count refresh result is returned, so a count failure is
                        // reported even though the copy exists.
                        RetVal = UpdateScoreDefinitionFolderCount(FolderID);
                    }
                }

                return RetVal;
            }
            catch (Exception ex)
            {
                return Helper.PrepareExceptionErrorXML(ex, "CopyScoreDefinition");
            }
        }

        #endregion

        #region ScoreDefinition Folder

        /// <summary>
        /// Creates a folder under ParentFolderID, first in Cognito when requested. The Cognito
        /// folder ID is written into the local folder as FOLDERREFERENCEENTITYID, which links the
        /// two. The Cognito folder is removed again if the local create fails.
        /// </summary>
        public string CreateScoreDefinitionFolder(string ScoreDefinitionFolderName, string ParentFolderID, ref string FolderInputXml, bool CreateInCognitoSystem, out string FolderID)
        {
            string RetVal = null;
            string CognitoFolderID = null;
            string CognitoScoreDefinitionFolderID = null;

            FolderID = null;

            try
            {
                if (CreateInCognitoSystem)
                {
                    RetVal = FolderObject.GetCognitoFolderID(ParentFolderID, out CognitoFolderID);

                    if (RetVal != null || string.IsNullOrEmpty(CognitoFolderID))
                    {
                        return Helper.PrepareErrorXML(@"<ERROR>Cognito Folder is not associated with this folder</ERROR>", "CreateScoreDefinition");
                    }

                    // CognitoFolderID is the parent's Cognito ID, so the prefix and root rules of
                    // the private folder create apply to it.
                    RetVal = CreateCognitoScoreDefinitiontFolder(ScoreDefinitionFolderName, CognitoFolderID, out CognitoScoreDefinitionFolderID);

                    if (RetVal == null)
                    {
                        // String replace adds the reference as the last child of each element
                        // whose closing tag is exactly "</FOLDER>"; the ID is escaped for the XML
                        // text.
                        FolderInputXml = FolderInputXml.Replace("</FOLDER>", "<FOLDERREFERENCEENTITYID>" + SecurityElement.Escape(CognitoScoreDefinitionFolderID) + "</FOLDERREFERENCEENTITYID></FOLDER>");
                    }
                }

                if (RetVal == null)
                {
                    RetVal = FolderObject.CreateFolder(ParentFolderID, ref FolderInputXml, out FolderID);
                    
                    // If the local folder cannot be saved, the Cognito folder just created is
                    // deleted, and the local error is still returned.
                    if (RetVal != null)
                    {
                        if (!string.IsNullOrEmpty(CognitoScoreDefinitionFolderID)) DeleteCognitoScoreDefinitionFolder(CognitoScoreDefinitionFolderID);
                    }
                }


                return RetVal;
            }
            catch (Exception ex)
            {
                return Helper.PrepareExceptionErrorXML(ex, "CreateScoreDefinitionFolder");
            }
        }

        /// <summary>
        /// The new name goes only to Cognito and only when the folder has a Cognito mapping. The
        /// local update saves FolderInputXml as given, so the caller must put the name there as
        /// well.
        /// </summary>
        public string UpdateScoreDefinitionFolder(string NewScoreDefinitionFolderName, string FolderID, ref string FolderInputXml)
        {
            string RetVal = null;
            string CognitoFolderID = null;
            
            try
            {
                RetVal = FolderObject.GetCognitoFolderID(FolderID, out CognitoFolderID);

                if (RetVal == null && !string.IsNullOrEmpty(CognitoFolderID))
                {
                    RetVal = UpdateCognitoScoreDefinitionFolder(NewScoreDefinitionFolderName, CognitoFolderID);
                }

                if (RetVal == null)
                {
                    RetVal = FolderObject.UpdateFolder(ref FolderInputXml);
                }

                return RetVal;
            }
            catch (Exception ex)
            {
                return Helper.PrepareExceptionErrorXML(ex, "UpdateScoreDefinitionFolder");
            }
        }
        
        /// <summary>
        /// Deletes the Cognito folder first. A Cognito failure stops the local delete, so a folder
        /// is never removed locally while its mapped Cognito folder remains.
        /// </summary>
        public string DeleteScoreDefinitionFolder(string FolderID)
        {
            string RetVal = null;
            string CognitoFolderID = null;
            string FolderInputXml = null;

            try
            {
                RetVal = FolderObject.GetCognitoFolderID(FolderID, out CognitoFolderID);

                if (RetVal == null && !string.IsNullOrEmpty(CognitoFolderID))
                {
                    RetVal = DeleteCognitoScoreDefinitionFolder(CognitoFolderID);
                }

                if (RetVal == null)
                {
                    FolderInputXml = "<FOLDER><FOLDERID>" + SecurityElement.Escape(FolderID) + "</FOLDERID></FOLDER>";
                    RetVal = FolderObject.DeleteFolder(ref FolderInputXml);
                }

                return RetVal;
            }
            catch (Exception ex)
            {
                return Helper.PrepareExceptionErrorXML(ex, "DeleteScoreDefinitionFolder");
            }
        }

        /// <summary>
        /// Recounts the score definitions linked to a folder through FOLDER_SCOREDEFINITION and
        /// writes the number into the folder's FOLDERITEMCOUNT. The session values and the folder
        /// ID are escaped because they are put straight into the search XML.
        /// </summary>
        public string UpdateScoreDefinitionFolderCount(string ScoreDefinitionParentFolderID)
        {
            string RetVal = null;

            StringBuilder sb = null;
            string HierarchyCountInputXml = null;
            string FolderInputXml = null;
            XmlDocument xmlDoc = null;
            
            try
            {
                sb = new StringBuilder();
                sb.AppendFormat(@"<SEARCH>
                                        <SESSIONINFO Language='{0}' TenantName='{1}' UserID='{2}' SessionID='{3}'/>
						                <TARGETOBJECT>SCOREDEFINITION</TARGETOBJECT>
						                <TARGETOBJECTTYPE>ENTITY</TARGETOBJECTTYPE>
                                        <THRESHOLD_COUNT>0</THRESHOLD_COUNT>
						                <TARGETENTITY>
							                <FILTERLIST>
								                <FILTER>
									                <EXPRESSION>FOLDERID</EXPRESSION>
									                <OPERATOR>EQUALTO</OPERATOR>
									                <EXPRESSIONVALUE>{4}</EXPRESSIONVALUE>
									                <ISCASESENSITIVE>False</ISCASESENSITIVE>
                                                    <RELATIONSHIPNAME IsParent='TOPDOWN'>FOLDER_SCOREDEFINITION</RELATIONSHIPNAME>
								                </FILTER>
							                </FILTERLIST>
						                </TARGETENTITY>
					                </SEARCH>", SecurityElement.Escape(CurrentLanguage), SecurityElement.Escape(TenantName), SecurityElement.Escape(UserID), SecurityElement.Escape(SessionID), SecurityElement.Escape(ScoreDefinitionParentFolderID));

                // The count comes back in the return string rather than the out parameter: a
                // non-null result is read for ERRORINFORMATION/SEARCHRESULT_COUNT.
                RetVal = HelperObj.GetHierarchialData(sb.ToString(), out HierarchyCountInputXml);
                if (RetVal != null)
                {
                    xmlDoc = new XmlDocument();
                    // For example, a result holding a SEARCHRESULT_COUNT of 4 under
                    // ERRORINFORMATION saves FOLDERITEMCOUNT 4. If that node is missing, the read
                    // throws and the catch returns error XML.
                    xmlDoc.LoadXml(RetVal);
                    
                    FolderInputXml = @"<FOLDER>
                                    <FOLDERID>" + SecurityElement.Escape(ScoreDefinitionParentFolderID) + @"</FOLDERID>
                                    <FOLDERITEMCOUNT>" + SecurityElement.Escape(xmlDoc.DocumentElement.SelectSingleNode("ERRORINFORMATION/SEARCHRESULT_COUNT").InnerText) + @"</FOLDERITEMCOUNT>
                                  </FOLDER>";

                    RetVal = FolderObject.UpdateFolder(ref FolderInputXml);
                }
                else
                {
                    // A null search result is taken as no matches, and the count is set to 0.
                    FolderInputXml = @"<FOLDER>
                                    <FOLDERID>" + SecurityElement.Escape(ScoreDefinitionParentFolderID) + @"</FOLDERID>
                                    <FOLDERITEMCOUNT>0</FOLDERITEMCOUNT>
                                  </FOLDER>";
                    RetVal = FolderObject.UpdateFolder(ref FolderInputXml);

                }
            }
            catch (Exception ex)
            {
                RetVal = Helper.PrepareExceptionErrorXML(ex, @"UpdateScoreDefinitionFolderCount");
            }

            // Returns the folder update result, or the exception error XML from the catch.
            return RetVal;
        }

        /// <summary>
        /// Direct pass-through with no try/catch; GetGrossCount is forwarded unchanged to the
        /// folder store.
        /// </summary>
        public int GetScoreDefinitionFolderItemCount (string FolderID, bool GetGrossCount)
        {
            return FolderObject.GetFolderItemCount(FolderID, GetGrossCount);
        }


        /// <summary>
        /// Loads the folder that holds the given definition; the out document is set only on
        /// success.
        /// </summary>
        public string GetScoreDefinitionParentFolderByID(string ScoreDefinitionID, out XmlDocument SearchOutputXmlDoc)
        {
            string RetVal = null;
            string SearchOutputXml = null;
            SearchOutputXmlDoc = null;

            try
            {
                RetVal = ScoreDefinitionObject.GetScoreDefinitionFolderByID(ScoreDefinitionID, out SearchOutputXml);
                if (RetVal == null)
                {
                    SearchOutputXmlDoc = new XmlDocument();
                    SearchOutputXmlDoc.LoadXml(SearchOutputXml);
                }

                return RetVal;
            }
            catch (Exception ex)
            {
                return Helper.PrepareExceptionErrorXML(ex, "GetScoreDefinitionParentFolderByID");
            }
        }

        /// <summary>
        /// Passes false for the third folder-store flag in every call. The document is loaded only
        /// when the call succeeds.
        /// </summary>
        public string GetScoreDefinitionFolderByID(string FolderID, bool GetFolderConfiguration, out XmlDocument SearchOutputXmlDoc)
        {
            string RetVal = null;
            string SearchOutputXml = null;
            SearchOutputXmlDoc = null;

            try
            {
                RetVal = FolderObject.GetFolderByID(FolderID, GetFolderConfiguration, false, out SearchOutputXml);
                if (RetVal == null)
                {
                    SearchOutputXmlDoc = new XmlDocument();
                    SearchOutputXmlDoc.LoadXml(SearchOutputXml);
                }

                return RetVal;
            }
            catch (Exception ex)
            {
                return Helper.PrepareExceptionErrorXML(ex, "GetScoreDefinitionFolderByID");
            }
        }
        
        /// <summary>
        /// Creates the top-level folder with a null parent. Its name, tree type and reference ID
        /// are the literal values of ScoreDefinitionFolderRootFolderName,
        /// ScoreDefinitionFolderTreeType and the Cognito root folder ID. The new folder's ID is not
        /// returned to the caller.
        /// </summary>
        public string CreateScoreDefinitionFoldeRoot()
        {
            string RetVal = null;

            string FolderInput = null;
            string FolderID = null;

            try
            {
                FolderInput = @"<FOLDER>
                                    <FOLDERNAME>Score Definitions</FOLDERNAME>
                                    <FOLDERHIERARCHYTYPE>SCOREDEFINITIONTREE</FOLDERHIERARCHYTYPE>
                                    <FOLDERREFERENCEENTITYID>SCOREDEFINITION</FOLDERREFERENCEENTITYID>
                                </FOLDER>";

                RetVal = FolderObject.CreateFolder(null, ref FolderInput, out FolderID);

                return RetVal;
            }
            catch (Exception ex)
            {
                return Helper.PrepareExceptionErrorXML(ex, "CreateScoreDefinitionFoldeRoot");
            }
        }

        /// <summary>
        /// Builds the whole folder tree as navigation XML. If the tree type has no folders and
        /// CreateIfNotFound is set, the root folder is created and the list is fetched again before
        /// the transform. A null or empty list skips the transform and leaves TreeXmlDoc null.
        /// </summary>
        public string GetScoreDefinitionFolderTreeHierarchy(string TreePostBackType, string TreeSelectionMode, bool ShowIcons, bool GetScoreDefinitionCount, bool CreateIfNotFound, out XmlDocument TreeXmlDoc)
        {
            string RetVal = null;
            string TreeDataRetVal = null;
            XmlDocument TreeDataXmlDoc = null;
            string XsltPath = null;
            XsltArgumentList XsltParams = null;

            TreeXmlDoc = null;
                        
            try
            {
                RetVal = FolderObject.GetFolderHierarchyTypeList(ScoreDefinitionFolderTreeType, false, out TreeDataRetVal);

                if (RetVal == null && !string.IsNullOrEmpty(TreeDataRetVal))
                {
                    TreeDataXmlDoc = new XmlDocument();
                    TreeDataXmlDoc.LoadXml(TreeDataRetVal);

                    // A root element with no children means no score-definition folders exist yet.
                    if (TreeDataXmlDoc.DocumentElement.ChildNodes.Count == 0)
                    {
                        if (CreateIfNotFound)
                        {
                            RetVal = CreateScoreDefinitionFoldeRoot();
                            // The second fetch runs only after a successful root create. If it
                            // fails, the empty first document is still transformed, and the
                            // transform result replaces the error string.
                            if (RetVal == null)
                            {
                                RetVal = FolderObject.GetFolderHierarchyTypeList(ScoreDefinitionFolderTreeType, false, out TreeDataRetVal);

                                if (RetVal == null && !string.IsNullOrEmpty(TreeDataRetVal))
                                {
                                    TreeDataXmlDoc = new XmlDocument();
                                    TreeDataXmlDoc.LoadXml(TreeDataRetVal);
                                }
                            }
                        }
                    }

                    if (TreeDataXmlDoc != null)
                    {
                        XsltPath = ALSolutionCommon.GetXSLTPath(TenantName, SolutionName) + "ScoreDefinitionNavigation.xslt";

                        XsltParams = new XsltArgumentList();

                        XsltParams.AddParam("TenantName", "", TenantName);
                        XsltParams.AddParam("PostbackType", "", TreePostBackType);
                        XsltParams.AddParam("SelectionMode", "", TreeSelectionMode);
                        // The full tree is always built in one pass, so on-demand loading,
                        // drag-drop and score-definition nodes are switched off and the level
                        // starts at 0.
                        XsltParams.AddParam("GetOnDemand", "", "false");
                        XsltParams.AddParam("UseIcons", "", ShowIcons.ToString());
                        XsltParams.AddParam("ThemeName", "", ThemeName);
                        XsltParams.AddParam("EnableDragDrop", "", "false");
                        XsltParams.AddParam("Level", "", "0");
                        XsltParams.AddParam("IncludeScoreDefinition", "", "false");
                        XsltParams.AddParam("DisplayScoreDefinitionCount", "", GetScoreDefinitionCount.ToString());

                        RetVal = Helper.XsltTransformation(ref TreeDataXmlDoc, XsltPath, XsltParams, out TreeXmlDoc);
                        // Sets fixed attributes on the first child of the output root, overriding
                        // whatever the stylesheet produced for those attributes.
                        if (RetVal == null && TreeXmlDoc != null)
                        {
                            ((XmlElement)TreeXmlDoc.DocumentElement.FirstChild).SetAttribute("GetDataOnDemand", "false");
                            ((XmlElement)TreeXmlDoc.DocumentElement.FirstChild).SetAttribute("Selectionmode", "None");
                            ((XmlElement)TreeXmlDoc.DocumentElement.FirstChild).SetAttribute("PostbackType", "Select");
                        }
                    }
                }

                return RetVal;
            }
            catch (Exception ex)
            {
                return Helper.PrepareExceptionErrorXML(ex, "GetScoreDefinitionFolderTreeHierarchy");
            }
        }

        /// <summary>
        /// Shortcut with score-definition nodes, icons, drag-drop and on-demand loading all off.
        /// </summary>
        public string GetScoreDefinitionFolderRootTree(string TreePostBackType, string TreeSelectionMode, bool GetScoreDefinitionCount, out XmlDocument TreeXmlDoc)
        {
            return GetScoreDefinitionFolderRootTree(TreePostBackType, TreeSelectionMode, false, false, false, false, GetScoreDefinitionCount, out TreeXmlDoc);
        }

        /// <summary>
        /// Builds only the first level of folders. The caller's flags go to the stylesheet, and
        /// after a successful transform the first output node is set to Select mode.
        /// </summary>
        public string GetScoreDefinitionFolderRootTree(string TreePostBackType, string TreeSelectionMode, bool IncludeScoreDefinitions, bool ShowIcons, bool EnableDragDrop, bool GetOnDemand, bool GetScoreDefinitionCount, out XmlDocument TreeXmlDoc)
        {
            string RetVal = null;
            string TreeDataRetVal = null;
            XmlDocument TreeDataXmlDoc = null;
            string XsltPath = null;
            XsltArgumentList XsltParams = null;

            TreeXmlDoc = null;

            try
            {
                RetVal = FolderObject.GetFirstLevelFolderHierarchyTypeList(ScoreDefinitionFolderTreeType, false, out TreeDataRetVal);

                if (RetVal == null)
                {
                    TreeDataXmlDoc = new XmlDocument();
                    TreeDataXmlDoc.LoadXml(TreeDataRetVal);

                    XsltPath = ALSolutionCommon.GetXSLTPath(TenantName, SolutionName) + "ScoreDefinitionNavigation.xslt";

                    XsltParams = new XsltArgumentList();

                    XsltParams.AddParam("TenantName", "", TenantName);
                    XsltParams.AddParam("PostbackType", "", TreePostBackType);
                    XsltParams.AddParam("SelectionMode", "", TreeSelectionMode);
                    XsltParams.AddParam("GetOnDemand", "", GetOnDemand.ToString());
                    XsltParams.AddParam("UseIcons", "", ShowIcons.ToString());
                    XsltParams.AddParam("ThemeName", "", ThemeName);
                    XsltParams.AddParam("EnableDragDrop", "", EnableDragDrop.ToString()); 
                    XsltParams.AddParam("Level", "", "0");
                    XsltParams.AddParam("IncludeScoreDefinition", "", IncludeScoreDefinitions.ToString());
                    XsltParams.AddParam("DisplayScoreDefinitionCount", "", GetScoreDefinitionCount.ToString());

                    RetVal = Helper.XsltTransformation(ref TreeDataXmlDoc, XsltPath, XsltParams, out TreeXmlDoc);
                    if (RetVal == null && TreeXmlDoc != null)
                    {
                        ((XmlElement)TreeXmlDoc.DocumentElement.FirstChild).SetAttribute("GetDataOnDemand", "false");
                        ((XmlElement)TreeXmlDoc.DocumentElement.FirstChild).SetAttribute("Selectionmode", "Select");
                        ((XmlElement)TreeXmlDoc.DocumentElement.FirstChild).SetAttribute("PostbackType", "Select");
                    }
                }

                return RetVal;
            }
            catch (Exception ex)
            {
                return Helper.PrepareExceptionErrorXML(ex, "GetScoreDefinitionFolderRootTree");
            }
        }

        /// <summary>
        /// Shortcut with score-definition nodes, icons and drag-drop off.
        /// </summary>
        public string GetScoreDefinitionSubFolderTree(string ParentFolderID, string TreePostBackType, string TreeSelectionMode, bool GetOnDemand, bool GetScoreDefinitionCount, out XmlDocument TreeXmlDoc)
        {
            return GetScoreDefinitionSubFolderTree(ParentFolderID, TreePostBackType, TreeSelectionMode, false, false, false, GetOnDemand, GetScoreDefinitionCount, out TreeXmlDoc);
        }

        /// <summary>
        /// Builds the tree below ParentFolderID. On demand fetches one level; otherwise every
        /// subfolder is fetched, and the level given to the stylesheet is the parent's level plus
        /// one. Score definitions in the parent folder can be appended before the transform.
        /// </summary>
        public string GetScoreDefinitionSubFolderTree(string ParentFolderID, string TreePostBackType, string TreeSelectionMode, bool IncludeScoreDefinitions, bool ShowIcons, bool EnableDragDrop, bool GetOnDemand, bool GetScoreDefinitionCount, out XmlDocument TreeXmlDoc)
        {
            string RetVal = null;
            string TreeRetVal = null;
            XmlDocument TreeDataXmlDoc = null;
            string TreeScoreDefinitionRetVal = null;
            XmlDocument TreeScoreDefinitionXmlDoc = null;
            string XsltPath = null;
            XsltArgumentList XsltParams = null;

            TreeXmlDoc = null;

            XmlElement ParentLevelNode = null;
            XmlElement ParentFolderNode = null;
            int Level = -1;

            try
            {
                if (GetOnDemand)
                {
                    RetVal = FolderObject.GetFolderList(ParentFolderID, false, out TreeRetVal);
                }
                else
                {
                    RetVal = FolderObject.GetAllSubFolderList(ParentFolderID, false, out TreeRetVal);
                }

                if (RetVal == null)
                {
                    TreeDataXmlDoc = new XmlDocument();
                    TreeDataXmlDoc.LoadXml(TreeRetVal);

                    if (!GetOnDemand)
                    {
                        // The parent is looked up by FOLDERID inside the returned list;
                        // XPathLiteral quotes the ID so an apostrophe in it does not break the
                        // XPath.
                        ParentFolderNode = (XmlElement)TreeDataXmlDoc.SelectSingleNode("FOLDERCOLLECTION/FOLDER[FOLDERID=" + XPathLiteral(ParentFolderID) + "]");

                        if (ParentFolderNode != null)
                        {
                            //Parent Folder Node found, now get the level of the parent folder, and remove it from actual input
                            //so we cant pass the level properly to Xslt.

                            ParentLevelNode = (XmlElement)ParentFolderNode.SelectSingleNode("FOLDERLEVEL");
                            if (ParentLevelNode != null)
                            {
                                // For example, a parent FOLDERLEVEL of 2 gives Level 3. If the
                                // parent is not found in the list, Level stays -1.
                                Level = int.Parse(ParentLevelNode.InnerText) + 1;
                            }

                            // The parent's FOLDERLEVEL node is removed from the input once it has
                            // been read, before the transform.
                            ParentLevelNode.ParentNode.RemoveChild(ParentLevelNode);
                        }
                    }

                    if (IncludeScoreDefinitions)
                    {
                        //Get the list of ScoreDefinitions
                        RetVal = ScoreDefinitionObject.GetScoreDefinitionList(ParentFolderID, out TreeScoreDefinitionRetVal);

                        if (RetVal == null)
                        {
                            TreeScoreDefinitionXmlDoc = new XmlDocument();
                            TreeScoreDefinitionXmlDoc.LoadXml(TreeScoreDefinitionRetVal);

                            if (TreeDataXmlDoc != null && TreeScoreDefinitionXmlDoc != null)
                            {
                                // Appends the score-definition list's children under the folder
                                // list's root, so folders and definitions reach the stylesheet as
                                // siblings.
                                TreeDataXmlDoc.FirstChild.InnerXml += TreeScoreDefinitionXmlDoc.FirstChild.InnerXml;
                            }
                            else if (TreeScoreDefinitionXmlDoc != null)
                            {
                                TreeDataXmlDoc = TreeScoreDefinitionXmlDoc;
                            }
                        }
                    }
                    XsltPath = ALSolutionCommon.GetXSLTPath(TenantName, SolutionName) + "ScoreDefinitionNavigation.xslt";

                    XsltParams = new XsltArgumentList();

                    XsltParams.AddParam("TenantName", "", TenantName);
                    XsltParams.AddParam("PostbackType", "", TreePostBackType);
                    XsltParams.AddParam("SelectionMode", "", TreeSelectionMode);
                    XsltParams.AddParam("GetOnDemand", "", GetOnDemand.ToString());
                    XsltParams.AddParam("UseIcons", "", ShowIcons.ToString());
                    XsltParams.AddParam("ThemeName", "", ThemeName);
                    XsltParams.AddParam("EnableDragDrop", "", EnableDragDrop.ToString());
                    // Holds -1 for on-demand requests and for a parent that is not found, and the
                    // parent's level plus one otherwise.
                    XsltParams.AddParam("Level", "", Level.ToString());
                    XsltParams.AddParam("DisplayScoreDefinitionCount", "",GetScoreDefinitionCount.ToString());
                    XsltParams.AddParam("IncludeScoreDefinition", "", IncludeScoreDefinitions.ToString());

                    RetVal = Helper.XsltTransformation(ref TreeDataXmlDoc, XsltPath, XsltParams, out TreeXmlDoc);
                }

                return RetVal;
            }
            catch (Exception ex)
            {
                return Helper.PrepareExceptionErrorXML(ex, "GetScoreDefinitionSubFolderTree");
            }
        }
        
        /// <summary>
        /// Renders the tree for one definition, using its local XML as the stylesheet input with
        /// Level -1. No IncludeScoreDefinition parameter is set here.
        /// </summary>
        public string GetScoreDefinitionHierarchy(string ScoreDefinitionID, string TreePostBackType, string TreeSelectionMode, bool ShowIcons, bool EnableDragDrop, bool GetScoreDefinitionCount, out XmlDocument TreeXmlDoc)
        {
            string RetVal = null;
            XmlDocument TreeDataXmlDoc = null;
            string XsltPath = null;
            XsltArgumentList XsltParams = null;
            int Level = -1;
            TreeXmlDoc = null;

            try
            {
                // Folder details and basic-info-only are both off for this read.
                RetVal = GetScoreDefinitionByID(ScoreDefinitionID, false, false, false, true, false, out TreeDataXmlDoc);

                if (RetVal == null)
                {
                    XsltPath = ALSolutionCommon.GetXSLTPath(TenantName, SolutionName) + "ScoreDefinitionNavigation.xslt";

                    XsltParams = new XsltArgumentList();

                    XsltParams.AddParam("TenantName", "", TenantName);
                    XsltParams.AddParam("PostbackType", "", TreePostBackType);
                    XsltParams.AddParam("SelectionMode", "", TreeSelectionMode);
                    XsltParams.AddParam("GetOnDemand", "", "false");
                    XsltParams.AddParam("UseIcons", "", ShowIcons.ToString());
                    XsltParams.AddParam("ThemeName", "", ThemeName);
                    XsltParams.AddParam("EnableDragDrop", "", EnableDragDrop.ToString());
                    XsltParams.AddParam("Level", "", Level.ToString());
                    XsltParams.AddParam("DisplayScoreDefinitionCount", "", GetScoreDefinitionCount.ToString());

                    RetVal = Helper.XsltTransformation(ref TreeDataXmlDoc, XsltPath, XsltParams, out TreeXmlDoc);
                }

                return RetVal;
            }
            catch (Exception ex)
            {
                return Helper.PrepareExceptionErrorXML(ex, "GetScoreDefinitionSubFolderTree");
            }
        }

        #endregion

        #endregion

        #region Private Methods

        /// <summary>
        /// Wraps a value as an XPath string literal: "abc" gives 'abc', "O'Neil" gives "O'Neil",
        /// and a value holding both quote kinds is split into concat, so a'b"c gives concat('a',
        /// "'", 'b"c'). Null is treated as empty and gives ''.
        /// </summary>
        private static string XPathLiteral(string Value)
        {
            Value = Value ?? string.Empty;

            if (!Value.Contains("'"))
            {
                return "'" + Value + "'";
            }
            if (!Value.Contains("\""))
            {
                return "\"" + Value + "\"";
            }
            return "concat('" + Value.Replace("'", "', \"'\", '") + "')";
        }

        /// <summary>
        /// Copies Cognito IDs onto local XML nodes that share a UID attribute with a Cognito node,
        /// and returns the definition's Cognito ID from SCOREDEFINITION/ID. Only the local XML
        /// string is rewritten; the Cognito XML is parsed but left unchanged.
        /// </summary>
        private void MergeCognitoIDs(ref string ScoreDefinitionConfigXml, ref string CognitoScoreDefinitionConfigXml, out string CognitoScoreDefinitionID)
        {
            XmlDocument ScoreDefinitionConfigXmlDoc = new XmlDocument(); ;
            XmlDocument CognitoScoreDefinitionConfigXmlDoc = new XmlDocument();

            CognitoScoreDefinitionID = null;

            ScoreDefinitionConfigXmlDoc.LoadXml(ScoreDefinitionConfigXml);
            CognitoScoreDefinitionConfigXmlDoc.LoadXml(CognitoScoreDefinitionConfigXml);
            // The Cognito XML must have SCOREDEFINITION as its root with an ID child; otherwise
            // this read throws and the caller's catch returns error XML.
            CognitoScoreDefinitionID = CognitoScoreDefinitionConfigXmlDoc.SelectSingleNode("SCOREDEFINITION/ID").InnerText;

            XmlNode LocalFragmentNode;
            XmlNode CognitoIDNode;

            // Matches nodes with a UID attribute at any depth, so nested rules and elements are
            // all paired.
            foreach (XmlNode CognitoScoreDefinitionFragmentNode in CognitoScoreDefinitionConfigXmlDoc.SelectNodes("//*[@UID]"))
            {
                // A UID with no local match is skipped, and the first local node with that UID is
                // the one updated.
                LocalFragmentNode = ScoreDefinitionConfigXmlDoc.SelectSingleNode("//*[@UID=" + XPathLiteral(CognitoScoreDefinitionFragmentNode.Attributes["UID"].Value) + "]");

                if (LocalFragmentNode != null)
                {
                    CognitoIDNode = null;    

                    // Rules keep their Cognito ID in SCOREDEFCOGNITOID, and every other matched
                    // node uses STELEMENTCOGNITOID.
                    if(LocalFragmentNode.Name == "SCOREDEFINITIONRULE")
                    {
                        CognitoIDNode = LocalFragmentNode.SelectSingleNode("SCOREDEFCOGNITOID");

                        // An existing ID child is reused, so merging the same XML twice overwrites
                        // the value instead of adding a second child.
                        if (CognitoIDNode == null)
                        {
                            CognitoIDNode = LocalFragmentNode.OwnerDocument.CreateElement("SCOREDEFCOGNITOID");
                            LocalFragmentNode.AppendChild(CognitoIDNode);
                        }

                        // Takes the ID child of the Cognito node; a Cognito node with a UID but no
                        // ID child throws here.
                        CognitoIDNode.InnerText = CognitoScoreDefinitionFragmentNode.SelectSingleNode("ID").InnerText;
                    }
                    else
                    {
                        CognitoIDNode = LocalFragmentNode.SelectSingleNode("STELEMENTCOGNITOID");

                        if (CognitoIDNode == null)
                        {
                            CognitoIDNode = LocalFragmentNode.OwnerDocument.CreateElement("STELEMENTCOGNITOID");
                            LocalFragmentNode.AppendChild(CognitoIDNode);
                        }

                        CognitoIDNode.InnerText = CognitoScoreDefinitionFragmentNode.SelectSingleNode("ID").InnerText;
                    }
                }
            }

            // Serializes the whole local document back into the ref string with the new ID
            // children in place.
            ScoreDefinitionConfigXml = ScoreDefinitionConfigXmlDoc.OuterXml;
        }

        /// <summary>
        /// Prepares a fetched Cognito definition to be created again as a copy. Each Cognito ID
        /// node is paired with the local node holding the same Cognito ID, and both get a fresh
        /// GUID as UID. Every ID node is then removed, the name is replaced, and segment, split and
        /// sample fragments are marked for creation.
        /// </summary>
        private void PrepareCognitoScoreDefinitionInputXML(string ScoreDefinitionName, ref XmlDocument xmlDoc_CognitoScoreDefinition, ref XmlDocument xmlDoc_ScoreDefinition)
        {
            XmlNode Temp = null;
            string UID = null;


            // Each ID element is handled wherever it sits, and the UID goes on its parent, which
            // is the fragment the ID belongs to.
            foreach (XmlNode IDNode in xmlDoc_CognitoScoreDefinition.SelectNodes("//ID"))
            {
                // Find the ScoreDefinitionElement OR ScoreDefinitionRule
                Temp = xmlDoc_ScoreDefinition.SelectSingleNode("//*[STELEMENTCOGNITOID/text()=" + XPathLiteral(IDNode.InnerText) + "]");
                if (Temp == null)
                {
                    // When no element node matches, the rule or definition node that holds the
                    // same value in SCOREDEFCOGNITOID is tried.
                    Temp = xmlDoc_ScoreDefinition.SelectSingleNode("//*[SCOREDEFCOGNITOID/text()=" + XPathLiteral(IDNode.InnerText) + "]");
                }
                
                if (Temp != null)
                {
                    // A new GUID per pair, so copies made from the same source never share UIDs.
                    UID = Guid.NewGuid().ToString();

                    ((XmlElement)Temp).SetAttribute("UID", UID);
                    ((XmlElement)IDNode.ParentNode).SetAttribute("UID", UID);
                }

                // Removed whether or not a local match was found, so no existing Cognito ID is
                // left in the XML that is sent for creation.
                IDNode.ParentNode.RemoveChild(IDNode);
            }

            //Replace the name with the new name given
            xmlDoc_CognitoScoreDefinition.SelectSingleNode("SEARCHRESULT/SCOREDEFINITION/NAME").InnerText = ScoreDefinitionName;

            // Make the remaining points created as New
            foreach (XmlNode SegmentFragmentNode in xmlDoc_CognitoScoreDefinition.SelectNodes("//SEGMENT"))
            {
                ((XmlElement)SegmentFragmentNode).SetAttribute("Operation", "Create");
            }
            // SPLITGROUP, SPLIT and SAMPLEGROUP fragments at any depth get the same Operation
            // attribute as segments; "//SPLIT" matches only elements named exactly SPLIT, not
            // SPLITGROUP.
            foreach (XmlNode SplitGroupFragmentNode in xmlDoc_CognitoScoreDefinition.SelectNodes("//SPLITGROUP"))
            {
                ((XmlElement)SplitGroupFragmentNode).SetAttribute("Operation", "Create");
            }
            foreach (XmlNode SplitFragmentNode in xmlDoc_CognitoScoreDefinition.SelectNodes("//SPLIT"))
            {
                ((XmlElement)SplitFragmentNode).SetAttribute("Operation", "Create");
            }
            foreach (XmlNode SampleGroupFragmentNode in xmlDoc_CognitoScoreDefinition.SelectNodes("//SAMPLEGROUP"))
            {
                ((XmlElement)SampleGroupFragmentNode).SetAttribute("Operation", "Create");
            }
        }
        
        
        /// <summary>
        /// Turns a loaded source definition into create input for the local copy. Rule and element
        /// IDs are removed, segment links are reduced to relation nodes holding only the segment
        /// ID, child relations are marked TYPE=RELATION and OPERATION=CREATE, and the source folder
        /// relation is dropped.
        /// </summary>
        private void PrepareScoreDefinitionInputXML(ref XmlDocument xmlDoc_ScoreDefinition)
        {
            XmlNode Temp = null;
            string NodeText = null;

            // Remove the SCOREDEFINITIONRULEID
            foreach (XmlNode ScoreDefinitionRuleIDNode in xmlDoc_ScoreDefinition.SelectNodes("//SCOREDEFINITIONRULEID"))
            {
                ScoreDefinitionRuleIDNode.ParentNode.RemoveChild(ScoreDefinitionRuleIDNode);
            }

            // Remove the SCOREDEFINITIONELEMENTID
            foreach (XmlNode ScoreDefinitionElementIDNode in xmlDoc_ScoreDefinition.SelectNodes("//SCOREDEFINITIONELEMENTID"))
            {
                ScoreDefinitionElementIDNode.ParentNode.RemoveChild(ScoreDefinitionElementIDNode);
            }

            // Update the Rule - Segment Relation
            foreach (XmlNode RuleSegmentNode in xmlDoc_ScoreDefinition.SelectNodes("//SCOREDEFINITIONRULE/STRULE_SEGMENT"))
            {
                // For example, an STRULE_SEGMENT wrapping a SEGMENT with SEGMENTID 42 is replaced
                // by an STRULE_SEGMENT with TYPE="RELATION" and DISASSOCIATE="FALSE" whose text is
                // 42, added as the rule's last child.
                NodeText = RuleSegmentNode.SelectSingleNode("SEGMENT/SEGMENTID").InnerText;
                Temp = RuleSegmentNode.ParentNode;
                Temp.RemoveChild(RuleSegmentNode);

                XmlElement STRule_Segment = xmlDoc_ScoreDefinition.CreateElement("STRULE_SEGMENT");
                STRule_Segment.SetAttribute("TYPE", "RELATION");
                STRule_Segment.SetAttribute("DISASSOCIATE", "FALSE");
                STRule_Segment.InnerText = NodeText;
                Temp.AppendChild(STRule_Segment);
            }

            // Update the Element - Segment Relation
            foreach (XmlNode ElementSegmentNode in xmlDoc_ScoreDefinition.SelectNodes("//SCOREDEFINITIONELEMENT/STELEMENT_SEGMENT"))
            {
                // Element-to-segment links get the same rewrite as rule links, so the copy links
                // to the same segments without carrying their full details.
                NodeText = ElementSegmentNode.SelectSingleNode("SEGMENT/SEGMENTID").InnerText;
                Temp = ElementSegmentNode.ParentNode;
                Temp.RemoveChild(ElementSegmentNode);

                XmlElement STelement_Segment = xmlDoc_ScoreDefinition.CreateElement("STELEMENT_SEGMENT");
                STelement_Segment.SetAttribute("TYPE", "RELATION");
                STelement_Segment.SetAttribute("DISASSOCIATE", "FALSE");
                STelement_Segment.InnerText = NodeText;
                Temp.AppendChild(STelement_Segment);
            }

            // Inclusion, exclusion and element relations at any depth are marked for creation so
            // the copy gets its own relation rows.
            string[] ChildNodeNames = new string[] { "SCOREDEFINITION_INCLUSIONS", "SCOREDEFINITION_EXCLUSIONS", "SCOREDEFINITION_STELEMENT", "STELEMENT_CHILDSTELEMENT" };


            foreach (string ChildNodeName in ChildNodeNames)
            { 
                foreach(XmlNode ChildNode in xmlDoc_ScoreDefinition.SelectNodes("//" + ChildNodeName))
                {
                    ((XmlElement)ChildNode).SetAttribute("TYPE", "RELATION");
                    ((XmlElement)ChildNode).SetAttribute("OPERATION", "CREATE");
                }
            }
            
            // Remove the FOLDER_SCOREDEFINITION Node
            Temp = xmlDoc_ScoreDefinition.SelectSingleNode("//FOLDER_SCOREDEFINITION");
            // Removes the first FOLDER_SCOREDEFINITION node, which comes from the folder-details
            // read in CopyScoreDefinition, so the copy does not carry the source's folder link.
            Temp.ParentNode.RemoveChild(Temp);
            
        }
        #endregion
        
    }
}
