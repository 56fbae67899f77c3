using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Xml;
using System.Xml.Linq;
using Microsoft.Win32;
using Welbeza.Solutions.Facade.CampaignManagerFacade.CampaignManager;
using CognitoTreatment = Welbeza.Solutions.Facade.CampaignManagerFacade.CognitoDataAccess.Treatment;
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

    /// <summary>
    /// What the campaign engine is sent, and the treatment content copied for it, with a stand-in
    /// for the engine (and, where a test points them at it, the services) on a free local port.
    /// </summary>
    [Collection(TestInstallation.Collection)]
    public class CampaignEngineRequestTests : IDisposable
    {
        readonly TestInstallation m_Install;
        readonly string m_Tenant = "Ce" + Guid.NewGuid().ToString("N").Substring(0, 8);
        readonly EngineStandIn m_Engine = new EngineStandIn();
        readonly string m_Content;

        public CampaignEngineRequestTests(TestInstallation install)
        {
            m_Install = install;
            install.WriteTenantConfiguration(m_Tenant, "<CONFIGURATION><CAMPAIGNMANAGERSETTINGS><PROTOCOL>http</PROTOCOL><WEBSERIVCEIP>"
                + m_Engine.Address + "</WEBSERIVCEIP><WEBSERIVCENAME>ALServices</WEBSERIVCENAME></CAMPAIGNMANAGERSETTINGS></CONFIGURATION>");
            m_Content = Path.Combine(install.InstalledPath, m_Tenant, "Content");
            Directory.CreateDirectory(m_Content);
        }

        public void Dispose()
        {
            m_Engine.Dispose();
        }

        [Fact]
        public void TreatmentTextReachesTheEngineAsWritten()
        {
            Assert.Null(new CognitoTreatment("11", "7", m_Tenant, "en-US").CreateTreatment("Fish & Chips", "<b>Friday</b>", "F40", "EMAIL", 2, null,
                "Tom & Jerry", "Q&A", "Sales <sales@example.com>", "3", true, out string id, false, m_Content, "http://example.com/content"));

            Assert.Equal(new[] { "CreateElement", "UpdateElement" }, m_Engine.Calls.Select(c => c.Name.LocalName));
            foreach (XElement element in m_Engine.Calls.Select(c => XElement.Parse((string)c.Elements().First()).Descendants("ELEMENT").Single()))
            {
                Assert.Equal("Fish & Chips", (string)element.Element("NAME"));
                Assert.Equal("<b>Friday</b>", (string)element.Element("DESCRIPTION"));
                Assert.Equal("Q&A", (string)element.Element("SUBJECTLINE"));
                Assert.Equal("Sales <sales@example.com>", (string)element.Element("FROMADDRESS"));
            }
            Assert.Equal("Tom & Jerry", (string)XElement.Parse((string)m_Engine.Calls[1].Elements().First()).Descendants("TEXTEMAILCONTENT").Single());
        }

        [Fact]
        public void AttachmentNamesReachTheEngineAsWritten()
        {
            string attachment = SourceFolder("Terms & Conditions.txt") + "Terms & Conditions.txt";

            Assert.Null(new CognitoTreatment("11", "7", m_Tenant, "en-US").CopyTreatmentAttachments("5", attachment, true, m_Content, "EMAIL"));

            XElement files = XElement.Parse((string)m_Engine.Calls.Single(c => c.Name.LocalName == "SaveFile").Elements().First());
            Assert.Equal(attachment, (string)files.Element("FILE").Element("PATH"));
        }

        [Fact]
        public void EmailContentWithoutImagesIsCopied()
        {
            string source = SourceFolder("Email.htm");

            Assert.Null(UpdateContent(source));
            Assert.Equal("Email.htm", File.ReadAllText(Path.Combine(m_Content, "TREATMENT_5", "Email.htm")));
        }

        [Fact]
        public void UpdatingTheContentAgainReplacesTheCopiedFiles()
        {
            string source = SourceFolder("Offer.txt");
            Assert.Null(UpdateContent(source));
            File.WriteAllText(source.TrimEnd('\\') + "/Offer.txt", "changed");

            Assert.Null(UpdateContent(source));
            Assert.Equal("changed", File.ReadAllText(Path.Combine(m_Content, "TREATMENT_5", "Offer.txt")));
        }

        [Fact]
        public void ASingleContentFileIsCopiedIntoANewTreatmentFolder()
        {
            string source = SourceFolder("Letter.txt") + "Letter.txt";

            Assert.Null(UpdateContent(source));
            Assert.Null(UpdateContent(source));
            Assert.Equal("Letter.txt", File.ReadAllText(Path.Combine(m_Content, "TREATMENT_5", "Letter.txt")));
        }

        [Fact]
        public void CopyingACampaignWithNoEngineCampaignCreatesOneWithNoRestriction()
        {
            // The searches answer that folder 40 is linked to engine folder 9 and name no engine campaign.
            m_Engine.Replies["ResultXML"] = "<FOLDERREFERENCEENTITYID>9</FOLDERREFERENCEENTITYID>";
            string input = "<CAMPAIGN><NAME>Copy</NAME></CAMPAIGN>";
            using (new WelbezaValue("WebServicesURL", "http://" + m_Engine.Address + "/ALServices/"))
            using (new WelbezaValue("IsCampaignManagerSupported", "1"))
                new CampaignFacade("11", "7", m_Tenant, "en-US", "CampaignManager", "").CopyCampaign("3", "Copy", "40", ref input, null, true, out string id);

            XElement created = XElement.Parse((string)m_Engine.Calls.Single(c => c.Name.LocalName == "CreateCampaign").Elements().First());
            Assert.Equal("0", (string)created.Descendants("RESTRICTIONS").Single());
        }

        // A folder holding files that contain their own names, named as on Windows (ending in '\'):
        // Mono lists its files as the folder, '/' and the name, and the code takes what follows the last '\'.
        string SourceFolder(params string[] files)
        {
            string folder = Path.Combine(m_Install.InstalledPath, m_Tenant, "Source" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            foreach (string file in files)
                File.WriteAllText(Path.Combine(folder, file), file);
            return folder + "\\";
        }

        string UpdateContent(string source)
        {
            return new CognitoTreatment("11", "7", m_Tenant, "en-US").UpdateTreatment("5", "Spring", "d", "F40", "EMAIL", 1, source, null,
                "s", "f", "3", true, false, m_Content, "http://example.com/content");
        }

        /// <summary>A value under SOFTWARE\WELBEZA for one test.</summary>
        sealed class WelbezaValue : IDisposable
        {
            readonly string m_Name;
            readonly object m_Old;

            public WelbezaValue(string name, string value)
            {
                using (RegistryKey key = Registry.LocalMachine.CreateSubKey(@"SOFTWARE\WELBEZA"))
                {
                    m_Name = name;
                    m_Old = key.GetValue(name);
                    key.SetValue(name, value);
                }
            }

            public void Dispose()
            {
                using (RegistryKey key = Registry.LocalMachine.CreateSubKey(@"SOFTWARE\WELBEZA"))
                {
                    if (m_Old == null) key.DeleteValue(m_Name, false);
                    else key.SetValue(m_Name, m_Old);
                }
            }
        }

        /// <summary>
        /// Answers every SOAP call as the served application's stand-in does (the call's parameters
        /// echoed, no result), with Replies' values in place of the parameters they name, and keeps the calls.
        /// </summary>
        sealed class EngineStandIn : IDisposable
        {
            readonly HttpListener m_Listener = new HttpListener();
            public readonly string Address;
            public readonly List<XElement> Calls = new List<XElement>();
            public readonly Dictionary<string, string> Replies = new Dictionary<string, string>();

            public EngineStandIn()
            {
                var probe = new TcpListener(IPAddress.Loopback, 0);
                probe.Start();
                Address = "127.0.0.1:" + ((IPEndPoint)probe.LocalEndpoint).Port;
                probe.Stop();
                m_Listener.Prefixes.Add("http://" + Address + "/");
                m_Listener.Start();
                new Thread(Serve) { IsBackground = true }.Start();
            }

            void Serve()
            {
                try
                {
                    while (true)
                    {
                        HttpListenerContext context = m_Listener.GetContext();
                        XElement envelope = XDocument.Load(context.Request.InputStream).Root;
                        XElement call = envelope.Element(envelope.Name.Namespace + "Body").Elements().First();
                        lock (Calls) Calls.Add(call);
                        var answer = new XElement(call.Name.Namespace + (call.Name.LocalName + "Response"),
                            call.Elements().Where(p => !Replies.ContainsKey(p.Name.LocalName)),
                            Replies.Select(r => new XElement(call.Name.Namespace + r.Key, r.Value)));
                        byte[] body = Encoding.UTF8.GetBytes(new XElement(envelope.Name.Namespace + "Envelope",
                            new XElement(envelope.Name.Namespace + "Body", answer)).ToString(SaveOptions.DisableFormatting));
                        context.Response.ContentType = "text/xml; charset=utf-8";
                        context.Response.OutputStream.Write(body, 0, body.Length);
                        context.Response.Close();
                    }
                }
                catch (Exception)
                {
                    // The listener was closed.
                }
            }

            public void Dispose()
            {
                m_Listener.Close();
            }
        }
    }
}
