using System;
using System.Text;
using System.Xml.XPath;

namespace Welbeza.Solutions.Facade.PMFacade
{
    /// <summary>
    /// Builds the list configuration of a facet series field (a ListControl on a form): the
    /// columns of the list are the facet type's fields other than its primary key, taken from the
    /// type information (TYPE/FIELDCOLLECTION/FIELD).
    /// </summary>
    public class FacetSeries_Form : Welbeza.Solutions.Facade.CommonFacade.BaseFacade
    {
        public FacetSeries_Form(string SessionID, string UserID, string TenantName, string CurrentLanguage)
            : base(SessionID, UserID, TenantName, CurrentLanguage)
        {
        }

        /// <summary>
        /// A FACETCOLLECTION element naming the facet type, its relationship, primary key, form
        /// and action mode, with one FIELD per listed field (name, label, data type, UI type and
        /// ColumnWidth, when given, as the width of each column).
        /// </summary>
        public string PrepareListConfiguration(string FacetTypeName, string RelationshipName, string PrimaryKey, ref XPathNavigator TypeInfoNav, string StdFormName, string InBuiltActionMode, string ColumnWidth)
        {
            StringBuilder sbList = new StringBuilder();
            sbList.AppendFormat("<FACETCOLLECTION FACETTYPENAME={0} RELATIONSHIPNAME={1} PRIMARYKEY={2} FORMNAME={3} INBUILTACTIONMODE={4}>",
                Attribute(FacetTypeName), Attribute(RelationshipName), Attribute(PrimaryKey), Attribute(StdFormName), Attribute(InBuiltActionMode));
            if (TypeInfoNav != null)
            {
                XPathNodeIterator objFields = TypeInfoNav.Select("descendant-or-self::TYPE/FIELDCOLLECTION/FIELD");
                int iOrder = 1;
                while (objFields.MoveNext())
                {
                    string strFieldName = Value(objFields.Current, "FIELDNAME");
                    if (string.Equals(strFieldName, PrimaryKey, StringComparison.OrdinalIgnoreCase))
                        continue;
                    string strLabel = Value(objFields.Current, "DISPLAYNAME");
                    sbList.AppendFormat("<FIELD Order=\"{0}\" FIELDNAME={1} Label={2} DataType={3} UIType={4}",
                        iOrder++, Attribute(strFieldName), Attribute(string.IsNullOrEmpty(strLabel) ? strFieldName : strLabel),
                        Attribute(Value(objFields.Current, "FIELDTYPE")), Attribute(Value(objFields.Current, "FIELDUITYPE")));
                    if (!string.IsNullOrEmpty(ColumnWidth))
                        sbList.AppendFormat(" ColumnWidth={0}", Attribute(ColumnWidth));
                    sbList.Append("/>");
                }
            }
            sbList.Append("</FACETCOLLECTION>");
            return sbList.ToString();
        }

        private static string Value(XPathNavigator Field, string Name)
        {
            XPathNavigator objNode = Field.SelectSingleNode(Name);
            return objNode == null ? string.Empty : objNode.Value;
        }

        private static string Attribute(string Value)
        {
            return "\"" + System.Security.SecurityElement.Escape(Value ?? string.Empty) + "\"";
        }
    }
}
