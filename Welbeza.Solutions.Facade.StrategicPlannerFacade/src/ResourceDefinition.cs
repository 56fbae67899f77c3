using System;

namespace Welbeza.Solutions.Facade.ResourceManagementFacade
{
    /// <summary>
    /// Resource definition calls of the resource management web service (key ALResourceManagementWS).
    /// </summary>
    public class ResourceDefinition : Welbeza.Solutions.Facade.CommonFacade.BaseFacade
    {
        public ResourceDefinition(string SessionID, string UserID, string TenantName, string CurrentLanguage)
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

        public string UpdateResource(ref string ResourceXML)
        {
            return CreateService().UpdateResource(ref ResourceXML);
        }
    }
}
