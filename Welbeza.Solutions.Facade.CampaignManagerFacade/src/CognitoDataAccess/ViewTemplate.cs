/*
 * Wraps a view-template web service. The constructor resolves the service URL for the tenant and
 * attaches a request header. Each method builds an INPUTXML envelope, calls the matching service
 * method and logs profile start and end. Results come back through OutputXml, and the returned
 * string carries the service's error result or an exception's error XML. The constructor throws
 * when no URL is configured, so every method can assume the service proxy exists.
 */
using System;
using System.Security;


using WS = Welbeza.WebServices.ALICMService;
using Welbeza.Solutions.Facade.CampaignManagerFacade.Common;

namespace Welbeza.Solutions.Facade.CampaignManagerFacade.CognitoDataAccess
{
    class ViewTemplate : Welbeza.Solutions.Facade.CommonFacade.BaseFacade
    {

        string InstallationDir;
        string WebServiceUrl;
        
        Helper HelperObj;

        WS.ALICMService ALICMWebService;

        /// <summary>
        /// The header from Helper.GetRequestHeader is captured once here and reused for every call
        /// made through this instance.
        /// </summary>
        public ViewTemplate(string SessionID, string UserID, string TenantName, string CurrentLanguage)
            : base(SessionID, UserID, TenantName, CurrentLanguage)
        {            

            InstallationDir = ALSolutionCommon.GetInstallationDir();            
            HelperObj = new Helper(SessionID, UserID, TenantName, CurrentLanguage);
            WebServiceUrl = Settings.GetCampaignManagerWebserviceUrl(TenantName, Settings.ServiceName.CognitoWebService);
            
            // An empty or missing URL aborts construction, so an instance never exists without a
            // configured service.
            if (!String.IsNullOrEmpty(WebServiceUrl))
            {
                ALICMWebService = new WS.ALICMService();                
                ALICMWebService.ALICMServiceHeaderValue= HelperObj.GetRequestHeader();               
                ALICMWebService.Url = WebServiceUrl;                
            }
            else
            {
                throw new Exception("WebService Url Not Found in web configuration xml");
            }
        }

        /// <summary>
        /// Returns the service's result string as received, or exception error XML if anything
        /// throws. OutputXml is preset to null, so it stays null when the call never assigns it.
        /// </summary>
        public string GetViewByID(string ViewID, out string OutputXml)
        {
            string strInputXML=null;
            string strRetVal=null;

            OutputXml=null;
                        
            try
            {

                Logger.WriteProfileLog("GetViewByID", "Start");
                // The view id is escaped; the rest of the envelope is fixed.
                strInputXML = "<INPUTXML>"+
                                "<TRANSACTION>True</TRANSACTION>"+
                                "<OPERATION>"+
	                                "<OBJECTNAME>ENTITY</OBJECTNAME>"+
	                                "<METHOD>GETDATA</METHOD>"+
	                                "<PARAM Name='INPUTXML'>"+
		                                "<VIEW>"+
			                                "<ID>" + SecurityElement.Escape(ViewID) + "</ID>"+
		                                "</VIEW>"+
	                                "</PARAM>"+
                                "</OPERATION>"+
                            "</INPUTXML>";
                strRetVal = ALICMWebService.GetViewByID(ref strInputXML, out OutputXml);
                //set the errorhandler if error occurs in web services
                if (strRetVal != null)
                {
                    // The non-null service result and the method name are handed to
                    // Helper.PrepareErrorXML. Its return value is not used, so the caller still
                    // receives the service's string.
                    Helper.PrepareErrorXML(strRetVal, "GetViewByID");
                }
            }
            catch (Exception Ex)
            {
                // Exceptions are not propagated. They are converted into an error string the
                // caller must inspect.
                strRetVal = Helper.PrepareExceptionErrorXML(Ex, "GetViewByID");
            }
            finally
            {
                // The End profile entry is written on every path, including after an exception.
                Logger.WriteProfileLog("GetViewByID", "End");
            }
            return strRetVal;
        }

        /// <summary>
        /// Requests the views inside one folder. The MAXIMUM element is fixed at 0 here, with no
        /// caller-supplied limit.
        /// </summary>
        public string GetViewList(string ParentFolderID, out string OutputXml)
        {
            string strInputXML = null;
            string strRetVal = null;

            OutputXml = null;

            try
            {

                Logger.WriteProfileLog("GetViewList", "Start");
                strInputXML = "<INPUTXML>"+
	                            "<TRANSACTION>True</TRANSACTION>"+
	                            "<OPERATION>"+
		                            "<OBJECTNAME>ENTITY</OBJECTNAME>"+
		                            "<METHOD>GETDATA</METHOD>"+
		                            "<PARAM Name='INPUTXML'>"+
			                            "<VIEW>"+
				                            "<FOLDERID>" + SecurityElement.Escape(ParentFolderID) + "</FOLDERID>"+
				                            "<MAXIMUM>0</MAXIMUM>"+
			                            "</VIEW>"+
		                            "</PARAM>"+
	                            "</OPERATION>"+
                                "</INPUTXML>";
                strRetVal = ALICMWebService.GetViewList(ref strInputXML, out OutputXml);
                //set the errorhandler if error occurs in web services
                if (strRetVal != null)
                {
                    Helper.PrepareErrorXML(strRetVal, "GetViewList");
                }
            }
            catch (Exception Ex)
            {
                strRetVal = Helper.PrepareExceptionErrorXML(Ex, "GetViewList");
            }
            finally
            {
                Logger.WriteProfileLog("GetViewList", "End");
            }
            return strRetVal;
        }

        /// <summary>
        /// Fetches data for a template applied to a segment, with the query timeout taken from
        /// Settings.QueryTimeOut.
        /// </summary>
        public string GetViewSetByID(string SegmentID,string TemplateID,int MaxCount , out string OutputXml)
        {
            string strInputXML = null;
            string strRetVal = null;

            OutputXml = null;

            try
            {

                Logger.WriteProfileLog("GetViewSetByID", "Start");
                // Any non-positive limit is normalized to 0, e.g. -5 becomes 0, so the envelope
                // never carries a negative MAXIMUM.
                if (MaxCount <= 0)
                {
                    MaxCount = 0;//All
                }
                strInputXML = "<INPUTXML>"+
	                            "<TRANSACTION>True</TRANSACTION>"+
	                            "<OPERATION>"+
		                            "<OBJECTNAME>ENTITY</OBJECTNAME>"+
		                            "<METHOD>GETDATA</METHOD>"+
		                            "<PARAM Name='INPUTXML'>"+
			                            "<VIEW>"+
				                            "<ID>" + SecurityElement.Escape(TemplateID) + "</ID>"+
				                            "<SEGMENT>"+
					                            "<ID>" + SecurityElement.Escape(SegmentID) + "</ID>"+
				                            "</SEGMENT>"+
				                            "<MAXIMUM>" + MaxCount.ToString() + "</MAXIMUM>"+
				                            "<TIMEOUT>" + Settings.QueryTimeOut.ToString() + "</TIMEOUT>"+
			                            "</VIEW>"+
		                            "</PARAM>"+
	                            "</OPERATION>"+
                            "</INPUTXML>";
                strRetVal = ALICMWebService.GetViewSetByID(ref strInputXML, out OutputXml);
                //set the errorhandler if error occurs in web services
                if (strRetVal != null)
                {
                    Helper.PrepareErrorXML(strRetVal, "GetViewSetByID");
                }
            }
            catch (Exception Ex)
            {
                strRetVal = Helper.PrepareExceptionErrorXML(Ex, "GetViewSetByID");
            }
            finally
            {
                Logger.WriteProfileLog("GetViewSetByID", "End");
            }
            return strRetVal;
        }

        /// <summary>
        /// SegmentXml is inserted unescaped between ID and TIMEOUT, so it must be a well-formed XML
        /// fragment of segment elements. Unlike GetViewSetByID, TIMEOUT precedes MAXIMUM here.
        /// </summary>
        public string GetViewSetBySelection(string TemplateID,string SegmentXml,int MaxCount, out string OutputXml)
        {
            string strInputXML = null;
            string strRetVal = null;

            OutputXml = null;

            try
            {

                Logger.WriteProfileLog("GetViewSetBySelection", "Start");
                if (MaxCount <= 0)
                {
                    MaxCount = 0;//All
                }
                strInputXML = "<INPUTXML>"+
	                                "<TRANSACTION>True</TRANSACTION>"+
	                                "<OPERATION>"+
		                                "<OBJECTNAME>ENTITY</OBJECTNAME>"+
		                                "<METHOD>GETDATA</METHOD>"+
		                                "<PARAM Name='INPUTXML'>"+
			                                "<VIEW>"+
				                                "<ID>" + SecurityElement.Escape(TemplateID) + "</ID>"+
				                                SegmentXml+
                                                "<TIMEOUT>" + Settings.QueryTimeOut.ToString() + "</TIMEOUT>"+
				                                 "<MAXIMUM>" + MaxCount.ToString() + "</MAXIMUM>"+
			                                "</VIEW>"+
		                                "</PARAM>"+
	                                "</OPERATION>"+
                                "</INPUTXML>";
                // strInputXML is passed by reference, but it is not read again after the call.
                strRetVal = ALICMWebService.GetViewSetBySelection(ref strInputXML, out OutputXml);
                //set the errorhandler if error occurs in web services
                if (strRetVal != null)
                {
                    Helper.PrepareErrorXML(strRetVal, "GetViewSetBySelection");
                }
            }
            catch (Exception Ex)
            {
                strRetVal = Helper.PrepareExceptionErrorXML(Ex, "GetViewSetBySelection");
            }
            finally
            {
                Logger.WriteProfileLog("GetViewSetBySelection", "End");
            }
            return strRetVal;
        }
    }
}
