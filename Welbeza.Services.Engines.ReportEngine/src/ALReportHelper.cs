using System.Xml;

namespace Welbeza.Services.Engines.ReportEngine
{
    /// <summary>
    /// Report helpers shared by the report engine paths.
    /// </summary>
    public class ALReportHelper
    {
        /// <summary>
        /// Adds the user's personalized filters (a SEARCH whose TARGETENTITY holds a FILTERLIST) to
        /// the SEARCH document: each FILTER is copied into the FILTERLIST of SEARCH/TARGETENTITY (or
        /// of the element named by FilterParentPath), which is created when missing, where the search
        /// reads its filters. ExcludeFields lists field names whose filters are left out.
        /// </summary>
        public static void MergePersonalizedFiltersIntoSearchXML(ref XmlDocument SearchXMLDoc, string FilterPersonalizationXML, string FilterParentPath, string[] ExcludeFields)
        {
            if (SearchXMLDoc == null || string.IsNullOrEmpty(FilterPersonalizationXML) || SearchXMLDoc.DocumentElement == null)
            {
                return;
            }
            XmlDocument objFilterDoc = new XmlDocument();
            objFilterDoc.LoadXml("<ROOT>" + FilterPersonalizationXML + "</ROOT>");
            XmlNodeList objConditions = objFilterDoc.SelectNodes("//TARGETENTITY/FILTERLIST/FILTER");
            XmlNode objParent = SearchXMLDoc.DocumentElement.SelectSingleNode(string.IsNullOrEmpty(FilterParentPath) ? "TARGETENTITY" : FilterParentPath);
            if (objConditions.Count == 0 || objParent == null)
            {
                return;
            }
            XmlNode objFilterNode = objParent.SelectSingleNode("FILTERLIST") ?? objParent.AppendChild(SearchXMLDoc.CreateElement("FILTERLIST"));
            foreach (XmlNode objCondition in objConditions)
            {
                XmlNode objField = objCondition.SelectSingleNode("EXPRESSION");
                if (ExcludeFields != null && objField != null && System.Array.IndexOf(ExcludeFields, objField.InnerText) >= 0)
                {
                    continue;
                }
                objFilterNode.AppendChild(SearchXMLDoc.ImportNode(objCondition, true));
            }
        }
    }
}
