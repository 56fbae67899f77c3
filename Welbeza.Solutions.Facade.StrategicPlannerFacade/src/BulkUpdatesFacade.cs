/*
 * Wraps the strategic-planner web service for bulk plan updates and reports whether a plan or
 * marketing activity is locked by a sandbox. The constructor points one service proxy at a
 * configured URL and attaches a header built from the session values. The pass-through methods
 * send sandbox XML through that proxy. Lock checks run a small search through SearchConfiguration
 * and read BULKUPDATESFLAG. Only when the flag is "1" do they run a richer search to build a
 * localized message. ValidateAndApplyBulkChanges starts a thread that validates, applies and
 * records progress in a per-sandbox status file, which GetStatus reads back.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Welbeza.Solutions.Facade.CommonFacade;
using Welbeza.WebServices.ALStrategicPlannerWS;
using System.Xml.XPath;
using System.Xml;
using System.IO;
using System.Xml.Serialization;
using System.Threading;
using System.Security.Principal;
using Welbeza.ALSandbox;


namespace Welbeza.Solutions.Facade.StrategicPlannerFacade
{
    /// <summary>
    /// Relies on SessionID, UserID, TenantName, CurrentLanguage and SolutionName from BaseFacade.
    /// Every SearchConfiguration, sandbox and nested facade created here is built from those same
    /// session values, so one instance always acts for one user session.
    /// </summary>
    public class BulkUpdatesFacade : BaseFacade
    {
        /// <summary>
        /// One proxy per facade instance, shared by every service call. A Timeout set by one method
        /// stays on the proxy, so later calls on the same instance run with it too.
        /// </summary>
        private ALStrategicPlannerWS PlannerServiceObj;
        /// <summary>
        /// Carries the session, user, tenant and language to the service. It is attached once in
        /// the constructor and reused by every call on this instance.
        /// </summary>
        private ALServiceHeader RequestHeader;
        /// <summary>
        /// Holds the URL looked up for the service. When it is null, the proxy keeps its own
        /// default Url.
        /// </summary>
        string PlannerWSURL;
        /// <summary>
        /// Written by ValidateAndApplyBulkChanges on the calling thread and read by
        /// PerformOperations on the worker thread, so the worker impersonates whoever started it.
        /// If a second start on the same instance comes before the first worker reaches
        /// Impersonate, that worker picks up the newer identity.
        /// </summary>
        WindowsIdentity objWinID = null;

        #region "Constructor"

        /// <summary>
        /// SessionID and UserID arrive as text but must parse as unsigned 64-bit numbers.
        /// Convert.ToUInt64 throws FormatException for non-numeric text and OverflowException for
        /// negative or too-large values, and turns null into 0.
        /// </summary>
        public BulkUpdatesFacade(string SessionID, string UserID, string TenantName, string CurrentLanguage)
            : base(SessionID, UserID, TenantName, CurrentLanguage)
        {
            RequestHeader = new ALServiceHeader();
            RequestHeader.SessionID = Convert.ToUInt64(SessionID);
            RequestHeader.UserID = Convert.ToUInt64(UserID);
            RequestHeader.TenantName = TenantName;
            RequestHeader.Language = CurrentLanguage;
            // The URL is looked up by the service name. The assignment below is skipped on null,
            // so a missing entry leaves the proxy on its default address rather than clearing it.
            PlannerWSURL = GetWebServiceURL("ALStrategicPlannerWS");
            PlannerServiceObj = new ALStrategicPlannerWS();
            if (PlannerWSURL != null)
            {
                PlannerServiceObj.Url = PlannerWSURL;
            }
            // The header is attached after all its fields are set, so every call through this
            // proxy carries the full session context.
            PlannerServiceObj.ALServiceHeaderValue = RequestHeader;
        }

        #endregion


        #region AL 8.4 enhancemnet

        /// <summary>
        /// Forwards both XML strings to the service's EditBottomUpForPlan, returns its result
        /// string unchanged and passes back the sandbox XML the service produces. Any exception
        /// from the call propagates to the caller.
        /// </summary>
        public string EditBottomUpForPlan(string ConfigurationXML,string ParamXML,out string SandboxXML)
        {
            string ResultXML = null;
            SandboxXML = "";
            try
            {
                // Raises the shared proxy's timeout to 2400000 for this long-running call. The
                // same value is used by CreatePlanSandboxForMultiYearActivities,
                // AlignMarketingActivities and ApplyBulkChanges.
                PlannerServiceObj.Timeout = 2400000;
                ResultXML = PlannerServiceObj.EditBottomUpForPlan(ConfigurationXML,ParamXML,out SandboxXML);
                return ResultXML;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Sends the sandbox XML to the service's abort operation and returns its result. No
        /// Timeout is set here, so it uses the proxy default, or 2400000 if a long-running call
        /// already ran on this instance.
        /// </summary>
        public string AbortBulkUpdates(string SandboxXML)
        {
            string ResultXML = null;
            try
            {
                ResultXML = PlannerServiceObj.AbortBulkUpdates(SandboxXML);
                return ResultXML;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// To check whether Budget and Forecast Reallocation option is enabled or not
        /// </summary>
        /// <returns></returns>
        public bool IsBudgetAndForecastReallocationConfigured()
        {
            // This method and IsMultiYearConfigured share one pattern: they differ only in the
            // node path they read under SolutionConfiguration/BULKUPDATES.
            XPathDocument xpDoc_Configuration = null;
            XPathNavigator xpNav_Configuration = null;
            XPathNavigator xpNav_BudgetForecastNode = null;
            string str_BudgetForecastFlag = null;
            string str_SolutionConfigurationXML = null;

            // The tenant's SolutionConfiguration file is resolved and parsed on every call, with
            // no caching, so a change to the file shows up on the next call. If the file cannot be
            // loaded, XPathDocument throws and the exception reaches the caller.
            str_SolutionConfigurationXML = ALSolutionCommon.GetConfigurationXMLPath(TenantName, "StrategicPlanner", "", "SolutionConfiguration");
            xpDoc_Configuration = new XPathDocument(str_SolutionConfigurationXML);
            xpNav_Configuration = xpDoc_Configuration.CreateNavigator();

            // The path starts from the document root, so the root element must be named
            // SolutionConfiguration. Otherwise the node is not found and the result is false.
            xpNav_BudgetForecastNode = xpNav_Configuration.SelectSingleNode("SolutionConfiguration/BULKUPDATES/BUDGETANDFORECASTREALLOCATION");

            if(xpNav_BudgetForecastNode != null)
            {
                // The text is upper-cased but not trimmed. For example, "True" becomes "TRUE" and
                // gives true, while " true " with spaces or "Yes" gives false.
                str_BudgetForecastFlag = xpNav_BudgetForecastNode.InnerXml.ToUpper();
            }

            // A missing node leaves the flag null, so an absent setting means the option is off.
            if((str_BudgetForecastFlag != null) && (str_BudgetForecastFlag.Equals("TRUE")))
            {
                return true;
            }
            
            return false;
        }

        /// <summary>
        ///  To chekc whether Multi year Marketing Activity option is enabled or not
        /// </summary>
        /// <returns></returns>
        public bool IsMultiYearConfigured()
        {
            // Same rules as IsBudgetAndForecastReallocationConfigured: the file is read per call,
            // and only the exact text "true", in any letter case, enables the option.
            XPathDocument xpDoc_Configuration = null;
            XPathNavigator xpNav_Configuration = null;
            XPathNavigator xpNav_MultuYearNode = null;
            string str_Multiyear = null;
            string str_SolutionConfigurationXML = null;

            str_SolutionConfigurationXML = ALSolutionCommon.GetConfigurationXMLPath(TenantName, "StrategicPlanner", "", "SolutionConfiguration");
            xpDoc_Configuration = new XPathDocument(str_SolutionConfigurationXML);
            xpNav_Configuration = xpDoc_Configuration.CreateNavigator();

            // Reads the MULTIYEARMA element under the same BULKUPDATES parent as the reallocation
            // flag.
            xpNav_MultuYearNode = xpNav_Configuration.SelectSingleNode("SolutionConfiguration/BULKUPDATES/MULTIYEARMA");

            if (xpNav_MultuYearNode != null)
            {
                // The value is upper-cased so that the comparison below ignores case. Surrounding
                // whitespace still makes it fail.
                str_Multiyear = xpNav_MultuYearNode.InnerXml.ToUpper();
            }

            if ((str_Multiyear != null) && (str_Multiyear.Equals("TRUE")))
            {
                return true;
            }
            
            return false;
        }

        /// <summary>
        ///  To check whether Plan is already locked by a sandbox
        /// </summary>
        /// <param name="str_ID">Planid or Activityid</param>
        /// <param name="str_Type">Plan/Activity</param>
        /// <param name="str_ErrorMessage">Locked </param>
        /// <returns>True if plan/activity is locked otherwise false</returns>
        public bool IsPlanLocked(string str_ID, string str_Type, ref string str_ErrorMessage)
        {
            // Uses two round trips: a light query for the lock flag first, and only when locked, a
            // second detailed query for the message text.
            XPathDocument xpDoc_Plan = null;
            XPathNavigator xpNav_Plan = null;
            XPathNavigator xpNav_BulkUpdatesFlag = null;
            string str_InputXML = null;
            string str_DatasetXML = null;
            bool b_PlanLocked = false;
            // Built from the current session values, so the search runs as this facade's user and
            // tenant.
            SearchConfiguration sc = new SearchConfiguration(SessionID, UserID, TenantName, CurrentLanguage);
            // str_Type is matched without regard to case, so "plan" and "Plan" both work. A null
            // type throws NullReferenceException. Any value other than PLAN or ACTIVITY skips both
            // cases and returns false with the message untouched.
            switch (str_Type.ToUpper())
            {
                case "PLAN":
                    // The plan query selects only BULKUPDATESFLAG and filters on PLANID.
                    str_InputXML = this.CreateSandboxCheckXML_Plan(str_ID);
                    // The status string returned by the search is not checked here. str_DatasetXML
                    // must come back as XML, because the parse on the next line throws if it is
                    // null or malformed.
                    sc.GetHierarchialData(str_InputXML, ref str_DatasetXML);
                    xpDoc_Plan = new XPathDocument(new StringReader(str_DatasetXML));
                    xpNav_Plan = xpDoc_Plan.CreateNavigator();
                    // Only the first PLAN in the result is checked, so when the search returns
                    // several plans the rest are ignored.
                    xpNav_BulkUpdatesFlag = xpNav_Plan.SelectSingleNode("PLANCOLLECTION/PLAN/BULKUPDATESFLAG");
                    if (xpNav_BulkUpdatesFlag != null)
                    {
                        // Only the exact text "1" counts as locked. "0", an empty value, "true" or
                        // a missing node all leave b_PlanLocked false.
                        if (xpNav_BulkUpdatesFlag.InnerXml.Equals("1"))
                        {
                            b_PlanLocked = true;
                        }
                        else
                        {
                            b_PlanLocked = false;
                        }
                    }
                    if(b_PlanLocked)
                    {
                        // Fills the message only after a lock is found. If the detail search
                        // fails, the message is left as passed in. If the sandbox type is
                        // unrecognized, it is set to null, so callers should not rely on a text
                        // whenever true is returned.
                        this.PrepareErrorMessageForLockPlan(str_ID, ref str_ErrorMessage);
                    }
                    break;
                case "ACTIVITY":
                    // For an activity the target object is still PLAN. The query finds the plan or
                    // plans linked to the activity through either of two relationships.
                    str_InputXML = this.CreateSandboxCheckXML_Activity(str_ID);
                    sc.GetHierarchialData(str_InputXML, ref str_DatasetXML);
                    xpDoc_Plan = new XPathDocument(new StringReader(str_DatasetXML));
                    xpNav_Plan = xpDoc_Plan.CreateNavigator();
                    // Same path as the plan case, because this search also returns a
                    // PLANCOLLECTION.
                    xpNav_BulkUpdatesFlag = xpNav_Plan.SelectSingleNode("PLANCOLLECTION/PLAN/BULKUPDATESFLAG");
                    if (xpNav_BulkUpdatesFlag != null)
                    {
                        if (xpNav_BulkUpdatesFlag.InnerXml.Equals("1"))
                        {
                            b_PlanLocked = true;
                        }
                        else
                        {
                            b_PlanLocked = false;
                        }
                    }
                    if (b_PlanLocked)
                    {
                        // Uses the activity-based detail search, so the message describes the
                        // sandbox on the plan that holds the activity.
                        this.PrepareErrorMessageForLockActivity(str_ID, ref str_ErrorMessage);
                    }
                    break;
            }
            return b_PlanLocked;
        }

        /// <summary>
        /// Mirror of PrepareErrorMessageForLockPlan, except that the plan is found through the
        /// activity ID. The XPaths below depend on the aliases chosen in CreateSearchXML_Activity.
        /// </summary>
        private void PrepareErrorMessageForLockActivity(string str_ID, ref string str_ErrorMessage)
        {
            XPathNavigator xpNav_Creator = null;
            XPathNavigator xpNav_CreationDate = null;
            XPathNavigator xpNav_Delegate = null;
            XPathNavigator xpNav_SandboxType = null;
            string strXML = null;
            string str_InputXML = null;
            string strError = null;
            string str_PlanCreator = null;
            string str_CreationDate = null;
            string str_BudgetDelegate = null;
            string str_SandboxType = null;
            SearchConfiguration sc = null;
            string str_Status = null;
            string str_DatasetXML = null;
            XPathDocument xpoc_DataSet = null;
            XPathNavigator xpNav_Plan = null;
            XPathNavigator xpNav_StatusNode = null;
            
            str_InputXML = this.CreateSearchXML_Activity(str_ID);
            sc = new SearchConfiguration(SessionID, UserID, TenantName, CurrentLanguage);
            // A null status from GetHierarchialData is treated as success. Any non-null status
            // skips the parsing and leaves str_ErrorMessage as the caller passed it.
            str_Status = sc.GetHierarchialData(str_InputXML, ref str_DatasetXML);
            if (str_Status == null)
            {
                xpoc_DataSet = new XPathDocument(new StringReader(str_DatasetXML));
                xpNav_Plan = xpoc_DataSet.CreateNavigator();
                // The search keeps only sandboxes whose STATUS is Draft, so this reads the type of
                // the first draft sandbox on the plan.
                xpNav_StatusNode = xpNav_Plan.SelectSingleNode("PLANCOLLECTION/PLAN/PLAN_SANDBOX/SANDBOX/SANDBOXTYPE");
                if (xpNav_StatusNode != null)
                {
                    str_SandboxType = xpNav_StatusNode.InnerXml;
                }

                // The plan's creator, not the sandbox's, is what later fills the SANDBOXCREATOR
                // placeholder.
                xpNav_Creator = xpNav_Plan.SelectSingleNode("PLANCOLLECTION/PLAN/PLAN_CREATOR/USER");
                if (xpNav_Creator != null)
                {
                    str_PlanCreator = GetUserName(xpNav_Creator);
                }

                // CREATIONTIME holds separate DAY to SECOND child elements, which
                // GetStringDateTime assembles. Missing or invalid parts make that call throw.
                xpNav_CreationDate = xpNav_Plan.SelectSingleNode("PLANCOLLECTION/PLAN/PLAN_SANDBOX/SANDBOX/CREATIONTIME");
                if (xpNav_CreationDate != null)
                {
                    str_CreationDate = GetStringDateTime(xpNav_CreationDate);
                }

                // The delegate is optional. When absent, the name stays null and
                // CreateLockedErrorMessage substitutes an empty string.
                xpNav_Delegate = xpNav_Plan.SelectSingleNode("PLANCOLLECTION/PLAN/PLAN_SANDBOX/SANDBOX/SANDBOX_DELEGATE/USER");
                if (xpNav_Delegate != null)
                {
                    str_BudgetDelegate = GetUserName(xpNav_Delegate);
                }

                // Can set the message to null if no draft sandbox type was found or the type is
                // not one of the two known values.
                str_ErrorMessage = CreateLockedErrorMessage(str_SandboxType, str_PlanCreator, str_CreationDate, str_BudgetDelegate);
            }
        }

        /// <summary>
        /// Creates the XML required to check sandbox attached to the Plan of an Activity
        /// </summary>
        /// <param name="ActivityID">ID of the Activity to be checked for</param>
        /// <returns>Search XML</returns>
        private string CreateSandboxCheckXML_Activity(string ActivityID)
        {
            // Builds the light lock-flag query for an activity. The SESSIONINFO attributes take
            // placeholders {0} to {3} in the order language, tenant, user, session.
            StringBuilder sb_XML = null;

            // 50 is only an initial capacity. The builder grows to fit the template.
            sb_XML = new StringBuilder(50);
            // ActivityID fills both {4} and {5}. Filter 1 matches through
            // PLAN_MARKETINGACTIVITIES, filter 2 through MARKETING_ACTIVITIES_FOR_PLAN, and
            // FILTERCOMBINATION ORs them. Because this is a format string, any literal brace added
            // to the template must be doubled, or AppendFormat throws FormatException. Values are
            // inserted as-is.
            sb_XML.AppendFormat(
                                    @"<SEARCH> 
                                        <TARGETOBJECT>PLAN</TARGETOBJECT>
                                        <TARGETOBJECTTYPE>ENTITY</TARGETOBJECTTYPE>
                                        <AUTHORIZATIONREQUIRED>FALSE</AUTHORIZATIONREQUIRED>
                                        <SESSIONINFO Language='{0}' TenantName='{1}' UserID='{2}' SessionID='{3}'/>
                                        <TARGETENTITY>
                                            <PRIVILEGENAME>READ</PRIVILEGENAME>
                                            <SELECTLIST>
		                                        <EXPRESSION>
			                                        <FIELDNAME>BULKUPDATESFLAG</FIELDNAME>
			                                        <ALIAS>BULKUPDATESFLAG</ALIAS>
                                                </EXPRESSION>	
                                            </SELECTLIST>                                            
                                            <FILTERLIST>			                                            
                                                <FILTER>
                                                    <FILTERID>1</FILTERID>
                                                    <EXPRESSION>MARKETINGACTIVITYID</EXPRESSION>
                                                    <OPERATOR>EQUALTO</OPERATOR>
                                                    <EXPRESSIONVALUE>{4}</EXPRESSIONVALUE>
                                                    <ISCASESENSITIVE>False</ISCASESENSITIVE>      
                                                    <RELATIONSHIPNAME>PLAN_MARKETINGACTIVITIES</RELATIONSHIPNAME>                                                  
                                                </FILTER>
                                                <FILTER>
                                                    <FILTERID>2</FILTERID>
                                                    <EXPRESSION>MARKETINGACTIVITYID</EXPRESSION>
                                                    <OPERATOR>EQUALTO</OPERATOR>
                                                    <EXPRESSIONVALUE>{5}</EXPRESSIONVALUE>
                                                    <ISCASESENSITIVE>False</ISCASESENSITIVE>
                                                    <RELATIONSHIPNAME>MARKETING_ACTIVITIES_FOR_PLAN</RELATIONSHIPNAME>
                                                </FILTER>
                                                <FILTERCOMBINATION>((1)OR(2))</FILTERCOMBINATION>
                                            </FILTERLIST>
                                        </TARGETENTITY>
                                    </SEARCH>"
                                    , CurrentLanguage
                                    , TenantName
                                    , UserID
                                    , SessionID
                                    , ActivityID
                                    , ActivityID
                                );
            return sb_XML.ToString();
        }

        /// <summary>
        /// Fetches draft sandbox and creator details for a locked plan and turns them into the
        /// localized message. The XPaths below follow the aliases in CreateSearchXML_Plan.
        /// </summary>
        private void PrepareErrorMessageForLockPlan(string str_ID, ref string str_ErrorMessage)
        {
            XPathDocument xpoc_DataSet = null;
            XPathNavigator xpNav_Plan = null;
            XPathNavigator xpNav_Creator = null;
            XPathNavigator xpNav_CreationDate = null;
            XPathNavigator xpNav_Delegate = null;
            XPathNavigator xpNav_StatusNode = null;
            string str_SandboxType = null;
            string str_PlanCreator = null;
            string str_CreationDate = null;
            string str_BudgetDelegate = null;
            string str_InputXML = null;
            string str_DatasetXML = null;
            string str_Status = null;
            SearchConfiguration sc = null;


            // Uses the detailed query, which adds the sandbox, delegate and creator relationships
            // to the PLANID filter.
            str_InputXML = this.CreateSearchXML_Plan(str_ID);
            sc = new SearchConfiguration(SessionID, UserID, TenantName, CurrentLanguage);
            // As in the activity version, only a null status counts as success.
            str_Status = sc.GetHierarchialData(str_InputXML, ref str_DatasetXML);
            if (str_Status == null)
            {
                xpoc_DataSet = new XPathDocument(new StringReader(str_DatasetXML));
                xpNav_Plan = xpoc_DataSet.CreateNavigator();
                // Reads the first Draft sandbox's type. Its value chooses the message resource
                // later.
                xpNav_StatusNode = xpNav_Plan.SelectSingleNode("PLANCOLLECTION/PLAN/PLAN_SANDBOX/SANDBOX/SANDBOXTYPE");
                if (xpNav_StatusNode != null)
                {
                    str_SandboxType = xpNav_StatusNode.InnerXml;
                }

                xpNav_Creator = xpNav_Plan.SelectSingleNode("PLANCOLLECTION/PLAN/PLAN_CREATOR/USER");
                if (xpNav_Creator != null)
                {
                    str_PlanCreator = GetUserName(xpNav_Creator);
                }

                xpNav_CreationDate = xpNav_Plan.SelectSingleNode("PLANCOLLECTION/PLAN/PLAN_SANDBOX/SANDBOX/CREATIONTIME");
                if (xpNav_CreationDate != null)
                {
                    str_CreationDate = GetStringDateTime(xpNav_CreationDate);
                }

                xpNav_Delegate = xpNav_Plan.SelectSingleNode("PLANCOLLECTION/PLAN/PLAN_SANDBOX/SANDBOX/SANDBOX_DELEGATE/USER");
                if (xpNav_Delegate != null)
                {
                    str_BudgetDelegate = GetUserName(xpNav_Delegate);
                }

                // str_ErrorMessage is replaced even if every field is empty.
                // CreateLockedErrorMessage then returns null unless the sandbox type is
                // recognized.
                str_ErrorMessage = CreateLockedErrorMessage(str_SandboxType, str_PlanCreator, str_CreationDate, str_BudgetDelegate);
            }
        }

        /// <summary>
        /// Creates the XML required to check sandbox attached to a Plan
        /// </summary>
        /// <param name="PlanID">ID of the Plan to be checked for</param>
        /// <returns>Search XML</returns>
        private string CreateSandboxCheckXML_Plan(string PlanID)
        {
            // Light query for a plan: one filter on PLANID and one selected field,
            // BULKUPDATESFLAG, which IsPlanLocked reads under PLANCOLLECTION/PLAN.
            StringBuilder sb_XML = null;

            sb_XML = new StringBuilder(50);
            // Placeholders {0} to {3} fill SESSIONINFO in the order language, tenant, user,
            // session, and {4} is the plan ID. Literal braces in the template would need doubling.
            sb_XML.AppendFormat(
                                    @"<SEARCH> 
                                        <TARGETOBJECT>PLAN</TARGETOBJECT>
                                        <TARGETOBJECTTYPE>ENTITY</TARGETOBJECTTYPE>
                                        <AUTHORIZATIONREQUIRED>FALSE</AUTHORIZATIONREQUIRED>
                                        <SESSIONINFO Language='{0}' TenantName='{1}' UserID='{2}' SessionID='{3}'/>
                                        <TARGETENTITY>
                                            <PRIVILEGENAME>READ</PRIVILEGENAME>
                                            <SELECTLIST>
		                                        <EXPRESSION>
			                                        <FIELDNAME>BULKUPDATESFLAG</FIELDNAME>
			                                        <ALIAS>BULKUPDATESFLAG</ALIAS>
                                                </EXPRESSION>	
                                            </SELECTLIST>
                                            <FILTERLIST>			                                            
                                                <FILTER>
	                                                <FILTERID>1</FILTERID>
	                                                <EXPRESSION>PLANID</EXPRESSION>
	                                                <OPERATOR>EQUALTO</OPERATOR>
	                                                <EXPRESSIONVALUE>{4}</EXPRESSIONVALUE>
	                                                <ISCASESENSITIVE>False</ISCASESENSITIVE>
                                                </FILTER>
                                            </FILTERLIST>
                                            
                                        </TARGETENTITY>
                                    </SEARCH>"
                                    , CurrentLanguage
                                    , TenantName
                                    , UserID
                                    , SessionID
                                    , PlanID
                                );
            return sb_XML.ToString();
        }
        
        /// <summary>
        /// Forwards both XML strings to the service call of the same name with the long timeout. It
        /// passes back the sandbox XML the service produces and returns its result string.
        /// </summary>
        public string CreatePlanSandboxForMultiYearActivities(string ConfigurationXML,string ParamXML,out string SandboxXML)
        {
            string ResultXML = null;
            SandboxXML = "";
            try
            {
                // The timeout is raised before the call and is not restored, so it stays on the
                // shared proxy.
                PlannerServiceObj.Timeout = 2400000;
                ResultXML = PlannerServiceObj.CreatePlanSandboxForMultiYearActivities(ConfigurationXML , ParamXML, out SandboxXML);
                return ResultXML;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Passes the sandbox XML and the target plan's numeric ID straight to the service and
        /// returns its result string.
        /// </summary>
        public string AlignMarketingActivities(string SandboxXML, ulong NextFiscalYearPlanID)
        {
            string ResultXML = null;
            try
            {
                PlannerServiceObj.Timeout = 2400000;
                ResultXML = PlannerServiceObj.AlignMarketingActivities(SandboxXML, NextFiscalYearPlanID);
                return ResultXML;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Creates the XML required to fetch the sandbox details attached to a Plan
        /// </summary>
        /// <param name="PlanID">ID of the Plan to be checked for</param>
        /// <returns>Search XML</returns>
        private string CreateSearchXML_Plan(string PlanID)
        {
            // Detailed plan query. Besides BULKUPDATESFLAG it walks PLAN_SANDBOX, limited to
            // sandboxes with STATUS Draft, for SANDBOXTYPE and CREATIONTIME, and under that
            // SANDBOX_DELEGATE for name fields. It also walks PLAN_CREATOR for the same name
            // fields.
            StringBuilder sb_XML = null;

            sb_XML = new StringBuilder(50);
            // The aliases here must match the XPaths in PrepareErrorMessageForLockPlan and the
            // FIRSTNAME, LASTNAME and LOGINNAME lookups in GetUserName. Renaming one without the
            // other leaves those values empty.
            sb_XML.AppendFormat(
                                    @"<SEARCH> 
                                        <TARGETOBJECT>PLAN</TARGETOBJECT>
                                        <TARGETOBJECTTYPE>ENTITY</TARGETOBJECTTYPE>
                                        <AUTHORIZATIONREQUIRED>FALSE</AUTHORIZATIONREQUIRED>
                                        <SESSIONINFO Language='{0}' TenantName='{1}' UserID='{2}' SessionID='{3}'/>
                                        <TARGETENTITY>
                                            <PRIVILEGENAME>READ</PRIVILEGENAME>
                                            <SELECTLIST>
		                                        <EXPRESSION>
			                                        <FIELDNAME>BULKUPDATESFLAG</FIELDNAME>
			                                        <ALIAS>BULKUPDATESFLAG</ALIAS>
                                                </EXPRESSION>	
                                            </SELECTLIST>
                                            <FILTERLIST>			                                            
                                                <FILTER>
	                                                <FILTERID>1</FILTERID>
	                                                <EXPRESSION>PLANID</EXPRESSION>
	                                                <OPERATOR>EQUALTO</OPERATOR>
	                                                <EXPRESSIONVALUE>{4}</EXPRESSIONVALUE>
	                                                <ISCASESENSITIVE>False</ISCASESENSITIVE>
                                                </FILTER>
                                            </FILTERLIST>
                                            <RELATIONSHIP NAME='PLAN_SANDBOX'>
					                            <SELECTLIST>
						                            <EXPRESSION>
							                            <FIELDNAME>SANDBOXTYPE</FIELDNAME>
							                            <ALIAS>SANDBOXTYPE</ALIAS>
						                            </EXPRESSION>
						                            <EXPRESSION>
							                            <FIELDNAME>CREATIONTIME</FIELDNAME>
							                            <ALIAS>CREATIONTIME</ALIAS>
						                            </EXPRESSION>
					                            </SELECTLIST>
                                                <RELATIONSHIP NAME='SANDBOX_DELEGATE'>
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
							                                <FIELDNAME>LOGINNAME</FIELDNAME>
							                                <ALIAS>LOGINNAME</ALIAS>
						                                </EXPRESSION>
					                                </SELECTLIST>
                                                </RELATIONSHIP>
                                                <FILTERLIST>			                                            
                                                    <FILTER>
	                                                    <FILTERID>1</FILTERID>
	                                                    <EXPRESSION>STATUS</EXPRESSION>
	                                                    <OPERATOR>EQUALTO</OPERATOR>
	                                                    <EXPRESSIONVALUE>Draft</EXPRESSIONVALUE>
	                                                    <ISCASESENSITIVE>False</ISCASESENSITIVE>
                                                    </FILTER>
                                                </FILTERLIST>
                                            </RELATIONSHIP>
                                            <RELATIONSHIP NAME='PLAN_CREATOR'>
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
						                                <FIELDNAME>LOGINNAME</FIELDNAME>
						                                <ALIAS>LOGINNAME</ALIAS>
					                                </EXPRESSION>
				                                </SELECTLIST>
                                            </RELATIONSHIP>
                                        </TARGETENTITY>
                                    </SEARCH>"
                                    , CurrentLanguage
                                    , TenantName
                                    , UserID
                                    , SessionID
                                    , PlanID
                                );
            return sb_XML.ToString();
        }

        /// <summary>
        /// Creates the XML required to fetch the sandbox details attached to the Plan of an Activity
        /// </summary>
        /// <param name="ActivityID">ID of the Activity to be checked for</param>
        /// <returns>Search XML</returns>
        private string CreateSearchXML_Activity(string ActivityID)
        {
            // Detailed activity query: the two-relationship activity filter from
            // CreateSandboxCheckXML_Activity combined with the sandbox, delegate and creator
            // relationships from CreateSearchXML_Plan.
            StringBuilder sb_XML = null;

            sb_XML = new StringBuilder(50);
            // ActivityID fills both {4} and {5}, one for each filter that FILTERCOMBINATION ORs
            // together. The nested Draft filter reuses FILTERID 1 inside its own relationship's
            // FILTERLIST.
            sb_XML.AppendFormat(
                                    @"<SEARCH> 
                                        <TARGETOBJECT>PLAN</TARGETOBJECT>
                                        <TARGETOBJECTTYPE>ENTITY</TARGETOBJECTTYPE>
                                        <AUTHORIZATIONREQUIRED>FALSE</AUTHORIZATIONREQUIRED>
                                        <SESSIONINFO Language='{0}' TenantName='{1}' UserID='{2}' SessionID='{3}'/>
                                        <TARGETENTITY>
                                            <PRIVILEGENAME>READ</PRIVILEGENAME>
                                            <SELECTLIST>
		                                        <EXPRESSION>
			                                        <FIELDNAME>BULKUPDATESFLAG</FIELDNAME>
			                                        <ALIAS>BULKUPDATESFLAG</ALIAS>
                                                </EXPRESSION>	
                                            </SELECTLIST>                                            
                                            <FILTERLIST>			                                            
                                                <FILTER>
                                                    <FILTERID>1</FILTERID>
                                                    <EXPRESSION>MARKETINGACTIVITYID</EXPRESSION>
                                                    <OPERATOR>EQUALTO</OPERATOR>
                                                    <EXPRESSIONVALUE>{4}</EXPRESSIONVALUE>
                                                    <ISCASESENSITIVE>False</ISCASESENSITIVE>      
                                                    <RELATIONSHIPNAME>PLAN_MARKETINGACTIVITIES</RELATIONSHIPNAME>                                                  
                                                </FILTER>
                                                <FILTER>
                                                    <FILTERID>2</FILTERID>
                                                    <EXPRESSION>MARKETINGACTIVITYID</EXPRESSION>
                                                    <OPERATOR>EQUALTO</OPERATOR>
                                                    <EXPRESSIONVALUE>{5}</EXPRESSIONVALUE>
                                                    <ISCASESENSITIVE>False</ISCASESENSITIVE>
                                                    <RELATIONSHIPNAME>MARKETING_ACTIVITIES_FOR_PLAN</RELATIONSHIPNAME>
                                                </FILTER>
                                                <FILTERCOMBINATION>((1)OR(2))</FILTERCOMBINATION>
                                            </FILTERLIST>
                                            <RELATIONSHIP NAME='PLAN_SANDBOX'>
					                            <SELECTLIST>
						                            <EXPRESSION>
							                            <FIELDNAME>SANDBOXTYPE</FIELDNAME>
							                            <ALIAS>SANDBOXTYPE</ALIAS>
						                            </EXPRESSION>
						                            <EXPRESSION>
							                            <FIELDNAME>CREATIONTIME</FIELDNAME>
							                            <ALIAS>CREATIONTIME</ALIAS>
						                            </EXPRESSION>
					                            </SELECTLIST>
                                                <RELATIONSHIP NAME='SANDBOX_DELEGATE'>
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
							                                <FIELDNAME>LOGINNAME</FIELDNAME>
							                                <ALIAS>LOGINNAME</ALIAS>
						                                </EXPRESSION>
					                                </SELECTLIST>
                                                </RELATIONSHIP>
                                                <FILTERLIST>			                                            
                                                    <FILTER>
	                                                    <FILTERID>1</FILTERID>
	                                                    <EXPRESSION>STATUS</EXPRESSION>
	                                                    <OPERATOR>EQUALTO</OPERATOR>
	                                                    <EXPRESSIONVALUE>Draft</EXPRESSIONVALUE>
	                                                    <ISCASESENSITIVE>False</ISCASESENSITIVE>
                                                    </FILTER>
                                                </FILTERLIST>
                                            </RELATIONSHIP>
                                            <RELATIONSHIP NAME='PLAN_CREATOR'>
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
						                                <FIELDNAME>LOGINNAME</FIELDNAME>
						                                <ALIAS>LOGINNAME</ALIAS>
					                                </EXPRESSION>
				                                </SELECTLIST>
                                            </RELATIONSHIP>
                                        </TARGETENTITY>
                                    </SEARCH>",
                                    CurrentLanguage,
                                    TenantName,
                                    UserID,
                                    SessionID,
                                    ActivityID,
                                    ActivityID
                                );
            return sb_XML.ToString();
        }

        /// <summary>
        /// Sends the sandbox XML and the configuration to the service with the long timeout.
        /// PerformOperations treats a null or empty result as success and any other text as the
        /// error to report.
        /// </summary>
        public string ApplyBulkChanges(string SandboxXML, string ConfigurationXML)
        {
            string ResultXML = null;
            try
            {
                PlannerServiceObj.Timeout = 2400000;
                ResultXML = PlannerServiceObj.ApplyBulkChanges(SandboxXML,ConfigurationXML);
                return ResultXML;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Returns as soon as the worker thread starts. Callers poll GetStatus with the same
        /// SandBoxID to learn the progress and the outcome.
        /// </summary>
        public void ValidateAndApplyBulkChanges(string SandBoxID, string SandBoxName, string XSDPath, string DataStructXML, string ConfigurationXML , string AdditionalInfo, string Comments, string SandboxLockedUserID)
        {
            string[] strArr_Params = null;
            ParameterizedThreadStart ts_CreateBudgetReallocationPlan = null;
            Thread t_CreateBudgetReallocationPlan = null;
            // Called only for its check: an ID that would give an invalid file name throws
            // ArgumentException here, on the caller's thread, before any thread starts. The path
            // itself is discarded.
            GetStatusFilePath(SandBoxID);
            ts_CreateBudgetReallocationPlan = new ParameterizedThreadStart(PerformOperations);
            t_CreateBudgetReallocationPlan = new Thread(ts_CreateBudgetReallocationPlan);
            // Captures the caller's Windows identity so that PerformOperations can impersonate it
            // on the new thread before touching files or services.
            objWinID = System.Security.Principal.WindowsIdentity.GetCurrent();

            // Positions are the contract with PerformOperations. Index 0 is the sandbox ID that
            // keys the status file, 1 to 3 configure the BudgetForecastSandbox, 4 is the
            // configuration passed to ApplyBulkChanges, 5 and 6 are the escaped text fields, and 7
            // is the user for SANDBOX_LOCKEDBY and the unlock.
            strArr_Params = new string[8];
            strArr_Params[0] = SandBoxID;
            strArr_Params[1] = SandBoxName;
            strArr_Params[2] = XSDPath;
            strArr_Params[3] = DataStructXML;
            strArr_Params[4] = ConfigurationXML;
            strArr_Params[5] = AdditionalInfo;
            strArr_Params[6] = Comments;
            strArr_Params[7] = SandboxLockedUserID;

            // A Thread built this way is a foreground thread by default, so the process keeps
            // running until the work finishes.
            t_CreateBudgetReallocationPlan.Start(strArr_Params);            
        }
       
        /// <summary>
        /// Runs on the worker thread and records each stage in the status file. Validation errors
        /// stop the run with COMPLETEDWITHERROR. For example, two errors from validation produce a
        /// status carrying two SPErrorObject entries, with bUpdationComplete left false. A clean
        /// validation is written as SUCCESSFUL, then ApplyBulkChanges runs and the final write sets
        /// bUpdationComplete.
        /// </summary>
        private void PerformOperations(object obj_Params)
        {
            Dictionary<string, BFRValidateError> dic_Error = null;
            string[] strArr_Params = null;
            BudgetForecastSandbox objSandBoxBFR = null;  
            object objDictionary = null;
            StringBuilder sb_SandboxIDXML = null;
            string strSandBoxXML = null;
            string strError = null;
            BulkUpdatesFacade objBulkUpdatesFacade = null;
            XPathDocument xpdocBFRXML = null;
            XPathNavigator xpNavBFRXML = null;
            XPathNavigator xpNavPlanXML = null;
            SPErrorObject objErrorObject;
            SP_ProceassingStatusClass objSPStatus = default(SP_ProceassingStatusClass);
            string UserName = null;
            try
            {
                // The initial status carries the validation status PENDING. Its other fields are
                // filled in as the stages complete.
                objSPStatus = new SP_ProceassingStatusClass(false, "PENDING", null, false, null);
                // The array built by ValidateAndApplyBulkChanges, read by position.
                strArr_Params = (string[])obj_Params;
                // Applied first, so that the status writes, the sandbox validation and the service
                // calls all run under the captured caller identity.
                objWinID.Impersonate();
                // The formatted name goes into the USERNAME of the Unlock log entry sent with the
                // changes.
                UserName = ALSolutionCommon.GetFormattedUserName(UserID, TenantName);
                // The first write creates the status file. Until it happens, GetStatus for this ID
                // finds no file and throws.
                UpdateStatus(strArr_Params[0], objSPStatus);
                // Configured from array positions 1 to 3. DatastructXMLPath takes the
                // DataStructXML argument as given.
                objSandBoxBFR = new BudgetForecastSandbox(SessionID, UserID, TenantName, CurrentLanguage, SolutionName);
                objSandBoxBFR.SandboxName = strArr_Params[1];
                objSandBoxBFR.XSDPath = strArr_Params[2];
                objSandBoxBFR.DatastructXMLPath = strArr_Params[3];
                dic_Error = new Dictionary<string, BFRValidateError>();
                objDictionary = dic_Error;
                // dic_Error and objDictionary point to the same dictionary, which is why the error
                // count below is read through dic_Error after Perform fills it.
                objSandBoxBFR.Perform("", "VALIDATE", ref objDictionary, null);
                // Rewrites the still-PENDING status once validation returns, before the outcome is
                // known.
                UpdateStatus(strArr_Params[0], objSPStatus);
                // Any entry means validation failed, and nothing is applied to the plan.
                if (dic_Error.Count > 0)
                {
                    objSPStatus.bValidationComplete = true;
                    objSPStatus.strValidationStatus = "COMPLETEDWITHERROR";
                    objSPStatus.ReturnValue = new List<SPErrorObject>();
                    foreach (KeyValuePair<string, BFRValidateError> kvpPair in dic_Error)
                    {
                        // Each dictionary key and its error are paired into one SPErrorObject, so
                        // the status lists one entry per key.
                        objErrorObject = new SPErrorObject(kvpPair.Key, kvpPair.Value);
                        objSPStatus.ReturnValue.Add(objErrorObject);
                    }
                    UpdateStatus(strArr_Params[0], objSPStatus);
                }
                else
                {
                    objSPStatus.bValidationComplete = true;
                    // A separate facade, with its own proxy and header from the same session, is
                    // used for the apply call.
                    objBulkUpdatesFacade = new BulkUpdatesFacade(SessionID, UserID, TenantName, CurrentLanguage);
                    // SUCCESSFUL is written before the apply starts, so a poller can see
                    // validation passed while bUpdationComplete is still false.
                    objSPStatus.strValidationStatus = "SUCCESSFUL";
                    objSPStatus.ReturnValue = new List<SPErrorObject>();
                    UpdateStatus(strArr_Params[0], objSPStatus);
                    strSandBoxXML = objSandBoxBFR.GetDataStructureXML();
                    xpdocBFRXML = new XPathDocument(new StringReader(strSandBoxXML));
                    xpNavBFRXML = xpdocBFRXML.CreateNavigator();
                    // The PLAN node may sit under a BudgetReAllocationSandbox root or be the root
                    // itself. If neither exists, the OuterXml read below throws
                    // NullReferenceException, which the catch records as EXCEPTIONOCCURED.
                    xpNavPlanXML = xpNavBFRXML.SelectSingleNode("/BudgetReAllocationSandbox/PLAN");
                    if (xpNavPlanXML == null)
                    {
                        xpNavPlanXML = xpNavBFRXML.SelectSingleNode("/PLAN");
                    }
                    strSandBoxXML = xpNavPlanXML.OuterXml;
                    sb_SandboxIDXML = new StringBuilder(10000);
                    // Only comments and additional info are escaped with SecurityElement.Escape.
                    // The plan XML is inserted as markup, and the IDs and user name as given. The
                    // request also clears ISSANDBOXLOCKED and disassociates SANDBOX_LOCKEDBY, and
                    // logs an Unlock operation stamped with the local time, so applying releases
                    // the sandbox.
                    sb_SandboxIDXML.Append(@"<SANDBOX>
                                                <SANDBOXID>" + strArr_Params[0] + @"</SANDBOXID>
                                                <SANDBOX_XML>" + strSandBoxXML + @"</SANDBOX_XML>
                                                <COMMENTS>" + System.Security.SecurityElement.Escape(strArr_Params[6]) + @"</COMMENTS>
                                                <ADDITIONALINFORMATION>" + System.Security.SecurityElement.Escape(strArr_Params[5]) + @"</ADDITIONALINFORMATION>
                                                <ISSANDBOXLOCKED>0</ISSANDBOXLOCKED>
                                                <SANDBOX_LOCKEDBY TYPE='RELATION' DISASSOCIATE='TRUE'>" + strArr_Params[7] + @"</SANDBOX_LOCKEDBY>
                                                <SANDBOX_SANDBOXLOGINFO TYPE='RELATION'>
                                                    <SANDBOXLOGINFO>
                                                        <USERNAME>" + UserName + @"</USERNAME>
                                                        <OPERATION>Unlock</OPERATION>
                                                        <OPERATIONDATE>
                                                            <DAY>" + DateTime.Now.Day + @"</DAY>
                                                            <MONTH>" + DateTime.Now.Month + @"</MONTH>
                                                            <YEAR>" + DateTime.Now.Year + @"</YEAR>
                                                            <HOUR>" + DateTime.Now.Hour + @"</HOUR>
                                                            <MINUTE>" + DateTime.Now.Minute + @"</MINUTE>
                                                            <SECOND>" + DateTime.Now.Second + @"</SECOND>
                                                        </OPERATIONDATE>
                                                    </SANDBOXLOGINFO>
                                                </SANDBOX_SANDBOXLOGINFO>
                                              </SANDBOX>");
                    // Runs with the long timeout on the new facade's proxy.
                    strError = objBulkUpdatesFacade.ApplyBulkChanges(sb_SandboxIDXML.ToString(), strArr_Params[4]);
                    if (string.IsNullOrEmpty(strError))
                    {
                        // The sandbox leaves the user's sandbox list only when the service
                        // reported no error.
                        UpdateUserSandboxXml("UNLOCK", strArr_Params[0], strArr_Params[7]);
                    }
                    // Updation is marked complete even when the service returned an error.
                    // strErrorXML then holds that text, and is null or empty on success.
                    objSPStatus.bUpdationComplete = true;
                    objSPStatus.strErrorXML = strError;
                    UpdateStatus(strArr_Params[0], objSPStatus);
                }
            }
            catch (Exception ex)
            {
                // Any exception, including one from validation or parsing, marks both stages
                // complete and stores only the message. ReturnValue null distinguishes this
                // outcome from a validation-error list.
                objSPStatus.bUpdationComplete = true;
                objSPStatus.bValidationComplete = true;
                objSPStatus.strValidationStatus = "EXCEPTIONOCCURED";
                objSPStatus.ReturnValue = null;
                objSPStatus.strErrorXML = ex.Message;
                UpdateStatus(strArr_Params[0], objSPStatus);
            }
        }

        /// <summary>
        /// Serializes the whole status object to the sandbox's file. FileMode.Create truncates it
        /// first, so the file only ever holds the latest status.
        /// </summary>
        private void UpdateStatus(string SandboxID, SP_ProceassingStatusClass Status)
        {
            XmlSerializer serializer = null;
            FileStream f1 = null;
            string strPath = null;

            // Recomputed on every write from SessionID and the sandbox ID, so the reader in
            // GetStatus finds the same file.
            strPath = GetStatusFilePath(SandboxID);
            f1 = new FileStream(strPath, FileMode.Create);
            serializer = new XmlSerializer(typeof(SP_ProceassingStatusClass));
            serializer.Serialize(f1, Status);
            f1.Close();
        }

        /// <summary>
        /// Example: ID 1024 gives "1024_ProcessingStatus.xml", appended by plain concatenation to
        /// the session's temp path. An ID containing a character such as '/' or '\\' is rejected
        /// with ArgumentException before any path is built.
        /// </summary>
        private string GetStatusFilePath(string SandboxID)
        {
            string strFileName = SandboxID + "_ProcessingStatus.xml";
            if (strFileName.IndexOfAny(Path.GetInvalidFileNameChars()) >= 0)
            {
                throw new ArgumentException("Invalid sandbox ID.", "SandboxID");
            }
            return ALSolutionCommon.GetTempPath(SessionID) + strFileName;
        }

        /// <summary>
        /// Keeps a per-user file in the session temp folder with a SANDBOXIDLIST root and one
        /// SANDBOXID element per sandbox, each carrying a SandboxUserID attribute. "LOCK" in any
        /// letter case adds an entry. Any other operation removes one. A null operation throws.
        /// </summary>
        public void UpdateUserSandboxXml(string SandboxOperation, string SandBoxID, string SandboxUserID)
        {
            XmlDocument xmlDoc = null;
            string strUserSandboxPath = null;
            XmlElement xe_Sandbox = null;
            XmlElement xe_SandboxList = null;
            // The file name uses the facade's own UserID, not the SandboxUserID argument, so the
            // list belongs to the session user.
            strUserSandboxPath = ALSolutionCommon.GetTempPath(SessionID) + UserID + "_UserSandBoxXml.xml";
            xmlDoc = new XmlDocument();
            if(File.Exists(strUserSandboxPath))
            {
                xmlDoc.Load(strUserSandboxPath);
                // Adding is idempotent: an ID already in the list is not added twice.
                if (SandboxOperation.ToUpper() == "LOCK")
                {
                    // SandBoxID is placed inside a single-quoted XPath literal, so it must not
                    // contain an apostrophe, or the expression fails to parse.
                    xe_Sandbox = (XmlElement)(xmlDoc.SelectSingleNode("SANDBOXIDLIST/SANDBOXID[text() = '" + SandBoxID + "']"));
                    if (xe_Sandbox == null)
                    {
                        xe_Sandbox = xmlDoc.CreateElement("SANDBOXID");
                        xe_Sandbox.InnerXml = SandBoxID;
                        xe_Sandbox.SetAttribute("SandboxUserID", SandboxUserID);
                        ((XmlElement)(xmlDoc.SelectSingleNode("SANDBOXIDLIST"))).AppendChild(xe_Sandbox);
                    }
                }
                else
                {
                    // Removing an ID that is not listed is a no-op, but the file is still saved.
                    xe_Sandbox = (XmlElement)(xmlDoc.SelectSingleNode("SANDBOXIDLIST/SANDBOXID[text() = '" + SandBoxID + "']"));
                    if (xe_Sandbox != null)
                    {
                        xe_Sandbox.ParentNode.RemoveChild(xe_Sandbox);
                    }
                }
                xmlDoc.Save(strUserSandboxPath);
            }
            else
            {
                // With no file yet, only a lock creates one. An unlock for a user with no file
                // writes nothing.
                if (SandboxOperation.ToUpper() == "LOCK")
                {
                    // The document is still empty at this point, so this lookup always returns
                    // null and the new list is always built.
                    xe_Sandbox = (XmlElement)(xmlDoc.SelectSingleNode("SANDBOXIDLIST/SANDBOXID[text() = '" + SandBoxID + "']"));
                    if (xe_Sandbox == null)
                    {
                        xe_SandboxList = xmlDoc.CreateElement("SANDBOXIDLIST");
                        xe_Sandbox = xmlDoc.CreateElement("SANDBOXID");
                        xe_Sandbox.InnerXml = SandBoxID;
                        xe_Sandbox.SetAttribute("SandboxUserID", SandboxUserID);
                        xe_SandboxList.AppendChild(xe_Sandbox);
                        xmlDoc.AppendChild(xe_SandboxList);
                    }
                    xmlDoc.Save(strUserSandboxPath);
    
                }
            }
        }

        /// <summary>
        /// Reads the status last written by PerformOperations. Throws ArgumentException for an
        /// invalid ID, and FileNotFoundException if no status has been written for this sandbox in
        /// this session.
        /// </summary>
        public SP_ProceassingStatusClass GetStatus(string SandboxID)
        {
            XmlSerializer serializer = null;
            FileStream f1 = null;
            string strPath = null;
            SP_ProceassingStatusClass objStatus;
            strPath = GetStatusFilePath(SandboxID);
            // FileShare.ReadWrite lets the worker thread keep rewriting the file while a poller
            // has it open for reading.
            f1 = new FileStream(strPath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
            serializer = new XmlSerializer(typeof(SP_ProceassingStatusClass));
            objStatus = (SP_ProceassingStatusClass)serializer.Deserialize(f1);
            f1.Close();
            return objStatus;
        }

        /// <summary>
        /// Builds a display name from a USER node. For example, first name X and last name Y give
        /// "X Y". An empty first name with last name Y gives "Y" with no leading space. When both
        /// are empty, LOGINNAME is used, and with none of the three the result is "".
        /// </summary>
        private string GetUserName(XPathNavigator xpNav_User)
        {
            StringBuilder sb_UserName = null;
            XPathNavigator xpNav_FirstName = null;
            XPathNavigator xpNav_LastName = null;
            string strSpecialCharacter = null;
            string trimmeSpecialCharacter = null;

            sb_UserName = new StringBuilder(100);
            xpNav_FirstName = xpNav_User.SelectSingleNode("FIRSTNAME");
            if (xpNav_FirstName != null)
            {
                // Each name part goes through ALSpecialCharHandling.TrimAndReplaceSpecialChars
                // before it is appended.
                strSpecialCharacter = xpNav_FirstName.Value;
                trimmeSpecialCharacter = ALSpecialCharHandling.TrimAndReplaceSpecialChars(strSpecialCharacter);
                sb_UserName.Append(trimmeSpecialCharacter);
            }
            xpNav_LastName = xpNav_User.SelectSingleNode("LASTNAME");
            if ((xpNav_LastName != null) && (!string.IsNullOrEmpty(xpNav_LastName.Value)))
            {
                // The space is added only when something is already there, which keeps a lone last
                // name free of a leading space.
                if (sb_UserName.Length > 0)
                {
                    sb_UserName.Append(" ");
                }
                strSpecialCharacter = xpNav_LastName.Value;
                trimmeSpecialCharacter = ALSpecialCharHandling.TrimAndReplaceSpecialChars(strSpecialCharacter);
                sb_UserName.Append(trimmeSpecialCharacter);
            }
            // The login name is a fallback used only when neither name part contributed any text.
            if (sb_UserName.Length == 0)
            {
                xpNav_LastName = xpNav_User.SelectSingleNode("LOGINNAME");
                if (xpNav_LastName != null)
                {
                    strSpecialCharacter = xpNav_LastName.Value;
                    trimmeSpecialCharacter = ALSpecialCharHandling.TrimAndReplaceSpecialChars(strSpecialCharacter);
                    sb_UserName.Append(trimmeSpecialCharacter);
                }
            }
            return sb_UserName.ToString();
        }

        /// <summary>
        /// CREATIONTIME is stored as separate DAY, MONTH, YEAR, HOUR, MINUTE and SECOND elements.
        /// Each part is cut out of the node's inner XML by its literal start and end tags, then
        /// combined into a DateTime and formatted for the tenant's UI culture.
        /// </summary>
        private string GetStringDateTime(XPathNavigator xpNav_SandboxCreatDate)
        {
            string strDay = null;
            string strMonth = null;
            string strYear = null;
            string strHour = null;
            string strMinute = null;
            string strSecond = null;
            string strRetDateTime = null;
            string strSandboxCreationDate = null;
            Localization strLocalization = null;
            DateTime dtSandboxCreationDate;

            strLocalization = new Localization(TenantName);
            strSandboxCreationDate = xpNav_SandboxCreatDate.InnerXml;

            strDay = ALCommon.GetInnerValue(ref strSandboxCreationDate, "<DAY>", "</DAY>");
            strMonth = ALCommon.GetInnerValue(ref strSandboxCreationDate, "<MONTH>", "</MONTH>");
            strYear = ALCommon.GetInnerValue(ref strSandboxCreationDate, "<YEAR>", "</YEAR>");
            strHour = ALCommon.GetInnerValue(ref strSandboxCreationDate, "<HOUR>", "</HOUR>");
            strMinute = ALCommon.GetInnerValue(ref strSandboxCreationDate, "<MINUTE>", "</MINUTE>");
            strSecond = ALCommon.GetInnerValue(ref strSandboxCreationDate, "<SECOND>", "</SECOND>");
            // A missing part becomes 0 through Convert.ToInt32(null). Year, month or day 0 then
            // makes the DateTime constructor throw ArgumentOutOfRangeException, as does any
            // out-of-range hour, minute or second.
            dtSandboxCreationDate = new DateTime(Convert.ToInt32(strYear), Convert.ToInt32(strMonth), Convert.ToInt32(strDay), Convert.ToInt32(strHour), Convert.ToInt32(strMinute), Convert.ToInt32(strSecond));
            // ToString() uses the current thread's culture. FormatDateTimeField then receives that
            // text with a CultureInfo built from the localization's CurrentUICulture.
            strRetDateTime = strLocalization.FormatDateTimeField(dtSandboxCreationDate.ToString(), new System.Globalization.CultureInfo(strLocalization.CurrentUICulture));

            return strRetDateTime;
        }

        /// <summary>
        /// Turns a 24-hour hour and minute into 12-hour text with the current culture's AM and PM
        /// designators. Example: 15 and 5 give "3:5 PM", since minutes are not zero-padded. 12
        /// gives "12:m PM", 24 gives "12:m AM", and 0 gives "0:m AM".
        /// </summary>
        private string CreateTime(int i_Hour, int i_Minutes)
        {
            StringBuilder sb_Time = null;
            System.Globalization.DateTimeFormatInfo dtFormat = null;

            // The designators come from the culture named by ALCommon.GetCurrentCulture, so they
            // change with the user's culture.
            dtFormat = System.Globalization.DateTimeFormatInfo.GetInstance(System.Globalization.CultureInfo.GetCultureInfo(ALCommon.GetCurrentCulture()));
            sb_Time = new StringBuilder(10);
            if (i_Hour == 12)
            {
                sb_Time.Append("12:" + i_Minutes + " " + dtFormat.PMDesignator);
            }
            else if (i_Hour == 24)
            {
                sb_Time.Append("12:" + i_Minutes + " " + dtFormat.AMDesignator);
            }
            else if (i_Hour > 12)
            {
                sb_Time.Append(Convert.ToString(i_Hour - 12) + ":" + i_Minutes + " " + dtFormat.PMDesignator);
            }
            else
            {
                sb_Time.Append(i_Hour + ":" + i_Minutes + " " + dtFormat.AMDesignator);
            }
            return sb_Time.ToString();
        }

        /// <summary>
        /// Does the same job as IsPlanLocked plus its message helpers, but on a PLAN node the
        /// caller already fetched. Every path is relative, so the node must come from a search
        /// selecting the same relationships and aliases as CreateSearchXML_Plan. A null node
        /// returns false with the message untouched.
        /// </summary>
        public bool FetchPlanAndSandboxDetails(XPathNavigator xpNav_Plan, ref string str_ErrorMessage)
        {
            XPathNavigator xpNav_BulkUpdatesFlag = null;
            XPathNavigator xpNav_Creator = null;
            XPathNavigator xpNav_CreationDate = null;
            XPathNavigator xpNav_Delegate = null;
            XPathNavigator xpNav_SandboxType = null;
            bool b_PlanLocked = false;
            string str_SandboxType = null;
            string str_PlanCreator = null;
            string str_CreationDate = null;
            string str_BudgetDelegate = null;

            //1. fetch the BulkUpdatesFlag
            if (xpNav_Plan != null)
            {
                // Only the exact text "1" marks the plan as locked. A missing flag node leaves it
                // unlocked.
                xpNav_BulkUpdatesFlag = xpNav_Plan.SelectSingleNode("BULKUPDATESFLAG");
                if (xpNav_BulkUpdatesFlag != null)
                {
                    if (xpNav_BulkUpdatesFlag.InnerXml.Equals("1"))
                    {
                        b_PlanLocked = true;
                    }
                    else
                    {
                        b_PlanLocked = false;
                    }
                }

                if (b_PlanLocked == true)   // means Plan is locked
                {
                    //Fetch the SandboxType
                    xpNav_SandboxType = xpNav_Plan.SelectSingleNode("PLAN_SANDBOX/SANDBOX/SANDBOXTYPE");
                    if (xpNav_SandboxType != null)
                    {
                        str_SandboxType = xpNav_SandboxType.InnerXml;
                    }
                    //Fetch the Creator name
                    xpNav_Creator = xpNav_Plan.SelectSingleNode("PLAN_CREATOR/USER");
                    if (xpNav_Creator != null)
                    {
                        str_PlanCreator = GetUserName(xpNav_Creator);
                    }
                    //Fetch the creation Date
                    xpNav_CreationDate = xpNav_Plan.SelectSingleNode("PLAN_SANDBOX/SANDBOX/CREATIONTIME");
                    if (xpNav_CreationDate != null)
                    {
                        str_CreationDate = GetStringDateTime(xpNav_CreationDate);
                    }
                    //Fetch he budget Delegate name.
                    xpNav_Delegate = xpNav_Plan.SelectSingleNode("PLAN_SANDBOX/SANDBOX/SANDBOX_DELEGATE/USER");
                    if (xpNav_Delegate != null)
                    {
                        str_BudgetDelegate = GetUserName(xpNav_Delegate);
                    }
                    str_ErrorMessage = CreateLockedErrorMessage(str_SandboxType, str_PlanCreator, str_CreationDate, str_BudgetDelegate);
                }
            }
            return b_PlanLocked;

        }

         /// <summary>
         /// Returns the localized locked message, or null when the sandbox type is empty or is
         /// neither BUDGET_FORECAST_REALLOCATION nor MULTIYEAR_MARKETINGACTIVITY. Missing names and
         /// dates become empty strings, so each of the three placeholders always has a value.
         /// </summary>
         private string CreateLockedErrorMessage(string str_SandboxType, string str_PlanCreator, string str_CreationDate, string str_BudgetDelegate)
        {
            System.Collections.Specialized.StringDictionary sd_ArgList = null;
            string strMessage = null;
            if (!string.IsNullOrEmpty(str_SandboxType))
            {

                if (string.IsNullOrEmpty(str_PlanCreator))
                {
                    str_PlanCreator = "";
                }
                if (string.IsNullOrEmpty(str_CreationDate))
                {
                    str_CreationDate = "";
                }
                if (string.IsNullOrEmpty(str_BudgetDelegate))
                {
                    str_BudgetDelegate = "";
                }

                sd_ArgList = new System.Collections.Specialized.StringDictionary();
                // The argument names must match the placeholders in the two resource strings.
                // SANDBOXCREATOR is filled with the plan creator's name.
                sd_ArgList.Add("SANDBOXCREATOR", str_PlanCreator);
                sd_ArgList.Add("CREATIONDATETIME", str_CreationDate);
                sd_ArgList.Add("BUDGETDELEGATE", str_BudgetDelegate);



                // Sandbox types are compared exactly and with case, so a type differing only in
                // letter case gets no message.
                if (str_SandboxType.Equals("BUDGET_FORECAST_REALLOCATION"))
                {
                    strMessage = Welbeza.Localization.GetString(@"ALErrorResource", this.TenantName, @"ERR_SP_PlanLockedForBudgetAndForecastReallocation_Shared", sd_ArgList);
                }
                else if (str_SandboxType.Equals("MULTIYEAR_MARKETINGACTIVITY"))
                {
                    strMessage = Welbeza.Localization.GetString(@"ALErrorResource", this.TenantName, @"ERR_SP_PlanLockedForMultiyearMA_Shared", sd_ArgList);
                }
            }
            return strMessage;
        }

        /// <summary>
        /// Passes the ID list and user details straight to the service. The UserID parameter hides
        /// the inherited UserID within this method. No Timeout is set, so the proxy's current value
        /// applies.
        /// </summary>
        public string UnlockUserSandboxInstances(string SandboxIDXml, string UserID, string UserName)
        {
            string ResultXML = null;
            try
            {
                ResultXML = PlannerServiceObj.UnlockUserSandboxInstances(SandboxIDXml, UserID, UserName);
                return ResultXML;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        /// <summary>
        /// Looks up a sandbox by ID together with its log entries, sorted newest first by
        /// OPERATIONDATE, and reports the user name on the first entry. It returns null on success
        /// and the search's error text otherwise. SandboxUserName is set only when a log entry with
        /// a USERNAME is found.
        /// </summary>
        public string GetSandboxLockingDetails(string SandboxID, ref string SandboxUserName)
        {
            StringBuilder sb_XML = null;
            SearchConfiguration sc = new SearchConfiguration(SessionID, UserID, TenantName, CurrentLanguage);
            string strError = null;
            string UserNameXML = null;
            XPathDocument xDoc = null;
            XPathNavigator xpNav_SandboxUserName = null;
            XPathNavigator xpNav_UserName=null;
            sb_XML = new StringBuilder();
            // Unlike the other templates, SESSIONINFO here takes {0} as UserID and {1} as
            // Language. The argument order below follows this template, so changing either one
            // alone mixes up the attributes.
            sb_XML.AppendFormat(
                    @"<SEARCH>
		                                    <TARGETOBJECTTYPE>ENTITY</TARGETOBJECTTYPE>
		                                    <TARGETOBJECT>SANDBOX</TARGETOBJECT>
		                                    <AUTHORIZATIONREQUIRED>FALSE</AUTHORIZATIONREQUIRED>
		                                    <SESSIONINFO UserID='{0}' Language='{1}' TenantName='{2}' SessionID='{3}'/>
		                                    <TARGETENTITY>
			                                    <FILTERLIST>
				                                    <FILTER>
					                                    <FILTERID>1</FILTERID>
					                                    <EXPRESSION>SANDBOXID</EXPRESSION>
					                                    <EXPRESSIONVALUE>{4}</EXPRESSIONVALUE>
					                                    <OPERATOR>EQUALTO</OPERATOR>
					                                    <ISCASESENSITIVE>FALSE</ISCASESENSITIVE>
				                                    </FILTER>
			                                    </FILTERLIST>
			                                    <SELECTLIST>
				                                    <EXPRESSION>
					                                    <FIELDNAME>SANDBOXID</FIELDNAME>
					                                    <ALIAS>SANDBOXID</ALIAS>
				                                    </EXPRESSION>
			                                    </SELECTLIST>
			                                    <RELATIONSHIP NAME='SANDBOX_SANDBOXLOGINFO'>
				                                    <SELECTLIST>
					                                    <EXPRESSION>
						                                    <FIELDNAME>SANDBOXLOGINFOID</FIELDNAME>
						                                    <ALIAS>SANDBOXLOGINFOID</ALIAS>
					                                    </EXPRESSION>
                                                        <EXPRESSION>
						                                    <FIELDNAME>USERNAME</FIELDNAME>
						                                    <ALIAS>USERNAME</ALIAS>
					                                    </EXPRESSION>
                                                        <EXPRESSION>
						                                    <FIELDNAME>OPERATIONDATE</FIELDNAME>
						                                    <ALIAS>OPERATIONDATE</ALIAS>
					                                    </EXPRESSION>
				                                    </SELECTLIST>
                                                    <SORTLIST>
                                                        <SORTEXPRESSION>
                                                          <SORTORDER>DESC</SORTORDER>
                                                          <COLUMNNAME>OPERATIONDATE</COLUMNNAME>
                                                        </SORTEXPRESSION>
                                                    </SORTLIST>
			                                    </RELATIONSHIP>
		                                    </TARGETENTITY>
	                                    </SEARCH>",
                                    UserID,
                                    CurrentLanguage,
                                    TenantName,
                                    SessionID,
                                    SandboxID
                                );
            // Here a null or empty status counts as success, whereas the lock-message helpers
            // accept only null.
            strError = sc.GetHierarchialData(sb_XML.ToString(), ref UserNameXML);
            if (string.IsNullOrEmpty(strError))
            {
                xDoc = new XPathDocument(new StringReader(UserNameXML));
                xpNav_SandboxUserName = xDoc.CreateNavigator();
                // Takes the first log entry returned, which under the descending sort is the most
                // recent operation on the sandbox.
                xpNav_UserName = xpNav_SandboxUserName.SelectSingleNode("SANDBOXCOLLECTION/SANDBOX/SANDBOX_SANDBOXLOGINFO/SANDBOXLOGINFO/USERNAME");
                if (xpNav_UserName != null)
                    SandboxUserName = xpNav_UserName.InnerXml;
            }
            else
            {
                // The search error text is returned as is, and SandboxUserName keeps its incoming
                // value.
                return strError;
            }
            return null;
        }
        #endregion
    }
}
