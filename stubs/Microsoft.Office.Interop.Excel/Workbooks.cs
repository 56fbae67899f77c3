// Stand-in for the Microsoft Office Excel primary interop assembly (Microsoft.Office.Interop.Excel):
// the Workbooks collection; Open reads every worksheet of the file into memory.
using System;
using System.Collections.Generic;
using System.IO;
using ExcelDataReader;

namespace Microsoft.Office.Interop.Excel
{
    public class Workbooks
    {
        private readonly List<Workbook> m_Workbooks = new List<Workbook>();

        public int Count
        {
            get { return m_Workbooks.Count; }
        }

        public Workbook Open(string Filename, object UpdateLinks, object ReadOnly, object Format, object Password,
            object WriteResPassword, object IgnoreReadOnlyRecommended, object Origin, object Delimiter, object Editable,
            object Notify, object Converter, object AddToMru, object Local, object CorruptLoad)
        {
            Workbook workbook = new Workbook(Filename);
            using (FileStream stream = File.Open(Filename, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
            using (IExcelDataReader reader = ExcelReaderFactory.CreateReader(stream))
            {
                do
                {
                    List<object[]> rows = new List<object[]>();
                    while (reader.Read())
                    {
                        object[] row = new object[reader.FieldCount];
                        for (int column = 0; column < reader.FieldCount; column++)
                        {
                            object value = reader.GetValue(column);
                            // Value2 gives dates as their OLE Automation serial number, as Excel does.
                            if (value is DateTime)
                            {
                                value = ((DateTime)value).ToOADate();
                            }
                            else if (value is DBNull)
                            {
                                value = null;
                            }
                            row[column] = value;
                        }
                        rows.Add(row);
                    }
                    workbook.Worksheets.Add(new Worksheet(reader.Name, rows));
                }
                while (reader.NextResult());
            }
            m_Workbooks.Add(workbook);
            return workbook;
        }
    }
}
