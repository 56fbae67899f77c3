namespace Welbeza.Solutions.Facade.StrategicPlannerFacade
{
    #region USING DIRECTIVES

    using System;

    #endregion

    ///<summary>
    /// Represents an object of BusinessUnitFacade form where all the operations on BusinessUnit will be performed
    ///</summary>
    public class BusinessUnitFacade : Welbeza.Solutions.Facade.CommonFacade.BaseFacade
    {
        #region Private Variables
        /// <summary>
        /// Every call in this class goes through this proxy, so any timeout set on it stays in
        /// force for later calls on the same instance.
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
        public BusinessUnitFacade(string SessionID, string UserID, string TenantName, string CurrentLanguage)
            : base(SessionID, UserID, TenantName, CurrentLanguage)
        {
            // The header is built once here and attached to the proxy below, so each web method
            // call carries this session, user, tenant and language without passing them again.
            RequestHeader = new Welbeza.WebServices.ALStrategicPlannerWS.ALServiceHeader();
            // Convert.ToUInt64 throws FormatException or OverflowException for non-numeric,
            // negative or too-large IDs, so a bad session ID fails construction before any service
            // call. A null string converts to 0.
            RequestHeader.SessionID = Convert.ToUInt64(SessionID);
            RequestHeader.UserID = Convert.ToUInt64(UserID);
            RequestHeader.TenantName = TenantName;
            RequestHeader.Language = CurrentLanguage;
            // A null URL leaves the proxy on its default endpoint; any other value, including an
            // empty string, replaces it.
            PlannerWSURL = GetWebServiceURL("ALStrategicPlannerWS");
            PlannerServiceObj = new Welbeza.WebServices.ALStrategicPlannerWS.ALStrategicPlannerWS();
            if (null != PlannerWSURL)
            {
                PlannerServiceObj.Url = PlannerWSURL;
            }
            // The header must be attached before any web method is called, or calls go out without
            // session and tenant details.
            PlannerServiceObj.ALServiceHeaderValue = RequestHeader;

            // The tree facade gets the same session values so hierarchy lookups run under the same
            // user and tenant.
            TreeFacadeObj = new Welbeza.Solutions.Facade.CommonFacade.TreeFacade(SessionID, UserID, TenantName, CurrentLanguage);
        }
        #endregion //Constructor

        #region Methods

        #region BusinessUnit Methods

        /// <summary>
        /// This function is used to search a BusinessUnit in database.
        /// </summary>
        /// <param name="InputFilterXML">Input Filter XML with filter criteria and paging related information</param>
        /// <param name="BusinessUnitAttributeXML">Input Atributes XML with all the information about fields to be fetched. This XML to be used when the request is for Widget type ALBNListWidget </param>
        /// <param name="AssociationXML">Input Association XML with all the information about association data to be fetched</param>
        /// <param name="BusinessUnitListXML">Output XML containing the values of BusinessUnit based on the search/filter criteria</param>
        public string GetBusinessUnitList(string InputFilterXML, string BusinessUnitAttributeXML, string AssociationXML, out string BusinessUnitListXML)
        {
            // The service returns an error description string; this method does not inspect it, so
            // callers must check it themselves.
            string strErrorDescription = null;
            try
            {
                //Invoke the webservice
                strErrorDescription = PlannerServiceObj.GetBusinessUnitList(InputFilterXML, BusinessUnitAttributeXML, AssociationXML, out BusinessUnitListXML);
                return strErrorDescription;
            }
            catch (Exception exceptionObj)
            {
                // Rethrowing the caught object resets the stack trace to this line.
                throw exceptionObj;
            }
        }

        /// <summary>
        /// This Function is used to create BusinessUnit 
        /// </summary>
        /// <param name="BusinessUnitXML">Input BusinessUnit XML</param>
        public string CreateBusinessUnit(ref string BusinessUnitXML)
        {
            string strErrorDescription = null;
            try
            {
                //Invoke the webservice
                strErrorDescription = PlannerServiceObj.CreateBusinessUnit(ref BusinessUnitXML);
                return strErrorDescription;
            }
            catch (Exception exceptionObj)
            {
                throw exceptionObj;
            }
        }

        /// <summary>
        /// This Function is used to Get the details of an BusinessUnit 
        /// </summary>
        /// <param name="BusinessUnitID">System Generated Unique ID of BusinessUnit</param>
        /// <param name="BusinessUnitAttributesXML">Input Atributes XML with all the information about fields to be fetched</param>
        /// <param name="AssociationXML">Input Association XML with all the information about association data to be fetched</param>
        public string GetBusinessUnit(ulong BusinessUnitID, string BusinessUnitAttributesXML, string AssociationXML, out string RetBusinessUnitXML)
        {
            string strErrorDescription = null;
            try
            {
                //Invoke the webservice
                strErrorDescription = PlannerServiceObj.GetBusinessUnit(BusinessUnitID, BusinessUnitAttributesXML, AssociationXML, out RetBusinessUnitXML);
                return strErrorDescription;
            }
            catch (Exception exceptionObj)
            {
                throw exceptionObj;
            }
        }

        /// <summary>
        /// This Function is used to Update an BusinessUnit 
        /// </summary>
        /// <param name="BusinessUnitXML">Input BusinessUnit XML</param>
        /// <param name="BUChangedName">Input BUChangedName</param>
        public string UpdateBusinessUnit(ref string BusinessUnitXML, string BUChangedName)
        {
            string strErrorDescription = null;
            try
            {
                //Invoke the webservice

                strErrorDescription = PlannerServiceObj.UpdateBusinessUnit(ref BusinessUnitXML, BUChangedName);
                return strErrorDescription;
            }
            catch (Exception exceptionObj)
            {
                throw exceptionObj;
            }
        }

        /// <summary>
        /// This Function is used to Delete an BusinessUnit 
        /// </summary>
        /// <param name="BusinessUnitID">System Generated Unique ID of BusinessUnit</param>
        public string DeleteBusinessUnit(ulong BusinessUnitID)
        {
            string strErrorDescription = null;
            try
            {
                //Invoke the webservice
                strErrorDescription = PlannerServiceObj.DeleteBusinessUnit(BusinessUnitID);
                return strErrorDescription;
            }
            catch (Exception exceptionObj)
            {
                throw exceptionObj;
            }
        }

        #endregion //BusinessUnit Methods

        #region Public Methods

        /// <summary>
        /// Gets the Currency Hierarchy for BU.
        /// </summary>
        /// <param name="SolutionName">The solution name.</param>
        /// <param name="WidgetName">The widget name.</param>
        /// <param name="CurrencyHierarchyXML">The currency hierarchy XML.</param>
        /// <returns>Returns the output as a string.</returns>
        public string GetCurrencyHierarchy(string SolutionName, string WidgetName, out string CurrencyHierarchyXML)
        {
            string strErrorDescription = null;
            try
            {
                // "GetCurrencyTree" picks which tree the shared tree facade builds; the hierarchy
                // comes back in the out parameter.
                strErrorDescription = TreeFacadeObj.GetTree(SolutionName, WidgetName, "GetCurrencyTree", out CurrencyHierarchyXML);
                return strErrorDescription;
            }
            catch (Exception exceptionObj)
            {
                throw exceptionObj;
            }
        }

        /// <summary>
        /// This method is used to propogate BU universes.
        /// </summary>
        /// <param name="BusinessUnitID">Business Unit ID</param>
        /// <param name="AssoIDs">Association IDs</param>
        /// <param name="DisAssoIDs">Disassociation IDs</param>
        /// <param name="RelationShip">Relationship</param>
        /// <param name="BUOutputXML">BU Output XML</param>
        /// <returns>Returns the output as String</returns>
        public string PropagateBUUniverse(ulong BusinessUnitID, string AssoIDs, string DisAssoIDs, string RelationShip, ref string BUOutputXML)
        {
            string strErrorDescription = null;
            try
            {
                // This timeout stays on the shared proxy, so every later call through this facade
                // instance also gets five minutes instead of the proxy default.
                PlannerServiceObj.Timeout = 300000; //Five Minutes 
                strErrorDescription = PlannerServiceObj.PropagateBUUniverse(BusinessUnitID, AssoIDs, DisAssoIDs, RelationShip, ref BUOutputXML);
                return strErrorDescription;
            }
            catch (Exception exceptionObj)
            {
                throw exceptionObj;
            }

        }
        #endregion //Public Methods
        #endregion //Methods
    }
}
