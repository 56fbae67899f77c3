/*
 * Mirrors MOM object types as ODS types. Each request arrives as an INPUTXML string, and Execute
 * picks a handler from its METHOD value. The handler creates, alters or drops ODS tables through
 * OMODSDataManager and records type, schema and relationship rows through OMDataManager. Two
 * tenant files are kept in step with the database: ODSMOMSchemaConfig.xml lists each ODS object
 * with one Field per MOM key column it carries, and StoredProcedures.xml lists the pair of
 * generated procedures for each ODS object; those procedures are dropped and, where the object
 * remains, recreated after its fields change. Handlers return an OMError on failure and null on
 * success; Execute serializes the error and writes back the config file text it read before
 * dispatch. Conditional queries follow a fixed call order: AddClause stores a condition in a
 * provider, the next PrepareDeleteQuery, ReadRecord or DeleteRecord uses it, and ReadRecord and
 * DeleteRecord reset the m_Clause fields afterwards.
 */
using System;
using System.Xml;
using System.Xml.XPath;
using System.Text;
using System.Data;
using System.Collections;
using System.Globalization;
using System.IO;
using System.Transactions;
using Welbeza.ObjectManager.ETFTManagement;
using Welbeza.DataAccessLayer;


namespace Welbeza
{
    /// <summary>
    /// Inherits from ObjectManagerBase, which receives UserID, CurrentLanguage, TenantName and the
    /// two data managers from the constructor below. OMDataManager is the MOM-side provider, where
    /// the type rows (ALOM_ENTITYTYPE, ALOM_FACETTYPE), ALOM_SCHEMA rows and inserted relationship
    /// rows are written. OMODSDataManager is the ODS-side provider, which holds the mirrored tables
    /// and receives CREATE, UPDATE and DROP of those tables.
    /// </summary>
    public class ObjectManagerODSClass : ObjectManager.ObjectManagerBase
    {
        #region Class Fields
        /// <summary>
        /// Full path of the tenant's ODSMOMSchemaConfig.xml, fixed at construction. Most helpers
        /// reload this file from disk on every call rather than keeping a copy, so a change saved
        /// by one step (RemoveODSFieldFromConfigXML saves directly) is seen by the next step. The
        /// UpdateNew...ConfigurationXML helpers only return edited text, which is written later by
        /// the save step.
        /// </summary>
        private string ODSConfigXMLPath;
        /// <summary>
        /// Suffix appended to an ODS object type name to form its data population procedure name;
        /// "ODSOrder" gives "ODSOrder_DATASP". The create and delete helpers build names the same
        /// way, which is how saveODSConfigXMLsForDeleteOperations finds the entries that
        /// saveODSConfigXMLsForCreateOperations added.
        /// </summary>
        private const string DataPopulationStoredProc = "_DATASP";
        /// <summary>
        /// Suffix for the relationship procedure, which runs on the ODS side; "ODSOrder" gives
        /// "ODSOrder_RELNSP". It is registered in StoredProcedures.xml with FromODS='True'.
        /// </summary>
        private const string ManageRelationsStoredProc = "_RELNSP";
        #endregion

        #region Constructor
        /// <summary>
        /// Builds the path from whatever TenantName holds after the base class's parameterless
        /// constructor has run. The tenant folder comes from ALCommon.GetTenantConfigurationPath
        /// and the file name is fixed.
        /// </summary>
        public ObjectManagerODSClass()
        {
            ODSConfigXMLPath = ALCommon.GetTenantConfigurationPath(TenantName) + "ODSMOMSchemaConfig.xml";
        }

        /// <summary>
        /// The base constructor stores the user, language, tenant and both providers first; the
        /// path is then built from the TenantName argument.
        /// </summary>
        public ObjectManagerODSClass(UInt64 UserID, string CurrentLanguage, string TenantName, DataManager OMDataManagerObj, DataManager OMODSDataManagerObj)
            : base(UserID, CurrentLanguage, TenantName, OMDataManagerObj, OMODSDataManagerObj)
        {
            ODSConfigXMLPath = ALCommon.GetTenantConfigurationPath(TenantName) + "ODSMOMSchemaConfig.xml";
        }

        #endregion

        #region Public Methods
        /// <summary>
        /// This method executes the input XML based on the object name and the method name.
        /// </summary>
        /// <param name="InputXML">It includes the TenantID, ObjectName, OperationType, etc. as parameter.</param>
        /// <returns>NULL if the operation succeeds, otherwise the serialized OMError which contains
        /// all the details about the error occurred inside the function.</returns>
        public string Execute(ref string InputXML)
        {
            XPathDocument xpDoc = null;
            OMError omError = null;
            string strError = null;
            string methodName = null;
            string UnchangedMOMInputXML = null;
            bool IsContainerParent = false;
            try
            {
                // Checked before anything else, because every handler reads this file. When the
                // file is missing, the call ends with a serialized UserWarning, and nothing in the
                // database or on disk is touched.
                if (!File.Exists(ODSConfigXMLPath))
                {
                    omError = new OMError(OMErrorCodes.ODSConfigXMLDoesNotExist, "MOM Schema Config XML does not exist.", OMErrorObjectType.ObjectManager, "ODS",OMErrorType.UserWarning, null, null);
                    strError = omError.Serialize();
                    return strError;
                }
                // Snapshot of the config file text, taken before dispatch. If a handler returns an
                // error, this text is written back so that edits the handler saved to the file are
                // undone. Tables, schema rows, relationship rows and procedures that the handler
                // already changed are not restored by this step.
                UnchangedMOMInputXML = File.ReadAllText(ODSConfigXMLPath);
                if (!string.IsNullOrEmpty(InputXML))
                {
                    // A read-only XPathDocument is enough here because this method only inspects
                    // the request; each handler parses the same string again in its own way.
                    xpDoc = new XPathDocument(XmlReader.Create(new System.IO.StringReader(InputXML)));
                    // A request without OBJECTNAME skips dispatch and leaves strError null, so it
                    // returns null, the same value as a success.
                    if (xpDoc.CreateNavigator().SelectSingleNode("INPUTXML/OPERATION/OBJECTNAME") != null)
                    {
                        // IsContainerParent is optional. When present, Convert.ToBoolean accepts
                        // "True" or "False" in any letter case; any other text throws
                        // FormatException, which the catch below turns into a FATAL error.
                        if (!string.IsNullOrEmpty(xpDoc.CreateNavigator().SelectSingleNode("INPUTXML").GetAttribute("IsContainerParent", "")))
                        {
                            IsContainerParent = Convert.ToBoolean(xpDoc.CreateNavigator().SelectSingleNode("INPUTXML").GetAttribute("IsContainerParent", ""));
                        }
                        // METHOD must be present once OBJECTNAME is. A missing node makes .Value
                        // throw NullReferenceException, which the catch reports as FATAL.
                        methodName = xpDoc.CreateNavigator().SelectSingleNode("INPUTXML/OPERATION/METHOD").Value;
                        if (!string.IsNullOrEmpty(methodName))
                        {
                            // Method names are matched exactly and in upper case. An unknown name
                            // matches no case, leaves strError null and returns null as if it had
                            // succeeded.
                            switch (methodName)
                            {
                                // Only the association handler receives IsContainerParent, and it
                                // can still force the flag to true for a facet contained in an
                                // entity.
                                case "ASSOCIATETYPE":
                                    omError = ExecuteAssociateType(InputXML, IsContainerParent);
                                    if (omError != null)
                                        strError = omError.Serialize();
                                    break;
                                case "DISASSOCIATETYPEBYRELATIONSHIPNAME":
                                    omError = ExecuteDisAssociateType(InputXML);

                                    if (omError != null)
                                        strError = omError.Serialize();
                                    break;
                                case "UPDATE":
                                    omError = UpdateObjectType(InputXML);
                                    if(omError != null)
                                        strError = omError.Serialize();
                                    break;
                                case "DELETE":
                                    omError = DeleteObjectType(InputXML);
                                    if (omError != null)
                                        strError = omError.Serialize();                                 
                                    break;
                            }
                        }
                    }
                    // The restore runs only for errors returned by a handler; exceptions caught
                    // below end the call without it.
                    if (!string.IsNullOrEmpty(strError))
                    {
                        File.WriteAllText(ODSConfigXMLPath, UnchangedMOMInputXML);
                    }
                }
                else
                {
                    // Null or empty input returns a FATAL SystemError, and the config file is read
                    // but not changed.
                    omError = new OMError(OMErrorCodes.FATAL, "Input XML is null or Empty", OMErrorObjectType.ObjectManager, "ObjectManagerODSClass", OMErrorType.SystemError, null, null);
                    strError = omError.Serialize();
                }
                return strError;
            }
            catch (Exception exp)
            {
                // Any exception from parsing, or from a handler that lets it escape
                // (UpdateObjectType and DeleteObjectType have no try block), ends here. The config
                // snapshot is not written back on this path.
                omError = new OMError(OMErrorCodes.FATAL, "Error in Executing Operations for ODS", OMErrorObjectType.ObjectManager, "ObjectManagerODSClass", OMErrorType.SystemError, exp, null);
                strError = omError.Serialize();
            }
            return strError;
        }
        #endregion

        #region Private Methods
        /// <summary>
        /// This method executes the the input XML when method specified is "ASSOCIATETYPE".
        /// It will associate a MOM Type(Facet/Entity) with its Container Type.
        /// It will create new Table in database in any of the following cases.
        /// 1. If Type XML does not exist in ODS Schema Config XML
        /// 2. If Type already exists in ODS Schema Config XML But Table does not exist in database
        /// </summary>
        /// <param name="INPUTXML">It includes the object name, Method, Type, etc as parameter.</param>
        /// <returns>If this function fails then the return type will be OMError Class which contains 
        /// all the details about the error occurred inside the funcation otherwise it will be NULL.</returns>
        private OMError ExecuteAssociateType(string INPUTXML, bool IsContainerParent)
        {
            XmlDocument xmlDoc = null;
            XPathNavigator xpNavTypeName = null;
            OMError omError = null;
            string TypeOutPutXML = "";
            string strError = null;
            string NewTableName = null;
            string containerType = null;
            string ContainerTypeName = null;
            string contains = null;
            string ContainType = null;
            string strTypeName = null;
            string strMOMTypeName = null;
            bool TableExists = false;
            string ODSTableTypeXML = null;
            EntityType etODS = null;
            FacetType ftODS = null;
            OMError omerr = null;
            string ODSMOMSchemaConfigurationXML = null;
            string NewCreatedFieldXML = null;
            string NewRelXML = null;
            string RelInfoForODS = null;
            string ContainerTypeXML = null;
            StringBuilder xmlOutput = null;
            string MOMPrimaryKeyName = null;
            string ODSPrimaryKeyName = null;
            string strNewlyCreatedStoredProceduresNamesXML = null;
            string FieldNameForODS = null;
            // Receives the config entry's CurrentFieldNumber; the ODS key column is numbered
            // PrimaryKeyNumber + 1, and the same value is stored back into the config.
            int PrimaryKeyNumber = 0;
            bool FlagUpdateODSConfig = false;
            string TypeID = null;

            try
            {
                // xmlOutput collects a RELATIONSHIPCOLLECTION made of the MOM relationship (tagged
                // RelationForMOM) and the new ODS relationships (tagged RelationForODS).
                // PrepareODSFieldXML and createODSPopulationStoredProcedures select from it by
                // those attributes, so the closing tag must be appended before either of them
                // reads it.
                xmlDoc = new XmlDocument();
                xmlOutput = new StringBuilder(100);
                xmlOutput.Append("<RELATIONSHIPCOLLECTION>");
                xmlDoc.LoadXml(INPUTXML);
                xpNavTypeName = xmlDoc.CreateNavigator();
                // CONTAINSTYPEID is the id of the contained type, stored in containerType as it
                // stands. CONTAINSTYPE (ENTITY or FACET) goes to ContainType and CONTAINERTYPE to
                // RelInfoForODS. Any missing node throws, and the catch returns FATAL.
                containerType = xpNavTypeName.SelectSingleNode("INPUTXML/OPERATION/PARAM/RELATIONSHIPTYPE/CONTAINSTYPEID").Value;
                // The whole RELATIONSHIPTYPE element is kept as text; it is handed to
                // AssociateRelationship and later tagged and appended to xmlOutput.
                contains = xpNavTypeName.SelectSingleNode("INPUTXML/OPERATION/PARAM/RELATIONSHIPTYPE").OuterXml;
                ContainType = xpNavTypeName.SelectSingleNode("INPUTXML/OPERATION/PARAM/RELATIONSHIPTYPE/CONTAINSTYPE").Value;
                RelInfoForODS = xpNavTypeName.SelectSingleNode("INPUTXML/OPERATION/PARAM/RELATIONSHIPTYPE/CONTAINERTYPE").Value;
                // Optional name for the ODS column that holds the MOM key. When it is absent,
                // CreateTable or the existing-table branch names the column FIELDn from the
                // config's CurrentFieldNumber.
                if (!string.IsNullOrEmpty(xpNavTypeName.SelectSingleNode("INPUTXML").GetAttribute("ForignKeyNameForODS", "")))
                {
                    FieldNameForODS = xpNavTypeName.SelectSingleNode("INPUTXML").GetAttribute("ForignKeyNameForODS", "");
                }
                // Reads the contained MOM type's definition into TypeOutPutXML. Only exact
                // upper-case ENTITY or FACET are read; other values leave TypeOutPutXML empty.
                if (ContainType == "ENTITY")
                {
                    etODS = new EntityType(UserID, CurrentLanguage, TenantName, OMDataManager);
                    omError = etODS.Read(Convert.ToUInt64(containerType), ref TypeOutPutXML);
                    etODS = null;
                }
                else if (ContainType == "FACET")
                {
                    ftODS = new FacetType(UserID, CurrentLanguage, TenantName, OMDataManager);
                    omError = ftODS.Read(Convert.ToUInt64(containerType), ref TypeOutPutXML);
                    ftODS = null;
                }
                // A facet placed inside an entity is treated as a container parent whatever the
                // request said. The flag ends up in the IsParentObject attribute of the config
                // Field.
                if (ContainType.ToUpper() == "FACET" && RelInfoForODS.ToUpper() == "ENTITY")
                {
                    IsContainerParent = true;
                }
                // A failure to read the MOM type is returned unchanged, before any ODS work
                // starts.
                if (omError != null)
                {
                    return omError;
                }
                if (string.IsNullOrEmpty(strError))
                {
                    // Chooses between the two branches below. If no ODS type named "ODS" plus the
                    // MOM type name exists, a new table is built; otherwise a key column is added
                    // to the existing table.
                    omError = CheckIfTableExists(TypeOutPutXML, ContainType, out TableExists, out ODSTableTypeXML);
                    if (omError == null)
                    {
                        // The MOM type name and key are captured first because CreateTable
                        // replaces TypeOutPutXML by reference with the ODS definition. After that
                        // call, the same tags yield "ODSOrder" where they yielded "Order" before.
                        strMOMTypeName = ALCommon.GetInnerValue(ref TypeOutPutXML, "<TYPENAME>", "</TYPENAME>");
                        MOMPrimaryKeyName = ALCommon.GetInnerValue(ref TypeOutPutXML, "<PRIMARYKEY>", "</PRIMARYKEY>");
                        if (!TableExists)
                        {
                            // On success, NewTableName, FieldNameForODS and PrimaryKeyNumber are
                            // filled, and TypeOutPutXML carries the new TYPEID and ODS names that
                            // are read just below.
                            omError = CreateTable(ref TypeOutPutXML, ref NewTableName, ref FieldNameForODS, out PrimaryKeyNumber);
                            if (omError == null)
                            {
                                TypeID = ALCommon.GetInnerValue(ref TypeOutPutXML, "<TYPEID>", "</TYPEID>");
        			            strTypeName = ALCommon.GetInnerValue(ref TypeOutPutXML, "<TYPENAME>", "</TYPENAME>");
                                ODSPrimaryKeyName = ALCommon.GetInnerValue(ref TypeOutPutXML, "<PRIMARYKEY>", "</PRIMARYKEY>");
        			            // Inserts the ODS relationship row or rows that link the new ODS
        			            // type to the ODS counterpart of the container. It also returns
        			            // the container's MOM name and definition and the inserted
        			            // relationship XML.
        			            omError = AssociateRelationship(contains, TypeID, strTypeName, out ContainerTypeName, out ContainerTypeXML, out NewRelXML);
                                if (omError == null)
                                {
                                    // The string Replace matches only a bare <RELATIONSHIPTYPE>
                                    // tag. NewRelXML can hold several such elements when the
                                    // container has multiple ODS relations, and each of them gets
                                    // the RelationForODS attribute.
                                    contains = contains.Replace("<RELATIONSHIPTYPE>", "<RELATIONSHIPTYPE RelationForMOM='True'>");
                                    xmlOutput.Append(contains);
                                    NewRelXML = NewRelXML.Replace("<RELATIONSHIPTYPE>", "<RELATIONSHIPTYPE RelationForODS='True'>");
                                    xmlOutput.Append(NewRelXML);
                        		    xmlOutput.Append("</RELATIONSHIPCOLLECTION>");
                                    // Registers the ODS type in ALOM_ENTITYTYPE or ALOM_FACETTYPE.
                                    // AddSchemaEntry then writes one ALOM_SCHEMA row for each
                                    // field of the new table.
                                    omError = AddObjectTypeEntry(TypeOutPutXML, NewTableName, ContainType, strTypeName);
                                    if (omError == null)
                                    {
                                        omError = AddSchemaEntry(TypeOutPutXML);
                                        if (omError == null)
                                        {
                                            // RelInfoForODS is re-read from contains. The
                                            // relationship name and the container's MOM table, key
                                            // and type id all feed the Field element recorded in
                                            // the config.
                                            RelInfoForODS = ALCommon.GetInnerValue(ref contains, "<CONTAINERTYPE>", "</CONTAINERTYPE>");
                                            string NewRelationshipName = ALCommon.GetInnerValue(ref contains, "<RELATIONSHIPNAME>", "</RELATIONSHIPNAME>");
                                            string MOMTableName = ALCommon.GetInnerValue(ref ContainerTypeXML, "<TABLENAME>", "</TABLENAME>");
                                            string MOMPrimaryKey = ALCommon.GetInnerValue(ref ContainerTypeXML, "<PRIMARYKEY>", "</PRIMARYKEY>");
                        				    string MOMObjectTypeID = ALCommon.GetInnerValue(ref ContainerTypeXML, "<TYPEID>", "</TYPEID>");
                                            // The Field's inner text is FieldNameForODS, the ODS
                                            // column that will hold the container's MOM key; one
                                            // Field is produced per ODS relationship in xmlOutput.
                                            NewCreatedFieldXML = PrepareODSFieldXML(RelInfoForODS, ContainerTypeName, MOMTableName, MOMPrimaryKey, NewRelationshipName, xmlOutput.ToString(), IsContainerParent.ToString(), FieldNameForODS, MOMObjectTypeID);
                                            // If an ODSObject entry already exists, only the new
                                            // Field is appended; otherwise a full ODSObject is
                                            // built. Neither helper saves the file; both return
                                            // the edited text.
                                            omError = IsODSObjectExists(strTypeName, out FlagUpdateODSConfig);
                                            if (omError == null)
                                            {
                                                if (FlagUpdateODSConfig)
                                                {
                                                    // CurrentFieldNumber is set to PrimaryKeyNumber + 1,
                                                    // matching the FIELDn just used. With
                                                    // CurrentFieldNumber 3 the column is FIELD4 and the
                                                    // attribute becomes 4, so the next association
                                                    // creates FIELD5.
                                                    UpdateNewFieldInODSConfigurationXML(strTypeName, NewCreatedFieldXML, (PrimaryKeyNumber + 1).ToString(), out ODSMOMSchemaConfigurationXML);
                                                }
                                                else
                                                {
                                                    // containerType (the contained MOM type id) is
                                                    // stored as MOMObjectTypeID, and TypeID (the new ODS
                                                    // type id) as ODSObjectTypeID. DeleteObjectType
                                                    // later finds the entry by MOMObjectTypeID.
                                                    string ODSObjectTypeXML = PrepareODSObjectTypeXML(strTypeName,
                                                                              ContainType,
                                                                              ODSPrimaryKeyName, MOMPrimaryKeyName, NewTableName, strMOMTypeName, (PrimaryKeyNumber + 1).ToString(),
                                                                              containerType, TypeID, NewCreatedFieldXML);
                                                    UpdateNewODSObjectTypeInODSConfigurationXML(ODSObjectTypeXML, out ODSMOMSchemaConfigurationXML);
                                                }
                                            }
                                            // Both update helpers assign the text, so it stays
                                            // null only when IsODSObjectExists returned an error.
                                            // That error's type, exception and detail XML are
                                            // copied into the error returned here.
                                            if (ODSMOMSchemaConfigurationXML == null)
                                            {
                                                omerr = new OMError(OMErrorCodes.ODSConfigXMLUpdationFailed, "The MOM Schema Config XML for ODS does not Exist", omError.ObjectType, ContainType, omError.ErrorType, omError.ExceptionObject, omError.ErrorXML);
                                                return omerr;
                                            }
                                            // Procedures are generated from the edited config text
                                            // held in memory, because the file is written only by
                                            // the save step that follows.
                                            omError = createODSPopulationStoredProcedures(strTypeName, xmlOutput.ToString(), ODSMOMSchemaConfigurationXML, out strNewlyCreatedStoredProceduresNamesXML);
                                            if (omError != null)
                                            {
                                                omerr = new OMError(OMErrorCodes.StoredProcedureCreationFailed, "Stored Procedure creation failed", omError.ObjectType, ContainType, omError.ErrorType, omError.ExceptionObject, omError.ErrorXML);
                                                return omerr;
                                            }
                                            // Passing true writes ODSMOMSchemaConfigurationXML to
                                            // the config file, after the two procedure names have
                                            // been appended to StoredProcedures.xml.
                                            omError = saveODSConfigXMLsForCreateOperations(true, ODSConfigXMLPath, ODSMOMSchemaConfigurationXML, strNewlyCreatedStoredProceduresNamesXML);
                                            if (omError != null)
                                            {
                                                omerr = new OMError(OMErrorCodes.ODSConfigXMLUpdationFailed,"Error while updating ODS configuration XML and the stored procedure configuration XML for back office service",omError.ObjectType,ContainType,omError.ErrorType,omError.ExceptionObject,omError.ErrorXML);
                                                return omerr;
                                            }
                                        }
                                        else if (ContainType.ToUpper() == "ENTITY")
                                        {
                                            omerr = new OMError(OMErrorCodes.EntityTypeModificationInSchemaFailed, "Entity Type Modification in Schema Table Failed", omError.ObjectType, ContainType, omError.ErrorType, omError.ExceptionObject, omError.ErrorXML);
                                        }
                                        else
                                        {
                                            omerr = new OMError(OMErrorCodes.FacetTypeModificationInSchemaFailed, "Entity Type Modification in Schema Table Failed", omError.ObjectType, ContainType, omError.ErrorType, omError.ExceptionObject, omError.ErrorXML);
                                        }
                                    }
                                    else if (ContainType.ToUpper() == "ENTITY")
                                    {
                                        omerr = new OMError(OMErrorCodes.EntityTypeCreationFailed, "Entity Type Creation Failed", omError.ObjectType, ContainType, omError.ErrorType, omError.ExceptionObject, omError.ErrorXML);
                                    }
                                    else
                                    {
                                        omerr = new OMError(OMErrorCodes.FacetTypeCreationFailed, "Entity Type Creation Failed", omError.ObjectType, ContainType, omError.ErrorType, omError.ExceptionObject, omError.ErrorXML);
                                    }
                                }
                                else
                                {
                                    // The error from AssociateRelationship is rewrapped as
                                    // AssociationCreationFailed, keeping its type, exception and
                                    // detail XML.
                                    omerr = new OMError(OMErrorCodes.AssociationCreationFailed, "Association Creation failed", omError.ObjectType, ContainType, omError.ErrorType, omError.ExceptionObject, omError.ErrorXML);
                                }
                            }
                            else
                            {
                                // A table creation failure keeps the inner error's type, exception
                                // and detail XML under TableCreationFailed.
                                omerr = new OMError(OMErrorCodes.TableCreationFailed, "Table creation in ODS Failed", OMErrorObjectType.Object, ContainType, omError.ErrorType, omError.ExceptionObject, omError.ErrorXML);
                            }
                        }
                        else
                        {
                            // Existing-table branch. The ODS type is already defined, so its id
                            // and name come from the definition that CheckIfTableExists returned
                            // rather than from a new table.
                            TypeID = ALCommon.GetInnerValue(ref ODSTableTypeXML, "<TYPEID>", "</TYPEID>");
                            strTypeName = ALCommon.GetInnerValue(ref ODSTableTypeXML, "<TYPENAME>", "</TYPENAME>");
                            omError = AssociateRelationship(contains, TypeID, strTypeName, out ContainerTypeName, out ContainerTypeXML, out NewRelXML);
                            if (omError == null)
                            {
                                XmlDocument xmldoc = new XmlDocument();
                                xmldoc.LoadXml(ODSTableTypeXML);
                                // The key number comes from the config entry's CurrentFieldNumber,
                                // or 0 when the object has no entry, so the first column is
                                // FIELD1.
                                PrimaryKeyNumber = GetODSPrimaryKeyNumber(strTypeName);
                                if (string.IsNullOrEmpty(FieldNameForODS))
                                {
                                    FieldNameForODS = "FIELD" + (PrimaryKeyNumber + 1).ToString();
                                }
                                // nodecount counts the existing fields before they are cleared and
                                // becomes the display order base: 5 existing fields give the new
                                // column DISPLAYORDER 6.
                                XmlNodeList xmlnodeFieldList = xmldoc.SelectNodes("TYPE/FIELDCOLLECTION/FIELD");
                                int nodecount = xmlnodeFieldList.Count;
                                NewTableName = xmldoc.SelectSingleNode("TYPE/TABLENAME").InnerXml;
                                // RemoveAll empties FIELDCOLLECTION, so the document sent to
                                // UpdateTable holds only the new key field. That field is marked
                                // OperationType='NEW', and the table gains just that one column.
                                xmldoc.SelectSingleNode("TYPE/FIELDCOLLECTION").RemoveAll();
                                string NewNode = PrepareTEPrimaryFieldNode(true, PrimaryKeyNumber, TypeID, nodecount, NewTableName, ContainType, FieldNameForODS);
                                xmldoc.SelectSingleNode("TYPE/FIELDCOLLECTION").CreateNavigator().AppendChild(NewNode);
                                // Adds the column on the ODS side; the MOM-side schema row is
                                // written only if this succeeds.
                                omError = OMODSDataManager.DataProvider.UpdateTable(xmldoc.OuterXml);
                                if (omError == null)
                                {
                                    // The same single-field document produces exactly one
                                    // ALOM_SCHEMA row, for the new column.
                                    omError = AddSchemaEntry(xmldoc.OuterXml);
                                    if (omError != null)
                                    {
                                        if (ContainType.ToUpper() == "ENTITY")
                                        {
                                            omerr = new OMError(OMErrorCodes.EntityTypeModificationInSchemaFailed, "Entity Type Modification in Schema Table Failed", omError.ObjectType, ContainType, omError.ErrorType, omError.ExceptionObject, omError.ErrorXML);
                                        }
                                        else
                                        {
                                            omerr = new OMError(OMErrorCodes.FacetTypeModificationInSchemaFailed, "Entity Type Modification in Schema Table Failed", omError.ObjectType, ContainType, omError.ErrorType, omError.ExceptionObject, omError.ErrorXML);
                                        }
                                        return omerr;
                                    }
                                    // The existing procedures are dropped and their
                                    // StoredProcedures.xml entries removed first. The create-side
                                    // save rejects names that are already listed, and the
                                    // recreated procedures reuse the same names.
                                    omError = deleteODSPopulationStoredProcedures(strTypeName, out strNewlyCreatedStoredProceduresNamesXML);
                                    if (omError != null)
                                    {
                                        omerr = new OMError(OMErrorCodes.StoredProcedureDeletionFailed, "Procedure Deletion Failed", omError.ObjectType, strTypeName, omError.ErrorType, omError.ExceptionObject, omError.ErrorXML);
                                        return omerr;
                                    }
                                    omError = saveODSConfigXMLsForDeleteOperations(strNewlyCreatedStoredProceduresNamesXML);
                                    if (omError != null)
                                    {
                                        omerr = new OMError(OMErrorCodes.ODSConfigXMLUpdationFailed, "Error while updating the stored procedure configuration XML for back office service", omError.ObjectType, ContainType, omError.ErrorType, omError.ExceptionObject, omError.ErrorXML);
                                        return omerr;
                                    }
                                    // From here the steps match the new-table branch: tag both
                                    // relationship sets, close the collection, build the Field,
                                    // update the config text, regenerate the procedures and save
                                    // both files.
                                    RelInfoForODS = ALCommon.GetInnerValue(ref contains, "<CONTAINERTYPE>", "</CONTAINERTYPE>");
                                    string NewRelationshipName = ALCommon.GetInnerValue(ref contains, "<RELATIONSHIPNAME>", "</RELATIONSHIPNAME>");
                                    string MOMTableName = ALCommon.GetInnerValue(ref ContainerTypeXML, "<TABLENAME>", "</TABLENAME>");
                                    string MOMPrimaryKey = ALCommon.GetInnerValue(ref ContainerTypeXML, "<PRIMARYKEY>", "</PRIMARYKEY>");
                                    string MOMObjectTypeID = ALCommon.GetInnerValue(ref ContainerTypeXML, "<TYPEID>", "</TYPEID>");
                                    contains = contains.Replace("<RELATIONSHIPTYPE>", "<RELATIONSHIPTYPE RelationForMOM='True'>");
                                    xmlOutput.Append(contains);
                                    NewRelXML = NewRelXML.Replace("<RELATIONSHIPTYPE>", "<RELATIONSHIPTYPE RelationForODS='True'>");
                                    xmlOutput.Append(NewRelXML);
                                    xmlOutput.Append("</RELATIONSHIPCOLLECTION>");
                                    string NewCreatedField = PrepareODSFieldXML(RelInfoForODS, ContainerTypeName, MOMTableName, MOMPrimaryKey, NewRelationshipName, xmlOutput.ToString(), IsContainerParent.ToString(), FieldNameForODS, MOMObjectTypeID);
                                    // The same decision as in the new-table branch: append a Field
                                    // to an existing ODSObject entry, or build a new entry.
                                    omError = IsODSObjectExists(strTypeName, out FlagUpdateODSConfig);
                                    if (omError == null)
                                    {
                                        if (FlagUpdateODSConfig)
                                        {
                                            UpdateNewFieldInODSConfigurationXML(strTypeName, NewCreatedField, (PrimaryKeyNumber + 1).ToString(), out ODSMOMSchemaConfigurationXML);
                                        }
                                        else
                                        {
                                            string ODSObjectTypeXML = PrepareODSObjectTypeXML(strTypeName,
                                                                      ContainType,
                                                                      ODSPrimaryKeyName, MOMPrimaryKeyName, NewTableName, strMOMTypeName, (PrimaryKeyNumber + 1).ToString(),
                                                                      containerType, TypeID, NewCreatedField);
                                            UpdateNewODSObjectTypeInODSConfigurationXML(ODSObjectTypeXML, out ODSMOMSchemaConfigurationXML);
                                        }
                                    }
                                    // Null here again means IsODSObjectExists reported an error,
                                    // whose details are copied into the returned error.
                                    if (ODSMOMSchemaConfigurationXML == null)
                                    {
                                        omerr = new OMError(OMErrorCodes.ODSConfigXMLUpdationFailed, "The MOM Schema Config XML for ODS does not Exist", omError.ObjectType, ContainType, omError.ErrorType, omError.ExceptionObject, omError.ErrorXML);
                                        return omerr;
                                    }
                                    omError = createODSPopulationStoredProcedures(strTypeName, xmlOutput.ToString(), ODSMOMSchemaConfigurationXML, out strNewlyCreatedStoredProceduresNamesXML);
                                    if (omError != null)
                                    {
                                        omerr = new OMError(OMErrorCodes.StoredProcedureCreationFailed, "Stored Procedure creation failed", omError.ObjectType, ContainType, omError.ErrorType, omError.ExceptionObject, omError.ErrorXML);
                                        return omerr;
                                    }
                                    omError = saveODSConfigXMLsForCreateOperations(true, ODSConfigXMLPath, ODSMOMSchemaConfigurationXML, strNewlyCreatedStoredProceduresNamesXML);
                                    if (omError != null)
                                    {
                                        omerr = new OMError(OMErrorCodes.ODSConfigXMLUpdationFailed, "Error while updating ODS configuration XML and the stored procedure configuration XML for back office service", omError.ObjectType, ContainType, omError.ErrorType, omError.ExceptionObject, omError.ErrorXML);
                                        return omerr;
                                    }
                                }
                                else
                                {
                                    // An UpdateTable failure is rewrapped as TableUpdationFailed;
                                    // no schema row, procedure or config change has been made at
                                    // this point.
                                    omerr = new OMError(OMErrorCodes.TableUpdationFailed, "Update Table in ODS Database Failed", omError.ObjectType, ContainType, omError.ErrorType, omError.ExceptionObject, omError.ErrorXML);
                                }
                            }
                            else
                            {
                                omerr = new OMError(OMErrorCodes.AssociationCreationFailed, "Association Creation failed", omError.ObjectType, ContainType, omError.ErrorType, omError.ExceptionObject, omError.ErrorXML);
                            }

                        }
                    }
                }
            }
            catch (Exception exp)
            {
                // Any exception becomes a FATAL error returned to Execute, which serializes it and
                // restores the config file.
                omerr = new OMError(OMErrorCodes.FATAL, "Error in Executing Associate Operation For ODS", OMErrorObjectType.ObjectType, "ObjectManagerODSClass", OMErrorType.SystemError, exp, null);
                strError = omerr.Serialize();
            }
            return omerr;
        }

        /// <summary>
        /// This method executes the the input XML when method specified is "DISASSOCIATETYPEBYRELATIONSHIPNAME".
        /// It will dis-associate a MOM Type(Facet/Entity) with its Container Type.
        /// It will delete all ODS objects if MOM Object has Embedded Relationship.
        /// </summary>
        /// <param name="INPUTXML">It includes the Obejct Name, Relationship Name and Method as parameter.</param>
        /// <returns>If this function fails then the return type 
        /// will be OMError Class which contains 
        /// all the details about the error occurred inside the function otherwise it will be NULL.</returns>
        private OMError ExecuteDisAssociateType(string INPUTXML)
        {
            XPathDocument xpDoc = null;
            XPathNavigator xpNav = null;
            XPathNodeIterator xpIter = null;
            OMError omError = null;
            string RelationshipName = null;
            string ODSTableName = null;
            string ODSMOMPrimaryKeyName = null;
            string ODSObjectName = null;
            string ObjectTypeDetails = null;
            string ObjType = null;
            string AssociationInfo = null;
            string MomRelationshipName = null;
            string ObjectTypeID = null;
            string UpdateConfigXML = null;
            string StoredProcedureNamesXML = null;
            string SchemaID = null;
            bool MOMObjectExists = false;
            string RelatedODSObjectName = null;
            string RelatedODSObjectType = null;
            string RelatedODSObjectTypeTableName = null;
            string RelatedMomObjectType = null; 
            try
            {
                // Parsed with XPathDocument because this method only reads the request. A request
                // without the RELATIONSHIPNAME param skips all work and returns null.
                xpDoc = new XPathDocument(new System.IO.StringReader(INPUTXML));
                xpNav = xpDoc.CreateNavigator();
                if (xpNav.SelectSingleNode("INPUTXML/OPERATION/PARAM [@Name='RELATIONSHIPNAME']") != null)
                {
                    RelationshipName = xpNav.SelectSingleNode("INPUTXML/OPERATION/PARAM [@Name='RELATIONSHIPNAME']").Value;
                    // Collects, across every ODS object, the config Fields created for this MOM
                    // relationship. The file is loaded into memory here, so Fields removed from
                    // the file later in this call are still iterated at the end, when their ODS
                    // relationship rows are deleted.
                    omError = GetODSRelationshipsFromConfig(RelationshipName, out xpIter);
                    // Finds the first ODS object holding a Field for this relationship. Its
                    // MOMObjectTypeName lands in MomRelationshipName, and its ODS type name, table
                    // name and ObjectType go to the other outputs. All four stay empty when no
                    // object matches.
                    GetODSInfoFromMOMRelationshipName(RelationshipName, out MomRelationshipName, out ODSObjectName, out ODSTableName, out ObjType);
                    if (!string.IsNullOrEmpty(MomRelationshipName) && !string.IsNullOrEmpty(ODSObjectName))
                    {
                        // Decides the path. true means the MOM type is still represented
                        // elsewhere, so only the key column is dropped; false means the whole ODS
                        // type is removed.
                        MOMObjectExists = CheckIfMOMObjectExistsAsODS(MomRelationshipName, RelationshipName, out RelatedODSObjectName, out RelatedODSObjectType, out RelatedODSObjectTypeTableName, out RelatedMomObjectType);
                    }
                    // When ObjType is empty (relationship not found in the config), neither read
                    // runs, the details stay empty, and the entity read error is returned.
                    omError = GetObjectTypeDetails(ObjType, ODSObjectName, out ObjectTypeDetails);
                    if (omError != null)
                    {
                        return omError;
                    }
                    ObjectTypeID = ALCommon.GetInnerValue(ref ObjectTypeDetails, "<TYPEID>", "</TYPEID>");
                    // Whole-object removal: DeleteAllInfo drops the ODS table and deletes its type
                    // row and schema rows. Then the procedures are dropped, the config Field is
                    // removed (and the object entry once it has no Fields left), and the
                    // StoredProcedures.xml entries are removed.
                    if (!MOMObjectExists)
                    {
                        if (omError == null)
                        {
                            if (ObjType.ToUpper() == "FACET")
                            {
                                // The facet or entity type table and its id column are chosen by
                                // ObjType; any value other than FACET is handled as an entity.
                                omError = DeleteAllInfo(ODSTableName, "ALOM_FACETTYPE", ObjectTypeID, "FACETTYPEID", ObjectTypeDetails);
                            }
                            else
                            {
                                omError = DeleteAllInfo(ODSTableName, "ALOM_ENTITYTYPE", ObjectTypeID, "ENTITYTYPEID", ObjectTypeDetails);
                            }
                            if (omError == null)
                            {
                                if (omError == null)
                                {
                                    omError = deleteODSPopulationStoredProcedures(ODSObjectName, out StoredProcedureNamesXML);
                                }
                                if (omError == null)
                                {
                                    // RemoveODSFieldFromConfigXML saves the config file itself,
                                    // and the stored-procedure entries are removed right after.
                                    omError = RemoveODSFieldFromConfigXML(ODSObjectName, RelationshipName, MOMObjectExists, out UpdateConfigXML);
                                    omError = saveODSConfigXMLsForDeleteOperations(StoredProcedureNamesXML);
                                }
                            }
                        }
                        // CheckIfMOMObjectExistsAsODS can return the ODS object that mirrors the
                        // container named in this relationship's Field. When it differs from
                        // ODSObjectName, that object's table, type row and schema rows are removed
                        // as well. An empty relationship name removes no Fields, so its config
                        // entry goes only if it has no Fields left.
                        if (!string.IsNullOrEmpty(RelatedODSObjectName) && !string.IsNullOrEmpty(RelatedODSObjectType) && !string.IsNullOrEmpty(RelatedODSObjectTypeTableName) && RelatedODSObjectName != ODSObjectName)
                        {
                            omError = GetObjectTypeDetails(RelatedODSObjectType, RelatedODSObjectName, out ObjectTypeDetails);
                            if (omError == null)
                            {
                                ObjectTypeID = ALCommon.GetInnerValue(ref ObjectTypeDetails, "<TYPEID>", "</TYPEID>");
                                if (RelatedODSObjectType.ToUpper() == "FACET")
                                {
                                    omError = DeleteAllInfo(RelatedODSObjectTypeTableName, "ALOM_FACETTYPE", ObjectTypeID, "FACETTYPEID", ObjectTypeDetails);
                                }
                                else
                                {
                                    omError = DeleteAllInfo(RelatedODSObjectTypeTableName, "ALOM_ENTITYTYPE", ObjectTypeID, "ENTITYTYPEID", ObjectTypeDetails);
                                }
                                if (omError == null)
                                {
                                    omError = RemoveODSFieldFromConfigXML(RelatedODSObjectName, "", MOMObjectExists, out UpdateConfigXML);
                                }
                            }
                        }
                    }
                    else
                    {
                        // The ODS column is looked up by the name that AssociateRelationship gives
                        // in the single-relation case: "ODS_" plus the MOM relationship name, e.g.
                        // "ODS_OrderLines". An empty string comes back when no Field matches.
                        ODSMOMPrimaryKeyName = GetTargetPrimaryKeyName(ODSObjectName, "ODS_" + RelationshipName);                       
                        if (!string.IsNullOrEmpty(ObjectTypeDetails))
                        {
                            XmlDocument xmldoc = new XmlDocument();
                            xmldoc.LoadXml(ObjectTypeDetails);
                            // Only the matching field is marked DELETE. UpdateTable receives the
                            // full field list, and the SCHEMAID read here is used to remove that
                            // column's ALOM_SCHEMA row.
                            XmlNode xNode = xmldoc.SelectSingleNode("TYPE/FIELDCOLLECTION/FIELD[FIELDNAME='" + ODSMOMPrimaryKeyName + "']");
                            if (xNode != null)
                            {
                                ((XmlElement)xNode).SetAttribute("OperationType", "DELETE");
                                SchemaID = xNode.SelectSingleNode("SCHEMAID").InnerText;
                            }
                            omError = OMODSDataManager.DataProvider.UpdateTable(xmldoc.OuterXml);
                            if (omError == null)
                            {
                                // AddClause stores the SCHEMAID condition in the MOM-side
                                // provider; PrepareDeleteQuery reads it to build the delete for
                                // ALOM_SCHEMA.
                                omError = OMDataManager.DataProvider.AddClause("SCHEMAID", OMFieldDataType.Integer, OMOperator.Equals, SchemaID, OMConjunction.And);
                                if (omError == null)
                                {
                                    AssociationInfo = string.Empty;
                                    omError = OMDataManager.DataProvider.PrepareDeleteQuery("ALOM_SCHEMA", ref AssociationInfo);
                                    if (omError == null)
                                    {

                                        omError = OMDataManager.DataProvider.Execute(AssociationInfo);
                                        if (omError == null)
                                        {
                                            // Procedures are rebuilt because the object lost a
                                            // column. The steps are: drop them, remove the Field
                                            // from the config (saved to disk), remove the registry
                                            // entries, recreate the procedures from the updated
                                            // config text, and register them again without
                                            // rewriting the config (false).
                                            omError = deleteODSPopulationStoredProcedures(ODSObjectName, out StoredProcedureNamesXML);
                                            if (omError == null)
                                            {
                                                omError = RemoveODSFieldFromConfigXML(ODSObjectName, RelationshipName, MOMObjectExists, out UpdateConfigXML);
                                                if (omError == null)
                                                {
                                                    omError = saveODSConfigXMLsForDeleteOperations(StoredProcedureNamesXML);
                                                    if (omError == null)
                                                    {
                                                        // null means no relationships were created in this
                                                        // request, so every relationship the procedures need
                                                        // is read from the database by name.
                                                        omError = createODSPopulationStoredProcedures(ODSObjectName, null, UpdateConfigXML, out StoredProcedureNamesXML);
                                                        if (omError == null)
                                                        {
                                                            omError = saveODSConfigXMLsForCreateOperations(false, null, null, StoredProcedureNamesXML);
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                        
                                    }
                                  
                                }
                            }
                        }
                    }
                    // Runs on both paths when no error occurred. For each collected Field, the row
                    // named by its ODSRelationshipName is deleted from ALOM_RELATIONSHIPTYPES, one
                    // delete per Field, stopping at the first failure.
                    if (xpIter != null && omError == null)
                    {
                        //Removing any Relationship Information from ODS in this case
                        while (xpIter.MoveNext())
                        {
                            omError = OMDataManager.DataProvider.AddClause("RELATIONSHIPNAME", OMFieldDataType.Text, OMOperator.Equals, xpIter.Current.GetAttribute("ODSRelationshipName", ""), OMConjunction.And);
                            if (omError != null)
                            {
                                return omError;
                            }
                            omError = OMDataManager.DataProvider.PrepareDeleteQuery("ALOM_RELATIONSHIPTYPES", ref AssociationInfo);
                            if (omError != null)
                            {
                                return omError;
                            }
                            omError = OMDataManager.DataProvider.Execute(AssociationInfo);
                            if (omError != null)
                            {
                                return omError;
                            }
                        }


                    }
                    return omError;
                }
            }
            catch (Exception exp)
            {
                // Exceptions are returned as FATAL. The serialized text is discarded, and Execute
                // serializes the returned object itself.
                omError = new OMError(OMErrorCodes.FATAL, "Error in Executing Disassociate Operation For ODS", OMErrorObjectType.ObjectType, "ObjectManagerODSClass", OMErrorType.SystemError, exp, null);
                omError.Serialize();
            }
            return omError;
        }

        /// <summary>
        /// This method creates a new table in the ODS database.
        /// </summary>
        /// <param name="InputXML">Ref. The type XML; on success it returns the XML of the ODS type.</param>
        /// <param name="TableName">Ref. Returns the Name of the Newly Created Table in ODS.</param>
        /// <param name="FieldName">Ref. If this is a relationship creation then this will contain the name of the 
        /// key field in the ODS which is mapped with MOM Primary Key Field.</param>
        /// <returns>If this function fails then the return 
        /// type will be OMError Class which contains 
        /// all the details about the error occurred inside the funcation otherwise it will be NULL.</returns>
        private OMError CreateTable(ref string InputXML, ref string TableName, ref string FieldName, out int PrimaryKeyNumber)
        {
            OMError omerr = null;
            string strQuery = null;
            string PrimaryKeyFieldXML = null;
            string strTypeName = null;
            string strObjectType = null;
            UInt64 ObjectTypeID = 0;
            UInt64 uid = 0;
            int FieldCounter = 0;
            XmlDocument xmlDoc = null;
            UInt64 SchemaID = 0;
            UInt64 NHID;
            OMError objOMError = null;
            PrimaryKeyNumber = 0;
            try
            {
                xmlDoc = new XmlDocument();
                xmlDoc.LoadXml(InputXML);
                // The ODS names are made by prefixing "ODS". TYPENAME "Order" becomes "ODSOrder",
                // and every case-sensitive occurrence of "Order" in the table name is replaced, so
                // "T_Order" becomes "T_ODSOrder". A table name without the type name stays
                // unchanged.
                TableName = xmlDoc.CreateNavigator().SelectSingleNode("TYPE/TABLENAME").Value;
                strTypeName = xmlDoc.CreateNavigator().SelectSingleNode("TYPE/TYPENAME").Value;
                TableName = TableName.Replace(strTypeName, "ODS" + strTypeName);
                strTypeName = "ODS" + strTypeName;
                strObjectType = xmlDoc.CreateNavigator().SelectSingleNode("TYPE/OBJECTTYPE").Value;
                ((XmlElement)xmlDoc.SelectSingleNode("TYPE/TABLENAME")).InnerXml = TableName;
                ((XmlElement)xmlDoc.SelectSingleNode("TYPE/TYPENAME")).InnerXml = strTypeName;
                // A fresh TYPEID replaces the MOM one and is also written into each kept field's
                // OBJECTTYPEID and into the extra key field. If GenerateUniqueID reports false,
                // the XML keeps the old TYPEID while the fields receive 0.
                if (ALCommon.GenerateUniqueID(ref ObjectTypeID))
                {
                    ((XmlElement)xmlDoc.SelectSingleNode("TYPE/TYPEID")).InnerXml = ObjectTypeID.ToString();
                }
                XmlNodeList FieldNodeList = xmlDoc.SelectNodes("TYPE/FIELDCOLLECTION/FIELD");
                XmlNode FieldCollection = xmlDoc.SelectSingleNode("TYPE/FIELDCOLLECTION");
                if (FieldNodeList != null)
                {
                    // FieldCounter counts the fields that get columns. With 6 fields, one of them
                    // FILE, it is 5, and the key field appended later gets DISPLAYORDER 6.
                    FieldCounter = xmlDoc.SelectNodes("TYPE/FIELDCOLLECTION/FIELD[FIELDTYPE!='XML' and FIELDTYPE!='FILE' and FIELDTYPE!='BINDER']").Count;
                    foreach (XmlNode fieldIndex in FieldNodeList)
                    {
                        // XML, FILE and BINDER fields have no table column, so they are removed
                        // from the definition before the CREATE statement is built.
                        if (fieldIndex.SelectSingleNode("FIELDTYPE").InnerText == "XML" || fieldIndex.SelectSingleNode("FIELDTYPE").InnerText == "FILE" || fieldIndex.SelectSingleNode("FIELDTYPE").InnerText == "BINDER")
                        {
                            FieldCollection.RemoveChild(fieldIndex);
                        }
                        else
                        {
                            // Each kept field gets its own new SCHEMAID plus the new type id and
                            // the ODS table name, so its schema rows stay apart from the MOM
                            // type's rows.
                            if (ALCommon.GenerateUniqueID(ref SchemaID))
                            {
                                ((XmlElement)fieldIndex.SelectSingleNode("SCHEMAID")).InnerXml = SchemaID.ToString();
                            }
                            ((XmlElement)fieldIndex.SelectSingleNode("OBJECTTYPEID")).InnerXml = ObjectTypeID.ToString();
                            ((XmlElement)fieldIndex.SelectSingleNode("TABLENAME")).InnerXml = TableName;
                            // Named hierarchy elements only matter when ISNAMEDHIERARCHY is TRUE,
                            // so they are removed from the other fields. The comparison is exact,
                            // upper-case "FALSE".
                            if (fieldIndex.SelectSingleNode("ISNAMEDHIERARCHY").InnerXml == "FALSE")
                            {
                                XmlNode xNode = fieldIndex.SelectSingleNode("NHLEVEL");
                                fieldIndex.RemoveChild(xNode);
                                xNode = fieldIndex.SelectSingleNode("NHVALUETYPE");
                                fieldIndex.RemoveChild(xNode);
                            }
                        }

                    }
                }

                // The lookup uses the prefixed ODS name. An object not yet in the config yields 0,
                // so the key column defaults to FIELD1.
                PrimaryKeyNumber = GetODSPrimaryKeyNumber(strTypeName);
                if (string.IsNullOrEmpty(FieldName))
                {
                    FieldName = "FIELD" + (PrimaryKeyNumber + 1).ToString();
                }
                // false leaves the field without an OperationType attribute, since the column is
                // created together with the table rather than added to an existing one.
                PrimaryKeyFieldXML = PrepareTEPrimaryFieldNode(false, PrimaryKeyNumber, ObjectTypeID.ToString(), FieldCounter, TableName, strObjectType, FieldName);
                xmlDoc.SelectSingleNode("TYPE/FIELDCOLLECTION").CreateNavigator().AppendChild(PrimaryKeyFieldXML);
                // The CREATE TABLE text is built from the whole edited definition, including the
                // appended key field, and executed on the ODS side under the static Lock.
                omerr = OMODSDataManager.DataProvider.PrepareCreateTableQuery(xmlDoc.OuterXml, out strQuery);
                lock (Lock)
                { 
                    omerr = OMODSDataManager.DataProvider.Execute(strQuery);
                }
                // Named hierarchy fields are linked after the table exists, each with a new id
                // from UniqueID.Read and the SCHEMAID assigned above, in ascending order. The
                // first failure returns NamedHierarchyAssociationFailed.
                foreach (XmlNode fieldIndex in FieldNodeList)
                {
                    if (fieldIndex.SelectSingleNode("ISNAMEDHIERARCHY").InnerText == "TRUE")
                    {
                        UniqueID.Read(ref uid);
                        SchemaID = Convert.ToUInt64(fieldIndex.SelectSingleNode("SCHEMAID").InnerText);
                        NHID = Convert.ToUInt64(fieldIndex.SelectSingleNode("NAMEDHIERARCHYID").InnerText);
                        ObjectManager.NamedHierarchy.AssoFieldNamedHierarchy objAssoFieldNamedHierarchy = new ObjectManager.NamedHierarchy.AssoFieldNamedHierarchy(OMDataManager);
                        objOMError = objAssoFieldNamedHierarchy.Create(uid, NHID, SchemaID, "ASC");
                        if (objOMError != null)
                        {
                            omerr = new OMError(OMErrorCodes.NamedHierarchyAssociationFailed, "NamedHierarchy Association Failed in ODS", OMErrorObjectType.ObjectTypeHandler, "AssoFieldNamedHierarchy", objOMError.ErrorType, null, objOMError.ErrorXML);
                            return omerr;
                        }
                    }
                }
                // The caller's XML is replaced with the ODS definition only on this path; after an
                // exception it still holds the MOM definition.
                InputXML = xmlDoc.OuterXml;
                return omerr;
            }
            catch (Exception exp)
            {
                omerr = new OMError(OMErrorCodes.InternalServerError, "Error in Executing Operation", OMErrorObjectType.ObjectType, "ObjectManagerODSClass", OMErrorType.SystemError, exp, null);
                return omerr;
            }
        }

        /// <summary>
        /// This method prepares the XML for the field which will store the Primary Key of the facet in the ODS database.
        /// </summary>
        /// <param name="PrimaryFieldNumber">A number which will be appended with the string "FIELD" prefix to fromate the Primary Key Name.</param>
        /// <param name="strObjectTypeID">This is the Primary Key of the Facet.</param>
        /// <param name="DisplayOrder">The number of fields before the new field; the new field gets the next display order.</param>
        /// <param name="strTableName">This contains the name of the table for the facet.</param>
        /// <returns>This method returns the XML for the field column into a string.</returns>
        private string PrepareTEPrimaryFieldNode(bool addNewField, int PrimaryFieldNumber, string strObjectTypeID, int DisplayOrder, string strTableName, string strObjectType, string ForignKeyFieldNameForODS)
        {
            StringBuilder strBuilder = null;
            UInt64 PrimaryFldID = 0;
            // Same fallback as the callers use: PrimaryFieldNumber 3 gives "FIELD4".
            if (string.IsNullOrEmpty(ForignKeyFieldNameForODS))
            {
                ForignKeyFieldNameForODS = "FIELD" + (PrimaryFieldNumber + 1).ToString();
            }
            // The field XML is built only when a new id is obtained; that id becomes the field's
            // SCHEMAID.
            if (ALCommon.GenerateUniqueID(ref PrimaryFldID))
            {
                strBuilder = new StringBuilder(16);
                // true marks the field OperationType='NEW', which UpdateTable uses to add the
                // column to an existing table. CreateTable passes false because there the column
                // is part of CREATE TABLE.
                if (addNewField)
                {
                    strBuilder.Append("<FIELD OperationType='NEW'>");
                }
                else
                {
                    strBuilder.Append("<FIELD>");
                }
                // The column is an 8-byte INTEGER that is not key, mandatory or searchable, and
                // its display name is its own name. DISPLAYORDER is DisplayOrder + 1, so 5 gives
                // 6. Whitespace inside the verbatim string becomes text between elements, which
                // element lookups ignore.
                strBuilder.AppendFormat(@"<SCHEMAID>{0}</SCHEMAID>
			                                    <TABLENAME>{1}</TABLENAME>
			                                    <OBJECTTYPEID>{2}</OBJECTTYPEID>
			                                    <OBJECTTYPE>{3}</OBJECTTYPE>
			                                    <FIELDNAME>{4}</FIELDNAME>
			                                    <FIELDTYPE>INTEGER</FIELDTYPE>
			                                    <FIELDSIZE>8</FIELDSIZE>
			                                    <ISPRIMARYKEY>FALSE</ISPRIMARYKEY>
			                                    <ISMANDATORY>FALSE</ISMANDATORY>
			                                    <ISSEARCHFIELD>FALSE</ISSEARCHFIELD>
			                                    <ISNAMEDHIERARCHY>FALSE</ISNAMEDHIERARCHY>
			                                    <FIELDUITYPE>EDITBOX</FIELDUITYPE>
			                                    <DISPLAYNAME>{4}</DISPLAYNAME>
			                                    <DISPLAYORDER>{5}</DISPLAYORDER>
			                                    <DEFAULTVALUE/>			                                    
		                                    </FIELD>", PrimaryFldID.ToString(), strTableName, strObjectTypeID, strObjectType, ForignKeyFieldNameForODS, DisplayOrder + 1);
            }


            return strBuilder.ToString();
        }

        /// <summary>
        /// This method associates a type with its container type.
        /// </summary>
        /// <param name="InputXML">This parameter contains input XML.</param>
        /// <param name="TypeID">This parameter contains the type reference number.</param>
        /// <param name="strTypeName">This parameter contains the name of the facet/entity 
        /// to be associated with the container type.</param>
        /// <param name="ContainerTypeName">This parameter returns the name of the container type.</param>
        /// <param name="ContainerTypeXML">This parameter returns the XML of the container type.</param>
        /// <returns>If this function fails then the return 
        /// type will be OMError Class which contains 
        /// all the details about the error occurred inside the funcation otherwise it will be NULL.</returns>
        private OMError AssociateRelationship(string InputXML, string TypeID, string strTypeName, out string ContainerTypeName, out string ContainerTypeXML, out string NewRelXML)
        {
            OMError omerr = null;
            string ODSObjectTypeName = null;
            string TypeXML = null;
            string strRelationshipDisplayName = null;
            string RelationType = null;
            string RelationshipNodeName = null;
            string ObjectType = null;
            XmlDocument doc = null;
            XPathDocument XpathDoc = null;
            XPathNavigator xpNav = null;
            XPathNodeIterator xpIter = null;
            UInt64 RelationshipTypeID = 0;
            FacetType ftODS = null;
            EntityType etODS = null;
            XmlNode ODSRelationshipForNode = null;
            ContainerTypeName = string.Empty;
            ContainerTypeXML = string.Empty;
            NewRelXML = string.Empty;

            try
            {
                doc = new XmlDocument();
                doc.LoadXml(InputXML);
                // RelationType first holds the MOM container's type id. After the ODS container is
                // read, it is replaced with that container's TYPEID, which becomes the new
                // relationship's CONTAINERTYPEID.
                RelationType = doc.CreateNavigator().SelectSingleNode("RELATIONSHIPTYPE/CONTAINERTYPEID").Value;
                ObjectType = doc.CreateNavigator().SelectSingleNode("RELATIONSHIPTYPE/CONTAINERTYPE").Value;
                // Reads the MOM container's definition. Its TYPENAME keys the config lookups, and
                // the definition is returned through ContainerTypeXML.
                if (ObjectType == "ENTITY")
                {
                    etODS = new EntityType(UserID, CurrentLanguage, TenantName, OMDataManager);
                    omerr = etODS.Read(Convert.ToUInt64(RelationType), ref TypeXML);
                    etODS = null;
                }
                else if (ObjectType == "FACET")
                {
                    ftODS = new FacetType(UserID, CurrentLanguage, TenantName, OMDataManager);
                    omerr = ftODS.Read(Convert.ToUInt64(RelationType), ref TypeXML);
                    ftODS = null;
                }
                if (omerr != null)
                {
                    return omerr;
                }
                if (omerr == null)
                {
                    ContainerTypeName = ALCommon.GetInnerValue(ref TypeXML, "<TYPENAME>", "</TYPENAME>");
                    ContainerTypeXML = TypeXML;
                    // The config is read from the file here, not from text the caller may be
                    // editing.
                    XpathDoc = new XPathDocument(ODSConfigXMLPath);
                    if (XpathDoc != null)
                    {
                        xpNav = XpathDoc.CreateNavigator();                        
                        // Entity containers are looked up under TargetMOMObjectsForODS, whose
                        // MOMObject may list several ODSObject children. The ODS name comes from
                        // the first child, and IsMultipleRelations TRUE makes every child produce
                        // its own relationship below. Facet containers are looked up under
                        // RelatedMOMObjectsForODS by MOMObjectTypeName.
                        if (ObjectType.ToUpper() == "ENTITY")
                        {
                            XPathNavigator xpTemp = xpNav.SelectSingleNode("ODSMOMSchemaConfiguration/TargetMOMObjectsForODS/MOMObject[@MOMObjectTypeName='" + ContainerTypeName + "']");
                            if (xpTemp != null)
                            {
                                ODSObjectTypeName = xpTemp.SelectSingleNode("ODSObject").GetAttribute("ODSObjectTypeName", "");
                                if (xpTemp.GetAttribute("IsMultipleRelations", "").ToUpper() == "TRUE")
                                {
                                    xpIter = xpTemp.Select("ODSObject");
                                }
                            }
                        }
                        else
                        {
                            XPathNavigator xpTemp = xpNav.SelectSingleNode("ODSMOMSchemaConfiguration/RelatedMOMObjectsForODS/ODSObject[@MOMObjectTypeName='" + ContainerTypeName + "']");
                            if (xpTemp != null)
                            {
                                ODSObjectTypeName = xpTemp.GetAttribute("ODSObjectTypeName", "");
                            }
                        }
                    }
                    // A container with no ODS counterpart cannot be linked, so a UserWarning is
                    // returned and no relationship row is written.
                    if (string.IsNullOrEmpty(ODSObjectTypeName))
                    {
                        omerr = new OMError(OMErrorCodes.ODSConfigNodeNotFound, "ODS Object for MOM Object: " + ContainerTypeName + "not found.", OMErrorObjectType.ObjectManager, ContainerTypeName, OMErrorType.UserWarning, null, null);
                        return omerr;
                    }
                    // The ODS container is read by name only to obtain its TYPEID.
                    if (ObjectType == "ENTITY")
                    {
                        etODS = new EntityType(UserID, CurrentLanguage, TenantName, OMDataManager);
                        omerr = etODS.Read(ODSObjectTypeName, ref TypeXML);
                    }
                    else if (ObjectType == "FACET")
                    {
                        ftODS = new FacetType(UserID, CurrentLanguage, TenantName, OMDataManager);
                        omerr = ftODS.Read(ODSObjectTypeName, ref TypeXML);
                    }
                    if (omerr != null)
                    { 
                         return omerr;
                    }
                    if (omerr == null)
                    {
                        RelationType = ALCommon.GetInnerValue(ref TypeXML, "<TYPEID>", "</TYPEID>");
                    }
                }
                // The request's RELATIONSHIPNAME is kept in strRelationshipDisplayName and
                // RELATIONSHIPDISPLAYNAME in RelationshipNodeName. Both serve as bases on every
                // pass below, because the document itself is overwritten.
                strRelationshipDisplayName = doc.SelectSingleNode("RELATIONSHIPTYPE/RELATIONSHIPNAME").InnerXml;
                RelationshipNodeName = doc.SelectSingleNode("RELATIONSHIPTYPE/RELATIONSHIPDISPLAYNAME").InnerText;
                // Multiple relations: the same document is rewritten once per ODSObject child,
                // with the new ODS type as contained type, the ODS container, a suffixed name and
                // a new id, and then inserted. With name "OrderLines", display "Order Lines" and
                // ODSRelationshipFor "Billing", the row is "ODS_OrderLines_Billing", displayed as
                // "Order Lines Billing".
                if (xpIter != null)
                {
                    while (xpIter.MoveNext())
                    {
                        doc.SelectSingleNode("RELATIONSHIPTYPE/CONTAINSTYPEID").InnerXml = TypeID;
                        doc.SelectSingleNode("RELATIONSHIPTYPE/CONTAINERTYPEID").InnerXml = RelationType;
                        doc.SelectSingleNode("RELATIONSHIPTYPE/RELATIONSHIPNAME").InnerXml = ("ODS_" + strRelationshipDisplayName + "_" + xpIter.Current.GetAttribute("ODSRelationshipFor", ""));
                        doc.SelectSingleNode("RELATIONSHIPTYPE/RELATIONSHIPDISPLAYNAME").InnerText = (RelationshipNodeName + " " + xpIter.Current.GetAttribute("ODSRelationshipFor", ""));                        
                        if (ALCommon.GenerateUniqueID(ref RelationshipTypeID))
                        {
                            doc.SelectSingleNode("RELATIONSHIPTYPE/RELATIONSHIPTYPEID").InnerXml = RelationshipTypeID.ToString();
                        }
                        // The first failing insert returns; rows already inserted for earlier
                        // children remain.
                        omerr = CreateRecord("ALOM_RELATIONSHIPTYPES", doc.OuterXml);
                        if (omerr != null)
                        {
                            return omerr;
                        }
                        // ODSRELATIONSHIPFOR is added after the insert, so the stored row is built
                        // without it. The returned XML carries it for PrepareODSFieldXML, which
                        // writes it as the Field's ODSRelationshipFor attribute.
                        ODSRelationshipForNode = doc.SelectSingleNode("RELATIONSHIPTYPE/ODSRELATIONSHIPFOR");
                        if (ODSRelationshipForNode == null)
                        {
                            ODSRelationshipForNode = doc.CreateElement("ODSRELATIONSHIPFOR");
                            doc.SelectSingleNode("RELATIONSHIPTYPE").AppendChild(ODSRelationshipForNode);
                        }
                        ODSRelationshipForNode.InnerText = xpIter.Current.GetAttribute("ODSRelationshipFor", "");
                        // NewRelXML is a concatenation of RELATIONSHIPTYPE elements with no root
                        // element; the caller wraps it in RELATIONSHIPCOLLECTION.
                        NewRelXML = NewRelXML + doc.OuterXml;                        
                    }
                }
                else
                {
                    // Single relation: the row is named "ODS_" plus the MOM relationship name,
                    // e.g. "ODS_OrderLines", which is the form that GetTargetPrimaryKeyName is
                    // asked for during disassociation. An insert error is returned with NewRelXML
                    // already set.
                    doc.SelectSingleNode("RELATIONSHIPTYPE/CONTAINSTYPEID").InnerXml = TypeID;
                    doc.SelectSingleNode("RELATIONSHIPTYPE/CONTAINERTYPEID").InnerXml = RelationType;
                    doc.SelectSingleNode("RELATIONSHIPTYPE/RELATIONSHIPNAME").InnerXml = "ODS_" + strRelationshipDisplayName;                    
                    if (ALCommon.GenerateUniqueID(ref RelationshipTypeID))
                    {
                        doc.SelectSingleNode("RELATIONSHIPTYPE/RELATIONSHIPTYPEID").InnerXml = RelationshipTypeID.ToString();
                    }
                    omerr = CreateRecord("ALOM_RELATIONSHIPTYPES", doc.OuterXml);
                    NewRelXML = doc.OuterXml;
                }
                return omerr;
            }
            catch (Exception exp)
            {
                omerr = new OMError(OMErrorCodes.AssociationCreationFailed, "Association Creation Failed", OMErrorObjectType.Association,"ObjectManagerODSClass",OMErrorType.SystemError,exp,null);
                return omerr;
            }
        }

        /// <summary>
        /// This method adds an entry in the ENTITYTYPE or FACETTYPE table for EntityType or FacetType respectively.
        /// </summary>
        /// <param name="TypeXML">This parameter contains the ODS Xml</param>
        /// <param name="TableName">This parameter contains the name of the table for the 
        /// Entity/Facet type</param>
        /// <param name="ObjectType">This parameter contains the name of the object (ENTITY/FACET).</param>
        /// <param name="TypeName">This parameter contains the name of the type.</param>
        /// <returns>If this function fails then the return type will be OMError 
        /// Class which contains all the details about the error occurred inside the funcation otherwise it will be NULL.</returns>
        private OMError AddObjectTypeEntry(string TypeXML, string TableName, string ObjectType, string TypeName)
        {
            OMError omError = null;
            XmlDocument xmldoc = null;
            XmlDocument InsertStatement = null;
            XmlDocument FacetTypeInsertStatement = null;
            string strQuery = null;
            XmlNode xnode;
            EntityType objET;
            FacetType objFT;
            try
            {
                xmldoc = new XmlDocument();
                xmldoc.LoadXml(TypeXML);
                // The TYPE element is handed to generateEntityTypeXML or generateFacetTypeXML,
                // which fill the insert document.
                xnode = xmldoc.SelectSingleNode("TYPE");
                switch (ObjectType.ToUpper())
                {
                    case "ENTITY":
                        objET = new EntityType(UserID, CurrentLanguage, TenantName, OMDataManager);
                        // A type with the same name already registered stops the insert with a
                        // UserWarning. Callers pass the ODS name, so this checks for an earlier
                        // ODS type of that name.
                        if (objET.isEntityTypeExists(TypeName))
                        {
                            omError = new OMError(OMErrorCodes.EntityTypeCreationFailed, "EntityType Already Exists", OMErrorObjectType.EntityType, "EntityType", OMErrorType.UserWarning, null, null);
                            return omError;
                        }
                        else
                        {
                            objET.generateEntityTypeXML(xnode, TableName, ref InsertStatement);
                            // Prepare and execute failures are both replaced by a generic
                            // EntityTypeCreationFailed, without the inner error or exception.
                            omError = OMDataManager.DataProvider.PrepareInsertQuery("ALOM_ENTITYTYPE", InsertStatement.InnerXml, out strQuery);
                            if (omError == null)
                            {
                                omError = OMDataManager.DataProvider.Execute(strQuery);
                                if (omError != null)
                                {
                                    omError = new OMError(OMErrorCodes.EntityTypeCreationFailed, "Entity Type Creation Failed", OMErrorObjectType.EntityType, "EntityTypeCreation", OMErrorType.UserWarning, null, null);
                                }
                            }
                            else
                            {
                                omError = new OMError(OMErrorCodes.EntityTypeCreationFailed, "Entity Type Creation Failed", OMErrorObjectType.EntityType, "EntityTypeCreation", OMErrorType.UserWarning, null, null);
                            }
                        }
                        break;
                    // The facet branch mirrors the entity branch, against ALOM_FACETTYPE.
                    case "FACET":
                        objFT = new FacetType(UserID, CurrentLanguage, TenantName, OMDataManager);
                        if (objFT.isFacetTypeExists(TypeName))
                        {
                            omError = new OMError(OMErrorCodes.FacetTypeCreationFailed, "FacetType Already Exists", OMErrorObjectType.FacetType, "FacetType", OMErrorType.UserWarning, null, null);
                            return omError;
                        }
                        else
                        {
                            objFT.generateFacetTypeXML(xnode, TableName, ref FacetTypeInsertStatement);
                            omError = OMDataManager.DataProvider.PrepareInsertQuery("ALOM_FACETTYPE", FacetTypeInsertStatement.InnerXml, out strQuery);
                            if (omError == null)
                            {
                                omError = OMDataManager.DataProvider.Execute(strQuery);
                                if (omError != null)
                                {
                                    omError = new OMError(OMErrorCodes.FacetTypeCreationFailed, "Facet Type Creation Failed", OMErrorObjectType.FacetType, "FacetTypeCreation", OMErrorType.UserWarning, null, null);
                                }
                            }
                            else
                            {
                                omError = new OMError(OMErrorCodes.FacetTypeCreationFailed, "Facet Type Creation Failed", OMErrorObjectType.FacetType, "FacetTypeCreation", OMErrorType.UserWarning, null, null);
                            }

                        }
                        break;

                }
                // An ObjectType other than ENTITY or FACET matches no case and returns null
                // without inserting anything.
                return omError;
            }
            catch (Exception exp)
            {
                omError = new OMError(OMErrorCodes.FacetTypeCreationFailed, "Object Type Creation Failed", OMErrorObjectType.FacetType, "ObjectManagerClass", OMErrorType.SystemError, exp, null);
                return omError;
            }

        }

        /// <summary>
        /// This method adds the schema entries of the fields of the newly created ODS Type in the schema table.
        /// </summary>
        /// <param name="TypeXML">This parameter contains the ODS Xml</param>
        /// <returns>If this function fails then the return type will be OMError Class which contains 
        /// all the details about the error occurred inside the funcation otherwise it will be NULL.</returns>
        private OMError AddSchemaEntry(string TypeXML)
        {
            OMError omerror = null;
            XmlDocument xmldoc = null;
            XmlNode xnode = null;
            XmlNodeList schemaNodeList = null;
            XmlNode OutputXNode = null;
            String strError = null;
            FacetType objFT;
            try
            {
                // A FacetType builds the schema row for entity and facet fields alike.
                objFT = new FacetType(UserID, CurrentLanguage, TenantName, OMDataManager);
                xmldoc = new XmlDocument();
                xmldoc.LoadXml(TypeXML);
                xnode = xmldoc.SelectSingleNode("TYPE/FIELDCOLLECTION");
                schemaNodeList = xnode.SelectNodes("FIELD");
                // One ALOM_SCHEMA insert is made per field, in document order. The first failure
                // returns, and rows already inserted stay. An empty collection returns null.
                if (schemaNodeList.Count > 0)
                {
                    foreach (XmlNode schemaIndex in schemaNodeList)
                    {
                        OutputXNode = null;
                        objFT.generateSchemaXML(xmldoc, schemaIndex, ref OutputXNode);
                        // strError holds the prepared INSERT text, not an error.
                        omerror = OMDataManager.DataProvider.PrepareInsertQuery("ALOM_SCHEMA", OutputXNode.OuterXml, out strError);
                        if (omerror == null)
                        {
                            omerror = OMDataManager.DataProvider.Execute(strError);
                            if (omerror == null)
                            {
                                continue;
                            }
                            else
                            {
                                return omerror;
                            }
                        }
                        else
                        {
                            return omerror;
                        }
                    }
                }

                return omerror;
            }
            catch (Exception exp)
            {
                omerror = new OMError(OMErrorCodes.FacetTypeCreationFailed, "Object Type Creation Failed", OMErrorObjectType.FacetType, "ObjectManagerClass", OMErrorType.SystemError, exp, null);
                return omerror;
            }
        }

        /// <summary>
        /// This Method Dis-Associate a type with its container type.
        /// </summary>
        /// <param name="RelationshipName">This parameter contains the name of the created relationship.</param>
        /// <returns>If this function fails then the return 
        /// type will be OMError Class which contains 
        /// all the details about the error occurred inside the funcation otherwise it will be NULL.</returns>
        private OMError DisAssociateRelationship(string RelationshipName)
        {
            OMError omError = null;
            XPathDocument xpDoc = null;
            XPathNavigator xpNav = null;
            string strQuery = null;
            string strOutput = null;
            string ObjectTypeID = null;
            string ObjectType = null;
            string TableName = null;
            try
            {
                // The RELATIONSHIPNAME condition is stored in the ODS-side provider because
                // ReadRecord builds its WHERE clause from OMODSDataManager and clears it
                // afterwards.
                omError = OMODSDataManager.DataProvider.AddClause("RELATIONSHIPNAME", OMFieldDataType.Text, OMOperator.Equals, RelationshipName, OMConjunction.And);
                if (omError == null)
                {
                    // ReadRecord returns at most one row, as a RELATIONSHIPTYPE element. An empty
                    // result skips all deletion and returns null.
                    omError = ReadRecord("RELATIONSHIPTYPE", "ALOM_RELATIONSHIPTYPES", null, ref strQuery);
                    if ((omError == null) && (!string.IsNullOrEmpty(strQuery)))
                    {
                        xpDoc = new XPathDocument(new System.IO.StringReader(strQuery));
                        xpNav = xpDoc.CreateNavigator();
                        ObjectTypeID = xpNav.SelectSingleNode("RELATIONSHIPTYPE/CONTAINSTYPEID").Value;
                        ObjectType = xpNav.SelectSingleNode("RELATIONSHIPTYPE/CONTAINSTYPE").Value;
                        // The contained type's table name comes from its ALOM_ENTITYTYPE or
                        // ALOM_FACETTYPE row, selected by a condition stored in the MOM-side
                        // provider and read through that provider's own ReadRecord.
                        if (ObjectType == "ENTITY")
                        {
                            omError = OMDataManager.DataProvider.AddClause("ENTITYTYPEID", OMFieldDataType.Integer, OMOperator.Equals, ObjectTypeID, OMConjunction.And);
                            if (omError == null)
                            {
                                omError = OMDataManager.DataProvider.ReadRecord("ENTITYTYPE", "ALOM_ENTITYTYPE", null, ref strOutput);
                                if ((omError == null) && (!string.IsNullOrEmpty(strQuery)))
                                {
                                    xpDoc = new XPathDocument(new System.IO.StringReader(strOutput));
                                    xpNav = xpDoc.CreateNavigator();
                                    TableName = xpNav.SelectSingleNode("ENTITYTYPE/TABLENAME").Value;
                                }
                            }
                        }
                        else
                        {
                            omError = OMDataManager.DataProvider.AddClause("FACETTYPEID", OMFieldDataType.Integer, OMOperator.Equals, ObjectTypeID, OMConjunction.And);
                            if (omError == null)
                            {
                                omError = OMDataManager.DataProvider.ReadRecord("FACETTYPE", "ALOM_FACETTYPE", null, ref strOutput);
                                if ((omError == null) && (!string.IsNullOrEmpty(strQuery)))
                                {
                                    xpDoc = new XPathDocument(new System.IO.StringReader(strOutput));
                                    xpNav = xpDoc.CreateNavigator();
                                    TableName = xpNav.SelectSingleNode("FACETTYPE/TABLENAME").Value;
                                }
                            }
                        }
                        // The condition is set again because ReadRecord cleared it. DeleteRecord
                        // then removes the relationship row on the ODS side, and only after that
                        // is the table dropped, under the static Lock.
                        if (omError == null)
                        {
                            omError = OMODSDataManager.DataProvider.AddClause("RELATIONSHIPNAME", OMFieldDataType.Text, OMOperator.Equals, RelationshipName, OMConjunction.And);
                            if (omError == null)
                            {
                                omError = DeleteRecord("ALOM_RELATIONSHIPTYPES");
                                if (omError == null)
                                {
                                    lock (Lock)
                                    {
                                        omError = DropTable(TableName);
                                    } 
                                }
                            }
                        }

                    }

                }
                return omError;
            }
            catch (Exception exp)
            {
                omError = new OMError(OMErrorCodes.AssociationCreationFailed, "Association Creation Failed", OMErrorObjectType.Association, "ObjectManagerODSClass", OMErrorType.SystemError, exp, null);
                return omError;
            }
        }

        /// <summary>
        /// This method creates a record in the specified database table.
        /// </summary>
        /// <param name="TableName">This parameter contains the name of the table where a record is to inserted.</param>
        /// <param name="InputXML">This parameter contains the XML of the insertable record.</param>
        /// <returns>If this function fails then the return 
        /// type will be OMError Class which contains 
        /// all the details about the error occurred inside the funcation otherwise it will be NULL.</returns>
        public OMError CreateRecord(string TableName, string InputXML)
        {
            OMError omError = null;
            StringBuilder strBuilder = null;
            Hashtable Fieldinfo;
            string strColumns = "";
            string strValues = "";
            string strLogicalOperator = "";
            XmlDocument doc = null;
            XmlElement RootElement = null;
            string type;
            StringBuilder strDtTime;
            string fieldSize;
            XmlNode xDay;
            XmlNode xMonth;
            XmlNode xYear;
            XmlNode xTimeHour;
            XmlNode xTimeMinute;
            XmlNode xTimeSecond;
            XmlNode CurrencyValue;
            XmlNode CurrencyAmountValue;
            FieldInformation fieldInfo = new FieldInformation();
            string PrimaryKeyName;
            string EntityTypeName;
            UInt64 TypeId;
            string Utilities;

            try
            {
                // The table's schema supplies its key name and a Hashtable of FieldInformation
                // keyed by column name. Only child elements whose trimmed names are keys in it are
                // inserted.
                omError = OMDataManager.DataProvider.GetObjectTypeSchemaDetails(TableName, out PrimaryKeyName, out TypeId, out EntityTypeName, out Utilities, out Fieldinfo);
                if (omError != null)
                {
                    return omError;
                }
                strColumns = "";
                strValues = "";
                strLogicalOperator = "";
                fieldInfo = new FieldInformation();
                doc = new XmlDocument();
                // A null XmlResolver keeps LoadXml from fetching any external resource named in
                // the input.
                doc.XmlResolver = null;
                doc.LoadXml(InputXML);
                RootElement = doc.DocumentElement;
                UInt64 val = 0;
                if (PrimaryKeyName != null)
                {
                    if (PrimaryKeyName.Length > 0)
                    {
                        if (RootElement.SelectSingleNode(PrimaryKeyName) != null)
                        {
                            val = Convert.ToUInt64(RootElement.SelectSingleNode(PrimaryKeyName).InnerText);
                        }
                        else if (RootElement.SelectSingleNode(PrimaryKeyName.ToUpper()) != null)
                        {
                            val = Convert.ToUInt64(RootElement.SelectSingleNode(PrimaryKeyName.ToUpper()).InnerText);
                        }
                    }
                }
                strBuilder = new StringBuilder();
                //Iterate on the list of Fields to read dynamically.
                strBuilder.AppendFormat("INSERT INTO {0} (", TableName.ToUpper());
                // The cast requires every child of the root to be an element. A comment or text
                // child throws InvalidCastException, which the catch returns as
                // RecordCreationFailed.
                foreach (XmlElement element in RootElement.ChildNodes)
                {
                    if (Fieldinfo.ContainsKey(element.Name.Trim()))
                    {
                        fieldInfo = (FieldInformation)(Fieldinfo[element.Name.Trim()]);
                        type = fieldInfo.FieldType;

                        // XML, BINDER and FILE columns are skipped entirely: no column and no
                        // value are written.
                        if (type.ToUpper() != "XML" && type.ToUpper() != "BINDER" && type.ToUpper() != "FILE")
                        {
                            // A CURRENCY field becomes two columns, which are appended in its own
                            // case below.
                            if (type.ToUpper() != "CURRENCY")
                            {
                                strBuilder.AppendFormat("{0} {1}", strLogicalOperator, element.Name.ToUpper());
                            }
                            fieldSize = fieldInfo.FieldSize;

                            switch (type.ToUpper())
                            {
                                case "STRING":
                                    if ((element.InnerText != null) && (element.InnerText != ""))
                                    {
                                        // Strings are cut to the schema's FieldSize before quotes
                                        // are escaped, and written as N'...' literals; an empty
                                        // value becomes ''. FieldSize must parse as an int, or the
                                        // FormatException ends in the catch.
                                        strValues += strLogicalOperator + "N'" + OMDataManager.DataProvider.ReplaceSingleQuote(OMDataManager.DataProvider.TruncateData(element.InnerText, Convert.ToInt32(fieldSize))) + "' ";
                                    }
                                    else
                                    {
                                        strValues += strLogicalOperator + "'' ";
                                    }
                                    break;
                                // XMLTEXT uses InnerXml, so child markup is stored as text instead
                                // of only its character content.
                                case "XMLTEXT":
                                    if ((element.InnerXml != null) && (element.InnerXml != ""))
                                    {                                        
                                        strValues += strLogicalOperator + "N'" + OMDataManager.DataProvider.ReplaceSingleQuote(OMDataManager.DataProvider.TruncateData(element.InnerXml, Convert.ToInt32(fieldSize))) + "' ";
                                    }
                                    else
                                    {
                                        strValues += strLogicalOperator + "'' ";
                                    }
                                    break;
                                case "BIGINT":
                                case "INTEGER":
                                    if ((element.InnerText != null) && (element.InnerText != ""))
                                    {
                                        // Numbers go into the statement unquoted, so
                                        // ValidateNumericValue rejects anything that does not
                                        // parse. The FormatException ends in the catch, and
                                        // nothing is executed. Empty values become NULL.
                                        strValues += strLogicalOperator + ValidateNumericValue(element.InnerText) + " ";

                                    }
                                    else
                                    {
                                        strValues += strLogicalOperator + "NULL ";
                                    }
                                    break;
                                case "BOOLEAN":
                                    if ((element.InnerText != null) && (element.InnerText != ""))
                                    {
                                        // Booleans are written as quoted text, and an empty value
                                        // as NULL.
                                        strValues += strLogicalOperator + "N'" + OMDataManager.DataProvider.ReplaceSingleQuote(element.InnerText) + "' ";
                                    }
                                    else
                                    {
                                        strValues += strLogicalOperator + "NULL ";
                                    }
                                    break;
                                case "FLOAT":
                                case "DECIMAL":
                                    if ((element.InnerText != null) && (element.InnerText != ""))
                                    {
                                        strValues += strLogicalOperator + ValidateNumericValue(element.InnerText) + " ";
                                    }
                                    else
                                    {
                                        strValues += strLogicalOperator + "NULL ";
                                    }
                                    break;
                                case "DATETIME":
                                    xDay = element.SelectSingleNode("DAY");
                                    xMonth = element.SelectSingleNode("MONTH");
                                    xYear = element.SelectSingleNode("YEAR");
                                    xTimeHour = element.SelectSingleNode("HOUR");
                                    xTimeMinute = element.SelectSingleNode("MINUTE");
                                    xTimeSecond = element.SelectSingleNode("SECOND");
                                    strDtTime = new StringBuilder();
                                    // MONTH, DAY and YEAR must all be present. The value is
                                    // "M/D/Y", or "M/D/Y H:MI:S" when HOUR, MINUTE and SECOND are
                                    // also present, and ConvertDate turns it into the provider's
                                    // date expression. If any of the three date parts is empty,
                                    // the value is null.
                                    if (xMonth != null && xDay != null && xYear != null)
                                    {
                                        if (xTimeHour != null && xTimeMinute != null && xTimeSecond != null)
                                            strDtTime.AppendFormat("{0}/{1}/{2} {3}:{4}:{5}", xMonth.InnerText, xDay.InnerText, xYear.InnerText, xTimeHour.InnerText, xTimeMinute.InnerText, xTimeSecond.InnerText);
                                        else
                                            strDtTime.AppendFormat("{0}/{1}/{2}", xMonth.InnerText, xDay.InnerText, xYear.InnerText);

                                        if (xMonth.InnerText != null && xMonth.InnerText != "" && xDay.InnerText != null && xDay.InnerText != "" && xYear.InnerText != null && xYear.InnerText != "")
                                        {
                                            // Each present part must be numeric before the text is
                                            // placed in the statement.
                                            ValidateDateTimeParts(xMonth, xDay, xYear, xTimeHour, xTimeMinute, xTimeSecond);
                                            strValues += strLogicalOperator + OMDataManager.DataProvider.ConvertDate(strDtTime.ToString()) + " ";
                                        }
                                        else
                                        {
                                            strValues += strLogicalOperator + "null ";
                                        }
                                        strDtTime.Remove(0, strDtTime.Length);
                                    }
                                    else
                                    {
                                        // Missing date elements also give a null value, with no
                                        // trailing space.
                                        strValues += strLogicalOperator + "null";
                                    }
                                    break;
                                case "CURRENCY":
                                    CurrencyValue = element.SelectSingleNode("CURRENCY");
                                    CurrencyAmountValue = element.SelectSingleNode("AMOUNT");
                                    
                                    // The columns are NAME_C and NAME_A. An empty currency code is
                                    // written as the quoted text N'NULL', while an empty or
                                    // missing amount becomes an unquoted NULL; a missing CURRENCY
                                    // element writes N'NULL' and NULL.
                                    strBuilder.AppendFormat("{0} {1}_C , {2}_A",strLogicalOperator, element.Name.ToUpper(),element.Name.ToUpper());
                                    if (CurrencyValue != null && CurrencyAmountValue != null)
                                    {
                                        strValues += string.Format("{0}N'{1}',{2}", strLogicalOperator, (CurrencyValue.InnerText == "" ? "NULL" : OMDataManager.DataProvider.ReplaceSingleQuote(CurrencyValue.InnerText)), (CurrencyAmountValue.InnerText == "" ? "NULL" : ValidateNumericValue(CurrencyAmountValue.InnerText)));
                                    }
                                    else if (CurrencyValue != null && CurrencyAmountValue == null)
                                    {
                                        strValues += string.Format("{0}N'{1}',{2}", strLogicalOperator, (CurrencyValue.InnerText == "" ? "NULL" : OMDataManager.DataProvider.ReplaceSingleQuote(CurrencyValue.InnerText)), "NULL");
                                    }
                                    else
                                    {
                                        strValues += string.Format("{0}N'{1}',{2}", strLogicalOperator, "NULL", "NULL");
                                    }
                                    break;
                                case "TEXT":
                                    if ((element.InnerText != null) && (element.InnerText != ""))
                                    {
                                        strValues += strLogicalOperator + "N'" + OMDataManager.DataProvider.ReplaceSingleQuote(element.InnerText) + "' ";
                                    }
                                    else
                                    {
                                        strValues += strLogicalOperator + "'' ";
                                    }
                                    break;
                                default:
                                    break;
                            }
                            // Set after each included column, so the next column and value are
                            // separated by a comma.
                            strLogicalOperator = ",";
                        }
                    }
                }
                strBuilder.AppendFormat("{0}) VALUES ({1})", strColumns, strValues);
                // Execution and cache eviction happen under the static Lock. The table is evicted
                // from both providers' caches so that a later cached read does not return stale
                // rows.
                lock (Lock)
                {
                    omError = OMDataManager.DataProvider.Execute(strBuilder.ToString());
                    OMDataManager.DataProvider.RemoveFromCache(TableName);
                    OMODSDataManager.DataProvider.RemoveFromCache(TableName);
                }
            }
            catch (Exception exp)
            {
                omError = new OMError(OMErrorCodes.RecordCreationFailed, exp.Message, OMErrorObjectType.Object, null, OMErrorType.SystemError, exp, null);
            }
            return omError;
        }

        /// <summary>
        /// This method checks that a value is a number before it is written into a query.
        /// </summary>
        /// <param name="Value">The value to be checked.</param>
        /// <returns>The unchanged value if it is a number.</returns>
        private static string ValidateNumericValue(string Value)
        {
            double number;
            // Invariant culture with NumberStyles.Float allows surrounding white space, a leading
            // sign, a decimal point and an exponent. "-1.5e3" passes, while "1,000" and "12 34"
            // throw.
            if (!double.TryParse(Value, NumberStyles.Float, CultureInfo.InvariantCulture, out number))
            {
                throw new FormatException("The value '" + Value + "' is not a valid number.");
            }
            // The original text is returned, not the parsed double, so the statement keeps exactly
            // the digits that were given.
            return Value;
        }

        /// <summary>
        /// This method checks that every given date or time part is a number.
        /// </summary>
        /// <param name="Parts">The date and time parts; missing or empty parts are skipped.</param>
        private static void ValidateDateTimeParts(params XmlNode[] Parts)
        {
            foreach (XmlNode part in Parts)
            {
                // Parts that are null or empty are skipped, so a date without time parts validates
                // only day, month and year.
                if (part != null && !string.IsNullOrEmpty(part.InnerText))
                {
                    ValidateNumericValue(part.InnerText);
                }
            }
        }

        /// <summary>
        /// This method reads one or more records from the specified database table.
        /// </summary>
        /// <param name="TypeName">This parameter contains the name of the name of the type.</param>
        /// <param name="TableName">This parameter contains the name of the table from where the records are to be read.</param>
        /// <param name="FieldListXML">This parameter contains the XML of field list to be read.</param>
        /// <param name="OutputXML">Ref. This parameter contains the output XML</param>
        /// <returns>If this function fails then the return 
        /// type will be OMError Class which contains 
        /// all the details about the error occurred inside the funcation otherwise it will be NULL.</returns>
        public OMError ReadRecord(string TypeName, string TableName, string FieldListXML, ref string OutputXML)
        {
            string Field_Name = "";
            string Field_Value = "";
            string AscDesc = "";
            string LogicalOperator = "";
            XmlNodeList xmlNodeList = null;
            XmlNode xnFieldName = null;
            XmlNode xnSortType = null;
            XmlNode CurrentNode = null;
            XmlNodeList SortOrderNodeList = null;
            XmlElement ChildElement = null;
            int RecordCount = 0;
            StringBuilder strBuilder = null;
            StringBuilder FieldNames = null;
            XmlDocument doc = null;
            OMError cwErr = null;
            StringBuilder SortFieldNames = new StringBuilder();
            XmlNode xDay, xMonth, xYear, xTimeHour, xTimeMinute, xTimeSecond;
            DateTime dtField;
            String FieldDataType = "";
            Boolean cached = false;
            String tablename = null;
            xDay = xMonth = xTimeHour = xTimeMinute = xTimeSecond = xYear = null;
			string FieldName2 = null;

            try
            {
                // cached is forced true, so the cache is consulted whenever CacheManager holds the
                // key, which is TENANT_TABLE in upper case: tenant "t1" and table "alom_schema"
                // give "T1_ALOM_SCHEMA".
                cached = true;
                tablename = TenantName.ToUpper() + "_" + TableName.ToUpper();
                if (cached && CacheManager.IsCached(tablename))
                {
                    // A successful cache read returns at once. A cache error falls through to the
                    // database query.
                    cwErr = OMDataManager.DataProvider.ReadFromCache(false, tablename, TypeName, FieldListXML, out OutputXML);
                    if (cwErr == null)
                        return null;//Pass
                }
                strBuilder = new StringBuilder();
                //Build the Read Query
                if (FieldListXML == "" || FieldListXML == null)
                {
                    // Both query forms use TOP 1, so at most one row is read.
                    strBuilder.AppendFormat("SELECT TOP 1 * FROM {0}", TableName.ToUpper());
                }
                else  //implies Partial Fill is in place
                {
                    // Partial fill: the listed FIELDNAMEs become the select list, upper-cased and
                    // passed through ChangeFieldNameIncaseItIsReserved. FieldNames keeps the same
                    // list for the mandatory-field check.
                    FieldNames = new StringBuilder();
                    doc = new XmlDocument();
                    doc.LoadXml(FieldListXML);
                    strBuilder.AppendFormat("SELECT TOP 1 ");
                    CurrentNode = doc.SelectSingleNode("FIELDCOLLECTION");
                    xmlNodeList = CurrentNode.SelectNodes("FIELD");
                    LogicalOperator = "";
                    //Iterate on the list of Fields to read dynamically.
                    foreach (XmlElement xnTemp in xmlNodeList)
                    {
                        xnFieldName = xnTemp.SelectSingleNode("FIELDNAME");
                        FieldNames.AppendFormat("{0}{1} ", LogicalOperator, OMODSDataManager.DataProvider.ChangeFieldNameIncaseItIsReserved(xnFieldName.InnerText.ToUpper()));
                        strBuilder.AppendFormat("{0}{1} ", LogicalOperator, OMODSDataManager.DataProvider.ChangeFieldNameIncaseItIsReserved(xnFieldName.InnerText.ToUpper()));
                        LogicalOperator = ",";
                    }
                    StringBuilder stbQuery = new StringBuilder();
                    // Mandatory columns of the table, read from ALOM_SCHEMA through the MOM-side
                    // provider, are added when missing from the select list. The check is a
                    // substring search, so a mandatory "ID" is not added when "ORDERID" is already
                    // selected.
                    stbQuery.AppendFormat("Select FIELDNAME FROM ALOM_SCHEMA WHERE TABLENAME ='{0}' AND Upper(ISMANDATORY) = 'TRUE'", OMDataManager.DataProvider.ReplaceSingleQuote(TableName));
                    {
                        try
                        {
                            cwErr = OMDataManager.DataProvider.RetrieveResult(stbQuery.ToString());
                            if (cwErr != null)
                            {
                                // On failure, the MOM-side provider's clause state is cleared
                                // before returning.
                                OMDataManager.DataProvider.m_Clause = "";
                                OMDataManager.DataProvider.m_SortClause = "";
                                OMDataManager.DataProvider.m_ClauseForCache = "";
                                OMDataManager.DataProvider.m_SortClauseForCache = "";
                                return cwErr;//Fail
                            }
                            while (OMDataManager.DataProvider.DataReaderObj.Read())
                            {
                                FieldName2 = OMDataManager.DataProvider.DataReaderObj.GetValue(0).ToString();
                                //Mandatory Fields shuld be included in Query while Partial Fill
                                RecordCount = FieldNames.ToString().IndexOf(FieldName2.ToUpper());
                                if (RecordCount == -1)
                                    strBuilder.AppendFormat("{0}{1} ", LogicalOperator, OMDataManager.DataProvider.ChangeFieldNameIncaseItIsReserved(FieldName2.ToUpper()));
                            }
                        }
                        catch
                        {
                            throw;
                        }
                        finally
                        {
                            // The reader is closed even when the loop throws, so the provider's
                            // next query starts with a free reader.
                            if (OMDataManager.DataProvider.DataReaderObj !=null && !OMDataManager.DataProvider.DataReaderObj.IsClosed)
                            {
                                OMDataManager.DataProvider.DataReaderObj.Close();
                            }
                        }
                    }
                    // Sort fields are taken for SORTORDER 0 up to the number of SORTORDER nodes
                    // minus one. Orders 0 and 1 both apply, but orders 1 and 2 yield only order 1.
                    // SORTTYPE ASCENDING gives ASC and anything else gives DESC.
                    SortOrderNodeList = CurrentNode.SelectNodes("FIELD/SORTORDER");
                    LogicalOperator = "";
                    for (int r = 0; r < SortOrderNodeList.Count; r++)
                    {
                        xmlNodeList = CurrentNode.SelectNodes("FIELD[SORTORDER='" + r + "']");
                        if (xmlNodeList.Count > 0)
                        {
                            xnFieldName = xmlNodeList[0].SelectSingleNode("FIELDNAME");
                            xnSortType = xmlNodeList[0].SelectSingleNode("SORTTYPE");
                            if (xnSortType.InnerXml.ToUpper() == "ASCENDING")
                            {
                                AscDesc = "ASC";
                            }
                            else
                            {
                                AscDesc = "DESC";
                            }
                            SortFieldNames.AppendFormat("{0} {1} {2}", LogicalOperator, OMODSDataManager.DataProvider.ChangeFieldNameIncaseItIsReserved(xnFieldName.InnerXml.ToUpper()), AscDesc);
                            LogicalOperator = ",";
                        }
                    }
                    // FROM follows the trailing space left by the select list.
                    strBuilder.AppendFormat("FROM {0}", TableName.ToUpper());
                }

                // The WHERE clause comes from a condition the caller stored with AddClause on the
                // ODS-side provider.
                if (OMODSDataManager.DataProvider.m_Clause != "" && OMODSDataManager.DataProvider.m_Clause != null)
                {
                    strBuilder.AppendFormat(" WHERE {0}", OMODSDataManager.DataProvider.m_Clause);
                }

                if (SortFieldNames.ToString() != "" && SortFieldNames.ToString() != null)
                {
                    strBuilder.AppendFormat(" ORDER BY {0}", SortFieldNames.ToString());
                }

                try
                {
                    // The query runs on the ODS-side provider; on failure its clause state is
                    // cleared before returning.
                    cwErr = OMODSDataManager.DataProvider.RetrieveResult(strBuilder.ToString());
                    if (cwErr != null)
                    {
                        OMODSDataManager.DataProvider.m_Clause = "";
                        OMODSDataManager.DataProvider.m_SortClause = "";
                        OMODSDataManager.DataProvider.m_ClauseForCache = "";
                        OMODSDataManager.DataProvider.m_SortClauseForCache = "";
                        return cwErr;//Fail
                    }
                    RecordCount = 0;	//Initialize record cout

                    doc = new XmlDocument();
                    // The result is one element named TypeName in upper case, with a child per
                    // column named after the column in upper case.
                    CurrentNode = doc.CreateNode(XmlNodeType.Element, TypeName.ToUpper(), "");
                    doc.AppendChild(CurrentNode);
                    while (OMODSDataManager.DataProvider.DataReaderObj.Read())
                    {
                        for (int j = 0; j < OMODSDataManager.DataProvider.DataReaderObj.FieldCount; j++)
                        {
                            FieldDataType = OMODSDataManager.DataProvider.DataReaderObj.GetFieldType(j).ToString();
                            Field_Name = OMODSDataManager.DataProvider.DataReaderObj.GetName(j);
                            Field_Value = OMODSDataManager.DataProvider.DataReaderObj.GetValue(j).ToString();
                            ChildElement = doc.CreateElement(Field_Name.ToUpper());
                            ChildElement.InnerText = "";
                            if (Field_Value != null && Field_Value != "")
                            {
                                switch (FieldDataType)
                                {
                                    // DateTime values are split into DAY, MONTH and YEAR elements.
                                    // HOUR, MINUTE and SECOND are added only when the hour is not
                                    // 0, so a time of 00:30 yields only the date parts.
                                    case "System.DateTime":
                                        xDay = doc.CreateElement("DAY");
                                        dtField = Convert.ToDateTime(Field_Value);
                                        xDay.InnerText = dtField.Day.ToString();
                                        ChildElement.AppendChild(xDay);
                                        xMonth = doc.CreateElement("MONTH");
                                        xMonth.InnerText = dtField.Month.ToString();
                                        ChildElement.AppendChild(xMonth);
                                        xYear = doc.CreateElement("YEAR");
                                        xYear.InnerText = dtField.Year.ToString();
                                        ChildElement.AppendChild(xYear);
                                        if (dtField.Hour != 0)
                                        {
                                            xTimeHour = doc.CreateElement("HOUR");
                                            xTimeHour.InnerText = dtField.Hour.ToString();
                                            ChildElement.AppendChild(xTimeHour);
                                            xTimeMinute = doc.CreateElement("MINUTE");
                                            xTimeMinute.InnerText = dtField.Minute.ToString();
                                            ChildElement.AppendChild(xTimeMinute);
                                            xTimeSecond = doc.CreateElement("SECOND");
                                            xTimeSecond.InnerText = dtField.Second.ToString();
                                            ChildElement.AppendChild(xTimeSecond);
                                        }
                                        break;
                                    default:
                                        ChildElement.InnerText = Field_Value;
                                        break;
                                }
                            }
                            CurrentNode.AppendChild(ChildElement);
                        }
                        RecordCount += 1;
                    }
                    // When no row is found, OutputXML is null while the method still returns null,
                    // so callers test the output for emptiness.
                    if (RecordCount == 0)
                    {
                        OutputXML = null;
                    }
                    else
                    {
                        OutputXML = CurrentNode.OuterXml;
                    }
                    // The clause state of both providers is cleared after a read, so the next
                    // query on either provider starts without a leftover condition.
                    OMODSDataManager.DataProvider.m_Clause = "";
                    OMODSDataManager.DataProvider.m_SortClause = "";
                    OMODSDataManager.DataProvider.m_ClauseForCache = "";
                    OMODSDataManager.DataProvider.m_SortClauseForCache = "";
                    OMDataManager.DataProvider.m_Clause = "";
                    OMDataManager.DataProvider.m_SortClause = "";
                    OMDataManager.DataProvider.m_ClauseForCache = "";
                    OMDataManager.DataProvider.m_SortClauseForCache = "";
                }
                catch
                {
                    throw;
                }
                finally
                {
                    if (OMODSDataManager.DataProvider.DataReaderObj != null && !OMODSDataManager.DataProvider.DataReaderObj.IsClosed)
                    {
                        OMODSDataManager.DataProvider.DataReaderObj.Close();
                    }
                    if (OMDataManager.DataProvider.DataReaderObj != null && !OMDataManager.DataProvider.DataReaderObj.IsClosed)
                    {
                        OMDataManager.DataProvider.DataReaderObj.Close();
                    }
                }
                return null;
            }
            catch (Exception exp)
            {
                // The same reset is done on failure, followed by a RecordReadingFailed error that
                // carries the exception.
                OMODSDataManager.DataProvider.m_Clause = "";
                OMODSDataManager.DataProvider.m_SortClause = "";
                OMODSDataManager.DataProvider.m_ClauseForCache = "";
                OMODSDataManager.DataProvider.m_SortClauseForCache = "";
                OMDataManager.DataProvider.m_Clause = "";
                OMDataManager.DataProvider.m_SortClause = "";
                OMDataManager.DataProvider.m_ClauseForCache = "";
                OMDataManager.DataProvider.m_SortClauseForCache = "";
                cwErr = new OMError(OMErrorCodes.RecordReadingFailed, exp.Message, OMErrorObjectType.Object, null, OMErrorType.SystemError, exp, null);
                return cwErr;
            }
        }

        /// <summary>
        /// This function deletes one or more records from a database table.
        /// </summary>
        /// <param name="TableName">This parameter contains the name of the table from where the records are to be deleted.</param>
        /// <returns>If this function fails then the return 
        /// type will be OMError Class which contains 
        /// all the details about the error occurred inside the funcation otherwise it will be NULL.</returns>
        public OMError DeleteRecord(string TableName)
        {
            OMError omError = null;
            StringBuilder strBuilder = null;
            long RowsAffected = 0;
            try
            {
                TableName = TableName.ToUpper();
                strBuilder = new StringBuilder();
                //DELETE FROM
                strBuilder.AppendFormat("DELETE FROM {0}", TableName);
                if (OMODSDataManager.DataProvider.m_Clause != "" && OMODSDataManager.DataProvider.m_Clause != null)
                {
                    strBuilder.AppendFormat(" WHERE {0}", OMODSDataManager.DataProvider.m_Clause);
                }
                omError = OMODSDataManager.DataProvider.Execute(strBuilder.ToString(), out RowsAffected);
                // A failure is replaced by a UserWarning without the inner error.
                if (omError != null)
                {
                    omError = new OMError(OMErrorCodes.RecordUpdationFailed, "Error while deletion of records", OMErrorObjectType.Object, null, OMErrorType.UserWarning, null, null);
                }
                // The clause state is cleared and the table is evicted from both caches, whether
                // the delete succeeded or not.
                OMODSDataManager.DataProvider.m_Clause = "";
                OMODSDataManager.DataProvider.m_SortClause = "";
                OMODSDataManager.DataProvider.m_ClauseForCache = "";
                OMODSDataManager.DataProvider.m_SortClauseForCache = "";
                OMDataManager.DataProvider.RemoveFromCache(TableName);
                OMODSDataManager.DataProvider.RemoveFromCache(TableName);
            }
            catch (Exception exp)
            {
                OMODSDataManager.DataProvider.m_Clause = "";
                OMODSDataManager.DataProvider.m_SortClause = "";
                OMODSDataManager.DataProvider.m_ClauseForCache = "";
                OMODSDataManager.DataProvider.m_SortClauseForCache = "";
                omError = new OMError(OMErrorCodes.RecordDeletionFailed, exp.Message, OMErrorObjectType.Object, null, OMErrorType.SystemError, exp, null);
            }
            return omError;
        }

        /// <summary>
        /// This method creates the stored procedures responsibile for populating data in ODS tables.
        /// </summary>
        /// <returns>If this function fails then the return type will be OMError Class which contains 
        /// all the details about the error occurred inside the funcation otherwise it will be NULL.</returns>
        /// <param name="ODSObjectTypeName">This parameter contains ODS Object Type Name</param>
        /// <param name="NewRelationshipsCollectionXML">The XML of all the newly created relationship.</param>
        /// <param name="ODSMOMSchemaConfigurationXML">The ODS XML</param>
        /// <param name="StoredProcedureNamesXML">A collection of all the newly created stored procedures</param>
        private OMError createODSPopulationStoredProcedures(string ODSObjectTypeName, string NewRelationshipsCollectionXML, string ODSMOMSchemaConfigurationXML, out string StoredProcedureNamesXML)
        {
            OMError omError = null;
            XPathDocument ODSMOMSchemaConfigurationXPathDoc = null;
            XPathDocument NewRelXPathDoc = null;
            XPathNodeIterator schemaConfigFieldNameIter = null;
            XPathNavigator ODSMOMSchemaConfigurationXMLNav = null;
            XPathNavigator ODSObjectTypeConfiguration = null;
            XPathNavigator NewRelNav = null;
            XPathNavigator TargetMOMObjects = null;
            XPathNavigator TempNav = null;
            string ODSObjectType = null;
            string MOMObjectTypeName = null;
            string MOMRelationshipName = null;
            string ODSRelationshipName = null;
            string MomRelationshipName = null;
            string strDataPopulationStoredProcedureName = null;
            string strMgrRelationsStoredProcedureName = null;
            string strMOMDatabaseName = null;
            string strODSDatabaseName = null;
            string strCreateStoredProcedureOuterXML = null;
            string strCreateStoredProcedureRelOuterXML = null;
            string MOMObjectsConfigurationXML = null;
            string MetadataXML = null;
            string strMetaDataXML = null;
            string strErrorDetails = null;
            string NewRelationshipNameForODSObject = null;
            string RelationshipsInfoForMOMObjectsXML = null;
            string RelationshipsInfoForODSObjectXML = null;
            string RelationshipsMOMObjectTypeName = null;
            string ProcessedRelationships = null;
            string ProcessedMOMObjects = null;
		 	EntityType etMOM;
            FacetType ftMOM;
            RelationshipType RelationshipTypeObj = null;
            StoredProcedureNamesXML = null;

            try
            {
                strErrorDetails = "Error occurred in ObjectManagerODSClass.createODSPopulationStoredProcedures() for " + ODSObjectTypeName;
                // The config is parsed from the text passed in, which may hold edits not yet saved
                // to the file.
                ODSMOMSchemaConfigurationXPathDoc = new XPathDocument(new System.IO.StringReader(ODSMOMSchemaConfigurationXML));                
                ODSMOMSchemaConfigurationXMLNav = ODSMOMSchemaConfigurationXPathDoc.CreateNavigator();
                // The ODS object must be listed with ObjectType and MOMObjectTypeName attributes,
                // and TargetMOMObjectsForODS must exist; each missing piece returns its own
                // UserWarning.
                ODSObjectTypeConfiguration = ODSMOMSchemaConfigurationXMLNav.SelectSingleNode("ODSMOMSchemaConfiguration/RelatedMOMObjectsForODS/ODSObject[@ODSObjectTypeName='" + ODSObjectTypeName + "']");
                if (ODSObjectTypeConfiguration == null)
                {
                    omError = new OMError(OMErrorCodes.StoredProcedureCreationFailed, "The ODS object type does not present in ODS schema configuration XML.", OMErrorObjectType.ObjectManager, "ODS", OMErrorType.UserWarning, null, strErrorDetails);
                    return omError;
                }
                TargetMOMObjects = ODSMOMSchemaConfigurationXMLNav.SelectSingleNode("ODSMOMSchemaConfiguration/TargetMOMObjectsForODS");
                if (TargetMOMObjects == null)
                {
                    omError = new OMError(OMErrorCodes.StoredProcedureCreationFailed, "The MOM object types are not configured in ODS schema configuration XML.", OMErrorObjectType.ObjectManager, "ODS", OMErrorType.UserWarning, null, strErrorDetails);
                    return omError;
                }                
                ODSObjectType = ODSObjectTypeConfiguration.GetAttribute("ObjectType", "");
                if(string.IsNullOrEmpty(ODSObjectType))
                {
                    omError = new OMError(OMErrorCodes.StoredProcedureCreationFailed, "The type of object does not set in ODS schema configuration XML.", OMErrorObjectType.ObjectManager, "ODS", OMErrorType.UserWarning, null, strErrorDetails);
                    return omError;
                }
                MOMObjectTypeName = ODSObjectTypeConfiguration.GetAttribute("MOMObjectTypeName", "");
                if (string.IsNullOrEmpty(MOMObjectTypeName))
                {
                    omError = new OMError(OMErrorCodes.StoredProcedureCreationFailed, "The MOM object type name does not set for the related ODS object type in ODS schema configuration XML.", OMErrorObjectType.ObjectManager, "ODS", OMErrorType.UserWarning, null, strErrorDetails);
                    return omError;
                }
                // Reads the MOM type that the ODS object mirrors; its definition becomes the
                // metadata the provider builds the procedures from. An ObjectType other than
                // ENTITY or FACET reads nothing.
                switch(ODSObjectType.ToUpper())
                {
                    case "ENTITY":
                        etMOM = new EntityType(UserID,CurrentLanguage,TenantName,OMDataManager);
                        omError = etMOM.Read(MOMObjectTypeName,ref MetadataXML);
                        break;
                    case "FACET":
                        ftMOM = new FacetType(UserID,CurrentLanguage,TenantName,OMDataManager);
                        omError = ftMOM.Read(MOMObjectTypeName,ref MetadataXML);
                        break;
                }
                if (omError != null)
                {
                    // Only SystemError and UserWarning stop the method; errors of any other type
                    // are passed over.
                    if (omError.ErrorType == OMErrorType.SystemError || omError.ErrorType == OMErrorType.UserWarning)
                    {
                        return omError;
                    }
                }
                // Each Field under MOMPrimaryKeyAsODSFields contributes its MOM relationship, its
                // ODS relationship and its MOM object's configuration.
                schemaConfigFieldNameIter = ODSObjectTypeConfiguration.Select("MOMPrimaryKeyAsODSFields/Field");
                RelationshipsInfoForMOMObjectsXML = "<RELATIONSHIPCOLLECTION>";
                RelationshipsInfoForODSObjectXML = "<RELATIONSHIPCOLLECTION>";
                MOMObjectsConfigurationXML = "<MOMOBJECTCONFIGURATION>";
                // Relationships created in this same request come in as XML and are used as they
                // are. Their names are kept so the loop below does not read them again. Only the
                // first node with each attribute is taken.
                if (!string.IsNullOrEmpty(NewRelationshipsCollectionXML))
                {
                    NewRelXPathDoc = new XPathDocument(new System.IO.StringReader(NewRelationshipsCollectionXML));                    
                    NewRelNav = NewRelXPathDoc.CreateNavigator().SelectSingleNode("RELATIONSHIPCOLLECTION/RELATIONSHIPTYPE[@RelationForMOM='True']");
                    if (NewRelNav !=  null)
                    {
                        RelationshipsInfoForMOMObjectsXML = RelationshipsInfoForMOMObjectsXML + NewRelNav.OuterXml;
                        if (NewRelNav.SelectSingleNode("RELATIONSHIPNAME") != null)
                        {
                            MomRelationshipName = NewRelNav.SelectSingleNode("RELATIONSHIPNAME").InnerXml;
                        }
                    }
                    NewRelNav = NewRelXPathDoc.CreateNavigator().SelectSingleNode("RELATIONSHIPCOLLECTION/RELATIONSHIPTYPE[@RelationForODS='True']");
                    if (NewRelNav !=  null)
                    {
                        RelationshipsInfoForODSObjectXML = RelationshipsInfoForODSObjectXML + NewRelNav.OuterXml;
                        if (NewRelNav.SelectSingleNode("RELATIONSHIPNAME") != null)
                        {
                            NewRelationshipNameForODSObject = NewRelNav.SelectSingleNode("RELATIONSHIPNAME").InnerXml;
                        }
                    }
                }
                ProcessedRelationships = "";
                ProcessedMOMObjects = "";
                RelationshipTypeObj = new RelationshipType(UserID,CurrentLanguage,TenantName,OMDataManager);
                foreach (XPathNavigator xpNav in schemaConfigFieldNameIter)
                {
                    //Relationships Information for MOM Objects
                    MOMRelationshipName = xpNav.GetAttribute("MOMRelationshipName", "");                    
                    // ProcessedRelationships is a ", "-separated list that prevents a relationship
                    // from being read twice. The test is a substring match: after "XRel, " has
                    // been recorded, a relationship named "Rel" is found in it and skipped.
                    if(!ProcessedRelationships.Contains(MOMRelationshipName+", "))
					{
                        ProcessedRelationships = ProcessedRelationships + MOMRelationshipName + ", ";
                        if (MomRelationshipName != MOMRelationshipName)
                        {
                            // ReadByRelationShipName returns the relationship's XML into
                            // RelationshipsMOMObjectTypeName, which is appended to the MOM
                            // relationship collection. Empty output is an error.
                            omError = RelationshipTypeObj.ReadByRelationShipName(MOMRelationshipName, ref RelationshipsMOMObjectTypeName);
                            if (omError != null)
                            {
                                if (omError.ErrorType == OMErrorType.SystemError || omError.ErrorType == OMErrorType.UserWarning)
                                {
                                    return omError;
                                }
                            }
                            if (string.IsNullOrEmpty(RelationshipsMOMObjectTypeName))
                            {
                                omError = new OMError(OMErrorCodes.StoredProcedureCreationFailed, "The relationship details are NULL or EMPTY for relationship name " + MOMRelationshipName, OMErrorObjectType.ObjectManager, "ODS", OMErrorType.UserWarning, null, strErrorDetails);
                                return omError;
                            }
                            RelationshipsInfoForMOMObjectsXML += RelationshipsMOMObjectTypeName;
                        }
                    }
                    //Relationships Information for ODS Objects
                    RelationshipsMOMObjectTypeName = null;
                    ODSRelationshipName = xpNav.GetAttribute("ODSRelationshipName", "");
                    // ODS relationships are read once per Field, without the duplicate guard used
                    // for MOM relationships; only the newly created one is skipped.
                    if (NewRelationshipNameForODSObject != ODSRelationshipName)
                    {
                        omError = RelationshipTypeObj.ReadByRelationShipName(ODSRelationshipName, ref RelationshipsMOMObjectTypeName);
                        if (omError != null)
                        {
                            if (omError.ErrorType == OMErrorType.SystemError || omError.ErrorType == OMErrorType.UserWarning)
                            {
                                return omError;
                            }
                        }
                        if (string.IsNullOrEmpty(RelationshipsMOMObjectTypeName))
                        {
                            omError = new OMError(OMErrorCodes.StoredProcedureCreationFailed, "The relationship details are NULL or EMPTY for relationship name " + ODSRelationshipName, OMErrorObjectType.ObjectManager, "ODS", OMErrorType.UserWarning, null, strErrorDetails);
                            return omError;
                        }
                        RelationshipsInfoForODSObjectXML += RelationshipsMOMObjectTypeName;
                    }
                    //MOM Objects Configuration
                    MOMObjectTypeName = xpNav.GetAttribute("MOMObjectTypeName", "");
                    // The MOMObject configuration of each distinct MOMObjectTypeName is copied
                    // once, using the same substring-based guard.
                    if(!ProcessedMOMObjects.Contains(MOMObjectTypeName + ", "))
					{
                        ProcessedMOMObjects = ProcessedMOMObjects + MOMObjectTypeName + ", ";
                        TempNav = TargetMOMObjects.SelectSingleNode("MOMObject[@MOMObjectTypeName='" + MOMObjectTypeName + "']");
                        if(TempNav != null)
                        {
                            MOMObjectsConfigurationXML += TempNav.OuterXml;
                        }
                    }                    
                }
                RelationshipsInfoForMOMObjectsXML += "</RELATIONSHIPCOLLECTION>";
                RelationshipsInfoForODSObjectXML += "</RELATIONSHIPCOLLECTION>";
                MOMObjectsConfigurationXML += "</MOMOBJECTCONFIGURATION>";

                // The names are the ODS type name plus the fixed suffixes, e.g. "ODSOrder_DATASP"
                // and "ODSOrder_RELNSP".
                strDataPopulationStoredProcedureName = ODSObjectTypeName + DataPopulationStoredProc;
                strMgrRelationsStoredProcedureName = ODSObjectTypeName + ManageRelationsStoredProc;
                // Both database names are resolved for the tenant, and an empty name for either
                // stops the method.
                ALCommon.GetDatabaseName(TenantName,out strMOMDatabaseName,out strODSDatabaseName);
                if (string.IsNullOrEmpty(strMOMDatabaseName))
                {
                    omError = new OMError(OMErrorCodes.StoredProcedureCreationFailed, "The MOM specific database name is NULL or EMPTY.", OMErrorObjectType.ObjectManager, "ODS", OMErrorType.UserWarning, null, strErrorDetails);
                    return omError;
                }
                if (string.IsNullOrEmpty(strODSDatabaseName))
                {
                    omError = new OMError(OMErrorCodes.StoredProcedureCreationFailed, "The ODS specific database name is NULL or EMPTY.", OMErrorObjectType.ObjectManager, "ODS", OMErrorType.UserWarning, null, strErrorDetails);
                    return omError;
                }
                // The metadata sent to the provider carries both database names, both procedure
                // names, the whole RelatedMOMObjectsForODS section and the collected MOMObject
                // configurations.
                strMetaDataXML = "<ODSINFOXML><MOMDATABASENAME>" + strMOMDatabaseName + "</MOMDATABASENAME><ODSDATABASENAME>" + strODSDatabaseName + "</ODSDATABASENAME><DATAPOPULATIONSTOREDPROCEDURENAME>" + strDataPopulationStoredProcedureName + "</DATAPOPULATIONSTOREDPROCEDURENAME><MANAGERELATIONSSTOREDPROCEDURENAME>" + strMgrRelationsStoredProcedureName + "</MANAGERELATIONSSTOREDPROCEDURENAME><ODSOBJECTCONFIGURATION>"+ ODSMOMSchemaConfigurationXMLNav.SelectSingleNode("ODSMOMSchemaConfiguration/RelatedMOMObjectsForODS").OuterXml + "</ODSOBJECTCONFIGURATION>" + MOMObjectsConfigurationXML + "</ODSINFOXML>";
                // The provider returns two statements: the data population procedure, executed
                // through the MOM-side provider, and the relations procedure, executed through the
                // ODS-side provider.
                omError = OMDataManager.DataProvider.PrepareODSPopulationStoredProcedures(ODSObjectTypeName, strMetaDataXML, MetadataXML, RelationshipsInfoForMOMObjectsXML, RelationshipsInfoForODSObjectXML, out strCreateStoredProcedureOuterXML, out strCreateStoredProcedureRelOuterXML);
                if (omError != null)
                {
                    if (omError.ErrorType == OMErrorType.SystemError || omError.ErrorType == OMErrorType.UserWarning)
                    {
                        return omError;
                    }
                }
                // StoredProcedureNamesXML is set only after both statements have run. The save
                // steps reject it when empty, so a failure here keeps the names out of
                // StoredProcedures.xml.
                if (!string.IsNullOrEmpty(strCreateStoredProcedureOuterXML) && !string.IsNullOrEmpty(strCreateStoredProcedureRelOuterXML))
                {
                    omError = OMDataManager.DataProvider.Execute(strCreateStoredProcedureOuterXML);
                    if (omError != null)
                    {
                        if (omError.ErrorType == OMErrorType.SystemError || omError.ErrorType == OMErrorType.UserWarning)
                        {
                            return omError;
                        }
                    }
                    omError = OMODSDataManager.DataProvider.Execute(strCreateStoredProcedureRelOuterXML);
                    if (omError != null)
                    {
                        if (omError.ErrorType == OMErrorType.SystemError || omError.ErrorType == OMErrorType.UserWarning)
                        {
                            return omError;
                        }
                    }
                    StoredProcedureNamesXML = "<STOREDPROCEDURES><DATAPOPULATIONSTOREDPROCEDURENAME>" + strDataPopulationStoredProcedureName + "</DATAPOPULATIONSTOREDPROCEDURENAME><MANAGERELATIONSSTOREDPROCEDURENAME>" + strMgrRelationsStoredProcedureName + "</MANAGERELATIONSSTOREDPROCEDURENAME></STOREDPROCEDURES>";
                }
                else
                {
                    if (string.IsNullOrEmpty(strCreateStoredProcedureOuterXML))
                    {
                        omError = new OMError(OMErrorCodes.StoredProcedureCreationFailed, "The stored procedure is failed to generate which manages the data population. This stored procedure is expected to be created on MOM database.", OMErrorObjectType.ObjectManager, "ODS", OMErrorType.UserWarning, null, strErrorDetails);
                        return omError;
                    }
                    else if (string.IsNullOrEmpty(strCreateStoredProcedureRelOuterXML))
                    {
                        omError = new OMError(OMErrorCodes.StoredProcedureCreationFailed, "The stored procedure is failed to generate which manages the relations. This stored procedure is expected to be created on ODS database.", OMErrorObjectType.ObjectManager, "ODS", OMErrorType.UserWarning, null, strErrorDetails);
                        return omError;
                    }                    
                }
            }
            catch (Exception exp)
            {
		  		omError = new OMError(OMErrorCodes.StoredProcedureCreationFailed, exp.Message, OMErrorObjectType.ObjectManager,"ODS",OMErrorType.SystemError,exp,strErrorDetails);
                return omError;
            }
            return omError;
        }

        /// <summary>
        /// This method deletes the stored procedures responsibile for populating data in ODS tables.
        /// </summary>
        /// <returns>If this function fails then the return type will be OMError Class which contains 
        /// all the details about the error occurred inside the funcation otherwise it will be NULL.</returns>
        /// <param name="ODSObjectTypeName">This parameter contains ODS Object Type Name</param>
        /// <param name="StoredProcedureNamesXML">A collection of all the deleted stored procedures</param>
        private OMError deleteODSPopulationStoredProcedures(string ODSObjectTypeName, out string StoredProcedureNamesXML)
        {
            OMError omError = null;
            string strMOMDatabaseName = null;
            string strODSDatabaseName = null;
            string strDataPopulationStoredProcedureName = null;
            string strMgrRelationsStoredProcedureName = null;
            string strDelStoredProcedureOuterXML = null;
            string strDelStoredProcedureRelOuterXML = null;
            string strMetaDataXML = null;
            string strErrorDetails = null;
            StoredProcedureNamesXML = null;
            
            try
            {
                strErrorDetails = "Error occurred in ObjectManagerODSClass.DeleteStoredProcedures() for " + ODSObjectTypeName;
                ALCommon.GetDatabaseName(TenantName,out strMOMDatabaseName,out strODSDatabaseName);
                if (string.IsNullOrEmpty(strMOMDatabaseName))
                {
                    omError = new OMError(OMErrorCodes.StoredProcedureDeletionFailed, "The MOM specific database name is NULL or EMPTY.", OMErrorObjectType.ObjectManager, "ODS", OMErrorType.UserWarning, null, strErrorDetails);
                    return omError;
                }
                if (string.IsNullOrEmpty(strODSDatabaseName))
                {
                    omError = new OMError(OMErrorCodes.StoredProcedureDeletionFailed, "The ODS specific database name is NULL or EMPTY.", OMErrorObjectType.ObjectManager, "ODS", OMErrorType.UserWarning, null, strErrorDetails);
                    return omError;
                }
                // The names are built exactly as at creation, so the drop statements and the
                // registry removal match what was created.
                strDataPopulationStoredProcedureName = ODSObjectTypeName + DataPopulationStoredProc;
                strMgrRelationsStoredProcedureName = ODSObjectTypeName + ManageRelationsStoredProc;
                strMetaDataXML = "<ODSINFOXML><DATAPOPULATIONSTOREDPROCEDURENAME>" + strDataPopulationStoredProcedureName + "</DATAPOPULATIONSTOREDPROCEDURENAME><MANAGERELATIONSSTOREDPROCEDURENAME>" + strMgrRelationsStoredProcedureName + "</MANAGERELATIONSSTOREDPROCEDURENAME></ODSINFOXML>";
                // The provider returns one drop statement for the MOM side and one for the ODS
                // side.
                omError = OMDataManager.DataProvider.PrepareQueryToDropODSStoredProcedures(strMetaDataXML,out strDelStoredProcedureOuterXML,out strDelStoredProcedureRelOuterXML);
                if (omError != null)
                {
                    if (omError.ErrorType == OMErrorType.SystemError || omError.ErrorType == OMErrorType.UserWarning)
                    {
                        return omError;
                    }
                }
                // Both drop statements must be produced. The first runs through the MOM-side
                // provider and the second through the ODS-side provider, and the names are
                // returned only after both succeed.
                if(!string.IsNullOrEmpty(strDelStoredProcedureOuterXML) && !string.IsNullOrEmpty(strDelStoredProcedureRelOuterXML))
                {
                    omError = OMDataManager.DataProvider.Execute(strDelStoredProcedureOuterXML);
                    if (omError != null)
                    {
                        if (omError.ErrorType == OMErrorType.SystemError || omError.ErrorType == OMErrorType.UserWarning)
                        {
                            return omError;
                        }
                    }
                    omError = OMODSDataManager.DataProvider.Execute(strDelStoredProcedureRelOuterXML);
                    if (omError != null)
                    {
                        if (omError.ErrorType == OMErrorType.SystemError || omError.ErrorType == OMErrorType.UserWarning)
                        {
                            return omError;
                        }
                    }
                    StoredProcedureNamesXML = "<STOREDPROCEDURES><DATAPOPULATIONSTOREDPROCEDURENAME>" + strDataPopulationStoredProcedureName + "</DATAPOPULATIONSTOREDPROCEDURENAME><MANAGERELATIONSSTOREDPROCEDURENAME>" + strMgrRelationsStoredProcedureName + "</MANAGERELATIONSSTOREDPROCEDURENAME></STOREDPROCEDURES>";
                }
                else
                {
                    if (string.IsNullOrEmpty(strDelStoredProcedureOuterXML))
                    {
                        omError = new OMError(OMErrorCodes.StoredProcedureDeletionFailed, "The stored procedure is failed to generate which manages the data population. This stored procedure is expected to be created on MOM database.", OMErrorObjectType.ObjectManager, "ODS", OMErrorType.UserWarning, null, strErrorDetails);
                        return omError;
                    }
                    else if (string.IsNullOrEmpty(strDelStoredProcedureRelOuterXML))
                    {
                        omError = new OMError(OMErrorCodes.StoredProcedureDeletionFailed, "The stored procedure is failed to generate which manages the relations. This stored procedure is expected to be created on ODS database.", OMErrorObjectType.ObjectManager, "ODS", OMErrorType.UserWarning, null, strErrorDetails);
                        return omError;
                    }
                }
            }
            catch (Exception exp)
            {
		  		omError = new OMError(OMErrorCodes.StoredProcedureDeletionFailed, exp.Message, OMErrorObjectType.ObjectManager,"ODS",OMErrorType.SystemError,exp,strErrorDetails);
                return omError;
            }
            return omError;
        }

		/// <summary>
        /// This method checks if the facet/entity is already exists or not.
        /// </summary>
        /// <param name="TypeOutPutXML">It contains the XML which needs to be checked in the ObjectName.</param>
        /// <param name="ObjectName">It specifies the name of the table/object.</param>
        /// <param name="TableExists">True if Object exists otherwise false.</param>
        /// <param name="ODSTableTypeXML">If successfull then it will return the XML.</param>
        /// <returns>If this function fails then the return type will be OMError Class which contains 
        /// all the details about the error occurred inside the funcation otherwise it will be NULL.</returns>
        private OMError CheckIfTableExists(string TypeOutPutXML, string ObjectName, out bool TableExists, out string ODSTableTypeXML)
        {
            string strTypeName = null;
            string ODSTypeName = null;
            XPathDocument XpathDoc = null;
            string errXML = null;
            EntityType etODS;
            FacetType ftODS;
            OMError omerr = null;
            TableExists = false;
            ODSTableTypeXML = string.Empty;

            // Empty input leaves TableExists false and returns null. This method has no try block,
            // so a parse exception reaches the caller's catch.
            if (!string.IsNullOrEmpty(TypeOutPutXML))
            {
                XpathDoc = new XPathDocument(new System.IO.StringReader(TypeOutPutXML));
                strTypeName = XpathDoc.CreateNavigator().SelectSingleNode("TYPE/TYPENAME").Value;
                // The ODS counterpart is looked up by the name "ODS" plus the MOM TYPENAME, the
                // same prefix that CreateTable applies.
                ODSTypeName = "ODS" + strTypeName;
                if (ObjectName == "ENTITY")
                {
                    etODS = new EntityType(UserID, CurrentLanguage, TenantName, OMDataManager);
                    omerr = etODS.Read(ODSTypeName, ref ODSTableTypeXML);
                    etODS = null;
                }
                else if (ObjectName == "FACET")
                {
                    ftODS = new FacetType(UserID, CurrentLanguage, TenantName, OMDataManager);
                    omerr = ftODS.Read(ODSTypeName, ref ODSTableTypeXML);                    
                }
                if (omerr != null)
                {
                    errXML = omerr.Serialize();
                }
                // On a successful read, the returned TYPENAME is compared without regard to letter
                // case, and a match sets TableExists.
                if (string.IsNullOrEmpty(errXML))
                {
                    if (!string.IsNullOrEmpty(TypeOutPutXML))
                    {
                        XpathDoc = new XPathDocument(new System.IO.StringReader(ODSTableTypeXML));
                        strTypeName = XpathDoc.CreateNavigator().SelectSingleNode("TYPE/TYPENAME").Value;
                        if (strTypeName.ToUpper() == ODSTypeName.ToUpper())
                        {
                            TableExists = true;
                        }
                        return omerr;
                    }
                    else
                    {

                        TableExists = false;
                        return omerr;
                    }
                }
                else
                {
                    // Not-found read errors are recognised by their message text in the serialized
                    // error and turned into "table missing" with no error. Any other read error is
                    // returned as it is.
                    if (errXML.Contains("FacetType Not Found") || errXML.Contains("EntityType Not Found"))
                    {
                        errXML = string.Empty;
                        omerr = null;
                        TableExists = false;
                    }
                    
                }
            }
            return omerr;
        }

        /// <summary>
        /// Returns the object's CurrentFieldNumber from the config file, or 0 when the object is
        /// not listed; "3" gives 3, so the next key column is FIELD4. An empty or non-numeric
        /// attribute throws FormatException to the caller, as does a missing file from the
        /// XPathDocument constructor.
        /// </summary>
        private int GetODSPrimaryKeyNumber(string ODSObjectTypeName)
        {
            XPathDocument XPathDoc = null;
            XPathNavigator xpNav = null;
            XPathDoc = new XPathDocument(ODSConfigXMLPath);
            if (XPathDoc != null)
            {
                xpNav = XPathDoc.CreateNavigator();
                XPathNavigator xpObject = xpNav.SelectSingleNode("ODSMOMSchemaConfiguration/RelatedMOMObjectsForODS/ODSObject[@ODSObjectTypeName='" + ODSObjectTypeName + "']");
                if (xpObject != null)
                {
                    return Convert.ToInt32(xpObject.GetAttribute("CurrentFieldNumber", ""));
                }
            }
            return 0;
        }

        /// <summary>
        /// Loads the config file, appends FieldXML to the object's MOMPrimaryKeyAsODSFields and
        /// sets CurrentFieldNumber, then returns the whole document as text without saving it. If
        /// the object is not found, the file's text comes back unchanged.
        /// </summary>
        private void UpdateNewFieldInODSConfigurationXML(string ODSObjectTypeName, string FieldXML,string CurrentFieldNo, out string MomSchemaConfigXML)
        {
            XmlDocument xDoc = null;
            XmlNode ODSObject = null;
            MomSchemaConfigXML = null;
            xDoc = new XmlDocument();
            xDoc.Load(ODSConfigXMLPath);
            ODSObject = xDoc.SelectSingleNode("ODSMOMSchemaConfiguration/RelatedMOMObjectsForODS/ODSObject[@ODSObjectTypeName='" + ODSObjectTypeName + "']");
            if (ODSObject != null)
            {
                if (ODSObject.SelectSingleNode("MOMPrimaryKeyAsODSFields") == null)
                {
                    // When the container element is missing, the ODSObject's entire content is
                    // replaced by a new element that holds just FieldXML.
                    ODSObject.InnerXml = "<MOMPrimaryKeyAsODSFields>" + FieldXML + "</MOMPrimaryKeyAsODSFields>";
                }
                else
                {
                    // Setting InnerXml reparses the existing Fields together with the new one, so
                    // FieldXML must be well-formed XML.
                    ODSObject.SelectSingleNode("MOMPrimaryKeyAsODSFields").InnerXml = ODSObject.SelectSingleNode("MOMPrimaryKeyAsODSFields").InnerXml + FieldXML;
                }
                ((XmlElement)ODSObject).SetAttribute("CurrentFieldNumber", CurrentFieldNo);
            }
            MomSchemaConfigXML = xDoc.OuterXml;

        }

        /// <summary>
        /// Appends an ODSObject element, given as text, to RelatedMOMObjectsForODS in a freshly
        /// loaded copy of the config and returns the text without saving. If the section is
        /// missing, the text comes back unchanged.
        /// </summary>
        private void UpdateNewODSObjectTypeInODSConfigurationXML(string ODSObjectTypeXML, out string MomSchemaConfigXML)
        {
            XmlDocument xDoc = null;
            XmlNode xNode = null; 
            MomSchemaConfigXML = null;
            xDoc = new XmlDocument();
            xDoc.Load(ODSConfigXMLPath);
            xNode = xDoc.SelectSingleNode("ODSMOMSchemaConfiguration/RelatedMOMObjectsForODS");
            if (xNode != null)
            {
                    xNode.InnerXml = xNode.InnerXml + ODSObjectTypeXML;   
            }
            MomSchemaConfigXML = xDoc.OuterXml;

        }

        /// <summary>
        /// This method saves the ODS configuration XML and adds the newly created stored procedures
        /// to the stored procedures configuration XML used by the back office service.
        /// </summary>
        /// <returns>If this function fails then the return type will be OMError Class which contains 
        /// all the details about the error occurred inside the funcation otherwise it will be NULL.</returns>
        /// <param name="FlagUpdateODSConfig">True if the ODS configuration XML is to be saved.</param>
        /// <param name="XMLPath">The path of the ODS configuration XML.</param>
        /// <param name="ConfigXML">The ODS configuration XML to be saved.</param>
        /// <param name="StoredProcedureNamesXML">A collection of all the newly created stored procedures</param>
        private OMError saveODSConfigXMLsForCreateOperations(bool FlagUpdateODSConfig,string XMLPath, string ConfigXML, string StoredProcedureNamesXML)
        {
            OMError omError = null;
            XPathDocument XPathDoc = null;
            XPathNavigator xpNav = null;
            XPathNavigator xpNavSPName = null;
            XPathExpression xPathExpression = null;

            string strErrorDetails = null;
            string StoredProcsXmlPath = null;
            string strDataPopulationStoredProcedureName = null;
            string strMgrRelationsStoredProcedureName = null;
            string StoredProcListXML = null;
            int spSeqNo = 0;

            strErrorDetails = "Error occurred in ObjectManagerODSClass.saveODSConfigXMLsForCreateOperations() while saving ODS configuration XML and the stored procedure configuration XML for back office service.";
            // The config checks apply only when the config is to be written. Regenerating
            // procedures after field changes passes false and null values.
            if (FlagUpdateODSConfig)
            {
                if (string.IsNullOrEmpty(XMLPath) || !File.Exists(XMLPath))
                {
                    omError = new OMError(OMErrorCodes.StoredProcedureCreationFailed, "ODS configuration XML file path does not exist.", OMErrorObjectType.ObjectManager, "ODS", OMErrorType.UserWarning, null, strErrorDetails);
                    return omError;
                }
                if (string.IsNullOrEmpty(ConfigXML))
                {
                    omError = new OMError(OMErrorCodes.StoredProcedureCreationFailed, "ODS configuration XML is NULL or EMPTY.", OMErrorObjectType.ObjectManager, "ODS", OMErrorType.UserWarning, null, strErrorDetails);
                    return omError;
                }
            }
            if (string.IsNullOrEmpty(StoredProcedureNamesXML))
            {
                omError = new OMError(OMErrorCodes.StoredProcedureCreationFailed, "Stored procedures list is NULL or EMPTY.", OMErrorObjectType.ObjectManager, "ODS", OMErrorType.UserWarning, null, strErrorDetails);
                return omError;
            }
            // The registry file sits in the same tenant folder as the ODS config.
            StoredProcsXmlPath = ALCommon.GetTenantConfigurationPath(TenantName) + "StoredProcedures.xml";
            if(!File.Exists(StoredProcsXmlPath))
            {
                omError = new OMError(OMErrorCodes.StoredProcedureCreationFailed, "Stored Procedures configuration XML does not exist into tenant configuration.", OMErrorObjectType.ObjectManager, "ODS", OMErrorType.UserWarning, null, strErrorDetails);
                return omError;
            }
            //Getting Stored Procedure Names XML
            strDataPopulationStoredProcedureName = ALCommon.GetInnerValue(ref StoredProcedureNamesXML, "<DATAPOPULATIONSTOREDPROCEDURENAME>", "</DATAPOPULATIONSTOREDPROCEDURENAME>");
            strMgrRelationsStoredProcedureName = ALCommon.GetInnerValue(ref StoredProcedureNamesXML, "<MANAGERELATIONSSTOREDPROCEDURENAME>", "</MANAGERELATIONSSTOREDPROCEDURENAME>");
            //Checking for Both SP existance
            XPathDoc = new XPathDocument(StoredProcsXmlPath);
            xpNav = XPathDoc.CreateNavigator();
            // If either name is already listed, an error is returned before anything is written.
            // That is why callers drop and deregister procedures before recreating them under the
            // same names.
            if(xpNav.SelectSingleNode("STOREDPROCEDURES/STOREDPROCEDURE[text()='" + strDataPopulationStoredProcedureName + "']") != null)
            {
                omError = new OMError(OMErrorCodes.StoredProcedureCreationFailed, "The name of the MOM stored procedure ('" + strDataPopulationStoredProcedureName + "') is already exist in 'StoredProcedures.xml'.", OMErrorObjectType.ObjectManager, "ODS", OMErrorType.UserWarning, null, strErrorDetails);
                return omError;
            }
            if (xpNav.SelectSingleNode("STOREDPROCEDURES/STOREDPROCEDURE[text()='" + strMgrRelationsStoredProcedureName + "']") != null)
            {
                omError = new OMError(OMErrorCodes.StoredProcedureCreationFailed, "The name of the ODS stored procedure ('" + strMgrRelationsStoredProcedureName + "') is already exist in 'StoredProcedures.xml'.", OMErrorObjectType.ObjectManager, "ODS", OMErrorType.UserWarning, null, strErrorDetails);
                return omError;
            }
            //Getting last SP SeqNo
            xPathExpression = XPathExpression.Compile("STOREDPROCEDURES/STOREDPROCEDURE");
            xPathExpression.AddSort("@SeqNo", XmlSortOrder.Descending, XmlCaseOrder.None, "", XmlDataType.Number);
            xpNavSPName = xpNav.SelectSingleNode(xPathExpression);
            if (xpNavSPName != null)
            {                
                spSeqNo = Convert.ToInt32(xpNavSPName.GetAttribute("SeqNo", ""));

                // The entries are inserted as text before the closing root tag.
                // StoredProcedures.xml is written before the config file, so a failure while
                // writing the config leaves the procedure entries in place.
                string strXML = File.ReadAllText(StoredProcsXmlPath);
                StoredProcListXML = "<STOREDPROCEDURE SeqNo='" + (spSeqNo = spSeqNo + 1) + "'>" + strDataPopulationStoredProcedureName + "</STOREDPROCEDURE><STOREDPROCEDURE SeqNo='" + (spSeqNo = spSeqNo + 1) + "' FromODS='True'>" + strMgrRelationsStoredProcedureName + "</STOREDPROCEDURE>";
                strXML = ALCommon.InsertBefore(ref strXML, "</STOREDPROCEDURES>", ref StoredProcListXML);
                File.WriteAllText(StoredProcsXmlPath, strXML);
                if (FlagUpdateODSConfig)
                {
                    File.WriteAllText(XMLPath, ConfigXML);
                }
            }
            else
            {
                omError = new OMError(OMErrorCodes.StoredProcedureCreationFailed, "Stored Procedure configuration XML is NULL or EMPTY.", OMErrorObjectType.ObjectManager, "ODS", OMErrorType.UserWarning, null, strErrorDetails);
                return omError;
            }
            return null;
        }

        /// <summary>
        /// This method updates the stored procedures configuration XML used by the back office service.
        /// </summary>
        /// <param name="StoredProcedureNamesXML">The XML which contains the stored produres those had been deleted from ODS Configuration.</param>
        /// <returns>If this function fails then the return type will be OMError Class which contains 
        /// all the details about the error occurred inside the funcation otherwise it will be NULL.</returns>
        private OMError saveODSConfigXMLsForDeleteOperations(string StoredProcedureNamesXML)
        {
            OMError omError = null;
            XmlDocument XmlDoc = null;
            XmlNode spNode = null;
            XmlElement rootEl = null;
            string strErrorDetails = null;
            string StoredProcsXmlPath = null;
            string strDataPopulationStoredProcedureName = null;
            string strMgrRelationsStoredProcedureName = null;
            bool FlagUpdate = false;
     
            strErrorDetails = "Error occurred in ObjectManagerODSClass.saveODSConfigXMLsForDeleteOperations() while updating the stored procedure configuration XML for back office service.";
            if(string.IsNullOrEmpty(StoredProcedureNamesXML))
            {
                omError = new OMError(OMErrorCodes.StoredProcedureCreationFailed, "Stored procedures list is NULL or EMPTY.", OMErrorObjectType.ObjectManager, "ODS", OMErrorType.UserWarning, null, strErrorDetails);
                return omError;
            }
            StoredProcsXmlPath = ALCommon.GetTenantConfigurationPath(TenantName) + "StoredProcedures.xml";
            if (!File.Exists(StoredProcsXmlPath))
            {
                omError = new OMError(OMErrorCodes.StoredProcedureCreationFailed, "Stored Procedures configuration XML does not exist into tenant configuration.", OMErrorObjectType.ObjectManager, "ODS", OMErrorType.UserWarning, null, strErrorDetails);
                return omError;
            }
            strDataPopulationStoredProcedureName = ALCommon.GetInnerValue(ref StoredProcedureNamesXML, "<DATAPOPULATIONSTOREDPROCEDURENAME>", "</DATAPOPULATIONSTOREDPROCEDURENAME>");
            strMgrRelationsStoredProcedureName = ALCommon.GetInnerValue(ref StoredProcedureNamesXML, "<MANAGERELATIONSSTOREDPROCEDURENAME>", "</MANAGERELATIONSSTOREDPROCEDURENAME>");
            XmlDoc = new XmlDocument();
            XmlDoc.Load(StoredProcsXmlPath);
            rootEl = XmlDoc.DocumentElement;
            // The first entry matching each name is removed. Names that are not listed are
            // ignored, and the method still returns null.
            spNode = rootEl.SelectSingleNode("STOREDPROCEDURE[text()='" + strDataPopulationStoredProcedureName + "']");
            if(spNode != null)
            {
                rootEl.RemoveChild(spNode);
                FlagUpdate = true;
            }
            spNode = rootEl.SelectSingleNode("STOREDPROCEDURE[text()='" + strMgrRelationsStoredProcedureName + "']");
            if (spNode != null)
            {
                rootEl.RemoveChild(spNode);
                FlagUpdate = true;
            }
            // The file is saved only when at least one entry was removed.
            if(FlagUpdate)
            {
                XmlDoc.Save(StoredProcsXmlPath);
            }
            return null;
        }

        /// <summary>
        /// This method removes the field node from the ODS configuration XML.Also, it removes the ODS object
        /// if no MOM Objects attached with it and MOM object does not exist as ODS.
        /// </summary>
        /// <param name="ODSObjectName">Name of the ODS Object.</param>
        /// <param name="MomRelationshipName">Name fo the Relationship</param>
        /// <param name="MOMObjectExists">True if MOM Object exists</param>
        /// <param name="ODSMOMConfigXML">Ref. Updated ODS configuration XML as output.</param>
        /// <returns>If this function fails then the return type will be OMError Class which contains 
        /// all the details about the error occurred inside the funcation otherwise it will be NULL.</returns>
        private OMError RemoveODSFieldFromConfigXML(string ODSObjectName, string MomRelationshipName, bool MOMObjectExists, out string ODSMOMConfigXML)
        {
            XmlDocument xDoc = null;
            XmlNode xNode = null;
            XmlNodeList xNodeList = null;
            XmlNode xRel = null;
            OMError omError = null;
            ODSMOMConfigXML = null;
            if (!File.Exists(ODSConfigXMLPath))
            {
                omError = new OMError(OMErrorCodes.ODSConfigXMLDoesNotExist, "MOM Schema Config File at path :" + ODSConfigXMLPath + " not found.", OMErrorObjectType.ObjectManager, ODSObjectName, OMErrorType.UserWarning, null, null);
                return omError;
            }
            xDoc = new XmlDocument();
            xDoc.Load(ODSConfigXMLPath);
            // An ODS object missing from the config returns a UserWarning, and nothing is saved.
            xNode = xDoc.SelectSingleNode("ODSMOMSchemaConfiguration/RelatedMOMObjectsForODS/ODSObject[@ODSObjectTypeName='" + ODSObjectName + "']");
            if (xNode == null)
            {
                omError = new OMError(OMErrorCodes.ODSConfigNodeNotFound, "ODS Object:" + ODSObjectName + " not found in MOM Schema config XML.", OMErrorObjectType.ObjectManager, ODSObjectName, OMErrorType.UserWarning, null, null);
                return omError;
            }
            xRel = xDoc.SelectSingleNode("ODSMOMSchemaConfiguration/RelatedMOMObjectsForODS");
            string MOMObjectTypeName = ((XmlElement)xNode).GetAttribute("MOMObjectTypeName", "");
            XmlNode xFieldNode = xNode.SelectSingleNode("MOMPrimaryKeyAsODSFields");
            if (xFieldNode != null)
            {
                // An empty relationship name removes no Fields; it only lets the object itself be
                // removed below.
                if (!string.IsNullOrEmpty(MomRelationshipName))
                {
                    xNodeList = xFieldNode.SelectNodes("Field[@MOMRelationshipName='" + MomRelationshipName + "']");
                    if (xNodeList == null)
                    {
                        omError = new OMError(OMErrorCodes.FieldNodeNotFoundInODSConfig, "Field Node with MOM Relationship :" + MomRelationshipName + " for ODS Object: " + ODSObjectName + " not found in MOM Schema config XML.", OMErrorObjectType.ObjectManager, ODSObjectName, OMErrorType.UserWarning, null, null);
                        return omError;
                    }
                    foreach (XmlNode xfNode in xNodeList)
                    {
                        xFieldNode.RemoveChild(xfNode);
                    }
                }
                // The whole ODSObject entry is removed once it has no Field left and the MOM type
                // is not represented elsewhere. An object without MOMPrimaryKeyAsODSFields is
                // kept.
                if (xFieldNode.SelectNodes("Field").Count == 0 && !MOMObjectExists)
                {
                    xDoc.SelectSingleNode("ODSMOMSchemaConfiguration/RelatedMOMObjectsForODS").RemoveChild(xNode);
                }
            }
            // Unlike the UpdateNew... helpers, this method saves the file itself and also returns
            // the text.
            xDoc.Save(ODSConfigXMLPath);
            ODSMOMConfigXML = xDoc.OuterXml;
            return omError;
        }

        /// <summary>
        /// This method will checkif ODS object already exists in ODS Configuration
        /// </summary>
        /// <param name="ODSObjectTypeName">Name of the ODS Object</param>
        /// <param name="IsObjectExists">Ref. If success returns True if object exists and false if Object Name does not Exist</param>
        /// <returns>If this function fails then the return type will be OMError Class which contains 
        /// all the details about the error occurred inside the funcation otherwise it will be NULL.</returns>
        private OMError IsODSObjectExists(string ODSObjectTypeName, out bool IsObjectExists)
        {
            XPathDocument XpDoc;
            OMError omError = null;
            IsObjectExists = false;
            if (!File.Exists(ODSConfigXMLPath))
            {
                omError = new OMError(OMErrorCodes.ODSConfigXMLDoesNotExist, "MOM Schema Config File at path :" + ODSConfigXMLPath + " not found.", OMErrorObjectType.ObjectManager, ODSObjectTypeName, OMErrorType.UserWarning, null, null);
            }
            XpDoc = new XPathDocument(ODSConfigXMLPath);
            // true when an ODSObject of that name is listed under RelatedMOMObjectsForODS in the
            // file on disk.
            if (XpDoc.CreateNavigator().SelectSingleNode("ODSMOMSchemaConfiguration/RelatedMOMObjectsForODS/ODSObject[@ODSObjectTypeName='" + ODSObjectTypeName + "']") != null)
            {
                IsObjectExists = true;
            }
            else
            {
                IsObjectExists = false;
            }
            return omError;

        }

        private string PrepareODSObjectTypeXML (string ODSObjectTypeName, string ObjectType, string ODSPrimaryKey, string ODSMOMPrimaryKey, string ODSTableName, string MOMObjectTypeName, string CurrentFieldNo, string MOMObjectTypeID, string ODSObjectTypeID, string FieldXML)
        {
            // Values go unescaped into single-quoted attributes, so none may contain an
            // apostrophe, ampersand or less-than sign. ODSMOMPrimaryKey is written as
            // MOMPrimaryKey, and CurrentFieldNo as CurrentFieldNumber, which
            // GetODSPrimaryKeyNumber reads.
            StringBuilder xBuilder = new StringBuilder(100);
            xBuilder.AppendFormat(@"<ODSObject ObjectType='{0}' ODSObjectTypeName='{1}' ODSPrimaryKey='{2}'
                    MOMPrimaryKey='{3}' ODSObjectTypeTableName='{4}' MOMObjectTypeName='{5}' CurrentFieldNumber='{6}' MOMObjectTypeID='{7}' ODSObjectTypeID='{8}'>", ObjectType, ODSObjectTypeName, ODSPrimaryKey, ODSMOMPrimaryKey, ODSTableName, MOMObjectTypeName, CurrentFieldNo, MOMObjectTypeID, ODSObjectTypeID);
            xBuilder.AppendFormat("<MOMPrimaryKeyAsODSFields>{0}</MOMPrimaryKeyAsODSFields>", FieldXML);
            xBuilder.Append("</ODSObject>");
            return xBuilder.ToString();
        }

        private string PrepareODSFieldXML(string MOMObjectType, string MOMObjectTypeName, string MOMTableName, string MOMPrimaryKey, string MOMRelName, string ODSRelationship, string IsParent, string FieldName, string MOMObjectTypeID)
        {
            string ODSRelationshipName = null;
            StringBuilder xBuilder = new StringBuilder(100);
            System.Xml.XPath.XPathDocument ODSRelationshipXPathDoc = new XPathDocument(new System.IO.StringReader(ODSRelationship));
            // One Field is produced per ODS relationship in the collection, all sharing the same
            // column name as text. With multiple relations, each Field carries its own
            // ODSRelationshipName and ODSRelationshipFor.
            XPathNodeIterator RelationshipsIterator = ODSRelationshipXPathDoc.CreateNavigator().Select("RELATIONSHIPCOLLECTION/RELATIONSHIPTYPE[@RelationForODS='True']");
            while (RelationshipsIterator.MoveNext())
            {
                ODSRelationshipName = RelationshipsIterator.Current.SelectSingleNode("RELATIONSHIPNAME").Value;
                if (RelationshipsIterator.Current.SelectSingleNode("ODSRELATIONSHIPFOR") != null)
                {
                    // Placeholders {7}, {8} and {9} are the text, MOMObjectTypeID and
                    // ODSRelationshipFor. FieldName "FIELD4" with relationship "ODS_OrderLines"
                    // gives <Field ... ODSRelationshipName='ODS_OrderLines' ...>FIELD4</Field>.
                    // The line break inside the verbatim string is white space between attributes,
                    // and values are inserted unescaped.
                    xBuilder.AppendFormat(@"<Field MOMObjectType='{0}' MOMObjectTypeName='{1}' MOMObjectTypeTableName='{2}' MOMObjectTypePrimaryKey='{3}' 
                                              MOMRelationshipName='{4}' ODSRelationshipName='{5}' IsParentObject='{6}' MOMObjectTypeID='{8}' ODSRelationshipFor='{9}'>{7}</Field>", MOMObjectType, MOMObjectTypeName, MOMTableName, MOMPrimaryKey, MOMRelName, ODSRelationshipName, IsParent, FieldName, MOMObjectTypeID, RelationshipsIterator.Current.SelectSingleNode("ODSRELATIONSHIPFOR").Value);
                }
                else
                {
                    xBuilder.AppendFormat(@"<Field MOMObjectType='{0}' MOMObjectTypeName='{1}' MOMObjectTypeTableName='{2}' MOMObjectTypePrimaryKey='{3}' 
                                              MOMRelationshipName='{4}' ODSRelationshipName='{5}' IsParentObject='{6}' MOMObjectTypeID='{8}'>{7}</Field>", MOMObjectType, MOMObjectTypeName, MOMTableName, MOMPrimaryKey, MOMRelName, ODSRelationshipName, IsParent, FieldName, MOMObjectTypeID);
                }

            }
            return xBuilder.ToString();
        }

        private string GetTargetPrimaryKeyName(string ODSObjectTypeName, string ODSRelationshipName)
        {
            XPathDocument XpDoc;
            XPathNavigator xNav = null;
            XPathNavigator xNavPrimary = null;
            if (File.Exists(ODSConfigXMLPath))
            {
                XpDoc = new XPathDocument(ODSConfigXMLPath);
                xNav = XpDoc.CreateNavigator().SelectSingleNode("ODSMOMSchemaConfiguration/RelatedMOMObjectsForODS/ODSObject[@ODSObjectTypeName='" + ODSObjectTypeName + "']");
                if (xNav != null)
                {
                    xNavPrimary = xNav.SelectSingleNode("MOMPrimaryKeyAsODSFields/Field[@ODSRelationshipName='" + ODSRelationshipName + "']");
                    if (xNavPrimary != null)
                    {
                        // A Field's text is the ODS column that holds the MOM key, so its Value is
                        // the column name. An empty string means the file, the object or the Field
                        // was not found.
                        return xNavPrimary.Value;
                    }
                }
            }
            return string.Empty;

        }

        private bool CheckIfMOMObjectExistsAsODS(string MOMObjectName, string MOMRelationshipName, out string RelatedODSObjectName, out string RelatedODSObjectType, out string RelatedODSObjectTypeTableName, out string RelatedMomObjectType)
        {
            XPathDocument XpDoc;
            XPathNavigator xNav = null;
            RelatedODSObjectName = string.Empty;
            RelatedODSObjectType = string.Empty;
            RelatedODSObjectTypeTableName = string.Empty;
            RelatedMomObjectType = string.Empty;
            if (File.Exists(ODSConfigXMLPath))
            {
                XpDoc = new XPathDocument(ODSConfigXMLPath);
                // Returns true at once if any ODS object has a Field whose MOMObjectTypeName is
                // this MOM type, meaning the type is recorded as a container in some other
                // association.
                xNav = XpDoc.CreateNavigator().SelectSingleNode("ODSMOMSchemaConfiguration/RelatedMOMObjectsForODS/ODSObject[MOMPrimaryKeyAsODSFields/Field[@MOMObjectTypeName='" + MOMObjectName + "']]");
                if (xNav != null)
                {
                    return true;
                }
                // Otherwise, the object that mirrors this MOM type is examined.
                xNav = XpDoc.CreateNavigator().SelectSingleNode("ODSMOMSchemaConfiguration/RelatedMOMObjectsForODS/ODSObject[@MOMObjectTypeName='" + MOMObjectName + "']");
                if (xNav != null)
                {
                    // More than one Field for other relationships also counts as represented. 3
                    // Fields with 2 for other relationships gives a count of 2 and returns true,
                    // while exactly 1 falls through to the next test.
                    if (xNav.Select("MOMPrimaryKeyAsODSFields/Field[@MOMRelationshipName!='" + MOMRelationshipName + "']").Count > 1)
                    {
                        return true;
                    }
                    else if (xNav.Select("MOMPrimaryKeyAsODSFields/Field[@MOMRelationshipName='" + MOMRelationshipName + "']").Count >= 1)
                    {
                        RelatedMomObjectType = xNav.SelectSingleNode("MOMPrimaryKeyAsODSFields/Field[@MOMRelationshipName='" + MOMRelationshipName + "']").GetAttribute("MOMObjectTypeName", "");
                        xNav = XpDoc.CreateNavigator().SelectSingleNode("ODSMOMSchemaConfiguration/RelatedMOMObjectsForODS/ODSObject[@MOMObjectTypeName='" + RelatedMomObjectType + "']");
                        if (xNav != null)
                        {
                            RelatedODSObjectName = xNav.GetAttribute("ODSObjectTypeName", "");
                            RelatedODSObjectType = xNav.GetAttribute("ObjectType", "");
                            RelatedODSObjectTypeTableName = xNav.GetAttribute("ODSObjectTypeTableName", "");
                        }
                    }

                }

            }
            return false;
        }

        private void GetODSInfoFromMOMRelationshipName(string MOMRelName, out string MOMObjectName, out string ODSObjectName, out string ODSTableName, out string ObjectType)
        {
            XPathDocument XpDoc;
            XPathNavigator xNav = null;
            MOMObjectName = string.Empty;
            ODSObjectName = string.Empty;
            ODSTableName = string.Empty;
            ObjectType = string.Empty;
            if (File.Exists(ODSConfigXMLPath))
            {
                XpDoc = new XPathDocument(ODSConfigXMLPath);
                // Takes the first ODS object holding a Field for the relationship; all outputs
                // stay empty if the file or the object is missing.
                xNav = XpDoc.CreateNavigator().SelectSingleNode("ODSMOMSchemaConfiguration/RelatedMOMObjectsForODS/ODSObject[MOMPrimaryKeyAsODSFields/Field[@MOMRelationshipName='" + MOMRelName + "']]");
                if (xNav != null)
                {
                    MOMObjectName = xNav.GetAttribute("MOMObjectTypeName", "");
                    ODSObjectName = xNav.GetAttribute("ODSObjectTypeName", "");
                    ODSTableName = xNav.GetAttribute("ODSObjectTypeTableName", "");
                    ObjectType = xNav.GetAttribute("ObjectType", "");
                }
            }


        }

        /// <summary>
        /// Reads an ODS type definition by name. An ObjectType other than FACET or ENTITY reads
        /// nothing and returns the entity read error, and so does a successful read with empty
        /// output.
        /// </summary>
        private OMError GetObjectTypeDetails(string ObjectType, string ODSTypeName, out string ObjectTypeDetails)
        {
            OMError omError = null;
            FacetType ftODS = null;
            EntityType etODS = null;
            ObjectTypeDetails = string.Empty;
            if (ObjectType.ToUpper() == "FACET")
            {
                ftODS = new FacetType(OMDataManager);
                omError = ftODS.Read(ODSTypeName, ref ObjectTypeDetails);
                if (omError != null)
                {
                    return omError;
                }
            }
            else if (ObjectType.ToUpper() == "ENTITY")
            {
                etODS = new EntityType(OMDataManager);
                omError = etODS.Read(ODSTypeName, ref ObjectTypeDetails);
                if (omError != null)
                {
                    return omError;
                }
            }
            if (string.IsNullOrEmpty(ObjectTypeDetails))
            {
                if (ObjectType.ToUpper() == "FACET")
                {
                    omError = new OMError(OMErrorCodes.FacetTypeReadFailed, "Error Reading Facet Type Details.", OMErrorObjectType.FacetType, "", OMErrorType.UserWarning, null, null);
                }
                else
                {
                    omError = new OMError(OMErrorCodes.EntityTypeReadFailed, "Error Reading Entity Type Details.", OMErrorObjectType.FacetType, "", OMErrorType.UserWarning, null, null);
                }
                return omError;
            }             
            return omError;
        }

        /// <summary>
        /// Reports whether the ODS-side provider finds a row with this name in
        /// ALOM_RELATIONSHIPTYPES. The condition is stored on that provider for ReadRecord, and any
        /// error or empty result counts as false.
        /// </summary>
        private bool IsRelationshipNameExists(string RelationshipName)
        {
            OMError omError = null;
            string strError = null;
            try
            {
                omError = OMODSDataManager.DataProvider.AddClause("RELATIONSHIPNAME", OMFieldDataType.Text, OMOperator.Equals, RelationshipName, OMConjunction.And);
                if (omError != null)
                {
                    return false;
                }
                else
                {
                    omError = ReadRecord("RELATIONSHIPTYPE", "ALOM_RELATIONSHIPTYPES", null, ref strError);
                    if ((omError != null) || (strError == null) || (strError == ""))
                    {
                        return false;
                    }
                    return true;
                }
            }
            catch (Exception exp)
            {
                throw exp;

            }
        }

        /// <summary>
        /// Issues DROP TABLE through the ODS-side provider with the name upper-cased, and evicts
        /// the table from both caches; exceptions are rethrown. DisAssociateRelationship holds the
        /// static Lock around this call, while DeleteAllInfo does not.
        /// </summary>
        private OMError DropTable(string TableName)
        {

            OMError omError = null;
            StringBuilder strBuilder = null;

            try
            {
                TableName = TableName.ToUpper();
                strBuilder = new StringBuilder();
                strBuilder.AppendFormat("DROP Table {0}", TableName);
                omError = OMODSDataManager.DataProvider.Execute(strBuilder.ToString());
                OMDataManager.DataProvider.RemoveFromCache(TableName);
                OMODSDataManager.DataProvider.RemoveFromCache(TableName);
                return omError;
            }
            catch (Exception exp)
            {
                throw exp;
            }
        }

        /// <summary>
        /// Removes an ODS type in three steps, stopping at the first failure: drop its table,
        /// delete its row from the given type table by the id column, then delete its ALOM_SCHEMA
        /// rows.
        /// </summary>
        private OMError DeleteAllInfo(string TableName, string ObjectTypeTableName, string ObjectTypeID, string FieldName, string ObjectTypeDetails)
        {
            OMError omError = null;
            XPathDocument xpdoc = null;
            XPathNodeIterator nodeIterator = null;
            string strQuery = string.Empty;
            StringBuilder SchemaValues = null;
            omError = DropTable(TableName);
            if (omError == null)
            {
                omError = OMDataManager.DataProvider.AddClause(FieldName, OMFieldDataType.Integer, OMOperator.Equals, ObjectTypeID, OMConjunction.And);
                if (omError == null)
                {
                    omError = OMDataManager.DataProvider.PrepareDeleteQuery(ObjectTypeTableName, ref strQuery);
                    if (omError == null)
                    {
                        omError = OMDataManager.DataProvider.Execute(strQuery);
                        if ((omError == null) && (!string.IsNullOrEmpty(ObjectTypeDetails)))
                        {
                            xpdoc = new XPathDocument(new System.IO.StringReader(ObjectTypeDetails));
                            nodeIterator = xpdoc.CreateNavigator().Select("TYPE/FIELDCOLLECTION/FIELD");
                            // The IN list is built from each field's SCHEMAID: 11, 12 and 13 give
                            // "(11,12,13," and the last comma becomes ")", giving "(11,12,13)".
                            SchemaValues = new StringBuilder(10);
                            SchemaValues.Append("(");
                            while (nodeIterator.MoveNext())
                            {
                                SchemaValues.AppendFormat("{0},", nodeIterator.Current.SelectSingleNode("SCHEMAID").Value);
                            }
                            SchemaValues = SchemaValues.Replace(",", ")", SchemaValues.Length - 1, 1);
                            omError = OMDataManager.DataProvider.AddClause("SCHEMAID", OMFieldDataType.Integer, OMOperator.In, SchemaValues.ToString(), OMConjunction.And);
                            if (omError == null)
                            {
                                strQuery = string.Empty;
                                omError = OMDataManager.DataProvider.PrepareDeleteQuery("ALOM_SCHEMA", ref strQuery);
                                if (omError == null)
                                {
                                    omError = OMDataManager.DataProvider.Execute(strQuery);
                                }
                            }

                        }
                    }
                }
            }
            return omError;
        }

        #region Update Object Type

        /// <summary>
        /// Applies field changes made to a MOM type to its ODS mirror: it rewrites the ODS
        /// definition, alters the ODS table, brings ALOM_SCHEMA in line and rebuilds the
        /// procedures. There is no try block, so exceptions reach Execute's catch.
        /// </summary>
        private OMError UpdateObjectType(string MOMInputXML)
        {
            OMError omError = null;
            XPathDocument inputXPathDoc = null;
            XPathNavigator inputXPathNav = null;
            string NewTableName = null;

            XPathNodeIterator xpIter = null;
            string ObjectType = null;
            string StoredProceduresNamesXML = null;
            string ODSObjectName = null;
            string ODSConfigXML = null;
            string ODSType = null;
            string ObjectTypeDetails = null;
            string OperationType = null;
            XmlDocument xDoc = null;
            XmlNode xTableNode = null;
            XmlNode xFieldCollectionNode = null;
            XmlNodeList xFieldNodeList = null;
            XmlNode xFieldNode = null;
            string SchemaID = null;
            FacetType objFT = null;
            EntityType objET = null;
            string schemaValues = null;
            StringBuilder SchemaValuesStrBuilder = null;
            string strQuery = null;
            XmlNode xmlSchemaNode = null;
            UInt64 SchemaGenID = 0;
            string UpdtTypeId = null;
            
            

            inputXPathDoc = new XPathDocument(new System.IO.StringReader(MOMInputXML));
            inputXPathNav = inputXPathDoc.CreateNavigator().SelectSingleNode("INPUTXML");
            ObjectType = inputXPathNav.SelectSingleNode("OPERATION/PARAM/TYPE/TYPENAME").Value;
            // The ODS object is found by the MOM TYPENAME, and ODSConfigXML receives the whole
            // config text. When no object matches, ODSType stays empty, and the entity branch
            // reads with an empty name.
            omError = GetODSObjectName(ObjectType, out ODSObjectName, out NewTableName, out ODSType, out ODSConfigXML);
            
            if (ODSType.ToUpper() == "FACET")
            {
                objFT = new FacetType(OMDataManager);
                omError = objFT.Read(ODSObjectName, ref ObjectTypeDetails);
            }

            else
            {
                objET = new EntityType(OMDataManager);
                omError = objET.Read(ODSObjectName, ref ObjectTypeDetails);
            }

            if (omError == null)
            {
                xDoc = new XmlDocument();
                xDoc.LoadXml(ObjectTypeDetails);
                xTableNode = xDoc.SelectSingleNode("TYPE");
                xFieldCollectionNode = xDoc.SelectSingleNode("TYPE/FIELDCOLLECTION");
                

                // Only fields marked NEW, DELETE or MODIFY in the request are applied; unmarked
                // fields leave the ODS definition as it was read.
                if (inputXPathNav.Select("OPERATION/PARAM/TYPE/FIELDCOLLECTION/FIELD[@OperationType='NEW' or @OperationType='DELETE' or @OperationType='MODIFY' ]").Count > 0)
                {
                    xpIter = inputXPathNav.Select("OPERATION/PARAM/TYPE/FIELDCOLLECTION/FIELD[@OperationType='NEW' or @OperationType='DELETE' or @OperationType='MODIFY']");
                    while (xpIter.MoveNext())
                    {
                        OperationType = xpIter.Current.GetAttribute("OperationType","");
                        switch (OperationType.ToUpper())
                        { 
                            case "NEW":
                                // XML, FILE and BINDER fields get no column, so a NEW field of
                                // those types is ignored.
                                if (xpIter.Current.SelectSingleNode("FIELDTYPE").Value.ToUpper() == "XML" || xpIter.Current.SelectSingleNode("FIELDTYPE").Value.ToUpper() == "FILE" || xpIter.Current.SelectSingleNode("FIELDTYPE").Value.ToUpper() == "BINDER")
                                {
                                    break;
                                }
                                else
                                {
                                    xTableNode = xDoc.CreateElement("TABLENAME"); 
                                    xTableNode.InnerText =  NewTableName;
                                    // The request field is appended as text and then found again
                                    // by FIELDNAME; the first match wins, so a new name must not
                                    // already exist in the collection. The field then gets the ODS
                                    // table name, a new SCHEMAID, the ODS TYPEID and the NEW mark.
                                    xFieldCollectionNode.InnerXml = xFieldCollectionNode.InnerXml + xpIter.Current.OuterXml;
                                    xFieldNode = xFieldCollectionNode.SelectSingleNode("FIELD[FIELDNAME='" + xpIter.Current.SelectSingleNode("FIELDNAME").Value + "']");                                    
                                    if (xFieldNode != null)
                                    {
                                        xFieldNode.AppendChild(xTableNode); 
                                        xmlSchemaNode = xFieldNode.SelectSingleNode("SCHEMAID");
                                        ALCommon.GenerateUniqueID(ref SchemaGenID);
                                        xmlSchemaNode.InnerText = SchemaGenID.ToString();
                                        UpdtTypeId = ALCommon.GetInnerValue(ref ObjectTypeDetails, "<TYPEID>", "</TYPEID>");
                                        xFieldNode.SelectSingleNode("OBJECTTYPEID").InnerText = UpdtTypeId;
                                        ((XmlElement)xFieldNode).SetAttribute("OperationType", "NEW");
                                    }
                                    
                                }
                                break;
                            case "MODIFY":
                                // MODIFY replaces the field's children with the request's children
                                // but keeps the ODS SCHEMAID and OBJECTTYPEID. The request field
                                // must contain both elements; otherwise the lookup returns null
                                // and the assignment throws.
                                xFieldNode = xFieldCollectionNode.SelectSingleNode("FIELD[FIELDNAME='" + xpIter.Current.SelectSingleNode("FIELDNAME").Value + "']");
                                if (xFieldNode != null)
                                {
                                    SchemaID = xFieldNode.SelectSingleNode("SCHEMAID").InnerText;
                                    UpdtTypeId = xFieldNode.SelectSingleNode("OBJECTTYPEID").InnerText;
                                    xFieldNode.InnerXml = xpIter.Current.InnerXml;
                                    xFieldNode.SelectSingleNode("SCHEMAID").InnerText = SchemaID;
                                    xFieldNode.SelectSingleNode("OBJECTTYPEID").InnerText = UpdtTypeId;
                                    ((XmlElement)xFieldNode).SetAttribute("OperationType", "MODIFY");
                                }
                                break;
                            case "DELETE":
                                xFieldNode = xFieldCollectionNode.SelectSingleNode("FIELD[FIELDNAME='" + xpIter.Current.SelectSingleNode("FIELDNAME").Value + "']");
                                // DELETE only marks the field. UpdateTable drops the column, and
                                // the schema row is deleted below.
                                if (xFieldNode != null)
                                {
                                    ((XmlElement)xFieldNode).SetAttribute("OperationType", "DELETE");
                                }
                                break;
                        }
                        
                    }
                    // UpdateTable receives the whole definition with its marks, and is called only
                    // when at least one marked field was found in the request.
                    omError = OMODSDataManager.DataProvider.UpdateTable(xDoc.OuterXml);
                }
                // The schema rows of deleted fields are removed with one IN query, built the same
                // way as in DeleteAllInfo.
                if ((omError == null) && (xFieldCollectionNode.SelectNodes("FIELD[@OperationType='DELETE']").Count > 0))
                {
                    SchemaValuesStrBuilder = new StringBuilder(100);
                    SchemaValuesStrBuilder.Append("(");

                    xFieldNodeList = xFieldCollectionNode.SelectNodes("FIELD[@OperationType='DELETE']");
                    if (xFieldNodeList.Count > 0)
                    {
                        foreach (XmlNode fieldIndex in xFieldNodeList)
                        {
                            SchemaValuesStrBuilder.AppendFormat("{0},", fieldIndex.SelectSingleNode("SCHEMAID").InnerText);

                        }
                        SchemaValuesStrBuilder = SchemaValuesStrBuilder.Replace(",", ")", SchemaValuesStrBuilder.Length - 1, 1);
                        if (omError == null)
                        {
                            omError = OMDataManager.DataProvider.AddClause("SCHEMAID", OMFieldDataType.Integer, OMOperator.In, SchemaValuesStrBuilder.ToString(), OMConjunction.And);
                            if (omError == null)
                            {
                                omError = OMDataManager.DataProvider.PrepareDeleteQuery("ALOM_SCHEMA", ref strQuery);
                                if (omError == null)
                                {
                                    omError = OMDataManager.DataProvider.Execute(strQuery);

                                }
                            }

                        }
                    }
                }
                // For each modified field, the schema row is regenerated and written to the
                // ALOM_SCHEMA row with the same SCHEMAID. SCHEMAID is removed from the values so
                // that only the other columns change. The first failure returns.
                if (omError == null && xFieldCollectionNode.SelectNodes("FIELD[@OperationType='MODIFY']").Count > 0)
                {
                    xFieldNodeList = xFieldCollectionNode.SelectNodes("FIELD[@OperationType='MODIFY']");
                    foreach (XmlNode fieldIndex in xFieldNodeList)
                    {
                        if (ODSType.ToUpper() == "FACET")
                        {
                            objFT.generateSchemaXML(xDoc, fieldIndex, ref xmlSchemaNode);
                        }
                        else
                        {
                            objET.generateSchemaXML(xDoc, fieldIndex, ref xmlSchemaNode);
                        }
                        
                       schemaValues = fieldIndex.SelectSingleNode("SCHEMAID").InnerText;
                        omError = OMDataManager.DataProvider.AddClause("SCHEMAID", OMFieldDataType.Integer, OMOperator.Equals, schemaValues, OMConjunction.And);
                        xmlSchemaNode.RemoveChild(xmlSchemaNode.SelectSingleNode("SCHEMAID"));
                        if (omError != null)
                        {
                            return omError;
                        }
                        if (omError == null)
                        {
                            omError = OMDataManager.DataProvider.UpdateRecord("ALOM_SCHEMA", xmlSchemaNode.OuterXml);
                        }
                        if (omError != null)
                        {
                            return omError;
                        }
                    }
                }
                //Adding Fields to Schema Table
                if (omError == null)
                { 
                    // Only NEW fields stay in the collection, so AddSchemaEntry inserts schema
                    // rows just for them.
                    xFieldNodeList = xFieldCollectionNode.SelectNodes("FIELD[not(@OperationType='NEW')]");
                    foreach (XmlNode xmlIndex in xFieldNodeList)
                    {
                        xFieldCollectionNode.RemoveChild(xmlIndex);
                    }
                    xFieldNodeList = xFieldCollectionNode.SelectNodes("FIELD[@OperationType='NEW']");
                    if (xFieldNodeList.Count > 0)
                    {
                        omError = AddSchemaEntry(xDoc.OuterXml);
                    }
                }

                // Procedures are rebuilt from ODSConfigXML as read at the start, since field
                // changes leave the config unchanged; false keeps the config file as it is.
                if (omError == null)
                {
                    omError = deleteODSPopulationStoredProcedures(ODSObjectName, out StoredProceduresNamesXML);
                    if (omError == null)
                    {
                        omError = saveODSConfigXMLsForDeleteOperations(StoredProceduresNamesXML);
                        if (omError == null)
                        {
                            omError = createODSPopulationStoredProcedures(ODSObjectName, null, ODSConfigXML, out StoredProceduresNamesXML);
                            if (omError == null)
                            {
                                omError = saveODSConfigXMLsForCreateOperations(false, null, null, StoredProceduresNamesXML);
                            }
                        }
                    }
                }
            }
            return omError;
        }

        /// <summary>
        /// Finds the ODS object that mirrors a MOM type by its MOMObjectTypeName, and returns its
        /// name, table and ObjectType plus the full config text. A missing file returns empty
        /// outputs and no error; a missing object returns ODSConfigNodeNotFound.
        /// </summary>
        private OMError GetODSObjectName(string MOMObjectName, out string ODSObjectName, out string ODSTypeTableName, out string ODSType, out string ODSConfigXML)
        {
            OMError omError = null;
            XPathDocument XpDoc = null;
            XPathNavigator xpNav = null;
            ODSObjectName = string.Empty;
            ODSConfigXML = string.Empty;
            ODSTypeTableName = string.Empty;
            ODSType = string.Empty;

            if (File.Exists(ODSConfigXMLPath))
            {
                XpDoc = new XPathDocument(ODSConfigXMLPath);
                ODSConfigXML = XpDoc.CreateNavigator().SelectSingleNode("ODSMOMSchemaConfiguration").OuterXml;
                xpNav = XpDoc.CreateNavigator().SelectSingleNode("ODSMOMSchemaConfiguration/RelatedMOMObjectsForODS/ODSObject[@MOMObjectTypeName='" + MOMObjectName + "']");

                if (xpNav != null)
                {
                    ODSObjectName = xpNav.GetAttribute("ODSObjectTypeName", "");
                    ODSTypeTableName = xpNav.GetAttribute("ODSObjectTypeTableName", "");
                    ODSType = xpNav.GetAttribute("ObjectType", "");
                }
                else
                {
                    omError = new OMError(OMErrorCodes.ODSConfigNodeNotFound, "ODS Object:" + ODSObjectName + " Not Found", OMErrorObjectType.ObjectManager, MOMObjectName, OMErrorType.UserWarning, null, null);
                }
            }
            return omError;
        }


#endregion

        #region "Delete Object"

        private OMError DeleteObjectType(string MOMInputXML)
        {
            OMError omError = null;
            XPathDocument inputXPathDoc = null;
            XPathNavigator inputXPathNav = null;

            string ObjectType = null;
            string TableName = null;
            string Param = null;
            string ODSObjectName = null;
            string ODSTypeTableName = null;
            string ObjectTypeDetails = null;
			EntityType objET;
            FacetType objFT;
            string StoredProceduresNamesXML = null;
            string AssociationXML = null;
            string ObjectTypeID = null;
            Hashtable ObjectsTobeDeleted = null;
            string UpdatedConfigXML = null;
            

            inputXPathDoc = new XPathDocument(new System.IO.StringReader(MOMInputXML));
            inputXPathNav = inputXPathDoc.CreateNavigator().SelectSingleNode("INPUTXML");
            // OBJECTNAME selects ENTITYTYPE or FACETTYPE, and PARAM's text is the MOM type id,
            // used to find the ODS object by its MOMObjectTypeID attribute.
            ObjectType = inputXPathNav.SelectSingleNode("OPERATION/OBJECTNAME").Value;
            Param = inputXPathNav.SelectSingleNode("OPERATION/PARAM").Value;
            // Output order: TableName receives the ODS table name, ODSTypeTableName the ObjectType
            // attribute, and ObjectTypeID the ODS type id, which is what the reads below use.
            omError = GetODSObjectName_Ex(Param, out ODSObjectName, out TableName, out ODSTypeTableName, out ObjectTypeID);
            // A MOM type with no ODS mirror skips everything below and returns null.
            if (!string.IsNullOrEmpty(ObjectTypeID) && omError == null)
            {
                switch (ObjectType.ToUpper())
                {
                    // Entity: the ODS table, type row and schema rows go first, then the
                    // relationship rows where the ODS type is the container and where it is
                    // contained. Each failure breaks out with its error.
                    case "ENTITYTYPE":
                        objET = new EntityType(OMDataManager);
                        omError = objET.Read(Convert.ToUInt64(ObjectTypeID), ref ObjectTypeDetails);
                        if (omError != null)
                        {
                            break;
                        }
                        omError = DeleteAllInfo(TableName, "ALOM_ENTITYTYPE", ObjectTypeID, "ENTITYTYPEID", ObjectTypeDetails);
                        if (omError != null)
                        {
                            break;
                        }
                        RelationshipType RelationshipTypeObj = null;
                        RelationshipTypeObj = new RelationshipType(OMDataManager);
                        omError = RelationshipTypeObj.ReadAllByContainerType(Convert.ToUInt64(ObjectTypeID), "ENTITY", "", ref AssociationXML);
                        if (omError != null)
                        {
                            break;
                        }
                        omError = DeleteRelations(AssociationXML);
                        if (omError != null)
                        {
                            break;
                        }
                        omError = RelationshipTypeObj.ReadAllByContainsType(Convert.ToUInt64(ObjectTypeID), "ENTITY", "", ref AssociationXML);
                        if (omError != null)
                        {
                            break;
                        }
                        omError = DeleteRelations(AssociationXML);
                        break;
                    // Facet: relationships are removed before the table and type rows. A
                    // RelationshipTypeReadingFailed on the contained side is treated as having no
                    // relationships.
                    case "FACETTYPE":
                        objFT = new FacetType(OMDataManager);
                        omError = objFT.Read(Convert.ToUInt64(ObjectTypeID), ref ObjectTypeDetails);
                        if (omError == null)
                        {
                            RelationshipType objRelationType = null;
                            objRelationType = new RelationshipType(OMDataManager);
                            omError = objRelationType.ReadAllByContainerType(Convert.ToUInt64(ObjectTypeID), "FACET", "", ref AssociationXML);
                            if (omError == null)
                            {
                                omError = DeleteRelations(AssociationXML);
                                if (omError == null)
                                {
                                    omError = objRelationType.ReadAllByContainsType(Convert.ToUInt64(ObjectTypeID), "FACET", "", ref AssociationXML);
                                    if ((omError != null) && (omError.ErrorCode == OMErrorCodes.RelationshipTypeReadingFailed))
                                    {
                                        omError = null;
                                    }
                                    if (omError == null)
                                    {
                                        omError = DeleteRelations(AssociationXML);
                                        if (omError == null)
                                        {
                                            omError = DeleteAllInfo(TableName, "ALOM_FACETTYPE", ObjectTypeID, "FACETTYPEID", ObjectTypeDetails);
                                        }  
                                    }   
                                }
                            }
                        }
                        break;
                }
            }
            if (!string.IsNullOrEmpty(ODSObjectName) && omError == null)
            {
                // Removes the object, and dependent objects left without any reference, from an
                // in-memory copy of the config; the file is written only at the end.
                omError = DeleteODSObject(ODSObjectName, out UpdatedConfigXML, out ObjectsTobeDeleted);
                if (omError == null)
                {
                    omError = deleteODSPopulationStoredProcedures(ODSObjectName, out StoredProceduresNamesXML);
                    if (omError == null)
                    {
                        omError = saveODSConfigXMLsForDeleteOperations(StoredProceduresNamesXML);
                    }
                    // Each dependent ODS type is read by id and removed like the main one, and its
                    // procedures are dropped and deregistered using its TYPENAME. Hashtable order
                    // is not defined, so dependents are handled in no fixed order. The first
                    // failure returns before the config is written.
                    if (ObjectsTobeDeleted.Count > 0)
                    {
                        IDictionaryEnumerator enumerator = ObjectsTobeDeleted.GetEnumerator();
                        while (enumerator.MoveNext())
                        {
                            
                            if (enumerator.Value.ToString() == "FACET")
                            {
                                objFT = new FacetType(OMDataManager);
                                omError = objFT.Read(Convert.ToUInt64(enumerator.Key),ref ObjectTypeDetails);
                                if (omError != null)
                                {
                                    return omError;
                                }
                                else
                                {
                                    TableName = ALCommon.GetInnerValue(ref ObjectTypeDetails, "<TABLENAME>", "</TABLENAME>");
                                    omError = DeleteAllInfo(TableName, "ALOM_FACETTYPE", enumerator.Key.ToString(), "FACETTYPEID", ObjectTypeDetails);
                                    if (omError != null)
                                    {
                                        return omError;
                                    }
                                }
                            }

                            else
                            {
                                objET = new EntityType(OMDataManager);
                                omError = objET.Read(Convert.ToUInt64(enumerator.Key), ref ObjectTypeDetails);
                                if (omError != null)
                                {
                                    return omError;
                                }
                                else
                                {
                                    TableName = ALCommon.GetInnerValue(ref ObjectTypeDetails, "<TABLENAME>", "</TABLENAME>");
                                    omError = DeleteAllInfo(TableName, "ALOM_ENTITYTYPE", enumerator.Key.ToString(), "ENTITYTYPEID", ObjectTypeDetails);
                                    if (omError != null)
                                    {
                                        return omError;
                                    }
                                }
                            }
                            TableName = null;
                            // The TYPENAME of the dependent type is also its ODS object name, from
                            // which the procedure names are built.
                            TableName = ALCommon.GetInnerValue(ref ObjectTypeDetails, "<TYPENAME>", "</TYPENAME>");
                            if (!string.IsNullOrEmpty(TableName))
                            {
                                omError = deleteODSPopulationStoredProcedures(TableName, out StoredProceduresNamesXML);
                                if (omError == null)
                                {
                                    omError = saveODSConfigXMLsForDeleteOperations(StoredProceduresNamesXML);
                                    if (omError != null)
                                    {
                                        return omError;
                                    }
                                }
                            }


                        }//end while

                    }

                    // The updated config is written only when every step succeeded.
                    if (omError == null && !string.IsNullOrEmpty(UpdatedConfigXML))
                    {
                        File.WriteAllText(ODSConfigXMLPath,UpdatedConfigXML);
                    }
                }

            }

            return omError;
        }

        private OMError DeleteRelations(string AssociationXML)
        {
            XPathDocument tmpXPathDoc = null;
            OMError omError = null;
            StringBuilder AssociationMasterValuesStrBuilder = null;
            string strQuery = null;
            XPathNodeIterator resultsNode = null;
            // Deletes every listed RELATIONSHIPTYPEID with one IN query through the MOM-side
            // provider; ids 5 and 9 give "(5,9)". Null or empty XML, or XML with no relationship
            // nodes, deletes nothing and returns null.
            if ((AssociationXML != "") && (AssociationXML != null))
            {
                tmpXPathDoc = new XPathDocument(new System.IO.StringReader(AssociationXML));
                resultsNode = tmpXPathDoc.CreateNavigator().Select("RELATIONSHIPTYPECOLLECTION/RELATIONSHIPTYPE");

                if (resultsNode.Count > 0)
                {
                    AssociationMasterValuesStrBuilder = new StringBuilder(10);
                    AssociationMasterValuesStrBuilder.Append("(");
                    while (resultsNode.MoveNext())
                    {
                        AssociationMasterValuesStrBuilder.AppendFormat("{0},", resultsNode.Current.SelectSingleNode("RELATIONSHIPTYPEID").Value);
                    }
                    AssociationMasterValuesStrBuilder = AssociationMasterValuesStrBuilder.Replace(",", ")", AssociationMasterValuesStrBuilder.Length - 1, 1);
                    omError = OMDataManager.DataProvider.AddClause("RELATIONSHIPTYPEID", OMFieldDataType.Integer, OMOperator.In, AssociationMasterValuesStrBuilder.ToString(), OMConjunction.And);
                    if (omError == null)
                    {
                        omError = OMDataManager.DataProvider.PrepareDeleteQuery("ALOM_RELATIONSHIPTYPES", ref strQuery);
                        if (omError != null)
                        {
                            return omError;
                        }
                        omError = OMDataManager.DataProvider.Execute(strQuery);
                    }
                }
            }

            return omError;
        }

        private OMError GetODSObjectName_Ex(string MOMObjectTypeID, out string ODSObjectName, out string ODSTypeTableName, out string ODSType, out string ODSObjectTypeID)
        {
            OMError omError = null;
            XPathDocument XpDoc = null;
            XPathNavigator xpNav = null;
            // There is no existence check: a missing config file makes the XPathDocument
            // constructor throw, and the exception reaches Execute's catch. The outputs stay empty
            // when no ODSObject has this MOMObjectTypeID.
            XpDoc = new XPathDocument(ODSConfigXMLPath);
            ODSObjectName = string.Empty;
            ODSTypeTableName = string.Empty;
            ODSType = string.Empty;
            ODSObjectTypeID = string.Empty;
            xpNav = XpDoc.CreateNavigator().SelectSingleNode("ODSMOMSchemaConfiguration/RelatedMOMObjectsForODS/ODSObject[@MOMObjectTypeID='" + MOMObjectTypeID + "']");

            if (xpNav != null)
            {
                ODSObjectName = xpNav.GetAttribute("ODSObjectTypeName", "");
                ODSTypeTableName = xpNav.GetAttribute("ODSObjectTypeTableName", "");
                ODSType = xpNav.GetAttribute("ObjectType", "");
                ODSObjectTypeID = xpNav.GetAttribute("ODSObjectTypeID", "");
            }
            return omError;
        }

        private OMError DeleteODSObject(string ODSObjectName, out string UpdateConfigXML, out Hashtable ObjectsTobeDeleted)
        {
            XmlDocument xDoc = null;
            XmlNode ODSObject = null;
            XmlNode RelatedODSObjects = null;
            XmlNode RelatedODSObjectNode = null;
            OMError omError = null;
            string mommObjectTypeName = null;
            XmlNodeList ODSConfigNodeList = null;
            UpdateConfigXML = string.Empty;
            ObjectsTobeDeleted = new Hashtable();
            if (!File.Exists(ODSConfigXMLPath))
            {

                omError = new OMError(OMErrorCodes.ODSConfigXMLDoesNotExist,"MOM Schema Config File at path :" + ODSConfigXMLPath +" not found.", OMErrorObjectType.ObjectManager,ODSObjectName,OMErrorType.UserWarning,null,null);
                return omError;
            }
            xDoc = new XmlDocument();
            xDoc.Load(ODSConfigXMLPath);
            ODSObject = xDoc.SelectSingleNode("ODSMOMSchemaConfiguration/RelatedMOMObjectsForODS/ODSObject[@ODSObjectTypeName='" + ODSObjectName + "']");
            if (ODSObject == null)
            {
                omError = new OMError(OMErrorCodes.ODSConfigNodeNotFound,"ODS Object:" + ODSObjectName+" not found in MOM Schema config XML.", OMErrorObjectType.ObjectManager,ODSObjectName,OMErrorType.UserWarning,null,null);
                return omError;
            }
            RelatedODSObjects = xDoc.SelectSingleNode("ODSMOMSchemaConfiguration/RelatedMOMObjectsForODS");
            mommObjectTypeName = ((XmlElement)ODSObject).GetAttribute("MOMObjectTypeName");
            // The object is removed first, so the search below only sees the remaining objects.
            RelatedODSObjects.RemoveChild(ODSObject);
            if(!string.IsNullOrEmpty(mommObjectTypeName))
            {
                // Other objects holding a Field for the removed object's MOM type are candidates.
                // A candidate is removed and returned in ObjectsTobeDeleted, keyed by its
                // ODSObjectTypeID with its ObjectType as value, only when no Field anywhere refers
                // to the candidate's own MOM type. A repeated ODSObjectTypeID makes Hashtable.Add
                // throw ArgumentException.
                ODSConfigNodeList = RelatedODSObjects.SelectNodes("ODSObject[MOMPrimaryKeyAsODSFields/Field[@MOMObjectTypeName='" + mommObjectTypeName + "']]");
                foreach (XmlNode xNode in ODSConfigNodeList)
                {
                    RelatedODSObjectNode = xDoc.SelectSingleNode("ODSMOMSchemaConfiguration/RelatedMOMObjectsForODS/ODSObject/MOMPrimaryKeyAsODSFields/Field[@MOMObjectTypeName='" + ((XmlElement)xNode).GetAttribute("MOMObjectTypeName") + "']");
                    if (RelatedODSObjectNode == null)
                    {
                        ObjectsTobeDeleted.Add(((XmlElement)xNode).GetAttribute("ODSObjectTypeID"), ((XmlElement)xNode).GetAttribute("ObjectType"));
                        RelatedODSObjects.RemoveChild(xNode);
                    }
                }
            }
            // The edited text is returned but not saved; DeleteObjectType writes it once all
            // database work has succeeded.
            UpdateConfigXML= xDoc.OuterXml;
            return omError;

        }

        private OMError GetODSRelationshipsFromConfig(string MOMRelName, out XPathNodeIterator xpIter_ODSRelns)
        {
            OMError omError = null;
            XPathDocument XpDoc = null;
            xpIter_ODSRelns = null;
            
            if (File.Exists(ODSConfigXMLPath))
            {
                XpDoc = new XPathDocument(ODSConfigXMLPath);
                // The iterator spans all ODS objects. The file is read fully into memory, so later
                // edits to the file do not change what the iterator returns. A missing file gives
                // a null iterator and an error.
                xpIter_ODSRelns = XpDoc.CreateNavigator().Select("ODSMOMSchemaConfiguration/RelatedMOMObjectsForODS/ODSObject/MOMPrimaryKeyAsODSFields/Field[@MOMRelationshipName='" + MOMRelName + "']");
            }
            else
            {
                omError = new OMError(OMErrorCodes.ODSConfigXMLDoesNotExist, "ODS Schema Configuration XML not found", OMErrorObjectType.ObjectManager, "ODS", OMErrorType.UserWarning, null, null);
            }
            return omError;
        }

        #endregion


        /// <summary>
        /// Shared by all instances. It serializes CREATE TABLE in CreateTable, the drop in
        /// DisAssociateRelationship and the inserts in CreateRecord; file writes are not done under
        /// it.
        /// </summary>
        private static Object Lock = new object();
        #endregion//Private Methods
    }
    
}
