using System;
using System.IO;
using HotFixCommonWorkSpace;
using Welbeza.Tests.InfrastructureEngine;
using Xunit;

namespace Welbeza.Tests.HotFixCommonWorkSpace
{
    [Collection(ServedApplication.Collection)]
    public class TenantListTests : DatabaseTenant
    {
        [Fact]
        public void GetsTheTenantListFromTheInfrastructureServiceNamedInMigrationConfiguration()
        {
            string home = ALCommon.GetInstallationDir();
            using (new HotFixSetup(home, ""))
            {
                Directory.CreateDirectory(home + "Welbeza Updates");
                File.WriteAllText(home + "Welbeza Updates/MigrationConfiguration.xml",
                    "<MigrationConfiguration><DeploymentDetails><WebServices>localhost</WebServices></DeploymentDetails></MigrationConfiguration>");
                try
                {
                    string[] tenants = null;
                    Assert.Null(HotFixCommon.GetTenantList(ref tenants));
                    Assert.Contains(Tenant, tenants);
                }
                finally
                {
                    Directory.Delete(home + "Welbeza Updates", true);
                    Directory.Delete(home + "SASMOM HotFixes", true);
                }
            }
        }
    }
}
