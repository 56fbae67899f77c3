using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using System.Xml;

namespace Welbeza
{
    /// <summary>
    /// Common helpers of the platform: the installation folder, the tenant configuration files
    /// and the encoding that protects connection strings inside those files.
    /// Layout: {Installed Path}{TenantName}\Configuration\XML\TenantConfiguration.xml, where
    /// Installed Path is the registry value SOFTWARE\WELBEZA "Installed Path" (ends with a
    /// separator).
    /// </summary>
    public class ALCommon
    {
        private const string TENANT_CONFIGURATION_FILE = "TenantConfiguration.xml";

        // Fixed key material of the connection string encoding. Encrypt and Decrypt must agree on
        // it, on every machine that reads the same tenant configuration.
        private const string ENCODING_KEY_PHRASE = "Welbeza.ALCommon connection string encoding v1";

        /// <summary>
        /// The installation folder, as the installer wrote it to SOFTWARE\WELBEZA "Installed Path".
        /// </summary>
        public static string GetInstallationDir()
        {
            return RegistrySettings.ReadValue(@"SOFTWARE\WELBEZA", "Installed Path");
        }

        /// <summary>
        /// A tenant's own folder under the installation folder, ending with a separator.
        /// </summary>
        public static string GetTenantPath(string TenantName)
        {
            return Path.Combine(GetInstallationDir(), TenantName) + Path.DirectorySeparatorChar;
        }

        /// <summary>
        /// Folder that holds a tenant's configuration files, ending with a separator so that
        /// callers can append a file name.
        /// </summary>
        public static string GetTenantConfigurationPath(string TenantName)
        {
            string sPath = Path.Combine(GetInstallationDir(), TenantName, "Configuration", "XML");
            return sPath + Path.DirectorySeparatorChar;
        }

        /// <summary>
        /// Full path of a tenant's configuration XML (root element CONFIGURATION).
        /// </summary>
        public static string GetTenantXMLPath(string TenantName)
        {
            return GetTenantConfigurationPath(TenantName) + TENANT_CONFIGURATION_FILE;
        }

        /// <summary>
        /// Full path of the tenant's default configuration XML (the tenant configuration itself,
        /// where settings such as STARTDAYOFWEEK are kept).
        /// </summary>
        public static string GetTenantXMLPath_Default(string TenantName)
        {
            return GetTenantXMLPath(TenantName);
        }

        /// <summary>
        /// Loads the tenant configuration and returns the node that the XPath names, for example
        /// "CONFIGURATION"; the node is null when the file has no such node.
        /// </summary>
        public static void GetTenantSettingNode(string TenantName, string NodeXPath, ref XmlNode SettingNode)
        {
            XmlDocument objXMLDoc = new XmlDocument();
            objXMLDoc.XmlResolver = null;
            objXMLDoc.Load(GetTenantXMLPath(TenantName));
            SettingNode = objXMLDoc.SelectSingleNode(NodeXPath);
        }

        /// <summary>
        /// Encodes a secret (a connection string) for storage in a configuration file: AES-256 with
        /// a random IV, written as base64 of IV followed by the cipher text.
        /// </summary>
        public static string Encrypt(string PlainText)
        {
            if (PlainText == null)
            {
                return null;
            }
            using (Aes objAes = Aes.Create())
            {
                objAes.Key = GetEncodingKey();
                objAes.GenerateIV();
                using (ICryptoTransform objEncryptor = objAes.CreateEncryptor())
                {
                    byte[] arrPlain = Encoding.UTF8.GetBytes(PlainText);
                    byte[] arrCipher = objEncryptor.TransformFinalBlock(arrPlain, 0, arrPlain.Length);
                    byte[] arrOutput = new byte[objAes.IV.Length + arrCipher.Length];
                    Buffer.BlockCopy(objAes.IV, 0, arrOutput, 0, objAes.IV.Length);
                    Buffer.BlockCopy(arrCipher, 0, arrOutput, objAes.IV.Length, arrCipher.Length);
                    return Convert.ToBase64String(arrOutput);
                }
            }
        }

        /// <summary>
        /// Undoes Encrypt. Text that Encrypt did not produce throws (FormatException or
        /// CryptographicException).
        /// </summary>
        public static string Decrypt(string EncryptedText)
        {
            if (EncryptedText == null)
            {
                return null;
            }
            byte[] arrInput = Convert.FromBase64String(EncryptedText.Trim());
            using (Aes objAes = Aes.Create())
            {
                int iIVLength = objAes.BlockSize / 8;
                if (arrInput.Length < iIVLength)
                {
                    throw new CryptographicException("The encrypted text is too short.");
                }
                byte[] arrIV = new byte[iIVLength];
                Buffer.BlockCopy(arrInput, 0, arrIV, 0, iIVLength);
                objAes.Key = GetEncodingKey();
                objAes.IV = arrIV;
                using (ICryptoTransform objDecryptor = objAes.CreateDecryptor())
                {
                    byte[] arrPlain = objDecryptor.TransformFinalBlock(arrInput, iIVLength, arrInput.Length - iIVLength);
                    return Encoding.UTF8.GetString(arrPlain);
                }
            }
        }

        private static byte[] GetEncodingKey()
        {
            using (SHA256 objSha = SHA256.Create())
            {
                return objSha.ComputeHash(Encoding.UTF8.GetBytes(ENCODING_KEY_PHRASE));
            }
        }

        /// <summary>
        /// Names of the tenant's main (MOM) and ODS databases, read from the Database / Initial
        /// Catalog part of CONNECTIONSTRING and CONNECTIONSTRINGFORODS in the tenant configuration;
        /// null where the configuration has no such connection string or part.
        /// </summary>
        public static void GetDatabaseName(string TenantName, out string MOMDatabaseName, out string ODSDatabaseName)
        {
            XmlNode objNode = null;
            GetTenantSettingNode(TenantName, "CONFIGURATION/DATABASE", ref objNode);
            MOMDatabaseName = GetDatabaseNameFromConnectionString(objNode, "CONNECTIONSTRING");
            ODSDatabaseName = GetDatabaseNameFromConnectionString(objNode, "CONNECTIONSTRINGFORODS");
        }

        private static string GetDatabaseNameFromConnectionString(XmlNode DatabaseNode, string ConnectionStringNodeName)
        {
            XmlNode objNode = DatabaseNode == null ? null : DatabaseNode.SelectSingleNode(ConnectionStringNodeName);
            if (objNode == null || String.IsNullOrEmpty(objNode.InnerText))
            {
                return null;
            }
            System.Data.Common.DbConnectionStringBuilder objBuilder = new System.Data.Common.DbConnectionStringBuilder();
            objBuilder.ConnectionString = Decrypt(objNode.InnerText);
            foreach (string sKey in new string[] { "Database", "Initial Catalog" })
            {
                if (objBuilder.ContainsKey(sKey))
                {
                    return Convert.ToString(objBuilder[sKey]);
                }
            }
            return null;
        }

        // Last ID handed out by GenerateUniqueID; shared by all callers of the process.
        private static long m_LastGeneratedID = DateTime.Now.Ticks;

        /// <summary>
        /// Gives a number unique within this process (rising, seeded from the clock), used as a
        /// temporary reference ID for records that are not stored yet.
        /// </summary>
        public static bool GenerateUniqueID(ref ulong UniqueID)
        {
            UniqueID = (ulong)System.Threading.Interlocked.Increment(ref m_LastGeneratedID);
            return true;
        }

        /// <summary>
        /// Folder for temporary files, {Installed Path}Temp, ending with a separator.
        /// </summary>
        public static string GetTempPath()
        {
            return Path.Combine(GetInstallationDir(), "Temp") + Path.DirectorySeparatorChar;
        }

        /// <summary>
        /// Full path of a tenant's number/date formats file (root element Formats).
        /// </summary>
        public static string GetFormatXMLPath(string TenantName)
        {
            return GetTenantConfigurationPath(TenantName) + "Formats.xml";
        }

        /// <summary>
        /// Full path of a solution's configuration file:
        /// {Installed Path}{TenantName}\{SolutionName}\Configuration\XML\{ConfigurationName}.xml.
        /// </summary>
        public static string GetSolutionConfigurationXMLPath(string TenantName, string SolutionName, string ConfigurationName)
        {
            return Path.Combine(GetInstallationDir(), TenantName, SolutionName, "Configuration", "XML", ConfigurationName + ".xml");
        }

        /// <summary>
        /// Replaces the characters a file name may not hold by "_".
        /// </summary>
        public static string ReplaceSpecialChars(string FileName)
        {
            if (string.IsNullOrEmpty(FileName))
            {
                return FileName;
            }
            StringBuilder sbName = new StringBuilder(FileName);
            foreach (char cInvalid in new char[] { '\\', '/', ':', '*', '?', '"', '<', '>', '|' })
            {
                sbName.Replace(cInvalid, '_');
            }
            return sbName.ToString();
        }

        /// <summary>
        /// Trims the value and replaces its XML special characters by their entities.
        /// </summary>
        public static string TrimAndReplaceSpecialChars(string Value)
        {
            return ALSpecialCharHandling.TrimAndReplaceSpecialChars(Value);
        }

        /// <summary>
        /// The values as the list an IN filter takes: ('A','B'), each value quoted with its
        /// single quotes doubled; null or empty entries are skipped.
        /// </summary>
        public static string PrepareFilterValueForINClause(string[] Values)
        {
            StringBuilder sbValues = new StringBuilder("(");
            bool bFirst = true;
            if (Values != null)
            {
                foreach (string strValue in Values)
                {
                    if (string.IsNullOrEmpty(strValue))
                    {
                        continue;
                    }
                    if (!bFirst)
                    {
                        sbValues.Append(",");
                    }
                    sbValues.Append("'").Append(strValue.Replace("'", "''")).Append("'");
                    bFirst = false;
                }
            }
            return sbValues.Append(")").ToString();
        }

        /// <summary>
        /// The text as UTF-8 bytes, e.g. to read an XML string through a MemoryStream.
        /// </summary>
        public static byte[] RetByte(string Value)
        {
            return Encoding.UTF8.GetBytes(Value ?? string.Empty);
        }

        /// <summary>
        /// The date as the DAY, MONTH, YEAR, HOUR, MINUTE and SECOND elements the object manager
        /// reads for a date field.
        /// </summary>
        public static string DateTimeToXml(DateTime Value)
        {
            return string.Format("<DAY>{0}</DAY><MONTH>{1}</MONTH><YEAR>{2}</YEAR><HOUR>{3}</HOUR><MINUTE>{4}</MINUTE><SECOND>{5}</SECOND>",
                Value.Day, Value.Month, Value.Year, Value.Hour, Value.Minute, Value.Second);
        }

        /// <summary>
        /// The text between the first StartTag and the EndTag after it, e.g.
        /// GetInnerValue(ref xml, "&lt;ID&gt;", "&lt;/ID&gt;"); null when either is missing.
        /// </summary>
        public static string GetInnerValue(ref string Source, string StartTag, string EndTag)
        {
            if (Source == null)
            {
                return null;
            }
            int iStart = Source.IndexOf(StartTag, StringComparison.Ordinal);
            if (iStart < 0)
            {
                return null;
            }
            iStart += StartTag.Length;
            int iEnd = Source.IndexOf(EndTag, iStart, StringComparison.Ordinal);
            if (iEnd < 0)
            {
                return null;
            }
            return Source.Substring(iStart, iEnd - iStart);
        }

        /// <summary>
        /// Returns Source with Insert placed just before the last occurrence of Marker; Source as
        /// it is when Marker is not in it.
        /// </summary>
        public static string InsertBefore(ref string Source, string Marker, ref string Insert)
        {
            int iPosition = Source.LastIndexOf(Marker, StringComparison.Ordinal);
            if (iPosition < 0)
            {
                return Source;
            }
            return Source.Insert(iPosition, Insert);
        }

        /// <summary>
        /// Source with Insert placed right after the last occurrence of Marker; Source as it is
        /// when Marker does not occur.
        /// </summary>
        public static string InsertAfter(ref string Source, string Marker, ref string Insert)
        {
            int iPosition = Source.LastIndexOf(Marker, StringComparison.Ordinal);
            if (iPosition < 0)
            {
                return Source;
            }
            return Source.Insert(iPosition + Marker.Length, Insert);
        }

        /// <summary>
        /// URL of one of the platform's web services, e.g. "ALInfrastructureWS": the program's
        /// appSettings value of that name when it has one, else
        /// {SOFTWARE\WELBEZA "WebServicesURL", default http://localhost/ALServices/}{Name}.asmx.
        /// </summary>
        public static string GetWebServiceURL(string WebServiceName)
        {
            string sURL = System.Configuration.ConfigurationManager.AppSettings[WebServiceName];
            if (!string.IsNullOrEmpty(sURL))
            {
                return sURL;
            }
            string sBaseURL = RegistrySettings.ReadValue(@"SOFTWARE\WELBEZA", "WebServicesURL");
            if (string.IsNullOrEmpty(sBaseURL))
            {
                sBaseURL = "http://localhost/ALServices/";
            }
            return sBaseURL.TrimEnd('/') + "/" + WebServiceName + ".asmx";
        }

        /// <summary>
        /// First address of this machine's host name; an empty string when it cannot be resolved.
        /// </summary>
        public static string GetLocalMachineIPAddress()
        {
            try
            {
                System.Net.IPAddress[] arrAddresses = System.Net.Dns.GetHostAddresses(System.Net.Dns.GetHostName());
                return arrAddresses.Length > 0 ? arrAddresses[0].ToString() : "";
            }
            catch
            {
                return "";
            }
        }

        /// <summary>
        /// A value under HKEY_LOCAL_MACHINE as a string; null when the key or value is missing.
        /// </summary>
        public static string ReadRegistryValue(string SubKey, string ValueName)
        {
            return RegistrySettings.ReadValue(SubKey, ValueName);
        }
    

        /// <summary>
        /// A setting of the tenant configuration: SettingPath is an XPath from the root (e.g.
        /// "CONFIGURATION/FILESYSTEM/MOUNTPOINT") or below CONFIGURATION (e.g.
        /// "AUDITSSETTINGS/AUDITSENABLED"); a bare name is found at any depth (e.g.
        /// "LOGINFAILURECOUNT"). SettingValue is null when there is no such setting. Returns null,
        /// or error XML when the configuration cannot be read.
        /// </summary>
        public string GetTenantSetting(string TenantName, string SettingPath, ref string SettingValue)
        {
            XmlNode objConfigNode = null;
            XmlNode objSettingNode;
            SettingValue = null;
            try
            {
                GetTenantSettingNode(TenantName, "CONFIGURATION", ref objConfigNode);
            }
            catch (Exception ex)
            {
                return new OMError(OMErrorCodes.ReadError, "Tenant configuration of " + TenantName + " cannot be read", OMErrorObjectType.ObjectManager, "ALCommon", OMErrorType.Error, ex).Serialize();
            }
            if (objConfigNode == null)
            {
                return null;
            }
            objSettingNode = SettingPath.StartsWith("CONFIGURATION/") ? objConfigNode.OwnerDocument.SelectSingleNode(SettingPath) : objConfigNode.SelectSingleNode(SettingPath);
            if (objSettingNode == null && SettingPath.IndexOf('/') < 0)
            {
                objSettingNode = objConfigNode.SelectSingleNode("descendant::" + SettingPath);
            }
            if (objSettingNode != null)
            {
                SettingValue = objSettingNode.InnerText;
            }
            return null;
        }

        /// <summary>
        /// Whether the media server is installed on this machine (registry SOFTWARE\WELBEZA
        /// "MediaServer Installed" is "1").
        /// </summary>
        public static bool IsMediaServerInstalled()
        {
            return RegistrySettings.ReadValue(@"SOFTWARE\WELBEZA", "MediaServer Installed") == "1";
        }

        /// <summary>
        /// The components installed on this machine, as the installer wrote them to the registry.
        /// </summary>
        public static InstallationDetails GetInstallationDetails()
        {
            InstallationDetails objDetails = new InstallationDetails();
            objDetails.IsSolutionMachine = RegistrySettings.ReadValue(@"SOFTWARE\WELBEZA", "SolutionsInstalled") == "1";
            return objDetails;
        }

        /// <summary>
        /// Whether the tenant sends media work to a media server: tenant setting
        /// MEDIASERVER/ISACTIVATED reads TRUE or YES.
        /// </summary>
        public static bool IsMediaServerActivated(string TenantName)
        {
            string sValue = null;
            new ALCommon().GetTenantSetting(TenantName, "MEDIASERVER/ISACTIVATED", ref sValue);
            return string.Compare(sValue, "TRUE", true) == 0 || string.Compare(sValue, "YES", true) == 0;
        }
        /// <summary>
        /// Folder of the platform-wide configuration XML (Welbeza.xml):
        /// {Installed Path}Configuration\XML\, ending with a separator.
        /// </summary>
        public static string GetConfigurationXMLPath()
        {
            return Path.Combine(GetInstallationDir(), "Configuration", "XML") + Path.DirectorySeparatorChar;
        }
        /// <summary>
        /// The current date and time as the date elements the object manager reads.
        /// </summary>
        public static string CurrentDateTimeToXml()
        {
            return DateTimeToXml(DateTime.Now);
        }
        /// <summary>
        /// Protocol of the links sent to users: registry SOFTWARE\WELBEZA "CommunicationProtocol",
        /// default "http://".
        /// </summary>
        public static string GetCommunicationProtocol()
        {
            string sValue = RegistrySettings.ReadValue(@"SOFTWARE\WELBEZA", "CommunicationProtocol");
            return string.IsNullOrEmpty(sValue) ? "http://" : sValue;
        }
        /// <summary>
        /// Host of the links sent to users: registry SOFTWARE\WELBEZA "InternetAddress", default
        /// "localhost".
        /// </summary>
        public static string GetInternetAddress()
        {
            string sValue = RegistrySettings.ReadValue(@"SOFTWARE\WELBEZA", "InternetAddress");
            return string.IsNullOrEmpty(sValue) ? "localhost" : sValue;
        }
        /// <summary>
        /// Name of a downloaded digital asset: the asset name made safe for a file name, with
        /// "_{Counter}" when Counter is above 0 (a repeated name in one download), then the file
        /// format as extension unless the name already ends with it. RenditionType and
        /// TenantName are not part of the name.
        /// </summary>
        public static string GetDigitalAssetDownloadFileName(string AssetName, string FileFormat, int Counter, string RenditionType, string TenantName)
        {
            string sName = ReplaceSpecialChars(AssetName);
            string sExtension = string.IsNullOrEmpty(FileFormat) ? "" : "." + FileFormat.ToLower();
            if (sExtension.Length > 0 && sName.EndsWith(sExtension, StringComparison.OrdinalIgnoreCase))
            {
                sName = sName.Substring(0, sName.Length - sExtension.Length);
            }
            if (Counter > 0)
            {
                sName = sName + "_" + Counter;
            }
            return sName + sExtension;
        }
        /// <summary>
        /// Appends a line to {Installed Path}{TenantName}\Logs\{SolutionName}\{PageName}.txt when
        /// registry SOFTWARE\WELBEZA "EnableLog" is "1"; a failure to write is ignored.
        /// </summary>
        public static void WriteLog(string TenantName, string SolutionName, string PageName, string SessionID, string ContentToWrite)
        {
            if (RegistrySettings.ReadValue(@"SOFTWARE\WELBEZA", "EnableLog") != "1")
            {
                return;
            }
            try
            {
                string sFolder = Path.Combine(GetInstallationDir(), TenantName ?? "", "Logs", SolutionName ?? "");
                Directory.CreateDirectory(sFolder);
                lock (typeof(ALCommon))
                {
                    File.AppendAllText(Path.Combine(sFolder, PageName + ".txt"),
                        string.Format("{0:yyyy-MM-dd HH:mm:ss.fff} Session {1}: {2}{3}", DateTime.Now, SessionID, ContentToWrite, Environment.NewLine));
                }
            }
            catch (Exception)
            {
            }
        }

    

        /// <summary>
        /// Reads the tenant's Formats file (GetFormatXMLPath): returns the time-zone offset from
        /// UTC in hours (Formats/TIMEZONEOFFSET, "0" when absent) and sets CultureCode to
        /// Formats/LOCALE (en-US when absent).
        /// </summary>
        public static string GetFormatDetails(string TenantName, ref string CultureCode)
        {
            string strOffset = "0";
            CultureCode = "en-US";
            string strPath = GetFormatXMLPath(TenantName);
            if (File.Exists(strPath))
            {
                XmlDocument objDoc = new XmlDocument();
                objDoc.XmlResolver = null;
                objDoc.Load(strPath);
                XmlNode objOffset = objDoc.SelectSingleNode("Formats/TIMEZONEOFFSET");
                XmlNode objLocale = objDoc.SelectSingleNode("Formats/LOCALE");
                if (objOffset != null && objOffset.InnerText.Trim().Length > 0)
                {
                    strOffset = objOffset.InnerText.Trim();
                }
                if (objLocale != null && objLocale.InnerText.Trim().Length > 0)
                {
                    CultureCode = objLocale.InnerText.Trim();
                }
            }
            return strOffset;
        }

        /// <summary>
        /// The date in the Formats file's Formats/DATEFORMAT pattern, else the culture's short date.
        /// </summary>
        public static string FormatDateField(string FormatXMLPath, string Day, string Month, string Year, System.Globalization.CultureInfo Culture)
        {
            DateTime dtValue = new DateTime(Convert.ToInt32(Year), Convert.ToInt32(Month), Convert.ToInt32(Day));
            string strPattern = null;
            if (FormatXMLPath != null && File.Exists(FormatXMLPath))
            {
                XmlDocument objDoc = new XmlDocument();
                objDoc.XmlResolver = null;
                objDoc.Load(FormatXMLPath);
                XmlNode objPattern = objDoc.SelectSingleNode("Formats/DATEFORMAT");
                if (objPattern != null && objPattern.InnerText.Trim().Length > 0)
                {
                    strPattern = objPattern.InnerText.Trim();
                }
            }
            return dtValue.ToString(strPattern ?? "d", Culture);
        }

        /// <summary>
        /// The date and time in the given pattern and culture.
        /// </summary>
        public static string FormatDateTimeField(string FormatXMLPath, string Day, string Month, string Year, string Hour, string Minute, string Second, System.Globalization.CultureInfo Culture, string Pattern)
        {
            DateTime dtValue = new DateTime(Convert.ToInt32(Year), Convert.ToInt32(Month), Convert.ToInt32(Day), Convert.ToInt32(Hour), Convert.ToInt32(Minute), Convert.ToInt32(Second));
            return dtValue.ToString(Pattern, Culture);
        }

        /// <summary>
        /// A decimal number shown with the culture's separators and number of decimal digits;
        /// text that is no number is returned as it is.
        /// </summary>
        public static string FormatFloatField(string FormatXMLPath, string Value, System.Globalization.CultureInfo Culture)
        {
            decimal dValue;
            if (decimal.TryParse(Value, System.Globalization.NumberStyles.Number, System.Globalization.CultureInfo.InvariantCulture, out dValue))
            {
                return dValue.ToString("N", Culture);
            }
            return Value;
        }

        /// <summary>
        /// An amount with two decimals in the culture's number format; text that is no number is
        /// returned as it is.
        /// </summary>
        public static string FormatCurrencyField(string FormatXMLPath, string Value, System.Globalization.CultureInfo Culture)
        {
            decimal dValue;
            if (decimal.TryParse(Value, System.Globalization.NumberStyles.Number, System.Globalization.CultureInfo.InvariantCulture, out dValue))
            {
                return dValue.ToString("N2", Culture);
            }
            return Value;
        }

        /// <summary>
        /// The culture name of the current thread.
        /// </summary>
        public static string GetCurrentCulture()
        {
            return System.Threading.Thread.CurrentThread.CurrentCulture.Name;
        }

        /// <summary>
        /// "FIRSTNAME LASTNAME" of a USER element; its USERNAME when it has no name parts.
        /// </summary>
        public static string GetFormattedUserName(System.Xml.XPath.XPathNavigator UserNav)
        {
            if (UserNav == null)
            {
                return string.Empty;
            }
            System.Xml.XPath.XPathNavigator objFirst = UserNav.SelectSingleNode("FIRSTNAME");
            System.Xml.XPath.XPathNavigator objLast = UserNav.SelectSingleNode("LASTNAME");
            string strName = ((objFirst == null ? string.Empty : objFirst.Value) + " " + (objLast == null ? string.Empty : objLast.Value)).Trim();
            if (strName.Length == 0)
            {
                System.Xml.XPath.XPathNavigator objUserName = UserNav.SelectSingleNode("USERNAME");
                strName = objUserName == null ? string.Empty : objUserName.Value;
            }
            return strName;
        }

        /// <summary>
        /// Set while an imported XPDL package has been declared; a process-manager warning is
        /// filed as a warning then, else as an error.
        /// </summary>
        public static bool isPackageDecalared;

        /// <summary>
        /// The user name format of the installation: Welbeza.xml setting USERNAMEFORMAT, a text
        /// naming FIRSTNAME, MIDDLEINITIAL, LASTNAME and LOGINNAME; "FIRSTNAME LASTNAME" when not set.
        /// </summary>
        public static string GetUserNameFormat()
        {
            string strPath = GetConfigurationXMLPath() + "Welbeza.xml";
            if (File.Exists(strPath))
            {
                XmlDocument objDoc = new XmlDocument();
                objDoc.Load(strPath);
                XmlNode objNode = objDoc.SelectSingleNode("Welbeza/Settings/add[@name='USERNAMEFORMAT']/@value");
                if (objNode != null && !string.IsNullOrEmpty(objNode.Value))
                    return objNode.Value;
            }
            return "FIRSTNAME LASTNAME";
        }

        /// <summary>
        /// A user's display name in the given format (see GetUserNameFormat): each name part
        /// replaces its token, repeated spaces are closed up; the login name when the result is empty.
        /// </summary>
        public static string FormatUserName(string FirstName, string LastName, string MiddleInitial, string LoginName, string Format)
        {
            if (string.IsNullOrEmpty(Format))
                Format = "FIRSTNAME LASTNAME";
            string strName = Format.Replace("FIRSTNAME", FirstName ?? string.Empty)
                .Replace("MIDDLEINITIAL", MiddleInitial ?? string.Empty)
                .Replace("LASTNAME", LastName ?? string.Empty)
                .Replace("LOGINNAME", LoginName ?? string.Empty);
            strName = System.Text.RegularExpressions.Regex.Replace(strName, @"\s+", " ").Trim();
            return strName.Length == 0 ? (LoginName ?? string.Empty) : strName;
        }
    

        /// <summary>
        /// Joins an instance constructed for one tenant, user, session and language; the
        /// parameterless form is kept for the callers that pass the tenant per call.
        /// </summary>
        public ALCommon()
        {
        }

        public ALCommon(string TenantName, string UserID, string SessionID, string Language)
        {
            m_TenantName = TenantName;
            m_UserID = UserID;
            m_SessionID = SessionID;
            m_Language = Language;
        }

        private string m_TenantName;
        private string m_UserID;
        private string m_SessionID;
        private string m_Language;

        /// <summary>
        /// The AL prime: the mark that stands between the parts of one stored multi-value entry
        /// (e.g. a hierarchy path); reports show it as a hyphen.
        /// </summary>
        public static string GetAlPrime()
        {
            return "\u2032";
        }

        /// <summary>
        /// The separator placed between the values of a multi-value field when it is shown.
        /// </summary>
        public static string GetTokenSeperator()
        {
            return ", ";
        }

        /// <summary>
        /// Splits a stored multi-value text at the AL delimiter "$AL$" into Values and joins the
        /// values with Separator into Output. When RemoveEmpty is set, empty values are left out.
        /// </summary>
        public void ConvertDelimiterSeparatorToSeparator(string Input, string Separator, ref string Output, ref string[] Values, bool RemoveEmpty, string TenantName)
        {
            if (Input == null)
            {
                Output = null;
                Values = new string[0];
                return;
            }
            Values = Input.Split(new string[] { "$AL$" }, RemoveEmpty ? StringSplitOptions.RemoveEmptyEntries : StringSplitOptions.None);
            Output = string.Join(Separator ?? string.Empty, Values);
        }

        /// <summary>
        /// The session's download folder, {Installed Path}{Tenant}\Download\{SessionID}\, created
        /// when missing, ending with a separator.
        /// </summary>
        public static string GetDownloadFilePath(string TenantName, string SessionID)
        {
            string strPath = Path.Combine(GetInstallationDir() ?? string.Empty, TenantName ?? string.Empty, "Download", SessionID ?? string.Empty);
            Directory.CreateDirectory(strPath);
            return strPath + Path.DirectorySeparatorChar;
        }
    }
}
