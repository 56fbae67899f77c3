using System;
using System.Xml;

namespace SystemConnectInfrastructure
{
    /// <summary>
    /// Opens a system session for one tenant, as the scheduler's searches, web service headers and
    /// notifications need: the system user signs in through the infrastructure web service and
    /// then impersonates "Admin" in the tenant. The session, user and language of that session are
    /// kept in curSessionID, curUserID and curLanguage.
    /// </summary>
    public class SystemConnect
    {
        const string SystemUserName = "SYSTEM_USER_NAME_PLACEHOLDER";
        const string SystemUserPwd = "SYSTEM_USER_PASSWORD_PLACEHOLDER";
        const string str_CallerIdentity = "WINDOWSSERVICECOMMON";

        public ulong curSessionID;
        public ulong curUserID;
        public string curLanguage = "English";

        /// <summary>
        /// Signs the system user in and impersonates "Admin" in the tenant. Any error from the
        /// service is raised as an exception, so the caller skips the tenant.
        /// </summary>
        public void DoSystemConnectForTenant(string TenantName)
        {
            string ImpersonationToken = null;
            string strError = Welbeza.Services.WindowsService.Infrastructure.SystemConnect(
                Welbeza.ALCommon.Encrypt(SystemUserName), Welbeza.ALCommon.Encrypt(SystemUserPwd), ref ImpersonationToken);
            if (strError != null)
                throw new Exception(strError);

            ulong SessionID = 0;
            string UserXML = null;
            strError = Welbeza.Services.WindowsService.Infrastructure.ImpersonateUser("Admin", TenantName, ImpersonationToken, str_CallerIdentity, ref SessionID, ref UserXML);
            if (strError != null)
                throw new Exception(strError);

            XmlDocument xmlUser = new XmlDocument();
            xmlUser.LoadXml(UserXML);
            XmlNode UserIDNode = xmlUser.SelectSingleNode("//USERID");
            if (UserIDNode == null)
                throw new Exception("The impersonated user of tenant " + TenantName + " has no USERID");
            curSessionID = SessionID;
            curUserID = Convert.ToUInt64(UserIDNode.InnerText);
        }
    }
}
