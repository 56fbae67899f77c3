using System.IO;
using System.Text;
using System.Xml.XPath;

namespace Welbeza.CustomControls
{
    /// <summary>
    /// The predefined-search control of the planner pages: its metadata (XMLDataSource, XML text
    /// or a file path, holding PredefinedSearch/PredefinedFilters/PredefinedFilter[@ID]/Filter)
    /// and the user's selection (OutPutXML, a PredefinedSearch element of Filter elements).
    /// </summary>
    public class PredefinedSearch : System.Web.UI.WebControls.WebControl
    {
        public string XMLDataSource { get; set; }

        public string OutPutXML { get; set; }

        public string SelectedFilterID { get; set; }

        /// <summary>
        /// The Filter elements of the selected predefined filter, wrapped in PredefinedSearch.
        /// </summary>
        public string GetOutPutXML()
        {
            XPathDocument objDoc;
            try
            {
                objDoc = new XPathDocument(new StringReader(XMLDataSource));
            }
            catch (System.Xml.XmlException)
            {
                objDoc = new XPathDocument(XMLDataSource);
            }
            StringBuilder sbOutput = new StringBuilder("<PredefinedSearch>");
            XPathNodeIterator objFilters = objDoc.CreateNavigator().Select("//PredefinedSearch/PredefinedFilters/PredefinedFilter[@ID=\"" + SelectedFilterID + "\"]/Filter");
            while (objFilters.MoveNext())
            {
                sbOutput.Append(objFilters.Current.OuterXml);
            }
            sbOutput.Append("</PredefinedSearch>");
            return sbOutput.ToString();
        }
    }
}
