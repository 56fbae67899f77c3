// Stand-in for the Microsoft Office Excel primary interop assembly (Microsoft.Office.Interop.Excel):
// an opened workbook and its worksheets.
namespace Microsoft.Office.Interop.Excel
{
    public class Workbook
    {
        private readonly Sheets m_Worksheets = new Sheets();

        public Workbook(string FullName)
        {
            this.FullName = FullName;
        }

        public string FullName { get; private set; }

        public Sheets Worksheets
        {
            get { return m_Worksheets; }
        }

        public void Activate()
        {
        }
    }
}
