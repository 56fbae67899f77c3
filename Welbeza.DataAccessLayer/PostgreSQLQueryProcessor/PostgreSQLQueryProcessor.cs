using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Text;
using System.Text.RegularExpressions;
using System.Xml;
using Npgsql;
using NpgsqlTypes;

namespace Welbeza.DataAccessLayer
{
    /// <summary>
    /// QueryProcessor plug-in for PostgreSQL (DATABASETYPE POSTGRESQL, ASSEMBLYNAME
    /// PostgreSQLQueryProcessor). DataManager loads it from {Installed Path}Binaries\PostgreSQLQueryProcessor.dll.
    /// Clause values never go into the SQL text: each one becomes a named parameter (@pN) whose value
    /// this processor keeps until the statement that names it runs, so that a prepared statement
    /// (PrepareInsertQuery, PrepareDeleteQuery, m_Clause read by a caller) still carries its values.
    /// Parameters are sent untyped, so PostgreSQL reads them as it would read a quoted literal.
    /// Inside a transaction every statement runs under a savepoint, so a failed statement leaves the
    /// transaction usable, as it is on SQL Server; Close without Commit rolls the work back.
    /// Rows come back as XML: ReadRecord gives &lt;OBJECTTYPE&gt;&lt;COLUMN&gt;value&lt;/COLUMN&gt;...&lt;/OBJECTTYPE&gt;,
    /// ReadAllRecord and ExecuteQuery the same rows inside &lt;OBJECTTYPECOLLECTION&gt;, with element names
    /// upper-cased; no row gives null from ReadRecord/ReadAllRecord, the empty collection from a
    /// search, an empty string elsewhere.
    /// </summary>
    public class PostgreSQLQueryProcessor : QueryProcessor
    {
        private NpgsqlConnection m_Connection;
        private NpgsqlTransaction m_Transaction;
        private string m_ConnectionString;
        private int m_ParameterCounter;
        private int m_SavepointCounter;
        private Dictionary<string, string> m_ParameterValues = new Dictionary<string, string>();
        private Dictionary<string, Dictionary<string, string>> m_ColumnTypes = new Dictionary<string, Dictionary<string, string>>();
        private Dictionary<string, List<ulong>> m_DeletedInstances = new Dictionary<string, List<ulong>>();
        private static readonly Regex s_ParameterName = new Regex(@"@p\d+\b");
        private static readonly Regex s_TrailingConjunction = new Regex(@"\s*\b(AND|OR)\s*$", RegexOptions.IgnoreCase);

        public PostgreSQLQueryProcessor()
        {
            m_Clause = "";
            m_SortClause = "";
            m_ClauseForCache = "";
            m_SortClauseForCache = "";
            obj_DeferredQueryData = new DeferredQueryData();
            IsAccessControlCheckRequired = true;
        }

        #region Connection and transaction

        public override void InitializeDatabaseSetup(string ConnectionString)
        {
            InitializeDatabaseSetup(ConnectionString, true);
        }

        public override void InitializeDatabaseSetup(string ConnectionString, bool TransactionFlag)
        {
            m_ConnectionString = ConnectionString;
            // The object manager runs its operations inside a TransactionScope and also commits and
            // rolls back through this provider; the connection keeps out of the ambient
            // transaction so that Commit and RollBack here are what decide.
            NpgsqlConnectionStringBuilder objBuilder = new NpgsqlConnectionStringBuilder(ConnectionString);
            objBuilder.Enlist = false;
            m_Connection = new NpgsqlConnection(objBuilder.ConnectionString);
            m_Connection.Open();
            if (TransactionFlag)
            {
                m_Transaction = m_Connection.BeginTransaction();
            }
            TransactionObj = m_Transaction;
        }

        public override void InitializeCache(string ConnectionString, string[] TableNames)
        {
            foreach (string sTableName in TableNames)
            {
                DataTable objTable = new DataTable(sTableName);
                using (NpgsqlConnection objConnection = new NpgsqlConnection(ConnectionString))
                using (NpgsqlDataAdapter objAdapter = new NpgsqlDataAdapter("SELECT * FROM " + sTableName, objConnection))
                {
                    objAdapter.Fill(objTable);
                }
                foreach (DataColumn objColumn in objTable.Columns)
                {
                    objColumn.ColumnName = objColumn.ColumnName.ToUpper();
                }
                CacheManager.AddCacheItem((TenantName + "_" + sTableName).ToUpper(), objTable);
            }
        }

        public override void Commit()
        {
            if (m_Transaction != null)
            {
                m_Transaction.Commit();
                m_Transaction = m_Connection.BeginTransaction();
                TransactionObj = m_Transaction;
            }
        }

        public override void RollBack()
        {
            if (m_Transaction != null)
            {
                m_Transaction.Rollback();
                m_Transaction = m_Connection.BeginTransaction();
                TransactionObj = m_Transaction;
            }
        }

        public override void Close()
        {
            if (DataReaderObj != null && !DataReaderObj.IsClosed)
            {
                DataReaderObj.Close();
            }
            if (m_Transaction != null)
            {
                m_Transaction.Dispose();
                m_Transaction = null;
                TransactionObj = null;
            }
            if (m_Connection != null)
            {
                m_Connection.Close();
            }
        }

        #endregion

        #region Clauses

        public override OMError AddClause(string FieldName, OMFieldDataType FieldDataType, OMOperator Operator, string FieldValue, OMConjunction Conjunction)
        {
            try
            {
                if (String.IsNullOrEmpty(m_Clause))
                {
                    m_Clause = "";
                    m_ClauseForCache = "";
                }
                string sField = ChangeFieldNameIncaseItIsReserved(FieldName);
                string sSql;
                string sCache;
                switch (Operator)
                {
                    case OMOperator.IN:
                    case OMOperator.In:
                    case OMOperator.OMIn:
                    case OMOperator.Inside:
                    case OMOperator.NOT_IN:
                    case OMOperator.NOTIN:
                    case OMOperator.NotIn:
                        string sIn = (Operator == OMOperator.NOT_IN || Operator == OMOperator.NOTIN || Operator == OMOperator.NotIn) ? " NOT IN " : " IN ";
                        List<string> lstNames = new List<string>();
                        List<string> lstLiterals = new List<string>();
                        foreach (string sItem in SplitList(FieldValue))
                        {
                            lstNames.Add(NewParameter(sItem));
                            lstLiterals.Add(GetStringValue(sItem, "="));
                        }
                        sSql = sField + sIn + "(" + String.Join(",", lstNames.ToArray()) + ")";
                        sCache = sField + sIn + "(" + String.Join(",", lstLiterals.ToArray()) + ")";
                        break;
                    case OMOperator.IN_SQL:
                        // The caller gives the bracketed list or sub-query as SQL text.
                        sSql = sField + " IN " + FieldValue;
                        sCache = sSql;
                        break;
                    case OMOperator.BETWEEN:
                        string[] arrBounds = Regex.Split(FieldValue, @"\s+AND\s+", RegexOptions.IgnoreCase);
                        sSql = sField + " BETWEEN " + NewParameter(TrimQuotes(arrBounds[0])) + " AND " + NewParameter(TrimQuotes(arrBounds[arrBounds.Length - 1]));
                        sCache = sField + " >= " + GetStringValue(TrimQuotes(arrBounds[0]), "=") + " AND " + sField + " <= " + GetStringValue(TrimQuotes(arrBounds[arrBounds.Length - 1]), "=");
                        break;
                    default:
                        string sOperator = GetOperator(Operator);
                        if (FieldValue == null)
                        {
                            sSql = sField + (sOperator == "<>" ? " IS NOT NULL" : " IS NULL");
                        }
                        else
                        {
                            sSql = sField + " " + sOperator + " " + NewParameter(FieldValue);
                        }
                        sCache = sField + " " + sOperator + " " + GetStringValue(FieldValue, sOperator);
                        break;
                }
                string sConjunction = GetConjunction(Conjunction);
                // Callers give the conjunction after a clause, or only before the next one
                // (None, then And): a clause that follows one without a conjunction is ANDed to it.
                if (m_Clause.Trim() != "" && !s_TrailingConjunction.IsMatch(m_Clause) && !m_Clause.TrimEnd().EndsWith("("))
                {
                    m_Clause = m_Clause + " AND";
                    m_ClauseForCache = m_ClauseForCache + " AND";
                }
                m_Clause = m_Clause + " " + sSql + sConjunction;
                m_ClauseForCache = m_ClauseForCache + " " + sCache + sConjunction;
                return null;
            }
            catch (Exception ex)
            {
                return NewError(OMErrorCodes.QueryBuilderFailed, "AddClause failed", ex, FieldName);
            }
        }

        public override OMError AddBracket(string Bracket)
        {
            m_Clause = JoinBracket(m_Clause ?? "", Bracket);
            m_ClauseForCache = JoinBracket(m_ClauseForCache ?? "", Bracket);
            return null;
        }

        /// <summary>
        /// Callers give the conjunction after a clause: the one given with the last clause inside
        /// a bracket joins the bracket to what follows, and a "(" after a clause without one is
        /// ANDed to it, as AddClause does.
        /// </summary>
        private static string JoinBracket(string Clause, string Bracket)
        {
            Match objConjunction = s_TrailingConjunction.Match(Clause);
            if (Bracket.Trim() == ")" && objConjunction.Success)
            {
                return Clause.Substring(0, objConjunction.Index) + " " + Bracket + objConjunction.Value;
            }
            if (Bracket.Trim() == "(" && Clause.Trim() != "" && !objConjunction.Success && !Clause.TrimEnd().EndsWith("("))
            {
                return Clause + " AND " + Bracket;
            }
            return Clause + " " + Bracket;
        }

        public override OMError AddConjuction(OMConjunction Conjunction)
        {
            m_Clause = (m_Clause ?? "") + GetConjunction(Conjunction);
            m_ClauseForCache = (m_ClauseForCache ?? "") + GetConjunction(Conjunction);
            return null;
        }

        public override OMError AddSortClause(string FieldName, string TableName, string SortOrder)
        {
            return AddSortClause(FieldName, TableName, SortOrder, null);
        }

        public override OMError AddSortClause(string FieldName, string TableName, string SortOrder, string TableAlias)
        {
            string sField = String.IsNullOrEmpty(TableAlias) ? ChangeFieldNameIncaseItIsReserved(FieldName) : TableAlias + "." + ChangeFieldNameIncaseItIsReserved(FieldName);
            string sOrder = String.IsNullOrEmpty(SortOrder) ? "ASC" : SortOrder.ToUpper();
            m_SortClause = String.IsNullOrEmpty(m_SortClause) ? sField + " " + sOrder : m_SortClause + ", " + sField + " " + sOrder;
            m_SortClauseForCache = String.IsNullOrEmpty(m_SortClauseForCache) ? FieldName.ToUpper() + " " + sOrder : m_SortClauseForCache + ", " + FieldName.ToUpper() + " " + sOrder;
            return null;
        }

        public override string GetClauseForDataTables()
        {
            return m_ClauseForCache ?? "";
        }

        #endregion

        #region Records

        public override OMError CreateRecord(string TableName, string InputXML)
        {
            string sQuery = null;
            OMError objError = PrepareInsertQuery(TableName, InputXML, out sQuery);
            if (objError != null)
            {
                return objError;
            }
            return Execute(sQuery) ?? SaveXMLFields(TableName, InputXML);
        }

        public override OMError ReadRecord(string ObjectTypeName, string TableName, string FieldListXML, ref string OutputXML)
        {
            return Read(ObjectTypeName, TableName, FieldListXML, true, ref OutputXML);
        }

        public override OMError ReadAllRecord(string ObjectTypeName, string TableName, string FieldListXML, ref string OutputXML)
        {
            return Read(ObjectTypeName, TableName, FieldListXML, false, ref OutputXML);
        }

        public override OMError UpdateRecord(string TableName, string InputXML)
        {
            try
            {
                Dictionary<string, string> objColumns = GetColumnTypes(TableName);
                XmlDocument objDoc = new XmlDocument();
                objDoc.XmlResolver = null;
                objDoc.LoadXml(InputXML);
                List<string> lstSet = new List<string>();
                foreach (XmlNode objNode in objDoc.DocumentElement.ChildNodes)
                {
                    if (!IsColumnNode(objNode, objColumns))
                    {
                        continue;
                    }
                    lstSet.Add(ChangeFieldNameIncaseItIsReserved(objNode.Name) + " = " + NewParameter(GetColumnValue(objNode, objColumns)));
                }
                string sWhere = TakeWhereClause();
                if (lstSet.Count == 0)
                {
                    return SaveXMLFields(TableName, InputXML);
                }
                return Execute("UPDATE " + TableName + " SET " + String.Join(", ", lstSet.ToArray()) + sWhere) ?? SaveXMLFields(TableName, InputXML);
            }
            catch (Exception ex)
            {
                ClearClauses();
                return NewError(OMErrorCodes.RecordUpdationFailed, "Record Updation Failed", ex, InputXML);
            }
        }

        /// <summary>
        /// Batch update (BatchUpdateInputParam): the fields of InputXML are written to every record
        /// that the FILTERLIST selects, filtered as a search filters its target. With the access
        /// check, records the user (or a group of the user, or everyone: 500) may not write, as
        /// Authorization.IsAccessValid rules, are left and listed in AccessDeniedIDCollection; if
        /// partial access is not allowed, any such record leaves every record unchanged.
        /// </summary>
        public override OMError UpdateRecords<TInputParam, TOutputParam>(TInputParam InputParam, ref TOutputParam OutputParam)
        {
            BatchUpdateInputParam objInput = (BatchUpdateInputParam)(object)InputParam;
            BatchUpdateOutputParam objOutput = new BatchUpdateOutputParam();
            OutputParam = (TOutputParam)(object)objOutput;
            try
            {
                XmlDocument objDoc = new XmlDocument();
                objDoc.XmlResolver = null;
                objDoc.LoadXml(objInput.FilterListXML);
                Common.HierarchyObject objTarget = new Common.HierarchyObject();
                XmlNode objCombination = objDoc.SelectSingleNode("FILTERLIST/FILTERCOMBINATION");
                objTarget.m_FilterCombination = objCombination == null ? null : objCombination.InnerText;
                foreach (XmlNode objNode in objDoc.SelectNodes("FILTERLIST/FILTER"))
                {
                    Common.FilterCollection objFilter = new Common.FilterCollection();
                    objFilter.m_FilterID = objNode.SelectSingleNode("FILTERID") == null ? 0 : Convert.ToInt32(objNode.SelectSingleNode("FILTERID").InnerText);
                    objFilter.m_FieldName = objNode.SelectSingleNode("EXPRESSION").InnerText;
                    objFilter.m_Operator = objNode.SelectSingleNode("OPERATOR").InnerText;
                    objFilter.m_FieldValue = objNode.SelectSingleNode("EXPRESSIONVALUE").InnerText;
                    objFilter.m_XMLNode = objNode.SelectSingleNode("EXPRESSIONVALUE/VALUE") == null ? null : objNode;
                    objFilter.m_IsCaseSensitive = objNode.SelectSingleNode("ISCASESENSITIVE") != null && Convert.ToBoolean(objNode.SelectSingleNode("ISCASESENSITIVE").InnerText);
                    objTarget.FilterCollectionList.Add(objFilter);
                }
                Common.NSearchCommon objSearch = new Common.NSearchCommon(0, null, TenantName);
                objSearch.HierarchyObjectList = new List<Common.HierarchyObject>();
                string sWhere = SearchFilters(objSearch, objTarget, "t");
                sWhere = sWhere == "" ? "TRUE" : sWhere;
                string sKey = "t." + objInput.PrimaryKeyName;
                if (objInput.AccessCheckRequired)
                {
                    List<string> lstAccessors = new List<string> { NewParameter(objInput.UserID), NewParameter("500") };
                    foreach (string sGroup in SplitList(objInput.GroupIDs ?? ""))
                    {
                        if (sGroup.Trim() != "")
                        {
                            lstAccessors.Add(NewParameter(sGroup.Trim()));
                        }
                    }
                    string sAuthorization = "SELECT 1 FROM ALOM_AUTHORIZATION a WHERE a.OBJECTID = " + sKey + " AND a.ACCESSORID IN (" + String.Join(",", lstAccessors.ToArray()) + ") AND ";
                    string sWritable = "(EXISTS (" + sAuthorization + "a.PRIVILEGENAME NOT IN ('NOACCESS', 'DENY') AND a.PRIVILEGEVALUE <= " + NewParameter(((int)OMPrivileges.WRITE).ToString())
                        + ") AND NOT EXISTS (" + sAuthorization + "a.PRIVILEGENAME = 'DENY'))";
                    ArrayList lstDenied = new ArrayList();
                    OMError objError = ExecuteQuery("SELECT " + sKey + " FROM " + objInput.TableName + " t WHERE (" + sWhere + ") AND NOT " + sWritable, ref lstDenied);
                    if (objError != null)
                    {
                        return objError;
                    }
                    foreach (object objID in lstDenied)
                    {
                        objOutput.AccessDeniedIDCollection.Add(Convert.ToString(objID));
                    }
                    if (lstDenied.Count > 0 && objInput.AllowPartialAccess == 0)
                    {
                        return null;
                    }
                    sWhere = "(" + sWhere + ") AND " + sWritable;
                }
                Dictionary<string, string> objColumns = GetColumnTypes(objInput.TableName);
                objDoc.LoadXml(objInput.InputXML);
                List<string> lstSet = new List<string>();
                foreach (XmlNode objNode in objDoc.DocumentElement.ChildNodes)
                {
                    if (IsColumnNode(objNode, objColumns))
                    {
                        lstSet.Add(ChangeFieldNameIncaseItIsReserved(objNode.Name) + " = " + NewParameter(GetColumnValue(objNode, objColumns)));
                    }
                }
                return lstSet.Count == 0 ? null : Execute("UPDATE " + objInput.TableName + " t SET " + String.Join(", ", lstSet.ToArray()) + " WHERE " + sWhere);
            }
            catch (Exception ex)
            {
                return NewError(OMErrorCodes.RecordUpdationFailed, "Batch Update Failed", ex, objInput.InputXML);
            }
        }

        public override OMError DeleteRecord(string TableName)
        {
            string sQuery = null;
            OMError objError = PrepareDeleteQuery(TableName, ref sQuery);
            if (objError != null)
            {
                return objError;
            }
            return Execute(sQuery);
        }

        public override OMError DoesRecordExist(string TableName, ref bool RecordExists)
        {
            try
            {
                string sQuery = "SELECT 1 FROM " + TableName + TakeWhereClause() + " LIMIT 1";
                RecordExists = false;
                using (NpgsqlCommand objCommand = CreateCommand(sQuery))
                {
                    object objResult = RunStatement(objCommand, c => c.ExecuteScalar());
                    RecordExists = objResult != null && objResult != DBNull.Value;
                }
                return null;
            }
            catch (Exception ex)
            {
                return NewError(OMErrorCodes.RecordReadFailed, "Record Read Failed", ex, TableName);
            }
        }

        public override OMError ReadFromCache(bool CaseSensitive, string TableName, string ObjectTypeName, string FieldListXML, out string OutputXML)
        {
            OutputXML = null;
            try
            {
                string sKey = (TenantName + "_" + TableName).ToUpper();
                DataTable objTable = CacheManager.GetCacheItem(sKey) as DataTable;
                if (objTable == null)
                {
                    string sRead = null;
                    OMError objError = ReadAllRecord(ObjectTypeName, TableName, FieldListXML, ref sRead);
                    OutputXML = sRead;
                    return objError;
                }
                objTable.CaseSensitive = CaseSensitive;
                DataRow[] arrRows = objTable.Select(s_TrailingConjunction.Replace(m_ClauseForCache ?? "", ""), m_SortClauseForCache ?? "");
                ClearClauses();
                List<string> lstFields = GetFieldList(FieldListXML);
                StringBuilder sbOutput = new StringBuilder();
                foreach (DataRow objRow in arrRows)
                {
                    sbOutput.Append("<" + ObjectTypeName.ToUpper() + ">");
                    foreach (DataColumn objColumn in objTable.Columns)
                    {
                        if (lstFields.Count == 0 || lstFields.Contains(objColumn.ColumnName))
                        {
                            AppendElement(sbOutput, objColumn.ColumnName, objRow[objColumn]);
                        }
                    }
                    sbOutput.Append("</" + ObjectTypeName.ToUpper() + ">");
                }
                OutputXML = arrRows.Length == 0 ? "" : "<" + ObjectTypeName.ToUpper() + "COLLECTION>" + sbOutput + "</" + ObjectTypeName.ToUpper() + "COLLECTION>";
                return null;
            }
            catch (Exception ex)
            {
                ClearClauses();
                return NewError(OMErrorCodes.RecordReadFailed, "Record Read Failed", ex, TableName);
            }
        }

        public override void RemoveFromCache(string TableName)
        {
            CacheManager.RemoveCacheItem((TenantName + "_" + TableName).ToUpper());
            m_ColumnTypes.Remove(TableName.ToUpper());
        }

        public override OMError ReadTypeDetails(string ObjectType, string ObjectTypeName, ref XmlNode TypeNode)
        {
            string sTypeTable = ObjectType.ToUpper() == "FACET" ? "ALOM_FACETTYPE" : "ALOM_ENTITYTYPE";
            string sTypeElement = ObjectType.ToUpper() == "FACET" ? "FACETTYPE" : "ENTITYTYPE";
            string sOutput = null;
            ClearClauses();
            OMError objError = AddClause(sTypeElement + "NAME", OMFieldDataType.String, OMOperator.EQUAL, ObjectTypeName, OMConjunction.NONE);
            if (objError == null)
            {
                objError = ReadRecord(sTypeElement, sTypeTable, null, ref sOutput);
            }
            if (objError != null)
            {
                return objError;
            }
            if (String.IsNullOrEmpty(sOutput))
            {
                return new OMError(OMErrorCodes.TypeNotFound, "Type Not Found", OMErrorObjectType.ObjectType, ObjectTypeName, OMErrorType.User);
            }
            XmlDocument objDoc = new XmlDocument();
            objDoc.LoadXml(sOutput);
            TypeNode = objDoc.DocumentElement;
            return null;
        }

        public override OMError GetObjectTypeSchemaDetails(string TableName, out string PrimaryKeyName, out ulong TypeId, out string EntityTypeName, out string Utilities, out Hashtable FieldInformation)
        {
            PrimaryKeyName = null;
            TypeId = 0;
            EntityTypeName = null;
            Utilities = null;
            FieldInformation = new Hashtable();
            string sOutput = null;
            ClearClauses();
            OMError objError = AddClause("TABLENAME", OMFieldDataType.String, OMOperator.EQUAL, TableName, OMConjunction.NONE);
            if (objError == null)
            {
                objError = ReadRecord("ENTITYTYPE", "ALOM_ENTITYTYPE", null, ref sOutput);
            }
            if (objError != null)
            {
                return objError;
            }
            if (String.IsNullOrEmpty(sOutput))
            {
                return new OMError(OMErrorCodes.TypeNotFound, "Type Not Found", OMErrorObjectType.ObjectType, TableName, OMErrorType.User);
            }
            XmlDocument objDoc = new XmlDocument();
            objDoc.LoadXml(sOutput);
            PrimaryKeyName = objDoc.SelectSingleNode("ENTITYTYPE/PRIMARYKEY").InnerText;
            TypeId = Convert.ToUInt64(objDoc.SelectSingleNode("ENTITYTYPE/ENTITYTYPEID").InnerText);
            EntityTypeName = objDoc.SelectSingleNode("ENTITYTYPE/ENTITYTYPENAME").InnerText;
            XmlNode objUtilities = objDoc.SelectSingleNode("ENTITYTYPE/UTILITIES");
            Utilities = objUtilities == null ? null : objUtilities.InnerText;

            objError = AddClause("OBJECTTYPEID", OMFieldDataType.BIG_INT, OMOperator.EQUAL, TypeId.ToString(), OMConjunction.NONE);
            if (objError == null)
            {
                objError = ReadAllRecord("FIELD", "ALOM_SCHEMA", null, ref sOutput);
            }
            if (objError != null)
            {
                return objError;
            }
            if (!String.IsNullOrEmpty(sOutput))
            {
                objDoc.LoadXml(sOutput);
                foreach (XmlNode objField in objDoc.SelectNodes("FIELDCOLLECTION/FIELD"))
                {
                    FieldInformation objInfo = new FieldInformation();
                    objInfo.FieldType = objField.SelectSingleNode("FIELDTYPE") == null ? null : objField.SelectSingleNode("FIELDTYPE").InnerText;
                    objInfo.FieldSize = objField.SelectSingleNode("FIELDSIZE") == null ? null : objField.SelectSingleNode("FIELDSIZE").InnerText;
                    FieldInformation[objField.SelectSingleNode("FIELDNAME").InnerText] = objInfo;
                }
            }
            return null;
        }

        #endregion

        #region Deferred queries

        public override OMError ExecuteDeferredQueries()
        {
            // Creates and deletes are written straight away by CreateRecord and DeleteRecord, so
            // the deferred tables only have to be emptied here.
            return obj_DeferredQueryData.PerformCleanup();
        }

        public override string DisposeDeferredQueryDataTablesIfAny()
        {
            OMError objError = obj_DeferredQueryData.DisposeDataTables();
            return objError == null ? null : objError.Serialize();
        }

        public override void AddInstanceIdToDeletedInstanceDictionary(ulong InstanceID, string ObjectType)
        {
            string sKey = (ObjectType ?? "").ToUpper();
            if (!m_DeletedInstances.ContainsKey(sKey))
            {
                m_DeletedInstances[sKey] = new List<ulong>();
            }
            m_DeletedInstances[sKey].Add(InstanceID);
        }

        public override bool IsInstanceAlreadyDeleted(ulong InstanceID, string ObjectType)
        {
            List<ulong> lstIDs;
            return m_DeletedInstances.TryGetValue((ObjectType ?? "").ToUpper(), out lstIDs) && lstIDs.Contains(InstanceID);
        }

        #endregion

        #region Statements

        public override OMError Execute(string Query)
        {
            long lRows;
            return Execute(Query, out lRows);
        }

        public override OMError Execute(string Query, out long RowsAffected)
        {
            RowsAffected = 0;
            try
            {
                using (NpgsqlCommand objCommand = CreateCommand(Query))
                {
                    RowsAffected = RunStatement(objCommand, c => (object)c.ExecuteNonQuery()) is int iRows ? iRows : 0;
                }
                if (Regex.IsMatch(Query, @"\b(CREATE|ALTER|DROP)\s+TABLE\b", RegexOptions.IgnoreCase))
                {
                    m_ColumnTypes.Clear();
                }
                return null;
            }
            catch (Exception ex)
            {
                return NewError(OMErrorCodes.ExecError, "Query Execution Failed", ex, Query);
            }
        }

        public override OMError ExecuteQuery(string Query, ref ArrayList Values)
        {
            try
            {
                if (Values == null)
                {
                    Values = new ArrayList();
                }
                ArrayList lstValues = Values;
                using (NpgsqlCommand objCommand = CreateCommand(Query))
                {
                    RunStatement(objCommand, c =>
                    {
                        using (NpgsqlDataReader objReader = c.ExecuteReader())
                        {
                            while (objReader.Read())
                            {
                                lstValues.Add(objReader.GetValue(0));
                            }
                        }
                        return null;
                    });
                }
                return null;
            }
            catch (Exception ex)
            {
                return NewError(OMErrorCodes.ExecError, "Query Execution Failed", ex, Query);
            }
        }

        public override OMError ExecuteQuery(string Query, string ObjectTypeName, ref string OutputXML)
        {
            try
            {
                OutputXML = RunSelect(Query, ObjectTypeName, null, false);
                return null;
            }
            catch (Exception ex)
            {
                return NewError(OMErrorCodes.ExecError, "Query Execution Failed", ex, Query);
            }
        }

        public override OMError RetrieveResult(string Query)
        {
            try
            {
                if (DataReaderObj != null && !DataReaderObj.IsClosed)
                {
                    DataReaderObj.Close();
                }
                NpgsqlCommand objCommand = CreateCommand(Query);
                DataReaderObj = objCommand.ExecuteReader();
                return null;
            }
            catch (Exception ex)
            {
                return NewError(OMErrorCodes.ExecError, "Query Execution Failed", ex, Query);
            }
        }

        public override OMError PrepareInsertQuery(string TableName, string InputXML, out string Query)
        {
            Query = null;
            try
            {
                Dictionary<string, string> objColumns = GetColumnTypes(TableName);
                XmlDocument objDoc = new XmlDocument();
                objDoc.XmlResolver = null;
                objDoc.LoadXml(InputXML);
                List<string> lstColumns = new List<string>();
                List<string> lstValues = new List<string>();
                foreach (XmlNode objNode in objDoc.DocumentElement.ChildNodes)
                {
                    if (!IsColumnNode(objNode, objColumns) || lstColumns.Contains(ChangeFieldNameIncaseItIsReserved(objNode.Name)))
                    {
                        continue;
                    }
                    lstColumns.Add(ChangeFieldNameIncaseItIsReserved(objNode.Name));
                    lstValues.Add(NewParameter(GetColumnValue(objNode, objColumns)));
                }
                Query = "INSERT INTO " + TableName + " (" + String.Join(", ", lstColumns.ToArray()) + ") VALUES (" + String.Join(", ", lstValues.ToArray()) + ");";
                return null;
            }
            catch (Exception ex)
            {
                return NewError(OMErrorCodes.RecordCreationFailed, "Record Creation Failed", ex, InputXML);
            }
        }

        public override OMError PrepareDeleteQuery(string TableName, ref string Query)
        {
            try
            {
                Query = "DELETE FROM " + TableName + TakeWhereClause() + ";";
                return null;
            }
            catch (Exception ex)
            {
                return NewError(OMErrorCodes.RecordDeletionFailed, "Record Deletion Failed", ex, TableName);
            }
        }

        public override OMError PrepareCreateTableQuery(string TypeXML, out string Query)
        {
            Query = null;
            try
            {
                XmlDocument objDoc = new XmlDocument();
                objDoc.XmlResolver = null;
                objDoc.LoadXml(TypeXML);
                XmlNode objType = objDoc.SelectSingleNode("//TYPE") ?? objDoc.DocumentElement;
                string sTableName = objType.SelectSingleNode("TABLENAME").InnerText;
                XmlNode objPrimaryKey = objType.SelectSingleNode("PRIMARYKEY");
                List<string> lstColumns = new List<string>();
                List<string> lstNames = new List<string>();
                if (objPrimaryKey != null && objPrimaryKey.InnerText != "")
                {
                    lstColumns.Add(ChangeFieldNameIncaseItIsReserved(objPrimaryKey.InnerText) + " BIGINT NOT NULL PRIMARY KEY");
                    lstNames.Add(objPrimaryKey.InnerText.ToUpper());
                }
                foreach (XmlNode objField in objType.SelectNodes("FIELDCOLLECTION/FIELD"))
                {
                    string sName = objField.SelectSingleNode("FIELDNAME").InnerText;
                    if (lstNames.Contains(sName.ToUpper()))
                    {
                        continue;
                    }
                    lstNames.Add(sName.ToUpper());
                    lstColumns.Add(GetColumnDefinition(objField));
                }
                Query = "CREATE TABLE " + sTableName + " (" + String.Join(", ", lstColumns.ToArray()) + ");";
                return null;
            }
            catch (Exception ex)
            {
                return NewError(OMErrorCodes.TableCreationFailed, "Table Creation Failed", ex, TypeXML);
            }
        }

        public override OMError UpdateTable(string TypeXML)
        {
            try
            {
                XmlDocument objDoc = new XmlDocument();
                objDoc.XmlResolver = null;
                objDoc.LoadXml(TypeXML);
                XmlNode objType = objDoc.DocumentElement;
                string sTableName = objType.SelectSingleNode("//TABLENAME").InnerText;
                StringBuilder sbQuery = new StringBuilder();
                foreach (XmlNode objField in objType.SelectNodes("//FIELDCOLLECTION/FIELD"))
                {
                    XmlAttribute objOperation = objField.Attributes["OperationType"];
                    string sOperation = objOperation == null ? "" : objOperation.Value.ToUpper();
                    string sName = ChangeFieldNameIncaseItIsReserved(objField.SelectSingleNode("FIELDNAME").InnerText);
                    if (sOperation == "ADD" || sOperation == "NEW" || sOperation == "INSERT" || sOperation == "CREATE")
                    {
                        sbQuery.Append("ALTER TABLE " + sTableName + " ADD COLUMN " + GetColumnDefinition(objField) + ";");
                    }
                    else if (sOperation == "DELETE" || sOperation == "REMOVE" || sOperation == "DROP")
                    {
                        sbQuery.Append("ALTER TABLE " + sTableName + " DROP COLUMN " + sName + ";");
                    }
                    else if (sOperation == "UPDATE" || sOperation == "MODIFY")
                    {
                        sbQuery.Append("ALTER TABLE " + sTableName + " ALTER COLUMN " + sName + " TYPE " + GetColumnDefinition(objField).Substring(sName.Length + 1) + ";");
                    }
                }
                if (sbQuery.Length == 0)
                {
                    return null;
                }
                return Execute(sbQuery.ToString());
            }
            catch (Exception ex)
            {
                return NewError(OMErrorCodes.TableUpdationFailed, "Table Updation Failed", ex, TypeXML);
            }
        }

        public override OMError DropTable(string TableName)
        {
            return Execute("DROP TABLE IF EXISTS " + TableName + ";");
        }

        public override OMError Replace(string NewValue, string OldValue, string TableNames)
        {
            // Replaces a whole field value in every text column of the named tables
            // (comma-separated).
            StringBuilder sbQuery = new StringBuilder();
            foreach (string sTable in TableNames.Split(','))
            {
                if (sTable.Trim() == "")
                {
                    continue;
                }
                foreach (KeyValuePair<string, string> objColumn in GetColumnTypes(sTable.Trim()))
                {
                    if (objColumn.Value.Contains("char") || objColumn.Value == "text")
                    {
                        sbQuery.AppendFormat("UPDATE {0} SET {1} = {2} WHERE {1} = {3};", sTable.Trim(), objColumn.Key, NewParameter(NewValue), NewParameter(OldValue));
                    }
                }
            }
            return sbQuery.Length == 0 ? null : Execute(sbQuery.ToString());
        }

        public override OMError PrepareODSPopulationStoredProcedures(string ODSObjectTypeName, string MetaDataXML, string MOMMetaDataXML, string RelationshipsInfoForMOMObjectsXML, string RelationshipsInfoForODSObjectXML, out string CreateStoredProcedureXML, out string CreateStoredProcedureRelXML)
        {
            CreateStoredProcedureXML = null;
            CreateStoredProcedureRelXML = null;
            return NotSupported("PrepareODSPopulationStoredProcedures");
        }

        public override OMError PrepareQueryToDropODSStoredProcedures(string MetaDataXML, out string DeleteStoredProcedureXML, out string DeleteStoredProcedureRelXML)
        {
            DeleteStoredProcedureXML = null;
            DeleteStoredProcedureRelXML = null;
            return NotSupported("PrepareQueryToDropODSStoredProcedures");
        }

        public override string GetDataTypesAndTheirSizes()
        {
            return "<DATATYPES><STRING>255</STRING><TEXT>4000</TEXT><ENGLISH_TEXT>4000</ENGLISH_TEXT><XML>0</XML><FILE>255</FILE>"
                + "<INTEGER>0</INTEGER><BIGINT>0</BIGINT><BOOLEAN>0</BOOLEAN><DATETIME>0</DATETIME><DECIMAL>18</DECIMAL>"
                + "<FLOAT>0</FLOAT><CURRENCY>18</CURRENCY></DATATYPES>";
        }

        #endregion

        #region Search

        /// <summary>
        /// One statement that gives the whole search result as XML, built with PostgreSQL's XML
        /// functions: &lt;TYPECOLLECTION&gt;&lt;TYPE&gt;fields, then per related object
        /// &lt;RELATIONSHIPNAME&gt;&lt;RELATEDTYPE&gt;...&lt;/RELATEDTYPE&gt;&lt;/RELATIONSHIPNAME&gt;&lt;/TYPE&gt;...,
        /// and for FILE fields &lt;FILESYSTEM&gt;&lt;FILE&gt;...&lt;/FILE&gt;&lt;/FILESYSTEM&gt;; no row gives
        /// the empty &lt;TYPECOLLECTION/&gt;.
        /// The target rows are filtered by the filters (joined as SearchFilters says) and, when
        /// authorization is required, by an ALOM_AUTHORIZATION record that gives the user, one
        /// of the user's groups or everyone the requested privilege.
        /// </summary>
        public override OMError PrepareDynamicSQL<TSearchCommon>(ref TSearchCommon NSearchCommonObj, ref StringBuilder DynamicSQL, ref List<string> DynamicSQLs, ref List<string> StatementValuePlaceholders)
        {
            try
            {
                Common.NSearchCommon objSearch = (Common.NSearchCommon)(object)NSearchCommonObj;
                Common.HierarchyObject objTarget = objSearch.HierarchyObjectList.Find(h => h.m_ParentID == 0);
                string sFrom = objTarget.m_TableName + " t" + objTarget.m_TagID + SearchWhere(objSearch, objTarget);
                if (objTarget.m_MaxResultSize > 0)
                {
                    // The first rows of those the filters keep.
                    sFrom = "(SELECT * FROM " + sFrom + SearchOrder(objTarget) + " LIMIT " + objTarget.m_MaxResultSize + ") t" + objTarget.m_TagID;
                }
                DynamicSQL = new StringBuilder();
                DynamicSQL.AppendFormat("{0}SELECT XMLSERIALIZE(CONTENT XMLELEMENT(NAME \"{1}\", XMLAGG({2}{3})) AS TEXT) FROM {4}",
                    XmlSearchMarker, objTarget.m_CollectionName, SearchElement(objSearch, objTarget), SearchOrder(objTarget), sFrom);
                return null;
            }
            catch (Exception ex)
            {
                return NewError(OMErrorCodes.SearchError, "PrepareDynamicSQL failed", ex, null);
            }
        }

        /// <summary>" WHERE ..." of the target rows of a search: its filters and authorization.</summary>
        private string SearchWhere(Common.NSearchCommon Search, Common.HierarchyObject Target)
        {
            StringBuilder sbWhere = new StringBuilder();
            string sFilters = SearchFilters(Search, Target, "t" + Target.m_TagID);
            if (sFilters != "")
            {
                sbWhere.Append(" WHERE (" + sFilters + ")");
            }
            if (Search.IsAuthorizationRequired)
            {
                List<string> lstAccessors = new List<string> { NewParameter(Search.UserID.ToString()) };
                foreach (string sGroup in SplitList(Search.GroupIDList ?? ""))
                {
                    if (sGroup.Trim() != "")
                    {
                        lstAccessors.Add(NewParameter(sGroup.Trim()));
                    }
                }
                sbWhere.Append(sbWhere.Length == 0 ? " WHERE " : " AND ");
                sbWhere.AppendFormat("t{0}.{1} IN (SELECT OBJECTID FROM ALOM_AUTHORIZATION WHERE PRIVILEGENAME = {2} AND PRIVILEGEVALUE > 0 AND (ACCESSORTYPE = 'EVERYONE' OR ACCESSORID IN ({3})))",
                    Target.m_TagID, Target.m_PrimaryKeyName, NewParameter(String.IsNullOrEmpty(Target.m_PrivilegeLevel) ? "READ" : Target.m_PrivilegeLevel), String.Join(",", lstAccessors.ToArray()));
            }
            return sbWhere.ToString();
        }

        private const string XmlSearchMarker = "/*XMLSEARCH*/ ";

        /// <summary>XMLELEMENT of one row of Object (alias tTAGID), with its related objects nested.</summary>
        private string SearchElement(Common.NSearchCommon Search, Common.HierarchyObject Object)
        {
            string sAlias = "t" + Object.m_TagID;
            List<string> lstFields = new List<string>();
            foreach (Common.FieldCollection objField in Object.FieldCollectionList)
            {
                if (!objField.m_IsHidden)
                {
                    string sColumn = sAlias + "." + ChangeFieldNameIncaseItIsReserved(objField.m_FieldName);
                    // A date reads back in parts, as AppendElement writes it.
                    if (String.Equals(objField.m_FieldDataType, "DATETIME", StringComparison.OrdinalIgnoreCase))
                    {
                        sColumn = String.Format("CASE WHEN {0} IS NOT NULL THEN XMLCONCAT(XMLELEMENT(NAME \"DAY\", EXTRACT(DAY FROM {0})::INT), XMLELEMENT(NAME \"MONTH\", EXTRACT(MONTH FROM {0})::INT), "
                            + "XMLELEMENT(NAME \"YEAR\", EXTRACT(YEAR FROM {0})::INT), CASE WHEN {0}::TIME <> '00:00' THEN XMLCONCAT(XMLELEMENT(NAME \"HOUR\", EXTRACT(HOUR FROM {0})::INT), "
                            + "XMLELEMENT(NAME \"MINUTE\", EXTRACT(MINUTE FROM {0})::INT), XMLELEMENT(NAME \"SECOND\", EXTRACT(SECOND FROM {0})::INT)) END) END", "CAST(" + sColumn + " AS TIMESTAMP)");
                    }
                    lstFields.Add(sColumn + " AS \"" + (String.IsNullOrEmpty(objField.m_Alias) ? objField.m_FieldName : objField.m_Alias).ToUpper() + "\"");
                }
            }
            if (lstFields.Count == 0)
            {
                lstFields.Add(sAlias + "." + Object.m_PrimaryKeyName + " AS \"" + Object.m_PrimaryKeyName.ToUpper() + "\"");
            }
            StringBuilder sbElement = new StringBuilder();
            sbElement.AppendFormat("XMLELEMENT(NAME \"{0}\", XMLFOREST({1})", Object.m_ObjectTypeName, String.Join(", ", lstFields.ToArray()));
            foreach (Common.HierarchyObject objChild in Search.HierarchyObjectList.FindAll(h => h.m_ParentID == Object.m_TagID && h.m_TagID != Object.m_TagID))
            {
                if (objChild.m_RelationshipName.StartsWith(FileSystemRelationship))
                {
                    sbElement.Append(", " + FileSystemElement(Search, Object, sAlias));
                    continue;
                }
                string sChild = "t" + objChild.m_TagID;
                string sJoin = RelatedJoin(Object, sAlias, objChild, sChild);
                string sFilters = SearchFilters(Search, objChild, sChild);
                sbElement.AppendFormat(", (SELECT CASE WHEN COUNT(*) > 0 THEN XMLELEMENT(NAME \"{0}\", XMLAGG({1}{2})) END FROM {3} {4} {5}{6})",
                    objChild.m_CollectionName, SearchElement(Search, objChild), SearchOrder(objChild), objChild.m_TableName, sChild, sJoin, sFilters == "" ? "" : " AND (" + sFilters + ")");
            }
            sbElement.Append(")");
            return sbElement.ToString();
        }

        private const string FileSystemRelationship = "AL$FILESYSTEM_AL$";

        /// <summary>
        /// &lt;FILESYSTEM&gt; of a row of Object: a &lt;FILE&gt; for each ALFS_FILE record of each of its
        /// FILE fields, with the ALFS_FILE fields that NSearch read, the FIELDNAME and the OBJECTTYPE
        /// of the object, which the file store reads.
        /// </summary>
        private string FileSystemElement(Common.NSearchCommon Search, Common.HierarchyObject Object, string Alias)
        {
            StringBuilder sbElement = new StringBuilder("XMLELEMENT(NAME \"FILESYSTEM\"");
            foreach (Common.FieldCollection objField in Object.CustomFieldCollectionList)
            {
                if (String.Equals(objField.m_FieldDataType, "FILE", StringComparison.OrdinalIgnoreCase))
                {
                    List<string> lstFields = new List<string>();
                    foreach (string sField in (Search.m_FileFields ?? new SortedList()).Keys)
                    {
                        if (sField != "FIELDNAME" && sField != "OBJECTTYPE")
                        {
                            lstFields.Add("f." + ChangeFieldNameIncaseItIsReserved(sField) + " AS \"" + sField + "\"");
                        }
                    }
                    lstFields.Add("CAST(" + NewParameter(objField.m_FieldName) + " AS TEXT) AS \"FIELDNAME\"");
                    lstFields.Add("CAST(" + NewParameter(Object.m_ObjectType) + " AS TEXT) AS \"OBJECTTYPE\"");
                    sbElement.AppendFormat(", (SELECT XMLAGG(XMLELEMENT(NAME \"FILE\", XMLFOREST({0}))) FROM ALFS_FILE f WHERE f.OBJECTID = {1}.{2} AND f.SCHEMAID = CAST({3} AS BIGINT))",
                        String.Join(", ", lstFields.ToArray()), Alias, Object.m_PrimaryKeyName, NewParameter(objField.m_SchemaID));
                }
            }
            return sbElement.Append(")").ToString();
        }

        /// <summary>"JOIN ... WHERE ..." tying the related object Child (alias ChildAlias) to a row of Object (alias Alias).</summary>
        private string RelatedJoin(Common.HierarchyObject Object, string Alias, Common.HierarchyObject Child, string ChildAlias)
        {
            if (Child.m_ObjectType != null && Child.m_ObjectType.ToUpper() == "FACET")
            {
                return String.Format("JOIN ALOM_ASSOENTITYFACET a{0} ON a{0}.FACETID = {1}.{2} WHERE a{0}.ENTITYID = {3}.{4} AND a{0}.RELATIONSHIPTYPEID = {5}",
                    ChildAlias.Substring(1), ChildAlias, Child.m_PrimaryKeyName, Alias, Object.m_PrimaryKeyName, Child.m_RelationshipTypeID);
            }
            string sOwn = Child.m_ContainerName == "CONTAINERID" ? "CONTAINERID" : "CONTAINSID";
            string sOther = sOwn == "CONTAINERID" ? "CONTAINSID" : "CONTAINERID";
            return String.Format("JOIN ALOM_ASSEMBLY a{0} ON a{0}.{1} = {2}.{3} WHERE a{0}.{4} = {5}.{6} AND a{0}.RELATIONSHIPTYPEID = {7}",
                ChildAlias.Substring(1), sOwn, ChildAlias, Child.m_PrimaryKeyName, sOther, Alias, Object.m_PrimaryKeyName, Child.m_RelationshipTypeID);
        }

        /// <summary>
        /// The filters of Object as SQL with parameters, combined by FILTERCOMBINATION; without one,
        /// filters on the same field (of the same relationship) are alternatives, as NSearch
        /// combines a multi-value filter, and filters on different fields must all hold. A filter
        /// naming a RELATIONSHIPNAME, selected or not, keeps the rows that have such a related
        /// object; a value given as VALUE/YEAR..SECOND is a date and time.
        /// </summary>
        private string SearchFilters(Common.NSearchCommon Search, Common.HierarchyObject Object, string Alias)
        {
            Dictionary<int, string> objFilters = new Dictionary<int, string>();
            Dictionary<string, List<string>> objFieldFilters = new Dictionary<string, List<string>>();
            List<string> lstFields = new List<string>();
            foreach (Common.FilterCollection objFilter in Object.FilterCollectionList)
            {
                Common.HierarchyObject objRelated = null;
                if (!String.IsNullOrEmpty(objFilter.m_RelationshipName))
                {
                    objRelated = Search.HierarchyObjectList.Find(h => h.m_ParentID == Object.m_TagID && h.m_TagID != Object.m_TagID && h.m_RelationshipName == objFilter.m_RelationshipName)
                        ?? RelatedObject(Object, objFilter);
                }
                string sRelatedAlias = objRelated == null ? null : "r" + objRelated.m_TagID + "_" + objFilters.Count;
                string sField = (sRelatedAlias ?? Alias) + "." + ChangeFieldNameIncaseItIsReserved(objFilter.m_FieldName);
                string sOperator = (objFilter.m_Operator ?? "=").Trim().ToUpper();
                switch (sOperator)
                {
                    case "EQUALS": case "EQUALTO": case "EQUAL": sOperator = "="; break;
                    case "NOTEQUALS": case "NOTEQUALTO": case "!=": sOperator = "<>"; break;
                    case "CONTAINS": sOperator = "LIKE"; break;
                    case "LESSTHAN": sOperator = "<"; break;
                    case "LESSTHANEQUALTO": sOperator = "<="; break;
                    case "GREATERTHAN": sOperator = ">"; break;
                    case "GREATERTHANEQUALTO": sOperator = ">="; break;
                    case "NOTIN": sOperator = "NOT IN"; break;
                    case "STARTSWITH": sOperator = "LIKE"; break;
                }
                XmlNode objDate = objFilter.m_XMLNode == null ? null : objFilter.m_XMLNode.SelectSingleNode("EXPRESSIONVALUE/VALUE");
                string sValue = (objFilter.m_FieldValue ?? "").Trim();
                string sLike = (objFilter.m_Operator ?? "").Trim().ToUpper();
                if (sLike == "STARTSWITH" || sLike == "CONTAINS")
                {
                    sValue = (sLike == "CONTAINS" ? "%" : "") + Regex.Replace(sValue, @"[\\%_]", @"\$0") + "%";
                }
                string sSql;
                if (sOperator == "IN" || sOperator == "NOT IN")
                {
                    List<string> lstNames = new List<string>();
                    foreach (string sItem in SplitList(sValue))
                    {
                        lstNames.Add(NewParameter(sItem));
                    }
                    sSql = sField + " " + sOperator + " (" + String.Join(",", lstNames.ToArray()) + ")";
                }
                else if (!Regex.IsMatch(sOperator, @"^(=|<>|<|>|<=|>=|LIKE|NOT LIKE)$"))
                {
                    throw new ArgumentException("Unknown search operator " + objFilter.m_Operator);
                }
                else if (objDate != null)
                {
                    sSql = sField + " " + sOperator + " CAST(" + NewParameter(DateValue(objDate)) + " AS TIMESTAMP)";
                }
                else if (!objFilter.m_IsCaseSensitive && (sOperator == "=" || sOperator == "<>" || sOperator.EndsWith("LIKE")))
                {
                    sSql = "LOWER(CAST(" + sField + " AS TEXT)) " + sOperator + " LOWER(" + NewParameter(sValue) + ")";
                }
                else
                {
                    sSql = sField + " " + sOperator + " " + NewParameter(sValue);
                }
                if (!String.IsNullOrEmpty(objFilter.m_RelationshipName))
                {
                    sSql = objRelated == null ? "FALSE" : "EXISTS (SELECT 1 FROM " + objRelated.m_TableName + " " + sRelatedAlias + " " + RelatedJoin(Object, Alias, objRelated, sRelatedAlias) + " AND " + sSql + ")";
                }
                // Filters without a FILTERID are told apart by their order.
                objFilters[objFilter.m_FilterID != 0 ? objFilter.m_FilterID : -1 - objFilters.Count] = "(" + sSql + ")";
                string sFieldKey = objFilter.m_FieldName.ToUpper() + "$AL$" + objFilter.m_RelationshipName;
                if (!objFieldFilters.ContainsKey(sFieldKey))
                {
                    objFieldFilters[sFieldKey] = new List<string>();
                    lstFields.Add(sFieldKey);
                }
                objFieldFilters[sFieldKey].Add("(" + sSql + ")");
            }
            if (objFilters.Count == 0)
            {
                return "";
            }
            if (String.IsNullOrEmpty(Object.m_FilterCombination))
            {
                return String.Join(" AND ", lstFields.ConvertAll(f => "(" + String.Join(" OR ", objFieldFilters[f].ToArray()) + ")").ToArray());
            }
            return Regex.Replace(Object.m_FilterCombination, @"\d+", m => objFilters.ContainsKey(Convert.ToInt32(m.Value)) ? objFilters[Convert.ToInt32(m.Value)] : "TRUE");
        }

        /// <summary>
        /// The related object of a filter whose relationship is not selected, from the relationship
        /// type: the other side of Object (for a relationship of a type with itself, the contained
        /// side unless the filter says BOTTOMUP, as NSearch reads HIERARCHY). Null for a
        /// relationship that does not exist, which no row then has.
        /// </summary>
        private Common.HierarchyObject RelatedObject(Common.HierarchyObject Object, Common.FilterCollection Filter)
        {
            object[] arrRelation = ReadRow("SELECT RELATIONSHIPTYPEID, CONTAINERTYPE, CONTAINERTYPEID, CONTAINSTYPE, CONTAINSTYPEID FROM ALOM_RELATIONSHIPTYPES WHERE UPPER(RELATIONSHIPNAME) = UPPER(@v0)", Filter.m_RelationshipName);
            if (arrRelation == null)
            {
                return null;
            }
            bool bContainer = Convert.ToUInt64(arrRelation[4]) == Object.m_ObjectTypeID
                && (Convert.ToUInt64(arrRelation[2]) != Object.m_ObjectTypeID || String.Equals(Filter.m_IsParent, "BOTTOMUP", StringComparison.OrdinalIgnoreCase));
            string sType = Convert.ToString(bContainer ? arrRelation[1] : arrRelation[3]).ToUpper();
            object[] arrType = ReadRow(sType == "FACET" ? "SELECT TABLENAME, PRIMARYKEY FROM ALOM_FACETTYPE WHERE FACETTYPEID = @v0" : "SELECT TABLENAME, PRIMARYKEY FROM ALOM_ENTITYTYPE WHERE ENTITYTYPEID = @v0",
                Convert.ToInt64(bContainer ? arrRelation[2] : arrRelation[4]));
            Common.HierarchyObject objRelated = new Common.HierarchyObject();
            objRelated.m_TagID = Object.m_TagID;
            objRelated.m_ObjectType = sType;
            objRelated.m_TableName = Convert.ToString(arrType[0]);
            objRelated.m_PrimaryKeyName = Convert.ToString(arrType[1]);
            objRelated.m_ContainerName = bContainer ? "CONTAINERID" : "CONTAINSID";
            objRelated.m_RelationshipTypeID = Convert.ToUInt64(arrRelation[0]);
            return objRelated;
        }

        /// <summary>" ORDER BY ..." inside XMLAGG from the sort specifications of Object.</summary>
        private string SearchOrder(Common.HierarchyObject Object)
        {
            List<string> lstOrder = new List<string>();
            foreach (Common.SortSpecification objSort in Object.SortSpecificationList)
            {
                if (String.IsNullOrEmpty(objSort.m_RelationshipName))
                {
                    lstOrder.Add("t" + Object.m_TagID + "." + ChangeFieldNameIncaseItIsReserved(objSort.m_SortFieldName) + (String.Equals(objSort.m_SortOrder, "DESC", StringComparison.OrdinalIgnoreCase) ? " DESC" : " ASC"));
                }
            }
            return lstOrder.Count == 0 ? "" : " ORDER BY " + String.Join(", ", lstOrder.ToArray());
        }

        /// <summary>
        /// The search result as one table: a row per target row and related row (related objects
        /// are left-joined), a column TYPENAME$FIELDNAME per selected field, as the ad hoc
        /// report export reads it.
        /// </summary>
        public override OMError PrepareDynamicSQL_Scalar<TSearchCommon>(ref TSearchCommon NSearchCommonObj, ref StringBuilder DynamicSQL)
        {
            try
            {
                Common.NSearchCommon objSearch = (Common.NSearchCommon)(object)NSearchCommonObj;
                Common.HierarchyObject objTarget = objSearch.HierarchyObjectList.Find(h => h.m_ParentID == 0);
                List<string> lstColumns = new List<string>();
                StringBuilder sbJoins = new StringBuilder();
                ScalarColumns(objSearch, objTarget, lstColumns, sbJoins);
                DynamicSQL = new StringBuilder();
                DynamicSQL.AppendFormat("SELECT {0} FROM {1} t{2}{3}{4}{5}", String.Join(", ", lstColumns.ToArray()), objTarget.m_TableName, objTarget.m_TagID, sbJoins, SearchWhere(objSearch, objTarget), SearchOrder(objTarget));
                return null;
            }
            catch (Exception ex)
            {
                return NewError(OMErrorCodes.SearchError, "PrepareDynamicSQL_Scalar failed", ex, null);
            }
        }

        /// <summary>The columns of Object and of its related objects, and the joins of those.</summary>
        private void ScalarColumns(Common.NSearchCommon Search, Common.HierarchyObject Object, List<string> Columns, StringBuilder Joins)
        {
            string sAlias = "t" + Object.m_TagID;
            foreach (Common.FieldCollection objField in Object.FieldCollectionList)
            {
                if (!objField.m_IsHidden)
                {
                    Columns.Add(sAlias + "." + ChangeFieldNameIncaseItIsReserved(objField.m_FieldName) + " AS \"" + (Object.m_ObjectTypeName + "$" + objField.m_FieldName).ToUpper() + "\"");
                }
            }
            foreach (Common.HierarchyObject objChild in Search.HierarchyObjectList.FindAll(h => h.m_ParentID == Object.m_TagID && h.m_TagID != Object.m_TagID && !h.m_RelationshipName.StartsWith(FileSystemRelationship)))
            {
                string sChild = "t" + objChild.m_TagID;
                string sFilters = SearchFilters(Search, objChild, sChild);
                Joins.AppendFormat(" LEFT JOIN LATERAL (SELECT {0}.* FROM {1} {0} {2}{3}) {0} ON TRUE", sChild, objChild.m_TableName, RelatedJoin(Object, sAlias, objChild, sChild), sFilters == "" ? "" : " AND (" + sFilters + ")");
                ScalarColumns(Search, objChild, Columns, Joins);
            }
        }

        public override OMError ExecuteDynamicSQL<TSearchCommon>(string DynamicSQL, string ConnectionString, TSearchCommon NSearchCommonObj, ref string OutputSearchResult)
        {
            try
            {
                if (DynamicSQL.StartsWith(XmlSearchMarker))
                {
                    // PrepareDynamicSQL's statement gives the result XML itself.
                    using (NpgsqlCommand objCommand = CreateCommand(DynamicSQL))
                    {
                        object objResult = RunStatement(objCommand, c => c.ExecuteScalar());
                        OutputSearchResult = objResult == null || objResult == DBNull.Value ? "" : objResult.ToString();
                    }
                    return null;
                }
                OutputSearchResult = RunSelectOnConnection(DynamicSQL, ConnectionString, "SEARCHRESULT");
                return null;
            }
            catch (Exception ex)
            {
                return NewError(OMErrorCodes.SearchError, "Search Failed", ex, DynamicSQL);
            }
        }

        public override OMError ExecutePagingDynamicSQL<TSearchCommon>(string DynamicSQL, string ConnectionString, TSearchCommon NSearchCommonObj, ref string OutputSearchResult)
        {
            return ExecuteDynamicSQL(DynamicSQL, ConnectionString, NSearchCommonObj, ref OutputSearchResult);
        }

        public override OMError ExecuteDynamicSQLs<TSearchCommon>(List<string> DynamicSQLs, Dictionary<string, string> ConnectionStrings, TSearchCommon NSearchCommonObj, ref List<string> OutputResults)
        {
            if (OutputResults == null)
            {
                OutputResults = new List<string>();
            }
            foreach (string sSql in DynamicSQLs)
            {
                string sConnection = ConnectionStrings != null && ConnectionStrings.ContainsKey(sSql) ? ConnectionStrings[sSql] : m_ConnectionString;
                string sResult = null;
                OMError objError = ExecuteDynamicSQL(sSql, sConnection, NSearchCommonObj, ref sResult);
                if (objError != null)
                {
                    return objError;
                }
                OutputResults.Add(sResult);
            }
            return null;
        }

        public override OMError ExecuteDynamicSQLsEx<TSearchCommon>(List<string> DynamicSQLs, Dictionary<string, string> ConnectionStrings, TSearchCommon NSearchCommonObj, ref List<string> OutputResults)
        {
            return ExecuteDynamicSQLs(DynamicSQLs, ConnectionStrings, NSearchCommonObj, ref OutputResults);
        }

        public override OMError ExecuteDynamicSQL_Scalar(string DynamicSQL, string ConnectionString, ref DataSet Result)
        {
            try
            {
                DataSet objResult = Result = new DataSet();
                using (NpgsqlCommand objCommand = CreateCommand(DynamicSQL))
                using (NpgsqlDataAdapter objAdapter = new NpgsqlDataAdapter(objCommand))
                {
                    if (String.IsNullOrEmpty(ConnectionString) || ConnectionString == m_ConnectionString)
                    {
                        RunStatement(objCommand, c => objAdapter.Fill(objResult));
                    }
                    else
                    {
                        using (objCommand.Connection = new NpgsqlConnection(ConnectionString))
                        {
                            objCommand.Transaction = null;
                            objAdapter.Fill(objResult);
                        }
                    }
                }
                return null;
            }
            catch (Exception ex)
            {
                return NewError(OMErrorCodes.SearchError, "Search Failed", ex, DynamicSQL);
            }
        }

        public override OMError SearchTargetObjectForQueryString(XmlNode ObjectTypeNode, string DummyQuery, string DummyFieldName, ref string DummyFieldSQLs)
        {
            return NotSupported("SearchTargetObjectForQueryString");
        }

        public override OMError SearchTargetObjectForQueryStringInFile(XmlNode ObjectTypeNode, string SimpleSearchString, string FileRelationships, ref string DummyFieldSQLs)
        {
            return NotSupported("SearchTargetObjectForQueryStringInFile");
        }

        public override OMError SearchSubFacetsForQueryString(XmlNode SubFacetTypeNode, string ObjectType, ulong ObjectTypeID, string DummyQuery, string DummyFieldName, string SimpleSearchString, ref string DummyFieldSQLs)
        {
            return NotSupported("SearchSubFacetsForQueryString");
        }

        public override OMError SearchSubFacetsForQueryStringInFile(XmlNode SubFacetTypeNode, ulong ObjectTypeID, string SimpleSearchString, ref string DummyFieldSQLs)
        {
            return NotSupported("SearchSubFacetsForQueryStringInFile");
        }

        #endregion

        #region Text helpers of the database dialect

        public override string ReplaceSingleQuote(string Value)
        {
            return Value == null ? null : Value.Replace("'", "''");
        }

        public override string ReplaceEscapeCharacters(string FieldValue, string Operator)
        {
            if (FieldValue == null)
            {
                return null;
            }
            if (Operator != null && Operator.ToUpper().Contains("LIKE"))
            {
                return FieldValue.Replace("\\", "\\\\").Replace("_", "\\_").Replace("[", "\\[");
            }
            return FieldValue;
        }

        public override string TruncateData(string Value, int FieldSize)
        {
            if (Value == null || FieldSize <= 0 || Value.Length <= FieldSize)
            {
                return Value;
            }
            return Value.Substring(0, FieldSize);
        }

        public override string ConvertDate(string DateValue)
        {
            DateTime dtValue;
            if (DateTime.TryParse(DateValue, out dtValue))
            {
                return "'" + dtValue.ToString("yyyy-MM-dd HH:mm:ss") + "'";
            }
            return "'" + ReplaceSingleQuote(DateValue) + "'";
        }

        public override string GetStringValue(string Value, string Operator)
        {
            if (Value == null)
            {
                return "NULL";
            }
            return "'" + ReplaceSingleQuote(Value) + "'";
        }

        public override string ChangeFieldNameIncaseItIsReserved(string FieldName)
        {
            switch ((FieldName ?? "").ToUpper())
            {
                case "USER":
                case "ORDER":
                case "GROUP":
                case "TABLE":
                case "DEFAULT":
                case "CHECK":
                case "COLUMN":
                case "DESC":
                case "ASC":
                case "FROM":
                case "SELECT":
                case "WHERE":
                case "END":
                case "LIMIT":
                case "OFFSET":
                case "ANALYSE":
                case "ANALYZE":
                case "ONLY":
                case "PRIMARY":
                case "REFERENCES":
                case "TO":
                case "WINDOW":
                    return "\"" + FieldName.ToLower() + "\"";
                default:
                    return FieldName;
            }
        }

        #endregion

        #region Helpers

        private OMError Read(string ObjectTypeName, string TableName, string FieldListXML, bool FirstRowOnly, ref string OutputXML)
        {
            string sQuery = null;
            try
            {
                List<string> lstFields = GetFieldList(FieldListXML);
                string sSelect = lstFields.Count == 0 ? "*" : String.Join(", ", lstFields.ConvertAll(f => ChangeFieldNameIncaseItIsReserved(f)).ToArray());
                string sWhere = TakeWhereClause();
                sQuery = "SELECT " + sSelect + " FROM " + TableName + sWhere;
                if (!String.IsNullOrEmpty(m_SortClause))
                {
                    sQuery = sQuery + " ORDER BY " + m_SortClause;
                }
                m_SortClause = "";
                m_SortClauseForCache = "";
                if (FirstRowOnly)
                {
                    sQuery = sQuery + " LIMIT 1";
                }
                OutputXML = RunSelect(sQuery, ObjectTypeName, null, FirstRowOnly);
                // No rows gives null (callers test the result for null, some also for "").
                if (OutputXML == "")
                {
                    OutputXML = null;
                }
                return null;
            }
            catch (Exception ex)
            {
                ClearClauses();
                return NewError(OMErrorCodes.RecordReadFailed, "Record Read Failed", ex, sQuery ?? TableName);
            }
        }

        private string RunSelect(string Query, string ObjectTypeName, string ConnectionString, bool FirstRowOnly)
        {
            StringBuilder sbOutput = new StringBuilder();
            int iRows = 0;
            string sElement = (ObjectTypeName ?? "RECORD").ToUpper();
            using (NpgsqlCommand objCommand = CreateCommand(Query))
            {
                RunStatement(objCommand, c =>
                {
                    using (NpgsqlDataReader objReader = c.ExecuteReader())
                    {
                        iRows = WriteRows(objReader, sElement, sbOutput);
                    }
                    return null;
                });
            }
            if (iRows == 0)
            {
                return "";
            }
            if (FirstRowOnly)
            {
                return sbOutput.ToString();
            }
            return "<" + sElement + "COLLECTION>" + sbOutput + "</" + sElement + "COLLECTION>";
        }

        private string RunSelectOnConnection(string Query, string ConnectionString, string ObjectTypeName)
        {
            if (String.IsNullOrEmpty(ConnectionString) || ConnectionString == m_ConnectionString)
            {
                return RunSelect(Query, ObjectTypeName, null, false);
            }
            StringBuilder sbOutput = new StringBuilder();
            int iRows;
            using (NpgsqlConnection objConnection = new NpgsqlConnection(ConnectionString))
            {
                objConnection.Open();
                using (NpgsqlCommand objCommand = new NpgsqlCommand(Query, objConnection))
                using (NpgsqlDataReader objReader = objCommand.ExecuteReader())
                {
                    iRows = WriteRows(objReader, ObjectTypeName, sbOutput);
                }
            }
            return iRows == 0 ? "" : "<" + ObjectTypeName + "COLLECTION>" + sbOutput + "</" + ObjectTypeName + "COLLECTION>";
        }

        private static int WriteRows(IDataReader Reader, string ElementName, StringBuilder Output)
        {
            int iRows = 0;
            while (Reader.Read())
            {
                iRows++;
                Output.Append("<" + ElementName + ">");
                for (int i = 0; i < Reader.FieldCount; i++)
                {
                    AppendElement(Output, Reader.GetName(i).ToUpper(), Reader.GetValue(i));
                }
                Output.Append("</" + ElementName + ">");
            }
            return iRows;
        }

        private static void AppendElement(StringBuilder Output, string Name, object Value)
        {
            string sValue;
            if (Value == null || Value == DBNull.Value)
            {
                sValue = "";
            }
            else if (Value is DateTime)
            {
                // A date reads back in the parts it is written in (DAY, MONTH, YEAR, and the time
                // when it has one), as the engines read it (e.g. the report engine's XmlToDateTime).
                DateTime dtValue = (DateTime)Value;
                Output.Append("<" + Name + "><DAY>" + dtValue.Day + "</DAY><MONTH>" + dtValue.Month + "</MONTH><YEAR>" + dtValue.Year + "</YEAR>"
                    + (dtValue.TimeOfDay == TimeSpan.Zero ? "" : "<HOUR>" + dtValue.Hour + "</HOUR><MINUTE>" + dtValue.Minute + "</MINUTE><SECOND>" + dtValue.Second + "</SECOND>") + "</" + Name + ">");
                return;
            }
            else if (Value is bool)
            {
                sValue = ((bool)Value) ? "1" : "0";
            }
            else
            {
                sValue = Convert.ToString(Value, System.Globalization.CultureInfo.InvariantCulture);
            }
            Output.Append("<" + Name + ">" + System.Security.SecurityElement.Escape(sValue) + "</" + Name + ">");
        }

        /// <summary>
        /// Command on the open connection and transaction, carrying the values of every @pN the
        /// text names.
        /// </summary>
        private NpgsqlCommand CreateCommand(string Query)
        {
            NpgsqlCommand objCommand = new NpgsqlCommand(Query, m_Connection, m_Transaction);
            List<string> lstAdded = new List<string>();
            foreach (Match objMatch in s_ParameterName.Matches(Query))
            {
                string sName = objMatch.Value.Substring(1);
                string sValue;
                if (!lstAdded.Contains(sName) && m_ParameterValues.TryGetValue(sName, out sValue))
                {
                    NpgsqlParameter objParameter = new NpgsqlParameter(sName, NpgsqlDbType.Unknown);
                    objParameter.Value = sValue == null ? (object)DBNull.Value : sValue;
                    objCommand.Parameters.Add(objParameter);
                    lstAdded.Add(sName);
                }
            }
            return objCommand;
        }

        /// <summary>The first row of a query whose values @v0, @v1, ... are given; null for no row.</summary>
        private object[] ReadRow(string Query, params object[] Values)
        {
            using (NpgsqlCommand objCommand = new NpgsqlCommand(Query, m_Connection, m_Transaction))
            {
                for (int i = 0; i < Values.Length; i++)
                {
                    objCommand.Parameters.AddWithValue("v" + i, Values[i]);
                }
                return (object[])RunStatement(objCommand, c =>
                {
                    using (NpgsqlDataReader objReader = c.ExecuteReader())
                    {
                        object[] arrValues = null;
                        if (objReader.Read())
                        {
                            arrValues = new object[objReader.FieldCount];
                            objReader.GetValues(arrValues);
                        }
                        return arrValues;
                    }
                });
            }
        }

        /// <summary>
        /// Runs one statement; inside a transaction it runs under a savepoint, so that its failure
        /// undoes only itself.
        /// </summary>
        private object RunStatement(NpgsqlCommand Command, Func<NpgsqlCommand, object> Action)
        {
            if (m_Transaction == null)
            {
                return Action(Command);
            }
            string sSavepoint = "sp" + (++m_SavepointCounter);
            m_Transaction.Save(sSavepoint);
            try
            {
                object objResult = Action(Command);
                m_Transaction.Release(sSavepoint);
                return objResult;
            }
            catch
            {
                m_Transaction.Rollback(sSavepoint);
                throw;
            }
        }

        private string NewParameter(string Value)
        {
            string sName = "p" + (++m_ParameterCounter);
            m_ParameterValues[sName] = Value;
            return "@" + sName;
        }

        /// <summary>
        /// " WHERE clause" from the collected clauses (or ""), and clears them for the next query.
        /// </summary>
        private string TakeWhereClause()
        {
            string sClause = s_TrailingConjunction.Replace(m_Clause ?? "", "").Trim();
            ClearClauses();
            return sClause == "" ? "" : " WHERE " + sClause;
        }

        private void ClearClauses()
        {
            m_Clause = "";
            m_ClauseForCache = "";
        }

        private static string GetOperator(OMOperator Operator)
        {
            switch (Operator)
            {
                case OMOperator.NOTEQUAL:
                case OMOperator.NotEqual:
                case OMOperator.NOTEQUALS:
                case OMOperator.NOTEQUALTO:
                    return "<>";
                case OMOperator.GREATERTHAN:
                    return ">";
                case OMOperator.GREATERTHANEQUALTO:
                    return ">=";
                case OMOperator.LESSTHAN:
                    return "<";
                case OMOperator.LESSTHANEQUALTO:
                    return "<=";
                case OMOperator.LIKE:
                case OMOperator.Like:
                    return "LIKE";
                case OMOperator.NOTLIKE:
                    return "NOT LIKE";
                default:
                    return "=";
            }
        }

        private static string GetConjunction(OMConjunction Conjunction)
        {
            switch (Conjunction)
            {
                case OMConjunction.AND:
                case OMConjunction.And:
                case OMConjunction.OMAnd:
                    return " AND";
                case OMConjunction.OR:
                case OMConjunction.Or:
                    return " OR";
                default:
                    return "";
            }
        }

        /// <summary>
        /// Items of an IN list such as (1,2,3) or 'A','B'; quotes around an item are removed.
        /// </summary>
        private static List<string> SplitList(string Value)
        {
            List<string> lstItems = new List<string>();
            string sList = (Value ?? "").Trim();
            if (sList.StartsWith("(") && sList.EndsWith(")"))
            {
                sList = sList.Substring(1, sList.Length - 2);
            }
            StringBuilder sbItem = new StringBuilder();
            bool bInQuote = false;
            for (int i = 0; i < sList.Length; i++)
            {
                char c = sList[i];
                if (c == '\'')
                {
                    if (bInQuote && i + 1 < sList.Length && sList[i + 1] == '\'')
                    {
                        sbItem.Append('\'');
                        i++;
                        continue;
                    }
                    bInQuote = !bInQuote;
                    continue;
                }
                if (c == ',' && !bInQuote)
                {
                    lstItems.Add(sbItem.ToString().Trim());
                    sbItem.Length = 0;
                    continue;
                }
                sbItem.Append(c);
            }
            if (sbItem.ToString().Trim() != "" || lstItems.Count > 0)
            {
                lstItems.Add(sbItem.ToString().Trim());
            }
            return lstItems;
        }

        private static string TrimQuotes(string Value)
        {
            string sValue = Value.Trim();
            if (sValue.Length >= 2 && sValue.StartsWith("'") && sValue.EndsWith("'"))
            {
                sValue = sValue.Substring(1, sValue.Length - 2).Replace("''", "'");
            }
            return sValue;
        }

        private static List<string> GetFieldList(string FieldListXML)
        {
            List<string> lstFields = new List<string>();
            if (String.IsNullOrEmpty(FieldListXML))
            {
                return lstFields;
            }
            XmlDocument objDoc = new XmlDocument();
            objDoc.XmlResolver = null;
            objDoc.LoadXml(FieldListXML);
            foreach (XmlNode objNode in objDoc.SelectNodes("//FIELDNAME"))
            {
                lstFields.Add(objNode.InnerText.ToUpper());
            }
            return lstFields;
        }

        /// <summary>
        /// XML fields (FIELDTYPE XML in ALOM_SCHEMA) are not kept in the table but in the tenant's
        /// XML repository, under the record's type (the root element) and primary key, where the
        /// search loads them from: each XML field of the record is saved there.
        /// </summary>
        private OMError SaveXMLFields(string TableName, string InputXML)
        {
            try
            {
                List<string> lstXMLFields = new List<string>();
                string sPrimaryKey = null;
                using (NpgsqlCommand objCommand = new NpgsqlCommand("SELECT FIELDNAME, FIELDTYPE, ISPRIMARYKEY FROM ALOM_SCHEMA WHERE UPPER(TABLENAME) = UPPER(@table)", m_Connection, m_Transaction))
                {
                    objCommand.Parameters.AddWithValue("table", TableName);
                    RunStatement(objCommand, c =>
                    {
                        using (NpgsqlDataReader objReader = c.ExecuteReader())
                        {
                            while (objReader.Read())
                            {
                                string sField = objReader.IsDBNull(0) ? "" : objReader.GetString(0).ToUpper();
                                if (!objReader.IsDBNull(1) && objReader.GetString(1).ToUpper() == "XML")
                                {
                                    lstXMLFields.Add(sField);
                                }
                                if (!objReader.IsDBNull(2) && objReader.GetString(2).ToUpper() == "TRUE")
                                {
                                    sPrimaryKey = sField;
                                }
                            }
                        }
                        return null;
                    });
                }
                if (lstXMLFields.Count == 0 || sPrimaryKey == null)
                {
                    return null;
                }
                XmlDocument objDoc = new XmlDocument();
                objDoc.XmlResolver = null;
                objDoc.LoadXml(InputXML);
                XmlNode objKey = objDoc.DocumentElement.SelectSingleNode(sPrimaryKey);
                if (objKey == null)
                {
                    return null;
                }
                foreach (XmlNode objNode in objDoc.DocumentElement.ChildNodes)
                {
                    if (objNode.NodeType == XmlNodeType.Element && lstXMLFields.Contains(objNode.Name.ToUpper()))
                    {
                        OMError objError = OMDataManager.XMLRepository.Save(objDoc.DocumentElement.Name, Convert.ToUInt64(objKey.InnerText), objNode.Name, objNode.InnerXml);
                        if (objError != null)
                        {
                            return objError;
                        }
                    }
                }
                return null;
            }
            catch (Exception ex)
            {
                return NewError(OMErrorCodes.RecordCreationFailed, "XML Field Saving Failed", ex, InputXML);
            }
        }

        /// <summary>
        /// Columns of a table (lower-case name to data type), read once from information_schema.
        /// </summary>
        private Dictionary<string, string> GetColumnTypes(string TableName)
        {
            Dictionary<string, string> objColumns;
            if (m_ColumnTypes.TryGetValue(TableName.ToUpper(), out objColumns))
            {
                return objColumns;
            }
            objColumns = new Dictionary<string, string>();
            using (NpgsqlCommand objCommand = new NpgsqlCommand("SELECT column_name, data_type FROM information_schema.columns WHERE table_schema = current_schema() AND table_name = @table", m_Connection, m_Transaction))
            {
                objCommand.Parameters.AddWithValue("table", TableName.ToLower());
                Dictionary<string, string> objFound = objColumns;
                RunStatement(objCommand, c =>
                {
                    using (NpgsqlDataReader objReader = c.ExecuteReader())
                    {
                        while (objReader.Read())
                        {
                            objFound[objReader.GetString(0).ToLower()] = objReader.GetString(1);
                        }
                    }
                    return null;
                });
            }
            if (objColumns.Count == 0)
            {
                throw new ApplicationException("Table " + TableName + " does not exist.");
            }
            m_ColumnTypes[TableName.ToUpper()] = objColumns;
            return objColumns;
        }

        /// <summary>
        /// A child element that holds a value (no child elements, or a date and time given as
        /// YEAR/MONTH/DAY/HOUR/MINUTE/SECOND) and names a column of the table.
        /// Input documents carry type details (FIELDCOLLECTION and the like) beside the columns.
        /// </summary>
        private static bool IsColumnNode(XmlNode Node, Dictionary<string, string> Columns)
        {
            if (Node.NodeType != XmlNodeType.Element || !Columns.ContainsKey(Node.Name.ToLower()))
            {
                return false;
            }
            if (IsDateNode(Node))
            {
                return true;
            }
            foreach (XmlNode objChild in Node.ChildNodes)
            {
                if (objChild.NodeType == XmlNodeType.Element)
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// The element's text; an empty value of a column that is not text is stored as NULL, and
        /// TRUE/FALSE go to a numeric column as 1/0.
        /// </summary>
        private static string GetColumnValue(XmlNode Node, Dictionary<string, string> Columns)
        {
            string sType = Columns[Node.Name.ToLower()];
            string sValue = IsDateNode(Node) ? DateValue(Node) : Node.InnerText;
            bool bText = sType.Contains("char") || sType == "text";
            if (!bText && sValue.Trim() == "")
            {
                return null;
            }
            if (!bText && sType != "boolean" && (sValue.ToUpper() == "TRUE" || sValue.ToUpper() == "FALSE"))
            {
                return sValue.ToUpper() == "TRUE" ? "1" : "0";
            }
            return sValue;
        }

        private static bool IsDateNode(XmlNode Node)
        {
            return Node.SelectSingleNode("YEAR") != null && Node.SelectSingleNode("MONTH") != null && Node.SelectSingleNode("DAY") != null;
        }

        /// <summary>"yyyy-MM-dd HH:mm:ss" of a date and time given as YEAR/MONTH/DAY/HOUR/MINUTE/SECOND.</summary>
        private static string DateValue(XmlNode Node)
        {
            Func<string, int, int> Part = (Name, Default) => Node.SelectSingleNode(Name) == null ? Default : Convert.ToInt32(Node.SelectSingleNode(Name).InnerText.Trim());
            return new DateTime(Part("YEAR", 1), Part("MONTH", 1), Part("DAY", 1), Part("HOUR", 0), Part("MINUTE", 0), Part("SECOND", 0)).ToString("yyyy-MM-dd HH:mm:ss");
        }

        private string GetColumnDefinition(XmlNode Field)
        {
            string sName = ChangeFieldNameIncaseItIsReserved(Field.SelectSingleNode("FIELDNAME").InnerText);
            XmlNode objType = Field.SelectSingleNode("FIELDTYPE");
            XmlNode objSize = Field.SelectSingleNode("FIELDSIZE");
            int iSize = 0;
            if (objSize != null)
            {
                Int32.TryParse(objSize.InnerText, out iSize);
            }
            string sSqlType;
            switch (objType == null ? "STRING" : objType.InnerText.ToUpper())
            {
                case "INTEGER":
                case "INT":
                    sSqlType = "INTEGER";
                    break;
                case "BIGINT":
                case "BIG_INT":
                case "LONG":
                    sSqlType = "BIGINT";
                    break;
                case "BOOLEAN":
                    sSqlType = "SMALLINT";
                    break;
                case "DATETIME":
                case "DATE":
                    sSqlType = "TIMESTAMP";
                    break;
                case "DECIMAL":
                case "CURRENCY":
                    sSqlType = "NUMERIC";
                    break;
                case "FLOAT":
                    sSqlType = "DOUBLE PRECISION";
                    break;
                case "STRING":
                case "FILE":
                    sSqlType = iSize > 0 ? "VARCHAR(" + iSize + ")" : "TEXT";
                    break;
                default:
                    sSqlType = "TEXT";
                    break;
            }
            return sName + " " + sSqlType;
        }

        private OMError NotSupported(string MethodName)
        {
            return new OMError(OMErrorCodes.ExecError, MethodName + " is not supported by the PostgreSQL query processor", OMErrorObjectType.SQL, "PostgreSQLQueryProcessor", OMErrorType.SystemError);
        }

        private OMError NewError(OMErrorCodes ErrorCode, string Message, Exception ExceptionObject, string ErrorXML)
        {
            return new OMError(ErrorCode, Message + ": " + ExceptionObject.Message, OMErrorObjectType.SQL, "PostgreSQLQueryProcessor", OMErrorType.SystemError, ExceptionObject, ErrorXML);
        }

        #endregion
    }
}
