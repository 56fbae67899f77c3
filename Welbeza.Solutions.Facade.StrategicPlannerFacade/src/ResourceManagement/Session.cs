/*
 * Carries per-user context for resource management screens as a plain set of string properties:
 * session, tenant, language, user, solution, theme, screen, control and two XML payloads. Every
 * property reads and writes its backing field directly with no validation, so a null assigned by a
 * caller is returned as null. Values start as empty strings except the theme.
 */
using System.Xml.XPath;

namespace Welbeza.Solutions.Facade.StrategicPlannerFacade.ResourceManagement
{
    public class Session
    {

        #region Declarations

        private   string _sessionID = "";
        private   string _tenant = "";
        private   string _language = "";
        private   string _userID = "";
        private   string _solutionName = "";
        /// <summary>
        /// The only field with a non-empty default, so a new session reports the theme "Default"
        /// until one is set.
        /// </summary>
        private   string m_ThemeName="Default";
        private   string _screenName = "";
        private   string _controlID = "";
        private   string _personalizationXML = "";
        private   string _buPlanMapXML = "";

        #endregion

        /// <summary>
        /// Stored as text, while MarketingActivityFacade's constructor expects its session ID as a
        /// string holding an unsigned whole number.
        /// </summary>
        public string SessionID
        {
            get
            {
                return _sessionID;
            }
            set
            {
                _sessionID = value;
            }
        }

        public string Tenant
        {
            get
            {
                return _tenant;
            }
            set
            {
                _tenant = value;
            }
        }

        public string Language
        {
            get
            {
                return _language;
            }
            set
            {
                _language = value;
            }
        }

        public string UserID
        {
            get
            {
                return _userID;
            }
            set
            {
                _userID = value;
            }
        }

        /// <summary>
        /// If this value is passed to Helper.GetColumnNameForSolution, its casing does not matter
        /// there.
        /// </summary>
        public string SolutionName
        {
            get
            {
                return _solutionName;
            }
            set
            {
                _solutionName = value;
            }
        }

        public string ThemeName
        {
            get
            {
                return m_ThemeName;
            }
            set
            {
                m_ThemeName = value;
            }
        }

        public string ScreenName
        {
            get
            {
                return _screenName;
            }
            set
            {
                _screenName = value;
            }
        }
        public string ControlID
        {
            get
            {
                return _controlID;
            }
            set
            {
                _controlID = value;
            }
        }

        /// <summary>
        /// Kept as raw XML text; nothing here parses or checks it.
        /// </summary>
        public string PersonalizationXML
        {
            get
            {
                return _personalizationXML;
            }
            set
            {
                _personalizationXML = value;
            }
        }
        
        /// <summary>
        /// Also held as unparsed XML text, with no check that it is well formed.
        /// </summary>
        public string BUPlanMapXML
        {
            get
            {
                return _buPlanMapXML;
            }
            set
            {
                _buPlanMapXML = value;
            }
        }
    }
}
