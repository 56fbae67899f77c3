using System.Collections.Generic;

namespace Welbeza.ProcessManager
{
    /// <summary>
    /// The data fields (ParameterMap) read from one entity instance, named by its relation and
    /// primary key. Two collections are equal when relation, key name, key value and key type
    /// match, so parameters on the same entity gather in one collection.
    /// </summary>
    public class EntityFacetCollection
    {
        private readonly List<ParameterMap> m_DataFields = new List<ParameterMap>();

        public EntityFacetCollection(string RelationName, string PrimaryKeyName, string PrimaryKeyValue, string PrimaryKeyType)
        {
            this.RelationName = RelationName;
            this.PrimaryKeyName = PrimaryKeyName;
            this.PrimaryKeyValue = PrimaryKeyValue;
            this.PrimaryKeyType = PrimaryKeyType;
        }

        public string RelationName { get; private set; }
        public string PrimaryKeyName { get; private set; }
        public string PrimaryKeyValue { get; private set; }
        public string PrimaryKeyType { get; private set; }

        public List<ParameterMap> DataFields
        {
            get { return m_DataFields; }
        }

        public void AddDataField(ParameterMap DataField)
        {
            m_DataFields.Add(DataField);
        }

        public override bool Equals(object obj)
        {
            EntityFacetCollection other = obj as EntityFacetCollection;
            return other != null && other.RelationName == RelationName && other.PrimaryKeyName == PrimaryKeyName
                && other.PrimaryKeyValue == PrimaryKeyValue && other.PrimaryKeyType == PrimaryKeyType;
        }

        public override int GetHashCode()
        {
            return (RelationName + "|" + PrimaryKeyName + "|" + PrimaryKeyValue + "|" + PrimaryKeyType).GetHashCode();
        }
    }
}
