using Welbeza.Solutions.Facade.PMFacade;
using Welbeza.Tests.Part030;
using Xunit;

namespace Welbeza.Tests.Part024
{
    [Collection("FacadeSettings")]
    public class PMFacadeTests
    {
        public PMFacadeTests()
        {
            // The first web-service client made in the process reloads the configuration (and with
            // it appSettings); make one before a test sets the endpoint's URL.
            new PMFacadeClass("1", "2", "Acme", "English");
        }

        [Fact]
        public void GetPackageDefinitionByID_SendsIdAndSessionHeader_ReturnsPackageXml()
        {
            using (SoapEndpoint ws = new SoapEndpoint("GetPackageDefinitionByID",
                "<PackageDefinitionXML>&lt;PACKAGEDEFINITION ID='9'/&gt;</PackageDefinitionXML>"))
            {
                SoapEndpoint.SetAppSetting("ALProcessManagerWS", ws.Url);
                PMFacadeClass facade = new PMFacadeClass("501", "42", "Acme", "English");

                string status = facade.GetPackageDefinitionByID(9, out string xml);

                Assert.Null(status);
                Assert.Equal("<PACKAGEDEFINITION ID='9'/>", xml);
                Assert.Contains("<PackageDefinitionID>9</PackageDefinitionID>", ws.RequestBody);
                Assert.Contains("<SessionID>501</SessionID>", ws.RequestBody);
                Assert.Contains("<TenantName>Acme</TenantName>", ws.RequestBody);
            }
        }
    }
}
