/*
 * Keeps marketing treatments and their folders in step between two stores: an external service
 * reached through the CognitoDataAccess objects, and the local data layer reached through
 * DATA.Treatment and DATA.Folder. Most writes first map the local folder or treatment to its
 * Cognito id, act on the Cognito side, then splice relation elements into the caller's XML and
 * save it locally. The create and copy paths delete the new Cognito item again when the local save
 * fails. Every result is an error XML string, with null meaning success, and caught exceptions
 * become error XML through Helper.PrepareExceptionErrorXML. Email content upload, attachment
 * download to a temp folder and XSLT-rendered folder trees build on the same calls.
 */
using Welbeza.Solutions.Facade.CampaignManagerFacade.CognitoDataAccess;
using Welbeza.Solutions.Facade.CampaignManagerFacade.Common;
using System;
using System.Collections.Generic;
using System.Text;
using System.Xml;
using DATA = Welbeza.Solutions.Facade.CampaignManagerFacade.DataAccess;

namespace Welbeza.Solutions.Facade.CampaignManagerFacade.CampaignManager
{
    /// <summary>
    /// Facade over one session: the session values passed to the base constructor are read back as
    /// SessionID, UserID, TenantName, CurrentLanguage, SolutionName and ThemeName, both to build
    /// the data objects here and to build other facades (ExtractTemplateFacade, SegmentationFacade)
    /// on demand inside methods. Public methods return null on success or an error XML string, and
    /// most of them also hand back ids or documents through out parameters that are set to null
    /// before any work starts.
    /// </summary>
    public class TreatmentFacade : Welbeza.Solutions.Facade.CommonFacade.BaseFacade
    {
        #region Constants
        /// <summary>
        /// Prepended to a Cognito folder id right before a treatment create, update or copy call on
        /// the Cognito side, so a stored folder id "42" is sent as "F42". CreateCognitoTreatment
        /// and UpdateCognitoTreatment add it themselves and CopyTreatment adds it inline, so
        /// callers must pass the bare id as stored locally; the folder create, update and delete
        /// calls send ids without it.
        /// </summary>
        private const string CognitoTreatmentFolderPreFix = "F";
        /// <summary>
        /// Passed as the folder type argument on every Cognito folder create, update and delete
        /// call made by this class, so all three calls address folders of the same type.
        /// </summary>
        private const string CognitoTreatmentFolderType = "7";
        /// <summary>
        /// Written by CreateTreatmentFoldeRoot into FOLDERREFERENCEENTITYID of the local root
        /// folder, so the root maps to this fixed Cognito id instead of an id returned by a Cognito
        /// folder create.
        /// </summary>
        private const string CognitoTreatmentTreeRootFolderID = "C1ELEMENT";
        private const string CognitoTreatmentTreeRootFolderName = "Marketing Treatments";

        /// <summary>
        /// Used both to query the folder hierarchy for the trees and as FOLDERHIERARCHYTYPE of the
        /// root folder that CreateTreatmentFoldeRoot writes; the two must match, or the reload
        /// after creating the root still finds no folders.
        /// </summary>
        public const string TreatmentFolderTreeType = "TREATMENTTREE";
        /// <summary>
        /// Name given to the local root folder when CreateTreatmentFoldeRoot creates it.
        /// </summary>
        public const string TreatmentFolderRootFolderName = "Marketing Treatments";
        #endregion

        #region Data Members
        /// <summary>
        /// The three Cognito access objects are assigned only when
        /// Helper.IsCampaignManagerSupported() returns true in the constructor; otherwise they stay
        /// null and the methods that call them cannot do their Cognito work.
        /// </summary>
        Welbeza.Solutions.Facade.CampaignManagerFacade.CognitoDataAccess.Treatment CognitoTreatmentObject;
        Welbeza.Solutions.Facade.CampaignManagerFacade.CognitoDataAccess.Folder CognitoFolderObject;
        Welbeza.Solutions.Facade.CampaignManagerFacade.CognitoDataAccess.Manager CognitoManagerObject;
        /// <summary>
        /// Helper instance used for the folder count search and for the search XML of the artwork
        /// producer screen; the static Helper methods used for error XML and XSLT transformation
        /// need no instance.
        /// </summary>
        Welbeza.Solutions.Facade.CampaignManagerFacade.Common.Helper HelperObj;
        /// <summary>
        /// The local data objects are always built, so local-only paths work even when the Cognito
        /// objects were not created.
        /// </summary>
        Welbeza.Solutions.Facade.CampaignManagerFacade.DataAccess.Treatment TreatmentObject;
        Welbeza.Solutions.Facade.CampaignManagerFacade.DataAccess.Folder FolderObject;
        /// <summary>
        /// Backing field for the lazily built TreatmentSettings property; it stays null until the
        /// property is first read.
        /// </summary>
        TreatmentSettings m_TreatmentSettings = null;
        #endregion

        #region Enumerators
        /// <summary>
        /// Passed unchanged through TestTreatment and TestCognitoTreatment to the Cognito
        /// TestTreatment call, which decides how RecipientsXml and the segment id are used.
        /// </summary>
        public enum TestTreatmentSourceType
        {
            RecipientList,
            Segment
        };
        #endregion

        #region Properties
        /// <summary>
        /// Builds the settings from TenantName and SolutionName on first read and returns that same
        /// instance afterwards. It supplies UseCognitoServerVirtualDirectoryPath, EmailContentPath
        /// and EmailContentVirtualDirectoryPath to the Cognito create, update and attachment copy
        /// calls, so those values are fixed for the lifetime of this facade.
        /// </summary>
        public TreatmentSettings TreatmentSettings
        {
            get
            {
                if (m_TreatmentSettings == null)
                {
                    m_TreatmentSettings = new TreatmentSettings(TenantName, SolutionName);
                }
                return m_TreatmentSettings;
            }
        }
        #endregion

        #region Public Constructors
        /// <summary>
        /// Passes all six session values to the base class first, so they are available as members
        /// when the data objects below are built.
        /// </summary>
        public TreatmentFacade(string SessionID, string UserID, string TenantName, string CurrentLanguage, string SolutionName, string ThemeName)
            : base(SessionID, UserID, TenantName, CurrentLanguage, SolutionName, ThemeName)
        {
            // The Cognito objects depend on this check; when it fails only the helper and the
            // local data objects exist.
            if (Welbeza.Solutions.Facade.CampaignManagerFacade.Common.Helper.IsCampaignManagerSupported())
            {
                CognitoTreatmentObject = new Welbeza.Solutions.Facade.CampaignManagerFacade.CognitoDataAccess.Treatment(SessionID, UserID, TenantName, CurrentLanguage);
                CognitoFolderObject = new Welbeza.Solutions.Facade.CampaignManagerFacade.CognitoDataAccess.Folder(SessionID, UserID, TenantName, CurrentLanguage);
                CognitoManagerObject = new Welbeza.Solutions.Facade.CampaignManagerFacade.CognitoDataAccess.Manager(SessionID, UserID, TenantName, CurrentLanguage);
            }
            // The helper and both local data objects receive the same session, user, tenant and
            // language values, so every local call made through this facade runs under the same
            // session.
            HelperObj = new Welbeza.Solutions.Facade.CampaignManagerFacade.Common.Helper(SessionID, UserID, TenantName, CurrentLanguage);
            TreatmentObject = new DATA.Treatment(SessionID, UserID, TenantName, CurrentLanguage);
            FolderObject = new DATA.Folder(SessionID, UserID, TenantName, CurrentLanguage);
        }
        #endregion

        #region Treatment Folder - Cognitive Service Side
        #region CreateCognitoTreatmentFolder
        /// <summary>
        /// This will create a new treatment folder in Datafactory system
        /// </summary>
        /// <param name="CognitoTreatmentFolderName">Treatment Folder name</param>
        /// <param name="ParentFolderID">Parent Folder ID in which new one will be created under</param>
        /// <param name="CognitoFolderID">If Sucess new folder id will be returned or it will be null</param>
        /// <returns>If Sucess new folder id will be returned or it will be null</returns>
        private string CreateCognitoTreatmentFolder(string CognitoTreatmentFolderName, string ParentFolderID, out string CognitoFolderID)
        {
            // CognitoFolderID is cleared before the call so that, when CreateFolder throws, the
            // caller still sees a null id next to the error XML.
            string strReturn = null;
            CognitoFolderID = null;
            try
            {
                // CreateFolder returns an error string or null and reports the new folder id
                // through its out parameter; both reach the caller unchanged.
                strReturn = this.CognitoFolderObject.CreateFolder(CognitoTreatmentFolderName,
                            ParentFolderID,CognitoTreatmentFolderType,
                            out CognitoFolderID);
                return strReturn;
            }
            catch (Exception e)
            {
                // Converts any exception into error XML tagged with this method's name; callers
                // only test the result for null, so a thrown error and a reported error follow the
                // same path.
                return Helper.PrepareExceptionErrorXML(e, "CreateCognitoTreatmentFolder");
            }
        } 
        #endregion

        #region UpdateCognitoTreatmentFolder
        /// <summary>
        /// This Method Update Cognito Treatment Folder
        /// </summary>
        /// <param name="NewCognitoTreatmentFolderName">New Cognito Treatment Folder Name</param>
        /// <param name="CognitoFolderID">Cognito Folder ID need to be updated</param>
        /// <returns>Error Message in XML, Otherwise null</returns>
        private string UpdateCognitoTreatmentFolder(string NewCognitoTreatmentFolderName, string CognitoFolderID)
        {
            string strReturn = null;
            try
            {
                // Unlike the create call, the folder id comes first here, followed by the new name
                // and the fixed folder type.
                strReturn = this.CognitoFolderObject.UpdateFolder(CognitoFolderID, NewCognitoTreatmentFolderName,CognitoTreatmentFolderType);
                return strReturn;
            }
            catch (Exception e)
            {
                return Helper.PrepareExceptionErrorXML(e, "UpdateCognitoTreatmentFolder");
            }
        }
        #endregion

        #region DeleteCognitoTreatmentFolder
        /// <summary>
        /// This Method Delete Cognito Treatment Folder
        /// </summary>
        /// <param name="CognitoFolderID">Cognito Folder ID need to be deleted</param>
        /// <returns>Error Message in XML, Otherwise null</returns>
        private string DeleteCognitoTreatmentFolder(string CognitoFolderID)
        {
            string strReturn = null;
            try
            {
                // Deletes by id and the fixed folder type; CreateTreatmentFolder also calls this
                // to remove a Cognito folder whose local save failed, and ignores the result
                // there.
                strReturn = this.CognitoFolderObject.DeleteFolder(CognitoFolderID, CognitoTreatmentFolderType);
                return strReturn;
            }
            catch (Exception e)
            {
                return Helper.PrepareExceptionErrorXML(e, "DeleteCognitoTreatmentFolder");
            }
        }
        #endregion
        #endregion

        #region Treatment - Cognitive Service Side
        #region CreateCognitoTreatment
        /// <summary>
        /// This will create a new treatment in Datafactory system
        /// </summary>
        /// <param name="CognitoTreatmentName">Treatment name</param>
        /// <param name="CognitoTreatmentDescription">Treatment Description</param>
        /// <param name="FolderID">Folder ID</param>
        /// <param name="ChannelType">Channel Type email, SMS</param>
        /// <param name="UnitCost">unit cost</param>
        /// <param name="ContentLocation">Local Folder location</param>
        /// <param name="TextEmailContent">Text Email Content</param>
        /// <param name="Subject">Email Subject</param>
        /// <param name="From">Email From address</param>
        /// <param name="CognitoTemplateID">Extract template</param>
        /// <param name="UpdateContentLocation">Update the content location from local to AL system </param>
        /// <param name="CognitoTreatmentID">Output Cognito Treatment ID</param>
        /// <returns>Error Message in XML, Otherwise null</returns>
        private string CreateCognitoTreatment(string CognitoTreatmentName, string CognitoTreatmentDescription, string FolderID, string ChannelType, ulong UnitCost, string ContentLocation, string TextEmailContent, string Subject, string From, string CognitoTemplateID, bool UpdateContentLocation, out string CognitoTreatmentID)
        {
            string strReturn = null;
            CognitoTreatmentID = null;
            try
            {
                // Adds the folder prefix, so callers pass the bare Cognito folder id:
                // CreateTreatment passes the id read from the local folder, for example "42", and
                // the service receives "F42".
                FolderID = CognitoTreatmentFolderPreFix + FolderID;
                // Besides the treatment fields, the three path settings from TreatmentSettings are
                // passed so the Cognito call can locate the email content; the new Cognito id
                // comes back through the out parameter only when the call succeeds.
                strReturn = this.CognitoTreatmentObject.CreateTreatment(CognitoTreatmentName, CognitoTreatmentDescription,
                            FolderID, ChannelType, UnitCost, ContentLocation, TextEmailContent, Subject, From,
                            CognitoTemplateID, UpdateContentLocation,out CognitoTreatmentID,
                            this.TreatmentSettings.UseCognitoServerVirtualDirectoryPath, this.TreatmentSettings.EmailContentPath,
                            this.TreatmentSettings.EmailContentVirtualDirectoryPath);
                return strReturn;
            }
            catch (Exception e)
            {
                return Helper.PrepareExceptionErrorXML(e, "CreateCognitoTreatment");
            }
        } 
        #endregion

        #region UpdateCognitoTreatment
        /// <summary>
        /// This will update the cognito treatment.
        /// </summary>
        /// <param name="CognitoTreatmentID">Cognitive tretament id</param>
        /// <param name="CognitoTreatmentName">Treatment name</param>
        /// <param name="CognitoTreatmentDescription">Treatment Description</param>
        /// <param name="FolderID">Folder ID</param>
        /// <param name="ChannelType">Channel Type email, SMS</param>
        /// <param name="UnitCost">unit cost</param>
        /// <param name="ContentLocation">Local Folder location</param>
        /// <param name="TextEmailContent">Text Email Content</param>
        /// <param name="Subject">Email Subject</param>
        /// <param name="From">Email From address</param>
        /// <param name="CognitoTemplateID">Extract template</param>
        /// <param name="UpdateContentLocation">Update the content location from local to AL system </param>
        /// <returns>Error Message in XML, Otherwise null</returns>
        private string UpdateCognitoTreatment(string CognitoTreatmentID, string CognitoTreatmentName, string CognitoTreatmentDescription, string FolderID, string ChannelType, ulong UnitCost, string ContentLocation, string TextEmailContent, string Subject, string From, string CognitoTemplateID, bool UpdateContentLocation)
        {
            string strReturn = null;
            try
            {
                // Same prefixing as on create; UpdateTreatment passes the mapped folder id and
                // UpdateTreatmentEmailContent passes FOLDERREFERENCEENTITYID from the search
                // result, both without the prefix.
                FolderID = CognitoTreatmentFolderPreFix + FolderID;
                strReturn = this.CognitoTreatmentObject.UpdateTreatment(CognitoTreatmentID, CognitoTreatmentName, CognitoTreatmentDescription,
                        FolderID, ChannelType, UnitCost, ContentLocation, TextEmailContent, Subject, From,
                        CognitoTemplateID, UpdateContentLocation,
                        this.TreatmentSettings.UseCognitoServerVirtualDirectoryPath, this.TreatmentSettings.EmailContentPath,
                        this.TreatmentSettings.EmailContentVirtualDirectoryPath);
                return strReturn;
            }
            catch (Exception e)
            {
                return Helper.PrepareExceptionErrorXML(e, "UpdateCognitoTreatment");
            }
        } 
        #endregion

        #region DeleteCognitoTreatment
        /// <summary>
        /// This Method Delete Cognito Treatment
        /// </summary>
        /// <param name="CognitoTreatmentID">Cognito Treatment ID need to be deleted</param>
        /// <returns>Error Message in XML, Otherwise null</returns>
        private string DeleteCognitoTreatment(string CognitoTreatmentID)
        {
            string strReturn = null;
            try
            {
                // Used directly by DeleteTreatment, and as the rollback step in CreateTreatment
                // and CopyTreatment when the local save fails.
                strReturn = this.CognitoTreatmentObject.DeleteTreatment(CognitoTreatmentID);
                return strReturn;
            }
            catch (Exception e)
            {
                return Helper.PrepareExceptionErrorXML(e, "DeleteCognitoTreatment");
            }
        }
        #endregion

        #region UpdateCognitoTreatmentAttachment
        /// <summary>
        /// Has no try/catch, so exceptions reach the catch of CreateTreatment or UpdateTreatment,
        /// its only callers. It copies the files from the folder GetTreatmentAttachments filled and
        /// then deletes that folder.
        /// </summary>
        private string UpdateCognitoTreatmentAttachment(string CognitoTreatmentID, string AttachmentFolderLocation, string ChannelType)
        {
            string strReturn = null;
            strReturn = this.CognitoTreatmentObject.CopyTreatmentAttachments(CognitoTreatmentID, AttachmentFolderLocation,
                            this.TreatmentSettings.UseCognitoServerVirtualDirectoryPath, this.TreatmentSettings.EmailContentPath, ChannelType);

            // The temp folder is removed whether or not the copy reported an error, so a later
            // GetTreatmentAttachments call for the same treatment starts from an empty location.
            if (System.IO.Directory.Exists(AttachmentFolderLocation))//Cleanup the temp folder created.
            {
                System.IO.Directory.Delete(AttachmentFolderLocation, true);
            }
            return strReturn;
        }
        #endregion

        #region CreateCognitoTreatmentForOffer
        /// <summary>
        /// This will map or create a new element by linking a the list of treatments for an offer in Datafactory
        /// </summary>
        /// <param name="CognitoOfferID">Offer ID</param>
        /// <param name="CognitoTreatmentIDList">List of Treatment IDs</param>
        /// <returns>Error Message in XML, Otherwise null</returns>
        public string CreateCognitoTreatmentForOffer(string CognitoOfferID, string CognitoTreatmentIDList)
        {
            string strReturn = null;
            try
            {
                // Passes the offer id and the treatment id list through as given; the list format
                // is whatever CreateElementForOffer expects.
                strReturn = this.CognitoTreatmentObject.CreateElementForOffer(CognitoOfferID, CognitoTreatmentIDList);
                return strReturn;
            }
            catch (Exception e)
            {
                return Helper.PrepareExceptionErrorXML(e, "CreateCognitoTreatmentForOffer");
            }
        } 
        #endregion

        #region DeleteCognitoTreatmentForOffer
        /// <summary>
        /// This Method removes the link between an offer and a list of Cognito Treatments
        /// </summary>
        /// <param name="CognitoOfferID">Offer ID</param>
        /// <param name="CognitoTreatmentIDList">List of Treatment IDs</param>
        /// <returns>Error Message in XML, Otherwise null</returns>
        public string DeleteCognitoTreatmentForOffer(string CognitoOfferID, string CognitoTreatmentIDList)
        {
            string strReturn = null;
            try
            {
                // Mirror of CreateCognitoTreatmentForOffer: the same offer id and id list are
                // passed to remove the link.
                strReturn = this.CognitoTreatmentObject.DeleteElementForOffer(CognitoOfferID, CognitoTreatmentIDList);
                return strReturn;
            }
            catch (Exception e)
            {
                return Helper.PrepareExceptionErrorXML(e, "DeleteCognitoTreatmentForOffer");
            }
        } 
        #endregion

        #region GetCognitoTreatmentByID
        /// <summary>
        /// This will return Cognitive Treatment by ID
        /// </summary>
        /// <param name="CognitoTreatmentID">Cognitive Treatment id</param>
        /// <param name="TreatmentXmlDoc">If success, treatment object in Xml returned</param>
        /// <returns>error if failure</returns>
        private string GetCognitoTreatmentByID(string CognitoTreatmentID, out XmlDocument TreatmentXmlDoc)
        {
            string strReturn = null;
            string strXml = null;
            TreatmentXmlDoc = null;
            try
            {
                // Returns the service's error string unchanged; null means the lookup succeeded.
                strReturn = this.CognitoTreatmentObject.GetTreatmentByID(CognitoTreatmentID, out strXml);
                return strReturn;
            }
            catch (Exception e)
            {
                return Helper.PrepareExceptionErrorXML(e, "GetCognitoTreatmentByID"); ;
            }
        }
        #endregion

        #region TestCognitoTreatment
        private string TestCognitoTreatment(string CognitoTreatmentID, TestTreatmentSourceType TestSourceType, string CognitoExtractTemplateID, string CognitoSegmentID, string RecipientsXml, long MaxCount, out string OutputXml)
        {
            // Plain pass-through with no try/catch, so exceptions from the Cognito call propagate
            // through TestTreatment to its caller.
            return CognitoTreatmentObject.TestTreatment(CognitoTreatmentID, TestSourceType, CognitoExtractTemplateID, CognitoSegmentID, RecipientsXml, MaxCount, out OutputXml);
        } 
        #endregion

        #endregion

        #region Treatment - AL System
        #region GetTreatmentByID
        /// <summary>
        /// This will return Treatment object in Xml format
        /// </summary>
        /// <param name="TreatmentID">WCMS Treatment Id</param>
        /// <param name="TreatmentXmlDoc">If success treatment details will be returned in xmldoc format</param>
        /// <returns>Error Message if operation fail</returns>
        public string GetTreatmentByID(string TreatmentID, bool GetTreatmentFolderDetails, out XmlDocument TreatmentXmlDoc)
        {
            string strReturn = null;
            string strXml = null;
            TreatmentXmlDoc = null;
            try
            {
                // The third argument is fixed to false; the XML comes back through strXml.
                strReturn = this.TreatmentObject.GetTreatmentByID(TreatmentID, GetTreatmentFolderDetails, false, out strXml);
                if (strReturn == null)
                {
                    // The document is built only when the data layer reports success, so on any
                    // error TreatmentXmlDoc stays null; malformed XML makes LoadXml throw, and
                    // that ends in the catch below.
                    TreatmentXmlDoc = new XmlDocument();
                    TreatmentXmlDoc.LoadXml(strXml);
                }
                return strReturn;
            }
            catch (Exception e)
            {
                return Helper.PrepareExceptionErrorXML(e, "GetTreatmentByID"); ;
            }
        }
        #endregion

        #region CreateTreatment
        /// <summary>
        /// This will save the treatment and also will map the Treatment to folder TreatmentFolderXMLDoc.
        /// </summary>
        /// <param name="TreatmentName">Treatment name</param>
        /// <param name="TreatmentDescription">Treatment Description</param>
        /// <param name="FolderID">Folder ID</param>
        /// <param name="ChannelType">Channel Type email, SMS</param>
        /// <param name="UnitCost">unit cost</param>
        /// <param name="ContentLocation">Local Folder location</param>
        /// <param name="TextEmailContent">Text Email Content</param>
        /// <param name="Subject">Email Subject</param>
        /// <param name="From">Email From address</param>
        /// <param name="ExtractTemplateID">Extract template</param>
        /// <param name="UpdateContentLocation">Update the content location from local to AL system </param>
        /// <param name="TreatmentInputXml">Treatment Input Xml</param>
        /// <param name="CreateInCognitoSystem">If true create in cognitive service too</param>
        /// <param name="TreatmentID">If success, TreatmentID will be returned or it will be null</param>
        /// <returns>If success null will be returned , else error message will be returned</returns>
        public string CreateTreatment(string TreatmentName, string TreatmentDescription, string FolderID,
                    string ChannelType, ulong UnitCost, string ContentLocation, string TextEmailContent,
                    string Subject, string From, string ExtractTemplateID, bool UpdateContentLocation,
                    ref string TreatmentInputXml, bool CreateInCognitoSystem, out string TreatmentID)
        {
            string strReturn = null;
            string strCognitoFolderID = null; string strCognitoTreatmentID = null;
            string strCognitoTemplateID = null;
            TreatmentID = null;
            try
            {
                // With CreateInCognitoSystem set, the target folder must already map to a Cognito
                // folder; if the lookup fails or yields an empty id, a fixed error is returned
                // before anything is created on either side.
                if (CreateInCognitoSystem)
                {
                    strReturn = this.FolderObject.GetCognitoFolderID(FolderID, out strCognitoFolderID);
                    if (strReturn != null || string.IsNullOrEmpty(strCognitoFolderID))
                    {
                        return Welbeza.Solutions.Facade.CampaignManagerFacade.Common.Helper.PrepareErrorXML("<ERROR>Cognito Folder is not associated with this folder</ERROR>", "CreateTreatment");
                    }
                    if (strReturn == null && !string.IsNullOrEmpty(strCognitoFolderID))
                    {
                        // A new ExtractTemplateFacade is built from this facade's session values
                        // just to map the local extract template id to its Cognito id.
                        ExtractTemplateFacade objExtractTemplateFacade = new ExtractTemplateFacade(SessionID, UserID, TenantName, CurrentLanguage, SolutionName, ThemeName); //Get CognitoTemplateID
                        strReturn = objExtractTemplateFacade.GetCognitoExtractTemplateID(ExtractTemplateID, out strCognitoTemplateID);
                    }
                    // The Cognito create runs only when the template lookup succeeded and produced
                    // a non-empty id; its new id arrives in strCognitoTreatmentID.
                    if (strReturn == null && !string.IsNullOrEmpty(strCognitoTemplateID))
                    {
                        strReturn = this.CreateCognitoTreatment(TreatmentName, TreatmentDescription, strCognitoFolderID,
                                                                ChannelType, UnitCost, ContentLocation, TextEmailContent,
                                                                Subject, From, strCognitoTemplateID,
                                                                UpdateContentLocation, out strCognitoTreatmentID);
                    }
                    if (strReturn == null)
                    {
                        // Stores the Cognito id in the caller's XML, which is passed by ref, so
                        // the caller sees the added element. string.Replace acts on every
                        // occurrence, so the input should hold exactly one closing TREATMENT tag;
                        // for example "<TREATMENT>…</TREATMENT>" with id 77 ends in
                        // "<TREATMENTCOGNITOELEMENTID>77</TREATMENTCOGNITOELEMENTID></TREATMENT>".
                        TreatmentInputXml = TreatmentInputXml.Replace("</TREATMENT>",
                              "<TREATMENTCOGNITOELEMENTID>" + strCognitoTreatmentID + "</TREATMENTCOGNITOELEMENTID></TREATMENT>");
                    }
                }

                if (strReturn == null)
                {
                    // Adds the folder relation in both modes, so a treatment is always created
                    // inside FolderID; DISASSOCIATE='FALSE' and PARENTID='TRUE' make this an
                    // association with the folder as parent, the same form UpdateTreatment uses
                    // for the new folder on a move.
                    TreatmentInputXml = TreatmentInputXml.Replace("</TREATMENT>",
                      "<FOLDER_TREATMENT TYPE='RELATION' DISASSOCIATE='FALSE' PARENTID='TRUE'>" + FolderID + "</FOLDER_TREATMENT></TREATMENT>");
                    // The data layer gets the fully spliced XML by ref and reports the new local
                    // id through TreatmentID.
                    strReturn = this.TreatmentObject.CreateTreatment(ref TreatmentInputXml, out TreatmentID);
                    // If the local save fails, the engine treatment created above is deleted so
                    // the two systems stay in step; the original error is returned.
                    if (strReturn != null)
                    {
                        this.DeleteCognitoTreatment(strCognitoTreatmentID);
                    }
                    else
                    {
                        // After a successful save the folder's item count is recomputed; if that
                        // update fails, its error is returned even though the treatment already
                        // exists.
                        strReturn = this.UpdateTreatmentFolderTreatmentCount(FolderID);
                    }
                }

                if (strReturn == null)
                {
                    // Attachments are pushed only after the local save because
                    // GetTreatmentAttachments looks them up by the new local TreatmentID.
                    if (CreateInCognitoSystem)
                    {
                        string strTreatmentAttachmentFolder = null;
                        strReturn = GetTreatmentAttachments(TreatmentID, out strTreatmentAttachmentFolder);
                        // GetTreatmentAttachments sets the folder path whenever its search
                        // succeeds, even when no files were found, so the copy call can also run
                        // with a folder that does not exist.
                        if (strReturn == null && strTreatmentAttachmentFolder != null)
                        {
                            strReturn = this.UpdateCognitoTreatmentAttachment(strCognitoTreatmentID, strTreatmentAttachmentFolder, ChannelType);
                        }
                    }
                }
                return strReturn;
            }
            catch (Exception e)
            {
                return Helper.PrepareExceptionErrorXML(e, "CreateTreatment");
            }
        }
        #endregion

        #region UpdateTreatment
        /// <summary>
        /// This will save the Treatment details throw input XML and TreatmentID.
        /// </summary>
        /// <param name="TreatmentID">Treatment ID</param>
        /// <param name="TreatmentName">Treatment name</param>
        /// <param name="TreatmentDescription">Treatment Description</param>
        /// <param name="FolderID">Folder ID</param>
        /// <param name="ChannelType">Channel Type email, SMS</param>
        /// <param name="UnitCost">unit cost</param>
        /// <param name="ContentLocation">Local Folder location</param>
        /// <param name="TextEmailContent">Text Email Content</param>
        /// <param name="Subject">Email Subject</param>
        /// <param name="From">Email From address</param>
        /// <param name="ExtractTemplateID">Extract template</param>
        /// <param name="UpdateContentLocation">Update the content location from local to AL system </param>
        /// <param name="TreatmentInputXml">Treatment Input Xml</param>
        /// <returns>error if occured, otherwise null</returns>
        public string UpdateTreatment(string TreatmentID, string TreatmentName, string TreatmentDescription, string FolderID,
                    string ChannelType, ulong UnitCost, string ContentLocation, string TextEmailContent,
                    string Subject, string From, string ExtractTemplateID, bool UpdateContentLocation,ref string TreatmentInputXml)
        {
            string strReturn = null;
            string strCognitoFolderID = null; string strCognitoTemplateID = null; string strCognitoTreatmentID = null;
            string strAlFolderId = null;bool bParentChange = false;
            string strTreatmenetInputXml = null;
            try
            {
                // Reads the treatment's current folder to detect a move: stored "10" with FolderID
                // "12" sets bParentChange, while an empty or equal value leaves it false. An error
                // here only suppresses move detection, because strReturn is replaced by the next
                // lookup.
                strReturn = this.TreatmentObject.GetTreatmentFolderID(TreatmentID, out strAlFolderId);
                if (strReturn == null && !string.IsNullOrEmpty(strAlFolderId) && strAlFolderId != FolderID)
                {
                    bParentChange = true;
                }

                // When the target folder has no Cognito mapping, the Cognito treatment id is never
                // looked up, so strCognitoTreatmentID stays null and every Cognito step below,
                // including the attachment copy, is skipped.
                strReturn = this.FolderObject.GetCognitoFolderID(FolderID, out strCognitoFolderID);
                if (strReturn == null && !string.IsNullOrEmpty(strCognitoFolderID))
                {
                    strReturn = this.TreatmentObject.GetCognitoTreatmentID(TreatmentID, out strCognitoTreatmentID);
                }

                if (strReturn == null && !string.IsNullOrEmpty(strCognitoTreatmentID))
                {
                    // Maps the extract template to its Cognito id only when the treatment has a
                    // Cognito id; an empty template id then skips the Cognito update.
                    ExtractTemplateFacade objExtractTemplateFacade = new ExtractTemplateFacade(SessionID, UserID, TenantName, CurrentLanguage, SolutionName, ThemeName); //Get CognitoTemplateID
                    strReturn = objExtractTemplateFacade.GetCognitoExtractTemplateID(ExtractTemplateID, out strCognitoTemplateID);
                }
                //Connect to cognitive service and Update
                if (strReturn == null && !string.IsNullOrEmpty(strCognitoTemplateID))
                {
                    // Passes the bare Cognito folder id; UpdateCognitoTreatment adds the folder
                    // prefix itself.
                    strReturn = this.UpdateCognitoTreatment(strCognitoTreatmentID, TreatmentName, TreatmentDescription,
                                            strCognitoFolderID, ChannelType, UnitCost, ContentLocation, 
                                            TextEmailContent, Subject, From, strCognitoTemplateID, UpdateContentLocation);
                }
                //Update the treatment in AL side
                if (strReturn == null)
                {
                    // A move needs two updates from the original XML: first associate with the new
                    // folder, then disassociate from the old one. The disassociate runs only if
                    // the first update succeeds.
                    if (bParentChange)
                    {
                        // Both move updates are built from the untouched TreatmentInputXml into a
                        // separate string, so each carries only its own relation and the caller's
                        // ref XML is not changed on this path.
                        strTreatmenetInputXml = TreatmentInputXml.Replace("</TREATMENT>",
                              "<FOLDER_TREATMENT TYPE='RELATION' DISASSOCIATE='FALSE' PARENTID='TRUE'>" + FolderID + "</FOLDER_TREATMENT></TREATMENT>");
                        strReturn = this.TreatmentObject.UpdateTreatment(ref strTreatmenetInputXml);

                        if (strReturn == null)
                        {
                            // Runs only when the association update succeeded; it names the old
                            // folder from strAlFolderId with DISASSOCIATE='TRUE' and
                            // PARENTID='FALSE'.
                            strTreatmenetInputXml = TreatmentInputXml.Replace("</TREATMENT>",
                                  "<FOLDER_TREATMENT TYPE='RELATION' DISASSOCIATE='TRUE' PARENTID='FALSE'>" + strAlFolderId + "</FOLDER_TREATMENT></TREATMENT>");
                            strReturn = this.TreatmentObject.UpdateTreatment(ref strTreatmenetInputXml);
                        }
                    }
                    else
                    {
                        // Without a move the caller's XML goes by ref unchanged, so anything the
                        // data layer writes back reaches the caller, unlike on the move path.
                        strReturn = this.TreatmentObject.UpdateTreatment(ref TreatmentInputXml);
                    }
                }

                // Attachments are copied to Cognito only for treatments that have a Cognito id,
                // and only after the local update succeeded.
                if (strReturn == null && !string.IsNullOrEmpty(strCognitoTreatmentID))
                {
                    string strTreatmentAttachmentFolder = null;
                    strReturn = GetTreatmentAttachments(TreatmentID, out strTreatmentAttachmentFolder);
                    if (strReturn == null && strTreatmentAttachmentFolder != null)
                    {
                        strReturn = this.UpdateCognitoTreatmentAttachment(strCognitoTreatmentID, strTreatmentAttachmentFolder, ChannelType);
                    }
                }
                return strReturn;
            }
            catch (Exception e)
            {
                return Helper.PrepareExceptionErrorXML(e, "UpdateTreatment");
            }
        }
        #endregion

        #region DeleteTreatment
        /// <summary>
        /// This will be used to delete the Treatment.
        /// </summary>
        /// <param name="TreatmentID">WCMS Tretament  ID</param>
        /// <returns>Error Message,If operation fail</returns>
        public string DeleteTreatment(string TreatmentID)
        {
            string strReturn = null;
            string strCognitoTreatmentID = null;
            string strInputXML = null;
            string strParentFolderID = null;
            try
            {
                // The Cognito delete runs first; if it fails, the method returns before the local
                // delete, so the local record stays and the call can be repeated.
                strReturn = this.TreatmentObject.GetCognitoTreatmentID(TreatmentID, out strCognitoTreatmentID);
                if (strReturn == null&&!string.IsNullOrEmpty(strCognitoTreatmentID))
                {
                    strReturn = this.DeleteCognitoTreatment(strCognitoTreatmentID);
                }
                if (strReturn == null)
                {
                    // The parent folder is read before the delete so its item count can be
                    // refreshed afterwards; the lookup's result is ignored, and a null folder id
                    // skips the count update.
                    this.TreatmentObject.GetTreatmentFolderID(TreatmentID, out strParentFolderID);
                    // The delete needs only the treatment id wrapped in a TREATMENT element.
                    strInputXML = "<TREATMENT><TREATMENTID>" + TreatmentID + "</TREATMENTID></TREATMENT>";
                    strReturn = this.TreatmentObject.DeleteTreatment(ref strInputXML);
                    if (strReturn == null && strParentFolderID != null)
                    {
                        strReturn = this.UpdateTreatmentFolderTreatmentCount(strParentFolderID);
                    }
                }
                return strReturn;
            }
            catch (Exception e)
            {
                return Helper.PrepareExceptionErrorXML(e, "DeleteTreatment");
            }
        }
        #endregion

        #region Misc Methods
        #region GetCognitoTreatmentID
        public string GetCognitoTreatmentID(string TreatmentID, out string CognitoTreatmentID)
        {
            // Thin pass-through to the data layer; TestTreatment uses it to reach the Cognito id
            // of a local treatment.
            return this.TreatmentObject.GetCognitoTreatmentID(TreatmentID, out CognitoTreatmentID);
        }      
        #endregion

        #region CopyTreatment
        /// <summary>
        /// Copies a treatment into FolderID under TreatmentName, optionally copying the Cognito
        /// treatment too; the new local id comes back through TreatmentID and the folder count is
        /// refreshed on success.
        /// </summary>
        public string CopyTreatment(string SourceTreatmentID, string TreatmentName,
                                    string FolderID, ref string NewTreatmentInputXml, string CopyTreatmentEntityConfigXml, bool CreateInCognitoSystem,
                                    out string TreatmentID)
        {
            string strReturn = null;
            string strCognitoFolderID = null; string strSourceCognitoTreatmentID = null;
            string strNewCognitoTreatmentID = null;
            TreatmentID = null;
            try
            {
                if (CreateInCognitoSystem)
                {
                    // As in CreateTreatment, the target folder must map to a Cognito folder or a
                    // fixed error is returned before anything is copied.
                    strReturn = this.FolderObject.GetCognitoFolderID(FolderID, out strCognitoFolderID);
                    if (strReturn != null || string.IsNullOrEmpty(strCognitoFolderID))
                    {
                        return Welbeza.Solutions.Facade.CampaignManagerFacade.Common.Helper.PrepareErrorXML("<ERROR>Cognito Folder is not associated with this folder</ERROR>", "CopyTreatment");
                    }
                    // The prefix is added here because this path calls
                    // CognitoTreatmentObject.CopyTreatment directly instead of going through a
                    // wrapper that would add it; "42" becomes "F42".
                    strCognitoFolderID = CognitoTreatmentFolderPreFix + strCognitoFolderID;
                    if (strReturn == null)
                    {
                        // The copy source on the Cognito side is the Cognito treatment mapped to
                        // SourceTreatmentID.
                        strReturn = this.TreatmentObject.GetCognitoTreatmentID(SourceTreatmentID, out strSourceCognitoTreatmentID);
                    }
                    if (strReturn == null && !string.IsNullOrEmpty(strCognitoFolderID))
                    {
                        // Creates the Cognito copy under the new name in the prefixed folder; its
                        // id comes back in strNewCognitoTreatmentID.
                        strReturn = this.CognitoTreatmentObject.CopyTreatment(strSourceCognitoTreatmentID, strCognitoFolderID, TreatmentName, out strNewCognitoTreatmentID);
                    }
                    if (strReturn == null)
                    {
                        // The new Cognito id goes into the caller's ref XML so the local copy is
                        // saved already linked to it.
                        NewTreatmentInputXml = NewTreatmentInputXml.Replace("</TREATMENT>",
                            "<TREATMENTCOGNITOELEMENTID>" + strNewCognitoTreatmentID + "</TREATMENTCOGNITOELEMENTID></TREATMENT>");
                    }
                }
                if (strReturn == null)
                {
                    // The local copy receives the source id, the spliced XML by ref and
                    // CopyTreatmentEntityConfigXml, and reports the new local id.
                    strReturn = this.TreatmentObject.CopyTreatment(SourceTreatmentID, ref NewTreatmentInputXml, CopyTreatmentEntityConfigXml, out TreatmentID);
                    if (strReturn != null)
                    {
                        // Rolls back only when a Cognito copy was actually made; the delete's
                        // result is ignored so the local error is what the caller sees.
                        if (!string.IsNullOrEmpty(strNewCognitoTreatmentID))
                        {
                            this.DeleteCognitoTreatment(strNewCognitoTreatmentID);
                        }
                    }
                    else
                    {
                        // Refreshes the target folder's item count so it includes the new copy.
                        strReturn = this.UpdateTreatmentFolderTreatmentCount(FolderID);
                    }
                }
                return strReturn;
            }
            catch (Exception e)
            {
                return Helper.PrepareExceptionErrorXML(e, "CopyTreatment");
            }
        }
        #endregion

        #region UpdateTreatmentEmailContent
        /// <summary>
        /// Update email content
        /// </summary>
        /// <param name="TreatmentID"></param>
        /// <param name="ContentLocation"></param>
        /// <param name="TextEmailContent"></param>
        /// <param name="ExtractTemplateID"></param>
        /// <returns></returns>
        public string UpdateTreatmentEmailContent(string TreatmentID, string ContentLocation, string TextEmailContent, string ExtractTemplateID)
        {
            // Replaces a treatment's email content from files under ContentLocation: it loads the
            // treatment with its email content and folder, rewrites the content XML and uploads
            // Email.htm and the Images folder, updates the Cognito treatment, and finally saves
            // the local treatment. A treatment without a TREATMENTCOGNITOELEMENTID is left
            // unchanged and null is returned.
            string strReturn = null;
            System.Xml.XmlDocument objTreatmentDetailsXmlDoc = null;
            System.Xml.XmlNode objTreatmentNode = null;
            System.Xml.XmlNode objTreatmentEmailContentNode = null;
            
            string strTreatmentName = null; 
            string strTreatmentDescription = null;
            string strTreatmentChannelType = null;
            ulong ulTreatmentUnitCost = 0;
            string strEmailSubject = null;
            string strEmailFrom = null;
            string strCognitoTreatmentID = null;
            // Stays "0" only when ExtractTemplateID is empty, because the lookup below always
            // assigns its out parameter; the lookup's own error result is ignored.
            string strCognitoTemplateID = "0";
            string strUpdatedTreatment = null;
            string strFolderID = null;
            string strEmailFilePath = null;
            string strHTMLEmail = null;

            try
            {

                strReturn = this.GetTreatmentWithEmailContent(TreatmentID, out objTreatmentDetailsXmlDoc);

                if (strReturn == null)
                {
                    // The search result is expected to hold the treatment as the first child of
                    // its root element.
                    objTreatmentNode = objTreatmentDetailsXmlDoc.DocumentElement.FirstChild;
                    if (objTreatmentNode.SelectSingleNode("TREATMENTCOGNITOELEMENTID") != null)
                    {
                        // UpdateTreatmentEmailContentXml edits this same document in place and
                        // uploads the files; its changes are seen through objTreatmentNode because
                        // that node belongs to the same document.
                        strReturn = this.UpdateTreatmentEmailContentXml(ref objTreatmentDetailsXmlDoc, ContentLocation);

                        if (strReturn == null)
                        {
                            //Collect other Treatment details.
                            strCognitoTreatmentID = objTreatmentNode.SelectSingleNode("TREATMENTCOGNITOELEMENTID").InnerText;
                            strTreatmentName = objTreatmentNode.SelectSingleNode("TREATMENTNAME").InnerText;
                            strTreatmentDescription = objTreatmentNode.SelectSingleNode("TREATMENTDESCRIPTION").InnerText;
                            // The channel is taken as inner markup while the other fields use
                            // InnerText; the value is passed on as the channel type of the Cognito
                            // update.
                            strTreatmentChannelType = objTreatmentNode.SelectSingleNode("TREATMENTCHANNELUSED").InnerXml;
                            if (!string.IsNullOrEmpty(ExtractTemplateID))
                            {
                                ExtractTemplateFacade objExtractTemplateFacade = new ExtractTemplateFacade(SessionID, UserID, TenantName, CurrentLanguage, SolutionName, ThemeName); //Get CognitoTemplateID 
                                objExtractTemplateFacade.GetCognitoExtractTemplateID(ExtractTemplateID, out strCognitoTemplateID);
                            }
                            try
                            {
                                // Unit cost is parsed as a double and then converted to an
                                // unsigned integer, which rounds to the nearest whole value with
                                // ties to even: "12.75" gives 13 and "12.5" gives 12. A missing or
                                // empty amount gives 0, and text that does not parse or a negative
                                // amount throws and falls back to 0 in the inner catch.
                                if (objTreatmentNode.SelectSingleNode("TREATMENTCOSTPERUNIT/AMOUNT") != null && objTreatmentNode.SelectSingleNode("TREATMENTCOSTPERUNIT/AMOUNT").InnerText != "")
                                {
                                    ulTreatmentUnitCost = Convert.ToUInt64(Convert.ToDouble(objTreatmentNode.SelectSingleNode("TREATMENTCOSTPERUNIT/AMOUNT").InnerText));
                                }
                                else
                                {
                                    ulTreatmentUnitCost = 0;
                                }
                            }
                            catch (Exception)
                            {
                                ulTreatmentUnitCost = 0;
                            }

                            // The bottom-up FOLDER_TREATMENT relation puts the parent folder under
                            // the treatment; its FOLDERREFERENCEENTITYID is used as the bare
                            // Cognito folder id. A missing node ends in the outer catch.
                            strFolderID = objTreatmentNode.SelectSingleNode("FOLDER_TREATMENT/FOLDER/FOLDERREFERENCEENTITYID").InnerText;

                            objTreatmentEmailContentNode = objTreatmentNode.SelectSingleNode("TREATMENT_TREATMENTEMAILCONTENT/TREATMENTEMAILCONTENT");
                            if (objTreatmentEmailContentNode != null)
                            {
                                if (objTreatmentEmailContentNode.SelectSingleNode("SUBJECT") != null)
                                {
                                    strEmailSubject = objTreatmentEmailContentNode.SelectSingleNode("SUBJECT").InnerText;
                                }
                                if (objTreatmentEmailContentNode.SelectSingleNode("EMAILFROM") != null)
                                {
                                    strEmailFrom = objTreatmentEmailContentNode.SelectSingleNode("EMAILFROM").InnerText;
                                }
                                if (objTreatmentEmailContentNode.SelectSingleNode("CONTENTSOURCE") != null)
                                {
                                    // CONTENTSOURCE is kept as HTML, the same value
                                    // UpdateTreatmentEmailContentXml already wrote.
                                    objTreatmentEmailContentNode.SelectSingleNode("CONTENTSOURCE").InnerText = "HTML";
                                }
                                if (objTreatmentEmailContentNode.SelectSingleNode("EMAILTEXTCONTENT") != null)
                                {
                                    // The plain-text body is replaced by TextEmailContent, which
                                    // is also sent to the Cognito update below.
                                    objTreatmentEmailContentNode.SelectSingleNode("EMAILTEXTCONTENT").InnerText = TextEmailContent;
                                }
                            }

                            // The HTML body must sit at ContentLocation\Email.htm; without it a
                            // fixed error is returned, after the upload in
                            // UpdateTreatmentEmailContentXml has already run.
                            strEmailFilePath = ContentLocation + "\\Email.htm";
                            if (System.IO.File.Exists(strEmailFilePath))
                            {
                                // The HTML is read before the Cognito update so it can be written
                                // back afterwards.
                                strHTMLEmail = System.IO.File.ReadAllText(strEmailFilePath);
                            }
                            else
                            {
                                return Helper.PrepareErrorXML("<ERROR>File does not exists at the location " + strEmailFilePath + " .</ERROR>", "CreateTreatment");
                            }

                            // UpdateContentLocation is passed as true, and the fields gathered
                            // above stand in for the ones the caller did not supply.
                            strReturn = this.UpdateCognitoTreatment(strCognitoTreatmentID, strTreatmentName, strTreatmentDescription, 
                                            strFolderID, strTreatmentChannelType, ulTreatmentUnitCost, ContentLocation, TextEmailContent,
                                            strEmailSubject, strEmailFrom, strCognitoTemplateID, true);

                            if (strReturn == null)
                            {
                                // Writes the HTML read earlier back to Email.htm, so any change
                                // the Cognito update made to that file is overwritten before the
                                // local save.
                                System.IO.File.WriteAllText(strEmailFilePath, strHTMLEmail);
                                // A fresh local Treatment object built from the same session
                                // values saves only the treatment element, which now carries the
                                // rewritten email content relation.
                                DATA.Treatment objDataTreatment = new DATA.Treatment(SessionID, UserID, TenantName, CurrentLanguage);
                                strUpdatedTreatment = objTreatmentNode.OuterXml;
                                strReturn = objDataTreatment.UpdateTreatment(ref strUpdatedTreatment);
                            }
                        }
                    }
                }
                return strReturn;
            }
            catch (Exception e) 
            {
                return Helper.PrepareExceptionErrorXML(e, "UpdateTreatment");
            }
        }

        /// <summary>
        /// It will get Email Content related objects of a Treatment ID
        /// </summary>
        /// <param name="TreatmentID"></param>
        /// <param name="TreatmentDetailsDoc"></param>
        /// <returns></returns>
        private string GetTreatmentWithEmailContent(string TreatmentID, out System.Xml.XmlDocument TreatmentDetailsDoc)
        {
            // Builds a hierarchical search for one treatment by TREATMENTID that also returns its
            // email content relation and, bottom-up, its parent folder; the session attributes are
            // filled from this facade's values.
            string strReturn = null;
            string strInnerResultString = null;
            System.Text.StringBuilder sbSearchXml = null;
            TreatmentDetailsDoc = null;
            Welbeza.Solutions.Facade.CommonFacade.SearchConfiguration objSearchConfiguration = null;

            sbSearchXml = new StringBuilder();
            //Framing the search xml for get the data list as hierarchial data
            sbSearchXml.AppendFormat(@"<SEARCH>
                                            <SESSIONINFO Language='{0}' TenantName='{1}' UserID='{2}' SessionID='{3}'/>
					                        <TARGETOBJECT>TREATMENT</TARGETOBJECT>
					                        <TARGETOBJECTTYPE>ENTITY</TARGETOBJECTTYPE>
					                        <TARGETENTITY>
                                                <FILTERLIST>
							                        <FILTER>
								                        <EXPRESSION>TREATMENTID</EXPRESSION>
								                        <OPERATOR>EQUALTO</OPERATOR>
								                        <EXPRESSIONVALUE>{4}</EXPRESSIONVALUE>
								                        <ISCASESENSITIVE>False</ISCASESENSITIVE>
							                        </FILTER>
							                        </FILTERLIST>", CurrentLanguage, TenantName, UserID, SessionID, TreatmentID);
            sbSearchXml.AppendFormat("<RELATIONSHIP NAME='TREATMENT_TREATMENTEMAILCONTENT' />");
            sbSearchXml.AppendFormat("<RELATIONSHIP NAME='FOLDER_TREATMENT' HIERARCHY='BOTTOMUP'/>");
            sbSearchXml.AppendFormat(@"</TARGETENTITY>
					                    </SEARCH>");

            //Execute the seach command
            objSearchConfiguration = new Welbeza.Solutions.Facade.CommonFacade.SearchConfiguration(SessionID, UserID, TenantName, CurrentLanguage);
            // Has no try/catch, so exceptions reach the catch of UpdateTreatmentEmailContent; the
            // result string comes back by ref and is parsed only when no error was reported.
            strReturn = objSearchConfiguration.GetHierarchialData(sbSearchXml.ToString(), ref strInnerResultString);
            if (strReturn == null)
            {
                TreatmentDetailsDoc = new System.Xml.XmlDocument();
                TreatmentDetailsDoc.LoadXml(strInnerResultString);
            }
            return strReturn;
        }

        /// <summary>
        /// Update the XML to get file uploaded.
        /// </summary>
        /// <param name="TreatmentDetailsDoc"></param>
        /// <param name="ContentLocation"></param>
        /// <returns></returns>
        private string UpdateTreatmentEmailContentXml(ref System.Xml.XmlDocument TreatmentDetailsDoc, string ContentLocation)
        {
            // Rewrites the email content part of the treatment XML so the next save uses Email.htm
            // and the images under ContentLocation, then uploads those files through FileTransfer.
            // Existing content is reused and its files are marked for deletion, while missing
            // content is added as a new relation block; in both cases the files are re-added
            // afterwards.
            System.Text.StringBuilder sbEmailContentXml = null, sbEmailContentFiles = new System.Text.StringBuilder(200),
                                    sbEmailImagesFile = new System.Text.StringBuilder(200);
            string strImageFilePath = null;
            
            System.Xml.XmlNode objTreatmentNode = null, objEmailTreatmentRelationNode = null, objEmailContentNode = null,
                        objFileSystemNode = null, objBinderNode = null, objEmailHTMLFileNode = null;
            
            string strEmailLocalFilePath = null;
            System.Text.StringBuilder sbFileCollection = new System.Text.StringBuilder(100);
            string strFileCollection = null;
            Welbeza.Solutions.Facade.CommonFacade.FileTransfer objFileTransfer = null;
            string strReturn = null;

            System.Xml.XmlNode objContentSourceNode = null;

            //Get the TreatmentEmail Related node
            objTreatmentNode = TreatmentDetailsDoc.SelectSingleNode("//TREATMENT");
            // The relation node and the content node below it are looked up separately, so the
            // relation can get TYPE='RELATION' while the content node is being rewritten.
            objEmailTreatmentRelationNode = objTreatmentNode.SelectSingleNode("TREATMENT_TREATMENTEMAILCONTENT");

            //Treatment Email Content node
            objEmailContentNode = objTreatmentNode.SelectSingleNode("TREATMENT_TREATMENTEMAILCONTENT/TREATMENTEMAILCONTENT");
           
            if (objEmailContentNode != null)
            {
                //Modify the relation node.
                if (objEmailTreatmentRelationNode != null)
                {
                    ((System.Xml.XmlElement)objEmailTreatmentRelationNode).SetAttribute("TYPE", "RELATION");
                }
                
                //Modifty the contentsource attribute
                objContentSourceNode = objEmailContentNode.SelectSingleNode("CONTENTSOURCE");
                if (objContentSourceNode != null)
                {
                    objContentSourceNode.InnerXml = "HTML";
                }

                //Mark all file nodes for deletion.
                foreach (System.Xml.XmlNode objNode in objEmailContentNode.SelectNodes("//FILE"))
                {
                    ((System.Xml.XmlElement)objNode).SetAttribute("Operation", "Delete");
                }

                //Modify the email content node to say that the email content is modified
                ((System.Xml.XmlElement)objEmailContentNode).SetAttribute("MODIFIED", "TRUE");

                //Get the filesystem node
                objFileSystemNode = objEmailContentNode.SelectSingleNode("FILESYSTEM");

                // Existing email content is expected to have a FILESYSTEM child; a BINDER that
                // already exists is marked for update, otherwise one is created.
                objBinderNode = objFileSystemNode.SelectSingleNode("BINDER");
                if (objBinderNode != null)
                {
                    ((System.Xml.XmlElement)objBinderNode).SetAttribute("Operation", "UPDATE");
                }
                else
                {
                    // Appending through InnerXml reparses all children of FILESYSTEM and replaces
                    // them with new nodes, so the BINDER is selected again on the next line
                    // instead of being kept from the string.
                    objFileSystemNode.InnerXml = objFileSystemNode.InnerXml + " <BINDER>" +
                                                        "<NAME>EMAILIMAGES</NAME>" +
                                                        "<FIELDNAME>EMAILIMAGES</FIELDNAME>" +
                                                    "</BINDER>";
                    objBinderNode = objFileSystemNode.SelectSingleNode("BINDER");
                    ((System.Xml.XmlElement)objBinderNode).SetAttribute("Operation", "CREATE");
                }
            }
            else
            {
                //File System Folder
                sbEmailContentXml = new StringBuilder();
                // The new block already contains CONTENTSOURCE HTML and an EMAILIMAGES binder, so
                // it needs none of the marking done in the other branch.
                sbEmailContentXml.Append(@"<TREATMENT_TREATMENTEMAILCONTENT TYPE='RELATION'>
                                                    <TREATMENTEMAILCONTENT>
                                                        <CONTENTSOURCE>HTML</CONTENTSOURCE>" +
                                                        @"<FILESYSTEM>" +
                                                            @"<BINDER>" +
                                                                @"<NAME>EMAILIMAGES</NAME>
				                                                <FIELDNAME>EMAILIMAGES</FIELDNAME>
                                                            </BINDER>
                                                        </FILESYSTEM>" +
                                                    @"</TREATMENTEMAILCONTENT>" +
                                                @"</TREATMENT_TREATMENTEMAILCONTENT>");

                // Setting InnerXml rebuilds every child of the treatment node, so the content,
                // FILESYSTEM and BINDER nodes must be selected again afterwards, as the next three
                // lines do.
                objTreatmentNode.InnerXml = objTreatmentNode.InnerXml + sbEmailContentXml.ToString();

                objEmailContentNode = objTreatmentNode.SelectSingleNode("TREATMENT_TREATMENTEMAILCONTENT/TREATMENTEMAILCONTENT");
                objFileSystemNode = objEmailContentNode.SelectSingleNode("FILESYSTEM");
                objBinderNode = objFileSystemNode.SelectSingleNode("BINDER");
            }


            
            //Add all the files again.
            strEmailLocalFilePath = ContentLocation + "\\Email.htm";
            // Only the first FILE directly under FILESYSTEM is treated as the HTML file; in the
            // new-block branch there is none, so a CREATE entry is built instead.
            objEmailHTMLFileNode = objFileSystemNode.SelectSingleNode("FILE");
            if (objEmailHTMLFileNode != null)
            {
                // PATH and DISPLAYNAME must already exist on the reused entry; both point it at
                // the local Email.htm.
                objEmailHTMLFileNode.SelectSingleNode("PATH").InnerText = strEmailLocalFilePath;
                objEmailHTMLFileNode.SelectSingleNode("DISPLAYNAME").InnerText = "Email.htm";
                if (objEmailHTMLFileNode.SelectSingleNode("DESTINATIONPATH") != null)
                {
                    objEmailHTMLFileNode.SelectSingleNode("DESTINATIONPATH").InnerText = strEmailLocalFilePath;
                }
                else
                {
                    // Appending to the FILE node's InnerXml replaces its children but keeps the
                    // FILE element itself, so objEmailHTMLFileNode stays valid for the collection
                    // built below.
                    objEmailHTMLFileNode.InnerXml = objEmailHTMLFileNode.InnerXml + "<DESTINATIONPATH>" + strEmailLocalFilePath + "</DESTINATIONPATH>";
                }
                ((System.Xml.XmlElement)objEmailHTMLFileNode).SetAttribute("Operation", "UPDATE");
            }
            else
            {
                // The HTML file is tagged with field EMAILCONTENT, while images go into the binder
                // with field EMAILIMAGES.
                sbEmailContentFiles.Append(@"<FILE Operation='CREATE'>
					                                        <NAME>Email.htm</NAME>
					                                        <DISPLAYNAME>Email.htm</DISPLAYNAME>
					                                        <PATH>" + strEmailLocalFilePath + @"</PATH>
                                                            <DESTINATIONPATH>" + strEmailLocalFilePath + @"</DESTINATIONPATH>
					                                        <FIELDNAME>EMAILCONTENT</FIELDNAME>
                                                        </FILE>");

                objFileSystemNode.InnerXml = objFileSystemNode.InnerXml + sbEmailContentFiles.ToString();
            }

            // ContentLocation must contain an Images folder; Directory.GetFiles throws when it is
            // missing, and nothing here catches that, so it ends in the caller's catch.
            foreach (string strImageFile in System.IO.Directory.GetFiles(ContentLocation + "\\Images"))
            {
                System.IO.FileInfo objFileInfo = new System.IO.FileInfo(strImageFile);
                // Keeps the text after the last backslash, so "…\Images\logo.png" gives
                // "logo.png".
                strImageFilePath = strImageFile.Substring(strImageFile.LastIndexOf("\\") + 1);

                // Each image becomes a new FILE entry; names and paths pass through
                // TrimAndReplaceSpecialChars, and FILESIZE is the file length in bytes.
                sbEmailImagesFile.Append(@"<FILE Operation='Create'>
					                    <NAME>" + Welbeza.ALSpecialCharHandling.TrimAndReplaceSpecialChars(strImageFilePath) +
                                        @"</NAME>
					                    <DISPLAYNAME>" + Welbeza.ALSpecialCharHandling.TrimAndReplaceSpecialChars(strImageFilePath) +
                                        @"</DISPLAYNAME>
					                    <PATH>" + Welbeza.ALSpecialCharHandling.TrimAndReplaceSpecialChars(strImageFile) + @"</PATH>
                                        <DESTINATIONPATH>" + Welbeza.ALSpecialCharHandling.TrimAndReplaceSpecialChars(strImageFile) + @"</DESTINATIONPATH>
					                    <FIELDNAME>EMAILIMAGES</FIELDNAME>
					                    <FILESIZE>" + objFileInfo.Length + @"</FILESIZE>
					                    <DESCRIPTION/>
				                    </FILE>");

            }

            // The BINDER is selected again here because the InnerXml write on FILESYSTEM a few
            // lines up may have replaced the earlier binder node.
            objFileSystemNode.SelectSingleNode("BINDER").InnerXml = objFileSystemNode.SelectSingleNode("BINDER").InnerXml + sbEmailImagesFile.ToString();

            //Send the file to transfer
            if (objEmailHTMLFileNode == null)
            {
                sbFileCollection.Append("<FILECOLLECTION>" + sbEmailContentFiles.ToString() + sbEmailImagesFile.ToString() + "</FILECOLLECTION>");
            }
            else
            {
                sbFileCollection.Append("<FILECOLLECTION>" + objEmailHTMLFileNode.OuterXml + sbEmailImagesFile.ToString() + "</FILECOLLECTION>");
            }
            objFileTransfer = new Welbeza.Solutions.Facade.CommonFacade.FileTransfer(SessionID, UserID, TenantName, CurrentLanguage);
            strFileCollection = sbFileCollection.ToString();
            // SaveFile takes the collection by ref; any failure is replaced by a fixed error
            // message rather than the transfer's own error.
            strReturn = objFileTransfer.SaveFile(ref strFileCollection);
            if (strReturn != null)
            {
                return Welbeza.Solutions.Facade.CampaignManagerFacade.Common.Helper.PrepareErrorXML("<ERROR>Error occured while transferring file while processing UpdateTreatmentEmailContent.</ERROR>", "CreateTreatment");
            }
            return null;
        }
        #endregion

        #region GetTreatmentAttachments

        /// <summary>
        /// Get all the email atatchments of a Treatment
        /// </summary>
        /// <param name="TreatmentID"></param>
        /// <param name="TreatmentAttachmentFolderLocation"></param>
        /// <returns></returns>
        private string GetTreatmentAttachments(string TreatmentID, out string TreatmentAttachmentFolderLocation)
        {
            // Downloads a treatment's email attachments to a temp folder named after the treatment
            // and returns that folder through TreatmentAttachmentFolderLocation. A search collects
            // the EMAILATTACHMENTS files and the linked digital assets, and each FILE node found
            // is then fetched on its own with FileTransfer.GetFile.
            string strReturn = null;
            string strInnerResultString = null;
            System.Text.StringBuilder sbSearchXml = null;
            System.Xml.XmlDocument objSearchOutputXmlDoc = null;
            System.Xml.XmlNode objDestinationXmlElement = null;
            string strInputFileXml = null;
            Welbeza.Solutions.Facade.CommonFacade.FileTransfer objFileTransfer = null;
            // Set to true, so the search always adds the DIGITALASSET_CURRENTORIGINALRENDITION
            // relationship and each asset's ACTUALFILE comes back as a file to download.
            bool bDownloadWithOriginalFiles = true;
            string strDigitalAssetIdList = null;
            string strDestinationPath = null;

            TreatmentAttachmentFolderLocation = null;

            Welbeza.Solutions.Facade.CommonFacade.SearchConfiguration objSearchConfiguration = null;


            sbSearchXml = new StringBuilder();
            sbSearchXml.AppendFormat(@"<SEARCH>
                                        <SESSIONINFO Language='{0}' TenantName='{1}' UserID='{2}' SessionID='{3}'/>
					                    <TARGETOBJECT>TREATMENT</TARGETOBJECT>
					                    <TARGETOBJECTTYPE>ENTITY</TARGETOBJECTTYPE>" +
                                        @"<TARGETENTITY>
                                            <SELECTLIST>
                                                <EXPRESSION><FIELDNAME>TREATMENTID</FIELDNAME><ALIAS>TREATMENTID</ALIAS></EXPRESSION>
                                            </SELECTLIST>
                                            <FILTERLIST>
							                    <FILTER>
								                <EXPRESSION>TREATMENTID</EXPRESSION>
								                <OPERATOR>EQUALTO</OPERATOR>
								                <EXPRESSIONVALUE>{4}</EXPRESSIONVALUE>
								                <ISCASESENSITIVE>False</ISCASESENSITIVE>
							                    </FILTER>
						                    </FILTERLIST>", CurrentLanguage, TenantName, UserID, SessionID, TreatmentID);
            // Opens two nested relationships, email content and then its digital assets; the
            // closing tags appended further down close both, so the optional rendition block must
            // be appended between them.
            sbSearchXml.AppendFormat(@"<RELATIONSHIP NAME='TREATMENT_TREATMENTEMAILCONTENT' >
                                            <SELECTLIST>
                                                <EXPRESSION><FIELDNAME FileRequired='Yes'>EMAILATTACHMENTS</FIELDNAME><ALIAS>EMAILATTACHMENTS</ALIAS></EXPRESSION>
                                            </SELECTLIST>
                                            <RELATIONSHIP NAME='TREATMENTEMAILCONTENT_DIGITALASSET' >
                                                <SELECTLIST>
                                                    <EXPRESSION><FIELDNAME>DIGITALASSETID</FIELDNAME><ALIAS>DIGITALASSETID</ALIAS></EXPRESSION>
                                                    <EXPRESSION><FIELDNAME>NAME</FIELDNAME><ALIAS>NAME</ALIAS></EXPRESSION>
                                                </SELECTLIST>");
            if (bDownloadWithOriginalFiles)
            {
                sbSearchXml.AppendFormat(@"<RELATIONSHIP NAME='DIGITALASSET_CURRENTORIGINALRENDITION'>
                                                    <SELECTLIST>
                                                        <EXPRESSION><FIELDNAME FileRequired='Yes'>ACTUALFILE</FIELDNAME><ALIAS>ACTUALFILE</ALIAS></EXPRESSION>
                                                    </SELECTLIST>
                                                </RELATIONSHIP>");
            }
            sbSearchXml.AppendFormat(@"</RELATIONSHIP>
                                        </RELATIONSHIP>
                                    </TARGETENTITY>
					                </SEARCH>");
            //Execute the seach command
            objSearchConfiguration = new Welbeza.Solutions.Facade.CommonFacade.SearchConfiguration(SessionID, UserID, TenantName, CurrentLanguage);
            strReturn = objSearchConfiguration.GetHierarchialData(sbSearchXml.ToString(), ref strInnerResultString);
            if (strReturn == null)
            {
                objFileTransfer = new Welbeza.Solutions.Facade.CommonFacade.FileTransfer(SessionID, UserID, TenantName, CurrentLanguage);
                objSearchOutputXmlDoc = new System.Xml.XmlDocument();
                objSearchOutputXmlDoc.LoadXml(strInnerResultString);

                // The location depends only on the session's temp path and the treatment id, for
                // example …\TreatmentContent_55\Attachments; it is returned whenever the search
                // succeeds, even if no files are found.
                TreatmentAttachmentFolderLocation = ALSolutionCommon.GetTempPath(SessionID) + "\\TreatmentContent_" + TreatmentID + "\\Attachments";
                foreach (System.Xml.XmlNode objFileXmlNode in objSearchOutputXmlDoc.SelectNodes("//FILE"))
                {
                    // On the first FILE the single DESTINATIONPATH element is created and any
                    // earlier folder for this treatment is removed; with no FILE nodes an old
                    // folder is left as it is.
                    if (objDestinationXmlElement == null)
                    {
                        objDestinationXmlElement = objSearchOutputXmlDoc.CreateElement("DESTINATIONPATH");
                        if (System.IO.Directory.Exists(TreatmentAttachmentFolderLocation))
                        {
                            System.IO.Directory.Delete(TreatmentAttachmentFolderLocation, true);
                        }
                    }

                    // FILE nodes under an ASSETRENDITION come from the rendition relationship;
                    // their file name is the NAME four levels up, the asset name selected next to
                    // DIGITALASSETID, rather than a NAME on the FILE itself.
                    if (objFileXmlNode.ParentNode.ParentNode.Name == "ASSETRENDITION")
                    {
                        // A null path means the name does not resolve to a file directly inside
                        // the attachment folder, and the method stops with an error.
                        strDestinationPath = GetAttachmentFilePath(TreatmentAttachmentFolderLocation, objFileXmlNode.SelectSingleNode("../../../../NAME").InnerText);
                        if (strDestinationPath == null)
                        {
                            return Helper.PrepareErrorXML("<ERROR>Invalid attachment file name.</ERROR>", "GetTreatmentAttachments");
                        }
                        // A second attachment with the same name gets a numbered path, so files
                        // downloaded earlier in this loop are not overwritten.
                        objDestinationXmlElement.InnerText = GetUniqueFileNamePath(strDestinationPath);
                        // The media server flag lives on the shared FileTransfer object, so it is
                        // set again before every GetFile call.
                        if (objFileXmlNode.SelectSingleNode("ONMEDIASERVER") != null && objFileXmlNode.SelectSingleNode("ONMEDIASERVER").InnerText.ToUpper() == "TRUE")
                        {
                            objFileTransfer.UseMediaServer = true;
                        }
                        else
                        {
                            objFileTransfer.UseMediaServer = false;
                        }
                    }
                    else
                    {
                        strDestinationPath = GetAttachmentFilePath(TreatmentAttachmentFolderLocation, objFileXmlNode.SelectSingleNode("NAME").InnerText);
                        if (strDestinationPath == null)
                        {
                            return Helper.PrepareErrorXML("<ERROR>Invalid attachment file name.</ERROR>", "GetTreatmentAttachments");
                        }
                        objDestinationXmlElement.InnerText = GetUniqueFileNamePath(strDestinationPath);
                        objFileTransfer.UseMediaServer = false;
                    }
                    // The same DESTINATIONPATH element is reused for every file; AppendChild moves
                    // it out of the previous FILE node and into the current one.
                    objFileXmlNode.AppendChild(objDestinationXmlElement);
                    // Each file is fetched in its own collection; the first failure is returned at
                    // once, and the files already written stay in the folder.
                    strInputFileXml = "<FILECOLLECTION>" + objFileXmlNode.OuterXml + "</FILECOLLECTION>";
                    strReturn = objFileTransfer.GetFile(ref strInputFileXml);
                    if (strReturn != null)
                    {
                        return strReturn;
                    }
                }

                if (!bDownloadWithOriginalFiles)
                {
                    foreach (System.Xml.XmlNode objFileXmlNode in objSearchOutputXmlDoc.SelectNodes("//DIGITALASSET"))
                    {
                        if (strDigitalAssetIdList == null)
                        {
                            strDigitalAssetIdList = objFileXmlNode.SelectSingleNode("DIGITALASSETID").InnerText;
                        }
                        else
                        {
                            strDigitalAssetIdList = strDigitalAssetIdList + "," + objFileXmlNode.SelectSingleNode("DIGITALASSETID").InnerText;
                        }
                    }
                    if (strDigitalAssetIdList != null)
                    {
                        System.IO.Directory.CreateDirectory(TreatmentAttachmentFolderLocation + "\\MetaData");
                        System.IO.File.WriteAllText(TreatmentAttachmentFolderLocation + "\\MetaData\\DigitalAssets", strDigitalAssetIdList);
                    }
                }
            }
            return strReturn;
        }


        /// <summary>
        /// Reduces FileName to its last segment and returns FolderPath\name only if the resolved
        /// full path lies directly inside FolderPath. "docs\report.pdf" gives
        /// FolderPath\report.pdf, while an empty name or ".." returns null, since ".." resolves to
        /// the parent directory and fails the comparison.
        /// </summary>
        private static string GetAttachmentFilePath(string FolderPath, string FileName)
        {
            string strName = System.IO.Path.GetFileName(FileName);
            string strFullFolderPath = System.IO.Path.GetFullPath(FolderPath).TrimEnd('\\');
            string strFullFilePath = System.IO.Path.GetFullPath(System.IO.Path.Combine(strFullFolderPath, strName));
            // The directory comparison ignores case and uses the trimmed full folder path, so a
            // trailing backslash on FolderPath does not matter.
            if (string.IsNullOrEmpty(strName) || !string.Equals(System.IO.Path.GetDirectoryName(strFullFilePath), strFullFolderPath, StringComparison.OrdinalIgnoreCase))
            {
                return null;
            }
            // Returns the path built from the FolderPath given, not the resolved full path.
            return FolderPath + "\\" + strName;
        }

        /// <summary>
        /// Returns FilePath unchanged when no file exists there; otherwise it appends _1, _2 and so
        /// on before the extension until the name is free. With a.pdf and a_1.pdf present, the
        /// result is a_2.pdf.
        /// </summary>
        private string GetUniqueFileNamePath(string FilePath)
        {
            string strFolderPath = null; string strFileName = null;
            int count = 0;
            string strExtension = null;
            string strFileNameWoExt = null;
            if (System.IO.File.Exists(FilePath))
            {
                strExtension = System.IO.Path.GetExtension(FilePath);
                strFileNameWoExt = System.IO.Path.GetFileNameWithoutExtension(FilePath);
                strFolderPath = FilePath.Substring(0, FilePath.LastIndexOf("\\"));
                do
                {
                    count++;
                    strFileName = strFolderPath + "\\" + strFileNameWoExt + "_" + count + strExtension;
                }
                while (System.IO.File.Exists(strFileName));
                return strFileName;
            }
            return FilePath;
        }
        #endregion

        #endregion
        #endregion

        #region Folder - AL System
        #region CreateTreatmentFolder
        /// <summary>
        /// Creates a local treatment folder under ParentFolderID, optionally creating its Cognito
        /// counterpart first under the parent's Cognito folder; the new local id comes back through
        /// FolderID.
        /// </summary>
        public string CreateTreatmentFolder(string TreatmentFolderName, string ParentFolderID, ref string FolderInputXml, bool CreateInCognitoSystem, out string FolderID)
        {
            string strReturn = null; 
            string strCognitoParentFolderID = null; string strCognitoFolderID = null;
            FolderID = null;
            try
            {
                if (CreateInCognitoSystem)
                {
                    strReturn = this.FolderObject.GetCognitoFolderID(ParentFolderID, out strCognitoParentFolderID);
                    if (strReturn != null || string.IsNullOrEmpty(strCognitoParentFolderID))
                    {
                        return Welbeza.Solutions.Facade.CampaignManagerFacade.Common.Helper.PrepareErrorXML("<ERROR>Cognito Folder is not associated with this folder</ERROR>", "CreateTreatment");
                    }
                    // The Cognito parent is passed as stored, without the treatment folder prefix.
                    strReturn = CreateCognitoTreatmentFolder(TreatmentFolderName, strCognitoParentFolderID, out strCognitoFolderID);
                    if (strReturn == null)
                    {
                        // The new Cognito folder id is stored as FOLDERREFERENCEENTITYID in the
                        // caller's ref XML, the same element UpdateTreatmentEmailContent later
                        // reads as the folder's Cognito id.
                        FolderInputXml = FolderInputXml.Replace("</FOLDER>", "<FOLDERREFERENCEENTITYID>" + strCognitoFolderID + "</FOLDERREFERENCEENTITYID></FOLDER>");
                    }
                }
                if (strReturn == null)
                {
                    strReturn = FolderObject.CreateFolder(ParentFolderID, ref FolderInputXml, out FolderID);
                    if (strReturn != null)
                    {
                        // Removes the Cognito folder again when the local create fails; the
                        // delete's result is ignored so the local error is returned.
                        this.DeleteCognitoTreatmentFolder(strCognitoFolderID);
                    }
                }
                return strReturn;
            }
            catch (Exception e)
            {
                return Helper.PrepareExceptionErrorXML(e, "CreateTreatmentFolder");
            }
        } 
        #endregion

        #region UpdateTreatmentFolder
        public string UpdateTreatmentFolder(string NewTreatmentFolderName, string FolderID, ref string FolderInputXml)
        {
            string strReturn = null;
            string strCognitoFolderID = null;
            try
            {
                // The Cognito folder is renamed only when the folder is mapped;
                // NewTreatmentFolderName reaches only the Cognito side, and the local name comes
                // from FolderInputXml.
                strReturn = this.FolderObject.GetCognitoFolderID(FolderID, out strCognitoFolderID);
                if (strReturn == null && !string.IsNullOrEmpty(strCognitoFolderID))
                {
                    strReturn = this.UpdateCognitoTreatmentFolder(NewTreatmentFolderName, strCognitoFolderID);
                }
                if (strReturn == null)
                {
                    // The local update runs only after a successful Cognito rename, or straight
                    // away for an unmapped folder.
                    strReturn = this.FolderObject.UpdateFolder(ref FolderInputXml);
                }
                return strReturn;
            }
            catch (Exception e)
            {
                return Helper.PrepareExceptionErrorXML(e, "UpdateTreatmentFolder");
            }
        } 
        #endregion

        #region DeleteTreatmentFolder
        public string DeleteTreatmentFolder(string FolderID)
        {
            string strReturn = null;
            string strCognitoFolderID = null;
            string strInputxml = null;
            try
            {
                // The Cognito folder is deleted first; a failure there returns before the local
                // folder is touched.
                strReturn = this.FolderObject.GetCognitoFolderID(FolderID, out strCognitoFolderID);
                if (strReturn == null && !string.IsNullOrEmpty(strCognitoFolderID))
                {
                    strReturn = this.DeleteCognitoTreatmentFolder(strCognitoFolderID);
                }
                if (strReturn == null)
                {
                    // The local delete needs only the folder id wrapped in a FOLDER element.
                    strInputxml = "<FOLDER><FOLDERID>" + FolderID + "</FOLDERID></FOLDER>";
                    strReturn = this.FolderObject.DeleteFolder(ref strInputxml);
                }
                return strReturn;
            }
            catch (Exception e)
            {
                return Helper.PrepareExceptionErrorXML(e, "DeleteTreatmentFolder");
            }
        }
        #endregion

        #region Misc Methods
        #region UpdateTreatmentFolderTreatmentCount
        /// <summary>
        /// This method will be used to update the Treatment folder count. 
        /// </summary>
        /// <param name="TreatmentParentFolderID"></param>
        /// <returns></returns>
        public string UpdateTreatmentFolderTreatmentCount(string TreatmentParentFolderID)
        {
            // Counts the treatments whose FOLDER_TREATMENT parent is the given folder and writes
            // that number into the folder's FOLDERITEMCOUNT. CreateTreatment, CopyTreatment and
            // DeleteTreatment call it after they change a folder's contents.
            string strReturn = null;
            System.Text.StringBuilder objSearchXMLStr = null;
            string strSegmentListFromFolder = null;
            string strFolderInputXml = null;
            System.Xml.XmlDocument objSegmentListFromFolderXmlDoc = null;
            try
            {
                objSearchXMLStr = new System.Text.StringBuilder();
                objSearchXMLStr.AppendFormat(@"<SEARCH>
                                        <SESSIONINFO Language='{0}' TenantName='{1}' UserID='{2}' SessionID='{3}'/>
						                <TARGETOBJECT>TREATMENT</TARGETOBJECT>
						                <TARGETOBJECTTYPE>ENTITY</TARGETOBJECTTYPE>
                                        <THRESHOLD_COUNT>0</THRESHOLD_COUNT>
						                <TARGETENTITY>
							                <FILTERLIST>
								                <FILTER>
									                <EXPRESSION>FOLDERID</EXPRESSION>
									                <OPERATOR>EQUALTO</OPERATOR>
									                <EXPRESSIONVALUE>{4}</EXPRESSIONVALUE>
									                <ISCASESENSITIVE>False</ISCASESENSITIVE>
                                                    <RELATIONSHIPNAME IsParent='TOPDOWN'>FOLDER_TREATMENT</RELATIONSHIPNAME>
								                </FILTER>
							                </FILTERLIST>
						                </TARGETENTITY>
					                </SEARCH>", CurrentLanguage, TenantName, UserID, SessionID, TreatmentParentFolderID);
                //Call the method to Fetch the data from the DB.
                strReturn = this.HelperObj.GetHierarchialData(objSearchXMLStr.ToString(), out strSegmentListFromFolder);

                // When the search call returns a string, that string is parsed and its
                // ERRORINFORMATION/SEARCHRESULT_COUNT becomes the count, so a count of 3 writes
                // FOLDERITEMCOUNT 3; when it returns null, the count is written as 0.
                if (strReturn != null)
                {
                    objSegmentListFromFolderXmlDoc = new System.Xml.XmlDocument();
                    objSegmentListFromFolderXmlDoc.LoadXml(strReturn);
                    strFolderInputXml = @"<FOLDER>
                                    <FOLDERID>" + TreatmentParentFolderID + @"</FOLDERID>
                                    <FOLDERITEMCOUNT>" + objSegmentListFromFolderXmlDoc.DocumentElement.SelectSingleNode("ERRORINFORMATION/SEARCHRESULT_COUNT").InnerText + @"</FOLDERITEMCOUNT>
                                  </FOLDER>";
                    strReturn = this.FolderObject.UpdateFolder(ref strFolderInputXml);

                }
                else
                {
                    strFolderInputXml = @"<FOLDER>
                                    <FOLDERID>" + TreatmentParentFolderID + @"</FOLDERID>
                                    <FOLDERITEMCOUNT>0</FOLDERITEMCOUNT>
                                  </FOLDER>";
                    strReturn = this.FolderObject.UpdateFolder(ref strFolderInputXml);
                }
            }
            catch (System.Exception e)
            {
                // Unlike most methods here the error is assigned rather than returned from the
                // catch, so a single return covers every path.
                strReturn = Welbeza.Solutions.Facade.CampaignManagerFacade.Common.Helper.PrepareExceptionErrorXML(e, "UpdateTreatmentFolderTreatmentCount");
            }
            return strReturn;
        } 
        #endregion

        #region GetTreatmentFolderItemCount
        /// <summary>
        /// This will get the item count of the Treatment folder.
        /// </summary>
        /// <param name="FolderID"></param>
        /// <param name="GetGrossCount"></param>
        /// <returns></returns>
        public int GetTreatmentFolderItemCount(string FolderID, bool GetGrossCount)
        {
            int iCount = 0;
            // Has no try/catch, so exceptions from the data layer reach the caller; GetGrossCount
            // is passed through as given.
            iCount = this.FolderObject.GetFolderItemCount(FolderID, GetGrossCount);
            return iCount;
        }
        #endregion

        #region GetTreatmentParentFolderByID
        public string GetTreatmentParentFolderByID(string TreatmentID, out XmlDocument SearchOutputXmlDoc)
        {
            string strReturn = null;
            string strXml = null;
            SearchOutputXmlDoc = null;
            try
            {
                // Returns the parent folder details of a treatment; the document is built only on
                // success, so on error SearchOutputXmlDoc stays null.
                strReturn = this.TreatmentObject.GetTreatmentFolderByID(TreatmentID, out strXml);
                if (strReturn == null)
                {
                    SearchOutputXmlDoc = new XmlDocument();
                    SearchOutputXmlDoc.LoadXml(strXml);
                }
                return strReturn;
            }
            catch (Exception e)
            {
                return Helper.PrepareExceptionErrorXML(e, "GetTreatmentParentFolderByID"); ;
            }
        } 
        #endregion

        #region GetTreatmentFolderByID
        public string GetTreatmentFolderByID(string FolderID, bool GetFolderConfiguration, out XmlDocument SearchOutputXmlDoc)
        {
            string strReturn = null;
            string strXml = null;
            SearchOutputXmlDoc = null;
            try
            {
                // The third argument is fixed to false; GetFolderConfiguration is passed through
                // as given.
                strReturn = this.FolderObject.GetFolderByID(FolderID, GetFolderConfiguration,false,out strXml);
                if (strReturn == null)
                {
                    SearchOutputXmlDoc = new XmlDocument();
                    SearchOutputXmlDoc.LoadXml(strXml);
                }
                return strReturn;
            }
            catch (Exception e)
            {
                return Helper.PrepareExceptionErrorXML(e, "GetTreatmentFolderByID"); ;
            }
        }
        #endregion

        #region TestTreatment
        /// <summary>
        /// This will send a test of the treatment to a recipient list or a segment through the cognitive service.
        /// </summary>
        /// <param name="TreatmentID">Treatment ID</param>
        /// <param name="TestSourceType">Recipient list or segment</param>
        /// <param name="ExtractTemplateID">Extract template</param>
        /// <param name="SegmentID">Segment ID</param>
        /// <param name="RecipientsXml">Recipients Xml</param>
        /// <param name="MaxCount">Maximum number of recipients</param>
        /// <param name="OutputXml">Test output</param>
        /// <returns>error if occured, otherwise null</returns>
        public string TestTreatment(string TreatmentID, TestTreatmentSourceType TestSourceType, string ExtractTemplateID, string SegmentID, string RecipientsXml, long MaxCount, out string OutputXml)
        {
            // Sends a test of a treatment through the Cognito service. It maps the treatment, the
            // optional extract template and the optional segment to their Cognito ids, and has no
            // try/catch, so exceptions reach the caller.
            string strReturn = null;
            string strCognitoTreatmentID = null;
            string strCognitoSegmentID = null;
            string strCognitoTemplateID = null;
            OutputXml = null;
            strReturn = this.GetCognitoTreatmentID(TreatmentID, out strCognitoTreatmentID);
            if (strReturn == null)
            {
                if (!string.IsNullOrEmpty(ExtractTemplateID))
                {
                    ExtractTemplateFacade objExtractTemplateFacade = new ExtractTemplateFacade(SessionID, UserID, TenantName, CurrentLanguage, SolutionName, ThemeName); //Get CognitoTemplateID
                    strReturn = objExtractTemplateFacade.GetCognitoExtractTemplateID(ExtractTemplateID, out strCognitoTemplateID);
                }
                // The segment is mapped through a new SegmentationFacade only when SegmentID is
                // given; otherwise a null Cognito segment id is passed on.
                if (strReturn == null && !string.IsNullOrEmpty(SegmentID))
                {
                    SegmentationFacade objSegmentationFacade = new SegmentationFacade(SessionID, UserID, TenantName, CurrentLanguage, SolutionName, ThemeName); //Get CognitoSegmentID
                    strReturn = objSegmentationFacade.GetCognitoSegmentID(SegmentID, out strCognitoSegmentID);
                }
                // A treatment with no Cognito id skips the test, and the method returns null with
                // OutputXml still null.
                if (strReturn == null && !string.IsNullOrEmpty(strCognitoTreatmentID))
                {
                    return this.TestCognitoTreatment(strCognitoTreatmentID, TestSourceType, strCognitoTemplateID, strCognitoSegmentID, RecipientsXml, MaxCount, out OutputXml);
                }
            }
            return strReturn;
        }
        #endregion

        #region GetTreatmentFolderTreeHierarchy
        public string GetTreatmentFolderTreeHierarchy(string TreePostBackType, string TreeSelectionMode, bool GetTreatmentCount, bool CreateIfNotFound, out XmlDocument TreeXmlDoc)
        {
            // Same as the six-argument overload with ShowIcons set to false.
            return GetTreatmentFolderTreeHierarchy(TreePostBackType, TreeSelectionMode, GetTreatmentCount, CreateIfNotFound, false, out TreeXmlDoc);
        }
        /// <summary>
        /// Loads the full treatment folder hierarchy, creates the root folder first when none
        /// exists and CreateIfNotFound is set, and renders the result through TreatmentTree.xslt.
        /// An empty result string returns null with TreeXmlDoc left null.
        /// </summary>
        public string GetTreatmentFolderTreeHierarchy(string TreePostBackType, string FolderSelectionMode, bool GetTreatmentCount, bool CreateIfNotFound, bool ShowIcons, out XmlDocument TreeXmlDoc)
        {
            string strReturn = null;
            string strResultXml = null;
            XmlDocument objResultXmlDoc = null;
            string strXsltPath = null;
            System.Xml.Xsl.XsltArgumentList xsltArgList = null;
            TreeXmlDoc = null;
            try
            {
                strReturn = this.FolderObject.GetFolderHierarchyTypeList(TreatmentFolderTreeType, false, out strResultXml);
                if (strReturn == null&&!string.IsNullOrEmpty(strResultXml))
                {
                    objResultXmlDoc = new XmlDocument();
                    objResultXmlDoc.LoadXml(strResultXml);
                    // A root element with no children means no treatment folder exists yet, which
                    // is the case the root creation handles.
                    if (objResultXmlDoc.DocumentElement.ChildNodes.Count == 0)
                    {
                        if (CreateIfNotFound)
                        {
                            // Creates the root folder and then reloads the list, so the tree
                            // includes the new root.
                            strReturn=this.CreateTreatmentFoldeRoot();
                            if (strReturn == null)
                            {
                                strReturn = this.FolderObject.GetFolderHierarchyTypeList(TreatmentFolderTreeType, false, out strResultXml);
                                if (strReturn == null && !string.IsNullOrEmpty(strResultXml))
                                {
                                    objResultXmlDoc = new XmlDocument();
                                    objResultXmlDoc.LoadXml(strResultXml);
                                }
                            }
                        }
                    }
                    if (objResultXmlDoc != null)
                    {
                        // The stylesheet path comes from the tenant and solution; tree selection
                        // is fixed to "None", on-demand loading and drag-and-drop are off, and the
                        // level starts at 0.
                        strXsltPath = ALSolutionCommon.GetXSLTPath(TenantName, SolutionName) + "TreatmentTree.xslt";
                        xsltArgList = new System.Xml.Xsl.XsltArgumentList();
                        xsltArgList.AddParam("TenantName", "", TenantName);
                        xsltArgList.AddParam("PostbackType", "", TreePostBackType);
                        xsltArgList.AddParam("SelectionMode", "", "None");
                        xsltArgList.AddParam("FolderSelectionMode", "", FolderSelectionMode);
                        xsltArgList.AddParam("GetOnDemand", "", "false");
                        xsltArgList.AddParam("UseIcons", "", ShowIcons.ToString());
                        xsltArgList.AddParam("ThemeName", "", ThemeName);
                        xsltArgList.AddParam("EnableDragDrop", "", "false");
                        xsltArgList.AddParam("Level", "", "0");
                        xsltArgList.AddParam("DisplayTreatmentCount", "", GetTreatmentCount.ToString());
                        strReturn = Welbeza.Solutions.Facade.CampaignManagerFacade.Common.Helper.XsltTransformation(ref objResultXmlDoc, strXsltPath, xsltArgList, out TreeXmlDoc);
                        // After a successful transform, the first child of the output root has
                        // GetDataOnDemand, Selectionmode and PostbackType set to false, None and
                        // Select, replacing whatever the stylesheet wrote there.
                        if (strReturn == null && TreeXmlDoc != null)
                        {
                            ((System.Xml.XmlElement)TreeXmlDoc.DocumentElement.FirstChild).SetAttribute("GetDataOnDemand", "false");
                            ((System.Xml.XmlElement)TreeXmlDoc.DocumentElement.FirstChild).SetAttribute("Selectionmode", "None");
                            ((System.Xml.XmlElement)TreeXmlDoc.DocumentElement.FirstChild).SetAttribute("PostbackType", "Select");
                        }
                    }
                }
                return strReturn;
            }
            catch (Exception e)
            {
                return Helper.PrepareExceptionErrorXML(e, "GetTreatmentFolderTreeHierarchy");
            }
        }
        /// <summary>
        /// Creates the local root folder with no parent, the fixed root name, the tree type and the
        /// fixed Cognito reference id; the new folder id is not passed on.
        /// </summary>
        private string CreateTreatmentFoldeRoot()
        {
            string strReturn = null;
            string strTreatmentFolderInputXml = null;
            string strTreatmentTreeRootFolderID = null;
            try 
            {
                strTreatmentFolderInputXml=@"<FOLDER>
                                    <FOLDERNAME>" + TreatmentFolderRootFolderName + @"</FOLDERNAME>
                                    <FOLDERHIERARCHYTYPE>" + TreatmentFolderTreeType +@"</FOLDERHIERARCHYTYPE>
                                    <FOLDERREFERENCEENTITYID>" + CognitoTreatmentTreeRootFolderID + @"</FOLDERREFERENCEENTITYID>
                              </FOLDER>";
                strReturn = this.FolderObject.CreateFolder(null, ref strTreatmentFolderInputXml, out strTreatmentTreeRootFolderID);
            }
            catch (Exception e)
            {
                return Helper.PrepareExceptionErrorXML(e, "CreateTreatmentFoldeRoot");
            }
            return strReturn;
        }
        #endregion

        #region GetTreatmentFolderRootTree

        public string GetTreatmentFolderRootTree(string TreePostBackType, string FolderSelectionMode, string TreeSelectionMode, bool GetTreatmentCount, bool CreateIfNotFound, out XmlDocument TreeXmlDoc)
        {
            // Same as the full overload with IncludeTreatments, ShowIcons, EnableDragDrop and
            // GetOnDemand all false.
            return GetTreatmentFolderRootTree(TreePostBackType, FolderSelectionMode, TreeSelectionMode, false, false, false, false, GetTreatmentCount, CreateIfNotFound, out TreeXmlDoc);
        }
        /// <summary>
        /// This method will be used to Get Treatment Root folder
        /// </summary>
        /// <param name="TreePostBackType"></param>
        /// <param name="FolderSelectionMode"></param>
        /// <param name="TreeSelectionMode"></param>
        /// <param name="IncludeTreatments"></param>
        /// <param name="ShowIcons"></param>
        /// <param name="EnableDragDrop"></param>
        /// <param name="GetOnDemand"></param>
        /// <param name="GetTreatmentCount"></param>
        /// <param name="CreateIfNotFound"></param>
        /// <param name="TreeXmlDoc"></param>
        /// <returns></returns>
        public string GetTreatmentFolderRootTree(string TreePostBackType, string FolderSelectionMode, string TreeSelectionMode, bool IncludeTreatments, bool ShowIcons, bool EnableDragDrop, bool GetOnDemand, bool GetTreatmentCount, bool CreateIfNotFound, out XmlDocument TreeXmlDoc)
        {
            string strReturn = null;
            string strResultXml = null;
            XmlDocument objResultXmlDoc = null;
            string strXsltPath = null;
            System.Xml.Xsl.XsltArgumentList xsltArgList = null;
            TreeXmlDoc = null;
            try
            {
                // Starts from the first level of the treatment folder hierarchy instead of the
                // full tree.
                strReturn = this.FolderObject.GetFirstLevelFolderHierarchyTypeList(TreatmentFolderTreeType, false, out strResultXml);
                if (strReturn == null)
                {
                    objResultXmlDoc = new XmlDocument();
                    objResultXmlDoc.LoadXml(strResultXml);

                    // An empty list triggers root creation when CreateIfNotFound is set, followed
                    // by a reload of the hierarchy.
                    if (objResultXmlDoc.DocumentElement.ChildNodes.Count == 0)
                    {
                        if (CreateIfNotFound)
                        {
                            strReturn = this.CreateTreatmentFoldeRoot();
                            if (strReturn == null)
                            {
                                strReturn = this.FolderObject.GetFolderHierarchyTypeList(TreatmentFolderTreeType, false, out strResultXml);
                                if (strReturn == null && !string.IsNullOrEmpty(strResultXml))
                                {
                                    objResultXmlDoc = new XmlDocument();
                                    objResultXmlDoc.LoadXml(strResultXml);
                                }
                            }
                        }
                    }

                    // Unlike GetTreatmentFolderTreeHierarchy, selection mode, on-demand loading,
                    // icons and drag-and-drop all come from the caller.
                    strXsltPath = ALSolutionCommon.GetXSLTPath(TenantName, SolutionName) + "TreatmentTree.xslt";
                    xsltArgList = new System.Xml.Xsl.XsltArgumentList();
                    xsltArgList.AddParam("TenantName", "", TenantName);
                    xsltArgList.AddParam("PostbackType", "", TreePostBackType);
                    xsltArgList.AddParam("SelectionMode", "", TreeSelectionMode);
                    xsltArgList.AddParam("FolderSelectionMode", "", FolderSelectionMode);
                    xsltArgList.AddParam("GetOnDemand", "", GetOnDemand.ToString());
                    xsltArgList.AddParam("UseIcons", "", ShowIcons.ToString());
                    xsltArgList.AddParam("ThemeName", "", ThemeName);
                    xsltArgList.AddParam("EnableDragDrop", "", EnableDragDrop.ToString());
                    xsltArgList.AddParam("Level", "", "0");
                    xsltArgList.AddParam("DisplayTreatmentCount", "", GetTreatmentCount.ToString());
                    strReturn = Welbeza.Solutions.Facade.CampaignManagerFacade.Common.Helper.XsltTransformation(ref objResultXmlDoc, strXsltPath, xsltArgList, out TreeXmlDoc);
                    // After the transform the first child of the output root is set to
                    // GetDataOnDemand false, Selectionmode Select and PostbackType Select.
                    if (strReturn == null && TreeXmlDoc != null)
                    {
                        ((System.Xml.XmlElement)TreeXmlDoc.DocumentElement.FirstChild).SetAttribute("GetDataOnDemand", "false");
                        ((System.Xml.XmlElement)TreeXmlDoc.DocumentElement.FirstChild).SetAttribute("Selectionmode", "Select");
                        ((System.Xml.XmlElement)TreeXmlDoc.DocumentElement.FirstChild).SetAttribute("PostbackType", "Select");
                    }

                }
                return strReturn;
            }
            catch (Exception e)
            {
                return Helper.PrepareExceptionErrorXML(e, "GetTreatmentFolderRootTree");
            }
        }
        #endregion

        #region GetTreatmentSubFolderTree
        public string GetTreatmentSubFolderTree(string ParentFolderID, string TreePostBackType, string TreeSelectionMode, bool GetOnDemand, bool GetTreatmentCount, out XmlDocument TreeXmlDoc)
        {
            // Routes to the nine-argument overload with IncludeTreatments, ShowIcons and
            // EnableDragDrop set to false, so no ScreenName filtering takes place.
            return GetTreatmentSubFolderTree(ParentFolderID, TreePostBackType, TreeSelectionMode, false, false, false, GetOnDemand, GetTreatmentCount, out TreeXmlDoc);
        }
        /// <summary>
        /// This method will be used to get Treatment sub folder
        /// </summary>
        /// <param name="ParentFolderID"></param>
        /// <param name="TreePostBackType"></param>
        /// <param name="TreeSelectionMode"></param>
        /// <param name="IncludeTreatments"></param>
        /// <param name="ShowIcons"></param>
        /// <param name="EnableDragDrop"></param>
        /// <param name="GetOnDemand"></param>
        /// <param name="GetTreatmentCount"></param>
        /// <param name="ScreenName"></param>
        /// <param name="TreeXmlDoc"></param>
        /// <returns></returns>
        public string GetTreatmentSubFolderTree(string ParentFolderID, string TreePostBackType, string TreeSelectionMode, bool IncludeTreatments, bool ShowIcons, bool EnableDragDrop, bool GetOnDemand, bool GetTreatmentCount, string ScreenName, out XmlDocument TreeXmlDoc)
        {
            string strReturn = null;
            string strResultXml = null;
            XmlDocument objResultXmlDoc = null;
            string strTreatmentsResultXml = null;
            XmlDocument objTreatmentsResultXmlDoc = null;
            string strXsltPath = null;
            System.Xml.Xsl.XsltArgumentList xsltArgList = null;
            TreeXmlDoc = null;
            XmlElement lxdlevel = null;
            XmlElement lxdFolder = null;
            int tmpLevel = -1;
            string strSearchXML = null;
            System.Xml.XmlNodeList NewTreatmentXMLNodeList;
            System.Xml.XmlNode TreatmentNode;
            try
            {
                // GetOnDemand chooses between GetFolderList and GetAllSubFolderList, and the same
                // flag also reaches the stylesheet.
                if (GetOnDemand)
                {
                    strReturn = this.FolderObject.GetFolderList(ParentFolderID, false, out strResultXml);
                }
                else
                {
                    strReturn = this.FolderObject.GetAllSubFolderList(ParentFolderID, false, out strResultXml);
                }
                if (strReturn == null)
                {
                    objResultXmlDoc = new XmlDocument();
                    objResultXmlDoc.LoadXml(strResultXml);

                    // For the full list, if the parent folder itself is in the result, its
                    // FOLDERLEVEL plus one becomes the Level parameter and the element is removed
                    // from the XML; level 2 gives "3". On demand, Level stays -1.
                    if (!GetOnDemand)
                    {
                        lxdFolder = (System.Xml.XmlElement)objResultXmlDoc.SelectSingleNode("FOLDERCOLLECTION/FOLDER[FOLDERID='" + ParentFolderID + "']");
                        if (lxdFolder != null)
                        {
                            lxdlevel = (System.Xml.XmlElement)lxdFolder.SelectSingleNode("FOLDERLEVEL");
                            if (lxdlevel != null)
                            {
                                tmpLevel = int.Parse(lxdlevel.InnerText) + 1;
                            }
                            lxdlevel.ParentNode.RemoveChild(lxdlevel);
                        }
                    }

                    if (IncludeTreatments)
                    {
                        // The screen name is compared case-insensitively; this screen uses a
                        // search XML built by HelperObj for the folder.
                        if (!string.IsNullOrEmpty(ScreenName) && ScreenName.ToUpper() == "ARTWORKPRODUCER")
                        {
                            strSearchXML = HelperObj.GetSearchXMLForArtworkProducer(ParentFolderID);
                            strReturn = this.TreatmentObject.GetTreatmentList(ParentFolderID, strSearchXML, out strTreatmentsResultXml);
                        }
                        else
                        {
                            strReturn = this.TreatmentObject.GetTreatmentList(ParentFolderID, out strTreatmentsResultXml);
                        }
                        if (strReturn == null)
                        {
                            objTreatmentsResultXmlDoc = new XmlDocument();
                            objTreatmentsResultXmlDoc.LoadXml(strTreatmentsResultXml);
                            
                            if (!string.IsNullOrEmpty(ScreenName) && ScreenName.ToUpper() == "ARTWORKPRODUCER")
                            {
                                // The translate call upper-cases CAMPAIGNSTATUS, and any treatment
                                // with at least one campaign whose status is not DRAFT is removed.
                                // A treatment with only a "draft" campaign, or with no campaign at
                                // all, stays; one with an "Active" campaign is dropped.
                                NewTreatmentXMLNodeList = objTreatmentsResultXmlDoc.SelectNodes("TREATMENTCOLLECTION/TREATMENT[CAMPAIGN_TREATMENT/CAMPAIGN[translate(CAMPAIGNSTATUS,'abcdefghijklmnopqrstuvwxyz','ABCDEFGHIJKLMNOPQRSTUVWXYZ')!='DRAFT']]");//Get the child nodes exclusing the draft campaign
                                TreatmentNode = objTreatmentsResultXmlDoc.SelectSingleNode("TREATMENTCOLLECTION");
                                foreach (System.Xml.XmlNode TmpTreatmentNode in NewTreatmentXMLNodeList)
                                {
                                    TreatmentNode.RemoveChild(TmpTreatmentNode);
                                }
                            }
                            if (objResultXmlDoc != null && objTreatmentsResultXmlDoc != null)
                            {
                                // The treatment elements are appended inside the folder collection
                                // element through InnerXml, so the stylesheet sees folders and
                                // treatments as siblings; FirstChild must be that collection
                                // element.
                                objResultXmlDoc.FirstChild.InnerXml = objResultXmlDoc.FirstChild.InnerXml + objTreatmentsResultXmlDoc.FirstChild.InnerXml;
                            }
                            else if (objTreatmentsResultXmlDoc != null)
                            {
                                objResultXmlDoc = objTreatmentsResultXmlDoc;
                            }
                        }
                    }

                    strXsltPath = ALSolutionCommon.GetXSLTPath(TenantName, SolutionName) + "TreatmentTree.xslt";
                    xsltArgList = new System.Xml.Xsl.XsltArgumentList();
                    xsltArgList.AddParam("TenantName", "", TenantName);
                    xsltArgList.AddParam("PostbackType", "", TreePostBackType);
                    xsltArgList.AddParam("SelectionMode", "", TreeSelectionMode);
                    xsltArgList.AddParam("GetOnDemand", "", GetOnDemand.ToString());
                    xsltArgList.AddParam("UseIcons", "", ShowIcons.ToString());
                    xsltArgList.AddParam("ThemeName", "", ThemeName);
                    xsltArgList.AddParam("EnableDragDrop", "", EnableDragDrop.ToString());
                    // The level computed above is passed as text, for example "3", or "-1" when it
                    // was not computed.
                    xsltArgList.AddParam("Level", "", tmpLevel.ToString());
                    xsltArgList.AddParam("DisplayTreatmentCount", "", GetTreatmentCount.ToString());
                    strReturn = Welbeza.Solutions.Facade.CampaignManagerFacade.Common.Helper.XsltTransformation(ref objResultXmlDoc, strXsltPath, xsltArgList, out TreeXmlDoc);
                }
                return strReturn;
            }
            catch (Exception e)
            {
                return Helper.PrepareExceptionErrorXML(e, "GetTreatmentSubFolderTree");
            }
        }

        /// <summary>
        /// Same steps as the ScreenName overload without the artwork producer search and campaign
        /// filter: folders are listed, the level is taken from the parent when the full list is
        /// loaded, and treatments are appended when requested.
        /// </summary>
        public string GetTreatmentSubFolderTree(string ParentFolderID, string TreePostBackType, string TreeSelectionMode, bool IncludeTreatments, bool ShowIcons, bool EnableDragDrop, bool GetOnDemand, bool GetTreatmentCount, out XmlDocument TreeXmlDoc)
        {
            string strReturn = null;
            string strResultXml = null;
            XmlDocument objResultXmlDoc = null;
            string strTreatmentsResultXml = null;
            XmlDocument objTreatmentsResultXmlDoc = null;
            string strXsltPath = null;
            System.Xml.Xsl.XsltArgumentList xsltArgList = null;
            TreeXmlDoc = null;
            XmlElement lxdlevel = null;
            XmlElement lxdFolder = null;
            int tmpLevel = -1;
            try
            {
                if (GetOnDemand)
                {
                    strReturn = this.FolderObject.GetFolderList(ParentFolderID, false, out strResultXml);
                }
                else
                {
                    strReturn = this.FolderObject.GetAllSubFolderList(ParentFolderID, false, out strResultXml);
                }
                if (strReturn == null)
                {
                    objResultXmlDoc = new XmlDocument();
                    objResultXmlDoc.LoadXml(strResultXml);

                    if (!GetOnDemand)
                    {
                        // When the full list contains the parent folder, its FOLDERLEVEL plus one
                        // sets the starting level and the element is removed before the transform.
                        lxdFolder = (System.Xml.XmlElement)objResultXmlDoc.SelectSingleNode("FOLDERCOLLECTION/FOLDER[FOLDERID='" + ParentFolderID + "']");
                        if (lxdFolder != null)
                        {
                            lxdlevel = (System.Xml.XmlElement)lxdFolder.SelectSingleNode("FOLDERLEVEL");
                            if (lxdlevel != null)
                            {
                                tmpLevel = int.Parse(lxdlevel.InnerText) + 1;
                            }
                            lxdlevel.ParentNode.RemoveChild(lxdlevel);
                        }
                    }

                    if (IncludeTreatments)
                    {
                        strReturn = this.TreatmentObject.GetTreatmentList(ParentFolderID, out strTreatmentsResultXml);
                        if (strReturn == null)
                        {
                            objTreatmentsResultXmlDoc = new XmlDocument();
                            objTreatmentsResultXmlDoc.LoadXml(strTreatmentsResultXml);
                            if (objResultXmlDoc != null && objTreatmentsResultXmlDoc != null)
                            {
                                // The treatments of ParentFolderID are merged into the folder
                                // collection element so one transform renders both.
                                objResultXmlDoc.FirstChild.InnerXml = objResultXmlDoc.FirstChild.InnerXml + objTreatmentsResultXmlDoc.FirstChild.InnerXml;
                            }
                            else if (objTreatmentsResultXmlDoc != null)
                            {
                                objResultXmlDoc = objTreatmentsResultXmlDoc;
                            }
                        }
                    }

                    strXsltPath = ALSolutionCommon.GetXSLTPath(TenantName, SolutionName) + "TreatmentTree.xslt";
                    xsltArgList = new System.Xml.Xsl.XsltArgumentList();
                    xsltArgList.AddParam("TenantName", "", TenantName);
                    xsltArgList.AddParam("PostbackType", "", TreePostBackType);
                    xsltArgList.AddParam("SelectionMode", "", TreeSelectionMode);
                    xsltArgList.AddParam("GetOnDemand", "", GetOnDemand.ToString());
                    xsltArgList.AddParam("UseIcons", "", ShowIcons.ToString());
                    xsltArgList.AddParam("ThemeName", "", ThemeName);
                    xsltArgList.AddParam("EnableDragDrop", "", EnableDragDrop.ToString());
                    xsltArgList.AddParam("Level", "", tmpLevel.ToString());
                    xsltArgList.AddParam("DisplayTreatmentCount", "", GetTreatmentCount.ToString());
                    // The transform result reaches the caller unchanged, with no attribute
                    // stamping on its first child.
                    strReturn = Welbeza.Solutions.Facade.CampaignManagerFacade.Common.Helper.XsltTransformation(ref objResultXmlDoc, strXsltPath, xsltArgList, out TreeXmlDoc);
                }
                return strReturn;
            }
            catch (Exception e)
            {
                return Helper.PrepareExceptionErrorXML(e, "GetTreatmentSubFolderTree");
            }
        }
        #endregion
        #endregion
        #endregion
    }
}
