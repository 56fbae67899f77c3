using System;
using System.Text;
using System.Xml;
using Welbeza.Framework;

namespace Welbeza.Services.Engines.TMSEngine
{
    /// <summary>
    /// Reads type (schema) information through the object manager's type operations. Methods
    /// return null on success or error XML.
    /// </summary>
    public class TMEngine : ALBaseEngine
    {
        public TMEngine(ulong UserID, string Language, string TenantName)
            : base(UserID, Language, TenantName)
        {
        }

        /// <summary>
        /// Reads the type named TypeName of the given object type (ENTITY or FACET).
        /// </summary>
        public string GetTypeInfobyName(string ObjectType, string TypeName, ref string TypeInfoXML)
        {
            Operation OperObj = new Operation(ObjectType.ToUpper() + "TYPE", "READBYNAME");
            OperObj.AddParameter(ObjectType.ToUpper() + "TYPENAME", System.Security.SecurityElement.Escape(TypeName));
            return ReadType(OperObj, ref TypeInfoXML);
        }

        /// <summary>
        /// Reads the types associated with the named type: RelatedTypes FACET, ENTITY or BOTH;
        /// entity types through the relations of the type (ancestors and children). The result
        /// is one TYPEINFOCOLLECTION of their TYPEs.
        /// </summary>
        public string GetAssociatedSchemaByName(string ObjectType, string TypeName, string RelatedTypes, string Direction, ref string AssociatedSchemaXML)
        {
            string ErrorXML;
            string TypeXML = null;
            string ResultXML = null;
            StringBuilder Collection = new StringBuilder("<TYPEINFOCOLLECTION>");
            Operation OperObj;

            if (String.Compare(RelatedTypes, "ENTITY", true) != 0)
            {
                OperObj = new Operation("RELATION", "READASSOCIATEDFACETTYPEBYNAME");
                OperObj.AddParameter("ENTITYTYPENAME", System.Security.SecurityElement.Escape(TypeName));
                if ((ErrorXML = ReadType(OperObj, ref ResultXML)) != null || (ErrorXML = AppendRelatedTypes(ResultXML, null, Collection)) != null)
                {
                    return ErrorXML;
                }
            }

            if (String.Compare(RelatedTypes, "FACET", true) != 0)
            {
                if ((ErrorXML = GetTypeInfobyName(ObjectType, TypeName, ref TypeXML)) != null)
                {
                    return ErrorXML;
                }
                XmlDocument TypeDoc = new XmlDocument();
                TypeDoc.LoadXml(TypeXML);
                XmlNode IDNode = TypeDoc.SelectSingleNode("TYPE/TYPEID");
                if (IDNode != null)
                {
                    OperObj = new Operation("RELATION", "READASSOCIATEDENTITYTYPEEX");
                    OperObj.AddParameter("ENTITYTYPEID", IDNode.InnerText);
                    ResultXML = null;
                    if ((ErrorXML = ReadType(OperObj, ref ResultXML)) != null || (ErrorXML = AppendRelatedTypes(ResultXML, IDNode.InnerText, Collection)) != null)
                    {
                        return ErrorXML;
                    }
                }
            }

            Collection.Append("</TYPEINFOCOLLECTION>");
            AssociatedSchemaXML = Collection.ToString();
            return null;
        }

        private string ReadType(Operation OperObj, ref string OutputXML)
        {
            OperationQueue QueueObj = new OperationQueue(false);
            QueueObj.AddOperation(OperObj);
            return new OMInterface(UserID, Language, TenantName).GetTypeData(QueueObj.Xml, ref OutputXML);
        }

        /// <summary>
        /// Appends the TYPE of the type on the other side of each relation read (the contained
        /// type, or the container where the named entity type TypeID is the contained one), marked
        /// with the relation's RelationshipName and RelationshipType.
        /// </summary>
        private string AppendRelatedTypes(string RelationXML, string TypeID, StringBuilder Collection)
        {
            if (String.IsNullOrEmpty(RelationXML))
            {
                return null;
            }
            XmlDocument Doc = new XmlDocument();
            Doc.LoadXml(RelationXML);
            foreach (XmlNode Relation in Doc.SelectNodes("//RELATIONSHIPTYPE[RELATIONSHIPNAME]"))
            {
                string Side = Relation["CONTAINSTYPE"].InnerText == "ENTITY" && Relation["CONTAINSTYPEID"].InnerText == TypeID ? "CONTAINER" : "CONTAINS";
                string Kind = Relation[Side + "TYPE"].InnerText;
                Operation OperObj = new Operation(Kind + "TYPE", "READBYID");
                OperObj.AddParameter(Kind + "TYPEID", Relation[Side + "TYPEID"].InnerText);
                string TypeXML = null;
                string ErrorXML = ReadType(OperObj, ref TypeXML);
                if (ErrorXML != null)
                {
                    return ErrorXML;
                }
                XmlDocument TypeDoc = new XmlDocument();
                TypeDoc.LoadXml(TypeXML);
                XmlElement Type = (XmlElement)TypeDoc.SelectSingleNode("//TYPE");
                Type.SetAttribute("RelationshipName", Relation["RELATIONSHIPNAME"].InnerText);
                Type.SetAttribute("RelationshipType", Relation["RELATIONSHIPTYPE"].InnerText);
                Collection.Append(Type.OuterXml);
            }
            return null;
        }
    }
}
