/*
 * Builds XML for new marketing-workbench activities and sends notifications about them.
 * getPredecessors walks a deliverable process's transitions backwards from one sub-flow activity
 * and collects the non-start activities that lead into it. getTaskSearchInputXmlForNewActivity
 * returns a SEARCH request that looks up one activity by ID together with its sub-flow, managers,
 * transitions and ordered activities; it only returns the text and does not run it.
 * stampNotificationForNewContributor trims and annotates a task node, then sends one email per
 * selected reviewer until stamping reports a result. All three use the inherited SessionID,
 * UserID, TenantName and CurrentLanguage values, either inside the XML or to build helper objects.
 */
using System;
using System.Xml;
using System.Collections;
using Welbeza.Solutions.Facade.CommonFacade;
using Welbeza.Solutions.Facade.UGMFacade;
using System.Text;
using Welbeza.Solutions.Facade.PMFacade;
using Welbeza.Solutions.Facade.NotificationFacade;
using System.Xml.XPath;
using Welbeza.Solutions.Facade.InfrastructureFacade;
using System.Data;

namespace Welbeza.Solutions.Facade.MktgWorkBenchFacade
{
    public partial class MktgWorkBenchFacadeClass : CommonFacade.BaseFacade
    {
        /// <summary>
        /// TO get predecessor
        /// </summary>
        /// <param name="xpathNav_DeliverableProcess">XMLDOC</param>
        /// <returns>Returns Predecessor</returns>
        private string getPredecessors(XPathNavigator xpathNav_DeliverableProcess, string str_SubFlowActivityID)
        {
            XPathNavigator xpathNav_Activity = null;
            XPathNavigator xpathNav_Transition = null;
            XPathNavigator xpathNav_SelectedTransition = null;
            XPathNodeIterator xpath_TransitionIterator = null;
            string str_PredecessorID = null;
            StringBuilder sb_PredecessorXML = null;

            try
            {
                // The capacity of 1000 is only a starting size. The builder grows if many
                // predecessor activities are appended.
                sb_PredecessorXML = new StringBuilder(1000);

                // The wrapper is opened before any lookups, so the result always has a single
                // root. If no predecessor qualifies, the method returns an empty
                // <PROCESS_ACTIVITY></PROCESS_ACTIVITY> pair.
                sb_PredecessorXML.Append("<PROCESS_ACTIVITY>");

                // Both lists are read relative to the process navigator passed in. If
                // PROCESS_ACTIVITY or PROCESS_TRANSITION is absent, the matching variable is null
                // and the first call on it throws, which reaches the caller through the catch
                // below.
                xpathNav_Activity = xpathNav_DeliverableProcess.SelectSingleNode("PROCESS_ACTIVITY");
                xpathNav_Transition = xpathNav_DeliverableProcess.SelectSingleNode("PROCESS_TRANSITION");

                // Picks every transition whose target is the given sub-flow activity. The ID is
                // placed between single quotes in the XPath text exactly as given. An ID with no
                // incoming transitions gives an empty iterator, and the loop is skipped.
                xpath_TransitionIterator = xpathNav_Transition.Select("TRANSITION[TOACTIVITY/ACTIVITY/ACTIVITYID='" + str_SubFlowActivityID + "']");

                while (xpath_TransitionIterator.MoveNext())
                {
                    // Reads the source activity of this transition. A transition without a
                    // FROMACTIVITY/ACTIVITY/ACTIVITYID path makes SelectSingleNode return null,
                    // and reading Value then throws.
                    str_PredecessorID = xpath_TransitionIterator.Current.SelectSingleNode("FROMACTIVITY/ACTIVITY/ACTIVITYID").Value;

                    // Finds the full ACTIVITY element for the source ID by comparing its
                    // ACTIVITYID text. Despite its name, this variable holds an activity, not a
                    // transition.
                    xpathNav_SelectedTransition = xpathNav_Activity.SelectSingleNode("ACTIVITY[ACTIVITYID/text()='" + str_PredecessorID + "']");

                    // ToUpper makes the test ignore case, so "true" and "True" both mark a start
                    // activity, and that activity is skipped. Any other value is kept, including
                    // "FALSE" or empty text. Example: for transitions A→X and B→X where A is the
                    // start activity, only B's element is appended.
                    if (xpathNav_SelectedTransition.SelectSingleNode("STARTACTIVITY").Value.ToUpper() != "TRUE")
                    {
                        // OuterXml copies the whole ACTIVITY element with its children. If two
                        // transitions come from the same source into the target, that activity is
                        // appended twice because nothing removes duplicates.
                        sb_PredecessorXML.Append(xpathNav_SelectedTransition.OuterXml);                        
                    }
                }

                sb_PredecessorXML.Append("</PROCESS_ACTIVITY>");
                return sb_PredecessorXML.ToString();
            }

            catch (Exception ex)
            {
                // Any failure in the lookups above leaves this method as an exception; no partial
                // XML is returned.
                throw ex;
            }

        }
        /// <summary>
        /// Returns the text of a search request for the activity whose ACTIVITYID equals the
        /// argument. The caller must send it to the search service.
        /// </summary>
        private string getTaskSearchInputXmlForNewActivity(String str_ActivityID)
        {
            StringBuilder strBuilder = null;
            // The starting capacity of 500 is much smaller than the template, so the builder
            // enlarges itself on the Append below.
            strBuilder = new StringBuilder(500);            
            // Only four values are inserted into the template: the four session fields and the
            // activity ID. They are added as they are, without escaping, so they must already be
            // legal inside XML attribute or element text. The request asks for READ privilege
            // without an authorization check and uses one case-insensitive EQUALTO filter. It also
            // requests the sub-flow's process fields, route method, duration and definition IDs,
            // the task initiator, and the deliverable and project managers, reached through
            // BOTTOMUP relationships. It further requests transition endpoints and the process
            // activities sorted by ascending SEQUENCENUMBER, each with duration, breadcrumbs and
            // resource user IDs.
            strBuilder.Append(@"<SEARCH>
                                        <SESSIONINFO SessionID='" + SessionID + "' UserID='" + UserID + "' TenantName='" + TenantName + "' Language='" + CurrentLanguage + @"' />
                                        <TARGETOBJECT>ACTIVITY</TARGETOBJECT>
                                        <TARGETOBJECTTYPE>ENTITY</TARGETOBJECTTYPE>
                                        <AUTHORIZATIONREQUIRED>False</AUTHORIZATIONREQUIRED>
                                        <SEARCHALLFACETS>False</SEARCHALLFACETS>
                                        <TARGETENTITY>
                                            <PRIVILEGENAME>READ</PRIVILEGENAME>
                                            <FILTERLIST>
	                                            <FILTER>
		                                            <EXPRESSION>ACTIVITYID</EXPRESSION>
		                                            <OPERATOR>EQUALTO</OPERATOR>
		                                            <EXPRESSIONVALUE>" + str_ActivityID + @"</EXPRESSIONVALUE>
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
                                            <RELATIONSHIP NAME='SUBFLOWACTIVITY'>
	                                            <SELECTLIST>
		                                            <EXPRESSION>
			                                            <FIELDNAME>WORKFLOWPROCESSID</FIELDNAME>
			                                            <ALIAS>WORKFLOWPROCESSID</ALIAS>
		                                            </EXPRESSION>
		                                            <EXPRESSION>
			                                            <FIELDNAME>STATUS</FIELDNAME>
			                                            <ALIAS>STATUS</ALIAS>
		                                            </EXPRESSION>
	                                                <EXPRESSION>
		                                                <FIELDNAME>PROCESSNAME</FIELDNAME>
		                                                <ALIAS>PROCESSNAME</ALIAS>
	                                                </EXPRESSION>
                                                    <EXPRESSION>    
		                                                <FIELDNAME>DESCRIPTION</FIELDNAME>
		                                                <ALIAS>DESCRIPTION</ALIAS>
	                                                </EXPRESSION>
                                                    <EXPRESSION>    
		                                                <FIELDNAME>STARTDATE</FIELDNAME>
		                                                <ALIAS>STARTDATE</ALIAS>
	                                                </EXPRESSION>
                                                    <EXPRESSION>    
		                                                <FIELDNAME>DUEDATE</FIELDNAME>
		                                                <ALIAS>DUEDATE</ALIAS>
	                                                </EXPRESSION>
	                                            </SELECTLIST>
                                                <RELATIONSHIP NAME='WORKFLOWPROCESS_WORKFLOWINFORMATION'>
			                                        <SELECTLIST>
				                                        <EXPRESSION>
					                                        <FIELDNAME>ROUTEMETHOD</FIELDNAME>
					                                        <ALIAS>ROUTEMETHOD</ALIAS>
				                                        </EXPRESSION>
				                                    </SELECTLIST>
		                                        </RELATIONSHIP>
                                                <RELATIONSHIP NAME='PROCESS_INFORMATION'>
		                                            <SELECTLIST>
			                                            <EXPRESSION>
				                                            <FIELDNAME>DURATION</FIELDNAME>
				                                            <ALIAS>DURATION</ALIAS>
			                                            </EXPRESSION>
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
                                                <RELATIONSHIP NAME='TASKINITIATOR'>
                                                    <SELECTLIST>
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
                                                <RELATIONSHIP NAME='DELIVERABLE_TASK' HIERARCHY='BOTTOMUP'>
                                                    <SELECTLIST>
		                                                <EXPRESSION>
			                                                <FIELDNAME>PROCESSNAME</FIELDNAME>
			                                                <ALIAS>PROCESSNAME</ALIAS>
		                                                </EXPRESSION>
	                                                </SELECTLIST>
                                                    <RELATIONSHIP NAME='DELIVERABLEMANAGER'>
                                                        <SELECTLIST>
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
                                                    <RELATIONSHIP NAME='PROJECT_DELIVERABLE' HIERARCHY='BOTTOMUP'>
                                                        <SELECTLIST>
                                                            <EXPRESSION>
                                                                <FIELDNAME>PROCESSNAME</FIELDNAME>
                                                                <ALIAS>PROCESSNAME</ALIAS>
                                                            </EXPRESSION>
                                                        </SELECTLIST>
                                                        <RELATIONSHIP NAME='PROJECTMANAGER'>
                                                            <SELECTLIST>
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
                                                        <RELATIONSHIP NAME='ACTINGPROJECTMANAGER'>
                                                            <SELECTLIST>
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
                                                <RELATIONSHIP NAME='PROCESS_TRANSITION'>
                                                    <SELECTLIST>
			                                            <EXPRESSION>
				                                            <FIELDNAME>TRANSITIONID</FIELDNAME>
				                                            <ALIAS>TRANSITIONID</ALIAS>
			                                            </EXPRESSION>
			                                        </SELECTLIST>
		                                            <RELATIONSHIP NAME='FROMACTIVITY'>
                                                        <SELECTLIST>
				                                            <EXPRESSION>
					                                            <FIELDNAME>ACTIVITYID</FIELDNAME>
					                                            <ALIAS>ACTIVITYID</ALIAS>
				                                            </EXPRESSION>
				                                        </SELECTLIST>
	                                                </RELATIONSHIP>
                                                    <RELATIONSHIP NAME='TOACTIVITY'>
                                                        <SELECTLIST>
				                                            <EXPRESSION>
					                                            <FIELDNAME>ACTIVITYID</FIELDNAME>
					                                            <ALIAS>ACTIVITYID</ALIAS>
				                                            </EXPRESSION>
				                                        </SELECTLIST>
	                                                </RELATIONSHIP>
		                                        </RELATIONSHIP>
	                                            <RELATIONSHIP NAME='PROCESS_ACTIVITY'>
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
                                                        <EXPRESSION>
				                                            <FIELDNAME>ACTIVITYNAME</FIELDNAME>
				                                            <ALIAS>ACTIVITYNAME</ALIAS>
			                                            </EXPRESSION>
                                                        <EXPRESSION>
				                                            <FIELDNAME>STARTACTIVITY</FIELDNAME>
				                                            <ALIAS>STARTACTIVITY</ALIAS>
			                                            </EXPRESSION>
                                                        <EXPRESSION>
				                                            <FIELDNAME>ENDACTIVITY</FIELDNAME>
				                                            <ALIAS>ENDACTIVITY</ALIAS>
			                                            </EXPRESSION>
                                                        <EXPRESSION>
				                                            <FIELDNAME>SEQUENCENUMBER</FIELDNAME>
				                                            <ALIAS>SEQUENCENUMBER</ALIAS>
			                                            </EXPRESSION>
		                                            </SELECTLIST>
		                                            <RELATIONSHIP NAME='ACTIVITY_INFORMATION'>
			                                            <SELECTLIST>											
                                                            <EXPRESSION>
					                                            <FIELDNAME>DURATION</FIELDNAME>
					                                            <ALIAS>DURATION</ALIAS>
				                                            </EXPRESSION>
                                                            <EXPRESSION>
					                                            <FIELDNAME>RESPONSEBREADCRUMBS</FIELDNAME>
					                                            <ALIAS>RESPONSEBREADCRUMBS</ALIAS>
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
	                                            </RELATIONSHIP>
                                            </RELATIONSHIP>
                                        </TARGETENTITY>
                                    </SEARCH>");
            // The same session values and ID always give the same text, because the method reads
            // no other state.
            return strBuilder.ToString();
        }
        /// <summary>
        /// Sends a notification about the task to each selected reviewer and returns the first
        /// non-empty stamping result, or the last result seen. The task node is changed in place:
        /// transition and activity lists are removed and name attributes are added. The caller sees
        /// those changes afterwards.
        /// </summary>
        private string stampNotificationForNewContributor(String str_TaskID, XmlNode xmlNode_Task, XmlDocument xmlDoc_Reviewers, System.Collections.Hashtable obj_NewActivityHash)
        {
            XmlNode xmlNode_ApproverInfo = null;
            string str_ApproverUserID = null;
            StringBuilder strBuild_Message = null;
            StringBuilder strBuild_Subject = null;
            MWB_Helper obj_MWBHelper = null;
            NotificationHelper objNotificationHelper = null;
            NotificationFacadeClass objNotificationFacade = null;
            EmailChannel objEmailChannel = null;
            string str_Result = null;
            string str_NotifyXML = null;
            string str_ActivityID = null;
            XmlNodeList xmlNodeList_Approvers = null;
            // This marker is searched for inside each reviewer's activity value from the hash. The
            // text after it becomes the activity ID passed in the response link.
            const string processActivitySeparator = "PA";

            string[] temp;
            try
            {
                // One helper serves the whole call. It resolves user display names for the manager
                // attributes and builds the email link for every reviewer.
                obj_MWBHelper = new MWB_Helper(SessionID, UserID, TenantName, CurrentLanguage);
                //Remove predecessor
                if (xmlNode_Task.SelectSingleNode("PROCESS_TRANSITION") != null)
                {
                    // Removing the transition list before the task XML is copied into the message
                    // keeps it out of every notification. SelectSingleNode finds only the first
                    // match, so only one PROCESS_TRANSITION child is removed.
                    xmlNode_Task.SelectSingleNode("PROCESS_TRANSITION").ParentNode.RemoveChild(xmlNode_Task.SelectSingleNode("PROCESS_TRANSITION"));
                }

                if (xmlNode_Task.SelectSingleNode("PROCESS_ACTIVITY") != null)
                {
                    // The activity list is dropped in the same way, so only the task's own fields
                    // and the manager and initiator elements stay in the copied XML.
                    xmlNode_Task.SelectSingleNode("PROCESS_ACTIVITY").ParentNode.RemoveChild(xmlNode_Task.SelectSingleNode("PROCESS_ACTIVITY"));
                }

                // If the project manager element exists, it gets a ProjectManager attribute
                // holding the display name built from its USER child. If the element exists
                // without a USER child, CreateNavigator is called on null and throws.
                xmlNode_ApproverInfo = xmlNode_Task.SelectSingleNode("DELIVERABLE_TASK/WORKFLOWPROCESS/PROJECT_DELIVERABLE/WORKFLOWPROCESS/PROJECTMANAGER");
                if (xmlNode_ApproverInfo != null) { ((XmlElement)xmlNode_ApproverInfo).SetAttribute("ProjectManager", obj_MWBHelper.getUserName(xmlNode_ApproverInfo.SelectSingleNode("USER").CreateNavigator())); }

                // The variable is cleared before each reuse, so a later null check tests only the
                // new lookup.
                xmlNode_ApproverInfo = null;
                xmlNode_ApproverInfo = xmlNode_Task.SelectSingleNode("DELIVERABLE_TASK/WORKFLOWPROCESS/DELIVERABLEMANAGER");
                // The same pattern adds a DeliverableManager attribute. This path lies directly
                // under the deliverable, not under PROJECT_DELIVERABLE.
                if (xmlNode_ApproverInfo != null) { ((XmlElement)xmlNode_ApproverInfo).SetAttribute("DeliverableManager", obj_MWBHelper.getUserName(xmlNode_ApproverInfo.SelectSingleNode("USER").CreateNavigator())); }

                xmlNode_ApproverInfo = null;
                xmlNode_ApproverInfo = xmlNode_Task.SelectSingleNode("DELIVERABLE_TASK/WORKFLOWPROCESS/PROJECT_DELIVERABLE/WORKFLOWPROCESS/ACTINGPROJECTMANAGER");
                // Acting project manager uses the same deep path as the project manager. Each role
                // gets its own attribute name, so a reader of the message can tell them apart.
                if (xmlNode_ApproverInfo != null) { ((XmlElement)xmlNode_ApproverInfo).SetAttribute("ActingProjectManager", obj_MWBHelper.getUserName(xmlNode_ApproverInfo.SelectSingleNode("USER").CreateNavigator())); }

                xmlNode_ApproverInfo = null;
                xmlNode_ApproverInfo = xmlNode_Task.SelectSingleNode("TASKINITIATOR");
                // The initiator is a direct child of the task node. Any of these four elements may
                // be missing; each is then simply left out.
                if (xmlNode_ApproverInfo != null) { ((XmlElement)xmlNode_ApproverInfo).SetAttribute("TaskInitiator", obj_MWBHelper.getUserName(xmlNode_ApproverInfo.SelectSingleNode("USER").CreateNavigator())); }

                // One notification facade is created before the loop and reused to stamp every
                // reviewer's notification.
                objNotificationFacade = new NotificationFacadeClass(SessionID, UserID, TenantName, CurrentLanguage);
                // Reviewers come from the user-selection document. If there are no USER entries,
                // the loop never runs and the method returns null.
                xmlNodeList_Approvers = xmlDoc_Reviewers.SelectNodes("UserSelectionXML/SelectedUsersList/USER");
                foreach (XmlNode xmlNode_Approver in xmlNodeList_Approvers)
                {
                    // The USERID text is the key into the new-activity hash, and it is also the
                    // email recipient.
                    str_ApproverUserID = xmlNode_Approver.SelectSingleNode("USERID").InnerText;
                    // The hash must hold an entry for every selected reviewer. A missing key
                    // returns null from the Hashtable indexer, and ToString then throws.
                    str_ActivityID = obj_NewActivityHash[str_ApproverUserID].ToString();
                     // A value without the separator is used whole as the activity ID. With it,
                     // the second piece is used: "12PA34" splits into ["12","34"], giving "34".
                     // "1PA2PA3" gives "2". "PA34" leaves only ["34"] after empty entries are
                     // removed, so temp[1] throws.
                     if(str_ActivityID.Contains(processActivitySeparator))
                    {
                        temp = str_ActivityID.Split(new string[] { processActivitySeparator }, StringSplitOptions.RemoveEmptyEntries);
                        str_ActivityID = temp[1];
                    }
                    // A new helper is built for each reviewer, so each notification starts with no
                    // channels, subject or message from the previous one. UserID and SessionID
                    // must parse as unsigned 64-bit numbers, or Convert throws.
                    objNotificationHelper = new NotificationHelper(Convert.ToUInt64(UserID), Convert.ToUInt64(SessionID), CurrentLanguage, TenantName);
                    // Initialized with a fixed code and the current user as sender for every
                    // reviewer.
                    objNotificationHelper.Init("5003",UserID);

                    objEmailChannel = new EmailChannel(PriorityType.Normal, false);
                    // The channel has exactly one TO recipient, the current reviewer, so each
                    // reviewer receives a separate email.
                    objEmailChannel.AddRecipient("TO", str_ApproverUserID, false);

                    objNotificationHelper.AddChannel(objEmailChannel);

                    // Subject and message carry the same trimmed and annotated task XML. Only
                    // their wrapping elements differ.
                    strBuild_Message = new StringBuilder(500);
                    strBuild_Message.Append("<MESSAGE>" + xmlNode_Task.OuterXml + "</MESSAGE>");
                    strBuild_Subject = new StringBuilder(500);
                    strBuild_Subject.Append("<SUBJECT>" + xmlNode_Task.OuterXml + "</SUBJECT>");

                    // The values returned by AddSubject, AddMessage and AddLink are overwritten.
                    // Only the result of GetNotificationXML decides whether stamping happens.
                    str_Result = objNotificationHelper.AddSubject(strBuild_Subject.ToString());

                    str_Result = objNotificationHelper.AddMessage(strBuild_Message.ToString());
                    // The link opens the task in the MarketingWorkbench response view. It uses the
                    // activity ID worked out above for this reviewer.
                    str_Result = objNotificationHelper.AddLink("TaskScreenURL", obj_MWBHelper.GetEmailScreenURL("MarketingWorkbench", str_TaskID, "RESPONSE", str_ActivityID));
                   
                    // A null result together with non-null XML means the notification was built.
                    // Any other combination skips stamping for this reviewer, and the loop moves
                    // on.
                    str_Result = objNotificationHelper.GetNotificationXML(out str_NotifyXML);

                    if (str_Result == null && str_NotifyXML != null)
                    {
                        // Stamping reuses the single facade. Its return value replaces str_Result,
                        // and that value is what the loop and the method report.
                        str_Result = objNotificationFacade.StampNotification(str_NotifyXML);

                        // A non-empty stamping result stops the loop at once, so later reviewers
                        // receive no notification, and that result is returned.
                        if (!String.IsNullOrEmpty(str_Result))
                        {
                            break;
                        }
                    }
                    // The XML is cleared so a value from an earlier reviewer cannot meet the check
                    // above if a later GetNotificationXML leaves it unset.
                    str_NotifyXML = null;
                }

                // Trace: reviewers A and B, A stamps with an empty result and the loop continues.
                // B's GetNotificationXML returns a non-null value, so B is not stamped and that
                // value is returned. With no reviewers, the return value is null.
                return str_Result;
            }
            catch (Exception ex)
            {
                // Exceptions from hash lookups, conversions, helpers or stamping end the loop and
                // reach the caller. Notifications already stamped for earlier reviewers are not
                // undone.
                throw ex;
            }
        }
    }
}
