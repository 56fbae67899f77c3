namespace Welbeza.Services.Engines.ReportEngine
{
    #region "Namespace"
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Text;
    using System.Collections;
    using System.Xml.Linq;
    using System.Xml.XPath;
    using System.Data;
    using System.IO;
    using System.Globalization;
    using DocumentFormat.OpenXml.Packaging;
    using DocumentFormat.OpenXml;
    using DocumentFormat.OpenXml.Spreadsheet;
    #endregion

    #region "Class"
    public partial class Report_Engine : ALBaseEngine
    {
#region "Hierarichal

        /// <summary>
        /// This method finds out the data nodes directly under the group as per the specified level.
        /// </summary>
        /// <param name="parentNode">XElement Object containing the group</param>
        /// <param name="relationshipList">List of relationships</param>
        /// <param name="currLevel">Current level in the heirarchy</param>
        /// <param name="totalLevels">Total levels in the hierarchy</param>
        /// <param name="dataXML">Out string representing the data as XML</param>
        /// <returns>(out) string representing the data as XML and success or failure string representing
        /// the method call result</returns>
        private string GetDataNodesForGroup(XElement parentNode, List<string> relationshipList,
                int currLevel, int totalLevels, ref string dataXML)
        {
            IEnumerable<XElement> result = null;
            string xmlString = null;
            int item_Count = 0;
            string str_Error = null;
            List<string> repeat_relationships = new List<string>();
            try
            {
                // Figure out the data nodes as per the config level
                if ((currLevel - 1) == totalLevels)
                {
                    foreach (string relationship in relationshipList)
                    {
                        result = parentNode.Elements(relationship);
                        if (result != null && result.Count() > 0)
                        {
                            // Just in case there are more thanone node of the same relationship (it is designed as within a single reationship if there are more than one node just pick the first one.)
                            result = result.Elements();
                            // A relationship counts as repeating only when its node holds more
                            // than one child item.
                            if (result != null && result.Count() > 1)
                            {
                                repeat_relationships.Add(relationship);
                            }
                        }
                    }
                }

                // for items without relationship
                if (repeat_relationships.Count > 0)
                {
                    //copy the group, create multiple rows.
                    result = null;
                    StringBuilder sb_xml = new StringBuilder();
                    foreach (string repeat_relationship in repeat_relationships)
                    {
                        XElement dummyGroup = null;
                        XElement removeNode = null;
                        XElement relationNode = null;
                        result = parentNode.Elements(repeat_relationship);
                        if (result != null && result.Count() > 0)
                        {
                            // Just in case there are more thanone node of the same relationship (it is designed as within a single reationship if there are more than one node just pick the first one.)
                            result = result.Elements();
                            if (result != null)
                            {
                                item_Count = result.Count();
                                for (int itr_Items = 0; itr_Items < item_Count; itr_Items++)
                                {
                                    // Each output row is a deep copy of the whole group. It keeps
                                    // one item of this relationship and drops the other repeating
                                    // relationships, so items from different relationships never
                                    // share a row. For example, two relationships with 3 and 2
                                    // items give 5 rows, not 6.
                                    dummyGroup = new XElement(parentNode);
                                    relationNode = dummyGroup.Element(repeat_relationship);
                                    relationNode.ReplaceAll(result.ElementAt(itr_Items));
                                    foreach (string removable in repeat_relationships)
                                    {
                                        if (removable != repeat_relationship)
                                        {
                                            removeNode = dummyGroup.Element(removable);
                                            if (removeNode != null)
                                            {
                                                removeNode.Remove();
                                            }
                                        }
                                    }
                                    sb_xml.Append(dummyGroup.ToString());
                                }
                            }
                        }
                    }
                    // The result is a run of sibling elements with no single root, so callers must
                    // wrap it before parsing it as one document.
                    xmlString = sb_xml.ToString();
                }
                else
                {
                    xmlString = parentNode.ToString();
                }

                // On an exception, dataXML is left as it was and only the error code is returned.
                dataXML = xmlString;
            }
            catch (Exception)
            {
                str_Error = "Err_AdhocReport_Report_Group_Data";
            }
            
            return str_Error;
        }

        /// <summary>
        /// This method aggregates the data.
        /// </summary>
        /// <param name="aggregationColumns">IEnumerable object containing info as to what columns are to be aggregated</param>
        /// <param name="GroupXML">String containing the group data as XML</param>
        /// <param name="str_TargetObjectTypeName"></param>
        /// <param name="str_TargetObjectPK"></param>
        /// <param name="sb_HierarichalXML"> StringBuilder object containing the aggregated values and heirarchical xml</param>
        /// <returns>(out) StringBuilder object containing the aggregated values and heirarchical xml
        /// and (return value) Error code if any error faced while getting data</returns>
        private string AggregateData(IEnumerable<AggregationConfig> aggregationColumns,  string GroupXML,
                string str_TargetObjectTypeName, string str_TargetObjectPK, ref StringBuilder sb_HierarichalXML)
        {
            string heirarchyLevel = null;
            decimal aggregatedValue = 0;
            IEnumerable<XElement> result = null;
            string str_Error = null;
            XElement xEle_GroupData = null;

            try
            {
                xEle_GroupData = XElement.Parse(GroupXML);
                
                Func<List<string>, decimal> AggregationFunction = null;
                foreach (AggregationConfig aggregationConfig in aggregationColumns)
                {
                    AggregationFunction = null;
                    result = null;
                    // When the node name equals the relationship, the column sits directly on the
                    // target object. Duplicate target objects are then removed by primary key so
                    // that each is counted once.
                    if (aggregationConfig.NodeName == aggregationConfig.RelationshipName)
                    {
                        result = xEle_GroupData.Elements(str_TargetObjectTypeName).Distinct(new XElementComparer(str_TargetObjectPK)).Elements(aggregationConfig.ColumnName);
                    }
                    else
                    {
                        // Rows copied from one target object (same primary key) carry copies of the
                        // same related node; each such node is counted once per target object.
                        result = xEle_GroupData.Elements(str_TargetObjectTypeName).GroupBy(t => (string)t.Element(str_TargetObjectPK))
                            .SelectMany(g => g.Elements(aggregationConfig.RelationshipName).Elements(aggregationConfig.NodeName).Distinct<XElement>(XNode.EqualityComparer)).Elements(aggregationConfig.ColumnName);
                    }

                    if (aggregationConfig.FieldDataType == "CURRENCY")
                    {
                        // Currency columns aggregate their AMOUNT child rather than the column
                        // text.
                        result = result.Elements("AMOUNT");
                    }

                    // Delegate it to the aggregation function
                    switch (aggregationConfig.AggregationFunc)
                    {
                        case "SUM":
                            AggregationFunction = GetSum;
                            break;
                        case "MAX":
                            AggregationFunction = GetMax;
                            break;
                        case "MIN":
                            AggregationFunction = GetMin;
                            break;
                        case "AVG":
                            AggregationFunction = GetAvg;
                            break;
                        case "COUNT":
                            AggregationFunction = GetCount;
                            break;
                        // An unknown function leaves the selector null, which makes Aggregate
                        // throw. The loop then stops, and the error code reports it.
                        default:
                            break;
                    }

                    heirarchyLevel = aggregationConfig.RelationshipName + "." + aggregationConfig.ColumnName;
                    aggregatedValue = result.Aggregate(new List<string>(), AggregateValues, AggregationFunction);
                    // Each aggregate is appended as an XML attribute named "Relationship.Column".
                    // The value is in single quotes and uses the current culture's number format.
                    sb_HierarichalXML.AppendFormat(" {0}='{1}'", heirarchyLevel, aggregatedValue.ToString());
                }
            }
            catch (Exception)
            {
                str_Error = "Err_AdhocReport_Report_Aggregate_Data";
            }

            return str_Error;
        }

        /// <summary>
        /// This Method sorts the given group.
        /// This method is added in place of anonymous function because, writing the func creating the lamda expression
        /// was giving somewhat difficulties.
        /// </summary>
        /// <param name="groupBySortOrder">Group Sort Order as a string</param>
        /// <param name="groups">IEnumerable of GroupByQueryResult</param>
        /// <returns>(out) IEnumerable of GroupByQueryResult sorted as specified.
        /// A string containing success or failure of the method functionality as a return value</returns>
        private string GetSortedGroup(string groupBySortOrder,
                ref IEnumerable<GroupByQueryResult> groups)
        {
            string str_Error = null;
            try
            {
                switch (groupBySortOrder)
                {
                    case "ASCENDING":
                        groups = groups.OrderBy(groupSortFunc);
                        break;
                    case "DESCENDING":
                        groups = groups.OrderByDescending(groupSortFunc);
                        break;
                    default:
                        break;
                }
            }
            catch (Exception)
            {
                str_Error = "Err_AdhocReport_Report_Sorting_Groups";
            }
            
            return str_Error;
        }

        /// <summary>
        /// Based on the Sort config, sorts the given data n levels.
        /// </summary>
        /// <param name="sortColumns">Config information of sort columns</param>
        /// <param name="dataXML">XML containing data to be sorted</param>
        private string GetNLevelSortedData(IEnumerable<SortConfig> sortColumns,
                ref string dataXML)
            
        {
            IOrderedEnumerable<XElement> result = null;
            string str_Error = null;
            XDocument xDoc_Data = null;

            try
            {
                xDoc_Data = XDocument.Parse(dataXML);
                foreach (SortConfig sortConfig in sortColumns)
                {
                    // Only columns that are not group columns take part here. The first one sets
                    // the primary order, and each later one adds a secondary key in config order.
                    if (sortConfig.GroupByLevel == "NONE")
                    {
                        string tempRelationName = sortConfig.RelationshipName;
                        string tempColumnName = sortConfig.ColumnName;
                        string tempNodeName = sortConfig.NodeName;
                        string tempFieldType = sortConfig.FieldDataType;

                        Func<XElement, object> keySelector = (XElement xEle) =>
                        {
                            // A missing column path passes null to FormatValueForSortType, so rows
                            // without the field still get a sort key.
                            object Value = "";
                            XElement xEle_Column = null;
                            if (tempRelationName == tempNodeName)
                            {
                                xEle_Column = xEle.Element(tempColumnName);
                            }
                            else
                            {
                                xEle_Column =
                                    xEle.Element(tempRelationName);
                                if (xEle_Column != null)
                                {
                                    xEle_Column = xEle_Column.Element(tempNodeName);
                                }
                                if (xEle_Column != null)
                                {
                                    xEle_Column = xEle_Column.Element(tempColumnName);
                                }
                            }

                            Value = FormatValueForSortType(xEle_Column, tempFieldType);
                            return Value;
                        };
                        if (result == null)
                        {
                            switch (sortConfig.SortOrder)
                            {
                                case "ASCENDING":
                                    result = xDoc_Data.Root.Elements().OrderBy(keySelector);
                                    break;
                                case "DESCENDING":
                                    result = xDoc_Data.Root.Elements().OrderByDescending(keySelector);
                                    break;
                            }
                        }
                        else
                        {
                            switch (sortConfig.SortOrder)
                            {
                                case "ASCENDING":
                                    result = result.ThenBy(keySelector);
                                    break;
                                case "DESCENDING":
                                    result = result.ThenByDescending(keySelector);
                                    break;
                            }
                        }
                    }
                }

                // When no sort column applies, the XML is returned unchanged.
                if (result != null)
                {
                    xDoc_Data.Root.ReplaceNodes(result);
                    dataXML = xDoc_Data.ToString();
                }
            }
            catch (Exception)
            {
                str_Error = "Err_AdhocReport_Report_Sorting_Data";
            }

            return str_Error;
        }
        #endregion
        #region "Excel"

        /// <summary>
        ///         This Method performs below list of operations.
        ///     1> It gets filecollextion, adhocconfig xml.[filecolleciton xml will be same for 
        ///        both report viewer Pdf and excel, this file collection xml has to be passed
        ///        to Client application. It has 2 or 3 childNode based on the tenant containing 
        ///        Path   : Excel file path
        ///        Name   : Excel File Name 
        ///        ReportName : The UserFriendly Name of the Report to be downla loaded.
        ///     2> from adadhoc config it gets display xml ->create excel from dataset and desplay xml.
        ///     3> Creates a path for xml spreadsheet format. with export table as a Text Box.
        ///     4> Loads,XmlColumn and Column Definition Element xml, style xml into the export data
        ///        of datatable loaded from transaction server, by creating OpenXml Doc.
        ///     5> Creates text box for each cell and append data, depends on column size, and datatype
        ///        with merged cell enabled.
        ///     6> Returns the ErrorCollectionXml
        /// </summary>
        /// <param name="AdHocConfig">Stores the config data of the report configurarion
        /// from the in various in xml format</param>
        /// <param name="FileCollectionXML">FileCollectionXML generates file names and saved path info. 
        /// Which is required for generating print out(generated pdf file) for client.</param>
        /// <returns></returns>
        private string generateExcel(String AdHocConfig, ref DataSet DS_Result, string tenantName, out string FileCollectionXML)
        {
            ALErrorCommon objErrCommon;
            string str_FilePath;
            string str_ExcelFileName,
                str_TargetObjectTypeName,
                str_DisplayConfigXML,
                str_DisplayReportName;
            string str_TempDir;
            string str_JobId;
            string str_Error = null;
            XDocument xDoc_Config;
            XElement xEle_DisplayConfig;

            FileCollectionXML = null;
            base.TenantName = tenantName;

            // Gets the config data via XMl Attribute.
            try
            {
                objErrCommon = new ALErrorCommon();

                // Data that should be represented in the excel is obtained here
                str_DisplayConfigXML = ALCommon.GetInnerValue(ref AdHocConfig, "<ADHOCDISPLAYCOLUMNSCONFIG>", "</ADHOCDISPLAYCOLUMNSCONFIG>");

                // Get the target object type as the excel Sheet name
                str_TargetObjectTypeName = ALCommon.GetInnerValue(ref AdHocConfig, "<ADHOCTARGETOBJECTTYPENAME>", "</ADHOCTARGETOBJECTTYPENAME>");

                // Get the user friendly report name
                str_DisplayReportName = ALCommon.GetInnerValue(ref AdHocConfig, "<ADHOCREPORTNAME>", "</ADHOCREPORTNAME>");

                
                // Get the excel File name
                str_ExcelFileName = ALCommon.GetInnerValue(ref AdHocConfig, "<ADHOCREPORTEXCELFILENAME>", "</ADHOCREPORTEXCELFILENAME>");

                
                
                // Check if the report is auto-generated
                str_JobId = ALCommon.GetInnerValue(ref AdHocConfig, "<REPORTSCHEDULERID>", "</REPORTSCHEDULERID>");

                str_FormatXMLPath = ALCommon.GetInnerValue(ref AdHocConfig, "<FORMATXMLPATH>", "</FORMATXMLPATH>");
                str_CultureInfo = ALCommon.GetInnerValue(ref AdHocConfig, "<FORMATCULTURENAME>", "</FORMATCULTURENAME>");
                

                xDoc_Config = XDocument.Parse(str_DisplayConfigXML);
                xEle_DisplayConfig = xDoc_Config.Root;
                if (xEle_DisplayConfig == null)
                {
                    objErrCommon.AppendError("ERR_ADHOCREPORT_REPORTENGINE_DISPLAYCONFIGNULL", this.GetType().ToString(), "GenerateExcelForAdHocReport", null, str_Error);
                    return objErrCommon.ErrorCollectionXML;
                }

                // Each session exports into its own folder under the temp path, and the folder is
                // created on first use.
                str_TempDir = ALCommon.GetTempPath() + "\\" + SessionID + "\\ExportedData";
                if (!Directory.Exists(str_TempDir))
                {
                    Directory.CreateDirectory(str_TempDir);
                }

                // Get the whole path combining the excel file name.
                str_FilePath = str_TempDir + "\\" + str_ExcelFileName;
                // Normalise the export folder to a full path ending in exactly one separator.
                // Without the trailing separator, a sibling folder whose name starts with
                // "ExportedData" would also pass the prefix test below.
                string str_FullTempDir = Path.GetFullPath(str_TempDir).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
                // The file name comes from the report config, so it can contain ".." or be rooted.
                // Resolving the combined path and requiring it to start with the export folder
                // keeps the workbook inside this session's folder. The comparison ignores case to
                // match how Windows compares paths.
                if (!Path.GetFullPath(str_FilePath).StartsWith(str_FullTempDir, StringComparison.OrdinalIgnoreCase))
                {
                    throw new ArgumentException("The excel file name must refer to a file within the export folder.", "AdHocConfig");
                }

                PrepareSpreadSheetXML(str_ExcelFileName, "ExportedData", ref DS_Result, xEle_DisplayConfig, str_TargetObjectTypeName, str_FilePath);

                // Scheduled jobs get no REPORTNAME element. Interactive exports include it for the
                // client.
                if (string.IsNullOrEmpty(str_JobId))
                {
                    // The values are XML-escaped before they are joined into the string.
                    FileCollectionXML = @"<FILECOLLECTION><FILE><PATH>" + System.Security.SecurityElement.Escape(str_FilePath) + "</PATH><NAME>" + System.Security.SecurityElement.Escape(str_ExcelFileName) + "</NAME><REPORTNAME>" + System.Security.SecurityElement.Escape(str_DisplayReportName) + "</REPORTNAME></FILE></FILECOLLECTION>";
                }
                else
                {
                    FileCollectionXML = @"<FILECOLLECTION><FILE><PATH>" + System.Security.SecurityElement.Escape(str_FilePath) + "</PATH><NAME>" + System.Security.SecurityElement.Escape(str_ExcelFileName) + "</NAME></FILE></FILECOLLECTION>";
                }
            }
            catch (Exception ex)
            {
                // Let the caller know about the problem.
                // Note: Throw may change the call stack which may be helpful for
                //       the caller in diagnosis. Hence avoiding "throw;" statement.
                throw ex;
            }

            return str_Error;
        }
        private string PrepareSpreadSheetXML(string str_WorkbookName, string WorkSheetName, ref DataSet DS_Result, XElement xEle_DisplayConfig, string str_TargetObjectTypeName, string str_DestinationPath)
        {
            #region Variable Declaration

            IOrderedEnumerable<XElement> result_Pivot = null;
            IOrderedEnumerable<XElement> result = null;
            IEnumerable<XElement> ColumnList = null;
            XElement xEle_title = null;
            XElement xEle_Width = null;
            String str_Width = null,
                str_DataType = null,
                str_RowCellData = null;
            int int_ColIndex = 0,
                int_Width = 0,
                int_RowCount = 0;
            double int_WdValue;
            int int_ColCount;

            #endregion
            try
            {
                customculture_Object = new CultureInfo(str_CultureInfo);
                using (SpreadsheetDocument document = SpreadsheetDocument.Create(str_DestinationPath, SpreadsheetDocumentType.Workbook))
                {
                    WorkbookPart wbp = null;
                    WorksheetPart wsp = null;
                    OpenXmlWriter writer = null;
                    WorkbookStylesPart stylePart = null;
                    List<OpenXmlAttribute> Attrs = null;
                    Sheets sheets = null;
                    Sheet sheet = null;

                    // SuperFast compression favours save speed over file size.
                    document.CompressionOption = System.IO.Packaging.CompressionOption.SuperFast;
                    //set the compressionoption to superfast, can be used for excel file with single tab, fast saving and loading with compression is not much needed here.
                    //by default excellink uses maximum.
                    wbp = document.AddWorkbookPart();
                    //add a worksheet with name,id
                    wbp.Workbook = new Workbook();
                    wsp = wbp.AddNewPart<WorksheetPart>();

                    sheets = wbp.Workbook.AppendChild<Sheets>(new Sheets());
                    // The workbook has one sheet, with SheetId 1, linked to the worksheet part by
                    // its relationship id.
                    sheet = new Sheet() { Id = document.WorkbookPart.GetIdOfPart(wsp), SheetId = 1, Name = WorkSheetName };
                    sheets.AppendChild(sheet);

                    stylePart = wbp.AddNewPart<WorkbookStylesPart>();
                    stylePart.Stylesheet = CreateStylesheet(customculture_Object);

                    // The worksheet is written through a streaming writer, so elements must be
                    // opened and closed strictly in schema order: Columns, then SheetData, then
                    // the Rows.
                    writer = OpenXmlWriter.Create(wsp);
                    Attrs = new List<OpenXmlAttribute>();
                    Func<XElement, object> keySelector1 = (xEle) =>
                        {
                            return Convert.ToInt32(xEle.Element("ROWID").Value);
                        };
                    Func<XElement, object> keySelector2 = (xEle) =>
                    {
                        return Convert.ToInt32(xEle.Element("GROUPBYLEVEL").Value);
                    };
                    // Grouped columns come first, ordered by their numeric GROUPBYLEVEL, and are
                    // then followed by the ungrouped columns ordered by ROWID. The header row, the
                    // column widths and every data row all walk this same sequence, so they line
                    // up cell for cell. Convert.ToInt32 throws if either value is not numeric.
                    result_Pivot = xEle_DisplayConfig.XPathSelectElements("CONFIGCOLUMNS[GROUPBYLEVEL != 'None']").OrderBy<XElement, object>(keySelector2);
                    result = xEle_DisplayConfig.XPathSelectElements("CONFIGCOLUMNS[GROUPBYLEVEL = 'None']").OrderBy<XElement, object>(keySelector1);

                    ColumnList = result_Pivot;
                    // OrderBy never returns null, so in practice only the Concat branch runs.
                    if (ColumnList != null)
                    {
                        ColumnList = ColumnList.Concat(result);
                    }
                    else
                    {
                        ColumnList = result;
                    }
                    int_ColCount = ColumnList.Count();

                    writer.WriteStartElement(new Worksheet());

                    //append columns defenition and attributes for all columns
                    writer.WriteStartElement(new Columns()); //start Columns
                    foreach (XElement xEle_Column in ColumnList)
                    {
                        xEle_title = xEle_Column.Element("FIELDTITLE");
                        if (xEle_title != null)
                        {
                            xEle_Width = xEle_Column.Element("WIDTH");
                            if (xEle_Width != null)
                            {
                                str_Width = xEle_Width.Value;
                            }
                            // str_Width is declared outside the loop and never reset. A column
                            // with no WIDTH element therefore inherits the previous column's width
                            // and only falls back to a type default when that is also empty.
                            if (string.IsNullOrEmpty(str_Width))
                            {
                                str_DataType = xEle_Column.Element("FIELDDATATYPE").Value;

                                switch (str_DataType.ToUpper())
                                {
                                    case ("DATE"):
                                    case ("FLOAT"):
                                    case ("NUMBER"):
                                    case ("CURRENCY"):
                                        str_Width = "120";
                                        break;
                                    case ("DATETIME"):
                                        str_Width = "150";
                                        break;
                                    default:
                                        str_Width = "200";
                                        break;
                                }
                            }
                            int_Width = Convert.ToInt32(str_Width);
                            // This is integer division, done before the result is widened to
                            // double, so the fraction is dropped. For example, 250 gives (250-5)/5
                            // = 49, and 120 gives 115/5 = 23 rather than 23.0. A width below 5
                            // gives zero or a negative value.
                            int_WdValue = (int_Width - 5) / 5;

                            // The index grows only for columns that have a title, while every
                            // column still gets a data cell. A column without a title would shift
                            // later widths onto the wrong columns.
                            int_ColIndex++;
                            //Excel supports only add minimum of 1 character padding, so this width doesnt work. instead using below calculation.
                            //http://msdn.microsoft.com/en-us/library/documentformat.openxml.spreadsheet.column_properties.aspx
                            //width = ((250(img width) - 5 Excel lost width(MDW letters width in 5 pixels))/5(width of character, I,O letters are wide 1 pixels smaller)
                            // ~40 char = 250 pixel.
                            Attrs.Clear();
                            // Each col element covers just one column, so min and max are both the
                            // one-based index of that column.
                            Attrs.Add(new OpenXmlAttribute("min", null, int_ColIndex.ToString()));
                            Attrs.Add(new OpenXmlAttribute("max", null, int_ColIndex.ToString()));
                            Attrs.Add(new OpenXmlAttribute("width", null, int_WdValue.ToString()));
                            Attrs.Add(new OpenXmlAttribute("customWidth", null, "1"));
                            writer.WriteStartElement(new Column(), Attrs);
                            writer.WriteEndElement();
                        }

                    }//end foreach
                    writer.WriteEndElement();//end columns OpenXmlWriter

                    writer.WriteStartElement(new SheetData());//start SheetData
                    writer.WriteStartElement(new Row());

                    foreach (XElement xEle_Column in ColumnList)
                    {
                        int_RowCount++;
                        xEle_title = xEle_Column.Element("FIELDTITLE");
                        if (xEle_title != null)
                        {
                            // The header row is written with a string type and the header style.
                            str_RowCellData += printCellData_Xml(xEle_title.Value, "String", true, true, writer, Attrs, true);
                        }
                    }
                    writer.WriteEndElement(); //End Row

                    CreateExcelDataRows(xEle_DisplayConfig, ColumnList, ref DS_Result,
                                        str_TargetObjectTypeName, false,
                                        writer, Attrs); // start writing data row

                    writer.WriteEndElement(); //End SheetData
                    writer.WriteEndElement();
                    writer.Close(); //End Worksheet

                    document.Close();
                }
            }
            catch (Exception ex)
            {
                // Let the caller know about the problem.
                // Note: Throw may change the call stack which may be helpful for
                //       the caller in diagnosis. Hence avoiding "throw;" statement.
                throw ex;
            }
            return null;
        }
        /// <summary>
        ///        This method Loads the display data in to Excel.
        /// </summary>
        /// <param name="ColumnList">IEnumerable type with Column Configuration</param>
        /// <param name="DS_Result">DataSet is having the reslutset data</param>
        /// <param name="objectName"></param>
        private void CreateExcelDataRows(XElement xEle_DisplayConfig, IEnumerable<XElement> ColumnList, ref DataSet DS_Result, string objectName, bool FromGroupData, OpenXmlWriter writer, List<OpenXmlAttribute> CellAttrs)
        {
            string str_Data = "";
            StringBuilder sb = null;
            List<FieldInfo> FieldInfoList = new List<FieldInfo>();
            FieldInfo obj_FieldInfo = null;
            string str_DataType = null;
            DataTable dt_Data = null;
            DataRow dr_DataRow = null;
            Object obj_cellData = null;
            StringBuilder sb_XmlData = null;
            IEnumerable<XElement> result = null;
            string[] str_Sort = null;
            string str_Comma = null,
                str_SortLevel = null,
                str_OrderType = null;
            int sortLevel = 0;

            sb = new StringBuilder(50);

            foreach (XElement xEle_Column in ColumnList)
            {
                obj_FieldInfo = new FieldInfo();
                obj_FieldInfo.RelationShipName = xEle_Column.Element("RELATIONSHIPNAME").Value;
                obj_FieldInfo.ObjectName = xEle_Column.Element("OBJECTNAME").Value;
                obj_FieldInfo.FieldName = xEle_Column.Element("FIELDNAME").Value;
                obj_FieldInfo.DataType = xEle_Column.Element("FIELDDATATYPE").Value;
                FieldInfoList.Add(obj_FieldInfo);
            }

            // Rows are written only when the first table has data. Otherwise the sheet holds just
            // the header row.
            if (DS_Result.Tables.Count > 0 && DS_Result.Tables[0].Rows.Count > 0)
            {
                dt_Data = DS_Result.Tables[0];
                sb_XmlData = new StringBuilder(50);
                result = xEle_DisplayConfig.XPathSelectElements("CONFIGCOLUMNS[SORTORDER != 'None']");
                if (result.Count() > 0)
                {
                    str_Sort = new string[result.Count()];
                    foreach (XElement xEle_Sort in result)
                    {
                        string ObjectName = xEle_Sort.Element("OBJECTNAME").Value;
                        string FieldName = xEle_Sort.Element("FIELDNAME").Value;
                        str_SortLevel = xEle_Sort.Element("SORTORDERLEVEL").Value;

                        if (str_SortLevel.ToUpper() == "NONE")
                        {
                            str_SortLevel = xEle_Sort.Element("GROUPBYLEVEL").Value;
                        }
                        sortLevel = Convert.ToInt32(str_SortLevel);
                        sortLevel--;

                        str_OrderType = xEle_Sort.Element("SORTORDER").Value;
                        if (str_OrderType.ToUpper() == "ASCENDING")
                        {
                            str_OrderType = "ASC";
                        }
                        else
                        {
                            str_OrderType = "DESC";
                        }

                        sb_XmlData.Remove(0, sb_XmlData.Length);
                        sb_XmlData.AppendFormat("{0}${1} {2}", ObjectName, FieldName, str_OrderType);
                        // Each sort column's level is one-based, so the array slot is level minus
                        // one. For example, SORTORDERLEVEL "2" goes to str_Sort[1]. When the level
                        // is "NONE", the group-by level is used instead. Two columns with the same
                        // level overwrite each other, and that leaves a null slot. A level outside
                        // 1..count throws.
                        str_Sort[sortLevel] = sb_XmlData.ToString();
                    }

                    sb_XmlData.Remove(0, sb_XmlData.Length);
                    // This builds the DataTable sort expression, such as "OBJ$A ASC,OBJ$B DESC".
                    // The comma is added only before the second and later entries. A null slot
                    // adds nothing, but its comma is still written.
                    for (int itr_Sort = 0; itr_Sort < str_Sort.Length; itr_Sort++)
                    {
                        sb_XmlData.Append(str_Comma);
                        sb_XmlData.Append(str_Sort[itr_Sort]);
                        if (string.IsNullOrEmpty(str_Comma))
                        {
                            str_Comma = ",";
                        }
                    }
                }
                // With no sort columns, the builder is empty and Select returns rows in table
                // order.
                DataRow[] result_Rows = dt_Data.Select(null, sb_XmlData.ToString());

                foreach (DataRow drow in result_Rows)
                {
                    dr_DataRow = (DataRow)drow;
                    writer.WriteStartElement(new Row());
                    for (int itr_Count = 0; itr_Count < FieldInfoList.Count; itr_Count++)
                    {
                        // Clear all unused memory for populating the next cell
                        sb.Remove(0, sb.Length);
                        str_Data = null;

                        obj_FieldInfo = FieldInfoList[itr_Count];
                        str_DataType = obj_FieldInfo.DataType;

                        if (str_DataType.ToUpper() != "CURRENCY")
                        {
                            sb.AppendFormat("{0}${1}", obj_FieldInfo.ObjectName, obj_FieldInfo.FieldName);
                            obj_cellData = dr_DataRow[sb.ToString()];
                            // This second read of the same column has no extra effect.
                            obj_cellData = dr_DataRow[sb.ToString()];
                            if (obj_cellData != null)
                            {
                                str_Data = obj_cellData.ToString();
                            }
                            else
                            {
                                str_Data = string.Empty;
                            }
                        }
                        else//if datatype is currency, currency icon and amount fields are returned from FormatCurrency() sent with '$' delimiter
                        {
                            // A currency value is stored in two columns, suffixed "_C" for the
                            // symbol and "_A" for the amount. They are joined here as
                            // "symbol$amount", and FormatValueforDataType later splits that string
                            // on '$'.
                            sb.AppendFormat("{0}${1}_C", obj_FieldInfo.ObjectName, obj_FieldInfo.FieldName);
                            obj_cellData = dr_DataRow[sb.ToString()];
                            // A DataRow indexer returns DBNull rather than null, so this test does
                            // not catch a missing value. DBNull turns into an empty string.
                            if (obj_cellData != null)
                            {
                                str_Data = obj_cellData.ToString();
                                sb.Remove(0, sb.Length);
                                sb.AppendFormat("{0}${1}_A", obj_FieldInfo.ObjectName, obj_FieldInfo.FieldName);
                                obj_cellData = dr_DataRow[sb.ToString()];
                                // The currency amount is appended without a null check. DBNull
                                // becomes an empty string, which leaves the value as "symbol$".
                                str_Data = str_Data + "$" + obj_cellData;
                            }
                            else
                            {
                                str_Data = string.Empty;
                            }
                        }
                        //To prevent formatting of datetime conversion to float when DateTime Type and then set no.of decimal precesion, Bug-288
                        if (string.Compare(str_DataType, "DATETIME", true) != 0)
                        {
                            // The type is passed by reference and the value is rewritten in place.
                            // The type string is matched exactly here, while the caller tests it
                            // without regard to case.
                            FormatValueforDataType(ref str_DataType, ref str_Data);
                        }
                        printCellData_Xml(str_Data, str_DataType, false, false, writer, CellAttrs, true);
                    }
                    writer.WriteEndElement();//End Row
                }
            }
        }
        private string printCellData_Xml(string data, string DataType, bool HeaderRowCell, bool bIsDataHtml, OpenXmlWriter writer, List<OpenXmlAttribute> CellAttrs, bool OverWriteStyle)
        {
            if (String.IsNullOrEmpty(DataType))
                DataType = "STRING";
            CellAttrs.Clear();
            // Style indexes 0 to 4 refer to the cell formats built by CreateStylesheet, so the two
            // must be kept in step. A header cell uses style 0, and the other text cells use style
            // 1.
            switch (DataType.ToUpper())
            {
                case ("DATETIME"):
                    DateTime dt; double dou;
                    if (!String.IsNullOrEmpty(data))
                    {
                        dt = Convert.ToDateTime(data);
                        dou = dt.ToOADate();
                        // The date is stored as an OLE Automation serial number so that Excel
                        // shows it with the date style, style 2. Parsing uses the current thread
                        // culture.
                        data = dou.ToString(CultureInfo.InvariantCulture);
                    }
                    CellAttrs.Add(new OpenXmlAttribute("s", null, "2"));
                    CellAttrs.Add(new OpenXmlAttribute("t", null, "n"));
                    break;
                case ("BOOLEAN"):
                    switch (data)
                    {
                        case "1"://True
                            data = "Yes";
                            break;
                        case "0"://False
                            data = "No";
                            break;
                    }
                    CellAttrs.Add(new OpenXmlAttribute("s", null, "1"));
                    CellAttrs.Add(new OpenXmlAttribute("t", null, "str"));
                    break;
                // FLOAT has no type attribute, so the cell gets the Open XML default type, which
                // is number.
                case ("FLOAT"):
                    CellAttrs.Add(new OpenXmlAttribute("s", null, "4")); //Style index for 2 digit precesion
                    break;
                case ("INTEGER"):
                case ("NUMBER"):
                    CellAttrs.Add(new OpenXmlAttribute("s", null, "3"));//Style index
                    CellAttrs.Add(new OpenXmlAttribute("t", null, "n"));
                    break;
                case ("CURRENCY"):
                    CellAttrs.Add(new OpenXmlAttribute("s", null, "1"));
                    CellAttrs.Add(new OpenXmlAttribute("t", null, "str"));
                    break;
                default:
                    if (HeaderRowCell)
                        CellAttrs.Add(new OpenXmlAttribute("s", null, "0"));
                    else
                        CellAttrs.Add(new OpenXmlAttribute("s", null, "1"));
                    CellAttrs.Add(new OpenXmlAttribute("t", null, "str"));
                    break;
            }
            writer.WriteStartElement(new Cell(), CellAttrs);
            // An empty value writes a cell with no value element, so the styled cell appears
            // blank.
            if (!String.IsNullOrEmpty(data))
                writer.WriteElement(new CellValue(data));
            writer.WriteEndElement();
            return null;
        }

        /// <summary>
        /// This method FormatCurrency/Float and Special Characters for Excluding Excel,PDF.
        /// </summary>
        /// <param name="str_DataFieldType">Type "String" to be given and Returns the revised format in String</param>
        /// <param name="str_FieldValue">FormatCurrency/Float String is give as input</param>
        private void FormatValueforDataType(ref String str_DataFieldType, ref String str_FieldValue)
        {
            String[] strCurrency = null;
            string[] strDelimiter = { "$" };
            ALCommon objAlCommon = null;
            string[] strArray = null;
            try
            {



                switch (str_DataFieldType)
                {
                    case "FLOAT":

                        break;

                    case "CURRENCY":

                        if (!String.IsNullOrEmpty(str_FieldValue))
                        {
                            // Split in to currency icon and Currency field value.

                            strCurrency = str_FieldValue.Split(strDelimiter, StringSplitOptions.None);
                            //prefill with "" for not allowing to create the XML  <DATA><DATAITEM></DATAITEM></DATA>, invalid XML

                            string str_Result = "";

                            // A value with no '$' gives an array of one element, and reading index
                            // 1 below then throws. The empty catch in this method swallows that,
                            // leaving the value unchanged.
                            if (!String.IsNullOrEmpty(strCurrency[0]))
                                str_Result = strCurrency[0];    //Contains Currency Icon

                            str_FieldValue = str_Result + " " + ALCommon.FormatCurrencyField(str_FormatXMLPath, strCurrency[1],customculture_Object); //Contains the FormatCurrency(with decimal precesion specified) fieldname value.
                        }
                        break;

                    case "STRING":
                        ALSpecialCharHandling.DecodeSpecialCharacters(ref str_FieldValue);
                        // Values that hold the AL delimiter or "$AL$" are turned back into display
                        // text, and any remaining AL prime is shown as a hyphen.
                        if (str_FieldValue.Contains(ALCommon.GetAlPrime()) || str_FieldValue.Contains("$AL$"))
                        {
                            objAlCommon = new ALCommon(TenantName, UserID.ToString(), SessionID.ToString(), Language);
                            objAlCommon.ConvertDelimiterSeparatorToSeparator(str_FieldValue,
                                ALCommon.GetTokenSeperator(), ref str_FieldValue, ref strArray,
                                 false, TenantName);

                            str_FieldValue = str_FieldValue.Replace(ALCommon.GetAlPrime(), "-");
                        }
                        break;
                }
            }
            catch
            {

            }
        }
        #endregion
    }
    #endregion
}
