/*
 * Forwards requests from callers to several web service proxies and returns what they send back.
 * The services are type maintenance, utility, marketing workbench and process manager. Most
 * methods build a new service header from the base class's SessionID, UserID, TenantName and
 * CurrentLanguage, set the proxy Url from GetWebServiceURL, and return the service's status
 * string, which the doc comments describe as empty on success and error XML on failure. A few
 * methods chain calls. GetAssociatedAdditionaFacets walks a process definition and looks up each
 * facet type, GetAllRelationshipNames filters related facet XML, IsRelationshipForComponentExists
 * combines two lookups, and ExportPackage_Process prunes or re-exports a loaded package. The
 * process manager methods share the PMServiceObj field and reset only its Url before each call.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Xml;
using System.Xml.Schema;
using System.Xml.XPath;
using System.Data;
using System.Web;
using System.Web.Services;
using System.Xml.Linq;
using ALSolutionCommon = Welbeza.ALSolutionCommon;
namespace Welbeza.Solutions.Facade.PMFacade
{
    public partial class PMFacadeClass : Welbeza.Solutions.Facade.CommonFacade.BaseFacade
    {
        /// <summary>
        /// Contains Schema Detail
        /// </summary>
        /// <remarks></remarks>
        private System.Xml.Serialization.XmlSchemas obj_XmlSchema;

        /// <summary>
        /// Read only variable holding the service output tag name according to a specific mode, which is eithe life cycle or function
        /// </summary>
        /// <remarks></remarks>
        private string str_Mode;

        /// <summary>
        /// Used to initialise the header object for all invoked web services.
        /// </summary>
        /// <remarks></remarks>
        private Welbeza.WebServices.ALProcessManagerWS.ALServiceHeader RequestHeader;

        /// <summary>
        /// PM Web Serice instance
        /// </summary>
        /// <remarks></remarks>
        private Welbeza.WebServices.ALProcessManagerWS.ProcessManagerWS PMServiceObj;


        #region "PRIVATE METHODS"

        /// <summary>
        /// This method calls the ALMarketingWorkBench webservice for copy template documents
        /// </summary>
        /// <param name="OldandNewProcessIDs"> OldandNewProcessIDs</param>
        /// <returns>string</returns>
        private string CopyTemplateDocuments(string OldandNewProcessIDs)
        {
            // The proxy and its header are created only after a non-empty URL is found, so a
            // missing configuration entry costs no network call.
            Welbeza.WebServices.ALMarketingWorkBenchWS.ALMarketingWorkBenchWS ALMarketingWorkBenchWSObj = null;
            string str_OutPutXML = null;
            string str_ALMarketingWorkBenchURL = null;
            Welbeza.WebServices.ALMarketingWorkBenchWS.ALServiceHeader objMarketingWorkbenchALServiceHeader = null;
            //Try           
            try
            {
                // The endpoint is looked up by its service key; a null or empty result takes the
                // else branch below instead of calling the proxy.
                str_ALMarketingWorkBenchURL = GetWebServiceURL("ALMarketingWorkbenchWS");
                if (! string.IsNullOrEmpty(str_ALMarketingWorkBenchURL))
                {
                    objMarketingWorkbenchALServiceHeader = new Welbeza.WebServices.ALMarketingWorkBenchWS.ALServiceHeader();
                    // If SessionID or UserID cannot be converted to an unsigned 64-bit number,
                    // Convert.ToUInt64 throws and the catch rethrows, so the service is never
                    // called.
                    objMarketingWorkbenchALServiceHeader.SessionID =Convert.ToUInt64(SessionID);
                    objMarketingWorkbenchALServiceHeader.UserID=Convert.ToUInt64(UserID);
                    objMarketingWorkbenchALServiceHeader.TenantName=TenantName;
                    objMarketingWorkbenchALServiceHeader.Language=CurrentLanguage;
                    ALMarketingWorkBenchWSObj = new Welbeza.WebServices.ALMarketingWorkBenchWS.ALMarketingWorkBenchWS();
                    // Url and header must both be set on the proxy before the call, because the
                    // proxy sends them with the request.
                    ALMarketingWorkBenchWSObj.Url = str_ALMarketingWorkBenchURL;
                    ALMarketingWorkBenchWSObj.ALServiceHeaderValue = objMarketingWorkbenchALServiceHeader;
                    // OldandNewProcessIDs is passed through without parsing, and the service's
                    // reply string becomes this method's result unchanged.
                    str_OutPutXML = ALMarketingWorkBenchWSObj.CopyTemplateDocuments(OldandNewProcessIDs);
                }
                else
                {
                    // A missing endpoint is reported as error XML rather than an exception, so
                    // callers get the same kind of string they get from a failed service call.
                    str_OutPutXML = ALSolutionCommon.PrepareErrorXML("ALMarketingWorkbenchWS webservice not found");
                }
                return str_OutPutXML;
            }
            catch (Exception exp)
            {
                //throw the error
                throw exp;
            }
        }
        //CopyTemplateDocuments

        #endregion


        #region "PUBLIC METHODS"
        
        /// <summary>
        /// This method Removes ProcessFacet Relationship 
        /// </summary>
        /// <param name="RelationshipName"></param>
        /// <returns>on success empty string on error ErrorXML</returns>
        /// <remarks></remarks>
        public string RemoveProcessFacetRelationship(string RelationshipName)
        {
            string str_OutError = null;
            Welbeza.WebServices.ALTMSWS.ALTMSWS WSTypeMaintenace = null;
            Welbeza.WebServices.ALTMSWS.ALServiceHeader objTMSServiceHeaderValue=null;
            //Try       
            try
            {
                // A fresh header is built on every call, so each request carries the session,
                // user, tenant and language current at that moment.
                objTMSServiceHeaderValue = new Welbeza.WebServices.ALTMSWS.ALServiceHeader();
                objTMSServiceHeaderValue.SessionID=Convert.ToUInt64(SessionID);
                objTMSServiceHeaderValue.UserID=Convert.ToUInt64(UserID);
                objTMSServiceHeaderValue.TenantName=TenantName;
                objTMSServiceHeaderValue.Language=CurrentLanguage;                
                WSTypeMaintenace = new Welbeza.WebServices.ALTMSWS.ALTMSWS();
                WSTypeMaintenace.ALServiceHeaderValue = objTMSServiceHeaderValue;
                // The URL is assigned exactly as GetWebServiceURL returns it, with no emptiness
                // check before the call.
                WSTypeMaintenace.Url=GetWebServiceURL("ALTMSWS");
                // The relationship is removed by name alone, and the service's reply is returned
                // as the status string.
                str_OutError = WSTypeMaintenace.deleteRelationship(RelationshipName, false);
                return str_OutError;
            }
            catch (Exception exp)
            {
                //throw the error
                throw exp;
            }
        }

        /// <summary>
        /// This method creates ProcessFacetRelationship.
        /// </summary>
        /// <param name="ContainerTypeID"></param>
        /// <param name="ContainsTypeID"></param>
        /// <param name="RelationShipName"></param>
        /// <returns>on success empty string on error ErrorXML</returns>
        /// <remarks></remarks>
        public string CreateProcessFacetRelationship(string ContainerTypeID, string ContainsTypeID, string RelationShipName)
        {
            string str_OutError = null;
            string retStr = null;
            Welbeza.WebServices.ALTMSWS.ALTMSWS WSTypeMaintenace = null;
            Welbeza.WebServices.ALTMSWS.ALServiceHeader objTMSServiceHeaderValue=null;
            //Try            
            try
            {
                // Same header setup as the other type-maintenance wrappers; any conversion failure
                // in SessionID or UserID ends the method through the catch.
                objTMSServiceHeaderValue = new Welbeza.WebServices.ALTMSWS.ALServiceHeader();
                objTMSServiceHeaderValue.SessionID=Convert.ToUInt64(SessionID);
                objTMSServiceHeaderValue.UserID=Convert.ToUInt64(UserID);
                objTMSServiceHeaderValue.TenantName=TenantName;
                objTMSServiceHeaderValue.Language=CurrentLanguage;
                WSTypeMaintenace = new Welbeza.WebServices.ALTMSWS.ALTMSWS();
                WSTypeMaintenace.ALServiceHeaderValue = objTMSServiceHeaderValue;
                WSTypeMaintenace.Url=GetWebServiceURL("ALTMSWS");
                // The container side is fixed to the "ENTITY" kind and the contained side to
                // "FACET", with relationship type "COMPOSITION". Only retStr is returned, so
                // whatever the service writes into str_OutError is not passed to the caller.
                retStr = WSTypeMaintenace.addRelationship("ENTITY", ContainerTypeID, "FACET", ContainsTypeID, RelationShipName, "COMPOSITION", ref str_OutError);
                return retStr;
            }
            catch (Exception exp)
            {
                //throw the error
                throw exp;
            }
        }

        /// <summary>
        /// This method gets all FacetTypes.
        /// </summary>
        /// <param name="FacetTypes"></param>
        /// <returns>on success empty string on error ErrorXML</returns>
        /// <remarks></remarks>
        public string GetAllFacetTypes(ref string FacetTypes)
        {
            string str_OutError = null;
            Welbeza.WebServices.ALTMSWS.ALTMSWS WSTypeMaintenace = null;
            Welbeza.WebServices.ALTMSWS.ALServiceHeader objTMSServiceHeaderValue=null;
            //Try            
            try
            {
                // Header values come from base class members at call time, so calls made under
                // different sessions never share a header.
                objTMSServiceHeaderValue = new Welbeza.WebServices.ALTMSWS.ALServiceHeader();
                objTMSServiceHeaderValue.SessionID=Convert.ToUInt64(SessionID);
                objTMSServiceHeaderValue.UserID=Convert.ToUInt64(UserID);
                objTMSServiceHeaderValue.TenantName=TenantName;
                objTMSServiceHeaderValue.Language=CurrentLanguage;
                WSTypeMaintenace = new Welbeza.WebServices.ALTMSWS.ALTMSWS();
                WSTypeMaintenace.ALServiceHeaderValue = objTMSServiceHeaderValue;
                WSTypeMaintenace.Url=GetWebServiceURL("ALTMSWS");
                // The object kind "FACET" limits the listing to facet types. FacetTypes is passed
                // by ref so the service's list reaches the caller, while the returned string
                // carries only the status.
                str_OutError = WSTypeMaintenace.getAllObjectTypes("FACET", ref FacetTypes);
                return str_OutError;
            }
            catch (Exception exp)
            {
                //throw the error
                throw exp;
            }
        }

        /// <summary>
        /// This method gets FacetTypeFields.
        /// </summary>
        /// <param name="FacetTypeID"></param>
        /// <param name="FacetTypes"></param>
        /// <returns>on success empty string on error ErrorXML</returns>
        /// <remarks></remarks>
        public string GetFacetTypeFields(string FacetTypeID, ref string FacetTypes)
        {
            string str_OutError = null;
            Welbeza.WebServices.ALTMSWS.ALTMSWS WSTypeMaintenace = null;
            Welbeza.WebServices.ALTMSWS.ALServiceHeader objTMSServiceHeaderValue=null;
            //Try   
            try
            {
                objTMSServiceHeaderValue = new Welbeza.WebServices.ALTMSWS.ALServiceHeader();
                objTMSServiceHeaderValue.SessionID=Convert.ToUInt64(SessionID);
                objTMSServiceHeaderValue.UserID=Convert.ToUInt64(UserID);
                objTMSServiceHeaderValue.TenantName=TenantName;
                objTMSServiceHeaderValue.Language=CurrentLanguage;
                WSTypeMaintenace = new Welbeza.WebServices.ALTMSWS.ALTMSWS();
                WSTypeMaintenace.ALServiceHeaderValue = objTMSServiceHeaderValue;
                WSTypeMaintenace.Url=GetWebServiceURL("ALTMSWS");
                // Looks a facet type up by ID. GetAssociatedAdditionaFacets calls this for each
                // related facet and reads TYPE/PRIMARYKEY from the XML written into FacetTypes.
                str_OutError = WSTypeMaintenace.getTypeInfo("FACET", FacetTypeID, ref FacetTypes);
                return str_OutError;
            }
            catch (Exception exp)
            {
                //throw the error
                 throw exp;
            }
        }

        /// <summary>
        /// This method gets FacetTypeFieldsByName.
        /// </summary>
        /// <param name="FacetTypeName"></param>
        /// <param name="FacetTypes"></param>
        /// <returns>on success empty string on error ErrorXML</returns>
        /// <remarks></remarks>
        public string GetFacetTypeFieldsByName(string FacetTypeName, ref string FacetTypes)
        {
            string str_OutError = null;

            Welbeza.WebServices.ALTMSWS.ALServiceHeader objTMSServiceHeaderValue = null;
            Welbeza.WebServices.ALTMSWS.ALTMSWS WSTypeMaintenace = null;
            //Try 
            try
            {
                objTMSServiceHeaderValue = new Welbeza.WebServices.ALTMSWS.ALServiceHeader();
                objTMSServiceHeaderValue.SessionID=Convert.ToUInt64(SessionID);
                objTMSServiceHeaderValue.UserID=Convert.ToUInt64(UserID);
                objTMSServiceHeaderValue.TenantName=TenantName;
                objTMSServiceHeaderValue.Language=CurrentLanguage;
                WSTypeMaintenace = new Welbeza.WebServices.ALTMSWS.ALTMSWS();
                WSTypeMaintenace.ALServiceHeaderValue = objTMSServiceHeaderValue;
                WSTypeMaintenace.Url=GetWebServiceURL("ALTMSWS");
                // Makes the same service call with the same arguments as GetFacetTypeByName: a
                // by-name lookup of kind "FACET", with the type XML returned through the ref
                // parameter.
                str_OutError = WSTypeMaintenace.GetTypeInfobyName("FACET", FacetTypeName, ref FacetTypes);
                return str_OutError;                
            }
            catch (Exception exp)
            {
                //throw the error
                throw exp;
            }
        }

        /// <summary>
        /// This method gets EntityTypeByName.
        /// </summary>
        /// <param name="EntityTypeName"></param>
        /// <param name="EntityTypeXML"></param>
        /// <returns>on success empty string on error ErrorXML</returns>
        /// <remarks></remarks>
        public string GetEntityTypeByName(string EntityTypeName, ref string EntityTypeXML)
        {
            string retStr = null;
            Welbeza.WebServices.ALTMSWS.ALServiceHeader objTMSServiceHeaderValue = null;
            Welbeza.WebServices.ALTMSWS.ALTMSWS WSTypeMaintenace = null;
            //Try 
            try
            {
                objTMSServiceHeaderValue = new Welbeza.WebServices.ALTMSWS.ALServiceHeader();
                objTMSServiceHeaderValue.SessionID = Convert.ToUInt64(SessionID);
                objTMSServiceHeaderValue.UserID = Convert.ToUInt64(UserID);
                objTMSServiceHeaderValue.TenantName = TenantName;
                objTMSServiceHeaderValue.Language = CurrentLanguage;
                WSTypeMaintenace = new Welbeza.WebServices.ALTMSWS.ALTMSWS();
                WSTypeMaintenace.ALServiceHeaderValue = objTMSServiceHeaderValue;
                WSTypeMaintenace.Url = GetWebServiceURL("ALTMSWS");
                // Uses the same by-name lookup as the facet methods but with the kind "ENTITY", so
                // only entity types are matched.
                retStr = WSTypeMaintenace.GetTypeInfobyName("ENTITY", EntityTypeName, ref EntityTypeXML);
                return retStr;
            }
            catch (Exception exp)
            {
                //throw the error
                throw exp;
            }
        }

		/// <summary>
		/// Reports whether the schema has an associated named hierarchy. It returns true only when
		/// the service returns exactly null. An empty string counts as false here, and the
		/// hierarchy ID read back is not handed to the caller.
		/// </summary>
		public bool IsNamedHierarchy(string SchemaID)
		{
			string str_OutError = null;
			Welbeza.WebServices.ALTMSWS.ALServiceHeader objTMSServiceHeaderValue = null;
			Welbeza.WebServices.ALTMSWS.ALTMSWS WSTypeMaintenace = null;
			string str_NamedHierarchyID = null;
			//Try 
			try
			{
				objTMSServiceHeaderValue = new Welbeza.WebServices.ALTMSWS.ALServiceHeader();
				objTMSServiceHeaderValue.SessionID=Convert.ToUInt64(SessionID);
				objTMSServiceHeaderValue.UserID=Convert.ToUInt64(UserID);
				objTMSServiceHeaderValue.TenantName=TenantName;
				objTMSServiceHeaderValue.Language=CurrentLanguage;
				WSTypeMaintenace = new Welbeza.WebServices.ALTMSWS.ALTMSWS();
                WSTypeMaintenace.ALServiceHeaderValue = objTMSServiceHeaderValue;
				WSTypeMaintenace.Url=GetWebServiceURL("ALTMSWS");
				// str_NamedHierarchyID receives the service's output, but only the status string
				// decides the result.
				str_OutError = WSTypeMaintenace.GetAssociatedNamedHierarchy(SchemaID, ref str_NamedHierarchyID);
			    if (str_OutError == null)
			    {
			        return true;
			    }
                return false;
			}
			catch (Exception exp)
			{
				//throw the error
				throw exp;
			}
		}

        /// <summary>
        /// Works in two service round trips. It first gets the named hierarchy XML associated with
        /// SchemaID, then reads its NAMEDHIERARCHYID and asks for that hierarchy's child values,
        /// which are written into OutputXML.
        /// </summary>
        public string GetNamedHierarchyFromSchemaID(string SchemaID, ref string OutputXML)
		{
			string str_OutError = null;
			Welbeza.WebServices.ALTMSWS.ALServiceHeader objTMSServiceHeaderValue = null;
			string str_NamedHierarchyXML = null;
			XmlDocument NamedHierarchyXMLObj = null;
			XmlNode NamedHierarchyIDNodeObj = null;
			Welbeza.WebServices.ALTMSWS.ALTMSWS WSTypeMaintenace = null;
			//Try 
			try
			{
				objTMSServiceHeaderValue = new Welbeza.WebServices.ALTMSWS.ALServiceHeader();
				objTMSServiceHeaderValue.SessionID=Convert.ToUInt64(SessionID);
				objTMSServiceHeaderValue.UserID=Convert.ToUInt64(UserID);
				objTMSServiceHeaderValue.TenantName=TenantName;
				objTMSServiceHeaderValue.Language=CurrentLanguage;
				NamedHierarchyXMLObj = new XmlDocument();
				WSTypeMaintenace = new Welbeza.WebServices.ALTMSWS.ALTMSWS();
                WSTypeMaintenace.ALServiceHeaderValue = objTMSServiceHeaderValue;
				WSTypeMaintenace.Url=GetWebServiceURL("ALTMSWS");
				str_OutError = WSTypeMaintenace.GetAssociatedNamedHierarchy(SchemaID, ref str_NamedHierarchyXML);
				// Unlike IsNamedHierarchy, null and empty are both treated as success here; any
				// other status is returned at once and OutputXML is left as the caller passed it.
				if (!string.IsNullOrEmpty(str_OutError))
				{
					return str_OutError;
				}
				// The returned hierarchy XML must be well formed; otherwise LoadXml throws and the
				// catch rethrows.
				NamedHierarchyXMLObj.LoadXml(str_NamedHierarchyXML);
				// The descendant axis finds the element at any depth, and the first match in
				// document order is used. The XML must contain a NAMEDHIERARCHYID element, because
				// its text is the ID passed on below.
				NamedHierarchyIDNodeObj = NamedHierarchyXMLObj.SelectSingleNode("descendant::NAMEDHIERARCHYID");
				// The same proxy and header serve the second call, and its status string becomes
				// the method's result.
				str_OutError = WSTypeMaintenace.getChildvalues(NamedHierarchyIDNodeObj.InnerText, false, ref OutputXML);
				return str_OutError;
			}
			catch (Exception exp)
			{
				//throw the error
				throw exp;
			}
		}

        /// <summary>
        /// This method will return true if the relationship is already created in the DB
        /// </summary>
        /// <param name="RelationshipName">Name of Relationship to be checked , relative to Package Designer </param>
        /// <param name="xml_TypeInfoXML">string outout paramter</param>
        /// <returns>String</returns>
        /// <remarks></remarks>
        public bool IsRelationShipExists(string RelationshipName,out string xml_TypeInfoXML)
        {
            string str_OutError = null;
            Welbeza.WebServices.ALTMSWS.ALTMSWS WSTypeMaintenace = null;
            Welbeza.WebServices.ALTMSWS.ALServiceHeader objTMSServiceHeaderValue=null;
            //Try
            try
            {
                objTMSServiceHeaderValue = new Welbeza.WebServices.ALTMSWS.ALServiceHeader();
                objTMSServiceHeaderValue.SessionID=Convert.ToUInt64(SessionID);
                objTMSServiceHeaderValue.UserID=Convert.ToUInt64(UserID);
                objTMSServiceHeaderValue.TenantName=TenantName;
                objTMSServiceHeaderValue.Language=CurrentLanguage;
                // The out parameter is set to null before it is passed by ref, because C# requires
                // a ref argument to be assigned first. It also gives the caller a defined value if
                // the service writes nothing.
                xml_TypeInfoXML = null;
                WSTypeMaintenace = new Welbeza.WebServices.ALTMSWS.ALTMSWS();
                WSTypeMaintenace.ALServiceHeaderValue = objTMSServiceHeaderValue;
                WSTypeMaintenace.Url=GetWebServiceURL("ALTMSWS");
                // The relationship is looked up by its name only; the XML describing it, if found,
                // comes back through the out parameter.
                str_OutError=WSTypeMaintenace.readRelationshipByName(RelationshipName,ref xml_TypeInfoXML);
                // True requires both an empty status and non-empty XML. A service error and a
                // missing relationship both give false, so callers cannot tell them apart from the
                // result.
                if (string.IsNullOrEmpty(str_OutError))
                {
                    if (!string.IsNullOrEmpty(xml_TypeInfoXML))
                    {
                        return true;
                    }
                }
                return false;
            }
            catch (Exception exp)
            {
                //throw the error
                throw exp;
            }
        }

        /// <summary>
        /// This function will return the AdditionalFacets
        /// </summary>
        /// <param name="PackageDefinitionID"></param>
        /// <param name="ProcessDefinitionID"></param>
        /// <param name="AdditionalFacetList">string output paramter</param>
        /// <returns>String</returns>
        public string GetAssociatedAdditionaFacets(string PackageDefinitionID, string ProcessDefinitionID, out string AdditionalFacetList)
        {
            // Builds a semicolon-separated list of "RelationshipName$PrimaryKey" pairs for the
            // facets named in a process definition. For example, two facets with relationships
            // ProcRev and Budget and primary keys REVID and BUDID give
            // "ProcRev$REVID;Budget$BUDID".
            string retStr = null;
            string str_ProcessXML = null;
            string FacetTypeID = null;
            string RelationShipName = null;
            string FacetTypeXML = null;
            System.Text.StringBuilder sb = null;
            System.IO.StringReader strReader = null;
            System.Xml.XPath.XPathDocument processXPDocument = null;
            System.Xml.XPath.XPathDocument FacetXPDocument = null;
            System.Xml.XPath.XPathNavigator XPNavigator = null;
            System.Xml.XPath.XPathNavigator XPNavigatorFacet = null;
            System.Xml.XPath.XPathNavigator FacetNav = null;
            System.Xml.XPath.XPathNavigator PrimaryNode = null;
            System.Xml.XPath.XPathNodeIterator nodeIterator = null;
            string str_primaryFacetKey = null;
            //Try
            try
            {
                // Any error from loading the process definition becomes the return value, and the
                // facet list below stays empty.
                retStr = GetProcessDefinitionByID(PackageDefinitionID, ProcessDefinitionID, out str_ProcessXML);
                sb = new System.Text.StringBuilder();
                // Parsing happens only when the lookup succeeded and actually returned XML;
                // otherwise the method falls through with an empty list.
                if (string.IsNullOrEmpty(retStr) && !string.IsNullOrEmpty(str_ProcessXML))
                {
                    strReader = new System.IO.StringReader(str_ProcessXML);
                    processXPDocument = new System.Xml.XPath.XPathDocument(strReader);
                    XPNavigator = processXPDocument.CreateNavigator();
                    // Related facets are expected under WORKFLOWPROCESS/PROCESS_RELATEDFACETS; a
                    // definition without that element yields an empty list without error.
                    XPNavigatorFacet = XPNavigator.SelectSingleNode("WORKFLOWPROCESS/PROCESS_RELATEDFACETS");
                    if (XPNavigatorFacet != null)
                    {
                        // Moving to First Facet's node of XML.
                        nodeIterator = XPNavigatorFacet.Select("FACET");
                        // The Count guard skips the loop entirely when PROCESS_RELATEDFACETS has
                        // no FACET children.
                        if (nodeIterator.Count > 0)
                        {
                            System.Xml.XPath.XPathNavigator FacetChildNav = null;
                            while (nodeIterator.MoveNext())
                            {
                                FacetChildNav = nodeIterator.Current;
                                // Each FACET element must carry FACETTYPEID and RELATIONSHIPNAME
                                // children, because their values are read directly.
                                FacetTypeID = FacetChildNav.SelectSingleNode("FACETTYPEID").Value;
                                RelationShipName = FacetChildNav.SelectSingleNode("RELATIONSHIPNAME").Value;
                                // The status from GetFacetTypeFields is not captured. retStr in
                                // the next check is still the process lookup's result, already
                                // known to be empty, so only a non-empty FacetTypeXML decides
                                // whether this facet is added.
                                GetFacetTypeFields(FacetTypeID, ref FacetTypeXML);
                                if (string.IsNullOrEmpty(retStr) && !string.IsNullOrEmpty(FacetTypeXML))
                                {
                                    strReader = new System.IO.StringReader(FacetTypeXML);
                                    FacetXPDocument = new System.Xml.XPath.XPathDocument(strReader);
                                    FacetNav = FacetXPDocument.CreateNavigator();
                                    // The facet type XML must have a TYPE/PRIMARYKEY element; its
                                    // value becomes the part after the dollar sign.
                                    PrimaryNode = FacetNav.SelectSingleNode("TYPE/PRIMARYKEY");
                                    str_primaryFacetKey = PrimaryNode.Value;
                                    // A semicolon is written only before the second and later
                                    // entries, so the list never starts or ends with a separator.
                                    if (sb.Length > 0)
                                    {
                                        sb.AppendFormat(";{0}${1}", RelationShipName, str_primaryFacetKey);
                                    }
                                    else
                                    {
                                        sb.AppendFormat("{0}${1}", RelationShipName, str_primaryFacetKey);
                                    }
                                }
                            }
                        }
                    }
                }
                // The out parameter is assigned on every normal return: an empty string when there
                // was an error or no facets, otherwise the joined pairs.
                AdditionalFacetList = sb.ToString();
                return retStr;
            }
            catch (Exception exp)
            {
                //throw the error
                throw exp;
            }
        }

        /// <summary>
        /// This method calls the webservice which AddValue
        /// </summary>
        /// <param name="NHRootID">NHRootID</param>
        /// <param name="ParentNHID">ParentNHID</param>
        /// <param name="value">value</param>
        /// <param name="Description">Description</param> 
        /// <param name="NHID">NHID</param>
        /// <param name="NHXML">NHXML</param>
        /// <param name="IsBuiltIn">IsBuiltIn</param>
        /// <param name="IsChildAllowed">IsChildAllowed</param>
        /// <returns>strOutput</returns>
        public string AddNamedHierarchyValue(string NHRootID, string ParentNHID, string value, string Description,
            ref string NHID, ref string NHXML, string IsBuiltIn, string IsChildAllowed)

        {
            // This wrapper adds a node under a named hierarchy through the type-maintenance
            // service.
            string strOutput = null;
            Welbeza.WebServices.ALTMSWS.ALServiceHeader objTMSServiceHeaderValue = null;
            Welbeza.WebServices.ALTMSWS.ALTMSWS WSTypeMaintenace = null;
            //Try 
            try
            {
                objTMSServiceHeaderValue = new Welbeza.WebServices.ALTMSWS.ALServiceHeader();
                objTMSServiceHeaderValue.SessionID=Convert.ToUInt64(SessionID);
                objTMSServiceHeaderValue.UserID=Convert.ToUInt64(UserID);
                objTMSServiceHeaderValue.TenantName=TenantName;
                objTMSServiceHeaderValue.Language=CurrentLanguage;
                WSTypeMaintenace = new Welbeza.WebServices.ALTMSWS.ALTMSWS();
                WSTypeMaintenace.ALServiceHeaderValue = objTMSServiceHeaderValue;
                WSTypeMaintenace.Url=GetWebServiceURL("ALTMSWS");
                // NHID and NHXML are passed by ref so the service can hand back the new node's ID
                // and XML. IsBuiltIn and IsChildAllowed are forwarded as strings without checks.
                strOutput = WSTypeMaintenace.addNamedHierarchyValue(NHRootID, ParentNHID, value, Description, ref NHID, ref NHXML, IsBuiltIn, IsChildAllowed);
                return strOutput;
            }
            catch (Exception exp)
            {
                //throw the error
                throw exp;
            }
        }
        
        /// <summary>
        /// This method calls the webservice which get's Associated Attributes
        /// </summary>
        /// <param name="ObjectType">ObjectType</param>
        /// <param name="TypeName">TypeName</param>
        /// <param name="HierarchyLevel">HierarchyLevel</param>
        /// <param name="FacetsXML">FacetsXML</param>
        /// <returns>string</returns>
        public string GetAssociatedAdditionalFacets(string ObjectType, string TypeName, string HierarchyLevel, out string FacetsXML)
        {
            // GetAllRelationshipNames calls this wrapper and filters the related facet XML it
            // returns.
            string strOutput = null;
            Welbeza.WebServices.ALTMSWS.ALTMSWS WSTypeMaintenace = null;
            Welbeza.WebServices.ALTMSWS.ALServiceHeader objTMSServiceHeaderValue = null;
            //Try 
            try
            {
                objTMSServiceHeaderValue = new Welbeza.WebServices.ALTMSWS.ALServiceHeader();
                objTMSServiceHeaderValue.SessionID=Convert.ToUInt64(SessionID);
                objTMSServiceHeaderValue.UserID=Convert.ToUInt64(UserID);
                objTMSServiceHeaderValue.TenantName=TenantName;
                objTMSServiceHeaderValue.Language=CurrentLanguage;
                WSTypeMaintenace = new Welbeza.WebServices.ALTMSWS.ALTMSWS();
                WSTypeMaintenace.ALServiceHeaderValue = objTMSServiceHeaderValue;
                WSTypeMaintenace.Url=GetWebServiceURL("ALTMSWS");
                // FacetsXML is filled directly by the proxy's out parameter, and the status string
                // is returned unchanged.
                strOutput = WSTypeMaintenace.GetAssociatedAdditionalFacets(ObjectType, TypeName, HierarchyLevel, out FacetsXML);
                return strOutput;
            }
            catch (Exception exp)
            {
                //throw the error
                throw exp;
            }
        }

        /// <summary>
        /// This method gets FacetsByName.
        /// </summary>
        /// <param name="str_FacetTypeName"></param>
        /// <param name="xml_FacetTypeXML"></param>
        /// <returns>on success empty string on error ErrorXML</returns>
        /// <remarks></remarks>
        public string GetFacetTypeByName(string str_FacetTypeName, ref string xml_FacetTypeXML)
        {
            // IsRelationshipForComponentExists calls this with "PROCESSREVIEWDETAILS" to find that
            // facet type's TYPEID.
            string retStr = null;
            Welbeza.WebServices.ALTMSWS.ALServiceHeader objTMSServiceHeaderValue = null;
            Welbeza.WebServices.ALTMSWS.ALTMSWS WSTypeMaintenace = null;
            //Try 
            try
            {
                objTMSServiceHeaderValue = new Welbeza.WebServices.ALTMSWS.ALServiceHeader();
                objTMSServiceHeaderValue.SessionID=Convert.ToUInt64(SessionID);
                objTMSServiceHeaderValue.UserID=Convert.ToUInt64(UserID);
                objTMSServiceHeaderValue.TenantName=TenantName;
                objTMSServiceHeaderValue.Language=CurrentLanguage;
                WSTypeMaintenace = new Welbeza.WebServices.ALTMSWS.ALTMSWS();
                WSTypeMaintenace.ALServiceHeaderValue = objTMSServiceHeaderValue;
                WSTypeMaintenace.Url=GetWebServiceURL("ALTMSWS");
                // The lookup is by type name with the kind "FACET", and the type XML comes back
                // through the ref parameter.
                retStr = WSTypeMaintenace.GetTypeInfobyName("FACET", str_FacetTypeName, ref xml_FacetTypeXML);
                return retStr;
            }
            catch (Exception exp)
            {
                //throw the error
                throw exp;
            }
        }

        /// <summary>
        /// This method creates a Facet to Facet relationship.
        /// </summary>
        /// <param name="str_ContainerFacetTypeID"></param>
        /// <param name="str_ContainsFacetTypeID"></param>
        /// <param name="str_RelationShipName"></param>
        /// <param name="str_RelationShipType"></param>
        /// <returns>string</returns>
        /// <remarks></remarks>
        public string CreateFacetToFacetRelationship(string str_ContainerFacetTypeID, string str_ContainsFacetTypeID, string str_RelationShipName, string str_RelationShipType)
        {
            // Unlike CreateProcessFacetRelationship, both ends here are of kind "FACET" and the
            // relationship type comes from the caller instead of being fixed.
            string retStr = null;
            string str_OutError = null;
            Welbeza.WebServices.ALTMSWS.ALTMSWS WSTypeMaintenace = null;
            Welbeza.WebServices.ALTMSWS.ALServiceHeader objTMSServiceHeaderValue=null;
            //Try 
            try
            {
                objTMSServiceHeaderValue = new Welbeza.WebServices.ALTMSWS.ALServiceHeader();
                objTMSServiceHeaderValue.SessionID=Convert.ToUInt64(SessionID);
                objTMSServiceHeaderValue.UserID=Convert.ToUInt64(UserID);
                objTMSServiceHeaderValue.TenantName=TenantName;
                objTMSServiceHeaderValue.Language=CurrentLanguage;
                WSTypeMaintenace = new Welbeza.WebServices.ALTMSWS.ALTMSWS();
                WSTypeMaintenace.ALServiceHeaderValue = objTMSServiceHeaderValue;
                WSTypeMaintenace.Url = GetWebServiceURL("ALTMSWS");
                // As in the entity-facet version, only retStr is returned and the ref error output
                // is not passed on.
                retStr = WSTypeMaintenace.addRelationship("FACET", str_ContainerFacetTypeID, "FACET", str_ContainsFacetTypeID, str_RelationShipName, str_RelationShipType, ref str_OutError);
                return retStr;
            }
            catch (Exception exp)
            {
                //throw the error
                throw exp;
            }
        }


        /// <summary>
        /// This method gets All Relationship Names.
        /// </summary>
        /// <param name="str_Object1"></param>
        /// <param name="str_Object2"></param>
        /// <param name="str_ObjectsType"></param>
        /// <param name="str_RelationshipNames"></param>
        /// <returns>on success empty string on error ErrorXML</returns>
        /// <remarks></remarks>
         public string GetAllRelationshipNames(string str_Object1,string str_Object2, string str_ObjectsType,out string str_RelationshipNames)
        {
            // Collects the names of relationships between str_Object1 and non-built-in related
            // facet types named str_Object2, joined with commas.
            string retStr = null;
            System.Xml.XPath.XPathDocument xpDoc = null;
            System.Xml.XPath.XPathNodeIterator nodeIterator= null;
            string str_RelatedFacet = null;
            try
            {
                // Starting from null means the out value stays null whenever nothing matches or
                // the lookup fails.
                str_RelationshipNames = null;
                // str_ObjectsType is passed both as the object type and as the hierarchy level
                // argument, and str_Object1 is passed as the type name.
                retStr = GetAssociatedAdditionalFacets(str_ObjectsType,str_Object1, str_ObjectsType, out str_RelatedFacet);
                if (string.IsNullOrEmpty(retStr) && ! string.IsNullOrEmpty(str_RelatedFacet))
                {
                    xpDoc = new System.Xml.XPath.XPathDocument(new StringReader(str_RelatedFacet));
                    // Matches only related types whose ISBUILTIN is '0' and whose TYPENAME equals
                    // str_Object2, which is placed literally between single quotes in the
                    // expression.
                    nodeIterator = xpDoc.CreateNavigator().Select("TYPE/RELATEDFACETTYPECOLLECTION/TYPE[ISBUILTIN = '0' and TYPENAME = '" + str_Object2   + "']");
                    foreach (System.Xml.XPath.XPathNavigator node  in nodeIterator)
                    {
                        // Every match adds its RelationshipName attribute and a trailing comma. A
                        // match with no such attribute adds just a comma, since GetAttribute
                        // returns an empty string.
                        str_RelationshipNames = str_RelationshipNames + node .GetAttribute("RelationshipName","") + ",";
                    }
                }
                if (! string.IsNullOrEmpty(str_RelationshipNames))
                {
                    // Drops the final comma, so "R1,R2," becomes "R1,R2".
                    str_RelationshipNames = str_RelationshipNames.Remove(str_RelationshipNames.Length - 1, 1);
                }
                return retStr;
            }
            catch (Exception exp)
            {
                //throw the error
                throw exp;
            }
        }

        /// <summary>
        /// This method Checks if Relationship For ComponentExists.
        /// </summary>
        /// <param name="str_ComponentFacetTypeID"></param>
        /// <param name="str_RelationShipName"></param>
        /// <param name="bool_RelationshipExists"></param>
        /// <param name="str_ProcessRFaceTypeId"></param>
        /// <returns>on success empty string on error ErrorXML</returns>
        /// <remarks></remarks>
        public string IsRelationshipForComponentExists(string str_ComponentFacetTypeID, string str_RelationShipName, out bool bool_RelationshipExists, out string str_ProcessRFaceTypeId)
        {
            // Unlike the other public methods, this one has no try/catch, so any exception from
            // the lookups or XML parsing reaches the caller directly.
            string retStr = null;
            string xml_FacetByPDRef = null;
            string xml_TypeInfoXML = null;
            XElement objXML = null;
            XElement objRelationships = null;
            XElement elementContainer = null;
            XElement elementChild = null;
            // Both out parameters are set first so they hold defined values on every return path.
            bool_RelationshipExists = false;
            str_ProcessRFaceTypeId = null;
            // The ID of the facet type named PROCESSREVIEWDETAILS is looked up first and serves as
            // the container ID expected in the relationship.
            retStr = GetFacetTypeByName("PROCESSREVIEWDETAILS", ref xml_FacetByPDRef);
            if (string.IsNullOrEmpty(retStr) && ! string.IsNullOrEmpty(xml_FacetByPDRef))
            {
                objXML = XElement.Load(XmlReader.Create(new StringReader(xml_FacetByPDRef)));
                // TYPEID is read as a direct child of the root element; if it is missing,
                // str_ProcessRFaceTypeId stays null.
                if (objXML.XPathSelectElement("TYPEID") != null)
                {
                    str_ProcessRFaceTypeId = objXML.XPathSelectElement("TYPEID").Value;
                }
            }
            // This overwrites the default false with whether a relationship of this name exists
            // and returned XML.
            bool_RelationshipExists = IsRelationShipExists(str_RelationShipName, out xml_TypeInfoXML);
            if (bool_RelationshipExists && ! string.IsNullOrEmpty(xml_TypeInfoXML))
            {
                objRelationships = XElement.Load(XmlReader.Create(new StringReader(xml_TypeInfoXML)));
                // Each XPath looks for a child whose text equals the given ID. CONTAINERTYPEID
                // must match the review facet's type ID and CONTAINSTYPEID must match the
                // component's facet type ID.
                elementContainer = objRelationships.XPathSelectElement("CONTAINERTYPEID[text() ='" + str_ProcessRFaceTypeId + "']");
                elementChild = objRelationships.XPathSelectElement("CONTAINSTYPEID[text() ='" + str_ComponentFacetTypeID + "']");
                // If either end differs, the name is already used for some other pair of types and
                // the method returns "Relationship_Already_Exits". For example, the same name with
                // a different CONTAINSTYPEID takes this branch, while an exact match of both falls
                // through.
                if (elementContainer == null || elementChild == null)
                {
                    retStr = "Relationship_Already_Exits";
                    return retStr;
                }
            }
            // On an exact match or a missing relationship, the status from the
            // PROCESSREVIEWDETAILS lookup is returned, so a lookup error shows here even when the
            // relationship check passed.
            return retStr;
        }

        /// <summary>
        /// This method will load the PackageDesigner/ProcessDesigner Named hierarchy
        /// </summary>
        /// <param name="ParticipantListXML">ParticipantList</param>
        /// <returns>string</returns>
        /// <remarks></remarks>
        public string GetParticipantList( out string ParticipantListXML)
        {
            string str_OutError = null;
            Welbeza.WebServices.ALUtilityWS.Utility objUtility = null;
            Welbeza.WebServices.ALUtilityWS.ALServiceHeader objTMSServiceHeaderValue = null;
            //Try
            try
            {
                objTMSServiceHeaderValue = new Welbeza.WebServices.ALUtilityWS.ALServiceHeader();
                objTMSServiceHeaderValue.SessionID=Convert.ToUInt64(SessionID);
                objTMSServiceHeaderValue.UserID=Convert.ToUInt64(UserID);
                objTMSServiceHeaderValue.TenantName=TenantName;
                objTMSServiceHeaderValue.Language=CurrentLanguage;
                objUtility = new Welbeza.WebServices.ALUtilityWS.Utility();
                objUtility.ALServiceHeaderValue = objTMSServiceHeaderValue;
                objUtility.Url=GetWebServiceURL("ALUtilityWS");
                // Always reads the named hierarchy called "RESOURCETYPE". Unlike
                // GetNamedHierarchyByName, the output XML is left as the service set it even when
                // an error is returned.
                str_OutError = objUtility.GetNamedHierarchyByName("RESOURCETYPE", out ParticipantListXML);
                return str_OutError;
            }
            catch (Exception exp)
            {
                //throw the error
                throw exp;
            }
        }

        /// <summary>
        /// This method will load the PackageDesigner/ProcessDesigner Named hierarchy
        /// </summary>
        /// <param name="NamedHeirarchyName">Named Heirarchy Name</param>
        /// <param name="NamedHeirarchyXML">FacetNames</param>
        /// <returns>string</returns>
        /// <remarks></remarks>
        public string GetNamedHierarchyByName(string NamedHeirarchyName, out string NamedHeirarchyXML)
        {
            // Reads a named hierarchy by name through the utility service and returns null on
            // success.
            string str_OutError = null;
            Welbeza.WebServices.ALUtilityWS.Utility objUtility = null;
            Welbeza.WebServices.ALUtilityWS.ALServiceHeader objTMSServiceHeaderValue = null;
            //Try
            try
            {
                objTMSServiceHeaderValue = new Welbeza.WebServices.ALUtilityWS.ALServiceHeader();
                objTMSServiceHeaderValue.SessionID=Convert.ToUInt64(SessionID);
                objTMSServiceHeaderValue.UserID=Convert.ToUInt64(UserID);
                objTMSServiceHeaderValue.TenantName=TenantName;
                objTMSServiceHeaderValue.Language=CurrentLanguage;
                objUtility = new Welbeza.WebServices.ALUtilityWS.Utility();
                objUtility.ALServiceHeaderValue = objTMSServiceHeaderValue;
                objUtility.Url=GetWebServiceURL("ALUtilityWS");
                str_OutError = objUtility.GetNamedHierarchyByName(NamedHeirarchyName, out NamedHeirarchyXML);
                // Any non-null status, including an empty string, counts as an error. The output
                // is cleared so callers never see XML alongside an error.
                if (str_OutError != null)
                {
                    NamedHeirarchyXML = null;
                    return str_OutError;
                }
                // Success is reported as null rather than as the service's string.
                return null;
            }
            catch (Exception exp)
            {
                // The output is cleared before the exception is rethrown.
                NamedHeirarchyXML = null;
                //throw the error
                throw exp;
            }
        }
        

        /// <summary>
        /// This method calls the Process WebService Get Process method.
        /// </summary>
        /// <param name="ProcessID"></param>
        /// <param name="AssociationXML"></param>
        /// <param name="AttributesXML"></param>
        /// <param name="OutputXML"></param>
        /// <returns>string</returns>
        /// <remarks></remarks>
        public string GetProcess(string ProcessID, string AssociationXML, string AttributesXML, out string OutputXML)
        {
            string retStrProcess = null;
            //Try
            try
            {
                // PMServiceObj is a shared field, not a new proxy. Only its Url is refreshed here
                // and no header is built, so the call uses whatever header state the proxy already
                // holds.
                PMServiceObj.Url = GetWebServiceURL("ALProcessManagerWS");
                // ProcessID is converted to an unsigned 64-bit number before the call; a
                // non-numeric or negative value throws and no request is sent.
                retStrProcess = PMServiceObj.GetProcess(Convert.ToUInt64(ProcessID), AssociationXML, AttributesXML, out OutputXML);
                return retStrProcess;
            }
            catch (Exception exp)
            {
                //throw the error
                throw exp;
            }

        }

        /// <summary>
        /// This method calls the Process WebService CreateProcess methods.
        /// </summary>
        /// <param name="PackageDefinitionID"></param>
        /// <param name="ProcessDefinitionID"></param>
        /// <param name="ChildInstantiation"></param>
        /// <param name="CalculateTimeLineFlag"></param>
        /// <param name="str_SolutionName"></param>
        /// <param name="InputXml"></param>
        /// <returns>string</returns>
        /// <remarks></remarks>
        public string CreateProcess(string PackageDefinitionID, string ProcessDefinitionID, bool ChildInstantiation, bool CalculateTimeLineFlag, string str_SolutionName, ref string InputXml)
        {
            string retStrProcess = null;
            //Try
            try
            {
                PMServiceObj.Url = GetWebServiceURL("ALProcessManagerWS");
                // InputXml is passed by ref so the service can rewrite it. The caller's string
                // holds the service's version afterwards, and the return value is only the status.
                retStrProcess = PMServiceObj.CreateProcess(PackageDefinitionID, ProcessDefinitionID, ChildInstantiation, CalculateTimeLineFlag, str_SolutionName, ref InputXml);
                return retStrProcess;
            }
            catch (Exception exp)
            {
                //throw the error
                throw exp;
            }
        }

        /// <summary>
        /// This method calls the Process WebService UpdateProcess methods.
        /// </summary>
        /// <param name="CalculateTimeLineFlag"></param>
        /// <param name="Check_IsSubmissionValid"></param>
        /// <param name="InputXml"></param>
        /// <returns>string</returns>
        /// <remarks></remarks>
        public string UpdateProcess(bool CalculateTimeLineFlag, bool Check_IsSubmissionValid, ref string InputXml)
        {
            string retStrProcess = null;
            //Try
            try
            {
                PMServiceObj.Url = GetWebServiceURL("ALProcessManagerWS");
                // The two flags are forwarded unchanged; any change the service makes to InputXml
                // reaches the caller through the ref parameter.
                retStrProcess = PMServiceObj.UpdateProcess(CalculateTimeLineFlag, Check_IsSubmissionValid, ref InputXml);
                return retStrProcess;
            }
            catch (Exception exp)
            {
                //throw the error
                throw exp;
            }
        }

        /// <summary>
        /// This method calls the ProcessManager WebService.
        /// </summary>
        /// <param name="ProcessID"></param>
        /// <returns>string</returns>
        /// <remarks></remarks>
        public string DeleteProcess(string ProcessID)
        {
            string retStrProcess = null;
            //Try
            try
            {
                PMServiceObj.Url = GetWebServiceURL("ALProcessManagerWS");
                // Unlike GetProcess, the ID is passed to the service as a string without
                // conversion.
                retStrProcess = PMServiceObj.DeleteProcess(ProcessID);
                return retStrProcess;
            }
            catch (Exception exp)
            {
                //throw the error
                throw exp;
            }
        }

        /// <summary>
        /// This method calls the Process WebService - UpdateActivity methods.
        /// </summary>
        /// <param name="CalculateTimeLineFlag"></param>
        /// <param name="CalculatePercentDone"></param>
        /// <param name="Check_IsSubmissionValid"></param>
        /// <param name="InputXml"></param>
        /// <returns>string</returns>
        /// <remarks></remarks>
        public string UpdateActivity(bool CalculateTimeLineFlag, bool Check_IsSubmissionValid, bool CalculatePercentDone, ref string InputXml)
        {
            string retStr = null;
            //Try
            try
            {
                PMServiceObj.Url = GetWebServiceURL("ALProcessManagerWS");
                // The flags are passed in the order of this method's signature: timeline,
                // submission check, then percent done.
                retStr = PMServiceObj.UpdateActivity(CalculateTimeLineFlag, Check_IsSubmissionValid, CalculatePercentDone, ref InputXml);
                return retStr;
            }
            catch (Exception exp)
            {
                //throw the error
                throw exp;
            }
        }

        /// <summary>
        /// This method calls the Process WebService Get Activity method.
        /// </summary>
        /// <param name="ActivityID"></param>
        /// <param name="AssociationXML"></param>
        /// <param name="AttributesXML"></param>
        /// <param name="OutputXML"></param>
        /// <returns>string</returns>
        /// <remarks></remarks>
        public string GetActivity(string ActivityID, string AssociationXML, string AttributesXML, out string OutputXML)
        {
            string retActivity = null;
            //Try
            try
            {
                PMServiceObj.Url = GetWebServiceURL("ALProcessManagerWS");
                // ActivityID is converted to an unsigned 64-bit number as in GetProcess, so a
                // non-numeric value throws before any request is made.
                retActivity = PMServiceObj.GetActivity(Convert.ToUInt64(ActivityID), AssociationXML, AttributesXML, out OutputXML);
                return retActivity;
            }
            catch (Exception exp)
            {
                //throw the error
                throw exp;
            }
        }

        /// <summary>
        /// This method calls the Process WebService CalculatePercentDone methods.
        /// </summary>
        /// <param name="WFProcessID"></param>
        /// <param name="GetAllActivities"></param>
        /// <returns>string</returns>
        /// <remarks></remarks>
        public string CalculatePercentDoneForParent(string WFProcessID, bool GetAllActivities)
        {
            string retStr = null;
            //Try
            try
            {
                PMServiceObj.Url = GetWebServiceURL("ALProcessManagerWS");
                // The process ID and the GetAllActivities flag are forwarded as given, and the
                // service's status string is returned.
                retStr = PMServiceObj.CalculatePercentDoneForParent(WFProcessID, GetAllActivities);
                return retStr;
            }
            catch (Exception exp)
            {
                //throw the error
                throw exp;
            }
        }

        /// <summary>
        /// This method exports the package XPDL, optionally limited to the given process definitions.
        /// </summary>
        /// <param name="PackageDefID"></param>
        /// <param name="ProcessDefIds"></param>
        /// <param name="PackageDocument"></param>
        /// <returns>string</returns>
        /// <remarks></remarks>
        public string ExportPackage_Process(string PackageDefID, string ProcessDefIds, ref XmlDocument PackageDocument)
        {
            // Fills the caller's XmlDocument with a package's XPDL, either keeping only current
            // process versions or limiting it to the given process definitions.
            string retStr = null;
            string PackageXML = null;
            string strExportXML = null;
            XmlNode PackageNode = null;
            XmlNodeList WorkflowNodes = null;
            //Try
            try
            {
                // If fetching the XPDL fails, the error is returned and PackageDocument is not
                // touched.
                retStr = GetXPDLByID(PackageDefID, out PackageXML);
                if (string.IsNullOrEmpty(retStr))
                {
                    // PackageDocument must be an existing instance; LoadXml replaces its contents
                    // in place.
                    PackageDocument.LoadXml(PackageXML);
                    // With no process IDs, the whole package is kept except for processes marked
                    // as not current.
                    if (string.IsNullOrEmpty(ProcessDefIds))
                    {
                        PackageNode = PackageDocument.SelectSingleNode("Package/WorkflowProcesses");
                        // The selected WorkflowProcess nodes are children of the first
                        // Package/WorkflowProcesses element, which is the node they are removed
                        // from below.
                        WorkflowNodes = PackageDocument.SelectNodes(@"Package/WorkflowProcesses/WorkflowProcess[@CurrentVersion='No']");
                        foreach (XmlNode Node in WorkflowNodes)
                        {
                            PackageNode.RemoveChild(Node);
                        }
                    }
                    else
                    {
                        // With process IDs given, the whole loaded package is passed as a string
                        // to ExportProcess, which produces the export for those definitions.
                        strExportXML = ExportProcess(PackageDocument.InnerXml, ProcessDefIds);
                        // An empty export result leaves the full package loaded in the document
                        // rather than clearing it.
                        if (!string.IsNullOrEmpty(strExportXML))
                        {
                            PackageDocument.LoadXml(strExportXML);
                        }
                    }
                }
                // The status from GetXPDLByID is returned; the pruning and export steps do not
                // change it.
                return retStr;
            }
            catch (Exception exp)
            {
                //throw the error
                throw exp;
            }
        }

        #endregion

    }
}
