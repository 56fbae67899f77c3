using System.Web.Services;
using System.Web.Services.Protocols;
using Welbeza;
using Welbeza.Services.Engines;
using Welbeza.Services.Engines.InfrastructureEngine;

namespace ALServices
{
    /// <summary>
    /// ALInfrastructureWS.asmx: sign-in, sessions, tenants, personalization and data transfer,
    /// handed on to the infrastructure engine. The ALServiceHeader gives the engine's
    /// session, user, language and tenant.
    /// </summary>
    [WebService(Namespace = "Welbeza.WebServices")]
    public class ALInfrastructureWS : WebService
    {
        public ALServiceHeader ALServiceHeaderValue;

        private InfrastructureEngineClass Engine()
        {
            return new InfrastructureEngineClass(ALServiceHeaderValue.SessionID, ALServiceHeaderValue.UserID, ALServiceHeaderValue.Language, ALServiceHeaderValue.TenantName);
        }

        /// <summary>The callers send the system user's name and password through ALCommon.Encrypt.</summary>
        [WebMethod]
        public string SystemConnect(string SystemUserLoginName, string SystemUserPassword, ref string ImpersonationToken)
        {
            return new InfrastructureEngineClass().SystemConnect(ALCommon.Decrypt(SystemUserLoginName), ALCommon.Decrypt(SystemUserPassword), ref ImpersonationToken);
        }

        [WebMethod]
        public string ImpersonateUser(string LoginName, string TenantName, string ImpersonationToken, string IPAddress, string Mode, string CallerIdentity, ref ulong SessionID, ref string UserXML)
        {
            return new InfrastructureEngineClass().ImpersonateUser(LoginName, TenantName, ImpersonationToken, IPAddress, Mode, CallerIdentity, ref SessionID, ref UserXML);
        }

        [WebMethod]
        [SoapHeader("ALServiceHeaderValue")]
        public string SignOut()
        {
            return Engine().SignOut(ALServiceHeaderValue.SessionID);
        }

        [WebMethod]
        [SoapHeader("ALServiceHeaderValue")]
        public string IsSessionValid(ref bool IsValid)
        {
            return Engine().IsSessionValid(ref IsValid);
        }

        [WebMethod]
        public string GetAllTenants(ref string TenantListXml)
        {
            return InfrastructureEngineClass.GetAllTenants(ref TenantListXml);
        }

        [WebMethod]
        public string GetTenantXml(string TenantName, ref string TenantXml)
        {
            return InfrastructureEngineClass.GetTenantXml(TenantName, ref TenantXml);
        }

        [WebMethod]
        [SoapHeader("ALServiceHeaderValue")]
        public string UpdateUserPersonalizationForControl(string ScreenName, string ControlID, string ColumnName, ref string PersonalizationXML)
        {
            ALServiceHeader H = ALServiceHeaderValue;
            return new UserPersonalization(H.SessionID, H.UserID, H.Language, H.TenantName).UpdateUserPersonalizationForControl(ScreenName, ControlID, ColumnName, ref PersonalizationXML);
        }

        [WebMethod]
        [SoapHeader("ALServiceHeaderValue")]
        public string IsDataTransferConfigurationExist(string ConfigName, out bool IsExist)
        {
            ALServiceHeader H = ALServiceHeaderValue;
            return new DataTransferEngine(H.SessionID, H.UserID, H.Language, H.TenantName).IsDataTransferConfigurationExist(ConfigName, out IsExist);
        }
    }
}
