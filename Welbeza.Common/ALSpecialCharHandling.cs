using System;
using System.Text;
using System.Web;

namespace Welbeza
{
    /// <summary>
    /// Encodes and decodes the characters that have a special meaning in XML (&amp;, &lt;, &gt;,
    /// ' and "), so that user values can be written into XML text built as strings.
    /// </summary>
    public static class ALSpecialCharHandling
    {
        /// <summary>
        /// Trims the value and replaces its XML special characters by their entities.
        /// A null value gives null.
        /// </summary>
        public static string TrimAndReplaceSpecialChars(string Value)
        {
            if (Value == null)
            {
                return null;
            }
            string encoded = Value.Trim();
            EncodeSpecialCharacters(ref encoded);
            return encoded;
        }

        /// <summary>
        /// Replaces the XML special characters of the value by their entities, in place.
        /// </summary>
        public static void EncodeSpecialCharacters(ref string Value)
        {
            if (string.IsNullOrEmpty(Value))
            {
                return;
            }
            StringBuilder builder = new StringBuilder(Value);
            EncodeSpecialCharacters(ref builder);
            Value = builder.ToString();
        }

        /// <summary>
        /// Replaces the XML special characters held in the builder by their entities, in place.
        /// The ampersand goes first, so entities already in the text are encoded once more.
        /// </summary>
        public static void EncodeSpecialCharacters(ref StringBuilder Value)
        {
            if (Value == null)
            {
                return;
            }
            Value.Replace("&", "&amp;");
            Value.Replace("<", "&lt;");
            Value.Replace(">", "&gt;");
            Value.Replace("'", "&apos;");
            Value.Replace("\"", "&quot;");
        }

        /// <summary>
        /// Puts back the characters that EncodeSpecialCharacters replaced, in place.
        /// </summary>
        public static void DecodeSpecialCharacters(ref string Value)
        {
            Value = DecodeSpecialCharacters(Value);
        }

        /// <summary>
        /// Returns the value with the XML entities of the special characters turned back into the
        /// characters. The ampersand goes last, so "&amp;amp;lt;" becomes "&amp;lt;".
        /// </summary>
        public static string DecodeSpecialCharacters(string Value)
        {
            if (string.IsNullOrEmpty(Value))
            {
                return Value;
            }
            StringBuilder builder = new StringBuilder(Value);
            builder.Replace("&lt;", "<");
            builder.Replace("&gt;", ">");
            builder.Replace("&apos;", "'");
            builder.Replace("&quot;", "\"");
            builder.Replace("&amp;", "&");
            return builder.ToString();
        }

        /// <summary>
        /// Encodes a value for use as a URL query-string parameter (e.g. "&amp;ACTIVITYTYPE=" + value).
        /// </summary>
        public static string EncodeSpecialCharactersToSpecificFormat(string Value)
        {
            if (string.IsNullOrEmpty(Value))
            {
                return Value;
            }
            return HttpUtility.UrlEncode(Value);
        }
    }
}
