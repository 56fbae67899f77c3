using System;
using System.Configuration;
using Microsoft.Win32;
namespace Welbeza.Services.Engines
{
    public class ALBaseEngine
    {
        /// <summary>
        /// Storing Session id
        /// </summary>
        private ulong m_SessionID;

        /// <summary>
        /// UserID to login
        /// </summary>
        private ulong m_UserID;

        /// <summary>
        /// TenantName holds the tenant name
        /// </summary>
        private string m_TenantName;

        /// <summary>
        /// Language contain the user preferred Language 
        /// </summary>
        private string m_Language;

        /// <summary>
        /// Solution Name
        /// </summary>
        private string m_SolutionName;

        #region PROPERTIES
        /// <summary>
        /// Fetch the SessionID which is generatn while login
        /// </summary>
        public ulong SessionID
        {
            get { return m_SessionID; }
            set { m_SessionID = value; }
        }

        /// <summary>
        /// Gets the UserID
        /// </summary>
        public ulong UserID
        {
            get { return m_UserID; }
            set { m_UserID = value; }
        }

        /// <summary>
        /// Gets the TenantName
        /// </summary>
        public string TenantName
        {
            get { return m_TenantName; }
            set { m_TenantName = value; }
        }

        /// <summary>
        /// Gets the Language
        /// </summary>
        public string Language
        {
            get { return m_Language; }
            set { m_Language = value; }
        }


        /// <summary>
        /// Gets the SolutionName
        /// </summary>
        public string SolutionName
        {
            get { return m_SolutionName; }
            set { m_SolutionName = value; }
        }


        #endregion


        /// <summary>
        /// Parameterless constructor
        /// </summary>
        public ALBaseEngine()
        {
            m_UserID = 0;
            m_Language = null;
            m_TenantName = null;
        }


        /// <summary>
        /// Parameterized Constructor
        /// </summary>
        /// <param name="UserID"></param>
        /// <param name="Language"></param>
        /// <param name="TenantName"></param>
        public ALBaseEngine(ulong UserID, string Language, string TenantName)
        {
            m_UserID = UserID;
            m_Language = Language;
            m_TenantName = TenantName;
        }




        /// <summary>
        /// Parameterized Constructor
        /// </summary>
        /// <param name="SessionID"></param>
        /// <param name="UserID"></param>
        /// <param name="Language"></param>
        /// <param name="TenantName"></param>
        public ALBaseEngine(ulong SessionID, ulong UserID, string Language, string TenantName)
        {
            m_SessionID = SessionID;
            m_UserID = UserID;
            m_Language = Language;
            m_TenantName = TenantName;
        }

        /// <summary>
        /// Parameterized Constructor
        /// </summary>
        /// <param name="UserID"></param>
        /// <param name="Language"></param>
        /// <param name="TenantName"></param>
        /// <param name="SolutionName"></param>
        public ALBaseEngine(ulong UserID, string Language, string TenantName, string SolutionName)
        {
            m_UserID = UserID;
            m_Language = Language;
            m_TenantName = TenantName;
            m_SolutionName = SolutionName;
        }

        /// <summary>
        /// Parameterized Constructor
        /// </summary>
        /// <param name="SessionID"></param>
        /// <param name="UserID"></param>
        /// <param name="Language"></param>
        /// <param name="TenantName"></param>
        /// <param name="SolutionName"></param>
        public ALBaseEngine(ulong SessionID, ulong UserID, string Language, string TenantName, string SolutionName)
        {
            m_SessionID = SessionID;
            m_UserID = UserID;
            m_Language = Language;
            m_TenantName = TenantName;
            m_SolutionName = SolutionName;
        }


        /// <summary>
        /// Gets the installed directory path.
        /// </summary>
        /// <returns></returns>
        public static string GetInstallationDir()
        {
            string InstallDir = null;
            InstallDir = RegistrySettings.ReadValue("SOFTWARE\\WELBEZA", "Installed Path");
            if (InstallDir != null)
            {
                return InstallDir;
            }
            else
            {
                return "";
            }

        }


        /// <summary>
        /// Gets the current date.
        /// </summary>
        /// <returns></returns>
        public static string GetCurrentDate()
        {
            string CurrentDate = null;
            string CurrentDateFormat = null;
            try
            {
                CurrentDate = string.Format(@"<DAY>{0}</DAY>
                                                 <MONTH>{1}</MONTH>
                                                 <YEAR>{2}</YEAR>
                                                 <HOUR>{3}</HOUR>
                                                 <MINUTE>{4}</MINUTE>
                                                 <SECOND>{5}</SECOND>",
                DateTime.Now.Day.ToString(), DateTime.Now.Month.ToString(), DateTime.Now.Year.ToString(), DateTime.Now.Hour.ToString(), DateTime.Now.Minute.ToString(), DateTime.Now.Second.ToString());
                CurrentDateFormat = CurrentDate;
            }

            catch (Exception)
            {
                throw;
            }

            return CurrentDateFormat;

        }

        public static int GetWebServiceTimeOut()
        {
            int defaultTimeOut = 60 * 60 * 1000; // 1 hr
            if (Int32.TryParse(ConfigurationManager.AppSettings["WebServiceTimeout"], out defaultTimeOut))
                return defaultTimeOut;// value in milliseconds
            else
                return 60 * 60 * 1000; // 1 hr
        }


    }
}
