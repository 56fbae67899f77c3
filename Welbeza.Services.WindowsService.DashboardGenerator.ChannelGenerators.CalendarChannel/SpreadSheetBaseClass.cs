using System;
using System.Collections.Generic;
using System.Linq;
using DocumentFormat.OpenXml;
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.Spreadsheet;

namespace Welbeza.Services.WindowsService.DashboardGenerator.ChannelGenerators
{
    /// <summary>
    /// Writes an .xlsx workbook with the Open XML SDK: sheets by name, rows of text cells (a
    /// header row in bold), column widths by data type. CreateSpreadsheet, then AddSheet and
    /// AddDataRow, then CloseSpreadsheet, which saves the file.
    /// </summary>
    public class SpreadSheetBaseClass
    {
        private SpreadsheetDocument Document;
        private readonly Dictionary<string, WorksheetPart> SheetParts = new Dictionary<string, WorksheetPart>();
        private readonly Dictionary<string, Columns> SheetColumns = new Dictionary<string, Columns>();

        public bool CreateSpreadsheet(string FilePath)
        {
            Document = SpreadsheetDocument.Create(FilePath, SpreadsheetDocumentType.Workbook);
            WorkbookPart BookPart = Document.AddWorkbookPart();
            BookPart.Workbook = new Workbook(new Sheets());
            WorkbookStylesPart StylesPart = BookPart.AddNewPart<WorkbookStylesPart>();
            // Font 0 is the normal font and font 1 bold; cell format 1 uses the bold font.
            StylesPart.Stylesheet = new Stylesheet(
                new Fonts(new Font(), new Font(new Bold())),
                new Fills(new Fill(new PatternFill() { PatternType = PatternValues.None }), new Fill(new PatternFill() { PatternType = PatternValues.Gray125 })),
                new Borders(new Border()),
                new CellFormats(new CellFormat(), new CellFormat() { FontId = 1, ApplyFont = true }));
            return true;
        }

        /// <summary>
        /// Adds an empty sheet and returns the name to address it by.
        /// </summary>
        public string AddSheet(string SheetName)
        {
            WorksheetPart SheetPart = Document.WorkbookPart.AddNewPart<WorksheetPart>();
            Columns SheetColumnList = new Columns();
            SheetPart.Worksheet = new Worksheet(new SheetData());
            Sheets WorkbookSheets = Document.WorkbookPart.Workbook.Sheets;
            uint SheetID = (uint)WorkbookSheets.Count() + 1;
            WorkbookSheets.Append(new Sheet() { Id = Document.WorkbookPart.GetIdOfPart(SheetPart), SheetId = SheetID, Name = SheetName });
            SheetParts[SheetName] = SheetPart;
            SheetColumns[SheetName] = SheetColumnList;
            return SheetName;
        }

        /// <summary>
        /// Sets the width of columns StartIndex..EndIndex (1-based) by data type: dates and
        /// numbers narrower than text.
        /// </summary>
        public void CreateColumnWidth(string SheetName, string DataType, uint StartIndex, uint EndIndex, string Format)
        {
            double Width;
            switch ((DataType ?? string.Empty).ToUpper())
            {
                case "DATE":
                case "DATETIME":
                    Width = 20;
                    break;
                case "FLOAT":
                case "INTEGER":
                case "NUMBER":
                case "CURRENCY":
                    Width = 15;
                    break;
                default:
                    Width = 30;
                    break;
            }
            SheetColumns[SheetName].Append(new Column() { Min = StartIndex, Max = EndIndex, Width = Width, CustomWidth = true });
        }

        /// <summary>
        /// Appends a row of text cells; a header row is bold.
        /// </summary>
        public void AddDataRow(string SheetName, List<string> Values, bool IsHeader)
        {
            SheetData Data = SheetParts[SheetName].Worksheet.GetFirstChild<SheetData>();
            Row DataRow = new Row();
            foreach (string Value in Values)
            {
                Cell DataCell = new Cell() { DataType = CellValues.InlineString, InlineString = new InlineString(new Text(Value ?? string.Empty)) };
                if (IsHeader)
                    DataCell.StyleIndex = 1;
                DataRow.Append(DataCell);
            }
            Data.Append(DataRow);
        }

        public void CloseSpreadsheet()
        {
            foreach (KeyValuePair<string, WorksheetPart> SheetPart in SheetParts)
            {
                Columns SheetColumnList = SheetColumns[SheetPart.Key];
                // Columns must come before the sheet data, and only when there are any.
                if (SheetColumnList.HasChildren)
                    SheetPart.Value.Worksheet.InsertAt(SheetColumnList, 0);
                SheetPart.Value.Worksheet.Save();
            }
            Document.WorkbookPart.Workbook.Save();
            Document.Dispose();
            Document = null;
        }
    }
}
