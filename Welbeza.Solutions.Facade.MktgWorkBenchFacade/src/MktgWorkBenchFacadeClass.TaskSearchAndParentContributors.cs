/*
 * Builds search-request XML for a hierarchical search service and reads the workflow data it
 * returns, draws connectors for new diagram transitions, and stamps e-mail notifications for
 * tasks. Every request embeds the session fields SessionID, UserID, TenantName and CurrentLanguage
 * in its SESSIONINFO element, and the same four values construct each SearchConfiguration,
 * MWB_Helper and notification object. The two search methods hand their request to
 * SearchConfiguration.GetHierarchialData. They treat a null (or empty) return as success and read
 * the result XML from the ref argument str_FaultInXml. UpdateGraphicsInfoBasedOnTransitionChanges
 * and stampNotificationForNewContributor change the XmlNode passed to them in place.
 */
#region NameSpaces

using System;
using System.IO;
using System.Xml;
using System.Xml.XPath;
using System.Xml.Linq;
using System.Web.Services;
using System.Xml.Serialization;
using System.Xml.Xsl;
using System.Text;
using System.Collections;
using Welbeza.Solutions.Facade.CommonFacade;

#endregion

#region Namespace

namespace Welbeza.Solutions.Facade.MktgWorkBenchFacade 
{
    #region MktgWorkBench Class

    public partial class MktgWorkBenchFacadeClass : BaseFacade
    {
        #region Private Methods

        /// <summary>
        /// Builds the Search xml to retreive the compplete details of deliverables 
        /// matching one of the ActivityID in the string of ActivityIDs that is passed into the method
        /// </summary>
        /// <param name="str_TaskActivityIDs">Atring of ActivityIDs</param>
        /// <returns>Search XML string</returns>
        private string getSearchXMLForTaskGrid_Task(string str_TaskActivityIDs)
        {
            // Nothing is run here: the method only returns the request text, and the caller must
            // submit it to the search service itself.
            StringBuilder sd_SearchXML = null;

            // The initial capacity of 1000 is only a starting size; StringBuilder grows as needed
            // for the much longer literal appended below.
            sd_SearchXML = new StringBuilder(1000);
            // The request targets WORKFLOWPROCESS and filters through the PROCESS_ACTIVITY
            // relationship with the IN operator. The caller's string is escaped and placed inside
            // the parentheses as given, so "101,102" becomes "(101,102)". SecurityElement.Escape
            // replaces &, <, >, quotes and apostrophes but leaves commas alone. Under each
            // process, activities are sorted by STARTDATE and then by SEQUENCENUMBER, both
            // ascending. Nested relationships add progress and start mode (ACTIVITY_INFORMATION),
            // the USERID reached through ACTIVITY_RESOURCE, ACTUAL_RESOURCE and RESOURCE_USER, and
            // contributor names (ACTIVITY_CONTRIBUTOR).
            sd_SearchXML.Append(
                @"<SEARCH>
                                    <SESSIONINFO SessionID='" + this.SessionID + "' UserID='" + this.UserID + "' TenantName='" + this.TenantName + "' Language='" + this.CurrentLanguage + @"'/>
                                    <TARGETOBJECT>WORKFLOWPROCESS</TARGETOBJECT>
                                    <TARGETOBJECTTYPE>ENTITY</TARGETOBJECTTYPE>
                                    <AUTHORIZATIONREQUIRED>False</AUTHORIZATIONREQUIRED>
                                    <SEARCHALLFACETS>False</SEARCHALLFACETS>
                                    <TARGETENTITY>
                                        <PRIVILEGENAME>READ</PRIVILEGENAME>
                                        <FILTERLIST>
                                            <FILTER>
	                                            <EXPRESSION>ACTIVITYID</EXPRESSION>
	                                            <OPERATOR>IN</OPERATOR>
	                                            <EXPRESSIONVALUE>(" + System.Security.SecurityElement.Escape(str_TaskActivityIDs) + @")</EXPRESSIONVALUE>
	                                            <FILTERID>1</FILTERID>
                                                <RELATIONSHIPNAME>PROCESS_ACTIVITY</RELATIONSHIPNAME>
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
                                </SEARCH>"
                );
            // Returns the filled request; the session values are concatenated without escaping,
            // while only the activity ID list goes through SecurityElement.Escape.
            return sd_SearchXML.ToString();
        }

        /// <summary>
        /// Fetches the contributors of the parent activity for a subflow activity and the ActivityID of that 
        /// parent flow
        /// </summary>
        /// <param name="str_ActivityID"></param>
        /// <param name="str_ParentContributors"></param>
        /// <param name="str_ParentActivityID"></param>
        /// <returns>Error String</returns>
        public string GetParentContributors(string str_ActivityID, ref string str_ParentContributors, ref string str_ParentActivityID)
        {
            // The locals start as null, so each one keeps null until the step that assigns it
            // runs.
            string str_SearchXML = null;
            string str_SearchOut = null;
            SearchConfiguration obj_SearchConfig = null;
            string str_FaultInXml = null;
            // xele_OutPutDoc holds the parsed result, and Xel holds the single element picked from
            // it for the parent ActivityID.
            XElement xele_OutPutDoc = null;
            XElement Xel = null;


            // The query starts from one ACTIVITY matched by EQUALTO on the escaped ID. It climbs
            // through PROCESS_ACTIVITY to the WORKFLOWPROCESS that holds the activity. From there
            // it follows SUBFLOWACTIVITY for an ACTIVITYID and PROCESS_ACTIVITY again for the
            // process's activities. That second set is narrowed by two filters, ENDACTIVITY =
            // FALSE and STARTACTIVITY = FALSE, sorted by SEQUENCENUMBER ascending, and carries
            // each activity's ACTIVITY_CONTRIBUTOR user ID, login and name fields. The XPath paths
            // used later mirror this relationship nesting.
            str_SearchXML = @"<SEARCH>
                                    <SESSIONINFO SessionID='" + this.SessionID + "' UserID='" + this.UserID + "' TenantName='" + this.TenantName + "' Language='" + this.CurrentLanguage + @"'/>
                                    <TARGETOBJECT>ACTIVITY</TARGETOBJECT>
                                    <TARGETOBJECTTYPE>ENTITY</TARGETOBJECTTYPE>
                                    <AUTHORIZATIONREQUIRED>FALSE</AUTHORIZATIONREQUIRED>
                                    <SEARCHALLFACETS>False</SEARCHALLFACETS>
                                    <TARGETENTITY>
                                        <PRIVILEGENAME>READ</PRIVILEGENAME>
                                        <FILTERLIST>
                                            <FILTER>
                                                <EXPRESSION>ACTIVITYID</EXPRESSION>
                                                <OPERATOR>EQUALTO</OPERATOR>
                                                <EXPRESSIONVALUE>" + System.Security.SecurityElement.Escape(str_ActivityID) + @"</EXPRESSIONVALUE>
                                                <FILTERID>1</FILTERID>
                                                <ISCASESENSITIVE>False</ISCASESENSITIVE>
                                            </FILTER>
                                        </FILTERLIST>                            
                                        <SELECTLIST>
                                            <EXPRESSION>
                                                <FIELDNAME>ACTIVITYID</FIELDNAME>
                                                <ALIAS>ACTIVITYID</ALIAS>
                                            </EXPRESSION>                                            
                                        </SELECTLIST>
                                        <RELATIONSHIP NAME='PROCESS_ACTIVITY'>  
                                            <SELECTLIST>
                                                <EXPRESSION>
	                                                <FIELDNAME>WORKFLOWPROCESSID</FIELDNAME>
	                                                <ALIAS>WORKFLOWPROCESSID</ALIAS>
                                                </EXPRESSION>		                                            
                                            </SELECTLIST>  
                                            <RELATIONSHIP NAME='SUBFLOWACTIVITY'>
                                                <SELECTLIST>
	                                                <EXPRESSION>
		                                                <FIELDNAME>ACTIVITYID</FIELDNAME>
		                                                <ALIAS>ACTIVITYID</ALIAS>
	                                                </EXPRESSION>		                                            
                                                </SELECTLIST>    
                                            </RELATIONSHIP>                                      
                                            <RELATIONSHIP NAME='PROCESS_ACTIVITY'>  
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
                                                <SELECTLIST>
                                                    <EXPRESSION>
                                                        <FIELDNAME>ACTIVITYID</FIELDNAME>
                                                        <ALIAS>ACTIVITYID</ALIAS>
                                                    </EXPRESSION>                                                    
                                                </SELECTLIST>
                                                <RELATIONSHIP NAME='ACTIVITY_CONTRIBUTOR'>
                                                    <SELECTLIST>
                                                        <EXPRESSION>
                                                            <FIELDNAME>USERID</FIELDNAME>
                                                            <ALIAS>USERID</ALIAS>
                                                        </EXPRESSION>
                                                        <EXPRESSION>
                                                            <FIELDNAME>LOGINNAME</FIELDNAME>
                                                            <ALIAS>LOGINNAME</ALIAS>
                                                        </EXPRESSION>
                                                        <EXPRESSION>
                                                            <FIELDNAME>FIRSTNAME</FIELDNAME>
                                                            <ALIAS>FIRSTNAME</ALIAS>
                                                        </EXPRESSION>
                                                        <EXPRESSION>
                                                            <FIELDNAME>MIDDLEINITIAL</FIELDNAME>
                                                            <ALIAS>MIDDLEINITIAL</ALIAS>
                                                        </EXPRESSION>
                                                        <EXPRESSION>
                                                            <FIELDNAME>LASTNAME</FIELDNAME>
                                                            <ALIAS>LASTNAME</ALIAS>
                                                        </EXPRESSION>
                                                    </SELECTLIST>
                                                </RELATIONSHIP>                                                  		                                                    
                                            </RELATIONSHIP>                                            
                                        </RELATIONSHIP>
                                    </TARGETENTITY>
                                </SEARCH>";

            // A new SearchConfiguration is created for each call from the current session values;
            // no instance is kept between calls.
            obj_SearchConfig = new SearchConfiguration(this.SessionID, this.UserID, this.TenantName, this.CurrentLanguage);
            // GetHierarchialData fills str_FaultInXml through the ref argument, and the method
            // reads its result from there.
            str_SearchOut = obj_SearchConfig.GetHierarchialData(str_SearchXML, ref str_FaultInXml);

            // Only a null return is treated as success. Any non-null value is passed straight back
            // to the caller, and in that case neither ref argument is touched.
            if (str_SearchOut == null)
            {
           
                // The result XML is parsed into an XElement so that the XPath extension methods
                // from System.Xml.XPath can be used on it.
                xele_OutPutDoc = XElement.Load(XmlReader.Create(new StringReader(str_FaultInXml)));
                
                //Parent ActivityID
                Xel = xele_OutPutDoc.XPathSelectElement("ACTIVITY/PROCESS_ACTIVITY/WORKFLOWPROCESS/SUBFLOWACTIVITY/ACTIVITY/ACTIVITYID");
                // If the SUBFLOWACTIVITY path yields no element, str_ParentActivityID keeps
                // whatever value the caller passed in.
                if (Xel != null)
                {
                    // Takes the element's text content as the parent ActivityID.
                    str_ParentActivityID = Xel.Value;
                }
                
                //Parent Contributors
                str_ParentContributors = GetTaskContributors(xele_OutPutDoc.CreateNavigator().Select("ACTIVITY/PROCESS_ACTIVITY/WORKFLOWPROCESS/PROCESS_ACTIVITY")); 
            }
            
            // Returns null after a successful search, with the ref arguments updated. On failure
            // it returns the search service's non-null output unchanged.
            return str_SearchOut;
        }

        /// <summary>
        /// Finds the WORKFLOWPROCESSID reached from an activity through the SUBFLOWACTIVITY
        /// relationship. Returns null when the search fails or when no such value is extracted.
        /// </summary>
        private string GetProcessIDforActivity(string str_ActivityID)
        {
            string str_SearchXML = null;
            string str_SearchOut = null;
            string str_FaultInXml = null;
            // Stays null unless the search succeeds, so callers get null both for a failed search
            // and for a missing value.
            string str_ProcessID = null;
            SearchConfiguration obj_SearchConfig = null;

            // This request sends no SEARCHALLFACETS element and selects only the activity's own
            // ACTIVITYID. It adds the WORKFLOWPROCESSID found through SUBFLOWACTIVITY.
            str_SearchXML = @"<SEARCH>
                                <SESSIONINFO SessionID='" + this.SessionID + "' UserID='" + this.UserID + "' TenantName='" + this.TenantName + "' Language='" + this.CurrentLanguage + @"'/>
                                <TARGETOBJECT>ACTIVITY</TARGETOBJECT>
                                <TARGETOBJECTTYPE>ENTITY</TARGETOBJECTTYPE>
                                <AUTHORIZATIONREQUIRED>False</AUTHORIZATIONREQUIRED>
                                <TARGETENTITY>
                                    <PRIVILEGENAME>READ</PRIVILEGENAME>
                                    <FILTERLIST>
                                        <FILTER>
                                            <FILTERID>1</FILTERID>
                                            <EXPRESSION>ACTIVITYID</EXPRESSION>
                                            <OPERATOR>EQUALTO</OPERATOR>
                                            <EXPRESSIONVALUE>" + System.Security.SecurityElement.Escape(str_ActivityID) + @"</EXPRESSIONVALUE>
                                            <ISCASESENSITIVE>False</ISCASESENSITIVE>
                                        </FILTER>
                                    </FILTERLIST>
                                    <SELECTLIST>
                                        <EXPRESSION>
                                            <FIELDNAME>ACTIVITYID</FIELDNAME>
                                            <ALIAS>ACTIVITYID</ALIAS>
                                        </EXPRESSION>
                                    </SELECTLIST>
                                    <RELATIONSHIP NAME='SUBFLOWACTIVITY'>
                                        <SELECTLIST>
                                            <EXPRESSION>
                                                <FIELDNAME>WORKFLOWPROCESSID</FIELDNAME>
                                                <ALIAS>WORKFLOWPROCESSID</ALIAS>
                                            </EXPRESSION>
                                        </SELECTLIST>
                                    </RELATIONSHIP>
                                </TARGETENTITY>
                            </SEARCH>";

            obj_SearchConfig = new SearchConfiguration(this.SessionID, this.UserID, this.TenantName, this.CurrentLanguage);
            // As in GetParentContributors, the result XML comes back through the ref argument
            // str_FaultInXml.
            str_SearchOut = obj_SearchConfig.GetHierarchialData(str_SearchXML, ref str_FaultInXml);

            // Unlike GetParentContributors, an empty string is also accepted as success here, not
            // only null.
            if (string.IsNullOrEmpty(str_SearchOut))
            {
        
                // Works on the raw result text rather than parsing it. It passes the opening and
                // closing WORKFLOWPROCESSID tag strings to ALCommon.GetInnerValue, so when several
                // processes come back, the helper decides which value is used.
                str_ProcessID = ALCommon.GetInnerValue(ref str_FaultInXml, "<WORKFLOWPROCESSID>", "</WORKFLOWPROCESSID>");
            }

            return str_ProcessID;
        }

        #endregion Private Methods

        /// <summary>
        /// Adds connector coordinates to each transition marked Operation='New' under the given
        /// process-transition node, changing the caller's XML in place. The ref argument is never
        /// reassigned, and the method always returns null.
        /// </summary>
        private string UpdateGraphicsInfoBasedOnTransitionChanges(ref XmlNode Process_TransitionNode)
        {
            XmlNodeList xmlList_TransitionsNodes = null;
            XmlNode xmlNode_ToActivity = null;
            XmlNode xmlNode_FromActivity = null;
            XmlNode xmlNode_FromGraphicsInfo = null;
            XmlNode xmlNode_ToGraphicsInfo = null;
            StringBuilder sb_Coordinates = null;
            XmlNode NodeGraphicsNode = null;
            XmlNode ToNodeGraphicsNode = null;

            // The from/to X and Y values first hold the box corners read from the XML. They are
            // then shifted to the connector end points.
            Int32 fromXCoordinate = 0;
            Int32 fromYCoordinate = 0;

            Int32 toXCoordinate = 0;
            Int32 toYCoordinate = 0;

            XmlNode xmlNode_NodeGraphicsInfo = null;
            XmlNode xmlNode_ToNodeGraphicsInfo = null;

            // Despite their names, fromYwidth and toYwidth hold the Height attributes, while
            // fromXwidth and toXwidth hold the Width attributes.
            Int32 fromXwidth = 0;
            Int32 fromYwidth = 0;

            Int32 toXwidth = 0;
            Int32 toYwidth = 0;


            // One builder is reused for every transition and cleared before each use further down.
            sb_Coordinates = new StringBuilder(50);

            // A null node means nothing to update; the method returns null without error.
            if (Process_TransitionNode != null)
            {
                // Only TRANSITION children whose Operation attribute equals 'New' are processed;
                // other transitions keep their existing graphics data.
                xmlList_TransitionsNodes = Process_TransitionNode.SelectNodes("TRANSITION[@Operation='New']");
                foreach (XmlNode xmlnode_Transition in xmlList_TransitionsNodes)
                {



                    // The FROMACTIVITY/ACTIVITY and TOACTIVITY/ACTIVITY nodes are used without a
                    // null check. Each new transition must therefore contain both, or a
                    // NullReferenceException follows.
                    xmlNode_FromActivity = xmlnode_Transition.SelectSingleNode("FROMACTIVITY/ACTIVITY");
                    xmlNode_FromGraphicsInfo = xmlNode_FromActivity.SelectSingleNode("ACTIVITY_INFORMATION/ACTIVITYINFORMATION/GRAPHICSINFO");

                    xmlNode_ToActivity = xmlnode_Transition.SelectSingleNode("TOACTIVITY/ACTIVITY");
                    xmlNode_ToGraphicsInfo = xmlNode_ToActivity.SelectSingleNode("ACTIVITY_INFORMATION/ACTIVITYINFORMATION/GRAPHICSINFO");

                    // A connector is drawn only when both activities have a GRAPHICSINFO element
                    // with child nodes; otherwise the transition is skipped silently.
                    if (xmlNode_FromGraphicsInfo != null && xmlNode_ToGraphicsInfo != null &&
                        xmlNode_FromGraphicsInfo.HasChildNodes && xmlNode_ToGraphicsInfo.HasChildNodes)
                    {
                        // The element must be created by the node's own OwnerDocument, because
                        // AppendChild rejects nodes that belong to a different XmlDocument.
                        XmlNode GraphicsInfoNode = Process_TransitionNode.OwnerDocument.CreateElement("GRAPHICSINFO");
                        // The empty GRAPHICSINFO is attached before any coordinates are read. If a
                        // later Convert.ToInt32 throws, the transition keeps this empty element.
                        xmlnode_Transition.AppendChild(GraphicsInfoNode);

                        // Only the first NodeGraphicsInfo and its first Coordinates child are read
                        // for each activity, so any further entries are ignored.
                        xmlNode_NodeGraphicsInfo = xmlNode_FromGraphicsInfo.SelectSingleNode("NodeGraphicsInfos/NodeGraphicsInfo");
                        NodeGraphicsNode = xmlNode_FromGraphicsInfo.SelectSingleNode("NodeGraphicsInfos/NodeGraphicsInfo/Coordinates");

                        ToNodeGraphicsNode = xmlNode_ToGraphicsInfo.SelectSingleNode("NodeGraphicsInfos/NodeGraphicsInfo/Coordinates");
                        xmlNode_ToNodeGraphicsInfo = xmlNode_ToGraphicsInfo.SelectSingleNode("NodeGraphicsInfos/NodeGraphicsInfo");

                       

                        // Attributes are read with GetNamedItem(...).InnerText and
                        // Convert.ToInt32. A missing XCoordinate, YCoordinate, Width or Height
                        // attribute gives a NullReferenceException, and non-integer text gives a
                        // FormatException.
                        fromXCoordinate = Convert.ToInt32(NodeGraphicsNode.Attributes.GetNamedItem("XCoordinate").InnerText);
                        fromYCoordinate = Convert.ToInt32(NodeGraphicsNode.Attributes.GetNamedItem("YCoordinate").InnerText);

                        fromXwidth = Convert.ToInt32(xmlNode_NodeGraphicsInfo.Attributes.GetNamedItem("Width").InnerText);
                        fromYwidth = Convert.ToInt32(xmlNode_NodeGraphicsInfo.Attributes.GetNamedItem("Height").InnerText);

                        toXCoordinate = Convert.ToInt32(ToNodeGraphicsNode.Attributes.GetNamedItem("XCoordinate").InnerText);
                        toYCoordinate = Convert.ToInt32(ToNodeGraphicsNode.Attributes.GetNamedItem("YCoordinate").InnerText);

                        toXwidth = Convert.ToInt32(xmlNode_ToNodeGraphicsInfo.Attributes.GetNamedItem("Width").InnerText);
                        toYwidth = Convert.ToInt32(xmlNode_ToNodeGraphicsInfo.Attributes.GetNamedItem("Height").InnerText);
                        // The start point is the middle of the source box's right edge: X plus
                        // Width, and Y plus Height / 2. Example: X=100, Y=40, Width=120, Height=60
                        // gives (220, 70).
                        fromXCoordinate = fromXCoordinate + fromXwidth;
                        fromYCoordinate = fromYCoordinate + fromYwidth / 2;
                        // The end point is the middle of the target box's left edge: X unchanged,
                        // Y plus Height / 2. Example: X=300, Y=50, Height=40 gives (300, 70). The
                        // integer division truncates, so a height of 61 adds 30.
                        toYCoordinate = toYCoordinate + toYwidth / 2;



                        
                        // Clears the text left by the previous transition so each connector gets
                        // exactly two Coordinates entries.
                        sb_Coordinates.Remove(0, sb_Coordinates.Length);
                        // Format placeholders {0} to {3} take the start X, start Y, end X and end
                        // Y. The values are integers, so the generated markup is always
                        // well-formed.
                        sb_Coordinates.AppendFormat(
                            @"<ConnectorGraphicsInfos>
                                                            <ConnectorGraphicsInfo>
                                                                <Coordinates XCoordinate='{0}' YCoordinate='{1}'/>
	                                                            <Coordinates XCoordinate='{2}' YCoordinate='{3}'/>
                                                            </ConnectorGraphicsInfo>
                                                        </ConnectorGraphicsInfos>
                                                      ",
                            fromXCoordinate, fromYCoordinate,
                            toXCoordinate, toYCoordinate);
                       // Setting InnerXml parses the string and replaces the GRAPHICSINFO contents
                       // with a ConnectorGraphicsInfos subtree.
                       GraphicsInfoNode.InnerXml = sb_Coordinates.ToString();
                      
                    }
                }
            }

            // No result or error text is produced; callers only see the changes made to the XML.
            return null;
        }

        /// <summary>
        /// Prepares the task XML for an e-mail and sends a notification for entries of
        /// obj_NewActivityHash. It removes the transition and activity subtrees and stamps manager
        /// and initiator display names as attributes. Then it walks the hashtable, building and
        /// stamping one notification per entry until one is stamped successfully. The changes to
        /// xmlNode_Task stay on the caller's node.
        /// </summary>
        private string stampNotificationForNewContributor(string str_TaskID, XmlNode xmlNode_Task,
         Hashtable obj_NewActivityHash)
        {
            XmlNode projectMgrNode = null;
            string ATTRIBUTEID = null;
            string OldActivityID = null;
            string str_NotificationTempXml = null;
            StringBuilder sb_EmailXML = null;
            StringBuilder emSubject = null;
            MWB_Helper mwbH = null;
            Welbeza.Solutions.Facade.NotificationFacade.NotificationHelper obj_NotificationHelper = null;
            Welbeza.Solutions.Facade.NotificationFacade.EmailChannel objEC = null;
            Welbeza.Solutions.Facade.NotificationFacade.NotificationFacadeClass notificationFacade = null;
            String NotificationXML = null;
            string operation = null;
            // The separator "PA" is used below to split hashtable keys that contain it.
            string[] parameters_PA = new string[1] { "PA" };
            string[] activityID = null;    
            try
            {
                // One MWB_Helper serves the name lookups and the e-mail screen URL for the whole
                // call.
                mwbH = new MWB_Helper(this.SessionID, this.UserID, this.TenantName, this.CurrentLanguage);
                // The PROCESS_TRANSITION and PROCESS_ACTIVITY subtrees are removed so that the
                // OuterXml placed in the subject and message leaves them out. Each removal deletes
                // only the first matching child.
                if (xmlNode_Task.SelectSingleNode("PROCESS_TRANSITION") != null)
                {
                    xmlNode_Task.SelectSingleNode("PROCESS_TRANSITION").ParentNode.RemoveChild(xmlNode_Task.SelectSingleNode("PROCESS_TRANSITION"));
                }
                if (xmlNode_Task.SelectSingleNode("PROCESS_ACTIVITY") != null)
                {
                    xmlNode_Task.SelectSingleNode("PROCESS_ACTIVITY").ParentNode.RemoveChild(xmlNode_Task.SelectSingleNode("PROCESS_ACTIVITY"));
                }
                // Each role node gets a display-name attribute from mwbH.getUserName, which reads
                // a navigator over its USER child. If a role node exists but has no USER child,
                // CreateNavigator is called on null and throws.
                projectMgrNode = xmlNode_Task.SelectSingleNode("DELIVERABLE_TASK/WORKFLOWPROCESS/PROJECT_DELIVERABLE/WORKFLOWPROCESS/PROJECTMANAGER");
                if (projectMgrNode != null)
                {
                    ((XmlElement)projectMgrNode).SetAttribute("ProjectManager", mwbH.getUserName(projectMgrNode.
                          SelectSingleNode("USER").CreateNavigator()));
                }
                // The shared variable is reset before each lookup, so a missing role node leaves
                // its attribute unset rather than reusing the previous node.
                projectMgrNode = null;
                projectMgrNode = xmlNode_Task.SelectSingleNode("DELIVERABLE_TASK/WORKFLOWPROCESS/DELIVERABLEMANAGER");
                if (projectMgrNode != null)
                {
                    ((XmlElement)projectMgrNode).SetAttribute("DeliverableManager", mwbH.getUserName(projectMgrNode.
                          SelectSingleNode("USER").CreateNavigator()));
                }
                projectMgrNode = null;
                projectMgrNode = xmlNode_Task.SelectSingleNode("DELIVERABLE_TASK/WORKFLOWPROCESS/PROJECT_DELIVERABLE/WORKFLOWPROCESS/ACTINGPROJECTMANAGER");
                if (projectMgrNode != null)
                {
                    ((XmlElement)projectMgrNode).SetAttribute("ActingProjectManager", mwbH.getUserName(projectMgrNode.
                          SelectSingleNode("USER").CreateNavigator()));
                }
                projectMgrNode = null;
                // TASKINITIATOR is looked up directly under the task, unlike the manager nodes
                // above, which sit under DELIVERABLE_TASK/WORKFLOWPROCESS.
                projectMgrNode = xmlNode_Task.SelectSingleNode("TASKINITIATOR");
                if (projectMgrNode != null)
                {
                    ((XmlElement)projectMgrNode).SetAttribute("TaskInitiator", mwbH.getUserName(projectMgrNode.
                          SelectSingleNode("USER").CreateNavigator()));
                }

                // One NotificationFacadeClass instance stamps every notification in the loop; the
                // helper and channel are rebuilt for each entry.
                notificationFacade = new Welbeza.Solutions.Facade.NotificationFacade.NotificationFacadeClass(this.SessionID, this.UserID, this.TenantName, this.CurrentLanguage);
                

                //Stamp the notifications
                for (IDictionaryEnumerator enu = obj_NewActivityHash.GetEnumerator(); enu.MoveNext(); )
                {
                    String[] str_ActivityConID = { "$AL$" };
                    // Each value is split on "$AL$" with empty parts dropped and must yield at
                    // least two parts. Example: "x$AL$user@host" gives ["x", "user@host"], and
                    // index 1 is used.
                    String[] aParameters = enu.Value.ToString().Split(str_ActivityConID, StringSplitOptions.RemoveEmptyEntries);

                    // The same second part is stored as operation and used below as the TO
                    // recipient. The variable operation is not read after this.
                    operation = aParameters[1];
                    OldActivityID = enu.Key.ToString();
                    // Keys containing "PA" need text on both sides. Example: "12PA345" splits into
                    // ["12", "345"] and ATTRIBUTEID becomes "345". A key such as "PA345" leaves
                    // one part, and index 1 throws. Keys without "PA" are used whole.
                    if (OldActivityID.Contains("PA") == true)
                    {
                        activityID = OldActivityID.Split(parameters_PA, StringSplitOptions.RemoveEmptyEntries);
                        ATTRIBUTEID = activityID[1];
                    }
                    else
                    {
                        ATTRIBUTEID = OldActivityID;
                    }
                    // Generate Notification data
                    obj_NotificationHelper = new Welbeza.Solutions.Facade.NotificationFacade.
                    NotificationHelper(Convert.ToUInt64(this.UserID), Convert.ToUInt64(this.SessionID), this.CurrentLanguage, this.TenantName);
                    obj_NotificationHelper.Init("5003", this.UserID);
                    // The e-mail channel uses normal priority, with the boolean flag passed as
                    // false.
                    objEC = new Welbeza.Solutions.Facade.NotificationFacade.EmailChannel(Welbeza.Solutions.Facade.NotificationFacade.PriorityType.Normal, false);
                    objEC.AddRecipient("TO", aParameters[1], false);
                    obj_NotificationHelper.AddChannel(objEC);
                    sb_EmailXML = new StringBuilder(500);
                    // The message and the subject both wrap the full task XML, including the
                    // attributes added above, in MESSAGE and SUBJECT elements.
                    sb_EmailXML.Append("<MESSAGE>" + xmlNode_Task.OuterXml + "</MESSAGE>");

                    emSubject = new StringBuilder(500);
                    emSubject.Append("<SUBJECT>" + xmlNode_Task.OuterXml + "</SUBJECT>");
                    NotificationXML = obj_NotificationHelper.AddSubject(emSubject.ToString());
                    NotificationXML = obj_NotificationHelper.AddMessage(sb_EmailXML.ToString());
                    // The TaskScreenURL link is built from the task ID and the ATTRIBUTEID taken
                    // from the key, so each entry links to its own activity.
                    NotificationXML = obj_NotificationHelper.AddLink("TaskScreenURL",
                        mwbH.GetEmailScreenURL("MarketingWorkbench", str_TaskID, "RESPONSE", ATTRIBUTEID));
                    // The code treats a null return with a non-null out value as a notification
                    // ready to stamp; any other combination skips stamping for that entry.
                    NotificationXML = obj_NotificationHelper.GetNotificationXML(out str_NotificationTempXml);
                    if (NotificationXML == null && str_NotificationTempXml != null)
                    {
                        NotificationXML = notificationFacade.StampNotification(str_NotificationTempXml);
                        // The first non-empty result from StampNotification ends the loop and
                        // becomes the return value; an empty or null result moves on to the next
                        // entry.
                        if (!string.IsNullOrEmpty(NotificationXML))
                        {
                            break;
                        }
                    }
                    // The out value is cleared so a stale template cannot be stamped for the next
                    // entry.
                    str_NotificationTempXml = null;
                }
                // Returns the last value held in NotificationXML. That is the stamp result after a
                // break, otherwise whatever the final call left there, or null when the hashtable
                // was empty.
                return NotificationXML;
            }
            catch (Exception InnerEx)
            {
                throw InnerEx;
            }
        }

    }
    #endregion

}
#endregion
