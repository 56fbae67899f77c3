using System;

namespace Welbeza.Solutions.Facade.ResourceManagementFacade
{
    /// <summary>
    /// Resource request calls of the resource management web service (key ALResourceManagementWS).
    /// </summary>
    public class ResourceRequest : Welbeza.Solutions.Facade.CommonFacade.BaseFacade
    {
        public ResourceRequest(string SessionID, string UserID, string TenantName, string CurrentLanguage)
            : base(SessionID, UserID, TenantName, CurrentLanguage)
        {
        }

        private Welbeza.Solutions.Facade.StrategicPlannerFacade.WSReferences.ALResourceManagementWS.ALResourceManagementWS CreateService()
        {
            Welbeza.Solutions.Facade.StrategicPlannerFacade.WSReferences.ALResourceManagementWS.ALResourceManagementWS objService = new Welbeza.Solutions.Facade.StrategicPlannerFacade.WSReferences.ALResourceManagementWS.ALResourceManagementWS();
            Welbeza.Solutions.Facade.StrategicPlannerFacade.WSReferences.ALResourceManagementWS.ALServiceHeader objHeader = new Welbeza.Solutions.Facade.StrategicPlannerFacade.WSReferences.ALResourceManagementWS.ALServiceHeader();
            objHeader.SessionID = Convert.ToUInt64(SessionID);
            objHeader.UserID = Convert.ToUInt64(UserID);
            objHeader.TenantName = TenantName;
            objHeader.Language = CurrentLanguage;
            objHeader.SolutionName = SolutionName;
            objService.ALServiceHeaderValue = objHeader;
            string strURL = GetWebServiceURL("ALResourceManagementWS");
            if (strURL != null)
            {
                objService.Url = strURL;
            }
            return objService;
        }

        public string CreateResourceRequests(ref string ResourceRequestXML)
        {
            return CreateService().CreateResourceRequests(ref ResourceRequestXML);
        }

        public string DeleteResourceRequests(string ResourceRequestXML)
        {
            return CreateService().DeleteResourceRequests(ResourceRequestXML);
        }

        public string UpdateResourceRequests(ref string ResourceRequestXML)
        {
            return CreateService().UpdateResourceRequests(ref ResourceRequestXML);
        }
    }
}
