using System;
using System.Collections.Generic;

namespace Common
{
    /// <summary>
    /// A group of result columns that sort together: the columns of one node and of the nodes before
    /// it (PredecessorList) and beside it (SiblingList).
    /// </summary>
    public class SortPartition
    {
        public long m_NodeID;
        public long m_ParentID;
        public long m_SortPartitionID;
        public string m_RelationshipName;
        public string m_SortPartitionColumnName;
        public int m_StartColumnNumber;
        public List<Predecessor> PredecessorList = new List<Predecessor>();
        public List<Sibling> SiblingList = new List<Sibling>();
    }

    /// <summary>
    /// A node that comes before another in the hierarchy, with where its columns start in the result.
    /// </summary>
    public class Predecessor
    {
        public long m_PredecessorID;
        public long m_SortPartitionID;
        public string m_RelationshipName;
        public int m_StartColumnNumber;
        public int m_NumberofFields;
        public int m_RelatedObjectLevel;
    }

    /// <summary>
    /// A relationship at the same level as another, with its place in the sort order.
    /// </summary>
    public class Sibling
    {
        public long m_PredecessorID;
        public long m_SortPartitionID;
        public string m_RelationshipName;
        public int m_SortValue;
    }

    /// <summary>
    /// Pairs a sort partition column with the tag of the node it belongs to.
    /// </summary>
    public class SortPartitionColumnTagIDPair
    {
        public string m_SortPartitionColumnName;
        public long m_TagID;
    }
}
