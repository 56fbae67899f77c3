/*
 * Creates, updates and deletes forecast configurations through the planner web service, and checks
 * whether a plan exists for a fiscal year. The constructor configures one proxy with a session
 * header, and each write method sets a 40-minute timeout on it before calling. The existence check
 * runs a PLAN search filtered by fiscal year through SearchConfiguration.GetHierarchialData. It
 * reports the answer through a ref bool and returns null on success or error XML otherwise.
 */
using System;
using System.Text;

using Welbeza.Solutions.Facade.CommonFacade;
using Welbeza.WebServices.ALStrategicPlannerWS;

namespace Welbeza.Solutions.Facade.StrategicPlannerFacade
{
    public class ForecastConfigurationFacade:BaseFacade
    {
        /// <summary>
        /// Shared proxy; the timeout set by each write method stays on it for later calls.
        /// </summary>
        ALStrategicPlannerWS PlannerServiceObj;
        ALServiceHeader RequestHeader;

        string PlannerWSURL;

        #region Constructor
        /// <summary>
        /// Convert.ToUInt64 on SessionID and UserID throws for non-numeric text, so bad session
        /// values fail here rather than at call time.
        /// </summary>
        public ForecastConfigurationFacade(string SessionID, string UserID, string TenantName, string CurrentLanguage) : base(SessionID, UserID, TenantName, CurrentLanguage)
        {
            RequestHeader = new ALServiceHeader();
            RequestHeader.SessionID = Convert.ToUInt64(SessionID);
            RequestHeader.UserID = Convert.ToUInt64(UserID);
            RequestHeader.TenantName = TenantName;
            RequestHeader.Language = CurrentLanguage;
            PlannerWSURL = GetWebServiceURL("ALStrategicPlannerWS");
            PlannerServiceObj = new ALStrategicPlannerWS();
            if (PlannerWSURL != null)
                PlannerServiceObj.Url = PlannerWSURL;

            PlannerServiceObj.ALServiceHeaderValue = RequestHeader;
        }
        #endregion

        #region CreateForecastConfiguration
        /// <summary>
        /// Takes the XML by ref so the service can return a changed copy; update, by contrast,
        /// takes it by value.
        /// </summary>
        public string CreateForecastConfiguration(ref string ForecastConfigurationXML)
        {
            try
            {
                // Set maximum Web Service Timeout to 40 Minutes
                PlannerServiceObj.Timeout = 2400000;                

                return PlannerServiceObj.CreateForecastConfiguration(ref ForecastConfigurationXML);

            }
            catch (Exception e)
            {
                throw e;
            }
        }
        #endregion

        #region UpdateForecastConfiguration
        /// <summary>
        /// By value, so nothing the service changes in the XML reaches the caller; only the status
        /// string comes back.
        /// </summary>
        public string UpdateForecastConfiguration(string ForecastConfigurationXML)
        {
            try
            {
                // Set maximum Web Service Timeout to 40 Minutes
                PlannerServiceObj.Timeout = 2400000;                

                return PlannerServiceObj.UpdateForecastConfiguration(ForecastConfigurationXML);

            }
            catch (Exception e)
            {
                throw e;
            }
        }
        #endregion

        #region DeleteForecastConfiguration
        /// <summary>
        /// The ID goes through as a string, unlike CostCategoryFacade's numeric delete.
        /// </summary>
        public string DeleteForecastConfiguration(string ForecastConfigID)
        {
            try
            {
                // Set maximum Web Service Timeout to 40 Minutes
                PlannerServiceObj.Timeout = 2400000;                

                return PlannerServiceObj.DeleteForecastConfiguration(ForecastConfigID);
            }
            catch (Exception e)
            {
                throw e;
            }
        }
        #endregion

        #region IsPlanExistForFiscalYear
        /// <summary>
        /// Returns null when the search ran and reported no error; bool_IsPlanExists is then true
        /// only if the output holds a non-empty PLANID. An empty or null FiscalYear, or a non-empty
        /// search status, produces error XML and leaves the flag false.
        /// </summary>
        public string IsPlanExistForFiscalYear(string FiscalYear, ref bool bool_IsPlanExists)
        {
            string strSearchOutputXML = null;
            string strReturn = null;
            string str_SearchPlanExist = null;
            string str_PlanID = null;

            System.Text.StringBuilder sb_SearchPlanExistInput = null;
            SearchConfiguration SearchConfigObj = null;            
            // Reset before any work so every error path, including the empty-year branch, reports
            // false.
            bool_IsPlanExists = false;

            try
            {
                if (!String.IsNullOrEmpty(FiscalYear))
                {
                    sb_SearchPlanExistInput = new StringBuilder(500);

                    // Placeholders {0} to {3} take language, tenant, user and session in that
                    // attribute order, and {4} takes the fiscal year, the only escaped value.
                    // AUTHORIZATIONREQUIRED is FALSE here, with READ given as PRIVILEGENAME, and
                    // the year filter is case-insensitive.
                    sb_SearchPlanExistInput.AppendFormat(@"<SEARCH>
                            <TARGETOBJECT>PLAN</TARGETOBJECT>
                            <AUTHORIZATIONREQUIRED>FALSE</AUTHORIZATIONREQUIRED>
                            <TARGETOBJECTTYPE>ENTITY</TARGETOBJECTTYPE>
                            <SESSIONINFO Language='{0}' TenantName='{1}' UserID='{2}' SessionID='{3}'/>
                            <TARGETENTITY>
                                <PRIVILEGENAME>READ</PRIVILEGENAME>
                                <SELECTLIST>
                                    <EXPRESSION>
                                        <FIELDNAME>PLANID</FIELDNAME>
                                        <ALIAS>PLANID</ALIAS>
                                    </EXPRESSION>
                                </SELECTLIST>
                                <FILTERLIST>
                                    <FILTER>
                                        <FILTERID>1</FILTERID>
                                        <EXPRESSION>FISCALYEAR</EXPRESSION>
                                        <OPERATOR>EQUALTO</OPERATOR>
                                        <EXPRESSIONVALUE>{4}</EXPRESSIONVALUE>
                                        <ISCASESENSITIVE>False</ISCASESENSITIVE>
                                    </FILTER>
                                </FILTERLIST>
                            </TARGETENTITY>
                        </SEARCH>", CurrentLanguage, TenantName, UserID, SessionID, System.Security.SecurityElement.Escape(FiscalYear));

                    SearchConfigObj = new SearchConfiguration(SessionID, UserID, TenantName, CurrentLanguage);
                    str_SearchPlanExist = SearchConfigObj.GetHierarchialData(sb_SearchPlanExistInput.ToString(), ref strSearchOutputXML);

                    // An empty status string is treated as success; any other value means the
                    // search failed.
                    if (String.IsNullOrEmpty(str_SearchPlanExist))
                    {
                        // Takes the text between the PLANID tags in the output, so output
                        // containing <PLANID>42</PLANID> yields "42" and sets the flag true. A
                        // null or empty result leaves it false.
                        str_PlanID = ALCommon.GetInnerValue(ref strSearchOutputXML, "<PLANID>", "</PLANID>");
                        if (!String.IsNullOrEmpty(str_PlanID))
                        {
                            bool_IsPlanExists = true;
                        }
                    }
                    else
                    {
                        // Uses an empty error code with a fixed English message, unlike the
                        // localized error below.
                        strReturn = ALSolutionCommon.PrepareErrorXML("", "Error while checking plan existance.");
                    }
                }
                else
                {
                    // The message text is looked up by the same key in the ALErrorResource
                    // resource for this tenant.
                    strReturn = ALSolutionCommon.PrepareErrorXML("ERR_SP_FiscalYearCannotbeNull", Localization.GetString("ALErrorResource", TenantName, "ERR_SP_FiscalYearCannotbeNull"));
                }
            }
            catch (Exception e) 
            {
                throw e;
            }

            // Still null when the check succeeded, whether or not a plan was found; callers read
            // bool_IsPlanExists for the answer.
            return strReturn;
        }
        #endregion        
    }
}
