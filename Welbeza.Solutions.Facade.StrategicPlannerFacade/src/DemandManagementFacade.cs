/*
 * Manages demand data for the strategic planner: allocation writes go straight to the planner web
 * service, and lookups are built as SEARCH XML queries. The write methods set the shared proxy's
 * timeout to 40 minutes before calling, and that value stays on the proxy for any later call
 * through the same instance. The read methods each assemble a query naming a target entity,
 * selected fields, an optional sort, optional filters and nested RELATIONSHIP blocks for related
 * entities. Each query is run through SearchConfiguration.GetHierarchialData, which fills an
 * output XML string by ref. The read methods hand that output back through their own ref parameter
 * and return the search status string. Session values come from the base class and appear both in
 * the proxy header and in each query's SESSIONINFO element.
 */
using System;
using System.Text;

using Welbeza;
using Welbeza.Solutions.Facade.CommonFacade;

using Welbeza.WebServices.ALStrategicPlannerWS;

namespace Welbeza.Solutions.Facade.StrategicPlannerFacade
{
    public class DemandManagementFacade:BaseFacade
    {
        /// <summary>
        /// Identity header attached to the proxy once in the constructor and sent with every proxy
        /// call.
        /// </summary>
        ALServiceHeader RequestHeader;

        /// <summary>
        /// Null when GetWebServiceURL returns no address; the constructor then keeps the proxy's
        /// default Url.
        /// </summary>
        string PlannerWSURL;
        /// <summary>
        /// Shared proxy for the write methods; its Timeout is changed by those methods and is never
        /// reset.
        /// </summary>
        ALStrategicPlannerWS PlannerServiceObj;
        SearchConfiguration SearchConfigObj;
        ALCommon ALCommonObj;

        #region Constructor
        /// <summary>
        /// Unlike the other planner facades, this one also passes SolutionName to the base
        /// constructor.
        /// </summary>
        public DemandManagementFacade(string SessionID, string UserID, string TenantName, string CurrentLanguage, string SolutionName)  : base(SessionID, UserID, TenantName, CurrentLanguage, SolutionName)
        {
            RequestHeader = new ALServiceHeader();
            // Non-numeric SessionID or UserID text makes Convert.ToUInt64 throw, so construction
            // fails before any service call.
            RequestHeader.SessionID = Convert.ToUInt64(SessionID);
            RequestHeader.TenantName = TenantName;
            RequestHeader.UserID = Convert.ToUInt64(UserID);
            RequestHeader.Language = CurrentLanguage;
            PlannerWSURL = GetWebServiceURL("ALStrategicPlannerWS");

            PlannerServiceObj = new ALStrategicPlannerWS();
            if (PlannerWSURL != null)
                PlannerServiceObj.Url = PlannerWSURL;

            PlannerServiceObj.ALServiceHeaderValue = RequestHeader;
            // Built from the same four session values the read methods use when they create their
            // own local SearchConfiguration.
            SearchConfigObj = new SearchConfiguration(SessionID, UserID, TenantName, CurrentLanguage);
            ALCommonObj = new ALCommon();
        }
        #endregion

        #region AllocateResources
        /// <summary>
        /// Sends the allocation XML to the service as-is and returns the service's status string;
        /// no validation happens here.
        /// </summary>
        public string AllocateResources(string AllocationXML)
        {
            string strReturn = null;
            try
            {
                // Set maximum Web Service Timeout to 40 Minutes
                PlannerServiceObj.Timeout = 2400000;

                // The 2,400,000 ms timeout set just above is kept by the shared proxy, so later
                // proxy calls on this instance also wait up to 40 minutes.
                strReturn = PlannerServiceObj.AllocateResources(AllocationXML);
                return strReturn;
            }
            catch (Exception e)
            {
                throw e;
            }
        }
        #endregion

        #region DeleteResources
        /// <summary>
        /// Both the selected IDs string and the activity ID string are forwarded unchanged; their
        /// format is set by the service contract.
        /// </summary>
        public string DeleteResources(string str_SelectedIDs, string str_MAID)
        {
            string strReturn = null;
            try
            {
                // Set maximum Web Service Timeout to 40 Minutes
                PlannerServiceObj.Timeout = 2400000;

                strReturn = PlannerServiceObj.DeleteResources(str_SelectedIDs, str_MAID);                
                return strReturn;
            }
            catch (Exception e)
            {
                throw e;
            }
        }
        #endregion

        #region UpdateAllocation
        /// <summary>
        /// Forwards a whole collection of allocations in one XML string, so one call can change
        /// several allocations under the same long timeout.
        /// </summary>
        public string UpdateAllocation(string str_AllocationCollectionXML)
        {
            string strReturn = null;
            try
            {
                // Set maximum Web Service Timeout to 40 Minutes
                PlannerServiceObj.Timeout = 2400000;


                strReturn = PlannerServiceObj.UpdateAllocation(str_AllocationCollectionXML);                
                return strReturn;
            }
            catch (Exception e)
            {
                throw e;
            }
        }
        #endregion

        #region GetResources
        /// <summary>
        /// Returns every resource category visible to the search, sorted by name, together with the
        /// resource definitions under each category. No filter is applied, so the result covers all
        /// categories the search returns for this session. The caller's XML is replaced with the
        /// search output, and the search status string is returned.
        /// </summary>
        public string GetResources(ref string str_ResourcesXML)
        {
            // This local hides the SearchConfigObj field; the method uses a fresh instance built
            // from the base-class session values.
            SearchConfiguration SearchConfigObj = null;
            string SearchOutputXML = null;
            System.Text.StringBuilder GetResourcesInputXML = null;
            string strReturn = null;

            try
            {
                GetResourcesInputXML = new System.Text.StringBuilder();
                // Query header: target RESOURCECAT as an ENTITY, AUTHORIZATIONREQUIRED set to True
                // and SEARCHALLFACETS set to False. Verbatim strings keep their indentation, so
                // the query text contains whitespace between elements.
                GetResourcesInputXML.Append(@"<SEARCH>
                                                <TARGETOBJECT>RESOURCECAT</TARGETOBJECT>
                                                <TARGETOBJECTTYPE>ENTITY</TARGETOBJECTTYPE>
                                                <SEARCHALLFACETS>False</SEARCHALLFACETS>
                                                <AUTHORIZATIONREQUIRED>True</AUTHORIZATIONREQUIRED>");
                // Session values go into single-quoted attributes; AppendFormat is used here and
                // not for the static parts, which hold no placeholders.
                GetResourcesInputXML.AppendFormat("<SESSIONINFO SessionID='{0}' UserID='{1}' TenantName='{2}' Language='{3}' />", this.SessionID, this.UserID, this.TenantName, this.CurrentLanguage);
                // Selects category id, name, level and path, sorts ascending by RESOURCECATNAME,
                // and nests the RESOURCECAT_RESOURCE relationship to return each category's
                // resource definitions with their id, name and ISUNKNOWNRESOURCE flag.
                GetResourcesInputXML.Append(@"<TARGETENTITY>
                                                        <SELECTLIST>
                                                            <EXPRESSION>
					                                                <FIELDNAME>RESOURCECATID</FIELDNAME>
					                                                <ALIAS>RESOURCECATID</ALIAS>
			                                                </EXPRESSION>
			                                                <EXPRESSION>
					                                                <FIELDNAME>RESOURCECATNAME</FIELDNAME>
					                                                <ALIAS>RESOURCECATNAME</ALIAS>
			                                                </EXPRESSION>
			                                                <EXPRESSION>
					                                                <FIELDNAME>RESCATLEVEL</FIELDNAME>
					                                                <ALIAS>RESCATLEVEL</ALIAS>
			                                                </EXPRESSION>
			                                                <EXPRESSION>
					                                                <FIELDNAME>RESCATPATH</FIELDNAME>
					                                                <ALIAS>RESCATPATH</ALIAS>
			                                                </EXPRESSION>
		                                                </SELECTLIST>
                                                            <SORTLIST>
					                                            <SORTEXPRESSION>
						                                            <SORTSEQUENCE>1</SORTSEQUENCE>
						                                            <SORTORDER>ASC</SORTORDER>
						                                            <COLUMNNAME>RESOURCECATNAME</COLUMNNAME>
					                                            </SORTEXPRESSION>
				                                            </SORTLIST>
                                                        <RELATIONSHIP NAME='RESOURCECAT_RESOURCE'>
                                                            <SELECTLIST>
                                                                <EXPRESSION>
					                                                    <FIELDNAME>RESOURCEDEFID</FIELDNAME>
					                                                    <ALIAS>RESOURCEDEFID</ALIAS>
			                                                    </EXPRESSION>
			                                                    <EXPRESSION>
					                                                    <FIELDNAME>RESDEFNAME</FIELDNAME>
					                                                    <ALIAS>RESDEFNAME</ALIAS>
			                                                    </EXPRESSION>
			                                                    <EXPRESSION>
					                                                    <FIELDNAME>ISUNKNOWNRESOURCE</FIELDNAME>
					                                                    <ALIAS>ISUNKNOWNRESOURCE</ALIAS>
			                                                    </EXPRESSION>
		                                                    </SELECTLIST>
                                                        </RELATIONSHIP>
                                                    </TARGETENTITY>
                                            </SEARCH>");


                SearchConfigObj = new SearchConfiguration(SessionID, UserID, TenantName, CurrentLanguage);
                // GetHierarchialData fills SearchOutputXML through its ref argument and returns
                // the status string that this method passes back.
                strReturn = SearchConfigObj.GetHierarchialData(GetResourcesInputXML.ToString(), ref SearchOutputXML);

                // Copied to the caller whatever the returned status is, so callers should check
                // the return value before trusting the XML.
                str_ResourcesXML = SearchOutputXML;

                return strReturn;
            }
            catch (Exception e)
            {
                throw e;
            }
        }
        #endregion

        #region GetResourceCategory
        /// <summary>
        /// Looks up one resource definition by ID and returns its details. It also returns its link
        /// to one category (category id, path, units of measure) and one allocation (from date, to
        /// date, percentage). The three ID arguments each filter a different level of the query:
        /// the resource definition, the RESOURCECAT_RESOURCE relationship and the
        /// RESOURCEDEFALLOCATION relationship.
        /// </summary>
        public string GetResourceCategory(string str_SelectedResourceID, string str_ResourceCatID, string str_ResourceAllocationID, ref string str_ResourceCategoryXML)
        {
            // Local instance, as in GetResources; the field of the same name is not used here.
            SearchConfiguration SearchConfigObj = null;
            string SearchOutputXML = null;
            System.Text.StringBuilder GetResourcesInputXML = null;
            string strReturn = null;

            try
            {
                GetResourcesInputXML = new System.Text.StringBuilder();
                // Same header as GetResources, but the target entity is RESOURCEDEF.
                GetResourcesInputXML.Append(@"<SEARCH>
                                                <TARGETOBJECT>RESOURCEDEF</TARGETOBJECT>
                                                <TARGETOBJECTTYPE>ENTITY</TARGETOBJECTTYPE>
                                                <SEARCHALLFACETS>False</SEARCHALLFACETS>
                                                <AUTHORIZATIONREQUIRED>True</AUTHORIZATIONREQUIRED>");
                GetResourcesInputXML.AppendFormat("<SESSIONINFO SessionID='{0}' UserID='{1}' TenantName='{2}' Language='{3}' />", this.SessionID, this.UserID, this.TenantName, this.CurrentLanguage);
                // Selects the resource definition's descriptive fields (name, description,
                // country, skill level, external flag, rate, unknown flag), sorted ascending by
                // RESDEFNAME.
                GetResourcesInputXML.Append(@"<TARGETENTITY>
                                                <SELECTLIST>
                                                    <EXPRESSION>
					                                        <FIELDNAME>RESOURCEDEFID</FIELDNAME>
					                                        <ALIAS>RESOURCEDEFID</ALIAS>
			                                        </EXPRESSION>
			                                        <EXPRESSION>
					                                        <FIELDNAME>RESDEFNAME</FIELDNAME>
					                                        <ALIAS>RESDEFNAME</ALIAS>
			                                        </EXPRESSION>
			                                        <EXPRESSION>
					                                        <FIELDNAME>DESCRIPTION</FIELDNAME>
					                                        <ALIAS>DESCRIPTION</ALIAS>
			                                        </EXPRESSION>
                                                    <EXPRESSION>
					                                        <FIELDNAME>COUNTRY</FIELDNAME>
					                                        <ALIAS>COUNTRY</ALIAS>
			                                        </EXPRESSION>
                                                    <EXPRESSION>
					                                        <FIELDNAME>SKILLLEVEL</FIELDNAME>
					                                        <ALIAS>SKILLLEVEL</ALIAS>
			                                        </EXPRESSION>
                                                    <EXPRESSION>
					                                        <FIELDNAME>ISEXTERNAL</FIELDNAME>
					                                        <ALIAS>ISEXTERNAL</ALIAS>
			                                        </EXPRESSION>
                                                    <EXPRESSION>
					                                        <FIELDNAME>RATE</FIELDNAME>
					                                        <ALIAS>RATE</ALIAS>
			                                        </EXPRESSION>
			                                        <EXPRESSION>
					                                        <FIELDNAME>ISUNKNOWNRESOURCE</FIELDNAME>
					                                        <ALIAS>ISUNKNOWNRESOURCE</ALIAS>
			                                        </EXPRESSION>
		                                        </SELECTLIST>
                                                <SORTLIST>
					                                <SORTEXPRESSION>
						                                <SORTSEQUENCE>1</SORTSEQUENCE>
						                                <SORTORDER>ASC</SORTORDER>
						                                <COLUMNNAME>RESDEFNAME</COLUMNNAME>
					                                </SORTEXPRESSION>
				                                </SORTLIST>");
                // Placeholders {0}, {1} and {2} take the escaped resource, category and allocation
                // IDs in that order. SecurityElement.Escape turns <, >, &, " and ' into entities,
                // so for example "A&B" is inserted as "A&amp;B" and cannot break the element
                // structure. A null argument escapes to null, and AppendFormat then writes an
                // empty EXPRESSIONVALUE. Any literal brace added to this template would have to be
                // doubled, or AppendFormat throws FormatException.
                GetResourcesInputXML.AppendFormat(@"<FILTERLIST>
                                                    <FILTER>
						                                <FILTERID>1</FILTERID>
						                                <EXPRESSION>RESOURCEDEFID</EXPRESSION>
						                                <OPERATOR>EQUALTO</OPERATOR>
						                                <EXPRESSIONVALUE>{0}</EXPRESSIONVALUE>				                                
					                                </FILTER>
                                                </FILTERLIST>
                                                <RELATIONSHIP NAME='RESOURCECAT_RESOURCE'>
                                                    <SELECTLIST>
                                                        <EXPRESSION>
					                                            <FIELDNAME>RESOURCECATID</FIELDNAME>
					                                            <ALIAS>RESOURCECATID</ALIAS>
			                                            </EXPRESSION>
	                                                    <EXPRESSION>
							                                <FIELDNAME>RESCATPATH</FIELDNAME>
							                                <ALIAS>RESCATPATH</ALIAS>
						                                </EXPRESSION>
                                                        <EXPRESSION>
					                                            <FIELDNAME>UNITSOFMEASURE</FIELDNAME>
					                                            <ALIAS>UNITSOFMEASURE</ALIAS>
			                                            </EXPRESSION>
		                                            </SELECTLIST>
                                                         <FILTERLIST>
                                                            <FILTER>
					                                                <FILTERID>1</FILTERID>
					                                                <EXPRESSION>RESOURCECATID</EXPRESSION>
					                                                <OPERATOR>EQUALTO</OPERATOR>
					                                                <EXPRESSIONVALUE>{1}</EXPRESSIONVALUE>				                                
				                                                </FILTER>
                                                        </FILTERLIST>
                                                </RELATIONSHIP>
                                                <RELATIONSHIP NAME='RESOURCEDEFALLOCATION'>
                                                    <SELECTLIST>
                                                        <EXPRESSION>
					                                            <FIELDNAME>FROMDATE</FIELDNAME>
					                                            <ALIAS>FROMDATE</ALIAS>
			                                            </EXPRESSION>
	                                                    <EXPRESSION>
							                                <FIELDNAME>TODATE</FIELDNAME>
							                                <ALIAS>TODATE</ALIAS>
						                                </EXPRESSION>
                                                        <EXPRESSION>
					                                            <FIELDNAME>PERCENTAGEALLOCATION</FIELDNAME>
					                                            <ALIAS>PERCENTAGEALLOCATION</ALIAS>
			                                            </EXPRESSION>
		                                            </SELECTLIST>
                                                      <FILTERLIST>
                                                        <FILTER>
	                                                        <FILTERID>1</FILTERID>
	                                                        <EXPRESSION>ALLOCATIONID</EXPRESSION>
	                                                        <OPERATOR>EQUALTO</OPERATOR>
	                                                        <EXPRESSIONVALUE>{2}</EXPRESSIONVALUE>				                                
                                                        </FILTER>
                                                     </FILTERLIST>
                                                </RELATIONSHIP>
                                            </TARGETENTITY>
                                        </SEARCH>", System.Security.SecurityElement.Escape(str_SelectedResourceID), System.Security.SecurityElement.Escape(str_ResourceCatID), System.Security.SecurityElement.Escape(str_ResourceAllocationID));

                SearchConfigObj = new SearchConfiguration(SessionID, UserID, TenantName, CurrentLanguage);
                // Same ref output pattern as GetResources: the output string is filled by the
                // search and then copied to the caller below.
                strReturn = SearchConfigObj.GetHierarchialData(GetResourcesInputXML.ToString(), ref SearchOutputXML);

                str_ResourceCategoryXML = SearchOutputXML;

                return strReturn;
            }
            catch (Exception e)
            {
                throw e;
            }
        }
        #endregion

        #region GetAssignedResourcesForMA
        /// <summary>
        /// Returns one marketing activity chosen by ID, with its allocations (id, dates,
        /// percentage, category id). Under each allocation it gives the assigned resource
        /// definitions (id and name), nested two relationships deep. Unlike the other read methods,
        /// the caller's ref string goes straight to the search, and the return sits after the try
        /// block.
        /// </summary>
        public string GetAssignedResourcesForMA(string str_MAID, ref string str_SearchOutputXML)
        {
            string strReturn = null;
            // StringBuilder resolves through the System.Text using directive; the other read
            // methods spell out the full name.
            StringBuilder GetAssignedResourcesInputXML = null;
            SearchConfiguration SearchConfigObj = null;

            try
            {

                // The 5000-character capacity only presizes the buffer; it grows if the query gets
                // longer.
                GetAssignedResourcesInputXML = new StringBuilder(5000);

                GetAssignedResourcesInputXML.Append("<SEARCH>");
                GetAssignedResourcesInputXML.Append("<TARGETOBJECT>MARKETINGACTIVITY</TARGETOBJECT>");
                GetAssignedResourcesInputXML.Append("<TARGETOBJECTTYPE>ENTITY</TARGETOBJECTTYPE>");
                GetAssignedResourcesInputXML.Append("<SEARCHALLFACETS>False</SEARCHALLFACETS>");
                GetAssignedResourcesInputXML.Append("<AUTHORIZATIONREQUIRED>True</AUTHORIZATIONREQUIRED>");
                // Same SESSIONINFO layout as the other read methods, taken from the base-class
                // session properties.
                GetAssignedResourcesInputXML.AppendFormat("<SESSIONINFO SessionID='{0}' UserID='{1}' TenantName='{2}' Language='{3}'/>", this.SessionID, this.UserID, this.TenantName, this.CurrentLanguage);
                GetAssignedResourcesInputXML.Append("<TARGETENTITY>");

                // The single placeholder {0} takes the escaped activity ID. The filter is
                // case-insensitive, and the RESOURCEDEFALLOCATION relationship is nested inside
                // MARKETINGACTIVITY_ALLOCATION, so resource definitions are reached through each
                // allocation.
                GetAssignedResourcesInputXML.AppendFormat(@"<SELECTLIST>
			                                                <EXPRESSION>
				                                                <FIELDNAME>MARKETINGACTIVITYID</FIELDNAME>
				                                                <ALIAS>MARKETINGACTIVITYID</ALIAS>
			                                                </EXPRESSION>			
		                                                </SELECTLIST>
                                                        <FILTERLIST>
			                                                <FILTER>
				                                                <FILTERID>1</FILTERID>
				                                                <EXPRESSION>MARKETINGACTIVITYID</EXPRESSION>
				                                                <OPERATOR>EQUALTO</OPERATOR>
				                                                <EXPRESSIONVALUE>{0}</EXPRESSIONVALUE>
				                                                <ISCASESENSITIVE>False</ISCASESENSITIVE>
			                                                </FILTER>
		                                                </FILTERLIST>
                                                        <RELATIONSHIP NAME='MARKETINGACTIVITY_ALLOCATION'>
                                                              <SELECTLIST>
			                                                        <EXPRESSION>
				                                                        <FIELDNAME>ALLOCATIONID</FIELDNAME>
				                                                        <ALIAS>ALLOCATIONID</ALIAS>
			                                                        </EXPRESSION>
                                                                    <EXPRESSION>
				                                                        <FIELDNAME>FROMDATE</FIELDNAME>
				                                                        <ALIAS>FROMDATE</ALIAS>
			                                                        </EXPRESSION>	
			                                                        <EXPRESSION>
				                                                        <FIELDNAME>TODATE</FIELDNAME>
				                                                        <ALIAS>TODATE</ALIAS>
			                                                        </EXPRESSION>
                                                                    <EXPRESSION>
				                                                        <FIELDNAME>PERCENTAGEALLOCATION</FIELDNAME>
				                                                        <ALIAS>PERCENTAGEALLOCATION</ALIAS>
			                                                        </EXPRESSION>
                                                                    <EXPRESSION>
				                                                        <FIELDNAME>RESOURCECATID</FIELDNAME>
				                                                        <ALIAS>RESOURCECATID</ALIAS>
			                                                        </EXPRESSION>			                                           
		                                                        </SELECTLIST>
			                                                <RELATIONSHIP NAME='RESOURCEDEFALLOCATION'>
                                                                    <SELECTLIST>
			                                                            <EXPRESSION>
				                                                            <FIELDNAME>RESOURCEDEFID</FIELDNAME>
				                                                            <ALIAS>RESOURCEDEFID</ALIAS>
			                                                            </EXPRESSION>
                                                                        <EXPRESSION>
				                                                            <FIELDNAME>RESDEFNAME</FIELDNAME>
				                                                            <ALIAS>RESDEFNAME</ALIAS>
			                                                            </EXPRESSION>			                                           
		                                                            </SELECTLIST>
			                                                </RELATIONSHIP>
		                                                </RELATIONSHIP>
                                                      </TARGETENTITY>
                                                   </SEARCH>", System.Security.SecurityElement.Escape(str_MAID));

                SearchConfigObj = new SearchConfiguration(SessionID, UserID, TenantName, CurrentLanguage);
                // str_SearchOutputXML is passed through by ref, so the caller's variable is
                // overwritten directly by the search output.
                strReturn = SearchConfigObj.GetHierarchialData(GetAssignedResourcesInputXML.ToString(), ref str_SearchOutputXML);
            }
            catch (Exception e)
            {
                throw e;
            }
            // Reached only when no exception was thrown; the value is the search status string.
            return strReturn;
        }
        #endregion
    }
}
