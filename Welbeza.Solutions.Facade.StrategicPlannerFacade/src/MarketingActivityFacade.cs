/*
 * Wraps the strategic planner web service proxy so that callers work with one configured client
 * per facade instance. The constructor builds a service header from the session, user, tenant and
 * language. It points the proxy at a configured URL when one exists, and then attaches the header.
 * After that, every method forwards its arguments unchanged to the proxy method of the same name
 * and hands back the proxy's string result. Out and ref XML strings pass straight through, so
 * values the service writes into them reach the caller, and exceptions from the proxy are rethrown
 * to the caller.
 */
using System;
using Welbeza.Solutions.Facade.CommonFacade;
using System.Xml.XPath;


using Welbeza.WebServices.ALStrategicPlannerWS;

namespace Welbeza.Solutions.Facade.StrategicPlannerFacade
{
    /// <summary>
    /// Holds a single proxy and header for its whole lifetime, so all calls made through one
    /// instance share the same identity and service address.
    /// </summary>
    public class MarketingActivityFacade : BaseFacade //Taken inheritance from BaseFacade for WebService URL configuration 
    {

        /// <summary>
        /// Created once in the constructor and reused by every method; settings changed on it, such
        /// as the timeout in ReleaseMoneyEx, stay in force for later calls.
        /// </summary>
        ALStrategicPlannerWS PlannerServiceObj;
        /// <summary>
        /// Attached to the proxy by reference, so its session, user, tenant and language values go
        /// with every request made through this instance.
        /// </summary>
        ALServiceHeader RequestHeader;
        /// <summary>
        /// Stays null when no URL is configured under the service name, and then the proxy keeps
        /// its default address.
        /// </summary>
        string PlannerWSURL;

        public MarketingActivityFacade(string SessionID, string UserID, string TenantName, string CurrentLanguage)
            : base(SessionID, UserID, TenantName, CurrentLanguage)
        //Inheritance of constructor for WebService URL configuration
        {            
            RequestHeader = new ALServiceHeader();
            // Convert.ToUInt64 returns 0 for a null string and throws for text that is not a
            // non-negative whole number within the ulong range, so a bad session or user ID fails
            // here before any service call is made.
            RequestHeader.SessionID = Convert.ToUInt64(SessionID);
            RequestHeader.UserID = Convert.ToUInt64(UserID);
            RequestHeader.TenantName = TenantName;
            RequestHeader.Language = CurrentLanguage;
            //Method to Retrieves WebServiceURL from Central WebServiceURLs Collection
            PlannerWSURL = GetWebServiceURL("ALStrategicPlannerWS");
            PlannerServiceObj = new ALStrategicPlannerWS();
            //Overriding call will be made only if WebServiceURL is available, else the original DefaultUrl will be used.
            if (PlannerWSURL != null)
                PlannerServiceObj.Url = PlannerWSURL;
            // Assigned after the URL is settled, so each later call sends this header.
            PlannerServiceObj.ALServiceHeaderValue = RequestHeader;
        }

        /// <summary>
        /// Filter, attribute and association selections go to the service as XML strings; the
        /// activity list comes back through the out parameter, separate from the returned result
        /// string.
        /// </summary>
        public string GetMarketingActivityList(string InputFilterXML, string ActivityAttributesXML, string AssociationXML, out string RetMarketingActivityXML)
        {
            string RetObj = null;
            try
            {
                RetObj = this.PlannerServiceObj.GetMarketingActivityList(InputFilterXML, ActivityAttributesXML, AssociationXML, out RetMarketingActivityXML);
                return RetObj;
            }
            catch (Exception Ex)
            {
                throw Ex;
            }
        }

        public string GetMarketingActivity(ulong MarketingActivityID, string ActivityAttributesXML, string AssociationXML, out string ReturnActivityDetailsXML)
        {
            string RetObj = null;

            try
            {
                RetObj = this.PlannerServiceObj.GetMarketingActivity(MarketingActivityID, ActivityAttributesXML, AssociationXML, out ReturnActivityDetailsXML);
                return RetObj;
            }
            catch (Exception Ex)
            {
                throw Ex;
            }
        }

        public string DeleteMarketingActivity(ulong MarketingActivityID)
        {
            string RetObj = null;

            try
            {
                RetObj = this.PlannerServiceObj.DeleteMarketingActivity(MarketingActivityID);
                return RetObj;
            }
            catch (Exception Ex)
            {
                throw Ex;
            }
        }

        /// <summary>
        /// The XML is passed by ref, so whatever the service writes back into it replaces the
        /// caller's string after the call.
        /// </summary>
        public string CreateMarketingActivity(ref string MarketingActivityXML)
        {
            string RetObj = null;

            try
            {
                RetObj = this.PlannerServiceObj.CreateMarketingActivity(ref MarketingActivityXML);
                return RetObj;
            }
            catch (Exception Ex)
            {
                throw Ex;
            }
        }

        public string UpdateMarketingActivity(ref string MarketingActivityXML)
        {
            string RetObj = null;

            try
            {
                RetObj = this.PlannerServiceObj.UpdateMarketingActivity(ref MarketingActivityXML);
                return RetObj;
            }
            catch (Exception Ex)
            {
                throw Ex;
            }
        }

        public string ReleaseUnusedMoney(ref string MarketingActivityXML)
        {
            string RetObj = null;

            try
            {
                RetObj = this.PlannerServiceObj.ReleaseUnusedMoney(ref MarketingActivityXML);
                return RetObj;
            }
            catch (Exception Ex)
            {
                throw Ex;
            }
        }

        public string GetParentMarketingActivity(ulong ChildEntityID, string ActivityAttributesXML, string AssociationXML, out string ReturnParentActDetailsXML)
        {
            string RetObj = null;

            try
            {
                RetObj = this.PlannerServiceObj.GetParentMarketingActivity(ChildEntityID, ActivityAttributesXML, AssociationXML, out ReturnParentActDetailsXML);
                return RetObj;
            }
            catch (Exception Ex)
            {
                throw Ex;
            }
        }

        /// <summary>
        /// NHPath is passed by ref, so the path the service produces comes back to the caller
        /// through it.
        /// </summary>
        public string GetNHPath(string NHName, string NHValue, ref string NHPath)
        {
            string RetObj = null;

            try
            {
                RetObj = this.PlannerServiceObj.GetNHPath(NHName, NHValue, ref NHPath);
                return RetObj;
            }
            catch (Exception Ex)
            {
                throw Ex;
            }
        }

        // Update With no money  
        public string UpdateMarketingActivityEx(ref string MarketingActivityXML)
        {
            string RetObj = null;

            try
            {
                RetObj = this.PlannerServiceObj.UpdateMarketingActivityEx(ref MarketingActivityXML);
                return RetObj;
            }
            catch (Exception Ex)
            {
                throw Ex;
            }
        }

        // Move Activity
        public string MoveActivity(string ActivityID, string DestParentID, string ActivityLevel, string MoveInfoXML)
        {
            string RetObj = null;

            try
            {
                RetObj = this.PlannerServiceObj.MoveActivity(ActivityID, DestParentID, ActivityLevel, MoveInfoXML);
                return RetObj;
            }
            catch (Exception Ex)
            {
                throw Ex;
            }
        }


        /// <summary>
        /// Search criteria go in as XML; the result is written into the ref string, so the caller's
        /// initial value may be replaced.
        /// </summary>
        public string GetMarketingActivity_ATSBreakup(string SearchXML, ref string ReturnActivityXML)
        {
            string RetObj = null;
            try
            {
                RetObj = this.PlannerServiceObj.GetMarketingActivity_ATSBreakup(SearchXML, ref ReturnActivityXML);
                return RetObj;
            }
            catch (Exception Ex)
            {
                throw Ex;
            }
        }

        public string UpdateMarketingActivity_ATS(ref string UpdateActivityXML)
        {
            string RetObj = null;
            try
            {
                RetObj = this.PlannerServiceObj.UpdateMarketingActivity_ATS(ref UpdateActivityXML);
                return RetObj;
            }
            catch (Exception Ex)
            {
                throw Ex;
            }
        }
        /// <summary>
        /// ParentLevel is forwarded as given, and the XML serves as both input and output through
        /// ref.
        /// </summary>
        public string ReleaseMoneyEx(int ParentLevel, ref string XML)
        {
            string RetObj = null;
            try
            {
                // The timeout is set on the shared proxy and never reset, so it also applies to
                // every later call made through this facade instance.
                PlannerServiceObj.Timeout=1200000;
                RetObj = this.PlannerServiceObj.ReleaseMoneyEx(ParentLevel, ref XML);
                return RetObj;
            }
            catch (Exception Ex)
            {
                throw Ex;
            }
        }
        /// <summary>
        /// The ids, field name and new value are forwarded as plain strings, with no parsing or
        /// checking here.
        /// </summary>
        public string BatchUpdateMarketingActivityField(string str_MActivityIds, string str_FieldName, string str_ValueToUpdate)
        {
            string RetObj = null;

            try
            {
                RetObj = this.PlannerServiceObj.BatchUpdateMarketingActivityField(str_MActivityIds, str_FieldName, str_ValueToUpdate);
                return RetObj;
            }
            catch (Exception Ex)
            {
                throw Ex;
            }
        }


    }
}
