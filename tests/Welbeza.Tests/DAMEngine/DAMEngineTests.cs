using System;
using Welbeza.Services.Engines.DAMEngine;
using Welbeza.Tests.DataAccessLayer;
using Xunit;

namespace Welbeza.Tests.DAMEngine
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
    }
}
