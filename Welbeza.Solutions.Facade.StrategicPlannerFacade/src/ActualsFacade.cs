namespace Welbeza.Solutions.Facade.StrategicPlannerFacade
{
    using System;

    ///<summary>
    ///Represents an object of ActualsFacade where all facade operations on Actuals will be performed
    ///</summary>
    public class ActualsFacade : Welbeza.Solutions.Facade.CommonFacade.BaseFacade
    {
        //// Member Variable

        private Welbeza.WebServices.ALStrategicPlannerWS.ALStrategicPlannerWS m_obj_PlannerService;

        /// <summary>
        /// The header is attached once in the constructor and carries the session on every call.
        /// </summary>
        private Welbeza.WebServices.ALStrategicPlannerWS.ALServiceHeader m_obj_ALServiceHeader;

        /// <summary>
        /// It stays empty only until the constructor sets it; a null value keeps the proxy's
        /// default URL.
        /// </summary>
        private string m_str_PlannerWSURL = string.Empty;

        /// <summary>
        /// Initializes a new instance of the <see cref="ActualsFacade"/> class
        /// </summary>
        /// <param name="SessionID">Session ID is user specific SessionID assigned on logging in.</param>
        /// <param name="UserID">User ID assigned to each of the user in database for reference.</param>
        /// <param name="TenantName">Name of tenant or client preconfigured.</param>
        /// <param name="CurrentLanguage">Language in which user needs to view data.</param>
        public ActualsFacade(string SessionID, string UserID, string TenantName, string CurrentLanguage)
            : base(SessionID, UserID, TenantName, CurrentLanguage)
        {
            // IDs that are not numeric throw here during construction.
            m_obj_ALServiceHeader = new Welbeza.WebServices.ALStrategicPlannerWS.ALServiceHeader();
            m_obj_ALServiceHeader.SessionID = Convert.ToUInt64(SessionID);
            m_obj_ALServiceHeader.UserID = Convert.ToUInt64(UserID);
            m_obj_ALServiceHeader.TenantName = TenantName;
            m_obj_ALServiceHeader.Language = CurrentLanguage;

            m_str_PlannerWSURL = GetWebServiceURL("ALStrategicPlannerWS");
            m_obj_PlannerService = new Welbeza.WebServices.ALStrategicPlannerWS.ALStrategicPlannerWS();
            if (null != m_str_PlannerWSURL)
            {
                m_obj_PlannerService.Url = m_str_PlannerWSURL;
            }

            // The header must be in place before any import or job query is sent.
            m_obj_PlannerService.ALServiceHeaderValue = m_obj_ALServiceHeader;
        }

        /// <summary>
        /// This function is used to Import Actuals into Plan as per the Actuals Type provided as an input.
        /// </summary>
        /// <param name="str_ActualsType">ActualsType.ACTUAL or ActualsType.FORECAST</param>
        /// <param name="str_ExcelFilePath">Excel File Path</param>
        /// <param name="bool_ImportForUnbudgetedPlansAllowed">Allow Import for Unbudgeted Plans</param>
        /// <returns>Returns the output as a string.</returns>
        public string ImportActuals(string str_ActualsType, string str_ExcelFilePath, bool bool_ImportForUnbudgetedPlansAllowed)
        {
            try
            {
                // The 40-minute timeout stays on this proxy, so later calls on the same instance
                // inherit it.
                m_obj_PlannerService.Timeout = 2400000;
                // The service's string is returned directly; the file path is sent as text, so it
                // must be readable from the service's side.
                return m_obj_PlannerService.ImportActuals(str_ActualsType, str_ExcelFilePath, bool_ImportForUnbudgetedPlansAllowed);
            }
            catch (Exception exceptionObj)
            {
                throw exceptionObj;
            }
        }

        /// <summary>
        /// This function is used to get the Actuals import jobs.
        /// </summary>
        /// <param name="str_Mode">Mode</param>
        /// <param name="FilterListXML">Filter List XML</param>
        /// <param name="SearchOutputXML">Output XML containing the values of ACTUALJOBs based on the search/filter criteria</param>
        /// <returns>Returns the output as a string</returns>
        public string GetActualsJobs(string str_Mode, string FilterListXML, ref string SearchOutputXML)
        {
            try
            {
                // Job queries also get the 40-minute timeout, even though they only read data.
                m_obj_PlannerService.Timeout = 2400000;
                return m_obj_PlannerService.GetActualsJobs(str_Mode, FilterListXML, ref SearchOutputXML);
            }
            catch (Exception exceptionObj)
            {
                throw exceptionObj;
            }
        }
    }
}
