/*
 * Builds the XML text of two search requests against WORKFLOWPROCESS entities, for task grids in
 * this partial facade class. One request takes a list of process IDs and the other takes a single
 * ID, and both return related activities, progress values and people. Each method opens a
 * SESSIONINFO element filled from the instance's SessionID, UserID, TenantName and CurrentLanguage
 * values as they stand at call time. The caller's ID text is passed through SecurityElement.Escape
 * before it goes into the filter. Each method writes no shared state and only returns the text; it
 * never runs the search.
 */
#region Namespace

using System;
using System.Text;
using Welbeza.Solutions.Facade.CommonFacade;

using System.Linq;

#endregion

namespace Welbeza.Solutions.Facade.MktgWorkBenchFacade
{
    public partial class MktgWorkBenchFacadeClass : BaseFacade
    {
        #region Task Grid

        #region Private Function

        /// <summary>
        /// This function gets Search XML for Deliverable Grid list in input format
        /// </summary>
        /// <param name="str_TaskProcessIDs">Comma separated list of WorkflowProcessIDs</param>
        /// <returns>Search XML</returns>
        private String getSearchXMLForDeliverableGrid_Task(string str_TaskProcessIDs)
        {
            // The builder is local to the call, so every call produces a new, independent string.
            // Apart from reading the session members, nothing is shared between calls or with the
            // sibling method, so the two methods can be called in any order and any number of
            // times.
            StringBuilder searchSelAttributes = null;

            // The 1000-character capacity is only a starting size. The literal below is several
            // times longer, so the builder grows on its own during the single Append. Changing
            // this number affects only how often the builder reallocates, never the text that is
            // returned.
            searchSelAttributes = new StringBuilder(1000);
            // The caller's comma-separated IDs go into an IN filter on WORKFLOWPROCESSID, wrapped
            // in parentheses. For example, "12,15" becomes "(12,15)", and SecurityElement.Escape
            // leaves it unchanged because it contains no <, >, &, quote or apostrophe. A null
            // argument adds nothing through string concatenation and gives "()". The
            // PROCESS_ACTIVITY child rows are sorted by STARTDATE and then by SEQUENCENUMBER, both
            // ascending. Under them, the request nests activity progress (PERCENTDONE, STARTMODE),
            // a resource chain down to RESOURCE_USER's USERID, and the contributor's name and
            // login fields.
            searchSelAttributes.Append(@"<SEARCH>
                                    <SESSIONINFO SessionID='" + SessionID + "' UserID='" + UserID + "' TenantName='" + TenantName + "' Language='" + CurrentLanguage + @"'/>
                                    <TARGETOBJECT>WORKFLOWPROCESS</TARGETOBJECT>
                                    <TARGETOBJECTTYPE>ENTITY</TARGETOBJECTTYPE>
                                    <AUTHORIZATIONREQUIRED>False</AUTHORIZATIONREQUIRED>
                                    <SEARCHALLFACETS>False</SEARCHALLFACETS>
                                    <TARGETENTITY>
                                        <PRIVILEGENAME>READ</PRIVILEGENAME>
                                        <FILTERLIST>
                                            <FILTER>
	                                            <EXPRESSION>WORKFLOWPROCESSID</EXPRESSION>
	                                            <OPERATOR>IN</OPERATOR>
	                                            <EXPRESSIONVALUE>(" + System.Security.SecurityElement.Escape(str_TaskProcessIDs) + @")</EXPRESSIONVALUE>
	                                            <FILTERID>1</FILTERID>
	                                            <ISCASESENSITIVE>False</ISCASESENSITIVE>
                                            </FILTER>
                                        </FILTERLIST>
                                        <SELECTLIST>
                                            <EXPRESSION>
	                                            <FIELDNAME>WORKFLOWPROCESSID</FIELDNAME>
	                                            <ALIAS>WORKFLOWPROCESSID</ALIAS>
                                            </EXPRESSION>
                                            <EXPRESSION>
	                                            <FIELDNAME>PROCESSNAME</FIELDNAME>
	                                            <ALIAS>PROCESSNAME</ALIAS>
                                            </EXPRESSION>
                                            <EXPRESSION>
	                                            <FIELDNAME>STATUS</FIELDNAME>
	                                            <ALIAS>STATUS</ALIAS>
                                            </EXPRESSION>
                                        </SELECTLIST>                                        
                                        <RELATIONSHIP NAME='PROCESS_ACTIVITY'>
                                            <SORTLIST>
	                                            <SORTEXPRESSION>
		                                            <SORTORDER>ASC</SORTORDER>
		                                            <COLUMNNAME>STARTDATE</COLUMNNAME>
	                                            </SORTEXPRESSION>
	                                            <SORTEXPRESSION>
		                                            <SORTORDER>ASC</SORTORDER>
		                                            <COLUMNNAME>SEQUENCENUMBER</COLUMNNAME>
	                                            </SORTEXPRESSION>
                                            </SORTLIST>
                                            <SELECTLIST>
	                                            <EXPRESSION>
		                                            <FIELDNAME>STARTACTIVITY</FIELDNAME>
		                                            <ALIAS>STARTACTIVITY</ALIAS>
	                                            </EXPRESSION>
	                                            <EXPRESSION>
		                                            <FIELDNAME>ENDACTIVITY</FIELDNAME>
		                                            <ALIAS>ENDACTIVITY</ALIAS>
	                                            </EXPRESSION>
	                                            <EXPRESSION>
		                                            <FIELDNAME>STARTDATE</FIELDNAME>
		                                            <ALIAS>STARTDATE</ALIAS>
	                                            </EXPRESSION>
	                                            <EXPRESSION>
		                                            <FIELDNAME>DUEDATE</FIELDNAME>
		                                            <ALIAS>DUEDATE</ALIAS>
	                                            </EXPRESSION>
                                                <EXPRESSION>
							                        <FIELDNAME>BASESTARTDATE</FIELDNAME>
							                        <ALIAS>BASESTARTDATE</ALIAS>
						                        </EXPRESSION>
                                                <EXPRESSION>
							                        <FIELDNAME>BASEENDDATE</FIELDNAME>
							                        <ALIAS>BASEENDDATE</ALIAS>
						                        </EXPRESSION>
	                                            <EXPRESSION>
		                                            <FIELDNAME>SEQUENCENUMBER</FIELDNAME>
		                                            <ALIAS>SEQUENCENUMBER</ALIAS>
	                                            </EXPRESSION>
	                                            <EXPRESSION>
		                                            <FIELDNAME>ACTUALENDDATE</FIELDNAME>
		                                            <ALIAS>ACTUALENDDATE</ALIAS>
	                                            </EXPRESSION>
	                                            <EXPRESSION>
		                                            <FIELDNAME>ACTIVITYNAME</FIELDNAME>
		                                            <ALIAS>ACTIVITYNAME</ALIAS>
	                                            </EXPRESSION>
	                                            <EXPRESSION>
		                                            <FIELDNAME>STATUS</FIELDNAME>
		                                            <ALIAS>STATUS</ALIAS>
	                                            </EXPRESSION>
                                                <EXPRESSION>
		                                            <FIELDNAME>INSTRUCTIONS</FIELDNAME>
		                                            <ALIAS>INSTRUCTIONS</ALIAS>
	                                            </EXPRESSION>
                                            </SELECTLIST>
                                            <RELATIONSHIP NAME='ACTIVITY_INFORMATION'>
	                                            <SELECTLIST>
		                                            <EXPRESSION>
			                                            <FIELDNAME>PERCENTDONE</FIELDNAME>
			                                            <ALIAS>PERCENTDONE</ALIAS>
		                                            </EXPRESSION>
		                                            <EXPRESSION>
			                                            <FIELDNAME>STARTMODE</FIELDNAME>
			                                            <ALIAS>STARTMODE</ALIAS>
		                                            </EXPRESSION>
	                                            </SELECTLIST>
                                            </RELATIONSHIP>
                                            <RELATIONSHIP NAME='ACTIVITY_RESOURCE'>
                                                <SELECTLIST>
                                                    <EXPRESSION>
                                                        <FIELDNAME>RESOURCEID</FIELDNAME>
                                                        <ALIAS>RESOURCEID</ALIAS>
                                                    </EXPRESSION>
                                                </SELECTLIST>
                                                <RELATIONSHIP NAME='ACTUAL_RESOURCE'>
                                                    <SELECTLIST>
                                                        <EXPRESSION>
                                                            <FIELDNAME>RESOURCEID</FIELDNAME>
                                                            <ALIAS>RESOURCEID</ALIAS>
                                                        </EXPRESSION>
                                                    </SELECTLIST>
                                                    <RELATIONSHIP NAME='RESOURCE_USER'>
                                                        <SELECTLIST>
                                                            <EXPRESSION>
                                                                <FIELDNAME>USERID</FIELDNAME>
                                                                <ALIAS>USERID</ALIAS>
                                                            </EXPRESSION>
                                                        </SELECTLIST>
                                                    </RELATIONSHIP>
                                                </RELATIONSHIP>
                                            </RELATIONSHIP>
                                            <RELATIONSHIP NAME='ACTIVITY_CONTRIBUTOR'>
                                                    <SELECTLIST>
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
                                        </RELATIONSHIP>
                                    </TARGETENTITY>
                                </SEARCH>");

            // Returns the finished request text, including the indentation and line breaks of the
            // verbatim literal. The top-level SELECTLIST asks for WORKFLOWPROCESSID, PROCESSNAME
            // and STATUS. The caller gets only this string and must submit it to whatever runs the
            // search. Any reader of the result has to match columns by the ALIAS values, which
            // here repeat each FIELDNAME.
            return searchSelAttributes.ToString();
        }

        /// <summary>
        /// This function gets Search XML for Task Grid
        /// </summary>
        /// <param name="str_DeliverableID">DeliverableID</param>
        /// <returns>search xml</returns>
        private string getSearchXMLForTaskGrid_Deliverable(String str_DeliverableID)
        {
            // As in the list-based method, the builder is created fresh on each call and holds
            // nothing after the method returns. The two methods share no fields apart from the
            // session values they read, so changing one request's XML has no effect on the other.
            StringBuilder searchSelAttributes = null;

            // The initial capacity is smaller than the literal that is appended, so the builder
            // expands during the Append. The value changes how memory is allocated but has no
            // effect on the content of the returned search XML.
            searchSelAttributes = new StringBuilder(1000);
            // The single argument is matched with EQUALTO against WORKFLOWPROCESSID, not with IN,
            // so a comma-separated value is compared as one literal. At the top level the request
            // selects STATUS and STARTDATE, with DELIVERABLEMANAGER's USERID and
            // PROCESS_INFORMATION's PERCENTDONE beside them. PROCESS_ACTIVITY keeps the same
            // STARTDATE-then-SEQUENCENUMBER sort as the list-based method, but it has no
            // ACTIVITY_RESOURCE branch. Instead, SUBFLOWACTIVITY reaches the child process's ID,
            // initiator, workflow subcategory and inner activities.
            searchSelAttributes.Append(@"<SEARCH>
                                    <SESSIONINFO SessionID='" + SessionID + "' UserID='" + UserID + "' TenantName='" + TenantName + "' Language='" + CurrentLanguage + @"'/>
                                    <TARGETOBJECT>WORKFLOWPROCESS</TARGETOBJECT>
                                    <TARGETOBJECTTYPE>ENTITY</TARGETOBJECTTYPE>
                                    <AUTHORIZATIONREQUIRED>False</AUTHORIZATIONREQUIRED>
                                    <SEARCHALLFACETS>False</SEARCHALLFACETS>
                                    <TARGETENTITY>
                                        <PRIVILEGENAME>READ</PRIVILEGENAME>
                                        <FILTERLIST>
                                            <FILTER>
	                                            <EXPRESSION>WORKFLOWPROCESSID</EXPRESSION>
	                                            <OPERATOR>EQUALTO</OPERATOR>
	                                            <EXPRESSIONVALUE>" + System.Security.SecurityElement.Escape(str_DeliverableID) + @"</EXPRESSIONVALUE>
	                                            <FILTERID>1</FILTERID>
	                                            <ISCASESENSITIVE>False</ISCASESENSITIVE>
                                            </FILTER>
                                        </FILTERLIST>
                                        <SELECTLIST>
							                                <EXPRESSION>
								                                <FIELDNAME>STATUS</FIELDNAME>
								                                <ALIAS>STATUS</ALIAS>
							                                </EXPRESSION>			                                
							                                <EXPRESSION>
								                                <FIELDNAME>STARTDATE</FIELDNAME>
								                                <ALIAS>STARTDATE</ALIAS>
							                                </EXPRESSION>
						                                </SELECTLIST>
                                        <RELATIONSHIP NAME='DELIVERABLEMANAGER'>
	                                        <SELECTLIST>
		                                        <EXPRESSION>
			                                        <FIELDNAME>USERID</FIELDNAME>
			                                        <ALIAS>USERID</ALIAS>
		                                        </EXPRESSION>
	                                        </SELECTLIST>
                                        </RELATIONSHIP>
                                        <RELATIONSHIP NAME='PROCESS_INFORMATION'>
		                                    <SELECTLIST>
			                                    <EXPRESSION>
				                                    <FIELDNAME>PERCENTDONE</FIELDNAME>
				                                    <ALIAS>PERCENTDONE</ALIAS>
			                                    </EXPRESSION>
		                                    </SELECTLIST>
	                                    </RELATIONSHIP>
                                        <RELATIONSHIP NAME='PROCESS_ACTIVITY'>
                                            <SORTLIST>
	                                            <SORTEXPRESSION>
		                                            <SORTORDER>ASC</SORTORDER>
		                                            <COLUMNNAME>STARTDATE</COLUMNNAME>
	                                            </SORTEXPRESSION>
	                                            <SORTEXPRESSION>
		                                            <SORTORDER>ASC</SORTORDER>
		                                            <COLUMNNAME>SEQUENCENUMBER</COLUMNNAME>
	                                            </SORTEXPRESSION>
                                            </SORTLIST>
                                            <SELECTLIST>
	                                            <EXPRESSION>
		                                            <FIELDNAME>STARTACTIVITY</FIELDNAME>
		                                            <ALIAS>STARTACTIVITY</ALIAS>
	                                            </EXPRESSION>
	                                            <EXPRESSION>
		                                            <FIELDNAME>ENDACTIVITY</FIELDNAME>
		                                            <ALIAS>ENDACTIVITY</ALIAS>
	                                            </EXPRESSION>
	                                            <EXPRESSION>
		                                            <FIELDNAME>STARTDATE</FIELDNAME>
		                                            <ALIAS>STARTDATE</ALIAS>
	                                            </EXPRESSION>
	                                            <EXPRESSION>
		                                            <FIELDNAME>DUEDATE</FIELDNAME>
		                                            <ALIAS>DUEDATE</ALIAS>
	                                            </EXPRESSION>
                                                <EXPRESSION>
		                                            <FIELDNAME>BASESTARTDATE</FIELDNAME>
		                                            <ALIAS>BASESTARTDATE</ALIAS>
	                                            </EXPRESSION>
	                                            <EXPRESSION>
		                                            <FIELDNAME>BASEENDDATE</FIELDNAME>
		                                            <ALIAS>BASEENDDATE</ALIAS>
	                                            </EXPRESSION>
                                                <EXPRESSION>
		                                            <FIELDNAME>SEQUENCENUMBER</FIELDNAME>
		                                            <ALIAS>SEQUENCENUMBER</ALIAS>
	                                            </EXPRESSION>	                                            
	                                            <EXPRESSION>
		                                            <FIELDNAME>ACTUALENDDATE</FIELDNAME>
		                                            <ALIAS>ACTUALENDDATE</ALIAS>
	                                            </EXPRESSION>
	                                            <EXPRESSION>
		                                            <FIELDNAME>ACTIVITYNAME</FIELDNAME>
		                                            <ALIAS>ACTIVITYNAME</ALIAS>
	                                            </EXPRESSION>
	                                            <EXPRESSION>
		                                            <FIELDNAME>STATUS</FIELDNAME>
		                                            <ALIAS>STATUS</ALIAS>
	                                            </EXPRESSION>
                                                <EXPRESSION>
		                                            <FIELDNAME>INSTRUCTIONS</FIELDNAME>
		                                            <ALIAS>INSTRUCTIONS</ALIAS>
	                                            </EXPRESSION>
                                            </SELECTLIST>
                                            <RELATIONSHIP NAME='ACTIVITY_INFORMATION'>
	                                            <SELECTLIST>
		                                            <EXPRESSION>
			                                            <FIELDNAME>PERCENTDONE</FIELDNAME>
			                                            <ALIAS>PERCENTDONE</ALIAS>
		                                            </EXPRESSION>
		                                            <EXPRESSION>
			                                            <FIELDNAME>STARTMODE</FIELDNAME>
			                                            <ALIAS>STARTMODE</ALIAS>
		                                            </EXPRESSION>
	                                            </SELECTLIST>
                                            </RELATIONSHIP>
                                            <RELATIONSHIP NAME='SUBFLOWACTIVITY'>
	                                            <SELECTLIST>
		                                            <EXPRESSION>
			                                            <FIELDNAME>WORKFLOWPROCESSID</FIELDNAME>
			                                            <ALIAS>WORKFLOWPROCESSID</ALIAS>
		                                            </EXPRESSION>		                                            
	                                            </SELECTLIST>
                                                <RELATIONSHIP NAME='TASKINITIATOR'>
                                                    <SELECTLIST>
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
                                                <RELATIONSHIP NAME='WORKFLOWPROCESS_WORKFLOWINFORMATION'>
                                                    <SELECTLIST>
	                                                    <EXPRESSION>
		                                                    <FIELDNAME>WORKFLOWINFORMATIONID</FIELDNAME>
		                                                    <ALIAS>WORKFLOWINFORMATIONID</ALIAS>
	                                                    </EXPRESSION>
	                                                    <EXPRESSION>
		                                                    <FIELDNAME>WORKFLOWSUBCATEGORY</FIELDNAME>
		                                                    <ALIAS>WORKFLOWSUBCATEGORY</ALIAS>
	                                                    </EXPRESSION>
                                                    </SELECTLIST>
                                                </RELATIONSHIP>	
                                                <RELATIONSHIP NAME='PROCESS_ACTIVITY'>                                                    
                                                    <SELECTLIST>
	                                                    <EXPRESSION>
		                                                    <FIELDNAME>ACTIVITYID</FIELDNAME>
		                                                    <ALIAS>ACTIVITYID</ALIAS>
	                                                    </EXPRESSION>	                                                    	                                                    
                                                    </SELECTLIST> 
                                                    <FILTERLIST>
                                                        <FILTER>
	                                                        <FILTERID>1</FILTERID>
	                                                        <EXPRESSION>ENDACTIVITY</EXPRESSION>
	                                                        <OPERATOR>EQUALTO</OPERATOR>
	                                                        <EXPRESSIONVALUE>FALSE</EXPRESSIONVALUE>
	                                                        <ISCASESENSITIVE>False</ISCASESENSITIVE>
                                                        </FILTER>
                                                        <FILTER>
	                                                        <FILTERID>2</FILTERID>
	                                                        <EXPRESSION>STARTACTIVITY</EXPRESSION>
	                                                        <OPERATOR>EQUALTO</OPERATOR>
	                                                        <EXPRESSIONVALUE>FALSE</EXPRESSIONVALUE>
	                                                        <ISCASESENSITIVE>False</ISCASESENSITIVE>
                                                        </FILTER>
                                                    </FILTERLIST>
                                                    <SORTLIST>
					                                    <SORTEXPRESSION>
						                                    <SORTORDER>ASC</SORTORDER>
						                                    <COLUMNNAME>SEQUENCENUMBER</COLUMNNAME>
					                                    </SORTEXPRESSION>
				                                    </SORTLIST>                                                                                                       
                                                    <RELATIONSHIP NAME='ACTIVITY_CONTRIBUTOR'>
                                                        <SELECTLIST>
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
                                                </RELATIONSHIP>                                                                               
                                            </RELATIONSHIP>
                                        </RELATIONSHIP>
                                    </TARGETENTITY>
                                </SEARCH>");
            // Returns the built request unchanged. In the inner PROCESS_ACTIVITY under
            // SUBFLOWACTIVITY, filters 1 and 2 test ENDACTIVITY and STARTACTIVITY against FALSE,
            // which narrows the sub-process activities returned with their ACTIVITYID values.
            // Those rows are ordered by SEQUENCENUMBER alone, ascending, and each carries its
            // contributor's name and login fields.
            return searchSelAttributes.ToString();
        }
        #endregion

        #endregion
    }
}
