/*
 * Sends email notifications when readers are added to or removed from a workflow process, runs a
 * task-list search, looks up a deliverable, and rewrites a process's transitions after predecessor
 * edits. In StampNotificationForProjectReaders, recipients are read from the caller's process XML,
 * which is parsed before a hierarchical search overwrites that same ref string with the process
 * and its reader data. That search result becomes the subject and message of one notification per
 * listener code. updatePredecessors walks transitions marked Deleted or New and calls
 * ensureValidTransition for each deleted one; that call may add start or end links to the
 * deliverable process. It then collects all changes into one WORKFLOWPROCESS change XML and hands
 * it to UpdateDeliverable or UpdateProject. Every helper is built from the same SessionID, UserID,
 * TenantName and CurrentLanguage values.
 */
using System;
using System.Text;
using System.Xml;
using System.Xml.XPath;
using System.IO;
using Welbeza;
using System.Data.SqlClient;
using System.Data;

using Welbeza.Solutions.Facade.CommonFacade;
using Welbeza.Solutions.Facade.PMFacade;
using Welbeza.Solutions.Facade.InfrastructureFacade;
using Welbeza.Solutions.Facade.NotificationFacade;
using Welbeza.Solutions.Facade.UGMFacade;

namespace Welbeza.Solutions.Facade.MktgWorkBenchFacade
{
    public partial class MktgWorkBenchFacadeClass:BaseFacade
    {
        #region "  Public Methods "

        /// <summary>
        /// Picks listener codes from the two flags: added only gives 5002, removed only gives 5055,
        /// and both give both. With neither flag set, no branch assigns listeners or associations.
        /// str_ProcessXML is ref: the caller's copy supplies the recipients and comes back holding
        /// the search result. str_SendNotificationFor selects users, groups or both as recipients.
        /// str_EventFor selects the link added to a 5002 notification.
        /// </summary>
        public string StampNotificationForProjectReaders(ref string str_ProcessXML, string str_ProcessID, string str_ProcessDefinitionID, string str_SendNotificationFor, string 
            str_EventFor, bool bool_ReadersAdded, bool bool_ReadersRemoved)
        {
            StringBuilder stbGraphicsXml = null;
            StringBuilder stbSubject = null;
            StringBuilder stb_SearchXML = null;
            XmlDocument XDoc_ProcessXML = null;
            XPathNavigator XPNav_Node = null;
            XPathNavigator XPNav_Readers = null;
            XPathNavigator XPNav_FileSystemNode = null;
            XPathNodeIterator xpNI_Readers = null;
            XPathNodeIterator xpNI_fileSystemNodes = null;
            XPathDocument XPDoc_Readers = null;
            // Rebuilt for each listener code, so subject, message and links never carry over from
            // one notification to the next.
            NotificationHelper notificationHelper = null;
            // Also rebuilt per listener code, so recipients from the 5002 pass are not reused for
            // 5055.
            EmailChannel emailChannel = null;
            string strEmailID = null;
            string str_return = null;
            string strURL = null;
            string str_ProcessNtfnXML = null;
            string[] arrListener = null;
            string str_Associations = null;
            MWB_Helper mwbHelper = null;
            NotificationFacadeClass notificationFacadeClass = null;
            // Declared outside the listener loop and never reset. Once any pass adds a recipient,
            // later passes also go on to add a channel and stamp.
            bool bNtfnChannelAdded = false;
            SearchConfiguration searchConfiguration;
            try
            {
                // Create instance of MWB_Helper class
                mwbHelper = new MWB_Helper(SessionID, UserID, TenantName, CurrentLanguage);
                stb_SearchXML = new StringBuilder(50);
                // Parsed here, before GetHierarchialData replaces str_ProcessXML. The recipient
                // lists therefore come from the caller's input, including its DISASSOCIATE
                // markers, not from the search result.
                XPDoc_Readers = new XPathDocument(new StringReader(str_ProcessXML));
                // identify the eventname and get the associated facets
                if (bool_ReadersAdded && !bool_ReadersRemoved)
                {
                    // get the facets and generate the searchxml
                    mwbHelper.GetAssociatedFacetListForNotifications("5002", str_ProcessDefinitionID, SolutionName,  out  str_Associations);                    
                    // The array drives the notification loop below, with one notification per
                    // entry.
                    arrListener = new string[1] { "5002" };
                }
                // Removed-only case; the added-only case was handled just above.
                if (!bool_ReadersAdded)
                {
                    if (bool_ReadersRemoved)
                    {
                        mwbHelper.GetAssociatedFacetListForNotifications("5055", str_ProcessDefinitionID, SolutionName, out str_Associations );
                        arrListener = new string[1] { "5055" };
                    }
                }
                // Both flags set: one helper call gets the facets for both codes, passed as a
                // comma-separated list. Two notifications are then sent.
                if (bool_ReadersAdded)
                {
                    if (bool_ReadersRemoved)
                    {
                        // add both facets to the Xml essential for concatenating the end results
                        mwbHelper.GetAssociatedFacetListForNotifications("5002, 5055", str_ProcessDefinitionID, SolutionName,  out  str_Associations );                        
                        arrListener = new string[2] {"5002", 
                                              "5055"};
                    }
                }                
                // prepare the searc xml
                stb_SearchXML.Append(@"<SEARCH>
				                            <SESSIONINFO SessionID='" + SessionID + "' UserID='" + UserID + "' TenantName='" + TenantName  + "' Language='" + CurrentLanguage + @"'/>
				                            <TARGETOBJECT>WORKFLOWPROCESS</TARGETOBJECT>
				                            <TARGETOBJECTTYPE>ENTITY</TARGETOBJECTTYPE>
                                            <AUTHORIZATIONREQUIRED>FALSE</AUTHORIZATIONREQUIRED>
                                            <SEARCHALLFACETS>False</SEARCHALLFACETS>
				                            <TARGETENTITY>
				                            <PRIVILEGENAME>READ</PRIVILEGENAME> " + str_Associations + @"
                                            <FILTERLIST>
					                            <FILTER>
						                            <EXPRESSION>WORKFLOWPROCESSID</EXPRESSION>
						                            <OPERATOR>EQUALTO</OPERATOR>
						                            <EXPRESSIONVALUE>" + System.Security.SecurityElement.Escape(str_ProcessID) + @"</EXPRESSIONVALUE>
						                            <FILTERID>1</FILTERID>
						                            <ISCASESENSITIVE>False</ISCASESENSITIVE>
					                            </FILTER>
				                            </FILTERLIST>
                                            <RELATIONSHIP NAME='READERS'>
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
                                                    <EXPRESSION>
                                                        <FIELDNAME>EMAILID</FIELDNAME>
                                                        <ALIAS>EMAILID</ALIAS>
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
                                            <RELATIONSHIP NAME='PROCESSREADER_GROUPS'>
                                                <SELECTLIST>
                                                    <EXPRESSION>
                                                        <FIELDNAME>GROUPID</FIELDNAME>
                                                        <ALIAS>GROUPID</ALIAS>
                                                    </EXPRESSION>
                                                    <EXPRESSION>
                                                        <FIELDNAME>GROUPNAME</FIELDNAME>
                                                        <ALIAS>GROUPNAME</ALIAS>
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
                                        </TARGETENTITY>
                                    </SEARCH>");               
                // Instantiate the Search Configuration Service
                searchConfiguration = new SearchConfiguration(SessionID, UserID, TenantName, CurrentLanguage);
                // The search asks for the WORKFLOWPROCESS whose ID equals the escaped process ID.
                // It uses two relationships: READERS, returning names, login and email of Active
                // users, and PROCESSREADER_GROUPS, returning ID and name of groups with ISDELETED
                // 0. str_Associations is inserted into TARGETENTITY unescaped. GetHierarchialData
                // writes its result into str_ProcessXML.
                str_return = searchConfiguration.GetHierarchialData(stb_SearchXML.ToString(), ref str_ProcessXML);
                // An empty return is the success path. Any other value skips all notification work
                // and is returned to the caller as is.
                if (string.IsNullOrEmpty(str_return))
                {
                    // The collection wrapper is removed by plain text replacement so the process
                    // becomes the document root. LoadXml needs a single root, so this relies on
                    // the search returning one process.
                    str_ProcessXML = str_ProcessXML.Replace("<WORKFLOWPROCESSCOLLECTION>", string.Empty);
                    str_ProcessXML = str_ProcessXML.Replace("</WORKFLOWPROCESSCOLLECTION>", string.Empty);
                    XDoc_ProcessXML = new XmlDocument();
                    XDoc_ProcessXML.LoadXml(str_ProcessXML);
                    // fetch the xml navigator on the complete Process Xml.
                    XPNav_Node = XDoc_ProcessXML.CreateNavigator();
                    // Every FILESYSTEM element anywhere in the result is stripped before the XML
                    // is used as message content.
                    xpNI_fileSystemNodes = XPNav_Node.Select("descendant::FILESYSTEM");
                    while (xpNI_fileSystemNodes.MoveNext())
                    {
                        XPNav_FileSystemNode = xpNI_fileSystemNodes.Current;
                        // DeleteSelf removes the node the iterator is standing on. The selection
                        // is therefore run again after each delete, and the loop ends once a fresh
                        // select finds no FILESYSTEM node.
                        XPNav_FileSystemNode.DeleteSelf();
                        xpNI_fileSystemNodes = XPNav_Node.Select("descendant::FILESYSTEM");
                    }
                    foreach (string strListener in arrListener)
                    {
                        // Create Notification Helper
                        notificationHelper = new NotificationHelper(Convert.ToUInt64(UserID), Convert.ToUInt64(SessionID), CurrentLanguage, TenantName);
                        // Init ties the helper to the current listener code, the acting user and
                        // the process definition.
                        notificationHelper.Init(strListener, UserID, str_ProcessDefinitionID);
                        // create the email channel
                        emailChannel = new EmailChannel(PriorityType.High, false);
                        // A fresh navigator over the caller's original XML for each pass, not over
                        // the search result.
                        XPNav_Readers = XPDoc_Readers.CreateNavigator();
                        // The mode is compared in upper case, so "user" and "User" both match. Any
                        // value other than USER, GROUP or USERGROUP adds no recipients.
                        if (str_SendNotificationFor.ToUpper() == "USER")
                        {
                            // Code 5002 takes READERS entries without a DISASSOCIATE attribute,
                            // and 5055 takes those with DISASSOCIATE='TRUE'. The same input XML
                            // can therefore feed both passes with different recipients.
                            if (strListener == "5002")
                            {
                                //Iterate through all the readers which have not been disassociated
                                xpNI_Readers = XPNav_Readers.Select("WORKFLOWPROCESS/READERS[not(attribute::DISASSOCIATE)]");
                            }
                            else if (strListener == "5055")
                            {
                                //Iterate through all the readers which have disassociated
                                xpNI_Readers = XPNav_Readers.Select("WORKFLOWPROCESS/READERS[@DISASSOCIATE='TRUE']");
                            }
                            while (xpNI_Readers.MoveNext())
                            {
                                // The node's full string value, its concatenated text, is what is
                                // handed to AddRecipient.
                                strEmailID = xpNI_Readers.Current.Value;
                                // The third argument is false for user entries and true for group
                                // entries, here and in the other branches.
                                emailChannel.AddRecipient("TO", strEmailID, false);
                                // Set the flag to indicate that the ntfn channels have been added
                                bNtfnChannelAdded = true;
                            }
                        }
                        else if (str_SendNotificationFor.ToUpper() == "GROUP")
                        {
                            // Same split as for users, applied to PROCESSREADER_GROUPS entries.
                            if (strListener == "5002")
                            {
                                //Iterate through all the reader_groups which have not been disassociated
                                xpNI_Readers = XPNav_Readers.Select("WORKFLOWPROCESS/PROCESSREADER_GROUPS[not(attribute::DISASSOCIATE)]");
                            }
                            else if (strListener == "5055")
                            {
                                //Iterate through all the reader_groups which have disassociated
                                xpNI_Readers = XPNav_Readers.Select("WORKFLOWPROCESS/PROCESSREADER_GROUPS[@DISASSOCIATE='TRUE']");
                            }
                            while (xpNI_Readers.MoveNext())
                            {
                                strEmailID = xpNI_Readers.Current.Value;
                                emailChannel.AddRecipient("TO", strEmailID, true);
                                // Set the flag to indicate that the ntfn channels have been added
                                bNtfnChannelAdded = true;
                            }
                        }
                        else if (str_SendNotificationFor.ToUpper() == "USERGROUP")
                        {
                            // USERGROUP puts both the user selection and the group selection into
                            // the same email channel.
                            if (strListener == "5002")
                            {
                                //Iterate through all the readers which have not been disassociated
                                xpNI_Readers = XPNav_Readers.Select("WORKFLOWPROCESS/READERS[not(attribute::DISASSOCIATE)]");
                            }
                            else if (strListener == "5055")
                            {
                                //Iterate through all the readers which have disassociated
                                xpNI_Readers = XPNav_Readers.Select("WORKFLOWPROCESS/READERS[@DISASSOCIATE='TRUE']");
                            }
                            while (xpNI_Readers.MoveNext())
                            {
                                strEmailID = xpNI_Readers.Current.Value;
                                emailChannel.AddRecipient("TO", strEmailID, false);
                                // Set the flag to indicate that the ntfn channels have been added
                                bNtfnChannelAdded = true;
                            }

                            // xpNI_Readers is reselected here, so the group pass does not continue
                            // the exhausted user iterator.
                            if (strListener == "5002")
                            {
                                //Iterate through all the reader_groups which have not been disassociated
                                xpNI_Readers = XPNav_Readers.Select("WORKFLOWPROCESS/PROCESSREADER_GROUPS[not(attribute::DISASSOCIATE)]");
                            }
                            else if (strListener == "5055")
                            {
                                //Iterate through all the reader_groups which have disassociated
                                xpNI_Readers = XPNav_Readers.Select("WORKFLOWPROCESS/PROCESSREADER_GROUPS[@DISASSOCIATE='TRUE']");
                            }
                            while (xpNI_Readers.MoveNext())
                            {
                                strEmailID = xpNI_Readers.Current.Value;
                                emailChannel.AddRecipient("TO", strEmailID, true);
                                // Set the flag to indicate that the ntfn channels have been added
                                bNtfnChannelAdded = true;
                            }
                        }
                        // A notification is built only when some recipient was added (see the
                        // flag's note above).
                        if (bNtfnChannelAdded)
                        {                            
                            // add the email channel
                            notificationHelper.AddChannel(emailChannel);
                            stbGraphicsXml = new StringBuilder(100);
                            // Subject and message both wrap the whole search result, with
                            // FILESYSTEM nodes removed, inside MESSAGE and SUBJECT elements.
                            stbGraphicsXml.Append("<MESSAGE>" + XPNav_Node.InnerXml + "</MESSAGE>");
                            stbSubject = new StringBuilder(100);
                            stbSubject.Append("<SUBJECT>" + XPNav_Node.InnerXml + "</SUBJECT>");  
                            // Only the readers-added notification gets a read-only link. PROJECT
                            // gets the project screen URL and TASK gets the solution's READONLY
                            // screen URL; both use the same link name. Any other or empty
                            // str_EventFor adds no link.
                            if (strListener == "5002")
                            {
                                if (!string.IsNullOrEmpty(str_EventFor) && str_EventFor.ToUpper() == "PROJECT")
                                {
                                    strURL = GetEmailScreenURLForProject(str_ProcessID);
                                    str_return = notificationHelper.AddLink("RO_ProjectScreenURL", strURL);
                                }
                                else if (!string.IsNullOrEmpty(str_EventFor) && str_EventFor.ToUpper() == "TASK")
                                {                                    
                                    strURL = mwbHelper.GetEmailScreenURL(SolutionName, str_ProcessID, "READONLY", null);
                                    str_return = notificationHelper.AddLink("RO_ProjectScreenURL", strURL);
                                }
                            }
                            // The results of AddLink, AddSubject and AddMessage are overwritten
                            // without being checked. Only GetNotificationXML's result decides
                            // whether to stamp.
                            str_return = notificationHelper.AddSubject(stbSubject.ToString());
                            str_return = notificationHelper.AddMessage(stbGraphicsXml.ToString());
                            str_return = notificationHelper.GetNotificationXML(out str_ProcessNtfnXML);
                            
                            // Stamps only when GetNotificationXML returns null and actually
                            // produced XML.
                            if (str_return == null && str_ProcessNtfnXML != null)
                            {
                                notificationFacadeClass = new NotificationFacadeClass(SessionID, UserID, TenantName, CurrentLanguage);
                                str_return =
                                    notificationFacadeClass.StampNotification(str_ProcessNtfnXML);
                            }
                        }
                    }
                }
                // Returns the search's non-empty result on failure. Otherwise it returns whatever
                // the last executed step set: StampNotification's result, or GetNotificationXML's
                // when no stamp ran. It is null when no pass added a recipient.
                return str_return;
            }
            catch (Exception exc)
            {
                throw exc;
            }
        }

        /// <summary>
        /// str_TaskListXML is a search template holding the $FILTERCOMBINATION$ token.
        /// PrepareFilterCombination rewrites Ps_InputXML by ref for the TASKLIST object, and the
        /// result replaces the token, or an empty string removes it. The same ref variable then
        /// receives the search result, so the caller's template is overwritten. For example, with
        /// an empty filter, "...&lt;X&gt;$FILTERCOMBINATION$&lt;/X&gt;..." is searched as
        /// "...&lt;X&gt;&lt;/X&gt;...".
        /// </summary>
        public string GetAllTasks(string Ps_InputXML, ref string str_TaskListXML)
        {
            string inputXml = null;
            string str_result = null;
            SearchConfiguration searchConfiguration;
            MWB_Helper mwbHelper;
            string objectName = "TASKLIST";
            try
            {
                searchConfiguration = new SearchConfiguration(SessionID, UserID, TenantName, CurrentLanguage);
                mwbHelper = new MWB_Helper(SessionID, UserID, TenantName, CurrentLanguage);
                mwbHelper.PrepareFilterCombination(ref Ps_InputXML, objectName);
                // With an empty template, inputXml stays null and null is what the search
                // receives.
                if (!string.IsNullOrEmpty(str_TaskListXML))
                {
                    if (!string.IsNullOrEmpty(Ps_InputXML))
                    {
                        inputXml = str_TaskListXML.Replace("$FILTERCOMBINATION$", Ps_InputXML);
                    }
                    else
                    {
                        inputXml = str_TaskListXML.Replace("$FILTERCOMBINATION$", "");
                    }
                }
                str_result = searchConfiguration.GetHierarchialData(inputXml, ref str_TaskListXML);
                return str_result;
            }
            catch (Exception exc)
            {
                throw exc;
            }
        }

        /// <summary>
        /// Wraps the process definition's additional facets in an ASSOCIATION element. Facets
        /// "&lt;F/&gt;" give "&lt;ASSOCIATION&gt;&lt;F/&gt;&lt;/ASSOCIATION&gt;". No facets give
        /// "&lt;ASSOCIATION GetAllFacets='TRUE'&gt;&lt;/ASSOCIATION&gt;", which asks for all
        /// facets. Only WORKFLOWPROCESSID is requested for the deliverable with the given ID.
        /// </summary>
        private string getDeliverable(string str_PackageDefID, string str_ProcessDefID, string str_DeliverableID)
        {
            string str_AssociatedFacets = null;
            string str_Deliverable;
            StringBuilder stb_Node = null;
            StringBuilder stb_WPList = null;
            try
            {
                stb_Node = new StringBuilder(200);
                //	Retrieve Additional Facets for process def, and get target deliverable, namely - the corresponding instance
                str_AssociatedFacets = getAssociatedAdditionalFacets (str_PackageDefID, str_ProcessDefID);
                if (!string.IsNullOrEmpty(str_AssociatedFacets))
                {
                    stb_Node.Append ("<ASSOCIATION>" + str_AssociatedFacets);
                }
                else
                {
                    stb_Node.Append ("<ASSOCIATION GetAllFacets='TRUE'>");
                }
                // Closes the element opened in either branch above.
                stb_Node.Append("</ASSOCIATION>");        
                stb_WPList = new StringBuilder(100);
                stb_WPList.Append(@"<WORKFLOWPROCESS>
                                            <WORKFLOWPROCESSID/>
                                         </WORKFLOWPROCESS>");
                // GetDeliverable, with a capital G, is a different member from this method and
                // fills str_Deliverable through its out parameter.
                GetDeliverable(str_DeliverableID, stb_WPList.ToString(), stb_Node.ToString(), out str_Deliverable);
                return str_Deliverable;
            }
            catch(Exception exc)
            {
                throw exc;
            }
        }

        /// <summary>
        /// Returns only the process-definition facets; the deliverable-definition facets are
        /// discarded. If either ID is null or empty, the helper is not called and null is returned,
        /// which makes getDeliverable request all facets.
        /// </summary>
        private string getAssociatedAdditionalFacets (string str_PackageDefID, string str_ProcessDefID)
        {
            string str_ProcessDefFacet = null;
            string str_DelDefFacet;
            MWB_Helper mwbHelper = null;
            try
            {
                if (!string.IsNullOrEmpty(str_PackageDefID) && !string.IsNullOrEmpty(str_ProcessDefID))
                {
                    mwbHelper = new MWB_Helper(SessionID, UserID, TenantName, CurrentLanguage);
                    mwbHelper.GetAssociatedAdditionalFacets(str_PackageDefID, str_ProcessDefID, null ,false, out str_ProcessDefFacet, out str_DelDefFacet);
                }
                return str_ProcessDefFacet;
            }
            catch (Exception exc)
            {
                throw exc;
            }
        }

        /// <summary>
        /// Builds a single change XML for the process from its Deleted and New transitions and
        /// submits it with a timeline event. The shape is: the WORKFLOWPROCESSID, one
        /// disassociating PROCESS_TRANSITION per deleted transition, one PROCESS_TRANSITION group
        /// of added transitions, then optional activity changes. If nothing is marked, both out
        /// values and the result stay null and no update runs. An error from ensureValidTransition
        /// returns at once with str_DeliverableInputXml still null.
        /// </summary>
        private string updatePredecessors(bool b_IsTaskPredecessor, string str_DeliverableID, XmlNode xmlNode_DeliverableProcess, XmlNode xmlNode_ProcessTransition, string str_ChanageActivitySDLock, out string str_DeliverableInputXml, out string str_InputFileModified)
        {
            string str_result = null;
            XmlNodeList xmlNodeLst_FTransitions;
            XmlNode XMLNode_TransitionNode;
            bool b_PredecessorDeleted = false;
            bool b_NewTransition = false;
            bool b_ProcessTransition = true;
            StringBuilder stb_DelInputXml = null;
            StringBuilder stb_AddTransition = null;
            string str_AddSuccessor;
            string str_AddPredecessor;
            XmlNode xmlNode_Graphics;
            string strGraphicsInfo = null;
            XmlNode xmlNode_Operation = null;
            XmlNode xmlNode_PredecessorDeleted = null;
            try
            {
                str_InputFileModified = null;
                //	Update Transition properties
                UpdateGraphicsInfoBasedOnTransitionChanges (ref xmlNode_ProcessTransition);
                //	Instantiate node list with all Set and Deleted Transitions
                xmlNodeLst_FTransitions = xmlNode_ProcessTransition.SelectNodes("TRANSITION[@Operation='Deleted' or @Operation='New']");
                str_DeliverableInputXml = null;
                if (xmlNodeLst_FTransitions.Count > 0)
                {
                    stb_DelInputXml = new StringBuilder(250);
                    // The process ID is XML-escaped. Transition IDs and activity IDs appended
                    // below are inserted as they are.
                    stb_DelInputXml.Append ("<WORKFLOWPROCESS><WORKFLOWPROCESSID>" + System.Security.SecurityElement.Escape(str_DeliverableID) + "</WORKFLOWPROCESSID>");
                    foreach (XmlNode XMLNodeTransition in xmlNodeLst_FTransitions)
                    {
                        str_AddSuccessor = null;
                        str_AddPredecessor = null;
                        XMLNode_TransitionNode = XMLNodeTransition;
                        // A marked transition missing its Operation attribute matches neither
                        // branch and adds nothing.
                        xmlNode_Operation = XMLNode_TransitionNode.Attributes.GetNamedItem("Operation","");
                        if ((xmlNode_Operation != null) && (xmlNode_Operation.InnerText.ToUpper().Equals("DELETED")))
                        {
                            xmlNode_PredecessorDeleted = XMLNode_TransitionNode.Attributes.GetNamedItem("PredecessorDeleted", "");
                            if ((xmlNode_PredecessorDeleted != null) && (xmlNode_PredecessorDeleted.InnerText.ToUpper().Equals("TRUE")))
                            {
                                // Like b_NewTransition, this flag accumulates over all transitions
                                // and later chooses the timeline event.
                                b_PredecessorDeleted = true;
                            }
                            //	Create transition element and remove transition association xml
                            stb_DelInputXml.Append ("<PROCESS_TRANSITION TYPE='RELATION' DISASSOCIATE='TRUE'>" + XMLNode_TransitionNode.SelectSingleNode("TRANSITIONID").InnerText + "</PROCESS_TRANSITION>");
                            // May add links from the start activity or to the end activity into
                            // xmlNode_DeliverableProcess. Those links come back as XML fragments
                            // to put into the added-transitions group.
                            str_result = ensureValidTransition(xmlNode_DeliverableProcess, XMLNode_TransitionNode, out str_AddPredecessor, out str_AddSuccessor, ref str_InputFileModified);
                            if (!string.IsNullOrEmpty(str_result))
                            {
                               return str_result;
                            }
                            if (!string.IsNullOrEmpty(str_AddPredecessor))
                            {
                                // <$PROCESSTRANSITION$> marks where the next fragment goes. The
                                // first fragment opens the group and appends fragment plus token;
                                // later ones replace the token with fragment plus token. Only one
                                // token exists at a time, so Replace hits one place.
                                if (b_ProcessTransition)
                                {
                                    stb_DelInputXml.Append ("<PROCESS_TRANSITION TYPE='RELATION'>");
                                    stb_DelInputXml.Append (str_AddPredecessor + "<$PROCESSTRANSITION$>");
                                    b_ProcessTransition = false;
                                }
                                else
                                {
                                    stb_DelInputXml.Replace ("<$PROCESSTRANSITION$>", str_AddPredecessor + "<$PROCESSTRANSITION$>");
                                }
                            }
                            // Deleting A→B where B has no other incoming link and A no other
                            // outgoing link gives both a predecessor and a successor fragment.
                            // Both land in the same group, in that order.
                            if (!string.IsNullOrEmpty(str_AddSuccessor))
                            {
                                if (b_ProcessTransition)
                                {
                                    stb_DelInputXml.Append ("<PROCESS_TRANSITION TYPE='RELATION'>");
                                    stb_DelInputXml.Append (str_AddSuccessor + "<$PROCESSTRANSITION$>");
                                    b_ProcessTransition = false;
                                }
                                else
                                {
                                    stb_DelInputXml.Replace ("<$PROCESSTRANSITION$>", str_AddSuccessor + "<$PROCESSTRANSITION$>");
                                }
                            }
                        }
                        else if ((xmlNode_Operation != null) && (xmlNode_Operation.InnerText.ToUpper().Equals ("NEW")))
                        {
                            // For a New transition, a compact TRANSITION is built holding IDs only
                            // for the from and to activities, plus any GRAPHICSINFO copied as XML.
                            b_NewTransition = true;
                            xmlNode_Graphics = XMLNode_TransitionNode.SelectSingleNode("GRAPHICSINFO");
                            if (xmlNode_Graphics != null)
                            {
                                strGraphicsInfo = xmlNode_Graphics.OuterXml;
                            }
                            stb_AddTransition = new StringBuilder(50);
                            // Transition, from and to IDs are read from fixed child paths. The
                            // name is passed through TrimAndReplaceSpecialChars before insertion.
                            stb_AddTransition.Append ("<TRANSITION><TRANSITIONID>" + XMLNode_TransitionNode.SelectSingleNode("TRANSITIONID").InnerText + "</TRANSITIONID><TRANSITIONNAME>" + ALSolutionCommon.TrimAndReplaceSpecialChars(XMLNode_TransitionNode.SelectSingleNode("TRANSITIONNAME").InnerText) + "</TRANSITIONNAME>" + strGraphicsInfo + "<FROMACTIVITY TYPE='RELATION' >" + XMLNode_TransitionNode.SelectSingleNode("FROMACTIVITY/ACTIVITY/ACTIVITYID").InnerText + "</FROMACTIVITY><TOACTIVITY TYPE='RELATION' >" + XMLNode_TransitionNode.SelectSingleNode("TOACTIVITY/ACTIVITY/ACTIVITYID").InnerText + "</TOACTIVITY></TRANSITION><$PROCESSTRANSITION$>");
                            if (b_ProcessTransition)
                            {
                                stb_DelInputXml.Append ("<PROCESS_TRANSITION TYPE='RELATION'>");
                                stb_DelInputXml.Append (stb_AddTransition.ToString());
                                b_ProcessTransition = false;
                            }
                            else
                            {
                                stb_DelInputXml.Replace ("<$PROCESSTRANSITION$>", stb_AddTransition.ToString());
                            }
                        }
                    }
                    //	Append process activity changes XML
                    if (!string.IsNullOrEmpty(str_ChanageActivitySDLock) && str_ChanageActivitySDLock.Length > 0)
                    {
                        // Activity changes go after the transitions. Because the group is closed
                        // only later, by replacing the token, anything appended after it already
                        // lies outside that group.
                        stb_DelInputXml.Append ("<PROCESS_ACTIVITY TYPE='RELATION' >" + str_ChanageActivitySDLock + "</PROCESS_ACTIVITY>");
                    }
                    if (stb_DelInputXml.ToString().IndexOf("<$PROCESSTRANSITION$>") != -1)
                    {
                        // The token becomes the closing tag. For example, "<PROCESS_TRANSITION
                        // TYPE='RELATION'>T1<$PROCESSTRANSITION$><PROCESS_ACTIVITY...>" becomes
                        // "...T1</PROCESS_TRANSITION><PROCESS_ACTIVITY...>". Without an opened
                        // group there is no token and nothing is replaced.
                        stb_DelInputXml.Replace("<$PROCESSTRANSITION$>", "</PROCESS_TRANSITION>");
                    }
                    stb_DelInputXml.Append ("</WORKFLOWPROCESS>");
                    str_DeliverableInputXml = stb_DelInputXml.ToString();
                    string str_TemplateChangeXML;
                    // A separate variable is passed by ref, so changes the update call makes to it
                    // do not alter str_DeliverableInputXml.
                    str_TemplateChangeXML = stb_DelInputXml.ToString();
                    // Task processes go to UpdateDeliverable and projects to UpdateProject, with
                    // the same event choice. New plus PredecessorDeleted gives the combined event;
                    // New alone gives Successor_Relationship_Added; PredecessorDeleted alone gives
                    // Predecessor_Relationship_Deleted; anything else gives TaskProcessUpdated.
                    // For example, one New transition and a separate Deleted one with
                    // PredecessorDeleted='TRUE' give the combined event.
                    if (b_IsTaskPredecessor)
                    {
                        if (b_NewTransition && b_PredecessorDeleted != false)
                        {
                            str_result = UpdateDeliverable (true, MWB_TimeLineEvents.Predecessor_Relationship_Deleted_AddedTaskProcess, ref str_TemplateChangeXML);
                        }
                        else if (b_NewTransition)
                        {
                            str_result = UpdateDeliverable (true, MWB_TimeLineEvents.Successor_Relationship_Added, ref str_TemplateChangeXML);
                        }
                        else if (b_PredecessorDeleted)
                        {
                            str_result = UpdateDeliverable (true, MWB_TimeLineEvents.Predecessor_Relationship_Deleted, ref str_TemplateChangeXML);
                        }
                        else
                        {
                            str_result = UpdateDeliverable(true, MWB_TimeLineEvents.TaskProcessUpdated, ref str_TemplateChangeXML);
                        }
                    }
                    else
                    {
                        if ((b_NewTransition) && (b_PredecessorDeleted != false))
                        {
                            str_result = UpdateProject(true, MWB_TimeLineEvents.Predecessor_Relationship_Deleted_AddedTaskProcess, ref str_TemplateChangeXML);
                        }
                        else if (b_NewTransition)
                        {
                            str_result = UpdateProject(true, MWB_TimeLineEvents.Successor_Relationship_Added, ref str_TemplateChangeXML);
                        }
                        else if (b_PredecessorDeleted)
                        {
                            str_result = UpdateProject(true, MWB_TimeLineEvents.Predecessor_Relationship_Deleted, ref str_TemplateChangeXML);
                        }
                        else
                        {
                            str_result = UpdateProject(true, MWB_TimeLineEvents.TaskProcessUpdated, ref str_TemplateChangeXML);
                        }
                    }
                }
                return str_result;
            }
            catch(Exception exc)
            {
                throw exc;
            }
        }

        /// <summary>
        /// Keeps the deliverable process connected after a transition is removed. If no transition
        /// in it leads into the removed transition's target activity, a link from the STARTACTIVITY
        /// activity is added. If none leaves its source activity, a link to the ENDACTIVITY
        /// activity is added. Each added link is returned as a compact New fragment and appended to
        /// the process's PROCESS_TRANSITION. str_InputFileModified becomes "TRUE". The return is
        /// null or empty on success, otherwise the error from GetUniqueID.
        /// </summary>
        private string ensureValidTransition(XmlNode xmlNode_DeliverableProcess, XmlNode TransitionNode, out string str_AddPredecessor, out string str_AddSuccessor, ref string str_InputFileModified)
        {
            ulong ul_SeqKeyNo = 0;
            string str_SeqKeyNo = null;
            string str_TransitionToActivityID;
            string str_TransitionFromActivityID;
            StringBuilder stb_Transitionxml = null;
            XPathNavigator XPNav_CriticalPath;
            XPathNavigator XPNav_ActivityPath;
            PMFacadeClass PMFacade = null;
            XmlNode xmlNode_CriticalPath = null;
            XmlNode xmlNode_TransitionNode = null;
            XmlNode xmlNode_ActivityNode = null;
            XmlNode xmlNode_ActivityID = null;
            XmlNode xmlNode_Graphics = null;
            StringBuilder stbXML_ActivityNode = null;
            XmlNode xmlNode_ActivityPath = null;
            string str_GraphicsInfo = null;
            try
            {
                PMFacade = new PMFacadeClass(SessionID, UserID, TenantName, CurrentLanguage);
                str_AddPredecessor = null;
                str_AddSuccessor = null;
                stbXML_ActivityNode = new StringBuilder(100);
                // A detached scratch element, used only to compute graphics for a candidate
                // transition before its compact form is built.
                xmlNode_CriticalPath = xmlNode_DeliverableProcess.OwnerDocument.CreateElement("PROCESS_TRANSITION");
                str_TransitionToActivityID = TransitionNode.SelectSingleNode("TOACTIVITY/ACTIVITY/ACTIVITYID").InnerText;
                str_TransitionFromActivityID = TransitionNode.SelectSingleNode("FROMACTIVITY/ACTIVITY/ACTIVITYID").InnerText;
                stb_Transitionxml = new StringBuilder(100);
                // Counts existing transitions whose TOACTIVITY activity ID text equals the target
                // ID. Zero means the target would have no predecessor.
                if (xmlNode_DeliverableProcess.SelectNodes("PROCESS_TRANSITION/TRANSITION[TOACTIVITY/ACTIVITY/ACTIVITYID/text()='" + str_TransitionToActivityID + "']").Count == 0)
                {
                    XPNav_CriticalPath = xmlNode_DeliverableProcess.SelectSingleNode("PROCESS_ACTIVITY/ACTIVITY[STARTACTIVITY='True']").CreateNavigator();
                    if (XPNav_CriticalPath != null)
                    {
                        // GetUniqueID writes the new ID into ul_SeqKeyNo. An empty return means
                        // success, and any other value is passed back as the error.
                        str_SeqKeyNo = PMFacade.GetUniqueID(ref ul_SeqKeyNo);
                        if (string.IsNullOrEmpty(str_SeqKeyNo))
                        {
                            // The ID is unquoted here, so XPath compares ACTIVITYID as a number.
                            xmlNode_ActivityNode = xmlNode_DeliverableProcess.SelectSingleNode("PROCESS_ACTIVITY/ACTIVITY[ACTIVITYID=" + str_TransitionToActivityID + "]");
                            // This scratch form carries full ACTIVITY XML in FROMACTIVITY and
                            // TOACTIVITY, in the shape UpdateGraphicsInfoBasedOnTransitionChanges
                            // is given elsewhere.
                            stbXML_ActivityNode.Append(@"<TRANSITION Operation='New'>
                                                        <TRANSITIONID>" + ul_SeqKeyNo.ToString() + "</TRANSITIONID><TRANSITIONNAME>From Activity " + ALSolutionCommon.TrimAndReplaceSpecialChars(XPNav_CriticalPath.SelectSingleNode("ACTIVITYNAME").Value) + " To Activity " + ALSolutionCommon.TrimAndReplaceSpecialChars(TransitionNode.SelectSingleNode("TOACTIVITY/ACTIVITY/ACTIVITYNAME").InnerText) + "</TRANSITIONNAME><FROMACTIVITY TYPE='RELATION' >" + XPNav_CriticalPath.OuterXml + "</FROMACTIVITY><TOACTIVITY TYPE='RELATION' >" + xmlNode_ActivityNode.OuterXml + @"</TOACTIVITY>
                                                    </TRANSITION>");
                            xmlNode_CriticalPath.InnerXml = stbXML_ActivityNode.ToString();
                            UpdateGraphicsInfoBasedOnTransitionChanges(ref xmlNode_CriticalPath);
                            xmlNode_Graphics = xmlNode_CriticalPath.SelectSingleNode("TRANSITION/GRAPHICSINFO");
                            if (xmlNode_Graphics != null)
                            {
                                str_GraphicsInfo = xmlNode_Graphics.OuterXml;
                            }
                            // The compact form returned to the caller carries IDs only, plus the
                            // computed graphics, and keeps Operation='New'.
                            stb_Transitionxml.Append(@"<TRANSITION Operation='New'>
                                                <TRANSITIONID>" + ul_SeqKeyNo.ToString() + "</TRANSITIONID><TRANSITIONNAME>From Activity " + ALSolutionCommon.TrimAndReplaceSpecialChars(XPNav_CriticalPath.SelectSingleNode("ACTIVITYNAME").Value) + " To Activity " + ALSolutionCommon.TrimAndReplaceSpecialChars(TransitionNode.SelectSingleNode("TOACTIVITY/ACTIVITY/ACTIVITYNAME").InnerText) + "</TRANSITIONNAME>" + str_GraphicsInfo + "<FROMACTIVITY TYPE='RELATION' >" + XPNav_CriticalPath.SelectSingleNode("ACTIVITYID").Value + "</FROMACTIVITY><TOACTIVITY TYPE='RELATION' >" + str_TransitionToActivityID + @"</TOACTIVITY>
                                            </TRANSITION>");
                            str_InputFileModified = "TRUE";
                            str_AddPredecessor = stb_Transitionxml.ToString();
                            // Appending through InnerXml reparses all of PROCESS_TRANSITION's
                            // content. Child nodes obtained from it before this point are replaced
                            // by new node objects.
                            xmlNode_DeliverableProcess.SelectSingleNode("PROCESS_TRANSITION").InnerXml += str_AddPredecessor;
                            // The appended copy is found again by its new ID so it can be expanded
                            // in place.
                            xmlNode_TransitionNode = xmlNode_DeliverableProcess.SelectSingleNode("PROCESS_TRANSITION/TRANSITION[TRANSITIONID='" + ul_SeqKeyNo.ToString() + "']");	
                            // The stored copy loses Operation='New'; the returned fragment keeps
                            // it.
                            xmlNode_TransitionNode.Attributes.RemoveAll();
                            xmlNode_ActivityID = xmlNode_TransitionNode.SelectSingleNode("FROMACTIVITY");
                            xmlNode_ActivityPath = xmlNode_DeliverableProcess.SelectSingleNode("PROCESS_ACTIVITY/ACTIVITY[ACTIVITYID='" + xmlNode_ActivityID.InnerText + "']");														
                            // The activity ID text is swapped for that activity's full XML, and
                            // the TYPE attribute is dropped. The stored transition thus takes the
                            // nested form the existence checks query.
                            xmlNode_ActivityID.InnerText = "";
                            xmlNode_ActivityID.InnerXml = xmlNode_ActivityPath.OuterXml;
                            xmlNode_ActivityID.Attributes.RemoveAll();
                            xmlNode_ActivityID = xmlNode_TransitionNode.SelectSingleNode("TOACTIVITY");
                            xmlNode_ActivityPath = xmlNode_DeliverableProcess.SelectSingleNode("PROCESS_ACTIVITY/ACTIVITY[ACTIVITYID='" + xmlNode_ActivityID.InnerText + "']");														
                            xmlNode_ActivityID.InnerText = "";	
                            xmlNode_ActivityID.InnerXml = xmlNode_ActivityPath.OuterXml;
                            xmlNode_ActivityID.Attributes.RemoveAll();
                        }
                        else
                        {
                            // ID allocation failed: the error is returned and str_AddPredecessor
                            // stays null.
                            return str_SeqKeyNo;
                        }
                    }
                }
                // Cleared so a successor link never reuses the predecessor link's graphics.
                str_GraphicsInfo = null;
                // Runs even when a predecessor link was just added. The predecessor link leaves
                // from the start activity, so it does not count as an outgoing link of this source
                // activity.
                if (xmlNode_DeliverableProcess.SelectNodes("PROCESS_TRANSITION/TRANSITION[FROMACTIVITY/ACTIVITY/ACTIVITYID/text()='" + str_TransitionFromActivityID + "']").Count == 0)
                {
                    XPNav_ActivityPath = xmlNode_DeliverableProcess.SelectSingleNode("PROCESS_ACTIVITY/ACTIVITY[ENDACTIVITY='True']").CreateNavigator();
                    if (XPNav_ActivityPath != null)
                    {
                        str_SeqKeyNo = PMFacade.GetUniqueID(ref ul_SeqKeyNo);
                        if (string.IsNullOrEmpty(str_SeqKeyNo))
                        {
                            xmlNode_ActivityNode = xmlNode_DeliverableProcess.SelectSingleNode("PROCESS_ACTIVITY/ACTIVITY[ACTIVITYID=" + str_TransitionFromActivityID + "]");
                            // The scratch builder is emptied before reuse; without this the second
                            // TRANSITION would follow the first one in the text.
                            stbXML_ActivityNode.Remove(0, stbXML_ActivityNode.Length);
                            stbXML_ActivityNode.Append(@"<TRANSITION Operation='New'>
                                                        <TRANSITIONID>" + ul_SeqKeyNo.ToString() + "</TRANSITIONID><TRANSITIONNAME>From Activity " + ALSolutionCommon.TrimAndReplaceSpecialChars(TransitionNode.SelectSingleNode("FROMACTIVITY/ACTIVITY/ACTIVITYNAME").InnerText) + " To Activity " + ALSolutionCommon.TrimAndReplaceSpecialChars(XPNav_ActivityPath.SelectSingleNode("ACTIVITYNAME").Value) + "</TRANSITIONNAME><FROMACTIVITY TYPE='RELATION' >" + xmlNode_ActivityNode.OuterXml + "</FROMACTIVITY><TOACTIVITY TYPE='RELATION' >" + XPNav_ActivityPath.OuterXml + @"</TOACTIVITY>
                                                    </TRANSITION>");
                            xmlNode_CriticalPath.InnerXml = stbXML_ActivityNode.ToString();
                            UpdateGraphicsInfoBasedOnTransitionChanges(ref xmlNode_CriticalPath);
                            xmlNode_Graphics = xmlNode_CriticalPath.SelectSingleNode("TRANSITION/GRAPHICSINFO");
                            if (xmlNode_Graphics != null)
                            {
                                str_GraphicsInfo = xmlNode_Graphics.OuterXml;
                            }
                            // Emptied for the same reason, so str_AddSuccessor holds only the
                            // successor link.
                            stb_Transitionxml.Remove(0, stb_Transitionxml.Length);
                            stb_Transitionxml.Append(@"<TRANSITION Operation='New'>
                                                <TRANSITIONID>" + ul_SeqKeyNo.ToString() + "</TRANSITIONID><TRANSITIONNAME>From Activity " + ALSolutionCommon.TrimAndReplaceSpecialChars(TransitionNode.SelectSingleNode("FROMACTIVITY/ACTIVITY/ACTIVITYNAME").InnerText) + " To Activity " + ALSolutionCommon.TrimAndReplaceSpecialChars(XPNav_ActivityPath.SelectSingleNode("ACTIVITYNAME").Value) + "</TRANSITIONNAME>" + str_GraphicsInfo + "<FROMACTIVITY TYPE='RELATION' >" + str_TransitionFromActivityID + "</FROMACTIVITY><TOACTIVITY TYPE='RELATION' >" + XPNav_ActivityPath.SelectSingleNode("ACTIVITYID").Value + @"</TOACTIVITY>
                                            </TRANSITION>");
                            str_InputFileModified = "TRUE";
                            str_AddSuccessor = stb_Transitionxml.ToString();
                            xmlNode_DeliverableProcess.SelectSingleNode("PROCESS_TRANSITION").InnerXml += str_AddSuccessor;
                            xmlNode_TransitionNode = xmlNode_DeliverableProcess.SelectSingleNode("PROCESS_TRANSITION/TRANSITION[TRANSITIONID='" + ul_SeqKeyNo.ToString() + "']");	
                            xmlNode_TransitionNode.Attributes.RemoveAll();
                            xmlNode_ActivityID = xmlNode_TransitionNode.SelectSingleNode("FROMACTIVITY");
                            xmlNode_ActivityPath = xmlNode_DeliverableProcess.SelectSingleNode("PROCESS_ACTIVITY/ACTIVITY[ACTIVITYID='" + xmlNode_ActivityID.InnerText + "']");														
                            xmlNode_ActivityID.InnerText = "";
                            xmlNode_ActivityID.InnerXml = xmlNode_ActivityPath.OuterXml;
                            xmlNode_ActivityID.Attributes.RemoveAll();

                            xmlNode_ActivityID = xmlNode_TransitionNode.SelectSingleNode("TOACTIVITY");
                            xmlNode_ActivityPath = xmlNode_DeliverableProcess.SelectSingleNode("PROCESS_ACTIVITY/ACTIVITY[ACTIVITYID='" + xmlNode_ActivityID.InnerText + "']");														
                            xmlNode_ActivityID.InnerText = "";	
                            xmlNode_ActivityID.InnerXml = xmlNode_ActivityPath.OuterXml;
                            xmlNode_ActivityID.Attributes.RemoveAll();
                        }
                        else
                        {
                            return str_SeqKeyNo;
                        }
                    }
                }
                // Null when no link was needed, otherwise the last GetUniqueID result, which is
                // empty here because a failure returned earlier.
                return str_SeqKeyNo;
            }
            catch(Exception exc)
            {
                throw exc;
            }
        }

        #endregion
        #region " Private Methods "

        #endregion
    }
}
