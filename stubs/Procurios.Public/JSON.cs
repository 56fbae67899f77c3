// Stand-in for Procurios.Public.JSON (the Procurios public JSON parser class), which no package
// registry serves. Same shapes as the original: objects decode to Hashtable, arrays to ArrayList,
// numbers to double; JsonEncode writes those shapes back to JSON text.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Web.Script.Serialization;

namespace Procurios.Public
{
    public class JSON
    {
        /// <summary>Parses the JSON text; returns null when it is not valid JSON.</summary>
        public static object JsonDecode(string json)
        {
            if (json == null)
                return null;
            try
            {
                JavaScriptSerializer serializer = new JavaScriptSerializer();
                serializer.MaxJsonLength = int.MaxValue;
                return ToProcuriosShape(serializer.DeserializeObject(json));
            }
            catch (ArgumentException)
            {
                return null;
            }
            catch (InvalidOperationException)
            {
                return null;
            }
        }

        /// <summary>Writes a Hashtable/ArrayList/string/number/bool tree as JSON text.</summary>
        public static string JsonEncode(object json)
        {
            JavaScriptSerializer serializer = new JavaScriptSerializer();
            serializer.MaxJsonLength = int.MaxValue;
            return serializer.Serialize(json);
        }

        private static object ToProcuriosShape(object value)
        {
            IDictionary<string, object> dictionary = value as IDictionary<string, object>;
            if (dictionary != null)
            {
                Hashtable table = new Hashtable();
                foreach (KeyValuePair<string, object> pair in dictionary)
                    table[pair.Key] = ToProcuriosShape(pair.Value);
                return table;
            }
            object[] array = value as object[];
            if (array != null)
            {
                ArrayList list = new ArrayList();
                foreach (object item in array)
                    list.Add(ToProcuriosShape(item));
                return list;
            }
            if (value is int || value is long || value is decimal)
                return Convert.ToDouble(value, CultureInfo.InvariantCulture);
            return value;
        }
    }
}
