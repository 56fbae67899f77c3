/*
 * Wraps the segmentation operations of the ALICMService web service for one tenant session. The
 * constructor resolves the tenant's service address through
 * Settings.GetCampaignManagerWebserviceUrl and builds a single proxy, carrying the request header
 * from Helper, which every method then reuses. Each method logs a Start profile entry and calls
 * the matching service operation. It either passes the caller's XML straight through or first
 * builds a request document around an escaped segment or folder ID. It logs End in a finally
 * block. A null return means success, a non-null string is error text from the service, and an
 * exception thrown inside the try is replaced by an error string from
 * Helper.PrepareExceptionErrorXML.
 */
namespace Welbeza.Solutions.Facade.CampaignManagerFacade.CognitoDataAccess
{
    using Welbeza.Solutions.Facade.CampaignManagerFacade.Common;
    using Welbeza.Solutions.Facade.CommonFacade;
    using Welbeza.WebServices.ALICMService;
    using System;
    using System.Security;

    internal class Segment : BaseFacade
    {
        // Fields
        private ALICMService ALICMWebService;
        /// <summary>
        /// Built from the same session values as the base class; in this class it is used only to
        /// produce the request header for the proxy.
        /// </summary>
        private Helper HelperObj;
        private string InstallationDir;
        /// <summary>
        /// Tenant-specific address resolved once at construction and assigned to the proxy's Url.
        /// </summary>
        private string WebServiceUrl;

        // Methods
        public Segment(string SessionID, string UserID, string TenantName, string CurrentLanguage) : base(SessionID, UserID, TenantName, CurrentLanguage)
        {
            this.InstallationDir = ALSolutionCommon.GetInstallationDir();
            this.HelperObj = new Helper(SessionID, UserID, TenantName, CurrentLanguage);
            // Settings keeps the parsed configuration of the last tenant it loaded. Repeated
            // constructions for the same tenant, with no other tenant in between, therefore reuse
            // it without reading the tenant XML again. A missing or incomplete configuration
            // throws from inside this call, before the check below.
            this.WebServiceUrl = Settings.GetCampaignManagerWebserviceUrl(TenantName, Settings.ServiceName.CognitoWebService);
            // Without an address the object would be unusable. Construction fails here instead of
            // leaving ALICMWebService null for every later method to dereference.
            if (!string.IsNullOrEmpty(this.WebServiceUrl))
            {
                this.ALICMWebService = new ALICMService();
                // Every method below reuses this one proxy, so the header set here goes with all
                // of their calls.
                this.ALICMWebService.ALICMServiceHeaderValue = this.HelperObj.GetRequestHeader();
                this.ALICMWebService.Url = this.WebServiceUrl;
            }
            else
            {
                throw new Exception("WebService Url Not Found in web configuration xml");
            }
        }

        /// <summary>
        /// The caller's XML is sent as given. Because it is passed by ref, whatever the service
        /// writes back replaces the caller's string.
        /// </summary>
        public string CreateSegmentation(ref string InputXml)
        {
            string str = null;
            try
            {
                Logger.WriteProfileLog("CreateSegmentation", "Start");
                str = this.ALICMWebService.CreateSegmentation(ref InputXml);
                // A non-null result is error text from the service. It is handed to
                // Helper.PrepareErrorXML and then returned to the caller as the same string.
                if (str != null)
                {
                    Helper.PrepareErrorXML(str, "CreateSegmentation");
                }
            }
            catch (Exception exception)
            {
                // Any exception inside the try, including one from the Start log call, becomes the
                // return value instead of propagating. Callers therefore test the returned string
                // instead of catching.
                str = Helper.PrepareExceptionErrorXML(exception, "CreateSegmentation");
            }
            finally
            {
                // Runs on every path, so each Start entry gets a matching End even after an
                // exception.
                Logger.WriteProfileLog("CreateSegmentation", "End");
            }
            return str;
        }

        public string DeleteSegmentation(string SegmentID)
        {
            string str = null;
            string inputXML = null;
            try
            {
                Logger.WriteProfileLog("DeleteSegmentation", "Start");
                // SecurityElement.Escape replaces &, <, >, double and single quotes with entity
                // references. An ID such as a<b is therefore sent as a&lt;b and cannot break the
                // request document. A null ID escapes to null, and the concatenation leaves an
                // empty ID element.
                inputXML = "<INPUTXML>\r\n\t                                <TRANSACTION>True</TRANSACTION>\r\n\t                                <OPERATION>\r\n\t\t                                <OBJECTNAME>ENTITY</OBJECTNAME>\r\n\t\t                                <METHOD>DELETEDATA</METHOD>\r\n\t\t                                <PARAM Name='INPUTXML'>\r\n\t\t\t                                <SEGMENT>\r\n\t\t\t\t                                <ID>" + SecurityElement.Escape(SegmentID) + "</ID>\r\n\t\t\t                                </SEGMENT>\r\n\t\t                                </PARAM>\r\n\t                                </OPERATION>\r\n                                </INPUTXML>";
                // The by-ref request is a local, so nothing the service writes back reaches the
                // caller.
                str = this.ALICMWebService.DeleteSegmentation(ref inputXML);
                if (str != null)
                {
                    // A segment that is already gone counts as deleted: the error is dropped and
                    // null is returned. Deleting the same ID twice therefore succeeds both times,
                    // and any error text containing this marker is treated the same way.
                    if (str.Contains("SEGMENT_DOES_NOT_EXIST"))
                    {
                        str = null;
                    }
                    else
                    {
                        Helper.PrepareErrorXML(str, "DeleteSegmentation");
                    }
                }
            }
            catch (Exception exception)
            {
                str = Helper.PrepareExceptionErrorXML(exception, "DeleteSegmentation");
            }
            finally
            {
                Logger.WriteProfileLog("DeleteSegmentation", "End");
            }
            return str;
        }

        public string GetSegmentByID(string SegmentID, out string OutputXml)
        {
            string str = null;
            string inputXML = null;
            // An out parameter must be assigned on every path, including the catch path where the
            // service call threw before setting it. Callers then receive null output together with
            // the error string.
            OutputXml = null;
            try
            {
                Logger.WriteProfileLog("GetSegmentByID", "Start");
                // Same request shape as in DeleteSegmentation, but with METHOD set to GETDATA; the
                // escaped ID is the only input.
                inputXML = "<INPUTXML>\r\n                                <TRANSACTION>True</TRANSACTION>\r\n                                <OPERATION>\r\n                                    <OBJECTNAME>ENTITY</OBJECTNAME>\r\n                                    <METHOD>GETDATA</METHOD>\r\n                                    <PARAM Name='INPUTXML'>\r\n\t                                    <SEGMENT>\r\n\t\t                                    <ID>" + SecurityElement.Escape(SegmentID) + "</ID>\r\n\t                                    </SEGMENT>\r\n                                    </PARAM>\r\n                                </OPERATION>\r\n                            </INPUTXML>";
                str = this.ALICMWebService.GetSegmentByID(ref inputXML, out OutputXml);
                if (str != null)
                {
                    Helper.PrepareErrorXML(str, "GetSegmentByID");
                }
            }
            catch (Exception exception)
            {
                str = Helper.PrepareExceptionErrorXML(exception, "GetSegmentByID");
            }
            finally
            {
                Logger.WriteProfileLog("GetSegmentByID", "End");
            }
            return str;
        }

        public string GetSegmentationCountByID(string SegmentID, out string OutputXml)
        {
            string str = null;
            string inputXML = null;
            OutputXml = null;
            try
            {
                Logger.WriteProfileLog("GetSegmentationCountByID", "Start");
                // Adds a TIMEOUT element from Settings.QueryTimeOut, which is read from
                // configuration on every call. With the key absent, the element becomes
                // <TIMEOUT>60</TIMEOUT>.
                inputXML = "<INPUTXML>\r\n\t                            <TRANSACTION>True</TRANSACTION>\r\n\t                            <OPERATION>\r\n\t\t                            <OBJECTNAME>ENTITY</OBJECTNAME>\r\n\t\t                            <METHOD>GETDATA</METHOD>\r\n\t\t                            <PARAM Name='INPUTXML'>\r\n\t\t\t                            <SEGMENT>\r\n\t\t\t\t                            <ID>" + SecurityElement.Escape(SegmentID) + "</ID>\r\n\t\t\t\t                            <TIMEOUT>" + Settings.QueryTimeOut.ToString() + "</TIMEOUT>\r\n\t\t\t                            </SEGMENT>\r\n\t\t                            </PARAM>\r\n\t                            </OPERATION>\r\n                            </INPUTXML>";
                str = this.ALICMWebService.GetSegmentationCountByID(ref inputXML, out OutputXml);
                if (str != null)
                {
                    Helper.PrepareErrorXML(str, "GetSegmentationCountByID");
                }
            }
            catch (Exception exception)
            {
                str = Helper.PrepareExceptionErrorXML(exception, "GetSegmentationCountByID");
            }
            finally
            {
                Logger.WriteProfileLog("GetSegmentationCountByID", "End");
            }
            return str;
        }

        /// <summary>
        /// Unlike the ByID variants, the caller supplies the whole request. It is passed by ref, so
        /// any rewrite by the service replaces the caller's string.
        /// </summary>
        public string GetSegmentationCountBySelection(ref string InputXml, out string OutputXml)
        {
            string str = null;
            OutputXml = null;
            try
            {
                Logger.WriteProfileLog("GetSegmentationCountBySelection", "Start");
                str = this.ALICMWebService.GetSegmentationCountBySelection(ref InputXml, out OutputXml);
                if (str != null)
                {
                    Helper.PrepareErrorXML(str, "GetSegmentationCountBySelection");
                }
            }
            catch (Exception exception)
            {
                str = Helper.PrepareExceptionErrorXML(exception, "GetSegmentationCountBySelection");
            }
            finally
            {
                Logger.WriteProfileLog("GetSegmentationCountBySelection", "End");
            }
            return str;
        }

        public string GetSegmentationList(string ParentFolderID, int MaxCount, out string OutputXml)
        {
            string str = null;
            string inputXML = null;
            OutputXml = null;
            try
            {
                Logger.WriteProfileLog("GetSegmentationList", "Start");
                // Negative counts are clamped, so a MaxCount of -5 is sent as
                // <MAXIMUM>0</MAXIMUM>; zero and positive values pass through unchanged.
                if (MaxCount < 0)
                {
                    MaxCount = 0;
                }
                // Selects by FOLDERID rather than ID and embeds both the escaped folder ID and the
                // clamped maximum.
                inputXML = "<INPUTXML>\r\n                                <TRANSACTION>True</TRANSACTION>\r\n                                <OPERATION>\r\n                                    <OBJECTNAME>ENTITY</OBJECTNAME>\r\n                                    <METHOD>GETDATA</METHOD>\r\n                                    <PARAM Name='INPUTXML'>\r\n                                        <SEGMENT>\r\n                                            <FOLDERID>" + SecurityElement.Escape(ParentFolderID) + "</FOLDERID>\r\n                                            <MAXIMUM>" + MaxCount.ToString() + "</MAXIMUM>\r\n                                        </SEGMENT>\r\n                                    </PARAM>\r\n                                 </OPERATION>\r\n                                </INPUTXML>";
                str = this.ALICMWebService.GetSegmentationList(ref inputXML, out OutputXml);
                if (str != null)
                {
                    Helper.PrepareErrorXML(str, "GetSegmentationList");
                }
            }
            catch (Exception exception)
            {
                str = Helper.PrepareExceptionErrorXML(exception, "GetSegmentationList");
            }
            finally
            {
                Logger.WriteProfileLog("GetSegmentationList", "End");
            }
            return str;
        }

        public string GetSegmentationSetByID(string SegmentID, int MaxCount, out string OutputXml)
        {
            string str = null;
            string inputXML = null;
            OutputXml = null;
            try
            {
                Logger.WriteProfileLog("GetSegmentationSetByID", "Start");
                // The <= test gives the same result as the < test in GetSegmentationList: any
                // value below 1 is sent as 0, so -3 becomes <MAXIMUM>0</MAXIMUM>.
                if (MaxCount <= 0)
                {
                    MaxCount = 0;
                }
                // This request carries ID, TIMEOUT and MAXIMUM together, combining the configured
                // timeout with a row limit.
                inputXML = "<INPUTXML>\r\n\t                            <TRANSACTION>True</TRANSACTION>\r\n\t                            <OPERATION>\r\n\t\t                            <OBJECTNAME>ENTITY</OBJECTNAME>\r\n\t\t                            <METHOD>GETDATA</METHOD>\r\n\t\t                            <PARAM Name='INPUTXML'>\r\n\t\t\t                            <SEGMENT>\r\n\t\t\t\t                            <ID>" + SecurityElement.Escape(SegmentID) + "</ID>\r\n\t\t\t\t                            <TIMEOUT>" + Settings.QueryTimeOut.ToString() + "</TIMEOUT>\r\n\t\t\t\t                            <MAXIMUM>" + MaxCount.ToString() + "</MAXIMUM>\r\n\t\t\t                            </SEGMENT>\r\n\t\t                            </PARAM>\r\n\t                            </OPERATION>\r\n                            </INPUTXML>";
                str = this.ALICMWebService.GetSegmentationSetByID(ref inputXML, out OutputXml);
                if (str != null)
                {
                    Helper.PrepareErrorXML(str, "GetSegmentationSetByID");
                }
            }
            catch (Exception exception)
            {
                str = Helper.PrepareExceptionErrorXML(exception, "GetSegmentationSetByID");
            }
            finally
            {
                Logger.WriteProfileLog("GetSegmentationSetByID", "End");
            }
            return str;
        }

        /// <summary>
        /// The caller supplies the full selection request, passed by ref as in
        /// GetSegmentationCountBySelection.
        /// </summary>
        public string GetSegmentationSetBySelection(ref string InputXml, out string OutputXml)
        {
            string str = null;
            OutputXml = null;
            try
            {
                Logger.WriteProfileLog("GetSegmentationSetBySelection", "Start");
                str = this.ALICMWebService.GetSegmentationSetBySelection(ref InputXml, out OutputXml);
                if (str != null)
                {
                    Helper.PrepareErrorXML(str, "GetSegmentationSetBySelection");
                }
            }
            catch (Exception exception)
            {
                str = Helper.PrepareExceptionErrorXML(exception, "GetSegmentationSetBySelection");
            }
            finally
            {
                Logger.WriteProfileLog("GetSegmentationSetBySelection", "End");
            }
            return str;
        }

        public string GetSegmentationSQLByID(string SegmentID, out string OutputXml)
        {
            string str = null;
            string inputXML = null;
            OutputXml = null;
            try
            {
                // Profile entries and error labels for this method use GetSegmentationSQL rather
                // than the method's own name, so log searches must use that label.
                Logger.WriteProfileLog("GetSegmentationSQL", "Start");
                inputXML = "<INPUTXML>\r\n\t                            <TRANSACTION>True</TRANSACTION>\r\n\t                            <OPERATION>\r\n\t\t                            <OBJECTNAME>ENTITY</OBJECTNAME>\r\n\t\t                            <METHOD>GETDATA</METHOD>\r\n\t\t                            <PARAM Name='INPUTXML'>\r\n\t\t\t                            <SEGMENT>\r\n\t\t\t\t                            <ID>" + SecurityElement.Escape(SegmentID) + "</ID>\r\n\t\t\t                            </SEGMENT>\r\n\t\t                            </PARAM>\r\n\t                            </OPERATION>\r\n                            </INPUTXML>";
                str = this.ALICMWebService.GetSegmentationSQLByID(ref inputXML, out OutputXml);
                if (str != null)
                {
                    Helper.PrepareErrorXML(str, "GetSegmentationSQL");
                }
            }
            catch (Exception exception)
            {
                str = Helper.PrepareExceptionErrorXML(exception, "GetSegmentationSQL");
            }
            finally
            {
                Logger.WriteProfileLog("GetSegmentationSQL", "End");
            }
            return str;
        }

        /// <summary>
        /// The caller supplies the full selection request by ref, and any text the service writes
        /// back replaces it.
        /// </summary>
        public string GetSegmentationSQLBySelection(ref string InputXml, out string OutputXml)
        {
            string str = null;
            OutputXml = null;
            try
            {
                Logger.WriteProfileLog("GetSegmentationSQLBySelection", "Start");
                str = this.ALICMWebService.GetSegmentationSQLBySelection(ref InputXml, out OutputXml);
                if (str != null)
                {
                    Helper.PrepareErrorXML(str, "GetSegmentationSQLBySelection");
                }
            }
            catch (Exception exception)
            {
                str = Helper.PrepareExceptionErrorXML(exception, "GetSegmentationSQLBySelection");
            }
            finally
            {
                Logger.WriteProfileLog("GetSegmentationSQLBySelection", "End");
            }
            return str;
        }

        /// <summary>
        /// Same pass-through pattern as CreateSegmentation: the caller's XML goes by ref, and null
        /// means success.
        /// </summary>
        public string UpdateSegmentation(ref string InputXml)
        {
            string str = null;
            try
            {
                Logger.WriteProfileLog("UpdateSegmentation", "Start");
                str = this.ALICMWebService.UpdateSegmentation(ref InputXml);
                if (str != null)
                {
                    Helper.PrepareErrorXML(str, "UpdateSegmentation");
                }
            }
            catch (Exception exception)
            {
                str = Helper.PrepareExceptionErrorXML(exception, "UpdateSegmentation");
            }
            finally
            {
                Logger.WriteProfileLog("UpdateSegmentation", "End");
            }
            return str;
        }
    }
}
