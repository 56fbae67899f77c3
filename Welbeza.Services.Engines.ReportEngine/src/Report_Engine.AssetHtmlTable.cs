using System;
using System.IO;
using System.Text;
using System.Web;
using System.Xml.XPath;

namespace Welbeza.Services.Engines.ReportEngine
{
    public partial class Report_Engine : ALBaseEngine
    {
        #region prepareHtml
        /// <summary>
        /// Writes the asset metadata search result as an HTML table to HtmlFilePath: one row per
        /// record under the result root, one column per field of the records (in the order first
        /// met), a PATH field as an image. PageWidth above 0 fixes the table width in pixels (PDF),
        /// else the table takes the full width. The user input and form configuration are not
        /// needed for the plain table. Returns null on success, else the error XML.
        /// </summary>
        private string prepareHtml(XPathNavigator ResultNav, XPathNavigator UserInputNav, XPathNavigator FormConfigNav, string HtmlFilePath, int PageWidth)
        {
            System.Collections.Generic.List<string> lstColumns = new System.Collections.Generic.List<string>();
            StringBuilder sbHtml = new StringBuilder();
            try
            {
                XPathNodeIterator objRecords = ResultNav.Select("/*/*");
                foreach (XPathNavigator objRecord in objRecords)
                {
                    foreach (XPathNavigator objField in objRecord.SelectChildren(XPathNodeType.Element))
                    {
                        if (!lstColumns.Contains(objField.Name))
                        {
                            lstColumns.Add(objField.Name);
                        }
                    }
                }

                sbHtml.Append("<html><head><meta http-equiv=\"Content-Type\" content=\"text/html; charset=utf-8\"/></head><body>");
                sbHtml.AppendFormat("<table border=\"1\" cellspacing=\"0\" cellpadding=\"2\" width=\"{0}\">", PageWidth > 0 ? PageWidth.ToString() : "100%");
                sbHtml.Append("<tr>");
                foreach (string strColumn in lstColumns)
                {
                    sbHtml.AppendFormat("<th>{0}</th>", HttpUtility.HtmlEncode(strColumn));
                }
                sbHtml.Append("</tr>");
                objRecords = ResultNav.Select("/*/*");
                foreach (XPathNavigator objRecord in objRecords)
                {
                    sbHtml.Append("<tr>");
                    foreach (string strColumn in lstColumns)
                    {
                        XPathNavigator objField = objRecord.SelectSingleNode(strColumn);
                        string strValue = objField == null ? string.Empty : objField.Value;
                        if (strColumn == "PATH" && strValue.Length > 0)
                        {
                            sbHtml.AppendFormat("<td><img src=\"{0}\"/></td>", HttpUtility.HtmlAttributeEncode(strValue));
                        }
                        else
                        {
                            sbHtml.AppendFormat("<td>{0}</td>", HttpUtility.HtmlEncode(strValue));
                        }
                    }
                    sbHtml.Append("</tr>");
                }
                sbHtml.Append("</table></body></html>");
                File.WriteAllText(HtmlFilePath, sbHtml.ToString(), Encoding.UTF8);
            }
            catch (Exception ex)
            {
                return ALEngineError.PrepareExceptionXML(ex);
            }
            return null;
        }
        #endregion
    }
}
