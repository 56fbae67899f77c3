namespace Welbeza.Solutions.Facade.StrategicPlannerFacade
{
    #region USING DIRECTIVES

    using System;

    #endregion

    ///<summary>
    /// Represents an object of WorkItemFacade form where all the operations on WorkItem will be performed
    ///</summary>
    public class WorkItemFacade : Welbeza.Solutions.Facade.CommonFacade.BaseFacade
    {
        #region Private Variables
        /// <summary>
        /// Every method below sets a 40-minute timeout on this shared proxy, and it stays in force
        /// for any later call on the instance.
        /// </summary>
        private Welbeza.WebServices.ALStrategicPlannerWS.ALStrategicPlannerWS PlannerServiceObj;
        private Welbeza.WebServices.ALStrategicPlannerWS.ALServiceHeader RequestHeader;
        private string PlannerWSURL = string.Empty;
        #endregion //Private Variables

        #region Constructor

        ///<summary>
        ///	This method is for the initialization of variables for the use of webservice methods
        /// <param name="SessionID">Session ID is user specific SessionID assigned on logging in</param>
        /// <param name="UserID">User ID assigned to each of the user in database for reference</param>
        /// <param name="TenantName">Name of tenant or client preconfigured</param>
        /// <param name="CurrentLanguage">Language in which user needs to view data</param>
        ///</summary>
        public WorkItemFacade(string SessionID, string UserID, string TenantName, string CurrentLanguage)
            : base(SessionID, UserID, TenantName, CurrentLanguage)
        {
            // The header is built once and attached below so every work item call carries the
            // session context.
            RequestHeader = new Welbeza.WebServices.ALStrategicPlannerWS.ALServiceHeader();
            // Non-numeric IDs throw during construction.
            RequestHeader.SessionID = Convert.ToUInt64(SessionID);
            RequestHeader.UserID = Convert.ToUInt64(UserID);
            RequestHeader.TenantName = TenantName;
            RequestHeader.Language = CurrentLanguage;
            PlannerWSURL = GetWebServiceURL("ALStrategicPlannerWS");
            PlannerServiceObj = new Welbeza.WebServices.ALStrategicPlannerWS.ALStrategicPlannerWS();
            // A null URL keeps the proxy's default endpoint.
            if (null != PlannerWSURL)
            {
                PlannerServiceObj.Url = PlannerWSURL;
            }
            PlannerServiceObj.ALServiceHeaderValue = RequestHeader;
        }
        #endregion //Constructor

        #region Methods
        #region WorkItem Methods

        /// <summary>
        /// This Function is used to Create WorkItem 
        /// </summary>
        /// <param name="WorkItemXML">Input WorkItem XML</param>
        public string CreateWorkItem(ref string WorkItemXML)
        {
            string strErrorDescription = null;
            try
            {
                //Invoke the webservice.  This could be a long running task as it is related to complete estimate
                //Setting this timeout value to 40 Minutes.
                PlannerServiceObj.Timeout = 2400000;
                strErrorDescription = PlannerServiceObj.CreateWorkItem(ref WorkItemXML);
                return strErrorDescription;
            }
            catch (Exception exceptionObj)
            {
                throw exceptionObj;
            }
        }

        /// <summary>
        /// This Function is used to Create WorkItem along with re-calculation of estimate
        /// </summary>
        /// <param name="EstimateID">System Generated Unique ID of Estimate</param>
        /// <param name="WorkItemXML">Input WorkItem XML</param>
        public string CreateWorkItemAndCalculateEstimate(ulong EstimateID, ref string WorkItemXML)
        {
            string strErrorDescription = null;
            try
            {
                //Invoke the webservice.  This could be a long running task as it is related to complete estimate
                //Setting this timeout value to 40 Minutes.
                PlannerServiceObj.Timeout = 2400000;
                strErrorDescription = PlannerServiceObj.CreateWorkItemAndCalculateEstimate(EstimateID, ref WorkItemXML);
                return strErrorDescription;
            }
            catch (Exception exceptionObj)
            {
                throw exceptionObj;
            }
        }

        /// <summary>
        /// This Function is used to Update an WorkItem 
        /// </summary>
        /// <param name="WorkItemXML">Input WorkItem XML</param>        
        public string UpdateWorkItem(string WorkItemXML)
        {
            string strErrorDescription = null;
            try
            {
                //Invoke the webservice.  This could be a long running task as it is related to complete estimate
                //Setting this timeout value to 40 Minutes.
                PlannerServiceObj.Timeout = 2400000;
                // Unlike the create and copy calls, the XML is passed by value here, so the
                // service's changes to it do not come back.
                strErrorDescription = PlannerServiceObj.UpdateWorkItem(WorkItemXML);
                return strErrorDescription;
            }
            catch (Exception exceptionObj)
            {
                throw exceptionObj;
            }
        }

        /// <summary>
        /// This Function is used to Update an WorkItem along with re-calculation of estimate
        /// </summary>
        /// <param name="EstimateID">System Generated Unique ID of Estimate</param>
        /// <param name="WorkItemID">System Generated Unique ID of WorkItem</param>
        /// <returns>Returns the output as a string.</returns>
        public string UpdateWorkItemAndCalculateEstimate(ulong EstimateID, ulong WorkItemID, ref string WorkItemXML)
        {
            string strErrorDescription = null;
            try
            {
                //Invoke the webservice.  This could be a long running task as it is related to complete estimate
                //Setting this timeout value to 40 Minutes.
                PlannerServiceObj.Timeout = 2400000;
                // WorkItemID is passed separately alongside the XML; the facade does not check
                // that the two agree.
                strErrorDescription = PlannerServiceObj.UpdateWorkItemAndCalculateEstimate(EstimateID, WorkItemID, ref WorkItemXML);
                return strErrorDescription;
            }
            catch (Exception exceptionObj)
            {
                throw exceptionObj;
            }
        }

        /// <summary>
        /// This Function is used to Delete multiple WorkItems
        /// </summary>
        /// <param name="CommaSeparatedWorkItemIDs">Comma separated list of Workitems that needs to be deleted</param>
        /// <returns>Returns the output as a string.</returns>
        public string DeleteWorkItems(string CommaSeparatedWorkItemIDs)
        {
            string strErrorDescription = null;
            try
            {
                //Invoke the webservice.  This could be a long running task as it is related to complete estimate
                //Setting this timeout value to 40 Minutes.
                PlannerServiceObj.Timeout = 2400000;
                // IDs are sent as a single comma-separated string, with no parsing or duplicate
                // check in the facade.
                strErrorDescription = PlannerServiceObj.DeleteWorkItems(CommaSeparatedWorkItemIDs);
                return strErrorDescription;
            }
            catch (Exception exceptionObj)
            {
                throw exceptionObj;
            }
        }

        /// <summary>
        /// This Function is used to Delete an WorkItem 
        /// </summary>
        /// <param name="WorkItemID">System Generated Unique ID of WorkItem</param>
        /// <returns>Returns the output as a string.</returns>
        public string DeleteWorkItem(ulong WorkItemID)
        {
            string strErrorDescription = null;
            try
            {
                //Invoke the webservice.  This could be a long running task as it is related to complete estimate
                //Setting this timeout value to 40 Minutes.
                PlannerServiceObj.Timeout = 2400000;
                strErrorDescription = PlannerServiceObj.DeleteWorkItem(WorkItemID);
                return strErrorDescription;
            }
            catch (Exception exceptionObj)
            {
                throw exceptionObj;
            }
        }

        /// <summary>
        /// This Method is used to Delete an WorkItem along with re-calculation of estimate.
        /// </summary>
        /// <param name="EstimateID">System Generated Unique ID of Estimate</param>
        /// <param name="CommaSeparatedWorkItemIDs">System Generated Unique IDs of WorkItems</param>
        /// <param name="EstimateTotalCost">Total Cost of Estimate</param>
        /// <param name="EstimateTotalQuantity">Total Quantity of Estimate</param>
        public string DeleteWorkItemsAndCalculateEstimate(ulong EstimateID, string CommaSeparatedWorkItemIDs, out decimal EstimateTotalCost, out decimal EstimateTotalQuantity)
        {
            string strErrorDescription = null;
            try
            {
                //Invoke the webservice.  This could be a long running task as it is related to complete estimate
                //Setting this timeout value to 40 Minutes.
                PlannerServiceObj.Timeout = 2400000;
                // The new estimate totals come back only through the out parameters; if the
                // service throws, the caller gets the exception instead of totals.
                strErrorDescription = PlannerServiceObj.DeleteWorkItemsAndCalculateEstimate(EstimateID, CommaSeparatedWorkItemIDs, out EstimateTotalCost,
                out EstimateTotalQuantity);
                return strErrorDescription;
            }
            catch (Exception exceptionObj)
            {
                throw exceptionObj;
            }
        }

        /// <summary>
        /// This Function is used to Copy WorkItem With New Rates 
        /// </summary>
        /// <param name="VendorRateCardDetails">Vendor Ratecard Details</param>
        /// <param name="WorkItemXML">Input WorkItem XML</param>
        /// <returns>Returns the output as a string.</returns>
        public string CopyWorkItemWithNewRates(string VendorRateCardDetails, ref string WorkItemXML)
        {
            string strErrorDescription = null;
            try
            {
                //Invoke the webservice.  This could be a long running task as it is related to complete estimate
                //Setting this timeout value to 40 Minutes.
                PlannerServiceObj.Timeout = 2400000;
                strErrorDescription = PlannerServiceObj.CopyWorkItemWithNewRates(VendorRateCardDetails, ref WorkItemXML);
                return strErrorDescription;
            }
            catch (Exception exceptionObj)
            {
                throw exceptionObj;
            }
        }

        /// <summary>
        /// This Function is used to Copy WorkItem With New Rates along with re-calculation of estimate
        /// </summary>
        /// <param name="EstimateID">System Generated Unique ID of Estimate</param>
        /// <param name="VendorRateCardDetails">Vendor Ratecard Details</param>
        /// <param name="WorkItemXML">Input WorkItem XML</param>
        /// <returns>Returns the output as a string.</returns>
        public string CopyWorkItemWithNewRatesAndCalculateEstimate(ulong EstimateID, string VendorRateCardDetails, ref string WorkItemXML)
        {
            string strErrorDescription = null;
            try
            {
                //Invoke the webservice.  This could be a long running task as it is related to complete estimate
                //Setting this timeout value to 40 Minutes.
                PlannerServiceObj.Timeout = 2400000;
                strErrorDescription = PlannerServiceObj.CopyWorkItemWithNewRatesAndCalculateEstimate(EstimateID, VendorRateCardDetails, ref WorkItemXML);
                return strErrorDescription;
            }
            catch (Exception exceptionObj)
            {
                throw exceptionObj;
            }
        }

        /// <summary>
        /// This Method is used to lock work items
        /// </summary>
        /// <param name="CommaSeparatedWorkItemIDs">Comma separated list of Workitems that needs to be locked</param>
        /// <returns>Returns the output as a string.</returns>
        public string LockWorkItems(string CommaSeparatedWorkItemIDs)
        {
            string strErrorDescription = null;
            try
            {
                //Invoke the webservice.  This could be a long running task as it is related to complete estimate
                //Setting this timeout value to 40 Minutes.
                PlannerServiceObj.Timeout = 2400000;
                // Lock and unlock also take the 40-minute timeout, so a stalled call can block the
                // caller for that long.
                strErrorDescription = PlannerServiceObj.LockWorkItems(CommaSeparatedWorkItemIDs);
                return strErrorDescription;
            }
            catch (Exception exceptionObj)
            {
                throw exceptionObj;
            }
        }

        /// <summary>
        /// This Method is used to Unlock work items
        /// </summary>
        /// <param name="CommaSeparatedWorkItemIDs">Comma separated list of Workitems that needs to be unlocked</param>
        /// <returns>Returns the output as a string.</returns>
        public string UnlockWorkItems(string CommaSeparatedWorkItemIDs)
        {
            string strErrorDescription = null;
            try
            {
                //Invoke the webservice.  This could be a long running task as it is related to complete estimate
                //Setting this timeout value to 40 Minutes.
                PlannerServiceObj.Timeout = 2400000;
                strErrorDescription = PlannerServiceObj.UnlockWorkItems(CommaSeparatedWorkItemIDs);
                return strErrorDescription;
            }
            catch (Exception exceptionObj)
            {
                throw exceptionObj;
            }
        }

        #endregion //WorkItem Methods
        #endregion //Methods
    }
}
