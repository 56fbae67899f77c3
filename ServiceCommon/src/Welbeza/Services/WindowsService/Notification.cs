/*
 * Stamps notification XML through the notification web service on behalf of the tenant's "Admin"
 * user. The constructor logs in as the system account once and keeps the impersonation token. Each
 * StampNotification call impersonates Admin with that token and writes the new session and user
 * IDs into the shared RequestHeader. It then calls the service with that header. The header
 * language is always "English".
 */
using System;
using System.Text;
using System.Xml;
using Welbeza.WebServices.ALNotificationWS;

namespace Welbeza.Services.WindowsService
{
	public class Notification
	{
		const UInt64 SystemUserID = 111111122211111;
		const string SystemUserName = "SYSTEM_USER_NAME_PLACEHOLDER";
		const string SystemUserPwd = "SYSTEM_USER_PASSWORD_PLACEHOLDER";
		const string Language = "English";
		const string str_CallerIdentity = "WINDOWSSERVICECOMMON";
		/// <summary>
		/// Shared across calls and overwritten by each successful Connect before the service call
		/// uses it.
		/// </summary>
		private Welbeza.WebServices.ALNotificationWS.ALServiceHeader RequestHeader;
		private string TenantName;
		private UInt64 SessionID;
		private UInt64 UserID;
		private string EncryptedSystemUserName;
		private string EncryptedSystemUserPwd;
        /// <summary>
        /// Obtained once in the constructor and reused by every Connect.
        /// </summary>
        private string ImpersonationToken;

		/// <summary>
		/// Throws when SystemConnect reports an error, so construction fails rather than yielding
		/// an instance without a system login.
		/// </summary>
		public Notification(String strTenantName)
		{
			TenantName = strTenantName;
			RequestHeader = new Welbeza.WebServices.ALNotificationWS.ALServiceHeader();
			try
			{

				EncryptedSystemUserName = ALCommon.Encrypt(SystemUserName);
				EncryptedSystemUserPwd = ALCommon.Encrypt(SystemUserPwd);

				string strConnectError = Welbeza.Services.WindowsService.Infrastructure.SystemConnect(EncryptedSystemUserName, EncryptedSystemUserPwd, ref ImpersonationToken);
				if(strConnectError != null)
				{
					throw new Exception(strConnectError);
				}

			}
			catch(Exception ex)
			{
				throw ex;
			}
		}

		public String StampNotification(String NotificationXML){

			String strError = null;

            try
            {
                // Each stamp impersonates "Admin" again, so RequestHeader carries a fresh session
                // before the call. When Connect returns false no service call is made and the
                // impersonation error, if any, is returned.
                if(Connect("Admin", ref strError))
                {
                    Welbeza.WebServices.ALNotificationWS.ALNotificationWS NotificationService = new Welbeza.WebServices.ALNotificationWS.ALNotificationWS();

                    NotificationService.ALServiceHeaderValue = RequestHeader;
                    NotificationService.Url = ALCommon.GetWebServiceURL("ALNotificationWS");
                    strError = NotificationService.StampNotification(NotificationXML);
                }
            }
            catch(Exception ex)
            {
                throw ex;
            }

			return strError;
		}

		/// <summary>
		/// Returns true only when impersonation succeeded and the user XML has a USERID anywhere.
		/// On a service error, the error is copied into ConnectError. When USERID is missing, it
		/// returns false and leaves ConnectError untouched, which is null when StampNotification
		/// calls it.
		/// </summary>
		private bool Connect(string UserLoginName, ref string ConnectError)
		{
			string strError=null;
			string strErrorMsg=null;
			XmlDocument xmlUser = null;
			try
			{

				System.Text.StringBuilder ErrorCollectionXML = new StringBuilder();

				// strErrorMsg receives the user XML, not an error message. SessionID is written
				// directly into the field.
				strError = Welbeza.Services.WindowsService.Infrastructure.ImpersonateUser(UserLoginName, TenantName, ImpersonationToken, str_CallerIdentity, ref SessionID, ref strErrorMsg);

				if(strError == null)
				{
					xmlUser = new XmlDocument();
					// Throws on null or malformed XML, and the exception propagates out of
					// StampNotification.
					xmlUser.LoadXml(strErrorMsg);

					if(xmlUser.SelectSingleNode("//USERID")!=null){
						UserID = Convert.ToUInt64(xmlUser.SelectSingleNode("//USERID").InnerText);
						SetALServiceHeaderValue(SessionID, UserID, TenantName, Language);
					}else
					{
						return false;
					}


				}
				else
				{
					ConnectError = strError;
					return false;
				}
				return true;
			}
			catch(Exception ex)
			{
				throw ex;
			}
		}

		/// <summary>
		/// Only fills the shared header and always returns null.
		/// </summary>
		private String SetALServiceHeaderValue(UInt64 SessionID, UInt64 UserID, String TenantName, String Language)
		{

			try
			{
				RequestHeader.SessionID = SessionID;
				RequestHeader.UserID = UserID;
				RequestHeader.TenantName = TenantName;
				RequestHeader.Language = Language;
				return null;
			}
			catch(Exception ex)
			{
				throw ex;
			}
		}

	}
}
