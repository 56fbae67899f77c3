/*
 * Maintains the rows of ALOM_ASSOFIELDNAMEDHIERARCHY, each linking one schema field to a named
 * hierarchy, and keeps the ISNAMEDHIERARCHY flag and NHLEVEL column of the matching ALOM_SCHEMA
 * row in step with them. Every data method follows one pattern. If no DataManager was supplied, it
 * opens its own for the tenant, commits on success and closes in finally; otherwise commit and
 * close are left to the caller. Filtered reads, updates and deletes first add their conditions to
 * the shared DataProvider with AddClause. Results come back as XML strings through ref parameters
 * and failures as a returned OMError; the two Associate methods then merge association data into a
 * caller's TYPE/FIELDCOLLECTION document.
 */
using System;
using System.Linq;
using System.Text;
using System.Xml;
using Welbeza.DataAccessLayer;

namespace Welbeza.ObjectManager.NamedHierarchy
{
    /// <summary>
    /// Gets OMDataManager and TenantName from ObjectManagerBase; the constructors only forward
    /// their arguments, and whether OMDataManager is null when a method starts decides whether that
    /// call opens, commits and closes its own connection.
    /// </summary>
    internal class AssoFieldNamedHierarchy : ObjectManagerBase
    {   
        /// <summary>
        /// Default Constructor
        /// </summary>
        public AssoFieldNamedHierarchy()
        {
        }

        /// <summary>
        /// Constructor that accepts UserID, CurrentLangauge and TenantName values.
        /// </summary>
        ///<param name="UserId">UserId</param> 
        ///<param name="CurrentLanguage">CurrentLanguage</param> 
        ///<param name="TenantName">TenantName</param> 
        public AssoFieldNamedHierarchy(ulong UserID, string CurrentLanguage, string TenantName):base( UserID,CurrentLanguage,TenantName)
        {
           
        }
        /// <summary>
        /// Constructor that accepts DataManagerObj
        /// </summary>
        /// <param name="DataManagerObj">DataManager Object.</param>
        public AssoFieldNamedHierarchy(DataManager DataManagerObj):base(DataManagerObj)
        {
            
        }
        /// <summary>
        /// Constructor that accepts UserID, CurrentLangauge, TenantName values and DataManagerObj
        /// </summary>
        ///<param name="UserId">UserId</param> 
        ///<param name="CurrentLanguage">CurrentLanguage</param> 
        ///<param name="TenantName">TenantName</param>
        /// <param name="DataManagerObj">DataManager Object.</param>
        public AssoFieldNamedHierarchy(ulong UserID, string CurrentLanguage, string TenantName, DataManager DataManagerObj):base( UserID,CurrentLanguage,TenantName, DataManagerObj)
        {
        }
       
        /// <summary>
        /// Creates a AssoFieldNamedHierarchy record in the AssoFieldNamedHierarchy table. 
        /// </summary>
        /// <param name="AssociationID">AssociationID</param>
        /// <param name="NameHierarchyID">NameHierarchyID</param>
        /// <param name="SchemaID">SchemaID</param>
        /// <param name="Sortorder">Sortorder</param>
        /// <returns>Returns an OMError object.</returns>
        public OMError Create(ulong AssociationID, ulong NameHierarchyID, ulong SchemaID, string Sortorder)
        {
            // Inserts an association for a schema only when none exists yet for that SchemaID,
            // then marks the schema row as a named-hierarchy field. The existence check goes
            // through ReadBySchemaID, and its MasterRecordNotFound result is the signal that
            // insertion may go ahead. The insert, the schema flag update and the cache eviction
            // run in that order on the same DataProvider, so an owned connection commits all of
            // them in one Commit call at the end.
            OMError objOMError = null;
            OMError objError = null;
            bool bIsWorkFlow = false;
            string strXml = null;
            XmlDocument xmlOutPut = null;
            XmlElement xmlOutElemt = null;
            XmlNode xmlOutNode = null;         
            StringBuilder sbTrace = null;
            string strQuery = null;

            try
            {
                if (OMDataManager == null)
                {
                    OMDataManager = new DataManager(TenantName);
                    bIsWorkFlow = true;
                }

                // The entry trace with all four inputs is built only when the manager has tracing
                // turned on, so nothing is formatted otherwise.
                if (OMDataManager.TraceEnabled)
                {
                    sbTrace = new StringBuilder();
                    sbTrace.AppendFormat("Entered Create Method of AssoFieldNamedHierarchy : Input Parameters : AssociationID = {0} : NameHierarchyID = {1} : SchemaID = {2} : Sortorder = {3}", AssociationID, NameHierarchyID, SchemaID, Sortorder);
                    Diagnostic.ExceptionTracing.TraceLog(sbTrace.ToString(), "ASSOFIELDNAMEDHIERARCHY", TenantName, DateTime.Now);
                }

                // OMDataManager is already set at this point, so ReadBySchemaID takes its
                // non-owning path: it neither commits nor closes, and the insert below reuses the
                // same connection. A null strXml together with MasterRecordNotFound means no
                // association exists yet for SchemaID.
                OMError objReadRes = ReadBySchemaID(SchemaID, ref strXml);

                objOMError = objReadRes;
                if (objOMError != null)
                {
                    // Only MasterRecordNotFound is tolerated; every other read failure, including
                    // an AddClause error passed up unwrapped by ReadBySchemaID, is rewrapped as
                    // RecordCreationFailed while keeping the inner error type, exception and error
                    // XML.
                    if (objOMError.ErrorCode != OMErrorCodes.MasterRecordNotFound)
                    {
                        objError = new OMError(OMErrorCodes.RecordCreationFailed, "Association Creation Failed", OMErrorObjectType.DataClassBase, "AssoFieldNamedHierarchy", objOMError.ErrorType, objOMError.ExceptionObject, objOMError.ErrorXML);
                        return objError;
                    }
                }

                // A non-null strXml means a row already exists for this SchemaID, so the else
                // branch returns MasterRecordExists and nothing is written; the create methods
                // therefore add at most one association per schema.
                if (strXml == null)
                {
                    // For AssociationID 5, NameHierarchyID 2, SchemaID 42 and Sortorder "1" the
                    // element built here serialises as
                    // <ASSOFIELDNAMEDHIERARCHY><ASSOCIATIONID>5</ASSOCIATIONID><NAMEDHIERARCHYID>2</NAMEDHIERARCHYID><SCHEMAID>42</SCHEMAID><SORTORDER>1</SORTORDER></ASSOFIELDNAMEDHIERARCHY>.
                    xmlOutPut = new XmlDocument();
                    xmlOutElemt = xmlOutPut.CreateElement("ASSOFIELDNAMEDHIERARCHY");
                    xmlOutPut.AppendChild(xmlOutElemt);

                    xmlOutNode = xmlOutPut.CreateElement("ASSOCIATIONID");
                    xmlOutNode.InnerText = AssociationID.ToString();
                    xmlOutElemt.AppendChild(xmlOutNode);

                    xmlOutNode = xmlOutPut.CreateElement("NAMEDHIERARCHYID");
                    xmlOutNode.InnerText = NameHierarchyID.ToString();
                    xmlOutElemt.AppendChild(xmlOutNode);

                    xmlOutNode = xmlOutPut.CreateElement("SCHEMAID");
                    xmlOutNode.InnerText = SchemaID.ToString();
                    xmlOutElemt.AppendChild(xmlOutNode);

                    xmlOutNode = xmlOutPut.CreateElement("SORTORDER");
                    // Sortorder is set as InnerText, so any markup characters in it are escaped
                    // when OuterXml is produced for CreateRecord.
                    xmlOutNode.InnerText = Sortorder;
                    xmlOutElemt.AppendChild(xmlOutNode);

                    // Returning on a CreateRecord failure before the UPDATE below means the
                    // ALOM_SCHEMA flag is changed only after the insert call has reported no
                    // error.
                    objOMError = OMDataManager.DataProvider.CreateRecord("ALOM_ASSOFIELDNAMEDHIERARCHY", xmlOutElemt.OuterXml);
                    if (objOMError != null)
                    {
                        objError = new OMError(OMErrorCodes.RecordCreationFailed, "Association Creation Failed", OMErrorObjectType.DataClassBase, "AssoFieldNamedHierarchy", objOMError.ErrorType, objOMError.ExceptionObject, objOMError.ErrorXML);
                        return objError;
                    }

                    // SchemaID is a ulong, so the concatenated text is a plain decimal number;
                    // SchemaID 42 gives Update ALOM_SCHEMA set ISNAMEDHIERARCHY = 'TRUE' where
                    // SCHEMAID =42.
                    strQuery = "Update ALOM_SCHEMA set ISNAMEDHIERARCHY = 'TRUE' where SCHEMAID =" + SchemaID;
                    objOMError = OMDataManager.DataProvider.Execute(strQuery);
                    if (objOMError != null)
                    {
                        objError = new OMError(OMErrorCodes.RecordCreationFailed, "Association Creation Failed", OMErrorObjectType.DataClassBase, "AssoFieldNamedHierarchy", objOMError.ErrorType, objOMError.ExceptionObject, objOMError.ErrorXML);
                        return objError;
                    }

                    // The schema table is evicted from the provider's cache after the update, so
                    // later reads of ALOM_SCHEMA see the new ISNAMEDHIERARCHY value instead of a
                    // cached copy.
                    OMDataManager.DataProvider.RemoveFromCache("ALOM_SCHEMA");

                    // Commit runs only for an owned connection; with a caller-supplied DataManager
                    // the insert and the schema update stay pending in the caller's unit of work
                    // until the caller commits.
                    if (bIsWorkFlow)
                    {
                        OMDataManager.DataProvider.Commit();
                    }

                    if (OMDataManager.TraceEnabled)
                    {
                        sbTrace = null;
                        sbTrace = new StringBuilder();
                        sbTrace.AppendFormat("Exiting Create Method of AssoFieldNamedHierarchy");
                        Diagnostic.ExceptionTracing.TraceLog(sbTrace.ToString(), "ASSOFIELDNAMEDHIERARCHY", TenantName, DateTime.Now);
                    }
                    return null;
                }
                else
                {
                    // Reached when ReadBySchemaID found a row for SchemaID; the existing
                    // association keeps its hierarchy and sort order, and ALOM_SCHEMA is not
                    // touched.
                    objError = new OMError(OMErrorCodes.MasterRecordExists, "Association Already Exsists", OMErrorObjectType.DataClassBase, "AssoFieldNamedHierarchy", OMErrorType.UserAndSystem);
                    return objError;
                }
            }
            catch (Exception ex)
            {
                // Any exception, from XML building or from the provider, is logged through
                // ExceptionTracing.LogError with the input values and returned as a
                // RecordCreationFailed of type System instead of propagating.
                sbTrace = new StringBuilder();
                sbTrace.AppendFormat("MethodName:   public OMError Create(ulong AssociationID, ulong NameHierarchyID, ulong SchemaID, string Sortorder) : AssociationID = {0} : NameHierarchyID = {1} : SchemaID = {2} : Sortorder = {3}", AssociationID, NameHierarchyID, SchemaID, Sortorder);
                objError = new OMError(OMErrorCodes.RecordCreationFailed, "Association Creation Failed", OMErrorObjectType.DataClassBase, "AssoFieldNamedHierarchy", OMErrorType.System, ex, sbTrace.ToString());
                Diagnostic.ExceptionTracing.LogError(TenantName, objError);
                return objError;
            }
            finally
            {
                // Closing only when bIsWorkFlow is set keeps a caller-supplied connection open for
                // the caller's later steps; the nested ReadBySchemaID call likewise leaves this
                // method's own connection open.
                if (bIsWorkFlow)
                {
                    OMDataManager.DataProvider.Close();
                }
            }
        }


        /// <summary>
        /// Creates a AssoFieldNamedHierarchy record in the AssoFieldNamedHierarchy table. 
        /// </summary>
        /// <param name="AssociationID">AssociationID</param>
        /// <param name="NameHierarchyID">NameHierarchyID</param>
        /// <param name="SchemaID">SchemaID</param>
        /// <param name="Sortorder">Sortorder</param>
        /// <returns>Returns an OMError object.</returns>
        public OMError CreateAndUpdateNHLevel(ulong AssociationID, ulong NameHierarchyID, ulong SchemaID, string Sortorder, int NHLevel)
        {
            // Same flow as Create, except that NHLevel is also written to the schema row's NHLEVEL
            // column in the same UPDATE that sets ISNAMEDHIERARCHY, so flag and level change
            // together or not at all.
            OMError objOMError = null;
            OMError objError = null;
            bool bIsWorkFlow = false;
            string strXml = null;
            XmlDocument xmlOutPut = null;
            XmlElement xmlOutElemt = null;
            XmlNode xmlOutNode = null;
            StringBuilder sbTrace = null;
            string strQuery = null;

            try
            {
                if (OMDataManager == null)
                {
                    OMDataManager = new DataManager(TenantName);
                    bIsWorkFlow = true;
                }

                if (OMDataManager.TraceEnabled)
                {
                    sbTrace = new StringBuilder();
                    sbTrace.AppendFormat("Entered CreateAndUpdateNHLevel Method of AssoFieldNamedHierarchy : Input Parameters : AssociationID = {0} : NameHierarchyID = {1} : SchemaID = {2} : Sortorder = {3} :  NHLevel = {4} ", AssociationID, NameHierarchyID, SchemaID, Sortorder, NHLevel);
                    Diagnostic.ExceptionTracing.TraceLog(sbTrace.ToString(), "ASSOFIELDNAMEDHIERARCHY", TenantName, DateTime.Now);
                }

                // As in Create, the existence check shares the connection opened above and returns
                // MasterRecordNotFound when the schema has no association yet, which is the only
                // result that lets insertion proceed.
                OMError objReadRes = ReadBySchemaID(SchemaID, ref strXml);

                objOMError = objReadRes;
                if (objOMError != null)
                {
                    if (objOMError.ErrorCode != OMErrorCodes.MasterRecordNotFound)
                    {
                        objError = new OMError(OMErrorCodes.RecordCreationFailed, "Association Creation Failed", OMErrorObjectType.DataClassBase, "AssoFieldNamedHierarchy", objOMError.ErrorType, objOMError.ExceptionObject, objOMError.ErrorXML);
                        return objError;
                    }
                }

                // Only a missing association leads to insertion; an existing one yields
                // MasterRecordExists and leaves both the association and the schema's NHLEVEL
                // unchanged, so this method cannot be used to change the level of an existing
                // link.
                if (strXml == null)
                {
                    xmlOutPut = new XmlDocument();
                    xmlOutElemt = xmlOutPut.CreateElement("ASSOFIELDNAMEDHIERARCHY");
                    xmlOutPut.AppendChild(xmlOutElemt);

                    xmlOutNode = xmlOutPut.CreateElement("ASSOCIATIONID");
                    xmlOutNode.InnerText = AssociationID.ToString();
                    xmlOutElemt.AppendChild(xmlOutNode);

                    xmlOutNode = xmlOutPut.CreateElement("NAMEDHIERARCHYID");
                    xmlOutNode.InnerText = NameHierarchyID.ToString();
                    xmlOutElemt.AppendChild(xmlOutNode);

                    xmlOutNode = xmlOutPut.CreateElement("SCHEMAID");
                    xmlOutNode.InnerText = SchemaID.ToString();
                    xmlOutElemt.AppendChild(xmlOutNode);

                    xmlOutNode = xmlOutPut.CreateElement("SORTORDER");
                    xmlOutNode.InnerText = Sortorder;
                    xmlOutElemt.AppendChild(xmlOutNode);

                    objOMError = OMDataManager.DataProvider.CreateRecord("ALOM_ASSOFIELDNAMEDHIERARCHY", xmlOutElemt.OuterXml);
                    if (objOMError != null)
                    {
                        objError = new OMError(OMErrorCodes.RecordCreationFailed, "Association Creation Failed", OMErrorObjectType.DataClassBase, "AssoFieldNamedHierarchy", objOMError.ErrorType, objOMError.ExceptionObject, objOMError.ErrorXML);
                        return objError;
                    }

                    // NHLevel is an int concatenated as its decimal text; SchemaID 42 with NHLevel
                    // 3 gives Update ALOM_SCHEMA set ISNAMEDHIERARCHY = 'TRUE' , NHLEVEL=3 where
                    // SCHEMAID =42, and a negative level keeps its minus sign.
                    strQuery = "Update ALOM_SCHEMA set ISNAMEDHIERARCHY = 'TRUE' , NHLEVEL=" + NHLevel + " where SCHEMAID =" + SchemaID;
                    objOMError = OMDataManager.DataProvider.Execute(strQuery);
                    if (objOMError != null)
                    {
                        objError = new OMError(OMErrorCodes.RecordCreationFailed, "Association Creation Failed", OMErrorObjectType.DataClassBase, "AssoFieldNamedHierarchy", objOMError.ErrorType, objOMError.ExceptionObject, objOMError.ErrorXML);
                        return objError;
                    }

                    // Cache eviction follows the update so the new flag and level are read from
                    // the table on the next schema read.
                    OMDataManager.DataProvider.RemoveFromCache("ALOM_SCHEMA");

                    if (bIsWorkFlow)
                    {
                        OMDataManager.DataProvider.Commit();
                    }

                    if (OMDataManager.TraceEnabled)
                    {
                        sbTrace = null;
                        sbTrace = new StringBuilder();
                        sbTrace.AppendFormat("Exiting CreateAndUpdateNHLevel Method of AssoFieldNamedHierarchy");
                        Diagnostic.ExceptionTracing.TraceLog(sbTrace.ToString(), "ASSOFIELDNAMEDHIERARCHY", TenantName, DateTime.Now);
                    }
                    return null;
                }
                else
                {
                    objError = new OMError(OMErrorCodes.MasterRecordExists, "Association Already Exsists", OMErrorObjectType.DataClassBase, "AssoFieldNamedHierarchy", OMErrorType.UserAndSystem);
                    return objError;
                }
            }
            catch (Exception ex)
            {
                // The trace text logged here carries the four create inputs; NHLevel appears only
                // in the entry trace written when tracing is on.
                sbTrace = new StringBuilder();
                sbTrace.AppendFormat("MethodName:   public OMError Create(ulong AssociationID, ulong NameHierarchyID, ulong SchemaID, string Sortorder) : AssociationID = {0} : NameHierarchyID = {1} : SchemaID = {2} : Sortorder = {3}", AssociationID, NameHierarchyID, SchemaID, Sortorder);
                objError = new OMError(OMErrorCodes.RecordCreationFailed, "Association Creation Failed", OMErrorObjectType.DataClassBase, "AssoFieldNamedHierarchy", OMErrorType.System, ex, sbTrace.ToString());
                Diagnostic.ExceptionTracing.LogError(TenantName, objError);
                return objError;
            }
            finally
            {
                if (bIsWorkFlow)
                {
                    OMDataManager.DataProvider.Close();
                }
            }
        }

        /// <summary>
        /// Reads a AssoFieldNamedHierarchy record from AssoFieldNamedHierarchy table.
        /// </summary>
        /// <param name="SchemaID">ulong : SchemaID.</param>
        /// <param name="AssoFieldNamedHierarchyXML">AssoFieldNamedHierarchyXML</param>
        /// <returns>Returns an OMError object.</returns>
        public OMError ReadBySchemaID(ulong SchemaID, ref string AssoFieldNamedHierarchyXML)
        {
            // Reads the single association row of a schema by adding a SCHEMAID equality clause
            // and calling ReadRecord, handing the XML back through the ref parameter. A null
            // result becomes MasterRecordNotFound, which the create methods rely on to decide that
            // insertion is allowed. Called on its own with no DataManager, it opens and closes its
            // own connection; called from those methods, it leaves theirs open.
            OMError objOMError = null;
            OMError objError = null;
            bool bIsWorkFlow = false;
            StringBuilder sbTrace = null;

            try
            {
                if (OMDataManager == null)
                {
                    OMDataManager = new DataManager(TenantName);
                    bIsWorkFlow = true;
                }

                if (OMDataManager.TraceEnabled)
                {
                    sbTrace = new StringBuilder();
                    sbTrace.AppendFormat("Entered ReadBySchemaID Method of AssoFieldNamedHierarchy : Input Parameters : SchemaID = {0} ", SchemaID);
                    Diagnostic.ExceptionTracing.TraceLog(sbTrace.ToString(), "ASSOFIELDNAMEDHIERARCHY", TenantName, DateTime.Now);
                }

                // The clause is added to the DataProvider and restricts the ReadRecord call that
                // follows; if AddClause itself fails, its error is returned as it is at the check
                // below instead of being rewrapped as RecordReadFailed.
                objOMError = OMDataManager.DataProvider.AddClause("SCHEMAID", OMFieldDataType.Long, OMOperator.Equal_To, SchemaID.ToString(), OMConjunction.And);
                if (objOMError == null)
                {
                    // An empty field list is passed, unlike ReadByObectTypeID, and
                    // ASSOFIELDNAMEDHIERARCHY is the element name given for the row; Delete uses
                    // the same call and navigates the result as ASSOFIELDNAMEDHIERARCHY/SCHEMAID.
                    objOMError = OMDataManager.DataProvider.ReadRecord("ASSOFIELDNAMEDHIERARCHY", "ALOM_ASSOFIELDNAMEDHIERARCHY", "", ref AssoFieldNamedHierarchyXML);
                    if (objOMError != null)
                    {
                        objError = new OMError(OMErrorCodes.RecordReadFailed, "Association read Failed", OMErrorObjectType.DataClassBase, "AssoFieldNamedHierarchy", objOMError.ErrorType, objOMError.ExceptionObject, objOMError.ErrorXML);
                        return objError;
                    }
                }

                if (objOMError != null)
                {
                    return objOMError;
                }

                // A successful read that produced no XML means no row matched; callers then get
                // MasterRecordNotFound of type UserAndSystem rather than null.
                if (AssoFieldNamedHierarchyXML == null)
                {
                    objError = new OMError(OMErrorCodes.MasterRecordNotFound, "Association Not Found", OMErrorObjectType.DataClassBase, "AssoFieldNamedHierarchy", OMErrorType.UserAndSystem);
                    return objError;
                }

                if (OMDataManager.TraceEnabled)
                {
                    sbTrace = null;
                    sbTrace = new StringBuilder();
                    sbTrace.AppendFormat("Exiting ReadBySchemaID Method of AssoFieldNamedHierarchy : Output Parameters : AssoFieldNamedHierarchyXML = {0} ", AssoFieldNamedHierarchyXML);
                    Diagnostic.ExceptionTracing.TraceLog(sbTrace.ToString(), "ASSOFIELDNAMEDHIERARCHY", TenantName, DateTime.Now);
                }
                return null;
            }
            catch (Exception ex)
            {
                sbTrace = new StringBuilder();
                sbTrace.AppendFormat("MethodName:    public OMError ReadBySchemaID(ulong SchemaID, ref string AssoFieldNamedHierarchyXML) : SchemaID = {0} ", SchemaID);
                objError = new OMError(OMErrorCodes.RecordReadFailed, "Association read Failed", OMErrorObjectType.DataClassBase, "AssoFieldNamedHierarchy", OMErrorType.System, ex, sbTrace.ToString());
                Diagnostic.ExceptionTracing.LogError(TenantName, objError);
                return objError;
            }
            finally
            {
                if (bIsWorkFlow)
                {
                    OMDataManager.DataProvider.Close();
                }
            }
        }


        /// <summary>
        /// Reads a AssoFieldNamedHierarchy record from AssoFieldNamedHierarchy table.
        /// </summary>
        /// <param name="ObjectTypeID">ObjectTypeID</param>
        /// <param name="AssoFieldNamedHierarchyCollectionXML">AssoFieldNamedHierarchyCollectionXML</param>
        /// <returns>Returns an OMError object.</returns>
        public OMError ReadByObectTypeID(ulong ObjectTypeID, ref string AssoFieldNamedHierarchyCollectionXML)
        {
            // Two-step read: first the SCHEMAID values of ALOM_SCHEMA rows for the object type
            // that are flagged ISNAMEDHIERARCHY = TRUE, then every association row whose SCHEMAID
            // is in that set. The second step depends on the first because rows written by Create
            // carry SCHEMAID but no object type. Both Associate methods build on this collection.
            OMError objOMError = null;
            OMError objError = null;
            bool bIsWorkFlow = false;
            XmlDocument objXmlDoc = null;
            XmlElement objRootElement = null;
            XmlElement objField = null;
            XmlElement objFieldName = null;
            XmlNodeList objchildSchema = null;

            string strOutXml = null;
            string strComma = null;

            StringBuilder sbTrace = null;
            StringBuilder sbClause = null;

            try
            {
                if (OMDataManager == null)
                {
                    OMDataManager = new DataManager(TenantName);
                    bIsWorkFlow = true;
                }

                if (OMDataManager.TraceEnabled)
                {
                    sbTrace = new StringBuilder();
                    sbTrace.AppendFormat("Entered ReadByObectTypeID Method of AssoFieldNamedHierarchy : Input Parameters : ObjectTypeID = {0} ", ObjectTypeID);
                    Diagnostic.ExceptionTracing.TraceLog(sbTrace.ToString(), "ASSOFIELDNAMEDHIERARCHY", TenantName, DateTime.Now);
                }

                // Builds
                // <FIELDCOLLECTION><FIELD><FIELDNAME>SchemaID</FIELDNAME></FIELD></FIELDCOLLECTION>
                // as the field list for the schema read; objFieldName holds the FIELDCOLLECTION
                // root and objRootElement at first holds FIELDNAME.
                objXmlDoc = new XmlDocument();
                objFieldName = objXmlDoc.CreateElement("FIELDCOLLECTION");
                objField = objXmlDoc.CreateElement("FIELD");
                objRootElement = objXmlDoc.CreateElement("FIELDNAME");
                objRootElement.InnerText = "SchemaID";
                objField.AppendChild(objRootElement);
                objFieldName.AppendChild(objField);
                objXmlDoc.AppendChild(objFieldName);

                // The object-type clause is added with OMConjunction.Nill and the flag clause
                // after it with And; together they filter the ALOM_SCHEMA read below.
                objOMError = OMDataManager.DataProvider.AddClause("OBJECTTYPEID", OMFieldDataType.Long, OMOperator.Equal_To, ObjectTypeID.ToString(), OMConjunction.Nill);
                if (objOMError == null)
                {
                    objOMError = OMDataManager.DataProvider.AddClause("ISNAMEDHIERARCHY", OMFieldDataType.Boolean, OMOperator.Equal_To, 
                        "TRUE", OMConjunction.And);
                    if (objOMError == null)
                    {
                        // SCHEMA is the element name for the returned schema rows; an error here
                        // is rewrapped as RecordReadFailed, while an AddClause error falls through
                        // to the unwrapped return below.
                        objOMError = OMDataManager.DataProvider.ReadAllRecord("SCHEMA", "ALOM_SCHEMA", objFieldName.OuterXml, ref strOutXml);
                        if (objOMError != null)
                        {
                            objError = new OMError(OMErrorCodes.RecordReadFailed, "Association read Failed", OMErrorObjectType.DataClassBase, "AssoFieldNamedHierarchy", objOMError.ErrorType, objOMError.ExceptionObject, objOMError.ErrorXML);
                            return objError;
                        }
                    }
                }

                if (objOMError != null)
                {
                    return objOMError;
                }

                // A null schema result means no flagged schema for this object type and is
                // reported as MasterRecordNotFound by the else branch without reading the
                // association table.
                if (strOutXml != null)
                {
                    // LoadXml discards the field-list content built earlier and reuses objXmlDoc
                    // for the returned schema rows.
                    objXmlDoc.LoadXml(strOutXml);
                    objRootElement = objXmlDoc.DocumentElement;
                    // //SCHEMAID selects SCHEMAID elements at any depth in document order, so each
                    // schema row contributes its id however the rows are nested.
                    objchildSchema = objRootElement.SelectNodes("//SCHEMAID");
                    strComma = "";
                    // strComma is empty before the first id and a comma afterwards, so SCHEMAIDs
                    // 11, 12 and 15 give (11,12,15) and a single id 11 gives (11).
                    sbClause = new StringBuilder();
                    sbClause.AppendFormat("(");
                    foreach (XmlNode info in objchildSchema)
                    {
                        sbClause.AppendFormat("{0}{1}", strComma, info.InnerText);
                        strComma = ",";
                    }
                    sbClause.AppendFormat(")");


                    // The parenthesised list is passed as one text value with OMOperator.IN_SQL,
                    // so the parentheses added above are part of the clause value.
                    objOMError = OMDataManager.DataProvider.AddClause("SCHEMAID", 
                        OMFieldDataType.Long, OMOperator.IN_SQL, sbClause.ToString(), OMConjunction.And);
                    if (objOMError == null)
                    {
                        // The collection returned here is what the Associate methods navigate as
                        // ASSOFIELDNAMEDHIERARCHYCOLLECTION/ASSOFIELDNAMEDHIERARCHY.
                        objOMError = OMDataManager.DataProvider.ReadAllRecord("ASSOFIELDNAMEDHIERARCHY", 
                            "ALOM_ASSOFIELdNamedHierarchy", null, ref AssoFieldNamedHierarchyCollectionXML);
                        if (objOMError != null)
                        {
                            objError = new OMError(OMErrorCodes.RecordReadFailed, "Association read Failed", 
                                OMErrorObjectType.DataClassBase, "AssoFieldNamedHierarchy", objOMError.ErrorType, objOMError.ExceptionObject, objOMError.ErrorXML);
                            return objError;
                        }
                    }

                    if (objOMError != null)
                    {
                        return objOMError;
                    }

                    // Flagged schemas that have no association rows still end here as
                    // MasterRecordNotFound, the same result as having no flagged schema at all.
                    if (AssoFieldNamedHierarchyCollectionXML == null)
                    {
                        objError = new OMError(OMErrorCodes.MasterRecordNotFound, "Association Not Found", 
                            OMErrorObjectType.DataClassBase, "AssoFieldNamedHierarchy", OMErrorType.UserAndSystem);
                        return objError;
                    }
                }
                else
                {
                    objError = new OMError(OMErrorCodes.MasterRecordNotFound, "Association Not Found", 
                        OMErrorObjectType.DataClassBase, "AssoFieldNamedHierarchy", OMErrorType.UserAndSystem);
                    return objError;
                }

                if (OMDataManager.TraceEnabled)
                {
                    sbTrace = null;
                    sbTrace = new StringBuilder();
                    sbTrace.AppendFormat("Exiting ReadByObectTypeID Method of AssoFieldNamedHierarchy : Output Parameters : AssoFieldNamedHierarchyCollectionXML = {0} ", AssoFieldNamedHierarchyCollectionXML);
                    Diagnostic.ExceptionTracing.TraceLog(sbTrace.ToString(), "ASSOFIELDNAMEDHIERARCHY", TenantName, DateTime.Now);
                }
                return null;
            }
            catch (Exception ex)
            {
                sbTrace = new StringBuilder();
                sbTrace.AppendFormat("MethodName: public OMError ReadByObectTypeID(ulong ObjectTypeID, ref string AssoFieldNamedHierarchyCollectionXML) : ObjectTypeID = {0} ", ObjectTypeID);
                objError = new OMError(OMErrorCodes.RecordReadFailed, "Association read Failed", OMErrorObjectType.DataClassBase, "AssoFieldNamedHierarchy", OMErrorType.System, ex, sbTrace.ToString());
                Diagnostic.ExceptionTracing.LogError(TenantName, objError);
                return objError;
            }
            finally
            {
                if (bIsWorkFlow)
                {
                    OMDataManager.DataProvider.Close();
                }
            }
        }

        /// <summary>
        /// Returns all association rows whose NAMEDHIERARCHYID equals the argument, as a
        /// collection, since more than one schema can be linked to the same hierarchy. A null
        /// result becomes MasterRecordNotFound; an AddClause failure is returned unwrapped and a
        /// read failure is rewrapped as RecordReadFailed.
        /// </summary>
        public OMError ReadAllByNamedHierarchyID(ulong NamedHierarchyID, ref string AssoFieldNamedHierarchyCollectionXML)
        {
            OMError objOMError = null;
            OMError objError = null;
            bool bIsWorkFlow = false;
            StringBuilder sbTrace = null;
            try
            {
                if (OMDataManager == null)
                {
                    OMDataManager = new DataManager(TenantName);
                    bIsWorkFlow = true;
                }

                if (OMDataManager.TraceEnabled)
                {
                    sbTrace = new StringBuilder();
                    sbTrace.AppendFormat("Entered ReadAllByNamedHierarchyID Method of AssoFieldNamedHierarchy : Input Parameters : NamedHierarchyID = {0} ", NamedHierarchyID);
                    Diagnostic.ExceptionTracing.TraceLog(sbTrace.ToString(), "ASSOFIELDNAMEDHIERARCHY", TenantName, DateTime.Now);
                }

                objOMError = OMDataManager.DataProvider.AddClause("NAMEDHIERARCHYID", OMFieldDataType.Long, OMOperator.Equal_To, NamedHierarchyID.ToString(), OMConjunction.And);
                if (objOMError == null)
                {
                    objOMError = OMDataManager.DataProvider.ReadAllRecord("ASSOFIELDNAMEDHIERARCHY", "ALOM_ASSOFIELDNAMEDHIERARCHY", "", ref AssoFieldNamedHierarchyCollectionXML);
                    if (objOMError != null)
                    {
                        objError = new OMError(OMErrorCodes.RecordReadFailed, "Association read Failed", OMErrorObjectType.DataClassBase, "AssoFieldNamedHierarchy", objOMError.ErrorType, objOMError.ExceptionObject, objOMError.ErrorXML);
                        return objError;
                    }
                }

                if (objOMError != null)
                {
                    return objOMError;
                }

                if (AssoFieldNamedHierarchyCollectionXML == null)
                {
                    objError = new OMError(OMErrorCodes.MasterRecordNotFound, "Association Not Found", OMErrorObjectType.DataClassBase, "AssoFieldNamedHierarchy", OMErrorType.UserAndSystem);
                    return objError;
                }

                if (OMDataManager.TraceEnabled)
                {
                    sbTrace = null;
                    sbTrace = new StringBuilder();
                    sbTrace.AppendFormat("Exiting ReadAllByNamedHierarchyID Method of AssoFieldNamedHierarchy : Output Parameters : AssoFieldNamedHierarchyCollectionXML = {0} ", AssoFieldNamedHierarchyCollectionXML);
                    Diagnostic.ExceptionTracing.TraceLog(sbTrace.ToString(), "ASSOFIELDNAMEDHIERARCHY", TenantName, DateTime.Now);
                }


                return null;
            }
            catch ( Exception ex)
            {
                sbTrace = new StringBuilder();
                sbTrace.AppendFormat("MethodName:  public OMError ReadAllByNamedHierarchyID(ulong NamedHierarchyID, ref string AssoFieldNamedHierarchyCollectionXML) : NamedHierarchyID = {0} ", NamedHierarchyID);
                objError = new OMError(OMErrorCodes.RecordReadFailed, "Association read Failed", OMErrorObjectType.DataClassBase, "AssoFieldNamedHierarchy", OMErrorType.System, ex, sbTrace.ToString());
                Diagnostic.ExceptionTracing.LogError(TenantName, objError);
                return objError;
            }
            finally
            {
                if (bIsWorkFlow)
                {
                    OMDataManager.DataProvider.Close();
                }

            }
        }
        /// <summary>
        /// Updates a AssoFieldNamedHierarchy record in the AssoFieldNamedHierarchy table.
        /// </summary>
        /// <param name="AssociationID">AssociationID</param>
        /// <param name="SortOrder">SortOrder</param>
        /// <returns>Returns an OMError object.</returns>
        public OMError Update(ulong AssociationID, string SortOrder)
        {
            // Changes only the SORTORDER of the association identified by AssociationID; no other
            // column is placed in the update XML. Every failure sets bRoolBack, so on an owned
            // connection finally rolls back before closing.
            OMError objOMError = null;
            OMError objError = null;
            bool bIsWorkFlow = false;
            XmlDocument xmlOutPut = null;
            XmlElement xmlOutElemt = null;
            XmlNode xmlOutNode = null;
            StringBuilder sbTrace = null;
            bool bRoolBack = false;

            try
            {
                if (OMDataManager == null)
                {
                    OMDataManager = new DataManager(TenantName);
                    bIsWorkFlow = true;
                }

                if (OMDataManager.TraceEnabled)
                {
                    sbTrace = new StringBuilder();
                    sbTrace.AppendFormat("Entered Update Method of AssoFieldNamedHierarchy : Input Parameters : AssociationID = {0} : SortOrder = {1}", AssociationID, SortOrder);
                    Diagnostic.ExceptionTracing.TraceLog(sbTrace.ToString(), "ASSOFIELDNAMEDHIERARCHY", TenantName, DateTime.Now);
                }

                // The update XML holds a single SORTORDER child, for SortOrder "3" that is
                // <SORTORDER>3</SORTORDER>, so UpdateRecord is given no other column to write.
                xmlOutPut = new XmlDocument();
                xmlOutElemt = xmlOutPut.CreateElement("ASSOFIELdNamedHierarchy");
                xmlOutPut.AppendChild(xmlOutElemt);

              
                xmlOutNode = xmlOutPut.CreateElement("SORTORDER");
                xmlOutNode.InnerText = SortOrder;
                xmlOutElemt.AppendChild(xmlOutNode);


                // The ASSOCIATIONID clause added here is what limits UpdateRecord to the one
                // association; it must be added before UpdateRecord is called.
                objOMError = OMDataManager.DataProvider.AddClause("ASSOCIATIONID", OMFieldDataType.Long, OMOperator.Equal_To, AssociationID.ToString(), OMConjunction.And);
                if (objOMError == null)
                {
                    objOMError = OMDataManager.DataProvider.UpdateRecord("ALOM_ASSOFIELDNAMEDHIERARCHY", xmlOutElemt.OuterXml);
                    if (objOMError != null)
                    {
                        bRoolBack = true;
                        objError = new OMError(OMErrorCodes.RecordModificationFailed, "Association Modification Failed", OMErrorObjectType.DataClassBase, "AssoFieldNamedHierarchy", objOMError.ErrorType, objOMError.ExceptionObject, objOMError.ErrorXML);
                        return objError;
                    }
                }

                // Reached with an error only when AddClause failed; that error is returned
                // unwrapped and rollback is still requested.
                if (objOMError != null)
                {
                    bRoolBack = true;
                    return objOMError;
                }

                if (bIsWorkFlow)
                {
                    OMDataManager.DataProvider.Commit();
                }

                if (OMDataManager.TraceEnabled)
                {
                    sbTrace = null;
                    sbTrace = new StringBuilder();
                    sbTrace.AppendFormat("Exiting Update Method of AssoFieldNamedHierarchy");
                    Diagnostic.ExceptionTracing.TraceLog(sbTrace.ToString(), "ASSOFIELDNAMEDHIERARCHY", TenantName, DateTime.Now);
                }
                return null;
            }
            catch (Exception ex)
            {
                bRoolBack = true;
                sbTrace = new StringBuilder();
                sbTrace.AppendFormat("MethodName: public OMError Update(ulong AssociationID, string SortOrder) : AssociationID = {0} : SortOrder = {1}", AssociationID, SortOrder);
                objError = new OMError(OMErrorCodes.RecordModificationFailed, "Association modification Failed", OMErrorObjectType.DataClassBase, "AssoFieldNamedHierarchy", OMErrorType.System, ex, sbTrace.ToString());
                Diagnostic.ExceptionTracing.LogError(TenantName, objError);
                return objError;
            }
            finally
            {
                // Rollback runs before Close and only for an owned connection; a caller-supplied
                // connection is neither rolled back nor closed, so the caller must undo its own
                // unit of work on failure.
                if (bIsWorkFlow)
                {
                    if (bRoolBack)
                        OMDataManager.DataProvider.RollBack();
                    OMDataManager.DataProvider.Close();
                }
            }
        }


        /// <summary>
        /// Deletes a AssoFieldNamedHierarchy record from the AssoFieldNamedHierarchy table.
        /// </summary>
        /// <param name="AssociationID">AssociationID</param>
        /// <returns>Returns an OMError object.</returns>
        public OMError Delete(ulong AssociationID)
        {
            // Deletes one association by AssociationID and clears the named-hierarchy flag and
            // level on its schema. The row is read first because its SCHEMAID is needed for the
            // schema update and cannot be read once the row is gone. Order: read, reset clause,
            // delete, update ALOM_SCHEMA, evict cache, commit.
            OMError objOMError = null;
            OMError objError = null;
            bool bIsWorkFlow = false;
            StringBuilder sbTrace = null;
            bool bRollBack = false;
            string strOutXml = null;
            string strQuery = null;

            XmlDocument objDoc = null;
            string strSchemaID = null;

            try
            {
                if (OMDataManager == null)
                {
                    OMDataManager = new DataManager(TenantName);
                    bIsWorkFlow = true;
                }

                if (OMDataManager.TraceEnabled)
                {
                    sbTrace = new StringBuilder();
                    sbTrace.AppendFormat("Entered Delete Method of AssoFieldNamedHierarchy : Input Parameters : AssociationID = {0}", AssociationID);
                    Diagnostic.ExceptionTracing.TraceLog(sbTrace.ToString(), "ASSOFIELDNAMEDHIERARCHY", TenantName, DateTime.Now);
                }



                objOMError = OMDataManager.DataProvider.AddClause("ASSOCIATIONID", OMFieldDataType.Long, OMOperator.Equal_To, AssociationID.ToString(), OMConjunction.And);
                if (objOMError == null)
                {
                    // The row's XML is kept in strOutXml until after the delete, where it supplies
                    // the SCHEMAID of the schema to reset.
                    objOMError = OMDataManager.DataProvider.ReadRecord("ASSOFIELDNAMEDHIERARCHY", "ALOM_ASSOFIELDNAMEDHIERARCHY", "", ref strOutXml);
                    if (objOMError != null)
                    {
                        objError = new OMError(OMErrorCodes.RecordReadFailed, "Association read Failed", OMErrorObjectType.DataClassBase, "AssoFieldNamedHierarchy", objOMError.ErrorType, objOMError.ExceptionObject, objOMError.ErrorXML);
                        return objError;
                    }
                }

                if (objOMError != null)
                {
                    return objOMError;
                }

                // A missing association is reported as MasterRecordNotFound before anything is
                // deleted or updated.
                if (strOutXml == null)
                {
                    objError = new OMError(OMErrorCodes.MasterRecordNotFound, "Association Not Found", OMErrorObjectType.DataClassBase, "AssoFieldNamedHierarchy", OMErrorType.UserAndSystem);
                    return objError;
                }

                // Emptying the provider's clause text means the delete filter consists only of the
                // ASSOCIATIONID clause added next, with nothing carried over from the read.
                OMDataManager.DataProvider.m_Clause = "";


                objOMError = OMDataManager.DataProvider.AddClause("ASSOCIATIONID", OMFieldDataType.Long, OMOperator.Equal_To, AssociationID.ToString(), OMConjunction.And);
                if (objOMError == null)
                {
                    // A delete failure sets bRollBack; on an owned connection finally then rolls
                    // back.
                    objOMError = OMDataManager.DataProvider.DeleteRecord("ALOM_ASSOFIELDNAMEDHIERARCHY");
                    if (objOMError != null)
                    {
                        bRollBack = true;
                        objError = new OMError(OMErrorCodes.RecordDeletionFailed, "Association deletion Failed", OMErrorObjectType.DataClassBase, "AssoFieldNamedHierarchy", objOMError.ErrorType, objOMError.ExceptionObject, objOMError.ErrorXML);
                        return objError;
                    }
                }

                if (objOMError != null)
                {
                    bRollBack = true;
                    return objOMError;
                }

                // Update Schema

                objDoc = new XmlDocument();
                // The single-row XML has ASSOFIELDNAMEDHIERARCHY as root, so the path picks that
                // row's SCHEMAID; if the element were absent, the null result would raise an
                // exception that the catch turns into RecordDeletionFailed with rollback.
                objDoc.LoadXml(strOutXml);
                strSchemaID = objDoc.SelectSingleNode("ASSOFIELDNAMEDHIERARCHY/SCHEMAID").InnerText;

                // Convert.ToUInt64 turns the SCHEMAID text into a number before concatenation, so
                // non-numeric or out-of-range text throws and is caught; SCHEMAID 42 gives Update
                // ALOM_SCHEMA set ISNAMEDHIERARCHY = 'FALSE', NHLEVEL = NULL where SCHEMAID =42.
                strQuery = "Update ALOM_SCHEMA set ISNAMEDHIERARCHY = 'FALSE', NHLEVEL = NULL where SCHEMAID =" + Convert.ToUInt64(strSchemaID);
                objOMError = OMDataManager.DataProvider.Execute(strQuery);
                if (objOMError != null)
                {
                    objError = new OMError(OMErrorCodes.RecordCreationFailed, "Association Creation Failed", OMErrorObjectType.DataClassBase, "AssoFieldNamedHierarchy", objOMError.ErrorType, objOMError.ExceptionObject, objOMError.ErrorXML);
                    return objError;
                }

                // Evicted after the reset so later schema reads see ISNAMEDHIERARCHY = FALSE and
                // the cleared NHLEVEL.
                OMDataManager.DataProvider.RemoveFromCache("ALOM_SCHEMA");


                if (bIsWorkFlow)
                {
                    OMDataManager.DataProvider.Commit();
                }

                if (OMDataManager.TraceEnabled)
                {
                    sbTrace = null;
                    sbTrace = new StringBuilder();
                    sbTrace.AppendFormat("Exiting Delete Method of AssoFieldNamedHierarchy");
                    Diagnostic.ExceptionTracing.TraceLog(sbTrace.ToString(), "ASSOFIELDNAMEDHIERARCHY", TenantName, DateTime.Now);
                }
                return null;
            }
            catch (Exception ex)
            {
                bRollBack = true;
                sbTrace = new StringBuilder();
                sbTrace.AppendFormat("MethodName:   public OMError Delete(ulong AssociationID) : AssociationID = {0} ", AssociationID);
                objError = new OMError(OMErrorCodes.RecordDeletionFailed, "Association deletion Failed", OMErrorObjectType.DataClassBase, "AssoFieldNamedHierarchy", OMErrorType.System, ex, sbTrace.ToString());
                Diagnostic.ExceptionTracing.LogError(TenantName, objError);
                return objError;
            }
            finally
            {
                if (bIsWorkFlow)
                {
                    if (bRollBack)
                        OMDataManager.DataProvider.RollBack();
                    OMDataManager.DataProvider.Close();
                }
            }
        }

        /// <summary>
        /// Deletes a AssoFieldNamedHierarchy record from the AssoFieldNamedHierarchy table.
        /// </summary>
        /// <param name="SchemaID">SchemaID</param>
        /// <returns>Returns an OMError object.</returns>
        public OMError DeleteUsingSchemaID(ulong SchemaID)
        {
            // Removes the association rows of a schema and resets that schema's flag and NHLEVEL.
            // No prior read is needed because SchemaID is the argument itself, so the schema
            // update runs as soon as the delete call returns without error.
            OMError objOMError = null;
            OMError objError = null;
            bool bIsWorkFlow = false;
            StringBuilder sbTrace = null;
            bool bRollBack = false;
            string strQuery = null;

            try
            {
                if (OMDataManager == null)
                {
                    OMDataManager = new DataManager(TenantName);
                    bIsWorkFlow = true;
                }

                if (OMDataManager.TraceEnabled)
                {
                    sbTrace = new StringBuilder();
                    sbTrace.AppendFormat("Entered DeleteUsingSchemaID Method of AssoFieldNamedHierarchy : Input Parameters : SchemaID = {0}", SchemaID);
                    Diagnostic.ExceptionTracing.TraceLog(sbTrace.ToString(), "ASSOFIELDNAMEDHIERARCHY", TenantName, DateTime.Now);
                }

                // The SCHEMAID clause makes DeleteRecord target every association row of the
                // schema, not a single association.
                objOMError = OMDataManager.DataProvider.AddClause("SCHEMAID", OMFieldDataType.Long, OMOperator.Equal_To, SchemaID.ToString(), OMConjunction.And);
                if (objOMError == null)
                {
                    objOMError = OMDataManager.DataProvider.DeleteRecord("ALOM_ASSOFIELDNAMEDHIERARCHY");
                    if (objOMError != null)
                    {
                        bRollBack = true;
                        objError = new OMError(OMErrorCodes.RecordDeletionFailed, "Association Deletion Failed", OMErrorObjectType.DataClassBase, "AssoFieldNamedHierarchy", objOMError.ErrorType, objOMError.ExceptionObject, objOMError.ErrorXML);
                        return objError;
                    }
                }

                // Reached with an error only when AddClause failed, before this method has written
                // anything; the error is returned unwrapped.
                if (objOMError != null)
                {
                    return objOMError;
                }

                // Update Schema

                strQuery = "Update ALOM_SCHEMA set ISNAMEDHIERARCHY = 'FALSE', NHLEVEL = NULL where SCHEMAID =" + SchemaID;
                // For SchemaID 42 the statement is Update ALOM_SCHEMA set ISNAMEDHIERARCHY =
                // 'FALSE', NHLEVEL = NULL where SCHEMAID =42, clearing both the flag set by Create
                // and the level set by CreateAndUpdateNHLevel.
                objOMError = OMDataManager.DataProvider.Execute(strQuery);
                if (objOMError != null)
                {
                    objError = new OMError(OMErrorCodes.RecordCreationFailed, "Association Creation Failed", OMErrorObjectType.DataClassBase, "AssoFieldNamedHierarchy", objOMError.ErrorType, objOMError.ExceptionObject, objOMError.ErrorXML);
                    return objError;
                }

                // The cache eviction follows the update, as on the create path, so the cleared
                // values are read from the table next time.
                OMDataManager.DataProvider.RemoveFromCache("ALOM_SCHEMA");

                if (bIsWorkFlow)
                {
                    OMDataManager.DataProvider.Commit();
                }

                if (OMDataManager.TraceEnabled)
                {
                    sbTrace = null;
                    sbTrace = new StringBuilder();
                    sbTrace.AppendFormat("Exiting DeleteUsingSchemaID Method of AssoFieldNamedHierarchy");
                    Diagnostic.ExceptionTracing.TraceLog(sbTrace.ToString(), "ASSOFIELDNAMEDHIERARCHY", TenantName, DateTime.Now);
                }
                return null;
            }
            catch (Exception ex)
            {
                bRollBack = true;
                sbTrace = new StringBuilder();
                sbTrace.AppendFormat("MethodName: public OMError DeleteUsingSchemaID(ulong SchemaID) : SchemaID = {0} ", SchemaID);
                objError = new OMError(OMErrorCodes.RecordDeletionFailed, "Association deletion Failed", OMErrorObjectType.DataClassBase, "AssoFieldNamedHierarchy", OMErrorType.System, ex, sbTrace.ToString());
                Diagnostic.ExceptionTracing.LogError(TenantName, objError);
                return objError;
            }
            finally
            {
                if (bIsWorkFlow)
                {
                    if (bRollBack)
                        OMDataManager.DataProvider.RollBack();
                    OMDataManager.DataProvider.Close();
                }
            }
        }


        /// <summary>
        /// Deletes every association of a named hierarchy and resets the flag and NHLEVEL on each
        /// schema those rows pointed at. The rows are read before the delete so their SCHEMAID
        /// values are still available afterwards. A failed read is kept in objReadError and does
        /// not stop the delete; it only skips the schema reset step.
        /// </summary>
        public OMError DeleteAllUsingNamedHierarchyID(ulong NamedHierarchyID)
        {
            OMError objOMError = null;
            OMError objError = null;
            bool bIsWorkFlow = false;
            StringBuilder sbTrace = null;
            bool bRollBack = false;
            string strOutXml = null;
            string strQuery = null;
            

            XmlDocument objDoc = null;
            OMError objReadError = null;
            XmlNodeList objOLdList = null;
            ulong lSchemaID = 0;


            try
            {
                if (OMDataManager == null)
                {
                    OMDataManager = new DataManager(TenantName);
                    bIsWorkFlow = true;
                }

                if (OMDataManager.TraceEnabled)
                {
                    sbTrace = new StringBuilder();
                    sbTrace.AppendFormat("Entered DeleteAllUsingNamedHierarchyID Method of AssoFieldNamedHierarchy : Input Parameters : NamedHierarchyID = {0}", NamedHierarchyID);
                    Diagnostic.ExceptionTracing.TraceLog(sbTrace.ToString(), "ASSOFIELDNAMEDHIERARCHY", 
                        TenantName, DateTime.Now);
                }

                objOMError = OMDataManager.DataProvider.AddClause("NAMEDHIERARCHYID", OMFieldDataType.Long, OMOperator.Equal_To, NamedHierarchyID.ToString(), OMConjunction.And);
                if (objOMError == null)
                {
                    // The read result goes into objReadError rather than objOMError, so a read
                    // failure does not abort the method.
                    objReadError = OMDataManager.DataProvider.ReadAllRecord("ASSOFIELDNAMEDHIERARCHY", 
                        "ALOM_ASSOFIELDNAMEDHIERARCHY", "", ref strOutXml);
                }

                // The NAMEDHIERARCHYID clause is added again for the delete; objOMError is
                // reassigned here, so from this point the result of the first AddClause no longer
                // affects the outcome.
                objOMError = OMDataManager.DataProvider.AddClause("NAMEDHIERARCHYID", 
                    OMFieldDataType.Long, OMOperator.Equal_To, NamedHierarchyID.ToString(), OMConjunction.And);
                if (objOMError == null)
                {
                    objOMError = OMDataManager.DataProvider.DeleteRecord("ALOM_ASSOFIELDNAMEDHIERARCHY");
                    if (objOMError != null)
                    {
                        bRollBack = true;
                        objError = new OMError(OMErrorCodes.RecordDeletionFailed, "Association deletion Failed", 
                            OMErrorObjectType.DataClassBase, "AssoFieldNamedHierarchy", objOMError.ErrorType, objOMError.ExceptionObject, objOMError.ErrorXML);
                        return objError;
                    }
                }

                if (objOMError != null)
                {
                    bRollBack = true;
                    return objOMError;
                }

                // Update Schema

                if (objReadError == null && strOutXml != null)
                {
                    // Schema resets run only when the earlier read succeeded and returned XML; if
                    // the first AddClause failed, the read was skipped, strOutXml stayed null and
                    // this step is skipped as well.
                    objDoc = new XmlDocument();
                    objDoc.LoadXml(strOutXml);
                    // Each ASSOFIELDNAMEDHIERARCHY row under the collection root yields one
                    // UPDATE; rows with SCHEMAID 7 and 9 produce statements ending in SCHEMAID =7
                    // and SCHEMAID =9, and two rows sharing a SCHEMAID update it twice.
                    objOLdList = objDoc.SelectNodes("ASSOFIELDNAMEDHIERARCHYCOLLECTION/ASSOFIELDNAMEDHIERARCHY");

                    foreach (XmlNode info in objOLdList)
                    {
                        lSchemaID = 0;
                        // Convert.ToUInt64 rejects non-numeric SCHEMAID text with an exception
                        // that the catch turns into RecordDeletionFailed, with rollback on an
                        // owned connection.
                        lSchemaID = Convert.ToUInt64(info.SelectSingleNode("SCHEMAID").InnerText);

                        strQuery = "Update ALOM_SCHEMA set ISNAMEDHIERARCHY = 'FALSE', NHLEVEL = NULL where SCHEMAID =" + lSchemaID;
                        objOMError = OMDataManager.DataProvider.Execute(strQuery);
                        // An update failure returns at once, so schemas later in the list are not
                        // processed.
                        if (objOMError != null)
                        {
                            objError = new OMError(OMErrorCodes.RecordDeletionFailed, "Association Deletion Failed", 
                                OMErrorObjectType.DataClassBase, "AssoFieldNamedHierarchy", objOMError.ErrorType, objOMError.ExceptionObject, objOMError.ErrorXML);
                            return objError;
                        }
                    }

                    // The cache is evicted once after the loop and only when at least one row was
                    // processed, so an empty collection leaves the cache alone.
                    if (objOLdList != null)
                    {
                        if (objOLdList.Count > 0)
                        {
                            OMDataManager.DataProvider.RemoveFromCache("ALOM_SCHEMA");
                        }

                    }
                }

                // With an owned connection, the delete and all schema resets are committed
                // together in this one call.
                if (bIsWorkFlow)
                {
                    OMDataManager.DataProvider.Commit();
                }

                if (OMDataManager.TraceEnabled)
                {
                    sbTrace = null;
                    sbTrace = new StringBuilder();
                    sbTrace.AppendFormat("Exiting DeleteAllUsingNamedHierarchyID Method of AssoFieldNamedHierarchy");
                    Diagnostic.ExceptionTracing.TraceLog(sbTrace.ToString(), "ASSOFIELDNAMEDHIERARCHY", TenantName, DateTime.Now);
                }
                return null;
            }
            catch (Exception ex)
            {
                bRollBack = true;
                sbTrace = new StringBuilder();
                sbTrace.AppendFormat("MethodName:   public OMError DeleteAllUsingNamedHierarchyID(ulong NamedHierarchyID) : NamedHierarchyID = {0} ", NamedHierarchyID);
                objError = new OMError(OMErrorCodes.RecordDeletionFailed, "Association deletion Failed", OMErrorObjectType.DataClassBase, "AssoFieldNamedHierarchy", OMErrorType.System, ex, sbTrace.ToString());
                Diagnostic.ExceptionTracing.LogError(TenantName, objError);
                return objError;
            }
            finally
            {
                if (bIsWorkFlow)
                {
                    if (bRollBack)
                        OMDataManager.DataProvider.RollBack();
                    OMDataManager.DataProvider.Close();
                }
            }
        }

        /// <summary>
        /// Deletes a AssoFieldNamedHierarchy record from the AssoFieldNamedHierarchy table.
        /// </summary>
        /// <param name="ObjectTypeID">ObjectTypeID</param>
        /// <returns>Returns an OMError object.</returns>
        public OMError DeleteAllUsingObjectTypeID(ulong ObjectTypeID)
        {
            // Clears the named-hierarchy links of every flagged schema of an object type. It reads
            // the SCHEMAID of each ALOM_SCHEMA row for the type with ISNAMEDHIERARCHY = TRUE,
            // resets each schema's flag and NHLEVEL while building an id list, evicts the schema
            // cache, then deletes the association rows whose SCHEMAID is in that list. The schema
            // updates therefore run before the delete, and a delete failure rolls them back on an
            // owned connection.
            OMError objOMError = null;
            OMError objError = null;
            bool bIsWorkFlow = false;
            XmlDocument objXmlDoc = null;
            XmlElement objRootElement = null;
            XmlNodeList objchildSchema = null;         
            string strOutXml = null;
            string strComma = null;
            StringBuilder sbTrace = null;
            StringBuilder sbClause = null;
            bool bRollBack = false;
            string strQuery = null;
            ulong lSchemaID = 0;

            try
            {
                if (OMDataManager == null)
                {
                    OMDataManager = new DataManager(TenantName);
                    bIsWorkFlow = true;
                }

                if (OMDataManager.TraceEnabled)
                {
                    sbTrace = new StringBuilder();
                    sbTrace.AppendFormat("Entered DeleteAllUsingObjectTypeID Method of AssoFieldNamedHierarchy : Input Parameters : ObjectTypeID = {0}", ObjectTypeID);
                    Diagnostic.ExceptionTracing.TraceLog(sbTrace.ToString(), "ASSOFIELDNAMEDHIERARCHY", TenantName, DateTime.Now);
                }

                if (OMDataManager == null)
                {
                    OMDataManager = new DataManager(TenantName);
                    bIsWorkFlow = true;
                }

                objOMError = OMDataManager.DataProvider.AddClause("OBJECTTYPEID", OMFieldDataType.Long, OMOperator.Equal_To, ObjectTypeID.ToString(), OMConjunction.Nill);
                if (objOMError == null)
                {
                    objOMError = OMDataManager.DataProvider.AddClause("ISNAMEDHIERARCHY", OMFieldDataType.Boolean, OMOperator.Equal_To, 
                        "TRUE", OMConjunction.And);
                    if (objOMError == null)
                    {
                        // Schema rows are read with an empty field list under the element name
                        // FIELD; only their SCHEMAID elements are used afterwards.
                        objOMError = OMDataManager.DataProvider.ReadAllRecord("FIELD", "ALOM_SCHEMA", "", ref strOutXml);
                        if (objOMError != null)
                        {
                            objError = new OMError(OMErrorCodes.RecordDeletionFailed, "Reading ALOM_SCHEMA Failed", OMErrorObjectType.DataClassBase, 
                                "AssoFieldNamedHierarchy", objOMError.ErrorType, objOMError.ExceptionObject, objOMError.ErrorXML);
                            return objError;
                        }
                    }
                }

                if (objOMError != null)
                {
                    return objOMError;
                }


                // A null schema result skips both the resets and the delete, yet the method still
                // commits an owned connection and returns null, so an object type without flagged
                // schemas counts as success here, unlike in ReadByObectTypeID.
                if (strOutXml != null)
                {
                    objXmlDoc = new XmlDocument();
                    objXmlDoc.LoadXml(strOutXml);
                    objRootElement = objXmlDoc.DocumentElement;
                    // //SCHEMAID collects ids at any depth of the returned rows, in document
                    // order.
                    objchildSchema = objRootElement.SelectNodes("//SCHEMAID");
                    strComma = "";
                    sbClause = new StringBuilder();
                    sbClause.AppendFormat("(");
                    // One pass both extends the IN list and resets each schema; ids 5 and 8 give
                    // the list (5,8) once the closing parenthesis is appended, and two UPDATE
                    // statements ending in SCHEMAID =5 and SCHEMAID =8.
                    foreach (XmlNode info in objchildSchema)
                    {
                        sbClause.AppendFormat("{0}{1}", strComma, info.InnerText);
                        strComma = ",";

                        lSchemaID = 0;
                        // The parsed ulong is used in the UPDATE while the raw text goes into the
                        // IN list; non-numeric text throws here and is caught as
                        // RecordDeletionFailed with rollback on an owned connection.
                        lSchemaID = Convert.ToUInt64(info.InnerText);

                        strQuery = "Update ALOM_SCHEMA set ISNAMEDHIERARCHY = 'FALSE', NHLEVEL = NULL where SCHEMAID =" + lSchemaID;
                        objOMError = OMDataManager.DataProvider.Execute(strQuery);
                        if (objOMError != null)
                        {
                            objError = new OMError(OMErrorCodes.RecordDeletionFailed, "Association Deletion Failed", 
                                OMErrorObjectType.DataClassBase, "AssoFieldNamedHierarchy", objOMError.ErrorType, objOMError.ExceptionObject, objOMError.ErrorXML);
                            return objError;
                        }

                        
                    }

                    // Eviction happens once, after all resets and before the delete, and only when
                    // at least one schema id was found.
                    if (objchildSchema != null)
                    {
                        if (objchildSchema.Count > 0)
                        {
                            OMDataManager.DataProvider.RemoveFromCache("ALOM_SCHEMA");
                        }

                    }



                    // The closing parenthesis is appended only after the loop, so sbClause is
                    // incomplete until this point and must not be used earlier.
                    sbClause.AppendFormat(")");


                    // With IN_SQL the whole parenthesised list is one clause value, which is the
                    // text () when no SCHEMAID element was found.
                    objOMError = OMDataManager.DataProvider.AddClause("SCHEMAID", 
                        OMFieldDataType.Long, OMOperator.IN_SQL, sbClause.ToString(), OMConjunction.And);
                    if (objOMError == null)
                    {
                        // A delete failure sets bRollBack so that, on an owned connection, the
                        // schema resets executed above are rolled back as well.
                        objOMError = OMDataManager.DataProvider.DeleteRecord("ALOM_ASSOFIELDNAMEDHIERARCHY");
                        if (objOMError != null)
                        {
                            bRollBack = true;
                            objError = new OMError(OMErrorCodes.RecordDeletionFailed, "Association deletion Failed", 
                                OMErrorObjectType.DataClassBase, "AssoFieldNamedHierarchy", objOMError.ErrorType, objOMError.ExceptionObject, objOMError.ErrorXML);
                            return objError;
                        }
                    }

                    if (objOMError != null)
                    {
                        bRollBack = true;
                        return objOMError;
                    }
                }

                if (bIsWorkFlow)
                {
                    OMDataManager.DataProvider.Commit();
                }

                if (OMDataManager.TraceEnabled)
                {
                    sbTrace = null;
                    sbTrace = new StringBuilder();
                    sbTrace.AppendFormat("Exiting DeleteAllUsingObjectTypeID Method of AssoFieldNamedHierarchy");
                    Diagnostic.ExceptionTracing.TraceLog(sbTrace.ToString(), "ASSOFIELDNAMEDHIERARCHY", TenantName, DateTime.Now);
                }
                return null;
            }
            catch (Exception ex)
            {
                bRollBack = true;
                sbTrace = new StringBuilder();
                sbTrace.AppendFormat("MethodName:   public OMError DeleteAllUsingObjectTypeID(ulong ObjectTypeID) : ObjectTypeID = {0} ", ObjectTypeID);
                objError = new OMError(OMErrorCodes.RecordDeletionFailed, "Association deletion Failed", OMErrorObjectType.DataClassBase, "AssoFieldNamedHierarchy", OMErrorType.System, ex, sbTrace.ToString());
                Diagnostic.ExceptionTracing.LogError(TenantName, objError);
                return objError;
            }
            finally
            {
                // Rollback and close sit in separate blocks but run in that order, rollback first
                // and then close, both only for an owned connection.
                if (bIsWorkFlow)
                {
                    if (bRollBack)
                        OMDataManager.DataProvider.RollBack();
                }

                if (bIsWorkFlow)
                {
                    OMDataManager.DataProvider.Close();
                }
            }
        }


        /// <summary>
        /// Copies named-hierarchy values into a caller's type document: for each association of the
        /// object type it reads the NamedHierarchy and appends that hierarchy's
        /// NAMEDHIERARCHYVALUECOLLECTION under the TYPE/FIELDCOLLECTION/FIELD whose SCHEMAID
        /// matches. It returns null in every case; exceptions are rethrown instead of being turned
        /// into an OMError.
        /// </summary>
        public OMError AssociateNamedHierarchyInformation(ref System.Xml.XmlDocument XMLDoc, ulong ObjectTypeID)
        {
            string strAssoFieldNamedHierarchyCollectionXML = null;
            XmlDocument xmlOutput = null;
            XmlDocument xmlOutput1 = null;
            XmlNodeList xmlNodelist = null;
            XmlNode xmlSchemaID = null;
            XmlNode xmlInputNamedHierarchyValueCollection = null;
            XmlNode xmlOutPutNamedHierarchyValueCollection = null;
            ulong lngNamedHierarchyID = 0;
            string strSchemaID = null;
           
            try
            {
                // Any OMError from the read, including MasterRecordNotFound when the type has no
                // flagged schema or no association, ends the method with null and XMLDoc
                // unchanged, the same result as a completed merge.
                if (ReadByObectTypeID(ObjectTypeID, ref strAssoFieldNamedHierarchyCollectionXML) != null)
                {
                    return null;
                }

                xmlOutput = new XmlDocument();
                xmlOutput.LoadXml(strAssoFieldNamedHierarchyCollectionXML);

                // Each row under the collection root is one schema-to-hierarchy link; its
                // NAMEDHIERARCHYID and SCHEMAID drive one merge.
                xmlNodelist = xmlOutput.SelectNodes("ASSOFIELDNAMEDHIERARCHYCOLLECTION/ASSOFIELDNAMEDHIERARCHY");

                foreach (XmlNode xmlNode in xmlNodelist)
                {
                    lngNamedHierarchyID = Convert.ToUInt64(xmlNode.SelectSingleNode("NAMEDHIERARCHYID").InnerText);
                    strSchemaID = xmlNode.SelectSingleNode("SCHEMAID").InnerText;


                    // The NamedHierarchy reader is given this instance's OMDataManager, so it uses
                    // the same DataManager as the association read above.
                    NamedHierarchy ObjNamedHierarchy = new NamedHierarchy(this.OMDataManager);
                    string strNamedHierarchyOutputXml = null;
                    // Only a successful Read contributes; a failed Read skips this field, leaving
                    // it without a value collection and without any error for the caller.
                    if (ObjNamedHierarchy.Read(lngNamedHierarchyID, true, ref strNamedHierarchyOutputXml) == null)
                    {
                        xmlOutput1 = new XmlDocument();
                        xmlOutput1.LoadXml(strNamedHierarchyOutputXml);

                        xmlOutPutNamedHierarchyValueCollection = xmlOutput1.SelectSingleNode("ROOT/NAMEDHIERARCHYVALUECOLLECTION");
                        // The match is an XPath string comparison, so the field text must equal
                        // the id text exactly: SCHEMAID 12 matches a FIELD with
                        // <SCHEMAID>12</SCHEMAID> but not one with 012.
                        xmlSchemaID = XMLDoc.SelectSingleNode("TYPE/FIELDCOLLECTION/FIELD[SCHEMAID ='" + strSchemaID +"']");

                        // When the hierarchy has no value collection, an empty
                        // NAMEDHIERARCHYVALUECOLLECTION created in XMLDoc is still appended, so
                        // every merged field ends up with one such element.
                        if (xmlOutPutNamedHierarchyValueCollection == null)
                        {
                                xmlOutPutNamedHierarchyValueCollection = XMLDoc.CreateElement("NAMEDHIERARCHYVALUECOLLECTION");
                                xmlSchemaID.AppendChild(xmlOutPutNamedHierarchyValueCollection);
                        }
                        else
                        {
                            // ImportNode with deep = true copies the collection and all its
                            // descendants into XMLDoc; a node owned by xmlOutput1 cannot be
                            // appended directly because a node can only be inserted into the
                            // document that owns it. AppendChild adds rather than replaces, so
                            // calling the method twice on one document gives a field two
                            // collections.
                            xmlInputNamedHierarchyValueCollection = XMLDoc.ImportNode(xmlOutPutNamedHierarchyValueCollection, true);
                            xmlSchemaID.AppendChild(xmlInputNamedHierarchyValueCollection);
                        }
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
        /// Writes each association's NAMEDHIERARCHYID into the matching FIELD of the caller's type
        /// document. It adds the element when the field lacks one and overwrites it otherwise, so
        /// repeated calls leave one value per field. It returns null in all cases and rethrows
        /// exceptions.
        /// </summary>
        public OMError AssociateNamedHierarchyID(ref System.Xml.XmlDocument XMLDoc, ulong ObjectTypeID)
        {
            string strAssoFieldNamedHierarchyCollectionXML = null;
            System.Xml.XPath.XPathDocument xpdRequest = null;
            System.Xml.XPath.XPathNavigator xnvRequest = null;
            System.Xml.XPath.XPathNodeIterator xnvNodeIterator = null;
            XmlNode xmlSchemaID = null;
            XmlNode xmlInputNamedHierarchyID = null;
            string strSchemaID = null;

            try
            {
                // A read error, including MasterRecordNotFound, returns null with XMLDoc
                // unchanged.
                if (ReadByObectTypeID(ObjectTypeID, ref strAssoFieldNamedHierarchyCollectionXML) != null)
                {
                    return null;
                }

                // The association XML is only navigated, never changed, so it is loaded into a
                // read-only XPathDocument over a StringReader; XMLDoc, which is modified, remains
                // an XmlDocument.
                xpdRequest = new System.Xml.XPath.XPathDocument(new System.IO.StringReader(strAssoFieldNamedHierarchyCollectionXML));
                xnvRequest = xpdRequest.CreateNavigator();
                xnvNodeIterator = xnvRequest.Select("ASSOFIELDNAMEDHIERARCHYCOLLECTION/ASSOFIELDNAMEDHIERARCHY");

                foreach (System.Xml.XPath.XPathNavigator xpnav in xnvNodeIterator)
                {
                    // SelectSingleNode on the navigator is relative to the current
                    // ASSOFIELDNAMEDHIERARCHY row, so each iteration reads that row's own
                    // SCHEMAID.
                    strSchemaID = xpnav.SelectSingleNode("SCHEMAID").Value;
                  
                    xmlSchemaID = XMLDoc.SelectSingleNode("TYPE/FIELDCOLLECTION/FIELD[SCHEMAID ='" + strSchemaID + "']");
                    // For SCHEMAID 12 and NAMEDHIERARCHYID 3, the field matched by FIELD[SCHEMAID
                    // ='12'] ends up with <NAMEDHIERARCHYID>3</NAMEDHIERARCHYID> as a child.
                    xmlInputNamedHierarchyID = xmlSchemaID.SelectSingleNode("NAMEDHIERARCHYID");

                    if (xmlInputNamedHierarchyID == null)
                    {
                        xmlInputNamedHierarchyID = XMLDoc.CreateElement("NAMEDHIERARCHYID");
                        xmlSchemaID.AppendChild(xmlInputNamedHierarchyID);
                    }

                    // Assigning InnerText replaces any earlier value, which keeps a single,
                    // current NAMEDHIERARCHYID per field across repeated calls.
                    xmlInputNamedHierarchyID.InnerText = xpnav.SelectSingleNode("NAMEDHIERARCHYID").Value;
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return null;
        }
    }
}
