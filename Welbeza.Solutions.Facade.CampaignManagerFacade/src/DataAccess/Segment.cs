/*
 * Handles segment operations for the campaign manager: create, update, delete and copy go straight
 * to the ALCampaignManagerWS web service, while reads build SEARCH XML from constant templates and
 * run it through Helper.GetHierarchialData. The constructor must find the service URL and set the
 * request header before any call can be made. Every public method apart from the constructor
 * returns null on success or an error XML string, hands its data back through out or ref
 * parameters, and catches exceptions into error XML. GetCognitoSegmentID and GetSegmentFolderID
 * build on GetSegmentByID and GetSegmentFolderByID and pull a single element from the result.
 */
using System;
using System.Xml.XPath;
using System.Text;
using Welbeza.WebServices.ALSearchWS;
using Welbeza.WebServices.ALCampaignManagerWS;
using Welbeza.Solutions.Facade.CommonFacade;
using Welbeza.Solutions.Facade.CampaignManagerFacade.Common;

namespace Welbeza.Solutions.Facade.CampaignManagerFacade.DataAccess
{
    class Segment : BaseFacade
    {
        /// <summary>
        /// Opening part of a SEGMENT search filtered by SEGMENTID: {0} to {3} are language, tenant,
        /// user and session, and {4} is the segment id. It leaves TARGETENTITY and SEARCH open, so
        /// GetSegmentByID has to append the closing constant after any optional parts.
        /// </summary>
        private const string GET_SEGMENT_BY_ID = "<SEARCH>\r\n                                            <SESSIONINFO Language='{0}' TenantName='{1}' UserID='{2}' SessionID='{3}'/>\r\n\t\t\t\t\t\t                    <TARGETOBJECT>SEGMENT</TARGETOBJECT>\r\n\t\t\t\t\t\t                    <TARGETOBJECTTYPE>ENTITY</TARGETOBJECTTYPE>\r\n\t\t\t\t\t\t                    <TARGETENTITY>\r\n                                                <FILTERLIST>\r\n\t\t\t\t\t\t\t\t                    <FILTER>\r\n\t\t\t\t\t\t\t\t\t                    <EXPRESSION>SEGMENTID</EXPRESSION>\r\n\t\t\t\t\t\t\t\t\t                    <OPERATOR>EQUALTO</OPERATOR>\r\n\t\t\t\t\t\t\t\t\t                    <EXPRESSIONVALUE>{4}</EXPRESSIONVALUE>\r\n\t\t\t\t\t\t\t\t\t                    <ISCASESENSITIVE>False</ISCASESENSITIVE>\r\n\t\t\t\t\t\t\t\t                    </FILTER>\r\n\t\t\t\t\t\t\t                    </FILTERLIST>";

        /// <summary>
        /// Limits the result to id, name, description and SEGMENTCOGNITOSEGMENTID;
        /// GetCognitoSegmentID relies on the last field being listed here.
        /// </summary>
        private const string SEGMENT_BASIC_INFO_SELECTLIST = "<SELECTLIST>\r\n                                                        <EXPRESSION>\r\n                                                            <FIELDNAME>SEGMENTID</FIELDNAME>\r\n                                                            <ALIAS>SEGMENTID</ALIAS>\r\n                                                        </EXPRESSION>\r\n                                                        <EXPRESSION>\r\n                                                            <FIELDNAME>SEGMENTNAME</FIELDNAME>\r\n                                                            <ALIAS>SEGMENTNAME</ALIAS>\r\n                                                        </EXPRESSION>\r\n                                                        <EXPRESSION>\r\n                                                            <FIELDNAME>SEGMENTDESCRIPTION</FIELDNAME>\r\n                                                            <ALIAS>SEGMENTDESCRIPTION</ALIAS>\r\n                                                        </EXPRESSION>\r\n                                                        <EXPRESSION>\r\n                                                            <FIELDNAME>SEGMENTCOGNITOSEGMENTID</FIELDNAME>\r\n                                                            <ALIAS>SEGMENTCOGNITOSEGMENTID</ALIAS>\r\n                                                        </EXPRESSION>\r\n                                                    </SELECTLIST>";

        /// <summary>
        /// Added inside TARGETENTITY to include the segment's folder through the FOLDER_SEGMENT
        /// relationship with HIERARCHY BOTTOMUP.
        /// </summary>
        private const string GET_SEGMENT_FOLDER_RELATIONSHIP = "<RELATIONSHIP NAME='FOLDER_SEGMENT' HIERARCHY='BOTTOMUP'/>";

        private const string CLOSE_TARGETENTITY_TAG_SEARCH_CLOSE_TAG = "</TARGETENTITY>\r\n\t\t\t\t\t                    </SEARCH>";

        /// <summary>
        /// Complete FOLDER search reached from a SEGMENTID filter through FOLDER_SEGMENT bottom up;
        /// same placeholders as GET_SEGMENT_BY_ID.
        /// </summary>
        private const string GET_SEGMENT_FOLDER_BY_SEGMENTID = "<SEARCH>\r\n                                            <SESSIONINFO Language='{0}' TenantName='{1}' UserID='{2}' SessionID='{3}'/>\r\n\t\t\t\t\t\t                    <TARGETOBJECT>FOLDER</TARGETOBJECT>\r\n\t\t\t\t\t\t                    <TARGETOBJECTTYPE>ENTITY</TARGETOBJECTTYPE>\r\n\t\t\t\t\t\t                    <TARGETENTITY>\r\n                                                <FILTERLIST>\r\n\t\t\t\t\t\t\t\t                    <FILTER>\r\n\t\t\t\t\t\t\t\t\t                    <EXPRESSION>SEGMENTID</EXPRESSION>\r\n\t\t\t\t\t\t\t\t\t                    <OPERATOR>EQUALTO</OPERATOR>\r\n\t\t\t\t\t\t\t\t\t                    <EXPRESSIONVALUE>{4}</EXPRESSIONVALUE>\r\n\t\t\t\t\t\t\t\t\t                    <ISCASESENSITIVE>False</ISCASESENSITIVE>\r\n                                                        <RELATIONSHIPNAME IsParent='BOTTOMUP'>FOLDER_SEGMENT</RELATIONSHIPNAME>\r\n\t\t\t\t\t\t\t\t                    </FILTER>\r\n\t\t\t\t\t\t\t                    </FILTERLIST>\r\n                                            </TARGETENTITY>\r\n\t\t\t\t\t                    </SEARCH>";

        /// <summary>
        /// Complete SEGMENT search for one folder: {4} is the folder id, matched through
        /// FOLDER_SEGMENT top down, and results are sorted by SEGMENTNAME ascending.
        /// </summary>
        private const string GET_PRAMO_SEGMENT_LIST = "<SEARCH>\r\n                                        <SESSIONINFO Language='{0}' TenantName='{1}' UserID='{2}' SessionID='{3}'/>\r\n\t\t\t\t\t\t                <TARGETOBJECT>SEGMENT</TARGETOBJECT>\r\n\t\t\t\t\t\t                <TARGETOBJECTTYPE>ENTITY</TARGETOBJECTTYPE>\r\n\t\t\t\t\t\t                <TARGETENTITY>\r\n                                            <SORTLIST>\r\n\t\t\t\t\t\t\t\t\t\t        <SORTEXPRESSION>\r\n\t\t\t\t\t\t\t\t\t\t\t        <SORTORDER>ASC</SORTORDER>\r\n\t\t\t\t\t\t\t\t\t\t\t        <COLUMNNAME>SEGMENTNAME</COLUMNNAME>\r\n\t\t\t\t\t\t\t\t\t\t        </SORTEXPRESSION>\r\n\t\t\t\t\t\t\t\t\t        </SORTLIST>\r\n\t\t\t\t\t\t\t                <FILTERLIST>\r\n\t\t\t\t\t\t\t\t                <FILTER>\r\n\t\t\t\t\t\t\t\t\t                <EXPRESSION>FOLDERID</EXPRESSION>\r\n\t\t\t\t\t\t\t\t\t                <OPERATOR>EQUALTO</OPERATOR>\r\n\t\t\t\t\t\t\t\t\t                <EXPRESSIONVALUE>{4}</EXPRESSIONVALUE>\r\n\t\t\t\t\t\t\t\t\t                <ISCASESENSITIVE>False</ISCASESENSITIVE>\r\n                                                    <RELATIONSHIPNAME IsParent='TOPDOWN'>FOLDER_SEGMENT</RELATIONSHIPNAME>\r\n\t\t\t\t\t\t\t\t                </FILTER>\r\n\t\t\t\t\t\t\t                </FILTERLIST>\r\n\t\t\t\t\t\t                </TARGETENTITY>\r\n\t\t\t\t\t                </SEARCH>";

        private string InstallationDir = null;
        private string WebServiceUrl = null;

        /// <summary>
        /// Helper built with this instance's session values; it supplies the service header and
        /// runs each search.
        /// </summary>
        Helper HelperObj = null;

        /// <summary>
        /// Proxy used by the create, update, delete and copy methods; assigned only in the
        /// constructor.
        /// </summary>
        private ALCampaignManagerWS ALCMWebService = null;
        public Search ALSearchWebService = null;

        /// <summary>
        /// Throws when no URL is configured for ALCampaignManagerWS, so a Segment is never
        /// constructed without a proxy. The proxy's ALServiceHeaderValue comes from
        /// GetALRequestHeader of a Helper made with the same session values.
        /// </summary>
        public Segment(string SessionID, string UserID, string TenantName, string CurrentLanguage)
            : base(SessionID, UserID, TenantName, CurrentLanguage)
        {
            InstallationDir = ALSolutionCommon.GetInstallationDir();

            HelperObj = new Helper(SessionID, UserID, TenantName, CurrentLanguage);

            WebServiceUrl = ALCommon.GetWebServiceURL("ALCampaignManagerWS");

            if (!string.IsNullOrEmpty(WebServiceUrl))
            {
                ALCMWebService = new ALCampaignManagerWS();
                ALCMWebService.ALServiceHeaderValue = HelperObj.GetALRequestHeader();
                ALCMWebService.Url = WebServiceUrl;
            }
            else
                throw new Exception("WebService Url Not Found in web configuration xml");
        }

        /// <summary>
        /// Passes InputXml by ref to the service, which may change it, and gets the new segment id
        /// back in SegmentID. A non-null service reply goes through Helper.PrepareErrorXML and is
        /// then returned as it is; an exception becomes error XML.
        /// </summary>
        public string CreateSegment(ref string InputXml, out string SegmentID)
        {
            #region Declaration Secttion
            string ErrorXml = null;

            SegmentID = null;
            #endregion

            try
            {
                Logger.WriteProfileLog("CreateSegment", "Start");

                ErrorXml = ALCMWebService.CreateSegment(ref InputXml, out SegmentID);

                // A non-null reply is treated as the service's error.
                if (ErrorXml != null)
                {
                    Helper.PrepareErrorXML(ErrorXml, "CreateSegment");
                }
            }
            catch (Exception ex)
            {
                ErrorXml = Helper.PrepareExceptionErrorXML(ex, "CreateSegment");
            }
            finally
            {
                Logger.WriteProfileLog("CreateSegment", "End");
            }
            return ErrorXml;
        }

        /// <summary>
        /// Same pattern as CreateSegment without an id: the service reply, null on success, is
        /// returned, and InputXml may come back changed.
        /// </summary>
        public string UpdateSegment(ref string InputXml)
        {
            #region Declaration Secttion
            string ErrorXml = null;
            #endregion

            try
            {
                Logger.WriteProfileLog("UpdateSegment", "Start");
                ErrorXml = ALCMWebService.UpdateSegment(ref InputXml);

                if (ErrorXml != null)
                {
                    Helper.PrepareErrorXML(ErrorXml, "ErroXml");
                }
            }
            catch (Exception ex)
            {
                ErrorXml = Helper.PrepareExceptionErrorXML(ex, "UpdateSegment");
            }
            finally
            {
                Logger.WriteProfileLog("UpdateSegment", "End");
            }
            return ErrorXml;
        }


        /// <summary>
        /// Sends the delete request XML by ref; returns null on success, the service's error XML,
        /// or exception error XML.
        /// </summary>
        public string DeleteSegment(ref string InputXml)
        {
            #region Declaration Secttion
            string ErrorXml = null;
            #endregion

            try
            {
                Logger.WriteProfileLog("DeleteSegment", "Start");

                ErrorXml = ALCMWebService.DeleteSegment(ref InputXml);

                if (ErrorXml != null)
                {
                    Helper.PrepareErrorXML(ErrorXml, "DeleteSegment");
                }
            }
            catch (Exception ex)
            {
                ErrorXml = Helper.PrepareExceptionErrorXML(ex, "DeleteSegment");
            }
            finally
            {
                Logger.WriteProfileLog("DeleteSegment", "End");
            }
            return ErrorXml;
        }


        /// <summary>
        /// Asks the service to copy SourceSegmentID using NewSegmentDetails, passed by ref, and the
        /// copy entity configuration XML; NewSegmentID receives the id of the copy. Returns null on
        /// success or error XML.
        /// </summary>
        public string CopySegment(string SourceSegmentID, ref string NewSegmentDetails
                                                  , string CopySegmentEntityConfigXml, out string NewSegmentID)
        {
            #region Declaration Section 

            string ErrorXml = null;

            NewSegmentID = null;

            #endregion

            try
            {
                Logger.WriteProfileLog("CopySegment", "Start");

                ErrorXml = ALCMWebService.CopySegment(SourceSegmentID, ref NewSegmentDetails, CopySegmentEntityConfigXml, out NewSegmentID);

                if (ErrorXml != null)
                {
                    Helper.PrepareErrorXML(ErrorXml, "CopySegment");
                }
            }
            catch (Exception ex)
            {
                ErrorXml = Helper.PrepareExceptionErrorXML(ex, "CopySegment");
            }
            finally
            {
                Logger.WriteProfileLog("CopySegment", "End");
            }

            return ErrorXml;
        }


        /// <summary>
        /// Builds the search in a fixed order: opening template, optional basic select list,
        /// optional folder relationship, then the closing tags. Example: GetOnlyBasicInfo true and
        /// GetSegmentFolderDetails false send the four-field SELECTLIST and no relationship.
        /// OutputXml holds the search data when ErrorXml is null.
        /// </summary>
        public string GetSegmentByID(string SegmentID, bool GetSegmentFolderDetails, bool GetOnlyBasicInfo, out string OutputXml)
        {
            #region Declaration Section

            string ErrorXml = null;
            StringBuilder sb_SearchXml = null;

            OutputXml = null;

            #endregion

            try
            {
                Logger.WriteProfileLog("GetSegmentByID", "Start");

                sb_SearchXml = new StringBuilder();

                sb_SearchXml.AppendFormat(GET_SEGMENT_BY_ID, CurrentLanguage, TenantName, UserID, SessionID, SegmentID);

                if (GetOnlyBasicInfo)
                {
                    // These constants contain no braces, so AppendFormat with no arguments copies
                    // them unchanged; a brace added to them would make it throw FormatException.
                    sb_SearchXml.AppendFormat(SEGMENT_BASIC_INFO_SELECTLIST);
                }

                if (GetSegmentFolderDetails)
                {
                    sb_SearchXml.AppendFormat(GET_SEGMENT_FOLDER_RELATIONSHIP);
                }

                // Must come last, as it closes the TARGETENTITY and SEARCH elements opened by the
                // first template.
                sb_SearchXml.AppendFormat(CLOSE_TARGETENTITY_TAG_SEARCH_CLOSE_TAG);

                //Get Segment Detail for input Segment id
                ErrorXml = HelperObj.GetHierarchialData(sb_SearchXml.ToString(), out OutputXml);

                if (ErrorXml != null)
                {
                    Helper.PrepareErrorXML(ErrorXml, "GetSegmentByID");
                }
            }
            catch (Exception ex)
            {
                ErrorXml = Helper.PrepareExceptionErrorXML(ex, "GetSegment");
            }
            finally
            {
                Logger.WriteProfileLog("GetSegment", "End");
            }

            return ErrorXml;
        }

        /// <summary>
        /// Runs the folder-by-segment search; OutputXml holds the folder data when ErrorXml is
        /// null.
        /// </summary>
        public string GetSegmentFolderByID(string SegmentID, out string OutputXml)
        {
            #region Declaration Section

            string ErrorXml = null;
            StringBuilder sb_SearchXml = null;

            OutputXml = null;

            #endregion

            try
            {
                Logger.WriteProfileLog("GetSegmentFolderByID", "Start");

                sb_SearchXml = new StringBuilder();

                // Unlike GET_SEGMENT_BY_ID this template is complete, so nothing is appended
                // before the search runs.
                sb_SearchXml.AppendFormat(GET_SEGMENT_FOLDER_BY_SEGMENTID, CurrentLanguage, TenantName, UserID, SessionID, SegmentID);

                //Get Segment folder for input Segment id
                ErrorXml = HelperObj.GetHierarchialData(sb_SearchXml.ToString(), out OutputXml);

                if (ErrorXml != null)
                {
                    Helper.PrepareErrorXML(ErrorXml, "GetSegmentFolderByID");
                }
            }
            catch (Exception ex)
            {
                ErrorXml = Helper.PrepareExceptionErrorXML(ex, "GetSegmentFolderByID");
            }
            finally
            {
                Logger.WriteProfileLog("GetSegmentFolderByID", "End");
            }

            return ErrorXml;
        }

        /// <summary>
        /// Asks for basic info only, which puts SEGMENTCOGNITOSEGMENTID in the select list, then
        /// reads that element from the result. CognitoSegmentID is left null when the search
        /// reports an error.
        /// </summary>
        public string GetCognitoSegmentID(string SegmentID, out string CognitoSegmentID)
        {
            #region Declaration Section

            string ErrorXml = null;
            string OutputXml = null;

            CognitoSegmentID = null;

            #endregion

            try
            {
                ErrorXml = GetSegmentByID(SegmentID, false, true, out OutputXml);

                if (ErrorXml == null)
                {
                    Helper.GetElementValue(OutputXml, "SEGMENTCOGNITOSEGMENTID", out CognitoSegmentID);
                }
            }
            catch (Exception ex)
            {
                ErrorXml = Helper.PrepareExceptionErrorXML(ex, "GetCognitoSegmentID");
            }

            return ErrorXml;
        }

        /// <summary>
        /// Reads FOLDERID from the folder search for the segment; FolderID is set only when that
        /// search reports no error.
        /// </summary>
        public string GetSegmentFolderID(string SegmentID, out string FolderID)
        {
            #region Declaration Section

            string ErrorXml = null;
            string OutputXml = null;

            FolderID = null;

            #endregion

            try
            {
                ErrorXml = GetSegmentFolderByID(SegmentID, out OutputXml);

                if (ErrorXml == null)
                {
                    Helper.GetElementValue(OutputXml, "FOLDERID", out FolderID);
                }
            }
            catch (Exception ex)
            {
                ErrorXml = Helper.PrepareExceptionErrorXML(ex, "GetCognitoSegmentID");
            }

            return ErrorXml;
        }

        /// <summary>
        /// Lists the segments in ParentSegmentFolderID sorted by name; OutputXml holds the search
        /// data, and the returned string holds the error if there is one.
        /// </summary>
        public string GetSegmentList(string ParentSegmentFolderID, out string OutputXml)
        {
            #region Declaration Section

            string ErrorXml = null;
            StringBuilder sb_SearchXml = null;

            OutputXml = null;

            #endregion

            try
            {
                Logger.WriteProfileLog("GetSegmentList", "Start");

                //Prepare Input For Search
                sb_SearchXml = new StringBuilder();
                // {4} is the parent folder id; an empty id is sent as an empty EXPRESSIONVALUE.
                sb_SearchXml.AppendFormat(GET_PRAMO_SEGMENT_LIST, CurrentLanguage, TenantName, UserID, SessionID, ParentSegmentFolderID);

                //Get all segments of the folder
                ErrorXml = HelperObj.GetHierarchialData(sb_SearchXml.ToString(), out OutputXml);

                if (ErrorXml != null)
                {
                    Helper.PrepareErrorXML(ErrorXml, "GetSegmentList");
                }
            }
            catch (Exception ex)
            {
                ErrorXml = Helper.PrepareExceptionErrorXML(ex, "GetSegmentList");
            }
            finally
            {
                Logger.WriteProfileLog("GetSegmentList", "End");
            }

            return ErrorXml;
        }
    }
}
