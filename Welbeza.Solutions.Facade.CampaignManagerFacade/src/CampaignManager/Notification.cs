/*
 * Sends an email notification for an entity event when the event's entry in the notification
 * configuration XML asks for one. StampNotification reads that entry, starts a NotificationHelper,
 * and calls FetchEmailRecipient to fill an EmailChannel. FetchEmailRecipient turns the configured
 * GROUP_ROLE and USER_ROLE names into search relationships through UsersAndGroupsRelationships,
 * runs the entity search through GetUserAndGroupRecipients, and adds offer manager groups through
 * GetOfferManagerRecipientGroups. StampNotification then adds the channel, subject and message,
 * builds the notification XML and stamps it through NotificationFacadeClass. Each step reports
 * success as a null or empty string, and the first non-empty result, which is error XML, is
 * returned at once.
 */
using System;
using System.Data;
using System.Xml.XPath;
using System.IO;
using System.Text;
using System.Collections.Generic;
using Welbeza.Solutions.Facade.CommonFacade;
using Welbeza.Solutions.Facade.CampaignManagerFacade.Common;
using Welbeza.Solutions.Facade.NotificationFacade;
using Welbeza;

namespace Welbeza.Solutions.Facade.CampaignManagerFacade.CampaignManager
{
    /// <summary>
    /// Builds and stamps email notifications for entity events; keeps an OfferFacade created with
    /// the same session values so offer manager groups can be added as recipients.
    /// </summary>
    public class Notification: BaseFacade
    {
        /// <summary>
        /// Search request for one entity with one equality filter. Placeholders: {0} is the target
        /// entity, {1} to {4} are language, tenant, user and session, {5} is the filter field and
        /// {6} its value, {7} holds relationship elements placed after the filter list, and {8}
        /// holds a select list placed before it.
        /// </summary>
        private const string BASICSEARCHINPUT_WITH_ONE_WHERE = "<SEARCH>\r\n                                            <TARGETOBJECT>{0}</TARGETOBJECT>\r\n                                            <AUTHORIZATIONREQUIRED>FALSE</AUTHORIZATIONREQUIRED>\r\n                                            <TARGETOBJECTTYPE>ENTITY</TARGETOBJECTTYPE>\r\n                                            <SESSIONINFO Language='{1}' TenantName='{2}' UserID='{3}' SessionID='{4}'/>\r\n                                            <TARGETENTITY>\r\n                                               <PRIVILEGENAME>READ</PRIVILEGENAME>\r\n                                                {8}\r\n                                                 <FILTERLIST>\t\t\t                                            \r\n                                                    <FILTER>\r\n                                                        <FILTERID>1</FILTERID>\r\n                                                        <ISCASESENSITIVE>False</ISCASESENSITIVE>\r\n                                                        <EXPRESSION>{5}</EXPRESSION>\r\n                                                        <OPERATOR>EQUALTO</OPERATOR>\r\n                                                        <EXPRESSIONVALUE>{6}</EXPRESSIONVALUE>\r\n                                                    </FILTER>\r\n                                                </FILTERLIST> \r\n                                                {7}\r\n                                            </TARGETENTITY>\r\n                                        </SEARCH>";

        private OfferFacade OfferFacadeObj;
        public Notification(string SessionID, string UserID, string TenantName, string CurrentLanguage, string SolutionName, string ThemeName)
            :base(SessionID,UserID,TenantName,CurrentLanguage,SolutionName,ThemeName)
		{
            OfferFacadeObj = new OfferFacade(SessionID, UserID, TenantName, CurrentLanguage, SolutionName, ThemeName);
        }
        /// <summary>
        /// Returns null or empty when the event needs no notification, when no recipient was found,
        /// or when stamping succeeded; otherwise returns the error XML of the first failing step,
        /// or exception error XML. A non-empty SearchOutputXML is reused instead of searching
        /// again; an empty one is filled by the recipient search and can then become the default
        /// subject and message.
        /// </summary>
        public string StampNotification(string EntityName, string EntityPrimaryKey, string EntityID, string EventType, string Message, string Subject, 
                                                                                                                                            string SearchOutputXML)
        {
            NotificationHelper NotificationHelperObj = null;
            EmailChannel objEmailChannel = null;
            XPathDocument finalXPathDocument = null;
            XPathNavigator xNav_NotificationConfig = null;
            XPathNavigator xRootNav_NotificationConfig;
            XPathNavigator xNav_EventConfig;
            String NotificationConfigXMLPath = null;
            String strTemplateId = null;
            String SentOnBehalf = null;
            string NotificationTempOutputXML = null;
            string NotificationXML = null;

            try
            {
                //Get Notification configuration xml path
                NotificationConfigXMLPath = ALSolutionCommon.GetConfigurationXMLPath("", "", SolutionName, "NotificationConfiguration");

                //Read all attributes of configuration file in xml navigator object
                finalXPathDocument = new XPathDocument(NotificationConfigXMLPath);
                xNav_NotificationConfig = finalXPathDocument.CreateNavigator();
                xRootNav_NotificationConfig = xNav_NotificationConfig.SelectSingleNode("NOTIFICATIONCONFIGURATION");

                //Get event type specific node
                if (xRootNav_NotificationConfig != null && !String.IsNullOrEmpty(EventType))
                {
                    // The EVENT must match EventType exactly; if none matches, or its
                    // NOTIFICATIONREQUIRED is not TRUE in any letter case, nothing is sent and
                    // null is returned.
                    xNav_EventConfig = xRootNav_NotificationConfig.SelectSingleNode("EVENT[@TYPE='" + EventType + "']");

                    //Check for notification requirement
                    if (xNav_EventConfig != null && xNav_EventConfig.GetAttribute("NOTIFICATIONREQUIRED", "").ToUpper().Equals("TRUE"))
                    {
                        //Get notification xslt template id which needs to be transform
                        strTemplateId = xNav_EventConfig.GetAttribute("XSLTID", "");
                        // Convert.ToUInt64 below throws on a non-numeric UserID or SessionID, and
                        // the catch turns that into exception error XML.
                        SentOnBehalf = xNav_EventConfig.GetAttribute("SentOnBehalf", "");

                        //Instantiate Notificationhelper object
                        NotificationHelperObj = new NotificationHelper(Convert.ToUInt64(UserID), Convert.ToUInt64(SessionID), CurrentLanguage, TenantName);

                        // SentOnBehalf picks the sender given to Init: SYSTEM in any letter case
                        // passes null, while an empty value or any other value passes the current
                        // UserID.
                        if (String.IsNullOrEmpty(SentOnBehalf))
                        {
                            //Initiate with template id & user id
                            NotificationTempOutputXML = NotificationHelperObj.Init(strTemplateId, UserID);
                        }
                        else if (SentOnBehalf.ToUpper() == "SYSTEM")
                        {
                            NotificationTempOutputXML = NotificationHelperObj.Init(strTemplateId, null);
                        }
                        else
                        {
                            NotificationTempOutputXML = NotificationHelperObj.Init(strTemplateId, UserID);
                        }

                        //Instantiate Email channel
                        objEmailChannel = new EmailChannel(PriorityType.MEDIUM, false);

                        //Prepare recipients
                        NotificationTempOutputXML = FetchEmailRecipient(xNav_NotificationConfig,
                                                                                                         EntityName,
                                                                                                         EntityPrimaryKey,
                                                                                                         EntityID,
                                                                                                         EventType,
                                                                                                         ref SearchOutputXML,
                                                                                                         ref objEmailChannel);

                        //Return if any issue occurred or recipient list is blank
                        if (!String.IsNullOrEmpty(NotificationTempOutputXML) || objEmailChannel.RecipientList.Count == 0)
                        {
                            // A zero recipient count with no error returns that empty result, so
                            // the caller sees success although no notification is stamped.
                            return NotificationTempOutputXML;
                        }

                        //Add notification channel
                        NotificationTempOutputXML = NotificationHelperObj.AddChannel(objEmailChannel);

                        //Check for notification channel adding status
                        if (!String.IsNullOrEmpty(NotificationTempOutputXML))
                        {
                            return NotificationTempOutputXML;
                        }

                        //Add subject
                        if (string.IsNullOrEmpty(Subject))
                        {
                            // With no subject given, the search XML, possibly fetched during
                            // recipient lookup, is wrapped in SUBJECT tags; DeleteFileSystemNodes
                            // then changes the subject in place through ref before AddSubject sees
                            // it.
                            Subject = "<SUBJECT>" + SearchOutputXML + "</SUBJECT>";
                        }

                        //Delete file system attribute if file not exist
                        ALSolutionCommon.DeleteFileSystemNodes(ref Subject);
                        
                        //Add Subject
                        NotificationTempOutputXML = NotificationHelperObj.AddSubject(Subject);

                        //Check for subject adding status
                        if (!String.IsNullOrEmpty(NotificationTempOutputXML))
                        {
                            return NotificationTempOutputXML;
                        }

                        //Add message to notification
                        if (string.IsNullOrEmpty(Message))
                        {
                            // Same default as the subject, wrapped in MESSAGE tags.
                            Message = "<MESSAGE>" + SearchOutputXML + "</MESSAGE>";
                        }
                        
                        //Delete file system attribute if file not exist
                        ALSolutionCommon.DeleteFileSystemNodes(ref Message);

                        NotificationTempOutputXML = NotificationHelperObj.AddMessage(Message);

                        //Check for message adding status
                        if (!String.IsNullOrEmpty(NotificationTempOutputXML))
                        {
                            return NotificationTempOutputXML;
                        }

                        //Get notification xml
                        NotificationTempOutputXML = NotificationHelperObj.GetNotificationXML(out NotificationXML);

                        // Only an empty status from GetNotificationXML means NotificationXML was
                        // produced; it is then stamped through a NotificationFacadeClass created
                        // with this session's values.
                        if (String.IsNullOrEmpty(NotificationTempOutputXML))
                        {
                            //Instantiate notification facade
                            NotificationFacadeClass objNotificationFacadeClass = new NotificationFacadeClass(SessionID, UserID, TenantName, CurrentLanguage);

                            //Stamp Notfication
                            NotificationTempOutputXML = objNotificationFacadeClass.StampNotification(NotificationXML);

                            //Check for Stamp notification status
                            if (!String.IsNullOrEmpty(NotificationTempOutputXML))
                            {
                                return NotificationTempOutputXML;
                            }
                        }
                        else
                        {
                            return NotificationTempOutputXML;
                        }
                    }
                }

       }
            catch (Exception ex)
            {
                // Exceptions from loading the configuration, converting ids or the helper calls
                // come back as error XML and are not rethrown; the finally block still writes the
                // End profile entry.
                NotificationTempOutputXML = Helper.PrepareExceptionErrorXML(ex, "StampNotification");
            }
            finally
            {
                Logger.WriteProfileLog("StampNotification", "End");
            }

            return NotificationTempOutputXML;
        }

        /// <summary>
        /// Reads the GROUP_ROLE and USER_ROLE children of the event and turns each role name into a
        /// RELATIONSHIP element, keeping a role name to TYPE map for each kind. Example: GROUP_ROLE
        /// OFFER_GROUP and USER_ROLE OWNER give Relations "&lt;RELATIONSHIP
        /// NAME='OFFER_GROUP'/&gt;&lt;RELATIONSHIP NAME='OWNER'/&gt;". When the event is absent,
        /// Relations and both maps stay null and the builders stay empty.
        /// </summary>
        public string UsersAndGroupsRelationships(XPathNavigator xNav_NotificationConfig, string EventType, out string Relations, out bool b_IncludeOfferManagerGroup, out string OfferManagerRecipientType, out StringBuilder sb_GroupRelationships, out StringBuilder sb_UserRelationships, out Dictionary<string, string> D_GroupRelationships, out Dictionary<string, string> D_UserRelationships)
        {
            XPathNavigator xNav_EventConfig = null;
            XPathNodeIterator xNav_Roles = null;
            XPathNodeIterator xNav_RolesUsers = null;
            string OutputXML = null;

            sb_GroupRelationships = new StringBuilder(100);
            sb_UserRelationships = new StringBuilder(100);
            D_GroupRelationships = null;
            D_UserRelationships = null;

            b_IncludeOfferManagerGroup = false;
            OfferManagerRecipientType = null;
            Relations = null;

            //To find notification requirementent
            xNav_EventConfig = xNav_NotificationConfig.SelectSingleNode("NOTIFICATIONCONFIGURATION/" +
                                                                                                        "EVENT[@TYPE ='" + EventType + "']");
            //Prepare group relationship to fetch recipients
            sb_GroupRelationships.Append("");

            if (xNav_EventConfig != null)
            {
                //Get all user role objects
                xNav_Roles = xNav_EventConfig.Select("GROUP_ROLE");
                D_GroupRelationships = new Dictionary<string, string>();

                foreach (XPathNavigator eachRole in xNav_Roles)
                {
                    // OFFERMANAGER is matched on the uppercased inner text, so any letter case
                    // counts; it only sets the flag and keeps its TYPE, adding no relationship,
                    // since its groups are taken from the offer settings instead of the search.
                    String key = (eachRole.InnerXml).ToUpper();
                    switch (key)
                    {
                        case "OFFERMANAGER":
                            OfferManagerRecipientType = eachRole.GetAttribute("TYPE", "");
                            b_IncludeOfferManagerGroup = true;
                            break;
                        default:
                            sb_GroupRelationships.AppendFormat("<RELATIONSHIP NAME='{0}'/>", eachRole.Value);
                            // Dictionary.Add throws ArgumentException when the same role name
                            // appears twice, and StampNotification's catch reports it as error
                            // XML.
                            D_GroupRelationships.Add(eachRole.Value, eachRole.GetAttribute("TYPE", ""));
                            break;

                    }
                }

                //Prepare user relationship to fetch recipients
                sb_UserRelationships.Append("");

                //Get all user role objects
                xNav_RolesUsers = xNav_EventConfig.Select("USER_ROLE");
                D_UserRelationships = new Dictionary<string, string>();

                foreach (XPathNavigator eachUser in xNav_RolesUsers)
                {
                    sb_UserRelationships.AppendFormat("<RELATIONSHIP NAME='{0}'/>", eachUser.Value);
                    D_UserRelationships.Add(eachUser.Value, eachUser.GetAttribute("TYPE", ""));
                }

                // Group relationships come first, then user ones; Relations is assigned only here,
                // so it is non-null only when the event node exists.
                Relations = sb_GroupRelationships.ToString() + sb_UserRelationships.ToString();
            }

            return OutputXML;
        }

        /// <summary>
        /// Fills the one-filter search template, with EntityPrimaryKey as the filter field,
        /// EntityID as its value, Relations after the filter list and SelectList before it, then
        /// runs SearchConfiguration.GetHierarchialData. A null Relations is formatted as an empty
        /// string. Returns the search status; SearchOutputXML receives the returned data.
        /// </summary>
        public string GetUserAndGroupRecipients(string Relations, string EntityName, string EntityPrimaryKey, string EntityID, string SelectList, out string SearchOutputXML)
        {
            SearchConfiguration searchConfigObj = null;
            StringBuilder sb_SearchInputXML = null;
            string OutputXML = null;

            SearchOutputXML = null;

            sb_SearchInputXML = new StringBuilder(200);
            sb_SearchInputXML.AppendFormat(BASICSEARCHINPUT_WITH_ONE_WHERE, EntityName,
                                                                          CurrentLanguage,
                                                                          TenantName,
                                                                          UserID,
                                                                          SessionID,
                                                                          EntityPrimaryKey,
                                                                          EntityID,
                                                                          Relations,
                                                                          SelectList);

            searchConfigObj = new SearchConfiguration(SessionID, UserID, TenantName, CurrentLanguage);
            OutputXML = searchConfigObj.GetHierarchialData(sb_SearchInputXML.ToString(), ref SearchOutputXML);

            return OutputXML;
        }

        /// <summary>
        /// Adds the group and user recipients found through the configured relationships, then the
        /// offer manager groups, to the channel passed by ref. Returns the first non-empty status,
        /// or null or empty when no step reports one.
        /// </summary>
        private string FetchEmailRecipient(XPathNavigator xNav_NotificationConfig, string EntityName, string EntityPrimaryKey, 
                                                                       string EntityID, string EventType, ref string SearchOutputXML, ref EmailChannel objEmailChannel)
        {
            XPathDocument searchXPathDocument = null;
            XPathNavigator searchNavigator = null;
            XPathNavigator xNav_GroupRole = null;
            XPathNavigator xNav_UserRole = null;
            XPathNodeIterator xNav_Groups = null;
            XPathNodeIterator xNav_Users = null;

            StringBuilder sb_GroupRelationships = null;
            StringBuilder sb_UserRelationships = null;

            Dictionary<String, String> D_GroupRelationships = null;
            Dictionary<String, String> D_UserRelationships = null;

            bool b_IncludeOfferManagerGroup = false;

            string Relations = null;
            string OfferManagerRecipientType = null;
            string OutputXML = null;
            string Type = null;
            string GroupID = null;
            // This local hides the inherited UserID, so in this method UserID holds a recipient's
            // id and not the session user.
            string UserID = null;

            OutputXML = UsersAndGroupsRelationships(xNav_NotificationConfig, EventType, out Relations, out b_IncludeOfferManagerGroup, out OfferManagerRecipientType,
                                                                 out sb_GroupRelationships, out sb_UserRelationships, out D_GroupRelationships, out D_UserRelationships);

            //Check status of Relations generation
            if (String.IsNullOrEmpty(OutputXML))
            {
                //If search data not exist then fetch the same
                if (String.IsNullOrEmpty(SearchOutputXML))
                {
                    // Searches only when the caller passed no search data, and with an empty
                    // select list; otherwise the passed XML is read for the relationship nodes.
                    OutputXML = GetUserAndGroupRecipients(Relations, EntityName, EntityPrimaryKey, EntityID, "", out SearchOutputXML);
                }

                if (String.IsNullOrEmpty(OutputXML))
                {
                    //Only prepare recipient list if correct user and group relationships found along with search xml data
                    if (String.IsNullOrEmpty(OutputXML) && !String.IsNullOrEmpty(SearchOutputXML)
                        && !String.IsNullOrEmpty(Relations))
                    {
                        //Instantiate search return xpathdocument
                        searchXPathDocument = new XPathDocument(new StringReader(SearchOutputXML));
                        searchNavigator = searchXPathDocument.CreateNavigator();

                        // The group builder is non-empty only when at least one group role other
                        // than OFFERMANAGER was configured, and in that case the map was created
                        // as well.
                        if (!string.IsNullOrEmpty(sb_GroupRelationships.ToString()))
                        {
                            foreach (KeyValuePair<String, String> eachGroup in D_GroupRelationships)
                            {
                                // Relationship data is read from the first entity record only.
                                // Example: EntityName OFFER and role OFFER_GROUP give the path
                                // OFFERCOLLECTION/OFFER/OFFER_GROUP, whose GROUP children each
                                // supply a GROUPID.
                                xNav_GroupRole = searchNavigator.SelectSingleNode(EntityName + "COLLECTION/" + EntityName +
                                                                                                                    "/" + eachGroup.Key);

                                if (xNav_GroupRole != null)
                                {
                                    xNav_Groups = xNav_GroupRole.Select("GROUP");

                                    //Iterate each group and prepare email channel
                                    while (xNav_Groups.MoveNext())
                                    {
                                        // A GROUP without GROUPID makes the Value access throw on
                                        // null, and the exception reaches StampNotification's
                                        // catch. Groups are added with true as the last argument,
                                        // users with false.
                                        GroupID = xNav_Groups.Current.SelectSingleNode("GROUPID").Value;

                                        //Add recipient to group
                                        objEmailChannel.AddRecipient(eachGroup.Value, GroupID, true);
                                    }
                                }
                            }
                        }

                        if (!string.IsNullOrEmpty(sb_UserRelationships.ToString()))
                        {
                            foreach (KeyValuePair<String, String> eachUser in D_UserRelationships)
                            {
                                //Get chhild role data from conscatinated string
                                xNav_UserRole = searchNavigator.SelectSingleNode(EntityName + "COLLECTION/" + EntityName +
                                                                                                                    "/" + eachUser.Key);

                                if (xNav_UserRole != null)
                                {
                                    xNav_Users = xNav_UserRole.Select("USER");

                                    //Iterate each user and prepare email channel
                                    while (xNav_Users.MoveNext())
                                    {
                                        UserID = xNav_Users.Current.SelectSingleNode("USERID").Value;

                                        //Add all user as specified recipient type in notification configuration
                                        objEmailChannel.AddRecipient(eachUser.Value, UserID, false);
                                    }
                                }
                            }
                        }

                    }

                    //Get offer manager group and preapre recipient list accordingly
                    if (b_IncludeOfferManagerGroup)
                    {
                        // Runs whenever the relationship and search steps reported no error, even
                        // when Relations is empty, so an event configured only with OFFERMANAGER
                        // still gets recipients.
                        GetOfferManagerRecipientGroups(OfferManagerRecipientType, ref objEmailChannel);
                    }
                }
            }

            return OutputXML;
        }

        /// <summary>
        /// Adds each group in the offer settings' OfferManagerGroupList as a group recipient of the
        /// configured type, but only when IsOfferManageGroupDefine is set; otherwise the channel is
        /// left unchanged.
        /// </summary>
        private void GetOfferManagerRecipientGroups(string OfferManagerRecipientType, ref EmailChannel objEmailChannel)
        {
            if (OfferFacadeObj.OfferSettings.IsOfferManageGroupDefine)
            {
                foreach (String eachOfferManagerGroup in OfferFacadeObj.OfferSettings.OfferManagerGroupList)
                {
                    objEmailChannel.AddRecipient(OfferManagerRecipientType, eachOfferManagerGroup, true);
                }
            }
        }
    }
}
