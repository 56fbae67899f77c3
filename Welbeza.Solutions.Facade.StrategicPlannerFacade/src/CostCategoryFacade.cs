/*
 * Wraps the planner web service's cost-category operations behind one facade. The constructor
 * builds a request header from the session values passed to the base class, then attaches it to a
 * single proxy that every method reuses. Each method passes its arguments straight to the matching
 * proxy call and returns the service's status string. Any exception from the proxy reaches the
 * caller.
 */
using System;
using System.Xml.Serialization;

using Welbeza.WebServices.ALStrategicPlannerWS;

namespace Welbeza.Solutions.Facade.StrategicPlannerFacade
{
    public class CostCategoryFacade:CommonFacade.BaseFacade
    {
        /// <summary>
        /// Proxy shared by every method; its Url and header are set once in the constructor, so it
        /// must not be used before construction finishes.
        /// </summary>
        ALStrategicPlannerWS PlannerServiceObj;
        /// <summary>
        /// Sent with every proxy call; carries the session, user, tenant and language identity for
        /// the service.
        /// </summary>
        ALServiceHeader RequestHeader;

        /// <summary>
        /// Holds null when GetWebServiceURL finds no address; see the check in the constructor.
        /// </summary>
        string PlannerWSURL;

        #region Constructor
        public CostCategoryFacade(string SessionID, string UserID, string TenantName, string CurrentLanguage)
            : base(SessionID, UserID, TenantName, CurrentLanguage)
        {
            RequestHeader = new ALServiceHeader();
            // Convert.ToUInt64 throws FormatException for non-numeric text and OverflowException
            // for negative or too-large values; a null string gives 0.
            RequestHeader.SessionID = Convert.ToUInt64(SessionID);
            RequestHeader.TenantName = TenantName;
            RequestHeader.UserID = Convert.ToUInt64(UserID);
            RequestHeader.Language = CurrentLanguage;
            PlannerWSURL = GetWebServiceURL("ALStrategicPlannerWS");
            PlannerServiceObj = new ALStrategicPlannerWS();
            // A null URL leaves the proxy's own default Url in place rather than overwriting it.
            if (PlannerWSURL != null)
                PlannerServiceObj.Url = PlannerWSURL;

            PlannerServiceObj.ALServiceHeaderValue = RequestHeader;
        }
        #endregion

        #region CreateCostCategory
        /// <summary>
        /// The XML is passed by ref so the service can hand back a changed version to the caller;
        /// the return value is the service's status string, passed on unchanged.
        /// </summary>
        public string CreateCostCategory(ref string CostCategoryXML)
        {
            string strReturn = null;

            try
            {
                strReturn = PlannerServiceObj.CreateCostCategory(ref CostCategoryXML);
                return strReturn;

            }
            catch (Exception e)
            {
                throw e;
            }
        }
        #endregion

        #region UpdateCostCategory
        /// <summary>
        /// Same ref round trip as create: after the call, the caller's variable holds whatever XML
        /// the service sent back.
        /// </summary>
        public string UpdateCostCategory(ref string CostCategoryXML)
        {
            string strReturn = null;

            try
            {
                strReturn = PlannerServiceObj.UpdateCostCategory(ref CostCategoryXML);                
                return strReturn;
            }
            catch (Exception e)
            {
                throw e;
            }
        }
        #endregion

        #region DeleteCostCategory
        /// <summary>
        /// The ID is passed as-is; any check that it exists is left to the service.
        /// </summary>
        public string DeleteCostCategory(ulong CostCategoryID)
        {
            string strReturn = null;

            try
            {
                strReturn = PlannerServiceObj.DeleteCostCategory(CostCategoryID);
                return strReturn;
            }
            catch (Exception e)
            {
                throw e;
            }
        }
        #endregion

        #region GetCostCategoryList
        /// <summary>
        /// RetCostCategoryXML is assigned by the proxy's out parameter; if the call throws, the
        /// caller gets the exception instead of a value.
        /// </summary>
        public string GetCostCategoryList(string InputFilterXML, string CostCategoryAttributesXML, string AssociationXML, out string RetCostCategoryXML)
        {
            string strReturn = null;
            
            try
            {
                strReturn = PlannerServiceObj.GetCostCategoryList(InputFilterXML, CostCategoryAttributesXML, AssociationXML, out RetCostCategoryXML);
                return strReturn;
            }
            catch (Exception e)
            {
                throw e;
            }
        }
        #endregion        

        #region GetCostCategory
        /// <summary>
        /// Same pattern as the list call, but for one category chosen by its numeric ID.
        /// </summary>
        public string GetCostCategory(ulong CostCategoryID, string CostCategoryAttributesXML, string AssociationXML, out string RetCostCategoryXML)
        {
            string strReturn = null;

            try
            {
                strReturn = PlannerServiceObj.GetCostCategory(CostCategoryID, CostCategoryAttributesXML, AssociationXML, out RetCostCategoryXML);
                return strReturn;
            }
            catch (Exception e)
            {
                throw e;
            }
        }
    }
    #endregion


}
