using System;
using System.Collections;
using System.Collections.Specialized;
using System.Configuration;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Xml;
using Welbeza.Framework;
using Welbeza.Services.Engines.DAMEngine;
using Welbeza.Services.WindowsService.CatalogJobProcessor;
using Welbeza.Tests.InfrastructureEngine;
using Welbeza.WebServices.ALDAMWS;
using Xunit;

namespace Welbeza.Tests.CatalogJobProcessor
{
    /// <summary>
    /// A catalog job put in the tenant by the DAM engine's DAMJob.CreateJob, run by the Cataloger's job
    /// processor and job handler against the served DAM, infrastructure and notification services.
    /// </summary>
    [Collection(ServedApplication.Collection)]
    public class JobHandlerTests : DatabaseTenant, IDisposable
    {
        private readonly string Prefix = "j" + Guid.NewGuid().ToString("N").Substring(0, 8);
        private readonly string JobFolder;

        public JobHandlerTests()
        {
            JobFolder = Path.Combine(Path.GetTempPath(), Prefix);
            Directory.CreateDirectory(JobFolder);
            Jpeg(Prefix + "a.jpg", 64, 48, 300);
            Jpeg(Prefix + "b.jpg", 120, 80, 72);
            File.WriteAllText(Path.Combine(JobFolder, Prefix + "c.xyz"), "not an image");
            File.WriteAllText(Path.Combine(JobFolder, "AssetInfo"), "<ASSETINFO><DIGITALASSET><NAME>" + Prefix + "a.jpg</NAME></DIGITALASSET><DIGITALASSET><NAME>" + Prefix
                + "b.jpg</NAME></DIGITALASSET><DIGITALASSET><NAME>" + Prefix + "c.xyz</NAME></DIGITALASSET></ASSETINFO>");
        }

        public new void Dispose()
        {
            Directory.Delete(JobFolder, true);
            base.Dispose();
        }

        /// <summary>A JPEG of the given size whose JFIF header gives its resolution in dots per inch.</summary>
        private void Jpeg(string Name, int Width, int Height, int DPI)
        {
            string FilePath = Path.Combine(JobFolder, Name);
            using (Bitmap Image = new Bitmap(Width, Height, PixelFormat.Format24bppRgb))
                Image.Save(FilePath, ImageFormat.Jpeg);
            byte[] Bytes = File.ReadAllBytes(FilePath);
            Bytes[13] = 1;
            Bytes[14] = Bytes[16] = (byte)(DPI >> 8);
            Bytes[15] = Bytes[17] = (byte)DPI;
            File.WriteAllBytes(FilePath, Bytes);
        }

        /// <summary>Creates the job through DAMJob.CreateJob and runs one pass of the job processor, as the Cataloger does.</summary>
        private string RunJob(string Status, string RetryCount)
        {
            string JobXML = "<CATALOGJOB><JOBNAME>" + Prefix + "</JOBNAME><STATUS>" + Status + "</STATUS>" + RetryCount + "<JOBPATH>" + JobFolder
                + "</JOBPATH><SENDMAILSETTINGS>ONERROR</SENDMAILSETTINGS><SENDMAILTO>admin@localhost</SENDMAILTO><CATALOGJOB_CREATOR TYPE=\"RELATION\">101</CATALOGJOB_CREATOR></CATALOGJOB>";
            Assert.Null(new DAMJob(0, 101, "English", Tenant).CreateJob(ref JobXML));

            // The processor and handler read the service's address from appSettings.
            using (new AppSetting("DAMWSURL", "http://localhost/ALServices/ALDAMWS.asmx"))
            {
                ALDAMWS DAM = new ALDAMWS { Url = ConfigurationManager.AppSettings["DAMWSURL"], ALServiceHeaderValue = new ALServiceHeader { UserID = 111111122211111, TenantName = "Welbeza", Language = "English" } };
                string FileFormats = null;
                Assert.Null(DAM.GetAllFileFormats(out FileFormats));
                XmlDocument FileFormatsDoc = new XmlDocument();
                FileFormatsDoc.LoadXml(FileFormats);

                // Mount point, versioning, thread timeout, WebServicesInstalled (1: the files are
                // stored by the object manager), cataloging preferences, XMP support, network folder.
                Hashtable TenantInfo = new Hashtable();
                TenantInfo[Tenant] = new StringCollection { JobFolder, "TRUE", "10000", "1", "", "NO", "" };
                new JobProcessor(TenantInfo, FileFormatsDoc, null, null).ProcessReadyJobs();
            }
            XmlDocument Job = new XmlDocument();
            Job.LoadXml(JobXML);
            return Job.SelectSingleNode("CATALOGJOB/CATALOGJOBID").InnerText;
        }

        private XmlDocument Search(string TargetObject, string TargetEntityXML)
        {
            string Output = null;
            Assert.Null(new OMInterface(101, "English", Tenant).GetHierarchialData("<SEARCH><TARGETOBJECT>" + TargetObject + "</TARGETOBJECT><TARGETOBJECTTYPE>ENTITY</TARGETOBJECTTYPE><AUTHORIZATIONREQUIRED>FALSE</AUTHORIZATIONREQUIRED><TARGETENTITY>"
                + TargetEntityXML + "</TARGETENTITY></SEARCH>", ref Output));
            XmlDocument Result = new XmlDocument();
            if (!string.IsNullOrEmpty(Output))
                Result.LoadXml(Output);
            return Result;
        }

        private static string Filter(string Field, string Value)
        {
            return "<FILTERLIST><FILTER><EXPRESSION>" + Field + "</EXPRESSION><OPERATOR>EQUALTO</OPERATOR><EXPRESSIONVALUE>" + Value + "</EXPRESSIONVALUE></FILTER></FILTERLIST>";
        }

        private static string Select(params string[] Fields)
        {
            string Xml = "<SELECTLIST>";
            foreach (string Field in Fields)
                Xml += "<EXPRESSION><FIELDNAME>" + Field + "</FIELDNAME><ALIAS>" + Field + "</ALIAS></EXPRESSION>";
            return Xml + "</SELECTLIST>";
        }

        private XmlDocument ReadJob(string JobID)
        {
            return Search("CATALOGJOB", Filter("CATALOGJOBID", JobID) + Select("STATUS", "NOOFPROCESSEDASSETS")
                + "<RELATIONSHIP NAME='CATALOGJOB_JOBERROR'>" + Select("ERRORMESSAGE") + "</RELATIONSHIP>");
        }

        private XmlNode ReadRendition(string AssetName)
        {
            return Search("DIGITALASSET", Filter("NAME", AssetName) + Select("NAME") + "<RELATIONSHIP NAME='DIGITALASSET_CONTENTREVISION'><RELATIONSHIP NAME='CONTENTREVISION_RENDITION'>"
                + Select("FILESIZE", "WIDTH", "HEIGHT", "DEPTH", "DPI") + "</RELATIONSHIP></RELATIONSHIP>").SelectSingleNode("//ASSETRENDITION");
        }

        [Fact]
        public void AReleasedJobCataloguesItsImagesAndLogsTheUnsupportedFile()
        {
            string JobID = RunJob("Released", "");

            XmlNode Rendition = ReadRendition(Prefix + "a.jpg");
            Assert.Equal(new FileInfo(Path.Combine(JobFolder, Prefix + "a.jpg")).Length.ToString(), Rendition["FILESIZE"].InnerText);
            Assert.Equal("64x48x24@300", Rendition["WIDTH"].InnerText + "x" + Rendition["HEIGHT"].InnerText + "x" + Rendition["DEPTH"].InnerText + "@" + Rendition["DPI"].InnerText);
            Rendition = ReadRendition(Prefix + "b.jpg");
            Assert.Equal("120x80x24@72", Rendition["WIDTH"].InnerText + "x" + Rendition["HEIGHT"].InnerText + "x" + Rendition["DEPTH"].InnerText + "@" + Rendition["DPI"].InnerText);
            Assert.Null(ReadRendition(Prefix + "c.xyz"));

            // The unsupported file fails its asset, so the job ends as Error with two assets done.
            XmlDocument Job = ReadJob(JobID);
            Assert.Equal("Error", Job.SelectSingleNode("//CATALOGJOB/STATUS").InnerText);
            Assert.Equal("2", Job.SelectSingleNode("//CATALOGJOB/NOOFPROCESSEDASSETS").InnerText);
            Assert.Contains("CATALOGJOBPROCESSOR_JOBHANDLER_FILEFORMATNOTSUPPORTED", Job.SelectSingleNode("//JOBERROR/ERRORMESSAGE").InnerXml);
            Assert.Contains(Prefix + "c.xyz", Job.SelectSingleNode("//JOBERROR/ERRORMESSAGE").InnerXml);

            // The creator asked for an e-mail on error: the notification is stamped.
            Assert.Contains("Cataloging job " + Prefix + " failed", Search("NOTIFICATION", Select("SUBJECTXML")).OuterXml);
        }

        private static void SetAdminLogin(string LoginName)
        {
            string Input = "<INPUTXML><OPERATION><OBJECTNAME>ENTITY</OBJECTNAME><METHOD>UPDATEDATA</METHOD><PARAM Name=\"INPUTXML\"><USER><USERID>101</USERID><LOGINNAME>"
                + LoginName + "</LOGINNAME></USER></PARAM></OPERATION></INPUTXML>";
            string Error = new OMInterface(101, "English", Tenant).Execute(ref Input);
            Assert.True(Error == null, Error);
        }

        [Fact]
        public void ANotificationThatCannotSignInAsAdminIsLoggedOnTheJob()
        {
            // The notification impersonates the "Admin" login, which the creator no longer has.
            string JobID;
            SetAdminLogin("admin" + Prefix);
            try
            {
                JobID = RunJob("Released", "");
            }
            finally
            {
                SetAdminLogin("admin");
            }

            Assert.Contains("CATALOGJOBPROCESSOR_JOBHANDLER_STAMPNOTIFICATIONFAILED", ReadJob(JobID).OuterXml);
        }

        [Fact]
        public void AnInProgressJobPastTheRetryLimitIsCancelled()
        {
            string JobID = RunJob("In-Progress", "<RETRYCOUNT>6</RETRYCOUNT>");

            XmlDocument Job = ReadJob(JobID);
            Assert.Equal("Cancelled", Job.SelectSingleNode("//CATALOGJOB/STATUS").InnerText);
            Assert.Contains("CATALOGJOBPROCESSOR_JOBHANDLER_MAXRETRYCOUNTREACHED", Job.SelectSingleNode("//JOBERROR/ERRORMESSAGE").InnerXml);
            Assert.Null(ReadRendition(Prefix + "a.jpg"));
        }
    }
}
