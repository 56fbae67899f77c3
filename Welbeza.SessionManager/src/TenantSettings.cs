/*
 * Reads one tenant's CONFIGURATION element and turns it into four groups of typed policy values:
 * concurrent logins, session timing, account locking and password rules. The constructor stores
 * the tenant name and loads at once, so a TenantSettings is filled in by the time construction
 * returns. LoadTenantSettings gets the configuration node through ALCommon.GetTenantSettingNode,
 * wraps it in an XPathNavigator and hands that same navigator to each nested settings class, whose
 * constructor selects its own child element. Each nested class starts from built-in defaults and
 * overrides only the values whose elements or attributes are present, so a missing section leaves
 * its defaults in place.
 */
using System;
using System.Threading;
using System.Xml;
using System.Xml.XPath;

namespace Welbeza.SessionManager
{
    #region TenantSettings

    internal sealed class TenantSettings
    {

        #region Private Members

        string strTenantName;

        #endregion

        #region Constructor

        /// <summary>
        /// Loading runs inside the constructor, so any exception from the lookup or from navigator
        /// creation reaches whoever constructs the object, and no partly filled instance is handed
        /// back.
        /// </summary>
        public TenantSettings(string strTenantName)
        {
            this.strTenantName = strTenantName;
            LoadTenantSettings();
        }

        #endregion

        #region Types

        /// <summary>
        /// Three yes/no switches read from child elements of CONCURRENTLOGINSETTINGS, each
        /// defaulting to true and exposed through get-only properties.
        /// </summary>
        internal class ConcurrentLoginSetting
        {
            #region Private Members

            /// <summary>
            /// The initializers supply the defaults; the constructor can still overwrite these
            /// readonly fields because assignment inside a constructor is allowed.
            /// </summary>
            readonly bool m_ConcurrentLoginsAllowed = true;
            readonly bool m_MultipleSessionsAllowdOnSameMachine = true;
            readonly bool m_ImpersonationByAdminAllowed = true;

            #endregion

            #region Public Properties

            internal bool ConcurrentLoginsAllowed
            {
                get { return m_ConcurrentLoginsAllowed; }
            }

            internal bool MultipleSessionsAllowdOnSameMachine
            {
                get { return m_MultipleSessionsAllowdOnSameMachine; }
            }

            internal bool ImpersonationByAdminAllowed
            {
                get { return m_ImpersonationByAdminAllowed; }
            }

            #endregion

            #region Constructor

            internal ConcurrentLoginSetting(XPathNavigator xpNav_Configuration)
            {
                XPathNavigator xpNav_ConcurrentLoginSetting = null;
                XPathNavigator xpNav_ConcurrentLogin = null;
                XPathNavigator xpNav_MultipleSessionSameMachine = null;
                XPathNavigator xpNav_ImpersonationByAdmin = null;

                try
                {
                    // A null navigator or a missing CONCURRENTLOGINSETTINGS element skips all
                    // parsing, so every flag stays true.
                    if (xpNav_Configuration != null)
                    {
                        //ConcurrentLogins Settings.
                        xpNav_ConcurrentLoginSetting = xpNav_Configuration.SelectSingleNode("CONCURRENTLOGINSETTINGS");
                        if (xpNav_ConcurrentLoginSetting != null)
                        {
                            xpNav_ConcurrentLogin = xpNav_ConcurrentLoginSetting.SelectSingleNode("ALLOWCONCURRENTLOGINS"); ;
                            if (xpNav_ConcurrentLogin != null)
                            {
                                // Only a case-insensitive match on YES keeps the flag on; any
                                // other text, such as TRUE, 1 or an empty element, turns it off. A
                                // present element can therefore only confirm or clear the default,
                                // never fail back to it.
                                switch (xpNav_ConcurrentLogin.Value.ToUpper())
                                {
                                    case "YES":
                                        m_ConcurrentLoginsAllowed = true;
                                        break;
                                    default:
                                        m_ConcurrentLoginsAllowed = false;
                                        break;
                                }
                            }

                            //Multiple Session on same machine setting.
                            xpNav_MultipleSessionSameMachine = xpNav_ConcurrentLoginSetting.SelectSingleNode("ALLOWMULTIPLESESSIONSONSAMEMACHINE"); ;
                            // Same rule as above: an absent element keeps true, "Yes" gives true,
                            // and "No" or "N" gives false.
                            if (xpNav_MultipleSessionSameMachine != null)
                            {
                                switch (xpNav_MultipleSessionSameMachine.Value.ToUpper())
                                {
                                    case "YES":
                                        m_MultipleSessionsAllowdOnSameMachine = true;
                                        break;
                                    default:
                                        m_MultipleSessionsAllowdOnSameMachine = false;
                                        break;
                                }
                            }

                            //Impersonation by Admin.
                            xpNav_ImpersonationByAdmin = xpNav_ConcurrentLoginSetting.SelectSingleNode("ALLOWIMPERSONATIONBYADMIN"); ;
                            // Each of the three lookups is independent, so a missing
                            // ALLOWIMPERSONATIONBYADMIN element leaves that flag true even when
                            // the other two were cleared.
                            if (xpNav_ImpersonationByAdmin != null)
                            {
                                switch (xpNav_ImpersonationByAdmin.Value.ToUpper())
                                {
                                    case "YES":
                                        m_ImpersonationByAdminAllowed = true;
                                        break;
                                    default:
                                        m_ImpersonationByAdminAllowed = false;
                                        break;
                                }
                            }
                        }
                    }
                }
                finally
                {
                    xpNav_ConcurrentLoginSetting = null;
                    xpNav_ConcurrentLogin = null;
                    xpNav_MultipleSessionSameMachine = null;
                    xpNav_ImpersonationByAdmin = null;
                }
            }

            #endregion
        }

        /// <summary>
        /// Holds two numeric session values taken from attributes of the SESSION element, unlike
        /// the other groups, which read child element text.
        /// </summary>
        internal class SessionSetting
        {
            #region Constructor

            /// <summary>
            /// 43200 seconds is twelve hours.
            /// </summary>
            readonly int m_Timeout = 43200;//seconds

            /// <summary>
            /// Kept as a long, so a DatabaseUpdateInterval such as 3000000000, beyond int range,
            /// still parses.
            /// </summary>
            long m_UpdateInDBTimeInterval = (long) 1800;//half an hour.

            internal SessionSetting(XPathNavigator xpNav_Configuration)
            {
                XPathNavigator xpNav_Session = null;
                string strValue = null;

                if (xpNav_Configuration != null)
                {
                    xpNav_Session = xpNav_Configuration.SelectSingleNode("SESSION");
                    if (xpNav_Session != null)
                    {
                        // GetAttribute returns an empty string for a missing attribute, so the
                        // empty check keeps the 43200 default.
                        strValue = xpNav_Session.GetAttribute("Timeout", "");
                        if (!String.IsNullOrEmpty(strValue))
                        {
                            // TryParse writes its out argument even when it fails, so a non-empty
                            // but non-numeric value such as "12h" sets the timeout to 0 rather
                            // than keeping 43200.
                            int.TryParse(strValue, out m_Timeout);
                        }

                        strValue = xpNav_Session.GetAttribute("DatabaseUpdateInterval", "");
                        if (!String.IsNullOrEmpty(strValue))
                        {
                            // Default integer parsing allows no group separators, so "1,800" fails
                            // and the interval becomes 0, replacing the 1800 default.
                            long.TryParse(strValue, out m_UpdateInDBTimeInterval);
                        }
                    }
                }
            }

            #endregion

            #region Public Properties

            #region Timeout

            internal int Timeout
            {
                get { return m_Timeout; }
            }

            #endregion

            #region UpdateInDBTimeInterval

            internal long UpdateInDBInterval
            {
                get
                {
                    return m_UpdateInDBTimeInterval;
                }
            }
            #endregion

            #endregion
        }

        /// <summary>
        /// Account-locking policy read from child elements of ACCOUNTPOLICIES, with defaults of
        /// locking on, 3 failures and 1 hour.
        /// </summary>
        internal class AccountPolicySetting
        {
            #region Private Members

            /// <summary>
            /// No initializers here; the constructor sets the three value defaults before reading
            /// XML, while m_UnlockPassword is only assigned inside the ACCOUNTPOLICIES branch.
            /// </summary>
            readonly bool m_EnableAccountLocking;
            readonly int m_LoginFailureCount;
            readonly int m_AutoUnlockHours;
            readonly String m_UnlockPassword;
            #endregion

            #region Public Properties

            internal String UnlockPassword
            {
                get
                {
                    return m_UnlockPassword;
                }
            }

            internal bool EnableAccountLocking
            {
                get { return m_EnableAccountLocking; }
            }


            internal int LoginFailureCount
            {
                get { return m_LoginFailureCount; }
            }

            internal int AutoUnlockHours
            {
                get { return m_AutoUnlockHours; }
            }
            #endregion

            #region Constructor

            internal AccountPolicySetting(XPathNavigator xpNav_Configuration)
            {
                XPathNavigator xpNav_AccountPolicies = null;
                XPathNavigator xpNav_EnableAccountLocking = null;
                XPathNavigator xpNav_LoginFailureCount = null;
                XPathNavigator xpNav_AutoUnlockHours = null;
                XPathNavigator xpNav_UnlockPassword = null;

                //Initialize to default values.
                m_EnableAccountLocking = true;
                m_LoginFailureCount = 3;
                m_AutoUnlockHours = 1;

                // When the configuration or ACCOUNTPOLICIES is absent, the three defaults hold and
                // UnlockPassword stays null rather than empty.
                if (xpNav_Configuration != null)
                {
                    xpNav_AccountPolicies = xpNav_Configuration.SelectSingleNode("ACCOUNTPOLICIES");
                    if (xpNav_AccountPolicies != null)
                    {
                        xpNav_EnableAccountLocking = xpNav_AccountPolicies.SelectSingleNode("ENABLEACCOUNTLOCKING");
                        if (xpNav_EnableAccountLocking != null)
                        {
                            // bool.TryParse accepts "true" or "False" in any case, not the YES
                            // convention used elsewhere in this file; "YES" fails to parse and
                            // sets locking to false.
                            bool.TryParse(xpNav_EnableAccountLocking.Value, out m_EnableAccountLocking);
                        }

                        xpNav_LoginFailureCount = xpNav_AccountPolicies.SelectSingleNode("LOGINFAILURECOUNT");
                        if (xpNav_LoginFailureCount != null)
                        {
                            // A non-numeric value such as "three" yields 0 instead of the default
                            // 3; negative numbers such as -1 pass through unchanged.
                            int.TryParse(xpNav_LoginFailureCount.Value, out m_LoginFailureCount);
                        }

                        xpNav_AutoUnlockHours = xpNav_AccountPolicies.SelectSingleNode("AUTOUNLOCKHOURS");
                        if (xpNav_AutoUnlockHours != null)
                        {
                            // As above, a parse failure gives 0 hours, overriding the default of
                            // 1.
                            int.TryParse(xpNav_AutoUnlockHours.Value, out m_AutoUnlockHours);
                        }

                        xpNav_UnlockPassword = xpNav_AccountPolicies.SelectSingleNode("UNLOCKPASSWORD");
                        if (xpNav_UnlockPassword != null)
                        {
                            // Value is the element's text content, kept verbatim with no trimming,
                            // so surrounding whitespace in the XML becomes part of the stored
                            // string.
                            m_UnlockPassword = xpNav_UnlockPassword.Value;
                        }
                        else
                        {
                            // An empty string here versus null when the whole section is missing
                            // lets callers tell the two cases apart.
                            m_UnlockPassword = "";
                        }
                    }
                }
            }

            #endregion
        }

        /// <summary>
        /// Password rules read from child elements of PASSWORDPOLICIES; absent elements keep the
        /// field defaults.
        /// </summary>
        internal class PasswordPolicySetting
        {
            #region Private Members

            /// <summary>
            /// MinimumLength, RequireSpecialCharacter and RequireDigit fall back to the type
            /// defaults 0 and false, while expiry, its 30-day period and name exclusion start
            /// enabled.
            /// </summary>
            readonly int m_MinimumLength;
            readonly bool m_RequireSpecialCharacter;
            readonly bool m_RequireDigit;
            readonly bool m_EnablePasswordExpiry = true;
            readonly int m_ExpiryAfterDays = 30;
            readonly bool m_ExcludeNames = true;
            #endregion

            #region Public Properties

            internal int MinimumLength
            {
                get { return m_MinimumLength; }
            }

            internal bool RequireSpecialCharacter
            {
                get { return m_RequireSpecialCharacter; }
            }

            internal bool EnablePasswordExpiry
            {
                get { return m_EnablePasswordExpiry; }
            }

            internal int ExpiryAfterDays
            {
                get { return m_ExpiryAfterDays; }
            }

            internal bool ExcludeNames
            {
                get { return m_ExcludeNames; }
            }

            internal bool RequireDigit
            {
                get { return m_RequireDigit; }
            }
            #endregion

            #region Constructor

            internal PasswordPolicySetting(XPathNavigator xpNav_Configuration)
            {
                XPathNavigator xpNav_PasswordPolicies = null;
                XPathNavigator xpNav_MinimumLength = null;
                XPathNavigator xpNav_RequireSpecialCharacter = null;
                XPathNavigator xpNav_RequireDigit = null;
                XPathNavigator xpNav_EnablePasswordExpiry = null;
                XPathNavigator xpNav_ExpireAfterDays = null;
                XPathNavigator xpNav_ExcludeNames = null;

                if (xpNav_Configuration != null)
                {
                    xpNav_PasswordPolicies = xpNav_Configuration.SelectSingleNode("PASSWORDPOLICIES");
                    if (xpNav_PasswordPolicies != null)
                    {
                        xpNav_MinimumLength = xpNav_PasswordPolicies.SelectSingleNode("MINIMUMLENGTH");
                        if (xpNav_MinimumLength != null)
                        {
                            // A parse failure gives 0, the same as the field default, so an
                            // invalid length and a missing one look alike to callers.
                            int.TryParse(xpNav_MinimumLength.Value, out m_MinimumLength);
                        }

                        xpNav_RequireSpecialCharacter = xpNav_PasswordPolicies.SelectSingleNode("REQUIRESPECIALCHARACTER");
                        if (xpNav_RequireSpecialCharacter != null)
                        {
                            switch (xpNav_RequireSpecialCharacter.Value.ToUpper())
                            {
                                case "YES":
                                    m_RequireSpecialCharacter = true;
                                    break;
                                default:
                                    m_RequireSpecialCharacter = false;
                                    break;
                            }
                        }

                        xpNav_EnablePasswordExpiry = xpNav_PasswordPolicies.SelectSingleNode("ENABLEPASSWORDEXPIRY");
                        if (xpNav_EnablePasswordExpiry != null)
                        {
                            // YES in any case keeps expiry on; "No", "false" or an empty element
                            // turns it off.
                            switch (xpNav_EnablePasswordExpiry.Value.ToUpper())
                            {
                                case "YES":
                                    m_EnablePasswordExpiry = true;
                                    break;
                                default:
                                    m_EnablePasswordExpiry = false;
                                    break;
                            }
                        }

                        xpNav_ExpireAfterDays = xpNav_PasswordPolicies.SelectSingleNode("EXPIREAFTERDAYS");
                        if (xpNav_ExpireAfterDays != null)
                        {
                            // The element is spelled EXPIREAFTERDAYS while the property is
                            // ExpiryAfterDays; a non-numeric value sets 0 rather than keeping 30.
                            int.TryParse(xpNav_ExpireAfterDays.Value, out m_ExpiryAfterDays);
                        }

                        xpNav_ExcludeNames = xpNav_PasswordPolicies.SelectSingleNode("EXCLUDENAMES");
                        if (xpNav_ExcludeNames != null)
                        {
                            // A present EXCLUDENAMES with any text other than YES clears the
                            // default of true.
                            switch (xpNav_ExcludeNames.Value.ToUpper())
                            {
                                case "YES":
                                    m_ExcludeNames = true;
                                    break;
                                default:
                                    m_ExcludeNames = false;
                                    break;
                            }
                        }

                        // REQUIREDIGIT is read last, but each lookup is independent of the others,
                        // so the order of these blocks does not change any result.
                        xpNav_RequireDigit = xpNav_PasswordPolicies.SelectSingleNode("REQUIREDIGIT");
                        if (xpNav_RequireDigit != null)
                        {
                            switch (xpNav_RequireDigit.Value.ToUpper())
                            {
                                case "YES":
                                    m_RequireDigit = true;
                                    break;
                                default:
                                    m_RequireDigit = false;
                                    break;
                            }
                        }
                    }
                }
            }
            #endregion
        }

        #endregion

        #region Public Members

        /// <summary>
        /// Assigned once by LoadTenantSettings during construction; each referenced object exposes
        /// only getters, so the values reflect the XML as it was read at that point.
        /// </summary>
        public TenantSettings.ConcurrentLoginSetting ConcurrentLoginSettings;
        public TenantSettings.SessionSetting SessionSettings;
        public TenantSettings.AccountPolicySetting AccountPolicySettings;
        public TenantSettings.PasswordPolicySetting PasswordPolicySettings;
        #endregion

        #region Private Methods

        /// <summary>
        /// Builds the four groups in a fixed order from a single navigator; none of them depends on
        /// another, so the order only matters if one constructor throws and leaves the later fields
        /// unset.
        /// </summary>
        void LoadTenantSettings()
        {
            XmlNode xmlNode_ConfigurationNode = null;
            XPathNavigator xpNav_Configuration = null;

            //Retrieve Configuration Section.
            ALCommon.GetTenantSettingNode(strTenantName, "CONFIGURATION", ref xmlNode_ConfigurationNode);
            // The same navigator goes to all four constructors, each selecting a child by a
            // relative name, so the node must be the CONFIGURATION element itself for those
            // lookups to match.
            xpNav_Configuration = xmlNode_ConfigurationNode.CreateNavigator();

            //ConcurrentLogins Settings.
            ConcurrentLoginSettings = new TenantSettings.ConcurrentLoginSetting(xpNav_Configuration);

            //Load Session Settings
            SessionSettings = new TenantSettings.SessionSetting(xpNav_Configuration);

            //Account Policies
            AccountPolicySettings = new TenantSettings.AccountPolicySetting(xpNav_Configuration);

            //Password Policies.
            PasswordPolicySettings = new TenantSettings.PasswordPolicySetting(xpNav_Configuration);
        }

        #endregion
    }

    #endregion
}
