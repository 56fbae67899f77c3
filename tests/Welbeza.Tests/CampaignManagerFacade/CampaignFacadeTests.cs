using System;
using System.IO;
using System.Linq;
using System.Xml;
using Microsoft.Win32;
using Welbeza.Solutions.Facade.CampaignManagerFacade.CampaignManager;
using Welbeza.Tests.DataAccessLayer;
using Welbeza.Tests.InfrastructureEngine;
using Xunit;

namespace Welbeza.Tests.CampaignManagerFacade
{
    /// <summary>A campaign created through the served application (search and stand-in).</summary>
    [Collection(ServedApplication.Collection)]
    public class CampaignFacadeTests : DatabaseTenant
    {
        [Fact]
        public void ACampaignIsCreatedLocallyInItsFolder()
        {
            var facade = new CampaignFacade("0", "101", Tenant, "English", "CampaignManager", "");
            string input = "<CAMPAIGN><NAME>Spring</NAME></CAMPAIGN>";

            Assert.Null(facade.CreateCampaign("Spring", "d", "C1", CampaignFacade.CampaignIndividualsInclusionRule.None, "40", null, ref input, false, out string id));

            Assert.Contains("<FOLDER_CAMPAIGN TYPE='RELATION' DISASSOCIATE='FALSE' PARENTID='TRUE'>40</FOLDER_CAMPAIGN></CAMPAIGN>", input);
            // Without the campaign engine the engine calls are refused before any request.
            Assert.Contains("<ERROR>", facade.GetEmailServers(out string servers));
        }
    }

    /// <summary>The campaign manager's own rules, read from the installation's configuration.</summary>
    [Collection(TestInstallation.Collection)]
    public class CampaignConfigurationTests
    {
        readonly TestInstallation m_Install;
        readonly string m_Tenant = "Cm" + Guid.NewGuid().ToString("N").Substring(0, 8);

        public CampaignConfigurationTests(TestInstallation install)
        {
            m_Install = install;
            install.WriteTenantConfiguration(m_Tenant, "<CONFIGURATION><STARTDAYOFWEEK>Monday</STARTDAYOFWEEK></CONFIGURATION>");
        }

        [Fact]
        public void EngineSupportedWithoutEngineSettingsFailsAtConstruction()
        {
            using (RegistryKey key = Registry.LocalMachine.CreateSubKey(@"SOFTWARE\WELBEZA"))
            {
                object old = key.GetValue("IsCampaignManagerSupported");
                key.SetValue("IsCampaignManagerSupported", "1");
                try
                {
                    var ex = Assert.ThrowsAny<Exception>(() => new CampaignFacade("11", "7", m_Tenant, "en-US", "CampaignManager", ""));
                    Assert.Contains("Campaign Manager Seetings not defined", ex.Message);
                }
                finally
                {
                    if (old == null) key.DeleteValue("IsCampaignManagerSupported", false);
                    else key.SetValue("IsCampaignManagerSupported", old);
                }
            }
        }

        [Fact]
        public void NotificationNotRequiredForTheEventStampsNothing()
        {
            string config = Path.Combine(m_Install.InstalledPath, "Configuration", "XML", "CampaignManager", "NotificationConfiguration.xml");
            Directory.CreateDirectory(Path.GetDirectoryName(config));
            File.WriteAllText(config, "<NOTIFICATIONCONFIGURATION><EVENT TYPE='OFFERCREATED' NOTIFICATIONREQUIRED='FALSE'/></NOTIFICATIONCONFIGURATION>");

            // No service runs in this collection: a search or stamp would fail.
            Assert.Null(new Notification("11", "7", m_Tenant, "en-US", "CampaignManager", "").StampNotification("OFFER", "OFFERID", "3", "OFFERCREATED", null, null, null));
        }

        [Fact]
        public void StandardFiltersFollowTheAccessConfiguration()
        {
            string config = Path.Combine(m_Install.InstalledPath, m_Tenant, "CampaignManager", "Configuration", "XML", "SolutionAccessConfiguration.xml");
            Directory.CreateDirectory(Path.GetDirectoryName(config));
            File.WriteAllText(config, "<ACCESSCONTROLS><CAMPAIGNMANAGER><OFFER><OFFER_GROUP ISRELATION='YES' ISGROUP='YES'>11</OFFER_GROUP>"
                + "<OFFER_USER ISRELATION='YES' ISGROUP='NO'>1</OFFER_USER></OFFER></CAMPAIGNMANAGER></ACCESSCONTROLS>");
            var helper = new EntitySearchHelper("11", "7", m_Tenant, "en-US", "CampaignManager");

            var filters = Filters(helper.GetStandardFilterList(2, "5,6", "OFFER"));

            Assert.Equal(new[] { "3|GROUPID|5,6|OFFER_GROUP", "4|USERID|7|OFFER_USER" },
                filters.Select(f => f["FILTERID"].InnerText + "|" + f["EXPRESSION"].InnerText + "|" + f["EXPRESSIONVALUE"].InnerText + "|" + f["RELATIONSHIPNAME"].InnerText));
            Assert.Single(Filters(helper.GetStandardFilterList(0, "", "OFFER")));
        }

        static XmlElement[] Filters(string xml)
        {
            var doc = new XmlDocument();
            doc.LoadXml("<F>" + xml + "</F>");
            return doc.SelectNodes("F/FILTER").Cast<XmlElement>().ToArray();
        }
    }
}
