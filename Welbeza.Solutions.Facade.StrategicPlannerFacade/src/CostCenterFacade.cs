using System;

namespace Welbeza.Solutions.Facade.StrategicPlannerFacade
{
    /// <summary>
    /// Wraps the ALStrategicPlannerWS proxy so that each cost center call goes out with this
    /// session's header. Every method passes its arguments through unchanged and returns the
    /// service's string.
    /// </summary>
    public class CostCenterFacade : Welbeza.Solutions.Facade.CommonFacade.BaseFacade
    {
        private Welbeza.WebServices.ALStrategicPlannerWS.ALStrategicPlannerWS PlannerServiceObj;
        private Welbeza.WebServices.ALStrategicPlannerWS.ALServiceHeader RequestHeader;
        private string PlannerWSURL;

        public CostCenterFacade(string SessionID, string UserID, string TenantName, string CurrentLanguage)
            : base(SessionID, UserID, TenantName, CurrentLanguage)
        {
            // The header is built once per facade, so an instance stays tied to the session, user,
            // tenant and language it was created with.
            RequestHeader = new Welbeza.WebServices.ALStrategicPlannerWS.ALServiceHeader();
            // Convert.ToUInt64 throws on text that is not a number, is negative or is too large,
            // so a bad SessionID or UserID fails here, before any call; a null string gives 0.
            RequestHeader.SessionID = System.Convert.ToUInt64(SessionID);
            RequestHeader.TenantName = TenantName;
            RequestHeader.UserID = System.Convert.ToUInt64(UserID);
            RequestHeader.Language = CurrentLanguage;
            PlannerWSURL = GetWebServiceURL("ALStrategicPlannerWS");
            PlannerServiceObj = new Welbeza.WebServices.ALStrategicPlannerWS.ALStrategicPlannerWS();
            // When no URL is found for the service, the proxy keeps its built-in default Url.
            if (PlannerWSURL != null)
            {
                PlannerServiceObj.Url = PlannerWSURL;
            }
            // The header is attached here, so every later call sends it without setting it again.
            PlannerServiceObj.ALServiceHeaderValue = RequestHeader;
        }


        public string CreateCostCenter(ref string CostCenterXML)
        {
            string result = null;
            try
            {
                // CostCenterXML is passed by ref, so the caller's string can come back replaced by
                // the XML the service returns.
                result = PlannerServiceObj.CreateCostCenter(ref CostCenterXML);
                return result;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        public string UpdateCostCenter(ref string CostCenterXML)
        {
            string result = null;
            try
            {
                // CostCenterXML is passed by ref here as well, as in CreateCostCenter.
                result = PlannerServiceObj.UpdateCostCenter(ref CostCenterXML);
                return result;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        public string DeleteCostCenter(ulong CostCenterID)
        {
            string result = null;
            try
            {
                result = PlannerServiceObj.DeleteCostCenter(CostCenterID);
                return result;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        public string GetCostCenterList(string InputFilterXML, string CostCenterAttributesXML, string AssociationXML, out string RetCostCenterXML)
        {
            string result = null;
            try
            {
                // The three input XML strings pass through untouched, and the matching cost
                // centers come back in RetCostCenterXML.
                result = PlannerServiceObj.GetCostCenterList(InputFilterXML, CostCenterAttributesXML, AssociationXML, out RetCostCenterXML);
                return result;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        public string GetCostCenter(ulong CostCenterID, string CostCenterAttributesXML, string AssociationXML, out string RetCostCenterXML)
        {
            string result = null;
            try
            {
                // Works like GetCostCenterList, but selects one cost center by its ID instead of
                // by a filter XML.
                result = PlannerServiceObj.GetCostCenter(CostCenterID, CostCenterAttributesXML, AssociationXML, out RetCostCenterXML);
                return result;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
    }
}
