using System;
using System.Globalization;
using System.IO;
using System.Security;
using System.Text;
using System.Xml;
using Welbeza.Framework;
using Welbeza.SessionManager;

namespace Welbeza.Services.Engines.InfrastructureEngine
{
    /// <summary>
    /// Sign-in checks of the infrastructure engine, on the tenant's login rules (TenantSettings):
    /// users (USER: LOGINNAME, PASSWORD kept with Encryption, LOGINFAILURECOUNT,
    /// ACCOUNTLOCKEDDATE) and sessions (USERSESSION under USER_USERSESSION) are read and written
    /// through OMInterface. Every method returns null on success or error XML.
    /// </summary>
    public class SessionManagerInterfaceClass : ALBaseEngine
    {
        private const string DateFormat = "yyyy-MM-ddTHH:mm:ss";

        public SessionManagerInterfaceClass(ulong SessionID, ulong UserID, string Language, string TenantName)
            : base(SessionID, UserID, Language, TenantName)
        {
        }

        #region Sign-in

        /// <summary>
        /// Checks the login name and password. A wrong password raises the user's failure count;
        /// when locking is on and the count reaches the tenant's LOGINFAILURECOUNT the account is
        /// locked and SetUnLockFlag is set. A locked account signs in again only after the
        /// tenant's AUTOUNLOCKHOURS (0 = never by itself). On success a session is opened.
        /// </summary>
        public string AuthenticateUser(string LoginName, string UserPassword, string IPAddress, string Mode, string CallerIdentity,
            ref ulong SessionID, ref string UserInfoXML, ref bool SetUnLockFlag)
        {
            TenantSettings Settings = new TenantSettings(TenantName);
            XmlNode UserNode = null;
            string ErrorXML = ReadUser("LOGINNAME", LoginName, ref UserNode);
            if (ErrorXML != null)
            {
                return ErrorXML;
            }
            if (UserNode == null)
            {
                return Error("INVALID_LOGINNAME_OR_PASSWORD", "AuthenticateUser", null);
            }

            ulong LoginUserID = Convert.ToUInt64(Value(UserNode, "USERID"));
            int FailureCount = String.IsNullOrEmpty(Value(UserNode, "LOGINFAILURECOUNT")) ? 0 : Convert.ToInt32(Value(UserNode, "LOGINFAILURECOUNT"));
            string LockedDate = Value(UserNode, "ACCOUNTLOCKEDDATE");

            if (!String.IsNullOrEmpty(LockedDate))
            {
                if (!IsUnlockDue(Settings, LockedDate, DateTime.Now))
                {
                    return Error("ACCOUNT_LOCKED", "AuthenticateUser", null);
                }
                FailureCount = 0;
                LockedDate = null;
                if ((ErrorXML = UpdateUser(LoginUserID, "<LOGINFAILURECOUNT>0</LOGINFAILURECOUNT><ACCOUNTLOCKEDDATE></ACCOUNTLOCKEDDATE>")) != null)
                {
                    return ErrorXML;
                }
            }

            if (!IsPasswordMatching(Value(UserNode, "PASSWORD"), UserPassword))
            {
                FailureCount++;
                if (IsLockDue(Settings, FailureCount))
                {
                    SetUnLockFlag = true;
                    ErrorXML = UpdateUser(LoginUserID, String.Format("<LOGINFAILURECOUNT>{0}</LOGINFAILURECOUNT><ACCOUNTLOCKEDDATE>{1}</ACCOUNTLOCKEDDATE>",
                        FailureCount, DateTime.Now.ToString(DateFormat, CultureInfo.InvariantCulture)));
                    return ErrorXML ?? Error("ACCOUNT_LOCKED", "AuthenticateUser", null);
                }
                ErrorXML = UpdateUser(LoginUserID, String.Format("<LOGINFAILURECOUNT>{0}</LOGINFAILURECOUNT>", FailureCount));
                return ErrorXML ?? Error("INVALID_LOGINNAME_OR_PASSWORD", "AuthenticateUser", null);
            }

            if (FailureCount > 0 && (ErrorXML = UpdateUser(LoginUserID, "<LOGINFAILURECOUNT>0</LOGINFAILURECOUNT>")) != null)
            {
                return ErrorXML;
            }
            return OpenSession(LoginUserID, UserNode, IPAddress, Mode, CallerIdentity, ref SessionID, ref UserInfoXML);
        }

        /// <summary>
        /// Signs the system user in and hands back a token with which ImpersonateUser opens a
        /// session for another user in any tenant that holds the same system user. The call
        /// carries no tenant: the system user signs in against the first tenant of the tenant
        /// list that holds it.
        /// </summary>
        public string SystemConnect(string SystemUserLoginName, string SystemUserPassword, ref string ImpersonationToken)
        {
            if (TenantName == null)
            {
                string TenantListXml = null;
                string ListErrorXML = InfrastructureEngineClass.GetAllTenants(ref TenantListXml);
                if (ListErrorXML != null || TenantListXml == null)
                {
                    return ListErrorXML ?? Error("INVALID_LOGINNAME_OR_PASSWORD", "SystemConnect", null);
                }
                XmlDocument TenantListDoc = new XmlDocument();
                TenantListDoc.LoadXml(TenantListXml);
                foreach (XmlElement Tenant in TenantListDoc.SelectNodes("TenantList/Tenant"))
                {
                    if (new SessionManagerInterfaceClass(0, 0, Language, Tenant.GetAttribute("Name")).SystemConnect(SystemUserLoginName, SystemUserPassword, ref ImpersonationToken) == null)
                    {
                        return null;
                    }
                }
                return Error("INVALID_LOGINNAME_OR_PASSWORD", "SystemConnect", null);
            }
            XmlNode UserNode = null;
            string ErrorXML = ReadUser("LOGINNAME", SystemUserLoginName, ref UserNode);
            if (ErrorXML != null)
            {
                return ErrorXML;
            }
            if (UserNode == null || !IsPasswordMatching(Value(UserNode, "PASSWORD"), SystemUserPassword))
            {
                return Error("INVALID_LOGINNAME_OR_PASSWORD", "SystemConnect", null);
            }
            ImpersonationToken = Encryption.Encrypt(SystemUserLoginName + "|" + SystemUserPassword);
            return null;
        }

        public string ImpersonateUser(string LoginName, string TenantName, string ImpersonationToken, string IPAddress, string Mode, string CallerIdentity,
            ref ulong SessionID, ref string UserXML)
        {
            TenantSettings Settings = new TenantSettings(TenantName);
            string TokenValue = null;
            try
            {
                TokenValue = String.IsNullOrEmpty(ImpersonationToken) ? null : Encryption.Decrypt(ImpersonationToken);
            }
            catch (Exception)
            {
            }
            // The token holds the system user's sign-in, which the tenant checks against its own system user.
            int Separator = TokenValue == null ? -1 : TokenValue.IndexOf('|');
            XmlNode SystemUserNode = null;
            string ErrorXML = Separator < 0 ? null : ReadUser("LOGINNAME", TokenValue.Substring(0, Separator), ref SystemUserNode);
            if (ErrorXML != null)
            {
                return ErrorXML;
            }
            if (!Settings.ConcurrentLoginSettings.ImpersonationByAdminAllowed || SystemUserNode == null
                || !IsPasswordMatching(Value(SystemUserNode, "PASSWORD"), TokenValue.Substring(Separator + 1)))
            {
                return Error("IMPERSONATION_NOT_ALLOWED", "ImpersonateUser", null);
            }

            XmlNode UserNode = null;
            ErrorXML = ReadUser("LOGINNAME", LoginName, ref UserNode);
            if (ErrorXML != null)
            {
                return ErrorXML;
            }
            if (UserNode == null)
            {
                return Error("INVALID_LOGINNAME_OR_PASSWORD", "ImpersonateUser", null);
            }
            return OpenSession(Convert.ToUInt64(Value(UserNode, "USERID")), UserNode, IPAddress, Mode, CallerIdentity, ref SessionID, ref UserXML);
        }

        #endregion

        #region Sessions

        /// <summary>
        /// A session is valid while it is active and was used within the tenant's session timeout
        /// (minutes); a valid session's last-access time is moved on.
        /// </summary>
        public string IsSessionValid(ref bool IsValid)
        {
            TenantSettings Settings = new TenantSettings(TenantName);
            XmlNode SessionNode = null;
            IsValid = false;

            string ErrorXML = Read("USERSESSION", "USERSESSIONID", SessionID.ToString(), "<FIELDNAME>ISACTIVE</FIELDNAME><FIELDNAME>LASTACCESSTIME</FIELDNAME>", ref SessionNode);
            if (ErrorXML != null || SessionNode == null)
            {
                return ErrorXML;
            }
            if (Value(SessionNode, "ISACTIVE") != "1")
            {
                return null;
            }
            DateTime LastAccess = DateTime.ParseExact(Value(SessionNode, "LASTACCESSTIME"), DateFormat, CultureInfo.InvariantCulture);
            if (DateTime.Now > LastAccess.AddMinutes(Settings.SessionSettings.Timeout))
            {
                return null;
            }
            IsValid = true;
            return Update("USERSESSION", "USERSESSIONID", SessionID, String.Format("<LASTACCESSTIME>{0}</LASTACCESSTIME>", DateTime.Now.ToString(DateFormat, CultureInfo.InvariantCulture)));
        }

        public string SignOut(ulong UserID, ulong SessionID)
        {
            return Update("USERSESSION", "USERSESSIONID", SessionID, "<ISACTIVE>0</ISACTIVE>");
        }

        private string OpenSession(ulong LoginUserID, XmlNode UserNode, string IPAddress, string Mode, string CallerIdentity, ref ulong SessionID, ref string UserInfoXML)
        {
            string Now = DateTime.Now.ToString(DateFormat, CultureInfo.InvariantCulture);
            string SessionXML = String.Format("<USERSESSION><IPADDRESS>{0}</IPADDRESS><MODE>{1}</MODE><CALLERIDENTITY>{2}</CALLERIDENTITY><LOGINTIME>{3}</LOGINTIME><LASTACCESSTIME>{3}</LASTACCESSTIME><ISACTIVE>1</ISACTIVE><USER_USERSESSION TYPE=\"RELATION\" PARENTID=\"TRUE\">{4}</USER_USERSESSION></USERSESSION>",
                SecurityElement.Escape(IPAddress), SecurityElement.Escape(Mode), SecurityElement.Escape(CallerIdentity), Now, LoginUserID);
            string ErrorXML = Execute("CREATEDATA", ref SessionXML);
            if (ErrorXML != null)
            {
                return ErrorXML;
            }
            XmlDocument SessionDoc = new XmlDocument();
            SessionDoc.LoadXml(SessionXML);
            SessionID = Convert.ToUInt64(SessionDoc.SelectSingleNode("//OPERATION/PARAM/USERSESSION/USERSESSIONID").InnerText);

            XmlNode PasswordNode = UserNode.SelectSingleNode("PASSWORD");
            if (PasswordNode != null)
            {
                UserNode.RemoveChild(PasswordNode);
            }
            UserInfoXML = "<USERCOLLECTION>" + UserNode.OuterXml + "</USERCOLLECTION>";
            return null;
        }

        #endregion

        #region Users and passwords

        /// <summary>
        /// Creates the user of the INPUTXML/OPERATION/PARAM/USER request unless its login name is
        /// taken (USER_ALREADY_EXISTS).
        /// </summary>
        public string RegisterUser(string InputXML)
        {
            XmlDocument InputDoc = new XmlDocument();
            InputDoc.LoadXml(InputXML);
            XmlNode UserNode = InputDoc.SelectSingleNode("INPUTXML/OPERATION/PARAM/USER");
            XmlNode ExistingUser = null;

            string ErrorXML = ReadUser("LOGINNAME", UserNode.SelectSingleNode("LOGINNAME").InnerText, ref ExistingUser);
            if (ErrorXML != null)
            {
                return Error("USER_READ_FAILED", "RegisterUser", ErrorXML);
            }
            if (ExistingUser != null)
            {
                return Error("USER_ALREADY_EXISTS", "RegisterUser", null);
            }
            ErrorXML = new OMInterface(UserID, Language, TenantName).Execute(ref InputXML);
            return ErrorXML == null ? null : Error("USER_REGISTRATION_FAILED", "RegisterUser", ErrorXML);
        }

        public string GetUserPassword(string EmailID, ref string UserPassword)
        {
            XmlNode UserNode = null;
            string ErrorXML = ReadUser("EMAILID", EmailID, ref UserNode);
            if (ErrorXML != null)
            {
                return ErrorXML;
            }
            if (UserNode == null)
            {
                return Error("USER_NOT_FOUND", "GetUserPassword", null);
            }
            UserPassword = Encryption.Decrypt(Value(UserNode, "PASSWORD"));
            return null;
        }

        /// <summary>
        /// Changes the password after checking the old one and the tenant's password policies.
        /// </summary>
        public string ChangePassword(ulong UserID, string OldPassword, string NewPassword)
        {
            TenantSettings Settings = new TenantSettings(TenantName);
            XmlNode UserNode = null;
            string ErrorXML = ReadUser("USERID", UserID.ToString(), ref UserNode);
            if (ErrorXML != null)
            {
                return ErrorXML;
            }
            if (UserNode == null || !IsPasswordMatching(Value(UserNode, "PASSWORD"), OldPassword))
            {
                return Error("INVALID_OLD_PASSWORD", "ChangePassword", null);
            }
            string PolicyError = CheckPasswordPolicies(Settings, NewPassword, Value(UserNode, "LOGINNAME"), Value(UserNode, "FIRSTNAME"), Value(UserNode, "LASTNAME"));
            if (PolicyError != null)
            {
                return Error(PolicyError, "ChangePassword", null);
            }
            return UpdateUser(UserID, "<PASSWORD>" + SecurityElement.Escape(Encryption.Encrypt(NewPassword)) + "</PASSWORD>");
        }

        public string GetPasswordPolicies(ref string OutputXML)
        {
            TenantSettings.PasswordPolicySetting Policies = new TenantSettings(TenantName).PasswordPolicySettings;
            OutputXML = String.Format("<PASSWORDPOLICIES><MINIMUMLENGTH>{0}</MINIMUMLENGTH><REQUIRESPECIALCHARACTER>{1}</REQUIRESPECIALCHARACTER><ENABLEPASSWORDEXPIRY>{2}</ENABLEPASSWORDEXPIRY><EXPIREAFTERDAYS>{3}</EXPIREAFTERDAYS><EXCLUDENAMES>{4}</EXCLUDENAMES><REQUIREDIGIT>{5}</REQUIREDIGIT></PASSWORDPOLICIES>",
                Policies.MinimumLength, YesNo(Policies.RequireSpecialCharacter), YesNo(Policies.EnablePasswordExpiry), Policies.ExpiryAfterDays, YesNo(Policies.ExcludeNames), YesNo(Policies.RequireDigit));
            return null;
        }

        #endregion

        #region Rules

        /// <summary>True when locking is on and the failures reached the tenant's count.</summary>
        internal static bool IsLockDue(TenantSettings Settings, int FailureCount)
        {
            return Settings.AccountPolicySettings.EnableAccountLocking
                && Settings.AccountPolicySettings.LoginFailureCount > 0
                && FailureCount >= Settings.AccountPolicySettings.LoginFailureCount;
        }

        /// <summary>True when the tenant unlocks by itself and its hours have passed.</summary>
        internal static bool IsUnlockDue(TenantSettings Settings, string LockedDate, DateTime Now)
        {
            int Hours = Settings.AccountPolicySettings.AutoUnlockHours;
            return Hours > 0 && Now >= DateTime.ParseExact(LockedDate, DateFormat, CultureInfo.InvariantCulture).AddHours(Hours);
        }

        /// <summary>Null when the password keeps the policies, else the error code.</summary>
        internal static string CheckPasswordPolicies(TenantSettings Settings, string Password, params string[] Names)
        {
            TenantSettings.PasswordPolicySetting Policies = Settings.PasswordPolicySettings;
            Password = Password ?? "";
            if (Password.Length < Policies.MinimumLength)
                return "PASSWORD_TOO_SHORT";
            if (Policies.RequireDigit && Password.IndexOfAny("0123456789".ToCharArray()) < 0)
                return "PASSWORD_DIGIT_REQUIRED";
            if (Policies.RequireSpecialCharacter && Array.TrueForAll(Password.ToCharArray(), char.IsLetterOrDigit))
                return "PASSWORD_SPECIALCHARACTER_REQUIRED";
            if (Policies.ExcludeNames)
            {
                foreach (string Name in Names)
                {
                    if (!String.IsNullOrEmpty(Name) && Password.IndexOf(Name, StringComparison.OrdinalIgnoreCase) >= 0)
                        return "PASSWORD_CONTAINS_NAME";
                }
            }
            return null;
        }

        private static bool IsPasswordMatching(string StoredPassword, string GivenPassword)
        {
            if (String.IsNullOrEmpty(StoredPassword))
            {
                return String.IsNullOrEmpty(GivenPassword);
            }
            return Encryption.Decrypt(StoredPassword) == GivenPassword;
        }

        private static string YesNo(bool Flag)
        {
            return Flag ? "YES" : "NO";
        }

        #endregion

        #region Data

        private string ReadUser(string FieldName, string FieldValue, ref XmlNode UserNode)
        {
            return Read("USER", FieldName, FieldValue,
                "<FIELDNAME>USERID</FIELDNAME><FIELDNAME>LOGINNAME</FIELDNAME><FIELDNAME>PASSWORD</FIELDNAME><FIELDNAME>LOGINFAILURECOUNT</FIELDNAME><FIELDNAME>ACCOUNTLOCKEDDATE</FIELDNAME><FIELDNAME>EMAILID</FIELDNAME><FIELDNAME>FIRSTNAME</FIELDNAME><FIELDNAME>LASTNAME</FIELDNAME>",
                ref UserNode);
        }

        /// <summary>Reads the first Entity whose FieldName equals FieldValue, or null.</summary>
        private string Read(string Entity, string FieldName, string FieldValue, string Fields, ref XmlNode RecordNode)
        {
            StringBuilder SelectList = new StringBuilder();
            XmlDocument FieldDoc = new XmlDocument();
            FieldDoc.LoadXml("<F>" + Fields + "</F>");
            foreach (XmlNode Field in FieldDoc.DocumentElement.ChildNodes)
            {
                SelectList.AppendFormat("<EXPRESSION><FIELDNAME>{0}</FIELDNAME><ALIAS>{0}</ALIAS></EXPRESSION>", Field.InnerText);
            }
            string SearchXML = String.Format(@"<SEARCH><AUTHORIZATIONREQUIRED>FALSE</AUTHORIZATIONREQUIRED><TARGETOBJECT>{0}</TARGETOBJECT><TARGETOBJECTTYPE>ENTITY</TARGETOBJECTTYPE><SESSIONINFO Language='{1}' TenantName='{2}' UserID='102'/><TARGETENTITY><PRIVILEGENAME>READ</PRIVILEGENAME><SELECTLIST>{3}</SELECTLIST><FILTERLIST><FILTER><EXPRESSION>{4}</EXPRESSION><OPERATOR>EQUALTO</OPERATOR><EXPRESSIONVALUE>{5}</EXPRESSIONVALUE><ISCASESENSITIVE>False</ISCASESENSITIVE><FILTERID>1</FILTERID></FILTER></FILTERLIST></TARGETENTITY></SEARCH>",
                Entity, SecurityElement.Escape(Language), SecurityElement.Escape(TenantName), SelectList, FieldName, SecurityElement.Escape(FieldValue));
            string OutputXML = null;
            RecordNode = null;
            string ErrorXML = new OMInterface(102, Language, TenantName).GetHierarchialData(SearchXML, ref OutputXML);
            if (ErrorXML != null)
            {
                return ErrorXML;
            }
            if (!String.IsNullOrEmpty(OutputXML))
            {
                XmlDocument ResultDoc = new XmlDocument();
                ResultDoc.LoadXml(OutputXML);
                RecordNode = ResultDoc.SelectSingleNode(Entity + "COLLECTION/" + Entity);
            }
            return null;
        }

        private string UpdateUser(ulong UserID, string FieldsXML)
        {
            return Update("USER", "USERID", UserID, FieldsXML);
        }

        private string Update(string Entity, string IDField, ulong ID, string FieldsXML)
        {
            string RecordXML = String.Format("<{0}><{1}>{2}</{1}>{3}</{0}>", Entity, IDField, ID, FieldsXML);
            return Execute("UPDATEDATA", ref RecordXML);
        }

        /// <summary>Runs one ENTITY operation; RecordXML comes back as the executed XML.</summary>
        private string Execute(string Method, ref string RecordXML)
        {
            OperationQueue QueueObj = new OperationQueue(false);
            Operation OperObj = new Operation("ENTITY", Method);
            OperObj.AddParameter("INPUTXML", RecordXML);
            QueueObj.AddOperation(OperObj);
            RecordXML = QueueObj.Xml;
            return new OMInterface(102, Language, TenantName).Execute(ref RecordXML);
        }

        private static string Value(XmlNode Node, string ChildName)
        {
            XmlNode Child = Node.SelectSingleNode(ChildName);
            return Child == null ? null : Child.InnerText;
        }

        private string Error(string ErrorCode, string MethodName, string InnerXML)
        {
            ALEngineError ErrorObj = new ALEngineError();
            ErrorObj.AppendError(ErrorCode, GetType().ToString(), MethodName, null, InnerXML);
            return ErrorObj.ErrorCollectionXML;
        }

        #endregion
    }
}
