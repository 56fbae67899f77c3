namespace Welbeza.ProcessManager
{
    /// <summary>
    /// Pairs an actual parameter (a data field of one process or activity) with the formal
    /// parameter it feeds, with what is needed to read and write its value: the data type, the
    /// linked type and its key name for RELATIONSHIP fields, the relationship name and the
    /// transfer type. Value holds the fetched value.
    /// </summary>
    public class ParameterMap
    {
        public ParameterMap(string ActualParameterId, string FormalParameterId, string DataFieldName)
        {
            this.ActualParameterId = ActualParameterId;
            this.FormalParameterId = FormalParameterId;
            this.DataFieldName = DataFieldName;
        }

        public string ActualParameterId { get; set; }
        public string FormalParameterId { get; set; }
        public string DataFieldName { get; set; }
        public string DataType { get; set; }
        public string TypeName { get; set; }
        public string TypePrimaryKeyName { get; set; }
        public string RelationshipName { get; set; }
        public string TransferType { get; set; }
        public string Value { get; set; }
    }
}
