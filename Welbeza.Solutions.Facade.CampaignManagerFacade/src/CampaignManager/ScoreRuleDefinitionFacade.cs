/*
 * Keeps score rule definitions and their folders in step between the local data layer and the
 * Cognito data layer, and builds the XML behind the folder tree views. The create, update, copy
 * and delete operations for definitions and folders call the Cognito side first when a Cognito
 * folder or ID applies, then write locally, and a failed local create or copy deletes the Cognito
 * record or folder just made. Cognito and local XML are paired by UID attributes, and
 * MergeCognitoIDs writes the Cognito IDs back into the local XML. Most methods return null on
 * success or an error XML string, and they catch exceptions and turn them into such a string.
 * Create, copy and delete then refresh the folder's item count through a search.
 */
using System;
using System.Xml;
using System.Xml.Xsl;
using System.Text;
using System.Configuration;
using System.Web;
using System.Data;
using Welbeza.Solutions.Facade.CampaignManagerFacade.DataAccess;
using Welbeza.Solutions.Facade.CampaignManagerFacade.CognitoDataAccess;
using Welbeza.Solutions.Facade.CommonFacade;
using Welbeza.Solutions.Facade.CampaignManagerFacade.Common;

namespace Welbeza.Solutions.Facade.CampaignManagerFacade.CampaignManager
{
    /// <summary>
    /// ScoreRuleDefinitionFacade class is the class for ScoreRuleDefinition Configuration Management
    /// </summary>
    public class ScoreRuleDefinitionFacade : BaseFacade
    {
        /// <summary>
        /// "F12" is put in front of a Cognito folder ID before it is sent as a parent folder or as
        /// a definition's folder, and "12" is the folder type passed with every Cognito folder
        /// call. The root folder ID is the one parent value that
        /// CreateCognitoScoreRuleDefinitiontFolder leaves without the prefix.
        /// </summary>
        const string CognitoScoreRuleDefinitionFolderPreFix = "F12";
        const string CognitoScoreRuleDefinitionFolderType = "12";
        const string CognitoScoreRuleDefinitionRootFolderID = "SCORERULEDEFINITION";
        const string CognitoScoreRuleDefinitionRootFolderName = "Score Rule Definitions";
        /// <summary>
        /// The tree type picks out this facade's folder hierarchy in every folder-list call and is
        /// stamped on the root folder when it is created, together with the root folder name.
        /// </summary>
        public const string ScoreRuleDefinitionFolderTreeType = "SCORERULEDEFINITIONTREE";
        public const string ScoreRuleDefinitionFolderRootFolderName = "Score Rule Definitions";

        /// <summary>
        /// The three Cognito data-access fields are created only when campaign manager support is
        /// on. The three local ones below are always created. All six are built from the session,
        /// user, tenant and language given to the constructor.
        /// </summary>
        CognitoDataAccess.ScoreRuleDefinition CognitoScoreRuleDefinitionObject;
        CognitoDataAccess.Segment CognitoSegmentObject;
        CognitoDataAccess.Folder CognitoFolderObject;
        Common.Helper HelperObj;
        DataAccess.ScoreRuleDefinition ScoreRuleDefinitionObject;
        DataAccess.Folder FolderObject;

        /// <summary>
        /// Initialize ScoreRuleDefinitionFacade object with Session ID, User ID, 
        /// Language, TenantName, Solution name and Theme name
        /// </summary>
        /// <param name="SessionID">Session ID</param>
        /// <param name="UserID">User ID</param>
        /// <param name="TenantName">TenantName</param>
        /// <param name="CurrentLanguage">CurrentLanguage</param>
        /// <param name="SolutionName">SolutionName</param>
        /// <param name="ThemeName">ThemeName</param>
        /// <returns>None</returns>
        public ScoreRuleDefinitionFacade(string SessionID, string UserID, string TenantName, string CurrentLanguage, string SolutionName, string ThemeName)
            : base(SessionID, UserID, TenantName, CurrentLanguage, SolutionName, ThemeName)
        {
            // When this check is false the Cognito fields stay null. A method that then reaches
            // one of them throws inside its own try block and returns exception error XML instead
            // of writing to Cognito.
            if (Helper.IsCampaignManagerSupported())
            {
                CognitoScoreRuleDefinitionObject = new CognitoDataAccess.ScoreRuleDefinition(SessionID, UserID, TenantName, CurrentLanguage);
                CognitoSegmentObject = new CognitoDataAccess.Segment(SessionID, UserID, TenantName, CurrentLanguage);
                CognitoFolderObject = new CognitoDataAccess.Folder(SessionID, UserID, TenantName, CurrentLanguage);
            }
            // HelperObj serves the count search in UpdateScoreRuleDefinitionFolderCount. The
            // static Helper members are used separately, for error XML and XSLT.
            HelperObj = new Helper(SessionID, UserID, TenantName, CurrentLanguage);
            ScoreRuleDefinitionObject = new DataAccess.ScoreRuleDefinition(SessionID, UserID, TenantName, CurrentLanguage);
            FolderObject = new DataAccess.Folder(SessionID, UserID, TenantName, CurrentLanguage);
        }

        /// <summary>
        /// Creates a Cognito ScoreRuleDefinition folder.
        /// </summary>
        /// <param name="CognitoScoreRuleDefinitionFolderName">Folder Name</param>
        /// <param name="ParentFolderID">Parent Folder ID</param>
        /// <param name="CognitoFolderID">Generated Cognito Folder ID</param>
        /// <returns>Message is return while ccreating Cognito ScoreRuleDefinition Folder</returns>
        private string CreateCognitoScoreRuleDefinitiontFolder(string CognitoScoreRuleDefinitionFolderName, string ParentFolderID, out string CognitoFolderID)
        {
            // CognitoFolderID starts as null, so if the create call throws, the caller's rollback
            // in CreateScoreRuleDefinitionFolder receives null rather than an unassigned value.
            string ErrorInformation = null;
            CognitoFolderID = null;

            try
            {
                // Both sides are upper-cased, so the root test ignores case. A parent of "345"
                // becomes "F12345", while "scoreruledefinition" is passed on unchanged. A null
                // ParentFolderID makes ToUpper throw, and the catch below turns that into error
                // XML.
                if (CognitoScoreRuleDefinitionRootFolderID.ToUpper() != ParentFolderID.ToUpper())
                {
                    ParentFolderID = CognitoScoreRuleDefinitionFolderPreFix + ParentFolderID;
                }

                // The data layer fills CognitoFolderID. CreateScoreRuleDefinitionFolder then
                // writes it into the local folder's FOLDERREFERENCEENTITYID.
                ErrorInformation = CognitoFolderObject.CreateFolder(
                    CognitoScoreRuleDefinitionFolderName,
                    ParentFolderID,
                    CognitoScoreRuleDefinitionFolderType,
                    out CognitoFolderID
                );

                return ErrorInformation;
            }
            catch (Exception e)
            {
                // As in every private Cognito helper here, an exception becomes an error XML
                // string labelled with the method name instead of propagating. Callers therefore
                // only test the returned string for null.
                return Helper.PrepareExceptionErrorXML(e, "CreateCognitoScoreRuleDefinitionFolder");
            }
        }

        /// <summary>
        /// Updates a Cognito ScoreRuleDefinition Folder.
        /// </summary>
        /// <param name="NewCognitoScoreRuleDefinitionFolderName">NewCognitoScoreRuleDefinitionFolderName</param>
        /// <param name="CognitoFolderID">Cognito Folder ID</param> 
        /// <returns>Message is return while updating Cognito ScoreRuleDefinition Folder</returns>
        private string UpdateCognitoScoreRuleDefinitionFolder(string NewCognitoScoreRuleDefinitionFolderName, string CognitoFolderID)
        {
            string ErrorInformation = null;

            try
            {
                // The Cognito folder ID is passed as stored, without the "F12" prefix that the
                // create helper adds to parent IDs. Only the name and the fixed folder type go
                // with it.
                ErrorInformation = CognitoFolderObject.UpdateFolder(CognitoFolderID, NewCognitoScoreRuleDefinitionFolderName, CognitoScoreRuleDefinitionFolderType);

                return ErrorInformation;
            }
            catch (Exception e)
            {
                return Helper.PrepareExceptionErrorXML(e, "UpdateCognitoScoreRuleDefinitionFolder");
            }
        }

        /// <summary>
        /// Deletes a Cognito ScoreRuleDefinition Folder.
        /// </summary>
        /// <param name="CognitoFolderID">Cognito Folder ID</param>
        /// <returns>Message is return while deleting Cognito ScoreRuleDefinition Folder</returns>
        private string DeleteCognitoScoreRuleDefinitionFolder(string CognitoFolderID)
        {
            string ErrorInformation = null;

            try
            {
                // Deletion is keyed by the stored Cognito folder ID and the folder type.
                // DeleteScoreRuleDefinitionFolder and the rollback in
                // CreateScoreRuleDefinitionFolder both come through here.
                ErrorInformation = CognitoFolderObject.DeleteFolder(CognitoFolderID, CognitoScoreRuleDefinitionFolderType);

                return ErrorInformation;
            }
            catch (Exception e)
            {
                return Helper.PrepareExceptionErrorXML(e, "DeleteCognitoScoreRuleDefinitionFolder");
            }
        }

        /// <summary>
        /// Creates a Cognito ScoreRuleDefinition
        /// </summary>
        /// <param name="ScoreRuleDefinitionInputXml">ScoreRuleDefinition Configuration</param>
        /// <returns>Message is returned while creating Cognito ScoreRuleDefinition</returns>
        private string CreateCognitoScoreRuleDefinition(ref string ScoreRuleDefinitionInputXml, string FolderID)
        {
            string ErrorInformation = null;

            try
            {
                // The prefix is added with no root check, unlike the folder create helper; for
                // example, a Cognito folder ID of "77" is sent as "F1277". String concatenation
                // turns a null FolderID into just "F12".
                FolderID = CognitoScoreRuleDefinitionFolderPreFix + FolderID;
                // The XML goes by ref, so whatever the Cognito layer writes back into it reaches
                // CreateScoreRuleDefinition and CopyScoreRuleDefinition. Both then read the new
                // IDs from it in MergeCognitoIDs.
                ErrorInformation = CognitoScoreRuleDefinitionObject.CreateScoreRuleDefinition(ref ScoreRuleDefinitionInputXml, FolderID);

                return ErrorInformation;
            }
            catch (Exception e)
            {
                return Helper.PrepareExceptionErrorXML(e, "CreateCognitoScoreRuleDefinition");
            }
        }

        /// <summary>
        /// Updates a Cognito ScoreRuleDefinition
        /// </summary>
        /// <param name="CognitoScoreRuleDefinitionID">Cognito ScoreRuleDefinition ID</param>
        /// <param name="ScoreRuleDefinitionInputXml">ScoreRuleDefinition Configuration</param>        
        /// <returns>Message is returned while updating Cognito ScoreRuleDefinition</returns>
        private string UpdateCognitoScoreRuleDefinition(string CognitoScoreRuleDefinitionID, ref string ScoreRuleDefinitionInputXml, string FolderID)
        {
            string ErrorInformation = null;

            try
            {
                // The target folder's Cognito ID gets the same "F12" prefix as on create. The
                // Cognito update therefore carries the folder the definition is being saved into,
                // and a folder move is mirrored on the Cognito side.
                FolderID = CognitoScoreRuleDefinitionFolderPreFix + FolderID;
                ErrorInformation = CognitoScoreRuleDefinitionObject.UpdateScoreRuleDefinition(CognitoScoreRuleDefinitionID, ref ScoreRuleDefinitionInputXml, FolderID);

                return ErrorInformation;
            }
            catch (Exception e)
            {
                return Helper.PrepareExceptionErrorXML(e, "UpdateCognitoScoreRuleDefinition");
            }
        }

        /// <summary>
        /// Deletes a Cognito ScoreRuleDefinition
        /// </summary>
        /// <param name="CognitoScoreRuleDefinitionID">Cognito ScoreRuleDefinition ID</param>
        /// <returns>Message is returned while deleting Cognito ScoreRuleDefinition</returns>
        private string DeleteCognitoScoreRuleDefinition(string CognitoScoreRuleDefinitionID)
        {
            string ErrorInformation = null;

            try
            {
                // Only the Cognito definition ID is needed. Create and copy call this as a
                // rollback and ignore its result, while DeleteScoreRuleDefinition checks it before
                // touching local data.
                ErrorInformation = CognitoScoreRuleDefinitionObject.DeleteScoreRuleDefinition(CognitoScoreRuleDefinitionID);

                return ErrorInformation;
            }
            catch (Exception e)
            {
                return Helper.PrepareExceptionErrorXML(e, "DeleteCognitoScoreRuleDefinition");
            }
        }

        /// <summary>
        /// Gets a Cognito ScoreRuleDefinition
        /// </summary>
        /// <param name="CognitoScoreRuleDefinitionID">Cognito ScoreRuleDefinition ID</param>
        /// <param name="ScoreRuleDefinitionXmlDoc">ScoreRuleDefinition Configuration</param>
        /// <returns>Message is returned while getting Cognito ScoreRuleDefinition</returns>
        private string GetCognitoScoreRuleDefinitionByID(
            string CognitoScoreRuleDefinitionID,
            out XmlDocument ScoreRuleDefinitionXmlDoc
        )
        {
            string ErrorInformation = null;
            string ScoreRuleDefinitionOutputXml = null;

            ScoreRuleDefinitionXmlDoc = null;

            try
            {
                // The Cognito definition comes back as a string and is parsed only when no error
                // was reported. CopyScoreRuleDefinition expects a SEARCHRESULT root here, which
                // PrepareCognitoScoreRuleDefinitionInputXML navigates.
                ErrorInformation = CognitoScoreRuleDefinitionObject.GetScoreRuleDefinitionByID(CognitoScoreRuleDefinitionID, out ScoreRuleDefinitionOutputXml);

                if (ErrorInformation == null)
                {
                    ScoreRuleDefinitionXmlDoc = new XmlDocument();
                    // On an error the out document stays null. Output that does not parse makes
                    // LoadXml throw, and the catch turns that into error XML.
                    ScoreRuleDefinitionXmlDoc.LoadXml(ScoreRuleDefinitionOutputXml);
                }

                return ErrorInformation;
            }
            catch (Exception e)
            {
                return Helper.PrepareExceptionErrorXML(e, "GetCognitoScoreRuleDefinitionByID");
            }
        }

        /// <summary>
        /// Gets a ScoreRuleDefinition element
        /// </summary>
        /// <param name="ScoreRuleDefinitionID">ScoreRuleDefinition ID</param>
        /// <param name="GetScoreRuleDefinitionFolderDetails">Specify whether to get ScoreRuleDefinition Folder Details</param>
        /// <param name="GetOnlyBasicInfo">Specify whether to get only the basic ScoreRuleDefinition Information</param>
        /// <param name="GetInclusionExclusion">Specify whether to get the ScoreRuleDefinition Inclusions and Exlusions</param>
        /// <param name="GetAssociatedSegmentDetails">Specify whether to get the Associated Segment Information</param>
        /// <param name="GetAssociatedCampaignDetails">Specify whether to get the Associated Campaign Information</param>
        /// <param name="ScoreRuleDefinitionXmlDoc">ScoreRuleDefinition Configuration</param>
        /// <returns>Message is returned while getting ScoreRuleDefinition Configuration</returns>
        public string GetScoreRuleDefinitionByID(
            string ScoreRuleDefinitionID,
            bool GetScoreRuleDefinitionFolderDetails,
            bool GetOnlyBasicInfo,
            bool GetInclusionExclusion,
            bool GetAssociatedSegmentDetails,
            bool GetAssociatedCampaignDetails,
            out XmlDocument ScoreRuleDefinitionXmlDoc
        )
        {
            string ErrorInformation = null;
            string ScoreRuleDefinitionOutputXml = null;

            ScoreRuleDefinitionXmlDoc = null;

            try
            {
                // The ID, the folder-details flag and the basic-info flag are passed to the data
                // layer. CopyScoreRuleDefinition reads the result through
                // SCORERULEDEFINITIONCOLLECTION/SCORERULEDEFINITION paths, and
                // GetScoreRuleDefinitionHierarchy feeds it straight to the navigation stylesheet.
                ErrorInformation = ScoreRuleDefinitionObject.GetScoreRuleDefinitionByID(ScoreRuleDefinitionID, GetScoreRuleDefinitionFolderDetails, GetOnlyBasicInfo, out ScoreRuleDefinitionOutputXml);
                if (ErrorInformation == null)
                {
                    ScoreRuleDefinitionXmlDoc = new XmlDocument();
                    // The document is built only on success, so callers must check the returned
                    // string before using ScoreRuleDefinitionXmlDoc.
                    ScoreRuleDefinitionXmlDoc.LoadXml(ScoreRuleDefinitionOutputXml);
                }
                return ErrorInformation;
            }
            catch (Exception e)
            {
                return Helper.PrepareExceptionErrorXML(e, "GetScoreRuleDefinitionByID");
            }
        }

        /// <summary>
        /// Creates a new ScoreRuleDefinition.
        /// </summary>
        /// <returns>Error message is returned while creating new ScoreRuleDefinition</returns>
        public string CreateScoreRuleDefinition(
            ref string ScoreRuleDefinitionInputXml,
            ref string CognitoScoreRuleDefinitionInputXml,
            string FolderID,
            bool CreateInCognitoSystem,
            out string ScoreRuleDefinitionID
        )
        {
            // Both XML strings are ref parameters and come back changed. The local XML gains the
            // Cognito IDs and the folder link, and the Cognito XML is whatever the Cognito layer
            // returned. ScoreRuleDefinitionID is set only by the local insert.
            string ErrorInformation = null;
            string CognitoScoreRuleDefinitionID = null;
            string CognitoFolderID = null;

            ScoreRuleDefinitionID = null;

            try
            {
                // Without this flag the Cognito side is not touched and the flow goes straight to
                // the local insert.
                if (CreateInCognitoSystem)
                {
                    ErrorInformation = FolderObject.GetCognitoFolderID(FolderID, out CognitoFolderID);
                    // The target folder must already be mapped to a Cognito folder. If the lookup
                    // fails or returns an empty ID, a fixed error is returned before anything is
                    // written anywhere.
                    if (ErrorInformation != null || string.IsNullOrEmpty(CognitoFolderID))
                    {
                        return Helper.PrepareErrorXML("<ERROR>Cognito Folder is not associated with this folder</ERROR>", "CreateScoreRuleDefinition");
                    }

                    // A Cognito failure leaves ErrorInformation set, which skips both the merge
                    // and the local insert below, and that Cognito error is returned.
                    ErrorInformation = CreateCognitoScoreRuleDefinition(ref CognitoScoreRuleDefinitionInputXml, CognitoFolderID);

                    if (ErrorInformation == null)
                    {
                        // This needs the Cognito XML, as left by the create call, to hold
                        // SCORERULEDEFINITION/ID. It also copies the child Cognito IDs onto the
                        // local elements that share a UID attribute.
                        MergeCognitoIDs(ref ScoreRuleDefinitionInputXml, ref CognitoScoreRuleDefinitionInputXml, out CognitoScoreRuleDefinitionID);

                        // Replace inserts the top-level Cognito ID as the last child of the root.
                        // It changes every occurrence of the closing tag, and it adds nothing if
                        // the XML has no literal "</SCORERULEDEFINITION>", for example a
                        // self-closing root.
                        ScoreRuleDefinitionInputXml = ScoreRuleDefinitionInputXml.Replace("</SCORERULEDEFINITION>",
                            "<SCORERULEDEFCOGNITOID>" + CognitoScoreRuleDefinitionID + "</SCORERULEDEFCOGNITOID></SCORERULEDEFINITION>");
                    }
                }

                // This step is also reached with no Cognito work at all, because ErrorInformation
                // is still null when CreateInCognitoSystem is false.
                if (ErrorInformation == null)
                {
                    // The relation element with DISASSOCIATE='FALSE' and PARENTID='TRUE' links the
                    // new definition to the local FolderID. UpdateScoreRuleDefinition uses the
                    // same element with the values flipped to drop a link. The caller sees this
                    // addition through the ref string.
                    ScoreRuleDefinitionInputXml = ScoreRuleDefinitionInputXml.Replace("</SCORERULEDEFINITION>",
                        "<FOLDER_SCORERULEDEFINITION TYPE='RELATION' DISASSOCIATE='FALSE' PARENTID='TRUE'>" + FolderID + "</FOLDER_SCORERULEDEFINITION></SCORERULEDEFINITION>");

                    // The local data layer assigns ScoreRuleDefinitionID. Rollback of the Cognito
                    // record happens only on this call's failure, not on a later count-refresh
                    // failure.
                    ErrorInformation = ScoreRuleDefinitionObject.CreateScoreRuleDefinition(ref ScoreRuleDefinitionInputXml, out ScoreRuleDefinitionID);
                    if (ErrorInformation != null)
                    {
                        // If the local insert fails, the analytics record is removed so the two
                        // systems stay in step. The insert error is returned and the delete
                        // result is not.
                        DeleteCognitoScoreRuleDefinition(CognitoScoreRuleDefinitionID);
                    }
                    else
                    {
                        //Update the folder item count once the ScoreRuleDefinition has been created
                        ErrorInformation = UpdateScoreRuleDefinitionFolderCount(FolderID);
                    }
                }

                // If the folder count refresh fails, its error is returned even though the
                // definition now exists in both systems.
                return ErrorInformation;
            }
            catch (Exception e)
            {
                return Helper.PrepareExceptionErrorXML(e, "CreateScoreRuleDefinition");
            }
        }

        /// <summary>
        /// Updates the ScoreRuleDefinition.
        /// </summary>
        /// <param name="ScoreRuleDefinitionID">ScoreRuleDefinition ID</param>
        /// <param name="ScoreRuleDefinitionConfigXml">ScoreRuleDefinition Configuration</param>
        /// <param name="CognitoScoreRuleDefinitionConfigXml">Cognito ScoreRuleDefinition Configuration</param>
        /// <param name="FolderID">ScoreRuleDefinition Folder ID</param>
        /// <returns>Error message is returned while updating ScoreRuleDefinition</returns>
        public string UpdateScoreRuleDefinition(
            string ScoreRuleDefinitionID,
            ref string ScoreRuleDefinitionConfigXml,
            ref string CognitoScoreRuleDefinitionConfigXml,
            string FolderID
        )
        {
            string ErrorInformation = null;
            string CognitoFolderID = null;
            string CognitoScoreRuleDefinitionID = null;
            string ScoreRuleDefinitionFolderID = null;
            bool IsFolderChanged = false;
            string CreateDBScoreRuleDefintion = null;

            try
            {
                // A move is detected by comparing the stored folder with the requested one as
                // plain strings. For example, stored "10" and requested "11" sets IsFolderChanged.
                ErrorInformation = ScoreRuleDefinitionObject.GetScoreRuleDefinitionFolderID(ScoreRuleDefinitionID, out ScoreRuleDefinitionFolderID);
                // A failed lookup only leaves IsFolderChanged false, because the next call
                // overwrites ErrorInformation before it is checked again.
                if (ErrorInformation == null && !string.IsNullOrEmpty(ScoreRuleDefinitionFolderID) && ScoreRuleDefinitionFolderID != FolderID)
                {
                    IsFolderChanged = true;
                }

                // Everything below runs against the target folder's Cognito mapping. An error here
                // stops every write and is returned.
                ErrorInformation = FolderObject.GetCognitoFolderID(FolderID, out CognitoFolderID);
                // When the target folder has no Cognito ID, the definition's Cognito ID is never
                // fetched, so the Cognito update below is skipped whatever the definition itself
                // holds.
                if (ErrorInformation == null && !string.IsNullOrEmpty(CognitoFolderID))
                {
                    ErrorInformation = ScoreRuleDefinitionObject.GetCognitoScoreRuleDefinitionID(ScoreRuleDefinitionID, out CognitoScoreRuleDefinitionID);
                }

                // The Cognito update needs both mappings: the target folder's Cognito ID and the
                // definition's own Cognito ID.
                if (ErrorInformation == null && !string.IsNullOrEmpty(CognitoScoreRuleDefinitionID))
                {
                    // The Cognito config goes by ref, so IDs assigned by the Cognito layer to
                    // newly added rules or elements are available to the merge that follows.
                    ErrorInformation = UpdateCognitoScoreRuleDefinition(CognitoScoreRuleDefinitionID, ref CognitoScoreRuleDefinitionConfigXml, CognitoFolderID);
                    if (ErrorInformation == null)
                    {
                        // The merge reuses an existing SCORERULEDEFCOGNITOID or STELEMENTCOGNITOID
                        // child rather than adding a second one. Repeated updates therefore just
                        // overwrite the stored Cognito IDs.
                        MergeCognitoIDs(ref ScoreRuleDefinitionConfigXml, ref CognitoScoreRuleDefinitionConfigXml, out CognitoScoreRuleDefinitionID);
                    }
                }

                // A Cognito failure skips every local write, so the local record is left as it
                // was.
                if (ErrorInformation == null)
                {
                    // The move path builds its XML in CreateDBScoreRuleDefintion. The caller's
                    // ScoreRuleDefinitionConfigXml keeps only the merged IDs and never gains a
                    // folder element.
                    if (IsFolderChanged)
                    {
                        //bind the ScoreRuleDefinition to the new parent folder
                        CreateDBScoreRuleDefintion = ScoreRuleDefinitionConfigXml.Replace("</SCORERULEDEFINITION>",
                            "<FOLDER_SCORERULEDEFINITION TYPE='RELATION' DISASSOCIATE='FALSE' PARENTID='TRUE'>" + FolderID + "</FOLDER_SCORERULEDEFINITION></SCORERULEDEFINITION>");
                        // The new link is written before the old one is removed, so the definition
                        // is never without a folder. The old link is removed only when the new one
                        // was written, and folder counts are not refreshed after a move.
                        ErrorInformation = ScoreRuleDefinitionObject.UpdateScoreRuleDefinition(ref CreateDBScoreRuleDefintion);

                        // Only when the link to the new folder was written is the old one removed.
                        // If this second update fails, its error is returned while the first
                        // update's link stays in place.
                        if (ErrorInformation == null)
                        {
                            //remove the binding to the old folder
                            CreateDBScoreRuleDefintion = ScoreRuleDefinitionConfigXml.Replace("</SCORERULEDEFINITION>",
                                "<FOLDER_SCORERULEDEFINITION TYPE='RELATION' DISASSOCIATE='TRUE' PARENTID='FALSE'>" + ScoreRuleDefinitionFolderID + "</FOLDER_SCORERULEDEFINITION></SCORERULEDEFINITION>");
                            // The same config is sent again with the unlink element, so the
                            // definition's fields are written twice on a move.
                            ErrorInformation = ScoreRuleDefinitionObject.UpdateScoreRuleDefinition(ref CreateDBScoreRuleDefintion);
                        }

                    }
                    else
                    {
                        // With no move the merged config is saved as is, and the folder links are
                        // left alone.
                        ErrorInformation = ScoreRuleDefinitionObject.UpdateScoreRuleDefinition(ref ScoreRuleDefinitionConfigXml);
                    }
                }

                return ErrorInformation;
            }
            catch (Exception e)
            {
                return Helper.PrepareExceptionErrorXML(e, "UpdateScoreRuleDefinition");
            }
        }

        /// <summary>
        /// Deletes a ScoreRuleDefinition
        /// </summary>
        /// <param name="ScoreRuleDefinitionID">ScoreRuleDefinition ID</param>
        /// <returns>Error message is returned while deleting ScoreRuleDefinition</returns>
        public string DeleteScoreRuleDefinition(
            string ScoreRuleDefinitionID
        )
        {
            string ScoreRuleDefinitionInputXml = null;
            string CognitoScoreRuleDefinitionID = null;
            string ErrorInformation = null;
            string ScoreRuleDefinitionFolderID = null;

            try
            {
                //Delete the Cognito ScoreRuleDefinition
                ErrorInformation = ScoreRuleDefinitionObject.GetCognitoScoreRuleDefinitionID(ScoreRuleDefinitionID, out CognitoScoreRuleDefinitionID);
                // The Cognito record is deleted before the local one. A failure there, or in the
                // ID lookup before it, leaves the local definition untouched and returns that
                // error.
                if (ErrorInformation == null && !string.IsNullOrEmpty(CognitoScoreRuleDefinitionID))
                {
                    ErrorInformation = DeleteCognitoScoreRuleDefinition(CognitoScoreRuleDefinitionID);
                }

                // The folder lookup that follows is made before the local delete, while the
                // definition and its folder link still exist. Its return value is not checked, and
                // only its out value decides whether a count refresh runs.
                if (ErrorInformation == null)
                {
                    //Get the parent folder ID of the ScoreRuleDefinition
                    ScoreRuleDefinitionObject.GetScoreRuleDefinitionFolderID(ScoreRuleDefinitionID, out ScoreRuleDefinitionFolderID);

                    // The delete needs only the definition ID, which is placed between the tags as
                    // given.
                    ScoreRuleDefinitionInputXml = "<SCORERULEDEFINITION><SCORERULEDEFINITIONID>" + ScoreRuleDefinitionID + "</SCORERULEDEFINITIONID></SCORERULEDEFINITION>";
                    ErrorInformation = ScoreRuleDefinitionObject.DeleteScoreRuleDefinition(ref ScoreRuleDefinitionInputXml);

                    //update the folder item count once the ScoreRuleDefinition has been deleted
                    if (ErrorInformation == null && ScoreRuleDefinitionFolderID != null)
                    {
                        // The count is refreshed by a new search over the old folder rather than
                        // by decrementing, so it stays correct even if it was off before.
                        ErrorInformation = UpdateScoreRuleDefinitionFolderCount(ScoreRuleDefinitionFolderID);
                    }
                }

                return ErrorInformation;
            }
            catch (Exception e)
            {
                return Helper.PrepareExceptionErrorXML(e, "DeleteScoreRuleDefinition");
            }
        }

        /// <summary>
        /// Get's the Cognito ScoreRuleDefinition ID.
        /// </summary>
        /// <param name="ScoreRuleDefinitionID">Input ScoreRuleDefinition ID</param>
        /// <param name="CognitoScoreRuleDefinitionID">Output Cognito ScoreRuleDefinition ID</param>
        /// <returns>Error message is returned while Getting ScoreRuleDefinition Configuration</returns>
        public string GetCognitoScoreRuleDefinitionID(string ScoreRuleDefinitionID, out string CognitoScoreRuleDefinitionID)
        {
            string ErrorInformation = null;
            // This method has no try block, so an exception from the data layer reaches the
            // caller, unlike the other string-returning public methods here.
            ErrorInformation = ScoreRuleDefinitionObject.GetCognitoScoreRuleDefinitionID(ScoreRuleDefinitionID, out CognitoScoreRuleDefinitionID);
            return ErrorInformation;
        }

        /// <summary>
        /// Copies a ScoreRuleDefinition
        /// </summary>
        /// <returns>Error message is returned while updating ScoreRuleDefinition Configuration</returns>
        public string CopyScoreRuleDefinition(
            string SourceScoreRuleDefinitionID,
            string ScoreRuleDefinitionName,
            string FolderID,
            ref string NewScoreRuleDefinitionInputXml,
            string CopyScoreRuleDefinitionEntityConfigXml,
            bool CreateInCognitoSystem,
            out string ScoreRuleDefinitionID
        )
        {
            // The source definition is loaded and, on the Cognito path, its Cognito copy is
            // re-created under new UIDs with Create markers. The source is then overlaid with the
            // caller's values and stripped of IDs, and the copy is saved locally with the Cognito
            // record rolled back on failure. NewScoreRuleDefinitionInputXml comes back as the XML
            // that was saved.
            string ErrorInformation = null;
            XmlDocument xmlDoc_CognitoScoreRuleDefinition = null;
            XmlDocument xmlDoc_ScoreRuleDefinition = null;
            string CognitoFolderID = null;
            string CognitoScoreRuleDefinitionID = null;
            string CognitoScoreRuleDefinitionConfigXml = null;
            XmlDocument ScoreRuleDefinitionConfigXmlDoc = null;
            XmlNode XmlCognitoScoreRuleDefinitionNode;

            ScoreRuleDefinitionID = null;

            try
            {
                // The source is loaded with folder details, because
                // PrepareScoreRuleDefinitionInputXML removes the FOLDER_SCORERULEDEFINITION
                // element and throws if it is missing.
                if (ErrorInformation == null)
                {
                    // Get the entire Source ScoreRuleDefinition Configuration
                    ErrorInformation = GetScoreRuleDefinitionByID(SourceScoreRuleDefinitionID, true, false, true, true, false, out xmlDoc_ScoreRuleDefinition);
                }

                // The Cognito work must finish before the local copy, because the local XML needs
                // the new Cognito IDs merged in.
                if (CreateInCognitoSystem)
                {
                    // As in CreateScoreRuleDefinition, the target folder must map to a Cognito
                    // folder, or a fixed error is returned before any write.
                    ErrorInformation = FolderObject.GetCognitoFolderID(FolderID, out CognitoFolderID);
                    if (ErrorInformation != null || string.IsNullOrEmpty(CognitoFolderID))
                    {
                        return Helper.PrepareErrorXML("<ERROR>Cognito Folder is not associated with this folder</ERROR>", "CopyScoreRuleDefinition");
                    }
                    if (ErrorInformation == null)
                    {
                        // The source's top-level Cognito ID is read from the loaded document. If
                        // that element is absent, SelectSingleNode yields null and the InnerText
                        // access throws into the catch.
                        CognitoScoreRuleDefinitionID = xmlDoc_ScoreRuleDefinition.SelectSingleNode("SCORERULEDEFINITIONCOLLECTION/SCORERULEDEFINITION/SCORERULEDEFCOGNITOID").InnerText;
                    }
                    if (ErrorInformation == null && !string.IsNullOrEmpty(CognitoScoreRuleDefinitionID))
                    {
                        // An empty source Cognito ID leaves the Cognito document null, and the
                        // preparation step below then throws into the catch.
                        ErrorInformation = GetCognitoScoreRuleDefinitionByID(CognitoScoreRuleDefinitionID, out xmlDoc_CognitoScoreRuleDefinition);
                    }

                    if (ErrorInformation == null)
                    {
                        // A new GUID pairs each Cognito element with the local element that stores
                        // its ID, and the Cognito IDs are stripped. The copy's name is set and
                        // segments, splits and groups are marked Operation="Create".
                        PrepareCognitoScoreRuleDefinitionInputXML(ScoreRuleDefinitionName, ref xmlDoc_CognitoScoreRuleDefinition, ref xmlDoc_ScoreRuleDefinition);
                        // The inner XML of SEARCHRESULT is its SCORERULEDEFINITION element.
                        // MergeCognitoIDs later needs exactly that as the document root to find
                        // SCORERULEDEFINITION/ID.
                        CognitoScoreRuleDefinitionConfigXml = xmlDoc_CognitoScoreRuleDefinition.SelectSingleNode("SEARCHRESULT").InnerXml;
                        // The copy is created in the target folder's Cognito folder. Its new IDs
                        // come back through the ref string together with the UIDs set above.
                        ErrorInformation = CreateCognitoScoreRuleDefinition(ref CognitoScoreRuleDefinitionConfigXml, CognitoFolderID);
                    }
                }

                if (ErrorInformation == null)
                {
                    // Copy the User specified values to the Cloned ScoreRuleDefinition config
                    ScoreRuleDefinitionConfigXmlDoc = new XmlDocument();
                    // This is the caller's XML of values to override. If it starts with an XML
                    // declaration, FirstChild is that declaration, which has no child nodes, so
                    // nothing is copied.
                    ScoreRuleDefinitionConfigXmlDoc.LoadXml(NewScoreRuleDefinitionInputXml);

                    foreach (XmlNode CopyTagNode in ScoreRuleDefinitionConfigXmlDoc.FirstChild.ChildNodes)
                    {
                        // Each child of the caller's root replaces the inner XML of the same-named
                        // child of the source definition, so a child named X sets
                        // SCORERULEDEFINITION/X. A name the source lacks gives a null node and
                        // throws into the catch.
                        xmlDoc_ScoreRuleDefinition.SelectSingleNode("SCORERULEDEFINITIONCOLLECTION/SCORERULEDEFINITION/" + CopyTagNode.Name).InnerXml = CopyTagNode.InnerXml;
                    }

                    // This strips the source's rule and element IDs, reduces embedded segments to
                    // relations, marks the inclusion, exclusion and element relations for
                    // creation, and drops the folder link.
                    PrepareScoreRuleDefinitionInputXML(ref xmlDoc_ScoreRuleDefinition);

                    if (CreateInCognitoSystem)
                    {
                        // The source's own top-level Cognito ID is removed first, so the copy ends
                        // up with only the new ID appended below.
                        XmlCognitoScoreRuleDefinitionNode = xmlDoc_ScoreRuleDefinition.SelectSingleNode("SCORERULEDEFINITIONCOLLECTION/SCORERULEDEFINITION/SCORERULEDEFCOGNITOID");
                        if (XmlCognitoScoreRuleDefinitionNode != null)
                        {
                            XmlCognitoScoreRuleDefinitionNode.ParentNode.RemoveChild(XmlCognitoScoreRuleDefinitionNode);
                        }

                        // Only on the Cognito path is the prepared copy written into
                        // NewScoreRuleDefinitionInputXml. Otherwise the data layer receives the
                        // caller's override XML unchanged, together with the source ID.
                        NewScoreRuleDefinitionInputXml = xmlDoc_ScoreRuleDefinition.SelectSingleNode("SCORERULEDEFINITIONCOLLECTION/SCORERULEDEFINITION").OuterXml;
                        // The merge matches elements by the UID attributes set at the preparation
                        // step. This works only if those UIDs are still present in the XML the
                        // Cognito create returned.
                        MergeCognitoIDs(ref NewScoreRuleDefinitionInputXml, ref CognitoScoreRuleDefinitionConfigXml, out CognitoScoreRuleDefinitionID);

                        // The new top-level Cognito ID is appended as the last child, in the same
                        // way CreateScoreRuleDefinition does it.
                        NewScoreRuleDefinitionInputXml = NewScoreRuleDefinitionInputXml.Replace(
                            "</SCORERULEDEFINITION>",
                            "<SCORERULEDEFCOGNITOID>" + CognitoScoreRuleDefinitionID + "</SCORERULEDEFCOGNITOID></SCORERULEDEFINITION>"
                        );
                    }

                    // The data layer receives the source ID, the new definition XML and the entity
                    // config. No folder relation for FolderID is added here, since the preparation
                    // step removed the source's.
                    ErrorInformation = ScoreRuleDefinitionObject.CopyScoreRuleDefinition(SourceScoreRuleDefinitionID, ref NewScoreRuleDefinitionInputXml, CopyScoreRuleDefinitionEntityConfigXml, out ScoreRuleDefinitionID);
                    if (ErrorInformation != null)
                    {
                        // The Cognito copy is removed so it is not left without a local record.
                        // Its result is ignored and the copy error is returned.
                        DeleteCognitoScoreRuleDefinition(CognitoScoreRuleDefinitionID);
                    }
                    else
                    {
                        //Update the folder item count once the ScoreRuleDefinition has been copied
                        ErrorInformation = UpdateScoreRuleDefinitionFolderCount(FolderID);
                    }
                }

                return ErrorInformation;
            }
            catch (Exception e)
            {
                return Helper.PrepareExceptionErrorXML(e, "CopyScoreRuleDefinition");
            }
        }

        /// <summary>
        /// Creates a new ScoreRuleDefinition folder.
        /// </summary>
        /// <param name="ScoreRuleDefinitionFolderName">Input ScoreRuleDefinition folder name</param>
        /// <param name="ParentFolderID">Input Parent folder ID</param>
        /// <param name="FolderInputXml">Input folder Input XML</param>
        /// <param name="FolderID">ScoreRuleDefinition Folder ID</param>
        /// <returns>Error message is returned while creating new ScoreRuleDefinition Folder</returns>
        public string CreateScoreRuleDefinitionFolder(string ScoreRuleDefinitionFolderName, string ParentFolderID, ref string FolderInputXml, bool CreateInCognitoSystem, out string FolderID)
        {
            // The Cognito folder, if requested, is created first under the parent's Cognito
            // folder. Its ID goes into the local folder XML, and the local folder is then created
            // under ParentFolderID. A local failure deletes the Cognito folder again.
            string ErrorInformation = null;
            string CognitoParentFolderID = null;
            string CognitoScoreRuleDefinitionFolderID = null;

            FolderID = null;

            try
            {
                if (CreateInCognitoSystem)
                {
                    ErrorInformation = FolderObject.GetCognitoFolderID(ParentFolderID, out CognitoParentFolderID);
                    // The parent folder must already have a Cognito folder; otherwise a fixed
                    // error is returned and nothing is created.
                    if (ErrorInformation != null || string.IsNullOrEmpty(CognitoParentFolderID))
                    {
                        return Helper.PrepareErrorXML("<ERROR>Cognito Folder is not associated with this folder</ERROR>", "CreateScoreRuleDefinition");
                    }

                    //Create the Cognito folder
                    ErrorInformation = CreateCognitoScoreRuleDefinitiontFolder(ScoreRuleDefinitionFolderName, CognitoParentFolderID, out CognitoScoreRuleDefinitionFolderID);

                    //Adding the Cognito folder ID in Input XML
                    if (ErrorInformation == null)
                    {
                        // FOLDERREFERENCEENTITYID carries the new Cognito folder ID into the local
                        // record, which is where later folder updates and deletes look it up
                        // through GetCognitoFolderID. The root folder holds the root constant in
                        // this same element.
                        FolderInputXml = FolderInputXml.Replace("</FOLDER>",
                            "<FOLDERREFERENCEENTITYID>" + CognitoScoreRuleDefinitionFolderID + "</FOLDERREFERENCEENTITYID></FOLDER>");
                    }

                }

                // With no Cognito folder requested this is the only write, and ErrorInformation is
                // still null at this point.
                if (ErrorInformation == null)
                {
                    //Create the regular folder
                    ErrorInformation = FolderObject.CreateFolder(ParentFolderID, ref FolderInputXml, out FolderID);

                    //In case of exceptions, delete the New Cognito folder.
                    if (ErrorInformation != null)
                    {
                        // This rolls back the analytics folder when the local create fails. The
                        // original error is returned.
                        DeleteCognitoScoreRuleDefinitionFolder(CognitoScoreRuleDefinitionFolderID);
                    }

                }

                return ErrorInformation;
            }
            catch (Exception e)
            {
                return Helper.PrepareExceptionErrorXML(e, "CreateScoreRuleDefinitionFolder");
            }
        }

        /// <summary>
        /// Updates a ScoreRuleDefinition Folder.
        /// </summary>
        /// <param name="NewScoreRuleDefinitionFolderName">NewScoreRuleDefinitionFolderName</param>
        /// <param name="FolderID">Folder ID which is to be updated</param>        
        /// <param name="FolderInputXml">Input Folder XML</param>
        /// <returns>Error message is returned while updating ScoreRuleDefinition Folder</returns>
        public string UpdateScoreRuleDefinitionFolder(string NewScoreRuleDefinitionFolderName, string FolderID, ref string FolderInputXml)
        {
            string ErrorInformation = null;
            string CognitoScoreRuleDefinitionFolderID = null;

            try
            {
                // The Cognito folder is renamed first. A Cognito failure skips the local update
                // and is returned.
                ErrorInformation = FolderObject.GetCognitoFolderID(FolderID, out CognitoScoreRuleDefinitionFolderID);
                if (ErrorInformation == null && !string.IsNullOrEmpty(CognitoScoreRuleDefinitionFolderID))
                {
                    // Only the new name goes to the Cognito side.
                    ErrorInformation = UpdateCognitoScoreRuleDefinitionFolder(NewScoreRuleDefinitionFolderName, CognitoScoreRuleDefinitionFolderID);
                }

                if (ErrorInformation == null)
                {
                    // The local folder is updated from FolderInputXml as supplied.
                    // NewScoreRuleDefinitionFolderName is not written into it here.
                    ErrorInformation = FolderObject.UpdateFolder(ref FolderInputXml);
                }

                return ErrorInformation;
            }
            catch (Exception e)
            {
                return Helper.PrepareExceptionErrorXML(e, "UpdateScoreRuleDefinitionFolder");
            }
        }

        /// <summary>
        /// Delete's a Score Rule Definition Definition folder.
        /// </summary>
        /// <param name="FolderID">Folder ID which is to be deleted</param>
        /// <returns>Error message is returned while deleting ScoreRuleDefinition folder</returns>
        public string DeleteScoreRuleDefinitionFolder(string FolderID)
        {
            string ErrorInformation = null;
            string CognitoScoreRuleDefinitionFolderID = null;
            string FolderInputXml = null;
            try
            {
                // The Cognito folder is deleted before the local one. A Cognito failure leaves the
                // local folder in place and returns that error.
                ErrorInformation = FolderObject.GetCognitoFolderID(FolderID, out CognitoScoreRuleDefinitionFolderID);
                if (ErrorInformation == null && !string.IsNullOrEmpty(CognitoScoreRuleDefinitionFolderID))
                {
                    ErrorInformation = DeleteCognitoScoreRuleDefinitionFolder(CognitoScoreRuleDefinitionFolderID);
                }

                if (ErrorInformation == null)
                {
                    // The local delete needs only the folder ID, which is placed between the tags
                    // as given.
                    FolderInputXml = "<FOLDER><FOLDERID>" + FolderID + "</FOLDERID></FOLDER>";
                    ErrorInformation = FolderObject.DeleteFolder(ref FolderInputXml);
                }

                return ErrorInformation;
            }
            catch (Exception e)
            {
                return Helper.PrepareExceptionErrorXML(e, "DeleteScoreRuleDefinitionFolder");
            }
        }

        /// <summary>
        /// Updates the ScoreRuleDefinitionFolderCount.
        /// </summary>
        /// <param name="ScoreRuleDefinitionParentFolderID">ScoreRuleDefinition Parent Folder ID</param>
        /// <returns>Error message is returned while Updating ScoreRuleDefinition</returns>
        public string UpdateScoreRuleDefinitionFolderCount(string ScoreRuleDefinitionParentFolderID)
        {
            // The definitions in the folder are counted by a search, and the result is stored as
            // the folder's FOLDERITEMCOUNT. Create, copy and delete call this after a successful
            // local write, so the count is recomputed rather than adjusted.
            string ErrorInformation = null;
            StringBuilder sbInputXml = null;
            string ScoreRuleDefinitionCountInXml = null;
            string FolderInputXml = null;
            XmlDocument ScoreRuleDefinitionCountInXmlDoc = null;

            try
            {
                sbInputXml = new StringBuilder();
                // The search targets SCORERULEDEFINITION entities linked top-down through
                // FOLDER_SCORERULEDEFINITION to the given folder ID. The session attributes come
                // from the base class. With THRESHOLD_COUNT 0, GetHierarchialData reports a count
                // rather than rows.
                sbInputXml.AppendFormat(@"<SEARCH>
                                        <SESSIONINFO Language='{0}' TenantName='{1}' UserID='{2}' SessionID='{3}'/>
						                <TARGETOBJECT>SCORERULEDEFINITION</TARGETOBJECT>
						                <TARGETOBJECTTYPE>ENTITY</TARGETOBJECTTYPE>
                                        <THRESHOLD_COUNT>0</THRESHOLD_COUNT>
						                <TARGETENTITY>
							                <FILTERLIST>
								                <FILTER>
									                <EXPRESSION>FOLDERID</EXPRESSION>
									                <OPERATOR>EQUALTO</OPERATOR>
									                <EXPRESSIONVALUE>{4}</EXPRESSIONVALUE>
									                <ISCASESENSITIVE>False</ISCASESENSITIVE>
                                                    <RELATIONSHIPNAME IsParent='TOPDOWN'>FOLDER_SCORERULEDEFINITION</RELATIONSHIPNAME>
								                </FILTER>
							                </FILTERLIST>
						                </TARGETENTITY>
					                </SEARCH>",
                           CurrentLanguage,
                           TenantName,
                           UserID,
                           SessionID,
                           ScoreRuleDefinitionParentFolderID);

                // The data itself is not used, only the count carried in the returned string.
                ErrorInformation = HelperObj.GetHierarchialData(sbInputXml.ToString(), out ScoreRuleDefinitionCountInXml);

                //With a threshold count of 0 the search returns the result count in the error information
                if (ErrorInformation != null)
                {
                    ScoreRuleDefinitionCountInXmlDoc = new XmlDocument();
                    // The returned string is parsed as XML. Text that does not parse throws into
                    // the catch, and its exception XML is returned.
                    ScoreRuleDefinitionCountInXmlDoc.LoadXml(ErrorInformation);

                    // The count is read from ERRORINFORMATION/SEARCHRESULT_COUNT under the
                    // document element. For example, a folder "42" with 3 linked definitions gives
                    // <FOLDERITEMCOUNT>3</FOLDERITEMCOUNT>. If that element is missing, the
                    // InnerText access throws into the catch.
                    FolderInputXml = @"<FOLDER>
                                    <FOLDERID>" + ScoreRuleDefinitionParentFolderID + @"</FOLDERID>
                                    <FOLDERITEMCOUNT>" + ScoreRuleDefinitionCountInXmlDoc.DocumentElement.SelectSingleNode("ERRORINFORMATION/SEARCHRESULT_COUNT").InnerText + @"</FOLDERITEMCOUNT>
                                  </FOLDER>";

                    ErrorInformation = FolderObject.UpdateFolder(ref FolderInputXml);
                }
                else
                {
                    // A null search result is written as a count of 0.
                    FolderInputXml = @"<FOLDER>
                                    <FOLDERID>" + ScoreRuleDefinitionParentFolderID + @"</FOLDERID>
                                    <FOLDERITEMCOUNT>0</FOLDERITEMCOUNT>
                                  </FOLDER>";

                    ErrorInformation = FolderObject.UpdateFolder(ref FolderInputXml);
                }
            }
            catch (Exception e)
            {
                ErrorInformation = Helper.PrepareExceptionErrorXML(e, "UpdateScoreRuleDefinitionFolderCount");
            }

            // This method returns after the try block instead of inside it, so the update result
            // and the exception XML leave through the same return.
            return ErrorInformation;
        }

        /// <summary>
        /// Gets the ScoreRuleDefinition Count in the folder
        /// </summary>
        /// <param name="FolderID">Folder ID</param>
        /// <param name="GetGrossCount">Specify whether to get Tenant Level ScoreRuleDefinition count or total ScoreRuleDefinition count</param>
        /// <returns>Returns the ScoreRuleDefinition Count in the folder</returns>
        public int GetScoreRuleDefinitionFolderItemCount(string FolderID, bool GetGrossCount)
        {
            // This is a direct pass-through with no try block. GetGrossCount goes to the data
            // layer as given, and any exception reaches the caller.
            return FolderObject.GetFolderItemCount(FolderID, GetGrossCount);
        }

        /// <summary>
        /// Get the ScoreRuleDefinition parent folder
        /// </summary>
        /// <param name="ScoreRuleDefinitionID">ScoreRuleDefinition ID</param>
        /// <param name="SearchOutputXmlDoc">ScoreRuleDefinition Folder Configuration</param>
        /// <returns>Message is returned while getting ScoreRuleDefinition Folder</returns>
        public string GetScoreRuleDefinitionParentFolderByID(string ScoreRuleDefinitionID,
            out XmlDocument SearchOutputXmlDoc)
        {
            string ErrorInformation = null;
            string SearchOutputXml = null;

            SearchOutputXmlDoc = null;

            try
            {
                // Same pattern as the other getters: the data layer's string is parsed only when
                // no error is reported, and SearchOutputXmlDoc stays null otherwise.
                ErrorInformation = ScoreRuleDefinitionObject.GetScoreRuleDefinitionFolderByID(
                    ScoreRuleDefinitionID,
                    out SearchOutputXml
                );

                if (ErrorInformation == null)
                {
                    SearchOutputXmlDoc = new XmlDocument();
                    SearchOutputXmlDoc.LoadXml(SearchOutputXml);
                }

                return ErrorInformation;
            }
            catch (Exception e)
            {
                return Helper.PrepareExceptionErrorXML(e, "GetScoreRuleDefinitionParentFolderByID");
            }
        }

        /// <summary>
        /// Get the ScoreRuleDefinition Folder
        /// </summary>
        /// <param name="FolderID">Folder ID</param>
        /// <param name="GetFolderConfiguration">Whether to get folder configuration or only basic details</param>
        /// <param name="SearchOutputXmlDoc">ScoreRuleDefinition Folder Configuration</param>
        /// <returns>Message is returned while getting ScoreRuleDefinition Folder</returns>
        public string GetScoreRuleDefinitionFolderByID(
            string FolderID,
            bool GetFolderConfiguration,
            out XmlDocument SearchOutputXmlDoc
        )
        {
            string ErrorInformation = null;
            string SearchOutputXml = null;

            SearchOutputXmlDoc = null;

            try
            {
                // The third argument is fixed at false. Only GetFolderConfiguration varies with
                // the caller.
                ErrorInformation = FolderObject.GetFolderByID(FolderID, GetFolderConfiguration, false, out SearchOutputXml);

                if (ErrorInformation == null)
                {
                    SearchOutputXmlDoc = new XmlDocument();
                    SearchOutputXmlDoc.LoadXml(SearchOutputXml);
                }

                return ErrorInformation;
            }
            catch (Exception e)
            {
                return Helper.PrepareExceptionErrorXML(e, "GetScoreRuleDefinitionFolderByID");
            }
        }

        /// <summary>
        /// Creates the ScoreRuleDefinition Root Folder.
        /// </summary>
        /// <returns>Error message is returned while creating new ScoreRuleDefinition Folder</returns>
        public string CreateScoreRuleDefinitionFoldeRoot()
        {
            string Errorinformation = null;
            string FolderInputXml = null;
            string FolderID = null;

            try
            {
                // The root folder has no parent. FOLDERHIERARCHYTYPE ties it to the tree that the
                // tree methods list, and its reference ID equals the Cognito root ID.
                FolderInputXml = @"<FOLDER>
                                    <FOLDERNAME>" + ScoreRuleDefinitionFolderRootFolderName + @"</FOLDERNAME>
                                    <FOLDERHIERARCHYTYPE>" + ScoreRuleDefinitionFolderTreeType + @"</FOLDERHIERARCHYTYPE>
                                    <FOLDERREFERENCEENTITYID>SCORERULEDEFINITION</FOLDERREFERENCEENTITYID>
                              </FOLDER>";

                // The new FolderID is discarded. GetScoreRuleDefinitionFolderTreeHierarchy
                // re-fetches the folder list to see it.
                Errorinformation = FolderObject.CreateFolder(null, ref FolderInputXml, out FolderID);
            }
            catch (Exception e)
            {
                return Helper.PrepareExceptionErrorXML(e, "CreateScoreRuleDefinitionFoldeRoot");
            }

            return Errorinformation;
        }

        /// <summary>
        /// Get the ScoreRuleDefinition folder Tree
        /// </summary>
        /// <param name="TreePostBackType">Tree postback type</param>
        /// <param name="TreeSelectionMode">Tree Selection mode</param>
        /// <param name="GetScoreRuleDefinitionCount">Whether to get ScoreRuleDefinition Count or not</param>
        /// <param name="TreeXmlDoc">Tree Xml</param>
        /// <returns>Message is returned while getting ScoreRuleDefinition Folder</returns>
        public string GetScoreRuleDefinitionFolderTreeHierarchy(
            string TreePostBackType,
            string TreeSelectionMode,
            bool ShowIcons,
            bool GetScoreRuleDefinitionCount,
            bool CreateIfNotFound,
            out XmlDocument TreeXmlDoc
        )
        {
            // Lists every folder of this tree type, creating the root folder first if the tree is
            // empty and CreateIfNotFound is set. The list is then turned into tree XML through the
            // navigation stylesheet, as a full tree with nothing loaded on demand.
            string ErrorInformation = null;
            string TreeListXml = null;
            XmlDocument TreeListXmlDoc = null;
            string XsltPath = null;
            XsltArgumentList XsltArgs = null;

            TreeXmlDoc = null;

            try
            {
                ErrorInformation = FolderObject.GetFolderHierarchyTypeList(ScoreRuleDefinitionFolderTreeType, false, out TreeListXml);

                // An error or an empty list string skips everything, and an empty string yields a
                // null error with a null TreeXmlDoc.
                if (ErrorInformation == null && !string.IsNullOrEmpty(TreeListXml))
                {
                    TreeListXmlDoc = new XmlDocument();
                    TreeListXmlDoc.LoadXml(TreeListXml);

                    // A root element with no children means the tree has no folders yet.
                    if (TreeListXmlDoc.DocumentElement.ChildNodes.Count == 0)
                    {
                        if (CreateIfNotFound)
                        {
                            // After creating the root folder, the list is fetched again so the new
                            // folder appears in the tree.
                            ErrorInformation = CreateScoreRuleDefinitionFoldeRoot();
                            if (ErrorInformation == null)
                            {
                                ErrorInformation = FolderObject.GetFolderHierarchyTypeList(ScoreRuleDefinitionFolderTreeType, false, out TreeListXml);
                                if (ErrorInformation == null && !string.IsNullOrEmpty(TreeListXml))
                                {
                                    TreeListXmlDoc = new XmlDocument();
                                    TreeListXmlDoc.LoadXml(TreeListXml);
                                }
                            }
                        }
                    }

                    if (TreeListXmlDoc != null)
                    {
                        // The stylesheet file is looked up under the tenant's and solution's XSLT
                        // path.
                        XsltPath = ALSolutionCommon.GetXSLTPath(TenantName, SolutionName) + "ScoreRuleDefinitionNavigation.xslt";
                        XsltArgs = new XsltArgumentList();
                        XsltArgs.AddParam("TenantName", "", TenantName);
                        XsltArgs.AddParam("PostbackType", "", TreePostBackType);
                        XsltArgs.AddParam("SelectionMode", "", TreeSelectionMode);
                        // These values are fixed for the full tree: everything is sent at once at
                        // level 0, with drag-drop off and no definitions included. Only the icons,
                        // postback type, selection mode and count display follow the caller.
                        XsltArgs.AddParam("GetOnDemand", "", "false");
                        XsltArgs.AddParam("UseIcons", "", ShowIcons.ToString());
                        XsltArgs.AddParam("ThemeName", "", ThemeName);
                        XsltArgs.AddParam("EnableDragDrop", "", "false");
                        XsltArgs.AddParam("Level", "", "0");
                        XsltArgs.AddParam("IncludeScoreRuleDefinition", "", "false");
                        XsltArgs.AddParam("DisplayScoreRuleDefinitionCount", "", GetScoreRuleDefinitionCount.ToString());

                        // ErrorInformation now holds the transformation's result, which replaces
                        // any earlier value.
                        ErrorInformation = Helper.XsltTransformation(ref TreeListXmlDoc, XsltPath, XsltArgs, out TreeXmlDoc);

                        // The attributes are set on the first child of the output's root element,
                        // which is cast to XmlElement. This tree forces Selectionmode to "None",
                        // while the root tree forces "Select".
                        if (ErrorInformation == null && TreeXmlDoc != null)
                        {
                            // if the entire tree is sent down to the treeview control then all the data is retrieved and so getondemand is disabled.
                            ((XmlElement)TreeXmlDoc.DocumentElement.FirstChild).SetAttribute("GetDataOnDemand", "false");
                            ((XmlElement)TreeXmlDoc.DocumentElement.FirstChild).SetAttribute("Selectionmode", "None");
                            ((XmlElement)TreeXmlDoc.DocumentElement.FirstChild).SetAttribute("PostbackType", "Select");
                        }
                    }
                }

                return ErrorInformation;
            }
            catch (Exception e)
            {
                return Helper.PrepareExceptionErrorXML(e, "GetScoreRuleDefinitionFolderTreeHierarchy");
            }
        }

        /// <summary>
        /// Gets the ScoreRuleDefinition folder Root Tree
        /// </summary>
        /// <param name="TreePostBackType">Tree postback type</param>
        /// <param name="TreeSelectionMode">Tree Selection mode</param>
        /// <param name="GetScoreRuleDefinitionCount">Whether to get ScoreRuleDefinition Count or not</param>
        /// <param name="TreeXmlDoc">Tree Xml</param>
        /// <returns>Message is returned while getting ScoreRuleDefinition Folder</returns>
        public string GetScoreRuleDefinitionFolderRootTree(string TreePostBackType, string TreeSelectionMode, bool GetScoreRuleDefinitionCount, out XmlDocument TreeXmlDoc)
        {
            // The short overload turns off definitions, icons, drag-drop and on-demand loading,
            // and keeps only the count option.
            return GetScoreRuleDefinitionFolderRootTree(TreePostBackType, TreeSelectionMode, false, false, false, false, GetScoreRuleDefinitionCount, out TreeXmlDoc);
        }

        /// <summary>
        /// Gets the ScoreRuleDefinition folder Root Tree
        /// </summary>
        /// <param name="TreePostBackType">Tree postback type</param>
        /// <param name="TreeSelectionMode">Tree Selection mode</param>
        /// <param name="IncludeScoreRuleDefinitions">Whether to include ScoreRuleDefinition</param>
        /// <param name="ShowIcons">Whether to show icons or not</param>
        /// <param name="EnableDragDrop">Whether to enable dragdrop or not</param>
        /// <param name="GetOnDemand">Whether to get data on demand or not</param>
        /// <param name="GetScoreRuleDefinitionCount">Whether to get ScoreRuleDefinition Count or not</param>
        /// <param name="TreeXmlDoc">Tree Xml</param>
        /// <returns>Message is returned while getting ScoreRuleDefinition Folder</returns>
        public string GetScoreRuleDefinitionFolderRootTree(
            string TreePostBackType,
            string TreeSelectionMode,
            bool IncludeScoreRuleDefinitions,
            bool ShowIcons,
            bool EnableDragDrop,
            bool GetOnDemand,
            bool GetScoreRuleDefinitionCount,
            out XmlDocument TreeXmlDoc
        )
        {
            // Fetches only the first level of folders for this tree type and transforms them with
            // the navigation stylesheet. The caller's options are passed to the stylesheet and
            // some attributes are then fixed on the result.
            string ErrorInformation = null;
            string TreeListXml = null;
            XmlDocument TreeListXmlDoc = null;
            string XsltPath = null;
            XsltArgumentList XsltArgs = null;

            TreeXmlDoc = null;

            try
            {
                // Only first-level folders are fetched, so deeper levels must come from
                // GetScoreRuleDefinitionSubFolderTree.
                ErrorInformation = FolderObject.GetFirstLevelFolderHierarchyTypeList(ScoreRuleDefinitionFolderTreeType, false, out TreeListXml);

                if (ErrorInformation == null)
                {
                    TreeListXmlDoc = new XmlDocument();
                    // Unlike the full tree, there is no empty-string check here. An empty or null
                    // list makes LoadXml throw, and the catch turns that into error XML.
                    TreeListXmlDoc.LoadXml(TreeListXml);

                    XsltPath = ALSolutionCommon.GetXSLTPath(TenantName, SolutionName) + "ScoreRuleDefinitionNavigation.xslt";
                    XsltArgs = new XsltArgumentList();
                    XsltArgs.AddParam("TenantName", "", TenantName);
                    XsltArgs.AddParam("PostbackType", "", TreePostBackType);
                    XsltArgs.AddParam("SelectionMode", "", TreeSelectionMode);
                    XsltArgs.AddParam("GetOnDemand", "", GetOnDemand.ToString());
                    XsltArgs.AddParam("UseIcons", "", ShowIcons.ToString());
                    XsltArgs.AddParam("ThemeName", "", ThemeName);
                    XsltArgs.AddParam("EnableDragDrop", "", EnableDragDrop.ToString());
                    XsltArgs.AddParam("Level", "", "0");
                    XsltArgs.AddParam("IncludeScoreRuleDefinition", "", IncludeScoreRuleDefinitions.ToString());
                    XsltArgs.AddParam("DisplayScoreRuleDefinitionCount", "", GetScoreRuleDefinitionCount.ToString());

                    // The output root's first child must be an element, because the cast in the
                    // block below assumes it.
                    ErrorInformation = Helper.XsltTransformation(ref TreeListXmlDoc, XsltPath, XsltArgs, out TreeXmlDoc);

                    if (ErrorInformation == null && TreeXmlDoc != null)
                    {
                        // if the entire tree is sent down to the treeview control then all the data is retrieved and so getondemand is disabled.
                        ((XmlElement)TreeXmlDoc.DocumentElement.FirstChild).SetAttribute("GetDataOnDemand", "false");
                        ((XmlElement)TreeXmlDoc.DocumentElement.FirstChild).SetAttribute("Selectionmode", "Select"); //for all root menu partial select is enabled 
                        ((XmlElement)TreeXmlDoc.DocumentElement.FirstChild).SetAttribute("PostbackType", "Select");
                    }
                }

                return ErrorInformation;
            }
            catch (Exception e)
            {
                return Helper.PrepareExceptionErrorXML(e, "GetScoreRuleDefinitionFolderRootTree");
            }
        }

        /// <summary>
        /// Gets the ScoreRuleDefinition folder Sub Folder Tree
        /// </summary>
        /// <param name="ParentFolderID">Parent folder ID</param>
        /// <param name="TreePostBackType">Tree postback type</param>
        /// <param name="TreeSelectionMode">Tree Selection mode</param>
        /// <param name="GetOnDemand">Specify whether getOnDemand or not</param>
        /// <param name="GetScoreRuleDefinitionCount">Whether to get ScoreRuleDefinition Count or not</param>
        /// <param name="TreeXmlDoc">Tree Xml</param>
        /// <returns>Message is returned while getting ScoreRuleDefinition Folder</returns>
        public string GetScoreRuleDefinitionSubFolderTree(
            string ParentFolderID,
            string TreePostBackType,
            string TreeSelectionMode,
            bool GetOnDemand,
            bool GetScoreRuleDefinitionCount,
            out XmlDocument TreeXmlDoc
        )
        {
            // The short overload turns off definitions, icons and drag-drop, and passes the
            // on-demand and count options through.
            return GetScoreRuleDefinitionSubFolderTree(ParentFolderID, TreePostBackType, TreeSelectionMode, false, false, false, GetOnDemand, GetScoreRuleDefinitionCount, out TreeXmlDoc);
        }

        /// <summary>
        /// Gets the ScoreRuleDefinition folder Sub Folder Tree
        /// </summary>
        /// <param name="ParentFolderID">Parent folder ID</param>
        /// <param name="TreePostBackType">Tree postback type</param>
        /// <param name="TreeSelectionMode">Tree Selection mode</param>
        /// <param name="IncludeScoreRuleDefinitions">Whether to include ScoreRuleDefinition</param>
        /// <param name="ShowIcons">Whether to show icons or not</param>
        /// <param name="EnableDragDrop">Whether to enable dragdrop or not</param>
        /// <param name="GetOnDemand">Specify whether getOnDemand or not</param>
        /// <param name="GetScoreRuleDefinitionCount">Whether to get ScoreRuleDefinition Count or not</param>
        /// <param name="TreeXmlDoc">Tree Xml</param>
        /// <returns>Message is returned while getting ScoreRuleDefinition Folder</returns>
        public string GetScoreRuleDefinitionSubFolderTree(
            string ParentFolderID,
            string TreePostBackType,
            string TreeSelectionMode,
            bool IncludeScoreRuleDefinitions,
            bool ShowIcons,
            bool EnableDragDrop,
            bool GetOnDemand,
            bool GetScoreRuleDefinitionCount,
            out XmlDocument TreeXmlDoc
        )
        {
            // Lists the folders under ParentFolderID, either the direct list or every sub-folder.
            // It can append the definitions held in that folder and transforms the result with the
            // navigation stylesheet. In full mode it passes the parent's level plus one to the
            // stylesheet.
            string ErrorInformation = null;
            string TreeListXml = null;
            XmlDocument TreeListXmlDoc = null;
            string TreeChildNodesXml = null;
            XmlDocument TreeChildNodesXmlDoc = null;
            string XsltPath = null;
            XsltArgumentList XsltArgs = null;

            TreeXmlDoc = null;
            XmlElement XmlNode = null;
            XmlElement XmlParentNode = null;
            int Level = -1;

            try
            {
                // In on-demand mode the GetFolderList result is used, and otherwise
                // GetAllSubFolderList, whose result includes the parent folder entry that the
                // level lookup below searches for.
                if (GetOnDemand)
                {
                    ErrorInformation = FolderObject.GetFolderList(ParentFolderID, false, out TreeListXml);
                }
                else
                {
                    ErrorInformation = FolderObject.GetAllSubFolderList(ParentFolderID, false, out TreeListXml);
                }

                if (ErrorInformation == null)
                {
                    TreeListXmlDoc = new XmlDocument();
                    TreeListXmlDoc.LoadXml(TreeListXml);

                    //Special handling for Tree structure. The treeview structure is designed in such a way that if all the elements
                    //are sent down from client then server side calls will not happen. For that the level of the folder and its subnodes are
                    //sent as attributes to each ScoreRuleDefinition and folder. Thus the Server will decide whether the client should proceed further
                    //to get data from server if all the subnodes are exhausted. And beside the level thing, getting data on demand
                    //happens smoothly through without any complexity. With this structure our application can very well handle the load in case of 
                    //large number of folders and ScoreRuleDefintions.
                    if (!GetOnDemand)
                    {
                        // The parent folder is found by its FOLDERID inside the returned list. If
                        // it is not there, Level stays -1.
                        XmlParentNode = (XmlElement)TreeListXmlDoc.SelectSingleNode("FOLDERCOLLECTION/FOLDER[FOLDERID='" + ParentFolderID + "']");
                        if (XmlParentNode != null)
                        {
                            XmlNode = (XmlElement)XmlParentNode.SelectSingleNode("FOLDERLEVEL");
                            if (XmlNode != null)
                            {
                                // The stylesheet gets the level below the parent; for example,
                                // FOLDERLEVEL 2 gives Level "3". A non-numeric value makes
                                // int.Parse throw into the catch.
                                Level = int.Parse(XmlNode.InnerText) + 1;
                                // The level element is removed from the list, so the stylesheet
                                // gets the level only through the Level parameter.
                                XmlNode.ParentNode.RemoveChild(XmlNode);
                            }
                        }
                    }

                    if (IncludeScoreRuleDefinitions)
                    {
                        // Only the definitions directly in ParentFolderID are fetched, not those
                        // in deeper sub-folders.
                        ErrorInformation = ScoreRuleDefinitionObject.GetScoreRuleDefinitionList(ParentFolderID, out TreeChildNodesXml);
                        if (ErrorInformation == null)
                        {
                            TreeChildNodesXmlDoc = new XmlDocument();
                            TreeChildNodesXmlDoc.LoadXml(TreeChildNodesXml);

                            if (TreeListXmlDoc != null && TreeChildNodesXmlDoc != null)
                            {
                                // The definition entries are appended after the folder entries
                                // under the folder list's root. Assigning InnerXml re-parses the
                                // whole combined content.
                                TreeListXmlDoc.FirstChild.InnerXml += TreeChildNodesXmlDoc.FirstChild.InnerXml;
                            }
                            else if (TreeChildNodesXmlDoc != null)
                            {
                                TreeListXmlDoc = TreeChildNodesXmlDoc;
                            }
                        }
                    }

                    XsltPath = ALSolutionCommon.GetXSLTPath(TenantName, SolutionName) + "ScoreRuleDefinitionNavigation.xslt";
                    XsltArgs = new XsltArgumentList();
                    XsltArgs.AddParam("TenantName", "", TenantName);
                    XsltArgs.AddParam("PostbackType", "", TreePostBackType);
                    XsltArgs.AddParam("SelectionMode", "", TreeSelectionMode);
                    XsltArgs.AddParam("GetOnDemand", "", GetOnDemand.ToString());
                    XsltArgs.AddParam("UseIcons", "", ShowIcons.ToString());
                    XsltArgs.AddParam("ThemeName", "", ThemeName);
                    XsltArgs.AddParam("EnableDragDrop", "", EnableDragDrop.ToString());
                    // In on-demand mode, or when the parent entry is not found, this passes "-1".
                    XsltArgs.AddParam("Level", "", Level.ToString());
                    XsltArgs.AddParam("DisplayScoreRuleDefinitionCount", "", GetScoreRuleDefinitionCount.ToString());
                    XsltArgs.AddParam("IncludeScoreRuleDefinition", "", IncludeScoreRuleDefinitions.ToString());

                    // The transformation result replaces any earlier error value.
                    ErrorInformation = Helper.XsltTransformation(ref TreeListXmlDoc, XsltPath, XsltArgs, out TreeXmlDoc);
                }

                return ErrorInformation;
            }
            catch (Exception e)
            {
                return Helper.PrepareExceptionErrorXML(e, "GetScoreRuleDefinitionSubFolderTree");
            }
        }

        /// <summary>
        /// Gets the ScoreRuleDefinition Hierarchy Tree
        /// </summary>
        /// <param name="ScoreRuleDefinitionID">ScoreRuleDefinition ID</param>
        /// <param name="TreePostBackType">Tree postback type</param>
        /// <param name="TreeSelectionMode">Tree Selection mode</param>
        /// <param name="ShowIcons">Whether to show icons or not</param>
        /// <param name="EnableDragDrop">Whether to enable dragdrop or not</param>
        /// <param name="GetScoreRuleDefinitionCount">Whether to get ScoreRuleDefinition Count or not</param>
        /// <param name="TreeXmlDoc">Tree Xml</param>
        /// <returns>Message is returned while getting ScoreRuleDefinition Hierarchy</returns>
        public string GetScoreRuleDefinitionHierarchy(
            string ScoreRuleDefinitionID,
            string TreePostBackType,
            string TreeSelectionMode,
            bool ShowIcons,
            bool EnableDragDrop,
            bool GetScoreRuleDefinitionCount,
            out XmlDocument TreeXmlDoc
        )
        {
            // Shows a single definition, loaded by ID, through the same navigation stylesheet used
            // for folders.
            string ErrorInformation = null;
            XmlDocument TreeListXmlDoc = null;
            string XsltPath = null;
            XsltArgumentList XsltArgs = null;

            TreeXmlDoc = null;

            int Level = -1;

            try
            {
                // The definition is loaded without folder details or the basic-only restriction,
                // and the loaded document goes straight to the stylesheet.
                ErrorInformation = GetScoreRuleDefinitionByID(ScoreRuleDefinitionID, false, false, false, true, false, out TreeListXmlDoc);

                if (ErrorInformation == null)
                {
                    XsltPath = ALSolutionCommon.GetXSLTPath(TenantName, SolutionName) + "ScoreRuleDefinitionNavigation.xslt";
                    XsltArgs = new XsltArgumentList();
                    XsltArgs.AddParam("TenantName", "", TenantName);
                    XsltArgs.AddParam("PostbackType", "", TreePostBackType);
                    XsltArgs.AddParam("SelectionMode", "", TreeSelectionMode);
                    XsltArgs.AddParam("GetOnDemand", "", "false");
                    XsltArgs.AddParam("UseIcons", "", ShowIcons.ToString());
                    XsltArgs.AddParam("ThemeName", "", ThemeName);
                    XsltArgs.AddParam("EnableDragDrop", "", EnableDragDrop.ToString());
                    // Level is always -1 here, and no IncludeScoreRuleDefinition parameter is
                    // passed.
                    XsltArgs.AddParam("Level", "", Level.ToString());
                    XsltArgs.AddParam("DisplayScoreRuleDefinitionCount", "", GetScoreRuleDefinitionCount.ToString());

                    ErrorInformation = Helper.XsltTransformation(ref TreeListXmlDoc, XsltPath, XsltArgs, out TreeXmlDoc);
                }

                return ErrorInformation;
            }
            catch (Exception e)
            {
                return Helper.PrepareExceptionErrorXML(e, "GetScoreRuleDefinitionSubFolderTree");
            }
        }

        /// <summary>
        /// Copies each Cognito element's ID onto the local element that carries the same UID
        /// attribute, and returns the top-level Cognito definition ID. Only
        /// ScoreRuleDefinitionConfigXml is rewritten. There is no try block, so a parse error or
        /// missing node throws to the caller's catch.
        /// </summary>
        private void MergeCognitoIDs(ref string ScoreRuleDefinitionConfigXml, ref string CognitoScoreRuleDefinitionConfigXml, out string CognitoScoreRuleDefinitionID)
        {
            XmlDocument xmlDoc_ScoreRuleDefinition = new XmlDocument();
            XmlDocument xmlDoc_CognitoScoreRuleDefinition = new XmlDocument();
            XmlNodeList XmlNodeList_CognitoScoreRuleDefinitionConfig = null;
            XmlNode XmlNode_ScoreRuleDefinitionConfig = null;

            CognitoScoreRuleDefinitionID = null;

            // Both strings must be well-formed XML, or LoadXml throws.
            xmlDoc_ScoreRuleDefinition.LoadXml(ScoreRuleDefinitionConfigXml);
            xmlDoc_CognitoScoreRuleDefinition.LoadXml(CognitoScoreRuleDefinitionConfigXml);

            // The Cognito XML's root must be SCORERULEDEFINITION with an ID child; otherwise
            // SelectSingleNode yields null and InnerText throws.
            CognitoScoreRuleDefinitionID = xmlDoc_CognitoScoreRuleDefinition.SelectSingleNode("SCORERULEDEFINITION/ID").InnerText;

            // Every element at any depth that carries a UID attribute is visited, including the
            // root if it has one.
            XmlNodeList_CognitoScoreRuleDefinitionConfig = xmlDoc_CognitoScoreRuleDefinition.SelectNodes("//*[@UID]");

            foreach (XmlNode CognitoScoreRuleDefinitionNode in XmlNodeList_CognitoScoreRuleDefinitionConfig)
            {
                // A UID with no matching local element is skipped. The UIDs from
                // PrepareCognitoScoreRuleDefinitionInputXML are GUID strings and fit inside the
                // quoted XPath.
                XmlNode_ScoreRuleDefinitionConfig = xmlDoc_ScoreRuleDefinition.SelectSingleNode("//*[@UID='" + CognitoScoreRuleDefinitionNode.Attributes["UID"].Value + "']");

                if (XmlNode_ScoreRuleDefinitionConfig != null)
                {
                    XmlNode AppendedNode_Cognitoid = null;
                    // Rule elements store their Cognito ID in SCORERULEDEFCOGNITOID and every
                    // other matched element uses STELEMENTCOGNITOID. An existing child is reused,
                    // so merging twice does not add a duplicate.
                    if (XmlNode_ScoreRuleDefinitionConfig.Name == "SCORERULEDEFINITIONRULE")
                    {
                        AppendedNode_Cognitoid = XmlNode_ScoreRuleDefinitionConfig.SelectSingleNode("SCORERULEDEFCOGNITOID");
                        if (AppendedNode_Cognitoid == null)
                        {
                            AppendedNode_Cognitoid = XmlNode_ScoreRuleDefinitionConfig.OwnerDocument.CreateElement("SCORERULEDEFCOGNITOID");
                            XmlNode_ScoreRuleDefinitionConfig.AppendChild(AppendedNode_Cognitoid);
                        }

                        // The ID comes from the Cognito node's ID child. For example, a Cognito
                        // element with UID "u1" and <ID>900</ID> gives the local element with UID
                        // "u1" the value 900.
                        AppendedNode_Cognitoid.InnerText = CognitoScoreRuleDefinitionNode.SelectSingleNode("ID").InnerText;
                    }
                    else
                    {
                        AppendedNode_Cognitoid = XmlNode_ScoreRuleDefinitionConfig.SelectSingleNode("STELEMENTCOGNITOID");
                        if (AppendedNode_Cognitoid == null)
                        {
                            AppendedNode_Cognitoid = XmlNode_ScoreRuleDefinitionConfig.OwnerDocument.CreateElement("STELEMENTCOGNITOID");
                            XmlNode_ScoreRuleDefinitionConfig.AppendChild(AppendedNode_Cognitoid);
                        }

                        AppendedNode_Cognitoid.InnerText = CognitoScoreRuleDefinitionNode.SelectSingleNode("ID").InnerText;
                    }
                }
            }

            // The local XML is written back through the ref string, and the Cognito string is left
            // as passed in.
            ScoreRuleDefinitionConfigXml = xmlDoc_ScoreRuleDefinition.OuterXml;
        }

        /// <summary>
        /// Prepares a fetched Cognito definition so it can be created again as a copy. Each Cognito
        /// ID found in the local definition is replaced by a new GUID shared as a UID by both
        /// documents, every ID is stripped, the name is set, and the listed node kinds are marked
        /// for creation. The Cognito document must have a SEARCHRESULT/SCORERULEDEFINITION/NAME
        /// path.
        /// </summary>
        private void PrepareCognitoScoreRuleDefinitionInputXML(string ScoreRuleDefinitionName, ref XmlDocument xmlDoc_CognitoScoreRuleDefinition, ref XmlDocument xmlDoc_ScoreRuleDefinition)
        {
            XmlNode XmlNode_ScoreRuleDefinition = null;
            string ScoreRuleDefinitionRuleId = null;

            //build the UID mapping between both
            foreach (XmlNode CognitoIdNode in xmlDoc_CognitoScoreRuleDefinition.SelectNodes("//ID"))
            {
                // The local element is found by a child whose text is the Cognito ID, trying
                // STELEMENTCOGNITOID first and SCORERULEDEFCOGNITOID second.
                XmlNode_ScoreRuleDefinition = xmlDoc_ScoreRuleDefinition.SelectSingleNode("//*[STELEMENTCOGNITOID/text()='" + CognitoIdNode.InnerText + "']");
                if (XmlNode_ScoreRuleDefinition == null)
                {
                    XmlNode_ScoreRuleDefinition = xmlDoc_ScoreRuleDefinition.SelectSingleNode("//*[SCORERULEDEFCOGNITOID/text()='" + CognitoIdNode.InnerText + "']");
                }

                if (XmlNode_ScoreRuleDefinition != null)
                {
                    // A fresh GUID per pair means the UID matches exactly one Cognito element and
                    // one local element. MergeCognitoIDs later relies on that to write the new IDs
                    // back.
                    ScoreRuleDefinitionRuleId = Guid.NewGuid().ToString();
                    ((XmlElement)XmlNode_ScoreRuleDefinition).SetAttribute("UID", ScoreRuleDefinitionRuleId);
                    ((XmlElement)CognitoIdNode.ParentNode).SetAttribute("UID", ScoreRuleDefinitionRuleId);
                }

                // Every ID element is removed, paired or not, so the Cognito create receives no
                // existing IDs.
                CognitoIdNode.ParentNode.RemoveChild(CognitoIdNode);
            }

            // The name is assigned through InnerXml, so it is parsed as markup: characters such as
            // & or < in the name are read as XML rather than escaped text.
            xmlDoc_CognitoScoreRuleDefinition.SelectSingleNode("SEARCHRESULT/SCORERULEDEFINITION/NAME").InnerXml = ScoreRuleDefinitionName;

            // Segments, split groups, splits and sample groups at any depth get
            // Operation="Create".
            foreach (XmlNode SegmentNode in xmlDoc_CognitoScoreRuleDefinition.SelectNodes("//SEGMENT"))
            {
                ((XmlElement)SegmentNode).SetAttribute("Operation", "Create");
            }

            foreach (XmlNode SplitGroupNode in xmlDoc_CognitoScoreRuleDefinition.SelectNodes("//SPLITGROUP"))
            {
                ((XmlElement)SplitGroupNode).SetAttribute("Operation", "Create");
            }

            foreach (XmlNode SplitNode in xmlDoc_CognitoScoreRuleDefinition.SelectNodes("//SPLIT"))
            {
                ((XmlElement)SplitNode).SetAttribute("Operation", "Create");
            }

            foreach (XmlNode SampleGroupNode in xmlDoc_CognitoScoreRuleDefinition.SelectNodes("//SAMPLEGROUP"))
            {
                ((XmlElement)SampleGroupNode).SetAttribute("Operation", "Create");
            }
        }

        /// <summary>
        /// Turns a loaded source definition into input for a copy. It removes the rule and element
        /// IDs, reduces each embedded segment to a relation holding its SEGMENTID, marks the
        /// inclusion, exclusion and element relations for creation, and removes the folder link. It
        /// throws if a segment lacks SEGMENT/SEGMENTID or no FOLDER_SCORERULEDEFINITION exists.
        /// </summary>
        private void PrepareScoreRuleDefinitionInputXML(ref XmlDocument xmlDoc_ScoreRuleDefinition)
        {
            string SegmentId;
            XmlNode XmlParentNode = null;
            XmlElement XmlNode = null;
            XmlNode XmlNodeFolderScoreRuleDefinition = null;

            //remove the ScoreRuleDefinition Rule ID
            foreach (XmlNode xmlScoreRuleDefinitionRuleIDNode in xmlDoc_ScoreRuleDefinition.SelectNodes("//SCORERULEDEFINITIONRULEID"))
            {
                // With the IDs removed, the copy's rules and their elements carry no IDs from the
                // source.
                xmlScoreRuleDefinitionRuleIDNode.ParentNode.RemoveChild(xmlScoreRuleDefinitionRuleIDNode);
            }

            //remove the ScoreRuleDefinition Element ID
            foreach (XmlNode xmlScoreRuleDefinitionElementIDNode in xmlDoc_ScoreRuleDefinition.SelectNodes("//SCORERULEDEFINITIONELEMENTID"))
            {
                xmlScoreRuleDefinitionElementIDNode.ParentNode.RemoveChild(xmlScoreRuleDefinitionElementIDNode);
            }

            //replace the ScoreRuleDefintionRule_Segment with a relation to the segment
            foreach (XmlNode xmlScoreRuleDefinitionRuleSegmentNodes in xmlDoc_ScoreRuleDefinition.SelectNodes("//SCORERULEDEFINITIONRULE/STRULE_SEGMENT"))
            {
                // The full segment subtree is replaced by a relation holding only the ID. For
                // example,
                // <STRULE_SEGMENT><SEGMENT><SEGMENTID>55</SEGMENTID>…</SEGMENT></STRULE_SEGMENT>
                // becomes <STRULE_SEGMENT TYPE="RELATION"
                // DISASSOCIATE="FALSE">55</STRULE_SEGMENT>, appended as the parent's last child.
                SegmentId = xmlScoreRuleDefinitionRuleSegmentNodes.SelectSingleNode("SEGMENT/SEGMENTID").InnerText;
                XmlParentNode = xmlScoreRuleDefinitionRuleSegmentNodes.ParentNode;
                XmlParentNode.RemoveChild(xmlScoreRuleDefinitionRuleSegmentNodes);

                XmlNode = xmlDoc_ScoreRuleDefinition.CreateElement("STRULE_SEGMENT");
                XmlNode.SetAttribute("TYPE", "RELATION");
                XmlNode.SetAttribute("DISASSOCIATE", "FALSE");
                XmlNode.InnerText = SegmentId;

                XmlParentNode.AppendChild(XmlNode);
            }

            //replace the ScoreRuleDefintionelement_Segment with a relation to the segment
            foreach (XmlNode xmlScoreRuleDefinitionElementSegmentNodes in xmlDoc_ScoreRuleDefinition.SelectNodes("//SCORERULEDEFINITIONELEMENT/STELEMENT_SEGMENT"))
            {
                // Element segments are reduced to relations the same way as rule segments above.
                SegmentId = xmlScoreRuleDefinitionElementSegmentNodes.SelectSingleNode("SEGMENT/SEGMENTID").InnerText;
                XmlParentNode = xmlScoreRuleDefinitionElementSegmentNodes.ParentNode;
                XmlParentNode.RemoveChild(xmlScoreRuleDefinitionElementSegmentNodes);

                XmlNode = xmlDoc_ScoreRuleDefinition.CreateElement("STELEMENT_SEGMENT");
                XmlNode.SetAttribute("TYPE", "RELATION");
                XmlNode.SetAttribute("DISASSOCIATE", "FALSE");
                XmlNode.InnerText = SegmentId;

                XmlParentNode.AppendChild(XmlNode);
            }

            // These four relation names, at any depth, get TYPE="RELATION" and OPERATION="CREATE",
            // in upper case unlike the Cognito side's Operation="Create".
            foreach (string AttrNode in new string[] { "SCORERULEDEFINITION_INCLUSIONS", "SCORERULEDEFINITION_EXCLUSIONS", "SCORERULEDEFINITION_STELEMENT", "STELEMENT_CHILDSTELEMENT" })
            {
                foreach (XmlNode xmlNode in xmlDoc_ScoreRuleDefinition.SelectNodes("//" + AttrNode))
                {
                    ((XmlElement)xmlNode).SetAttribute("TYPE", "RELATION");
                    ((XmlElement)xmlNode).SetAttribute("OPERATION", "CREATE");
                }
            }

            //get rid of the folder node
            XmlNodeFolderScoreRuleDefinition = xmlDoc_ScoreRuleDefinition.SelectSingleNode("//FOLDER_SCORERULEDEFINITION");
            // Only the first folder link found is removed. It must exist, or ParentNode on null
            // throws to the caller's catch.
            XmlNodeFolderScoreRuleDefinition.ParentNode.RemoveChild(XmlNodeFolderScoreRuleDefinition);
        }
    }
}
