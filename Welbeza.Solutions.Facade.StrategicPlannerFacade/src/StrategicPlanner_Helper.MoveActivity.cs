#region NameSpaces
using System;
using System.IO;
using System.Xml;
using System.Data;
using System.Text;
using System.Data.SqlClient;
using System.Security;
using System.Xml.XPath;
using System.Xml.Xsl;
using Welbeza;
using Welbeza.Solutions.Facade.CommonFacade;
using Welbeza.Solutions.Facade.TMSFacade;
using Welbeza.Solutions.Facade.UGMFacade;
using Welbeza.Solutions.Facade.NotificationFacade;
#endregion
namespace Welbeza.Solutions.Facade.StrategicPlannerFacade
{
    public partial class StrategicPlanner_Helper : BaseFacade
    {
        /// <summary>
        /// Decides whether ActivityID can move from SourceParentID to DestinationParentID. The
        /// return value is the error text from the search, or null when the search succeeds; in the
        /// error case InfoXML is null and MovePossible keeps whatever value the caller passed. On
        /// success MovePossible starts true and is cleared by any failed check, and InfoXML holds a
        /// MOVEACTIVITYINFO element with the three activity records, plus REASONSFORFAILURE only
        /// when the move is not possible.
        /// </summary>
        public string CheckForMoveActivity(string SourceParentID, string ActivityID, string DestinationParentID, ref bool MovePossible, out string InfoXML)
        {
            string OutputXML = null;
            StringBuilder lInputXMLSb = null;
            string lInputFields = null;
            StringBuilder lCriteriaLst = null;
            SearchConfiguration searchConfig = null;
            string strOutputXML = null;
            XmlDocument xd = null;
            XPathNavigator xNav = null;
            XPathNavigator sourceParentAct = null;
            XPathNavigator currentAct = null;
            XPathNavigator destinationParentAct = null;

            StringBuilder sbInfo = null;
            StringBuilder lInfoSb = null;
            XPathNavigator sourceBudget = null;
            XPathNavigator destinationBudget = null;
            double sourceBudgetAmt = 0;
            double destBudgetAmt = 0;

            XPathNodeIterator lCstCenterIt = null;
            XPathNavigator lCstCenterNav1 = null;
            XPathNavigator lCstCenterNav2 = null;
            XPathNavigator currentCstCenterNav = null;
            XPathNavigator alloctCst = null;
            XPathNavigator unutilsed = null;

            double alloctAmt = 0;
            double unutilsedAmt = 0;
            StringBuilder cstLst = null;
            StringBuilder cstLst2 = null;

            XPathNodeIterator lFcastTotIt = null;
            XPathNavigator lFcastTotNav1 = null;
            XPathNavigator lFcastTotNav2 = null;
            XPathNavigator availabFcastTot = null;
            XPathNavigator forecastedTot = null; double availabFcastTotAmt = 0;

            double forecastedTotAmt = 0;
            StringBuilder attrLst = null;
            StringBuilder attrLst2 = null;
            try
            {
                searchConfig = new SearchConfiguration(base.SessionID, base.UserID, base.TenantName, base.CurrentLanguage);
                lInputXMLSb = new StringBuilder();
                lCriteriaLst = new StringBuilder();
                // The escaped IDs form the bracketed list used by the IN filter, for example
                // (10,25,40) for source 10, activity 25 and destination 40, so a single search
                // returns all three activities.
                lCriteriaLst.AppendFormat("({0},{1},{2})", SecurityElement.Escape(SourceParentID), SecurityElement.Escape(ActivityID), SecurityElement.Escape(DestinationParentID));
                //added BUDGETALLOCATION AND FINANCIALSUMMARY RELATION FOR UNALLOCATED BUDGET COMPARISION
                lInputFields = @"<SELECTLIST>
                                                    <EXPRESSION>
                                                        <FIELDNAME>MARKETINGACTIVITYID</FIELDNAME>
                                                        <ALIAS>MARKETINGACTIVITYID</ALIAS>
                                                    </EXPRESSION>
                                                    <EXPRESSION>
                                                        <FIELDNAME>NAME</FIELDNAME>
                                                        <ALIAS>NAME</ALIAS>
                                                    </EXPRESSION>
                                                    <EXPRESSION>
                                                        <FIELDNAME>ACTIVITYTYPE</FIELDNAME>
                                                        <ALIAS>ACTIVITYTYPE</ALIAS>
                                                    </EXPRESSION>
                                                    <EXPRESSION>
                                                        <FIELDNAME>ACTIVITYPATH</FIELDNAME>
                                                        <ALIAS>ACTIVITYPATH</ALIAS>
                                                    </EXPRESSION>
                                                    <EXPRESSION>
                                                        <FIELDNAME>ACTIVITYLEVEL</FIELDNAME>
                                                        <ALIAS>ACTIVITYLEVEL</ALIAS>
                                                    </EXPRESSION>
                                                    <EXPRESSION>
                                                        <FIELDNAME>CURRENCYTYPE</FIELDNAME>
                                                        <ALIAS>CURRENCYTYPE</ALIAS>
                                                    </EXPRESSION>
                                                </SELECTLIST>
                                               <RELATIONSHIP NAME='MARKETINGACTIVITY_BUDGETALLOCATION'>
                                                    <SELECTLIST>
                                                        <EXPRESSION>
                                                            <FIELDNAME>BUDGETALLOCATIONID</FIELDNAME>
                                                            <ALIAS>BUDGETALLOCATIONID</ALIAS>
                                                        </EXPRESSION>
                                                         <EXPRESSION>
                                                            <FIELDNAME>COSTCENTERNAME</FIELDNAME>
                                                            <ALIAS>COSTCENTERNAME</ALIAS>
                                                        </EXPRESSION>
                                                          <EXPRESSION>
                                                            <FIELDNAME>ALLOCATEDAMOUNT</FIELDNAME>
                                                            <ALIAS>ALLOCATEDAMOUNT</ALIAS>
                                                        </EXPRESSION>
                                                          <EXPRESSION>
                                                            <FIELDNAME>UNUTILISEDAMOUNT</FIELDNAME>
                                                            <ALIAS>UNUTILISEDAMOUNT</ALIAS>
                                                        </EXPRESSION>
                                                   </SELECTLIST>
                                               </RELATIONSHIP>
                                               <RELATIONSHIP NAME='MARKETINGACTIVITY_FINANCIALSUMMARY'>
                                                    <SELECTLIST>
                                                         <EXPRESSION>
                                                            <FIELDNAME>BUDGETED</FIELDNAME>
                                                            <ALIAS>BUDGETED</ALIAS>
                                                        </EXPRESSION>
                                                          <EXPRESSION>
                                                            <FIELDNAME>PLANNED</FIELDNAME>
                                                            <ALIAS>PLANNED</ALIAS>
                                                        </EXPRESSION>
                                                          <EXPRESSION>
                                                            <FIELDNAME>COMMITTED</FIELDNAME>
                                                            <ALIAS>COMMITTED</ALIAS>
                                                        </EXPRESSION>
                                                        <EXPRESSION>
                                                            <FIELDNAME>SPENT</FIELDNAME>
                                                            <ALIAS>SPENT</ALIAS>
                                                        </EXPRESSION>
                                                          <EXPRESSION>
                                                            <FIELDNAME>AVAILABLE</FIELDNAME>
                                                            <ALIAS>AVAILABLE</ALIAS>
                                                        </EXPRESSION>
                                                          <EXPRESSION>
                                                            <FIELDNAME>UNALLOCATED</FIELDNAME>
                                                            <ALIAS>UNALLOCATED</ALIAS>
                                                        </EXPRESSION>
                                                        <EXPRESSION>
                                                            <FIELDNAME>ALLOCATEDTOSPEND</FIELDNAME>
                                                            <ALIAS>ALLOCATEDTOSPEND</ALIAS>
                                                        </EXPRESSION>
                                                          <EXPRESSION>
                                                            <FIELDNAME>ACTUALS</FIELDNAME>
                                                            <ALIAS>ACTUALS</ALIAS>
                                                        </EXPRESSION>
                                                          <EXPRESSION>
                                                            <FIELDNAME>ALLOCATEDTOSPENDROLLUP</FIELDNAME>
                                                            <ALIAS>ALLOCATEDTOSPENDROLLUP</ALIAS>
                                                        </EXPRESSION>
                                                        <EXPRESSION>
                                                            <FIELDNAME>COMMITTEDROLLUP</FIELDNAME>
                                                            <ALIAS>COMMITTEDROLLUP</ALIAS>
                                                        </EXPRESSION>
                                                          <EXPRESSION>
                                                            <FIELDNAME>SPENTROLLUP</FIELDNAME>
                                                            <ALIAS>SPENTROLLUP</ALIAS>
                                                        </EXPRESSION>
                                                         <EXPRESSION>
                                                            <FIELDNAME>ACTUALSROLLUP</FIELDNAME>
                                                            <ALIAS>ACTUALSROLLUP</ALIAS>
                                                        </EXPRESSION>
                                                        <EXPRESSION>
                                                            <FIELDNAME>AVAILABLEROLLUP</FIELDNAME>
                                                            <ALIAS>AVAILABLEROLLUP</ALIAS>
                                                        </EXPRESSION>
                                                   </SELECTLIST>
                                               </RELATIONSHIP>
                                               <RELATIONSHIP NAME='MARKETINGACTIVITY_FORECASTTOTAL'>
                                                    <SELECTLIST>
                                                         <EXPRESSION>
                                                            <FIELDNAME>FORECASTTOTALINFOID</FIELDNAME>
                                                            <ALIAS>FORECASTTOTALINFOID</ALIAS>
                                                        </EXPRESSION>
                                                          <EXPRESSION>
                                                            <FIELDNAME>TOTALREMAINING</FIELDNAME>
                                                            <ALIAS>TOTALREMAINING</ALIAS>
                                                        </EXPRESSION>
                                                         <EXPRESSION>
                                                            <FIELDNAME>TOTALFORECASTED</FIELDNAME>
                                                            <ALIAS>TOTALFORECASTED</ALIAS>
                                                        </EXPRESSION>
                                                         <EXPRESSION>
                                                            <FIELDNAME>NHVALUE</FIELDNAME>
                                                            <ALIAS>NHVALUE</ALIAS>
                                                        </EXPRESSION>
                                                   </SELECTLIST>
                                               </RELATIONSHIP>
                                               <RELATIONSHIP NAME='ACTIVITY_RESCAT_FORECAST'>
                                                        <SELECTLIST>
                                                         <EXPRESSION>
                                                            <FIELDNAME>RESCATFORECASTID</FIELDNAME>
                                                            <ALIAS>RESCATFORECASTID</ALIAS>
                                                        </EXPRESSION>
                                                   </SELECTLIST>
                                               </RELATIONSHIP>";
                // The select list and related entities passed in slot {4} are what the checks
                // below read: FINANCIALSUMMARY supplies BUDGETED and UNALLOCATED, BUDGETALLOCATION
                // supplies cost-center names and amounts, and FORECASTTOTAL supplies NHVALUE with
                // forecasted and remaining totals. Slot {5} carries the session ID.
                lInputXMLSb.AppendFormat(
                    @"<SEARCH>                            
                                                <AUTHORIZATIONREQUIRED>FALSE</AUTHORIZATIONREQUIRED>
                                                <TARGETOBJECTTYPE>ENTITY</TARGETOBJECTTYPE>
                                                <TARGETOBJECT>MARKETINGACTIVITY</TARGETOBJECT>
                                                <SESSIONINFO Language='{0}' UserID='{1}' TenantName='{2}' SessionID='{5}'/>
                                                <TARGETENTITY>
                                                    <PRIVILEGENAME>READ></PRIVILEGENAME>
                                                    <FILTERLIST>
                                                        <FILTER>
                                                            <FILTERID>1</FILTERID>
                                                            <EXPRESSION>MARKETINGACTIVITYID</EXPRESSION>
                                                            <OPERATOR>IN</OPERATOR>
                                                            <EXPRESSIONVALUE>{3}</EXPRESSIONVALUE>
                                                            <ISCASESENSITIVE>FALSE</ISCASESENSITIVE>
                                                        </FILTER>
                                                    </FILTERLIST>
                                                    {4}
                                                </TARGETENTITY>
                                              </SEARCH>", base.CurrentLanguage, base.UserID, base.TenantName, lCriteriaLst.ToString(), lInputFields.ToString(),base.SessionID);

                // A non-null return is treated as a failure and passed straight back to the
                // caller; the result XML itself arrives through strOutputXML.
                OutputXML = searchConfig.GetHierarchialData(lInputXMLSb.ToString(), ref strOutputXML);
                if (OutputXML != null)
                {
                    InfoXML = null;
                    return OutputXML;
                }
                lInfoSb = new StringBuilder();
                xd = new XmlDocument();
                xd.LoadXml(strOutputXML);
                xNav = xd.CreateNavigator();
                // Each record is located by its ID anywhere in the result, so the roles follow the
                // IDs passed and not the order of the result; if two IDs are equal, the same node
                // fills both roles.
                sourceParentAct = xNav.SelectSingleNode("//MARKETINGACTIVITY[MARKETINGACTIVITYID=" + ALXmlUtil.GetXpathValueString(SourceParentID) + "]");
                currentAct = xNav.SelectSingleNode("//MARKETINGACTIVITY[MARKETINGACTIVITYID=" + ALXmlUtil.GetXpathValueString(ActivityID) + "]");
                destinationParentAct = xNav.SelectSingleNode("//MARKETINGACTIVITY[MARKETINGACTIVITYID=" + ALXmlUtil.GetXpathValueString(DestinationParentID) + "]");
                // MovePossible is set true only here, after the search has succeeded; every check
                // below can only clear it, so a single failed rule is enough to block the move.
                MovePossible = true;
                // Reasons are collected even when every check passes, but the builder is copied
                // into InfoXML only when MovePossible ends false.
                lInfoSb.Append("<REASONSFORFAILURE>");
                // Budget rule: the activity's BUDGETED amount must fit into the destination
                // parent's UNALLOCATED amount. A missing node leaves its amount at 0, so BUDGETED
                // 500 against UNALLOCATED 300 fails, while a missing BUDGETED counts as 0.
                // double.Parse uses the current culture and throws on non-numeric text, which ends
                // in the catch block.
                sourceBudget = currentAct.SelectSingleNode("MARKETINGACTIVITY_FINANCIALSUMMARY/FINANCIALSUMMARY/BUDGETED/AMOUNT");
                if (sourceBudget != null)
                {
                    sourceBudgetAmt = double.Parse(sourceBudget.InnerXml);
                }
                destinationBudget = destinationParentAct.SelectSingleNode("MARKETINGACTIVITY_FINANCIALSUMMARY/FINANCIALSUMMARY/UNALLOCATED/AMOUNT");
                if (destinationBudget != null)
                {
                    destBudgetAmt = double.Parse(destinationBudget.InnerXml);
                }
                // Equal amounts pass: UNALLOCATED 500 against BUDGETED 500 does not add
                // UNALLOCATEDAMOUNT.
                if (destBudgetAmt < sourceBudgetAmt)
                {
                    MovePossible = false;
                    lInfoSb.Append("<UNALLOCATEDAMOUNT>TRUE</UNALLOCATEDAMOUNT>");
                }
                // Cost-center rule: every allocation of the moving activity needs an allocation
                // with the same name under the destination parent, and its ALLOCATEDAMOUNT must
                // not exceed that allocation's UNUTILISEDAMOUNT.
                lCstCenterIt = currentAct.Select("MARKETINGACTIVITY_BUDGETALLOCATION/BUDGETALLOCATION");



                while (lCstCenterIt.MoveNext())
                {
                    lCstCenterNav1 = lCstCenterIt.Current.SelectSingleNode("COSTCENTERNAME");
                    // Matching is on the COSTCENTERNAME text within the destination parent's
                    // allocations, not on BUDGETALLOCATIONID; if several match, the first is used.
                    lCstCenterNav2 = destinationParentAct.SelectSingleNode("MARKETINGACTIVITY_BUDGETALLOCATION/BUDGETALLOCATION[COSTCENTERNAME=" + ALXmlUtil.GetXpathValueString(lCstCenterNav1.Value) + "]");
                    if (lCstCenterNav2 == null)
                    {
                        MovePossible = false;
                        // The wrapper element is opened lazily, so COSTCENTERSNOTPRESENT appears
                        // only when at least one name is missing; it is closed once, after the
                        // loop.
                        if (cstLst == null)
                        {
                            cstLst = new StringBuilder("<COSTCENTERSNOTPRESENT>");
                        }
                        cstLst.Append("<COSTCENTERNAME>");
                        // Names pass through ALSpecialCharHandling.TrimAndReplaceSpecialChars
                        // before being written as element text, and so do the forecast attribute
                        // values below.
                        cstLst.Append(ALSpecialCharHandling.TrimAndReplaceSpecialChars(lCstCenterNav1.Value));
                        cstLst.Append("</COSTCENTERNAME>");
                    }
                    else
                    {
                        currentCstCenterNav = lCstCenterIt.Current;
                        alloctCst = currentCstCenterNav.SelectSingleNode("ALLOCATEDAMOUNT/AMOUNT");
                        unutilsed = lCstCenterNav2.SelectSingleNode("UNUTILISEDAMOUNT/AMOUNT");

                        // Unparseable amounts are forced to the extremes so that the comparison
                        // reports a shortfall: an unreadable allocated amount becomes MaxValue and
                        // an unreadable unutilised amount becomes MinValue.
                        if (!Double.TryParse(alloctCst.InnerXml, out alloctAmt))
                            alloctAmt = Double.MaxValue;

                        if (!Double.TryParse(unutilsed.InnerXml, out unutilsedAmt))
                            unutilsedAmt = Double.MinValue;

                        // Example: allocated 200 against unutilised 150 adds the name under
                        // COSTCENTERAMOUNTS, while 150 against 150 passes.
                        if (alloctAmt > unutilsedAmt)
                        {
                            MovePossible = false;
                            if (cstLst2 == null)
                            {
                                cstLst2 = new StringBuilder("<COSTCENTERAMOUNTS>");
                            }
                            cstLst2.Append("<COSTCENTERNAME>");
                            cstLst2.Append(ALSpecialCharHandling.TrimAndReplaceSpecialChars(lCstCenterNav1.Value));
                            cstLst2.Append("</COSTCENTERNAME>");
                        }
                    }
                }
                // Both cost-center lists are closed and attached after the loop, missing centers
                // first and then centers short of funds.
                if (cstLst != null)
                {
                    cstLst.Append("</COSTCENTERSNOTPRESENT>");
                    lInfoSb.Append(cstLst);
                }
                if (cstLst2 != null)
                {
                    cstLst2.Append("</COSTCENTERAMOUNTS>");
                    lInfoSb.Append(cstLst2);
                }


                // Forecast rule, shaped like the cost-center rule: each forecast total of the
                // activity is matched on NHVALUE in the destination parent, and its
                // TOTALFORECASTED must not exceed the destination's TOTALREMAINING.
                lFcastTotIt = currentAct.Select("MARKETINGACTIVITY_FORECASTTOTAL/FORECASTTOTALINFO");



                while (lFcastTotIt.MoveNext())
                {

                    lFcastTotNav1 = lFcastTotIt.Current.SelectSingleNode("NHVALUE");
                    // An NHVALUE with no counterpart under the destination parent is listed under
                    // FORECASTATTRIBUTESNOTPRESENT, and no amount comparison is made for it.
                    lFcastTotNav2 = destinationParentAct.SelectSingleNode("MARKETINGACTIVITY_FORECASTTOTAL/FORECASTTOTALINFO[NHVALUE=" + ALXmlUtil.GetXpathValueString(lFcastTotNav1.Value) + "]");
                    if (lFcastTotNav2 == null)
                    {
                        MovePossible = false;
                        if (attrLst == null)
                        {
                            attrLst = new StringBuilder("<FORECASTATTRIBUTESNOTPRESENT>");
                        }
                        attrLst.Append("<ATTRIBUTE>");
                        attrLst.Append(ALSpecialCharHandling.TrimAndReplaceSpecialChars(lFcastTotNav1.Value));
                        attrLst.Append("</ATTRIBUTE>");
                    }
                    else
                    {
                        currentCstCenterNav = lFcastTotIt.Current;
                        forecastedTot = currentCstCenterNav.SelectSingleNode("TOTALFORECASTED/AMOUNT");
                        availabFcastTot = lFcastTotNav2.SelectSingleNode("TOTALREMAINING/AMOUNT");

                        // The same extremes apply here: an unparseable forecasted total becomes
                        // MaxValue and an unparseable remaining total becomes MinValue.
                        if (!Double.TryParse(forecastedTot.InnerXml, out forecastedTotAmt))
                            forecastedTotAmt = Double.MaxValue;

                        if (!Double.TryParse(availabFcastTot.InnerXml, out availabFcastTotAmt))
                            availabFcastTotAmt = Double.MinValue;

                        // Example: forecasted 80 with 100 remaining passes, and forecasted 120
                        // with 100 remaining adds the NHVALUE under FORECASTTOTAL.
                        if (availabFcastTotAmt < forecastedTotAmt)
                        {
                            MovePossible = false;
                            if (attrLst2 == null)
                            {
                                attrLst2 = new StringBuilder("<FORECASTTOTAL>");
                            }
                            attrLst2.Append("<ATTRIBUTE>");
                            attrLst2.Append(ALSpecialCharHandling.TrimAndReplaceSpecialChars(lFcastTotNav1.Value));
                            attrLst2.Append("</ATTRIBUTE>");
                        }
                    }
                }
                // Forecast lists follow the cost-center lists, so inside REASONSFORFAILURE the
                // order is UNALLOCATEDAMOUNT, COSTCENTERSNOTPRESENT, COSTCENTERAMOUNTS,
                // FORECASTATTRIBUTESNOTPRESENT, FORECASTTOTAL, each present only when its rule
                // failed.
                if (attrLst != null)
                {
                    attrLst.Append("</FORECASTATTRIBUTESNOTPRESENT>");
                    lInfoSb.Append(attrLst);
                }
                if (attrLst2 != null)
                {
                    attrLst2.Append("</FORECASTTOTAL>");
                    lInfoSb.Append(attrLst2);
                }

                lInfoSb.Append("</REASONSFORFAILURE>");
                // The three full MARKETINGACTIVITY records, including their budget, summary and
                // forecast children, are wrapped whether or not the move is possible.
                sbInfo = new StringBuilder();
                sbInfo.Append("<MOVEACTIVITYINFO>");
                sbInfo.Append("<SOURCEPARENT>");
                sbInfo.Append(sourceParentAct.OuterXml);
                sbInfo.Append("</SOURCEPARENT>");
                sbInfo.Append("<ACTIVITY>");
                sbInfo.Append(currentAct.OuterXml);
                sbInfo.Append("</ACTIVITY>");
                sbInfo.Append("<DESTPARENT>");
                sbInfo.Append(destinationParentAct.OuterXml);
                sbInfo.Append("</DESTPARENT>");
                // REASONSFORFAILURE is left out entirely when the move is possible, so its
                // presence alone tells the caller which case applies.
                if (!MovePossible)
                {
                    sbInfo.Append(lInfoSb.ToString());

                }
                sbInfo.Append("</MOVEACTIVITYINFO>");
                InfoXML = sbInfo.ToString();
                // Null signals success, the counterpart of returning the search error text above.
                return null;
            }
            catch (Exception exp)
            {
                throw exp;
            }
        }

        /* Invoked to check if official accesd is available to mov eactivity */
        public bool CheckForMoveActivity_AccessRights(string ActivityID, XPathNavigator SolutionConfigNav)
        {

            // Returns true when a search for ActivityID, restricted by the roles enabled under
            // MOVEACTIVITYACCESS in SolutionConfigNav, finds the activity. It returns false when
            // the search finds nothing or reports an error. Filter 1 matches the ID; filters 2, 3
            // and 4 match the current user as creator, coordinator or owner through the named
            // relationships.
            XPathNavigator lRightsNav = null;
            XPathNavigator lNav = null;
            StringBuilder lInputXMLSb = null;
            string lOutputXML = null;
            string strOutputXML = null;
            StringBuilder lCriteriaLst = null;
            SearchConfiguration searchConfig = null;
            XPathDocument doc = null;
            XPathNavigator docNav = null;
            XPathNavigator resultNav = null;

            try
            {
                lCriteriaLst = new StringBuilder();
                lInputXMLSb = new StringBuilder();
                searchConfig = new SearchConfiguration(base.SessionID, base.UserID, base.TenantName, base.CurrentLanguage);


                // The SEARCH text is left open after filter 1 so that the role filters and the
                // FILTERCOMBINATION can be appended before the closing tags; this order of appends
                // must be kept for the XML to stay well formed.
                lInputXMLSb.AppendFormat(
                  @"<SEARCH>                            
                                                <AUTHORIZATIONREQUIRED>FALSE</AUTHORIZATIONREQUIRED>
                                                <TARGETOBJECTTYPE>ENTITY</TARGETOBJECTTYPE>
                                                <TARGETOBJECT>MARKETINGACTIVITY</TARGETOBJECT>
                                                <SESSIONINFO Language='{0}' UserID='{1}' TenantName='{2}' SessionID='{4}'/>
                                                <TARGETENTITY>
                                                    <PRIVILEGENAME>READ></PRIVILEGENAME>
                                                    <FILTERLIST>
                                                        <FILTER>
                                                            <FILTERID>1</FILTERID>
                                                            <EXPRESSION>MARKETINGACTIVITYID</EXPRESSION>
                                                            <OPERATOR>EQUALTO</OPERATOR>
                                                            <EXPRESSIONVALUE>{3}</EXPRESSIONVALUE>
                                                            <ISCASESENSITIVE>FALSE</ISCASESENSITIVE>
                                                        </FILTER>", base.CurrentLanguage, base.UserID, base.TenantName, SecurityElement.Escape(ActivityID),base.SessionID);
                // ACTIVITYCREATOR, ACTIVITYCOORDINATOR and MARKETINGoWNER are read without a null
                // check, so all three must be present under MOVEACTIVITYACCESS; a flag counts as
                // on when its text is TRUE in any letter case.
                lRightsNav = SolutionConfigNav.SelectSingleNode("//MOVEACTIVITYACCESS");
                lNav = lRightsNav.SelectSingleNode("ACTIVITYCREATOR");
                if (lNav.InnerXml.ToUpper().Equals("TRUE"))
                {
                    lInputXMLSb.AppendFormat(
                     @"<FILTER>
                                                        <FILTERID>2</FILTERID>
                                                        <EXPRESSION>USERID</EXPRESSION>
                                                        <OPERATOR>EQUALTO</OPERATOR>
                                                        <EXPRESSIONVALUE>{0}</EXPRESSIONVALUE>
                                                        <ISCASESENSITIVE>FALSE</ISCASESENSITIVE>
                                                        <RELATIONSHIPNAME>MARKETING_ACTIVITY_CREATOR</RELATIONSHIPNAME>
                                                    </FILTER>", base.UserID);
                    // lCriteriaLst collects the IDs of the enabled role filters joined by OR, for
                    // example (2)OR(4) when creator and owner are enabled.
                    lCriteriaLst.AppendFormat("(2)");
                }
                lNav = lRightsNav.SelectSingleNode("ACTIVITYCOORDINATOR");
                if (lNav.InnerXml.ToUpper().Equals("TRUE"))
                {
                    lInputXMLSb.AppendFormat(
                     @"<FILTER>
                                                        <FILTERID>3</FILTERID>
                                                        <EXPRESSION>USERID</EXPRESSION>
                                                        <OPERATOR>EQUALTO</OPERATOR>
                                                        <EXPRESSIONVALUE>{0}</EXPRESSIONVALUE>
                                                        <ISCASESENSITIVE>FALSE</ISCASESENSITIVE>
                                                        <RELATIONSHIPNAME>MARKETING_ACTIVITY_COORDINATOR</RELATIONSHIPNAME>
                                                    </FILTER>", base.UserID);
                    // The length check decides whether an OR separator is needed, so the list
                    // never starts with OR, whichever flags are off.
                    if (lCriteriaLst.Length > 0)
                    {
                        lCriteriaLst.AppendFormat("OR(3)");
                    }
                    else
                    {
                        lCriteriaLst.AppendFormat("(3)");
                    }
                }
                lNav = lRightsNav.SelectSingleNode("MARKETINGoWNER");
                if (lNav.InnerXml.ToUpper().Equals("TRUE"))
                {
                    lInputXMLSb.AppendFormat(
                    @"<FILTER>
                                                        <FILTERID>4</FILTERID>
                                                        <EXPRESSION>USERID</EXPRESSION>
                                                        <OPERATOR>EQUALTO</OPERATOR>
                                                        <EXPRESSIONVALUE>{0}</EXPRESSIONVALUE>
                                                        <ISCASESENSITIVE>FALSE</ISCASESENSITIVE>
                                                        <RELATIONSHIPNAME>MARKETING_ACTIVITY_OWNER</RELATIONSHIPNAME>
                                                    </FILTER>", base.UserID);
                    if (lCriteriaLst.Length > 0)
                    {
                        lCriteriaLst.AppendFormat("OR(4)");
                    }
                    else
                    {
                        lCriteriaLst.AppendFormat("(4)");
                    }
                }
                // With roles enabled the combination becomes, for example, ((1)AND((2)OR(4))),
                // which needs the ID match and at least one role. With no role enabled no
                // combination is written, so the search rests on filter 1 alone and any activity
                // it returns for that ID yields true.
                if (lCriteriaLst.Length > 0)
                {
                    lInputXMLSb.AppendFormat(
                "<FILTERCOMBINATION>((1)AND({0}))</FILTERCOMBINATION>", lCriteriaLst.ToString());
                }
                lInputXMLSb.Append(
                @"         </FILTERLIST>
                                            </TARGETENTITY>
                                        </SEARCH>");

                // An error string from the search counts as no access rather than being thrown.
                lOutputXML = searchConfig.GetHierarchialData(lInputXMLSb.ToString(), ref strOutputXML);
                if (lOutputXML != null)
                {
                    return false;
                }

                doc = new XPathDocument(new StringReader(strOutputXML));
                docNav = doc.CreateNavigator();
                // Any MARKETINGACTIVITY node in the result means the activity passed the role
                // filters for the current user.
                resultNav = docNav.SelectSingleNode("//MARKETINGACTIVITY");
                if (resultNav != null)
                    return true;
                return false;
            }
            catch (Exception exp)
            {
                throw exp;
            }

        }

        /// <summary>
        /// Adds a FILTERCOMBINATION to the root of the XML string when that root has more than one
        /// direct FILTER child, then writes the document back to Ps_InputXML. Filters on USERID or
        /// GROUPID are ORed into one group, all other filters are ANDed, and the two groups are
        /// joined with AND. The string is reserialised even when nothing is added, so its
        /// formatting can change.
        /// </summary>
        public void PrepareFilterCombination(ref string Ps_InputXML)
        {
            XmlDocument Lo_InputXMLDoc = null;
            XmlNode Lo_InputXMLElement = null;
            XmlNode Lo_ElementGenerated = null;
            XmlNodeList Lo_FilterLst = null;
            StringBuilder Ls_FilterCombExp1 = null;
            StringBuilder Ls_FilterCombExp2 = null;
            try
            {
                Ls_FilterCombExp1 = new StringBuilder();
                Ls_FilterCombExp2 = new StringBuilder();
                Lo_InputXMLDoc = new XmlDocument();
                Lo_InputXMLDoc.LoadXml(Ps_InputXML);
                Lo_InputXMLElement = Lo_InputXMLDoc.DocumentElement;
                // Only direct FILTER children of the document element are counted, and each one
                // needs EXPRESSION and FILTERID children, which are read without null checks.
                Lo_FilterLst = Lo_InputXMLElement.SelectNodes("FILTER");

                //Prepare filter combination if more than one filter is found
                if (Lo_FilterLst.Count > 1)
                {
                    // Trace for filter 1 on NAME, 2 on STATUS, 3 on USERID and 4 on GROUPID: the
                    // first builder grows to ((1)AND(2) and the second to ((3)OR(4).
                    foreach (XmlNode lNode in Lo_FilterLst)
                    {
                        // The expression name is compared in upper case, so userid or GroupId also
                        // count as user filters.
                        if (lNode.SelectSingleNode("EXPRESSION").InnerText.ToUpper() != "USERID" && lNode.SelectSingleNode("EXPRESSION").InnerText.ToUpper() != "GROUPID")
                        {
                            if (Ls_FilterCombExp1.Length > 0)
                            {
                                Ls_FilterCombExp1.AppendFormat("AND({0})", lNode.SelectSingleNode("FILTERID").InnerText);
                            }
                            else
                            {
                                Ls_FilterCombExp1.AppendFormat("(({0})", lNode.SelectSingleNode("FILTERID").InnerText);
                            }
                        }
                        else
                        {
                            if (Ls_FilterCombExp2.Length > 0)
                            {
                                Ls_FilterCombExp2.AppendFormat("OR({0})", lNode.SelectSingleNode("FILTERID").InnerText);
                            }
                            else
                            {
                                Ls_FilterCombExp2.AppendFormat("(({0})", lNode.SelectSingleNode("FILTERID").InnerText);
                            }
                        }
                    }
                    // The user group gets its closing bracket first, so the trace gives
                    // ((3)OR(4)).
                    if (Ls_FilterCombExp2.Length > 0)
                    {
                        Ls_FilterCombExp2.Append(")");
                    }
                    // With both groups present, the user group is appended after AND and the outer
                    // bracket is closed, so the trace gives ((1)AND(2)AND((3)OR(4))); with no user
                    // filters it gives ((1)AND(2)).
                    if (Ls_FilterCombExp1.Length > 0)
                    {
                        if (Ls_FilterCombExp2.Length > 0)
                        {
                            Ls_FilterCombExp1.AppendFormat("AND{0}", Ls_FilterCombExp2.ToString());
                        }
                        Ls_FilterCombExp1.Append(")");
                        Lo_ElementGenerated = Lo_InputXMLDoc.CreateElement("FILTERCOMBINATION");
                        Lo_ElementGenerated.InnerText = Ls_FilterCombExp1.ToString();
                        // The new element is appended as the last child of the root, after the
                        // FILTER elements.
                        Lo_InputXMLElement.AppendChild(Lo_ElementGenerated);
                    }
                    else if (Ls_FilterCombExp2.Length > 0)
                    {
                        // With only user filters, the OR group stands alone as the combination,
                        // for example ((3)OR(4)).
                        Ls_FilterCombExp1.AppendFormat("{0}", Ls_FilterCombExp2.ToString());
                        Lo_ElementGenerated = Lo_InputXMLDoc.CreateElement("FILTERCOMBINATION");
                        Lo_ElementGenerated.InnerText = Ls_FilterCombExp1.ToString();
                        Lo_InputXMLElement.AppendChild(Lo_ElementGenerated);
                    }
                }
                Ps_InputXML = Lo_InputXMLDoc.OuterXml;
            }
            catch (Exception Ex)
            {

                throw Ex;
            }
        }
        /// <summary>
        /// Rebuilds the Item choices of the status field in FormDetails from the
        /// STATUSDEPENDENCYCONFIGURATION section of the tenant's StrategicPlanner solution
        /// configuration. Entity ACTIVITY selects MARKETINGACTIVITY_STATUS and PLAN selects
        /// PLAN_STATUS, in any letter case; any other Entity leaves the content unchanged apart
        /// from reserialisation. For those two, existing items are cleared before Mode is checked,
        /// so a Mode other than EDIT or CREATE leaves the field with no items.
        /// </summary>
        public void DisplayDependentStatusInfo(ref string FormDetails, string Entity, string Mode, string BudgetApproved)
        {
            XmlElement childNode = null;
            XmlNode removeChild = null;
            XmlElement entityStatusNode = null;
            XmlElement itemNode = null;
            XmlElement valueNode = null;
            XmlElement displayValueNode = null;
            XmlDocument formDetailsXml = null;
            string editStatus = null;
            XmlElement editStatusNode = null;
            string ConfigFilePath = null;
            XPathDocument xmldoc = null;
            XPathNavigator xmlNavigator = null;
            XPathNavigator statusConfigurationNavigator = null;
            XPathNavigator statusDependencyNavigator = null;
            XPathNavigator statusConditionNavigator = null;
            XPathNodeIterator displayValueIterator = null;
            string displayValue = null;
            try
            {
                // The configuration file is loaded on every call; its root must be
                // SolutionConfiguration with a STATUSDEPENDENCYCONFIGURATION child, since both are
                // used without null checks.
                ConfigFilePath = ALSolutionCommon.GetConfigurationXMLPath(base.TenantName, "StrategicPlanner", "", "SolutionConfiguration");
                xmldoc = new XPathDocument(ConfigFilePath);
                xmlNavigator = xmldoc.CreateNavigator();
                statusConfigurationNavigator = xmlNavigator.SelectSingleNode("SolutionConfiguration");
                statusDependencyNavigator = statusConfigurationNavigator.SelectSingleNode("STATUSDEPENDENCYCONFIGURATION");

                formDetailsXml = new XmlDocument();
                formDetailsXml.LoadXml(FormDetails);

                if (Entity.ToUpper().Equals("ACTIVITY"))
                {
                    entityStatusNode = (XmlElement)formDetailsXml.DocumentElement.SelectSingleNode("Field[@Name='MARKETINGACTIVITY_STATUS']");


                    if (entityStatusNode != null)
                    {
                        // Items are removed one at a time and the field is queried again after
                        // each removal, so the loop ends only when no Item is left; the field's
                        // Value element is untouched and still holds the current status.
                        childNode = (XmlElement)formDetailsXml.DocumentElement.SelectSingleNode("Field[@Name='MARKETINGACTIVITY_STATUS']/Item");
                        while (childNode != null)
                        {
                            removeChild = formDetailsXml.DocumentElement.SelectSingleNode("Field[@Name='MARKETINGACTIVITY_STATUS']");
                            removeChild.RemoveChild(childNode);
                            childNode = (XmlElement)formDetailsXml.DocumentElement.SelectSingleNode("Field[@Name='MARKETINGACTIVITY_STATUS']/Item");
                        }
                    }
                }
                else if (Entity.ToUpper().Equals("PLAN"))
                {
                    entityStatusNode = (XmlElement)formDetailsXml.DocumentElement.SelectSingleNode("Field[@Name='PLAN_STATUS']");

                    if (entityStatusNode != null)
                    {
                        childNode = (XmlElement)formDetailsXml.DocumentElement.SelectSingleNode("Field[@Name='PLAN_STATUS']/Item");
                        while (childNode != null)
                        {
                            removeChild = formDetailsXml.DocumentElement.SelectSingleNode("Field[@Name='PLAN_STATUS']");
                            removeChild.RemoveChild(childNode);
                            childNode = (XmlElement)formDetailsXml.DocumentElement.SelectSingleNode("Field[@Name='PLAN_STATUS']/Item");
                        }
                    }
                }

                // The current status comes from the field's Value child and stays null when the
                // field or its Value is absent.
                editStatusNode = entityStatusNode == null ? null : (XmlElement)entityStatusNode.SelectSingleNode("Value");
                if (editStatusNode != null)
                {
                    editStatus = editStatusNode.InnerText;
                }

                if (Mode.ToUpper().Equals("EDIT"))
                {
                    if (entityStatusNode != null)
                    {
                        // In EDIT mode a status field must have a Value child, because editStatus
                        // is upper-cased directly. A CLOSED status, in any case, is also matched
                        // on BUDGETAPPROVED, so a closed status can map to different rules for
                        // different BudgetApproved values.
                        if (editStatus.ToUpper().Equals("CLOSED"))
                        {
                            // Entity is inserted into the path as passed, so configuration element
                            // names must match its case even though the field was chosen
                            // case-insensitively; for example, Entity Activity with status Open
                            // looks for Activity/EDIT/VALUE with STATUS Open.
                            statusConditionNavigator = statusDependencyNavigator.SelectSingleNode(Entity + "/" + "EDIT" + "/" + "VALUE" + "[@STATUS=" + ALXmlUtil.GetXpathValueString(editStatus) + "]" + "[@BUDGETAPPROVED=" + ALXmlUtil.GetXpathValueString(BudgetApproved) + "]");
                        }
                        else
                        {
                            statusConditionNavigator = statusDependencyNavigator.SelectSingleNode(Entity + "/" + "EDIT" + "/" + "VALUE" + "[@STATUS=" + ALXmlUtil.GetXpathValueString(editStatus) + "]");
                        }
                        if (statusConditionNavigator != null)
                        {
                            // Each DISPLAYVALUE becomes an Item whose Value and DisplayValue carry
                            // the same text; the text passes through
                            // ALCommon.TrimAndReplaceSpecialChars and is assigned as InnerXml, so
                            // it is parsed as markup.
                            displayValueIterator = statusConditionNavigator.Select(@"DISPLAYVALUE");
                            while (displayValueIterator.MoveNext())
                            {
                                displayValue = displayValueIterator.Current.Value;
                                itemNode = formDetailsXml.CreateElement("Item");
                                valueNode = formDetailsXml.CreateElement("Value");
                                displayValueNode = formDetailsXml.CreateElement("DisplayValue");
                                valueNode.InnerXml = ALCommon.TrimAndReplaceSpecialChars(displayValue);
                                displayValueNode.InnerXml = ALCommon.TrimAndReplaceSpecialChars(displayValue);

                                entityStatusNode.AppendChild(itemNode);
                                itemNode.AppendChild(valueNode);
                                itemNode.AppendChild(displayValueNode);
                            }

                        }
                    }
                    // After the configured choices are added, the current status is looked for
                    // among them; if it is missing, or no rule matched, it is appended as the last
                    // item by copying editStatusNode's inner XML into both Value and DisplayValue,
                    // so the stored status is always among the choices.
                    itemNode = entityStatusNode == null ? null : (XmlElement)entityStatusNode.SelectSingleNode("Item[Value=" + ALXmlUtil.GetXpathValueString(editStatus) + "]");
                    if (itemNode == null && entityStatusNode != null)
                    {
                        itemNode = formDetailsXml.CreateElement("Item");
                        valueNode = formDetailsXml.CreateElement("Value");
                        displayValueNode = formDetailsXml.CreateElement("DisplayValue");
                        valueNode.InnerXml = editStatusNode.InnerXml;
                        displayValueNode.InnerXml = editStatusNode.InnerXml;
                        entityStatusNode.AppendChild(itemNode);
                        itemNode.AppendChild(valueNode);
                        itemNode.AppendChild(displayValueNode);

                    }
                }
                else if (Mode.ToUpper().Equals("CREATE"))
                {
                    if (entityStatusNode != null)
                    {
                        // CREATE has no status-specific rules: all DISPLAYVALUE children of
                        // Entity/CREATE are added in document order, and no current-status item is
                        // forced in.
                        statusConditionNavigator = statusDependencyNavigator.SelectSingleNode(Entity + "/" + "CREATE");
                        if (statusConditionNavigator != null)
                        {
                            displayValueIterator = statusConditionNavigator.Select(@"DISPLAYVALUE");
                            while (displayValueIterator.MoveNext())
                            {
                                displayValue = displayValueIterator.Current.Value;
                                itemNode = formDetailsXml.CreateElement("Item");
                                valueNode = formDetailsXml.CreateElement("Value");
                                displayValueNode = formDetailsXml.CreateElement("DisplayValue");
                                valueNode.InnerXml = ALCommon.TrimAndReplaceSpecialChars(displayValue);
                                displayValueNode.InnerXml = ALCommon.TrimAndReplaceSpecialChars(displayValue);

                                entityStatusNode.AppendChild(itemNode);
                                itemNode.AppendChild(valueNode);
                                itemNode.AppendChild(displayValueNode);
                            }

                        }
                    }
                }


                // The edited document is written back to the ref parameter only here, so on any
                // exception the caller's FormDetails keeps its original text.
                FormDetails = formDetailsXml.OuterXml;
            }
            catch (Exception exp)
            {
                throw exp;
            }


        }
    }
}
