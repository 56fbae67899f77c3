/*
 * Manages entity types, each kept as an ALOM_ENTITYTYPE row, one ALOM_SCHEMA row per field, a
 * table and an XSD file. Create prepares inserts and a create-table statement, runs them under a
 * static lock, adds an EVERYONE clause to the default access rule and writes the XSD. Update
 * rewrites the type row, applies per-field NEW, MODIFY and DELETE operations, alters the table and
 * regenerates the XSD. Delete clears dependent access and relationship records before the table,
 * rows and file. Read and ReadAll reshape stored rows into the TYPE layout Create accepts. The
 * CRUD APIs create and close a data manager only when none is set.
 */
using System;
using System.Data;
using System.Xml;
using Welbeza.ObjectManager.AccessControl;
using Welbeza.ObjectManager.NamedHierarchy;
using System.Text;
using System.Collections;
using System.IO;
using System.ComponentModel;
using System.Collections.Specialized;
using System.Xml.Schema;
using Welbeza.Diagnostic;
using System.Xml.Serialization;
using System.Threading;
using Welbeza.DataAccessLayer;
using Welbeza.ObjectManager.OMCommon;

namespace Welbeza.ObjectManager.ETFTManagement
{
    /// <summary>
    /// This class represents EntityType that is subclass of ObjectManagerBase
    /// </summary>
    class EntityType : ObjectManagerBase
    {
        #region Constructors
        /// <summary>
        /// Adds no setup of its own beyond the base class. When OMDataManager is still null at call
        /// time, Create, Update, Delete, Read and ReadAll each build a manager from TenantName and
        /// close it again in their finally block.
        /// </summary>
        public EntityType()
        {
        }
        /// <summary>
        /// This parameterized constructor is used by GlobalOMs class.
        /// This provides initialization for OMDataManager also.
        /// </summary>
        /// <param name="UserID">
        /// unique identifier of the user who is logged in.
        /// </param>
        /// <param name="CurrentLanguage">
        /// The client's language in which the API messages need to be returned.
        /// </param>
        /// <param name="TenantName">
        /// Name of the Tenant.
        /// </param>
        public EntityType(ulong UserID, string CurrentLanguage, string TenantName)
            : base(UserID, CurrentLanguage, TenantName)
        {
        }
        /// <summary>
        /// This constructor is meant to be called from Domain objects.  It provides
        /// initialization for OMDataManager.
        /// </summary>
        /// <param name="DataManagerObj"></param>
        public EntityType(DataManager DataManagerObj)
            : base(DataManagerObj)
        {
        }
        /// <summary>
        /// Overloaded Constructor which takes OMDataManagerReader and OMDataManagerWriter objects.
        /// This constructor is meant to be called from OM Web Service.
        /// </summary>
        /// <param name="OMDataReader">Data Reader Object</param>
        /// <param name="OMDataWriter">Data Writer Object</param>
        public EntityType(DataManagerReader OMDataReader, DataManagerWriter OMDataWriter)
            : base(OMDataReader,OMDataWriter)
        {
        }
        /// <summary>
        /// This parameterized constructor is used by Rules Manager
        /// This provides initialization for OMDataManager also
        /// </summary>
        /// <param name="UserID">
        /// unique identifier of the user who is logged in
        /// </param>
        /// <param name="CurrentLanguage">
        /// The client's language in which the API messages need to be returned
        /// </param>
        /// <param name="TenantName">
        /// Name of the Tenant
        /// </param>
        /// <param name="DataManagerObj">Data Manager</param>
        public EntityType(ulong UserID, string CurrentLanguage, string TenantName,DataManager DataManagerObj)
            : base(UserID, CurrentLanguage, TenantName,DataManagerObj)
        {
        }
        #endregion

        /// <summary>
        /// Static, so one monitor is shared by every EntityType instance in the process. Create
        /// holds it from running the batched inserts until the default-rule clause has been added,
        /// so those three database steps of concurrent Create calls do not interleave. The XSD file
        /// is written only after the lock is released.
        /// </summary>
        static private object Lock = new object();
        /// <summary>
        /// This function returns table name for the entity type using the given type name
        /// </summary>
        /// <param name="TypeName">
        /// Entity Type name
        /// </param>
        /// <returns></returns>
        private string generateTableName(string TypeName)
        {
            // Produces the prefix ALENT_ followed by the upper-cased type name, so a type named
            // Customer gets the table ALENT_CUSTOMER. Two names that differ only in case therefore
            // map to the same table name. A null name throws from ToUpper and the exception
            // reaches Create, which reports it as a creation failure.
            StringBuilder sbExceptionData = null;
            try
            {
                 sbExceptionData = new StringBuilder();
                sbExceptionData.AppendFormat("{0}{1}", "ALENT_", TypeName.ToUpper());
                
                return sbExceptionData.ToString();
            }
            catch (Exception ex)
            {
                // Exceptions are passed upward; it is the catch in Create that turns them into an
                // OMError.
                throw (ex);
            }
        }

        /// <summary>
        /// This method generates the entity type node which has been revamped.
        /// </summary>
        /// <param name="TypeNode">
        /// The TYPE node from input xml.
        /// </param>
        /// <param name="TableName">
        /// The table name for the entity type.
        /// </param>
        /// <param name="EntityTypeXMLDocument">
        /// Return the generated entity type document.
        /// </param>
        public void generateEntityTypeXML(XmlNode TypeNode, string TableName, ref XmlDocument EntityTypeXMLDocument)
        {
            string TypeID;
            string TypeName;
            string Description;
            string isBuiltIn;

            XmlNode EntityTypeNode;
            XmlNode TypeIDNode;
            XmlNode TypeNameNode;
            XmlNode TableNameNode;
            XmlNode isBuiltInNode;
            XmlNode TypeIDForClone;
            XmlNode TypeNameForClone;
            XmlNode DescriptionNode;
            XmlNode isBuiltInForClone;

            try
            {
                // TYPEID and TYPENAME must exist under TYPE: SelectSingleNode gives null for a
                // missing element, reading InnerText then throws, and the calling API reports the
                // exception.
                TypeIDForClone = TypeNode.SelectSingleNode("TYPEID");
                TypeID = TypeIDForClone.InnerText;

                TypeNameForClone = TypeNode.SelectSingleNode("TYPENAME");
                TypeName = TypeNameForClone.InnerText;

                // An absent TYPEDESCRIPTION is written as an empty element, so updateEntityType
                // sends an empty description whenever the update input omits it.
                DescriptionNode = TypeNode.SelectSingleNode("TYPEDESCRIPTION");
                if (DescriptionNode == null)
                {
                    Description = "";
                }
                else
                {
                    Description = DescriptionNode.InnerText;
                }

                // An absent ISBUILTIN becomes 0; as with the description, updateEntityType then
                // sends 0 rather than leaving the stored flag untouched.
                isBuiltInForClone = TypeNode.SelectSingleNode("ISBUILTIN");
                if (isBuiltInForClone == null)
                {
                    isBuiltIn = "0";
                }
                else
                {
                    isBuiltIn = isBuiltInForClone.InnerText;
                }

                // A fresh document replaces whatever the ref argument held. Create passes it to
                // PrepareInsertQuery and updateEntityType to UpdateRecord, both for
                // ALOM_ENTITYTYPE, so each child element is one column value of that row.
                // ENTITYTYPEID comes first, and updateEntityType strips it before the update.
                EntityTypeXMLDocument = new XmlDocument();
                EntityTypeNode = EntityTypeXMLDocument.CreateNode(XmlNodeType.Element, "ENTITYTYPE", "");
                EntityTypeXMLDocument.AppendChild(EntityTypeNode);

                TypeIDNode = EntityTypeXMLDocument.CreateNode(XmlNodeType.Element, "ENTITYTYPEID", "");
                TypeIDNode.InnerText = TypeID;
                EntityTypeNode.AppendChild(TypeIDNode);

                TypeNameNode = EntityTypeXMLDocument.CreateNode(XmlNodeType.Element, "ENTITYTYPENAME", "");
                TypeNameNode.InnerText = TypeName;
                EntityTypeNode.AppendChild(TypeNameNode);

                // TABLENAME is the caller's value, not anything from TypeNode: Create passes the
                // name generated from TYPENAME and updateEntityType the name read back from the
                // database, so an update never changes the stored table name.
                TableNameNode = EntityTypeXMLDocument.CreateNode(XmlNodeType.Element, "TABLENAME", "");
                TableNameNode.InnerText = TableName;
                EntityTypeNode.AppendChild(TableNameNode);

                isBuiltInNode = EntityTypeXMLDocument.CreateNode(XmlNodeType.Element, "ISBUILTIN", "");
                isBuiltInNode.InnerText = isBuiltIn;
                EntityTypeNode.AppendChild(isBuiltInNode);

                // PRIMARYKEY is required under TYPE and is copied with all its children.
                // ImportNode is needed because TypeNode belongs to the input document, and a node
                // owned by another document cannot be appended directly; a missing PRIMARYKEY
                // makes the call fail.
                EntityTypeNode.AppendChild(EntityTypeXMLDocument.ImportNode(TypeNode.SelectSingleNode("PRIMARYKEY"), true));

                // The description is created last, so the element order is ID, name, table,
                // built-in flag, primary key, description.
                DescriptionNode = EntityTypeXMLDocument.CreateNode(XmlNodeType.Element, "TYPEDESCRIPTION", "");
                DescriptionNode.InnerText = Description;
                EntityTypeNode.AppendChild(DescriptionNode);

            }
            catch (Exception ex)
            {
                throw (ex);
            }

        }
        /// <summary>
        /// This method generates the schema node which has been revamped.
        /// </summary>
        /// <param name="InputXMLDocument">
        /// Input XML document.
        /// </param>
        /// <param name="FieldNode">
        /// Field node.
        /// </param>
        /// <param name="SchemaNode">
        /// Generated schema node using Input XML.
        /// </param>
        public void generateSchemaXML(XmlDocument InputXMLDocument, XmlNode FieldNode, ref XmlNode SchemaNode)
        {
            int NodeCount = 0;

            try
            {

                // The SCHEMA element is created by the input document but left unattached, so
                // callers can append more nodes to it (updateSchema adds TABLENAME for new fields)
                // and then use only its OuterXml.
                SchemaNode = InputXMLDocument.CreateNode(XmlNodeType.Element, "SCHEMA", "");

                //Retrieve the count of child nodes in the field node
                NodeCount = FieldNode.ChildNodes.Count;

                // Each child of the FIELD is deep-cloned, leaving FieldNode itself unchanged.
                // Everything under FIELD is carried over, including elements Create adds
                // beforehand such as TABLENAME and a filled-in FIELDSIZE, so the schema row
                // reflects those additions. An empty FIELD gives an empty SCHEMA.
                for (int Loop = 0; Loop < NodeCount; Loop++)
                {
                    SchemaNode.AppendChild(FieldNode.ChildNodes[Loop].CloneNode(true));
                }
            }
            catch (Exception ex)
            {
                throw (ex);
            }

        }
        /// <summary>
        /// This method generates the XSD for given type which has been revamped.
        /// </summary>
        /// <param name="TypeNode">
        /// The TYPE node from the input xml.
        /// </param>
        private void generateXSD(XmlNode TypeNode)
        {

            int intTemp = 0;

            XmlNode FieldCollectionNode;
            XmlNode TypeNameNode;
            XmlNodeList FieldNodeList;
            XmlNode FieldNameNode;
            XmlNode FieldTypeNode;
            XmlNode isMandatoryNode;
            XmlNode isPrimaryKeyNode;

            string FieldName;
            string FieldType;
            string isMandatory;
            string isPrimaryKey;

            StringBuilder sbTemp = null;
            XmlSchema Schema;
            XmlSchemaInclude commonSchemaInclude;
            XmlSchemaElement TypeSchemaElement;
            XmlSchemaSequence objXmlSchemaSequence;
            XmlSchemaElement objXmlSchemaElement;
            XmlNamespaceManager objXmlNamespaceManager;
            Stream fileStream = null;
            StreamWriter writer = null;
            string strInstalledPath = null;
            XmlSchemaComplexType objXsdComplexType;
            IXMLRepository iXmlRepsoitory = null;
            string strXsdPath = string.Empty; 
            
            //Retrieving Type Name and Field Collection Nodes
            try
            {
                // TYPENAME and FIELDCOLLECTION must be present under TypeNode; a missing one
                // throws here, and Create or Update reports the exception.
                TypeNameNode = TypeNode.SelectSingleNode("TYPENAME");
                FieldCollectionNode = TypeNode.SelectSingleNode("FIELDCOLLECTION");
                FieldNodeList = FieldCollectionNode.SelectNodes("FIELD");

                // Every generated schema includes ../System/Common.xsd, relative to the folder the
                // XSD is written to. The type names CURRENCY, BOOLEAN, IDRULE and DateTimeType
                // used below are not defined in this file, so they can only resolve through an
                // included schema.
                Schema = new XmlSchema();
                commonSchemaInclude = new XmlSchemaInclude();
                commonSchemaInclude.SchemaLocation = "../System/Common.xsd";
                Schema.Includes.Add(commonSchemaInclude); 

                XmlNodeList ItemsWithTypeXML = null;
                // The XPath starts with //, so it searches the whole document that owns TypeNode,
                // not just this TYPE. Its comparison with XML is case-sensitive, while the switch
                // below upper-cases FIELDTYPE, so a field typed xml gets an XML element type but
                // no per-field include.
                ItemsWithTypeXML = TypeNode.SelectNodes("//TYPE/FIELDCOLLECTION/FIELD[FIELDTYPE/text()='XML']");
                if (ItemsWithTypeXML != null && ItemsWithTypeXML.Count > 0)
                {
                    // Only XML fields carrying an XSDPATH element are considered; that element's
                    // text is not used, only its presence. The repository is then asked for a
                    // stored path under the upper-cased type and field names, and only a non-empty
                    // answer adds an include. For type Order and field Lines the include is
                    // ../Type/ORDER_LINES.xsd.
                    iXmlRepsoitory = OMDataManager.XMLRepository;

                    foreach (XmlNode item in ItemsWithTypeXML)
                    {
                        if (item.SelectSingleNode("XSDPATH") != null)
                        {
                            strXsdPath = null;
                            iXmlRepsoitory.RetrieveXSDPath(TypeNameNode.InnerText.Trim().ToUpper(), item.SelectSingleNode("FIELDNAME").InnerText.Trim().ToUpper(), out strXsdPath);
                            if(strXsdPath !=null && strXsdPath.Trim().Length>0)
                            {
                                commonSchemaInclude = new XmlSchemaInclude();
                                commonSchemaInclude.SchemaLocation = "../Type/" + TypeNameNode.InnerText.Trim().ToUpper() + "_" + item.SelectSingleNode("FIELDNAME").InnerText.Trim().ToUpper() + ".xsd";
                                Schema.Includes.Add(commonSchemaInclude);
                            }
                        }
                    }
                }


                //Generating XSD


                TypeSchemaElement = new XmlSchemaElement();
                // The schema has one top-level element named after the upper-cased type name; its
                // complex type holds a sequence listing the fields in the order they appear in
                // FIELDCOLLECTION.
                Schema.Items.Add(TypeSchemaElement);
                TypeSchemaElement.Name = TypeNameNode.InnerText.ToUpper();

                objXsdComplexType = new XmlSchemaComplexType();
                TypeSchemaElement.SchemaType = objXsdComplexType;
                objXmlSchemaSequence = new XmlSchemaSequence();
                objXsdComplexType.Particle = objXmlSchemaSequence;
                
                // FIELDNAME and FIELDTYPE are required on every FIELD. ISMANDATORY and
                // ISPRIMARYKEY default to FALSE when absent.
                foreach (XmlNode field in FieldNodeList)
                {
                    FieldNameNode = field.SelectSingleNode("FIELDNAME");
                    FieldName = FieldNameNode.InnerText;
                    FieldTypeNode = field.SelectSingleNode("FIELDTYPE");
                    FieldType = FieldTypeNode.InnerText;
                    isMandatoryNode = field.SelectSingleNode("ISMANDATORY");
                    if (isMandatoryNode == null)
                        isMandatory = "FALSE";
                    else
                        isMandatory = isMandatoryNode.InnerText;

                    isPrimaryKeyNode = field.SelectSingleNode("ISPRIMARYKEY");
                    if (isPrimaryKeyNode == null) isPrimaryKey = "FALSE";
                    else isPrimaryKey = isPrimaryKeyNode.InnerText;

                    // The element joins the sequence before its name and type are set; the
                    // sequence holds the same object, so the later assignments still appear in the
                    // written schema.
                    objXmlSchemaElement = new XmlSchemaElement();
                    objXmlSchemaSequence.Items.Add(objXmlSchemaElement);
                    objXmlSchemaElement.Name = FieldName;

                    // FIELDTYPE is trimmed and upper-cased, so string and STRING match alike.
                    // STRING, DECIMAL and non-key INTEGER map to built-in XML Schema types;
                    // CURRENCY, BOOLEAN and DATETIME map to unqualified names; a type outside
                    // these cases leaves SchemaTypeName unset.
                    switch (FieldType.Trim().ToUpper())
                    {
                        case "STRING":
                            objXmlSchemaElement.SchemaTypeName=new XmlQualifiedName("string","http://www.w3.org/2001/XMLSchema");
                            break;
                        case "CURRENCY":
                            objXmlSchemaElement.SchemaTypeName = new XmlQualifiedName("CURRENCY");
                            break;
                        case "BOOLEAN":
                            objXmlSchemaElement.SchemaTypeName= new XmlQualifiedName("BOOLEAN");
                            break;
                        case "INTEGER":
                            // An INTEGER primary key uses IDRULE instead of xs:integer. The test
                            // accepts TRUE in any casing, but a value such as 1 or yes counts as
                            // not a primary key.
                            if (isPrimaryKey.ToUpper().Equals("TRUE"))
                            {
                                objXmlSchemaElement.SchemaTypeName = new XmlQualifiedName("IDRULE");
                            }
                            else
                            {
                                objXmlSchemaElement.SchemaTypeName = new XmlQualifiedName("integer", "http://www.w3.org/2001/XMLSchema");
                            }
                            break;
                        case "DECIMAL":
                            objXmlSchemaElement.SchemaTypeName = new XmlQualifiedName("decimal", "http://www.w3.org/2001/XMLSchema");
                            break;
                        case "DATETIME":
                            objXmlSchemaElement.SchemaTypeName = new XmlQualifiedName("DateTimeType");
                            break;
                        // An XML field refers to a type named after the field: field Lines becomes
                        // LINESTYPE. That name is not defined here and can only resolve through
                        // the per-field include added above.
                        case "XML":
                            objXmlSchemaElement.SchemaTypeName = new XmlQualifiedName(Convert.ToString(FieldName.Trim().ToUpper() + "TYPE"));
                            break;
                    }

                    // Mandatory and primary-key fields must occur exactly once (MinOccurs and
                    // MaxOccurs both 1); every other field is optional, with MinOccurs 0 and
                    // MaxOccurs 1.
                    if (isMandatory.ToUpper().Equals("TRUE") || isPrimaryKey.ToUpper().Equals("TRUE"))
                    {
                        intTemp = 1;
                        objXmlSchemaElement.MaxOccurs = intTemp;
                        objXmlSchemaElement.MinOccurs = intTemp;
                    }
                    else
                    {
                        intTemp = 1;
                        objXmlSchemaElement.MaxOccurs = intTemp;
                        intTemp = 0;
                        objXmlSchemaElement.MinOccurs = intTemp;
                    }
                }

                objXmlNamespaceManager = new XmlNamespaceManager(new NameTable());
                // Maps the prefix "Welbeza" to the XML Schema namespace, so the written file
                // qualifies xs types with that prefix.
                objXmlNamespaceManager.AddNamespace("Welbeza", "http://www.w3.org/2001/XMLSchema");
                
                // The output file is the installed path from the registry, followed by
                // Configuration\XSD\Type\ and the type name exactly as given in TYPENAME, not
                // upper-cased. The format inserts no separator, so the file lands in that folder
                // only when the stored path ends with one.
                strInstalledPath = RegistrySettings.ReadValue("SOFTWARE\\WELBEZA", "Installed Path");

                sbTemp = new StringBuilder();
                sbTemp.AppendFormat("{0}Configuration\\XSD\\Type\\{1}.xsd", strInstalledPath, TypeNameNode.InnerText);

                // If TYPENAME contains segments such as ..\ that resolve outside the Type folder,
                // an ArgumentException is thrown before any file is opened, and Create or Update
                // reports it as a failure.
                if (!isFileInFolder(string.Format("{0}Configuration\\XSD\\Type\\", strInstalledPath), sbTemp.ToString()))
                {
                    throw new ArgumentException("Invalid EntityType name for XSD file: " + TypeNameNode.InnerText);
                }
                
                // FileMode.Create overwrites an existing file of the same name, which is how a
                // regeneration during Update replaces the previous schema.
                fileStream = new FileStream(sbTemp.ToString(), System.IO.FileMode.Create, System.IO.FileAccess.ReadWrite);

                writer = new StreamWriter(fileStream);
                // Schema.Write serializes through the namespace manager set up above; closing the
                // writer flushes the text and closes the underlying file stream too.
                Schema.Write(writer, objXmlNamespaceManager);
                writer.Close();

            }

            catch (Exception ex)
            {
                throw (ex);
            }

        }
        /// <summary>
        /// Returns true if the file path resolves to a location inside the given folder.
        /// </summary>
        private static bool isFileInFolder(string FolderPath, string FilePath)
        {
            // Both paths are made absolute first, which resolves . and .. segments. The folder
            // gets a trailing separator so a sibling folder sharing the prefix does not count:
            // with folder ...\XSD\Type, the file ...\XSD\TypeOld\a.xsd fails, because Type\ does
            // not appear at that point. The comparison ignores case.
            string fullFolder = Path.GetFullPath(FolderPath);
            if (!fullFolder.EndsWith(Path.DirectorySeparatorChar.ToString()))
            {
                fullFolder += Path.DirectorySeparatorChar;
            }
            return Path.GetFullPath(FilePath).StartsWith(fullFolder, StringComparison.OrdinalIgnoreCase);
        }
        /// <summary>
        /// This method gets the accessor role ID for everyone accessor
        /// </summary>
        /// <param name="RoleName"></param>
        /// <param name="AccessorRoleID"></param>
        /// <returns></returns>
        private OMError getAccessorRoleID(string RoleName, ref string AccessorRoleID)
        {
            XmlDocument AccessorRoleXMLDocument = null;
            XmlNode AccessorRoleNode;
            AccessorRole AccessorRoleObj = null;
            
                        string OutputXML = null;
            OMError OMErrorObj;

            try
            {
                // Reads the role named EVERYONE through an AccessorRole that uses this instance's
                // data manager, with InternalCall set. A non-null error from the read is returned
                // unchanged and the ref argument is left as it was.
                AccessorRoleObj = new AccessorRole(this.OMDataManager);
                AccessorRoleObj.InternalCall = true;

                OMErrorObj = AccessorRoleObj.ReadRoleByName("EVERYONE", ref OutputXML);
                if (OMErrorObj != null)
                {
                    return OMErrorObj;
                }

                AccessorRoleXMLDocument = new XmlDocument();
                // The first ACCESSORROLE under ACCESSORROLECOLLECTION supplies the ID; if the
                // output lacks either element, SelectSingleNode yields null and the exception is
                // rethrown. Null is returned on success, following the OMError convention used
                // throughout.
                AccessorRoleXMLDocument.LoadXml(OutputXML);
                AccessorRoleNode = AccessorRoleXMLDocument.SelectSingleNode("ACCESSORROLECOLLECTION/ACCESSORROLE");
                AccessorRoleID = AccessorRoleNode.SelectSingleNode("ACCESSORROLEID").InnerText;

                return null;
            }
            catch (Exception ex)
            {
                throw (ex);
            }
        }
        /// <summary>
        /// This method adds a clause in default access rule.
        /// </summary>
        /// <param name="EntityTypeID">Entity Type ID</param>
        /// <returns></returns>
        private OMError addClauseInDefaultRule(string EntityTypeID)
        {
                XmlDocument AccessRuleXMLDocument = null;
            string OutputXML = null;
            string DefaultAccessRuleID;
            string AccessorRoleID = null;
            ulong AccessRuleClausesID = 0;
            AccessRule AccessRuleObj = null;
            AccessRuleClause AccessRuleClauseObj;
            OMError OMErrorObj;
            OMError ReturnOMError;
            XmlNode AccessRulesNode;
            XmlNode AccessRuleClausesNode;
            XmlNode AccessRuleClausesIDNode;
            XmlNode AccessRuleClausesRuleIDNode;
            XmlNode AccessRuleClausesAccessorIDNode;
            XmlNode AccessRuleClausesObjectTypeIDNode;
            XmlNode AccessRuleClausesObjectTypeNode;
            XmlNode AccessRuleClausesAccessorTypeNode;
            XmlNode AccessRuleClausesPrivilegeNode;
            XmlNode AccessRuleClausesMaskNode;
            XmlNode AccessRuleClausesOperationTypeAttributeNode;
            
            
            //XPath Expressions to be used throughout this method, are declared here.
            string strXPathToADR="ACCESSRULECOLLECTION/ACCESSRULE";


            try
            {
                // The steps run in a fixed order: read the rule named DEFAULT RULE, take its ID,
                // look up the EVERYONE role ID, draw a new unique ID, build the clause XML and
                // create it. Every error before the final Create returns early, and nothing has
                // been written by then.
                AccessRuleObj = new AccessRule(this.OMDataManager);
                AccessRuleObj.InternalCall = true;

                ReturnOMError = AccessRuleObj.ReadRuleByName("DEFAULT RULE", ref OutputXML);
                if (ReturnOMError != null)
                {
                    return ReturnOMError;
                }

                AccessRuleXMLDocument = new XmlDocument();
                AccessRuleXMLDocument.LoadXml(OutputXML);

                AccessRulesNode = AccessRuleXMLDocument.SelectSingleNode("ACCESSRULECOLLECTION");

                AccessRulesNode = AccessRuleXMLDocument.SelectSingleNode(strXPathToADR);

                // Only the first ACCESSRULE in the returned collection is used; its ACCESSRULEID
                // becomes the rule ID of the new clause.
                DefaultAccessRuleID = AccessRulesNode.SelectSingleNode("ACCESSRULEID").InnerText;

                //Read AccessorRoleID For Everyone
                ReturnOMError = getAccessorRoleID("EVERYONE", ref AccessorRoleID);
                if (ReturnOMError != null)
                {
                    return ReturnOMError;
                }

                // The clause element and its children are created by the rule document but never
                // attached to it; only their OuterXml string is sent to AccessRuleClause.Create.
                AccessRuleClausesNode = AccessRuleXMLDocument.CreateNode(XmlNodeType.Element, "ACCESSRULECLAUSES", "");

                AccessRuleClausesOperationTypeAttributeNode = AccessRuleXMLDocument.CreateNode(XmlNodeType.Attribute, "OperationType", "");
                AccessRuleClausesOperationTypeAttributeNode.Value = "NEW";
                AccessRuleClausesNode.Attributes.SetNamedItem(AccessRuleClausesOperationTypeAttributeNode);

                //Generate IDs
                ReturnOMError = UniqueID.Read(ref AccessRuleClausesID);
                // UniqueID.Read supplies the new clause ID; an error stops here before any clause
                // element is filled in.
                if(ReturnOMError!=null)
                {
                    return ReturnOMError;
                }

                //Generate AccessRuleClausesIDNode
                AccessRuleClausesIDNode = AccessRuleXMLDocument.CreateNode(XmlNodeType.Element, "ACCESSRULECLAUSEID", "");
                AccessRuleClausesIDNode.InnerText = AccessRuleClausesID.ToString();
                AccessRuleClausesNode.AppendChild(AccessRuleClausesIDNode);

                //Generate AccessRuleClausesRuleIDNode
                AccessRuleClausesRuleIDNode = AccessRuleXMLDocument.CreateNode(XmlNodeType.Element, "ACCESSRULEID", "");
                AccessRuleClausesRuleIDNode.InnerText = DefaultAccessRuleID;
                AccessRuleClausesNode.AppendChild(AccessRuleClausesRuleIDNode);

                //Generate AccessRuleClausesAccessorIDNode
                AccessRuleClausesAccessorIDNode = AccessRuleXMLDocument.CreateNode(XmlNodeType.Element, "ACCESSORID", "");
                AccessRuleClausesAccessorIDNode.InnerText = AccessorRoleID;
                AccessRuleClausesNode.AppendChild(AccessRuleClausesAccessorIDNode);

                //Generate AccessRuleClausesObjectTypeIDNode
                AccessRuleClausesObjectTypeIDNode = AccessRuleXMLDocument.CreateNode(XmlNodeType.Element, "OBJECTTYPEID", "");
                // OBJECTTYPEID is the entity type's ID taken from the input TYPEID;
                // deleteClauseFromDefaultRule later finds the clause again by matching this
                // element's text.
                AccessRuleClausesObjectTypeIDNode.InnerText = EntityTypeID;
                AccessRuleClausesNode.AppendChild(AccessRuleClausesObjectTypeIDNode);

                //Generate AccessRuleClausesObjectTypeNode
                AccessRuleClausesObjectTypeNode = AccessRuleXMLDocument.CreateNode(XmlNodeType.Element, "OBJECTTYPE", "");
                AccessRuleClausesObjectTypeNode.InnerText = "ENTITY";
                AccessRuleClausesNode.AppendChild(AccessRuleClausesObjectTypeNode);

                //Generate AccessRuleClausesAccessorTypeNode
                AccessRuleClausesAccessorTypeNode = AccessRuleXMLDocument.CreateNode(XmlNodeType.Element, "ACCESSORTYPE", "");
                // The clause names a ROLE accessor, the EVERYONE role found above, acting on an
                // ENTITY object.
                AccessRuleClausesAccessorTypeNode.InnerText = "ROLE";
                AccessRuleClausesNode.AppendChild(AccessRuleClausesAccessorTypeNode);

                //Generate AccessRuleClausesPrivilegeNode
                AccessRuleClausesPrivilegeNode = AccessRuleXMLDocument.CreateNode(XmlNodeType.Element, "PRIVILEGENAME", "");
                AccessRuleClausesPrivilegeNode.InnerText = "DELETE";
                AccessRuleClausesNode.AppendChild(AccessRuleClausesPrivilegeNode);

                //Generate AccessRuleClausesMaskNode
                AccessRuleClausesMaskNode = AccessRuleXMLDocument.CreateNode(XmlNodeType.Element, "PRIVILEGEVALUE", "");
                // PRIVILEGEVALUE is the numeric form of OMPrivileges.DELETE: GetHashCode on an
                // enum member is the hash of its underlying value, which for an int-based enum
                // equals that value.
                AccessRuleClausesMaskNode.InnerText = OMPrivileges.DELETE.GetHashCode().ToString();
                AccessRuleClausesNode.AppendChild(AccessRuleClausesMaskNode);

                // AccessRuleClause is built on the same OMDataManager, so the insert goes through
                // the data manager of the Create that called this method; its error is returned as
                // is.
                AccessRuleClauseObj = new AccessRuleClause(OMDataManager);
                OMErrorObj = AccessRuleClauseObj.Create(AccessRuleClausesNode.OuterXml);
                if (OMErrorObj != null)
                {
                    return OMErrorObj; 
                }

                return null;

            }
            catch (Exception ex)
            {
                throw (ex);
            }
        }
        /// <summary>
        /// This fucntion checks whether given entity type name exists .
        /// </summary>
        /// <param name="EntityTypeName">
        /// Entity Type to be cheked
        /// </param>
        /// <returns>True if entity type exists or false</returns>
        public bool isEntityTypeExists(string EntityTypeName)
        {
            OMError OMErrorObj;
            string OutputXML = null;
            try
            {
                // Filters ALOM_ENTITYTYPE on ENTITYTYPENAME equal to the name exactly as passed;
                // Read(string) and Delete(string) upper-case their names first, while Create
                // passes the raw TYPENAME.
                OMErrorObj = this.OMDataManager.DataProvider.AddClause("ENTITYTYPENAME", OMFieldDataType.String,
                                    OMOperator.Equal, EntityTypeName, OMConjunction.AND);
                if (OMErrorObj != null)
                {
                    // Any OMError, from building the clause or from the read, is treated as
                    // does-not-exist, so a failing query lets Create go on.
                    return false;
                }
                OMErrorObj = this.OMDataManager.DataProvider.ReadRecord("ENTITYTYPE", "ALOM_ENTITYTYPE", null, ref OutputXML);
                // Null or empty output also means not found; any non-empty result makes the name
                // count as taken.
                if (OMErrorObj != null || OutputXML == null || OutputXML == "")
                {
                    return false;
                }
                
                return true;
            }
            catch (Exception ex)
            {
                throw (ex);
            }
        }


        private OMError deleteSchema(ulong SchemaID, OMErrorCodes OMErrorCode)
        {
            OMError OMErrorObj;
            OMError ReturnOMError;

            try
            {
                // Deletes the ALOM_SCHEMA rows whose SCHEMAID matches. A clause error is returned
                // raw; a DeleteRecord error is rewrapped with the caller's error code and the
                // message Field Deletion Failed, keeping the original error type, exception and
                // XML. updateSchema passes EntityTypeModificationFailed.
                OMErrorObj = this.OMDataManager.DataProvider.AddClause("SCHEMAID", OMFieldDataType.Integer,
                                    OMOperator.Equal, SchemaID.ToString(), OMConjunction.AND);
                if (OMErrorObj != null)
                {
                    return OMErrorObj;
                }
                OMErrorObj = this.OMDataManager.DataProvider.DeleteRecord("ALOM_SCHEMA");
                if (OMErrorObj != null)
                {
                    ReturnOMError = new OMError(OMErrorCode, "Field Deletion Failed",
                                        OMErrorObjectType.EntityType, "EntityType", OMErrorObj.ErrorType,
                                        OMErrorObj.ExceptionObject, OMErrorObj.ErrorXML);
                    return ReturnOMError;
                }
                return null;
            }
            catch (Exception opException)
            {
                // Exceptions are not rethrown but returned as an ExceptionOM error with the
                // caller's code, so updateSchema receives them as an ordinary OMError.
                ReturnOMError = new OMError(OMErrorCode, "Field Deletion Failed", OMErrorObjectType.EntityType,
                                    "EntityType", OMErrorType.ExceptionOM, opException, null);
                return ReturnOMError;
            }
        }

        /// <summary>
        /// This method deletes the clauses in Deafult Rule that has been created for a particular EntityTypeID
        /// </summary>
        /// <param name="EntityTypeID">Entity Type ID</param>
        /// <returns>OMError</returns>
        private OMError deleteClauseFromDefaultRule(ulong EntityTypeID)
        {
            OMError OMErrorObj;
            OMError ReturnOMError;
            OMError ReturnError;
            string strDefaultRuleXML = null;
            XmlNode AccessRuleClausesCollectionNode;
            XmlNode AccessRuleClausesNode;
            AccessRule AccessRuleObj;
            AccessRuleClause AccessRuleClauseObj;
            XmlDocument AccessRuleXMLDocument;
            ulong AccessRuleClausesID;
            
            try
            {
                // Reads DEFAULT RULE, including its clause collection, through an AccessRule with
                // InternalCall set; a read error is returned as is.
                AccessRuleObj = new AccessRule(this.OMDataManager);
                AccessRuleObj.InternalCall = true;
                ReturnOMError = AccessRuleObj.ReadRuleByName("DEFAULT RULE", ref strDefaultRuleXML);
                if (ReturnOMError != null)
                {
                    return ReturnOMError;
                }
                AccessRuleXMLDocument = new XmlDocument();
                AccessRuleXMLDocument.LoadXml(strDefaultRuleXML);

                // A rule without a clause collection means there is nothing to delete, and the
                // method returns null.
                AccessRuleClausesCollectionNode =
                    AccessRuleXMLDocument.SelectSingleNode(
                        "ACCESSRULECOLLECTION/ACCESSRULE/ACCESSRULECLAUSESCOLLECTION");

                if (AccessRuleClausesCollectionNode != null)
                {
                    // The XPath picks the first clause whose OBJECTTYPEID text equals the decimal
                    // ID, for example ACCESSRULECLAUSES[OBJECTTYPEID='42'] for ID 42. Only that
                    // first match is deleted; when none matches, null is returned.
                    AccessRuleClausesNode =
                        AccessRuleClausesCollectionNode.SelectSingleNode("ACCESSRULECLAUSES[OBJECTTYPEID='" +
                                                                         EntityTypeID.ToString() + "']");

                    if (AccessRuleClausesNode != null)
                    {
                        // The clause ID must parse as an unsigned 64-bit number; a bad value
                        // throws and lands in the catch below.
                        AccessRuleClausesID =
                            Convert.ToUInt64(AccessRuleClausesNode.SelectSingleNode("ACCESSRULECLAUSEID").InnerText);

                        AccessRuleClauseObj = new AccessRuleClause(this.OMDataManager);
                        AccessRuleClauseObj.InternalCall = true;
                        OMErrorObj = AccessRuleClauseObj.Delete(AccessRuleClausesID);
                        if (OMErrorObj != null)
                        {
                            return OMErrorObj;
                        }
                    }
                }
                return null;
            }
            catch (Exception opException)
            {
                // Exceptions come back as a DeleteAccessRuleFailed error tied to AccessRuleClauses
                // instead of being thrown, and Delete rewraps it with its own code.
                ReturnError = new OMError(OMErrorCodes.DeleteAccessRuleFailed,
                                          "Clause Deletion for Default Rule Failed",
                                          OMErrorObjectType.DeleteAccessRuleClause, "AccessRuleClauses",
                                          OMErrorType.ExceptionOM, opException, null);
                return ReturnError;
            }
        }
        /// <summary>
        /// This method deletes the TypeAssociations for the EntityType.
        /// </summary>
        /// <param name="EntityTypeID">Entity Type ID</param>
        /// <returns>OMError</returns>
        private OMError deleteTypeAssociations(ulong EntityTypeID)
        {
            OMError OMErrorObj;
            OMError ReturnOMError;
            string strEntityTypeXML = null;
            string strContainerTypeID;
            string strContainsTypeID;
            ulong ulContainerTypeID;
            ulong ulContainsTypeID;
            XmlNode RelationShipTypeCollectionNode;
            XmlNodeList EntityTypeAssociationNodeList;
            XmlDocument strEntityTypeXMLDocument;
            RelationshipType AssociationObj;

            try
            {
                // Deletes relationship types in two passes: first those where this type is the
                // container, then those where it is the contained type. Each pass reads the list,
                // then deletes every RELATIONSHIPTYPE by its container and contains IDs. Warnings
                // from the reads and deletes are tolerated, so a type with no associations passes
                // straight through.
                AssociationObj = new RelationshipType(this.OMDataManager);
                AssociationObj.InternalCall = true;

                ReturnOMError = AssociationObj.ReadAllByContainerType(EntityTypeID, "ENTITY", "", ref strEntityTypeXML);
                if(ReturnOMError != null && ReturnOMError.ErrorType!=OMErrorType.Warning)
                {
                    return ReturnOMError;
                }

                // Null or empty output, as after a warning, skips the pass; non-empty output must
                // have a RELATIONSHIPTYPECOLLECTION root.
                if (strEntityTypeXML != "" && strEntityTypeXML != null)
                {
                    strEntityTypeXMLDocument = new XmlDocument();
                    strEntityTypeXMLDocument.LoadXml(strEntityTypeXML);

                    RelationShipTypeCollectionNode = strEntityTypeXMLDocument.SelectSingleNode("RELATIONSHIPTYPECOLLECTION");
                    EntityTypeAssociationNodeList = RelationShipTypeCollectionNode.SelectNodes("RELATIONSHIPTYPE");

                  
                    if (EntityTypeAssociationNodeList.Count > 0)
                    {
                        foreach (XmlNode EntityTypeAssociationNode in EntityTypeAssociationNodeList)
                        {
                            strContainerTypeID = null;
                            strContainsTypeID = null;
                            ulContainerTypeID = 0;
                            ulContainsTypeID = 0;

                            strContainerTypeID = EntityTypeAssociationNode.SelectSingleNode("CONTAINERTYPEID").InnerText;
                            strContainsTypeID = EntityTypeAssociationNode.SelectSingleNode("CONTAINSTYPEID").InnerText;

                            // Both IDs must parse as ulong; a non-numeric value throws into the
                            // catch and the method returns an error, leaving deletions already
                            // made in place.
                            ulContainerTypeID = Convert.ToUInt64(strContainerTypeID);
                            ulContainsTypeID = Convert.ToUInt64(strContainsTypeID);

                            // A non-warning error stops at this association; earlier deletions are
                            // not undone here.
                            ReturnOMError = AssociationObj.Delete(ulContainerTypeID, ulContainsTypeID);
                            if (ReturnOMError != null && ReturnOMError.ErrorType != OMErrorType.Warning)
                            {
                                return ReturnOMError;
                            }
                        }
                    }
                }

                // The output is cleared before the second read so that, if that call leaves the
                // ref unassigned, the first pass's XML is not processed a second time.
                strEntityTypeXML = null;
                ReturnOMError = AssociationObj.ReadAllByContainsType(EntityTypeID, "ENTITY", "", ref strEntityTypeXML);
                if (ReturnOMError != null && ReturnOMError.ErrorType != OMErrorType.Warning)
                {
                    return ReturnOMError;
                }

                if (strEntityTypeXML != "" && strEntityTypeXML != null)
                {
                    strEntityTypeXMLDocument = new XmlDocument();
                    strEntityTypeXMLDocument.LoadXml(strEntityTypeXML);

                    RelationShipTypeCollectionNode = strEntityTypeXMLDocument.SelectSingleNode("RELATIONSHIPTYPECOLLECTION");
                    EntityTypeAssociationNodeList = RelationShipTypeCollectionNode.SelectNodes("RELATIONSHIPTYPE");

                    if (EntityTypeAssociationNodeList.Count > 0)
                    {
                        foreach (XmlNode EntityTypeAssociationNode in EntityTypeAssociationNodeList)
                        {
                            strContainerTypeID = null;
                            strContainsTypeID = null;
                            ulContainerTypeID = 0;
                            ulContainsTypeID = 0;

                            strContainerTypeID = EntityTypeAssociationNode.SelectSingleNode("CONTAINERTYPEID").InnerText;
                            strContainsTypeID = EntityTypeAssociationNode.SelectSingleNode("CONTAINSTYPEID").InnerText;

                            ulContainerTypeID = Convert.ToUInt64(strContainerTypeID);
                            ulContainsTypeID = Convert.ToUInt64(strContainsTypeID);

                            ReturnOMError = AssociationObj.Delete(ulContainerTypeID, ulContainsTypeID);
                            if (ReturnOMError != null && ReturnOMError.ErrorType != OMErrorType.Warning)
                            {
                                return ReturnOMError;
                            }
                        }
                    }
                }

                return null;
            }

            catch (Exception opException)
            {
                // Exceptions, including parse failures, come back as an
                // EntityTypeFacetTypeDeletionFailed error rather than being thrown.
                OMErrorObj = new OMError(OMErrorCodes.EntityTypeFacetTypeDeletionFailed, "EntityType FacetType Association Deletion Failed",
                                        OMErrorObjectType.EntityToFacetTypeAssociation, "EntityType FacetType Association", OMErrorType.ExceptionOM , opException, null);

                return OMErrorObj;
            }

        }

        /// <summary>
        /// Creates an EntityType
        /// </summary>
        /// <param name="InputXML">
        /// InputXML should be in XML Document format.
        /// EntityNode is child element of Entity node.The child elements of the EntityNode should contain
        /// TYPENAME in order to create an EntityType.Additionally OPERATIONTYPE node can be specified as child element of the 
        /// EntityNode, the value of the node should be NEW.
        /// <UL>
        /// <LI>TYPE</LI>
        /// <OL>
        /// <LI>OperationType</LI>
        /// <LI>TYPENAME</LI>
        /// <LI>TYPEID</LI>
        /// <LI>TYPEDESCRIPTION</LI>
        /// <LI>FIELDCOLLECTION</LI>
        /// <OL>
        /// <LI>OperationType</LI>
        /// <LI>FIELD</LI>
        /// <OL>
        /// <LI>OperationType</LI>
        /// <LI>SCHEMAID</LI>
        /// <LI>FIELDNAME</LI>
        /// <LI>FIELDWIDTH</LI>
        /// <LI>FIELDTYPE</LI>
        /// <LI>FIELDSIZE</LI>
        /// <LI>ISMANDATORY</LI>
        /// <LI>ISPRIMARYKEY</LI>
        /// <LI>DEFAULTVALUE</LI>
        /// <LI>FIELDDESCRIPTION</LI>
        /// <LI>DISPLAYNAME</LI>
        /// <LI>DISPLAYWIDTH</LI>
        /// <LI>ISDISPLAY</LI>
        /// <LI>ISINTEGRATION</LI>
        /// <LI>ISAUDIT</LI>
        /// <LI>ISCOLLECTIONINDEX</LI>
        /// <LI>FIELDALIGN</LI>
        /// <LI>XSDPATH</LI>
        /// <LI>FIELD COLLECTION VIEW</LI>
        /// For every FieldType which is a hyperlink, a FieldCollectionView node should be defined.Different formats of URL 
        /// can be used by hyperlink like FTP, WHOIS, Telnet, HTTP.In order to use anyone format a FieldCollectionView node 
        /// should be defined.For the complete list of formats, please refer to Welbeza Codes & conventions.
        /// <LI>OperationType</LI>
        /// <LI>FIELDVIEW</LI>
        /// <OL>
        /// <LI>OperationType</LI>
        /// <LI>FIELDVIEWID</LI>
        /// <LI>FIELDVIEW</LI>
        /// <LI>FIELDID</LI>
        /// <LI>FIELDVIEWTYPE</LI>
        /// <LI>RELATIVEORDER</LI>
        /// </OL>
        /// </OL>
        /// </OL>
        /// </OL>
        /// </UL>
        /// </param>
        /// <returns>
        /// OMError which indicates whether the operation is successful or not
        /// </returns>
        public OMError Create(string InputXML)
        {
            XmlDocument InputXMLDocument = null;
            XmlDocument OutputXMLDocument = null;
            XmlNodeList FieldXMLNodeList;
            XmlNode FieldCollectionNode;
            XmlNode TableNameNode;
            XmlNode SchemaNode;
            XmlNode TypeNode;
            XmlNode TypeNameNode;
            string TypeName;
            string TypeID;
            string TableName;
            string CreateTableXML;
            StringBuilder sbExceptionData = null;
            OMError ReturnOMError;
            StringBuilder sbInsertStatement = null;
            string InsertQuery = null;
            bool blnTransactionInvolved = false;
            ulong UniqueFieldID = 0;
            ulong FieldNamedHierarchyID;
            ulong SchemaID;
            string xmlDocumentDataTypes;
            XmlDocument dbDocumentDataTypes;
            XmlNode xmlFieldNodeDataType;
            XmlNode xmlFieldDBNodeDataType;
            string SQLXML = null;
            bool blnLockTaken = false;

            try
            {

                // Without an injected manager the call creates one for the tenant and owns it:
                // blnTransactionInvolved makes it commit on success and close in finally. With a
                // caller's manager, nothing is committed or closed here.
                if (this.OMDataManager == null)
                {
                    this.OMDataManager = new DataManager(this.TenantName);
                    blnTransactionInvolved = true;
                }

                if (OMDataManager.TraceEnabled)
                {
                    // With tracing on, the entry message carries the full InputXML; the same
                    // builder is reused by the catch for the error data.
                    sbExceptionData = new StringBuilder();
                    sbExceptionData.AppendFormat("{0}{1}", "Entered the Create API of EntityType class in OM. Input Parameter InputXML: ", InputXML);
                    ExceptionTracing.TraceLog(sbExceptionData.ToString(), "ENTITYTYPE", this.TenantName, DateTime.Now);
                }

                /*					Start of create entity from XML              					*/

                dbDocumentDataTypes = new XmlDocument();

                // The document root must be TYPE with TYPENAME and TYPEID children; a missing one
                // throws, and the catch returns EntityTypeCreationFailed.
                InputXMLDocument = new XmlDocument();
                InputXMLDocument.LoadXml(InputXML);
                TypeNode = InputXMLDocument.SelectSingleNode("TYPE");

                TypeNameNode = TypeNode.SelectSingleNode("TYPENAME");
                TypeName = TypeNameNode.InnerText;
                TypeID = TypeNode.SelectSingleNode("TYPEID").InnerText;

                // InnerText of an existing element is never null, so in practice this rejects an
                // empty TYPENAME with a warning, before anything is prepared.
                if(TypeName == null|| TypeName.Length<=0)
                {
                    ReturnOMError = new OMError(OMErrorCodes.EntityTypeCreationFailed, "EntityType Should Contain Meaningful Name",
                                     OMErrorObjectType.EntityType, "EntityType", OMErrorType.Warning, null, null);

                    return ReturnOMError;
                }

                // A name already found in ALOM_ENTITYTYPE is rejected with a warning, again before
                // any statement is prepared or run.
                if (isEntityTypeExists(TypeName))
                {
                    ReturnOMError = new OMError(OMErrorCodes.EntityTypeCreationFailed, "EntityType Already Exists", 
                                                OMErrorObjectType.EntityType, "EntityType", OMErrorType.Warning, null, null);
     
                    return ReturnOMError;
                }
                TableName = generateTableName(TypeName);

                //Create Entity Type
                generateEntityTypeXML(TypeNode, TableName, ref OutputXMLDocument);

                sbInsertStatement = new StringBuilder();

                // Nothing is written yet: PrepareInsertQuery only returns SQL text, which is
                // collected in sbInsertStatement and run later in one Execute under the lock. The
                // text is appended before the error check, but an error returns before it could
                // ever be executed.
                ReturnOMError = OMDataManager.DataProvider.PrepareInsertQuery("ALOM_ENTITYTYPE", OutputXMLDocument.InnerXml, out InsertQuery);
                sbInsertStatement.Append(InsertQuery);
                if (ReturnOMError != null)
                {
                    ReturnOMError = new OMError(OMErrorCodes.EntityTypeCreationFailed, "EntityType Creation Failed", OMErrorObjectType.EntityType,
                                    "EntityType", ReturnOMError.ErrorType, ReturnOMError.ExceptionObject, ReturnOMError.ErrorXML);
                    return ReturnOMError;
                }


                // A FIELDCOLLECTION with at least one FIELD is required; otherwise a Fields Not
                // Found warning is returned, still before anything reaches the database.
                FieldCollectionNode = InputXMLDocument.SelectSingleNode("TYPE/FIELDCOLLECTION");

                if (FieldCollectionNode == null)
                {
                    ReturnOMError = new OMError(OMErrorCodes.EntityTypeCreationFailed, "Fields Not Found",
                                        OMErrorObjectType.EntityType, "EntityType", OMErrorType.Warning, null, "");

                    return ReturnOMError;
                }
                FieldXMLNodeList = FieldCollectionNode.SelectNodes("FIELD");
                if (FieldXMLNodeList.Count < 1)
                {
                    ReturnOMError = new OMError(OMErrorCodes.EntityTypeCreationFailed, "Fields Not Found",
                                        OMErrorObjectType.EntityType, "EntityType", OMErrorType.Warning, null, "");

                    return ReturnOMError;
                }
                // The provider returns an XML document whose root holds one child per data type
                // name, with a default size as its text; it is loaded once and used for every
                // field below.
                xmlDocumentDataTypes = OMDataManager.DataProvider.GetDataTypesAndTheirSizes();
                dbDocumentDataTypes.LoadXml(xmlDocumentDataTypes);

                foreach (XmlNode FieldNode in FieldXMLNodeList)
                {
                    SchemaNode = null;
                    //Add table name in Field node
                    TableNameNode = InputXMLDocument.CreateNode(XmlNodeType.Element, "TABLENAME", "");
                    // Each FIELD gets a TABLENAME child in the input document itself, so both the
                    // schema row copied from it and the create-table XML built from the same
                    // document carry the table name.
                    TableNameNode.InnerText = TableName;
                    FieldNode.AppendChild(TableNameNode);

                    // FIELDSIZE is filled in when missing or empty: the upper-cased FIELDTYPE
                    // names a child of the type map, so a string field with no size gets the text
                    // of the STRING entry, and a type with no entry gets 0. FIELDTYPE is required
                    // in this case.
                    xmlFieldNodeDataType = FieldNode.SelectSingleNode("FIELDSIZE");
                    if (xmlFieldNodeDataType == null || String.IsNullOrEmpty(xmlFieldNodeDataType.InnerText))
                    {
                        xmlFieldDBNodeDataType = FieldNode.SelectSingleNode("FIELDTYPE");
                        if (xmlFieldNodeDataType == null)
                        {
                            // When FIELDSIZE is absent a new element is created and appended; when
                            // it exists but is empty, that element is reused and just given a
                            // value.
                            xmlFieldNodeDataType = FieldNode.OwnerDocument.CreateElement("FIELDSIZE");
                            FieldNode.AppendChild(xmlFieldNodeDataType);
                        }


                        XmlNode xmlDocumentDataSizeNode = dbDocumentDataTypes.DocumentElement.SelectSingleNode(xmlFieldDBNodeDataType.InnerText.ToUpper());
                        if (xmlDocumentDataSizeNode != null)
                        {
                            xmlFieldNodeDataType.InnerText = xmlDocumentDataSizeNode.InnerText;
                        }
                        else
                        {
                            xmlFieldNodeDataType.InnerText = "0";
                        }
                    }


                    // The FIELD's children, now including TABLENAME and FIELDSIZE, are copied into
                    // a SCHEMA node for the ALOM_SCHEMA insert.
                    generateSchemaXML(InputXMLDocument, FieldNode, ref SchemaNode);

                    //Create Schema
                    ReturnOMError = OMDataManager.DataProvider.PrepareInsertQuery("ALOM_SCHEMA", SchemaNode.OuterXml, out InsertQuery);
                    if (ReturnOMError == null)
                    {
                        // Every FIELD must carry ISNAMEDHIERARCHY, since its InnerText is read
                        // unconditionally; a missing one throws. When it is TRUE and
                        // NAMEDHIERARCHYID is present, the association is created at once, with a
                        // fresh unique ID, the field's SCHEMAID and ASC, before the batched
                        // inserts have run.
                        if (FieldNode.SelectSingleNode("ISNAMEDHIERARCHY").InnerText.ToUpper() == "TRUE" && FieldNode.SelectSingleNode("NAMEDHIERARCHYID") != null)
                        {
                            NamedHierarchy.AssoFieldNamedHierarchy AssociateField;
                            UniqueID.Read(ref UniqueFieldID);
                            // NAMEDHIERARCHYID and SCHEMAID must parse as ulong, so such a field
                            // must supply its SCHEMAID in the input.
                            FieldNamedHierarchyID = Convert.ToUInt64(FieldNode.SelectSingleNode("NAMEDHIERARCHYID").InnerText);
                            SchemaID = Convert.ToUInt64(FieldNode.SelectSingleNode("SCHEMAID").InnerText);

                            AssociateField = new NamedHierarchy.AssoFieldNamedHierarchy(OMDataManager);
                            ReturnOMError = AssociateField.Create(UniqueFieldID, FieldNamedHierarchyID, SchemaID, "ASC");
                            // A failed association ends Create with its own message; nothing from
                            // the batch has been executed yet.
                            if (ReturnOMError != null)
                            {
                                ReturnOMError = new OMError(OMErrorCodes.EntityTypeCreationFailed, "Field and NamedHierarchy  Association Failed", OMErrorObjectType.EntityType,
                                                    "EntityType", ReturnOMError.ErrorType, ReturnOMError.ExceptionObject, ReturnOMError.ErrorXML);
                                return ReturnOMError;
                            }
                        }
                    }
                    // Reaching here with an error means PrepareInsertQuery for the schema row
                    // failed, since the association branch returns on its own errors.
                    if (ReturnOMError != null)
                    {
                        ReturnOMError = new OMError(OMErrorCodes.EntityTypeCreationFailed, "Field Creation Failed", OMErrorObjectType.EntityType,
                                            "EntityType", ReturnOMError.ErrorType, ReturnOMError.ExceptionObject, ReturnOMError.ErrorXML);
                        return ReturnOMError;
                    }

                    // Schema inserts follow the entity-type insert in the batch, in FIELD order.
                    sbInsertStatement.Append(InsertQuery);
                }

                //Create Table

                TableNameNode = InputXMLDocument.CreateNode(XmlNodeType.Element, "TABLENAME", "");
                // TYPE also gets TABLENAME, so the whole input document, type plus enriched
                // fields, becomes the input to PrepareCreateTableQuery.
                TableNameNode.InnerText = TableName;
                TypeNode.AppendChild(TableNameNode);

                CreateTableXML = InputXMLDocument.InnerXml;

                // The create-table statement is only prepared here; a failure returns before the
                // lock is taken.
                ReturnOMError = OMDataManager.DataProvider.PrepareCreateTableQuery(CreateTableXML, out SQLXML);
                if (ReturnOMError != null)
                {
                    ReturnOMError = new OMError(OMErrorCodes.EntityTypeCreationFailed, "Table Creation Failed", OMErrorObjectType.EntityType,
                                                "EntityType", ReturnOMError.ErrorType, ReturnOMError.ExceptionObject, ReturnOMError.ErrorXML);
                    return ReturnOMError;
                }

                // From here the batched inserts and then the create-table statement are executed.
                // blnLockTaken tells the catch whether the monitor must be released; each early
                // return below calls Monitor.Exit itself.
                Monitor.Enter(Lock);
                blnLockTaken = true;

                //Create Schema
                ReturnOMError = OMDataManager.DataProvider.Execute(sbInsertStatement.ToString());
                if (ReturnOMError != null)
                {
                    Monitor.Exit(Lock);
                    return ReturnOMError;
                }

                //Create Table
                ReturnOMError = OMDataManager.DataProvider.Execute(SQLXML);
                // The table is created only after the rows describing it were inserted; an error
                // here returns without undoing those inserts, and Commit is skipped.
                if (ReturnOMError != null)
                {
                    Monitor.Exit(Lock);
                    return ReturnOMError;
                }


                //Add clause in Default Rule
                ReturnOMError = addClauseInDefaultRule(TypeID);

                // The clause uses TYPEID from the input, so the ID in the default rule equals the
                // ENTITYTYPEID written by the insert.
                if (ReturnOMError != null)
                {
                    Monitor.Exit(Lock);
                    return ReturnOMError;
                }


                // The lock is released before the XSD file is written, so file output does not
                // hold up other Create calls.
                Monitor.Exit(Lock);
                blnLockTaken = false;

                // An exception while writing the XSD goes to the catch, so Commit is skipped even
                // though all database steps succeeded.
                this.generateXSD(TypeNode);

                // Only a manager created by this call is committed here; a caller-supplied one is
                // left for the caller to commit.
                if (blnTransactionInvolved)
                {
                    OMDataManager.DataProvider.Commit();
                }
                
                return null;

                /*					End of create entity from XML              					*/
            }

                catch (Exception ex)
            {
                // Releases the monitor if the exception came between Enter and the normal Exit, so
                // later Create calls are not blocked.
                if (blnLockTaken)
                {
                    blnLockTaken = false;
                    Monitor.Exit(Lock);
                }
                if (sbExceptionData != null)
                {
                    sbExceptionData.Remove(0, sbExceptionData.Length);
                }
                else
                {
                    sbExceptionData = new StringBuilder();
                }

                // The logged error data names the method and repeats the full input XML.
                sbExceptionData.AppendFormat("{0}{1}", "MethodName: public OMError Create(String InputXML) InputXML: ", InputXML);

                ReturnOMError = new OMError(OMErrorCodes.EntityTypeCreationFailed, "EntityType Creation Failed", OMErrorObjectType.EntityType,
                                                "EntityType", OMErrorType.ExceptionOM, ex, sbExceptionData.ToString());

                ExceptionTracing.LogError(this.TenantName, ReturnOMError);

                return ReturnOMError;
            }
            finally
            {
                // An owned manager is closed on every path, including early error returns that
                // skipped Commit.
                if (blnTransactionInvolved)
                {
                    OMDataManager.DataProvider.Close();
                }
            }
        }

        public OMError Delete(ulong EntityTypeID)
        {
            OMError ReturnOMError;
            OMError ReturnError;
            AccessorRole AccessorRoleObj;
            XmlNode EntityTypeNameNode;
            XmlNode tableNameNode;
            XmlNode TypeNode;
            StringBuilder sbExceptionData = null;
            string OutputXML = null;
            string EntityTableName = null;
            string EntityTypeName;
            string DeleteQuery;
            StringBuilder sbTemp;
            bool blnTransactionInvolved=false;
            AccessRule AccessRuleObj;
            XmlDocument EntityTypeXMLDocument;
            NamedHierarchy.AssoFieldNamedHierarchy AssociatefieldtoNamedHierarchy;
            string strInstalledPath = null;

            try
            {
                // An owned manager here is a DataManagerWriter, unlike the DataManager the other
                // APIs create. When Delete(string) calls this method its manager is already set,
                // so this branch is skipped and the caller commits.
                if (this.OMDataManager == null)
                {
                    this.OMDataManager = new DataManagerWriter(this.TenantName);
                    blnTransactionInvolved = true;
                }

                if (OMDataManager.TraceEnabled)
                {
                    sbExceptionData = new StringBuilder();
                    sbExceptionData.AppendFormat("{0}{1}", "Entered the Delete API of EntityType class in OM. Input Parameter EntityTypeID: ", EntityTypeID.ToString());
                    ExceptionTracing.TraceLog(sbExceptionData.ToString(), "ENTITYTYPE", this.TenantName, DateTime.Now);
                }

                /*					Start of EntityType Deletion          								*/
                //Delete all the AccessorRoles for the EntityType
                AccessorRoleObj = new AccessorRole(this.OMDataManager);
                AccessorRoleObj.InternalCall = true;

                // Dependents go first, in order: accessor roles, access rules, the default-rule
                // clause, relationship types and named-hierarchy associations; only then is the
                // type read and removed. Any failure returns at once, and the later steps do not
                // run.
                ReturnOMError = AccessorRoleObj.DeleteAllForEntityType(EntityTypeID);
                if (ReturnOMError != null)
                {
                    ReturnError = new OMError(OMErrorCodes.EntityTypeDeletionFailed, "Accessor Role Deletion Failed", OMErrorObjectType.EntityType,
                                                "EntityType", ReturnOMError.ErrorType, ReturnOMError.ExceptionObject, ReturnOMError.ErrorXML);

                    return ReturnError;
                }

                //Deletes all the AccessRules for the EntityType
                AccessRuleObj = new AccessRule(this.OMDataManager);
                AccessRuleObj.InternalCall = true;

                ReturnOMError = AccessRuleObj.DeleteAllForEntityType(EntityTypeID);
                if (ReturnOMError != null)
                {
                    ReturnError = new OMError(OMErrorCodes.EntityTypeDeletionFailed, "AccessRule Deletion Failed", OMErrorObjectType.EntityType,
                                                "EntityType", ReturnOMError.ErrorType, ReturnOMError.ExceptionObject, ReturnOMError.ErrorXML);

                    return ReturnError;
                }

                //Delete clauses created in Default Rule for an Entity Type.
                ReturnOMError = deleteClauseFromDefaultRule(EntityTypeID);
                if (ReturnOMError != null)
                {
                    // Keeps the helper's message and object type name while replacing its error
                    // code with EntityTypeDeletionFailed.
                    ReturnError = new OMError(OMErrorCodes.EntityTypeDeletionFailed, ReturnOMError.ErrorMessage, OMErrorObjectType.EntityType,
                                    ReturnOMError.ObjectTypeName, ReturnOMError.ErrorType, ReturnOMError.ExceptionObject, ReturnOMError.ErrorXML);
                    return ReturnError;
                }

                //Delete the associations of the EntityType
                ReturnOMError = deleteTypeAssociations(EntityTypeID);
                if (ReturnOMError != null)
                {
                    ReturnError = new OMError(OMErrorCodes.EntityTypeDeletionFailed, ReturnOMError.ErrorMessage, OMErrorObjectType.EntityType,
                                    ReturnOMError.ObjectTypeName, ReturnOMError.ErrorType, ReturnOMError.ExceptionObject, ReturnOMError.ErrorXML);
                    return ReturnError;
                }
                AssociatefieldtoNamedHierarchy = new AssoFieldNamedHierarchy(OMDataManager);
                AssociatefieldtoNamedHierarchy.InternalCall = true;
                // Warnings are tolerated here, and a non-warning error is returned without
                // rewrapping.
                ReturnOMError = AssociatefieldtoNamedHierarchy.DeleteAllUsingObjectTypeID(EntityTypeID);
                if (ReturnOMError != null && ReturnOMError.ErrorType != OMErrorType.Warning)
                {
                    return ReturnOMError;
                }
                
                // Read runs on this instance with OMDataManager already set, so it returns bare
                // TYPE XML rather than the wrapped form. A not-found warning leaves OutputXML
                // null, which skips the table, row and file removal below while the dependent
                // deletions above still reach Commit.
                ReturnOMError = Read(EntityTypeID, ref OutputXML);
                if (ReturnOMError != null && ReturnOMError.ErrorType != OMErrorType.Warning)
                {
                    return ReturnOMError;
                }

                if (OutputXML != null && OutputXML != "")
                {
                    EntityTypeXMLDocument = new XmlDocument();
                    EntityTypeXMLDocument.LoadXml(OutputXML);
                    // TYPE/TABLENAME and TYPE/TYPENAME come from the stored row as reshaped by
                    // generateTypeXML, so both must be present.
                    TypeNode = EntityTypeXMLDocument.SelectSingleNode("TYPE");
                    tableNameNode = TypeNode.SelectSingleNode("TABLENAME");
                    EntityTableName = tableNameNode.InnerText;
                    EntityTypeNameNode = TypeNode.SelectSingleNode("TYPENAME");
                    EntityTypeName = EntityTypeNameNode.InnerText;

                    // The table is dropped before the ALOM_ENTITYTYPE row and the schema rows are
                    // removed.
                    ReturnOMError = OMDataManager.DataProvider.DropTable(EntityTableName);
                    if (ReturnOMError != null)
                    {
                        ReturnError = new OMError(OMErrorCodes.EntityTypeDeletionFailed, "Table Deletion Failed", OMErrorObjectType.EntityType,
                                                    "EntityType", ReturnOMError.ErrorType, ReturnOMError.ExceptionObject, ReturnOMError.ErrorXML);

                        return ReturnError;

                    }

                    // The clause scopes the DeleteRecord that follows to this ENTITYTYPEID.
                    ReturnOMError = OMDataManager.DataProvider.AddClause("ENTITYTYPEID", OMFieldDataType.Integer, OMOperator.Equal, EntityTypeID.ToString(), OMConjunction.AND);
                    if (ReturnOMError != null)
                    {
                        return ReturnOMError;
                    }

                    ReturnOMError = OMDataManager.DataProvider.DeleteRecord("ALOM_ENTITYTYPE");
                    if (ReturnOMError != null)
                    {
                        ReturnError = new OMError(OMErrorCodes.EntityTypeDeletionFailed, "EntityType Deletion Failed", OMErrorObjectType.EntityType,
                                                    "EntityType", ReturnOMError.ErrorType, ReturnOMError.ExceptionObject, ReturnOMError.ErrorXML);

                        return ReturnError;

                    }

                    // Schema rows are removed with a plain SQL statement on OBJECTTYPEID; the ID
                    // is a ulong, so the appended text is only digits, as in OBJECTTYPEID = 42.
                    DeleteQuery = "DELETE FROM ALOM_SCHEMA WHERE OBJECTTYPEID = " + EntityTypeID;
                    ReturnOMError = OMDataManager.DataProvider.Execute(DeleteQuery);
                    if (ReturnOMError != null)
                    {
                        return ReturnOMError;
                    }

                    // The XSD path uses the stored type name, built the same way generateXSD
                    // builds it, and the file is deleted only when that path resolves inside the
                    // Type folder. File.Delete does not throw when the file is already gone.
                    strInstalledPath = RegistrySettings.ReadValue("SOFTWARE\\WELBEZA", "Installed Path");
                    sbTemp = new StringBuilder();
                    sbTemp.AppendFormat("{0}Configuration\\XSD\\Type\\{1}.xsd",strInstalledPath,EntityTypeName);
                    if (isFileInFolder(string.Format("{0}Configuration\\XSD\\Type\\", strInstalledPath), sbTemp.ToString()))
                    {
                        File.Delete(sbTemp.ToString());
                    }
                }


                if (blnTransactionInvolved)
                {
                    OMDataManager.DataProvider.Commit();
                }

                // The exit trace reuses the builder created at entry.
                if (OMDataManager.TraceEnabled)
                {
                    sbExceptionData.Remove(0, sbExceptionData.Length);
                    sbExceptionData.AppendFormat("{0}", "Leaving the Delete API of EntityType class in OM");
                    ExceptionTracing.TraceLog(sbExceptionData.ToString(), "ENTITYTYPE", this.TenantName, DateTime.Now);
                }
                return null;
                /*					End of EntityType Deletion          								*/
            }
            catch (Exception ex)
            {
                if (sbExceptionData != null)
                {
                    sbExceptionData.Remove(0, sbExceptionData.Length);
                }
                else
                {
                    sbExceptionData = new StringBuilder();
                }
                
                // The catch logs the ID and returns an ExceptionOM error; deletions already made
                // are not undone here.
                sbExceptionData.AppendFormat("{0}{1}","MethodName: public OMError Delete(ulong EntityTypeID) EntityTypeID:", EntityTypeID.ToString());
               
                ReturnOMError = new OMError(OMErrorCodes.EntityTypeDeletionFailed, "EntityType Deletion Failed", OMErrorObjectType.EntityType, 
                    "EntityType", OMErrorType.ExceptionOM, ex, sbExceptionData.ToString());
                ExceptionTracing.LogError(this.TenantName, ReturnOMError);

                return ReturnOMError;
            }
			finally
			{
                if (blnTransactionInvolved)
                {
                    OMDataManager.DataProvider.Close();
                }
			}
        }
        /// <summary>
        /// Deletes an EntityType
        /// </summary>
        /// <param name="EntityTypeName">
        /// name of EntityType
        /// </param>
        /// <returns>
        /// OMError which indicates whether the operation is successful or not
        /// </returns>
        public OMError Delete(string EntityTypeName)
        {
            OMError ReturnOMError;
            OMError ReturnError;
            string OutputXML = null;
            string strEntityTypeID;
            ulong EntityTypeID;
            XmlNode EntityTypeNode;
            XmlNode EntityTypeIDNode;
            StringBuilder sbExceptionData = null;
            XmlDocument OutputXMLDocument;
            bool blnTransactionInvolved = false; 
                
            try
            {
                // Resolves the name to an ID and hands over to Delete(ulong) on the same manager,
                // so the inner call neither commits nor closes; this method commits once at the
                // end when it owns the manager.
                if (this.OMDataManager == null)
                {
                    this.OMDataManager = new DataManager(this.TenantName);
                    blnTransactionInvolved = true;
                }

                if (OMDataManager.TraceEnabled)
                {
                    sbExceptionData = new StringBuilder();
                    sbExceptionData.AppendFormat("{0}{1}", "Entered the Delete API of EntityType class in OM. Input Parameter EntityTypeName: ", EntityTypeName);
                    ExceptionTracing.TraceLog(sbExceptionData.ToString(), "ENTITYTYPE", this.TenantName, DateTime.Now);
                }

                /*					Start of Delete EntityType From Name            					*/
                
                ReturnOMError = OMDataManager.DataProvider.AddClause("ENTITYTYPENAME", OMFieldDataType.String, 
                    OMOperator.Equal, EntityTypeName.ToUpper(), OMConjunction.AND);
                
                if(ReturnOMError != null)
                {
                    return ReturnOMError;
                }

                // The lookup uses the upper-cased name. A read error is reported as EntityType Not
                // Found with the provider's error type, and a null result becomes a Not Found
                // warning.
                ReturnOMError = OMDataManager.DataProvider.ReadRecord("ENTITYTYPE", "ALOM_ENTITYTYPE", null, ref OutputXML);

                if(ReturnOMError != null)
                {
                    ReturnError = new OMError(OMErrorCodes.EntityTypeDeletionFailed, "EntityType Not Found", OMErrorObjectType.EntityType, 
                        "EntityType", ReturnOMError.ErrorType, ReturnOMError.ExceptionObject, null);
                    return ReturnError;
                }

                if(OutputXML==null)
                {
                    ReturnError = new OMError(OMErrorCodes.EntityTypeDeletionFailed, "EntityType Not Found",OMErrorObjectType.EntityType, 
                        "EntityType", OMErrorType.Warning, null, null);
                    return ReturnError;
                }

                OutputXMLDocument = new XmlDocument();
                OutputXMLDocument.LoadXml(OutputXML);

                // ENTITYTYPE/ENTITYTYPEID must exist and parse as ulong; otherwise the exception
                // is caught below.
                EntityTypeNode = OutputXMLDocument.SelectSingleNode("ENTITYTYPE");
                EntityTypeIDNode = EntityTypeNode.SelectSingleNode("ENTITYTYPEID");
                strEntityTypeID = EntityTypeIDNode.InnerText;

                EntityTypeID = Convert.ToUInt64(strEntityTypeID);

                // Any error from the inner delete is returned unchanged, already carrying
                // EntityTypeDeletionFailed.
                ReturnError = Delete(EntityTypeID);

                if (ReturnError != null)
                {
                    return ReturnError;
                }

                if (blnTransactionInvolved)
                {
                    OMDataManager.DataProvider.Commit();
                }

		if (OMDataManager.TraceEnabled)
                {
                    sbExceptionData.Remove(0, sbExceptionData.Length);
                    sbExceptionData.AppendFormat("{0}", "Leaving the Delete API of EntityType class in OM.");
                    ExceptionTracing.TraceLog(sbExceptionData.ToString(), "ENTITYTYPE", this.TenantName, DateTime.Now);
                }
                // ReturnError is null at this point, so success returns null.
                return ReturnError;
                /*					End of Delete EntityType From Name     							    */
            }
                
            catch (Exception ex)
            {
                if (sbExceptionData != null)
                {
                    sbExceptionData.Remove(0, sbExceptionData.Length);
                }
                else
                {
                    sbExceptionData = new StringBuilder();
                }
                
                sbExceptionData.AppendFormat("{0}{1}", "MethodName: public OMError Delete(String EntityTypeName) EntityTypeName: ", EntityTypeName);
               
                ReturnOMError = new OMError(OMErrorCodes.EntityTypeDeletionFailed, "EntityType Deletion Failed", OMErrorObjectType.EntityType, 
                                            "EntityType", OMErrorType.ExceptionOM, ex, sbExceptionData.ToString());
                ExceptionTracing.LogError(this.TenantName, ReturnOMError);
                
                return ReturnOMError;
            }
			finally
			{
                if (blnTransactionInvolved)
                {
                    OMDataManager.DataProvider.Close();
                }
			}
        }

        private void generateTypeXML(XmlNode EntityTypeNode, ref XmlDocument TypeXMLDocument)
        {
            string TypeID;
            string TypeName;
            string Description;
            XmlNode TypeNode;
            XmlNode TypeIDNode;
            XmlNode TypeNameNode;
            XmlNode TypeDescriptionNode;
            XmlNode ObjectTypeNode;
            XmlNode TypeIDNodeForClone;
            XmlNode TypeNameNodeForClone;
            XmlNode TypeDescriptionNodeForClone;
            XmlNode DisplayName;
            try
            {
                // Maps a stored ENTITYTYPE row to the TYPE layout Create accepts: ENTITYTYPEID
                // becomes TYPEID, ENTITYTYPENAME becomes TYPENAME, an absent TYPEDESCRIPTION
                // becomes empty, and OBJECTTYPE is always ENTITY. ENTITYTYPEID and ENTITYTYPENAME
                // are required.
                TypeIDNodeForClone = EntityTypeNode.SelectSingleNode("ENTITYTYPEID");
                TypeID = TypeIDNodeForClone.InnerText;

                TypeNameNodeForClone = EntityTypeNode.SelectSingleNode("ENTITYTYPENAME");
                TypeName = TypeNameNodeForClone.InnerText;

                TypeDescriptionNodeForClone = EntityTypeNode.SelectSingleNode("TYPEDESCRIPTION");
                if (TypeDescriptionNodeForClone == null)
                {
                    Description = "";
                }
                else
                {
                    Description = TypeDescriptionNodeForClone.InnerText;
                }

                // The ref argument receives a new document on every call, which the ReadAll loops
                // rely on when they import each result into their own collection.
                TypeXMLDocument = new XmlDocument();
                TypeNode = TypeXMLDocument.CreateNode(XmlNodeType.Element, "TYPE", "");
                TypeXMLDocument.AppendChild(TypeNode);

                TypeIDNode = TypeXMLDocument.CreateNode(XmlNodeType.Element, "TYPEID", "");
                TypeIDNode.InnerText = TypeID;
                TypeNode.AppendChild(TypeIDNode);

                TypeNameNode = TypeXMLDocument.CreateNode(XmlNodeType.Element, "TYPENAME", "");
                TypeNameNode.InnerText = TypeName;
                TypeNode.AppendChild(TypeNameNode);

                TypeDescriptionNode = TypeXMLDocument.CreateNode(XmlNodeType.Element, "TYPEDESCRIPTION", "");
                TypeDescriptionNode.InnerText = Description;
                TypeNode.AppendChild(TypeDescriptionNode);

                ObjectTypeNode = TypeXMLDocument.CreateNode(XmlNodeType.Element, "OBJECTTYPE", "");
                ObjectTypeNode.InnerText = "ENTITY";
                TypeNode.AppendChild(ObjectTypeNode);

                // TABLENAME, PRIMARYKEY and ISBUILTIN must be present in the row and are copied
                // with their children; DISPLAYNAME is copied only when present.
                TypeNode.AppendChild(TypeXMLDocument.ImportNode(EntityTypeNode.SelectSingleNode("TABLENAME"), true));
                TypeNode.AppendChild(TypeXMLDocument.ImportNode(EntityTypeNode.SelectSingleNode("PRIMARYKEY"), true));
                TypeNode.AppendChild(TypeXMLDocument.ImportNode(EntityTypeNode.SelectSingleNode("ISBUILTIN"), true));
                DisplayName = EntityTypeNode.SelectSingleNode("DISPLAYNAME");
                if (DisplayName != null)
                {
                    TypeNode.AppendChild(TypeXMLDocument.ImportNode(EntityTypeNode.SelectSingleNode("DISPLAYNAME"), true));
                }

            }
            catch (Exception ex)
            {
                throw (ex);
            }

        }

        private OMError getTableNameFromDB(string TypeID, ref string TableName)
        {
            OMError ReturnOMError;
            OMError ReturnError;
            string EntityTypeXML = null;
            XmlDocument EntityXMLDocument;

            try
            {
                // Looks up the row by ENTITYTYPEID and hands back its TABLENAME through the ref
                // argument. A clause error is returned raw, and a read error becomes
                // EntityTypeNotFound.
                ReturnOMError = OMDataManager.DataProvider.AddClause("ENTITYTYPEID", OMFieldDataType.Integer, OMOperator.Equal, TypeID, OMConjunction.AND);
                if (ReturnOMError != null)
                {
                    return ReturnOMError;
                }

                ReturnOMError = OMDataManager.DataProvider.ReadRecord("ENTITYTYPE", "ALOM_ENTITYTYPE", null, ref EntityTypeXML);
                if (ReturnOMError != null)
                {
                    ReturnError = new OMError(OMErrorCodes.EntityTypeNotFound, "EntityType Read Failed", OMErrorObjectType.EntityType,
                                               "EntityType", ReturnOMError.ErrorType, ReturnOMError.ExceptionObject, null);

                    return ReturnError;
                }

                EntityXMLDocument = new XmlDocument();
                // When no row matches, the XML is null and LoadXml throws; the catch turns that
                // into an EntityTypeNotFound error, which is how Update reports an unknown TYPEID.
                EntityXMLDocument.LoadXml(EntityTypeXML);

                TableName = EntityXMLDocument.SelectSingleNode("ENTITYTYPE/TABLENAME").InnerText;
                

                return null;

            }
            catch (Exception ex)
            {
                ReturnError = new OMError(OMErrorCodes.EntityTypeNotFound, "EntityType Read Failed", OMErrorObjectType.EntityType,
                    "EntityType", OMErrorType.ExceptionOM, ex, null);

                return ReturnError;
            }

        }
        private OMError updateEntityType(XmlNode TypeNode, string TypeID, string TableName)
        {
            OMError ReturnOMError;
            OMError ReturnError;

            XmlDocument EntityTypeXMLDocument = null;
            XmlNode EntityTypeNode;

            try
            {
                // Builds the row from the incoming TYPE, from which Update has already removed
                // FIELDCOLLECTION, using the stored table name. TYPEID, TYPENAME and PRIMARYKEY
                // are required as in Create, and an omitted description or ISBUILTIN is sent as
                // empty or 0.
                generateEntityTypeXML(TypeNode, TableName, ref EntityTypeXMLDocument);

                ReturnOMError = OMDataManager.DataProvider.AddClause("ENTITYTYPEID", OMFieldDataType.Integer, OMOperator.Equal, TypeID, OMConjunction.AND);
                if (ReturnOMError != null)
                {
                    return ReturnOMError;
                }

                EntityTypeNode = EntityTypeXMLDocument.SelectSingleNode("ENTITYTYPE");
                // ENTITYTYPEID is removed from the values so the key is used only in the clause
                // and is not itself written as a column update.
                EntityTypeNode.RemoveChild(EntityTypeNode.SelectSingleNode("ENTITYTYPEID"));

                ReturnOMError = OMDataManager.DataProvider.UpdateRecord("ALOM_ENTITYTYPE", EntityTypeXMLDocument.InnerXml);
                if (ReturnOMError != null)
                {
                    // Provider errors are rewrapped as EntityTypeModificationFailed without error
                    // XML; exceptions below become the same code with ExceptionOM.
                    ReturnError = new OMError(OMErrorCodes.EntityTypeModificationFailed, "EntityType Modification Failed", OMErrorObjectType.EntityType,
                                               "EntityType", ReturnOMError.ErrorType, ReturnOMError.ExceptionObject, null);

                    return ReturnError;
                }

                return null;

            }
            catch (Exception ex)
            {
                ReturnError = new OMError(OMErrorCodes.EntityTypeModificationFailed, "EntityType Modification Failed", OMErrorObjectType.EntityType,
                    "EntityType", OMErrorType.ExceptionOM, ex, null);

                return ReturnError;
            }

        }
        private OMError updateSchema(XmlDocument InputXMLDocument, string TableName, XmlNode FieldCollectionNode)
        {
            OMError ReturnOMError = null;
            OMError ReturnError;

            XmlNodeList FieldNodeList;
            XmlNode FieldNode;
            XmlNode TableNameNode;
            string SchemaID;
            string OperationType; 
            XmlNode xmlFieldNodeDataType;
            XmlNode xmlFieldDBNodeDataType;
            XmlNode xmlDocumentDataSizeNode;
            XmlDocument dbDocumentDataTypes;
                        try
            {
                // Applies each FIELD's OperationType attribute in document order: NEW inserts a
                // schema row, MODIFY updates the row with the field's SCHEMAID, DELETE removes it,
                // and any other value does nothing. Every FIELD needs SCHEMAID and the attribute,
                // or an exception ends the method. The first failure returns, leaving earlier
                // fields' changes applied.
                dbDocumentDataTypes = new XmlDocument();
                FieldNodeList = FieldCollectionNode.SelectNodes("FIELD");
                if (FieldNodeList.Count > 0)
                {

                    // The type-size map is loaded only when at least one FIELD exists; with none,
                    // the method returns null without touching the database.
                    dbDocumentDataTypes.LoadXml(OMDataManager.DataProvider.GetDataTypesAndTheirSizes());
              
                    foreach (XmlNode FieldNode1 in FieldNodeList)
                    {
                        FieldNode = null;
                        SchemaID = null;
                        SchemaID = FieldNode1.SelectSingleNode("SCHEMAID").InnerText;
                        OperationType = FieldNode1.Attributes.GetNamedItem("OperationType").InnerText;

                        if (OperationType.ToUpper() == "NEW")
                        {
                            // For NEW fields only, a missing or empty FIELDSIZE is filled from the
                            // map exactly as in Create, including 0 for a type with no entry.
                            xmlFieldNodeDataType = FieldNode1.SelectSingleNode("FIELDSIZE");
                            if (xmlFieldNodeDataType == null || String.IsNullOrEmpty(xmlFieldNodeDataType.InnerText))
                            {
                                xmlFieldDBNodeDataType = FieldNode1.SelectSingleNode("FIELDTYPE");
                                if (xmlFieldNodeDataType == null)
                                {
                                    xmlFieldNodeDataType = FieldNode1.OwnerDocument.CreateElement("FIELDSIZE");
                                    FieldNode1.AppendChild(xmlFieldNodeDataType);
                                }
                                xmlDocumentDataSizeNode = dbDocumentDataTypes.DocumentElement.SelectSingleNode(xmlFieldDBNodeDataType.InnerText.ToUpper());
                                if (xmlDocumentDataSizeNode != null)
                                {
                                    xmlFieldNodeDataType.InnerText = xmlDocumentDataSizeNode.InnerText;
                                }
                                else
                                {
                                    xmlFieldNodeDataType.InnerText = "0";
                                }

                            }
                        }

                        // The schema copy is built for every field, DELETE ones included, before
                        // the operation is chosen.
                        generateSchemaXML(InputXMLDocument, FieldNode1, ref FieldNode);
                  
                        switch (OperationType.ToUpper ())
                        {
                            case "NEW":
                                // A NEW row gets TABLENAME on the copy only, and is inserted right
                                // away with CreateRecord rather than batched as in Create.
                                TableNameNode = InputXMLDocument.CreateNode(XmlNodeType.Element, "TABLENAME", "");
                                TableNameNode.InnerText = TableName;
                                FieldNode.AppendChild(TableNameNode);
                                
                                ReturnOMError = OMDataManager.DataProvider.CreateRecord("ALOM_SCHEMA", FieldNode.OuterXml);
                                if (ReturnOMError != null)
                                {
                                    ReturnError = new OMError(OMErrorCodes.EntityTypeModificationFailed, "Field Creation Failed", OMErrorObjectType.EntityType,
                                                                "EntityType", ReturnOMError.ErrorType, ReturnOMError.ExceptionObject, ReturnOMError.ErrorXML);

                                    return ReturnError;
                                }
                                break;
                            case "MODIFY":
                                // MODIFY scopes the update to SCHEMAID, then drops SCHEMAID from
                                // the values so the key column is not part of the update; SCHEMAID
                                // was read from the FIELD above, so it is present.
                                ReturnOMError = OMDataManager.DataProvider.AddClause("SCHEMAID", OMFieldDataType.Integer, OMOperator.Equal, SchemaID, OMConjunction.AND);
                                if (ReturnOMError != null)
                                {
                                    return ReturnOMError;
                                }
                                FieldNode.RemoveChild(FieldNode.SelectSingleNode("SCHEMAID"));
                                
                                if (ReturnOMError == null)
                                {
                                    ReturnOMError = OMDataManager.DataProvider.UpdateRecord("ALOM_SCHEMA", FieldNode.OuterXml);
                                }
                                if (ReturnOMError != null)
                                {
                                    ReturnError = new OMError(OMErrorCodes.EntityTypeModificationFailed, "Field Modification Failed", OMErrorObjectType.EntityType,
                                                                "EntityType", ReturnOMError.ErrorType, ReturnOMError.ExceptionObject, ReturnOMError.ErrorXML);

                                    return ReturnError;
                                }
                                break;
                            case "DELETE":
                                if (ReturnOMError == null)
                                {
                                    // DELETE passes the SCHEMAID, which must parse as ulong, and
                                    // the modification error code to deleteSchema.
                                    ReturnOMError = deleteSchema(Convert.ToUInt64(SchemaID), OMErrorCodes.EntityTypeModificationFailed);
                                }
                                if (ReturnOMError != null)
                                {
                                    return ReturnOMError;
                                }
                                break;
                        }
                    }

                    return null;
                }

            }
            catch (Exception ex)
            {
                ReturnError = new OMError(OMErrorCodes.EntityTypeModificationFailed, "Field Modification Failed", OMErrorObjectType.EntityType,
                   "EntityType", OMErrorType.ExceptionOM, ex, null);

                return ReturnError;

            }

            return null;


        }
        private void updateXSD(ulong TypeID)
        {
            OMError ReturnOMError;
            string OutputXML = null;
            XmlDocument OutputXMLDocument;
            XmlNode TypeNode;

            try
            {
                // Regenerates the XSD from the database rather than the update input: Read, on the
                // same manager, returns the TYPE with every stored field in display order plus
                // XSDPATH markers for XML fields with a stored path, and generateXSD turns those
                // markers into includes. Any read error or warning skips regeneration silently;
                // exceptions from generateXSD are rethrown to Update.
                ReturnOMError = Read(TypeID, ref OutputXML);


                if (ReturnOMError == null)
                {
                    if (OutputXML != null && OutputXML != "")
                    {
                        OutputXMLDocument = new XmlDocument();
                        OutputXMLDocument.LoadXml(OutputXML);
                        TypeNode = OutputXMLDocument.SelectSingleNode("TYPE");

                        generateXSD(TypeNode);
                    }
                }
            }
            catch (Exception ex)
            {
                throw (ex);
            }
        }
        private OMError GetXSDFileAndPathForXMLTypeFields(string TypeID, string ObjectTypeName, string ObjectType, ref string OutputXML)
        {
            OMError objOMError = null;
            IXMLRepository iXmlRepsoitory = null;
            XmlDocument SelectClauseXmlDocument = null;
            XmlDocument xmlReturnDocument = null;
            XmlNodeList MetadataNodeList;
            XmlNode MetadataNode;
            XmlNode CurrentNode;
            XmlNode XSDNode;

            string FieldName;
            string NodeOuterXML = null;
            string strXsdPath = null;
            try
            {
                NodeOuterXML = null;
                // The three clauses select ALOM_SCHEMA rows of this object type whose FIELDTYPE is
                // XML.
                objOMError = OMDataManager.DataProvider.AddClause("OBJECTTYPEID", OMFieldDataType.Integer, OMOperator.Equal, TypeID.ToString(), OMConjunction.NONE);
                if (objOMError != null)
                {
                    return objOMError;
                }

                objOMError = OMDataManager.DataProvider.AddClause("OBJECTTYPE", OMFieldDataType.String, OMOperator.Equal, ObjectType, OMConjunction.NONE);
                if (objOMError != null)
                {
                    return objOMError;
                }

                objOMError = OMDataManager.DataProvider.AddClause("FIELDTYPE", OMFieldDataType.String, OMOperator.Equal, "XML", OMConjunction.AND);
                if (objOMError != null)
                {
                    return objOMError;
                }
                 
                objOMError = OMDataManager.DataProvider.ReadAllRecord("FIELD", "ALOM_SCHEMA", null, ref NodeOuterXML);
                // No such rows, or a failed read, leaves OutputXML untouched and returns null, so
                // this step never makes a read fail on its own.
                if (objOMError != null || NodeOuterXML == null || NodeOuterXML == "")
                {
                    return null;
                }
                SelectClauseXmlDocument = new XmlDocument();
                SelectClauseXmlDocument.LoadXml(NodeOuterXML);

                MetadataNode = SelectClauseXmlDocument.DocumentElement;
                MetadataNodeList = MetadataNode.SelectNodes("FIELD");

                xmlReturnDocument = new XmlDocument();
                // OutputXML is parsed as it stands; because the field XPath below starts with //,
                // it finds FIELD elements whether the output is a bare TYPE or was wrapped by
                // GenerateOutputXML.
                xmlReturnDocument.LoadXml(OutputXML);

                if (MetadataNodeList != null && MetadataNodeList.Count > 0)
                {
                    iXmlRepsoitory = OMDataManager.XMLRepository;
                    
                    foreach (XmlNode item in MetadataNodeList)
                    {
                        // For each XML field the repository is asked for a stored path under the
                        // type name and the upper-cased field name; only a non-empty path adds an
                        // XSDPATH element holding that path to the matching FIELD. The match
                        // compares FIELDNAME text with the upper-cased name, so a field stored in
                        // lower case gets no XSDPATH.
                        FieldName = item.SelectSingleNode("FIELDNAME").InnerText.Trim().ToUpper();

                        objOMError = iXmlRepsoitory.RetrieveXSDPath(ObjectTypeName, FieldName, out strXsdPath);
                        if (strXsdPath !=null && strXsdPath.Length > 0)
                        {
                            CurrentNode = xmlReturnDocument.SelectSingleNode("//TYPE/FIELDCOLLECTION/FIELD[FIELDNAME/text()='" + FieldName.Trim().ToUpper() + "']");
                            if (CurrentNode != null)
                            {
                                XSDNode = xmlReturnDocument.CreateElement("XSDPATH");
                                XSDNode.InnerText = strXsdPath;
                                CurrentNode.AppendChild(XSDNode);
                            }
                        }
                    }
                }

                // Once rows were found, the output is replaced by the re-serialized document even
                // when no XSDPATH was added.
                OutputXML = xmlReturnDocument.OuterXml;
            }
            catch (Exception ex)
            {
                // Exceptions go to the calling Read, whose catch returns EntityTypeReadFailed.
                throw (ex);
            }

            return null;
        }

        /// <summary>
        /// This method handles EntityType modification
        /// </summary>
        /// <param name="InputXML">
        /// InputXML should be in XML Document format. EntityNode is child element of Entity node.
        /// The child elements name of EntityNode should contain TYPENAME, TYPEID, OPERATIONTYPE and FIELDCOLLECTION.
        /// <UL>
        /// <LI>TYPE</LI>
        /// <OL>
        /// <LI>TYPENAME</LI>
        /// <LI>TYPEID</LI>
        /// <LI>OperationType</LI>
        /// <LI>FIELDCOLLECTION</LI>
        /// <OL>
        /// <LI>OperationType</LI>
        /// <LI>FIELD</LI>
        /// <OL>
        /// <LI>SCHEMAID</LI>
        /// <LI>FIELDNAME</LI>
        /// <LI>FIELDWIDTH</LI>
        /// <LI>FIELDTYPE</LI>
        /// <LI>FIELDSIZE</LI>
        /// <LI>ISMANDATORY</LI>
        /// <LI>ISPRIMARYKEY</LI>
        /// <LI>DEFAULTVALUE</LI>
        /// <LI>FIELDDESCRIPTION</LI>
        /// <LI>DISPLAYNAME</LI>
        /// <LI>DISPLAYWIDTH</LI>
        /// <LI>ISDISPLAY</LI>
        /// <LI>ISINTEGRATION</LI>
        /// <LI>ISAUDIT</LI>
        /// <LI>ISCOLLECTIONINDEX</LI>
        /// <LI>FIELDALIGN</LI>
        /// <LI>XSDPATH</LI>
        /// <LI>FIELDCOLLECTIONVIEW</LI>
        /// For every FieldType which is a hyperlink, a FieldCollectionView node should be defined.Different formats of URL 
        /// can be used by hyperlink like FTP, WHOIS, Telnet, HTTP.In order to use anyone format a FieldCollectionView node 
        /// should be defined.For the complete list of formats, please refer to the WelbeZa Codes & Conventions document.
        /// <OL>
        /// <LI>OperationType</LI>
        /// <LI>FIELDVIEW</LI>
        /// <OL>
        /// <LI>OperationType</LI>
        /// <LI>FIELDVIEWID</LI>
        /// <LI>FIELDVIEW</LI>
        /// <LI>FIELDID</LI>
        /// <LI>FIELDVIEWTYPE</LI>
        /// <LI>RELATIVEORDER</LI>
        /// </OL>
        /// </OL>
        /// </OL>
        /// </OL>
        /// </OL>
        /// </UL>
        /// </param>
        /// <returns>
        /// OMError which indicates whether the operation is successful or not
        /// </returns>
        public OMError Update(string InputXML)
        {
            XmlDocument InputXMLDocument = null;
            XmlNode TypeNode;
            XmlNode FieldCollectionNode;
            string TypeID;
            OMError ReturnOMError;
            OMError ReturnError;
            XmlNode tableNameNode;
            string TableName = null;
            XmlNode EntityTypeNode;
            StringBuilder sbExceptionData = null;
            bool blnTransactionInvolved = false;
            
            try
            {
                // Ownership of the data manager follows the same rule as Create: commit and close
                // happen here only when this call created the manager.
                if (this.OMDataManager == null)
                {
                    this.OMDataManager = new DataManager(this.TenantName);
                    blnTransactionInvolved = true;
                }

                if (OMDataManager.TraceEnabled)
                {
                    sbExceptionData = new StringBuilder();
                    sbExceptionData.AppendFormat("{0}{1}", "Entered the Update API of EntityType class in OM. Input Parameter InputXML: ", InputXML);
                    ExceptionTracing.TraceLog(sbExceptionData.ToString(), "ENTITYTYPE", this.TenantName, DateTime.Now);
                }

                /*					Start Update EntityType From XML               						 */

                InputXMLDocument = new XmlDocument();
                InputXMLDocument.LoadXml(InputXML);
                // The root must be TYPE with a TYPEID child; TYPENAME and PRIMARYKEY are also
                // required later by updateEntityType.
                TypeNode = InputXMLDocument.SelectSingleNode("TYPE");

                // Clone copies the whole TYPE, fields included, before FIELDCOLLECTION is detached
                // below, so this copy keeps everything for UpdateTable while the original is
                // trimmed for the row update.
                EntityTypeNode = TypeNode.Clone();

                TypeID = TypeNode.SelectSingleNode("TYPEID").InnerText;

                // The table name always comes from the stored row; an unknown TYPEID ends the
                // update here with EntityTypeNotFound.
                ReturnOMError = getTableNameFromDB(TypeID, ref TableName);
                if (ReturnOMError != null)
                {
                    return ReturnOMError;
                }
                
                // The stored table name is put on the clone, replacing any TABLENAME from the
                // input, so UpdateTable and updateEntityType both use the stored name.
                tableNameNode = EntityTypeNode.SelectSingleNode("TABLENAME");
                if (tableNameNode == null)
                {
                    tableNameNode = InputXMLDocument.CreateNode(XmlNodeType.Element, "TABLENAME", "");
                    tableNameNode.InnerText = TableName;
                    EntityTypeNode.AppendChild(tableNameNode);
                }
                else
                {
                    tableNameNode.InnerText = TableName;
                }

                // Only the first FIELDCOLLECTION is taken. Its clone stays owned by the input
                // document, which updateSchema uses to create nodes, and the original is removed
                // so updateEntityType sees type-level elements only.
                if (TypeNode.SelectNodes("FIELDCOLLECTION").Count > 0)
                {
                    FieldCollectionNode = TypeNode.SelectSingleNode("FIELDCOLLECTION").Clone();
                    TypeNode.RemoveChild(TypeNode.SelectSingleNode("FIELDCOLLECTION"));
                }
                else
                {
                    FieldCollectionNode = null;
                }

                // Order: type row first, then schema rows, then the table, then the XSD; a failure
                // at any step returns without undoing the earlier ones, and Commit is skipped.
                ReturnOMError = updateEntityType(TypeNode, TypeID, TableName);
                if (ReturnOMError != null)
                {
                    return ReturnOMError;
                }

                if (FieldCollectionNode != null)
                {
                    ReturnOMError = updateSchema(InputXMLDocument, TableName, FieldCollectionNode);

                    if (ReturnOMError != null)
                    {
                        return ReturnOMError;
                    }
                	
                }
                
                // UpdateTable receives the clone, carrying the stored TABLENAME and every FIELD
                // with the OperationType attribute sent by the caller.
                ReturnOMError = OMDataManager.DataProvider.UpdateTable(EntityTypeNode.OuterXml);
                if (ReturnOMError != null)
                {
                    ReturnError = new OMError(OMErrorCodes.EntityTypeModificationFailed, "Table Modification Failed", OMErrorObjectType.EntityType,
                                                "EntityType", ReturnOMError.ErrorType, ReturnOMError.ExceptionObject, ReturnOMError.ErrorXML);

                    return ReturnError;
                }

                if (FieldCollectionNode != null)
                {
                    // The XSD is regenerated only when fields were sent, and only after the schema
                    // rows were changed, because updateXSD reads them back from the database.
                    updateXSD(Convert.ToUInt64(TypeID));
                }

                if (blnTransactionInvolved)
                {
                    OMDataManager.DataProvider.Commit();
                }

                if (OMDataManager.TraceEnabled)
                {
                    sbExceptionData.Remove(0, sbExceptionData.Length);
                    sbExceptionData.AppendFormat("{0}", "Leaving the Update API of EntityType class in OM");
                    ExceptionTracing.TraceLog(sbExceptionData.ToString(), "ENTITYTYPE", this.TenantName, DateTime.Now);
                }
                return null;
                /*					End Update EntityType From XML                      				 */
            }
            catch (Exception ex)
            {
                if (sbExceptionData != null)
                {
                    sbExceptionData.Remove(0, sbExceptionData.Length);
                }
                else
                {
                    sbExceptionData = new StringBuilder();
                }
                
                sbExceptionData.AppendFormat("{0}{1}", "MethodName: public OMError Update(String InputXML) InputXML:", InputXML);
                
                // Exceptions, including those from writing the XSD, return
                // EntityTypeModificationFailed with the input XML in the error data.
                ReturnError = new OMError(OMErrorCodes.EntityTypeModificationFailed, "EntityType Modification Failed", 
                                            OMErrorObjectType.EntityType, "EntityType", OMErrorType.ExceptionOM, ex, sbExceptionData.ToString());
                ExceptionTracing.LogError(this.TenantName, ReturnError);
                
                return ReturnError;
            }
			finally
			{
                if (blnTransactionInvolved)
                {
                    OMDataManager.DataProvider.Close();
                }
			}
        }

        /// <summary>
        /// Reads an entity based on the ID. The output XML imitates the Create XML structure. 
        /// </summary>
        /// <param name="EntityTypeID">
        /// Unique ID of the EntityType to be read.
        /// </param>
        /// <param name="OutputXML">
        /// 
        /// <UL>
        /// <LI>TYPE</LI>
        /// <OL>
        /// <LI>TYPEID</LI>
        /// <LI>TYPENAME</LI>
        /// <LI>TYPEDESCRIPTION</LI>
        /// <LI>OBJECTTYPE</LI>
        /// <LI>TABLENAME</LI>
        /// <LI>ISBUILTIN</LI>
        /// <LI>DISPLAYNAME</LI>
        /// <LI>FIELDCOLLECTION</LI>
        /// <OL>
        /// <LI>FIELD</LI>
        /// <OL>
        /// <LI>SCHEMAID</LI>
        /// <LI>FIELDNAME</LI>
        /// <LI>FIELDWIDTH</LI>
        /// <LI>FIELDTYPE</LI>
        /// <LI>FIELDSIZE</LI>
        /// <LI>ISMANDATORY</LI>
        /// <LI>ISPRIMARYKEY</LI>
        /// <LI>DEFAULTVALUE</LI>
        /// <LI>FIELDDESCRIPTION</LI>
        /// <LI>DISPLAYNAME</LI>
        /// <LI>DISPLAYWIDTH</LI>
        /// <LI>ISDISPLAY</LI>
        /// <LI>ISINTEGRATION</LI>
        /// <LI>ISAUDIT</LI>
        /// <LI>ISCOLLECTIONINDEX</LI>
        /// <LI>FIELDALIGN</LI>
        /// <LI>DISPLAYORDER</LI>
        /// <LI>XSDPATH</LI>
        /// <LI>FIELDCOLLECTIONVIEW</LI>
        /// <OL>
        /// <LI>FIELDVIEW</LI>
        /// <OL>
        /// <LI>FIELDVIEWID</LI>
        /// <LI>FIELDVIEW</LI>
        /// <LI>FIELDID</LI>
        /// <LI>FIELDVIEWTYPE</LI>
        /// <LI>RELATIVEORDER</LI>
        /// </OL>
        /// </OL>
        /// </OL>
        /// </OL>
        /// </OL>
        /// </UL>
        /// </param>
        /// <returns>
        /// OMError which indicates whether the operation is successful or not
        /// </returns>
        public OMError Read(ulong EntityTypeID, ref string OutputXML)
        {

            OMError ReturnOMError;
            OMError ReturnError;
            string EntityTypeXML = null;
            string OutputXMLForField = null;
            string EntityTypeName;
            XmlDocument EntityTypeXMLDocument;
            XmlDocument TypeXMLDocument = null;
            XmlDocument FieldXMLDocument;
            XmlNode FieldXMLNode;
            StringBuilder sbExceptionData = null;
            XmlNode EntityTypeNode;
            OMCommon.OMCommon CommonObj;
            StringCollection TableCol;
            bool blnTransactionInvolved = false;
            NamedHierarchy.AssoFieldNamedHierarchy AssociatefieldtoNamedHierarchy;
            
            try
            {
                // When this call creates the manager, it closes it in finally without committing;
                // that case, unless InternalCall is set, is also the only one whose output is
                // wrapped by GenerateOutputXML.
                if (this.OMDataManager == null)
                {
                    this.OMDataManager = new DataManager(this.TenantName);
                    blnTransactionInvolved = true;
                }

                if (OMDataManager.TraceEnabled)
                {
                    sbExceptionData = new StringBuilder();
                    sbExceptionData.AppendFormat("{0}{1}", "Entered the Read API of EntityType class in OM. Input Parameter EntityTypeID: ", EntityTypeID.ToString());
                    ExceptionTracing.TraceLog(sbExceptionData.ToString(), "ENTITYTYPE", this.TenantName, DateTime.Now);
                }

                /*					Start of EntityType Read From  EntityTypeID              					*/
                ReturnOMError = OMDataManager.DataProvider.AddClause("ENTITYTYPEID", OMFieldDataType.Integer, OMOperator.Equal, EntityTypeID.ToString(), OMConjunction.AND);
                if (ReturnOMError != null)
                {
                    return ReturnOMError;
                }

                // A provider error becomes EntityTypeReadFailed, and a null result becomes an
                // EntityTypeNotFound warning, which Delete tolerates and updateXSD treats as
                // nothing to regenerate.
                ReturnOMError = OMDataManager.DataProvider.ReadRecord("ENTITYTYPE", "ALOM_ENTITYTYPE", null, ref EntityTypeXML);
                if (ReturnOMError != null)
                {
                    ReturnError = new OMError(OMErrorCodes.EntityTypeReadFailed, "EntityType Read Failed", 
                        OMErrorObjectType.EntityType, "EntityType", ReturnOMError.ErrorType, ReturnOMError.ExceptionObject, null);
                    return ReturnError;
                }

                if (EntityTypeXML==null)
                {
                    ReturnError = new OMError(OMErrorCodes.EntityTypeNotFound, "EntityType Not Found",
                                              OMErrorObjectType.EntityType, "EntityType", OMErrorType.Warning, null, null);
                    return ReturnError;
                }

                EntityTypeXMLDocument = new XmlDocument();
                EntityTypeXMLDocument.LoadXml(EntityTypeXML);
                EntityTypeNode = EntityTypeXMLDocument.SelectSingleNode("ENTITYTYPE");
                // The name is trimmed and upper-cased for the repository lookups in
                // GetXSDFileAndPathForXMLTypeFields, matching the upper-cased names generateXSD
                // uses.
                EntityTypeName = EntityTypeNode.SelectSingleNode("ENTITYTYPENAME").InnerText.Trim().ToUpper();

                //Changing the output according to create xml structure
                generateTypeXML(EntityTypeNode, ref TypeXMLDocument);

                // Fields are ALOM_SCHEMA rows with this OBJECTTYPEID and OBJECTTYPE ENTITY, sorted
                // by DISPLAYORDER ascending, so FIELD order in the output, and in any regenerated
                // XSD, follows display order.
                ReturnOMError = OMDataManager.DataProvider.AddClause("OBJECTTYPEID", OMFieldDataType.Integer, OMOperator.Equal, EntityTypeID.ToString(), OMConjunction.NONE);
                if (ReturnOMError != null)
                {
                    return ReturnOMError;
                }

                ReturnOMError = OMDataManager.DataProvider.AddClause("OBJECTTYPE", OMFieldDataType.String, OMOperator.Equal, "ENTITY", OMConjunction.AND);
                if (ReturnOMError != null)
                {
                    return ReturnOMError;
                }

                ReturnOMError = OMDataManager.DataProvider.AddSortClause("DISPLAYORDER", "ALOM_SCHEMA", "ASC" , null);
                if (ReturnOMError != null)
                {
                    return ReturnOMError;
                }

                //Read the fields of the entity type
                ReturnOMError = OMDataManager.DataProvider.ReadAllRecord("FIELD", "ALOM_SCHEMA", null, ref OutputXMLForField);
                if (ReturnOMError != null)
                {
                    ReturnError = new OMError(OMErrorCodes.EntityTypeReadFailed, "Field Read Failed", OMErrorObjectType.EntityType,
                                               "EntityType", ReturnOMError.ErrorType, ReturnOMError.ExceptionObject, null);

                    return ReturnError;
                }
                
                // From here EntityTypeNode points at the reshaped TYPE element rather than at the
                // stored row.
                EntityTypeNode = TypeXMLDocument.DocumentElement;

                //Append the Field collection Node with Entity Type Node
                if (OutputXMLForField != null)
                {
                    // The root element returned for the fields is imported whole under TYPE; when
                    // the read returns null, the TYPE has no field collection at all.
                    FieldXMLDocument = new XmlDocument();
                    FieldXMLDocument.LoadXml(OutputXMLForField);

                    FieldXMLNode = FieldXMLDocument.DocumentElement;
                    
                    //Appending the fied collection node with the entity type node
                    EntityTypeNode.AppendChild(TypeXMLDocument.ImportNode(FieldXMLNode, true));

                }
                AssociatefieldtoNamedHierarchy = new AssoFieldNamedHierarchy(OMDataManager);
                // The reshaped document is handed by ref, together with the type ID, to
                // AssociateNamedHierarchyID before it is serialized.
                AssociatefieldtoNamedHierarchy.AssociateNamedHierarchyID(ref TypeXMLDocument, EntityTypeID);

                // Internal callers and callers that supplied a manager get the bare TYPE XML,
                // which Delete, updateXSD and the XSDPATH step below parse directly.
                if (blnTransactionInvolved && !InternalCall)
                {
                    CommonObj = new OMCommon.OMCommon(OMDataManager);
                    CommonObj.InternalCall = true;
                    TableCol = new StringCollection();
                    TableCol.Add("ALOM_ENTITYTYPE");
                    TableCol.Add("ALOM_SCHEMA");
                    CommonObj.GenerateOutputXML(TableCol, "", EntityTypeNode.OuterXml.ToString(), ref OutputXML);
                }
                else
                {
                    OutputXML = EntityTypeNode.OuterXml.ToString();
                }

                if (OMDataManager.TraceEnabled)
                {
                    sbExceptionData.Remove(0, sbExceptionData.Length);
                    sbExceptionData.AppendFormat("{0}", "Leaving the Read API of EntityType class in OM");
                    ExceptionTracing.TraceLog(sbExceptionData.ToString(), "ENTITYTYPE", this.TenantName, DateTime.Now);
                }

                // The XSDPATH step runs last, and its result, null unless one of its clauses could
                // not be added, becomes the method's result.
                ReturnOMError = GetXSDFileAndPathForXMLTypeFields(EntityTypeID.ToString(), EntityTypeName, "ENTITY", ref OutputXML);

                return ReturnOMError;
                /*					End of EntityType Read From  Id              					*/
            }
            catch (Exception ex)
            {
                if (sbExceptionData != null)
                {
                    sbExceptionData.Remove(0, sbExceptionData.Length);
                }
                else
                {
                    sbExceptionData = new StringBuilder();
                }

                sbExceptionData.AppendFormat("{0}{1}", "MethodName: public OMError Read(ulong EntityTypeID, ref String OutputXML) EntityTypeID:", EntityTypeID.ToString());
          
                ReturnOMError = new OMError(OMErrorCodes.EntityTypeReadFailed, "EntityType Read Failed", 
                    OMErrorObjectType.EntityType, "EntityType", OMErrorType.ExceptionOM, ex, sbExceptionData.ToString());
            
                ExceptionTracing.LogError(this.TenantName, ReturnOMError);

                return ReturnOMError;
            }
			finally
			{
                if (blnTransactionInvolved)
                {
                    OMDataManager.DataProvider.Close();
                }
			}
        }
        /// <summary>
        /// Reads an entity based on the name. The output XML imitates the Create XML structure.
        /// </summary>
        /// <param name="EntityTypeName">
        /// Unique name of the entity type to be read.
        /// </param>
        /// <param name="OutputXML"><UL>
        /// <LI>TYPE</LI>
        /// <OL>
        /// <LI>TYPEID</LI>
        /// <LI>TYPENAME</LI>
        /// <LI>TYPEDESCRIPTION</LI>
        /// <LI>OBJECTTYPE</LI>
        /// <LI>TABLENAME</LI>
        /// <LI>ISBUILTIN</LI>
        /// <LI>DISPLAYNAME</LI>
        /// <LI>FIELDCOLLECTION</LI>
        /// <OL>
        /// <LI>FIELD</LI>
        /// <OL>
        /// <LI>SCHEMAID</LI>
        /// <LI>FIELDNAME</LI>
        /// <LI>FIELDWIDTH</LI>
        /// <LI>FIELDTYPE</LI>
        /// <LI>FIELDSIZE</LI>
        /// <LI>ISMANDATORY</LI>
        /// <LI>ISPRIMARYKEY</LI>
        /// <LI>DEFAULTVALUE</LI>
        /// <LI>FIELDDESCRIPTION</LI>
        /// <LI>DISPLAYNAME</LI>
        /// <LI>DISPLAYWIDTH</LI>
        /// <LI>ISDISPLAY</LI>
        /// <LI>ISINTEGRATION</LI>
        /// <LI>ISAUDIT</LI>
        /// <LI>ISCOLLECTIONINDEX</LI>
        /// <LI>FIELDALIGN</LI>
        /// <LI>DISPLAYORDER</LI>
        /// <LI>XSDPATH</LI>
        /// <LI>FIELDCOLLECTIONVIEW</LI>
        /// <OL>
        /// <LI>FIELDVIEW</LI>
        /// <OL>
        /// <LI>FIELDVIEWID</LI>
        /// <LI>FIELDVIEW</LI>
        /// <LI>FIELDID</LI>
        /// <LI>FIELDVIEWTYPE</LI>
        /// <LI>RELATIVEORDER</LI>
        /// </OL>
        /// </OL>
        /// </OL>
        /// </OL>
        /// </OL>
        /// </UL>
        /// </param>
        /// <returns>
        /// OMErorr which indicates whether the operation is successful or not
        /// </returns>
        public OMError Read(string EntityTypeName, ref string OutputXML)
        {

            OMError ReturnOMError;
            OMError ReturnError;
            string EntityTypeXML = null;
            string OutputXMLForField = null;
            string EntityTypeID;
            XmlDocument EntityTypeXMLDocument;
            XmlDocument TypeXMLDocument = null;
            XmlDocument FieldXMLDocument;
            XmlNode FieldXMLNode;
            XmlNode EntityTypeIDNode;
            StringBuilder sbExceptionData = null;
            XmlNode EntityTypeNode;
            OMCommon.OMCommon CommonObj;
            StringCollection TableCol;
            bool blnTransactionInvolved = false;
            NamedHierarchy.AssoFieldNamedHierarchy AssociatefieldtoNamedHierarchy;
            ulong ulEntityTypeID;
                        
                   
            try
            {
                // Follows Read(ulong) step for step, but finds the row by the upper-cased name and
                // takes the ID from that row.
                if (this.OMDataManager == null)
                {
                    this.OMDataManager = new DataManager(this.TenantName);
                    blnTransactionInvolved = true;
                }

                if (OMDataManager.TraceEnabled)
                {
                    sbExceptionData = new StringBuilder();
                    sbExceptionData.AppendFormat("{0}{1}", "Entered the Read API of EntityType class in OM. Input Parameter EntityTypeName: ", EntityTypeName);
                    ExceptionTracing.TraceLog(sbExceptionData.ToString(), "ENTITYTYPE", this.TenantName, DateTime.Now);
                }

                /*					Start of EntityType Read From Name					*/
                
                ReturnOMError = OMDataManager.DataProvider.AddClause("ENTITYTYPENAME", OMFieldDataType.String, OMOperator.Equal, 
                    EntityTypeName.ToUpper(), OMConjunction.AND);
                if (ReturnOMError != null)
                {
                    return ReturnOMError;
                }

                // As in Read(ulong), a provider error becomes EntityTypeReadFailed and a null
                // result an EntityTypeNotFound warning.
                ReturnOMError = OMDataManager.DataProvider.ReadRecord("ENTITYTYPE", "ALOM_ENTITYTYPE", null, ref EntityTypeXML);
                if (ReturnOMError != null)
                {
                    ReturnError = new OMError(OMErrorCodes.EntityTypeReadFailed, "EntityType Read Failed", OMErrorObjectType.EntityType, 
                        "EntityType", ReturnOMError.ErrorType, ReturnOMError.ExceptionObject, null);
                    return ReturnError;
                }

                if (EntityTypeXML == null)
                {
                    ReturnError = new OMError(OMErrorCodes.EntityTypeNotFound, "EntityType Not Found", OMErrorObjectType.EntityType,
                                              "EntityType", OMErrorType.Warning, null, null);
                    return ReturnError;
                }

                EntityTypeXMLDocument = new XmlDocument();
                EntityTypeXMLDocument.LoadXml(EntityTypeXML);
                
                EntityTypeNode = EntityTypeXMLDocument.SelectSingleNode("ENTITYTYPE");
                EntityTypeIDNode = EntityTypeNode.SelectSingleNode("ENTITYTYPEID");

                // The ID stays a string here and is used directly in the field clause and in the
                // XSDPATH step.
                EntityTypeID = EntityTypeIDNode.InnerText;
                //Changing the output according to create xml structure
                generateTypeXML(EntityTypeNode, ref TypeXMLDocument);

                ReturnOMError = OMDataManager.DataProvider.AddClause("OBJECTTYPEID", OMFieldDataType.Integer, OMOperator.Equal, EntityTypeID.ToString(), OMConjunction.NONE);
                if (ReturnOMError != null)
                {
                    return ReturnOMError;
                }

                ReturnOMError = OMDataManager.DataProvider.AddClause("OBJECTTYPE", OMFieldDataType.String, OMOperator.Equal, "ENTITY", OMConjunction.AND);
                if (ReturnOMError != null)
                {
                    return ReturnOMError;
                }

                ReturnOMError = OMDataManager.DataProvider.AddSortClause("DISPLAYORDER", "ALOM_SCHEMA", "ASC", null);
                if (ReturnOMError != null)
                {
                    return ReturnOMError;
                }

                ReturnOMError = OMDataManager.DataProvider.ReadAllRecord("FIELD", "ALOM_SCHEMA", null, ref OutputXMLForField);
                if (ReturnOMError != null)
                {
                    ReturnError = new OMError(OMErrorCodes.EntityTypeReadFailed, "Field Read Failed", 
                        OMErrorObjectType.EntityType, "EntityType", ReturnOMError.ErrorType, ReturnOMError.ExceptionObject, null);
                    return ReturnError;
                }

                EntityTypeNode = TypeXMLDocument.DocumentElement;

                //Appending Field collection node with the EntityType node
                if (OutputXMLForField != null)
                {
                    FieldXMLDocument = new XmlDocument();
                    FieldXMLDocument.LoadXml(OutputXMLForField);

                    FieldXMLNode = FieldXMLDocument.DocumentElement;

                    EntityTypeNode.AppendChild(TypeXMLDocument.ImportNode(FieldXMLNode, true));

                }
                // The ID for the named-hierarchy step is read back from TYPE/TYPEID of the
                // reshaped document and must parse as ulong.
                ulEntityTypeID = Convert.ToUInt64(TypeXMLDocument.SelectSingleNode("TYPE/TYPEID").InnerText);
                AssociatefieldtoNamedHierarchy = new AssoFieldNamedHierarchy(OMDataManager);
                AssociatefieldtoNamedHierarchy.AssociateNamedHierarchyID(ref TypeXMLDocument, ulEntityTypeID);

                // The same wrapping rule as Read(ulong) applies: only an owned manager outside an
                // internal call gets the GenerateOutputXML form.
                if (blnTransactionInvolved && !InternalCall)
                {
                    CommonObj = new OMCommon.OMCommon(OMDataManager);
                    CommonObj.InternalCall = true;
                    TableCol = new StringCollection();
                    TableCol.Add("ALOM_ENTITYTYPE");
                    TableCol.Add("ALOM_SCHEMA");
                    CommonObj.GenerateOutputXML(TableCol, "", EntityTypeNode.OuterXml.ToString(), ref OutputXML);
                
                }
                else
                {
                    OutputXML = EntityTypeNode.OuterXml.ToString();
                }

                if (OMDataManager.TraceEnabled)
                {
                    sbExceptionData.Remove(0, sbExceptionData.Length);
                    sbExceptionData.AppendFormat("{0}", "Leaving the Read API of EntityType class in OM");
                    ExceptionTracing.TraceLog(sbExceptionData.ToString(), "ENTITYTYPE", this.TenantName, DateTime.Now);
                }

                ReturnOMError = GetXSDFileAndPathForXMLTypeFields(EntityTypeID, EntityTypeName, "ENTITY", ref OutputXML);

                return ReturnOMError;
                /*					End of Read EntityType From Name						*/
            }
            catch (Exception ex)
            {
                if (sbExceptionData != null)
                {
                    sbExceptionData.Remove(0, sbExceptionData.Length);
                }
                else
                {
                    sbExceptionData = new StringBuilder();
                }

                sbExceptionData.AppendFormat("{0}{1}", "MethodName: public OMError Read(String EntityTypeName, ref String OutputXML) EntityTypeName:", EntityTypeName);
          
                ReturnOMError = new OMError(OMErrorCodes.EntityTypeReadFailed, "EntityType Read Failed", OMErrorObjectType.EntityType, 
                    "EntityType", OMErrorType.ExceptionOM, ex, sbExceptionData.ToString());
            
                ExceptionTracing.LogError(this.TenantName, ReturnOMError);

                return ReturnOMError;
            }
			finally
			{
                if (blnTransactionInvolved)
                {
                    OMDataManager.DataProvider.Close();
                }
			}
        }

        /// <summary>
        /// Reads all the entities defined in the database. The output XML imitates the Create XML structure. 
        /// All Entity Types are wrapped inside TYPECOLLECTION, each one enclosed in TYPE.
        /// </summary>
        /// <param name="OutputXML">
        /// OUTPUT XML FORMAT
        /// <UL>
        /// <LI>TYPECOLLECTION/TYPE</LI>
        /// <OL>
        /// <LI>TYPEID</LI>
        /// <LI>TYPENAME</LI>
        /// <LI>TYPEDESCRIPTION</LI>
        /// <LI>OBJECTTYPE</LI>
        /// <LI>TABLENAME</LI>
        /// <LI>ISBUILTIN</LI>
        /// <LI>DISPLAYNAME</LI>
        /// </OL>
        /// </UL>
        /// </param>
        /// <returns>
        /// OMError which indicates whether the operation is successful or not
        /// </returns>
        public OMError ReadAll(ref string OutputXML)
        {
            OMError ReturnOMError;
            OMError ReturnError;
            XmlDocument EntityTypeCollectionXMLDocument;
            XmlDocument EntityTypeXMLDocument = null;
            XmlDocument ReturnXMLDocument;
            XmlNodeList EntityTypeXMLNodeList;
            XmlNode EntityTypeCollectionNode;
            XmlNode EntityTypeXMLNode;
            XmlNode EntityTypeCollenctionNode;
            XmlNode EntityTypeNode;
            string DBOutputXML = null;
            StringBuilder sbExceptionData = null;
            OMCommon.OMCommon CommonObj;
            StringCollection TableCol;
            bool blnTransactionInvolved=false;
     
            try
            {
                if (this.OMDataManager == null)
                {
                    this.OMDataManager = new DataManager(this.TenantName);
                    blnTransactionInvolved = true;
                }

                if (OMDataManager.TraceEnabled)
                {
                    sbExceptionData = new StringBuilder();
                    sbExceptionData.AppendFormat("{0}", "Entered the ReadAll API of EntityType class in OM.");
                    ExceptionTracing.TraceLog(sbExceptionData.ToString(), "ENTITYTYPE", this.TenantName, DateTime.Now);
                }

                /*					Start of All EntityType Read From Database				*/
                //gets all the EntityTypes
                ReturnOMError = OMDataManager.DataProvider.ReadAllRecord("ENTITYTYPE", "ALOM_ENTITYTYPE", null, ref DBOutputXML);
                if (ReturnOMError != null)
                {
                    ReturnError = new OMError(OMErrorCodes.EntityTypeReadFailed, "EntityType Read Failed", OMErrorObjectType.EntityType,
                                              "EntityType", ReturnOMError.ErrorType, ReturnOMError.ExceptionObject, null);
                    return ReturnError;
                }

                // No clause is added before this read, so every ENTITYTYPE row is returned; a null
                // result, or a collection with no ENTITYTYPE, is reported as a Not Found warning.
                if (DBOutputXML == null)
                {
                    ReturnError = new OMError(OMErrorCodes.EntityTypeNotFound, "EntityType Not Found", OMErrorObjectType.EntityType, 
                                                  "EntityType", OMErrorType.Warning, null, null);
                    return ReturnError;
                }

                
                EntityTypeCollectionXMLDocument = new XmlDocument();
                EntityTypeCollectionXMLDocument.LoadXml(DBOutputXML);

                // The provider's root must be ENTITYTYPECOLLECTION; otherwise SelectNodes on null
                // throws into the catch.
                EntityTypeCollectionNode = EntityTypeCollectionXMLDocument.SelectSingleNode("ENTITYTYPECOLLECTION");
                EntityTypeXMLNodeList = EntityTypeCollectionNode.SelectNodes("ENTITYTYPE");

                if (EntityTypeXMLNodeList.Count < 1)
                {
                    ReturnError = new OMError(OMErrorCodes.EntityTypeNotFound, "EntityType Not Found",
                        OMErrorObjectType.EntityType, "EntityType", OMErrorType.Warning, null, null);
                    return ReturnError;
                }

                // Output has a TYPECOLLECTION root with one reshaped TYPE per row and no field
                // collections; rows keep the provider's order.
                ReturnXMLDocument = new XmlDocument();
                EntityTypeCollenctionNode = ReturnXMLDocument.CreateNode(XmlNodeType.Element, "TYPECOLLECTION", "");
                ReturnXMLDocument.AppendChild(EntityTypeCollenctionNode);

                foreach (XmlNode EntityTypeXMLNode1 in EntityTypeXMLNodeList)
                {
                    EntityTypeXMLNode = EntityTypeXMLNode1;

                    //Changing the output according to create xml Structure
                    generateTypeXML(EntityTypeXMLNode, ref EntityTypeXMLDocument);
                    // generateTypeXML returns a new document each time, so ImportNode copies each
                    // TYPE into the result document before the next row replaces it.
                    EntityTypeNode = EntityTypeXMLDocument.DocumentElement;


                    //Appending Entity Type node inside EntityType Collection node
                    EntityTypeCollenctionNode.AppendChild(ReturnXMLDocument.ImportNode(EntityTypeNode, true));

                }

                // The wrapped form lists only ALOM_ENTITYTYPE, since no schema rows are read here.
                if (blnTransactionInvolved && !InternalCall)
                {
                    CommonObj = new OMCommon.OMCommon(OMDataManager);
                    CommonObj.InternalCall = true;
                    TableCol = new StringCollection();
                    TableCol.Add("ALOM_ENTITYTYPE");
                    CommonObj.GenerateOutputXML(TableCol, "", EntityTypeCollenctionNode.OuterXml.ToString(), ref OutputXML);
                
                }
                else
                {
                    OutputXML = EntityTypeCollenctionNode.OuterXml.ToString();
                }

                if (OMDataManager.TraceEnabled)
                {
                    sbExceptionData.Remove(0, sbExceptionData.Length);
                    sbExceptionData.AppendFormat("{0}", "Leaving the ReadAll API of EntityType class in OM");
                    ExceptionTracing.TraceLog(sbExceptionData.ToString(), "ENTITYTYPE", this.TenantName, DateTime.Now);
                }

                return null;
            }
            catch (Exception ex)
            {
                if (sbExceptionData != null)
                {
                    sbExceptionData.Remove(0, sbExceptionData.Length);
                }
                else
                {
                    sbExceptionData = new StringBuilder();
                }

                sbExceptionData.AppendFormat("{0}", "MethodName: public OMError ReadAll(ref String OutputXML)");
				    
                ReturnOMError = new OMError(OMErrorCodes.EntityTypeReadFailed, "EntityType Read Failed", OMErrorObjectType.EntityType, 
                    "EntityType", OMErrorType.ExceptionOM, ex, sbExceptionData.ToString());
                ExceptionTracing.LogError(this.TenantName, ReturnOMError);

                return ReturnOMError;                
            }
			finally
			{
                if (blnTransactionInvolved)
                {
                    OMDataManager.DataProvider.Close();
                }
			}
        }
        /// <summary>
        /// Reads all entities whose IDS's are in ArrayList. 
        /// The output XML imitates the Create XML structure. 
        /// </summary>
        /// <param name="ObjectTypeIDArrayList">
        /// Array List of the Object Type ID's
        /// </param>
        /// <param name="OutputXML">
        /// OUTPUT XML FORMAT
        /// <UL>
        /// <LI>TYPECOLLECTION/TYPE</LI>
        /// <OL>
        /// <LI>TYPEID</LI>
        /// <LI>TYPENAME</LI>
        /// <LI>TYPEDESCRIPTION</LI>
        /// <LI>OBJECTTYPE</LI>
        /// <LI>TABLENAME</LI>
        /// <LI>ISBUILTIN</LI>
        /// <LI>DISPLAYNAME</LI>
        /// </OL>
        /// </UL>
        /// </param>
        /// <returns>
        /// OMError which indicates whether the operation is successful or not
        /// </returns>
        public OMError ReadAll(ArrayList ObjectTypeIDArrayList, ref string OutputXML)
        {
            OMError ReturnOMError;
            OMError ReturnError;
            XmlDocument EntityTypeCollectionXMLDocument;
            XmlDocument EntityTypeXMLDocument = null;
            XmlDocument ReturnXMLDocument;
            XmlNodeList EntityTypeXMLNodeList;
            XmlNode EntityTypeCollectionNode;
            XmlNode EntityTypeXMLNode;
            XmlNode EntityTypeCollenctionNode;
            XmlNode EntityTypeNode;
            string DBOutputXML = null;
            string sbSeparator;
            StringBuilder sbExceptionData = null;
            StringBuilder sbInSubClause;
            OMCommon.OMCommon CommonObj;
            StringCollection TableCol;
            bool blnTransactionInvolved = false;
            
            try
            {
                if (this.OMDataManager == null)
                {
                    this.OMDataManager = new DataManager(this.TenantName);
                    blnTransactionInvolved = true;
                }

                if (OMDataManager.TraceEnabled)
                {
                    sbExceptionData = new StringBuilder();
                    // ArrayList does not override ToString, so the trace shows the type name
                    // rather than the IDs.
                    sbExceptionData.AppendFormat("{0}{1}", "Entered the ReadAll API of EntityType class in OM. Input Parameter ObjectTypeIDArrayList: ", ObjectTypeIDArrayList.ToString());
                    ExceptionTracing.TraceLog(sbExceptionData.ToString(), "ENTITYTYPE", this.TenantName, DateTime.Now);
                }
                /*					Start of All EntityType Read From Database				*/
                // Builds an IN list such as "(5,12)" from [5, 12]. Each entry goes through
                // Convert.ToInt64, so a non-numeric entry throws and the read fails before
                // reaching the clause. An empty list yields "()".
                sbSeparator = "";
                sbInSubClause = new StringBuilder();
                
                sbInSubClause.AppendFormat("(");

                
                for (int i = 0; i < ObjectTypeIDArrayList.Count; i++)
                {
                    // Convert.ToInt64 accepts boxed numbers and numeric strings alike, so entries
                    // 5 and "12" both end up as plain digits in the list.
                    sbInSubClause.AppendFormat("{0}{1}", sbSeparator, Convert.ToInt64(ObjectTypeIDArrayList[i]));
                    sbSeparator = ",";
                }

                sbInSubClause.AppendFormat(")");
                
                // The parenthesized list is passed as the value of an In clause on ENTITYTYPEID.
                ReturnOMError = OMDataManager.DataProvider.AddClause("ENTITYTYPEID", OMFieldDataType.Integer, OMOperator.In, sbInSubClause.ToString(), OMConjunction.AND);
                if (ReturnOMError != null)
                {
                    return ReturnOMError;
                }

                ReturnOMError = OMDataManager.DataProvider.ReadAllRecord("ENTITYTYPE", "ALOM_ENTITYTYPE", null, ref DBOutputXML);
                if (ReturnOMError != null)
                {
                    ReturnError = new OMError(OMErrorCodes.EntityTypeReadFailed, "EntityType Read Failed",
                                      OMErrorObjectType.EntityType, "EntityType", ReturnOMError.ErrorType, ReturnOMError.ExceptionObject, null);
                    return ReturnError;
                }

                // IDs with no row are simply absent from the result; only when none match is a Not
                // Found warning returned.
                if (DBOutputXML == null)
                {
                    ReturnError = new OMError(OMErrorCodes.EntityTypeNotFound, "EntityType Not Found",
                                              OMErrorObjectType.EntityType, "EntityType", OMErrorType.Warning, null, null);
                    return ReturnError;
                }


                EntityTypeCollectionXMLDocument = new XmlDocument();
                EntityTypeCollectionXMLDocument.LoadXml(DBOutputXML);

                EntityTypeCollectionNode = EntityTypeCollectionXMLDocument.SelectSingleNode("ENTITYTYPECOLLECTION");
                EntityTypeXMLNodeList = EntityTypeCollectionNode.SelectNodes("ENTITYTYPE");

                if (EntityTypeXMLNodeList.Count < 1)
                {
                    ReturnError = new OMError(OMErrorCodes.EntityTypeNotFound, "EntityType Not Found",
                                                OMErrorObjectType.EntityType, "EntityType", OMErrorType.Warning, null, null);
                    return ReturnError;
                }

                ReturnXMLDocument = new XmlDocument();
                EntityTypeCollenctionNode = ReturnXMLDocument.CreateNode(XmlNodeType.Element, "TYPECOLLECTION", "");
                ReturnXMLDocument.AppendChild(EntityTypeCollenctionNode);

                
                foreach (XmlNode EntityTypeXMLNode1 in EntityTypeXMLNodeList)
                {
                    EntityTypeXMLNode = EntityTypeXMLNode1;

                    generateTypeXML(EntityTypeXMLNode, ref EntityTypeXMLDocument);
                    EntityTypeNode = EntityTypeXMLDocument.DocumentElement;

                    // Each reshaped TYPE is imported into the result document, as in ReadAll
                    // without arguments.
                    EntityTypeCollenctionNode.AppendChild(ReturnXMLDocument.ImportNode(EntityTypeNode, true));

                }
                if (blnTransactionInvolved && !InternalCall)
                {
                    CommonObj = new OMCommon.OMCommon(OMDataManager);
                    CommonObj.InternalCall = true;
                    TableCol = new StringCollection();
                    TableCol.Add("ALOM_ENTITYTYPE");
                    CommonObj.GenerateOutputXML(TableCol, "", EntityTypeCollenctionNode.OuterXml.ToString(), ref OutputXML);

                }
                else
                {
                    OutputXML = EntityTypeCollenctionNode.OuterXml.ToString();
                }

                if (OMDataManager.TraceEnabled)
                {
                    sbExceptionData.Remove(0, sbExceptionData.Length);
                    sbExceptionData.AppendFormat("{0}", "Leaving the ReadAll API of EntityType class in OM");
                    ExceptionTracing.TraceLog(sbExceptionData.ToString(), "ENTITYTYPE", this.TenantName, DateTime.Now);
                }

                return null;
                
            }
            catch (Exception ex)
            {
                if (sbExceptionData != null)
                {
                    sbExceptionData.Remove(0, sbExceptionData.Length);
                }
                else
                {
                    sbExceptionData = new StringBuilder();
                }

                // The error data repeats the list's ToString, which is its type name rather than
                // its contents.
                sbExceptionData.AppendFormat("{0}{1}", "MethodName: public OMError ReadAll(ArrayList ObjectTypeIDArrayList, ref String OutputXML) ObjectTypeIDArrayList: ", ObjectTypeIDArrayList.ToString());
                ReturnError = new OMError(OMErrorCodes.EntityTypeReadFailed, "EntityType Read Failed", OMErrorObjectType.EntityType, 
                    "EntityType", OMErrorType.ExceptionOM, ex, sbExceptionData.ToString());
                ExceptionTracing.LogError(this.TenantName, ReturnError);

                return ReturnError;
            }
			finally
			{
                if (blnTransactionInvolved)
                {
                    OMDataManager.DataProvider.Close();
                }
			}
        }
        
    }
}
