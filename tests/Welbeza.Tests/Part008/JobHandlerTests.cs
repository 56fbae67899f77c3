using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Configuration;
using System.IO;
using System.Reflection;
using System.Xml;
using Welbeza.Services.WindowsService.CatalogJobProcessor;
using Xunit;

namespace Welbeza.Tests.Part008
{
    public class JobHandlerTests : IDisposable
    {
        private const string FileFormats = "<FILEFORMATS><FILEFORMAT><FILEFORMATID>1</FILEFORMATID><FILEEXTENSION>TXT</FILEEXTENSION><FILEFORMAT>Text</FILEFORMAT><APPLICATIONTYPE>TEXT</APPLICATIONTYPE></FILEFORMAT></FILEFORMATS>";
        private readonly string JobFolder = Path.Combine(Path.GetTempPath(), "j008_" + Guid.NewGuid().ToString("N"));
        private readonly FakeCatalogServices Services = new FakeCatalogServices();

        public JobHandlerTests()
        {
            // The handler reads its service URLs from appSettings. Under Mono the first use of a
            // proxy's settings replaces the configuration that appSettings comes from, so that
            // happens before the URLs are set.
            new Welbeza.WebServices.ALDAMWS.ALDAMWS().Dispose();
            NameValueCollection Settings = ConfigurationManager.AppSettings;
            typeof(NameObjectCollectionBase).GetProperty("IsReadOnly", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(Settings, false, null);
            Settings["DAMWSURL"] = Services.BaseUrl + "ALDAMWS.asmx";
            Settings["ALInfrastructureWS"] = Services.BaseUrl + "ALInfrastructureWS.asmx";

            Services.Replies["ImpersonateUser"] = Call => new Dictionary<string, string> { { "SessionID", "77" }, { "UserXML", "<USER><USERID>5</USERID></USER>" } };
            Services.Replies["CreateDigitalAsset"] = Call => new Dictionary<string, string> {
                { "DigitalAssetXML", Call["DigitalAssetXML", "Welbeza.WebServices"].InnerText.Replace("</DIGITALASSET>", "<DIGITALASSETID>1001</DIGITALASSETID></DIGITALASSET>") } };
            Services.Replies["LogError"] = Call => new Dictionary<string, string> { { "LogErrorXML", "<JOBERROR><ERRORID>3</ERRORID></JOBERROR>" } };

            Directory.CreateDirectory(JobFolder);
            File.WriteAllText(Path.Combine(JobFolder, "a.txt"), "hello");
            File.WriteAllText(Path.Combine(JobFolder, "AssetInfo"), "<ASSETINFO><DIGITALASSET><NAME>a.txt</NAME></DIGITALASSET><DIGITALASSET><NAME>b.xyz</NAME></DIGITALASSET></ASSETINFO>");
        }

        public void Dispose()
        {
            Services.Dispose();
            ConfigurationManager.AppSettings.Remove("DAMWSURL");
            ConfigurationManager.AppSettings.Remove("ALInfrastructureWS");
            Directory.Delete(JobFolder, true);
        }

        private static void RunJob(bool InProgress, string JobFolder, XmlElement JobNode)
        {
            // Mount point, versioning, thread timeout, WebServicesInstalled (1: no file transfer),
            // cataloging preferences, XMP support, network folder path.
            Hashtable TenantInfo = new Hashtable();
            TenantInfo["Acme"] = new StringCollection { JobFolder, "TRUE", "10000", "1", "", "NO", "" };
            JobHandler Handler = new JobHandler("TOKEN", TenantInfo, null, FileFormats, null);
            if (InProgress)
                Handler.ProcessInprogressJob(JobNode);
            else
                Handler.ProcessReleasedJob(JobNode);
        }

        private XmlElement Job(string Status, string RetryCount)
        {
            XmlDocument JobDoc = new XmlDocument();
            JobDoc.LoadXml("<CATALOGJOB TenantName=\"Acme\"><CATALOGJOBID>9</CATALOGJOBID><JOBNAME>Job1</JOBNAME><STATUS>" + Status + "</STATUS>"
                + (RetryCount == null ? "" : "<RETRYCOUNT>" + RetryCount + "</RETRYCOUNT>")
                + "<JOBPATH>" + JobFolder + "</JOBPATH><CATALOGJOB_CREATOR><USER><USERID>5</USERID><LOGINNAME>jdoe</LOGINNAME></USER></CATALOGJOB_CREATOR></CATALOGJOB>");
            return JobDoc.DocumentElement;
        }

        private string LastJobStatus()
        {
            List<XmlElement> Updates = Services.CallsOf("UpdateCatalogJob");
            XmlDocument Last = new XmlDocument();
            Last.LoadXml(Updates[Updates.Count - 1].InnerText);
            return Last.SelectSingleNode("//STATUS").InnerText;
        }

        [Fact]
        public void ReleasedJobCatalogsItsAssetsAndReportsTheUnsupportedOne()
        {
            RunJob(false, JobFolder, Job("Released", null));

            XmlDocument AssetInfo = new XmlDocument();
            AssetInfo.Load(Path.Combine(JobFolder, "AssetInfo"));
            Assert.Equal("TRUE", ((XmlElement)AssetInfo.SelectSingleNode("//DIGITALASSET[NAME='a.txt']")).GetAttribute("Cataloged"));
            Assert.Equal("", ((XmlElement)AssetInfo.SelectSingleNode("//DIGITALASSET[NAME='b.xyz']")).GetAttribute("Cataloged"));
            Assert.Single(Services.CallsOf("CreateDigitalAsset"));
            Assert.Contains("CATALOGJOBPROCESSOR_JOBHANDLER_FILEFORMATNOTSUPPORTED", Services.CallsOf("LogError")[0].InnerText);
            // One asset failed, so the job ends as Error.
            Assert.Equal("Error", LastJobStatus());
        }

        [Fact]
        public void InProgressJobPastMaxRetriesIsCancelled()
        {
            RunJob(true, JobFolder, Job("In-Progress", "6"));

            Assert.Empty(Services.CallsOf("CreateDigitalAsset"));
            Assert.Contains("MAXRETRYCOUNTREACHED", Services.CallsOf("LogError")[0].InnerText);
            Assert.Equal("Cancelled", LastJobStatus());
        }
    }
}
