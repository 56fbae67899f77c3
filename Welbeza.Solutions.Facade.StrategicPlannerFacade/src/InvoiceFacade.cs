/*
 * Wraps an ALStrategicPlannerWS web-service proxy so callers can create, delete, fetch, list,
 * update and reconcile invoices. Each constructor builds a service header from the session, user,
 * tenant and language values, looks up the service URL with GetWebServiceURL, and attaches the
 * header to the proxy, so every later call carries that identity. The invoice methods pass their
 * arguments straight to the proxy method of the same name and return its message string. Ref and
 * out XML strings carry the service's output back to the caller. Only CreateInvoice does work
 * first: it reads three fiscal settings from the solution configuration file and sends them as a
 * CONFIGURATION fragment along with the invoice.
 */
using System;
using System.Text;
using System.Web;
using System.Web.Services;
using System.Xml.Xsl;
using Welbeza.WebServices.ALStrategicPlannerWS;
using Welbeza.Solutions.Facade.NotificationFacade;
using Welbeza.Solutions.Facade.ResourceManagementFacade;
using Welbeza.Solutions.Facade.CommonFacade;
using Welbeza.Solutions.Facade.CurrencyConversionFacade;
using infra = Welbeza.Solutions.Facade.InfrastructureFacade;
using Welbeza.Solutions.Facade.UGMFacade;
using System.Xml.XPath;
using Welbeza.Solutions.Facade.StrategicPlannerFacade;


namespace Welbeza.Solutions.Facade.StrategicPlannerFacade
{
    public class InvoiceFacade : BaseFacade
    {
        /// <summary>
        /// Every invoice method uses this one proxy. Its Url and header are set only in the
        /// constructors, so all calls from one instance go to the same endpoint with the same
        /// identity.
        /// </summary>
        private ALStrategicPlannerWS PlannerServiceObj;
        private ALServiceHeader RequestHeader;
        /// <summary>
        /// Null when GetWebServiceURL returns null, and in that case the proxy keeps its default
        /// Url.
        /// </summary>
        private string PlannerWSURL;
        public InvoiceFacade(String SessionID, String UserID, String TenantName, String CurrentLanguage)
            : base(SessionID, UserID, TenantName, CurrentLanguage)
        {
            //Insert ALServiceHeader with Tenant Info for the webservice
            RequestHeader = new ALServiceHeader();
            // Convert.ToUInt64 returns 0 for a null string. It throws FormatException for
            // non-numeric text and OverflowException for negative or too large values, so bad IDs
            // stop construction before any service call.
            RequestHeader.SessionID = Convert.ToUInt64(SessionID);
            RequestHeader.UserID = Convert.ToUInt64(UserID);
            RequestHeader.TenantName = TenantName;
            RequestHeader.Language = CurrentLanguage;
            PlannerWSURL = GetWebServiceURL("ALStrategicPlannerWS");
            PlannerServiceObj = new ALStrategicPlannerWS();
            // Only a non-null URL replaces the proxy's own default address.
            if (PlannerWSURL != null)
            {
                PlannerServiceObj.Url = PlannerWSURL;
            }
            // The header is attached to the same proxy object that every invoice method calls, so
            // no method sets it again.
            PlannerServiceObj.ALServiceHeaderValue = RequestHeader;
        }

        /// <summary>
        /// Does the same setup as the four-argument constructor and also passes SolutionName to the
        /// base. CreateInvoice uses SolutionName to find its configuration file.
        /// </summary>
        public InvoiceFacade(String SessionID, String UserID, String TenantName, String CurrentLanguage, String SolutionName)
            : base(SessionID, UserID, TenantName, CurrentLanguage, SolutionName)
        {
            //Insert ALServiceHeader with Tenant Info for the webservice
            RequestHeader = new ALServiceHeader();
            RequestHeader.SessionID = Convert.ToUInt64(SessionID);
            RequestHeader.UserID = Convert.ToUInt64(UserID);
            RequestHeader.TenantName = TenantName;
            RequestHeader.Language = CurrentLanguage;

            PlannerWSURL = GetWebServiceURL("ALStrategicPlannerWS");
            PlannerServiceObj = new ALStrategicPlannerWS();
            if (PlannerWSURL != null)
            {
                PlannerServiceObj.Url = PlannerWSURL;
            }
            PlannerServiceObj.ALServiceHeaderValue = RequestHeader;
        }

        /// <summary>
        /// Creates the Invoice
        /// </summary>
        /// <param name="InvoiceXML"></param>
        /// <returns></returns>
        public string CreateInvoice(ref string InvoiceXML)
        {
            String returnMessage = null;
            string strSolutionConfigXMLPath = null;

            StringBuilder sbSolutionLookUpAttributeXML = null;
            XPathDocument xpdoc = null;
            XPathNavigator nvConfiguration = null;
            XPathNavigator nvRoot = null;
            StrategicPlanner_Helper oStrategicPlannerHelper = null;

            try
            {
                // The helper is built from this facade's session values and is used here only to
                // resolve the path of the SolutionConfiguration file for SolutionName.
                oStrategicPlannerHelper = new StrategicPlanner_Helper(SessionID, UserID, TenantName, CurrentLanguage, SolutionName);
                strSolutionConfigXMLPath = oStrategicPlannerHelper.GetConfigurationXMLPath(SolutionName, "", "SolutionConfiguration");
                sbSolutionLookUpAttributeXML = new StringBuilder(1000);

                // XPathDocument loads the whole file at once. A missing or malformed file throws
                // here, and the exception reaches the caller.
                xpdoc = new XPathDocument(strSolutionConfigXMLPath);
                nvConfiguration = xpdoc.CreateNavigator();
                // Later lookups are relative to the SolutionConfiguration root element. If that
                // element is absent, the navigator becomes null and the next SelectSingleNode call
                // throws.
                nvConfiguration = nvConfiguration.SelectSingleNode("SolutionConfiguration");
                sbSolutionLookUpAttributeXML.Append("<CONFIGURATION>");
                // The three elements are copied with their own tags through OuterXml, in this
                // fixed order. For example, the result is
                // <CONFIGURATION><FISCALYEARREQUIRED>…</FISCALYEARREQUIRED><FISCALMONTH>…</FISCALMONTH><FISCALMONTHFORPREVIOUSYEAR>…</FISCALMONTHFORPREVIOUSYEAR></CONFIGURATION>.
                // If an element is missing, the navigator is null and reading OuterXml throws.
                nvRoot = nvConfiguration.SelectSingleNode("FISCALYEARREQUIRED");
                sbSolutionLookUpAttributeXML.Append(nvRoot.OuterXml);
                nvRoot = nvConfiguration.SelectSingleNode("FISCALMONTH");
                sbSolutionLookUpAttributeXML.Append(nvRoot.OuterXml);
                nvRoot = nvConfiguration.SelectSingleNode("FISCALMONTHFORPREVIOUSYEAR");
                sbSolutionLookUpAttributeXML.Append(nvRoot.OuterXml);
                sbSolutionLookUpAttributeXML.Append("</CONFIGURATION>");
                // InvoiceXML is passed by ref, so the caller's string is replaced with whatever
                // the service writes back into it.
                returnMessage = PlannerServiceObj.CreateInvoice(ref InvoiceXML, sbSolutionLookUpAttributeXML.ToString());
                return returnMessage;
            }
            catch (Exception generalException)
            {
                throw generalException;
            }
        }

        /// <summary>
        /// Deletes the Invoice
        /// </summary>
        /// <param name="InvoiceID"></param>
        /// <returns></returns>
        public string DeleteInvoice(ulong InvoiceID)
        {
            String returnMessage = null;
            try
            {
                // No check is made on InvoiceID here, so any value, including 0, goes to the
                // service as it is.
                returnMessage = PlannerServiceObj.DeleteInvoice(InvoiceID);
                return returnMessage;
            }
            catch (Exception generalException)
            {
                throw generalException;
            }
        }

        /// <summary>
        /// Gets the Invoice Details
        /// </summary>
        /// <param name="SourceEntityID"></param>
        /// <param name="InvoiceAttributesXML"></param>
        /// <param name="AssociationListXML"></param>
        /// <param name="ReturnInvoiceDetailsXML"></param>
        /// <returns></returns>
        public string GetInvoice(ulong SourceEntityID, string InvoiceAttributesXML, string AssociationListXML, out string ReturnInvoiceDetailsXML)
        {
            String returnMessage = null;
            try
            {
                // The proxy assigns ReturnInvoiceDetailsXML through its out parameter. If the call
                // throws, the caller gets the exception instead of a result.
                returnMessage = PlannerServiceObj.GetInvoice(SourceEntityID, InvoiceAttributesXML, AssociationListXML, out ReturnInvoiceDetailsXML);
                return returnMessage;
            }
            catch (Exception generalException)
            {
                throw generalException;
            }
        }

        /// <summary>
        /// Gets the list of Invoices
        /// </summary>
        /// <param name="InputFilterXML"></param>
        /// <param name="InvoiceAttributesXML"></param>
        /// <param name="AssociationListXML"></param>
        /// <param name="ReturnInvoiceListXML"></param>
        /// <returns></returns>
        public string GetInvoiceList(string InputFilterXML, string InvoiceAttributesXML, string AssociationListXML, out string ReturnInvoiceListXML)
        {
            String returnMessage = null;
            try
            {
                // This facade does no parsing or filtering of its own. The filter, attribute and
                // association XML strings are forwarded unchanged.
                returnMessage = PlannerServiceObj.GetInvoiceList(InputFilterXML, InvoiceAttributesXML, AssociationListXML, out ReturnInvoiceListXML);
                return returnMessage;
            }
            catch (Exception generalException)
            {
                throw generalException;
            }
        }

        /// <summary>
        /// Updates the Invoice Details
        /// </summary>
        /// <param name="InvoiceXML"></param>
        /// <returns></returns>
        public string UpdateInvoice(ref string InvoiceXML)
        {
            String returnMessage = null;
            try
            {
                // Unlike CreateInvoice, no configuration fragment is sent, only the invoice XML,
                // which comes back through the ref parameter.
                returnMessage = PlannerServiceObj.UpdateInvoice(ref InvoiceXML);
                return returnMessage;
            }
            catch (Exception generalException)
            {
                throw generalException;
            }
        }


        /// <summary>
        /// This will reconcile the batch of invoices
        /// </summary>
        /// <param name="InvoicesXML"></param>
        /// <returns></returns>
        public string ReconcileBatch(ref string InvoicesXML)
        {
            String returnMessage = null;
            try
            {
                // The whole batch goes in one call, and InvoicesXML is replaced by the ref value
                // the proxy returns.
                returnMessage = PlannerServiceObj.ReconcileBatch(ref InvoicesXML);
                return returnMessage;
            }
            catch (Exception generalException)
            {
                throw generalException;
            }
        }

        /// <summary>
        /// This will get the Invoice of work-order/notification.
        /// </summary>
        /// <param name="FilterXML"></param>
        /// <param name="InvoicesXML"></param>
        /// <returns></returns>
        public string GetInvoiceEx(string FilterXML, out string InvoicesXML)
        {
            String returnMessage = null;
            try
            {
                // InvoicesXML is filled only through the proxy's out parameter. FilterXML is
                // forwarded unchanged.
                returnMessage = PlannerServiceObj.GetInvoiceEx(FilterXML,out InvoicesXML);
                return returnMessage;
            }
            catch (Exception generalException)
            {
                throw generalException;
            }
        }
    }
}
