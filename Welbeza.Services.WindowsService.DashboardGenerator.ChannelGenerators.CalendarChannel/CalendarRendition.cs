using System;
using System.Globalization;
using System.IO;
using System.Text;
using System.Xml;
using Welbeza.Services.Engines;

namespace Welbeza.Services.WindowsService.DashboardGenerator.ChannelGenerators
{
    /// <summary>
    /// Renders a calendar channel: the search output becomes calendar XML (Calendar, with the
    /// definition's SeriesCollection and one Event per record, dates as yyyy/MM/dd), written to
    /// the user's outbox for the Flex calendar, which the channel body embeds. When the additional
    /// info asks for it (Params/GENERATEEXCELREPORT) the events are also exported to .xlsx.
    /// The filters set by the channel (holidays, events, allocations) travel with the calendar XML.
    /// </summary>
    public class CalendarRendition
    {
        private ChannelBase InvokerChannel;

        public string HolidayFilter;
        public string EventFilter;
        public string AllocationFilterList;
        public bool CompleteAccessUser;

        public CalendarRendition(ChannelBase InvokerChannel)
        {
            this.InvokerChannel = InvokerChannel;
        }

        /// <summary>
        /// The current fiscal year and quarter as yyyy/MM/dd dates. The fiscal year starts in
        /// the month CONFIGURATION/FISCALYEAR/FISCALMONTH of the tenant (January when not set).
        /// </summary>
        public void RetrieveFiscalStartEndDates(string TenantName, ref string FiscalYearStartDate, ref string FiscalYearEndDate, ref string FiscalQuarterStartDate, ref string FiscalQuarterEndDate)
        {
            XmlNode FiscalMonthNode = null;
            int FiscalMonth = 1;
            ALCommon.GetTenantSettingNode(TenantName, "CONFIGURATION/FISCALYEAR/FISCALMONTH", ref FiscalMonthNode);
            if (FiscalMonthNode != null)
                int.TryParse(FiscalMonthNode.InnerText, out FiscalMonth);
            if (FiscalMonth < 1 || FiscalMonth > 12)
                FiscalMonth = 1;

            DateTime Today = DateTime.Today;
            DateTime YearStart = new DateTime(Today.Month >= FiscalMonth ? Today.Year : Today.Year - 1, FiscalMonth, 1);
            int QuarterIndex = ((Today.Year - YearStart.Year) * 12 + Today.Month - YearStart.Month) / 3;
            DateTime QuarterStart = YearStart.AddMonths(QuarterIndex * 3);
            FiscalYearStartDate = YearStart.ToString("yyyy'/'MM'/'dd");
            FiscalYearEndDate = YearStart.AddYears(1).AddDays(-1).ToString("yyyy'/'MM'/'dd");
            FiscalQuarterStartDate = QuarterStart.ToString("yyyy'/'MM'/'dd");
            FiscalQuarterEndDate = QuarterStart.AddMonths(3).AddDays(-1).ToString("yyyy'/'MM'/'dd");
        }

        /// <summary>
        /// The groups the user is a member of, as an IN list "(id1,id2)"; empty when none.
        /// </summary>
        public string GetAssociatedGroupsForUser(string UserID, string Language, string TenantName, string SessionID, string LoginUserID)
        {
            string SearchXML = "<SEARCH><SESSIONINFO SessionID='" + SessionID + "' UserID='" + LoginUserID + "' TenantName='" + TenantName + "' Language='" + Language + "' />" +
                "<TARGETOBJECT>GROUP</TARGETOBJECT><TARGETOBJECTTYPE>ENTITY</TARGETOBJECTTYPE><TARGETENTITY><PRIVILEGENAME>READ</PRIVILEGENAME>" +
                "<SELECTLIST><EXPRESSION><ALIAS>GROUPID</ALIAS><FIELDNAME>GROUPID</FIELDNAME></EXPRESSION></SELECTLIST>" +
                "<FILTERLIST><FILTER><EXPRESSION>USERID</EXPRESSION><RELATIONSHIPNAME>GROUP_MEMBERUSER</RELATIONSHIPNAME><OPERATOR>EQUALTO</OPERATOR>" +
                "<EXPRESSIONVALUE>" + System.Security.SecurityElement.Escape(UserID) + "</EXPRESSIONVALUE><ISCASESENSITIVE>False</ISCASESENSITIVE></FILTER></FILTERLIST>" +
                "</TARGETENTITY></SEARCH>";
            string OutputXML = null;
            WelbezaSearch SearchObj = new WelbezaSearch(Convert.ToUInt64(UserID), Language, TenantName);
            string ErrorXML = SearchObj.GetHierarchialData(SearchXML, ref OutputXML);
            if (!string.IsNullOrEmpty(ErrorXML) || string.IsNullOrEmpty(OutputXML))
                return null;
            XmlDocument OutputDoc = new XmlDocument();
            OutputDoc.XmlResolver = null;
            OutputDoc.LoadXml(OutputXML);
            StringBuilder GroupIDs = new StringBuilder();
            foreach (XmlNode GroupIDNode in OutputDoc.SelectNodes("//GROUPID"))
            {
                GroupIDs.Append(GroupIDs.Length == 0 ? "(" : ",");
                GroupIDs.Append(GroupIDNode.InnerText);
            }
            return GroupIDs.Length == 0 ? null : GroupIDs.Append(")").ToString();
        }

        /// <summary>
        /// Builds the calendar XML of the search output, as the Flex calendar and the Excel
        /// export read it.
        /// </summary>
        public XmlDocument PrepareCalendarXML(XmlNode ChannelDefinitionNode, XmlDocument SearchOutputDoc)
        {
            XmlDocument CalendarDoc = new XmlDocument();
            XmlElement CalendarElement = CalendarDoc.CreateElement("Calendar");
            CalendarDoc.AppendChild(CalendarElement);
            XmlElement DisplayLayout = (XmlElement)ChannelDefinitionNode.SelectSingleNode("CONFIGURATION/DisplayLayout");
            XmlElement SearchTarget = (XmlElement)ChannelDefinitionNode.SelectSingleNode("CONFIGURATION/SearchTarget");
            string CalendarName = DisplayLayout == null ? string.Empty : DisplayLayout.GetAttribute("CalendarName");
            if (string.IsNullOrEmpty(CalendarName))
                CalendarName = InvokerChannel.ChannelName;
            CalendarElement.SetAttribute("CalendarName", CalendarName);
            if (DisplayLayout != null)
                CalendarElement.SetAttribute("CalendarID", DisplayLayout.GetAttribute("CalendarID"));
            if (HolidayFilter != null)
                CalendarElement.SetAttribute("HolidayFilter", HolidayFilter);
            if (EventFilter != null)
                CalendarElement.SetAttribute("EventFilter", EventFilter);
            if (AllocationFilterList != null)
                CalendarElement.SetAttribute("AllocationFilterList", AllocationFilterList);
            CalendarElement.SetAttribute("CompleteAccessUser", CompleteAccessUser.ToString());

            XmlNode SeriesCollection = DisplayLayout == null ? null : DisplayLayout.SelectSingleNode("SeriesCollection");
            if (SeriesCollection != null)
                CalendarElement.AppendChild(CalendarDoc.ImportNode(SeriesCollection, true));

            if (SearchOutputDoc == null || SearchTarget == null)
                return CalendarDoc;
            string StartDateField = SearchTarget.GetAttribute("StartDateField");
            string EndDateField = SearchTarget.GetAttribute("EndDateField");
            string EventType = SearchTarget.GetAttribute("EventType");
            if (string.IsNullOrEmpty(StartDateField) || string.IsNullOrEmpty(EndDateField))
                return CalendarDoc;

            int EventIndex = 0;
            foreach (XmlNode Record in SearchOutputDoc.SelectNodes("//*[" + StartDateField + " and " + EndDateField + "]"))
            {
                EventIndex++;
                XmlElement EventElement = CalendarDoc.CreateElement("Event");
                foreach (XmlNode Field in Record.ChildNodes)
                {
                    // Only simple fields become attributes; nested records stay out.
                    if (Field.NodeType == XmlNodeType.Element && !Field.HasChildNodes || (Field.ChildNodes.Count == 1 && Field.FirstChild.NodeType == XmlNodeType.Text))
                        EventElement.SetAttribute(Field.Name, Field.InnerText);
                }
                XmlNode IDNode = Record.SelectSingleNode("ID");
                EventElement.SetAttribute("id", IDNode != null ? IDNode.InnerText : EventIndex.ToString());
                EventElement.SetAttribute("type", string.IsNullOrEmpty(EventType) ? Record.Name : EventType);
                EventElement.SetAttribute("startdate", ToCalendarDate(Record.SelectSingleNode(StartDateField)));
                EventElement.SetAttribute("enddate", ToCalendarDate(Record.SelectSingleNode(EndDateField)));
                CalendarElement.AppendChild(EventElement);
            }
            return CalendarDoc;
        }

        /// <summary>
        /// A date of the search output (DAY/MONTH/YEAR elements or a date text) as yyyy/MM/dd.
        /// </summary>
        private static string ToCalendarDate(XmlNode DateNode)
        {
            if (DateNode.SelectSingleNode("YEAR") != null)
            {
                return new DateTime(Convert.ToInt32(DateNode.SelectSingleNode("YEAR").InnerText), Convert.ToInt32(DateNode.SelectSingleNode("MONTH").InnerText),
                    Convert.ToInt32(DateNode.SelectSingleNode("DAY").InnerText)).ToString("yyyy'/'MM'/'dd");
            }
            DateTime Value;
            if (DateTime.TryParse(DateNode.InnerText, CultureInfo.InvariantCulture, DateTimeStyles.None, out Value))
                return Value.ToString("yyyy'/'MM'/'dd");
            return DateNode.InnerText;
        }

        /// <summary>
        /// Writes the calendar XML to the outbox and appends the Flex calendar that shows it; with
        /// Params/GENERATEEXCELREPORT in the additional info the events go to an .xlsx in the
        /// outbox too, named in the channel output (EXCELFILE).
        /// </summary>
        public void RenderFlexCalendar(XmlNode ChannelDefinitionNode, XmlDocument SearchOutputDoc, ref StringBuilder ChannelBodyHTML)
        {
            XmlDocument CalendarDoc = PrepareCalendarXML(ChannelDefinitionNode, SearchOutputDoc);
            string OutBoxPath = null;
            string ErrorXML = InvokerChannel.MyContextData.Cachemanger.GetOutBoxPath(ref InvokerChannel.MyContextData.InputData.Standardparameters, ref OutBoxPath);
            if (ErrorXML != null)
            {
                InvokerChannel.PrepareError(null, ErrorXML, "RenderFlexCalendar");
                return;
            }
            string DataFileName = Guid.NewGuid().ToString() + ".xml";
            CalendarDoc.Save(Path.Combine(OutBoxPath, DataFileName));
            string DataURL = InvokerChannel.MyContextData.Cachemanger.DestinationImagePath + "/" + InvokerChannel.MyContextData.InputData.Standardparameters.UserID + "/" + DataFileName;
            string MovieURL = "/" + InvokerChannel.MyContextData.InputData.Standardparameters.TenantName + "/Dashboard/Flash/FlexCalendar.swf";

            ChannelBodyHTML.Append("<div id='Div_Calendar_" + InvokerChannel.UniqueID + "'>");
            ChannelBodyHTML.Append("<object type=\"application/x-shockwave-flash\" data=\"" + MovieURL + "\" width=\"100%\" height=\"400\">");
            ChannelBodyHTML.Append("<param name=\"movie\" value=\"" + MovieURL + "\" />");
            ChannelBodyHTML.Append("<param name=\"FlashVars\" value=\"DataXMLPath=" + Uri.EscapeDataString(DataURL) + "\" />");
            ChannelBodyHTML.Append("</object></div>");

            XmlNode ExcelNode = InvokerChannel.AdditionalInfoNode == null ? null : InvokerChannel.AdditionalInfoNode.SelectSingleNode("Params/GENERATEEXCELREPORT");
            if (ExcelNode != null)
            {
                GenerateCalendarExcelReport ExcelReport = new GenerateCalendarExcelReport(InvokerChannel);
                ExcelReport.ConfigurationNode = ChannelDefinitionNode;
                ExcelReport.ShowConsolidatedListForExcel = string.Equals(((XmlElement)ExcelNode).GetAttribute("ShowConsolidatedList"), "true", StringComparison.OrdinalIgnoreCase);
                string ExcelFile = ExcelReport.GenerateExcelReport(ref CalendarDoc);
                if (ExcelFile != null)
                    InvokerChannel.ChannelOutputParams.Append("<EXCELFILE>" + ExcelFile + "</EXCELFILE>");
            }
        }
    }
}
