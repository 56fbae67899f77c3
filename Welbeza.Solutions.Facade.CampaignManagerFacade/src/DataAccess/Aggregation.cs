/*
 * Gives campaign-manager callers create, update, delete and copy operations on aggregations, plus
 * lookups of an aggregation, its folder and a folder's aggregations. Writes go straight to the
 * campaign manager web service client set up in the constructor. Reads build a SEARCH XML request
 * from the session values and run it through the Helper instance's GetHierarchialData. Every
 * method returns a string and catches exceptions, turning them into error XML instead of throwing.
 * Most methods wrap their work in Start and End profile log entries. GetCognitoAggregationID and
 * GetAggregationFolderID run one of the lookups and then pull a single element out of its result.
 */
using System;
using System.Security;
using System.Text;
using System.Windows;


using System.Data.OleDb;


using Welbeza.Solutions.Facade.CampaignManagerFacade.Common;
using Welbeza.Solutions.Facade.CommonFacade;
using Welbeza.WebServices;

namespace Welbeza.Solutions.Facade.CampaignManagerFacade.DataAccess
{
    class Aggregation : BaseFacade
    {
        string InstallationDir;
        string WebServiceUrl;
        /// <summary>
        /// Built only in the constructor, with the request header and URL already set. Every write
        /// method calls through it without a null check, which relies on the constructor throwing
        /// when no URL is configured.
        /// </summary>
        WebServices.ALCampaignManagerWS.ALCampaignManagerWS ALCMWebService;
        /// <summary>
        /// Supplies the request header for the web service client and runs the SEARCH queries for
        /// every read method.
        /// </summary>
        Helper HelperObj;
        public WebServices.ALSearchWS.Search ALSearchWebService;
        
        #region constructor
        /// <summary>
        /// The Helper is created before the web service client because the client's header comes
        /// from it. An empty or missing URL throws, so no instance can exist without a configured
        /// client.
        /// </summary>
        public Aggregation(string SessionID, string UserID, string TenantName, string CurrentLanguage)
            : base(SessionID, UserID, TenantName, CurrentLanguage)
        {
            InstallationDir = ALSolutionCommon.GetInstallationDir();

            HelperObj = new Helper(SessionID, UserID, TenantName, CurrentLanguage);
            
            WebServiceUrl = ALCommon.GetWebServiceURL("ALCampaignManagerWS");

            if (!string.IsNullOrEmpty(WebServiceUrl))
            {
                ALCMWebService = new WebServices.ALCampaignManagerWS.ALCampaignManagerWS();
                // The header is taken once here, so the session values it carries stay fixed for
                // the life of this instance.
                ALCMWebService.ALServiceHeaderValue = HelperObj.GetALRequestHeader();
                ALCMWebService.Url = WebServiceUrl;
            }
            else
            {
                throw new Exception("WebService Url Not Found in web configuration xml");
            }
        }
        #endregion

        /// <summary>
        /// InputXml is passed by ref, so the caller sees whatever the service writes back into it.
        /// AggregationID receives the new ID from the service and stays null if an exception
        /// occurs. The string returned is the service's reply as received, or exception error XML.
        /// </summary>
        public string CreateAggregation(ref string InputXml, out string AggregationID)
        {
            string OutputXml = null;
            // Out parameters must be assigned on every path, including the exception path, so this
            // is set before the try.
            AggregationID = null;
            try
            {
                Logger.WriteProfileLog("CreateAggregation", "Start");

                OutputXml = ALCMWebService.CreateAggregation(ref InputXml, out AggregationID);
                if (OutputXml != null)
                {
                    Helper.PrepareErrorXML(OutputXml, "CreateAggregation");
                }
            }
            catch (Exception ex)
            {
                // Exceptions, including failures from the service call, become an error XML
                // string, so callers check the return value instead of catching.
                OutputXml = Helper.PrepareExceptionErrorXML(ex, "CreateAggregation");
            }
            finally
            {
                Logger.WriteProfileLog("CreateAggregation", "End");
            }
            return OutputXml;
        }

        /// <summary>
        /// Follows the same pattern as CreateAggregation: the service's reply is returned, a
        /// non-null reply is also handed to PrepareErrorXML, and any exception becomes error XML.
        /// </summary>
        public string UpdateAggregation(ref string InputXml)
        {
            string OutputXml = null;
            try
            {
                Logger.WriteProfileLog("UpdateAggregation", "Start");

                OutputXml = ALCMWebService.UpdateAggregation(ref InputXml);
                if (OutputXml != null)
                {
                    Helper.PrepareErrorXML(OutputXml, "ErroXml");
                }
            }
            catch (Exception ex)
            {
                OutputXml = Helper.PrepareExceptionErrorXML(ex, "UpdateAggregation");
            }
            finally
            {
                Logger.WriteProfileLog("UpdateAggregation", "End");
            }
            return OutputXml;
        }

        public string DeleteAggregation(ref string InputXml)
        {
            string OutputXml = null;
            try
            {
                Logger.WriteProfileLog("DeleteAggregation", "Start");

                OutputXml = ALCMWebService.DeleteAggregation(ref InputXml);
                if (OutputXml != null)
                {
                    Helper.PrepareErrorXML(OutputXml, "DeleteAggregation");
                }
            }
            catch (Exception ex)
            {
                OutputXml = Helper.PrepareExceptionErrorXML(ex, "DeleteAggregation");
            }
            finally
            {
                Logger.WriteProfileLog("DeleteAggregation", "End");
            }
            return OutputXml;
        }

        /// <summary>
        /// Returns an error string and puts the search result in OutputXml. The request is
        /// assembled in parts: a fixed header with an AGGREGATIONID filter, an optional SELECTLIST,
        /// an optional folder relationship, and finally the closing tags. For example,
        /// GetOnlyBasicInfo true and GetAggregationFolderDetails false give the filter plus a
        /// five-field select list.
        /// </summary>
        public string GetAggregationByID(string AggregationID, 
                                    bool GetAggregationFolderDetails,
                                    bool GetOnlyBasicInfo,
                                    out string OutputXml)
        {
            string ErrorReturn = null;
            StringBuilder StrBuilder = null;
            OutputXml = null;

            try
            {
                Logger.WriteProfileLog("GetAggregationByID", "Start");

                StrBuilder = new StringBuilder();

                // Every inserted value goes through SecurityElement.Escape, so characters such as
                // <, & or ' cannot break the XML. For example, an ID of A'B is inserted as
                // A&apos;B and does not close the attribute quotes early.
                StrBuilder.AppendFormat(
                                  @"<SEARCH>
                                            <SESSIONINFO Language='{0}' TenantName='{1}' UserID='{2}' SessionID='{3}'/>
						                    <TARGETOBJECT>AGGREGATION</TARGETOBJECT>
						                    <TARGETOBJECTTYPE>ENTITY</TARGETOBJECTTYPE>
						                    <TARGETENTITY>
                                                <FILTERLIST>
							                    <FILTER>
								                    <EXPRESSION>AGGREGATIONID</EXPRESSION>
								                    <OPERATOR>EQUALTO</OPERATOR>
								                    <EXPRESSIONVALUE>{4}</EXPRESSIONVALUE>
								                    <ISCASESENSITIVE>False</ISCASESENSITIVE>
							                    </FILTER>
							                    </FILTERLIST>", SecurityElement.Escape(CurrentLanguage), SecurityElement.Escape(TenantName),
                                                                SecurityElement.Escape(UserID), SecurityElement.Escape(SessionID), SecurityElement.Escape(AggregationID));

                if (GetOnlyBasicInfo)
                {
                    // This literal has no format arguments, so it must contain no braces: a { or }
                    // here would make AppendFormat throw a FormatException. The same applies to
                    // the later appends.
                    StrBuilder.AppendFormat(@"<SELECTLIST>
                                                        <EXPRESSION>
                                                            <FIELDNAME>AGGREGATIONID</FIELDNAME>
                                                            <ALIAS>AGGREGATIONID</ALIAS>
                                                        </EXPRESSION>
                                                        <EXPRESSION>
                                                            <FIELDNAME>AGGREGATIONNAME</FIELDNAME>
                                                            <ALIAS>AGGREGATIONNAME</ALIAS>
                                                        </EXPRESSION>
                                                        <EXPRESSION>
                                                            <FIELDNAME>AGGREGATEFUNCTION</FIELDNAME>
                                                            <ALIAS>AGGREGATEFUNCTION</ALIAS>
                                                        </EXPRESSION>
                                                        <EXPRESSION>
                                                            <FIELDNAME>AGGREGATIONSTATUS</FIELDNAME>
                                                            <ALIAS>AGGREGATIONSTATUS</ALIAS>
                                                        </EXPRESSION>
                                                        <EXPRESSION>
                                                            <FIELDNAME>AGGREGATIONCOGNITOID</FIELDNAME>
                                                            <ALIAS>AGGREGATIONCOGNITOID</ALIAS>
                                                        </EXPRESSION>
                                                    </SELECTLIST>");
                }

                // The relationship is appended before the closing tags, so it stays inside
                // TARGETENTITY alongside the filter and select list.
                if (GetAggregationFolderDetails)
                {
                    StrBuilder.AppendFormat(@"<RELATIONSHIP NAME='FOLDER_AGGREGATION' HIERARCHY='BOTTOMUP'/>");
                }

                // The closing tags must be appended last. The header leaves TARGETENTITY and
                // SEARCH open so that the optional parts can be placed inside them.
                StrBuilder.AppendFormat(@"</TARGETENTITY>
					                    </SEARCH>");


                ErrorReturn = HelperObj.GetHierarchialData(StrBuilder.ToString(), out OutputXml);
                if (ErrorReturn != null)
                {
                    Helper.PrepareErrorXML(ErrorReturn, "GetAggregationByID");
                }
            }
            catch (Exception ex)
            {
                ErrorReturn = Helper.PrepareExceptionErrorXML(ex, "GetAggregation");
            }
            finally
            {
                Logger.WriteProfileLog("GetAggregation", "End");
            }

            return ErrorReturn;
        }

        /// <summary>
        /// Finds the folder that holds the given aggregation. It targets FOLDER and filters on
        /// AGGREGATIONID across the FOLDER_AGGREGATION relationship in BOTTOMUP direction, the
        /// reverse of GetAggregationList.
        /// </summary>
        public string GetAggregationFolderByID(string AggregationID, out string OutputXml)
        {
            string ErrorReturn = null;
            StringBuilder StrBuilder = null;
            OutputXml = null;

            try
            {
                Logger.WriteProfileLog("GetAggregationFolderByID", "Start");

                StrBuilder = new StringBuilder();

                // Unlike GetAggregationByID, the whole request, including its closing tags, is
                // built in this single call because it has no optional parts.
                StrBuilder.AppendFormat(
                                  @"<SEARCH>
                                            <SESSIONINFO Language='{0}' TenantName='{1}' UserID='{2}' SessionID='{3}'/>
						                    <TARGETOBJECT>FOLDER</TARGETOBJECT>
						                    <TARGETOBJECTTYPE>ENTITY</TARGETOBJECTTYPE>
						                    <TARGETENTITY>
                                                <FILTERLIST>
							                    <FILTER>
								                    <EXPRESSION>AGGREGATIONID</EXPRESSION>
								                    <OPERATOR>EQUALTO</OPERATOR>
								                    <EXPRESSIONVALUE>{4}</EXPRESSIONVALUE>
								                    <ISCASESENSITIVE>False</ISCASESENSITIVE>
                                                        <RELATIONSHIPNAME IsParent='BOTTOMUP'>FOLDER_AGGREGATION</RELATIONSHIPNAME>
							                    </FILTER>
							                    </FILTERLIST>
                                            </TARGETENTITY>
					                    </SEARCH>", SecurityElement.Escape(CurrentLanguage), SecurityElement.Escape(TenantName), SecurityElement.Escape(UserID), SecurityElement.Escape(SessionID), SecurityElement.Escape(AggregationID));


                ErrorReturn = HelperObj.GetHierarchialData(StrBuilder.ToString(), out OutputXml);
                if (ErrorReturn != null)
                {
                    Helper.PrepareErrorXML(ErrorReturn, "GetAggregationFolderByID");
                }
            }
            catch (Exception ex)
            {
                ErrorReturn = Helper.PrepareExceptionErrorXML(ex, "GetAggregationFolderByID");
            }
            finally
            {
                Logger.WriteProfileLog("GetAggregationFolderByID", "End");
            }

            return ErrorReturn;
        }

        /// <summary>
        /// The flags select basic info only, so AGGREGATIONCOGNITOID is among the fields returned.
        /// The element is read only when the lookup reported no error. On an error or exception,
        /// CognitoAggregationID stays null and the error string is returned.
        /// </summary>
        public string GetCognitoAggregationID(string AggregationID, out string CognitoAggregationID)
        {
            string ErrorReturn = null;
            string OutputXml = null;
            CognitoAggregationID = null;
            try
            {
                ErrorReturn = GetAggregationByID(AggregationID, false, true, out OutputXml);

                if (ErrorReturn == null)
                {
                    Helper.GetElementValue(OutputXml, "AGGREGATIONCOGNITOID", out CognitoAggregationID);
                }
            }
            catch (Exception ex)
            {
                ErrorReturn = Helper.PrepareExceptionErrorXML(ex, "GetCognitoAggregationID");
            }
            return ErrorReturn;
        }

        /// <summary>
        /// Runs the folder lookup and reads FOLDERID from its result. FolderID stays null whenever
        /// the lookup returns an error or an exception is caught.
        /// </summary>
        public string GetAggregationFolderID(string AggregationID, out string FolderID)
        {
            string ErrorReturn = null;
            string OutputXml = null;
            FolderID = null;
            try
            {
                ErrorReturn = GetAggregationFolderByID(AggregationID, out OutputXml);

                if (ErrorReturn == null)
                {
                    Helper.GetElementValue(OutputXml, "FOLDERID", out FolderID);
                }
            }
            catch (Exception ex)
            {
                ErrorReturn = Helper.PrepareExceptionErrorXML(ex, "GetCognitoAggregationID");
            }
            return ErrorReturn;
        }

        /// <summary>
        /// Lists the aggregations inside a folder, sorted ascending by AGGREGATIONNAME. The
        /// FOLDER_AGGREGATION relationship is followed TOPDOWN, from the parent folder given by
        /// ParentAggregationFolderID down to its aggregations.
        /// </summary>
        public string GetAggregationList(string ParentAggregationFolderID, out string OutputXml)
        {
            string ErrorReturn = null;
            StringBuilder StrBuilder = null;
            OutputXml = null;

            try
            {
                Logger.WriteProfileLog("GetAggregationList", "Start");

                StrBuilder = new StringBuilder();

                StrBuilder.AppendFormat(@"<SEARCH>
                                        <SESSIONINFO Language='{0}' TenantName='{1}' UserID='{2}' SessionID='{3}'/>
						                <TARGETOBJECT>AGGREGATION</TARGETOBJECT>
						                <TARGETOBJECTTYPE>ENTITY</TARGETOBJECTTYPE>
						                <TARGETENTITY>
                                            <SORTLIST>
								        <SORTEXPRESSION>
									        <SORTORDER>ASC</SORTORDER>
									        <COLUMNNAME>AGGREGATIONNAME</COLUMNNAME>
								        </SORTEXPRESSION>
							        </SORTLIST>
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
					                </SEARCH>", SecurityElement.Escape(CurrentLanguage), SecurityElement.Escape(TenantName), SecurityElement.Escape(UserID), SecurityElement.Escape(SessionID), SecurityElement.Escape(ParentAggregationFolderID));

                ErrorReturn = HelperObj.GetHierarchialData(StrBuilder.ToString(), out OutputXml);
                if (ErrorReturn != null)
                {
                    Helper.PrepareErrorXML(ErrorReturn, "GetAggregationList");
                }
            }
            catch (Exception ex)
            {
                ErrorReturn = Helper.PrepareExceptionErrorXML(ex, "GetAggregationList");
            }
            finally
            {
                Logger.WriteProfileLog("GetAggregationList", "End");
            }

            return ErrorReturn;
        }

        /// <summary>
        /// Forwards the source ID, the ref details and the entity configuration XML to the service,
        /// which fills in NewAggregationID. NewAggregationID is null if an exception occurs, and
        /// the caller sees any changes the service makes to NewAggregationDetails.
        /// </summary>
        public string CopyAggregation(string SourceAggregationID, ref string NewAggregationDetails, string CopyAggregationEntityConfigXml, out string NewAggregationID)
        {
            string ErrorReturn = null;
            NewAggregationID = null;
            try
            {
                Logger.WriteProfileLog("CopyAggregation", "Start");

                ErrorReturn = ALCMWebService.CopyAggregation(SourceAggregationID, ref NewAggregationDetails,CopyAggregationEntityConfigXml, out NewAggregationID);
                if (ErrorReturn != null)
                {
                    Helper.PrepareErrorXML(ErrorReturn, "CopyAggregation");
                }
            }
            catch (Exception ex)
            {
                ErrorReturn = Helper.PrepareExceptionErrorXML(ex, "CopyAggregation");
            }
            finally
            {
                Logger.WriteProfileLog("CopyAggregation", "End");
            }
            return ErrorReturn;
        }
        
    }
}
