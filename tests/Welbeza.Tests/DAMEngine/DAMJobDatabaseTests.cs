using System;
using System.IO;
using System.Xml;
using Welbeza.Framework;
using Welbeza.Services.Engines.DAMEngine;
using Xunit;

namespace Welbeza.Tests.DAMEngine
{
    /// <summary>
    /// A DAM job on the PostgreSQL tenant of setup-tenant.sh: the rendition a digital asset was
    /// stored with (its file recorded by the object manager) is moved into the job folder and the
    /// job is queued for the media processor that MediaRequestRouter.xml names.
    /// </summary>
    [Collection(DataAccessLayer.TestInstallation.Collection)]
    public class DAMJobDatabaseTests : InfrastructureEngine.DatabaseTenant
    {
        [Fact]
        public void ProcessJobQueuesTheStoredRenditionForTheMediaProcessor()
        {
            string folder = Path.Combine(Path.GetTempPath(), "welbeza-damjob-" + Guid.NewGuid().ToString("N"));
            string router = Path.Combine(ALCommon.GetConfigurationXMLPath(), "MediaRequestRouter.xml");
            string saved = File.Exists(router) ? File.ReadAllText(router) : null;
            AppSetting setting = null;
            try
            {
                Directory.CreateDirectory(folder);
                File.WriteAllText(Path.Combine(folder, "r.jpg"), "image");
                string asset = "<DIGITALASSET><NAME>r.jpg</NAME><MARKEDASDELETED>0</MARKEDASDELETED><DIGITALASSET_CONTENTREVISION TYPE=\"RELATION\"><CONTENTREVISION><CONTENTREVISION_RENDITION TYPE=\"RELATION\"><ASSETRENDITION>" +
                    "<NAME>r.jpg</NAME><RENDITIONTYPE>Original</RENDITIONTYPE><FILEFORMAT>JPEG</FILEFORMAT><FILESYSTEM><FILE><NAME>r.jpg</NAME><PATH>" + Path.Combine(folder, "r.jpg") +
                    "</PATH><FIELDNAME>ACTUALFILE</FIELDNAME></FILE></FILESYSTEM></ASSETRENDITION></CONTENTREVISION_RENDITION></CONTENTREVISION></DIGITALASSET_CONTENTREVISION></DIGITALASSET>";
                Assert.Null(new DigitalAsset(0, 101, "English", Tenant).CreateDigitalAsset(false, ref asset));
                XmlDocument assetDoc = new XmlDocument();
                assetDoc.LoadXml(asset);

                string process = "<INPUTXML><OPERATION><OBJECTNAME>ENTITY</OBJECTNAME><METHOD>CREATEDATA</METHOD><PARAM Name=\"INPUTXML\"><DAMASSETPROCESS><PROCESSNAME>DAMCOPY</PROCESSNAME><BLOCKING>0</BLOCKING></DAMASSETPROCESS></PARAM></OPERATION></INPUTXML>";
                Assert.Null(new OMInterface(101, "English", Tenant).Execute(ref process));
                string job = "<DAMJOB><JOBNAME>Copy</JOBNAME><STATUS>Released</STATUS><SUBMISSIONTIME>2026-01-01</SUBMISSIONTIME><INPUTXML><BATCHDOWNLOAD><ASSET><ASSETRENDITIONID>" +
                    assetDoc.SelectSingleNode("//ASSETRENDITIONID").InnerText + "</ASSETRENDITIONID><DIGITALASSETID>" + assetDoc.SelectSingleNode("//DIGITALASSETID").InnerText +
                    "</DIGITALASSETID><NAME>r.jpg</NAME><ORGFILEFORMAT>JPEG</ORGFILEFORMAT></ASSET></BATCHDOWNLOAD></INPUTXML><CONFIGXML><CONFIG/></CONFIGXML><DAMJOB_DAMASSETPROCESS TYPE=\"RELATION\">" +
                    ALCommon.GetInnerValue(ref process, "<DAMASSETPROCESSID>", "</DAMASSETPROCESSID>") + "</DAMJOB_DAMASSETPROCESS></DAMJOB>";
                DAMJob engine = new DAMJob(0, 101, "English", Tenant);
                Assert.Null(engine.CreateJob(ref job));

                File.WriteAllText(router, "<MEDIAPROCESSORS><MEDIAPROCESSOR SOLUTIONNAME=\"DAM\"><APPLICATION TYPE=\"SIMULTANEOUSDOWNLOAD_APP\"><MEDIAPROCESSORQPATH>" + Path.Combine(folder, "queue") +
                    "</MEDIAPROCESSORQPATH></APPLICATION></MEDIAPROCESSOR></MEDIAPROCESSORS>");
                setting = new AppSetting("DefaultPath", folder);
                string error = engine.ProcessJob(Convert.ToUInt64(ALCommon.GetInnerValue(ref job, "<DAMJOBID>", "</DAMJOBID>")));
                Assert.True(error == null, error);

                string request = File.ReadAllText(Assert.Single(Directory.GetFiles(Path.Combine(folder, "queue"))));
                Assert.Contains("<DOWNLOADFILENAME>r.jpg_1.jpeg</DOWNLOADFILENAME>", request);
                Assert.Contains("<PROCESSORNAME>DAMCOPY</PROCESSORNAME>", request);
                Assert.Single(Directory.GetFiles(folder, "r.jpg_1.jpeg", SearchOption.AllDirectories));
            }
            finally
            {
                setting?.Dispose();
                if (saved == null) File.Delete(router); else File.WriteAllText(router, saved);
                Directory.Delete(folder, true);
            }
        }

        [Fact]
        public void ProcessJobOfAnUnknownJobReturnsErrorXml()
        {
            using (new AppSetting("DefaultPath", Path.GetTempPath()))
                Assert.Contains("DAMENGINE_DAMJOB_PROCESSJOBFAILED", new DAMJob(0, 101, "English", Tenant).ProcessJob(1));
        }
    }
}
