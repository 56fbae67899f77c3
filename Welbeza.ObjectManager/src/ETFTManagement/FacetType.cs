/*
 * Manages facet types, each stored as one row in ALOM_FACETTYPE, one ALOM_SCHEMA row per field, a
 * data table named from the type name, and an XSD file under the install folder. Create and Update
 * take a TYPE document and turn it into row XML and SQL through the data provider. Read and
 * ReadAll turn stored FACETTYPE rows back into TYPE documents with generateTypeXML. Delete removes
 * relationships, named-hierarchy associations, the table, the rows and the XSD file. Create,
 * Update, Delete, Read and ReadAll share OMDataManager: one they create themselves is closed
 * afterwards (and committed by writes), while a supplied one is left to the caller.
 */
using System;
using System.Collections.Specialized;
using System.Threading;
using Welbeza.ObjectManager.NamedHierarchy;
using System.Xml;
using System.Xml.Schema;
using Welbeza.Diagnostic;
using Welbeza.DataAccessLayer;
using Welbeza.ObjectManager.OMCommon;

namespace Welbeza.ObjectManager.ETFTManagement
{
    /// <summary>
    /// Facet-type manager on ObjectManagerBase, which provides OMDataManager, TenantName and
    /// InternalCall. Whether OMDataManager is null when a public method starts decides whether that
    /// call owns the connection.
    /// </summary>
    internal class FacetType : ObjectManagerBase
    {
        #region Constructor

        /// <summary>
        /// Leaves OMDataManager null, so each public Create, Read, ReadAll, Update or Delete call
        /// builds its own DataManager from TenantName, commits its own writes and closes it.
        /// </summary>
        public FacetType()
        {
        }

        /// <summary>
        /// User, language and tenant go to the base. No DataManager is given, so each public call
        /// owns, commits and closes its own connection.
        /// </summary>
        public FacetType(UInt64 UserID, string CurrentLanguage, string TenantName)
            : base(UserID, CurrentLanguage, TenantName)
        {
        }

        /// <summary>
        /// Supplies a shared DataManager. Public methods then neither commit nor close it, so
        /// several calls can run on the caller's one connection, and the caller must commit or roll
        /// back. Nested calls made inside this class, such as Read from Delete or updateXSD, see
        /// the same non-null manager. For that reason they never close the connection in the middle
        /// of the outer operation.
        /// </summary>
        public FacetType(DataManager DataManagerObj)
            : base(DataManagerObj)
        {
        }

        /// <summary>
        /// Base identity values plus a caller-owned DataManager that the methods will not commit or
        /// close.
        /// </summary>
        public FacetType(UInt64 UserID, string CurrentLanguage, string TenantName, DataManager DataManagerObj)
            : base(UserID, CurrentLanguage, TenantName, DataManagerObj)
        {
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Creates a facet type from a TYPE document with TYPEID, TYPENAME, optional description
        /// and storage nodes, and a FIELDCOLLECTION of FIELD nodes. It returns null on success or
        /// an OMError, and any caught exception becomes TypeCreationFailed. Steps run in a fixed
        /// order: validate the name, reject duplicates, and prepare INSERT text for the type row
        /// and each field row. It then creates any named-hierarchy associations and runs the INSERT
        /// batch and the CREATE TABLE under Lock. Last, it writes the XSD and commits.
        /// </summary>
        public OMError Create(string InputXML)
        {
            XmlDocument InputCAXMLDocument = null;
            XmlDocument CATypeXMLDocument = null;
            XmlNodeList FieldNodeList = null;
            XmlNode TypeNode = null;
            XmlNode TableNameNode = null;
            XmlNode FieldCollectionNode = null;
            XmlNode SchemaNode = null;
            XmlNode FacetTypeNode = null;
            string TypeName = null;
            string TableName = null;
            System.Text.StringBuilder ErrorMessage = null;
            OMError OMErrorObj = null;
            OMError FinalOMErrorObj = null;
            // Set on the missing-field returns and in the catch. Together with IsLocallyCreated it
            // decides whether finally calls RollBack.
            bool IsExceptionOccured = false;
            string SchemaLoginQuery = null;
            System.Text.StringBuilder SchemaQuery = null;
            // True only when this call made the DataManager. It gates Commit, Close and RollBack,
            // so a caller-supplied connection is never finished here.
            bool IsLocallyCreated = false;
            UInt64 AssoFieldNamedHierarchyID = 0;
            UInt64 NamedHierarchyID = 0;
            UInt64 NamedHierarchySchemaID = 0;
            XmlDocument dataTypesDoc = null;
            XmlNode FieldType = null;
            XmlNode fileSize = null;
            XmlNode tnfieldSize = null;

            try
            {
                // No shared DataManager yet, so this call creates one for TenantName and owns its
                // lifetime until finally.
                if (OMDataManager == null)
                {
                    OMDataManager = new DataManager(this.TenantName);
                    IsLocallyCreated = true;
                }

                // Tracing is switched per DataManager. ErrorMessage is only created here, and the
                // leaving trace further down reuses the same builder.
                if (OMDataManager.TraceEnabled)
                {
                    ErrorMessage = new System.Text.StringBuilder();
                    ErrorMessage.AppendFormat("{0}{1}", "Entered the Create API of FacetType class in OM. Input Parameter InputXML: ", InputXML);
                    ExceptionTracing.TraceLog(ErrorMessage.ToString(), "FacetType", this.TenantName, DateTime.Now);
                }

                //Initialize the Variable
                dataTypesDoc = new XmlDocument();

                //Parse the Input XML
                InputCAXMLDocument = new XmlDocument();
                // Malformed input makes LoadXml throw XmlException. The catch turns it into
                // TypeCreationFailed with the input XML in the detail text.
                InputCAXMLDocument.LoadXml(InputXML);

                //Get the Facet Type
                FacetTypeNode = InputCAXMLDocument.SelectSingleNode("TYPE");

                //Get the Type Name
                TypeNode = FacetTypeNode.SelectSingleNode("TYPENAME");
                // Neither the TYPE root nor TYPENAME is null-checked. A document missing either
                // throws NullReferenceException, which the catch reports as TypeCreationFailed.
                TypeName = TypeNode.InnerText;
                // InnerText of an existing node is never null, so in practice this rejects an
                // empty TYPENAME. A name made only of spaces has a positive length and goes on.
                if (TypeName == null || TypeName.Length <= 0)
                {
                    // This return comes before anything is prepared or run, so nothing needs
                    // undoing. ErrorType OMNoException separates it from the caught-exception
                    // result the catch produces.
                    OMErrorObj = new OMError(OMErrorCodes.TypeCreationFailed, "FacetType Should Contain Meaningful Name", OMErrorObjectType.OMObjectTypeWise, "FacetType", OMErrorType.OMNoException, null, null);
                    return OMErrorObj;
                }

                //Check whether any Facet Type is already created with the Same Type Name
                if (isFacetTypeExists(TypeName))
                {
                    // A row with this exact TYPENAME already exists, so nothing is prepared or
                    // written. isFacetTypeExists also answers false when its lookup fails, so only
                    // a successful match stops Create here.
                    OMErrorObj = new OMError(OMErrorCodes.TypeCreationFailed, "FacetType Already Exists", OMErrorObjectType.OMObjectTypeWise, "FacetType", OMErrorType.OMNoException, null, null);
                    return OMErrorObj;
                }

                //Construct the Table Name
                TableName = generateTableName(TypeName);

                //Generate the SchemaXML
                generateFacetTypeXML(FacetTypeNode, TableName, ref CATypeXMLDocument);

                //Build the Type Insert Query
                SchemaQuery = new System.Text.StringBuilder();
                // CATypeXMLDocument was just filled by generateFacetTypeXML with the table name
                // from generateTableName (TYPENAME Color gives ALFCT_COLOR), and here it becomes
                // INSERT text for the ALOM_FACETTYPE row. Nothing runs yet: all SQL is collected
                // in SchemaQuery and executed as one batch under Lock.
                OMErrorObj = OMDataManager.DataProvider.PrepareInsertQuery("ALOM_FACETTYPE", CATypeXMLDocument.InnerXml, out SchemaLoginQuery);
                // SchemaLoginQuery is reused for the type INSERT, then each field INSERT, then the
                // CREATE TABLE text. Each value must be appended before the next Prepare call
                // overwrites it.
                SchemaQuery.Append(SchemaLoginQuery);

                // The path starts at the document root, so FIELDCOLLECTION must be a direct child
                // of the TYPE root element. FIELD nodes anywhere else are not read.
                FieldCollectionNode = InputCAXMLDocument.SelectSingleNode("TYPE/FIELDCOLLECTION");

                // Parse All FIELD and Build SchemaXML
                if (FieldCollectionNode == null)
                {
                    // A type with no FIELDCOLLECTION is refused. IsExceptionOccured is set so a
                    // locally owned connection gets RollBack in finally, even though no SQL has
                    // run yet.
                    OMErrorObj = new OMError(OMErrorCodes.TypeCreationFailed, "Fields Not Found", OMErrorObjectType.OMObjectTypeWise, "FacetType", OMErrorType.OMNoException, null, "");
                    IsExceptionOccured = true;
                    return OMErrorObj;
                }

                FieldNodeList = FieldCollectionNode.SelectNodes("FIELD");
                // An empty FIELDCOLLECTION is refused the same way, so at least one FIELD is
                // required.
                if (FieldNodeList.Count < 1)
                {
                    OMErrorObj = new OMError(OMErrorCodes.TypeCreationFailed, "Fields Not Found", OMErrorObjectType.OMObjectTypeWise, "FacetType", OMErrorType.OMNoException, null, "");
                    IsExceptionOccured = true;
                    return OMErrorObj;
                }

                // The provider returns XML whose root has child elements named by upper-cased data
                // type, with a default size as their text. It is loaded once and used to fill
                // missing FIELDSIZE values in the loop.
                dataTypesDoc.LoadXml(OMDataManager.DataProvider.GetDataTypesAndTheirSizes());

                // Parse Each FIELD
                foreach (XmlNode FieldNode in FieldNodeList)
                {
                    // Cleared on each pass because generateSchemaXML replaces it through ref with
                    // a fresh SCHEMA element for the current field.
                    SchemaNode = null;

                    // Each FIELD gets a TABLENAME child naming the facet table before
                    // generateSchemaXML copies the children, so the ALOM_SCHEMA row carries it. It
                    // also stays in the input document that is later handed to
                    // PrepareCreateTableQuery.
                    TableNameNode = InputCAXMLDocument.CreateNode(XmlNodeType.Element, "TABLENAME", "");
                    TableNameNode.InnerText = TableName;
                    FieldNode.AppendChild(TableNameNode);

                    // A FIELDSIZE that is missing or empty is filled from the provider's defaults
                    // for this FIELDTYPE. Example: FIELDTYPE string with no FIELDSIZE looks up
                    // element STRING, whose text becomes the size if it exists; if it does not
                    // exist, the size is 0.
                    fileSize = FieldNode.SelectSingleNode("FIELDSIZE");

                    if (fileSize == null || string.IsNullOrEmpty(fileSize.InnerText))
                    {
                        // FIELDTYPE is read only when a default is needed. A field lacking both
                        // FIELDSIZE and FIELDTYPE throws here and fails the whole Create.
                        FieldType = FieldNode.SelectSingleNode("FIELDTYPE");
                        if (fileSize == null)
                        {
                            // The new FIELDSIZE is created in the field's own document, so it can
                            // be appended directly without ImportNode.
                            fileSize = FieldNode.OwnerDocument.CreateElement("FIELDSIZE");
                            FieldNode.AppendChild(fileSize);
                        }
                        tnfieldSize = dataTypesDoc.DocumentElement.SelectSingleNode(FieldType.InnerText.ToUpper());
                        if (tnfieldSize != null)
                            fileSize.InnerText = tnfieldSize.InnerText;
                        else
                            fileSize.InnerText = "0";
                    }

                    // generateSchemaXML deep-copies the field's children, including the added
                    // TABLENAME and FIELDSIZE, into a SCHEMA element. The next call turns that
                    // element into INSERT text for ALOM_SCHEMA.
                    generateSchemaXML(InputCAXMLDocument, FieldNode, ref SchemaNode);
                    OMErrorObj = OMDataManager.DataProvider.PrepareInsertQuery("ALOM_SCHEMA", SchemaNode.OuterXml, out SchemaLoginQuery);
                    // Named-hierarchy association is attempted only when the field's INSERT text
                    // was prepared without error.
                    if (OMErrorObj == null)
                    {
                        // ISNAMEDHIERARCHY is required on every field that gets here, because a
                        // missing node throws. The comparison ignores case, so true and TRUE both
                        // match, and any other text skips the association.
                        if (FieldNode.SelectSingleNode("ISNAMEDHIERARCHY").InnerText.ToUpper() == "TRUE")
                        {
                            // Only fields that already carry NAMEDHIERARCHYID get an association.
                            // SCHEMAID must then be present too, and both must parse as unsigned
                            // 64-bit numbers or Convert throws.
                            if (FieldNode.SelectSingleNode("NAMEDHIERARCHYID") != null)
                            {
                                // AssoFieldNamedHierarchyID is filled through ref by UniqueID.Read
                                // and then used as the new association's ID.
                                UniqueID.Read(ref AssoFieldNamedHierarchyID);
                                NamedHierarchyID = Convert.ToUInt64(FieldNode.SelectSingleNode("NAMEDHIERARCHYID").InnerText);
                                NamedHierarchySchemaID = Convert.ToUInt64(FieldNode.SelectSingleNode("SCHEMAID").InnerText);
                                AssoFieldNamedHierarchy AssoFieldNamedHierarchyObj = new AssoFieldNamedHierarchy(OMDataManager);
                                // The association is created at once on the shared DataManager,
                                // before the batched INSERTs run, and ASC is passed as its sort
                                // order.
                                OMErrorObj = AssoFieldNamedHierarchyObj.Create(AssoFieldNamedHierarchyID, NamedHierarchyID, NamedHierarchySchemaID, "ASC");
                                if (OMErrorObj != null)
                                {
                                    // A failed association is reported as
                                    // FieldNHAssociationCreationFailed, carrying over the inner
                                    // error type, exception and XML. Create stops before any
                                    // batched SQL is executed.
                                    FinalOMErrorObj = new OMError(OMErrorCodes.FieldNHAssociationCreationFailed, "Field and NamedHierarchy Association Failed", OMErrorObjectType.OMObjectWise, "EntityType", OMErrorObj.ErrorType, OMErrorObj.ExceptionObject, OMErrorObj.ErrorXML);
                                    return FinalOMErrorObj;
                                }
                            }
                        }
                    }
                    // Each field's INSERT text is added to the batch that began with the type-row
                    // INSERT.
                    SchemaQuery.Append(SchemaLoginQuery);
                }

                // The TYPE root also gets a TABLENAME, so the whole input document handed to
                // PrepareCreateTableQuery has the table name alongside the field definitions.
                TableNameNode = InputCAXMLDocument.CreateNode(XmlNodeType.Element, "TABLENAME", "");
                TableNameNode.InnerText = TableName;
                FacetTypeNode.AppendChild(TableNameNode);

                // Generate the Create Table Query
                OMErrorObj = OMDataManager.DataProvider.PrepareCreateTableQuery(InputCAXMLDocument.InnerXml, out SchemaLoginQuery);

                // Execute the Generated Query
                Monitor.Enter(Lock);
                // Monitor.Enter on the static Lock comes just before this block, so within the
                // process one thread at a time runs the INSERT batch and the CREATE TABLE, across
                // all FacetType instances. Each path releases the lock once: the two failure
                // returns exit before returning, the catch exits before rethrowing, and the normal
                // path exits after the block.
                try
                {

                // The INSERT batch runs first. A non-null result returns it unchanged, and the
                // CREATE TABLE is not run.
                OMError TempOMErrorObj = OMDataManager.DataProvider.Execute(SchemaQuery.ToString());
                if (TempOMErrorObj != null)
                {
                    Monitor.Exit(Lock);
                    return TempOMErrorObj;
                }
                // SchemaLoginQuery now holds the CREATE TABLE text from PrepareCreateTableQuery.
                TempOMErrorObj = OMDataManager.DataProvider.Execute(SchemaLoginQuery);
                if (TempOMErrorObj != null)
                {
                    Monitor.Exit(Lock);
                    return TempOMErrorObj;
                }

                }
                catch
                {
                    Monitor.Exit(Lock);
                    // The exception is rethrown only after the lock is released. It then reaches
                    // the outer catch, which turns it into TypeCreationFailed.
                    throw;
                }

                Monitor.Exit(Lock);

                //Create the XSD Document for the Facet Type
                generateXSD(FacetTypeNode);

                // generateXSD has already run from the input TYPE node, after the lock and before
                // this commit. If writing the XSD throws, control goes to the catch, and a locally
                // owned connection gets RollBack instead of Commit.
                if (IsLocallyCreated)
                {
                    OMDataManager.DataProvider.Commit();
                }

                // The leaving trace reuses the builder made by the entering trace. Both depend on
                // the same TraceEnabled flag.
                if (OMDataManager.TraceEnabled)
                {
                    ErrorMessage.Remove(0, ErrorMessage.Length);
                    ErrorMessage.AppendFormat("Leaving the Create API of FacetType class in OM");
                    ExceptionTracing.TraceLog(ErrorMessage.ToString(), "FacetType", this.TenantName, DateTime.Now);
                }

                return null;
            }
            catch (Exception Ex)
            {
                // ErrorMessage is null here when tracing is off, so it is created on demand for
                // the error detail.
                if (ErrorMessage != null)
                {
                    ErrorMessage.Remove(0, ErrorMessage.Length);
                }
                else
                {
                    ErrorMessage = new System.Text.StringBuilder();
                }
                ErrorMessage.AppendFormat("{0}{1}", "MethodName: public OMError Create(String InputXML) InputXML: ", InputXML);
                // Every exception in Create, whether from malformed XML, missing nodes or the
                // provider, is reported as TypeCreationFailed. The error carries ErrorType
                // OMException, the exception, and the method name plus input XML as detail.
                OMErrorObj = new OMError(OMErrorCodes.TypeCreationFailed, "FacetType Creation Failed", OMErrorObjectType.OMObjectTypeWise, "FacetType", OMErrorType.OMException, Ex, ErrorMessage.ToString());
                IsExceptionOccured = true;
                // Unlike the validation returns above, caught exceptions are also written to the
                // tenant's error log.
                ExceptionTracing.LogError(this.TenantName, OMErrorObj);
                return OMErrorObj;
            }
            finally
            {
                // For a connection this call created, Close runs on every exit, and RollBack is
                // also called when IsExceptionOccured was set. Returns that did not set the flag,
                // such as a duplicate name or a failed association, only close.
                if (IsLocallyCreated)
                {
                    OMDataManager.DataProvider.Close();
                }
                if (IsLocallyCreated)
                {
                    if (IsExceptionOccured)
                    {
                        OMDataManager.DataProvider.RollBack();
                    }
                }
            }
        }

        /// <summary>
        /// Deletes a facet type by ID in a fixed order: first relationship types naming it on
        /// either side, then its field named-hierarchy associations. If the stored type is found,
        /// it then removes the data table, the ALOM_FACETTYPE row, all ALOM_SCHEMA rows with this
        /// OBJECTTYPEID, and the XSD file. It returns null on success or an OMError, and exceptions
        /// become TypeDeletionFailed.
        /// </summary>
        public OMError Delete(UInt64 FacetTypeID)
        {
            OMError OMErrorObj = null;
            OMError FinalOMErrorObj = null;
            OMError OMTempErrorObj = null;
            XmlNode TypeNode = null;
            XmlNode TableNameNode = null;
            string FacetTypeClob = null;
            string TableName = null;
            string TypeName = null;
            System.Text.StringBuilder ErrorMessage = null;
            System.Text.StringBuilder FilePath = null;
            string DeleteSchema = null;
            string strInstallPath = null;
            XmlDocument FacetTypeXMLDocument = null;
            XmlNode TypeNameNode = null;
            bool IsLocallyCreated = false;
            AssoFieldNamedHierarchy AssoFieldNamedHierarchyObj = null;

            try
            {
                if (OMDataManager == null)
                {
                    OMDataManager = new DataManager(this.TenantName);
                    IsLocallyCreated = true;
                }

                if (OMDataManager.TraceEnabled)
                {
                    ErrorMessage = new System.Text.StringBuilder();
                    ErrorMessage.AppendFormat("{0}{1}", "Entered the Delete API of FacetType class in OM. Input Parameter FacetTypeID: ", FacetTypeID.ToString());
                    ExceptionTracing.TraceLog(ErrorMessage.ToString(), "FacetType", this.TenantName, DateTime.Now);
                }

                // Relationships go first. A failure is rewrapped as TypeDeletionFailed, keeping
                // the inner message, object type name, error type, exception and XML.
                OMErrorObj = deleteTypeAssociations(FacetTypeID);
                if (OMErrorObj != null)
                {
                    FinalOMErrorObj = new OMError(OMErrorCodes.TypeDeletionFailed, OMErrorObj.ErrorMessage, OMErrorObjectType.OMObjectTypeWise, OMErrorObj.ObjectTypeName, OMErrorObj.ErrorType, OMErrorObj.ExceptionObject, OMErrorObj.ErrorXML);
                    return FinalOMErrorObj;
                }

                AssoFieldNamedHierarchyObj = new AssoFieldNamedHierarchy(OMDataManager);
                // InternalCall is set on the association object as for the other nested objects
                // here. Only an error whose ErrorType is not OMNoException stops the delete.
                AssoFieldNamedHierarchyObj.InternalCall = true;
                OMErrorObj = AssoFieldNamedHierarchyObj.DeleteAllUsingObjectTypeID(FacetTypeID);
                if ((OMErrorObj != null) && (OMErrorObj.ErrorType != OMErrorType.OMNoException))
                {
                    return OMErrorObj;
                }

                // Read runs on the same non-null DataManager, so it neither closes the connection
                // nor filters blocked nodes. It returns TYPE XML that includes TABLENAME and
                // TYPENAME. A missing ID comes back as TypeNotFound with OMNoException, which this
                // check lets through while FacetTypeClob stays null.
                OMTempErrorObj = Read(FacetTypeID, ref FacetTypeClob);
                if ((OMTempErrorObj != null) && (OMTempErrorObj.ErrorType != OMErrorType.OMNoException))
                {
                    return OMTempErrorObj;
                }

                // For an unknown ID, every drop and delete below is skipped. The method still
                // commits a local connection and returns null.
                if ((FacetTypeClob != null) && FacetTypeClob != "")
                {
                    FacetTypeXMLDocument = new XmlDocument();
                    FacetTypeXMLDocument.LoadXml(FacetTypeClob);

                    TypeNode = FacetTypeXMLDocument.SelectSingleNode("TYPE");
                    TableNameNode = TypeNode.SelectSingleNode("TABLENAME");
                    TableName = TableNameNode.InnerText;
                    TypeNameNode = TypeNode.SelectSingleNode("TYPENAME");
                    TypeName = TypeNameNode.InnerText;

                    // The data table is dropped before the rows that describe it. If the drop
                    // fails, TypeDeletionFailed is returned and nothing else in this block runs.
                    OMErrorObj = OMDataManager.DataProvider.DropTable(TableName);
                    if (OMErrorObj != null)
                    {
                        FinalOMErrorObj = new OMError(OMErrorCodes.TypeDeletionFailed, "FacetType Deletion Failed", OMErrorObjectType.OMObjectTypeWise, "FacetType", OMErrorObj.ErrorType, OMErrorObj.ExceptionObject, OMErrorObj.ErrorXML);
                        return FinalOMErrorObj;
                    }

                    // The FACETTYPEID filter applies to the DeleteRecord call that follows. A
                    // failed AddClause error is returned as it is.
                    OMErrorObj = OMDataManager.DataProvider.AddClause("FACETTYPEID", OMFieldDataType.OMInteger, OMOperator.OMEquals, FacetTypeID.ToString(), OMConjunction.OMAnd);
                    if (OMErrorObj != null)
                    {
                        return OMErrorObj;
                    }

                    OMErrorObj = OMDataManager.DataProvider.DeleteRecord("ALOM_FACETTYPE");
                    if (OMErrorObj != null)
                    {
                        FinalOMErrorObj = new OMError(OMErrorCodes.TypeDeletionFailed, "FacetType Deletion Failed", OMErrorObjectType.OMObjectTypeWise, "FacetType", OMErrorObj.ErrorType, OMErrorObj.ExceptionObject, OMErrorObj.ErrorXML);
                        return FinalOMErrorObj;
                    }

                    // Field rows are removed with a DELETE keyed only on OBJECTTYPEID. FacetTypeID
                    // is an unsigned number, so the appended text is digits only.
                    DeleteSchema = "DELETE FROM ALOM_SCHEMA WHERE OBJECTTYPEID = " + FacetTypeID;
                    OMErrorObj = OMDataManager.DataProvider.Execute(DeleteSchema);
                    if (OMErrorObj != null)
                    {
                        return OMErrorObj;
                    }

                    // The XSD path is built the way generateXSD wrote it: the install path read
                    // from the registry plus the stored TYPENAME, checked by
                    // getTypeSchemaFilePath. File.Delete does not throw for a missing file in an
                    // existing folder, but an invalid type name throws and lands in the catch.
                    strInstallPath = RegistrySettings.ReadValue(@"SOFTWARE\WELBEZA", "Installed Path");
                    FilePath = new System.Text.StringBuilder();
                    FilePath.Append(getTypeSchemaFilePath(strInstallPath, TypeName));
                    System.IO.File.Delete(FilePath.ToString());
                }

                // Commit only when this call created the DataManager. Callers that supplied one,
                // including Delete by name, commit on their own.
                if (IsLocallyCreated)
                {
                    OMDataManager.DataProvider.Commit();
                }

                if (OMDataManager.TraceEnabled)
                {
                    ErrorMessage.Remove(0, ErrorMessage.Length);
                    ErrorMessage.AppendFormat("Leaving the Delete API of FacetType class in OM");
                    ExceptionTracing.TraceLog(ErrorMessage.ToString(), "FacetType", this.TenantName, DateTime.Now);
                }

                return null;
            }
            catch (Exception Ex)
            {
                if (ErrorMessage != null)
                {
                    ErrorMessage.Remove(0, ErrorMessage.Length);
                }
                else
                {
                    ErrorMessage = new System.Text.StringBuilder();
                }
                ErrorMessage.AppendFormat("{0}{1}", "MethodName: public OMError Delete(ulong FacetTypeID) FacetTypeID:", FacetTypeID.ToString());
                // Exceptions here are returned as TypeDeletionFailed with the ID in the detail,
                // but unlike Create and Read they are not passed to the error log.
                FinalOMErrorObj = new OMError(OMErrorCodes.TypeDeletionFailed, "FacetType Deletion Failed", OMErrorObjectType.OMObjectTypeWise, "FacetType", OMErrorType.OMException, Ex, ErrorMessage.ToString());
                return FinalOMErrorObj;
            }
            finally
            {
                // Only a connection this call created is closed here. A failed delete on such a
                // connection is closed without Commit.
                if (IsLocallyCreated)
                {
                    OMDataManager.DataProvider.Close();
                }
            }
        }

        /// <summary>
        /// Finds a facet type by name and deletes it through Delete(UInt64), so both overloads
        /// remove the same things. The name is upper-cased for the lookup, so MyFacet is searched
        /// as MYFACET.
        /// </summary>
        public OMError Delete(string FacetTypeName)
        {
            OMError OMErrorObj = null;
            OMError FinalOMErrorObj = null;
            System.Text.StringBuilder ErrorMessage = null;
            XmlDocument FacetTypeXMLDocument = null;
            XmlNode FacetTypeNode = null;
            XmlNode FacetTypeIDNode = null;
            string FacetTypeClob = null;
            string FacetTypeIDString = null;
            UInt64 FacetTypeID = 0;
            bool IsLocallyCreated = false;

            try
            {
                if (OMDataManager == null)
                {
                    OMDataManager = new DataManager(this.TenantName);
                    IsLocallyCreated = true;
                }

                if (OMDataManager.TraceEnabled)
                {
                    ErrorMessage = new System.Text.StringBuilder();
                    ErrorMessage.AppendFormat("{0}{1}", "Entered the Delete API of FacetType class in OM. Input Parameter FacetTypeName: ", FacetTypeName);
                    ExceptionTracing.TraceLog(ErrorMessage.ToString(), "FacetType", this.TenantName, DateTime.Now);
                }

                //Convert the FacetTypeName to upper case to prevent case insensitive errors in the queries.
                OMErrorObj = OMDataManager.DataProvider.AddClause("FACETTYPENAME", OMFieldDataType.OMChar, OMOperator.OMEquals, FacetTypeName.ToUpper(), OMConjunction.OMAnd);
                if (OMErrorObj != null)
                {
                    return OMErrorObj;
                }

                // ReadRecord returns the matching ALOM_FACETTYPE row as a FACETTYPE element, and
                // the null check below treats a null result as no match.
                OMErrorObj = OMDataManager.DataProvider.ReadRecord("FACETTYPE", "ALOM_FACETTYPE", null, ref FacetTypeClob);
                if (OMErrorObj != null)
                {
                    FinalOMErrorObj = new OMError(OMErrorCodes.TypeDeletionFailed, "FacetType Read Failed", OMErrorObjectType.OMObjectTypeWise, "FacetType", OMErrorObj.ErrorType, OMErrorObj.ExceptionObject, null);
                    return FinalOMErrorObj;
                }

                // Unlike Read, a missing name is reported as TypeDeletionFailed rather than
                // TypeNotFound, still with OMNoException.
                if (FacetTypeClob == null)
                {
                    FinalOMErrorObj = new OMError(OMErrorCodes.TypeDeletionFailed, "FacetType Not Found", OMErrorObjectType.OMObjectTypeWise, "FacetType", OMErrorType.OMNoException, null, null);
                    return FinalOMErrorObj;
                }

                FacetTypeXMLDocument = new XmlDocument();
                FacetTypeXMLDocument.LoadXml(FacetTypeClob);
                FacetTypeNode = FacetTypeXMLDocument.SelectSingleNode("FACETTYPE");
                FacetTypeIDNode = FacetTypeNode.SelectSingleNode("FACETTYPEID");
                FacetTypeIDString = FacetTypeIDNode.InnerText;
                // FACETTYPEID must parse as an unsigned 64-bit number. Otherwise Convert throws
                // and the catch reports TypeDeletionFailed.
                FacetTypeID = Convert.ToUInt64(FacetTypeIDString);

                // The nested Delete sees OMDataManager already set, so it neither commits nor
                // closes. This method does both when it owns the connection.
                OMErrorObj = Delete(FacetTypeID);
                if (OMErrorObj != null)
                {
                    return OMErrorObj;
                }

                if (IsLocallyCreated)
                {
                    OMDataManager.DataProvider.Commit();
                }

                if (OMDataManager.TraceEnabled)
                {
                    ErrorMessage.Remove(0, ErrorMessage.Length);
                    ErrorMessage.AppendFormat("Leaving the Delete API of FacetType class in OM.");
                    ExceptionTracing.TraceLog(ErrorMessage.ToString(), "FacetType", this.TenantName, DateTime.Now);
                }

                return null;
            }
            catch (Exception Ex)
            {
                if (ErrorMessage != null)
                {
                    ErrorMessage.Remove(0, ErrorMessage.Length);
                }
                else
                {
                    ErrorMessage = new System.Text.StringBuilder();
                }
                ErrorMessage.AppendFormat("{0}{1}", "MethodName: public OMError Delete(String FacetTypeName) FacetTypeName: ", FacetTypeName);
                FinalOMErrorObj = new OMError(OMErrorCodes.TypeDeletionFailed, "FacetType Deletion Failed", OMErrorObjectType.OMObjectTypeWise, "FacetType", OMErrorType.OMException, Ex, ErrorMessage.ToString());
                return FinalOMErrorObj;
            }
            finally
            {
                if (IsLocallyCreated)
                {
                    OMDataManager.DataProvider.Close();
                }
            }
        }

        /// <summary>
        /// Reads one facet type by ID into a TYPE document. generateTypeXML maps the ALOM_FACETTYPE
        /// row, the type's FACET rows from ALOM_SCHEMA are appended in DISPLAYORDER, and
        /// named-hierarchy IDs are filled in. XML-typed fields then get an XSDPATH child. On
        /// success OutputXML holds the result, and the method returns whatever
        /// GetXSDFileAndPathForXMLTypeFields returns. A missing ID yields TypeNotFound with
        /// OMNoException and leaves OutputXML untouched.
        /// </summary>
        public OMError Read(UInt64 FacetTypeID, ref string OutputXML)
        {
            OMError OMErrorObj = null;
            OMError FinalOMErrorObj = null;
            string FacetTypeClob = null;
            string FieldNodeListClob = null;
            string TypeName = null;
            XmlNode fieldCollectionNode = null;
            XmlNode TypeNode = null;
            XmlNode FacetTypeNode = null;
            System.Text.StringBuilder ErrorMessage = null;
            StringCollection BlockedNodeNames = null;
            OMCommon.OMCommon OMCommonObj = null;
            XmlDocument GeneratedXMLDocument = null;
            XmlDocument FacetTypeXMLDocument = null;
            XmlDocument FieldNodeListClobXMLDoc = null;
            bool IsLocallyCreated = false;
            AssoFieldNamedHierarchy AssoFieldNamedHierarchyObj = null;

            try
            {
                if (OMDataManager == null)
                {
                    OMDataManager = new DataManager(this.TenantName);
                    IsLocallyCreated = true;
                }

                if (OMDataManager.TraceEnabled)
                {
                    ErrorMessage = new System.Text.StringBuilder();
                    ErrorMessage.AppendFormat("{0}{1}", "Entered the Read API of FacetType class in OM. Input Parameter FacetTypeID: ", FacetTypeID.ToString());
                    ExceptionTracing.TraceLog(ErrorMessage.ToString(), "FACETTYPE", this.TenantName, DateTime.Now);
                }

                OMErrorObj = OMDataManager.DataProvider.AddClause("FACETTYPEID", OMFieldDataType.OMInteger, OMOperator.OMEquals, FacetTypeID.ToString(), OMConjunction.OMAnd);
                if (OMErrorObj != null)
                {
                    return OMErrorObj;
                }

                // The ID filter above is used by this ReadRecord. The clauses further down build a
                // new filter for the field read from ALOM_SCHEMA.
                OMErrorObj = OMDataManager.DataProvider.ReadRecord("FACETTYPE", "ALOM_FACETTYPE", null, ref FacetTypeClob);
                if (OMErrorObj != null)
                {
                    FinalOMErrorObj = new OMError(OMErrorCodes.TypeReadFailed, "FacetType Read Failed", OMErrorObjectType.OMObjectTypeWise, "FacetType", OMErrorObj.ErrorType, OMErrorObj.ExceptionObject, null);
                    return FinalOMErrorObj;
                }

                if (FacetTypeClob == null)
                {
                    FinalOMErrorObj = new OMError(OMErrorCodes.TypeNotFound, "FacetType Not Found", OMErrorObjectType.OMObjectTypeWise, "FacetType", OMErrorType.OMNoException, null, null);
                    return FinalOMErrorObj;
                }

                FacetTypeXMLDocument = new XmlDocument();
                FacetTypeXMLDocument.LoadXml(FacetTypeClob);
                FacetTypeNode = FacetTypeXMLDocument.SelectSingleNode("FACETTYPE");
                // The stored name is trimmed and upper-cased for the XSD path lookup at the end.
                // FACETTYPENAME must exist in the row or this throws.
                TypeName = FacetTypeNode.SelectSingleNode("FACETTYPENAME").InnerText.Trim().ToUpper();

                // generateTypeXML renames stored columns into TYPE form, e.g. FACETTYPEID to
                // TYPEID and TYPEDESCRIPTION to DESCRIPTION, and adds OBJECTTYPE FACET.
                generateTypeXML(FacetTypeNode, ref GeneratedXMLDocument);

                OMErrorObj = OMDataManager.DataProvider.AddClause("OBJECTTYPEID", OMFieldDataType.OMInteger, OMOperator.OMEquals, FacetTypeID.ToString(), OMConjunction.OMNone);
                if (OMErrorObj != null)
                {
                    return OMErrorObj;
                }
                OMErrorObj = OMDataManager.DataProvider.AddClause("OBJECTTYPE", OMFieldDataType.OMChar, OMOperator.OMEquals, "FACET", OMConjunction.OMAnd);
                if (OMErrorObj != null)
                {
                    return OMErrorObj;
                }
                // Fields come back in ascending DISPLAYORDER. The XSD that updateXSD builds from
                // this output lists its elements in that order.
                OMErrorObj = OMDataManager.DataProvider.AddSortClause("DISPLAYORDER", "ALOM_SCHEMA", "ASC");
                if (OMErrorObj != null)
                {
                    return OMErrorObj;
                }

                //Read the Field Information
                OMErrorObj = OMDataManager.DataProvider.ReadAllRecord("FIELD", "ALOM_SCHEMA", null, ref FieldNodeListClob);
                if (OMErrorObj != null)
                {
                    FinalOMErrorObj = new OMError(OMErrorCodes.TypeReadFailed, "Field Read Failed", OMErrorObjectType.OMObjectTypeWise, "FacetType", OMErrorObj.ErrorType, OMErrorObj.ExceptionObject, null);
                    return FinalOMErrorObj;
                }

                TypeNode = GeneratedXMLDocument.DocumentElement;
                // With no field rows, TYPE is returned without any field collection. Otherwise the
                // provider's collection element is imported whole as the last child of TYPE.
                if (FieldNodeListClob != null)
                {
                    FieldNodeListClobXMLDoc = new XmlDocument();
                    FieldNodeListClobXMLDoc.LoadXml(FieldNodeListClob);
                    fieldCollectionNode = FieldNodeListClobXMLDoc.DocumentElement;

                    TypeNode = GeneratedXMLDocument.DocumentElement;
                    TypeNode.AppendChild(GeneratedXMLDocument.ImportNode(fieldCollectionNode, true));
                }

                AssoFieldNamedHierarchyObj = new AssoFieldNamedHierarchy(OMDataManager);
                // AssoFieldNamedHierarchy gets the generated document by ref together with
                // FacetTypeID, and works on it before the output text is taken.
                AssoFieldNamedHierarchyObj.AssociateNamedHierarchyID(ref GeneratedXMLDocument, FacetTypeID);
                // Only a top-level call that owns its connection sends the output through OMCommon
                // with ALOM_FACETTYPE and ALOM_SCHEMA blocked. Nested or internal calls, such as
                // those from Delete or updateXSD, get the raw TYPE XML they parse themselves.
                if (IsLocallyCreated && (!InternalCall))
                {
                    //For Deleting Blocked nodes in structure
                    OMCommonObj = new Welbeza.ObjectManager.OMCommon.OMCommon(OMDataManager);
                    OMCommonObj.InternalCall = true;
                    BlockedNodeNames = new StringCollection();
                    BlockedNodeNames.Add("ALOM_FACETTYPE");
                    BlockedNodeNames.Add("ALOM_SCHEMA");
                    OMCommonObj.GenerateOutputXML(BlockedNodeNames, "", TypeNode.OuterXml.ToString(), ref OutputXML);
                }
                else
                {
                    OutputXML = TypeNode.OuterXml.ToString();
                }

                // The leaving trace is written before the XSD paths are added, so it does not
                // cover that last step.
                if (OMDataManager.TraceEnabled)
                {
                    ErrorMessage.Remove(0, ErrorMessage.Length);
                    ErrorMessage.AppendFormat("Leaving the Read API of FacetType class in OM");
                    ExceptionTracing.TraceLog(ErrorMessage.ToString(), "FACETTYPE", this.TenantName, DateTime.Now);
                }
                // GetXSDFileAndPathForXMLTypeFields reparses OutputXML and rewrites it with
                // XSDPATH nodes for XML-typed fields. It uses the ID as text and the stored
                // upper-cased name.
                OMErrorObj = GetXSDFileAndPathForXMLTypeFields(FacetTypeID.ToString(), TypeName, "FACET", ref OutputXML);
                return OMErrorObj;
            }
            catch (Exception Ex)
            {
                if (ErrorMessage != null)
                {
                    ErrorMessage.Remove(0, ErrorMessage.Length);
                }
                else
                {
                    ErrorMessage = new System.Text.StringBuilder();
                }
                ErrorMessage.AppendFormat("{0}{1}", "MethodName: public OMError Read(ulong FacetTypeID, ref String OutputXML) FacetTypeID:", FacetTypeID.ToString());
                // Exceptions, including missing nodes in the stored row, are logged and returned
                // as TypeReadFailed. OutputXML keeps whatever it held when the exception occurred.
                FinalOMErrorObj = new OMError(OMErrorCodes.TypeReadFailed, "FacetType Read Failed", OMErrorObjectType.OMObjectTypeWise, "FacetType", OMErrorType.OMException, Ex, ErrorMessage.ToString());
                ExceptionTracing.LogError(this.TenantName, FinalOMErrorObj);
                return FinalOMErrorObj;
            }
            finally
            {
                // Only a connection this call created is closed. Nested reads on a shared
                // connection leave it open for the caller.
                if (IsLocallyCreated)
                {
                    OMDataManager.DataProvider.Close();
                }
            }
        }

        /// <summary>
        /// Gives the same output as Read by ID, but finds the row by upper-cased FACETTYPENAME. The
        /// stored FACETTYPEID text is used for the field query, and FacetTypeName exactly as passed
        /// is used for the XSD lookup.
        /// </summary>
        public OMError Read(string FacetTypeName, ref string OutputXML)
        {
            OMError OMErrorObj = null;
            OMError FinalOMErrorObj = null;
            string FacetTypeClob = null;
            string FieldNodeListClob = null;
            System.Xml.XmlNode FacetTypeIDNode = null;
            System.Xml.XmlNode fieldCollectionNode = null;
            XmlNode TypeNode = null;
            XmlNode FacetTypeNode = null;
            string FacetTypeIDString = null;
            System.Text.StringBuilder ErrorMessage = null;
            StringCollection BlockedNodeNames = null;
            OMCommon.OMCommon OMCommonObj = null;
            XmlDocument GeneratedXMLDocument = null;
            XmlDocument FacetTypeXMLDocument = null;
            XmlDocument FieldNodeListClobXMLDoc = null;
            bool IsLocallyCreated = false;
            AssoFieldNamedHierarchy AssoFieldNamedHierarchyObj = null;
            UInt64 FacetTypeID = 0;

            try
            {
                if (OMDataManager == null)
                {
                    OMDataManager = new DataManager(this.TenantName);
                    IsLocallyCreated = true;
                }

                if (OMDataManager.TraceEnabled)
                {
                    ErrorMessage = new System.Text.StringBuilder();
                    ErrorMessage.AppendFormat("{0}{1}", "Entered the Read API of FacetType class in OM. Input Parameter FacetTypeName: ", FacetTypeName);
                    ExceptionTracing.TraceLog(ErrorMessage.ToString(), "FACETTYPE", this.TenantName, DateTime.Now);
                }

                // MyFacet is matched as MYFACET. This filter serves the ReadRecord just below.
                OMErrorObj = OMDataManager.DataProvider.AddClause("FACETTYPENAME", OMFieldDataType.OMChar, OMOperator.OMEquals, FacetTypeName.ToUpper(), OMConjunction.OMAnd);
                if (OMErrorObj != null)
                {
                    return OMErrorObj;
                }

                OMErrorObj = OMDataManager.DataProvider.ReadRecord("FACETTYPE", "ALOM_FACETTYPE", null, ref FacetTypeClob);
                if (OMErrorObj != null)
                {
                    FinalOMErrorObj = new OMError(OMErrorCodes.TypeReadFailed, "FacetType Read Failed", OMErrorObjectType.OMObjectTypeWise, "FacetType", OMErrorObj.ErrorType, OMErrorObj.ExceptionObject, null);
                    return FinalOMErrorObj;
                }

                // A missing name returns TypeNotFound with OMNoException and leaves OutputXML
                // unchanged.
                if (FacetTypeClob == null)
                {
                    FinalOMErrorObj = new OMError(OMErrorCodes.TypeNotFound, "FacetType Not Found", OMErrorObjectType.OMObjectTypeWise, "FacetType", OMErrorType.OMNoException, null, null);
                    return FinalOMErrorObj;
                }

                FacetTypeXMLDocument = new XmlDocument();
                FacetTypeXMLDocument.LoadXml(FacetTypeClob);
                FacetTypeNode = FacetTypeXMLDocument.SelectSingleNode("FACETTYPE");
                FacetTypeIDNode = FacetTypeNode.SelectSingleNode("FACETTYPEID");
                FacetTypeIDString = FacetTypeIDNode.InnerText;

                generateTypeXML(FacetTypeNode, ref GeneratedXMLDocument);

                // The stored ID text goes into the OBJECTTYPEID filter without being converted to
                // a number.
                OMErrorObj = OMDataManager.DataProvider.AddClause("OBJECTTYPEID", OMFieldDataType.OMInteger, OMOperator.OMEquals, FacetTypeIDString, OMConjunction.OMNone);
                if (OMErrorObj != null)
                {
                    return OMErrorObj;
                }
                OMErrorObj = OMDataManager.DataProvider.AddClause("OBJECTTYPE", OMFieldDataType.OMChar, OMOperator.OMEquals, "FACET", OMConjunction.OMAnd);
                if (OMErrorObj != null)
                {
                    return OMErrorObj;
                }
                OMErrorObj = OMDataManager.DataProvider.AddSortClause("DISPLAYORDER", "ALOM_SCHEMA", "ASC");
                if (OMErrorObj != null)
                {
                    return OMErrorObj;
                }

                //Read the Field Information
                OMErrorObj = OMDataManager.DataProvider.ReadAllRecord("FIELD", "ALOM_SCHEMA", null, ref FieldNodeListClob);
                if (OMErrorObj != null)
                {
                    FinalOMErrorObj = new OMError(OMErrorCodes.TypeReadFailed, "Field Read Failed", OMErrorObjectType.OMObjectTypeWise, "FacetType", OMErrorObj.ErrorType, OMErrorObj.ExceptionObject, null);
                    return FinalOMErrorObj;
                }

                if (FieldNodeListClob != null)
                {
                    FieldNodeListClobXMLDoc = new XmlDocument();
                    FieldNodeListClobXMLDoc.LoadXml(FieldNodeListClob);
                    fieldCollectionNode = FieldNodeListClobXMLDoc.DocumentElement;

                    TypeNode = GeneratedXMLDocument.DocumentElement;
                    TypeNode.AppendChild(GeneratedXMLDocument.ImportNode(fieldCollectionNode, true));
                }

                TypeNode = GeneratedXMLDocument.DocumentElement;
                // The ID for the named-hierarchy step is parsed back from TYPE/TYPEID, which
                // generateTypeXML copied from FACETTYPEID.
                FacetTypeID = Convert.ToUInt64(GeneratedXMLDocument.SelectSingleNode("TYPE/TYPEID").InnerText);

                AssoFieldNamedHierarchyObj = new AssoFieldNamedHierarchy(OMDataManager);
                AssoFieldNamedHierarchyObj.AssociateNamedHierarchyID(ref GeneratedXMLDocument, FacetTypeID);
                if (IsLocallyCreated && (!InternalCall))
                {
                    //For Deleting Blocked nodes in structure
                    OMCommonObj = new Welbeza.ObjectManager.OMCommon.OMCommon(OMDataManager);
                    OMCommonObj.InternalCall = true;
                    BlockedNodeNames = new StringCollection();
                    BlockedNodeNames.Add("ALOM_FACETTYPE");
                    BlockedNodeNames.Add("ALOM_SCHEMA");
                    OMCommonObj.GenerateOutputXML(BlockedNodeNames, "", TypeNode.OuterXml.ToString(), ref OutputXML);
                }
                else
                {
                    OutputXML = TypeNode.OuterXml.ToString();
                }

                if (OMDataManager.TraceEnabled)
                {
                    ErrorMessage.Remove(0, ErrorMessage.Length);
                    ErrorMessage.AppendFormat("Leaving the Read API of FacetType class in OM");
                    ExceptionTracing.TraceLog(ErrorMessage.ToString(), "FACETTYPE", this.TenantName, DateTime.Now);
                }

                // The XSD lookup uses FacetTypeName as the caller passed it, while the ID overload
                // uses the trimmed, upper-cased stored name.
                OMErrorObj = GetXSDFileAndPathForXMLTypeFields(FacetTypeIDString, FacetTypeName, "FACET", ref OutputXML);
                return OMErrorObj;
            }
            catch (Exception Ex)
            {
                if (ErrorMessage != null)
                {
                    ErrorMessage.Remove(0, ErrorMessage.Length);
                }
                else
                {
                    ErrorMessage = new System.Text.StringBuilder();
                }
                ErrorMessage.AppendFormat("{0}{1}", "MethodName: public OMError Read(String FacetTypeName, ref String OutputXML) FacetTypeName:", FacetTypeName);
                FinalOMErrorObj = new OMError(OMErrorCodes.TypeReadFailed, "FacetType Read Failed", OMErrorObjectType.OMObjectTypeWise, "FacetType", OMErrorType.OMException, Ex, ErrorMessage.ToString());
                ExceptionTracing.LogError(this.TenantName, FinalOMErrorObj);
                return FinalOMErrorObj;
            }
            finally
            {
                if (IsLocallyCreated)
                {
                    OMDataManager.DataProvider.Close();
                }
            }
        }

        /// <summary>
        /// Returns every facet type as a TYPECOLLECTION of TYPE elements built by generateTypeXML.
        /// Unlike Read, it adds no field rows, named-hierarchy IDs or XSD paths. An empty table
        /// gives TypeNotFound with OMNoException.
        /// </summary>
        public OMError ReadAll(ref string OutputXML)
        {
            OMError OMErrorObj = null;
            OMError FinalOMErrorObj = null;
            string FacetTypeClob = null;
            XmlDocument GeneratedXMLDocument = null;
            XmlDocument FacetTypeXMLDocument = null;
            XmlNode FacetTypeCollectionNode = null;
            XmlNodeList FacetTypeNodeList = null;
            XmlNode AddNode = null;
            System.Text.StringBuilder ErrorMessage = null;
            OMCommon.OMCommon OMCommonObj = null;
            StringCollection BlockedNodeNames = null;
            bool IsLocallyCreated = false;

            try
            {
                if (OMDataManager == null)
                {
                    OMDataManager = new DataManager(this.TenantName);
                    IsLocallyCreated = true;
                }

                if (OMDataManager.TraceEnabled)
                {
                    ErrorMessage = new System.Text.StringBuilder();
                    ErrorMessage.AppendFormat("Entered the ReadAll API of FacetType class in OM.");
                    ExceptionTracing.TraceLog(ErrorMessage.ToString(), "FACETTYPE", this.TenantName, DateTime.Now);
                }

                // No clause is added beforehand, so the read covers all ALOM_FACETTYPE rows, which
                // are then selected under FACETTYPECOLLECTION.
                OMErrorObj = OMDataManager.DataProvider.ReadAllRecord("FACETTYPE", "ALOM_FACETTYPE", null, ref FacetTypeClob);
                if (OMErrorObj != null)
                {
                    FinalOMErrorObj = new OMError(OMErrorCodes.TypeReadFailed, "FacetType Read Failed", OMErrorObjectType.OMObjectTypeWise, "FacetType", OMErrorObj.ErrorType, OMErrorObj.ExceptionObject, null);
                    return FinalOMErrorObj;
                }

                if (FacetTypeClob == null)
                {
                    FinalOMErrorObj = new OMError(OMErrorCodes.TypeNotFound, "FacetType Not Found", OMErrorObjectType.OMObjectTypeWise, "FacetType", OMErrorType.OMNoException, null, null);
                    return FinalOMErrorObj;
                }

                FacetTypeXMLDocument = new XmlDocument();
                FacetTypeXMLDocument.LoadXml(FacetTypeClob);
                FacetTypeCollectionNode = FacetTypeXMLDocument.SelectSingleNode("FACETTYPECOLLECTION");
                FacetTypeNodeList = FacetTypeCollectionNode.SelectNodes("FACETTYPE");

                // A collection element without any FACETTYPE children is treated the same as no
                // result.
                if (FacetTypeNodeList.Count < 1)
                {
                    FinalOMErrorObj = new OMError(OMErrorCodes.TypeNotFound, "FacetType Not Found", OMErrorObjectType.OMObjectTypeWise, "FacetType", OMErrorType.OMNoException, null, null);
                    return FinalOMErrorObj;
                }

                // The output is built in a new document. Each generated TYPE belongs to another
                // document, so it has to be imported before it can be appended.
                GeneratedXMLDocument = new XmlDocument();
                FacetTypeCollectionNode = GeneratedXMLDocument.CreateNode(XmlNodeType.Element, "TYPECOLLECTION", "");
                GeneratedXMLDocument.AppendChild(FacetTypeCollectionNode);

                foreach (XmlNode FacetTypeNodeTemp in FacetTypeNodeList)
                {
                    // FacetTypeXMLDocument is reused as generateTypeXML's output and replaced on
                    // each pass. The loop is not affected, because FacetTypeNodeList still holds
                    // nodes of the document parsed above.
                    generateTypeXML(FacetTypeNodeTemp, ref FacetTypeXMLDocument);
                    AddNode = FacetTypeXMLDocument.DocumentElement;
                    FacetTypeCollectionNode.AppendChild(GeneratedXMLDocument.ImportNode(AddNode, true));
                }

                // A top-level owning call blocks only ALOM_FACETTYPE, since this output holds no
                // ALOM_SCHEMA data.
                if (IsLocallyCreated && (!InternalCall))
                {
                    OMCommonObj = new Welbeza.ObjectManager.OMCommon.OMCommon(OMDataManager);
                    OMCommonObj.InternalCall = true;
                    BlockedNodeNames = new StringCollection();
                    BlockedNodeNames.Add("ALOM_FACETTYPE");
                    OMCommonObj.GenerateOutputXML(BlockedNodeNames, "", FacetTypeCollectionNode.OuterXml.ToString(), ref OutputXML);
                }
                else
                {
                    OutputXML = FacetTypeCollectionNode.OuterXml.ToString();
                }

                if (OMDataManager.TraceEnabled)
                {
                    ErrorMessage.Remove(0, ErrorMessage.Length);
                    ErrorMessage.AppendFormat("Leaving the ReadAll API of FacetType class in OM");
                    ExceptionTracing.TraceLog(ErrorMessage.ToString(), "FACETTYPE", this.TenantName, DateTime.Now);
                }

                return null;
            }
            catch (Exception Ex)
            {
                if (ErrorMessage != null)
                {
                    ErrorMessage.Remove(0, ErrorMessage.Length);
                }
                else
                {
                    ErrorMessage = new System.Text.StringBuilder();
                }
                ErrorMessage.AppendFormat("MethodName: public OMError ReadAll(ref String OutputXML)");
                FinalOMErrorObj = new OMError(OMErrorCodes.TypeReadFailed, "FacetType Read Failed", OMErrorObjectType.OMObjectTypeWise, "FacetType", OMErrorType.OMException, Ex, ErrorMessage.ToString());
                ExceptionTracing.LogError(this.TenantName, FinalOMErrorObj);
                return FinalOMErrorObj;
            }
            finally
            {
                if (IsLocallyCreated)
                {
                    OMDataManager.DataProvider.Close();
                }
            }
        }

        /// <summary>
        /// Same as ReadAll, but limited to the IDs in ObjectTypeIDArrayList through an IN filter on
        /// FACETTYPEID.
        /// </summary>
        public OMError ReadAll(System.Collections.ArrayList ObjectTypeIDArrayList, ref string OutputXML)
        {
            OMError OMErrorObj = null;
            OMError FinalOMErrorObj = null;
            string FacetTypeClob = null;
            string SeparatorTemp = null;
            System.Text.StringBuilder ObjectTypeIDSet = null;
            XmlDocument GeneratedXMLDocument = null;
            XmlDocument FacetTypeXMLDocument = null;
            XmlNode FacetTypeCollectionNode = null;
            XmlNodeList FacetTypeNodeList = null;
            XmlNode AddNode = null;
            System.Text.StringBuilder ErrorMessage = null;
            StringCollection BlockedNodeNames = null;
            OMCommon.OMCommon OMCommonObj = null;
            bool IsLocallyCreated = false;

            try
            {
                if (OMDataManager == null)
                {
                    OMDataManager = new DataManager(this.TenantName);
                    IsLocallyCreated = true;
                }

                if (OMDataManager.TraceEnabled)
                {
                    ErrorMessage = new System.Text.StringBuilder();
                    // ArrayList.ToString gives the type name, so the trace does not show the IDs
                    // themselves.
                    ErrorMessage.AppendFormat("{0}{1}", "Entered the ReadAll API of FacetType class in OM. Input Parameter ObjectTypeIDArrayList: ", ObjectTypeIDArrayList.ToString());
                    ExceptionTracing.TraceLog(ErrorMessage.ToString(), "FACETTYPE", this.TenantName, DateTime.Now);
                }

                // Builds the IN list text. Each entry goes through Convert.ToDecimal and
                // invariant-culture formatting, and SeparatorTemp becomes a comma after the first
                // entry. Example: entries 3 and 17 give (3,17), and an empty list gives (). A
                // non-numeric entry throws and ends as TypeReadFailed.
                SeparatorTemp = "";
                ObjectTypeIDSet = new System.Text.StringBuilder();
                ObjectTypeIDSet.AppendFormat("(");
                for (int i = 0; i < ObjectTypeIDArrayList.Count; i++)
                {
                    ObjectTypeIDSet.AppendFormat("{0}{1}", SeparatorTemp, Convert.ToDecimal(ObjectTypeIDArrayList[i]).ToString(System.Globalization.CultureInfo.InvariantCulture));
                    SeparatorTemp = ",";
                }
                ObjectTypeIDSet.AppendFormat(")");

                // OMIn receives the whole parenthesised list text as one value.
                OMErrorObj = OMDataManager.DataProvider.AddClause("FACETTYPEID", OMFieldDataType.OMInteger, OMOperator.OMIn, ObjectTypeIDSet.ToString(), OMConjunction.OMAnd);
                if (OMErrorObj != null)
                {
                    return OMErrorObj;
                }

                OMErrorObj = OMDataManager.DataProvider.ReadAllRecord("FACETTYPE", "ALOM_FACETTYPE", null, ref FacetTypeClob);
                if (OMErrorObj != null)
                {
                    FinalOMErrorObj = new OMError(OMErrorCodes.TypeReadFailed, "FacetType Read Failed", OMErrorObjectType.OMObjectTypeWise, "FacetType", OMErrorObj.ErrorType, OMErrorObj.ExceptionObject, null);
                    return FinalOMErrorObj;
                }

                if (FacetTypeClob == null)
                {
                    FinalOMErrorObj = new OMError(OMErrorCodes.TypeNotFound, "FacetType Not Found", OMErrorObjectType.OMObjectTypeWise, "FacetType", OMErrorType.OMNoException, null, null);
                    return FinalOMErrorObj;
                }

                FacetTypeXMLDocument = new XmlDocument();
                FacetTypeXMLDocument.LoadXml(FacetTypeClob);
                FacetTypeCollectionNode = FacetTypeXMLDocument.SelectSingleNode("FACETTYPECOLLECTION");
                FacetTypeNodeList = FacetTypeCollectionNode.SelectNodes("FACETTYPE");

                if (FacetTypeNodeList.Count < 1)
                {
                    FinalOMErrorObj = new OMError(OMErrorCodes.TypeNotFound, "FacetType Not Found", OMErrorObjectType.OMObjectTypeWise, "FacetType", OMErrorType.OMNoException, null, null);
                    return FinalOMErrorObj;
                }

                GeneratedXMLDocument = new XmlDocument();
                FacetTypeCollectionNode = GeneratedXMLDocument.CreateNode(XmlNodeType.Element, "TYPECOLLECTION", "");
                GeneratedXMLDocument.AppendChild(FacetTypeCollectionNode);

                foreach (XmlNode FacetTypeNodeTemp in FacetTypeNodeList)
                {
                    // The per-row mapping is the same as in ReadAll. Reusing FacetTypeXMLDocument
                    // as the ref output does not disturb the node list being walked.
                    generateTypeXML(FacetTypeNodeTemp, ref FacetTypeXMLDocument);
                    AddNode = FacetTypeXMLDocument.DocumentElement;
                    FacetTypeCollectionNode.AppendChild(GeneratedXMLDocument.ImportNode(AddNode, true));
                }

                if (IsLocallyCreated && (!InternalCall))
                {
                    OMCommonObj = new Welbeza.ObjectManager.OMCommon.OMCommon(OMDataManager);
                    OMCommonObj.InternalCall = true;
                    BlockedNodeNames = new StringCollection();
                    BlockedNodeNames.Add("ALOM_FACETTYPE");
                    OMCommonObj.GenerateOutputXML(BlockedNodeNames, "", FacetTypeCollectionNode.OuterXml.ToString(), ref OutputXML);
                }
                else
                {
                    OutputXML = FacetTypeCollectionNode.OuterXml.ToString();
                }

                if (OMDataManager.TraceEnabled)
                {
                    ErrorMessage.Remove(0, ErrorMessage.Length);
                    ErrorMessage.AppendFormat("Leaving the ReadAll API of FacetType class in OM");
                    ExceptionTracing.TraceLog(ErrorMessage.ToString(), "FACETTYPE", this.TenantName, DateTime.Now);
                }

                return null;
            }
            catch (Exception Ex)
            {
                if (ErrorMessage != null)
                {
                    ErrorMessage.Remove(0, ErrorMessage.Length);
                }
                else
                {
                    ErrorMessage = new System.Text.StringBuilder();
                }
                ErrorMessage.AppendFormat("{0}{1}", "MethodName: public OMError ReadAll(ArrayList ObjectTypeIDArrayList, ref String OutputXML) ObjectTypeIDArrayList: ", ObjectTypeIDArrayList.ToString());
                FinalOMErrorObj = new OMError(OMErrorCodes.TypeReadFailed, "FacetType Read Failed", OMErrorObjectType.OMObjectTypeWise, "FacetType", OMErrorType.OMException, Ex, ErrorMessage.ToString());
                ExceptionTracing.LogError(this.TenantName, FinalOMErrorObj);
                return FinalOMErrorObj;
            }
            finally
            {
                if (IsLocallyCreated)
                {
                    OMDataManager.DataProvider.Close();
                }
            }
        }

        /// <summary>
        /// Updates a facet type from a TYPE document that carries TYPEID and, optionally, a
        /// FIELDCOLLECTION whose FIELD nodes each have an OperationType attribute. Steps run in
        /// order: read the stored table name, rewrite the ALOM_FACETTYPE row, apply field changes
        /// to ALOM_SCHEMA, and have the provider alter the data table. When fields were given, the
        /// XSD is then rebuilt. It returns null on success or an OMError.
        /// </summary>
        public OMError Update(string InputXML)
        {
            XmlDocument InputCAXMLDocument = null;
            XmlNode FacetTypeNode = null;
            XmlNode FacetTypeNodeTemp = null;
            XmlNode FieldCollectionNode = null;
            string TypeID = null;
            string TableName = null;
            XmlNode TableNameNode = null;
            OMError OMErrorObj = null;
            OMError FinalOMErrorObj = null;
            System.Text.StringBuilder ErrorMessage = null;
            bool IsLocallyCreated = false;

            try
            {
                if (OMDataManager == null)
                {
                    OMDataManager = new DataManager(this.TenantName);
                    IsLocallyCreated = true;
                }

                if (OMDataManager.TraceEnabled)
                {
                    ErrorMessage = new System.Text.StringBuilder();
                    ErrorMessage.AppendFormat("{0}{1}", "Entered the Update API of FacetType class in OM. Input Parameter InputXML: ", InputXML);
                    ExceptionTracing.TraceLog(ErrorMessage.ToString(), "FACETTYPE", this.TenantName, DateTime.Now);
                }

                //Parse the Input XML
                InputCAXMLDocument = new XmlDocument();
                InputCAXMLDocument.LoadXml(InputXML);

                //Get the Facet Type
                FacetTypeNode = InputCAXMLDocument.SelectSingleNode("TYPE");
                // Clone is deep, so FacetTypeNodeTemp keeps the full FIELDCOLLECTION, with its
                // OperationType attributes, for UpdateTable, while FacetTypeNode itself is trimmed
                // below.
                FacetTypeNodeTemp = FacetTypeNode.Clone();

                // TYPEID is required, because it is the key for the table-name lookup, the row
                // update and the XSD rebuild.
                TypeID = FacetTypeNode.SelectSingleNode("TYPEID").InnerText;

                // The table name always comes from the stored row. A changed TYPENAME in the input
                // therefore does not change which table is altered.
                OMErrorObj = getTableNameFromDB(TypeID, ref TableName);
                if (OMErrorObj != null)
                {
                    return OMErrorObj;
                }

                // The TABLENAME read from the database is put on the copy, replacing any TABLENAME
                // from the input. updateFacetType stores the database value in either case.
                TableNameNode = FacetTypeNodeTemp.SelectSingleNode("TABLENAME");
                if (TableNameNode == null)
                {
                    TableNameNode = InputCAXMLDocument.CreateNode(XmlNodeType.Element, "TABLENAME", "");
                    TableNameNode.InnerText = TableName;
                    FacetTypeNodeTemp.AppendChild(TableNameNode);
                }
                else
                {
                    TableNameNode.InnerText = TableName;
                }

                // A deep copy of FIELDCOLLECTION is kept for updateSchema, and the original is
                // removed from FacetTypeNode. FacetTypeNodeTemp still holds its own copy from the
                // clone above.
                if (FacetTypeNode.SelectNodes("FIELDCOLLECTION").Count > 0)
                {
                    FieldCollectionNode = FacetTypeNode.SelectSingleNode("FIELDCOLLECTION").Clone();
                    FacetTypeNode.RemoveChild(FacetTypeNode.SelectSingleNode("FIELDCOLLECTION"));//remove  fieldcollection nodes
                }
                // The type row is rewritten from the input's TYPENAME, description, ISBUILTIN and
                // optional storage nodes, with TABLENAME set to the stored value.
                OMErrorObj = updateFacetType(FacetTypeNode, TypeID, TableName);
                if (OMErrorObj != null)
                {
                    return OMErrorObj;
                }

                // Without a FIELDCOLLECTION, no schema rows change and the XSD file is left as it
                // is.
                if (FieldCollectionNode != null)
                {
                    OMErrorObj = updateSchema(InputCAXMLDocument, TableName, FieldCollectionNode);
                    if (OMErrorObj != null)
                    {
                        return OMErrorObj;
                    }
                }

                // UpdateTable receives the clone, with the stored TABLENAME and the field
                // operations, after the schema rows have already been changed.
                OMErrorObj = OMDataManager.DataProvider.UpdateTable(FacetTypeNodeTemp.OuterXml);
                if (OMErrorObj != null)
                {
                    FinalOMErrorObj = new OMError(OMErrorCodes.TypeModificationFailed, "Table Modification Failed", OMErrorObjectType.OMObjectTypeWise, "FacetType", OMErrorObj.ErrorType, OMErrorObj.ExceptionObject, OMErrorObj.ErrorXML);
                    return FinalOMErrorObj;
                }

                // updateXSD re-reads the type through Read on this same connection, so the XSD
                // reflects the field rows as changed so far.
                if (FieldCollectionNode != null)
                {
                    updateXSD(Convert.ToUInt64(TypeID));
                }

                // Commit comes after the XSD rewrite. Any earlier error return skipped it, and
                // finally then only closes the connection.
                if (IsLocallyCreated)
                {
                    OMDataManager.DataProvider.Commit();
                }

                if (OMDataManager.TraceEnabled)
                {
                    ErrorMessage.Remove(0, ErrorMessage.Length);
                    ErrorMessage.AppendFormat("Leaving the Update API of FacetType class in OM");
                    ExceptionTracing.TraceLog(ErrorMessage.ToString(), "FACETTYPE", this.TenantName, DateTime.Now);
                }

                return null;
            }
            catch (Exception Ex)
            {
                if (ErrorMessage != null)
                {
                    ErrorMessage.Remove(0, ErrorMessage.Length);
                }
                else
                {
                    ErrorMessage = new System.Text.StringBuilder();
                }
                ErrorMessage.AppendFormat("{0}{1}", "MethodName: public OMError Update(String InputXML) InputXML:", InputXML);
                FinalOMErrorObj = new OMError(OMErrorCodes.TypeModificationFailed, "FacetType Modification Failed", OMErrorObjectType.OMObjectTypeWise, "FacetType", OMErrorType.OMException, Ex, ErrorMessage.ToString());
                ExceptionTracing.LogError(this.TenantName, FinalOMErrorObj);
                return FinalOMErrorObj;
            }
            finally
            {
                if (IsLocallyCreated)
                {
                    OMDataManager.DataProvider.Close();
                }
            }
        }

        #endregion

        /// <summary>
        /// Builds a SCHEMA element in InputXMLDocument holding deep copies of every child of
        /// FieldNode. Later edits to SCHEMA, such as adding TABLENAME or removing SCHEMAID,
        /// therefore leave the FIELD untouched. Example: a FIELD with FIELDNAME, FIELDTYPE and
        /// FIELDSIZE yields a SCHEMA with those three. Attributes such as OperationType are not
        /// children, so they are not copied. FieldNode must belong to InputXMLDocument, because the
        /// copies keep its owner document and AppendChild rejects nodes from another document.
        /// </summary>
        public void generateSchemaXML(XmlDocument InputXMLDocument, XmlNode FieldNode, ref XmlNode SchemaNode)
        {
            int NodeCount = 0;

            try
            {
                SchemaNode = InputXMLDocument.CreateNode(XmlNodeType.Element, "SCHEMA", "");
                // The child count is read once. Copying adds nothing to FieldNode, so the count
                // stays correct for the whole loop.
                NodeCount = FieldNode.ChildNodes.Count;
                for (int Counter = 0; Counter < NodeCount; Counter++)
                {
                    SchemaNode.AppendChild(FieldNode.ChildNodes[Counter].CloneNode(true));
                }
            }
            catch (Exception Ex)
            {
                throw Ex;
            }
        }

        /// <summary>
        /// Maps an input TYPE node to the ALOM_FACETTYPE row shape, a FACETTYPE element, replacing
        /// the ref document. TYPEID and TYPENAME are required and become FACETTYPEID and
        /// FACETTYPENAME. TYPEDESCRIPTION defaults to empty text and ISBUILTIN to 0, and TABLENAME
        /// comes from the argument, not the input. Create uses the result as INSERT row XML, and
        /// updateFacetType uses it for UPDATE after removing FACETTYPEID.
        /// </summary>
        public void generateFacetTypeXML(XmlNode TypeNode, string TableName, ref XmlDocument FacetTypeXMLDocument)
        {
            XmlNode TypeIDNode = null;
            XmlNode TableNameNode = null;
            XmlNode DescriptionNode = null;
            XmlNode TypeNameNode = null;
            XmlNode FacetTypeNode = null;
            XmlNode FacetTypeIDNode = null;
            XmlNode FacetTypeNameNode = null;
            XmlNode FacetTypeDescriptionNode = null;
            XmlNode PrimaryKeyNode = null;
            XmlNode StorageTypeNode = null;
            XmlNode XMLContentTypeNode = null;
            XmlNode XMLLocationNode = null;
            XmlNode XMLNameNode = null;
            XmlNode XSDNameNode = null;
            XmlNode IsBuiltInNode = null;
            XmlNode IsBuiltInNodeNew = null;
            string TypeID = null;
            string TypeName = null;
            string TypeDescription = null;
            string IsBuiltIn = null;

            try
            {
                TypeIDNode = TypeNode.SelectSingleNode("TYPEID");
                TypeID = TypeIDNode.InnerText;
                TypeNameNode = TypeNode.SelectSingleNode("TYPENAME");
                TypeName = TypeNameNode.InnerText;
                DescriptionNode = TypeNode.SelectSingleNode("TYPEDESCRIPTION");
                if (DescriptionNode == null)
                {
                    TypeDescription = "";
                }
                else
                {
                    TypeDescription = DescriptionNode.InnerText;
                }

                // ISBUILTIN is always written, as 0 when absent, so each generated row has a value
                // for that column.
                IsBuiltInNode = TypeNode.SelectSingleNode("ISBUILTIN");
                if (IsBuiltInNode == null)
                {
                    IsBuiltIn = "0";
                }
                else
                {
                    IsBuiltIn = IsBuiltInNode.InnerText;
                }

                //Generate the Required structure
                FacetTypeXMLDocument = new XmlDocument();
                // Children are appended in this order: ID, name, description, table name, built-in
                // flag, then whichever optional storage nodes exist.
                FacetTypeNode = FacetTypeXMLDocument.CreateNode(XmlNodeType.Element, "FACETTYPE", "");
                FacetTypeXMLDocument.AppendChild(FacetTypeNode);

                FacetTypeIDNode = FacetTypeXMLDocument.CreateNode(XmlNodeType.Element, "FACETTYPEID", "");
                FacetTypeIDNode.InnerText = TypeID;
                FacetTypeNode.AppendChild(FacetTypeIDNode);

                FacetTypeNameNode = FacetTypeXMLDocument.CreateNode(XmlNodeType.Element, "FACETTYPENAME", "");
                FacetTypeNameNode.InnerText = TypeName;
                FacetTypeNode.AppendChild(FacetTypeNameNode);

                FacetTypeDescriptionNode = FacetTypeXMLDocument.CreateNode(XmlNodeType.Element, "TYPEDESCRIPTION", "");
                FacetTypeDescriptionNode.InnerText = TypeDescription;
                FacetTypeNode.AppendChild(FacetTypeDescriptionNode);

                TableNameNode = FacetTypeXMLDocument.CreateNode(XmlNodeType.Element, "TABLENAME", "");
                TableNameNode.InnerText = TableName;
                FacetTypeNode.AppendChild(TableNameNode);

                IsBuiltInNodeNew = FacetTypeXMLDocument.CreateNode(XmlNodeType.Element, "ISBUILTIN", "");
                IsBuiltInNodeNew.InnerText = IsBuiltIn;
                FacetTypeNode.AppendChild(IsBuiltInNodeNew);

                PrimaryKeyNode = TypeNode.SelectSingleNode("PRIMARYKEY");
                StorageTypeNode = TypeNode.SelectSingleNode("STORAGETYPE");
                XMLContentTypeNode = TypeNode.SelectSingleNode("XMLCONTENTTYPE");
                XMLLocationNode = TypeNode.SelectSingleNode("XMLLOCATION");
                XMLNameNode = TypeNode.SelectSingleNode("XMLNAME");
                XSDNameNode = TypeNode.SelectSingleNode("XSDNAME");

                // Optional nodes are imported because they belong to the input document. A missing
                // one is simply left out of the row XML.
                if (PrimaryKeyNode != null)
                {
                    FacetTypeNode.AppendChild(FacetTypeXMLDocument.ImportNode(PrimaryKeyNode, true));
                }
                if (StorageTypeNode != null)
                {
                    FacetTypeNode.AppendChild(FacetTypeXMLDocument.ImportNode(StorageTypeNode, true));
                }
                if (XMLContentTypeNode != null)
                {
                    FacetTypeNode.AppendChild(FacetTypeXMLDocument.ImportNode(XMLContentTypeNode, true));
                }
                if (XMLLocationNode != null)
                {
                    FacetTypeNode.AppendChild(FacetTypeXMLDocument.ImportNode(XMLLocationNode, true));
                }
                if (XMLNameNode != null)
                {
                    FacetTypeNode.AppendChild(FacetTypeXMLDocument.ImportNode(XMLNameNode, true));
                }
                if (XSDNameNode != null)
                {
                    FacetTypeNode.AppendChild(FacetTypeXMLDocument.ImportNode(XSDNameNode, true));
                }
            }
            catch (Exception Ex)
            {
                throw Ex;
            }
        }

        /// <summary>
        /// Reverses generateFacetTypeXML by turning a stored FACETTYPE row into the TYPE form
        /// returned by Read and ReadAll. FACETTYPEID, FACETTYPENAME and TYPEDESCRIPTION become
        /// TYPEID, TYPENAME and DESCRIPTION, and OBJECTTYPE is set to FACET. Eight stored columns
        /// are copied under their own names. The ref document is replaced, so each call produces a
        /// separate document.
        /// </summary>
        private void generateTypeXML(XmlNode FacetTypeNode, ref XmlDocument TypeXMLDocument)
        {
            string TypeID = null;
            string TypeName = null;
            string TypeDescription = null;
            XmlNode TypeIDNode = null;
            XmlNode TypeNameNode = null;
            XmlNode DescriptionNode = null;
            XmlNode TypeNode = null;
            XmlNode ObjectTypeNode = null;
            XmlNode FacetTypeIDNode = null;
            XmlNode FacetTypeNameNode = null;
            XmlNode FacetTypeDescriptionNode = null;
            XmlNode DisplayNameNode = null;
            XmlNode FullTextEnabledNode = null;

            try
            {
                FacetTypeIDNode = FacetTypeNode.SelectSingleNode("FACETTYPEID");
                TypeID = FacetTypeIDNode.InnerText;
                FacetTypeNameNode = FacetTypeNode.SelectSingleNode("FACETTYPENAME");
                TypeName = FacetTypeNameNode.InnerText;
                FacetTypeDescriptionNode = FacetTypeNode.SelectSingleNode("TYPEDESCRIPTION");
                if (FacetTypeDescriptionNode == null)
                {
                    TypeDescription = "";
                }
                else
                {
                    TypeDescription = FacetTypeDescriptionNode.InnerText;
                }

                //Generate the Required structure
                TypeXMLDocument = new XmlDocument();
                TypeNode = TypeXMLDocument.CreateNode(XmlNodeType.Element, "TYPE", "");
                TypeXMLDocument.AppendChild(TypeNode);

                TypeIDNode = TypeXMLDocument.CreateNode(XmlNodeType.Element, "TYPEID", "");
                TypeIDNode.InnerText = TypeID;
                TypeNode.AppendChild(TypeIDNode);

                TypeNameNode = TypeXMLDocument.CreateNode(XmlNodeType.Element, "TYPENAME", "");
                TypeNameNode.InnerText = TypeName;
                TypeNode.AppendChild(TypeNameNode);

                // The output uses DESCRIPTION, while generateFacetTypeXML reads TYPEDESCRIPTION
                // from its input.
                DescriptionNode = TypeXMLDocument.CreateNode(XmlNodeType.Element, "DESCRIPTION", "");
                DescriptionNode.InnerText = TypeDescription;
                TypeNode.AppendChild(DescriptionNode);

                ObjectTypeNode = TypeXMLDocument.CreateNode(XmlNodeType.Element, "OBJECTTYPE", "");
                ObjectTypeNode.InnerText = "FACET";
                TypeNode.AppendChild(ObjectTypeNode);

                // These eight nodes must all be in the row. A missing one passes null to
                // ImportNode, which throws, and the exception reaches the calling public method's
                // catch.
                TypeNode.AppendChild(TypeXMLDocument.ImportNode(FacetTypeNode.SelectSingleNode("TABLENAME"), true));
                TypeNode.AppendChild(TypeXMLDocument.ImportNode(FacetTypeNode.SelectSingleNode("PRIMARYKEY"), true));
                TypeNode.AppendChild(TypeXMLDocument.ImportNode(FacetTypeNode.SelectSingleNode("STORAGETYPE"), true));
                TypeNode.AppendChild(TypeXMLDocument.ImportNode(FacetTypeNode.SelectSingleNode("XMLCONTENTTYPE"), true));
                TypeNode.AppendChild(TypeXMLDocument.ImportNode(FacetTypeNode.SelectSingleNode("XMLLOCATION"), true));
                TypeNode.AppendChild(TypeXMLDocument.ImportNode(FacetTypeNode.SelectSingleNode("XMLNAME"), true));
                TypeNode.AppendChild(TypeXMLDocument.ImportNode(FacetTypeNode.SelectSingleNode("XSDNAME"), true));
                TypeNode.AppendChild(TypeXMLDocument.ImportNode(FacetTypeNode.SelectSingleNode("ISBUILTIN"), true));

                // DISPLAYNAME and FULLTEXTENABLED are optional and are copied only when the row
                // has them.
                DisplayNameNode = FacetTypeNode.SelectSingleNode("DISPLAYNAME");
                if (DisplayNameNode != null)
                {
                    TypeNode.AppendChild(TypeXMLDocument.ImportNode(DisplayNameNode, true));
                }

                FullTextEnabledNode = FacetTypeNode.SelectSingleNode("FULLTEXTENABLED");
                if (FullTextEnabledNode != null)
                {
                    TypeNode.AppendChild(TypeXMLDocument.ImportNode(FullTextEnabledNode, true));
                }
            }
            catch (Exception Ex)
            {
                throw Ex;
            }
        }

        /// <summary>
        /// Reads the stored TABLENAME for a facet type ID into TableName. Every failure returns
        /// TypeNotFound and leaves TableName unchanged: a provider error, no row, an empty result
        /// or an exception.
        /// </summary>
        private OMError getTableNameFromDB(string TypeID, ref string TableName)
        {
            OMError OMErrorObj = null;
            OMError FinalOMErrorObj = null;
            string FacetTypeClob = null;
            XmlDocument FacetTypeXMLDocument = null;

            try
            {
                OMErrorObj = OMDataManager.DataProvider.AddClause("FACETTYPEID", OMFieldDataType.OMInteger, OMOperator.OMEquals, TypeID, OMConjunction.OMAnd);
                if (OMErrorObj != null)
                {
                    return OMErrorObj;
                }

                OMErrorObj = OMDataManager.DataProvider.ReadRecord("FACETTYPE", "ALOM_FACETTYPE", null, ref FacetTypeClob);
                if (OMErrorObj != null)
                {
                    FinalOMErrorObj = new OMError(OMErrorCodes.TypeNotFound, "FacetType Read Failed", OMErrorObjectType.OMObjectTypeWise, "FacetType", OMErrorObj.ErrorType, OMErrorObj.ExceptionObject, null);
                    return FinalOMErrorObj;
                }

                // A null or empty result means no row has this ID.
                if ((FacetTypeClob == null) || (FacetTypeClob == ""))
                {
                    FinalOMErrorObj = new OMError(OMErrorCodes.TypeNotFound, "FacetType Read Failed", OMErrorObjectType.OMObjectTypeWise, "FacetType", OMErrorType.OMNoException, null, null);
                    return FinalOMErrorObj;
                }

                FacetTypeXMLDocument = new XmlDocument();
                FacetTypeXMLDocument.LoadXml(FacetTypeClob);

                // The row must contain FACETTYPE/TABLENAME. Otherwise the exception is caught and
                // reported as TypeNotFound.
                TableName = FacetTypeXMLDocument.SelectSingleNode("FACETTYPE/TABLENAME").InnerText;

                return null;
            }
            catch (Exception ExceptionObj)
            {
                FinalOMErrorObj = new OMError(OMErrorCodes.TypeNotFound, "FacetType Read Failed", OMErrorObjectType.OMObjectTypeWise, "FacetType", OMErrorType.OMException, ExceptionObj, null);
                return FinalOMErrorObj;
            }
        }

        /// <summary>
        /// Rewrites the ALOM_FACETTYPE row for TypeID from TypeNode through generateFacetTypeXML,
        /// using TableName in place of any input value. It returns null or TypeModificationFailed.
        /// </summary>
        private OMError updateFacetType(XmlNode TypeNode, string TypeID, string TableName)
        {
            OMError OMErrorObj = null;
            OMError OMTempErrorObj = null;
            XmlDocument GeneratedXMLDoc = null;
            XmlNode FacetTypeNode = null;

            try
            {
                generateFacetTypeXML(TypeNode, TableName, ref GeneratedXMLDoc);

                OMTempErrorObj = OMDataManager.DataProvider.AddClause("FACETTYPEID", OMFieldDataType.OMInteger, OMOperator.OMEquals, TypeID, OMConjunction.OMAnd);
                if (OMTempErrorObj != null)
                {
                    return OMTempErrorObj;
                }

                FacetTypeNode = GeneratedXMLDoc.SelectSingleNode("FACETTYPE");
                // FACETTYPEID is removed after the clause is added. The update finds the row by
                // the filter, and the ID column is left out of the new values.
                FacetTypeNode.RemoveChild(FacetTypeNode.SelectSingleNode("FACETTYPEID"));

                OMTempErrorObj = OMDataManager.DataProvider.UpdateRecord("ALOM_FACETTYPE", GeneratedXMLDoc.InnerXml);
                if (OMTempErrorObj != null)
                {
                    OMErrorObj = new OMError(OMErrorCodes.TypeModificationFailed, "FacetType Modification Failed", OMErrorObjectType.OMObjectTypeWise, "FacetType", OMTempErrorObj.ErrorType, OMTempErrorObj.ExceptionObject, null);
                    return OMErrorObj;
                }
                return null;
            }
            catch (Exception ExceptionObj)
            {
                OMErrorObj = new OMError(OMErrorCodes.TypeModificationFailed, "FacetType Modification Failed", OMErrorObjectType.OMObjectTypeWise, "FacetType", OMErrorType.OMException, ExceptionObj, null);
                return OMErrorObj;
            }
        }

        /// <summary>
        /// Returns true only when a FACETTYPE row matches FacetTypeName exactly as passed, without
        /// upper-casing. A failed AddClause, a provider error or an empty result all return false,
        /// so Create goes on when the check itself fails. Exceptions are rethrown to the caller.
        /// </summary>
        public bool isFacetTypeExists(string FacetTypeName)
        {
            OMError OMErrorObj = null;
            string FacetTypeClob = null;

            try
            {
                OMErrorObj = OMDataManager.DataProvider.AddClause("FACETTYPENAME", OMFieldDataType.OMChar, OMOperator.OMEquals, FacetTypeName, OMConjunction.OMAnd);
                if (OMErrorObj != null)
                {
                    return false;
                }

                OMErrorObj = OMDataManager.DataProvider.ReadRecord("FACETTYPE", "ALOM_FACETTYPE", null, ref FacetTypeClob);
                // Any of the three conditions counts as no existing type.
                if ((OMErrorObj != null) || (FacetTypeClob == null) || (FacetTypeClob == ""))
                {
                    return false;
                }
                else
                {
                    return true;
                }
            }
            catch (Exception Ex)
            {
                throw Ex;
            }
        }

        /// <summary>
        /// Builds the data table name as ALFCT_ followed by the upper-cased type name, so Color
        /// gives ALFCT_COLOR. Names that differ only in case map to the same table.
        /// </summary>
        private string generateTableName(string TypeName)
        {
            System.Text.StringBuilder TableName = null;

            try
            {
                TableName = new System.Text.StringBuilder();
                TableName.AppendFormat("{0}{1}", "ALFCT_", TypeName.ToUpper());

                return TableName.ToString();
            }
            catch (Exception Ex)
            {
                throw Ex;
            }
        }

        /// <summary>
        /// Applies Update's field changes. Each FIELD must have SCHEMAID and an OperationType
        /// attribute. NEW inserts an ALOM_SCHEMA row tagged with TableName, MODIFY rewrites the row
        /// with that SCHEMAID, DELETE removes it through deleteSchema, and any other value is
        /// skipped. Fields are handled in document order, and the first failure stops the loop,
        /// leaving earlier changes applied on the connection. It returns null or
        /// TypeModificationFailed.
        /// </summary>
        private OMError updateSchema(XmlDocument InputXMLDocument, string TableName, XmlNode FieldCollectionNode)
        {
            OMError OMErrorObj = null;
            OMError FinalOMErrorObj = null;
            XmlNodeList FieldNodeList = null;
            XmlNode AddNode = null; //this node added in order to select a particular field node
            XmlNode SchemaNode = null;
            string OperationType = null;
            string SchemaID = null;
            UInt64 SchemaIDTemp = 0;
            XmlDocument dataTypesDoc = null;
            XmlNode FieldType = null;
            XmlNode fileSize = null;
            XmlNode tnfieldSize = null;
            try
            {
                //Initialize the Variable
                dataTypesDoc = new XmlDocument();

                // Parse All FIELD and Build SchemaXML
                FieldNodeList = FieldCollectionNode.SelectNodes("FIELD");
                // Defaults are loaded only when there is at least one FIELD. An empty collection
                // returns null with nothing changed.
                if (FieldNodeList.Count > 0)
                {
                    dataTypesDoc.LoadXml(OMDataManager.DataProvider.GetDataTypesAndTheirSizes());
                    // Parse Each FIELD
                    foreach (XmlNode FieldNodeTemp in FieldNodeList)
                    {
                        SchemaNode = null;

                        // SCHEMAID and the OperationType attribute are read for every field, NEW
                        // included. A missing one throws and is reported as Field Modification
                        // Failed.
                        SchemaID = FieldNodeTemp.SelectSingleNode("SCHEMAID").InnerText;
                        OperationType = FieldNodeTemp.Attributes.GetNamedItem("OperationType").InnerText;

                        // FIELDSIZE defaulting works as in Create but applies only to NEW fields.
                        // MODIFY keeps whatever size the input gives.
                        if (OperationType.ToUpper() == "NEW")
                        {
                            fileSize = FieldNodeTemp.SelectSingleNode("FIELDSIZE");

                            if (fileSize == null || string.IsNullOrEmpty(fileSize.InnerText))
                            {
                                FieldType = FieldNodeTemp.SelectSingleNode("FIELDTYPE");
                                if (fileSize == null)
                                {
                                    fileSize = FieldNodeTemp.OwnerDocument.CreateElement("FIELDSIZE");
                                    FieldNodeTemp.AppendChild(fileSize);
                                }
                                tnfieldSize = dataTypesDoc.DocumentElement.SelectSingleNode(FieldType.InnerText.ToUpper());
                                if (tnfieldSize != null)
                                    fileSize.InnerText = tnfieldSize.InnerText;
                                else
                                    fileSize.InnerText = "0";
                            }
                        }

                        // The SCHEMA copy is built for every field before the switch, even for
                        // DELETE, which only needs SchemaID.
                        generateSchemaXML(InputXMLDocument, FieldNodeTemp, ref SchemaNode);

                        switch (OperationType.ToUpper())
                        {
                            case "NEW":
                                //create new record in schema
                                AddNode = InputXMLDocument.CreateNode(XmlNodeType.Element, "TABLENAME", "");
                                // TABLENAME goes only on the SCHEMA copy, so the input FIELD keeps
                                // its original children.
                                AddNode.InnerText = TableName;
                                SchemaNode.AppendChild(AddNode);

                                // Unlike Create, a NEW row is written at once with CreateRecord
                                // rather than batched, and no named-hierarchy association is made.
                                OMErrorObj = OMDataManager.DataProvider.CreateRecord("ALOM_SCHEMA", SchemaNode.OuterXml);
                                if (OMErrorObj != null)
                                {
                                    FinalOMErrorObj = new OMError(OMErrorCodes.TypeModificationFailed, "Field Creation Failed", OMErrorObjectType.OMObjectTypeWise, "FacetType", OMErrorObj.ErrorType, OMErrorObj.ExceptionObject, OMErrorObj.ErrorXML);
                                    return FinalOMErrorObj;
                                }
                                break;
                            case "MODIFY":
                                // The SCHEMAID filter serves the UpdateRecord below.
                                OMErrorObj = OMDataManager.DataProvider.AddClause("SCHEMAID", OMFieldDataType.OMInteger, OMOperator.OMEquals, SchemaID, OMConjunction.OMAnd);
                                if (OMErrorObj != null)
                                {
                                    return OMErrorObj;
                                }

                                //remove schemaID node
                                SchemaNode.RemoveChild(SchemaNode.SelectSingleNode("SCHEMAID"));

                                // SCHEMAID was removed from the copy just above, so the update
                                // does not set the key column. OMErrorObj is always null here,
                                // because every earlier non-null result has already returned.
                                if (OMErrorObj == null)
                                {
                                    OMErrorObj = OMDataManager.DataProvider.UpdateRecord("ALOM_SCHEMA", SchemaNode.OuterXml);
                                }

                                if (OMErrorObj != null)
                                {
                                    FinalOMErrorObj = new OMError(OMErrorCodes.TypeModificationFailed, "Field Modification Failed", OMErrorObjectType.OMObjectTypeWise, "FacetType", OMErrorObj.ErrorType, OMErrorObj.ExceptionObject, OMErrorObj.ErrorXML);
                                    return FinalOMErrorObj;
                                }
                                break;
                            case "DELETE":
                                // SchemaID must parse as an unsigned 64-bit number. OMErrorObj is
                                // null on arrival for the same reason as in MODIFY, so
                                // deleteSchema always runs.
                                SchemaIDTemp = Convert.ToUInt64(SchemaID);
                                if (OMErrorObj == null)
                                {
                                    OMErrorObj = deleteSchema(SchemaIDTemp, OMErrorCodes.TypeModificationFailed);
                                }
                                if (OMErrorObj != null)
                                {
                                    FinalOMErrorObj = OMErrorObj;
                                    return FinalOMErrorObj;
                                }
                                break;
                            default:
                                break;
                        }
                    }
                }
                return null;
            }
            catch (Exception Ex)
            {
                FinalOMErrorObj = new OMError(OMErrorCodes.TypeModificationFailed, "Field Modification Failed", OMErrorObjectType.OMObjectTypeWise, "FacetType", OMErrorType.OMException, Ex, null);
                return FinalOMErrorObj;
            }
        }

        /// <summary>
        /// Deletes one ALOM_SCHEMA row by SCHEMAID. Failures are reported with the error code the
        /// caller passes, and exceptions become the same error with ErrorType OMException.
        /// </summary>
        private OMError deleteSchema(UInt64 SchemaID, OMErrorCodes OMErrorCode)
        {
            OMError OMErrorObj = null;
            OMError FinalOMErrorObj = null;

            try
            {
                // The filter is set for the DeleteRecord that follows.
                OMDataManager.DataProvider.AddClause("SCHEMAID", OMFieldDataType.OMInteger, OMOperator.OMEquals, SchemaID.ToString(), OMConjunction.OMAnd);
                if (OMErrorObj != null)
                {
                    return OMErrorObj;
                }

                OMErrorObj = OMDataManager.DataProvider.DeleteRecord("ALOM_SCHEMA");
                if (OMErrorObj != null)
                {
                    FinalOMErrorObj = new OMError(OMErrorCode, "Field Deletion Failed", OMErrorObjectType.OMObjectTypeWise, "FacetType", OMErrorObj.ErrorType, OMErrorObj.ExceptionObject, OMErrorObj.ErrorXML);
                    return FinalOMErrorObj;
                }
                return null;
            }
            catch (Exception Ex)
            {
                FinalOMErrorObj = new OMError(OMErrorCode, "Field Deletion Failed", OMErrorObjectType.OMObjectTypeWise, "FacetType", OMErrorType.OMException, Ex, null);
                return FinalOMErrorObj;
            }
        }

        /// <summary>
        /// Regenerates a type's XSD from its current stored definition: Read runs on the shared
        /// connection, and the resulting TYPE node goes to generateXSD. If Read returns an error or
        /// empty text, the XSD is left as it was and nothing is reported. Exceptions are rethrown.
        /// </summary>
        private void updateXSD(UInt64 TypeID)
        {
            OMError OMErrorObj = null;
            string TypeXML = null;
            XmlDocument TypeXMLDocument = null;
            XmlNode TypeNode = null;

            try
            {
                // Read adds XSDPATH nodes to XML fields, and generateXSD relies on those nodes to
                // pick which field schemas to include.
                OMErrorObj = Read(TypeID, ref TypeXML);
                if ((OMErrorObj == null) && (TypeXML != null) && (TypeXML != ""))
                {
                    TypeXMLDocument = new XmlDocument();
                    TypeXMLDocument.LoadXml(TypeXML);
                    TypeNode = TypeXMLDocument.SelectSingleNode("TYPE");
                    generateXSD(TypeNode);
                }
            }
            catch (Exception Ex)
            {
                throw Ex;
            }
        }

        /// <summary>
        /// Writes an XML Schema file for a type. Its root element is named by the upper-cased
        /// TYPENAME and holds a sequence with one element per FIELD, typed from FIELDTYPE. It
        /// includes the common system schema and, for each XML field that has an XSDPATH and a
        /// repository path, that field's schema file. The file is named from TYPENAME as given and
        /// replaces any existing file.
        /// </summary>
        private void generateXSD(XmlNode TypeNode)
        {
            XmlNode TypeNameNode = null;
            XmlNode FieldCollectionNode;
            XmlNodeList FieldNodeList = null;
            XmlNode FieldNameNode = null;
            string FieldName = null;
            XmlNode FieldTypeNode = null;
            string FieldDataType = null;
            XmlNode IsMandatoryNode = null;
            string IsMandatory = null;
            XmlNode IsPrimaryKeyNode = null;
            string IsPrimaryKey = null;
            int ElementOccurs = 0;
            System.Text.StringBuilder strSchemaFile = null;
            XmlSchema ObjXmlSchema = null;
            XmlSchemaInclude XmlSchemaIncludeObj = null;
            XmlSchemaElement ComponentElement = null;
            XmlSchemaComplexType EntityInfoType = null;
            XmlSchemaComplexType LocationInfoType = null;
            XmlSchemaSequence EntityInfoSequence = null;
            XmlSchemaSequence LocationInfoSequence = null;
            XmlSchemaElement AddressLine1Compulsory = null;
            XmlSchemaElement AddressLine1Other = null;
            XmlSchemaElement CityCompulsory = null;
            XmlSchemaElement CityOther = null;
            XmlSchemaElement ZipCodeCompulsory = null;
            XmlSchemaElement ZipCodeOther = null;
            XmlSchemaAttribute Type = null;
            XmlNamespaceManager XmlNamespaceManagerObj = null;
            System.IO.Stream xmlFile = null;
            System.IO.StreamWriter xmlWriter = null;
            string strInstallPath = null;
            IXMLRepository _xRepository = null;

            try
            {
                TypeNameNode = TypeNode.SelectSingleNode("TYPENAME");

                // TypeNode must have a FIELDCOLLECTION. Without one, SelectNodes is called on null
                // and throws.
                FieldCollectionNode = TypeNode.SelectSingleNode("FIELDCOLLECTION");
                FieldNodeList = FieldCollectionNode.SelectNodes("FIELD");

                ObjXmlSchema = new XmlSchema();
                XmlSchemaIncludeObj = new XmlSchemaInclude();
                // Include paths are relative to the type schema folder and point to sibling
                // folders, such as ../System/Common.xsd here.
                XmlSchemaIncludeObj.SchemaLocation = "../System/Common.xsd";
                ObjXmlSchema.Includes.Add(XmlSchemaIncludeObj);
                XmlNodeList XmlTypeFields = null;
                // The XPath starts with //, so it searches TypeNode's whole document for TYPE
                // elements, not only the nodes below TypeNode.
                XmlTypeFields = TypeNode.SelectNodes("//TYPE/FIELDCOLLECTION/FIELD[FIELDTYPE/text()='XML']");
                //for each xml field, include corresponding xsd files
                if (XmlTypeFields != null && XmlTypeFields.Count > 0)
                {
                    _xRepository = OMDataManager.XMLRepository;
                    foreach (XmlNode XmlField in XmlTypeFields)
                    {
                        // An include is added only when the field already has an XSDPATH child and
                        // the repository also returns a non-blank path. The included file is
                        // TYPENAME_FIELDNAME.xsd in upper case, e.g. ORDER_DOC.xsd for field doc
                        // of type Order.
                        if (XmlField.SelectSingleNode("XSDPATH") != null)
                        {
                            string XsdFilePath = null;
                            _xRepository.RetrieveXSDPath(TypeNameNode.InnerText.Trim().ToUpper(), XmlField.SelectSingleNode("FIELDNAME").InnerText.Trim().ToUpper(), out XsdFilePath);
                            if (XsdFilePath != null && XsdFilePath.Trim().Length > 0)
                            {
                                XmlSchemaIncludeObj = new XmlSchemaInclude();
                                XmlSchemaIncludeObj.SchemaLocation = "../Type/" + TypeNameNode.InnerText.Trim().ToUpper() + "_" + XmlField.SelectSingleNode("FIELDNAME").InnerText.Trim().ToUpper() + ".xsd";

                                ObjXmlSchema.Includes.Add(XmlSchemaIncludeObj);
                            }
                        }
                    }
                }
                ComponentElement = new XmlSchemaElement();
                ObjXmlSchema.Items.Add(ComponentElement);
                // The root element name is upper-cased while the file name is not, so TYPENAME
                // Order gives element ORDER written to Order.xsd.
                ComponentElement.Name = TypeNameNode.InnerText.ToUpper();


                EntityInfoType = new XmlSchemaComplexType();
                ComponentElement.SchemaType = EntityInfoType;
                EntityInfoSequence = new XmlSchemaSequence();
                EntityInfoType.Particle = EntityInfoSequence;

                //Parse the field collection, one by one

                foreach (XmlNode FieldNodeTemp in FieldNodeList)
                {
                    FieldNameNode = FieldNodeTemp.SelectSingleNode("FIELDNAME");
                    FieldName = FieldNameNode.InnerText;

                    FieldTypeNode = FieldNodeTemp.SelectSingleNode("FIELDTYPE");
                    FieldDataType = FieldTypeNode.InnerText;

                    // ISMANDATORY and ISPRIMARYKEY default to FALSE when absent. Only the text
                    // TRUE, in any case, counts as set.
                    IsMandatoryNode = FieldNodeTemp.SelectSingleNode("ISMANDATORY");
                    if (IsMandatoryNode == null)
                    {
                        IsMandatory = "FALSE";
                    }
                    else
                    {
                        IsMandatory = IsMandatoryNode.InnerText;
                    }

                    IsPrimaryKeyNode = FieldNodeTemp.SelectSingleNode("ISPRIMARYKEY");
                    if (IsPrimaryKeyNode == null)
                    {
                        IsPrimaryKey = "FALSE";
                    }
                    else
                    {
                        IsPrimaryKey = IsPrimaryKeyNode.InnerText;
                    }

                    ComponentElement = new XmlSchemaElement();
                    EntityInfoSequence.Items.Add(ComponentElement);
                    ComponentElement.Name = FieldName;

                    // STRING and BOOLEAN map to the schema string type and DECIMAL to decimal.
                    // INTEGER maps to integer, or to IDRULE for a primary key, XML maps to
                    // FIELDNAME plus TYPE, CURRENCY maps to CURRENCY, and DATETIME maps to an
                    // inline complex type. Any other value leaves the element without a type.
                    // IDRULE, CURRENCY and the XML type names are unqualified names resolved
                    // against the included schemas.
                    switch (FieldDataType.ToUpper())
                    {
                        case "STRING":
                            ComponentElement.SchemaTypeName = new XmlQualifiedName("string", "http://www.w3.org/2001/XMLSchema");
                            break;
                        case "BOOLEAN":
                            ComponentElement.SchemaTypeName = new XmlQualifiedName("string", "http://www.w3.org/2001/XMLSchema");
                            break;
                        case "INTEGER":
                            if (IsPrimaryKey.ToUpper() == "TRUE")
                            {
                                ComponentElement.SchemaTypeName = new XmlQualifiedName("IDRULE");
                            }
                            else
                            {
                                ComponentElement.SchemaTypeName = new XmlQualifiedName("integer", "http://www.w3.org/2001/XMLSchema");
                            }

                            break;
                        case "DECIMAL":
                            ComponentElement.SchemaTypeName = new XmlQualifiedName("decimal", "http://www.w3.org/2001/XMLSchema");
                            break;
                        case "DATETIME":
                            // DATETIME becomes a sequence of six short-typed elements, DAY, MONTH,
                            // YEAR, HOUR, MINUTE and SECOND in that order, plus a required string
                            // attribute named Type.
                            LocationInfoType = new XmlSchemaComplexType();
                            ComponentElement.SchemaType = LocationInfoType;
                            LocationInfoSequence = new XmlSchemaSequence();
                            LocationInfoType.Particle = LocationInfoSequence;

                            AddressLine1Compulsory = new XmlSchemaElement();
                            LocationInfoSequence.Items.Add(AddressLine1Compulsory);
                            AddressLine1Compulsory.Name = "DAY";
                            AddressLine1Compulsory.SchemaTypeName = new XmlQualifiedName("short", "http://www.w3.org/2001/XMLSchema");

                            AddressLine1Other = new XmlSchemaElement();
                            LocationInfoSequence.Items.Add(AddressLine1Other);
                            AddressLine1Other.Name = "MONTH";
                            AddressLine1Other.SchemaTypeName = new XmlQualifiedName("short", "http://www.w3.org/2001/XMLSchema");

                            CityCompulsory = new XmlSchemaElement();
                            LocationInfoSequence.Items.Add(CityCompulsory);
                            CityCompulsory.Name = "YEAR";
                            CityCompulsory.SchemaTypeName = new XmlQualifiedName("short", "http://www.w3.org/2001/XMLSchema");

                            CityOther = new XmlSchemaElement();
                            LocationInfoSequence.Items.Add(CityOther);
                            CityOther.Name = "HOUR";
                            CityOther.SchemaTypeName = new XmlQualifiedName("short", "http://www.w3.org/2001/XMLSchema");

                            ZipCodeCompulsory = new XmlSchemaElement();
                            LocationInfoSequence.Items.Add(ZipCodeCompulsory);
                            ZipCodeCompulsory.Name = "MINUTE";
                            ZipCodeCompulsory.SchemaTypeName = new XmlQualifiedName("short", "http://www.w3.org/2001/XMLSchema");

                            ZipCodeOther = new XmlSchemaElement();
                            LocationInfoSequence.Items.Add(ZipCodeOther);
                            ZipCodeOther.Name = "SECOND";
                            ZipCodeOther.SchemaTypeName = new XmlQualifiedName("short", "http://www.w3.org/2001/XMLSchema");

                            Type = new XmlSchemaAttribute();
                            LocationInfoType.Attributes.Add(Type);
                            Type.Name = "Type";
                            Type.SchemaTypeName = new XmlQualifiedName("string", "http://www.w3.org/2001/XMLSchema");
                            Type.Use = XmlSchemaUse.Required;
                            break;
                        case "XML":
                            // Example: an XML field named doc gets type DOCTYPE, matching the
                            // ORDER_DOC.xsd style include added above.
                            ComponentElement.SchemaTypeName = new XmlQualifiedName(Convert.ToString(FieldName.Trim().ToUpper() + "TYPE"));
                            break;
                        case "CURRENCY":
                            ComponentElement.SchemaTypeName = new XmlQualifiedName("CURRENCY");
                            break;
                        default:
                            break;
                    }

                    // Mandatory or primary-key fields must appear exactly once. Every other field
                    // may appear zero or one time.
                    if (IsMandatory.ToUpper() == "TRUE" || IsPrimaryKey.ToUpper() == "TRUE")
                    {
                        ElementOccurs = 1;
                        ComponentElement.MaxOccurs = ElementOccurs;
                        ComponentElement.MinOccurs = ElementOccurs;
                    }
                    else
                    {
                        ElementOccurs = 1;
                        ComponentElement.MaxOccurs = ElementOccurs;
                        ElementOccurs = 0;
                        ComponentElement.MinOccurs = ElementOccurs;
                    }
                }

                // The namespace manager binds a prefix to the XML Schema namespace that the
                // written schema uses for its own elements.
                XmlNamespaceManagerObj = new XmlNamespaceManager(new System.Xml.NameTable());
                XmlNamespaceManagerObj.AddNamespace("Welbeza", "http://www.w3.org/2001/XMLSchema");

                strInstallPath = RegistrySettings.ReadValue(@"SOFTWARE\WELBEZA", "Installed Path");

                strSchemaFile = new System.Text.StringBuilder();
                strSchemaFile.Append(getTypeSchemaFilePath(strInstallPath, TypeNameNode.InnerText));

                // FileMode.Create replaces an existing schema file, and the target folder must
                // already exist.
                xmlFile = new System.IO.FileStream(strSchemaFile.ToString(), System.IO.FileMode.Create, System.IO.FileAccess.ReadWrite);
                xmlWriter = new System.IO.StreamWriter(xmlFile);

                ObjXmlSchema.Write(xmlWriter, XmlNamespaceManagerObj);
                // Closing the writer also closes xmlFile.
                xmlWriter.Close();
            }
            catch (Exception Ex)
            {
                throw Ex;
            }
        }

        /// <summary>
        /// Builds a type's XSD path as InstallPath plus Configuration\XSD\Type\ plus TypeName.xsd.
        /// It throws ArgumentException unless the file's folder is exactly that base folder,
        /// compared without regard to case. Example: ORDER gives ...\Type\ORDER.xsd, while a name
        /// containing ..\ or a folder separator resolves elsewhere and throws. InstallPath is
        /// joined by plain concatenation, so it has to end with a separator.
        /// </summary>
        private static string getTypeSchemaFilePath(string InstallPath, string TypeName)
        {
            // GetFullPath normalises the base, so the comparison below sees it in the same form as
            // the combined file path.
            string BaseFolder = System.IO.Path.GetFullPath(InstallPath + "Configuration\\XSD\\Type\\");
            string SchemaFilePath = System.IO.Path.GetFullPath(System.IO.Path.Combine(BaseFolder, TypeName + ".xsd"));
            if (!string.Equals(System.IO.Path.GetDirectoryName(SchemaFilePath), BaseFolder.TrimEnd(System.IO.Path.DirectorySeparatorChar), StringComparison.OrdinalIgnoreCase))
            {
                throw new ArgumentException("Invalid type name for schema file: " + TypeName);
            }
            return SchemaFilePath;
        }

        /// <summary>
        /// Adds an XSDPATH child to each XML-typed field in OutputXML. It reads the type's
        /// ALOM_SCHEMA rows with FIELDTYPE XML and asks the XML repository for each field's schema
        /// path by type and upper-cased field name. Each path is appended to the matching FIELD
        /// under TYPE/FIELDCOLLECTION. With no such fields or a failed read, it returns null and
        /// leaves OutputXML as it was.
        /// </summary>
        private OMError GetXSDFileAndPathForXMLTypeFields(string TypeID, string ObjectTypeName, string ObjectType, ref string OutputXML)
        {
            OMError OMErrorObj = null;
            IXMLRepository _xRepository = null;
            XmlDocument GeneratedXMLDocument = null;
            XmlDocument FieldNodeListClobXMLDoc = null;
            XmlNodeList FieldNodeList = null;
            XmlNode fieldCollectionNode = null;
            string FieldNodeListClob = null;
            string FieldName = null;
            XmlNode PreviousChild = null;
            XmlNode AddNode = null;
            string XsdPath = null;
            try
            {
                FieldNodeListClob = null;

                OMErrorObj = OMDataManager.DataProvider.AddClause("OBJECTTYPEID", OMFieldDataType.OMInteger, OMOperator.OMEquals, TypeID.ToString(), OMConjunction.OMNone);
                if (OMErrorObj != null)
                {
                    return OMErrorObj;
                }
                OMErrorObj = OMDataManager.DataProvider.AddClause("OBJECTTYPE", OMFieldDataType.OMChar, OMOperator.OMEquals, ObjectType, OMConjunction.OMNone);
                if (OMErrorObj != null)
                {
                    return OMErrorObj;
                }
                OMErrorObj = OMDataManager.DataProvider.AddClause("FIELDTYPE", OMFieldDataType.OMChar, OMOperator.OMEquals, "XML", OMConjunction.OMAnd);
                if (OMErrorObj != null)
                {
                    return OMErrorObj;
                }
                //Read the Field Information
                OMErrorObj = OMDataManager.DataProvider.ReadAllRecord("FIELD", "ALOM_SCHEMA", null, ref FieldNodeListClob);
                // A failed read is treated the same as having no XML fields, so the caller's
                // output is returned unchanged.
                if ((OMErrorObj != null) || (FieldNodeListClob == null) || (FieldNodeListClob == ""))
                {
                    return null;
                }
                GeneratedXMLDocument = new System.Xml.XmlDocument();
                GeneratedXMLDocument.LoadXml(FieldNodeListClob);
                fieldCollectionNode = GeneratedXMLDocument.DocumentElement;

                FieldNodeList = fieldCollectionNode.SelectNodes("FIELD");

                FieldNodeListClobXMLDoc = new System.Xml.XmlDocument();
                // OutputXML must be well-formed XML at this point. It is reparsed here and
                // replaced as a whole at the end.
                FieldNodeListClobXMLDoc.LoadXml(OutputXML);


                //check for type as xml then get xsd for each field
                if (FieldNodeList != null && FieldNodeList.Count > 0)
                {
                    _xRepository = OMDataManager.XMLRepository;

                    foreach (XmlNode XmlFieldNode in FieldNodeList)
                    {
                        FieldName = XmlFieldNode.SelectSingleNode("FIELDNAME").InnerText.Trim().ToUpper();

                        OMErrorObj = _xRepository.RetrieveXSDPath(ObjectTypeName, FieldName, out XsdPath);

                        // Placing path in node  ...
                        if (XsdPath != null && XsdPath.Length > 0)
                        {
                            // The lookup uses the trimmed, upper-cased field name as literal text,
                            // so for field doc it looks for a FIELD whose FIELDNAME text is DOC.
                            PreviousChild = FieldNodeListClobXMLDoc.SelectSingleNode("//TYPE/FIELDCOLLECTION/FIELD[FIELDNAME/text()='" + FieldName.Trim().ToUpper() + "']");
                            if (PreviousChild != null)
                            {
                                AddNode = FieldNodeListClobXMLDoc.CreateElement("XSDPATH");
                                AddNode.InnerText = XsdPath;
                                PreviousChild.AppendChild(AddNode);
                            }
                        }
                    }
                }
                OutputXML = FieldNodeListClobXMLDoc.OuterXml;
            }
            catch (Exception Ex)
            {
                throw Ex;
            }
            // Success and the empty cases return null. Only a failed AddClause returns an error,
            // and exceptions propagate to the calling Read.
            return null;
        }
        #region Delete Related Methods

        /// <summary>
        /// Deletes every relationship type in which this facet type is the container, then every
        /// one in which it is the contained type. Each RELATIONSHIPTYPE is deleted by its
        /// CONTAINERTYPEID and CONTAINSTYPEID pair. Results with ErrorType OMNoException are not
        /// failures, and any other error stops the method and is returned. An exception becomes
        /// EtToFtAssociationDeletionFailed.
        /// </summary>
        private OMError deleteTypeAssociations(UInt64 FacetTypeID)
        {
            OMError OMErrorObj = null;
            OMError FinalOMErrorObj = null;
            OMError OMTempErrorObj = null;
            string XMLDocument = null;
            string ContainerTypeIDString = null;
            string ContainerIDString = null;
            UInt64 ContainerTypeID = 0;
            UInt64 ContainerID = 0;
            XmlNode RelationshipTypeCollectionNode = null;
            XmlNodeList RelationshipTypeNodeList = null;
            XmlDocument xmlDoc = null;
            RelationshipType RelationshipsTypeObj = null;

            try
            {
                RelationshipsTypeObj = new RelationshipType(OMDataManager);
                // InternalCall is set on the relationship object, the same flag this class's own
                // Read and ReadAll check before filtering output.
                RelationshipsTypeObj.InternalCall = true;

                OMTempErrorObj = RelationshipsTypeObj.ReadAllByContainerType(FacetTypeID, "FACET", "", ref XMLDocument);
                if ((OMTempErrorObj != null) && (OMTempErrorObj.ErrorType != OMErrorType.OMNoException))
                {
                    return OMTempErrorObj;
                }

                // Null or empty text means nothing was found on the container side.
                if ((XMLDocument != "") && (XMLDocument != null))
                {
                    xmlDoc = new XmlDocument();
                    xmlDoc.LoadXml(XMLDocument);
                    RelationshipTypeCollectionNode = xmlDoc.SelectSingleNode("RELATIONSHIPTYPECOLLECTION");
                    RelationshipTypeNodeList = RelationshipTypeCollectionNode.SelectNodes("RELATIONSHIPTYPE");

                    if (RelationshipTypeNodeList.Count > 0)
                    {
                        foreach (XmlNode RelationshipTypeNode in RelationshipTypeNodeList)
                        {
                            ContainerTypeIDString = null;
                            ContainerIDString = null;
                            ContainerTypeID = 0;
                            ContainerID = 0;

                            // CONTAINERTYPEID and CONTAINSTYPEID must be present and parse as
                            // unsigned 64-bit numbers. Otherwise the exception path reports
                            // EtToFtAssociationDeletionFailed.
                            ContainerTypeIDString = RelationshipTypeNode.SelectSingleNode("CONTAINERTYPEID").InnerText;
                            ContainerIDString = RelationshipTypeNode.SelectSingleNode("CONTAINSTYPEID").InnerText;
                            ContainerTypeID = Convert.ToUInt64(ContainerTypeIDString);
                            ContainerID = Convert.ToUInt64(ContainerIDString);
                            OMErrorObj = RelationshipsTypeObj.Delete(ContainerTypeID, ContainerID);

                            if ((OMErrorObj != null) && (OMErrorObj.ErrorType != OMErrorType.OMNoException))
                            {
                                return OMErrorObj;
                            }
                        }
                    }
                }

                // XMLDocument is reset, so text left from the container-side read cannot be taken
                // as the contains-side result.
                XMLDocument = null;
                OMTempErrorObj = RelationshipsTypeObj.ReadAllByContainsType(FacetTypeID, "FACET", "", ref XMLDocument);
                if ((OMTempErrorObj != null) && (OMTempErrorObj.ErrorType != OMErrorType.OMNoException))
                {
                    return OMTempErrorObj;
                }

                if ((XMLDocument != "") && (XMLDocument != null))
                {
                    xmlDoc = new XmlDocument();
                    xmlDoc.LoadXml(XMLDocument);
                    RelationshipTypeCollectionNode = xmlDoc.SelectSingleNode("RELATIONSHIPTYPECOLLECTION");
                    RelationshipTypeNodeList = RelationshipTypeCollectionNode.SelectNodes("RELATIONSHIPTYPE");

                    if (RelationshipTypeNodeList.Count > 0)
                    {
                        foreach (XmlNode RelationshipTypeNode in RelationshipTypeNodeList)
                        {
                            ContainerTypeIDString = null;
                            ContainerIDString = null;
                            ContainerTypeID = 0;
                            ContainerID = 0;

                            ContainerTypeIDString = RelationshipTypeNode.SelectSingleNode("CONTAINERTYPEID").InnerText;
                            ContainerIDString = RelationshipTypeNode.SelectSingleNode("CONTAINSTYPEID").InnerText;
                            ContainerTypeID = Convert.ToUInt64(ContainerTypeIDString);
                            ContainerID = Convert.ToUInt64(ContainerIDString);
                            OMErrorObj = RelationshipsTypeObj.Delete(ContainerTypeID, ContainerID);

                            if ((OMErrorObj != null) && (OMErrorObj.ErrorType != OMErrorType.OMNoException))
                            {
                                return OMErrorObj;
                            }
                        }
                    }
                }

                return null;
            }
            catch (Exception ExceptionObj)
            {
                FinalOMErrorObj = new OMError(OMErrorCodes.EtToFtAssociationDeletionFailed, "EntityType FacetType Association Deletion Failed", OMErrorObjectType.OMObjectAssociationWise, "EntityType FacetType Association", OMErrorType.OMException, ExceptionObj, null);
                return FinalOMErrorObj;
            }
        }
        #endregion

        /// <summary>
        /// Static, so one lock guards the SQL execution in Create for every FacetType instance in
        /// the process. It does nothing across processes.
        /// </summary>
        private static object Lock = new object();
    }
}
