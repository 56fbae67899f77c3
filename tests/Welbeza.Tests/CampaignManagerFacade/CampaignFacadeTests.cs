using System;
using System.IO;
using System.Linq;
using System.Xml;
using Microsoft.Win32;
using Welbeza.Solutions.Facade.CampaignManagerFacade.CampaignManager;
using CognitoTreatment = Welbeza.Solutions.Facade.CampaignManagerFacade.CognitoDataAccess.Treatment;
using Welbeza.Tests.DataAccessLayer;
using Welbeza.Tests.InfrastructureEngine;
using Xunit;

namespace Welbeza.Tests.CampaignManagerFacade
{
    /// <summary>
    /// A campaign created and a score definition copied through the served application (search and
    /// stand-in), and treatment content sent to a campaign engine that the served application is
    /// (file transfer and stand-in).
    /// </summary>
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

        [Fact]
        public void AScoreDefinitionThatIsNotInTheEngineIsCopiedLocallyWhenTheEngineIsAskedFor()
        {
            // SCOREDEFINITION and its folder relation stay in the tenant once made, so a second run finds them there.
            ulong newType = NewID();
            Execute("<OBJECTNAME>ENTITYTYPE</OBJECTNAME><METHOD>CREATE</METHOD><PARAM Name=\"INPUTXML\"><TYPE><TYPEID>" + newType + "</TYPEID><TYPENAME>SCOREDEFINITION</TYPENAME><PRIMARYKEY>SCOREDEFINITIONID</PRIMARYKEY><FIELDCOLLECTION>"
                + Field(newType, "ENTITY", "SCOREDEFINITIONID", "INTEGER", true) + Field(newType, "ENTITY", "SCOREDEFNAME", "STRING", false) + Field(newType, "ENTITY", "SCOREDEFCOGNITOID", "STRING", false) + "</FIELDCOLLECTION></TYPE></PARAM>");
            Execute("<OBJECTNAME>RELATION</OBJECTNAME><METHOD>ASSOCIATETYPE</METHOD><PARAM Name=\"INPUTXML\"><RELATIONSHIPTYPE><RELATIONSHIPTYPEID>" + NewID() + "</RELATIONSHIPTYPEID><RELATIONSHIPNAME>FOLDER_SCOREDEFINITION</RELATIONSHIPNAME>"
                + "<RELATIONSHIPTYPE>CHILD</RELATIONSHIPTYPE><CONTAINERTYPE>ENTITY</CONTAINERTYPE><CONTAINERTYPEID>8002</CONTAINERTYPEID><CONTAINSTYPE>ENTITY</CONTAINSTYPE><CONTAINSTYPEID>" + newType + "</CONTAINSTYPEID></RELATIONSHIPTYPE></PARAM>");
            string typeXml = null;
            new Welbeza.ObjectManager.ETFTManagement.EntityType(101, "en-US", Tenant).Read("SCOREDEFINITION", ref typeXml);
            var typeDoc = new XmlDocument();
            typeDoc.LoadXml(typeXml);
            string type = typeDoc.SelectSingleNode("//TYPEID").InnerText;
            // The source sits in a folder that has a Cognito folder, and has no Cognito ID itself.
            ulong folder = NewID(), source = NewID();
            string created = Execute("<OBJECTNAME>ENTITY</OBJECTNAME><METHOD>CREATE</METHOD><PARAM Name=\"INPUTXML\"><FOLDER><FOLDERID>" + folder + "</FOLDERID><FOLDERNAME>Scores</FOLDERNAME><FOLDERREFERENCEENTITYID>F11</FOLDERREFERENCEENTITYID></FOLDER></PARAM>")
                + Execute("<OBJECTNAME>ENTITY</OBJECTNAME><METHOD>CREATE</METHOD><PARAM Name=\"INPUTXML\"><SCOREDEFINITION><SCOREDEFINITIONID>" + source + "</SCOREDEFINITIONID><SCOREDEFNAME>Spring</SCOREDEFNAME><SCOREDEFCOGNITOID></SCOREDEFCOGNITOID></SCOREDEFINITION></PARAM>")
                + Execute("<OBJECTNAME>RELATION</OBJECTNAME><METHOD>ASSOCIATEINSTANCE</METHOD><PARAM Name=\"INPUTXML\"><ASSEMBLY><ASSEMBLYID>" + NewID() + "</ASSEMBLYID><TYPE>ENTITY</TYPE><CONTAINERID>" + folder + "</CONTAINERID><CONTAINERTYPEID>8002</CONTAINERTYPEID>"
                + "<CONTAINSID>" + source + "</CONTAINSID><CONTAINSTYPEID>" + type + "</CONTAINSTYPEID><RELATIONSHIPNAME>FOLDER_SCOREDEFINITION</RELATIONSHIPNAME></ASSEMBLY></PARAM>");
            foreach (string instance in new[] { folder + "</OBJECTID><OBJECTTYPE>ENTITY</OBJECTTYPE><OBJECTTYPENAME>FOLDER", source + "</OBJECTID><OBJECTTYPE>ENTITY</OBJECTTYPE><OBJECTTYPENAME>SCOREDEFINITION" })
                created += Execute("<OBJECTNAME>AUTHORIZATION</OBJECTNAME><METHOD>CREATE</METHOD><PARAM Name=\"INPUTXML\"><AUTHORIZATION><OBJECTINSTANCE><OBJECTID>" + instance + "</OBJECTTYPENAME>"
                    + "<ACCESSCONTROLLIST><ACCESSCONTROLENTRY><PRIVILEGENAME>READ</PRIVILEGENAME><ACCESSORTYPE>EVERYONE</ACCESSORTYPE><ACCESSORID>1</ACCESSORID></ACCESSCONTROLENTRY></ACCESSCONTROLLIST></OBJECTINSTANCE></AUTHORIZATION></PARAM>");
            Assert.True(string.IsNullOrEmpty(created), created);
            var facade = new ScoreDefinitionFacade("0", "101", Tenant, "English", "CampaignManager", "");
            string copy = "<SCOREDEFINITION><SCOREDEFNAME>Summer</SCOREDEFNAME></SCOREDEFINITION>";

            string error = facade.CopyScoreDefinition(source.ToString(), "Summer", folder.ToString(), ref copy, "", true, out string id);

            // The source was read, and the copy and the folder count were handed to the campaign manager service.
            Assert.True(error == null, error);
        }

        [Fact]
        public void AnAttachmentNamedWithAnAmpersandIsSavedByTheFileTransfer()
        {
            using (var engine = new EngineTenant())
            {
                string attachment = engine.SourceFolder("Terms & Conditions.txt") + "Terms & Conditions.txt";

                Assert.Null(engine.Treatment().CopyTreatmentAttachments("5", attachment, true, engine.Content, "EMAIL"));
                Assert.Equal("Terms & Conditions.txt", File.ReadAllText(Path.Combine(engine.Content, "TREATMENT_5", "Attachments", "Terms & Conditions.txt")));
            }
        }

        [Fact]
        public void EmailContentWithoutImagesIsCopied()
        {
            using (var engine = new EngineTenant())
            {
                Assert.Null(engine.UpdateContent(engine.SourceFolder("Email.htm")));
                Assert.Equal("Email.htm", File.ReadAllText(Path.Combine(engine.Content, "TREATMENT_5", "Email.htm")));
            }
        }

        [Fact]
        public void UpdatingTheContentAgainReplacesTheCopiedFiles()
        {
            using (var engine = new EngineTenant())
            {
                string source = engine.SourceFolder("Offer.txt");
                Assert.Null(engine.UpdateContent(source));
                File.WriteAllText(source.TrimEnd('\\') + "/Offer.txt", "changed");

                Assert.Null(engine.UpdateContent(source));
                Assert.Equal("changed", File.ReadAllText(Path.Combine(engine.Content, "TREATMENT_5", "Offer.txt")));
            }
        }

        [Fact]
        public void ASingleContentFileIsCopiedIntoANewTreatmentFolder()
        {
            using (var engine = new EngineTenant())
            {
                string source = engine.SourceFolder("Letter.txt") + "Letter.txt";

                Assert.Null(engine.UpdateContent(source));
                Assert.Null(engine.UpdateContent(source));
                Assert.Equal("Letter.txt", File.ReadAllText(Path.Combine(engine.Content, "TREATMENT_5", "Letter.txt")));
            }
        }

        /// <summary>
        /// A tenant whose campaign engine (CAMPAIGNMANAGERSETTINGS) is the served application on
        /// this machine, with a folder for treatment content, for one test.
        /// </summary>
        sealed class EngineTenant : IDisposable
        {
            readonly string m_Name = "Ce" + Guid.NewGuid().ToString("N").Substring(0, 8);
            public readonly string Content;

            public EngineTenant()
            {
                string path = ALCommon.GetTenantXMLPath(m_Name);
                Directory.CreateDirectory(Path.GetDirectoryName(path));
                File.WriteAllText(path, "<CONFIGURATION><CAMPAIGNMANAGERSETTINGS><PROTOCOL>http</PROTOCOL><WEBSERIVCEIP>localhost</WEBSERIVCEIP>"
                    + "<WEBSERIVCENAME>ALServices</WEBSERIVCENAME></CAMPAIGNMANAGERSETTINGS></CONFIGURATION>");
                Content = Path.Combine(ALCommon.GetTenantPath(m_Name), "Content");
                Directory.CreateDirectory(Content);
            }

            public CognitoTreatment Treatment()
            {
                return new CognitoTreatment("11", "7", m_Name, "en-US");
            }

            // The content of an email treatment, copied into the engine's content folder.
            public string UpdateContent(string source)
            {
                return Treatment().UpdateTreatment("5", "Spring", "d", "F40", "EMAIL", 1, source, null,
                    "s", "f", "3", true, false, Content, "http://example.com/content");
            }

            // A folder holding files that contain their own names, named as on Windows (ending in '\'):
            // Mono lists its files as the folder, '/' and the name, and the code takes what follows the last '\'.
            public string SourceFolder(params string[] files)
            {
                string folder = Path.Combine(ALCommon.GetTenantPath(m_Name), "Source" + Guid.NewGuid().ToString("N"));
                Directory.CreateDirectory(folder);
                foreach (string file in files)
                    File.WriteAllText(Path.Combine(folder, file), file);
                return folder + "\\";
            }

            public void Dispose()
            {
                Directory.Delete(ALCommon.GetTenantPath(m_Name), true);
            }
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
