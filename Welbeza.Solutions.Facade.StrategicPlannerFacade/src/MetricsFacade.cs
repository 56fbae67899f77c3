namespace Welbeza.Solutions.Facade.StrategicPlannerFacade
{
    #region USING DIRECTIVES

    using System;

    #endregion

    ///<summary>
    /// Represents an object of Metrics form where all the operations on Metrics will be performed
    ///</summary>
    public class MetricsFacade : Welbeza.Solutions.Facade.CommonFacade.BaseFacade
    {
        #region Private Variables
        /// <summary>
        /// Calls from this class share one proxy, and no method here changes its timeout, so the
        /// proxy default applies.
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
        public MetricsFacade(string SessionID, string UserID, string TenantName, string CurrentLanguage)
            : base(SessionID, UserID, TenantName, CurrentLanguage)
        {
            // Same header setup as the other planner facades; the field order does not matter
            // because all values are set before the header is attached.
            RequestHeader = new Welbeza.WebServices.ALStrategicPlannerWS.ALServiceHeader();
            // Non-numeric or negative session or user IDs throw here, during construction.
            RequestHeader.SessionID = Convert.ToUInt64(SessionID);
            RequestHeader.TenantName = TenantName;
            RequestHeader.UserID = Convert.ToUInt64(UserID);
            RequestHeader.Language = CurrentLanguage;

            PlannerWSURL = GetWebServiceURL("ALStrategicPlannerWS");
            PlannerServiceObj = new Welbeza.WebServices.ALStrategicPlannerWS.ALStrategicPlannerWS();
            // A null URL keeps the proxy's default endpoint.
            if (null != PlannerWSURL)
            {
                PlannerServiceObj.Url = PlannerWSURL;
            }
            // Attaching the header here makes every call below carry session, tenant and language.
            PlannerServiceObj.ALServiceHeaderValue = RequestHeader;
        }
        #endregion //Constructor

        #region Methods
        #region MeasurementType Methods
        /// <summary>
        /// This function is used to get all MeasurementTypes from database.
        /// </summary>
        /// <param name="MeasurementTypeList">Output XML containing the values of MeasurementTypes based on the search/filter criteria</param>
        public string GetAllMeasurementTypes(string FieldCollectionXML, out string MeasurementTypeList)
        {
            string strErrorDescription = null;
            try
            {
                //Invoke the webservice
                strErrorDescription = PlannerServiceObj.GetAllMeasurementTypes(FieldCollectionXML, out MeasurementTypeList);
                return strErrorDescription;
            }
            catch (Exception exceptionObj)
            {
                throw exceptionObj;
            }
        }

        /// <summary>
        /// This Function is used to create MeasurementType 
        /// </summary>
        /// <param name="MeasurementTypeXML">Input MeasurementType XML</param>
        public string CreateMeasurementType(ref string MeasurementTypeXML)
        {
            string strErrorDescription = null;
            try
            {
                //Invoke the webservice
                strErrorDescription = PlannerServiceObj.CreateMeasurementType(ref MeasurementTypeXML);
                return strErrorDescription;
            }
            catch (Exception exceptionObj)
            {
                throw exceptionObj;
            }
        }

        /// <summary>
        /// This Function is used to Delete an MeasurementTypes 
        /// </summary>
        /// <param name="MeasurementTypeIDList">List of MeasurementType IDs</param>
        public string DeleteMeasurementTypes(string MeasurementTypeIDList)
        {
            string strErrorDescription = null;
            try
            {
                //Invoke the webservice
                strErrorDescription = PlannerServiceObj.DeleteMeasurementTypes(MeasurementTypeIDList);
                return strErrorDescription;
            }
            catch (Exception exceptionObj)
            {
                throw exceptionObj;
            }
        }

        /// <summary>
        /// This Function is used to Update an MeasurementType
        /// </summary>
        /// <param name="MeasurementTypeXML">Input MeasurementType XML</param>        
        public string UpdateMeasurementType(ref string MeasurementTypeXML)
        {
            string strErrorDescription = null;
            try
            {
                //Invoke the webservice
                strErrorDescription = PlannerServiceObj.UpdateMeasurementType(ref MeasurementTypeXML);
                return strErrorDescription;
            }
            catch (Exception exceptionObj)
            {
                throw exceptionObj;
            }
        }

        #endregion //MeasurementType Methods

        #region Measurement Methods
        /// <summary>
        /// This Function is used to Create Mesurement 
        /// </summary>
        /// <param name="MesurementXML">Input Mesurement XML</param>
        public string CreateMesurement(ref string MesurementXML)
        {
            string strErrorDescription = null;
            try
            {
                //Invoke the webservice
                strErrorDescription = PlannerServiceObj.CreateMesurement(ref MesurementXML);
                return strErrorDescription;
            }
            catch (Exception exceptionObj)
            {
                throw exceptionObj;
            }
        }



        /// <summary>
        /// This Function is used to Create multiple Mesurements 
        /// </summary>
        /// <param name="MeasurementCollectionXML">Input Measurement Collection XML</param>
        public string CreateMeasurements(ref string MeasurementCollectionXML)
        {
            string strErrorDescription = null;
            try
            {
                //Invoke the webservice
                strErrorDescription = PlannerServiceObj.CreateMeasurements(ref MeasurementCollectionXML);
                return strErrorDescription;
            }
            catch (Exception exceptionObj)
            {
                throw exceptionObj;
            }
        }


        /// <summary>
        /// This Function is used to Get the details of Mesurement 
        /// </summary>
        /// <param name="MesurementID">System Generated Unique ID of Mesurement</param>      
        /// <param name="MesurementXML">Output Mesurement XML</param>
        public string GetMesurement(string MesurementID, ref string MesurementXML)
        {
            string strErrorDescription = null;
            try
            {
                //Invoke the webservice
                strErrorDescription = PlannerServiceObj.GetMesurement(MesurementID, ref MesurementXML);
                return strErrorDescription;
            }
            catch (Exception exceptionObj)
            {
                throw exceptionObj;
            }
        }

        /// <summary>
        /// This Function is used to Update an Mesurement 
        /// </summary>
        /// <param name="MesurementXML">Input Mesurement XML</param>        
        public string UpdateMesurement(ref string MesurementXML)
        {
            string strErrorDescription = null;
            try
            {
                //Invoke the webservice
                strErrorDescription = PlannerServiceObj.UpdateMesurement(ref MesurementXML);
                return strErrorDescription;
            }
            catch (Exception exceptionObj)
            {
                throw exceptionObj;
            }
        }

        /// <summary>
        /// This Function is used to Delete an Mesurement 
        /// </summary>
        /// <param name="MesurementID">System Generated Unique ID of Mesurement</param>
        public string DeleteMesurement(string MesurementID)
        {
            string strErrorDescription = null;
            try
            {
                //Invoke the webservice
                strErrorDescription = PlannerServiceObj.DeleteMesurement(MesurementID);
                return strErrorDescription;
            }
            catch (Exception exceptionObj)
            {
                throw exceptionObj;
            }
        }

        /// <summary>
        /// This Function is used to Delete multiple Mesurements 
        /// </summary>
        /// <param name="MesurementIDList">Collection of System Generated Unique ID of Mesurement</param>
        public string DeleteMesurements(string MesurementIDList)
        {
            string strErrorDescription = null;
            try
            {
                //Invoke the webservice
                strErrorDescription = PlannerServiceObj.DeleteMesurements(MesurementIDList);
                return strErrorDescription;
            }
            catch (Exception exceptionObj)
            {
                throw exceptionObj;
            }
        }

        /// <summary>
        /// This Function is used to Get all Mesurements for a given MeasurementType 
        /// </summary>
        /// <param name="Filter">Filter which contains the values for source ID and Source Type</param>
        public string GetMesurementList(string Filter)
        {
            string strErrorDescription = null;
            try
            {
                //Invoke the webservice
                strErrorDescription = PlannerServiceObj.GetMesurementList(Filter);
                return strErrorDescription;
            }
            catch (Exception exceptionObj)
            {
                throw exceptionObj;
            }
        }

        /// <summary>
        /// This Function is used to Bulk Update Mesurements.
        /// </summary>
        /// <param name="MesurementCollectionXML">Mesurement Collection XML</param>
        /// <returns>Returns the output as a string.</returns>
        public string UpdateMesurements(ref string MesurementCollectionXML)
        {
            string strErrorDescription = null;
            try
            {
                //Invoke the webservice
                strErrorDescription = PlannerServiceObj.UpdateMeasurements(ref MesurementCollectionXML);
                return strErrorDescription;
            }
            catch (Exception exceptionObj)
            {
                throw exceptionObj;
            }
        }

        #endregion //Measurement Methods

        #region KPIType Methods
        /// <summary>
        /// This Function is used to create KPIType 
        /// </summary>
        /// <param name="KPITypeXML">Input KPIType XML</param>
        public string CreateKPIType(ref string KPITypeXML)
        {
            string strErrorDescription = null;
            try
            {
                //Invoke the webservice
                strErrorDescription = PlannerServiceObj.CreateKPIType(ref KPITypeXML);
                return strErrorDescription;
            }
            catch (Exception exceptionObj)
            {
                throw exceptionObj;
            }
        }

        /// <summary>
        /// This Function is used to Update an KPIType
        /// </summary>
        /// <param name="KPITypeXML">Input KPIType XML</param>        
        public string UpdateKPIType(ref string KPITypeXML)
        {
            string strErrorDescription = null;
            try
            {
                //Invoke the webservice
                strErrorDescription = PlannerServiceObj.UpdateKPIType(ref KPITypeXML);
                return strErrorDescription;
            }
            catch (Exception exceptionObj)
            {
                throw exceptionObj;
            }
        }

        /// <summary>
        /// This Function is used to Delete an KPITypes 
        /// </summary>
        /// <param name="KPITypeIDCollectionXML">Input KPIType ID Collection XML</param>
        public string DeleteKPITypes(string KPITypeIDCollectionXML)
        {
            string strErrorDescription = null;
            try
            {
                //Invoke the webservice
                strErrorDescription = PlannerServiceObj.DeleteKPITypes(KPITypeIDCollectionXML);
                return strErrorDescription;
            }
            catch (Exception exceptionObj)
            {
                throw exceptionObj;
            }
        }

        /// <summary>
        /// Recalculate the KPI data.
        /// </summary>
        /// <param name="EntityID">Entity ID.</param>
        /// <param name="EntityTypeName">Entity Type Name.</param>
        /// <param name="MeasurementIDs">Measurement IDs.</param>
        /// <param name="IsMeasurementDeleted">Is Measurement Deleted.</param>
        /// <param name="KPIListXML">KPI List XML.</param>
        /// <returns>Returns the output as a string.</returns>
        public string RecalculateKPIs(ulong EntityID, string EntityTypeName, string MeasurementIDs, bool IsMeasurementDeleted, out string KPIListXML)
        {
            string strErrorDescription = null;
            try
            {
                // Setting the out value before the call means it is assigned even if the service
                // call throws before setting it.
                KPIListXML = null;
                //Invoke the webservice
                strErrorDescription = PlannerServiceObj.RecalculateKPIs(EntityID, EntityTypeName, MeasurementIDs, IsMeasurementDeleted, out KPIListXML);
                return strErrorDescription;
            }
            catch (Exception exceptionObj)
            {
                throw exceptionObj;
            }
        }

        /// <summary>
        /// Recalculate the all the KPIs based on the KPIType ID.
        /// </summary>
        /// <param name="KPITypeID">KPI Type ID</param>
        /// <returns>Returns the output as a string.</returns>
        public string RecalculateAllKPIs(ulong KPITypeID)
        {
            string strErrorDescription = null;
            try
            {
                //Invoke the webservice
                strErrorDescription = PlannerServiceObj.RecalculateAllKPIs(KPITypeID);
                return strErrorDescription;
            }
            catch (Exception exceptionObj)
            {
                throw exceptionObj;
            }
        }
        #endregion
        #endregion
    }
}
