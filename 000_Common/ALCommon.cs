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

        // Last ID handed out by GenerateUniqueID; shared by all callers of the process.
        private static long m_LastGeneratedID = DateTime.Now.Ticks;

        /// <summary>
        /// Gives a number unique within this process (rising, seeded from the clock), used as a
        /// temporary reference ID for records that are not stored yet.
        /// </summary>
        public static void GenerateUniqueID(ref ulong UniqueID)
        {
            UniqueID = (ulong)System.Threading.Interlocked.Increment(ref m_LastGeneratedID);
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
    }
}
