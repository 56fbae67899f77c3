using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Text;
using System.IO ;
using System.Xml;
using System.Xml.Linq;
using System.Data;
using Microsoft.Office.Interop.Excel ;
using System.Diagnostics;
using Welbeza.Framework;
using Welbeza.Services.Engines;
using System.Xml.XPath;
using System.Collections;

namespace Welbeza.Services.Engines
{
    /// <summary>
    /// Common Class for some of the General Supporting MSB Operations.
    /// </summary>
    public class ServiceOperations
    {
        private UInt64 m_UserID;
        private string m_CurrentLanguage;
        private string m_TenantName;

        /// <summary>
        /// Initializes a new instance of the <see cref="ServiceOperations"/> class.
        /// </summary>
        /// <param name="UserID">User ID of the User who has currently logged in.</param>
        /// <param name="CurrentLanguage">Current Language of the user.</param>
        /// <param name="TenantName">Name of the current Tenant.</param>
        public ServiceOperations(UInt64 UserID, string CurrentLanguage, string TenantName)
        {
            // The user, language and tenant are passed to every object-model interface this class
            // creates.
            m_UserID = UserID;
            m_CurrentLanguage = CurrentLanguage;
            m_TenantName = TenantName;
        }


        /// <summary>
        /// Gets the relation schema informations.
        /// </summary>
        /// <param name="InputXML">The input XML.</param>
        /// <param name="OutputXML">The output XML.</param>
        /// <returns>If success returns NULL, else returns Error XML</returns>
        public string GetSchema(string InputXML, ref string OutputXML)
        {
            XmlDocument objInputDocument = null;
            XmlNode objInputXMLNode = null;
            XmlNode objParameters = null;
            XmlNodeList objParameterList = null;

            string strTypeName = null;
            string strObjectType = null;
            string strHierarchyLevel = null;

            int blnTypeName = 0;
            int blnObjectType = 0;
            int blnHierarchyLevel = 0;
            string strAttributeName = null;

            OperationQueue objOperationQueue = null;
            Operation objOperation = null;
            ServiceError objServiceError = null;
            Welbeza.Framework.OMInterface m_OM = null;
            string strOperationQueueXML = null;
            string strError = null;


            try
            {
                // Prepare the XML Document from the input
                objInputDocument = new XmlDocument();
                // A null resolver stops the document from fetching external DTDs or entities while
                // loading client input.
                objInputDocument.XmlResolver = null;
                objInputDocument.LoadXml(InputXML);
                // A missing INPUTXML root leaves objInputXMLNode null; the next line then throws,
                // and the catch returns a System error XML.
                objInputXMLNode = objInputDocument.SelectSingleNode(@"INPUTXML");
                objParameters = objInputXMLNode.SelectSingleNode(@"PARAMETERS");
                if (objParameters != null)
                {
                    objParameterList = objParameters.SelectNodes(@"PARAM");
                    foreach (XmlElement xmlElement in objParameterList)
                    {
                        strAttributeName = xmlElement.GetAttribute("Name");
                        if (strAttributeName.ToUpper() == "TYPENAME")
                        {
                            strTypeName = xmlElement.InnerText;
                            blnTypeName = 1;
                        }
                        if (strAttributeName.ToUpper() == "OBJECTTYPE")
                        {
                            strObjectType = xmlElement.InnerText;
                            blnObjectType = 1;
                        }

                        if (strAttributeName.ToUpper() == "HIERARCHYLEVEL")
                        {
                            strHierarchyLevel = xmlElement.InnerText;
                            blnHierarchyLevel = 1;
                        }
                    }

                    // TYPENAME and OBJECTTYPE are both required. HIERARCHYLEVEL is optional.
                    // Parameter names match case-insensitively, and when a parameter repeats, the
                    // last value wins.
                    if (blnTypeName == 0)
                    {
                        objServiceError = new ServiceError(OMErrorType.Error, "The name of the Type is not specified.", null, null, "GetSchema", InputXML);
                        strError = objServiceError.Serialize();
                        return strError;
                    }

                    if (blnObjectType == 0)
                    {
                        objServiceError = new ServiceError(OMErrorType.Error, "Whether the Type is a Entity or a BusinessInformation is not specified.", null, null, "GetSchema", InputXML);
                        strError = objServiceError.Serialize();
                        return strError;
                    }

                    if (blnHierarchyLevel == 0)
                    {
                        // A missing hierarchy level defaults to NONE.
                        strHierarchyLevel = "NONE";
                    }

                    //Form the operation queue
                    objOperationQueue = new OperationQueue(false);
                    objOperation = new Operation("RELATION", "READTYPEHIERARCHY");
                    objOperation.AddParameter("TYPENAME", strTypeName);
                    
                    // Any object type other than "ENTITY" (any case) is sent to the object model
                    // as "FACET", so a misspelling silently becomes a facet request.
                    if (strObjectType.ToUpper() == "ENTITY")
                        strObjectType = "ENTITY";
                    else
                        strObjectType = "FACET";

                    objOperation.AddParameter("OBJECTTYPE", strObjectType);
                    // Client names are mapped to object-model names; "BUSINESSINFORMATION" becomes
                    // "FACET". Unknown values fall through to the default and are passed on
                    // unchanged.
                    switch (strHierarchyLevel.ToUpper())
                    {
                        case ("ENTITY"):
                            strHierarchyLevel = "ENTITY";
                            break;
                        case ("BUSINESSINFORMATION"):
                            strHierarchyLevel = "FACET";
                            break;
                        case ("ALL"):
                            strHierarchyLevel = "ALL";
                            break;
                        case ("NONE"):
                            strHierarchyLevel = "NONE";
                            break;
                        default:
                            break;

                    }
                    objOperation.AddParameter("HIERARCHYLEVEL", strHierarchyLevel);
                    objOperationQueue.AddOperation(objOperation);
                    objOperation = null;

                    //Get Type Data from OM
                    m_OM = new Welbeza.Framework.OMInterface(m_UserID, m_CurrentLanguage, m_TenantName);
                    strOperationQueueXML = objOperationQueue.Xml;
                    strError = m_OM.GetTypeData(strOperationQueueXML, ref OutputXML);

                    // The object-model output is rewritten in place to use client-facing names:
                    // FACET becomes BUSINESSINFORMATION. This is plain text replacement and
                    // applies anywhere the exact text occurs.
                    if (OutputXML != null && OutputXML != "")
                    {
                        // This is hard coded at this moment in the OMInterface for OMM enhancements.
                        OutputXML = OutputXML.Replace("RELATEDFACETTYPECOLLECTION", "RELATEDBUSINESSINFORMATIONCOLLECTION");
                        OutputXML = OutputXML.Replace("<OBJECTTYPE>FACET</OBJECTTYPE>", "<OBJECTTYPE>BUSINESSINFORMATION</OBJECTTYPE>");

                    }

                    // The output text is rewritten even when an error is also returned, so callers
                    // may get both.
                    if (strError != null)
                    {
                        return strError;
                    }

                    return null;
                }
                else
                {
                    objServiceError = new ServiceError(OMErrorType.Error, "The required parameters are not specified.", null, null, "GetSchema", InputXML);
                    strError = objServiceError.Serialize();
                    return strError;
                }

            }
            catch (Exception ex)
            {
                objServiceError = new ServiceError(OMErrorType.System, "Exception occurred.", "", ex, "GetSchema", InputXML);
                strError = objServiceError.Serialize();
                return strError;
            }
        }


        /// <summary>
        /// Updates the associated business information.
        /// </summary>
        /// <param name="InputXML">The input XML.</param>
        /// <returns>If success returns NULL, else returns Error XML</returns>
        public string UpdateBusinessInformation(string InputXML)
        {
            XmlDocument objInputDocument = null;
            XmlNode objInputXMLNode = null;
            XmlNode objTypeContent = null;
            XmlNode objPrimaryKey = null;

            string strTypeName = null;
            string strRelatedTypeName = null;
            string strKeyField = null;
            string strPrimaryKey = null;
            string strOperationQueueXML = null;
            string strOutputXML = null;
            string strError = null;

            OperationQueue objOperationQueue = null;
            Operation objOperation = null;

            Welbeza.Framework.OMInterface m_OM = null;

            ServiceError objServiceError = null;

            try
            {

                objInputDocument = new XmlDocument();
                objInputDocument.XmlResolver = null;
                objInputDocument.LoadXml(InputXML);
                objInputXMLNode = objInputDocument.SelectSingleNode(@"INPUTXML");

                // The first child of INPUTXML names the type. A leading comment or whitespace node
                // would be taken as the type name.
                strTypeName = objInputXMLNode.ChildNodes[0].Name;    //Name of the Type
                objTypeContent = objInputXMLNode.SelectSingleNode(@"" + strTypeName);

                // The key field lookup is asked for "FACETTYPE", so the type is always resolved as
                // a facet type here.
                strError = GetPrimaryKeyFieldName(strTypeName, "FACETTYPE", ref strKeyField, ref strRelatedTypeName);
                if (strError != null)
                    return strError;

                // The primary key value is read but not sent separately; the whole type element is
                // submitted as the update input.
                objPrimaryKey = objTypeContent.SelectSingleNode(@"" + strKeyField);  //Primary Key Field Node

                if (objPrimaryKey != null)
                {
                    strPrimaryKey = objPrimaryKey.InnerText;
                }

                //Form the operation queue
                objOperationQueue = new OperationQueue(false);
                objOperation = new Operation("FACET", "UPDATE");
                objOperation.AddParameter("INPUTXML", objTypeContent.OuterXml.ToString());
                objOperationQueue.AddOperation(objOperation);
                objOperation = null;

                //Execute the operation queue
                m_OM = new Welbeza.Framework.OMInterface(m_UserID, m_CurrentLanguage, m_TenantName);
                strOperationQueueXML = objOperationQueue.Xml;

                // Execute takes the queue by reference and may replace it; the object-model error
                // XML is converted to service error format before it is returned.
                strError = m_OM.Execute(ref strOperationQueueXML);
                if (strError != null)
                {
                    objServiceError = new ServiceError();
                    strOutputXML = objServiceError.TransformOMErrorXML(strError);
                    return strOutputXML;
                }

                return null;
            }
            catch (Exception ex)
            {
                objServiceError = new ServiceError(OMErrorType.System, "Exception occurred.", "", ex, "UpdateBusinessInformation", InputXML);
                strOutputXML = objServiceError.Serialize();
                return strOutputXML;
            }
        }

        /// <summary>
        /// To Get the related facet types, and the appropriate relationship names for the Entity Type.
        /// </summary>
        /// <param name="EntityTypeID">ID of the Entity for which the relationship is being fetched.</param>
        /// <param name="BusinessInfoNode">The business info node.</param>
        /// <param name="RelatedFacets">The related facets.</param>
        /// <param name="ApplyFilterCollectionforFacets">The apply filter collectionfor facets.</param>
        /// <returns>If success returns NULL, else returns Error XML</returns>
        public string GetRelatedFacetTypesForEntityType(string EntityTypeID, XmlNode BusinessInfoNode, ref StringCollection RelatedFacets, ref StringCollection ApplyFilterCollectionforFacets)
        {


            OperationQueue objOperationQueue = null;
            Operation objOperation = null;
            Welbeza.Framework.OMInterface m_OM = null;
            XmlDocument objRelationshipDoc = null;
            XmlNode objRelationshipCollNode = null;
            XmlNode objFacetNode = null;
            XmlNodeList objRelationshipTypeNodeList = null;
            string strContainsTypeID = null;
            string strRelationshipName = null;
            string strOperationQueueXML = null;
            string strRelationShipTypeXML = null;
            string strTypeName = null;
            string strError = null;
            string strOutputXML = null;
            StringBuilder strBuilder = null;
            ServiceError objServiceError = null;
            string strApplyFilter = null;


            try
            {
                //Get the FacetTypes related to that Entity Type, and to be displayed
                objOperationQueue = new OperationQueue(false);
                objOperation = new Operation("RELATION", "READASSOCIATEDFACETTYPE");
                objOperation.AddParameter("ENTITYTYPEID", EntityTypeID);
                objOperationQueue.AddOperation(objOperation);
                objOperation = null;

                m_OM = new Welbeza.Framework.OMInterface(m_UserID, m_CurrentLanguage, m_TenantName);
                strOperationQueueXML = objOperationQueue.Xml;
                strError = m_OM.GetTypeData(strOperationQueueXML, ref strRelationShipTypeXML);
                if (strError != null)
                {
                    objServiceError = new ServiceError();
                    strOutputXML = objServiceError.TransformOMErrorXML(strError);
                    return strOutputXML;
                }

                //If there are any business information associated with the Type, prepare the collection.
                if (strRelationShipTypeXML != null && strRelationShipTypeXML != "")
                {
                    objRelationshipDoc = new XmlDocument();
                    objRelationshipDoc.LoadXml(strRelationShipTypeXML);
                    objRelationshipCollNode = objRelationshipDoc.SelectSingleNode(@"RELATIONSHIPTYPECOLLECTION");
                    objRelationshipTypeNodeList = objRelationshipCollNode.SelectNodes(@"RELATIONSHIPTYPE");

                    // The out collections are replaced only when relationship data came back. On
                    // empty data, callers keep whatever collections they passed in.
                    RelatedFacets = new StringCollection();
                    ApplyFilterCollectionforFacets = new StringCollection();
                    foreach (XmlElement xmlRelationshipTypeElement in objRelationshipTypeNodeList)
                    {
                        strContainsTypeID = xmlRelationshipTypeElement.SelectSingleNode("CONTAINSTYPEID").InnerText;
                        // The result of GetTypeName is ignored. If the lookup finds no TYPENAME,
                        // strTypeName keeps the previous iteration's value, or stays null on the
                        // first pass.
                        GetTypeName(strContainsTypeID, "FACET", ref strTypeName);

                        // With a BusinessInfoNode, only facet types listed in it are returned,
                        // each with its ApplyFilter attribute. Without one, every related facet
                        // type is returned with an empty flag.
                        if (BusinessInfoNode != null)
                        {
                            // The type name is placed inside an XPath string literal, so a name
                            // containing an apostrophe breaks the query.
                            objFacetNode = BusinessInfoNode.SelectSingleNode("TYPE[@Name='" + strTypeName + "']");
                            if (objFacetNode != null)
                            {
                                strRelationshipName = xmlRelationshipTypeElement.SelectSingleNode("RELATIONSHIPNAME").InnerText;
                                strBuilder = new StringBuilder();
                                // Entries have the form "<type name>.<relationship name>";
                                // GetEntityWithFacets reads the part after the first dot as the
                                // relationship. A dot inside a type name would shift the split.
                                strBuilder.AppendFormat(@"{0}.{1}", strTypeName, strRelationshipName);
                                RelatedFacets.Add(strBuilder.ToString());
                                strBuilder = null;

                                // GetAttribute returns an empty string when ApplyFilter is absent,
                                // which GetEntityWithFacets treats as not filtering.
                                strApplyFilter = ((XmlElement)objFacetNode).GetAttribute("ApplyFilter");

                                strBuilder = new StringBuilder();
                                strBuilder.AppendFormat(@"{0}.{1}", strTypeName, strApplyFilter);
                                ApplyFilterCollectionforFacets.Add(strBuilder.ToString());
                                strBuilder = null;
                            }
                        }
                        else
                        {
                            strRelationshipName = xmlRelationshipTypeElement.SelectSingleNode("RELATIONSHIPNAME").InnerText;
                            strBuilder = new StringBuilder();
                            strBuilder.AppendFormat(@"{0}.{1}", strTypeName, strRelationshipName);
                            RelatedFacets.Add(strBuilder.ToString());
                            strBuilder = null;

                            strBuilder = new StringBuilder();
                            strBuilder.AppendFormat(@"{0}.{1}", strTypeName, "");
                            ApplyFilterCollectionforFacets.Add(strBuilder.ToString());
                            strBuilder = null;
                        }



                    }


                }

                return null;
            }
            catch (Exception ex)
            {
                // Rethrowing with "throw ex" resets the stack trace to this frame.
                throw ex;
            }
        }

        /// <summary>
        /// To Get the related entity types, and the appropriate relationship names for the Entity Type.
        /// </summary>
        /// <param name="EntityTypeID">ID of the Entity for which the relationship is being fetched.</param>
        /// <param name="RelatedEntitiesNode">The related entities node.</param>
        /// <param name="RelatedEntities">The related entities.</param>
        /// <param name="ApplyFilterCollectionforEntities">The apply filter collectionfor entities.</param>
        /// <returns>On sucess, returns NULL; On Failure, returns a string and throws an Exception.</returns>
        public string GetRelatedEntityTypesForEntityType(string EntityTypeID, XmlNode RelatedEntitiesNode, ref StringCollection RelatedEntities, ref StringCollection ApplyFilterCollectionforEntities)
        {


            OperationQueue objOperationQueue = null;
            Operation objOperation = null;
            Welbeza.Framework.OMInterface m_OM = null;
            XmlDocument objRelationshipDoc = null;
            XmlNode objRelationshipCollNode = null;
            XmlNode objEntityNode = null;
            XmlNodeList objRelationshipTypeNodeList = null;
            string strContainsTypeID = null;
            string strRelationshipName = null;
            string strOperationQueueXML = null;
            string strRelationShipTypeXML = null;
            string strTypeName = null;
            string strError = null;
            string strOutputXML = null;
            StringBuilder strBuilder = null;
            ServiceError objServiceError = null;

            string strApplyFilter = null;


            try
            {
                //Get the EntityTypes related to that Entity Type, and to be displayed
                objOperationQueue = new OperationQueue(false);
                objOperation = new Operation("RELATION", "READASSOCIATEDENTITYTYPE");
                objOperation.AddParameter("ENTITYTYPEID", EntityTypeID);
                objOperationQueue.AddOperation(objOperation);
                objOperation = null;

                m_OM = new Welbeza.Framework.OMInterface(m_UserID, m_CurrentLanguage, m_TenantName);
                strOperationQueueXML = objOperationQueue.Xml;
                strError = m_OM.GetTypeData(strOperationQueueXML, ref strRelationShipTypeXML);
                if (strError != null)
                {
                    objServiceError = new ServiceError();
                    strOutputXML = objServiceError.TransformOMErrorXML(strError);
                    return strOutputXML;
                }

                //If there are any entity information associated with the Type, prepare the collection.
                if (strRelationShipTypeXML != null && strRelationShipTypeXML != "")
                {
                    objRelationshipDoc = new XmlDocument();
                    objRelationshipDoc.LoadXml(strRelationShipTypeXML);
                    objRelationshipCollNode = objRelationshipDoc.SelectSingleNode(@"RELATIONSHIPTYPECOLLECTION");
                    objRelationshipTypeNodeList = objRelationshipCollNode.SelectNodes(@"RELATIONSHIPTYPE");

                    // The output collections are recreated only when relationship XML is
                    // non-empty.
                    RelatedEntities = new StringCollection();
                    ApplyFilterCollectionforEntities = new StringCollection();

                    foreach (XmlElement xmlRelationshipTypeElement in objRelationshipTypeNodeList)
                    {
                        strContainsTypeID = xmlRelationshipTypeElement.SelectSingleNode("CONTAINSTYPEID").InnerText;
                        GetTypeName(strContainsTypeID, "ENTITY", ref strTypeName);

                        // Without a RelatedEntitiesNode, every associated entity type is included
                        // with an empty filter flag; otherwise only the listed ones are included.
                        if (RelatedEntitiesNode != null)
                        {
                            // The same XPath literal rule as for facets: an apostrophe in the type
                            // name breaks the query.
                            objEntityNode = RelatedEntitiesNode.SelectSingleNode("TYPE[@Name='" + strTypeName + "']");
                            if (objEntityNode != null)
                            {
                                strRelationshipName = xmlRelationshipTypeElement.SelectSingleNode("RELATIONSHIPNAME").InnerText;
                                strBuilder = new StringBuilder();
                                strBuilder.AppendFormat(@"{0}.{1}", strTypeName, strRelationshipName);
                                RelatedEntities.Add(strBuilder.ToString());
                                strBuilder = null;

                                strApplyFilter = ((XmlElement)objEntityNode).GetAttribute("ApplyFilter");

                                strBuilder = new StringBuilder();
                                strBuilder.AppendFormat(@"{0}.{1}", strTypeName, strApplyFilter);
                                ApplyFilterCollectionforEntities.Add(strBuilder.ToString());
                                strBuilder = null;
                            }
                        }
                        else 
                        {
                            strRelationshipName = xmlRelationshipTypeElement.SelectSingleNode("RELATIONSHIPNAME").InnerText;
                            strBuilder = new StringBuilder();
                            strBuilder.AppendFormat(@"{0}.{1}", strTypeName, strRelationshipName);
                            RelatedEntities.Add(strBuilder.ToString());
                            strBuilder = null;

                            strBuilder = new StringBuilder();
                            strBuilder.AppendFormat(@"{0}.{1}", strTypeName, "");
                            ApplyFilterCollectionforEntities.Add(strBuilder.ToString());
                            strBuilder = null;
                        }



                    }


                }

                return null;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }


        /// <summary>
        /// To Get the Name of the given type
        /// </summary>
        /// <param name="TypeID">ID of the Type need to be queried</param>
        /// <param name="Type">Enum value for type (i.e Entity or Facet)</param>
        /// <param name="TypeName">Output variable to store the type name. </param>
        /// <returns>Returns NULL on success; returns string and throws an exception on failure</returns>
        public string GetTypeName(string TypeID, string Type, ref string TypeName)
        {

            OperationQueue objOperationQueue = null;
            Operation objOperation = null;
            Welbeza.Framework.OMInterface m_OM = null;
            string strOperationQueueXML = null;
            string strOutputXML = null;
            string strError = null;
            string strTypeInformation = null;
            XmlDocument objTypeInfoDoc = null;
            XmlNode objTypeNameNode = null;
            ServiceError objServiceError = null;

            try
            {
                //Get the Operation for Entity Types and gets the TypeName
                objOperationQueue = new OperationQueue(false);
                if (Type.ToUpper() == "ENTITY")
                {
                    objOperation = new Operation("ENTITYTYPE", "READBYID");
                    objOperation.AddParameter("ENTITYTYPEID", TypeID);
                }
                else
                {
                    objOperation = new Operation("FACETTYPE", "READBYID");
                    objOperation.AddParameter("FACETTYPEID", TypeID);
                }
                objOperationQueue.AddOperation(objOperation);
                objOperation = null;

                m_OM = new Welbeza.Framework.OMInterface(m_UserID, m_CurrentLanguage, m_TenantName);
                strOperationQueueXML = objOperationQueue.Xml;
                strError = m_OM.GetTypeData(strOperationQueueXML, ref strTypeInformation);

                // Unlike most callers, an empty error string is also treated as success here.
                if (strError != null && strError != "")
                {
                    objServiceError = new ServiceError();
                    strOutputXML =  objServiceError.TransformOMErrorXML(strError);
                    return strOutputXML;
                }

                //Load the XML and return TypeName
                if (strTypeInformation != null && strTypeInformation != "")
                {
                    objTypeInfoDoc = new XmlDocument();
                    objTypeInfoDoc.LoadXml(strTypeInformation);
                    objTypeNameNode = objTypeInfoDoc.SelectSingleNode(@"TYPE/TYPENAME");

                    // When the type is not found, TypeName is left unchanged rather than cleared,
                    // so a caller reusing the variable keeps the old value.
                    if (objTypeNameNode != null)
                    {
                        TypeName = objTypeNameNode.InnerText;
                    }
                }

                return null;

            }
            catch (Exception ex)
            {
                throw ex;
            }
        }


        /// <summary>
        /// To Get the Type ID of the given type
        /// </summary>
        /// <param name="TypeName">tring to TypeName</param>
        /// <param name="Type">Enum value for type (i.e Entity or Facet)</param>
        /// <param name="TypeID">Output variable to store the type name. </param>
        /// <returns></returns>
        public string GetTypeID(string TypeName, string Type, ref string TypeID)
        {

            OperationQueue objOperationQueue = null;
            Operation objOperation = null;
            Welbeza.Framework.OMInterface m_OM = null;
            string strOperationQueueXML = null;
            string strOutputXML = null;
            string strError = null;
            string strTypeInformation = null;
            XmlDocument objTypeInfoDoc = null;
            XmlNode objTypeIDNode = null;
            ServiceError objServiceError = null;

            try
            {
                //Get the Operation for Entity Types and gets the TypeName
                objOperationQueue = new OperationQueue(false);
                if (Type.ToUpper() == "ENTITY")
                {
                    objOperation = new Operation("ENTITYTYPE", "READBYNAME");
                    objOperation.AddParameter("ENTITYTYPENAME", TypeName);
                }
                else
                {
                    objOperation = new Operation("FACETTYPE", "READBYNAME");
                    objOperation.AddParameter("FACETTYPENAME", TypeName);
                }
                objOperationQueue.AddOperation(objOperation);
                objOperation = null;

                m_OM = new Welbeza.Framework.OMInterface(m_UserID, m_CurrentLanguage, m_TenantName);
                strOperationQueueXML = objOperationQueue.Xml;
                strError = m_OM.GetTypeData(strOperationQueueXML, ref strTypeInformation);

                if (strError != null && strError != "")
                {
                    objServiceError = new ServiceError();
                    strOutputXML = objServiceError.TransformOMErrorXML(strError);
                    return strOutputXML;
                }

                //Load the XML and return TypeID
                if (strTypeInformation != null && strTypeInformation != "")
                {
                    objTypeInfoDoc = new XmlDocument();
                    objTypeInfoDoc.LoadXml(strTypeInformation);
                    objTypeIDNode = objTypeInfoDoc.SelectSingleNode(@"TYPE/TYPEID");

                    // TypeID is left unchanged when the response has no TYPEID.
                    if (objTypeIDNode != null)
                    {
                        TypeID = objTypeIDNode.InnerText;
                    }
                }

                return null;

            }
            catch (Exception ex)
            {
                throw ex;
            }
        }


        /// <summary>
        /// Gets the entity with facets.
        /// </summary>
        /// <param name="TargetEntity">Name of the Target Entity.</param>
        /// <param name="RelatedFacets">String collection of related facet types.</param>
        /// <param name="RelatedEntities">String collection of related entity types.</param>
        /// <param name="OutputXML">The output XML.</param>
        /// <returns></returns>
        public string GetEntityWithFacets(string TargetEntity, XmlNode FilterListNode, StringCollection RelatedFacets, StringCollection RelatedEntities, string SortOrder, string SortColumn, string MaxResultSize, StringCollection ApplyFilterCollectionforFacets, StringCollection ApplyFilterCollectionforEntities, string GlobalApplyFilterSettings, ref string OutputXML)
        {


            XmlDocument objSearchDocument = null;
            XmlNode objRootNode = null;
            XmlNode objTargetNode = null;
            XmlNode objFieldCollectionNode = null;
            XmlNode objAttribute = null;
            XmlNode objSortOrder = null;
            XmlNode objSortColumn = null;
            XmlNode objMaxResultSize = null;
            XmlNode objTargetType = null;

            string strOutputXML = null;
            string strError = null;
            Welbeza.Framework.OMInterface m_OM = null;
            ServiceError objServiceError = null;
            StringBuilder objNavigationPath = null;
            StringBuilder objRelEntityPath = null;
            string[] objSplitValues;
            string StrAttribValue = null;
            string[] objSplitValues1;
            string StrAttribValue1=null;
            string[] objSplitApplyFilter;
            string strApplyFilter=null;
            string[] objSplitApplyFilter1;
            string strApplyFilter1 = null;
            

            try
            {
                

                objSearchDocument = new XmlDocument();
                objRootNode = objSearchDocument.CreateNode(XmlNodeType.Element, "SEARCH", "");
                objSearchDocument.AppendChild(objRootNode);
                objTargetNode = objSearchDocument.CreateNode(XmlNodeType.Element, "TARGETOBJECT", "");
                objTargetNode.InnerText = TargetEntity;
                objRootNode.AppendChild(objTargetNode);

                objTargetType = objSearchDocument.CreateNode(XmlNodeType.Element, "TARGETOBJECTTYPE", "");
                objTargetType.InnerText = "ENTITY";
                objRootNode.AppendChild(objTargetType);

                objSortOrder = objSearchDocument.CreateNode(XmlNodeType.Element, "SORTORDER", "");
                if (SortOrder != null && SortOrder != "")
                {
                    objSortOrder.InnerText = SortOrder;
                }
                objRootNode.AppendChild(objSortOrder);

                objSortColumn = objSearchDocument.CreateNode(XmlNodeType.Element, "SORTCOLUMN", "");
                if (SortColumn != null && SortColumn != "")
                {
                    objSortColumn.InnerText = SortColumn;
                }
                objRootNode.AppendChild(objSortColumn);

                // MAXRESULTSIZE is added only when given, whereas SORTORDER and SORTCOLUMN
                // elements are always present and may be empty.
                if (MaxResultSize != null && MaxResultSize != "")
                {
                    objMaxResultSize = objSearchDocument.CreateNode(XmlNodeType.Element, "MAXRESULTSIZE", "");
                    objMaxResultSize.InnerText = MaxResultSize;
                    objRootNode.AppendChild(objMaxResultSize);
                }

                if (FilterListNode != null)
                {
                    // The filter list comes from another document, so it must be imported before
                    // it can be appended.
                    objRootNode.AppendChild(objSearchDocument.ImportNode(FilterListNode, true));
                }
                

                if (RelatedFacets != null)
                {
                    objFieldCollectionNode = objSearchDocument.CreateNode(XmlNodeType.Element, "FIELDCOLLECTION", "");
                    for (int i = 0; i < RelatedFacets.Count; i++)
                    {
                        objAttribute = objSearchDocument.CreateNode(XmlNodeType.Element, "RELATEDFACETFIELDS", "");
                        objNavigationPath = new StringBuilder();
                        StrAttribValue = RelatedFacets[i].ToString();
                        objSplitValues = StrAttribValue.Split('.');

                        // Split always returns at least one element, so this check passes for any
                        // input. Entries are expected in the form "<type>.<relationship>" as built
                        // by GetRelatedFacetTypesForEntityType; the relationship part becomes the
                        // second path segment.
                        if (objSplitValues.Length > 0)
                        {
                            // The navigation path is the upper-cased target plus the relationship.
                            // For example, target "Room" and entry "Light.HASLIGHT" give
                            // "ROOM.HASLIGHT".
                            objNavigationPath.AppendFormat(@"{0}.{1}",TargetEntity.ToUpper(), objSplitValues[1].ToUpper());
                        }

                        ((XmlElement)objAttribute).SetAttribute("ApplyFilter", "No");
                        // A non-empty global setting overrides the per-type flags. "YES" (any
                        // case) turns filtering on, and any other non-empty value leaves it at
                        // "No".
                        if (GlobalApplyFilterSettings != "" && GlobalApplyFilterSettings != null) 
                        {
                            if (GlobalApplyFilterSettings.ToUpper() == "YES")
                            {
                                ((XmlElement)objAttribute).SetAttribute("ApplyFilter", "Yes");
                            }
                        }
                        else if (ApplyFilterCollectionforFacets != null)
                        {
                            // ApplyFilter entries are matched to RelatedFacets by index, so both
                            // collections must be filled in the same order and have the same
                            // length. The producers above add to both in lock step.
                            strApplyFilter = ApplyFilterCollectionforFacets[i].ToString();
                            objSplitApplyFilter = strApplyFilter.Split('.');
                            if (objSplitApplyFilter.Length > 0)
                            {
                                // The second segment of "<type>.<flag>" is the flag. An entry
                                // built with an empty flag, such as "Light.", gives an empty
                                // second segment and therefore stays "No".
                                if (objSplitApplyFilter[1].ToUpper() == "YES")
                                {
                                    ((XmlElement)objAttribute).SetAttribute("ApplyFilter", "Yes");
                                }
                            }

                        }
                        else
                        {
                            //No Need to Set the Attribute, So no action needs to be performed here.
                        }

                        objTargetNode = objSearchDocument.CreateNode(XmlNodeType.Attribute, "NavigationPath", "");
                        objTargetNode.Value = objNavigationPath.ToString();
                        objAttribute.Attributes.SetNamedItem(objTargetNode);
                        
                        objFieldCollectionNode.AppendChild(objAttribute);

                    }

                }


                if (RelatedEntities != null)
                {

                    for (int i = 0; i < RelatedEntities.Count; i++)
                    {
                        objAttribute = objSearchDocument.CreateNode(XmlNodeType.Element, "RELATEDENTITYFIELDS", "");
                        objRelEntityPath = new StringBuilder();
                        StrAttribValue1 = RelatedEntities[i].ToString();
                        objSplitValues1 = StrAttribValue1.Split('.');

                        if (objSplitValues1.Length > 0)
                        {
                            objRelEntityPath.AppendFormat(@"{0}.{1}", TargetEntity.ToUpper(), objSplitValues1[1].ToUpper());
                        }

                        ((XmlElement)objAttribute).SetAttribute("ApplyFilter", "No");

                        if (GlobalApplyFilterSettings != "" && GlobalApplyFilterSettings != null)
                        {
                            if (GlobalApplyFilterSettings.ToUpper() == "YES")
                            {
                                ((XmlElement)objAttribute).SetAttribute("ApplyFilter", "Yes");
                            }
                        }
                        else if (ApplyFilterCollectionforEntities != null)
                        {
                            // Entity filter flags are paired with RelatedEntities by index in the
                            // same way as for facets.
                            strApplyFilter1 = ApplyFilterCollectionforEntities[i].ToString();
                            objSplitApplyFilter1 = strApplyFilter1.Split('.');
                            if (objSplitApplyFilter1.Length > 0)
                            {
                                if (objSplitApplyFilter1[1].ToUpper() == "YES")
                                {
                                    ((XmlElement)objAttribute).SetAttribute("ApplyFilter", "Yes");
                                }
                            }
                        }
                        else
                        {
                            //No Need to Set the Attribute, So no action needs to be performed here.
                        }

                        objTargetNode = objSearchDocument.CreateNode(XmlNodeType.Attribute, "NavigationPath", "");
                        objTargetNode.Value = objRelEntityPath.ToString();
                        objAttribute.Attributes.SetNamedItem(objTargetNode);

                        // The field collection is created lazily, so entity fields are still sent
                        // when there were no facet entries.
                        if (objFieldCollectionNode == null)
                        {
                            objFieldCollectionNode = objSearchDocument.CreateNode(XmlNodeType.Element, "FIELDCOLLECTION", "");
                        }
                        
                        objFieldCollectionNode.AppendChild(objAttribute);
                         
                   }

                }

                m_OM = new Welbeza.Framework.OMInterface(m_UserID, m_CurrentLanguage, m_TenantName);
                // With no explicit related fields, the related data requested depends only on the
                // global setting. "YES" asks for all related entity and facet data with filtering;
                // anything else passes null.
                if (objFieldCollectionNode != null)
                {
                    strError = m_OM.GetData(objSearchDocument.InnerXml, objFieldCollectionNode.OuterXml, ref OutputXML);
                }
                else 
                {
                    //To support the OM call to return all the related Entity and related Facet Data.
                    string strOM = null;
                    if (GlobalApplyFilterSettings != "" && GlobalApplyFilterSettings != null)
                    {
                        if (GlobalApplyFilterSettings.ToUpper() == "YES")
                        {
                            // Two sibling elements with no root; the object model receives this
                            // fragment as the field collection argument.
                            strOM = "<RELATEDENTITYFIELDS ApplyFilter='Yes' /> <RELATEDFACETFIELDS ApplyFilter='Yes' />";
                        }
                        else
                        {
                            strOM = null;
                        }
                    }
                    strError = m_OM.GetData(objSearchDocument.InnerXml, strOM, ref OutputXML);
                }
                


                if (strError != null)
                {
                    objServiceError = new ServiceError();
                    strOutputXML = objServiceError.TransformOMErrorXML(strError);
                    return strOutputXML;
                }

                return null;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }


        public string GetNavigationPath(string AttributeValue, string FunctionName, string ObjectTypeName, string InputXML, ref string FieldName, ref string NavigationPath)
        {
            string[] mySplitValues;
            string strOutputXML = null;
            StringBuilder objNavigationPath = null;
            ServiceError objServiceError = null;
            int i=0;

            try
            {
                if (AttributeValue != null && AttributeValue != "")
                {
                    mySplitValues = AttributeValue.Split('.');
                    // Split always returns at least one element, so this branch always runs for
                    // non-empty input.
                    if (mySplitValues.Length > 0)
                    {
                        objNavigationPath = new StringBuilder();

                        // All segments except the last form the navigation path, and the last
                        // segment is the field name. For example, "ROOM.LIGHT.NAME" gives the path
                        // "ROOM.LIGHT" and the field "NAME".
                        for (i = 0; i < mySplitValues.Length - 1; i++)
                        {
                            //Navigation path should end with the last related object. This way Navigation path is uniform for both including and excluding Nodes.
                            if (i<mySplitValues.Length-2)
                            {
                                objNavigationPath.AppendFormat(@"{0}.", mySplitValues[i]);
                            }
                            else
                            {
                                objNavigationPath.AppendFormat(@"{0}", mySplitValues[i]);
                            }

                            
                        }

                        NavigationPath = objNavigationPath.ToString();
                        // After the loop, i equals Length-1, so this picks the last segment. A
                        // value with no dot gives an empty path and the whole value as the field
                        // name.
                        FieldName = mySplitValues[i];

                    }
                }
                else
                {
                    // Only a null or empty attribute value is reported as an error; it is returned
                    // as serialized error XML, not thrown.
                    objServiceError = new ServiceError(OMErrorType.Error, "Parameter Name Not Found.", ObjectTypeName, null, FunctionName, InputXML);
                    strOutputXML = objServiceError.Serialize();
                    return strOutputXML;
                }

                return null;

            }
            catch (Exception ex)
            {
                throw ex;
            }
        }



        //Custom NSearch
        /// <summary>
        /// NS the search.
        /// </summary>
        /// <param name="FilterXML">The filter XML.</param>
        /// <param name="AssociationXML">The association XML.</param>
        /// <param name="OutputXML">The output XML.</param>
        /// <returns></returns>
        public string NSearch(string FilterXML, string AssociationXML, ref string OutputXML)
        {
            Welbeza.Framework.OMInterface m_OM = null;
            UInt64 intFirstKeyValue ;

            string strTypeNodeQuery = null;
            string strTargetEntity = null;  
            string strTargetObjectType = null;
            string strOperationQueueXML = null;
            string strSearchXML = null;
            string strOutputXML = null;
            string strError = null;
            string strReturnXML = null;
            string strReturnedTypeXML = null;
            string strTypeID = null;
            string strFilterNavPath = null;

            string strFieldKeyName = null;
            string strOldRelationship = null;
            string strOldTargetEntity = null;


            XmlDocument objAssociationDocument = null;
            XmlDocument objFieldCollectionDocument = null;
            XmlDocument objOutputDocument = null;
            XmlDocument objResultDocument = null;
            XmlDocument objTypeDocument = null;
            XmlDocument objContainTypeDocument = null;
            XmlDocument objFilterListDocument = null;

            XmlElement objElement = null;
            XmlElement objRelatedTypeElement = null;

            XmlNode objNodeCopy = null;
            XmlNode objAssociationTypeNode = null;
            XmlNode objField = null;
            XmlNode objFieldCollectionNode = null;
            XmlNode objContainerTypeNode = null;
            XmlNode objContainerTypeIDNode = null;
            XmlNode objContainsTypeNode = null;
            XmlNode objContainsTypeIDNode = null;
            XmlNode objTypeNameNode = null;
            XmlNode containsTypeName = null;
            XmlNode objFilterNavPath = null;

            XmlAttributeCollection objAttributes = null;
            XmlAttribute objAttribute = null;

            XmlNodeList objFileds = null;
            XmlNodeList objRecords = null;
            XmlNodeList objChildNodes = null;
            XmlNodeList objRelationNodes = null;

            Hashtable RelationHash = null;
            Hashtable TypeHash = null;

            ALError myALError = null;

            try
            {
                objAssociationDocument = new XmlDocument();
                objAssociationDocument.XmlResolver = null;
                objFieldCollectionDocument = new XmlDocument();
                objTypeDocument = new XmlDocument();
                objContainTypeDocument = new XmlDocument();

                objAssociationDocument.LoadXml(AssociationXML);
                objAssociationTypeNode = objAssociationDocument.ChildNodes[0];
                strTargetObjectType = objAssociationTypeNode.Name;
                strTargetEntity = objAssociationTypeNode.Attributes.GetNamedItem("TargetEntityType").InnerText;
                // Selects only the leaf relations: direct children marked Type='RELATION' that
                // have no RELATION children of their own. These can be fetched in the same GetData
                // call as the target fields. Relations that still have nested relations are
                // handled afterwards, one recursive NSearch per record.
                strTypeNodeQuery = "child::node()[(@Type='RELATION') and ((count(child::node()[(@Type='RELATION')])) = 0)]";
                objRelationNodes = objAssociationTypeNode.SelectNodes(strTypeNodeQuery);

                // The search XML carries the caller's filter only at this level; recursive calls
                // pass their own key-based filter.
                strSearchXML = CreateSearchXML(FilterXML, strTargetObjectType, strTargetEntity);

                if (objRelationNodes.Count > 0)
                {
                    // The field collection for leaf relations is built first. An object-model
                    // error returned by that step ends the search before any data is read.
                    strError = PrepareFieldCollection(objRelationNodes, strTargetObjectType, out strOperationQueueXML);

                    if (strError != null)
                    {
                        return strError;
                    }

                    if (strOperationQueueXML != null)
                    {
                        objFieldCollectionDocument.LoadXml(strOperationQueueXML);
                        objFieldCollectionNode = objFieldCollectionDocument.SelectSingleNode("FIELDCOLLECTION");
                    }
                    // A field collection with no children leaves strOperationQueueXML null. Note
                    // that this check runs on objFieldCollectionNode, which is null when
                    // PrepareFieldCollection returned no XML.
                    if (!objFieldCollectionNode.HasChildNodes)
                    {
                        strOperationQueueXML = null;
                    }
                }

                // A FIELDCOLLECTION root is created here when no leaf relations were found, so
                // that target fields can still be attached below.
                if (objFieldCollectionNode == null)
                {
                    objFieldCollectionNode = objFieldCollectionDocument.CreateNode(XmlNodeType.Element, "FIELDCOLLECTION", "");
                    objFieldCollectionDocument.AppendChild(objFieldCollectionNode);
                }
                // Non-relation children of the association root are the target type's own fields.
                // Each becomes a FIELD element, keeping all of its attributes.
                objChildNodes = objAssociationTypeNode.SelectNodes("child::node()[not(@Type='RELATION')]");
                if (objChildNodes.Count > 0)
                {

                    objElement = objFieldCollectionDocument.CreateElement("TARGETENTITYFIELDS");
                    objFieldCollectionNode.AppendChild(objElement);
                    foreach (XmlNode xmlNode in objChildNodes)
                    {
                        //Need to append to the ParentNode and to its First Child
                        objField = objFieldCollectionDocument.CreateElement("FIELD");
                        objField.InnerText = xmlNode.Name;
                        objElement.AppendChild(objField);

                        objAttributes = xmlNode.Attributes;
                        for (int i = 0; i < objAttributes.Count; i++)
                        {
                            objAttribute = objFieldCollectionDocument.CreateAttribute(objAttributes.Item(i).Name);
                            objAttribute.InnerText = objAttributes.Item(i).InnerText;
                            objField.Attributes.Append(objAttribute);
                        }
                        objField = null;
                    }
                    // objElement was already appended above; appending the same node again moves
                    // it to the end instead of duplicating it.
                    objFieldCollectionNode.AppendChild(objElement);
                }

                //Add the field collection node to the associationXML
                strOperationQueueXML = objFieldCollectionDocument.OuterXml;

                m_OM = new Welbeza.Framework.OMInterface(m_UserID, m_CurrentLanguage, m_TenantName);
                // OutputXML holds the flat result for this level; nested results are merged into
                // it below.
                strError = m_OM.GetData(strSearchXML, strOperationQueueXML, ref OutputXML);
                if (strError != null)
                {
                    return strError;
                }

                //Remove the child nodes to get the records that are needed to perform further Searches.
                foreach (XmlNode xmlNode in objRelationNodes)
                {
                    objAssociationTypeNode.RemoveChild(xmlNode);
                }

                objOutputDocument = new XmlDocument();
                objOutputDocument.LoadXml(OutputXML);
                objRecords = objOutputDocument.DocumentElement.ChildNodes;
                // This runs after the leaf relations were removed, so here it returns only the
                // relations that have nested relations. Each one triggers a recursive NSearch for
                // every output record.
                objChildNodes = objAssociationTypeNode.SelectNodes("child::node()[@Type='RELATION']");
                TypeHash = new Hashtable();
                RelationHash = new Hashtable();

                if (objChildNodes.Count > 0)
                {
                    foreach (XmlNode objRecordNode in objRecords)
                    {
                        // The primary key field name is resolved once, from the first record, and
                        // reused for all later records. All records in the result are expected to
                        // share the same type and key field.
                        if (strFieldKeyName == null)
                        {
                            strError = GetPrimaryKeyName(objRecordNode, strTargetEntity, out strFieldKeyName);
                        }
                        if (strError != null)
                        {
                            return strError;
                        }

                        objFilterNavPath = objRecordNode.SelectSingleNode(strFieldKeyName);
                        // The key value must parse as an unsigned 64-bit integer. A non-numeric or
                        // negative key throws, and the outer catch returns ALError XML. A key of 0
                        // sends control to the else branch below instead of building a key filter.
                        intFirstKeyValue = Convert.ToUInt64(objFilterNavPath.InnerText);

                        foreach (XmlNode xmlElement in objChildNodes)
                        {
                            strOldRelationship = xmlElement.Name;

                            // RelationHash caches the READRELATIONSHIPBYNAME result per
                            // relationship name. Repeated relations across many records then cost
                            // one object-model call instead of one per record.
                            if (RelationHash.ContainsKey(strOldRelationship))
                            {
                                objTypeDocument.LoadXml(RelationHash[strOldRelationship].ToString());
                            }
                            else
                            {
                                strError = GetTypeDetails("RELATION", "READRELATIONSHIPBYNAME", "RELATIONSHIPNAME", strOldRelationship, out strReturnXML);
                                if (strError != null)
                                {
                                    return strError;
                                }
                                // Add throws on a duplicate key, but the lookup above ensures each
                                // name is added once.
                                RelationHash.Add(strOldRelationship, strReturnXML);
                                objTypeDocument.LoadXml(strReturnXML);
                            }

                            objContainerTypeNode = objTypeDocument.SelectSingleNode("RELATIONSHIPTYPE/CONTAINERTYPE");
                            objContainerTypeIDNode = objTypeDocument.SelectSingleNode("RELATIONSHIPTYPE/CONTAINERTYPEID");
                            objContainsTypeNode = objTypeDocument.SelectSingleNode("RELATIONSHIPTYPE/CONTAINSTYPE");
                            objContainsTypeIDNode = objTypeDocument.SelectSingleNode("RELATIONSHIPTYPE/CONTAINSTYPEID");

                            // The container/contains kind is mapped to the object-model object
                            // name: "ENTITY" becomes ENTITYTYPE, and anything else is treated as
                            // FACETTYPE. The matching ID parameter name follows from that object
                            // name.
                            strTypeNodeQuery = objContainerTypeNode.InnerText == "ENTITY" ? "ENTITYTYPE" : "FACETTYPE";
                            strTypeID = strTypeNodeQuery == "ENTITYTYPE" ? "ENTITYTYPEID" : "FACETTYPEID";

                            // TypeHash caches type XML by type ID and is shared by container and
                            // contains lookups. When both sides have the same ID, the second
                            // lookup is served from the cache.
                            if (TypeHash.ContainsKey(objContainerTypeIDNode.InnerText))
                            {
                                objTypeDocument.LoadXml(TypeHash[objContainerTypeIDNode.InnerText].ToString());
                            }
                            else
                            {
                                strError = GetTypeDetails(strTypeNodeQuery, "READBYID", strTypeID, objContainerTypeIDNode.InnerText, out strReturnedTypeXML);
                                if (strError != null)
                                {
                                    return strError;
                                }
                                TypeHash.Add(objContainerTypeIDNode.InnerText, strReturnedTypeXML);
                                objTypeDocument.LoadXml(strReturnedTypeXML);
                            }

                            strTypeNodeQuery = objContainsTypeNode.InnerText == "ENTITY" ? "ENTITYTYPE" : "FACETTYPE";
                            strTypeID = strTypeNodeQuery == "ENTITYTYPE" ? "ENTITYTYPEID" : "FACETTYPEID";
                            if (TypeHash.ContainsKey(objContainsTypeIDNode.InnerText))
                            {
                                objContainTypeDocument.LoadXml(TypeHash[objContainsTypeIDNode.InnerText].ToString());
                            }
                            else
                            {
                                strError = GetTypeDetails(strTypeNodeQuery, "READBYID", strTypeID, objContainsTypeIDNode.InnerText, out strReturnedTypeXML);
                                if (strError != null)
                                {
                                    return strError;
                                }
                                TypeHash.Add(objContainsTypeIDNode.InnerText, strReturnedTypeXML);
                                objContainTypeDocument.LoadXml(strReturnedTypeXML);
                            }



                            objTypeNameNode = objTypeDocument.SelectSingleNode("TYPE/TYPENAME");
                            containsTypeName = objContainTypeDocument.SelectSingleNode("TYPE/TYPENAME");

                            // strOldTargetEntity is set once from the type name at this level and
                            // then kept. Every relation in this loop is therefore oriented
                            // relative to the original target type, even after strTargetObjectType
                            // is overwritten below.
                            if (strOldTargetEntity == null)
                            {
                                strOldTargetEntity = strTargetObjectType;
                            }

                            // Relationships can be traversed from either end. If the current type
                            // is the container, the next level targets the contained type;
                            // otherwise it targets the container. For example, with container A
                            // and contains B reached from A, the next level searches B.
                            if (strOldTargetEntity == objTypeNameNode.InnerText)
                            {
                                strTargetObjectType = containsTypeName.InnerText;
                                strTargetEntity = objContainsTypeNode.InnerText;
                            }
                            else
                            {
                                strTargetObjectType = objTypeNameNode.InnerText;
                                strTargetEntity = objContainerTypeNode.InnerText;
                            }

                            // The next-level association is built from the current document, with
                            // the relation's children moved under a new root named after the next
                            // target type. The relation node itself must still be present in
                            // objAssociationDocument for this to work.
                            AssociationXML = CreateAssociationXML(objAssociationDocument.OuterXml, strTargetObjectType, strTargetEntity, strOldRelationship);

                            // FilterXML is cleared so that the caller's filter applies only to the
                            // top level. Nested levels are filtered only by the parent record's
                            // key through the navigation path.
                            FilterXML = null;

                            // The navigation path is "<next type name>.<relationship name>". For
                            // example, relation OWNS reaching type ROOM gives "ROOM.OWNS", and the
                            // filter selects rooms linked through OWNS.
                            strFilterNavPath = strTargetObjectType + "." + strOldRelationship;

                            // With a known key, the filter is a single EQUALTO on the key field
                            // against this record's key value. That restricts the nested search to
                            // rows related to the current record.
                            if ((strFieldKeyName != null) && (intFirstKeyValue != 0))
                            {
                                FilterXML = CreateFilterXML(strFieldKeyName, intFirstKeyValue.ToString(), strFilterNavPath);
                            }
                            else
                            {
                                // FilterXML was set to null just above, so this branch parses a
                                // null string.
                                objFilterListDocument = new XmlDocument();
                                objFilterListDocument.LoadXml(FilterXML);
                                objFilterNavPath = objFilterListDocument.SelectSingleNode("FILTERLIST/FILTER/NAVIGATIONPATH");

                                objFilterNavPath.InnerText = strTargetObjectType + "." + strOldRelationship;

                                FilterXML = null;
                                FilterXML = objFilterListDocument.OuterXml;

                            }


                            strReturnedTypeXML = null;
                            strReturnXML = null;



                            // Recursive call. Each level repeats the same process on the narrowed
                            // association XML, so the recursion depth equals the nesting depth of
                            // RELATION nodes in the association XML.
                            strError = NSearch(FilterXML, AssociationXML, ref strReturnXML);
                            if (strError != null)
                            {
                                return strError;
                            }


                            objResultDocument = new XmlDocument();
                            objResultDocument.LoadXml(strReturnXML);
                            objFileds = objResultDocument.DocumentElement.ChildNodes;
                            // Nested results are wrapped in an element named after the
                            // relationship and appended inside the parent record. The output then
                            // mirrors the association tree.
                            objRelatedTypeElement = objOutputDocument.CreateElement(strOldRelationship);

                            if (objFileds != null) 
                            {
                                foreach (XmlNode node in objFileds)
                                {
                                    objNodeCopy = objOutputDocument.ImportNode(node, true);
                                    objRelatedTypeElement.AppendChild(objNodeCopy);
                                }
                                    objRecordNode.AppendChild(objRelatedTypeElement);
                            }

                            // OutputXML is rewritten after every nested merge, so it always
                            // reflects the output document with all children attached so far.
                            OutputXML = objOutputDocument.InnerXml;

                        }
                    }

                }



                return null;

            }
            catch (Exception ex)
            {
                // Any exception anywhere in this method, including in recursive levels, is
                // returned as serialized ALError XML rather than thrown.
                myALError = new ALError( ErrorCodes.DBGenericError,"An Exception has occured",ErrorObjectType.ApplicationObject ,"PROCESS",ErrorType.Error, ex, AssociationXML);
                strOutputXML = myALError.Serialize();
                return strOutputXML;
            }
        }

        /// <summary>
        /// NSearchEx 
        /// Custom NSearch Method for Process Designer chaining.
        /// </summary>
        /// <param name="FilterXML">The filter XML.</param>
        /// <param name="AssociationXML">The association XML.</param>
        /// <param name="OutputXML">The output XML.</param>
        /// <returns></returns>
        /// 
        public string NSearchEx(string FilterXML, string AssociationXML, ref string OutputXML)
        {
            string strError = null;
            Welbeza.Framework.OMInterface m_OM = null;
            ALError myALError =null;
            XmlNode objSearchNode=null;
            XmlNode objFilterNode=null;
            StringBuilder strXSLTPath = null;
            StreamReader objSRStream = null;
            StringReader objSReader = null;
            string strOutputForATMSearch = null;
            string strInstallationDirectory = null;
            string strOutputForFilter = null;
            string strInterimOutput = null;
            MemoryStream objMStream=null;
            XPathDocument objXPathDoc=null;
            XPathNavigator objXPathNav=null;
            XmlReaderSettings objReaderSettings = null;

            //Search XML related Operations. 
            XmlDocument objSearchXML = null;
            XmlNode objTargetNode = null;
            XmlDocument objFilterXml = null;

            try
            {
                //The AssociationXML will be converted to SearchXML via XSLT and uses the Existing NSearch customized Method
                //without any changes to keep backward Compatibility changes.

                objReaderSettings = new XmlReaderSettings();
                // DTDs are parsed, but with a null XmlResolver no external entities or DTD files
                // are fetched.
                objReaderSettings.DtdProcessing = DtdProcessing.Parse;
                objReaderSettings.XmlResolver = null;

                //1. Create SearchXML using HierarchicalData.xslt
                strInstallationDirectory = ALCommon.GetInstallationDir();

                strXSLTPath = new StringBuilder();
                // The stylesheet path is relative to the installation directory, so the
                // XSLT\PROCESSDESIGNER files must be deployed alongside the service.
                strXSLTPath.AppendFormat(@"{0}\XSLT\PROCESSDESIGNER\GetHierarchicalData.xslt", strInstallationDirectory);

                System.Xml.Xsl.XslCompiledTransform xsltApplication = new System.Xml.Xsl.XslCompiledTransform();
                xsltApplication.Load(strXSLTPath.ToString());
                objSReader = new StringReader(AssociationXML);
                objXPathDoc = new XPathDocument(XmlReader.Create(objSReader, objReaderSettings));
                objXPathNav = objXPathDoc.CreateNavigator();
                if (objXPathNav != null)
                {
                    objMStream = new MemoryStream();
                    xsltApplication.Transform(objXPathNav, null, objMStream);
                    objMStream.Position = 0;

                    objSRStream = new StreamReader(objMStream);
                    strOutputForATMSearch = objSRStream.ReadToEnd();
                    // The stream was already read to the end; flushing a MemoryStream does not
                    // change the string already read.
                    objMStream.Flush();
                    objSRStream.Close();

                    // The XSLT output is cut at its first CRLF, dropping the leading line, which
                    // is expected to be an XML declaration. Substring keeps the CRLF itself;
                    // LoadXml tolerates the leading whitespace. If there is no CRLF, IndexOf
                    // returns -1 and Substring throws, which is reported as ALError XML.
                    int index = strOutputForATMSearch.IndexOf("\r\n", 0);

                    strOutputForATMSearch = strOutputForATMSearch.Substring(index);

                }

                if (strOutputForATMSearch != null)
                {
                    objSearchXML = new XmlDocument();
                    objSearchXML.LoadXml(strOutputForATMSearch);

                    //Call Custom Service to get the output from the DB.
                    if (FilterXML != null)
                    {
                        //Prepare the Filter for the Main SearchXML. The Filters that come from the client shouldn't be called for the sub Levels.
                        //Create Another XSLT to convert the FilterXML to Normal English Query Handled Filter.
                        //Append to the main SearchXML.
                        objSearchNode = objSearchXML.SelectSingleNode("SEARCH");

                        // The client filter is attached under TARGETENTITY, which is created if
                        // the transform did not emit it. Only the top-level search is filtered;
                        // sub-levels are not.
                        objTargetNode = objSearchNode.SelectSingleNode("TARGETENTITY");

                        if (objTargetNode == null)
                        {
                            objTargetNode = objSearchXML.CreateNode(XmlNodeType.Element, "TARGETENTITY", "");
                            objSearchNode.AppendChild(objTargetNode);
                        }

                        xsltApplication = null;

                        strXSLTPath.Remove(0, strXSLTPath.Length);
                        strXSLTPath.AppendFormat(@"{0}\XSLT\PROCESSDESIGNER\GetHierarchicalFilter.xslt", strInstallationDirectory);

                        xsltApplication = new System.Xml.Xsl.XslCompiledTransform();
                        xsltApplication.Load(strXSLTPath.ToString());
                        objSReader = new StringReader(FilterXML);
                        objXPathDoc = new XPathDocument(XmlReader.Create(objSReader, objReaderSettings));
                        objXPathNav = objXPathDoc.CreateNavigator();
                        if (objXPathNav != null)
                        {
                            objMStream = new MemoryStream();
                            xsltApplication.Transform(objXPathNav, null, objMStream);
                            objMStream.Position = 0;

                            objSRStream = new StreamReader(objMStream);
                            strOutputForFilter = objSRStream.ReadToEnd();
                            objMStream.Flush();
                            objSRStream.Close();

                            // The same first-line trimming as for the search XML, applied to the
                            // filter transform output.
                            int index = strOutputForFilter.IndexOf("\r\n", 0);

                            strInterimOutput = strOutputForFilter.Substring(index);

                        }

                        if (strInterimOutput != null) {
                            objFilterXml = new XmlDocument();
                            objFilterXml.LoadXml(strInterimOutput);

                            objFilterNode = objFilterXml.SelectSingleNode("FILTERLIST");
                        }

                        // objFilterNode is null when the filter transform produced no output or no
                        // FILTERLIST. ImportNode then throws, and the outer catch reports it as
                        // ALError XML.
                        objTargetNode.AppendChild(objSearchXML.ImportNode(objFilterNode, true));
                    }

                    m_OM = new Welbeza.Framework.OMInterface(m_UserID, m_CurrentLanguage, m_TenantName);
                    // The whole hierarchy is fetched in one object-model call. Unlike NSearch,
                    // there is no per-record recursion here.
                    strError = m_OM.GetHierarchialData(objSearchXML.InnerXml, ref OutputXML);
                    if (strError != null)
                    {
                        return strError;
                    }
                }

                return null;
            }
            catch (Exception ex) 
            {
                myALError = new ALError(ErrorCodes.DBGenericError, "An Exception has occured", ErrorObjectType.ApplicationObject, "PROCESS", ErrorType.Error, ex, AssociationXML);
                strError = myALError.Serialize();
                return strError;
            }
        }


        /// <summary>
        /// To Create a Filter XML.
        /// </summary>
        /// <param name="FieldName">Name of the Attribute to be filterd.</param>
        /// <param name="FValue">Value of the attribute.</param>
        /// <param name="NavPath">Navigation path.</param>
        /// <returns>On Success returns the Filter XML.; on failure throws an exception</returns>
        public string CreateFilterXML(string FieldName, string FValue, string NavPath)
        {
            XmlDocument objXMLDocument = null;
            XmlElement objDocumentElement = null;
            XmlElement objElement = null;
            XmlElement objFieldNameElement = null;
            XmlElement objFieldValueElement = null;
            XmlElement objNavPathElement = null;
            XmlElement objIsCaseSensitive = null;
            XmlElement objOperator = null;
            XmlAttribute objAttribute = null;
            objXMLDocument = new XmlDocument();
            string strSearchXML = null;

            try
            {
                objDocumentElement = objXMLDocument.CreateElement("FILTERLIST");
                objXMLDocument.AppendChild(objDocumentElement);

                // A null field name gives an empty FILTERLIST with no Count attribute and no
                // FILTER child.
                if (FieldName != null)
                {
                    objAttribute = objXMLDocument.CreateAttribute("Count");
                    objAttribute.InnerText = "1";
                    objDocumentElement.Attributes.Append(objAttribute);

                    objElement = objXMLDocument.CreateElement("FILTER");
                    objFieldNameElement = objXMLDocument.CreateElement("FIELDNAME");
                    objFieldNameElement.InnerText = FieldName;
                    objOperator = objXMLDocument.CreateElement("OPERATOR");
                    // The single filter is always exact equality and case-insensitive.
                    objOperator.InnerText = "EQUALTO";

                    objFieldValueElement = objXMLDocument.CreateElement("FIELDVALUE");
                    objFieldValueElement.InnerText = FValue;
                    objNavPathElement = objXMLDocument.CreateElement("NAVIGATIONPATH");

                    objNavPathElement.InnerText = NavPath;
                    objIsCaseSensitive = objXMLDocument.CreateElement("ISCASESENSITIVE");
                    objIsCaseSensitive.InnerText = "NO";

                    objElement.AppendChild(objFieldNameElement);
                    objElement.AppendChild(objOperator);
                    objElement.AppendChild(objFieldValueElement);
                    objElement.AppendChild(objNavPathElement);
                    objElement.AppendChild(objIsCaseSensitive);

                    objDocumentElement.AppendChild(objElement);
                }
                strSearchXML = objXMLDocument.OuterXml;
                return strSearchXML;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }



        /// <summary>
        /// To Prepare the Field Collection from the Association XML.
        /// </summary>
        /// <param name="FieldColl">Association xml is passed to the method.</param>
        /// <param name="TargetEntity">TargetEntity or stating entity who's relationships has to be traversed to.</param>
        /// <returns>On Success returns NULL; On failure returns a string and throws an exception.</returns>
        private string PrepareFieldCollection(XmlNodeList FieldColl, string TargetEntity, out string ReturnFieldColl)
        {

            XmlDocument objFieldCollDoc = null;
            XmlDocument objTypeDoc = null;

            XmlElement objFacetElement = null;
            XmlElement objEntityElement = null;
            XmlElement objFieldElement = null;

            XmlNode objContainerTypeNode = null;
            XmlNode objContainerTypeIDNode = null;
            XmlNode objContainsTypeNode=null;
            XmlNode objContainsTypeIDNode = null;
            XmlNodeList objFieldList = null;
            XmlNode objTypeName = null;
            XmlElement objAttribute = null;
            XmlAttribute objFieldAttribute = null;
            XmlAttributeCollection objAttributes = null;

            string strRelationship = null;
            string strRelationshipXML = null;
            string strTypeXML = null;
            string strContainsTypeXML = null;
            string strTypeNodeQuery = null;
            string strTypeID = null;
            string strError = null;

            try
            {
                objFieldCollDoc = new XmlDocument();
                objTypeDoc = new XmlDocument();
                // The out parameter is set before anything can fail, as C# requires for an out
                // parameter on every return path.
                ReturnFieldColl = null;
                objAttribute = objFieldCollDoc.CreateElement("FIELDCOLLECTION");
                objFieldCollDoc.AppendChild(objAttribute);

                foreach (XmlNode xmlFieldCollector in FieldColl)
                {

                    strRelationship = xmlFieldCollector.Name;

                    strError = GetTypeDetails("RELATION", "READRELATIONSHIPBYNAME", "RELATIONSHIPNAME", strRelationship, out strRelationshipXML);
                    if (strError != null)
                    {
                        return strError;
                    }

                    if (strRelationshipXML != null)
                    {

                        objTypeDoc.LoadXml(strRelationshipXML);
                        objContainerTypeNode = objTypeDoc.SelectSingleNode("RELATIONSHIPTYPE/CONTAINERTYPE");
                        objContainerTypeIDNode = objTypeDoc.SelectSingleNode("RELATIONSHIPTYPE/CONTAINERTYPEID");
                        objContainsTypeNode = objTypeDoc.SelectSingleNode("RELATIONSHIPTYPE/CONTAINSTYPE");
                        objContainsTypeIDNode = objTypeDoc.SelectSingleNode("RELATIONSHIPTYPE/CONTAINSTYPEID");

                        strTypeNodeQuery = objContainerTypeNode.InnerText == "ENTITY" ? "ENTITYTYPE" : "FACETTYPE";
                        strTypeID = strTypeNodeQuery == "ENTITYTYPE" ? "ENTITYTYPEID" : "FACETTYPEID";

                        strError = GetTypeDetails(strTypeNodeQuery, "READBYID", strTypeID, objContainerTypeIDNode.InnerText, out strTypeXML);
                        if (strError != null)
                        {
                            return strError;
                        }

                        strTypeNodeQuery = objContainsTypeNode.InnerText == "ENTITY" ? "ENTITYTYPE" : "FACETTYPE";
                        strTypeID = strTypeNodeQuery == "ENTITYTYPE" ? "ENTITYTYPEID" : "FACETTYPEID";

                        strError = GetTypeDetails(strTypeNodeQuery, "READBYID", strTypeID, objContainsTypeIDNode.InnerText, out strContainsTypeXML);
                        if (strError != null)
                        {
                            return strError;
                        }

                        // objTypeDoc is reused: after this load it holds the container type, not
                        // the relationship, while the node references above still point to the
                        // earlier relationship content.
                        objTypeDoc.LoadXml(strTypeXML);
                        objTypeName = objTypeDoc.SelectSingleNode("TYPE/TYPENAME");
                        // When the container type is the current target, the kind of the contained
                        // type decides facet or entity fields. Otherwise the relation is reached
                        // in reverse, and the container's kind decides.
                        if (TargetEntity == objTypeName.InnerText)
                        {

                            if (objContainsTypeNode.InnerText == "FACET")
                            {
                                objFacetElement = objFieldCollDoc.CreateElement("RELATEDFACETFIELDS");
                                objFieldAttribute = objFieldCollDoc.CreateAttribute("NavigationPath");
                                // The navigation path is "<target>.<relationship>" in every
                                // branch; only the element name differs.
                                objFieldAttribute.InnerText = TargetEntity + "." + strRelationship;
                                objFacetElement.Attributes.Append(objFieldAttribute);

                                objAttribute.AppendChild(objFacetElement);

                                objFieldList = xmlFieldCollector.ChildNodes;

                                if (objFieldList.Count > 0)
                                {
                                    foreach (XmlNode xmlField in objFieldList)
                                    {
                                        objFieldElement = objFieldCollDoc.CreateElement("FIELD");
                                        objFieldElement.InnerText = xmlField.Name;
                                        objAttributes = xmlField.Attributes;
                                        for (int i = 0; i < objAttributes.Count; i++)
                                        {
                                            objFieldAttribute = objFieldCollDoc.CreateAttribute(objAttributes.Item(i).Name);
                                            objFieldAttribute.InnerText = objAttributes.Item(i).InnerText;
                                            objFieldElement.Attributes.Append(objFieldAttribute);
                                        }
                                        objFacetElement.AppendChild(objFieldElement);
                                        objFieldElement = null;
                                    }
                                }
                            }
                            else //If its an Entity 
                            {
                                objEntityElement = objFieldCollDoc.CreateElement("RELATEDENTITYFIELDS");
                                objFieldAttribute = objFieldCollDoc.CreateAttribute("NavigationPath");
                                objFieldAttribute.InnerText = TargetEntity + "." + strRelationship;
                                objEntityElement.Attributes.Append(objFieldAttribute);

                                objAttribute.AppendChild(objEntityElement);

                                objFieldList = xmlFieldCollector.ChildNodes;

                                if (objFieldList.Count > 0)
                                {
                                    foreach (XmlNode xmlField in objFieldList)
                                    {
                                        objFieldElement = objFieldCollDoc.CreateElement("FIELD");
                                        objFieldElement.InnerText = xmlField.Name;
                                        objAttributes = xmlField.Attributes;
                                        for (int i = 0; i < objAttributes.Count; i++)
                                        {
                                            objFieldAttribute = objFieldCollDoc.CreateAttribute(objAttributes.Item(i).Name);
                                            objFieldAttribute.InnerText = objAttributes.Item(i).InnerText;
                                            objFieldElement.Attributes.Append(objFieldAttribute);
                                        }
                                        objEntityElement.AppendChild(objFieldElement);
                                        objFieldElement = null;
                                    }
                                }
                            }
                        }
                        else
                        {
                            //There may not be views needed for the inherited relationships.
                            //So ignore the fields.
                            if (objContainerTypeNode.InnerText == "ENTITY")
                            {
                                objEntityElement = objFieldCollDoc.CreateElement("RELATEDENTITYFIELDS");
                                objFieldAttribute = objFieldCollDoc.CreateAttribute("NavigationPath");
                                objFieldAttribute.InnerText = TargetEntity + "." + strRelationship;
                                objEntityElement.Attributes.Append(objFieldAttribute);

                                objAttribute.AppendChild(objEntityElement);

                                objFieldList = xmlFieldCollector.ChildNodes;

                                if (objFieldList.Count > 0)
                                {
                                    foreach (XmlNode xmlField in objFieldList)
                                    {
                                        objFieldElement = objFieldCollDoc.CreateElement("FIELD");
                                        objFieldElement.InnerText = xmlField.Name;
                                        objAttributes = xmlField.Attributes;
                                        for (int i = 0; i < objAttributes.Count; i++)
                                        {
                                            objFieldAttribute = objFieldCollDoc.CreateAttribute(objAttributes.Item(i).Name);
                                            objFieldAttribute.InnerText = objAttributes.Item(i).InnerText;
                                            objFieldElement.Attributes.Append(objFieldAttribute);
                                        }
                                        objEntityElement.AppendChild(objFieldElement);
                                        objFieldElement = null;
                                    }
                                }
                            }
                            else
                            {
                                objFacetElement = objFieldCollDoc.CreateElement("RELATEDFACETFIELDS");
                                objFieldAttribute = objFieldCollDoc.CreateAttribute("NavigationPath");
                                objFieldAttribute.InnerText = TargetEntity + "." + strRelationship;
                                objFacetElement.Attributes.Append(objFieldAttribute);

                                objAttribute.AppendChild(objFacetElement);

                                objFieldList = xmlFieldCollector.ChildNodes;

                                if (objFieldList.Count > 0)
                                {
                                    foreach (XmlNode xmlField in objFieldList)
                                    {
                                        objFieldElement = objFieldCollDoc.CreateElement("FIELD");
                                        objFieldElement.InnerText = xmlField.Name;
                                        objAttributes = xmlField.Attributes;
                                        for (int i = 0; i < objAttributes.Count; i++)
                                        {
                                            objFieldAttribute = objFieldCollDoc.CreateAttribute(objAttributes.Item(i).Name);
                                            objFieldAttribute.InnerText = objAttributes.Item(i).InnerText;
                                            objFieldElement.Attributes.Append(objFieldAttribute);
                                        }
                                        objFacetElement.AppendChild(objFieldElement);
                                        objFieldElement = null;
                                    }
                                }

                            }
                        }

                    }

                }
                ReturnFieldColl = objFieldCollDoc.OuterXml;
            }
            catch (Exception ex)
            {
                throw ex;
            }
            // An error code returned inside the loop bypasses this point, so ReturnFieldColl stays
            // null on that path.
            return null;
        }
        
        /// <summary>
        /// Get the Primary Key Name of the Given type.
        /// </summary>
        /// <param name="FirstChildNode">First Child Node of the Association Xml.</param>
        /// <param name="TgtObjectType">TargetObjectType either a "Entity" or "Facet"</param>
        /// <param name="KeyName">Name of the Primary Key Field</param>
        /// <returns>Returns NULL on success, Else Return Error Message and Throws an exception.</returns>
        private string GetPrimaryKeyName(XmlNode FirstChildNode, string TgtObjectType, out string KeyName)
        {
            XmlDocument objTypeDoc = null;
            XmlNodeList objTypesList = null;
            XmlNode objIsPrimaryKey = null;

            string strError = null;
            string strTypeXML = null;
            string strTypeNodeQuery = null;
            string strTypeID = null;


            try
            {
                KeyName = null;
                // Any value other than exactly "ENTITY" (case-sensitive) is looked up as a facet
                // type.
                strTypeNodeQuery = TgtObjectType == "ENTITY" ? "ENTITYTYPE" : "FACETTYPE";
                strTypeID = TgtObjectType == "ENTITY" ? "ENTITYTYPENAME" : "FACETTYPENAME";

                // The type is looked up by the record element's name, so result records must be
                // named after their type.
                strError = GetTypeDetails(strTypeNodeQuery, "READBYNAME", strTypeID, FirstChildNode.Name, out strTypeXML);
                if (strError != null)
                {
                    return strError;
                }

                if (strTypeXML != null)
                {
                    objTypeDoc = new XmlDocument();
                    objTypeDoc.LoadXml(strTypeXML);
                    objTypesList = objTypeDoc.SelectNodes("TYPE/FIELDCOLLECTION/FIELD");
                    foreach (XmlNode xmlTypeNode in objTypesList)
                    {
                        objIsPrimaryKey = xmlTypeNode.SelectSingleNode("ISPRIMARYKEY");
                        // The first field flagged TRUE wins. If none is flagged, KeyName ends as
                        // null, and the caller's SelectSingleNode(null) then throws.
                        if (objIsPrimaryKey.InnerText == "TRUE")
                        {
                            objIsPrimaryKey = xmlTypeNode.SelectSingleNode("FIELDNAME");
                            KeyName = objIsPrimaryKey.InnerText;
                            break;
                        }
                        KeyName = null;
                    }


                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return null;
        }

        /// <summary>
        /// To Get the Type Details.
        /// Queries and gets the Information of the type.
        /// </summary>
        /// <param name="ObjectName">Type to be Queried on.</param>
        /// <param name="MethodName">Method to be executed for that appropriate type.</param>
        /// <param name="ParameterName">Parameter to be set for the Method.</param>
        /// <param name="ParameterValue">Value to be passed in the parameter.</param>
        /// <param name="ReturnRelationXML">The Result XML.</param>
        /// <returns>Returns null on sucess; on failure returns string and throws an exception</returns>
        private string GetTypeDetails(string ObjectName, string MethodName, string ParameterName, string ParameterValue, out string ReturnRelationXML)
        {
            OperationQueue objOpQueue = null;
            Operation objOperation = null;
            string strInputOpQueueXML = null;
            string strError = null;
            Welbeza.Framework.OMInterface m_OM = null;

            try
            {
                // The out value is cleared first, so callers see null whenever the object model
                // returns nothing.
                ReturnRelationXML = null;
                objOpQueue = new OperationQueue(false);
                objOperation = new Operation(ObjectName, MethodName);
                objOperation.AddParameter(ParameterName, ParameterValue);
                objOpQueue.AddOperation(objOperation);
                strInputOpQueueXML = objOpQueue.Xml;

                m_OM = new Welbeza.Framework.OMInterface(m_UserID, m_CurrentLanguage, m_TenantName);
                strError = m_OM.GetTypeData(strInputOpQueueXML, ref ReturnRelationXML);
                if (strError != null)
                {
                    return strError;
                }
                return null;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }


        /// <summary>
        /// Prepare the Error XML 
        /// </summary>
        /// <param name="ErrorXML"></param>
        /// <param name="ErrorCode"></param>
        /// <returns></returns>
        private string PrepareErrorXML(string ErrorXML, ErrorCodes ErrorCode, ErrorObjectType ObjectType)
        {
            XmlDocument objXMLDoc=null;
            XmlNode objMethodName=null;
            ALError myALError = null;

            string strErrorXML = null;

            try
            {
                objXMLDoc = new XmlDocument();
                objXMLDoc.LoadXml(ErrorXML);
                objMethodName=objXMLDoc.SelectSingleNode("ERRORCOLLECTION/ERROR/METHODNAME");
                // The method name written into the error is the first stack frame whose declaring
                // type is not this class, which is the external caller.
                objMethodName.InnerText=GetExecutingMethodName();
                objMethodName=null;

                objMethodName=objXMLDoc.SelectSingleNode("ERRORCOLLECTION/ERROR/ERRORCODE");
                objMethodName.InnerText=ErrorCode.ToString() ;
                objMethodName=null;

                objMethodName=objXMLDoc.SelectSingleNode("ERRORCOLLECTION/ERROR/OBJECTTYPE");
                objMethodName.InnerText = ObjectType.ToString() ;

                strErrorXML= objXMLDoc.OuterXml;

                return strErrorXML;
            }
            catch(Exception ex)
            {
                myALError = new ALError(ErrorCode, "Error", ObjectType, ObjectType.ToString(), ErrorType.Error, ex, ErrorXML);
                strErrorXML = myALError.Serialize();
                return strErrorXML;

            }
        }

        /// <summary>
        /// Function to Get the Executing Method Name.
        /// </summary>
        /// <returns>String containing the name of the Current Executing Method.</returns>
        private string GetExecutingMethodName()
        {
            string strExecutingMethod = "Unknown";
            StackTrace myStackTrace = new StackTrace(false);

            for (int iStackCount = 0; iStackCount < myStackTrace.FrameCount; iStackCount++)
            {
                StackFrame objStackFrame = myStackTrace.GetFrame(iStackCount);
                System.Reflection.MethodBase method = objStackFrame.GetMethod();
                // Frames from this class are skipped so the reported name is the caller's. If
                // every frame belongs to this class, "Unknown" is returned.
                if (method.DeclaringType != this.GetType())
                {
                    strExecutingMethod = method.ToString();
                    break;
                }
            }


            return strExecutingMethod;
        }

        /// <summary>
        /// To Create a Search XML : Method doesnt have Related Object Section.
        /// </summary>
        /// <param name="FilterList">Filter List from user.</param>
        /// <param name="TargetEntity">Name of the Target Entity.</param>
        /// <returns></returns>
        private string CreateSearchXML(string FilterList, string TargetEntity, string TargetObjectType)
        {
            XmlDocument objSearchXmlDoc = null;
            XmlDocument objFilterXmlDoc = null;
            XmlElement objSearchElement = null;
            XmlElement objElement = null;
            XmlNode objImportNode = null;
            XmlNode objNode = null;

            string SearchXMLString = null;

            try
            {
                objSearchXmlDoc = new XmlDocument();
                objFilterXmlDoc = new XmlDocument();
                objFilterXmlDoc.XmlResolver = null;

                objSearchElement = objSearchXmlDoc.CreateElement("SEARCH");
                objSearchXmlDoc.AppendChild(objSearchElement);

                objElement = objSearchXmlDoc.CreateElement("TARGETOBJECT");
                objElement.InnerText = TargetEntity;
                objSearchElement.AppendChild(objElement);

                objElement = objSearchXmlDoc.CreateElement("TARGETOBJECTTYPE");
                objElement.InnerText = TargetObjectType;
                objSearchElement.AppendChild(objElement);

                // Search XML built here is always case-insensitive.
                objElement = objSearchXmlDoc.CreateElement("ISCASESENSITIVE");
                objElement.InnerText = "FALSE";
                objSearchElement.AppendChild(objElement);

                // A null filter gives a search with no FILTERLIST. A filter without a FILTERLIST
                // root makes ImportNode throw.
                if (FilterList != null)
                {
                    objFilterXmlDoc.LoadXml(FilterList);
                    objNode = objFilterXmlDoc.SelectSingleNode("FILTERLIST");
                    objImportNode = objSearchXmlDoc.ImportNode(objNode, true);
                    objSearchElement.AppendChild(objImportNode);
                }

                SearchXMLString = objSearchXmlDoc.OuterXml;


            }
            catch (Exception ex)
            {
                throw ex;
            }
            return SearchXMLString;
        }

        /// <summary>
        /// To Create the AssociationXML by changing the Target Entity Type for the next Level.
        /// </summary>
        /// <param name="AssociationXML">AssociationXML</param>
        /// <param name="TargetEntity">Target Entity or Starting Entity.</param>
        /// <param name="TargetObjectType">Target Opject Type either a Entity or Facet.</param>
        /// <param name="RelationShipName">Name of the relationship.</param>
        /// <returns> Returns a new NavPath XML. On failure return NULL and throws an exception.</returns>
        private string CreateAssociationXML(string AssociationXML, string TargetEntity, string TargetObjectType, string RelationShipName)
        {
            XmlDocument objOldAssocDoc = null;
            XmlDocument objNewAssocDoc = null;
            XmlElement objNewTypeElement = null;
            XmlElement objOldTypeElement = null;
            XmlNode objCopyNode = null;
            XmlNodeList objRlnChildList = null;
            XmlAttribute objAttribute = null;
            XmlAttribute objEntityTypeAttribute = null;
            XmlNode objRelationShipNode = null;
            string strNewAssocXML = null;

            try
            {
                objOldAssocDoc = new XmlDocument();
                objNewAssocDoc = new XmlDocument();
                objOldAssocDoc.LoadXml(AssociationXML);
                objOldTypeElement = objOldAssocDoc.DocumentElement;
                // RelationShipName is used as an XPath expression, so it must be a valid element
                // name that is present under the root.
                objRelationShipNode = objOldTypeElement.SelectSingleNode(RelationShipName);
                objRlnChildList = objRelationShipNode.ChildNodes;
                objNewTypeElement = objNewAssocDoc.CreateElement(TargetEntity);
                objNewAssocDoc.AppendChild(objNewTypeElement);

                objAttribute = objNewAssocDoc.CreateAttribute("Type");
                // The new root gets Type="TARGET<type>" and TargetEntityType, which NSearch reads
                // on the next level.
                objAttribute.InnerText = "TARGET" + TargetObjectType;
                objEntityTypeAttribute = objNewAssocDoc.CreateAttribute("TargetEntityType");
                objEntityTypeAttribute.InnerText = TargetObjectType;
                objNewTypeElement.Attributes.Append(objAttribute);
                objNewTypeElement.Attributes.Append(objEntityTypeAttribute);

                foreach (XmlNode node in objRlnChildList)
                {
                    //To preserve the Aliases, need to import the content nodes.
                    objCopyNode = objNewAssocDoc.ImportNode(node, true);
                    objNewTypeElement.AppendChild(objCopyNode);
                }

                strNewAssocXML = objNewAssocDoc.OuterXml;
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return strNewAssocXML;
        }

        /// <summary>
        /// To get the Primary Key Field Name
        /// </summary>
        /// <param name="TypeName">TypeName to query</param>
        /// <param name="ObjectType">Object Type Facet/Entity</param>
        /// <param name="PrimaryKeyFieldName"> Output variable to store the PK Field Name</param>
        /// <param name="TypeID">Output Variable to store the Type OID</param>
        /// <returns></returns>
        public string GetPrimaryKeyFieldName(string TypeName, string ObjectType, ref string PrimaryKeyFieldName, ref string TypeID)
        {
            OperationQueue objOperationQueue = null;
            Operation objOperation = null;
            Welbeza.Framework.OMInterface m_OM = null;
            string strOperationQueueXML = null;
            string strOutputXML = null;
            string strError = null;
            string strTypeInformation = null;
            ServiceError objServiceError = null;
            XmlDocument objTypeInfoDoc = null;
            XmlNode objPrimaryKeyNode = null;
            XmlNode objPrimaryKeyFieldNameNode = null;
            XmlNode objTypeIDNode = null;

            try
            {
                //Get the Operation for Entity Types and gets the TypeName
                objOperationQueue = new OperationQueue(false);
                // The comparison is exact: only "ENTITYTYPE" selects entity lookup, and everything
                // else is read as a facet type.
                if (ObjectType == "ENTITYTYPE")
                {
                    objOperation = new Operation("ENTITYTYPE", "READBYNAME");
                    objOperation.AddParameter("ENTITYTYPENAME", TypeName);
                }
                else
                {
                    objOperation = new Operation("FACETTYPE", "READBYNAME");
                    objOperation.AddParameter("FACETTYPENAME", TypeName);
                }
                objOperationQueue.AddOperation(objOperation);
                objOperation = null;

                m_OM = new Welbeza.Framework.OMInterface(m_UserID, m_CurrentLanguage, m_TenantName);
                strOperationQueueXML = objOperationQueue.Xml;
                strError = m_OM.GetTypeData(strOperationQueueXML, ref strTypeInformation);

                if (strError != null)
                {
                    objServiceError = new ServiceError();
                    strOutputXML = objServiceError.TransformOMErrorXML(strError);
                    return strOutputXML;
                }

                //Load the XML and return Primary Key Field Name
                objTypeInfoDoc = new XmlDocument();
                // strTypeInformation must be non-null XML here; there is no empty-output check in
                // this method.
                objTypeInfoDoc.LoadXml(strTypeInformation);
                // If no field has ISPRIMARYKEY='TRUE', objPrimaryKeyNode is null and the next line
                // throws; the exception is rethrown to the caller.
                objPrimaryKeyNode = objTypeInfoDoc.SelectSingleNode(@"TYPE/FIELDCOLLECTION/FIELD[ISPRIMARYKEY='TRUE']");
                objPrimaryKeyFieldNameNode = objPrimaryKeyNode.SelectSingleNode(@"FIELDNAME");

                if (objPrimaryKeyFieldNameNode != null)
                {
                    PrimaryKeyFieldName = objPrimaryKeyFieldNameNode.InnerText;
                }

                objTypeIDNode = objTypeInfoDoc.SelectSingleNode(@"TYPE/TYPEID");
                if (objTypeIDNode != null)
                {
                    TypeID = objTypeIDNode.InnerText;
                }

                return null;

            }
            catch (Exception ex)
            {
                throw ex;
            }
        }


        /// <summary>
        /// To Get the Relationship Type ID, Conatiner Type id and Contains Type Id
        /// </summary>
        /// <param name="RelationShipName">Name of the Relationship</param>
        /// <param name="RelationshipTypeID">OID of a relationship type</param>
        /// <param name="ContainerTypeID">OID of a container type.</param>
        /// <param name="ContainsTypeID">OID of the contains type.</param>
        /// <returns>returns NULL on Seccess; Returns error string on failure and Throws an Exception.</returns>
        private string GetRelationshipType(string RelationShipName, ref string RelationshipTypeID, ref string ContainerTypeID, ref string ContainsTypeID)
        {
            OperationQueue objOperationQueue = null;
            Operation objOperation = null;
            Welbeza.Framework.OMInterface m_OM = null;
            string strOperationQueueXML = null;
            string strOutputXML = null;
            string strError = null;
            string strTypeInformation = null;

            ServiceError objServiceError = null;
            XmlDocument objRelTypeDoc = null;
            XmlNode objRelationshipTypeIDNode = null;
            XmlNode objContainerTypeIDNode = null;
            XmlNode objContainsTypeIDNode = null;


            try
            {
                //Get the Operation for Entity Types and gets the TypeName
                objOperationQueue = new OperationQueue(false);
                objOperation = new Operation("RELATION", "READRELATIONSHIPBYNAME");
                objOperation.AddParameter("RELATIONSHIPNAME", RelationShipName);
                objOperationQueue.AddOperation(objOperation);
                objOperation = null;

                m_OM = new Welbeza.Framework.OMInterface(m_UserID, m_CurrentLanguage, m_TenantName);
                strOperationQueueXML = objOperationQueue.Xml;
                strError = m_OM.GetTypeData(strOperationQueueXML, ref strTypeInformation);

                if (strError != null)
                {
                    objServiceError = new ServiceError();
                    strOutputXML = objServiceError.TransformOMErrorXML(strError);
                    return strOutputXML;
                }

                //Load the XML and return TypeID
                objRelTypeDoc = new XmlDocument();
                objRelTypeDoc.LoadXml(strTypeInformation);
                objRelationshipTypeIDNode = objRelTypeDoc.SelectSingleNode(@"RELATIONSHIPTYPE/RELATIONSHIPTYPEID");
                objContainerTypeIDNode = objRelTypeDoc.SelectSingleNode(@"RELATIONSHIPTYPE/CONTAINERTYPEID");
                objContainsTypeIDNode = objRelTypeDoc.SelectSingleNode(@"RELATIONSHIPTYPE/CONTAINSTYPEID");

                if (objRelationshipTypeIDNode != null)
                {
                    RelationshipTypeID = objRelationshipTypeIDNode.InnerText;
                }

                if (objContainerTypeIDNode != null)
                {
                    ContainerTypeID = objContainerTypeIDNode.InnerText;
                }

                if (objContainsTypeIDNode != null)
                {
                    ContainsTypeID = objContainsTypeIDNode.InnerText;
                }
                return null;

            }
            catch (Exception ex)
            {
                throw ex;
            }

        }

        /// <summary>
        /// To Prepare the Output XML containing the Related Search Type and Business Information
        /// from the operation Queue
        /// </summary>
        /// <param name="InputXMLDocument">User defined Input XML to be used to get the Input Node types</param>
        /// <param name="OperationQueueXML">Output Operation Queue XML</param>
        /// <param name="OutputXML">Output XML</param>
        /// <returns>On Success returns NULL; On Failure returns a string and Throws an exception.</returns>
        private string PrepareOutputXML(XmlDocument InputXMLDocument, string OperationQueueXML, ref string OutputXML)
        {
            XmlDocument objResponseOperationQueue = null;
            XmlNode objInputXML = null;
            XmlNode objEntity = null;
            XmlNode objPrimaryKey = null;
            XmlNode objRelatedBusinessInformation = null;
            XmlNode objResponseBusinessInformation = null;
            XmlNode objRelatedEntity = null;
            XmlNode objResponseEntity = null;
            XmlNode objPrimaryKeyNode = null;

            string strNodeName = null;
            string strPrimaryKeyName = null;
            string strTypeID = null;
            string strError = null;
            string strOperationType = null;

            StringBuilder objQueryBuilder = null;

            int iNodeCount = 0;
            int i = 0;

            try
            {
                objResponseOperationQueue = new XmlDocument();
                objResponseOperationQueue.LoadXml(OperationQueueXML);

                objInputXML = InputXMLDocument.SelectSingleNode(@"INPUTXML");

                objRelatedBusinessInformation = objInputXML.SelectSingleNode(@"RELATEDBUSINESSINFORMATION");
                objRelatedEntity = objInputXML.SelectSingleNode(@"RELATEDENTITY");

                strNodeName = objInputXML.ChildNodes[0].Name;    //To determine whether its a Input node
                objEntity = objInputXML.SelectSingleNode(@"" + strNodeName);

                strError = GetPrimaryKeyFieldName(strNodeName, "ENTITYTYPE", ref strPrimaryKeyName, ref strTypeID);
                if (strError != null)
                    return strError;

                /*
                 * When update and create is called, the primary key is obtained from the response and 
                 * included in inputXML to return data.
                 * objEntity : InputXML (FAC/TECH/BAR)
                 * objPrimaryKey : Values from the Response XML.
                 */
                objQueryBuilder = new StringBuilder();

                objQueryBuilder.AppendFormat(@"//{0}/{1}", strNodeName, strPrimaryKeyName);
                // The key is found anywhere in the response as //<type>/<key> and appended to the
                // input entity, so a create or update response returns its key in the client's own
                // XML.
                objPrimaryKey = objResponseOperationQueue.SelectSingleNode(objQueryBuilder.ToString());
                objEntity.AppendChild(InputXMLDocument.ImportNode(objPrimaryKey, true));

                //Remove nodes with OperationType NEW. 
                //Following the Response Business Information.
                if (objRelatedBusinessInformation != null && objRelatedBusinessInformation.HasChildNodes)
                {
                    iNodeCount = objRelatedBusinessInformation.ChildNodes.Count;
                    // i and the count are stepped back after each removal because ChildNodes is
                    // live; otherwise the node that slides into slot i would be skipped.
                    for (i = 0; i < iNodeCount; i++)
                    {
                        // Every related child must carry OperationType; a missing attribute
                        // throws.
                        strOperationType = objRelatedBusinessInformation.ChildNodes[i].Attributes["OperationType"].InnerText;

                        if (strOperationType.ToUpper().Equals("NEW"))
                        {
                            objRelatedBusinessInformation.RemoveChild(objRelatedBusinessInformation.ChildNodes[i]);
                            iNodeCount--;
                            i--;
                        }
                    }

                    // Client "NEW" items are replaced by the items the response returns under the
                    // New operation, so the output carries server-assigned data.
                    objResponseBusinessInformation = objResponseOperationQueue.SelectSingleNode(@"//RELATEDFACET[@Operation='New']");
                    if (objResponseBusinessInformation != null && objResponseBusinessInformation.HasChildNodes)
                    {
                        foreach (XmlElement xmlElement in objResponseBusinessInformation.ChildNodes)
                        {
                            objRelatedBusinessInformation.AppendChild(InputXMLDocument.ImportNode(xmlElement, true));
                        }
                    }
                }

                //Remove nodes with OperationType NEW. 
                //Following the Response Entity.
                if (objRelatedEntity != null && objRelatedEntity.HasChildNodes)
                {
                    iNodeCount = objRelatedEntity.ChildNodes.Count;
                    for (i = 0; i < iNodeCount; i++)
                    {
                        strOperationType = objRelatedEntity.ChildNodes[i].Attributes["OperationType"].InnerText;
                        if (strOperationType.ToUpper().Equals("NEW"))
                        {
                            objRelatedEntity.RemoveChild(objRelatedEntity.ChildNodes[i]);
                            iNodeCount--;
                            i--;
                        }
                    }

                    //Obtain the Composed Entity.
                    objResponseEntity = objResponseOperationQueue.SelectSingleNode(@"//COMPOSEDENTITY[@Operation='New']");
                    if (objResponseEntity != null && objResponseEntity.HasChildNodes)
                    {
                        // Composed and associated entities are nested one level deeper in the
                        // response, so grandchildren are imported.
                        foreach (XmlElement xmlElement1 in objResponseEntity.ChildNodes)
                        {
                            foreach (XmlElement xmlElement in xmlElement1.ChildNodes)
                            {
                                objRelatedEntity.AppendChild(InputXMLDocument.ImportNode(xmlElement, true));
                            }
                        }
                    }

                    //Obtain the Associated Entity.
                    objPrimaryKeyNode = objResponseOperationQueue.SelectSingleNode(@"//ASSOCIATEDENTITY[@Operation='New']");
                    if (objPrimaryKeyNode != null && objPrimaryKeyNode.HasChildNodes)
                    {
                        foreach (XmlElement xmlElement1 in objPrimaryKeyNode.ChildNodes)
                        {
                            foreach (XmlElement xmlElement in xmlElement1.ChildNodes)
                            {
                                objRelatedEntity.AppendChild(InputXMLDocument.ImportNode(xmlElement, true));
                            }
                        }
                    }

                }

                // The input document itself is modified and then returned as the output.
                OutputXML = InputXMLDocument.InnerXml;

                return null;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
    }
}
