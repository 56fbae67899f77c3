/*
 * Wraps a configured proxy for a remote campaign web service so callers get warehouse and customer
 * database metadata through one uniform pattern. The constructor looks up the tenant's service URL
 * and attaches a request header built by a helper. It throws if no URL is configured, so every
 * later call has a ready proxy. Each public method clears its out values, writes a start profile
 * log, calls the matching proxy operation, and writes an end log in a finally block. The returned
 * string is null on success and otherwise carries the service's error text or an error built from
 * a caught exception. The lookup methods that take an argument first wrap it in an escaped
 * INPUTXML request.
 */
using System;
using Welbeza.Solutions.Facade.CommonFacade;
using Welbeza.WebServices.ALICMService;
using Welbeza.Solutions.Facade.CampaignManagerFacade.Common;
using System.Data.SqlClient;

namespace Welbeza.Solutions.Facade.CampaignManagerFacade.CognitoDataAccess
{
    /// <summary>
    /// Declared without an access modifier, so it is internal to its assembly. The session, user,
    /// tenant and language values go to the BaseFacade constructor before this constructor body
    /// runs.
    /// </summary>
    class DatawareHouse : BaseFacade
    {
        string InstallationDir;
        string WebServiceUrl;
        /// <summary>
        /// Built with the same four session values as the base class, and used here only to produce
        /// the request header sent with every proxy call.
        /// </summary>
        Helper HelperObj;
        /// <summary>
        /// Assigned once in the constructor and shared by all methods. None of them checks it for
        /// null, which holds because the constructor throws instead of leaving it unset.
        /// </summary>
        ALICMService ALICMWebService;

        /// <summary>
        /// Fails fast: an instance either has a proxy with its URL and header in place or is never
        /// created.
        /// </summary>
        public DatawareHouse(string SessionID, string UserID, string TenantName, string CurrentLanguage)
            :base(SessionID,UserID,TenantName,CurrentLanguage)
        {           
            InstallationDir = ALSolutionCommon.GetInstallationDir();
            HelperObj=new Helper(SessionID,UserID,TenantName,CurrentLanguage);

            // The URL is looked up per tenant, so instances for different tenants can talk to
            // different service endpoints.
            WebServiceUrl =Settings.GetCampaignManagerWebserviceUrl(TenantName, Settings.ServiceName.CognitoWebService);
            if (!string.IsNullOrEmpty(WebServiceUrl))
            {
                ALICMWebService = new ALICMService();
                // Header and URL are set before any method can run, so every request carries the
                // session header and goes to the tenant's endpoint.
                ALICMWebService.ALICMServiceHeaderValue = HelperObj.GetRequestHeader();
                ALICMWebService.Url = WebServiceUrl;
            }
            else
            {
                // A missing or empty URL is treated as a configuration error and surfaces as an
                // exception from construction rather than as an error string.
                throw (new Exception("WebService Url Not Found in web configuration xml"));
            }
        }
        /// <summary>
        /// Returns null when the service reports no error, with the connection string in the out
        /// value. Otherwise it returns the error text, and the out value may be null.
        /// </summary>
        public string GetWareHouseConnectionString(out string CampaignDataConnectionString)
        {
            string sErrorString = null;

            // Assigned before the try because C# requires an out parameter to be set on every
            // path. That includes the catch path taken when the proxy throws before it could
            // assign the value. The same step opens each method below.
            CampaignDataConnectionString = null;
            try
            {
                Logger.WriteProfileLog("GetWareHouseConnectionString", "Start");

                // The service returns its own error string and fills the out value. A non-null
                // string is passed on to the caller as returned, after the helper is called with
                // it and the operation name.
                sErrorString = ALICMWebService.GetCampaignDataConnectionString(out CampaignDataConnectionString);
                if (sErrorString != null)
                {
                    Helper.PrepareErrorXML(sErrorString, "GetWareHouseConnectionString");
                }
            }
            catch (Exception Ex)
            {
                // Any exception raised inside the try, such as a failed web request, is turned
                // into a returned error string, so callers check the return value instead of
                // catching.
                sErrorString = Helper.PrepareExceptionErrorXML(Ex, "GetMetaDataConnection");
            }
            finally
            {
                // Runs on success, on a service error and on a caught exception, so each Start
                // entry gets a matching End entry.
                Logger.WriteProfileLog("GetWareHouseConnectionString", "End");
            }

            return sErrorString;
        }

        /// <summary>
        /// Same pattern as above; on success the out value holds the primary table name reported by
        /// the service.
        /// </summary>
        public string GetPrimaryTable(out string PrimaryTableName)
        {
            string sErrorString = null;

            PrimaryTableName = null;
            try
            {
                Logger.WriteProfileLog("GetPrimaryTable", "Start");

                sErrorString = ALICMWebService.GetPrimaryTable(out PrimaryTableName);
                if (sErrorString != null)
                {
                    Helper.PrepareErrorXML(sErrorString, "GetPrimaryTable");
                }
            }
            catch (Exception Ex)
            {
                sErrorString = Helper.PrepareExceptionErrorXML(Ex, "GetPrimaryTable");
            }
            finally
            {
                Logger.WriteProfileLog("GetPrimaryTable", "End");
            }

            return sErrorString;
        }

        /// <summary>
        /// On success the out value holds the primary column name reported by the service, under
        /// the same null-on-success contract.
        /// </summary>
        public string GetPrimaryColumn(out string PrimaryColumnName)
        {
            string sErrorString = null;

            PrimaryColumnName = null;
            try
            {
                Logger.WriteProfileLog("GetPrimaryColumn", "Start");

                sErrorString = ALICMWebService.GetPrimaryColumn(out PrimaryColumnName);
                if (sErrorString != null)
                {
                    Helper.PrepareErrorXML(sErrorString, "GetPrimaryColumn");
                }
            }
            catch (Exception Ex)
            {
                sErrorString = Helper.PrepareExceptionErrorXML(Ex, "GetPrimaryColumn");
            }
            finally
            {
                Logger.WriteProfileLog("GetPrimaryColumn", "End");
            }

            return sErrorString;
        }

        /// <summary>
        /// On success the out value holds the warehouse connection name. As elsewhere, a non-null
        /// return means the out value should not be relied on.
        /// </summary>
        public string GetWareHouseConnectionName(out string WareHouseConnectionName)
        {
            string sErrorString = null;

            WareHouseConnectionName = null;
            try
            {
                Logger.WriteProfileLog("GetWareHouseConnectionName", "Start");

                sErrorString = ALICMWebService.GetWareHouseConnectionName(out WareHouseConnectionName);
                if (sErrorString != null)
                {
                    Helper.PrepareErrorXML(sErrorString, "GetWareHouseConnectionName");
                }
            }
            catch (Exception Ex)
            {
                sErrorString = Helper.PrepareExceptionErrorXML(Ex, "GetWareHouseConnection");
            }
            finally
            {
                Logger.WriteProfileLog("GetWareHouseConnectionName", "End");
            }

            return sErrorString;
        }

        /// <summary>
        /// Lists source tables under a folder. The folder ID is the only input, and the service's
        /// XML answer comes back through OutputXml.
        /// </summary>
        public string GetWareHouseSourceTables(string ParentFolderID, out string OutputXml)
        {
            string sErrorString = null;
            // Passed by reference to the proxy, so the service may rewrite it, but the rewritten
            // request stays local and is not returned to the caller.
            string InputXml = null;

            OutputXml = null;
            try
            {
                Logger.WriteProfileLog("GetWareHouseSourceTables", "Start");

                // SecurityElement.Escape replaces the five XML special characters with entities,
                // so an ID such as A&B is sent as A&amp;B and cannot break the request structure.
                // A null ID makes Escape return null, which concatenates as an empty PARENTID
                // element.
                InputXml = @"<INPUTXML>
	                            <TRANSACTION>True</TRANSACTION>
	                            <OPERATION>
		                            <OBJECTNAME>ENTITY</OBJECTNAME>
		                            <METHOD>GETDATA</METHOD>
		                            <PARAM Name='INPUTXML'>
			                            <SOURCETABLE>
				                            <PARENTID>" + System.Security.SecurityElement.Escape(ParentFolderID) + @"</PARENTID>
			                            </SOURCETABLE>
		                            </PARAM>
	                            </OPERATION>
                            </INPUTXML>";

                // If the service reports an error, OutputXml holds whatever the proxy assigned, so
                // callers should test the return value before reading it.
                sErrorString = ALICMWebService.GetWareHouseSourceTables(ref InputXml, out OutputXml);
                if (sErrorString != null)
                {
                    Helper.PrepareErrorXML(sErrorString, "GetWareHouseSourceTables");
                }
            }
            catch (Exception Ex)
            {
                sErrorString = Helper.PrepareExceptionErrorXML(Ex, "GetWareHouseSourceTables");
            }
            finally
            {
                Logger.WriteProfileLog("GetWareHouseSourceTables", "End");
            }

            return sErrorString;
        }

        /// <summary>
        /// Same flow as the source tables lookup. It differs only in the element wrapping PARENTID
        /// and in the proxy operation called.
        /// </summary>
        public string GetWareHouseSourceHierarchy(string ParentFolderID, out string OutputXml)
        {
            string sErrorString = null;
            string InputXml = null;

            OutputXml = null;
            try
            {
                Logger.WriteProfileLog("GetWareHouseSourceHierarchy", "Start");

                // Only the SOURCEHIERARCHY wrapper differs from the source tables request, and the
                // escaping rules are the same.
                InputXml = @"<INPUTXML>
	                            <TRANSACTION>True</TRANSACTION>
	                            <OPERATION>
		                            <OBJECTNAME>ENTITY</OBJECTNAME>
		                            <METHOD>GETDATA</METHOD>
		                            <PARAM Name='INPUTXML'>
			                            <SOURCEHIERARCHY>
				                            <PARENTID>" + System.Security.SecurityElement.Escape(ParentFolderID) + @"</PARENTID>
			                            </SOURCEHIERARCHY>
		                            </PARAM>
	                            </OPERATION>
                            </INPUTXML>";

                sErrorString = ALICMWebService.GetWareHouseSourceHierarchy(ref InputXml, out OutputXml);
                if (sErrorString != null)
                {
                    Helper.PrepareErrorXML(sErrorString, "GetWareHouseSourceHierarchy");
                }
            }
            catch (Exception Ex)
            {
                sErrorString = Helper.PrepareExceptionErrorXML(Ex, "GetWareHouseSourceHierarchy");
            }
            finally
            {
                Logger.WriteProfileLog("GetWareHouseSourceHierarchy", "End");
            }

            return sErrorString;
        }

        /// <summary>
        /// Keyed by table name instead of a folder ID. The name is escaped into TABLENAME the same
        /// way, so a name like A&lt;B arrives as A&amp;lt;B.
        /// </summary>
        public string GetWareHouseSourceTableColumns(string TableName, out string OutputXml)
        {
            string sErrorString = null;
            string InputXml = null;

            OutputXml = null;
            try
            {
                Logger.WriteProfileLog("GetWareHouseSourceTableColumns", "Start");

                InputXml = @"<INPUTXML>
	                            <TRANSACTION>True</TRANSACTION>
	                            <OPERATION>
		                            <OBJECTNAME>ENTITY</OBJECTNAME>
		                            <METHOD>GETDATA</METHOD>
		                            <PARAM Name='INPUTXML'>
			                            <SOURCECOLUMN>
				                            <TABLENAME>" + System.Security.SecurityElement.Escape(TableName) + @"</TABLENAME>
			                            </SOURCECOLUMN>
		                            </PARAM>
	                            </OPERATION>
                            </INPUTXML>";

                sErrorString = ALICMWebService.GetWareHouseSourceTableColumns(ref InputXml, out OutputXml);
                if (sErrorString != null)
                {
                    Helper.PrepareErrorXML(sErrorString, "GetWareHouseSourceTableColumns");
                }
            }
            catch (Exception Ex)
            {
                sErrorString = Helper.PrepareExceptionErrorXML(Ex, "GetWareHouseSourceTableColumns");
            }
            finally
            {
                Logger.WriteProfileLog("GetWareHouseSourceTableColumns", "End");
            }

            return sErrorString;
        }

        /// <summary>
        /// Keyed by column ID, which is escaped into an ID element inside COLUMN. The service's
        /// translations come back as XML through OutputXml.
        /// </summary>
        public string GetDataColumnTranslations(string ColumnID, out string OutputXml)
        {
            string sErrorString = null;
            string InputXml = null;

            OutputXml = null;
            try
            {
                Logger.WriteProfileLog("GetDataColumnTranslations", "Start");

                // This literal ends with a newline and indentation after the closing INPUTXML tag.
                // That is whitespace after the root element and does not change the request
                // content.
                InputXml = @"<INPUTXML>
	                            <TRANSACTION>True</TRANSACTION>
	                            <OPERATION>
		                            <OBJECTNAME>ENTITY</OBJECTNAME>
		                            <METHOD>GETDATA</METHOD>
		                            <PARAM Name='INPUTXML'>
			                            <COLUMN>
				                            <ID>" + System.Security.SecurityElement.Escape(ColumnID) + @"</ID>
			                            </COLUMN>
		                            </PARAM>
	                            </OPERATION>
                            </INPUTXML>
                            ";

                sErrorString = ALICMWebService.GetDataColumnTranslations(ref InputXml, out OutputXml);
                if (sErrorString != null)
                {
                    Helper.PrepareErrorXML(sErrorString, "GetDataColumnTranslations");
                }
            }
            catch (Exception Ex)
            {
                sErrorString = Helper.PrepareExceptionErrorXML(Ex, "GetDataColumnTranslations");
            }
            finally
            {
                Logger.WriteProfileLog("GetDataColumnTranslations", "End");
            }

            return sErrorString;
        }

        /// <summary>
        /// Takes no input. The service returns the default audience hierarchy as XML through
        /// OutputXml, with the same null-on-success contract.
        /// </summary>
        public string GetDefaultAudienceHierarchy(out string OutputXml)
        {
            string sErrorString = null;

            OutputXml = null;
            try
            {
                Logger.WriteProfileLog("GetDefaultAudienceHierarchy", "Start");

                sErrorString = ALICMWebService.GetDefaultAudienceHierarchy(out OutputXml);
                if (sErrorString != null)
                {
                    Helper.PrepareErrorXML(sErrorString, "GetDefaultAudienceHierarchy");
                }
            }
            catch (Exception Ex)
            {
                sErrorString = Helper.PrepareExceptionErrorXML(Ex, "GetDefaultAudienceHierarchy");
            }
            finally
            {
                Logger.WriteProfileLog("GetDefaultAudienceHierarchy", "End");
            }

            return sErrorString;
        }

        /// <summary>
        /// The method name differs from the proxy operation and from the log and error labels,
        /// which all use GetCustomerDBConnectionString. Search the profile log under that name.
        /// </summary>
        public string GetCustDBConnectionString(out string CustomerDBConnectionString)
        {
            string sErrorString = null;

            CustomerDBConnectionString = null;
            try
            {
                Logger.WriteProfileLog("GetCustomerDBConnectionString", "Start");

                sErrorString = ALICMWebService.GetCustomerDBConnectionString(out CustomerDBConnectionString);
                if (sErrorString != null)
                {
                    Helper.PrepareErrorXML(sErrorString, "GetCustomerDBConnectionString");
                }
            }
            catch (Exception Ex)
            {
                sErrorString = Helper.PrepareExceptionErrorXML(Ex, "GetCustomerDBConnectionString");
            }
            finally
            {
                Logger.WriteProfileLog("GetCustomerDBConnectionString", "End");
            }

            return sErrorString;
        }

        /// <summary>
        /// The table name is passed to the proxy as a plain argument, not inside an XML request, so
        /// no escaping is applied here.
        /// </summary>
        public string GetCustomerTableDisplayName(string CoustomerTableName, out string CustomerTableDisplayName)
        {
            string sErrorString = null;

            CustomerTableDisplayName = null;
            try
            {
                Logger.WriteProfileLog("GetCustomerTableDisplayName", "Start");

                sErrorString = ALICMWebService.GetCustomerTableDisplayName(CoustomerTableName, out CustomerTableDisplayName);
                if (sErrorString != null)
                {
                    Helper.PrepareErrorXML(sErrorString, "GetCustomerTableDisplayName");
                }
            }
            catch (Exception Ex)
            {
                sErrorString = Helper.PrepareExceptionErrorXML(Ex, "GetCustomerTableDisplayName");
            }
            finally
            {
                Logger.WriteProfileLog("GetCustomerTableDisplayName", "End");
            }

            return sErrorString;
        }
    }
}
