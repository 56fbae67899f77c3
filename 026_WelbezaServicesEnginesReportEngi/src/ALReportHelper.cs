using System.Xml;

namespace Welbeza.Services.Engines.ReportEngine
{
    /// <summary>
    /// Report helpers shared by the report engine paths.
    /// </summary>
    public class ALReportHelper
    {
        /// <summary>
        /// Adds the user's personalized filters (a FILTERPERSONALIZATION XML holding CONDITION
        /// elements, or bare CONDITION elements) to the SEARCH document: each CONDITION is copied
        /// into SEARCH/FILTER (or the element named by FilterParentPath), which is created when
        /// missing. ExcludeFields lists field names whose conditions are left out.
        /// </summary>
        public static void MergePersonalizedFiltersIntoSearchXML(ref XmlDocument SearchXMLDoc, string FilterPersonalizationXML, string FilterParentPath, string[] ExcludeFields)
        {
            if (SearchXMLDoc == null || string.IsNullOrEmpty(FilterPersonalizationXML) || SearchXMLDoc.DocumentElement == null)
            {
                return;
            }
            XmlDocument objFilterDoc = new XmlDocument();
            objFilterDoc.LoadXml("<ROOT>" + FilterPersonalizationXML + "</ROOT>");
            XmlNodeList objConditions = objFilterDoc.SelectNodes("//CONDITION");
            if (objConditions.Count == 0)
            {
                return;
            }
            XmlNode objFilterNode = SearchXMLDoc.DocumentElement.SelectSingleNode(string.IsNullOrEmpty(FilterParentPath) ? "FILTER" : FilterParentPath);
            if (objFilterNode == null)
            {
                objFilterNode = SearchXMLDoc.CreateElement(string.IsNullOrEmpty(FilterParentPath) ? "FILTER" : FilterParentPath);
                SearchXMLDoc.DocumentElement.AppendChild(objFilterNode);
            }
            foreach (XmlNode objCondition in objConditions)
            {
                XmlNode objField = objCondition.SelectSingleNode("FIELDNAME");
                if (ExcludeFields != null && objField != null && System.Array.IndexOf(ExcludeFields, objField.InnerText) >= 0)
                {
                    continue;
                }
                objFilterNode.AppendChild(SearchXMLDoc.ImportNode(objCondition, true));
            }
        }
    }
}
