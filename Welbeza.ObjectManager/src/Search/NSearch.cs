/*
 * Turns an XML search request into a tree of HierarchyObject and SortPartition descriptors in a
 * per-request NSearchCommon, has the data provider build SQL from that tree, runs it and returns
 * either an XML string or a DataSet. The core GetHierarchialData reads the root options and
 * prepares the target entity through PrepareHierarchyObject. It then registers the entity's
 * relationships as siblings and recurses through nested RELATIONSHIP elements in
 * ProcessRelationships. These steps read and append to the shared NSearchCommonObj, so it must be
 * rebuilt before them. Tag IDs come from an instance counter that keeps growing across calls. XML
 * results are enriched with stored XML field values and, when requested, file-system data.
 */
#region USING DIRECTIVES

using System;
using System.IO;
using System.Xml;
using System.Xml.XPath;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using System.Data;
using System.Collections.Specialized;

using Welbeza.Diagnostic;
using Welbeza.DataAccessLayer;
using Welbeza.FileAccessLayer;
using Welbeza.ObjectManager.ETFTManagement;

using Common;
#endregion

namespace Welbeza.ObjectManager.Search
{
    public class NSearch : ObjectManagerBase
    {
        #region Public Variables

        /// <summary>
        /// Callback handed to each FileSystemManager that the result-execution methods create, so
        /// the file transfers they start report through the caller's delegate; it stays null unless
        /// FileTransfer is set before searching.
        /// </summary>
        FileTransferDelegate.OnFileTransfer m_delFileTransfer;

        /// <summary>
        /// Per-request state shared by every private method here: hierarchy objects, sort
        /// partitions, the paging flag, file flags and the parsed input document. The core
        /// GetHierarchialData replaces it at the start of each search, so its contents describe
        /// only the latest request.
        /// </summary>
        NSearchCommon NSearchCommonObj;
        /// <summary>
        /// Write-only; set it before calling GetHierarchialData, because the delegate is assigned
        /// to each FileSystemManager only when results are executed.
        /// </summary>
        public FileTransferDelegate.OnFileTransfer FileTransfer
        {
            set
            {
                this.m_delFileTransfer = value;
            }
        }
        
        #endregion

        #region Private Variables

        /// <summary>
        /// Represents the TagID for the each TargetObjectType passed in the input XML
        /// </summary>
        private long int_UniqueIDCount = 1000;

        #endregion

        #region Constructors

        /// <summary>
        /// Creates new instance of NSearch when no parameters are supplied
        /// </summary>
        public NSearch()
            : base()
        {

        }

        /// <summary>
        /// Creates new instance of NSearch for the supplied UserID, Language and Tenant name
        /// </summary>
        /// <param name="UserID">UserID of the current user</param>
        /// <param name="CurrentLanguage">Language of the current user</param>
        /// <param name="TenantName">Tenant of the current user</param>
        public NSearch(ulong UserID, string CurrentLanguage, string TenantName)
            : base(UserID, CurrentLanguage, TenantName)
        {

        }

        /// <summary>
        /// Creates new instance of NSearch with supplied Data Manager instance
        /// </summary>
        /// <param name="DataManagerObj">Data Manager Instance</param>
        public NSearch(DataManager DataManagerObj)
            : base(DataManagerObj)
        {

        }

        /// <summary>
        /// Passes user, language, tenant and a DataManager to the base in one call.
        /// </summary>
        public NSearch(ulong UserID, string CurrentLanguage, string TenantName, DataManager DataManagerObj)
            : base(UserID, CurrentLanguage, TenantName, DataManagerObj)
        {
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Returns the result as XML text. It passes FetchDataAsScalar false, so the provider
        /// builds the multi-statement SQL and the results go through XML enrichment and file
        /// retrieval.
        /// </summary>
        public OMError GetHierarchialData(String InputXML, ref String OutputSearchResult)
        {
            // Placeholder needed only to satisfy the ref parameter; the XML branch never assigns
            // it.
            DataSet DS_SearchResult = null;
            return GetHierarchialData(InputXML, false, ref OutputSearchResult, ref DS_SearchResult);
        }

        /// <summary>
        /// Returns rows as a DataSet. It passes FetchDataAsScalar true, which takes the scalar SQL
        /// branch and skips XML enrichment and file retrieval.
        /// </summary>
        public OMError GetHierarchialData(String InputXML, ref DataSet DS_SearchResult)
        {
            // Placeholder for the ref parameter; the scalar branch never writes a string result.
            String OutputSearchResult = null;
            return GetHierarchialData(InputXML, true, ref OutputSearchResult, ref DS_SearchResult);
        }

        /// <summary>
        /// Core of both overloads. Builds all search descriptors from InputXML, then runs either
        /// the XML branch or the scalar branch. Returns null on success. Most helper errors are
        /// returned as soon as they are seen, and unexpected exceptions become a logged
        /// OM_ERROR_60.
        /// </summary>
        private OMError GetHierarchialData(String InputXML, bool FetchDataAsScalar, ref String OutputSearchResult, ref DataSet DS_SearchResult)
        {
            OMError OMErrorObj = null;
            OMError OMErrorObj_Temp = null;
            
            XmlNode InputXMLDocumentRootElement = null;
            XmlElement TargetEntityNodeAsXMLElement = null;
            XmlNode MaxRecordCountNode = null;
            XmlNode SearchStringNode = null;
            XmlNode SearchInFilesNode = null;
            XmlNodeList SearchPathNodeList = null;
            XmlNode RecordThresholdCountNode = null;
            XmlNode SearchInAllFacetsNode = null;

            // Tag of the root node. GetUniqueId only hands out values above 1000 (the first call
            // yields 1001), so relationship and sibling IDs never equal this value.
            Int64 TargetEntityTagID = 10;
            Int32 BinderFieldCount = 0;
            // Running position used to give each sibling an even sort value; see the sibling loop
            // below.
            Int32 BinderCount = 0;

            HierarchyObject HierarchyObj = null;
            SortPartition SortPartitionObj = null;
            // Set by PrepareHierarchyObject when the target entity selects BINDER or FILE fields.
            // It decides whether a file-system pseudo relationship is added to the tree.
            bool IsFileSystemRequested = false;             
            // Driven by SEARCHALLFACETS, not SEARCH_IN_ALL_FACETS. When true, the target entity
            // element gets one RELATIONSHIP child per related facet type.
            bool Is_Search_In_All_Facets = false;
           
            XmlNode TempNode = null, FileNodeAttribute = null, newFileNodeAttribute = null;
            XmlNodeList TempNodeList = null, SiblingList = null;
            XmlNode AuthorizationRequiredNode = null;
            XmlAttribute NameAttribute = null;
            StringBuilder TempStringBuilder = null;
            XmlAttribute PageNumberAttribute = null, RecordsPerPageAttribute = null;
            string ObjectAlias = null, FromODS = null;
            string ODSParameter = null;
            XmlNode ObjectAliasNode;
            try
            {
                // Creates a tenant DataManager only when none was supplied; later steps call
                // OMDataManager.DataProvider unconditionally.
                if (this.OMDataManager == null)
                {
                    this.OMDataManager = new DataManager(this.TenantName);
                }

                // Fresh shared state for this request. Its lists must exist before
                // PrepareHierarchyObject and ProcessRelationships run, because both append to them
                // and look up parent nodes in them by tag.
                NSearchCommonObj = new NSearchCommon(this.UserID, this.CurrentLanguage, this.TenantName);
                NSearchCommonObj.HierarchyObjectList = new List<HierarchyObject>();
                NSearchCommonObj.SortPartitionList = new List<SortPartition>();
                // Predecessor chain for the root; ProcessRelationships copies it and extends the
                // copy for each branch.
                List<Predecessor> PredecessorList = new List<Predecessor>();
                List<Sibling> SiblingNodes = new List<Sibling>();
                NSearchCommonObj.m_SPColTagIDList = new List<SortPartitionColumnTagIDPair>();
                NSearchCommonObj.m_UniqueIDList = new ArrayList();
                NSearchCommonObj.m_SortPartitionColumnsList = new SortedList();
                HierarchyObj = new HierarchyObject();

                NSearchCommonObj.InputXMLDocument = new XmlDocument();
                // Malformed XML throws here and ends up as the generic OM_ERROR_60 from the outer
                // catch.
                NSearchCommonObj.InputXMLDocument.LoadXml(InputXML);

                InputXMLDocumentRootElement = NSearchCommonObj.InputXMLDocument.DocumentElement;

                // TARGETOBJECT is required. If it is absent, SelectSingleNode returns null,
                // InnerText throws and the request fails with OM_ERROR_60; the same holds for
                // TARGETOBJECTTYPE below.
                HierarchyObj.m_ObjectTypeName = InputXMLDocumentRootElement.SelectSingleNode("TARGETOBJECT").InnerText;
                // The alias defaults to the type name when OBJECTALIAS is missing.
                if ((ObjectAliasNode = InputXMLDocumentRootElement.SelectSingleNode("OBJECTALIAS")) != null)
                {
                    HierarchyObj.m_ObjectAliasName = ObjectAliasNode.InnerText;
                }
                else
                {
                    HierarchyObj.m_ObjectAliasName = HierarchyObj.m_ObjectTypeName;
                }
                HierarchyObj.m_ObjectType = InputXMLDocumentRootElement.SelectSingleNode("TARGETOBJECTTYPE").InnerText;
                // Collection element name that FormResultWithXMLData uses to locate root rows; for
                // example, TARGETOBJECT Customer gives CustomerCOLLECTION.
                HierarchyObj.m_CollectionName = HierarchyObj.m_ObjectTypeName + "COLLECTION";
                // The root always gets a non-null relationship name. PrepareSelectList only reads
                // type metadata when the name is set and does not contain the file-system marker.
                HierarchyObj.m_RelationshipName = "TARGETENTITY";

                // Recorded here and compared to TRUE later, in any letter case, to choose the ODS
                // connection strings.
                if (InputXMLDocumentRootElement.Attributes["FromODS"] != null)
                {
                    FromODS = InputXMLDocumentRootElement.Attributes["FromODS"].Value;
                }

                // If TARGETENTITY is missing this is null, and its first use throws, which gives
                // OM_ERROR_60.
                TargetEntityNodeAsXMLElement = (XmlElement)InputXMLDocumentRootElement.SelectSingleNode("TARGETENTITY");

                AuthorizationRequiredNode = InputXMLDocumentRootElement.SelectSingleNode("AUTHORIZATIONREQUIRED");
                if (AuthorizationRequiredNode != null)
                {
                    // Convert.ToBoolean accepts true or false in any letter case; any other text
                    // throws and fails the request.
                    NSearchCommonObj.IsAuthorizationRequired = Convert.ToBoolean(AuthorizationRequiredNode.InnerText);
                }
                

                MaxRecordCountNode = InputXMLDocumentRootElement.SelectSingleNode("MAXRESULTSIZE");
                if (MaxRecordCountNode != null)
                {
                    // Paging is turned on only when the provider supports it and the text is not
                    // exactly 0. It works by adding a page-number attribute of 1 and a
                    // records-per-page attribute to TARGETENTITY, which PrepareHierarchyObject
                    // then reads as ordinary paging parameters. Example: MAXRESULTSIZE 50 gives
                    // page 1 of 50 records. The check compares text, so 00 still turns paging on.
                    if ((this.OMDataManager.DataProvider.IsPagingSupported) && (MaxRecordCountNode.InnerText.CompareTo("0") != 0))
                    {

                        PageNumberAttribute = NSearchCommonObj.InputXMLDocument.CreateAttribute(ConfigConstantAttributes.ATTRIB_PAGE_NUMBER);
                        PageNumberAttribute.Value = "1";
                        TargetEntityNodeAsXMLElement.Attributes.Append(PageNumberAttribute);
                        PageNumberAttribute = null;

                        RecordsPerPageAttribute = NSearchCommonObj.InputXMLDocument.CreateAttribute(ConfigConstantAttributes.ATTRIB_RECORDS_PER_PAGE);
                        RecordsPerPageAttribute.Value = MaxRecordCountNode.InnerText;
                        TargetEntityNodeAsXMLElement.Attributes.Append(RecordsPerPageAttribute);
                        RecordsPerPageAttribute = null;

                        
                    }
                    // Stored whether or not paging was applied. Convert.ToUInt64 throws on
                    // negative or non-numeric text, which fails the request.
                    HierarchyObj.m_MaxResultSize = Convert.ToUInt64(MaxRecordCountNode.InnerText);
                }

                SearchStringNode = InputXMLDocumentRootElement.SelectSingleNode("SEARCHSTRING");
                if (SearchStringNode != null)
                {
                    // A non-empty search string makes PrepareFieldList build a simple-search SQL
                    // fragment for this node.
                    HierarchyObj.m_SimpleSearchString = SearchStringNode.InnerText;

                    // Case sensitivity is only read when SEARCHSTRING exists.
                    TempNode = InputXMLDocumentRootElement.SelectSingleNode("ISCASESENSITIVE");
                    if (TempNode != null)
                    {
                        HierarchyObj.m_IsSimpleSearchCaseSensitive = Convert.ToBoolean(TempNode.InnerText);
                    }
                }

                SearchInFilesNode = InputXMLDocumentRootElement.SelectSingleNode("SEARCHINFILES");
                if (SearchInFilesNode != null)
                {
                    try
                    {
                        // Any failure in this block, such as non-boolean text, switches document
                        // search off instead of failing the request; paths already appended stay
                        // in m_FileRelationships.
                        HierarchyObj.m_IsSearchInDocuments = Convert.ToBoolean(SearchInFilesNode.InnerText.ToString());
                        SearchPathNodeList = InputXMLDocumentRootElement.SelectNodes("SEARCHPATHS/SEARCHPATH/PATH");
                        if (SearchPathNodeList != null)
                        {
                            foreach (XmlNode TempSearchPathNode in SearchPathNodeList)
                            {
                                // Each path is appended with a $ALSEP$ separator in front.
                                // Starting from an empty value, paths a and b give
                                // $ALSEP$a$ALSEP$b, which PrepareDocumentSearchQuery passes to the
                                // provider.
                                HierarchyObj.m_FileRelationships += "$ALSEP$" + TempSearchPathNode.InnerText.ToString();
                            }
                        }
                    }
                    catch
                    {
                        HierarchyObj.m_IsSearchInDocuments = false;
                    }
                }

                RecordThresholdCountNode = InputXMLDocumentRootElement.SelectSingleNode("THRESHOLD_COUNT");
                if (RecordThresholdCountNode != null)
                {
                    // Convert.ToInt64 throws on non-numeric text, which fails the request.
                    HierarchyObj.m_ThresholdResultCount = Convert.ToInt64(RecordThresholdCountNode.InnerText);
                }

                SearchInAllFacetsNode = InputXMLDocumentRootElement.SelectSingleNode("SEARCH_IN_ALL_FACETS");
                if (SearchInAllFacetsNode != null)
                {
                    // Sets m_IsSearch_In_All_Facets. That flag makes PrepareFieldList load related
                    // facet types and makes the simple and document search builders add facet
                    // sub-queries; it does not add facet relationships to the tree.
                    HierarchyObj.m_IsSearch_In_All_Facets = Convert.ToBoolean(SearchInAllFacetsNode.InnerText.ToString());
                }

                
                // A second, separate flag. SEARCHALLFACETS marks the node with m_IsSearchAllFacets
                // and, through the local flag, later expands TARGETENTITY with facet RELATIONSHIP
                // children.
                XmlNode SearchAllFacetsNode = InputXMLDocumentRootElement.SelectSingleNode("SEARCHALLFACETS");

                if (SearchAllFacetsNode != null)
                {
                    Is_Search_In_All_Facets = Convert.ToBoolean(SearchAllFacetsNode.InnerText.ToString());
                    if (Is_Search_In_All_Facets)
                    {
                        // Only a true value is copied; false leaves the object's current value.
                        HierarchyObj.m_IsSearchAllFacets = Is_Search_In_All_Facets;
                    }
                   
                }

                // Prepares the root with parent 0 and tag 10. This must run before
                // GetAssociatedFacetTypes below, because PrepareFieldList is what fills
                // m_RelatedFacetTypes.
                OMErrorObj_Temp = PrepareHierarchyObject(TargetEntityNodeAsXMLElement, ref HierarchyObj, 0, TargetEntityTagID, ref IsFileSystemRequested);
                if (OMErrorObj_Temp != null)
                {
                    return OMErrorObj_Temp;
                }

                // Added before ProcessRelationships runs, so child nodes can find the root by tag
                // 10.
                NSearchCommonObj.HierarchyObjectList.Add(HierarchyObj);

                Predecessor PredecessorObj = new Predecessor();
                PredecessorObj.m_PredecessorID = TargetEntityTagID;
                PredecessorObj.m_RelationshipName = HierarchyObj.m_ObjectTypeName;
                // Root fields start at column 5 of the result row.
                PredecessorObj.m_StartColumnNumber = 5;
                PredecessorObj.m_NumberofFields = HierarchyObj.FieldCollectionList.Count;
                PredecessorObj.m_RelatedObjectLevel = HierarchyObj.m_RelatedObjectLevel;
                PredecessorList.Add(PredecessorObj);

                // Column total for the root is 4 plus the selected fields plus the aggregates; for
                // example, 3 fields and 1 aggregate give 8. Each child node then starts at the
                // running total plus 2 and adds its own counts.
                NSearchCommonObj.m_TotalNumberOfFields = 4 + HierarchyObj.FieldCollectionList.Count + HierarchyObj.AggregateAttrList.Count;

                // Root sort partition; its sibling list is filled in the loop below before the
                // partition is added to the shared list.
                SortPartitionObj = new SortPartition();
                SortPartitionObj.m_NodeID = TargetEntityTagID;
                SortPartitionObj.m_ParentID = 0;
                SortPartitionObj.m_RelationshipName = HierarchyObj.m_ObjectTypeName;
                SortPartitionObj.m_SortPartitionColumnName = "SPCol0";

                // Builds a pseudo RELATIONSHIP named AL$FILESYSTEM_AL$10, so file-system data is
                // treated as one more child of the root. It also loads the binder and file schema
                // field lists once; the flag stops PrepareFieldList from loading them again.
                if (IsFileSystemRequested)
                {
                    

                    TempNode = NSearchCommonObj.InputXMLDocument.CreateElement("RELATIONSHIP");
                    NameAttribute = NSearchCommonObj.InputXMLDocument.CreateAttribute("NAME");
                    NameAttribute.InnerText = "AL$FILESYSTEM_AL$" + TargetEntityTagID.ToString();
                    TempNode.Attributes.Append(NameAttribute);

                    OMErrorObj_Temp = GetBinderandFileFields();
                    NSearchCommonObj.IsFileBinderFieldsFetched = true;
                }

                if (Is_Search_In_All_Facets)
                {
                    // Appends a RELATIONSHIP child per related facet type to TARGETENTITY and
                    // hands back the same element, so the assignment below keeps pointing at it.
                    OMErrorObj_Temp = GetAssociatedFacetTypes(HierarchyObj, TargetEntityNodeAsXMLElement, ref FileNodeAttribute);
                    if (OMErrorObj_Temp != null)
                    {
                        return OMErrorObj_Temp;
                    }

                    TargetEntityNodeAsXMLElement = (XmlElement)FileNodeAttribute;
                }

                // The pseudo relationship is inserted before the first existing RELATIONSHIP
                // child, or appended when there is none, so it is always the first sibling
                // registered below.
                TempNodeList = TargetEntityNodeAsXMLElement.SelectNodes("RELATIONSHIP");

                if (TempNodeList.Count > 0)
                {
                    if (IsFileSystemRequested)
                    {
                        foreach (XmlNode RelationshipNode in TempNodeList)
                        {
                            TargetEntityNodeAsXMLElement.InsertBefore(TempNode, RelationshipNode);
                            break;
                        }                        
                    }
                }
                else
                {
                    if (IsFileSystemRequested)
                        TargetEntityNodeAsXMLElement.AppendChild(TempNode);
                }

                // Selected again so that the newly inserted pseudo relationship and any facet
                // children are included.
                TempNodeList = TargetEntityNodeAsXMLElement.SelectNodes("RELATIONSHIP");

                // Positions start at 1, so the first sibling gets sort value 2.
                BinderCount++;

                if (TempNodeList.Count > 0)
                {
                    foreach (XmlNode TempRelationship in TempNodeList)
                    {
                        // Each sibling gets a fresh unique ID that becomes the sort partition ID
                        // of that child. ProcessRelationships later finds it in this list by
                        // relationship name.
                        Sibling SiblingObj = new Sibling();
                        SiblingObj.m_RelationshipName = TempRelationship.Attributes.GetNamedItem("NAME").InnerText;
                        BinderFieldCount = 0;
                        long SPartitionID = 0;

                        OMErrorObj_Temp = GetUniqueId(ref SPartitionID);

                        SiblingObj.m_PredecessorID = TargetEntityTagID;
                        SiblingObj.m_SortPartitionID = SPartitionID;
                        // The sort value is twice the running position.
                        SiblingObj.m_SortValue = BinderCount * 2;
                        SortPartitionObj.SiblingList.Add(SiblingObj);

                        // A file-system sibling consumes one position per binder field plus one
                        // more; any other sibling consumes one position. Example: a pseudo
                        // relationship with 2 binder fields gets 2 and moves the position from 1
                        // to 4; the next relationship gets 8 and moves it to 5; a third gets 10.
                        if (SiblingObj.m_RelationshipName.Contains("AL$FILESYSTEM_AL$"))
                        {
                            //Include Binder Field Count to BinderCount
                            //Count = Count No. of Binder Fields + 1 ( 1 is for FilePathField)

                            OMErrorObj_Temp = GetBinderFieldCount(HierarchyObj, out BinderFieldCount);
                            if (OMErrorObj_Temp != null)
                            {
                                return OMErrorObj_Temp;
                            }

                            BinderCount = BinderCount + BinderFieldCount + 1;
                        }
                        else
                        {
                            BinderCount++;
                        }
                    }
                }

                // Added only now, after its sibling list is complete.
                NSearchCommonObj.SortPartitionList.Add(SortPartitionObj);

                // When TARGETENTITY has no NAME attribute, ProcessRelationships creates no node
                // for it. It just walks the element's RELATIONSHIP children with the root tag and
                // the root predecessor chain.
                OMErrorObj_Temp = ProcessRelationships(TargetEntityNodeAsXMLElement, TargetEntityTagID, ref NSearchCommonObj.SortPartitionList, PredecessorList);

                if (OMErrorObj_Temp != null)
                {
                    return OMErrorObj_Temp;
                }

                // Fills NSearchCommonObj.GroupIDList before SQL is prepared, since the provider
                // receives the whole shared object.
                if (NSearchCommonObj.IsAuthorizationRequired)
                {
                    OMErrorObj_Temp = GetGroupIDList(ref NSearchCommonObj.GroupIDList, this.UserID);
                    if (OMErrorObj_Temp != null)
                    {
                        return OMErrorObj_Temp;
                    }
                }

                List<string> DynamicSQLs = null;
                List<string> STATEMENTVALPlaceholders = null;

                // XML branch. The provider returns the main statement in TempStringBuilder, plus
                // optional leading statements and STATEMENTVAL placeholders. They run as one list
                // in this order: leading statements, main statement, placeholders.
                if (!FetchDataAsScalar)
                {

                    OMErrorObj_Temp = OMDataManager.DataProvider.PrepareDynamicSQL(ref NSearchCommonObj, ref TempStringBuilder, ref DynamicSQLs, ref STATEMENTVALPlaceholders);
                    if (OMErrorObj_Temp != null)
                    {
                        return OMErrorObj_Temp;
                    }

                    List<string> Final_DynamicSQLs = new List<string>();
                    List<string> Final_Results = new List<string>();
                    // Receives both the ConnectionString and ConnectionStringForRead keys, taken
                    // from either the ODS pair or the regular pair.
                    Dictionary<string, string> Final_ConnectionStrings = new Dictionary<string, string>();

                    if (DynamicSQLs != null)
                    {
                        foreach (String TempDynamicSQL in DynamicSQLs)
                        {
                            Final_DynamicSQLs.Add(TempDynamicSQL);
                        }
                    }

                    // TempStringBuilder must have been set by PrepareDynamicSQL; the main
                    // statement sits between the two optional groups.
                    Final_DynamicSQLs.Add(TempStringBuilder.ToString());

                    if (STATEMENTVALPlaceholders != null)
                    {
                        foreach (String TempDynamicSQL in STATEMENTVALPlaceholders)
                        {
                            Final_DynamicSQLs.Add(TempDynamicSQL);
                        }
                    }

                    // FromODS set to true in any letter case selects the ODS connection strings;
                    // an absent attribute or any other value selects the regular ones.
                    if (!string.IsNullOrEmpty(FromODS) && FromODS.ToUpper() == "TRUE")
                    {
                        // ODS Changes -- Configure ODS connection
                        Final_ConnectionStrings.Add("ConnectionString", OMDataManager.ODSConnectionString);
                        Final_ConnectionStrings.Add("ConnectionStringForRead", OMDataManager.ODSConnectionStringForRead);

                    }
                    else
                    {
                        Final_ConnectionStrings.Add("ConnectionStringForRead", OMDataManager.ConnectionStringForRead);
                        Final_ConnectionStrings.Add("ConnectionString", OMDataManager.ConnectionString);
                    }


                    // Runs the statements, merges XML field values into each result and, when
                    // requested, adds file-system data.
                    OMErrorObj_Temp = ExecuteDynamicSQLsEx(Final_DynamicSQLs, Final_ConnectionStrings, NSearchCommonObj, ref Final_Results);
                    if (OMErrorObj_Temp != null)
                    {
                        return OMErrorObj_Temp;
                    }


                    // Only the last non-empty result is returned. If every result is empty,
                    // OutputSearchResult keeps its incoming value, which is null from the string
                    // overload.
                    foreach (String TempDynamicSQL in Final_Results)
                    {
                        if (!string.IsNullOrEmpty(TempDynamicSQL))
                        {
                            OutputSearchResult = TempDynamicSQL;
                        }
                    }
                }

                else //Scalar Implementation to return the Dataset
                {

                    // DataSet branch: a single statement, run with only the main ConnectionString
                    // (ODS or regular), with no XML enrichment or file retrieval.
                    OMErrorObj_Temp = OMDataManager.DataProvider.PrepareDynamicSQL_Scalar(ref NSearchCommonObj, ref TempStringBuilder);
                    if (OMErrorObj_Temp != null)
                    {
                        return OMErrorObj_Temp;
                    }

                    string ConnectionString;

                    if (!string.IsNullOrEmpty(FromODS) && FromODS.ToUpper() == "TRUE")
                    {
                        ConnectionString = OMDataManager.ODSConnectionString;
                    }
                    else
                    {
                        ConnectionString = OMDataManager.ConnectionString;
                    }
                        
                    OMErrorObj_Temp = ExecuteDynamicSQLsEx_Scalar(TempStringBuilder.ToString(), ConnectionString, NSearchCommonObj, ref DS_SearchResult);

                    if (OMErrorObj_Temp != null)
                    {
                        return OMErrorObj_Temp;
                    }

                }

            }

            catch (Exception exc)
            {
                // An exception anywhere in the build or run becomes a logged OM_ERROR_60; errors
                // returned by helpers go back to the caller unchanged.
                OMErrorObj_Temp = new OMError(OMErrorCodes.OM_ERROR_60, "Exception in Get N Level Data", (OMErrorObjectType.EXCEPTION), "", OMErrorType.COMMON, exc, "");
                ExceptionTracing.LogError(this.TenantName, OMErrorObj_Temp);
            }
            // Reaching this line without an exception returns null, because every non-null result
            // from the later steps was already returned.
            return OMErrorObj_Temp;
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Recursive step for one element of the request tree. An element with a NAME attribute
        /// becomes a new node: it gets a fresh tag, its target type is resolved from the
        /// relationship type metadata, and it is prepared like the root. Its sort partition and
        /// predecessor entry are then added to the shared state, and its children are processed
        /// with the node's tag and an extended predecessor chain. An element without NAME only
        /// passes its parent's tag and chain on to its children.
        /// </summary>
        private OMError ProcessRelationships(XmlElement RelationshipNode, long TagID, ref List<SortPartition> SortPartitionList, List<Predecessor> PredecessorListNodes)
        {
            OMError OMErrorObj = null;
            OMError OMErrorObj_Temp = null;
            XmlNodeList RelationshipNodes = null;
            XmlNodeList TargetEntityPathsNodes = null;
            XmlElement NamedRelationshipNode = null;
            XmlNode RelationshipTypeNode = null;
            long IDValue = 0, ParentID = 0;
            ulong KeyNodeTypeID = 0;
            ulong PrimaryNodeTypeID = 0;
            ulong ContainerNodeTypeID = 0;
            ulong RelationshipTypeID = 0;
            long SortPartitionID = 0;
            long SiblingSortPartitionID = 0;
            long PredecessorID = 0;
            int BinderCount = 0;
            int BinderFieldCount = 0;
            String ObjectTypeNameInCamelCase = null;
            String ObjectTypeName = null;
            SearchUtils Searchutil = null;
            bool IsFileSystemRequested = false;
            Predecessor Predecessorobj = null;
            List<Predecessor> PredecessorCollections = new List<Predecessor>();
            List<Sibling> SiblingNodes = new List<Sibling>();
            bool IsHierachyObjUpdated = false;
            XmlNode TempFSNode = null;
            XmlAttribute TempFSAttribute = null;
            string ObjectTypeNameInUpperCase = null;
            HierarchyObject Hierarchyobj = null;
            bool IsFileBinder = false;
            bool IsFileSystem = false;
            bool Is_Search_In_All_Facets = false;
            XmlNode NewRelationshipNode = null;
            XmlNode SearchAllFacetsNode = null;
           
            try
            {
                // Both objects are new for this element; they are added to the shared lists only
                // when the element has a NAME.
                SortPartition SortPartitionObj = new SortPartition();
                HierarchyObject HierarchyObj = new HierarchyObject();

                // Finds the parent node by tag to learn the type on this side of the relationship.
                // If no node matches, the type ID stays 0 and the names stay null.
                foreach (HierarchyObject obj in NSearchCommonObj.HierarchyObjectList)
                {
                    if (obj.m_TagID == TagID)
                    {
                       
                        KeyNodeTypeID = obj.m_ObjectTypeID;
                        ObjectTypeNameInUpperCase = obj.m_ObjectType;
                        ObjectTypeName = obj.m_ObjectTypeName;
                        ObjectTypeNameInCamelCase = ObjectTypeName;
                        Hierarchyobj = obj;
                        break;
                    }

                }

                // The incoming TagID becomes the parent, and TagID is replaced with a new unique
                // ID, so children recurse under this node.
                if (RelationshipNode.HasAttribute("NAME"))
                {
                    ParentID = TagID;
                    IDValue = 0;
                    OMErrorObj_Temp = GetUniqueId(ref IDValue);
                    if (OMErrorObj_Temp != null)
                    {
                        OMErrorObj = OMErrorObj_Temp;
                        return OMErrorObj;
                    }

                    TagID = IDValue;

                    HierarchyObj.m_RelationshipName = RelationshipNode.Attributes.GetNamedItem("NAME").InnerText;
                    // The relationship name doubles as the collection name; FormResultWithXMLData
                    // uses it as an XPath step below the parent row.
                    HierarchyObj.m_CollectionName = RelationshipNode.Attributes.GetNamedItem("NAME").InnerText;
                    SortPartitionObj.m_RelationshipName = RelationshipNode.Attributes.GetNamedItem("NAME").InnerText;
                }

                if (HierarchyObj.m_RelationshipName != null)
                {
                    // The parent's chain is copied entry by entry into a list owned by this call.
                    // Appending this node below therefore does not change the list seen by the
                    // parent or by its other children.
                    PredecessorCollections.Clear();
                    foreach (Predecessor PredecessorNode in PredecessorListNodes)
                    {

                        Predecessorobj = new Predecessor();
                        Predecessorobj.m_PredecessorID = PredecessorNode.m_PredecessorID;
                        Predecessorobj.m_RelationshipName = PredecessorNode.m_RelationshipName;
                        Predecessorobj.m_StartColumnNumber = PredecessorNode.m_StartColumnNumber;
                        Predecessorobj.m_NumberofFields = PredecessorNode.m_NumberofFields;
                        Predecessorobj.m_RelatedObjectLevel = PredecessorNode.m_RelatedObjectLevel;
                        if (PredecessorNode.m_RelationshipName == HierarchyObj.m_RelationshipName)
                        {
                            SortPartitionID = PredecessorNode.m_SortPartitionID;
                        }

                        PredecessorCollections.Add(Predecessorobj);

                    }

                    // Real relationships resolve their types from metadata. The file-system pseudo
                    // relationship takes the else branch and reuses the parent's type.
                    if (!(HierarchyObj.m_RelationshipName.Contains("AL$FILESYSTEM_AL$")))
                    {//FileSystem check

                        Searchutil = new SearchUtils(this.OMDataManager);
                        Searchutil.ReadByRelationShipNameEx(HierarchyObj.m_RelationshipName, ref RelationshipTypeNode);

                        // The // prefix searches the whole returned document and takes the first
                        // match. A missing element, or a null RelationshipTypeNode, throws and
                        // ends in the catch.
                        PrimaryNodeTypeID = Convert.ToUInt64((RelationshipTypeNode.SelectSingleNode("//CONTAINSTYPEID").InnerText));
                        ContainerNodeTypeID = Convert.ToUInt64((RelationshipTypeNode.SelectSingleNode("//CONTAINERTYPEID").InnerText));
                        RelationshipTypeID = Convert.ToUInt64((RelationshipTypeNode.SelectSingleNode("//RELATIONSHIPTYPEID").InnerText));

                        // Chooses which end of the relationship the new node is. For a self
                        // relationship, the HIERARCHY attribute decides: absent or TOPDOWN takes
                        // the contained end (CONTAINSID), BOTTOMUP the container end
                        // (CONTAINERID). Otherwise, a parent of the container type makes the node
                        // the contained type, and a parent of the contained type makes it the
                        // container. Example: parent type 7 with container 7 and contained 9 gives
                        // a node of type 9 joined on CONTAINSID. No match, or another HIERARCHY
                        // value, gives the invalid-relationship error.
                        if ((KeyNodeTypeID == ContainerNodeTypeID) && (KeyNodeTypeID == PrimaryNodeTypeID))
                        {
                            XmlNode RelationsipNodeHierarchyAttribute = RelationshipNode.Attributes.GetNamedItem("HIERARCHY");

                            if (RelationsipNodeHierarchyAttribute == null)
                            {
                                IsHierachyObjUpdated = true;

                                HierarchyObj.m_ObjectTypeID = PrimaryNodeTypeID;
                                HierarchyObj.m_ObjectType = RelationshipTypeNode.SelectSingleNode("//CONTAINSTYPE").InnerText;

                                // Marks the node as a related entity only when both the parent's
                                // kind and the node's kind are ENTITY, compared in any letter
                                // case.
                                if(ObjectTypeNameInUpperCase.ToUpper()=="ENTITY" && HierarchyObj.m_ObjectType.ToUpper()=="ENTITY")
                                {
                                    HierarchyObj.m_IsRelatedEntity = true;
                                }
                                else
                                {
                                    HierarchyObj.m_IsRelatedEntity = false;
                                }
                                
                                // Name of the relationship column on this node's side: CONTAINSID
                                // for the contained end, CONTAINERID for the container end.
                                HierarchyObj.m_ContainerName = "CONTAINSID";

                                // Resolves the type name from the chosen type ID. It replaces the
                                // parent's name that ObjectTypeNameInCamelCase held, and the alias
                                // default further down uses it.
                                Searchutil.GetObjectTypeName(HierarchyObj.m_ObjectTypeID, HierarchyObj.m_ObjectType, ref ObjectTypeNameInCamelCase);
                                HierarchyObj.m_ObjectTypeName = ObjectTypeNameInCamelCase;

                            }
                            else if (RelationsipNodeHierarchyAttribute.InnerText == "TOPDOWN")
                            {
                                IsHierachyObjUpdated = true;

                                HierarchyObj.m_ObjectTypeID = PrimaryNodeTypeID;
                                HierarchyObj.m_ObjectType = RelationshipTypeNode.SelectSingleNode("//CONTAINSTYPE").InnerText;

                                if (ObjectTypeNameInUpperCase.ToUpper() == "ENTITY" && HierarchyObj.m_ObjectType.ToUpper() == "ENTITY")
                                {
                                    HierarchyObj.m_IsRelatedEntity = true;
                                }
                                else
                                {
                                    HierarchyObj.m_IsRelatedEntity = false;
                                }

                                HierarchyObj.m_ContainerName = "CONTAINSID";

                                Searchutil.GetObjectTypeName(HierarchyObj.m_ObjectTypeID, HierarchyObj.m_ObjectType, ref ObjectTypeNameInCamelCase);
                                HierarchyObj.m_ObjectTypeName = ObjectTypeNameInCamelCase;

                            }
                            else if (RelationsipNodeHierarchyAttribute.InnerText == "BOTTOMUP")
                            {
                                IsHierachyObjUpdated = true;

                                HierarchyObj.m_ObjectTypeID = ContainerNodeTypeID;
                                HierarchyObj.m_ObjectType = RelationshipTypeNode.SelectSingleNode("//CONTAINERTYPE").InnerText;

                                if (ObjectTypeNameInUpperCase.ToUpper() == "ENTITY" && HierarchyObj.m_ObjectType.ToUpper() == "ENTITY")
                                {
                                    HierarchyObj.m_IsRelatedEntity = true;
                                }
                                else
                                {
                                    HierarchyObj.m_IsRelatedEntity = false;
                                }

                                HierarchyObj.m_ContainerName = "CONTAINERID";


                                Searchutil.GetObjectTypeName(HierarchyObj.m_ObjectTypeID, HierarchyObj.m_ObjectType, ref ObjectTypeNameInCamelCase);
                                HierarchyObj.m_ObjectTypeName = ObjectTypeNameInCamelCase;


                            }
                        }
                        else if (KeyNodeTypeID == ContainerNodeTypeID)
                        {
                            IsHierachyObjUpdated = true;
                            
                            HierarchyObj.m_ObjectTypeID = PrimaryNodeTypeID;
                            HierarchyObj.m_ObjectType = RelationshipTypeNode.SelectSingleNode("//CONTAINSTYPE").InnerText;

                            if (ObjectTypeNameInUpperCase.ToUpper() == "ENTITY" && HierarchyObj.m_ObjectType.ToUpper() == "ENTITY")
                            {
                                HierarchyObj.m_IsRelatedEntity = true;
                            }
                            else
                            {
                                HierarchyObj.m_IsRelatedEntity = false;
                            }

                            HierarchyObj.m_ContainerName = "CONTAINSID";

                            Searchutil.GetObjectTypeName(HierarchyObj.m_ObjectTypeID, HierarchyObj.m_ObjectType, ref ObjectTypeNameInCamelCase);
                            HierarchyObj.m_ObjectTypeName = ObjectTypeNameInCamelCase;


                        }
                        else if (KeyNodeTypeID == PrimaryNodeTypeID)
                        {
                            IsHierachyObjUpdated = true;
                            
                            HierarchyObj.m_ObjectTypeID = ContainerNodeTypeID;
                            HierarchyObj.m_ObjectType = RelationshipTypeNode.SelectSingleNode("//CONTAINERTYPE").InnerText;

                            if (ObjectTypeNameInUpperCase.ToUpper() == "ENTITY" && HierarchyObj.m_ObjectType.ToUpper() == "ENTITY")
                            {
                                HierarchyObj.m_IsRelatedEntity = true;
                            }
                            else
                            {
                                HierarchyObj.m_IsRelatedEntity = false;
                            }

                            HierarchyObj.m_ContainerName = "CONTAINERID";

                            Searchutil.GetObjectTypeName(HierarchyObj.m_ObjectTypeID, HierarchyObj.m_ObjectType, ref ObjectTypeNameInCamelCase);
                            HierarchyObj.m_ObjectTypeName = ObjectTypeNameInCamelCase;

                        }

                        // Set for every real relationship, even when no end matched.
                        HierarchyObj.m_RelationshipTypeID = RelationshipTypeID;

                        if (IsHierachyObjUpdated)
                        {
                            // Any error from preparing the node is kept in OMErrorObj rather than
                            // returned, and processing goes on. The error is returned by the
                            // children loop before its first recursion, or at the end of the
                            // method.
                            OMErrorObj = PrepareHierarchyObject(RelationshipNode, ref HierarchyObj, ParentID, TagID, ref IsFileBinder);

                            // The level is the depth, which is the length of the parent's chain,
                            // so children of the root get 1. RelatedObjectNumber counts the nodes
                            // seen so far at each level, so the second node at level 1 gets number
                            // 2.
                            HierarchyObj.m_RelatedObjectLevel = PredecessorListNodes.Count;
                            NSearchCommonObj.RelatedObjectNumber[PredecessorListNodes.Count]++;
                            HierarchyObj.m_RelatedObjectNumber = NSearchCommonObj.RelatedObjectNumber[PredecessorListNodes.Count];

                            // The node has BINDER or FILE fields, so a pseudo relationship named
                            // AL$FILESYSTEM_AL$ followed by this tag is built and inserted below
                            // as the first RELATIONSHIP child.
                            if (IsFileBinder)
                            {
                                TempFSNode = NSearchCommonObj.InputXMLDocument.CreateElement("RELATIONSHIP");
                                TempFSAttribute = NSearchCommonObj.InputXMLDocument.CreateAttribute("NAME");
                                TempFSAttribute.InnerText = "AL$FILESYSTEM_AL$" + TagID;
                                TempFSNode.Attributes.Append(TempFSAttribute);

                            }

                            // The parent registered a sibling for each of its RELATIONSHIP
                            // children; the one with this name supplies this node's sort partition
                            // ID. When names repeat, the first sibling wins.
                            foreach (SortPartition SortPartitionNode in NSearchCommonObj.SortPartitionList)
                            {
                                if (SortPartitionNode.m_NodeID == ParentID)
                                {
                                    foreach (Sibling SiblingNode in SortPartitionNode.SiblingList)
                                    {
                                        if (SiblingNode.m_RelationshipName == HierarchyObj.m_RelationshipName)
                                        {
                                            SortPartitionID = SiblingNode.m_SortPartitionID;
                                            break;
                                        }
                                    }
                                    break;
                                }
                            }


                            RelationshipNodes = RelationshipNode.SelectNodes("RELATIONSHIP");

                            if (RelationshipNodes.Count > 0)
                            {
                                if (IsFileBinder)
                                {
                                    foreach (XmlNode RelNode in RelationshipNodes)
                                    {
                                        RelationshipNode.InsertBefore(TempFSNode, RelNode);
                                        break;
                                    }
                                }
                            }
                            else
                            {
                                if (IsFileBinder)
                                    RelationshipNode.AppendChild(TempFSNode);
                            }

                            // Facet expansion for this node. It needs m_RelatedFacetTypes, which
                            // PrepareFieldList filled during PrepareHierarchyObject above.
                            SearchAllFacetsNode = RelationshipNode.SelectSingleNode("SEARCHALLFACETS");
                            if (SearchAllFacetsNode != null)
                            {
                                Is_Search_In_All_Facets = Convert.ToBoolean(SearchAllFacetsNode.InnerText.ToString());
                                if (Is_Search_In_All_Facets)
                                {
                                    OMErrorObj = GetAssociatedFacetTypes(HierarchyObj, RelationshipNode, ref NewRelationshipNode);
                                    if (OMErrorObj != null)
                                    {
                                        return OMErrorObj;
                                    }
                                    // GetAssociatedFacetTypes hands back the same element, now
                                    // with the added facet children.
                                    RelationshipNode = (XmlElement)NewRelationshipNode;
                                }
                            }

                            

                            // Children are registered as siblings the same way as for the root:
                            // positions restart at 1, sort values are twice the position, and a
                            // file-system child consumes its binder field count plus one.
                            RelationshipNodes = RelationshipNode.SelectNodes("RELATIONSHIP");
                            BinderCount = 0;

                            BinderCount++;

                            foreach (XmlNode RelationshipNodesnodes in RelationshipNodes)
                            {
                                Sibling SiblingsObj = new Sibling();

                                SiblingsObj.m_PredecessorID = TagID;
                                BinderFieldCount = 0;
                                SiblingSortPartitionID = 0;

                                OMErrorObj_Temp = GetUniqueId(ref SiblingSortPartitionID);
                                if (OMErrorObj_Temp != null)
                                {
                                    OMErrorObj = OMErrorObj_Temp;
                                    return OMErrorObj;
                                }

                                SiblingsObj.m_SortPartitionID = SiblingSortPartitionID;
                                SiblingsObj.m_RelationshipName = RelationshipNodesnodes.Attributes.GetNamedItem("NAME").InnerText;
                                SiblingsObj.m_SortValue = BinderCount * 2;
                                SiblingNodes.Add(SiblingsObj);


                                if (SiblingsObj.m_RelationshipName.Contains("AL$FILESYSTEM_AL$"))
                                {
                                    //include Binder field count to BinderCount
                                    //Count = No. of Binder Fields + 1 (1 for FilePathField)
                                    OMErrorObj_Temp = GetBinderFieldCount(HierarchyObj, out BinderFieldCount);
                                    if (OMErrorObj_Temp != null)
                                    {
                                        return OMErrorObj_Temp;
                                    }

                                    BinderCount = BinderCount + BinderFieldCount + 1;

                                }
                                else
                                {
                                    BinderCount++;
                                }
                            }

                            SortPartitionObj.m_NodeID = TagID;
                            SortPartitionObj.m_ParentID = ParentID;

                            SortPartitionObj.SiblingList = SiblingNodes;

                            // The column name is SP followed by the parent tag, for example SP10
                            // for children of the root.
                            SortPartitionObj.m_SortPartitionColumnName = "SP" + ParentID;

                            Predecessorobj = new Predecessor();
                            Predecessorobj.m_PredecessorID = TagID;
                            Predecessorobj.m_RelationshipName = HierarchyObj.m_RelationshipName;
                            // This node's columns start 2 after the running total, so a total of 8
                            // gives a start of 10. The total then grows by the node's fields, plus
                            // 1, plus its aggregates: a node with 2 fields and no aggregates moves
                            // it from 8 to 11.
                            Predecessorobj.m_StartColumnNumber = (NSearchCommonObj.m_TotalNumberOfFields + 2);
                            Predecessorobj.m_NumberofFields = HierarchyObj.FieldCollectionList.Count;
                            Predecessorobj.m_RelatedObjectLevel = HierarchyObj.m_RelatedObjectLevel;
                            PredecessorCollections.Add(Predecessorobj);

                            SortPartitionObj.m_StartColumnNumber = NSearchCommonObj.m_TotalNumberOfFields + 2;
                            // The partition keeps the parent's chain, which does not include this
                            // node; children receive the extended copy instead.
                            SortPartitionObj.PredecessorList = PredecessorListNodes;
                            SortPartitionObj.m_SortPartitionID = SortPartitionID;
                            NSearchCommonObj.HierarchyObjectList.Add(HierarchyObj);
                            NSearchCommonObj.SortPartitionList.Add(SortPartitionObj);
                            NSearchCommonObj.m_TotalNumberOfFields = NSearchCommonObj.m_TotalNumberOfFields + HierarchyObj.FieldCollectionList.Count + 1
                                + HierarchyObj.AggregateAttrList.Count;
                        }
                        else
                        {
                            // Built when no relationship end matched the parent type. It is not
                            // returned here but by the children loop or at the end.
                            OMErrorObj = new OMError(OMErrorCodes.OM_ERROR_60,
                                                     "Invalid Relationship specified" 
                                                     + HierarchyObj.m_RelationshipName,
                                                     OMErrorObjectType.EXCEPTION, null, OMErrorType.VALIDATION, null, RelationshipNode.OuterXml);
                        }
                    }
                    else
                    {
                        // File-system pseudo relationship. Preparation shares the parent's custom
                        // field list, and the node takes over the parent's type name, ID and kind.
                        OMErrorObj = PrepareHierarchyObject(RelationshipNode, ref HierarchyObj, ParentID, TagID, ref IsFileBinder);
                        SortPartitionObj.m_NodeID = TagID;
                        SortPartitionObj.m_ParentID = ParentID;

                        SortPartitionObj.SiblingList = SiblingNodes;

                        SortPartitionObj.m_SortPartitionColumnName = "SP" + ParentID;

                        HierarchyObj.m_ObjectTypeName = ObjectTypeName;
                        HierarchyObj.m_ObjectTypeID = KeyNodeTypeID;
                        HierarchyObj.m_ObjectType = ObjectTypeNameInUpperCase;

                        Predecessorobj = new Predecessor();
                        Predecessorobj.m_PredecessorID = TagID;
                        Predecessorobj.m_RelationshipName = HierarchyObj.m_RelationshipName;
                        Predecessorobj.m_StartColumnNumber = (NSearchCommonObj.m_TotalNumberOfFields + 2);
                        Predecessorobj.m_NumberofFields = HierarchyObj.FieldCollectionList.Count - 1;
                        Predecessorobj.m_RelatedObjectLevel = HierarchyObj.m_RelatedObjectLevel;
                        PredecessorCollections.Add(Predecessorobj);

                        SortPartitionObj.m_StartColumnNumber = NSearchCommonObj.m_TotalNumberOfFields + 2;

                        // Scans the custom fields of Hierarchyobj, the parent node found by tag at
                        // the top, for BINDER and FILE types in any letter case.
                        foreach (FieldCollection TempFieldCollection in Hierarchyobj.CustomFieldCollectionList)
                        {
                            if (TempFieldCollection.m_FieldDataType.ToUpper() == "BINDER")
                            {
                                IsFileBinder = true;
                            }

                            if (TempFieldCollection.m_FieldDataType.ToUpper() == "FILE")
                            {
                                IsFileSystem = true;
                            }
                        }

                        // Adds a fixed column count to the running total depending on which kinds
                        // exist: 53 for both, 35 for binder only, 19 for file only, and nothing
                        // for neither.
                        if (IsFileBinder)
                        {
                            if (IsFileSystem)
                            {
                                NSearchCommonObj.m_TotalNumberOfFields = NSearchCommonObj.m_TotalNumberOfFields + 53;
                            }
                        }

                        if (IsFileBinder && !IsFileSystem)
                        {
                            NSearchCommonObj.m_TotalNumberOfFields = NSearchCommonObj.m_TotalNumberOfFields + 35;
                        }

                        if (!IsFileBinder)
                        {
                            if (IsFileSystem)
                            {
                                NSearchCommonObj.m_TotalNumberOfFields = NSearchCommonObj.m_TotalNumberOfFields + 19;
                            }
                        }

                        SortPartitionObj.PredecessorList = PredecessorListNodes;

                        // The same sibling lookup as for real relationships, giving this pseudo
                        // node its sort partition ID.
                        foreach (SortPartition SortPartitionNode in NSearchCommonObj.SortPartitionList)
                        {
                            if (SortPartitionNode.m_NodeID == ParentID)
                            {
                                foreach (Sibling SiblingNode1 in SortPartitionNode.SiblingList)
                                {
                                    if (SiblingNode1.m_RelationshipName == HierarchyObj.m_RelationshipName)
                                    {
                                        SortPartitionID = SiblingNode1.m_SortPartitionID;
                                        break;
                                    }
                                }
                                break;
                            }
                        }

                        SortPartitionObj.m_SortPartitionID = SortPartitionID;

                        NSearchCommonObj.HierarchyObjectList.Add(HierarchyObj);
                        NSearchCommonObj.SortPartitionList.Add(SortPartitionObj);
                    }
                }

                // An OBJECTALIAS attribute overrides the alias. Otherwise an empty alias falls
                // back to the resolved type name, or to the parent's name when no type was
                // resolved.
                if (RelationshipNode.HasAttribute("OBJECTALIAS"))
                {
                    HierarchyObj.m_ObjectAliasName = RelationshipNode.Attributes.GetNamedItem("OBJECTALIAS").InnerText;
                }
                else
                {
                    if (string.IsNullOrEmpty(HierarchyObj.m_ObjectAliasName))
                    {
                        HierarchyObj.m_ObjectAliasName = ObjectTypeNameInCamelCase;
                    }
                }

                // Children are selected after any file-system or facet insertions above, so those
                // pseudo children are processed as well.
                RelationshipNodes = RelationshipNode.SelectNodes("RELATIONSHIP");

                foreach (XmlNode RelationshipNodesnodes in RelationshipNodes)
                {
                    // An error from this node or from the previous child stops the walk before the
                    // next recursion; an error from the last child is returned after the loop.
                    if (OMErrorObj != null)
                    {
                        return OMErrorObj;
                    }
                    NamedRelationshipNode = (XmlElement)RelationshipNodesnodes;
                    // A named node passes its own tag and the extended chain; an unnamed element
                    // passes on the tag it received and the unchanged chain.
                    if (HierarchyObj.m_RelationshipName != null)
                    {
                        OMErrorObj = ProcessRelationships(NamedRelationshipNode, TagID, ref NSearchCommonObj.SortPartitionList, PredecessorCollections);
                    }
                    else
                    {
                        OMErrorObj = ProcessRelationships(NamedRelationshipNode, TagID, ref NSearchCommonObj.SortPartitionList, PredecessorListNodes);
                    }
                }
            }

            catch (Exception exc)
            {
                OMErrorObj = new OMError(OMErrorCodes.OM_ERROR_60,
                                         "Exception in ProcessRelationships",
                                          OMErrorObjectType.EXCEPTION, "", OMErrorType.COMMON, exc, "");
                ExceptionTracing.LogError(this.TenantName, OMErrorObj);
            }
            return OMErrorObj;
        }

        /// <summary>
        /// Fills one node from its XML element in a fixed order: file flag, paging, privilege, tags
        /// and facet flag, then filters, select list, sort list and group-by. The select list must
        /// come before the sort list, because PrepareSelectList reads the type definition into
        /// EFTypeNode and fills the field list that PrepareSortList matches and extends.
        /// IsFileSystemRequested is set when BINDER or FILE fields are selected.
        /// </summary>
        private OMError PrepareHierarchyObject(XmlElement ObjectTypeNode, ref HierarchyObject HierarchyObj, long ParentID, long TagID, ref bool IsFileSystemRequested)
        {
            
            OMError OMErrorObj = null;
            OMError OMErrorObj_Temp = null;
            XmlNode RelationshipPrivilegeNode = null;
            XmlNode FilterListNode = null;
            XmlNode SelectListNode = null;
            XmlNode SortListNode = null;
            XmlNode GroupListNode = null;
            XmlNode EFTypeNode = null;

            XmlNode SearchAllFacetsNode = null;

            try
            {

                if (ObjectTypeNode.HasAttribute("FileRequired"))
                {
                    // YES in any letter case marks the node and also turns on file retrieval for
                    // the whole request through NSearchCommonObj.IsFileSystemRequired; any other
                    // value only clears the node flag.
                    if (ObjectTypeNode.Attributes.GetNamedItem("FileRequired").InnerText.ToUpper() == "YES")
                    {
                        HierarchyObj.m_IsFileRequired = true;
                        NSearchCommonObj.IsFileSystemRequired = true;
                    }
                    else
                    {
                        HierarchyObj.m_IsFileRequired = false;
                    }
                }

                // Paging needs both attributes on the same element.
                if (ObjectTypeNode.HasAttribute(ConfigConstantAttributes.ATTRIB_RECORDS_PER_PAGE) && ObjectTypeNode.HasAttribute(ConfigConstantAttributes.ATTRIB_PAGE_NUMBER))
                {
                    
                    try
                    {
                        {
                            // Only one node per request may page; a second node with both
                            // attributes returns OM_ERROR_62. The request-level flag is set before
                            // the values are parsed, so even a node whose values fail to parse
                            // counts as the paging node.
                            if (NSearchCommonObj.m_Paging)
                            {
                                OMErrorObj = new OMError(OMErrorCodes.OM_ERROR_62, "Only one set of paging parameters can be specified in a request",
                                                                OMErrorObjectType.TARGETENTITY, "Entity/Facet", OMErrorType.VALIDATION, null, "");

                                return OMErrorObj;
                            }

                            NSearchCommonObj.m_Paging = true;
                        }
                        // Non-numeric values throw, and the inner catch turns paging off for this
                        // node instead of failing the request.
                        HierarchyObj.m_RecordsPerPage = Convert.ToInt32(ObjectTypeNode.Attributes.GetNamedItem(ConfigConstantAttributes.ATTRIB_RECORDS_PER_PAGE).InnerText);
                        HierarchyObj.m_PageNumber = Convert.ToInt32(ObjectTypeNode.Attributes.GetNamedItem(ConfigConstantAttributes.ATTRIB_PAGE_NUMBER).InnerText);
                        HierarchyObj.m_DoPaging = true;
                        // Paging sorts ascending by default and leaves the sort field empty.
                        HierarchyObj.m_PagingSortFieldOrder = "ASC";
                        HierarchyObj.m_PagingSortField = "";
                    }
                    catch
                    {
                        HierarchyObj.m_DoPaging = false;
                    }
                }
                else
                {
                    HierarchyObj.m_DoPaging = false;
                }

                RelationshipPrivilegeNode = ObjectTypeNode.SelectSingleNode("PRIVILEGENAME");
                // Defaults to READ when no PRIVILEGENAME is given.
                if (RelationshipPrivilegeNode != null)

                    HierarchyObj.m_PrivilegeLevel = RelationshipPrivilegeNode.InnerText;

                else

                    HierarchyObj.m_PrivilegeLevel = "READ";

                // Tags are set here, before the list steps; they are what the parent lookups
                // elsewhere match on.
                HierarchyObj.m_TagID = TagID;
                HierarchyObj.m_ParentID = ParentID;

                SearchAllFacetsNode = ObjectTypeNode.SelectSingleNode("SEARCHALLFACETS");

                // Only a true value is copied onto the node.
                if (SearchAllFacetsNode != null)
                {
                    Boolean Is_Search_In_All_Facets = Convert.ToBoolean(SearchAllFacetsNode.InnerText.ToString());
                    if (Is_Search_In_All_Facets)
                    {
                        HierarchyObj.m_IsSearchAllFacets = Is_Search_In_All_Facets;
                    }
                   
                }
                FilterListNode = ObjectTypeNode.SelectSingleNode("FILTERLIST");
                if (FilterListNode != null)
                {
                    // PrepareFilterList reads type details by m_ObjectType and m_ObjectTypeName,
                    // so the caller must set those before this call.
                    OMErrorObj_Temp = PrepareFilterList(FilterListNode, ref HierarchyObj);
                    if (OMErrorObj_Temp != null)
                    {
                        return OMErrorObj_Temp;
                    }
                }


                SelectListNode = ObjectTypeNode.SelectSingleNode("SELECTLIST");



                // Always called, even without SELECTLIST; a null SelectListNode means all fields
                // of the type.
                OMErrorObj_Temp = PrepareSelectList(SelectListNode, ref HierarchyObj, ref IsFileSystemRequested, ref EFTypeNode);
                if (OMErrorObj_Temp != null)
                {
                    return OMErrorObj_Temp;
                }
                SortListNode = ObjectTypeNode.SelectSingleNode("SORTLIST");
                if (SortListNode != null)
                {

                    // Receives the type definition loaded by PrepareSelectList; for the
                    // file-system pseudo node, EFTypeNode stays null.
                    OMErrorObj_Temp = PrepareSortList(SortListNode, ref HierarchyObj, ref EFTypeNode);
                    if (OMErrorObj_Temp != null)
                    {
                        return OMErrorObj_Temp;
                    }
                }
                GroupListNode = ObjectTypeNode.SelectSingleNode("GROUPBYLIST");
                if (GroupListNode != null)
                {
                    OMErrorObj_Temp = PrepareGroupByList(GroupListNode, ref HierarchyObj);
                    if (OMErrorObj_Temp != null)
                    {
                        return OMErrorObj_Temp;
                    }
                }


            }
            catch (Exception exc)
            {
                OMErrorObj = new OMError(OMErrorCodes.OM_ERROR_60, "Exception in PrepareHierarchyObject",
                                              OMErrorObjectType.EXCEPTION, "", OMErrorType.COMMON, exc, "");
                ExceptionTracing.LogError(this.TenantName, OMErrorObj);
            }


            return OMErrorObj;
        }

        /// <summary>
        /// Turns each FILTER element into a FilterCollection on the node and, in one case, writes a
        /// filter combination expression. A combination is generated only when the primary key is
        /// among the filtered fields, no FILTERCOMBINATION was given, at least one filter uses IN,
        /// there is more than one filter and the node is the root. In that case missing filter IDs
        /// are filled in, repeated fields are joined with OR and distinct fields with AND.
        /// </summary>
        private OMError PrepareFilterList(XmlNode FilterListNode, ref HierarchyObject HierarchyObj)
        {
            OMError OMErrorObj = null;
            OMError OMErrorObj_Temp = null;
            XmlNode FilterCombinationNode = null;
            XmlNode FilterFieldNameNode = null;
            XmlNode FilterValueNode = null;
            XmlNode FilterRelationshipNode = null;
            XmlNode FilterOperatorNode = null;
            XmlNode IsParentNode = null;
            XmlNode IsCaseSensitiveNode = null;
            XmlNode FilterIDNode = null;
            String FilterCombinationValue = null;
            XmlNodeList FilterExpressionNodes = null;
            bool IsValidFilterCombination = false;

            bool IsFilterCombinationRequired = false;

            XmlNode EFTypeNode = null;
            XmlNode PrimaryKeyNode = null;
            string PrimaryKeyField = null;
            bool IsPrimaryKeyFiltered = false;
            List<int> FilterIDList = new List<int>();

            try
            {
                // An explicit FILTERCOMBINATION is validated and stored as the node's combination,
                // and its presence disables the generated combination below.
                FilterCombinationNode = FilterListNode.SelectSingleNode("FILTERCOMBINATION");

                if (FilterCombinationNode != null)
                {

                    FilterCombinationValue = FilterCombinationNode.InnerText;
                    IsValidFilterCombination = NSearchCommon.ValidateFilterCombination(FilterCombinationValue);
                    if (!IsValidFilterCombination)
                    {

                        OMErrorObj = new OMError(OMErrorCodes.OM_ERROR_60, "Filter Combination is Invalid",
                                                  OMErrorObjectType.EXCEPTION, "NSearch", OMErrorType.VALIDATION, null, null);
                    }

                    HierarchyObj.m_FilterCombination = FilterCombinationValue;
                    IsFilterCombinationRequired = true;
                }

                //
                //Read primary key of this Object
                //

                OMErrorObj_Temp = OMDataManager.DataProvider.ReadTypeDetails(HierarchyObj.m_ObjectType, HierarchyObj.m_ObjectTypeName, ref EFTypeNode);
                if (OMErrorObj_Temp != null)
                {
                    return OMErrorObj_Temp;
                }

                // The type's primary key name, read from the type details, decides whether a
                // filter targets the key.
                PrimaryKeyNode = EFTypeNode.SelectSingleNode("PRIMARYKEY");
                if (PrimaryKeyNode != null)
                {
                    PrimaryKeyField = PrimaryKeyNode.InnerText.ToString();
                }

                // FilterIndex counts filters and ends equal to their number;
                // FilterBuilderIDCountTemp counts the filters that carried a FILTERID.
                int FilterIndex = 0;
                int FilterBuilderIDCountTemp = 0;

                //adding counters for multivalue filters
                bool MultiValueExists = false;
                // Set to 1 when some field name appears in more than one filter.
                int CounterForMulipleCases = 0;
                // Maps a field name, or name$AL$relationship for filters on a relationship, to the
                // positions of the filters that use it.
                Dictionary<string, List<int>> FilterfieldIndexesWithSameName = new Dictionary<string, List<int>>();
                string FilterProcessedFieldName;

                FilterExpressionNodes = FilterListNode.SelectNodes("FILTER");

                //Create filtercollection for each filter & populate it's members
                foreach (XmlNode FilterExpressionNode in FilterExpressionNodes)
                {
                    FilterCollection FilterCollectionObj = new FilterCollection();

                    FilterFieldNameNode = FilterExpressionNode.SelectSingleNode("EXPRESSION");
                    // EXPRESSION, EXPRESSIONVALUE and OPERATOR are required; a missing one throws,
                    // and the catch returns OM_ERROR_60.
                    FilterCollectionObj.m_FieldName = FilterFieldNameNode.InnerText;
                        
                    //Added to check filtering for PK whether to set IsPrimaryKey Flag
                    if (string.Compare(FilterCollectionObj.m_FieldName, PrimaryKeyField, true) == 0)
                    {
                        // The name is compared to the key in any letter case; with no PRIMARYKEY
                        // element, this stays false for any named field.
                        IsPrimaryKeyFiltered = true;
                    }

                    FilterValueNode = FilterExpressionNode.SelectSingleNode("EXPRESSIONVALUE");
                    // A VALUE child means a structured value, so the whole FILTER element (the
                    // parent of EXPRESSIONVALUE) is kept; otherwise only the plain text is kept.
                    XmlNode TempFilterXMLNode = FilterValueNode.SelectSingleNode("VALUE");

                    //if value node exists then filter value is XML else string
                    if (TempFilterXMLNode != null)
                    {
                        FilterCollectionObj.m_XMLNode = FilterValueNode.ParentNode;
                    }
                    else
                    {
                        FilterCollectionObj.m_FieldValue = FilterValueNode.InnerText;
                    }

                    FilterOperatorNode = FilterExpressionNode.SelectSingleNode("OPERATOR");
                    FilterCollectionObj.m_Operator = FilterOperatorNode.InnerText;


                    FilterRelationshipNode = FilterExpressionNode.SelectSingleNode("RELATIONSHIPNAME");

                    if (FilterRelationshipNode != null)
                    {
                        FilterCollectionObj.m_RelationshipName = FilterRelationshipNode.InnerText;
                        // IsParent is an optional attribute on RELATIONSHIPNAME and is kept as
                        // text.
                        IsParentNode = FilterRelationshipNode.Attributes.GetNamedItem("IsParent");

                        if (IsParentNode != null)
                        {
                            FilterCollectionObj.m_IsParent = IsParentNode.InnerText;
                        }
                    }

                    //Logic for multivalue filter
                    //if this filter has already come
                    if (string.IsNullOrEmpty(FilterCollectionObj.m_RelationshipName))
                    {
                        // Example: filters on Status, Status and Id put Status at positions 0 and
                        // 1 and Id at 2. A filter on Name through relationship Orders is keyed
                        // Name$AL$Orders and never groups with a plain Name filter.
                        if (FilterfieldIndexesWithSameName.ContainsKey(FilterCollectionObj.m_FieldName))
                        {
                            FilterfieldIndexesWithSameName[FilterCollectionObj.m_FieldName].Add(FilterIndex);
                        }
                        else
                        {
                            List<int> NewIndex = new List<int>();
                            NewIndex.Add(FilterIndex);
                            FilterfieldIndexesWithSameName.Add(FilterCollectionObj.m_FieldName, NewIndex);
                        }
                    }
                    else
                    {
                        FilterProcessedFieldName = FilterCollectionObj.m_FieldName + "$AL$" +
                                                                                FilterCollectionObj.m_RelationshipName;
                        if (FilterfieldIndexesWithSameName.ContainsKey(FilterProcessedFieldName))
                        {
                            FilterfieldIndexesWithSameName[FilterProcessedFieldName].Add(FilterIndex);
                        }
                        else
                        {
                            List<int> NewIndex = new List<int>();
                            NewIndex.Add(FilterIndex);
                            FilterfieldIndexesWithSameName.Add(FilterProcessedFieldName, NewIndex);
                        }
                    }

                    //end logic for multivalue filter                    

                    IsCaseSensitiveNode = FilterExpressionNode.SelectSingleNode("ISCASESENSITIVE");
                    if (IsCaseSensitiveNode != null)
                    {
                        // Per-filter case sensitivity must be boolean text.
                        FilterCollectionObj.m_IsCaseSensitive = Convert.ToBoolean(IsCaseSensitiveNode.InnerText);
                    }

                    FilterIDNode = FilterExpressionNode.SelectSingleNode("FILTERID");

                    if (FilterIDNode != null)
                    {
                        // A non-numeric FILTERID throws and fails the list. Given IDs are
                        // remembered so that generated IDs avoid them.
                        FilterCollectionObj.m_FilterID = Convert.ToInt32(FilterIDNode.InnerText);
                        FilterIDList.Add(FilterCollectionObj.m_FilterID);
                        FilterBuilderIDCountTemp++;
                    }

                    // The operator is compared exactly, so only upper-case IN counts.
                    if(FilterCollectionObj.m_Operator == "IN")
                    {
                        MultiValueExists = true;
                    }

                    // Filters keep their input order, which is what the FilterIndex positions
                    // refer to.
                    HierarchyObj.FilterCollectionList.Add(FilterCollectionObj);

                    FilterIndex++;
                }


                StringBuilder FilterBuilder;
                if (IsPrimaryKeyFiltered && !IsFilterCombinationRequired)
                {
                    //Case1: Filter combination not specified in case where Filtered Fields include Primary Key
                    //In this case primary key filter will come first followed by relation filter on primary key as a FIELD ex IDS_DUPLICATERETRIVAL
                    //Filter combine should be PF1 And (F2 Or F3)

                    if (MultiValueExists && FilterIndex > 1 && HierarchyObj.m_ParentID == 0)//means multivaluefilter
                    {
                        // Generation applies only to the root (parent 0), with more than one
                        // filter and at least one IN filter. Any field that appears in two or more
                        // filters switches to the grouped OR form below.
                        foreach (KeyValuePair<string, List<int>> item in FilterfieldIndexesWithSameName)
                        {
                            if (item.Value.Count > 1) //means this filter was seen 2 or more times (i.e multivalue)
                            {
                                CounterForMulipleCases = 1;
                                break;
                            }
                        }
                            // IDs are filled in only when some filter lacks one. When none were
                            // given, filters get 1, 2, 3 by position. When some were given, p
                            // walks upward from 1 and takes each given ID as its new base; a
                            // missing ID takes the current p, or a random unused value below 200
                            // when p is already taken. Example: IDs 5, none, none give 5, 6, 7.
                            if(FilterBuilderIDCountTemp!=FilterIndex)
                            {
                                if (FilterBuilderIDCountTemp == 0)
                                {
                                    for (int PKFilterCounter = 0; PKFilterCounter < FilterIndex; PKFilterCounter++)
                                    {
                                        HierarchyObj.FilterCollectionList[PKFilterCounter].m_FilterID = PKFilterCounter + 1;
                                    }    
                                }
                                else
                                {
                                    int p = 1;
                                    for (int PKFilterCounter = 0; PKFilterCounter < FilterIndex; PKFilterCounter++)
                                    {
                                        if (HierarchyObj.FilterCollectionList[PKFilterCounter].m_FilterID==0)
                            {
                                Random RandomIDDev = new Random();
                                while (FilterIDList.Contains(p))
                                {
                                    p = RandomIDDev.Next(200);
                                }
                                HierarchyObj.FilterCollectionList[PKFilterCounter].m_FilterID = p;
                                FilterIDList.Add(p);
                            }
                                        else
                                        {
                                            p = HierarchyObj.FilterCollectionList[PKFilterCounter].m_FilterID;
                                        }
                                        p = p + 1;// For Incrementing
                                    }     
                                }
                            }
                        

                        FilterBuilder = new StringBuilder();
                        // With no repeated field every filter is ANDed; IDs 1, 2 and 3 give ((1)
                        // AND (2) AND (3)).
                        if (CounterForMulipleCases == 0)
                        {
                            FilterBuilder.Append("(");
                            for (int TempFilterCounter = 0; TempFilterCounter < FilterIndex; TempFilterCounter++)
                            {
                                FilterBuilder.Append("(");
                                FilterBuilder.Append(HierarchyObj.FilterCollectionList[TempFilterCounter].m_FilterID);
                                FilterBuilder.Append(")");
                                FilterBuilder.Append(" AND ");
                            }
                            //Remove last " AND " from string
                            FilterBuilder.Remove(FilterBuilder.Length - " AND ".Length, " AND ".Length);
                            FilterBuilder.Append(")");
                        }
                        else
                        {
                            // Repeated fields become an OR group and single fields are ANDed, in
                            // the dictionary's enumeration order. Example: Status at IDs 1 and 2
                            // and Id at 3, enumerated in that order, give (((1) OR (2)) AND (3)).
                            FilterBuilder.Append("(");
                            foreach (KeyValuePair<string, List<int>> item in FilterfieldIndexesWithSameName)
                            {
                                if (item.Value.Count > 1)
                                {
                                    FilterBuilder.Append("(");
                                    foreach (int Filterindex in item.Value)
                                    {
                                        FilterBuilder.Append("(");
                                        FilterBuilder.Append(HierarchyObj.FilterCollectionList[Filterindex].m_FilterID);
                                        FilterBuilder.Append(")");
                                        FilterBuilder.Append(" OR ");
                                        HierarchyObj.FilterCollectionList[Filterindex].m_IsProcessedForFilterCombination = true;//this is multifilter ,now processed in filter combination
                                    }
                                    FilterBuilder.Remove(FilterBuilder.Length - " OR ".Length, " OR ".Length);
                                    FilterBuilder.Append(")");
                                    FilterBuilder.Append(" AND ");
                                }
                                else
                                {
                                    // A single-use field is emitted once; the processed flag keeps
                                    // a filter already used in the combination from being added
                                    // again.
                                    if (HierarchyObj.FilterCollectionList[item.Value[0]].m_IsProcessedForFilterCombination == false)
                                    {
                                        FilterBuilder.Append("(");
                                        FilterBuilder.Append(HierarchyObj.FilterCollectionList[item.Value[0]].m_FilterID);
                                        FilterBuilder.Append(")");
                                        FilterBuilder.Append(" AND ");
                                        HierarchyObj.FilterCollectionList[item.Value[0]].m_IsProcessedForFilterCombination = true;
                                    }
                                }
                            }
                            FilterBuilder.Remove(FilterBuilder.Length - " AND ".Length, " AND ".Length);
                            FilterBuilder.Append(")");
                        }
                        // Replaces the node's combination and flags it as generated.
                        HierarchyObj.m_FilterCombination = FilterBuilder.ToString();
                        HierarchyObj.m_IsFilterCombinationAdded = true;
                    }
                }


            }
            catch (Exception exc)
            {
                OMErrorObj = new OMError(OMErrorCodes.OM_ERROR_60, "Exception in PrepareFilterList",
                                               OMErrorObjectType.EXCEPTION, "", OMErrorType.COMMON, exc, "");
                ExceptionTracing.LogError(this.TenantName, OMErrorObj);
            }

            return OMErrorObj;
        }

        /// <summary>
        /// Turns each SORTEXPRESSION into a SortSpecification and makes sure the sorted field is in
        /// the node's field list. A field that is already selected is flagged for sorting. A field
        /// that is not selected, or is of CURRENCY type, is looked up in EFTypeNode and added as a
        /// hidden column, except XML, FILE and BINDER fields, which are skipped. EFTypeNode must be
        /// the type definition filled by PrepareSelectList.
        /// </summary>
        private OMError PrepareSortList(XmlNode SortListNode, ref HierarchyObject HierarchyObj, ref XmlNode EFTypeNode)
        {
            OMError OMErrorObj = null;
            OMError OMErrorObj_Temp = null;
            XmlNodeList SortExpressionNodes = null;
            XmlNode SortFieldNameNode = null;
            XmlNode SortOrderNode = null;
            XmlNode SortRelationShipNameNode = null;
            XmlNode SortSequenceNode = null;
            int SortSequenceCount = 0;
            bool IsFieldfound = false;
            bool IsPndBinder = false;
            bool IsPndFile = false;
            XmlNode SearchNode = null;
            try
            {
                SortExpressionNodes = SortListNode.SelectNodes("SORTEXPRESSION");
                foreach (XmlNode SortExpressionNode in SortExpressionNodes)
                {
                    IsFieldfound = false;
                    IsPndBinder = false;
                    IsPndFile = false;
                    // Counts every expression, so the default sequence is the 1-based position.
                    SortSequenceCount++;
                    SortSpecification SortSpecificationObj = new SortSpecification();

                    SortFieldNameNode = SortExpressionNode.SelectSingleNode("COLUMNNAME");
                    // COLUMNNAME is required; without it InnerText throws and the list fails.
                    SortSpecificationObj.m_SortFieldName = SortFieldNameNode.InnerText;

                    SortOrderNode = SortExpressionNode.SelectSingleNode("SORTORDER");
                    // A missing SORTORDER means descending.
                    if (SortOrderNode == null)
                        SortSpecificationObj.m_SortOrder = "DESC";
                    else
                        SortSpecificationObj.m_SortOrder = SortOrderNode.InnerText;

                    foreach (FieldCollection TempFieldColl in HierarchyObj.FieldCollectionList)
                    {
                        if (SortSpecificationObj.m_SortFieldName == TempFieldColl.m_FieldName)
                        {
                            // A selected CURRENCY field is not sorted in place: its sort flag is
                            // cleared, and the lookup below adds a hidden companion column
                            // instead.
                            if (TempFieldColl.m_FieldDataType.ToUpper().CompareTo("CURRENCY") == 0)
                            {
                                IsPndBinder = true;
                                IsFieldfound = true;
                                TempFieldColl.m_IsSortRequested = false;
                                break;
                            }

                            IsFieldfound = true;
                            // A field already flagged, such as a primary key given ASC by
                            // PrepareFieldList, keeps its first sort order; the sort spec is still
                            // recorded below.
                            if (TempFieldColl.m_IsSortRequested)
                            {
                                break;
                            }
                            TempFieldColl.m_IsSortRequested = true;
                            TempFieldColl.m_SortType = SortSpecificationObj.m_SortOrder;
                            break;
                        }
                    }


                    // True for unselected fields and for selected CURRENCY fields.
                    if (!IsFieldfound || (IsFieldfound && IsPndBinder != false))
                    {
                        SearchNode = EFTypeNode.SelectSingleNode("FIELDCOLLECTION/FIELD[FIELDNAME/text()='" + SortSpecificationObj.m_SortFieldName + "']");

                        if (SearchNode != null && SearchNode.SelectSingleNode("FIELDTYPE").InnerText.ToUpper() != "XML" &&
                            SearchNode.SelectSingleNode("FIELDTYPE").InnerText.ToUpper() != "FILE" &&
                            SearchNode.SelectSingleNode("FIELDTYPE").InnerText.ToUpper() != "BINDER")
                        {
                            FieldCollection TempFieldCollection = new FieldCollection();

                            TempFieldCollection.m_FieldName = SortSpecificationObj.m_SortFieldName;

                            // For currency type management
                            if (SearchNode.SelectSingleNode("FIELDTYPE").InnerText.ToUpper() == "CURRENCY")
                            {
                                // CURRENCY sorts on a companion column: Amount becomes Amount_A of
                                // type CURRENCY_A, and the sort spec is renamed to match.
                                SortSpecificationObj.m_SortFieldName = TempFieldCollection.m_FieldName = SortSpecificationObj.m_SortFieldName + "_A";
                                TempFieldCollection.m_FieldDataType = "CURRENCY_A";
                            }
                            else
                            {
                                TempFieldCollection.m_FieldName = SortSpecificationObj.m_SortFieldName;
                                TempFieldCollection.m_FieldDataType = SearchNode.SelectSingleNode("FIELDTYPE").InnerText;
                            }



                            // String fields need their size, so FIELDSIZE must be present and
                            // numeric.
                            if (TempFieldCollection.m_FieldDataType.ToUpper() == "STRING")
                            {
                                TempFieldCollection.m_FieldSize = Convert.ToInt32(SearchNode.SelectSingleNode("FIELDSIZE").InnerText);
                            }

                            TempFieldCollection.m_SortType = SortSpecificationObj.m_SortOrder;
                            // Hidden columns exist only to sort on; their alias is the sort field
                            // name, renamed if it is a currency field.
                            TempFieldCollection.m_IsHidden = true;
                            TempFieldCollection.m_IsSortRequested = true;
                            TempFieldCollection.m_Alias = SortSpecificationObj.m_SortFieldName;
                            HierarchyObj.FieldCollectionList.Add(TempFieldCollection);
                        }
                    }

                    SortRelationShipNameNode = SortExpressionNode.SelectSingleNode("RELATIONSHIPNAME");

                    if (SortRelationShipNameNode != null)
                    {
                        SortSpecificationObj.m_RelationshipName = SortRelationShipNameNode.InnerText;
                    }

                    SortSequenceNode = SortExpressionNode.SelectSingleNode("SORTSEQUENCE");

                    if (SortSequenceNode == null)
                    {
                        SortSpecificationObj.m_SortSequence = SortSequenceCount;
                    }
                    else
                    {
                        // An explicit SORTSEQUENCE overrides the position and must be numeric.
                        SortSpecificationObj.m_SortSequence = Convert.ToInt32(SortSequenceNode.InnerText);
                    }

                    HierarchyObj.SortSpecificationList.Add(SortSpecificationObj);

                }

            }
            catch (Exception exc)
            {
                OMErrorObj = new OMError(OMErrorCodes.OM_ERROR_60, "Exception in PrepareSortList",
                                               OMErrorObjectType.EXCEPTION, "", OMErrorType.COMMON, exc, "");

                ExceptionTracing.LogError(this.TenantName, OMErrorObj);

            }
            return OMErrorObj;
        }


        /// <summary>
        /// Loads the node's type definition into EFTypeNode and fills the node's field and
        /// aggregate lists. For a real relationship the type is read by name when known, otherwise
        /// by ID, and its TYPEID, TABLENAME and PRIMARYKEY are copied onto the node. For a
        /// file-system pseudo node, PrepareFieldList with no type shares the parent's custom
        /// fields. Errors from helpers are rewrapped as OM_ERROR_60 without their exception object.
        /// </summary>
        private OMError PrepareSelectList(XmlNode SelectListNode, ref HierarchyObject HierarchyObj, ref bool IsFileSystemRequested, ref XmlNode EFTypeNode)
        {
            OMError OMErrorObj = null;
            OMError OMErrorObj_Temp = null;
            SearchUtils Searchutil = null;
            

            try
            {
                // The root carries TARGETENTITY and relationship nodes carry their NAME, so both
                // reach this branch; only names containing the file-system marker skip it.
                if (HierarchyObj.m_RelationshipName != null && !HierarchyObj.m_RelationshipName.Contains("AL$FILESYSTEM_AL$"))
                {//FileSystemCheck
                    Searchutil = new SearchUtils(this.OMDataManager);
                    // The root and resolved relationship nodes have a name; reading by ID covers a
                    // node whose name was not set.
                    if (HierarchyObj.m_ObjectTypeName != null)
                    {
                        OMErrorObj_Temp = Searchutil.ReadObjectType(HierarchyObj.m_ObjectType, HierarchyObj.m_ObjectTypeName, ref EFTypeNode);

                        if (OMErrorObj_Temp != null)
                        {
                            OMErrorObj = new OMError(OMErrorCodes.OM_ERROR_60, OMErrorObj_Temp.ErrorMessage, OMErrorObj_Temp.ObjectType, OMErrorObj_Temp.ObjectTypeName, OMErrorObj_Temp.ErrorType, null, OMErrorObj_Temp.ErrorXML);
                            return OMErrorObj;
                        }

                    }

                    else
                    {
                        OMErrorObj_Temp = Searchutil.ReadObjectTypeByID(HierarchyObj.m_ObjectType, HierarchyObj.m_ObjectTypeID, ref EFTypeNode);

                        if (OMErrorObj_Temp != null)
                        {
                            OMErrorObj = new OMError(OMErrorCodes.OM_ERROR_60, OMErrorObj_Temp.ErrorMessage, OMErrorObj_Temp.ObjectType, OMErrorObj_Temp.ObjectTypeName, OMErrorObj_Temp.ErrorType, null, OMErrorObj_Temp.ErrorXML);
                            return OMErrorObj;
                        }

                    }
                    // The TYPEID from the definition replaces any ID the node already had.
                    if (EFTypeNode != null)
                    {
                        HierarchyObj.m_ObjectTypeID = Convert.ToUInt64(EFTypeNode.SelectSingleNode("TYPEID").InnerText);
                        HierarchyObj.m_TableName = EFTypeNode.SelectSingleNode("TABLENAME").InnerText;
                        HierarchyObj.m_PrimaryKeyName = EFTypeNode.SelectSingleNode("PRIMARYKEY").InnerText;                        
                    }

                    if ((OMErrorObj = PrepareFieldList(EFTypeNode, ref HierarchyObj, SelectListNode, ref IsFileSystemRequested)) != null)
                    {
                        OMErrorObj = new OMError(OMErrorCodes.OM_ERROR_60, OMErrorObj.ErrorMessage, OMErrorObj.ObjectType, OMErrorObj.ObjectTypeName, OMErrorObj.ErrorType, null, OMErrorObj.ErrorXML);
                        return OMErrorObj;
                    }


                    // Aggregates are read from the same SELECTLIST; with no SELECTLIST, none are
                    // added.
                    if ((OMErrorObj = PrepareAggregateFunctionList(SelectListNode, ref HierarchyObj)) != null)
                    {
                        OMErrorObj = new OMError(OMErrorCodes.OM_ERROR_60, OMErrorObj.ErrorMessage, OMErrorObj.ObjectType, OMErrorObj.ObjectTypeName, OMErrorObj.ErrorType, null, OMErrorObj.ErrorXML);
                        return OMErrorObj;
                    }
                    

                }
                else
                {
                    if (HierarchyObj.m_RelationshipName.Contains("AL$FILESYSTEM_AL$"))
                    {
                        if ((OMErrorObj = PrepareFieldList(null, ref HierarchyObj, null, ref IsFileSystemRequested)) != null)
                        {
                            OMErrorObj = new OMError(OMErrorCodes.OM_ERROR_60, OMErrorObj.ErrorMessage, OMErrorObj.ObjectType, OMErrorObj.ObjectTypeName, OMErrorObj.ErrorType, null, OMErrorObj.ErrorXML);
                            return OMErrorObj;
                        }
                    }

                }

            }
            catch (Exception exc)
            {
                OMErrorObj = new OMError(OMErrorCodes.OM_ERROR_60, "Exception in PrepareSelectList",
                                              OMErrorObjectType.EXCEPTION, "", OMErrorType.COMMON, exc, "");

                ExceptionTracing.LogError(this.TenantName, OMErrorObj);
            }
            return OMErrorObj;
        }

        /// <summary>
        /// This function will take the fieldnames as input
        /// and construct FieldCollectionObject Element
        /// in comparison with Fieldnames
        /// </summary>
        /// <param name="ObjectTypeNode"></param>
        /// <param name="HierarchyObj"></param>
        private OMError PrepareFieldList(XmlNode ObjectTypeNode, ref HierarchyObject HierarchyObj, XmlNode SelectListNode, ref bool IsFileSystemRequested)
        {
            OMError OMErrorObj = null, OMErrorObj_Temp = null;
            XmlNodeList FieldNodeList = null, ExpressionList = null;
            XmlNode FieldNode = null, AliasNode = null, FilerequiredNode = null, TransferModeNode = null;
            XmlNode ExpressionFilerequiredNode = null, ExpressionTransferModeNode = null;            
            string FieldName = null;
            string FieldType = null;
            bool IsPrimaryKeyExist = false;

            // pk should be included irrespective of the the given fields
            XmlNode PrimaryKeyNode = null;

            HierarchyObject ParentHierarchyObj = null;
            try
            {
                // Real types build their fields from the type definition; the file-system pseudo
                // node takes the parent's custom fields instead, in the else branch at the end.
                if (!HierarchyObj.m_RelationshipName.Contains("AL$FILESYSTEM_AL$"))
                {
                    // Either facet flag loads the related facet types into m_RelatedFacetTypes
                    // here. This happens before the search builders that iterate over them and
                    // before GetAssociatedFacetTypes expands the XML tree, and TYPEID is read from
                    // the definition first. The lookup's error is not returned at once; it stays
                    // in OMErrorObj_Temp until a later call overwrites it.
                    if (HierarchyObj.m_IsSearchAllFacets || HierarchyObj.m_IsSearch_In_All_Facets)
                    {
                        HierarchyObj.m_ObjectTypeID = Convert.ToUInt64(ObjectTypeNode.SelectSingleNode("TYPEID").InnerText);
                        OMErrorObj_Temp = GetAssociatedFacetTypes(HierarchyObj);
                    }
               
                    // A simple search string builds SQL into SimpleSearchQueryBuilder; document
                    // search adds to DocumentSearchQueryBuilder, but only when a search string is
                    // also present.
                    if (!string.IsNullOrEmpty(HierarchyObj.m_SimpleSearchString))
                    {
                        HierarchyObj.SimpleSearchQueryBuilder = new StringBuilder();

                        OMErrorObj_Temp = PrepareSimpleSearchQuery(HierarchyObj, ref ObjectTypeNode, ref HierarchyObj.SimpleSearchQueryBuilder);
                        if (OMErrorObj_Temp != null)
                        {
                            OMErrorObj = OMErrorObj_Temp;
                            return OMErrorObj;
                        }

                        if (HierarchyObj.m_IsSearchInDocuments)
                        {
                            OMErrorObj_Temp = PrepareDocumentSearchQuery(HierarchyObj, ref ObjectTypeNode, ref HierarchyObj.DocumentSearchQueryBuilder);

                            if (OMErrorObj_Temp != null)
                            {
                                OMErrorObj = OMErrorObj_Temp;
                                return OMErrorObj;
                            }
                        }

                    }

                    FieldNodeList = ObjectTypeNode.SelectNodes("FIELDCOLLECTION/FIELD");

                    // Without SELECTLIST every field of the type is taken. Ordinary fields go to
                    // FieldCollectionList; BINDER, FILE and XML fields go to
                    // CustomFieldCollectionList, which feeds file retrieval and XML enrichment. A
                    // primary key is inserted at position 0 and sorted ascending.
                    if (SelectListNode == null)
                    {
                        //Search for all given fields

                        string FieldDataType;

                        foreach (XmlNode TempFieldNode in FieldNodeList)
                        {
                            FieldDataType = TempFieldNode.SelectSingleNode("FIELDTYPE").InnerText.ToUpper();

                            // Only BINDER and FILE fields request the file system; XML fields do
                            // not, although they still go to the custom list.
                            if (FieldDataType == "BINDER" || FieldDataType == "FILE")
                            {
                                IsFileSystemRequested = true;
                            }
                            if (FieldDataType.ToUpper() != "BINDER" && FieldDataType.ToUpper() != "FILE" && FieldDataType.ToUpper() != "XML")
                            {
                                FieldCollection TempFieldCollection = new FieldCollection();

                                TempFieldCollection.m_SchemaID = TempFieldNode.SelectSingleNode("SCHEMAID").InnerText;
                                TempFieldCollection.m_FieldName = TempFieldNode.SelectSingleNode("FIELDNAME").InnerText;
                                TempFieldCollection.m_FieldDataType = TempFieldNode.SelectSingleNode("FIELDTYPE").InnerText;

                                if (TempFieldCollection.m_FieldDataType.ToUpper() == "STRING")
                                {
                                    TempFieldCollection.m_FieldSize = Convert.ToInt32(TempFieldNode.SelectSingleNode("FIELDSIZE").InnerText);
                                }

                                TempFieldCollection.m_Alias = TempFieldNode.SelectSingleNode("FIELDNAME").InnerText;
                                TempFieldCollection.m_IsHidden = false;
                                if (TempFieldNode.SelectSingleNode("ISPRIMARYKEY").InnerText.ToUpper() == "TRUE")
                                {
                                    TempFieldCollection.m_IsSortRequested = true;
                                    TempFieldCollection.m_SortType = "ASC";
                                    TempFieldCollection.m_IsPrimaryKey = true;
                                    HierarchyObj.FieldCollectionList.Insert(0, TempFieldCollection);
                                }
                                else
                                {
                                    HierarchyObj.FieldCollectionList.Add(TempFieldCollection);
                                }
                            }
                            else
                            {
                                // The binder and file schema field lists are loaded once per
                                // request, the first time any custom field appears.
                                if (!NSearchCommonObj.IsFileBinderFieldsFetched)
                                {
                                    OMErrorObj_Temp = GetBinderandFileFields();
                                    NSearchCommonObj.IsFileBinderFieldsFetched = true;
                                }

                                FieldCollection TempFieldCollection = new FieldCollection();
                                TempFieldCollection.m_SchemaID = TempFieldNode.SelectSingleNode("SCHEMAID").InnerText;
                                TempFieldCollection.m_FieldName = TempFieldNode.SelectSingleNode("FIELDNAME").InnerText;
                                TempFieldCollection.m_FieldDataType = TempFieldNode.SelectSingleNode("FIELDTYPE").InnerText;
                                TempFieldCollection.m_Alias = TempFieldNode.SelectSingleNode("FIELDNAME").InnerText;
                                if (TempFieldCollection.m_FieldDataType.ToUpper() == "STRING")
                                {
                                    TempFieldCollection.m_FieldSize = Convert.ToInt32(TempFieldNode.SelectSingleNode("FIELDSIZE").InnerText);
                                }
                                if (TempFieldNode.SelectSingleNode("ISPRIMARYKEY").InnerText.ToUpper() == "TRUE")
                                {
                                    TempFieldCollection.m_IsSortRequested = true;
                                    TempFieldCollection.m_SortType = "ASC";
                                    TempFieldCollection.m_IsPrimaryKey = true;
                                    HierarchyObj.CustomFieldCollectionList.Insert(0, TempFieldCollection);
                                }
                                else
                                {                                    
                                    //Default behaviour
                                    TempFieldCollection.m_IsFileRequired = "No";
                                    // The node's FileRequired setting decides Yes or No for every
                                    // non-key custom field; the transfer mode is Synchronous.
                                    if (HierarchyObj.m_IsFileRequired)
                                    {
                                        TempFieldCollection.m_IsFileRequired = "Yes";
                                    }
                                    TempFieldCollection.m_TransferMode = "Synchronous";

                                    TempFieldCollection.m_IsHidden = false;
                                    HierarchyObj.CustomFieldCollectionList.Add(TempFieldCollection);
                                }
                            }
                        }
                    }
                    else
                    {
                        //Search for given filter fields only

                        ExpressionList = SelectListNode.SelectNodes("EXPRESSION");

                        // Each SELECTLIST EXPRESSION is matched to a type field by exact
                        // FIELDNAME. An unknown name adds nothing, and a name listed twice is
                        // added twice.
                        foreach (XmlNode TempExpression in ExpressionList)
                        {
                            FieldName = TempExpression.SelectSingleNode("FIELDNAME").InnerText;

                            AliasNode = TempExpression.SelectSingleNode("ALIAS");

                            foreach (XmlNode TempFieldNode in FieldNodeList)
                            {
                                if (TempFieldNode.SelectSingleNode("FIELDNAME").InnerText == FieldName)
                                {
                                    FieldType = TempFieldNode.SelectSingleNode("FIELDTYPE").InnerText.ToUpper();

                                    if (FieldType == "BINDER" || FieldType == "FILE")
                                    {
                                        IsFileSystemRequested = true;
                                    }
                                    if (FieldType.ToUpper() != "BINDER" && FieldType.ToUpper() != "FILE" && FieldType.ToUpper() != "XML")
                                    {
                                        FieldCollection TempFieldCollection = new FieldCollection();
                                        TempFieldCollection.m_SchemaID = TempFieldNode.SelectSingleNode("SCHEMAID").InnerText;
                                        TempFieldCollection.m_FieldName = TempFieldNode.SelectSingleNode("FIELDNAME").InnerText;
                                        TempFieldCollection.m_FieldDataType = TempFieldNode.SelectSingleNode("FIELDTYPE").InnerText;

                                        if (TempFieldCollection.m_FieldDataType.ToUpper() == "STRING")
                                        {
                                            TempFieldCollection.m_FieldSize = Convert.ToInt32(TempFieldNode.SelectSingleNode("FIELDSIZE").InnerText);
                                        }
                                        // ALIAS applies to ordinary fields only; custom fields
                                        // always use the field name as their alias.
                                        if (AliasNode == null)
                                        {
                                            TempFieldCollection.m_Alias = TempFieldNode.SelectSingleNode("FIELDNAME").InnerText;
                                        }
                                        else
                                        {
                                            TempFieldCollection.m_Alias = AliasNode.InnerText;
                                        }
                                        // A selected key goes first and is sorted ascending;
                                        // IsPrimaryKeyExist prevents the key from being added
                                        // again below.
                                        if (TempFieldNode.SelectSingleNode("ISPRIMARYKEY").InnerText.ToUpper() == "TRUE")
                                        {
                                            IsPrimaryKeyExist = true;
                                            TempFieldCollection.m_IsSortRequested = true;
                                            TempFieldCollection.m_SortType = "ASC";
                                            TempFieldCollection.m_IsPrimaryKey = true;
                                            HierarchyObj.FieldCollectionList.Insert(0, TempFieldCollection);
                                        }
                                        else
                                        {
                                            HierarchyObj.FieldCollectionList.Add(TempFieldCollection);
                                        }
                                    }
                                    else
                                    {
                                        if (!NSearchCommonObj.IsFileBinderFieldsFetched)
                                        {
                                            OMErrorObj_Temp = GetBinderandFileFields();
                                            NSearchCommonObj.IsFileBinderFieldsFetched = true;
                                        }

                                        FieldCollection TempFieldCollection = new FieldCollection();
                                        TempFieldCollection.m_SchemaID = TempFieldNode.SelectSingleNode("SCHEMAID").InnerText;
                                        TempFieldCollection.m_FieldName = TempFieldNode.SelectSingleNode("FIELDNAME").InnerText;
                                        TempFieldCollection.m_FieldDataType = TempFieldNode.SelectSingleNode("FIELDTYPE").InnerText;
                                        
                                        if (TempFieldNode.SelectSingleNode("ISPRIMARYKEY").InnerText.ToUpper() == "TRUE")
                                        {
                                            TempFieldCollection.m_IsSortRequested = true;
                                            TempFieldCollection.m_SortType = "ASC";
                                            TempFieldCollection.m_IsPrimaryKey = true;
                                            IsPrimaryKeyExist = true;
                                        }


                                        
                                        // FileRequired and TransferMode come from attributes on
                                        // the expression's FIELDNAME element, and a YES turns on
                                        // file retrieval for the whole request. Without
                                        // FileRequired, the field defaults to No and Synchronous;
                                        // XML fields get neither value.
                                        if (FieldType.ToUpper() == "FILE" || FieldType.ToUpper() == "BINDER")
                                        {
                                            ExpressionFilerequiredNode = TempExpression.SelectSingleNode("FIELDNAME").Attributes.GetNamedItem("FileRequired");
                                            if (ExpressionFilerequiredNode != null)
                                            {
                                                if (ExpressionFilerequiredNode.InnerText.ToUpper() == "YES")
                                                {
                                                    NSearchCommonObj.IsFileSystemRequired = true;
                                                }

                                                
                                                TempFieldCollection.m_IsFileRequired = ExpressionFilerequiredNode.InnerText;

                                                ExpressionTransferModeNode = TempExpression.SelectSingleNode("FIELDNAME").Attributes.GetNamedItem("TransferMode");
                                                if (ExpressionTransferModeNode != null)
                                                {
                                                    TempFieldCollection.m_TransferMode = ExpressionTransferModeNode.InnerText;
                                                }
                                                else
                                                {
                                                    TempFieldCollection.m_TransferMode = "Synchronous";
                                                }
                                            }
                                            else
                                            {                                                
                                                // default behaviour
                                                TempFieldCollection.m_IsFileRequired = "No";
                                                TempFieldCollection.m_TransferMode = "Synchronous";
                                            }
                                        }

                                        TempFieldCollection.m_Alias = TempFieldNode.SelectSingleNode("FIELDNAME").InnerText;
                                        TempFieldCollection.m_IsHidden = false;
                                        HierarchyObj.CustomFieldCollectionList.Add(TempFieldCollection);
                                    }
                                }
                            }
                        }

                        // If no selected field was the key, the type's key field (ISPRIMARYKEY
                        // text exactly TRUE) is inserted first and sorted ascending.
                        if (!IsPrimaryKeyExist)
                        {
                            PrimaryKeyNode = ObjectTypeNode.SelectSingleNode("FIELDCOLLECTION/FIELD[ISPRIMARYKEY/text()='TRUE']");
                            if (PrimaryKeyNode != null)
                            {
                                //insert primary key of the object as first element in select list
                                FieldCollection TempFieldCollection = new FieldCollection();
                                TempFieldCollection.m_SchemaID = PrimaryKeyNode.SelectSingleNode("SCHEMAID").InnerText;
                                TempFieldCollection.m_FieldName = PrimaryKeyNode.SelectSingleNode("FIELDNAME").InnerText;
                                TempFieldCollection.m_FieldDataType = PrimaryKeyNode.SelectSingleNode("FIELDTYPE").InnerText;

                                TempFieldCollection.m_IsPrimaryKey = true;
                                TempFieldCollection.m_IsSortRequested = true;
                                TempFieldCollection.m_SortType = "ASC";
                                TempFieldCollection.m_Alias = PrimaryKeyNode.SelectSingleNode("FIELDNAME").InnerText;
                                TempFieldCollection.m_IsHidden = false;
                                HierarchyObj.FieldCollectionList.Insert(0, TempFieldCollection);
                            }
                        }
                    }
                }
                else
                {
                    // Pseudo node: finds its parent by tag and shares the parent's custom field
                    // list object, so both nodes see the same entries.
                    foreach (HierarchyObject TempHierarchyObj in NSearchCommonObj.HierarchyObjectList)
                    {
                        if (TempHierarchyObj.m_TagID == HierarchyObj.m_ParentID)
                        {
                            ParentHierarchyObj = TempHierarchyObj;
                            break;
                        }
                    }

                    if (ParentHierarchyObj != null && ParentHierarchyObj.CustomFieldCollectionList.Count > 0)
                    {
                        HierarchyObj.CustomFieldCollectionList = ParentHierarchyObj.CustomFieldCollectionList;
                    }
                }

                // Passes on the last helper result held in OMErrorObj_Temp, whether from the facet
                // lookup, the search builders or the field-list load.
                OMErrorObj = OMErrorObj_Temp;
            }

            catch (Exception exc)
            {
                OMErrorObj = new OMError(OMErrorCodes.OM_ERROR_60, "Exception in PrepareFieldList",
                                              OMErrorObjectType.EXCEPTION, "", OMErrorType.COMMON, exc, "");
                ExceptionTracing.LogError(this.TenantName, OMErrorObj);
            }

            return OMErrorObj;
        }

        /// <summary>
        /// Adds one AggregateAttributes per AGGREGATEFUNCTION under SELECTLIST. FUNCTIONNAME and
        /// EXPRESSION are required, the alias defaults to the expression text, and DISTINCT must be
        /// boolean text. The relationship comes from an element named exactly REALTIONSHIPNAME.
        /// Each aggregate counts toward the node's column total.
        /// </summary>
        private OMError PrepareAggregateFunctionList(XmlNode SelectListNode, ref HierarchyObject HierarchyObj)
        {
            OMError OMErrorObj = null;
            OMError OMErrorObj_Temp = null;
            XmlNodeList SelectionFunctionNodeList = null;
            XmlNode SelectFunctionNode = null;
            XmlNode FunctionNode = null;
            XmlNode FieldNode = null;
            XmlNode AliasNode = null;
            XmlNode DistinctNode = null;
            XmlNode RelationShipNode = null;
            AggregateAttributes AttributesObj = null;

            try
            {
                if (SelectListNode != null)
                {
                    SelectionFunctionNodeList = SelectListNode.SelectNodes("AGGREGATEFUNCTION");
                    if (SelectionFunctionNodeList != null)
                    {
                        foreach (XmlNode SelectFunctionNode1 in SelectionFunctionNodeList)
                        {
                            AttributesObj = new AggregateAttributes();
                            AttributesObj.m_FunctionName = SelectFunctionNode1.SelectSingleNode("FUNCTIONNAME").InnerText;
                            AttributesObj.m_FieldName = SelectFunctionNode1.SelectSingleNode("EXPRESSION").InnerText;

                            AliasNode = SelectFunctionNode1.SelectSingleNode("ALIAS");
                            if (AliasNode == null)
                            {
                                AttributesObj.m_Alias = SelectFunctionNode1.SelectSingleNode("EXPRESSION").InnerText;
                            }
                            else
                            {
                                AttributesObj.m_Alias = AliasNode.InnerText;
                            }

                            DistinctNode = SelectFunctionNode1.SelectSingleNode("DISTINCT");
                            if (DistinctNode != null)
                            {
                                AttributesObj.m_IsDistinct = Convert.ToBoolean(DistinctNode.InnerText);
                            }

                            RelationShipNode = SelectFunctionNode1.SelectSingleNode("REALTIONSHIPNAME");
                            if (RelationShipNode != null)
                            {
                                AttributesObj.m_RelationshipName = RelationShipNode.InnerText;
                            }

                            HierarchyObj.AggregateAttrList.Add(AttributesObj);

                        }
                    }

                }

            }
            catch (Exception exc)
            {
                OMErrorObj = new OMError(OMErrorCodes.OM_ERROR_60, "Exception in PrepareAggregateFunctionList",
                                              OMErrorObjectType.EXCEPTION, "", OMErrorType.COMMON, exc, "");

                ExceptionTracing.LogError(this.TenantName, OMErrorObj);

            }
            return OMErrorObj;
        }

        /// <summary>
        /// Copies the text of each GROUPBYLIST/EXPRESSIONLIST/EXPRESSION into the node's group-by
        /// list in document order; when there are none, the list is unchanged.
        /// </summary>
        private OMError PrepareGroupByList(XmlNode GroupListNode, ref HierarchyObject HierarchyObj)
        {
            OMError OMErrorObj = null;
            OMError OMErrorObj_Temp = null;
            XmlNodeList GroupByListNode = null;
            GroupByExpression GroupByExpressionObj = null;


            try
            {
                GroupByListNode = GroupListNode.SelectNodes("EXPRESSIONLIST/EXPRESSION");

                foreach (XmlNode GroupByExpressionNode in GroupByListNode)
                {
                    GroupByExpressionObj = new GroupByExpression();
                    GroupByExpressionObj.Expression = GroupByExpressionNode.InnerText;
                    HierarchyObj.GroupByExpressionList.Add(GroupByExpressionObj);
                }
            }
            catch (Exception exc)
            {
                OMErrorObj = new OMError(OMErrorCodes.OM_ERROR_60, "Exception in PrepareGroupByList",
                                              OMErrorObjectType.EXCEPTION, "", OMErrorType.COMMON, exc, "");

                ExceptionTracing.LogError(this.TenantName, OMErrorObj);

            }
            return OMErrorObj;
        }

        /// <summary>
        /// Expands a node's XML element with one RELATIONSHIP child per entry in
        /// m_RelatedFacetTypes and returns the same element through NewRelationshipNode. Each child
        /// is named after its facet relationship and carries a SEARCHEDFACETLEVEL one above its
        /// parent's. It also gets FileRequired YES when the node requires files and searches all
        /// facets. Without facet types, the element comes back unchanged.
        /// </summary>
        private OMError GetAssociatedFacetTypes(HierarchyObject Hierarchyobj, XmlNode RelationshipNode, ref XmlNode NewRelationshipNode)
        {
            OMError OMErrorObj = null;
            XmlElement TempRelationshipNodeAsElement = null;
            XmlAttribute FileAttribute = null;
            XmlAttribute ObjectAttribute = null;
            XmlElement TempAttributeNode = null;
            int SearchFacetLevel = 1;

            string SearchFacetLevelAttribute = null;
            try
            {


                if (Hierarchyobj.m_RelatedFacetTypes != null)
                {
                    NewRelationshipNode = RelationshipNode;
                    SearchFacetLevelAttribute = ((XmlElement)NewRelationshipNode).GetAttribute("SEARCHEDFACETLEVEL");
                    // The level is the parent's level plus 1, or 1 when the attribute is missing;
                    // non-numeric text throws into the catch.
                    if (!string.IsNullOrEmpty(SearchFacetLevelAttribute))
                    {
                        SearchFacetLevel = int.Parse(SearchFacetLevelAttribute) + 1;
                    }

                    foreach (DictionaryEntry RelatedFacetType in Hierarchyobj.m_RelatedFacetTypes)
                    {
                        TempRelationshipNodeAsElement = NSearchCommonObj.InputXMLDocument.CreateElement("RELATIONSHIP");
                        ObjectAttribute = NSearchCommonObj.InputXMLDocument.CreateAttribute("NAME");
                        ObjectAttribute.InnerText = RelatedFacetType.Key.ToString();
                        TempRelationshipNodeAsElement.Attributes.Append(ObjectAttribute);

                        if (Hierarchyobj.m_IsFileRequired && Hierarchyobj.m_IsSearchAllFacets)
                        {
                            FileAttribute = NSearchCommonObj.InputXMLDocument.CreateAttribute("FileRequired");
                            FileAttribute.InnerText = "YES";
                            TempRelationshipNodeAsElement.Attributes.Append(FileAttribute);
                        }

                        TempRelationshipNodeAsElement.SetAttribute("SEARCHEDFACETLEVEL", SearchFacetLevel.ToString());
                        
                        // Only first-level children get their own SEARCHALLFACETS, so expansion
                        // stops one level down. Example: a root with facets gains level-1 children
                        // with SEARCHALLFACETS TRUE. When ProcessRelationships expands those
                        // children, their own children get level 2 and no flag, so expansion goes
                        // no further.
                        if (SearchFacetLevel < 2 && Hierarchyobj.m_IsSearchAllFacets)
                        {
                            TempAttributeNode = NSearchCommonObj.InputXMLDocument.CreateElement("SEARCHALLFACETS");
                            TempAttributeNode.InnerText = "TRUE";
                            TempRelationshipNodeAsElement.AppendChild(TempAttributeNode);
                        }

                        // The element is changed in place, so ProcessRelationships sees the new
                        // children when it selects RELATIONSHIP nodes.
                        NewRelationshipNode.AppendChild(TempRelationshipNodeAsElement);

                    }
                }
                else
                {
                    NewRelationshipNode = RelationshipNode;
                }
            }

            catch (Exception exc)
            {
                OMErrorObj = new OMError(OMErrorCodes.OM_ERROR_60, "Exception in GetAssociatedFacetTypes",
                                              OMErrorObjectType.EXCEPTION, "", OMErrorType.COMMON, exc, "");

                ExceptionTracing.LogError(this.TenantName, OMErrorObj);

            }
            return OMErrorObj;
        }
    
        /// <summary>
        /// Reads the relationship types whose container is this node's type and whose contained
        /// kind is FACET. It stores them in m_RelatedFacetTypes as relationship name mapped to
        /// contained type ID, and an empty object kind is treated as ENTITY. A read error is
        /// returned; an empty result leaves m_RelatedFacetTypes unchanged.
        /// </summary>
        private OMError GetAssociatedFacetTypes(HierarchyObject Hierarchyobj)
        {
            OMError OMErrorObj = null;
            RelationshipType RelationshipTypeObj;

            string ReadDetails = null;
            string FacetTypeID = null;

            XPathDocument XMLPathDocObj = null;
            XPathNavigator XMLPathNavigator = null;
            XPathNodeIterator XMLPathNodeIterator = null;
            string RelationshipName = null;

            try
            {
                RelationshipTypeObj = new RelationshipType(OMDataManager);
                if (string.IsNullOrEmpty(Hierarchyobj.m_ObjectType))
                {
                    OMErrorObj = RelationshipTypeObj.ReadAllByContainerType(Hierarchyobj.m_ObjectTypeID, "ENTITY", "FACET", ref ReadDetails);
                }
                else
                {
                    OMErrorObj = RelationshipTypeObj.ReadAllByContainerType(Hierarchyobj.m_ObjectTypeID, Hierarchyobj.m_ObjectType.ToUpper(), "FACET", ref ReadDetails);
                }

                if (OMErrorObj != null)
                {
                    return OMErrorObj;
                }

                if (ReadDetails != null && ReadDetails != "")
                {
                    // A SortedList keeps its keys sorted, so facet children and facet sub-queries
                    // follow key order rather than read order. A duplicate relationship name makes
                    // Add throw, and the method returns OM_ERROR_60.
                    Hierarchyobj.m_RelatedFacetTypes = new SortedList();

                    XMLPathDocObj = new XPathDocument(new StringReader(ReadDetails));
                    XMLPathNavigator = XMLPathDocObj.CreateNavigator();

                    XMLPathNodeIterator = XMLPathNavigator.Select("RELATIONSHIPTYPECOLLECTION/RELATIONSHIPTYPE");
                    while (XMLPathNodeIterator.MoveNext())
                    {
                        // RELATIONSHIPNAME and CONTAINSTYPEID are required in each entry; if one
                        // is missing, SelectSingleNode returns null and reading Value throws.
                        RelationshipName = XMLPathNodeIterator.Current.SelectSingleNode("RELATIONSHIPNAME").Value;
                        FacetTypeID = XMLPathNodeIterator.Current.SelectSingleNode("CONTAINSTYPEID").Value;
                        Hierarchyobj.m_RelatedFacetTypes.Add(RelationshipName, FacetTypeID);
                    }
                }
            }

            catch (Exception exc)
            {
                OMErrorObj = new OMError(OMErrorCodes.OM_ERROR_60, "Exception in GetAssociatedFacetTypes",
                                              OMErrorObjectType.EXCEPTION, "", OMErrorType.COMMON, exc, "");

                ExceptionTracing.LogError(this.TenantName, OMErrorObj);
            }

            return OMErrorObj;
        }

        /// <summary>
        /// This method will execute SQL statements for ODBC
        /// </summary>
        /// <param name="DynamicSQL"></param>
        /// <returns></returns>
        private OMError ExecuteDynamicSQL(String DynamicSQL, String ConnectionString, NSearchCommon NSearchCommonObj, ref String OutputSearchResult)
        {
            // Runs one statement through the provider and merges XML field values into the result.
            // Then, when any node required files, FileSystemManager adds file data to
            // OutputSearchResult. On any error, OutputSearchResult is set to null.
            string TempOutputSearchResult = null;
            OMError OMErrorObj = null;
            StringCollection FSFieldSchemaIDs = null, MetaDatSchemaIDs = null;
            FileSystemManager ObjFileManager = null;
            try
            {
                // On a provider error, OutputSearchResult is cleared and the error is returned as
                // is.
                OMErrorObj = OMDataManager.DataProvider.ExecuteDynamicSQL(DynamicSQL, ConnectionString, NSearchCommonObj, ref TempOutputSearchResult);
                if (OMErrorObj != null)
                {
                    OutputSearchResult = null;
                    return OMErrorObj;
                }

                if (!string.IsNullOrEmpty(TempOutputSearchResult))
                {
                    FormResultWithXMLData(TempOutputSearchResult, ref OutputSearchResult);
                }

                if (!string.IsNullOrEmpty(TempOutputSearchResult))
                {
                    FSFieldSchemaIDs = new StringCollection();
                    MetaDatSchemaIDs = new StringCollection();
                    foreach (HierarchyObject HierarchyObj_Temp in NSearchCommonObj.HierarchyObjectList)
                    {
                        foreach (FieldCollection FieldsColl in HierarchyObj_Temp.CustomFieldCollectionList)
                        {
                            // Only BINDER and FILE fields take part. Fields with FileRequired No
                            // are collected as metadata-only, and fields with Asynchronous
                            // transfer as background transfers; the two checks are independent, so
                            // a field can land in both sets.
                            if (FieldsColl.m_FieldDataType.ToUpper() == "BINDER" || FieldsColl.m_FieldDataType.ToUpper() == "FILE")
                            {
                                if (FieldsColl.m_IsFileRequired.ToUpper().Equals("NO"))
                                {
                                    MetaDatSchemaIDs.Add(FieldsColl.m_SchemaID);
                                }

                                if (FieldsColl.m_TransferMode.ToUpper().Equals("ASYNCHRONOUS"))
                                {
                                    FSFieldSchemaIDs.Add(FieldsColl.m_SchemaID);
                                }
                            }
                        }
                    }

                    if (NSearchCommonObj.IsFileSystemRequired)
                    {
                        try
                        {
                            // The manager receives the caller's transfer delegate and is closed in
                            // finally even if retrieval throws.
                            ObjFileManager = new FileSystemManager(NSearchCommonObj.UserID, NSearchCommonObj.TenantName, false, OMDataManager);
                            ObjFileManager.FileTransfer = this.m_delFileTransfer;
                            OMErrorObj = ObjFileManager.RetriveFileSystem(FSFieldSchemaIDs, MetaDatSchemaIDs, ref OutputSearchResult);
                        }
                        finally
                        {
                            if (ObjFileManager != null)
                            {
                                ObjFileManager.CloseDatabaseConnection();
                            }
                        }
                    }

                    if (OMErrorObj != null)
                    {
                        OutputSearchResult = null;
                    }
                }
            }
            catch (Exception exc)
            {
                OMErrorObj = new OMError(OMErrorCodes.OM_ERROR_60, "Exception in ExecuteDynamicSQL", OMErrorObjectType.EXCEPTION, "", OMErrorType.COMMON, exc, "");
                ExceptionTracing.LogError(this.TenantName, OMErrorObj);
            }

            return OMErrorObj;
        }

        private OMError ExecuteDynamicSQLs(List<string> DynamicSQLs, Dictionary<String, String> ConnectionStrings, NSearchCommon NSearchCommonObj, ref List<string> OutputResults)
        {
            // Variant for a list of statements. Each non-empty provider result is merged with XML
            // field values and, when needed, file data, then appended to OutputResults; empty
            // results are skipped. The first file-retrieval error stops the loop and is returned.
            string TempOutputSearchResult = null;
            List<string> TempresultList = new List<string>();
            OMError OMErrorObj = null;
            StringCollection FSFieldSchemaIDs = null, MetaDatSchemaIDs = null;
            FileSystemManager ObjFileManager = null;
            try
            {
                OMErrorObj = OMDataManager.DataProvider.ExecuteDynamicSQLs(DynamicSQLs, ConnectionStrings, NSearchCommonObj, ref TempresultList);
                if (OMErrorObj != null)
                {
                    TempOutputSearchResult = null;
                    return OMErrorObj;
                }

                foreach (String TempSearchResult in TempresultList)
                {
                    if (!string.IsNullOrEmpty(TempSearchResult))
                    {
                        FormResultWithXMLData(TempSearchResult, ref TempOutputSearchResult);
                    }

                    if (!string.IsNullOrEmpty(TempSearchResult))
                    {
                        FSFieldSchemaIDs = new StringCollection();
                        MetaDatSchemaIDs = new StringCollection();
                        foreach (HierarchyObject HierarchyObj_Temp in NSearchCommonObj.HierarchyObjectList)
                        {
                            foreach (FieldCollection FieldsColl in HierarchyObj_Temp.CustomFieldCollectionList)
                            {
                                if (FieldsColl.m_FieldDataType.ToUpper() == "BINDER" || FieldsColl.m_FieldDataType.ToUpper() == "FILE")
                                {
                                    if (FieldsColl.m_IsFileRequired.ToUpper().Equals("NO"))
                                    {
                                        MetaDatSchemaIDs.Add(FieldsColl.m_SchemaID);
                                    }

                                    if (FieldsColl.m_TransferMode.ToUpper().Equals("ASYNCHRONOUS"))
                                    {
                                        FSFieldSchemaIDs.Add(FieldsColl.m_SchemaID);
                                    }
                                }
                            }
                        }

                        if (NSearchCommonObj.IsFileSystemRequired)
                        {
                            try
                            {
                                ObjFileManager = new FileSystemManager(NSearchCommonObj.UserID, NSearchCommonObj.TenantName, false, OMDataManager);

                                ObjFileManager.FileTransfer = this.m_delFileTransfer;
                                OMErrorObj = ObjFileManager.RetriveFileSystem(FSFieldSchemaIDs, MetaDatSchemaIDs, ref TempOutputSearchResult);
                            }
                            finally
                            {
                                if (ObjFileManager != null)
                                {
                                    ObjFileManager.CloseDatabaseConnection();
                                }
                            }
                        }

                        if (OMErrorObj != null)
                        {
                            TempOutputSearchResult = null;
                            return OMErrorObj;
                        }
                        else
                        {
                            OutputResults.Add(TempOutputSearchResult);
                            // Reset before the next result is processed.
                            TempOutputSearchResult = null;
                        }
                    }
                }
            }
            catch (Exception exc)
            {
                OMErrorObj = new OMError(OMErrorCodes.OM_ERROR_60, "Exception in ExecuteDynamicSQLs", OMErrorObjectType.EXCEPTION, "", OMErrorType.COMMON, exc, "");
                ExceptionTracing.LogError(this.TenantName, OMErrorObj);
            }

            return OMErrorObj;
        }

        private OMError ExecuteDynamicSQLsEx(List<string> DynamicSQLs, Dictionary<String, String> ConnectionStrings, NSearchCommon NSearchCommonObj, ref List<string> OutputResults)
        {
            // Used by the XML branch. It follows ExecuteDynamicSQLs but calls the provider's Ex
            // method and also stops on a merge error from FormResultWithXMLData. OutputResults
            // gets one entry per non-empty provider result, in provider order.
            string TempOutputSearchResult = null;
            List<string> TempresultList = new List<string>();
            OMError OMErrorObj = null;
            StringCollection FSFieldSchemaIDs = null, MetaDatSchemaIDs = null;
            FileSystemManager ObjFileManager = null;
            try
            {
                OMErrorObj = OMDataManager.DataProvider.ExecuteDynamicSQLsEx(DynamicSQLs, ConnectionStrings, NSearchCommonObj, ref TempresultList);
                if (OMErrorObj != null)
                {
                    TempOutputSearchResult = null;
                    return OMErrorObj;
                }

                foreach (String TempSearchResult in TempresultList)
                {
                    if (!string.IsNullOrEmpty(TempSearchResult))
                    {
                        OMErrorObj = FormResultWithXMLData(TempSearchResult, ref TempOutputSearchResult);
                        if (OMErrorObj != null)
                        {
                            return OMErrorObj;
                        }
                    }

                    if (!string.IsNullOrEmpty(TempSearchResult))
                    {
                        // The schema ID sets are rebuilt for each result from the same node lists,
                        // so every result gets the same file-field selection.
                        FSFieldSchemaIDs = new StringCollection();
                        MetaDatSchemaIDs = new StringCollection();
                        foreach (HierarchyObject HierarchyObj_Temp in NSearchCommonObj.HierarchyObjectList)
                        {
                            foreach (FieldCollection FieldsColl in HierarchyObj_Temp.CustomFieldCollectionList)
                            {
                                if (FieldsColl.m_FieldDataType.ToUpper() == "BINDER" || FieldsColl.m_FieldDataType.ToUpper() == "FILE")
                                {
                                    if (FieldsColl.m_IsFileRequired.ToUpper().Equals("NO"))
                                    {
                                        MetaDatSchemaIDs.Add(FieldsColl.m_SchemaID);
                                    }

                                    if (FieldsColl.m_TransferMode.ToUpper().Equals("ASYNCHRONOUS"))
                                    {
                                        FSFieldSchemaIDs.Add(FieldsColl.m_SchemaID);
                                    }
                                }
                            }
                        }

                        if (NSearchCommonObj.IsFileSystemRequired)
                        {
                            try
                            {
                                ObjFileManager = new FileSystemManager(NSearchCommonObj.UserID, NSearchCommonObj.TenantName, false, OMDataManager);

                                ObjFileManager.FileTransfer = this.m_delFileTransfer;
                                OMErrorObj = ObjFileManager.RetriveFileSystem(FSFieldSchemaIDs, MetaDatSchemaIDs, ref TempOutputSearchResult);
                            }
                            finally
                            {
                                if (ObjFileManager != null)
                                {
                                    ObjFileManager.CloseDatabaseConnection();
                                }
                            }
                        }

                        if (OMErrorObj != null)
                        {
                            TempOutputSearchResult = null;
                            return OMErrorObj;
                        }
                        else
                        {
                            OutputResults.Add(TempOutputSearchResult);
                            TempOutputSearchResult = null;
                        }
                    }
                }
            }
            catch (Exception exc)
            {
                OMErrorObj = new OMError(OMErrorCodes.OM_ERROR_60, "Exception in ExecuteDynamicSQLs", OMErrorObjectType.EXCEPTION, "", OMErrorType.COMMON, exc, "");
                ExceptionTracing.LogError(this.TenantName, OMErrorObj);
            }

            return OMErrorObj;
        }

        private OMError ExecuteDynamicSQLsEx_Scalar(string DynamicSQL, String ConnectionString, NSearchCommon NSearchCommonObj, ref DataSet DS_Result)
        {
            // Thin wrapper over the provider's scalar execution, which fills DS_Result.
            // NSearchCommonObj is not passed on, and exceptions are logged as OM_ERROR_60.
            OMError OMErrorObj = null;
            
            try
            {
                OMErrorObj = OMDataManager.DataProvider.ExecuteDynamicSQL_Scalar(DynamicSQL, ConnectionString, ref DS_Result);

                if (OMErrorObj != null)
                {                    
                    return OMErrorObj;
                }
            }
            catch (Exception exc)
            {
                OMErrorObj = new OMError(OMErrorCodes.OM_ERROR_60, "Exception in ExecuteDynamicSQLsEx_Scalar", OMErrorObjectType.EXCEPTION, "", OMErrorType.COMMON, exc, "");
                ExceptionTracing.LogError(this.TenantName, OMErrorObj);
            }

            return OMErrorObj;
        }

        private OMError ExecutePagingDynamicSQL(string DynamicSQL, String ConnectionString, NSearchCommon NSearchCommonObj, ref String OutputSearchResult)
        {
            // Same steps as ExecuteDynamicSQL, except that the statement runs through the
            // provider's paging execution.
            string TempOutputSearchResult = null;
            OMError OMErrorObj = null;
            StringCollection FSFieldSchemaIDs = null, MetaDatSchemaIDs = null;
            FileSystemManager ObjFileManager = null;
            try
            {
                OMErrorObj = OMDataManager.DataProvider.ExecutePagingDynamicSQL(DynamicSQL, ConnectionString, NSearchCommonObj, ref TempOutputSearchResult);
                if (OMErrorObj != null)
                {
                    OutputSearchResult = null;
                    return OMErrorObj;
                }

                if (!string.IsNullOrEmpty(TempOutputSearchResult))
                {
                    FormResultWithXMLData(TempOutputSearchResult, ref OutputSearchResult);
                }

                if (!string.IsNullOrEmpty(TempOutputSearchResult))
                {
                    FSFieldSchemaIDs = new StringCollection();
                    MetaDatSchemaIDs = new StringCollection();
                    foreach (HierarchyObject HierarchyObj_Temp in NSearchCommonObj.HierarchyObjectList)
                    {
                        foreach (FieldCollection FieldsColl in HierarchyObj_Temp.CustomFieldCollectionList)
                        {
                            if (FieldsColl.m_FieldDataType.ToUpper() == "BINDER" || FieldsColl.m_FieldDataType.ToUpper() == "FILE")
                            {
                                if (FieldsColl.m_IsFileRequired.ToUpper().Equals("NO"))
                                {
                                    MetaDatSchemaIDs.Add(FieldsColl.m_SchemaID);
                                }

                                if (FieldsColl.m_TransferMode.ToUpper().Equals("ASYNCHRONOUS"))
                                {
                                    FSFieldSchemaIDs.Add(FieldsColl.m_SchemaID);
                                }
                            }
                        }
                    }

                    if (NSearchCommonObj.IsFileSystemRequired)
                    {
                        try
                        {
                            ObjFileManager = new FileSystemManager(NSearchCommonObj.UserID, NSearchCommonObj.TenantName, false, OMDataManager);

                            ObjFileManager.FileTransfer = this.m_delFileTransfer;
                            OMErrorObj = ObjFileManager.RetriveFileSystem(FSFieldSchemaIDs, MetaDatSchemaIDs, ref OutputSearchResult);
                        }
                        finally
                        {
                            if (ObjFileManager != null)
                            {
                                ObjFileManager.CloseDatabaseConnection();
                            }
                        }
                    }

                    if (OMErrorObj != null)
                    {
                        OutputSearchResult = null;
                    }
                }
            }

            catch (Exception exc)
            {
                OMErrorObj = new OMError(OMErrorCodes.OM_ERROR_60, "Exception in ExecutePagingDynamicSQL",
                                              OMErrorObjectType.EXCEPTION, "", OMErrorType.COMMON, exc, "");
                ExceptionTracing.LogError(this.TenantName, OMErrorObj);
            }



            return OMErrorObj;
        }


        /// <summary>
        /// Builds the simple-search SQL for a node. The search string is parsed and converted to
        /// postfix, a QueryBuilder prepares a dummy query from it, and the provider turns that into
        /// SQL against the type definition, which is appended to SimpleSearchQueryBuilder. With
        /// m_IsSearch_In_All_Facets and related facet types, one sub-facet query per facet type is
        /// appended, each padded with spaces. A string the parser marks invalid yields null and an
        /// empty builder.
        /// </summary>
        private OMError PrepareSimpleSearchQuery(HierarchyObject HierarchyObj, ref XmlNode ObjectTypeNode, ref StringBuilder SimpleSearchQueryBuilder)
        {

            QueryBuilder QueryBuilderObj = null;
            SearchUtils Searchutil = null;
            OMError OMErrorObj = null;
            OMError OMErrorObj_Temp = null;
            string DummyFieldSQLs = null;
            Parser ParserObj = null;

            XmlNode FSTypeNode = null;

            try
            {

                ParserObj = new Parser();
                OMErrorObj_Temp = ParserObj.ParseString(HierarchyObj.m_SimpleSearchString);

                if (OMErrorObj_Temp != null)
                {
                    // Parser errors are rewrapped as OM_ERROR_60, keeping the message, type and
                    // exception.
                    OMErrorObj = new OMError(OMErrorCodes.OM_ERROR_60, OMErrorObj_Temp.ErrorMessage, OMErrorObj_Temp.ObjectType, OMErrorObj_Temp.ObjectTypeName, OMErrorObj_Temp.ErrorType, OMErrorObj_Temp.ExceptionObject, OMErrorObj_Temp.ErrorXML);
                    return OMErrorObj;
                }

                if (ParserObj.IsValid)
                {

                    OMErrorObj_Temp = ParserObj.PostFix();
                    if (OMErrorObj_Temp != null)
                    {
                        OMErrorObj = new OMError(OMErrorCodes.OM_ERROR_60, OMErrorObj_Temp.ErrorMessage, OMErrorObj_Temp.ObjectType, OMErrorObj_Temp.ObjectTypeName, OMErrorObj_Temp.ErrorType, OMErrorObj_Temp.ExceptionObject, OMErrorObj_Temp.ErrorXML);
                        return OMErrorObj;
                    }
                    QueryBuilderObj = new QueryBuilder(this.UserID, this.CurrentLanguage, this.TenantName, OMDataManager);

                    QueryBuilderObj.m_PostFixString = ParserObj.PostFixString;

                    // Passed as the text True or False, from bool.ToString.
                    QueryBuilderObj.m_IsCaseSensitive = HierarchyObj.m_IsSimpleSearchCaseSensitive.ToString();

                    OMErrorObj_Temp = QueryBuilderObj.PrepareDummyQuery(ParserObj.PostFixString, "");

                    if (OMErrorObj_Temp != null)
                    {
                        return OMErrorObj_Temp;

                    }

                    OMErrorObj_Temp = OMDataManager.DataProvider.SearchTargetObjectForQueryString(ObjectTypeNode, QueryBuilderObj.m_DummyQuery, QueryBuilderObj.m_DummyFieldname, ref DummyFieldSQLs);
                    if (OMErrorObj_Temp != null)
                    {
                        return (OMErrorObj_Temp);
                    }

                    if (!string.IsNullOrEmpty(DummyFieldSQLs))
                    {
                        SimpleSearchQueryBuilder.Append(DummyFieldSQLs);
                    }

                    if (HierarchyObj.m_IsSearch_In_All_Facets)
                    {
                        Searchutil = new SearchUtils(this.OMDataManager);
                        if (HierarchyObj.m_RelatedFacetTypes != null && HierarchyObj.m_RelatedFacetTypes.Count >0)
                        {
                            foreach (DictionaryEntry FacetType in HierarchyObj.m_RelatedFacetTypes)
                            {
                                // Facet values hold the contained type ID as text, as stored by
                                // GetAssociatedFacetTypes; the facet's type definition is read by
                                // that ID.
                                OMErrorObj_Temp = Searchutil.ReadObjectTypeByID("FACET", Convert.ToUInt64(FacetType.Value.ToString())
                                                                                    , ref FSTypeNode);
                                if (OMErrorObj_Temp != null)
                                {
                                    return (OMErrorObj_Temp);
                                }

                                // Cleared so that a provider returning nothing does not append the
                                // previous facet's SQL again.
                                DummyFieldSQLs = null;
                                OMErrorObj_Temp = OMDataManager.DataProvider.SearchSubFacetsForQueryString(FSTypeNode, HierarchyObj.m_ObjectType, HierarchyObj.m_ObjectTypeID, QueryBuilderObj.m_DummyQuery
                                                                                                    , QueryBuilderObj.m_DummyFieldname, HierarchyObj.m_SimpleSearchString, ref DummyFieldSQLs);
                                if (OMErrorObj_Temp != null)
                                {
                                    return (OMErrorObj_Temp);
                                }

                                if (!string.IsNullOrEmpty(DummyFieldSQLs))
                                {
                                    SimpleSearchQueryBuilder.AppendFormat(" {0} ", DummyFieldSQLs);
                                }
                            }
                        }
                    }
                }

                // Success, including the case where the parser found the string invalid.
                return null;
            }
            catch (Exception exc)
            {
                OMErrorObj = new OMError(OMErrorCodes.OM_ERROR_60, "Exception in processing search query",
                                              OMErrorObjectType.EXCEPTION, "", OMErrorType.COMMON, exc, "");

                ExceptionTracing.LogError(this.TenantName, OMErrorObj);
                return OMErrorObj;
            }

        }

        /// <summary>
        /// Loads the field lists of the ALFS_BINDER, ALFS_FILE and ALFS_ASSOFILEBINDER schemas into
        /// NSearchCommonObj and adds FIELDNAME as a STRING field to the first two. Callers set
        /// IsFileBinderFieldsFetched afterwards, so this runs once per request.
        /// </summary>
        private OMError GetBinderandFileFields()
        {
            OMError OMErrorObj = null;
            OMError OMErrorObj_Temp = null;

            QueryBuilder QueryBuilderObj = null;
            try
            {
                QueryBuilderObj = new QueryBuilder(this.OMDataManager);

                NSearchCommonObj.m_BinderFields = new SortedList();
                NSearchCommonObj.m_FileFields = new SortedList();
                NSearchCommonObj.m_AssoFileBinderFields = new SortedList();

                //Get Binder's Fields
                NSearchCommonObj.m_BinderFields = QueryBuilderObj.GetListOfFieldsFromSchema("ALFS_BINDER");
                NSearchCommonObj.m_BinderFields.Add("FIELDNAME", "STRING");

                //Get File's fields
                NSearchCommonObj.m_FileFields = QueryBuilderObj.GetListOfFieldsFromSchema("ALFS_FILE");
                NSearchCommonObj.m_FileFields.Add("FIELDNAME", "STRING");

                //Get AssoFileBinders
                NSearchCommonObj.m_AssoFileBinderFields = QueryBuilderObj.GetListOfFieldsFromSchema("ALFS_ASSOFILEBINDER");

            }

            catch (Exception exc)
            {
                OMErrorObj = new OMError(OMErrorCodes.OM_ERROR_60, "Exception in GetBinderandFileFields",
                                              OMErrorObjectType.EXCEPTION, "", OMErrorType.COMMON, exc, "");
                ExceptionTracing.LogError(this.TenantName, OMErrorObj);
            }
            return OMErrorObj;
        }
        /// <summary>
        /// Returns the next value of the instance counter, which starts at 1000, so the first ID is
        /// 1001. The counter is never reset, so a second search on the same instance continues
        /// where the first stopped. The method always returns null.
        /// </summary>
        private OMError GetUniqueId(ref long UniqueID)
        {
            UniqueID = int_UniqueIDCount = int_UniqueIDCount + 1;
            return null;
        }

        /// <summary>
        /// Builds the user's group ID list in these steps: find the ID of the GROUP_MEMBERUSER
        /// relationship type, read the ALOM_ASSEMBLY rows where the user is the contained side, and
        /// wrap their CONTAINERID values in GROUPIDLIST XML. GroupHierarchy then expands that XML
        /// with ancestor groups, and the user ID is appended. Example: groups resolving to 4,7 for
        /// user 12 give 4,7,12; when no group XML is built, the result is just 12.
        /// </summary>
        private OMError GetGroupIDList(ref string GroupIDList, UInt64 LoggedInUserID)
        {
            OMError OMErrorObj_Temp = null;
            string GroupIDRelationship = null;

            XmlDocument XMLDocObj = null;
            XmlNodeList GroupIDNodeList = null;
            String GroupID = null;

            StringBuilder StringBuilderObj = null;
            XmlDocument XMLDocObj1 = null;
            string ReadDetails = null;
            string GroupRelationship_NodeText = null;

            try
            {
                // Cleared first; ReadAncestorHierarchy fills it when groups exist.
                GroupIDList = null;
                if (OMDataManager.TraceEnabled)
                {
                    StringBuilderObj = new StringBuilder();
                    StringBuilderObj.AppendFormat("Entered GetGroupIDList Method of Search ");
                    ExceptionTracing.TraceLog(StringBuilderObj.ToString(), "SEARCH", this.TenantName, System.DateTime.Now);
                }

                // Sets the filter RELATIONSHIPNAME = GROUP_MEMBERUSER on the provider ahead of the
                // relationship-type read.
                OMErrorObj_Temp = OMDataManager.DataProvider.AddClause("RELATIONSHIPNAME",
                                                        OMFieldDataType.STRING,
                                                        OMOperator.EqualTo,
                                                        "GROUP_MEMBERUSER",
                                                        OMConjunction.AND);

                if (OMErrorObj_Temp == null)
                {
                    OMErrorObj_Temp = OMDataManager.DataProvider.ReadRecord("RELATION",
                                                            "ALOM_RELATIONSHIPTYPES",
                                                            null, ref ReadDetails);
                    if (OMErrorObj_Temp == null)
                    {
                        if (ReadDetails != null && ReadDetails != "")
                        {
                            XMLDocObj1 = new XmlDocument();
                            XMLDocObj1.LoadXml(ReadDetails);
                            // The relationship type's ID comes from RELATION/RELATIONSHIPTYPEID;
                            // if the read returns nothing, it stays null.
                            GroupRelationship_NodeText = XMLDocObj1.SelectSingleNode("RELATION/RELATIONSHIPTYPEID").InnerText;
                        }
                    }
                }

                if (OMErrorObj_Temp != null)
                {
                    return OMErrorObj_Temp;
                }

                // Sets two clauses, the user as CONTAINSID and the membership relationship type,
                // ahead of the assembly read.
                OMErrorObj_Temp = OMDataManager.DataProvider.AddClause("CONTAINSID",
                                                           OMFieldDataType.NUMBER,
                                                           OMOperator.EqualTo,
                                                           LoggedInUserID.ToString(),
                                                           OMConjunction.NONE);

                if (OMErrorObj_Temp == null)
                {
                    OMErrorObj_Temp = OMDataManager.DataProvider.AddClause("RELATIONSHIPTYPEID",
                                                           OMFieldDataType.STRING,
                                                           OMOperator.EqualTo,
                                                           GroupRelationship_NodeText,
                                                           OMConjunction.AND);
                    if (OMErrorObj_Temp == null)
                    {
                        OMErrorObj_Temp = OMDataManager.DataProvider.ReadAllRecord("ASSEMBLY",
                                                                 "ALOM_ASSEMBLY",
                                                                 null, ref ReadDetails);
                        if (OMErrorObj_Temp == null)
                        {
                            if (OMErrorObj_Temp != null)
                            {
                                return OMErrorObj_Temp;
                            }

                            if (ReadDetails != null && ReadDetails != "")
                            {
                                XMLDocObj = new XmlDocument();
                                XMLDocObj.LoadXml(ReadDetails);

                                GroupIDNodeList = XMLDocObj.SelectNodes("ASSEMBLYCOLLECTION/ASSEMBLY");
                                if (GroupIDNodeList.Count == 0)
                                    return null;

                                // Each assembly row's CONTAINERID becomes a GROUPID element under
                                // GROUPIDLIST.
                                XmlNode GroupIDListNode = XMLDocObj.CreateElement("GROUPIDLIST");
                                foreach (XmlNode AssemblyNode in GroupIDNodeList)
                                {
                                    XmlNode GroupIDNode = XMLDocObj.CreateElement("GROUPID");
                                    GroupIDNode.InnerText = AssemblyNode.SelectSingleNode("CONTAINERID").InnerText;
                                    GroupIDListNode.AppendChild(GroupIDNode);
                                }
                                GroupIDRelationship = GroupIDListNode.OuterXml;

                            }

                        }
                    }

                }

                if (OMErrorObj_Temp != null)
                {
                    return OMErrorObj_Temp;
                }

                if (GroupIDRelationship != null && GroupIDRelationship != "")
                {
                    GroupHierarchy.GroupHierarchy GroupHierarchyObj = new GroupHierarchy.GroupHierarchy(OMDataManager);
                    // Expands the direct groups with their ancestor groups and writes the result
                    // into GroupIDList.
                    OMErrorObj_Temp = GroupHierarchyObj.ReadAncestorHierarchy(GroupIDRelationship, ref GroupIDList);

                    if (OMErrorObj_Temp != null)
                    {
                        return OMErrorObj_Temp;
                    }

                }

                // The user's own ID goes last, or stands alone when the ancestor read produced
                // nothing.
                if (string.IsNullOrEmpty(GroupIDList))
                {
                    GroupIDList = this.UserID.ToString();
                }

                else
                {
                    GroupIDList = GroupIDList + "," + this.UserID.ToString();
                }
                return null;
            }

            catch (Exception exc)
            {
                StringBuilderObj = new StringBuilder();
                StringBuilderObj.AppendFormat("private OMError GetGroupIDList(ref String GroupIDList");
                OMErrorObj_Temp = new OMError(OMErrorCodes.OM_ERROR_60, "Association Read Failed",
                                               OMErrorObjectType.EXCEPTION, "NamedHierarchy",
                                               OMErrorType.COMMON, exc, StringBuilderObj.ToString());

                return OMErrorObj_Temp;
            }
        }

        /// <summary>
        /// Merges stored XML field values into a provider result. The xsi namespace and nil markers
        /// are removed and the result is loaded. For each real node with XML custom fields, every
        /// result row of that node is found by XPath. The field value is loaded by type name, the
        /// row's key value and the field name, then appended to the row as a new element. Null or
        /// empty input returns OM_ERROR_62.
        /// </summary>
        private OMError FormResultWithXMLData(string SPOutputXML, ref String OutputSearchResult)
        {
            OMError OMErrorObj = null;
            OMError OMErrorObj_Temp = null;

            IXMLRepository IXMLRepositoryObj = null;
            XmlDocument XMLDocumentTemp = null;
            XmlNodeList TempNodeList = null;
            StringBuilder StringBuilderObj = null;
            ulong SchemaId = 0;
            string FieldType = null;
            string FieldValue = null;

            XmlElement NewElement = null;
            try
            {
                if (SPOutputXML != null && SPOutputXML != "")
                {
                    #region Self closing XML data issue
                    // Removes the xsi namespace declaration and the nil attributes, so nil
                    // elements load as plain empty elements without an undeclared prefix; this
                    // happens only when the declaration text is present.
                    if (SPOutputXML.IndexOf("xmlns:xsi=") >= 0)
                    {
                        SPOutputXML = SPOutputXML.Replace("xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\"", "");
                        if (SPOutputXML.IndexOf("xsi:nil=\"1\"") >= 0)
                        {
                            SPOutputXML = SPOutputXML.Replace("xsi:nil=\"1\"", "");
                        }
                        if (SPOutputXML.IndexOf("xsi:nil=\"true\"") >= 0)
                        {
                            SPOutputXML = SPOutputXML.Replace("xsi:nil=\"true\"", "");
                        }
                    }
                    #endregion

                    IXMLRepositoryObj = OMDataManager.XMLRepository;

                    XMLDocumentTemp = new XmlDocument();
                    XMLDocumentTemp.LoadXml(SPOutputXML);

                    StringBuilderObj = new StringBuilder();

                    // Field values are loaded through an XMLManager created for the tenant.
                    IXMLRepositoryObj = new XMLManager(this.TenantName);
                }
                else
                {
                    OMErrorObj = new OMError(OMErrorCodes.OM_ERROR_62, " Invalid Stored Procedure output XML",
                                              OMErrorObjectType.EXCEPTION, "",
                                              OMErrorType.VALIDATION, null, "");
                    return OMErrorObj;
                }
                foreach (HierarchyObject HierarchyObj in NSearchCommonObj.HierarchyObjectList)
                {
                    // Skips nodes whose relationship name contains FILESYSTEM, which includes the
                    // file-system pseudo nodes.
                    if (!(HierarchyObj.m_RelationshipName.Contains("FILESYSTEM")))
                    {
                        // Root rows sit at Collection/TypeName, for example
                        // CustomerCOLLECTION/Customer. The key is read from each row, and the new
                        // element uses the field's alias when one is set.
                        if (HierarchyObj.m_ParentID == 0)
                        {
                            foreach (FieldCollection CustomFieldCollection in HierarchyObj.CustomFieldCollectionList)
                            {
                                if (CustomFieldCollection.m_FieldDataType.ToUpper() == "XML")
                                {
                                    StringBuilderObj.Remove(0, StringBuilderObj.Length);
                                    StringBuilderObj.AppendFormat("{0}/{1}", HierarchyObj.m_CollectionName, HierarchyObj.m_ObjectTypeName);

                                    TempNodeList = XMLDocumentTemp.SelectNodes(StringBuilderObj.ToString());
                                    foreach (XmlNode Node in TempNodeList)
                                    {
                                        // The key must be a child of the row and numeric, because
                                        // Convert.ToUInt64 throws otherwise.
                                        SchemaId = Convert.ToUInt64(Node.SelectSingleNode(HierarchyObj.m_PrimaryKeyName).InnerText);

                                        OMErrorObj_Temp = IXMLRepositoryObj.Load(HierarchyObj.m_ObjectTypeName, SchemaId, CustomFieldCollection.m_FieldName, out FieldValue);
                                        if (CustomFieldCollection.m_Alias != null && CustomFieldCollection.m_Alias != "")
                                            NewElement = XMLDocumentTemp.CreateElement(CustomFieldCollection.m_Alias);
                                        else
                                            NewElement = XMLDocumentTemp.CreateElement(CustomFieldCollection.m_FieldName);
                                        if (FieldValue != null)
                                            NewElement.InnerXml = FieldValue;
                                        Node.AppendChild(NewElement);
                                    }
                                }
                            }
                        }

                        else
                        {
                            foreach (FieldCollection CustomFieldCollection in HierarchyObj.CustomFieldCollectionList)
                            {
                                if (CustomFieldCollection.m_FieldDataType.ToUpper() == "XML")
                                {
                                    string ConstructedXpath = "";
                                    long Parentid = 0;

                                    Parentid = HierarchyObj.m_ParentID;

                                    // Builds the path from the root down by walking parent tags:
                                    // each ancestor adds relationship/type and the root adds
                                    // collection/type. Example: root CustomerCOLLECTION/Customer
                                    // and node Orders of type Order with key OrderID give
                                    // CustomerCOLLECTION/Customer/Orders/Order/OrderID.
                                    do
                                    {
                                        foreach (HierarchyObject HierarchyObjTemp in NSearchCommonObj.HierarchyObjectList)
                                        {
                                            if (Parentid == HierarchyObjTemp.m_TagID)
                                            {
                                                if (HierarchyObjTemp.m_ParentID != 0)
                                                {
                                                    ConstructedXpath = HierarchyObjTemp.m_RelationshipName + "/" + HierarchyObjTemp.m_ObjectTypeName + "/" + ConstructedXpath;
                                                    Parentid = HierarchyObjTemp.m_ParentID;
                                                    break;
                                                }
                                                else
                                                {
                                                    ConstructedXpath = HierarchyObjTemp.m_CollectionName + "/" + HierarchyObjTemp.m_ObjectTypeName + "/" + ConstructedXpath;
                                                    Parentid = HierarchyObjTemp.m_ParentID;
                                                    break;

                                                }
                                            }
                                        }

                                    } while (Parentid != 0);

                                    StringBuilderObj.Remove(0, StringBuilderObj.Length);
                                    StringBuilderObj.AppendFormat("{0}{1}/{2}/{3}"
                                                                    , ConstructedXpath
                                                                    , HierarchyObj.m_RelationshipName
                                                                    , HierarchyObj.m_ObjectTypeName
                                                                    , HierarchyObj.m_PrimaryKeyName);

                                    // Selects the key elements of the child rows; each row is the
                                    // key's parent and receives the new element, named after the
                                    // field.
                                    TempNodeList = XMLDocumentTemp.SelectNodes(StringBuilderObj.ToString());
                                    foreach (XmlNode Node in TempNodeList)
                                    {
                                        SchemaId = Convert.ToUInt64(Node.ParentNode.SelectSingleNode(HierarchyObj.m_PrimaryKeyName).InnerText);

                                        OMErrorObj_Temp = IXMLRepositoryObj.Load(HierarchyObj.m_ObjectTypeName, SchemaId, CustomFieldCollection.m_FieldName, out FieldValue);

                                        NewElement = XMLDocumentTemp.CreateElement(CustomFieldCollection.m_FieldName);

                                        if (FieldValue != null)
                                            NewElement.InnerXml = FieldValue;

                                        Node.ParentNode.AppendChild(NewElement);
                                    }
                                }
                            }
                        }
                    }
                }

                if (XMLDocumentTemp.InnerXml == null)
                {
                    OutputSearchResult = SPOutputXML;
                }
                else
                {
                    OutputSearchResult = XMLDocumentTemp.InnerXml;
                }

                return OMErrorObj;
            }

            catch (Exception Exception)
            {
                OMErrorObj = new OMError(OMErrorCodes.OM_ERROR_60, "Exception in FormResultWithXMLData", 
                    OMErrorObjectType.EXCEPTION, "", OMErrorType.COMMON, Exception, "");

                return OMErrorObj;
            }
        }

        /// <summary>
        /// Counts the node's custom fields whose type is BINDER, in any letter case; the count is
        /// zero for an empty list. Callers advance the sibling position by this count plus one.
        /// </summary>
        private OMError GetBinderFieldCount(HierarchyObject HierarchyObj, out Int32 BinderFieldCount)
        {
            OMError OMErrorObj = null;
            
            BinderFieldCount = 0;
            try
            {
                if (HierarchyObj.CustomFieldCollectionList.Count > 0)
                {
                    foreach (FieldCollection TempFieldCollection in HierarchyObj.CustomFieldCollectionList)
                    {
                        if (TempFieldCollection.m_FieldDataType.ToUpper() == "BINDER")
                        {
                            BinderFieldCount++;
                        }
                    }
                }
            }
            catch (Exception exc)
            {
                OMErrorObj = new OMError(OMErrorCodes.OM_ERROR_60, "Exception in GetBinderFieldCount",
                                              OMErrorObjectType.EXCEPTION, "", OMErrorType.COMMON, exc, "");

                ExceptionTracing.LogError(this.TenantName, OMErrorObj);
            }

            return OMErrorObj;
        }

        /// <summary>
        /// Builds the in-file search SQL for a node, with the same parse and postfix checks as the
        /// simple search. The provider then builds SQL from the raw search string and the
        /// $ALSEP$-joined search paths. With m_IsSearch_In_All_Facets, it adds one in-file
        /// sub-facet query per related facet type. The builder is replaced with a new one, which
        /// reaches the node's DocumentSearchQueryBuilder through the ref argument.
        /// </summary>
        private OMError PrepareDocumentSearchQuery(HierarchyObject HierarchyObj, ref XmlNode ObjectTypeNode, ref StringBuilder DocumentSearchQueryBuilder)
        {
            QueryBuilder QueryBuilderObj = null;
            SearchUtils Searchutil = null;
            OMError OMErrorObj = null;
            OMError OMErrorObj_Temp = null;
            string DummyFieldSQLs = null;
            Parser ParserObj = null;

            XmlNode FSTypeNode = null;
            try
            {
                ParserObj = new Parser();
                DocumentSearchQueryBuilder = new StringBuilder();

                OMErrorObj_Temp = ParserObj.ParseString(HierarchyObj.m_SimpleSearchString);

                if (OMErrorObj_Temp != null)
                {
                    OMErrorObj = new OMError(OMErrorCodes.OM_ERROR_60, OMErrorObj_Temp.ErrorMessage, OMErrorObj_Temp.ObjectType, OMErrorObj_Temp.ObjectTypeName, OMErrorObj_Temp.ErrorType, OMErrorObj_Temp.ExceptionObject, OMErrorObj_Temp.ErrorXML);
                    return OMErrorObj;
                }

                if (ParserObj.IsValid)
                {

                    OMErrorObj_Temp = ParserObj.PostFix();
                    if (OMErrorObj_Temp != null)
                    {
                        OMErrorObj = new OMError(OMErrorCodes.OM_ERROR_60, OMErrorObj_Temp.ErrorMessage, OMErrorObj_Temp.ObjectType, OMErrorObj_Temp.ObjectTypeName, OMErrorObj_Temp.ErrorType, OMErrorObj_Temp.ExceptionObject, OMErrorObj_Temp.ErrorXML);
                        return OMErrorObj;
                    }
                    QueryBuilderObj = new QueryBuilder(this.UserID, this.CurrentLanguage, this.TenantName, OMDataManager);

                    QueryBuilderObj.m_PostFixString = ParserObj.PostFixString;

                    QueryBuilderObj.m_IsCaseSensitive = HierarchyObj.m_IsSimpleSearchCaseSensitive.ToString();

                    OMErrorObj_Temp = QueryBuilderObj.PrepareDummyQuery(ParserObj.PostFixString, "");

                    if (OMErrorObj_Temp != null)
                    {
                        return OMErrorObj_Temp;

                    }

                    OMErrorObj_Temp = OMDataManager.DataProvider.SearchTargetObjectForQueryStringInFile(ObjectTypeNode, HierarchyObj.m_SimpleSearchString, HierarchyObj.m_FileRelationships, ref DummyFieldSQLs);
                    if (OMErrorObj_Temp != null)
                    {
                        return (OMErrorObj_Temp);
                    }

                    if (!string.IsNullOrEmpty(DummyFieldSQLs))
                    {
                        DocumentSearchQueryBuilder.Append(DummyFieldSQLs);
                    }

                    if (HierarchyObj.m_IsSearch_In_All_Facets)
                    {
                        Searchutil = new SearchUtils(this.OMDataManager);
                        if (HierarchyObj.m_RelatedFacetTypes != null && HierarchyObj.m_RelatedFacetTypes.Count > 0)
                        {
                            foreach (DictionaryEntry FacetType in HierarchyObj.m_RelatedFacetTypes)
                            {
                                OMErrorObj_Temp = Searchutil.ReadObjectTypeByID("FACET", Convert.ToUInt64(FacetType.Value.ToString())
                                                                                    , ref FSTypeNode);
                                if (OMErrorObj_Temp != null)
                                {
                                    return (OMErrorObj_Temp);
                                }

                                // Cleared so that a provider returning nothing does not append the
                                // previous facet's SQL again.
                                DummyFieldSQLs = null;
                                OMErrorObj_Temp = OMDataManager.DataProvider.SearchSubFacetsForQueryStringInFile(FSTypeNode, HierarchyObj.m_ObjectTypeID, HierarchyObj.m_SimpleSearchString, ref DummyFieldSQLs);
                                if (OMErrorObj_Temp != null)
                                {
                                    return (OMErrorObj_Temp);
                                }

                                if (!string.IsNullOrEmpty(DummyFieldSQLs))
                                {
                                    DocumentSearchQueryBuilder.AppendFormat(" {0} ", DummyFieldSQLs);
                                }
                            }
                        }
                    }
                }

                // Success, also when the parser marks the string invalid; the builder then stays
                // empty.
                return null;
            }
            catch (Exception exc)
            {
                OMErrorObj = new OMError(OMErrorCodes.OM_ERROR_60, "Exception in processing search query",
                                              OMErrorObjectType.EXCEPTION, "", OMErrorType.COMMON, exc, "");

                ExceptionTracing.LogError(this.TenantName, OMErrorObj);
                return OMErrorObj;
            }
        }
        #endregion
    }
}
