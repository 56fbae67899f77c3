using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;

namespace Common
{
    /// <summary>
    /// One node of a hierarchical search: the target object or one related object (entity or facet)
    /// reached through a relationship, with the fields to select, its filters, sorting, aggregates,
    /// grouping and paging.
    /// </summary>
    public class HierarchyObject
    {
        public long m_TagID;
        public long m_ParentID;

        public string m_ObjectType;
        public ulong m_ObjectTypeID;
        public string m_ObjectTypeName;
        public string m_ObjectAliasName;
        public string m_CollectionName;
        public string m_ContainerName;
        public string m_TableName;
        public string m_PrimaryKeyName;
        public string m_RelationshipName;
        public ulong m_RelationshipTypeID;
        public bool m_IsRelatedEntity;
        public int m_RelatedObjectLevel;
        public int m_RelatedObjectNumber;
        public SortedList m_RelatedFacetTypes;
        public string m_PrivilegeLevel;

        public ulong m_MaxResultSize;
        public long m_ThresholdResultCount;

        public string m_SimpleSearchString;
        public bool m_IsSimpleSearchCaseSensitive;
        public bool m_IsSearchInDocuments;
        public string m_FileRelationships;
        public bool m_IsSearchAllFacets;
        public bool m_IsSearch_In_All_Facets;
        public bool m_IsFileRequired;

        public string m_FilterCombination;
        public bool m_IsFilterCombinationAdded;

        public bool m_DoPaging;
        public int m_PageNumber;
        public int m_RecordsPerPage;
        public string m_PagingSortField;
        public string m_PagingSortFieldOrder;

        public List<FieldCollection> FieldCollectionList = new List<FieldCollection>();
        public List<FieldCollection> CustomFieldCollectionList = new List<FieldCollection>();
        public List<FilterCollection> FilterCollectionList = new List<FilterCollection>();
        public List<SortSpecification> SortSpecificationList = new List<SortSpecification>();
        public List<AggregateAttributes> AggregateAttrList = new List<AggregateAttributes>();
        public List<GroupByExpression> GroupByExpressionList = new List<GroupByExpression>();

        public StringBuilder SimpleSearchQueryBuilder;
        public StringBuilder DocumentSearchQueryBuilder;
    }
}
