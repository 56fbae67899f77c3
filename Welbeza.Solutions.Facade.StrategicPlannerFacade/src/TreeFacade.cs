using System;

namespace Welbeza.Solutions.Facade.CommonFacade
{
    /// <summary>
    /// Tree widgets (regions, currencies) of a solution, from the tree web service (key ALTreeWS).
    /// </summary>
    public class TreeFacade : Welbeza.Solutions.Facade.CommonFacade.BaseFacade
    {
        public TreeFacade(string SessionID, string UserID, string TenantName, string CurrentLanguage)
            : base(SessionID, UserID, TenantName, CurrentLanguage)
        {
        }

        private Welbeza.Solutions.Facade.StrategicPlannerFacade.WSReferences.ALTreeWS.ALTreeWS CreateService()
        {
            Welbeza.Solutions.Facade.StrategicPlannerFacade.WSReferences.ALTreeWS.ALTreeWS objService = new Welbeza.Solutions.Facade.StrategicPlannerFacade.WSReferences.ALTreeWS.ALTreeWS();
            Welbeza.Solutions.Facade.StrategicPlannerFacade.WSReferences.ALTreeWS.ALServiceHeader objHeader = new Welbeza.Solutions.Facade.StrategicPlannerFacade.WSReferences.ALTreeWS.ALServiceHeader();
            objHeader.SessionID = Convert.ToUInt64(SessionID);
            objHeader.UserID = Convert.ToUInt64(UserID);
            objHeader.TenantName = TenantName;
            objHeader.Language = CurrentLanguage;
            objHeader.SolutionName = SolutionName;
            objService.ALServiceHeaderValue = objHeader;
            string strURL = GetWebServiceURL("ALTreeWS");
            if (strURL != null)
            {
                objService.Url = strURL;
            }
            return objService;
        }

        public string GetTree(string SolutionName, string WidgetName, string TreeName, out string TreeXML)
        {
            return CreateService().GetTree(SolutionName, WidgetName, TreeName, out TreeXML);
        }
    }
}
