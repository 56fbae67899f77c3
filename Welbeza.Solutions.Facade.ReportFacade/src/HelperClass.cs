using System.Configuration;
using System.Xml.XPath;
using System.Security;
using System.Globalization;

namespace Welbeza.Solutions.Facade.ReportFacade
{
    internal class HelperClass
    {
        #region Private Members
        private string m_InstallationDir;
        private string m_TenantName;
        #endregion

        #region Constructor
        /// <summary>
        /// This is the suggested constructor to be used for Framework >= 0.2.
        /// </summary>
        public HelperClass(string InstallationDir, string TenantName)
        {
            m_InstallationDir = InstallationDir;
            m_TenantName = TenantName;
        }
        #endregion
        /// <summary>
        /// This method will accept day, month and year as parameter and returns the date formatted wrt DateFieldFormat.xml
        /// i.e if date is 31/12/2006 and DateFormatField.xml is "DD-MMM-YYYY" then this method returns "31-DEC-2006".
        /// </summary>
        public string FormatDate(string Day, string Month, string Year)
        {
            string strDateFormatFilePath = null;
            string strLanguageCode = null;
            System.Globalization.CultureInfo objCultureInfo = null;

            //1. Get the file path of DateFieldFormat.xml file.
            strDateFormatFilePath = ALCommon.GetFormatXMLPath(this.m_TenantName);

            //2. Get the entry LanguageCode
            ALCommon.GetFormatDetails(this.m_TenantName, ref strLanguageCode);

            //3. Create instance of CulturreInfo class. Instantiate object with the entry LanguageCode.
            objCultureInfo = new CultureInfo(strLanguageCode);

            //4. call the method FormatDateField with the file path of DateFieldFormat.xml file and
            //   with the CultureInfo object.

            return ALCommon.FormatDateField(strDateFormatFilePath, Day, Month, Year, objCultureInfo);
        }

        public static int GetWebServiceTimeout()
        {
            //set timeout to 3600 seconds (1 hour)
            int timeout = 3600000;

            //Get custom timeout value from app config file
            if (int.TryParse(ConfigurationManager.AppSettings.Get("WebServiceTimeout"), out timeout))
            {
                return timeout;
            }
            else
            {
                //return default timeout
                return 3600000;
            }
        }
    }
}
