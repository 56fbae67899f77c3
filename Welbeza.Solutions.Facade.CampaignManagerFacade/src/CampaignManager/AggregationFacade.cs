using System;
using System.Xml;
using System.Text;
using System.Security;
using System.Xml.Xsl;
using System.Xml.XPath;
using Welbeza.Solutions.Facade.CampaignManagerFacade.Common;
using Welbeza.Solutions.Facade.CampaignManagerFacade.DataAccess;
using Welbeza.Solutions.Facade.CampaignManagerFacade.CognitoDataAccess;
using Welbeza.Solutions.Facade.CommonFacade;

namespace Welbeza.Solutions.Facade.CampaignManagerFacade.CampaignManager
{
    /// <summary>
    /// Provides functions that deal with Aggregations, AggregationFolders
    /// </summary>
    public class AggregationFacade :BaseFacade
    {

        #region Variables
        /// <summary>
        /// Represents the cognito specific to aggregation folders.
        /// This needs to differ from the common segment folder prefix and type
        /// which is used for only Segment folders by Cognito
        /// </summary>
        private const string CognitoAggregationFolderPreFix = "F3";

        /// <summary>
        /// This needs to differ from the common segment folder prefix and type
        /// which is used for only Segment folders by Cognito.
        /// </summary>
        private const string CognitoAggregationFolderType = "3";

        private const string CognitoAggregationTreeRootFolderID = "AGGREGATION";
        private const string CognitoAggregationTreeRootFolderName = "Aggregations";

        public const string AggregationFolderTreeType = "AGGREGATIONTREE";
        public const string AggregationFolderRootFolderName = "Aggregations";

        private Welbeza.Solutions.Facade.CampaignManagerFacade.DataAccess.Folder FolderObject;
        private Welbeza.Solutions.Facade.CampaignManagerFacade.CognitoDataAccess.Folder CognitoFolderObject;//3-26-07
        private Welbeza.Solutions.Facade.CampaignManagerFacade.DataAccess.Aggregation AggregationObject;
        private Welbeza.Solutions.Facade.CampaignManagerFacade.Common.Helper HelperObj;
        private Welbeza.Solutions.Facade.CampaignManagerFacade.CognitoDataAccess.Aggregation objCognitoAgg;
        #endregion

        #region Constructor
        /// <summary>
        /// Constructor of AggregationFacade, called when the AggregationFacade is 
        /// instantiated.
        /// </summary>
        public AggregationFacade(string SessionID, string UserID, string TenantName, string CurrentLanguage, string SolutionName, string ThemeName) : base(SessionID, UserID, TenantName, CurrentLanguage, SolutionName, ThemeName)
        {
            if (Helper.IsCampaignManagerSupported())
            {
                CognitoFolderObject = new Welbeza.Solutions.Facade.CampaignManagerFacade.CognitoDataAccess.Folder(SessionID, UserID, TenantName, CurrentLanguage);//3-26-07
                objCognitoAgg = new Welbeza.Solutions.Facade.CampaignManagerFacade.CognitoDataAccess.Aggregation(SessionID, UserID, TenantName, CurrentLanguage);
            }
            FolderObject = new Welbeza.Solutions.Facade.CampaignManagerFacade.DataAccess.Folder(SessionID, UserID, TenantName, CurrentLanguage);
            AggregationObject = new Welbeza.Solutions.Facade.CampaignManagerFacade.DataAccess.Aggregation(SessionID, UserID, TenantName, CurrentLanguage);
            HelperObj = new Helper(SessionID, UserID, TenantName, CurrentLanguage);
        }//ConStructor - AggregationFacade

        #endregion

        #region Private

        /// <summary>
        /// Creates the cognito aggregation folder.
        /// </summary>
        /// <param name="CognitoAggregationFolderName">Name of the cognito aggregation folder.</param>
        /// <param name="ParentFolderID">Parent folder ID.</param>
        /// <param name="CognitoFolderID">Created Cognito folder id.</param>
        /// <returns>Null, On Success
        /// ErrorXML (String), On Failure
        /// </returns>
        private string CreateCognitoAggregationFolder(string CognitoAggregationFolderName, string ParentFolderID, out string CognitoFolderID)
        {
            string ReturnXml = null;
            CognitoFolderID = null;
            try
            {
                // The root folder ID is sent as it stands, and any other parent gets the
                // aggregation prefix. Comparing in upper case means "aggregation" and
                // "AGGREGATION" both count as the root.
                if (CognitoAggregationTreeRootFolderID.ToUpper() != ParentFolderID.ToUpper())
                {
                    // The prefix keeps aggregation folder IDs in the external system apart from
                    // segment folder IDs, which use a different prefix and type. For example,
                    // parent "12" becomes "F3" + "12" = "F312".
                    ParentFolderID = CognitoAggregationFolderPreFix + ParentFolderID;
                }
                // The aggregation folder type is passed so the external system files this folder
                // under the aggregation tree rather than the segment tree.
                ReturnXml = CognitoFolderObject.CreateFolder(CognitoAggregationFolderName, ParentFolderID, CognitoAggregationFolderType, out CognitoFolderID);
                return ReturnXml;
            }
            catch (Exception exp)
            {
                return Helper.PrepareExceptionErrorXML(exp, "CreateCognitoAggregationFolder");
            }
        }

        /// <summary>
        /// Update the cognito Aggregation folder.
        /// </summary>
        /// <param name="NewCognitoAggregationFolderName">New name of the aggregation folder.</param>
        /// <param name="CognitoFolderID">Cognito folder id.</param>
        /// <returns>Null, On Success
        /// ErrorXML (String), On Failure
        /// </returns>
        private string UpdateCognitoAggregationFolder(string NewCognitoAggregationFolderName, string CognitoFolderID)
        {
            string ReturnXml = null;
            try
            {
                // The same folder type as at creation is passed so the external system resolves
                // the folder within the aggregation tree.
                ReturnXml = CognitoFolderObject.UpdateFolder(CognitoFolderID, NewCognitoAggregationFolderName, CognitoAggregationFolderType);
                return ReturnXml;
            }
            catch (Exception exp)
            {
                return Helper.PrepareExceptionErrorXML(exp, "UpdateCognitoAggregationFolder");
            }
        }

        /// <summary>
        /// Deletes the cognito aggregation folder.
        /// </summary>
        /// <param name="CognitoFolderID">Cognito folder id.</param>
        /// <returns>Null, On Success
        /// ErrorXML (String), On Failure
        /// </returns>
        // 4-apr-07 function defn for deletion of aggregation folder in cogmnito
        private string DeleteCognitoAggregationFolder(string CognitoFolderID)
        {
            string ReturnXml = null;
            try
            {
                // The folder type must match the type used at creation, or the external folder
                // will not be located for deletion.
                ReturnXml = CognitoFolderObject.DeleteFolder(CognitoFolderID, CognitoAggregationFolderType);
                return ReturnXml;
            }
            catch (Exception exp)
            {
                return Helper.PrepareExceptionErrorXML(exp, "DeleteCognitoAggregationFolder");
            }
        }

        #endregion

        #region Aggregation Folder Management

        /// <summary>
        /// Creates the aggregation folder.
        /// </summary>
        /// <param name="AggregationFolderName">Name of the aggregation folder.</param>
        /// <param name="ParentFolderID">Parent folder id.</param>
        /// <param name="FolderInputXml">Folder input XML.</param>
        /// <param name="CreateInCognitoSystem">if set to <c>true</c> [create in cognito system].</param>
        /// <param name="FolderID">Created Aggregation folder id.</param>
        /// <returns>Null, On Success
        /// ErrorXML (String), On Failure
        /// </returns>
        public string CreateAggregationFolder(string AggregationFolderName, string ParentFolderID, ref string FolderInputXml, bool CreateInCognitoSystem, out string FolderID)
        {
            string ReturnXml = null;
            string CognitoParentFolderID = null;
            string CognitoFolderID = null;
            FolderID = null;
            try
            {
                // The external folder is created first because its ID has to be written into the
                // local folder XML before the local folder is created.
                if (CreateInCognitoSystem)
                {
                    //Get Parent folder cognito id
                    ReturnXml = FolderObject.GetCognitoFolderID(ParentFolderID, out CognitoParentFolderID);
                    // Both checks are needed: the lookup can succeed and still return an empty ID
                    // when the parent folder has no external counterpart.
                    if (ReturnXml == null && !String.IsNullOrEmpty(CognitoParentFolderID))
                    {
                        ReturnXml = CreateCognitoAggregationFolder(AggregationFolderName, CognitoParentFolderID, out CognitoFolderID);
                        if (ReturnXml == null)
                        {
                            // The external ID is added as the last child of FOLDER. This relies on
                            // the input containing a single closing FOLDER tag, because every
                            // occurrence is replaced.
                            FolderInputXml = FolderInputXml.Replace("</FOLDER>", "<FOLDERREFERENCEENTITYID>" + SecurityElement.Escape(CognitoFolderID) + "</FOLDERREFERENCEENTITYID></FOLDER>");
                        }
                    }
                    else
                    {
                        //Parent cognito Folder not found
                        return Helper.PrepareErrorXML("<ERROR>Cognito Folder is not associated with this folder</ERROR>", "CreateAggregation");
                    }
                }
                // The local folder is created only when the external step succeeded or was
                // skipped. A null ReturnXml means success throughout this class.
                if (ReturnXml == null)
                {
                    //Create Folder in NetSocial
                    ReturnXml = FolderObject.CreateFolder(ParentFolderID, ref FolderInputXml, out FolderID);
                    // If the local create fails, the external folder just made is removed so the
                    // two systems stay in step. The result of this cleanup is discarded, so the
                    // caller sees the original local error.
                    if (ReturnXml != null)
                    {
                        DeleteCognitoAggregationFolder(CognitoFolderID);
                    }
                }
                return ReturnXml;
            }
            catch (Exception exp)
            {
                return Helper.PrepareExceptionErrorXML(exp, "CreateAggregationFolder");
            }
        }

        /// <summary>
        /// Updates the aggregation folder name.
        /// </summary>
        /// <param name="NewAggregationFolderName">New name of the aggregation folder.</param>
        /// <param name="FolderID">Folder id.</param>
        /// <param name="FolderInputXml">Folder input XML.</param>
        /// <returns>Null, On Success
        /// ErrorXML (String), On Failure
        /// </returns>
        public string UpdateAggregationFolder(string NewAggregationFolderName, string FolderID, ref string FolderInputXml)
        {
            string ReturnXml = null;
            string CognitoFolderID = null;
            try
            {
                //Get the cognito folder id
                ReturnXml = FolderObject.GetCognitoFolderID(FolderID, out CognitoFolderID);
                // A folder with no external ID is renamed locally only, and no external call is
                // made.
                if (ReturnXml == null && !String.IsNullOrEmpty(CognitoFolderID))
                {
                    ReturnXml = UpdateCognitoAggregationFolder(NewAggregationFolderName, CognitoFolderID);
                }
                // The local update runs only after the external rename succeeded, so a failure
                // there leaves both systems unchanged.
                if (ReturnXml == null)
                {
                    ReturnXml = FolderObject.UpdateFolder(ref FolderInputXml);
                }
                
                return ReturnXml;
            }
            catch (Exception exp)
            {
                return Helper.PrepareExceptionErrorXML(exp, "UpdateAggregationFolder");
            }
        }

        /// <summary>
        /// Deletes the aggregation Folder.
        /// </summary>
        /// <param name="FolderID">Folder id.</param>
        /// <returns>Null, On Success
        /// ErrorXML (String), On Failure
        /// </returns>
        public string DeleteAggregationFolder(string FolderID)
        {
            string ReturnXml = null;
            string CognitoFolderID = null;
            string FolderDetailXml = null;
            try
            {
                //Get the cognito folder id
                ReturnXml = FolderObject.GetCognitoFolderID(FolderID, out CognitoFolderID);
                // The external folder is deleted first. If that fails, the local folder is kept,
                // so the cross-reference is not lost.
                if (ReturnXml == null && !String.IsNullOrEmpty(CognitoFolderID))
                {
                    ReturnXml = DeleteCognitoAggregationFolder(CognitoFolderID);
                }
                if (ReturnXml == null)
                {
                    // Only the folder ID is needed by the delete call. The ID is escaped so that
                    // characters such as & or < cannot break the XML.
                    FolderDetailXml = "<FOLDER><FOLDERID>" + SecurityElement.Escape(FolderID) + "</FOLDERID></FOLDER>";
                    ReturnXml = FolderObject.DeleteFolder(ref FolderDetailXml);
                }
                return ReturnXml;
            }
            catch (Exception exp)
            {
                return Helper.PrepareExceptionErrorXML(exp, "DeleteAggregationFolder");
            }

        }

        /// <summary>
        /// Updates the aggregation folder aggregation count.
        /// </summary>
        /// <param name="AggregationParentFolderID">Aggregation parent folder id.</param>
        /// <returns>Null, On Success
        /// ErrorXML (String), On Failure
        /// </returns>
        public string UpdateAggregationFolderAggregationCount(string AggregationParentFolderID)
        {
            string ReturnXml = null;
            StringBuilder XPathQuery = null;
            string SearchOutputXml = null;
            string FolderDetailXml = null;
            XmlDocument SearchOutputXmlDoc = null;
            try
            {
                XPathQuery = new StringBuilder();
                // The search XML is built with string formatting. Only the folder ID is escaped,
                // and the session values are inserted as they are.
                XPathQuery.AppendFormat(
                @"<SEARCH>
                                        <SESSIONINFO Language='{0}' TenantName='{1}' UserID='{2}' SessionID='{3}'/>
						                <TARGETOBJECT>AGGREGATION</TARGETOBJECT>
						                <TARGETOBJECTTYPE>ENTITY</TARGETOBJECTTYPE>
                                        <THRESHOLD_COUNT>0</THRESHOLD_COUNT>
						                <TARGETENTITY>
							                <FILTERLIST>
								                <FILTER>
									                <EXPRESSION>FOLDERID</EXPRESSION>
									                <OPERATOR>EQUALTO</OPERATOR>
									                <EXPRESSIONVALUE>{4}</EXPRESSIONVALUE>
									                <ISCASESENSITIVE>False</ISCASESENSITIVE>
                                                    <RELATIONSHIPNAME IsParent='TOPDOWN'>FOLDER_AGGREGATION</RELATIONSHIPNAME>
								                </FILTER>
							                </FILTERLIST>
						                </TARGETENTITY>
					                </SEARCH>", CurrentLanguage, TenantName, UserID, SessionID, SecurityElement.Escape(AggregationParentFolderID));
                //Build xml to fetch the aggregations in this folder

                //Search for the Aggregations
                ReturnXml = HelperObj.GetHierarchialData(XPathQuery.ToString(), out SearchOutputXml);
                // When the helper returns a document, the count is read from its
                // ERRORINFORMATION/SEARCHRESULT_COUNT element. Otherwise the folder count is
                // written as 0.
                if (ReturnXml != null)
                {
                    SearchOutputXmlDoc = new XmlDocument();
                    SearchOutputXmlDoc.LoadXml(ReturnXml);
                    FolderDetailXml = @"<FOLDER>
                                    <FOLDERID>" + SecurityElement.Escape(AggregationParentFolderID) + @"</FOLDERID>
                                    <FOLDERITEMCOUNT>"+ SecurityElement.Escape(SearchOutputXmlDoc.DocumentElement.SelectSingleNode("ERRORINFORMATION/SEARCHRESULT_COUNT").InnerText) +@"</FOLDERITEMCOUNT>
                                  </FOLDER>";
                    //Update Parent folder
                    ReturnXml = FolderObject.UpdateFolder(ref FolderDetailXml);
                }
                else
                {
                    // This branch always writes a count of 0.
                    FolderDetailXml = @"<FOLDER>
                                    <FOLDERID>" + SecurityElement.Escape(AggregationParentFolderID) + @"</FOLDERID>
                                    <FOLDERITEMCOUNT>0</FOLDERITEMCOUNT>
                                  </FOLDER>";
                    //Update Parent folder
                    ReturnXml = FolderObject.UpdateFolder(ref FolderDetailXml);
                }
            }
            catch (Exception exp)
            {
                ReturnXml = Helper.PrepareExceptionErrorXML(exp, "UpdateAggregationFolderAggregationCount");
            }
            // Unlike most methods here, this one has a single exit after the catch, so both
            // branches and the catch return through this line.
            return ReturnXml;
        }

        /// <summary>
        /// Gets the aggregation folder item count.
        /// </summary>
        /// <param name="FolderID">Folder id.</param>
        /// <param name="GetGrossCount">if set to <c>true</c> [get gross count].</param>
        /// <returns></returns>
        public int GetAggregationFolderItemCount(string FolderID, bool GetGrossCount)
        {
            // No try/catch is used here. Any exception from the data access layer reaches the
            // caller.
            return FolderObject.GetFolderItemCount(FolderID, GetGrossCount);
        }

        /// <summary>
        /// Gets the aggregation parent folder by ID.
        /// </summary>
        /// <param name="AggregationID">Aggregation id.</param>
        /// <param name="SearchOutputXmlDoc">Search output XML doc.</param>
        /// <returns>Null, On Success
        /// ErrorXML (String), On Failure
        /// </returns>
        public string GetAggregationParentFolderByID(string AggregationID, out XmlDocument SearchOutputXmlDoc)
        {
            string ReturnXml = null;
            string SearchOutputXml = null;
            SearchOutputXmlDoc = null;
            try
            {
                // The raw XML is parsed only on success, so SearchOutputXmlDoc stays null whenever
                // an error string is returned.
                ReturnXml = AggregationObject.GetAggregationFolderByID(AggregationID, out SearchOutputXml);
                if (ReturnXml == null)
                {
                    SearchOutputXmlDoc = new XmlDocument();
                    SearchOutputXmlDoc.LoadXml(SearchOutputXml);
                }
                return ReturnXml;
            }
            catch (Exception exp)
            {
                return Helper.PrepareExceptionErrorXML(exp, "GetAggregationParentFolderByID");
            }
        }

        /// <summary>
        /// Gets the aggregation folder by ID.
        /// </summary>
        /// <param name="FolderID">Folder id.</param>
        /// <param name="GetFolderConfiguration">if set to <c>true</c> [get folder configuration].</param>
        /// <param name="SearchOutputXmlDoc">Search output XML doc.</param>
        /// <returns>Null, On Success
        /// ErrorXML (String), On Failure
        /// </returns>
        public string GetAggregationFolderByID(string FolderID, bool GetFolderConfiguration, out XmlDocument SearchOutputXmlDoc)
        {
            string ReturnXml = null;
            string SearchOutputXml = null;
            SearchOutputXmlDoc = null;
            try
            {
                // The third argument is always false here.
                ReturnXml = FolderObject.GetFolderByID(FolderID, GetFolderConfiguration, false, out SearchOutputXml);
                if (ReturnXml == null)
                {
                    // The document is created only on success, so callers must check the returned
                    // string before using SearchOutputXmlDoc.
                    SearchOutputXmlDoc = new XmlDocument();
                    SearchOutputXmlDoc.LoadXml(SearchOutputXml);
                }
                return ReturnXml;
            }
            catch (Exception exp)
            {
                return Helper.PrepareExceptionErrorXML(exp, "GetAggregationFolderByID");
            }
        }

        /// <summary>
        /// Creates the aggregation folder root.
        /// </summary>
        /// <returns>Null, On Success
        /// ErrorXML (String), On Failure
        /// </returns>
        public string CreateAggregationFolderRoot()
        {
            string ReturnXml = null;
            string FolderInputXml = null;
            string FolderID = null;
            try
            {
                //Prepare Xml to create the aggregation folder
                FolderInputXml = @"<FOLDER>
                                    <FOLDERNAME>" + AggregationFolderRootFolderName + @"</FOLDERNAME>
                                    <FOLDERHIERARCHYTYPE>" + AggregationFolderTreeType + @"</FOLDERHIERARCHYTYPE>
                                    <FOLDERREFERENCEENTITYID>AGGREGATION</FOLDERREFERENCEENTITYID>
                              </FOLDER>";
                //Create Folder in NetSocial
                ReturnXml = FolderObject.CreateFolder(null, ref FolderInputXml, out FolderID);
            }
            catch (Exception exp)
            {
                return Helper.PrepareExceptionErrorXML(exp, "CreateAggregationFolderRoot");
            }
            return ReturnXml;
        }

        #endregion

        #region Aggregation Management

        /// <summary>
        /// Gets the aggregation by ID.
        /// </summary>
        /// <param name="AggregationID">Aggregation id.</param>
        /// <param name="GetAggregationFolderDetails">if set to <c>true</c> [get aggregation folder details].</param>
        /// <param name="AggregationXmlDoc">Aggregation XML doc.</param>
        /// <returns>Null, On Success
        /// ErrorXML (String), On Failure
        /// </returns>
        public string GetAggregationByID(string AggregationID, bool GetAggregationFolderDetails, out XmlDocument AggregationXmlDoc)
        {
            string ReturnXml = null;
            string AggregationXml = null;
            AggregationXmlDoc = null;
            try
            {
                // The third argument is always false here.
                ReturnXml = AggregationObject.GetAggregationByID(AggregationID, GetAggregationFolderDetails, false, out AggregationXml);
                if (ReturnXml == null)
                {
                    AggregationXmlDoc = new XmlDocument();
                    AggregationXmlDoc.LoadXml(AggregationXml);
                }
                return ReturnXml;
            }
            catch (Exception exp)
            {
                return Helper.PrepareExceptionErrorXML(exp, "GetAggregationByID");
            }
        }
        /// <summary>
        /// Creates the aggregation.
        /// </summary>
        /// <param name="strFolderID">Folder id.</param>
        /// <param name="bCreateInCognito">if set to <c>true</c> [create in cognito].</param>
        /// <param name="InputXML">Input XML.</param>
        /// <param name="strAggregationID">Created Aggregation id.</param>
        /// <returns>Null, On Success
        /// ErrorXML (String), On Failure
        /// </returns>     
        public string CreateAggregation(string strFolderID, bool bCreateInCognito,
                                       ref string InputXML, out string strAggregationID)
        {
            string ReturnXml = null;
            string strAggName = null;
            string strAggQuery = null;
            string strAggFn = null;

            string strCognitoParentFolderID = string.Empty;
            string strAggrCognitoID = string.Empty;
            int iAggrFn = 0;
            strAggregationID = string.Empty;
            try
            {
                // The external aggregation is created first so its ID can be stored in the
                // cross-reference data of the core database when the local record is created.
                if (bCreateInCognito)
                {//First create the aggr in the Cognito system
                    //so that we can use the aggr ID to populate the XREF table of the core DB
                    ReturnXml = FolderObject.GetCognitoFolderID(strFolderID, out strCognitoParentFolderID);
                    if (ReturnXml == null && !String.IsNullOrEmpty(strCognitoParentFolderID))
                    {
                        // The external parent folder ID carries the aggregation folder prefix. For
                        // example, "7" becomes "F37".
                        strCognitoParentFolderID = CognitoAggregationFolderPreFix + strCognitoParentFolderID;
                        Helper.GetElementValue(InputXML, "AGGREGATIONNAME", out strAggName);
                        Helper.GetElementValue(InputXML, "QUERY", out strAggQuery);
                        Helper.GetElementValue(InputXML, "AGGREGATEFUNCTION", out strAggFn);
                        // The function name from the input is converted to the numeric index that
                        // the external system expects.
                        iAggrFn = AggregateFunctions.GetAggregateFunction(strAggFn);
                        ReturnXml = CreateCognitoAggregation(strAggName, strAggQuery, iAggrFn.ToString(), strCognitoParentFolderID, out strAggrCognitoID);
                        if (ReturnXml == null)
                        {
                            // The external ID is added before the closing AGGREGATION tag. Every
                            // occurrence is replaced, so the input must have exactly one such tag.
                            InputXML = InputXML.Replace("</AGGREGATION>", "<AGGREGATIONCOGNITOID>" + SecurityElement.Escape(strAggrCognitoID) + "</AGGREGATIONCOGNITOID></AGGREGATION>");
                        }
                    }
                    else
                    {
                        //ParentCognito Folder not found
                        return Helper.PrepareErrorXML("<ERROR>Cognito Folder is not associated with this folder</ERROR>", "CreateAggregation");
                    }
                }
                // The folder relation is added only once the external step has succeeded or been
                // skipped.
                if (ReturnXml == null)
                {
                    // PARENTID='TRUE' and DISASSOCIATE='FALSE' link the new aggregation to its
                    // folder as a child.
                    InputXML = InputXML.Replace("</AGGREGATION>", "<FOLDER_AGGREGATION TYPE='RELATION' DISASSOCIATE='FALSE' PARENTID='TRUE'>" + SecurityElement.Escape(strFolderID) + "</FOLDER_AGGREGATION></AGGREGATION>");
                    //Create Aggregation
                    ReturnXml = AggregationObject.CreateAggregation(ref InputXML, out strAggregationID);
                    // If the local create fails, the external aggregation is removed. The result
                    // of this cleanup is discarded, so the caller receives the create error.
                    if (ReturnXml != null)
                    {
                        //Delete the Cognito Aggregation
                        DeleteCognitoAggregation(strAggrCognitoID);
                    }
                    else
                    {
                        // Each successful create recounts the folder's aggregations, so the stored
                        // item count follows the real number.
                        ReturnXml = UpdateAggregationFolderAggregationCount(strFolderID);
                    }
                }
                return ReturnXml;
            }
            catch (Exception exp)
            {
                return Helper.PrepareExceptionErrorXML(exp, "CreateAggregation");
            }
        }//CreateAggregation

        /// <summary>
        /// Updates the aggregation.
        /// </summary>
        /// <param name="FolderID">Folder id.</param>
        /// <param name="bCreateInCognito">if set to <c>true</c> [create in cognito].</param>
        /// <param name="AggregationInputXml">Aggregation input XML.</param>
        /// <returns>Null, On Success
        /// ErrorXML (String), On Failure
        /// </returns>       
        public string UpdateAggregation(string FolderID, bool bCreateInCognito,
                                       ref string AggregationInputXml)
        {
            string ReturnXml = null;
            string strCognitoFolderID = null;
            string strCognitoAGGID = null;
            string strAggrID = null;

            string strAggName = null;
            string strAggQuery = null;
            string strAggFn = null;
            int iAggrFn = 0;
            try
            {
                // The external update happens only when both the folder and the aggregation have
                // external IDs. If either is missing, only the local record is updated.
                ReturnXml = FolderObject.GetCognitoFolderID(FolderID, out strCognitoFolderID);
                if (ReturnXml == null && !String.IsNullOrEmpty(strCognitoFolderID))
                {
                    // The local aggregation ID is read from the input XML itself.
                    Helper.GetElementValue(AggregationInputXml, "AGGREGATIONID", out strAggrID);
                    ReturnXml = AggregationObject.GetCognitoAggregationID(strAggrID, out strCognitoAGGID);
                }

                if (ReturnXml == null && !String.IsNullOrEmpty(strCognitoAGGID))
                {
                    Helper.GetElementValue(AggregationInputXml, "AGGREGATIONNAME", out strAggName);
                    Helper.GetElementValue(AggregationInputXml, "QUERY", out strAggQuery);
                    Helper.GetElementValue(AggregationInputXml, "AGGREGATEFUNCTION", out strAggFn);
                    iAggrFn = AggregateFunctions.GetAggregateFunction(strAggFn);
                    // The external folder ID passed here is unprefixed. UpdateCognitoAggregation
                    // adds the prefix itself.
                    ReturnXml = UpdateCognitoAggregation(strCognitoAGGID, strAggName, strCognitoFolderID, strAggQuery, iAggrFn.ToString());
                }
                // The local update runs only when the external step succeeded or was skipped.
                if (ReturnXml == null )
                {
                    ReturnXml = AggregationObject.UpdateAggregation(ref AggregationInputXml);
                }
                return ReturnXml;
            }
            catch (Exception exp)
            {
                return Helper.PrepareExceptionErrorXML(exp, "UpdateAggregation");
            }
        }

        /// <summary>
        /// Deletes the aggregation.
        /// </summary>
        /// <param name="strAggregationID">Aggregation id.</param>
        /// <returns>Null, On Success
        /// ErrorXML (String), On Failure
        /// </returns>
        public string DeleteAggregation(string strAggregationID)
        {
            string ReturnXml = null;
            string strCognitoAggregationID = null;
            string InputXml = null;
            string strFolderID = null;
            try
            {
                //Get the cognito aggregation id
                ReturnXml = AggregationObject.GetCognitoAggregationID(strAggregationID, out strCognitoAggregationID);
                // The external aggregation is deleted first. If that fails, the local record is
                // kept.
                if (ReturnXml == null && !String.IsNullOrEmpty(strCognitoAggregationID))
                {
                    ReturnXml = DeleteCognitoAggregation(strCognitoAggregationID);
                }
                if (ReturnXml == null)
                {
                    // The folder ID is read before deletion, because the aggregation's folder link
                    // can no longer be looked up after it is removed. The result of this lookup is
                    // ignored.
                    AggregationObject.GetAggregationFolderID(strAggregationID, out strFolderID);

                    InputXml = "<AGGREGATION><AGGREGATIONID>" + SecurityElement.Escape(strAggregationID) + "</AGGREGATIONID></AGGREGATION>";
                    ReturnXml = AggregationObject.DeleteAggregation(ref InputXml);

                    // The folder count is refreshed only when the delete succeeded and a folder
                    // was found.
                    if (ReturnXml == null && strFolderID != null)
                    {
                        ReturnXml = UpdateAggregationFolderAggregationCount(strFolderID);
                    }
                }
                return ReturnXml;
            }
            catch (Exception exp)
            {
                return Helper.PrepareExceptionErrorXML(exp, "DeleteAGGREGATION");
            }
        }

        /// <summary>
        /// Copies the aggregation.
        /// </summary>
        /// <param name="SourceAggregationID">Source aggregation id.</param>
        /// <param name="AggregationName">Name of the aggregation.</param>
        /// <param name="AggregationQuerry">Aggregation querry.</param>
        /// <param name="AggregationFunction">Aggregation function.</param>
        /// <param name="FolderID">Folder id.</param>
        /// <param name="NewAggregationInputXml">New aggregation input XML.</param>
        /// <param name="CopyAggregationEntityConfigXml">Copy aggregation entity config XML.</param>
        /// <param name="CreateInCognitoSystem">if set to <c>true</c> [create in cognito system].</param>
        /// <param name="AggregationID">Created Aggregation id.</param>
        /// <returns>Null, On Success
        /// ErrorXML (String), On Failure
        /// </returns>
        public string CopyAggregation(string SourceAggregationID, string AggregationName,string AggregationQuerry,string AggregationFunction, string FolderID, ref string NewAggregationInputXml, string CopyAggregationEntityConfigXml, bool CreateInCognitoSystem, out string AggregationID)
        {
            string ReturnXml = null;
            string CognitoParentFolderID = null;
            string CognitoAggregationID = null;
            string SourceAggregationAXml = null;

            string strAggQuery = null;
            string strAggFn = null;
            int iAggrFn = 0;
            
            AggregationID = null;
            try
            {
                if (CreateInCognitoSystem)
                {
                    //Get Parent folder cognito id
                    ReturnXml = FolderObject.GetCognitoFolderID(FolderID, out CognitoParentFolderID);
                    // This check returns early, so the following null test on ReturnXml always
                    // passes.
                    if (ReturnXml != null || String.IsNullOrEmpty(CognitoParentFolderID))
                    {
                        //ParentCognito Folder not found
                        return Helper.PrepareErrorXML("<ERROR>Cognito Folder is not associated with this folder</ERROR>", "CopySegment");
                    }
                    if (ReturnXml == null)
                    {
                        //Get the details of the Source Aggregation
                        ReturnXml = AggregationObject.GetAggregationByID(SourceAggregationID, false, 
                            false, out SourceAggregationAXml);
                    }

                    if (ReturnXml == null)
                    {
                        Helper.GetElementValue(SourceAggregationAXml, "QUERY", out strAggQuery);
                        Helper.GetElementValue(SourceAggregationAXml, "AGGREGATEFUNCTION", out strAggFn);
                        iAggrFn = AggregateFunctions.GetAggregateFunction(strAggFn);
                        
                        // The external parent folder ID gets the aggregation prefix, as in
                        // CreateAggregation.
                        CognitoParentFolderID = CognitoAggregationFolderPreFix + CognitoParentFolderID;
                        
                        //Create a new Cognito Aggregation
                        ReturnXml = CreateCognitoAggregation(AggregationName, strAggQuery, iAggrFn.ToString(), CognitoParentFolderID, out CognitoAggregationID);
                    }

                    if (ReturnXml == null)
                    {
                        // The new external ID is added to the copy's input XML so the local copy
                        // can be cross-referenced with it.
                        NewAggregationInputXml = NewAggregationInputXml.Replace("</AGGREGATION>", "<AGGREGATIONCOGNITOID>" + SecurityElement.Escape(CognitoAggregationID) + "</AGGREGATIONCOGNITOID></AGGREGATION>");
                    }
                }
                if (ReturnXml == null)
                {
                    ReturnXml = AggregationObject.CopyAggregation(SourceAggregationID, ref NewAggregationInputXml, 
                        CopyAggregationEntityConfigXml, out AggregationID);
                    // If the local copy fails, the external copy is removed, and the caller
                    // receives the copy error. When nothing was created externally,
                    // CognitoAggregationID is still null at this point.
                    if (ReturnXml != null)
                    {
                        //If Error Copy occured, delete the cognito copy
                        //If error in deleting cognito copy then do not do anything
                        DeleteCognitoAggregation(CognitoAggregationID);
                    }
                    else
                    {
                        // Only the target folder's count is refreshed, because the source folder
                        // does not change.
                        ReturnXml = UpdateAggregationFolderAggregationCount(FolderID);
                    }
                }
                return ReturnXml;
            }
            catch (Exception exp)
            {
                return Helper.PrepareExceptionErrorXML(exp, "CopyAggregation");
            }
        }

        /// <summary>
        /// Gets the cognito aggregation ID.
        /// </summary>
        /// <param name="strAggregationID">Aggregation id.</param>
        /// <param name="CognitoAggregationID">Cognito aggregation id.</param>
        /// <returns></returns>
        public string GetCognitoAggregationID(string strAggregationID, 
            out string CognitoAggregationID)
        {
            return AggregationObject.GetCognitoAggregationID(strAggregationID, out CognitoAggregationID);
        }

        /// <summary>
        /// Creates the cognito aggregation.
        /// </summary>
        /// <param name="strAggName">Name of the aggregation.</param>
        /// <param name="strAggQuery">The aggregation query.</param>
        /// <param name="strAggFn">The aggregation function.</param>
        /// <param name="strCognitoFolderID">The  folder id in cognito.</param>
        /// <param name="strCognitoAggregationID">The out parameter is the created aggregation id in cognito.</param>
        /// <returns>Null on Success, Error string on failure</returns>
        private string CreateCognitoAggregation(string strAggName, string strAggQuery, string strAggFn, string strCognitoFolderID, out string strCognitoAggregationID)
        {
            string ReturnXml = null;
            string InputXML = null;
            string AggregationTranslatedXML = null;
            strCognitoAggregationID = string.Empty;
            // The name and folder ID are escaped. The query is inserted as raw XML because the
            // translator parses it as markup. PROTECT is 0, and the user is the external admin
            // account.
            InputXML = @"<AGGREGATION>
                           <NAME>" + SecurityElement.Escape(strAggName) + "</NAME><FOLDERID>" + SecurityElement.Escape(strCognitoFolderID) + "</FOLDERID><FUNCTIONINDEX>" + strAggFn + "</FUNCTIONINDEX><PROTECT>0</PROTECT><USERID>" + Helper.CognitoAdminID + "</USERID><QUERY>" + strAggQuery + "</QUERY></AGGREGATION>";
            //translate the Aggregation Query in Search Translator
            ReturnXml = Translator.ConvertNSearchXmlToAggregationQuery(ref  InputXML);
            if (ReturnXml == null)
            {
                // The translated aggregation is wrapped in a transactional CREATEDATA operation on
                // ENTITY.
                AggregationTranslatedXML = @"<INPUTXML>
	                            <TRANSACTION>True</TRANSACTION>
	                            <OPERATION>
		                            <OBJECTNAME>ENTITY</OBJECTNAME>
		                            <METHOD>CREATEDATA</METHOD>
		                            <PARAM Name='INPUTXML'>" + InputXML + @"</PARAM>
	                            </OPERATION>
                            </INPUTXML>";
                ReturnXml = objCognitoAgg.CreateAggregation(ref AggregationTranslatedXML);
                //Get the created aggregation id
                if (ReturnXml == null)
                {
                    // The created ID is read from the ID element of the response, which is written
                    // back through the ref argument.
                    Helper.GetElementValue(AggregationTranslatedXML, "ID", out strCognitoAggregationID);
                }
            }

            return ReturnXml;
        }

        /// <summary>
        /// Updates the cognito aggregation.
        /// </summary>
        /// <param name="CognitoAggregationID">The cognito aggregation ID.</param>
        /// <param name="CognitoAggregationName">Name of the cognito aggregation.</param>
        /// <param name="FolderID">The folder ID.</param>
        /// <param name="strAggQuery">The aggregation query.</param>
        /// <param name="strAggFn">The aggregation function.</param>
        /// <returns>Null on Success, Error string on failure</returns>
        private string UpdateCognitoAggregation(string CognitoAggregationID, string CognitoAggregationName, string FolderID, string strAggQuery, string strAggFn)
        {
            string ReturnXml = null;
            string InputXmlDoc = null;
            string AggregationTranslatedXML = null;
            try
            {
                // The prefix is added here, so callers must pass the unprefixed external folder
                // ID.
                FolderID = CognitoAggregationFolderPreFix + FolderID;
                InputXmlDoc = @"<AGGREGATION>
                                        <ID>" + SecurityElement.Escape(CognitoAggregationID) + @"</ID>
                                        <NAME>" + SecurityElement.Escape(CognitoAggregationName) + "</NAME><FOLDERID>" + SecurityElement.Escape(FolderID) + "</FOLDERID><FUNCTIONINDEX>"+strAggFn+"</FUNCTIONINDEX><PROTECT>0</PROTECT><USERID>" + Helper.CognitoAdminID + "</USERID><QUERY>" + strAggQuery + "</QUERY></AGGREGATION>";

                //translate the Aggregation Query in Search Translator
                ReturnXml = Translator.ConvertNSearchXmlToAggregationQuery(ref InputXmlDoc);
                if (ReturnXml == null)
                {
                    AggregationTranslatedXML = @"<INPUTXML>
	                            <TRANSACTION>True</TRANSACTION>
	                            <OPERATION>
		                            <OBJECTNAME>ENTITY</OBJECTNAME>
		                            <METHOD>UPDATEDATA</METHOD>
		                            <PARAM Name='INPUTXML'>" + InputXmlDoc + @"</PARAM>
	                            </OPERATION>
                            </INPUTXML>";
                    ReturnXml = objCognitoAgg.UpdateAggregation(ref AggregationTranslatedXML);
                }
                return ReturnXml;
            }
            catch (Exception exp)
            {
                return Helper.PrepareExceptionErrorXML(exp, "UpdateCognitoAggregation");
            }

        }

        /// <summary>
        /// Deletes the cognito aggregation.
        /// </summary>
        /// <param name="CognitoAggregationID">The cognito aggregation ID.</param>
        /// <returns>Null on Success, Error string on failure</returns>
        private string DeleteCognitoAggregation(string CognitoAggregationID)
        {
            string ReturnXml = null;
            try
            {
                ReturnXml = objCognitoAgg.DeleteAggregation(CognitoAggregationID);
                return ReturnXml;
            }
            catch (Exception exp)
            {
                return Helper.PrepareExceptionErrorXML(exp, "DeleteCognitoAggregation");
            }
        }

        /// <summary>
        /// Gets the cognito aggregation SQL by ID.
        /// </summary>
        /// <param name="CognitoAggregationID">The cognito aggregation ID.</param>
        /// <param name="OutPutXml">The Output XML.</param>
        /// <returns>Null on Success, Error string on failure</returns>
        public string GetCognitoAggregationSQLByID(string CognitoAggregationID, out string OutPutXml)
        {
            string ReturnXml = null;
            OutPutXml = null;
            try
            {
                ReturnXml = objCognitoAgg.GetAggregationSQLByID(CognitoAggregationID, out OutPutXml);
                return ReturnXml;
            }
            catch (Exception exp)
            {
                return Helper.PrepareExceptionErrorXML(exp, "GetCognitoAggregationSQLByID");
            }
        }

        /// <summary>
        /// Gets the cognito aggregation SQL by selection.
        /// </summary>
        /// <param name="CriteriaXml">The criteria XML.</param>
        /// <param name="AggregateFunction">The aggregate function.</param>
        /// <param name="OutPutXml">The Output XML.</param>
        /// <returns>Null on Success, Error string on failure</returns>
        public string GetCognitoAggregationSQLBySelection(string CriteriaXml, string AggregateFunction, out string OutPutXml)
        {
            string ReturnXml = null;
            string InputXML = null;
            string InputXmlDoc = null;
            OutPutXml = null;
            try
            {
                // The criteria XML is inserted unescaped because it is markup, while the function
                // index is escaped as text.
                InputXML = "<AGGREGATION>" + CriteriaXml + "<FUNCTIONINDEX>" + SecurityElement.Escape(AggregateFunction) + "</FUNCTIONINDEX></AGGREGATION>";
                // The translator result is checked before the request is built.
                ReturnXml = Translator.ConvertNSearchXmlToAggregationQuery(ref InputXML);
                if (ReturnXml != null)
                {
                    return ReturnXml;
                }
                InputXmlDoc = @"<INPUTXML>
	                            <TRANSACTION>True</TRANSACTION>
	                            <OPERATION>
		                            <OBJECTNAME>ENTITY</OBJECTNAME>
		                            <METHOD>GETDATA</METHOD>
		                            <PARAM Name='INPUTXML'>" + InputXML + @"</PARAM>
	                            </OPERATION>
                            </INPUTXML>";
                ReturnXml = objCognitoAgg.GetAggregationSQLBySelection(ref InputXmlDoc, out OutPutXml);

                return ReturnXml;
            }
            catch (Exception exp)
            {
                return Helper.PrepareExceptionErrorXML(exp, "GetCognitoAggregationSQLBySelection");

            }
        }

        /// <summary>
        /// Gets the cognito aggregation set by ID.
        /// </summary>
        /// <param name="CognitoAggregationID">The cognito aggregation ID.</param>
        /// <param name="MaxCount">The max count.</param>
        /// <param name="OutPutXml">The Output XML.</param>
        /// <returns>Null on Success, Error string on failure</returns>
        public string GetCognitoAggregationSetByID(string CognitoAggregationID, int MaxCount, out string OutPutXml)
        {
            string ReturnXml = null;
            OutPutXml = null;
            try
            {
                ReturnXml = objCognitoAgg.GetAggregationSetByID(CognitoAggregationID, MaxCount, out OutPutXml);
                return ReturnXml;
            }
            catch (Exception exp)
            {
                return Helper.PrepareExceptionErrorXML(exp, "GetCognitoAggregationSetByID");
            }
        }

        /// <summary>
        /// Gets the cognito aggregation set by selection.
        /// </summary>
        /// <param name="CriteriaXml">The criteria XML.</param>
        /// <param name="AggregateFunction">The aggregate function.</param>
        /// <param name="SearchOutputXmlDoc">The Search Output Xml Doc.</param>
        /// <returns></returns>
        public string GetCognitoAggregationSetBySelection(string CriteriaXml, string AggregateFunction, out XmlDocument SearchOutputXmlDoc)
        {
            string ReturnXml = null;
            string InputXmlDoc = null;
            string OutPutXml = null;
            string InputXML = null;
            SearchOutputXmlDoc = null;
            try
            {
                // The configured query timeout is sent along with the criteria, so the external
                // query is bounded by that setting.
                InputXML = @"<AGGREGATION>" + 
                                    CriteriaXml + 
                                    "<TIMEOUT>" + 
                                    Settings.QueryTimeOut.ToString () + 
                                    @"</TIMEOUT>
                                    <FUNCTIONINDEX>" + 
                                        SecurityElement.Escape(AggregateFunction) + 
                                    @"</FUNCTIONINDEX>
                                </AGGREGATION>";
                ReturnXml = Translator.ConvertNSearchXmlToAggregationQuery(ref InputXML);
                if (ReturnXml == null)
                {
                    InputXmlDoc = @"<INPUTXML>
	                                <TRANSACTION>True</TRANSACTION>
	                                <OPERATION>
		                                <OBJECTNAME>ENTITY</OBJECTNAME>
		                                <METHOD>GETDATA</METHOD>
		                                <PARAM Name='INPUTXML'>" + InputXML + @"</PARAM>
	                                </OPERATION>
                                </INPUTXML>";
                    ReturnXml = objCognitoAgg.GetAggregationSetBySelection(ref InputXmlDoc, out OutPutXml);
                    // An empty output still yields an empty XmlDocument rather than null, so on
                    // success callers always receive a document.
                    if (ReturnXml == null)
                    {
                        SearchOutputXmlDoc = new XmlDocument();
                        if (!String.IsNullOrEmpty(OutPutXml))
                        {
                            SearchOutputXmlDoc.LoadXml(OutPutXml);
                        }
                    }
                }
                return ReturnXml;

            }
            catch (Exception exp)
            {
                return Helper.PrepareExceptionErrorXML(exp, "GetCognitoAggregationSetBySelection");
            }
        }

        #endregion

        #region Folder Treeview

        /// <summary>
        /// Returns the Folder Tree Structure for aggregation folders in the required folder.
        /// </summary>
        /// <returns>Return xml or an error in the form of an xml string specifying the erorr encountered.</returns>
        public string GetAggregationFolderTreeHierarchy(string TreePostBackType, string TreeSelectionMode, bool GetAggregationCount, bool CreateIfNotFound, out XmlDocument TreeXmlDoc)
        {
            string strErrXML = null;
            string strFolderHierarchyXml = null;
            XmlDocument TreeDOM = null;
            string strXSLFileLocation = null;
            XsltArgumentList XSLParams = null;
            TreeXmlDoc = null;

            try
            {
                //Get the Folder hierarchy for the Area.
                strErrXML = FolderObject.GetFolderHierarchyTypeList(AggregationFolderTreeType, false, out strFolderHierarchyXml);

                if (strErrXML == null && !String.IsNullOrEmpty(strFolderHierarchyXml))
                {
                    TreeDOM = new XmlDocument();
                    TreeDOM.LoadXml(strFolderHierarchyXml);

                    // A root element with no children means the aggregation root folder does not
                    // exist yet.
                    if (TreeDOM.DocumentElement.ChildNodes.Count == 0)
                    {
                        // Only callers that pass CreateIfNotFound cause the root to be created.
                        // Otherwise the empty tree is transformed as it is.
                        if (CreateIfNotFound)
                        {
                            //The Root Folder does not exist.
                            //Create it and again get the Folder XML
                            strErrXML = this.CreateAggregationFolderRoot();

                            if (strErrXML == null)
                            {
                                // The hierarchy is fetched again so the tree includes the new
                                // root. If this fetch fails, the previous empty TreeDOM is still
                                // transformed.
                                strErrXML = FolderObject.GetFolderHierarchyTypeList(AggregationFolderTreeType, false, out strFolderHierarchyXml);
                                if (strErrXML == null && !String.IsNullOrEmpty(strFolderHierarchyXml))
                                {
                                    TreeDOM = new XmlDocument();
                                    TreeDOM.LoadXml(strFolderHierarchyXml);
                                }
                            }
                        }
                    }

                    if (TreeDOM != null)
                    {
                        //XSL Path
                        strXSLFileLocation = ALSolutionCommon.GetXSLTPath(TenantName, SolutionName) + "AggregationTree.xslt";

                        //XSLT Params
                        XSLParams = new XsltArgumentList();
                        XSLParams.AddParam("TenantName", "", TenantName);
                        XSLParams.AddParam("PostbackType", "", TreePostBackType);
                        XSLParams.AddParam("SelectionMode", "", TreeSelectionMode);
                        // The whole tree is loaded here, so on-demand loading, icons and drag and
                        // drop are all switched off.
                        XSLParams.AddParam("GetOnDemand", "", "false");
                        XSLParams.AddParam("UseIcons", "", "false");
                        XSLParams.AddParam("ThemeName", "", ThemeName);
                        XSLParams.AddParam("EnableDragDrop", "", "false");
                        XSLParams.AddParam("Level", "", "0");
                        // GetAggregationCount is passed to the stylesheet as the string "True" or
                        // "False".
                        XSLParams.AddParam("DisplaySegemtnCount", "", GetAggregationCount.ToString());
                        //Transform Xml
                        strErrXML = Helper.XsltTransformation(ref TreeDOM, strXSLFileLocation, XSLParams, out TreeXmlDoc);

                        //Allow Expansion of first level node
                        if (strErrXML == null && TreeXmlDoc != null)
                        {
                            ((System.Xml.XmlElement)TreeXmlDoc.DocumentElement.FirstChild).SetAttribute("GetDataOnDemand", "false");
                            ((System.Xml.XmlElement)TreeXmlDoc.DocumentElement.FirstChild).SetAttribute("Selectionmode", "None");
                            ((System.Xml.XmlElement)TreeXmlDoc.DocumentElement.FirstChild).SetAttribute("PostbackType", "Select");
                        }
                    }
                }
                return strErrXML;
            }
            catch (Exception exp)
            {
                return Helper.PrepareExceptionErrorXML(exp, "GetAggregationFolderTreeHierarchy");
            }
        }

        /// <summary>
        /// Returns a node representing the root folder of the Aggregation tree with a placeholder to the child nodes.
        /// </summary>
        /// <returns>Return xml or an error in the form of an xml string specifying the erorr encountered.</returns>
        public string GetAggregationFolderRootTree(string TreePostBackType, string TreeSelectionMode, bool GetAggregationCount, out XmlDocument TreeXmlDoc)
        {
            // The short overload turns off aggregations, icons, drag and drop and on-demand
            // loading.
            return GetAggregationFolderRootTree(TreePostBackType, TreeSelectionMode, false, false, false, false, GetAggregationCount, out TreeXmlDoc);
        }
        /// <summary>
        /// Returns a node representing the root folder of the Aggregation tree with a placeholder to the child nodes.
        /// </summary>
        /// <returns>Return xml or an error in the form of an xml string specifying the erorr encountered.</returns>
        public string GetAggregationFolderRootTree(string TreePostBackType, string TreeSelectionMode, bool IncludeAggregation, bool ShowIcons, bool EnableDragDrop, bool GetOnDemand, bool GetAggregationCount, out XmlDocument TreeXmlDoc)
        {
            string strErrXML = null;
            string strFolderHierarchyXml = null;
            XmlDocument TreeDOM = null;
            string strXSLFileLocation = null;
            XsltArgumentList XSLParams = null;
            TreeXmlDoc = null;

            try
            {
                //Get the first level description.
                strErrXML = FolderObject.GetFirstLevelFolderHierarchyTypeList(AggregationFolderTreeType, false, out strFolderHierarchyXml);

                if (strErrXML == null)
                {
                    TreeDOM = new XmlDocument();
                    // Unlike the full-tree method, this one has no empty check, so a null result
                    // makes LoadXml throw, and the exception is caught below.
                    TreeDOM.LoadXml(strFolderHierarchyXml);

                    //XSL Path
                    strXSLFileLocation = ALSolutionCommon.GetXSLTPath(TenantName, SolutionName) + "AggregationTree.xslt";

                    //XSLT Params
                    XSLParams = new XsltArgumentList();
                    XSLParams.AddParam("TenantName", "", TenantName);
                    XSLParams.AddParam("PostbackType", "", TreePostBackType);
                    XSLParams.AddParam("SelectionMode", "", TreeSelectionMode);
                    XSLParams.AddParam("GetOnDemand", "", GetOnDemand.ToString());
                    XSLParams.AddParam("UseIcons", "", ShowIcons.ToString());
                    XSLParams.AddParam("ThemeName", "", ThemeName);
                    XSLParams.AddParam("EnableDragDrop", "", EnableDragDrop.ToString());
                    // The root nodes are always at level 0.
                    XSLParams.AddParam("Level", "", "0");
                    XSLParams.AddParam("DisplaySegemntCount", "", GetAggregationCount.ToString());
                    //Transform Xml
                    strErrXML = Helper.XsltTransformation(ref TreeDOM, strXSLFileLocation, XSLParams, out TreeXmlDoc);

                    //Allow Expansion of first level node
                    if (strErrXML == null && TreeXmlDoc != null)
                    {
                        ((System.Xml.XmlElement)TreeXmlDoc.DocumentElement.FirstChild).SetAttribute("GetDataOnDemand", "false");
                        ((System.Xml.XmlElement)TreeXmlDoc.DocumentElement.FirstChild).SetAttribute("Selectionmode", "Select");
                        ((System.Xml.XmlElement)TreeXmlDoc.DocumentElement.FirstChild).SetAttribute("PostbackType", "Select");
                    }
                }
                return strErrXML;
            }
            catch (Exception exp)
            {
                return Helper.PrepareExceptionErrorXML(exp, "GetAggregationFolderRootTree");
            }
        }

        /// <summary>
        /// Returns the immediate non aggregation sub folder tree for the specified parent for the Aggregation folder hierarchy type
        /// </summary>
        /// <returns>Return xml or an error in the form of an xml string specifying the erorr encountered.</returns>
        public string GetAggregationSubFolderTree(string ParentFolderID, string TreePostBackType, string TreeSelectionMode, bool GetOnDemand, bool GetAggregationCount, out XmlDocument TreeXmlDoc)
        {
            // The short overload leaves out aggregations, icons and drag and drop.
            return GetAggregationSubFolderTree(ParentFolderID, TreePostBackType, TreeSelectionMode, false, false, false, GetOnDemand, GetAggregationCount, out TreeXmlDoc);
        }
        /// <summary>
        /// Returns the immediate non aggregation sub folder tree for the specified parent for the Aggregation folder hierarchy type
        /// </summary>
        /// <returns>Return xml or an error in the form of an xml string specifying the erorr encountered.</returns>
        public string GetAggregationSubFolderTree(string ParentFolderID, string TreePostBackType, string TreeSelectionMode, bool IncludeAggregation, bool ShowIcons, bool EnableDragDrop, bool GetOnDemand, bool GetAggregationCount, out XmlDocument TreeXmlDoc)
        {
            string strErrXML = null;
            string strFolderHierarchyXml = null;
            XmlDocument TreeDOM = null;

            string strAggregationXml = null;
            XmlDocument TreeAggregationDOM = null;

            string strXSLFileLocation = null;
            XsltArgumentList XSLParams = null;
            TreeXmlDoc = null;

            XmlElement FolderLevelXmlElement = null;
            XmlElement FolderXmlElement = null;

            // -1 is the level used when it cannot be worked out, for example in on-demand mode,
            // where the parent row is not part of the result.
            int FolderLevel = -1;

            try
            {
                //Get the sub folders list in this folder.
                if (GetOnDemand)
                {
                    // In on-demand mode only the direct children are fetched. Otherwise the whole
                    // subtree is fetched, including the parent's own row.
                    strErrXML = FolderObject.GetFolderList(ParentFolderID, false, out strFolderHierarchyXml);
                }
                else
                {
                    strErrXML = FolderObject.GetAllSubFolderList(ParentFolderID, false, out strFolderHierarchyXml);
                }

                if (strErrXML == null)
                {
                    TreeDOM = new XmlDocument();
                    TreeDOM.LoadXml(strFolderHierarchyXml);

                    if (!GetOnDemand)
                    {
                        //Get the Level of the queried folder
                        FolderXmlElement = (XmlElement)TreeDOM.SelectSingleNode("FOLDERCOLLECTION/FOLDER[FOLDERID='" + ParentFolderID + "']");
                        if (FolderXmlElement != null)
                        {
                            FolderLevelXmlElement = (XmlElement)FolderXmlElement.SelectSingleNode("FOLDERLEVEL");
                            if (FolderLevelXmlElement != null)
                            {
                                //Set the Level of children to 1 above the parent
                                FolderLevel = int.Parse(FolderLevelXmlElement.InnerText) + 1;

                                //Remove the folder level element as not required
                                FolderLevelXmlElement.ParentNode.RemoveChild(FolderLevelXmlElement);
                            }
                        }
                    }

                    if (IncludeAggregation)
                    {
                        //Get the aggregations in this folder.
                        strErrXML = AggregationObject.GetAggregationList(ParentFolderID, out strAggregationXml);
                        if (strErrXML == null)
                        {
                            TreeAggregationDOM = new XmlDocument();
                            TreeAggregationDOM.LoadXml(strAggregationXml);

                            if (TreeDOM != null && TreeAggregationDOM != null)
                            {
                                // Aggregation nodes are appended as siblings after the folder
                                // nodes under the first root element, so the stylesheet sees both
                                // in one collection.
                                TreeDOM.FirstChild.InnerXml = TreeDOM.FirstChild.InnerXml + TreeAggregationDOM.FirstChild.InnerXml;
                            }
                            else if (TreeAggregationDOM != null)
                            {
                                // TreeDOM is always set by this point, so this branch does not
                                // run.
                                TreeDOM = TreeAggregationDOM;
                            }
                        }
                    }

                    //XSL Path
                    strXSLFileLocation = ALSolutionCommon.GetXSLTPath(TenantName, SolutionName) + "AggregationTree.xslt";

                    //XSLT Params
                    XSLParams = new XsltArgumentList();
                    XSLParams.AddParam("TenantName", "", TenantName);
                    XSLParams.AddParam("PostbackType", "", TreePostBackType);
                    XSLParams.AddParam("SelectionMode", "", TreeSelectionMode);
                    XSLParams.AddParam("GetOnDemand", "", GetOnDemand.ToString());
                    XSLParams.AddParam("UseIcons", "", ShowIcons.ToString());
                    XSLParams.AddParam("ThemeName", "", ThemeName);
                    XSLParams.AddParam("EnableDragDrop", "", EnableDragDrop.ToString());
                    // The computed level, or -1, tells the stylesheet how deep these nodes are.
                    XSLParams.AddParam("Level", "", FolderLevel.ToString());
                    XSLParams.AddParam("DisplaySegemtnCount", "", GetAggregationCount.ToString());
                    //Transform Xml
                    strErrXML = Helper.XsltTransformation(ref TreeDOM, strXSLFileLocation, XSLParams, out TreeXmlDoc);
                }
                return strErrXML;
            }
            catch (Exception exp)
            {
                return Helper.PrepareExceptionErrorXML(exp, "GetAggregationSubFolderTree");
            }
        }

        #endregion
    }
}
