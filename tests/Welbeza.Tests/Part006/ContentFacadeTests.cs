using System.IO;
using System.Linq;
using System.Xml;
using Welbeza.Solutions.Facade.CampaignManagerFacade.CampaignManager;
using Welbeza.Tests.Part011;
using Xunit;
using static Welbeza.Tests.Part006.CampaignManagerEndpoint;

namespace Welbeza.Tests.Part006
{
    [Collection(TestInstallation.Collection)]
    public class ContentFacadeTests
    {
        readonly TestInstallation m_Install;
        public ContentFacadeTests(TestInstallation install) { m_Install = install; }

        [Fact]
        public void TestTreatmentSendsTheEngineElementAndRecipients()
        {
            using (var ws = new CampaignManagerEndpoint(m_Install, true))
            {
                ws.Replies["GetHierarchialData"] = "<ResultXML>&lt;TREATMENT&gt;&lt;TREATMENTCOGNITOELEMENTID&gt;301&lt;/TREATMENTCOGNITOELEMENTID&gt;&lt;/TREATMENT&gt;</ResultXML>";
                ws.Replies["TestElementForEmail"] = "<OutputXml>&lt;SENT&gt;1&lt;/SENT&gt;</OutputXml>";
                var facade = new TreatmentFacade("11", "7", ws.Tenant, "en-US", "CampaignManager", "");

                Assert.Null(facade.TestTreatment("5", TreatmentFacade.TestTreatmentSourceType.RecipientList, null, null, "<RECIPIENT>a@b.c</RECIPIENT>", 10, out string output));

                Assert.Equal("<SENT>1</SENT>", output);
                string input = Arg(ws.Call("ALICMService", "TestElementForEmail"), "InputXml");
                Assert.Contains("<ID>301</ID>", input);
                Assert.Contains("<MAXIMUM>10</MAXIMUM>", input);
                Assert.Contains("<RECIPIENT>a@b.c</RECIPIENT>", input);
            }
        }

        [Fact]
        public void ExtractTemplateColumnInformationStaysOutOfTheLocalRecord()
        {
            using (var ws = new CampaignManagerEndpoint(m_Install, false, false))
            {
                ws.Replies["ALCampaignManagerWS/CreateExtractTemplate"] = "<ExtractTemplateID>12</ExtractTemplateID>";
                var facade = new ExtractTemplateFacade("11", "7", ws.Tenant, "en-US", "CampaignManager", "");
                string input = "<EXTRACTTEMPLATE><NAME>T</NAME><COLUMNINFORMATIONXML><COLUMN/></COLUMNINFORMATIONXML></EXTRACTTEMPLATE>";

                facade.CreateExtractTemplate("T", "d", "40", false, default, default, ",", "", "csv", "", 0, "", false, 0, 0, "", "", "", ref input, out string id);

                Assert.Equal("12", id);
                string local = Arg(ws.Call("ALCampaignManagerWS", "CreateExtractTemplate"), "ExtractTemplateXML");
                Assert.DoesNotContain("COLUMNINFORMATIONXML", local);
                Assert.Contains(">40</FOLDER_EXTRACTTEMPLATE>", local);
            }
        }

        [Fact]
        public void AggregationIsFiledInItsFolder()
        {
            using (var ws = new CampaignManagerEndpoint(m_Install, false, false))
            {
                ws.Replies["ALCampaignManagerWS/CreateAggregation"] = "<AggregationID>13</AggregationID>";
                var facade = new AggregationFacade("11", "7", ws.Tenant, "en-US", "CampaignManager", "");
                string input = "<AGGREGATION><AGGREGATIONNAME>Total</AGGREGATIONNAME></AGGREGATION>";

                facade.CreateAggregation("40", false, ref input, out string id);

                Assert.Equal("13", id);
                Assert.Contains(">40</FOLDER_AGGREGATION>", Arg(ws.Call("ALCampaignManagerWS", "CreateAggregation"), "AggregationXML"));
                Assert.Equal(1, AggregateFunctions.GetAggregateFunction("sum"));
                Assert.Equal(0, AggregateFunctions.GetAggregateFunction("MEDIAN"));
            }
        }

        [Fact]
        public void ScoreDefinitionIsFiledInItsFolder()
        {
            using (var ws = new CampaignManagerEndpoint(m_Install, false, false))
            {
                ws.Replies["ALCampaignManagerWS/CreateScoreDefinition"] = "<ScoreDefinitionID>14</ScoreDefinitionID>";
                var facade = new ScoreDefinitionFacade("11", "7", ws.Tenant, "en-US", "CampaignManager", "");
                string input = "<SCOREDEFINITION><NAME>Risk</NAME></SCOREDEFINITION>", engineInput = null;

                facade.CreateScoreDefinition(ref input, ref engineInput, "40", false, out string id);

                Assert.Equal("14", id);
                Assert.Contains(">40</FOLDER_SCOREDEFINITION>", Arg(ws.Call("ALCampaignManagerWS", "CreateScoreDefinition"), "ScoreDefinitionXML"));
            }
        }

        [Fact]
        public void SegmentViewResultComesFromTheEngine()
        {
            using (var ws = new CampaignManagerEndpoint(m_Install, true))
            {
                ws.Replies["GetViewSetByID"] = "<OutputXml>&lt;ROWS&gt;&lt;ROW/&gt;&lt;/ROWS&gt;</OutputXml>";
                var facade = new ViewResultsFacade("11", "7", ws.Tenant, "en-US", "CampaignManager", "");

                Assert.Null(facade.ViewSegmentResultByID("S1", "V2", 25, out XmlDocument rows));

                Assert.Single(rows.SelectNodes("ROWS/ROW"));
                string input = Arg(ws.Call("ALICMService", "GetViewSetByID"), "InputXml");
                Assert.Contains("<MAXIMUM>25</MAXIMUM>", input);
                Assert.Contains("<TIMEOUT>60</TIMEOUT>", input);
            }
        }

        [Fact]
        public void NotificationNotRequiredForTheEventStampsNothing()
        {
            using (var ws = new CampaignManagerEndpoint(m_Install, false, false))
            {
                string config = Path.Combine(m_Install.InstalledPath, "Configuration", "XML", "CampaignManager", "NotificationConfiguration.xml");
                Directory.CreateDirectory(Path.GetDirectoryName(config));
                File.WriteAllText(config, "<NOTIFICATIONCONFIGURATION><EVENT TYPE='OFFERCREATED' NOTIFICATIONREQUIRED='FALSE'/></NOTIFICATIONCONFIGURATION>");
                var notification = new Notification("11", "7", ws.Tenant, "en-US", "CampaignManager", "");

                Assert.Null(notification.StampNotification("OFFER", "OFFERID", "3", "OFFERCREATED", null, null, null));

                Assert.Empty(ws.Calls);
            }
        }

        [Fact]
        public void StandardFiltersFollowTheAccessConfiguration()
        {
            using (var ws = new CampaignManagerEndpoint(m_Install, false, false))
            {
                string config = Path.Combine(m_Install.InstalledPath, ws.Tenant, "CampaignManager", "Configuration", "XML", "SolutionAccessConfiguration.xml");
                Directory.CreateDirectory(Path.GetDirectoryName(config));
                File.WriteAllText(config, "<ACCESSCONTROLS><CAMPAIGNMANAGER><OFFER><OFFER_GROUP ISRELATION='YES' ISGROUP='YES'>11</OFFER_GROUP>"
                    + "<OFFER_USER ISRELATION='YES' ISGROUP='NO'>1</OFFER_USER></OFFER></CAMPAIGNMANAGER></ACCESSCONTROLS>");
                var helper = new EntitySearchHelper("11", "7", ws.Tenant, "en-US", "CampaignManager");

                var filters = XmlDoc("<F>" + helper.GetStandardFilterList(2, "5,6", "OFFER") + "</F>").SelectNodes("F/FILTER").Cast<XmlNode>().ToList();

                Assert.Equal(new[] { "3|GROUPID|5,6|OFFER_GROUP", "4|USERID|7|OFFER_USER" },
                    filters.Select(f => f["FILTERID"].InnerText + "|" + f["EXPRESSION"].InnerText + "|" + f["EXPRESSIONVALUE"].InnerText + "|" + f["RELATIONSHIPNAME"].InnerText));
                Assert.Single(XmlDoc("<F>" + helper.GetStandardFilterList(0, "", "OFFER") + "</F>").SelectNodes("F/FILTER"));
            }
        }

        static XmlDocument XmlDoc(string xml) { var doc = new XmlDocument(); doc.LoadXml(xml); return doc; }
    }
}
