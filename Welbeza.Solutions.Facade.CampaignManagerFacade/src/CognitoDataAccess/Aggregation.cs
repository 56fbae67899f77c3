/*
 * Wraps a configured web service proxy so that callers can create, update, delete and query
 * aggregations by exchanging XML strings. The constructor looks up the tenant's service URL,
 * builds the proxy once and attaches a request header from Helper; it throws if no URL is
 * configured. Every public method then follows the same path: it writes a Start profile log entry,
 * either forwards the caller's XML or builds an INPUTXML envelope around escaped IDs, and calls
 * the matching proxy method. It returns the service's error string, or error XML built from a
 * caught exception, and writes an End log entry in finally.
 */
using System;
using System.Security;
using ALICMService = Welbeza.WebServices.ALICMService;
using Welbeza.Solutions.Facade.CampaignManagerFacade.Common;
using Welbeza.Solutions.Facade.CommonFacade;

namespace Welbeza.Solutions.Facade.CampaignManagerFacade.CognitoDataAccess
{
    /// <summary>
    /// Its constructor hands the same four session values to BaseFacade and to the Manager and
    /// Helper it creates, so all of them work for one session, user, tenant and language.
    /// </summary>
    internal class Aggregation : BaseFacade
    {

        private string InstallationDir;
        private string WebServiceUrl;
        private Manager ManagerObj;
        /// <summary>
        /// Used in the constructor to produce the request header that the proxy sends with each
        /// call.
        /// </summary>
        private Helper HelperObj;
        /// <summary>
        /// Created and configured only in the constructor and shared by every method. Each call
        /// therefore goes to the same URL with the same header for the life of the instance.
        /// </summary>
        private ALICMService.ALICMService ALICMWebService;



        public Aggregation(string SessionID, string UserID, string TenantName, string CurrentLanguage)
            : base(SessionID, UserID, TenantName, CurrentLanguage)
        {
            this.InstallationDir = ALSolutionCommon.GetInstallationDir();

            this.ManagerObj = new Manager(SessionID, UserID, TenantName, CurrentLanguage);
            
            // Helper has to exist before the header is requested below. Creating it after that
            // point would fail with a null reference.
            this.HelperObj    = new Helper(SessionID, UserID, TenantName, CurrentLanguage);

            // The URL is resolved per tenant. Two Aggregation instances for different tenants can
            // reach different service endpoints.
            this.WebServiceUrl = Settings.GetCampaignManagerWebserviceUrl(TenantName, Settings.ServiceName.CognitoWebService);

            // An empty or missing URL stops construction with an exception. No instance can exist
            // with an unconfigured proxy.
            if (!string.IsNullOrEmpty(this.WebServiceUrl))
            {
                this.ALICMWebService = new ALICMService.ALICMService();

                // The header is assigned once here, not per call. A change to the session after
                // construction does not reach the proxy.
                this.ALICMWebService.ALICMServiceHeaderValue = HelperObj.GetRequestHeader();

                this.ALICMWebService.Url = this.WebServiceUrl;
            }
            else
            {
                throw new Exception("WebService Url Not Found in web configuration xml");
            }
        }



        /// <summary>
        /// The caller supplies the whole request XML. Because it is passed by ref, any replacement
        /// string the service writes back is visible to the caller after the call.
        /// </summary>
        public string CreateAggregation(ref string InputXML)
        {
            string cErrorXml = null;

            try
            {
                Logger.WriteProfileLog("CreateAggregation", "Start");

                cErrorXml = this.ALICMWebService.CreateAggregation(ref InputXML);

                if (cErrorXml != null)
                {
                    Helper.PrepareErrorXML(cErrorXml, "CreateAggregation");
                }
            }
            catch (Exception ex)
            {
                // Any exception, including a failure inside the proxy call, is turned into error
                // XML and returned. Callers of this method receive an error string rather than an
                // exception.
                cErrorXml = Helper.PrepareExceptionErrorXML(ex, "CreateAggregation");
            }
            finally
            {
                // Running in finally, the End entry is logged on success and on failure alike, so
                // every Start entry gets a matching End.
                Logger.WriteProfileLog("CreateAggregation", "End");
            }
            return cErrorXml;
        }

        /// <summary>
        /// Works like CreateAggregation. The caller's XML is forwarded by ref, and exceptions are
        /// converted into returned error XML.
        /// </summary>
        public string UpdateAggregation(ref string InputXml)
        {
            string cErrorXml = null;

            try
            {
                Logger.WriteProfileLog("UpdateAggregation", "Start");

                cErrorXml = this.ALICMWebService.UpdateAggregation(ref InputXml);

                if (cErrorXml != null)
                {
                    Helper.PrepareErrorXML(cErrorXml, "UpdateAggregation");
                }
            }
            catch (Exception ex)
            {
                cErrorXml = Helper.PrepareExceptionErrorXML(ex, "UpdateAggregation");
            }
            finally
            {
                Logger.WriteProfileLog("UpdateAggregation", "End");
            }
            return cErrorXml;
        }

        /// <summary>
        /// Builds its own request from a single ID, with DELETEDATA as the METHOD value, so callers
        /// do not need to know the envelope layout.
        /// </summary>
        public string DeleteAggregation (string AggregationID)
        {
            string cInputXml = null;
            string cErrorXml = null;
            try
            {
                Logger.WriteProfileLog("DeleteAggregation", "Start");

                // SecurityElement.Escape replaces &, <, >, " and ' with entities, so an ID cannot
                // close the ID element or inject markup. For example, "a<b" is sent as "a&lt;b".
                cInputXml = @"<INPUTXML>
	                                <TRANSACTION>True</TRANSACTION>
	                                <OPERATION>
		                                <OBJECTNAME>ENTITY</OBJECTNAME>
		                                <METHOD>DELETEDATA</METHOD>
		                                <PARAM Name='INPUTXML'>
			                                <AGGREGATION>
				                                <ID>" + SecurityElement.Escape(AggregationID) + @"</ID>
			                                </AGGREGATION>
		                                </PARAM>
	                                </OPERATION>
                                </INPUTXML>";

                // The envelope is held in a local, so anything the service writes back through ref
                // stays inside this method.
                cErrorXml = this.ALICMWebService.DeleteAggregation(ref cInputXml);

                if (cErrorXml != null)
                {
                    Helper.PrepareErrorXML(cErrorXml, "DeleteAggregation");
                }

            }
            catch (Exception ex)
            {
                cErrorXml = Helper.PrepareExceptionErrorXML(ex, "DeleteAggregation");
            }
            finally
            {
                Logger.WriteProfileLog("DeleteAggregation", "End");
            }
            return cErrorXml;
        }

        /// <summary>
        /// Builds a GETDATA envelope around one escaped ID. The service result comes back through
        /// OutputXml, and the return value is the error string.
        /// </summary>
        public string GetAggregationByID(string AggregationID , out string OutputXml)
        {
            string cInputXml = null;
            string cErrorXml = null;
            // The out parameter is set first so that it has a value even if the proxy call throws.
            // In that case callers get null in OutputXml along with the error XML.
            OutputXml = null;
            try
            {
                Logger.WriteProfileLog("GetAggregationByID", "Start");

                cInputXml = @"<INPUTXML>
                                <TRANSACTION>True</TRANSACTION>
                                <OPERATION>
                                    <OBJECTNAME>ENTITY</OBJECTNAME>
                                    <METHOD>GETDATA</METHOD>
                                    <PARAM Name='INPUTXML'>
	                                    <AGGREGATION>
		                                    <ID>" + SecurityElement.Escape(AggregationID) + @"</ID>
	                                    </AGGREGATION>
                                    </PARAM>
                                </OPERATION>
                            </INPUTXML>";
                // The proxy method called here is what separates this request from the SQL lookup
                // below, which sends an identically shaped envelope.
                cErrorXml = this.ALICMWebService.GetAggregationByID(ref cInputXml,
                                                                    out OutputXml);
                if (cErrorXml != null)
                {
                    Helper.PrepareErrorXML(cErrorXml, "GetAggregationByID");
                }
            }
            catch (Exception ex)
            {
                cErrorXml = Helper.PrepareExceptionErrorXML(ex,
                                                            "GetAggregationByID");
            }
            finally
            {
                Logger.WriteProfileLog("GetAggregationByID", "End");
            }
            return cErrorXml;
        }

        /// <summary>
        /// Requests the aggregations under one folder, capped by MaxCount. The folder ID is
        /// escaped, while the count is written as plain digits.
        /// </summary>
        public string GetAggregationList(string ParentFolderID, int MaxCount, out string OutputXml)
        {
            string cInputXml = null;
            string cErrorXml = null;
            OutputXml = null;

            try
            {
                Logger.WriteProfileLog("GetAggregationList", "Start");

                // Negative counts are clamped so that only non-negative numbers reach the service.
                // For example, -5 is sent as <MAXIMUM>0</MAXIMUM>.
                if (MaxCount < 0)
                {
                    MaxCount = 0;
                }

                // After the clamp, MaxCount.ToString() produces only digits, so the MAXIMUM
                // element needs no escaping, unlike FOLDERID.
                cInputXml = @"<INPUTXML>
                                <TRANSACTION>True</TRANSACTION>
                                <OPERATION>
                                    <OBJECTNAME>ENTITY</OBJECTNAME>
                                    <METHOD>GETDATA</METHOD>
                                    <PARAM Name='INPUTXML'>
                                        <AGGREGATION>
                                            <FOLDERID>" + SecurityElement.Escape(ParentFolderID) + @"</FOLDERID>
                                            <MAXIMUM>" + MaxCount.ToString() + @"</MAXIMUM>
                                        </AGGREGATION>
                                    </PARAM>
                                 </OPERATION>
                                </INPUTXML>";

                cErrorXml = this.ALICMWebService.GetAggregationList(ref cInputXml,
                                                                    out OutputXml);

                if (cErrorXml != null)
                {
                    Helper.PrepareErrorXML(cErrorXml, "GetAggregationList");
                }
            }
            catch (Exception ex)
            {
                cErrorXml = Helper.PrepareExceptionErrorXML(ex, "GetAggregationList");
            }
            finally
            {
                Logger.WriteProfileLog("GetAggregationList", "End");
            }
            return cErrorXml;
        }

        /// <summary>
        /// Sends the same GETDATA envelope as GetAggregationByID but calls GetAggregationSQLById.
        /// Its profile log and error labels use the name GetAggregationSQL, so log searches should
        /// use that string.
        /// </summary>
        public string GetAggregationSQLByID(string AggregationID, out string OutputXml)
        {
            string cInputXml = null;
            string cErrorXml = null;
            OutputXml = null;

            try
            {
                Logger.WriteProfileLog("GetAggregationSQL", "Start");

                cInputXml = @"<INPUTXML>
	                            <TRANSACTION>True</TRANSACTION>
	                            <OPERATION>
		                            <OBJECTNAME>ENTITY</OBJECTNAME>
		                            <METHOD>GETDATA</METHOD>
		                            <PARAM Name='INPUTXML'>
			                            <AGGREGATION>
				                            <ID>" + SecurityElement.Escape(AggregationID) + @"</ID>
			                            </AGGREGATION>
		                            </PARAM>
	                            </OPERATION>
                            </INPUTXML>";

                // OutputXml is filled by the service through the out parameter. It stays null if
                // this call throws.
                cErrorXml = this.ALICMWebService.GetAggregationSQLById(ref cInputXml,
                                                                       out OutputXml);
                if (cErrorXml != null)
                {
                    Helper.PrepareErrorXML(cErrorXml, "GetAggregationSQL");
                }
            }
            catch (Exception ex)
            {
                cErrorXml = Helper.PrepareExceptionErrorXML(ex, "GetAggregationSQL");
            }
            finally
            {
                Logger.WriteProfileLog("GetAggregationSQL", "End");
            }
            return cErrorXml;
        }

        /// <summary>
        /// The caller builds the full selection XML. It goes to the proxy's GetAggregationSQL, and
        /// any rewrite the service makes reaches the caller through ref.
        /// </summary>
        public string GetAggregationSQLBySelection(ref string InputXml, out string OutputXml)
        {
            string cErrorXml = null;
            OutputXml = null;

            try
            {
                Logger.WriteProfileLog("GetAggregationSQLBySelection", "Start");

                cErrorXml = this.ALICMWebService.GetAggregationSQL(ref InputXml, 
                                                                    out OutputXml);
                if (cErrorXml != null)
                {
                    Helper.PrepareErrorXML(cErrorXml, "GetAggregationSQLBySelection");
                }
            }
            catch (Exception ex)
            {
                cErrorXml = Helper.PrepareExceptionErrorXML(ex, "GetAggregationSQLBySelection");
            }
            finally
            {
                Logger.WriteProfileLog("GetAggregationSQLBySelection", "End");
            }
            return cErrorXml;
        }

        /// <summary>
        /// Requests the data set of one aggregation. The request adds a query timeout from Settings
        /// and a row cap to the escaped ID.
        /// </summary>
        public string GetAggregationSetByID(string AggregationID, int MaxCount, out string OutputXml)
        {
            string cInputXml = null;
            string cErrorXml = null;
            OutputXml = null;

            try
            {
                Logger.WriteProfileLog("GetAggregationSetByID", "Start");

                // Zero and negative counts both end up as 0. For example, a MaxCount of -3 is sent
                // as <MAXIMUM>0</MAXIMUM>, the same as a MaxCount of 0.
                if (MaxCount <= 0)
                {
                    MaxCount = 0;
                }

                // TIMEOUT is read from Settings.QueryTimeOut on every call. A change to that
                // setting affects the next request without rebuilding this object.
                cInputXml = @"<INPUTXML>
	                            <TRANSACTION>True</TRANSACTION>
	                            <OPERATION>
		                            <OBJECTNAME>ENTITY</OBJECTNAME>
		                            <METHOD>GETDATA</METHOD>
		                            <PARAM Name='INPUTXML'>
			                            <AGGREGATION>
				                            <ID>" + SecurityElement.Escape(AggregationID) + @"</ID>
				                            <TIMEOUT>" + Settings.QueryTimeOut.ToString() + @"</TIMEOUT>
				                            <MAXIMUM>" + MaxCount.ToString() + @"</MAXIMUM>
			                            </AGGREGATION>
		                            </PARAM>
	                            </OPERATION>
                            </INPUTXML>";

                cErrorXml = this.ALICMWebService.GetAggregationSetByID(ref cInputXml,
                                                                       out OutputXml);
                if (cErrorXml != null)
                {
                    Helper.PrepareErrorXML(cErrorXml, "GetAggregationSetByID");
                }
            }
            catch (Exception ex)
            {
                cErrorXml = Helper.PrepareExceptionErrorXML(ex, "GetAggregationSetByID");
            }
            finally
            {
                Logger.WriteProfileLog("GetAggregationSetByID", "End");
            }
            return cErrorXml;

        }

        /// <summary>
        /// Same shape as GetAggregationSQLBySelection. The caller-built XML goes by ref to
        /// GetAggregationSetBySelection, and the result set returns through OutputXml.
        /// </summary>
        public string GetAggregationSetBySelection(ref string InputXml, out string OutputXml)
        {
            string cErrorXml = null;
            OutputXml = null;

            try
            {
                Logger.WriteProfileLog("GetAggregationSetBySelection", "Start");

                cErrorXml = this.ALICMWebService.GetAggregationSetBySelection(ref InputXml,
                                                                               out OutputXml);
                if (cErrorXml != null)
                {
                    Helper.PrepareErrorXML(cErrorXml, "GetAggregationSetBySelection");
                }
            }
            catch (Exception ex)
            {
                // As in the other methods, a failing proxy call leaves OutputXml null and returns
                // the exception converted to error XML.
                cErrorXml = Helper.PrepareExceptionErrorXML(ex, "GetAggregationSetBySelection");
            }
            finally
            {
                Logger.WriteProfileLog("GetAggregationSetBySelection", "End");
            }
            return cErrorXml;

        }

    }

}
