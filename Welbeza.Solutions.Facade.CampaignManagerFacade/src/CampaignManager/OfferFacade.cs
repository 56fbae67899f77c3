using System.Collections.Generic;
using Welbeza.Solutions.Facade.CommonFacade;
using Welbeza.Solutions.Facade.CampaignManagerFacade.Common;
using Welbeza.Solutions.Facade.CampaignManagerFacade.CognitoDataAccess;
using System.Text;
using AccessCode = Welbeza.Solutions.Facade.CampaignManagerFacade.CampaignManager.AccessCode;

namespace Welbeza.Solutions.Facade.CampaignManagerFacade.CampaignManager
{
    public class OfferFacade : BaseFacade
    {
        // Define constants for RAF specific stuff in code. Cannto use DataConfiguration since the entity being passed may not
        // always be OFFER but child entities of OFFER too
        private const string DefaultAccessString = "1000";
        private const string CognitoOfferFolderPreFix = "F";
        private const string CognitoOfferFolderType = "8";
        private const string CognitoOfferTreeRootFolderID = "C1OFFER";
        private const string CognitoOfferTreeRootFolderName = "Marketing Offers";

        // Offer Folder hierarchy type
        public const string OfferFolderTreeType = "OFFERTREE";
        public const string OfferFolderRootFolderName = "Marketing Offers";

        Offer CognitoOfferObject = null;
        Folder CognitoFolderObject = null;
        Manager CognitoManagerObject = null;
        Welbeza.Solutions.Facade.CampaignManagerFacade.Common.Helper HelperObj = null;
        Welbeza.Solutions.Facade.CampaignManagerFacade.DataAccess.Offer OfferObject = null;
        Welbeza.Solutions.Facade.CampaignManagerFacade.DataAccess.Folder FolderObject = null;
        Welbeza.Solutions.Facade.CampaignManagerFacade.DataAccess.Treatment TreatmentObj = null;


        private OfferSettings m_OfferSettings = null;
        public OfferSettings OfferSettings
        {
            get
            {
                if (m_OfferSettings == null)
                {
                    m_OfferSettings = new OfferSettings(this.TenantName, this.SolutionName);
                }
                return m_OfferSettings;
            }
        }

        public OfferFacade(string SessionID, string UserID, string TenantName, string CurrentLanguage, string SolutionName, string ThemeName)
            : base(SessionID, UserID, TenantName, CurrentLanguage, SolutionName, ThemeName)
        {
            if (Welbeza.Solutions.Facade.CampaignManagerFacade.Common.Helper.IsCampaignManagerSupported())
            {
                CognitoOfferObject = new Welbeza.Solutions.Facade.CampaignManagerFacade.CognitoDataAccess.Offer(SessionID, UserID, TenantName, CurrentLanguage);
                CognitoFolderObject = new Welbeza.Solutions.Facade.CampaignManagerFacade.CognitoDataAccess.Folder(SessionID, UserID, TenantName, CurrentLanguage);
                CognitoManagerObject = new Welbeza.Solutions.Facade.CampaignManagerFacade.CognitoDataAccess.Manager(SessionID, UserID, TenantName, CurrentLanguage);
            }
            HelperObj = new Welbeza.Solutions.Facade.CampaignManagerFacade.Common.Helper(SessionID, UserID, TenantName, CurrentLanguage);
            OfferObject = new Welbeza.Solutions.Facade.CampaignManagerFacade.DataAccess.Offer(SessionID, UserID, TenantName, CurrentLanguage, SolutionName);
            FolderObject = new Welbeza.Solutions.Facade.CampaignManagerFacade.DataAccess.Folder(SessionID, UserID, TenantName, CurrentLanguage);
        }

        #region Cognito methods

        /// <summary>
        /// Common function to create Cognito Marketing Offer Folder
        /// </summary>
        /// <param name="CognitoOfferFolderName">Name of the new Cognito Marketing Offer Folder to create</param>
        /// <param name="ParentFolderID">ID of the parent folder</param>
        /// <param name="CognitoFolderID">newly created Cognito Marketing Offer Folder ID</param>
        /// <returns>null if success</returns>
        private string CreateCognitoOfferFolder(string CognitoOfferFolderName, string ParentFolderID, out string CognitoFolderID)
        {
            string ErrorXML = null;
            CognitoFolderID = null;

            try
            {
                ErrorXML = CognitoFolderObject.CreateFolder(CognitoOfferFolderName, ParentFolderID, CognitoOfferFolderType, out CognitoFolderID);

                return ErrorXML;
            }
            catch (System.Exception Ex)
            {
                return Welbeza.Solutions.Facade.CampaignManagerFacade.Common.Helper.PrepareExceptionErrorXML(Ex, "CreateCognitoOfferFolder");
            }
        }

        /// <summary>
        /// Common function to update Cognito Marketing Offer Folder
        /// </summary>
        /// <param name="NewCognitoOfferFolderName">Name of the new Cognito Marketing Offer Folder to update</param>
        /// <param name="CognitoFolderID">Cognito Marketing Offer Folder ID to update</param>
        /// <returns>null if success</returns>
        private string UpdateCognitoOfferFolder(string NewCognitoOfferFolderName, string CognitoFolderID)
        {
            string ErrorXML = null;

            try
            {
                ErrorXML = CognitoFolderObject.UpdateFolder(CognitoFolderID, NewCognitoOfferFolderName, CognitoOfferFolderType);

                return ErrorXML;
            }
            catch (System.Exception Ex)
            {
                return Welbeza.Solutions.Facade.CampaignManagerFacade.Common.Helper.PrepareExceptionErrorXML(Ex, "UpdateCognitoOfferFolder");
            }
        }

        /// <summary>
        /// Common function to delete Cognito Marketing Offer Folder
        /// </summary>
        /// <param name="CognitoFolderID">ID of Cognito Marketing Offer Folder to delete</param>
        /// <returns>null if success</returns>
        private string DeleteCognitoOfferFolder(string CognitoFolderID)
        {
            string ErrorXML = null;

            try
            {
                ErrorXML = CognitoFolderObject.DeleteFolder(CognitoFolderID, CognitoOfferFolderType);

                return ErrorXML;
            }
            catch (System.Exception Ex)
            {
                return Welbeza.Solutions.Facade.CampaignManagerFacade.Common.Helper.PrepareExceptionErrorXML(Ex, "DeleteCognitoOfferFolder");
            }
        }

        /// <summary>
        /// Common function to create Cognito Offer
        /// </summary>
        /// <param name="CognitoOfferName">Name of the new Cognito Offer to create</param>
        /// <param name="CognitoOfferDescription">Description of the new Cognito Offer to create</param>
        /// <param name="FolderID">Folder ID of the new Cognito Offer</param>
        /// <param name="CognitoOfferID">newly created Cognito Offer ID</param>
        /// <returns>null if success</returns>
        private string CreateCognitoOffer(string CognitoOfferName, string CognitoOfferDescription, string FolderID, out string CognitoOfferID)
        {
            string ErrorXML = null;
            CognitoOfferID = null;

            try
            {
                FolderID = CognitoOfferFolderPreFix + FolderID;
                ErrorXML = CognitoOfferObject.CreateOffer(CognitoOfferName, CognitoOfferDescription, FolderID, out CognitoOfferID);

                return ErrorXML;
            }
            catch (System.Exception Ex)
            {
                return Welbeza.Solutions.Facade.CampaignManagerFacade.Common.Helper.PrepareExceptionErrorXML(Ex, "CreateCognitoOffer");
            }
        }

        /// <summary>
        /// Common function to update Cognito Offer
        /// </summary>
        /// <param name="CognitoOfferID">ID of the Cognito Offer to update</param>
        /// <param name="CognitoOfferName">Name of the Cognito Offer to update</param>
        /// <param name="CognitoOfferDescription">Description of the Cognito Offer to update</param>
        /// <param name="FolderID">Folder ID of the Cognito Offer to update</param>
        /// <returns>null if success</returns>
        private string UpdateCognitoOffer(string CognitoOfferID, string CognitoOfferName, string CognitoOfferDescription, string FolderID)
        {
            string ErrorXML = null;

            try
            {
                FolderID = CognitoOfferFolderPreFix + FolderID;
                ErrorXML = CognitoOfferObject.UpdateOffer(CognitoOfferID, CognitoOfferName, CognitoOfferDescription, FolderID);

                return ErrorXML;
            }
            catch (System.Exception Ex)
            {
                return Welbeza.Solutions.Facade.CampaignManagerFacade.Common.Helper.PrepareExceptionErrorXML(Ex, "UpdateCognitoOffer");
            }
        }

        /// <summary>
        /// Common function to delete Cognito Offer
        /// </summary>
        /// <param name="CognitoOfferID">ID of the Cognito Offer to delete</param>
        /// <returns>null if success</returns>
        private string DeleteCognitoOffer(string CognitoOfferID)
        {
            string ErrorXML = null;

            try
            {
                ErrorXML = CognitoOfferObject.DeleteOffer(CognitoOfferID);

                return ErrorXML;
            }
            catch (System.Exception Ex)
            {
                return Welbeza.Solutions.Facade.CampaignManagerFacade.Common.Helper.PrepareExceptionErrorXML(Ex, "DeleteCognitoOffer");
            }
        }

        /// <summary>
        /// Common function to get Cognito Offer
        /// </summary>
        /// <param name="CognitoOfferID">ID of the Cognito Offer to get</param>
        /// <param name="OfferXmlDoc">Output OFFER xml doc </param>
        /// <returns>null if success</returns>
        private string GetCognitoOfferByID(string CognitoOfferID, out System.Xml.XmlDocument OfferXmlDoc)
        {
            string ErrorXML = null;
            string OfferXML = null;
            OfferXmlDoc = null;

            try
            {
                ErrorXML = CognitoOfferObject.GetOfferByID(CognitoOfferID, out OfferXML);

                return ErrorXML;
            }
            catch (System.Exception Ex)
            {
                return Welbeza.Solutions.Facade.CampaignManagerFacade.Common.Helper.PrepareExceptionErrorXML(Ex, "GetCognitoOfferByID");
            }
        }

        #endregion

        #region Offer methods

        /// <summary>
        /// Public method that gets specified Offer information in CognitoSchema for the specified OfferID
        /// </summary>
        /// <param name="OfferID">ID of Offer to get</param>
        /// <param name="GetOfferFolderDetails">Flags whether to get OfferFolder details.</param>
        /// <param name="OfferXmlDoc">Offer Xml document to return</param>
        /// <returns>null if success</returns>
        public string GetOfferByID(string OfferID, bool GetOfferFolderDetails, out System.Xml.XmlDocument OfferXmlDoc)
        {
            string ErrorXML = null;
            string OfferXML = null;
            OfferXmlDoc = null;

            try
            {
                ErrorXML = OfferObject.GetOfferByID(OfferID, GetOfferFolderDetails, false, out OfferXML);
                if (ErrorXML == null)
                {
                    OfferXmlDoc = new System.Xml.XmlDocument();
                    OfferXmlDoc.LoadXml(OfferXML);
                }

                return ErrorXML;
            }
            catch (System.Exception Ex)
            {
                return Welbeza.Solutions.Facade.CampaignManagerFacade.Common.Helper.PrepareExceptionErrorXML(Ex, "GetOfferByID");
            }
        }

        /// <summary>
        /// Public method to create Offer in CognitoSchema & OfferSchema
        /// </summary>
        /// <param name="OfferName">Name of Offer to create</param>
        /// <param name="OfferDescription">Description of Offer to create</param>
        /// <param name="FolderID">Folder ID of Offer to create</param>
        /// <param name="OfferInputXml">Offer input xml with all details for creation</param>
        /// <returns>null if success</returns>
        public string CreateOffer(string OfferName, string OfferDescription, string FolderID, ref string OfferInputXml, bool CreateInCognitoSystem, out string OfferID)
        {
            string ErrorXML = null;
            string CognitoFolderID = null;
            string CognitoOfferID = null;
            OfferID = null;

            try
            {
                if (CreateInCognitoSystem)
                {
                    ErrorXML = FolderObject.GetCognitoFolderID(FolderID, out CognitoFolderID);
                    if (ErrorXML != null || string.IsNullOrEmpty(CognitoFolderID))
                    {
                        return Welbeza.Solutions.Facade.CampaignManagerFacade.Common.Helper.PrepareErrorXML("<ERROR>Cognito Folder is not associated with this folder</ERROR>", "CreateOffer");
                    }

                    ErrorXML = CreateCognitoOffer(OfferName, OfferDescription, CognitoFolderID, out CognitoOfferID);
                    if (ErrorXML == null)
                    {
                        OfferInputXml = OfferInputXml.Replace("</OFFER>", "<OFFERCOGNITOOFFERID>" + CognitoOfferID + "</OFFERCOGNITOOFFERID></OFFER>");
                    }
                }

                #region Create Offer in 'OFFER' Schema

                if (ErrorXML == null)
                {
                    OfferInputXml = OfferInputXml.Replace("</OFFER>", "<FOLDER_OFFER TYPE='RELATION' DISASSOCIATE='FALSE' PARENTID='TRUE'>" + FolderID + "</FOLDER_OFFER></OFFER>");
                    ErrorXML = OfferObject.CreateOffer(ref OfferInputXml, out OfferID);

                    // Roll back changes in CognitoSchema if error occurs
                    if (ErrorXML != null)
                    {
                        DeleteCognitoOffer(CognitoOfferID);
                    }
                    else
                    {
                        ErrorXML = UpdateOfferFolderOfferCount(FolderID);
                    }
                }

                #endregion

                return ErrorXML;
            }
            catch (System.Exception Ex)
            {
                return Welbeza.Solutions.Facade.CampaignManagerFacade.Common.Helper.PrepareExceptionErrorXML(Ex, "CreateOffer");
            }
        }

        /// <summary>
        /// Public method to update Offer in CognitoSchema & OfferSchema
        /// </summary>
        /// <param name="OfferID">Offer ID to update</param>
        /// <param name="OfferName">Name of Offer to update</param>
        /// <param name="OfferDescription">Description of Offer to update</param>
        /// <param name="FolderID">New folder ID of Offer. Pass current parent folder ID of Offer to ignore offer-folder moving</param>
        /// <param name="OfferInputXml">Offer input xml with all details for updation</param>
        /// <returns>null if success</returns>
        public string UpdateOffer(string OfferID, string OfferName, string OfferDescription, string FolderID, ref string OfferInputXml)
        {
            string ErrorXML = null;
            string CognitoFolderID = null;
            string CognitoOfferID = null;
            string OffeFolderParentID = null;
            bool bOfferFolderMove = false;
            string OfferInputXmlTemp = null;

            try
            {
                ErrorXML = OfferObject.GetOfferFolderID(OfferID, out OffeFolderParentID);
                if (ErrorXML == null && !string.IsNullOrEmpty(OffeFolderParentID))
                {
                    if (OffeFolderParentID != FolderID)
                    {
                        bOfferFolderMove = true;
                    }
                }

                ErrorXML = FolderObject.GetCognitoFolderID(FolderID, out CognitoFolderID);
                if (ErrorXML == null && !string.IsNullOrEmpty(CognitoFolderID))
                {
                    ErrorXML = OfferObject.GetCognitoOfferID(OfferID, out CognitoOfferID);
                }

                if (ErrorXML == null && !string.IsNullOrEmpty(CognitoOfferID))
                {
                    ErrorXML = UpdateCognitoOffer(CognitoOfferID, OfferName, OfferDescription, CognitoFolderID);
                }

                if (ErrorXML == null)
                {
                    if (bOfferFolderMove)
                    {
                        OfferInputXmlTemp = OfferInputXml.Replace("</OFFER>", "<FOLDER_OFFER TYPE='RELATION' DISASSOCIATE='FALSE' PARENTID='TRUE'>" + FolderID + "</FOLDER_OFFER></OFFER>");
                        ErrorXML = OfferObject.UpdateOffer(ref OfferInputXmlTemp);

                        if (ErrorXML == null)
                        {
                            OfferInputXmlTemp = OfferInputXml.Replace("</OFFER>", "<FOLDER_OFFER TYPE='RELATION' DISASSOCIATE='TRUE' PARENTID='FALSE'>" + OffeFolderParentID + "</FOLDER_OFFER></OFFER>");
                            ErrorXML = OfferObject.UpdateOffer(ref OfferInputXmlTemp);
                        }
                    }
                    else
                    {
                        ErrorXML = OfferObject.UpdateOffer(ref OfferInputXml);
                    }
                }

                return ErrorXML;
            }
            catch (System.Exception Ex)
            {
                return Welbeza.Solutions.Facade.CampaignManagerFacade.Common.Helper.PrepareExceptionErrorXML(Ex, "UpdateOffer");
            }
        }

        /// <summary>
        /// Public method to delete Offer from CognitoSchema & OfferSchema
        /// </summary>
        /// <param name="OfferID">Offer ID to delete</param>
        /// <returns>null if success</returns>
        public string DeleteOffer(string OfferID)
        {
            string ErrorXML = null;
            string CognitoOfferID = null;
            string OffeFolderParentID = null;
            string InputXml = null;

            try
            {
                ErrorXML = OfferObject.GetCognitoOfferID(OfferID, out CognitoOfferID);
                if (ErrorXML == null && !string.IsNullOrEmpty(CognitoOfferID))
                {
                    ErrorXML = DeleteCognitoOffer(CognitoOfferID);
                }

                if (ErrorXML == null)
                {
                    OfferObject.GetOfferFolderID(OfferID, out OffeFolderParentID);

                    InputXml = "<OFFER><OFFERID>" + OfferID + "</OFFERID></OFFER>";
                    ErrorXML = OfferObject.DeleteOffer(ref InputXml);

                    if (ErrorXML == null && OffeFolderParentID != null)
                    {
                        ErrorXML = UpdateOfferFolderOfferCount(OffeFolderParentID);
                    }
                }

                return ErrorXML;
            }
            catch (System.Exception Ex)
            {
                return Welbeza.Solutions.Facade.CampaignManagerFacade.Common.Helper.PrepareExceptionErrorXML(Ex, "DeleteOffer");
            }
        }

        /// <summary>
        /// Public method to get Cognito Offer ID for the OfferID in OfferSchema
        /// </summary>
        /// <param name="OfferID">Offer ID</param>
        /// <param name="CognitoOfferID"></param>
        /// <returns></returns>
        public string GetCognitoOfferID(string OfferID, out string CognitoOfferID)
        {
            return OfferObject.GetCognitoOfferID(OfferID, out CognitoOfferID);
        }

        /// <summary>
        /// Public method to copy Offer in CognitoSchema & OfferSchema
        /// </summary>
        /// <param name="SourceOfferID">Source Offer ID</param>
        /// <param name="OfferName">Name of Offer to create</param>
        /// <param name="OfferDescription">Description of Offer to create</param>
        /// <param name="FolderID">Folder ID of Offer to create</param>
        /// <param name="OfferInputXml">Offer input xml with all details for copying</param>
        /// <param name="CopyOfferEntityConfigXml">Offer Copy Configuration with list of entities to copy</param>
        /// <returns>null if success</returns>
        public string CopyOffer(string SourceOfferID, string OfferName, string OfferDescription, string FolderID, ref string NewOfferInputXml, string CopyOfferEntityConfigXml, bool CreateInCognitoSystem, out string OfferID)
        {
            string ErrorXML = null;
            string CognitoFolderID = null;
            string CognitoOfferID = null;
            OfferID = null;

            try
            {
                if (CreateInCognitoSystem)
                {
                    ErrorXML = FolderObject.GetCognitoFolderID(FolderID, out CognitoFolderID);
                    if (ErrorXML != null || string.IsNullOrEmpty(CognitoFolderID))
                    {
                        return Welbeza.Solutions.Facade.CampaignManagerFacade.Common.Helper.PrepareErrorXML("<ERROR>Cognito Folder is not associated with this folder</ERROR>", "CopyOffer");
                    }

                    ErrorXML = CreateCognitoOffer(OfferName, OfferDescription, CognitoFolderID, out CognitoOfferID);
                    if (ErrorXML == null)
                    {
                        NewOfferInputXml = NewOfferInputXml.Replace("</OFFER>", "<OFFERCOGNITOOFFERID>" + CognitoOfferID + "</OFFERCOGNITOOFFERID></OFFER>");
                    }
                }

                #region Create Offer in 'OFFER' Schema

                if (ErrorXML == null)
                {
                    ErrorXML = OfferObject.CopyOffer(SourceOfferID, ref NewOfferInputXml, CopyOfferEntityConfigXml, out OfferID);

                    // Roll back changes in CognitoSchema if error occurs
                    if (ErrorXML != null)
                    {
                        DeleteCognitoOffer(CognitoOfferID);
                    }
                    else
                    {
                        ErrorXML = UpdateOfferFolderOfferCount(FolderID);
                    }
                }

                #endregion

                return ErrorXML;
            }
            catch (System.Exception Ex)
            {
                return Welbeza.Solutions.Facade.CampaignManagerFacade.Common.Helper.PrepareExceptionErrorXML(Ex, "CopyOffer");
            }
        }

        #endregion

        #region Offer Folder methods

        /// <summary>
        /// Public method to create Offer Folder in CognitoSchema & OfferSchema
        /// </summary>
        /// <param name="OfferFolderName">Name of the folder to create</param>
        /// <param name="ParentFolderID">Parent Folder ID</param>
        /// <param name="FolderInputXml">Folder input xml with all details for creation</param>
        /// <param name="FolderID">FolderId of newly created folder </param>
        /// <returns>null if success</returns>
        public string CreateOfferFolder(string OfferFolderName, string ParentFolderID, ref string FolderInputXml, bool CreateInCognitoSystem, out string FolderID)
        {
            string ErrorXML = null;
            string CognitoParentFolderID = null;
            string CognitoFolderID = null;
            FolderID = null;

            try
            {
                if (CreateInCognitoSystem)
                {
                    ErrorXML = FolderObject.GetCognitoFolderID(ParentFolderID, out CognitoParentFolderID);
                    if (ErrorXML != null || string.IsNullOrEmpty(CognitoParentFolderID))
                    {
                        return Welbeza.Solutions.Facade.CampaignManagerFacade.Common.Helper.PrepareErrorXML("<ERROR>Cognito Folder is not associated with this folder</ERROR>", "CreateOffer");
                    }

                    ErrorXML = CreateCognitoOfferFolder(OfferFolderName, CognitoParentFolderID, out CognitoFolderID);
                    if (ErrorXML == null)
                    {
                        FolderInputXml = FolderInputXml.Replace("</FOLDER>", "<FOLDERREFERENCEENTITYID>" + CognitoFolderID + "</FOLDERREFERENCEENTITYID></FOLDER>");
                    }
                }

                #region Create Folder in 'OFFER' Schema
                if (ErrorXML == null)
                {
                    ErrorXML = FolderObject.CreateFolder(ParentFolderID, ref FolderInputXml, out FolderID);

                    // Roll back changes in CognitoSchema if error occurs
                    if (ErrorXML != null)
                    {
                        DeleteCognitoOfferFolder(CognitoFolderID);
                    }
                }
                #endregion

                return ErrorXML;
            }
            catch (System.Exception Ex)
            {
                return Welbeza.Solutions.Facade.CampaignManagerFacade.Common.Helper.PrepareExceptionErrorXML(Ex, "CreateOfferFolder");
            }
        }

        /// <summary>
        /// Public method to update Offer Folder in CognitoSchema & OfferSchema
        /// </summary>
        /// <param name="NewOfferFolderName">New name of Offer Folder</param>
        /// <param name="FolderID">Offer Folder ID to update</param>
        /// <param name="FolderInputXml">Input Folder xml with OfferFolder details to update</param>
        /// <returns>null if success</returns>
        public string UpdateOfferFolder(string NewOfferFolderName, string FolderID, ref string FolderInputXml)
        {
            string ErrorXML = null;
            string CognitoFolderID = null;

            try
            {
                ErrorXML = FolderObject.GetCognitoFolderID(FolderID, out CognitoFolderID);
                if (ErrorXML == null && !string.IsNullOrEmpty(CognitoFolderID))
                {
                    ErrorXML = UpdateCognitoOfferFolder(NewOfferFolderName, CognitoFolderID);
                }

                if (ErrorXML == null)
                {
                    ErrorXML = FolderObject.UpdateFolder(ref FolderInputXml);
                }

                return ErrorXML;
            }
            catch (System.Exception Ex)
            {
                return Welbeza.Solutions.Facade.CampaignManagerFacade.Common.Helper.PrepareExceptionErrorXML(Ex, "UpdateOfferFolder");
            }
        }

        /// <summary>
        /// Public method to delete Offer Folder from CognitoSchema & OfferSchema
        /// </summary>
        /// <param name="FolderID">Offer Folder ID to delete folder</param>
        /// <returns>null if success</returns>
        public string DeleteOfferFolder(string FolderID)
        {
            string ErrorXML = null;
            string CognitoFolderID = null;
            string InputXml = null;

            try
            {
                ErrorXML = FolderObject.GetCognitoFolderID(FolderID, out CognitoFolderID);
                if (ErrorXML == null && !string.IsNullOrEmpty(CognitoFolderID))
                {
                    ErrorXML = DeleteCognitoOfferFolder(CognitoFolderID);
                }

                if (ErrorXML == null)
                {
                    InputXml = "<FOLDER><FOLDERID>" + FolderID + "</FOLDERID></FOLDER>";
                    ErrorXML = FolderObject.DeleteFolder(ref InputXml);
                }

                return ErrorXML;
            }
            catch (System.Exception Ex)
            {
                return Welbeza.Solutions.Facade.CampaignManagerFacade.Common.Helper.PrepareExceptionErrorXML(Ex, "DeleteOfferFolder");
            }
        }

        /// <summary>
        /// Public method to update OfferFolder in OfferSchema to account for any Offer addition or deletion
        /// All error will be supressed in this method
        /// </summary>
        /// <param name="OfferParentFolderID"></param>
        /// <returns></returns>
        public string UpdateOfferFolderOfferCount(string OfferParentFolderID)
        {
            string ErrorXML = null;

            StringBuilder sbInputXml = null;
            string InputXml = null;
            string SearchOutputXml = null;
            System.Xml.XmlDocument SearchOutputXmlDoc = null;

            try
            {
                #region Get offer search criteria xml

                sbInputXml = new StringBuilder();

                sbInputXml.AppendFormat(
                                        @"<SEARCH>
                                        <SESSIONINFO Language='{0}' TenantName='{1}' UserID='{2}' SessionID='{3}'/>
						                <TARGETOBJECT>OFFER</TARGETOBJECT>
						                <TARGETOBJECTTYPE>ENTITY</TARGETOBJECTTYPE>
                                        <THRESHOLD_COUNT>0</THRESHOLD_COUNT>
						                <TARGETENTITY>
							                <FILTERLIST>
								                <FILTER>
									                <EXPRESSION>FOLDERID</EXPRESSION>
									                <OPERATOR>EQUALTO</OPERATOR>
									                <EXPRESSIONVALUE>{4}</EXPRESSIONVALUE>
									                <ISCASESENSITIVE>False</ISCASESENSITIVE>
                                                    <RELATIONSHIPNAME IsParent='TOPDOWN'>FOLDER_OFFER</RELATIONSHIPNAME>
								                </FILTER>
							                </FILTERLIST>
						                </TARGETENTITY>
					                </SEARCH>",
                                        CurrentLanguage, TenantName, UserID, SessionID, System.Security.SecurityElement.Escape(OfferParentFolderID));
                #endregion

                ErrorXML = HelperObj.GetHierarchialData(sbInputXml.ToString(), out SearchOutputXml);
                if (ErrorXML != null)
                {
                    SearchOutputXmlDoc = new System.Xml.XmlDocument();
                    SearchOutputXmlDoc.LoadXml(ErrorXML);

                    InputXml = @"<FOLDER>
                                    <FOLDERID>" + OfferParentFolderID + @"</FOLDERID>
                                    <FOLDERITEMCOUNT>" + SearchOutputXmlDoc.DocumentElement.SelectSingleNode("ERRORINFORMATION/SEARCHRESULT_COUNT").InnerText + @"</FOLDERITEMCOUNT>
                                  </FOLDER>";
                    ErrorXML = FolderObject.UpdateFolder(ref InputXml);
                }
                else
                {
                    InputXml = @"<FOLDER>
                                    <FOLDERID>" + OfferParentFolderID + @"</FOLDERID>
                                    <FOLDERITEMCOUNT>0</FOLDERITEMCOUNT>
                                  </FOLDER>";
                    ErrorXML = FolderObject.UpdateFolder(ref InputXml);
                }

                return ErrorXML;
            }
            catch (System.Exception Ex)
            {
                ErrorXML = Welbeza.Solutions.Facade.CampaignManagerFacade.Common.Helper.PrepareExceptionErrorXML(Ex, "UpdateOfferFolderOfferCount");

                return ErrorXML;
            }
        }

        /// <summary>
        /// Public method to get offer count in specified folder
        /// </summary>
        /// <param name="FolderID">Folder ID</param>
        /// <param name="GetGrossCount">Flags to get gross count</param>
        /// <returns>offer count in folder</returns>
        public int GetOfferFolderItemCount(string FolderID, bool GetGrossCount)
        {
            return FolderObject.GetFolderItemCount(FolderID, GetGrossCount);
        }

        /// <summary>
        /// Public method that returns OfferFolder information in Offer Schema for the specified OfferID
        /// </summary>
        /// <param name="OfferID">ID of Offer to get its Parent Folder</param>
        /// <param name="SearchOutputXmlDoc">Output OfferFolder Xml document to return</param>
        /// <returns>null if success</returns>
        public string GetOfferParentFolderByID(string OfferID, out System.Xml.XmlDocument SearchOutputXmlDoc)
        {
            string ErrorXML = null;
            string SearchOutputXml = null;
            SearchOutputXmlDoc = null;

            try
            {
                ErrorXML = OfferObject.GetOfferFolderByID(OfferID, out SearchOutputXml);
                if (ErrorXML == null)
                {
                    SearchOutputXmlDoc = new System.Xml.XmlDocument();
                    SearchOutputXmlDoc.LoadXml(SearchOutputXml);
                }

                return ErrorXML;
            }
            catch (System.Exception Ex)
            {
                return Welbeza.Solutions.Facade.CampaignManagerFacade.Common.Helper.PrepareExceptionErrorXML(Ex, "GetOfferParentFolderByID");
            }
        }

        public string GetOfferFolderByID(string FolderID, bool GetFolderConfiguration, out System.Xml.XmlDocument SearchOutputXmlDoc)
        {
            string ErrorXML = null;
            string SearchOutputXml = null;
            SearchOutputXmlDoc = null;

            try
            {
                ErrorXML = FolderObject.GetFolderByID(FolderID, GetFolderConfiguration, false, out SearchOutputXml);
                if (ErrorXML == null)
                {
                    SearchOutputXmlDoc = new System.Xml.XmlDocument();
                    SearchOutputXmlDoc.LoadXml(SearchOutputXml);
                }

                return ErrorXML;
            }
            catch (System.Exception Ex)
            {
                return Welbeza.Solutions.Facade.CampaignManagerFacade.Common.Helper.PrepareExceptionErrorXML(Ex, "GetOfferFolderByID");
            }
        }
        #endregion

        #region Offer Folder tree

        /// <summary>
        /// Method to get Offer Folder tree of the hierarchy type 'OFFERTREE'
        /// </summary>
        /// <param name="TreePostBackType">Post back type on folder tree</param>
        /// <param name="TreeSelectionMode">Folder tree view selection mode</param>
        /// <param name="GetOfferCount">Flags to include Offer count in tree node</param>
        /// <param name="CreateIfNotFound">Flags to create folder tree root, if not exists</param>
        /// <param name="TreeXmlDoc">Output Folder tree Xml Doc</param>
        /// <returns>null if success</returns>
        public string GetOfferFolderTreeHierarchy(string TreePostBackType, string TreeSelectionMode, bool GetOfferCount, bool CreateIfNotFound, out System.Xml.XmlDocument TreeXmlDoc)
        {
            string ErrorXML = null;
            string FolderHierarchyTypeListXml = null;
            System.Xml.XmlDocument FolderHierarchyTypeListDoc = null;

            string XslPath = null;
            System.Xml.Xsl.XsltArgumentList XsltArgList = null;

            TreeXmlDoc = null;

            try
            {
                ErrorXML = FolderObject.GetFolderHierarchyTypeList(OfferFolderTreeType, false, out FolderHierarchyTypeListXml);
                if (ErrorXML == null && !string.IsNullOrEmpty(FolderHierarchyTypeListXml))
                {
                    FolderHierarchyTypeListDoc = new System.Xml.XmlDocument();
                    FolderHierarchyTypeListDoc.LoadXml(FolderHierarchyTypeListXml);

                    // If tree is empty (no root offer folder), check for CreateIfNotFound flag
                    if (FolderHierarchyTypeListDoc.DocumentElement.ChildNodes.Count == 0)
                    {
                        if (CreateIfNotFound)
                        {
                            // Create offer folder tree root
                            ErrorXML = CreateOfferFoldeRoot();

                            // Get offer folder tree
                            if (ErrorXML == null)
                            {
                                ErrorXML = FolderObject.GetFolderHierarchyTypeList(OfferFolderTreeType, false, out FolderHierarchyTypeListXml);
                                if (ErrorXML == null && !string.IsNullOrEmpty(FolderHierarchyTypeListXml))
                                {
                                    FolderHierarchyTypeListDoc = new System.Xml.XmlDocument();
                                    FolderHierarchyTypeListDoc.LoadXml(FolderHierarchyTypeListXml);
                                }
                            }
                        }
                    }

                    if (FolderHierarchyTypeListDoc != null)
                    {
                        XslPath = ALSolutionCommon.GetXSLTPath(TenantName, SolutionName) + "OfferTree.xslt";

                        XsltArgList = new System.Xml.Xsl.XsltArgumentList();

                        XsltArgList.AddParam("TenantName", "", TenantName);
                        XsltArgList.AddParam("PostbackType", "", TreePostBackType);
                        XsltArgList.AddParam("SelectionMode", "", TreeSelectionMode);
                        XsltArgList.AddParam("GetOnDemand", "", "false");
                        XsltArgList.AddParam("UseIcons", "", "false");
                        XsltArgList.AddParam("ThemeName", "", ThemeName);
                        XsltArgList.AddParam("EnableDragDrop", "", "false");
                        XsltArgList.AddParam("Level", "", "0");
                        XsltArgList.AddParam("DisplayOfferCount", "", GetOfferCount.ToString());

                        ErrorXML = Welbeza.Solutions.Facade.CampaignManagerFacade.Common.Helper.XsltTransformation(ref FolderHierarchyTypeListDoc, XslPath, XsltArgList, out TreeXmlDoc);
                        if (ErrorXML == null && TreeXmlDoc != null)
                        {
                            ((System.Xml.XmlElement)TreeXmlDoc.DocumentElement.FirstChild).SetAttribute("GetDataOnDemand", "false");
                            ((System.Xml.XmlElement)TreeXmlDoc.DocumentElement.FirstChild).SetAttribute("Selectionmode", "None");
                            ((System.Xml.XmlElement)TreeXmlDoc.DocumentElement.FirstChild).SetAttribute("PostbackType", "Select");
                        }
                    }
                }

                return ErrorXML;
            }
            catch (System.Exception Ex)
            {
                return Welbeza.Solutions.Facade.CampaignManagerFacade.Common.Helper.PrepareExceptionErrorXML(Ex, "GetOfferFolderTreeHierarchy");
            }
        }

        /// <summary>
        /// Method to create Offer Folder tree root
        /// </summary>
        /// <returns>null if success</returns>
        private string CreateOfferFoldeRoot()
        {
            string ErrorXML = null;
            string InputXml = null;
            string RootFolderID = null;

            try
            {
                InputXml = @"<FOLDER>
                                    <FOLDERNAME>Marketing Offers</FOLDERNAME>
                                    <FOLDERHIERARCHYTYPE>OFFERTREE</FOLDERHIERARCHYTYPE>
                                    <FOLDERREFERENCEENTITYID>C1OFFER</FOLDERREFERENCEENTITYID>
                              </FOLDER>";
                ErrorXML = FolderObject.CreateFolder(null, ref InputXml, out RootFolderID);
            }
            catch (System.Exception Ex)
            {
                return Welbeza.Solutions.Facade.CampaignManagerFacade.Common.Helper.PrepareExceptionErrorXML(Ex, "CreateOfferFoldeRoot");
            }

            return ErrorXML;
        }

        /// <summary>
        /// Method to get Offer Folder tree root to display offers of its level, other sub folders are loaded on demand
        /// </summary>
        /// <param name="TreePostBackType">Post back type on folder tree</param>
        /// <param name="TreeSelectionMode">Folder tree view selection mode</param>
        /// <param name="GetOfferCount">Flags to include Segment count in tree node</param>
        /// <param name="CreateIfNotFound">Flags to create folder tree root, if not exists</param>
        /// <param name="TreeXmlDoc">Output Folder tree Xml Doc</param>
        /// <returns>null if success</returns>
        public string GetOfferFolderRootTree(string TreePostBackType, string TreeSelectionMode, bool GetOfferCount, bool CreateIfNotFound, out System.Xml.XmlDocument TreeXmlDoc)
        {
            return this.GetOfferFolderRootTree(TreePostBackType, TreeSelectionMode, false, false, false, false, GetOfferCount, CreateIfNotFound, out TreeXmlDoc);
        }

        /// <summary>
        /// Method to get Offer Folder tree root to display offers of its level, other sub folders are loaded on demand
        /// </summary>
        /// <param name="TreePostBackType">Post back type on folder tree</param>
        /// <param name="TreeSelectionMode">Folder tree view selection mode</param>
        /// <param name="IncludeOffers">Flags to include Offers as child node in tree node</param>
        /// <param name="ShowIcons">Flags to render icons in Offer Folder tree</param>
        /// <param name="EnableDragDrop">Flags to set the attribute which will helps in drag and drop of offers or sub folders</param>
        /// <param name="GetOnDemand">Flags to get the tree on demand</param>
        /// <param name="GetOfferCount">Flags to include Offer count in tree node</param>
        /// <param name="CreateIfNotFound">Flags to create folder tree root, if not exists</param>
        /// <param name="TreeXmlDoc">Output Folder tree Xml Doc</param>
        /// <returns>null if success</returns>
        public string GetOfferFolderRootTree(string TreePostBackType, string TreeSelectionMode, bool IncludeOffers, bool ShowIcons, bool EnableDragDrop, bool GetOnDemand, bool GetOfferCount, bool CreateIfNotFound, out System.Xml.XmlDocument TreeXmlDoc)
        {
            string ErrorXML = null;
            string FolderHierarchyTypeListXml = null;
            System.Xml.XmlDocument FolderHierarchyTypeListDoc = null;

            string XslPath = null;
            System.Xml.Xsl.XsltArgumentList XsltArgList = null;

            TreeXmlDoc = null;

            try
            {
                ErrorXML = FolderObject.GetFirstLevelFolderHierarchyTypeList(OfferFolderTreeType, false, out FolderHierarchyTypeListXml);
                if (ErrorXML == null)
                {
                    FolderHierarchyTypeListDoc = new System.Xml.XmlDocument();
                    FolderHierarchyTypeListDoc.LoadXml(FolderHierarchyTypeListXml);

                    // If tree is empty (no root offer folder), check for CreateIfNotFound flag
                    if (FolderHierarchyTypeListDoc.DocumentElement.ChildNodes.Count == 0)
                    {
                        if (CreateIfNotFound)
                        {
                            // Create offer folder tree root
                            ErrorXML = CreateOfferFoldeRoot();

                            // Get offer folder tree
                            if (ErrorXML == null)
                            {
                                ErrorXML = FolderObject.GetFolderHierarchyTypeList(OfferFolderTreeType, false, out FolderHierarchyTypeListXml);
                                if (ErrorXML == null && !string.IsNullOrEmpty(FolderHierarchyTypeListXml))
                                {
                                    FolderHierarchyTypeListDoc = new System.Xml.XmlDocument();
                                    FolderHierarchyTypeListDoc.LoadXml(FolderHierarchyTypeListXml);
                                }
                            }
                        }
                    }

                    XslPath = ALSolutionCommon.GetXSLTPath(TenantName, SolutionName) + "OfferTree.xslt";

                    XsltArgList = new System.Xml.Xsl.XsltArgumentList();

                    XsltArgList.AddParam("TenantName", "", TenantName);
                    XsltArgList.AddParam("PostbackType", "", TreePostBackType);
                    XsltArgList.AddParam("SelectionMode", "", TreeSelectionMode);
                    XsltArgList.AddParam("GetOnDemand", "", GetOnDemand.ToString());
                    XsltArgList.AddParam("UseIcons", "", ShowIcons.ToString());
                    XsltArgList.AddParam("ThemeName", "", ThemeName);
                    XsltArgList.AddParam("EnableDragDrop", "", EnableDragDrop.ToString());
                    XsltArgList.AddParam("Level", "", "0");
                    XsltArgList.AddParam("DisplayOfferCount", "", GetOfferCount.ToString());

                    ErrorXML = Welbeza.Solutions.Facade.CampaignManagerFacade.Common.Helper.XsltTransformation(ref FolderHierarchyTypeListDoc, XslPath, XsltArgList, out TreeXmlDoc);
                    if (ErrorXML == null && TreeXmlDoc != null)
                    {
                        ((System.Xml.XmlElement)TreeXmlDoc.DocumentElement.FirstChild).SetAttribute("GetDataOnDemand", "false");
                        ((System.Xml.XmlElement)TreeXmlDoc.DocumentElement.FirstChild).SetAttribute("Selectionmode", "Select");
                        ((System.Xml.XmlElement)TreeXmlDoc.DocumentElement.FirstChild).SetAttribute("PostbackType", "Select");
                    }
                }

                return ErrorXML;
            }
            catch (System.Exception Ex)
            {
                return Welbeza.Solutions.Facade.CampaignManagerFacade.Common.Helper.PrepareExceptionErrorXML(Ex, "GetOfferFolderRootTree");
            }
        }

        /// <summary>
        /// Method to get all Sub Folders in the specified folder.
        /// </summary>
        /// <param name="ParentFolderID">Parent Folder ID to get sub folders</param>
        /// <param name="TreePostBackType">Post back type on folder tree</param>
        /// <param name="TreeSelectionMode">Offer Folder tree view selection mode</param>
        /// <param name="GetOnDemand">Flags to render folder tree in ondemand mode</param>
        /// <param name="GetOfferCount">Flags to show offer count in files</param>
        /// <param name="TreeXmlDoc">Output Folder tree Xml Doc</param>
        /// <returns>null if success</returns>
        public string GetOfferSubFolderTree(string ParentFolderID, string TreePostBackType, string TreeSelectionMode, bool GetOnDemand, bool GetOfferCount, out System.Xml.XmlDocument TreeXmlDoc)
        {
            return GetOfferSubFolderTree(ParentFolderID, TreePostBackType, TreeSelectionMode, false, false, false, false, GetOnDemand, GetOfferCount, out TreeXmlDoc);
        }

        /// <summary>
        /// Method to get all Sub Folders in the specified folder.
        /// </summary>
        /// <param name="ParentFolderID">Parent Folder ID to get sub folders</param>
        /// <param name="TreePostBackType">Post back type on folder tree</param>
        /// <param name="TreeSelectionMode">Offer Folder tree view selection mode</param>
        /// <param name="IncludeOffers">Flags to show offers in tree node</param>
        /// <param name="IncludeOfferTreatments">Flags to show entity treatment in offer node</param>
        /// <param name="ShowIcons">Flags to render icons in folder tree</param>
        /// <param name="EnableDragDrop">Flags to set the attribute which will helps in drag and drop of offers or sub folders</param>
        /// <param name="GetOnDemand">Flags to render folder tree in ondemand mode</param>
        /// <param name="GetOfferCount">Flags to show offer count in files</param>
        /// <param name="TreeXmlDoc">Output Folder tree Xml Doc</param>
        /// <returns>null if success</returns>
        public string GetOfferSubFolderTree(string ParentFolderID, string TreePostBackType, string TreeSelectionMode, bool IncludeOffers, bool IncludeOfferTreatments, bool ShowIcons, bool EnableDragDrop, bool GetOnDemand, bool GetOfferCount, out System.Xml.XmlDocument TreeXmlDoc)
        {
            return GetOfferSubFolderTree(ParentFolderID, TreePostBackType, TreeSelectionMode, IncludeOffers, IncludeOfferTreatments, ShowIcons, EnableDragDrop, GetOnDemand, GetOfferCount, out TreeXmlDoc, false, OfferAccessConstant.CanRead, null, null);
        }

        /// <summary>
        /// Method to get all Sub Folders in the specified folder.
        /// </summary>
        /// <param name="ParentFolderID">Parent Folder ID to get sub folders</param>
        /// <param name="TreePostBackType">Post back type on folder tree</param>
        /// <param name="TreeSelectionMode">Offer Folder tree view selection mode</param>
        /// <param name="IncludeOffers">Flags to show offers in tree node</param>
        /// <param name="IncludeOfferTreatments">Flags to show entity treatment in offer node</param>
        /// <param name="ShowIcons">Flags to render icons in folder tree</param>
        /// <param name="EnableDragDrop">Flags to set the attribute which will helps in drag and drop of offers or sub folders</param>
        /// <param name="GetOnDemand">Flags to render folder tree in ondemand mode</param>
        /// <param name="GetOfferCount">Flags to show offer count in files</param>
        /// <param name="TreeXmlDoc">Output Folder tree Xml Doc</param>
        /// <param name="ApplyAccessControl">true if we need to tree xml based upon the access credentials of the user.</param>
        /// <param name="AcessControlID">Access control value based upon which we need to communte the access xml from tree</param>
        /// <param name="GroupIDFilter">Specific group for which the offers are required</param>
        /// <param name="OfferStatus">Status of the offer to filter</param>
        /// <returns>null if success</returns>
        public string GetOfferSubFolderTree(string ParentFolderID, string TreePostBackType, string TreeSelectionMode, bool IncludeOffers, bool IncludeOfferTreatments, bool ShowIcons, bool EnableDragDrop, bool GetOnDemand, bool GetOfferCount, out System.Xml.XmlDocument TreeXmlDoc,  bool ApplyAccessControl, OfferAccessConstant AcessControlID, string GroupIDFilter, OfferStatus OfferStatus)
        {
            string ErrorXML = null;
            string FolderListXml = null;
            System.Xml.XmlDocument FolderListDoc = null;

            string OfferListXml = null;
            System.Xml.XmlDocument OfferListDoc = null;

            string XslPath = null;
            System.Xml.Xsl.XsltArgumentList XsltArgList = null;

            System.Xml.XmlElement FolderLevelElement = null;
            System.Xml.XmlElement ParentFolderElement = null;

            int Level = -1;

            TreeXmlDoc = null;

            try
            {
                if (GetOnDemand)
                {
                    ErrorXML = FolderObject.GetFolderList(ParentFolderID, false, out FolderListXml);
                }
                else
                {
                    ErrorXML = FolderObject.GetAllSubFolderList(ParentFolderID, false, out FolderListXml);
                }

                if (ErrorXML == null)
                {
                    FolderListDoc = new System.Xml.XmlDocument();
                    FolderListDoc.LoadXml(FolderListXml);

                    if (!GetOnDemand)
                    {
                        #region Set Level
                        // Get current folder level, set next level to find level for sub folders
                        ParentFolderElement = (System.Xml.XmlElement)FolderListDoc.SelectSingleNode("FOLDERCOLLECTION/FOLDER[FOLDERID='" + ParentFolderID + "']");
                        if (ParentFolderElement != null)
                        {
                            FolderLevelElement = (System.Xml.XmlElement)ParentFolderElement.SelectSingleNode("FOLDERLEVEL");
                            if (FolderLevelElement != null)
                            {
                                Level = int.Parse(FolderLevelElement.InnerText) + 1;
                            }

                            // Remove FolderLevel element from xml, else xml will fail at XslTransform due to duplicate element FolderLevel
                            FolderLevelElement.ParentNode.RemoveChild(FolderLevelElement);
                        }
                        #endregion
                    }

                    if (IncludeOffers)
                    {
                        if (ApplyAccessControl)
                        {
                            ErrorXML = OfferObject.GetOfferList(ParentFolderID, IncludeOfferTreatments, out OfferListXml, AcessControlID, GroupIDFilter, OfferStatus);
                        }
                        else
                        {
                            ErrorXML = OfferObject.GetOfferList(ParentFolderID, IncludeOfferTreatments, out OfferListXml);
                        }

                        if (ErrorXML == null)
                        {
                            OfferListDoc = new System.Xml.XmlDocument();
                            OfferListDoc.LoadXml(OfferListXml);

                            if (FolderListDoc != null && OfferListDoc != null)
                            {
                                FolderListDoc.FirstChild.InnerXml = FolderListDoc.FirstChild.InnerXml + OfferListDoc.FirstChild.InnerXml;
                            }
                            else if (OfferListDoc != null)
                            {
                                FolderListDoc = OfferListDoc;
                            }
                        }
                    }

                    XslPath = ALSolutionCommon.GetXSLTPath(TenantName, SolutionName) + "OfferTree.xslt";

                    XsltArgList = new System.Xml.Xsl.XsltArgumentList();

                    XsltArgList.AddParam("TenantName", "", TenantName);
                    XsltArgList.AddParam("PostbackType", "", TreePostBackType);
                    XsltArgList.AddParam("SelectionMode", "", TreeSelectionMode);
                    XsltArgList.AddParam("GetOnDemand", "", GetOnDemand.ToString());
                    XsltArgList.AddParam("UseIcons", "", ShowIcons.ToString());
                    XsltArgList.AddParam("ThemeName", "", ThemeName);
                    XsltArgList.AddParam("EnableDragDrop", "", EnableDragDrop.ToString());
                    XsltArgList.AddParam("Level", "", Level.ToString());
                    XsltArgList.AddParam("IncludeOfferTreatments", "", IncludeOfferTreatments.ToString());
                    XsltArgList.AddParam("DisplayOfferCount", "", GetOfferCount.ToString());

                    ErrorXML = Welbeza.Solutions.Facade.CampaignManagerFacade.Common.Helper.XsltTransformation(ref FolderListDoc, XslPath, XsltArgList, out TreeXmlDoc);
                }

                return ErrorXML;
            }
            catch (System.Exception Ex)
            {
                return Welbeza.Solutions.Facade.CampaignManagerFacade.Common.Helper.PrepareExceptionErrorXML(Ex, "GetOfferSubFolderTree");
            }
        }
        #endregion

        #region Access methods



        /// <summary>
        /// Method to get Access String for the user, group or role on a offer
        /// </summary>
        /// <param name="OfferAccessorID">Accessor ID - User ID, group ID or role name</param>
        /// <param name="OfferID">Offer ID</param>
        /// <returns>Access String</returns>
        public AccessCode GetOfferAccessString(string OfferAccessorID, string OfferID)
        {
            #region check-offer-manager-required-flag-xml

            bool IsOfferManagerGroupReq = false;
            bool IsOfferManagerReadOnly = false;
            string Offer_UserRole = null;

            #endregion

            AccessCode OfferAccessString = null;

            try
            {
                OfferManagerGroupAccess(OfferAccessorID, out IsOfferManagerGroupReq, out IsOfferManagerReadOnly);

                //if user is campaign manager he have complete access.
                if (IsOfferManagerReadOnly)
                {
                    OfferAccessString = EntityAccessControl.ReadUserRoleAccessString(this.TenantName, this.SolutionName, "OFFER", "OFFERMANAGERGROUPS");
                }
                else
                {
                    CheckUserRoleOnOffer(OfferAccessorID, OfferID, out Offer_UserRole);

                    //if user doesnt have any role so gives the "read" access to all users.
                    if (string.IsNullOrEmpty(Offer_UserRole))
                    {
                        Offer_UserRole = "OFFER_READERUSERS";
                        OfferAccessString = EntityAccessControl.ReadUserRoleAccessString(this.TenantName, this.SolutionName, "OFFER", Offer_UserRole);
                    }
                    else
                    {
                        OfferAccessString = EntityAccessControl.ReadUserRoleAccessString(this.TenantName, this.SolutionName, "OFFER", Offer_UserRole);
                    }
                }

                if (OfferAccessString == null)
                {
                    OfferAccessString = new AccessCode(DefaultAccessString);
                }
            }
            catch (System.Exception)
            {
                // Supress any error due to access cache loading. Return the default access instead
                OfferAccessString = new AccessCode(DefaultAccessString);
            }
            return OfferAccessString;
        }



        /// <summary>
        /// Method to check whether user role exists on a offer
        /// </summary>
        /// <param name="OfferAccessor">Accessor ID - User ID, group ID or role name</param>
        /// <param name="OfferID">Offer ID</param>
        /// <param name="Offer_UserRole">User role of the user</param>
        /// <returns>null if success</returns>
        private string CheckUserRoleOnOffer(string OfferAccessor, string OfferID, out string Offer_UserRole)
        {

            #region Declaration
            SearchConfiguration objSearchConfiguration = null;
            StringBuilder strRoleSearchCriteria = null;
            string errorXML = null;
            string OutputXML = null; //will be used as the output parameter for the hierarchical search query
            
            System.Xml.XPath.XPathDocument xPathDocument = null;
            System.Xml.XPath.XPathNavigator xPathNavigator = null;

            List<EntityRelationShip> EntityReletionShips = null; 

            Offer_UserRole = null;
            #endregion
            try
            {
                objSearchConfiguration = new SearchConfiguration(this.SessionID, this.UserID, TenantName, CurrentLanguage);
                strRoleSearchCriteria = new StringBuilder(100);

                EntityReletionShips = EntityAccessControl.GetEntityRoles(TenantName, this.SolutionName, "OFFER");


                if (!string.IsNullOrEmpty(OfferAccessor))
                {
                    strRoleSearchCriteria.AppendFormat(@"<SEARCH>
	                                                <AUTHORIZATIONREQUIRED>FALSE</AUTHORIZATIONREQUIRED>
	                                                <TARGETOBJECT>OFFER</TARGETOBJECT>
	                                                <TARGETOBJECTTYPE>ENTITY</TARGETOBJECTTYPE>
	                                                <SESSIONINFO Language='{0}' TenantName='{1}' UserID='{2}' SessionID='{3}'/>
	                                                <TARGETENTITY>
		                                                <FILTERLIST>
			                                                <FILTER>
				                                                <FILTERID>1</FILTERID>
				                                                <EXPRESSION>OFFERID</EXPRESSION>
				                                                <OPERATOR>EQUALTO</OPERATOR>
				                                                <EXPRESSIONVALUE>{4}</EXPRESSIONVALUE>
				                                                <ISCASESENSITIVE>False</ISCASESENSITIVE>
			                                                </FILTER>
		                                                </FILTERLIST>
		                                                <SELECTLIST>
			                                                <EXPRESSION>
				                                                <FIELDNAME>OFFERID</FIELDNAME>
				                                                <ALIAS>OFFERID</ALIAS>
			                                                </EXPRESSION>
		                                                </SELECTLIST>", CurrentLanguage, TenantName, UserID, SessionID, System.Security.SecurityElement.Escape(OfferID));

                    string EscapedOfferAccessor = System.Security.SecurityElement.Escape(OfferAccessor);

                    foreach (EntityRelationShip entity in EntityReletionShips)
                    {
                        strRoleSearchCriteria.Append("<RELATIONSHIP NAME='" + entity.RelationShipName + "'>");

                        if (entity.IsGroupRelation)
                        {
                            strRoleSearchCriteria.AppendFormat(@"<SELECTLIST>
			                                         <EXPRESSION>
				                                                <FIELDNAME>GROUPID</FIELDNAME>
				                                                <ALIAS>GROUPID</ALIAS>
			                                                </EXPRESSION>
		                                             </SELECTLIST>
		                                             <FILTERLIST>
			                                                <FILTER>
				                                                <FILTERID>1</FILTERID>
				                                                <EXPRESSION>USERID</EXPRESSION>
				                                                <OPERATOR>EQUALTO</OPERATOR>
				                                                <EXPRESSIONVALUE>{0}</EXPRESSIONVALUE>
				                                                <ISCASESENSITIVE>False</ISCASESENSITIVE>
				                                                <RELATIONSHIPNAME>GROUP_MEMBERUSER</RELATIONSHIPNAME>
			                                                </FILTER>
		                                             </FILTERLIST>
	                                              </RELATIONSHIP>", EscapedOfferAccessor);
                        }
                        else
                        {
                             strRoleSearchCriteria.AppendFormat(@"<SELECTLIST>
                                                    <EXPRESSION>
		                                                <FIELDNAME>USERID</FIELDNAME>
		                                                <ALIAS>USERID</ALIAS>
	                                                </EXPRESSION>
                                                </SELECTLIST>
                                                <FILTERLIST>
	                                                <FILTER>
		                                                <FILTERID>1</FILTERID>
		                                                <EXPRESSION>USERID</EXPRESSION>
		                                                <OPERATOR>EQUALTO</OPERATOR>
		                                                <EXPRESSIONVALUE>{0}</EXPRESSIONVALUE>
		                                                <ISCASESENSITIVE>False</ISCASESENSITIVE>
	                                                </FILTER>
                                                </FILTERLIST>
                                            </RELATIONSHIP>", EscapedOfferAccessor);
                        }
                    }

                    strRoleSearchCriteria.Append("</TARGETENTITY></SEARCH>");

                    errorXML = objSearchConfiguration.GetHierarchialData(strRoleSearchCriteria.ToString(), ref OutputXML);

                    // We have got output xml of search
                    if (errorXML == null)
                    {
                        xPathDocument = new System.Xml.XPath.XPathDocument(new System.IO.StringReader(OutputXML));
                        xPathNavigator = xPathDocument.CreateNavigator();

                        Offer_UserRole = EntityAccessControl.GetEntityUserRole(EntityReletionShips, xPathNavigator);
                    }
                }
                return errorXML;
            }
            catch (System.Exception Ex)
            {
                return Welbeza.Solutions.Facade.CampaignManagerFacade.Common.Helper.PrepareExceptionErrorXML(Ex, "CheckUserRoleOnOffer");
            }
        }

        /// <summary>
        /// Method to check Offer Manager's group access on offer
        /// </summary>
        /// <param name="OfferAccesorID">Accessor ID - User ID, group ID or role name</param>
        /// <param name="IsOfferManagerGroupReq">Is the campaign manager group is defined by the customer</param>
        /// <param name="IsOfferManger">Ws the supplied ID belongs to campaign manager</param>
        /// <returns>null if success</returns>
        public string OfferManagerGroupAccess(string OfferAccesorID, out bool IsOfferManagerGroupReq, out bool IsOfferManger)
        {
            SearchConfiguration objSearchConfiguration = null;
            StringBuilder sbInput = null;
            string ErrorXML = null;
            string OutputXML = null;

            System.Xml.XPath.XPathDocument xPathDocument = null;
            System.Xml.XPath.XPathNavigator xPathNavigator = null;
            System.Xml.XPath.XPathNavigator xPathUserID = null;

            StringBuilder sbCriteria = null;
            List<string> GroupList = null;
            bool GroupListEmpty = true;


            try
            {
                IsOfferManagerGroupReq = false;
                IsOfferManger = false;
                sbCriteria = new StringBuilder(100);

                IsOfferManagerGroupReq = this.OfferSettings.IsOfferManageGroupDefine;
                if (IsOfferManagerGroupReq == true)
                {
                    GroupList = this.OfferSettings.OfferManagerGroupList;

                    if (GroupList.Count == 0)
                    {
                        GroupListEmpty = true;
                    }
                    else
                    {
                        GroupListEmpty = false;
                        sbCriteria.Append("(");

                        foreach (string strGroupID in GroupList)
                        {
                            if (sbCriteria.Length == 1)
                            {
                                sbCriteria.Append(strGroupID);
                            }
                            else
                            {
                                sbCriteria.AppendFormat(",{0}", strGroupID);
                            }
                        }

                        sbCriteria.Append(")");
                    }

                }

                if (IsOfferManagerGroupReq == true && GroupListEmpty == false)
                {
                    objSearchConfiguration = new SearchConfiguration(this.SessionID, this.UserID, TenantName, CurrentLanguage);
                    sbInput = new StringBuilder();

                    sbInput.AppendFormat(@"<SEARCH>
                                                <AUTHORIZATIONREQUIRED>FALSE</AUTHORIZATIONREQUIRED>
                                                <TARGETOBJECT>USER</TARGETOBJECT>
                                                <TARGETOBJECTTYPE>ENTITY</TARGETOBJECTTYPE>
                                                <SESSIONINFO Language='{0}' TenantName='{1}' UserID='{2}' SessionID='{3}' />
                                                <TARGETENTITY>
                                                    <PRIVILEGENAME>READ</PRIVILEGENAME>
                                                    <FILTERLIST>
                                                        <FILTER>
			                                                <FILTERID>1</FILTERID>
			                                                <EXPRESSION>USERID</EXPRESSION>
			                                                <OPERATOR>EQUALTO</OPERATOR>
			                                                <EXPRESSIONVALUE>{4}</EXPRESSIONVALUE>
			                                                <ISCASESENSITIVE>False</ISCASESENSITIVE>		                                        
		                                                </FILTER>
                                                        <FILTER>
				                                            <FILTERID>2</FILTERID>
				                                            <EXPRESSION>GROUPID</EXPRESSION>
				                                            <OPERATOR>IN</OPERATOR>
				                                            <EXPRESSIONVALUE>{5}</EXPRESSIONVALUE>
				                                            <ISCASESENSITIVE>False</ISCASESENSITIVE>
                                                            <RELATIONSHIPNAME>GROUP_MEMBERUSER</RELATIONSHIPNAME>		                                        
			                                            </FILTER>
                                                        <FILTERCOMBINATION>(1) AND (2)</FILTERCOMBINATION>
                                                    </FILTERLIST> 
                                                    <SELECTLIST>
                                                        <EXPRESSION>
	                                                        <FIELDNAME>USERID</FIELDNAME>
	                                                        <ALIAS>USERID</ALIAS>
                                                        </EXPRESSION>
                                                    </SELECTLIST>
                                                </TARGETENTITY>                                                    
                                              </SEARCH>", CurrentLanguage, TenantName, this.UserID, this.SessionID, System.Security.SecurityElement.Escape(OfferAccesorID),sbCriteria.ToString());

                    ErrorXML = objSearchConfiguration.GetHierarchialData(sbInput.ToString(), ref OutputXML);

                    // We have got output xml of search
                    if (ErrorXML == null)
                    {
                        xPathDocument = new System.Xml.XPath.XPathDocument(new System.IO.StringReader(OutputXML));
                        xPathNavigator = xPathDocument.CreateNavigator();
                        xPathUserID = xPathNavigator.SelectSingleNode("USERCOLLECTION/USER/USERID");

                        if (xPathUserID != null)
                        {
                            IsOfferManger = true;
                        }
                    }
                }

                return ErrorXML;
            }
            catch (System.Exception Ex)
            {
                IsOfferManger = false;
                IsOfferManagerGroupReq = false;
                return Welbeza.Solutions.Facade.CampaignManagerFacade.Common.Helper.PrepareExceptionErrorXML(Ex, "OfferGroupManagerAccess");
            }
        }


        /// <summary>
        /// Check the access found for the specified constant that needs to be verified
        /// </summary>
        /// <param name="CampaignAccessCode">object containg the constant.</param>
        /// <param name="AccessConstant">constant defining the function the user wants to perform.</param>
        /// <returns>true if access allowed for this specific constant</returns>
        public bool isAccessFound(AccessCode OfferAccessCode, OfferAccessConstant AccessConstant)
        {
            return EntityAccessControl.IsAccessFound(OfferAccessCode, (int)AccessConstant);
        }

        #endregion

        #region Get Campaign
        /// <summary>
        /// Public method that returns an xmldocument as an output of search result to list the campaigns of a treatment associated with an offer
        /// </summary>
        /// <param name="CognitoOfferID">CognitoOfferID for which load the associated campagins history</param>
        /// <param name="TreatmentID">TreatmentID for which load the associated campagins history</param>
        /// <param name="OutputXML">Output Xml </param>
        /// <returns>null if success</returns>
        public string GetCampaignsForTreatmentAssoOffer(string CognitoOfferID, string TreatmentID, ref string OutputXML)
        {
            string ErrorXML = null;
            string CognitoTreatmentID = null;

            try
            {
                TreatmentObj = new Welbeza.Solutions.Facade.CampaignManagerFacade.DataAccess.Treatment(this.SessionID, this.UserID, this.TenantName, CurrentLanguage);
                ErrorXML = TreatmentObj.GetCognitoTreatmentID(TreatmentID, out CognitoTreatmentID);

                if (ErrorXML == null && !string.IsNullOrEmpty(CognitoTreatmentID))
                {
                    ErrorXML = CognitoOfferObject.GetCampaignsForTreatmentAssoOffer(CognitoOfferID, CognitoTreatmentID, out OutputXML);
                }

                return ErrorXML;
            }
            catch (System.Exception Ex)
            {
                return Welbeza.Solutions.Facade.CampaignManagerFacade.Common.Helper.PrepareExceptionErrorXML(Ex, "GetCampaignsForTreatmentAssoOffer");
            }
        }
        #endregion

    }
}
