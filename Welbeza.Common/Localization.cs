using System;
using System.Collections;
using System.Collections.Specialized;
using System.Globalization;
using System.IO;
using System.Threading;
using System.Xml;

namespace Welbeza
{
    /// <summary>
    /// Localized texts of a tenant. A resource set is a .resx file in the tenant folder:
    /// {Installed Path}{TenantName}\Configuration\Resources\{ResourceName}.{culture}.resx, falling
    /// back to {ResourceName}.resx. GetString reads the culture of the current thread (set by
    /// SetCultureForPage); a missing key gives the key itself.
    /// </summary>
    public class Localization
    {
        private const string DEFAULT_CULTURE = "en-US";

        private readonly string m_TenantName;

        public Localization(string TenantName)
        {
            m_TenantName = TenantName;
        }

        /// <summary>
        /// The tenant's formatting types (its Formats.xml) as one XML text, as charts take it;
        /// empty when the tenant has no such file.
        /// </summary>
        public string FormattingTypesXML
        {
            get
            {
                string strPath = ALCommon.GetFormatXMLPath(m_TenantName);
                return File.Exists(strPath) ? File.ReadAllText(strPath) : string.Empty;
            }
        }

        /// <summary>
        /// The UI culture name of the current thread.
        /// </summary>
        public string CurrentUICulture
        {
            get { return Thread.CurrentThread.CurrentUICulture.Name; }
        }

        /// <summary>
        /// The culture name of a language from the tenant LANGUAGELIST
        /// (LANGUAGE/NAME = Language, its CULTURE), en-US when the list does not name it.
        /// </summary>
        public static string GetCultureName(string Language, string TenantName)
        {
            XmlNode objConfigNode = null;
            try
            {
                ALCommon.GetTenantSettingNode(TenantName, "CONFIGURATION", ref objConfigNode);
            }
            catch (IOException)
            {
                return DEFAULT_CULTURE;
            }
            if (objConfigNode != null && Language != null)
            {
                foreach (XmlNode objLanguage in objConfigNode.SelectNodes("LANGUAGELIST/LANGUAGE"))
                {
                    XmlNode objName = objLanguage.SelectSingleNode("NAME");
                    XmlNode objCulture = objLanguage.SelectSingleNode("CULTURE");
                    if (objName != null && objCulture != null && string.Equals(objName.InnerText.Trim(), Language.Trim(), StringComparison.OrdinalIgnoreCase))
                    {
                        return objCulture.InnerText.Trim();
                    }
                }
            }
            return DEFAULT_CULTURE;
        }

        /// <summary>
        /// Sets the culture of the current thread to that of the language, for later GetString calls.
        /// </summary>
        public static void SetCultureForPage(string Language, string TenantName)
        {
            CultureInfo objCulture = new CultureInfo(GetCultureName(Language, TenantName));
            Thread.CurrentThread.CurrentCulture = objCulture;
            Thread.CurrentThread.CurrentUICulture = objCulture;
        }

        public static string GetString(string ResourceName, string TenantName, string Key)
        {
            return GetStringForCulture(ResourceName, TenantName, Thread.CurrentThread.CurrentUICulture.Name, Key);
        }

        /// <summary>
        /// The text, or DefaultValue when the resource set has no such key.
        /// </summary>
        public static string GetString(string ResourceName, string TenantName, string Key, string DefaultValue)
        {
            string strText = GetString(ResourceName, TenantName, Key);
            return strText == Key ? DefaultValue : strText;
        }

        /// <summary>
        /// The text with each {Name} placeholder replaced by the argument of that name.
        /// </summary>
        public static string GetString(string ResourceName, string TenantName, string Key, StringDictionary ArgList)
        {
            string strText = GetString(ResourceName, TenantName, Key);
            if (ArgList != null)
            {
                foreach (DictionaryEntry objArg in ArgList)
                {
                    strText = strText.Replace("{" + objArg.Key + "}", Convert.ToString(objArg.Value));
                }
            }
            return strText;
        }

        /// <summary>
        /// The text in the given language rather than the thread's culture.
        /// </summary>
        public static string GetStringByPath(string ResourceName, string TenantName, string Language, string Key)
        {
            return GetStringForCulture(ResourceName, TenantName, GetCultureName(Language, TenantName), Key);
        }

        /// <summary>
        /// A date/time text shown in the given culture's general date format; text that is no
        /// date is returned as it is.
        /// </summary>
        public string FormatDateTimeField(string Value, CultureInfo Culture)
        {
            DateTime dtValue;
            if (DateTime.TryParse(Value, out dtValue))
            {
                return dtValue.ToString("g", Culture);
            }
            return Value;
        }

        private static string GetStringForCulture(string ResourceName, string TenantName, string CultureName, string Key)
        {
            string strFolder = Path.Combine(ALCommon.GetInstallationDir() ?? string.Empty, TenantName ?? string.Empty, "Configuration", "Resources");
            string[] arrFiles = new string[]
            {
                Path.Combine(strFolder, ResourceName + "." + CultureName + ".resx"),
                Path.Combine(strFolder, ResourceName + ".resx")
            };
            foreach (string strFile in arrFiles)
            {
                if (!string.IsNullOrEmpty(CultureName) || strFile == arrFiles[1])
                {
                    if (File.Exists(strFile))
                    {
                        XmlDocument objDoc = new XmlDocument();
                        objDoc.XmlResolver = null;
                        objDoc.Load(strFile);
                        foreach (XmlNode objData in objDoc.SelectNodes("/root/data"))
                        {
                            if (objData.Attributes["name"] != null && objData.Attributes["name"].Value == Key)
                            {
                                XmlNode objValue = objData.SelectSingleNode("value");
                                return objValue == null ? string.Empty : objValue.InnerText;
                            }
                        }
                    }
                }
            }
            return Key;
        }
    

        /// <summary>
        /// A whole number in the culture's number format without decimals; text that is no
        /// number is returned as it is.
        /// </summary>
        public string FormatNumericField(string Value, CultureInfo Culture)
        {
            decimal dValue;
            if (decimal.TryParse(Value, NumberStyles.Number, CultureInfo.InvariantCulture, out dValue))
            {
                return dValue.ToString("N0", Culture);
            }
            return Value;
        }

        /// <summary>
        /// A decimal number in the culture's number format, keeping its decimals; text that is no
        /// number is returned as it is.
        /// </summary>
        public string FormatFloatField(string Value, CultureInfo Culture)
        {
            decimal dValue;
            if (decimal.TryParse(Value, NumberStyles.Float, CultureInfo.InvariantCulture, out dValue))
            {
                return dValue.ToString("#,##0.##########", Culture);
            }
            return Value;
        }

        /// <summary>
        /// An amount with two decimals in the culture's number format; text that is no number is
        /// returned as it is.
        /// </summary>
        public string FormatCurrencyField(string Value, CultureInfo Culture)
        {
            decimal dValue;
            if (decimal.TryParse(Value, NumberStyles.Number, CultureInfo.InvariantCulture, out dValue))
            {
                return dValue.ToString("N2", Culture);
            }
            return Value;
        }
    }
}
