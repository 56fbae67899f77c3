using System;
using System.IO;
using Welbeza.Services.Engines.DAMEngine;
using Welbeza.Services.Engines.DirectoryEngine;
using Welbeza.Tests.Part011;
using Xunit;

namespace Welbeza.Tests.Part010
{
    [Collection(TestInstallation.Collection)]
    public class DAMEngineTests
    {
        readonly TestInstallation m_Install;
        public DAMEngineTests(TestInstallation install) { m_Install = install; }

        [Fact]
        public void CreateJobWithoutDatabaseReturnsErrorXml()
        {
            string tenant = "Dam" + Guid.NewGuid().ToString("N").Substring(0, 8);
            m_Install.WriteTenantConfiguration(tenant, "<CONFIGURATION/>");
            string job = "<DAMJOB><JOBNAME>j</JOBNAME></DAMJOB>";

            string error = new DAMJob(1, 5, "English", tenant).CreateJob(ref job);

            Assert.Contains("DAMENGINE_DAMJOB_JOBCREATIONFAILED", error);
            Assert.Equal("<DAMJOB><JOBNAME>j</JOBNAME></DAMJOB>", job);
        }

        [Fact]
        public void ReturnedRecordIsReadFromTheExecutedOperation()
        {
            string executed = "<INPUTXML><TRANSACTION>False</TRANSACTION><OPERATION><OBJECTNAME>ENTITY</OBJECTNAME><METHOD>CREATEDATA</METHOD>" +
                "<PARAM Name=\"INPUTXML\"><DAMJOB><DAMJOBID>77</DAMJOBID></DAMJOB></PARAM></OPERATION></INPUTXML>";

            Assert.Equal("<DAMJOB><DAMJOBID>77</DAMJOBID></DAMJOB>", CommonFunctions.processReturnXML(executed, "CREATEDATA"));
            Assert.Null(CommonFunctions.processReturnXML(executed, "UPDATEDATA"));
        }

        [Fact]
        public void JobFolderIsCreatedAndFileMovedIntoIt()
        {
            var ops = new DirectoryOperations(5, "English", "T", false);
            string folder = Path.Combine(m_Install.InstalledPath, "Plugins", "9", "INPUT");
            string source = Path.Combine(m_Install.InstalledPath, "a.jpg");
            File.WriteAllText(source, "x");

            Assert.Null(ops.CreateFolder(folder));
            Assert.True(ops.IsFolderExists(folder));
            Assert.Null(ops.MoveFile(source, Path.Combine(folder, "a.jpg")));
            Assert.True(ops.IsFileExists(Path.Combine(folder, "a.jpg")));
            Assert.False(File.Exists(source));
            Assert.NotNull(ops.MoveFile(source, Path.Combine(folder, "b.jpg")));
        }
    }
}
