// Stand-in for the Microsoft Office Excel primary interop assembly (Microsoft.Office.Interop.Excel):
// the Excel application object. Instead of starting Excel through COM it reads the workbook file
// itself (xls/xlsx, through ExcelDataReader).
namespace Microsoft.Office.Interop.Excel
{
    public class ApplicationClass
    {
        private readonly Workbooks m_Workbooks = new Workbooks();

        public Workbooks Workbooks
        {
            get { return m_Workbooks; }
        }
    }
}
