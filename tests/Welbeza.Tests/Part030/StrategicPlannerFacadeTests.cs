using Welbeza.Solutions.Facade.StrategicPlannerFacade;
using Xunit;

namespace Welbeza.Tests.Part030
{
    [Collection("FacadeSettings")]
    public class StrategicPlannerFacadeTests
    {
        [Fact]
        public void CreateForecastConfiguration_SendsSessionHeader_AndReturnsServiceAnswer()
        {
            using (SoapEndpoint ws = new SoapEndpoint("CreateForecastConfiguration",
                "<CreateForecastConfigurationResult>FC-7</CreateForecastConfigurationResult><ForecastConfigurationXML>&lt;FC ID='7'/&gt;</ForecastConfigurationXML>"))
            {
                SoapEndpoint.SetAppSetting("ALStrategicPlannerWS", ws.Url);
                ForecastConfigurationFacade facade = new ForecastConfigurationFacade("501", "42", "Acme", "English");
                string xml = "<FC/>";

                string result = facade.CreateForecastConfiguration(ref xml);

                Assert.Equal("FC-7", result);
                Assert.Equal("<FC ID='7'/>", xml);
                Assert.Contains("<SessionID>501</SessionID>", ws.RequestBody);
                Assert.Contains("<TenantName>Acme</TenantName>", ws.RequestBody);
            }
        }
    }
}
