using System.Web.Services;
using System.Web.Services.Protocols;
using Welbeza.Services.Engines;

namespace ALServices
{
    /// <summary>
    /// ALSearchWS.asmx (class Search of its clients): searches, handed on to WelbezaSearch (012)
    /// as the ALServiceHeader's user, language and tenant.
    /// </summary>
    [WebService(Namespace = "Welbeza.WebServices")]
    public class ALSearchWS : WebService
    {
        public ALServiceHeader ALServiceHeaderValue;

        /// <summary>The engine reads the user, language and tenant of the search's SESSIONINFO, so a
        /// caller may send no header (the scheduler, 002).</summary>
        private WelbezaSearch Engine()
        {
            return ALServiceHeaderValue == null ? new WelbezaSearch()
                : new WelbezaSearch(ALServiceHeaderValue.UserID, ALServiceHeaderValue.Language, ALServiceHeaderValue.TenantName);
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
