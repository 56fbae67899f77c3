using System;
using System.Collections;
using System.Globalization;

namespace Welbeza.ProcessManager
{
    /// <summary>
    /// Orders XPath sort keys as date-times (e.g. the "u" pattern "2019-03-05 10:15:00Z"), oldest
    /// first; keys that are no date sort before dates, and as text among themselves.
    /// </summary>
    public class DateTimeComparer : IComparer
    {
        public int Compare(object x, object y)
        {
            DateTime dtX, dtY;
            bool bX = DateTime.TryParse(Convert.ToString(x), CultureInfo.InvariantCulture, DateTimeStyles.AdjustToUniversal, out dtX);
            bool bY = DateTime.TryParse(Convert.ToString(y), CultureInfo.InvariantCulture, DateTimeStyles.AdjustToUniversal, out dtY);
            if (bX && bY)
                return DateTime.Compare(dtX, dtY);
            if (bX != bY)
                return bX ? 1 : -1;
            return string.CompareOrdinal(Convert.ToString(x), Convert.ToString(y));
        }
    }
}
