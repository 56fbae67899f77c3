/*
 * Builds search-request XML and sends notifications when users are added to or removed from a plan
 * or a marketing activity. Two builders load a per-tenant template file, splice in a RELATIONSHIP
 * block with one EQUALTO filter per USERID taken from the caller's user list, and fill the session
 * placeholders. NotifyAddAuthorReader and NotifyRemoveAuthorReader each parse the plan XML twice.
 * One copy is read-only and gives values and the message body; the other is an editable
 * XmlDocument pruned down to the affected authors or readers, and it supplies the recipients
 * passed to the notification facade. GetEmailROPageUrl supplies the read-only page link for add
 * notifications, and BUGroupsForPlan runs a business-unit search and returns its groups and users
 * through ref strings.
 */
using System;
using System.Linq;
using System.Text;
using Welbeza.Solutions.Facade.CommonFacade;
using Welbeza.Solutions.Facade.ResourceManagementFacade;
using Welbeza.Solutions.Facade.TMSFacade;
using Welbeza.Solutions.Facade.UGMFacade;
using Welbeza.Solutions.Facade.InfrastructureFacade;
using System.Xml;
using System.Xml.XPath;
using System.Xml.Xsl;
using Welbeza.Solutions.Facade.NotificationFacade;
using System.IO;
using System.Data;

namespace Welbeza.Solutions.Facade.StrategicPlannerFacade
{
    public partial class StrategicPlanner_Helper : BaseFacade
    {
        #region To Send Notifications(Plan)
        /// <summary>
        /// Returns the text of the GetUserDetails_ForSendNotification_Plan template with the
        /// session and plan values filled in. Its $AL$PLANRELATIONS$AL$ slot gets a relationship
        /// block for str_OperationName (PLAN_AUTHOR, PLAN_READER or PLAN_BUDGETMANAGER), or is
        /// cleared when the user list holds no USERID. str_UserList is read as XML with
        /// UserXML/NewUsersList/USER/USERID nodes.
        /// </summary>
        public string CreateSearchXMLForAddUsers_ForSendNotification_Plan(string str_UserList, string str_OperationName, string str_PlanID)
        {
            string ConfigFileName = null;
            string USERID = null;
            // Holds the template text; every placeholder replacement below reads and rewrites this
            // one string.
            string fileContent = null;
            System.Text.StringBuilder sbOperaionXML = null;
            System.Text.StringBuilder sbTempString = null;
            // Running FILTERID counter that starts at 1 and rises once per user, so the filters in
            // a block are numbered 1, 2, 3 in document order.
            int i = 1;

            XPathDocument documentAddUserList = null;
            XPathNavigator navigatorAddUserList = null;
            // Stays null when no user list is passed; the null-versus-empty distinction decides
            // which branch below runs.
            XPathNodeIterator nodeIterateUSERIDList = null;

            //Get USERIDS from UserList
            if (!String.IsNullOrEmpty(str_UserList))
            {
                // The list is parsed only when it is non-empty. With a null or empty list the
                // iterator stays null, control goes to the else branch, and that branch skips its
                // filter step because str_UserList is empty. The relation placeholder therefore
                // stays in the text.
                documentAddUserList = new XPathDocument(new StringReader(str_UserList));
                navigatorAddUserList = documentAddUserList.CreateNavigator();
                nodeIterateUSERIDList = navigatorAddUserList.Select("UserXML/NewUsersList/USER/USERID");                
            }


            // Resolves the template path for the current tenant and solution; the file is read
            // only if it exists at that path.
            ConfigFileName = ALSolutionCommon.GetConfigurationXMLPath(TenantName, SolutionName, "", "GetUserDetails_ForSendNotification_Plan");
            if (File.Exists(ConfigFileName))
                fileContent = File.ReadAllText(ConfigFileName);


            //If no users then remove relation nodes from search XML
            if (nodeIterateUSERIDList != null && nodeIterateUSERIDList.Count == 0)
                fileContent = fileContent.Replace("$AL$PLANRELATIONS$AL$", "");
            else
            {
                //Apply filters according to operation name
                if (!String.IsNullOrEmpty(fileContent) && !String.IsNullOrEmpty(str_OperationName) && !String.IsNullOrEmpty(str_UserList))
                {
                    // Reached only with a non-empty template, operation name and user list whose
                    // USERID selection found at least one node. The cases build the same
                    // SELECTLIST and filter shape and differ only in the RELATIONSHIP name. An
                    // operation name matching no case leaves the placeholder unchanged.
                    switch (str_OperationName)
                    {
                        case "PLAN_AUTHOR":

                            sbOperaionXML = new StringBuilder();
                            // Opens the relationship block with a select list of USERID; the
                            // FILTERLIST opened here is closed after the loop has appended the
                            // per-user filters.
                            sbOperaionXML.Append("<RELATIONSHIP NAME='PLAN_AUTHORS'>\r\n\t\t\t                                                <SELECTLIST>\r\n\t\t\t\t                                                <EXPRESSION>\r\n\t\t\t\t\t                                                <FIELDNAME>USERID</FIELDNAME>\r\n\t\t\t\t\t                                                <ALIAS>USERID</ALIAS>\r\n\t\t\t\t                                                </EXPRESSION>\r\n\t\t\t                                                </SELECTLIST>\r\n\t\t\t                                                <FILTERLIST>");

                            sbTempString = new StringBuilder(100);
                            // One FILTER per USERID node. With USERIDs 101 and 205 the block gets
                            // FILTERID 1 with EXPRESSIONVALUE 101 and FILTERID 2 with
                            // EXPRESSIONVALUE 205.
                            foreach (XPathNavigator _currentNavigator in nodeIterateUSERIDList)
                            {
                                // InnerXml of the USERID node is placed into EXPRESSIONVALUE as it
                                // stands, with no further encoding.
                                USERID = _currentNavigator.InnerXml;
                                sbTempString.AppendFormat("<FILTER>\r\n\t\t\t                                                <FILTERID>{0}</FILTERID>\r\n\t\t\t                                                <EXPRESSION>USERID</EXPRESSION>\r\n\t\t\t                                                <OPERATOR>EQUALTO</OPERATOR>\r\n\t\t\t                                                <EXPRESSIONVALUE>{1}</EXPRESSIONVALUE>\r\n\t\t\t                                                <ISCASESENSITIVE>False</ISCASESENSITIVE>\r\n\t\t                                                </FILTER>", i, USERID);                                
                                i++;
                            }

                            // The filters are collected in their own builder and appended in one
                            // step, between the header and the closing tags.
                            sbOperaionXML.Append(sbTempString.ToString());
                            sbOperaionXML.Append("</FILTERLIST>\r\n\t\t                                                </RELATIONSHIP>");

                            // String.Replace swaps every occurrence, so a template that names the
                            // placeholder more than once receives the block at each place.
                            fileContent = fileContent.Replace("$AL$PLANRELATIONS$AL$", sbOperaionXML.ToString());
                            break;

                        // Same construction as the author case, naming the PLAN_READERS
                        // relationship.
                        case "PLAN_READER":
                            sbOperaionXML = new StringBuilder(100);
                            sbOperaionXML.Append("<RELATIONSHIP NAME='PLAN_READERS'>\r\n\t\t\t                                                <SELECTLIST>\r\n\t\t\t\t                                                <EXPRESSION>\r\n\t\t\t\t\t                                                <FIELDNAME>USERID</FIELDNAME>\r\n\t\t\t\t\t                                                <ALIAS>USERID</ALIAS>\r\n\t\t\t\t                                                </EXPRESSION>\r\n\t\t\t                                                </SELECTLIST>\r\n\t\t\t                                                <FILTERLIST>");

                            sbTempString = new StringBuilder(100);
                            foreach (XPathNavigator _currentNavigator in nodeIterateUSERIDList)
                            {
                                USERID = _currentNavigator.InnerXml;
                                sbTempString.AppendFormat("<FILTER>\r\n\t\t\t                                                <FILTERID>{0}</FILTERID>\r\n\t\t\t                                                <EXPRESSION>USERID</EXPRESSION>\r\n\t\t\t                                                <OPERATOR>EQUALTO</OPERATOR>\r\n\t\t\t                                                <EXPRESSIONVALUE>{1}</EXPRESSIONVALUE>\r\n\t\t\t                                                <ISCASESENSITIVE>False</ISCASESENSITIVE>\r\n\t\t                                                </FILTER>", i, USERID);
                                i++;
                            }

                            sbOperaionXML.Append(sbTempString.ToString());
                            sbOperaionXML.Append("</FILTERLIST>\r\n\t\t                                                </RELATIONSHIP>");
                            fileContent = fileContent.Replace("$AL$PLANRELATIONS$AL$", sbOperaionXML.ToString());
                            break;

                        // Same construction again, naming the PLAN_BUDGETMANAGER relationship.
                        case "PLAN_BUDGETMANAGER":

                            sbOperaionXML = new StringBuilder();
                            sbOperaionXML.Append("<RELATIONSHIP NAME='PLAN_BUDGETMANAGER'>\r\n\t\t\t                                                <SELECTLIST>\r\n\t\t\t\t                                                <EXPRESSION>\r\n\t\t\t\t\t                                                <FIELDNAME>USERID</FIELDNAME>\r\n\t\t\t\t\t                                                <ALIAS>USERID</ALIAS>\r\n\t\t\t\t                                                </EXPRESSION>\r\n\t\t\t                                                </SELECTLIST>\r\n\t\t\t                                                <FILTERLIST>");
                            sbTempString = new StringBuilder(100);
                            foreach (XPathNavigator _currentNavigator in nodeIterateUSERIDList)
                            {
                                USERID = _currentNavigator.InnerXml;
                                sbTempString.AppendFormat("<FILTER>\r\n\t\t\t                                                <FILTERID>{0}</FILTERID>\r\n\t\t\t                                                <EXPRESSION>USERID</EXPRESSION>\r\n\t\t\t                                                <OPERATOR>EQUALTO</OPERATOR>\r\n\t\t\t                                                <EXPRESSIONVALUE>{1}</EXPRESSIONVALUE>\r\n\t\t\t                                                <ISCASESENSITIVE>False</ISCASESENSITIVE>\r\n\t\t                                                </FILTER>", i, USERID);
                                i++;
                            }
                            sbOperaionXML.Append(sbTempString.ToString());
                            sbOperaionXML.Append("</FILTERLIST>\r\n\t\t                                                </RELATIONSHIP>");
                            fileContent = fileContent.Replace("$AL$PLANRELATIONS$AL$", sbOperaionXML.ToString());
                            break;

                    }
                }
            }

            // These replacements run after whichever relation branch was taken, so the plan ID,
            // language, tenant, user and session values are filled in whether or not a relation
            // block was inserted.
            fileContent = fileContent.Replace("$AL$PLANID$AL$", str_PlanID);
            fileContent = fileContent.Replace("$AL$Language$AL$", CurrentLanguage);
            fileContent = fileContent.Replace("$AL$TenantName$AL$", TenantName);
            fileContent = fileContent.Replace("$AL$UserID$AL$", UserID);
            fileContent = fileContent.Replace("$AL$SessionID$AL$", SessionID);

            // The result is the finished search XML as text; the caller receives it without
            // parsing or validation.
            return fileContent;
        }

        #endregion

        #region To Send Notifications(Marketing Activity)
        /// <summary>
        /// Marketing-activity counterpart of the plan builder, with the same flow. It reads the
        /// GetUserDetails_MarketingActivity_ForSendNotification_Activity template and fills
        /// $AL$MARELATIONS$AL$ and $AL$MARKETINGACTIVITYID$AL$. It accepts MA_COORDINATOR,
        /// MA_READER, MA_BUDGETMANAGER and MA_MARKETINGOWNER.
        /// </summary>
        public string CreateSearchXMLForAddUsers_ForSendNotification_Activity(string str_UserList, string str_OperationName, string str_MarketingActivityID)
        {
            string ConfigFileName = null;                                    
            string USERID = null;
            // One builder per case; only the one for the matched operation name is ever created.
            System.Text.StringBuilder sbCoordinatorXML = null;
            System.Text.StringBuilder sbAuthorXML = null;                                    
            System.Text.StringBuilder sbBMXML = null;
            System.Text.StringBuilder sbOwnerXML = null;                        
            System.Text.StringBuilder sbTempString = null;
            // FILTERID counter, starting at 1 and increased once per USERID appended.
            int i = 1;
            string fileContent = null;                

            XPathDocument documentAddUserList = null;
            XPathNavigator navigatorAddUserList = null;
            XPathNodeIterator nodeIterateUSERIDList = null;

            //Get USERIDS from UserList
            if (!String.IsNullOrEmpty(str_UserList))
            {
                // Parsed only for a non-empty list; a null or empty list leaves the iterator null
                // and the relation placeholder in the template.
                documentAddUserList = new XPathDocument(new StringReader(str_UserList));
                navigatorAddUserList = documentAddUserList.CreateNavigator();
                nodeIterateUSERIDList = navigatorAddUserList.Select("UserXML/NewUsersList/USER/USERID");                
            }

            // Resolves the marketing-activity template for the current tenant and solution; it is
            // read only when the file exists.
            ConfigFileName = ALSolutionCommon.GetConfigurationXMLPath(TenantName, SolutionName, "", "GetUserDetails_MarketingActivity_ForSendNotification_Activity");
            if (File.Exists(ConfigFileName))
                fileContent = File.ReadAllText(ConfigFileName);


            //If no users then remove relation nodes from search XML
            if (nodeIterateUSERIDList != null && nodeIterateUSERIDList.Count == 0)
                fileContent = fileContent.Replace("$AL$MARELATIONS$AL$", "");
            else
            {
                //Apply filters according to operation name
                if (!String.IsNullOrEmpty(fileContent) && !String.IsNullOrEmpty(str_OperationName) && !String.IsNullOrEmpty(str_UserList))
                {
                    // Taken only when the template, operation name and user list are all non-empty
                    // and the list yielded at least one USERID. Unmatched names leave
                    // $AL$MARELATIONS$AL$ in the text.
                    switch (str_OperationName)
                    {
                        case "MA_COORDINATOR":
                            sbCoordinatorXML = new StringBuilder();
                            // The coordinator block targets the MARKETING_ACTIVITY_COORDINATOR
                            // relationship and selects USERID; its FILTERLIST is closed after the
                            // loop.
                            sbCoordinatorXML.Append("<RELATIONSHIP NAME='MARKETING_ACTIVITY_COORDINATOR'>\r\n\t\t\t\t                                        <SELECTLIST>\r\n\t\t\t\t\t                                        <EXPRESSION>\r\n\t\t\t\t\t\t                                        <FIELDNAME>USERID</FIELDNAME>\r\n\t\t\t\t\t\t                                        <ALIAS>USERID</ALIAS>\r\n\t\t\t\t\t                                        </EXPRESSION>\r\n\t\t\t\t                                        </SELECTLIST>\r\n\t\t\t\t                                        <FILTERLIST>");                            
                            sbTempString = new StringBuilder(100);
                            // Two USERIDs, 12 and 30, give FILTERID 1 with value 12 and FILTERID 2
                            // with value 30, each with case-insensitive EQUALTO matching.
                            foreach (XPathNavigator _currentNavigator in nodeIterateUSERIDList)
                            {
                                USERID = _currentNavigator.InnerXml;                                

                                sbTempString.AppendFormat("<FILTER>\r\n\t\t\t                                                <FILTERID>{0}</FILTERID>\r\n\t\t\t                                                <EXPRESSION>USERID</EXPRESSION>\r\n\t\t\t                                                <OPERATOR>EQUALTO</OPERATOR>\r\n\t\t\t                                                <EXPRESSIONVALUE>{1}</EXPRESSIONVALUE>\r\n\t\t\t                                                <ISCASESENSITIVE>False</ISCASESENSITIVE>\r\n\t\t                                                </FILTER>", i, USERID);
                                i++;
                            }
                            sbCoordinatorXML.Append(sbTempString.ToString());
                            sbCoordinatorXML.Append("</FILTERLIST>\r\n\t\t                                                </RELATIONSHIP>");
                            fileContent = fileContent.Replace("$AL$MARELATIONS$AL$", sbCoordinatorXML.ToString());


                            break;

                        // MA_READER builds into sbAuthorXML and names the
                        // MARKETING_ACTIVITY_READERS relationship; its filter shape matches the
                        // other cases.
                        case "MA_READER":
                            sbAuthorXML = new StringBuilder(100);
                            sbAuthorXML.Append("<RELATIONSHIP NAME='MARKETING_ACTIVITY_READERS'>\r\n\t\t\t\t                                        <SELECTLIST>\r\n\t\t\t\t\t                                        <EXPRESSION>\r\n\t\t\t\t\t\t                                        <FIELDNAME>USERID</FIELDNAME>\r\n\t\t\t\t\t\t                                        <ALIAS>USERID</ALIAS>\r\n\t\t\t\t\t                                        </EXPRESSION>\r\n\t\t\t\t                                        </SELECTLIST>\r\n\t\t\t\t                                        <FILTERLIST>");
                            sbTempString = new StringBuilder(100);
                            foreach (XPathNavigator _currentNavigator in nodeIterateUSERIDList)
                            {
                                USERID = _currentNavigator.InnerXml;                                
                                sbTempString.AppendFormat("<FILTER>\r\n\t\t\t                                                <FILTERID>{0}</FILTERID>\r\n\t\t\t                                                <EXPRESSION>USERID</EXPRESSION>\r\n\t\t\t                                                <OPERATOR>EQUALTO</OPERATOR>\r\n\t\t\t                                                <EXPRESSIONVALUE>{1}</EXPRESSIONVALUE>\r\n\t\t\t                                                <ISCASESENSITIVE>False</ISCASESENSITIVE>\r\n\t\t                                                </FILTER>", i, USERID);
                                i++;
                            }                            
                            sbAuthorXML.Append(sbTempString.ToString());
                            sbAuthorXML.Append("</FILTERLIST>\r\n\t\t                                                </RELATIONSHIP>");                            
                            fileContent = fileContent.Replace("$AL$MARELATIONS$AL$", sbAuthorXML.ToString());
                            break;

                        // MA_BUDGETMANAGER names its relationship BUDGETMANAGER, without the
                        // MARKETING_ACTIVITY_ prefix the other cases carry.
                        case "MA_BUDGETMANAGER":
                            sbBMXML = new StringBuilder();
                            sbBMXML.Append("<RELATIONSHIP NAME='BUDGETMANAGER'>\r\n\t\t\t\t                                        <SELECTLIST>\r\n\t\t\t\t\t                                        <EXPRESSION>\r\n\t\t\t\t\t\t                                        <FIELDNAME>USERID</FIELDNAME>\r\n\t\t\t\t\t\t                                        <ALIAS>USERID</ALIAS>\r\n\t\t\t\t\t                                        </EXPRESSION>\r\n\t\t\t\t                                        </SELECTLIST>\r\n\t\t\t\t                                        <FILTERLIST>");
                            sbTempString = new StringBuilder(100);
                            foreach (XPathNavigator _currentNavigator in nodeIterateUSERIDList)
                            {
                                USERID = _currentNavigator.InnerXml;                                
                                sbTempString.AppendFormat("<FILTER>\r\n\t\t\t                                                <FILTERID>{0}</FILTERID>\r\n\t\t\t                                                <EXPRESSION>USERID</EXPRESSION>\r\n\t\t\t                                                <OPERATOR>EQUALTO</OPERATOR>\r\n\t\t\t                                                <EXPRESSIONVALUE>{1}</EXPRESSIONVALUE>\r\n\t\t\t                                                <ISCASESENSITIVE>False</ISCASESENSITIVE>\r\n\t\t                                                </FILTER>", i, USERID);
                                i++;
                            }
                            sbBMXML.Append(sbTempString.ToString());
                            sbBMXML.Append("</FILTERLIST>\r\n\t\t                                                </RELATIONSHIP>");                            
                            fileContent = fileContent.Replace("$AL$MARELATIONS$AL$", sbBMXML.ToString());
                            break;

                        // MA_MARKETINGOWNER targets the MARKETING_ACTIVITY_OWNER relationship with
                        // the same per-user filters.
                        case "MA_MARKETINGOWNER":
                            sbOwnerXML = new StringBuilder();
                            sbOwnerXML.Append("<RELATIONSHIP NAME='MARKETING_ACTIVITY_OWNER'>\r\n\t\t\t\t                                        <SELECTLIST>\r\n\t\t\t\t\t                                        <EXPRESSION>\r\n\t\t\t\t\t\t                                        <FIELDNAME>USERID</FIELDNAME>\r\n\t\t\t\t\t\t                                        <ALIAS>USERID</ALIAS>\r\n\t\t\t\t\t                                        </EXPRESSION>\r\n\t\t\t\t                                        </SELECTLIST>\r\n\t\t\t\t                                        <FILTERLIST>");
                            sbTempString = new StringBuilder(100);
                            foreach (XPathNavigator _currentNavigator in nodeIterateUSERIDList)
                            {
                                USERID = _currentNavigator.InnerXml;                                
                                sbTempString.AppendFormat("<FILTER>\r\n\t\t\t                                                <FILTERID>{0}</FILTERID>\r\n\t\t\t                                                <EXPRESSION>USERID</EXPRESSION>\r\n\t\t\t                                                <OPERATOR>EQUALTO</OPERATOR>\r\n\t\t\t                                                <EXPRESSIONVALUE>{1}</EXPRESSIONVALUE>\r\n\t\t\t                                                <ISCASESENSITIVE>False</ISCASESENSITIVE>\r\n\t\t                                                </FILTER>", i, USERID);
                                i++;
                            }

                            sbOwnerXML.Append(sbTempString.ToString());
                            sbOwnerXML.Append("</FILTERLIST>\r\n\t\t                                                </RELATIONSHIP>");                            
                            // Every occurrence of the relation placeholder receives the owner
                            // block.
                            fileContent = fileContent.Replace("$AL$MARELATIONS$AL$", sbOwnerXML.ToString());
                            break;
                    }
                }
            }

            // Filled after whichever branch ran, so the activity ID and session values are set
            // even when the relation block was cleared.
            fileContent = fileContent.Replace("$AL$MARKETINGACTIVITYID$AL$", str_MarketingActivityID);
            fileContent = fileContent.Replace("$AL$Language$AL$", CurrentLanguage);
            fileContent = fileContent.Replace("$AL$TenantName$AL$", TenantName);
            fileContent = fileContent.Replace("$AL$UserID$AL$", UserID);
            fileContent = fileContent.Replace("$AL$SessionID$AL$", SessionID);

            return fileContent;
        }

        /// <summary>
        /// Searches the business unit str_BusinessUnitID and returns the search's error text, which
        /// is null or empty on success. On success str_BUGroupXML becomes a GROUPLIST wrapping the
        /// inner XML of each GROUP found. str_BUUserList becomes a FilterCollection/PermittedUsers
        /// list with one Users element per USER. When an error is returned, both ref arguments keep
        /// their incoming values.
        /// </summary>
        private string BUGroupsForPlan(string str_BusinessUnitID, bool b_BUUniverseRequired, ref string str_BUGroupXML, ref string str_BUUserList)
        {
            string str_SearchXML = null;
            string str_SearchResults = null;
            System.Text.StringBuilder sbUserXML = null;
            SearchConfiguration objSearchConfiguration = null;
            System.Text.StringBuilder sbSearchXML = null;
            XPathDocument _xpathDocumentGrouIDCollection = null;
            XPathNavigator _navigatorGroupIDCollection = null;
            XPathNodeIterator _nodeIteratorGroupIDCollection = null;
            XPathNodeIterator _nodeIteratorUserList = null;
            string str_ErrorMsg = null;


            sbSearchXML = new StringBuilder(200);
            // The request targets BUSINESSUNIT entities with AUTHORIZATIONREQUIRED set to FALSE
            // and READ as the privilege. It filters on BUSINESSUNITID equal to the given ID and
            // selects only that ID at the top level. Session values go into the SESSIONINFO
            // attributes in the order language, tenant, user, session.
            sbSearchXML.AppendFormat("<SEARCH>\r\n" + "                                            <TARGETOBJECT>BUSINESSUNIT</TARGETOBJECT>" + "\r\n" + "                                            <AUTHORIZATIONREQUIRED>FALSE</AUTHORIZATIONREQUIRED>" + "\r\n" + "                                            <TARGETOBJECTTYPE>ENTITY</TARGETOBJECTTYPE>" + "\r\n" + "                                            <SESSIONINFO Language='{0}' TenantName='{1}' UserID='{2}' SessionID='{3}'/>" + "\r\n" + "                                            <TARGETENTITY>" + "\r\n" + "                                               <PRIVILEGENAME>READ</PRIVILEGENAME>" + "\r\n" + "                                                 <FILTERLIST>" + "\t\t\t                                            \r\n" + "                                                    <FILTER>" + "\r\n" + "                                                        <FILTERID>1</FILTERID>" + "\r\n" + "                                                        <ISCASESENSITIVE>False</ISCASESENSITIVE>" + "\r\n" + "                                                        <EXPRESSION>BUSINESSUNITID</EXPRESSION>" + "\r\n" + "                                                        <OPERATOR>EQUALTO</OPERATOR>" + "\r\n" + "                                                        <EXPRESSIONVALUE>{4}</EXPRESSIONVALUE>" + "\r\n" + "                                                    </FILTER>" + "\r\n" + "                                                </FILTERLIST>" + "\r\n" + "                                                <SELECTLIST>" + "\r\n" + "                                                    <EXPRESSION>" + "\r\n" + "                                                        <FIELDNAME>BUSINESSUNITID</FIELDNAME>" + "\r\n" + "                                                         <ALIAS>BUSINESSUNITID</ALIAS>" + "\r\n" + "                                                    </EXPRESSION>" + "\r\n" + "                                                </SELECTLIST>" + "\r\n", CurrentLanguage, TenantName, UserID, SessionID, str_BusinessUnitID);
            // Asks for the GROUPID of each group linked through the BUUNIVERSE_GROUP relationship.
            sbSearchXML.Append("                                                <RELATIONSHIP NAME='BUUNIVERSE_GROUP'>" + "\r\n" + "                                                      <SELECTLIST>" + "\r\n" + "                                                        <EXPRESSION>" + "\r\n" + "                                                          <FIELDNAME>GROUPID</FIELDNAME>" + "\r\n" + "                                                          <ALIAS>GROUPID</ALIAS>" + "\r\n" + "                                                        </EXPRESSION>" + "\r\n" + "                                                      </SELECTLIST>" + "\r\n" + "                                                </RELATIONSHIP>" + "\r\n");
            // Asks for ID, first name, last name, login name and email of each user linked through
            // BUUNIVERSE_USER.
            sbSearchXML.Append("                                                <RELATIONSHIP NAME='BUUNIVERSE_USER'>" + "\r\n" + "                                                      <SELECTLIST>" + "\r\n" + "                                                        <EXPRESSION>" + "\r\n" + "                                                          <FIELDNAME>USERID</FIELDNAME>" + "\r\n" + "                                                          <ALIAS>USERID</ALIAS>" + "\r\n" + "                                                        </EXPRESSION>" + "\r\n" + "                                                        <EXPRESSION>" + "\r\n" + "                                                          <FIELDNAME>FIRSTNAME</FIELDNAME>" + "\r\n" + "                                                          <ALIAS>FIRSTNAME</ALIAS>" + "\r\n" + "                                                        </EXPRESSION>" + "\r\n" + "                                                        <EXPRESSION>" + "\r\n" + "                                                          <FIELDNAME>LASTNAME</FIELDNAME>" + "\r\n" + "                                                          <ALIAS>LASTNAME</ALIAS>" + "\r\n" + "                                                        </EXPRESSION>" + "\r\n" + "                                                        <EXPRESSION>" + "\r\n" + "                                                          <FIELDNAME>LOGINNAME</FIELDNAME>" + "\r\n" + "                                                          <ALIAS>LOGINNAME</ALIAS>" + "\r\n" + "                                                        </EXPRESSION>" + "\r\n" + "                                                        <EXPRESSION>" + "\r\n" + "                                                          <FIELDNAME>EMAILID</FIELDNAME>" + "\r\n" + "                                                          <ALIAS>EMAILID</ALIAS>" + "\r\n" + "                                                        </EXPRESSION>" + "\r\n" + "                                                      </SELECTLIST>" + "\r\n" + "                                                </RELATIONSHIP>" + "\r\n");
            // Closes TARGETENTITY and SEARCH; the relationship blocks above must stay inside
            // TARGETENTITY for the request shape to hold.
            sbSearchXML.Append("                                            </TARGETENTITY>" + "\r\n" + "                                           </SEARCH>");
            str_SearchXML = sbSearchXML.ToString();
            objSearchConfiguration = new SearchConfiguration(SessionID, UserID, TenantName, CurrentLanguage);
            // GetHierarchialData fills str_SearchResults through the ref argument and returns an
            // error message. The results are parsed only when that message is null or empty.
            str_ErrorMsg = objSearchConfiguration.GetHierarchialData(str_SearchXML, ref str_SearchResults);


            if (string.IsNullOrEmpty(str_ErrorMsg))
            {
                _xpathDocumentGrouIDCollection = new XPathDocument(new StringReader(str_SearchResults));
                _navigatorGroupIDCollection = _xpathDocumentGrouIDCollection.CreateNavigator();

                // Two GROUP nodes whose inner XML is <GROUPID>7</GROUPID> and <GROUPID>9</GROUPID>
                // yield <GROUPLIST><GROUPID>7</GROUPID><GROUPID>9</GROUPID></GROUPLIST>. With no
                // groups the result is an empty GROUPLIST element.
                str_BUGroupXML = "<GROUPLIST>";
                _nodeIteratorGroupIDCollection = _navigatorGroupIDCollection.Select("BUSINESSUNITCOLLECTION/BUSINESSUNIT/BUUNIVERSE_GROUP/GROUP");
                while (_nodeIteratorGroupIDCollection.MoveNext())
                {
                    str_BUGroupXML = str_BUGroupXML + _nodeIteratorGroupIDCollection.Current.InnerXml.ToString();
                }
                str_BUGroupXML = str_BUGroupXML + "</GROUPLIST>";


                sbUserXML = new StringBuilder(200);
                //State new filter for BU USERS                                    
                sbUserXML.Append("<FilterCollection><PermittedUsers>");
                // Each USER node's children are wrapped in their own Users element. No matching
                // users gives an empty PermittedUsers element rather than a null string.
                _nodeIteratorUserList = _navigatorGroupIDCollection.Select("BUSINESSUNITCOLLECTION/BUSINESSUNIT/BUUNIVERSE_USER/USER");
                while (_nodeIteratorUserList.MoveNext())
                {
                    sbUserXML.Append("<Users>" + _nodeIteratorUserList.Current.InnerXml.ToString() + "</Users>");
                }
                sbUserXML.Append("</PermittedUsers></FilterCollection>");

                str_BUUserList = sbUserXML.ToString();
            }

            // Callers use the returned message to tell success from failure; the ref outputs are
            // meaningful only when it is null or empty.
            return str_ErrorMsg;
        }


        /// <summary>
        /// Sends the ADD_PLAN_AUTHOR or ADD_PLAN_READER notification for plan XML rooted at PLAN.
        /// NotificationType must be exactly Authors or Readers. Any other value, or a plan with no
        /// newly added entries of that kind, sends nothing and returns null. Otherwise it returns
        /// the facade's result string.
        /// </summary>
        public string NotifyAddAuthorReader(string PlanDetailsXML, string NotificationType)
        {
            NotificationFacadeClass objNF = null;
            string strNotifyResult = null;
            System.Text.StringBuilder sbMsgXML = null;
            System.Text.StringBuilder sbSubjectXML = null;

            string ReferenceXML = null;
            string strMsg = null;

            StringReader stringReaderPlanDetails = null;
            XPathDocument XMLDocumentPlanDetails = null;

            XPathNavigator NavigatorPlanDetails = null;
            XPathNavigator NavigatorPlanDetails_Title = null;
            XPathNodeIterator nodeiterator_AddAuthors = null;
            XPathNodeIterator nodeiterator_AddReaders = null;
            string CurrentUserName = null;
            string OperationName = null;
            XmlDocument xmldoc;
            XmlElement root;
            XmlNode oldchild;
            int AddReader = 0;
            int AddAuthor = 0;
            string PlanTitle = null;
            // This local, not the inherited SolutionName used by the search builders, is the
            // solution name the notification facade receives.
            string SolutionName = "StrategicPlanner";
            XPathNavigator NavigatorPlanCreator = null;
            
            string PlanID = null;

            try
            {
                //construct xmldocument
                stringReaderPlanDetails = new StringReader(PlanDetailsXML);
                // The read-only XPathDocument supplies the title, ID, creator and the message
                // body. DTDs are parsed, but with XmlResolver set to null no external resources
                // are fetched.
                XMLDocumentPlanDetails = new XPathDocument(XmlReader.Create(stringReaderPlanDetails, new XmlReaderSettings { DtdProcessing = DtdProcessing.Parse, XmlResolver = null }));
                NavigatorPlanDetails = XMLDocumentPlanDetails.CreateNavigator();
                // PLAN/TITLE and PLAN/PLANID are read through SelectSingleNode and used at once,
                // so both elements are expected in the input.
                NavigatorPlanDetails_Title = NavigatorPlanDetails.SelectSingleNode("PLAN/TITLE");
                PlanTitle = NavigatorPlanDetails_Title.Value;
                PlanID = NavigatorPlanDetails.SelectSingleNode("PLAN/PLANID").Value;

                // A second, editable copy of the same XML. Only this copy is pruned below and
                // becomes the recipient XML for SendNotification, while the message body keeps the
                // full plan.
                xmldoc = new XmlDocument();
                xmldoc.XmlResolver = null;
                xmldoc.LoadXml(PlanDetailsXML);

                if (NotificationType == "Authors")
                {
                    OperationName = "ADD_PLAN_AUTHOR";
                    // PLAN_AUTHORS entries without a DISASSOCIATE attribute count as newly added.
                    // The send flag is set only if at least one exists.
                    nodeiterator_AddAuthors = NavigatorPlanDetails.Select("PLAN/PLAN_AUTHORS[not(attribute::DISASSOCIATE)]");
                    if (nodeiterator_AddAuthors.Count != 0)
                    {
                        AddAuthor = 1;
                        //if New Authors,then remove disassociates from XML..
                        root = xmldoc.DocumentElement;
                        // Removes each PLAN_AUTHORS child whose DISASSOCIATE equals TRUE,
                        // re-querying after every removal until none is found. The recipient copy
                        // is left with the added authors. Entries carrying DISASSOCIATE with any
                        // other value stay in place.
                        oldchild = root.SelectSingleNode("/PLAN/PLAN_AUTHORS[@DISASSOCIATE='TRUE']");
                        while (oldchild != null)
                        {
                            XmlNode parent = xmldoc.DocumentElement.SelectSingleNode("/PLAN");
                            parent.RemoveChild(oldchild);
                            oldchild = root.SelectSingleNode("/PLAN/PLAN_AUTHORS[@DISASSOCIATE='TRUE']");
                        }
                    }
                }

                // Readers get the same flow. The check is separate from the author branch, but
                // NotificationType can equal only one of the two strings.
                if (NotificationType == "Readers")
                {
                    OperationName = "ADD_PLAN_READER";
                    nodeiterator_AddReaders = NavigatorPlanDetails.Select("PLAN/PLAN_READERS[not(attribute::DISASSOCIATE)]");
                    if (nodeiterator_AddReaders.Count != 0)
                    {
                        AddReader = 1;
                        //if New Readers,then remove disassociates from XML..
                        root = xmldoc.DocumentElement;
                        // Prunes readers marked DISASSOCIATE='TRUE' from the editable copy, one at
                        // a time, until the query returns null.
                        oldchild = root.SelectSingleNode("/PLAN/PLAN_READERS[@DISASSOCIATE='TRUE']");
                        while (oldchild != null)
                        {
                            XmlNode parent = xmldoc.DocumentElement.SelectSingleNode("/PLAN");
                            parent.RemoveChild(oldchild);
                            oldchild = root.SelectSingleNode("/PLAN/PLAN_READERS[@DISASSOCIATE='TRUE']");
                        }
                    }
                }



                // PLANCREATOR is optional; without it CurrentUserName stays null when it is used
                // for the Creator attribute below.
                NavigatorPlanCreator = NavigatorPlanDetails.SelectSingleNode("PLAN/PLANCREATOR");
                if (NavigatorPlanCreator != null)
                    CurrentUserName = NavigatorPlanCreator.Value;

                // Nothing below runs unless one of the branches found added entries, so both the
                // URL building and the user lookup are skipped otherwise.
                if (AddReader == 1 || AddAuthor == 1)
                {
                    //Get url to be sent in email first
                    ReferenceXML = GetEmailROPageUrl(ref PlanID);

                    //Get Sender Details
                    UserFacade objUser = new UserFacade(SessionID, UserID, TenantName, CurrentLanguage);
                    // The sender is the logged-in user. UserID is converted to an unsigned 64-bit
                    // number, so a non-numeric ID throws, and GetUser returns the user's details
                    // in strMsg for GetUserDetails to read.
                    objUser.GetUser(Convert.ToUInt64(UserID), "", "", out strMsg);
                    string CreatorName = GetUserDetails(strMsg);

                    sbMsgXML = new System.Text.StringBuilder();
                    sbSubjectXML = new System.Text.StringBuilder();
                    

                    // In the message, Sender is the current user's name and Creator is the plan's
                    // PLANCREATOR value. The body is the whole original plan XML, including
                    // entries pruned from the recipient copy. One LINK named Planner_ROPlanDetails
                    // carries the read-only page URL. Sender, URL and creator pass through the
                    // special-character helpers before insertion; the plan XML does not.
                    sbMsgXML.AppendFormat("<MESSAGE Sender='{0}' Creator='{4}'>{1}<LINKCOLLECTION><LINK>{2}<URL>{3}</URL></LINK></LINKCOLLECTION></MESSAGE>",
                        ALSpecialCharHandling.TrimAndReplaceSpecialChars(CreatorName), NavigatorPlanDetails.InnerXml, "<NAME>Planner_ROPlanDetails</NAME>", ALCommon.TrimAndReplaceSpecialChars(ReferenceXML),ALCommon.TrimAndReplaceSpecialChars(CurrentUserName));                    
                    // The subject element carries the same full plan XML as the message body.
                    sbSubjectXML.AppendFormat("<SUBJECT>{0}</SUBJECT>", NavigatorPlanDetails.InnerXml);

                    if (OperationName != null)
                    {
                        objNF = new NotificationFacadeClass(SessionID, UserID, TenantName, CurrentLanguage, SolutionName);
                        // Recipients come from the pruned XmlDocument, subject and message from
                        // the builders above, and OperationName selects the ADD_ notification.
                        strNotifyResult = objNF.SendNotification(xmldoc.InnerXml, sbSubjectXML.ToString(), sbMsgXML.ToString(), OperationName);
                        if (strNotifyResult != null)
                        {
                            return strNotifyResult;
                        }
                        else
                            return null;
                    }
                }
                return null;
            }
            catch (Exception exp)
            {
                // Any exception raised while parsing, looking up the sender or sending is rethrown
                // to the caller.
                throw exp;
            }

        }

        /// <summary>
        /// Mirror of NotifyAddAuthorReader for REMOVE_PLAN_AUTHOR and REMOVE_PLAN_READER. Here the
        /// entries notified are those carrying a DISASSOCIATE attribute of any value. The message
        /// has no page link and no Creator attribute. Returns null when NotificationType is neither
        /// Authors nor Readers or no such entries exist.
        /// </summary>
        public string NotifyRemoveAuthorReader(string PlanDetailsXML, string NotificationType)
        {
            NotificationFacadeClass objNF = null;
            System.Text.StringBuilder sbMsgXML = null;
            System.Text.StringBuilder sbSubjectXML = null;

            string strMsg = null;
            string strNotifyResult = null;


            StringReader stringReaderPlanDetails = null;
            XPathDocument XMLDocumentPlanDetails = null;

            XPathNavigator NavigatorPlanDetails_Title = null;
            XPathNavigator NavigatorPlanDetails = null;
            XPathNodeIterator nodeiterator_AddAuthors;
            XPathNodeIterator nodeiterator_AddReaders;

            string OperationName = null;
            int AddReader = 0;
            int AddAuthor = 0;
            string PlanTitle = null;
            string SolutionName = "StrategicPlanner";
            XmlDocument xmldoc;
            XmlElement root;
            XmlNode oldchild;

            try
            {
                //construct xmldocument
                stringReaderPlanDetails = new StringReader(PlanDetailsXML);
                // Same read-only parse as the add path, with DTD parsing on and no external
                // resolution; it supplies the title and the message body.
                XMLDocumentPlanDetails = new XPathDocument(XmlReader.Create(stringReaderPlanDetails, new XmlReaderSettings { DtdProcessing = DtdProcessing.Parse, XmlResolver = null }));
                NavigatorPlanDetails = XMLDocumentPlanDetails.CreateNavigator();
                NavigatorPlanDetails_Title = NavigatorPlanDetails.SelectSingleNode("PLAN/TITLE");
                PlanTitle = NavigatorPlanDetails_Title.Value;

                // Editable copy that ends up holding only the removed entries and serves as the
                // recipient XML.
                xmldoc = new XmlDocument();
                xmldoc.XmlResolver = null;
                xmldoc.LoadXml(PlanDetailsXML);

                if (NotificationType == "Authors")
                {
                    OperationName = "REMOVE_PLAN_AUTHOR";
                    // Any DISASSOCIATE attribute counts here, whatever its value, whereas the add
                    // path prunes only entries whose DISASSOCIATE is TRUE.
                    nodeiterator_AddAuthors = NavigatorPlanDetails.Select("PLAN/PLAN_AUTHORS[(attribute::DISASSOCIATE)]");
                    if (nodeiterator_AddAuthors.Count != 0)
                    {
                        AddAuthor = 1;
                        //if Removed Authors,then remove the remaining authors from XML..
                        root = xmldoc.DocumentElement;
                        // Strips every still-associated author from the recipient copy, one
                        // removal per pass, so only the removed authors are notified.
                        oldchild = root.SelectSingleNode("/PLAN/PLAN_AUTHORS[not(attribute::DISASSOCIATE)]");
                        while (oldchild != null)
                        {
                            XmlNode parent = xmldoc.DocumentElement.SelectSingleNode("/PLAN");
                            parent.RemoveChild(oldchild);
                            oldchild = root.SelectSingleNode("/PLAN/PLAN_AUTHORS[not(attribute::DISASSOCIATE)]");
                        }
                    }
                }

                if (NotificationType == "Readers")
                {
                    OperationName = "REMOVE_PLAN_READER";
                    nodeiterator_AddReaders = NavigatorPlanDetails.Select("PLAN/PLAN_READERS[(attribute::DISASSOCIATE)]");
                    if (nodeiterator_AddReaders.Count != 0)
                    {
                        AddReader = 1;
                        root = xmldoc.DocumentElement;
                        // Strips every still-associated reader from the recipient copy, leaving
                        // only the removed readers to be notified.
                        oldchild = root.SelectSingleNode("/PLAN/PLAN_READERS[not(attribute::DISASSOCIATE)]");
                        while (oldchild != null)
                        {
                            XmlNode parent = xmldoc.DocumentElement.SelectSingleNode("/PLAN");
                            parent.RemoveChild(oldchild);
                            oldchild = root.SelectSingleNode("/PLAN/PLAN_READERS[not(attribute::DISASSOCIATE)]");
                        }
                    }
                }
               

                if (AddReader == 1 || AddAuthor == 1)
                {
                    //Get Sender Details
                    UserFacade objUser = new UserFacade(SessionID, UserID, TenantName, CurrentLanguage);
                    // Same sender lookup as the add path: the logged-in user's ID is parsed as an
                    // unsigned 64-bit number and resolved through GetUser.
                    objUser.GetUser(Convert.ToUInt64(UserID), "", "", out strMsg);
                    string CreatorName = GetUserDetails(strMsg);

                    //send notification

                    sbMsgXML = new System.Text.StringBuilder();
                    sbSubjectXML = new System.Text.StringBuilder();
                    
                    // Only Sender and the full plan XML go into the message; removed users receive
                    // no read-only page link.
                    sbMsgXML.AppendFormat("<MESSAGE Sender='{0}'>{1}</MESSAGE>",
                        ALSpecialCharHandling.TrimAndReplaceSpecialChars(CreatorName), NavigatorPlanDetails.InnerXml);
                    sbSubjectXML.AppendFormat("<SUBJECT>{0}</SUBJECT>", NavigatorPlanDetails.InnerXml);


                    if (OperationName != null)
                    {
                        objNF = new NotificationFacadeClass(SessionID, UserID, TenantName, CurrentLanguage, SolutionName);
                        // Sends the REMOVE_ notification to the pruned recipient copy and returns
                        // the facade's result, or null if it is null.
                        strNotifyResult = objNF.SendNotification(xmldoc.InnerXml, sbSubjectXML.ToString(), sbMsgXML.ToString(), OperationName);
                        if (strNotifyResult != null)
                        {
                            return strNotifyResult;
                        }
                        else
                            return null;
                    }
                }
                return null;

            }
            catch (Exception exp)
            {
                throw exp;
            }

        }

        /// <summary>
        /// Builds the link placed in add notifications. It is a tenant default.aspx entry URL whose
        /// query carries the language, Mode=EMAIL, the read-only page address as SolutionPage, and
        /// the encrypted PLANID pair as Param.
        /// </summary>
        private string GetEmailROPageUrl(ref string PlanID)
        {
            System.Text.StringBuilder DefaultURL = null;
            System.Text.StringBuilder QueryString = null;
            System.Text.StringBuilder DeepLinkPath = null;
            System.Text.StringBuilder QueryParams = null;

            string OperationName = "EMAIL";
            string HttpsStr = null;
            string InternetAddressStr = null;
            string ReadOnlyPage = "Planner_ROPlanDetails.aspx";

            // Protocol and host come from shared settings; both URLs built below start with them.
            HttpsStr = ALCommon.GetCommunicationProtocol();
            InternetAddressStr = ALCommon.GetInternetAddress();

            DefaultURL = new System.Text.StringBuilder();
            // The read-only page address is joined from protocol, host, tenant, the fixed
            // StrategicPlanner segment, the ASPX folder and the page name.
            DefaultURL.AppendFormat("{0}{1}/{2}/{3}/ASPX/{4}", HttpsStr, InternetAddressStr, TenantName, "StrategicPlanner", ReadOnlyPage);

            QueryString = new System.Text.StringBuilder();
            QueryString.AppendFormat("PLANID={0}", PlanID);
            
            DeepLinkPath = new StringBuilder();
            // Only the PLANID=<id> pair is encrypted; the language, mode and page address are
            // placed in plain text.
            DeepLinkPath.AppendFormat("Language={0}&Mode={1}&SolutionPage={2}&Param={3}", CurrentLanguage, OperationName, DefaultURL, ALCommon.Encrypt(QueryString.ToString()));

            QueryParams = new System.Text.StringBuilder();
            // Outer entry URL: protocol, host, tenant and default.aspx, followed by the query
            // built above.
            QueryParams.AppendFormat("{0}{1}/{2}/default.aspx?{3}", HttpsStr, InternetAddressStr, TenantName, DeepLinkPath.ToString());
            // Replaces every ampersand in the finished string with %26, including the separators
            // between Language, Mode, SolutionPage and Param. Language=en&Mode=EMAIL becomes
            // Language=en%26Mode=EMAIL, so no raw ampersand remains in the text later placed
            // inside the message XML.
            QueryParams = QueryParams.Replace("&", "%26");

            return  QueryParams.ToString();
        }
       
        #endregion
	}
}
