/*
 * Writes and deletes entity rows whose table, key column and type ID come from ALOM_ENTITYTYPE,
 * and links them to the related entities and facets described in hierarchical XML. Create, Update
 * and both Delete overloads open a DataManager only when OMDataManager is null, and only such an
 * owning call commits or closes it, so nested calls share one provider. Each AddClause filter is
 * placed on that provider just before the read, update or delete that uses it. Create and Update
 * store the row's key and type in m_PrimaryKey and m_EntityTypeID, which the relationship helpers
 * read, so the target entity is written before its links.
 */
using System;
using System.Data;
using Welbeza.ObjectManager.OMCommon;
using Welbeza.ObjectManager.ETFTManagement;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Xml;
using System.Text;
using System.Xml.XPath;
using System.IO;
using System.Xml.Serialization;
using Welbeza.DataAccessLayer;
using Welbeza.Diagnostic;
using Welbeza.ObjectManager.AccessControl;
using Welbeza.FileAccessLayer;

namespace Welbeza.ObjectManager.EntityFacetManagement
{
    /// <summary>
    /// Adds to the base class's user, language, tenant, transaction flag and DataManager the key
    /// and type of the entity last written through this instance. Public methods catch their own
    /// exceptions and report every outcome as an OMError, where null means success.
    /// </summary>
    internal class Entity : ObjectManagerBase
    {
        /// <summary>
        /// Set by Create, Update and CreateHierarchy to the key of the row being written.
        /// CreateAndUpdateData and the composed and related entity helpers use it as the source
        /// side of new links, so it only describes a real row after one of those calls has returned
        /// null.
        /// </summary>
        private ulong m_PrimaryKey;
        /// <summary>
        /// Type ID taken from ENTITYTYPEID in the metadata and set together with m_PrimaryKey. The
        /// entity link helpers compare it with a relationship's CONTAINERTYPEID to decide whether
        /// this entity is the container or the contained side.
        /// </summary>
        private ulong m_EntityTypeID;

        public ulong EntityTypeID
        {
            get { return m_EntityTypeID; }
            set { m_EntityTypeID = value; }
        }

        public ulong PrimaryKey
        {
            get { return m_PrimaryKey; }
            set { m_PrimaryKey = value; }
        }

        public Entity()
            : base()
        { }

        public Entity(ulong UserID, string CurrentLanguage, string TenantName)
            : base(UserID, CurrentLanguage, TenantName)
        { }

        /// <summary>
        /// The overloads taking a DataManager pass it to the base class. When it becomes
        /// OMDataManager, Create, Update and Delete skip opening, committing and closing their own,
        /// which leaves those steps to the code that created the DataManager; CreateHierarchy and
        /// the relation helpers build their nested Entity objects this way.
        /// </summary>
        public Entity(DataManager DataManagerObj):base(DataManagerObj)
        { 
        }

        public Entity(ulong UserID, string CurrentLanguage, string TenantName, DataManager DataManagerObj)
            : base(UserID, CurrentLanguage, TenantName, DataManagerObj)
        {
        }

        /// <summary>
        /// Also passes the transaction flag to the base class; BatchUpdate reads
        /// IsOperationInTransaction to decide whether one failed child ends the batch or is
        /// skipped.
        /// </summary>
        public Entity(ulong UserID, string CurrentLanguage, string TenantName, Boolean IsOperationInTransaction, DataManager DataManagerObj)
            : base(UserID, CurrentLanguage, TenantName, IsOperationInTransaction, DataManagerObj)
        {
        }

        /// <summary>
        /// Inserts one entity row from XML whose root element name is the entity type name. A
        /// missing key element gets a generated ID, default values for the type's table are merged
        /// in, and default authorization is applied to the new instance. On success InputXML is
        /// replaced with the completed document, so the caller learns the generated key; for a type
        /// whose PRIMARYKEY is PERSONID, &lt;PERSON&gt;&lt;NAME&gt;x&lt;/NAME&gt;&lt;/PERSON&gt;
        /// comes back with a PERSONID child appended.
        /// </summary>
        public OMError Create(ref String InputXML)
        {
            OMError ErrorObj = null, DBErrorObj=null,CreateErrorObj=null,ReadErrorObj=null;
            XmlDocument InputXmlDoc = null;
            XmlDocument EntityTypeXMLDoc = null;
            string TypeName = null;
            string TypeTableName = null;
            string TypeID = null, strPrimaryKey = null;
            StringBuilder strBuilder = null;
            StringBuilder sb1 = null;
            ulong EntityID = 0, EntityTypeID = 0;
            bool bInternalCall = false;
            XmlNode RootNode = null;
            try
            {
                // With no DataManager supplied, this call owns one for the tenant: bInternalCall
                // makes the finally block close it, and anything called from here sees
                // OMDataManager already set and leaves it open.
                if (OMDataManager==null)
                {
                OMDataManager = new DataManager(TenantName);
                bInternalCall = true;
                InternalCall = true;
                }

                InputXmlDoc = new XmlDocument();
                // Clearing XmlResolver keeps LoadXml from fetching any external DTD or entity
                // referenced by the input; the same setting is used wherever caller XML is parsed
                // below.
                InputXmlDoc.XmlResolver = null;
                InputXmlDoc.LoadXml(InputXML);
                // The first child node must be the root element, because its name is used as the
                // entity type name; an XML declaration or comment placed before the root would
                // supply a different name to the type lookup.
                TypeName = InputXmlDoc.ChildNodes[0].Name;
                // Reads the ENTITYTYPE metadata row for that name; an unknown type comes back as
                // an OMError and is returned unchanged.
                ErrorObj = getEntityTypeDetailsFromDB(TypeName, ref EntityTypeXMLDoc);
                if (ErrorObj != null)
                {
                    return ErrorObj;
                }
                // TABLENAME, ENTITYTYPEID and PRIMARYKEY are the three metadata values the rest of
                // the method needs: the insert target, the type stored in m_EntityTypeID and the
                // name of the key element.
                TypeTableName = EntityTypeXMLDoc.SelectSingleNode("ENTITYTYPE/TABLENAME").InnerText;
                TypeID = EntityTypeXMLDoc.SelectSingleNode("ENTITYTYPE/ENTITYTYPEID").InnerText;
                EntityTypeID = Convert.ToUInt64(TypeID);
                strPrimaryKey = EntityTypeXMLDoc.SelectSingleNode("ENTITYTYPE/PRIMARYKEY").InnerText;
                strBuilder = new StringBuilder();
                // Builds the relative XPath TypeName/PrimaryKey, e.g. PERSON/PERSONID, so a
                // caller-supplied key is found only as a direct child of the root.
                strBuilder.AppendFormat("{0}{1}{2}", TypeName, "/", strPrimaryKey);
                RootNode = InputXmlDoc.SelectSingleNode(strBuilder.ToString());
                // A supplied key is used as given; non-numeric text makes Convert.ToUInt64 throw,
                // which the catch turns into Entity Creation Failed.
                if (RootNode != null)
                {
                    EntityID = Convert.ToUInt64(RootNode.InnerText);
                }
                else
                {
                    // Otherwise a new ID from UniqueID is written into a key element appended as
                    // the last child of the root, so the stored row and the returned XML carry the
                    // same key.
                    RootNode = InputXmlDoc.CreateElement(strPrimaryKey);
                    UniqueID.Read(ref EntityID);
                    RootNode.InnerText = EntityID.ToString();
                    XmlNode TempRootNode = InputXmlDoc.DocumentElement;
                    TempRootNode.AppendChild(RootNode);
                }
                // Recorded before the insert, so these fields already hold the new key and type
                // even if a later step fails; the callers in this class check the returned error
                // before reading them.
                m_PrimaryKey = EntityID;
                m_EntityTypeID = EntityTypeID;
                // The OMCommon instance is built on this call's DataManager, so the default-value
                // lookup runs on the same provider as the insert.
                OMCommon.OMCommon OM = new OMCommon.OMCommon(OMDataManager);
                // Default value nodes for the columns of TypeTableName are merged into InputXmlDoc
                // in place before the insert, so they are both stored and returned to the caller.
                ReadErrorObj = OM.AppendDefaultValueNodesToInputXML(TypeTableName, ref InputXmlDoc);
                if (ReadErrorObj != null)
                {
                    // Keeps the inner error's type, exception and XML but reports it under the
                    // entity creation code, so callers see one code for every failure of this
                    // method.
                    CreateErrorObj = new OMError(OMErrorCodes.OMDB_ENTITY_CREATION_FAILED, "Entity Creation Failed", OMErrorObjectType.ENTITY, "Entity", ReadErrorObj.ErrorType, ReadErrorObj.ExceptionObject, ReadErrorObj.ErrorXML);
                    return CreateErrorObj;
                }
                // The whole document, generated key and defaults included, is passed as the column
                // data for TypeTableName.
                DBErrorObj = OMDataManager.DataProvider.CreateRecord(TypeTableName, InputXmlDoc.InnerXml);
                if (DBErrorObj != null)
                {
                    CreateErrorObj = new OMError(OMErrorCodes.OMDB_ENTITY_CREATION_FAILED, "Entity Creation Failed", OMErrorObjectType.ENTITY, "Entity", DBErrorObj.ErrorType, DBErrorObj.ExceptionObject, DBErrorObj.ErrorXML);
                    return CreateErrorObj;
                }
                Authorization objAuthorization = new Authorization(OMDataManager);
                // Runs only after the row exists, with the same type and ID; its error is returned
                // without wrapping.
                ErrorObj = objAuthorization.ApplyDefaultAuthorizationIfRequired(EntityTypeID, EntityID);
                if (ErrorObj != null)
                {
                    return ErrorObj;
                }

                // Only full success replaces the caller's string; every error return leaves
                // InputXML as it was passed in.
                InputXML = InputXmlDoc.OuterXml;
                
             
                return null;
            }
            catch (Exception ex)
            {
                if (sb1 != null)
                {
                    sb1.Remove(0, sb1.Length);
                }
                else
                {
                    sb1 = new StringBuilder();
                }
                // The input XML goes into the error text, so the logged error shows what was being
                // created.
                sb1.AppendFormat("{0}{1}", "MethodName: public OMError Create(String InputXML) InputXML: ", InputXML);
                CreateErrorObj = new OMError(OMErrorCodes.OMDB_ENTITY_CREATION_FAILED, "Entity Creation Failed", OMErrorObjectType.ENTITY, "Entity", OMErrorType.EXCEPTION, ex, sb1.ToString());
                ExceptionTracing.LogError(TenantName, CreateErrorObj);    
                return CreateErrorObj;
            }
            finally
            {
                // Closes only a DataManager this call created; a shared one stays open for its
                // owner.
                if (bInternalCall)
                    OMDataManager.DataProvider.Close();
            }
        }

        /// <summary>
        /// Updates the row identified by the key element inside XML rooted at the entity type name,
        /// after confirming that the current user holds WRITE access to that ID. Unlike Create, the
        /// key element is required and no ID is generated. The update is committed here only when
        /// this call created its own DataManager.
        /// </summary>
        public OMError Update(String InputXML)
        {
            OMError ErrorObj = null;
            OMError DBErrorObj1 = null, DBErrorObj2 = null;
            XmlDocument InputXMLDoc = null;
            XmlDocument EntityTypeXMLDocument = null;
            String TableName = null;
            String TypeName = null, PrimaryKeyName = null, ChildNodeName = null;
            XmlNode PrimaryKeyNode = null;
            XmlNode RootNode = null;
            ulong Id = 0;
            StringBuilder strBuilder = null;
            Authorization AuthorizationObj = null;
            Boolean b_AccessValid = false;
            bool bInternalCall = false;
            try
            {
                if (OMDataManager==null)
                {
                OMDataManager = new DataManager(TenantName);
                bInternalCall = true;
                InternalCall = true;
                }

                InputXMLDoc = new XmlDocument();
                InputXMLDoc.XmlResolver = null;
                InputXMLDoc.LoadXml(InputXML);
                TypeName = InputXMLDoc.ChildNodes[0].Name;
                // Same metadata lookup as Create, by the root element's name; an unknown type ends
                // the update before any access check.
                ErrorObj = getEntityTypeDetailsFromDB(TypeName, ref EntityTypeXMLDocument);
                if (ErrorObj != null)
                {
                    return ErrorObj;
                }
                TableName = EntityTypeXMLDocument.SelectSingleNode("ENTITYTYPE/TABLENAME").InnerText;
                PrimaryKeyName = EntityTypeXMLDocument.SelectSingleNode("ENTITYTYPE/PRIMARYKEY").InnerText;
                // The root is selected again by name, and the key element is looked up only among
                // its direct children.
                RootNode = InputXMLDoc.SelectSingleNode(TypeName) ;
                PrimaryKeyNode = RootNode.SelectSingleNode(PrimaryKeyName);
                if (PrimaryKeyNode == null)
                {
                    ErrorObj = new OMError(OMErrorCodes.OM_ENTITY_MODIFICATION_FAILED, "Primary key has to be specified in InputXML", OMErrorObjectType.ENTITY, "Entity", OMErrorType.OTHERS, null, null);
                    return ErrorObj;
                }
                // ChildNodeName holds the key text, e.g. "1234"; it is converted for the access
                // check and reused as text for the update filter.
                ChildNodeName = PrimaryKeyNode.InnerText;
                Id=Convert.ToUInt64(ChildNodeName);
                // Both fields are set before the access check, so a denied or failed update still
                // leaves them pointing at the requested row.
                m_PrimaryKey = Id;
                m_EntityTypeID = Convert.ToUInt64(EntityTypeXMLDocument.SelectSingleNode("ENTITYTYPE/ENTITYTYPEID").InnerText);

                AuthorizationObj = new Authorization(OMDataManager);
                AuthorizationObj.InternalCall = true;
                // IsAccessValid fills b_AccessValid. A failing check and a plain denial are
                // reported differently: the first is wrapped as Authorization Failed with the
                // inner details, the second names the ID and type in the message.
                DBErrorObj2 = AuthorizationObj.IsAccessValid(Id, UserID, "WRITE", ref b_AccessValid);
                if (DBErrorObj2 != null)
                {
                    ErrorObj = new OMError(OMErrorCodes.OM_ENTITY_MODIFICATION_FAILED, "Authorization Failed",OMErrorObjectType.ENTITY, "Entity", DBErrorObj2.ErrorType, DBErrorObj2.ExceptionObject, DBErrorObj2.ErrorXML);
                    return ErrorObj;
                }
                if (!b_AccessValid)
                {
                    strBuilder = new StringBuilder();
                    strBuilder.AppendFormat("Access Denied while updating for ID = {0} of Type = {1}", Id, TypeName);
                    ErrorObj = new OMError(OMErrorCodes.OM_ENTITY_MODIFICATION_FAILED, strBuilder.ToString(), OMErrorObjectType.ENTITY, "Entity", OMErrorType.OTHERS, null, null);
                    return ErrorObj;
                }
                // The key filter is queued before UpdateRecord so only the row with this key is
                // changed; an error while adding it is returned without wrapping.
                DBErrorObj1 = OMDataManager.DataProvider.AddClause(PrimaryKeyName, OMFieldDataType.Numeric, OMOperator.Equal, ChildNodeName, OMConjunction.And);

                if (DBErrorObj1 != null)
                {
                return DBErrorObj1;
                }

                // The full input, key element included, is sent as the column values for
                // TableName.
                DBErrorObj2 = OMDataManager.DataProvider.UpdateRecord(TableName, InputXMLDoc.InnerXml);
                if (DBErrorObj2 != null)
                {
                    // The failure message names the ID and type, e.g. "Entity Modification Failed
                    // for ID = 1234 of Type = PERSON", while keeping the provider's error details.
                    strBuilder = new StringBuilder();
                    strBuilder.AppendFormat("Entity Modification Failed for ID = {0} of Type = {1}", Id, TypeName);
                    ErrorObj = new OMError(OMErrorCodes.OM_ENTITY_MODIFICATION_FAILED, strBuilder.ToString(), OMErrorObjectType.ENTITY, "Entity", DBErrorObj2.ErrorType, DBErrorObj2.ExceptionObject, DBErrorObj2.ErrorXML);
                    return ErrorObj;
                }
                // Commit happens only for an owning call; when a caller supplied the DataManager,
                // committing is left to that caller.
                if (bInternalCall)
                    OMDataManager.DataProvider.Commit();

                return null;
            }
            catch (Exception ex)
            {
                if (strBuilder != null)
                {
                    strBuilder.Remove(0, strBuilder.Length);
                }
                else
                {
                    strBuilder = new StringBuilder();
                }
                // The input XML is attached to the logged exception error, as in Create.
                strBuilder.AppendFormat("{0}{1}", "MethodName: public OMError Update(String InputXML) InputXML: ", InputXML);
                ErrorObj = new OMError(OMErrorCodes.OM_ENTITY_MODIFICATION_FAILED, "Entity Modification throwing exception.", OMErrorObjectType.ENTITY, "Entity", OMErrorType.EXCEPTION, ex, strBuilder.ToString());
                ExceptionTracing.LogError(TenantName, ErrorObj);
                return ErrorObj;
            }
            finally
            {
                if (bInternalCall)
                    OMDataManager.DataProvider.Close();
            }
        }

        /// <summary>
        /// Deletes one entity and what hangs off it, in this order: DELETE access check, facet
        /// links, entity links, granted rights, the base row, then stored files and binders for the
        /// type's FILE and BINDER fields. The facet, entity and rights steps stop the delete only
        /// on errors of type EXCEPTION; any other non-null result from them is ignored and the
        /// delete goes on.
        /// </summary>
        public OMError Delete(ulong EntityID, ulong EntityTypeID)
        {
            OMError ErrorObj = null, DBErrorObj = null, DeleteErrorObj = null;
            string TableName = null, PrimaryKeyName = null, TypeName = null;
            XmlDocument TypeDetailXmlDoc = null;
            Assembly AsseObj = null;
            EFAssociation EFAssoObj = null;
            Authorization AuthorizationObj = null;
            Boolean b_AccessValid = false;
            StringBuilder strBuilder = null;
            bool bInternalCall = false;
            ETFTManagement.EntityType objEntityType = null;
            string entityTypeXML = null;
            OMError errorObj = null;
            XmlDocument entityTypeXMLDoc = null;
            XmlNodeList nodelist = null;
            string XmlNodeContent = null;
            XmlDocument fileDoc = null;
            XmlNode fileNode = null;
            StringBuilder fileSystemBuilder = null;
            XmlNode binderNameNode = null;
            XmlDocument binderDoc = null;
            string strBinderXML = null;
            string fieldname = null;
            string strschemaid = null;
            try
            {
                if (OMDataManager==null)
                {
                OMDataManager = new DataManager(TenantName);
                bInternalCall = true;
                InternalCall = true;
                }
                // Set on the shared provider before any other call and not reset anywhere in this
                // method.
                OMDataManager.DataProvider.IsOperationDeleteInstance = true;

                // Created before the checks because the same object is reused later to revoke
                // rights on the instance.
                AuthorizationObj = new Authorization(OMDataManager);
                AuthorizationObj.InternalCall = true;
                // Access is checked on the ID alone, before the type metadata is read, so a denied
                // delete touches nothing else.
                ErrorObj = AuthorizationObj.IsAccessValid(EntityID, UserID, "DELETE", ref b_AccessValid);
                if (ErrorObj != null)
                {
                    DeleteErrorObj = new OMError(OMErrorCodes.OM_ENTITY_DELETION_FAILED, "Authorization Failed", OMErrorObjectType.ENTITY, "Entity", ErrorObj.ErrorType, ErrorObj.ExceptionObject, ErrorObj.ErrorXML);
                    return DeleteErrorObj;
                }
                if (!b_AccessValid)
                {
                    strBuilder = new StringBuilder();
                    // The denial message carries the numeric type ID, because the type name has
                    // not been read yet at this point.
                    strBuilder.AppendFormat("Access Denied while deleting for ID = {0} of Type = {1}", EntityID, EntityTypeID);
                    DeleteErrorObj = new OMError(OMErrorCodes.OM_ENTITY_DELETION_FAILED, strBuilder.ToString(), OMErrorObjectType.ENTITY, "Entity", OMErrorType.OTHERS, null, null);
                    return DeleteErrorObj;
                }

                // The ID overload reads ENTITYTYPE by ENTITYTYPEID; the name read from it is used
                // only in DeleteEntity's error.
                ErrorObj = getEntityTypeDetailsFromDB(EntityTypeID, ref TypeDetailXmlDoc);
                if (ErrorObj != null)
                {
                    return ErrorObj;
                }
                TableName = TypeDetailXmlDoc.SelectSingleNode("ENTITYTYPE/TABLENAME").InnerText;
                PrimaryKeyName = TypeDetailXmlDoc.SelectSingleNode("ENTITYTYPE/PRIMARYKEY").InnerText;
                TypeName = TypeDetailXmlDoc.SelectSingleNode("ENTITYTYPE/ENTITYTYPENAME").InnerText;

                //Disassociate all the facet associations of this entity
                EFAssoObj = new EFAssociation(OMDataManager);
                // The association helper works on the same DataManager and is flagged
                // InternalCall, as the Authorization object above is.
                EFAssoObj.InternalCall = true;
                DBErrorObj = EFAssoObj.DisassociateFacets(EntityID);
                // Only an EXCEPTION-type error aborts here; its message and details are kept and
                // reported under the deletion code.
                if (DBErrorObj != null && DBErrorObj.ErrorType == OMErrorType.EXCEPTION)
                {
                    DeleteErrorObj = new OMError(OMErrorCodes.OM_ENTITY_DELETION_FAILED, DBErrorObj.ErrorMessage, OMErrorObjectType.ENTITY, "Entity", DBErrorObj.ErrorType, DBErrorObj.ExceptionObject, DBErrorObj.ErrorXML);
                    return DeleteErrorObj;
                }

                //Disassociate all the entity associations that are pointed to or from this entity
                AsseObj = new Assembly(UserID, CurrentLanguage, TenantName, OMDataManager);
                // Built with this instance's user, language and tenant on the shared DataManager,
                // like every Assembly created in this class.
                AsseObj.InternalCall = true;
                DBErrorObj = AsseObj.DisassociateEntities(EntityID);
                if (DBErrorObj != null && DBErrorObj.ErrorType == OMErrorType.EXCEPTION)
                {
                    DeleteErrorObj = new OMError(OMErrorCodes.OM_ENTITY_DELETION_FAILED, DBErrorObj.ErrorMessage, OMErrorObjectType.ENTITY, "Entity", DBErrorObj.ErrorType, DBErrorObj.ExceptionObject, DBErrorObj.ErrorXML);
                    return DeleteErrorObj;
                }

                //Revoke authorization that are granted on this entity from each user
                DBErrorObj = AuthorizationObj.RevokeAuthorizationOnInstance(EntityID);
                if (DBErrorObj != null && DBErrorObj.ErrorType == OMErrorType.EXCEPTION)
                {
                    DeleteErrorObj = new OMError(OMErrorCodes.OM_ENTITY_DELETION_FAILED, DBErrorObj.ErrorMessage, OMErrorObjectType.ENTITY, "Entity", DBErrorObj.ErrorType, DBErrorObj.ExceptionObject, DBErrorObj.ErrorXML);
                    return DeleteErrorObj;
                }

                //Delete Entity from its base table
                DBErrorObj = DeleteEntity(EntityID, TypeName, TableName, PrimaryKeyName);
                if (DBErrorObj != null)
                {
                    return DBErrorObj;
                }

                // The full entity type definition is read, not just the ENTITYTYPE row, because
                // the FIELD elements with FIELDTYPE, SCHEMAID and FIELDNAME are needed to find
                // file and binder columns.
                objEntityType = new ETFTManagement.EntityType(OMDataManager);
                errorObj = objEntityType.Read(EntityTypeID, ref entityTypeXML);
                if (errorObj != null)
                {
                    return errorObj;
                }
                entityTypeXMLDoc = new XmlDocument();
                entityTypeXMLDoc.LoadXml(entityTypeXML);
                // //FIELD selects field definitions at any depth of the type XML.
                nodelist = entityTypeXMLDoc.SelectNodes("//FIELD");
                ErrorObj = null;
                // Collects one Delete instruction per stored file or binder; if nothing is
                // appended it stays exactly <FILESYSTEM> and the file system is not called.
                fileSystemBuilder = new StringBuilder();
                fileSystemBuilder.Append("<FILESYSTEM>");
                if (nodelist != null)
                {
                    foreach (XmlNode fieldNode in nodelist)  //<FIELD></FIELD>
                    {
                        // Field types are compared after ToUpper, so "File" and "FILE" both match;
                        // every other field type is skipped.
                        if(fieldNode.SelectSingleNode("FIELDTYPE").InnerText.ToUpper().CompareTo("FILE") == 0 ||
                            fieldNode.SelectSingleNode("FIELDTYPE").InnerText.ToUpper().CompareTo("BINDER") == 0)
                        {
                            strschemaid = fieldNode.SelectSingleNode("SCHEMAID").InnerText;

                            // For a binder field, the ALFS_BINDER row for this schema and entity
                            // is read first to get the binder's NAME for the instruction built
                            // below.
                            if(fieldNode.SelectSingleNode("FIELDTYPE").InnerText.ToUpper().CompareTo("BINDER") == 0)
                            {
                                // SCHEMAID and OBJECTID together select the binder row for this
                                // field of this entity.
                                ErrorObj = OMDataManager.DataProvider.AddClause("SCHEMAID", OMFieldDataType.Numeric, OMOperator.Equal, strschemaid.ToString(), OMConjunction.None);
                                if (ErrorObj != null)
                                {
                                    return ErrorObj;
                                }

                                ErrorObj = OMDataManager.DataProvider.AddClause("OBJECTID", OMFieldDataType.Numeric, OMOperator.Equal, EntityID.ToString(), OMConjunction.And);
                                if (ErrorObj != null)
                                {
                                    return ErrorObj;
                                }

                                // ReadRecord fills strBinderXML; when it stays null, no binder
                                // name or field name is taken for this field.
                                ErrorObj = OMDataManager.DataProvider.ReadRecord("BINDER", "ALFS_BINDER", null, ref strBinderXML);
                                if (ErrorObj != null)
                                {
                                    return ErrorObj;
                                }
                                if (strBinderXML != null)
                                {
                                    binderDoc = new XmlDocument();
                                    binderDoc.LoadXml(strBinderXML);
                                    // The binder name is the first NAME element in the row, the
                                    // field name comes from the FIELD metadata.
                                    binderNameNode = binderDoc.SelectSingleNode("//NAME");
                                    fieldname = fieldNode.SelectSingleNode("FIELDNAME").InnerText;
                                }
                            }
                            // The file query uses SCHEMAID, OBJECTID and OBJECTTYPE = ENTITY and
                            // runs for both FILE and BINDER fields, reading every matching
                            // ALFS_FILE row.
                            ErrorObj = OMDataManager.DataProvider.AddClause("SCHEMAID", OMFieldDataType.Numeric, OMOperator.Equal, strschemaid, OMConjunction.None);
                            if (ErrorObj != null)
                            {
                                return ErrorObj;
                            }

                            ErrorObj = OMDataManager.DataProvider.AddClause("OBJECTID", OMFieldDataType.Numeric, OMOperator.Equal, EntityID.ToString(), OMConjunction.None);
                            if (ErrorObj != null)
                            {
                                return ErrorObj;
                            }
                            ErrorObj = OMDataManager.DataProvider.AddClause("OBJECTTYPE", OMFieldDataType.Text, OMOperator.Equal, "ENTITY", OMConjunction.And);
                            if (ErrorObj != null)
                            {
                                return ErrorObj;
                            }
                            // XmlNodeContent receives all matching file rows as one XML string, or
                            // stays null when there are none.
                            ErrorObj = OMDataManager.DataProvider.ReadAllRecord("FILE", "ALFS_FILE", null, ref XmlNodeContent);
                            if (ErrorObj != null)
                            {
                                return ErrorObj;
                            }
                            // Nothing is appended when neither file rows nor a binder row were
                            // found for this field.
                            if (XmlNodeContent != null || strBinderXML != null)
                            {
                                if(fieldNode.SelectSingleNode("FIELDTYPE").InnerText.ToUpper().CompareTo("FILE") == 0)
                                {
                                    // For a FILE field only the first FILE element of the result
                                    // becomes a Delete entry, with its inner XML copied as it is.
                                    if (!string.IsNullOrEmpty(XmlNodeContent))
                                    {
                                        fileDoc = new XmlDocument();
                                        fileDoc.LoadXml(XmlNodeContent);
                                        fileNode = fileDoc.SelectSingleNode("//FILE");
                                        DBErrorObj = null;
                                        if (fileNode != null)
                                        {
                                            fileSystemBuilder.AppendFormat("<FILE Operation='Delete'>{0}</FILE>", fileNode.InnerXml);
                                        }
                                    }
                                }
                                else
                                {
                                    // A binder entry embeds the whole file query result, so the
                                    // file system receives every file of the binder together with
                                    // its name and field name in one instruction.
                                    fileSystemBuilder.AppendFormat("<BINDER Operation='Delete'><NAME>{0}</NAME><FIELDNAME>{1}</FIELDNAME>{2}</BINDER>", binderNameNode.InnerText, fieldname, XmlNodeContent);
                                }
                            }
                            // Both results are cleared so the next field's null test reflects only
                            // its own queries.
                            XmlNodeContent = null;
                            strBinderXML = null;
                        }
                    }
                    // Any appended entry makes the text longer than the opening tag; only then is
                    // the element closed and sent.
                    if (!fileSystemBuilder.ToString().Equals("<FILESYSTEM>"))
                    {
                        fileSystemBuilder.Append("</FILESYSTEM>");
                        try
                        {
                            // Without a FileSystemManager the method returns an external-system
                            // error before the commit below, so an owning call closes without
                            // committing.
                            if (OMDataManager.FileSystemManager == null)
                            {
                                return new OMError(OMErrorCodes.OM_FAILED_EXTERNAL_SYSTEM, "Entity Delete Failed. FileSystemManager is NULL in Entity.Delete call.", OMErrorObjectType.FILESYSTEM, "Entity", OMErrorType.OTHERS, null, null);
                            }

                            // ProcessFileSystem receives the entity ID, the object kind ENTITY,
                            // the type ID and the collected instructions; its error is returned
                            // unchanged.
                            DBErrorObj = ((FileAccessLayer.FileSystemManager)OMDataManager.FileSystemManager).ProcessFileSystem(EntityID, "ENTITY", EntityTypeID, fileSystemBuilder.ToString());
                            if (DBErrorObj != null)
                            {
                                return DBErrorObj;
                            }
                        }
                        catch
                        {
                            // Rethrown so the outer catch logs it as Entity Deletion Failed
                            // together with the IDs.
                            throw;
                        }
                    }
                }

                // The ID is recorded with the ENTITY kind on the provider only after every earlier
                // step has succeeded.
                OMDataManager.DataProvider.AddInstanceIdToDeletedInstanceDictionary(EntityID, "ENTITY");
                // As in Update, only an owning call commits.
                if (bInternalCall)
                    OMDataManager.DataProvider.Commit();
                return null;
            }
            catch (Exception ex)
            {
                if (strBuilder != null)
                {
                    strBuilder.Remove(0, strBuilder.Length);
                }
                else
                {
                    strBuilder = new StringBuilder();
                }
                // The log text carries both IDs, e.g. "EntityID: 500 EntityTypeID: 10", since
                // there is no input XML here.
                strBuilder.AppendFormat("{0}{1}{2}{3}", "MethodName: public OMError Delete(ulong EntityID, ulong EntityTypeID) EntityID: ", EntityID.ToString(), " EntityTypeID: ", EntityTypeID.ToString());
                DeleteErrorObj = new OMError(OMErrorCodes.OM_ENTITY_DELETION_FAILED, "Entity Deletion Failed", OMErrorObjectType.ENTITY, "Entity", OMErrorType.EXCEPTION, ex, strBuilder.ToString());
                ExceptionTracing.LogError(TenantName, DeleteErrorObj);
                return DeleteErrorObj;
            }
            finally
            {
                if (bInternalCall)
                    OMDataManager.DataProvider.Close();
            }
        }

        /// <summary>
        /// Resolves the type name to ENTITYTYPEID and delegates to the ID overload. If this call
        /// opened the DataManager, the inner Delete finds it already set and neither commits nor
        /// closes, leaving both to this method.
        /// </summary>
        public OMError Delete(ulong EntityID, string EntityTypeName)
        {
            OMError DBErrorObj = null;
            OMError ErrorObj = null;
            XmlDocument xDocEntityTypeDescriptor = null;
            StringBuilder ExceptionBuilder = null;
            bool bInternalCall = false;
            XmlNode EntityTypeIDNode = null;
            ulong ulEntityTypeID = 0;
            try
            {

                if (OMDataManager==null)
                {
                OMDataManager = new DataManager(TenantName);
                bInternalCall = true;
                InternalCall = true;
                }

                // An unknown type name is reported before any access check or delete happens.
                ErrorObj = getEntityTypeDetailsFromDB(EntityTypeName, ref xDocEntityTypeDescriptor);
                if (ErrorObj != null)
                {
                    return ErrorObj;
                }
                EntityTypeIDNode = xDocEntityTypeDescriptor.SelectSingleNode("ENTITYTYPE/ENTITYTYPEID");
                ulEntityTypeID = Convert.ToUInt64(EntityTypeIDNode.InnerText);
                // Any error from the ID overload, including an access denial, is returned
                // unchanged.
                if ((DBErrorObj = Delete(EntityID, ulEntityTypeID)) != null)
                {
                    return DBErrorObj;
                }

                if (bInternalCall)
                OMDataManager.DataProvider.Commit();
                return null;
            }
            catch (Exception ex)
            {
                if (ExceptionBuilder != null)
                {
                    ExceptionBuilder.Remove(0, ExceptionBuilder.Length);
                }
                else
                {
                    ExceptionBuilder = new StringBuilder();
                }
                ExceptionBuilder.AppendFormat("{0}{1}{2}{3}", "MethodName: public OMError Delete(ulong EntityTypeID) EntityID: ", EntityID.ToString(), " EntityTypeName: ", EntityTypeName);
                // Unlike the ID overload, this exception error is returned without being logged
                // through ExceptionTracing and without error XML.
                DBErrorObj = new OMError(OMErrorCodes.OM_ENTITY_DELETION_FAILED, "Entity Deletion Failed", OMErrorObjectType.ENTITY, "Entity", OMErrorType.EXCEPTION, ex, null);
                return DBErrorObj;
            }
            finally
            {
                if (bInternalCall)
                    OMDataManager.DataProvider.Close();
            }
        }

        /// <summary>
        /// Creates (IsCreateData true) or updates the root entity of a hierarchical XML and then
        /// its related objects, returning the whole tree with generated keys in HierarchyXML.
        /// Children carrying a TYPE attribute are relationship sections; all other children are
        /// column data for the root. OMDataManager is read before any null check, so a DataManager
        /// must already be set, and the nested Create or Update therefore neither commits nor
        /// closes it.
        /// </summary>
        public OMError CreateAndUpdateData(Boolean IsCreateData, ref string HierarchyXML)
        {
            OMError objError = null;
            XmlDocument xDoc_HierarchyData = null;
            XmlDocument xDoc_RelationshipDetails = null;
            XmlDocument xDoc_UpdatedHierarchyData = null;
            XmlNode xmlNode_DocumentElement = null;
            XmlNode xmlNode_UpdatedEntity = null;
            XmlNodeList xmlNodeList = null;
            XmlAttribute xmlAttribute_Type = null;
            StringBuilder strBuilder_GetXML = null;
            string str_EntityXML = null;
            string str_RelationshipDetailsXML = null;
            string str_ErrorMessage = null;

            try
            {
                str_ErrorMessage = IsCreateData ? "CreateData" : "UpdateData";
                // Trace lines bracket the run only when tracing is enabled on the DataManager;
                // error returns skip the closing trace.
                if(OMDataManager.TraceEnabled)
                    ExceptionTracing.TraceLog("Beginning " + str_ErrorMessage, "ENTITY", TenantName, System.DateTime.Now);

                // Oracle and Oracle Express run each query immediately; every other database type
                // defers them, and the queued work is run through ExecuteDeferredQueries at each
                // successful return below.
                if (OMDataManager.DataBaseType.ToUpper() == "ORACLE" || OMDataManager.DataBaseType.ToUpper() == "ORACLEEXPRESS")
                {
                    OMDataManager.DataProvider.IsQueryExecutionDeferred = false;
                }
                else
                {
                    OMDataManager.DataProvider.IsQueryExecutionDeferred = true;
                }
                // Fetch all the relationship data from the incoming hierarchical xml
                strBuilder_GetXML = new StringBuilder(500);
                xDoc_HierarchyData = new XmlDocument();
                xDoc_HierarchyData.XmlResolver = null;
                xDoc_HierarchyData.LoadXml(HierarchyXML);
                xmlNode_DocumentElement = xDoc_HierarchyData.DocumentElement;

                // create the input xml for CreateEntity method
                strBuilder_GetXML.Append("<" + xmlNode_DocumentElement.Name + ">");
                xmlNodeList = xmlNode_DocumentElement.ChildNodes;
                foreach (XmlNode xmlNode_Node in xmlNodeList)
                {
                    // Presence alone matters: a TYPE attribute with any value, not just Relation,
                    // keeps the child out of the entity data.
                    xmlAttribute_Type = xmlNode_Node.Attributes["TYPE"];
                    if (xmlAttribute_Type == null)
                    {
                        // only non-relationship types should be added to create or update
                        strBuilder_GetXML.Append(xmlNode_Node.OuterXml);
                    }
                }
                strBuilder_GetXML.Append("</" + xmlNode_DocumentElement.Name + ">");

                str_EntityXML = strBuilder_GetXML.ToString();

                // create the target entity
                if (IsCreateData)
                {
                    // Create rewrites str_EntityXML with the generated key and defaults and sets
                    // PrimaryKey and EntityTypeID, which ManageRelatedObjects uses below as the
                    // source of the first-level links.
                    objError = Create(ref str_EntityXML);
                }
                else
                {
                    // Update leaves str_EntityXML unchanged but still sets PrimaryKey and
                    // EntityTypeID from the key element and the metadata.
                    objError = Update(str_EntityXML);
                }

                if (objError != null)
                    return objError;

                // Fetch all the relationships
                objError = GetRelationshipDetails(xmlNode_DocumentElement, ref str_RelationshipDetailsXML);
                if (objError != null)
                    return objError;

                // if there are no relationships, return the target entity xml
                if (string.IsNullOrEmpty(str_RelationshipDetailsXML))
                {
                    if (OMDataManager.DataProvider.IsQueryExecutionDeferred)
                    {
                        // Queued queries are executed here because this return skips the flush at
                        // the end of the method.
                        objError = OMDataManager.DataProvider.ExecuteDeferredQueries();
                        if (objError != null)
                            return objError;
                    }
                    // Without relationships the result is the created or updated entity XML alone,
                    // without the relation sections.
                    HierarchyXML = str_EntityXML;
                    return null;
                }

                // process each relationship
                xDoc_UpdatedHierarchyData = new XmlDocument();
                // The output tree starts from the created or updated entity XML, so related
                // results are appended under a root that already carries the new key.
                xDoc_UpdatedHierarchyData.LoadXml(str_EntityXML);
                xmlNode_UpdatedEntity = xDoc_UpdatedHierarchyData.DocumentElement;
                xDoc_RelationshipDetails = new XmlDocument();
                // Holds the RELATIONSHIPTYPECOLLECTION that ManageRelatedObjects searches by
                // relationship name at every level.
                xDoc_RelationshipDetails.LoadXml(str_RelationshipDetailsXML);

                // Starts the recursion at the input root, which has no TYPE attribute; the root's
                // own type and key are passed as the source of its first-level links.
                objError = ManageRelatedObjects(IsCreateData, xmlNode_DocumentElement, xDoc_RelationshipDetails, EntityTypeID.ToString(), PrimaryKey.ToString(), xmlNode_UpdatedEntity,
                                                ref xDoc_UpdatedHierarchyData);
                if (objError != null)
                    return objError;

                // Same flush as above, now after all related objects and links were queued.
                if(OMDataManager.DataProvider.IsQueryExecutionDeferred)
                {
                    objError = OMDataManager.DataProvider.ExecuteDeferredQueries();
                    if (objError != null)
                        return objError;
                }

                // The returned tree mirrors the input: entity data first, then each relation
                // section holding the created, updated or linked objects.
                HierarchyXML = xDoc_UpdatedHierarchyData.OuterXml;
                if (OMDataManager.TraceEnabled)
                    ExceptionTracing.TraceLog("Exiting " + str_ErrorMessage, "ENTITY", TenantName, System.DateTime.Now);

                return null;
            }
            catch (Exception ex)
            {
                // The error code follows the mode, create or modify; the exception is returned
                // without logging.
                objError = new OMError(IsCreateData ? OMErrorCodes.OMDB_FAILED_TO_CREATE_ENTITY : OMErrorCodes.OMDB_FAILED_TO_MODIFY_ENTITY, 
                                                      "Exception while " + (IsCreateData ? "creating" : "updating") + " entity",
                                                      OMErrorObjectType.ENTITY, "ENTITY", OMErrorType.EXCEPTION,
                                                      ex, null);
                return objError;                
            }
        }

        /// <summary>
        /// Reads the ALOM_ENTITYTYPE row whose ENTITYTYPENAME equals TypeName into a new document
        /// rooted at ENTITYTYPE. A read error, an empty result or any exception all come back as
        /// OM_INVALID_ENTITY_TYPE with the text EntityType Not Found; EntityTypeXMLDocument is
        /// assigned only on success.
        /// </summary>
        public OMError getEntityTypeDetailsFromDB(string TypeName, ref XmlDocument EntityTypeXMLDocument)
        {
            OMError DBErrorObj; 
            string EntityTypeString = null;
            
            try
            {
                // The name filter is placed on the shared provider for the ReadRecord right after
                // it; a failure to add it is returned as it is.
                DBErrorObj = OMDataManager.DataProvider.AddClause("ENTITYTYPENAME", OMFieldDataType.Text, OMOperator.Equal, TypeName, OMConjunction.And);
                if (DBErrorObj != null)
                {
                    return DBErrorObj;
                }

                DBErrorObj = OMDataManager.DataProvider.ReadRecord("ENTITYTYPE", "ALOM_ENTITYTYPE", null, ref EntityTypeString);
                if (DBErrorObj != null  || EntityTypeString=="" || EntityTypeString==null)
                {
                    OMError ErrorObj = new OMError(OMErrorCodes.OM_INVALID_ENTITY_TYPE,
                        "EntityType Not Found",
                        OMErrorObjectType.EntityType, "EntityType", DBErrorObj.ErrorType, DBErrorObj.ExceptionObject, null);
                    return ErrorObj;
                }
                // A fresh document is created and assigned to the ref argument, so any document
                // the caller passed in is replaced, not filled.
                EntityTypeXMLDocument = new XmlDocument();
                EntityTypeXMLDocument.LoadXml(EntityTypeString);

                return null;
            }
            catch (Exception ex)
            {
                OMError ErrorObj = new OMError(OMErrorCodes.OM_INVALID_ENTITY_TYPE,
                       "EntityType Not Found",
                       OMErrorObjectType.EntityType, "EntityType", OMErrorType.EXCEPTION, ex, null);
                return ErrorObj;
            }
        }

        /// <summary>
        /// Loads the ENTITYTYPE rows for a comma separated list of already quoted names into
        /// EntityTypeXMLDoc, which must be an existing document, then appends to each row a
        /// FIELDCOLLECTION element holding its ALOM_SCHEMA fields. BatchUpdate uses the result to
        /// find each type's table, key and field definitions.
        /// </summary>
        private OMError getEntityTypeDetails(string CommaSepratedEntityTypeNames, ref XmlDocument EntityTypeXMLDoc)
        {
            OMError objError = null;
            string strEntityTypeInfoXml = null;
            XPathDocument oXPathDocEntityTypeInfo;
            XPathNavigator oXPOverallEntityTypeInfoNav;

            string strEntityTypeId = null;
            XmlNode OMEntityTypeInfoXmlNode = null;
            StringBuilder objBuilder = null;

            try
            {
                objBuilder = new StringBuilder();
                // Wraps the list for the In operator, e.g. 'PERSON','ORDER' becomes
                // ('PERSON','ORDER').
                objBuilder.AppendFormat("({0})", CommaSepratedEntityTypeNames);
                objError = OMDataManager.DataProvider.AddClause("ENTITYTYPENAME", OMFieldDataType.Text, OMOperator.In, objBuilder.ToString(), OMConjunction.And);
                if (objError != null)
                {
                    return objError;
                }

                // Reads every matching type row in one query.
                objError = OMDataManager.DataProvider.ReadAllRecord("ENTITYTYPE", "ALOM_ENTITYTYPE", null, ref strEntityTypeInfoXml);
                if ((objError != null) || (string.IsNullOrEmpty(strEntityTypeInfoXml)))
                {
                    objError = new OMError(OMErrorCodes.OM_INVALID_ENTITY_TYPE, "EntityType Not Found",
                                                        OMErrorObjectType.EntityType, "EntityType", objError.ErrorType,
                                                        objError.ExceptionObject, null);
                    return objError;
                }

                // The document root holds one ENTITYTYPE child per type found; names without a row
                // are simply absent, and BatchUpdate reports those later per child.
                EntityTypeXMLDoc.LoadXml(strEntityTypeInfoXml);

                foreach (XmlNode OMEntityTypeInfoXmlNodeStep1 in EntityTypeXMLDoc.DocumentElement.ChildNodes)
                {
                    strEntityTypeId = OMEntityTypeInfoXmlNodeStep1.SelectSingleNode("ENTITYTYPEID").InnerText;
                    // Fields are filtered by OBJECTTYPEID equal to this type's ID, so one schema
                    // query runs per type.
                    objError = OMDataManager.DataProvider.AddClause("OBJECTTYPEID", OMFieldDataType.Numeric, OMOperator.Equal, strEntityTypeId, OMConjunction.And);
                    if (objError == null)
                    {
                        // strEntityTypeInfoXml is reused for the field result; the type list was
                        // already loaded into the document above.
                        objError = OMDataManager.DataProvider.ReadAllRecord("FIELD", "ALOM_SCHEMA", null, ref strEntityTypeInfoXml);
                        if (objError == null)
                        {
                            // A type with no field rows gets no FIELDCOLLECTION element.
                            if (!string.IsNullOrEmpty(strEntityTypeInfoXml))
                            {
                                oXPathDocEntityTypeInfo = new XPathDocument(new StringReader(strEntityTypeInfoXml));
                                oXPOverallEntityTypeInfoNav = oXPathDocEntityTypeInfo.CreateNavigator();
                                // Only the inner XML of the returned FIELDCOLLECTION is copied
                                // into a new element created by EntityTypeXMLDoc, because nodes of
                                // one document cannot be appended to another directly.
                                oXPOverallEntityTypeInfoNav = oXPOverallEntityTypeInfoNav.SelectSingleNode("FIELDCOLLECTION");
                                OMEntityTypeInfoXmlNode = EntityTypeXMLDoc.CreateNode(XmlNodeType.Element, "FIELDCOLLECTION", "");
                                OMEntityTypeInfoXmlNode.InnerXml = oXPOverallEntityTypeInfoNav.InnerXml;
                                OMEntityTypeInfoXmlNodeStep1.AppendChild(OMEntityTypeInfoXmlNode);
                            }
                        }
                        else
                        {
                            // A failed field read stops at once and reports the type read failure
                            // with the inner error's details.
                            objError = new OMError(OMErrorCodes.OMII_FACETTYPE_READ_FAILED,
                                                                    "EntityType Read Failed",
                                                                    OMErrorObjectType.EntityType, "EntityType", objError.ErrorType,
                                                                    objError.ExceptionObject, null);
                            return objError;
                        }
                    }
                }

                return null;
            }
            catch (Exception ex)
            {
                objError = new OMError(OMErrorCodes.OMII_FACETTYPE_READ_FAILED,
                                                        "EntityType Read Failed",
                                                        OMErrorObjectType.EntityType, "EntityType", OMErrorType.EXCEPTION,
                                                        ex, null);
                return objError;
            }
        }

        /// <summary>
        /// Creates an entity from XML whose root may also hold relationship sections marked by
        /// Operation: RELATEDFACET, ASSOCIATEDENTITY and COMPOSEDENTITY, each as New (create, then
        /// link) or Associate (link existing IDs). The sections are cut out, the remaining root is
        /// created, and then each section is processed. HierarchyXML comes back as the created
        /// entity followed by the sections, with New sections replaced by the created objects' XML.
        /// </summary>
        public OMError CreateHierarchy(ref String HierarchyXML)
        {
            OMError objEntityOMError = null;
            XmlDocument objXmlDoc = null;
            XmlNode objDocElement = null;
            XmlNode objRelFacetNode = null;
            XmlNode objRFAssociateNode = null;
            XmlNode objAssEntityAssoNode = null;
            XmlNode objAssoEntityNode = null;
            XmlNode objCompEntityNode = null;
            XmlNode objCompEntityAssoNode = null;
            OMError objError = null;
            string strInputXml = null;
            StringBuilder objExceptionBuilder = null;
            OMError objDataError = null;
            try
            {
                objXmlDoc = new XmlDocument();
                objXmlDoc.XmlResolver = null;
                objXmlDoc.LoadXml(HierarchyXML);
                objDocElement = objXmlDoc.DocumentElement;
                // Only the first section of each kind is taken; a second RELATEDFACET with
                // Operation='New' would stay in the data passed to Create.
                objRelFacetNode = objDocElement.SelectSingleNode("RELATEDFACET[@Operation='New']");
                if (objRelFacetNode != null)
                {
                    objDocElement.RemoveChild(objRelFacetNode);
                }
                objRFAssociateNode = objDocElement.SelectSingleNode("RELATEDFACET[@Operation='Associate']");
                if (objRFAssociateNode != null)
                {
                    objDocElement.RemoveChild(objRFAssociateNode);
                }
                objAssEntityAssoNode = objDocElement.SelectSingleNode("ASSOCIATEDENTITY[@Operation='Associate']");
                if (objAssEntityAssoNode != null)
                {
                    objDocElement.RemoveChild(objAssEntityAssoNode);
                }
                objAssoEntityNode = objDocElement.SelectSingleNode("ASSOCIATEDENTITY[@Operation='New']");
                if (objAssoEntityNode != null)
                {
                    objDocElement.RemoveChild(objAssoEntityNode);
                }
                objCompEntityNode = objDocElement.SelectSingleNode("COMPOSEDENTITY[@Operation='New']");
                if (objCompEntityNode != null)
                {
                    objDocElement.RemoveChild(objCompEntityNode);
                }
                objCompEntityAssoNode = objDocElement.SelectSingleNode("COMPOSEDENTITY[@Operation='Associate']");
                if (objCompEntityAssoNode != null)
                {
                    objDocElement.RemoveChild(objCompEntityAssoNode);
                }
                // With the six sections removed, the remaining root is plain column data for
                // Create.
                strInputXml = objDocElement.OuterXml;
                // A separate Entity built on this DataManager performs the insert, and strInputXml
                // comes back with the generated key.
                Entity objEntity = new Entity(OMDataManager);
                if ((objEntityOMError = objEntity.Create(ref strInputXml)) != null)
                {
                    return objEntityOMError;
                }
                // Copied onto this instance because the entity link helpers below read this
                // PrimaryKey and EntityTypeID as the new entity's side; the facet helpers receive
                // them as arguments instead.
                this.m_PrimaryKey = objEntity.PrimaryKey;
                this.m_EntityTypeID = objEntity.EntityTypeID;
                // Sections run in a fixed order: new facets, existing facets, existing associated
                // entities, new associated entities, new composed entities, existing composed
                // entities. The first failure returns at once; links made before it are not undone
                // here.
                if (objRelFacetNode != null)
                {
                    // On success the ref node is replaced with a section holding the created
                    // facets' XML.
                    if ((objError = createAndAssociateFacets(objEntity.PrimaryKey, objEntity.EntityTypeID, ref objRelFacetNode)) != null)
                    {
                        return objError;
                    }
                }
                if (objRFAssociateNode != null)
                {
                    // Existing facets are linked by ID; the section node is returned unchanged.
                    if ((objError = associateFacets(objEntity.PrimaryKey, objEntity.EntityTypeID, ref objRFAssociateNode)) != null)
                    {
                        return objError;
                    }
                }
                if (objAssEntityAssoNode != null)
                {
                    if ((objError = associateRelatedEntities(ref objAssEntityAssoNode)) != null)
                    {
                        return objError;
                    }
                }
                if (objAssoEntityNode != null)
                {
                    // The whole document is passed so the replacement section can be imported into
                    // it.
                    if ((objError = createAndAssociateRelatedEntities(objXmlDoc, ref objAssoEntityNode)) != null)
                    {
                        return objError;
                    }
                }
                if (objCompEntityNode != null)
                {
                    if ((objError = createAndAssociateComposedEntities(objXmlDoc, ref objCompEntityNode)) != null)
                    {
                        return objError;
                    }
                }
                if (objCompEntityAssoNode != null)
                {
                    if ((objError = associateComposedEntities(ref objCompEntityAssoNode)) != null)
                    {
                        return objError;
                    }
                }
                // The output is rebuilt from strInputXml, which holds the generated key, and the
                // sections are imported back in the same fixed order, New ones now holding the
                // created objects.
                objXmlDoc = new XmlDocument();
                objXmlDoc.LoadXml(strInputXml);
                objDocElement = objXmlDoc.DocumentElement;
                if (objRelFacetNode != null)
                {
                    // ImportNode copies each section into the new document, whichever document it
                    // came from.
                    objDocElement.AppendChild(objXmlDoc.ImportNode(objRelFacetNode, true));
                }
                if (objRFAssociateNode != null)
                {
                    objDocElement.AppendChild(objXmlDoc.ImportNode(objRFAssociateNode, true));
                }
                if (objAssEntityAssoNode != null)
                {
                    objDocElement.AppendChild(objXmlDoc.ImportNode(objAssEntityAssoNode, true));
                }
                if (objAssoEntityNode != null)
                {
                    objDocElement.AppendChild(objXmlDoc.ImportNode(objAssoEntityNode, true));
                }
                if (objCompEntityNode != null)
                {
                    objDocElement.AppendChild(objXmlDoc.ImportNode(objCompEntityNode, true));
                }
                if (objCompEntityAssoNode != null)
                {
                    objDocElement.AppendChild(objXmlDoc.ImportNode(objCompEntityAssoNode, true));
                }
                HierarchyXML = objXmlDoc.OuterXml;
            }
            catch (Exception ex)
            {
                if (objExceptionBuilder != null)
                {
                    objExceptionBuilder.Remove(0, objExceptionBuilder.Length);
                }
                else
                {
                    objExceptionBuilder = new StringBuilder();
                }
                // The same method-name text is used by every hierarchy helper's error below, so
                // logs identify the entry point rather than the helper.
                objExceptionBuilder.AppendFormat("MethodName: public OMError CreateHierarchy(ref String InputXML)");
                objDataError = new OMError(OMErrorCodes.OMDB_ENTITY_CREATION_FAILED, "Entity Hierarchical Creation Failed", OMErrorObjectType.ENTITY,
                     "Entity", OMErrorType.EXCEPTION, ex, objExceptionBuilder.ToString());
                ExceptionTracing.LogError(TenantName, objDataError);
                return objDataError;
            }
            return null;
        }

        /// <summary>
        /// Runs one filtered multi-row update per child of the root, each child named after an
        /// entity type and holding new column values plus a FILTERLIST that selects the rows.
        /// Failures are recorded in place: an ERRORCOLLECTION element with the serialized error is
        /// appended to the failing child, and the annotated root becomes the ErrorXML of the
        /// returned error. The method returns null when no child failed or was denied.
        /// </summary>
        public OMError BatchUpdate(ref String InputXML)
        {
            OMError objOMError = null;

            StringBuilder objExceptionBuilder = null;

            XmlDocument objInputXmlDocument = null;
            XmlDocument MetadataXMLDoc = null;
            XmlNode objDocElement = null;
            StringBuilder objEntityTypeNames = null;
            string strSeparator = null;
            StringCollection objUniqueEntityTypesCollection = null;
            Authorization authObject = null;
            string strGroupIDs = null;
            uint ui_AllowPartialAccess = 0;
            XmlNode objChildNode = null;
            XmlNode objFilterListNode = null;
            BatchUpdateInputParam objBatchUpdateInputParam = null;
            BatchUpdateOutputParam objBatchUpdateOutputParam = null;
            XmlNode objEntityTypeInfoNode = null;
            uint ui_ForbidPartialBatchUpdate = 0;
            XmlNode objForbidPartialBatchUpdateAttribNode = null;
            XmlNode objErrorCollectionNode = null;
            bool bErrorFlag = false;
            bool bAccessDeniedFlag = false;
            StringBuilder strBuilder_EntityData = null;
            StringBuilder strBuilder_IDCollection = null;

            Boolean bAccessCheckRequired = true;
            XmlNode objAccessCheckRequiredAttribNode = null;

            Boolean bAuthorizationRequired = true;

            try
            {
                objInputXmlDocument = new XmlDocument();
                objInputXmlDocument.XmlResolver = null;
                objEntityTypeNames = new StringBuilder();
                objUniqueEntityTypesCollection = new StringCollection();
                // Created here because getEntityTypeDetails loads into the document it is given.
                MetadataXMLDoc = new XmlDocument();
                strBuilder_EntityData = new StringBuilder();
                strBuilder_IDCollection = new StringBuilder();

                objInputXmlDocument.LoadXml(InputXML);
                objDocElement = objInputXmlDocument.DocumentElement;
                // Create a new node to return output as per following format
                //   <ERRORCOLLECTION>
                //       <ENTITY_TYPE>
                //       <ERROR/>
                //       </ENTITY_TYPE>
                //    </ERRORCOLLECTION>
                objErrorCollectionNode = objInputXmlDocument.CreateElement("ERRORCOLLECTION");

                if (objDocElement.ChildNodes.Count > 0)
                {
                    // Get a base table list for each entity type
                    foreach (XmlNode objEntityTypeNode_Tmp in objDocElement.ChildNodes)
                    {
                        // Uniqueness is case-insensitive but the first spelling seen goes into the
                        // list; e.g. children PERSON, Person and ORDER give 'PERSON','ORDER'.
                        if (!objUniqueEntityTypesCollection.Contains(objEntityTypeNode_Tmp.Name.ToUpper()))
                        {
                            objUniqueEntityTypesCollection.Add(objEntityTypeNode_Tmp.Name.ToUpper());
                            // strSeparator is null on the first pass, which formats as nothing,
                            // and a comma afterwards.
                            objEntityTypeNames.AppendFormat("{0}'{1}'", strSeparator, objEntityTypeNode_Tmp.Name);
                            if (strSeparator == null)
                                strSeparator = ",";
                        }
                    }
                    
                    // One metadata read covers all types; a failure here ends the batch before any
                    // update.
                    objOMError = getEntityTypeDetails(objEntityTypeNames.ToString(), ref MetadataXMLDoc);
                    if (objOMError != null)
                    {
                        return objOMError;
                    }
                }

                // Read attribute, if not specified consider as TRUE
                objEntityTypeInfoNode = objDocElement.Attributes.GetNamedItem("ForbidPartialBatchUpdate");
                // ui_AllowPartialAccess becomes 1 only when the root says
                // ForbidPartialBatchUpdate="false" in any case; an absent attribute or any other
                // value keeps 0.
                if (objEntityTypeInfoNode != null)
                {
                    if(objEntityTypeInfoNode.Value.ToUpper()=="FALSE")
                        ui_AllowPartialAccess = 1;
                }
                // AuthorizationRequired works the other way round: it defaults to true and only a
                // case-insensitive "false" turns the access check off.
                objEntityTypeInfoNode = objDocElement.Attributes.GetNamedItem("AuthorizationRequired");
                if (objEntityTypeInfoNode != null)
                {
                    if (string.Compare(objEntityTypeInfoNode.Value, "false",true)==0)
                        bAuthorizationRequired = false;
                }

                foreach (XmlNode objParentNode in objDocElement.ChildNodes)
                {
                    // Each child may override both root settings with its own attribute.
                    objForbidPartialBatchUpdateAttribNode = objParentNode.Attributes.GetNamedItem("ForbidPartialBatchUpdate");
                    // Read the xml attribute, if not specified, use the value assigned at the root node
                    if (objForbidPartialBatchUpdateAttribNode != null)
                    {
                        if (objForbidPartialBatchUpdateAttribNode.Value.ToUpper() == "FALSE")
                            ui_ForbidPartialBatchUpdate = 1;
                        else
                            ui_ForbidPartialBatchUpdate = 0;
                    }
                    else
                    {
                        ui_ForbidPartialBatchUpdate = ui_AllowPartialAccess;
                    }

                    objAccessCheckRequiredAttribNode = objParentNode.Attributes.GetNamedItem("AuthorizationRequired");
                    // Read the xml attribute, if not specified, use the value assigned at the root node
                    if (objAccessCheckRequiredAttribNode != null)
                    {
                        if (objAccessCheckRequiredAttribNode.Value.ToUpper() == "FALSE")
                            bAccessCheckRequired = false;
                        else
                            bAccessCheckRequired = true;
                    }
                    else
                    {
                        bAccessCheckRequired = bAuthorizationRequired;
                    }

                    // Group IDs are fetched once, for the first child that needs an access check,
                    // and reused for later children; a failure resets them to null so the next
                    // child that needs them tries again.
                    if (bAccessCheckRequired && strGroupIDs == null)
                    {
                        authObject = new Authorization(OMDataManager);
                        objOMError = authObject.GetGroupIDList(ref strGroupIDs, UserID);
                        if (objOMError != null)
                        {
                            strGroupIDs = null;
                            bErrorFlag = true;

                            // The error is serialized into a clone of the template and attached to
                            // the failing child in the input document.
                            objChildNode = objErrorCollectionNode.CloneNode(true);
                            objChildNode.InnerXml = objOMError.Serialize();
                            objParentNode.AppendChild(objChildNode);

                            // IsOperationInTransaction decides whether one failure ends the whole
                            // batch or only skips this child.
                            if (IsOperationInTransaction)
                            {
                                // if the transaction has been rolled back, no need to proceed further
                                break;
                            }
                            else
                            {
                                // if the transaction has not been rolled back, proceed to the next step
                                continue;
                            }
                        }
                    }

                    // Works on a clone so the FILTERLIST can be split from the values without
                    // altering the input child, which may later receive an error element. Each
                    // child is expected to hold a FILTERLIST; without one RemoveChild throws and
                    // the whole batch returns the exception error.
                    objChildNode = objParentNode.CloneNode(true);
                    objFilterListNode = objChildNode.SelectSingleNode("FILTERLIST");
                    objChildNode.RemoveChild(objFilterListNode);

                    objBatchUpdateInputParam = new BatchUpdateInputParam();

                    // The builder is cleared and reused for each child's lookup path.
                    strBuilder_EntityData.Remove(0, strBuilder_EntityData.Length);
                    // The type is looked up by the upper-cased child name, e.g.
                    // ENTITYTYPE[ENTITYTYPENAME='PERSON'], so it matches metadata names stored in
                    // upper case.
                    strBuilder_EntityData.AppendFormat("ENTITYTYPE[ENTITYTYPENAME='{0}']",objParentNode.Name.ToUpper());
                    objEntityTypeInfoNode = MetadataXMLDoc.DocumentElement.SelectSingleNode(strBuilder_EntityData.ToString());
                    // It is conceived that the Entity Type name is provided correctly by the user.
                    if (objEntityTypeInfoNode != null)
                    {
                        objBatchUpdateInputParam.TableName = objEntityTypeInfoNode.SelectSingleNode("TABLENAME").InnerText;
                        
                        objBatchUpdateInputParam.PrimaryKeyName = objEntityTypeInfoNode.SelectSingleNode("PRIMARYKEY").InnerText;
                        // The filter goes over as XML and the values as the clone without its
                        // FILTERLIST.
                        objBatchUpdateInputParam.FilterListXML = objFilterListNode.OuterXml;
                        objBatchUpdateInputParam.InputXML = objChildNode.OuterXml;
                        // Gets the per-child value, 1 when the child or root said
                        // ForbidPartialBatchUpdate="false", otherwise 0.
                        objBatchUpdateInputParam.AllowPartialAccess = ui_ForbidPartialBatchUpdate;
                        objBatchUpdateInputParam.UserID = UserID.ToString();
                        // strGroupIDs is null when no access check has been needed so far.
                        objBatchUpdateInputParam.GroupIDs = strGroupIDs;
                        objBatchUpdateInputParam.AccessCheckRequired = bAccessCheckRequired;
                        
                        // The type row with its FIELDCOLLECTION is passed too, giving the provider
                        // the field definitions for this type.
                        objBatchUpdateInputParam.ObjectTypeInfoXML = objEntityTypeInfoNode.OuterXml;
                        objBatchUpdateInputParam.ObjectTypeName = objParentNode.Name.ToUpper();
                        // UpdateRecords fills objBatchUpdateOutputParam, including the IDs it was
                        // not allowed to write.
                        objOMError = OMDataManager.DataProvider.UpdateRecords(objBatchUpdateInputParam, ref objBatchUpdateOutputParam);
                        if (objOMError != null)
                        {
                            bErrorFlag = true;

                            objChildNode = objErrorCollectionNode.CloneNode(true);
                            objChildNode.InnerXml = objOMError.Serialize();
                            objParentNode.AppendChild(objChildNode);

                            if (IsOperationInTransaction)
                            {
                                // if the transaction has been rolled back, no need to proceed further
                                break;
                            }
                            else
                            {
                                // if the transaction has not been rolled back, proceed to the next step
                                continue;
                            }
                        }
                        // Denied IDs do not count as a failure: they add a PARTIAL
                        // ACM_WRITE_DENIED error listing the IDs, e.g.
                        // <IDCOLLECTION>11,12</IDCOLLECTION>, and processing continues even inside
                        // a transaction.
                        if (objBatchUpdateOutputParam.AccessDeniedIDCollection.Count > 0)
                        {
                            bAccessDeniedFlag = true;
                            // Reset so the ID list starts without a leading comma; the type name
                            // list that used it was built earlier.
                            strSeparator = null;
                            strBuilder_IDCollection.Remove(0, strBuilder_IDCollection.Length);
                            strBuilder_IDCollection.Append("<IDCOLLECTION>");

                            for (int i = 0; i < objBatchUpdateOutputParam.AccessDeniedIDCollection.Count; i++)
                            {
                                strBuilder_IDCollection.AppendFormat("{0}{1}", strSeparator, objBatchUpdateOutputParam.AccessDeniedIDCollection[i]);
                                if (strSeparator == null)
                                    strSeparator = ",";
                            }
                            strBuilder_IDCollection.Append("</IDCOLLECTION>");
                            // The child's upper-cased type name is the error's object name, so
                            // each denial shows which type it belongs to.
                            objOMError = new OMError(OMErrorCodes.ACM_WRITE_DENIED, "Write access not allowed",
                                                     OMErrorObjectType.ENTITY,
                                                     objParentNode.Name.ToUpper(), OMErrorType.PARTIAL, null, strBuilder_IDCollection.ToString());
                            objChildNode = objErrorCollectionNode.CloneNode(true);
                            objChildNode.InnerXml = objOMError.Serialize();
                            objParentNode.AppendChild(objChildNode);
                        }
                    }
                    else
                    {
                        // A child whose type has no metadata row fails without stopping the loop,
                        // even inside a transaction.
                        bErrorFlag = true;

                        objChildNode = objErrorCollectionNode.CloneNode(true);
                        objOMError = new OMError(OMErrorCodes.OMDB_INVALID_ENTITY_TYPE, "Entity type not found",
                                                 OMErrorObjectType.ENTITY,
                                                 "ENTITY", OMErrorType.OTHERS, null, null);
                        objChildNode.InnerXml = objOMError.Serialize();
                        objParentNode.AppendChild(objChildNode);
                    }
                    
                }
                
                // A hard failure outranks denials: OM_ENTITY_MODIFICATION_FAILED when any child
                // failed, otherwise a PARTIAL ACM_WRITE_DENIED; both carry the annotated root as
                // error XML.
                if (bErrorFlag || bAccessDeniedFlag)
                {
                    if (bErrorFlag)
                    {
                        objOMError = new OMError(OMErrorCodes.OM_ENTITY_MODIFICATION_FAILED, "Entity modification failed",
                                                 OMErrorObjectType.ENTITY,
                                                 "ENTITY", OMErrorType.OTHERS, null, objDocElement.OuterXml);
                    }
                    else
                    {
                        objOMError = new OMError(OMErrorCodes.ACM_WRITE_DENIED, "Access denied",
                                                 OMErrorObjectType.ENTITY,
                                                 "ENTITY", OMErrorType.PARTIAL, null, objDocElement.OuterXml);
                    }
                }
            }
            catch (Exception ex)
            {
                if (objExceptionBuilder != null)
                {
                    objExceptionBuilder.Remove(0, objExceptionBuilder.Length);
                }
                else
                {
                    objExceptionBuilder = new StringBuilder();
                }
                // The original input string, not the annotated document, is logged with the
                // exception.
                objExceptionBuilder.AppendFormat("{0}{1}", "MethodName: public OMError BatchUpdate(ref String InputXML) InputXML: ", InputXML);
                objOMError = new OMError(OMErrorCodes.OM_ENTITY_MODIFICATION_FAILED, "Entity Modification throwing exception.", OMErrorObjectType.ENTITY, "Entity", OMErrorType.EXCEPTION, ex, objExceptionBuilder.ToString());
                ExceptionTracing.LogError(TenantName, objOMError);
                return objOMError;
            }
            
            return objOMError;
        }

        #region Private Methods

        /// <summary>
        /// Removes the base row whose key column equals EntityID. A clause error is returned as it
        /// is, while a delete error is wrapped with the type name as the object name.
        /// </summary>
        private OMError DeleteEntity(ulong EntityID, string TypeName, string TableName, string PrimaryKeyName)
        {
            OMError objDBError;
            OMError objErrorMessage;
            
            objDBError = OMDataManager.DataProvider.AddClause(PrimaryKeyName, OMFieldDataType.Numeric, OMOperator.Equal, EntityID.ToString(), OMConjunction.And);
            if (objDBError != null)
            {
                return objDBError;
            }

            // DeleteRecord uses the key clause queued just above.
            objDBError = OMDataManager.DataProvider.DeleteRecord(TableName);
            if(objDBError != null)
            {
                objErrorMessage = new OMError(OMErrorCodes.OMDB_ENTITY_DELETION_FAILED, "Entity Deletion Failed", OMErrorObjectType.ENTITY, TypeName, objDBError.ErrorType, objDBError.ExceptionObject, objDBError.ErrorXML);
                return objErrorMessage;
            }
            return null;
        }

        /// <summary>
        /// Links or unlinks the source object and an existing object whose ID is the text of
        /// RelationshipNode, e.g. &lt;MANAGER TYPE="Relation"&gt;700&lt;/MANAGER&gt;.
        /// DISASSOCIATE="true" unlinks, which is refused in create mode, and PARENTID="true" makes
        /// the node's object the container when both sides share a type. ObjectType is the
        /// relationship's upper-cased CONTAINSTYPE and picks assembly links for entities, and
        /// assembly or entity-facet links for facets.
        /// </summary>
        private OMError associateAndDisAssociateRelatedObject(Boolean b_IsCreateData, String ObjectType, string str_RelatedObjectPrimaryKey, string str_RelatedObjectTypeId, XmlNode RelationshipInfoNode, XmlNode RelationshipNode)
        {
            XmlDocument AssemblyData = null;
            XmlNode AssemblyNode = null;
            XmlNode AssemblyIdNode = null;
            XmlNode ContainerIdNode = null;
            XmlNode ContainerTypeIdNode = null;
            XmlNode ContainsIdNode = null;
            XmlNode ContainsTypeIdNode = null;
            XmlNode TypeNode = null;
            XmlNode RelationshipTypeNode = null;
            XmlNode RelationshipTypeIdNode = null;
            Boolean bDissociate = false, bParentId = false;
            ulong lPrimaryKey = 0;
            OMError DBErrorObj = null;
            ulong lGeneratedID = 0;
            OMError objDataError = null;
            EFAssociation assoObject = null;
            Assembly asseObject = null;
            ulong containsType = 0, containerType = 0;
            OMError objError = null;

            try
            {
            if (RelationshipNode.Attributes["DISASSOCIATE"] != null)
            {
                // Convert.ToBoolean accepts only "true" or "false" in any case; other text throws
                // and the catch returns Associating with entity failed with the node's XML.
                bDissociate = Convert.ToBoolean(RelationshipNode.Attributes["DISASSOCIATE"].Value);
            }
            if (RelationshipNode.Attributes["PARENTID"] != null)
            {
                bParentId = Convert.ToBoolean(RelationshipNode.Attributes["PARENTID"].Value);
            }
            StringBuilder strBuilder = new StringBuilder();
            // Any ObjectType other than ENTITY or FACET does nothing and the method returns null.
            switch (ObjectType)
            {
                case "ENTITY":
                    if (!bDissociate)
                    {
                        AssemblyData = new XmlDocument();
                        AssemblyNode = AssemblyData.CreateElement("ASSEMBLY");                              //<ASSEMBLY>
                        AssemblyIdNode = AssemblyData.CreateElement("ASSEMBLYID");                          //<ASSEMBLYID>
                        ContainerIdNode = AssemblyData.CreateElement("CONTAINERID");                        //<CONTAINERID>
                        ContainerTypeIdNode = AssemblyData.CreateElement("CONTAINERTYPEID");                //<CONTAINERTYPEID>
                        ContainsIdNode = AssemblyData.CreateElement("CONTAINSID");                          //<CONTAINSID>
                        ContainsTypeIdNode = AssemblyData.CreateElement("CONTAINSTYPEID");                  //<CONTAINSTYPEID>
                        TypeNode = AssemblyData.CreateElement("TYPE");                                      //<TYPE>
                        RelationshipTypeNode = AssemblyData.CreateElement("RELATIONSHIPTYPE");              //<RELATIONSHIPTYPE>
                        RelationshipTypeIdNode = AssemblyData.CreateElement("RELATIONSHIPTYPEID");          //<RELATIONSHIPTYPEID>

                        // The generated ID becomes the ASSEMBLYID of the new link.
                        UniqueID.Read(ref lGeneratedID);
                        containsType=Convert.ToUInt64(RelationshipInfoNode.SelectSingleNode("CONTAINSTYPEID").InnerText);
                        containerType=Convert.ToUInt64(RelationshipInfoNode.SelectSingleNode("CONTAINERTYPEID").InnerText);
                        AssemblyIdNode.InnerText = lGeneratedID.ToString();
                        TypeNode.InnerText = ObjectType;
                        RelationshipTypeNode.InnerText = RelationshipInfoNode.SelectSingleNode("RELATIONSHIPTYPE").InnerText;
                        RelationshipTypeIdNode.InnerText = RelationshipInfoNode.SelectSingleNode("RELATIONSHIPTYPEID").InnerText;
                        // Direction: for a self relationship PARENTID decides; otherwise the side
                        // whose type equals CONTAINERTYPEID is the container. E.g. CONTAINERTYPEID
                        // 10, CONTAINSTYPEID 20, source type 20 with key 500 and node text 700
                        // gives container 700 of type 10 holding 500 of type 20.
                        if (containsType == containerType)
                        {
                            if (!bParentId)
                            {
                                ContainerIdNode.InnerText = str_RelatedObjectPrimaryKey;
                                ContainerTypeIdNode.InnerText = str_RelatedObjectTypeId;
                                ContainsIdNode.InnerText = RelationshipNode.InnerText;
                                ContainsTypeIdNode.InnerText = RelationshipInfoNode.SelectSingleNode("CONTAINSTYPEID").InnerText;
                            }
                            else
                            {
                                ContainerIdNode.InnerText = RelationshipNode.InnerText;
                                ContainerTypeIdNode.InnerText = RelationshipInfoNode.SelectSingleNode("CONTAINSTYPEID").InnerText;
                                ContainsIdNode.InnerText = str_RelatedObjectPrimaryKey;
                                ContainsTypeIdNode.InnerText = str_RelatedObjectTypeId;
                            }
                        }
                        else
                        {
                            // str_RelatedObjectTypeId is the source's type; when it is the
                            // container type, the source is the container and the node's ID the
                            // contained one.
                            if (Convert.ToUInt64(str_RelatedObjectTypeId)==containerType)
                            {
                                ContainerIdNode.InnerText = str_RelatedObjectPrimaryKey;
                                ContainerTypeIdNode.InnerText = str_RelatedObjectTypeId;
                                ContainsIdNode.InnerText = RelationshipNode.InnerText;
                                ContainsTypeIdNode.InnerText = RelationshipInfoNode.SelectSingleNode("CONTAINSTYPEID").InnerText;
                            }
                            else
                            {
                                ContainerIdNode.InnerText = RelationshipNode.InnerText;
                                ContainerTypeIdNode.InnerText = containerType.ToString();
                                ContainsIdNode.InnerText = str_RelatedObjectPrimaryKey;
                                ContainsTypeIdNode.InnerText = str_RelatedObjectTypeId;
                            }
                         }
                        AssemblyNode.AppendChild(AssemblyIdNode);
                        AssemblyNode.AppendChild(ContainerIdNode);
                        AssemblyNode.AppendChild(ContainerTypeIdNode);
                        AssemblyNode.AppendChild(ContainsIdNode);
                        AssemblyNode.AppendChild(ContainsTypeIdNode);
                        AssemblyNode.AppendChild(TypeNode);
                        AssemblyNode.AppendChild(RelationshipTypeNode);
                        AssemblyNode.AppendChild(RelationshipTypeIdNode);
                        AssemblyData.AppendChild(AssemblyNode);
                        // The link is written on the shared DataManager with this instance's user,
                        // language and tenant.
                        asseObject = new Assembly(UserID, CurrentLanguage, TenantName, OMDataManager);
                        if ((objDataError = asseObject.Associate(AssemblyData.OuterXml)) != null)
                        {
                            return objDataError;
                        }
                    }
                    else
                    {
                        // Unlinking is only allowed in update mode.
                        if (b_IsCreateData)
                        {
                            objDataError = new OMError(OMErrorCodes.OM_ENTITY_MODIFICATION_FAILED, "Disassociate is not allowed in CreateData", OMErrorObjectType.ENTITY, "Entity", OMErrorType.OTHERS, null, null);
                            return objDataError;
                        }
                        // Disassociate works out the same direction from the same inputs before
                        // removing the assembly.
                        DBErrorObj = Disassociate(RelationshipNode, RelationshipInfoNode, str_RelatedObjectPrimaryKey, str_RelatedObjectTypeId, bParentId);
                        if (DBErrorObj != null)
                        {
                            return DBErrorObj;
                        }
                    }
                    break;
                case "FACET":
                    bool bParentNodeEntity = false;
                    bool bCurrentNodeEntity = false;

                    // bParentNodeEntity: the relationship's container side is an entity, so a
                    // facet link becomes an entity-facet association rather than an assembly.
                    if ((RelationshipInfoNode.SelectSingleNode("CONTAINERTYPE").InnerText.CompareTo("ENTITY") == 0))
                        bParentNodeEntity = true;

                    // bCurrentNodeEntity: the element of the relationship row whose text equals
                    // the source type ID is CONTAINERTYPEID, meaning the source is the container
                    // entity and the node's ID is the facet.
                    if (bParentNodeEntity &&(RelationshipInfoNode.SelectSingleNode("*[text()='"+str_RelatedObjectTypeId+"']").Name.CompareTo("CONTAINERTYPEID") == 0))
                        bCurrentNodeEntity = true;
                    
                    string strContainerID = "", strContainsID = "";
                    if (bParentNodeEntity && !bCurrentNodeEntity)
                    {
                        // The source is then the facet and the node's ID the entity that contains
                        // it.
                        strContainerID = RelationshipNode.InnerText;
                        strContainsID = str_RelatedObjectPrimaryKey;
                    }
                    else if (bParentNodeEntity)
                    {
                        if (bCurrentNodeEntity)
                        {

                            // Here the source is the entity and the node's ID the contained facet.
                            strContainerID = str_RelatedObjectPrimaryKey;
                            strContainsID = RelationshipNode.InnerText;
                        }
                    }
                    if (!bDissociate){
                    // Facet-to-facet links use an assembly row typed FACET, with the direction
                    // worked out as for entities.
                    if (!bParentNodeEntity)
                    {
                        // The generated ID becomes the new assembly's ASSEMBLYID.
                        UniqueID.Read(ref lGeneratedID);
                        containsType=Convert.ToUInt64(RelationshipInfoNode.SelectSingleNode("CONTAINSTYPEID").InnerText);
                        containerType=Convert.ToUInt64(RelationshipInfoNode.SelectSingleNode("CONTAINERTYPEID").InnerText);

                        if (containsType == containerType )
                        {
                            if (!bParentId)
                            {
                                strContainerID = str_RelatedObjectPrimaryKey;
                                strContainsID = RelationshipNode.InnerText;
                            }
                            else
                            {
                                strContainerID = RelationshipNode.InnerText;
                                strContainsID = str_RelatedObjectPrimaryKey;
                            }
                        }
                        else
                        {
                            if (Convert.ToUInt64(str_RelatedObjectTypeId)==containerType)
                            {
                                strContainerID = str_RelatedObjectPrimaryKey;
                                strContainsID = RelationshipNode.InnerText;
                            }
                            else
                            {
                                strContainerID = RelationshipNode.InnerText;
                                strContainsID = str_RelatedObjectPrimaryKey;
                            }
                        }
                        strBuilder.Append("<ASSEMBLY>");                              //<ASSEMBLY>
                        strBuilder.Append("<ASSEMBLYID>" + lGeneratedID + "</ASSEMBLYID>");                          //<ASSEMBLYID>
                        strBuilder.Append("<CONTAINERID>" + strContainerID + "</CONTAINERID>");                //<CONTAINERID>
                        strBuilder.Append("<CONTAINSID>" + strContainsID + "</CONTAINSID>");                          //<CONTAINSID>
                        strBuilder.Append("<CONTAINERTYPEID>" + containerType + "</CONTAINERTYPEID>");                //<CONTAINERTYPEID>
                        strBuilder.Append("<CONTAINSTYPEID>" + containsType + "</CONTAINSTYPEID>");                  //<CONTAINSTYPEID>
                        strBuilder.Append("<TYPE>" + ObjectType + "</TYPE>");
                        strBuilder.Append("<RELATIONSHIPTYPE>" + RelationshipInfoNode.SelectSingleNode("RELATIONSHIPTYPE").InnerText + "</RELATIONSHIPTYPE>");              //<RELATIONSHIPTYPE>
                        strBuilder.Append("<RELATIONSHIPTYPEID>" + RelationshipInfoNode.SelectSingleNode("RELATIONSHIPTYPEID").InnerText + "</RELATIONSHIPTYPEID>");
                        strBuilder.Append("</ASSEMBLY>");

                        asseObject = new Assembly(UserID, CurrentLanguage, TenantName, OMDataManager);
                        if ((objDataError = asseObject.Associate(strBuilder.ToString())) != null)
                        {
                            return objDataError;
                        }
                    }
                        else
                    {
                        // Entity-facet links get their own generated ASSOCIATIONID and take the
                        // entity and facet type IDs straight from CONTAINERTYPEID and
                        // CONTAINSTYPEID.
                        UniqueID.Read(ref lPrimaryKey);
                        strBuilder.Append("<ENTITYFACETASSOCIATION>");
                        strBuilder.Append("<ASSOCIATIONID>" + lPrimaryKey + "</ASSOCIATIONID>");
                        strBuilder.Append("<ENTITYID>" + strContainerID + "</ENTITYID>");
                        strBuilder.Append("<ENTITYTYPEID>" + RelationshipInfoNode.SelectSingleNode("CONTAINERTYPEID").InnerText + "</ENTITYTYPEID>");
                        strBuilder.Append("<FACETID>" + strContainsID + "</FACETID>");
                        strBuilder.Append("<FACETTYPEID>" + RelationshipInfoNode.SelectSingleNode("CONTAINSTYPEID").InnerText + "</FACETTYPEID>");
                        strBuilder.Append("<RELATIONSHIPTYPEID>" + RelationshipInfoNode.SelectSingleNode("RELATIONSHIPTYPEID").InnerText + "</RELATIONSHIPTYPEID>");
                        strBuilder.Append("</ENTITYFACETASSOCIATION>");
                        assoObject = new EFAssociation(OMDataManager);
                        if ((objDataError = assoObject.Associate(strBuilder.ToString())) != null)
                        {
                            return objDataError;
                        }
                    }
                }
                else
                {
                    // As in the entity case, unlinking is refused in create mode.
                    if (b_IsCreateData)
                    {
                        objError = new OMError(OMErrorCodes.OM_ENTITY_MODIFICATION_FAILED, "Disassociate is not allowed in CreateData", OMErrorObjectType.ENTITY, "Entity", OMErrorType.OTHERS, null, null);
                        return objError;
                    }
                    // Facet-to-facet unlinks go through Disassociate; entity-facet unlinks call
                    // EFAssociation.Disassociate with the container side's ID first and the
                    // contained side's ID second.
                    if (!bParentNodeEntity)
                    {
                        DBErrorObj = Disassociate(RelationshipNode, RelationshipInfoNode, str_RelatedObjectPrimaryKey, str_RelatedObjectTypeId, bParentId);
                        if (DBErrorObj != null)
                        {
                            return DBErrorObj;
                        }
                    }
                    else if (bParentNodeEntity)
                    {
                        assoObject = new EFAssociation(OMDataManager);
                        if (bCurrentNodeEntity)
                        {
                            objDataError = assoObject.Disassociate(Convert.ToUInt64(str_RelatedObjectPrimaryKey), Convert.ToUInt64(RelationshipNode.InnerText));
                        }
                        else
                        {
                            objDataError = assoObject.Disassociate(Convert.ToUInt64(RelationshipNode.InnerText), Convert.ToUInt64(str_RelatedObjectPrimaryKey));
                        }

                        if (objDataError != null)
                        {
                            return objDataError;
                        }
                    }
                }
                    break;
            }
            }
            catch (Exception ex)
            {
                objError = new OMError(OMErrorCodes.OMDB_FAILED_TO_CREATE_ENTITY, "Associating with entity failed.", OMErrorObjectType.ENTITY, "Entity", OMErrorType.EXCEPTION, ex, RelationshipNode.OuterXml);
                return objError;
            }
            
            return null;
        }

        /// <summary>
        /// This method creates the target related object - entity / facet, based on Create or Update operation required
        /// 
        /// The method creates an association between the source object and target object, based on the relationship created.
        /// 
        /// </summary>
        /// <param name="b_IsCreateData">Flag to specify if Create/Update operation is to be performed on the target object</param>
        /// <param name="ObjectType">Specifies whether the target object is Entity or Facet</param>
        /// <param name="RelationshipInfoNode">Node from reltype_coltype containing information about the relationship</param>
        /// <param name="RelationshipNode">Incoming Xml node from hierarchial xml data</param>
        /// <returns>OMError. Returns null on success</returns>
        private OMError createAndUpdateRelatedObject(Boolean b_IsCreateData, String ObjectType, XmlNode RelationshipInfoNode, XmlNode RelationshipNode, XmlNode xmlNode_RelatedObject, 
                                                    string str_RelatedObjectPrimaryKey, string str_RelatedObjectTypeId, ref string str_CreatedObjectPrimaryKey,
                                                    ref string str_CreatedObjectTypeId, ref XmlNode xmlNode_ReturnRelatedObject)
        {
            // MODIFIED on xmlNode_RelatedObject picks the mode: absent creates a new object and
            // links it, true updates the object named by its key, false only looks up its key and
            // type; only the create mode writes a link here. The resulting key and type go out
            // through the ref strings, and xmlNode_ReturnRelatedObject receives the object's data
            // XML.
            Boolean bParentNodeEntity = false;

            Entity entObject = null;
            OMError objError;
            String str_OperationTypeAttribValue = null;
            XmlAttribute ParentIdAttrib = null;
            Boolean bParentId = false;

            XmlDocument AssemblyData = null;
            XmlNode AssemblyNode = null;
            XmlNode AssemblyIdNode = null;
            XmlNode ContainerIdNode = null;
            XmlNode ContainerTypeIdNode = null;
            XmlNode ContainsIdNode = null;
            XmlNode ContainsTypeIdNode = null;
            XmlNode TypeNode = null;
            XmlNode RelationshipTypeNode = null;
            XmlNode RelationshipTypeIdNode = null;
            ulong lGeneratedID = 0;
            OMError objDataError = null;
            Facet objFacet = null;
            EFAssociation assoObject = null;
            XmlDocument XDoc_Attribute = null;
            string str_NameOfParentXMLNode = null;
            XmlAttribute XA_ModifiedObject = null;
            bool b_ModifyObject = false;
            bool b_IsNonModifiedObjectAvailable = false;
            ulong containsType=0, containerType=0;
            StringBuilder strBuilder = new StringBuilder();
            string str_ContainerID = null, str_ContainsID = null;

            bool bCurrentNodeEntity = false;
            
            try
            {
                // PARENTID is read from the relation element, not from the object element; true
                // makes the described object the container when both sides share a type.
                ParentIdAttrib = RelationshipNode.Attributes["PARENTID"];
                
                if (ParentIdAttrib != null)
                {
                    bParentId = Convert.ToBoolean(ParentIdAttrib.Value);
                }

                // Kept for the error's object name if anything below throws.
                str_NameOfParentXMLNode = xmlNode_RelatedObject.Name;

                // MODIFIED present means the object already exists; its value then chooses update
                // (true) or key lookup only (false).
                XA_ModifiedObject = xmlNode_RelatedObject.Attributes["MODIFIED"];
                if (XA_ModifiedObject != null)
                {
                    b_ModifyObject = Convert.ToBoolean(xmlNode_RelatedObject.Attributes["MODIFIED"].Value);
                    b_IsNonModifiedObjectAvailable = true;
                }

                switch (ObjectType)
                {
                    case "ENTITY":
                        // Relation children of the object are stripped and root attributes such as
                        // MODIFIED are dropped before Create or Update sees it;
                        // ManageRelatedObjects handles those children after this returns.
                        objError = ExtractDataForCreateOrUpdateObject(xmlNode_RelatedObject.OuterXml, ref str_OperationTypeAttribValue);
                        if (objError != null)
                            return objError;

                        if (!b_IsNonModifiedObjectAvailable)
                        {
                            entObject = new Entity(OMDataManager);
                            // Create fills the new key into str_OperationTypeAttribValue, which
                            // later becomes the returned node.
                            objError = entObject.Create(ref str_OperationTypeAttribValue);
                            if (objError != null)
                                return objError;

                            // The new entity's key and type become the source for links one level
                            // down.
                            str_CreatedObjectPrimaryKey = entObject.PrimaryKey.ToString();
                            str_CreatedObjectTypeId = entObject.EntityTypeID.ToString();

                            AssemblyData = new XmlDocument();
                            AssemblyNode = AssemblyData.CreateElement("ASSEMBLY");
                            AssemblyIdNode = AssemblyData.CreateElement("ASSEMBLYID");
                            ContainerIdNode = AssemblyData.CreateElement("CONTAINERID");
                            ContainerTypeIdNode = AssemblyData.CreateElement("CONTAINERTYPEID");
                            ContainsIdNode = AssemblyData.CreateElement("CONTAINSID");
                            ContainsTypeIdNode = AssemblyData.CreateElement("CONTAINSTYPEID");
                            TypeNode = AssemblyData.CreateElement("TYPE");
                            RelationshipTypeNode = AssemblyData.CreateElement("RELATIONSHIPTYPE");
                            RelationshipTypeIdNode = AssemblyData.CreateElement("RELATIONSHIPTYPEID");

                            UniqueID.Read(ref lGeneratedID);
                            containsType=Convert.ToUInt64(RelationshipInfoNode.SelectSingleNode("CONTAINSTYPEID").InnerText);
                            containerType=Convert.ToUInt64(RelationshipInfoNode.SelectSingleNode("CONTAINERTYPEID").InnerText);
                            AssemblyIdNode.InnerText = lGeneratedID.ToString();
                            TypeNode.InnerText = ObjectType;
                            RelationshipTypeNode.InnerText = RelationshipInfoNode.SelectSingleNode("RELATIONSHIPTYPE").InnerText;
                            RelationshipTypeIdNode.InnerText = RelationshipInfoNode.SelectSingleNode("RELATIONSHIPTYPEID").InnerText;

                            // Same direction rules as associateAndDisAssociateRelatedObject, with
                            // the new entity in place of the node's ID; e.g. relationship
                            // CONTAINERTYPEID 10 and source type 10 with key 500 make 500 the
                            // container of the new entity.
                            if (containsType == containerType)
                            {
                                if (bParentId)
                                {
                                    ContainerIdNode.InnerText = entObject.PrimaryKey.ToString();
                                    ContainsIdNode.InnerText = str_RelatedObjectPrimaryKey;
                                }
                                else
                                {
                                    ContainerIdNode.InnerText = str_RelatedObjectPrimaryKey;
                                    ContainsIdNode.InnerText = entObject.PrimaryKey.ToString();
                                }
                            }
                            else
                            {
                                if (Convert.ToUInt64(str_RelatedObjectTypeId) == containerType)
                                {
                                    ContainerIdNode.InnerText = str_RelatedObjectPrimaryKey;
                                    ContainsIdNode.InnerText = entObject.PrimaryKey.ToString();
                                }
                                else
                                {
                                    ContainerIdNode.InnerText = entObject.PrimaryKey.ToString();
                                    ContainsIdNode.InnerText = str_RelatedObjectPrimaryKey;
                                }
                            }
                            // Unlike associateAndDisAssociateRelatedObject, the type IDs always
                            // come from the relationship row, whichever side each object is on.
                            ContainerTypeIdNode.InnerText = containerType.ToString();
                            ContainsTypeIdNode.InnerText = containsType.ToString();

                            AssemblyNode.AppendChild(AssemblyIdNode);
                            AssemblyNode.AppendChild(ContainerIdNode);
                            AssemblyNode.AppendChild(ContainerTypeIdNode);
                            AssemblyNode.AppendChild(ContainsIdNode);
                            AssemblyNode.AppendChild(ContainsTypeIdNode);
                            AssemblyNode.AppendChild(TypeNode);
                            AssemblyNode.AppendChild(RelationshipTypeNode);
                            AssemblyNode.AppendChild(RelationshipTypeIdNode);
                            AssemblyData.AppendChild(AssemblyNode);

                            Assembly asseObject = new Assembly(UserID, CurrentLanguage, TenantName, OMDataManager);
                            if ((objDataError = asseObject.Associate(AssemblyData.OuterXml)) != null)
                            {
                                return objDataError;
                            }
                        }
                        else
                        {
                            // Existing entities get no new link in this method; update or lookup
                            // only supplies the key and type that ManageRelatedObjects uses for
                            // the next level.
                            if (b_ModifyObject)
                            {
                                // Built with user, language and tenant, so Update checks WRITE
                                // access for this user.
                                entObject = new Entity(UserID, CurrentLanguage, TenantName, OMDataManager);
                                objError = entObject.Update(str_OperationTypeAttribValue);
                                if (objError != null)
                                    return objError;

                                str_CreatedObjectPrimaryKey = entObject.PrimaryKey.ToString();
                                str_CreatedObjectTypeId = entObject.EntityTypeID.ToString();
                            }
                            else
                            {
                                // The lookup reads the key column name from the type metadata and
                                // the key value from the object XML without reading any row.
                                objError = GetTypeIdPrimaryKeyOfRelatedObject("ENTITY", xmlNode_RelatedObject.Name, str_OperationTypeAttribValue,
                                                                              ref str_CreatedObjectTypeId, ref str_CreatedObjectPrimaryKey);
                                if (objError != null)
                                    return objError;
                            }
                        }
                        break;
                    case "FACET":
                        objError = ExtractDataForCreateOrUpdateObject(xmlNode_RelatedObject.OuterXml, ref str_OperationTypeAttribValue);
                        if (objError != null)
                            return objError;

                        // Same two flags as in associateAndDisAssociateRelatedObject.
                        if ((RelationshipInfoNode.SelectSingleNode("CONTAINERTYPE").InnerText.CompareTo("ENTITY") == 0))
                            bParentNodeEntity = true;
                        if (bParentNodeEntity && (RelationshipInfoNode.SelectSingleNode("*[text()='" + str_RelatedObjectTypeId + "']").Name.CompareTo("CONTAINERTYPEID") == 0))
                            bCurrentNodeEntity = true;

                        if (!b_IsNonModifiedObjectAvailable)
                        {
                            // When the container is an entity and the source is not it, the new
                            // object under the relation is the container entity, so an Entity is
                            // created instead of a Facet; otherwise the new object is a facet
                            // contained by the source.
                            if (bParentNodeEntity && !bCurrentNodeEntity)
                            {
                                entObject = new Entity(OMDataManager);
                                objError = entObject.Create(ref str_OperationTypeAttribValue);
                                if (objError != null)
                                    return objError;

                                // The new entity is the container and the source facet the
                                // contained side.
                                str_ContainerID = (str_CreatedObjectPrimaryKey = entObject.PrimaryKey.ToString());
                                str_CreatedObjectTypeId = entObject.EntityTypeID.ToString();
                                str_ContainsID = str_RelatedObjectPrimaryKey;
                            }
                            else
                            {
                                objFacet = new Facet(OMDataManager);
                                objError = objFacet.Create(ref str_OperationTypeAttribValue);
                                if (objError != null)
                                    return objError;

                                // The new facet is the contained side and the source the
                                // container, unless the block below recalculates it.
                                str_ContainsID = (str_CreatedObjectPrimaryKey = objFacet.PrimaryKey.ToString());
                                str_CreatedObjectTypeId = objFacet.FacetTypeID.ToString();
                                str_ContainerID = str_RelatedObjectPrimaryKey;
                            }

                            // Facet-to-facet: the direction is recalculated with the new facet's
                            // key; objFacet is always set here, because reaching this branch
                            // requires bParentNodeEntity to be false.
                            if (!bParentNodeEntity)
                            {
                                UniqueID.Read(ref lGeneratedID);
                                containsType = Convert.ToUInt64(RelationshipInfoNode.SelectSingleNode("CONTAINSTYPEID").InnerText);
                                containerType = Convert.ToUInt64(RelationshipInfoNode.SelectSingleNode("CONTAINERTYPEID").InnerText);

                                if (containsType == containerType)
                                {
                                    if (bParentId)
                                    {
                                        str_ContainerID = objFacet.PrimaryKey.ToString();
                                        str_ContainsID = str_RelatedObjectPrimaryKey;
                                    }
                                    else
                                    {
                                        str_ContainerID = str_RelatedObjectPrimaryKey;
                                        str_ContainsID = objFacet.PrimaryKey.ToString();
                                    }
                                }
                                else
                                {
                                    if (Convert.ToUInt64(str_RelatedObjectTypeId) == containerType)
                                    {
                                        str_ContainerID = str_RelatedObjectPrimaryKey;
                                        str_ContainsID = objFacet.PrimaryKey.ToString();
                                    }
                                    else
                                    {
                                        str_ContainerID = objFacet.PrimaryKey.ToString();
                                        str_ContainsID = str_RelatedObjectPrimaryKey;
                                    }
                                }
                                strBuilder.Append("<ASSEMBLY>");                              //<ASSEMBLY>
                                strBuilder.Append("<ASSEMBLYID>" + lGeneratedID + "</ASSEMBLYID>");                          //<ASSEMBLYID>
                                strBuilder.Append("<CONTAINERID>" + str_ContainerID + "</CONTAINERID>");                //<CONTAINERID>
                                strBuilder.Append("<CONTAINSID>" + str_ContainsID + "</CONTAINSID>");                          //<CONTAINSID>
                                strBuilder.Append("<CONTAINERTYPEID>" + containerType + "</CONTAINERTYPEID>");                //<CONTAINERTYPEID>
                                strBuilder.Append("<CONTAINSTYPEID>" + containsType + "</CONTAINSTYPEID>");                  //<CONTAINSTYPEID>
                                strBuilder.Append("<TYPE>" + ObjectType + "</TYPE>");
                                strBuilder.Append("<RELATIONSHIPTYPE>" + RelationshipInfoNode.SelectSingleNode("RELATIONSHIPTYPE").InnerText + "</RELATIONSHIPTYPE>");              //<RELATIONSHIPTYPE>
                                strBuilder.Append("<RELATIONSHIPTYPEID>" + RelationshipInfoNode.SelectSingleNode("RELATIONSHIPTYPEID").InnerText + "</RELATIONSHIPTYPEID>");
                                strBuilder.Append("</ASSEMBLY>");

                                Assembly asseObject = new Assembly(UserID, CurrentLanguage, TenantName, OMDataManager);
                                if ((objDataError = asseObject.Associate(strBuilder.ToString())) != null)
                                {
                                    return objDataError;
                                }
                            }
                            else
                            {
                                // Entity-facet link: str_ContainerID is the entity and
                                // str_ContainsID the facet, as set just above.
                                UniqueID.Read(ref lGeneratedID);
                                strBuilder.Append("<ENTITYFACETASSOCIATION>");
                                strBuilder.Append("<ASSOCIATIONID>" + lGeneratedID + "</ASSOCIATIONID>");
                                strBuilder.Append("<ENTITYID>" + str_ContainerID + "</ENTITYID>");
                                strBuilder.Append("<ENTITYTYPEID>" + RelationshipInfoNode.SelectSingleNode("CONTAINERTYPEID").InnerText + "</ENTITYTYPEID>");
                                strBuilder.Append("<FACETID>" + str_ContainsID + "</FACETID>");
                                strBuilder.Append("<FACETTYPEID>" + RelationshipInfoNode.SelectSingleNode("CONTAINSTYPEID").InnerText + "</FACETTYPEID>");
                                strBuilder.Append("<RELATIONSHIPTYPEID>" + RelationshipInfoNode.SelectSingleNode("RELATIONSHIPTYPEID").InnerText + "</RELATIONSHIPTYPEID>");
                                strBuilder.Append("</ENTITYFACETASSOCIATION>");
                                assoObject = new EFAssociation(OMDataManager);
                                if ((objDataError = assoObject.Associate(strBuilder.ToString())) != null)
                                {
                                    return objDataError;
                                }
                            }
                        }
                        else
                        {
                            if (b_ModifyObject)
                            {
                                // Update follows the same choice as create: an entity when the new
                                // object is the container entity, otherwise a facet.
                                if (bParentNodeEntity && !bCurrentNodeEntity)
                                {
                                    entObject = new Entity(OMDataManager);
                                    objError = entObject.Update(str_OperationTypeAttribValue);
                                    if (objError != null)
                                        return objError;

                                    str_CreatedObjectPrimaryKey = entObject.PrimaryKey.ToString();
                                    str_CreatedObjectTypeId = entObject.EntityTypeID.ToString();
                                }
                                else
                                {
                                    objFacet = new Facet(OMDataManager);
                                    objError = objFacet.Update(str_OperationTypeAttribValue);
                                    if (objError != null)
                                        return objError;

                                    str_CreatedObjectPrimaryKey = objFacet.PrimaryKey.ToString();
                                    str_CreatedObjectTypeId = objFacet.FacetTypeID.ToString();
                                }
                            }
                            else
                            {
                                // The lookup uses the same rule to decide whether the metadata is
                                // read as an entity or a facet type.
                                objError = GetTypeIdPrimaryKeyOfRelatedObject(bParentNodeEntity && !bCurrentNodeEntity ? "ENTITY" : "FACET", xmlNode_RelatedObject.Name, str_OperationTypeAttribValue,
                                                                              ref str_CreatedObjectTypeId, ref str_CreatedObjectPrimaryKey);
                                if (objError != null)
                                    return objError;
                            }
                        }
                        break;
                }

                // In all three modes the returned node is the object data as passed to or returned
                // by Create, Update or the lookup, relation children excluded. An ObjectType other
                // than ENTITY or FACET leaves the string null, so LoadXml throws and the catch
                // returns Related Object Creation failed.
                XDoc_Attribute = new XmlDocument();
                XDoc_Attribute.LoadXml(str_OperationTypeAttribValue);
                xmlNode_ReturnRelatedObject = XDoc_Attribute.DocumentElement.CloneNode(true);
            }
            catch (Exception ex)
            {
                // The relation element's XML is attached so the error shows which section failed.
                objError = new OMError(OMErrorCodes.OMDB_FAILED_TO_CREATE_ENTITY, "Related Object Creation failed.", OMErrorObjectType.ENTITY, str_NameOfParentXMLNode, OMErrorType.EXCEPTION, ex, RelationshipNode.OuterXml);
                return objError;
            }
            
            return null;
        }

        /// <summary>
        /// This method associates the facet to the target object - entity
        /// 
        /// 
        /// Input - Facet Association xml node
        /// 
        /// <RELATEDFACET> 
        ///     <BASICMETAPHONE Operation="Associate">2807</BASICMETAPHONE> 
        /// </RELATEDFACET> 
        /// 
        /// </summary>
        /// <param name="lEntityId">Id of the entity</param>
        /// <param name="lEntityTypeID">Entity Type ID</param>
        /// <param name="AssociatedFacetNode">Xml node containing the facet information</param>
        private OMError associateFacets(ulong lEntityId, ulong lEntityTypeID, ref XmlNode AssociatedFacetNode)
        {
            // Each child element's name is read as a facet type name and its text as an existing
            // facet ID. The type's TYPEID is looked up per child, then one ENTITYFACETASSOCIATION
            // is written per child. It stops at the first failure and leaves the input node
            // unchanged.
            string Strxml = null;
            XmlDocument EFAssociationDoc = null;
            XmlNode EFAssocationNode = null;
            XmlNode AssociationIdNode = null;
            XmlNode EntityIDNode = null;
            XmlNode EntityTypeIDNode = null;
            XmlNode FacetIDNode = null;
            XmlNode FacetTypeIDNode = null;
            XmlNode TypeIDNode = null;
            string strFacetName = null;
            ulong lFacetID = 0;
            ulong lGeneratedID = 0;
            OMError objError = null;
            EFAssociation assoObject = null;
            FacetType FacetTypeObject = null;

            StringBuilder objExceptionBuilder = null;
            OMError objDataError = null;
            try
            {
            foreach (XmlNode FacetNode in AssociatedFacetNode.ChildNodes)
            {
                strFacetName = FacetNode.Name;
                // Non-numeric text throws and is reported through the catch as Error in
                // Associating Facets.
                lFacetID = Convert.ToUInt64(FacetNode.InnerText);


                FacetTypeObject = new FacetType(OMDataManager);
                objError = FacetTypeObject.Read(strFacetName, ref Strxml);
                if (objError != null)
                {
                    return objError;
                }
                XmlDocument FacetTypeXmlDoc = new XmlDocument();
                FacetTypeXmlDoc.LoadXml(Strxml);
                // TYPE/TYPEID of the facet type supplies FACETTYPEID; no relationship type ID is
                // set on these links.
                TypeIDNode = FacetTypeXmlDoc.SelectSingleNode("TYPE/TYPEID");

                EFAssociationDoc = new XmlDocument();
                EFAssocationNode = EFAssociationDoc.CreateElement("ENTITYFACETASSOCIATION");
                AssociationIdNode = EFAssociationDoc.CreateElement("ASSOCIATIONID");
                EntityIDNode = EFAssociationDoc.CreateElement("ENTITYID");
                EntityTypeIDNode = EFAssociationDoc.CreateElement("ENTITYTYPEID");
                FacetIDNode = EFAssociationDoc.CreateElement("FACETID");
                FacetTypeIDNode = EFAssociationDoc.CreateElement("FACETTYPEID");

                // Each link gets its own generated ASSOCIATIONID.
                UniqueID.Read(ref lGeneratedID);
                AssociationIdNode.InnerText = lGeneratedID.ToString();
                EntityIDNode.InnerText = lEntityId.ToString();
                EntityTypeIDNode.InnerText = lEntityTypeID.ToString();
                FacetIDNode.InnerText = lFacetID.ToString();
                FacetTypeIDNode.InnerText = TypeIDNode.InnerText;

                EFAssocationNode.AppendChild(AssociationIdNode);
                EFAssocationNode.AppendChild(EntityIDNode);
                EFAssocationNode.AppendChild(EntityTypeIDNode);
                EFAssocationNode.AppendChild(FacetIDNode);
                EFAssocationNode.AppendChild(FacetTypeIDNode);
                EFAssociationDoc.AppendChild(EFAssocationNode);

                assoObject = new EFAssociation(OMDataManager);
                if ((objDataError = assoObject.Associate(EFAssociationDoc.OuterXml)) != null)
                {
                    return objDataError;
                }
            }
            }
            catch (Exception ex)
            {
                if (objExceptionBuilder != null)
                {
                    objExceptionBuilder.Remove(0, objExceptionBuilder.Length);
                }
                else
                {
                    objExceptionBuilder = new StringBuilder();
                }
                objExceptionBuilder.AppendFormat("MethodName: public OMError CreateHierarchy(ref String InputXML)");
                objDataError = new OMError(OMErrorCodes.OMDB_FAILED_TO_CREATE_ENTITY, "Error in Associating Facets.", OMErrorObjectType.ENTITY,
                     "Entity", OMErrorType.EXCEPTION, ex, objExceptionBuilder.ToString());
                ExceptionTracing.LogError(TenantName, objDataError);
                return objDataError;
            }
            return null;
        }

        private OMError createAndAssociateFacets(ulong lEntityId, ulong lEntityTypeID, ref XmlNode AssociatedFacetNode)
        {
            XmlDocument EFAssociationDoc = null;
            XmlNode EFAssocationNode = null;
            XmlNode AssociationIdNode = null;
            XmlNode EntityIDNode = null;
            XmlNode EntityTypeIDNode = null;
            XmlNode FacetIDNode = null;
            XmlNode FacetTypeIDNode = null;
            ulong lGeneratedID = 0;
            OMError objError = null;
            Facet objFacet = null;
            EFAssociation assoObject = null;
            string strFacetXml = null;
            XmlNode objFacetDataNode = null;
            XmlDocument objXmlDocFacetData = null;
            XmlDocument objXmlDocument = null;
            XmlNode objExportedNode = null;
            XmlAttribute XA_Operation = null;

            StringBuilder objExceptionBuilder = null;
            OMError objDataError = null;
            try
            {
                // Creates each child as a facet, links it to the entity and collects the created
                // facets' XML, with generated keys, under a new element of the section's name with
                // Operation="New". Only after all succeed is AssociatedFacetNode replaced, so on
                // failure the caller keeps the original section; the replacement belongs to a
                // separate document, which is why CreateHierarchy imports it.
                objXmlDocument = new XmlDocument();
                objFacetDataNode = objXmlDocument.CreateElement(AssociatedFacetNode.Name);
                XA_Operation = objXmlDocument.CreateAttribute("Operation");
                XA_Operation.InnerText = "New";
                objFacetDataNode.Attributes.Append(XA_Operation);
                foreach (XmlNode objFacetNode in AssociatedFacetNode.ChildNodes)
                {
                    strFacetXml = objFacetNode.OuterXml;
                    objFacet = new Facet(OMDataManager);
                    // Facet.Create rewrites strFacetXml with the generated key, which is why the
                    // result is reloaded below rather than the input node reused.
                    objError = objFacet.Create(ref strFacetXml);
                    if (objError != null)
                        return objError;

                    objXmlDocFacetData = new XmlDocument();
                    objXmlDocFacetData.LoadXml(strFacetXml);
                    // ImportNode copies the facet XML into objXmlDocument so it can be appended to
                    // the new section.
                    objExportedNode = objXmlDocument.ImportNode(objXmlDocFacetData.DocumentElement, true);
                    objFacetDataNode.AppendChild(objExportedNode);

                    EFAssociationDoc = new XmlDocument();
                    EFAssocationNode = EFAssociationDoc.CreateElement("ENTITYFACETASSOCIATION");
                    AssociationIdNode = EFAssociationDoc.CreateElement("ASSOCIATIONID");
                    EntityIDNode = EFAssociationDoc.CreateElement("ENTITYID");
                    EntityTypeIDNode = EFAssociationDoc.CreateElement("ENTITYTYPEID");
                    FacetIDNode = EFAssociationDoc.CreateElement("FACETID");
                    FacetTypeIDNode = EFAssociationDoc.CreateElement("FACETTYPEID");

                    UniqueID.Read(ref lGeneratedID);
                    AssociationIdNode.InnerText = lGeneratedID.ToString();
                    EntityIDNode.InnerText = lEntityId.ToString();
                    EntityTypeIDNode.InnerText = lEntityTypeID.ToString();
                    // The facet's key and type come from the Facet object after its Create
                    // succeeded.
                    FacetIDNode.InnerText = objFacet.PrimaryKey.ToString();
                    FacetTypeIDNode.InnerText = objFacet.FacetTypeID.ToString();

                    EFAssocationNode.AppendChild(AssociationIdNode);
                    EFAssocationNode.AppendChild(EntityIDNode);
                    EFAssocationNode.AppendChild(EntityTypeIDNode);
                    EFAssocationNode.AppendChild(FacetIDNode);
                    EFAssocationNode.AppendChild(FacetTypeIDNode);
                    EFAssociationDoc.AppendChild(EFAssocationNode);

                    assoObject = new EFAssociation(OMDataManager);
                    if ((objDataError = assoObject.Associate(EFAssociationDoc.OuterXml)) != null)
                    {
                        return objDataError;
                    }
                }
                AssociatedFacetNode = objFacetDataNode;
            }
            catch (Exception ex)
            {
                if (objExceptionBuilder != null)
                {
                    objExceptionBuilder.Remove(0, objExceptionBuilder.Length);
                }
                else
                {
                    objExceptionBuilder = new StringBuilder();
                }
                objExceptionBuilder.AppendFormat("MethodName: public OMError CreateHierarchy(ref String InputXML)");
                objDataError = new OMError(OMErrorCodes.OMDB_FAILED_TO_CREATE_ENTITY, "Error in Creating anf Associating Facets.", OMErrorObjectType.ENTITY,
                     "Entity", OMErrorType.EXCEPTION, ex, objExceptionBuilder.ToString());
                ExceptionTracing.LogError(TenantName, objDataError);
                return objDataError;
            }
            return null;
        }

        /// <summary>
        /// Writes a COMPOSITION assembly between this entity and the existing entity whose ID is
        /// each child's text; the child's name is the relationship name. This PrimaryKey and
        /// EntityTypeID must already be set, as CreateHierarchy does. If the relationship's
        /// CONTAINERTYPEID equals this type, this entity is the container, otherwise the other one
        /// is.
        /// </summary>
        private OMError associateComposedEntities(ref XmlNode CompositeRelEntityNode)
        {
            XmlDocument AssemblyData = null;
            XmlNode AssemblyNode = null;
            XmlNode AssemblyIdNode = null;
            XmlNode ContainerIdNode = null;
            XmlNode ContainerTypeIdNode = null;
            XmlNode ContainsIdNode = null;
            XmlNode ContainsTypeIdNode = null;
            XmlNode TypeNode = null;
            XmlNode RelationshipTypeNode = null;
            XmlNode RelationshipTypeIdNode = null;
            ulong lGeneratedID = 0;

            RelationshipType RelationshipTypeObject = null;
            Assembly asseObject = null;
            OMError objError = null;
            XmlDocument RelationshipTypeDoc = null;
            XmlNode ContainerTypeIDNode = null;
            XmlNode RelationshipTypeIDNode = null;
            XmlNode ContainsTypeIDNode = null;
            string strRelationshipData = null;
            string strRelationshipType = null;
            ulong lContainsID = 0;

            StringBuilder objExceptionBuilder = null;
            OMError objDataError = null;

                    
            try
            {
                foreach (XmlNode Node in CompositeRelEntityNode.ChildNodes)
                {
                    strRelationshipType = Node.Name;
                    // The relationship element's text is the other entity's ID, e.g.
                    // <HASPART>700</HASPART>.
                    lContainsID = Convert.ToUInt64(Node.InnerText);

                    RelationshipTypeObject = new RelationshipType(OMDataManager);
                    // The relationship type is read by name for its container, contains and
                    // relationship type IDs.
                    objError = RelationshipTypeObject.ReadByRelationShipName(strRelationshipType, ref strRelationshipData);
                    if (objError != null)
                    {
                        return objError;
                    }
                    RelationshipTypeDoc = new XmlDocument();
                    RelationshipTypeDoc.LoadXml(strRelationshipData);
                    ContainerTypeIDNode = RelationshipTypeDoc.SelectSingleNode("RELATIONSHIPTYPE/CONTAINERTYPEID");
                    RelationshipTypeIDNode = RelationshipTypeDoc.SelectSingleNode("RELATIONSHIPTYPE/RELATIONSHIPTYPEID");
                    ContainsTypeIDNode = RelationshipTypeDoc.SelectSingleNode("RELATIONSHIPTYPE/CONTAINSTYPEID");

                    // The loop runs once per child node; an element holding just the ID text has
                    // one text child, so one link is written.
                    foreach (XmlNode Node1 in Node.ChildNodes)
                    {

                        AssemblyData = new XmlDocument();
                        AssemblyNode = AssemblyData.CreateElement("ASSEMBLY");
                        AssemblyIdNode = AssemblyData.CreateElement("ASSEMBLYID");
                        ContainerIdNode = AssemblyData.CreateElement("CONTAINERID");
                        ContainerTypeIdNode = AssemblyData.CreateElement("CONTAINERTYPEID");
                        ContainsIdNode = AssemblyData.CreateElement("CONTAINSID");
                        ContainsTypeIdNode = AssemblyData.CreateElement("CONTAINSTYPEID");
                        TypeNode = AssemblyData.CreateElement("TYPE");
                        RelationshipTypeNode = AssemblyData.CreateElement("RELATIONSHIPTYPE");
                        RelationshipTypeIdNode = AssemblyData.CreateElement("RELATIONSHIPTYPEID");

                        UniqueID.Read(ref lGeneratedID);

                        AssemblyIdNode.InnerText = lGeneratedID.ToString();
                        // E.g. this entity type 10 with key 500, a relationship with
                        // CONTAINERTYPEID 10 and ID 700: container 500 holds 700; with
                        // CONTAINERTYPEID 30 instead, 700 holds 500. The type IDs always come from
                        // the relationship row.
                        if ((Convert.ToUInt64(ContainerTypeIDNode.InnerText)) == EntityTypeID)
                        {
                            ContainerIdNode.InnerText = PrimaryKey.ToString();
                            ContainerTypeIdNode.InnerText = ContainerTypeIDNode.InnerText;
                            ContainsIdNode.InnerText = lContainsID.ToString();
                            ContainsTypeIdNode.InnerText = ContainsTypeIDNode.InnerText;

                        }
                        else
                        {
                            ContainerIdNode.InnerText = lContainsID.ToString();
                            ContainerTypeIdNode.InnerText = ContainerTypeIDNode.InnerText;
                            ContainsIdNode.InnerText = PrimaryKey.ToString();
                            ContainsTypeIdNode.InnerText = ContainsTypeIDNode.InnerText;

                        }

                        // TYPE is always ENTITY and RELATIONSHIPTYPE always COMPOSITION here,
                        // whatever the relationship row says.
                        TypeNode.InnerText = "ENTITY";
                        RelationshipTypeNode.InnerText = "COMPOSITION";
                        RelationshipTypeIdNode.InnerText = RelationshipTypeIDNode.InnerText;
                        AssemblyNode.AppendChild(AssemblyIdNode);
                        AssemblyNode.AppendChild(ContainerIdNode);
                        AssemblyNode.AppendChild(ContainerTypeIdNode);
                        AssemblyNode.AppendChild(ContainsIdNode);
                        AssemblyNode.AppendChild(ContainsTypeIdNode);
                        AssemblyNode.AppendChild(TypeNode);
                        AssemblyNode.AppendChild(RelationshipTypeNode);
                        AssemblyNode.AppendChild(RelationshipTypeIdNode);
                        AssemblyData.AppendChild(AssemblyNode);
                        asseObject = new Assembly(UserID, CurrentLanguage, TenantName, OMDataManager);
                        if ((objDataError = asseObject.Associate(AssemblyData.OuterXml)) != null)
                        {
                            return objDataError;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                if (objExceptionBuilder != null)
                {
                    objExceptionBuilder.Remove(0, objExceptionBuilder.Length);
                }
                else
                {
                    objExceptionBuilder = new StringBuilder();
                }
                objExceptionBuilder.AppendFormat("MethodName: public OMError CreateHierarchy(ref String InputXML)");
                objDataError = new OMError(OMErrorCodes.OMDB_FAILED_TO_CREATE_ENTITY, "Error in Associating Composed Entites.", OMErrorObjectType.ENTITY,
                     "Entity", OMErrorType.EXCEPTION, ex, objExceptionBuilder.ToString());
                ExceptionTracing.LogError(TenantName, objDataError);
                return objDataError;
            }
            return null;
        }

        private OMError createAndAssociateComposedEntities(XmlDocument XMLDoc, ref XmlNode CompositeRelEntityNode)
        {
            XmlDocument AssemblyData = null;
            XmlNode AssemblyNode = null;
            XmlNode AssemblyIdNode = null;
            XmlNode ContainerIdNode = null;
            XmlNode ContainerTypeIdNode = null;
            XmlNode ContainsIdNode = null;
            XmlNode ContainsTypeIdNode = null;
            XmlNode TypeNode = null;
            XmlNode RelationshipTypeNode = null;
            XmlNode RelationshipTypeIdNode = null;
            ulong lGeneratedID = 0;

            RelationshipType RelationshipTypeObject = null;
            Assembly asseObject = null;
            OMError objError = null;
            XmlDocument RelationshipTypeDoc = null;
            XmlNode ContainerTypeIDNode = null;
            XmlNode RelationshipTypeIDNode = null;
            XmlNode ContainsTypeIDNode = null;
            string strRelationshipData = null;
            string strRelationshipType = null;
            string strContainedEntityData = null;
            Entity objEntity = null;
            XmlDocument objXmlLocalDoc = null;
            XmlNode objLocalActualData = null;
            XmlNode objLocalExportData = null;
            XmlNode objImportedNode = null;
            XmlAttribute XA_Operation = null;

            StringBuilder objExceptionBuilder = null;
            OMError objDataError = null;

                    
            try
            {
                // Each child of the section is a relationship name whose children are entity XMLs
                // to create. Each is created, linked as COMPOSITION with this entity, and its
                // returned XML collected. CompositeRelEntityNode is then replaced by a New-marked
                // copy imported into XMLDoc, holding the created entities grouped by relationship.
                objXmlLocalDoc = new XmlDocument();
                objLocalExportData = objXmlLocalDoc.CreateElement(CompositeRelEntityNode.Name);
                XA_Operation = objXmlLocalDoc.CreateAttribute("Operation");
                XA_Operation.InnerText = "New";
                objLocalExportData.Attributes.Append(XA_Operation);
                foreach (XmlNode Node in CompositeRelEntityNode.ChildNodes)
                {
                    strRelationshipType = Node.Name;

                    RelationshipTypeObject = new RelationshipType(OMDataManager);
                    objError = RelationshipTypeObject.ReadByRelationShipName(strRelationshipType, ref strRelationshipData);
                    if (objError != null)
                    {
                        return objError;
                    }
                    RelationshipTypeDoc = new XmlDocument();
                    RelationshipTypeDoc.LoadXml(strRelationshipData);
                    ContainerTypeIDNode = RelationshipTypeDoc.SelectSingleNode("RELATIONSHIPTYPE/CONTAINERTYPEID");
                    RelationshipTypeIDNode = RelationshipTypeDoc.SelectSingleNode("RELATIONSHIPTYPE/RELATIONSHIPTYPEID");
                    ContainsTypeIDNode = RelationshipTypeDoc.SelectSingleNode("RELATIONSHIPTYPE/CONTAINSTYPEID");

                    // One output element per relationship collects the entities created under it.
                    objLocalActualData = objXmlLocalDoc.CreateElement(strRelationshipType);

                    foreach (XmlNode Node1 in Node.ChildNodes)
                    {
                        strContainedEntityData = Node1.OuterXml;
                        // Each child gets its own Entity on the shared DataManager, so creating it
                        // does not overwrite this instance's PrimaryKey.
                        objEntity = new Entity(OMDataManager);
                        objError = objEntity.Create(ref strContainedEntityData);
                        if (objError != null)
                        {
                            return objError;
                        }
                        XmlDocument objTempDoc = new XmlDocument();
                        // The created entity's XML, with its generated key, is reloaded and copied
                        // into the local output document.
                        objTempDoc.LoadXml(strContainedEntityData);
                        objImportedNode = objXmlLocalDoc.ImportNode(objTempDoc.DocumentElement, true);
                        objLocalActualData.AppendChild(objImportedNode);
                        AssemblyData = new XmlDocument();
                        AssemblyNode = AssemblyData.CreateElement("ASSEMBLY");
                        AssemblyIdNode = AssemblyData.CreateElement("ASSEMBLYID");
                        ContainerIdNode = AssemblyData.CreateElement("CONTAINERID");
                        ContainerTypeIdNode = AssemblyData.CreateElement("CONTAINERTYPEID");
                        ContainsIdNode = AssemblyData.CreateElement("CONTAINSID");
                        ContainsTypeIdNode = AssemblyData.CreateElement("CONTAINSTYPEID");
                        TypeNode = AssemblyData.CreateElement("TYPE");
                        RelationshipTypeNode = AssemblyData.CreateElement("RELATIONSHIPTYPE");
                        RelationshipTypeIdNode = AssemblyData.CreateElement("RELATIONSHIPTYPEID");

                        UniqueID.Read(ref lGeneratedID);

                        AssemblyIdNode.InnerText = lGeneratedID.ToString();
                        // Same direction test as associateComposedEntities, with the new entity's
                        // key in place of a given ID.
                        if ((Convert.ToUInt64(ContainerTypeIDNode.InnerText)) == EntityTypeID)
                        {
                            ContainerIdNode.InnerText = PrimaryKey.ToString();
                            ContainerTypeIdNode.InnerText = ContainerTypeIDNode.InnerText;
                            ContainsIdNode.InnerText = objEntity.PrimaryKey.ToString();
                            ContainsTypeIdNode.InnerText = ContainsTypeIDNode.InnerText;

                        }
                        else
                        {
                            ContainerIdNode.InnerText = objEntity.PrimaryKey.ToString();
                            ContainerTypeIdNode.InnerText = ContainerTypeIDNode.InnerText;
                            ContainsIdNode.InnerText = PrimaryKey.ToString();
                            ContainsTypeIdNode.InnerText = ContainsTypeIDNode.InnerText;

                        }

                        TypeNode.InnerText = "ENTITY";
                        RelationshipTypeNode.InnerText = "COMPOSITION";
                        RelationshipTypeIdNode.InnerText = RelationshipTypeIDNode.InnerText;
                        AssemblyNode.AppendChild(AssemblyIdNode);
                        AssemblyNode.AppendChild(ContainerIdNode);
                        AssemblyNode.AppendChild(ContainerTypeIdNode);
                        AssemblyNode.AppendChild(ContainsIdNode);
                        AssemblyNode.AppendChild(ContainsTypeIdNode);
                        AssemblyNode.AppendChild(TypeNode);
                        AssemblyNode.AppendChild(RelationshipTypeNode);
                        AssemblyNode.AppendChild(RelationshipTypeIdNode);
                        AssemblyData.AppendChild(AssemblyNode);
                        asseObject = new Assembly(UserID, CurrentLanguage, TenantName, OMDataManager);
                        if ((objDataError = asseObject.Associate(AssemblyData.OuterXml)) != null)
                        {
                            return objDataError;
                        }
                    }
                    objLocalExportData.AppendChild(objXmlLocalDoc.ImportNode(objLocalActualData, true));
                }
                // Importing into XMLDoc lets CreateHierarchy treat the result like any other node
                // of its document.
                CompositeRelEntityNode = XMLDoc.ImportNode(objLocalExportData, true);
            }
            catch (Exception ex)
            {
                if (objExceptionBuilder != null)
                {
                    objExceptionBuilder.Remove(0, objExceptionBuilder.Length);
                }
                else
                {
                    objExceptionBuilder = new StringBuilder();
                }
                objExceptionBuilder.AppendFormat("MethodName: public OMError CreateHierarchy(ref String InputXML)");
                objDataError = new OMError(OMErrorCodes.OMDB_FAILED_TO_CREATE_ENTITY, "Error in Creating and Associating Composed Entites.", OMErrorObjectType.ENTITY,
                     "Entity", OMErrorType.EXCEPTION, ex, objExceptionBuilder.ToString());
                ExceptionTracing.LogError(TenantName, objDataError);
                return objDataError;
            }
            return null;
        }

        private OMError associateRelatedEntities(ref XmlNode AssociatedRelEntityNode)
        {
            XmlDocument AssemblyData = null;
            XmlNode AssemblyNode = null;
            XmlNode AssemblyIdNode = null;
            XmlNode ContainerIdNode = null;
            XmlNode ContainerTypeIdNode = null;
            XmlNode ContainsIdNode = null;
            XmlNode ContainsTypeIdNode = null;
            XmlNode TypeNode = null;
            XmlNode RelationshipTypeNode = null;
            XmlNode RelationshipTypeIdNode = null;
            ulong lGeneratedID = 0;

            RelationshipType RelationshipTypeObject = null;
            Assembly asseObject = null;
            OMError objError = null;
            XmlDocument RelationshipTypeDoc = null;
            XmlNode ContainerTypeIDNode = null;
            XmlNode RelationshipTypeIDNode = null;
            XmlNode ContainsTypeIDNode = null;
            string strRelationshipData = null;
            string strRelationshipType = null;
            ulong lContainsID = 0;

            StringBuilder objExceptionBuilder = null;
            OMError objDataError = null;
            try
            {
                // Same steps as associateComposedEntities, but writes ASSOCIATION links and
                // exactly one link per relationship element, since there is no inner loop.
                foreach (XmlNode Node in AssociatedRelEntityNode.ChildNodes)
                {
                    strRelationshipType = Node.Name;
                    // The relationship element's text is the existing entity's ID; non-numeric
                    // text throws and is reported through the catch.
                    lContainsID = Convert.ToUInt64(Node.InnerText);

                    RelationshipTypeObject = new RelationshipType(OMDataManager);
                    objError = RelationshipTypeObject.ReadByRelationShipName(strRelationshipType, ref strRelationshipData);
                    if (objError != null)
                    {
                        return objError;
                    }
                    RelationshipTypeDoc = new XmlDocument();
                    RelationshipTypeDoc.LoadXml(strRelationshipData);
                    ContainerTypeIDNode = RelationshipTypeDoc.SelectSingleNode("RELATIONSHIPTYPE/CONTAINERTYPEID");
                    RelationshipTypeIDNode = RelationshipTypeDoc.SelectSingleNode("RELATIONSHIPTYPE/RELATIONSHIPTYPEID");
                    ContainsTypeIDNode = RelationshipTypeDoc.SelectSingleNode("RELATIONSHIPTYPE/CONTAINSTYPEID");

                    
                        AssemblyData = new XmlDocument();
                        AssemblyNode = AssemblyData.CreateElement("ASSEMBLY");
                        AssemblyIdNode = AssemblyData.CreateElement("ASSEMBLYID");
                        ContainerIdNode = AssemblyData.CreateElement("CONTAINERID");
                        ContainerTypeIdNode = AssemblyData.CreateElement("CONTAINERTYPEID");
                        ContainsIdNode = AssemblyData.CreateElement("CONTAINSID");
                        ContainsTypeIdNode = AssemblyData.CreateElement("CONTAINSTYPEID");
                        TypeNode = AssemblyData.CreateElement("TYPE");
                        RelationshipTypeNode = AssemblyData.CreateElement("RELATIONSHIPTYPE");
                        RelationshipTypeIdNode = AssemblyData.CreateElement("RELATIONSHIPTYPEID");

                        UniqueID.Read(ref lGeneratedID);

                        AssemblyIdNode.InnerText = lGeneratedID.ToString();
                        // This entity is the container when the relationship's CONTAINERTYPEID
                        // equals its type, otherwise the given ID is.
                        if ((Convert.ToUInt64(ContainerTypeIDNode.InnerText)) == EntityTypeID)
                        {
                            ContainerIdNode.InnerText = PrimaryKey.ToString();
                            ContainerTypeIdNode.InnerText = ContainerTypeIDNode.InnerText;
                            ContainsIdNode.InnerText = lContainsID.ToString();
                            ContainsTypeIdNode.InnerText = ContainsTypeIDNode.InnerText;

                        }
                        else
                        {
                            ContainerIdNode.InnerText = lContainsID.ToString();
                            ContainerTypeIdNode.InnerText = ContainerTypeIDNode.InnerText;
                            ContainsIdNode.InnerText = PrimaryKey.ToString();
                            ContainsTypeIdNode.InnerText = ContainsTypeIDNode.InnerText;

                        }

                        TypeNode.InnerText = "ENTITY";
                        // RELATIONSHIPTYPE is always ASSOCIATION here.
                        RelationshipTypeNode.InnerText = "ASSOCIATION";
                        RelationshipTypeIdNode.InnerText = RelationshipTypeIDNode.InnerText;
                        AssemblyNode.AppendChild(AssemblyIdNode);
                        AssemblyNode.AppendChild(ContainerIdNode);
                        AssemblyNode.AppendChild(ContainerTypeIdNode);
                        AssemblyNode.AppendChild(ContainsIdNode);
                        AssemblyNode.AppendChild(ContainsTypeIdNode);
                        AssemblyNode.AppendChild(TypeNode);
                        AssemblyNode.AppendChild(RelationshipTypeNode);
                        AssemblyNode.AppendChild(RelationshipTypeIdNode);
                        AssemblyData.AppendChild(AssemblyNode);
                        asseObject = new Assembly(UserID, CurrentLanguage, TenantName, OMDataManager);
                        if ((objDataError = asseObject.Associate(AssemblyData.OuterXml)) != null)
                        {
                            return objDataError;
                        }
                    
                }
            }
            catch (Exception ex)
            {
                if (objExceptionBuilder != null)
                {
                    objExceptionBuilder.Remove(0, objExceptionBuilder.Length);
                }
                else
                {
                    objExceptionBuilder = new StringBuilder();
                }
                objExceptionBuilder.AppendFormat("MethodName: public OMError CreateHierarchy(ref String InputXML)");
                objDataError = new OMError(OMErrorCodes.OMDB_FAILED_TO_CREATE_ENTITY, "Error in Associating Related(Association) Entites.", OMErrorObjectType.ENTITY,
                     "Entity", OMErrorType.EXCEPTION, ex, objExceptionBuilder.ToString());
                ExceptionTracing.LogError(TenantName, objDataError);
                return objDataError;
            }
            return null;
        }

        private OMError createAndAssociateRelatedEntities(XmlDocument XMLDoc, ref XmlNode AssociatedRelEntityNode)
        {
            XmlDocument AssemblyData = null;
            XmlNode AssemblyNode = null;
            XmlNode AssemblyIdNode = null;
            XmlNode ContainerIdNode = null;
            XmlNode ContainerTypeIdNode = null;
            XmlNode ContainsIdNode = null;
            XmlNode ContainsTypeIdNode = null;
            XmlNode TypeNode = null;
            XmlNode RelationshipTypeNode = null;
            XmlNode RelationshipTypeIdNode = null;
            ulong lGeneratedID = 0;

            RelationshipType RelationshipTypeObject = null;
            Assembly asseObject = null;
            OMError objError = null;
            XmlDocument RelationshipTypeDoc = null;
            XmlNode ContainerTypeIDNode = null;
            XmlNode RelationshipTypeIDNode = null;
            XmlNode ContainsTypeIDNode = null;
            string strRelationshipData = null;
            string strRelationshipType = null;
            string strContainedEntityData = null;
            Entity objEntity = null;
            XmlAttribute XA_Operation = null;
            XmlDocument objXmlLocalDoc = null;
            XmlNode objLocalActualData = null;
            XmlNode objLocalExportData = null;

            StringBuilder objExceptionBuilder = null;
            OMError objDataError = null;
            try
            {
                // Same steps as createAndAssociateComposedEntities, but the links are written as
                // ASSOCIATION; the result replaces AssociatedRelEntityNode as a New-marked copy
                // imported into XMLDoc.
                objXmlLocalDoc = new XmlDocument();
                objLocalExportData = objXmlLocalDoc.CreateElement(AssociatedRelEntityNode.Name);
                XA_Operation = objXmlLocalDoc.CreateAttribute("Operation");
                XA_Operation.InnerText = "New";
                objLocalExportData.Attributes.Append(XA_Operation);
                foreach (XmlNode Node in AssociatedRelEntityNode.ChildNodes)
                {
                    strRelationshipType = Node.Name;

                    objLocalActualData = objXmlLocalDoc.CreateElement(strRelationshipType);

                    RelationshipTypeObject = new RelationshipType(OMDataManager);
                    objError = RelationshipTypeObject.ReadByRelationShipName(strRelationshipType, ref strRelationshipData);
                    if (objError != null)
                    {
                        return objError;
                    }
                    RelationshipTypeDoc = new XmlDocument();
                    RelationshipTypeDoc.LoadXml(strRelationshipData);
                    ContainerTypeIDNode = RelationshipTypeDoc.SelectSingleNode("RELATIONSHIPTYPE/CONTAINERTYPEID");
                    RelationshipTypeIDNode = RelationshipTypeDoc.SelectSingleNode("RELATIONSHIPTYPE/RELATIONSHIPTYPEID");
                    ContainsTypeIDNode = RelationshipTypeDoc.SelectSingleNode("RELATIONSHIPTYPE/CONTAINSTYPEID");


                    // foreach over an XmlNode enumerates its child nodes, so each entity XML under
                    // the relationship element is created.
                    foreach (XmlNode Node1 in Node)
                    {
                        strContainedEntityData = Node1.OuterXml;
                        objEntity = new Entity(OMDataManager);
                        // Create rewrites strContainedEntityData with the generated key before it
                        // is copied into the output.
                        objError = objEntity.Create(ref strContainedEntityData);
                        if (objError != null)
                            return objError;

                        XmlDocument XDoc_LocalData = new XmlDocument();
                        XDoc_LocalData.LoadXml(strContainedEntityData);
                        XmlNode xmlnode_Export = objXmlLocalDoc.ImportNode(XDoc_LocalData.DocumentElement, true);
                        objLocalActualData.AppendChild(xmlnode_Export);

                    AssemblyData = new XmlDocument();
                        AssemblyNode = AssemblyData.CreateElement("ASSEMBLY");
                        AssemblyIdNode = AssemblyData.CreateElement("ASSEMBLYID");
                        ContainerIdNode = AssemblyData.CreateElement("CONTAINERID");
                        ContainerTypeIdNode = AssemblyData.CreateElement("CONTAINERTYPEID");
                        ContainsIdNode = AssemblyData.CreateElement("CONTAINSID");
                        ContainsTypeIdNode = AssemblyData.CreateElement("CONTAINSTYPEID");
                        TypeNode = AssemblyData.CreateElement("TYPE");
                        RelationshipTypeNode = AssemblyData.CreateElement("RELATIONSHIPTYPE");
                        RelationshipTypeIdNode = AssemblyData.CreateElement("RELATIONSHIPTYPEID");

                        UniqueID.Read(ref lGeneratedID);

                        AssemblyIdNode.InnerText = lGeneratedID.ToString();
                        // The new entity is the contained side when this entity's type is the
                        // container type, otherwise it is the container.
                        if ((Convert.ToUInt64(ContainerTypeIDNode.InnerText)) == EntityTypeID)
                        {
                            ContainerIdNode.InnerText = PrimaryKey.ToString();
                            ContainerTypeIdNode.InnerText = ContainerTypeIDNode.InnerText;
                            ContainsIdNode.InnerText = objEntity.PrimaryKey.ToString();
                            ContainsTypeIdNode.InnerText = ContainsTypeIDNode.InnerText;

                        }
                        else
                        {
                            ContainerIdNode.InnerText = objEntity.PrimaryKey.ToString();
                            ContainerTypeIdNode.InnerText = ContainerTypeIDNode.InnerText;
                            ContainsIdNode.InnerText = PrimaryKey.ToString();
                            ContainsTypeIdNode.InnerText = ContainsTypeIDNode.InnerText;

                        }

                        TypeNode.InnerText = "ENTITY";
                        RelationshipTypeNode.InnerText = "ASSOCIATION";
                        RelationshipTypeIdNode.InnerText = RelationshipTypeIDNode.InnerText;
                        AssemblyNode.AppendChild(AssemblyIdNode);
                        AssemblyNode.AppendChild(ContainerIdNode);
                        AssemblyNode.AppendChild(ContainerTypeIdNode);
                        AssemblyNode.AppendChild(ContainsIdNode);
                        AssemblyNode.AppendChild(ContainsTypeIdNode);
                        AssemblyNode.AppendChild(TypeNode);
                        AssemblyNode.AppendChild(RelationshipTypeNode);
                        AssemblyNode.AppendChild(RelationshipTypeIdNode);
                        AssemblyData.AppendChild(AssemblyNode);
                        asseObject = new Assembly(UserID, CurrentLanguage, TenantName, OMDataManager);
                        if ((objDataError = asseObject.Associate(AssemblyData.OuterXml)) != null)
                        {
                            return objDataError;
                        }
                    }
                    objLocalExportData.AppendChild(objXmlLocalDoc.ImportNode(objLocalActualData, true));
                }
                AssociatedRelEntityNode = XMLDoc.ImportNode(objLocalExportData, true);
            }
            catch (Exception ex)
            {
                if (objExceptionBuilder != null)
                {
                    objExceptionBuilder.Remove(0, objExceptionBuilder.Length);
                }
                else
                {
                    objExceptionBuilder = new StringBuilder();
                }
                objExceptionBuilder.AppendFormat("MethodName: public OMError CreateHierarchy(ref String InputXML)");
                objDataError = new OMError(OMErrorCodes.OMDB_FAILED_TO_CREATE_ENTITY, "Error in Creating and Associating Related(Association) Entites.", OMErrorObjectType.ENTITY,
                     "Entity", OMErrorType.EXCEPTION, ex, objExceptionBuilder.ToString());
                ExceptionTracing.LogError(TenantName, objDataError);
                return objDataError;
            }
            return null;
        }

        /// <summary>
        /// Filters on ENTITYTYPEID instead of the name; a read error becomes EntityType Not Found
        /// with the provider's details, and anything thrown while reading or loading the result is
        /// reported the same way through the catch.
        /// </summary>
        private OMError getEntityTypeDetailsFromDB(ulong TypeID, ref XmlDocument EntityTypeXMLDocument)
        {
            OMError DBErrorObj;
            string EntityTypeString = null;

            try
            {
                DBErrorObj = OMDataManager.DataProvider.AddClause("ENTITYTYPEID", OMFieldDataType.Numeric, OMOperator.Equal, TypeID.ToString(), OMConjunction.And);
                if (DBErrorObj != null)
                {
                    return DBErrorObj;
                }

                DBErrorObj = OMDataManager.DataProvider.ReadRecord("ENTITYTYPE", "ALOM_ENTITYTYPE", null, ref EntityTypeString);
                if (DBErrorObj != null)
                {
                    OMError ErrorObj = new OMError(OMErrorCodes.OM_INVALID_ENTITY_TYPE,
                        "EntityType Not Found",
                        OMErrorObjectType.EntityType, "EntityType", DBErrorObj.ErrorType, DBErrorObj.ExceptionObject, null);
                    return ErrorObj;
                }
                EntityTypeXMLDocument = new XmlDocument();
                // The document is rooted at ENTITYTYPE, as the callers' XPaths expect.
                EntityTypeXMLDocument.LoadXml(EntityTypeString);

                return null;
            }
            catch (Exception ex)
            {
                OMError ErrorObj = new OMError(OMErrorCodes.OM_INVALID_ENTITY_TYPE,
                       "EntityType Not Found",
                       OMErrorObjectType.EntityType, "EntityType", OMErrorType.EXCEPTION, ex, null);
                return ErrorObj;
            }
        }

        /// <summary>
        /// Returns in AccessRuleID the ACCESSRULEID of the ALOM_ACCESSRULE row for the type, or 0
        /// when the read returns nothing; a read error is wrapped as
        /// AL_ENTITY_ACCESSRULE_ASSOCIATION_NOT_FOUND.
        /// </summary>
        private OMError GetAssociatedRuleforEntityType(ulong EntityTypeID, ref ulong AccessRuleID)
        {
            OMError DBErrorObj;
            OMError ErrorObj;
            string EntityAccessRuleXml = null;
            XmlDocument EntityAccessRuleDocument = null;

            try
            {
                DBErrorObj = OMDataManager.DataProvider.AddClause("ENTITYTYPEID", OMFieldDataType.Numeric, OMOperator.Equal, EntityTypeID.ToString(), OMConjunction.And);
                if (DBErrorObj != null)
                {
                    return DBErrorObj;
                }

                DBErrorObj = OMDataManager.DataProvider.ReadRecord("ACCESSRULE", "ALOM_ACCESSRULE", null, ref EntityAccessRuleXml);
                if (DBErrorObj != null)
                {
                    ErrorObj = new OMError(OMErrorCodes.AL_ENTITY_ACCESSRULE_ASSOCIATION_NOT_FOUND,
                        "EntityType Rule Association not found",
                        OMErrorObjectType.ACCESSRULE, "Access Rule", DBErrorObj.ErrorType, DBErrorObj.ExceptionObject, null);
                    return ErrorObj;
                }

                // Null and empty results both mean no rule, giving 0.
                if ((EntityAccessRuleXml != null) && (EntityAccessRuleXml != ""))
                {
                    EntityAccessRuleDocument = new XmlDocument();
                    EntityAccessRuleDocument.LoadXml(EntityAccessRuleXml);
                    AccessRuleID = Convert.ToUInt64((EntityAccessRuleDocument.SelectSingleNode("ACCESSRULE/ACCESSRULEID")).InnerText);
                }
                else
                {
                    AccessRuleID = 0;
                }

                return null;
            }
            catch (Exception ex)
            {
                ErrorObj = new OMError(OMErrorCodes.AL_ENTITY_ACCESSRULE_ASSOCIATION_NOT_FOUND, "EntityType Rule Association not found",
                    OMErrorObjectType.ACCESSRULE, "Access Rule", OMErrorType.EXCEPTION, ex, null);
                return ErrorObj;
            }

        }

        /// <summary>
        /// Reads in one query the ALOM_RELATIONSHIPTYPES rows for every distinct name of an element
        /// marked TYPE="Relation" in any case. It leaves the output null and returns null when
        /// there are none.
        /// </summary>
        private OMError GetRelationshipDetails(XmlNode xmlNode_TargetEntityNode, ref string str_RelationshipDetailsXml)
        {
            XmlNodeList xmlNodeList_RelatedEntities = null;
            OMError objError = null;
            int i_Counter = 1;
            Dictionary<string, string> dict = new Dictionary<string, string>();
            try
            {
                // translate upper-cases the attribute so Relation, RELATION and relation all
                // match; the leading // searches the whole document, not just below the given
                // node, so nested relation sections are included.
                xmlNodeList_RelatedEntities = 
                    xmlNode_TargetEntityNode.SelectNodes("//*[translate(@TYPE,'abcdefghijklmnopqrstuvwxyz','ABCDEFGHIJKLMNOPQRSTUVWXYZ')='RELATION']");
                if (xmlNodeList_RelatedEntities.Count == 0)
                    return null;

                foreach (XmlNode xmlNode_Relationship in xmlNodeList_RelatedEntities)
                {
                    // Each new name adds an equality clause joined with Or, except the last node,
                    // which uses And; if that last name was already seen, an empty-name clause
                    // closes the chain instead. E.g. A, B, A gives A with Or, B with Or, then ''
                    // with And.
                    if (i_Counter == xmlNodeList_RelatedEntities.Count)
                    {
                        if (!dict.ContainsKey(xmlNode_Relationship.Name))
                        {
                            dict.Add(xmlNode_Relationship.Name, null);
                            objError = OMDataManager.DataProvider.AddClause("RELATIONSHIPNAME", OMFieldDataType.Text,
                                                                            OMOperator.Equal, xmlNode_Relationship.Name, OMConjunction.And);
                        }
                        else
                        {
                            objError = OMDataManager.DataProvider.AddClause("RELATIONSHIPNAME", OMFieldDataType.Text,
                                                                            OMOperator.Equal, "", OMConjunction.And);
                        }
                    }
                    else if (!dict.ContainsKey(xmlNode_Relationship.Name))
                    {
                        dict.Add(xmlNode_Relationship.Name, null);
                        objError = OMDataManager.DataProvider.AddClause("RELATIONSHIPNAME", OMFieldDataType.Text,
                                                                        OMOperator.Equal, xmlNode_Relationship.Name, OMConjunction.Or);
                    }
                    if (objError != null)
                        return objError;

                    i_Counter++;
                }
                // The clause chain is the filter for this read; ManageRelatedObjects searches the
                // result under RELATIONSHIPTYPECOLLECTION by RELATIONSHIPNAME.
                objError = OMDataManager.DataProvider.ReadAllRecord("RELATIONSHIPTYPE", "ALOM_RELATIONSHIPTYPES", null, ref str_RelationshipDetailsXml);
            }
            catch (Exception ex)
            {
                objError = new OMError(OMErrorCodes.OMDB_FAILED_TO_CREATE_ENTITY, "Exception while fetching Relationship details",
                                       OMErrorObjectType.ENTITY, "Relationship Type", OMErrorType.EXCEPTION, ex, null);
                return objError;
            }
            return objError;
        }
        /// <summary>
        /// This recursive method fetches the relationship details for creating target related objects with / without relationship.
        /// 
        /// The method recursively calls itself to create a target object and appropriate associations between the objects for the relationship.
        /// </summary>
        /// <param name="b_IsCreateData">Flag to specify whether the target object should be created or updated. If this flag is false,
        /// target object will be updated.
        /// This flag is also used to differentiate if Disassociation should be tried at appropriate levels. Disassociation is not allowed 
        /// in CreateData.</param>
        /// <param name="xmlNode_RelationshipData">Xml node holding relation specific information</param>
        /// <param name="xmlDoc_RelationshipDetails">Xml document holding complete relationship information</param>
        /// <param name="str_TypeId">Type Id of source object</param>
        /// <param name="str_TypePrimaryKey">Primary key of the source object</param>
        /// <param name="xmlNode_UpdatedEntity">Updated source object xml node</param>
        /// <param name="xmlDoc_UpdatedEntityDetails">Complete xml that holds combination of source and related objects</param>
        private OMError ManageRelatedObjects(Boolean b_IsCreateData, XmlNode xmlNode_RelationshipData, XmlDocument xmlDoc_RelationshipDetails, string str_TypeId, string str_TypePrimaryKey, XmlNode xmlNode_UpdatedEntity,
                                     ref XmlDocument xmlDoc_UpdatedEntityDetails)
        {
            // Handles three kinds of node: the root without TYPE fans out to its direct relation
            // children; a relation with element children creates, updates or looks up each child
            // and then recurses into that child's own relations with it as the new source; a
            // relation holding only text links or unlinks an existing ID. Results are mirrored
            // under xmlNode_UpdatedEntity, so the returned tree has the input's shape with keys
            // filled in.
            OMError objError = null;
            XmlNodeList xmlNodeList_RelatedObjects = null;
            XmlNodeList xmlNodeList_ComposedObjects = null;
            XmlNode objNodeRelationshipType = null;
            XmlNode xmlNode_ObjectToImport = null;
            XmlNode xmlNode_FacetLevelRelationshipNode = null;
            XmlNode xmlnode_FacetLevelRelationshipExport = null;
            XmlAttribute xmlAttribute_Type = null;
            string xpath = null;
            string str_TargetObjectType = null;
            string str_TargetTypeId = null;
            string str_TargetEntityId = null;

            try
            {
                // Any missing argument ends this branch quietly with success.
                if (xmlNode_RelationshipData == null || xmlDoc_RelationshipDetails == null || xmlDoc_UpdatedEntityDetails == null || xmlNode_UpdatedEntity == null)
                    return null;

                xmlAttribute_Type = xmlNode_RelationshipData.Attributes["TYPE"];
                // The absence of TYPE attribute indicates the source object itself, whose relationships are processed
                if (xmlAttribute_Type == null)
                {
                    // Unlike the lookup in GetRelationshipDetails, only direct children are taken
                    // here; deeper relations are reached through the recursion.
                    xmlNodeList_RelatedObjects= xmlNode_RelationshipData.SelectNodes("*[translate(@TYPE,'abcdefghijklmnopqrstuvwxyz','ABCDEFGHIJKLMNOPQRSTUVWXYZ')='RELATION']");
                    foreach (XmlNode xmlNode_RelatedObject in xmlNodeList_RelatedObjects)
                    {
                        objError = ManageRelatedObjects(b_IsCreateData, xmlNode_RelatedObject, xmlDoc_RelationshipDetails, str_TypeId, str_TypePrimaryKey, xmlNode_UpdatedEntity,
                                                        ref xmlDoc_UpdatedEntityDetails);
                        if (objError != null)
                        {
                            return objError;
                        }
                    }
                    return null;
                }

                // The relation element's name must equal a RELATIONSHIPNAME in the fetched
                // details, otherwise the error below names it.
                xpath = "RELATIONSHIPTYPECOLLECTION/RELATIONSHIPTYPE[RELATIONSHIPNAME/text()='" + xmlNode_RelationshipData.Name + "']";

                objNodeRelationshipType = xmlDoc_RelationshipDetails.SelectSingleNode(xpath);

                if (objNodeRelationshipType != null)
                {
                    // CONTAINSTYPE, upper-cased, becomes the ObjectType for the helpers, e.g.
                    // ENTITY or FACET.
                    str_TargetObjectType = objNodeRelationshipType.SelectSingleNode("CONTAINSTYPE").InnerText.ToUpper();

                    // Only the first child is tested: an element first means object data, text
                    // first means an ID to link.
                    if (xmlNode_RelationshipData.HasChildNodes && xmlNode_RelationshipData.FirstChild.NodeType == XmlNodeType.Element)
                    {
                        // A matching element with TYPE="Relation" is added under the output node
                        // to hold the results for this relation.
                        xmlNode_FacetLevelRelationshipNode = xmlDoc_UpdatedEntityDetails.CreateElement(xmlNode_RelationshipData.Name);
                        xmlNode_FacetLevelRelationshipNode.Attributes.Append(xmlDoc_UpdatedEntityDetails.CreateAttribute("TYPE"));
                        xmlNode_FacetLevelRelationshipNode.Attributes["TYPE"].Value = "Relation";
                        xmlNode_UpdatedEntity.AppendChild(xmlNode_FacetLevelRelationshipNode);

                        xmlNodeList_ComposedObjects = xmlNode_RelationshipData.ChildNodes;

                        foreach (XmlNode xmlNode_ComposedObject in xmlNodeList_ComposedObjects)
                        {
                            xmlNode_ObjectToImport = xmlNode_ComposedObject;
                            // The source's key and type are passed in the helper's parameter
                            // order, key first; the created or found key and type come back in
                            // str_TargetEntityId and str_TargetTypeId.
                            objError = createAndUpdateRelatedObject(b_IsCreateData, str_TargetObjectType, objNodeRelationshipType,
                                                                    xmlNode_RelationshipData, xmlNode_ComposedObject,
                                                                    str_TypePrimaryKey, str_TypeId,
                                                                    ref str_TargetEntityId, ref str_TargetTypeId, ref xmlNode_ObjectToImport);

                            if (objError != null)
                            {
                                return objError;
                            }

                            // The returned object XML is imported into the output document, so
                            // later levels can append under it.
                            xmlnode_FacetLevelRelationshipExport = xmlDoc_UpdatedEntityDetails.ImportNode(xmlNode_ObjectToImport, true);
                            xmlNode_FacetLevelRelationshipNode.AppendChild(xmlnode_FacetLevelRelationshipExport);

                            // Nested relations are read from the input child while their results
                            // go under the imported copy, and the child's key and type become the
                            // source one level down.
                            xmlNodeList_RelatedObjects = xmlNode_ComposedObject.SelectNodes("*[translate(@TYPE,'abcdefghijklmnopqrstuvwxyz','ABCDEFGHIJKLMNOPQRSTUVWXYZ')='RELATION']");
                            foreach (XmlNode xmlNode_RelatedObject in xmlNodeList_RelatedObjects)
                            {
                                objError = ManageRelatedObjects(b_IsCreateData, xmlNode_RelatedObject, xmlDoc_RelationshipDetails, str_TargetTypeId, str_TargetEntityId,
                                                                 xmlnode_FacetLevelRelationshipExport, ref xmlDoc_UpdatedEntityDetails);
                                if (objError != null)
                                    return objError;
                            }                            
                        }
                    }
                    else
                    {
                        // A text-only relation links or unlinks the source and the ID given as
                        // text, with the same argument order, key before type.
                        objError = associateAndDisAssociateRelatedObject(b_IsCreateData, str_TargetObjectType, str_TypePrimaryKey, str_TypeId, objNodeRelationshipType, xmlNode_RelationshipData);
                        if (objError != null)
                            return objError;

                        // The node itself, ID text and attributes, is copied into the output
                        // unchanged.
                        xmlNode_UpdatedEntity.AppendChild(xmlDoc_UpdatedEntityDetails.ImportNode(xmlNode_RelationshipData, true));
                    }
                }
                else
                {
                    // The error code follows the mode, create or modify, and the message names the
                    // unknown relationship.
                    objError = new OMError(b_IsCreateData ? OMErrorCodes.OMDB_FAILED_TO_CREATE_ENTITY : OMErrorCodes.OMDB_FAILED_TO_MODIFY_ENTITY, 
                                                           "Relationship " + xmlNode_RelationshipData.Name + " does not exist",
                                                           OMErrorObjectType.ENTITY, "ENTITY", OMErrorType.OTHERS, null, null);
                    return objError;
                }
            }
            catch (Exception ex)
            {
                // An exception sets objError and falls through to the single return below.
                objError = new OMError(b_IsCreateData ? OMErrorCodes.OMDB_FAILED_TO_CREATE_ENTITY : OMErrorCodes.OMDB_FAILED_TO_MODIFY_ENTITY, 
                                                      "Exception while managing related object",
                                                      OMErrorObjectType.ENTITY, "ENTITY", OMErrorType.EXCEPTION, ex, null);
            }

            return objError;
        }

        /// <summary>
        /// This method forms the Xml for create and update of the target object.
        /// 
        /// The method loads the xml string into an XPathDocument to identify the root node. The method then iterates on children and 
        /// skips children that have TYPE attribute. The Xml for create and update is then formed by string concatenation.
        /// </summary>
        /// <param name="str_InputXml">A string containing the input xml for target object</param>
        /// <param name="str_InputXmlForCreateOrUpdate">A string containing only those children that are definitely targeting an update of the target 
        /// object. Does not includes those children that have a TYPE attribute defined.</param>
        /// <returns>Error object upon failure, NULL if success</returns>
        private OMError ExtractDataForCreateOrUpdateObject(string str_InputXml, ref string str_InputXmlForCreateOrUpdate)
        {
            // Returns null and leaves the output untouched for empty input or input without a
            // root. Only the root's name is kept, so attributes such as MODIFIED do not reach
            // Create or Update; e.g. <CAR MODIFIED="true"><NAME>a</NAME><OWNER
            // TYPE="Relation">5</OWNER></CAR> gives <CAR><NAME>a</NAME></CAR>.
            XPathDocument xmlDoc_InputXmlDocument = null;
            XPathNavigator xmlNav_Navigator = null;
            XPathNodeIterator xmlnodeIter_NodeIterator = null;
            OMError objError = null;
            StringBuilder strBuilder_EntityInfo = null;
            string str_NodeName = null;

            try
            {
                if (string.IsNullOrEmpty(str_InputXml))
                {
                    return null;
                }
                xmlDoc_InputXmlDocument = new XPathDocument(new StringReader(str_InputXml));
                xmlNav_Navigator = xmlDoc_InputXmlDocument.CreateNavigator();
                if (!xmlNav_Navigator.MoveToFirstChild())
                {
                    return null;
                }
                strBuilder_EntityInfo = new StringBuilder();
                strBuilder_EntityInfo.Append("<" + xmlNav_Navigator.Name + ">");

                xmlnodeIter_NodeIterator = xmlNav_Navigator.SelectChildren("", "");
                while (xmlnodeIter_NodeIterator.MoveNext())
                {
                    // GetAttribute returns an empty string when TYPE is absent, so children
                    // without it, or with an empty TYPE, are kept.
                    str_NodeName = xmlnodeIter_NodeIterator.Current.GetAttribute("TYPE", "");
                    if (string.IsNullOrEmpty(str_NodeName))
                    {
                        strBuilder_EntityInfo.Append(xmlnodeIter_NodeIterator.Current.OuterXml);
                    }
                }
                strBuilder_EntityInfo.Append("</" + xmlNav_Navigator.Name + ">");

                str_InputXmlForCreateOrUpdate = strBuilder_EntityInfo.ToString();
            }
            catch (Exception ex)
            {
                objError = new OMError(OMErrorCodes.OMDB_FAILED_TO_CREATE_ENTITY,
                                       "Exception while creating entity",
                                       OMErrorObjectType.ENTITY, "ENTITY", OMErrorType.EXCEPTION, ex, null);
            }

            return objError;
        }

        private OMError Disassociate(XmlNode xmlNode_RelationshipData, XmlNode xmlNode_RelationshipInfo, 
                                    string str_RelatedObjectPrimaryKey, string str_RelatedObjectTypeId, Boolean b_ParentId)
        {
            // Works out which ID is the container and which the contained one with the same rules
            // as the link builders, then removes the assembly: by relationship name through
            // DisassociateEx when the row has one, otherwise by the two IDs alone. Non-numeric IDs
            // throw and are returned as ACM_MESSAGE_FAILED_DISASSOCIATION.
            ulong ul_ContainsType = 0, ul_ContainerType = 0, ul_ContainsId = 0, ul_ContainerId = 0;
            string str_RelationshipName = null;
            Assembly asseObject = null;
            OMError errObject = null;

            try
            {
                ul_ContainsType = Convert.ToUInt64(xmlNode_RelationshipInfo.SelectSingleNode("CONTAINSTYPEID").InnerText);
                ul_ContainerType = Convert.ToUInt64(xmlNode_RelationshipInfo.SelectSingleNode("CONTAINERTYPEID").InnerText);
               
                str_RelationshipName = xmlNode_RelationshipInfo.SelectSingleNode("RELATIONSHIPNAME").InnerText;
                // For a self relationship b_ParentId true makes the node's ID the container;
                // otherwise the source is the container only when its type is CONTAINERTYPEID.
                if (ul_ContainerType == ul_ContainsType)
                {
                    if (b_ParentId)
                    {
                        ul_ContainerId = Convert.ToUInt64(xmlNode_RelationshipData.InnerText);
                        ul_ContainsId = Convert.ToUInt64(str_RelatedObjectPrimaryKey);
                    }
                    else
                    {
                        ul_ContainerId = Convert.ToUInt64(str_RelatedObjectPrimaryKey);
                        ul_ContainsId = Convert.ToUInt64(xmlNode_RelationshipData.InnerText);
                    }
                }
                else
                {
                    if (Convert.ToUInt64(str_RelatedObjectTypeId) == ul_ContainerType)
                    {
                        ul_ContainerId = Convert.ToUInt64(str_RelatedObjectPrimaryKey);
                        ul_ContainsId = Convert.ToUInt64(xmlNode_RelationshipData.InnerText);
                    }
                    else
                    {
                        ul_ContainerId = Convert.ToUInt64(xmlNode_RelationshipData.InnerText);
                        ul_ContainsId = Convert.ToUInt64(str_RelatedObjectPrimaryKey);
                    }
                }

                asseObject = new Assembly(UserID, CurrentLanguage, TenantName, OMDataManager);
                // An empty or missing relationship name falls back to removing by the two IDs.
                if (!string.IsNullOrEmpty(str_RelationshipName))
                {
                    errObject = asseObject.DisassociateEx(ul_ContainerId, ul_ContainsId, str_RelationshipName);
                }
                else
                {
                    errObject = asseObject.Disassociate(ul_ContainerId, ul_ContainsId);
                }
            }
            catch (Exception ex)
            {
                errObject = new OMError(OMErrorCodes.ACM_MESSAGE_FAILED_DISASSOCIATION, "Exception while disassociating objects", 
                                        OMErrorObjectType.ASSOCIATION, "ASSOCIATION", OMErrorType.EXCEPTION, ex, null);
            }

            return errObject;
        }

        private OMError GetTypeIdPrimaryKeyOfRelatedObject(string str_ObjectType, string str_ObjectTypeName, string str_RelatedObjectDetails, 
                                                          ref string str_ObjectTypeId, ref string str_ObjectPrimaryKey)
        {
            // Finds the key and type ID of an existing object without reading its row: the type
            // metadata gives the key column name, the object XML gives the key value, and the type
            // ID is read from the element named after the kind plus TYPEID, e.g. ENTITYTYPEID or
            // FACETTYPEID. The object XML's root must be named str_ObjectTypeName.
            OMError objError = null;
            Facet facet = null;
            XPathDocument XDoc_Data = null;
            XPathNavigator XNav_Data = null;
            XmlDocument XDoc_TypeDocument = null;
            XmlNode XNode_PrimaryKey = null;
            string str_PrimaryKeyName = null;
            XmlNode XNode_TypeNode = null;
            Boolean b_IsEntity = false;

            try
            {
                if(string.IsNullOrEmpty(str_ObjectType))
                {
                    objError = new OMError(b_IsEntity ? OMErrorCodes.OM_INVALID_OBJECT_INFO : OMErrorCodes.ATM_INVALID_OBJECT_INFO, "Object type not specified : GetTypeIdPrimaryKeyOfRelatedObject method", 
                                           b_IsEntity ? OMErrorObjectType.ENTITY : OMErrorObjectType.FACET, 
                                           str_ObjectType, OMErrorType.OTHERS, 
                                           null, null);
                    return objError;
                }

                // The kind is compared upper-cased, so the metadata is read as an entity or a
                // facet type; any other kind is an error.
                switch (str_ObjectType.ToUpper())
                {
                    case "ENTITY":
                        b_IsEntity = true;
                        objError = getEntityTypeDetailsFromDB(str_ObjectTypeName, ref XDoc_TypeDocument);
                        break;
                    case "FACET":
                        facet = new Facet(OMDataManager);
                        objError = facet.getFacetTypeDetailsFromDB(str_ObjectTypeName, ref XDoc_TypeDocument);
                        break;
                    default:
                        objError = new OMError(b_IsEntity ? OMErrorCodes.OM_INVALID_OBJECT_INFO : OMErrorCodes.ATM_INVALID_OBJECT_INFO, "Invalid object type : GetTypeIdPrimaryKeyOfRelatedObject method",
                                           b_IsEntity ? OMErrorObjectType.ENTITY : OMErrorObjectType.FACET,
                                           str_ObjectType, OMErrorType.OTHERS,
                                           null, null);
                        break;
                }
                if (objError != null)
                {
                    return objError;
                }

                // The object XML is read through an XPathDocument, and the node named after the
                // type is selected from its root.
                XDoc_Data = new XPathDocument(new StringReader(str_RelatedObjectDetails));
                XNav_Data = XDoc_Data.CreateNavigator().SelectSingleNode(str_ObjectTypeName);
                XNode_PrimaryKey = XDoc_TypeDocument.DocumentElement;
                str_PrimaryKeyName = XNode_PrimaryKey.SelectSingleNode("PRIMARYKEY").InnerText;
                // A missing key element is an error, since only an object that names its key can
                // be looked up.
                if (XNav_Data.SelectSingleNode(str_PrimaryKeyName) == null)
                {
                    objError = new OMError(b_IsEntity ? OMErrorCodes.OM_INVALID_OBJECT_INFO : OMErrorCodes.ATM_INVALID_OBJECT_INFO, "Primary key not specified for Update operation : GetTypeIdPrimaryKeyOfRelatedObject method", 
                                           b_IsEntity ? OMErrorObjectType.ENTITY : OMErrorObjectType.FACET,
                        str_ObjectType, OMErrorType.OTHERS, null, null);
                    return objError;
                }

                str_ObjectPrimaryKey = XNav_Data.SelectSingleNode(str_PrimaryKeyName).Value;
                // The element name is built from str_ObjectType as given; its callers pass ENTITY
                // or FACET, giving ENTITYTYPEID or FACETTYPEID.
                XNode_TypeNode = XNode_PrimaryKey.SelectSingleNode(str_ObjectType + "TYPEID");//"ENTITYTYPEID"
                str_ObjectTypeId = XNode_TypeNode.InnerText;
            }
            catch (Exception ex)
            {
                objError = new OMError(b_IsEntity ? OMErrorCodes.OM_INVALID_OBJECT_INFO : OMErrorCodes.ATM_INVALID_OBJECT_INFO, "Exception while fetching " + (b_IsEntity ? "entity" : "facet") + " type details",
                                       b_IsEntity ? OMErrorObjectType.ENTITY : OMErrorObjectType.FACET,
                                       str_ObjectType, OMErrorType.EXCEPTION, ex, null);
            }

            return objError;
        }
        #endregion
    }
}
