/*
 * Handles user sign-in and lockout notices, session calls, object ID series, entity and facet
 * writes, copies of entities and Excel import templates for one tenant. Most public methods return
 * an error XML string that is null or empty on success. The session calls hand work to a new
 * SessionManagerInterfaceClass built from the UserID, Language, TenantName and SessionID
 * properties, so those need values before any call. Writes go through Operation objects queued in
 * an OperationQueue; the queue's Xml text is passed to OMInterface.Execute, and reads use
 * OMInterface.GetHierarchialData with hand-built SEARCH XML. Connect,
 * RegisterUserAndStampNotification and sendMail send mail through StampNotification, and
 * GetNextIDInSeries reads a NEXTID row that GenerateObjectSeriesNextID formats and then advances.
 */
using System;
using System.Web;
using System.Data;
using System.Text;
using System.Xml;
using System.IO;
using System.Xml.XPath;
using System.Collections.Generic;
using System.Linq;
using System.Collections.Specialized;
using Welbeza.Services.Engines.TMSEngine;
using Welbeza.Services.Engines.NotificationEngine;
using Welbeza.Services.Engines.InfrastructureEngine;
using Welbeza.Framework;
using Welbeza.WebServices.ALTMSWS;
using Welbeza.Diagnostic;
using System.Configuration;

namespace Welbeza.Services.Engines.InfrastructureEngine
{
    /// <summary>
    /// Most methods create new OMInterface, SessionManagerInterfaceClass, NotificationHelper or
    /// web-service proxy objects on each call from the four session properties. Of the fields
    /// declared here, only OMQueueObj, OperObj and OMIObj are assigned after construction, and all
    /// three are assigned in CopyEntityInstance.
    /// </summary>
    public class InfrastructureEngineClass : InfrastructureEngine
    {
        /// <summary>
        /// CopyEntityInstance builds its final create operation into OMQueueObj and OperObj.
        /// GetNextID, createObjectIDSeries and updateObjectIDSeries declare locals with these same
        /// names, and inside those methods the locals hide the fields, so those methods leave the
        /// fields unchanged.
        /// </summary>
        private OperationQueue OMQueueObj;
        private Operation OperObj;
        /// <summary>
        /// CopyEntityInstance assigns OMIObj and uses it for both the source-entity search and the
        /// final Execute, so both calls use the UserID, Language and TenantName that are current
        /// when the copy starts.
        /// </summary>
        private OMInterface OMIObj;
        private StringDictionary strdict_AdditionalInfo = new StringDictionary();

        #region "Constructors and Destructors"

        /// <summary>
        /// Each member is turned into text with ToString before it reaches
        /// ALEngineError.AppendError, so the member names themselves are the error codes callers
        /// receive. Renaming a member changes the code seen outside this class.
        /// </summary>
        private enum InfrastructureEngineErrorCodes
        {
            UGM_USERREGISTRATIONFAILED_SHARED,
            UGM_LOGINNAMEALREADYINUSE_SHARED,
            UGM_GETUSERDETAILSFAILED_SHARED,
            UGM_STAMPNOTIFICATIONFAILED_SHARED
        }
        
        /// <summary>
        /// Leaves every session property at zero or null. Any method called afterwards passes those
        /// empty values to OMInterface or SessionManagerInterfaceClass, so callers set the
        /// properties first or use the four-argument constructor.
        /// </summary>
        public InfrastructureEngineClass()
        {
            UserID = 0;
            Language = null;
            TenantName = null;
            SessionID = 0;
        }

        /// <summary>
        /// Copies the four session values into the properties that every later call reads. The
        /// arguments come in the order SessionID, UserID, Language, TenantName, and the assignments
        /// on the following lines place each one in the property of the same name.
        /// </summary>
        public InfrastructureEngineClass(ulong SessionID, ulong UserID, string Language, string TenantName)
        {
            this.UserID = UserID;
            this.Language = Language;
            this.TenantName = TenantName;
            this.SessionID = SessionID;
        }

        #endregion

        #region "Public Functions"

        /// <summary>
        /// Authenticates through the session manager and returns that error XML unchanged.
        /// SessionID and UserInfoXML come back filled by AuthenticateUser. Lockout mail is sent
        /// only when authentication fails and the session manager also sets b_SetUnLockFlag.
        /// Notification problems are logged inside sendMail and never change the returned value.
        /// </summary>
        public string Connect(
            string LoginName,
            string UserPassword,
            string IPAddress,
            string Mode,
            string CallerIdentity,
            ref ulong SessionID,
            ref string UserInfoXML)
        {
            // An exception at any step is traced in three log lines and turned into exception XML.
            // In that case the caller gets that XML in place of the authentication result, even
            // when the exception came from the notification part.
            try
            {

                string strErrorXML = null;
                string strUserXML = null;
                XmlDocument Xmldoc = new XmlDocument();
                XPathDocument XPathdoc;
                XPathNavigator xnav;

                string str_LoginFailureCountValue = null;
                string str_NotifyAdminValue = null;
                string str_NotifyUserValue = null;
                string str_AutoUnlockHoursSetting = null;

                string str_AdminMailID = null;
                string str_FirstName = null;
                string str_LastName = null;
                string strUserID = null;

                // AuthenticateUser sets this flag through its ref argument. It starts false, so
                // the lockout branch below runs only when the session manager asks for it.
                bool b_SetUnLockFlag = false;
                int i_AutoUnlockHours;

                // Inside this method, SessionID means the ref parameter, which hides the property
                // of the same name. The session manager is therefore built with the caller's
                // value, and AuthenticateUser can then overwrite that same variable.
                var session_manager = new SessionManagerInterfaceClass(SessionID, UserID, Language, TenantName);
                strErrorXML = session_manager.AuthenticateUser(LoginName,
                    UserPassword,
                    IPAddress,
                    Mode,
                    CallerIdentity,
                    ref SessionID,
                    ref UserInfoXML,
                    ref b_SetUnLockFlag);

                // A null or empty result means the login succeeded. In that case the method skips
                // all lockout handling and returns at once with no extra lookups.
                if (!String.IsNullOrEmpty(strErrorXML))
                {
                    // Check if the account needs to be locked, incase of repeated failed attempt 
                    if (b_SetUnLockFlag)
                    {
                        Welbeza.ALCommon objWelbezaConfig = new Welbeza.ALCommon();
                        // All four tenant settings arrive as strings. LOGINFAILURECOUNT is never
                        // parsed; it is copied as text into the FAILEDATTEMPTCOUNT element of each
                        // message that is sent.
                        objWelbezaConfig.GetTenantSetting(TenantName, "LOGINFAILURECOUNT", ref str_LoginFailureCountValue);
                        objWelbezaConfig.GetTenantSetting(TenantName, "NOTIFYADMIN", ref str_NotifyAdminValue);
                        objWelbezaConfig.GetTenantSetting(TenantName, "NOTIFYUSER", ref str_NotifyUserValue);
                        objWelbezaConfig.GetTenantSetting(TenantName, "AUTOUNLOCKHOURS", ref str_AutoUnlockHoursSetting);

                        // Convert.ToInt32 returns 0 for a null string, so a missing
                        // AUTOUNLOCKHOURS setting takes the immediate-unlock branch below.
                        // Non-numeric text throws FormatException, which the catch block turns
                        // into exception XML.
                        i_AutoUnlockHours = Convert.ToInt32(str_AutoUnlockHoursSetting);

                        // Looks up the failed login's user record through the search in
                        // GetUserXml. When that search fails, it logs the error and leaves the
                        // output null, and this method then sends no notices at all.
                        GetUserXml(LoginName, out strUserXML);
                        if (!String.IsNullOrEmpty(strUserXML))
                        {
                            // The same user XML is loaded twice. Xmldoc supplies USERID later, and
                            // the XPath navigator supplies the names. A
                            // SelectSingleNode(...).Value call on a missing element throws
                            // NullReferenceException, which ends in the catch block.
                            Xmldoc.LoadXml(strUserXML);

                            XPathdoc = new XPathDocument(new StringReader(strUserXML));
                            xnav = XPathdoc.CreateNavigator();
                            Convert.ToInt32(xnav.SelectSingleNode("USERCOLLECTION/USER/LOGINFAILURECOUNT").Value);
                            str_FirstName = xnav.SelectSingleNode("USERCOLLECTION/USER/FIRSTNAME").Value;
                            str_LastName = xnav.SelectSingleNode("USERCOLLECTION/USER/LASTNAME").Value;
                            xnav.SelectSingleNode("USERCOLLECTION/USER/ACCOUNTLOCKEDDATE");

                            // Chooses the notices by unlock hours. Above zero, the admin and/or
                            // user notices go out according to NOTIFYADMIN and NOTIFYUSER. At
                            // zero, only the user gets an immediate-unlock notice, and only if
                            // NOTIFYUSER is on. Negative values send nothing. Example:
                            // AUTOUNLOCKHOURS "24", NOTIFYADMIN "true", NOTIFYUSER "False" gives
                            // one message, with bIsRecipientAdmin set to true.
                            if (i_AutoUnlockHours > 0)
                            {
                                //Send mail to the admin user.
                                if (String.Compare(str_NotifyAdminValue, "True", true) == 0)
                                {
                                    // Passes null for the unlock hours, so the AUTOUNLOCKHOURS
                                    // element in this message is written empty; String.Format
                                    // renders null arguments as empty text. The immediate-unlock
                                    // flag is false and the admin flag is true.
                                    sendMail("102", str_AdminMailID, LoginName, str_FirstName, str_LastName, null, str_LoginFailureCountValue, false, true);
                                }
                                //Send email to the locked user.
                                if (String.Compare(str_NotifyUserValue, "True", true) == 0)
                                {
                                    // USERID must be read before Xmldoc is reloaded with the admin
                                    // record two lines below. LoadXml replaces the whole document,
                                    // so any later read from Xmldoc would return the admin's
                                    // fields.
                                    strUserID = Xmldoc.SelectSingleNode("USERCOLLECTION/USER/USERID").InnerText;
                                    // Reuses strUserXML to hold the record for the login name
                                    // "ADMIN". Only its EMAILID is used, placed into the message
                                    // sent to the locked user.
                                    GetUserXml("ADMIN", out strUserXML);
                                    if (!String.IsNullOrEmpty(strUserXML))
                                    {
                                        Xmldoc.LoadXml(strUserXML);
                                        // If the admin record has no EMAILID element, InnerText on
                                        // the null node throws. The exception is caught and the
                                        // caller gets exception XML.
                                        str_AdminMailID = Xmldoc.SelectSingleNode("USERCOLLECTION/USER/EMAILID").InnerText;
                                    }
                                    // The recipient is the locked user's own USERID. The message
                                    // carries the configured unlock hours and the admin e-mail,
                                    // with the immediate-unlock and admin flags both false.
                                    sendMail(strUserID, str_AdminMailID, LoginName, str_FirstName, str_LastName, str_AutoUnlockHoursSetting, str_LoginFailureCountValue, false, false);
                                }
                            }// Check if the account needs to be unlocked right away, since auto unlock hours is 0.
                            else if (i_AutoUnlockHours == 0 && String.Compare(str_NotifyUserValue, "True", true) == 0)
                            {
                                // In this branch Xmldoc still holds the locked user's record,
                                // because the admin reload happens only in the branch above.
                                // USERID therefore refers to the failed login, and the
                                // immediate-unlock flag is true.
                                sendMail(Xmldoc.SelectSingleNode("USERCOLLECTION/USER/USERID").InnerText, str_AdminMailID, LoginName, str_FirstName, str_LastName, str_AutoUnlockHoursSetting, str_LoginFailureCountValue, true, false);
                            }
                        }
                    }//End if (b_SetUnLockFlag)
                }

                // Returns the authentication result, which is null on success and the session
                // manager's error otherwise. Notification outcomes never change this value.
                return strErrorXML;
            }
            catch (Exception ex)
            {
                ExceptionTracing.TraceLog("Begin Exception in Connect", "InfrastructureEngine", TenantName, DateTime.Now);
                ExceptionTracing.TraceLog(ex.Message, "InfrastructureEngine", TenantName, DateTime.Now);
                ExceptionTracing.TraceLog("End Exception in Connect", "InfrastructureEngine", TenantName, DateTime.Now);

                return ALEngineError.PrepareExceptionXML(ex);
            }
        }

        /// <summary>
        /// Builds a SUBJECT and a MESSAGE XML fragment and stamps them as notification type "7451"
        /// at normal priority. No sender and no link are given, and the only TO recipient is
        /// strRecipientId. A failure is logged for the tenant and not returned, so Connect
        /// continues either way.
        /// </summary>
        private void sendMail(string strRecipientId, string strAdminEmailAddress, string LoginName, string strFirstName, string strLastName, string strAutoUnlockHours, string strLoginFailureCount, bool bImmediateUnlock, bool bIsRecipientAdmin)
        {
            string strErrorXML = null;
            StringBuilder sbSubject = new StringBuilder(50);
            StringBuilder sbMessage = new StringBuilder(100);

            // The subject's IsUnlock attribute is always "FALSE" here, and so is the one on
            // MESSAGE below. Only IMMEDIATEUNLOCK and IsAdmin change between calls.
            sbSubject.AppendFormat("<SUBJECT IsUnlock=\"{0}\"><LOGINNAME>{1}</LOGINNAME></SUBJECT>", "FALSE", LoginName);

            // bool.ToString gives "True" or "False", and ToUpper turns these into "TRUE" or
            // "FALSE". Example: bIsRecipientAdmin true and bImmediateUnlock false give
            // IsAdmin="TRUE" IMMEDIATEUNLOCK="FALSE".
            sbMessage.AppendFormat("<MESSAGE IsAdmin=\"{0}\" IMMEDIATEUNLOCK=\"{1}\" IsUnlock=\"{2}\">", bIsRecipientAdmin.ToString().ToUpper(), bImmediateUnlock.ToString().ToUpper(), "FALSE");
            // The six values go into elements in argument order. Any null argument, such as the
            // hours in the admin notice, becomes an empty element.
            sbMessage.AppendFormat(" <LOGINNAME>{0}</LOGINNAME>\r\n                                    <AUTOUNLOCKHOURS>{1}</AUTOUNLOCKHOURS>\r\n                                    <FAILEDATTEMPTCOUNT>{2}</FAILEDATTEMPTCOUNT>\r\n                                    <ADMINEMAIL>{3}</ADMINEMAIL>\r\n                                    <FIRSTNAME>{4}</FIRSTNAME>\r\n                                    <LASTNAME>{5}</LASTNAME>"
                     , LoginName, strAutoUnlockHours, strLoginFailureCount, strAdminEmailAddress, strFirstName, strLastName);
            sbMessage.AppendFormat("</MESSAGE>");

            /// Send email to the recipient
            strErrorXML = StampNotification("7451", sbMessage.ToString(), sbSubject.ToString(), null, null, PriorityType.Normal, null, strRecipientId, false, false);
            // StampNotification returns null on success. Any other value is written to the tenant
            // error log and then dropped.
            if (strErrorXML != null)
            {
                ExceptionTracing.LogError(TenantName, strErrorXML);
            }
        }

        /// <summary>
        /// Searches the USER entity for one login name and returns five fields: LOGINFAILURECOUNT,
        /// ACCOUNTLOCKEDDATE, EMAILID, FIRSTNAME and LASTNAME. OMInterface is built with 102 as the
        /// user id instead of the UserID property, and the SEARCH sets AUTHORIZATIONREQUIRED to
        /// FALSE. Errors are logged and not returned, so callers test OutputXml for emptiness.
        /// </summary>
        private void GetUserXml(string strLoginName, out string OutputXml)
        {
            string strErrorXML = null;
            // The out parameter is cleared first, so a caller always sees null unless
            // GetHierarchialData fills it.
            OutputXml = null;
            StringBuilder sbSearchInputXML = null;
            OMInterface om_interface = null;

            sbSearchInputXML = new StringBuilder(200);
            om_interface = new OMInterface(102, Language, TenantName);


            // The filter matches LOGINNAME with ISCASESENSITIVE False. Only the login name goes
            // through SecurityElement.Escape, which replaces &, <, >, quotes and apostrophes with
            // entities so the name cannot close the EXPRESSIONVALUE element early.
            sbSearchInputXML.AppendFormat(@"<SEARCH>
                                        <AUTHORIZATIONREQUIRED>FALSE</AUTHORIZATIONREQUIRED>
                                        <TARGETOBJECT>USER</TARGETOBJECT>
                                        <TARGETOBJECTTYPE>ENTITY</TARGETOBJECTTYPE>
                                        <SESSIONINFO Language='{0}' TenantName='{1}' UserID='102'/>
                                        <TARGETENTITY>
                                            <PRIVILEGENAME>READ</PRIVILEGENAME>
                                            <SELECTLIST>
                                                <EXPRESSION>
                                                    <FIELDNAME>LOGINFAILURECOUNT</FIELDNAME>
                                                    <ALIAS>LOGINFAILURECOUNT</ALIAS>
                                                </EXPRESSION>
                                                <EXPRESSION>
                                                    <FIELDNAME>ACCOUNTLOCKEDDATE</FIELDNAME>
                                                    <ALIAS>ACCOUNTLOCKEDDATE</ALIAS>
                                                </EXPRESSION>
                                                <EXPRESSION>
                                                    <FIELDNAME>EMAILID</FIELDNAME>
                                                    <ALIAS>EMAILID</ALIAS>
                                                </EXPRESSION>
                                                <EXPRESSION>
                                                    <FIELDNAME>FIRSTNAME</FIELDNAME>
                                                    <ALIAS>FIRSTNAME</ALIAS>
                                                </EXPRESSION>
                                                <EXPRESSION>
                                                    <FIELDNAME>LASTNAME</FIELDNAME>
                                                    <ALIAS>LASTNAME</ALIAS>
                                                </EXPRESSION>
                                            </SELECTLIST>
                                            <FILTERLIST>
                                                <FILTER>
                                                    <EXPRESSION>LOGINNAME</EXPRESSION>
                                                    <OPERATOR>EQUALTO</OPERATOR>
                                                    <EXPRESSIONVALUE>{2}</EXPRESSIONVALUE>
                                                    <ISCASESENSITIVE>False</ISCASESENSITIVE>
                                                    <FILTERID>1</FILTERID>
                                                </FILTER>
                                            </FILTERLIST>
                                        </TARGETENTITY>
                                    </SEARCH>"
                 , Language
                 , TenantName
                 , System.Security.SecurityElement.Escape(strLoginName));

            // GetHierarchialData fills OutputXml through its ref argument and returns error XML on
            // failure. That error is written to the tenant log and nothing more.
            strErrorXML = om_interface.GetHierarchialData(sbSearchInputXML.ToString(), ref OutputXml);
            if (strErrorXML != null)
            {
                ExceptionTracing.LogError(TenantName, strErrorXML);
            }
        }

        /// <summary>
        /// Asks the session manager whether the session in the current properties is still valid.
        /// The answer arrives in IsValid. The return value reports only a failure of the check
        /// itself.
        /// </summary>
        public string IsSessionValid(
            ref bool IsValid)
        {
            try
            {
                string strErrorXML = null;
                var session_manager = new SessionManagerInterfaceClass(this.SessionID, this.UserID, this.Language, this.TenantName);
                strErrorXML = session_manager.IsSessionValid(ref IsValid);
                return strErrorXML;
            }
            catch (Exception ex)
            {
                ExceptionTracing.TraceLog("Begin Exception in IsSessionValid", "InfrastructureEngine", TenantName, DateTime.Now);
                ExceptionTracing.TraceLog(ex.Message, "InfrastructureEngine", TenantName, DateTime.Now);
                ExceptionTracing.TraceLog("End Exception in IsSessionValid", "InfrastructureEngine", TenantName, DateTime.Now);

                return ALEngineError.PrepareExceptionXML(ex);
            }
        }

        /// <summary>
        /// Builds the session manager with the SessionID argument but the UserID property, and
        /// signs out that user and session pair.
        /// </summary>
        public string SignOut(ulong SessionID)
        {
            try
            {
                string strErrorXML = null;
                var session_manager = new SessionManagerInterfaceClass(SessionID, this.UserID, this.Language, this.TenantName);
                strErrorXML = session_manager.SignOut(this.UserID, SessionID);
                return strErrorXML;
            }
            catch (Exception ex)
            {
                ExceptionTracing.TraceLog("Begin Exception in SignOut", "InfrastructureEngine", TenantName, DateTime.Now);
                ExceptionTracing.TraceLog(ex.Message, "InfrastructureEngine", TenantName, DateTime.Now);
                ExceptionTracing.TraceLog("End Exception in SignOut", "InfrastructureEngine", TenantName, DateTime.Now);

                return ALEngineError.PrepareExceptionXML(ex);
            }
        }

        /// <summary>
        /// Passes the registration XML through unchanged. RegisterUserAndStampNotification calls
        /// this first and reads error codes out of the XML it returns.
        /// </summary>
        public string RegisterUser(
            string InputXML)
        {
            try
            {
                string strErrorXML = null;
                var session_manager = new SessionManagerInterfaceClass(SessionID, this.UserID, this.Language, this.TenantName);
                strErrorXML = session_manager.RegisterUser(InputXML);
                return strErrorXML;
            }
            catch (Exception ex)
            {
                ExceptionTracing.TraceLog("Begin Exception in RegisterUser", "InfrastructureEngine", TenantName, DateTime.Now);
                ExceptionTracing.TraceLog(ex.Message, "InfrastructureEngine", TenantName, DateTime.Now);
                ExceptionTracing.TraceLog("End Exception in RegisterUser", "InfrastructureEngine", TenantName, DateTime.Now);

                return ALEngineError.PrepareExceptionXML(ex);
            }
        }

        /// <summary>
        /// Passes the e-mail id to the session manager, which fills UserPassword through the ref
        /// argument. The return value carries only error XML.
        /// </summary>
        public string GetUserPassword(
           string EmailID,
           ref string UserPassword)
        {
            try
            {
                string strErrorXML = null;
                var session_manager = new SessionManagerInterfaceClass(SessionID, this.UserID, this.Language, this.TenantName);
                strErrorXML = session_manager.GetUserPassword(EmailID, ref UserPassword);
                return strErrorXML;
            }
            catch (Exception ex)
            {
                ExceptionTracing.TraceLog("Begin Exception in GetUserPassword", "InfrastructureEngine", TenantName, DateTime.Now);
                ExceptionTracing.TraceLog(ex.Message, "InfrastructureEngine", TenantName, DateTime.Now);
                ExceptionTracing.TraceLog("End Exception in GetUserPassword", "InfrastructureEngine", TenantName, DateTime.Now);

                return ALEngineError.PrepareExceptionXML(ex);
            }
        }

        /// <summary>
        /// Checks the session before changing the password, using the UserID and SessionID
        /// arguments instead of the properties. There are three outcomes: the check's own error, a
        /// "Session Invalid" error, or the result of ChangePassword.
        /// </summary>
        public string ChangePassword(
            ulong UserID,
            ulong SessionID,
            string OldPassword,
            string NewPassword)
        {
            try
            {
                string strErrorXML = null;
                bool IsValid = false;
                string strValidityCheckErrorXml = null;
                var session_manager = new SessionManagerInterfaceClass(SessionID, UserID, this.Language, this.TenantName);
                strValidityCheckErrorXml = session_manager.IsSessionValid(ref IsValid);
                // A null result means the validity check itself ran. Only then is IsValid read;
                // any check error is returned as it stands.
                if (strValidityCheckErrorXml == null)
                {
                    if (IsValid)
                    {
                        strErrorXML = session_manager.ChangePassword(UserID, OldPassword, NewPassword);
                    }
                    else
                    {
                        ExceptionTracing.TraceLog("Begin Exception in ChangePassword", "TMSEngine", TenantName, DateTime.Now);
                        ExceptionTracing.TraceLog("Session Invalid", "InfrastructureEngine", TenantName, DateTime.Now);
                        ExceptionTracing.TraceLog("End Exception in ChangePassword", "InfrastructureEngine", TenantName, DateTime.Now);

                        // An invalid session returns at once, so ChangePassword is never called
                        // with credentials tied to an expired session.
                        return ALEngineError.PrepareErrorXML("Session Invalid");
                    }
                    return strErrorXML;
                }
                else
                {
                    return strValidityCheckErrorXml;
                }
            }
            catch (Exception ex)
            {
                ExceptionTracing.TraceLog("Begin Exception in ChangePassword", "InfrastructureEngine", TenantName, DateTime.Now);
                ExceptionTracing.TraceLog(ex.Message, "InfrastructureEngine", TenantName, DateTime.Now);
                ExceptionTracing.TraceLog("End Exception in ChangePassword", "InfrastructureEngine", TenantName, DateTime.Now);

                return ALEngineError.PrepareExceptionXML(ex);
            }
        }

        /// <summary>
        /// The session manager fills OutputXML with the tenant's password policies. The return
        /// value carries only error XML.
        /// </summary>
        public string GetPasswordPolicies(
            ref string OutputXML)
        {
            try
            {
                string strErrorXML = null;
                var session_manager = new SessionManagerInterfaceClass(SessionID, this.UserID, this.Language, this.TenantName);
                strErrorXML = session_manager.GetPasswordPolicies(ref OutputXML);
                return strErrorXML;
            }
            catch (Exception ex)
            {
                ExceptionTracing.TraceLog("Begin Exception in GetPasswordPolicies", "InfrastructureEngine", TenantName, DateTime.Now);
                ExceptionTracing.TraceLog(ex.Message, "InfrastructureEngine", TenantName, DateTime.Now);
                ExceptionTracing.TraceLog("End Exception in GetPasswordPolicies", "InfrastructureEngine", TenantName, DateTime.Now);

                return ALEngineError.PrepareExceptionXML(ex);
            }
        }

        /// <summary>
        /// The TenantName parameter hides the property of the same name, so the session manager,
        /// the call itself and the catch-block traces all use the caller's tenant. SessionID 0 is
        /// given to the constructor, while the ref SessionID receives the new session.
        /// </summary>
        public string ImpersonateUser(
            string LoginName,
            string TenantName,
            string ImpersonationToken,
            string IPAddress,
            string Mode,
            string CallerIdentity,
            ref ulong SessionID, 
            ref string UserXML)
        {
            try
            {
                string strErrorXML = null;
                // The session manager is built with session id 0 instead of a current session. The
                // UserID and Language properties are still passed through.
                var session_manager = new SessionManagerInterfaceClass(0, this.UserID, this.Language, TenantName);
                strErrorXML = session_manager.ImpersonateUser(LoginName, TenantName, ImpersonationToken, IPAddress, Mode, CallerIdentity, ref SessionID, ref UserXML);
                return strErrorXML;
            }
            catch (Exception ex)
            {
                ExceptionTracing.TraceLog("Begin Exception in ImpersonateUser", "InfrastructureEngine", TenantName, DateTime.Now);
                ExceptionTracing.TraceLog(ex.Message, "InfrastructureEngine", TenantName, DateTime.Now);
                ExceptionTracing.TraceLog("End Exception in ImpersonateUser", "InfrastructureEngine", TenantName, DateTime.Now);

                return ALEngineError.PrepareExceptionXML(ex);
            }
        }

        /// <summary>
        /// Creates the session manager with session id 0 and user id 0, keeping only Language and
        /// TenantName. ImpersonationToken is filled through the ref argument.
        /// </summary>
        public string SystemConnect(string SystemUserLoginName, string SystemUserPassword, ref string ImpersonationToken)
        {
            try
            {
                string strErrorXML = null;
                var session_manager = new SessionManagerInterfaceClass(0, 0, this.Language, this.TenantName);
                strErrorXML = session_manager.SystemConnect(SystemUserLoginName, SystemUserPassword, ref ImpersonationToken);
                return strErrorXML;
            }
            catch (Exception ex)
            {
                ExceptionTracing.TraceLog("Begin Exception in SystemConnect", "InfrastructureEngine", TenantName, DateTime.Now);
                ExceptionTracing.TraceLog(ex.Message, "InfrastructureEngine", TenantName, DateTime.Now);
                ExceptionTracing.TraceLog("End Exception in SystemConnect", "InfrastructureEngine", TenantName, DateTime.Now);

                return ALEngineError.PrepareExceptionXML(ex);
            }
        }

        /// <summary>
        /// Reads the NEXTID row whose OBJECTIDSERIESNAME is "Default" and returns its NEXTID. It
        /// then writes NEXTID + 1 back to the same row, found by NEXTIDPK. The read and the update
        /// are separate OMInterface calls, and only the update goes through the queue.
        /// </summary>
        public string GetNextID(
            ref ulong NextID)
        {
            string strErrorXML = null;
            OMInterface om_interface = null;
            // These locals hide the instance fields OMQueueObj and OperObj, so this method leaves
            // the fields that CopyEntityInstance uses untouched.
            OperationQueue OMQueueObj = null;
            Operation OperObj = null;
            StringBuilder strbuilder_SearchInputXml = null;
            StringBuilder strbuilder_UpdateNextIDInputXml = null;
            string strSearchOutputXml = null;
            XPathDocument xpDoc = null;
            XPathNavigator xpNav_ValueToReturnNextID = null;
            XPathNavigator xpNav_ValueOfNextIDPK = null;
            UInt64 ui_ValueToUpdateForNextID = 0;
            string strOperationQueue = null;

            try
            {
                strbuilder_SearchInputXml = new StringBuilder();
                strbuilder_UpdateNextIDInputXml = new StringBuilder();
                om_interface = new OMInterface(UserID, Language, TenantName);
                // Passes true to OperationQueue. CreateUpdateEntityInstances fills this same
                // argument from its TransactionRequired parameter.
                OMQueueObj = new OperationQueue(true);

                /// This search is used to get the nextid of the incoming field
                /// along with the nextidpk field which is the primary key field
                strbuilder_SearchInputXml.AppendFormat(@"<SEARCH>
                                           <AUTHORIZATIONREQUIRED>FALSE</AUTHORIZATIONREQUIRED>
                                            <TARGETOBJECT>NEXTID</TARGETOBJECT>
                                            <TARGETOBJECTTYPE>ENTITY</TARGETOBJECTTYPE>
                                            <SESSIONINFO Language='{0}' TenantName='{1}' UserID='{2}'/>
                                            <TARGETENTITY>
                                                <PRIVILEGENAME>READ</PRIVILEGENAME>
                                                <SELECTLIST>
                                                    <EXPRESSION>
                                                        <FIELDNAME>NEXTID</FIELDNAME>
                                                        <ALIAS>NEXTID</ALIAS>
                                                    </EXPRESSION>
                                                    <EXPRESSION>
                                                        <FIELDNAME>NEXTIDPK</FIELDNAME>
                                                        <ALIAS>NEXTIDPK</ALIAS>
                                                    </EXPRESSION>
                                                </SELECTLIST>
                                                <FILTERLIST>
                                                    <FILTER>
                                                        <EXPRESSION>OBJECTIDSERIESNAME</EXPRESSION>
                                                        <OPERATOR>EQUALTO</OPERATOR>
                                                        <EXPRESSIONVALUE>Default</EXPRESSIONVALUE>
                                                        <ISCASESENSITIVE>False</ISCASESENSITIVE>
                                                        <FILTERID>1</FILTERID>
                                                    </FILTER>
                                                </FILTERLIST>
                                            </TARGETENTITY>
                                        </SEARCH>", Language, TenantName, UserID);
                // A search error is returned unwrapped, and NextID keeps whatever value the caller
                // passed in.
                strErrorXML = om_interface.GetHierarchialData(strbuilder_SearchInputXml.ToString(), ref strSearchOutputXml);
                if (strErrorXML != null)
                {
                    return strErrorXML;
                }

                xpDoc = new XPathDocument(new StringReader(strSearchOutputXml));
                // The path "//NEXTID/NEXTID" selects the NEXTID field inside the row element. If
                // the row or the field is missing, InnerXml on the null navigator throws and the
                // catch block returns exception XML.
                xpNav_ValueToReturnNextID = xpDoc.CreateNavigator().SelectSingleNode("//NEXTID/NEXTID");
                xpNav_ValueOfNextIDPK = xpDoc.CreateNavigator().SelectSingleNode("//NEXTID/NEXTIDPK");

                //This is the value that needs to be returned after doing the update.
                NextID = Convert.ToUInt64(xpNav_ValueToReturnNextID.InnerXml);

                // Example: a stored NEXTID of "41" makes NextID 41, and the row is rewritten with
                // 42. The caller receives 41 only if the update below succeeds.
                ui_ValueToUpdateForNextID = NextID + 1;

                // The update names the row by the NEXTIDPK read in the same search, so only the
                // "Default" series row changes.
                strbuilder_UpdateNextIDInputXml.AppendFormat(@"<NEXTID>
                                                <NEXTID>{0}</NEXTID>
                                                <NEXTIDPK>{1}</NEXTIDPK>
                                             </NEXTID>"
                                                 , ui_ValueToUpdateForNextID.ToString()
                                                 , xpNav_ValueOfNextIDPK.InnerXml);

                OperObj = new Operation("ENTITY", "UPDATEDATA");
                OperObj.AddParameter("INPUTXML", strbuilder_UpdateNextIDInputXml.ToString());
                OMQueueObj.AddOperation(OperObj);

                strOperationQueue = OMQueueObj.Xml;
                strErrorXML = om_interface.Execute(ref strOperationQueue);

                // On a failed update NextID is forced to 0, so callers that ignore the error still
                // do not get the value that was never committed.
                if (strErrorXML != null)
                {
                    NextID = 0;
                }
                return strErrorXML;
            }
            catch (Exception ex)
            {
                ExceptionTracing.TraceLog("Begin Exception in GetNextID", "InfrastructureEngine", TenantName, DateTime.Now);
                ExceptionTracing.TraceLog(ex.Message, "InfrastructureEngine", TenantName, DateTime.Now);
                ExceptionTracing.TraceLog("End Exception in GetNextID", "InfrastructureEngine", TenantName, DateTime.Now);

                return ALEngineError.PrepareExceptionXML(ex);
            }
        }

        /// <summary>
        /// Loads the installation-wide Welbeza.xml and returns the outer XML of its
        /// Welbeza/TenantList element. When that element is missing, TenantListXml keeps its
        /// incoming value and null is still returned.
        /// </summary>
        public static string GetAllTenants(ref string TenantListXml)
        {
            try
            {
                string directoryPath = Welbeza.ALCommon.GetInstallationDir();
                StringBuilder strConfigFilePath = new StringBuilder();
                // The file name is added straight after GetConfigurationXMLPath's result with no
                // separator, so that path must already end in one.
                strConfigFilePath.AppendFormat("{0}Welbeza.xml", Welbeza.ALCommon.GetConfigurationXMLPath());
                XmlDocument configXml = new XmlDocument();
                // With XmlResolver set to null, Load does not fetch external DTDs or entities
                // named in the file.
                configXml.XmlResolver = null;
                configXml.Load(strConfigFilePath.ToString());
                XmlNode tenantListNodes = configXml.SelectSingleNode("Welbeza/TenantList");
                if (tenantListNodes != null)
                {
                    TenantListXml = tenantListNodes.OuterXml;
                }
                return null;
            }
            catch (Exception ex)
            {
                return ALEngineError.PrepareExceptionXML(ex);
            }
        }

        /// <summary>
        /// Loads the tenant's configuration file and returns its root element's outer XML. On
        /// success it returns null; any load or parse exception becomes exception XML.
        /// </summary>
        public static string GetTenantXml(string TenantName, ref string TenantXml)
        {
            try
            {
                string directoryPath = Welbeza.ALCommon.GetInstallationDir();
                StringBuilder strTCPath = new StringBuilder();
                strTCPath.AppendFormat(@"{0}", Welbeza.ALCommon.GetTenantXMLPath(TenantName));
                XmlDocument tenantXml = new XmlDocument();
                tenantXml.XmlResolver = null;
                tenantXml.Load(strTCPath.ToString());
                XmlNode tcXmlNode = tenantXml.SelectSingleNode("Configuration");
                if (tcXmlNode == null)
                {
                    // XPath names are case-sensitive, so both spellings of the root are tried in
                    // turn. If neither matches, TenantXml is left unchanged.
                    tcXmlNode = tenantXml.SelectSingleNode("CONFIGURATION");
                }
                if (tcXmlNode != null)
                {
                    TenantXml = tcXmlNode.OuterXml;
                }
                return null;
            }
            catch (Exception ex)
            {
                return ALEngineError.PrepareExceptionXML(ex);
            }
        }

        /// <summary>
        /// Walks each NEXTIDCOLLECTION/NEXTID item in order. For each one it checks the limits,
        /// requires a series name, looks up an existing series of that name, and then creates it,
        /// updates it or reports a duplicate. Processing stops at the first error, and items
        /// already created or updated stay written because each one runs in its own Execute. On
        /// return, InputXML holds the Execute text of the last item processed.
        /// </summary>
        public string SetObjectIDSeries
            (
            ref string InputXML
            )
        {
            string strErrorXML = null;
            string strObjectIDSeriesName = null;
            string strNextIDPK = null;
            string strArchReqNextID = null;
            string strExistingNextIDPK = null;
            string strMaxValue = null;
            // The upper bounds an item may request: MAXVALUE at most 1,000,000,000 and
            // MAXNOOFDIGITS at most 10. Example: MAXVALUE 2000000000 returns the MAXVALUE_EXCEED
            // error before any series is written.
            long lMaxValue = 1000000000;
            long lMaxNoOfDigits = 10;

            try
            {
                XPathDocument xpDoc;
                xpDoc = new XPathDocument(new StringReader(InputXML));
                StringBuilder strSearchXML = new StringBuilder(100);
                OMInterface om_interface;
                om_interface = new OMInterface(UserID, Language, TenantName);

                XPathNavigator xpNavigator_child;
                XPathNavigator xpNavigator_child_temp;
                XPathNodeIterator xpNodeItr_Counter;

                xpNavigator_child = xpDoc.CreateNavigator();
                if (xpNavigator_child != null)
                {
                    xpNodeItr_Counter = xpNavigator_child.Select("NEXTIDCOLLECTION/NEXTID");

                    while (xpNodeItr_Counter.MoveNext())
                    {
                        xpNavigator_child_temp = xpNodeItr_Counter.Current.SelectSingleNode("OBJECTIDSERIESNAME");
                        if (xpNavigator_child_temp != null)
                        {
                            strObjectIDSeriesName = xpNavigator_child_temp.Value;
                        }

                        xpNavigator_child_temp = xpNodeItr_Counter.Current.SelectSingleNode("MAXVALUE");
                        if (xpNavigator_child_temp != null)
                        {
                            strMaxValue = xpNavigator_child_temp.InnerXml.ToString();
                            // Convert.ToInt64 throws FormatException on non-numeric text, and the
                            // catch block returns that as exception XML. An empty MAXVALUE element
                            // skips the check.
                            if (!String.IsNullOrEmpty(strMaxValue) && Convert.ToInt64(strMaxValue) > lMaxValue)
                            {
                                ALEngineError error = new ALEngineError();
                                error.AppendError("ERR_Common_INFRASTRUCTUREENGINE_MAXVALUE_EXCEED_ERROR", this.GetType().ToString(), "SetObjectIDSeries", null, strErrorXML);
                                strErrorXML = error.ErrorCollectionXML;
                                return strErrorXML;
                            }
                        }

                        xpNavigator_child_temp = xpNodeItr_Counter.Current.SelectSingleNode("MAXNOOFDIGITS");
                        if (xpNavigator_child_temp != null)
                        {
                            // Reuses strMaxValue to hold the digit count; the two checks run one
                            // after the other, so the reuse does not mix their values.
                            strMaxValue = xpNavigator_child_temp.InnerXml.ToString();
                            if (!String.IsNullOrEmpty(strMaxValue) && Convert.ToInt64(strMaxValue) > lMaxNoOfDigits)
                            {
                                ALEngineError error = new ALEngineError();
                                error.AppendError("ERR_Common_INFRASTRUCTUREENGINE_MAXNOOFDIGITSVALUE_EXCEED_ERROR", this.GetType().ToString(), "SetObjectIDSeries", null, strErrorXML);
                                strErrorXML = error.ErrorCollectionXML;
                                return strErrorXML;
                            }
                        }

                        if (!String.IsNullOrEmpty(strObjectIDSeriesName))
                        {
                            // Both primary-key holders are reset for each item, so a key from an
                            // earlier item cannot decide this item's create-or-update choice.
                            strNextIDPK = null;
                            strExistingNextIDPK = null;
                            xpNavigator_child_temp = xpNodeItr_Counter.Current.SelectSingleNode("NEXTIDPK");
                            if (xpNavigator_child_temp != null)
                            {
                                strNextIDPK = xpNavigator_child_temp.InnerXml.ToString();
                            }

                            // Clears the shared StringBuilder before rebuilding the lookup SEARCH
                            // for this item.
                            strSearchXML.Remove(0, strSearchXML.Length);
                            strSearchXML.Append(@"<SEARCH>
                                                <AUTHORIZATIONREQUIRED>FALSE</AUTHORIZATIONREQUIRED>
                                                <TARGETOBJECT>NEXTID</TARGETOBJECT>
                                                <TARGETOBJECTTYPE>ENTITY</TARGETOBJECTTYPE>
                                                <SESSIONINFO Language='" + Language + @"' TenantName='" + TenantName + @"' UserID='" + UserID + @"' SessionID='" + SessionID + @"'/>
                                                <TARGETENTITY>
                                                    <PRIVILEGENAME>READ</PRIVILEGENAME>
                                                    <SELECTLIST>
                                                        <EXPRESSION>
                                                            <FIELDNAME>OBJECTIDSERIESNAME</FIELDNAME>
                                                            <ALIAS>OBJECTIDSERIESNAME</ALIAS>
                                                        </EXPRESSION>
                                                    </SELECTLIST>
                                                    <FILTERLIST>
                                                        <FILTER>
                                                            <EXPRESSION>OBJECTIDSERIESNAME</EXPRESSION>
                                                            <OPERATOR>EQUALTO</OPERATOR>
                                                            <EXPRESSIONVALUE>" + System.Security.SecurityElement.Escape(strObjectIDSeriesName) + @"</EXPRESSIONVALUE>
                                                            <ISCASESENSITIVE>False</ISCASESENSITIVE>
                                                            <FILTERID>1</FILTERID>
                                                        </FILTER>
                                                    </FILTERLIST>
                                                </TARGETENTITY>
                                            </SEARCH>");

                            // The lookup matches OBJECTIDSERIESNAME ignoring case and asks only
                            // for the name column. NEXTIDPK still comes back in the result and is
                            // read below.
                            strErrorXML = om_interface.GetHierarchialData(strSearchXML.ToString(), ref strArchReqNextID);
                            // When the search returns an error or empty output, that error is
                            // wrapped with PrepareErrorXML and returned from the else branch.
                            if (String.IsNullOrEmpty(strErrorXML) && !String.IsNullOrEmpty(strArchReqNextID))
                            {
                                xpDoc = new XPathDocument(new StringReader(strArchReqNextID));
                                xpNavigator_child = xpDoc.CreateNavigator().SelectSingleNode("NEXTIDCOLLECTION/NEXTID");

                                // Picks the action. No existing row and no key gives create. A key
                                // with no existing row, or a key equal to the existing one, gives
                                // update. Anything else is a duplicate. Example: existing key "55"
                                // with input key "55" updates; input key "60" is a duplicate; no
                                // input key is a duplicate, because the name is taken.
                                if (xpNavigator_child == null && String.IsNullOrEmpty(strNextIDPK))
                                {
                                    // The single item's XML replaces InputXML, so
                                    // createObjectIDSeries receives one NEXTID element, not the
                                    // whole collection.
                                    InputXML = xpNodeItr_Counter.Current.OuterXml.ToString();
                                    strErrorXML = createObjectIDSeries(ref InputXML);
                                    if (!String.IsNullOrEmpty(strErrorXML))
                                    {
                                        strErrorXML = ALEngineError.PrepareErrorXML(strErrorXML);
                                        return strErrorXML;
                                    }
                                    continue;
                                }


                                if (xpNavigator_child != null)
                                {
                                    // Throws if the existing row has no NEXTIDPK element; the
                                    // exception reaches the catch block.
                                    strExistingNextIDPK = xpNavigator_child.SelectSingleNode("NEXTIDPK").InnerXml.ToString();
                                }

                                if (!String.IsNullOrEmpty(strNextIDPK))
                                {
                                    // The keys are compared as strings, ignoring case under the
                                    // current culture.
                                    if (String.IsNullOrEmpty(strExistingNextIDPK) || strNextIDPK.Equals(strExistingNextIDPK, StringComparison.CurrentCultureIgnoreCase))
                                    {
                                        InputXML = xpNodeItr_Counter.Current.OuterXml;
                                        strErrorXML = updateObjectIDSeries(ref InputXML);
                                        if (!String.IsNullOrEmpty(strErrorXML))
                                        {
                                            strErrorXML = ALEngineError.PrepareErrorXML(strErrorXML);
                                            return strErrorXML;
                                        }
                                        continue;
                                    }
                                }

                                // The "DUPLICATE" error XML becomes the inner detail of the
                                // ERR_DuplicateObjectIDSeries entry that is returned.
                                strErrorXML = ALEngineError.PrepareErrorXML("DUPLICATE");
                                ALEngineError error = new ALEngineError();
                                error.AppendError("ERR_DuplicateObjectIDSeries", this.GetType().ToString(), "SetObjectIDSeries", null, strErrorXML);
                                strErrorXML = error.ErrorCollectionXML;

                                return strErrorXML;
                            }
                            else
                            {
                                strErrorXML = ALEngineError.PrepareErrorXML(strErrorXML);
                                return strErrorXML;
                            }
                        }
                        else
                        {
                            // An item with no series name stops the loop with
                            // ERR_NoObjectIDSeriesName and no database call.
                            strErrorXML = ALEngineError.PrepareErrorXML("SERIESNAMENULL");
                            ALEngineError error = new ALEngineError();
                            error.AppendError("ERR_NoObjectIDSeriesName", this.GetType().ToString(), "SetObjectIDSeries", null, strErrorXML);
                            strErrorXML = error.ErrorCollectionXML;

                            return strErrorXML;
                        }
                    }
                }

                // Null when the collection has no items; otherwise the empty result of the last
                // create or update.
                return strErrorXML;
            }
            catch (Exception ex)
            {
                ExceptionTracing.TraceLog("Begin Exception in SetObjectIDSeries", "InfrastructureEngine", TenantName, DateTime.Now);
                ExceptionTracing.TraceLog(ex.Message, "InfrastructureEngine", TenantName, DateTime.Now);
                ExceptionTracing.TraceLog("End Exception in SetObjectIDSeries", "InfrastructureEngine", TenantName, DateTime.Now);

                return ALEngineError.PrepareExceptionXML(ex);
            }
        }


        /// <summary>
        /// Method will get the next number in the given object id series.
        /// Also it will return the correct object number according the prefix, delimeter and next id.
        /// </summary>
        /// <param name="ObjectIDSeriesName">objectivdseriesName</param>
        /// <param name="ObjectIDSeriesNumber">Number of the object</param>
        /// <returns>Error message</returns>
        public string GetNextIDInSeries(
            string ObjectIDSeriesName,
            ref string ObjectIDSeriesNumber)
        {
            // Looks up a series by name, ignoring case. GenerateObjectSeriesNextID then formats
            // the current number and writes the advanced counter back, so every successful call
            // uses up one number. The number is returned through ObjectIDSeriesNumber, and the
            // return value is error XML.
            string strErrorXml = null;
            OMInterface om_interface = null;
            StringBuilder strSearchXML = null;
            string strSearchOutputXML = null;
            try
            {
                strSearchXML = new StringBuilder(100);
                om_interface = new OMInterface(UserID, Language, TenantName);
                // The output is cleared first, so a caller never keeps a number from an earlier
                // call when the search fails.
                ObjectIDSeriesNumber = null;

                // The session attributes are joined in without escaping, and only the series name
                // goes through SecurityElement.Escape. The select list names every column
                // GenerateObjectSeriesNextID reads.
                strSearchXML.Append(@"<SEARCH>
                                            <AUTHORIZATIONREQUIRED>FALSE</AUTHORIZATIONREQUIRED>
                                            <TARGETOBJECT>NEXTID</TARGETOBJECT>
                                            <TARGETOBJECTTYPE>ENTITY</TARGETOBJECTTYPE>
                                            <SESSIONINFO Language='" + this.Language + @"' TenantName='" + this.TenantName + @"' UserID='" + this.UserID + @"' SessionID='" + this.SessionID + @"'/>
                                            <TARGETENTITY>
                                                <PRIVILEGENAME>READ</PRIVILEGENAME>
                                                <SELECTLIST>
                                                    <EXPRESSION>
                                                        <FIELDNAME>OBJECTIDSERIESNAME</FIELDNAME>
                                                        <ALIAS>OBJECTIDSERIESNAME</ALIAS>
                                                    </EXPRESSION>
                                                    <EXPRESSION>
                                                        <FIELDNAME>PREFIX</FIELDNAME>
                                                        <ALIAS>PREFIX</ALIAS>
                                                    </EXPRESSION>
                                                    <EXPRESSION>
                                                        <FIELDNAME>INITIALVALUE</FIELDNAME>
                                                        <ALIAS>INITIALVALUE</ALIAS>
                                                    </EXPRESSION>
                                                    <EXPRESSION>
                                                        <FIELDNAME>INCREAMENTBY</FIELDNAME>
                                                        <ALIAS>INCREAMENTBY</ALIAS>
                                                    </EXPRESSION>
                                                    <EXPRESSION>
                                                        <FIELDNAME>NEXTID</FIELDNAME>
                                                        <ALIAS>NEXTID</ALIAS>
                                                    </EXPRESSION>
                                                    <EXPRESSION>
                                                        <FIELDNAME>MAXVALUE</FIELDNAME>
                                                        <ALIAS>MAXVALUE</ALIAS>
                                                    </EXPRESSION>
                                                    <EXPRESSION>
                                                        <FIELDNAME>MAXNOOFDIGITS</FIELDNAME>
                                                        <ALIAS>MAXNOOFDIGITS</ALIAS>
                                                    </EXPRESSION>
                                                    <EXPRESSION>
                                                        <FIELDNAME>RESETRULE</FIELDNAME>
                                                        <ALIAS>RESETRULE</ALIAS>
                                                    </EXPRESSION>
                                                    <EXPRESSION>
                                                        <FIELDNAME>DELIMITER</FIELDNAME>
                                                        <ALIAS>DELIMITER</ALIAS>
                                                    </EXPRESSION>
                                                </SELECTLIST>
                                                <FILTERLIST>
                                                    <FILTER>
                                                        <EXPRESSION>OBJECTIDSERIESNAME</EXPRESSION>
                                                        <OPERATOR>EQUALTO</OPERATOR>
                                                        <EXPRESSIONVALUE>" + System.Security.SecurityElement.Escape(ObjectIDSeriesName) + @"</EXPRESSIONVALUE>
                                                        <ISCASESENSITIVE>False</ISCASESENSITIVE>
                                                        <FILTERID>1</FILTERID>
                                                    </FILTER>
                                                </FILTERLIST>
                                            </TARGETENTITY>
                                        </SEARCH>");

                strErrorXml = om_interface.GetHierarchialData(strSearchXML.ToString(), ref strSearchOutputXML);

                if (String.IsNullOrEmpty(strErrorXml))
                {
                    // A search error returns unchanged. Otherwise the generator's error, which
                    // covers both formatting and the write-back, becomes the result.
                    strErrorXml = GenerateObjectSeriesNextID(strSearchOutputXML, out ObjectIDSeriesNumber);
                }
                else
                {
                    return strErrorXml;
                }
                return strErrorXml;
            }
            catch (Exception ex)
            {
                ExceptionTracing.TraceLog("Begin Exception in GetNextIDInSeries", "InfrastructureEngine", TenantName, DateTime.Now);
                ExceptionTracing.TraceLog(ex.Message, "InfrastructureEngine", TenantName, DateTime.Now);
                ExceptionTracing.TraceLog("End Exception in GetNextIDInSeries", "InfrastructureEngine", TenantName, DateTime.Now);

                return ALEngineError.PrepareExceptionXML(ex);
            }
        }

        /// <summary>
        /// Works like GetNextIDInSeries but filters on NEXTIDPK with the given id, so callers that
        /// hold the row key can skip the name lookup. The out parameter is cleared before the try
        /// block, so every path leaves it assigned.
        /// </summary>
        public string GetNextIDInSeriesByID(
            string ObjectID,
            out string ObjectIDSeriesNumber)
        {
            string strErrorXml = null;
            OMInterface om_interface = null;
            StringBuilder strSearchXML = null;
            string strSearchOutputXML = null;
            ObjectIDSeriesNumber = null;

            try
            {
                strSearchXML = new StringBuilder(100);
                om_interface = new OMInterface(UserID, Language, TenantName);

                strSearchXML.Append(@"<SEARCH>
                                            <AUTHORIZATIONREQUIRED>FALSE</AUTHORIZATIONREQUIRED>
                                            <TARGETOBJECT>NEXTID</TARGETOBJECT>
                                            <TARGETOBJECTTYPE>ENTITY</TARGETOBJECTTYPE>
                                            <SESSIONINFO Language='" + this.Language + @"' TenantName='" + this.TenantName + @"' UserID='" + this.UserID + @"' SessionID='" + this.SessionID + @"'/>
                                            <TARGETENTITY>
                                                <PRIVILEGENAME>READ</PRIVILEGENAME>
                                                <SELECTLIST>
                                                    <EXPRESSION>
                                                        <FIELDNAME>OBJECTIDSERIESNAME</FIELDNAME>
                                                        <ALIAS>OBJECTIDSERIESNAME</ALIAS>
                                                    </EXPRESSION>
                                                    <EXPRESSION>
                                                        <FIELDNAME>PREFIX</FIELDNAME>
                                                        <ALIAS>PREFIX</ALIAS>
                                                    </EXPRESSION>
                                                    <EXPRESSION>
                                                        <FIELDNAME>INITIALVALUE</FIELDNAME>
                                                        <ALIAS>INITIALVALUE</ALIAS>
                                                    </EXPRESSION>
                                                    <EXPRESSION>
                                                        <FIELDNAME>INCREAMENTBY</FIELDNAME>
                                                        <ALIAS>INCREAMENTBY</ALIAS>
                                                    </EXPRESSION>
                                                    <EXPRESSION>
                                                        <FIELDNAME>NEXTID</FIELDNAME>
                                                        <ALIAS>NEXTID</ALIAS>
                                                    </EXPRESSION>
                                                    <EXPRESSION>
                                                        <FIELDNAME>MAXVALUE</FIELDNAME>
                                                        <ALIAS>MAXVALUE</ALIAS>
                                                    </EXPRESSION>
                                                    <EXPRESSION>
                                                        <FIELDNAME>MAXNOOFDIGITS</FIELDNAME>
                                                        <ALIAS>MAXNOOFDIGITS</ALIAS>
                                                    </EXPRESSION>
                                                    <EXPRESSION>
                                                        <FIELDNAME>RESETRULE</FIELDNAME>
                                                        <ALIAS>RESETRULE</ALIAS>
                                                    </EXPRESSION>
                                                    <EXPRESSION>
                                                        <FIELDNAME>DELIMITER</FIELDNAME>
                                                        <ALIAS>DELIMITER</ALIAS>
                                                    </EXPRESSION>
                                                </SELECTLIST>
                                                <FILTERLIST>
                                                    <FILTER>
                                                        <EXPRESSION>NEXTIDPK</EXPRESSION>
                                                        <OPERATOR>EQUALTO</OPERATOR>
                                                        <EXPRESSIONVALUE>" + System.Security.SecurityElement.Escape(ObjectID) + @"</EXPRESSIONVALUE>
                                                        <ISCASESENSITIVE>False</ISCASESENSITIVE>
                                                        <FILTERID>1</FILTERID>
                                                    </FILTER>
                                                </FILTERLIST>
                                            </TARGETENTITY>
                                        </SEARCH>");

                strErrorXml = om_interface.GetHierarchialData(strSearchXML.ToString(), ref strSearchOutputXML);

                if (String.IsNullOrEmpty(strErrorXml))
                {
                    strErrorXml = GenerateObjectSeriesNextID(strSearchOutputXML, out ObjectIDSeriesNumber);
                }
                else
                {
                    return strErrorXml;
                }
                return strErrorXml;
            }
            catch (Exception ex)
            {
                ExceptionTracing.TraceLog("Begin Exception in GetNextIDInSeriesByID", "InfrastructureEngine", TenantName, DateTime.Now);
                ExceptionTracing.TraceLog(ex.Message, "InfrastructureEngine", TenantName, DateTime.Now);
                ExceptionTracing.TraceLog("End Exception in GetNextIDInSeriesByID", "InfrastructureEngine", TenantName, DateTime.Now);

                return ALEngineError.PrepareExceptionXML(ex);
            }
        }



        /// <summary>
        /// Method which will be used for deleting object id series primary key.
        /// </summary>
        /// <param name="CommaSeparatedObjectSeriesIDs">Comma separated ids of the object id series</param>
        /// <returns>Error message</returns>
        public string DeleteObjectIDSeries(
            string CommaSeparatedObjectSeriesIDs)
        {

            // Deletes NEXTID rows for a comma-separated list of keys. It queues one ENTITY DELETE
            // per key, with ENTITYTYPENAME NEXTID, and runs them in a single Execute on a queue
            // built with true.
            OperationQueue OMQueueObj = null;
            Operation OperObj = null;
            OMInterface om_interface = null;
            string[] arr_currentObjectIDSeriesIDs = null;
            string operationInputXML = null;
            string strErrorXML = null;
            try
            {
                // Split keeps empty entries and does no trimming. Example: "12, 13" yields "12"
                // and " 13", and "" yields one empty id. A null argument throws
                // NullReferenceException, which the catch block turns into exception XML.
                arr_currentObjectIDSeriesIDs = CommaSeparatedObjectSeriesIDs.Split(',');

                if (arr_currentObjectIDSeriesIDs.Length <= 0)
                {
                    return null;
                }

                OMQueueObj = new OperationQueue(true);

                foreach (string strCurrentObjectIDSeriesId in arr_currentObjectIDSeriesIDs)
                {
                    OperObj = new Operation("ENTITY", "DELETE");
                    OperObj.AddParameter("ENTITYID", strCurrentObjectIDSeriesId);
                    OperObj.AddParameter("ENTITYTYPENAME", "NEXTID");
                    OMQueueObj.AddOperation(OperObj);
                }

                operationInputXML = OMQueueObj.Xml;

                om_interface = new OMInterface(UserID, Language, TenantName);
                // Execute receives the queue text for every delete at once. Any error is returned
                // as it stands.
                strErrorXML = om_interface.Execute(ref operationInputXML);

                if (!String.IsNullOrEmpty(strErrorXML))
                {
                    return strErrorXML;
                }
            }
            catch (Exception ex)
            {
                ExceptionTracing.TraceLog("Begin Exception in DeleteObjectIDSeries", "InfrastructureEngine", TenantName, DateTime.Now);
                ExceptionTracing.TraceLog(ex.Message, "InfrastructureEngine", TenantName, DateTime.Now);
                ExceptionTracing.TraceLog("End Exception in DeleteObjectIDSeries", "InfrastructureEngine", TenantName, DateTime.Now);

                return ALEngineError.PrepareExceptionXML(ex);
            }
            // Null or empty after a successful Execute.
            return strErrorXML;
        }

        /// <summary>
        /// This method registers the new user and the stamps in a notification msg stating that a new user has registered.
        /// </summary>
        /// <param name="str_InputXml">Input to the registration screen</param>
        /// <param name="b_AutoRegistrationEnabled">Current setting for the auto registration enabled and disabled</param>
        /// <returns>Error message</returns>
        public string RegisterUserAndStampNotification(
            string str_InputXml,
            bool b_AutoRegistrationEnabled)
        {
            // Registers the user, then sends notices. If registration fails, the service's error
            // code is mapped to one of the UGM codes. On success, a mail with a login link and the
            // password goes to the new user when auto registration is on, then the admin account
            // is looked up and sent a registration notice. The return value is that admin notice's
            // result, or the first error.
            string strErrorXML = null;
            string strErrorXMLTemp = null;
            string strUserId = null;
            string str_EmailId = null;
            string str_NewUserId = null;
            string str_FirstName = null;
            string str_LastName = null;
            string str_LoginLinkUrl = null;
            string str_NewUserLoginName = null;
            StringBuilder strbuiler_UserRegInputXml = null;
            StringBuilder strbuilder_LinkInputXml = null;
            StringBuilder strbuilder_LinkUrl = null;
            StringBuilder strbuilder_NewUserSearchInputXml = null;
            OMInterface om_interface = null;
            XPathDocument xpDoc_UserInputXml = null;
            XPathDocument xpDoc_UserSearchOutput = null;
            XPathDocument xpDoc_RegError = null;
            XPathNavigator xpNav_UserInputXml = null;
            XPathNavigator xpNav_UserOutput = null;
            XPathNavigator xpNav_RegError = null;
            XPathNavigator xpNav_RegErrorChild = null;
            ALEngineError error = null;

            try
            {
                // Created before any work so that both the failure branch and the catch block can
                // add entries to it.
                error = new ALEngineError();

                //Registers the new user.
                strErrorXML = RegisterUser(str_InputXml);

                //If an error occurs while registering the user then just return the error from here.
                //We wont stamp the notification message in that case.
                if (!String.IsNullOrEmpty(strErrorXML))
                {
                    /// parses the error message to find out the error that occured while registering the user and
                    /// raises a proper error code depending upon the type of the message.

                    xpDoc_RegError = new XPathDocument(new StringReader(strErrorXML));
                    xpNav_RegError = xpDoc_RegError.CreateNavigator();
                    // The error code is looked for in two shapes, nested in ERRORCOLLECTION or as
                    // a bare ERROR element. If neither matches, the generic registration-failed
                    // code is used.
                    xpNav_RegErrorChild = xpNav_RegError.SelectSingleNode("ERRORCOLLECTION/ERROR/ERRORCODE");
                    if (xpNav_RegErrorChild == null)
                    {
                        xpNav_RegErrorChild = xpNav_RegError.SelectSingleNode("ERROR/ERRORCODE");
                    }

                    if (xpNav_RegErrorChild != null)
                    {
                        // ToUpper makes the match case-insensitive. Example: "user_already_exists"
                        // maps to UGM_LOGINNAMEALREADYINUSE_SHARED, and any code not listed falls
                        // to UGM_USERREGISTRATIONFAILED_SHARED.
                        switch (xpNav_RegErrorChild.Value.ToUpper())
                        {
                            case "USER_REGISTRATION_FAILED":
                                strErrorXMLTemp = InfrastructureEngineErrorCodes.UGM_USERREGISTRATIONFAILED_SHARED.ToString();
                                break;
                            case "USER_ALREADY_EXISTS":
                                strErrorXMLTemp = InfrastructureEngineErrorCodes.UGM_LOGINNAMEALREADYINUSE_SHARED.ToString();
                                break;
                            case "USER_READ_FAILED":
                                strErrorXMLTemp = InfrastructureEngineErrorCodes.UGM_GETUSERDETAILSFAILED_SHARED.ToString();
                                break;
                            default:
                                strErrorXMLTemp = InfrastructureEngineErrorCodes.UGM_USERREGISTRATIONFAILED_SHARED.ToString();
                                break;
                        }
                    }
                    else
                    {
                        strErrorXMLTemp = InfrastructureEngineErrorCodes.UGM_USERREGISTRATIONFAILED_SHARED.ToString();
                    }

                    // The service's original error XML goes in as the inner detail, so callers see
                    // both the mapped code and the raw cause.
                    error.AppendError(strErrorXMLTemp, this.GetType().ToString(), "RegisterUserAndStampNotification", null, strErrorXML);
                    strErrorXML = error.ErrorCollectionXML;

                    return strErrorXML;
                }
                else
                {
                    /// If the user is registered, then stamp a notification to the new user
                    /// depending whether the the registration is an auto approval or manual approval.
                    
                    xpDoc_UserInputXml = new XPathDocument(new StringReader(str_InputXml));
                    // The input must hold INPUTXML/OPERATION/PARAM/USER with USERID and LOGINNAME
                    // children. A missing element throws into the catch block, which reports
                    // UGM_USERREGISTRATIONFAILED_SHARED even though RegisterUser has already
                    // succeeded.
                    xpNav_UserInputXml = xpDoc_UserInputXml.CreateNavigator().SelectSingleNode("INPUTXML/OPERATION/PARAM/USER");
                    str_NewUserId = xpNav_UserInputXml.SelectSingleNode("USERID").Value;
                    // InnerXml keeps entity escapes such as &amp; in the login name, so the text
                    // can be placed inside the MESSAGE attribute that follows.
                    str_NewUserLoginName = xpNav_UserInputXml.SelectSingleNode("LOGINNAME").InnerXml;


                    strbuiler_UserRegInputXml = new StringBuilder(200);
                    strbuilder_LinkInputXml = new StringBuilder(500);
                    strbuilder_LinkUrl = new StringBuilder(500);

                    // Builds the base login URL from protocol, internet address, tenant and
                    // language. Example: tenant "T1" and language "English" add
                    // "/T1/Default.aspx?TenantName=T1&Language=English&Mode=EMAIL".
                    strbuilder_LinkUrl.Append(ALCommon.GetCommunicationProtocol());
                    strbuilder_LinkUrl.Append(ALCommon.GetInternetAddress());
                    strbuilder_LinkUrl.AppendFormat(@"/{0}/Default.aspx?TenantName={0}&Language={1}&Mode=EMAIL", TenantName, Language);
                    // A saved copy of the base URL, used later to reset the builder before the
                    // admin link is built.
                    str_LoginLinkUrl = strbuilder_LinkUrl.ToString();

                    if (b_AutoRegistrationEnabled)
                    {
                        strbuiler_UserRegInputXml.AppendFormat("<SUBJECT TenantName=\"{0}\">{0}</SUBJECT>"
                                                                , TenantName);

                        // The stored password is decrypted with Encryption.Decrypt and passed
                        // through TrimAndReplaceSpecialChars before it is placed in the Password
                        // attribute of the new user's message.
                        strbuilder_LinkInputXml.AppendFormat("<MESSAGE TenantName=\"{0}\" UserName=\"{1}\" Password=\"{2}\"></MESSAGE>"
                                                   , TenantName
                                                   , str_NewUserLoginName
                                                   , ALCommon.TrimAndReplaceSpecialChars(Encryption.Decrypt(xpNav_UserInputXml.SelectSingleNode("PASSWORD").Value)));

                        // Only the new user's link carries their UserID and UserName. These
                        // parameters are removed again before the admin link is built.
                        strbuilder_LinkUrl.AppendFormat("&UserID={0}&UserName={1}", str_NewUserId, str_NewUserLoginName);

                        // Send notifcation that new user has registered
                        strErrorXML = StampNotification("6301", strbuilder_LinkInputXml.ToString(),
                                                        strbuiler_UserRegInputXml.ToString(), "LOGINLINK", strbuilder_LinkUrl.ToString(), PriorityType.Normal,
                                                        null, str_NewUserId, false, false);
                        // If this notice fails, the method returns at once and the admin is never
                        // notified.
                        if (!String.IsNullOrEmpty(strErrorXML))
                        {
                            return strErrorXML;
                        }

                        // Did this so that the url is not messed up while sending email
                        strbuilder_LinkUrl = strbuilder_LinkUrl.Remove(0, strbuilder_LinkUrl.Length);
                        // Resets the link to the saved base URL. Without this, the admin link
                        // would carry the new user's UserID and UserName ahead of its own
                        // parameters.
                        strbuilder_LinkUrl.Append(str_LoginLinkUrl);
                    }

                    /// Stamp a notification to the Admin user saying that a new User has registered with the system.
                    /// and we have to approve the user in the User Group Management Console.
                    strbuilder_NewUserSearchInputXml = new StringBuilder(500);
                    // Finds the account whose LOGINNAME is "admin", ignoring case, and reads its
                    // USERID and EMAILID. Unlike the other searches in this class, this one sends
                    // no SESSIONINFO and no AUTHORIZATIONREQUIRED element.
                    strbuilder_NewUserSearchInputXml.Append(@"<SEARCH>
                                                <TARGETOBJECT>USER</TARGETOBJECT>
                                                <TARGETOBJECTTYPE>ENTITY</TARGETOBJECTTYPE>
                                                <TARGETENTITY>
                                                    <FILTERLIST>
                                                        <FILTER>
                                                            <EXPRESSION>LOGINNAME</EXPRESSION>
                                                            <OPERATOR>EQUALTO</OPERATOR>
                                                            <EXPRESSIONVALUE>admin</EXPRESSIONVALUE>
                                                            <ISCASESENSITIVE>False</ISCASESENSITIVE>
                                                        </FILTER>
                                                    </FILTERLIST>
                                                    <SELECTLIST>
                                                        <EXPRESSION>
                                                            <FIELDNAME>USERID</FIELDNAME>
                                                            <ALIAS>USERID</ALIAS>
                                                        </EXPRESSION>
                                                        <EXPRESSION>
                                                            <FIELDNAME>EMAILID</FIELDNAME>
                                                            <ALIAS>EMAILID</ALIAS>
                                                        </EXPRESSION>
                                                    </SELECTLIST>
                                                </TARGETENTITY>
                                            </SEARCH>");
                    om_interface = new OMInterface(UserID, Language, TenantName);
                    // strUserId first receives the whole search result XML. It is overwritten with
                    // the admin's USERID a few lines below.
                    strErrorXML = om_interface.GetHierarchialData(strbuilder_NewUserSearchInputXml.ToString(), ref strUserId);
                    if (!String.IsNullOrEmpty(strErrorXML))
                    {
                        error.AppendError(InfrastructureEngineErrorCodes.UGM_GETUSERDETAILSFAILED_SHARED.ToString(), this.GetType().ToString(), "RegisterUserAndStampNotification", null, strErrorXML);
                        strErrorXML = error.ErrorCollectionXML;

                        return strErrorXML;
                    }

                    xpDoc_UserSearchOutput = new XPathDocument(new StringReader(strUserId));
                    // When no admin row comes back, the navigator is null and the next line throws
                    // into the catch block.
                    xpNav_UserOutput = xpDoc_UserSearchOutput.CreateNavigator().SelectSingleNode("USERCOLLECTION/USER");
                    str_EmailId = xpNav_UserOutput.SelectSingleNode("EMAILID").Value;
                    strUserId = xpNav_UserOutput.SelectSingleNode("USERID").Value;

                    //Remove the previous information in the string builder so that it cannot be used again.
                    if (strbuiler_UserRegInputXml.Length > 0)
                        strbuiler_UserRegInputXml = strbuiler_UserRegInputXml.Remove(0, strbuiler_UserRegInputXml.Length);

                    if (strbuilder_LinkInputXml.Length > 0)
                        strbuilder_LinkInputXml = strbuilder_LinkInputXml.Remove(0, strbuilder_LinkInputXml.Length);

                    // The names are read with Value and cleaned by TrimAndReplaceSpecialChars.
                    // EMAILID, below, is taken with InnerXml and not cleaned.
                    str_FirstName = ALCommon.TrimAndReplaceSpecialChars(xpNav_UserInputXml.SelectSingleNode("FIRSTNAME").Value);
                    str_LastName = ALCommon.TrimAndReplaceSpecialChars(xpNav_UserInputXml.SelectSingleNode("LASTNAME").Value);
                    str_NewUserLoginName = ALCommon.TrimAndReplaceSpecialChars(xpNav_UserInputXml.SelectSingleNode("LOGINNAME").Value);

                    strbuiler_UserRegInputXml.AppendFormat("<SUBJECT TenantName=\"{0}\" FirstName=\"{1} \" LastName=\"{2}\" LoginName=\"{3}\">{0}</SUBJECT>"
                                                , TenantName
                                                , str_FirstName
                                                , str_LastName
                                                , str_NewUserLoginName);

                    strbuilder_LinkInputXml.AppendFormat(@"<MESSAGE TenantName=""{0}"" FirstName=""{1}"" LastName=""{2}"" LoginName=""{3}"" EmailAddress=""{4}"" 
                                                TelephoneNo=""{5}"" ClientCompanyName=""{6}"" ReferredBy=""{7}"" PurposeOfRegistration=""{8}"" Country=""{9}"">"
                                                , TenantName
                                                , str_FirstName
                                                , str_LastName
                                                , str_NewUserLoginName
                                                , xpNav_UserInputXml.SelectSingleNode("EMAILID").InnerXml
                                                , ALCommon.TrimAndReplaceSpecialChars(xpNav_UserInputXml.SelectSingleNode("PHONENUMBER").Value)
                                                , ALCommon.TrimAndReplaceSpecialChars(xpNav_UserInputXml.SelectSingleNode("COMPANY").Value)
                                                , ALCommon.TrimAndReplaceSpecialChars(xpNav_UserInputXml.SelectSingleNode("USER_REGISTRATIONINFORMATION/USERREGISTRATIONINFO/REFERREDBY").Value)
                                                , ALCommon.TrimAndReplaceSpecialChars(xpNav_UserInputXml.SelectSingleNode("USER_REGISTRATIONINFORMATION/USERREGISTRATIONINFO/PURPOSEOFREGISTRATION").Value)
                                                , ALCommon.TrimAndReplaceSpecialChars(xpNav_UserInputXml.SelectSingleNode("COUNTRY").Value));
                    strbuilder_LinkInputXml.Append("</MESSAGE>");

                    // Example: admin USERID "5" appends
                    // "&UserID=5&UserName=admin&SolutionPage=Administration/ASPX/DefaultScene_User_Registration.aspx"
                    // to the base URL.
                    strbuilder_LinkUrl.AppendFormat("&UserID={0}&UserName=admin&SolutionPage=Administration/ASPX/DefaultScene_User_Registration.aspx"
                                                   , strUserId);
                    // This stamp's result is what the method returns on the success path.
                    strErrorXML = StampNotification("6302", strbuilder_LinkInputXml.ToString(), strbuiler_UserRegInputXml.ToString(), "USERREGISTRATION", strbuilder_LinkUrl.ToString(), PriorityType.Normal,
                                                    null, strUserId, false, false);

                    //Release all the objects used in this method.
                    if (strbuilder_LinkInputXml != null)
                    {
                        strbuilder_LinkInputXml = strbuilder_LinkInputXml.Remove(0, strbuilder_LinkInputXml.Length);
                        strbuilder_LinkInputXml = null;
                    }
                    if (strbuiler_UserRegInputXml != null)
                    {
                        strbuiler_UserRegInputXml = strbuiler_UserRegInputXml.Remove(0, strbuiler_UserRegInputXml.Length);
                        strbuiler_UserRegInputXml = null;
                    }
                    if (strbuilder_NewUserSearchInputXml != null)
                    {
                        strbuilder_NewUserSearchInputXml = strbuilder_NewUserSearchInputXml.Remove(0, strbuilder_NewUserSearchInputXml.Length);
                        strbuilder_NewUserSearchInputXml = null;
                    }
                    if (strbuilder_LinkUrl != null)
                    {
                        strbuilder_LinkUrl = strbuilder_LinkUrl.Remove(0, strbuilder_LinkUrl.Length);
                        strbuilder_LinkUrl = null;
                    }
                }
            }
            catch (Exception ex)
            {
                ExceptionTracing.TraceLog("Begin Exception in RegisterUserAndStampNotification", "InfrastructureEngine", TenantName, DateTime.Now);
                ExceptionTracing.TraceLog(ex.Message, "InfrastructureEngine", TenantName, DateTime.Now);
                ExceptionTracing.TraceLog("End Exception in RegisterUserAndStampNotification", "InfrastructureEngine", TenantName, DateTime.Now);


                strErrorXML = ALEngineError.PrepareExceptionXML(ex);
                // The exception is attached to a UGM_USERREGISTRATIONFAILED_SHARED entry, and that
                // collection XML replaces the exception XML built just before.
                error.AppendError(InfrastructureEngineErrorCodes.UGM_USERREGISTRATIONFAILED_SHARED.ToString(), this.GetType().ToString(), "RegisterUserAndStampNotification", ex, null);
                strErrorXML = error.ErrorCollectionXML;

                return strErrorXML;
            }
            return strErrorXML;
        }

        /// <summary>
        /// This method is used for stamping a notification without attachment
        /// </summary>
        /// <param name="strNotificationTypeId">Id of the notification to be stamped</param>
        /// <param name="strMessage">Message to be seen by the recipient</param>
        /// <param name="strSubject">Subject of the message</param>
        /// <param name="strLinkName">Link to be seen</param>
        /// <param name="strLinkUrl">Url of the link to be seen</param>
        /// <param name="emailPriorityType">Priority set to the notification while stamping</param>
        /// <param name="strSenderId">Sender of the notification</param>
        /// <param name="strRecipientId">Recipient of the notification</param>
        /// <param name="bReadReceipt">Read receipt for notification</param>
        /// <param name="bIsGroupRecipient">Is the recipient a group</param>
        /// <returns>Error message</returns>
        private string StampNotification(string strNotificationTypeId, string strMessage, string strSubject, string strLinkName, string strLinkUrl, PriorityType emailPriorityType, string strSenderId, string strRecipientId, bool bReadReceipt, bool bIsGroupRecipient)
        {
            // Sends one e-mail notification. The order is: Init with type and sender, add an
            // e-mail channel with a single TO recipient, add message, subject and optional link,
            // then build the notification XML and stamp it through NotificationEngine. Failures at
            // either the build or the stamp step are wrapped in
            // UGM_STAMPNOTIFICATIONFAILED_SHARED. The result is null on success.
            NotificationHelper objNotificationHelper = null;
            EmailChannel objEmailChannel = null;
            Welbeza.Services.Engines.NotificationEngine.NotificationEngine objNotificationEngine = null;
            string strErrorXML = null;
            string str_NotificationXml = null;
            ALEngineError error = null;

            try
            {
                objNotificationHelper = new NotificationHelper(UserID, Language, TenantName);
                objEmailChannel = new EmailChannel(emailPriorityType, bReadReceipt);
                error = new ALEngineError();

                objNotificationHelper.Init(strNotificationTypeId, strSenderId);
                objEmailChannel.AddRecipient("TO", strRecipientId, bIsGroupRecipient);
                objNotificationHelper.AddChannel(objEmailChannel);
                objNotificationHelper.AddMessage(strMessage);
                objNotificationHelper.AddSubject(strSubject);

                // The link is added only when both the name and the URL are non-empty. sendMail
                // passes null for both, so its mails carry no link.
                if (!String.IsNullOrEmpty(strLinkName) && !String.IsNullOrEmpty(strLinkUrl))
                {
                    // Convert & so that when splitting the input parameters the url is checked as is
                    if (strLinkUrl.Contains("&"))
                    {
                        // Example: "...?TenantName=T1&Language=English" becomes
                        // "...?TenantName=T1%26Language=English".
                        strLinkUrl = strLinkUrl.Replace("&", "%26");
                    }
                    objNotificationHelper.AddLink(strLinkName, strLinkUrl);

                }
                // GetNotificationXML fills str_NotificationXml through its ref argument. Stamping
                // runs only when that build step reports no error.
                strErrorXML = objNotificationHelper.GetNotificationXML(ref str_NotificationXml);

                if (!String.IsNullOrEmpty(strErrorXML))
                {
                    error.AppendError(InfrastructureEngineErrorCodes.UGM_STAMPNOTIFICATIONFAILED_SHARED.ToString(), this.GetType().ToString(), "StampNotification", null, strErrorXML);
                    strErrorXML = error.ErrorCollectionXML;
                    return strErrorXML;
                }
                objNotificationEngine = new Welbeza.Services.Engines.NotificationEngine.NotificationEngine(UserID, Language, TenantName);
                strErrorXML = objNotificationEngine.StampNotification(str_NotificationXml);

                if (!String.IsNullOrEmpty(strErrorXML))
                {
                    error.AppendError(InfrastructureEngineErrorCodes.UGM_STAMPNOTIFICATIONFAILED_SHARED.ToString(), this.GetType().ToString(), "StampNotification", null, strErrorXML);
                    strErrorXML = error.ErrorCollectionXML;
                }
            }
            catch (Exception ex)
            {
                ExceptionTracing.TraceLog("Begin Exception in StampNotification", "InfrastructureEngine", TenantName, DateTime.Now);
                ExceptionTracing.TraceLog(ex.Message, "InfrastructureEngine", TenantName, DateTime.Now);
                ExceptionTracing.TraceLog("End Exception in StampNotification", "InfrastructureEngine", TenantName, DateTime.Now);

                strErrorXML = ALEngineError.PrepareExceptionXML(ex);
                error.AppendError(InfrastructureEngineErrorCodes.UGM_STAMPNOTIFICATIONFAILED_SHARED.ToString(), this.GetType().ToString(), "StampNotification", ex, null);
                strErrorXML = error.ErrorCollectionXML;
            }
            return strErrorXML;
        }

  
        /// <summary>
        /// Queues one CREATEDATA operation per child element of the creation collection, then one
        /// UPDATEDATA per child of the update collection. All of them go into a single queue built
        /// with TransactionRequired, and one Execute runs them, creates before updates. When both
        /// inputs are empty, the empty queue is still executed.
        /// </summary>
        public string CreateUpdateEntityInstances(
            string EntityCollectionXMLForCreation,
            string EntityCollectionXMLForUpdation,
            bool TransactionRequired)
        {
            ALEngineError errorObject = null;
            string errorXml = null;
            string result = null;
            OperationQueue operationsQueue = null;
            Operation operation = null;
            OMInterface om_interface = null;
            string inputXml = null;

            try
            {
                System.Xml.XmlDocument xmlDoc = new System.Xml.XmlDocument();
                // With XmlResolver set to null, LoadXml does not fetch external DTDs or entities
                // named in the input.
                xmlDoc.XmlResolver = null;
                operationsQueue = new OperationQueue(TransactionRequired);

                if (!String.IsNullOrEmpty(EntityCollectionXMLForCreation))
                {
                    xmlDoc.LoadXml(EntityCollectionXMLForCreation);

                    // "*" selects only element children of the root, skipping text and comments.
                    // Example: <X><A/><B/></X> queues two operations. Each child's OuterXml is
                    // copied before the same document is reloaded for the updates.
                    System.Xml.XmlNodeList childNodes = xmlDoc.DocumentElement.SelectNodes("*");
                    foreach (System.Xml.XmlNode childNode in childNodes)
                    {
                        operation = new Operation("ENTITY", "CREATEDATA");
                        operation.AddParameter("INPUTXML", childNode.OuterXml);
                        operationsQueue.AddOperation(operation);
                    }
                }

                if (!String.IsNullOrEmpty(EntityCollectionXMLForUpdation))
                {
                    xmlDoc.LoadXml(EntityCollectionXMLForUpdation);

                    System.Xml.XmlNodeList childNodes = xmlDoc.DocumentElement.SelectNodes("*");
                    foreach (System.Xml.XmlNode childNode in childNodes)
                    {
                        operation = new Operation("ENTITY", "UPDATEDATA");
                        operation.AddParameter("INPUTXML", childNode.OuterXml);
                        operationsQueue.AddOperation(operation);
                    }
                }

                inputXml = operationsQueue.Xml;
                om_interface = new OMInterface(UserID, Language, TenantName);
                result = om_interface.Execute(ref inputXml);

                // Any non-null result, even an empty string, is treated as a failure here and
                // wrapped in the update-failed error.
                if (result != null)
                {
                    errorObject = new ALEngineError();
                    errorObject.AppendError("INFRASTRUCTUREENGINE_UPDATEENTITYINSTANCE_ENETITYUPDATIONFAILED", this.GetType().ToString(), "CreateUpdateEntityInstances", null, result);
                    errorXml = errorObject.ErrorCollectionXML;

                    return errorXml;
                }
            }
            catch (Exception ex)
            {
                // The exception XML is written to the tenant log first. It is then replaced by a
                // collection entry that carries the exception object.
                errorXml = ALEngineError.PrepareExceptionXML(ex);
                ExceptionTracing.LogError(TenantName, errorXml);

                errorObject = new ALEngineError();
                errorObject.AppendError("INFRASTRUCTUREENGINE_UPDATEENTITYINSTANCE_ENETITYUPDATIONFAILED", this.GetType().ToString(), "CreateUpdateEntityInstances", ex, null);
                errorXml = errorObject.ErrorCollectionXML;

                return errorXml;
            }
            return null;
        }

        /// <summary>
        /// Sends the input unchanged as a single BATCHUPDATE operation. ObjectType is passed as the
        /// operation's first argument, where the other methods pass "ENTITY" or "FACET".
        /// </summary>
        public string BatchUpdateEntityFacetInstances(
            string BatchUpdateEntityFacetInputXML,
            string ObjectType,
            bool TransactionRequired)
        {
            ALEngineError errorObject = null;
            string errorXml = null;
            string result = null;
            OperationQueue operationsQueue = null;
            Operation operation = null;
            OMInterface om_interface = null;
            try
            {
                operationsQueue = new OperationQueue(TransactionRequired);
                operation = new Operation(ObjectType, "BATCHUPDATE");
                operation.AddParameter("INPUTXML", BatchUpdateEntityFacetInputXML);
                operationsQueue.AddOperation(operation);
                string inputXml = operationsQueue.Xml;
                om_interface = new OMInterface(UserID, Language, TenantName);
                result = om_interface.Execute(ref inputXml);

                if (result != null)
                {
                    errorObject = new ALEngineError();
                    errorObject.AppendError("INFRASTRUCTUREENGINE_UPDATEENTITYINSTANCE_ENETITYUPDATIONFAILED", this.GetType().ToString(), "BatchUpdateEntityFacetInstances", null, result);
                    errorXml = errorObject.ErrorCollectionXML;
                    return errorXml;
                }
            }
            catch (Exception ex)
            {
                errorXml = ALEngineError.PrepareExceptionXML(ex);
                ExceptionTracing.LogError(TenantName, errorXml);

                errorObject = new ALEngineError();
                errorObject.AppendError("INFRASTRUCTUREENGINE_UPDATEENTITYINSTANCE_ENETITYUPDATIONFAILED", this.GetType().ToString(), "BatchUpdateEntityFacetInstances", ex, null);
                errorXml = errorObject.ErrorCollectionXML;
                return errorXml;
            }
            return null;
        }

        /// <summary>
        /// Runs one CREATEDATA operation on a queue built with false. InputXML first becomes the
        /// queue text and is then overwritten with whatever Execute returns through its ref
        /// argument, so afterwards the caller's variable holds that text and not the original
        /// input.
        /// </summary>
        public string CreateEntityInstance(
            ref string InputXML)
        {
            ALEngineError errorObject = null;
            string result = null;
            string errorXml = null;
            OperationQueue operationsQueue = null;
            Operation operation = null;
            OMInterface om_interface = null;
            try
            {
                operationsQueue = new OperationQueue(false);
                operation = new Operation("ENTITY", "CREATEDATA");
                operation.AddParameter("INPUTXML", InputXML);
                operationsQueue.AddOperation(operation);
                InputXML = operationsQueue.Xml;
                om_interface = new OMInterface(UserID, Language, TenantName);
                result = om_interface.Execute(ref InputXML);
                // Only a null result counts as success; any other value is wrapped as
                // ENETITYCREATIONFAILED.
                if (result != null)
                {
                    errorObject = new ALEngineError();
                    errorObject.AppendError("INFRASTRUCTUREENGINE_CREATEENTITYINSTANCE_ENETITYCREATIONFAILED", this.GetType().ToString(), "CreateEntityInstance", null, result);
                    errorXml = errorObject.ErrorCollectionXML;
                    return errorXml;
                }
            }
            catch (Exception ex)
            {
                errorXml = ALEngineError.PrepareExceptionXML(ex);
                ExceptionTracing.LogError(TenantName, errorXml);

                errorObject = new ALEngineError();
                errorObject.AppendError("INFRASTRUCTUREENGINE_CREATEENTITYINSTANCE_ENETITYCREATIONFAILED", this.GetType().ToString(), "CreateEntityInstance", ex, null);
                errorXml = errorObject.ErrorCollectionXML;
                return errorXml;
            }
            return null;
        }

        /// <summary>
        /// Mirrors CreateEntityInstance with UPDATEDATA. InputXML is replaced in the same two
        /// steps, ending with Execute's ref output.
        /// </summary>
        public string UpdateEntityInstance(
            ref string InputXML)
        {
            ALEngineError errorObject = null;
            string result = null;
            string errorXml = null;
            OperationQueue operationsQueue = null;
            Operation operation = null;
            OMInterface om_interface = null;
            try
            {
                operationsQueue = new OperationQueue(false);
                operation = new Operation("ENTITY", "UPDATEDATA");
                operation.AddParameter("INPUTXML", InputXML);
                operationsQueue.AddOperation(operation);
                InputXML = operationsQueue.Xml;
                om_interface = new OMInterface(UserID, Language, TenantName);
                result = om_interface.Execute(ref InputXML);
                if (result != null)
                {
                    errorObject = new ALEngineError();
                    errorObject.AppendError("INFRASTRUCTUREENGINE_UPDATEENTITYINSTANCE_ENETITYUPDATIONFAILED", this.GetType().ToString(), "UpdateEntityInstance", null, result);
                    errorXml = errorObject.ErrorCollectionXML;
                    return errorXml;
                }
            }
            catch (Exception ex)
            {
                errorXml = ALEngineError.PrepareExceptionXML(ex);
                ExceptionTracing.LogError(TenantName, errorXml);

                errorObject = new ALEngineError();
                errorObject.AppendError("INFRASTRUCTUREENGINE_UPDATEENTITYINSTANCE_ENETITYUPDATIONFAILED", this.GetType().ToString(), "UpdateEntityInstance", ex, null);
                errorXml = errorObject.ErrorCollectionXML;
                return errorXml;
            }
            return null;
        }

        /// <summary>
        /// Deletes one entity instance by id. The entity name is upper-cased before it is queued,
        /// so callers may pass any case; a null name throws into the catch block. Here the variable
        /// named result holds the queue text.
        /// </summary>
        public string DeleteEntityInstance(
            string EntityName,
            string EntityInstanceID)
        {
            ALEngineError errorObject = null;
            string result = null;
            string errorXml = null;
            string deleteErrorXml = null;
            OperationQueue operationsQueue = null;
            Operation operation = null;
            OMInterface om_interface = null;

            try
            {
                operationsQueue = new OperationQueue(false);
                operation = new Operation("ENTITY", "DELETE");
                operation.AddParameter("ENTITYID", EntityInstanceID);
                om_interface = new OMInterface(UserID, Language, TenantName);
                operation.AddParameter("ENTITYTYPENAME", EntityName.ToUpper());
                operationsQueue.AddOperation(operation);
                result = operationsQueue.Xml;
                deleteErrorXml = om_interface.Execute(ref result);

                if (deleteErrorXml != null)
                {
                    errorObject = new ALEngineError();
                    errorObject.AppendError("INFRASTRUCTUREENGINE_DELETEENTITYINSTANCE_ENETITYDELETIONFAILED", this.GetType().ToString(), "DeleteEntityInstance", null, deleteErrorXml);
                    errorXml = errorObject.ErrorCollectionXML;
                    return errorXml;
                }
            }
            catch (Exception ex)
            {
                errorXml = ALEngineError.PrepareExceptionXML(ex);
                ExceptionTracing.LogError(TenantName, errorXml);

                errorObject = new ALEngineError();
                errorObject.AppendError("INFRASTRUCTUREENGINE_DELETEENTITYINSTANCE_ENETITYDELETIONFAILED", this.GetType().ToString(), "DeleteEntityInstance", ex, null);
                errorXml = errorObject.ErrorCollectionXML;
                return errorXml;
            }
            return null;
        }

        /// <summary>
        /// Reads FACETCOLLECTION/FACET elements and queues one FACET DELETE per element, using its
        /// FacetInstanceID and FacetName attributes. All deletes run in one Execute. With no FACET
        /// elements nothing is executed and null is returned.
        /// </summary>
        public string DeleteFacetInstances(
            string FacetCollectionXml)
        {
            ALEngineError errorObject = null;
            string result = null;
            string errorXml = null;
            string deleteErrorXml = null;
            OperationQueue operationsQueue = null;
            Operation operation = null;
            OMInterface om_interface = null;

            XPathDocument xDoc = null;
            XPathNavigator xNav = null;
            XPathNodeIterator xNavItr_Facets = null;

            string strFacetName = null;
            string strFacetInstanceID = null;

            try
            {
                xDoc = new XPathDocument(new StringReader(FacetCollectionXml));
                xNav = xDoc.CreateNavigator();

                xNavItr_Facets = xNav.Select("FACETCOLLECTION/FACET");

                om_interface = new OMInterface(UserID, Language, TenantName);
                operationsQueue = new OperationQueue(false);

                if (xNavItr_Facets.Count > 0)
                {
                    foreach (XPathNavigator strCurrentFacet in xNavItr_Facets)
                    {
                        // XPathNavigator.GetAttribute returns an empty string for a missing
                        // attribute, so a FACET element without FacetName queues an empty type
                        // name and does not throw.
                        strFacetInstanceID = strCurrentFacet.GetAttribute("FacetInstanceID", "");
                        strFacetName = strCurrentFacet.GetAttribute("FacetName", "");

                        operation = new Operation("FACET", "DELETE");
                        operation.AddParameter("FACETID", strFacetInstanceID);
                        operation.AddParameter("FACETTYPENAME", strFacetName.ToUpper());
                        operationsQueue.AddOperation(operation);
                    }

                    result = operationsQueue.Xml;
                    deleteErrorXml = om_interface.Execute(ref result);

                    if (deleteErrorXml != null)
                    {
                        errorObject = new ALEngineError();
                        errorObject.AppendError("INFRASTRUCTUREENGINE_DELETEFACETINSTANCES_FACETDELETIONFAILED", this.GetType().ToString(), "DeleteFacetInstances", null, deleteErrorXml);
                        errorXml = errorObject.ErrorCollectionXML;
                        return errorXml;
                    }
                }
            }
            catch (Exception ex)
            {
                errorXml = ALEngineError.PrepareExceptionXML(ex);
                ExceptionTracing.LogError(TenantName, errorXml);

                errorObject = new ALEngineError();
                errorObject.AppendError("INFRASTRUCTUREENGINE_DELETEFACETINSTANCES_FACETDELETIONFAILED", this.GetType().ToString(), "DeleteFacetInstances", ex, null);
                errorXml = errorObject.ErrorCollectionXML;
                return errorXml;
            }
            return null;
        }

        /// <summary>
        /// Same shape as DeleteFacetInstances, for ENTITYCOLLECTION/ENTITY with EntityInstanceID
        /// and EntityName attributes. Each element becomes an ENTITY DELETE in one shared queue,
        /// and an empty collection executes nothing.
        /// </summary>
        public string DeleteEntityInstances(
            string EntityCollectionXml)
        {
            ALEngineError errorObject = null;
            string result = null;
            string errorXml = null;
            string deleteErrorXml = null;
            OperationQueue operationsQueue = null;
            Operation operation = null;
            OMInterface om_interface = null;

            XPathDocument xDoc = null;
            XPathNavigator xNav = null;
            XPathNodeIterator xNavItr_Entities = null;

            string strEntityName = null;
            string strEntityInstanceID = null;

            try
            {
                xDoc = new XPathDocument(new StringReader(EntityCollectionXml));
                xNav = xDoc.CreateNavigator();

                xNavItr_Entities = xNav.Select("ENTITYCOLLECTION/ENTITY");

                om_interface = new OMInterface(UserID, Language, TenantName);
                operationsQueue = new OperationQueue(false);

                if (xNavItr_Entities.Count > 0)
                {
                    foreach (XPathNavigator strCurrentEntity in xNavItr_Entities)
                    {
                        strEntityInstanceID = strCurrentEntity.GetAttribute("EntityInstanceID", "");
                        strEntityName = strCurrentEntity.GetAttribute("EntityName", "");

                        operation = new Operation("ENTITY", "DELETE");
                        operation.AddParameter("ENTITYID", strEntityInstanceID);
                        operation.AddParameter("ENTITYTYPENAME", strEntityName.ToUpper());
                        operationsQueue.AddOperation(operation);
                    }

                    result = operationsQueue.Xml;
                    deleteErrorXml = om_interface.Execute(ref result);

                    if (deleteErrorXml != null)
                    {
                        errorObject = new ALEngineError();
                        errorObject.AppendError("ERR_INFRASTRUCTUREENGINE_DELETEENTITYINSTANCE_ENETITYDELETIONFAILED", this.GetType().ToString(), "DeleteEntityInstance", null, deleteErrorXml);
                        errorXml = errorObject.ErrorCollectionXML;
                        return errorXml;
                    }
                }
            }
            catch (Exception ex)
            {
                errorXml = ALEngineError.PrepareExceptionXML(ex);
                ExceptionTracing.LogError(TenantName, errorXml);

                errorObject = new ALEngineError();
                errorObject.AppendError("ERR_INFRASTRUCTUREENGINE_DELETEENTITYINSTANCE_ENETITYDELETIONFAILED", this.GetType().ToString(), "DeleteEntityInstance", ex, null);
                errorXml = errorObject.ErrorCollectionXML;
                return errorXml;
            }
            return null;
        }

        /// <summary>
        /// Builds an import-template configuration and asks the MS Office processor service to make
        /// the Excel file. Working on the config as a string, it takes ENTITYNAME and
        /// ENTITYUNIQUEID, gets the processor folders, deletes any old file, and inserts the file
        /// path, the schemas and the network path. It then writes named-hierarchy files and the
        /// config into the local folder and passes the network path of the config to the service.
        /// The return value is the service's result or error XML.
        /// </summary>
        public string GenerateImportExcelTemplateForEntity(string EntityConfigXML, out string FileCollectionXML)
        {
            Welbeza.WebServices.ALMSOfficeProcessorWS.ALMSOfficeProcessorWS WebServiceMSOfficeProcessor;
            Welbeza.WebServices.ALTMSWS.ALServiceHeader WSHeader;
            ALTMSWS WebServiceTMS;
            string outputXML = null;

            string strEntityUniqueId;
            string strMSOfficeProcessorNetworkPath = null;
            string strMSOfficeProcessorLocalPath = null;
            string strCompleteEntityConfigFilePath;
            string strEntityConfigXMLForFacetSeriesTemplate = null;
            string strNodeToInsert = null;
            string strInputXMLPath = null;
            string strConfigDoc = null;
            string strConfigFilePath = null;
            string strEntityFileName;
            FacetSeries obj_FacetSeries;
            TMEngine tmsEngine;
            string strEntityTypeInfoSchema = null;
            string strAssociatedEntityTypeSchema = null;

            FileCollectionXML = null;

            try
            {
                if (String.IsNullOrEmpty(EntityConfigXML))
                {
                    ALEngineErrorObj.AppendError("ERR_INFRASTRUCTUREENGINE_ENTITY_CONFIG_XMLNOTNULL", this.GetType().ToString(), "GenerateImportExcelTemplateForFacetSeries", null, outputXML);
                    return ALEngineErrorObj.ErrorCollectionXML;
                }

                strEntityConfigXMLForFacetSeriesTemplate = EntityConfigXML;

                // GetInnerValue returns the text between the given start and end tags. The entity
                // name is used for both schema lookups below.
                string strEntityNameForTemplateAndSchema = ALCommon.GetInnerValue(ref strEntityConfigXMLForFacetSeriesTemplate, "<ENTITYNAME>", "</ENTITYNAME>");

                strEntityUniqueId = ALCommon.GetInnerValue(ref strEntityConfigXMLForFacetSeriesTemplate, "<ENTITYUNIQUEID>", "</ENTITYUNIQUEID>");

                if (String.IsNullOrEmpty(strEntityUniqueId))
                {
                    ALEngineErrorObj.AppendError("ERR_INFRASTRUCTUREENGINE_ImportEntity_UNIQUEIDNOTFOUND", this.GetType().ToString(), "GenerateImportExcelTemplateForEntity", null, outputXML);
                    return ALEngineErrorObj.ErrorCollectionXML;
                }

                obj_FacetSeries = new FacetSeries(UserID, Language, TenantName);
                // Both out paths are required. The local path is where files are written, and the
                // network path is what the processor service and the EXCELCOMPLETEFILEPATH element
                // receive.
                outputXML = obj_FacetSeries.getMSOfficeProcessorFolderPath(strEntityUniqueId, out strMSOfficeProcessorLocalPath, out strMSOfficeProcessorNetworkPath);

                if (String.IsNullOrEmpty(strMSOfficeProcessorLocalPath) || String.IsNullOrEmpty(strMSOfficeProcessorNetworkPath))
                {
                    ALEngineErrorObj.AppendError("ERR_FS_MSOFFICEPROCESSORPATHNOTGENERATE", this.GetType().ToString(), "GenerateImportExcelTemplateForEntity", null, outputXML);
                    return ALEngineErrorObj.ErrorCollectionXML;
                }

                // Path.GetFileName drops any directory part of EXCELFILENAME, so the file lands
                // directly in the network folder. Example: "C:\x\Book.xlsx" becomes "Book.xlsx".
                strEntityFileName = Path.GetFileName(ALCommon.GetInnerValue(ref strEntityConfigXMLForFacetSeriesTemplate, "<EXCELFILENAME>", "</EXCELFILENAME>"));
                strCompleteEntityConfigFilePath = strMSOfficeProcessorNetworkPath + @"\" + strEntityFileName;

                // An existing file with the same name is removed before the processor is called.
                if (File.Exists(strCompleteEntityConfigFilePath))
                    File.Delete(strCompleteEntityConfigFilePath);

                strNodeToInsert = "<EXCELCOMPLETEFILEPATH>" + strCompleteEntityConfigFilePath + "</EXCELCOMPLETEFILEPATH>";
                // Each InsertBefore places its text just before </ENTITYCONFIGFOREXCEL>, so
                // insertions appear in call order. The finished tail is EXCELCOMPLETEFILEPATH,
                // then SCHEMAXML holding ENTITYINFO and the associated schema, then
                // MSOFFICEPROCESSORNETWORKPATH.
                strEntityConfigXMLForFacetSeriesTemplate = ALCommon.InsertBefore(ref strEntityConfigXMLForFacetSeriesTemplate, "</ENTITYCONFIGFOREXCEL>", ref strNodeToInsert);

                string strObjFileName = String.Format("{0}_{1}_ENTITY_AND_ASSOCIATED_SCHEMA", TenantName, strEntityNameForTemplateAndSchema);

                tmsEngine = new TMEngine(UserID, Language, TenantName);
                // The entity's own type info is read before the SCHEMAXML opening is inserted, so
                // a failure here returns before the config holds a half-built element.
                outputXML = tmsEngine.GetTypeInfobyName(@"ENTITY", strEntityNameForTemplateAndSchema, ref strEntityTypeInfoSchema);

                if (!String.IsNullOrEmpty(outputXML))
                {
                    ALEngineErrorObj.AppendError("ERR_INFRASTRUCTUREENGINE_ASSOCIATEDSCHEMAREADFAILED", this.GetType().ToString(), "GenerateImportExcelTemplateForEntity", null, outputXML);
                    return ALEngineErrorObj.ErrorCollectionXML;
                }

                strNodeToInsert = "<SCHEMAXML><ENTITYINFO>";
                // The opening tags go in as a bare fragment. The string is not well-formed XML
                // until </ENTITYINFO> and </SCHEMAXML> are inserted after it.
                strEntityConfigXMLForFacetSeriesTemplate = ALCommon.InsertBefore(ref strEntityConfigXMLForFacetSeriesTemplate, "</ENTITYCONFIGFOREXCEL>", ref strNodeToInsert);

                strEntityConfigXMLForFacetSeriesTemplate = ALCommon.InsertBefore(ref strEntityConfigXMLForFacetSeriesTemplate, "</ENTITYCONFIGFOREXCEL>", ref strEntityTypeInfoSchema);

                strNodeToInsert = "</ENTITYINFO>";
                strEntityConfigXMLForFacetSeriesTemplate = ALCommon.InsertBefore(ref strEntityConfigXMLForFacetSeriesTemplate, "</ENTITYCONFIGFOREXCEL>", ref strNodeToInsert);

                // Reads the associated schemas for both directions with "DESCENDENT" as the
                // hierarchy argument. They are inserted after </ENTITYINFO> and before
                // </SCHEMAXML>.
                outputXML = tmsEngine.GetAssociatedSchemaByName("ENTITY", strEntityNameForTemplateAndSchema, "BOTH", "DESCENDENT", ref strAssociatedEntityTypeSchema);

                if (!String.IsNullOrEmpty(outputXML))
                {
                    ALEngineErrorObj.AppendError("ERR_INFRASTRUCTUREENGINE_ASSOCIATEDSCHEMAREADFAILED", this.GetType().ToString(), "GenerateImportExcelTemplateForEntity", null, outputXML);
                    return ALEngineErrorObj.ErrorCollectionXML;
                }

                strEntityConfigXMLForFacetSeriesTemplate = ALCommon.InsertBefore(ref strEntityConfigXMLForFacetSeriesTemplate, "</ENTITYCONFIGFOREXCEL>", ref strAssociatedEntityTypeSchema);
                strNodeToInsert = "</SCHEMAXML>";
                strEntityConfigXMLForFacetSeriesTemplate = ALCommon.InsertBefore(ref strEntityConfigXMLForFacetSeriesTemplate, "</ENTITYCONFIGFOREXCEL>", ref strNodeToInsert);
                string strObjSchemaXML = @"<SCHEMAXML>
                                    <ENTITYINFO>" + strEntityTypeInfoSchema + @"</ENTITYINFO>" + strAssociatedEntityTypeSchema + @"</SCHEMAXML>";
                strNodeToInsert = "<MSOFFICEPROCESSORNETWORKPATH>" + strMSOfficeProcessorNetworkPath + "</MSOFFICEPROCESSORNETWORKPATH>";
                strEntityConfigXMLForFacetSeriesTemplate = ALCommon.InsertBefore(ref strEntityConfigXMLForFacetSeriesTemplate, "</ENTITYCONFIGFOREXCEL>", ref strNodeToInsert);

                // The header carries UserID, Language, SessionID and TenantName to every ALTMSWS
                // call made through WebServiceTMS below.
                WSHeader = new Welbeza.WebServices.ALTMSWS.ALServiceHeader();
                WSHeader.UserID = UserID;
                WSHeader.Language = Language;
                WSHeader.SessionID = SessionID;
                WSHeader.TenantName = TenantName;

                WebServiceTMS = new ALTMSWS();
                WebServiceTMS.Url = ALCommon.GetWebServiceURL("ALTMSWS");
                WebServiceTMS.ALServiceHeaderValue = WSHeader;

                //This is to get the namedhierarchy data 

                XPathDocument xDoc_EntityConfigDoc = new XPathDocument(new StringReader(strEntityConfigXMLForFacetSeriesTemplate));

                XPathNavigator xNav_EntityConfigDoc = xDoc_EntityConfigDoc.CreateNavigator();
                XPathNodeIterator xpNodeIter_NamedHierarchyFields;

                // Selects the entity's own fields that have a NAMEDHIERARCHYID child. Each
                // hierarchy's values are written to {local path}\{id}_NHHierarchy.xml. Example: id
                // "17" gives "17_NHHierarchy.xml", and a repeated id overwrites the same file.
                xpNodeIter_NamedHierarchyFields = xNav_EntityConfigDoc.Select("ENTITYCONFIGFOREXCEL/SCHEMAXML/ENTITYINFO/TYPE/FIELDCOLLECTION/FIELD[NAMEDHIERARCHYID]");

                if (xpNodeIter_NamedHierarchyFields.Count > 0)
                {
                    while (xpNodeIter_NamedHierarchyFields.MoveNext())
                    {
                        string str_NamedHierarchyId = xpNodeIter_NamedHierarchyFields.Current.SelectSingleNode("NAMEDHIERARCHYID").Value;

                        if (!string.IsNullOrEmpty(str_NamedHierarchyId))
                        {
                            // getNamedHierarchyValues fills strConfigDoc through its ref argument.
                            // A file is written only when the result is non-empty.
                            WebServiceTMS.getNamedHierarchyValues(str_NamedHierarchyId, false, ref strConfigDoc);

                            if (!string.IsNullOrEmpty(strConfigDoc))
                            {
                                strConfigFilePath = strMSOfficeProcessorLocalPath + @"\" + str_NamedHierarchyId + "_NHHierarchy.xml";
                                File.WriteAllText(strConfigFilePath, strConfigDoc);
                            }
                        }
                    }
                }

                xpNodeIter_NamedHierarchyFields = null;

                // A second pass over fields of associated types whose OBJECTTYPE is 'FACET',
                // writing the same kind of hierarchy file.
                xpNodeIter_NamedHierarchyFields = xNav_EntityConfigDoc.Select("ENTITYCONFIGFOREXCEL/SCHEMAXML/TYPEINFOCOLLECTION/TYPE[OBJECTTYPE='FACET']/FIELDCOLLECTION/FIELD[NAMEDHIERARCHYID]");

                while (xpNodeIter_NamedHierarchyFields.MoveNext())
                {
                    string str_FieldName = xpNodeIter_NamedHierarchyFields.Current.SelectSingleNode("FIELDNAME").Value;
                    string str_NamedHierarchyId = xpNodeIter_NamedHierarchyFields.Current.SelectSingleNode("NAMEDHIERARCHYID").Value;

                    if (!string.IsNullOrEmpty(str_NamedHierarchyId))
                    {
                        WebServiceTMS.getNamedHierarchyValues(str_NamedHierarchyId, false, ref strConfigDoc);

                        if (!string.IsNullOrEmpty(strConfigDoc))
                        {
                            strConfigFilePath = strMSOfficeProcessorLocalPath + @"\" + str_NamedHierarchyId + "_NHHierarchy.xml";
                            File.WriteAllText(strConfigFilePath, strConfigDoc);
                        }
                    }
                }

                // The finished config is written as {ENTITYUNIQUEID}_Config.xml under the local
                // path. The processor is handed the same file name under the network path.
                strConfigFilePath = strMSOfficeProcessorLocalPath + @"\" + strEntityUniqueId + "_Config.xml";
                File.WriteAllText(strConfigFilePath, strEntityConfigXMLForFacetSeriesTemplate);

                strInputXMLPath = strMSOfficeProcessorNetworkPath + @"\" + strEntityUniqueId + "_Config.xml";

                WebServiceMSOfficeProcessor = new Welbeza.WebServices.ALMSOfficeProcessorWS.ALMSOfficeProcessorWS();
                WebServiceMSOfficeProcessor.Url = ALCommon.GetWebServiceURL("ALMSOfficeProcessorWS");
                // The proxy timeout comes from the WebServiceTimeout app setting, falling back to
                // the value in GetWebServiceTimeout.
                WebServiceMSOfficeProcessor.Timeout = GetWebServiceTimeout();

                // The service fills FileCollectionXML through its ref argument. Its return value
                // becomes this method's result.
                outputXML = WebServiceMSOfficeProcessor.GenerateImportExcelTemplateForEntity(strInputXMLPath, ref FileCollectionXML);
            }
            catch (Exception ex)
            {
                // Any exception, including file access and web-service failures, is reported as
                // ERR_INFRASTRUCTUREENGINE_GENERATEEXCELTEMPALTEFAILED with the exception
                // attached.
                ALEngineErrorObj.AppendError("ERR_INFRASTRUCTUREENGINE_GENERATEEXCELTEMPALTEFAILED", this.GetType().ToString(), "GenerateImportExcelTemplateForEntity", ex, null);
                outputXML = ALEngineErrorObj.ErrorCollectionXML;
            }
            return outputXML;
        }

        /// <summary>
        /// Creates a copy of one entity instance. It reads the source with all facets and related
        /// entities, removes facet primary keys, and collapses related entities into relation ids
        /// or handles them as the omitted-relation config says. It then gives the copy a new
        /// primary key, overlays EntityDetails, fills or drops omitted fields, and drops omitted
        /// file fields. The result is created in one transactional CREATEDATA with COPYFILES
        /// "TRUE", and a change record is added when TRACKCHANGES is "YES".
        /// </summary>
        public string CopyEntityInstance(
            ulong SourceEntityID,
            ref string EntityDetails,
            string CopyConfigurationDetails)
        {
            string strErrorXML = null;
            string strOutputXML = null;
            XPathDocument xDocCopyConfigXml;
            XPathNavigator xNavCopyConfigXml;
            string strEntityName = null;
            XPathDocument xDocAssociatedEntityTypeConfig;
            XPathNavigator xNavAssociatedEntityTypeConfig;
            string strRelationship = null;
            XPathDocument xDocUserData; XPathNavigator xNavUserData;
            string strPrimaryKeyFieldName = null;
            StringBuilder strbuilderSearchXML = null;
            StringBuilder strbuilderOPXML = null;
            XPathNodeIterator xpNodeIterRelatedTypes = null;
            XPathNodeIterator xpNodeIterRelatedEntityTypes = null;
            XPathNodeIterator xpNodeIterOmittedFileFields = null;
            XPathNavigator xpNavOmittedRelationship = null;
            string AssociatedTypeRelshipXML = null;
            XmlDocument xmlDocumentEntityCollection = null;

            XmlNodeList xmlNodeListTopLevelRelatedNodes = null;
            string strFieldNameToBeRemoved = null;

            string strEntityNameRelatedToRelationship = null;

            string strEntityToBeSetAsEmpty = null;

            string strTrackChangesForEntity = null;

            XmlNode xmlNodeEntity = null;
            XmlNode xmlNodeUserField = null;
            XmlNode xmlNodeOmittedField = null;

            string strAutoPopulateData = null;

            string strDisplayFieldName;
            string strSolutionNameForChange = null;

            XPathNodeIterator xpNodeIterOmittedFields = null;
            string str_ObjectType = null;
            string str_DataType = null;
            string str_AutoPopulatedData = null;
            string str_IsObjectIDSeries = null;
            string str_ObjectIDSeriesName = null;
            string str_IsStaticValue = null;
            string str_NewObjectID = null;
            ulong val_ObjectID = 0;
            string XPathNode = null;

            XmlNode xmlNodeListFileFields;
            XmlNode xmlNodeListPk;
            XmlNode xmlNodeRelated;
            try
            {
                ALCommon.WriteLog(TenantName, SolutionName, "CopyEntity", SessionID.ToString(), "Mandatory checks - Begin");
                // Entity details are not Null- Should we throw a warning message
                if (String.IsNullOrEmpty(CopyConfigurationDetails))
                {
                    // This check runs before ALEngineErrorObj is replaced with a new instance, so
                    // the entry is appended to whatever error object the instance already holds.
                    ALEngineErrorObj.AppendError("ERR_INFRASTRUCTUREENGINE_COPYENTITY_CONFIGXMLNOTNULL", this.GetType().ToString(), "CopyEntityInstance", null, strErrorXML);
                    return ALEngineErrorObj.ErrorCollectionXML;
                }
                ALCommon.WriteLog(TenantName, SolutionName, "CopyEntity", SessionID.ToString(), "Mandatory checks - End");

                strbuilderSearchXML = new StringBuilder(1000);

                OMIObj = new OMInterface(UserID, Language, TenantName);
                // A new error object for this copy, so entries from earlier calls on this instance
                // do not appear in its later errors.
                ALEngineErrorObj = new ALEngineError();

                StringCollection strColExcludeKeyForRelation = new StringCollection();
                StringCollection strColAllowedFieldTypes = new StringCollection();

                strbuilderOPXML = new StringBuilder(1000);

                xDocCopyConfigXml = new XPathDocument(new StringReader(CopyConfigurationDetails));
                xNavCopyConfigXml = xDocCopyConfigXml.CreateNavigator();
                xNavCopyConfigXml = xNavCopyConfigXml.SelectSingleNode("ENTITY");
                strEntityName = xNavCopyConfigXml.GetAttribute("Name", "");
                // The primary-key attribute is read as "PrimaryKayName", exactly as spelled, so
                // the copy configuration must use that attribute name.
                strPrimaryKeyFieldName = xNavCopyConfigXml.GetAttribute("PrimaryKayName", "");
                // TRACKCHANGES and SOLUTIONNAME_FOR_CHANGEMGMT must both be present. A missing
                // element throws into the catch block and is reported as
                // ERR_INFRASTRUCTUREENGINE_ENTITY_COPY_FAILED.
                strTrackChangesForEntity = xNavCopyConfigXml.SelectSingleNode("TRACKCHANGES").Value;
                strSolutionNameForChange = xNavCopyConfigXml.SelectSingleNode("SOLUTIONNAME_FOR_CHANGEMGMT").Value;

                /// This method will be used to get the associated Object Types and Relationships available with the current entity.
                ALCommon.WriteLog(TenantName, SolutionName, "CopyEntity", SessionID.ToString(), "Get related Object types that can be associated with Given Entity - Start");

                // Returns the type's related facet types and related entity types, each tagged
                // with a RelationshipName attribute and a PRIMARYKEY child.
                strErrorXML = GetAssociatedObjectTypeHierarchy(strEntityName, ref AssociatedTypeRelshipXML);
                if (!String.IsNullOrEmpty(strErrorXML))
                {
                    return strErrorXML;
                }

                xDocAssociatedEntityTypeConfig = new XPathDocument(new StringReader(AssociatedTypeRelshipXML));
                xNavAssociatedEntityTypeConfig = xDocAssociatedEntityTypeConfig.CreateNavigator();
                xpNodeIterRelatedTypes = xNavAssociatedEntityTypeConfig.Select("TYPE/RELATEDFACETTYPECOLLECTION/TYPE");
                xpNodeIterRelatedEntityTypes = xNavAssociatedEntityTypeConfig.Select("TYPE/RELATEDENTITYTYPECOLLECTION/TYPE");

                xpNodeIterOmittedFields = xNavCopyConfigXml.Select("OMITTEDRELATIONS/RELATIONSHIP");

                foreach (XPathNavigator xnavRelatedEntityType in xpNodeIterRelatedEntityTypes)
                {
                    strRelationship = xnavRelatedEntityType.GetAttribute("RelationshipName", "");

                    xpNavOmittedRelationship = xNavCopyConfigXml.SelectSingleNode("OMITTEDRELATIONS/RELATIONSHIP[@Name='" + strRelationship + "']");

                    // Adds one RELATIONSHIP block per related entity type, selecting only that
                    // type's primary key. Example: relationship "OWNEDBY" with key "USERID" asks
                    // the search to return each related record's USERID under OWNEDBY.
                    strbuilderOPXML.AppendFormat(@"<RELATIONSHIP NAME='{0}'>
                                                            <SELECTLIST>
                                                                <EXPRESSION>
                                                                    <FIELDNAME>{1}</FIELDNAME>
                                                                    <ALIAS>{1}</ALIAS>
                                                                </EXPRESSION>
                                                            </SELECTLIST>
                                                        </RELATIONSHIP>", strRelationship, xnavRelatedEntityType.SelectSingleNode("PRIMARYKEY").Value);
                }
                ALCommon.WriteLog(TenantName, SolutionName, "CopyEntity", SessionID.ToString(), "Get related Object types that can be associated with Given Entity - End");

                /// Get all the details of the entity along with its related entity types
                ALCommon.WriteLog(TenantName, SolutionName, "CopyEntity", SessionID.ToString(), "Get Entity details along with the required Facets - Start");

                // The placeholders are {4} entity type, {6} primary-key field, {5} source id and
                // {7} the relationship blocks. SEARCHALLFACETS TRUE makes facets come back as
                // well.
                strbuilderSearchXML.AppendFormat(@"<SEARCH>
                                                <TARGETOBJECT>{4}</TARGETOBJECT>
                                                <TARGETOBJECTTYPE>ENTITY</TARGETOBJECTTYPE>
                                                <AUTHORIZATIONREQUIRED>FALSE</AUTHORIZATIONREQUIRED>
                                                <SEARCHALLFACETS>TRUE</SEARCHALLFACETS>
                                                <SESSIONINFO UserID='{0}' TenantName='{1}' Language='{2}' SessionID='{3}'/>
                                                <TARGETENTITY>
                                                    <FILTERLIST>
                                                        <FILTER>
                                                            <EXPRESSION>{6}</EXPRESSION>
                                                            <OPERATOR>EQUALTO</OPERATOR>
                                                            <EXPRESSIONVALUE>{5}</EXPRESSIONVALUE>
                                                            <ISCASESENSITIVE>False</ISCASESENSITIVE>
                                                        </FILTER>
                                                    </FILTERLIST>
                                                    {7}                                                        
                                                 </TARGETENTITY>
                                            </SEARCH>", UserID, TenantName, Language, SessionID, strEntityName, SourceEntityID, strPrimaryKeyFieldName, strbuilderOPXML.ToString());

                strErrorXML = OMIObj.GetHierarchialData(strbuilderSearchXML.ToString(), ref strOutputXML);

                ALCommon.WriteLog(TenantName, SolutionName, "CopyEntity", SessionID.ToString(), "Get Entity details along with the required Facets SearchInputXML - " + strbuilderSearchXML.ToString());

                if (strErrorXML != null)
                {
                    ALCommon.WriteLog(TenantName, SolutionName, "CopyEntity", SessionID.ToString(), "Get Entity details along with the required Facets ErrorXML - " + strErrorXML);
                    ALEngineErrorObj.AppendError("ERR_INFRASTRUCTUREENGINE_ENTITY_READ_FAILED", this.GetType().ToString(), "CopyEntityInstance", null, strErrorXML);
                    return ALEngineErrorObj.ErrorCollectionXML;
                }
                ALCommon.WriteLog(TenantName, SolutionName, "CopyEntity", SessionID.ToString(), "Get Entity details along with the required Facets OutputXML - " + strOutputXML);

                /// Load data into XML Document
                xmlDocumentEntityCollection = new XmlDocument();
                xmlDocumentEntityCollection.XmlResolver = null;

                xmlDocumentEntityCollection.LoadXml(strOutputXML);
                // The result is expected as {Entity}COLLECTION/{Entity}. Example: "PROJECT"
                // selects PROJECTCOLLECTION/PROJECT. If that node is absent, the later uses of
                // xmlNodeEntity throw.
                xmlNodeEntity = xmlDocumentEntityCollection.SelectSingleNode(strEntityName + "COLLECTION/" + strEntityName);

                ALCommon.WriteLog(TenantName, SolutionName, "CopyEntity", SessionID.ToString(), "Get Entity details along with the required Facets - Start");
                ALCommon.WriteLog(TenantName, SolutionName, "CopyEntity", SessionID.ToString(), "Remove primary key nodes From Facets - Start");
                // Each related facet type's relationship nodes are marked TYPE="RELATION", and the
                // facet's primary-key elements are deleted by RemovePrimaryKeyNodes.
                while (xpNodeIterRelatedTypes.MoveNext())
                {
                    strRelationship = xpNodeIterRelatedTypes.Current.GetAttribute("RelationshipName", "");
                    strFieldNameToBeRemoved = xpNodeIterRelatedTypes.Current.SelectSingleNode("PRIMARYKEY").Value;
                    RemovePrimaryKeyNodes(strFieldNameToBeRemoved, strRelationship, xmlDocumentEntityCollection, strTrackChangesForEntity);
                }

                ALCommon.WriteLog(TenantName, SolutionName, "CopyEntity", SessionID.ToString(), "Remove primary key nodes From Facets - End");

                ALCommon.WriteLog(TenantName, SolutionName, "CopyEntity", SessionID.ToString(), "Process Related Entities- Start");

                foreach (XPathNavigator xnavRelatedEntityType in xpNodeIterRelatedEntityTypes)
                {
                    strAutoPopulateData = null;
                    strFieldNameToBeRemoved = null;
                    strEntityToBeSetAsEmpty = null;
                    strRelationship = xnavRelatedEntityType.GetAttribute("RelationshipName", "");
                    strEntityNameRelatedToRelationship = xnavRelatedEntityType.SelectSingleNode("TYPENAME").Value;
                    strFieldNameToBeRemoved = xnavRelatedEntityType.SelectSingleNode("PRIMARYKEY").Value;

                    xpNavOmittedRelationship = xNavCopyConfigXml.SelectSingleNode("OMITTEDRELATIONS/RELATIONSHIP[@Name='" + strRelationship + "']");
                    xmlNodeListTopLevelRelatedNodes = xmlDocumentEntityCollection.SelectNodes("//" + strRelationship);
                    // The matches are copied into a List so nodes can be removed from the document
                    // while the loop runs.
                    List<XmlNode> listTopLevelRelatedNodes = xmlNodeListTopLevelRelatedNodes.Cast<XmlNode>().ToList();
                    if (xpNavOmittedRelationship == null)
                    {
                        // For a relation not listed as omitted, each related record becomes a new
                        // sibling element named after the relationship, holding only that record's
                        // key, and the nested node is removed. Example:
                        // <OWNEDBY><USER><USERID>7</USERID>...</USER></OWNEDBY> becomes <OWNEDBY
                        // TYPE="RELATION">7</OWNEDBY>.
                        foreach (XmlNode TopLevelNode in listTopLevelRelatedNodes)
                        {
                            foreach (XmlNode SecondLevelNode in TopLevelNode.SelectNodes(strEntityNameRelatedToRelationship))
                            {
                                xmlNodeRelated = xmlDocumentEntityCollection.CreateElement(strRelationship);
                                ((XmlElement)xmlNodeRelated).SetAttribute("TYPE", "RELATION");
                                if (String.Compare(strTrackChangesForEntity, "YES", true) == 0)
                                {
                                    ((XmlElement)xmlNodeRelated).SetAttribute("TrackChanges", "TRUE");
                                }
                                strEntityToBeSetAsEmpty = SecondLevelNode.SelectSingleNode(strFieldNameToBeRemoved).InnerText;
                                xmlNodeRelated.InnerText = strEntityToBeSetAsEmpty;
                                TopLevelNode.ParentNode.AppendChild(xmlNodeRelated);
                            }
                            TopLevelNode.ParentNode.RemoveChild(TopLevelNode);
                        }
                    }
                    else
                    {
                        // For an omitted relation with AutoPopulateData "true", each relationship
                        // node's content is replaced by the current UserID, and
                        // TrackChangeForField becomes DisplayFieldName when tracking is on. For
                        // any other omitted relation, the nodes are removed.
                        strAutoPopulateData = xpNavOmittedRelationship.GetAttribute("AutoPopulateData", "");
                        strDisplayFieldName = xpNavOmittedRelationship.GetAttribute("TrackChangeForField", "");
                        if (String.Compare(strAutoPopulateData, "true", true) == 0)
                        {
                            foreach (XmlNode TopLevelNode in xmlNodeListTopLevelRelatedNodes)
                            {
                                ((XmlElement)TopLevelNode).SetAttribute("TYPE", "RELATION");
                                if (String.Compare(strTrackChangesForEntity, "YES", true) == 0)
                                {
                                    ((XmlElement)TopLevelNode).SetAttribute("TrackChanges", "TRUE");
                                    ((XmlElement)TopLevelNode).SetAttribute("DisplayFieldName", strDisplayFieldName);
                                }
                                TopLevelNode.InnerXml = "";
                                TopLevelNode.InnerText = UserID.ToString();
                            }
                        }
                        else
                        {
                            foreach (XmlNode TopLevelNode in listTopLevelRelatedNodes)
                            {
                                TopLevelNode.ParentNode.RemoveChild(TopLevelNode);
                            }
                        }
                    }
                }

                ALCommon.WriteLog(TenantName, SolutionName, "CopyEntity", SessionID.ToString(), "Process Related Entities- End");


                ALCommon.WriteLog(TenantName, SolutionName, "CopyEntity", SessionID.ToString(), "Remove EntityID node, update required fields - Start");

                // The copy's primary key is replaced with a new value from Welbeza.UniqueID.Read.
                // Example: if Read yields 90017, the key element's text becomes "90017".
                xmlNodeListPk = xmlNodeEntity.SelectSingleNode(strPrimaryKeyFieldName);
                Welbeza.UniqueID.Read(ref val_ObjectID);
                xmlNodeListPk.InnerText = val_ObjectID.ToString();

                ALCommon.WriteLog(TenantName, SolutionName, "CopyEntity", SessionID.ToString(), "Replace User Input Data - Start");

                // Overlays caller data. For each descendant element under EntityDetails' {Entity}
                // root, the first element with the same local name gets the caller's inner XML.
                // Because the XPath begins with "//", the match is searched from the document root
                // and not only under xmlNodeEntity.
                if (!String.IsNullOrEmpty(EntityDetails))
                {
                    xDocUserData = new XPathDocument(new StringReader(EntityDetails));
                    xNavUserData = xDocUserData.CreateNavigator();
                    xNavUserData = xNavUserData.SelectSingleNode(strEntityName);
                    XPathNodeIterator xpDescendantIterator = xNavUserData.SelectDescendants(XPathNodeType.Element, false);

                    foreach (XPathNavigator xnav in xpDescendantIterator)
                    {
                        xmlNodeUserField = xmlNodeEntity.SelectSingleNode("//" + xnav.LocalName);
                        if (xmlNodeUserField != null)
                        {
                            xmlNodeUserField.InnerXml = xnav.InnerXml;
                        }
                    }
                }

                ALCommon.WriteLog(TenantName, SolutionName, "CopyEntity", SessionID.ToString(), "Replace User Input Data - End");

                ALCommon.WriteLog(TenantName, SolutionName, "CopyEntity", SessionID.ToString(), "Remove Omitted Fields  - Start");

                xpNodeIterOmittedFields = xNavCopyConfigXml.Select("OMITTEDFIELDS/FIELD");

                foreach (XPathNavigator xnavOmittedFields in xpNodeIterOmittedFields)
                {
                    // Reset for each field, so a series number from an earlier field is never
                    // written into this one.
                    str_NewObjectID = null;
                    strRelationship = xnavOmittedFields.GetAttribute("RelationShipName", "");
                    str_ObjectType = xnavOmittedFields.GetAttribute("TargetObject", "");
                    str_DataType = xnavOmittedFields.GetAttribute("DataType", "");
                    str_AutoPopulatedData = xnavOmittedFields.GetAttribute("AutoPopulateData", "");
                    str_IsObjectIDSeries = xnavOmittedFields.GetAttribute("IsObjectIDSeries", "");
                    str_IsStaticValue = xnavOmittedFields.GetAttribute("IsStaticValue", "");

                    XPathNode = String.Format(@"*/{0}/{1}", str_ObjectType, xnavOmittedFields.GetAttribute("Name", ""));
                    xmlNodeOmittedField = xmlDocumentEntityCollection.SelectSingleNode(XPathNode);
                    if (xmlNodeOmittedField != null)
                    {
                        if (String.Compare(str_AutoPopulatedData, "true", true) == 0)
                        {
                            ALCommon.WriteLog(TenantName, SolutionName, "CopyEntity", SessionID.ToString(), "AutoPopulated Fields  - start " + xmlNodeOmittedField.LocalName);
                            // With AutoPopulateData "true": DATETIME gets
                            // ALBaseEngine.GetCurrentDate(); STRING or INTEGER gets the next
                            // number of ObjectIDSeriesName when IsObjectIDSeries is true, or the
                            // field's own inner XML from the config when IsStaticValue is true;
                            // other data types are left as copied. Fields without auto-populate
                            // are removed.
                            switch (str_DataType.ToUpper())
                            {
                                case "DATETIME":
                                    xmlNodeOmittedField.InnerXml = ALBaseEngine.GetCurrentDate();
                                    break;

                                case "STRING":
                                case "INTEGER":
                                    if (String.Compare(str_IsObjectIDSeries, "true", true) == 0)
                                    {
                                        str_ObjectIDSeriesName = xnavOmittedFields.GetAttribute("ObjectIDSeriesName", "");
                                        if (String.IsNullOrEmpty(str_ObjectIDSeriesName))
                                        {
                                            break;
                                        }
                                        // Takes a number from the named series through
                                        // GetNextIDInSeries, which also advances that series'
                                        // stored counter.
                                        GetNextIDInSeries(str_ObjectIDSeriesName, ref str_NewObjectID);
                                        xmlNodeOmittedField.InnerXml = str_NewObjectID;
                                    }
                                    else if (String.Compare(str_IsStaticValue, "true", true) == 0)
                                    {
                                        xmlNodeOmittedField.InnerXml = xnavOmittedFields.InnerXml;
                                        break;
                                    }
                                    break;
                                default:
                                    break;
                            }

                            ALCommon.WriteLog(TenantName, SolutionName, "CopyEntity", SessionID.ToString(), "AutoPopulated Fields  - End");
                        }
                        else
                            xmlNodeOmittedField.ParentNode.RemoveChild(xmlNodeOmittedField);
                    }
                }

                ALCommon.WriteLog(TenantName, SolutionName, "CopyEntity", SessionID.ToString(), "Remove Omitted Fields  - End");

                ALCommon.WriteLog(TenantName, SolutionName, "CopyEntity", SessionID.ToString(), "Remove EntityID node, update required fields - End");

                ALCommon.WriteLog(TenantName, SolutionName, "CopyEntity", SessionID.ToString(), "Add COPYFILES Attribute to Fields of Type FILE/BINDER - Start");

                xpNodeIterOmittedFileFields = xNavCopyConfigXml.Select("OMITTEDFILEFIELDS/FIELD");

                foreach (XPathNavigator xnavOmittedFileFields in xpNodeIterOmittedFileFields)
                {
                    str_DataType = xnavOmittedFileFields.GetAttribute("DataType", "");
                    strFieldNameToBeRemoved = xnavOmittedFileFields.GetAttribute("Name", "");

                    // Example: DataType "FILE" and Name "ATTACH" give
                    // "FILESYSTEM/FILE[FIELDNAME='ATTACH']" under the entity node. The matching
                    // element is removed from the data that will be created.
                    XPathNode = String.Format(@"FILESYSTEM/{0}[FIELDNAME='{1}']", str_DataType, strFieldNameToBeRemoved);
                    xmlNodeListFileFields = xmlNodeEntity.SelectSingleNode(XPathNode);
                    if (xmlNodeListFileFields != null)
                    {
                        ((XmlElement)xmlNodeListFileFields).SetAttribute("COPYFILES", "FALSE");
                        xmlNodeListFileFields.ParentNode.RemoveChild(xmlNodeListFileFields);
                    }
                }

                ALCommon.WriteLog(TenantName, SolutionName, "CopyEntity", SessionID.ToString(), "Add COPYFILES Attribute to Fields of Type FILE/BINDER - End");

                ALCommon.WriteLog(TenantName, SolutionName, "CopyEntity", SessionID.ToString(), "Execute OM calls - Start");

                // Stores the queue and operation in the instance fields. The queue is built with
                // true, and COPYFILES "TRUE" is set as an attribute on the CREATEDATA operation.
                OMQueueObj = new OperationQueue(true);
                OperObj = new Operation("ENTITY", "CREATEDATA");
                OperObj.AddAttribute("COPYFILES", "TRUE");
                OperObj.AddParameter("INPUTXML", xmlNodeEntity.OuterXml);
                OMQueueObj.AddOperation(OperObj);

                strOutputXML = OMQueueObj.Xml;
                // strOutputXML first holds the queue text, and Execute overwrites it through its
                // ref argument, so the log line below records Execute's returned text.
                strErrorXML = OMIObj.Execute(ref strOutputXML);

                ALCommon.WriteLog(TenantName, SolutionName, "CopyEntity", SessionID.ToString(), "Execute OM calls OperationXML- " + strOutputXML);

                if (!String.IsNullOrEmpty(strErrorXML))
                {
                    ALCommon.WriteLog(TenantName, SolutionName, "CopyEntity", SessionID.ToString(), "Execute OM calls ErrorXML - " + strErrorXML);
                    ALEngineErrorObj.AppendError("ERR_INFRASTRUCTUREENGINE_ENTITY_COPY_FAILED", this.GetType().ToString(), "CopyEntityInstance", null, strErrorXML);
                    return ALEngineErrorObj.ErrorCollectionXML;
                }

                ALCommon.WriteLog(TenantName, SolutionName, "CopyEntity", SessionID.ToString(), "Execute OM calls - End");

                if (String.Compare(strTrackChangesForEntity, "YES", true) == 0)
                {
                    // Change tracking runs only after the create succeeds. It passes the entity
                    // XML, the solution name from the config, "INNERXML" and the current UserID
                    // and time.
                    strErrorXML = BusinessEvent.AppendChangeByRelationship(SessionID.ToString(), UserID.ToString(), TenantName, Language, strSolutionNameForChange, null,
                                                                            null, null, UserID.ToString(), System.DateTime.Now, xmlNodeEntity.OuterXml, null, "INNERXML",
                                                                            null, false, null);
                }
            }
            catch (Exception ex)
            {
                // The stack trace goes to the copy log, and the exception is attached to
                // ERR_INFRASTRUCTUREENGINE_ENTITY_COPY_FAILED.
                ALCommon.WriteLog(TenantName, SolutionName, "CopyEntity", SessionID.ToString(), "CopyEntityInstance Exception- " + ex.StackTrace);

                ALEngineErrorObj.AppendError("ERR_INFRASTRUCTUREENGINE_ENTITY_COPY_FAILED", this.GetType().ToString(), "CopyEntityInstance", ex, null);
                return ALEngineErrorObj.ErrorCollectionXML;
            }
            return null;
        }

        # endregion

        #region "Private Functions"

        /// <summary>
        /// Creates one NEXTID row from a single-item NEXTID XML with one CREATEDATA on a queue
        /// built with true. InputXML is replaced with the text Execute returns through its ref
        /// argument. Called from SetObjectIDSeries.
        /// </summary>
        private string createObjectIDSeries(ref string InputXML)
        {
            string strErrorXML = null;
            Operation OperObj;
            OperationQueue OMQueueObj;
            OMInterface om_interface;
            string operationsQueue = null;

            try
            {
                OMQueueObj = new OperationQueue(true);
                OperObj = new Operation("ENTITY", "CREATEDATA");
                om_interface = new OMInterface(UserID, Language, TenantName);
                OperObj.AddParameter("INPUTXML", InputXML);
                OMQueueObj.AddOperation(OperObj);
                operationsQueue = OMQueueObj.Xml;

                strErrorXML = om_interface.Execute(ref operationsQueue);
                InputXML = operationsQueue;
                return strErrorXML;
            }
            catch (Exception ex)
            {
                ExceptionTracing.TraceLog("Begin Exception in createObjectIDSeries", "InfrastructureEngine", TenantName, DateTime.Now);
                ExceptionTracing.TraceLog(ex.Message, "InfrastructureEngine", TenantName, DateTime.Now);
                ExceptionTracing.TraceLog("End Exception in createObjectIDSeries", "InfrastructureEngine", TenantName, DateTime.Now);

                return ALEngineError.PrepareExceptionXML(ex);
            }
        }

        /// <summary>
        /// Same as createObjectIDSeries but with UPDATEDATA. SetObjectIDSeries uses it for edited
        /// series, and GenerateObjectSeriesNextID uses it to store the advanced counter.
        /// </summary>
        private string updateObjectIDSeries(ref string InputXML)
        {
            string strErrorXML = null;
            Operation OperObj;
            OperationQueue OMQueueObj;
            OMInterface om_interface;
            string operationsQueue = null;

            try
            {
                OMQueueObj = new OperationQueue(true);
                OperObj = new Operation("ENTITY", "UPDATEDATA");
                om_interface = new OMInterface(UserID, Language, TenantName);
                OperObj.AddParameter("INPUTXML", InputXML);
                OMQueueObj.AddOperation(OperObj);
                operationsQueue = OMQueueObj.Xml;
                strErrorXML = om_interface.Execute(ref operationsQueue);
                InputXML = operationsQueue;
                return strErrorXML;
            }
            catch (Exception ex)
            {
                ExceptionTracing.TraceLog("Begin Exception in updateObjectIDSeries", "InfrastructureEngine", TenantName, DateTime.Now);
                ExceptionTracing.TraceLog(ex.Message, "InfrastructureEngine", TenantName, DateTime.Now);
                ExceptionTracing.TraceLog("End Exception in updateObjectIDSeries", "InfrastructureEngine", TenantName, DateTime.Now);

                return ALEngineError.PrepareExceptionXML(ex);
            }
        }

        /// <summary>
        /// Reads one NEXTID row, formats its current number, computes the next counter within the
        /// limits, and stores it through updateObjectIDSeries. It has no try block, so parse or
        /// overflow exceptions reach the catch of GetNextIDInSeries or GetNextIDInSeriesByID.
        /// Missing numeric fields read as 0, and missing text fields as null.
        /// </summary>
        private string GenerateObjectSeriesNextID(string str_SearchOutputXML, out string ObjectIDSeriesNumber)
        {
            string strErrorXML = null;
            ALEngineError error = null;
            StringBuilder strUpdateXML = null;
            string xData = null;
            string str_NextIDPK = null;
            string str_Prefix = null;
            string str_Delimeter = null;
            string str_ResetRule = null;
            long l_TempText = 0;
            long l_MaxNoOfDigits = 0;
            long l_InitialValue = 0;
            long l_NextID = 0;
            long l_IncreamentBy = 0;
            long l_MaxValue = 0;
            long l_DefaultMaxValue = 1000000000; //If no value is given then the default value is one billion

            XPathDocument xDoc_SearchOutput = null;
            XPathNavigator xNav_Document = null;
            XPathNavigator xNav_Child = null;
            XPathNavigator xNav_Child_Temp = null;

            // Cleared first. When the search output is empty, the method returns null with no
            // number and no error.
            ObjectIDSeriesNumber = null;

            //This has to be done first since the output has to be generated even if the MaxValue is incorrectly set
            if (!String.IsNullOrEmpty(str_SearchOutputXML))
            {
                xDoc_SearchOutput = new XPathDocument(new StringReader(str_SearchOutputXML));
                xNav_Document = xDoc_SearchOutput.CreateNavigator();

                if (xNav_Document != null)
                {
                    // No NEXTID row means the name or key did not match, reported as
                    // SERIESNAMENOTFOUND.
                    xNav_Child = xNav_Document.SelectSingleNode("NEXTIDCOLLECTION/NEXTID");
                    if (xNav_Child != null)
                    {

                        xNav_Child_Temp = xNav_Child.SelectSingleNode("NEXTIDPK");
                        if (xNav_Child_Temp != null)
                        {
                            str_NextIDPK = xNav_Child_Temp.InnerXml.ToString();
                        }
                        xNav_Child_Temp = xNav_Child.SelectSingleNode("INITIALVALUE");
                        if (xNav_Child_Temp != null)
                        {
                            xData = xNav_Child_Temp.InnerXml.ToString();
                            if (!string.IsNullOrEmpty(xData))
                            {
                                l_InitialValue = Convert.ToInt64(xData);
                            }
                        }
                        xNav_Child_Temp = xNav_Child.SelectSingleNode("MAXVALUE");
                        if (xNav_Child_Temp != null)
                        {
                            xData = xNav_Child_Temp.InnerXml.ToString();
                            if (!string.IsNullOrEmpty(xData))
                            {
                                l_MaxValue = Convert.ToInt64(xData);
                            }
                        }
                        xNav_Child_Temp = xNav_Child.SelectSingleNode("NEXTID");
                        if (xNav_Child_Temp != null)
                        {
                            xData = xNav_Child_Temp.InnerXml.ToString();
                            if (!string.IsNullOrEmpty(xData))
                            {
                                l_NextID = Convert.ToInt64(xData);
                            }
                        }
                        xNav_Child_Temp = xNav_Child.SelectSingleNode("INCREAMENTBY");
                        if (xNav_Child_Temp != null)
                        {
                            xData = xNav_Child_Temp.InnerXml.ToString();
                            if (!string.IsNullOrEmpty(xData))
                            {
                                l_IncreamentBy = Convert.ToInt64(xData);
                            }
                        }
                        xNav_Child_Temp = xNav_Child.SelectSingleNode("PREFIX");
                        if (xNav_Child_Temp != null)
                        {
                            str_Prefix = xNav_Child_Temp.InnerXml.ToString();
                        }
                        xNav_Child_Temp = xNav_Child.SelectSingleNode("DELIMITER");
                        if (xNav_Child_Temp != null)
                        {
                            str_Delimeter = xNav_Child_Temp.InnerXml.ToString();
                        }
                        xNav_Child_Temp = xNav_Child.SelectSingleNode("RESETRULE");
                        if (xNav_Child_Temp != null)
                        {
                            str_ResetRule = xNav_Child_Temp.InnerXml.ToString();
                        }
                        xNav_Child_Temp = xNav_Child.SelectSingleNode("MAXNOOFDIGITS");
                        if (xNav_Child_Temp != null)
                        {
                            xData = xNav_Child_Temp.InnerXml.ToString();
                            if (!string.IsNullOrEmpty(xData))
                            {
                                l_MaxNoOfDigits = Convert.ToInt64(xData);
                            }
                        }
                    }
                    else
                    {
                        error = new ALEngineError();
                        error.AppendError("SERIESNAMENOTFOUND", this.GetType().ToString(), "GetNextIDInSeries", null, strErrorXML);
                        strErrorXML = error.ErrorCollectionXML;
                        return strErrorXML;
                    }

                    //Finally we arrive at the new ObjectSeriesNumber that has to be returned to  the calling method
                    ObjectIDSeriesNumber = str_Prefix + str_Delimeter + l_NextID;

                    // Picks the limit. With no MAXVALUE and no MAXNOOFDIGITS, the default applies.
                    // With digits only, the limit is that many nines, so 4 gives 9999. A MAXVALUE
                    // given in the row is used even when digits are also set.
                    if (l_MaxNoOfDigits == 0 && l_MaxValue == 0)
                    {
                        l_MaxValue = l_DefaultMaxValue;
                    }
                    else if (l_MaxNoOfDigits > 0 && l_MaxValue == 0)
                    {
                        //Derive the maximum value from the maximum number of digits.
                        xData = "";

                        // MAXNOOFDIGITS above 18 builds a string of nines beyond the range of
                        // Int64, and Convert.ToInt64 then throws OverflowException.
                        for (int i = 0; i < l_MaxNoOfDigits; i++)
                        {
                            xData += "9";
                        }
                        if (!String.IsNullOrEmpty(xData))
                        {
                            l_MaxValue = Convert.ToInt64(xData);
                        }
                    }

                    // A negative NEXTID, or an INCREAMENTBY of zero or less, including a missing
                    // one, returns ERR_ObjectIDSeriesGenerateNumber and writes nothing.
                    if (l_NextID >= 0 && l_IncreamentBy > 0)
                    {
                        l_TempText = l_NextID + l_IncreamentBy;
                    }
                    else
                    {
                        error = new ALEngineError();
                        error.AppendError("ERR_ObjectIDSeriesGenerateNumber", this.GetType().ToString(), "GetNextIDInSeries", null, strErrorXML);
                        strErrorXML = error.ErrorCollectionXML;

                        return strErrorXML;
                    }


                    // Example: MAXVALUE 9999, NEXTID 9998, INCREAMENTBY 5 gives 10003. RESETRULE
                    // "ZERO" then stores 0, and any other rule stores INITIALVALUE. A negative
                    // sum, from Int64 wrap-around, resets the same way. A missing RESETRULE makes
                    // Equals throw.
                    if (l_TempText < 0 || l_TempText > l_MaxValue)
                    {
                        if (str_ResetRule.Equals("ZERO", StringComparison.CurrentCultureIgnoreCase))
                        {
                            //If the reset rule is zero reset to zero
                            l_TempText = 0;
                        }
                        else
                        {
                            l_TempText = l_InitialValue;
                        }
                    }

                    strUpdateXML = new StringBuilder(100);
                    // The new counter is written under the same NEXTIDPK, so only this series row
                    // changes.
                    strUpdateXML.Append(@"<NEXTID>
                                            <NEXTIDPK>" + str_NextIDPK + @"</NEXTIDPK>
                                            <NEXTID>" + l_TempText + @"</NEXTID>
                                          </NEXTID>");

                    xData = strUpdateXML.ToString();

                    strErrorXML = updateObjectIDSeries(ref xData);

                    return strErrorXML;
                }
            }

            return null;
        }

        /// <summary>
        /// Parses the WebServiceTimeout app setting. A missing or non-numeric value returns
        /// 3600000. GenerateImportExcelTemplateForEntity assigns the result to the processor
        /// proxy's Timeout.
        /// </summary>
        public int GetWebServiceTimeout()
        {
            int WebSertviceTimeout;

            if (int.TryParse(ConfigurationManager.AppSettings["WebServiceTimeout"], out WebSertviceTimeout) == true)
            {
                return WebSertviceTimeout;
            }
            else
            {
                return 3600000;
            }
        }

        /// <summary>
        /// For each field with a non-empty NAMEDHIERARCHYID, fetches that hierarchy through the
        /// given ALTMSWS proxy and writes it to {local path}\{id}_NHHierarchy.xml. This is the same
        /// naming used by the loops in GenerateImportExcelTemplateForEntity.
        /// </summary>
        private void GetNamedHierarchyValue(XPathNodeIterator xpItr_NHFieldList, string str_MSOfficeProcessorLocalPath, ref ALTMSWS webservice_TMS)
        {
            string str_FieldName;
            string str_NamedHierarchyId;
            string str_NamedHierarchyFieldNode = null;
            string str_ConfigFilePath;

            while (xpItr_NHFieldList.MoveNext())
            {
                str_FieldName = xpItr_NHFieldList.Current.SelectSingleNode("FIELDNAME").Value;
                str_NamedHierarchyId = xpItr_NHFieldList.Current.SelectSingleNode("NAMEDHIERARCHYID").Value;

                if (!string.IsNullOrEmpty(str_NamedHierarchyId))
                {
                    webservice_TMS.getNamedHierarchyValues(str_NamedHierarchyId, false, ref str_NamedHierarchyFieldNode);

                    if (!string.IsNullOrEmpty(str_NamedHierarchyFieldNode))
                    {
                        str_ConfigFilePath = str_MSOfficeProcessorLocalPath + @"\" + str_NamedHierarchyId + "_NHHierarchy.xml";
                        File.WriteAllText(str_ConfigFilePath, str_NamedHierarchyFieldNode);
                    }
                }
            }
        }

        /// <summary>
        /// Sends one RELATION READTYPEHIERARCHY operation for an ENTITY type at every hierarchy
        /// level, using GetTypeData rather than Execute. The result fills AssociatedTypeRelshipXML
        /// through the ref argument. CopyEntityInstance reads TYPE/RELATEDFACETTYPECOLLECTION/TYPE
        /// and TYPE/RELATEDENTITYTYPECOLLECTION/TYPE from it.
        /// </summary>
        public string GetAssociatedObjectTypeHierarchy(string EntityTypeName, ref string AssociatedTypeRelshipXML)
        {
            ALEngineError error = null;
            Operation OperObj;
            string inputXML = null;
            OMInterface om_interface;

            string outputXML = null;
            string result = null;
            OperationQueue OMQueueObj;

            try
            {
                OMQueueObj = new OperationQueue(false);
                OperObj = new Operation("RELATION", "READTYPEHIERARCHY");
                OperObj.AddParameter("TYPENAME", EntityTypeName);
                OperObj.AddParameter("OBJECTTYPE", "ENTITY");
                OperObj.AddParameter("HIERARCHYLEVEL", "ALL");

                OMQueueObj.AddOperation(OperObj);
                inputXML = OMQueueObj.Xml;

                om_interface = new OMInterface(UserID, Language, TenantName);
                outputXML = om_interface.GetTypeData(inputXML, ref AssociatedTypeRelshipXML);
                if (outputXML != null)
                {
                    // An error from GetTypeData is wrapped with PrepareErrorXML, so
                    // CopyEntityInstance can return it unchanged.
                    result = ALEngineError.PrepareErrorXML(outputXML);
                    return result;
                }
            }
            catch (Exception ex)
            {
                error = new ALEngineError();
                error.AppendError("ERR_INFRASTRUCTUREENGINE_FAILED_TO_RETRIEVE_ASSOCIATED_TYPES", this.GetType().ToString(), "GetAssociatedObjectTypeHierarchy", ex, null);
                result = error.ErrorCollectionXML;
                return result;
            }
            return null;
        }

        /// <summary>
        /// Marks every element named after the relationship, anywhere in the document, with
        /// TYPE="RELATION", adding TrackChanges "TRUE" when tracking is "YES". It then removes each
        /// grandchild named after the primary key. Example:
        /// &lt;HAS&gt;&lt;ADDRESS&gt;&lt;ADDRESSID&gt;3&lt;/ADDRESSID&gt;&lt;CITY&gt;X&lt;/CITY&gt;&lt;/ADDRESS&gt;&lt;/HAS&gt;
        /// becomes &lt;HAS
        /// TYPE="RELATION"&gt;&lt;ADDRESS&gt;&lt;CITY&gt;X&lt;/CITY&gt;&lt;/ADDRESS&gt;&lt;/HAS&gt;.
        /// </summary>
        private string RemovePrimaryKeyNodes(string PrimaryKeyName, string RelationshipName, XmlDocument ObjectCollectionXMLDoc, string str_TrackChangesForEntity)
        {
            StringBuilder sDocXpath = null;
            XmlNodeList xmlNodeListRelatedNodes = null;
            XmlNodeList xmlNodeListPk = null;
            List<XmlNode> listPkNodesToRemove = null;
            ALEngineError error = null;

            try
            {
                listPkNodesToRemove = new List<XmlNode>();
                // 15 is only the builder's starting capacity; longer relationship names make it
                // grow.
                sDocXpath = new StringBuilder(15);
                sDocXpath.AppendFormat("//{0}", RelationshipName);
                xmlNodeListRelatedNodes = ObjectCollectionXMLDoc.SelectNodes(sDocXpath.ToString());

                foreach (XmlNode xmlNodeTopLevel in xmlNodeListRelatedNodes)
                {
                    ((XmlElement)xmlNodeTopLevel).SetAttribute("TYPE", "RELATION");
                    if (String.Compare(str_TrackChangesForEntity, "YES", true) == 0)
                    {
                        ((XmlElement)xmlNodeTopLevel).SetAttribute("TrackChanges", "TRUE");
                    }
                    sDocXpath.Remove(0, sDocXpath.Length);
                    sDocXpath.AppendFormat("*/{0}", PrimaryKeyName);
                    xmlNodeListPk = xmlNodeTopLevel.SelectNodes(sDocXpath.ToString());

                    // The key nodes are first copied into a list that is cleared for each
                    // relationship node. Only then are they removed, so the XmlNodeList from
                    // SelectNodes is not changed while it is being walked.
                    listPkNodesToRemove.Clear();
                    foreach (XmlNode xmlNodePk in xmlNodeListPk)
                    {
                        listPkNodesToRemove.Add(xmlNodePk);
                    }
                    foreach (XmlNode xmlPkNode in listPkNodesToRemove)
                    {
                        xmlPkNode.ParentNode.RemoveChild(xmlPkNode);
                    }
                }
            }
            catch (Exception ex)
            {
                error = new ALEngineError();
                error.AppendError("ERR_INFRASTRUCTUREENGINE_REMOVING_PRIMARYKEY_NODES_FAILED", this.GetType().ToString(), "RemovePrimaryKeyNodes", ex, null);

                string result = error.ErrorCollectionXML;
                return result;
            }
            return null;
        }

        #endregion

        #region "Static Functions"
        /// <summary>
        /// Static. Walks every TenantList/Tenant and builds a TENANTCOLLECTION listing, for each
        /// tenant, its file mount point, its XML mount point and every vault mount point. The first
        /// failing lookup returns error XML at once, and OutPutXml stays null. Example output:
        /// &lt;TENANTCOLLECTION&gt;&lt;TENANT Name="T1"&gt;&lt;MOUNTPOINT Type='FILEMOUNTPOINT'
        /// Path="..." /&gt;...&lt;/TENANT&gt;&lt;/TENANTCOLLECTION&gt;.
        /// </summary>
        public static string GetAllProtectedFolders(out string OutPutXml)
        {
            string ErrorXML = null;
            string TenantXML = null;
            StringBuilder strBuilder = new StringBuilder(1024);
            OutPutXml = null;
            try
            {
                // If GetAllTenants finds no TenantList, TenantXML stays null. The StringReader
                // constructor then throws ArgumentNullException, and the catch block reports it.
                ErrorXML = GetAllTenants(ref TenantXML);
                if (String.IsNullOrEmpty(ErrorXML))
                {
                    WelbezaSearch objSearch = null;
                    XPathDocument xpvDocTenants = new XPathDocument(new StringReader(TenantXML));
                    XPathNavigator xpNavTenantXML = xpvDocTenants.CreateNavigator();
                    XPathNodeIterator xpiterTenants = xpNavTenantXML.Select("TenantList/Tenant");
                    string TenantName = null;
                    string TenantSetting = null;
                    Welbeza.ALCommon objcommon = new Welbeza.ALCommon();
                    strBuilder.Append("<TENANTCOLLECTION>");
                    while (xpiterTenants.MoveNext())
                    {
                        TenantName = xpiterTenants.Current.GetAttribute("Name", "");
                        strBuilder.AppendFormat("<TENANT Name=\"{0}\">", TenantName);
                        /// File MountPoint for Tenant
                        ErrorXML = objcommon.GetTenantSetting(TenantName, "CONFIGURATION/FILESYSTEM/MOUNTPOINT", ref TenantSetting);
                        if (String.IsNullOrEmpty(ErrorXML))
                        {
                            // Each path is passed through TrimAndReplaceSpecialChars before it is
                            // placed in the double-quoted Path attribute.
                            strBuilder.AppendFormat("<MOUNTPOINT Type='FILEMOUNTPOINT' Path=\"{0}\" />", Welbeza.ALSpecialCharHandling.TrimAndReplaceSpecialChars(TenantSetting));
                        }
                        else
                        {
                            return ALEngineError.PrepareErrorXML("Error Reading File MountPoint for Tenant " + TenantName + " : " + ErrorXML);
                        }
                        /// XML MountPoint for Tenant
                        ErrorXML = objcommon.GetTenantSetting(TenantName, "CONFIGURATION/XMLFILESYSTEM/XMLMOUNTPOINT", ref TenantSetting);
                        if (String.IsNullOrEmpty(ErrorXML))
                        {
                            strBuilder.AppendFormat("<MOUNTPOINT Type='XMLMOUNTPOINT' Path=\"{0}\" />", Welbeza.ALSpecialCharHandling.TrimAndReplaceSpecialChars(TenantSetting));
                        }
                        else
                        {
                            return ALEngineError.PrepareErrorXML("Error Reading Xml MountPoint for Tenant " + TenantName + " : " + ErrorXML);
                        }
                        /// Vault MountPoint for Tenant
                        StringBuilder strSearchXML = new StringBuilder(1024);
                        string OutputXML = null;
                        // The vault search uses session 0, user 0, language "English" and an empty
                        // filter list, so every VAULT row of the tenant is returned with its
                        // MOUNTPOINT.
                        strSearchXML.Append("<SEARCH>\r\n                                                    <SESSIONINFO SessionID='0' UserID='0' TenantName='" + TenantName + "' Language='English'/>\r\n                                                    <TARGETOBJECT>VAULT</TARGETOBJECT>\r\n                                                    <TARGETOBJECTTYPE>ENTITY</TARGETOBJECTTYPE>\r\n                                                    <AUTHORIZATIONREQUIRED>FALSE</AUTHORIZATIONREQUIRED>\r\n                                                    <SEARCHALLFACETS>False</SEARCHALLFACETS>\r\n                                                    <TARGETENTITY>\r\n                                                        <PRIVILEGENAME>READ</PRIVILEGENAME>\r\n                                                        <FILTERLIST/>\r\n                                                        <SELECTLIST>\r\n                                                            <EXPRESSION>\r\n                                                                <FIELDNAME>VAULTID</FIELDNAME>\r\n                                                                <ALIAS>VAULTID</ALIAS>\r\n                                                            </EXPRESSION>\r\n                                                            <EXPRESSION>\r\n                                                                <FIELDNAME>MOUNTPOINT</FIELDNAME>\r\n                                                                <ALIAS>MOUNTPOINT</ALIAS>\r\n                                                            </EXPRESSION>\r\n                                                        </SELECTLIST>\r\n                                                    </TARGETENTITY>\r\n                                                </SEARCH>");
                        objSearch = new WelbezaSearch();
                        ErrorXML = objSearch.GetHierarchialData(strSearchXML.ToString(), ref OutputXML);
                        if (String.IsNullOrEmpty(ErrorXML))
                        {
                            XPathDocument xpVaultDoc = new XPathDocument(new StringReader(OutputXML));
                            XPathNavigator xpNavVaults = xpVaultDoc.CreateNavigator();
                            XPathNodeIterator xpItrVaults = xpNavVaults.Select("VAULTCOLLECTION/VAULT");
                            // Vaults with an empty MOUNTPOINT are skipped. A VAULT element with no
                            // MOUNTPOINT child makes Value throw, which the catch block reports.
                            while (xpItrVaults.MoveNext())
                            {
                                TenantSetting = xpItrVaults.Current.SelectSingleNode("MOUNTPOINT").Value;
                                if (!String.IsNullOrEmpty(TenantSetting))
                                {
                                    strBuilder.AppendFormat("<MOUNTPOINT Type='VAULTMOUNTPOINT' Path=\"{0}\" />", Welbeza.ALSpecialCharHandling.TrimAndReplaceSpecialChars(TenantSetting));
                                }
                            }
                        }
                        else
                        {
                            return ALEngineError.PrepareErrorXML("Error Getting Vaults for Tenant " + TenantName + "  : " + ErrorXML);
                        }
                        strBuilder.Append("</TENANT>");
                    }
                    strBuilder.Append("</TENANTCOLLECTION>");
                    OutPutXml = strBuilder.ToString();
                }
                else
                {
                    return ALEngineError.PrepareErrorXML("Error Processing GetAllTenants Call : " + ErrorXML);
                }
            }
            catch (Exception ex)
            {
                // Only the exception message is kept; the stack trace is not part of the returned
                // error XML.
                return ALEngineError.PrepareErrorXML("Error Processing GetAllProtectedFolders Call : " + ex.Message);
            }
            return null;
        }
        #endregion


    }
}
