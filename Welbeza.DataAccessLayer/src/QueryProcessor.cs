using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Text;
using System.Xml;

namespace Welbeza.DataAccessLayer
{
    /// <summary>
    /// Database plug-in of the data access layer. DataManager loads the concrete class from
    /// {Installed Path}Binaries\{ASSEMBLYNAME}.dll as type Welbeza.DataAccessLayer.{ASSEMBLYNAME}
    /// (ASSEMBLYNAME from the tenant configuration), creates it with its public parameterless
    /// constructor, sets OMDataManager, TenantName (and DatabaseType, FTSLogicalOperator) and then
    /// calls InitializeDatabaseSetup with the tenant's connection string.
    /// The object manager builds its queries through this type: AddClause, AddBracket,
    /// AddConjuction and AddSortClause collect the WHERE and ORDER BY parts in m_Clause and
    /// m_SortClause, and the next Read/Update/Delete call on a table uses and clears them.
    /// Every method that can fail returns an OMError (null on success) instead of throwing.
    /// The search methods that take the object manager's search context are generic in that
    /// context's type (TSearchCommon), and so is UpdateRecords in its batch parameter types, because
    /// those types belong to the object manager, which sits above this layer.
    /// </summary>
    public abstract class QueryProcessor
    {
        #region Set by DataManager

        /// <summary>
        /// The DataManager that created this provider.
        /// </summary>
        public DataManager OMDataManager;

        public string TenantName;

        /// <summary>
        /// DATABASETYPE of the tenant configuration.
        /// </summary>
        public string DatabaseType;

        /// <summary>
        /// FULLTEXTSEARCH/LOGICALOPERATOR of the tenant configuration; joins full text search terms.
        /// </summary>
        public string FTSLogicalOperator;

        #endregion

        #region Query state

        /// <summary>
        /// WHERE clause collected by AddClause, AddBracket and AddConjuction.
        /// </summary>
        public string m_Clause;

        /// <summary>
        /// ORDER BY clause collected by AddSortClause.
        /// </summary>
        public string m_SortClause;

        /// <summary>
        /// The same clauses, written for filtering the cached tables in memory.
        /// </summary>
        public string m_ClauseForCache;

        public string m_SortClauseForCache;

        /// <summary>
        /// When true, creates and deletes of ASSEMBLY and ASSOCIATION rows are kept in
        /// obj_DeferredQueryData and written by ExecuteDeferredQueries.
        /// </summary>
        public bool IsQueryExecutionDeferred;

        public DeferredQueryData obj_DeferredQueryData;

        public bool IsAccessControlCheckRequired;

        public bool IsOperationDeleteInstance;

        /// <summary>
        /// True when the database can return one page of a search result.
        /// </summary>
        public bool IsPagingSupported;

        /// <summary>
        /// Reader of the last query that was run as a reader (RetrieveResult).
        /// </summary>
        public IDataReader DataReaderObj;

        /// <summary>
        /// Open transaction when the provider was set up with a transaction.
        /// </summary>
        public IDbTransaction TransactionObj;

        #endregion

        #region Connection and transaction

        public abstract void InitializeDatabaseSetup(string ConnectionString);

        public abstract void InitializeDatabaseSetup(string ConnectionString, bool TransactionFlag);

        /// <summary>
        /// Loads the named tables into the cache (CacheManager, key TENANT_TABLE).
        /// </summary>
        public abstract void InitializeCache(string ConnectionString, string[] TableNames);

        public abstract void Commit();

        public abstract void RollBack();

        public abstract void Close();

        #endregion

        #region Clauses

        public abstract OMError AddClause(string FieldName, OMFieldDataType FieldDataType, OMOperator Operator, string FieldValue, OMConjunction Conjunction);

        public abstract OMError AddBracket(string Bracket);

        public abstract OMError AddConjuction(OMConjunction Conjunction);

        public abstract OMError AddSortClause(string FieldName, string TableName, string SortOrder);

        public abstract OMError AddSortClause(string FieldName, string TableName, string SortOrder, string TableAlias);

        public abstract string GetClauseForDataTables();

        #endregion

        #region Records

        public abstract OMError CreateRecord(string TableName, string InputXML);

        public abstract OMError ReadRecord(string ObjectTypeName, string TableName, string FieldListXML, ref string OutputXML);

        public abstract OMError ReadAllRecord(string ObjectTypeName, string TableName, string FieldListXML, ref string OutputXML);

        public abstract OMError UpdateRecord(string TableName, string InputXML);

        public abstract OMError UpdateRecords<TInputParam, TOutputParam>(TInputParam InputParam, ref TOutputParam OutputParam);

        public abstract OMError DeleteRecord(string TableName);

        public abstract OMError DoesRecordExist(string TableName, ref bool RecordExists);

        public abstract OMError ReadFromCache(bool CaseSensitive, string TableName, string ObjectTypeName, string FieldListXML, out string OutputXML);

        public abstract void RemoveFromCache(string TableName);

        public abstract OMError ReadTypeDetails(string ObjectType, string ObjectTypeName, ref XmlNode TypeNode);

        public abstract OMError GetObjectTypeSchemaDetails(string TableName, out string PrimaryKeyName, out ulong TypeId, out string EntityTypeName, out string Utilities, out Hashtable FieldInformation);

        #endregion

        #region Deferred queries

        public abstract OMError ExecuteDeferredQueries();

        /// <summary>
        /// Drops the in-memory deferred tables; returns error XML, or null.
        /// </summary>
        public abstract string DisposeDeferredQueryDataTablesIfAny();

        public abstract void AddInstanceIdToDeletedInstanceDictionary(ulong InstanceID, string ObjectType);

        public abstract bool IsInstanceAlreadyDeleted(ulong InstanceID, string ObjectType);

        #endregion

        #region Statements

        public abstract OMError Execute(string Query);

        public abstract OMError Execute(string Query, out long RowsAffected);

        public abstract OMError ExecuteQuery(string Query, ref ArrayList Values);

        public abstract OMError ExecuteQuery(string Query, string ObjectTypeName, ref string OutputXML);

        /// <summary>
        /// Runs the query as a reader and leaves it in DataReaderObj.
        /// </summary>
        public abstract OMError RetrieveResult(string Query);

        public abstract OMError PrepareInsertQuery(string TableName, string InputXML, out string Query);

        public abstract OMError PrepareDeleteQuery(string TableName, ref string Query);

        public abstract OMError PrepareCreateTableQuery(string TypeXML, out string Query);

        public abstract OMError UpdateTable(string TypeXML);

        public abstract OMError DropTable(string TableName);

        public abstract OMError Replace(string NewValue, string OldValue, string TableNames);

        public abstract OMError PrepareODSPopulationStoredProcedures(string ODSObjectTypeName, string MetaDataXML, string MOMMetaDataXML, string RelationshipsInfoForMOMObjectsXML, string RelationshipsInfoForODSObjectXML, out string CreateStoredProcedureXML, out string CreateStoredProcedureRelXML);

        public abstract OMError PrepareQueryToDropODSStoredProcedures(string MetaDataXML, out string DeleteStoredProcedureXML, out string DeleteStoredProcedureRelXML);

        /// <summary>
        /// XML of the database's data types and their sizes.
        /// </summary>
        public abstract string GetDataTypesAndTheirSizes();

        #endregion

        #region Search

        public abstract OMError PrepareDynamicSQL<TSearchCommon>(ref TSearchCommon NSearchCommonObj, ref StringBuilder DynamicSQL, ref List<string> DynamicSQLs, ref List<string> StatementValuePlaceholders);

        public abstract OMError PrepareDynamicSQL_Scalar<TSearchCommon>(ref TSearchCommon NSearchCommonObj, ref StringBuilder DynamicSQL);

        public abstract OMError ExecuteDynamicSQL<TSearchCommon>(string DynamicSQL, string ConnectionString, TSearchCommon NSearchCommonObj, ref string OutputSearchResult);

        public abstract OMError ExecutePagingDynamicSQL<TSearchCommon>(string DynamicSQL, string ConnectionString, TSearchCommon NSearchCommonObj, ref string OutputSearchResult);

        public abstract OMError ExecuteDynamicSQLs<TSearchCommon>(List<string> DynamicSQLs, Dictionary<string, string> ConnectionStrings, TSearchCommon NSearchCommonObj, ref List<string> OutputResults);

        public abstract OMError ExecuteDynamicSQLsEx<TSearchCommon>(List<string> DynamicSQLs, Dictionary<string, string> ConnectionStrings, TSearchCommon NSearchCommonObj, ref List<string> OutputResults);

        public abstract OMError ExecuteDynamicSQL_Scalar(string DynamicSQL, string ConnectionString, ref DataSet Result);

        public abstract OMError SearchTargetObjectForQueryString(XmlNode ObjectTypeNode, string DummyQuery, string DummyFieldName, ref string DummyFieldSQLs);

        public abstract OMError SearchTargetObjectForQueryStringInFile(XmlNode ObjectTypeNode, string SimpleSearchString, string FileRelationships, ref string DummyFieldSQLs);

        public abstract OMError SearchSubFacetsForQueryString(XmlNode SubFacetTypeNode, string ObjectType, ulong ObjectTypeID, string DummyQuery, string DummyFieldName, string SimpleSearchString, ref string DummyFieldSQLs);

        public abstract OMError SearchSubFacetsForQueryStringInFile(XmlNode SubFacetTypeNode, ulong ObjectTypeID, string SimpleSearchString, ref string DummyFieldSQLs);

        #endregion

        #region Text helpers of the database dialect

        public abstract string ReplaceSingleQuote(string Value);

        public abstract string ReplaceEscapeCharacters(string FieldValue, string Operator);

        public abstract string TruncateData(string Value, int FieldSize);

        public abstract string ConvertDate(string DateValue);

        public abstract string GetStringValue(string Value, string Operator);

        public abstract string ChangeFieldNameIncaseItIsReserved(string FieldName);

        #endregion
    }
}
