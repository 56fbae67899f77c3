using System;
using System.Text;

namespace Welbeza
{
    /// <summary>
    /// Helpers for building XPath expressions from user values.
    /// </summary>
    public static class ALXmlUtil
    {
        /// <summary>
        /// Returns the value as an XPath string literal, quoted so that it can stand on the right
        /// of a comparison, e.g. "NAME[text()=" + GetXpathValueString(value) + "]". A value
        /// holding both quote kinds is written as concat('...', "'", '...').
        /// </summary>
        public static string GetXpathValueString(string Value)
        {
            if (Value == null)
            {
                Value = string.Empty;
            }
            if (Value.IndexOf('\'') < 0)
            {
                return "'" + Value + "'";
            }
            if (Value.IndexOf('"') < 0)
            {
                return "\"" + Value + "\"";
            }
            StringBuilder builder = new StringBuilder("concat(");
            string[] parts = Value.Split('\'');
            for (int index = 0; index < parts.Length; index++)
            {
                if (index > 0)
                {
                    builder.Append(", \"'\", ");
                }
                builder.Append("'").Append(parts[index]).Append("'");
            }
            builder.Append(")");
            return builder.ToString();
        }
    }
}
