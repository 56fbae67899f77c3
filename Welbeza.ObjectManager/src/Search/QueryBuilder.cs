/*
 * Builds SQL condition text for object searches. PrepareDummyQuery turns a postfix list of search
 * terms and AND/OR/NOT operators into one nested LIKE / NOT LIKE condition and stores it in
 * m_DummyQuery. Every term passes through GetCaseDependentClause, which picks a case-handling form
 * based on the database type. SearchTargetObjectForQueryString later hands m_DummyQuery and
 * m_DummyFieldname to the data provider, so PrepareDummyQuery has to run first. Other helpers
 * format literal values and date ranges, read a table's field list from stored schema XML, and
 * build assembly lookups; several of them create a tenant DataManager when OMDataManager is null.
 */
using Welbeza.DataAccessLayer;
using System;
using System.Text;
using System.Xml;
using System.Collections;
using System.Collections.Specialized;
using System.Collections.Generic;

namespace Welbeza.ObjectManager.Search
{
    internal class QueryBuilder : ObjectManagerBase
    {
        /// <summary>
        /// Set only by PrepareDummyQuery on success and read by SearchTargetObjectForQueryString;
        /// it keeps the previous value when preparation fails.
        /// </summary>
        public string m_DummyQuery;
        /// <summary>
        /// Created only by the parameterless constructor, so it is null after either of the other
        /// constructors.
        /// </summary>
        public StringCollection m_PostFixString;
        /// <summary>
        /// Field name used in the generated clauses when PrepareDummyQuery receives an empty
        /// FieldName; it is also passed to the provider together with m_DummyQuery.
        /// </summary>
        public string m_DummyFieldname = "$DummyField$";
        /// <summary>
        /// Compared case-insensitively with "TRUE" or "FALSE" in GetCaseDependentClause; the empty
        /// default matches neither value, so clauses get the plain form.
        /// </summary>
        public string m_IsCaseSensitive = "";
        private StringBuilder m_SelectQryWithFilter;


        /// <summary>
        /// Yields null while the builder has not been set, otherwise the builder's current text.
        /// </summary>
        public string GetSelectQryWithFilter
        {
            get
            {
                if (m_SelectQryWithFilter == null)
                {
                    return null;
                }
                else
                {
                    return m_SelectQryWithFilter.ToString();
                }
            }
        }

        /// <summary>
        /// Leaves the base-class state at its defaults and only allocates the postfix collection.
        /// </summary>
        public QueryBuilder()
        {
            m_PostFixString = new StringCollection();
        }

        /// <summary>
        /// Passes the data manager to the base class; m_PostFixString stays null.
        /// </summary>
        public QueryBuilder(DataManager DataManagerObj)
            : base(DataManagerObj)
        {

        }

        public QueryBuilder(ulong UserID, string CurrentLanguage, string TenantName, DataManager DataManagerObj)
            : base(UserID, CurrentLanguage, TenantName, DataManagerObj)
        {

        }

        /// <summary>
        /// Evaluates a postfix term list with a stack. Operands are pushed as finished clauses, and
        /// each operator pops two entries and pushes their combination in parentheses. For example,
        /// with field F, ["abc", "x*", "AND"] pushes "F LIKE …abc…" and "F LIKE …x%…", then AND
        /// yields "( F LIKE …x%… AND F LIKE …abc… )", so the later operand appears first. The
        /// method returns null on success; any exception is logged and returned as an OMError.
        /// </summary>
        public OMError PrepareDummyQuery(StringCollection PostFixString, string FieldName)
        {
            StringBuilder sb = null;
            Stack S = null;
            OMError OMError = null;
            try
            {
                // A null FieldName throws here and ends up as the returned OMError.
                if (FieldName.Equals(""))
                {
                    FieldName = m_DummyFieldname;
                }
                string Oper = "";
                string Val = "";
                string st = "";
                
                sb = new StringBuilder();
                S = new Stack();
                // A single term skips the stack entirely. An empty list falls through to the final
                // Pop on an empty stack, which throws and is reported as a failure.
                if (PostFixString.Count == 1)
                {
                    st = PostFixString[0].ToString();
                    // User wildcards "*" become the SQL wildcard "%" before the value reaches the
                    // provider.
                    if (st.Contains("*"))
                    {
                        st = st.Replace("*", "%");
                    }
                    // A leading hyphen marks an exclusion: the hyphen is stripped and the rest of
                    // the term goes into a NOT LIKE clause.
                    if (st.IndexOf("-") == 0)
                    {
                        Oper = st.Substring(1, st.Length - 1);
                        m_DummyQuery = GetCaseDependentClause(FieldName, "NOT LIKE", string.Format("{0}", OMDataManager.DataProvider.GetStringValue(Oper, "NOTLIKE")), m_IsCaseSensitive).ToString();
                        return null;
                    }
                    else
                    {
                        m_DummyQuery = GetCaseDependentClause(FieldName, "LIKE", string.Format("{0}", OMDataManager.DataProvider.GetStringValue(st, "LIKE")), m_IsCaseSensitive).ToString();
                        
                        return null;
                    }
                }

                for (int i = 0; i < PostFixString.Count; i++)
                {
                    st = PostFixString[i];
                    // Operators are recognised case-insensitively, so "and" and "AND" both combine
                    // clauses.
                    if (!IsOperator(st))
                    {
                        if (st.Contains("*"))
                        {
                            st = st.Replace("*", "%");
                        }
                        if (st.IndexOf("-") == 0)
                        {
                            Oper = st.Substring(1, st.Length - 1);
                            S.Push(GetCaseDependentClause(FieldName, "NOT LIKE", string.Format("{0}", OMDataManager.DataProvider.GetStringValue(Oper, "NOTLIKE")), m_IsCaseSensitive).ToString());
                        }
                        else
                        {
                            S.Push(GetCaseDependentClause(FieldName, "LIKE", string.Format("{0}", OMDataManager.DataProvider.GetStringValue(st, "LIKE")), m_IsCaseSensitive).ToString());
                        }
                    }
                    else
                    {
                        // The opening parenthesis is written before popping, so each combined pair
                        // stays grouped when it is nested inside a later operator.
                        sb.Append("( ");
                        // Every operator, including NOT, consumes exactly two entries. An operator
                        // with fewer than two entries on the stack makes Pop throw, which is
                        // reported as a failure.
                        for (int j = 0; j < 2; j++)
                        {
                            Val = S.Pop().ToString();
                            // A popped entry that already contains the field name is a built
                            // clause and is copied as is; any other entry is wrapped as a LIKE
                            // clause on the field.
                            if (Val.Contains(FieldName))
                            {
                                sb.Append(Val);
                            }
                            else
                            {
                                sb.Append(GetCaseDependentClause(FieldName, "LIKE", string.Format("{0}", OMDataManager.DataProvider.GetStringValue(Val, "LIKE")), m_IsCaseSensitive).ToString());
                            }

                            // The operator goes after the first popped entry only, producing
                            // "second-pushed OP first-pushed".
                            if (j == 0)
                            {
                                sb.AppendFormat(" {0} ", st);
                            }

                        }
                        sb.Append(" )");
                        S.Push(sb.ToString());
                        // Clearing the builder lets the next operator start its own group instead
                        // of appending to the previous one.
                        sb.Length = 0;
                    }
                }
                // The top of the stack is taken as the whole query; any extra operands left below
                // it are discarded.
                m_DummyQuery = S.Pop().ToString();

                return null;
            }

            catch (Exception ex)
            {
                // The exception is kept inside the error object and logged under the tenant name
                // before being returned.
                OMError = new OMError(OMErrorCodes.QueryBuilderFailed, "Dummy Query Preparation Failed", OMErrorObjectType.ObjectManager, "", OMErrorType.Exception, ex, "");
                Welbeza.Diagnostic.ExceptionTracing.LogError(this.TenantName, OMError);
                return OMError;
            }
        }

        /// <summary>
        /// Returns a map from upper-cased field name to upper-cased field type, read from the
        /// stored schema XML of the given table. It returns null when the filter clause or the read
        /// reports an error, when the schema is empty, or on any exception. Exceptions include a
        /// duplicate field name, which SortedList.Add rejects, and a SCHEMA node without FIELDNAME
        /// or FIELDTYPE.
        /// </summary>
        public SortedList GetListOfFieldsFromSchema(string TableName)
        {
            OMError OMError = null;
            XmlDocument Doc = null;
            XmlNodeList ChildNode = null;
            string strSchema = null;
            SortedList SchemaList = null;
            try
            {
                if (OMDataManager == null)
                {
                    OMDataManager = new DataManager(TenantName);
                }
                SchemaList = new SortedList();
                // The TABLENAME filter is registered on the provider before ReadAllRecord, and
                // that call passes no filter of its own, so this order is needed to limit the read
                // to one table.
                OMError = OMDataManager.DataProvider.AddClause("TABLENAME", OMFieldDataType.String, OMOperator.Equal, TableName, OMConjunction.And);
                if (OMError != null)
                {
                    return null;
                }
                OMError = OMDataManager.DataProvider.ReadAllRecord("SCHEMA", "ALOM_SCHEMA", null, ref strSchema);

                if ((OMError != null) || strSchema == null || strSchema == "")
                {
                    return null;
                }
                Doc = new XmlDocument();
                Doc.LoadXml(strSchema);
                ChildNode = Doc.SelectNodes("SCHEMACOLLECTION/SCHEMA");
                if (ChildNode != null)
                {
                    foreach (XmlNode xml in ChildNode)
                    {
                        // Names and types are trimmed and upper-cased, so keys differing only in
                        // case or surrounding spaces collide and cause the null return described
                        // above.
                        SchemaList.Add(xml.SelectSingleNode("FIELDNAME").InnerText.Trim().ToUpper(), xml.SelectSingleNode("FIELDTYPE").InnerText.Trim().ToUpper());
                    }
                    return SchemaList;
                }
                return null;
            }
            catch
            {
                return null;
            }
        }
        /// <summary>
        /// Escapes the value through the provider, then wraps it according to the operator name,
        /// which is matched case-insensitively. The quotes are written doubled, so "abc" with
        /// CONTAINS becomes N''%abc%''. IN and NOTIN pass the escaped value through unwrapped. An
        /// operator not listed yields an empty string, and a null Operator throws.
        /// </summary>
        public string GetFieldValue(string FieldValue, string Operator)
        {
            StringBuilder sb = new StringBuilder();

            FieldValue = OMDataManager.DataProvider.ReplaceEscapeCharacters(FieldValue, Operator);
            switch (Operator.ToUpper())
            {
                case "ENDSWITH":
                    sb.AppendFormat("N''%{0}''", FieldValue);
                    break;

                case "STARTSWITH":
                    sb.AppendFormat("N''{0}%''", FieldValue);
                    break;

                case "EQUALTO":
                    sb.AppendFormat("N''{0}''", FieldValue);
                    break;

                case "CONTAINS":
                    sb.AppendFormat("N''%{0}%''", FieldValue);
                    break;

                case "IN":
                    sb.AppendFormat("{0}", FieldValue);
                    break;

                case "NOTIN":
                    sb.AppendFormat("{0}", FieldValue);
                    break;

                case "LIKE":
                    sb.AppendFormat("N''%{0}%''", FieldValue);
                    break;

                case "GREATERTHAN":
                    sb.AppendFormat("N''{0}''", FieldValue);
                    break;

                case "LESSTHAN":
                    sb.AppendFormat("N''{0}''", FieldValue);
                    break;

                case "GREATERTHANEQUALTO":
                    sb.AppendFormat("N''{0}''", FieldValue);
                    break;

                case "LESSTHANEQUALTO":
                    sb.AppendFormat("N''{0}''", FieldValue);
                    break;

                case "NOTEQUALTO":
                    sb.AppendFormat("N''{0}''", FieldValue);
                    break;

                case "NOTLIKE":
                    sb.AppendFormat("N''%{0}%''", FieldValue);
                    break;

                case "INRANGE":
                    sb.AppendFormat("N''{0}''", FieldValue);
                    break;
            }
            return sb.ToString();
        }

        /// <summary>
        /// Builds "field operator value" with case handling chosen by database type. SQL Server or
        /// SQL Express with "TRUE" appends a case- and accent-sensitive collation. Oracle or Oracle
        /// Express with "FALSE" upper-cases both the column and the value, for example UPPER(F)
        /// LIKE 'ABC'. Teradata with "TRUE" adds (CASESPECIFIC). Every other combination uses the
        /// plain form. Each form ends with a space so that callers can append further text.
        /// </summary>
        public StringBuilder GetCaseDependentClause(string FieldName, string SearchOperator, string FieldValue, string IsCaseSensitive)
        {
            StringBuilder sb = new StringBuilder();
            string dbType = "";

            if (OMDataManager == null)
            {
                OMDataManager = new DataManager(TenantName);
            }
            dbType = OMDataManager.DataBaseType.ToUpper();
            // Upper-casing lets callers pass "true" or "True"; a null flag throws here.
            IsCaseSensitive = IsCaseSensitive.ToUpper();

            if (IsCaseSensitive.Equals("TRUE") && (dbType.Equals("SQLSERVER") || dbType.Equals("SQLEXPRESS")))
            {
                sb.AppendFormat("{0} {1} {2} COLLATE SQL_Latin1_General_CP1_CS_AS ", FieldName, SearchOperator, FieldValue);
            }
            else if (IsCaseSensitive.Equals("FALSE") && (dbType.Equals("ORACLE") || dbType.Equals("ORACLEEXPRESS")))
            {
                sb.AppendFormat("UPPER({0}) {1} {2} ", FieldName, SearchOperator, FieldValue.ToUpper());
            }
            else if (IsCaseSensitive.Equals("TRUE") && dbType.Equals("TERADATA"))
            {
                sb.AppendFormat("{0} (CASESPECIFIC) {1} {2} ", FieldName, SearchOperator, FieldValue);
            }
            else
            {
                sb.AppendFormat("{0} {1} {2} ", FieldName, SearchOperator, FieldValue);
            }
            return sb;
        }



        /// <summary>
        /// Reads DAY, MONTH and YEAR, plus optional HOUR, MINUTE and SECOND, from the filter's
        /// first VALUE element and builds 'M/D/Y h:m:s' strings that the provider converts into
        /// database date expressions. The operator strings are matched exactly, including their
        /// leading space. An operator not listed leaves the result empty, and a missing DAY, MONTH
        /// or YEAR node makes DatePart throw.
        /// </summary>
        public StringBuilder PrepareDateFilter(string FieldName, string SearchOperator, XmlNode FilterNode)
        {
            XmlNode dayNode = null;
            XmlNode monthNode = null;
            XmlNode yearNode = null;
            XmlNode hourNode = null;
            XmlNode minuteNode = null;
            XmlNode secondsNode = null;
            string FirstVal = "";
            string SecondVal = "";
            StringBuilder sbTemp = new StringBuilder();
            StringBuilder sb = new StringBuilder();

            if (OMDataManager == null)
            {
                OMDataManager = new DataManager(TenantName);
            }

            dayNode = FilterNode.SelectSingleNode("FIELDVALUE/VALUE/DAY");
            monthNode = FilterNode.SelectSingleNode("FIELDVALUE/VALUE/MONTH");
            yearNode = FilterNode.SelectSingleNode("FIELDVALUE/VALUE/YEAR");
            hourNode = FilterNode.SelectSingleNode("FIELDVALUE/VALUE/HOUR");
            minuteNode = FilterNode.SelectSingleNode("FIELDVALUE/VALUE/MINUTE");
            secondsNode = FilterNode.SelectSingleNode("FIELDVALUE/VALUE/SECOND");

            switch (SearchOperator)
            {
                case " <>":
                case " =":
                    // The exact comparison is used only when all three time parts are present;
                    // otherwise the whole day is matched as a range.
                    if (hourNode != null && minuteNode != null && secondsNode != null)
                    {
                        sbTemp.AppendFormat("'{0}/{1}/{2} {3}:{4}:{5}'", DatePart(monthNode), DatePart(dayNode), DatePart(yearNode), DatePart(hourNode), DatePart(minuteNode), DatePart(secondsNode));
                        FirstVal = OMDataManager.DataProvider.ConvertDate(sbTemp.ToString());
                        sb.AppendFormat(" {0} {1} {2}", FieldName, SearchOperator, FirstVal);
                    }
                    else
                    {
                        // Without a time, equality becomes BETWEEN the day's 0:0:0 and 23:59:59,
                        // and inequality becomes NOT BETWEEN the same bounds.
                        sbTemp.AppendFormat("'{0}/{1}/{2} 0:0:0'", DatePart(monthNode), DatePart(dayNode), DatePart(yearNode));
                        FirstVal = OMDataManager.DataProvider.ConvertDate(sbTemp.ToString());
                        sbTemp.Length = 0;
                        sbTemp.AppendFormat("'{0}/{1}/{2} 23:59:59'", DatePart(monthNode), DatePart(dayNode), DatePart(yearNode));
                        SecondVal = OMDataManager.DataProvider.ConvertDate(sbTemp.ToString());
                        if (SearchOperator.Equals(" <>"))
                        {
                            sb.AppendFormat(" {0} NOT BETWEEN {1} AND {2} ", FieldName, FirstVal, SecondVal);
                        }
                        else
                        {
                            sb.AppendFormat(" {0} BETWEEN {1} AND {2} ", FieldName, FirstVal, SecondVal);
                        }
                    }
                    break;

                case " >=":
                case " <=":
                case " >":
                case " <":
                    if (hourNode != null && minuteNode != null && secondsNode != null)
                    {
                        sbTemp.AppendFormat("'{0}/{1}/{2} {3}:{4}:{5}'", DatePart(monthNode), DatePart(dayNode), DatePart(yearNode), DatePart(hourNode), DatePart(minuteNode), DatePart(secondsNode));
                    }
                    else if (SearchOperator.Equals(" <=") || SearchOperator.Equals(" >"))
                    {
                        sbTemp.AppendFormat("'{0}/{1}/{2} 23:59:59'", DatePart(monthNode), DatePart(dayNode), DatePart(yearNode));
                    }
                    else
                    {
                        sbTemp.AppendFormat("'{0}/{1}/{2} 0:0:0'", DatePart(monthNode), DatePart(dayNode), DatePart(yearNode));
                    }
                    FirstVal = OMDataManager.DataProvider.ConvertDate(sbTemp.ToString());
                    sb.AppendFormat(" {0} {1} {2}", FieldName, SearchOperator, FirstVal);
                    break;

                // The lower bound comes from the first VALUE and falls back to the start of its
                // day. The upper bound comes from VALUE[@Order='2'] and falls back to the end of
                // its day.
                case "BETWEEN":
                    if (hourNode != null && minuteNode != null && secondsNode != null)
                    {
                        sbTemp.AppendFormat("'{0}/{1}/{2} {3}:{4}:{5}'", DatePart(monthNode), DatePart(dayNode), DatePart(yearNode), DatePart(hourNode), DatePart(minuteNode), DatePart(secondsNode));
                    }
                    else
                    {
                        sbTemp.AppendFormat("'{0}/{1}/{2} 0:0:0'", DatePart(monthNode), DatePart(dayNode), DatePart(yearNode));
                    }
                    FirstVal = OMDataManager.DataProvider.ConvertDate(sbTemp.ToString());
                    sbTemp.Length = 0;
                    dayNode = FilterNode.SelectSingleNode("FIELDVALUE/VALUE[@Order='2']/DAY");
                    monthNode = FilterNode.SelectSingleNode("FIELDVALUE/VALUE[@Order='2']/MONTH");
                    yearNode = FilterNode.SelectSingleNode("FIELDVALUE/VALUE[@Order='2']/YEAR");
                    hourNode = FilterNode.SelectSingleNode("FIELDVALUE/VALUE[@Order='2']/HOUR");
                    minuteNode = FilterNode.SelectSingleNode("FIELDVALUE/VALUE[@Order='2']/MINUTE");
                    secondsNode = FilterNode.SelectSingleNode("FIELDVALUE/VALUE[@Order='2']/SECOND");
                    if (hourNode != null && minuteNode != null && secondsNode != null)
                    {
                        sbTemp.AppendFormat("'{0}/{1}/{2} {3}:{4}:{5}'", DatePart(monthNode), DatePart(dayNode), DatePart(yearNode), DatePart(hourNode), DatePart(minuteNode), DatePart(secondsNode));
                    }
                    else
                    {
                        sbTemp.AppendFormat("'{0}/{1}/{2} 23:59:59'", DatePart(monthNode), DatePart(dayNode), DatePart(yearNode));
                    }
                    SecondVal = OMDataManager.DataProvider.ConvertDate(sbTemp.ToString());
                    sb.AppendFormat(" {0} {1} {2} AND {3} ", FieldName, SearchOperator, FirstVal, SecondVal);
                    break;
            }
            return sb;
        }

        /// <summary>
        /// FILTERRESULTIDLIST is inserted right after "in", so it must already be a parenthesised
        /// ID list. "CONTAINS" selects the contained IDs whose container ID is in that list; any
        /// other Selection selects the container IDs whose contained ID is in the list.
        /// </summary>
        private string GetAssemblyQuery(int CONTAINSTYPEID, int CONTAINERTYPEID, string FILTERRESULTIDLIST, string Selection)
        {
            StringBuilder sb = null; ;
            sb = new StringBuilder("");
            if (Selection.Equals("CONTAINS"))
            {
                sb.Append("Select CONTAINSID from ALOM_ASSEMBLY");
                sb.AppendFormat(" where CONTAINSTYPEID = {0} and CONTAINERTYPEID = {1} and CONTAINERID in {2}", CONTAINSTYPEID, CONTAINERTYPEID, FILTERRESULTIDLIST);
            }
            else
            {
                sb.Append("Select CONTAINERID from ALOM_ASSEMBLY");
                sb.AppendFormat(" where CONTAINERTYPEID = {0} and CONTAINSTYPEID = {1} and CONTAINSID in {2}", CONTAINERTYPEID, CONTAINSTYPEID, FILTERRESULTIDLIST);
            }
            return sb.ToString();
        }

        /// <summary>
        /// Returns the provider's error unchanged, or null; the resulting query text arrives
        /// through TEQuery.
        /// </summary>
        public OMError SearchTargetObjectForQueryString(XmlNode ObjectTypeNode, ref string TEQuery)
        {
            OMError Error = OMDataManager.DataProvider.SearchTargetObjectForQueryString(ObjectTypeNode, m_DummyQuery, m_DummyFieldname, ref  TEQuery);
            if (Error != null)
            {
                return Error;
            }
            return null;
        }

        private bool IsOperator(string oper)
        {
            bool ok;
            ok = (oper.ToUpper() == "OR" || oper.ToUpper() == "AND" || oper.ToUpper() == "NOT");
            return ok;
        }

        /// <summary>
        /// Doubles single quotes because each date part is placed inside a quoted literal; a null
        /// node throws.
        /// </summary>
        private static string DatePart(XmlNode node)
        {
            return node.InnerText.Replace("'", "''");
        }

        /// <summary>
        /// Doubles embedded single quotes and wraps the whole value in quotes, so it's becomes
        /// 'it''s'.
        /// </summary>
        private string ReplaceSingleQuote(string FieldValue)
        {
            StringBuilder sb = new StringBuilder();

            FieldValue = FieldValue.Replace("'", "''");

            sb.AppendFormat("'{0}'", FieldValue);

            FieldValue = sb.ToString();
            return FieldValue;
        }
    }
}
