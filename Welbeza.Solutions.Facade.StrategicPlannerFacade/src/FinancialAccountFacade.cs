/*
 * Wraps the strategic planner web service proxy for financial account create, update, delete, list
 * and fetch calls. The constructor builds a request header from the session, user, tenant and
 * language values, looks up the service URL through the base class and attaches both to one proxy
 * instance. That proxy and header are shared by every method, so construction must succeed before
 * any call. Each method passes its arguments straight to the proxy method of the same name and
 * returns the proxy's string result, passing any exception on to the caller.
 */
using System;
using System.Collections.Generic;
using Welbeza.Solutions.Facade;
using Welbeza.Solutions.Facade.CommonFacade;

namespace Welbeza.Solutions.Facade.StrategicPlannerFacade
{
    public class FinancialAccountFacade : BaseFacade
    {
        /// <summary>
        /// Single proxy shared by all methods of this instance; it carries the header set in the
        /// constructor.
        /// </summary>
        Welbeza.WebServices.ALStrategicPlannerWS.ALStrategicPlannerWS PlannerServiceObj;
        Welbeza.WebServices.ALStrategicPlannerWS.ALServiceHeader RequestHeader;
        string PlannerWSURL;
        /// <summary>
        /// SessionID and UserID must be numeric strings, since both are converted to UInt64 for the
        /// header.
        /// </summary>
        public FinancialAccountFacade(string SessionID, string UserID, string TenantName, string CurrentLanguage)
            : base(SessionID, UserID, TenantName, CurrentLanguage)
        {
            RequestHeader = new Welbeza.WebServices.ALStrategicPlannerWS.ALServiceHeader();
            // For example, "42" becomes 42 and null becomes 0, while "abc" throws FormatException
            // and "-1" throws OverflowException, so the facade is never built.
            RequestHeader.SessionID = Convert.ToUInt64(SessionID);
            RequestHeader.TenantName = TenantName;
            RequestHeader.UserID = Convert.ToUInt64(UserID);
            RequestHeader.Language = CurrentLanguage;

            // Looked up by the service name; a null result leaves the proxy's own default URL in
            // place.
            PlannerWSURL = base.GetWebServiceURL("ALStrategicPlannerWS");
            PlannerServiceObj = new Welbeza.WebServices.ALStrategicPlannerWS.ALStrategicPlannerWS();

            // Without this check a null URL would overwrite the proxy's default endpoint.
            if (PlannerWSURL != null)
            {
                PlannerServiceObj.Url = PlannerWSURL;
            }

            // Attached once here, so every later call sends the same session, tenant, user and
            // language values.
            PlannerServiceObj.ALServiceHeaderValue = RequestHeader;
        }

        /// <summary>
        /// Create Financial Account
        /// </summary>
        /// <param name="FinancialAccountXML"></param>
        /// <returns></returns>
        public string CreateFinancialAccount(ref string FinancialAccountXML)
        {
            string strReturn = null;
            try
            {
                // The XML is passed by reference, so the caller's string holds whatever the
                // service sends back in that parameter after the call.
                strReturn = PlannerServiceObj.CreateFinancialAccount(ref FinancialAccountXML);
                return strReturn;
            }
            catch (Exception Ex)
            {
                throw Ex;
            }
        }
        /// <summary>
        /// Update Financial Account
        /// </summary>
        /// <param name="FinancialAccountXML"></param>
        /// <returns></returns>
        public string UpdateFinancialAccount(ref string FinancialAccountXML)
        {
            string strReturn = null;
            try
            {
                // As with create, the caller's XML string may be replaced by the service's
                // returned version.
                strReturn = PlannerServiceObj.UpdateFinancialAccount(ref FinancialAccountXML);
                return strReturn;
            }
            catch (Exception Ex)
            {
                throw Ex;
            }
        }
        /// <summary>
        /// Delete Financial Account
        /// </summary>
        /// <param name="FinancialAccountID"></param>
        /// <returns></returns>
        public string DeleteFinancialAccount(UInt64 FinancialAccountID)
        {
            string strReturn = null;
            try
            {
                // Only the numeric ID is sent; no XML is passed for a delete.
                strReturn = PlannerServiceObj.DeleteFinancialAccount(FinancialAccountID);
                return strReturn;
            }
            catch (Exception Ex)
            {
                throw Ex;
            }
        }

        /// <summary>
        /// GEt Financial Account List
        /// </summary>
        /// <param name="InputFilterXML"></param>
        /// <param name="FinancialAccountAttributesXML"></param>
        /// <param name="AssociationXML"></param>
        /// <param name="RetFinancialAccountXML"></param>
        /// <returns></returns>
        public string GetFinancialAccountList(string InputFilterXML, string FinancialAccountAttributesXML, string AssociationXML, out string RetFinancialAccountXML)
        {
            string strReturn = null;
            try
            {
                // The three XML inputs go through unchanged, and the out parameter receives the
                // account list XML returned by the service.
                strReturn = PlannerServiceObj.GetFinancialAccountList(InputFilterXML, FinancialAccountAttributesXML, AssociationXML, out RetFinancialAccountXML);
                return strReturn;
            }
            catch (Exception Ex)
            {
                throw Ex;
            }
        }

        /// <summary>
        /// Get Financial Account
        /// </summary>
        /// <param name="FinancialAccountID"></param>
        /// <param name="FinancialAccountAttributesXML"></param>
        /// <param name="AssociationXML"></param>
        /// <param name="RetFinancialAccountXML"></param>
        /// <returns></returns>
        public string GetFinancialAccount(UInt64 FinancialAccountID, string FinancialAccountAttributesXML, string AssociationXML, out string RetFinancialAccountXML)
        {
            string strReturn = null;
            try
            {
                // Same as the list call, but selects one account by its numeric ID instead of a
                // filter XML.
                strReturn = PlannerServiceObj.GetFinancialAccount(FinancialAccountID, FinancialAccountAttributesXML, AssociationXML, out RetFinancialAccountXML);
                return strReturn;
            }
            catch (Exception Ex)
            {
                throw Ex;
            }
        }
    }
}
