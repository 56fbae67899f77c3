using System.Web.Services;
using System.Web.Services.Protocols;
using Welbeza.Services.Engines;

namespace ALServices
{
    /// <summary>
    /// ALSearchWS.asmx (class Search of its clients): searches, handed on to WelbezaSearch
    /// as the ALServiceHeader's user, language and tenant.
    /// </summary>
    [WebService(Namespace = "Welbeza.WebServices")]
    public class ALSearchWS : WebService
    {
        public ALServiceHeader ALServiceHeaderValue;

        // The engine takes the session from the search's SESSIONINFO; some callers (e.g. the campaign-manager facade's
        // Helper) send no header.
        private WelbezaSearch Engine()
        {
            if (ALServiceHeaderValue == null)
                return new WelbezaSearch();
            return new WelbezaSearch(ALServiceHeaderValue.UserID, ALServiceHeaderValue.Language, ALServiceHeaderValue.TenantName);
        }

        [WebMethod]
        [SoapHeader("ALServiceHeaderValue")]
        public string DoSearch(string SearchXML, ref string ResultXML)
        {
            return Engine().DoSearch(SearchXML, ref ResultXML);
        }

        [WebMethod]
        [SoapHeader("ALServiceHeaderValue")]
        public string GetHierarchialData(string SearchXML, ref string ResultXML)
        {
            return Engine().GetHierarchialData(SearchXML, ref ResultXML);
        }

        [WebMethod]
        [SoapHeader("ALServiceHeaderValue")]
        public string GetHierarchialDataEx(string SearchXML, out string ResultXML)
        {
            ResultXML = null;
            return Engine().GetHierarchialDataEx(SearchXML, ref ResultXML);
        }
    }
}
