using System;

namespace Welbeza.ObjectManager.Search
{
    /// <summary>
    /// Attributes of an object node of a hierarchical search request that ask for one page of the
    /// result: PAGENUMBER (from 1) and RECORDSPERPAGE.
    /// </summary>
    internal static class ConfigConstantAttributes
    {
        public const string ATTRIB_PAGE_NUMBER = "PAGENUMBER";
        public const string ATTRIB_RECORDS_PER_PAGE = "RECORDSPERPAGE";
    }
}
