/*
 * Reads, filters, saves and locks the component series attached to workflow processes (tasks and
 * deliverables) and their activities, working on XML strings passed between form pages and backend
 * services. Facet definitions come from process definitions through PMFacadeClass. Component rows
 * come from hierarchical searches built here and run by SearchConfiguration. Writes go through
 * MktgWorkBenchFacadeClass or the SOAP proxy created in the constructors. Fetched component XML
 * and per-activity selected-ID lists are cached as files in the session temp folder, keyed by task
 * or activity ID plus a caller-supplied file name, and later calls read those files back instead
 * of searching again. Most methods return error XML on failure and null on success, handing data
 * back through ref or out parameters.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Text;
using System.IO;
using System.Security;
using System.Xml;
using System.Xml.XPath;
using System.Web.Services.Protocols;

using Welbeza.Solutions.Facade.PMFacade;
using Welbeza.Solutions.Facade.CommonFacade;
using Welbeza.Solutions.Facade.InfrastructureFacade;
using Welbeza.WebServices.ALMarketingWorkBenchWS;

namespace Welbeza.Solutions.Facade.MktgWorkBenchFacade
{
    /// <summary>
    /// Facade over component series data for one session. Every instance carries the caller's
    /// session, user, tenant and language from BaseFacade, and these values are copied into each
    /// search request, update request and service header it builds.
    /// </summary>
    public class MWB_Component : BaseFacade
    {
        /// <summary>
        /// SOAP header sent with every proxy call. It is built once in the constructor from the
        /// same identity values that are given to the base class.
        /// </summary>
        ALServiceHeader RequestHeader;
        /// <summary>
        /// Proxy shared by the batch status, merge and file selection methods. Each of those sets
        /// its Url from GetWebServiceURL right before calling, so the URL is looked up again on
        /// every call.
        /// </summary>
        ALMarketingWorkBenchWS ALMktWorkbenchWSObj;
        /// <summary>
        /// When true, GetComponentFacetData also selects the COMPONENTSYSTEM_LOCKEDBY user for
        /// deliverables, and GetComponentFacetLockDetails falls back to that user. Only
        /// GetComponentFacetsForDeliverableEx sets it and nothing here resets it, so it stays on
        /// for every later call on the same instance.
        /// </summary>
        bool AddSystemLockedByInSearch = false;

        /// <summary>
        /// Builds the service header and proxy for the given identity. SessionID and UserID must
        /// parse as unsigned 64-bit numbers, since Convert.ToUInt64 throws FormatException
        /// otherwise; a null string converts to 0.
        /// </summary>
        public MWB_Component(string SessionID, string UserID, string TenantName, string CurrentLanguage)
            : base(SessionID, UserID, TenantName, CurrentLanguage)
		{
          RequestHeader = new ALServiceHeader();
          RequestHeader.SessionID = Convert.ToUInt64(SessionID);
          RequestHeader.UserID = Convert.ToUInt64(UserID);
          RequestHeader.TenantName = TenantName;
          RequestHeader.Language = CurrentLanguage;
          ALMktWorkbenchWSObj = new ALMarketingWorkBenchWS();
          // 3600000 milliseconds is 60 minutes, so long-running batch and merge calls on the proxy
          // may take up to an hour before the call times out.
          ALMktWorkbenchWSObj.Timeout = 3600000;
          ALMktWorkbenchWSObj.ALServiceHeaderValue = RequestHeader;
		}

        /// <summary>
        /// Same setup as the four-argument constructor, but also hands an empty string and the page
        /// theme to the base class.
        /// </summary>
        public MWB_Component(string SessionID, string UserID, string TenantName, string CurrentLanguage, string PageTheme)
            : base(SessionID, UserID, TenantName, CurrentLanguage, "", PageTheme)
        {
            RequestHeader = new ALServiceHeader();
            RequestHeader.SessionID = Convert.ToUInt64(SessionID);
            RequestHeader.UserID = Convert.ToUInt64(UserID);
            RequestHeader.TenantName = TenantName;
            RequestHeader.Language = CurrentLanguage;
            ALMktWorkbenchWSObj = new ALMarketingWorkBenchWS();
            // Same one-hour timeout as the other constructor.
            ALMktWorkbenchWSObj.Timeout = 3600000;
            ALMktWorkbenchWSObj.ALServiceHeaderValue = RequestHeader;
        }

        #region Task

        /// <summary>
        /// Finds the process-level component facet of a task and, when the form configuration and
        /// deliverable ID are present, fills that task's component rows into str_InputXML under the
        /// WORKFLOWPROCESS node. Returns error XML from the data fetch, or null both on success and
        /// when nothing was done. The out values stay null when a step is skipped.
        /// </summary>
        public string GetComponentFacetForTask(string str_TaskID, string str_PackageDefID, string str_ProcessDefID, string str_DeliverableProcessId, ref string str_InputXML, ref string str_FormConfiguration, string str_TempFileName, out string str_RelationshipName, out string str_ComponentFacetFieldName, out string str_ComponentUserStatus, out string str_ComponentSystemStatus, out string str_PrimaryKey, out string str_ComponentAssetRShipName, string SearchXML)
        {
            // Stays null unless the merge step runs and its search reports an error.
            string str_ReturnXML = null;
            string str_ProcessDefinitionResponse = null;

            try
            {
                str_RelationshipName = null;
                str_ComponentFacetFieldName = null;
                str_ComponentUserStatus = null;
                str_ComponentSystemStatus = null;
                str_PrimaryKey = null;
                str_ComponentAssetRShipName = null;

                if (!string.IsNullOrEmpty(str_PackageDefID) && !string.IsNullOrEmpty(str_ProcessDefID))
                {
                    // Passing null as the activity ID selects the process-level facet rather than
                    // one under a specific activity.
                    GetComponentFacetDetails(str_PackageDefID, str_ProcessDefID, null, out str_RelationshipName, out str_ProcessDefinitionResponse, out str_PrimaryKey);
                }

                // All three checks are needed because SetDeliverableDataInInputXML parses
                // str_FormConfiguration without a check and queries the configuration by the
                // relationship name.
                if (!string.IsNullOrEmpty(str_RelationshipName) && !string.IsNullOrEmpty(str_DeliverableProcessId) && !string.IsNullOrEmpty(str_FormConfiguration))
                {
                      str_ReturnXML = SetDeliverableDataInInputXML(ref str_InputXML, "WORKFLOWPROCESS", str_TaskID, str_DeliverableProcessId, str_TempFileName, ref str_FormConfiguration, str_RelationshipName, out str_ComponentFacetFieldName, out str_ComponentUserStatus, out str_ComponentSystemStatus, out str_ComponentAssetRShipName, SearchXML);
                }
                return str_ReturnXML;
            }
            catch (Exception Ex)
            {
                throw Ex;
            }
        }

        /// <summary>
        /// Activity variant of GetComponentFacetForTask. The facet is looked up under the given
        /// activity definition, and the rows are placed under the node named by str_PutFor instead
        /// of a fixed WORKFLOWPROCESS node.
        /// </summary>
        public string GetComponentFacetForTaskActivity(string str_TaskID, string str_PackageDefID, string str_ProcessDefID, string str_ActivityDefinitionID, string str_DeliverableProcessId, ref string str_InputXML, ref string str_FormConfiguration, string str_PutFor, string str_TempFileName, out string str_RelationshipName, out string str_ComponentFacetFieldName, out string str_ComponentUserStatus, out string str_ComponentSystemStatus,string SearchXML, out string str_PrimaryKey, out string str_ComponentAssetRShipName)
        {
            string str_ReturnXML = null;
            string str_ProcessDefinitionResponse = null;
            StringBuilder str_Builder = null;

            try
            {
                str_Builder = new StringBuilder(500);
                str_RelationshipName = null;
                str_ComponentFacetFieldName = null;
                str_ComponentUserStatus = null;
                str_ComponentSystemStatus = null;
                str_PrimaryKey = null;
                str_ComponentAssetRShipName = null;

                if (!string.IsNullOrEmpty(str_PackageDefID) && !string.IsNullOrEmpty(str_ProcessDefID))
                {
                    // With a non-empty activity definition ID, GetComponentFacetDetails reads the
                    // facet under that ACTIVITY instead of the process-level one.
                    GetComponentFacetDetails(str_PackageDefID, str_ProcessDefID, str_ActivityDefinitionID, out str_RelationshipName, out str_ProcessDefinitionResponse, out str_PrimaryKey);
                }
                if (!string.IsNullOrEmpty(str_RelationshipName) && !string.IsNullOrEmpty(str_DeliverableProcessId) && !string.IsNullOrEmpty(str_FormConfiguration))
                {
                    str_ReturnXML = SetDeliverableDataInInputXML(ref str_InputXML, str_PutFor, str_TaskID, str_DeliverableProcessId, str_TempFileName, ref str_FormConfiguration, str_RelationshipName, out str_ComponentFacetFieldName, out str_ComponentUserStatus, out str_ComponentSystemStatus, out str_ComponentAssetRShipName, SearchXML);
                }
                return str_ReturnXML;
            }
            catch (Exception Ex)
            {
                throw Ex;
            }
        }

        /// <summary>
        /// Core merge step for tasks and activities. It reads facet settings from the form
        /// configuration, gets the deliverable's component rows from the temp-file cache or a fresh
        /// search, applies the lock status to the series action bar, and appends a node named after
        /// the relationship to the str_PutFor node of str_InputXML. That node holds either all rows
        /// or only the selected ones. Returns error XML from the search, or null.
        /// </summary>
        public string SetDeliverableDataInInputXML(ref string str_InputXML, string str_PutFor, string str_TaskID, string str_DeliverableProcessId, string str_TempFileName, ref string str_FormConfigurationXML, string str_RelationshipName, out string str_ComponentFacetFieldName, out string str_ComponentUserStatus, out string str_ComponentSystemStatus, out string str_ComponentAssetRShipName, string SearchXML)
        {
            string str_ReturnXML = null;
            XmlDocument doc_InputXMLDoc = null;
            XmlNode xmlNode_Data = null;
            XmlNode xmlNode_Process = null;
            XmlNode xmlNode_Temp = null;
            XPathDocument xPathDoc_FormConfigDoc = null;
            XPathDocument xPathDoc_Component = null;
            XPathNavigator xPathNavigator_FormConfigNavigatorDoc = null;
            XPathNavigator xPathNavigator_ComponentNavigatorDoc = null;
            XPathNavigator xPathNavigator_SeriesActionNode = null;
            XPathExpression xPathExp_SeriesActionNode = null;
            StringBuilder str_Builder = null;
            string str_NewReturnXML = null;
            string str_LockedUser = null;
            string str_LockedUserID = null;
            string str_ComponentSortColumn;
            string str_ComponentSortOrder;
            string str_ComponentSelected;
            bool bool_SeriesActionBarPresence = false;
            string str_ComponentsPrimarykey = null;
            string str_ComponentsSelectCriteria = null;

            try
            {
                str_ComponentFacetFieldName = null;
                str_ComponentUserStatus = null;
                str_ComponentSystemStatus = null;
                str_ComponentAssetRShipName = null;

                // Parsing throws on null or malformed configuration XML; the two task methods
                // above check for an empty string before calling.
                xPathDoc_FormConfigDoc = new XPathDocument(new StringReader(str_FormConfigurationXML));
                if (xPathDoc_FormConfigDoc != null)
                {
                    // The series field in the form layout gives the field name returned to the
                    // caller and holds the action controls checked below.
                    xPathNavigator_FormConfigNavigatorDoc = xPathDoc_FormConfigDoc.CreateNavigator().SelectSingleNode("Form/Section/Column/Field[@RELATIONSHIPNAME='" + str_RelationshipName + "']");
                    if (xPathNavigator_FormConfigNavigatorDoc != null)
                    {
                        str_ComponentFacetFieldName = xPathNavigator_FormConfigNavigatorDoc.GetAttribute("Name", "");
                        // translate() upper-cases both attributes, so 'SelectSeriesRecord' with
                        // Visible='true' or 'True' matches. XPath 1.0 has no case-insensitive
                        // comparison of its own.
                        xPathExp_SeriesActionNode = XPathExpression.Compile("Configuration/ActionControlList/ActionControl[(translate(@Name,'abcdefghijklmnopqrstuvwxyz','ABCDEFGHIJKLMNOPQRSTUVWXYZ')='SELECTSERIESRECORD') and (translate(@Visible,'abcdefghijklmnopqrstuvwxyz','ABCDEFGHIJKLMNOPQRSTUVWXYZ')='TRUE')]");
                        xPathNavigator_SeriesActionNode = xPathNavigator_FormConfigNavigatorDoc.SelectSingleNode(xPathExp_SeriesActionNode);
                        if (xPathNavigator_SeriesActionNode != null)
                        {
                            // A visible select-series control means components are picked
                            // explicitly. Later, the 'ALL' and empty-selection cases then no
                            // longer copy every row.
                            bool_SeriesActionBarPresence = true;
                        }
                    }

                    // Only a facet marked IsSeries='YES' supplies sort order, row type and key.
                    // Without it no rows are fetched and str_InputXML is left as is.
                    xPathNavigator_FormConfigNavigatorDoc = xPathDoc_FormConfigDoc.CreateNavigator().SelectSingleNode("Form/RELATEDFACETS/FACET[@RELATIONSHIPNAME='" + str_RelationshipName + "' and @IsSeries='YES']");
                    if (xPathNavigator_FormConfigNavigatorDoc != null)
                    {
                        str_ComponentSortColumn = xPathNavigator_FormConfigNavigatorDoc.GetAttribute("SORTCOLUMN", "");
                        str_ComponentSortOrder = xPathNavigator_FormConfigNavigatorDoc.GetAttribute("SORTORDER", "");
                        // TYPENAME is the element name of one component row, and PRIMARYKEY the
                        // child element holding its ID. Both are used to build the per-ID lookups
                        // further down.
                        str_ComponentSelected = xPathNavigator_FormConfigNavigatorDoc.GetAttribute("TYPENAME", "");
                        str_ComponentsPrimarykey = xPathNavigator_FormConfigNavigatorDoc.GetAttribute("PRIMARYKEY", "");
                        // An optional digital asset entity gives the relationship name that
                        // GetComponentFacetData uses to pull the matching asset filter out of
                        // SearchXML.
                        XPathNavigator xPathNavigator_ComponentAssetDigitalAssetNode = xPathNavigator_FormConfigNavigatorDoc.SelectSingleNode("RELATEDENTITIES/ENTITY[@TYPENAME='DIGITALASSET']");
                        if (xPathNavigator_ComponentAssetDigitalAssetNode != null)
                        {
                            str_ComponentAssetRShipName = xPathNavigator_ComponentAssetDigitalAssetNode.GetAttribute("RELATIONSHIPNAME", "");
                        }

                        str_Builder = new StringBuilder(50);
                        // The cache file path is the session temp folder plus task ID plus the
                        // caller's file name, so each task keeps its own copy of the fetched rows
                        // for the session.
                        str_Builder.Append(ALSolutionCommon.GetTempPath(SessionID) + str_TaskID + str_TempFileName);

                        if (File.Exists(str_Builder.ToString()))
                        {
                            // A cached file is used as is; rows changed on the server after it was
                            // written are not seen until that file is gone.
                            str_NewReturnXML = File.ReadAllText(str_Builder.ToString());
                        }
                        else
                        {
                            // Runs the search with 'TASK', which leaves out the locked-on date and
                            // the locked-by users. The return value is error XML, and the rows
                            // come back in str_NewReturnXML.
                            str_ReturnXML = GetComponentFacetData(str_DeliverableProcessId, str_RelationshipName, "TASK", str_ComponentSortColumn, str_ComponentSortOrder, str_ComponentAssetRShipName, null, out str_NewReturnXML, SearchXML);
                            if (string.IsNullOrEmpty(str_ReturnXML))
                            {
                                // The result is cached only when the search reported no error.
                                File.WriteAllText(str_Builder.ToString(), str_NewReturnXML);
                            }
                        }

                        if (!string.IsNullOrEmpty(str_NewReturnXML))
                        {
                            // Reads the component user and system statuses from the fetched rows
                            // so they can be returned to the caller.
                            GetComponentFacetLockDetails(str_NewReturnXML, out str_LockedUser, out str_ComponentUserStatus, out str_ComponentSystemStatus, out str_LockedUserID);
                            // Changes the visibility of series action controls in
                            // str_FormConfigurationXML to match the user lock status; for example,
                            // add and delete are hidden under 'INITIAL LOCK'.
                            SetSeriesActionBarForTask(str_RelationshipName, str_ComponentUserStatus, ref str_FormConfigurationXML);
                        }

                        // Skipped when the search failed or there is no input document to merge
                        // into, in which case str_InputXML is not rewritten.
                        if (string.IsNullOrEmpty(str_ReturnXML) && !string.IsNullOrEmpty(str_InputXML))
                        {
                            doc_InputXMLDoc = new XmlDocument();
                            doc_InputXMLDoc.LoadXml(str_InputXML);

                            xPathDoc_Component = new XPathDocument(new StringReader(str_NewReturnXML));
                            // The relationship node sits directly under the single WORKFLOWPROCESS
                            // of the search result, and its children are the component rows.
                            xPathNavigator_ComponentNavigatorDoc = xPathDoc_Component.CreateNavigator().SelectSingleNode("WORKFLOWPROCESSCOLLECTION/WORKFLOWPROCESS/" + str_RelationshipName);
                            if (xPathNavigator_ComponentNavigatorDoc != null && xPathNavigator_ComponentNavigatorDoc.HasChildren)
                            {
                                // New empty element named after the relationship, created by the
                                // input document so it can be appended there.
                                xmlNode_Temp = doc_InputXMLDoc.CreateElement(str_RelationshipName);
                                // str_PutFor is tried first as a path from the document root and
                                // then under WORKFLOWPROCESSCOLLECTION, so both a bare
                                // WORKFLOWPROCESS or ACTIVITY root and a collection root are
                                // handled.
                                xmlNode_Data = doc_InputXMLDoc.SelectSingleNode(str_PutFor);

                                if (xmlNode_Data == null)
                                {
                                    xmlNode_Data = doc_InputXMLDoc.SelectSingleNode("WORKFLOWPROCESSCOLLECTION/" + str_PutFor);
                                }
                                if (xmlNode_Data != null)
                                {
                                    // Activities and workflow processes keep their stored
                                    // selection in different places. Any other str_PutFor leaves
                                    // xmlNode_Process null, and then all rows are copied.
                                    if (str_PutFor.Contains("ACTIVITY"))
                                    {
                                        xmlNode_Process = xmlNode_Data.SelectSingleNode("ACTIVITY_INFORMATION/ACTIVITYINFORMATION/SELECTEDCOMPONENTS");
                                    }
                                    else if (str_PutFor.Contains("WORKFLOWPROCESS"))
                                    {
                                        xmlNode_Process = xmlNode_Data.SelectSingleNode("WORKFLOWPROCESS_WORKFLOWINFORMATION/WORKFLOWINFORMATION/SELECTEDCOMPONENTS");
                                    }
                                    if (xmlNode_Process != null)
                                    {
                                        // The selection is read as text. That is, for example,
                                        // '<COMPONENTS><IDLIST>12,15</IDLIST></COMPONENTS>' when
                                        // it is stored escaped, or just '12,15' when it is stored
                                        // as child elements.
                                        str_ComponentsSelectCriteria = xmlNode_Process.InnerText;
                                        if (!string.IsNullOrEmpty(str_ComponentsSelectCriteria))
                                        {
                                            // Markup in the text means the escaped form. Cutting
                                            // before the last '</IDLIST>' and then after the last
                                            // '>' leaves the bare list, so
                                            // '...<IDLIST>12,15</IDLIST>...' becomes '12,15'.
                                            if (str_ComponentsSelectCriteria.LastIndexOf('>') != -1)
                                            {
                                                str_ComponentsSelectCriteria = str_ComponentsSelectCriteria.Substring(0, str_ComponentsSelectCriteria.LastIndexOf("</IDLIST>"));
                                                str_ComponentsSelectCriteria = str_ComponentsSelectCriteria.Substring(str_ComponentsSelectCriteria.LastIndexOf('>') + 1);
                                            }
                                            // An explicit list: each comma-separated ID is looked
                                            // up as row-type[key='ID'], and each match is appended
                                            // in list order. IDs with no matching row are skipped.
                                            if (!str_ComponentsSelectCriteria.Contains("ALL") && !str_ComponentsSelectCriteria.Contains("NOSIGNSELECTED"))
                                            {
                                                if (str_ComponentsSelectCriteria.Split(',').Length > 0)
                                                {
                                                    foreach (string str_ComponentID in str_ComponentsSelectCriteria.Split(','))
                                                    {
                                                        // Example: with TYPENAME 'COMP' and PRIMARYKEY
                                                        // 'COMPID', ID 15 produces the XPath
                                                        // COMP[COMPID='15'] relative to the relationship
                                                        // node.
                                                        if (xPathNavigator_ComponentNavigatorDoc.SelectSingleNode(str_ComponentSelected + "[" + str_ComponentsPrimarykey + "='" + str_ComponentID + "']") != null)
                                                        {
                                                            // Appending through InnerXml re-parses the whole
                                                            // accumulated content for each ID and adds one copy
                                                            // of the matching row per listed ID.
                                                            xmlNode_Temp.InnerXml = xmlNode_Temp.InnerXml + xPathNavigator_ComponentNavigatorDoc.SelectSingleNode(str_ComponentSelected + "[" + str_ComponentsPrimarykey + "='" + str_ComponentID + "']").OuterXml;
                                                        }
                                                    }
                                                }
                                            }
                                            else if (!bool_SeriesActionBarPresence && !str_ComponentsSelectCriteria.Contains("NOSIGNSELECTED")) //if ALL is inserted then show all components except Nosignselected
                                            {
                                                // 'ALL' without a visible select control copies
                                                // every row. 'NOSIGNSELECTED', or 'ALL' with the
                                                // select control visible, leaves the node empty.
                                                xmlNode_Temp.InnerXml = xPathNavigator_ComponentNavigatorDoc.InnerXml;
                                            }
                                        }
                                        else if (!bool_SeriesActionBarPresence) //No Components Selected xml present
                                        {
                                            // An empty selection element without a visible select
                                            // control also means every row.
                                            xmlNode_Temp.InnerXml = xPathNavigator_ComponentNavigatorDoc.InnerXml;
                                        }
                                    }
                                    else //Selected Components xml not present
                                    {
                                        // No stored selection element at all: every row is copied,
                                        // whatever the state of the select control.
                                        xmlNode_Temp.InnerXml = xPathNavigator_ComponentNavigatorDoc.InnerXml;
                                    }
                                    // The relationship node is appended even when no rows were
                                    // copied.
                                    xmlNode_Data.AppendChild(xmlNode_Temp);
                                }
                            }
                            else
                            {
                                // When the search result has no rows under the relationship, an
                                // empty relationship element is still appended so the form has a
                                // node to bind to.
                                xmlNode_Temp = doc_InputXMLDoc.CreateElement(str_RelationshipName);
                                xmlNode_Data = doc_InputXMLDoc.SelectSingleNode(str_PutFor);
                                if (xmlNode_Data != null)
                                {
                                    xmlNode_Data.AppendChild(xmlNode_Temp);
                                }
                                else
                                {
                                    xmlNode_Data = doc_InputXMLDoc.SelectSingleNode("WORKFLOWPROCESSCOLLECTION/" + str_PutFor);
                                    if (xmlNode_Data != null)
                                    {
                                        xmlNode_Data.AppendChild(xmlNode_Temp);
                                    }
                                }
                            }
                            // Written back only inside this branch, so str_InputXML is unchanged
                            // when the search failed.
                            str_InputXML = doc_InputXMLDoc.OuterXml;
                        }
                    }
                }
                return str_ReturnXML;
            }
            catch (Exception Ex)
            {
                throw Ex;
            }
        }

        /// <summary>
        /// Builds and runs a hierarchical search that fetches one workflow process by ID together
        /// with its component relationship and its workflow information statuses. Returns null on
        /// success with the rows in str_ReturnXML, or a localized error XML. str_ComponentFilterXML
        /// and the asset filter taken from SearchXML are inserted inside the component
        /// relationship.
        /// </summary>
        public string GetComponentFacetData(string str_DeliverableID, string str_ComponentRelationshipName, string str_TaskOrDeliverable,
            string str_SortColumn, string str_SortOrder, string str_ComponentAssetRShip, string str_ComponentFilterXML, out string str_ReturnXML,string SearchXML)
        {
            string str_ErrorXML = null;
            StringBuilder str_GetData = null;
            SearchConfiguration objSearchConfig = null;
            string str_AssetAssociationXML = null;
            try
            {
                str_ReturnXML = null;
                str_GetData = new StringBuilder(500);

                if (!string.IsNullOrEmpty(SearchXML))
                {
                    // Only the nested asset relationship for this component relationship is taken
                    // from the caller's search, so a digital asset filter on the search page
                    // narrows the component rows fetched here.
                    GetComponentAssetFilterXML(SearchXML, str_ComponentRelationshipName, str_ComponentAssetRShip, out str_AssetAssociationXML);
                }

                // The ID value is escaped with SecurityElement.Escape so characters such as '<' or
                // '&' keep the request well formed. The component relationship is left open so
                // that sort, filter and asset clauses can be nested inside it.
                str_GetData.Append(@"<SEARCH>
	                                        <SESSIONINFO SessionID='" + SessionID + "' UserID='" + UserID + "' TenantName='" + TenantName + "' Language='" + CurrentLanguage + @"'/><TARGETOBJECT>WORKFLOWPROCESS</TARGETOBJECT>
	                                        <TARGETOBJECTTYPE>ENTITY</TARGETOBJECTTYPE>
                                            <AUTHORIZATIONREQUIRED>FALSE</AUTHORIZATIONREQUIRED>
	                                        <TARGETENTITY>
		                                        <PRIVILEGENAME>READ</PRIVILEGENAME>
		                                        <SELECTLIST>
			                                        <EXPRESSION>
				                                        <FIELDNAME>WORKFLOWPROCESSID</FIELDNAME>
				                                        <ALIAS>WORKFLOWPROCESSID</ALIAS>
			                                        </EXPRESSION>
		                                        </SELECTLIST>
                                                <FILTERLIST>
			                                        <FILTER>
				                                        <FILTERID>1</FILTERID>
				                                        <EXPRESSION>WORKFLOWPROCESSID</EXPRESSION>
				                                        <OPERATOR>EQUALTO</OPERATOR>
				                                        <EXPRESSIONVALUE>" + SecurityElement.Escape(str_DeliverableID) + @"</EXPRESSIONVALUE><ISCASESENSITIVE>False</ISCASESENSITIVE>
			                                        </FILTER>
		                                        </FILTERLIST>
                                                <RELATIONSHIP NAME='" + str_ComponentRelationshipName + @"'>");

                // Sorting is added only when both column and order are configured.
                if (!string.IsNullOrEmpty(str_SortColumn) && !string.IsNullOrEmpty(str_SortOrder))
                {
                    str_GetData.Append(@"<SORTLIST>
                                                <SORTEXPRESSION>
                                                    <COLUMNNAME>" + str_SortColumn + "</COLUMNNAME><SORTORDER>" + str_SortOrder + "</SORTORDER></SORTEXPRESSION>\r\n" +
                                            "</SORTLIST>");
                }

                // Extra filter markup from the caller goes inside the component relationship, next
                // to the sort list.
                if (!string.IsNullOrEmpty(str_ComponentFilterXML))
                {
                    str_GetData.Append(str_ComponentFilterXML);
                }
                if (!string.IsNullOrEmpty(str_AssetAssociationXML))
                {
                    str_GetData.Append(str_AssetAssociationXML);
                }

                // Closes the component relationship and opens WORKFLOWPROCESS_WORKFLOWINFORMATION,
                // with its SELECTLIST still open so the deliverable case can add more fields.
                str_GetData.Append(@"</RELATIONSHIP>
                                            <RELATIONSHIP NAME='WORKFLOWPROCESS_WORKFLOWINFORMATION'>
			                                            <SELECTLIST>
				                                            <EXPRESSION>
					                                            <FIELDNAME>COMPONENTUSERSTATUS</FIELDNAME>
					                                            <ALIAS>COMPONENTUSERSTATUS</ALIAS>
				                                            </EXPRESSION>
                                                            <EXPRESSION>
					                                            <FIELDNAME>COMPONENTSYSTEMSTATUS</FIELDNAME>
					                                            <ALIAS>COMPONENTSYSTEMSTATUS</ALIAS>
				                                            </EXPRESSION>");

                // For deliverables, the locked-on date is added, the workflow information
                // relationship is closed here, and the locked-by relationships are opened. For
                // tasks, the closing tags appended below close workflow information instead.
                if (!string.IsNullOrEmpty(str_TaskOrDeliverable) && str_TaskOrDeliverable.ToUpper().Equals("DELIVERABLE"))
                {
                    str_GetData.Append(@"<EXPRESSION>
					                                            <FIELDNAME>COMPONENTLOCKEDON</FIELDNAME>
					                                            <ALIAS>COMPONENTLOCKEDON</ALIAS>
				                                            </EXPRESSION>
			                                            </SELECTLIST>
		                                            </RELATIONSHIP>");


                    // Set only through GetComponentFacetsForDeliverableEx. It adds a complete
                    // relationship for the user holding the system lock.
                    if (AddSystemLockedByInSearch == true)
                    {
                        str_GetData.Append(@"<RELATIONSHIP NAME='COMPONENTSYSTEM_LOCKEDBY'>
                                                            <SELECTLIST>
						                                            <EXPRESSION>
							                                            <FIELDNAME>USERID</FIELDNAME>
							                                            <ALIAS>USERID</ALIAS>
						                                            </EXPRESSION>
						                                            <EXPRESSION>
							                                            <FIELDNAME>FIRSTNAME</FIELDNAME>
							                                            <ALIAS>FIRSTNAME</ALIAS>
						                                            </EXPRESSION>
						                                            <EXPRESSION>
							                                            <FIELDNAME>LASTNAME</FIELDNAME>
							                                            <ALIAS>LASTNAME</ALIAS>
						                                            </EXPRESSION>
						                                            <EXPRESSION>
							                                            <FIELDNAME>MIDDLEINITIAL</FIELDNAME>
							                                            <ALIAS>MIDDLEINITIAL</ALIAS>
						                                            </EXPRESSION>
						                                            <EXPRESSION>
							                                            <FIELDNAME>LOGINNAME</FIELDNAME>
							                                            <ALIAS>LOGINNAME</ALIAS>
						                                            </EXPRESSION>
                                                                </SELECTLIST>
                                                            </RELATIONSHIP>");
                    }

                    // COMPONENT_LOCKEDBY is left open; the closing tags appended next close it.
                    str_GetData.Append(@"<RELATIONSHIP NAME='COMPONENT_LOCKEDBY'>
                                                            <SELECTLIST>
						                                            <EXPRESSION>
							                                            <FIELDNAME>USERID</FIELDNAME>
							                                            <ALIAS>USERID</ALIAS>
						                                            </EXPRESSION>
						                                            <EXPRESSION>
							                                            <FIELDNAME>FIRSTNAME</FIELDNAME>
							                                            <ALIAS>FIRSTNAME</ALIAS>
						                                            </EXPRESSION>
						                                            <EXPRESSION>
							                                            <FIELDNAME>LASTNAME</FIELDNAME>
							                                            <ALIAS>LASTNAME</ALIAS>
						                                            </EXPRESSION>
						                                            <EXPRESSION>
							                                            <FIELDNAME>MIDDLEINITIAL</FIELDNAME>
							                                            <ALIAS>MIDDLEINITIAL</ALIAS>
						                                            </EXPRESSION>
						                                            <EXPRESSION>
							                                            <FIELDNAME>LOGINNAME</FIELDNAME>
							                                            <ALIAS>LOGINNAME</ALIAS>
						                                            </EXPRESSION>");
                }
                // Closes whichever SELECTLIST and RELATIONSHIP are open at this point, either
                // workflow information for tasks or COMPONENT_LOCKEDBY for deliverables, so the
                // request is well formed on both paths.
                str_GetData.Append(@"         </SELECTLIST>
                                                </RELATIONSHIP>
                                            </TARGETENTITY>
                                       </SEARCH>");
                objSearchConfig = new SearchConfiguration(SessionID, UserID, TenantName, CurrentLanguage);
                // GetHierarchialData returns error text and fills str_ReturnXML by reference with
                // the result.
                str_ErrorXML = objSearchConfig.GetHierarchialData(str_GetData.ToString(), ref str_ReturnXML);
                if (!string.IsNullOrEmpty(str_ErrorXML))
                {
                    // Any error text from the search is replaced with one localized message, so
                    // callers only learn that the fetch failed, not why.
                    str_ErrorXML = ALSolutionCommon.PrepareErrorXML(Localization.GetString("ALResource", TenantName, "ERR_MWB_Facade_ErrorWhileGettingComponentFacetData"));
                }
                return str_ErrorXML;
            }
            catch (Exception Ex)
            {
                throw Ex;
            }
        }
        #endregion Task

        #region Deliverable

        /// <summary>
        /// Fetches the component rows of a deliverable along with lock details. It finds the
        /// process-level facet, reads its sort and asset settings from the form configuration file
        /// at str_FrmConfigurationPath, runs the search, then extracts the locked user and
        /// statuses. Returns null on success or a localized error XML. When the facet, the series
        /// entry or the deliverable ID is missing, the data out values stay null and null is
        /// returned.
        /// </summary>
        public string GetComponentFacetsForDeliverable(string str_PackageDefinitionID, string str_ProcessDefinitionID, string str_DeliverableID, string str_FrmConfigurationPath, out string str_ComponentFacetRelationship, out string str_ComponentFacetData, out string str_LockedUser, out string str_ComponentUserStatus, out string str_ComponentSystemStatus, out string str_LockedUserID, out string str_PrimaryKey, out string str_ComponentAssetRShipName, string SearchXML)
        {
            string str_ErrorXML = null;
            XPathDocument xPathDoc_FormConfigDoc = null;
            XPathNavigator xPathNavigator_FormConfigNavigatorDoc = null;
            string str_ComponentFacetSortColumn = null;
            string str_ComponentFacetSortOrder = null;
            string str_ComponentFacetName = null;
            XPathNavigator xPathNavigator_ComponentAssetDigitalAssetNode = null;

            try
            {
                str_ComponentFacetRelationship = null;
                str_ComponentFacetData = null;
                str_LockedUser = null;
                str_ComponentUserStatus = null;
                str_ComponentSystemStatus = null;
                str_LockedUserID = null;
                str_ComponentAssetRShipName = null;

                PMFacadeClass objPMFacade = new PMFacadeClass(SessionID, UserID, TenantName, CurrentLanguage);
                MktgWorkBenchFacadeClass objMktgFacade = new MktgWorkBenchFacadeClass(SessionID, UserID, TenantName, CurrentLanguage);

                // The facet type name comes back in str_ComponentFacetName; the relationship name
                // decides whether anything else happens.
                GetComponentFacetDetails(str_PackageDefinitionID, str_ProcessDefinitionID, null, out str_ComponentFacetRelationship, out str_ComponentFacetName, out str_PrimaryKey);

                if (!string.IsNullOrEmpty(str_ComponentFacetRelationship))
                {
                    // This method reads the form configuration from a file path, unlike the task
                    // methods, which take the XML text.
                    xPathDoc_FormConfigDoc = new XPathDocument(str_FrmConfigurationPath);
                    xPathNavigator_FormConfigNavigatorDoc = xPathDoc_FormConfigDoc.CreateNavigator().SelectSingleNode("Form/RELATEDFACETS/FACET[@RELATIONSHIPNAME='" + str_ComponentFacetRelationship + "' and @IsSeries='YES']");
                    if (xPathNavigator_FormConfigNavigatorDoc != null)
                    {
                        str_ComponentFacetSortColumn = xPathNavigator_FormConfigNavigatorDoc.GetAttribute("SORTCOLUMN", "");
                        str_ComponentFacetSortOrder = xPathNavigator_FormConfigNavigatorDoc.GetAttribute("SORTORDER", "");
                        xPathNavigator_ComponentAssetDigitalAssetNode = xPathNavigator_FormConfigNavigatorDoc.SelectSingleNode("RELATEDENTITIES/ENTITY[@TYPENAME='DIGITALASSET']");
                        if (xPathNavigator_ComponentAssetDigitalAssetNode != null)
                        {
                            str_ComponentAssetRShipName = xPathNavigator_ComponentAssetDigitalAssetNode.GetAttribute("RELATIONSHIPNAME", "");
                        }
                        if (!string.IsNullOrEmpty(str_DeliverableID))
                        {
                            // 'DELIVERABLE' makes the search include the locked-on date and the
                            // COMPONENT_LOCKEDBY user, which GetComponentFacetLockDetails reads
                            // next.
                            str_ErrorXML = GetComponentFacetData(str_DeliverableID, str_ComponentFacetRelationship, "DELIVERABLE", str_ComponentFacetSortColumn, str_ComponentFacetSortOrder, str_ComponentAssetRShipName, null, out str_ComponentFacetData, SearchXML);
                        }
                    }
                }

                // Lock details are read only from a successful, non-empty result.
                if (!string.IsNullOrEmpty(str_ComponentFacetData) && string.IsNullOrEmpty(str_ErrorXML))
                {
                    GetComponentFacetLockDetails(str_ComponentFacetData, out str_LockedUser, out str_ComponentUserStatus, out str_ComponentSystemStatus, out str_LockedUserID);
                }

                if (!string.IsNullOrEmpty(str_ErrorXML))
                {
                    // Replaces the already localized error from GetComponentFacetData with a
                    // deliverable-specific message.
                    str_ErrorXML = ALSolutionCommon.PrepareErrorXML(Localization.GetString("ALErrorResource", TenantName, "ERR_MWB_Facade_ErrorWhileGettingComponentFacetDataForDeliverable"));
                }
                return str_ErrorXML;
            }
            catch (Exception Ex)
            {
                throw Ex;
            }
        }

        /// <summary>
        /// Same as GetComponentFacetsForDeliverable, but it first turns on
        /// AddSystemLockedByInSearch. The search then also fetches the system lock user, and the
        /// locked user falls back to that user when no component lock user exists.
        /// </summary>
        public string GetComponentFacetsForDeliverableEx(string str_PackageDefinitionID, string str_ProcessDefinitionID, string str_DeliverableID, string str_FrmConfigurationPath, out string str_ComponentFacetRelationship, out string str_ComponentFacetData, out string str_LockedUser, out string str_ComponentUserStatus, out string str_ComponentSystemStatus, out string str_LockedUserID, out string str_PrimaryKey, out string str_ComponentAssetRShipName, string SearchXML)
        {
            string str_ErrorXML = null;
            // This instance field is not reset afterwards.
            AddSystemLockedByInSearch = true;
            str_ErrorXML = GetComponentFacetsForDeliverable(str_PackageDefinitionID, str_ProcessDefinitionID, str_DeliverableID, str_FrmConfigurationPath, out str_ComponentFacetRelationship, out str_ComponentFacetData, out str_LockedUser, out str_ComponentUserStatus, out str_ComponentSystemStatus, out str_LockedUserID, out str_PrimaryKey, out str_ComponentAssetRShipName, SearchXML);
            return str_ErrorXML;
        }

        #endregion Deliverable

        #region RemoveAndSaveComponent

        /// <summary>
        /// Saves the component rows held in str_InputXML. It moves each relationship node and facet
        /// filter node out of the document into a WORKFLOWPROCESS update sent through
        /// UpdateDeliverable, then stores the selection (explicit IDs or 'ALL') on the activity or
        /// workflow information record. On success str_InputXML is rewritten without the moved
        /// nodes and with the new selection. Returns null or a localized error XML.
        /// </summary>
        public string SaveComponentFacetData(string str_DeliverableID, string str_RelationshipName, string str_RootNodeName, ref string str_InputXML, bool b_SelectComponentFacetIDs, string str_FacetName, string str_FacetPrimaryKey, out string SelectedComponentsXML)
        {
            string str_ReturnXML = null;
            StringBuilder str_UpdateInputXML = null;
            XmlDocument doc_InputXMLDoc = null;
            XmlNodeList xmlNodeList_Temp = null;
            XmlNode xmlNode_Temp = null;
            XmlNode xmlNode_FilterNode = null;
            Boolean b_ComponentExists = false;
            string str_XPath = null;
            string str_ActivityXPath = null;
            string str_TempXML = null;
            string str_UpdateInput = null;
            string str_InputXmlForStep = null;
            string str_ActivityInfoId = null;
            string str_ActivityID = null;
            string str_TempId = null;
            string str_CollectionNodeName = null;
            MktgWorkBenchFacadeClass objMktgFacade = null;
            XPathDocument xPathDoc_UpdateResponse = null;

            try
            {
                SelectedComponentsXML = null;
                str_ReturnXML = null;
                if (!string.IsNullOrEmpty(str_InputXML))
                {
                    doc_InputXMLDoc = new XmlDocument();
                    doc_InputXMLDoc.LoadXml(str_InputXML);
                    str_UpdateInputXML = new StringBuilder(500);
                    // The update always targets the deliverable given by str_DeliverableID,
                    // whatever root the input document has.
                    str_UpdateInputXML.Append("<WORKFLOWPROCESS>\r\n" +
                                                                "<WORKFLOWPROCESSID>" + str_DeliverableID + "</WORKFLOWPROCESSID>");

                    // The root name picks where component nodes and the FACETSERIESFILTERXML node
                    // live; for workflow-process roots, both the process-level and the
                    // activity-level nodes are collected. An unknown root leaves all paths null,
                    // and nothing is sent.
                    if (!string.IsNullOrEmpty(str_RootNodeName) && str_RootNodeName.ToUpper() == "ACTIVITY")
                    {
                        str_XPath = "ACTIVITY/" + str_RelationshipName;
                        str_CollectionNodeName = "ACTIVITY/FACETSERIESFILTERXML";
                    }
                    else if (!string.IsNullOrEmpty(str_RootNodeName) && str_RootNodeName.ToUpper() == "ACTIVITYCOLLECTION")
                    {
                        str_XPath = "ACTIVITYCOLLECTION/ACTIVITY/" + str_RelationshipName;
                        str_CollectionNodeName = "ACTIVITYCOLLECTION/ACTIVITY/FACETSERIESFILTERXML";
                    }
                    else if (!string.IsNullOrEmpty(str_RootNodeName) && str_RootNodeName.ToUpper() == "WORKFLOWPROCESS")
                    {
                        str_XPath = "WORKFLOWPROCESS/" + str_RelationshipName;
                        str_TempXML = "WORKFLOWPROCESS/PROCESS_ACTIVITY/ACTIVITY/" + str_RelationshipName;
                        str_CollectionNodeName = "WORKFLOWPROCESS/FACETSERIESFILTERXML";
                        str_ActivityXPath = "WORKFLOWPROCESS/PROCESS_ACTIVITY/ACTIVITY/FACETSERIESFILTERXML";
                    }
                    else if (!string.IsNullOrEmpty(str_RootNodeName) && str_RootNodeName.ToUpper() == "WORKFLOWPROCESSCOLLECTION")
                    {
                        str_XPath = "WORKFLOWPROCESSCOLLECTION/WORKFLOWPROCESS/" + str_RelationshipName;
                        str_TempXML = "WORKFLOWPROCESSCOLLECTION/WORKFLOWPROCESS/PROCESS_ACTIVITY/ACTIVITY/" + str_RelationshipName;
                        str_CollectionNodeName = "WORKFLOWPROCESSCOLLECTION/WORKFLOWPROCESS/FACETSERIESFILTERXML";
                        str_ActivityXPath = "WORKFLOWPROCESSCOLLECTION/WORKFLOWPROCESS/PROCESS_ACTIVITY/ACTIVITY/FACETSERIESFILTERXML";
                    }

                    if (!string.IsNullOrEmpty(str_XPath))
                    {
                        // Each matching relationship node is copied into the update and then
                        // detached, so the document returned to the caller no longer holds the
                        // rows. Finding at least one sets b_ComponentExists.
                        xmlNodeList_Temp = doc_InputXMLDoc.SelectNodes(str_XPath);
                        foreach (XmlNode xmlNodeTemp in xmlNodeList_Temp)
                        {
                            str_UpdateInputXML.Append(xmlNodeTemp.OuterXml);
                            xmlNode_Temp = xmlNodeTemp.ParentNode;
                            xmlNode_Temp.RemoveChild(xmlNodeTemp);
                            b_ComponentExists = true;
                        }

                    }

                    // Activity-level relationship nodes under PROCESS_ACTIVITY are sent in the
                    // same deliverable update, after the process-level ones.
                    if (!string.IsNullOrEmpty(str_TempXML))
                    {
                        xmlNodeList_Temp = doc_InputXMLDoc.SelectNodes(str_TempXML);
                        foreach (XmlNode xmlNodeTemp in xmlNodeList_Temp)
                        {
                            str_UpdateInputXML.Append(xmlNodeTemp.OuterXml);
                            xmlNode_Temp = xmlNodeTemp.ParentNode;
                            xmlNode_Temp.RemoveChild(xmlNodeTemp);
                            b_ComponentExists = true;
                        }
                    }

                    // Only the first filter node is moved. It goes into the update but does not
                    // set b_ComponentExists, so a filter node alone sends nothing.
                    if (!string.IsNullOrEmpty(str_CollectionNodeName))
                    {
                        xmlNode_FilterNode = doc_InputXMLDoc.SelectSingleNode(str_CollectionNodeName);
                        if (xmlNode_FilterNode != null)
                        {
                            str_UpdateInputXML.Append(xmlNode_FilterNode.OuterXml);
                            xmlNode_FilterNode.ParentNode.RemoveChild(xmlNode_FilterNode);
                        }
                    }

                    if (!string.IsNullOrEmpty(str_ActivityXPath))
                    {
                        xmlNode_FilterNode = doc_InputXMLDoc.SelectSingleNode(str_ActivityXPath);
                        if (xmlNode_FilterNode != null)
                        {
                            str_UpdateInputXML.Append(xmlNode_FilterNode.OuterXml);
                            xmlNode_FilterNode.ParentNode.RemoveChild(xmlNode_FilterNode);
                        }
                    }

                    str_UpdateInputXML.Append("</WORKFLOWPROCESS>");

                    // Nothing is sent when no relationship node was found. Then the method returns
                    // null and str_InputXML is not rewritten.
                    if (b_ComponentExists)
                    {
                        str_UpdateInput = str_UpdateInputXML.ToString();
                        objMktgFacade = new MktgWorkBenchFacadeClass(SessionID, UserID, TenantName, CurrentLanguage);
                        // The update string is passed by reference, and its value after the call
                        // is what PrepareSelectedComponentFacetIDXml reads.
                        str_ReturnXML = objMktgFacade.UpdateDeliverable(false, MWB_TimeLineEvents.EditManageMerge, ref str_UpdateInput);
                        if (string.IsNullOrEmpty(str_ReturnXML))
                        {
                            // Without a facet name, key or update text the selection is not
                            // stored, but str_InputXML is still rewritten without the moved nodes.
                            if (!string.IsNullOrEmpty(str_FacetName) && !string.IsNullOrEmpty(str_FacetPrimaryKey) && !string.IsNullOrEmpty(str_UpdateInput))
                            {
                                // With a visible select control, the stored selection lists the
                                // saved IDs; otherwise it is 'ALL', meaning every component.
                                if (b_SelectComponentFacetIDs)
                                {
                                    SelectedComponentsXML = PrepareSelectedComponentFacetIDXml(str_UpdateInput, str_RelationshipName, str_FacetName, str_FacetPrimaryKey);
                                }
                                else
                                {
                                    SelectedComponentsXML = "<COMPONENTS><IDLIST>ALL</IDLIST></COMPONENTS>";
                                }

                                // string.Compare with ignoreCase true matches the root name in any
                                // case, as the ToUpper checks above do.
                                if (string.Compare(str_RootNodeName, "ACTIVITY", true) == 0 || string.Compare(str_RootNodeName, "ACTIVITYCOLLECTION", true) == 0)
                                {
                                    // When both a bare ACTIVITY and ACTIVITYCOLLECTION/ACTIVITY
                                    // exist, the second lookup wins. The node needs ACTIVITYID and
                                    // the activity information ID, because .InnerText is read on
                                    // the SelectSingleNode results without a check.
                                    if (doc_InputXMLDoc.SelectSingleNode("ACTIVITY") != null)
                                    {
                                        xmlNode_Temp = doc_InputXMLDoc.SelectSingleNode("ACTIVITY");
                                    }

                                    if (doc_InputXMLDoc.SelectSingleNode("ACTIVITYCOLLECTION/ACTIVITY") != null)
                                    {
                                        xmlNode_Temp = doc_InputXMLDoc.SelectSingleNode("ACTIVITYCOLLECTION/ACTIVITY");
                                    }
                                    str_ActivityID = xmlNode_Temp.SelectSingleNode("ACTIVITYID").InnerText;
                                    str_ActivityInfoId = xmlNode_Temp.SelectSingleNode("ACTIVITY_INFORMATION/ACTIVITYINFORMATION/ACTIVITYINFORMATIONID").InnerText;
                                    // Minimal activity update that only sets SELECTEDCOMPONENTS on
                                    // its activity information record, with the selection embedded
                                    // as markup.
                                    str_InputXmlForStep = "<ACTIVITY MODIFIED='TRUE'>\r\n" +
                                                            "<ACTIVITYID>" + str_ActivityID + "</ACTIVITYID>\r\n" +
                                                            "<ACTIVITY_INFORMATION TYPE='RELATION'>\r\n" +
                                                                "<ACTIVITYINFORMATION MODIFIED='TRUE'>\r\n" +
                                                                    "<ACTIVITYINFORMATIONID>" + str_ActivityInfoId + "</ACTIVITYINFORMATIONID>\r\n" +
                                                                    "<SELECTEDCOMPONENTS>" + SelectedComponentsXML + "</SELECTEDCOMPONENTS>\r\n" +
                                                                "</ACTIVITYINFORMATION>\r\n" +
                                                            "</ACTIVITY_INFORMATION>\r\n" +
                                                        "</ACTIVITY>";

                                    // UpdateStep returns error XML; the next check lets a response
                                    // whose nested error type is 'Warning' count as success.
                                    str_ReturnXML = objMktgFacade.UpdateStep(false, false, false, ref str_InputXmlForStep);
                                    if (!string.IsNullOrEmpty(str_ReturnXML))
                                    {
                                        xPathDoc_UpdateResponse = new XPathDocument(new StringReader(str_ReturnXML));
                                        // Only the first nested ERRORTYPE is checked, and the
                                        // comparison ignores case.
                                        if (xPathDoc_UpdateResponse.CreateNavigator().SelectSingleNode("ERRORCOLLECTION/ERROR/INNERERROR/ERRORCOLLECTION/ERROR/ERRORTYPE") != null && string.Compare(xPathDoc_UpdateResponse.CreateNavigator().SelectSingleNode("ERRORCOLLECTION/ERROR/INNERERROR/ERRORCOLLECTION/ERROR/ERRORTYPE").Value, "Warning", true) == 0)
                                        {
                                            str_ReturnXML = null;
                                        }
                                    }
                                    if (string.IsNullOrEmpty(str_ReturnXML))
                                    {
                                        // After a successful step update, the input document gets
                                        // the same selection, so the form shows what was stored.
                                        if (xmlNode_Temp.SelectSingleNode("ACTIVITY_INFORMATION/ACTIVITYINFORMATION/SELECTEDCOMPONENTS") != null)
                                        {
                                            xmlNode_Temp.SelectSingleNode("ACTIVITY_INFORMATION/ACTIVITYINFORMATION/SELECTEDCOMPONENTS").InnerXml = SelectedComponentsXML;
                                        }
                                    }
                                }
                                else if (string.Compare(str_RootNodeName, "WORKFLOWPROCESS", true) == 0 || string.Compare(str_RootNodeName, "WORKFLOWPROCESSCOLLECTION", true) == 0)
                                {
                                    // Same pattern for workflow-process roots. The collection path
                                    // wins when both exist, and WORKFLOWPROCESSID and
                                    // WORKFLOWINFORMATIONID must be present.
                                    if (doc_InputXMLDoc.SelectSingleNode("WORKFLOWPROCESS") != null)
                                    {
                                        xmlNode_Temp = doc_InputXMLDoc.SelectSingleNode("WORKFLOWPROCESS");
                                    }

                                    if (doc_InputXMLDoc.SelectSingleNode("WORKFLOWPROCESSCOLLECTION/WORKFLOWPROCESS") != null)
                                    {
                                        xmlNode_Temp = doc_InputXMLDoc.SelectSingleNode("WORKFLOWPROCESSCOLLECTION/WORKFLOWPROCESS");
                                    }
                                    str_TempId = xmlNode_Temp.SelectSingleNode("WORKFLOWPROCESSID").InnerText;
                                    str_ActivityInfoId = xmlNode_Temp.SelectSingleNode("WORKFLOWPROCESS_WORKFLOWINFORMATION/WORKFLOWINFORMATION/WORKFLOWINFORMATIONID").InnerText;
                                    str_InputXmlForStep = "<WORKFLOWPROCESS MODIFIED='TRUE'>\r\n" +
                                                                "<WORKFLOWPROCESSID>" + str_TempId + "</WORKFLOWPROCESSID>\r\n" +
                                                                "<WORKFLOWPROCESS_WORKFLOWINFORMATION TYPE='RELATION'>\r\n" +
                                                                    "<WORKFLOWINFORMATION MODIFIED='TRUE'>\r\n" +
                                                                        "<WORKFLOWINFORMATIONID>" + str_ActivityInfoId + "</WORKFLOWINFORMATIONID>\r\n" +
                                                                        "<SELECTEDCOMPONENTS>" + SelectedComponentsXML + "</SELECTEDCOMPONENTS>\r\n" +
                                                                    "</WORKFLOWINFORMATION>\r\n" +
                                                                "</WORKFLOWPROCESS_WORKFLOWINFORMATION>\r\n" +
                                                            "</WORKFLOWPROCESS>";
                                    // The task update uses the WORKFLOWPROCESSID read from the
                                    // input document rather than str_DeliverableID.
                                    str_ReturnXML = objMktgFacade.UpdateTask(str_TempId, false, MWB_TimeLineEvents.EditManageMerge, false, ref str_InputXmlForStep);
                                    if (string.IsNullOrEmpty(str_ReturnXML))
                                    {
                                        if (xmlNode_Temp.SelectSingleNode("WORKFLOWPROCESS_WORKFLOWINFORMATION/WORKFLOWINFORMATION/SELECTEDCOMPONENTS") != null)
                                        {
                                            xmlNode_Temp.SelectSingleNode("WORKFLOWPROCESS_WORKFLOWINFORMATION/WORKFLOWINFORMATION/SELECTEDCOMPONENTS").InnerXml = SelectedComponentsXML;
                                        }
                                    }
                                }
                            }
                            // Reached only after a successful deliverable update, whether or not
                            // the selection update succeeded.
                            str_InputXML = doc_InputXMLDoc.OuterXml;
                        }
                    }
                }

                // A failure from either update is reported as one localized message.
                if (!string.IsNullOrEmpty(str_ReturnXML))
                {
                    str_ReturnXML = ALSolutionCommon.PrepareErrorXML(Localization.GetString("ALErrorResource", TenantName, "ERR_MWB_Facade_ErrorWhileUpdatingComponentFacetData"));
                }
                return str_ReturnXML;
            }
            catch (Exception Ex)
            {
                throw Ex;
            }
        }

        /// <summary>
        /// Deletes component relationship nodes from doc_InputXMLDoc in place. Where it deletes is
        /// chosen by the root name and by str_RemoveFor: 'ALL', 'WORKFLOWPROCESS', or 'ACTIVITY'
        /// with a comma-separated ID list. Combinations not handled leave both paths null and the
        /// document unchanged. Nothing is saved to the server.
        /// </summary>
        public void RemoveComponentFacetNodes(XmlDocument doc_InputXMLDoc, string str_RelationshipName, string str_RootNodeName, string str_RemoveFor, string str_ActivityID)
        {
            XmlNodeList xmlNodeList_Temp = null;
            XmlNode xmlNode_Temp = null;
            string str_XPath = null;
            string str_ActivityXPath = null;
            string[] strArr_Temp = null;
            StringBuilder str_Builder = null;

            try
            {
                str_Builder = new StringBuilder(25);
                if (doc_InputXMLDoc != null)
                {
                    // For a bare ACTIVITY root, str_RemoveFor is not consulted.
                    if (!string.IsNullOrEmpty(str_RootNodeName) && str_RootNodeName.ToUpper() == "ACTIVITY")
                    {
                        str_XPath = "ACTIVITY/" + str_RelationshipName;
                    }
                    else if (!string.IsNullOrEmpty(str_RootNodeName) && str_RootNodeName.ToUpper() == "ACTIVITYCOLLECTION")
                    {
                        if (!string.IsNullOrEmpty(str_RemoveFor) && str_RemoveFor.ToUpper() == "ALL")
                        {
                            str_XPath = "ACTIVITYCOLLECTION/ACTIVITY/" + str_RelationshipName;
                        }
                        else if (!string.IsNullOrEmpty(str_RemoveFor) && str_RemoveFor.ToUpper() == "ACTIVITY" && !string.IsNullOrEmpty(str_ActivityID))
                        {
                            // Builds an 'or' predicate from the IDs. For "7,9" the first pass
                            // writes '7' in quotes and the second adds " or ACTIVITYID='9'",
                            // giving ACTIVITY[ACTIVITYID='7' or ACTIVITYID='9'].
                            strArr_Temp = str_ActivityID.Split(',');
                            // Clears the builder so only this ID list is used.
                            str_Builder.Remove(0, str_Builder.Length);
                            for (int i = 0; i < strArr_Temp.Length; i++)
                            {
                                if (str_Builder.Length > 0)
                                {
                                    str_Builder.Append(" or ACTIVITYID='" + strArr_Temp[i] + "'");
                                }
                                else
                                {
                                    str_Builder.Append("'" + strArr_Temp[i] + "'");
                                }
                            }
                            str_XPath = "ACTIVITYCOLLECTION/ACTIVITY[ACTIVITYID=" + str_Builder.ToString() + "]/" + str_RelationshipName;
                        }
                    }
                    else if (!string.IsNullOrEmpty(str_RootNodeName) && str_RootNodeName.ToUpper() == "WORKFLOWPROCESS")
                    {
                        if (!string.IsNullOrEmpty(str_RemoveFor) && str_RemoveFor.ToUpper() == "ALL")
                        {
                            str_XPath = "WORKFLOWPROCESS/" + str_RelationshipName;
                            // 'ALL' on a workflow process removes both the process-level rows and
                            // the rows under every activity.
                            str_ActivityXPath = "WORKFLOWPROCESS/PROCESS_ACTIVITY/ACTIVITY/" + str_RelationshipName;
                        }
                        else if (!string.IsNullOrEmpty(str_RemoveFor) && str_RemoveFor.ToUpper() == "WORKFLOWPROCESS")
                        {
                            // 'WORKFLOWPROCESS' removes only the process-level rows and leaves
                            // activity rows in place.
                            str_XPath = "WORKFLOWPROCESS/" + str_RelationshipName;
                        }
                        else if (!string.IsNullOrEmpty(str_RemoveFor) && str_RemoveFor.ToUpper() == "ACTIVITY" && !string.IsNullOrEmpty(str_ActivityID))
                        {
                            strArr_Temp = str_ActivityID.Split(',');
                            str_Builder.Remove(0, str_Builder.Length);
                            for (int i = 0; i < strArr_Temp.Length; i++)
                            {
                                if (str_Builder.Length > 0)
                                {
                                    str_Builder.Append(" or ACTIVITYID='" + strArr_Temp[i] + "'");
                                }
                                else
                                {
                                    str_Builder.Append("'" + strArr_Temp[i] + "'");
                                }
                            }
                            // Same 'or' predicate as above, applied to activities under
                            // PROCESS_ACTIVITY.
                            str_XPath = "WORKFLOWPROCESS/PROCESS_ACTIVITY/ACTIVITY[ACTIVITYID=" + str_Builder.ToString() + "]/" + str_RelationshipName;
                        }
                    }
                    else if (!string.IsNullOrEmpty(str_RootNodeName) && str_RootNodeName.ToUpper() == "WORKFLOWPROCESSCOLLECTION")
                    {
                        // Collection root: the same three modes, one level deeper under
                        // WORKFLOWPROCESSCOLLECTION.
                        if (!string.IsNullOrEmpty(str_RemoveFor) && str_RemoveFor.ToUpper() == "ALL")
                        {
                            str_XPath = "WORKFLOWPROCESSCOLLECTION/WORKFLOWPROCESS/" + str_RelationshipName;
                            str_ActivityXPath = "WORKFLOWPROCESSCOLLECTION/WORKFLOWPROCESS/PROCESS_ACTIVITY/ACTIVITY/" + str_RelationshipName;
                        }
                        else if (!string.IsNullOrEmpty(str_RemoveFor) && str_RemoveFor.ToUpper() == "WORKFLOWPROCESS")
                        {
                            str_XPath = "WORKFLOWPROCESSCOLLECTION/WORKFLOWPROCESS/" + str_RelationshipName;
                        }
                        else if (!string.IsNullOrEmpty(str_RemoveFor) && str_RemoveFor.ToUpper() == "ACTIVITY" && !string.IsNullOrEmpty(str_ActivityID))
                        {
                            strArr_Temp = str_ActivityID.Split(',');
                            str_Builder.Remove(0, str_Builder.Length);
                            for (int i = 0; i < strArr_Temp.Length; i++)
                            {
                                if (str_Builder.Length > 0)
                                {
                                    str_Builder.Append(" or ACTIVITYID='" + strArr_Temp[i] + "'");
                                }
                                else
                                {
                                    str_Builder.Append("'" + strArr_Temp[i] + "'");
                                }
                            }
                            str_XPath = "WORKFLOWPROCESSCOLLECTION/WORKFLOWPROCESS/PROCESS_ACTIVITY/ACTIVITY[ACTIVITYID=" + str_Builder.ToString() + "]/" + str_RelationshipName;
                        }
                    }

                    if (!string.IsNullOrEmpty(str_XPath))
                    {
                        // Each match is detached from its own parent, so nodes under different
                        // activities are all removed.
                        xmlNodeList_Temp = doc_InputXMLDoc.SelectNodes(str_XPath);
                        foreach (XmlNode xmlNodeTemp in xmlNodeList_Temp)
                        {
                            xmlNode_Temp = xmlNodeTemp.ParentNode;
                            xmlNode_Temp.RemoveChild(xmlNodeTemp);
                        }
                    }

                    if (!string.IsNullOrEmpty(str_ActivityXPath))
                    {
                        xmlNodeList_Temp = doc_InputXMLDoc.SelectNodes(str_ActivityXPath);
                        foreach (XmlNode xmlNodeTemp in xmlNodeList_Temp)
                        {
                            xmlNode_Temp = xmlNodeTemp.ParentNode;
                            xmlNode_Temp.RemoveChild(xmlNodeTemp);
                        }
                    }
                }
            }
            catch (Exception Ex)
            {
                throw Ex;
            }
        }

        /// <summary>
        /// Before a step or task is saved, resets the stored selection of the visited workflow
        /// process and activity nodes, and strips the component rows and facet filter nodes from
        /// xmlDoc_InputXml. obj_SelectComponentIDs maps a process or activity ID to true when the
        /// select control is visible. The per-ID file in the temp folder then supplies the
        /// selection.
        /// </summary>
        private void RemoveComponentFacetAndUpdateSelectedCFIDs(XmlDocument xmlDoc_InputXml, string str_RelationshipName, string str_RootNodeName, string str_ComponentFacet, string str_CFPrimaryKey, Hashtable obj_SelectComponentIDs, string str_ComponentIdListFile)
        {
            XmlNodeList xmlNodeList_Temp = null;
            XmlNodeList xmlNodeList_component = null;
            XmlNode xmlNode_component = null;
            string str_XPath = null;
            string str_ActivityXPath = null;
            string str_ID = null;
            string str_SelectComponentXml = null;
            StringBuilder str_SelectComponentIDListFilePath = null;
            string str_FilterXPath = null;
            string str_TempActivityFilterXpath = null;
            XPathDocument doc_XPathTemp = null;

            try
            {
                StringBuilder str_Builder = new StringBuilder(500);
                // For activity roots only activities are visited. For workflow-process roots, the
                // process node is visited first and then its activities under PROCESS_ACTIVITY.
                if (!string.IsNullOrEmpty(str_RootNodeName) && str_RootNodeName.ToUpper() == "ACTIVITY")
                {
                    str_XPath = "ACTIVITY";
                    str_FilterXPath = "ACTIVITY/FACETSERIESFILTERXML";
                }
                else if (!string.IsNullOrEmpty(str_RootNodeName) && str_RootNodeName.ToUpper() == "ACTIVITYCOLLECTION")
                {
                    str_XPath = "ACTIVITYCOLLECTION/ACTIVITY";
                    str_FilterXPath = "ACTIVITYCOLLECTION/ACTIVITY/FACETSERIESFILTERXML";
                }
                else if (!string.IsNullOrEmpty(str_RootNodeName) && str_RootNodeName.ToUpper() == "WORKFLOWPROCESS")
                {
                    str_XPath = "WORKFLOWPROCESS/PROCESS_ACTIVITY/ACTIVITY";
                    str_FilterXPath = "WORKFLOWPROCESS/PROCESS_ACTIVITY/ACTIVITY/FACETSERIESFILTERXML";
                    str_ActivityXPath = "WORKFLOWPROCESS";
                    str_TempActivityFilterXpath = "WORKFLOWPROCESS/FACETSERIESFILTERXML";
                }
                else if (!string.IsNullOrEmpty(str_RootNodeName) && str_RootNodeName.ToUpper() == "WORKFLOWPROCESSCOLLECTION")
                {
                    str_XPath = "WORKFLOWPROCESSCOLLECTION/WORKFLOWPROCESS/PROCESS_ACTIVITY/ACTIVITY";
                    str_FilterXPath = "WORKFLOWPROCESSCOLLECTION/WORKFLOWPROCESS/PROCESS_ACTIVITY/ACTIVITY/FACETSERIESFILTERXML";
                    str_ActivityXPath = "WORKFLOWPROCESSCOLLECTION/WORKFLOWPROCESS";
                    str_TempActivityFilterXpath = "WORKFLOWPROCESSCOLLECTION/WORKFLOWPROCESS/FACETSERIESFILTERXML";
                }

                str_SelectComponentIDListFilePath = new StringBuilder(100);
                if (!string.IsNullOrEmpty(str_ActivityXPath))
                {
                    // Workflow-process pass; only the workflow-process roots set
                    // str_ActivityXPath.
                    xmlNodeList_component = xmlDoc_InputXml.SelectNodes(str_ActivityXPath);
                    foreach (XmlNode xmlNodeTemp in xmlNodeList_component)
                    {
                        bool b = false;

                        if (xmlNodeTemp.SelectSingleNode("WORKFLOWPROCESSID") != null)
                        {
                            str_ID = xmlNodeTemp.SelectSingleNode("WORKFLOWPROCESSID").InnerText;
                            // A Hashtable returns null for a missing key, so an ID absent from the
                            // table counts as false.
                            if (obj_SelectComponentIDs[str_ID] != null)
                            {
                                b = (bool)obj_SelectComponentIDs[str_ID];
                            }
                        }
                        xmlNode_component = xmlNodeTemp.SelectSingleNode("WORKFLOWPROCESS_WORKFLOWINFORMATION/WORKFLOWINFORMATION/SELECTEDCOMPONENTS");
                        if (b)
                        {
                            // Per-ID selection file: temp folder + process ID +
                            // str_ComponentIdListFile, the same naming
                            // UpdateSelectedComponentsXmlForActivity uses for activities.
                            str_SelectComponentIDListFilePath.Append(ALSolutionCommon.GetTempPath(SessionID) + str_ID + str_ComponentIdListFile);
                            if (File.Exists(str_SelectComponentIDListFilePath.ToString()))
                            {
                                str_SelectComponentXml = File.ReadAllText(str_SelectComponentIDListFilePath.ToString());
                                //remove DigitalAssetSearchXML from str_SelectComponentXml
                                if (str_SelectComponentXml.IndexOf("<DIGITALASSETSEARCHXML>") > 0)
                                {
                                    int iIndex;
                                    int iEndIndex;
                                    // The block is cut from its opening tag through the end of its
                                    // closing tag. For example,
                                    // '<COMPONENTS><IDLIST>3</IDLIST><DIGITALASSETSEARCHXML>..</DIGITALASSETSEARCHXML></COMPONENTS>'
                                    // becomes '<COMPONENTS><IDLIST>3</IDLIST></COMPONENTS>'. The
                                    // check above is > 0, so a block at position 0 is left alone.
                                    iIndex = str_SelectComponentXml.IndexOf("<DIGITALASSETSEARCHXML>");
                                    iEndIndex = str_SelectComponentXml.IndexOf("</DIGITALASSETSEARCHXML>") + ("</DIGITALASSETSEARCHXML>").Length;
                                    str_SelectComponentXml = str_SelectComponentXml.Replace(str_SelectComponentXml.Substring(iIndex, iEndIndex - iIndex), "");
                                }
                                doc_XPathTemp = new XPathDocument(new StringReader(str_SelectComponentXml));
                                // With the select control visible, a stored 'ALL' in any case
                                // becomes NOSIGNSELECTED, which SetDeliverableDataInInputXML
                                // treats as no rows. A missing file gives the same result.
                                if (doc_XPathTemp.CreateNavigator().SelectSingleNode("COMPONENTS/IDLIST")!=null && string.Compare(doc_XPathTemp.CreateNavigator().SelectSingleNode("COMPONENTS/IDLIST").Value,"ALL",true) == 0)
                                {
                                    str_SelectComponentXml = "<COMPONENTS><IDLIST>NOSIGNSELECTED</IDLIST></COMPONENTS>";
                                }
                            }
                            else
                            {
                                str_SelectComponentXml = "<COMPONENTS><IDLIST>NOSIGNSELECTED</IDLIST></COMPONENTS>";
                            }
                            // Clears the path builder so the next ID starts from an empty path.
                            str_SelectComponentIDListFilePath.Remove(0, str_SelectComponentIDListFilePath.Length);
                        }
                        else
                        {
                            // Without the select control, the process selection is reset to 'ALL'.
                            str_SelectComponentXml = "<COMPONENTS><IDLIST>ALL</IDLIST></COMPONENTS>";
                        }

                        //set Selected components for workflowprocess and activity
                        if (xmlNode_component != null)
                        {
                            // Written only when the SELECTEDCOMPONENTS element exists; it is not
                            // created here.
                            xmlNode_component.InnerXml = str_SelectComponentXml;
                        }

                        // Component rows directly under this process or activity are removed so
                        // they are not saved with the record.
                        xmlNodeList_Temp = xmlNodeTemp.SelectNodes(str_RelationshipName);

                        foreach (XmlNode xmlNodeTemp2 in xmlNodeList_Temp)
                        {
                            xmlNodeTemp.RemoveChild(xmlNodeTemp2);
                        }
                    }
                }
                if (!string.IsNullOrEmpty(str_XPath))
                {
                    // Activity pass: resets the ID, selection text and path builder left over from
                    // the process pass.
                    str_ID = null;
                    str_SelectComponentXml = null;
                    str_SelectComponentIDListFilePath = new StringBuilder(100);
                    xmlNodeList_component = xmlDoc_InputXml.SelectNodes(str_XPath);
                    foreach (XmlNode xmlNodeTemp in xmlNodeList_component)
                    {
                        bool b = false;

                        if (xmlNodeTemp.SelectSingleNode("ACTIVITYID") != null)
                        {
                            str_ID = xmlNodeTemp.SelectSingleNode("ACTIVITYID").InnerText;
                            if (obj_SelectComponentIDs[str_ID] != null)
                            {
                                b = (bool)obj_SelectComponentIDs[str_ID];
                            }
                        }
                        xmlNode_component = xmlNodeTemp.SelectSingleNode("ACTIVITY_INFORMATION/ACTIVITYINFORMATION/SELECTEDCOMPONENTS");
                        if (b)
                        {
                            // The DIGITALASSETSEARCHXML block is not stripped in this pass; the
                            // file content is used as is unless its list is 'ALL'.
                            str_SelectComponentIDListFilePath.Append(ALSolutionCommon.GetTempPath(SessionID) + str_ID + str_ComponentIdListFile);
                            if (File.Exists(str_SelectComponentIDListFilePath.ToString()))
                            {
                                str_SelectComponentXml = File.ReadAllText(str_SelectComponentIDListFilePath.ToString());
                                doc_XPathTemp = new XPathDocument(new StringReader(str_SelectComponentXml));
                                if (doc_XPathTemp.CreateNavigator().SelectSingleNode("COMPONENTS/IDLIST")!=null &&  string.Compare(doc_XPathTemp.CreateNavigator().SelectSingleNode("COMPONENTS/IDLIST").Value,"ALL",true) == 0)
                                {
                                    str_SelectComponentXml = "<COMPONENTS><IDLIST>NOSIGNSELECTED</IDLIST></COMPONENTS>";
                                }
                            }
                            else
                            {
                                str_SelectComponentXml = "<COMPONENTS><IDLIST>NOSIGNSELECTED</IDLIST></COMPONENTS>";
                            }
                            str_SelectComponentIDListFilePath.Remove(0, str_SelectComponentIDListFilePath.Length);
                        }
                        else
                        {
                            //if ID File exist then don't change it. The response xml will happen only when user changes the series from All to Some, that is the only time the CF ids should be update
                            str_SelectComponentIDListFilePath.Append(ALSolutionCommon.GetTempPath(SessionID) + str_ID + str_ComponentIdListFile);
                            if (File.Exists(str_SelectComponentIDListFilePath.ToString()))
                            {
                                str_SelectComponentXml = File.ReadAllText(str_SelectComponentIDListFilePath.ToString());
                                doc_XPathTemp = new XPathDocument(new StringReader(str_SelectComponentXml));
                                // A file whose IDLIST is missing or empty falls back to 'ALL'. Any
                                // other stored list, including NOSIGNSELECTED, is kept.
                                if (doc_XPathTemp.CreateNavigator().SelectSingleNode("COMPONENTS/IDLIST") == null || string.IsNullOrEmpty(doc_XPathTemp.CreateNavigator().SelectSingleNode("COMPONENTS/IDLIST").Value))
                                {
                                    str_SelectComponentXml = "<COMPONENTS><IDLIST>ALL</IDLIST></COMPONENTS>";
                                }
                            }
                            else
                            {
                                // No file, without the select control, also means 'ALL'.
                                str_SelectComponentXml = "<COMPONENTS><IDLIST>ALL</IDLIST></COMPONENTS>";
                            }
                            str_SelectComponentIDListFilePath.Remove(0, str_SelectComponentIDListFilePath.Length);
                        }

                        //set Selected components for workflowprocess and activity
                        if (xmlNode_component != null)
                        {
                            xmlNode_component.InnerXml = str_SelectComponentXml;
                        }

                        xmlNodeList_Temp = xmlNodeTemp.SelectNodes(str_RelationshipName);

                        foreach (XmlNode xmlNodeTemp2 in xmlNodeList_Temp)
                        {
                            xmlNodeTemp.RemoveChild(xmlNodeTemp2);
                        }
                    }
                }

                // Process-level and activity-level FACETSERIESFILTERXML nodes are deleted last,
                // after both passes.
                if (!string.IsNullOrEmpty(str_TempActivityFilterXpath))
                {
                    xmlNodeList_component = xmlDoc_InputXml.SelectNodes(str_TempActivityFilterXpath);
                    foreach (XmlNode xmlNodeTemp in xmlNodeList_component)
                    {
                        xmlNodeTemp.ParentNode.RemoveChild(xmlNodeTemp);
                    }
                }

                if (!string.IsNullOrEmpty(str_FilterXPath))
                {
                    xmlNodeList_component = xmlDoc_InputXml.SelectNodes(str_FilterXPath);
                    foreach (XmlNode xmlNodeTemp in xmlNodeList_component)
                    {
                        xmlNodeTemp.ParentNode.RemoveChild(xmlNodeTemp);
                    }
                }
            }
            catch (Exception Ex)
            {
                throw Ex;
            }
        }

        /// <summary>
        /// Builds '&lt;COMPONENTS&gt;&lt;IDLIST&gt;id1,id2&lt;/IDLIST&gt;&lt;/COMPONENTS&gt;' from
        /// the rows of a WORKFLOWPROCESS update, skipping relationship nodes marked DISASSOCIATE.
        /// Returns an empty IDLIST when no row is found and null when the input is empty. Every row
        /// must contain the key element, since .Value is read on the SelectSingleNode result
        /// without a check.
        /// </summary>
        private string PrepareSelectedComponentFacetIDXml(string str_DeliverableComponentFacets, string str_ComponentRelationship, string str_ComponentFacet, string str_CFPrimaryKey)
        {
            XPathDocument xPathDoc_ComponentFacets = null;
            XPathNodeIterator xPathNodeIterator_Relationship = null;
            XPathNodeIterator xPathNodeIterator_Facet = null;
            string str_IDList = null;

            try
            {
                if (!string.IsNullOrEmpty(str_DeliverableComponentFacets))
                {
                    xPathDoc_ComponentFacets = new XPathDocument(new StringReader(str_DeliverableComponentFacets));
                    // Relationship nodes being disassociated in the same update do not count as
                    // selected.
                    xPathNodeIterator_Relationship = xPathDoc_ComponentFacets.CreateNavigator().Select("WORKFLOWPROCESS/" + str_ComponentRelationship + "[not(@DISASSOCIATE)]");
                    while (xPathNodeIterator_Relationship.MoveNext())
                    {
                        xPathNodeIterator_Facet = xPathNodeIterator_Relationship.Current.Select(str_ComponentFacet);
                        while (xPathNodeIterator_Facet.MoveNext())
                        {
                            // Each key is followed by a comma, so keys 4 and 8 give '4,8,'.
                            str_IDList = str_IDList + xPathNodeIterator_Facet.Current.SelectSingleNode(str_CFPrimaryKey).Value + ",";
                        }
                    }

                    if (!string.IsNullOrEmpty(str_IDList))
                    {
                        // Cuts at the last comma: '4,8,' becomes '4,8'.
                        str_IDList = str_IDList.Substring(0, str_IDList.LastIndexOf(","));
                        return "<COMPONENTS><IDLIST>" + str_IDList + "</IDLIST></COMPONENTS>";
                    }
                    return "<COMPONENTS><IDLIST></IDLIST></COMPONENTS>";
                }
                return null;
            }
            catch (Exception Ex)
            {
                throw Ex;
            }
        }
        #endregion SaveRemoveComponent

        #region Step
        /// <summary>
        /// Parses str_InputXML, strips component rows and resets stored selections through
        /// RemoveComponentFacetAndUpdateSelectedCFIDs, then writes the document back. Returns null
        /// on every path that does not throw.
        /// </summary>
        public string RemoveAndUpdateComponentFacet(string str_DeliverableID, string str_Relationshipname, string str_RootNodeName, ref string str_InputXML, string str_ActionBarXML, Hashtable obj_SelectComponentIDs, string str_FacetName, string str_FacetPrimaryKey, string str_ComponentIdListFile)
        {
            string str_ReturnXML = null;
            XmlDocument doc_InputXMLDoc = null;

            try
            {
                // An empty input is left as is.
                if (!string.IsNullOrEmpty(str_InputXML))
                {
                    doc_InputXMLDoc = new XmlDocument();
                    doc_InputXMLDoc.LoadXml(str_InputXML);
                    RemoveComponentFacetAndUpdateSelectedCFIDs(doc_InputXMLDoc, str_Relationshipname, str_RootNodeName, str_FacetName, str_FacetPrimaryKey, obj_SelectComponentIDs, str_ComponentIdListFile);
                    str_InputXML = doc_InputXMLDoc.OuterXml;
                }
                return str_ReturnXML;
            }
            catch (Exception Ex)
            {
                throw Ex;
            }
        }

        /// <summary>
        /// Looks up the activity in the task file saved in the session temp folder and resolves the
        /// editable step form for its activity definition. Returns the form name and its
        /// configuration, with the activity name set as display name. Both out values stay null
        /// when the activity or its information node is missing; a missing task file makes
        /// XPathDocument throw.
        /// </summary>
        public void GetSelectedFormNameAndConfigForStep(string str_ActivityID, string str_TaskFileName, bool ShowResponse, out string str_SelectedFormName, out string str_FromConfigurationXML)
        {
            string str_ActivityDefinitionID = null;
            string str_ConfigName = null;
            string str_FormPath = null;
            StringBuilder str_InputFile = null;
            XPathDocument Doc_TaskDetail = null;
            XPathNavigator xPathNavigator_ProcessActivity = null;
            XPathNavigator xPathNavigator_ActivityInformation = null;
            MWB_Helper objMWBHelper = null;

            try
            {
                str_InputFile = new StringBuilder(50);
                objMWBHelper = new MWB_Helper(SessionID, UserID, TenantName, CurrentLanguage);
                str_SelectedFormName = null;
                str_FromConfigurationXML = null;
                str_InputFile.Append(ALSolutionCommon.GetTempPath(SessionID) + str_TaskFileName);
                Doc_TaskDetail = new XPathDocument(str_InputFile.ToString());
                xPathNavigator_ProcessActivity = Doc_TaskDetail.CreateNavigator().SelectSingleNode("WORKFLOWPROCESS/PROCESS_ACTIVITY/ACTIVITY[ACTIVITYID='" + str_ActivityID + "']");
                if (xPathNavigator_ProcessActivity != null)
                {
                    xPathNavigator_ActivityInformation = xPathNavigator_ProcessActivity.SelectSingleNode("ACTIVITY_INFORMATION/ACTIVITYINFORMATION");
                    if (xPathNavigator_ActivityInformation != null)
                    {
                        str_ActivityDefinitionID = xPathNavigator_ActivityInformation.SelectSingleNode("ACTIVITYDEFINITIONID").Value;
                        str_ConfigName = "StepDetails_Editable";
                        // The form is keyed by definition ID plus '_Editable', so 'AD12' becomes
                        // 'AD12_Editable', under the 'StepDetails_Editable' configuration.
                        str_ActivityDefinitionID = str_ActivityDefinitionID + "_Editable";
                        str_FormPath = objMWBHelper.GetFormConfigXMLPath(str_ConfigName, str_ActivityDefinitionID, out str_SelectedFormName);
                        str_FromConfigurationXML = objMWBHelper.SetFormDisplayNameInConfigurationXML(str_FormPath, xPathNavigator_ProcessActivity.SelectSingleNode("ACTIVITYNAME").Value, ShowResponse);
                    }
                }
            }
            catch (Exception Ex)
            {
                throw Ex;
            }
        }

        /// <summary>
        /// Saves a step form. It strips the component rows from StepXML with a selection reset for
        /// this step, saves the step through UpdateStep, and on success reloads the step so StepXML
        /// holds the stored record with the requested facets. Returns error XML or null.
        /// </summary>
        public string RemoveAndUpdateComponentFacetForStepForm(string StepID, string str_DeliverableID, string str_ComponentRShip, List<ObjectInfo> StepObjInfoList, string str_FormActionBarXML, string str_FormConfigXML, string str_SelectedComponentsIDFileName, string str_ActivityAssociatedFacets, ref string StepXML)
        {
            string str_ReturnXML = null;
            StringBuilder Step_ActionBarXML = null;
            StringBuilder str_Builder = null;
            XPathDocument Doc_FormConfig = null;
            Hashtable obj_SelectComponentId = null;
            string str_ObjectName = null;
            string str_PrimaryKeyName = null;
            MktgWorkBenchFacadeClass objMktgFacade = null;

            try
            {
                objMktgFacade = new MktgWorkBenchFacadeClass(SessionID, UserID, TenantName, CurrentLanguage);
                Step_ActionBarXML = new StringBuilder(200);
                str_Builder = new StringBuilder(200);
                obj_SelectComponentId = new Hashtable();
                // The removal step runs only when the component relationship, object list and form
                // configuration are all present; the step is saved either way.
                if (!string.IsNullOrEmpty(str_ComponentRShip) && StepObjInfoList != null && !string.IsNullOrEmpty(str_FormConfigXML))
                {
                    if (!string.IsNullOrEmpty(str_FormActionBarXML))
                    {
                        str_Builder.Append("<ACTIONBARCOLLECTION>\r\n" +
                                                                "<ACTIONBAR> \r\n" +
                                                                    "<ACTIONBARFOR>ACTIVITY</ACTIONBARFOR>\r\n" +
                                                                    "<ID>" + StepID + "</ID>" + str_FormActionBarXML +
                                                                "</ACTIONBAR> \r\n" +
                                                             "</ACTIONBARCOLLECTION>");
                    }

                    // The first entry whose relationship name matches gives the row element name
                    // and key; with no match, both stay null.
                    for (int i = 0; i < StepObjInfoList.Count; i++)
                    {
                        if (StepObjInfoList[i].RelationShipName == str_ComponentRShip)
                        {
                            str_ObjectName = StepObjInfoList[i].ObjectName;
                            str_PrimaryKeyName = StepObjInfoList[i].PrimaryKeyName;
                            break;
                        }
                    }
                    Doc_FormConfig = new XPathDocument(new StringReader(str_FormConfigXML));

                    // StepID maps to true when the select control for this relationship is
                    // visible. RemoveComponentFacetAndUpdateSelectedCFIDs then turns a stored
                    // 'ALL' or a missing ID file into NOSIGNSELECTED, and keeps any other stored
                    // list.
                    if (Doc_FormConfig.CreateNavigator().SelectSingleNode("Form/Section/Column/Field[@RELATIONSHIPNAME='" + str_ComponentRShip + "']/Configuration/ActionControlList/ActionControl[(translate(@Name,'abcdefghijklmnopqrstuvwxyz','ABCDEFGHIJKLMNOPQRSTUVWXYZ')='SELECTSERIESRECORD') and (translate(@Visible,'abcdefghijklmnopqrstuvwxyz','ABCDEFGHIJKLMNOPQRSTUVWXYZ')='TRUE')]") != null)
                    {
                        obj_SelectComponentId.Add(StepID, true);
                    }
                    else
                    {
                        obj_SelectComponentId.Add(StepID, false);
                    }


                    // 'ACTIVITY' tells the removal step that StepXML has a bare ACTIVITY root.
                    str_ReturnXML = RemoveAndUpdateComponentFacet(str_DeliverableID, str_ComponentRShip, "ACTIVITY", ref StepXML, str_Builder.ToString(), obj_SelectComponentId, str_ObjectName, str_PrimaryKeyName, str_SelectedComponentsIDFileName);
                    if (!string.IsNullOrEmpty(str_ReturnXML))
                    {
                        return str_ReturnXML;
                    }
                }

                // StepXML is passed by reference to UpdateStep and then to GetStep, so after a
                // successful save it is replaced by GetStep's output.
                str_ReturnXML = objMktgFacade.UpdateStep(false, false, false, ref StepXML);

                if (string.IsNullOrEmpty(str_ReturnXML))
                {
                    // The association request asks either for the listed facets or for all facets,
                    // and adds ACTIVITY_RESPONSE in both cases.
                    if (!string.IsNullOrEmpty(str_ActivityAssociatedFacets))
                    {
                        Step_ActionBarXML.Append("<ASSOCIATION>" + str_ActivityAssociatedFacets);
                        Step_ActionBarXML.Append("<ACTIVITY_RESPONSE Type='RELATION'/></ASSOCIATION>"); //To add activity response facet that are not saved in metadata
                    }
                    else
                    {
                        Step_ActionBarXML.Append("<ASSOCIATION GetAllFacets='TRUE'>");
                        Step_ActionBarXML.Append("<ACTIVITY_RESPONSE Type='RELATION'/></ASSOCIATION>"); //To add activity response facet that are not saved in metadata
                    }
                    // GetStep fills StepXML with the step and the associations requested above.
                    str_ReturnXML = objMktgFacade.GetStep(StepID, Step_ActionBarXML.ToString(), out StepXML);
                }
                return str_ReturnXML;
            }
            catch (Exception Ex)
            {
                throw Ex;
            }
        }
        #endregion step

        #region MWB Generic

        #region Taskfacet and Deliverable facet

        /// <summary>
        /// Runs a search for the deliverable's process information and derives the component search
        /// form name from its PROCESSDEFINITIONID; for example, 'PD7' gives 'PD7_Component_Search'.
        /// Returns the search error XML, or null with the name in str_ComponentSearchForm.
        /// </summary>
        public string GetComponentSearchFormName(string str_DeliverableID, out string str_ComponentSearchForm)
        {
            string str_ReturnXML = null;
            StringBuilder str_GetData = null;
            XPathDocument doc_Temp = null;
            SearchConfiguration objSearch = null;
            string str_PackageDefinitionId = null;
            try
            {
                str_ComponentSearchForm = null;
                str_GetData = new StringBuilder(500);
                objSearch = new SearchConfiguration(SessionID, UserID, TenantName, CurrentLanguage);
                str_GetData.Append(@"<SEARCH>
                                            <SESSIONINFO SessionID='" + SessionID + "' UserID='" + UserID + "' TenantName='" + TenantName + "' Language='" + CurrentLanguage + " '/><TARGETOBJECT>WORKFLOWPROCESS</TARGETOBJECT>\r\n" +
                                           @"<TARGETOBJECTTYPE>ENTITY</TARGETOBJECTTYPE>
                                            <AUTHORIZATIONREQUIRED>FALSE</AUTHORIZATIONREQUIRED>
                                            <SEARCHALLFACETS>FALSE</SEARCHALLFACETS>
                                            <TARGETENTITY>
	                                            <PRIVILEGENAME>READ</PRIVILEGENAME>
                                                <SELECTLIST>
	                                                <EXPRESSION>
			                                            <FIELDNAME>WORKFLOWPROCESSID</FIELDNAME>
			                                            <ALIAS>WORKFLOWPROCESSID</ALIAS>
		                                            </EXPRESSION>
	                                            </SELECTLIST>
	                                            <FILTERLIST>
	                                                <FILTER>
			                                            <EXPRESSION>WORKFLOWPROCESSID</EXPRESSION>
			                                            <OPERATOR>EQUALTO</OPERATOR>
			                                            <EXPRESSIONVALUE>" + SecurityElement.Escape(str_DeliverableID) + @"</EXPRESSIONVALUE><FILTERID>1</FILTERID>
			                                            <ISCASESENSITIVE>False</ISCASESENSITIVE>
	                                                    </FILTER>
	                                            </FILTERLIST>
	                                            <RELATIONSHIP NAME='PROCESS_INFORMATION'>
                                                    <SELECTLIST>
				                                         <EXPRESSION>
					                                         <FIELDNAME>PACKAGEDEFINITIONID</FIELDNAME>
					                                         <ALIAS>PACKAGEDEFINITIONID</ALIAS>
				                                         </EXPRESSION>
				                                         <EXPRESSION>
					                                         <FIELDNAME>PROCESSDEFINITIONID</FIELDNAME>
					                                         <ALIAS>PROCESSDEFINITIONID</ALIAS>
				                                          </EXPRESSION>
                                                     </SELECTLIST>
                                                </RELATIONSHIP>
                                            </TARGETENTITY>
                                        </SEARCH>");
                // The result XML arrives in str_PackageDefinitionId by reference, and the variable
                // is then overwritten with the process definition ID read from it.
                str_ReturnXML = objSearch.GetHierarchialData(str_GetData.ToString(), ref str_PackageDefinitionId);

                if (string.IsNullOrEmpty(str_ReturnXML))
                {
                    doc_Temp = new XPathDocument(new StringReader(str_PackageDefinitionId));
                    // Throws when the result has no PROCESSDEFINITIONID, since .Value is read on
                    // the SelectSingleNode result.
                    str_PackageDefinitionId = doc_Temp.CreateNavigator().SelectSingleNode("WORKFLOWPROCESSCOLLECTION/WORKFLOWPROCESS/PROCESS_INFORMATION/WORKFLOWPROCESSINFO/PROCESSDEFINITIONID").Value;
                    str_ComponentSearchForm = str_PackageDefinitionId + "_Component_Search";
                }
                return str_ReturnXML;
            }
            catch (Exception Ex)
            {
                throw Ex;
            }
        }

        /// <summary>
        /// Reads a search template from the tenant's search configuration file, fills its
        /// placeholders with the session values and component data, and runs it, returning the
        /// result in SearchOutXML. A null or empty config name picks the 'ComponentBatchDownload'
        /// template. A missing file yields an error XML with a localized message.
        /// </summary>
        public string GetDigitalAssetsFromComponentIDs(string ComponentIDs, string ComponentPrimaryKey, string CompoentRelationName, string str_NSearchConfigName, string str_AdditionalFilter, ref string SearchOutXML)
        {

            string str_SearchCriteria = null;
            string str_BDFilePath = null;
            string str_ErrorXML = null;
            SearchConfiguration objSearch = null;
            XPathDocument doc_BDConfigFile = null;
            XPathNavigator xPathNavigator_SearchList = null;
            XPathNavigator xPathNavigator_Field = null;
            XPathNavigator xPathNavigator_Temp = null;

            try
            {
                objSearch = new SearchConfiguration(SessionID, UserID, TenantName, CurrentLanguage);
                // The path is resolved per tenant and solution by
                // ALSolutionCommon.GetConfigurationXMLPath.
                str_BDFilePath = ALSolutionCommon.GetConfigurationXMLPath(TenantName, SolutionName, "", "NSerachConfiguration");
                if (File.Exists(str_BDFilePath))
                {
                    doc_BDConfigFile = new XPathDocument(str_BDFilePath);
                    xPathNavigator_SearchList = doc_BDConfigFile.CreateNavigator();

                    if (xPathNavigator_SearchList != null)
                    {
                        if (string.IsNullOrEmpty(str_NSearchConfigName))
                        {
                            xPathNavigator_Field = xPathNavigator_SearchList.SelectSingleNode("SEARCHCOLLECTION/CONFIGURATION[@Name='ComponentBatchDownload']");
                            if (xPathNavigator_Field != null)
                            {
                                str_SearchCriteria = xPathNavigator_Field.InnerXml;
                                // Tokens of the form $AL$NAME$AL$ in the template are replaced by
                                // plain string substitution, so each value is inserted exactly as
                                // given, and ComponentIDs goes in as the whole list string.
                                str_SearchCriteria = str_SearchCriteria.Replace("$AL$USERID$AL$", UserID).Replace("$AL$LANGUAGE$AL$", CurrentLanguage).Replace("$AL$TENANTNAME$AL$", TenantName).Replace("$AL$SESSIONID$AL$", SessionID);
                                str_SearchCriteria = str_SearchCriteria.Replace("$AL$COMPONENTPRIMARYKEY$AL$", ComponentPrimaryKey).Replace("$AL$COMPONENTIDLIST$AL$", ComponentIDs).Replace("$AL$COMPONENTRELATIONNAME$AL$", CompoentRelationName);
                            }
                        }
                        else
                        {
                            xPathNavigator_Temp = xPathNavigator_SearchList.SelectSingleNode("SEARCHCOLLECTION/CONFIGURATION[@Name='" + str_NSearchConfigName + "']");
                            if (xPathNavigator_Temp != null)
                            {
                                str_SearchCriteria = xPathNavigator_Temp.InnerXml;
                                str_SearchCriteria = str_SearchCriteria.Replace("$AL$USERID$AL$", UserID).Replace("$AL$LANGUAGE$AL$", CurrentLanguage).Replace("$AL$TENANTNAME$AL$", TenantName).Replace("$AL$SESSIONID$AL$", SessionID);
                                str_SearchCriteria = str_SearchCriteria.Replace("$AL$COMPONENTPRIMARYKEY$AL$", ComponentPrimaryKey).Replace("$AL$COMPONENTIDLIST$AL$", ComponentIDs).Replace("$AL$COMPONENTRELATIONNAME$AL$", CompoentRelationName);
                                // Only named templates get the additional-filter token replaced;
                                // the token is removed when no filter is given.
                                if (!string.IsNullOrEmpty(str_AdditionalFilter))
                                {
                                    str_SearchCriteria = str_SearchCriteria.Replace("$AL$ADDITIONALFILTERS$AL$", str_AdditionalFilter);
                                }
                                else
                                {
                                    str_SearchCriteria = str_SearchCriteria.Replace("$AL$ADDITIONALFILTERS$AL$", "");
                                }
                            }
                        }

                        str_ErrorXML = objSearch.GetHierarchialData(str_SearchCriteria, ref SearchOutXML);
                    }
                }
                else
                {
                    // This error is a plain ERROR/MESSAGE element built here rather than one made
                    // by PrepareErrorXML.
                    str_ErrorXML = "<ERROR><MESSAGE>" + Localization.GetString("ALErrorResource", TenantName, "ERR_MWB_BatchDownloadDigitalAssets_FILENOTFOUND") + "</MESSAGE></ERROR>";
                }
                return str_ErrorXML;
            }
            catch (Exception Ex)
            {
                throw Ex;
            }
        }

        /// <summary>
        /// Reads the process-level component facet from the process definition and returns its
        /// FACETTYPENAME. The field names that make up its unique identifier are written to
        /// UniqueIdentifier, ordered by their numeric ORDER, and the separator goes to
        /// UniqueIDSeparator, which is empty when none is set. UniqueIdentifier is left as passed
        /// when there is no UNIQUEIDENTIFIER node, and exceptions propagate without a catch block
        /// here.
        /// </summary>
        public string GetUniqueIdentifier(string PackageDefinitionID, string ProcessDefinitionID, ref string[] UniqueIdentifier, out string UniqueIDSeparator)
        {
            XPathDocument Doc_Request = null;
            XPathNavigator xPathNavigator_Temp = null;
            XPathNavigator xPathNavigator_FacetNode = null;
            XPathNodeIterator NodeIterator = null;
            XPathExpression expression = null;
            PMFacadeClass objPMFacade = null;
            string str_ResponseXML = null;
            string str_ComponentFacetFieldName = null;
            int i = 0;

            UniqueIDSeparator = "";
            objPMFacade = new PMFacadeClass(SessionID, UserID, TenantName, CurrentLanguage);
            objPMFacade.GetProcessDefinitionByID(PackageDefinitionID, ProcessDefinitionID, out str_ResponseXML);
            if (!string.IsNullOrEmpty(str_ResponseXML))
            {
                Doc_Request = new XPathDocument(new StringReader(str_ResponseXML));
                xPathNavigator_Temp = Doc_Request.CreateNavigator();
                xPathNavigator_FacetNode = xPathNavigator_Temp.SelectSingleNode("WORKFLOWPROCESS/PROCESS_COMPONENTFACET/FACET");
                if (xPathNavigator_FacetNode != null)
                {
                    if (xPathNavigator_FacetNode.SelectSingleNode("UNIQUEIDENTIFIER/SEPARATOR") != null)
                    {
                        UniqueIDSeparator = xPathNavigator_FacetNode.SelectSingleNode("UNIQUEIDENTIFIER/SEPARATOR").Value;
                    }
                    // Selecting FIELD/ORDER with a numeric sort on its text orders fields by
                    // position; for example, ORDER 2 'LANG' and ORDER 1 'CODE' give ['CODE',
                    // 'LANG']. A text sort would put 10 before 2.
                    expression = XPathExpression.Compile("FIELD/ORDER");
                    expression.AddSort(("text()"), XmlSortOrder.Ascending, XmlCaseOrder.None, string.Empty, XmlDataType.Number);
                    str_ComponentFacetFieldName = xPathNavigator_FacetNode.SelectSingleNode("FACETTYPENAME").Value;

                    if (xPathNavigator_FacetNode.SelectSingleNode("UNIQUEIDENTIFIER") != null)
                    {
                        NodeIterator = xPathNavigator_FacetNode.SelectSingleNode("UNIQUEIDENTIFIER").Select(expression);
                        // The array size equals the number of ORDER nodes found.
                        UniqueIdentifier = new string[NodeIterator.Count];
                        foreach (XPathNavigator iterateNav in NodeIterator)
                        {
                            // Moves from the ORDER node up to its FIELD to read the sibling
                            // FIELDNAME.
                            iterateNav.MoveToParent();
                            UniqueIdentifier[i++] = iterateNav.SelectSingleNode("FIELDNAME").Value;
                        }
                    }
                }
            }
            return str_ComponentFacetFieldName;
        }

        /// <summary>
        /// Matches the uploaded job files in JobDetailsXML to components in WorkFlowComponentXML by
        /// splitting each file name into identifier values. Builds ASSETINFO XML with one
        /// DIGITALASSET per matched file, linked to its component key through
        /// CompoentDigitalAssetRelation. Files that do not match, or whose component is not in the
        /// AssociatedComponents list, are copied into InvalidJobXML. AssociatedComponents is either
        /// 'ALL' or a comma-separated list of component keys.
        /// </summary>
        public string ValidateAssetInfoForComponent(string PackageDefinitionID, string ProcessDefinitionID, string JobDetailsXML, string AssociatedComponents, string WorkFlowComponentXML, string ComponentFacetSeriesRelationName, string ComponentFacetSeriesPrimaryKey, string CompoentDigitalAssetRelation, string TargetSectionPath, out string InvalidJobXML, out string ValidJobXML, out string AssetInfo)
        {
            string str_ErrorXML = null;
            XPathDocument Doc_ComponentInfo = null;
            XPathNavigator xPathNavigator_ComponentInfo = null;
            XPathDocument Doc_JobDetails = null;
            XPathNavigator xPathNavigator_JobDetails = null;
            string str_TempPrimaryKey = null;
            string[] Arry_UniqueIdentifier = null;
            string[] Separator = new string[] { "," };
            XPathNodeIterator Itr_JobDetails = null;
            int iUniqueIDCount = 0;
            string str_ComponentFilter = null;
            string str_FileName = null;
            string str_FileNameWithoutExtension = null;
            string[] Arry_UniqueNamemFieldValues = null;
            StringBuilder sb_JobXml = null;
            StringBuilder sb_InvalidJobXml = null;
            string sComponentPrimaryKey = null;
            string separator = "";
            StringBuilder strbuild = null;
            int iDigitalAssetCount = 0;
            string[] UniqueAssocComponents = null;
            try
            {
                Doc_ComponentInfo = new XPathDocument(new StringReader(WorkFlowComponentXML));
                xPathNavigator_ComponentInfo = Doc_ComponentInfo.CreateNavigator();

                Doc_JobDetails = new XPathDocument(new StringReader(JobDetailsXML));
                xPathNavigator_JobDetails = Doc_JobDetails.CreateNavigator();
                sb_InvalidJobXml = new StringBuilder(100);
                sb_JobXml = new StringBuilder(100);
                strbuild = new StringBuilder(100);
                if (xPathNavigator_ComponentInfo != null && xPathNavigator_JobDetails != null)
                {
                    // Returns the component row element name and fills the ordered identifier
                    // fields and their separator from the process definition.
                    str_TempPrimaryKey = GetUniqueIdentifier(PackageDefinitionID, ProcessDefinitionID, ref Arry_UniqueIdentifier, out separator);
                    // The separator is the only split delimiter; RemoveEmptyEntries drops empty
                    // pieces, so doubled separators do not shift the values.
                    UniqueAssocComponents = new string[] { separator };
                    // AssociatedComponents must not be null, and 'ALL' is compared
                    // case-sensitively.
                    if (AssociatedComponents.Equals("ALL"))
                    {
                        Itr_JobDetails = xPathNavigator_JobDetails.Select("JOB/FILE");
                        if (Arry_UniqueIdentifier != null && Arry_UniqueIdentifier.Length > 0)
                        {
                            foreach (XPathNavigator Nav_JobFilenames in Itr_JobDetails)
                            {
                                str_FileName = Nav_JobFilenames.GetAttribute("Name", "");
                                str_FileNameWithoutExtension = Path.GetFileNameWithoutExtension(str_FileName);
                                // Example: separator '_', fields ['CODE','LANG'] and file
                                // 'AB12_EN.pdf' give the name 'AB12_EN' and the values
                                // ['AB12','EN']. Extra values beyond the field count are ignored.
                                Arry_UniqueNamemFieldValues = str_FileNameWithoutExtension.Split(UniqueAssocComponents, StringSplitOptions.RemoveEmptyEntries);
                                // A file with fewer values than identifier fields cannot be
                                // matched and is listed as invalid.
                                if (Arry_UniqueIdentifier.Length <= Arry_UniqueNamemFieldValues.Length)
                                {
                                    iUniqueIDCount = 0;
                                    str_ComponentFilter = "";
                                    // Pairs field i with value i. ' and ' is added only between
                                    // pairs, because the loop breaks after the last field, so two
                                    // fields give 'CODE=v1 and LANG=v2', with each value as
                                    // converted by ALXmlUtil.GetXpathValueString.
                                    foreach (string sTemp in Arry_UniqueIdentifier)
                                    {
                                        str_ComponentFilter = str_ComponentFilter + Arry_UniqueIdentifier[iUniqueIDCount] + "=" + ALXmlUtil.GetXpathValueString(Arry_UniqueNamemFieldValues[iUniqueIDCount]);
                                        iUniqueIDCount = iUniqueIDCount + 1;
                                        if (iUniqueIDCount >= Arry_UniqueIdentifier.Length)
                                        {
                                            break;
                                        }
                                        if (iUniqueIDCount > 0)
                                        {
                                            str_ComponentFilter = str_ComponentFilter + " and ";
                                        }
                                    }

                                    // The filter is applied to the component rows under the series
                                    // relationship, as REL/COMP[CODE=.. and LANG=..]; a match
                                    // makes the file valid.
                                    if (xPathNavigator_ComponentInfo.SelectSingleNode(ComponentFacetSeriesRelationName + "/" + str_TempPrimaryKey + "[" + str_ComponentFilter + "]") != null)
                                    {
                                        if (xPathNavigator_ComponentInfo.SelectSingleNode(ComponentFacetSeriesRelationName + "/" + str_TempPrimaryKey + "[" + str_ComponentFilter + "]/" + ComponentFacetSeriesPrimaryKey) != null)
                                        {
                                            sComponentPrimaryKey = xPathNavigator_ComponentInfo.SelectSingleNode(ComponentFacetSeriesRelationName + "/" + str_TempPrimaryKey + "[" + str_ComponentFilter + "]/" + ComponentFacetSeriesPrimaryKey).Value;
                                        }
                                        strbuild.Append("<DIGITALASSET>");
                                        // The file name is passed through
                                        // TrimAndReplaceSpecialChars before it goes into the XML.
                                        strbuild.AppendFormat("<NAME>{0}</NAME>", Welbeza.ALCommon.TrimAndReplaceSpecialChars(str_FileName));
                                        if (!string.IsNullOrEmpty(CompoentDigitalAssetRelation))
                                        {
                                            // The relation element named by
                                            // CompoentDigitalAssetRelation holds the component key
                                            // with TYPE and PARENTID attributes; it is left out
                                            // when no relation name is given.
                                            strbuild.AppendFormat("<{0} TYPE=\"RELATION\" PARENTID=\"TRUE\">", CompoentDigitalAssetRelation);
                                            strbuild.AppendFormat("{0}</{1}>", sComponentPrimaryKey, CompoentDigitalAssetRelation);
                                        }
                                        strbuild.Append("</DIGITALASSET>");
                                        iDigitalAssetCount++;
                                    }
                                    else
                                    {
                                        sb_InvalidJobXml.Append(Nav_JobFilenames.OuterXml);

                                    }
                                }
                                else
                                {
                                    sb_InvalidJobXml.Append(Nav_JobFilenames.OuterXml);
                                }
                            }
                        }
                        else
                        {
                            // Without identifier fields, no file can be matched, so every child of
                            // JOB is listed as invalid.
                            if (xPathNavigator_JobDetails.SelectSingleNode("JOB") != null)
                            {
                                sb_InvalidJobXml.Append(xPathNavigator_JobDetails.SelectSingleNode("JOB").InnerXml);
                            }
                        }
                    }
                    else if (!string.IsNullOrEmpty(AssociatedComponents))
                    {
                        // List mode: the same name matching, plus the matched component's key must
                        // be in this list.
                        string[] Arry_AssociatedComponents = AssociatedComponents.Split(Separator, StringSplitOptions.RemoveEmptyEntries);
                        Itr_JobDetails = xPathNavigator_JobDetails.Select("JOB/FILE");
                        if (Arry_UniqueIdentifier != null && Arry_UniqueIdentifier.Length > 0)
                        {
                            foreach (XPathNavigator Nav_JobFilenames in Itr_JobDetails)
                            {
                                str_FileName = Nav_JobFilenames.GetAttribute("Name", "");
                                str_FileNameWithoutExtension = Path.GetFileNameWithoutExtension(str_FileName);
                                Arry_UniqueNamemFieldValues = str_FileNameWithoutExtension.Split(UniqueAssocComponents, StringSplitOptions.RemoveEmptyEntries);
                                if (Arry_UniqueIdentifier.Length <= Arry_UniqueNamemFieldValues.Length)
                                {
                                    iUniqueIDCount = 0;
                                    str_ComponentFilter = "";
                                    foreach (string sTemp in Arry_UniqueIdentifier)
                                    {
                                        str_ComponentFilter = str_ComponentFilter + Arry_UniqueIdentifier[iUniqueIDCount] + "=" + ALXmlUtil.GetXpathValueString(Arry_UniqueNamemFieldValues[iUniqueIDCount]);
                                        iUniqueIDCount = iUniqueIDCount + 1;
                                        if (iUniqueIDCount >= Arry_UniqueIdentifier.Length)
                                        {
                                            break;
                                        }
                                        if (iUniqueIDCount > 0)
                                        {
                                            str_ComponentFilter = str_ComponentFilter + " and ";
                                        }
                                    }
                                    if (xPathNavigator_ComponentInfo.SelectSingleNode(ComponentFacetSeriesRelationName + "/" + str_TempPrimaryKey + "[" + str_ComponentFilter + "]") != null)
                                    {
                                        // Here the key node must exist, since .Value is read
                                        // directly.
                                        sComponentPrimaryKey = xPathNavigator_ComponentInfo.SelectSingleNode(ComponentFacetSeriesRelationName + "/" + str_TempPrimaryKey + "[" + str_ComponentFilter + "]/" + ComponentFacetSeriesPrimaryKey).Value;
                                        // Array.IndexOf compares whole strings, so key '12' does
                                        // not match list entry '123'.
                                        if (!string.IsNullOrEmpty(sComponentPrimaryKey) && !string.IsNullOrEmpty(AssociatedComponents) && Array.IndexOf(Arry_AssociatedComponents, sComponentPrimaryKey) >= 0)
                                        {
                                            strbuild.Append("<DIGITALASSET>");
                                            strbuild.AppendFormat("<NAME>{0}</NAME>", Welbeza.ALCommon.TrimAndReplaceSpecialChars(str_FileName));
                                            if (!string.IsNullOrEmpty(CompoentDigitalAssetRelation))
                                            {
                                                strbuild.AppendFormat("<{0} TYPE=\"RELATION\" PARENTID=\"TRUE\">", CompoentDigitalAssetRelation);
                                                strbuild.AppendFormat("{0}</{1}>", sComponentPrimaryKey, CompoentDigitalAssetRelation);
                                            }
                                            strbuild.Append("</DIGITALASSET>");
                                            iDigitalAssetCount++;
                                        }
                                        else
                                        {
                                            sb_InvalidJobXml.Append(Nav_JobFilenames.OuterXml);
                                        }
                                    }
                                    else
                                    {
                                        sb_InvalidJobXml.Append(Nav_JobFilenames.OuterXml);
                                    }
                                }
                                else
                                {
                                    sb_InvalidJobXml.Append(Nav_JobFilenames.OuterXml);
                                }
                            }
                        }
                        else
                        {
                            if (xPathNavigator_JobDetails.SelectSingleNode("JOB") != null)
                            {
                                sb_InvalidJobXml.Append(xPathNavigator_JobDetails.SelectSingleNode("JOB").InnerXml);
                            }
                        }
                    }
                }

                if (!string.IsNullOrEmpty(sb_JobXml.ToString()))
                {
                    sb_JobXml.Insert(0, "<JOB>");
                    sb_JobXml.Append("</JOB>");
                }

                if (!string.IsNullOrEmpty(sb_InvalidJobXml.ToString()))
                {
                    // Invalid files are wrapped back into a JOB element, the same shape as the
                    // input.
                    sb_InvalidJobXml.Insert(0, "<JOB>");
                    sb_InvalidJobXml.Append("</JOB>");
                }

                if (!string.IsNullOrEmpty(strbuild.ToString()))
                {
                    // Asset entries are wrapped in a SECTION for TargetSectionPath followed by the
                    // count, so two matches give DIGITALASSETCOUNT 2. Nothing is written when no
                    // file matched.
                    strbuild.Insert(0, "<ASSETINFO><SECTION Path=\"" + TargetSectionPath + "\">");
                    strbuild.Append("</SECTION>");
                    strbuild.AppendFormat("<DIGITALASSETCOUNT>{0}</DIGITALASSETCOUNT>", iDigitalAssetCount);
                    strbuild.Append("</ASSETINFO>");
                }

                ValidJobXML = sb_JobXml.ToString();
                InvalidJobXML = sb_InvalidJobXml.ToString();
                AssetInfo = strbuild.ToString();

            }
            catch (Exception Ex)
            {
                throw Ex;
            }
            return str_ErrorXML;
        }

        /// <summary>
        /// Reads the character right after the last underscore of a job file name and returns
        /// ASSETTYPEINFO XML for 'D', 'E' or 'F'; for example, 'X_E01' gives English. Returns null
        /// for any other letter, for names without an underscore after position 0, or when nothing
        /// follows the underscore.
        /// </summary>
        private string validateJobFileName(string str_JobFileName)
        {
            StringBuilder str_Builder = null;
            string str_AssetType = null;

            try
            {
                // The last check ensures at least one character follows the underscore before
                // Substring reads it.
                if (!string.IsNullOrEmpty(str_JobFileName) && str_JobFileName.LastIndexOf('_') > 0 && str_JobFileName.Length > str_JobFileName.LastIndexOf('_') + 1)
                {
                    // Only one character is taken, so 'X_EN' is read as 'E'.
                    str_AssetType = str_JobFileName.Substring(str_JobFileName.LastIndexOf('_') + 1, 1);
                    str_Builder = new StringBuilder(150);
                    str_Builder.Append("<ASSETTYPEINFO>");
                    switch (str_AssetType)
                    {
                        case "D":
                            str_Builder.Append("<ASSETTYPE>Design</ASSETTYPE>");
                            break;
                        case "E":
                            str_Builder.Append("<ASSETTYPE>English</ASSETTYPE>");
                            break;
                        case "F":
                            str_Builder.Append("<ASSETTYPE>French</ASSETTYPE>");
                            break;
                        default:
                            return null;
                    }
                    str_Builder.Append("</ASSETTYPEINFO>");
                    str_AssetType = str_Builder.ToString();
                }
                return str_AssetType;
            }
            catch (Exception Ex)
            {
                throw Ex;
            }
        }

        /// <summary>
        /// Runs the default component batch-download search for the given component IDs. When the
        /// result contains digital assets, it saves the result to the session temp folder and
        /// returns an encrypted download page URL. Returns the search error XML, an error when the
        /// key or relation is missing, or null; AlertMessage gets a resource key when no asset is
        /// associated.
        /// </summary>
        public string GetBatchDownloadDetails(string ComponentIDs, string ComponentPrimaryKey, string CompoentRelationName, ref string SearchOutXML, string CompoentSearchFormName, string BatchDownloadAssetsXmlName, out string AlertMessage, out string BatchDownloadURL)
        {
            string str_ReturnXML = null;
            AlertMessage = "";
            BatchDownloadURL = "";
            if (!string.IsNullOrEmpty(ComponentPrimaryKey) && !string.IsNullOrEmpty(CompoentRelationName))
            {
                str_ReturnXML = GetDigitalAssetsFromComponentIDs(ComponentIDs, ComponentPrimaryKey, CompoentRelationName, null, null, ref SearchOutXML);
                if (string.IsNullOrEmpty(str_ReturnXML))
                {
                    // The result is judged by a plain text search for 'DIGITALASSETID' past
                    // position 0, not by parsing.
                    if (SearchOutXML.IndexOf("DIGITALASSETID") > 0)
                    {
                        // The saved file name is the caller's name plus '.xml' in the temp folder;
                        // the download page receives only the name through the URL.
                        string str_TempDataFilePath = ALSolutionCommon.GetTempPath(SessionID) + BatchDownloadAssetsXmlName + ".xml";
                        File.WriteAllText(str_TempDataFilePath, SearchOutXML);

                        BatchDownloadURL = getBatchDownloadURL(CompoentSearchFormName, BatchDownloadAssetsXmlName);
                    }
                    else
                    {
                        // This is a resource key, not a message; the caller resolves the text.
                        AlertMessage = "Alert_MWB_BatchDownload_NoAssetsAssociated";
                    }
                }
            }
            else
            {
                // A missing key or relation reuses the file-not-found message.
                str_ReturnXML = "<ERROR><MESSAGE>" + Localization.GetString("ALErrorResource", TenantName, "ERR_MWB_BatchDownloadDigitalAssets_FILENOTFOUND") + "</MESSAGE></ERROR>";
            }
            return str_ReturnXML;
        }

        /// <summary>
        /// Builds '/tenant/Common/ASPX/DownloadAssets.aspx?Param=' followed by the encrypted query
        /// string, so identity values and the file name are not sent in plain text.
        /// </summary>
        private string getBatchDownloadURL(string CompoentSearchFormName, string BatchDownloadAssetsXmlName)
        {
            StringBuilder str_URL = null;
            StringBuilder str_Parameters = null;

            str_URL = new StringBuilder(50);
            str_Parameters = new StringBuilder(50);
            str_URL.AppendFormat("/{0}/Common/ASPX/DownloadAssets.aspx?Param=", TenantName);
            // SolutionName fills both SolutionName and SolutionDisplayName, since format item {4}
            // appears twice.
            str_Parameters.AppendFormat("TenantName={0}&UserID={1}&SessionID={2}&Language={3}&SolutionName={4}&SolutionDisplayName={4}&DisplayForm=YES&FormName={5}", TenantName, UserID, SessionID, CurrentLanguage, SolutionName, CompoentSearchFormName);
            str_Parameters.AppendFormat("&DigitalAssetXMLFileName={0}", BatchDownloadAssetsXmlName);
            str_URL.Append(Welbeza.ALCommon.Encrypt(str_Parameters.ToString()));
            return str_URL.ToString();
        }

        /// <summary>
        /// Decides whether the user may open the component edit page for a process, based on the
        /// system status and who holds it. If so, it rewrites str_EditPageUrl into a window.open
        /// call for Manage_EditRecords.aspx with the definition IDs, workflow information ID and
        /// lock flags appended. Sets str_AlertMsg when another live session holds the lock. Returns
        /// error XML from the lookup or session check, else null.
        /// </summary>
        public string GetComponentSystemStatus(string str_ProcessID, ref string str_EditPageUrl, string str_Parameters, out string str_AlertMsg)
        {
            string str_ReturnXML = null;
            string str_ComponentSystemStatus = null;
            string str_SessionID = null;
            string str_WorkFlowInfoID = null;
            StringBuilder strBuilder_ErrorXml = null;
            ALSolutionCommon objSolCommon = null;
            string str_ComponentUserStatus = null;
            string str_PackageDefID = null;
            string str_ProcessDefID = null;
            StringDictionary StrFormat = null;
            string str_SystemLockedUser = null;
            bool b_GoToEditScreen = false;
            bool b_UpdateSessionID = false;
            string str_MWBSessionID = null;
            InfrastructureFacadeClass objInfrastructure = null;
            bool IsMWBSessionIDValid = false;
            bool IsThisSystemLocked = false;
            // This local SessionID hides the inherited session ID for the rest of the method; it
            // holds the locking session's number.
            ulong SessionID = 0;
            string str_SystemLockedUserID = null;
            string str_UserLockedUserID = null;
            string str_UserStatusLockedUser = null;

            try
            {
                str_AlertMsg = null;
                strBuilder_ErrorXml = new StringBuilder(500);
                objSolCommon = new ALSolutionCommon();
                StrFormat = new StringDictionary();

                // true asks for the locking session ID and process definition IDs instead of the
                // user status and component lock user.
                str_ReturnXML = GetComponentSystemLockDetails(str_ProcessID, true, ref str_MWBSessionID);

                if (string.IsNullOrEmpty(str_ReturnXML))
                {
                    if (!string.IsNullOrEmpty(str_MWBSessionID))
                    {
                        // The out values stay null when the lookup fails or returns nothing, which
                        // leads to the empty-status branch below.
                        GetLockDetails(str_MWBSessionID, out str_WorkFlowInfoID, out str_ComponentSystemStatus, out str_ComponentUserStatus, out str_SessionID, out str_SystemLockedUserID, out str_SystemLockedUser, out str_UserLockedUserID, out str_UserStatusLockedUser, out str_PackageDefID, out str_ProcessDefID);
                    }
                }

                //If CS is readonly and locked by another user, give an alert and don't go to edit screen
                if (!string.IsNullOrEmpty(str_ComponentSystemStatus) && str_ComponentSystemStatus.ToUpper() == "READONLY" && !string.IsNullOrEmpty(str_SystemLockedUser))
                {
                    if (str_SystemLockedUserID == UserID) //If the CS user (readonly state) is the same user, then again go to the CS page, but update the session id. 
                    {
                        b_GoToEditScreen = true;
                        b_UpdateSessionID = true;
                    }
                    else if (!string.IsNullOrEmpty(str_SessionID))
                    {
                        // Convert.ToUInt64 throws on text that is not an unsigned number. A stored
                        // session of 0 skips the check and leaves both flags false, so neither the
                        // edit page nor an alert results.
                        SessionID = System.Convert.ToUInt64(str_SessionID);
                        if (SessionID != 0)
                        {
                            // The session check is made as the locking user with the stored
                            // session ID, not as the current user.
                            objInfrastructure = new InfrastructureFacadeClass(str_SessionID, str_SystemLockedUserID, TenantName, CurrentLanguage);
                            str_ReturnXML = objInfrastructure.IsSessionValid(out IsMWBSessionIDValid);

                            if (string.IsNullOrEmpty(str_ReturnXML))
                            {
                                // A still-valid session of another user keeps the lock; an expired
                                // one lets this user take over by updating only the session ID.
                                if (IsMWBSessionIDValid)
                                {
                                    IsThisSystemLocked = true;
                                }
                                else
                                {
                                    b_GoToEditScreen = true;
                                    b_UpdateSessionID = true;
                                }
                            }
                        }
                    }
                    else
                    {
                        // Locked by another user with no stored session: treated as locked.
                        IsThisSystemLocked = true;
                    }

                    if (IsThisSystemLocked)
                    {
                        str_SystemLockedUser = Welbeza.ALSpecialCharHandling.TrimAndReplaceSpecialChars(str_SystemLockedUser);
                        StrFormat.Add("USER", str_SystemLockedUser);
                        str_AlertMsg = Localization.GetString("ALJSResource", TenantName, "Alert_MWB_ComponentSystem_LockedBy", StrFormat);
                    }
                }
                else if (string.IsNullOrEmpty(str_ComponentSystemStatus) || str_ComponentSystemStatus.ToUpper() == "EDITABLE")
                {
                    // An empty or EDITABLE status opens the edit page with a full lock update.
                    // READONLY with no locking user name matches neither branch and does nothing.
                    b_GoToEditScreen = true;
                }

                if (b_GoToEditScreen && !string.IsNullOrEmpty(str_EditPageUrl))
                {
                    // Unwraps "window.open('/x.aspx?Param=ENC');" to '/x.aspx?Param=ENC', then
                    // decrypts the text after '?Param=' (7 characters) to get the plain query
                    // string.
                    str_EditPageUrl = str_EditPageUrl.Replace("');", "");
                    str_EditPageUrl = str_EditPageUrl.Replace("window.open('", "");
                    str_EditPageUrl = Welbeza.ALCommon.Decrypt(str_EditPageUrl.Substring(str_EditPageUrl.IndexOf(@"?Param=") + 7));
                    // The extra parameters are appended after the decrypted query, so the edit
                    // page receives both.
                    str_Parameters = str_Parameters + "&PackageDefinitionID=" + str_PackageDefID + "&ProcessDefinitionID=" + str_ProcessDefID + "&WorkFlowInfoId=" + str_WorkFlowInfoID;
                    if (b_UpdateSessionID)
                    {
                        str_Parameters = str_Parameters + "&UpdateOnlySessionID=True";
                    }
                    else
                    {
                        str_Parameters = str_Parameters + "&UpdateOnlySessionID=False";
                    }

                    //Pass UserID in which can be used to actually undo the lock when user has only Session lock
                    if (!string.IsNullOrEmpty(str_SystemLockedUserID))
                    {
                        str_Parameters = str_Parameters + "&LastLockedByUserID=" + str_SystemLockedUserID;
                    }

                    strBuilder_ErrorXml.Append("/" + TenantName + "/MarketingWorkbench/ASPX/Manage_EditRecords.aspx?" + str_EditPageUrl + str_Parameters);
                    // Re-wrapped as a window.open call that opens a new resizable window of 1000
                    // by 750 pixels.
                    str_EditPageUrl = "window.open('" + objSolCommon.EncodeURLForResponseRedirects(strBuilder_ErrorXml.ToString()) + "','_blank','resizable=1,width=1000,height=750,scrollbars=1,status=1');";
                }

                return str_ReturnXML;
            }
            catch (Exception Ex)
            {
                throw Ex;
            }
        }

        /// <summary>
        /// Writes the component system lock on a deliverable's workflow information. It either
        /// refreshes only the session, sets READONLY with session, timestamp and locked-by user, or
        /// sets EDITABLE with the session cleared. Does nothing and returns null when the ID,
        /// workflow information ID or status is empty; otherwise returns the error XML from
        /// UpdateDeliverable.
        /// </summary>
        public string UpdateComponentSystemStatus(string str_DeliverableID, string str_WorkflowInfoID, string str_SystemStatus, string str_LastLockedByUserID, bool bool_UpdateOnlySession)
        {
            StringBuilder str_UpdateInput = null;
            MktgWorkBenchFacadeClass objMktgFacade = null;
            string str_ReturnXML = null;
            string str_TempInput = null;
            try
            {
                str_UpdateInput = new StringBuilder(200);
                objMktgFacade = new MktgWorkBenchFacadeClass(SessionID, UserID, TenantName, CurrentLanguage);
                if (!string.IsNullOrEmpty(str_DeliverableID) && !string.IsNullOrEmpty(str_WorkflowInfoID) && !string.IsNullOrEmpty(str_SystemStatus))
                {
                    str_UpdateInput.Append("<WORKFLOWPROCESS>" +
                                                    "<WORKFLOWPROCESSID>" + str_DeliverableID + "</WORKFLOWPROCESSID>" +
                                                    "<WORKFLOWPROCESS_WORKFLOWINFORMATION TYPE='RELATION'>" +
                                                       "<WORKFLOWINFORMATION MODIFIED='TRUE'>" +
                                                           "<WORKFLOWINFORMATIONID>" + str_WorkflowInfoID + "</WORKFLOWINFORMATIONID>");
                    // Session-only mode leaves status and locked-by user untouched and records
                    // this instance's session.
                    if (bool_UpdateOnlySession)
                    {
                        str_UpdateInput.Append("<COMPLOCKEDSESSION>" + SessionID + "</COMPLOCKEDSESSION>");
                    }
                    else if (str_SystemStatus.ToUpper() == "READONLY")
                    {
                        // The lock time uses the server's local clock, split into day, month,
                        // year, hour, minute and second elements.
                        str_UpdateInput.Append("<COMPONENTSYSTEMSTATUS>" + str_SystemStatus + "</COMPONENTSYSTEMSTATUS><COMPLOCKEDSESSION>" + SessionID + "</COMPLOCKEDSESSION>" +
                                                  "<COMPSYSTEMLOCKEDON>" +
                                                     "<DAY>" + DateTime.Today.Day.ToString() + "</DAY>" +
                                                     "<MONTH>" + DateTime.Today.Month.ToString() + "</MONTH>" +
                                                     "<YEAR>" + DateTime.Today.Year.ToString() + "</YEAR>" +
                                                     "<HOUR>" + DateTime.Now.Hour.ToString() + "</HOUR>" +
                                                     "<MINUTE>" + DateTime.Now.Minute.ToString() + "</MINUTE>" +
                                                     "<SECOND>" + DateTime.Now.Second.ToString() + "</SECOND>" +
                                                  "</COMPSYSTEMLOCKEDON>");
                    }
                    else if (str_SystemStatus.ToUpper() == "EDITABLE")
                    {
                        // EDITABLE writes an empty COMPLOCKEDSESSION to clear the stored session;
                        // any other status value adds no fields.
                        str_UpdateInput.Append("<COMPONENTSYSTEMSTATUS>" + str_SystemStatus + "</COMPONENTSYSTEMSTATUS><COMPLOCKEDSESSION></COMPLOCKEDSESSION>");
                    }
                    str_UpdateInput.Append("</WORKFLOWINFORMATION>" +
                                            "</WORKFLOWPROCESS_WORKFLOWINFORMATION>");

                    // For a new READONLY lock, the previous locked-by user, if given, is
                    // disassociated before this user is associated.
                    if (!bool_UpdateOnlySession && str_SystemStatus.ToUpper() == "READONLY")
                    {
                        if (!string.IsNullOrEmpty(str_LastLockedByUserID))
                        {
                            str_UpdateInput.Append("<COMPONENTSYSTEM_LOCKEDBY TYPE ='RELATION' DISASSOCIATE='TRUE'>" + str_LastLockedByUserID + "</COMPONENTSYSTEM_LOCKEDBY>");
                        }
                        str_UpdateInput.Append("<COMPONENTSYSTEM_LOCKEDBY TYPE ='RELATION'>" + UserID + "</COMPONENTSYSTEM_LOCKEDBY>");
                    }
                    str_UpdateInput.Append("</WORKFLOWPROCESS>");
                    str_TempInput = str_UpdateInput.ToString();
                    str_ReturnXML = objMktgFacade.UpdateDeliverable(false, MWB_TimeLineEvents.EditManageMerge, ref str_TempInput);
                }
                return str_ReturnXML;
            }
            catch (Exception Ex)
            {
                throw Ex;
            }
        }

        /// <summary>
        /// Asks the service to update component system statuses in batch; does nothing when no
        /// service URL is configured.
        /// </summary>
        public void BatchUpdateComponentSystemStatus()
        {
            string webServiceURL = null;
            try
            {
                webServiceURL = GetWebServiceURL("ALMarketingWorkBenchWS");
                if (!String.IsNullOrEmpty(webServiceURL))
                {
                    ALMktWorkbenchWSObj.Url = webServiceURL;
                    ALMktWorkbenchWSObj.BatchUpdateComponentSystemStatus();
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Passes the workflow information IDs, status and associated workflow IDs to the service
        /// and returns its response; returns null when no service URL is configured.
        /// </summary>
        public string BatchUpdateComponentSystemStatus(string WorkFlowInformationIDs, string Status, string AssociatedWorkFlowIds)
        {
            string webServiceURL = null;
            string str_ReturnXml = null;
            try
            {
                webServiceURL = GetWebServiceURL("ALMarketingWorkBenchWS");
                if (!String.IsNullOrEmpty(webServiceURL))
                {
                    ALMktWorkbenchWSObj.Url = webServiceURL;
                    str_ReturnXml = ALMktWorkbenchWSObj.UpdateComponentSystemStatus(WorkFlowInformationIDs, Status, AssociatedWorkFlowIds);
                }
                return str_ReturnXml;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Loads the selected component IDs from the file at str_SelectedComponentsIDXmlFilePath,
        /// gets the matching rows through GetComponentsFromIds, and merges them into
        /// xmlDoc_FormDataXml under the relationship node of the ACTIVITY or WORKFLOWPROCESS root.
        /// Returns error XML from the fetch, or null. Nothing changes when the path, deliverable ID
        /// or relationship is empty.
        /// </summary>
        public string GetSelectedComponents(string str_TaskId, string str_SelectedComponentsIDXmlFilePath, string str_ConfigurationXml, XmlDocument xmlDoc_FormDataXml, string str_ComponentFacetFileName, string str_ComponentRelationShipName, string str_DeliverableId, bool b_IsActivity, string SearchXML)
        {
            string str_ReturnXml = null;
            string str_SingleComponentXml = null;
            string str_ResponseXML = null;
            string str_TaskComponentFacets = null;
            XPathDocument xPathDoc_ConfigDoc = null;
            XPathNavigator xPathNavigator_ComponentFacetNode = null;
            XmlNode xmlNode_Activity = null;
            string str_ComponentFacetName;
            string str_ComponentFacetPrimaryKeyName;

            try
            {
                if (!string.IsNullOrEmpty(str_SelectedComponentsIDXmlFilePath) && !string.IsNullOrEmpty(str_DeliverableId) && !string.IsNullOrEmpty(str_ComponentRelationShipName))
                {
                    xPathDoc_ConfigDoc = new XPathDocument(new StringReader(str_ConfigurationXml));
                    xPathNavigator_ComponentFacetNode = xPathDoc_ConfigDoc.CreateNavigator().SelectSingleNode("Form/RELATEDFACETS/FACET[@RELATIONSHIPNAME='" + str_ComponentRelationShipName + "' and @IsSeries='YES']");
                    if (xPathNavigator_ComponentFacetNode != null)
                    {
                        str_ComponentFacetName = xPathNavigator_ComponentFacetNode.GetAttribute("TYPENAME", "");
                        str_ComponentFacetPrimaryKeyName = xPathNavigator_ComponentFacetNode.GetAttribute("PRIMARYKEY", "");
                    }

                    // File.ReadAllText throws if the file does not exist.
                    str_SingleComponentXml = File.ReadAllText(str_SelectedComponentsIDXmlFilePath);
                    if (!string.IsNullOrEmpty(str_SingleComponentXml))
                    {
                        str_ReturnXml = GetComponentsFromIds(str_TaskId, str_DeliverableId, str_ComponentRelationShipName, str_SingleComponentXml, str_ComponentFacetFileName, str_ConfigurationXml, out str_ResponseXML, SearchXML);
                        if (string.IsNullOrEmpty(str_ReturnXml))
                        {
                            // Starts the wrapper with the opening relationship tag.
                            str_TaskComponentFacets = new StringBuilder(500).Append("<" + str_ComponentRelationShipName + ">").ToString();
                            // Strips the wrapper tags from the response, so '<REL><C/><C/></REL>'
                            // becomes '<C/><C/>', and the rows can be added to an existing node.
                            str_ResponseXML = str_ResponseXML.Replace("<" + str_ComponentRelationShipName + ">", "");
                            str_ResponseXML = str_ResponseXML.Replace("</" + str_ComponentRelationShipName + ">", "");
                            str_TaskComponentFacets = str_TaskComponentFacets + str_ResponseXML;
                            str_TaskComponentFacets = str_TaskComponentFacets + "</" + str_ComponentRelationShipName + ">";
                            if (b_IsActivity)
                            {
                                xmlNode_Activity = xmlDoc_FormDataXml.SelectSingleNode("ACTIVITY/" + str_ComponentRelationShipName);
                            }
                            else
                            {
                                xmlNode_Activity = xmlDoc_FormDataXml.SelectSingleNode("WORKFLOWPROCESS/" + str_ComponentRelationShipName);
                            }

                            if (xmlNode_Activity != null && xmlNode_Activity.HasChildNodes)
                            {
                                str_TaskComponentFacets = str_TaskComponentFacets + xmlNode_Activity.InnerXml; //To retain the dataset data if present
                            }
                            // An existing relationship node keeps its children and gets the
                            // fetched rows appended. Otherwise, the wrapped rows are added as a
                            // new node at the end of the document element.
                            if (xmlNode_Activity != null)
                            {
                                xmlNode_Activity.InnerXml = xmlNode_Activity.InnerXml + str_ResponseXML;
                            }
                            else
                            {
                                xmlDoc_FormDataXml.DocumentElement.InnerXml = xmlDoc_FormDataXml.DocumentElement.InnerXml + str_TaskComponentFacets;
                            }
                        }
                    }
                }
                return str_ReturnXml;
            }
            catch (Exception Ex)
            {
                throw Ex;
            }
        }

        /// <summary>
        /// When an activity's selection contains 'ALL', replaces it with the explicit list of every
        /// component key from the task's cached component file, and saves that list to the
        /// activity's ID file in the temp folder. The cached file must exist, since XPathDocument
        /// throws for a missing path.
        /// </summary>
        public void UpdateSelectedComponentsXmlForActivity(string str_TaskID, XmlNode xmlNode_Activity, string str_ComponentFacetFileName, string str_ComponentFacetRelationshipName, string str_ComponentFacetName, string str_ComponentFacetPrimaryKeyName, string str_SelectedComponentsIDFileName)
        {
            XPathDocument xPathDoc_InputXMLDoc = null;
            XPathNodeIterator xPathNodeIterator_SeriesNode = null;
            StringBuilder str_Builder = null;
            string str_SelectedComponentXml = null;
            StringBuilder str_FilePath = null;
            string str_Temp = null;

            try
            {
                // Contains is a substring test on the selection markup.
                if (xmlNode_Activity.SelectSingleNode("ACTIVITY_INFORMATION/ACTIVITYINFORMATION/SELECTEDCOMPONENTS") != null && xmlNode_Activity.SelectSingleNode("ACTIVITY_INFORMATION/ACTIVITYINFORMATION/SELECTEDCOMPONENTS").InnerXml.Contains("ALL"))
                {
                    xPathDoc_InputXMLDoc = new XPathDocument(ALSolutionCommon.GetTempPath(SessionID) + str_TaskID + str_ComponentFacetFileName);
                    xPathNodeIterator_SeriesNode = xPathDoc_InputXMLDoc.CreateNavigator().Select("WORKFLOWPROCESSCOLLECTION/WORKFLOWPROCESS/" + str_ComponentFacetRelationshipName + "/" + str_ComponentFacetName);
                    if (xPathNodeIterator_SeriesNode.Count > 0)
                    {
                        str_Builder = new StringBuilder(100);
                        while (xPathNodeIterator_SeriesNode.MoveNext())
                        {
                            if (xPathNodeIterator_SeriesNode.Current.SelectSingleNode(str_ComponentFacetPrimaryKeyName) != null)
                            {
                                str_Builder.Append(xPathNodeIterator_SeriesNode.Current.SelectSingleNode(str_ComponentFacetPrimaryKeyName).Value + ",");
                            }
                        }
                        // Keys 5 and 6 give '5,6,', and removing the last comma gives '5,6'. With
                        // no keys found the list stays empty.
                        str_SelectedComponentXml = str_Builder.ToString();
                        if (str_SelectedComponentXml.LastIndexOf(",") > 0)
                        {
                            str_SelectedComponentXml = str_SelectedComponentXml.Remove(str_SelectedComponentXml.LastIndexOf(","), 1); //Removes the last comma usng the index
                        }
                        str_Temp = "<COMPONENTS><IDLIST>" + str_SelectedComponentXml + "</IDLIST></COMPONENTS>";
                        xmlNode_Activity.SelectSingleNode("ACTIVITY_INFORMATION/ACTIVITYINFORMATION/SELECTEDCOMPONENTS").InnerXml = str_Temp;
                        str_FilePath = new StringBuilder(100);
                        // The file is named temp folder + ACTIVITYID +
                        // str_SelectedComponentsIDFileName, the naming
                        // RemoveComponentFacetAndUpdateSelectedCFIDs reads.
                        str_FilePath.Append(ALSolutionCommon.GetTempPath(SessionID) + xmlNode_Activity.SelectSingleNode("ACTIVITYID").InnerText + str_SelectedComponentsIDFileName);
                        File.WriteAllText(str_FilePath.ToString(), str_Temp);
                    }
                }
            }
            catch (Exception Ex)
            {
                throw Ex;
            }
        }

        #endregion Taskfacet and Deliverable facet

        #region Series facet & process

        /// <summary>
        /// Builds and runs a search for one workflow process's component system status and the user
        /// holding that lock. With b_GetSessionID, the locking session and process definition IDs
        /// are also selected; without it, the user status and the COMPONENT_LOCKEDBY user. Returns
        /// the raw error from GetHierarchialData, with the result in str_ReturnXML.
        /// </summary>
        private string GetComponentSystemLockDetails(string str_ProcessID, bool b_GetSessionID, ref string str_ReturnXML)
        {
            string str_ErrorXML = null;
            SearchConfiguration objSearch = null;
            StringBuilder str_GetData = null;

            try
            {
                str_GetData = new StringBuilder(500);
                str_GetData.Append(@"<SEARCH>
                                            <SESSIONINFO SessionID='" + SessionID + "' UserID='" + UserID + "' TenantName='" + TenantName + "' Language='" + CurrentLanguage + @"'/><TARGETOBJECT>WORKFLOWPROCESS</TARGETOBJECT>
                                            <TARGETOBJECTTYPE>ENTITY</TARGETOBJECTTYPE>
                                            <AUTHORIZATIONREQUIRED>FALSE</AUTHORIZATIONREQUIRED>
                                            <TARGETENTITY>
                                                <PRIVILEGENAME>READ</PRIVILEGENAME>
                                                <SELECTLIST>
                                                    <EXPRESSION>
                                                        <FIELDNAME>WORKFLOWPROCESSID</FIELDNAME>
                                                        <ALIAS>WORKFLOWPROCESSID</ALIAS>
                                                    </EXPRESSION>
                                                </SELECTLIST>
                                                <FILTERLIST>
                                                    <FILTER>
                                                        <FILTERID>1</FILTERID>
                                                        <EXPRESSION>WORKFLOWPROCESSID</EXPRESSION>
                                                        <OPERATOR>EQUALTO</OPERATOR>
                                                        <EXPRESSIONVALUE>" + SecurityElement.Escape(str_ProcessID) + @"</EXPRESSIONVALUE><ISCASESENSITIVE>False</ISCASESENSITIVE>
                                                    </FILTER>
                                                </FILTERLIST>
                                                <RELATIONSHIP NAME='WORKFLOWPROCESS_WORKFLOWINFORMATION'>
                                                    <SELECTLIST>
                                                        <EXPRESSION>
                                                            <FIELDNAME>COMPONENTSYSTEMSTATUS</FIELDNAME>
                                                            <ALIAS>COMPONENTSYSTEMSTATUS</ALIAS>
                                                        </EXPRESSION>");
                // Each branch closes the workflow information relationship and opens one more
                // relationship, whose SELECTLIST is closed by the tail appended below.
                if (b_GetSessionID)
                {
                    str_GetData.Append(@"<EXPRESSION>
                                                            <FIELDNAME>COMPLOCKEDSESSION</FIELDNAME>
                                                            <ALIAS>COMPLOCKEDSESSION</ALIAS>
                                                        </EXPRESSION>
                                                    </SELECTLIST>
                                                </RELATIONSHIP>
                                                <RELATIONSHIP NAME='PROCESS_INFORMATION'>
                                                    <SELECTLIST>
                                                        <EXPRESSION>
                                                            <FIELDNAME>PACKAGEDEFINITIONID</FIELDNAME>
                                                            <ALIAS>PACKAGEDEFINITIONID</ALIAS>
                                                        </EXPRESSION>
                                                        <EXPRESSION>
                                                            <FIELDNAME>PROCESSDEFINITIONID</FIELDNAME>
                                                            <ALIAS>PROCESSDEFINITIONID</ALIAS>
                                                        </EXPRESSION>");
                }
                else
                {
                    str_GetData.Append(@"<EXPRESSION>
                                                            <FIELDNAME>COMPONENTUSERSTATUS</FIELDNAME>
                                                            <ALIAS>COMPONENTUSERSTATUS</ALIAS>
                                                        </EXPRESSION>
                                                    </SELECTLIST>
                                                </RELATIONSHIP>
                                                <RELATIONSHIP NAME='COMPONENT_LOCKEDBY'>
                                                    <SELECTLIST>
                                                        <EXPRESSION>
                                                            <FIELDNAME>USERID</FIELDNAME>
                                                            <ALIAS>USERID</ALIAS>
                                                        </EXPRESSION>
                                                        <EXPRESSION>
                                                            <FIELDNAME>FIRSTNAME</FIELDNAME>
                                                            <ALIAS>FIRSTNAME</ALIAS>
                                                        </EXPRESSION>
                                                        <EXPRESSION>
                                                            <FIELDNAME>LASTNAME</FIELDNAME>
                                                            <ALIAS>LASTNAME</ALIAS>
                                                        </EXPRESSION>
                                                        <EXPRESSION>
                                                            <FIELDNAME>MIDDLEINITIAL</FIELDNAME>
                                                            <ALIAS>MIDDLEINITIAL</ALIAS>
                                                        </EXPRESSION>
                                                        <EXPRESSION>
                                                            <FIELDNAME>LOGINNAME</FIELDNAME>
                                                            <ALIAS>LOGINNAME</ALIAS>
                                                        </EXPRESSION>");
                }
                // COMPONENTSYSTEM_LOCKEDBY is selected in both modes.
                str_GetData.Append(@"</SELECTLIST>
                                                </RELATIONSHIP>
                                                <RELATIONSHIP NAME='COMPONENTSYSTEM_LOCKEDBY'>
                                                    <SELECTLIST>
                                                        <EXPRESSION>
                                                            <FIELDNAME>USERID</FIELDNAME>
                                                            <ALIAS>USERID</ALIAS>
                                                        </EXPRESSION>
                                                        <EXPRESSION>
                                                            <FIELDNAME>FIRSTNAME</FIELDNAME>
                                                            <ALIAS>FIRSTNAME</ALIAS>
                                                        </EXPRESSION>
                                                        <EXPRESSION>
                                                            <FIELDNAME>LASTNAME</FIELDNAME>
                                                            <ALIAS>LASTNAME</ALIAS>
                                                        </EXPRESSION>
                                                        <EXPRESSION>
                                                            <FIELDNAME>MIDDLEINITIAL</FIELDNAME>
                                                            <ALIAS>MIDDLEINITIAL</ALIAS>
                                                        </EXPRESSION>
                                                        <EXPRESSION>
                                                            <FIELDNAME>LOGINNAME</FIELDNAME>
                                                            <ALIAS>LOGINNAME</ALIAS>
                                                        </EXPRESSION>
                                                    </SELECTLIST>
                                                </RELATIONSHIP>
                                            </TARGETENTITY>
                                       </SEARCH>");
                objSearch = new SearchConfiguration(SessionID, UserID, TenantName, CurrentLanguage);
                str_ErrorXML = objSearch.GetHierarchialData(str_GetData.ToString(), ref str_ReturnXML);
                return str_ErrorXML;
            }
            catch (Exception Ex)
            {
                throw Ex;
            }
        }

        private void GetComponentAssetFilterXML(string SearchXML, string str_ComponentRShip, string str_ComponentAssetRShip, out string str_AssetAssociationXML)
        {
            XPathDocument doc_SearchXML = null;
            XPathNavigator xPathNavigator_SearchXMLNodes = null;
            XPathNavigator xPathNavigator_RshipNode = null;
            try
            {
                str_AssetAssociationXML = null;
                if (!string.IsNullOrEmpty(SearchXML) && !string.IsNullOrEmpty(str_ComponentAssetRShip))
                {
                    doc_SearchXML = new XPathDocument(new StringReader(SearchXML));
                    xPathNavigator_SearchXMLNodes = doc_SearchXML.CreateNavigator();
                    xPathNavigator_RshipNode = xPathNavigator_SearchXMLNodes.SelectSingleNode("SEARCH/TARGETENTITY/RELATIONSHIP[@NAME='" + str_ComponentRShip + "']/RELATIONSHIP[@NAME='" + str_ComponentAssetRShip + "']");
                    if (xPathNavigator_RshipNode != null)
                    {
                        str_AssetAssociationXML = xPathNavigator_RshipNode.OuterXml;
                    }
                }
            }
            catch (Exception Ex)
            {
                throw Ex;
            }
        }

        /// <summary>
        /// Parses the result of GetComponentSystemLockDetails into IDs, statuses, the locking
        /// session, both locking users and the definition IDs; each out value is null when absent.
        /// Callers pass arguments by position, and UpdateComponentFacetData names its variables
        /// differently from these parameters.
        /// </summary>
        private void GetLockDetails(string str_ReturnXML, out string str_WorkFlowInfoID, out string str_ComponentSystemStatus, out string str_ComponentUserStatus, out string str_SessionID, out string str_SystemLockedUserID, out string str_SystemLockedUser, out string str_UserLockedUserID, out string str_UserStatusLockedUser, out string str_PackageDefID, out string str_ProcessDefID)
        {

            XPathNavigator xPathNavigator_SystemLockedUserNode = null;
            XPathNavigator xPathNavigator_WFInfoNode = null;
            XPathNavigator xPathNavigator_WFInfoNodes = null;
            XPathNavigator xPathNavigator_ProcessInfoNode = null;
            XPathNavigator xPathNavigator_SessionIDNode = null;
            XPathNavigator xPathNavigator_UserStatusLockedUserNode = null;

            XPathDocument doc_ReturnXML = null;
            MWB_Helper objMWBHelper = null;

            try
            {
                str_UserStatusLockedUser = null;
                str_WorkFlowInfoID = null;
                str_ComponentUserStatus = null;
                str_ComponentSystemStatus = null;
                str_SessionID = null;
                str_SystemLockedUser = null;
                str_PackageDefID = null;
                str_ProcessDefID = null;
                str_SystemLockedUserID = null;
                str_UserLockedUserID = null;
                objMWBHelper = new MWB_Helper(SessionID, UserID, TenantName, CurrentLanguage);

                if (!string.IsNullOrEmpty(str_ReturnXML))
                {
                    doc_ReturnXML = new XPathDocument(new StringReader(str_ReturnXML));
                    // The result must have WORKFLOWPROCESSCOLLECTION/WORKFLOWPROCESS, since the
                    // next line queries this navigator without a null check.
                    xPathNavigator_WFInfoNodes = doc_ReturnXML.CreateNavigator().SelectSingleNode("WORKFLOWPROCESSCOLLECTION/WORKFLOWPROCESS");
                    xPathNavigator_WFInfoNode = xPathNavigator_WFInfoNodes.SelectSingleNode("WORKFLOWPROCESS_WORKFLOWINFORMATION/WORKFLOWINFORMATION");
                    if (xPathNavigator_WFInfoNode != null)
                    {
                        // Both WORKFLOWINFORMATIONID and COMPONENTSYSTEMSTATUS must be present
                        // when the information node exists, since .Value is read without a check.
                        str_WorkFlowInfoID = xPathNavigator_WFInfoNode.SelectSingleNode("WORKFLOWINFORMATIONID").Value;
                        str_ComponentSystemStatus = xPathNavigator_WFInfoNode.SelectSingleNode("COMPONENTSYSTEMSTATUS").Value;
                        xPathNavigator_UserStatusLockedUserNode = xPathNavigator_WFInfoNode.SelectSingleNode("COMPONENTUSERSTATUS"); //Component User Status is not Mandatory
                        if (xPathNavigator_UserStatusLockedUserNode != null)
                        {
                            str_ComponentUserStatus = xPathNavigator_UserStatusLockedUserNode.Value;
                        }
                        xPathNavigator_SessionIDNode = xPathNavigator_WFInfoNode.SelectSingleNode("COMPLOCKEDSESSION");
                        if (xPathNavigator_SessionIDNode != null)
                        {
                            str_SessionID = xPathNavigator_SessionIDNode.Value;
                        }
                    }
                    xPathNavigator_SystemLockedUserNode = xPathNavigator_WFInfoNodes.SelectSingleNode("COMPONENTSYSTEM_LOCKEDBY/USER");
                    if (xPathNavigator_SystemLockedUserNode != null)
                    {
                        str_SystemLockedUserID = xPathNavigator_SystemLockedUserNode.SelectSingleNode("USERID").Value;
                        // Display name formatting is left to MWB_Helper.getUserName.
                        str_SystemLockedUser = objMWBHelper.getUserName(xPathNavigator_SystemLockedUserNode);
                    }
                    xPathNavigator_SystemLockedUserNode = xPathNavigator_WFInfoNodes.SelectSingleNode("COMPONENT_LOCKEDBY/USER");
                    if (xPathNavigator_SystemLockedUserNode != null)
                    {
                        str_UserLockedUserID = xPathNavigator_SystemLockedUserNode.SelectSingleNode("USERID").Value;
                        str_UserStatusLockedUser = objMWBHelper.getUserName(xPathNavigator_SystemLockedUserNode);
                    }
                    xPathNavigator_ProcessInfoNode = xPathNavigator_WFInfoNodes.SelectSingleNode("PROCESS_INFORMATION/WORKFLOWPROCESSINFO");
                    if (xPathNavigator_ProcessInfoNode != null)
                    {
                        str_PackageDefID = xPathNavigator_ProcessInfoNode.SelectSingleNode("PACKAGEDEFINITIONID").Value;
                        str_ProcessDefID = xPathNavigator_ProcessInfoNode.SelectSingleNode("PROCESSDEFINITIONID").Value;
                    }
                }
            }
            catch (Exception Ex)
            {
                throw Ex;
            }
        }

        #endregion series facet & process

        #endregion MWB Generic

        #region  Facet

        /// <summary>
        /// Reads, from component search XML, the user holding the component lock, falling back to
        /// the system lock user when AddSystemLockedByInSearch is set, plus the component user and
        /// system statuses. Each out value is null when its node is missing, and the input must be
        /// well-formed XML.
        /// </summary>
        public void GetComponentFacetLockDetails(string str_ComponentFacetData, out string str_LockedUser, out string str_ComponentUserStatus, out string str_ComponentSystemStatus, out string str_LockedUserID)
        {
            XPathDocument doc_Tempxml = null;
            XPathNavigator xPathNavigator_Temp = null;
            XPathNavigator xPathNavigator_User = null;
            MWB_Helper objMWBHelper = null;
            XPathNavigator xPathNavigator_ComponentStatusNode = null;
            XPathNavigator xPathNavigator_SeriesStatusNode = null;
            XPathNavigator xPathNavigator_SeriesDetailsNode = null;

            try
            {
                str_LockedUser = null;
                str_ComponentUserStatus = null;
                str_ComponentSystemStatus = null;
                str_LockedUserID = null;
                objMWBHelper = new MWB_Helper(SessionID, UserID, TenantName, CurrentLanguage);
                doc_Tempxml = new XPathDocument(new StringReader(str_ComponentFacetData));
                xPathNavigator_Temp = doc_Tempxml.CreateNavigator();
                xPathNavigator_User = xPathNavigator_Temp.SelectSingleNode("WORKFLOWPROCESSCOLLECTION/WORKFLOWPROCESS/COMPONENT_LOCKEDBY/USER");
                if (xPathNavigator_User != null)
                {
                    str_LockedUser = objMWBHelper.getUserName(xPathNavigator_User);
                    str_LockedUserID = xPathNavigator_User.SelectSingleNode("USERID").Value;
                }

                // The fallback applies only when no component lock user was found.
                if (AddSystemLockedByInSearch == true && xPathNavigator_User == null)
                {
                    xPathNavigator_User = xPathNavigator_Temp.SelectSingleNode("WORKFLOWPROCESSCOLLECTION/WORKFLOWPROCESS/COMPONENTSYSTEM_LOCKEDBY/USER");
                    if (xPathNavigator_User != null)
                    {
                        str_LockedUser = objMWBHelper.getUserName(xPathNavigator_User);
                        str_LockedUserID = xPathNavigator_User.SelectSingleNode("USERID").Value;

                    }
                }
                xPathNavigator_ComponentStatusNode = xPathNavigator_Temp.SelectSingleNode("WORKFLOWPROCESSCOLLECTION/WORKFLOWPROCESS/WORKFLOWPROCESS_WORKFLOWINFORMATION");
                if (xPathNavigator_ComponentStatusNode != null)
                {
                    xPathNavigator_SeriesStatusNode = xPathNavigator_ComponentStatusNode.SelectSingleNode("WORKFLOWINFORMATION/COMPONENTUSERSTATUS");
                    if (xPathNavigator_SeriesStatusNode != null)
                    {
                        str_ComponentUserStatus = xPathNavigator_SeriesStatusNode.Value;
                    }
                    xPathNavigator_SeriesDetailsNode = xPathNavigator_ComponentStatusNode.SelectSingleNode("WORKFLOWINFORMATION/COMPONENTSYSTEMSTATUS");
                    if (xPathNavigator_SeriesDetailsNode != null)
                    {
                        str_ComponentSystemStatus = xPathNavigator_SeriesDetailsNode.Value;
                    }
                }
            }
            catch (Exception Ex)
            {
                throw Ex;
            }
        }

        /// <summary>
        /// Adjusts three lock-related fields of a form field list. With bool_HideAll false, it
        /// makes the user status, locked-on date and locked-by fields read-only and disabled and
        /// fills in their values; with it true, it hides all three. Rewrites FormInputXML only when
        /// it is non-empty.
        /// </summary>
        public void ChangeFormFieldsAsReadOnly(ref string FormInputXML, string str_LockedUser, string str_ComponentStatus, bool bool_HideAll)
        {
            XmlDocument doc_inputXMLDoc = null;
            XmlNode xmlNode_TempNode = null;
            XmlNode xmlNode_BlankNode = null;
            XmlAttribute attrTemp = null;

            try
            {
                doc_inputXMLDoc = new XmlDocument();
                if (!string.IsNullOrEmpty(FormInputXML))
                {
                    doc_inputXMLDoc.LoadXml(FormInputXML);
                    //For marking the field as readonly
                    if (!bool_HideAll)
                    {
                        // The user status field gets str_ComponentStatus only if its Value is
                        // empty, so a value already shown is kept.
                        xmlNode_TempNode = doc_inputXMLDoc.SelectSingleNode("FieldList/Field[@Name='" + "WORKFLOWINFORMATION_COMPONENTUSERSTATUS_WORKFLOWPROCESS_WORKFLOWINFORMATION']");
                        if (xmlNode_TempNode != null)
                        {
                            xmlNode_BlankNode = xmlNode_TempNode.SelectSingleNode("Value");
                            if (xmlNode_BlankNode != null && string.IsNullOrEmpty(xmlNode_BlankNode.InnerText))
                            {
                                xmlNode_BlankNode.InnerText = str_ComponentStatus;
                            }
                            // Attributes are created when missing and overwritten when present, so
                            // the field ends with DisplayType='ReadOnly' and Disable='Yes' either
                            // way.
                            if (xmlNode_TempNode.Attributes.GetNamedItem("DisplayType") == null)
                            {
                                attrTemp = doc_inputXMLDoc.CreateAttribute("DisplayType");
                                attrTemp.InnerText = "ReadOnly";
                                xmlNode_TempNode.Attributes.Append(attrTemp);
                            }
                            else
                            {
                                xmlNode_TempNode.Attributes.GetNamedItem("DisplayType").InnerText = "ReadOnly";
                            }
                            if (xmlNode_TempNode.Attributes.GetNamedItem("Disable") == null)
                            {
                                attrTemp = doc_inputXMLDoc.CreateAttribute("Disable");
                                attrTemp.InnerText = "Yes";
                                xmlNode_TempNode.Attributes.Append(attrTemp);
                            }
                            else
                            {
                                xmlNode_TempNode.Attributes.GetNamedItem("Disable").InnerText = "Yes";
                            }
                        }

                        xmlNode_TempNode = doc_inputXMLDoc.SelectSingleNode("FieldList/Field[@Name='" + "WORKFLOWINFORMATION_COMPONENTLOCKEDON_WORKFLOWPROCESS_WORKFLOWINFORMATION']");
                        if (xmlNode_TempNode != null)
                        {
                            xmlNode_BlankNode = xmlNode_TempNode.SelectSingleNode("Value");
                            // A locked-on field with no Value element is hidden, which needs the
                            // FieldVisible attribute to exist.
                            if (xmlNode_BlankNode == null)
                            {
                                xmlNode_TempNode.Attributes.GetNamedItem("FieldVisible").InnerText = "False";
                            }
                            else
                            {
                                if (xmlNode_TempNode.Attributes.GetNamedItem("DisplayType") == null)
                                {
                                    attrTemp = doc_inputXMLDoc.CreateAttribute("DisplayType");
                                    attrTemp.InnerText = "ReadOnly";
                                    xmlNode_TempNode.Attributes.Append(attrTemp);
                                }
                                else
                                {
                                    xmlNode_TempNode.Attributes.GetNamedItem("DisplayType").InnerText = "ReadOnly";
                                }
                                if (xmlNode_TempNode.Attributes.GetNamedItem("Disable") == null)
                                {
                                    attrTemp = doc_inputXMLDoc.CreateAttribute("Disable");
                                    attrTemp.InnerText = "Yes";
                                    xmlNode_TempNode.Attributes.Append(attrTemp);
                                }
                                else
                                {
                                    xmlNode_TempNode.Attributes.GetNamedItem("Disable").InnerText = "Yes";
                                }
                            }
                        }

                        xmlNode_TempNode = doc_inputXMLDoc.SelectSingleNode("FieldList/Field[@Name='" + "COMPONENTLOCKEDBY']");
                        if (xmlNode_TempNode != null)
                        {
                            // Without a locked user, the locked-by field is hidden. Otherwise it
                            // shows the name read-only, adding a Value element when missing.
                            if (string.IsNullOrEmpty(str_LockedUser))
                            {
                                xmlNode_TempNode.Attributes.GetNamedItem("FieldVisible").InnerText = "False";
                            }
                            else
                            {
                                if (xmlNode_TempNode.Attributes.GetNamedItem("DisplayType") == null)
                                {
                                    attrTemp = doc_inputXMLDoc.CreateAttribute("DisplayType");
                                    attrTemp.InnerText = "ReadOnly";
                                    xmlNode_TempNode.Attributes.Append(attrTemp);
                                }
                                else
                                {
                                    xmlNode_TempNode.Attributes.GetNamedItem("DisplayType").InnerText = "ReadOnly";
                                }
                                if (xmlNode_TempNode.Attributes.GetNamedItem("Disable") == null)
                                {
                                    attrTemp = doc_inputXMLDoc.CreateAttribute("Disable");
                                    attrTemp.InnerText = "Yes";
                                    xmlNode_TempNode.Attributes.Append(attrTemp);
                                }
                                else
                                {
                                    xmlNode_TempNode.Attributes.GetNamedItem("Disable").InnerText = "Yes";
                                }

                                xmlNode_BlankNode = xmlNode_TempNode.SelectSingleNode("Value");
                                if (xmlNode_BlankNode != null)
                                {
                                    xmlNode_BlankNode.InnerText = str_LockedUser;
                                }
                                else
                                {
                                    xmlNode_BlankNode = doc_inputXMLDoc.CreateElement("Value");
                                    xmlNode_BlankNode.InnerText = str_LockedUser;
                                    xmlNode_TempNode.AppendChild(xmlNode_BlankNode);
                                }
                            }
                        }
                    }
                    else //If user is not able to view component facet then all contents of getcomponentfacetfordeliverable wil be hidden
                    {
                        // Hiding sets FieldVisible to 'False' on each field found, and each must
                        // already carry that attribute.
                        xmlNode_TempNode = doc_inputXMLDoc.SelectSingleNode("FieldList/Field[@Name='" + "WORKFLOWINFORMATION_COMPONENTUSERSTATUS_WORKFLOWPROCESS_WORKFLOWINFORMATION']");
                        if (xmlNode_TempNode != null)
                        {
                            xmlNode_TempNode.Attributes.GetNamedItem("FieldVisible").InnerText = "False";
                        }
                        xmlNode_TempNode = doc_inputXMLDoc.SelectSingleNode("FieldList/Field[@Name='" + "WORKFLOWINFORMATION_COMPONENTLOCKEDON_WORKFLOWPROCESS_WORKFLOWINFORMATION']");
                        if (xmlNode_TempNode != null)
                        {
                            xmlNode_TempNode.Attributes.GetNamedItem("FieldVisible").InnerText = "False";
                        }
                        xmlNode_TempNode = doc_inputXMLDoc.SelectSingleNode("FieldList/Field[@Name='" + "COMPONENTLOCKEDBY']");
                        if (xmlNode_TempNode != null)
                        {
                            xmlNode_TempNode.Attributes.GetNamedItem("FieldVisible").InnerText = "False";
                        }
                    }
                    FormInputXML = doc_inputXMLDoc.InnerXml;
                }
            }
            catch (Exception Ex)
            {
                throw Ex;
            }
        }

        /// <summary>
        /// Changes the component user lock status of a deliverable when allowed, and records the
        /// date and the locking user. Returns error XML or null. str_AlertMsg is set when another
        /// user holds the system lock or the status is already the requested one, and
        /// b_updateComponentList is true only in the latter case.
        /// </summary>
        public string UpdateComponentFacetData(string str_DeliverableID, string str_LockStatus, out string str_AlertMsg, out bool b_updateComponentList)
        {
            MktgWorkBenchFacadeClass objMktgFacade = null;
            string str_ReturnXML = null;
            StringBuilder str_UpdateInput = null;
            string str_TempInput = null;
            Boolean bool_UpdateFlag = false;
            StringDictionary StrFormat = null;
            string str_LastLockedByUserID = null;
            string str_WorkflowInfoID = null;
            string str_ComponentSystemStatus = null;
            string str_ComponentUserStatus = null;
            string str_ComponentUserlockedByName = null;
            string str_SessionID = null;
            string str_PackageDefinitionID = null;
            string str_ProcessDefinitionID = null;
            string str_LastSystemLockedUserID = null;
            string str_UserStatusLockedUser = null;
           
            try
            {
                str_AlertMsg = null;
                b_updateComponentList = false;
                str_UpdateInput = new StringBuilder(100);
                objMktgFacade = new MktgWorkBenchFacadeClass(SessionID, UserID, TenantName, CurrentLanguage);
                StrFormat = new StringDictionary();

                if (!string.IsNullOrEmpty(str_DeliverableID) && !string.IsNullOrEmpty(str_LockStatus))
                {
                    // false asks for the user status and component lock user instead of session
                    // data.
                    str_ReturnXML = GetComponentSystemLockDetails(str_DeliverableID, false, ref str_TempInput);
                    if (string.IsNullOrEmpty(str_ReturnXML) && !string.IsNullOrEmpty(str_TempInput))
                    {
                        // By position, str_LastSystemLockedUserID gets the system lock user ID,
                        // str_ComponentUserlockedByName the system lock user's name, and
                        // str_LastLockedByUserID the component lock user ID.
                        GetLockDetails(str_TempInput, out str_WorkflowInfoID, out str_ComponentSystemStatus, out str_ComponentUserStatus, out str_SessionID, out str_LastSystemLockedUserID, out str_ComponentUserlockedByName, out str_LastLockedByUserID, out str_UserStatusLockedUser, out str_PackageDefinitionID, out str_ProcessDefinitionID);
                        // READONLY held by this user allows the update, while READONLY held by
                        // another user gives an alert and no update. READONLY with no locking user
                        // name does neither.
                        if (!string.IsNullOrEmpty(str_ComponentSystemStatus) && str_ComponentSystemStatus.ToUpper() == "READONLY" && !string.IsNullOrEmpty(str_ComponentUserlockedByName))
                        {
                            if (str_LastSystemLockedUserID == this.UserID)
                            {
                                bool_UpdateFlag = true;
                            }
                            else
                            {
                                str_ComponentUserlockedByName = Welbeza.ALSpecialCharHandling.TrimAndReplaceSpecialChars(str_ComponentUserlockedByName);
                                StrFormat.Add("USER", str_ComponentUserlockedByName);
                                str_AlertMsg = Localization.GetString("ALJSResource", TenantName, "Alert_MWB_ComponentSystem_LockedBy", StrFormat);
                            }
                        }
                        else if (string.IsNullOrEmpty(str_ComponentSystemStatus) || str_ComponentSystemStatus.ToUpper() == "EDITABLE")
                        {
                            // Equals is case-sensitive, so 'Final Lock' and 'FINAL LOCK' count as
                            // different statuses.
                            if (!string.IsNullOrEmpty(str_ComponentUserStatus) && str_LockStatus.Equals(str_ComponentUserStatus))
                            {
                                str_ComponentUserStatus = Welbeza.ALSpecialCharHandling.TrimAndReplaceSpecialChars(str_ComponentUserStatus);
                                StrFormat.Add("LOCKSTATUS", str_ComponentUserStatus);
                                str_AlertMsg = Localization.GetString("ALJSResource", TenantName, "Alert_MWB_ComponentUserStatus", StrFormat);
                                b_updateComponentList = true;  //This flag is for Roll back the dropdown if he cancels on alert
                            }
                            else
                            {
                                bool_UpdateFlag = true;
                            }
                        }

                        // No update is made without the workflow information ID, even when
                        // allowed.
                        if (!string.IsNullOrEmpty(str_WorkflowInfoID))
                        {
                            if (bool_UpdateFlag)
                            {
                                // The locked-on date holds day, month and year only, taken from
                                // the local clock.
                                str_UpdateInput.Append("<WORKFLOWPROCESS>" +
                                                                "<WORKFLOWPROCESSID>" + str_DeliverableID + "</WORKFLOWPROCESSID>"
                                                        + "<WORKFLOWPROCESS_WORKFLOWINFORMATION TYPE='RELATION'>" +
                                                                "<WORKFLOWINFORMATION MODIFIED='TRUE'>" +
                                                                    "<WORKFLOWINFORMATIONID>" + str_WorkflowInfoID + "</WORKFLOWINFORMATIONID>" +
                                                                    "<COMPONENTUSERSTATUS>" + str_LockStatus + "</COMPONENTUSERSTATUS>" +
                                                                    "<COMPONENTLOCKEDON><DAY>" + DateTime.Today.Day.ToString() + "</DAY>" +
                                                                    "<MONTH>" + DateTime.Today.Month.ToString() + "</MONTH>" +
                                                                    "<YEAR>" + DateTime.Today.Year.ToString() + "</YEAR></COMPONENTLOCKEDON>" +
                                                                "</WORKFLOWINFORMATION>" +
                                                            "</WORKFLOWPROCESS_WORKFLOWINFORMATION>");
                                //Update component lockedby, have to select the diff between last Lockeed by user and update it using disassocitate
                                if (!string.IsNullOrEmpty(str_LastLockedByUserID) && !str_LastLockedByUserID.Equals(this.UserID))
                                {
                                    // When another user held the component lock, that link is
                                    // disassociated before this user is associated. When this user
                                    // already held it, no locked-by element is sent.
                                    str_UpdateInput.Append(@"<COMPONENT_LOCKEDBY TYPE ='RELATION' DISASSOCIATE= 'TRUE'>" +
                                        str_LastLockedByUserID + "</COMPONENT_LOCKEDBY>");
                                    str_UpdateInput.Append(@"<COMPONENT_LOCKEDBY TYPE ='RELATION'>" +
                                        this.UserID + "</COMPONENT_LOCKEDBY>");
                                }
                                else if (string.IsNullOrEmpty(str_LastLockedByUserID))
                                {
                                    str_UpdateInput.Append(@"<COMPONENT_LOCKEDBY TYPE ='RELATION'>" +
                                        this.UserID + "</COMPONENT_LOCKEDBY>");
                                }
                                str_UpdateInput.Append("</WORKFLOWPROCESS>");

                                str_TempInput = str_UpdateInput.ToString();
                                str_ReturnXML = objMktgFacade.UpdateDeliverable(false, MWB_TimeLineEvents.EditManageMerge, ref str_TempInput);
                            }
                        }
                    }
                }
                return str_ReturnXML;
            }
            catch (Exception Ex)
            {
                throw Ex;
            }
        }

        /// <summary>
        /// Shows or hides named action controls of the series field for
        /// str_ComponentFacetRelationship in a form configuration, and returns that field's Name.
        /// The configuration is rewritten whenever both inputs are non-empty, even if the field is
        /// not found.
        /// </summary>
        public void AddRemoveSeriesActionBar(string[] AddActionBar, string[] RemoveActionBar, string str_ComponentFacetRelationship, out string str_ComponentFacetFieldName, ref string ComponentConfigXML)
        {
            XmlDocument xmlDoc_config = null;
            XmlNode xmlNode_Tempconfig = null;
            XmlNode xmlNode_config = null;
            int i = 0;
            XmlNodeList xmlNode_SearchList = null;
            try
            {
                xmlDoc_config = new XmlDocument();
                str_ComponentFacetFieldName = null;
                if (!String.IsNullOrEmpty(ComponentConfigXML) && !String.IsNullOrEmpty(str_ComponentFacetRelationship))
                {
                    xmlDoc_config.LoadXml(ComponentConfigXML);

                    xmlNode_Tempconfig = xmlDoc_config.SelectSingleNode("Form/Section/Column/Field[@RELATIONSHIPNAME='" + str_ComponentFacetRelationship + "']");
                    if (xmlNode_Tempconfig != null)
                    {
                        str_ComponentFacetFieldName = ((XmlElement)xmlNode_Tempconfig).GetAttribute("Name", "");
                        xmlNode_config = xmlNode_Tempconfig.SelectSingleNode("Configuration/ActionControlList");
                        if (xmlNode_config != null)
                        {
                            i = AddActionBar.Length;
                            for (int j = 0; j < i; j++)
                            {
                                xmlNode_SearchList = xmlNode_config.SelectNodes("ActionControl[@Name='" + AddActionBar[j] + "']");
                                foreach (XmlNode xmlNodeTemp in xmlNode_SearchList)
                                {
                                    // Add entries only normalize Visible to 'True' on controls
                                    // that are already visible in any case; controls with
                                    // Visible='False' stay hidden. Every matched control must
                                    // carry a Visible attribute.
                                    if (xmlNodeTemp.Attributes.GetNamedItem("Visible").Value.ToUpper() == "TRUE")
                                    {
                                        xmlNodeTemp.Attributes.GetNamedItem("Visible").Value = "True";
                                    }
                                }
                            }
                            // Remove runs after add, so a name in both lists ends hidden.
                            i = RemoveActionBar.Length;
                            for (int j = 0; j < i; j++)
                            {
                                xmlNode_SearchList = xmlNode_config.SelectNodes("ActionControl[@Name='" + RemoveActionBar[j] + "']");
                                foreach (XmlNode xmlNodeTemp in xmlNode_SearchList)
                                {
                                    xmlNodeTemp.Attributes.GetNamedItem("Visible").Value = "False";
                                }
                            }

                        }
                    }
                    ComponentConfigXML = xmlDoc_config.InnerXml;
                }

            }
            catch (Exception Ex)
            {
                throw Ex;
            }
        }

        /// <summary>
        /// Returns the Name of the form field bound to the relationship in the configuration file,
        /// or null when the relationship is empty or no field matches. The file is parsed even when
        /// the relationship is empty.
        /// </summary>
        public string GetFacetFieldName(string str_FacetRelationshipname, string str_FormConfigFilePath)
        {
            XPathDocument xPathDoc_FormConfigDoc = null;
            XPathNavigator xPathNavigator_FormConfigNavigatorDoc = null;
            XPathNavigator xPathNavigator_SeriesName = null;
            string str_ComponentFacetFieldName = null;

            try
            {
                xPathDoc_FormConfigDoc = new XPathDocument(str_FormConfigFilePath);
                xPathNavigator_FormConfigNavigatorDoc = xPathDoc_FormConfigDoc.CreateNavigator();

                if (!string.IsNullOrEmpty(str_FacetRelationshipname))
                {
                    xPathNavigator_SeriesName = xPathNavigator_FormConfigNavigatorDoc.SelectSingleNode("Form/Section/Column/Field[@RELATIONSHIPNAME='" + str_FacetRelationshipname + "']");
                    if (xPathNavigator_SeriesName != null)
                    {
                        str_ComponentFacetFieldName = xPathNavigator_SeriesName.GetAttribute("Name", "");
                    }
                }

                return str_ComponentFacetFieldName;
            }
            catch (Exception Ex)
            {
                throw Ex;
            }
        }

        /// <summary>
        /// Applies the user lock status to the series action bar. 'INITIAL LOCK' keeps edit, save,
        /// export and select, and hides add, delete, import, copy, row count and separators. 'FINAL
        /// LOCK' keeps only export. Statuses are matched in any case; ACTIVE, empty or any other
        /// status leave the configuration unchanged.
        /// </summary>
        public void SetSeriesActionBarForTask(string str_RelationshipName, string str_LockStatus, ref string str_FormConfigXML)
        {
            string str_ComponentFacetFieldName = null;

            try
            {
                if (!string.IsNullOrEmpty(str_LockStatus) && str_LockStatus.ToUpper() != "ACTIVE")
                {
                    if (str_LockStatus.ToUpper().Equals("INITIAL LOCK")) 
                    {
                        string[] str_ActionArr = { "EditSeriesRecord", "SaveSeriesRecord", "ExportSeriesRecord", "SelectSeriesRecord" };
                        string[] str_RemoveActionArr = { "AddSeriesRecord", "DeleteSeriesRecord", "ImportSeriesRecord", "CopySeriesRecord", "NumberOfSeriesRows","BUTTON_SEPARATOR" };
                        AddRemoveSeriesActionBar(str_ActionArr, str_RemoveActionArr, str_RelationshipName, out str_ComponentFacetFieldName, ref str_FormConfigXML);

                    }
                    else if (str_LockStatus.ToUpper() == "FINAL LOCK")
                    {
                        string[] str_ActionArr = { "ExportSeriesRecord" };
                        string[] str_RemoveActionArr = { "EditSeriesRecord", "AddSeriesRecord", "DeleteSeriesRecord", "CopySeriesRecord", "SaveSeriesRecord", "NumberOfSeriesRows", "ImportSeriesRecord", "SelectSeriesRecord", "BUTTON_SEPARATOR" };
                        AddRemoveSeriesActionBar(str_ActionArr, str_RemoveActionArr, str_RelationshipName, out str_ComponentFacetFieldName, ref str_FormConfigXML);
                    }
                }
            }
            catch (Exception Ex)
            {
                throw Ex;
            }
        }

        /// <summary>
        /// Reads the component facet of a process definition, or of one activity when
        /// str_ActivityDefinitionID is given, returning its relationship name, type name and key.
        /// Each is null when missing or when the definition lookup fails.
        /// </summary>
        public void GetComponentFacetDetails(string str_PackageDefinitionID, string str_ProcessDefinitionID, string str_ActivityDefinitionID, out string str_RelationshipName, out string str_FacetName, out string str_PrimaryKey)
        {
            string str_ReturnXML = null;
            PMFacadeClass objPMFacade = null;
            string str_ResponseXML = null;
            XPathDocument Doc_Request = null;
            XPathNavigator xPathNavigator_Node = null;
            XPathNavigator xPathNavigator_RelationshipName = null;
            XPathNavigator xPathNavigator_PrimaryKey = null;
            XPathNavigator xPathNavigator_FacetTypeName = null;
            try
            {
                str_RelationshipName = null;
                str_PrimaryKey = null;
                str_FacetName = null;
                objPMFacade = new PMFacadeClass(SessionID, UserID, TenantName, CurrentLanguage);
                str_ReturnXML = objPMFacade.GetProcessDefinitionByID(str_PackageDefinitionID, str_ProcessDefinitionID, out str_ResponseXML);
                if (string.IsNullOrEmpty(str_ReturnXML) && !string.IsNullOrEmpty(str_ResponseXML))
                {
                    Doc_Request = new XPathDocument(new StringReader(str_ResponseXML));
                    if (!string.IsNullOrEmpty(str_ActivityDefinitionID))
                    {
                        // The activity ID is inserted without quotes, so a numeric ID is compared
                        // as a number by XPath; 5 also matches '05'.
                        xPathNavigator_Node = Doc_Request.CreateNavigator().SelectSingleNode("WORKFLOWPROCESS/PROCESS_ACTIVITY/ACTIVITY[ACTIVITYID=" + str_ActivityDefinitionID + "]/ACTIVITY_COMPONENTFACET/FACET");
                    }
                    else
                    {
                        xPathNavigator_Node = Doc_Request.CreateNavigator().SelectSingleNode("WORKFLOWPROCESS/PROCESS_COMPONENTFACET/FACET");
                    }

                    if (xPathNavigator_Node != null)
                    {
                        xPathNavigator_RelationshipName = xPathNavigator_Node.SelectSingleNode("RELATIONSHIPNAME");
                        if (xPathNavigator_RelationshipName != null)
                        {
                            str_RelationshipName = xPathNavigator_RelationshipName.Value;
                        }

                        xPathNavigator_FacetTypeName = xPathNavigator_Node.SelectSingleNode("FACETTYPENAME");
                        if (xPathNavigator_FacetTypeName != null)
                        {
                            str_FacetName = xPathNavigator_FacetTypeName.Value;
                        }

                        xPathNavigator_PrimaryKey = xPathNavigator_Node.SelectSingleNode("PRIMARYKEY");
                        if (xPathNavigator_PrimaryKey != null)
                        {
                            str_PrimaryKey = xPathNavigator_PrimaryKey.Value;
                        }
                    }
                }
            }
            catch (Exception Ex)
            {
                throw Ex;
            }
        }

        /// <summary>
        /// Loads a form configuration file and sets IsReadOnly='true' on every list column of the
        /// relationship's series field, including related entity columns, whose IsReadOnly is
        /// 'false' in any case. Returns the whole configuration and the field's Name. Columns
        /// without the attribute are not touched, and the configuration is returned even when no
        /// field matches.
        /// </summary>
        public void MarkSeriesFieldsReadOnly(string str_FrmConfigPath, string str_ComponentFacetRelationshipName, out string str_FormConfiguration, out string str_ComponentFacetFieldName)
        {
            XmlDocument doc_Temp = null;
            XmlNode Node_FieldNode = null;
            XmlNodeList List_Nodes = null;
            XmlNodeList List_RelatedEntities = null;

            try
            {
                str_FormConfiguration = null;
                str_ComponentFacetFieldName = null;
                if (!string.IsNullOrEmpty(str_FrmConfigPath) && !string.IsNullOrEmpty(str_ComponentFacetRelationshipName))
                {
                    doc_Temp = new XmlDocument();
                    doc_Temp.Load(str_FrmConfigPath);
                    Node_FieldNode = doc_Temp.SelectSingleNode("Form/Section/Column/Field[@RELATIONSHIPNAME='" + str_ComponentFacetRelationshipName + "']");
                    if (Node_FieldNode != null)
                    {
                        str_ComponentFacetFieldName = ((XmlElement)Node_FieldNode).GetAttribute("Name");
                        List_Nodes = Node_FieldNode.SelectNodes("Configuration/DisplayLayout/List/DisplayColumns/TargetObject/Column[(translate(@IsReadOnly,'abcdefghijklmnopqrstuvwxyz','ABCDEFGHIJKLMNOPQRSTUVWXYZ')='FALSE')]");
                        foreach (XmlNode Temp_Node in List_Nodes)
                        {
                            ((XmlElement)Temp_Node).SetAttribute("IsReadOnly", "true");
                        }

                        List_RelatedEntities = Node_FieldNode.SelectNodes("Configuration/DisplayLayout/List/DisplayColumns/RelatedEntities/RelatedEntity");
                        foreach (XmlNode Temp_RelatedEntity in List_RelatedEntities)
                        {
                            List_Nodes = Temp_RelatedEntity.SelectNodes("Column[(translate(@IsReadOnly,'abcdefghijklmnopqrstuvwxyz','ABCDEFGHIJKLMNOPQRSTUVWXYZ')='FALSE')]");
                            foreach (XmlNode Temp_Node in List_Nodes)
                            {
                                ((XmlElement)Temp_Node).SetAttribute("IsReadOnly", "true");
                            }
                        }
                    }
                    str_FormConfiguration = doc_Temp.OuterXml;
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        #endregion Facet

        #region common Facet for task and deliverable
        /// <summary>
        /// Returns, in str_SelectedComponentXml, the rows of the task's cached component XML whose
        /// key is in str_SelectedComponentsIDXml, wrapped in the relationship element. The cache
        /// file is fetched and written first when missing. Returns the fetch error XML, or null.
        /// str_SelectedComponentXml stays null on error or empty data, and is an empty wrapper when
        /// the relationship has no rows.
        /// </summary>
        public string GetComponentsFromIds(string str_TaskID, string str_DeliverableID, string str_RelationShipName, string str_SelectedComponentsIDXml, string str_ComponentFacetFileName, string str_ComponentFormConfigXml, out string str_SelectedComponentXml, string SearchXML)
        {
            string str_ResponseXml = null;
            StringBuilder str_Builder = null;
            string str_ComponentSortColumn = null;
            string str_ComponentSortOrder = null;
            string str_ComponentSelected = null;
            string str_ComponentsPrimarykey = null;
            XPathDocument xPathDoc_ConfigDoc = null;
            XPathNavigator xPathNavigator_ComponentFacetNode = null;
            StringBuilder str_XmlBuilder = null;
            string str_ErrorXML = null;
            string str_AssetRShipName = null;

            try
            {
                str_SelectedComponentXml = null;
                xPathDoc_ConfigDoc = new XPathDocument(new StringReader(str_ComponentFormConfigXml));
                xPathNavigator_ComponentFacetNode = xPathDoc_ConfigDoc.CreateNavigator().SelectSingleNode("Form/RELATEDFACETS/FACET[@RELATIONSHIPNAME='" + str_RelationShipName + "' and @IsSeries='YES']");

                if (xPathNavigator_ComponentFacetNode != null)
                {
                    str_ComponentSortColumn = xPathNavigator_ComponentFacetNode.GetAttribute("SORTCOLUMN", "");
                    str_ComponentSortOrder = xPathNavigator_ComponentFacetNode.GetAttribute("SORTORDER", "");
                    str_ComponentSelected = xPathNavigator_ComponentFacetNode.GetAttribute("TYPENAME", "");
                    str_ComponentsPrimarykey = xPathNavigator_ComponentFacetNode.GetAttribute("PRIMARYKEY", "");

                    XPathNavigator xPathNavigator_ComponentAssetDigitalAssetNode = xPathNavigator_ComponentFacetNode.SelectSingleNode("RELATEDENTITIES/ENTITY[@TYPENAME='DIGITALASSET']");
                    if (xPathNavigator_ComponentAssetDigitalAssetNode != null)
                    {
                        str_AssetRShipName = xPathNavigator_ComponentAssetDigitalAssetNode.GetAttribute("RELATIONSHIPNAME", "");
                    }
                }

                str_Builder = new StringBuilder(75);
                str_Builder.Append(ALSolutionCommon.GetTempPath(SessionID) + str_TaskID + str_ComponentFacetFileName);

                // Same cache file naming as SetDeliverableDataInInputXML, so both methods share
                // the fetched rows.
                if (File.Exists(str_Builder.ToString()))
                {
                    str_ResponseXml = File.ReadAllText(str_Builder.ToString());
                }
                else
                {
                    str_ErrorXML = GetComponentFacetData(str_DeliverableID, str_RelationShipName, "TASK", str_ComponentSortColumn, str_ComponentSortOrder, str_AssetRShipName, null, out str_ResponseXml, SearchXML);
                    if (string.IsNullOrEmpty(str_ErrorXML))
                    {
                        File.WriteAllText(str_Builder.ToString(), str_ResponseXml);
                    }
                }

                if (string.IsNullOrEmpty(str_ErrorXML) && !string.IsNullOrEmpty(str_ResponseXml))
                {
                    xPathDoc_ConfigDoc = new XPathDocument(new StringReader(str_ResponseXml));
                    xPathNavigator_ComponentFacetNode = xPathDoc_ConfigDoc.CreateNavigator().SelectSingleNode("WORKFLOWPROCESSCOLLECTION/WORKFLOWPROCESS/" + str_RelationShipName);
                    if (xPathNavigator_ComponentFacetNode != null && xPathNavigator_ComponentFacetNode.HasChildren)
                    {
                        str_XmlBuilder = new StringBuilder(500);
                        str_XmlBuilder.Append("<" + str_RelationShipName + ">");
                        // The ID XML must contain '</IDLIST>'.
                        // '<COMPONENTS><IDLIST>3,9</IDLIST></COMPONENTS>' is cut to
                        // '...<IDLIST>3,9' and then to '3,9'.
                        str_SelectedComponentsIDXml = str_SelectedComponentsIDXml.Substring(0, str_SelectedComponentsIDXml.LastIndexOf("</IDLIST>"));
                        str_SelectedComponentsIDXml = str_SelectedComponentsIDXml.Substring(str_SelectedComponentsIDXml.LastIndexOf(">") + 1);
                        // Rows are appended in the order of the ID list, and IDs with no row are
                        // skipped.
                        foreach (string str_ComponentID in str_SelectedComponentsIDXml.Split(','))
                        {
                            if (xPathNavigator_ComponentFacetNode.SelectSingleNode(str_ComponentSelected + "[" + str_ComponentsPrimarykey + "='" + str_ComponentID + "']") != null)
                            {
                                str_XmlBuilder.Append(xPathNavigator_ComponentFacetNode.SelectSingleNode(str_ComponentSelected + "[" + str_ComponentsPrimarykey + "='" + str_ComponentID + "']").OuterXml);
                            }
                        }
                        str_XmlBuilder.Append("</" + str_RelationShipName + ">");
                    }
                    // A null builder means there were no rows, giving '<REL></REL>' for
                    // relationship REL.
                    str_SelectedComponentXml = str_XmlBuilder != null ? str_XmlBuilder.ToString() : "<" + str_RelationShipName + "></" + str_RelationShipName + ">";
                }
                return str_ErrorXML;
            }
            catch (Exception Ex)
            {
                throw Ex;
            }
        }


        /// <summary>
        /// Asks the service to merge preview files of the selected components and passes back
        /// whether any expired asset was found. Returns a localized error XML when no service URL
        /// is configured.
        /// </summary>
        public string MergeComponentsPreviewFiles(string str_ProcessID, string str_SelectedIDs, string str_ComponentAssetRShipName, string str_AssetFilterList, bool bool_AddSeprator, out bool bool_ExpiredAssetExists)
        {
            string str_webServiceURL = null;
            string str_ReturnXML = null;
            try
            {
                bool_ExpiredAssetExists = false;
                str_webServiceURL = GetWebServiceURL("ALMarketingWorkBenchWS");
                if (!string.IsNullOrEmpty(str_webServiceURL))
                {
                    ALMktWorkbenchWSObj.Url = str_webServiceURL;
                    str_ReturnXML = ALMktWorkbenchWSObj.MergeComponentsPreviewFiles(str_ProcessID, str_SelectedIDs, str_ComponentAssetRShipName, str_AssetFilterList, bool_AddSeprator, out bool_ExpiredAssetExists);
                }
                else
                {
                    str_ReturnXML = ALSolutionCommon.PrepareErrorXML(Localization.GetString("ALErrorResource", TenantName, "ERR_MWB_Facade_WorkbenchServiceNotFound_Shared"));
                }
                return str_ReturnXML;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }


        /// <summary>
        /// Drops every filter whose EXPRESSIONVALUE is 'ALL', in any case, from str_FilterXML, then
        /// re-runs the component search for the deliverable with the remaining filters. Returns the
        /// search error XML, with rows in str_ReturnXML. When the filter is empty, nothing is run
        /// and null is returned.
        /// </summary>
        public string RemoveFilterNodes(string DeliverableID, string str_ComponentRShipName, string str_ComponentFormConfigXml, ref string str_FilterXML, out string str_ReturnXML, string SearchXML)
        {
            XmlDocument doc_Temp = null;
            XmlNode xmlNode_RootNode = null;
            XmlNode xmlNode_child = null;
            string str_ResponseXml = null;
            XmlNode xmlNode_NextChild = null;
            XPathDocument xPathDoc_ConfigDoc = null;
            XPathNavigator xPathNavigator_ComponentFacetNode = null;
            string str_ComponentSortColumn = null;
            string str_ComponentSortOrder = null;
            string str_AssetRShipName = null;

            try
            {
                doc_Temp = new XmlDocument();
                str_ReturnXML = null;
                if (!string.IsNullOrEmpty(str_FilterXML))
                {
                    doc_Temp.LoadXml(str_FilterXML);
                    xmlNode_RootNode = doc_Temp.DocumentElement;
                    xmlNode_child = xmlNode_RootNode.FirstChild;
                    // The next sibling is taken before removal, since a removed node no longer
                    // links to its siblings.
                    for (; xmlNode_child != null; xmlNode_child = xmlNode_NextChild)
                    {
                        xmlNode_NextChild = xmlNode_child.NextSibling;
                        // Every child of the filter root must have an EXPRESSIONVALUE element.
                        if (xmlNode_child.SelectSingleNode("EXPRESSIONVALUE").InnerText.ToUpper() == "ALL")
                        {
                            xmlNode_RootNode.RemoveChild(xmlNode_child);
                        }
                    }
                    // The caller gets the trimmed filter back through the ref parameter.
                    str_FilterXML = doc_Temp.OuterXml;

                    xPathDoc_ConfigDoc = new XPathDocument(new StringReader(str_ComponentFormConfigXml));
                    xPathNavigator_ComponentFacetNode = xPathDoc_ConfigDoc.CreateNavigator().SelectSingleNode("Form/RELATEDFACETS/FACET[@RELATIONSHIPNAME='" + str_ComponentRShipName + "' and @IsSeries='YES']");
                    if (xPathNavigator_ComponentFacetNode != null)
                    {
                        str_ComponentSortColumn = xPathNavigator_ComponentFacetNode.GetAttribute("SORTCOLUMN", "");
                        str_ComponentSortOrder = xPathNavigator_ComponentFacetNode.GetAttribute("SORTORDER", "");

                        XPathNavigator xPathNavigator_ComponentAssetDigitalAssetNode = xPathNavigator_ComponentFacetNode.SelectSingleNode("RELATEDENTITIES/ENTITY[@TYPENAME='DIGITALASSET']");
                        if (xPathNavigator_ComponentAssetDigitalAssetNode != null)
                        {
                            str_AssetRShipName = xPathNavigator_ComponentAssetDigitalAssetNode.GetAttribute("RELATIONSHIPNAME", "");
                        }
                    }
                    // null for the task-or-deliverable argument leaves out the locked-on date and
                    // locked-by users, as for tasks.
                    str_ResponseXml = GetComponentFacetData(DeliverableID, str_ComponentRShipName, null, str_ComponentSortColumn, str_ComponentSortOrder, str_AssetRShipName, str_FilterXML, out str_ReturnXML, SearchXML);
                }
                return str_ResponseXml;
            }
            catch (Exception Ex)
            {
                throw Ex;
            }
        }
        #endregion common Facet for task and deliverable

        #region Component selection from Checkbox

        /// <summary>
        /// Service pass-through for selecting component files, with the same URL handling and error
        /// as MergeComponentsPreviewFiles.
        /// </summary>
        public string SelectComponentsFiles_MF(string str_ProcessID, string str_SelectedIDs, string str_ComponentAssetRShipName, string str_AssetFilterList, out bool bool_ExpiredAssetExists)
        {
            string str_webServiceURL = null;
            string str_ReturnXML = null;
            try
            {
                bool_ExpiredAssetExists = false;
                str_webServiceURL = GetWebServiceURL("ALMarketingWorkBenchWS");
                if (!string.IsNullOrEmpty(str_webServiceURL))
                {
                    ALMktWorkbenchWSObj.Url = str_webServiceURL;
                    str_ReturnXML = ALMktWorkbenchWSObj.SelectComponentsFiles_MF(str_ProcessID, str_SelectedIDs, str_ComponentAssetRShipName, str_AssetFilterList, out bool_ExpiredAssetExists);
                }
                else
                {
                    str_ReturnXML = ALSolutionCommon.PrepareErrorXML(Localization.GetString("ALErrorResource", TenantName, "ERR_MWB_Facade_WorkbenchServiceNotFound_Shared"));
                }
                return str_ReturnXML;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        #endregion
    }
}
