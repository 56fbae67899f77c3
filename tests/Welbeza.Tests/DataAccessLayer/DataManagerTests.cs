using System;
using System.IO;
using Welbeza.DataAccessLayer;
using Xunit;

namespace Welbeza.Tests.DataAccessLayer
{
    [Collection(TestInstallation.Collection)]
    public class DataManagerTests
    {
        readonly TestInstallation m_Install;
        public DataManagerTests(TestInstallation install) { m_Install = install; }

        [Fact]
        public void ReadsTenantConfigurationAndFailsCleanlyWithoutThePlugin()
        {
            string tenant = "T" + Guid.NewGuid().ToString("N").Substring(0, 8);
            m_Install.WriteTenantConfiguration(tenant,
                "<CONFIGURATION><DATABASE>" +
                "<CONNECTIONSTRING>" + ALCommon.Encrypt("Host=localhost;Database=welbeza") + "</CONNECTIONSTRING>" +
                "<CONNECTIONSTRINGFORSP>" + ALCommon.Encrypt("Host=localhost;Database=welbeza_sp") + "</CONNECTIONSTRINGFORSP>" +
                "<DATABASETYPE>POSTGRESQL</DATABASETYPE><ASSEMBLYNAME>NoSuchProvider</ASSEMBLYNAME>" +
                "<RETRYSLEEPDURATION>250</RETRYSLEEPDURATION></DATABASE>" +
                "<SESSION Timeout=\"600\"/><CACHE><TABLE>users</TABLE></CACHE></CONFIGURATION>");

            Assert.ThrowsAny<IOException>(() => new DataManager(tenant));

            var cached = (Tenant)CacheManager.GetCacheItem(tenant.ToUpper() + "_CONFIG");
            Assert.Equal("Host=localhost;Database=welbeza", cached.ConnectionString);
            Assert.Equal("Host=localhost;Database=welbeza_sp", cached.ConnectionStringForRead);
            Assert.Null(cached.ODSConnectionString);
            Assert.Equal("POSTGRESQL", cached.DataBaseType);
            Assert.Equal("NoSuchProvider", cached.AssemblyName);
            Assert.Equal(250, cached.RetrySleepDuration);
            Assert.Equal(600, cached.SessionTimeOut);
            Assert.Equal(new[] { "USERS" }, cached.CacheTableList);
        }

        [Fact]
        public void MissingConfigurationFileThrowsAndCachesNothing()
        {
            string tenant = "Missing" + Guid.NewGuid().ToString("N").Substring(0, 8);
            Assert.ThrowsAny<IOException>(() => new DataManager(tenant));
            Assert.False(CacheManager.IsCached(tenant.ToUpper() + "_CONFIG"));
        }
    }
}
