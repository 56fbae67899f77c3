/*
 * Runs searches over management objects through OMInterface and returns either null with result
 * XML or an error XML built by ServiceError. DoSearch and the string GetHierarchialData methods
 * read UserID, Language and TenantName from a SESSIONINFO element of their input and overwrite the
 * instance's values, so later calls on the same instance use that session. DoSearch reshapes each
 * requested search object with GetParametersForSearch, optionally marks its fields for filtering,
 * and calls GetData once per object. GetHierarchialDataEx runs one hierarchical search per SEARCH
 * element, and both wrap the concatenated results in SEARCHOUTPUTXML and stop at the first OM
 * error.
 */
using Welbeza.Diagnostic;
using System;
using System.Collections.Generic;
using System.Text;
using System.Xml; 
using System.Data;  

namespace Welbeza.Services.Engines
{
    /// <summary>
    /// Description : WelbezaSearch inherites from ALBaseEngine. Used for searching the management objects 
    /// Called By : Search ASMX
    /// </summary>
    public class WelbezaSearch : ALBaseEngine
    {        
         /// <summary>
        /// Constructor : Creates an instance of WelbezaSearch
        /// </summary>
        public WelbezaSearch()
            :base()
        {

        }
 
        /// <summary>
        /// Constructor : Creates an instance of WelbezaSearch
        /// </summary>
        /// <param name="UserID"></param>
        /// <param name="Language"></param>
        /// <param name="TenantName"></param> 
        public WelbezaSearch(ulong UserID,string Language,string TenantName) :
            base(UserID, Language, TenantName)
        { 
        }

        /// <summary>
        /// This method takes the Input XML and get the parameters needed for OM  Search
        /// </summary>
        /// <param name="InputXML">The input XML to be parsed containing the search parameters</param>
        /// <param name="OutputXML">The output XML containing search result data </param> 
        /// <returns>SEARCH OUTPUT XML - output xml contains the search data </returns>
        public string DoSearch(string InputXML,ref string OutputXML)
        {           
            XmlDocument InputXMLDocument = null;
            XmlNode InputNode = null;
            XmlNode InputSessionInfoNode = null;
            XmlNode SearchNode = null;
            XmlNode SearchObjectNode = null;
            XmlNode FieldCollectionNode = null;
            XmlNode FilterModeNode = null;
            XmlNodeList FieldNodeList = null;
            XmlNodeList FieldEntityNodeList = null;
            string SearchObjectOutputXml = null;
            StringBuilder sb = null;
            string returnErrorXML = null;
            string strErrorXML = null;
            Welbeza.Framework.OMInterface OMIObj = null;
            ServiceError serviceError = null;            
            try
            {
                InputXMLDocument = new XmlDocument();
                InputXMLDocument.LoadXml(InputXML);
                InputNode = InputXMLDocument.SelectSingleNode("INPUTXML");
                SearchNode = InputNode.SelectSingleNode("SEARCHCOLLECTION");
                InputSessionInfoNode = InputNode.SelectSingleNode("SESSIONINFO");
                // FILTERMODE is optional; when it is absent, no fields are marked with
                // ApplyFilter.
                FilterModeNode = InputNode.SelectSingleNode("FILTERMODE");
                // Session values from the request replace those given to the constructor; a
                // missing SESSIONINFO or attribute raises an exception that is reported as a
                // system error.
                this.Language = InputSessionInfoNode.Attributes["Language"].InnerText;
                this.TenantName = InputSessionInfoNode.Attributes["TenantName"].InnerText;
                this.UserID = ulong.Parse(InputSessionInfoNode.Attributes["UserID"].InnerText);
                if (SearchNode != null && SearchNode.HasChildNodes)
                {                    
                    sb = new StringBuilder();
                    sb.Append("<SEARCHOUTPUTXML>");

                    // Each child of SEARCHCOLLECTION is one search object, queried separately and
                    // in document order.
                    foreach (XmlElement childNode in SearchNode.ChildNodes)
                    {
                        // Both ref variables are reassigned on every pass, so FieldCollectionNode
                        // never carries over from a previous child; it is null when the child has
                        // no FIELDCOLLECTION.
                        GetParametersForSearch(InputXMLDocument, childNode, ref SearchObjectNode,
                            ref FieldCollectionNode);
                        //Enable filters in results
                        if (FieldCollectionNode != null && FilterModeNode != null && ((XmlElement)FilterModeNode).GetAttribute("ApplyFilter").ToUpper() == "YES")
                        {
                            // ApplyFilter is compared after ToUpper, so "yes" and "YES" both
                            // match. The facet fields marked here include those
                            // GetParametersForSearch just renamed from RELATEDBUSINESSINFOFIELDS.
                            FieldNodeList = FieldCollectionNode.SelectNodes("RELATEDFACETFIELDS");
                            FieldEntityNodeList = FieldCollectionNode.SelectNodes("RELATEDENTITYFIELDS");
                            foreach (XmlNode FieldNode in FieldNodeList)
                            {
                                ((XmlElement)FieldNode).SetAttribute("ApplyFilter", "Yes");
                            }
                            foreach (XmlNode FieldEntityNode in FieldEntityNodeList)
                            {
                                ((XmlElement)FieldEntityNode).SetAttribute("ApplyFilter", "Yes");
                            }
                        }
                        // A new OMInterface is built for each search object using the session
                        // values read above.
                        OMIObj = new Welbeza.Framework.OMInterface(this.UserID, this.Language, this.TenantName);
                        if (FieldCollectionNode != null)
                        {
                            // The search object goes to GetData without its FIELDCOLLECTION, which
                            // GetParametersForSearch detached when non-empty, and the field
                            // collection travels as a separate argument.
                            strErrorXML = OMIObj.GetData(SearchObjectNode.OuterXml, FieldCollectionNode.OuterXml, ref SearchObjectOutputXml); 
                        }
                        else
                        {
                            strErrorXML = OMIObj.GetData(SearchObjectNode.OuterXml, null, ref SearchObjectOutputXml);
                        }
                        if (strErrorXML != null)
                        {
                            // The first OM error ends the whole search and is converted to the
                            // service error format; results gathered so far are discarded and
                            // OutputXML is left as passed.
                            serviceError = new ServiceError();
                            returnErrorXML = serviceError.TransformOMErrorXML(strErrorXML);
                            return returnErrorXML;
                        }
       
                        // Results are concatenated in request order; for two objects returning A
                        // and B, the output is <SEARCHOUTPUTXML>AB</SEARCHOUTPUTXML>.
                        sb.Append(SearchObjectOutputXml);
                          
                    }
                    sb.Append("</SEARCHOUTPUTXML>");
                }
               OutputXML = sb.ToString();
                   

                }
            catch (Exception e)
            {
                serviceError = new ServiceError (OMErrorType.SystemError, "Exception occurred","Search", e , "DoSearch", InputXML);
                returnErrorXML = serviceError.Serialize();
                return returnErrorXML;
            }

            return null;
        }

         /// <summary>
        /// This method takes the Input XML and fetches the management object data - hierarhcial format
        /// </summary>
        /// <param name="InputXML">the search input xml</param>
        /// <param name="OutputSearchResult">hierarchial xml as output</param> 
        /// <returns>Error xml</returns>
        public string GetHierarchialData(string InputXML, ref string OutputSearchResult)
        {
            Welbeza.Framework.OMInterface OMIObj = null;
            ServiceError serviceError = null;
            string strErrorXML = null;
            string returnErrorXML = null;

            XmlDocument xmlDoc = null;
            XmlNode searchNode = null;
            XmlNode sessionInfoNode = null;
            try
            {
              
                xmlDoc = new XmlDocument();
                xmlDoc.LoadXml(InputXML);
                // The whole SEARCH document, including its SESSIONINFO, is passed unchanged to the
                // OM; it is parsed here only to pick up the session values.
                searchNode = xmlDoc.SelectSingleNode("SEARCH");
                sessionInfoNode = searchNode.SelectSingleNode("SESSIONINFO");
                this.Language = sessionInfoNode.Attributes["Language"].InnerText;
                this.TenantName = sessionInfoNode.Attributes["TenantName"].InnerText;
                this.UserID = ulong.Parse(sessionInfoNode.Attributes["UserID"].InnerText);
                
                OMIObj = new Welbeza.Framework.OMInterface(this.UserID, this.Language, this.TenantName);
                strErrorXML = OMIObj.GetHierarchialData(InputXML,ref OutputSearchResult);
               
                if (strErrorXML != null)
                {
                    serviceError = new ServiceError();
                    // OM error XML is converted into the service error format instead of being
                    // returned raw.
                    returnErrorXML = serviceError.TransformOMErrorXML(strErrorXML);
                    return returnErrorXML;
                }
                return null;
            }
            catch (Exception e)
            {
                serviceError = new ServiceError(OMErrorType.SystemError, "Exception occurred", "Search", e, "NSearch", InputXML);
                returnErrorXML = serviceError.Serialize();
                return returnErrorXML;
            }
        }

        /// <summary>
        /// This method takes SearchCollection with multiple Input XML, fetches the management object data in a hierarchial format
        /// and combines all result xmls to create one xml subsequently.
        /// </summary>
        /// <param name="SearchCollectionXML">The collection of search inputs.</param>
        /// <param name="OutputSearchResult">The final combined result xml.</param>
        /// <returns>returnErrorXML - Error xml</returns>
        public string GetHierarchialDataEx(string SearchCollectionXML, ref string OutputSearchResult)
        {
            Welbeza.Framework.OMInterface OMIObj = null;
            ServiceError serviceError = null;
            string strErrorXML = null;
            string returnErrorXML = null;
            XmlDocument xmlDoc = null;
            XmlNode sessionInfoNode = null;
            XmlNodeList searchNodeList = null;
            XmlNode searchCollectionNode = null;
            StringBuilder sb = null;
            try
            {
                sb = new StringBuilder();
                xmlDoc = new XmlDocument();
                xmlDoc.LoadXml(SearchCollectionXML);
                searchCollectionNode = xmlDoc.SelectSingleNode("SEARCHCOLLECTION");
                // Session info is read once at the collection level and applies to every SEARCH
                // inside it.
                sessionInfoNode = searchCollectionNode.SelectSingleNode("SESSIONINFO");
                this.Language = sessionInfoNode.Attributes["Language"].InnerText;
                this.TenantName = sessionInfoNode.Attributes["TenantName"].InnerText;
                this.UserID = ulong.Parse(sessionInfoNode.Attributes["UserID"].InnerText);
                sb.Append("<SEARCHOUTPUTXML>");
                searchNodeList = searchCollectionNode.SelectNodes("SEARCH");
                // Unlike DoSearch, a single OMInterface serves all searches in the collection.
                OMIObj = new Welbeza.Framework.OMInterface(this.UserID, this.Language, this.TenantName);
                serviceError = new ServiceError();
                //Iterate through each SEARCH element of SEARCHCOLLECTION
                foreach (XmlNode searchNode in searchNodeList)
                {
                    // Each SEARCH element is sent on its own, and OutputSearchResult serves as
                    // scratch space for that search's result before the combined document replaces
                    // it at the end.
                    strErrorXML = OMIObj.GetHierarchialData(searchNode.OuterXml, ref OutputSearchResult);

                    if (strErrorXML != null)
                    {
                        // On an error the combined wrapper is never built, so OutputSearchResult
                        // is not a SEARCHOUTPUTXML document.
                        returnErrorXML = serviceError.TransformOMErrorXML(strErrorXML);
                        return returnErrorXML;
                    }
                    //Append output of each SEARCH collection element
                    sb.Append(OutputSearchResult);
                }
                sb.Append("</SEARCHOUTPUTXML>");
                // For SEARCH elements returning A and then B, the caller receives
                // <SEARCHOUTPUTXML>AB</SEARCHOUTPUTXML>.
                OutputSearchResult = sb.ToString();
                return null;
            }
            catch (Exception e)
            {
                serviceError = new ServiceError(OMErrorType.SystemError, "Exception occurred", "Search", e, "NSearch", SearchCollectionXML);
                returnErrorXML = serviceError.Serialize();
                return returnErrorXML;
            }
        }

        /// <summary>
        /// Overloaded method,Fetches the management object data - hierarhcial format in a dataset object
        /// </summary>
        /// <param name="SearchInputXML">search input xml</param>
        /// <param name="DS_Result">dataset as output parameter</param>
        /// <returns>Error xml</returns>
        public string GetHierarchialData(string SearchInputXML, ref DataSet DS_Result)
        {
            Welbeza.Framework.OMInterface OMIObj = null;
            ServiceError serviceError = null;
            string strErrorXML = null;
            string returnErrorXML = null;
            try
            {
                // No session info is parsed here; the call uses the UserID, Language and
                // TenantName already on the instance, set by the constructor or by an earlier call
                // to another method of this class.
                OMIObj = new Welbeza.Framework.OMInterface(this.UserID, this.Language, this.TenantName);

                serviceError = new ServiceError();

                strErrorXML = OMIObj.GetHierarchialData(SearchInputXML, ref DS_Result);

                if (strErrorXML != null)
                {
                    returnErrorXML = serviceError.TransformOMErrorXML(strErrorXML);
                    return returnErrorXML;
                }
                return null;
            }
            catch (Exception e)
            {
                serviceError = new ServiceError(OMErrorType.SystemError, "Exception occurred", "Search", e, "NSearch", null);
                returnErrorXML = serviceError.Serialize();
                return returnErrorXML;
            }
        }

        /// <summary>
        /// The method parses the supplied XML and fetches the individual elements 
        /// </summary>
        /// <param name="InputXMLDocument">The xml document containing the Search Node</param>
        /// <param name="SearchChildNode">The search child node</param>
        /// <param name="SearchNode">The search node </param>
        /// <param name="FieldCollectionNode">The field collection node corresponding to Search object</param>
        /// <returns></returns>
        private string GetParametersForSearch(XmlDocument InputXMLDocument, XmlElement SearchChildNode, 
            ref XmlNode SearchNode, ref XmlNode FieldCollectionNode)
        {
            XmlNodeList FieldNodeList = null;
            XmlNode FieldChildNode = null;
            XmlNode FieldRelNode = null;  
            try
            {
                // Works on a deep clone so the caller's search element is left unchanged; the
                // clone keeps InputXMLDocument as its owner, which is why new nodes below are
                // created from that document.
                SearchNode = SearchChildNode.CloneNode(true);
                FieldCollectionNode = SearchNode.SelectSingleNode("FIELDCOLLECTION");
                if (FieldCollectionNode != null)
                {
                    if (FieldCollectionNode.HasChildNodes)
                    {
                        // Each RELATEDBUSINESSINFOFIELDS element is rebuilt as a
                        // RELATEDFACETFIELDS element with the same NavigationPath and children.
                        // For example, <RELATEDBUSINESSINFOFIELDS
                        // NavigationPath="P"><F/></RELATEDBUSINESSINFOFIELDS> becomes
                        // <RELATEDFACETFIELDS NavigationPath="P"><F/></RELATEDFACETFIELDS>,
                        // appended at the end of FIELDCOLLECTION.
                        FieldNodeList = FieldCollectionNode.SelectNodes("RELATEDBUSINESSINFOFIELDS");
                        if (FieldNodeList.Count > 0)
                        {
                            for (int index = 0; index < FieldNodeList.Count; index++)
                            {
                                // NavigationPath is required on each element, because a missing
                                // attribute throws and the exception reaches DoSearch.
                                string strFieldNavPath = FieldNodeList.Item(index).Attributes["NavigationPath"].InnerText;
                                FieldChildNode = InputXMLDocument.CreateNode(XmlNodeType.Element, "RELATEDFACETFIELDS", "");
                                FieldRelNode = InputXMLDocument.CreateNode(XmlNodeType.Attribute, "NavigationPath", "");
                                FieldRelNode.Value = strFieldNavPath;
                                FieldChildNode.Attributes.SetNamedItem(FieldRelNode);
                                // Children are copied to a list first because AppendChild removes
                                // a node from its old parent, which would change ChildNodes while
                                // it is being enumerated.
                                List<XmlNode> fieldChildNodes = new List<XmlNode>();
                                foreach (XmlElement fieldNode in FieldNodeList.Item(index).ChildNodes)
                                {
                                    fieldChildNodes.Add(fieldNode);
                                }
                                foreach (XmlNode fieldNode in fieldChildNodes)
                                {
                                    FieldChildNode.AppendChild(fieldNode);
                                }
                                FieldCollectionNode.AppendChild(FieldChildNode);
                            }
                            // The emptied originals are removed only after all replacements have
                            // been appended.
                            for (int index = 0; index < FieldNodeList.Count; index++)
                            {
                                FieldCollectionNode.RemoveChild(FieldNodeList.Item(index));
                            }
                        }
                        // FIELDCOLLECTION is detached from the cloned search node so the two can
                        // be sent separately; an empty FIELDCOLLECTION stays in place.
                        SearchNode.RemoveChild(FieldCollectionNode);
                    }
                }
                // The return value is always null and the caller ignores it; results come back
                // only through the ref parameters.
                return null;
            }
            catch (Exception e)
            {
                // Exceptions propagate to DoSearch, whose catch reports them as a system error.
                throw e;
            }
        }        
    }
}
