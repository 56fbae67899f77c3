using System;

namespace Welbeza.Solutions.Facade.CurrencyConversionFacade
{
    /// <summary>
    /// Currency conversion through the currency web service (key ALCurrencyConversionWS).
    /// </summary>
    public class CurrencyConversionClass : Welbeza.Solutions.Facade.CommonFacade.BaseFacade
    {
        public CurrencyConversionClass(string SessionID, string UserID, string TenantName, string CurrentLanguage)
            : base(SessionID, UserID, TenantName, CurrentLanguage)
        {
        }

        private Welbeza.Solutions.Facade.StrategicPlannerFacade.WSReferences.ALCurrencyConversionWS.ALCurrencyConversionWS CreateService()
        {
            Welbeza.Solutions.Facade.StrategicPlannerFacade.WSReferences.ALCurrencyConversionWS.ALCurrencyConversionWS objService = new Welbeza.Solutions.Facade.StrategicPlannerFacade.WSReferences.ALCurrencyConversionWS.ALCurrencyConversionWS();
            Welbeza.Solutions.Facade.StrategicPlannerFacade.WSReferences.ALCurrencyConversionWS.ALServiceHeader objHeader = new Welbeza.Solutions.Facade.StrategicPlannerFacade.WSReferences.ALCurrencyConversionWS.ALServiceHeader();
            objHeader.SessionID = Convert.ToUInt64(SessionID);
            objHeader.UserID = Convert.ToUInt64(UserID);
            objHeader.TenantName = TenantName;
            objHeader.Language = CurrentLanguage;
            objHeader.SolutionName = SolutionName;
            objService.ALServiceHeaderValue = objHeader;
            string strURL = GetWebServiceURL("ALCurrencyConversionWS");
            if (strURL != null)
            {
                objService.Url = strURL;
            }
            return objService;
        }

        public string ConvertToCurrencyType(string InputXML, string CurrencyType, System.DateTime ConversionDate, out string ConvertedXML)
        {
            return CreateService().ConvertToCurrencyType(InputXML, CurrencyType, ConversionDate, out ConvertedXML);
        }
    }
}
