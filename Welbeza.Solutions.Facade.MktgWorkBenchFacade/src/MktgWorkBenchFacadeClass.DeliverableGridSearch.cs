/*
 * Builds email notifications for a change of task contributor, and builds search-request XML for
 * the deliverable grid. StampNotificationForChangedContributor parses a task XML string and writes
 * resolved user names as attributes onto the person nodes. It then embeds the enriched task XML in
 * up to two notifications and hands each one to NotificationFacadeClass.StampNotification. The two
 * getSearchXMLForDeliverableGrid_ methods each return one SEARCH document as a string. One is
 * rooted at WORKFLOWPROCESS and the other at ACTIVITY. Both fill the SESSIONINFO attributes from
 * the base class session properties, which are the only state the methods share.
 */
using System;
using System.Text;
using System.Xml;
using Welbeza.Solutions.Facade.CommonFacade;
using Welbeza.Solutions.Facade.PMFacade;
using Welbeza.Solutions.Facade.UGMFacade;
using Welbeza.Solutions.Facade.NotificationFacade;
using Welbeza.Solutions.Facade.InfrastructureFacade;


namespace Welbeza.Solutions.Facade.MktgWorkBenchFacade
{
    public partial class MktgWorkBenchFacadeClass :BaseFacade
    {
        /// <summary>
        /// Sends up to two notifications about a new contributor, in a fixed order. The first goes
        /// to the new contributor with template code "5003" and a screen link. The second uses
        /// template code "5007" and goes to the contributor recorded under the task's activity,
        /// with the new contributor's name added to the message. TaskXml must be well-formed XML.
        /// If its root has no PROCESS_ACTIVITY/ACTIVITY child, the method returns without sending
        /// anything. Both notifications carry the same enriched task XML.
        /// </summary>
        private void StampNotificationForChangedContributor(string TaskXml, string str_NewContributorName, string str_NewContributorID)
        {
            // All locals start as null so that the catch block and the gate between the two
            // notifications see a defined state; errorMsg in particular is carried from the first
            // notification into the check that decides whether the second one is sent.
            XmlDocument xmlDocument = null;
            XmlNode taskNode = null;
            XmlNode personNode = null;
            XmlNode activityNode = null;
            string workflowProcessId = null;
            string activityID = null;
            string notification = null;
            // Each builder is reassigned for each notification, so the second notification starts
            // from an empty message and subject.
            StringBuilder messageBuilder;
            StringBuilder subjectBuilder;
            MWB_Helper mwb_Helper = null;
            string errorMsg = null;

            try
            {
                // The helper is created with the same session, user, tenant and language values as
                // this facade; it is used below to resolve user names from USER nodes and to build
                // the email screen link.
                mwb_Helper = new MWB_Helper(this.SessionID, this.UserID, this.TenantName, this.CurrentLanguage);
                xmlDocument = new XmlDocument();
                // LoadXml throws XmlException on malformed or empty input; that exception reaches
                // the catch below and is passed on to the caller before any notification is built.
                xmlDocument.LoadXml(TaskXml);
                // taskNode is the root element; every path below except the contributor lookup is
                // relative to it, and its OuterXml is what both notifications carry.
                taskNode = xmlDocument.DocumentElement;
                // This node is the gate for the whole method: without an activity there is no
                // activity id for the link and no contributor to notify, so nothing further runs.
                activityNode = taskNode.SelectSingleNode("PROCESS_ACTIVITY/ACTIVITY");
                if (activityNode != null)
                {
                    // Once an activity is present, WORKFLOWPROCESSID is required: SelectSingleNode
                    // returns null when the element is missing, and reading InnerText on null
                    // throws NullReferenceException.
                    workflowProcessId = taskNode.SelectSingleNode("WORKFLOWPROCESSID").InnerText;
                    // ACTIVITYID is read relative to the activity node; like the process id, it is
                    // required once the activity exists and is used only for the screen link in
                    // the first notification.
                    activityID = activityNode.SelectSingleNode("ACTIVITYID").InnerText;
                    // The four person lookups write display names as attributes onto the shared
                    // task XML before any message is built. Both later OuterXml copies therefore
                    // include the names, and moving these steps after the message construction
                    // would drop them. Each lookup is optional, but a person node that exists
                    // without a USER child throws, because SelectSingleNode returns null.
                    personNode = taskNode.SelectSingleNode("DELIVERABLE_TASK/WORKFLOWPROCESS/PROJECT_DELIVERABLE/WORKFLOWPROCESS/PROJECTMANAGER");
                    if (personNode != null)
                    {
                        ((XmlElement)personNode).SetAttribute("ProjectManager", mwb_Helper.getUserName(personNode.SelectSingleNode("USER").CreateNavigator()));
                    }
                    // Same enrichment for the acting project manager, which sits beside the
                    // project manager under the same nested WORKFLOWPROCESS path.
                    personNode = taskNode.SelectSingleNode("DELIVERABLE_TASK/WORKFLOWPROCESS/PROJECT_DELIVERABLE/WORKFLOWPROCESS/ACTINGPROJECTMANAGER");
                    if (personNode != null)
                    {
                        ((XmlElement)personNode).SetAttribute("ActingProjectManager", mwb_Helper.getUserName(personNode.SelectSingleNode("USER").CreateNavigator()));
                    }
                    // The deliverable manager sits one level higher than the two project manager
                    // nodes, directly under the deliverable task's WORKFLOWPROCESS.
                    personNode = taskNode.SelectSingleNode("DELIVERABLE_TASK/WORKFLOWPROCESS/DELIVERABLEMANAGER");
                    if (personNode != null)
                    {
                        ((XmlElement)personNode).SetAttribute("DeliverableManager", mwb_Helper.getUserName(personNode.SelectSingleNode("USER").CreateNavigator()));
                    }
                    // The task initiator is read directly under the root, not through the
                    // deliverable path.
                    personNode = taskNode.SelectSingleNode("TASKINITIATOR");
                    if (personNode != null)
                    {
                        ((XmlElement)personNode).SetAttribute("TaskInitiator", mwb_Helper.getUserName(personNode.SelectSingleNode("USER").CreateNavigator()));
                    }
                    // One facade instance is created up front and reused for both stamps,
                    // whichever of the two notifications actually runs.
                    NotificationFacadeClass notificationFacadeClass = new NotificationFacadeClass(this.SessionID, this.UserID, this.TenantName, this.CurrentLanguage);
                    // Plain string equality compares IDs as text. For example, "42" and "042"
                    // count as different users, so a new contributor ID of "042" with a UserID of
                    // "42" still triggers the first email. When the IDs match, the first
                    // notification is skipped and errorMsg stays null, so the second notification
                    // can still run.
                    if (str_NewContributorID != this.UserID)
                    {
                        // Convert.ToUInt64 throws FormatException for non-numeric text and
                        // OverflowException for values such as "-1". Either exception stops the
                        // method before anything is sent in this branch.
                        NotificationHelper notificationHelper = new NotificationHelper(Convert.ToUInt64(this.UserID), Convert.ToUInt64(this.SessionID), this.CurrentLanguage, this.TenantName);
                        // Init receives the template code and the acting user; the subject,
                        // message, link and channel added afterwards are combined by
                        // GetNotificationXML.
                        notificationHelper.Init("5003", this.UserID);
                        EmailChannel emailChannel = new EmailChannel(PriorityType.Normal, false);
                        // The recipient is the raw new contributor ID passed in by the caller; the
                        // name parameter is not used in this first notification.
                        emailChannel.AddRecipient("TO", str_NewContributorID, false);
                        notificationHelper.AddChannel(emailChannel);
                        // Both the message and the subject wrap the entire enriched task element,
                        // so the notification XML receives the same task data twice. The
                        // 500-character capacity is only an initial size; StringBuilder grows
                        // beyond it.
                        messageBuilder = new StringBuilder(500);
                        messageBuilder.Append("<MESSAGE>" + taskNode.OuterXml + "</MESSAGE>");
                        subjectBuilder = new StringBuilder(500);
                        subjectBuilder.Append("<SUBJECT>" + taskNode.OuterXml + "</SUBJECT>");
                        // Each call reassigns errorMsg, so the check before stamping sees only the
                        // value returned by GetNotificationXML.
                        errorMsg = notificationHelper.AddSubject(subjectBuilder.ToString());
                        errorMsg = notificationHelper.AddMessage(messageBuilder.ToString());
                        // The link is built for the "MarketingWorkbench" screen in "RESPONSE"
                        // mode. It uses the workflow process id and activity id read from the task
                        // XML earlier.
                        errorMsg = notificationHelper.AddLink("TaskScreenURL", mwb_Helper.GetEmailScreenURL("MarketingWorkbench", workflowProcessId, "RESPONSE", activityID));
                        // The notification XML comes back through the out parameter; the stamp
                        // happens only when no error text was returned and XML was actually
                        // produced.
                        errorMsg = notificationHelper.GetNotificationXML(out notification);
                        if (errorMsg == null && notification != null)
                        {
                            // StampNotification's return value becomes the errorMsg that gates the
                            // second notification.
                            errorMsg = notificationFacadeClass.StampNotification(notification);
                        }
                    }
                    // The second notification runs only when errorMsg is null or empty. That is
                    // the case when the first branch was skipped, or when its final call and the
                    // stamp both reported nothing. A non-empty error string from either the first
                    // GetNotificationXML or the first StampNotification suppresses the second
                    // notification silently.
                    if (string.IsNullOrEmpty(errorMsg))
                    {
                        // This path is relative to the activity node, not to the task root. If the
                        // activity has no contributor element, the second notification is skipped
                        // without error.
                        personNode = activityNode.SelectSingleNode("ACTIVITY_CONTRIBUTOR");
                        if (personNode != null)
                        {
                            // A fresh helper is created so that nothing added for the first
                            // notification (recipient, subject, message, link) carries over into
                            // this one.
                            NotificationHelper notificationHelper = new NotificationHelper(Convert.ToUInt64(this.UserID), Convert.ToUInt64(this.SessionID), this.CurrentLanguage, this.TenantName);
                            notificationHelper.Init("5007", this.UserID);
                            EmailChannel emailChannel = new EmailChannel(PriorityType.Normal, false);
                            // The recipient is the USERID inside the contributor's USER element; a
                            // contributor node without it makes SelectSingleNode return null and
                            // InnerText throw.
                            emailChannel.AddRecipient("TO", personNode.SelectSingleNode("USER/USERID").InnerText, false);
                            notificationHelper.AddChannel(emailChannel);
                            messageBuilder = new StringBuilder(500);
                            // The new contributor's name becomes a single-quoted NewContributor
                            // attribute on MESSAGE. It passes through
                            // ALSolutionCommon.TrimAndReplaceSpecialChars before being
                            // concatenated into the markup. The task XML follows inside the
                            // element, as in the first message.
                            messageBuilder.Append("<MESSAGE NewContributor='" + ALSolutionCommon.TrimAndReplaceSpecialChars(str_NewContributorName) + "'>" + taskNode.OuterXml + "</MESSAGE>");
                            subjectBuilder = new StringBuilder(500);
                            subjectBuilder.Append("<SUBJECT>" + taskNode.OuterXml + "</SUBJECT>");
                            errorMsg = notificationHelper.AddSubject(subjectBuilder.ToString());
                            errorMsg = notificationHelper.AddMessage(messageBuilder.ToString());
                            // Unlike the first notification, no link is added here, so this
                            // notification carries only subject and message.
                            errorMsg = notificationHelper.GetNotificationXML(out notification);
                            if (errorMsg == null && notification != null)
                            {
                                // The result is stored but not checked again, since this is the
                                // last step of the method.
                                errorMsg = notificationFacadeClass.StampNotification(notification);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Any exception, including XML parse errors, missing required nodes and conversion
                // errors, propagates to the caller. If the failure happens after the first stamp,
                // that first notification has already been handed to the notification facade.
                throw ex;
            }
        }


        /// <summary>
        /// Returns a SEARCH request rooted at WORKFLOWPROCESS, filtered with the IN operator on
        /// WORKFLOWPROCESSID. The argument is escaped with SecurityElement.Escape and placed
        /// between parentheses as given. For example, "101,102" becomes "(101,102)" and an empty
        /// string becomes "()". The caller must therefore supply the list already in the separator
        /// format the search expects. Only XML special characters are escaped; the list items are
        /// not quoted or validated.
        /// </summary>
        private string getSearchXMLForDeliverableGrid_Deliverable(string str_DeliverableProcessIDs)
        {
            System.Text.StringBuilder strsb = null;
            // The 1000-character capacity is an initial size; the appended template is larger, and
            // StringBuilder grows to fit it.
            strsb = new System.Text.StringBuilder(1000);
            // The request nests relationships four levels deep under each matched process. The
            // first level is PROCESS_ACTIVITY: activities sorted by STARTDATE then SEQUENCENUMBER,
            // with dates, status and name, plus ACTIVITY_INFORMATION for percent done and start
            // mode. Under it, SUBFLOWACTIVITY returns the subprocess id, its TASKINITIATOR names
            // and its workflow information. The subprocess's own PROCESS_ACTIVITY list is filtered
            // to activities that are neither start nor end, sorted by sequence, and includes each
            // ACTIVITY_CONTRIBUTOR's names. AUTHORIZATIONREQUIRED is False, and the session values
            // are concatenated into single-quoted SESSIONINFO attributes without escaping.
            strsb.Append(@"<SEARCH>
                                    <SESSIONINFO SessionID='" + this.SessionID + @"' UserID='" + this.UserID + @"' TenantName='" + this.TenantName + @"' Language='" + this.CurrentLanguage + @"'/>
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
	                                            <EXPRESSIONVALUE>(" + System.Security.SecurityElement.Escape(str_DeliverableProcessIDs) + @")</EXPRESSIONVALUE>
	                                            <FILTERID>1</FILTERID>
	                                            <ISCASESENSITIVE>False</ISCASESENSITIVE>
                                            </FILTER>
                                        </FILTERLIST>
                                        <SELECTLIST>
                                            <EXPRESSION>
	                                            <FIELDNAME>WORKFLOWPROCESSID</FIELDNAME>
	                                            <ALIAS>WORKFLOWPROCESSID</ALIAS>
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
                                                    <SELECTLIST>
	                                                    <EXPRESSION>
		                                                    <FIELDNAME>ACTIVITYID</FIELDNAME>
		                                                    <ALIAS>ACTIVITYID</ALIAS>
	                                                    </EXPRESSION>	                                                    	                                                    
                                                    </SELECTLIST>                                                     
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
            // The string is returned as is; nothing here parses it, so a malformed session value
            // or ID list shows up only when the receiver parses it.
            return strsb.ToString();


        }
        /// <summary>
        /// Returns a SEARCH request rooted at ACTIVITY rather than WORKFLOWPROCESS. A single
        /// EQUALTO filter on WORKFLOWPROCESSID, applied through the PROCESS_ACTIVITY relationship,
        /// selects the activities of one process. The id is escaped with SecurityElement.Escape but
        /// not wrapped in parentheses or quotes. The result is a flat activity list sorted by
        /// STARTDATE then SEQUENCENUMBER, with the same activity fields and ACTIVITY_INFORMATION as
        /// the deliverable variant.
        /// </summary>
        private string getSearchXMLForDeliverableGrid_Project(string str_ProjectID)
        {
            System.Text.StringBuilder strsb = null;
            // As in the deliverable variant, 1000 is only the starting capacity of the builder.
            strsb = new System.Text.StringBuilder(1000);
            // Under SUBFLOWACTIVITY this request collects different data from the deliverable
            // variant. DELIVERABLEMANAGER returns the id, names and login of the subprocess's
            // manager. PROCESSDENYACCESS_USER returns user ids restricted to STATUS equal to
            // "Active", and PROCESSDENYACCESS_GROUP returns group ids restricted to ISDELETED
            // equal to 0. It asks for no task initiator, workflow information or contributor data.
            // Like the other request, it sets AUTHORIZATIONREQUIRED to False and reads the READ
            // privilege name.
            strsb.Append(@"<SEARCH>
                                    <SESSIONINFO SessionID='" + this.SessionID + @"' UserID='" + this.UserID + @"' TenantName='" + this.TenantName + @"' Language='" + this.CurrentLanguage + @"'/>
                                    <TARGETOBJECT>ACTIVITY</TARGETOBJECT>
                                    <TARGETOBJECTTYPE>ENTITY</TARGETOBJECTTYPE>
                                    <AUTHORIZATIONREQUIRED>False</AUTHORIZATIONREQUIRED>
                                    <SEARCHALLFACETS>False</SEARCHALLFACETS>
                                    <TARGETENTITY>
                                        <PRIVILEGENAME>READ</PRIVILEGENAME>
                                        <FILTERLIST>
                                            <FILTER>
	                                            <EXPRESSION>WORKFLOWPROCESSID</EXPRESSION>
	                                            <OPERATOR>EQUALTO</OPERATOR>
	                                            <EXPRESSIONVALUE>" + System.Security.SecurityElement.Escape(str_ProjectID) + @"</EXPRESSIONVALUE>
	                                            <FILTERID>1</FILTERID>
                                                <RELATIONSHIPNAME>PROCESS_ACTIVITY</RELATIONSHIPNAME>
	                                            <ISCASESENSITIVE>False</ISCASESENSITIVE>
                                            </FILTER>
                                        </FILTERLIST>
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
                                            <RELATIONSHIP NAME='DELIVERABLEMANAGER'>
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
                                            <RELATIONSHIP NAME='PROCESSDENYACCESS_USER'>
								                <SELECTLIST>
                                                    <EXPRESSION>
                                                        <FIELDNAME>USERID</FIELDNAME>
                                                        <ALIAS>USERID</ALIAS>
                                                    </EXPRESSION>
								                </SELECTLIST>
                                                <FILTERLIST>
                                                    <FILTER>
                                                        <EXPRESSION>STATUS</EXPRESSION>
                                                        <OPERATOR>EQUALTO</OPERATOR>
                                                        <EXPRESSIONVALUE>Active</EXPRESSIONVALUE>
                                                        <ISCASESENSITIVE>False</ISCASESENSITIVE>
                                                    </FILTER>
                                                </FILTERLIST>
							                </RELATIONSHIP>
                                            <RELATIONSHIP NAME='PROCESSDENYACCESS_GROUP'>
								                <SELECTLIST>
                                                    <EXPRESSION>
                                                        <FIELDNAME>GROUPID</FIELDNAME>
                                                        <ALIAS>GROUPID</ALIAS>
                                                    </EXPRESSION>
								                </SELECTLIST>
                                                <FILTERLIST>
                                                    <FILTER>
                                                        <EXPRESSION>ISDELETED</EXPRESSION>
                                                        <OPERATOR>EQUALTO</OPERATOR>
                                                        <EXPRESSIONVALUE>0</EXPRESSIONVALUE>
                                                        <ISCASESENSITIVE>False</ISCASESENSITIVE>
                                                    </FILTER>
                                                </FILTERLIST>
							                </RELATIONSHIP>                                                                                  
                                        </RELATIONSHIP>
                                    </TARGETENTITY>
                                </SEARCH>");
            // The finished request is returned as a string; it is not checked here for
            // well-formedness.
            return strsb.ToString();


        }
    }
}
