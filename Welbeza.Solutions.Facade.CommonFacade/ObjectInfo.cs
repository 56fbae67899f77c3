namespace Welbeza.Solutions.Facade.CommonFacade
{
    /// <summary>
    /// One object a form shows besides its main object: the related object's type name, its
    /// primary key field and the relationship that joins it (as the form service returns them).
    /// </summary>
    [System.Serializable]
    [System.Xml.Serialization.XmlType(Namespace = "Welbeza.WebServices")]
    public class ObjectInfo
    {
        public string ObjectName { get; set; }

        public string ObjectType { get; set; }

        public string PrimaryKeyName { get; set; }

        public string RelationShipName { get; set; }
    }
}
