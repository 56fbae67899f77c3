using System.Web.Services;
using System.Web.Services.Protocols;
using Welbeza.Services.Engines;

namespace ALServices
{
    /// <summary>
    /// ALFileTransferWS.asmx: the Cataloger's file transfer, the same FileTransfer as ALMTOMWS.
    /// </summary>
    [WebService(Namespace = "Welbeza.WebServices")]
    public class ALFileTransferWS : WebService
    {
        public ALServiceHeader ALServiceHeaderValue;

        [WebMethod]
        [SoapHeader("ALServiceHeaderValue")]
        public string SaveFile(ref string FileCollectionXML)
        {
            return new FileTransfer(ALServiceHeaderValue).SaveFile(ref FileCollectionXML);
        }
    }
}
