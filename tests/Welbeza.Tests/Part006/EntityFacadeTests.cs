using System.Linq;
using System.Xml;
using Welbeza.Solutions.Facade.CampaignManagerFacade.CampaignManager;
using Welbeza.Tests.Part011;
using Xunit;
using static Welbeza.Tests.Part006.CampaignManagerEndpoint;

namespace Welbeza.Tests.Part006
{
    [Collection(TestInstallation.Collection)]
    public class EntityFacadeTests
    {
        const string LinkedFolder = "<ResultXML>&lt;FOLDER&gt;&lt;FOLDERREFERENCEENTITYID&gt;77&lt;/FOLDERREFERENCEENTITYID&gt;&lt;/FOLDER&gt;</ResultXML>";
        readonly TestInstallation m_Install;
        public EntityFacadeTests(TestInstallation install) { m_Install = install; }

        [Fact]
        public void OfferLocalFailureRollsBackEngineOffer()
        {
            using (var ws = new CampaignManagerEndpoint(m_Install, true))
            {
                ws.Replies["GetHierarchialData"] = LinkedFolder;
                ws.Replies["ALICMService/CreateOffer"] = "<InputXml>&lt;ELEMENT&gt;&lt;ID&gt;601&lt;/ID&gt;&lt;/ELEMENT&gt;</InputXml>";
                ws.Replies["ALCampaignManagerWS/CreateOffer"] = "<CreateOfferResult>&lt;ERROR&gt;duplicate&lt;/ERROR&gt;</CreateOfferResult>";
                var facade = new OfferFacade("11", "7", ws.Tenant, "en-US", "CampaignManager", "");
                string input = "<OFFER><NAME>Gold</NAME></OFFER>";

                facade.CreateOffer("Gold", "d", "40", ref input, true, out string id);

                Assert.Null(id);
                Assert.Contains("<OFFERCOGNITOOFFERID>601</OFFERCOGNITOOFFERID>", Arg(ws.Call("ALCampaignManagerWS", "CreateOffer"), "OfferXML"));
                Assert.Contains("601", Arg(ws.Call("ALICMService", "DeleteOffer"), "InputXml"));
            }
        }

        [Fact]
        public void OfferFolderIsLinkedToTheEngineFolder()
        {
            using (var ws = new CampaignManagerEndpoint(m_Install, true))
            {
                ws.Replies["GetHierarchialData"] = LinkedFolder;
                ws.Replies["ALICMService/CreateFolder"] = "<InputXml>&lt;FOLDER&gt;&lt;ID&gt;88&lt;/ID&gt;&lt;/FOLDER&gt;</InputXml>";
                ws.Replies["ALCampaignManagerWS/CreateFolder"] = "<FolderID>41</FolderID>";
                var facade = new OfferFacade("11", "7", ws.Tenant, "en-US", "CampaignManager", "");
                string input = "<FOLDER><FOLDERNAME>Q3</FOLDERNAME></FOLDER>";

                Assert.Null(facade.CreateOfferFolder("Q3", "40", ref input, true, out string id));

                Assert.Equal("41", id);
                var local = ws.Call("ALCampaignManagerWS", "CreateFolder");
                Assert.Equal("40", Arg(local, "ParentFolderID"));
                Assert.Contains("<FOLDERREFERENCEENTITYID>88</FOLDERREFERENCEENTITYID>", Arg(local, "FolderXML"));
            }
        }

        [Fact]
        public void SegmentInUnlinkedFolderIsRefusedBeforeAnyWrite()
        {
            using (var ws = new CampaignManagerEndpoint(m_Install, true))
            {
                ws.Replies["GetHierarchialData"] = "<ResultXML>&lt;FOLDER/&gt;</ResultXML>";
                var facade = new SegmentationFacade("11", "7", ws.Tenant, "en-US", "CampaignManager", "");
                string input = "<SEGMENT><NAME>Young</NAME></SEGMENT>";

                string error = facade.CreateSegment("Young", "40", false, false, "<CRITERIA/>", ref input, true, out string id);

                Assert.Contains("Cognito Folder is not associated", error);
                Assert.Equal(new[] { "GetHierarchialData" }, ws.Calls.Select(c => c.Op));
            }
        }

        [Fact]
        public void WarehouseColumnsComeFromTheEngine()
        {
            using (var ws = new CampaignManagerEndpoint(m_Install, true))
            {
                ws.Replies["GetWareHouseSourceTableColumns"] = "<OutputXml>&lt;COLUMNS&gt;&lt;COLUMN&gt;AGE&lt;/COLUMN&gt;&lt;/COLUMNS&gt;</OutputXml>";
                var facade = new DataWareHouseFacade("11", "7", ws.Tenant, "en-US", "CampaignManager", "");

                Assert.Null(facade.GetDataWareHouseColumns("CUSTOMER", out XmlDocument columns));

                Assert.Equal("AGE", columns.SelectSingleNode("COLUMNS/COLUMN").InnerText);
                Assert.Contains("<TABLENAME>CUSTOMER</TABLENAME>", Arg(ws.Call("ALICMService", "GetWareHouseSourceTableColumns"), "InputXml"));
            }
        }

        [Fact]
        public void EmailServersComeFromTheEngine()
        {
            using (var ws = new CampaignManagerEndpoint(m_Install, true))
            {
                ws.Replies["GetEmailServers"] = "<EmailServerXml>&lt;SERVERS/&gt;</EmailServerXml>";
                var facade = new CampaignFacade("11", "7", ws.Tenant, "en-US", "CampaignManager", "");

                Assert.Null(facade.GetEmailServers(out string servers));

                Assert.Equal("<SERVERS/>", servers);
                var header = ws.Calls.Single().Call.Parent.Parent.Elements().First(e => e.Name.LocalName == "Header").Elements().First();
                Assert.Equal(ws.Tenant, Arg(header, "TenantName"));
            }
        }
    }
}
