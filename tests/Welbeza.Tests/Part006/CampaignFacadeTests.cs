using System;
using System.Linq;
using Welbeza.Solutions.Facade.CampaignManagerFacade.CampaignManager;
using Welbeza.Tests.Part011;
using Xunit;
using static Welbeza.Tests.Part006.CampaignManagerEndpoint;

namespace Welbeza.Tests.Part006
{
    [Collection(TestInstallation.Collection)]
    public class CampaignFacadeTests
    {
        readonly TestInstallation m_Install;
        public CampaignFacadeTests(TestInstallation install) { m_Install = install; }

        [Fact]
        public void CreateCampaignWritesToEngineThenLocally()
        {
            using (var ws = new CampaignManagerEndpoint(m_Install, engineSupported: true))
            {
                ws.Replies["GetHierarchialData"] = "<ResultXML>&lt;FOLDER&gt;&lt;FOLDERREFERENCEENTITYID&gt;77&lt;/FOLDERREFERENCEENTITYID&gt;&lt;/FOLDER&gt;</ResultXML>";
                ws.Replies["ALICMService/CreateCampaign"] = "<InputXml>&lt;INPUTXML&gt;&lt;OPERATION&gt;&lt;PARAM&gt;&lt;CAMPAIGN&gt;&lt;ID&gt;501&lt;/ID&gt;&lt;/CAMPAIGN&gt;&lt;/PARAM&gt;&lt;/OPERATION&gt;&lt;/INPUTXML&gt;</InputXml>";
                ws.Replies["ALCampaignManagerWS/CreateCampaign"] = "<CampaignID>9</CampaignID>";
                var facade = new CampaignFacade("11", "7", ws.Tenant, "en-US", "CampaignManager", "");
                string input = "<CAMPAIGN><NAME>Spring</NAME></CAMPAIGN>";

                string error = facade.CreateCampaign("Spring", "d", "C1", CampaignFacade.CampaignIndividualsInclusionRule.None, "40", null, ref input, true, out string id);

                Assert.Null(error);
                Assert.Equal("9", id);
                Assert.Contains("<NAME>Spring</NAME>", Arg(ws.Call("ALICMService", "CreateCampaign"), "InputXml"));
                Assert.Contains("<FOLDERID>B77</FOLDERID>", Arg(ws.Call("ALICMService", "CreateCampaign"), "InputXml"));
                string local = Arg(ws.Call("ALCampaignManagerWS", "CreateCampaign"), "CampaignXML");
                Assert.Contains("<CAMPAIGNCOGNITOCAMPAIGNID>501</CAMPAIGNCOGNITOCAMPAIGNID>", local);
                Assert.Contains(">40</FOLDER_CAMPAIGN>", local);
                Assert.Contains("UpdateFolder", ws.Ops("ALCampaignManagerWS"));
            }
        }

        [Fact]
        public void EngineNotSupportedSkipsEngineAndWritesLocally()
        {
            using (var ws = new CampaignManagerEndpoint(m_Install, engineSupported: false, engineSettings: false))
            {
                ws.Replies["ALCampaignManagerWS/CreateCampaign"] = "<CampaignID>9</CampaignID>";
                var facade = new CampaignFacade("11", "7", ws.Tenant, "en-US", "CampaignManager", "");
                string input = "<CAMPAIGN><NAME>Spring</NAME></CAMPAIGN>";

                Assert.Null(facade.CreateCampaign("Spring", "d", "C1", CampaignFacade.CampaignIndividualsInclusionRule.None, "40", null, ref input, false, out string id));

                Assert.Equal("9", id);
                Assert.Empty(ws.Ops("ALICMService"));
                Assert.Contains("<ERROR>", facade.GetEmailServers(out string servers));
                Assert.Empty(ws.Ops("ALICMService"));
            }
        }

        [Fact]
        public void EngineSupportedWithoutEngineSettingsFailsAtConstruction()
        {
            using (var ws = new CampaignManagerEndpoint(m_Install, engineSupported: true, engineSettings: false))
            {
                var ex = Assert.ThrowsAny<Exception>(() => new CampaignFacade("11", "7", ws.Tenant, "en-US", "CampaignManager", ""));
                Assert.Contains("Campaign Manager Seetings not defined", ex.Message);
            }
        }
    }
}
