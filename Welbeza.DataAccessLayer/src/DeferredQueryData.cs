/*
 * Buffers association records in in-memory DataTables for deferred queries: one table for created
 * ASSEMBLY rows, one for deleted ASSEMBLY rows and one for deleted entity-facet associations. The
 * add methods build a table's schema on the first call, parse one XML record and append it as a
 * row. The read methods run DataTable.Select filters over those tables. They either emit created
 * rows as XML and flag them as authorized, or report deleted matches as a flag or an id list.
 * PerformCleanup empties the rows but keeps the schemas, and DisposeDataTables releases the
 * tables. Each public method catches any exception and returns it as an OMError, and returns null
 * on success.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.Xml.XPath;
using System.Data;
using System.IO;
using System.Text;
using System.Security;

namespace Welbeza.DataAccessLayer {


    #region Enumerations

    /// <summary>
    /// Selects which deferred-query table a caller targets: ASSEMBLY maps to the assembly tables
    /// and ASSOCIATION maps to the entity-facet delete table.
    /// </summary>
    public enum DeferredQueryDataTableName : short {
        ASSEMBLY = 0,
        ASSOCIATION = 1
    }

    /// <summary>
    /// Picks the create or delete variant; only the ASSEMBLY table has both, and the ASSOCIATION
    /// table is always the delete one.
    /// </summary>
    public enum DeferredQueryDataOperationType : short {
        NEW = 0,
        DELETED = 1
    }

    #endregion


    [Serializable]
    public class DeferredQueryData {

        /// <summary>
        /// Tags each schema column as Int64 or String in the parallel arrays used by the two schema
        /// builders.
        /// </summary>
        private enum enum_DataType : short {
            BIGINT = 0,
            STRING = 1
        }

        /// <summary>
        /// Holds created ASSEMBLY rows and is the only table with the AUTHORIZATIONAPPLIED column;
        /// it stays null until the first NEW add.
        /// </summary>
        private DataTable dt_AssemblyTableForCreate = null;
        /// <summary>
        /// Holds deleted ASSEMBLY rows with the same columns minus AUTHORIZATIONAPPLIED; it stays
        /// null until the first DELETED add.
        /// </summary>
        private DataTable dt_AssemblyTableForDelete = null;
        /// <summary>
        /// Holds deleted entity-facet association rows; it stays null until the first
        /// AddRecordInAssoEntityFacetTable call.
        /// </summary>
        private DataTable dt_AssoEntityFacetTableForDelete = null;

        /// <summary>
        /// This method creates schema for all data tables if they are not initialized yet. These data tables are created on first insert call.
        /// </summary>        
        private void InitializeDataTable(DeferredQueryDataTableName enum_TableName, DeferredQueryDataOperationType enum_OperationType) {

            // Each branch builds its table only while the field is still null, so repeated adds
            // reuse one schema and keep earlier rows.
            switch (enum_TableName) {

                case DeferredQueryDataTableName.ASSEMBLY:

                    // ASSEMBLY honours the operation type and builds either the create variant,
                    // with the authorization column, or the delete variant without it.
                    switch (enum_OperationType) {

                        case DeferredQueryDataOperationType.NEW:
                            if (dt_AssemblyTableForCreate == null) {
                                CreateDataTableForAssembly("ASSEMBLY", true, ref dt_AssemblyTableForCreate);
                            }
                            break;

                        case DeferredQueryDataOperationType.DELETED:
                            if (dt_AssemblyTableForDelete == null) {
                                CreateDataTableForAssembly("ASSEMBLY_DELETED", false, ref dt_AssemblyTableForDelete);
                            }
                            break;
                    }
                    break;

                // The operation type is not consulted here; ASSOCIATION always means the delete
                // table.
                case DeferredQueryDataTableName.ASSOCIATION:
                    if (dt_AssoEntityFacetTableForDelete == null) {
                        CreateDataTableForAssoEntityFacet("ASSOCIATION_DELETED", ref dt_AssoEntityFacetTableForDelete);
                    }
                    break;

                default:
                    break;
            }
        }

        /// <summary>
        /// This method creates dataTable schema in ASSEMBLY table
        /// </summary>
        private void CreateDataTableForAssembly(string str_TableName, bool b_AddAuthorizationAppliedColumn, ref DataTable dt_AssemblyTable) {
            string[] arr_str_ColumnName = null;
            enum_DataType[] arr_enm_DataType = null;
            Type type_String = null;
            Type type_Int64 = null;
            Type type_Obj = null;

            // An existing table is returned untouched, because replacing it through the ref
            // parameter would drop the rows it already holds.
            if (dt_AssemblyTable != null) {
                return;
            }

            dt_AssemblyTable = new DataTable(str_TableName);

            // Column names and the types array below are matched by index, so a new column needs
            // an entry at the same position in both; TYPE and RELATIONSHIPTYPE are the two string
            // columns.
            arr_str_ColumnName = new string[]{             
                        "ASSEMBLYID",
                        "CONTAINERID",
                        "CONTAINERTYPEID",
                        "CONTAINSID",
                        "CONTAINSTYPEID",
                        "TYPE",
                        "RELATIONSHIPTYPE",
                        "RELATIONSHIPTYPEID",
                        };


            arr_enm_DataType = new enum_DataType[]{
                                enum_DataType.BIGINT,
                                enum_DataType.BIGINT,
                                enum_DataType.BIGINT,
                                enum_DataType.BIGINT,
                                enum_DataType.BIGINT,
                                enum_DataType.STRING,
                                enum_DataType.STRING,
                                enum_DataType.BIGINT };

            type_String = System.Type.GetType("System.String");
            type_Int64 = System.Type.GetType("System.Int64");

            // Maps each tag to a CLR type and adds the column; a tag with no mapping is skipped
            // rather than added untyped.
            for (int i = 0; i < arr_str_ColumnName.Length; i++) {
                
                switch (arr_enm_DataType[i]) {

                    case enum_DataType.BIGINT:
                        type_Obj = type_Int64;
                        break;

                    case enum_DataType.STRING:
                        type_Obj = type_String;
                        break;

                    default:                        
                        continue;
                }

                dt_AssemblyTable.Columns.Add(arr_str_ColumnName[i], type_Obj);
            }

            // Only the create table gets this ninth column, which records whether
            // GetCreatedRecordsFromAssemblyTable has already handed a row out.
            if (b_AddAuthorizationAppliedColumn) {
                dt_AssemblyTable.Columns.Add("AUTHORIZATIONAPPLIED", System.Type.GetType("System.Boolean"));
            }
        }

        private void CreateDataTableForAssoEntityFacet(string str_TableName, ref DataTable dt_AssoEntityFacet) {
            string[] arr_str_ColumnName = null;
            enum_DataType[] arr_enm_DataType = null;
            Type type_String = null;
            Type type_Int64 = null;
            Type type_Obj = null;

            // This is the same guard as in the assembly builder: an existing table is kept
            // together with its rows.
            if (dt_AssoEntityFacet != null) {
                return;
            }

            dt_AssoEntityFacet = new DataTable(str_TableName);

            // Seven columns, all typed Int64 through the parallel types array below.
            arr_str_ColumnName = new string[]{             
                        "ASSOCIATIONID",
                        "ENTITYID",
                        "ENTITYTYPEID",
                        "FACETID",
                        "FACETTYPEID",
                        "PARENTID",
                        "RELATIONSHIPTYPEID"
                        };


            arr_enm_DataType = new enum_DataType[]{
                                enum_DataType.BIGINT,
                                enum_DataType.BIGINT,
                                enum_DataType.BIGINT,
                                enum_DataType.BIGINT,
                                enum_DataType.BIGINT,
                                enum_DataType.BIGINT,
                                enum_DataType.BIGINT
            };

            type_String = System.Type.GetType("System.String");
            type_Int64 = System.Type.GetType("System.Int64");

            for (int i = 0; i < arr_str_ColumnName.Length; i++) {

                switch (arr_enm_DataType[i]) {

                    case enum_DataType.BIGINT:
                        type_Obj = type_Int64;
                        break;

                    case enum_DataType.STRING:
                        type_Obj = type_String;
                        break;

                    default:
                        continue;
                }

                dt_AssoEntityFacet.Columns.Add(arr_str_ColumnName[i], type_Obj);
            }            
        }

        /// <summary>
        /// Populates values in data table object from passed xml
        /// Usage : This method adds records in ASSEMBLY insert data table for deferred query on create operation
        ///      Parsing incoming record xml and adding to ASSEMBLY data table
        ///      call dataTable.Rows.Add() for each record
        /// </summary>
        /// <param name="str_InputXml">
        /// Input Xml
        /// </param>
        /// <returns></returns>
        public OMError AddRecordInAssemblyTable(DeferredQueryDataOperationType enum_DeferredQueryDataOperationType, string str_InputXml) {

            XPathDocument xPathDocument = null;
            XPathNavigator xPathNavigator = null;
            // Points at the create or delete table chosen by the operation type further down.
            DataTable dt_AssemblyTable = null;
            OMError objOMError = null;
            bool b_AddAuthorizationApplied = false;

            try {
                                
                // Initialization runs before the empty-input check, so even a call with no XML
                // leaves the target table created and empty, and the read methods can find it.
                this.InitializeDataTable(DeferredQueryDataTableName.ASSEMBLY, enum_DeferredQueryDataOperationType);

                // Empty or null input is not an error: nothing is added and null is returned.
                if (string.IsNullOrEmpty(str_InputXml)) {
                    return null;
                }
                
                // DTDs are ignored and no resolver is set, so the parser fetches no external
                // resources while it reads the record.
                xPathDocument = new XPathDocument(XmlReader.Create(new StringReader(str_InputXml),
                                    new XmlReaderSettings { DtdProcessing = DtdProcessing.Ignore, XmlResolver = null }));
                xPathNavigator = xPathDocument.CreateNavigator();

                // The record must have an ASSEMBLY root. If the root is missing, the navigator
                // becomes null and the next access throws into the catch.
                xPathNavigator = xPathNavigator.SelectSingleNode("ASSEMBLY");

                // NEW writes to the create table and also sets the authorization flag. DELETED
                // writes to the delete table, which has no such column.
                switch (enum_DeferredQueryDataOperationType) {

                    case DeferredQueryDataOperationType.NEW:
                        dt_AssemblyTable = dt_AssemblyTableForCreate;
                        b_AddAuthorizationApplied = true;
                        break;

                    case DeferredQueryDataOperationType.DELETED:
                        dt_AssemblyTable = dt_AssemblyTableForDelete;
                        break;

                    
                }

                // The DataRow converts each string value to its column's type. A non-numeric id
                // such as abc for ASSEMBLYID therefore throws and comes back as an OMError. A
                // missing child element also throws, because its Value is read off null.
                DataRow assemblyRow = dt_AssemblyTable.NewRow();

                assemblyRow["ASSEMBLYID"] = xPathNavigator.SelectSingleNode("ASSEMBLYID").Value;
                assemblyRow["CONTAINERID"] = xPathNavigator.SelectSingleNode("CONTAINERID").Value;
                assemblyRow["CONTAINERTYPEID"] = xPathNavigator.SelectSingleNode("CONTAINERTYPEID").Value;
                assemblyRow["CONTAINSID"] = xPathNavigator.SelectSingleNode("CONTAINSID").Value;
                assemblyRow["CONTAINSTYPEID"] = xPathNavigator.SelectSingleNode("CONTAINSTYPEID").Value;
                assemblyRow["TYPE"] = xPathNavigator.SelectSingleNode("TYPE").Value;
                assemblyRow["RELATIONSHIPTYPE"] = xPathNavigator.SelectSingleNode("RELATIONSHIPTYPE").Value;
                assemblyRow["RELATIONSHIPTYPEID"] = xPathNavigator.SelectSingleNode("RELATIONSHIPTYPEID").Value;                                                
                                
                if (b_AddAuthorizationApplied) {
                    // The value is stored in the Boolean column, so every newly created row starts
                    // out as not yet authorized.
                    assemblyRow["AUTHORIZATIONAPPLIED"] = 0;    //0 = no authorization for the record
                }

                // The row is added only after every field is set, so a record that fails part-way
                // leaves no partial row in the table.
                dt_AssemblyTable.Rows.Add(assemblyRow);
            }

            catch (Exception ex) {
                // Offset +2 from the data-access base identifies a failed insert into an ASSEMBLY
                // table.
                objOMError = new OMError((OMErrorCodes)((int)OMErrorCodes.OM_ERR_DATA_ACCESS_BASE+2),
                                          "AddRecordInAssemblyTable: Failed to insert record in ASSEMBLY data table for deferred query",
                                          OMErrorObjectType.OM_ERR_OBJTYPE_ASSOCIATION,"DQ_ASSEMBLYDATATABLE", 
                                          OMErrorType.ERRORTYPE_CRITICAL, ex,null);
            }

            return objOMError;

        }


        /// <summary>
        /// Populates values in data table object from passed xml
        /// Usage : This method adds records in ASSOENTITYFACET table for deferred query on delete operation
        ///      Parsing incoming record xml and adding to ASSOENTITYFACET data table
        ///      call dataTable.Rows.Add() for each record
        /// </summary>
        /// <param name="str_InputXml">
        /// Input Xml
        /// </param>        
        public OMError AddRecordInAssoEntityFacetTable(string str_InputXml) {

            XPathDocument xPathDocument = null;
            XPathNavigator xPathNavigator = null;
            OMError objOMError = null;

            try {
                // The table is built before the empty-input check, as in the assembly add, so it
                // exists even when no record is given.
                this.InitializeDataTable(DeferredQueryDataTableName.ASSOCIATION, DeferredQueryDataOperationType.DELETED);

                if (string.IsNullOrEmpty(str_InputXml)) {
                    return null;
                }
                
                xPathDocument = new XPathDocument(XmlReader.Create(new StringReader(str_InputXml),
                                    new XmlReaderSettings { DtdProcessing = DtdProcessing.Ignore, XmlResolver = null }));
                xPathNavigator = xPathDocument.CreateNavigator();

                // Expects an ENTITYFACETASSOCIATION root whose seven children match the table's
                // columns by name.
                xPathNavigator = xPathNavigator.SelectSingleNode("ENTITYFACETASSOCIATION");

                // The row goes to the entity-facet delete table. Each child value is converted to
                // Int64, and a value that is missing or does not convert throws into the catch.
                DataRow assemblyRow = dt_AssoEntityFacetTableForDelete.NewRow();

                assemblyRow["ASSOCIATIONID"] = xPathNavigator.SelectSingleNode("ASSOCIATIONID").Value;
                assemblyRow["ENTITYID"] = xPathNavigator.SelectSingleNode("ENTITYID").Value;
                assemblyRow["ENTITYTYPEID"] = xPathNavigator.SelectSingleNode("ENTITYTYPEID").Value;
                assemblyRow["FACETID"] = xPathNavigator.SelectSingleNode("FACETID").Value;
                assemblyRow["FACETTYPEID"] = xPathNavigator.SelectSingleNode("FACETTYPEID").Value;
                assemblyRow["PARENTID"] = xPathNavigator.SelectSingleNode("PARENTID").Value;
                assemblyRow["RELATIONSHIPTYPEID"] = xPathNavigator.SelectSingleNode("RELATIONSHIPTYPEID").Value;                

                dt_AssoEntityFacetTableForDelete.Rows.Add(assemblyRow);
            }

            catch (Exception ex) {
                // Offset +3 marks a failed insert into the entity-facet table.
                objOMError = new OMError((OMErrorCodes)((int)OMErrorCodes.OM_ERR_DATA_ACCESS_BASE + 3),
                                          "AddRecordInAssoEntityFacetTable: Failed to insert record in ASSOENTITYFACET data table for deferred query",
                                          OMErrorObjectType.OM_ERR_OBJTYPE_ASSOCIATION, 
                                          "DQ_ASSOCIATIONDATATABLE", OMErrorType.ERRORTYPE_CRITICAL, ex, null);
            }

            return objOMError;

        }        

        /// <summary>
        /// returns xml by reading records from ASSEMBLY data table
        /// Usage : This method returns xml created from records in ASSEMBLY resent table for deferred query on create operation
        ///      Read records from data table
        /// Structure of the returned xml
        /// <ASSEMBLYCOLLECTION>
        ///     <ASSEMBLY>
        ///         <ASSEMBLYID></ASSEMBLYID>
        ///         <CONTAINERID></CONTAINERID>
        ///         <CONTAINERTYPEID></CONTAINERTYPEID>
        ///         <CONTAINSID></CONTAINSID>
        ///         <CONTAINSTYPEID></CONTAINSTYPEID>
        ///         <TYPE></TYPE>
        ///         <RELATIONSHIPTYPE></RELATIONSHIPTYPE>
        ///         <RELATIONSHIPTYPEID></RELATIONSHIPTYPEID>
        ///     </ASSEMBLY>
        /// </ASSEMBLYCOLLECTION>
        /// </summary>
        /// <param name="str_Query">Filter string by which rows are selected</param>
        /// <param name="b_IncludeOnlyAuthorizationPendingRecords">
        /// 1 = Updates only those rows for which AUTHORIZATIONAPPLIED column contains value 0
        /// 0 = Updates all rows as per filter string in str_Query
        /// </param>
        /// <param name="str_OutputXml">Output xml</param>
        /// <returns></returns>
        public OMError GetCreatedRecordsFromAssemblyTable(string str_Query, bool b_IncludeOnlyAuthorizationPendingRecords,ref string str_OutputXml) {

            OMError objOMError = null;
            DataRow[] arr_DataRow = null;
            StringBuilder sbResult = null;

            try {
                
                // An empty filter returns null without touching str_OutputXml or any authorization
                // flags.
                if (string.IsNullOrEmpty(str_Query)) {
                    return null;
                }

                // Restricts the filter to rows not yet handed out. With str_Query CONTAINERID=7
                // the final filter is CONTAINERID=7 AND AUTHORIZATIONAPPLIED=0, so str_Query must
                // be a complete condition that can be joined with AND.
                if (b_IncludeOnlyAuthorizationPendingRecords) {
                    str_Query += " AND AUTHORIZATIONAPPLIED=0";                    
                }

                //Selecting matchind rows
                arr_DataRow = this.dt_AssemblyTableForCreate.Select(str_Query);

                // When no row matches, str_OutputXml keeps whatever the caller passed in and null
                // is returned, the same result as for an empty filter.
                if (arr_DataRow.Length == 0) {
                    return null;
                }

                sbResult = new StringBuilder(1000);
                sbResult.Append("<ASSEMBLYCOLLECTION");
                // Each matched row is written as its own ASSEMBLY element, with values escaped
                // as XML text.
                sbResult.Append(">");

                
                // Each matched row becomes one ASSEMBLY element whose children are named after the
                // table's columns.
                foreach (DataRow assemblyRow in arr_DataRow) {

                    sbResult.Append("<ASSEMBLY>");

                    // Every column of the create table is written in schema order, including
                    // AUTHORIZATIONAPPLIED, which Convert.ToString renders as False or True.
                    foreach (DataColumn column in this.dt_AssemblyTableForCreate.Columns) {                        
                        sbResult.Append("<" + column.ColumnName + ">");
                        // SecurityElement.Escape turns characters such as & and < into entities,
                        // so a TYPE value of A&B is written as A&amp;B.
                        sbResult.Append(SecurityElement.Escape(Convert.ToString(assemblyRow[column])));
                        sbResult.Append("</" + column.ColumnName + ">");
                    }                    

                    sbResult.Append("</ASSEMBLY>");

                    // The flag is set after the row's XML is built, so the output still shows the
                    // earlier value. Later calls that filter on the flag skip this row.
                    if (b_IncludeOnlyAuthorizationPendingRecords) {
                        assemblyRow["AUTHORIZATIONAPPLIED"] = 1;
                    }
                }

                sbResult.Append("</ASSEMBLYCOLLECTION>");
                // Assigned only when at least one row matched and the whole collection was built.
                str_OutputXml = sbResult.ToString();
            }

            catch (Exception ex) {
                // Offset +4 is shared with the ASSEMBLY branches of the two delete-table readers
                // below.
                objOMError = new OMError((OMErrorCodes)((int)OMErrorCodes.OM_ERR_DATA_ACCESS_BASE + 4),
                                          "GetCreatedRecordsFromAssemblyTable: Failed to read record from ASSEMBLY data table for deferred query",
                                          OMErrorObjectType.OM_ERR_OBJTYPE_ASSOCIATION, "DQ_ASSEMBLYDATATABLE",
                                          OMErrorType.ERRORTYPE_CRITICAL, ex, null);
            }

            return objOMError;

        }

        /// <summary>
        /// This method clears data table objects
        /// Usage : This method is used by deferred query to clear data tables used for deferred query
        /// </summary>           
        public OMError PerformCleanup() {
            OMError objOMError = null;

            try {
                // Rows are cleared but the tables and their schemas stay, so later adds reuse them
                // without building them again.
                if (this.dt_AssemblyTableForCreate != null && this.dt_AssemblyTableForCreate.Rows.Count > 0) {
                    this.dt_AssemblyTableForCreate.Rows.Clear();
                }

                if (this.dt_AssemblyTableForDelete != null && this.dt_AssemblyTableForDelete.Rows.Count > 0) {
                    this.dt_AssemblyTableForDelete.Rows.Clear();    
                }

                if (this.dt_AssoEntityFacetTableForDelete != null && this.dt_AssoEntityFacetTableForDelete.Rows.Count > 0) {
                    this.dt_AssoEntityFacetTableForDelete.Rows.Clear();
                }
            }

            catch (Exception ex) {
                objOMError = new OMError((OMErrorCodes)((int)OMErrorCodes.OM_ERR_DATA_ACCESS_BASE + 6),
                                            "PerformCleanup: Failed to clean up data tables for deferred query",
                                            OMErrorObjectType.OM_ERR_OBJTYPE_ASSOCIATION,
                                            "DQ_DATATABLE", OMErrorType.ERRORTYPE_CRITICAL, ex, null);
            }

            return objOMError;
        }

        /// <summary>
        /// This method tells whether asociation is deleted or not by checking record for delete data table
        /// </summary>        
        public OMError IsAssociationDeleted(DeferredQueryDataTableName enum_TableName, string str_Query, ref bool b_IsRecordDeleted) {
            OMError objOMError = null;
            DataRow[] arr_DataRow = null;
            DataTable dt_TableForDelete = null;

            try {

                // Picks the delete table for the given kind; the created-assembly table is never
                // searched here.
                switch (enum_TableName) {

                    case DeferredQueryDataTableName.ASSEMBLY:
                        dt_TableForDelete = this.dt_AssemblyTableForDelete;
                        break;

                    case DeferredQueryDataTableName.ASSOCIATION:
                        dt_TableForDelete = this.dt_AssoEntityFacetTableForDelete;
                        break;

                    default:
                        return null;
                    
                }

                // A table that was never initialized, or that holds no rows, means nothing was
                // deleted; b_IsRecordDeleted is left as the caller set it.
                if (dt_TableForDelete == null) {
                    return null;
                }

                if (dt_TableForDelete.Rows.Count == 0) {
                    return null;
                }

                //Selecting matchind rows
                arr_DataRow = dt_TableForDelete.Select(str_Query);

                if (arr_DataRow.Length == 0) {   //rec not found
                    return null;                
                }

                // The flag is only ever set to true, so the caller must start it at false for a
                // negative answer to mean anything.
                b_IsRecordDeleted = true;
            }

            catch (Exception ex) {

                // The error code and message follow the table kind: +4 for ASSEMBLY and +5 for
                // ASSOCIATION.
                switch (enum_TableName) {

                    case DeferredQueryDataTableName.ASSEMBLY:
                        objOMError = new OMError((OMErrorCodes)((int)OMErrorCodes.OM_ERR_DATA_ACCESS_BASE + 4),
                                      "IsAssociationDeleted: Failed to read record from ASSEMBLY data table",
                                      OMErrorObjectType.OM_ERR_OBJTYPE_ASSOCIATION, "DQ_ASSEMBLYDATATABLE",
                                      OMErrorType.ERRORTYPE_CRITICAL, ex, null);
                        break;

                    case DeferredQueryDataTableName.ASSOCIATION:
                        objOMError = new OMError((OMErrorCodes)((int)OMErrorCodes.OM_ERR_DATA_ACCESS_BASE + 5),
                                  "IsAssociationDeleted: Failed to read record from ASSOENTITYFACET data table",
                                  OMErrorObjectType.OM_ERR_OBJTYPE_ASSOCIATION, "DQ_ASSOCIATIONDATATABLE",
                                  OMErrorType.ERRORTYPE_CRITICAL, ex, null);
                        break;                    
                }
            }

            return objOMError;

        }


        /// <summary>
        /// This method returns str_DeletedAssociation, a list of association ids for deleted records, separated by comma. This list is formed by association ids of records in disconnected data table (passed in enum_TableName) matching the filter criteria.
        /// </summary>        
        public OMError GetAssociationIdForDeletedRecords(DeferredQueryDataTableName enum_TableName, string str_Query, ref string str_DeletedAssociation) {
            OMError objOMError = null;
            DataRow[] arr_DataRow = null;            
            DataTable dt_TableForDelete = null;
            string str_ColumnName = null;
            StringBuilder sbIds = null;

            try   {

                // Each table kind also fixes which id column is collected: ASSEMBLYID for
                // assemblies and ASSOCIATIONID for entity-facet associations.
                switch (enum_TableName) {

                    case DeferredQueryDataTableName.ASSEMBLY:
                        dt_TableForDelete = this.dt_AssemblyTableForDelete;
                        str_ColumnName = "ASSEMBLYID";
                        break;

                    case DeferredQueryDataTableName.ASSOCIATION:
                        dt_TableForDelete = this.dt_AssoEntityFacetTableForDelete;
                        str_ColumnName = "ASSOCIATIONID";
                        break;                    

                    default:
                        return null;
                }

                // A missing, empty or non-matching table returns null and leaves
                // str_DeletedAssociation unchanged.
                if (dt_TableForDelete == null) {
                    return null;
                }

                if (dt_TableForDelete.Rows.Count == 0) {
                    return null;
                }
                
                //Selecting matchind rows
                arr_DataRow = dt_TableForDelete.Select(str_Query);

                if (arr_DataRow.Length == 0) {
                    return null;
                }
                
                sbIds = new StringBuilder(500);

                // Builds a parenthesized, comma-separated list in the order Select returns rows.
                // The first row opens the parenthesis and each later row adds a comma, so matches
                // with ids 5 and 9 give (5,9).
                foreach (DataRow assemblyRow in arr_DataRow) {

                    if (sbIds.Length == 0) {
                        sbIds.Append("(" + assemblyRow[str_ColumnName]);
                    }

                    else {
                        sbIds.Append("," + assemblyRow[str_ColumnName]);
                    }
                }

                // At least one row matched by this point, so the list always holds at least one
                // id.
                sbIds.Append(")");

                str_DeletedAssociation = sbIds.ToString();
                sbIds.Remove(0, sbIds.Length);
                sbIds = null;
            }

            catch (Exception ex) {

                // Uses the same codes as IsAssociationDeleted, so only the message text tells
                // which reader failed.
                switch (enum_TableName) {

                    case DeferredQueryDataTableName.ASSEMBLY:
                        objOMError = new OMError((OMErrorCodes)((int)OMErrorCodes.OM_ERR_DATA_ACCESS_BASE + 4),
                                                    "GetAssociationIdForDeletedRecords: Failed to read Assembly Ids from ASSEMBLY data table",
                                                    OMErrorObjectType.OM_ERR_OBJTYPE_ASSOCIATION, "DQ_ASSEMBLYDATATABLE",
                                                    OMErrorType.ERRORTYPE_CRITICAL, ex, null);                        
                        break;

                    case DeferredQueryDataTableName.ASSOCIATION:
                        objOMError = new OMError((OMErrorCodes)((int)OMErrorCodes.OM_ERR_DATA_ACCESS_BASE + 5),
                                                    "GetAssociationIdForDeletedRecords: Failed to read record from ASSOENTITYFACET data table",
                                                    OMErrorObjectType.OM_ERR_OBJTYPE_ASSOCIATION, "DQ_ASSOCIATIONDATATABLE",
                                                    OMErrorType.ERRORTYPE_CRITICAL, ex, null);                        
                        break;
                }
            }

            return objOMError;

        }

        /// <summary>
        /// This method disposes object of all data tables
        /// Usage : This method deletes data table objects used for deferred query operations
        /// </summary>
        /// <returns></returns>
        public OMError DisposeDataTables() {
            OMError objOMError = null;

            try {

                // The tables are disposed but the fields keep their references, so
                // InitializeDataTable will not build fresh ones afterwards.
                if (this.dt_AssemblyTableForCreate != null) {
                    this.dt_AssemblyTableForCreate.Dispose();
                }

                if (this.dt_AssemblyTableForDelete != null) {
                    this.dt_AssemblyTableForDelete.Dispose();
                }

                if (this.dt_AssoEntityFacetTableForDelete != null) {
                    this.dt_AssoEntityFacetTableForDelete.Dispose();
                }
            }

            catch (Exception ex) {
                // Shares code +6 with PerformCleanup; the message text tells the two apart.
                objOMError = new OMError((OMErrorCodes)((int)OMErrorCodes.OM_ERR_DATA_ACCESS_BASE + 6),
                                            "DisposeDataTables: Failed to clean up data tables for deferred query",
                                            OMErrorObjectType.OM_ERR_OBJTYPE_ASSOCIATION,
                                            "DQ_DATATABLE", OMErrorType.ERRORTYPE_CRITICAL, ex, null);
            }

            return objOMError;
        }
    }
}
