using System;
using System.Xml;

namespace Common
{
    /// <summary>
    /// A field selected by a search node.
    /// </summary>
    public class FieldCollection
    {
        public string m_SchemaID;
        public string m_FieldName;
        public string m_FieldDataType;
        public int m_FieldSize;
        public string m_Alias;
        public bool m_IsHidden;
        public bool m_IsPrimaryKey;
        public bool m_IsSortRequested;
        public string m_SortType;
        /// <summary>"Yes" or "No".</summary>
        public string m_IsFileRequired;
        public string m_TransferMode;
    }

    /// <summary>
    /// One FILTER of a search node; m_FilterID is its number in the filter combination.
    /// </summary>
    public class FilterCollection
    {
        public int m_FilterID;
        public string m_FieldName;
        public string m_FieldValue;
        public string m_Operator;
        public string m_RelationshipName;
        public string m_IsParent;
        public bool m_IsCaseSensitive;
        public XmlNode m_XMLNode;
        public bool m_IsProcessedForFilterCombination;
    }

    /// <summary>
    /// One SORT of a search node.
    /// </summary>
    public class SortSpecification
    {
        public string m_SortFieldName;
        public string m_SortOrder;
        public int m_SortSequence;
        public string m_RelationshipName;
    }

    /// <summary>
    /// One AGGREGATEFUNCTION of a search node.
    /// </summary>
    public class AggregateAttributes
    {
        public string m_FunctionName;
        public string m_FieldName;
        public string m_Alias;
        public bool m_IsDistinct;
        public string m_RelationshipName;
    }

    /// <summary>
    /// One GROUPBY expression of a search node.
    /// </summary>
    public class GroupByExpression
    {
        public string Expression;
    }
}
