using System;

namespace Welbeza.Solutions.Facade.TMSFacade
{
    /// <summary>
    /// Named hierarchy (taxonomy) calls of the TMS web service (key ALTMSWS).
    /// </summary>
    public class NHFacade : Welbeza.Solutions.Facade.CommonFacade.BaseFacade
    {
        public NHFacade(string SessionID, string UserID, string TenantName, string CurrentLanguage)
            : base(SessionID, UserID, TenantName, CurrentLanguage)
        {
        }

        private Welbeza.WebServices.ALTMSWS.ALTMSWS CreateService()
        {
            Welbeza.WebServices.ALTMSWS.ALTMSWS objService = new Welbeza.WebServices.ALTMSWS.ALTMSWS();
            Welbeza.WebServices.ALTMSWS.ALServiceHeader objHeader = new Welbeza.WebServices.ALTMSWS.ALServiceHeader();
            objHeader.SessionID = Convert.ToUInt64(SessionID);
            objHeader.UserID = Convert.ToUInt64(UserID);
            objHeader.TenantName = TenantName;
            objHeader.Language = CurrentLanguage;
            objHeader.SolutionName = SolutionName;
            objService.ALServiceHeaderValue = objHeader;
            string strURL = GetWebServiceURL("ALTMSWS");
            if (strURL != null)
            {
                objService.Url = strURL;
            }
            return objService;
        }

        public string GetNamedHierarchyValues(string NamedHierarchyName, bool IncludeInactive, bool FlatList, out string NamedHierarchyValuesXML)
        {
            return CreateService().GetNamedHierarchyValues(NamedHierarchyName, IncludeInactive, FlatList, out NamedHierarchyValuesXML);
        }

        public string GetNamedHierarchyValues(string NamedHierarchyID, bool IncludeInactive, ref string NamedHierarchyValuesXML)
        {
            return CreateService().GetNamedHierarchyValues(NamedHierarchyID, IncludeInactive, ref NamedHierarchyValuesXML);
        }

        public string GetFlattenedNamedHierarchyValues(string NamedHierarchyRequestXML, ref string QueryString)
        {
            return CreateService().GetFlattenedNamedHierarchyValues(NamedHierarchyRequestXML, ref QueryString);
        }

        public string prepareTreeXMLFromNamedHierarchy(string NamedHierarchyValuesXML, string SelectedValues, out string TreeXML)
        {
            return CreateService().prepareTreeXMLFromNamedHierarchy(NamedHierarchyValuesXML, SelectedValues, out TreeXML);
        }

        public string GetAssociatedNamedHierarchy(string SchemaID, ref string NamedHierarchyXML)
        {
            return CreateService().GetAssociatedNamedHierarchy(SchemaID, ref NamedHierarchyXML);
        }
    }
}
