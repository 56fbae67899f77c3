using System;

namespace Welbeza.Solutions.Facade.InfrastructureFacade
{
    /// <summary>
    /// User personalization calls of the infrastructure web service (key ALInfrastructureWS).
    /// </summary>
    public class InfrastructureFacadeClass : Welbeza.Solutions.Facade.CommonFacade.BaseFacade
    {
        public InfrastructureFacadeClass(string SessionID, string UserID, string TenantName, string CurrentLanguage)
            : base(SessionID, UserID, TenantName, CurrentLanguage)
        {
        }

        private Welbeza.WebServices.ALInfrastructureWS.InfrastructureService CreateService()
        {
            Welbeza.WebServices.ALInfrastructureWS.InfrastructureService objService = new Welbeza.WebServices.ALInfrastructureWS.InfrastructureService();
            Welbeza.WebServices.ALInfrastructureWS.ALServiceHeader objHeader = new Welbeza.WebServices.ALInfrastructureWS.ALServiceHeader();
            objHeader.SessionID = Convert.ToUInt64(SessionID);
            objHeader.UserID = Convert.ToUInt64(UserID);
            objHeader.TenantName = TenantName;
            objHeader.Language = CurrentLanguage;
            objHeader.SolutionName = SolutionName;
            objService.ALServiceHeaderValue = objHeader;
            string strURL = GetWebServiceURL("ALInfrastructureWS");
            if (strURL != null)
            {
                objService.Url = strURL;
            }
            return objService;
        }

        public string UpdateUserPersonalizationForControl(string ScreenName, string ControlID, string ColumnName, ref string PersonalizationXML)
        {
            return CreateService().UpdateUserPersonalizationForControl(ScreenName, ControlID, ColumnName, ref PersonalizationXML);
        }

        /// <summary>
        /// Whether the facade's session (SessionID of this facade) is still valid.
        /// </summary>
        public string IsSessionValid(out bool IsValid)
        {
            IsValid = false;
            return CreateService().IsSessionValid(ref IsValid);
        }
    }
}
