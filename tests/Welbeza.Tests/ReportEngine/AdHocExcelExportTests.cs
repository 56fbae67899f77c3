using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.Spreadsheet;
using Welbeza.Services.Engines.ReportEngine;
using Xunit;

namespace Welbeza.Tests.ReportEngine
{
    public class AdHocExcelExportTests
    {
        private static XElement Column(string field, string title, string groupLevel, string sort, string sortLevel, int row) =>
            new XElement("CONFIGCOLUMNS", new XElement("ROWID", row), new XElement("RELATIONSHIPNAME", ""), new XElement("OBJECTNAME", "ASSET"),
                new XElement("FIELDNAME", field), new XElement("FIELDTITLE", title), new XElement("FIELDDATATYPE", "STRING"), new XElement("WIDTH", "100"),
                new XElement("GROUPBYLEVEL", groupLevel), new XElement("SORTORDER", sort), new XElement("SORTORDERLEVEL", sortLevel));

        [Fact]
        public void ExportWritesXlsxWithRowsGroupedByTheGroupColumn()
        {
            DataTable table = new DataTable();
            table.Columns.Add("ASSET$REGION");
            table.Columns.Add("ASSET$NAME");
            table.Rows.Add("West", "w1");
            table.Rows.Add("East", "e1");
            table.Rows.Add("West", "w2");
            table.Rows.Add("East", "e2");
            DataSet data = new DataSet();
            data.Tables.Add(table);
            XElement config = new XElement("ADHOCDISPLAYCOLUMNSCONFIG",
                Column("REGION", "Region", "1", "Ascending", "None", 1), Column("NAME", "Name", "None", "None", "None", 2));
            string path = Path.Combine(Path.GetTempPath(), "adhoc_" + System.Guid.NewGuid().ToString("N") + ".xlsx");

            Report_Engine engine = new Report_Engine(1, "English", "T");
            typeof(Report_Engine).GetField("str_CultureInfo", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(engine, "en-US");
            object[] args = { "Report.xlsx", "ExportedData", data, config, "ASSET", path };
            typeof(Report_Engine).GetMethod("PrepareSpreadSheetXML", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(engine, args);

            using (SpreadsheetDocument doc = SpreadsheetDocument.Open(path, false))
            {
                WorkbookPart wb = doc.WorkbookPart;
                SharedStringTablePart sst = wb.SharedStringTablePart;
                string Text(Cell c) => c.DataType != null && c.DataType.Value == CellValues.SharedString
                    ? sst.SharedStringTable.ElementAt(int.Parse(c.CellValue.Text)).InnerText
                    : (c.InlineString != null ? c.InlineString.InnerText : c.CellValue?.Text);
                string[][] rows = wb.WorksheetParts.First().Worksheet.Descendants<Row>()
                    .Select(r => r.Elements<Cell>().Select(Text).ToArray()).ToArray();
                Assert.Equal(new[] { "Region", "Name" }, rows[0]);
                Assert.Equal(new[] { "East", "East", "West", "West" }, rows.Skip(1).Select(r => r[0]));
                Assert.Equal(new[] { "e1", "e2", "w1", "w2" }, rows.Skip(1).Select(r => r[1]));
            }
            File.Delete(path);
        }
    }
}
