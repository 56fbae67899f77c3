using System;

namespace Welbeza.Solutions.Facade.CommonFacade
{
    /// <summary>
    /// Runs the configured searches (flat and hierarchical) through the search web service (key ALSearchWS); the status XML is returned, the data comes back in the reference argument.
    /// </summary>
    public class SearchConfiguration : Welbeza.Solutions.Facade.CommonFacade.BaseFacade
    {
        public SearchConfiguration(string SessionID, string UserID, string TenantName, string CurrentLanguage)
            : base(SessionID, UserID, TenantName, CurrentLanguage)
        {
        }

        /// <summary>
        /// Whether the caller wants time-stamp references in the result; recorded only, the
        /// search XML the caller builds decides what the service returns.
        /// </summary>
        public bool TimeStampReference { get; set; }

        private Welbeza.WebServices.ALSearchWS.Search CreateService()
        {
            Welbeza.WebServices.ALSearchWS.Search objService = new Welbeza.WebServices.ALSearchWS.Search();
            Welbeza.WebServices.ALSearchWS.ALServiceHeader objHeader = new Welbeza.WebServices.ALSearchWS.ALServiceHeader();
            objHeader.SessionID = Convert.ToUInt64(SessionID);
            objHeader.UserID = Convert.ToUInt64(UserID);
            objHeader.TenantName = TenantName;
            objHeader.Language = CurrentLanguage;
            objHeader.SolutionName = SolutionName;
            objService.ALServiceHeaderValue = objHeader;
            string strURL = GetWebServiceURL("ALSearchWS");
            if (strURL != null)
            {
                objService.Url = strURL;
            }
            return objService;
        }

        public string DoSearch(string SearchXML, ref string ResultXML)
        {
            return CreateService().DoSearch(SearchXML, ref ResultXML);
        }

        public string GetHierarchialData(string SearchXML, ref string ResultXML)
        {
            return CreateService().GetHierarchialData(SearchXML, ref ResultXML);
        }

        public string GetHierarchialDataEx(string SearchXML, out string ResultXML)
        {
            return CreateService().GetHierarchialDataEx(SearchXML, out ResultXML);
        }
    }
}
