/*
 * Turns digital-asset XML into HTML report fragments. The column handlers (addVersionThumbnail,
 * handleVerion, handleFacetSeries) read one field definition, using its Relation, ObjectName, Name
 * and DataType attributes, together with the asset's XML. They append a FIELD caption under a
 * header node and numbered ROW1..ROWn cells under a data node. prepareTabularHTML later walks
 * ROW/HEADER/FIELD and ROW/DATA/ROWi of such a document and emits table rows, so cells with the
 * same index from different fields share a row. handleFacet instead writes a label and value row
 * straight into HTML for a single-valued field, and thumbnail cells take their image path from a
 * rendition file, a scaled cached copy (getThumbnailInfo with getAspectRatio) or a format icon
 * (getDefaultThumbnail).
 */
#region Namespace Declarations

using System;
using System.IO;
using System.Text;
using System.Drawing;

using System.Xml;
using System.Xml.XPath;

#endregion

namespace Welbeza.Services.Engines.ReportEngine
{
    public partial class Report_Engine : ALBaseEngine
    {
        /// <summary>
        /// Adds a "VersionThumbnail" column with one header FIELD and one data cell per
        /// CONTENTREVISION under DIGITALASSET_CONTENTREVISION, named ROW1, ROW2 and so on in
        /// document order. Each cell's text is an image path and carries VersionThumbnail="Yes",
        /// which is what makes prepareTabularHTML draw it as an img tag instead of text.
        /// OrgFileFormat picks the fallback icon for a revision that has no rendition. No
        /// RecordCount attribute is written here.
        /// </summary>
        private void addVersionThumbnail(XPathNavigator xPthNodeNavigator, ref XmlNode HeaderNode, ref XmlNode DataNode, ref XmlDocument XmlDoc, string OrgFileFormat)
        {
            XmlNode xnNode = null;
            XmlNode xnDataNode = null;
            XPathNodeIterator xItrator = null;
            XPathNavigator xNodenavigator = null;
            XmlAttribute xmlAttrib = null;
            XPathNavigator xPthRenditionNode = null;
            string strRelationID = null;
            string strRenditionFileFormat = "";
            string strFileName = null;
            StringBuilder s_sbXML = null;
            StringBuilder strPath = null;
            string strHeight = null;
            string strWidth = null;

            xnNode = XmlDoc.CreateElement("FIELD");
            xnNode.InnerText = "VersionThumbnail";
            HeaderNode.AppendChild(xnNode);

            // Numbering starts at 1 to match the ROWi names prepareTabularHTML looks up. The n-th
            // revision here therefore shares a table row with the n-th cell that other handlers
            // write from the same revision list.
            int intRecordCount = 1;
            if (xPthNodeNavigator.Select("DIGITALASSET_CONTENTREVISION/CONTENTREVISION").Count > 0)
            {
                strPath = new StringBuilder(60);
                s_sbXML = new StringBuilder(60);
                xItrator = xPthNodeNavigator.Select("DIGITALASSET_CONTENTREVISION/CONTENTREVISION");
                while (xItrator.MoveNext())
                {
                    // Both builders are reused across iterations, so they must be emptied first;
                    // otherwise the previous revision's path would be prefixed to this one.
                    s_sbXML.Remove(0, s_sbXML.Length);
                    strPath.Remove(0, strPath.Length);

                    xNodenavigator = xItrator.Current;

                    xmlAttrib = XmlDoc.CreateAttribute("VersionThumbnail");
                    xmlAttrib.Value = "Yes";

                    xnDataNode = XmlDoc.CreateElement("ROW" + intRecordCount);
                    xnDataNode.Attributes.Append(xmlAttrib);

                    // There are three outcomes per revision. A rendition with both an id and a
                    // file name yields a real or scaled image path plus size attributes. A
                    // rendition lacking either yields the icon for its FILETYPE with no size
                    // attributes. No rendition yields the icon for OrgFileFormat. Cells without
                    // size attributes are drawn at 125 by 125 by prepareTabularHTML.
                    if (xNodenavigator.SelectSingleNode("CONTENTREVISION_RENDITION") != null)
                    {
                        xPthRenditionNode = xNodenavigator.SelectSingleNode("CONTENTREVISION_RENDITION");
                        // The rendition's FILETYPE chooses the icon used whenever this revision
                        // falls back to a default thumbnail.
                        strRenditionFileFormat = xPthRenditionNode.SelectSingleNode("ASSETRENDITION/FILESYSTEM/FILE/FILETYPE").Value;

                        if (xPthRenditionNode.SelectSingleNode("ASSETRENDITION/ASSETRENDITIONID") != null
                            && xPthRenditionNode.SelectSingleNode("ASSETRENDITION/FILESYSTEM/FILE/NAME") != null)
                        {
                            strRelationID = xPthRenditionNode.SelectSingleNode("ASSETRENDITION/ASSETRENDITIONID").Value;
                            strFileName = xPthRenditionNode.SelectSingleNode("ASSETRENDITION/FILESYSTEM/FILE/NAME").Value;

                            // PATH is the rendition file's location on disk, and its existence is
                            // checked before any image work is attempted.
                            strPath.Append(xPthRenditionNode.SelectSingleNode("ASSETRENDITION/FILESYSTEM/FILE/PATH").Value);

                            if (!File.Exists(strPath.ToString()))
                            {
                                // A missing file falls back to the format icon at a fixed 125 by
                                // 125, the same box that prepareTabularHTML caps thumbnails to.
                                s_sbXML.Append(getDefaultThumbnail(strRenditionFileFormat));
                                strHeight = "125";
                                strWidth = "125";
                            }
                            else
                            {
                                // The stored HEIGHT and WIDTH are passed by reference.
                                // getThumbnailInfo replaces them with the scaled size when it
                                // returns a cached copy and leaves them as stored when it returns
                                // the original file.
                                strHeight = xPthRenditionNode.SelectSingleNode("ASSETRENDITION/HEIGHT").Value;
                                strWidth = xPthRenditionNode.SelectSingleNode("ASSETRENDITION/WIDTH").Value;

                                // The cache key joins the rendition id and file name with an
                                // underscore. For example, id 42 and "photo.jpg" give
                                // "42_photo.jpg", which getThumbnailInfo prefixes with "AMD_"
                                // inside the session temp folder.
                                s_sbXML.Append(getThumbnailInfo(strPath.ToString(), strRelationID + "_" + strFileName, ref strHeight, ref strWidth, strRenditionFileFormat));
                            }
                            // Size attributes are added only when non-empty, so prepareTabularHTML
                            // applies its 125 default instead of reading a blank.
                            if (!string.IsNullOrEmpty(strHeight))
                            {
                                xmlAttrib = XmlDoc.CreateAttribute("ThumbnailHeight");
                                xmlAttrib.Value = strHeight;
                                xnDataNode.Attributes.Append(xmlAttrib);
                            }

                            if (!string.IsNullOrEmpty(strWidth))
                            {
                                xmlAttrib = XmlDoc.CreateAttribute("ThumbnailWidth");
                                xmlAttrib.Value = strWidth;
                                xnDataNode.Attributes.Append(xmlAttrib);
                            }
                        }
                        else
                        {
                            s_sbXML.Append(getDefaultThumbnail(strRenditionFileFormat));
                        }
                    }
                    else
                    {
                        s_sbXML.Append(getDefaultThumbnail(OrgFileFormat));
                    }

                    // The cell text is a file system path; prepareTabularHTML puts it,
                    // HTML-encoded, into the img src.
                    xnDataNode.InnerText = s_sbXML.ToString();
                    DataNode.AppendChild(xnDataNode);
                    intRecordCount += 1;
                }
            }
        }

        /// <summary>
        /// Adds one column for a revision-history field. Ordinary fields are read from
        /// Relation/ObjectName/Name under the asset node, one ROWn cell per match. DATETIME values
        /// show as day, month name and year, and BOOLEAN values show Yes only for exactly "1". The
        /// names CURRENT and LOGINNAME take their own paths: CURRENT marks which revision is
        /// current, and LOGINNAME is read inside each revision. In every case the data node's
        /// RecordCount attribute is overwritten with the number of cells written, including 0.
        /// </summary>
        private void handleVerion(XPathNavigator xBIFieldNodeNav, XPathNavigator xPthNodeNavigator, ref XmlNode HeaderNode, ref XmlNode DataNode, ref XmlDocument XmlDoc, string[] Month, string YesShared, string NoShared)
        {
            string strRelation, strDataType, strObjectName, strName;
            string strCreatedYear = null;
            string strCreatedMonth = null;
            string strCreatedDate = null;

            string CReivsionId = null;

            strRelation = xBIFieldNodeNav.GetAttribute("Relation", "");
            strDataType = xBIFieldNodeNav.GetAttribute("DataType", "");
            strObjectName = xBIFieldNodeNav.GetAttribute("ObjectName", "");
            strName = xBIFieldNodeNav.GetAttribute("Name", "");

            XmlNode xnNode = null;
            XmlNode xnDataNode = null;

            // The counter is incremented before each cell is created, so cells are named from ROW1
            // upward and the final value equals the number of cells.
            int intRecordCount = 0;
            XPathNodeIterator xItrator = null;
            XPathNavigator xNodenavigator = null;
            XmlAttribute xmlAttrib = null;

            // A header FIELD holding the field's caption is added in all three branches, so the
            // column appears even when no value rows follow.
            if ((strName != "CURRENT") && (strName != "LOGINNAME"))
            {
                xnNode = XmlDoc.CreateElement("FIELD");
                xnNode.InnerText = xBIFieldNodeNav.Value;
                HeaderNode.AppendChild(xnNode);

                xItrator = xPthNodeNavigator.Select(strRelation + "/" + strObjectName + "/" + strName);

                // DataType is compared after upper-casing, so "DateTime" and "datetime" both take
                // the date branch. Any type other than DATETIME or BOOLEAN is copied as raw text.
                if (strDataType.ToUpper() == "DATETIME")
                {
                    while (xItrator.MoveNext())
                    {
                        intRecordCount += 1;
                        xnDataNode = XmlDoc.CreateElement("ROW" + intRecordCount);
                        DataNode.AppendChild(xnDataNode);

                        xNodenavigator = xItrator.Current;

                        // A date node is expected to have YEAR, MONTH and DAY children. If any of
                        // them is absent or empty, the cell below becomes "--".
                        if (xNodenavigator.SelectSingleNode("YEAR") != null)
                        {
                            strCreatedYear = xNodenavigator.SelectSingleNode("YEAR").Value;
                        }
                        if (xNodenavigator.SelectSingleNode("MONTH") != null)
                        {
                            strCreatedMonth = xNodenavigator.SelectSingleNode("MONTH").Value;
                        }
                        if (xNodenavigator.SelectSingleNode("DAY") != null)
                        {
                            strCreatedDate = xNodenavigator.SelectSingleNode("DAY").Value;
                        }

                        if ((string.IsNullOrEmpty(strCreatedDate)) || (string.IsNullOrEmpty(strCreatedMonth)) || (string.IsNullOrEmpty(strCreatedYear)))
                        {
                            xnDataNode.InnerText = "--";
                        }
                        else
                        {
                            // MONTH is 1-based while Month is indexed from 0, so MONTH "3" selects
                            // Month[2]. With DAY "7" the cell reads "7", a space, Month[2], a
                            // space and the year. A MONTH that is not an integer, or that falls
                            // outside 1 to Month.Length, throws here.
                            xnDataNode.InnerText = strCreatedDate + " " + Month[int.Parse(strCreatedMonth) - 1] + " " + strCreatedYear;
                        }
                    }
                }
                else if (strDataType.ToUpper() == "BOOLEAN")
                {
                    xItrator = xPthNodeNavigator.Select(strRelation + "/" + strObjectName + "/" + strName);

                    while (xItrator.MoveNext())
                    {
                        intRecordCount += 1;
                        xnDataNode = XmlDoc.CreateElement("ROW" + intRecordCount);
                        DataNode.AppendChild(xnDataNode);

                        xNodenavigator = xItrator.Current;

                        // Only the exact text "1" counts as true; "0", "true", an empty value or
                        // anything else gives "No". handleFacet instead treats everything except
                        // "0" as Yes.
                        if (xNodenavigator.Value == "1")
                        {
                            xnDataNode.InnerText = "Yes";
                        }
                        else
                        {
                            xnDataNode.InnerText = "No";
                        }
                    }
                }
                else
                {
                    xItrator = xPthNodeNavigator.Select(strRelation + "/" + strObjectName + "/" + strName);

                    while (xItrator.MoveNext())
                    {
                        intRecordCount += 1;
                        xnDataNode = XmlDoc.CreateElement("ROW" + intRecordCount);
                        DataNode.AppendChild(xnDataNode);

                        xNodenavigator = xItrator.Current;
                        xnDataNode.InnerText = xNodenavigator.Value;
                    }
                }
            }
            else if (strName == "CURRENT")
            {
                xnNode = XmlDoc.CreateElement("FIELD");
                xnNode.InnerText = xBIFieldNodeNav.Value;
                HeaderNode.AppendChild(xnNode);

                // The current revision's id is stored both as a ContentRevisionId attribute on the
                // data node and in CReivsionId for the comparison below.
                if (xPthNodeNavigator.SelectSingleNode("DIGITALASSET_CURRENTREVISION/CONTENTREVISION/CONTENTREVISIONID") != null)
                {
                    xmlAttrib = XmlDoc.CreateAttribute("ContentRevisionId");
                    xmlAttrib.Value = xPthNodeNavigator.SelectSingleNode("DIGITALASSET_CURRENTREVISION/CONTENTREVISION/CONTENTREVISIONID").Value;

                    CReivsionId = xPthNodeNavigator.SelectSingleNode("DIGITALASSET_CURRENTREVISION/CONTENTREVISION/CONTENTREVISIONID").Value;

                    DataNode.Attributes.Append(xmlAttrib);
                }

                // This writes one cell per revision id in document order, so these rows line up
                // with the VersionThumbnail and LOGINNAME cells for the same revisions. When there
                // is no current revision, CReivsionId stays null. A navigator's string Value
                // cannot equal null, so every row then gets NoShared.
                xItrator = xPthNodeNavigator.Select("DIGITALASSET_CONTENTREVISION/CONTENTREVISION/CONTENTREVISIONID");
                while (xItrator.MoveNext())
                {
                    intRecordCount += 1;
                    xnDataNode = XmlDoc.CreateElement("ROW" + intRecordCount);
                    DataNode.AppendChild(xnDataNode);

                    xNodenavigator = xItrator.Current;
                    if (xNodenavigator.Value == CReivsionId)
                    {
                        xnDataNode.InnerText = YesShared;
                    }
                    else
                    {
                        xnDataNode.InnerText = NoShared;
                    }
                }
            }
            else if (strName == "LOGINNAME")
            {
                xnNode = XmlDoc.CreateElement("FIELD");
                xnNode.InnerText = xBIFieldNodeNav.Value;
                HeaderNode.AppendChild(xnNode);

                // The path is prefixed with DIGITALASSET_CONTENTREVISION/CONTENTREVISION so the
                // login name is taken from inside each revision. That gives one cell per revision
                // rather than one for the asset.
                xItrator = xPthNodeNavigator.Select("DIGITALASSET_CONTENTREVISION/CONTENTREVISION/" + strRelation + "/" + strObjectName + "/" + strName);

                while (xItrator.MoveNext())
                {
                    intRecordCount += 1;
                    xnDataNode = XmlDoc.CreateElement("ROW" + intRecordCount);
                    DataNode.AppendChild(xnDataNode);

                    xNodenavigator = xItrator.Current;
                    xnDataNode.InnerText = xNodenavigator.Value;
                }
            }

            ((XmlElement)DataNode).SetAttribute("RecordCount", intRecordCount.ToString());
        }

        /// <summary>
        /// Renders the header and data gathered in XmlDoc as table rows appended to HtmlString. The
        /// document root must be ROW, with captions at ROW/HEADER/FIELD and cells at ROW/DATA. Row
        /// i collects every element named ROWi under ROW/DATA in document order, so cells with the
        /// same index written by different field handlers become the columns of one row. Text cells
        /// are HTML-encoded, and empty ones show "--".
        /// </summary>
        private void prepareTabularHTML(ref StringBuilder HtmlString, XmlDocument XmlDoc)
        {
            XmlNodeList xnlNodes = XmlDoc.SelectNodes("ROW/HEADER/FIELD");

            XmlNodeList xnlRowCells = null;
            string AVersionThumbnail = null;
            string strThumbnailWidth = null;
            string strThumbnailHeight = null;

            string strRecordCount = null;
            int intAssetCount = 0;

            // The header row is emitted only when at least one FIELD exists; whether data rows
            // appear depends separately on RecordCount.
            if (xnlNodes.Count > 0)
            {
                HtmlString.Append("<tr style=\"font-weight:normal; color:#000000;vertical-align:middle;text-align:left;text-decoration:none;background-color:#F7F7F7;height:17px\">");
                foreach (XmlNode xnHCELLNode in xnlNodes)
                {
                    HtmlString.AppendFormat("<td style=\"font-family:Arial;font-size:11px;font-weight:bold;color:#000000;text-decoration:none;width: 10%;\" align=\"center\">{0}</td>", htmlEncode(xnHCELLNode.InnerText));
                }
                HtmlString.Append("</tr>");
            }

            try
            {
                // RecordCount decides how many rows are tried. A missing attribute or a value that
                // is not an integer throws during parsing, and either case leaves zero rows. Each
                // field handler overwrites this attribute, so the count from the last handler that
                // wrote it sets the number of rows.
                strRecordCount = ((XmlElement)XmlDoc.SelectSingleNode("ROW/DATA")).GetAttribute("RecordCount");
                intAssetCount = int.Parse(strRecordCount);
            }
            catch (Exception)
            {
                intAssetCount = 0;
            }

            // A data node with no content emits no data rows, even when RecordCount is positive.
            if (!string.IsNullOrEmpty(XmlDoc.SelectSingleNode("ROW/DATA").InnerXml))
            {
                for (int i = 1; i <= intAssetCount; i++)
                {
                    xnlRowCells = XmlDoc.SelectNodes("ROW/DATA/ROW" + i);
                    // An index with no matching ROWi element is skipped rather than emitted as an
                    // empty row, so gaps in numbering leave no blank lines.
                    if (xnlRowCells.Count > 0)
                    {
                        HtmlString.Append("<tr>");
                        foreach (XmlNode xnDCELLNode in xnlRowCells)
                        {
                            AVersionThumbnail = ((XmlElement)xnDCELLNode).GetAttribute("VersionThumbnail");

                            // The VersionThumbnail attribute, set only by addVersionThumbnail,
                            // separates image cells from text cells; any non-empty value counts.
                            if (string.IsNullOrEmpty(AVersionThumbnail))
                            {
                                if (!string.IsNullOrEmpty(xnDCELLNode.InnerText))
                                {
                                    HtmlString.AppendFormat("<td style=\"width: 10%;font-family:Verdana,Arial,Helvetica,sans-serif;text-decoration:none;font-weight:normal;font-size:11px;vertical-align:middle;\" align=\"center\">{0}</td>", htmlEncode(xnDCELLNode.InnerText));
                                }
                                else
                                {
                                    HtmlString.Append("<td style=\"width: 10%;font-family:Verdana,Arial,Helvetica,sans-serif;text-decoration:none;font-weight:normal;font-size:11px;vertical-align:middle;\" align=\"center\">--</td>");
                                }
                            }
                            else
                            {
                                strThumbnailHeight = ((XmlElement)xnDCELLNode).GetAttribute("ThumbnailHeight");
                                // Each thumbnail dimension is clamped on its own to the range 1 to
                                // 125. Empty, "0" or negative gives 125, a larger number is cut to
                                // 125, and text that ToUInt64 cannot parse throws and also gives
                                // 125. For example, "300" becomes "125" while "80" stays "80".
                                if (string.IsNullOrEmpty(strThumbnailHeight) || string.Compare(strThumbnailHeight, "0") == 0 || strThumbnailHeight.StartsWith("-"))
                                {
                                    strThumbnailHeight = "125";
                                }
                                else
                                {
                                    try
                                    {
                                        if (Convert.ToUInt64(strThumbnailHeight) > 125)
                                        {
                                            strThumbnailHeight = "125";
                                        }
                                    }
                                    catch (Exception)
                                    {
                                        strThumbnailHeight = "125";
                                    }
                                }

                                // Width follows the same rules as height, independently of it.
                                strThumbnailWidth = ((XmlElement)xnDCELLNode).GetAttribute("ThumbnailWidth");
                                if (string.IsNullOrEmpty(strThumbnailWidth) || string.Compare(strThumbnailWidth, "0") == 0 || strThumbnailWidth.StartsWith("-"))
                                {
                                    strThumbnailWidth = "125";
                                }
                                else
                                {

                                    try
                                    {
                                        if (Convert.ToUInt64(strThumbnailWidth) > 125)
                                        {
                                            strThumbnailWidth = "125";
                                        }
                                    }
                                    catch (Exception)
                                    {
                                        strThumbnailWidth = "125";
                                    }
                                }
                                // Placeholder {0} is the encoded image path, and {1} is used
                                // twice: for the cell's CSS height and for the img height.
                                HtmlString.AppendFormat("<td style=\"height:{1}px;\" align=\"center\"><img alt=\"\" src=\"{0}\" height=\"{1}px\" width=\"{2}px\" /></td>", htmlEncode(xnDCELLNode.InnerText), strThumbnailHeight, strThumbnailWidth);
                            }
                        }
                        HtmlString.Append("</tr>");
                    }
                }
            }
        }

        /// <summary>
        /// Adds one column for a field that can repeat. It reads every node at
        /// Relation/ObjectName/Name under xPthNodeNavigator, writes ROW1..ROWn cells under DataNode
        /// and finally sets RecordCount to the count. Dates render as in handleVerion.
        /// </summary>
        private void handleFacetSeries(ref StringBuilder HtmlString, XPathNavigator xBIFieldNodeNav, XPathNavigator xPthNodeNavigator, ref XmlNode HeaderNode, ref XmlNode DataNode, ref XmlDocument XmlDoc, string[] Month, Localization LocalizationObj)
        {
            string strRelation, strDataType, strObjectName, strName;
            string strCreatedYear = null;
            string strCreatedMonth = null;
            string strCreatedDate = null;

            strRelation = xBIFieldNodeNav.GetAttribute("Relation", "");
            strDataType = xBIFieldNodeNav.GetAttribute("DataType", "");
            strObjectName = xBIFieldNodeNav.GetAttribute("ObjectName", "");
            strName = xBIFieldNodeNav.GetAttribute("Name", "");

            XmlNode xnNode = null;
            XmlNode xnDataNode = null;

            XPathNodeIterator xItrator = null;
            XPathNavigator xNodenavigator = null;

            int intRecordCount = 0;

            xnNode = XmlDoc.CreateElement("FIELD");
            xnNode.InnerText = xBIFieldNodeNav.Value;
            HeaderNode.AppendChild(xnNode);

            xItrator = xPthNodeNavigator.Select(strRelation + "/" + strObjectName + "/" + strName);

            // DataType is matched after upper-casing. Any type other than DATETIME or BOOLEAN is
            // turned into text by getFormatedString, using the matched node, its text, the
            // DataType and LocalizationObj.
            if (strDataType.ToUpper() == "DATETIME")
            {
                while (xItrator.MoveNext())
                {
                    intRecordCount += 1;
                    xnDataNode = XmlDoc.CreateElement("ROW" + intRecordCount);
                    DataNode.AppendChild(xnDataNode);

                    xNodenavigator = xItrator.Current;

                    if (xNodenavigator.SelectSingleNode("YEAR") != null)
                    {
                        strCreatedYear = xNodenavigator.SelectSingleNode("YEAR").Value;
                    }
                    if (xNodenavigator.SelectSingleNode("MONTH") != null)
                    {
                        strCreatedMonth = xNodenavigator.SelectSingleNode("MONTH").Value;
                    }
                    if (xNodenavigator.SelectSingleNode("DAY") != null)
                    {
                        strCreatedDate = xNodenavigator.SelectSingleNode("DAY").Value;
                    }

                    if ((string.IsNullOrEmpty(strCreatedDate)) || (string.IsNullOrEmpty(strCreatedMonth)) || (string.IsNullOrEmpty(strCreatedYear)))
                    {
                        xnDataNode.InnerText = "--";
                    }
                    else
                    {
                        xnDataNode.InnerText = strCreatedDate + " " + Month[int.Parse(strCreatedMonth) - 1] + " " + strCreatedYear;
                    }
                }
            }
            else if (strDataType.ToUpper() == "BOOLEAN")
            {
                while (xItrator.MoveNext())
                {
                    intRecordCount += 1;
                    xnDataNode = XmlDoc.CreateElement("ROW" + intRecordCount);
                    DataNode.AppendChild(xnDataNode);

                    xNodenavigator = xItrator.Current;

                    if (xItrator.Current.SelectSingleNode(strName).Value == "1")
                    {
                        xnDataNode.InnerText = "Yes";
                    }
                    else
                    {
                        xnDataNode.InnerText = "No";
                    }
                }
            }
            else
            {
                while (xItrator.MoveNext())
                {
                    intRecordCount += 1;

                    xnDataNode = XmlDoc.CreateElement("ROW" + intRecordCount);
                    DataNode.AppendChild(xnDataNode);

                    xNodenavigator = xItrator.Current;

                    xnDataNode.InnerText = getFormatedString(xNodenavigator, xNodenavigator.Value, strDataType, LocalizationObj);
                }
            }
            ((XmlElement)DataNode).SetAttribute("RecordCount", intRecordCount.ToString());
        }

        /// <summary>
        /// Writes one label and value table row for a single-valued field straight into
        /// TempHTMLString. The field caption and a colon go in a right-aligned cell, followed by
        /// the value cell. Only the first matching node is read. Missing nodes and empty values
        /// show "--", and booleans show No for "0" and Yes for any other non-empty value.
        /// </summary>
        private void handleFacet(ref StringBuilder TempHTMLString, XPathNavigator xBIFieldNodeNav, XPathNavigator xPthNodeNavigator, string[] Month, Localization LocalizationObj)
        {
            string strRelation, strDataType, strObjectName, strName;
            string strCreatedYear = null;
            string strCreatedMonth = null;
            string strCreatedDate = null;

            strRelation = xBIFieldNodeNav.GetAttribute("Relation", "");
            strDataType = xBIFieldNodeNav.GetAttribute("DataType", "");
            strObjectName = xBIFieldNodeNav.GetAttribute("ObjectName", "");
            strName = xBIFieldNodeNav.GetAttribute("Name", "");

            TempHTMLString.Append("<tr valign=\"top\">");

            TempHTMLString.AppendFormat("<td style=\"width: 10%;font-family:Arial;font-size:11px;font-weight:bold;color:#000000;text-decoration:none\" align=\"right\" valign=\"top\">{0}: </td>", htmlEncode(xBIFieldNodeNav.Value));

            // When Relation and ObjectName match ignoring case, the value is found with the
            // descendant axis: the first element named strName at any depth below
            // xPthNodeNavigator, in document order. Otherwise only the explicit
            // Relation/ObjectName/Name path is searched.
            if (strRelation.ToUpper() == strObjectName.ToUpper())
            {
                if (strDataType.ToUpper() == "DATETIME")
                {
                    TempHTMLString.Append("<td align=\"left\" style=\"width: 20%;font-family:Verdana,Arial,Helvetica,sans-serif;text-decoration:none;font-weight:normal;font-size:11px\" valign=\"top\">");
                    if (xPthNodeNavigator.SelectSingleNode("descendant::" + strName) != null)
                    {
                        if (xPthNodeNavigator.SelectSingleNode("descendant::" + strName + "/YEAR") != null)
                        {
                            strCreatedYear = xPthNodeNavigator.SelectSingleNode("descendant::" + strName + "/YEAR").Value;
                        }
                        if (xPthNodeNavigator.SelectSingleNode("descendant::" + strName + "/MONTH") != null)
                        {
                            strCreatedMonth = xPthNodeNavigator.SelectSingleNode("descendant::" + strName + "/MONTH").Value;
                        }
                        if (xPthNodeNavigator.SelectSingleNode("descendant::" + strName + "/DAY") != null)
                        {
                            strCreatedDate = xPthNodeNavigator.SelectSingleNode("descendant::" + strName + "/DAY").Value;
                        }

                        if ((string.IsNullOrEmpty(strCreatedDate)) || (string.IsNullOrEmpty(strCreatedMonth)) || (string.IsNullOrEmpty(strCreatedYear)))
                        {
                            TempHTMLString.Append("--");
                        }
                        else
                        {
                            // The date text is encoded because it includes an entry from the
                            // caller's Month array. The "--" placeholders are appended unencoded
                            // because they contain nothing to escape.
                            TempHTMLString.Append(htmlEncode(strCreatedDate + " " + Month[int.Parse(strCreatedMonth) - 1] + " " + strCreatedYear));
                        }
                    }
                    else
                    {
                        TempHTMLString.Append("--");
                    }
                    TempHTMLString.Append("</td>");
                }
                else if (strDataType.ToUpper() == "BOOLEAN")
                {
                    TempHTMLString.Append("<td align=\"left\" style=\"width: 20%;font-family:Verdana,Arial,Helvetica,sans-serif;text-decoration:none;font-weight:normal;font-size:11px\" valign=\"top\">");
                    // A node that is present but empty counts as missing and shows "--" rather
                    // than Yes.
                    if (xPthNodeNavigator.SelectSingleNode("descendant::" + strName) != null && !string.IsNullOrEmpty(xPthNodeNavigator.SelectSingleNode("descendant::" + strName).Value))
                    {
                        if (xPthNodeNavigator.SelectSingleNode("descendant::" + strName).Value == "0")
                        {
                            TempHTMLString.AppendFormat("{0}", "No");
                        }
                        else
                        {
                            TempHTMLString.AppendFormat("{0}", "Yes");
                        }
                    }
                    else
                    {
                        TempHTMLString.Append("--");
                    }

                    TempHTMLString.Append("</td>");
                }
                else
                {
                    TempHTMLString.Append("<td align=\"left\" style=\"width: 20%;font-family:Verdana,Arial,Helvetica,sans-serif;text-decoration:none;font-weight:normal;font-size:11px\" valign=\"top\">");

                    if (xPthNodeNavigator.SelectSingleNode("descendant::" + strName) != null)
                    {
                        if (xPthNodeNavigator.SelectSingleNode("descendant::" + strName).Value != "")
                        {
                            // The first matching node is looked up again and passed to
                            // getFormatedString, and the formatted result is HTML-encoded before
                            // it is appended.
                            TempHTMLString.AppendFormat("{0}", htmlEncode(getFormatedString(xPthNodeNavigator.SelectSingleNode("descendant::" + strName), xPthNodeNavigator.SelectSingleNode("descendant::" + strName).Value, strDataType, LocalizationObj)));
                        }
                        else
                        {
                            TempHTMLString.Append("--");
                        }
                    }
                    else
                    {
                        TempHTMLString.Append("--");
                    }

                    TempHTMLString.Append("</td>");
                }
            }
            else
            {
                if (strDataType.ToUpper() == "DATETIME")
                {
                    TempHTMLString.Append("<td align=\"left\" style=\"width: 20%;font-family:Verdana,Arial,Helvetica,sans-serif;text-decoration:none;font-weight:normal;font-size:11px\" valign=\"top\">");
                    // Follows the same date rules as the descendant branch, but every lookup uses
                    // the explicit Relation/ObjectName/Name path.
                    if (xPthNodeNavigator.SelectSingleNode(strRelation + "/" + strObjectName + "/" + strName) != null)
                    {
                        if (xPthNodeNavigator.SelectSingleNode(strRelation + "/" + strObjectName + "/" + strName + "/YEAR") != null)
                        {
                            strCreatedYear = xPthNodeNavigator.SelectSingleNode(strRelation + "/" + strObjectName + "/" + strName + "/YEAR").Value;
                        }
                        if (xPthNodeNavigator.SelectSingleNode(strRelation + "/" + strObjectName + "/" + strName + "/MONTH") != null)
                        {
                            strCreatedMonth = xPthNodeNavigator.SelectSingleNode(strRelation + "/" + strObjectName + "/" + strName + "/MONTH").Value;
                        }
                        if (xPthNodeNavigator.SelectSingleNode(strRelation + "/" + strObjectName + "/" + strName + "/DAY") != null)
                        {
                            strCreatedDate = xPthNodeNavigator.SelectSingleNode(strRelation + "/" + strObjectName + "/" + strName + "/DAY").Value;
                        }
                        if ((string.IsNullOrEmpty(strCreatedDate)) || (string.IsNullOrEmpty(strCreatedMonth)) || (string.IsNullOrEmpty(strCreatedYear)))
                        {
                            TempHTMLString.Append("--");
                        }
                        else
                        {
                            TempHTMLString.Append(htmlEncode(strCreatedDate + " " + Month[int.Parse(strCreatedMonth) - 1] + " " + strCreatedYear));
                        }
                    }
                    else
                    {
                        TempHTMLString.Append("--");
                    }

                    TempHTMLString.Append("</td>");
                }
                else if (strDataType.ToUpper() == "BOOLEAN")
                {
                    TempHTMLString.Append("<td align=\"left\" style=\"width: 20%;font-family:Verdana,Arial,Helvetica,sans-serif;text-decoration:none;font-weight:normal;font-size:11px\" valign=\"top\">");
                    if (xPthNodeNavigator.SelectSingleNode(strRelation + "/" + strObjectName + "/" + strName) != null && !string.IsNullOrEmpty(xPthNodeNavigator.SelectSingleNode(strRelation + "/" + strObjectName + "/" + strName).Value))
                    {
                        if (xPthNodeNavigator.SelectSingleNode(strRelation + "/" + strObjectName + "/" + strName).Value == "0")
                        {
                            TempHTMLString.AppendFormat("{0}", "No");
                        }
                        else
                        {
                            TempHTMLString.AppendFormat("{0}", "Yes");
                        }
                    }
                    else
                    {
                        TempHTMLString.Append("--");
                    }

                    TempHTMLString.Append("</td>");
                }
                else
                {
                    TempHTMLString.Append("<td align=\"left\" style=\"width: 20%;font-family:Verdana,Arial,Helvetica,sans-serif;text-decoration:none;font-weight:normal;font-size:11px\" valign=\"top\">");

                    if (xPthNodeNavigator.SelectSingleNode(strRelation + "/" + strObjectName + "/" + strName) != null)
                    {
                        if (xPthNodeNavigator.SelectSingleNode(strRelation + "/" + strObjectName + "/" + strName).Value != "")
                        {
                            TempHTMLString.AppendFormat("{0}", htmlEncode(getFormatedString(xPthNodeNavigator.SelectSingleNode(strRelation + "/" + strObjectName + "/" + strName), xPthNodeNavigator.SelectSingleNode(strRelation + "/" + strObjectName + "/" + strName).Value, strDataType, LocalizationObj)));
                        }
                        else
                        {
                            TempHTMLString.Append("--");
                        }
                    }
                    else
                    {
                        TempHTMLString.Append("--");
                    }

                    TempHTMLString.Append("</td>");
                }
            }
            TempHTMLString.Append("</tr>");
        }

        /// <summary>
        /// Returns the file system path of an icon for a file format, in the
        /// App_Themes\Default\Images folder built from the installation directory and TenantName.
        /// The format is matched ignoring case, so "jpg" and "JPEG" both give PShopJPG.gif. An
        /// empty or unknown format gives Default_AssetThumbnail.gif. addVersionThumbnail stores the
        /// result as cell text, which prepareTabularHTML turns into an img src.
        /// </summary>
        private string getDefaultThumbnail(string FileFormat)
        {
            StringBuilder strPath = null;
            string strRetPath = null;

            strPath = new StringBuilder();
            // The installation directory and TenantName are concatenated directly, with no
            // separator added between them.
            strPath.AppendFormat("{0}{1}\\App_Themes\\Default\\Images\\", ALCommon.GetInstallationDir(), TenantName);

            if (!string.IsNullOrEmpty(FileFormat))
            {
                switch (FileFormat.ToUpper())
                {
                    case "DOC":
                        strPath.Append("WinWord.gif");
                        break;
                    case "DOCX":
                        strPath.Append("Icon_DOCX.gif");
                        break;
                    case "EPS":
                        strPath.Append("PShopEPS.gif");
                        break;
                    case "XLS":
                        strPath.Append("XLS.gif");
                        break;
                    case "XLSX":
                        strPath.Append("Icon_XLSX.gif");
                        break;
                    // Several formats share one icon: MPG and AVI, JPEG and JPG, TXT and TEXT, and
                    // HTM and HTML.
                    case "MPG":
                    case "AVI":
                        strPath.Append("Mplayer.gif");
                        break;
                    case "PDF":
                        strPath.Append("AcroExch.gif");
                        break;
                    case "TIFF":
                        strPath.Append("PShopTIFF.gif");
                        break;
                    case "JPEG":
                    case "JPG":
                        strPath.Append("PShopJPG.gif");
                        break;
                    case "TXT":
                    case "TEXT":
                        strPath.Append("NotePad.gif");
                        break;
                    case "PPT":
                        strPath.Append("PPT.gif");
                        break;
                    case "PPTX":
                        strPath.Append("Icon_PPTX.gif");
                        break;
                    case "HTM":
                    case "HTML":
                        strPath.Append("Iexplore.gif");
                        break;
                    case "BMP":
                        strPath.Append("Pbrush.gif");
                        break;
                    case "GIF":
                        strPath.Append("PShopGIF.gif");
                        break;
                    case "PSD":
                        strPath.Append("PShopPHOTO.gif");
                        break;
                    case "PICT":
                        strPath.Append("PShopPICT.gif");
                        break;
                    default:
                        strPath.Append("Default_AssetThumbnail.gif");
                        break;
                }
            }
            else
            {
                strPath.Append("Default_AssetThumbnail.gif");
            }
            strRetPath = strPath.ToString();
            strPath.Remove(0, strPath.Length);
            return strRetPath;
        }

        /// <summary>
        /// Escapes the five characters that matter in HTML text and attribute values. The ampersand
        /// is replaced first; replacing it later would turn the "&amp;" of "&amp;lt;" into
        /// "&amp;amp;lt;". For example, a&lt;"b" becomes a&amp;lt;&amp;quot;b&amp;quot;. Null and
        /// empty strings are returned unchanged, and AppendFormat writes a null argument as
        /// nothing.
        /// </summary>
        private static string htmlEncode(string Value)
        {
            if (string.IsNullOrEmpty(Value))
            {
                return Value;
            }
            return Value.Replace("&", "&amp;").Replace("<", "&lt;").Replace(">", "&gt;").Replace("\"", "&quot;").Replace("'", "&#39;");
        }

        /// <summary>
        /// Returns the text after the last dot, without the dot. "report.final.pdf" gives "pdf",
        /// while "archive.", a name without a dot, and null all give an empty string.
        /// </summary>
        private string getFileFomat(string FileName)
        {
            int LastIndexOfDot = 0;

            if ((!string.IsNullOrEmpty(FileName)) && (FileName.Contains(".")))
            {
                LastIndexOfDot = FileName.LastIndexOf('.') + 1;
                return FileName.Substring(LastIndexOfDot);
            }
            else return "";
        }

        /// <summary>
        /// Works out display dimensions for a thumbnail and returns true only when the image is
        /// scaled down. Text that Convert.ToInt32 cannot parse gives 125 by 125 and false; a null
        /// string converts to 0 rather than failing. If both dimensions are 150 or less they pass
        /// through unchanged with false, even though the target box below is 125.
        /// </summary>
        private bool getAspectRatio(string DispHeight, string DispWidth, ref int ImageHeight, ref int ImageWidth)
        {
            int intHeight = 0;
            int intWidth = 0;

            int R_Width = 150;
            int R_Height = 150;

            double wRatio, hRatio, scaleRatio;
            bool wasScalingDone = false;

            try
            {
                intHeight = Convert.ToInt32(DispHeight);
                intWidth = Convert.ToInt32(DispWidth);
            }
            catch (Exception)
            {
                ImageHeight = 125;
                ImageWidth = 125;
                return false;
            }

            // R_Width is compared with the height and R_Height with the width; both are 150 here,
            // so the test treats the two dimensions alike.
            if ((intHeight <= R_Width) && (intWidth <= R_Height))
            {
                ImageHeight = intHeight;
                ImageWidth = intWidth;
                return false;
            }

            // Past the 150 check, the image is fitted inside a 125 by 125 box with its proportions
            // kept, using the smaller ratio. For example, height 300 and width 200 give hRatio
            // 0.4167 and wRatio 0.625, so the result is 125 by 83 after truncation. Height 0 with
            // width 200 makes hRatio infinite, so the width ratio is used and the height stays 0.
            R_Width = 125;
            R_Height = 125;
            hRatio = ((double)R_Width / intHeight);
            wRatio = ((double)R_Height / intWidth);

            scaleRatio = (wRatio < hRatio) ? (wRatio) : (hRatio);
            if (scaleRatio <= 1.0)
            {
                ImageHeight = (int)(scaleRatio * intHeight);
                ImageWidth = (int)(scaleRatio * intWidth);
                wasScalingDone = true;
            }
            else
            {
                ImageHeight = intHeight;
                ImageWidth = intWidth;
                wasScalingDone = false;
            }
            return wasScalingDone;
        }

        /// <summary>
        /// Returns the image path to put in the report and may rewrite DispHeight and DispWidth. If
        /// getAspectRatio reports no scaling, or anything throws, the original ThumbFilePath is
        /// returned with the sizes untouched. Otherwise a scaled copy named "AMD_" plus FileName is
        /// used from a per-session temp folder. A copy that already exists is reused without
        /// opening the source image.
        /// </summary>
        private string getThumbnailInfo(string ThumbFilePath, string FileName, ref string DispHeight, ref string DispWidth, string ThumbFileFormat)
        {
            StringBuilder strPath = null;
            string strUrl = null;
            Bitmap ResourceImage = null;

            int intHeight = 0;
            int intWidth = 0;

            bool returnData = false;
            string SourceDir = null;

            try
            {
                strPath = new StringBuilder(60);
                returnData = getAspectRatio(DispHeight, DispWidth, ref intHeight, ref intWidth);
                if (returnData)
                {
                    // The cache folder is the temp path plus the session id, created on first use,
                    // so cached copies from different sessions are kept apart.
                    SourceDir = ALCommon.GetTempPath() + base.SessionID.ToString() + "\\";
                    SourceDir = SourceDir.Replace("\\\\", "\\");

                    if (!Directory.Exists(SourceDir))
                    {
                        Directory.CreateDirectory(SourceDir);
                    }

                    strPath.AppendFormat("{0}AMD_{1}", SourceDir, FileName);
                    if (!File.Exists(strPath.ToString()))
                    {
                        // The Bitmap is loaded from the rendition file only when no cached copy
                        // exists. GenerateThumbnail receives the box from getAspectRatio and
                        // reports the size it actually produced through the out parameters, which
                        // replace intWidth and intHeight.
                        ResourceImage = new Bitmap(ThumbFilePath);
                        strUrl = ALBitmapProcessor.GenerateThumbnail(ref ResourceImage, true, intWidth, intHeight, 72, 24, 100, ThumbFileFormat, strPath.ToString(), out intWidth, out intHeight);
                        // A non-empty return from GenerateThumbnail switches the result back to
                        // the original file path with the sizes untouched. An empty return keeps
                        // the cached path and hands the produced size back to the caller.
                        if (!string.IsNullOrEmpty(strUrl))
                        {
                            strPath.Remove(0, strPath.Length);
                            strPath.Append(ThumbFilePath);
                        }
                        else
                        {
                            DispHeight = intHeight.ToString();
                            DispWidth = intWidth.ToString();
                        }
                    }
                    else
                    {
                        // Reusing an existing copy reports the size just computed by
                        // getAspectRatio.
                        DispHeight = intHeight.ToString();
                        DispWidth = intWidth.ToString();
                    }
                }
                else
                {
                    strPath.Append(ThumbFilePath);
                }
            }
            catch (Exception)
            {
                // Any failure, such as an unreadable image or a folder that cannot be created,
                // falls back to the original file path.
                strPath.Remove(0, strPath.Length);
                strPath.Append(ThumbFilePath);
            }
            finally
            {
                ResourceImage = null;
            }
            return strPath.ToString();
        }

        /// <summary>
        /// Packs the HTML at SourcePath, together with the resources it references, into one MHTML
        /// file at TargetPath, using a CDO message and an ADODB stream; an existing target file is
        /// overwritten. It returns null on success and the exception message on failure, so callers
        /// test the result for null instead of catching.
        /// </summary>
        private string generateMHtmlFromHtml(string SourcePath, string TargetPath)
        {
            CDO.MessageClass msg = null;
            ADODB.Stream strm = default(ADODB.Stream);

            try
            {
                msg = new CDO.MessageClass();
                msg.MimeFormatted = true;

                msg.CreateMHTMLBody(SourcePath, CDO.CdoMHTMLFlags.cdoSuppressNone, "", "");
                strm = msg.GetStream();
                strm.SaveToFile(TargetPath, ADODB.SaveOptionsEnum.adSaveCreateOverWrite);
            }
            catch (Exception ex)
            {
                return ex.Message;
            }
            return null;
        }

        /// <summary>
        /// True only when both registry values under SOFTWARE\WELBEZA are exactly "1". A missing
        /// value or any other value gives false.
        /// </summary>
        private bool IsMediaServerAndServicesTogether()
        {
            bool blnIsMediaServerAndServicesTogether = false;
            string strWebServicesInstalled = null;
            string strMediaServerInstalled = null;

            strMediaServerInstalled = ALCommon.ReadRegistryValue("SOFTWARE\\WELBEZA", "MediaServer Installed");
            strWebServicesInstalled = ALCommon.ReadRegistryValue("SOFTWARE\\WELBEZA", "WebServicesInstalled");

            if ((strMediaServerInstalled == "1") && (strWebServicesInstalled == "1"))
            {
                blnIsMediaServerAndServicesTogether = true;
            }
            return blnIsMediaServerAndServicesTogether;
        }
    }
}
