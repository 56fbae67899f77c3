/*
 * Renders a configured list channel as an HTML table fragment from an XML search result.
 * RenderListHML reads the channel configuration's DisplayLayout and builds a detached header
 * element of column definitions through PrepareListHeader and PrepareHeaderColumns. It sorts those
 * columns by their Order attribute. When one column is marked Groupby='Yes', it takes that column
 * out and emits one titled sub-table per distinct value of that field. PrepareDataRow writes the
 * header row and feeds each record to PrepareListRow, which writes one row with a formatted cell
 * per column and reports whether the row held data or should be repeated. All three share one
 * StringBuilder by reference and append to it, except that an empty row is cut back out; a running
 * row count keeps output within the configured maximum.
 */
using System;
using System.Xml;
using System.Text;
using System.Xml.XPath;
using System.Configuration;
using System.IO;
using System.Xml.Linq;
using System.Linq;

namespace Welbeza.Services.WindowsService.DashboardGenerator.ChannelGenerators
{
    /// <summary>
    /// Holds the calling channel for its context data, localization inputs and error reporting.
    /// Each call to RenderListHML is independent apart from that channel.
    /// </summary>
    class ListRendition
    {

        #region "Variables"
        /// <summary>
        /// Source of tenant, language, cache manager and channel type for every rendering step, and
        /// the target of PrepareError when rendering fails.
        /// </summary>
        ChannelBase InvokerChannel;
        private string m_TenantName;
        #endregion

        #region "Constructor"
        public ListRendition(ChannelBase ChannelInstance)
        {
            InvokerChannel = ChannelInstance;
            // The tenant name is read once here and reused to locate the tenant XML file and for
            // the multi-value separator conversion in the grouped branch.
            m_TenantName = InvokerChannel.MyContextData.InputData.Standardparameters.TenantName;
        }
        #endregion
     
        #region Functions

        /// <summary>
        /// Gets list of records and renders an html table
        /// </summary>
        /// <param name="iConfigurationNode">Channnel Configuration document object</param>
        /// <param name="iSearchOutputDoc">Data node list</param>
        /// <param name="HTML">HTML output object</param>
        public void RenderListHML(XmlNode iConfigurationNode, XmlDocument iSearchOutputDoc, ref StringBuilder HTML)
        {
            // Builds the whole list into HTML. It opens an outer table, renders either a flat list
            // or grouped sub-tables, adds a More link when the row limit is reached, and adds a
            // no-data or missing-columns message where needed. Most locals carry state between the
            // grouping setup and the per-group loop, so they are declared up front.
            XmlDocument oHeaderDocument = null;
            XmlNodeList GroupBySearchRecordsList = null;
            XmlNode HeaderNode = null;
            XmlNode GroupByColumnNode = null;
            XmlNode AdditionalInfoNode = null;
            XmlNodeList FirstlevelResult = null ;
            string SearchXpath = null;
            string objectRecordNavigationPath = null;
            string objectName = null;
            string sGroupedColumnName = null;
            string sGroupedColumnDisplayValue = null;
            string sGroupedColumnDataType = null;
            string sGroupedColumnValue = null;
            string sFormattedDate = null;
            string morelinkUrl = null;
            string[] dateSplit = null;
            string GroupingdatatypeValue;
            string ExcludeNodePath = null;
            bool groupbyisnotatfirstlevel = false;
            bool m_bShowScrollbar = false;
            // Default cap used when the configuration has no AddtionalInfo node; otherwise
            // Helper.SetMaxRecordCount replaces it together with the More link URL.
            int MaxRowCount = 9999;
            int RecordcountperTable = 0;
            int TotalRecordCount = 0;
            string sIdentifierKeywords;
            XPathDocument XDoc =null;
            XPathNavigator Xnav = null;
            XPathNavigator Node = null;
            string separatorNodeValue = null;
            string ReplaceWith = null;


            // Any exception, including a missing CONFIGURATION/DisplayLayout or List/Header node,
            // ends rendering and is handed to the channel. Whatever HTML was already appended
            // stays in the builder.
            try
            {
                oHeaderDocument = new XmlDocument();
                XmlNode DisplayLayout = iConfigurationNode.SelectSingleNode("CONFIGURATION/DisplayLayout");

                AdditionalInfoNode = DisplayLayout.SelectSingleNode("AddtionalInfo");
                if (AdditionalInfoNode != null)
                {
                    Helper.SetMaxRecordCount(iConfigurationNode, ref InvokerChannel, out MaxRowCount, out morelinkUrl);

                    // The scrollbar is enabled only when ShowScrollbar exists and its text is
                    // exactly "Yes"; any other value, or a different case, leaves it off.
                    if (AdditionalInfoNode.SelectSingleNode("ShowScrollbar") != null && AdditionalInfoNode.SelectSingleNode("ShowScrollbar").InnerText == "Yes")
                    {
                        m_bShowScrollbar = true;
                    }
                }
                
                if (m_bShowScrollbar)
                {
                    // This fixed-height wrapper is closed at the very end only under the same
                    // flag, so the open and close stay paired.
                    HTML.Append("<div style=\"overflow:auto; height: 233px\" class=\"ChannelScrollBar\">");
                }

                // The outer table, row and cell opened here are closed after the list body, with
                // an optional no-data row between them.
                HTML.Append("<table cellpadding=\"0\" cellspacing=\"1\" style=\"width: 100%\">");
                HTML.Append("<tr>");
                HTML.Append("<td>");

                // The header element is created in a separate document and never attached to it.
                // The search output document is not modified by header work, and later rows are
                // built from copies in this document.
                HeaderNode = oHeaderDocument.CreateElement("Header");

                //Fetch list header information
                PrepareListHeader(oHeaderDocument, iConfigurationNode, HeaderNode);

                // No displayable columns means nothing can be rendered, so the else branch writes
                // the localized ERR_DB_DisplayColumnNotDefined_Shared message instead of a table.
                if (HeaderNode.ChildNodes.Count > 0)
                {
                    // Only the first column marked Groupby='Yes' drives grouping; it is removed so
                    // it appears as a group title rather than as a table column.
                    GroupByColumnNode = HeaderNode.SelectSingleNode("Column[@Groupby='Yes']");

                    if (GroupByColumnNode != null)
                    {
                        //Removing the groupby node
                        GroupByColumnNode.ParentNode.RemoveChild(GroupByColumnNode);

                        objectRecordNavigationPath = ((XmlElement)GroupByColumnNode).GetAttribute("NavigationPath");
                        objectName = ((XmlElement)GroupByColumnNode).GetAttribute("ObjectName");
                        sGroupedColumnName = ((XmlElement)GroupByColumnNode).GetAttribute("Name");
                        sGroupedColumnDisplayValue = ((XmlElement)GroupByColumnNode).GetAttribute("DisplayValue");
                        sGroupedColumnDataType = ((XmlElement)GroupByColumnNode).GetAttribute("DataType");

                        // A dotted NavigationPath means the grouped field lives in a nested
                        // object. For example, path "A.B", object "C" and name "D" give
                        // "//A/B/C/D", while path "A" and name "D" give "//A/D" and ignore the
                        // object name.
                        if (objectRecordNavigationPath.Contains("."))
                        {
                            SearchXpath = "//" + objectRecordNavigationPath.Replace(".", "/") + "/" + objectName + "/" + sGroupedColumnName;
                        }
                        else
                        {
                            SearchXpath = "//" + objectRecordNavigationPath + "/" + sGroupedColumnName;
                        }
                        
                        // Collects one node per distinct grouped value across the whole search
                        // output; each of these becomes one group in the loop below.
                        FirstlevelResult = Helper.GetDistinctNodes(iSearchOutputDoc, SearchXpath, sGroupedColumnDataType);
                    }

                    // Columns are reordered by their Order attribute so the header row and each
                    // data row list cells in the same configured sequence.
                    XmlNodeList headerColumnNodes = HeaderNode.SelectNodes("Column");
                    headerColumnNodes = Helper.GetSortedNodeListByAttribute(headerColumnNodes, "Order");

                    //Removing all the existing child nodes of header. 
                    while (HeaderNode.ChildNodes.Count > 0)
                    {
                        // The header is emptied and then refilled with deep copies in sorted
                        // order, so every later SelectNodes("Column") sees columns in that order.
                        HeaderNode.RemoveChild(HeaderNode.ChildNodes[0]);
                    }

                    XmlNode importNode;
                    foreach (XmlNode Column in headerColumnNodes)
                    {
                        importNode = oHeaderDocument.ImportNode(Column, true);
                        HeaderNode.AppendChild(importNode);
                    }


                    // Flat list: all records are rendered in a single table, bounded by the full
                    // row limit.
                    if (GroupByColumnNode == null)
                    {

                        HTML.Append("<table class=\"MainTitleBorder\" cellpadding=\"3\" cellspacing=\"1\" style=\"width: 100%\">");
                        // Records are taken as the child nodes of the first child of the search
                        // output's first child.
                        GroupBySearchRecordsList = iSearchOutputDoc.FirstChild.FirstChild.ChildNodes;
                        PrepareDataRow(oHeaderDocument, GroupBySearchRecordsList, HeaderNode, MaxRowCount, false, null, out RecordcountperTable, ref HTML);
                        TotalRecordCount += RecordcountperTable;
                        HTML.Append("</table>");

                    }
                    else
                    {
                        // The tenant XML file, when it exists, supplies the multi-select separator
                        // settings. ReplaceWith is set only when SEPARATORVALUE is present and
                        // non-empty and REPLACEWITH is present; otherwise grouped values are shown
                        // as raw text.
                        sIdentifierKeywords = ALCommon.GetTenantXMLPath(m_TenantName);
                        if (!string.IsNullOrEmpty(sIdentifierKeywords) && System.IO.File.Exists(sIdentifierKeywords))
                        {
                            XDoc = new XPathDocument(new System.IO.StringReader(System.IO.File.ReadAllText(sIdentifierKeywords)));
                            Xnav = XDoc.CreateNavigator();

                            Node = Xnav.SelectSingleNode("//SEPARATOR/MULTISELECTSEPARATOR");
                            if (Node != null)
                            {
                                var node = Node.SelectSingleNode("SEPARATORVALUE");
                                if (node != null)
                                {
                                    separatorNodeValue = node.InnerXml;
                                    if (!string.IsNullOrEmpty(separatorNodeValue))
                                    {
                                        node = Node.SelectSingleNode("REPLACEWITH");
                                        if (node != null)
                                        {
                                            ReplaceWith = node.InnerXml;
                                        }
                                    }
                                }
                            }
                        }

                        // One table holds all groups: each group adds a title row and a row
                        // wrapping its own nested data table.
                        HTML.Append("<table class=\"MainTitleBorder\" cellpadding=\"0\" cellspacing=\"1\" style=\"width: 100%\">");

                        // Each distinct value is turned into an XPath selecting the records that
                        // carry it, and for nested fields also into an exclusion path used to
                        // strip non-matching nested objects from the rendered copy.
                        foreach (XmlNode SearchRecord in FirstlevelResult)
                        {
                            switch (sGroupedColumnDataType)
                            {
                                // Date values are matched on their DAY, MONTH and YEAR child texts
                                // rather than on a single string.
                                case "DATETIME":
                                    Helper.GetFormatedDate(SearchRecord, out sFormattedDate, out GroupingdatatypeValue);

                                    // The helper's value is split on '-' and read as year, month,
                                    // day: index 0 is compared with YEAR, 1 with MONTH and 2 with
                                    // DAY.
                                    dateSplit = GroupingdatatypeValue.Split('-');
                                    if (objectRecordNavigationPath.Contains("."))
                                    {
                                        // Each dot becomes an opening bracket, and the closing
                                        // "]]" closes the date predicate and that bracket. With
                                        // path "A.B" this yields "//A[B/C/D[(DAY...) and
                                        // (MONTH...) and (YEAR...)]]", selecting A records with at
                                        // least one matching nested date.
                                        SearchXpath = "//" + objectRecordNavigationPath.Replace(".", "[") + "/" + objectName +
                                                            "/" + sGroupedColumnName + "[(DAY/text()='" + dateSplit[2] + "') and (MONTH/text()='" + dateSplit[1] +
                                                                "') and (YEAR/text()='" + dateSplit[0] + "')]]";
                                        groupbyisnotatfirstlevel = true;
                                        // Selects the nested date fields whose day, month or year
                                        // differs from this group. PrepareDataRow removes their
                                        // owning objects, so a record shows only the nested items
                                        // belonging to this group.
                                        ExcludeNodePath = "//" + objectName + "/" + sGroupedColumnName + "[(DAY/text()!='" + dateSplit[2] + "') or (MONTH/text()!='" + dateSplit[1] +
                                                                "') or (YEAR/text()!='" + dateSplit[0] + "')]";
                                    }
                                    else
                                    {
                                        // For a first-level field the predicate applies directly
                                        // to the record, e.g. "//A[D[(DAY...) and ...]]".
                                        SearchXpath = "//" + objectRecordNavigationPath + "[" + sGroupedColumnName + "[(DAY/text()='" + dateSplit[2] + "') and (MONTH/text()='" + dateSplit[1] +
                                                                "') and (YEAR/text()='" + dateSplit[0] + "')]]";

                                    }
                                    sGroupedColumnValue = sFormattedDate;
                                    break;

                                default:
                                    if (objectRecordNavigationPath.Contains("."))
                                    {
                                        // Same pattern for non-date values, comparing the field
                                        // text with the literal built by
                                        // Helper.GetXpathValueString. For example, "A.B", "C", "D"
                                        // give "//A[B/C/D/text()=literal]".
                                        SearchXpath = "//" + objectRecordNavigationPath.Replace(".", "[") + "/" + objectName +
                                                            "/" + sGroupedColumnName + "/text()=" + Helper.GetXpathValueString(SearchRecord.InnerText) + "]";
                                        groupbyisnotatfirstlevel = true;
                                        // Selects nested objects whose grouped field text differs
                                        // from this group's value; these are removed from the copy
                                        // of each record before display.
                                        ExcludeNodePath = "//" + objectName + "[" + sGroupedColumnName + "/text()!=" + Helper.GetXpathValueString(SearchRecord.InnerText) + "]";
                                    }
                                    else
                                    {
                                        SearchXpath = "//" + objectRecordNavigationPath + "[" + sGroupedColumnName + "/text()=" + Helper.GetXpathValueString(SearchRecord.InnerText) + "]";
                                    }
                                    // With a configured replacement separator, the group title is
                                    // rebuilt through ALCommon's separator conversion instead of
                                    // showing the stored multi-value text as is.
                                    if (!string.IsNullOrEmpty(ReplaceWith))
                                    {
                                        string[] multivalue = null;
                                        new ALCommon().ConvertDelimiterSeparatorToSeparator(SearchRecord.InnerText, ReplaceWith, ref sGroupedColumnValue, ref multivalue, false, m_TenantName);
                                    }
                                    else
                                    {
                                        sGroupedColumnValue = SearchRecord.InnerText;
                                    }
                                    break;
                            }

                            // A path starting with "//" is evaluated from the document root, so
                            // this selects matching records anywhere in the search output, not
                            // only below the context node.
                            GroupBySearchRecordsList = iSearchOutputDoc.FirstChild.FirstChild.SelectNodes(SearchXpath);

                            HTML.Append("<tr class=\"TableGroupLevel1Bar\">");
                            HTML.Append("<td class=\"TableGroupLevel1Text\">");
                            // The grouped value is HTML-encoded, while the configured display
                            // label is written as is.
                            HTML.Append(sGroupedColumnDisplayValue + ": " + Helper.EncodetoHTMLString(sGroupedColumnValue));
                            HTML.Append("</td>");
                            HTML.Append("</tr>");
                            HTML.Append("<tr>");

                            HTML.Append("<td>");

                            HTML.Append("<table class=\"BKColorWhite\" cellpadding=\"0\" cellspacing=\"1\" style=\"width: 100%\">");
                            HTML.Append("<tr>");

                            HTML.Append("<td>");

                            HTML.Append("<table class=\"MainTitleBorder\" cellpadding=\"3\" cellspacing=\"1\" style=\"width: 100%\">");
                            // Each group receives only the rows still left under the cap. For
                            // example, with a limit of 10 and 7 rows already rendered, this group
                            // gets at most 3.
                            PrepareDataRow(oHeaderDocument, GroupBySearchRecordsList, HeaderNode, MaxRowCount - TotalRecordCount, groupbyisnotatfirstlevel, ExcludeNodePath, out RecordcountperTable, ref HTML);
                            HTML.Append("</table>");

                            HTML.Append("</td>");
                            HTML.Append("</tr>");
                            HTML.Append("</table>");

                            HTML.Append("</td>");
                            HTML.Append("</tr>");

                            TotalRecordCount += RecordcountperTable;
                            // Grouping stops as soon as the running total reaches the cap exactly;
                            // later distinct values are not rendered.
                            if (TotalRecordCount == MaxRowCount)
                            {
                                break;
                            }
                        }

                        HTML.Append("</table>");
                    }

                    // Reaching the cap exactly is taken to mean more records may exist, so a
                    // localized More link to the configured URL is added.
                    if (TotalRecordCount == MaxRowCount)
                    {
                        HTML.Append("<tr class=\"TableGroupLevel1Bar\">");
                        HTML.Append("<td>");
                        HTML.Append("<table cellpadding=\"0\" cellspacing=\"5\" style=\"width: 100%\">");
                        HTML.Append("<tr>");
                        HTML.Append("<td align=\"right\" class=\"Text\">");
                        HTML.Append("<a Target=\"_self\" href=\"" + morelinkUrl + "\">" + Localization.GetStringByPath("ALResource", InvokerChannel.MyContextData.InputData.Standardparameters.TenantName, InvokerChannel.MyContextData.InputData.Standardparameters.Language, "More_Shared") + "</a>");
                        HTML.Append("</td>");
                        HTML.Append("</tr>");
                        HTML.Append("</table>");
                        HTML.Append("</td>");
                        HTML.Append("</tr>");
                    }
                }
                else
                {
                    // Minus one keeps the no-data message below from being added on top of the
                    // missing-columns error.
                    RecordcountperTable = -1;
                    HTML.Append("<table>");
                    HTML.Append("<tr>");
                    HTML.Append("<td class=\"Text\">");
                    HTML.Append(Localization.GetStringByPath("ALErrorResource", InvokerChannel.MyContextData.InputData.Standardparameters.TenantName, InvokerChannel.MyContextData.InputData.Standardparameters.Language, "ERR_DB_DisplayColumnNotDefined_Shared"));
                    HTML.Append("</td>");
                    HTML.Append("</tr>");
                    HTML.Append("</table>");
                }


                HTML.Append("</td>");
                HTML.Append("</tr>");
                // This tests the count from the last table rendered only. A flat list with no
                // rows, grouping with no distinct values, or a final group that added no rows all
                // lead to the no-data message.
                if (RecordcountperTable == 0)
                {
                    HTML.Append("<tr>");
                    HTML.Append("<td class=\"Text\">");
                    // The header carries the attributes copied from List/Header, so a configured
                    // NoDataFoundMessage overrides the localized default and is written unencoded.
                    if (HeaderNode.Attributes["NoDataFoundMessage"] != null)
                        HTML.Append(HeaderNode.Attributes["NoDataFoundMessage"].Value);
                    else
                        HTML.Append(Localization.GetStringByPath("ALErrorResource", InvokerChannel.MyContextData.InputData.Standardparameters.TenantName, InvokerChannel.MyContextData.InputData.Standardparameters.Language, "ERR_DB_DashboardMain_NoInfoToDisplay"));

                    HTML.Append("</td>");
                    HTML.Append("</tr>");
                }

                HTML.Append("</table>");

                if (m_bShowScrollbar)
                {
                    HTML.Append("</div>");
                }
            }
            catch (Exception ex)
            {
                // The method name passed to the channel identifies where the failure happened;
                // nothing is rethrown.
                InvokerChannel.PrepareError(ex, null, "RenderListHTML");

            }
        }

        /// <summary>
        /// This will prepare data rows in list style
        /// </summary>
        /// <param name="ParentDocument">Xml document obeject other than Search Output</param>
        /// <param name="iSearchRecordList">Search record list</param>
        /// <param name="oHeaderNode">Header nodes object</param>
        /// <param name="MaxRowCount">Total number of rows to be displayed</param>
        /// <param name="GroupbyisnotAtfirstlevel">Group by is not for first level records</param>
        /// <param name="NextlevelExcludeNodePath">Nest level other than group by node</param>
        /// <param name="RowCount">Number of rows added</param>
        /// <param name="HTML">Holds all HTML contents</param>
        private void PrepareDataRow(XmlDocument ParentDocument, XmlNodeList iSearchRecordList, 
                                                            XmlNode oHeaderNode, int MaxRowCount, bool GroupbyisnotAtfirstlevel,
                                                            string NextlevelExcludeNodePath, out int RowCount, 
                                                            ref StringBuilder HTML)
        {

            string displayTextResID = null;
            string displayText = null;
            string sPrepareListRowValue;

            // Rows are counted only when PrepareListRow reports data, so EMPTY_ROW results do not
            // use up the limit. A limit of zero or less never equals the count, so it does not cap
            // the output.
            RowCount = 0;
            //Prepare the header details
            if (oHeaderNode.Attributes["DisplayState"] == null || 
                (oHeaderNode.Attributes["DisplayState"] != null && oHeaderNode.Attributes["DisplayState"].Value == "Yes"))
            {
                // The header row is written when the copied DisplayState attribute is absent or
                // exactly "Yes".
                HTML.Append("<tr class=\"TableHeaderBar\">");

                foreach (XmlNode HeaderColumn in oHeaderNode.SelectNodes("Column"))
                {
                    // Alignment, height and width attributes of the column are inserted into the
                    // markup as they are.
                    HTML.Append("<td class=\"TableHeaderTextLeftPad\" align=\"" + ((XmlElement)HeaderColumn).GetAttribute("Align") + "\" valign=\"Middle\" height=\"" + ((XmlElement)HeaderColumn).GetAttribute("Height") + "\" width=\"" + ((XmlElement)HeaderColumn).GetAttribute("Width") + "\">");

                    // A resource ID takes precedence and is localized for the tenant and language;
                    // otherwise the literal DisplayValue is used.
                    displayTextResID = ((XmlElement)HeaderColumn).GetAttribute("DisplayTextID");
                    if(!string.IsNullOrEmpty(displayTextResID))
                    {
                        displayText = Localization.GetStringByPath("ALResource", InvokerChannel.MyContextData.InputData.Standardparameters.TenantName, InvokerChannel.MyContextData.InputData.Standardparameters.Language, displayTextResID);
                        HTML.Append(displayText);

                    }
                    else
                    {
                        HTML.Append(((XmlElement)HeaderColumn).GetAttribute("DisplayValue"));
                    }

                    HTML.Append("</td>");
                }
                HTML.Append("</tr>");
            }


            //Prepare Data rows

            if (iSearchRecordList.Count > 0)
            {
                XmlNode TempSearchRecord;

                // A scratch element in the header document receives a text copy of each record, so
                // removals made while rendering never touch the search output.
                TempSearchRecord = ParentDocument.CreateElement("TempSearchRecord");

                foreach (XmlNode SearchRecord in iSearchRecordList)
                {

                    // For nested grouping, the record is deep-copied and the nested objects
                    // belonging to other groups are removed before any cells are built.
                    if (GroupbyisnotAtfirstlevel)
                    {
                        TempSearchRecord = ParentDocument.ImportNode(SearchRecord, true);
                        // The matches are materialised into a list first, so removing nodes does
                        // not disturb the iteration.
                        foreach (XmlNode Groupingnode in TempSearchRecord.SelectNodes(NextlevelExcludeNodePath).Cast<XmlNode>().ToList())
                        {
                            // Date exclusions select the field element itself, so its parent
                            // object is removed. Value exclusions already select the object, which
                            // is removed directly.
                            if (Groupingnode.SelectSingleNode("DAY") != null)
                            {
                                Groupingnode.ParentNode.ParentNode.RemoveChild(Groupingnode.ParentNode);
                            }
                            else
                            {
                                Groupingnode.ParentNode.RemoveChild(Groupingnode);
                            }
                        }
                        // The record is rewrapped under its own name so the node passed on has one
                        // child named like the record, the same shape as the flat branch below.
                        TempSearchRecord.InnerXml = "<" + SearchRecord.Name + ">" + TempSearchRecord.InnerXml + "</" + SearchRecord.Name + ">";
                    }
                    else
                    {
                        TempSearchRecord.InnerXml = "<" + SearchRecord.Name + ">" + SearchRecord.InnerXml + "</" + SearchRecord.Name + ">";
                    }

                    // PrepareListRow removes one found object node each time it returns
                    // MORE_TAHN_ONE. Repeating the call therefore renders successive nested items
                    // as separate rows until a call finds none.
                    do
                    {
                        sPrepareListRowValue = PrepareListRow(TempSearchRecord, oHeaderNode, RowCount, ref HTML);

                        if (sPrepareListRowValue == "ADD_ROW" || sPrepareListRowValue == "MORE_TAHN_ONE")
                        {
                            RowCount += 1;
                        }

                        // The inner loop stops the moment the limit is hit, and the outer check
                        // below then stops the remaining records.
                        if (RowCount == MaxRowCount)
                        {
                            break;
                        }
                    }
                    while (sPrepareListRowValue == "MORE_TAHN_ONE");

                    if (RowCount == MaxRowCount)
                    {
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Prepare the header node for a list using configuration data
        /// </summary>
        /// <param name="ParentDocumnet">Xml document obeject other than Search Output</param>
        /// <param name="iConfigurationNode">Channel Configuration node object</param>
        /// <param name="oHeaderNode">Header nodes object</param>
        private void  PrepareListHeader(XmlDocument ParentDocumnet, XmlNode iConfigurationNode, XmlNode oHeaderNode)
        {
            // Copies the List/Header attributes onto the header element, then appends column
            // definitions from the target object, each related entity and each related facet, in
            // that order. Only columns with DisplayState='Yes' are included, and the order is
            // resorted later by the caller.
            XmlNode DisplayLayoutNode = iConfigurationNode.SelectSingleNode("CONFIGURATION/DisplayLayout");
            XmlNode ListConfigNode = DisplayLayoutNode.SelectSingleNode("List/Header");

            // Header-level settings such as DisplayState and NoDataFoundMessage travel on the
            // header element this way and are read later by PrepareDataRow and RenderListHML.
            foreach (XmlNode AttribObj in ListConfigNode.Attributes)
            {
                ((XmlElement)oHeaderNode).SetAttribute(AttribObj.Name, AttribObj.InnerText);
            }
            XmlNode DisplayColumnsNode = DisplayLayoutNode.SelectSingleNode("List/DisplayColumns");

            XmlNode TargetObjectNode = DisplayColumnsNode.SelectSingleNode("TargetObject");

            //Getting target object header columns
            if (TargetObjectNode != null)
            {
                PrepareHeaderColumns(ParentDocumnet, oHeaderNode, TargetObjectNode.SelectNodes("Column[@DisplayState='Yes']"), 
                                            ((XmlElement)TargetObjectNode).GetAttribute("ObjectName"), 
                                            ((XmlElement)TargetObjectNode).GetAttribute("NavigationPath"));
            }

            XmlNodeList RelatedComponentNodes = DisplayColumnsNode.SelectNodes("RelatedEntities/RelatedEntity");

            // Getting related entity header columns
            if (RelatedComponentNodes != null)
            {
                foreach (XmlNode RelatedComponentNode in RelatedComponentNodes)
                {
                    PrepareHeaderColumns(ParentDocumnet, oHeaderNode, RelatedComponentNode.SelectNodes("Column[@DisplayState='Yes']"), 
                                                ((XmlElement)RelatedComponentNode).GetAttribute("ObjectName"), 
                                                ((XmlElement)RelatedComponentNode).GetAttribute("NavigationPath")); 
                }
            }

            XmlNodeList RelatedFacetNodes = DisplayColumnsNode.SelectNodes("RelatedFacets/RelatedFacet");

            // Getting related facet header columns.

            if (RelatedFacetNodes != null)
            {
                foreach (XmlNode RelatedComponentNode in RelatedFacetNodes)
                {
                    PrepareHeaderColumns(ParentDocumnet, oHeaderNode, RelatedComponentNode.SelectNodes("Column[@DisplayState='Yes']"),
                                                ((XmlElement)RelatedComponentNode).GetAttribute("ObjectName"),
                                                ((XmlElement)RelatedComponentNode).GetAttribute("NavigationPath"));
                }
            }
        }

        /// <summary>
        /// Prepare all the header columns.
        /// </summary>
        /// <param name="ParentDocumnet">Xml document obeject other than Search Output</param>
        /// <param name="oHeaderNode">Header nodes object</param>
        /// <param name="iColumnsList">header columns list</param>
        /// <param name="sObjectName">Tohe object name</param>
        /// <param name="sNavigationPath">The navigation path</param>
        private void PrepareHeaderColumns(XmlDocument ParentDocumnet, XmlNode oHeaderNode, XmlNodeList iColumnsList, string sObjectName, string sNavigationPath)
        {
            // Each configured column becomes a fresh Column element in the header document,
            // carrying all its attributes plus copies of its first UrlParam and JavaScriptParam
            // children for link building.
            foreach (XmlNode iColumn in iColumnsList)
            {
                XmlElement oNewHeaderColumn = ParentDocumnet.CreateElement("Column");

                foreach (XmlNode AttribObj in iColumn.Attributes)
                {
                    oNewHeaderColumn.SetAttribute(AttribObj.Name, AttribObj.InnerText);
                }

                if (iColumn.SelectSingleNode("UrlParam") != null)
                {
                    XmlNode NavigationUrlInfo = ParentDocumnet.ImportNode(iColumn.SelectSingleNode("UrlParam"), true);
                    oNewHeaderColumn.AppendChild(NavigationUrlInfo);
                }
                if (iColumn.SelectSingleNode("JavaScriptParam") != null)
                {
                    XmlNode NavigationJavaScriptInfo = ParentDocumnet.ImportNode(iColumn.SelectSingleNode("JavaScriptParam"), true);
                    oNewHeaderColumn.AppendChild(NavigationJavaScriptInfo);
                }
                // These are set after the attribute copy, so the owning object's name and path
                // always replace any same-named attributes on the column itself. Every column can
                // then be resolved against a record independently.
                oNewHeaderColumn.SetAttribute("ObjectName", sObjectName);
                oNewHeaderColumn.SetAttribute("NavigationPath", sNavigationPath);
                oHeaderNode.AppendChild(oNewHeaderColumn);
            }
        }

        /// <summary>
        /// Prepare column data for each row 
        /// </summary>
        /// <param name="iSearchRecord">Record information</param>
        /// <param name="oHeaderNode">Header nodes object</param>
        /// <param name="RowCount">Number of rows added</param>
        /// <param name="HTML">Holds all HTML contents</param>
        /// <returns>Return one of "ADD_ROW", "MORE_TAHN_ONE", "EMPTY_ROW"</returns>
        private string PrepareListRow(XmlNode iSearchRecord, XmlNode oHeaderNode, int RowCount, ref StringBuilder HTML)
        {

            // Writes one table row for a record and returns a status. MORE_TAHN_ONE means a found
            // object node was removed and the caller should render again. ADD_ROW means at least
            // one cell had data. EMPTY_ROW means the row was written and then removed again.
            string sColumnName = null;
            XmlNode objectNode = null;
            XmlNode ContentNode = null;
            XmlNode renditionNode = null;
            bool bAssestRenditionObject = false;
            bool IsDataAvailable = false;
            string formattedDate = null;
            string formattedDateValue = null;
            string currencyType = null;
            string currencyAmount = null;
            string fileFormat = null;
            string thumbnailPath = null;
            string[] br = null;
            string breakSeparator = null;

            // RowCount is the number of rows already added, so the first row uses the first
            // alternate style and rows then alternate.
            if (RowCount % 2 == 0)
            {
                HTML.Append("<tr class=\"AlternateFirstRowBar\">");
            }
            else
            {
                HTML.Append("<tr class=\"AlternateSecondRowBar\">");
            }

            foreach (XmlNode oHeaderColumn in oHeaderNode.SelectNodes("Column"))
            {
                sColumnName = ((XmlElement)oHeaderColumn).GetAttribute("Name");
                fileFormat = "";
                thumbnailPath = "";

                objectNode = ContentNode = null;
                // Resolves the column's object inside the record from its NavigationPath and
                // ObjectName.
                bool isSearchSuccess = Helper.SearchObjectElement(iSearchRecord, ((XmlElement)oHeaderColumn).GetAttribute("NavigationPath"),
                                                            ((XmlElement)oHeaderColumn).GetAttribute("ObjectName"), out objectNode);

                //To prepare the thumbnail value for registered  file type.
                if (objectNode == null && ((XmlElement)oHeaderColumn).GetAttribute("ObjectName").Equals("ASSETRENDITION"))
                {
                    isSearchSuccess = Helper.SearchObjectElement(iSearchRecord, "DIGITALASSET_CURRENTORIGINALRENDITION",
                                                                ((XmlElement)oHeaderColumn).GetAttribute("ObjectName"), out objectNode);
                    if (objectNode != null)
                    {
                        // The leading "//" makes this an absolute search rather than one below
                        // objectNode, so the first FILEFORMAT in that tree is used.
                        fileFormat = objectNode.SelectSingleNode("//FILEFORMAT").InnerText;
                        thumbnailPath = Helper.GetDefaultThumbnailAccordingToFileFormat(InvokerChannel, fileFormat);
                    }
                }

                // Any successful search marks the row for repetition, and the last object found is
                // remembered for removal once the row is finished.
                if (isSearchSuccess)
                {
                    bAssestRenditionObject = isSearchSuccess;
                    renditionNode = objectNode;
                }


                // A cell with content is built when an object was found or a file format is known;
                // otherwise an empty cell keeps the columns aligned.
                if (objectNode != null || (!string.IsNullOrEmpty(fileFormat)))
                {
                    string columnUItype = ((XmlElement)oHeaderColumn).GetAttribute("UIType");
                    string columnCellType = ((XmlElement)oHeaderColumn).GetAttribute("CellType");
                    string columnDataType = ((XmlElement)oHeaderColumn).GetAttribute("DataType");
                    //To prepare the thumbnail value for registered  file type.
                    if (objectNode != null && columnUItype.ToUpper().Contains("FILE"))
                    {
                        // For FILE-type columns the value is looked up by a descendant FIELDNAME
                        // equal to the column name. If there is none and no format is known, the
                        // DEFAULT thumbnail is used.
                        ContentNode = objectNode.SelectSingleNode("descendant::FIELDNAME[text()='" + sColumnName + "']");
                        if (ContentNode == null && string.IsNullOrEmpty(fileFormat))
                        {
                            fileFormat = "DEFAULT";
                            thumbnailPath = Helper.GetDefaultThumbnailAccordingToFileFormat(InvokerChannel, fileFormat);
                        }
                    }

                    // Otherwise the value is the object's child element named after the column.
                    if (objectNode != null && ContentNode == null)
                        ContentNode = objectNode.SelectSingleNode(sColumnName);

                    // Alignment and size attributes from the column are written into the cell as
                    // they are.
                    HTML.Append("<td class=\"Text\" align=\"" + ((XmlElement)oHeaderColumn).GetAttribute("Align") + "\" valign=\"" + ((XmlElement)oHeaderColumn).GetAttribute("Valign") + "\" height=\"" + ((XmlElement)oHeaderColumn).GetAttribute("Height") + "\" width=\"" + ((XmlElement)oHeaderColumn).GetAttribute("Width") + "\">");

                    // A file format alone is enough to render IMAGE and FILE-type cells, because
                    // their thumbnail does not depend on a content node.
                    if (ContentNode != null || (!string.IsNullOrEmpty(fileFormat) && (columnUItype.ToUpper() == "IMAGE" || columnUItype.ToUpper().Contains("FILE"))))
                    {

                        IsDataAvailable = true;
                        columnUItype = ((XmlElement)oHeaderColumn).GetAttribute("UIType");

                        // When the column has a Url attribute, the whole cell content is wrapped
                        // in a link built from the column's parameters and this record.
                        if (((XmlElement)oHeaderColumn).HasAttribute("Url"))
                        {
                            HTML.Append("<a class=\"TextLink\" " + Helper.PrepareNavigationDetails(oHeaderColumn, iSearchRecord, ref InvokerChannel) + " >");
                        }

                        br = null;
                        breakSeparator = null;

                        switch (columnUItype.ToUpper())
                        {
                            case "TEXT":
                                switch (columnDataType.ToUpper())
                                {
                                    // The red span is chosen by a "-" anywhere in the node text.
                                    // CellType CURRENCY and the default need both currency and
                                    // amount; AMOUNT formats the amount alone.
                                    case "CURRENCY":
                                        if (ContentNode.SelectSingleNode("CURRENCY") != null)
                                        {
                                            currencyType = ContentNode.SelectSingleNode("CURRENCY").InnerText;
                                        }
                                        if (ContentNode.SelectSingleNode("AMOUNT") != null)
                                        {
                                            currencyAmount = ContentNode.SelectSingleNode("AMOUNT").InnerText;
                                        }

                                        if (ContentNode.InnerText.Contains("-"))
                                        {
                                            HTML.Append("<span class=\"TextSmallRed\">");
                                        }

                                        switch (columnCellType)
                                        {
                                            case "CURRENCY":
                                                if (!string.IsNullOrEmpty(currencyType) && !string.IsNullOrEmpty(currencyAmount))
                                                    HTML.Append(Helper.GetFormattedCurrency(ref InvokerChannel.MyContextData, currencyType, currencyAmount));
                                                break;
                                            case "AMOUNT":
                                                if (!string.IsNullOrEmpty(currencyAmount))
                                                    HTML.Append(Helper.GetFormattedCurrency(ref InvokerChannel.MyContextData, null, currencyAmount));
                                                break;
                                            default:
                                                if (!string.IsNullOrEmpty(currencyType) && !string.IsNullOrEmpty(currencyAmount))
                                                    HTML.Append(Helper.GetFormattedCurrency(ref InvokerChannel.MyContextData, currencyType, currencyAmount));

                                                break;
                                        }
                                        if (ContentNode.InnerText.Contains("-"))
                                        {
                                            HTML.Append("</span>");
                                        }
                                        break;
                                    case "FLOAT":
                                        // Empty numeric text renders nothing instead of being
                                        // passed to the formatter.
                                        if (!string.IsNullOrEmpty(ContentNode.InnerText))
                                            HTML.Append(Helper.GetFormattedFloat(ref InvokerChannel.MyContextData, ContentNode.InnerText));
                                        break;
                                    case "INTEGER":
                                    case "NUMBER":
                                        if (!string.IsNullOrEmpty(ContentNode.InnerText))
                                            HTML.Append(Helper.GetFormattedNumericField(ref InvokerChannel.MyContextData, ContentNode.InnerText));
                                        break;
                                    default:
                                        // Comma-delimited multi-values are converted to the
                                        // display separator by the cache manager, and the result
                                        // is HTML-encoded.
                                        InvokerChannel.MyContextData.Cachemanger.ConvertDelimiterSeparatorToSeparator(ContentNode.InnerText, ",", ref breakSeparator, ref br, false, ref InvokerChannel.MyContextData.InputData.Standardparameters);
                                        HTML.Append(Helper.EncodetoHTMLString(breakSeparator));
                                        break;
                                }
                                break;
                            case "IMAGE":
                                // A non-empty StaticImage names a fixed theme image under the
                                // tenant path and takes precedence over ImageFile.
                                if (((XmlElement)oHeaderColumn).GetAttribute("StaticImage") != "")
                                {
                                    HTML.Append("<img src=\"/" + InvokerChannel.MyContextData.InputData.Standardparameters.TenantName + "/App_Themes/" + InvokerChannel.MyContextData.Cachemanger.AppThemeNameConstant + "/Images/" + ((XmlElement)oHeaderColumn).GetAttribute("StaticImage") + "\" border=\"0\" align=\"middle\" />");
                                }
                                else if (((XmlElement)oHeaderColumn).HasAttribute("ImageFile"))
                                {

                                    int thumbnailImageHeight = 0;
                                    int thumbnailImageWidth = 0;
                                    // Size comes from the object's stored dimensions, and the
                                    // image source comes from the column's ImageFile attribute. A
                                    // known file format forces a 125 by 125 box for the default
                                    // thumbnail.
                                    if (objectNode != null)
                                    {
                                        Helper.GetImageHeightWidth(objectNode, out thumbnailImageHeight, out thumbnailImageWidth);

                                        thumbnailPath = ((XmlElement)oHeaderColumn).GetAttribute("ImageFile");
                                    }
                                    if (!string.IsNullOrEmpty(fileFormat))
                                    {
                                        thumbnailImageHeight = thumbnailImageWidth = 125;
                                    }
                                    // Digital Library assets whose grandparent carries
                                    // ASSETEXPIRED "1" get an absolutely positioned overlay. The
                                    // overlay is sized to the image, or 125 by 125 when either
                                    // dimension is zero.
                                    if (InvokerChannel.ChannelType.Equals("Digital Library") && objectNode.ParentNode.ParentNode != null)
                                    {
                                        XmlNode expiryNode = objectNode.ParentNode.ParentNode.SelectSingleNode("ASSETEXPIRED");
                                        if (expiryNode != null && expiryNode.InnerXml == "1")
                                        {
                                            if (thumbnailImageHeight == 0 || thumbnailImageWidth == 0)
                                            {
                                                var sExpiredImagePath = string.Format("/{0}/App_Themes/{1}/images/{2}/THB_Asset-Expired.png", InvokerChannel.MyContextData.InputData.Standardparameters.TenantName, InvokerChannel.MyContextData.Cachemanger.AppThemeNameConstant, InvokerChannel.MyContextData.Cachemanger.CultureNameConstant);
                                                HTML.AppendFormat("<div class='THBOver' style='background-image: url({0}); position:absolute; width:125px; height:125px;'></div>", sExpiredImagePath);
                                            }
                                            else
                                            {
                                                var sExpiredImagePath = string.Format("/{0}/App_Themes/{1}/images/{2}/THB_Asset-Expired.png", InvokerChannel.MyContextData.InputData.Standardparameters.TenantName, InvokerChannel.MyContextData.Cachemanger.AppThemeNameConstant, InvokerChannel.MyContextData.Cachemanger.CultureNameConstant);
                                                HTML.AppendFormat("<div class='THBOver' style='background-image: url({0}); position:absolute; width:{1}px; height:{2}px;'></div>", sExpiredImagePath, thumbnailImageWidth, thumbnailImageHeight);
                                            }
                                        }

                                    }

                                    // A zero dimension leaves the image at its natural size
                                    // instead of forcing a zero-width style.
                                    if (thumbnailImageHeight == 0 || thumbnailImageWidth == 0)
                                    {
                                        HTML.Append("<img border=\"0\" src=\"" + thumbnailPath + "\" valign=\"middle\" align=\"center\"/>");
                                    }
                                    else
                                    {
                                        HTML.Append("<img border=\"0\" src=\"" + thumbnailPath + "\" valign=\"middle\" align=\"center\" style=\"width:" + thumbnailImageWidth + "px;height:" + thumbnailImageHeight + "px\"/>");
                                    }
                                }
                                break;
                            case "DATE":
                                // Fewer than three child nodes renders an empty date cell.
                                if (ContentNode.ChildNodes.Count >= 3)
                                {
                                    Helper.GetFormatedDate(ref InvokerChannel.MyContextData, ContentNode, out formattedDate, out formattedDateValue);
                                    HTML.Append(formattedDate);
                                }
                                break;
                            case "FILE":
                                if (ContentNode != null)
                                {
                                    // The file name is read from the NAME sibling of the matched
                                    // field.
                                    string fileName = ContentNode.ParentNode.SelectSingleNode("NAME").InnerText;
                                    HTML.Append(Helper.EncodetoHTMLString(fileName));
                                }
                                break;
                            case "FILEIMAGE":
                                if (ContentNode != null)
                                {
                                    // The PATH sibling is turned into an image URL. It is stored
                                    // on the shared header column as ImageFile, so the IMAGE
                                    // branch and later rows read that attribute.
                                    InvokerChannel.MyContextData.Cachemanger.PrepareImagePath(ContentNode.ParentNode.SelectSingleNode("PATH").InnerText, ref thumbnailPath, ref InvokerChannel.MyContextData.InputData.Standardparameters);
                                }

                                ((XmlElement)oHeaderColumn).SetAttribute("ImageFile", thumbnailPath);

                                //To render the image as mentioned in condition, in place of specified fileImage
                                goto case "IMAGE";
                            case "TREEVIEW":
                                switch (columnCellType)
                                {
                                    //To concatenate the multi valued node values.
                                    case "LIST":
                                        // The LIST cell type splits the multi-value text into an
                                        // array and renders each item as its own encoded row in a
                                        // nested table; other cell types render the joined text.
                                        InvokerChannel.MyContextData.Cachemanger.ConvertDelimiterSeparatorToSeparator(ContentNode.InnerText, ",", ref breakSeparator, ref br, true, ref InvokerChannel.MyContextData.InputData.Standardparameters);

                                        HTML.Append("<table cellpadding=\"0\" cellspacing=\"1\" style=\"width: 100%\" >");
                                        if (br != null)
                                        {
                                            foreach (string data in br)
                                            {
                                                HTML.Append("<tr>");
                                                HTML.Append("<td class=\"Text\">");
                                                HTML.Append(Helper.EncodetoHTMLString(data));
                                                HTML.Append("</td>");
                                                HTML.Append("</tr>");
                                            }
                                        }
                                        HTML.Append("</table>");
                                        break;
                                    default:
                                        InvokerChannel.MyContextData.Cachemanger.ConvertDelimiterSeparatorToSeparator(ContentNode.InnerText, ",", ref breakSeparator, ref br, false, ref InvokerChannel.MyContextData.InputData.Standardparameters);
                                        HTML.Append(Helper.EncodetoHTMLString(breakSeparator));

                                        break;
                                }
                                break;
                            default:
                                //Render the node as such.
                                HTML.Append(Helper.EncodetoHTMLString(ContentNode.InnerText));
                                break;
                        }
                        if (((XmlElement)oHeaderColumn).HasAttribute("Url"))
                        {
                            HTML.Append("</a>");
                        }
                    }

                    // The cell closes even when no branch wrote content, so every column still
                    // gets a td.
                    HTML.Append("</td>");
                }
            	else
            	{
            		HTML.Append("<td></td>");
            	}
            }


            HTML.Append("</tr>");

            //For the assest rendition node, the record will be added again.
            if (bAssestRenditionObject)
            {
                // Removing the found node from the record copy means the next call finds the next
                // object on that path. This is what lets PrepareDataRow loop until no object
                // remains.
                renditionNode.ParentNode.RemoveChild(renditionNode);
                return "MORE_TAHN_ONE";

            }

            if (IsDataAvailable)
            {
                return "ADD_ROW";
            }
        	// No cell had data, so no nested rows were written. The last "<tr" is therefore this
        	// row's opening tag, and everything from it to the end is dropped.
        	HTML.Remove(HTML.ToString().LastIndexOf("<tr"), HTML.Length - HTML.ToString().LastIndexOf("<tr"));
            return "EMPTY_ROW";

        }


        #endregion
    }
    
}
