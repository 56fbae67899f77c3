/*
 * Impersonates a named user of a tenant through the infrastructure web service and keeps the
 * resulting session ID, user ID and language for later calls. Connect first logs in as the system
 * account to get an impersonation token, then impersonates LoginName with that token, reads the
 * user ID from the returned user XML and settles the language. ValidateSession reuses the stored
 * session while the service reports it valid, and otherwise runs Connect again. SignOut and
 * IsSessoionValid send the stored IDs, language and tenant, so the ID properties hold only zero
 * until Connect has succeeded.
 */
using System;
using Welbeza.WebServices.ALInfrastructureWS;
using Welbeza.Services.Engines;
using System.Xml;

namespace Welbeza.Services.WindowsService
{
    /// <summary>
    /// Class to impersonate a user
    /// </summary>
    public class
        ImpersonateUser
    {
        /// <summary>
        /// System account credentials, encrypted with ALCommon.Encrypt on every Connect just before
        /// SystemConnect sends them.
        /// </summary>
        private const string SystemUserName = "SYSTEM_USER_NAME_PLACEHOLDER";
        private const string SystemUserPwd = "SYSTEM_USER_PASSWORD_PLACEHOLDER";

        public readonly string
            CallerIdentity;

        public readonly string
            TenantName;

        public readonly string
            LoginName;

        /// <summary>
        /// Zero until Connect succeeds, and ValidateSession reads zero as "no session yet". It is
        /// passed by ref to Infrastructure.ImpersonateUser, so the service call writes it.
        /// </summary>
        private UInt64
            m_SessionID;

        private UInt64
            m_UserID;

        /// <summary>
        /// Set by the first constructor or chosen by Connect. A non-empty value already present
        /// when Connect runs is kept unchanged.
        /// </summary>
        private string
            m_Language;

        public UInt64
            SessionID
        {
            get
            {
                return m_SessionID;
            }
        }

        public UInt64
            UserID
        {
            get
            {
                return m_UserID;
            }
        }

        public string
            Language
        {
            get
            {
                return m_Language;
            }
        }

        /// <summary>
        /// Read only by Connect, and only when no language was given. The first constructor leaves
        /// it false.
        /// </summary>
        private bool
            m_UseUserLanguage;

        /// <summary>
        /// With a non-empty Language, Connect skips the user and tenant language lookups. A null or
        /// empty value goes to the tenant default.
        /// </summary>
        public ImpersonateUser(string CallerIdentity, string TenantName, string LoginName, string Language)
        {
            this.CallerIdentity = CallerIdentity;
            this.TenantName = TenantName;
            this.LoginName = LoginName;
            m_Language = Language;
        }

        /// <summary>
        /// Language starts null, so Connect picks it: the user's USERLANGUAGE when UseUserLanguage
        /// is true, otherwise the tenant default.
        /// </summary>
        public ImpersonateUser(string CallerIdentity, string TenantName, string LoginName, bool UseUserLanguage)
        {
            this.CallerIdentity = CallerIdentity;
            this.TenantName = TenantName;
            this.LoginName = LoginName;
            m_UseUserLanguage = UseUserLanguage;
        }

        public Boolean
            IsSessoionValid()
        {
            // Starts false and returns whatever flag the service call leaves. The error string
            // returned by Infrastructure.IsSessionValid is not looked at.
            Boolean blnIsValid = false;

            Infrastructure.IsSessionValid(m_UserID, m_SessionID, m_Language,
                TenantName, ref blnIsValid);

            return blnIsValid;
        }

        /// <summary>
        /// Returns null with IsConnected true on success. On failure IsConnected is false and the
        /// result is error XML from ALEngineError, or the raw SystemConnect error text.
        /// </summary>
        public string
            Connect(out Boolean IsConnected)
        {
            string strInfrastructureError;
            string strImpersonationToken = null;
            string strUserXML = null;

            IsConnected = false;

            // Declared outside the try so the catch can append to it.
            ALEngineError objALEngineError = null;

            try
            {
                objALEngineError = new ALEngineError();

                strInfrastructureError = Infrastructure.SystemConnect
                    (ALCommon.Encrypt(SystemUserName), ALCommon.Encrypt(SystemUserPwd), ref strImpersonationToken);

                // A SystemConnect error skips this block and is returned as it stands, without
                // ALEngineError wrapping.
                if (strInfrastructureError == null)
                {
                    strInfrastructureError = Infrastructure.ImpersonateUser(LoginName,
                        TenantName,
                        strImpersonationToken,
                        CallerIdentity,
                        ref m_SessionID,
                        ref strUserXML);

                    if (strInfrastructureError == null)
                    {
                        XmlDocument objUserDetails = new XmlDocument();

                        if (strUserXML != null)
                        {
                            objUserDetails.LoadXml(strUserXML);
                            // The user comes as USERCOLLECTION/USER. A missing USERID throws, and
                            // the catch reports IMPERSONATEUSER_FAILED.
                            m_UserID = Convert.ToUInt64(objUserDetails.SelectSingleNode("USERCOLLECTION/USER/USERID").InnerText);

                            if (string.IsNullOrEmpty(m_Language))
                            {
                                if (m_UseUserLanguage)
                                {
                                    XmlNode objUserLanguageNode = null;

                                    if ((objUserLanguageNode = objUserDetails.SelectSingleNode("USERCOLLECTION/USER/USERLANGUAGE")) != null)
                                    {
                                        m_Language = objUserLanguageNode.InnerText;
                                    }
                                }

                                // Reached when the user language was not wanted, or when the user
                                // XML had no USERLANGUAGE or an empty one. Example:
                                // UseUserLanguage is true and the node is missing, so m_Language
                                // is still null and the tenant default is used.
                                if (string.IsNullOrEmpty(m_Language) || !m_UseUserLanguage)
                                {
                                    XmlDocument objConfigXml = new XmlDocument();
                                    // If the tenant configuration fails to load, this throws. The
                                    // catch then reports IMPERSONATEUSER_FAILED and IsConnected
                                    // stays false.
                                    objConfigXml.Load(ALCommon.GetTenantXMLPath(TenantName));

                                    XmlNode objDefaultLanguageNode =
                                            objConfigXml.SelectSingleNode("/CONFIGURATION/LANGUAGELIST/LANGUAGE[@IsDefault='Yes']/NAME");

                                    if (objDefaultLanguageNode != null)
                                    {
                                        m_Language = objDefaultLanguageNode.InnerText;
                                    }
                                    else
                                    {
                                        // Used when the tenant configuration marks no language as
                                        // default.
                                        m_Language = "English";
                                    }
                                }
                            }

                            // The only place IsConnected becomes true, after the user ID and the
                            // language are both set.
                            IsConnected = true;
                        }
                        else
                        {
                            IsConnected = false;

                            objALEngineError.AppendError("IMPERSONATEUSER_FAILED", this.GetType().ToString(),
                                "Connect", new Exception("New Not Found"), null);

                            strInfrastructureError = objALEngineError.ErrorCollectionXML;
                        }
                    }
                    else
                    {
                        IsConnected = false;

                        // The service's own error text is passed along with the error code.
                        objALEngineError.AppendError("IMPERSONATEUSER_FAILED", this.GetType().ToString(),
                            "Connect", null, strInfrastructureError);

                        strInfrastructureError = objALEngineError.ErrorCollectionXML;
                    }
                }
            }
            catch (Exception objException)
            {
                objALEngineError.AppendError("IMPERSONATEUSER_FAILED", this.GetType().ToString(),
                    "Connect", objException, null);

                strInfrastructureError = objALEngineError.ErrorCollectionXML;
            }

            return strInfrastructureError;
        }

        /// <summary>
        /// Initializes the session variables
        /// </summary>
        /// <param name="IsConnected"></param>
        /// <returns></returns>
        public string ValidateSession(out Boolean IsConnected)
        {
            // With no session yet (zero), the service is not asked. Otherwise an invalid session
            // triggers a full reconnect through the system login. Exceptions from the validity
            // check propagate to the caller.
            if (m_SessionID == 0 || IsSessoionValid() == false)
            {
                return Connect(out IsConnected);
            }

            IsConnected = true;
            return null;
        }

        /// <summary>
        /// Flushes user's cache
        /// </summary>
        public void SignOut()
        {
            // Sends the stored values, so call it after a successful Connect. The returned error
            // string is discarded.
            Infrastructure.SignOut(this.UserID, this.SessionID, this.Language, this.TenantName);
        }
    }
}
