/// <summary>
/// XSLT extension object (urn:ListControl) that tells a list stylesheet which column to sort by,
/// in which order (ASCENDING/DESCENDING) and as which data type.
/// </summary>
public class SortInfo
{
    public string SortColumn { get; set; }

    public string SortOrder { get; set; }

    public string SortDataType { get; set; }

    public string GetSortColumn()
    {
        return SortColumn;
    }

    public string GetSortOrder()
    {
        return string.Equals(SortOrder, "DESCENDING", System.StringComparison.OrdinalIgnoreCase) ? "descending" : "ascending";
    }

    public string GetSortDataType()
    {
        return string.Equals(SortDataType, "NUMBER", System.StringComparison.OrdinalIgnoreCase) ? "number" : "text";
    }
}
