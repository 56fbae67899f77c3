using Welbeza.Tests.Part030;
using Welbeza.WebServices.ALDAMWS;
using Xunit;

namespace Welbeza.Tests.Part001
{
    public class SoapProxyTests
    {
        [Fact]
        public void CreateSectionsOnPathSendsHeaderAndReadsOutValue()
        {
            using (var endpoint = new SoapEndpoint("CreateSectionsOnPath", "<SectionID>42</SectionID>"))
            {
                var ws = new ALDAMWS { Url = endpoint.Url, ALServiceHeaderValue = new ALServiceHeader { UserID = 7, SessionID = 9001, TenantName = "Acme", Language = "en-US" } };

                string result = ws.CreateSectionsOnPath(@"\Marketing\2024", out ulong sectionID);

                Assert.Null(result);
                Assert.Equal(42UL, sectionID);
                Assert.Contains("<UserID>7</UserID>", endpoint.RequestBody);
                Assert.Contains("<SessionID>9001</SessionID>", endpoint.RequestBody);
                Assert.Contains("<TenantName>Acme</TenantName>", endpoint.RequestBody);
                Assert.Contains(@"<SectionPath>\Marketing\2024</SectionPath>", endpoint.RequestBody);
            }
        }
    }
}
