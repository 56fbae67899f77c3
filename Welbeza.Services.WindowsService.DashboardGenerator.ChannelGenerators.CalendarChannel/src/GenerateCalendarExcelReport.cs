/*
 * Builds an Excel workbook that lists calendar events. GenerateExcelReport reads a calendar XML
 * document and the invoking channel's configuration, creates a uniquely named .xlsx file in the
 * tenant's outbox folder, and writes one sheet of title, header, label and event rows.
 * GetMonthRange turns the display ranges in the configuration into start and end dates. It prefers
 * a fiscal month table and otherwise uses the calendar month. GetLocalizedMonthName and
 * getMonthIndex turn English month names into localized titles. GetFormatedValue formats each
 * event value, using the format path and culture fields that GenerateExcelReport sets before it
 * writes any row.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Xml; 
namespace Welbeza.Services.WindowsService.DashboardGenerator.ChannelGenerators
{
    /// <summary>
    /// Holds request context copied from the channel at construction, plus per-report formatting
    /// state (format path and culture) set during GenerateExcelReport. The private helpers read
    /// these fields, so they give correct results only after that method has set them.
    /// </summary>
    class GenerateCalendarExcelReport
    {       
     
        /// <summary>
        /// Supplies the context data (cache manager and standard parameters) and the
        /// AdditionalInfoNode, whose Params element drives the report layout.
        /// </summary>
        ChannelBase InvokerChannel;
        XmlNode iConfigurationNode;
        /// <summary>
        /// Tenant and language are passed to every localization and configuration lookup.
        /// m_FormatXMLPath is filled in GenerateExcelReport and read later by GetFormatedValue.
        /// </summary>
        private string m_TenantName, m_Language, m_SessionID, m_UserID, m_FormatXMLPath;       
        /// <summary>
        /// Built from m_Language after the format details lookup, and used for date and float
        /// formatting.
        /// </summary>
        private System.Globalization.CultureInfo m_CustomCultureObject;
        /// <summary>
        /// When true and the view is not WEEK, events of each type are gathered across all display
        /// ranges into one list, instead of one block per range.
        /// </summary>
        private bool m_ShowConsolidatedListForExcel;
       
       /// <summary>
       /// Write-only, so it has to be set before GenerateExcelReport runs, because that method
       /// reads it when it picks the layout.
       /// </summary>
       public bool ShowConsolidatedListForExcel
        {
            set { m_ShowConsolidatedListForExcel = value; }
        }  
       
       public XmlNode ConfigurationNode
        {
            set { iConfigurationNode = value; }
        }

       /// <summary>
       /// Copies tenant, language, session and user from the channel's standard parameters once, so
       /// later changes to those parameters on the channel are not seen by this instance.
       /// </summary>
       public GenerateCalendarExcelReport(ChannelBase ChannelInstance)
       {
           InvokerChannel = ChannelInstance;
           m_TenantName = InvokerChannel.MyContextData.InputData.Standardparameters.TenantName;
           m_Language = InvokerChannel.MyContextData.InputData.Standardparameters.Language;
           m_SessionID = InvokerChannel.MyContextData.InputData.Standardparameters.SessionID;
           m_UserID = InvokerChannel.MyContextData.InputData.Standardparameters.UserID;          
       }

      
        /// <summary>
        /// Returns only the generated file name (a GUID plus .xlsx), not the full path, and returns
        /// null when the cache manager yields no outbox folder. The document is passed by ref but
        /// is only read here.
        /// </summary>
        public string GenerateExcelReport(ref XmlDocument GraphDataXmlDoc)
        {
            string strEventDisplayPath = null, strPath = null, strDataSheet = null, strScreenName = null,
                 strLabel = null, strCalendarView = null, strEventType = null, dt_StartDate = null,
                 dt_EndDate = null, currentDate = null, strEventName = null, strDataTypwCase = null, strEventData = null, file = null;
            UInt32 iIndex = 0;
            XmlNodeList oDataSheetsNodeList = null, oAttributeNodeList = null, oFilterByEvent = null,
                oDisplayRangeNodelist = null;
            XmlNode oConfigNode = null, oWeekNode = null, ogroupNode = null;
            List<string> iList;
            SpreadSheetBaseClass oExcelBase = null;
            try
            {
                // Fills strEventDisplayPath with the outbox folder. The same variable is later
                // reused to hold each ExcelConfigure node's DisplayHeader.
                InvokerChannel.MyContextData.Cachemanger.GetOutBoxPath(ref InvokerChannel.MyContextData.InputData.Standardparameters, ref strEventDisplayPath);
                if (!(string.IsNullOrEmpty(strEventDisplayPath)))
                {
                    // A fresh GUID keeps reports written to the same outbox folder from
                    // overwriting each other.
                    file = Guid.NewGuid().ToString() + ".xlsx";
                    strPath = strEventDisplayPath + "\\" + file;
                    oExcelBase = new SpreadSheetBaseClass();
                    // Every write below goes to this spreadsheet object, and nothing is written
                    // when creation fails.
                    if (oExcelBase.CreateSpreadsheet(strPath))
                    {
                        oConfigNode = InvokerChannel.AdditionalInfoNode;
                        // m_Language is passed by ref, so the culture on the next line is built
                        // from whatever value this call leaves in it.
                        m_FormatXMLPath = ALCommon.GetFormatDetails(m_TenantName, ref m_Language);
                        m_CustomCultureObject = new System.Globalization.CultureInfo(m_Language);
                        // A missing or empty CALENDARVIEW falls back to MONTH. The view decides
                        // both the sheet name suffix and which range handling is used below.
                        ogroupNode = oConfigNode.SelectSingleNode("Params/CALENDARVIEW");
                        if (ogroupNode != null && !string.IsNullOrEmpty(ogroupNode.InnerText))
                            strCalendarView = ogroupNode.InnerText;
                        else
                            strCalendarView = "MONTH";


                        // The root Calendar element supplies the calendar name, while the later
                        // //Event queries find events anywhere in the document.
                        oWeekNode = GraphDataXmlDoc.SelectSingleNode("Calendar");
                        if (oWeekNode != null)
                        {
                            // The sheet name is the calendar name plus a localized view label. A
                            // view other than MONTH, WEEK or GANTT leaves the bare calendar name,
                            // and an empty name or a missing Calendar element gives just the month
                            // view label.
                            strDataSheet = ((XmlElement)oWeekNode).GetAttribute("CalendarName");
                            if (!string.IsNullOrEmpty(strDataSheet))
                            {
                                switch (strCalendarView.ToUpper())
                                {
                                    case "MONTH":
                                        strDataSheet = strDataSheet + "-" + Localization.GetStringByPath("ALResource", m_TenantName, m_Language, "CC_Month_View");
                                        break;
                                    case "WEEK":
                                        strDataSheet = strDataSheet + "-" + Localization.GetStringByPath("ALResource", m_TenantName, m_Language, "CC_Week_View");
                                        break;
                                    case "GANTT":
                                        strDataSheet = strDataSheet + "-" + Localization.GetStringByPath("ALResource", m_TenantName, m_Language, "CC_Gantt_View");
                                        break;
                                }
                            }
                            else
                                strDataSheet = Localization.GetStringByPath("ALResource", m_TenantName, m_Language, "CC_Month_View");
                        }
                        else
                            strDataSheet = Localization.GetStringByPath("ALResource", m_TenantName, m_Language, "CC_Month_View");
                        //-------------------------validating sheet name if it is more than 31 charater
                        if (strDataSheet.Length > 31)
                        {
                            // Example: a 35-character name is cut to its first 28 characters and
                            // "..." is appended, giving exactly 31.
                            strDataSheet = strDataSheet.Remove(28);
                            strDataSheet += "...";
                        }

                        // With no ExcelConfigure nodes nothing is added to the workbook, but the
                        // spreadsheet is still closed and the file name returned.
                        oDataSheetsNodeList = GraphDataXmlDoc.SelectNodes("Calendar/SeriesCollection/ExcelConfigure");
                        if (oDataSheetsNodeList != null && oDataSheetsNodeList.Count > 0)
                        {
                            // The name returned by AddSheet, not strDataSheet, is used for every
                            // later write.
                            strScreenName = oExcelBase.AddSheet(strDataSheet);
                            // MONTH and GANTT views both take this consolidated path when the flag
                            // is set. WEEK always uses the per-range layout in the else branch.
                            if (m_ShowConsolidatedListForExcel && (strCalendarView.ToUpper() != "WEEK"))
                            {
                                oDisplayRangeNodelist = oConfigNode.SelectNodes("Params/GENERATEEXCELREPORT/DISPLAYRANGE/RANGE");
                                if (oDisplayRangeNodelist.Count > 0)
                                {
                                    // The title spans the first and last RANGE entries. For
                                    // example, ranges "January Y" through "March Y" give the
                                    // localized January name with Y, a dash, then the localized
                                    // March name with Y. Each entry must be a month name and a
                                    // year separated by a space.
                                    currentDate = GetLocalizedMonthName(oDisplayRangeNodelist.Item(0).InnerText) + " - " + GetLocalizedMonthName(oDisplayRangeNodelist.Item(oDisplayRangeNodelist.Count - 1).InnerText);
                                    if (!string.IsNullOrEmpty(currentDate))
                                    {
                                        iIndex = 0;
                                        iList = new List<string>();
                                        iList.Add(currentDate);
                                        iIndex++;
                                        // iIndex is the 1-based column number. Here it only sets
                                        // the width of column 1 for the title text.
                                        oExcelBase.CreateColumnWidth(strScreenName, "String", iIndex, iIndex, "");
                                        oExcelBase.AddDataRow(strScreenName, iList, true);
                                    }
                                    // A blank row after the title separates it from the first
                                    // event block.
                                    iIndex = 0;
                                    iList = new List<string>();

                                    //Blank Row for Neatness
                                    oExcelBase.AddDataRow(strScreenName, iList, true);
                                }


                                // Each ExcelConfigure node produces a block: an optional
                                // DisplayHeader row, a label row, the event rows over all ranges,
                                // then a blank row.
                                foreach (XmlNode oDataSheetsNode in oDataSheetsNodeList)
                                {
                                    iIndex = 0;
                                    iList = new List<string>();
                                    // The type attribute selects which Event elements belong to
                                    // this block. An empty type gives the block its header rows
                                    // but no events.
                                    strEventType = ((XmlElement)oDataSheetsNode).GetAttribute("type");
                                    strEventDisplayPath = ((XmlElement)oDataSheetsNode).GetAttribute("DisplayHeader");
                                    if (!string.IsNullOrEmpty(strEventDisplayPath))
                                    {
                                        iList.Add(strEventDisplayPath);
                                        iIndex++;
                                        oExcelBase.CreateColumnWidth(strScreenName, "String", iIndex, iIndex, "");
                                        oExcelBase.AddDataRow(strScreenName, iList, true);
                                    }
                                    iIndex = 0;
                                    iList = new List<string>();
                                    // Only attributes with a Label become header columns, numbered
                                    // 1, 2, 3 and so on in document order. Their Datatype sets
                                    // each column's format.
                                    oAttributeNodeList = oDataSheetsNode.SelectNodes("Attribute");
                                    foreach (XmlNode mAttributeNode in oAttributeNodeList)
                                    {
                                        strLabel = ((XmlElement)mAttributeNode).GetAttribute("Label");
                                        if (!string.IsNullOrEmpty(strLabel))
                                        {
                                            iList.Add(strLabel);

                                            strDataTypwCase = ((XmlElement)mAttributeNode).GetAttribute("Datatype");
                                            iIndex++;
                                            oExcelBase.CreateColumnWidth(strScreenName, strDataTypwCase, iIndex, iIndex, "");
                                        }
                                    }
                                    oExcelBase.AddDataRow(strScreenName, iList, true);
                                    oDisplayRangeNodelist = oConfigNode.SelectNodes("Params/GENERATEEXCELREPORT/DISPLAYRANGE/RANGE");
                                    // Keyed by event id and created fresh for each ExcelConfigure
                                    // node, so an event that overlaps several display ranges is
                                    // written once per block rather than once per range.
                                    Hashtable ht = new Hashtable();
                                    foreach (XmlNode oDisplayRangeNode in oDisplayRangeNodelist)
                                    {
                                        // A range that yields no start or end date is skipped by
                                        // the check below.
                                        GetMonthRange(oDisplayRangeNode.InnerText, GraphDataXmlDoc, out dt_StartDate, out dt_EndDate);
                                        if (!string.IsNullOrEmpty(strEventType) && !string.IsNullOrEmpty(dt_StartDate) && !string.IsNullOrEmpty(dt_EndDate))
                                        {
                                            // Matches events by case-insensitive type and by
                                            // overlap with the range: the event ends on or after
                                            // the range start and starts on or before the range
                                            // end. Removing the slashes turns yyyy/MM/dd into a
                                            // number such as YYYYMMDD, which XPath 1.0 compares
                                            // numerically, so dates must be zero-padded and in
                                            // that order.
                                            oFilterByEvent = GraphDataXmlDoc.SelectNodes("//Event[(translate(@type,'abcdefghijklmnopqrstuvwxyz','ABCDEFGHIJKLMNOPQRSTUVWXYZ')= '" +
                                                strEventType.ToUpper() + "') and (translate(@enddate,'/','') >= translate('" + dt_StartDate + "','/','')) and " +
                                                "(translate(@startdate,'/','') <= translate('" + dt_EndDate + "','/',''))]");
                                            foreach (XmlNode oFilterByEventNode in oFilterByEvent)
                                            {
                                                // Events are identified by their id attribute. An
                                                // event whose id was already written in this block
                                                // is skipped.
                                                strEventName = ((XmlElement)oFilterByEventNode).GetAttribute("id");
                                                if (!ht.Contains(strEventName))
                                                {
                                                    ht.Add(strEventName, "Added");

                                                    iList = new List<string>();
                                                    // Builds one cell per configured Attribute, reading
                                                    // the event attribute named by that Attribute's
                                                    // Name.
                                                    foreach (XmlNode oConfigAttributeNode in oAttributeNodeList)
                                                    {
                                                        strDataTypwCase = ((XmlElement)oConfigAttributeNode).GetAttribute("Datatype");
                                                        strPath = ((XmlElement)oConfigAttributeNode).GetAttribute("Name");
                                                        strEventData = ((XmlElement)oFilterByEventNode).GetAttribute(strPath);
                                                        // A missing or empty event attribute becomes a
                                                        // single-space cell, so later values stay in their
                                                        // columns.
                                                        if (!string.IsNullOrEmpty(strEventData))
                                                        {
                                                            // DATETIME and FLOAT values go through culture-aware
                                                            // formatting, while other values only lose their
                                                            // $AL$ markers.
                                                            strEventData = GetFormatedValue(strDataTypwCase, strEventData);
                                                            if (!string.IsNullOrEmpty(strEventData))
                                                                iList.Add(strEventData);
                                                        }
                                                        else
                                                            iList.Add(" ");
                                                        strDataTypwCase = null;
                                                        strPath = null;
                                                    }
                                                    // The third argument is false for event rows and
                                                    // true for the title, header, label and blank rows.
                                                    if (iList.Count > 0)
                                                        oExcelBase.AddDataRow(strScreenName, iList, false);
                                                }
                                                strEventName = null;
                                            }
                                        }
                                    }
                                    iIndex = 0;
                                    iList = new List<string>();

                                    //Blank Row for Neatness
                                    oExcelBase.AddDataRow(strScreenName, iList, true);
                                }
                            }
                            else
                            {
                                // Per-range layout, used for WEEK or when the consolidated flag is
                                // off. Each RANGE gets its own title row and blank row, followed
                                // by one block per ExcelConfigure node.
                                oDisplayRangeNodelist = oConfigNode.SelectNodes("Params/GENERATEEXCELREPORT/DISPLAYRANGE/RANGE");
                                foreach (XmlNode oDisplayRangeNode in oDisplayRangeNodelist)
                                {
                                    // In WEEK view the RANGE text is shown as is. In other views
                                    // it is read as a month name and year and localized.
                                    currentDate = oDisplayRangeNode.InnerText;
                                    if (strCalendarView.ToUpper() != "WEEK")
                                    {
                                        currentDate = GetLocalizedMonthName(currentDate);
                                    }
                                    if (!string.IsNullOrEmpty(currentDate))
                                    {
                                        iIndex = 0;
                                        iList = new List<string>();
                                        iList.Add(currentDate);
                                        iIndex++;
                                        oExcelBase.CreateColumnWidth(strScreenName, "String", iIndex, iIndex, "");
                                        oExcelBase.AddDataRow(strScreenName, iList, true);
                                        if (strCalendarView.ToUpper() != "WEEK")
                                        {
                                            // Month ranges resolve through the fiscal table or the
                                            // calendar month. Week ranges read the STARTDATE and
                                            // ENDDATE elements that are siblings of the RANGE
                                            // element.
                                            GetMonthRange(oDisplayRangeNode.InnerText, GraphDataXmlDoc, out dt_StartDate, out dt_EndDate);
                                        }
                                        else
                                        {
                                            if (oDisplayRangeNode.ParentNode.SelectSingleNode("STARTDATE") != null)
                                                dt_StartDate = oDisplayRangeNode.ParentNode.SelectSingleNode("STARTDATE").InnerText;
                                            if (oDisplayRangeNode.ParentNode.SelectSingleNode("ENDDATE") != null)
                                                dt_EndDate = oDisplayRangeNode.ParentNode.SelectSingleNode("ENDDATE").InnerText;
                                        }
                                    }
                                    iIndex = 0;
                                    iList = new List<string>();

                                    //Blank Row for Neatness
                                    oExcelBase.AddDataRow(strScreenName, iList, true);
                                    // No id set is kept here, but each range is queried on its
                                    // own, so an event that overlaps several ranges appears under
                                    // each of them.
                                    foreach (XmlNode oDataSheetsNode in oDataSheetsNodeList)
                                    {
                                        iIndex = 0;
                                        iList = new List<string>();
                                        strEventType = ((XmlElement)oDataSheetsNode).GetAttribute("type");
                                        strEventDisplayPath = ((XmlElement)oDataSheetsNode).GetAttribute("DisplayHeader");
                                        if (!string.IsNullOrEmpty(strEventDisplayPath))
                                        {
                                            iList.Add(strEventDisplayPath);
                                            iIndex++;
                                            oExcelBase.CreateColumnWidth(strScreenName, "String", iIndex, iIndex, "");
                                            oExcelBase.AddDataRow(strScreenName, iList, true);
                                        }
                                        iIndex = 0;
                                        iList = new List<string>();
                                        oAttributeNodeList = oDataSheetsNode.SelectNodes("Attribute");
                                        // Label and event rows are written only when the node has
                                        // at least one Attribute.
                                        if (oAttributeNodeList.Count > 0)
                                        {
                                            foreach (XmlNode mAttributeNode in oAttributeNodeList)
                                            {
                                                strLabel = ((XmlElement)mAttributeNode).GetAttribute("Label");
                                                if (!string.IsNullOrEmpty(strLabel))
                                                {
                                                    iList.Add(strLabel);

                                                    strDataTypwCase = ((XmlElement)mAttributeNode).GetAttribute("Datatype");
                                                    iIndex++;
                                                    oExcelBase.CreateColumnWidth(strScreenName, strDataTypwCase, iIndex, iIndex, "");
                                                }
                                            }
                                            // The label row is written even when no attribute has
                                            // a Label, which gives an empty row.
                                            oExcelBase.AddDataRow(strScreenName, iList, true);
                                            //If forming the event Attributes


                                            if (!string.IsNullOrEmpty(strEventType) && !string.IsNullOrEmpty(dt_StartDate) && !string.IsNullOrEmpty(dt_EndDate))
                                            {
                                                // Same overlap query as the consolidated branch, but
                                                // bounded by the dates of this single range.
                                                oFilterByEvent = GraphDataXmlDoc.SelectNodes("//Event[(translate(@type,'abcdefghijklmnopqrstuvwxyz','ABCDEFGHIJKLMNOPQRSTUVWXYZ')= '" +
                                                    strEventType.ToUpper() + "') and (translate(@enddate,'/','') >= translate('" + dt_StartDate + "','/','')) and " +
                                                    "(translate(@startdate,'/','') <= translate('" + dt_EndDate + "','/',''))]");
                                                foreach (XmlNode oFilterByEventNode in oFilterByEvent)
                                                {
                                                    iList = new List<string>();
                                                    foreach (XmlNode oConfigAttributeNode in oAttributeNodeList)
                                                    {
                                                        strDataTypwCase = ((XmlElement)oConfigAttributeNode).GetAttribute("Datatype");
                                                        strPath = ((XmlElement)oConfigAttributeNode).GetAttribute("Name");
                                                        strEventData = ((XmlElement)oFilterByEventNode).GetAttribute(strPath);
                                                        if (!string.IsNullOrEmpty(strEventData))
                                                        {
                                                            strEventData = GetFormatedValue(strDataTypwCase, strEventData);
                                                            if (!string.IsNullOrEmpty(strEventData))
                                                                iList.Add(strEventData);
                                                        }
                                                        else
                                                            iList.Add(" ");
                                                        strDataTypwCase = null;
                                                        strPath = null;
                                                    }
                                                    if (iList.Count > 0)
                                                        oExcelBase.AddDataRow(strScreenName, iList, false);
                                                }
                                            }
                                        }
                                        iIndex = 0;
                                        iList = new List<string>();

                                        //Blank Row for Neatness
                                        oExcelBase.AddDataRow(strScreenName, iList, true);
                                    }

                                    // Each block already ends with a blank row, so this extra one
                                    // leaves two blank rows between ranges.
                                    iIndex = 0;
                                    iList = new List<string>();

                                    //Blank Row for Neatness
                                    oExcelBase.AddDataRow(strScreenName, iList, true);
                                }
                            }
                        }
                        // Reached whether or not any sheet or row was added.
                        oExcelBase.CloseSpreadsheet();
                    }
                }
                return file;
            }
            catch (Exception oException)
            {
                // Any failure propagates to the caller.
                throw oException;
            }
        }

     

        /// <summary>
        /// Formats one attribute value by its Datatype, matched case-insensitively. DATETIME and
        /// FLOAT go to ALCommon with the format path and culture set in GenerateExcelReport. Any
        /// other type, including an empty one, returns the value with a leading and a trailing $AL$
        /// marker removed.
        /// </summary>
        private string GetFormatedValue(string str_AttributeDataType, string str_EventData)
        {
            string str_FormatedValue = null,s=null;
            string[] pCArray = null;
            switch (str_AttributeDataType.ToUpper())
            {
                case "DATETIME":
                    // Expects slash-separated parts and passes them in reverse order, so input in
                    // yyyy/MM/dd order is passed as dd, MM, yyyy. Fewer than three parts throws
                    // IndexOutOfRangeException.
                    pCArray = str_EventData.Split('/');
                    str_FormatedValue = ALCommon.FormatDateField(m_FormatXMLPath, pCArray[2], pCArray[1], pCArray[0], m_CustomCultureObject);
                    break;
                case "FLOAT":
                    str_FormatedValue = ALCommon.FormatFloatField(m_FormatXMLPath, str_EventData, m_CustomCultureObject);
                    break;
                default:
                    str_FormatedValue = str_EventData; //Mapping the Link Column value
                    // Contains guarantees a length of at least 4, so the Substring(0, 4) below
                    // cannot throw.
                    if (str_FormatedValue.Contains("$AL$"))
                    {
                        s = str_FormatedValue.Substring(0, 4);
                        if (s == "$AL$")
                        {
                            str_FormatedValue = str_FormatedValue.Remove(0, 4);
                            s = null;
                        }

                        // Example: "$AL$Link$AL$" loses its leading marker to give "Link$AL$",
                        // then its trailing one to give "Link". A value of just "$AL$" becomes an
                        // empty string, which the caller does not add as a cell.
                        s = str_FormatedValue.Length >= 4 ? str_FormatedValue.Substring(str_FormatedValue.Length - 4, 4) : null;
                        if (s == "$AL$")
                        {
                            str_FormatedValue = str_FormatedValue.Remove(str_FormatedValue.Length - 4, 4);
                            s = null;
                        }
                    }
                    break;
            }
            return str_FormatedValue;
        }
        /// <summary>
        /// Turns an English month name and a year, separated by a space, into the localized month
        /// name followed by the year. getMonthIndex gives "01" to "12", and subtracting one indexes
        /// the resource key array. Only the first two tokens are used. A single token throws
        /// IndexOutOfRangeException, and an unknown month gives an empty index that Convert.ToInt32
        /// cannot parse.
        /// </summary>
        private string GetLocalizedMonthName(string str_DisplayRange)
        {
            string dateTag = null;
            string[] strMonthKeyArray = null;
            String[] LocalizedMonthValueArrayKey = {
                                         "January_Shared", "Febuary_Shared", "March_Shared", "April_Shared",
                                         "May_Shared", "June_Shared", "July_Shared", "August_Shared", "September_Shared",
                                         "October_Shared", "November_Shared", "December_Shared"
                                     };

            strMonthKeyArray = str_DisplayRange.Split(' ');

            dateTag = Localization.GetStringByPath("ALResource", m_TenantName, m_Language, LocalizedMonthValueArrayKey[Convert.ToInt32(getMonthIndex(strMonthKeyArray[0])) - 1]) + " " + strMonthKeyArray[1];

            return dateTag;
        }
        /// <summary>
        /// Both dates come back null if the fiscal configuration file does not exist, which makes
        /// the callers skip the range. Otherwise, a Month element whose name attribute equals the
        /// key supplies its start and end attributes as they are.
        /// </summary>
        private void GetMonthRange(String str_MonthKey, XmlDocument GraphDataXmlDoc, out string str_StartDate, out string str_EndDate)
        {
            System.Xml.XPath.XPathDocument dFiscalDoc = null;
            System.Xml.XPath.XPathNavigator monthConfigurationNavigator = null;
            DateTime date;
            DateTime currentdate;
            string solutionConfigurationBasePath = null;
            string[] strMonthArray = null;
            str_StartDate = null;
            str_EndDate = null;
            solutionConfigurationBasePath = ALCommon.GetSolutionConfigurationXMLPath(m_TenantName, "Dashboard", "DashBoardFiscalData");

            if (System.IO.File.Exists(solutionConfigurationBasePath))
            {
                dFiscalDoc = new System.Xml.XPath.XPathDocument(solutionConfigurationBasePath);
                // The key must match the name attribute exactly, including case and spacing.
                monthConfigurationNavigator = dFiscalDoc.CreateNavigator().SelectSingleNode("FiscalMonthData/Month[@name ='" + str_MonthKey + "']");
                if (monthConfigurationNavigator != null)
                {
                    str_StartDate = monthConfigurationNavigator.GetAttribute("start", "");
                    str_EndDate = monthConfigurationNavigator.GetAttribute("end", "");
                }
                else
                {
                    // Fallback for a key such as "March Y": the start is "Y/03/01", and adding a
                    // month then subtracting a day gives "Y/03/31". For February the end falls on
                    // the 28th or 29th depending on the leap year. Convert.ToDateTime parses with
                    // the current culture.
                    strMonthArray = str_MonthKey.Split(' ');
                    str_StartDate = strMonthArray[1] + "/" + getMonthIndex(strMonthArray[0]) + "/01";
                    date = Convert.ToDateTime(str_StartDate);
                    currentdate = date.AddMonths(1);
                    currentdate = currentdate.AddDays(-1);
                    // The quoted slashes keep '/' as the separator under any culture, matching the
                    // format that the XPath filter strips.
                    str_EndDate = currentdate.ToString("yyyy'/'MM'/'dd");
                }
            }
        }
        /// <summary>
        /// Maps a case-insensitive English month name to a two-digit string from "01" to "12". Any
        /// other input, including abbreviations, returns an empty string.
        /// </summary>
        private string getMonthIndex(string str_MonthName)
        {
            string strIndex = "";
            switch (str_MonthName.ToUpper())
            {
                case "JANUARY":
                    strIndex = "01";
                    break;
                case "FEBRUARY":
                    strIndex = "02";
                    break;
                case "MARCH":
                    strIndex = "03";
                    break;
                case "APRIL":
                    strIndex = "04";
                    break;
                case "MAY":
                    strIndex = "05";
                    break;
                case "JUNE":
                    strIndex = "06";
                    break;
                case "JULY":
                    strIndex = "07";
                    break;
                case "AUGUST":
                    strIndex = "08";
                    break;
                case "SEPTEMBER":
                    strIndex = "09";
                    break;
                case "OCTOBER":
                    strIndex = "10";
                    break;
                case "NOVEMBER":
                    strIndex = "11";
                    break;
                case "DECEMBER":
                    strIndex = "12";
                    break;
            }
            return strIndex;
        }
    }
}
