/*
 * Builds XML fragments for a report document: a timestamp element split into day, month, year,
 * hour, minute and second children, and a relation element marked with TYPE, DISASSOCIATE and
 * PARENTID attributes. Both helpers create the element from the passed document and append it to
 * the given parent.
 */
using System;
using System.Xml;

namespace Welbeza.Services.Engines.ReportEngine
{
    class Common
    {
        //Used to prepare the Date Time Node
        public static void PrepareDateTimeNode(ref XmlDocument CurrentDoc, XmlNode ParentNode, string ColumnName)
        {
            // ColumnName is evaluated as an XPath, and the timestamp is added only when nothing
            // matches, so repeated calls keep the first value.
            if (ParentNode.SelectSingleNode(ColumnName) == null)
            {
                XmlElement CreatedTransNode = CurrentDoc.CreateElement(ColumnName);
                CreatedTransNode.InnerXml = GetCurrentDateTime();
                ParentNode.AppendChild(CreatedTransNode);
            }
        }

        //Used to prepare the Relation Node
        public static void PrepareRelationNode(ref XmlDocument CurrentDoc, XmlNode ParentNode, string RelationName, string RelationValue, bool IsParent, bool DisAssociate)
        {
            XmlElement CreatedNode = CurrentDoc.CreateElement(RelationName);
            CreatedNode.SetAttribute("TYPE", "RELATION");
            // Booleans are written as "TRUE" or "FALSE".
            CreatedNode.SetAttribute("DISASSOCIATE", DisAssociate.ToString().ToUpper());
            CreatedNode.SetAttribute("PARENTID", IsParent.ToString().ToUpper());
            // RelationValue is parsed as markup, so text containing a bare & or < throws.
            CreatedNode.InnerXml = RelationValue;
            ParentNode.AppendChild(CreatedNode);
        }

        //Used to get the the Current DateTime string
        public static string GetCurrentDateTime()
        {
            string DateValue = "";
            // Each part reads DateTime.Now separately and is not zero-padded, so 5 March gives DAY
            // 5 and MONTH 3.
            DateValue = "<DAY>" + DateTime.Now.Day.ToString() + "</DAY>";
            DateValue = DateValue + "<MONTH>" + DateTime.Now.Month.ToString() + "</MONTH>";
            DateValue = DateValue + "<YEAR>" + DateTime.Now.Year.ToString() + "</YEAR>";
            DateValue = DateValue + "<HOUR>" + DateTime.Now.Hour.ToString() + "</HOUR>";
            DateValue = DateValue + "<MINUTE>" + DateTime.Now.Minute.ToString() + "</MINUTE>";
            DateValue = DateValue + "<SECOND>" + DateTime.Now.Second.ToString() + "</SECOND>";
            return DateValue;
        }
    }

    /// <summary>
    /// The FieldInfo Structure will have the Relationship Info
    /// </summary>
    class FieldInfo
    {
        public string RelationShipName;
        public string ObjectName;
        public string FieldName;
        public string DataType;
    }
}
