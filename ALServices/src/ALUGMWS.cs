using System.Web.Services;
using System.Web.Services.Protocols;
using Welbeza.Services.Engines;

namespace ALServices
{
    /// <summary>
    /// ALUGMWS.asmx: users, handed on to the engines' UserGroup as the ALServiceHeader's user, language
    /// and tenant.
    /// </summary>
    [WebService(Namespace = "Welbeza.WebServices")]
    public class ALUGMWS : WebService
    {
        public ALServiceHeader ALServiceHeaderValue;

        [WebMethod]
        [SoapHeader("ALServiceHeaderValue")]
        public string GetUser(ulong UserID, string RestrictionsXML, string AssociationsXML, out string UserXML)
        {
            return new UserGroup(ALServiceHeaderValue.UserID, ALServiceHeaderValue.Language, ALServiceHeaderValue.TenantName).GetUser(UserID, RestrictionsXML, AssociationsXML, out UserXML);
        }
    }
}
