using System.Web.Services;
using System.Web.Services.Protocols;
using Welbeza.Services.Engines;

namespace ALServices
{
    /// <summary>
    /// ALMTOMWS.asmx: sends files to and fetches them from this machine (FileTransfer), as the
    /// ALServiceHeader's tenant and session.
    /// </summary>
    [WebService(Namespace = "Welbeza.WebServices")]
    public class ALMTOMWS : WebService
    {
        public ALServiceHeader ALServiceHeaderValue;

        [WebMethod]
        [SoapHeader("ALServiceHeaderValue")]
        public string SaveFile(ref string FileCollectionXML)
        {
            return new FileTransfer(ALServiceHeaderValue).SaveFile(ref FileCollectionXML);
        }

        [WebMethod]
        [SoapHeader("ALServiceHeaderValue")]
        public string GetFile(ref string FileCollectionXML)
        {
            return new FileTransfer(ALServiceHeaderValue).GetFile(ref FileCollectionXML);
        }
    }
}
