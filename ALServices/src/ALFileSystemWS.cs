using System.Web.Services;
using System.Web.Services.Protocols;
using Welbeza.Services.Engines;

namespace ALServices
{
    /// <summary>
    /// ALFileSystemWS.asmx: the files of an object, handed on to the engines' ALFile as the
    /// ALServiceHeader's user, language and tenant.
    /// </summary>
    [WebService(Namespace = "Welbeza.WebServices")]
    public class ALFileSystemWS : WebService
    {
        public ALServiceHeader ALServiceHeaderValue;

        [WebMethod]
        [SoapHeader("ALServiceHeaderValue")]
        public string GetFile(ref string FileSystemXML)
        {
            return new ALFile(ALServiceHeaderValue.UserID, ALServiceHeaderValue.Language, ALServiceHeaderValue.TenantName).GetFile(ref FileSystemXML);
        }
    }
}
