/*
 * Creates, reads, updates and deletes ROUTE entities for one user, language and tenant. Create,
 * delete and update build an ENTITY operation and run it through OMInterface.Execute. Both read
 * methods pass the request to WelbezaSearch.GetHierarchialData. The constructor stores the user,
 * language and tenant in this class's own m_ fields, and every method reads those. CreateRoute,
 * DeleteRoute and the read methods return framework output as it comes and rethrow exceptions,
 * whereas UpdateRoute turns any output or exception into error collection XML.
 */
using System;
using System.Linq;
using System.Text;
using System.Xml;
using Welbeza.Framework;
using Welbeza.Diagnostic;

namespace Welbeza.Services.Engines
{
    public class MyRoute:ALBaseEngine
    {
        /// <summary>
        /// Copies of the constructor arguments; the constructor does not pass them to the base
        /// class.
        /// </summary>
        UInt64 m_UserID;
        string m_CurrentLanguage;
        string m_TenantName;

        public MyRoute(UInt64 UserID, string CurrentLanguage, string TenantName)
        {
            m_UserID = UserID;
            m_CurrentLanguage = CurrentLanguage;
            m_TenantName = TenantName;
        }

        /// <summary>
        /// The method constructs operation xml 
        /// </summary>
        /// <param name="InputXML"></param>
        /// <returns></returns>
        public string CreateRoute(ref string InputXML)
        {
            OMInterface FrameworkObj = null;
            OperationQueue OperationQueueObj = null;
            Operation OperationObj = null;
            string OperationXML = null;
            string XMLData = null;
            XmlDocument XMLObj = null;
            XmlNode RouteAuthorNode = null;
            XmlNode IsGlobalNode = null;
            string IsGlobal = null;

            try
            {
                // read the operation xml and get the object xml and other required stuff
                XMLObj = new XmlDocument();
                XMLObj.LoadXml(InputXML);
                // The root must be ROUTE: ROUTE_AUTHOR and ISGLOBAL are looked up under it, and a
                // generated author is appended to it.
                RouteAuthorNode = XMLObj.SelectSingleNode("ROUTE/ROUTE_AUTHOR");
                IsGlobalNode = XMLObj.SelectSingleNode("ROUTE/ISGLOBAL");
                // A missing ISGLOBAL counts as "0". The comparison below is exact on InnerXml, so
                // only the text "0" marks a non-global route.
                if (IsGlobalNode != null)
                {
                    IsGlobal = IsGlobalNode.InnerXml;
                }
                else
                {
                    IsGlobal = "0";
                }
                // A non-global route with no author gets a ROUTE_AUTHOR element with TYPE
                // "RELATION" holding the current user ID, e.g. <ROUTE_AUTHOR
                // TYPE="RELATION">42</ROUTE_AUTHOR> for user 42. A global route, or one that
                // already has an author, is left unchanged.
                if (RouteAuthorNode == null && IsGlobal.Equals("0"))
                {
                    RouteAuthorNode = XMLObj.CreateElement("ROUTE_AUTHOR");
                    ((XmlElement)RouteAuthorNode).SetAttribute("TYPE", "RELATION");
                    RouteAuthorNode.InnerText = this.m_UserID.ToString();
                    XMLObj.SelectSingleNode("ROUTE").AppendChild(RouteAuthorNode);
                }

                FrameworkObj = new OMInterface(m_UserID, this.m_CurrentLanguage, m_TenantName);
                OperationQueueObj = new OperationQueue(false);
                OperationObj = new Operation("ENTITY", "CREATEDATA");
                // The document's InnerXml is the whole ROUTE element, including any added author.
                // It becomes the INPUTXML parameter of a single CREATEDATA operation.
                OperationObj.AddParameter("INPUTXML", XMLObj.InnerXml);
                OperationQueueObj.AddOperation(OperationObj);
                OperationXML = OperationQueueObj.Xml;
                // Execute takes the operation XML by reference; its return is handed back to the
                // caller unchanged.
                XMLData = FrameworkObj.Execute(ref OperationXML);
                return XMLData;
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// GetAllRoutes and GetRoute run the same code. A WelbezaSearch for the stored user,
        /// language and tenant returns its output XML and fills RouteCollectionXML through a ref
        /// parameter that starts as null.
        /// </summary>
        public string GetAllRoutes(string InputXML, out string RouteCollectionXML)
        {

            WelbezaSearch HierarchicalInstance = null;
            String OutputXML = null;

            try
            {
                RouteCollectionXML = null;

                // Start the operation

                HierarchicalInstance = new WelbezaSearch(m_UserID, m_CurrentLanguage, m_TenantName);

                OutputXML = HierarchicalInstance.GetHierarchialData(InputXML, ref RouteCollectionXML);

                return OutputXML;
            }
            catch (Exception e)
            {
                throw e;
            }

        }


        /// <summary>
        /// Same path as GetAllRoutes; what is fetched depends only on InputXML.
        /// </summary>
        public string GetRoute(string InputXML, out string RouteCollectionXML)
        {
            WelbezaSearch HierarchicalInstance = null;
            String OutputXML = null;

            try
            {
                RouteCollectionXML = null;

                HierarchicalInstance = new WelbezaSearch(m_UserID, m_CurrentLanguage, m_TenantName);
                OutputXML = HierarchicalInstance.GetHierarchialData(InputXML, ref RouteCollectionXML);
                return OutputXML;
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// The method deletes the specified route
        /// </summary>
        /// <param name="RouteID"></param>
        /// <returns></returns>
        public string DeleteRoute(string RouteID)
        {

            OperationQueue OperationQueueObj = null;
            Operation OperationObj = null;
            OMInterface FrameworkObj = null;
            string XMLData = null;
            string OperationXML = null;

            try
            {
                FrameworkObj = new OMInterface(m_UserID, m_CurrentLanguage, m_TenantName);

                //perform deletion
                OperationQueueObj = new OperationQueue(false);
                // Deletes by ENTITYID with ENTITYTYPENAME fixed to ROUTE. The result of Execute is
                // returned as it comes.
                OperationObj = new Operation("ENTITY", "DELETE");
                OperationObj.AddParameter("ENTITYID", RouteID);
                OperationObj.AddParameter("ENTITYTYPENAME", "ROUTE");
                OperationQueueObj.AddOperation(OperationObj);
                OperationXML = OperationQueueObj.Xml;
                XMLData = FrameworkObj.Execute(ref OperationXML);

                return XMLData;
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// The method constructs operation xml 
        /// </summary>
        /// <param name="InputXML"></param>
        /// <returns></returns>
        public string UpdateRoute(ref string InputXML)
        {
            OMInterface FrameworkObj = null;
            string OutPutXML = null;
            StringBuilder ObjSBuilder = null;
            ALEngineError ALEngineErrorObj = null;
            String ErrorXMLData = null;
            XmlDocument RouteXMLObj = null;

            try
            {
                // Created before anything that can throw here, so the catch block can append to
                // it.
                ALEngineErrorObj = new ALEngineError();

                // the route xml must be a single well-formed element so that it stays inside the PARAM node
                RouteXMLObj = new XmlDocument();
                // With a null resolver, LoadXml fetches no external DTDs or entities while it
                // checks that InputXML parses. A parse failure goes to the catch and becomes error
                // XML.
                RouteXMLObj.XmlResolver = null;
                RouteXMLObj.LoadXml(InputXML);

                ObjSBuilder = new StringBuilder(250);
                FrameworkObj = new OMInterface(m_UserID, m_CurrentLanguage, m_TenantName);

                // Only DocumentElement.OuterXml is embedded, so an XML declaration or comments
                // outside the root are dropped. The operation is sent with TRANSACTION set to
                // TRUE.
                ObjSBuilder.Append(@"<INPUTXML>
                                                <OPERATION>
                                                    <OBJECTNAME>ENTITY</OBJECTNAME>
                                                    <METHOD>UPDATEDATA</METHOD>
                                                    <PARAM Name='INPUTXML'>" + RouteXMLObj.DocumentElement.OuterXml +
                                                    @"</PARAM>
                                                </OPERATION>
                                                <TRANSACTION>TRUE</TRANSACTION>
                                            </INPUTXML>");
                // InputXML is passed by reference, so the caller's string is replaced by this
                // operation envelope.
                InputXML = ObjSBuilder.ToString();
              
                OutPutXML = FrameworkObj.Execute(ref InputXML);

                // Any non-null output from Execute is treated as a failure and wrapped into the
                // error collection; null comes back on success.
                if (OutPutXML != null) 
                {

                    ALEngineErrorObj.AppendError("ENGINECOMMAN_MYROUTE_UPDATEROUTEFAILED",
                        this.GetType().ToString(), "UpdateRoute", null, OutPutXML);
                    OutPutXML = ALEngineErrorObj.ErrorCollectionXML;
                }


                return OutPutXML;
            }
            catch (Exception e)
            {
                ALEngineErrorObj.AppendError("ENGINECOMMAN_MYROUTE_UPDATEROUTEFAILED",
                    this.GetType().ToString(), "UpdateRoute", e, null);

                // The exception is added to the collection and logged for the tenant, and the
                // collection XML is returned instead of rethrowing.
                ErrorXMLData = ALEngineError.PrepareExceptionXML(e);
                // Logs the exception if the Verbose mode is on
                ExceptionTracing.LogError(m_TenantName, ErrorXMLData);
                ErrorXMLData = ALEngineErrorObj.ErrorCollectionXML;
                return ErrorXMLData;
            }

        }

        private string GetOperationXML(ref string InputXML, bool UpdateFlag, string ObjectName, string MethodName)
        {

            OMInterface FrameworkObj = null;      
            OperationQueue OperationQueueObj = null;
            Operation OperationObj = null;
            String OutPutXML = null;
            string OperationXML = null;


            try
            {
                FrameworkObj = new OMInterface(m_UserID, m_CurrentLanguage, m_TenantName);
                OperationQueueObj = new OperationQueue(false);

                //decide the method and populate the operation
                if (MethodName == null)
                {
                    //if update flag is set call update data on the entity object
                    if (UpdateFlag)
                    {
                        MethodName = (ObjectName == "ENTITY") ? "UPDATEDATA" : "UPDATE";
                    }
                    //if not -  call createdata
                    else
                    {
                        MethodName = (ObjectName == "ENTITY") ? "CREATEDATA" : "CREATE";
                    }
                }
                OperationObj = new Operation(ObjectName, MethodName);
                OperationObj.AddParameter("INPUTXML", InputXML);
                OperationQueueObj.AddOperation(OperationObj);
                OperationXML = OperationQueueObj.Xml;

                InputXML = OperationXML;

                FrameworkObj = null;
                OperationQueueObj = null;
                OperationObj = null;
                return OutPutXML;

            }
            catch (Exception e)
            {
                throw e;
            }



        }
    }
}
