/*
 * Sends create, update, delete and query requests for segment trees to the ALICMService web
 * service and passes its replies back to the caller. Each method builds an INPUTXML envelope with
 * TRANSACTION set to True and a single OPERATION on object ENTITY, whose PARAM holds a SEGMENTTREE
 * element. Plain caller values are escaped with SecurityElement.Escape, and the envelope is passed
 * by ref to the matching service method. A null service status means success; any other string is
 * returned as the error, as is error XML built from a caught exception. The constructor is the
 * only place where the service client, its URL and its request header are set.
 */
using System;
using Welbeza.Solutions.Facade.CampaignManagerFacade.Common;
using Welbeza.Solutions.Facade.CommonFacade;
using System.Xml;
using System.Security;
using Welbeza.WebServices.ALICMService;

namespace Welbeza.Solutions.Facade.CampaignManagerFacade.CognitoDataAccess
{
    class SegmentTree : BaseFacade
    {

        #region --Declarations--

        private string InstallationDir;
        private string WebServiceUrl;
        private Manager ManagerObj;
        private Helper HelperObj;
        /// <summary>
        /// Created once per instance and used by every request method below.
        /// </summary>
        private ALICMService ALICMWebService;

        #endregion

        #region --Constructors--

        public SegmentTree(string SessionID, string UserID, string TenantName, string CurrentLanguage)
			: base(SessionID, UserID, TenantName, CurrentLanguage)
		{

            InstallationDir = ALSolutionCommon.GetInstallationDir();
            ManagerObj = new Manager(SessionID, UserID, TenantName, CurrentLanguage);
            HelperObj = new Helper(SessionID, UserID, TenantName, CurrentLanguage);

            // The URL is looked up per tenant. An empty or missing value ends construction with an
            // uncaught exception, so every constructed instance has a client.
            WebServiceUrl = Settings.GetCampaignManagerWebserviceUrl(TenantName, Settings.ServiceName.CognitoWebService);

            if (!string.IsNullOrEmpty(WebServiceUrl))
            {
                ALICMWebService = new ALICMService();
                // The request header is taken only here, so every later call on this instance
                // sends the header built at construction time.
                ALICMWebService.ALICMServiceHeaderValue = HelperObj.GetRequestHeader();
                ALICMWebService.Url = WebServiceUrl;
            }
            else
	        {
                throw new Exception("WebService Url Not Found in web configuration xml");
	        }
        }

        #endregion

        #region --Create--

        /// <summary>
        /// Creates a segment tree in FolderID from the caller's SEGMENTTREE XML. The ref string is
        /// extended with the folder and user before the call; on success it is replaced with the
        /// SEGMENTTREE element from the envelope the service sends back.
        /// </summary>
        public string CreateSegmentTree(ref string SegmentTreeInputXml, string FolderID)
        {
            string InputXml = null;
            string OutputXml = null;

            XmlDocument OutputXmlObj = null;

            try 
            {
                Logger.WriteProfileLog("CreateSegmentTree", "Start");

                // Inserts the extra elements just before each literal </SEGMENTTREE> tag; input
                // without that exact tag is sent unchanged. FolderID is escaped, so "a&b" becomes
                // "a&amp;b", but the input XML is inserted as is. The caller's string keeps this
                // change even if the call fails, so reusing it adds the elements a second time.
                SegmentTreeInputXml = SegmentTreeInputXml.Replace("</SEGMENTTREE>", "<FOLDERID>" + SecurityElement.Escape(FolderID) + "</FOLDERID><USERID>" + Helper.CognitoAdminID + "</USERID></SEGMENTTREE>");

                InputXml = "<INPUTXML>" +
                            "<TRANSACTION>True</TRANSACTION>" +
                            "<OPERATION>" +
		                        "<OBJECTNAME>ENTITY</OBJECTNAME>" +
		                        "<METHOD>CREATEDATA</METHOD>" +
		                        "<PARAM Name='INPUTXML'>" + SegmentTreeInputXml +
		                        "</PARAM>" +
	                        "</OPERATION>" +
                        "</INPUTXML>";

                // InputXml is passed by ref and on return holds the envelope sent back by the
                // service, which the success branch parses.
                OutputXml = ALICMWebService.CreateSegmentTree(ref InputXml);

                if (OutputXml == null)
                {
                    OutputXmlObj = new XmlDocument();
                    OutputXmlObj.LoadXml(InputXml);

                    // If the returned envelope has no PARAM/SEGMENTTREE element, SelectSingleNode
                    // yields null and the OuterXml access throws. The catch turns that into the
                    // returned error XML, and the ref string keeps its extended form.
                    SegmentTreeInputXml = OutputXmlObj.SelectSingleNode("//PARAM/SEGMENTTREE").OuterXml;
                }

                else
                {
                    Helper.PrepareErrorXML(OutputXml, "CreateSegmentTree");
                }
            }
            catch (Exception ex)
            {
                OutputXml = Helper.PrepareExceptionErrorXML(ex, "CreateSegmentTree");
            }
            finally
            {
                Logger.WriteProfileLog("CreateSegmentTree", "End");
            }
            return OutputXml;
        }

        #endregion

        #region --Update--

        /// <summary>
        /// Follows the same flow as CreateSegmentTree, with METHOD UPDATEDATA and an added ID
        /// element. In this method OutputXml carries the request envelope, and InputXml holds the
        /// service status, which is what gets returned.
        /// </summary>
        public string UpdateSegmentTree(string SegmentTreeID, ref string SegmentTreeInputXml, string FolderID)
        {
            string InputXml = null;
            string OutputXml = null;

            XmlDocument OutputXmlObj = null;

            try
            {
                Logger.WriteProfileLog("UpdateSegmentTree", "Start");

                // ID and FolderID are escaped and inserted before the closing SEGMENTTREE tag in
                // the order ID, FOLDERID, USERID.
                SegmentTreeInputXml = SegmentTreeInputXml.Replace("</SEGMENTTREE>", "<ID>" + SecurityElement.Escape(SegmentTreeID) + "</ID><FOLDERID>" + SecurityElement.Escape(FolderID) + "</FOLDERID><USERID>" + Helper.CognitoAdminID + "</USERID></SEGMENTTREE>");

                OutputXml = "<INPUTXML>" +
                                "<TRANSACTION>True</TRANSACTION>" +
                                "<OPERATION>" +
		                            "<OBJECTNAME>ENTITY</OBJECTNAME>" +
		                            "<METHOD>UPDATEDATA</METHOD>" +
		                            "<PARAM Name='INPUTXML'>" + SegmentTreeInputXml +
		                            "</PARAM>" +
	                            "</OPERATION>" +
                            "</INPUTXML>"; 

                // The envelope goes in by ref; when the status is null, the returned envelope is
                // parsed and its SEGMENTTREE element is written back to the caller, as in create.
                InputXml = ALICMWebService.UpdateSegmentTree(ref OutputXml);

                if (InputXml == null)
                {
                    OutputXmlObj = new XmlDocument();
                    OutputXmlObj.LoadXml(OutputXml);

                    SegmentTreeInputXml = OutputXmlObj.SelectSingleNode("//PARAM/SEGMENTTREE").OuterXml;
                }
                else
                {
                    Helper.PrepareErrorXML(InputXml, "UpdateSegmentTree");
                }
            }
            catch (Exception ex)
            {
                InputXml = Helper.PrepareExceptionErrorXML(ex, "UpdateSegmentTree");
            }
            finally
            {
                Logger.WriteProfileLog("UpdateSegmentTree", "End");
            }
            return InputXml;
        }

        #endregion

        #region --Delete--

        /// <summary>
        /// Deletes by ID only and writes nothing back, so the returned string is all the caller
        /// gets: null on success, otherwise the error.
        /// </summary>
        public string DeleteSegmentTree(string SegmentTreeID)
        {
            string InputXml = null;
            string OutputXml = null;

            try
            {
                Logger.WriteProfileLog("DeleteSegmentTree", "Start");

                InputXml = "<INPUTXML>" +
                                "<TRANSACTION>True</TRANSACTION>" +
                                "<OPERATION>" +
	                                "<OBJECTNAME>ENTITY</OBJECTNAME>" +
	                                "<METHOD>DELETEDATA</METHOD>" +
	                                "<PARAM Name='INPUTXML'>" +
		                                "<SEGMENTTREE>" +
			                                "<ID>" + SecurityElement.Escape(SegmentTreeID) + "</ID>" +
		                                "</SEGMENTTREE>" +
	                                "</PARAM>" +
                                "</OPERATION>" +
                            "</INPUTXML>"; 

                OutputXml = ALICMWebService.DeleteSegmentTree(ref InputXml);

                if (OutputXml != null)
                {
                    Helper.PrepareErrorXML(OutputXml, "DeleteSegmentTree");
                }
            }
            catch (Exception ex)
            {
                OutputXml = Helper.PrepareExceptionErrorXML(ex, "DeleteSegmentTree");
            }
            finally
            {
                Logger.WriteProfileLog("DeleteSegmentTree", "End");
            }
            return OutputXml;
        }

        #endregion
               
        #region --Get--

        /// <summary>
        /// The tree data comes back through the out OutputXml, set by the service call; the
        /// returned string is only the status. If an exception occurs before the call, OutputXml
        /// stays null.
        /// </summary>
        public string GetSegmentTreeByID(string SegmentTreeID, out string OutputXml)
        {
            string InputXml = null;
            string BrokerOutputXml = null;

            OutputXml = null;

            try
            {
                Logger.WriteProfileLog("GetSegmentTreeByID", "Start");

                InputXml = "<INPUTXML>" +
                                "<TRANSACTION>True</TRANSACTION>" +
                                "<OPERATION>" +
                                    "<OBJECTNAME>ENTITY</OBJECTNAME>" +
                                    "<METHOD>GETDATA</METHOD>" +
                                    "<PARAM Name='INPUTXML'>" +
	                                    "<SEGMENTTREE>" +
		                                    "<ID>" + SecurityElement.Escape(SegmentTreeID) + "</ID>" +
	                                    "</SEGMENTTREE>" +
                                    "</PARAM>" +
                                "</OPERATION>" +
                            "</INPUTXML>"; 

                BrokerOutputXml = ALICMWebService.GetSegmentTreeByID(ref InputXml, out OutputXml);

                if (BrokerOutputXml != null)
                {
                    Helper.PrepareErrorXML(BrokerOutputXml, "GetSegmentTreeByID");                        
                }
            }
            catch (Exception ex)
            {
                BrokerOutputXml = Helper.PrepareExceptionErrorXML(ex, "GetSegmentTreeByID");
            }
            finally
            {
                Logger.WriteProfileLog("GetSegmentTreeByID", "End");
            }

            return BrokerOutputXml;
        }

        #endregion

        #region --GetList--

        public string GetSegmentTreeList(string SegmentTreeParentFolderID, int MaxCount, out string OutputXml)
        {
            string InputXml = null;
            string BrokerOutputXml = null;

            OutputXml = null;

            try
            {
                Logger.WriteProfileLog("GetSegmentTreeList", "Start");

                // A negative count is raised to 0, so -5 is sent as <MAXIMUM>0</MAXIMUM>; what 0
                // means is left to the service.
                if (MaxCount < 0)
                {
                    MaxCount = 0;
                }

                InputXml = "<INPUTXML>" +
                                "<TRANSACTION>True</TRANSACTION>" +
                                "<OPERATION>" +
                                    "<OBJECTNAME>ENTITY</OBJECTNAME>" +
                                    "<METHOD>GETDATA</METHOD>" +
                                    "<PARAM Name='INPUTXML'>" +
                                        "<SEGMENTTREE>" +
                                            "<FOLDERID>" + SecurityElement.Escape(SegmentTreeParentFolderID) + "</FOLDERID>" +
                                            "<MAXIMUM>" + MaxCount.ToString() + "</MAXIMUM>" +
                                        "</SEGMENTTREE>" +
                                    "</PARAM>" +
                                 "</OPERATION>" +
                            "</INPUTXML>"; 

                BrokerOutputXml = ALICMWebService.GetSegmentTreeList(ref InputXml, out OutputXml);

                if (BrokerOutputXml != null)
                {
                    Helper.PrepareErrorXML(BrokerOutputXml, "GetSegmentTreeList");
                }
            }
            catch (Exception ex)
            {
                BrokerOutputXml = Helper.PrepareExceptionErrorXML(ex, "GetSegmentTreeList");
            }
            finally
            {
                Logger.WriteProfileLog("GetSegmentTreeList", "End");
            }

            return BrokerOutputXml;
        }

        #endregion

        #region -- Execute --

        /// <summary>
        /// Asks for the SQL of one segment tree element, identified by both its escaped ID and its
        /// escaped type.
        /// </summary>
        public string GetSegmentTreeElementSqlByID(string SegmentTreeElementID, string SegmentTreeElementType, out string OutputXml)
        {
            string InputXml = null;
            string BrokerOutputXml = null;

            OutputXml = null;

            try
            {
                Logger.WriteProfileLog("GetSegmentTreeElementSqlByID", "Start");

                InputXml = "<INPUTXML>" +
                                "<TRANSACTION>True</TRANSACTION>" +
                                "<OPERATION>" +
                                    "<OBJECTNAME>ENTITY</OBJECTNAME>" +
                                    "<METHOD>GETDATA</METHOD>" +
                                    "<PARAM Name='INPUTXML'>" +
                                        "<SEGMENTTREE>" +
                                            "<SEGMENTTREEELEMENTID>" + SecurityElement.Escape(SegmentTreeElementID) + "</SEGMENTTREEELEMENTID>" +
                                            "<SEGMENTTREEELEMENTTYPE>" + SecurityElement.Escape(SegmentTreeElementType) + "</SEGMENTTREEELEMENTTYPE>" +
                                        "</SEGMENTTREE>" +
                                    "</PARAM>" +
                                 "</OPERATION>" +
                            "</INPUTXML>"; 

                BrokerOutputXml = ALICMWebService.GetSegmentTreeElementSqlByID(ref InputXml, out OutputXml);

                if (BrokerOutputXml != null)
                {
                    Helper.PrepareErrorXML(BrokerOutputXml, "GetSegmentTreeElementSqlByID");
                }
            }
            catch (Exception ex)
            {
                BrokerOutputXml = Helper.PrepareExceptionErrorXML(ex, "GetSegmentTreeElementSqlByID");
            }
            finally
            {
                Logger.WriteProfileLog("GetSegmentTreeElementSqlByID", "End");
            }

            return BrokerOutputXml;
        }

        /// <summary>
        /// Sends the same request as the SQL lookup, plus a TIMEOUT taken from
        /// Settings.QueryTimeOut, which the SQL lookup does not send.
        /// </summary>
        public string GetSegmentTreeElementCountByID(string SegmentTreeElementID, string SegmentTreeElementType, out string OutputXml)
        {
            string InputXml = null;
            string BrokerOutputXml = null;

            OutputXml = null;

            try
            {
                Logger.WriteProfileLog("GetSegmentTreeElementCountByID", "Start");

                InputXml = "<INPUTXML>" +
                                "<TRANSACTION>True</TRANSACTION>" +
                                "<OPERATION>" +
                                    "<OBJECTNAME>ENTITY</OBJECTNAME>" +
                                    "<METHOD>GETDATA</METHOD>" +
                                    "<PARAM Name='INPUTXML'>" +
                                        "<SEGMENTTREE>" +
                                            "<SEGMENTTREEELEMENTID>" + SecurityElement.Escape(SegmentTreeElementID) + "</SEGMENTTREEELEMENTID>" +
                                            "<SEGMENTTREEELEMENTTYPE>" + SecurityElement.Escape(SegmentTreeElementType) + "</SEGMENTTREEELEMENTTYPE>" +
                                            "<TIMEOUT>" + Settings.QueryTimeOut.ToString() + "</TIMEOUT>" +
                                        "</SEGMENTTREE>" +
                                    "</PARAM>" +
                                 "</OPERATION>" +
                            "</INPUTXML>"; 

                BrokerOutputXml = ALICMWebService.GetSegmentTreeElementCountByID(ref InputXml, out OutputXml);

                if (BrokerOutputXml != null)
                {
                    Helper.PrepareErrorXML(BrokerOutputXml, "GetSegmentTreeElementCountByID");
                }
            }
            catch (Exception ex)
            {
                BrokerOutputXml = Helper.PrepareExceptionErrorXML(ex, "GetSegmentTreeElementCountByID");
            }
            finally
            {
                Logger.WriteProfileLog("GetSegmentTreeElementCountByID", "End");
            }

            return BrokerOutputXml;
        }

        /// <summary>
        /// Fetches element data shaped by view ViewResultID, with TIMEOUT and MAXIMUM added. Unlike
        /// GetSegmentTreeList, this method does not clamp MaxCount, so a negative value is sent as
        /// is.
        /// </summary>
        public string GetSegmentTreeElementViewDataByID(string SegmentTreeElementID, string SegmentTreeElementType, string ViewResultID, int MaxCount, out string OutputXml)
        {
            string InputXml = null;
            string BrokerOutputXml = null;

            OutputXml = null;

            try
            {
                Logger.WriteProfileLog("GetSegmentTreeElementSetByID", "Start");

                InputXml = "<INPUTXML>" +
                                "<TRANSACTION>True</TRANSACTION>" +
                                "<OPERATION>" +
                                    "<OBJECTNAME>ENTITY</OBJECTNAME>" +
                                    "<METHOD>GETDATA</METHOD>" +
                                    "<PARAM Name='INPUTXML'>" +
                                        "<SEGMENTTREE>" +
                                            "<SEGMENTTREEELEMENTID>" + SecurityElement.Escape(SegmentTreeElementID) + "</SEGMENTTREEELEMENTID>" +
                                            "<SEGMENTTREEELEMENTTYPE>" + SecurityElement.Escape(SegmentTreeElementType) + "</SEGMENTTREEELEMENTTYPE>" +
                                            "<TIMEOUT>" + Settings.QueryTimeOut.ToString() + "</TIMEOUT>" +
                                            "<MAXIMUM>" + MaxCount.ToString() + "</MAXIMUM>" +
                                            "<VIEW>" +
                                                "<ID>" + SecurityElement.Escape(ViewResultID) + "</ID>" +
                                            "</VIEW>" +
                                        "</SEGMENTTREE>" +
                                    "</PARAM>" +
                                 "</OPERATION>" +
                            "</INPUTXML>"; 

                // The data returns through OutputXml; the returned string is either the service
                // status or error XML from a caught exception.
                BrokerOutputXml = ALICMWebService.GetSegmentTreeElementViewDataByID(ref InputXml, out OutputXml);

                if (BrokerOutputXml != null)
                {
                    Helper.PrepareErrorXML(BrokerOutputXml, "GetSegmentTreeElementViewDataByID");
                }
            }
            catch (Exception ex)
            {
                BrokerOutputXml = Helper.PrepareExceptionErrorXML(ex, "GetSegmentTreeElementViewDataByID");
            }
            finally
            {
                Logger.WriteProfileLog("GetSegmentTreeElementViewDataByID", "End");
            }

            return BrokerOutputXml;
        }
        #endregion
    }
}
