using System.IO;
using System.Linq;
using System.Text;
using System.Xml;
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.Spreadsheet;
using Welbeza.Services.WindowsService.DashboardGenerator.ChannelGenerators;
using Welbeza.Services.WindowsService.DashboardGenerator.DashboardCommon;
using Xunit;
using DashboardCache = Welbeza.Services.WindowsService.DashboardGenerator.DashboardCacheManager.CacheManager;

namespace Welbeza.Tests.CalendarChannel
{
    public class CalendarExportTests
    {
        private const string Tenant = "WelbezaTest";
        private const string User = "9005";

        private class GivenChannel : ChannelBase
        {
            public override void Invoke(object Context) { }
            public override void Render(object Context) { }
        }

        private static XmlDocument Xml(string Text)
        {
            XmlDocument Doc = new XmlDocument();
            Doc.LoadXml(Text);
            return Doc;
        }

        private static GivenChannel ChannelWithExportRequest()
        {
            GivenChannel Channel = new GivenChannel();
            Channel.UniqueID = "1_5";
            Channel.ChannelName = "Campaigns";
            Channel.ChannelOutputParams = new StringBuilder();
            Channel.AdditionalInfoNode = Xml("<AdditionalInfo><Params><CALENDARVIEW>MONTH</CALENDARVIEW>" +
                "<GENERATEEXCELREPORT><DISPLAYRANGE><RANGE>March 2026</RANGE></DISPLAYRANGE></GENERATEEXCELREPORT></Params></AdditionalInfo>").DocumentElement;
            StandardParameters Session = new StandardParameters("0", User, Tenant, "English");
            DashboardCache Cache = new DashboardCache();
            Channel.MyContextData = new ChannelContextData(new InputParameters(5, ref Session), 5, ref Cache);
            return Channel;
        }

        [Fact]
        public void CalendarExport_WritesEventsToARealWorkbook()
        {
            // The month range of the export comes from the tenant's dashboard fiscal data.
            string FiscalDataPath = Welbeza.ALCommon.GetSolutionConfigurationXMLPath(Tenant, "Dashboard", "DashBoardFiscalData");
            Directory.CreateDirectory(Path.GetDirectoryName(FiscalDataPath));
            File.WriteAllText(FiscalDataPath, "<FiscalMonthData />");

            GivenChannel Channel = ChannelWithExportRequest();
            XmlNode Definition = Xml("<CHANNEL><CONFIGURATION><SearchTarget StartDateField='STARTDATE' EndDateField='ENDDATE' EventType='Campaign' />" +
                "<DisplayLayout CalendarID='CAMPAIGNCALENDAR' CalendarName='Campaigns'><SeriesCollection>" +
                "<ExcelConfigure type='Campaign' DisplayHeader='Campaigns'><Attribute Name='NAME' Label='Name' Datatype='String' /></ExcelConfigure>" +
                "</SeriesCollection></DisplayLayout></CONFIGURATION></CHANNEL>").DocumentElement;
            XmlDocument SearchOutput = Xml("<SEARCHOUTPUTXML><CAMPAIGNCOLLECTION>" +
                "<CAMPAIGN><ID>1</ID><NAME>Spring launch</NAME><STARTDATE>2026-03-02</STARTDATE><ENDDATE>2026-03-20</ENDDATE></CAMPAIGN>" +
                "<CAMPAIGN><ID>2</ID><NAME>Summer sale</NAME><STARTDATE>2026-07-01</STARTDATE><ENDDATE>2026-07-15</ENDDATE></CAMPAIGN>" +
                "</CAMPAIGNCOLLECTION></SEARCHOUTPUTXML>");

            StringBuilder Body = new StringBuilder();
            new CalendarRendition(Channel).RenderFlexCalendar(Definition, SearchOutput, ref Body);

            Assert.Null(Channel.ErrorXML);
            Assert.Contains("FlexCalendar.swf", Body.ToString());
            string FileName = Xml("<R>" + Channel.ChannelOutputParams + "</R>").SelectSingleNode("R/EXCELFILE").InnerText;
            string OutBox = Path.Combine(Welbeza.ALCommon.GetTenantPath(Tenant), "OutBox");
            string WorkbookPath = Directory.GetFiles(OutBox, "*" + FileName, SearchOption.AllDirectories).Single();

            using (SpreadsheetDocument Workbook = SpreadsheetDocument.Open(WorkbookPath, false))
            {
                string[] Cells = Workbook.WorkbookPart.WorksheetParts.Single().Worksheet.Descendants<Cell>().Select(c => c.InnerText).ToArray();
                Assert.Contains("Spring launch", Cells);
                Assert.DoesNotContain("Summer sale", Cells);
            }
        }
    }
}
