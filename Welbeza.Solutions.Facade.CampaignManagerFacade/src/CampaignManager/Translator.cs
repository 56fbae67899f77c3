/*
 * Translates between two XML forms of a query: a SEGMENTQUERY or QUERY element holding a SEARCH
 * tree with filter, select, sort, group-by and additional lists, and flat elements whose text
 * encodes the same query in a bracketed clause syntax. Each conversion has a string overload that
 * parses the XML, hands the first node to the XmlNode overload and, on a null result, writes the
 * rewritten OuterXml back through the ref parameter. The XmlNode overloads edit the document in
 * place: they append the new elements and then remove the old ones. PrepareFilterClause writes the
 * clause text that SplitFilterClause later parses back, and SplitExpression reads column lists
 * written as [table].[column]{suffix}.
 */
using System;
using System.Linq;
using System.Text;

using Welbeza.Solutions.Facade.CampaignManagerFacade.CognitoDataAccess;
using Welbeza.Solutions.Facade.CampaignManagerFacade.Common;
using System.Xml;

namespace Welbeza.Solutions.Facade.CampaignManagerFacade.CampaignManager
{
    /// <summary>
    /// Keeps no state of its own; every method works only on the strings and nodes it is given.
    /// </summary>
    internal static class Translator
    {
        /// <summary>
        /// Parses SegmentXml and takes its first child node as the segment element, so the text
        /// must begin with that element rather than an XML declaration or comment. Null or empty
        /// input comes back unchanged with a null result.
        /// </summary>
        public static string ConvertNSearchXmlToSegmentCriteria(ref string SegmentXml)
        {
            string rst = null;
            XmlDocument xmldoc = null;
            XmlNode SegmentNode = null;
            if (!string.IsNullOrEmpty(SegmentXml))
            {
                xmldoc = new XmlDocument();
                xmldoc.LoadXml(SegmentXml);
                SegmentNode = xmldoc.FirstChild;
                rst = ConvertNSearchXmlToSegmentCriteria(ref SegmentNode);
                // The node overload returns null on every path, so the rewritten XML is always
                // written back here.
                if (rst == null)
                {
                    SegmentXml = SegmentNode.OuterXml;
                }
            }
            return rst;
        }

        /// <summary>
        /// Rewrites a segment element in place, replacing its SEGMENTQUERY child with CONDITION,
        /// SELECTCOLUMNS and PRIORITYCOLUMNS elements whose text encodes the filters, the select
        /// list and the sort list. Nothing happens when the node is null or has no SEGMENTQUERY
        /// child.
        /// </summary>
        public static string ConvertNSearchXmlToSegmentCriteria(ref XmlNode SegmentNode)
        {
            string rst = null;
            XmlNode SearchNode = null;
            XmlElement ConditionNode = null, SelectColumnsNode = null, PriorityColumnsNode = null;
            string FilterClause = null, PrimaryTableName = null, DataType = null;
            if (SegmentNode != null)
            {
                SearchNode = SegmentNode.SelectSingleNode("SEGMENTQUERY");
                {
                    if (SearchNode != null)
                    {
                        // The new elements are created from the same document so they can later be
                        // appended beside SEGMENTQUERY.
                        ConditionNode = SegmentNode.OwnerDocument.CreateElement("CONDITION");
                        PriorityColumnsNode = SegmentNode.OwnerDocument.CreateElement("PRIORITYCOLUMNS");
                        SelectColumnsNode = SegmentNode.OwnerDocument.CreateElement("SELECTCOLUMNS");
                        // TARGETOBJECT names the primary table, used by filters, select and sort
                        // entries that carry no relationship name. It and FILTERCOMBINATION must
                        // exist, as their InnerText is read without a null check.
                        PrimaryTableName = SearchNode.SelectSingleNode("SEARCH/TARGETOBJECT").InnerText;
                        ConditionNode.InnerText = SearchNode.SelectSingleNode("SEARCH/TARGETENTITY/FILTERLIST/FILTERCOMBINATION").InnerText;
                        // A combination such as "(1) AND (2)" gets its connectives braced, giving
                        // "(1) {AND} (2)"; the reverse conversion splits on these braced forms.
                        ConditionNode.InnerText = ConditionNode.InnerText.Replace("AND", "{AND}");
                        ConditionNode.InnerText = ConditionNode.InnerText.Replace("OR", "{OR}");
                        // First pass marks each filter id as a placeholder, so "(1)" becomes
                        // "[(1)]". Because the parentheses are part of the match, "(1)" does not
                        // hit "(10)".
                        foreach (XmlNode Node in SearchNode.SelectNodes("SEARCH/TARGETENTITY/FILTERLIST/FILTER"))
                        {
                            ConditionNode.InnerText = ConditionNode.InnerText.Replace("(" + Node.SelectSingleNode("FILTERID").InnerText + ")", "[(" + Node.SelectSingleNode("FILTERID").InnerText + ")]");
                        }
                        //Post Processing
                        foreach (XmlNode Node in SearchNode.SelectNodes("SEARCH/TARGETENTITY/FILTERLIST/FILTER"))
                        {
                            // Second pass swaps each "[(id)]" placeholder for "(clause)". Inserted
                            // clauses contain no square-bracketed placeholder, so one filter's
                            // clause text is not touched by later ids. A missing DATATYPE resets
                            // DataType to null so the previous filter's type does not carry over.
                            if (Node.SelectSingleNode("DATATYPE") != null)
                            {
                                DataType = Node.SelectSingleNode("DATATYPE").InnerText;
                            }
                            else
                            {
                                DataType = null;
                            }
                            // Filters without RELATIONSHIPNAME use the primary table; otherwise
                            // the relationship name fills the table slot of the clause.
                            // EXPRESSION, OPERATOR and EXPRESSIONVALUE must exist on every filter.
                            if (Node.SelectSingleNode("RELATIONSHIPNAME") == null)
                            {
                                FilterClause = Translator.PrepareFilterClause(PrimaryTableName,
                                                                                Node.SelectSingleNode("EXPRESSION").InnerText,
                                                                                Node.SelectSingleNode("OPERATOR").InnerText,
                                                                                Node.SelectSingleNode("EXPRESSIONVALUE").InnerText,
                                                                                 DataType);
                            }
                            else
                            {
                                FilterClause = Translator.PrepareFilterClause(Node.SelectSingleNode("RELATIONSHIPNAME").InnerText,
                                                                                        Node.SelectSingleNode("EXPRESSION").InnerText,
                                                                                       Node.SelectSingleNode("OPERATOR").InnerText,
                                                                                   Node.SelectSingleNode("EXPRESSIONVALUE").InnerText,
                                                                                   DataType);
                            }
                            // Example: placeholder "[(1)]" with clause "{Data Table:
                            // [Customer]}.[City] op 'X'" becomes "({Data Table: [Customer]}.[City]
                            // op 'X')".
                            ConditionNode.InnerText = ConditionNode.InnerText.Replace("[(" + Node.SelectSingleNode("FILTERID").InnerText + ")]", "(" + FilterClause + ")");
                        }
                        {
                            // The // path searches the whole document, so select expressions under
                            // both TARGETENTITY and RELATIONSHIP elements are gathered into one
                            // comma-separated list.
                            foreach (XmlNode SelectExpression in SegmentNode.SelectNodes("//SELECTLIST/EXPRESSION"))
                            {
                                // A comma goes before every entry but the first.
                                if (!string.IsNullOrEmpty(SelectColumnsNode.InnerText))
                                {
                                    SelectColumnsNode.InnerText += ",";
                                }
                                // An EXPRESSION's grandparent is the element owning its
                                // SELECTLIST; a RELATIONSHIP supplies its NAME attribute as the
                                // table, anything else uses the primary table. Each entry ends in
                                // {-1}, e.g. "[Customer].[Name]{-1}".
                                if (SelectExpression.ParentNode.ParentNode.Name == "RELATIONSHIP")
                                {
                                    SelectColumnsNode.InnerText += "[" + SelectExpression.ParentNode.ParentNode.Attributes["NAME"].Value
                                                                    + "].[" + SelectExpression.SelectSingleNode("FIELDNAME").InnerText +
                                                                    "]{-1}";
                                }
                                else
                                {
                                    SelectColumnsNode.InnerText += "[" + PrimaryTableName
                                                                    + "].[" + SelectExpression.SelectSingleNode("FIELDNAME").InnerText +
                                                                    "]{-1}";
                                }
                            }
                        }
                        {
                            // Sort entries follow the same pattern but end in the SORTORDER text,
                            // e.g. "[Order].[Date]{DESC}"; SplitExpression drops this suffix when
                            // reading back.
                            foreach (XmlNode SortExpression in SegmentNode.SelectNodes("//SORTLIST/SORTEXPRESSION"))
                            {
                                if (!string.IsNullOrEmpty(PriorityColumnsNode.InnerText))
                                {
                                    PriorityColumnsNode.InnerText += ",";
                                }
                                if (SortExpression.ParentNode.ParentNode.Name == "RELATIONSHIP")
                                {
                                    PriorityColumnsNode.InnerText += "[" + SortExpression.ParentNode.ParentNode.Attributes["NAME"].Value
                                                                    + "].[" + SortExpression.SelectSingleNode("COLUMNNAME").InnerText +
                                                                    "]{" + SortExpression.SelectSingleNode("SORTORDER").InnerText +
                                                                    "}";
                                }
                                else
                                {
                                    PriorityColumnsNode.InnerText += "[" + PrimaryTableName
                                                                    + "].[" + SortExpression.SelectSingleNode("COLUMNNAME").InnerText +
                                                                    "]{" + SortExpression.SelectSingleNode("SORTORDER").InnerText +
                                                                    "}";
                                }
                            }
                        }
                        //Replacement of XML node
                        SearchNode.ParentNode.AppendChild(ConditionNode);
                        SearchNode.ParentNode.AppendChild(SelectColumnsNode);
                        SearchNode.ParentNode.AppendChild(PriorityColumnsNode);
                        // SEGMENTQUERY is removed only after the new elements are appended,
                        // leaving them as the last children of its parent in the order CONDITION,
                        // SELECTCOLUMNS, PRIORITYCOLUMNS.
                        SearchNode.ParentNode.RemoveChild(SearchNode);
                    }
                }
            }
            // rst is never assigned, so the result is always null.
            return rst;
        }

        /// <summary>
        /// Same string wrapper as for segments: parses the text, uses its first node as the query
        /// root and writes the rewritten XML back on a null result, which the node overload returns
        /// on every path.
        /// </summary>
        public static string ConvertNSearchXmlToAggregationQuery(ref string AggQueryXML)
        {
            string rst = null;
            XmlDocument xmldoc = null;
            XmlNode AggQueryNode = null;
            if (!string.IsNullOrEmpty(AggQueryXML))
            {
                xmldoc = new XmlDocument();
                xmldoc.LoadXml(AggQueryXML);
                AggQueryNode = xmldoc.FirstChild;
                rst = ConvertNSearchXmlToAggregationQuery(ref AggQueryNode);
                if (rst == null)
                {
                    AggQueryXML = AggQueryNode.OuterXml;
                }
            }
            return rst;
        }

        /// <summary>
        /// Rewrites the QUERY child of an aggregation node into seven flat elements: CONDITION,
        /// SOURCECOLUMN, ORDERBY, GROUPBY, EXPRESSION, SORTORDERFLAG and ADDITIONAL. Unlike the
        /// segment form, only the first select, sort and group-by expression is read.
        /// </summary>
        public static string ConvertNSearchXmlToAggregationQuery(ref XmlNode AggQueryNode)
        {
            string rst = null;
            XmlNode SearchNode = null;
            XmlElement ConditionNode = null, SelectColumnsNode = null, OrderByNode = null, GroupByNode = null, ExpressionNode = null, SortOrderNode = null, AddtionalNode = null;
            string FilterClause = null, PrimaryTableName = null, DataType = null;
            if (AggQueryNode != null)
            {
                SearchNode = AggQueryNode.SelectSingleNode("QUERY");
                {
                    if (SearchNode != null)
                    {
                        ConditionNode = AggQueryNode.OwnerDocument.CreateElement("CONDITION");
                        OrderByNode = AggQueryNode.OwnerDocument.CreateElement("ORDERBY");
                        GroupByNode = AggQueryNode.OwnerDocument.CreateElement("GROUPBY");
                        ExpressionNode = AggQueryNode.OwnerDocument.CreateElement("EXPRESSION");
                        SelectColumnsNode = AggQueryNode.OwnerDocument.CreateElement("SOURCECOLUMN");
                        SortOrderNode = AggQueryNode.OwnerDocument.CreateElement("SORTORDERFLAG");
                        AddtionalNode = AggQueryNode.OwnerDocument.CreateElement("ADDITIONAL");

                        // Without a TARGETOBJECT, all seven elements are still appended, empty,
                        // and QUERY is removed.
                        if (SearchNode.SelectSingleNode("SEARCH/TARGETOBJECT") != null)
                        {
                            PrimaryTableName = SearchNode.SelectSingleNode("SEARCH/TARGETOBJECT").InnerText;
                            ConditionNode.InnerText = SearchNode.SelectSingleNode("SEARCH/TARGETENTITY/FILTERLIST/FILTERCOMBINATION").InnerText;
                            // The combination text goes through
                            // ALCommon.TrimAndReplaceSpecialChars before its connectives are
                            // braced.
                            ConditionNode.InnerText =Welbeza.ALCommon.TrimAndReplaceSpecialChars(ConditionNode.InnerText );
                            ConditionNode.InnerText = ConditionNode.InnerText.Replace("AND", "{AND}");
                            ConditionNode.InnerText = ConditionNode.InnerText.Replace("OR", "{OR}");
                            // Same two-pass placeholder scheme as the segment conversion: ids are
                            // first marked as "[(id)]", then each is replaced by its parenthesised
                            // clause.
                            foreach (XmlNode Node in SearchNode.SelectNodes("SEARCH/TARGETENTITY/FILTERLIST/FILTER"))
                            {
                                ConditionNode.InnerText = ConditionNode.InnerText.Replace("(" + Node.SelectSingleNode("FILTERID").InnerText + ")", "[(" + Node.SelectSingleNode("FILTERID").InnerText + ")]");
                            }
                            //Post Processing
                            foreach (XmlNode Node in SearchNode.SelectNodes("SEARCH/TARGETENTITY/FILTERLIST/FILTER"))
                            {
                                if (Node.SelectSingleNode("DATATYPE") != null)
                                {
                                    DataType = Node.SelectSingleNode("DATATYPE").InnerText;
                                }
                                else
                                {
                                    DataType = null;
                                }
                                // Relationship filters put RELATIONSHIPNAME in the table slot; the
                                // others use the primary table.
                                if (Node.SelectSingleNode("RELATIONSHIPNAME") == null)
                                {
                                    FilterClause = Translator.PrepareFilterClause(PrimaryTableName,
                                                                                    Node.SelectSingleNode("EXPRESSION").InnerText,
                                                                                    Node.SelectSingleNode("OPERATOR").InnerText,
                                                                                    Node.SelectSingleNode("EXPRESSIONVALUE").InnerText,
                                                                                     DataType);
                                }
                                else
                                {
                                    FilterClause = Translator.PrepareFilterClause(Node.SelectSingleNode("RELATIONSHIPNAME").InnerText,
                                                                                            Node.SelectSingleNode("EXPRESSION").InnerText,
                                                                                           Node.SelectSingleNode("OPERATOR").InnerText,
                                                                                       Node.SelectSingleNode("EXPRESSIONVALUE").InnerText,
                                                                                       DataType);
                                }
                                ConditionNode.InnerText = ConditionNode.InnerText.Replace("[(" + Node.SelectSingleNode("FILTERID").InnerText + ")]", "(" + FilterClause + ")");
                            }
                            {
                                // Only the first select expression is read. FIELDNAME fills the
                                // table part and ALIAS the column part, so FIELDNAME "Sales" with
                                // ALIAS "Amount" gives "{Data Field: [Sales]}.[Amount] ". An empty
                                // field or alias adds nothing.
                                XmlNode SelectExpression = SearchNode.SelectSingleNode("SEARCH/TARGETENTITY/SELECTLIST/EXPRESSION");
                                if (SelectExpression != null)
                                    SelectColumnsNode.InnerText += Translator.PrepareAggregateOn_ForEveryClause(SelectExpression.SelectSingleNode("FIELDNAME").InnerText,
                                                                        SelectExpression.SelectSingleNode("ALIAS").InnerText);
                            }
                            
                            {
                                // SORTEXPRESSION and its COLUMNNAME and SORTORDER children must
                                // exist, as they are read without a null check; a column "Total"
                                // becomes ORDERBY "[Total]".
                                XmlNode SortExpression = SearchNode.SelectSingleNode("SEARCH/TARGETENTITY/SORTLIST/SORTEXPRESSION");
                                if (!string.IsNullOrEmpty(SortExpression.SelectSingleNode("COLUMNNAME").InnerText))
                                {
                                    OrderByNode.InnerText = OrderByNode.InnerText + "[" + SortExpression.SelectSingleNode("COLUMNNAME").InnerText + "]";
                                }
                                // SORTORDERFLAG is "0" for DESC in any letter case and "1" for
                                // every other value, ASC included.
                                SortOrderNode.InnerText = SortExpression.SelectSingleNode("SORTORDER").InnerText.ToUpper() == "DESC" ? "0" : "1";
                                {
                                    // ADDITIONAL is written only when this element has text and
                                    // non-empty OPERATOR and VALUE; OPERATOR ">" with VALUE "100"
                                    // gives "[DERIVED_VALUE] > 100". The // paths search from the
                                    // document root, not only below this node.
                                    XmlNode ddlAggregateOn = SearchNode.SelectSingleNode("SEARCH/ADDITIONAL");
                                    if (ddlAggregateOn != null && !string.IsNullOrEmpty(ddlAggregateOn.InnerText)
                                        && !string.IsNullOrEmpty(ddlAggregateOn.SelectSingleNode("//ADDITIONAL/OPERATOR").InnerText)
                                        && !string.IsNullOrEmpty(ddlAggregateOn.SelectSingleNode("//ADDITIONAL/VALUE").InnerText))
                                    {
                                        AddtionalNode.InnerText += "[DERIVED_VALUE] " + ddlAggregateOn.SelectSingleNode("//ADDITIONAL/OPERATOR").InnerText + " " + ddlAggregateOn.SelectSingleNode("//ADDITIONAL/VALUE").InnerText;
                                    }
                                    {
                                        // Only the first group-by expression is used, with the
                                        // same FIELDNAME and ALIAS mapping as the select column.
                                        // EXPRESSION then gets a copy of the GROUPBY text, which
                                        // is empty when there is no group-by.
                                        XmlNode GroupByExpression = SearchNode.SelectSingleNode("SEARCH/TARGETENTITY/GROUPBYLIST/EXPRESSION");
                                        if (GroupByExpression!=null && !string.IsNullOrEmpty(GroupByExpression.InnerText))
                                        {
	                                        GroupByNode.InnerText += Translator.PrepareAggregateOn_ForEveryClause(GroupByExpression.SelectSingleNode("FIELDNAME").InnerText,
	                                            GroupByExpression.SelectSingleNode("ALIAS").InnerText );
                                        }
                                        ExpressionNode.InnerText = GroupByNode.InnerText;
                                    }
                                }
                            }
                        }
                        //Replacement of XML node
                        SearchNode.ParentNode.AppendChild(ConditionNode);
                        SearchNode.ParentNode.AppendChild(SelectColumnsNode);
                        SearchNode.ParentNode.AppendChild(OrderByNode);
                        SearchNode.ParentNode.AppendChild(GroupByNode);
                        SearchNode.ParentNode.AppendChild(ExpressionNode);
                        SearchNode.ParentNode.AppendChild(SortOrderNode);
                        SearchNode.ParentNode.AppendChild(AddtionalNode);
                        // QUERY is removed after the seven elements are appended, leaving them as
                        // the last children of its parent in this order.
                        SearchNode.ParentNode.RemoveChild(SearchNode);
                    }
                }
            }
            return rst;

        }

        /// <summary>
        /// String form of the reverse segment conversion. PrimaryTableName may be null, in which
        /// case the node overload looks it up. SegmentXml is rewritten only when the result is
        /// null.
        /// </summary>
        public static string ConvertSegmentCriteriaToNSearchXml(ref string SegmentXml, string PrimaryTableName)
        {
            string rst = null;
            XmlDocument xmldoc = null;
            XmlNode SegmentNode = null;
            if (!string.IsNullOrEmpty(SegmentXml))
            {
                xmldoc = new XmlDocument();
                xmldoc.LoadXml(SegmentXml);
                SegmentNode = xmldoc.FirstChild;
                rst = ConvertSegmentCriteriaToNSearchXml(ref SegmentNode, PrimaryTableName);
                if (rst == null)
                {
                    SegmentXml = SegmentNode.OuterXml;
                }
            }
            return rst;
        }

        /// <summary>
        /// Rebuilds a SEGMENTQUERY/SEARCH tree from the CONDITION, SELECTCOLUMNS and
        /// PRIORITYCOLUMNS children, then removes those three. Filters come from splitting the
        /// condition text into clauses, numbering them from 1 and rewriting the combination with
        /// those numbers; select and sort columns come from SplitExpression.
        /// </summary>
        public static string ConvertSegmentCriteriaToNSearchXml(ref XmlNode SegmentNode, string PrimaryTableName)
        {
            string rst = null;
            XmlElement SegmentQuery = null;
            XmlNode ConditionNode = null, SelectColumnNode = null, PriorityColumnNode = null,
                    FilterListNode = null, SelectListNode = null, SortListNode = null;
            string ConditionText = null;
            // Splitting on the braced connectives and on parentheses leaves only the clause texts,
            // e.g. "({Data Table: [T]}.[A] = 1){AND}({Data Table: [T]}.[B] = 2)" yields the two
            // clause strings.
            string[] Delimitors = new string[] { "{AND}", "{OR}", "(", ")" };
            string[] ConditionParams = null;
            string[,] ColumnNames = null;
            DatawareHouse s = null;
            // Identifier numbers the filters 1, 2, ... in the order their clauses appear.
            int Identifier = 0;

            if (SegmentNode != null)
            {
                ConditionNode = SegmentNode.SelectSingleNode("CONDITION");
                SelectColumnNode = SegmentNode.SelectSingleNode("SELECTCOLUMNS");
                PriorityColumnNode = SegmentNode.SelectSingleNode("PRIORITYCOLUMNS");
                // With no table name given, it is fetched through DatawareHouse.GetPrimaryTable,
                // and that call's return value becomes this method's result; the conversion
                // carries on either way.
                if (PrimaryTableName == null)
                {
                    s = new DatawareHouse("1000", "102", "MOM", "ENGLISH");
                    rst = s.GetPrimaryTable(out PrimaryTableName);
                }
                // The skeleton is built only when all three source elements exist. It has empty
                // SORTLIST and SELECTLIST elements and a FILTERLIST that later steps fill by
                // appending to InnerXml.
                if (ConditionNode != null && SelectColumnNode != null && PriorityColumnNode != null)
                {
                    System.Text.StringBuilder sb = null;
                    SegmentQuery = SegmentNode.OwnerDocument.CreateElement("SEGMENTQUERY");
                    sb = new System.Text.StringBuilder(1024);
                    sb.Append("<SEARCH>");
                        sb.Append("<TARGETOBJECT>" + PrimaryTableName + "</TARGETOBJECT>");
                        sb.Append("<TARGETOBJECTTYPE>ENTITY</TARGETOBJECTTYPE>");
                        sb.Append("<TARGETENTITY>");
                            sb.Append("<SORTLIST/>");
                            sb.Append("<SELECTLIST/>");
                            sb.Append("<FILTERLIST>");
                            sb.Append("</FILTERLIST>");
                        sb.Append("</TARGETENTITY>");
                    sb.Append("</SEARCH>");
                    SegmentQuery.InnerXml = sb.ToString();
                    SegmentNode.AppendChild(SegmentQuery);
                }
                // ConditionText keeps the full text so each clause can be swapped for its number,
                // while ConditionParams holds the split pieces.
                ConditionText = ConditionNode.InnerText;
                ConditionParams = ConditionNode.InnerText.Split(Delimitors, StringSplitOptions.RemoveEmptyEntries);

                FilterListNode = SegmentQuery.SelectSingleNode("SEARCH/TARGETENTITY/FILTERLIST");
                for (int i = 0; i < ConditionParams.Length; i++)
                {
                    string strTableName = null;
                    string strColName = null;
                    string strOperator = null;
                    string strValue = null;
                    System.Text.StringBuilder sb = null;
                    // Pieces left between delimiters that are only spaces, such as the one in ")
                    // {AND} (", trim to empty and are skipped without taking a number.
                    ConditionParams[i] = ConditionParams[i].Trim();
                    if (!string.IsNullOrEmpty(ConditionParams[i]))
                    {
                        Identifier++;
                        // SplitFilterClause returns table, column, operator keyword and value. A
                        // clause on a table other than the primary one adds RELATIONSHIPNAME, and
                        // ISCASESENSITIVE is always False.
                        Translator.SplitFilterClause(ConditionParams[i], out strTableName, out strColName, out strOperator, out strValue);
                        sb = new System.Text.StringBuilder(1024);
                        sb.Append("<FILTER>");
                        sb.Append("<FILTERID>" + Identifier.ToString() + "</FILTERID>");
                        sb.Append("<EXPRESSION>" + strColName + "</EXPRESSION>");
                        sb.Append("<OPERATOR>" + strOperator + "</OPERATOR>");
                        sb.Append("<EXPRESSIONVALUE>" + strValue + "</EXPRESSIONVALUE>");
                        sb.Append("<ISCASESENSITIVE>False</ISCASESENSITIVE>");
                        if (!string.IsNullOrEmpty(strTableName) && strTableName != PrimaryTableName)
                        {
                            sb.Append("<RELATIONSHIPNAME>" + strTableName + "</RELATIONSHIPNAME>");
                        }
                        sb.Append("</FILTER>");
                        FilterListNode.InnerXml += sb.ToString();
                        // Each clause text becomes "(n)", so "(A){AND}(B)" turns into
                        // "((1)){AND}((2))", and after the braces are dropped, FILTERCOMBINATION
                        // holds "((1))AND((2))".
                        ConditionText = ConditionText.Replace(ConditionParams[i], "(" + Identifier.ToString() + ")");
                    }
                }
                ConditionText = ConditionText.Replace("{AND}", "AND");
                ConditionText = ConditionText.Replace("{OR}", "OR");
                FilterListNode.InnerXml += "<FILTERCOMBINATION>" + ConditionText + "</FILTERCOMBINATION>";
                // SplitExpression yields one row per comma-separated entry. The array has two
                // columns, so Length / 2 is the row count.
                Translator.SplitExpression(SelectColumnNode.InnerText, out ColumnNames);
                for (int j = 0; j < ColumnNames.Length / 2; j++)
                {
                    XmlNode RelationShipNode = null;
                    // Columns on the primary table, compared without regard to case, go to the
                    // TARGETENTITY SELECTLIST; others go to a SELECTLIST inside the RELATIONSHIP
                    // for that table.
                    if (!ColumnNames[j, 0].Equals(PrimaryTableName, StringComparison.OrdinalIgnoreCase))
                    {
                        RelationShipNode = Translator.GetRelationShipNode(SegmentNode, ColumnNames[j, 0]);
                        // Setting InnerXml replaces whatever the relationship element held with a
                        // single empty SELECTLIST, which FirstChild then returns.
                        RelationShipNode.InnerXml = string.Concat(new String[] { "<SELECTLIST/>" });
                        SelectListNode = RelationShipNode.FirstChild;
                    }
                    else
                    {
                        SelectListNode = SegmentNode.SelectSingleNode("SEGMENTQUERY/SEARCH/TARGETENTITY/SELECTLIST");
                    }
                    // Field name and alias both get the column name, so "[Customer].[Name]{-1}"
                    // adds an EXPRESSION with FIELDNAME and ALIAS "Name".
                    SelectListNode.InnerXml = SelectListNode.InnerXml + "<EXPRESSION><FIELDNAME>"
                                                                + ColumnNames[j, 1] + "</FIELDNAME><ALIAS>"
                                                                + ColumnNames[j, 1] + "</ALIAS></EXPRESSION>";
                }
                // PRIORITYCOLUMNS may be empty, and SplitExpression needs at least one
                // [table].[column] entry, so it is called only on non-empty text.
                if (PriorityColumnNode.InnerText != "")
                {
                    Translator.SplitExpression(PriorityColumnNode.InnerText, out ColumnNames);
                    for (int j = 0; j < ColumnNames.Length / 2; j++)
                    {
                        XmlNode RelationShipNode = null;
                        if (!ColumnNames[j, 0].Equals(PrimaryTableName, StringComparison.OrdinalIgnoreCase))
                        {
                            RelationShipNode = Translator.GetRelationShipNode(SegmentNode, ColumnNames[j, 0]);
                            // As with select columns, the relationship element's content is
                            // replaced by one empty SORTLIST.
                            RelationShipNode.InnerXml = string.Concat(new String[] { "<SORTLIST/>" });
                            SortListNode = RelationShipNode.FirstChild;
                        }
                        else
                        {
                            SortListNode = SegmentNode.SelectSingleNode("SEGMENTQUERY/SEARCH/TARGETENTITY/SORTLIST");
                        }
                        // SplitExpression dropped the {ASC} or {DESC} suffix, so every sort
                        // expression is written back with ASC.
                        SortListNode.InnerXml = SortListNode.InnerXml + "<SORTEXPRESSION><COLUMNNAME>"
                                                                + ColumnNames[j, 1] + "</COLUMNNAME><SORTORDER>ASC</SORTORDER></SORTEXPRESSION>";
                    }
                }
                // The three source elements are removed last, after the SEGMENTQUERY built from
                // them was appended.
                SegmentNode.RemoveChild(ConditionNode);
                SegmentNode.RemoveChild(SelectColumnNode);
                SegmentNode.RemoveChild(PriorityColumnNode);
            }
            return rst;
        }

        /// <summary>
        /// Builds one filter clause in the bracketed syntax used by the CONDITION text. Operators
        /// ":" and "::" produce segment and calculation references and skip operator mapping. All
        /// other operators are mapped by Helper.GetOperatorValue and then formatted by DataType,
        /// matched without regard to case.
        /// </summary>
        public static string PrepareFilterClause(string TableName, string ColumnName, string Operator, string Value, string DataType)
        {
            if (Operator == ":")
            {
                // Column "Region" with value "7" gives "{Segment Criteria: [Region] ID:7}", which
                // SplitFilterClause reads back with operator ":".
                return "{Segment Criteria: [" + ColumnName + "] ID:" + Value + "}";
            }
            if (Operator == "::")
            {
                return "{Calculations Criteria: [" + ColumnName + "] ID:" + Value + "}";
            }
            Operator = Helper.GetOperatorValue(Operator);
            // A quoted field-name marker in the value is swapped for this filter's own column
            // reference, "{Data Table: [T]}.[C]".
            if (Value.Contains("'$AL$FIELDNAME$AL$'"))
            {
                Value = Value.Replace("'$AL$FIELDNAME$AL$'", "{Data Table: [" + TableName + "]}.[" + ColumnName + "]");
            }
            switch(DataType == null ? null : DataType.ToUpper())
            {
                // Date filters cast the column to DATETIME. For IN and NOT IN, the cast value is
                // converted to NVARCHAR text with style 101 and compared with the list as text;
                // other operators get the comparison wrapped in its own parentheses.
                case "DATETIME":
                    if (Operator == "IN" || Operator == "NOT IN")
                    {
                        return string.Concat(new string[]
                            { "CONVERT(NVARCHAR(20),CAST({Data Table: [", TableName, "]}.[", ColumnName, "] AS DATETIME),101) ",
                                Operator, " ", Value});
                    }
                    else
                    {
                        return "(CAST({Data Table: [" + TableName + "]}.[" + ColumnName + "] AS DATETIME) "
                                + Operator + " " + Value + ")";
                    }
                case "BOOLEAN":
                    // TRUE or FALSE in any case becomes 1 or 0 through bool.Parse and
                    // Convert.ToInt16; other values pass through as written.
                    if (Value.ToUpper() == "TRUE" || Value.ToUpper() == "FALSE")
                    {
                        return string.Concat(new string[] { "{Data Table: [", TableName, "]}.[", ColumnName, "] ",
                            Operator, " ", Convert.ToInt16(bool.Parse(Value)).ToString() });
                    }
                    else
                    {
                        return string.Concat(new string[] { "{Data Table: [", TableName, "]}.[", ColumnName, "] ",
                            Operator, " ", Value });
                    }
                // Unknown or null types give "{Data Table: [T]}.[C] op value", the shape
                // SplitFilterClause parses.
                default:
                    return string.Concat(new string[] { "{Data Table: [", TableName, "]}.[", ColumnName, "] ",
                            Operator, " ", Value });
            }
        }

        /// <summary>
        /// Returns "{Data Field: [a]}.[b] " with a trailing space, or an empty string when either
        /// part is null or empty.
        /// </summary>
        public static string PrepareAggregateOn_ForEveryClause(string TableName, string ColumnName)
        {
            if (!string.IsNullOrEmpty(TableName) && !string.IsNullOrEmpty(ColumnName))
            {
                return "{Data Field: [" + TableName + "]}.[" + ColumnName + "] ";
            }
            else
            {
                return "";
            }
        }

        /// <summary>
        /// Reads a clause back into its parts. Any clause without "Data Table" is taken as a
        /// segment reference: "{Segment Criteria: [Region] ID:7}" loses its markers to become
        /// "Region:7", giving column "Region", value "7", operator ":" and no table.
        /// </summary>
        public static void SplitFilterClause(string FilterClause, out string TableName, out string ColumnName, out string Operator, out string Value)
        {
            string strTemp = null;
            string[] TabelColumnFullName = null;
            string strExpressionValue = null;
            if (FilterClause.Contains("Data Table"))
            {
                // For table clauses, "{Data Table: [Customer]}.[Age] >= 30" becomes "Customer.Age,
                // >= 30" and splits on dots and commas into table "Customer", column "Age" and
                // expression ">= 30".
                strTemp = FilterClause.Replace("{Data Table: [", "");
                strTemp = strTemp.Replace("]}.[", ".");
                strTemp = strTemp.Replace("]", ",");
                TabelColumnFullName = strTemp.Split('.', ',');
                TableName = TabelColumnFullName[0].Trim();
                ColumnName = TabelColumnFullName[1].Trim();
                strExpressionValue = TabelColumnFullName[2].Trim();
                Operator = null;
                Value = null;
            }
            else
            {
                strTemp = FilterClause.Replace("{Segment Criteria: [", "");
                strTemp = strTemp.Replace("] ID", "");
                strTemp = strTemp.Replace("}", "");
                TabelColumnFullName = strTemp.Split(':');
                TableName = null;
                ColumnName = TabelColumnFullName[0].Trim();
                Operator = ":";
                Value = TabelColumnFullName[1].Trim();
                return;
            }

            // The expression's leading operator text picks the keyword and is stripped from the
            // value, so ">= 30" gives GREATERTHANEQUALTO and "30". Two-character forms are tested
            // before the one-character forms that share their first sign: ">=" before ">", and
            // "<=" and "<>" before "<".
            if (strExpressionValue.IndexOf("LIKE") == 0)
            {
                Operator = "CONTAINS";
                Value = strExpressionValue.Replace("LIKE", "").Trim();
                return;
            }
            if (strExpressionValue.IndexOf("=") == 0)
            {
                Operator = "EQUALTO";
                Value = strExpressionValue.Replace("=", "").Trim();
                return;
            }
            if (strExpressionValue.IndexOf("!=") == 0)
            {
                Operator = "NOT EQUALTO";
                Value = strExpressionValue.Replace("!=", "").Trim();
                return;
            }
            if (strExpressionValue.IndexOf(">=") == 0)
            {
                Operator = "GREATERTHANEQUALTO";
                Value = strExpressionValue.Replace(">=", "").Trim();
                return;
            }
            if (strExpressionValue.IndexOf("<=") == 0)
            {
                Operator = "LESSTHANEQUALTO";
                Value = strExpressionValue.Replace("<=", "").Trim();
                return;
            }
            if (strExpressionValue.IndexOf(">") == 0)
            {
                Operator = "GREATERTHAN";
                Value = strExpressionValue.Replace(">", "").Trim();
                return;
            }
            if (strExpressionValue.IndexOf("<>") == 0)
            {
                Operator = "NOTEQUALTO";
                Value = strExpressionValue.Replace("<>", "").Trim();
                return;
            }
            if (strExpressionValue.IndexOf("<") == 0)
            {
                Operator = "LESSTHAN";
                Value = strExpressionValue.Replace("<", "").Trim();
                return;
            }
            // IS NOT is tested before IS, since both begin with the same letters.
            if (strExpressionValue.IndexOf("IS NOT") == 0)
            {
                Operator = "ISNOT";
                Value = strExpressionValue.Replace("IS NOT", "").Trim();
                return;
            }
            if (strExpressionValue.IndexOf("IS") == 0)
            {
                Operator = "IS";
                Value = strExpressionValue.Replace("IS", "").Trim();
                return;
            }
            if (strExpressionValue.IndexOf("IN") == 0)
            {
                Operator = "IN";
                Value = strExpressionValue.Replace("IN", "").Trim();
                return;
            }
            if (strExpressionValue.IndexOf("NOT IN") == 0)
            {
                Operator = "NOTIN";
                Value = strExpressionValue.Replace("NOT IN", "").Trim();
                return;
            }
            if (strExpressionValue.IndexOf("BETWEEN") == 0)
            {
                Operator = "INRANGE";
                Value = strExpressionValue.Replace("BETWEEN", "").Trim();
                return;
            }
            if (strExpressionValue.IndexOf("NOT LIKE") == 0)
            {
                Operator = "NOTLIKE";
                Value = strExpressionValue.Replace("NOT LIKE", "").Trim();
                return;
            }
            // An expression with no recognised leading operator is kept whole as the value, with
            // EQUALTO.
            Operator = "EQUALTO";
            Value = strExpressionValue;
        }

        /// <summary>
        /// Splits a comma-separated list such as "[Customer].[Name]{-1},[Order].[Total]{-1}" into
        /// rows of table and column. After the bracket replacements, each entry reads
        /// "Customer.Name]{-1}"; the text before the first "]" is split on the dot, so the braced
        /// suffix is discarded.
        /// </summary>
        public static void SplitExpression(string Expression, out string[,] TabelColumnArray)
        {
            string strTemp = null;
            string[] ColumnArray = null;
            string[] TabelColumnFullName = null;
            ColumnArray = Expression.Split(',');
            TabelColumnArray = new string[ColumnArray.Length, 2];
            for (int i = 0; i < ColumnArray.Length; i++)
            {
                strTemp = ColumnArray[i].Replace("].[", ".");
                strTemp = strTemp.Replace("[", "");
                TabelColumnFullName = strTemp.Split(']')[0].Split('.');
                TabelColumnArray[i, 0] = TabelColumnFullName[0];
                TabelColumnArray[i, 1] = TabelColumnFullName[1];
            }
        }

        /// <summary>
        /// Returns the RELATIONSHIP element under TARGETENTITY matched by the XPath below. When
        /// nothing matches, it creates one with a NAME attribute and appends it to TARGETENTITY,
        /// which must already exist under SegmentNode.
        /// </summary>
        private static XmlNode GetRelationShipNode(XmlNode SegmentNode, string RelationShipName)
        {
            XmlNode RelationShipNode = null;
            XmlNode TargetEntityNode = null;
            RelationShipNode = SegmentNode.SelectSingleNode("SEGMENTQUERY/SEARCH/TARGETENTITY/RELATIONSHIP[@Name='" + RelationShipName + "']");
            if (RelationShipNode == null)
            {
                RelationShipNode = SegmentNode.OwnerDocument.CreateElement("RELATIONSHIP");
                (RelationShipNode as XmlElement).SetAttribute("NAME", RelationShipName);
                TargetEntityNode = SegmentNode.SelectSingleNode("SEGMENTQUERY/SEARCH/TARGETENTITY");
                TargetEntityNode.AppendChild(RelationShipNode);
            }
            return RelationShipNode;
        }
    }
}
