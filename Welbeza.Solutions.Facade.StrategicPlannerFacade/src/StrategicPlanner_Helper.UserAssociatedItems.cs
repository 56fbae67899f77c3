using System;
using System.IO;
using Welbeza.Solutions.Facade.CommonFacade;
using System.Collections;
using System.Xml;
using System.Xml.XPath;
using System.Text;
using System.Data;

namespace Welbeza.Solutions.Facade.StrategicPlannerFacade
{
    /// <summary>
    /// Description of StrategicPlanning Facade class.
    /// </summary>
    public partial class StrategicPlanner_Helper : BaseFacade
    {
        /// <summary>
        /// Which shape comes back depends on str_SearchItem, matched case-sensitively against
        /// BUUNIVERSE, BUSINESSUNIT, COSTCENTER, COSTCATEGORY and VENDORS; a null value throws
        /// NullReferenceException at the first Equals call. b_BUUniverseRequired chooses between
        /// the scoped and the flat query, str_FilterXML is read only for VENDORS, and
        /// str_SolutionConfigPath is only handed on to CheckForCompleteAccess. When the search call
        /// returns anything other than null, the method returns null.
        /// </summary>
        public StringBuilder FetchUserAssociatedItems(string str_SearchItem, bool b_BUUniverseRequired, string str_FilterXML, string str_SolutionConfigPath)
        {

            // The search object is built from the base facade's session values, the same
            // SessionID, UserID, TenantName and CurrentLanguage that are written into every
            // SESSIONINFO element below.
            SearchConfiguration oSearchConfiguration = null;
            StringBuilder oSearchQuery = null;
            // strKeyXml is filled by GetHierarchialData through its ref parameter and is the only
            // source of result records. strResult is that call's own return value and decides
            // whether any parsing happens.
            string strKeyXml = null;
            string strResult = null;
            // oItemsList collects the ids already emitted within one branch, and blnIsItemTaken
            // holds AddToList's answer for the node being visited.
            ArrayList oItemsList = null;
            bool blnIsItemTaken = false;
            XPathDocument oXPathDoc = null;
            XPathNavigator oXPathNav = null;
            XPathNodeIterator oXPathItr = null;
            // oStrFilterXml holds the FilterValueList, oStrXml the VENDORSCOLLECTION and oStrXmlID
            // the comma-separated business unit ids. Only one of them is returned per call.
            StringBuilder oStrFilterXml = null;
            StringBuilder oStrXml = null;
            StringBuilder oStrXmlID = null;
            // Both flags are outputs of CheckForCompleteAccess, passed by ref and starting as
            // false, so they turn true only if that call sets them.
            bool blnHasCompleteAccess = false;
            bool blnBUUniverseModel = false;

            try
            {
                // The capacity of 100 is only a starting size; the builder grows for the much
                // longer XML appended below.
                oSearchQuery = new StringBuilder(100);
                // For VENDORS the filter is validated before anything else, so malformed filter
                // markup fails with ArgumentException before the search object is created or
                // access is checked. The other items skip the check because their queries never
                // embed str_FilterXML.
                if (str_SearchItem.Equals("VENDORS"))
                {
                    EnsureFilterListContent(str_FilterXML);
                }
                oSearchConfiguration = new SearchConfiguration(SessionID, UserID, TenantName, CurrentLanguage);
                // This call must stay ahead of the first read of b_BUUniverseRequired, because its
                // results can clear that flag.
                CheckForCompleteAccess(str_SolutionConfigPath, UserID, ref blnHasCompleteAccess, ref blnBUUniverseModel);
                if (blnHasCompleteAccess)
                {
                    // Scoping is dropped only when both flags come back true. Example: the caller
                    // passes true and the access check yields (true, true), so the flat query is
                    // used; with (true, false) the scoped query stays. The parameter itself is
                    // overwritten, so the parsing step further down also takes the flat path and
                    // looks for the collection-shaped XML that the flat query returns.
                    if (blnBUUniverseModel) { b_BUUniverseRequired = false; }
                   
                }
                // The scoped query targets the USER entity filtered to the current user's id and
                // opens a BUUNIVERSE_USER relationship that is left unclosed here. The blocks
                // below insert the item-specific content inside it, and the append that follows
                // them closes it before the group path starts.
                if (b_BUUniverseRequired)
                {


                    // AppendFormat fills {0} to {3} from the session values. UserID fills both the
                    // SESSIONINFO attribute and the EXPRESSIONVALUE of the USERID filter, so only
                    // the calling user's row is the starting point of the search.
                    oSearchQuery.AppendFormat(@"<SEARCH>
                                                    <TARGETOBJECT>USER</TARGETOBJECT>
                                                    <AUTHORIZATIONREQUIRED>FALSE</AUTHORIZATIONREQUIRED>
                                                    <TARGETOBJECTTYPE>ENTITY</TARGETOBJECTTYPE>
                                                    <SESSIONINFO Language='{0}' TenantName='{1}' UserID='{2}' SessionID='{3}'/>
                                                    <TARGETENTITY>
                                                        <PRIVILEGENAME>READ</PRIVILEGENAME>
                                                            <SELECTLIST>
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
                                                                    <EXPRESSIONVALUE>{2}</EXPRESSIONVALUE>
                                                                    <ISCASESENSITIVE>False</ISCASESENSITIVE>
                                                                </FILTER>
                                                            </FILTERLIST>
                                                            <RELATIONSHIP NAME='BUUNIVERSE_USER'>", CurrentLanguage, TenantName, UserID, SessionID);

                    // BUUNIVERSE and BUSINESSUNIT place a SELECTLIST directly in the
                    // BUUNIVERSE_USER relationship. The other three items add a nested
                    // relationship instead, and a value matching none of them adds nothing here.
                    if (str_SearchItem.Equals("BUUNIVERSE"))
                    {
                        // The literal has no braces, so AppendFormat copies it unchanged; braces
                        // added to this text later would have to be doubled as {{ and }}.
                        oSearchQuery.AppendFormat(@"<SELECTLIST>
		                                                       <EXPRESSION>
                                                                		<FIELDNAME>USERID</FIELDNAME>
                                                                		<ALIAS>USERID</ALIAS>
                                                                    </EXPRESSION>
                                                                </SELECTLIST>");
                    }
                    else if (str_SearchItem.Equals("BUSINESSUNIT"))
                    {
                        oSearchQuery.AppendFormat(@"<SELECTLIST>
			                                                        <EXPRESSION>
				                                                        <FIELDNAME>BUSINESSUNITID</FIELDNAME>
				                                                        <ALIAS>BUSINESSUNITID</ALIAS>
			                                                        </EXPRESSION>			                                            
		                                                        </SELECTLIST>");
                    }

                    // These checks are separate if statements rather than else-if. The compared
                    // strings are distinct, so at most one of the item blocks runs for a given
                    // str_SearchItem.
                    if(str_SearchItem.Equals("COSTCENTER"))
                    {
                         // Asks for the cost center id and NAME, sorted ascending by NAME. The
                         // parsing step reads COSTCENTERSID and NAME from COSTCENTERS nodes under
                         // BUSINESSUNIT_COSTCENTERS, so renaming a field or alias here needs the
                         // same change there and in the group-path copy below.
                         oSearchQuery.Append(@"<RELATIONSHIP NAME='BUSINESSUNIT_COSTCENTERS'>
                                                                                                                <SELECTLIST>
			                                                                                                        <EXPRESSION>
				                                                                                                        <FIELDNAME>COSTCENTERSID</FIELDNAME>
				                                                                                                        <ALIAS>COSTCENTERSID</ALIAS>
			                                                                                                        </EXPRESSION>
                                                                                                                    <EXPRESSION>
				                                                                                                        <FIELDNAME>NAME</FIELDNAME>
				                                                                                                        <ALIAS>NAME</ALIAS>
			                                                                                                        </EXPRESSION>		                                            
		                                                                                                        </SELECTLIST>
                                                                                                                <SORTLIST>
                                                                                                                    <SORTEXPRESSION>
                                                                                                                        <SORTSEQUENCE>1</SORTSEQUENCE>
                                                                                                                        <SORTORDER>ASC</SORTORDER>
                                                                                                                        <COLUMNNAME>NAME</COLUMNNAME>
                                                                                                                    </SORTEXPRESSION>
                                                                                                                </SORTLIST> 
                                                                                                            </RELATIONSHIP>");
                    }                

                    if(str_SearchItem.Equals("COSTCATEGORY"))
                    {
                        // Same shape as the cost center block, for BUSINESSUNIT_COSTCATEGORY. Its
                        // fields feed the COSTCATEGORYID and NAME reads in the parsing step.
                        oSearchQuery.Append(@"<RELATIONSHIP NAME='BUSINESSUNIT_COSTCATEGORY'>
                                                                                                        <SELECTLIST>
			                                                                                                <EXPRESSION>
				                                                                                                <FIELDNAME>COSTCATEGORYID</FIELDNAME>
				                                                                                                <ALIAS>COSTCATEGORYID</ALIAS>
			                                                                                                </EXPRESSION>
                                                                                                            <EXPRESSION>
				                                                                                                <FIELDNAME>NAME</FIELDNAME>
				                                                                                                <ALIAS>NAME</ALIAS>
			                                                                                                </EXPRESSION>		                                            
		                                                                                                </SELECTLIST>
                                                                                                        <SORTLIST>
                                                                                                            <SORTEXPRESSION>
                                                                                                                <SORTSEQUENCE>1</SORTSEQUENCE>
                                                                                                                <SORTORDER>ASC</SORTORDER>
                                                                                                                <COLUMNNAME>NAME</COLUMNNAME>
                                                                                                            </SORTEXPRESSION>
                                                                                                        </SORTLIST> 
                                                                                                    </RELATIONSHIP>");
                    } 
                    if(str_SearchItem.Equals("VENDORS"))
                    {                        

                        // str_FilterXML is inserted verbatim as the body of FILTERLIST, after
                        // EnsureFilterListContent has confirmed that it parses inside such an
                        // element. A null or empty filter gives an empty FILTERLIST, because a
                        // null format argument is written as empty text.
                        oSearchQuery.AppendFormat(@"<RELATIONSHIP NAME='BUSINESSUNIT_VENDORS'>
                                                                                                      <SELECTLIST>
                                                                                                        <EXPRESSION>
                                                                                                           <FIELDNAME>NAME</FIELDNAME>
                                                                                                           <ALIAS>NAME</ALIAS>
                                                                                                        </EXPRESSION>
                                                                                                        <EXPRESSION>
                                                                                                            <FIELDNAME>DESCRIPTION</FIELDNAME>
                                                                                                            <ALIAS>DESCRIPTION</ALIAS>
                                                                                                        </EXPRESSION>
                                                                                                        <EXPRESSION>
                                                                                                            <FIELDNAME>VENDORTYPE</FIELDNAME>
                                                                                                            <ALIAS>VENDORTYPE</ALIAS>
                                                                                                        </EXPRESSION>
                                                                                                        <EXPRESSION>
                                                                                                            <FIELDNAME>ISOBSOLETE</FIELDNAME>
                                                                                                            <ALIAS>ISOBSOLETE</ALIAS>
                                                                                                        </EXPRESSION>
                                                                                                      </SELECTLIST>
                                                                                                      <SORTLIST>
                                                                                                        <SORTEXPRESSION>
                                                                                                            <SORTSEQUENCE>1</SORTSEQUENCE>
                                                                                                            <SORTORDER>ASC</SORTORDER>
                                                                                                            <COLUMNNAME>NAME</COLUMNNAME>
                                                                                                         </SORTEXPRESSION>
                                                                                                       </SORTLIST>
                                                                                                       <FILTERLIST>{0}</FILTERLIST>
                                                                                                   </RELATIONSHIP>", str_FilterXML);
		            
                    }

                    // Closes BUUNIVERSE_USER and opens a second path from the same user: through
                    // GROUP_MEMBERUSER, restricted by ISDELETED equal to 0, into BUUNIVERSE_GROUP.
                    // Both of these stay open until the final append of this branch.
                    oSearchQuery.Append(@"</RELATIONSHIP>
                                                    <RELATIONSHIP NAME='GROUP_MEMBERUSER'>
                                                        <FILTERLIST>
                                                            <FILTER>
                                                                <FILTERID>1</FILTERID>
                                                                <EXPRESSION>ISDELETED</EXPRESSION>
                                                                <OPERATOR>EQUALTO</OPERATOR>
                                                                <EXPRESSIONVALUE>0</EXPRESSIONVALUE>
                                                                <ISCASESENSITIVE>False</ISCASESENSITIVE>
                                                            </FILTER>
                                                        </FILTERLIST>
                                                        <RELATIONSHIP NAME='BUUNIVERSE_GROUP'>");
                    // The group path repeats the item-specific content, so items reachable through
                    // a group are found as well as those linked to the user. BUUNIVERSE selects
                    // GROUPID here where the user path selected USERID.
                    if (str_SearchItem.Equals("BUUNIVERSE"))
                    {
                        oSearchQuery.AppendFormat(@"<SELECTLIST>
                                                                	                   <EXPRESSION>
                                                                		<FIELDNAME>GROUPID</FIELDNAME>
                                                                		<ALIAS>GROUPID</ALIAS>
                                                                    </EXPRESSION>    				                                            
                                                                		                       </SELECTLIST>");
                    }
                    else if (str_SearchItem.Equals("BUSINESSUNIT"))
                    {
                        // Plain Append is used here because the text needs no placeholders; the
                        // business unit id is selected under the same alias as on the user path.
                        oSearchQuery.Append(@"<SELECTLIST>
			                                                                                <EXPRESSION>
                                                                                                <FIELDNAME>BUSINESSUNITID</FIELDNAME>
				                                                                                <ALIAS>BUSINESSUNITID</ALIAS>
			                                                                                </EXPRESSION>			                                            
		                                                                                 </SELECTLIST>");
                    }

                    // Copy of the cost center relationship for the group path. Keep its fields
                    // identical to the first copy, because a single XPath in the parsing step
                    // reads nodes from both paths.
                    if (str_SearchItem.Equals("COSTCENTER"))
                    {
                        oSearchQuery.Append(@"<RELATIONSHIP NAME='BUSINESSUNIT_COSTCENTERS'>
                                                                                                                <SELECTLIST>
			                                                                                                        <EXPRESSION>
				                                                                                                        <FIELDNAME>COSTCENTERSID</FIELDNAME>
				                                                                                                        <ALIAS>COSTCENTERSID</ALIAS>
			                                                                                                        </EXPRESSION>
                                                                                                                    <EXPRESSION>
				                                                                                                        <FIELDNAME>NAME</FIELDNAME>
				                                                                                                        <ALIAS>NAME</ALIAS>
			                                                                                                        </EXPRESSION>		                                            
		                                                                                                        </SELECTLIST>
                                                                                                                <SORTLIST>
                                                                                                                    <SORTEXPRESSION>
                                                                                                                        <SORTSEQUENCE>1</SORTSEQUENCE>
                                                                                                                        <SORTORDER>ASC</SORTORDER>
                                                                                                                        <COLUMNNAME>NAME</COLUMNNAME>
                                                                                                                    </SORTEXPRESSION>
                                                                                                                </SORTLIST> 
                                                                                                            </RELATIONSHIP>");
                    }                

                    // Copy of the cost category relationship for the group path, which must match
                    // the user-path copy for the same reason.
                    if(str_SearchItem.Equals("COSTCATEGORY"))
                    {
                        oSearchQuery.Append(@"<RELATIONSHIP NAME='BUSINESSUNIT_COSTCATEGORY'>
                                                                                                        <SELECTLIST>
			                                                                                                <EXPRESSION>
				                                                                                                <FIELDNAME>COSTCATEGORYID</FIELDNAME>
				                                                                                                <ALIAS>COSTCATEGORYID</ALIAS>
			                                                                                                </EXPRESSION>
                                                                                                            <EXPRESSION>
				                                                                                                <FIELDNAME>NAME</FIELDNAME>
				                                                                                                <ALIAS>NAME</ALIAS>
			                                                                                                </EXPRESSION>		                                            
		                                                                                                </SELECTLIST> 
                                                                                                         <SORTLIST>
                                                                                                            <SORTEXPRESSION>
                                                                                                                <SORTSEQUENCE>1</SORTSEQUENCE>
                                                                                                                <SORTORDER>ASC</SORTORDER>
                                                                                                                <COLUMNNAME>NAME</COLUMNNAME>
                                                                                                            </SORTEXPRESSION>
                                                                                                        </SORTLIST>
                                                                                                    </RELATIONSHIP>");
                    } 
                    // The filter is inserted a second time, so vendors reached through groups are
                    // filtered the same way as vendors reached directly.
                    if(str_SearchItem.Equals("VENDORS"))
                    {
                        oSearchQuery.AppendFormat(@"<RELATIONSHIP NAME='BUSINESSUNIT_VENDORS'>
                                                                                                    <SELECTLIST>
                                                                                                        <EXPRESSION>
                                                                                                           <FIELDNAME>NAME</FIELDNAME>
                                                                                                           <ALIAS>NAME</ALIAS>
                                                                                                        </EXPRESSION>
                                                                                                        <EXPRESSION>
                                                                                                            <FIELDNAME>DESCRIPTION</FIELDNAME>
                                                                                                            <ALIAS>DESCRIPTION</ALIAS>
                                                                                                        </EXPRESSION>
                                                                                                        <EXPRESSION>
                                                                                                            <FIELDNAME>VENDORTYPE</FIELDNAME>
                                                                                                            <ALIAS>VENDORTYPE</ALIAS>
                                                                                                        </EXPRESSION>
                                                                                                        <EXPRESSION>
                                                                                                            <FIELDNAME>ISOBSOLETE</FIELDNAME>
                                                                                                            <ALIAS>ISOBSOLETE</ALIAS>
                                                                                                        </EXPRESSION>
                                                                                                    </SELECTLIST>
                                                                                                    <SORTLIST>
                                                                                                        <SORTEXPRESSION>
                                                                                                            <SORTSEQUENCE>1</SORTSEQUENCE>
                                                                                                            <SORTORDER>ASC</SORTORDER>
                                                                                                            <COLUMNNAME>NAME</COLUMNNAME>
                                                                                                         </SORTEXPRESSION>
                                                                                                     </SORTLIST>
                                                                                                    <FILTERLIST>{0}</FILTERLIST>
                                                                                                  </RELATIONSHIP>", str_FilterXML);
		            
                    }

                    // Closes BUUNIVERSE_GROUP, GROUP_MEMBERUSER, TARGETENTITY and SEARCH, in that
                    // order, matching the elements left open above.
                    oSearchQuery.Append(@"</RELATIONSHIP>
                                                    </RELATIONSHIP>
                                                </TARGETENTITY>
                                            </SEARCH>");
                }
                else if (str_SearchItem.Equals("COSTCENTER"))
                {
                    // Flat queries target the item's entity directly with the READ privilege and
                    // no user filter in the request. The branches are else-if, so at most one
                    // runs; BUUNIVERSE or an unknown value leaves oSearchQuery empty, and that
                    // empty text is still passed to the search call.
                    oSearchQuery.AppendFormat(@"<SEARCH>
                                                    <TARGETOBJECT>COSTCENTERS</TARGETOBJECT>
                                                    <AUTHORIZATIONREQUIRED>FALSE</AUTHORIZATIONREQUIRED>
                                                    <TARGETOBJECTTYPE>ENTITY</TARGETOBJECTTYPE>
                                                    <SESSIONINFO Language='{0}' TenantName='{1}' UserID='{2}' SessionID='{3}'/>
                                                    <TARGETENTITY>
                                                        <PRIVILEGENAME>READ</PRIVILEGENAME>
                                                        <SELECTLIST>
                                                            <EXPRESSION>
				                                                <FIELDNAME>COSTCENTERSID</FIELDNAME>
				                                                <ALIAS>COSTCENTERSID</ALIAS>
			                                                </EXPRESSION>
                                                            <EXPRESSION>
				                                                <FIELDNAME>NAME</FIELDNAME>
				                                                <ALIAS>NAME</ALIAS>
			                                                </EXPRESSION>
                                                        </SELECTLIST>
                                                     </TARGETENTITY>
                                                  </SEARCH>", CurrentLanguage, TenantName, UserID, SessionID);

                }
                else if (str_SearchItem.Equals("COSTCATEGORY"))
                {
                    // Flat cost category query with the same id and NAME fields that the flat
                    // parsing step reads from COSTCATEGORYCOLLECTION.
                    oSearchQuery.AppendFormat(@"<SEARCH>
                                                    <TARGETOBJECT>COSTCATEGORY</TARGETOBJECT>
                                                    <AUTHORIZATIONREQUIRED>FALSE</AUTHORIZATIONREQUIRED>
                                                    <TARGETOBJECTTYPE>ENTITY</TARGETOBJECTTYPE>
                                                    <SESSIONINFO Language='{0}' TenantName='{1}' UserID='{2}' SessionID='{3}'/>
                                                    <TARGETENTITY>
                                                        <PRIVILEGENAME>READ</PRIVILEGENAME>
                                                        <SELECTLIST>
                                                            <EXPRESSION>
				                                                <FIELDNAME>COSTCATEGORYID</FIELDNAME>
				                                                <ALIAS>COSTCATEGORYID</ALIAS>
			                                                </EXPRESSION>
                                                            <EXPRESSION>
				                                                <FIELDNAME>NAME</FIELDNAME>
				                                                <ALIAS>NAME</ALIAS>
			                                                </EXPRESSION>
                                                        </SELECTLIST>
                                                     </TARGETENTITY>
                                                  </SEARCH>", CurrentLanguage, TenantName, UserID, SessionID);

                } 
                else if (str_SearchItem.Equals("VENDORS"))
                {                        
                    // The flat vendor query takes a fifth argument, {4}, for the filter body. It
                    // selects and sorts like the scoped vendor block, but at the top level of
                    // TARGETENTITY.
                    oSearchQuery.AppendFormat(@"<SEARCH>
                                                    <TARGETOBJECT>VENDORS</TARGETOBJECT>
                                                    <AUTHORIZATIONREQUIRED>FALSE</AUTHORIZATIONREQUIRED>
                                                    <TARGETOBJECTTYPE>ENTITY</TARGETOBJECTTYPE>
                                                    <SESSIONINFO Language='{0}' TenantName='{1}' UserID='{2}' SessionID='{3}'/>
                                                    <TARGETENTITY>
                                                        <PRIVILEGENAME>READ</PRIVILEGENAME>
                                                            <SELECTLIST>
                                                                  <EXPRESSION>
		                                                             <FIELDNAME>NAME</FIELDNAME>
		                                                             <ALIAS>NAME</ALIAS>
	                                                              </EXPRESSION>
	                                                              <EXPRESSION>
		                                                                  <FIELDNAME>DESCRIPTION</FIELDNAME>
		                                                                  <ALIAS>DESCRIPTION</ALIAS>
	                                                                  </EXPRESSION>
	                                                                  <EXPRESSION>
		                                                                  <FIELDNAME>VENDORTYPE</FIELDNAME>
		                                                                  <ALIAS>VENDORTYPE</ALIAS>
	                                                                  </EXPRESSION>
	                                                                  <EXPRESSION>
		                                                                  <FIELDNAME>ISOBSOLETE</FIELDNAME>
		                                                                  <ALIAS>ISOBSOLETE</ALIAS>
	                                                                  </EXPRESSION>
	                                                                </SELECTLIST>
                                                                <SORTLIST>
	                                                                  <SORTEXPRESSION>
		                                                                  <SORTSEQUENCE>1</SORTSEQUENCE>
		                                                                  <SORTORDER>ASC</SORTORDER>
		                                                                  <COLUMNNAME>NAME</COLUMNNAME>
	                                                                   </SORTEXPRESSION>
	                                                                 </SORTLIST>
	                                                                 <FILTERLIST>{4}</FILTERLIST>
                                                        </TARGETENTITY>
                                                  </SEARCH>", CurrentLanguage, TenantName, UserID, SessionID, str_FilterXML);
		            
                }  
                else if(str_SearchItem.Equals("BUSINESSUNIT"))
                {
                       // Business units are selected by id and NAME with no sort list. The parsing
                       // step reads only BUSINESSUNITID.
                       oSearchQuery.AppendFormat(@"<SEARCH>
                                                    <TARGETOBJECT>BUSINESSUNIT</TARGETOBJECT>
                                                    <AUTHORIZATIONREQUIRED>FALSE</AUTHORIZATIONREQUIRED>
                                                    <TARGETOBJECTTYPE>ENTITY</TARGETOBJECTTYPE>
                                                    <SESSIONINFO Language='{0}' TenantName='{1}' UserID='{2}' SessionID='{3}'/>
                                                    <TARGETENTITY>
                                                        <PRIVILEGENAME>READ</PRIVILEGENAME>
                                                            <SELECTLIST>
                                                                <EXPRESSION>
			                                                    <FIELDNAME>BUSINESSUNITID</FIELDNAME>
			                                                    <ALIAS>BUSINESSUNITID</ALIAS>
		                                                    </EXPRESSION>
                                                                <EXPRESSION>
			                                                    <FIELDNAME>NAME</FIELDNAME>
			                                                    <ALIAS>NAME</ALIAS>
		                                                    </EXPRESSION>
                                                            </SELECTLIST>
                                                </TARGETENTITY>
                                            </SEARCH>", CurrentLanguage, TenantName, UserID, SessionID);

                }

                // GetHierarchialData receives the finished request text and writes the result XML
                // into strKeyXml. The code below treats a null return value as success.
                strResult = oSearchConfiguration.GetHierarchialData(oSearchQuery.ToString(), ref strKeyXml);

                // A non-null result skips parsing, and since oStrFilterXml is created only inside
                // this block, the method then returns null.
                if (strResult == null)
                {
                    // The result XML is loaded once into a read-only XPathDocument, and every
                    // XPath select below navigates this same tree.
                    oXPathDoc = new XPathDocument(new StringReader(strKeyXml));
                    oXPathNav = oXPathDoc.CreateNavigator();
                    oStrFilterXml = new StringBuilder(100);
                    // The list is opened here and closed just before the None entry. The vendor
                    // and business unit branches return earlier with their own builders, so for
                    // them this one is dropped.
                    oStrFilterXml.Append(@"<FilterValueList>");

                    // This test must match the flag used when the query was built: scoped results
                    // nest items under BUSINESSUNIT nodes, while flat results list them under a
                    // collection element.
                    if (b_BUUniverseRequired)
                    {
                        if (str_SearchItem.Equals("COSTCENTER"))
                        {
                            // The leading // matches BUSINESSUNIT nodes at any depth, so cost
                            // centers from both the user path and the group path are visited, in
                            // document order.
                            oXPathItr = oXPathNav.Select("//BUSINESSUNIT/BUSINESSUNIT_COSTCENTERS/COSTCENTERS");
                            // A fresh list per branch keeps the duplicate check limited to this
                            // call's results.
                            oItemsList = new ArrayList();                              

                            while (oXPathItr.MoveNext())
                            {
                                // A node without an id element is skipped entirely rather than
                                // written with an empty value.
                                if (oXPathItr.Current.SelectSingleNode("COSTCENTERSID") != null)
                                {
                                    // AddToList returns true only the first time an id is seen.
                                    // Example: ids 7, 9, 7 arriving from the user and group paths
                                    // give entries for 7 and 9, and the second 7 is skipped.
                                    blnIsItemTaken = AddToList(oItemsList, oXPathItr.Current.SelectSingleNode("COSTCENTERSID").InnerXml);

                                    if (blnIsItemTaken)
                                    {
                                        // NAME is read with Value, which yields the node's text,
                                        // and is passed through
                                        // ALSpecialCharHandling.TrimAndReplaceSpecialChars before
                                        // being placed in the markup.
                                        oStrFilterXml.AppendFormat("<FilterValue><Value>{1}</Value><DisplayValue>{1}</DisplayValue></FilterValue>", 
                                                                    oXPathItr.Current.SelectSingleNode("COSTCENTERSID").InnerXml,
                                                                    ALSpecialCharHandling.TrimAndReplaceSpecialChars(oXPathItr.Current.SelectSingleNode("NAME").Value));
                                    } 
                                }          
                            }
                        }
                        else if (str_SearchItem.Equals("COSTCATEGORY"))
                        {
                            // Same pattern as the cost center branch, using the COSTCATEGORY nodes
                            // under BUSINESSUNIT_COSTCATEGORY and de-duplicating on
                            // COSTCATEGORYID.
                            oXPathItr = oXPathNav.Select("//BUSINESSUNIT/BUSINESSUNIT_COSTCATEGORY/COSTCATEGORY");
                            oItemsList = new ArrayList();

                            while (oXPathItr.MoveNext())
                            {
                                // A category without an id is left out and never reaches the
                                // duplicate check.
                                if (oXPathItr.Current.SelectSingleNode("COSTCATEGORYID") != null)
                                {
                                    blnIsItemTaken = AddToList(oItemsList, oXPathItr.Current.SelectSingleNode("COSTCATEGORYID").InnerXml);

                                    if (blnIsItemTaken)
                                    {
                                        // The category NAME goes through the same
                                        // special-character helper as the cost center names.
                                        oStrFilterXml.AppendFormat("<FilterValue><Value>{1}</Value><DisplayValue>{1}</DisplayValue></FilterValue>", 
                                                                    oXPathItr.Current.SelectSingleNode("COSTCATEGORYID").InnerXml,
                                                                    ALSpecialCharHandling.TrimAndReplaceSpecialChars(oXPathItr.Current.SelectSingleNode("NAME").Value));
                                    }
                                }
                            }
                        }
                        else if(str_SearchItem.Equals("VENDORS"))
                        {
                            // Vendors are returned as their own collection XML instead of a
                            // FilterValueList, so they get a separate builder and an early return.
                            oStrXml = new StringBuilder(50);
                            oStrXml.Append("<VENDORSCOLLECTION>");
                            // Matches VENDORS nodes under BUSINESSUNIT_VENDORS from both paths; a
                            // vendor linked both directly and through a group is visited twice.
                            oXPathItr = oXPathNav.Select("//BUSINESSUNIT/BUSINESSUNIT_VENDORS/VENDORS");
                            oItemsList = new ArrayList();

                            while (oXPathItr.MoveNext())
                            {
                                // Only nodes that carry a VENDORSID element are output, and that
                                // id is the key for the duplicate check.
                                if (oXPathItr.Current.SelectSingleNode("VENDORSID") != null)
                                {
                                    blnIsItemTaken = AddToList(oItemsList, oXPathItr.Current.SelectSingleNode("VENDORSID").InnerXml);

                                    if (blnIsItemTaken)
                                    {
                                        // Each unique vendor becomes one VENDORS element.
                                        // VENDORSID is copied with InnerXml as returned, while
                                        // NAME, DESCRIPTION, VENDORTYPE and ISOBSOLETE go through
                                        // the special-character helper; each of those four child
                                        // nodes must be present for the Value reads.
                                        oStrXml.AppendFormat("<VENDORS><VENDORSID>{0}</VENDORSID><NAME>{1}</NAME><DESCRIPTION>{2}</DESCRIPTION><VENDORTYPE>{3}</VENDORTYPE><ISOBSOLETE>{4}</ISOBSOLETE></VENDORS>",
                                            oXPathItr.Current.SelectSingleNode("VENDORSID").InnerXml,
                                             ALSpecialCharHandling.TrimAndReplaceSpecialChars(oXPathItr.Current.SelectSingleNode("NAME").Value),
                                            ALSpecialCharHandling.TrimAndReplaceSpecialChars(oXPathItr.Current.SelectSingleNode("DESCRIPTION").Value),
                                            ALSpecialCharHandling.TrimAndReplaceSpecialChars(oXPathItr.Current.SelectSingleNode("VENDORTYPE").Value),
                                            ALSpecialCharHandling.TrimAndReplaceSpecialChars(oXPathItr.Current.SelectSingleNode("ISOBSOLETE").Value));
                                    }
                                }
                            }

                            oStrXml.Append("</VENDORSCOLLECTION>");

                            // Returning here skips the None entry and the closing FilterValueList
                            // tag, so the caller receives only the VENDORSCOLLECTION, which may be
                            // empty.
                            return oStrXml;                           
                           
                        }
                        else if (str_SearchItem.Equals("BUSINESSUNIT"))
                        {
                            // Business units come back as a plain comma-separated id string rather
                            // than XML.
                            oStrXmlID = new StringBuilder(50);
                          
                            // //BUSINESSUNIT matches every BUSINESSUNIT element anywhere in the
                            // result, whichever path it came through.
                            oXPathItr = oXPathNav.Select("//BUSINESSUNIT");
                            oItemsList = new ArrayList();

                            while (oXPathItr.MoveNext())
                            {
                                if (oXPathItr.Current.SelectSingleNode("BUSINESSUNITID") != null)
                                {
                                    // Duplicates are removed here as well, since a unit linked
                                    // both directly and through a group appears twice.
                                    blnIsItemTaken = AddToList(oItemsList, oXPathItr.Current.SelectSingleNode("BUSINESSUNITID").InnerXml);

                                    if (blnIsItemTaken)
                                    {
                                        // CurrentPosition is the 1-based position of the node in
                                        // the iterator, so the first node is written without a
                                        // leading comma. Example: nodes with ids 4, 8, 4 give
                                        // "4,8".
                                        if (oXPathItr.CurrentPosition == 1)
                                        {
                                            oStrXmlID.AppendFormat("{0}",oXPathItr.Current.SelectSingleNode("BUSINESSUNITID").InnerXml );                         
                                        }
                                        else
                                        {
                                            oStrXmlID.AppendFormat(",{0}", oXPathItr.Current.SelectSingleNode("BUSINESSUNITID").InnerXml);
                                        }
                                        
                                    }
                                }
                            }

                            // Returns the id list, which is empty when no business unit was found;
                            // the FilterValueList is not used.
                            return oStrXmlID;

                        }
                    }
                    else
                    {
                        // Flat results sit in collection elements rather than under business
                        // units, so different XPaths are used below.
                        if (str_SearchItem.Equals("COSTCENTER") && !b_BUUniverseRequired)
                        {
                            // Every COSTCENTERS node in the collection becomes one entry, with no
                            // duplicate check and no test for a missing id, so each node must
                            // carry COSTCENTERSID and NAME.
                            oXPathItr = oXPathNav.Select("//COSTCENTERSCOLLECTION/COSTCENTERS");

                            while (oXPathItr.MoveNext())
                            {
                                // The name goes through the same special-character helper as in
                                // the scoped branch.
                                oStrFilterXml.AppendFormat("<FilterValue><Value>{1}</Value><DisplayValue>{1}</DisplayValue></FilterValue>", 
                                                            oXPathItr.Current.SelectSingleNode("COSTCENTERSID").InnerXml,
                                                            ALSpecialCharHandling.TrimAndReplaceSpecialChars(oXPathItr.Current.SelectSingleNode("NAME").Value));
                            }
                        }
                        else if (str_SearchItem.Equals("COSTCATEGORY") && !b_BUUniverseRequired)
                        {
                            // Same pattern for COSTCATEGORY nodes in COSTCATEGORYCOLLECTION, again
                            // one entry per node with no duplicate check.
                            oXPathItr = oXPathNav.Select("//COSTCATEGORYCOLLECTION/COSTCATEGORY");

                            while (oXPathItr.MoveNext())
                            {
                                oStrFilterXml.AppendFormat("<FilterValue><Value>{1}</Value><DisplayValue>{1}</DisplayValue></FilterValue>", 
                                                            oXPathItr.Current.SelectSingleNode("COSTCATEGORYID").InnerXml,
                                                            ALSpecialCharHandling.TrimAndReplaceSpecialChars(oXPathItr.Current.SelectSingleNode("NAME").Value));
                            }
                        }
                        else if(str_SearchItem.Equals("VENDORS"))
                        {
                            // The flat vendor output keeps the same VENDORSCOLLECTION shape as the
                            // scoped branch, so callers can read either the same way.
                            oStrXml = new StringBuilder(50);
                            oStrXml.Append("<VENDORSCOLLECTION>");
                            // The flat result lists vendors under VENDORSCOLLECTION, and each node
                            // found is written once per occurrence.
                            oXPathItr = oXPathNav.Select("//VENDORSCOLLECTION/VENDORS");

                            while (oXPathItr.MoveNext())
                            {
                                // The element layout matches the scoped vendor output field for
                                // field; all five child nodes are read without a null check.
                                oStrXml.AppendFormat("<VENDORS><VENDORSID>{0}</VENDORSID><NAME>{1}</NAME><DESCRIPTION>{2}</DESCRIPTION><VENDORTYPE>{3}</VENDORTYPE><ISOBSOLETE>{4}</ISOBSOLETE></VENDORS>",
                                               oXPathItr.Current.SelectSingleNode("VENDORSID").InnerXml,
                                               ALSpecialCharHandling.TrimAndReplaceSpecialChars(oXPathItr.Current.SelectSingleNode("NAME").Value),
                                               ALSpecialCharHandling.TrimAndReplaceSpecialChars(oXPathItr.Current.SelectSingleNode("DESCRIPTION").Value),
                                               ALSpecialCharHandling.TrimAndReplaceSpecialChars(oXPathItr.Current.SelectSingleNode("VENDORTYPE").Value),
                                               ALSpecialCharHandling.TrimAndReplaceSpecialChars(oXPathItr.Current.SelectSingleNode("ISOBSOLETE").Value));
                            }

                            oStrXml.Append("</VENDORSCOLLECTION>");

                            // Early return, so no None entry and no FilterValueList wrapper for
                            // vendors.
                            return oStrXml;
                           
                        }
                        else if (str_SearchItem.Equals("BUSINESSUNIT"))
                        {
                            // Identical to the scoped business unit branch, including the
                            // duplicate check, because //BUSINESSUNIT matches in both result
                            // layouts.
                            oStrXmlID = new StringBuilder(50);

                            // Picks up every BUSINESSUNIT element in the flat result.
                            oXPathItr = oXPathNav.Select("//BUSINESSUNIT");
                            oItemsList = new ArrayList();

                            while (oXPathItr.MoveNext())
                            {
                                if (oXPathItr.Current.SelectSingleNode("BUSINESSUNITID") != null)
                                {
                                    // AddToList keeps the first occurrence of each id and rejects
                                    // later ones.
                                    blnIsItemTaken = AddToList(oItemsList, oXPathItr.Current.SelectSingleNode("BUSINESSUNITID").InnerXml);

                                    if (blnIsItemTaken)
                                    {

                                        // The first iterator position is written without a comma,
                                        // and every later unique id is prefixed with one.
                                        if (oXPathItr.CurrentPosition == 1)
                                        {
                                            oStrXmlID.AppendFormat("{0}", oXPathItr.Current.SelectSingleNode("BUSINESSUNITID").InnerXml);
                                        }
                                        else
                                        {
                                            oStrXmlID.AppendFormat(",{0}", oXPathItr.Current.SelectSingleNode("BUSINESSUNITID").InnerXml);
                                        }
                                    }
                                }
                            }

                            // Returns the comma-separated ids, for example "3,5" for units 3 and
                            // 5.
                            return oStrXmlID;
                        }

                    }

                    // Adds a preselected None entry at the end. It is reached for COSTCENTER,
                    // COSTCATEGORY, BUUNIVERSE and unknown values. Example: two cost centers give
                    // two FilterValue entries plus None, three in all; BUUNIVERSE, having no
                    // parsing branch, gives a list with only None.
                    oStrFilterXml.AppendFormat("<FilterValue IsSelected='TRUE'><Value>None</Value><DisplayValue>None</DisplayValue></FilterValue>");
                    oStrFilterXml.Append("</FilterValueList>");
                }
                // Returns the filter list, or null when the search call returned a non-null result
                // and parsing was skipped.
                return oStrFilterXml;
            }
            catch(Exception oEx)
            {
                // Any failure, including the ArgumentException from the filter check, reaches the
                // caller as the same exception object.
                throw oEx;   
            }
        }

        /// <summary>
        /// this function makes sure the filter markup stays within its FILTERLIST element
        /// </summary>
        private static void EnsureFilterListContent(string str_FilterXML)
        {
            // A null or empty filter is accepted without parsing; the vendor query then gets an
            // empty FILTERLIST.
            if (string.IsNullOrEmpty(str_FilterXML))
            {
                return;
            }

            // Prohibit makes any DOCTYPE in the filter raise XmlException, and a null XmlResolver
            // stops the reader from loading external resources.
            XmlReaderSettings oSettings = new XmlReaderSettings();
            oSettings.DtdProcessing = DtdProcessing.Prohibit;
            oSettings.XmlResolver = null;

            try
            {
                // The fragment is wrapped in FILTERLIST so that several sibling FILTER elements
                // form one document, as they will inside the query. Markup that closes the wrapper
                // early fails. Example: "</FILTERLIST><X>" becomes
                // "<FILTERLIST></FILTERLIST><X></FILTERLIST>", whose tags do not match, and
                // reading it throws.
                using (XmlReader oReader = XmlReader.Create(new StringReader("<FILTERLIST>" + str_FilterXML + "</FILTERLIST>"), oSettings))
                {
                    // XmlReader parses only as far as it is read, so the loop runs to the end to
                    // surface errors anywhere in the fragment; the nodes themselves are not used.
                    while (oReader.Read()) { }
                }
            }
            catch (XmlException oEx)
            {
                // Parse errors are rethrown as ArgumentException naming the parameter, with the
                // XmlException kept as the inner exception.
                throw new ArgumentException("The filter list content is not well-formed.", "str_FilterXML", oEx);
            }
        }

        /// <summary>
        /// this function is used to avoid duplicates in the list
        /// </summary>
        private static bool AddToList(ArrayList list, string Value)
        {
            // ArrayList.Contains compares with Equals, so string ids match by exact,
            // case-sensitive value; the search is linear, so n ids cost on the order of n squared
            // comparisons.
            if (!list.Contains(Value))
            {
                list.Add(Value);
                // True tells the caller that this id is new and should be written out.
                return true;
            }
            // False means the id was already written earlier in this branch, so the caller skips
            // the node.
            return false;

        }
    }
}
