using System.Configuration;

namespace Welbeza.Solutions.Facade.CommonFacade
{
    /// <summary>
    /// Base of every solution facade: carries the caller's session, user, tenant, language,
    /// solution and theme, and looks up the URL of a web service by its key.
    /// </summary>
    public class BaseFacade
    {
        public BaseFacade(string SessionID, string UserID, string TenantName, string CurrentLanguage)
            : this(SessionID, UserID, TenantName, CurrentLanguage, string.Empty, string.Empty)
        {
        }

        public BaseFacade(string SessionID, string UserID, string TenantName, string CurrentLanguage, string SolutionName)
            : this(SessionID, UserID, TenantName, CurrentLanguage, SolutionName, string.Empty)
        {
        }

        public BaseFacade(string SessionID, string UserID, string TenantName, string CurrentLanguage, string SolutionName, string ThemeName)
        {
            this.SessionID = SessionID;
            this.UserID = UserID;
            this.TenantName = TenantName;
            this.CurrentLanguage = CurrentLanguage;
            this.SolutionName = SolutionName;
            this.ThemeName = ThemeName;
        }

        public string SessionID { get; set; }

        public string UserID { get; set; }

        public string TenantName { get; set; }

        public string CurrentLanguage { get; set; }

        public string SolutionName { get; set; }

        public string ThemeName { get; set; }

        /// <summary>
        /// The caller's web session, when the facade is used from a page.
        /// </summary>
        public System.Web.SessionState.HttpSessionState Session { get; set; }

        /// <summary>
        /// Path of a configuration file of the facade's tenant (see ALSolutionCommon.GetConfigurationXMLPath).
        /// </summary>
        public string GetConfigurationXMLPath(string SolutionName, string SubFolder, string ConfigurationName)
        {
            return Welbeza.ALSolutionCommon.GetConfigurationXMLPath(TenantName, SolutionName, SubFolder, ConfigurationName);
        }

        /// <summary>
        /// The URL of the web service named by serviceKey, from the application settings
        /// (appSettings key = service key). A missing key gives null, so the proxy keeps its
        /// default URL.
        /// </summary>
        public string GetWebServiceURL(string serviceKey)
        {
            if (string.IsNullOrEmpty(serviceKey))
                return null;
            string url = ConfigurationManager.AppSettings[serviceKey];
            return string.IsNullOrEmpty(url) ? null : url;
        }
    }
}
