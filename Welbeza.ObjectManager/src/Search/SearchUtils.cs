/*
 * Wraps type and relationship lookups and raw search queries for the search layer. It turns the
 * XML strings returned by EntityType, FacetType, RelationshipType and the data provider into
 * XmlNode results, and reports each outcome as an OMError, where null means success. Methods read
 * through the inherited OMDataManager. Most of them create a tenant-scoped DataManager or
 * DataManagerReader when it is null, and on certain failure paths close it and set it back to null
 * so the next call builds a fresh one. Lower-layer errors are mostly rewrapped under
 * INDEXSEARCHERROR, keeping their object type, error type and error XML.
 */
#region Using Directives

using System;
using System.Xml;
using System.Collections;
using System.Text;

using Welbeza.DataAccessLayer;
using Welbeza.ObjectManager.ETFTManagement;      


#endregion
namespace Welbeza.ObjectManager.Search
{
    /// <summary>
    /// Holds no state of its own; each constructor only forwards to ObjectManagerBase, which
    /// supplies OMDataManager and TenantName, the two members every method here depends on.
    /// </summary>
    internal class SearchUtils : ObjectManagerBase
    {
        #region Private Data Members

        #endregion
        #region Constructors
        public SearchUtils()
        {
        }
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="DataManagerObj"> DataManager Object</param>
        public SearchUtils(DataManager DataManagerObj) : base(DataManagerObj)
        {
        }
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="DataManagerReaderObj">DataManagerReader Object</param>
        /// <param name="DataManagerWriterObj">DataManagerWriter Object</param>
        public SearchUtils(DataManagerReader DataManagerReaderObj, DataManagerWriter DataManagerWriterObj): base(DataManagerReaderObj, DataManagerWriterObj)
        {
        }
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="UserID">ID of the User</param>
        /// <param name="CurrentLanguage">Current language</param>
        /// <param name="TenantName">Name of the tenant</param>
        /// <param name="DataManagerObj">DataManager Object</param>
        public SearchUtils(ulong UserID, string CurrentLanguage, string TenantName, DataManager DataManagerObj)
            : base(UserID, CurrentLanguage, TenantName, DataManagerObj)
        {
        }
        #endregion

        #region Public Methods
        // get the Object Type and Object Type Name based on the Object Type and Object Type ID
        public OMError ReadObjectTypeByID(string ObjectType, ulong TypeID, ref XmlNode ObjectTypeNode)
        {
            // ObjectType is matched through ToUpper, so "facet" and "Facet" both take the FACET
            // branch. Any value other than ENTITY or FACET leaves Error null and strTypeXML empty,
            // which ends in the not-found error below. Nothing here is inside a try, so an
            // exception from ToUpper or LoadXml propagates to the caller.
            EntityType Entity = null;
            FacetType Facet = null;
            OMError Error = null;
            OMError RetError = null;
            string strTypeXML = "";

            // Determine the type of  object 
            switch (ObjectType.ToUpper())
            {
                // Entity
                case "ENTITY":
                    // This method never creates a data manager when OMDataManager is null; it
                    // passes on whatever the constructor or an earlier call left there.
                    Entity = new EntityType(OMDataManager);
                    // Convert.ToUInt64 on a ulong returns the same value, so TypeID 42 is read as
                    // 42.
                    Error = Entity.Read(Convert.ToUInt64(TypeID), ref strTypeXML);
                    break;
                case "FACET":
                    Facet = new FacetType(OMDataManager);
                    Error = Facet.Read(Convert.ToUInt64(TypeID), ref strTypeXML);
                    break;
            }

            // Null means the Read was successful
            if (Error == null)
            {
                // A successful read with a null or empty XML string means no type has this id. That case is
                // reported as not found rather than as success.
                if (!string.IsNullOrEmpty(strTypeXML))
                {
                    // Get the XML Document Element
                    XmlDocument TypeDoc = new XmlDocument();
                    TypeDoc.LoadXml(strTypeXML);
                    // Only the document element is handed back; its OwnerDocument still reaches
                    // the XmlDocument parsed here.
                    ObjectTypeNode = TypeDoc.DocumentElement;
                    return null;
                }
                else
                {
                    // The not-found error carries the id as text in the object type name slot,
                    // e.g. TypeID 42 gives "42", so callers can tell which id failed.
                    RetError = new OMError((OMErrorCodes.INDEXSEARCHERROR), "Object Type for the TypeID not found", OMErrorObjectType.OBJECTTYPE, TypeID.ToString());
                    return RetError;
                }
            }
            else
            {
                // return the error
                RetError = new OMError(OMErrorCodes.INDEXSEARCHERROR, Error.ErrorMessage, Error.ObjectType, Error.ObjectTypeName, Error.ErrorType, null, Error.ErrorXML);
                // The inner error is rewrapped under INDEXSEARCHERROR; its message, object type,
                // name, error type and error XML pass through unchanged, and the exception slot is
                // null.
                return RetError;
            }
        }
        /// <summary>
        /// Looks up an entity or facet type by name rather than id, with the same flow as
        /// ReadObjectTypeByID. A null return means ObjectTypeNode holds the type's root element. An
        /// empty read or an ObjectType other than ENTITY or FACET gives a not-found error naming
        /// the type. An inner error is rewrapped under INDEXSEARCHERROR.
        /// </summary>
        public OMError ReadObjectType(string ObjectType, string ObjectTypeName, ref XmlNode ObjectTypeNode)
        {
            XmlDocument TypeDoc = null;
            EntityType Entity = null;
            FacetType Facet = null;
            OMError RetError = null;
            OMError Error = null;
            string strTypeXML = "";

            // Determine the type of  object 
            switch (ObjectType.ToUpper())
            {
                // Entity
                case "ENTITY":
                    Entity = new EntityType(OMDataManager);
                    Error = Entity.Read(ObjectTypeName, ref strTypeXML);
                    break;

                case "FACET":
                    Facet = new FacetType(OMDataManager);
                    Error = Facet.Read(ObjectTypeName, ref strTypeXML);
                    break;
            }

            // Null means the Read was successful
            if (Error == null)
            {
                if (!string.IsNullOrEmpty(strTypeXML))
                {
                    // Get the XML Document Element
                    TypeDoc = new XmlDocument();
                    TypeDoc.LoadXml(strTypeXML);
                    ObjectTypeNode = TypeDoc.DocumentElement;
                }
                else
                {
                    RetError = new OMError(OMErrorCodes.INDEXSEARCHERROR, "Object Type not found", OMErrorObjectType.OBJECTTYPE, ObjectTypeName);
                    return RetError;
                }
            }
            else
            {
                // return the error
                RetError = new OMError(OMErrorCodes.INDEXSEARCHERROR, Error.ErrorMessage, Error.ObjectType, Error.ObjectTypeName, Error.ErrorType, null, Error.ErrorXML);
                return RetError;
            }

            // Reached only after ObjectTypeNode was set, since both failure branches return
            // earlier.
            return null;
        }
        /// <summary>
        /// To generate a collection of Entity ID based on the entity name and input parameters.
        /// </summary>
        /// <param name="SearchQuery">SearchQuery.</param>
        /// <param name="EntityIDList">Output,Collection of Entity ID.</param>
        /// <returns>OMError.</returns>
        public OMError ExecuteQuery(string SearchQuery, ref ArrayList EntityIDList)
        {
            // Records whether this call created the data manager, so the cleanup paths close and
            // clear only a manager created here and leave one supplied from outside open.
            bool IsLocal = false;
            OMError RetError = null;
            OMError Error = null;

            try
            {
                // create the datamanager for the read
                if (OMDataManager == null)
                {
                    // The reader is built from the inherited TenantName. On success it is not
                    // closed and stays in OMDataManager, so later calls on this instance reuse it.
                    OMDataManager = new DataManagerReader(this.TenantName);
                    IsLocal = true;
                }

                // call the DALC method that performs the data access that is specifc to the MSSQL implementation.
                Error = OMDataManager.DataProvider.ExecuteQuery(SearchQuery, ref EntityIDList);

                // returns if error occures in DataProvider.ExecuteQuery(SearchQuery,ref EntityIDList)
                if (Error != null)
                {
                    // Close the local data manager connection if open
                    if (IsLocal)
                    {
                        // Nulling the field after Close matters: a null OMDataManager makes the
                        // next call create a new reader instead of reusing a closed one.
                        OMDataManager.DataProvider.Close();
                        OMDataManager = null;
                    }

                    // Unlike GetXML, the provider's own message is kept in the rewrapped error.
                    RetError = new OMError(OMErrorCodes.INDEXSEARCHERROR, Error.ErrorMessage, Error.ObjectType, Error.ObjectTypeName, Error.ErrorType, null, Error.ErrorXML);
                    return RetError;
                }
                else
                {
                    // EntityIDList is filled only by the provider call; this method does not touch
                    // it.
                    return null;
                }
            }
            catch (Exception e)
            {
                //Close connections
                if (IsLocal)
                {
                    OMDataManager.DataProvider.Close();
                    OMDataManager = null;
                }

                // Any exception, including one thrown while creating the reader, becomes an
                // EXCEPTION-type error carrying the exception, with an empty object type name.
                RetError = new OMError(OMErrorCodes.INDEXSEARCHERROR, "Exception in Execute Query", OMErrorObjectType.OBJECT, "", OMErrorType.EXCEPTION, e);
                return RetError;
            }
        }

        /// <summary>
        /// To Get a Collection of XmlNode in which the matching entity result is stored based on the entity name and input parameters.
        /// </summary>
        /// <param name="QueryString">QueryString.</param>
        /// <param name="DataCollectionNode">Output,a Collection of XmlNode.</param>
        /// <returns>OMError.</returns>
        public OMError GetXML(string QueryString, string ObjectTypeName, ref XmlNode DataCollectionNode)
        {
            bool IsLocal = false;
            XmlDocument DataCollectionXML = null;
            OMError RetError = null;
            OMError Error = null;
            string strDataCollectionXML = "";

            try
            {
                if (OMDataManager == null)
                {
                    // Same on-demand reader as ExecuteQuery, and IsLocal again limits cleanup to a
                    // reader made by this call.
                    OMDataManager = new DataManagerReader(this.TenantName);
                    IsLocal = true;
                }

                // ObjectTypeName travels to the provider with the query, and the result comes back
                // as one XML string rather than an id list; ToString on the string query returns
                // the same text.
                Error = OMDataManager.DataProvider.ExecuteQuery(QueryString.ToString(), ObjectTypeName, ref strDataCollectionXML);

                // returns if error occures in DataProvider.ExecuteQuery(QueryString.ToString(),ObjectTypeName,ref strDataCollectionXML);
                if (Error != null)
                {
                    // Close the local data manager connection if open
                    if (IsLocal)
                    {
                        OMDataManager.DataProvider.Close();
                        OMDataManager = null;
                    }
                    // The provider's message is replaced by a fixed one here; the rest of the
                    // inner error is kept.
                    RetError = new OMError(OMErrorCodes.INDEXSEARCHERROR, "Error getting data XML", Error.ObjectType, Error.ObjectTypeName, Error.ErrorType, null, Error.ErrorXML);
                    return RetError;
                }

                // Only a null string skips parsing and returns success with DataCollectionNode
                // unchanged. Any other text goes through LoadXml, and a parse failure lands in the
                // catch below.
                if (strDataCollectionXML != null)
                {
                    DataCollectionXML = new XmlDocument();
                    DataCollectionXML.LoadXml(strDataCollectionXML);
                    DataCollectionNode = DataCollectionXML.DocumentElement;
                    return null;
                }
                else
                {
                    return null;
                }
            }
            catch (Exception e)
            {
                //Close connections
                if (IsLocal)
                {
                    OMDataManager.DataProvider.Close();
                    OMDataManager = null;
                }

                RetError = new OMError(OMErrorCodes.INDEXSEARCHERROR, "Exception in GetXML", OMErrorObjectType.OBJECT, "", OMErrorType.EXCEPTION, e);
                return RetError;
            }
        }

        /// <summary>
        /// Read the Relationship Types based on container type
        /// </summary>
        /// <param name="ContainerTypeID">ContainerTypeID.</param>
        /// <param name="ContainerType">ContainerType.</param>
        /// <param name="ContainsType">ContainsType.</param>
        /// <param name="RelationShipTypes">Output,RelationShip Types</param>
        /// <returns>OMError</returns>
        public OMError ReadRelations(ulong ContainerTypeID, string ContainerType, string ContainsType, ref XmlNodeList RelationShipTypes)
        {
            RelationshipType Relation = null;
            bool IsLocal = false;
            XmlDocument RelationDoc = null;
            OMError RetError = null;
            OMError Error = null;
            XmlNode RootNode = null;
            string strRelationTypeXML = "";
            try
            {
                if (OMDataManager == null)
                {
                    // This method builds a full DataManager rather than a DataManagerReader when
                    // none is set.
                    OMDataManager = new DataManager(this.TenantName);
                    IsLocal = true;
                }

                Relation = new RelationshipType(OMDataManager);

                // Relationship types are selected by the container's type id together with the
                // container and contained kinds passed as strings.
                Error = Relation.ReadAllByContainerType(ContainerTypeID, ContainerType, ContainsType, ref strRelationTypeXML);

                // returns if error occures in Reading Relations
                if (Error != null)
                {
                    // The provider's message is replaced by a fixed one; object type, name, error
                    // type and error XML are kept.
                    RetError = new OMError(OMErrorCodes.INDEXSEARCHERROR, "Error Reading Associations", Error.ObjectType, Error.ObjectTypeName, Error.ErrorType, null, Error.ErrorXML);
                    return RetError;
                }

                if (strRelationTypeXML != null)
                {
                    RelationDoc = new XmlDocument();
                    RelationDoc.LoadXml(strRelationTypeXML);
                    RootNode = RelationDoc.DocumentElement;
                    // SelectNodes with a bare name matches only RELATIONSHIPTYPE children directly
                    // under the root element, in document order. A root with no such children
                    // yields an empty list, not null.
                    RelationShipTypes = RootNode.SelectNodes("RELATIONSHIPTYPE");
                    return null;
                }
                else
                {
                    return null;
                }
            }
            catch (Exception e)
            {
                //Close connections
                if (IsLocal)
                {
                    OMDataManager.DataProvider.Close();
                    OMDataManager = null;
                }

                RetError = new OMError(OMErrorCodes.INDEXSEARCHERROR, "Exception in Reading Associations", OMErrorObjectType.OBJECT, "", OMErrorType.EXCEPTION, e);
                return RetError;
            }
        }
        /// <summary>
        /// Reads one relationship type by its name and returns its root element through RootNode. A
        /// null XML string returns success with RootNode unchanged.
        /// </summary>
        public OMError ReadByRelationShipName(string RelationShipName, ref XmlNode RootNode)
        {
            RelationshipType Relation = null;
            bool IsLocal = false;
            XmlDocument RelationDoc = null;
            OMError RetError = null;
            OMError Error = null;
            string strRelationTypeXML = "";

            try
            {
                // create the datamanager for the read
                if (OMDataManager == null)
                {
                    OMDataManager = new DataManagerReader(this.TenantName);
                    IsLocal = true;
                }

                Relation = new RelationshipType(OMDataManager);

                Error = Relation.ReadByRelationShipName(RelationShipName, ref strRelationTypeXML);

                // returns if error occures in Reading Relations
                if (Error != null)
                {
                    // The searched relationship name, not the inner error's name, fills the object
                    // type name slot, so the error names what was looked up.
                    RetError = new OMError(OMErrorCodes.INDEXSEARCHERROR, "Error Reading RelationShipName", Error.ObjectType, RelationShipName, Error.ErrorType, null, Error.ErrorXML);
                    return RetError;
                }

                if (strRelationTypeXML != null)
                {
                    RelationDoc = new XmlDocument();
                    RelationDoc.LoadXml(strRelationTypeXML);
                    RootNode = RelationDoc.DocumentElement;
                    return null;
                }
                else
                {
                    return null;
                }
            }
            catch (Exception e)
            {
                //Close connections
                if (IsLocal)
                {
                    OMDataManager.DataProvider.Close();
                    OMDataManager = null;
                }

                // The exception error also carries the relationship name, matching the error
                // branch above.
                RetError = new OMError(OMErrorCodes.INDEXSEARCHERROR, "Exception in Reading RelationShipname", OMErrorObjectType.OBJECT, RelationShipName, OMErrorType.EXCEPTION, e);
                return RetError;
            }
        }
        /// <summary>
        /// Read the object type information
        /// </summary>
        /// <param name="ObjectTypeID">Object type id.</param>
        /// <param name="ObjectType">Object type .</param>
        /// <param name="ObjectTypeName">out, Object type name.</param>
        /// <param name="PrimaryKeyName">out, Primary key name.</param>
        /// <param name="TableName">out, Table name.</param>
        /// <returns>OMError</returns>
        public OMError ReadTypeInfo(ulong ObjectTypeID, string ObjectType, ref string ObjectTypeName, ref string PrimaryKeyName, ref string TableName)
        {
            // Declare the local variables used in the function
            XmlDocument TypeDoc = null;
            XmlNode RootNode = null;
            XmlNode TempNode = null;
            string strTypeXML = null;
            OMError Error = null;
            // Both trace builders exist only when tracing is on. The closing trace at the end
            // reuses sbTraceString from the opening block.
            StringBuilder sbTraceString = null;
            StringBuilder sbTempTraceString = null;

            OMError RetError = null;

            // create the datamanager for the read
            bool IsLocal = false;
            try
            {
                if (OMDataManager == null)
                {
                    OMDataManager = new DataManager(this.TenantName);
                    IsLocal = true;
                }
                if (OMDataManager.TraceEnabled)
                {
                    sbTempTraceString = new StringBuilder();
                    // With ObjectTypeID 42 and ObjectType "Entity", the logged text becomes
                    // "Inside SearchUtils: ReadTypeInfo Function Input Parameters : ObjectTypeID:
                    // 42 ObjectType: Entity".
                    sbTempTraceString.AppendFormat("{0}{1}{2}{3}", "ObjectTypeID: ", ObjectTypeID.ToString(), " ObjectType: ", ObjectType);
                    sbTraceString = new StringBuilder();
                    sbTraceString.AppendFormat("{0}{1}", "Inside SearchUtils: ReadTypeInfo Function Input Parameters : ", sbTempTraceString.ToString());
                    Diagnostic.ExceptionTracing.TraceLog(sbTraceString.ToString(), "SearchUtils", this.TenantName, DateTime.Now);
                }

                if(ObjectType.ToUpper().CompareTo("ENTITY")==0)
                {
                    // The ENTITYTYPEID filter is added to the provider ahead of ReadRecord on
                    // ALOM_ENTITYTYPE under a ROOT element, with the id passed as text ("42")
                    // typed as INT. The AddClause result is overwritten at once, so only the
                    // ReadRecord error is checked.
                    Error = OMDataManager.DataProvider.AddClause("ENTITYTYPEID", OMFieldDataType.INT, OMOperator.EQUALTO, ObjectTypeID.ToString(), OMConjunction.AND);
                    Error = OMDataManager.DataProvider.ReadRecord("ROOT", "ALOM_ENTITYTYPE", null, ref strTypeXML);
                    // A ReadRecord error is returned as is, without the INDEXSEARCHERROR rewrap
                    // the other methods apply, and the closing trace is skipped.
                    if (Error != null)
                        return Error;
                }
                else if(ObjectType.ToUpper().CompareTo("FACET")==0)
                {
                    // Same filter-then-read pattern for facets, on FACETTYPEID and ALOM_FACETTYPE.
                    Error = OMDataManager.DataProvider.AddClause("FACETTYPEID", OMFieldDataType.INT, OMOperator.EQUALTO, ObjectTypeID.ToString(), OMConjunction.AND);
                    Error = OMDataManager.DataProvider.ReadRecord("ROOT", "ALOM_FACETTYPE", null, ref strTypeXML);
                    if (Error != null)
                        return Error;
                }

                // An ObjectType other than ENTITY or FACET skips both reads and leaves strTypeXML
                // null, so the method returns null with ObjectTypeName unchanged.
                if ((strTypeXML != null) && (!strTypeXML.Equals("")))
                {
                    TypeDoc = new XmlDocument();
                    TypeDoc.LoadXml(strTypeXML);
                    // The name comes from the ENTITYTYPENAME or FACETTYPENAME child of the ROOT
                    // element. If either node is missing, the resulting null dereference is caught
                    // below and reported as an exception error.
                    RootNode = TypeDoc.SelectSingleNode("ROOT");
                    if (ObjectType.ToUpper() == "ENTITY")
                        TempNode = RootNode.SelectSingleNode("ENTITYTYPENAME");
                    else
                        TempNode = RootNode.SelectSingleNode("FACETTYPENAME");

                    ObjectTypeName = TempNode.InnerText;
                    TempNode = null;
                    RootNode = null;
                    TypeDoc = null;
                }

                if (OMDataManager.TraceEnabled)
                {
                    sbTraceString.Remove(0, sbTraceString.Length);
                    sbTraceString.AppendFormat("End Of SearchUtils: ReadTypeInfo Function.");
                    Diagnostic.ExceptionTracing.TraceLog(sbTraceString.ToString(), "SearchUtils", this.TenantName, DateTime.Now);
                }

                // Error is null here whenever a read ran and succeeded.
                return Error;
            }
            catch (Exception e)
            {
                //Close connections
                if (IsLocal)
                {
                    OMDataManager.DataProvider.Close();
                    OMDataManager = null;
                }

                RetError = new OMError(OMErrorCodes.INDEXSEARCHERROR, "Exception in Reading TypeInfomation", OMErrorObjectType.OBJECT, null, OMErrorType.EXCEPTION, e);
                return RetError;
            }
        }
        /// <summary>
        /// Read the Object Type Name based on Object Type ID and Object Type
        /// </summary>
        /// <param name="ObjectTypeID">Object type id.</param>
        /// <param name="ObjectType">Object type .</param>
        /// <param name="ObjectTypeName">out, Object type name.</param>
        /// <returns>OMError</returns>
        public OMError GetObjectTypeName(ulong ObjectTypeID, string ObjectType, ref string ObjectTypeName)
        {
            XmlDocument TypeDoc = null;
            XmlNode RootNode = null;
            XmlNode TempNode = null;
            string strTypeXML = null;
            bool IsLocal = false;
            OMError Error = null;
            OMError RetError = null;

            try
            {
                if (OMDataManager == null)
                {
                    // Builds a reader rather than a full DataManager, unlike ReadTypeInfo, and
                    // closes it only in the catch.
                    OMDataManager = new DataManagerReader(this.TenantName);
                    IsLocal = true;
                }


                TypeDoc = new XmlDocument();

                if (ObjectType.ToUpper().CompareTo("ENTITY") == 0)
                {
                    // Filter-then-read as in ReadTypeInfo; the AddClause result is again
                    // overwritten by ReadRecord.
                    Error = OMDataManager.DataProvider.AddClause("ENTITYTYPEID", OMFieldDataType.INT, OMOperator.EQUALTO, ObjectTypeID.ToString(), OMConjunction.AND);
                    Error = OMDataManager.DataProvider.ReadRecord("ROOT", "ALOM_ENTITYTYPE", null, ref strTypeXML);

                    // A failed read or an empty result returns null rather than an error and
                    // leaves ObjectTypeName as the caller passed it, so a null return alone does
                    // not mean a name was found.
                    if (Error != null || strTypeXML == null || strTypeXML == "")
                        return null;
                }
                else if(ObjectType.ToUpper().CompareTo("FACET")==0)
                {
                    Error = OMDataManager.DataProvider.AddClause("FACETTYPEID", OMFieldDataType.INT, OMOperator.EQUALTO, ObjectTypeID.ToString(), OMConjunction.AND);
                    Error = OMDataManager.DataProvider.ReadRecord("ROOT", "ALOM_FACETTYPE", null, ref strTypeXML);
                    if (Error != null || strTypeXML == null || strTypeXML == "")
                        return null;
                }

                // Text reaches this point only through one of the two branches above. For any
                // other ObjectType, strTypeXML stays null and null is returned.
                if ((strTypeXML != null) && (!strTypeXML.Equals("")))
                {
                    TypeDoc = new XmlDocument();
                    TypeDoc.LoadXml(strTypeXML);
                    RootNode = TypeDoc.SelectSingleNode("ROOT");
                    if (ObjectType.ToUpper() == "ENTITY")
                        TempNode = RootNode.SelectSingleNode("ENTITYTYPENAME");
                    else
                        TempNode = RootNode.SelectSingleNode("FACETTYPENAME");

                    // Error is always null here, since any non-null error returned earlier.
                    ObjectTypeName = TempNode.InnerText;
                    return Error;
                }

                return Error;
            }
            catch (Exception e)
            {
                //Close connections
                if (IsLocal)
                {
                    OMDataManager.DataProvider.Close();
                    OMDataManager = null;
                }

                // Unlike the other exception errors, this one carries the ObjectType string in the
                // object type name slot.
                RetError = new OMError(OMErrorCodes.INDEXSEARCHERROR, "Exception in Reading ObjectTypeName", OMErrorObjectType.OBJECT, ObjectType, OMErrorType.EXCEPTION, e);
                return RetError;
            }
        }

        #endregion

        #region Private Methods
        #region Public Convenience methods available to Dalc to avoid using these DLL's separately
        /// <summary>
        /// Uses OMDataManager exactly as set, with no on-demand creation or cleanup. Inner errors
        /// keep their own error code instead of INDEXSEARCHERROR, and exceptions are reported with
        /// the DATABASE code.
        /// </summary>
        public OMError ReadByRelationShipNameEx(string RelationShipName, ref XmlNode RootNode)
        {
            RelationshipType Relation = null;
            XmlDocument RelationDoc = null;
            OMError RetError = null;
            OMError Error = null;
            string strRelationTypeXML = null;

            try
            {
                Relation = new RelationshipType(OMDataManager);
                Error = Relation.ReadByRelationShipNameEx(RelationShipName, ref strRelationTypeXML);

                // returns if error occures in Reading Relations
                if (Error != null)
                {
                    RetError = new OMError(Error.ErrorCode, "Error Reading RelationShipName", Error.ObjectType, RelationShipName, Error.ErrorType, null, Error.ErrorXML);
                    return RetError;
                }

                // Both a null and an empty result return success with RootNode unchanged, so
                // LoadXml never sees empty text here.
                if (!string.IsNullOrEmpty(strRelationTypeXML))
                {
                    RelationDoc = new XmlDocument();
                    RelationDoc.LoadXml(strRelationTypeXML);
                    RootNode = RelationDoc.DocumentElement;
                    return null;
                }
                else
                    return null;
            }
            catch (Exception e)
            {
                RetError = new OMError(OMErrorCodes.DATABASE, "Exception in Reading RelationShipname", OMErrorObjectType.OBJECT, RelationShipName, OMErrorType.EXCEPTION, e);
                return RetError;
            }
        }

        #endregion
        #endregion
    }
}
