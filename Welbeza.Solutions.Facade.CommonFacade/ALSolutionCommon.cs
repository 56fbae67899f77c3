using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Security;
using System.Xml;
using System.Xml.XPath;

namespace Welbeza
{
    /// <summary>
    /// Helpers shared by the solution facades: solution file locations under the installation
    /// folder ({Installed Path}{Tenant}\{Solution}\...), per-session temporary folders, error XML
    /// and XML text escaping.
    /// </summary>
    public class ALSolutionCommon
    {
        public static string GetInstallationDir()
        {
            return ALCommon.GetInstallationDir();
        }

        /// <summary>
        /// {Installed Path}{Tenant}[\{Solution}]\Configuration\XML[\{SubFolder}]\{Name}.xml; an
        /// empty solution names the tenant's own configuration.
        /// </summary>
        public static string GetConfigurationXMLPath(string TenantName, string SolutionName, string SubFolder, string ConfigurationName)
        {
            List<string> lstParts = new List<string>();
            lstParts.Add(GetInstallationDir() ?? string.Empty);
            lstParts.Add(TenantName);
            if (!string.IsNullOrEmpty(SolutionName))
                lstParts.Add(SolutionName);
            lstParts.Add("Configuration");
            lstParts.Add("XML");
            if (!string.IsNullOrEmpty(SubFolder))
                lstParts.Add(SubFolder);
            lstParts.Add(ConfigurationName + ".xml");
            return Path.Combine(lstParts.ToArray());
        }

        /// <summary>
        /// {Installed Path}{Tenant}\{Solution}\Configuration\ActionBar\{ScreenName}\{XMLFileName}.
        /// </summary>
        public static string GetActionBarXMLPath(string ScreenName, string SolutionName, string TenantName, string XMLFileName)
        {
            return Path.Combine(GetInstallationDir() ?? string.Empty, TenantName, SolutionName, "Configuration", "ActionBar", ScreenName, XMLFileName);
        }

        /// <summary>
        /// {Installed Path}{Tenant}\{Solution}\XSLT\, ending with a separator.
        /// </summary>
        public static string GetXSLTPath(string TenantName, string SolutionName)
        {
            return Path.Combine(GetInstallationDir() ?? string.Empty, TenantName, SolutionName, "XSLT") + Path.DirectorySeparatorChar;
        }

        /// <summary>
        /// The session's own temporary folder, {Installed Path}Temp\{SessionID}\, created when
        /// missing, ending with a separator.
        /// </summary>
        public static string GetTempPath(string SessionID)
        {
            string strPath = Path.Combine(ALCommon.GetTempPath(), SessionID ?? string.Empty);
            Directory.CreateDirectory(strPath);
            return strPath + Path.DirectorySeparatorChar;
        }

        /// <summary>
        /// {Installed Path}{Tenant}[\{Solution}]\Configuration\, ending with a separator.
        /// </summary>
        public static string GetConfigurationPath(string TenantName, string SolutionName)
        {
            List<string> lstParts = new List<string>();
            lstParts.Add(GetInstallationDir() ?? string.Empty);
            lstParts.Add(TenantName);
            if (!string.IsNullOrEmpty(SolutionName))
                lstParts.Add(SolutionName);
            lstParts.Add("Configuration");
            return Path.Combine(lstParts.ToArray()) + Path.DirectorySeparatorChar;
        }

        /// <summary>
        /// The form configuration file of a solution:
        /// {Installed Path}{Tenant}\{Solution}\Configuration\XML\{ConfigurationName}.xml.
        /// </summary>
        public static string GetFormConfigurationXMLPath(string TenantName, string SolutionName, string ConfigurationName)
        {
            return GetConfigurationXMLPath(TenantName, SolutionName, null, ConfigurationName);
        }

        /// <summary>
        /// A user's data folder, {Installed Path}{Tenant}\Data\{UserID}\, ending with a separator.
        /// </summary>
        public static string GetDataFolderPath(string TenantName, string UserID)
        {
            return Path.Combine(GetInstallationDir() ?? string.Empty, TenantName, "Data", UserID ?? string.Empty) + Path.DirectorySeparatorChar;
        }

        /// <summary>
        /// The tenant's download folder, {Installed Path}{Tenant}\Download\, created when missing,
        /// ending with a separator.
        /// </summary>
        public static string GetDownloadFilePath(string TenantName)
        {
            string strPath = Path.Combine(GetInstallationDir() ?? string.Empty, TenantName, "Download");
            Directory.CreateDirectory(strPath);
            return strPath + Path.DirectorySeparatorChar;
        }

        /// <summary>
        /// The query text of a page URL, encrypted (ALCommon.Encrypt) and URL-encoded, to go in
        /// a single Param argument.
        /// </summary>
        public string EncryptURL(string URLParameters)
        {
            return System.Web.HttpUtility.UrlEncode(ALCommon.Encrypt(URLParameters));
        }

        /// <summary>
        /// Undoes EncryptURL; text that is not URL-encoded is taken as it is.
        /// </summary>
        public string DecryptURL(string URLParameters)
        {
            string strValue = URLParameters ?? string.Empty;
            if (strValue.IndexOf('%') >= 0)
                strValue = System.Web.HttpUtility.UrlDecode(strValue);
            return ALCommon.Decrypt(strValue);
        }

        /// <summary>
        /// A page URL made fit for a redirect: its query text is replaced by a single Param
        /// argument holding that text encrypted (ALCommon.Encrypt), as the pages read it back
        /// with ALCommon.Decrypt; a URL without a query is returned as it is.
        /// </summary>
        public string EncodeURLForResponseRedirects(string URL)
        {
            int iQueryStart = string.IsNullOrEmpty(URL) ? -1 : URL.IndexOf('?');
            if (iQueryStart < 0 || iQueryStart == URL.Length - 1)
                return URL;
            return URL.Substring(0, iQueryStart) + "?Param=" + ALCommon.Encrypt(URL.Substring(iQueryStart + 1));
        }

        /// <summary>
        /// Writes an error that a facade method logs instead of returning (file, method and error
        /// XML) to the common error log.
        /// </summary>
        public static void DumpErrorInfo(string FileName, string MethodName, string ErrorXML)
        {
            Welbeza.Diagnostic.ExceptionTracing.LogError(null, "[" + FileName + "] " + MethodName + ": " + ErrorXML);
        }

        /// <summary>
        /// &lt;ERROR&gt;&lt;CODE&gt;code&lt;/CODE&gt;&lt;MESSAGE&gt;message&lt;/MESSAGE&gt;&lt;/ERROR&gt;
        /// </summary>
        public static string PrepareErrorXML(string ErrorCode, string ErrorMessage)
        {
            return "<ERROR><CODE>" + SecurityElement.Escape(ErrorCode ?? string.Empty) + "</CODE><MESSAGE>"
                + SecurityElement.Escape(ErrorMessage ?? string.Empty) + "</MESSAGE></ERROR>";
        }

        public static string PrepareErrorXML(string ErrorMessage)
        {
            return PrepareErrorXML(string.Empty, ErrorMessage);
        }

        /// <summary>
        /// Replaces the XML special characters of the text by their entities.
        /// </summary>
        public static void EncodeSpecialCharacters(ref string Value)
        {
            if (Value != null)
                Value = SecurityElement.Escape(Value);
        }

        /// <summary>
        /// Undoes EncodeSpecialCharacters.
        /// </summary>
        public static void DecodeSpecialCharacters(ref string Value)
        {
            if (Value != null)
                Value = Value.Replace("&lt;", "<").Replace("&gt;", ">").Replace("&quot;", "\"").Replace("&apos;", "'").Replace("&amp;", "&");
        }

        /// <summary>
        /// The display name of a user, read through the user service with the tenant's system
        /// session; the user ID when the service returns no user.
        /// </summary>
        public static string GetFormattedUserName(string UserID, string TenantName)
        {
            string strUserXML = null;
            Welbeza.Solutions.Facade.UGMFacade.UserFacade objUserFacade = new Welbeza.Solutions.Facade.UGMFacade.UserFacade("0", UserID, TenantName, string.Empty);
            objUserFacade.GetUser(Convert.ToUInt64(UserID), string.Empty, string.Empty, out strUserXML);
            if (string.IsNullOrEmpty(strUserXML))
                return UserID;
            XPathNavigator objUser = new XPathDocument(new StringReader(strUserXML)).CreateNavigator().SelectSingleNode("//USER");
            return objUser == null ? UserID : ALCommon.GetFormattedUserName(objUser);
        }

        public static string TrimAndReplaceSpecialChars(string Value)
        {
            return ALCommon.TrimAndReplaceSpecialChars(Value);
        }

        /// <summary>
        /// A date of day, month (number or English month name) and year as yyyy-MM-dd.
        /// </summary>
        public static string GetFormattedDate(string Day, string Month, string Year)
        {
            int iMonth;
            if (!int.TryParse(Month, out iMonth))
                iMonth = GetMonthNumeric(Month);
            return new DateTime(int.Parse(Year.Trim()), iMonth, int.Parse(Day.Trim())).ToString("yyyy-MM-dd", CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// The number (1-12) of an English month name or its three-letter abbreviation, any case;
        /// -1 when it names no month.
        /// </summary>
        public static int GetMonthNumeric(string Month)
        {
            string strMonth = (Month ?? string.Empty).Trim();
            DateTimeFormatInfo objFormat = CultureInfo.InvariantCulture.DateTimeFormat;
            for (int iMonth = 1; iMonth <= 12; iMonth++)
            {
                if (string.Equals(strMonth, objFormat.GetMonthName(iMonth), StringComparison.OrdinalIgnoreCase)
                    || string.Equals(strMonth, objFormat.GetAbbreviatedMonthName(iMonth), StringComparison.OrdinalIgnoreCase))
                    return iMonth;
            }
            return -1;
        }

        /// <summary>
        /// Removes every FILESYSTEM element (attached file lists) from the XML text.
        /// </summary>
        public static void DeleteFileSystemNodes(ref string StringXML)
        {
            if (string.IsNullOrEmpty(StringXML))
                return;
            XmlDocument objDoc = new XmlDocument();
            objDoc.LoadXml(StringXML);
            DeleteFileSystemNodes(ref objDoc);
            StringXML = objDoc.OuterXml;
        }

        public static void DeleteFileSystemNodes(ref XmlDocument XMLDoc)
        {
            if (XMLDoc == null)
                return;
            foreach (XmlNode objNode in XMLDoc.SelectNodes("//FILESYSTEM").Cast<XmlNode>().ToList())
                objNode.ParentNode.RemoveChild(objNode);
        }

        /// <summary>
        /// The USER element of a user XML (as GetUser returns it); the text as it is when it has none.
        /// </summary>
        public static string GetUserDetails(string UserXML)
        {
            if (string.IsNullOrEmpty(UserXML))
                return UserXML;
            XmlDocument objDoc = new XmlDocument();
            objDoc.LoadXml(UserXML);
            XmlNode objUser = objDoc.SelectSingleNode("//USER");
            return objUser == null ? UserXML : objUser.OuterXml;
        }

        /// <summary>
        /// Sorts the elements RowsXPath selects under the context, by the value at KeyXPath
        /// (DataType TEXT, NUMBER or DATE; SortOrder ASCENDING or DESCENDING), and returns them as
        /// a ROWS document.
        /// </summary>
        public static void SortHierarchicalXml(XPathNavigator Context, string RowsXPath, string KeyXPath, string DataType, string SortOrder, ref string SortedXML)
        {
            XPathExpression objExpression = Context.Compile(RowsXPath);
            XmlDataType enumDataType = string.Equals(DataType, "NUMBER", StringComparison.OrdinalIgnoreCase) ? XmlDataType.Number : XmlDataType.Text;
            XmlSortOrder enumOrder = string.Equals(SortOrder, "DESCENDING", StringComparison.OrdinalIgnoreCase) ? XmlSortOrder.Descending : XmlSortOrder.Ascending;
            objExpression.AddSort(KeyXPath, enumOrder, XmlCaseOrder.None, string.Empty, enumDataType);
            System.Text.StringBuilder sbSorted = new System.Text.StringBuilder("<ROWS>");
            XPathNodeIterator objIterator = Context.Select(objExpression);
            while (objIterator.MoveNext())
                sbSorted.Append(objIterator.Current.OuterXml);
            sbSorted.Append("</ROWS>");
            SortedXML = sbSorted.ToString();
        }
    }
}
