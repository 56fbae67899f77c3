using System;
using System.Globalization;

namespace Welbeza
{
    /// <summary>
    /// Display formatting of dates, date-times and amounts for a tenant. The constructor takes the
    /// tenant's time-zone offset from UTC as hours ("5.5", "-3"), as ALCommon.GetFormatDetails
    /// returns it; date-times are shown shifted by it. Text that is no number there means no shift.
    /// </summary>
    public class Formats
    {
        private readonly double m_TimezoneOffset;

        public Formats(string TimezoneOffset)
        {
            double dOffset;
            m_TimezoneOffset = double.TryParse(TimezoneOffset, NumberStyles.Float, CultureInfo.InvariantCulture, out dOffset) ? dOffset : 0;
        }

        public string FormatDateField(string Value, CultureInfo Culture)
        {
            DateTime dtValue;
            if (DateTime.TryParse(Value, CultureInfo.InvariantCulture, DateTimeStyles.None, out dtValue))
                return dtValue.ToString("d", Culture);
            return Value;
        }

        public string FormatDateTimeField(string Value, CultureInfo Culture)
        {
            DateTime dtValue;
            if (DateTime.TryParse(Value, CultureInfo.InvariantCulture, DateTimeStyles.None, out dtValue))
                return dtValue.AddHours(m_TimezoneOffset).ToString("g", Culture);
            return Value;
        }

        public string FormatCurrencyField(string Value, CultureInfo Culture)
        {
            decimal dValue;
            if (decimal.TryParse(Value, NumberStyles.Number, CultureInfo.InvariantCulture, out dValue))
                return dValue.ToString("N2", Culture);
            return Value;
        }
    }
}
