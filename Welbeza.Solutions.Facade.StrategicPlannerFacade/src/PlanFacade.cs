namespace Welbeza.Solutions.Facade.StrategicPlannerFacade
{
    #region USING DIRECTIVES

    using System;

    #endregion

    ///<summary>
    /// Represents an object of PlanFacade form where all the operations on Plan will be performed
    ///</summary>
    public class PlanFacade : Welbeza.Solutions.Facade.CommonFacade.BaseFacade
    {
        #region Private Variables
        /// <summary>
        /// One proxy is shared by every plan call; no method here sets a timeout, so the proxy
        /// default applies.
        /// </summary>
        private Welbeza.WebServices.ALStrategicPlannerWS.ALStrategicPlannerWS PlannerServiceObj;
        private Welbeza.WebServices.ALStrategicPlannerWS.ALServiceHeader RequestHeader;
        private Welbeza.Solutions.Facade.CommonFacade.TreeFacade TreeFacadeObj;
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
        public PlanFacade(string SessionID, string UserID, string TenantName, string CurrentLanguage)
            : base(SessionID, UserID, TenantName, CurrentLanguage)
        {
            // Same header setup as the other planner facades; the IDs must be numeric or
            // construction throws.
            RequestHeader = new Welbeza.WebServices.ALStrategicPlannerWS.ALServiceHeader();
            RequestHeader.SessionID = Convert.ToUInt64(SessionID);
            RequestHeader.UserID = Convert.ToUInt64(UserID);
            RequestHeader.TenantName = TenantName;
            RequestHeader.Language = CurrentLanguage;
            PlannerWSURL = GetWebServiceURL("ALStrategicPlannerWS");
            PlannerServiceObj = new Welbeza.WebServices.ALStrategicPlannerWS.ALStrategicPlannerWS();
            // A null URL keeps the default endpoint from the proxy.
            if (null != PlannerWSURL)
            {
                PlannerServiceObj.Url = PlannerWSURL;
            }
            PlannerServiceObj.ALServiceHeaderValue = RequestHeader;

            // The tree facade is built with the same session values so region trees follow the
            // same tenant and language.
            TreeFacadeObj = new Welbeza.Solutions.Facade.CommonFacade.TreeFacade(SessionID, UserID, TenantName, CurrentLanguage);
        }
        #endregion //Constructor

        #region Methods

        #region Plan Methods

        /// <summary>
        /// This function is used to search a Plan in database.
        /// </summary>
        /// <param name="InputFilterXML">Input Filter XML with filter criteria and paging related information</param>
        /// <param name="PlanAttributesXML">Input Atributes XML with all the information about fields to be fetched. This XML to be used when the request is for Widget type ALBNListWidget </param>
        /// <param name="AssociationXML">Input Association XML with all the information about association data to be fetched</param>
        /// <param name="RetPlanXML">Output XML containing the values of Plan based on the search/filter criteria</param>
        public string GetPlanList(string InputFilterXML, string PlanAttributesXML, string AssociationXML, out string RetPlanXML)
        {
            string strErrorDescription = null;
            try
            {
                //Invoke the webservice
                strErrorDescription = PlannerServiceObj.GetPlanList(InputFilterXML, PlanAttributesXML, AssociationXML, out RetPlanXML);
                return strErrorDescription;
            }
            catch (Exception exceptionObj)
            {
                throw exceptionObj;
            }
        }

        /// <summary>
        /// This Function is used to Get the details of an Plan 
        /// </summary>
        /// <param name="PlanID">System Generated Unique ID of Plan</param>
        /// <param name="PlanAttributesXML">Input Atributes XML with all the information about fields to be fetched</param>
        /// <param name="AssociationXML">Input Association XML with all the information about association data to be fetched</param>
        public string GetPlan(ulong PlanID, string PlanAttributesXML, string AssociationXML, out string RetPlanXML)
        {
            string strErrorDescription = null;
            try
            {
                //Invoke the webservice
                strErrorDescription = PlannerServiceObj.GetPlan(PlanID, PlanAttributesXML, AssociationXML, out RetPlanXML);
                return strErrorDescription;
            }
            catch (Exception exceptionObj)
            {
                throw exceptionObj;
            }
        }

        /// <summary>
        /// This Function is used to Delete an Plan 
        /// </summary>
        /// <param name="PlanID">System Generated Unique ID of Plan</param>
        public string DeletePlan(ulong PlanID)
        {
            string strErrorDescription = null;
            try
            {
                //Invoke the webservice
                strErrorDescription = PlannerServiceObj.DeletePlan(PlanID);
                return strErrorDescription;
            }
            catch (Exception exceptionObj)
            {
                throw exceptionObj;
            }
        }

        /// <summary>
        /// This Function is used to create Plan 
        /// </summary>
        /// <param name="PlanXML">Input Plan XML</param>
        public string CreatePlan(ref string PlanXML)
        {
            string strErrorDescription = null;
            try
            {
                //Invoke the webservice
                strErrorDescription = PlannerServiceObj.CreatePlan(ref PlanXML);
                return strErrorDescription;
            }
            catch (Exception exceptionObj)
            {
                throw exceptionObj;
            }
        }

        /// <summary>
        /// This Function is used to Update an Plan 
        /// </summary>
        /// <param name="PlanXML">Input Plan XML</param>        
        public string UpdatePlan(ref string PlanXML)
        {
            string strErrorDescription = null;
            try
            {
                //Invoke the webservice
                strErrorDescription = PlannerServiceObj.UpdatePlan(ref PlanXML);
                return strErrorDescription;
            }
            catch (Exception exceptionObj)
            {
                throw exceptionObj;
            }
        }

        /// <summary>
        /// This Function is used to Copy an Plan
        /// </summary>
        /// <param name="PlanID">System Generated Unique ID of Plan</param>
        /// <param name="PlanInputXML">Input Plan XML</param>  
        /// <param name="strElementsToCopy">Input elements to be copied</param>      
        public string CopyPlan(ulong PlanID, ref string PlanInputXML, string strElementsToCopy)
        {
            string strErrorDescription = null;
            try
            {
                //Invoke the webservice
                strErrorDescription = PlannerServiceObj.CopyPlan(PlanID, ref PlanInputXML, strElementsToCopy);
                return strErrorDescription;
            }
            catch (Exception exceptionObj)
            {
                throw exceptionObj;
            }
        }

        #endregion //Plan Methods

        #region Public Methods

        /// <summary>
        /// This function is used to get Region Hierarchy.
        /// </summary>
        /// <param name="SolutionName">SolutionName</param>
        /// <param name="WidgetName">WidgetName</param>
        /// <param name="RegionHierarchyXML">Output XML containing the region hierarchy</param>
        public string GetRegionHierarchy(string SolutionName, string WidgetName, out string RegionHierarchyXML)
        {
            string strErrorDescription = null;
            try
            {
                // "GetRegionsTree" selects the region hierarchy from the shared tree facade.
                strErrorDescription = TreeFacadeObj.GetTree(SolutionName, WidgetName, "GetRegionsTree", out RegionHierarchyXML);
                return strErrorDescription;
            }
            catch (Exception exceptionObj)
            {
                throw exceptionObj;
            }
        }

        /// <summary>
        /// This Function is used to Update an Plan 
        /// </summary>
        /// <param name="PlanXML">Input Plan XML</param>        
        public string UpdatePlanEx(ref string PlanXML)
        {
            string strErrorDescription = null;
            try
            {
                //Invoke the webservice
                strErrorDescription = PlannerServiceObj.UpdatePlanEx(ref PlanXML);
                return strErrorDescription;
            }
            catch (Exception exceptionObj)
            {
                throw exceptionObj;
            }
        }

        #endregion
        #endregion //Methods
    }
}
