using System;
using System.Text;
using System.Xml;
using System.Xml.Xsl;

using Welbeza.Solutions.Facade.CommonFacade;
using Welbeza.Solutions.Facade.CampaignManagerFacade.Common;
using Welbeza.Solutions.Facade.CampaignManagerFacade.CognitoDataAccess;
using Welbeza.Solutions.Facade.CampaignManagerFacade.DataAccess;
using System.Xml.XPath;

using Common;



namespace Welbeza.Solutions.Facade.CampaignManagerFacade.CampaignManager
{
    /// <summary>
    /// Keeps extract templates and their folders in step between the local store and the campaign
    /// engine, and builds the folder trees. Public methods return null on success and error XML on
    /// failure; exceptions are caught and turned into error XML.
    /// </summary>
    public class ExtractTemplateFacade : BaseFacade
    {
        #region Extract Template Member Variables

        private const string CognitoExtractTemplateFolderPreFix = "F9";
        /// <summary>
        /// Folder type code passed with every engine folder create, update and delete in this
        /// class.
        /// </summary>
        private const string CognitoExtractTemplateFolderType = "9";
        private const string CognitoExtractTemplateTreeRootFolderID = "C1EXTACTTEMPLATE";
        private const string CognitoExtractTemplateTreeRootFolderName = "Extract Templates";

        /// <summary>
        /// The numeric values must match the engine's DESTINATION codes, which
        /// GetCognitoExtractTemplateDetails converts back with Enum.GetName.
        /// </summary>
        public enum DeliveryMode
        {
            File = 0,
            DataBase = 1,
            Email = 2
        }

        /// <summary>
        /// The numeric values must match the engine's FILEFORMAT codes, which are read back the
        /// same way as DESTINATION.
        /// </summary>
        public enum FileFormat
        {
            Delimited = 0,
            Xml = 1
        }

        public enum GenerateOutputMode
        {
            File = 0,
            Email = 1
        }

        #endregion End of region "Extract Template Member Variables"

        #region Folder Variables

        /// <summary>
        /// Hierarchy type that marks folders as belonging to the extract template tree. Every tree
        /// query and the root folder create use it.
        /// </summary>
        public const string ExtractTemplateFolderTreeType = "EXTRACTTEMPLATETREE";
        public const string ExtractTemplateFolderRootFolderName = "Extract Templates";

        #endregion End of region "Folder Variables"

        #region Declaration

        Welbeza.Solutions.Facade.CampaignManagerFacade.CognitoDataAccess.ExtractTemplate CognitoExtractTemplateObject;
        Welbeza.Solutions.Facade.CampaignManagerFacade.CognitoDataAccess.Folder CognitoFolderObject;
        Manager CognitoManagerObject;

        Helper HelperObj = null;
        Welbeza.Solutions.Facade.CampaignManagerFacade.DataAccess.ExtractTemplate ExtractTemplateObject = null;
        Welbeza.Solutions.Facade.CampaignManagerFacade.DataAccess.Folder FolderObject = null;
        ExtractTemplateSettings m_ExtractTemplateSettings = null;

        #endregion End of "Declaration" Section

        #region Properties

        /// <summary>
        /// This Property get or set the ExtractTemplateSettings details
        /// </summary>
        public ExtractTemplateSettings ExtractTemplateSettings
        {
            get 
            {
                if (m_ExtractTemplateSettings == null)
                {
                    // Created on first read from the tenant and solution names, then reused for
                    // the life of this facade.
                    m_ExtractTemplateSettings = new ExtractTemplateSettings(base.TenantName, base.SolutionName);
                }
                return m_ExtractTemplateSettings;
            }
        }

        #endregion Properties

        #region Constructor

        public ExtractTemplateFacade(string SessionID, string UserID, string TenantName, string CurrentLanguage, string SolutionName, string ThemeName)
            : base(SessionID, UserID, TenantName, CurrentLanguage, SolutionName, ThemeName)
        {
            // The engine objects are created only when the campaign manager is supported.
            // Otherwise they stay null, and any path that calls the engine fails inside its try
            // block.
            if (Helper.IsCampaignManagerSupported())
            {
                CognitoExtractTemplateObject = new Welbeza.Solutions.Facade.CampaignManagerFacade.CognitoDataAccess.ExtractTemplate(SessionID, UserID, TenantName, CurrentLanguage);
                CognitoFolderObject = new Welbeza.Solutions.Facade.CampaignManagerFacade.CognitoDataAccess.Folder(SessionID, UserID, TenantName, CurrentLanguage);
                CognitoManagerObject = new Manager(SessionID, UserID, TenantName, CurrentLanguage);
            }

            HelperObj = new Helper(SessionID, UserID, TenantName, CurrentLanguage);
            ExtractTemplateObject = new Welbeza.Solutions.Facade.CampaignManagerFacade.DataAccess.ExtractTemplate(SessionID, UserID, TenantName, CurrentLanguage);
            FolderObject = new Welbeza.Solutions.Facade.CampaignManagerFacade.DataAccess.Folder(SessionID, UserID, TenantName, CurrentLanguage);
        }

        #endregion End of Constructor

        #region Extract Template methods

        /// <summary>
        /// Creates the engine folder under ParentFolderID and returns the new engine folder ID
        /// through CognitoFolderID. Exceptions become error XML.
        /// </summary>
        private string CreateCognitoExtractTemplateFolder(string CognitoExtractTemplateFolderName, string ParentFolderID, out string CognitoFolderID)
        {
            string strSQL = null;
            CognitoFolderID = null;

            try
            {
                strSQL = CognitoFolderObject.CreateFolder(CognitoExtractTemplateFolderName, ParentFolderID, CognitoExtractTemplateFolderType, out CognitoFolderID);

                return strSQL;
            }
            catch (Exception ex)
            {
                return Helper.PrepareExceptionErrorXML(ex, "CreateCognitoExtractTemplateFolder");
            }
        }

        private string UpdateCognitoExtractTemplateFolder(string NewCognitoExtractTemplateFolderName, string CognitoFolderID)
        {
            string strSQL = null;

            try
            {
                strSQL = CognitoFolderObject.UpdateFolder(CognitoFolderID, NewCognitoExtractTemplateFolderName, CognitoExtractTemplateFolderType);

                return strSQL;
            }
            catch (Exception ex)
            {
                return Helper.PrepareExceptionErrorXML(ex, "UpdateCognitoExtractTemplateFolder");
            }
        }

        /// <summary>
        /// Deletes an engine folder of the extract template folder type. Exceptions become error
        /// XML.
        /// </summary>
        private string DeleteCognitoExtractTemplateFolder(string CognitoFolderID)
        {
            string strSQL = null;

            try
            {
                strSQL = CognitoFolderObject.DeleteFolder(CognitoFolderID, CognitoExtractTemplateFolderType);

                return strSQL;
            }
            catch (Exception ex)
            {
                return Helper.PrepareExceptionErrorXML(ex, "DeleteCognitoExtractTemplateFolder");
            }
        }

        private string CreateCognitoExtractTemplate(string CognitoExtractTemplateName, string CognitoExtractTemplateDescription, string FolderID, DeliveryMode DeliveryMode, FileFormat FileFormat, string Delimiter, string FileClosingCharacter, string FileExtension, string FileSplitBy, int FileSplitCount, string DBConnection, bool AppendData, long FileNameID, long EmailServerID, string EmailColumnName, string OutputFilePath, string ToEmailAddress, ref string ExtractTemplateDetailsXml, out string CognitoExtractTemplateID)
        {
            string strSQL = null;

            CognitoExtractTemplateID = null;

            try
            {
                // The engine expects folder IDs with this prefix. For example, folder "123" is
                // sent as "F9123". The caller passes the unprefixed engine folder ID.
                FolderID = CognitoExtractTemplateFolderPreFix + FolderID;

                strSQL = CognitoExtractTemplateObject.CreateExtractTemplate(CognitoExtractTemplateName, CognitoExtractTemplateDescription, FolderID, DeliveryMode, FileFormat, Delimiter, FileClosingCharacter, FileExtension, FileSplitBy, FileSplitCount, DBConnection, AppendData, FileNameID, EmailServerID, EmailColumnName, OutputFilePath, ToEmailAddress, ref ExtractTemplateDetailsXml, out CognitoExtractTemplateID);

                return strSQL;
            }
            catch (Exception ex)
            {
                return Helper.PrepareExceptionErrorXML(ex, "CreateCognitoExtractTemplate");
            }
        }

        private string UpdateCognitoExtractTemplate(string CognitoExtractTemplateID, string CognitoExtractTemplateName, string CognitoExtractTemplateDescription, string FolderID, DeliveryMode DeliveryMode, FileFormat FileFormat, string Delimiter, string FileClosingCharacter, string FileExtension, string FileSplitBy, int FileSplitCount, string DBConnection, bool AppendData, long FileNameID, long EmailServerID, string EmailColumnName, string OutputFilePath, string ToEmailAddress, ref string ExtractTemplateDetailsXml)
        {
            string strSQL = null;

            try
            {
                // The same prefix rule as in CreateCognitoExtractTemplate: "123" is sent as
                // "F9123".
                FolderID = CognitoExtractTemplateFolderPreFix + FolderID;

                strSQL = CognitoExtractTemplateObject.UpdateExtractTemplate(CognitoExtractTemplateID, CognitoExtractTemplateName, CognitoExtractTemplateDescription, FolderID, DeliveryMode, FileFormat, Delimiter, FileClosingCharacter, FileExtension, FileSplitBy, FileSplitCount, DBConnection, AppendData, FileNameID, EmailServerID, EmailColumnName, OutputFilePath, ToEmailAddress, ref ExtractTemplateDetailsXml);

                return strSQL;
            }
            catch (Exception ex)
            {
                return Helper.PrepareExceptionErrorXML(ex, "UpdateCognitoExtractTemplate");
            }
        }

        /// <summary>
        /// Deletes an engine template. It is also used to undo an engine create when the matching
        /// local write fails.
        /// </summary>
        private string DeleteCognitoExtractTemplate(string CognitoExtractTemplateID)
        {
            string strSQL = null;

            try
            {
                strSQL = CognitoExtractTemplateObject.DeleteExtractTemplate(CognitoExtractTemplateID);

                return strSQL;
            }
            catch (Exception ex)
            {
                return Helper.PrepareExceptionErrorXML(ex, "DeleteCognitoExtractTemplate");
            }
        }

        /// <summary>
        /// Reads the engine's copy of a template as XML. The document is left null on error or when
        /// the engine returns nothing.
        /// </summary>
        private string GetCognitoExtractTemplateByID(string CognitoExtractTemplateID, out XmlDocument ExtractTemplateXmlDoc)
        {
            string strSQL = null;
            string strXml = null;

            ExtractTemplateXmlDoc = null;

            try
            {
                strSQL = CognitoExtractTemplateObject.GetExtractTemplateByID(CognitoExtractTemplateID, out strXml);

                // The document is built only on success with non-empty XML. Otherwise the caller
                // gets null with a null error string.
                if (strSQL == null && !string.IsNullOrEmpty(strXml))
                {
                    ExtractTemplateXmlDoc = new XmlDocument();
                    ExtractTemplateXmlDoc.LoadXml(strXml);
                }

                return strSQL;
            }
            catch (Exception ex)
            {
                return Helper.PrepareExceptionErrorXML(ex, "GetCognitoExtractTemplateByID");
            }
        }

        /// <summary>
        /// This API returns extract template information for a specified extract template ID along with folder information
        /// </summary>
        /// <param name="ExtractTemplateID">ExtractTemplateID specifies the ID of the extract template whose information is to be retrieved</param>
        /// <param name="GetExtractTemplateFolderDetails">GetExtractTemplateFolderDetails - specifies whether the parent folder details has to be return or not</param>
        /// <param name="ExtractTemplateXmlDoc">ExtractTemplateXmlDoc - returns the extract template information for a specified extract template ID, output is described in detail under the output section.
        ///                                      In case of error ExtractTemplateXmlDoc will be returned as null, call ALCommon.CheckErrorInformation to find whether error is generated or not</param>
        /// <returns>Return NULL on success, on failure will return string which contains error information</returns>
        public string GetExtractTemplateByID(string ExtractTemplateID, bool GetExtractTemplateFolderDetails, out XmlDocument ExtractTemplateXmlDoc)
        {
            string strSQL = null;
            string strXml = null;
            string strCognitoExtractTemplateID = null;
            XmlDocument CognitoExtractTemplateXmlDoc = null;
            XmlElement ExtractTemplateEntityElement = null;

            ExtractTemplateXmlDoc = null;

            try
            {
                //// Get Extract Template details from Database
                strSQL = ExtractTemplateObject.GetExtractTemplateByID(ExtractTemplateID, GetExtractTemplateFolderDetails, false, out strXml);

                if (strSQL == null)
                {
                    ExtractTemplateXmlDoc = new XmlDocument();
                    ExtractTemplateXmlDoc.LoadXml(strXml);
                    /// Cognito Extract Template ID
                    if (ExtractTemplateXmlDoc.DocumentElement.SelectSingleNode("EXTRACTTEMPLATE/EXTRACTTEMPLATECOGNITOID") != null)
                    {
                        strCognitoExtractTemplateID = ExtractTemplateXmlDoc.DocumentElement.SelectSingleNode("EXTRACTTEMPLATE/EXTRACTTEMPLATECOGNITOID").InnerText;
                    }

                    if (!string.IsNullOrEmpty(strCognitoExtractTemplateID))
                    {
                        //// Get Extract Template details from Cognito eLink
                        strSQL = GetCognitoExtractTemplateByID(strCognitoExtractTemplateID, out CognitoExtractTemplateXmlDoc);

                        // The local document is returned as it is when the template has no engine
                        // ID or the engine returned no XML.
                        if (strSQL == null && CognitoExtractTemplateXmlDoc != null)
                        {
                            ExtractTemplateEntityElement = (XmlElement)ExtractTemplateXmlDoc.DocumentElement.SelectSingleNode("EXTRACTTEMPLATE/COLUMNINFORMATIONXML");
                            if (ExtractTemplateEntityElement != null)
                            {
                                // The engine's TEMPLATE/STREAMS element replaces whatever
                                // COLUMNINFORMATIONXML held, so the caller always sees the
                                // engine's column configuration. If the engine XML has no
                                // TEMPLATE/STREAMS, SelectSingleNode returns null and the catch
                                // turns the error into error XML.
                                ExtractTemplateEntityElement.InnerXml = CognitoExtractTemplateXmlDoc.DocumentElement.SelectSingleNode("TEMPLATE/STREAMS").OuterXml;
                            }
                            else
                            {
                                XmlNode parentNode = ExtractTemplateXmlDoc.DocumentElement.SelectSingleNode("EXTRACTTEMPLATE");
                                // If COLUMNINFORMATIONXML is absent, it is added by rewriting the
                                // EXTRACTTEMPLATE inner XML as a string, which reparses all
                                // existing children.
                                parentNode.InnerXml = parentNode.InnerXml + "<COLUMNINFORMATIONXML>" + CognitoExtractTemplateXmlDoc.DocumentElement.SelectSingleNode("TEMPLATE/STREAMS").OuterXml + "</COLUMNINFORMATIONXML>";
                            }
                        }
                    }
                }

                return strSQL;
            }
            catch (Exception ex)
            {
                return Helper.PrepareExceptionErrorXML(ex, "GetExtractTemplateByID");
            }
        }

        /// <summary>
        /// This API allows the user to create Extract Template information.
        /// </summary>
        /// <param name="ExtractTemplateName">Specifieds the extract template name to be created</param>
        /// <param name="ExtractTemplateDescription">Specifieds the extract template description to be created</param>
        /// <param name="FolderID">FolderID specifies the ID of the folder in which the extract template has to be created</param>
        /// <param name="CreateInCognitoSystem">CreateInCognitoSystem - Specifies the extract Template has to be created in the cognito system or not</param>
        /// <param name="ExtractTemplateInputXml">ExtractTemplateInputXml - This is the input xml which describes the extract template to which the user wishes to use to create an extract template. Please refer to the Input section.</param>
        /// <param name="ExtractTemplateID">ExtractTemplateID - returns the extract template id created</param>
        /// <returns>Returns NULL on success, on failure will return string which contains error information</returns>
        public string CreateExtractTemplate(string ExtractTemplateName, string ExtractTemplateDescription, string FolderID, bool CreateInCognitoSystem, DeliveryMode DeliveryMode, FileFormat FileFormat, string Delimiter, string FileClosingCharacter, string FileExtension, string FileSplitBy, int FileSplitCount, string DBConnection, bool AppendData, long FileNameID, long EmailServerID, string EmailColumnName, string OutputFilePath, string ToEmailAddress, ref string ExtractTemplateInputXml, out string ExtractTemplateID)
        {
            string strSQL = null;
            string strCognitoFolderID = null;
            string strCognitoExtractTemplateID = null;
            string ExtractTemplateEntityInputXML = null;

            //// Extract Template Entity Configuration Column Information
            XmlDocument ExtractTemplateEntityDoc = null;
            XmlElement ExtractTemplateEntityElement = null;

            ExtractTemplateID = null;

            try
            {
                // Insert into cognito eLink
                if (CreateInCognitoSystem)
                {
                    strSQL = FolderObject.GetCognitoFolderID(FolderID, out strCognitoFolderID);
                    // A folder with no engine mapping cannot hold an engine template, so creation
                    // stops here before anything is written to either store.
                    if (strSQL != null || string.IsNullOrEmpty(strCognitoFolderID))
                    {
                        return Helper.PrepareErrorXML("<ERROR>Cognito Folder is not associated with this folder</ERROR>", "CreateExtractTemplate");
                    }

                    ////Get ExtractTemplateEntity Information.
                    Helper.GetElementValue(ExtractTemplateInputXml, "COLUMNINFORMATIONXML", out ExtractTemplateEntityInputXML);
                    strSQL = CreateCognitoExtractTemplate(ExtractTemplateName, ExtractTemplateDescription, strCognitoFolderID, DeliveryMode, FileFormat, Delimiter, FileClosingCharacter, FileExtension, FileSplitBy, FileSplitCount, DBConnection, AppendData, FileNameID, EmailServerID, EmailColumnName, OutputFilePath, ToEmailAddress, ref ExtractTemplateEntityInputXML, out strCognitoExtractTemplateID);

                    if (strSQL == null)
                    {
                        // The engine ID is stored on the local record by inserting
                        // EXTRACTTEMPLATECOGNITOID before the closing EXTRACTTEMPLATE tag. This
                        // needs the input to end with a literal "</EXTRACTTEMPLATE>" written
                        // exactly that way.
                        ExtractTemplateInputXml = ExtractTemplateInputXml.Replace("</EXTRACTTEMPLATE>", "<EXTRACTTEMPLATECOGNITOID>" + strCognitoExtractTemplateID + "</EXTRACTTEMPLATECOGNITOID></EXTRACTTEMPLATE>");
                    }
                }

                if (strSQL == null)
                {
                    // This relation element ties the new template to FolderID as its parent.
                    // Without it the local record has no folder, and the count refresh below would
                    // not find it.
                    ExtractTemplateInputXml = ExtractTemplateInputXml.Replace("</EXTRACTTEMPLATE>", "<FOLDER_EXTRACTTEMPLATE TYPE='RELATION' DISASSOCIATE='FALSE' PARENTID='TRUE'>" + FolderID + "</FOLDER_EXTRACTTEMPLATE></EXTRACTTEMPLATE>");

                    ExtractTemplateEntityDoc = new XmlDocument();
                    ExtractTemplateEntityDoc.LoadXml(ExtractTemplateInputXml);

                    // Column information is removed before the local save. The local record keeps
                    // only the engine ID, and GetExtractTemplateByID rebuilds COLUMNINFORMATIONXML
                    // from the engine's STREAMS on read.
                    ExtractTemplateEntityElement = (XmlElement)ExtractTemplateEntityDoc.SelectSingleNode("EXTRACTTEMPLATE/COLUMNINFORMATIONXML");
                    if (ExtractTemplateEntityElement != null)
                    {
                        ExtractTemplateEntityDoc.DocumentElement.RemoveChild(ExtractTemplateEntityElement);
                    }

                    ExtractTemplateInputXml = ExtractTemplateEntityDoc.InnerXml;

                    strSQL = ExtractTemplateObject.CreateExtractTemplate(ref ExtractTemplateInputXml, out ExtractTemplateID);

                    // This undoes the engine create when the local create fails, so the two stores
                    // stay in step. Its own result is ignored, and the local error is what gets
                    // returned.
                    if (strSQL != null)
                    {
                        DeleteCognitoExtractTemplate(strCognitoExtractTemplateID);
                    }
                    else
                    {
                        // The folder count is refreshed only after a successful local create, and
                        // its result does not change the return value.
                        UpdateExtractTemplateFolderExtractTemplateCount(FolderID);
                    }
                }

                return strSQL;
            }
            catch (Exception ex)
            {
                return Helper.PrepareExceptionErrorXML(ex, "CreateExtractTemplate");
            }
        }

        /// <summary>
        /// This API allows the user to update extract template information.
        /// </summary>
        /// <param name="ExtractTemplateID">Specifieds the extract template id to be updated</param>
        /// <param name="ExtractTemplateName">Specifieds the extract template name to be updated</param>
        /// <param name="ExtractTemplateDescription">Specifieds the extract template description to be updated</param>
        /// <param name="FolderID">FolderID specifies the ID of the folder for this extract template</param>
        /// <param name="ExtractTemplateInputXml">ExtractTemplateInputXml - This is the input xml which describes the extract template to which the user wishes to use to update an extract template.<br/>
        ///                                      Please refer to the Input section.</param>
        /// <returns>Returns NULL on success, on failure will return string which contains error information</returns>
        public string UpdateExtractTemplate(string ExtractTemplateID, string ExtractTemplateName, string ExtractTemplateDescription, string FolderID, DeliveryMode DeliveryMode, FileFormat FileFormat, string Delimiter, string FileClosingCharacter, string FileExtension, string FileSplitBy, int FileSplitCount, string DBConnection, bool AppendData, long FileNameID, long EmailServerID, string EmailColumnName, string OutputFilePath, string ToEmailAddress, ref string ExtractTemplateInputXml)
        {
            string strSQL = null;
            string strCognitoFolderID = null;
            string strCognitoExtractTemplateID = null;
            string strExtractTemplateFolderID = null;
            Boolean bIsFolderChanged = false;

            //// To Update Extract Template Folder ID information
            string strExtractTemplateFolderInputXml = null;

            //// Extract Template Entity Configuration Information
            string strExtractTemplateEntityInputXML = null;

            //// Extract Template Entity Configuration Column Information
            XmlDocument ExtractTemplateEntityDoc = null;
            XmlElement ExtractTemplateEntityElement = null;

            try
            {
                //// Get Parent Folder ID of Extract Template
                strSQL = ExtractTemplateObject.GetExtractTemplateFolderID(ExtractTemplateID, out strExtractTemplateFolderID);

                // The folder counts as changed only when the current parent was read without
                // error, is not empty, and differs from FolderID. If the lookup fails, the update
                // goes ahead as an in-place update.
                if (strSQL == null && !string.IsNullOrEmpty(strExtractTemplateFolderID) && strExtractTemplateFolderID != FolderID)
                {
                    bIsFolderChanged = true;
                }

                //// Get Cognito Folder ID
                strSQL = FolderObject.GetCognitoFolderID(FolderID, out strCognitoFolderID);

                //// Get Cognito Extract Template ID
                if (strSQL == null && !string.IsNullOrEmpty(strCognitoFolderID))
                {
                    strSQL = ExtractTemplateObject.GetCognitoExtractTemplateID(ExtractTemplateID, out strCognitoExtractTemplateID);
                }


                //// Get the ExtractTemplate EntityConfiguration Information.
                Helper.GetElementValue(ExtractTemplateInputXml, "COLUMNINFORMATIONXML", out strExtractTemplateEntityInputXML);
                //// Update cognito eLink extract template folder id, if there is an associated Cognito Extract Template ID and Cognito Folder ID
                if (strSQL == null && !string.IsNullOrEmpty(strCognitoExtractTemplateID))
                {
                    strSQL = UpdateCognitoExtractTemplate(strCognitoExtractTemplateID, ExtractTemplateName, ExtractTemplateDescription, strCognitoFolderID, DeliveryMode, FileFormat, Delimiter, FileClosingCharacter, FileExtension, FileSplitBy, FileSplitCount, DBConnection, AppendData, FileNameID, EmailServerID, EmailColumnName, OutputFilePath, ToEmailAddress, ref strExtractTemplateEntityInputXML);
                }

                if (strSQL == null)
                {
                    ExtractTemplateEntityDoc = new XmlDocument();
                    ExtractTemplateEntityDoc.LoadXml(ExtractTemplateInputXml);

                    // Column information goes only to the engine, as in CreateExtractTemplate, so
                    // it is removed before the local update.
                    ExtractTemplateEntityElement = (XmlElement)ExtractTemplateEntityDoc.SelectSingleNode("EXTRACTTEMPLATE/COLUMNINFORMATIONXML");
                    if (ExtractTemplateEntityElement != null)
                    {
                        ExtractTemplateEntityDoc.DocumentElement.RemoveChild(ExtractTemplateEntityElement);
                    }
                    ExtractTemplateInputXml = ExtractTemplateEntityDoc.InnerXml;

                    if (bIsFolderChanged)
                    {
                        // A folder move takes two local updates: the first links the new folder as
                        // parent, and the second, run only when the first succeeded, unlinks the
                        // old folder. Unlike create and delete, a move does not refresh either
                        // folder's item count here.
                        strExtractTemplateFolderInputXml = ExtractTemplateInputXml.Replace("</EXTRACTTEMPLATE>", "<FOLDER_EXTRACTTEMPLATE TYPE='RELATION' DISASSOCIATE='FALSE' PARENTID='TRUE'>" + FolderID + "</FOLDER_EXTRACTTEMPLATE></EXTRACTTEMPLATE>");
                        strSQL = ExtractTemplateObject.UpdateExtractTemplate(ref strExtractTemplateFolderInputXml);

                        if (strSQL == null)
                        {
                            strExtractTemplateFolderInputXml = ExtractTemplateInputXml.Replace("</EXTRACTTEMPLATE>", "<FOLDER_EXTRACTTEMPLATE TYPE='RELATION' DISASSOCIATE='TRUE' PARENTID='FALSE'>" + strExtractTemplateFolderID + "</FOLDER_EXTRACTTEMPLATE></EXTRACTTEMPLATE>");
                            strSQL = ExtractTemplateObject.UpdateExtractTemplate(ref strExtractTemplateFolderInputXml);
                        }
                    }
                    else
                    {
                        strSQL = ExtractTemplateObject.UpdateExtractTemplate(ref ExtractTemplateInputXml);
                    }
                }

                return strSQL;
            }
            catch (Exception ex)
            {
                return Helper.PrepareExceptionErrorXML(ex, "UpdateExtractTemplate");
            }
        }

        /// <summary>
        /// This API allow the user to delete the extract template
        /// </summary>
        /// <param name="ExtractTemplateID">ExtractTemplateID specifies the ID of the extract template to be deleted</param>
        /// <returns>Return NULL on success, on failure will return string which contains error information</returns>
        public string DeleteExtractTemplate(string ExtractTemplateID)
        {
            string strSQL = null;
            string strCognitoExtractTemplateID = null;
            string strExtractTemplateInputXml = null;
            string strExtractTemplateFolderID = null;

            try
            {
                //// Get Cognito Extract Template ID
                strSQL = ExtractTemplateObject.GetCognitoExtractTemplateID(ExtractTemplateID, out strCognitoExtractTemplateID);

                //// Delete from Cognito eLink
                if (strSQL == null && !string.IsNullOrEmpty(strCognitoExtractTemplateID))
                {
                    strSQL = DeleteCognitoExtractTemplate(strCognitoExtractTemplateID);
                }

                if (strSQL == null)
                {
                    // The parent folder is read before the delete, while the relation still
                    // exists, so its count can be refreshed afterwards. If this lookup fails,
                    // strExtractTemplateFolderID stays null and the refresh is skipped.
                    ExtractTemplateObject.GetExtractTemplateFolderID(ExtractTemplateID, out strExtractTemplateFolderID);

                    strExtractTemplateInputXml = "<EXTRACTTEMPLATE><EXTRACTTEMPLATEID>" + ExtractTemplateID + "</EXTRACTTEMPLATEID></EXTRACTTEMPLATE>";
                    strSQL = ExtractTemplateObject.DeleteExtractTemplate(ref strExtractTemplateInputXml);

                    // The count refresh runs only after a successful local delete, and its result
                    // is not returned.
                    if (strSQL == null && strExtractTemplateFolderID != null)
                    {
                        UpdateExtractTemplateFolderExtractTemplateCount(strExtractTemplateFolderID);
                    }
                }

                return strSQL;
            }
            catch (Exception ex)
            {
                return Helper.PrepareExceptionErrorXML(ex, "DeleteExtractTemplate");
            }
        }

        /// <summary>
        /// This api retrieve's cognito extract template ID mapped to elinko extract template ID
        /// </summary>
        /// <param name="ExtractTemplateID">ExtractTemplateID specifies the ID of the template in elinko for which the associated cognito extract template id has to be returned</param>
        /// <param name="CognitoExtractTemplateID">CognitoExtractTemplateID - returns the associated cognito extract template id, in case no associated cognito extract template id is found, NULL value is returned</param>
        /// <returns>returns NULL value on success, on failure will return string which contains error information</returns>
        public string GetCognitoExtractTemplateID(string ExtractTemplateID, out string CognitoExtractTemplateID)
        {
            return ExtractTemplateObject.GetCognitoExtractTemplateID(ExtractTemplateID, out CognitoExtractTemplateID);
        }

        /// <summary>
        /// This API returns the email server details of the email server which will be used to send emails, for the given extract template
        /// </summary>
        /// <param name="ExtractTemplateID">In this extract template</param>
        /// <param name="EmailServerDetails">The email server details will be returned in XML form</param>
        /// <returns>Returns NULL on success, on failure will return string which contains error information</returns>
        public string GetCognitoExtractTemplateSelectedEmailServerDetails(string ExtractTemplateID, out string EmailServerDetails)
        {
            string strSQL = null;
            string strEmailServerID = null;
            string strExtractTemplateXml = null;
            string strCognitoExtractTemplateID = null;
            CampaignFacade objCampaignFacade = null;

            EmailServerDetails = null;

            //// Get Cognito Extract Template ID
            strSQL = ExtractTemplateObject.GetCognitoExtractTemplateID(ExtractTemplateID, out strCognitoExtractTemplateID);

            // Returns null with EmailServerDetails null when the template has no engine ID, or
            // when the engine XML has no EMAILSERVERID value.
            if (strSQL == null && !string.IsNullOrEmpty(strCognitoExtractTemplateID))
            {
                // Get the Email Server ID associated the cognito extract template
                strSQL = CognitoExtractTemplateObject.GetExtractTemplateByID(strCognitoExtractTemplateID, out strExtractTemplateXml);
                if (strSQL == null)
                {
                    // GetElementValue is treated as returning an error string, so empty and null
                    // both count as success here.
                    strSQL = Helper.GetElementValue(strExtractTemplateXml, "EMAILSERVERID", out strEmailServerID);
                    // Get the Email Server Details
                    if (string.IsNullOrEmpty(strSQL) && !string.IsNullOrEmpty(strEmailServerID))
                    {
                        objCampaignFacade = new CampaignFacade(base.SessionID, base.UserID, base.TenantName, base.CurrentLanguage, base.SolutionName, base.ThemeName);
                        strSQL = objCampaignFacade.GetEMailServerByID(strEmailServerID, out EmailServerDetails);
                    }
                }
            }

            return strSQL;
        }

        /// <summary>
        /// This API allows the user to copy an extract template information
        /// </summary>
        /// <param name="SourceExtractTemplateID">SourceExtractTemplateID - specifies the ID of the Extract Template to be copied</param>
        /// <param name="ExtractTemplateName">ExtractTemplateName - Specifies the new Extract Template name</param>
        /// <param name="FolderID">FolderID - specifies the ID of the folder in which the Extract Template has to be copied</param>
        /// <param name="NewExtractTemplateInputXml">NewExtractTemplateInputXml - specifies the user defined name, folder name to which the Extract Template has to be copied, further the outputs of GetExtractTemplateByID can be passed to further override the copied attributes</param>
        /// <param name="CreateInCognitoSystem">CreateInCognitoSystem - Specifies the extract Template has to be created in the cognito system or not</param>
        /// <param name="ExtractTemplateID">ExtractTemplateID - returns the newly created Extract Template ID</param>
        /// <returns>Returns NULL on success, on failure will return string which contains error information</returns>
        public string CopyExtractTemplate(string SourceExtractTemplateID, string ExtractTemplateName, string FolderID, ref string NewExtractTemplateInputXml, string CopyExtractTemplateEntityConfigXml, bool CreateInCognitoSystem, out string ExtractTemplateID)
        {
            string strSQL = null;
            string strXml = null;
            string strCognitoExtractTemplateID = null;
            string strCognitoFolderID = null;
            string strExtractConfigID = null;
            string strDeliveryMode = null;
            string strFileFormat = null;
            string strDelimiter = null;
            string strFileClosingCharacter = null;
            string strFileExtension = null;
            string strFileSplitBy = null;
            int iFileSplitCount = 0;
            int iFileNameConventionID = 0;
            string strDBConnection = null;
            bool bAppendData = false;
            long lEmailServerID = 0;
            string strEmailColumnName = null;
            string strOutputFilePath = null;
            string strToEmailAddress = null;
            
            ExtractTemplateID = null;


            try
            {
                // When an engine copy is requested, the target folder must already map to an
                // engine folder; otherwise nothing is created and an error is returned.
                if (CreateInCognitoSystem)
                {
                    strSQL = FolderObject.GetCognitoFolderID(FolderID, out strCognitoFolderID);

                    if (strSQL != null || string.IsNullOrEmpty(strCognitoFolderID))
                    {
                        return Helper.PrepareErrorXML("<ERROR>Cognito Folder is not associated with this folder</ERROR>", "CopyExtractTemplate");
                    }

                    if (strSQL == null)
                    {
                        strSQL = ExtractTemplateObject.GetCognitoExtractTemplateID(SourceExtractTemplateID, out strCognitoExtractTemplateID);
                    }

                    if (strSQL == null && !string.IsNullOrEmpty(strCognitoExtractTemplateID))
                    {
                        strSQL = CognitoExtractTemplateObject.GetExtractTemplateByID(strCognitoExtractTemplateID, out strXml);
                    }

                    if (strSQL == null && !string.IsNullOrEmpty(strXml))
                    {
                        GetCognitoExtractTemplateDetails(strXml, out strDeliveryMode, out strFileFormat, out strDelimiter, out strFileClosingCharacter, out strFileExtension, out strFileSplitBy, out iFileSplitCount, out iFileNameConventionID, out strDBConnection, out bAppendData, out lEmailServerID, out strEmailColumnName, out strOutputFilePath, out strToEmailAddress, out strExtractConfigID);
                    }

                    if (strSQL == null)
                    {
                        // The engine copy is built from the source template's settings, with the
                        // new name and the description taken from the new input XML. Enum.Parse
                        // needs strDeliveryMode and strFileFormat to be set. If the source had no
                        // engine template, or its XML lacked DESTINATION or FILEFORMAT, they are
                        // null, the call throws, and the catch returns error XML.
                        strSQL = CreateCognitoExtractTemplate(ExtractTemplateName, ALCommon.GetInnerValue(ref NewExtractTemplateInputXml, "<EXTRACTTEMPLATEDESCRIPTION>", "</EXTRACTTEMPLATEDESCRIPTION>"), strCognitoFolderID, (DeliveryMode)Enum.Parse((typeof(DeliveryMode)), strDeliveryMode), (FileFormat)Enum.Parse((typeof(FileFormat)), strFileFormat), strDelimiter, strFileClosingCharacter, strFileExtension, strFileSplitBy, iFileSplitCount, strDBConnection, bAppendData, iFileNameConventionID, lEmailServerID, strEmailColumnName, strOutputFilePath, strToEmailAddress, ref strExtractConfigID, out strCognitoExtractTemplateID);
                        // The new engine ID is spliced in just before the closing EXTRACTTEMPLATE
                        // tag, so the local copy records its link to the engine. String.Replace
                        // changes every occurrence of the closing tag, so the input must hold
                        // exactly one.
                        NewExtractTemplateInputXml = NewExtractTemplateInputXml.Replace("</EXTRACTTEMPLATE>", "<EXTRACTTEMPLATECOGNITOID>" + strCognitoExtractTemplateID + "</EXTRACTTEMPLATECOGNITOID></EXTRACTTEMPLATE>");
                    }
                }

                if (strSQL == null)
                {
                    // The local copy runs only after any engine copy has succeeded. If it fails,
                    // the engine template made above is deleted so that no unlinked engine
                    // template remains.
                    strSQL = ExtractTemplateObject.CopyExtractTemplate(SourceExtractTemplateID, ref NewExtractTemplateInputXml, CopyExtractTemplateEntityConfigXml, out ExtractTemplateID);
                    if (strSQL != null)
                    {
                        DeleteCognitoExtractTemplate(strCognitoExtractTemplateID);
                    }
                    else
                    {
                        // On success, the item count is refreshed for the target folder, not the
                        // source folder. The method's result is that refresh's result.
                        strSQL = UpdateExtractTemplateFolderExtractTemplateCount(FolderID);
                    }
                }

                return strSQL;
            }
            catch (Exception ex)
            {
                return Helper.PrepareExceptionErrorXML(ex, "CopyExtractTemplate");
            }
        }

        #endregion End of Extract Template methods

        #region Extract Template Folder methods

        /// <summary>
        /// This API allows the user to create a Extract Template folder
        /// </summary>
        /// <param name="ExtractTemplateFolderName">ExtractTemplateFolderName - Specifies the folder name to be created</param>
        /// <param name="ParentFolderID">ParentFolderID - Specifies the parent folder under which the folder has to be created</param>
        /// <param name="FolderInputXml">FolderInputXml -This is the input xml which describes the extract template folder to which the user wishes to use to create a Extract Template,<br/>
        ///                              Please refer to the Input section. It is recommended that only the optinal fields be passed</param>
        /// <param name="CreateInCognitoSystem">CreateInCognitoSystem - Specifies the extract Template folder has to be created in the cognito system or not</param>
        /// <param name="FolderID">FolderID - returns the ID of the folder created</param>
        /// <returns>Returns NULL on success, on failure will return string which contains error information</returns>
        public string CreateExtractTemplateFolder(string ExtractTemplateFolderName, string ParentFolderID, ref string FolderInputXml, bool CreateInCognitoSystem, out string FolderID)
        {
            string strSQL = null;
            string strCognitoFolderID = null;
            string strCognitoExtractTemplateFolderID = null;

            FolderID = null;

            try
            {
                //// Create Extract Template Folder in CE
                if (CreateInCognitoSystem)
                {
                    // The engine folder is created under the engine folder mapped to
                    // ParentFolderID, so the two trees keep the same shape. A parent with no
                    // mapping stops creation.
                    strSQL = FolderObject.GetCognitoFolderID(ParentFolderID, out strCognitoFolderID);

                    if (strSQL != null || string.IsNullOrEmpty(strCognitoFolderID))
                    {
                        return Helper.PrepareErrorXML("<ERROR>Cognito Folder is not associated with this folder</ERROR>", "CreateExtractTemplate");
                    }

                    strSQL = CreateCognitoExtractTemplateFolder(ExtractTemplateFolderName, strCognitoFolderID, out strCognitoExtractTemplateFolderID);

                    if (strSQL == null)
                    {
                        // FOLDERREFERENCEENTITYID carries the engine folder ID on the local
                        // folder, which is how the GetCognitoFolderID calls find the mapping
                        // later.
                        FolderInputXml = FolderInputXml.Replace("</FOLDER>", "<FOLDERREFERENCEENTITYID>" + strCognitoExtractTemplateFolderID + "</FOLDERREFERENCEENTITYID></FOLDER>");
                    }
                }


                if (strSQL == null)
                {
                    strSQL = FolderObject.CreateFolder(ParentFolderID, ref FolderInputXml, out FolderID);

                    // This undoes the engine folder create when the local create fails. When no
                    // engine folder was requested, the ID passed is null.
                    if (strSQL != null)
                    {
                        DeleteCognitoExtractTemplateFolder(strCognitoExtractTemplateFolderID);
                    }
                }

                return strSQL;
            }
            catch (Exception ex)
            {
                return Helper.PrepareExceptionErrorXML(ex, "CreateExtractTemplateFolder");
            }
        }

        /// <summary>
        /// This API allows the user to update a extract template folder
        /// </summary>
        /// <param name="NewExtractTemplateFolderName">NewExtractTemplateFolderName - Specifies the new folder name</param>
        /// <param name="FolderID">FolderID - specifies the ID of the folder to be updated</param>
        /// <param name="FolderInputXml">FolderInputXml -This is the input xml which describes the extract tempate folder to which the user wishes to use to create a attribute,<br/>
        ///                              Please refer to the Input section.</param>
        /// <returns>Returns NULL on success, on failure will return string which contains error information</returns>
        public string UpdateExtractTemplateFolder(string NewExtractTemplateFolderName, string FolderID, ref string FolderInputXml)
        {
            string strSQL = null;
            string strCognitoExtractTemplateFolderID = null;

            try
            {
                //// Get Cognito Extract Template Folder ID
                strSQL = FolderObject.GetCognitoFolderID(FolderID, out strCognitoExtractTemplateFolderID);
                //// Update cognito eLink folder, if there is an associated Cognito folder ID
                if (strSQL == null && !string.IsNullOrEmpty(strCognitoExtractTemplateFolderID))
                {
                    strSQL = UpdateCognitoExtractTemplateFolder(NewExtractTemplateFolderName, strCognitoExtractTemplateFolderID);
                }

                //// Update the folder in eLinko
                if (strSQL == null)
                {
                    strSQL = FolderObject.UpdateFolder(ref FolderInputXml);
                }

                return strSQL;
            }
            catch (Exception ex)
            {
                return Helper.PrepareExceptionErrorXML(ex, "UpdateExtractTemplateFolder");
            }
        }

        /// <summary>
        /// This API allow the user to delete the folder which contains extract templates
        /// </summary>
        /// <param name="FolderID">FolderID - specifies the ID of the folder which contains Extract Templates that are to be deleted</param>
        /// <returns>Returns NULL on success, on failure will return string which contains error information</returns>
        public string DeleteExtractTemplateFolder(string FolderID)
        {
            string strSQL = null;
            string strFolderInputXml = null;
            string strCognitoFolderID = null;

            try
            {
                //// Get Cognito Extract Template Folder ID
                strSQL = FolderObject.GetCognitoFolderID(FolderID, out strCognitoFolderID);

                //// Delete cognito eLink extract template folder, if there is an associated Cognito Folder ID
                if (strSQL == null && !string.IsNullOrEmpty(strCognitoFolderID))
                {
                    strSQL = DeleteCognitoExtractTemplateFolder(strCognitoFolderID);
                }

                //// Delete the extract template folder in eLinko
                if (strSQL == null)
                {
                    // Only FOLDERID is sent, so the local delete is keyed on the ID alone.
                    strFolderInputXml = "<FOLDER><FOLDERID>" + FolderID + "</FOLDERID></FOLDER>";
                    strSQL = FolderObject.DeleteFolder(ref strFolderInputXml);
                }

                return strSQL;
            }
            catch (Exception ex)
            {
                return Helper.PrepareExceptionErrorXML(ex, "DeleteExtractTemplateFolder");
            }
        }

        /// <summary>
        /// This method updates the number of extract templates associated in the folder 
        /// </summary>
        /// <param name="ExtractTemplateParentFolderID">extract template folder for which the number of extract templates associated is to be updated</param>
        /// <returns>Return NULL on success, on failure will return string which contains error information</returns>
        public string UpdateExtractTemplateFolderExtractTemplateCount(string ExtractTemplateParentFolderID)
        {
            // Recounts the templates directly under a folder and writes the number to the folder's
            // FOLDERITEMCOUNT. It is called after template create, copy and delete.
            string strSQL = null;
            StringBuilder sb = null;
            string strXml = null;
            string strInputXml = null;
            XmlDocument SearchOutputXmlDoc = null;

            try
            {
                sb = new StringBuilder();
                // The search selects EXTRACTTEMPLATE entities whose FOLDER_EXTRACTTEMPLATE parent
                // has this FOLDERID. Placeholders {0} to {4} fill in the session attributes and
                // the folder ID. Literal braces added to this template would break AppendFormat.
                sb.AppendFormat(@"<SEARCH>
                                        <SESSIONINFO Language='{0}' TenantName='{1}' UserID='{2}' SessionID='{3}'/>
						                <TARGETOBJECT>EXTRACTTEMPLATE</TARGETOBJECT>
						                <TARGETOBJECTTYPE>ENTITY</TARGETOBJECTTYPE>
                                        <THRESHOLD_COUNT>0</THRESHOLD_COUNT>
						                <TARGETENTITY>
							                <FILTERLIST>
								                <FILTER>
									                <EXPRESSION>FOLDERID</EXPRESSION>
									                <OPERATOR>EQUALTO</OPERATOR>
									                <EXPRESSIONVALUE>{4}</EXPRESSIONVALUE>
									                <ISCASESENSITIVE>False</ISCASESENSITIVE>
                                                    <RELATIONSHIPNAME IsParent='TOPDOWN'>FOLDER_EXTRACTTEMPLATE</RELATIONSHIPNAME>
								                </FILTER>
							                </FILTERLIST>
						                </TARGETENTITY>
					                </SEARCH>", CurrentLanguage, TenantName, UserID, SessionID, ExtractTemplateParentFolderID);

                // Here a non-null return from GetHierarchialData is read as XML carrying
                // ERRORINFORMATION/SEARCHRESULT_COUNT, and that number becomes the folder's item
                // count.
                strSQL = HelperObj.GetHierarchialData(sb.ToString(), out strXml);

                if (strSQL != null)
                {
                    SearchOutputXmlDoc = new XmlDocument();
                    SearchOutputXmlDoc.LoadXml(strSQL);

                    strInputXml = @"<FOLDER>
                                    <FOLDERID>" + ExtractTemplateParentFolderID + @"</FOLDERID>
                                    <FOLDERITEMCOUNT>" + SearchOutputXmlDoc.DocumentElement.SelectSingleNode("ERRORINFORMATION/SEARCHRESULT_COUNT").InnerText + @"</FOLDERITEMCOUNT>
                                  </FOLDER>";

                    strSQL = FolderObject.UpdateFolder(ref strInputXml);
                }
                else
                {
                    strInputXml = @"<FOLDER>
                                    <FOLDERID>" + ExtractTemplateParentFolderID + @"</FOLDERID>
                                    <FOLDERITEMCOUNT>0</FOLDERITEMCOUNT>
                                  </FOLDER>";

                    strSQL = FolderObject.UpdateFolder(ref strInputXml);
                }
            }
            catch (Exception ex)
            {
                strSQL = Helper.PrepareExceptionErrorXML(ex, "UpdateExtractTemplateFolderExtractTemplateCount");
            }

            return strSQL;
        }

        /// <summary>
        /// This API allows the user to get the extract template count associated to the folder
        /// </summary>
        /// <param name="FolderID">FolderID - Specifies the folder id for wich the extract template count information is to be obtained</param>
        /// <param name="GetGrossCount">GetGrossCount - Specifies whether to get the count with sub folders or not</param>
        /// <returns>Return the count for success and -1 for failure</returns>
        public int GetExtractTemplateFolderItemCount(string FolderID, bool GetGrossCount)
        {
            // Returns the count, or -1 on failure. GetGrossCount also counts items in sub folders.
            return FolderObject.GetFolderItemCount(FolderID, GetGrossCount);
        }

        /// <summary>
        /// This API returns extract template's parent folder information 
        /// </summary>
        /// <param name="ExtractTemplateID">ExtractTemplateID specifies the ID of the Extract Template whose parent folder information is to be retrieved</param>
        /// <param name="SearchOutputXmlDoc">SearchOutputXmlDoc - returns the extract template's parent folder information, output is described in detail under the ouput section.
        ///                                  In case of error XmlSearchOutputDoc will be returned as null, call ALCommon.CheckErrorInformation to find whether error is generated or not</param>
        /// <returns>Return NULL on success, on failure will return string which contains error information</returns>
        public string GetExtractTemplateParentFolderByID(string ExtractTemplateID, out XmlDocument SearchOutputXmlDoc)
        {
            string strSQL = null;
            string strXml = null;
            SearchOutputXmlDoc = null;
            try
            {
                strSQL = ExtractTemplateObject.GetExtractTemplateFolderByID(ExtractTemplateID, out strXml);

                if (strSQL == null)
                {
                    SearchOutputXmlDoc = new XmlDocument();
                    SearchOutputXmlDoc.LoadXml(strXml);
                }

                return strSQL;
            }
            catch (Exception ex)
            {
                return Helper.PrepareExceptionErrorXML(ex, "GetExtractTemplateParentFolderByID");
            }
        }

        /// <summary>
        /// This API returns extract template folder information
        /// </summary>
        /// <param name="FolderID">FolderID specifies the ID of the Extract Template folder whose information is to be retrieved</param>
        /// <param name="GetFolderConfiguration">Specifies whether the folder configuration has to be get or not</param>
        /// <param name="SearchOutputXmlDoc">XmlSearchOutputDoc - returns the list of  Extract Template, output is described in detail under the ouput section.
        ///                                  In case of error XmlSearchOutputDoc will be returned as null, call ALCommon.CheckErrorInformation to find whether error is generated or not</param>
        /// <returns>Return NULL on success, on failure will return string which contains error information</returns>
        public string GetExtractTemplateFolderByID(string FolderID, bool GetFolderConfiguration, out XmlDocument SearchOutputXmlDoc)
        {
            string strSQL = null;
            string strXml = null;
            SearchOutputXmlDoc = null;

            try
            {
                strSQL = FolderObject.GetFolderByID(FolderID, GetFolderConfiguration, false, out strXml);

                if (strSQL == null)
                {
                    SearchOutputXmlDoc = new XmlDocument();
                    SearchOutputXmlDoc.LoadXml(strXml);
                }

                return strSQL;
            }
            catch (Exception ex)
            {
                return Helper.PrepareExceptionErrorXML(ex, "GetExtractTemplateFolderByID");
            }
        }
        #endregion End of Folder methods

        #region Template Output and Test

        public string GenerateTemplateOutput(GenerateOutputMode OutputMode, string TemplateID, string SegmentID, string EmailServerID, string EmailAddress, int MaxCount, out XmlDocument SearchOutputXmlDoc)
        {
            string strSQL = null;
            string strXml = null;
            string strCognitoSegmentID = null;
            string strCognitoExtractTemplateID = null;

            SearchOutputXmlDoc = null;

            try
            {
                // A segment ID and a template ID are both needed, and each must map to an engine
                // ID. If either is missing, nothing is generated and null is returned with a null
                // document.
                if (!string.IsNullOrEmpty(SegmentID))
                {
                    SegmentationFacade objSegmentationFacade = new SegmentationFacade(SessionID, UserID, TenantName, CurrentLanguage, SolutionName, ThemeName);
                    strSQL = objSegmentationFacade.GetCognitoSegmentID(SegmentID, out strCognitoSegmentID);
                }

                if (strSQL == null && !string.IsNullOrEmpty(TemplateID))
                {
                    // A second facade with the same session values is used for the template
                    // engine-ID lookup.
                    ExtractTemplateFacade objExtractTemplateFacade = new ExtractTemplateFacade(SessionID, UserID, TenantName, CurrentLanguage, SolutionName, ThemeName);
                    strSQL = objExtractTemplateFacade.GetCognitoExtractTemplateID(TemplateID, out strCognitoExtractTemplateID);
                }

                if (strSQL == null && !string.IsNullOrEmpty(strCognitoSegmentID) && !string.IsNullOrEmpty(strCognitoExtractTemplateID))
                {
                    // EmailServerID and EmailAddress are passed to the engine whatever OutputMode
                    // is. MaxCount limits the output as the engine defines.
                    strSQL = CognitoExtractTemplateObject.GenerateTemplateOutput(OutputMode, strCognitoExtractTemplateID, strCognitoSegmentID, EmailServerID, EmailAddress, MaxCount, out strXml);

                    if (strSQL == null)
                    {
                        // The engine's result XML is returned as a document only on success.
                        SearchOutputXmlDoc = new XmlDocument();
                        SearchOutputXmlDoc.LoadXml(strXml);
                    }
                }

                return strSQL;
            }
            catch (Exception ex)
            {
                return Helper.PrepareExceptionErrorXML(ex, "ExtractSegmentResultByID");
            }
        }

        #endregion Template Output and Test

        #region Generate Extract Template Management Tree

        /// <summary>
        /// This API returns the Extract Template Folder Hierarchy
        /// </summary>
        /// <param name="TreePostBackType">Specifies the context to determine what events the trees on the page can generate</param>
        /// <param name="TreeSelectionMode">Types of Selection Modes can be either Single,MultiSelect,NONE</param>
        /// <param name="TreeXmlDoc">In this case TreeXmlDoc is of type XmlDocument</param>
        /// <param name="GetExtractTemplateCount">Specifies whether the Extract Template count in the folder has to be retrived or not</param>
        /// <param name="CreateIfNotFound">Specifies whether to create the root folder if none found</param>
        /// <returns>Returns NULL on success, on failure will return string which contains error information</returns>
        public string GetExtractTemplateFolderTreeHierarchy(string TreePostBackType, string TreeSelectionMode, bool GetExtractTemplateCount, bool CreateIfNotFound, out XmlDocument TreeXmlDoc)
        {
            string strSQL = null;
            string strXml = null;
            XmlDocument FolderTreeXmlDoc = null;
            string strXsltFileName = null;
            XsltArgumentList Xslt_Arg = null;

            TreeXmlDoc = null;

            try
            {
                // This reads the whole folder hierarchy of the extract template tree type, not
                // only the first level.
                strSQL = FolderObject.GetFolderHierarchyTypeList(ExtractTemplateFolderTreeType, false, out strXml);

                if (strSQL == null && !string.IsNullOrEmpty(strXml))
                {
                    FolderTreeXmlDoc = new XmlDocument();
                    FolderTreeXmlDoc.LoadXml(strXml);

                    // A tree with no folders means the tenant's root folder does not exist yet. It
                    // is created only on request, and the hierarchy is then read again so the new
                    // root appears in the output.
                    if (FolderTreeXmlDoc.DocumentElement.ChildNodes.Count == 0)
                    {
                        if (CreateIfNotFound)
                        {
                            //// Create extract template root folder
                            strSQL = CreateExtractTemplateFoldeRoot();

                            if (strSQL == null)
                            {
                                strSQL = FolderObject.GetFolderHierarchyTypeList(ExtractTemplateFolderTreeType, false, out strXml);

                                if (strSQL == null && !string.IsNullOrEmpty(strXml))
                                {
                                    FolderTreeXmlDoc = new XmlDocument();
                                    FolderTreeXmlDoc.LoadXml(strXml);
                                }
                            }
                        }
                    }

                    if (FolderTreeXmlDoc != null)
                    {
                        // The tree XML is produced by the tenant and solution's
                        // ExtractTemplateTree.xslt. The parameter names added below must match
                        // that stylesheet's parameters.
                        strXsltFileName = ALSolutionCommon.GetXSLTPath(TenantName, SolutionName) + "ExtractTemplateTree.xslt";

                        Xslt_Arg = new XsltArgumentList();
                        Xslt_Arg.AddParam("TenantName", "", TenantName);
                        Xslt_Arg.AddParam("PostbackType", "", TreePostBackType);
                        Xslt_Arg.AddParam("SelectionMode", "", TreeSelectionMode);
                        Xslt_Arg.AddParam("GetOnDemand", "", "false");
                        Xslt_Arg.AddParam("UseIcons", "", "false");
                        Xslt_Arg.AddParam("ThemeName", "", ThemeName);
                        Xslt_Arg.AddParam("EnableDragDrop", "", "false");
                        Xslt_Arg.AddParam("Level", "", "0");
                        Xslt_Arg.AddParam("DisplayExtractTemplateCount", "", GetExtractTemplateCount.ToString());

                        strSQL = Helper.XsltTransformation(ref FolderTreeXmlDoc, strXsltFileName, Xslt_Arg, out TreeXmlDoc);

                        // After the transform, the first tree node is forced to load everything at
                        // once, allow no selection and post back on select, whatever the caller
                        // passed.
                        if (strSQL == null && TreeXmlDoc != null)
                        {
                            ((XmlElement)TreeXmlDoc.DocumentElement.FirstChild).SetAttribute("GetDataOnDemand", "false");
                            ((XmlElement)TreeXmlDoc.DocumentElement.FirstChild).SetAttribute("Selectionmode", "None");
                            ((XmlElement)TreeXmlDoc.DocumentElement.FirstChild).SetAttribute("PostbackType", "Select");
                        }
                    }
                }

                return strSQL;
            }
            catch (Exception ex)
            {
                return Helper.PrepareExceptionErrorXML(ex, "GetExtractTemplateFolderTreeHierarchy");
            }
        }

        /// <summary>
        /// This is a private API which creates extract templates root folder for the tenant
        /// </summary>
        /// <returns>Returns NULL on success, on failure will return string which contains error information</returns>
        private string CreateExtractTemplateFoldeRoot()
        {
            // Creates the top folder of the extract template tree. It has no parent (null) and
            // carries the fixed tree root reference ID in place of an engine folder ID.
            string strSQL = null;
            string strFolderInputXml = null;
            string strFolderID = null;

            try
            {
                // The root folder's name is written here as a literal, separately from
                // ExtractTemplateFolderRootFolderName.
                strFolderInputXml = @"<FOLDER>
                                    <FOLDERNAME>Extract Templates</FOLDERNAME>
                                    <FOLDERHIERARCHYTYPE>" + ExtractTemplateFolderTreeType + @"</FOLDERHIERARCHYTYPE>
                                    <FOLDERREFERENCEENTITYID>" + CognitoExtractTemplateTreeRootFolderID + @"</FOLDERREFERENCEENTITYID>
                              </FOLDER>";

                strSQL = FolderObject.CreateFolder(null, ref strFolderInputXml, out strFolderID);
            }
            catch (Exception ex)
            {
                return Helper.PrepareExceptionErrorXML(ex, "CreateExtractTemplateFoldeRoot");
            }

            return strSQL;
        }

        /// <summary>
        /// Get root folder tree of extract tempate with first level sub folders and extract templates count
        /// </summary>
        /// <param name="TreePostBackType">Specifies the context to determine what events the trees on the page can generate</param>
        /// <param name="TreeSelectionMode">Types of Selection Modes can be either Single,MultiSelect,NONE</param>
        /// <param name="TreeXmlDoc">In this case TreeXmlDoc is of type XmlDocument</param>
        /// <param name="GetExtractTemplateCount">Specifies whether the Extract Template count in the folder has to be retrived or not</param>
        /// <param name="CreateIfNotFound">CreateIfNotFound - Specifies whether folder will be created if previously there is no folders for the specified foldertype</param>
        /// <returns>Return NULL on success, on failure will return string which contains error information</returns>
        public string GetExtractTemplateFolderRootTree(string TreePostBackType, string TreeSelectionMode, bool GetExtractTemplateCount, bool CreateIfNotFound, out XmlDocument TreeXmlDoc)
        {
            // This overload always excludes templates, icons, drag and drop, and on-demand
            // loading.
            return GetExtractTemplateFolderRootTree(TreePostBackType, TreeSelectionMode, false, false, false, false, GetExtractTemplateCount, CreateIfNotFound, out TreeXmlDoc);
        }

        /// <summary>
        /// Get root folder tree of extract templates with first level sub folders and extract templates
        /// </summary>
        /// <param name="TreePostBackType">Specifies the context to determine what events the trees on the page can generate</param>
        /// <param name="TreeSelectionMode">Types of Selection Modes can be either Single,MultiSelect,NONE</param>
        /// <param name="IncludeExtractTemplates">Specify whether to include extract templates in the list</param>
        /// <param name="ShowIcons">ShowIcons - Specifies whether to show icons or not</param>
        /// <param name="EnableDragDrop">EnableDragDrop - Specifies whether to DragDrop of file or folders upport enabled or not</param>
        /// <param name="GetOnDemand">GetOnDemand - Specifies whether the sub folders tree is to be obtained on demand or immediately</param>
        /// <param name="GetExtractTemplateCount">Specifies whether the Extract Template count in the folder has to be retrived or not</param>
        /// <param name="CreateIfNotFound">CreateIfNotFound - Specifies whether folder will be created if previously there is no folders for the specified foldertype</param>
        /// <param name="TreeXmlDoc">TreeXmlDoc of type xml document to return the folder tree</param>
        /// <returns>Return NULL on success, on failure will return string which contains error information</returns>
        public string GetExtractTemplateFolderRootTree(string TreePostBackType, string TreeSelectionMode, bool IncludeExtractTemplates, bool ShowIcons, bool EnableDragDrop, bool GetOnDemand, bool GetExtractTemplateCount, bool CreateIfNotFound, out XmlDocument TreeXmlDoc)
        {
            string strSQL = null;
            string strXml = null;
            XmlDocument FolderRootXmlDoc = null;
            string strXsltFileName = null;
            XsltArgumentList Xslt_Arg = null;

            TreeXmlDoc = null;

            try
            {
                strSQL = FolderObject.GetFirstLevelFolderHierarchyTypeList(ExtractTemplateFolderTreeType, false, out strXml);
                if (strSQL == null)
                {
                    FolderRootXmlDoc = new XmlDocument();
                    FolderRootXmlDoc.LoadXml(strXml);

                    // The same root creation as in GetExtractTemplateFolderTreeHierarchy. After
                    // creating the root, the full hierarchy is read rather than only the first
                    // level.
                    if (FolderRootXmlDoc.DocumentElement.ChildNodes.Count == 0)
                    {
                        if (CreateIfNotFound)
                        {
                            //// Create extract template root folder
                            strSQL = CreateExtractTemplateFoldeRoot();

                            if (strSQL == null)
                            {
                                strSQL = FolderObject.GetFolderHierarchyTypeList(ExtractTemplateFolderTreeType, false, out strXml);
                                if (strSQL == null && !string.IsNullOrEmpty(strXml))
                                {
                                    FolderRootXmlDoc = new XmlDocument();
                                    FolderRootXmlDoc.LoadXml(strXml);
                                }
                            }
                        }
                    }

                    strXsltFileName = ALSolutionCommon.GetXSLTPath(TenantName, SolutionName) + "ExtractTemplateTree.xslt";

                    Xslt_Arg = new XsltArgumentList();
                    Xslt_Arg.AddParam("TenantName", "", TenantName);
                    Xslt_Arg.AddParam("PostbackType", "", TreePostBackType);
                    Xslt_Arg.AddParam("SelectionMode", "", TreeSelectionMode);
                    Xslt_Arg.AddParam("GetOnDemand", "", GetOnDemand.ToString());
                    Xslt_Arg.AddParam("UseIcons", "", ShowIcons.ToString());
                    Xslt_Arg.AddParam("ThemeName", "", ThemeName);
                    Xslt_Arg.AddParam("EnableDragDrop", "", EnableDragDrop.ToString());
                    Xslt_Arg.AddParam("Level", "", "0");
                    Xslt_Arg.AddParam("DisplayExtractTemplateCount", "", GetExtractTemplateCount.ToString());

                    strSQL = Helper.XsltTransformation(ref FolderRootXmlDoc, strXsltFileName, Xslt_Arg, out TreeXmlDoc);

                    // After the transform, the first tree node is forced to load everything at
                    // once, use selection mode "Select" and post back on select.
                    if (strSQL == null && TreeXmlDoc != null)
                    {
                        ((XmlElement)TreeXmlDoc.DocumentElement.FirstChild).SetAttribute("GetDataOnDemand", "false");
                        ((XmlElement)TreeXmlDoc.DocumentElement.FirstChild).SetAttribute("Selectionmode", "Select");
                        ((XmlElement)TreeXmlDoc.DocumentElement.FirstChild).SetAttribute("PostbackType", "Select");
                    }
                }

                return strSQL;
            }
            catch (Exception ex)
            {
                return Helper.PrepareExceptionErrorXML(ex, "GetExtractTemplateFolderRootTree");
            }
        }

        /// <summary>
        /// Get sub folder tree of extract tempates and sub folders for the specified folder
        /// </summary>
        /// <param name="ParentFolderID">ParentFolderID - specifies the id of the parent folder for which the folder tree is to be obtained</param>
        /// <param name="TreePostBackType">Specifies the context to determine what events the trees on the page can generate</param>
        /// <param name="TreeSelectionMode">Types of Selection Modes can be either Single,MultiSelect,NONE</param>
        /// <param name="TreeXmlDoc">In this case TreeXmlDoc is of type XmlDocument</param>
        /// <param name="GetExtractTemplateCount">Specifies whether the Extract Template count in the folder has to be retrived or not</param>
        /// <param name="GetOnDemand">GetOnDemand - Specifies whether the sub folders tree is to be obtained on demand or immediately</param>
        /// <returns>Return NULL on success, on failure will return string which contains error information</returns>
        public string GetExtractTemplateSubFolderTree(string ParentFolderID, string TreePostBackType,
                            string TreeSelectionMode, bool GetOnDemand, bool GetExtractTemplateCount, out XmlDocument TreeXmlDoc)
        {
            // This overload always excludes templates, icons, and drag and drop.
            return GetExtractTemplateSubFolderTree(ParentFolderID,
                                                    TreePostBackType,
                                                    TreeSelectionMode,
                                                    false,
                                                    false,
                                                    false,
                                                    GetOnDemand,
                                                    GetExtractTemplateCount,
                                                    out TreeXmlDoc);
        }

        /// <summary>
        /// Get sub folder tree of extract templates and sub folders for the specified folder
        /// </summary>
        /// <param name="ParentFolderID">ParentFolderID - specifies the id of the parent folder for which the folder tree is to be obtained</param>
        /// <param name="TreePostBackType">Specifies the context to determine what events the trees on the page can generate</param>
        /// <param name="TreeSelectionMode">Types of Selection Modes can be either Single,MultiSelect,NONE</param>
        /// <param name="IncludeExtractTemplates">IncludeExtractTemplates - Specifies whether to include Extract Templates or not</param>
        /// <param name="ShowIcons">ShowIcons - Specifies whether to show icons or not</param>
        /// <param name="EnableDragDrop">EnableDragDrop - Specifies whether to DragDrop of file or folders upport enabled or not</param>
        /// <param name="GetOnDemand">GetOnDemand - Specifies whether the sub folders tree is to be obtained on demand or immediately</param>
        /// <param name="GetExtractTemplateCount">GetExtractTemplateCount - Specifies whether the Extract Template count in the folder has to be retrived or not</param>
        /// <returns>Return NULL on success, on failure will return string which contains error information</returns>
        public string GetExtractTemplateSubFolderTree(string ParentFolderID, string TreePostBackType,
                                    string TreeSelectionMode, bool IncludeExtractTemplates, bool ShowIcons,
                                    bool EnableDragDrop, bool GetOnDemand, bool GetExtractTemplateCount, out XmlDocument TreeXmlDoc)
        {
            string strSQL = null;
            string strXml = null;
            string strExtractTemplateXml = null;

            XmlDocument SubFolderTreeXmlDoc = null;
            XmlDocument ExtractTemplateListXmlDoc = null;

            string strXsltFileName = null;
            XsltArgumentList Xslt_Arg = null;

            //// For Remove the Folder Level
            XmlElement FolderLevelNode = null;
            XmlElement FolderNode = null;
            int FolderLevel = -1;

            TreeXmlDoc = null;

            try
            {
                // On demand reads only the direct children of ParentFolderID; otherwise every
                // descendant is read.
                if (GetOnDemand)
                {
                    strSQL = FolderObject.GetFolderList(ParentFolderID, false, out strXml);
                }
                else
                {
                    strSQL = FolderObject.GetAllSubFolderList(ParentFolderID, false, out strXml);
                }

                if (strSQL == null)
                {
                    SubFolderTreeXmlDoc = new XmlDocument();
                    SubFolderTreeXmlDoc.LoadXml(strXml);

                    if (!GetOnDemand)
                    {
                        // The parent folder is found in the list by matching its FOLDERID text.
                        // The ID is placed inside single quotes in the XPath, so an ID containing
                        // a quote breaks the expression.
                        FolderNode = (XmlElement) SubFolderTreeXmlDoc.SelectSingleNode("FOLDERCOLLECTION/FOLDER[FOLDERID='" + ParentFolderID + "']");
                        if (FolderNode != null)
                        {
                            FolderLevelNode = (XmlElement) FolderNode.SelectSingleNode("FOLDERLEVEL");
                            if (FolderLevelNode != null)
                            {
                                // The tree level starts one below the parent. For example, a
                                // parent at FOLDERLEVEL 2 gives Level 3. On-demand reads keep the
                                // initial value -1.
                                FolderLevel = int.Parse(FolderLevelNode.InnerText) + 1;
                            }
                            FolderLevelNode.ParentNode.RemoveChild(FolderLevelNode);
                        }
                    }

                    if (IncludeExtractTemplates)
                    {
                        strSQL = ExtractTemplateObject.GetExtractTemplateList(ParentFolderID, out strExtractTemplateXml);

                        if (strSQL == null)
                        {
                            ExtractTemplateListXmlDoc = new XmlDocument();
                            ExtractTemplateListXmlDoc.LoadXml(strExtractTemplateXml);

                            if (SubFolderTreeXmlDoc != null && ExtractTemplateListXmlDoc != null)
                            {
                                // Template entries are appended inside the root element of the
                                // folder list, so folders and templates go through the stylesheet
                                // as siblings.
                                SubFolderTreeXmlDoc.FirstChild.InnerXml = (SubFolderTreeXmlDoc.FirstChild.InnerXml + ExtractTemplateListXmlDoc.FirstChild.InnerXml);
                            }
                            else if (ExtractTemplateListXmlDoc != null)
                            {
                                // This branch takes the template list as the whole tree only when
                                // there is no folder document.
                                SubFolderTreeXmlDoc = ExtractTemplateListXmlDoc;
                            }
                        }
                    }

                    strXsltFileName = ALSolutionCommon.GetXSLTPath(TenantName, SolutionName) + "ExtractTemplateTree.xslt";

                    Xslt_Arg = new XsltArgumentList();
                    Xslt_Arg.AddParam("TenantName", "", TenantName);
                    Xslt_Arg.AddParam("PostbackType", "", TreePostBackType);
                    Xslt_Arg.AddParam("SelectionMode", "", TreeSelectionMode);
                    Xslt_Arg.AddParam("GetOnDemand", "", GetOnDemand.ToString());
                    Xslt_Arg.AddParam("UseIcons", "", ShowIcons.ToString());
                    Xslt_Arg.AddParam("ThemeName", "", ThemeName);
                    Xslt_Arg.AddParam("EnableDragDrop", "", EnableDragDrop.ToString());
                    Xslt_Arg.AddParam("Level", "", FolderLevel.ToString());
                    Xslt_Arg.AddParam("DisplayExtractTemplateCount", "", GetExtractTemplateCount.ToString());
                    

                    strSQL = Helper.XsltTransformation(ref SubFolderTreeXmlDoc, strXsltFileName, Xslt_Arg, out TreeXmlDoc);
                }

                return strSQL;
            }
            catch (Exception ex)
            {
                return Helper.PrepareExceptionErrorXML(ex, "GetExtractTemplateSubFolderTree");
            }
        }
        #endregion Generate Extract Template Management Tree

        #region Private Methods

        /// <summary>
        /// Reads the engine's template XML into the values needed to recreate that template through
        /// CreateCognitoExtractTemplate. Any element missing under TABLECOLLECTION/TEMPLATE leaves
        /// its default from the block below. If TEMPLATE itself is missing, every output keeps its
        /// default and ExtractTemplateDetailsXml stays null.
        /// </summary>
        private void GetCognitoExtractTemplateDetails(string str_ExtractTemplateXML, out string str_DeliveryMode, out string str_FileFormat, out string str_Delimeter, out string str_EnclosingChar, out string FileExtension, out string FileSplitBy, out int FileSplitCount, out int FileNameConventionID, out string str_DBConnection, out bool b_AppendData, out long l_EmailServer, out string str_EmailDataColumn, out string OutputFilePath, out string ToEmailAddress, out string ExtractTemplateDetailsXml)
        {
            string str = null;
            string strEmailServerID = null;
            XPathDocument xDoc = null;
            XPathNavigator xTableNavigaor = null;
            XPathNavigator xTemplate = null;
            XPathNavigator xPathNavigator = null;

            str_DeliveryMode = null;
            str_FileFormat = null;
            str_Delimeter = null;
            str_EnclosingChar = null;
            str_DBConnection = null;
            // Defaults when the element is absent: data is appended (true), the e-mail server ID
            // is 1, the file name convention ID is 1, and the split count is 0.
            b_AppendData = true;
            str_EmailDataColumn = null;
            ExtractTemplateDetailsXml = null;
            l_EmailServer = 1;
            OutputFilePath = null;
            ToEmailAddress = null;
            FileSplitBy = null;
            FileSplitCount = 0;
            FileExtension = null;
            FileNameConventionID = 1;
            xDoc = new XPathDocument(new System.IO.StringReader(str_ExtractTemplateXML));
            xTableNavigaor = xDoc.CreateNavigator();
            xTemplate = xTableNavigaor.SelectSingleNode("TABLECOLLECTION/TEMPLATE");
            if (xTemplate != null)
            {
                xPathNavigator = xTemplate.SelectSingleNode("DESTINATION");
                if (xPathNavigator != null)
                {
                    // The engine stores DESTINATION as a number, and it is turned into the enum
                    // member name so that CopyExtractTemplate can Enum.Parse it back. For example,
                    // "2" gives "Email". A number that is not a defined member gives null from
                    // Enum.GetName, and the later Enum.Parse then throws.
                    str_DeliveryMode = Enum.GetName(typeof(DeliveryMode), Convert.ToInt32(xPathNavigator.Value));
                }
                xPathNavigator = xTemplate.SelectSingleNode("FILEFORMAT");
                if (xPathNavigator != null)
                {
                    // FILEFORMAT works the same way as DESTINATION: "0" gives "Delimited" and "1"
                    // gives "Xml".
                    str_FileFormat = Enum.GetName(typeof(FileFormat), Convert.ToInt32(xPathNavigator.Value));
                }
                xPathNavigator = xTemplate.SelectSingleNode("FILEFIELDDELIMITER");
                if (xPathNavigator != null)
                {
                    str_Delimeter = xPathNavigator.Value;
                }
                xPathNavigator = xTemplate.SelectSingleNode("FILEENCLOSINGCHARACTER");
                if (xPathNavigator != null)
                {
                    str_EnclosingChar = xPathNavigator.Value;
                }
                xPathNavigator = xTemplate.SelectSingleNode("FILESPLITBY");
                if (xPathNavigator != null)
                {
                    FileSplitBy = xPathNavigator.Value;
                }
                xPathNavigator = xTemplate.SelectSingleNode("FILESPLITCOUNT");
                // An empty FILESPLITCOUNT keeps the default 0 rather than reaching
                // Convert.ToInt32, which would throw on "".
                if (xPathNavigator != null && xPathNavigator.Value != "")
                {
                    FileSplitCount = Convert.ToInt32(xPathNavigator.Value);
                }
                xPathNavigator = xTemplate.SelectSingleNode("FILENAMEID");
                // An empty FILENAMEID keeps the default 1 for the same reason.
                if (xPathNavigator != null && xPathNavigator.Value != "")
                {
                    FileNameConventionID = Convert.ToInt32(xPathNavigator.Value);
                }
                xPathNavigator = xTemplate.SelectSingleNode("FILEEXTENSION");
                if (xPathNavigator != null)
                {
                    FileExtension = xPathNavigator.Value;
                }
                // The database connection is always returned as an empty string once a TEMPLATE
                // element exists. It is never read from the XML.
                str_DBConnection = "";
                xPathNavigator = xTemplate.SelectSingleNode("FILEOPENMETHOD");
                if (xPathNavigator != null)
                {
                    str = xPathNavigator.Value;
                    // Only the text "FALSE", in any letter case, turns appending off. Any other
                    // value, including an empty one, keeps the default true.
                    if (str.ToUpper().Equals("FALSE"))
                    {
                        b_AppendData = false;
                    }
                }
                xPathNavigator = xTemplate.SelectSingleNode("EMAILSERVERID");
                if (xPathNavigator != null)
                {
                    strEmailServerID = xPathNavigator.Value;
                    // An empty EMAILSERVERID keeps the default 1. A value that is not a whole
                    // number makes long.Parse throw out of this method.
                    if (!string.IsNullOrEmpty(strEmailServerID))
                    {
                        l_EmailServer = long.Parse(strEmailServerID);
                    }
                }
                xPathNavigator = xTemplate.SelectSingleNode("EMAILCOLUMN");
                if (xPathNavigator != null)
                {
                    str_EmailDataColumn = xPathNavigator.Value;
                }
                xPathNavigator = xTemplate.SelectSingleNode("OUTPUTFILEPATH");
                if (xPathNavigator != null)
                {
                    OutputFilePath = xPathNavigator.Value;
                }
                xPathNavigator = xTemplate.SelectSingleNode("TOEMAILADDRESS");
                if (xPathNavigator != null)
                {
                    ToEmailAddress = xPathNavigator.Value;
                }

                xPathNavigator = xTemplate.SelectSingleNode("STREAMS");
                // Mark the stream and its columns with Operation='Create' so that the copy is created as new
                if (xPathNavigator != null)
                {
                    XmlDocument ExtractTemplateDoc = new XmlDocument();
                    ExtractTemplateDoc.LoadXml(xPathNavigator.OuterXml);
                    // Only the first STREAM is marked; the COLUMN loop below covers the columns of
                    // every stream.
                    XmlElement EntityNode = (XmlElement)ExtractTemplateDoc.SelectSingleNode("STREAMS/STREAM");

                    if (EntityNode != null)
                    {
                        EntityNode.SetAttribute("Operation", "Create");
                    }
                    XmlNodeList AttributeNodeList = ExtractTemplateDoc.SelectNodes("STREAMS/STREAM/COLUMNS/COLUMN");
                    foreach (XmlNode AttributeNode in AttributeNodeList)
                    {
                        XmlElement AttributeElement = (XmlElement)AttributeNode;
                        AttributeElement.SetAttribute("Operation", "Create");

                        // The engine's DBCOLUMNINCLUDELENGTH text is recoded as a DBINCLUDELENGTH
                        // child with "1" for "TRUE" in any case and "0" for anything else. Columns
                        // without DBCOLUMNINCLUDELENGTH get no DBINCLUDELENGTH element.
                        if (AttributeNode.SelectSingleNode("DBCOLUMNINCLUDELENGTH") != null)
                        {
                            XmlElement DBIncludeLengthElement = ExtractTemplateDoc.CreateElement("DBINCLUDELENGTH");

                            if (AttributeNode.SelectSingleNode("DBCOLUMNINCLUDELENGTH").InnerText.ToUpper() == "TRUE")
                            {
                                DBIncludeLengthElement.InnerText = "1";
                                AttributeNode.AppendChild(DBIncludeLengthElement);
                            }
                            else
                            {
                                DBIncludeLengthElement.InnerText = "0";
                                AttributeNode.AppendChild(DBIncludeLengthElement);
                            }
                        }
                    }
                    // This returns the whole rewritten STREAMS element, which CopyExtractTemplate
                    // passes on as the column configuration of the new engine template.
                    ExtractTemplateDetailsXml = ExtractTemplateDoc.OuterXml;
                }
            }
        }

        #endregion End of Private Methods
    }
}
