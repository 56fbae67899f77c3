// Stand-in for CrystalDecisions.Shared (SAP Crystal Reports runtime), which no package registry
// serves. The export formats the report scheduler picks from.
namespace CrystalDecisions.Shared
{
    public enum ExportFormatType
    {
        NoFormat = 0,
        CrystalReport = 1,
        RichText = 2,
        WordForWindows = 3,
        Excel = 4,
        PortableDocFormat = 5,
        HTML32 = 6,
        HTML40 = 7,
        ExcelRecord = 8,
        crEFTExcel = Excel,
        crEFTExcel80 = Excel,
        crEFTPortableDocFormat = PortableDocFormat
    }
}
