using System;
using System.Web.Services;
using System.Web.Services.Protocols;
using System.Xml;
using System.Xml.Serialization;
using System.Text;
using System.Xml.XPath;
using Welbeza.Solutions.Facade;
using Welbeza.Solutions.Facade.CommonFacade;
using Welbeza.Solutions.Facade.TMSFacade;
using Welbeza.Solutions.Facade.UGMFacade;


using Welbeza.Solutions.Facade.NotificationFacade;
using Welbeza.Solutions.Facade.CurrencyConversionFacade;
using Welbeza.Solutions.Facade.InfrastructureFacade;
using Welbeza.Solutions.Facade.ResourceManagementFacade;
namespace Welbeza.Solutions.Facade.StrategicPlannerFacade
{

  /// <summary>
  /// Weblogic for SP Module
  /// </summary>
  public partial class StrategicPlanner_Helper : BaseFacade
  {
    #region Function to check the activity delete access
    /// <summary>
    /// Function to check the activity delete access
    /// </summary>
    /// <param name="strActivityIDs"> ACTIVITIES TO BE DELETED</param>
    /// <param name="xp_ActivityNav">ACTIVITIES TO BE DELETED</param>
    /// <param name="NotificationsNav">CHECK THE ACTIVITIES FOR HAVING NOTIFICATIONS OR NOT</param>
    /// <param name="CompleteAccessReq">CHECK WHETHER COMPLETE ACCESS IS REQUIRED</param>
    /// <param name="CompleteAccess">CHECK WHETHER COMPLETE ACCESS IS AVAILABLE</param>
    /// <returns>For each Activity deletion Condition there is an Enum list in the StrategicPlanner_Helper class. This enum is returns the list of status if the strActivityIDs 
    /// has the Activity which should not be Deleted.
    /// </returns>
    public ActivityDeleteConditions CheckForActivityDeleteAccess(string strActivityIDs,  XPathNavigator  xp_ActivityNav, ref XPathNavigator  NotificationsNav,
      bool CompleteAccessReq, bool CompleteAccess)
    {
        // Returns the first condition that blocks deleting the one activity named by
        // strActivityIDs, or DELETEOK. The checks that need only the caller's XML (plan lock,
        // approval status) come first, and only an activity that passes them triggers the
        // hierarchical search for relationships and roles.
        XPathNavigator t_CreatorNav = null;
        XPathNavigator t_OwnerNav = null;
        XPathNavigator t_CoordinatorNav = null;
        XPathNavigator t_ActivityNav = null;
        XPathNavigator t_ModifierNav = null;
      XPathDocument doc = null;
      XPathNavigator searchResultNav = null;
      XPathNavigator tempNav_Activity = null;
      // Used as a found flag: 0 until the current user turns up as owner, creator, coordinator or
      // modifier, then 1, which also skips the remaining role lookups.
      int iCount = 0;
      // Parsed numeric form of strActivityIDs; it drives the zero check and the search filter,
      // while the XPath lookup below uses the original string.
      ulong strActIDs = 0;
      StringBuilder t_StrBuilder = null;
      string Status = null;
      string isBulkUpdateRunning = null;
      SearchConfiguration t_Config = null;
      XPathNavigator statusNav = null;
      string bulkUpdateXML = null;
      try
      {
        // Convert.ToUInt64 returns 0 for a null string, so null and "0" both end in UNKNOWNERROR
        // through the else branch. Non-numeric text throws FormatException, and a negative value
        // or one above ulong.MaxValue throws OverflowException; both are rethrown by the catch.
        // Only one ID is accepted: "12,13" does not parse.
        strActIDs = Convert.ToUInt64(strActivityIDs);
        if (strActIDs != 0)
        {
          StringBuilder strBuilderActivity = new StringBuilder();
          // The ID is matched as text, so the string must equal the MARKETINGACTIVITYID content
          // exactly. "007" parses to 7 for the search below but would not match an element holding
          // "7" here.
          strBuilderActivity.AppendFormat("//MARKETINGACTIVITY[MARKETINGACTIVITYID='{0}']", strActivityIDs);
          t_ActivityNav = xp_ActivityNav.SelectSingleNode(strBuilderActivity.ToString());

          if (t_ActivityNav != null)
          {
            // The plan's bulk-update flag may sit under either of two relationship paths; the
            // second is tried only when the first yields nothing.
            statusNav = t_ActivityNav.SelectSingleNode("MARKETING_ACTIVITIES_FOR_PLAN/PLAN/BULKUPDATESFLAG");
            if (statusNav == null)
            {
              statusNav =
                t_ActivityNav.SelectSingleNode("PLAN_MARKETINGACTIVITIES/PLAN/BULKUPDATESFLAG");
            }
          }


          if (statusNav != null)
          {
            BulkUpdatesFacade bulkupdtngFacade = new BulkUpdatesFacade(SessionID, UserID, TenantName, CurrentLanguage);
            // The flag's text value decides the lock test below.
            isBulkUpdateRunning = statusNav.Value;
          }

          // Only the exact text "1" locks the plan. "0", "true", an empty value, a missing flag or
          // an activity not found in xp_ActivityNav all let the checks continue.
          if (!string.IsNullOrEmpty(isBulkUpdateRunning) && isBulkUpdateRunning.Equals("1"))
          {
          
            // The plan lock is tested before status and relationships, so a locked plan reports
            // PLANLOCKED even for an activity that is pending or has sub-activities.
            return ActivityDeleteConditions.PLANLOCKED;
          }


          if (t_ActivityNav != null)
          {
            // STATUS comes from the caller's XML before any search is issued, so a pending or
            // under-review activity never triggers the search.
            tempNav_Activity = t_ActivityNav.SelectSingleNode("STATUS");
          }

          // If the activity was not found or has no STATUS element, none of the branches run and
          // the method falls through to the final UNKNOWNERROR.
          if (tempNav_Activity != null)
          {
            // The comparison is case-insensitive through ToUpper, so "Pending" and "PENDING" are
            // treated alike. Any other status, including an empty one, goes on to the relationship
            // search.
            if (!tempNav_Activity.InnerXml.ToUpper().Equals("PENDING") && !tempNav_Activity.InnerXml.ToUpper().Equals("UNDER REVIEW"))
            {

                t_StrBuilder = new StringBuilder();
              // In the search request, {0} language, {1} tenant, {2} user and {4} session go into
              // SESSIONINFO, and {3} is the parsed numeric ID used as the MARKETINGACTIVITYID
              // filter. It asks for the creator, coordinator, readers, modifier, owner, budget
              // manager, child activities, invoices, commitments and estimates, whose presence
              // drives the checks below. AUTHORIZATIONREQUIRED is FALSE; the access decision is
              // made in this method from the returned user relationships.
              t_StrBuilder.AppendFormat(
                @"<SEARCH>
                                                <TARGETOBJECTTYPE>ENTITY</TARGETOBJECTTYPE>
                                                <TARGETOBJECT>MARKETINGACTIVITY</TARGETOBJECT>
                                                <AUTHORIZATIONREQUIRED>FALSE</AUTHORIZATIONREQUIRED>
                                                <SESSIONINFO Language='{0}' TenantName='{1}' UserID='{2}' SessionID='{4}'/>
                                                <TARGETENTITY>
                                                    <PRIVILEGENAME>READ</PRIVILEGENAME>
                                                    <SELECTLIST>
                                                        <EXPRESSION>
                                                            <FIELDNAME>MARKETINGACTIVITYID</FIELDNAME>
                                                            <ALIAS>MARKETINGACTIVITYID</ALIAS>
                                                        </EXPRESSION>
                                                         <EXPRESSION>
                                                            <FIELDNAME>DESCRIPTION</FIELDNAME>
                                                            <ALIAS>DESCRIPTION</ALIAS>
                                                        </EXPRESSION>
                                                        <EXPRESSION>
                                                            <FIELDNAME>STATUS</FIELDNAME>
                                                            <ALIAS>STATUS</ALIAS>
                                                        </EXPRESSION>
                                                        <EXPRESSION>
                                                            <FIELDNAME>ACTIVITYLEVEL</FIELDNAME>
                                                            <ALIAS>ACTIVITYLEVEL</ALIAS>
                                                        </EXPRESSION>
                                                        <EXPRESSION>
                                                            <FIELDNAME>NAME</FIELDNAME>
                                                            <ALIAS>NAME</ALIAS>
                                                        </EXPRESSION>
                                                        <EXPRESSION>
                                                            <FIELDNAME>ACTIVITYPATH</FIELDNAME>
                                                            <ALIAS>ACTIVITYPATH</ALIAS>
                                                        </EXPRESSION>
                                                    </SELECTLIST>
                                                    <FILTERLIST>
                                                        <FILTER>
                                                            <FILTERID>1</FILTERID>
                                                            <EXPRESSION>MARKETINGACTIVITYID</EXPRESSION>
                                                            <OPERATOR>EQUALTO</OPERATOR>
                                                            <EXPRESSIONVALUE>{3}</EXPRESSIONVALUE>
                                                            <ISCASESENSITIVE>FALSE</ISCASESENSITIVE>
                                                        </FILTER>
                                                    </FILTERLIST>
                                                    <RELATIONSHIP NAME='MARKETING_ACTIVITY_CREATOR'>
                                                        <SELECTLIST>
                                                            <EXPRESSION>
	                                                            <FIELDNAME>USERID</FIELDNAME>
	                                                            <ALIAS>USERID</ALIAS>
                                                            </EXPRESSION>			                                            
                                                        </SELECTLIST>
                                                    </RELATIONSHIP>
                                                    <RELATIONSHIP NAME='MARKETING_ACTIVITY_COORDINATOR'>
                                                        <SELECTLIST>
                                                            <EXPRESSION>
	                                                            <FIELDNAME>USERID</FIELDNAME>
	                                                            <ALIAS>USERID</ALIAS>
                                                            </EXPRESSION>			                                            
                                                        </SELECTLIST>
                                                    </RELATIONSHIP>
                                                    <RELATIONSHIP NAME='MARKETING_ACTIVITY_READERS'>
                                                        <SELECTLIST>
                                                            <EXPRESSION>
	                                                            <FIELDNAME>USERID</FIELDNAME>
	                                                            <ALIAS>USERID</ALIAS>
                                                            </EXPRESSION>			                                            
                                                        </SELECTLIST>
                                                    </RELATIONSHIP>
                                                    <RELATIONSHIP NAME='MARKETING_ACTIVITY_MODIFIER'>
                                                        <SELECTLIST>
                                                            <EXPRESSION>
	                                                            <FIELDNAME>USERID</FIELDNAME>
	                                                            <ALIAS>USERID</ALIAS>
                                                            </EXPRESSION>			                                            
                                                        </SELECTLIST>
                                                    </RELATIONSHIP>
                                                    <RELATIONSHIP NAME='MARKETING_ACTIVITY_OWNER'>
                                                        <SELECTLIST>
                                                            <EXPRESSION>
	                                                            <FIELDNAME>USERID</FIELDNAME>
	                                                            <ALIAS>USERID</ALIAS>
                                                            </EXPRESSION>			                                            
                                                        </SELECTLIST>
                                                    </RELATIONSHIP> 
                                                    <RELATIONSHIP NAME='BUDGETMANAGER'>
                                                        <SELECTLIST>
                                                            <EXPRESSION>
	                                                            <FIELDNAME>USERID</FIELDNAME>
	                                                            <ALIAS>USERID</ALIAS>
                                                            </EXPRESSION>			                                            
                                                        </SELECTLIST>
                                                    </RELATIONSHIP>
                                                    <RELATIONSHIP NAME='MARKETINGACTIVITY_HIERARCHY'>
                                                        <SELECTLIST>
                                                            <EXPRESSION>
	                                                            <FIELDNAME>MARKETINGACTIVITYID</FIELDNAME>
	                                                            <ALIAS>MARKETINGACTIVITYID</ALIAS>
                                                            </EXPRESSION>			                                            
                                                        </SELECTLIST>
                                                    </RELATIONSHIP>
                                                     <RELATIONSHIP NAME='INVOICE_LIST'>
                                                        <SELECTLIST>
                                                            <EXPRESSION>
	                                                            <FIELDNAME>INVOICEID</FIELDNAME>
	                                                            <ALIAS>INVOICEID</ALIAS>
                                                            </EXPRESSION>			                                            
                                                        </SELECTLIST>
                                                    </RELATIONSHIP> 
                                                     <RELATIONSHIP NAME='COMMITMENT_LIST'>
                                                        <SELECTLIST>
                                                            <EXPRESSION>
	                                                            <FIELDNAME>COMMITMENTID</FIELDNAME>
	                                                            <ALIAS>COMMITMENTID</ALIAS>
                                                            </EXPRESSION>			                                            
                                                        </SELECTLIST>
                                                    </RELATIONSHIP>  
                                                    <RELATIONSHIP NAME='MARKETINGACTIVITY_ESTIMATE'>
                                                        <SELECTLIST>
                                                            <EXPRESSION>
	                                                            <FIELDNAME>ESTIMATEID</FIELDNAME>
	                                                            <ALIAS>ESTIMATEID</ALIAS>
                                                            </EXPRESSION>			                                            
                                                        </SELECTLIST>
                                                    </RELATIONSHIP>                                              
                                                </TARGETENTITY>
                                             </SEARCH>",
                                                CurrentLanguage, TenantName, UserID, strActIDs, SessionID);
              // The configuration object gets the same session values as the request, and the
              // current Session is assigned before the query runs.
              t_Config = new SearchConfiguration(SessionID, UserID, TenantName, CurrentLanguage);
              t_Config.Session = Session;
              t_Config.TimeStampReference = false;
              // GetHierarchialData signals success by returning null and writes the result XML
              // into bulkUpdateXML through the ref parameter. Any non-null status maps to
              // UNKNOWNERROR instead of being thrown.
              Status = t_Config.GetHierarchialData(t_StrBuilder.ToString(), ref bulkUpdateXML);
              if (Status == null)
              {

                doc = new XPathDocument(new System.IO.StringReader(bulkUpdateXML));
                searchResultNav = doc.CreateNavigator();
                // The search result is assumed to hold one MARKETINGACTIVITY; if it is missing,
                // t_ActivityNav is null here and the next SelectSingleNode throws a
                // NullReferenceException, which the catch rethrows.
                t_ActivityNav = searchResultNav.SelectSingleNode("MARKETINGACTIVITYCOLLECTION/MARKETINGACTIVITY");
                // Assigned before any blocking check, so the caller gets the searched activity,
                // with its user relationships, on every return from here on. Returns before this
                // point leave NotificationsNav as passed in.
                NotificationsNav = t_ActivityNav;
                // The checks run in a fixed order and the first hit wins: sub-activities,
                // estimates, commitments, then invoices. An activity that has both commitments and
                // invoices reports COMMITMENTSPRESENT.
                tempNav_Activity = t_ActivityNav.SelectSingleNode("MARKETINGACTIVITY_HIERARCHY/MARKETINGACTIVITY/MARKETINGACTIVITYID");
                if (tempNav_Activity != null)
                {
                  return ActivityDeleteConditions.SUBACTIVITIESPRESENT;
                }

                tempNav_Activity = t_ActivityNav.SelectSingleNode("MARKETINGACTIVITY_ESTIMATE/ESTIMATE/ESTIMATEID");
                if (tempNav_Activity != null)
                {
                  return ActivityDeleteConditions.ESTIMATESPRESENT;
                }

                tempNav_Activity = t_ActivityNav.SelectSingleNode("COMMITMENT_LIST/COMMITMENT/COMMITMENTID");
                if (tempNav_Activity != null)
                {
                  return ActivityDeleteConditions.COMMITMENTSPRESENT;
                }

                tempNav_Activity = t_ActivityNav.SelectSingleNode("INVOICE_LIST/INVOICE/INVOICEID");
                if (tempNav_Activity != null)
                {
                  return ActivityDeleteConditions.INVOICESPRESENT;
                }
                // Required and held complete access allows deletion without role checks. Required
                // but missing complete access does not deny outright; it falls through to the same
                // role checks used when complete access is not required.
                if (CompleteAccessReq)
                {
                  if (CompleteAccess == true)
                  {
                    return ActivityDeleteConditions.DELETEOK;
                  }
                }

                // The user may delete when listed as owner, creator, coordinator or modifier,
                // tested in that order and stopping at the first match. Readers and budget
                // managers are returned by the search but grant nothing here. UserID is spliced
                // into each predicate as text.
                t_OwnerNav = t_ActivityNav.SelectSingleNode("MARKETING_ACTIVITY_OWNER/USER[USERID='" + UserID + "']");
                if (t_OwnerNav != null)
                {
                  iCount = 1;
                }
                if (iCount == 0)
                {
                  t_CreatorNav = t_ActivityNav.SelectSingleNode("MARKETING_ACTIVITY_CREATOR/USER[USERID='" + UserID + "']");
                  if (t_CreatorNav != null)
                  {
                    iCount =1;
                  }
                }

                if (iCount == 0)
                {
                  t_CoordinatorNav = t_ActivityNav.SelectSingleNode("MARKETING_ACTIVITY_COORDINATOR/USER[USERID='" + UserID + "']");
                  if (t_CoordinatorNav != null)
                  {
                    iCount = 1;
                  }
                }
                if (iCount == 0)
                {
                  t_ModifierNav = t_ActivityNav.SelectSingleNode("MARKETING_ACTIVITY_MODIFIER/USER[USERID='" + UserID + "']");
                  if (t_ModifierNav != null)
                  {
                    iCount = 1;
                  }
                }

                // A user who is only a reader of an active activity with no children, estimates,
                // commitments or invoices, and without complete access, gets ACCESSDENIED.
                if (iCount == 0)
                {
                  return ActivityDeleteConditions.ACCESSDENIED;
                }
                else
                {
                  return ActivityDeleteConditions.DELETEOK;
                }
              }
              else
              {
                // A failed search is reported as a condition, not an exception.
                return ActivityDeleteConditions.UNKNOWNERROR;
              }
              
            }
            else if (tempNav_Activity.InnerXml.ToUpper().Equals("PENDING"))
            {
              // Each approval state has its own condition, and GetActivityDeleteErrorMessage maps
              // each one to its own error code.
              return ActivityDeleteConditions.MARKETINGACTIVITY_SUBMITTEDFORAPPROVAL;
            }
            else if (tempNav_Activity.InnerXml.ToUpper().Equals("UNDER REVIEW"))
            {
                return ActivityDeleteConditions.MARKETINGACTIVITY_UNDERREVIEW;
            }
          }
        }
        else
        {
            return ActivityDeleteConditions.UNKNOWNERROR;
        }
        // Reached when the activity is absent from xp_ActivityNav or carries no STATUS element.
        return ActivityDeleteConditions.UNKNOWNERROR;
      }
      catch (Exception ex)
      {
        throw ex;
      }
    }
    # endregion

    #region Function to send the Notification the Activity Users
    /// <summary>
    /// Function to send the Notification the Activity Users.
    /// </summary>
    /// <param name="strActivityIDs"> ACTIVITIES TO BE DELETED</param>
    /// <param name="xp_ActivityNav">ACTIVITIES TO BE DELETED</param>
    /// <param name="xpNav_ActivityLevelConfig">Activity Level Configuration of the Solution that is used in calculating the Singular Nomenclature of
    /// Activity.</param>
    /// <returns>Calls the Function: SendNotificationToUsers to send the notification.</returns>
    public string SendDeleteActivityNotification(string strActivityIDs, XPathNavigator  xp_ActivityNav, XPathNavigator xpNav_ActivityLevelConfig)
    {
      // Finds the activity by ID, builds an enriched copy of its XML, and sends a DELETE_ACTIVITY
      // notification only when the activity has at least one budget manager, coordinator, owner or
      // reader. Returns the recipients XML from SendNotificationToUsers, or null when the ID is
      // zero or nothing was sent. The paths read here match the relationships requested by the
      // search in CheckForActivityDeleteAccess.
      string InParam = null;
      ulong strActID = 0;
      XPathNodeIterator budgetManagerNodeIter = null;
      XPathNodeIterator coordinatorNodeIter = null;
      XPathNavigator t_Nav = null;
      XPathNodeIterator ownerNodeIter = null;
      XPathNodeIterator readerNodeIter = null;
      string ActivityLevel = null;
      XPathNavigator tempNav_Activity = null;
      XPathNavigator tempNav1_Activity = null;
      string Nomenclature = null;
      string activityPath = null;
      // Each gate flag records whether one role relationship has at least one USER; only their
      // combined result is used.
      int BudgetManagerGateCheck = 0;
      int CoordinatorGateCheck = 0;
      int OwnerGateCheck = 0;
      int ReaderGateCheck = 0;
      string notificationEventType = null;
      string notificationXML = null;
      XmlDocument document = null;
      try
      {
        // Parsing works as in CheckForActivityDeleteAccess. Null or "0" gives 0, so the method
        // returns null without sending; unparsable text throws and is rethrown.
        strActID = Convert.ToUInt64(strActivityIDs);
        if (strActID != 0)
        {
            StringBuilder t_StrBuilder = new StringBuilder();
          // Matches the ID element anywhere below any MARKETINGACTIVITY and takes the first match
          // in document order. Moving to its parent yields the element that directly holds that
          // ID. If a nested MARKETINGACTIVITY carries the same ID text, whichever comes first in
          // the document is used.
          t_StrBuilder.AppendFormat("//MARKETINGACTIVITY//MARKETINGACTIVITYID[text()='{0}']", strActivityIDs);
          t_Nav = xp_ActivityNav.SelectSingleNode(t_StrBuilder.ToString());
          if (t_Nav != null)
          {
            t_Nav.MoveToParent();
          }

          // InParam starts as the full markup of the activity element and is reparsed below so the
          // path element can be added.
          InParam = t_Nav.OuterXml;
          // The level is looked up relative to xpNav_ActivityLevelConfig, so that navigator must
          // be positioned on the element whose children are the ACTIVITYLEVEL nodes. Without an
          // ACTIVITYLEVEL here, Nomenclature stays null and is passed on as null.
          tempNav_Activity = t_Nav.SelectSingleNode("ACTIVITYLEVEL");
          if (tempNav_Activity != null)
          {
            ActivityLevel = tempNav_Activity.Value;
            // For example, ActivityLevel "2" selects ACTIVITYLEVEL[@Level='2']/SINGULARNAME.
            tempNav1_Activity = xpNav_ActivityLevelConfig.SelectSingleNode("ACTIVITYLEVEL[@Level='" + ActivityLevel + "']/SINGULARNAME");
            Nomenclature = tempNav1_Activity.Value;
          }
          // MARKETINGACTIVITYPATH is optional; when it is absent, activityPath stays null before
          // it goes through TrimAndReplaceSpecialChars.
          XPathNavigator activityPathNav = t_Nav.SelectSingleNode("MARKETINGACTIVITYPATH");
          if (activityPathNav != null)
              {
                  activityPath = activityPathNav.Value;
              }

          document = new XmlDocument();
          document.LoadXml(InParam);
          XmlElement root = document.DocumentElement;
          // Setting InnerXml reparses the root's existing content together with the new element,
          // so the path text is passed through Welbeza.ALCommon.TrimAndReplaceSpecialChars before
          // it is joined into markup. An activity that already held a MARKETINGACTIVITYPATH ends
          // up with two.
          root.InnerXml = root.InnerXml + "<MARKETINGACTIVITYPATH>" + Welbeza.ALCommon.TrimAndReplaceSpecialChars(activityPath) + "</MARKETINGACTIVITYPATH>";
          // DeleteFileSystemNodes takes the loaded document by reference. InParam is serialized
          // again only afterwards, so the XML that is sent reflects its changes.
          DeleteFileSystemNodes(ref document);
          InParam = document.InnerXml;
          // Each Select is evaluated against t_Nav. Count gives the total number of matching USER
          // nodes regardless of the iterator's current position.
          budgetManagerNodeIter = t_Nav.Select("BUDGETMANAGER/USER");
          if (budgetManagerNodeIter != null)
          {
            budgetManagerNodeIter.MoveNext();
            if (budgetManagerNodeIter.Count > 0)
            {
              BudgetManagerGateCheck = 1;
            }
          }

          coordinatorNodeIter = t_Nav.Select("MARKETING_ACTIVITY_COORDINATOR/USER");
          if (coordinatorNodeIter != null)
          {
            coordinatorNodeIter.MoveNext();
            if (coordinatorNodeIter.Count > 0)
            {
              CoordinatorGateCheck = 1;
            }
          }

          ownerNodeIter = t_Nav.Select("MARKETING_ACTIVITY_OWNER/USER");
          if (ownerNodeIter != null)
          {
            ownerNodeIter.MoveNext();
            if (ownerNodeIter.Count > 0)
            {
              OwnerGateCheck = 1;
            }
          }

          readerNodeIter = t_Nav.Select("MARKETING_ACTIVITY_READERS/USER");
          if (readerNodeIter != null)
          {
            readerNodeIter.MoveNext();
            if (readerNodeIter.Count > 0)
            {
              ReaderGateCheck = 1;
            }
          }
          // With no user in any of the four relationships, no notification is sent and null is
          // returned. An activity that has only a coordinator sets CoordinatorGateCheck and is
          // notified.
          if (BudgetManagerGateCheck == 1 || CoordinatorGateCheck == 1 || OwnerGateCheck == 1 || ReaderGateCheck == 1)
          {
            notificationEventType = "DELETE_ACTIVITY";
            // The event type is fixed to DELETE_ACTIVITY; the level name is passed separately and
            // added as NOMENCLATURE downstream.
            notificationXML = SendNotificationToUsers(InParam, notificationEventType, Nomenclature);
            if (notificationXML != null)
            {
              return notificationXML;
            }
          }

        }
        return null;
      }
      catch (Exception ex)
      {
        throw ex;
      }
    }
    #endregion

    #region Function to Send notification to Activity Users
    /// <summary>
    /// Function to Send notification to Activity Users.
    /// </summary>
    /// <param name="ActivityDetailsXML">Details of the Activity the notification is about.</param>
    /// <param name="NotificationEventType">Event type of the notification.</param>
    /// <param name="LevelTitle_Singular">Singular Nomenclature of the Activity level.</param>
    /// <returns>Returns the recipients XML if the notification is sent, or else null.</returns>
    public string SendNotificationToUsers(string ActivityDetailsXML, string NotificationEventType, string LevelTitle_Singular)
    {
      // Wraps the activity XML in a MESSAGE that carries the sender details and in a SUBJECT,
      // passes both to NotificationFacadeClass.SendNotification, and returns its recipients XML or
      // null. A null or empty event type returns null without contacting any service, though
      // DeleteFileSystemNodes has already processed the input.
      NotificationFacadeClass t_NotificationFacadeadeClass = null;
      StringBuilder t_MsgStrBuilder = null;
      StringBuilder t_SubStrBuilder = null;
      string strUserDetailsXML = null;
      string strSenderXML = null;
      string strRecipientsXML = null;
      XmlDocument ActivityDocument = null;
      XmlElement ActivityElement1 = null;
      XmlElement ActivityElement = null;
      try
      {
        // DeleteFileSystemNodes takes the string by reference, so from here on ActivityDetailsXML
        // holds the modified text.
        DeleteFileSystemNodes(ref ActivityDetailsXML);
        if (NotificationEventType != null && NotificationEventType != "")
        {
          UserFacade userFacade = new UserFacade(SessionID, UserID, TenantName, CurrentLanguage);
          // The sender is the current user: UserID is parsed to ulong, the user XML is fetched
          // through UserFacade, and GetUserDetails reduces it.
          userFacade.GetUser(Convert.ToUInt64(UserID), "", "", out strSenderXML);
          strUserDetailsXML = GetUserDetails(strSenderXML);
          ActivityDocument = new XmlDocument();
          StringBuilder t_StrB = new StringBuilder();

          ActivityDocument.LoadXml(ActivityDetailsXML);
          // NOMENCLATURE is attached only to the first MARKETINGACTIVITY in document order, and
          // only if one exists.
          ActivityElement1 = ActivityDocument.CreateElement("NOMENCLATURE");
          ActivityElement1.InnerText = LevelTitle_Singular;
          ActivityElement = (XmlElement)ActivityDocument.SelectSingleNode("//MARKETINGACTIVITY");
          if (ActivityElement != null)
          {
            ActivityElement.AppendChild(ActivityElement1);
          }
          t_MsgStrBuilder = new StringBuilder(200);
          t_SubStrBuilder = new StringBuilder(200);
          // The sender details sit inside a single-quoted attribute and are first passed through
          // Welbeza.ALSpecialCharHandling.TrimAndReplaceSpecialChars. The whole activity document,
          // including the added NOMENCLATURE, forms the message body.
          t_MsgStrBuilder.AppendFormat("<MESSAGE Sender='{0}'>{1}</MESSAGE>", Welbeza.ALSpecialCharHandling.TrimAndReplaceSpecialChars(strUserDetailsXML), ActivityDocument.OuterXml);
          // The subject carries the same full activity document as the message.
          t_SubStrBuilder.AppendFormat("<SUBJECT>{0}</SUBJECT>", ActivityDocument.OuterXml);
          t_NotificationFacadeadeClass = new NotificationFacadeClass(SessionID, UserID, TenantName, CurrentLanguage, SolutionName);

          // The first argument is only the markup of the MARKETINGACTIVITY element, while subject
          // and message use the whole document. A null result from SendNotification makes this
          // method return null.
          strRecipientsXML = t_NotificationFacadeadeClass.SendNotification(ActivityElement.OuterXml, t_SubStrBuilder.ToString(), t_MsgStrBuilder.ToString(), NotificationEventType);
          if (strRecipientsXML != null)
          {
            return strRecipientsXML;
          }
        }
        return null;
      }
      catch (Exception ex)
      {
        throw ex;
      }
    }
    #endregion

    #region Helper function for SendNotification
    /// <summary>
    /// Passes the user XML straight to ALSolutionCommon.GetUserDetails and returns its result
    /// unchanged.
    /// </summary>
    public string GetUserDetails(string UserXML)
    {
      return ALSolutionCommon.GetUserDetails(UserXML);
    }
    #endregion

    #region Function to Fetch the Error message
    /// <summary>
    /// Function to Fetch the Error message
    /// </summary>
    /// <param name="m_ActivitydeleteCondition">Enum list in the StrategicPlanner_Helper class. This enum is returns the list of status if the strActivityIDs 
    /// </param>
    /// <param name="ActivityLevelNomenclature">Value obtained from the SolutionConfigration.xml.</param>
    /// <param name="SubActivityNomenclature">Value obtained from the SolutionConfigration.xml.</param>
    /// <returns>Returns the Error Message for the raised condition for the Activity Delete.
    /// </returns>
    public string GetActivityDeleteErrorMessage(ActivityDeleteConditions m_ActivitydeleteCondition, string ActivityLevelNomenclature, string SubActivityNomenclature)
    {
      // Turns a delete condition into display text. The estimates case comes from the localization
      // resource, every other case from the tenant's StrategicPlanner_ErrorMessage.xml, and the
      // fixed default text is returned when no entry matches.
      string ErrorMessage = null;
      StringBuilder szXMLPath = null;

      XPathDocument doc = null;
      XPathNavigator ErrorNav = null;
      XPathNavigator ErrorAttr = null;
      string ErrorCode = null;
      try
      {
        // This default survives whenever the file has no matching entry, for instance for DELETEOK
        // or PLANLOCKED, which the switch below does not map.
        ErrorMessage = "Activity cannot be deleted";
        // A null or empty nomenclature falls back to the generic words, so no placeholder is ever
        // replaced with nothing.
        if (string.IsNullOrEmpty(ActivityLevelNomenclature))
        {
          ActivityLevelNomenclature = "Activity";
        }

        if (string.IsNullOrEmpty(SubActivityNomenclature))
        {
          SubActivityNomenclature = "Sub-Activities";
        }
        if (m_ActivitydeleteCondition.Equals(ActivityDeleteConditions.ESTIMATESPRESENT))
        {

          // On this path only $ACTIVITYNOMENCLATURE$ is substituted, and the error file is never
          // opened.
          ErrorMessage = Localization.GetString("ALErrorResource", TenantName, "ERR_SP_ACTIVITYDELETE_ESTIMATEPRESENT");
          ErrorMessage = ErrorMessage.Replace("$ACTIVITYNOMENCLATURE$", ActivityLevelNomenclature);
          return ErrorMessage;
        }

        szXMLPath = new StringBuilder();
        // The installation directory and tenant are joined without a separator, so the directory
        // value must end with one. "D:\Install\" with tenant "T1" gives
        // "D:\Install\T1\Repository\Message\StrategicPlanner_ErrorMessage.xml".
        szXMLPath.AppendFormat("{0}{1}\\Repository\\Message\\StrategicPlanner_ErrorMessage.xml",
                                                Welbeza.ALSolutionCommon.GetInstallationDir(),
                                                  TenantName);

        // The file is loaded from disk on every call; a missing file throws and is rethrown by the
        // catch.
        doc = new XPathDocument(szXMLPath.ToString());
        ErrorNav = doc.CreateNavigator();
        // Each code equals its enum member name. Conditions not listed leave ErrorCode null, which
        // the string concatenation below turns into an empty ERRORCODE value.
        switch (m_ActivitydeleteCondition)
        {
          case ActivityDeleteConditions.MARKETINGACTIVITY_UNDERREVIEW:
            ErrorCode = "MARKETINGACTIVITY_UNDERREVIEW";
            break;
          case ActivityDeleteConditions.MARKETINGACTIVITY_SUBMITTEDFORAPPROVAL:
            ErrorCode = "MARKETINGACTIVITY_SUBMITTEDFORAPPROVAL";
            break;
          case ActivityDeleteConditions.SUBACTIVITIESPRESENT:
            ErrorCode = "SUBACTIVITIESPRESENT";
            break;
          case ActivityDeleteConditions.COMMITMENTSPRESENT:
            ErrorCode = "COMMITMENTSPRESENT";
            break;
          case ActivityDeleteConditions.INVOICESPRESENT:
            ErrorCode = "INVOICESPRESENT";
            break;
          case ActivityDeleteConditions.ACCESSDENIED:
            ErrorCode = "ACCESSDENIED";
            break;
          case ActivityDeleteConditions.UNKNOWNERROR:
            ErrorCode = "UNKNOWNERROR";
            break;
        }

        // Only entries of TYPE ERROR under the MARKETINGACTIVITY business object qualify, and the
        // first match in document order is used.
        ErrorAttr = ErrorNav.SelectSingleNode("//BUSINESSOBJECT[@Name='MARKETINGACTIVITY']/ERROR[@ERRORCODE='" + ErrorCode + "' and @TYPE='ERROR']");

        if (ErrorAttr != null)
        {
          // InnerXml keeps any markup or entity references inside the entry; only surrounding
          // whitespace is trimmed.
          ErrorMessage = ErrorAttr.InnerXml.Trim();

          // The order of replacements does not interfere: "$ACTIVITYNOMENCLATURE$" is not a
          // substring of any of the other three tokens. "$ACTIVITYNOMENCLATURE$ has
          // $SUBACTIVITYNOMENCLATURELOWERCASE$" with "Campaign" and "Tactics" becomes "Campaign
          // has tactics".
          ErrorMessage = ErrorMessage.Replace("$ACTIVITYNOMENCLATURE$", ActivityLevelNomenclature);
          ErrorMessage = ErrorMessage.Replace("$SUBACTIVITYNOMENCLATURE$", SubActivityNomenclature);
          ErrorMessage = ErrorMessage.Replace("$SUBACTIVITYNOMENCLATURELOWERCASE$", SubActivityNomenclature.ToLower());
          ErrorMessage = ErrorMessage.Replace("$ACTIVITYNOMENCLATURELOWERCASE$", ActivityLevelNomenclature.ToLower());
          return ErrorMessage;
        }
        return ErrorMessage;
      }
      catch (Exception ex)
      {
        throw ex;
      }
    }
    #endregion

    #region Function to Calculate Amount
    /// <summary>
    /// To Calculate the Amount in different currency
    /// </summary>
    /// <param name="ParentCurrncyType">Currency Type of the Plan level Activity</param>
    /// <param name="CurrencyType">Currrency Type of the Child Activity</param>
    /// <param name="Amount">Current Amount of the child activity</param>
    public void CalculateOverspentAmount(string ParentCurrncyType, string CurrencyType, ref double Amount)
    {
      // Converts Amount in place from CurrencyType to ParentCurrncyType. Amount changes only if
      // both currencies are given, the service returns a null status, and the converted AMOUNT
      // parses; otherwise it keeps its original value.
      StringBuilder InputXML = null;
      string ConvertResponse = null;
      string ConvertedCurrency = null;
      XPathDocument doc = null;
      XPathNavigator Nav_Convert = null;
      XPathNavigator Nav_AmtCheck = null;
      double Con_Amount = 0.0;
      CurrencyConversionClass t_CurrencyConversionClass = null;
      try
      {
        if (!string.IsNullOrEmpty(ParentCurrncyType) && !string.IsNullOrEmpty(CurrencyType))
        {
          InputXML = new StringBuilder();
          // {1} formats Amount with the current culture, and the converted value is read back with
          // Double.TryParse, so both steps follow the current culture's number format.
          InputXML.AppendFormat(@"<CURRENCYCONVERSION>
                                                                <AMOUNTTOCHECK>
                                                                    <CURRENCY>{0}</CURRENCY>
                                                                    <AMOUNT>{1}</AMOUNT>
                                                                </AMOUNTTOCHECK>
                                                            </CURRENCYCONVERSION>",
                                                                    CurrencyType,
                                                                    Amount);
          t_CurrencyConversionClass = new CurrencyConversionClass(SessionID,
                                                                                     UserID,
                                                                                     TenantName,
                                                                                     CurrentLanguage);
          // The amount is tagged with the child's currency and converted to the parent currency at
          // today's rate.
          ConvertResponse = t_CurrencyConversionClass.ConvertToCurrencyType(InputXML.ToString(),
                                                                                                              ParentCurrncyType,
                                                                                                              DateTime.Now,
                                                                                                              out ConvertedCurrency);
          // A null return means success, and the converted amount is read from ConvertedCurrency.
          // 100 in the child currency at a rate of 0.5 to the parent would come back as 50 and
          // overwrite Amount.
          if (ConvertResponse == null)
          {
            doc = new XPathDocument(new System.IO.StringReader(ConvertedCurrency));
            Nav_Convert = doc.CreateNavigator();
            // Takes the first AMOUNTTOCHECK/AMOUNT anywhere in the response.
            Nav_AmtCheck = Nav_Convert.SelectSingleNode("//AMOUNTTOCHECK/AMOUNT");
            if (Nav_AmtCheck != null)
            {
              if (Double.TryParse(Nav_AmtCheck.InnerXml, out Con_Amount) == true)
              {
                Amount = Con_Amount;
              }
            }
          }
        }
      }
      catch (Exception ex)
      {
        throw ex;
      }
    }
    #endregion

    #region GetPermittedUserAndGroupXML

    /// <summary>
    /// function to get permitted user and group XML
    /// </summary>
    /// <param name="MktActivityForPlanNav">Plan level Activity holding the plan universe groups and users.</param>
    /// <returns>Returns XML containing Group and User filters</returns>
    public string GetPermittedUserAndGroupXML(XPathNavigator MktActivityForPlanNav, out bool IsPlanUniverseSet)
    {
      // Builds a FilterCollection from the plan's universe groups and users. IsPlanUniverseSet is
      // true when either list has child content.
      XPathNavigator UserGroupDimensionSetNav = null;
      XPathNavigator UserGroupDimensionInnerSetNav = null;
      XPathNodeIterator ProductSegmentDimensionNodeIter = null;
      StringBuilder UserGroupFilterCollectionBuilder = null;
      try
      {
        UserGroupFilterCollectionBuilder = new StringBuilder();
        // Set first so the out parameter is assigned on every normal path. A null navigator yields
        // an empty string and false.
        IsPlanUniverseSet = false;
        if (MktActivityForPlanNav != null)
        {
          UserGroupDimensionSetNav = MktActivityForPlanNav.SelectSingleNode("PLAN_PLANUNIVERSE_GROUP");
          UserGroupFilterCollectionBuilder.Append("<FilterCollection>");
          // Every GROUP contributes its inner XML, not the GROUP element itself, and all groups
          // share one RestrictedGroupList that includes sub-groups.
          if (UserGroupDimensionSetNav != null && UserGroupDimensionSetNav.HasChildren)
          {
            IsPlanUniverseSet = true;
            UserGroupFilterCollectionBuilder.Append("<RestrictedGroupList IncludeSubGroups = 'TRUE'>");
            ProductSegmentDimensionNodeIter = UserGroupDimensionSetNav.Select("GROUP");
            while (ProductSegmentDimensionNodeIter.MoveNext())
            {
              UserGroupFilterCollectionBuilder.Append(ProductSegmentDimensionNodeIter.Current.InnerXml);
            }
            UserGroupFilterCollectionBuilder.Append("</RestrictedGroupList>");
          }

          UserGroupDimensionInnerSetNav = MktActivityForPlanNav.SelectSingleNode("PLAN_PLANUNIVERSE_USER");
          // Each USER's inner XML is wrapped in its own Users element inside PermittedUsers.
          if (UserGroupDimensionInnerSetNav != null && UserGroupDimensionInnerSetNav.HasChildren)
          {
            IsPlanUniverseSet = true;
            UserGroupFilterCollectionBuilder.Append("<PermittedUsers>");
            ProductSegmentDimensionNodeIter = UserGroupDimensionInnerSetNav.Select("USER");
            while (ProductSegmentDimensionNodeIter.MoveNext())
            {
              UserGroupFilterCollectionBuilder.Append("<Users>");
              UserGroupFilterCollectionBuilder.Append(ProductSegmentDimensionNodeIter.Current.InnerXml);
              UserGroupFilterCollectionBuilder.Append("</Users>");
            }
            UserGroupFilterCollectionBuilder.Append("</PermittedUsers>");
          }
          // One group and no users gives "<FilterCollection><RestrictedGroupList IncludeSubGroups
          // = 'TRUE'>…</RestrictedGroupList></FilterCollection>" with true. A non-null navigator
          // with neither list gives "<FilterCollection></FilterCollection>" with false.
          UserGroupFilterCollectionBuilder.Append("</FilterCollection>");
        }
        return UserGroupFilterCollectionBuilder.ToString();
      }
      catch (Exception ex)
      {
        throw ex;
      }
    }
    #endregion

    #region Function to check wheather lastlevelactivity
    /// <summary>
    /// Function to check wheather activity is last level activity in its branch
    /// </summary>
    /// <param name="ActivityLevel">Activity Level of the Activity</param>
    /// <param name="SolutionConfigNav">Activity Level Configuration of the Solution.</param>
    /// <returns>True if the Activity is last level in its branch</returns>
    public bool IsLastLevelActivity(ulong ActivityLevel, XPathNavigator SolutionConfigNav)
    {
      // The path is absolute, so the navigator may sit anywhere in the configuration document.
      // XPath compares @Level > 'n' as numbers: with levels 1 to 3 configured, level 3 returns
      // true and level 2 returns false. A level above every configured one also returns true.
      if (SolutionConfigNav.SelectSingleNode("//SolutionConfiguration/ACTIVITYLEVEL_NOMENCLATURE/ACTIVITYLEVEL[@Level>'" + ActivityLevel + "']") == null)
      {
        return true;
      }
      else
      {
        return false;
      }

    }
    #endregion

    #region AddDateRangeValPSFilter Function
    /// <summary>
    /// Returns the date xml (Day, Month and Year) for the reference date and for the date obtained by adding
    /// the given days, months and years to it.
    /// SetRefDateasStartDate decides whether the reference date is written as StartDate or as EndDate;
    /// the other date gets the other tag.
    /// </summary>
    /// <param name="iDays">number of days to be added/substracted from the refrence date</param>
    /// <param name="iMonth">number of months to be added/substracted from the refrence date</param>
    /// <param name="iYear">number of years to be added/substracted from the refrence date</param>
    /// <param name="StartDate">The reference date</param>
    /// <param name="SetRefDateasStartDate">This determines the orientation(startdate or end date) in which the
    /// the refrence date would be placed.
    /// </param>
    public string AddDateRangeValPSFilter(int iDays, int iMonth, int iYear, DateTime StartDate, bool SetRefDateasStartDate)
    {
      // Nomenclature collects two sibling date elements, so the result is a fragment with no
      // single root element.
      StringBuilder Nomenclature = null;
      string StartDateTag = null;
      string EndDateTag = null;
      try
      {

        Nomenclature = new StringBuilder();
        // With SetRefDateasStartDate false, the reference date becomes EndDate and the computed
        // date StartDate. iDays -7 with false gives a range from seven days before the reference
        // up to the reference.
        if (SetRefDateasStartDate)
        {
          StartDateTag = "StartDate";
          EndDateTag = "EndDate";
        }
        else
        {
          StartDateTag = "EndDate";
          EndDateTag = "StartDate";
        }
        // {3} supplies both the opening and the closing tag name.
        Nomenclature.AppendFormat(@"<{3}>
                                                    <Day>{0}</Day>
                                                    <Month>{1}</Month>
                                                    <Year>{2}</Year>
                                                </{3}>", StartDate.Day, StartDate.Month, StartDate.Year, StartDateTag);

        // Offsets are applied days first, then months, then years. The order can change the result
        // because AddMonths and AddYears clamp to the last valid day of the target month: a day-31
        // date plus one month lands on day 30 of a 30-day month. A result outside the DateTime
        // range throws ArgumentOutOfRangeException, which the catch rethrows.
        DateTime t_StartDate = StartDate.AddDays(iDays);
        DateTime t_EndDate = t_StartDate.AddMonths(iMonth);
        // StartDate is reused to hold the computed date, so the second element prints the offset
        // date, not the reference date.
        StartDate = t_EndDate.AddYears(iYear);

        Nomenclature.AppendFormat(@"<{3}>
                                                    <Day>{0}</Day>
                                                    <Month>{1}</Month>
                                                    <Year>{2}</Year>
                                                </{3}>", StartDate.Day, StartDate.Month, StartDate.Year, EndDateTag);

        return Nomenclature.ToString();
      }
      catch (Exception ex)
      {
        throw ex;
      }
     }
    #endregion
  }

}
