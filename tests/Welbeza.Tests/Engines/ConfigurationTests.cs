using Welbeza.Services.Engines;
using Xunit;

namespace Welbeza.Tests.Engines
{
    /// <summary>
    /// ALConfiguration reads configurations through the object manager of the PostgreSQL tenant
    /// that setup-tenant.sh lays out.
    /// </summary>
    [Collection(DataAccessLayer.TestInstallation.Collection)]
    public class ConfigurationTests : InfrastructureEngine.DatabaseTenant
    {
        [Fact]
        public void ConfigurationIsReadByANameHoldingAnAmpersand()
        {
            ulong id = 0;
            ALCommon.GenerateUniqueID(ref id);
            string category = "C" + id % 1000000000000UL, configurations;
            string input = "<CONFIGURATIONCOLLECTION><CONFIGURATION><CONFIGCATEGORY>" + category + "</CONFIGCATEGORY><CONFIGNAME>R&amp;D</CONFIGNAME>" +
                "<CONFIGVALUE>25</CONFIGVALUE></CONFIGURATION></CONFIGURATIONCOLLECTION>";
            Assert.Null(new ALConfiguration(101, "en-US", Tenant).CreateConfiguration(ref input));

            string names = "<CONFIGURATIONCOLLECTION><CONFIGURATION><CONFIGCATEGORY>" + category + "</CONFIGCATEGORY><CONFIGNAME>R&amp;D</CONFIGNAME></CONFIGURATION></CONFIGURATIONCOLLECTION>";
            Assert.Null(new ALConfiguration(101, "en-US", Tenant).ReadConfigurations(ref names, out configurations));
            Assert.Contains("<CONFIGNAME>R&amp;D</CONFIGNAME>", configurations);
        }
    }
}
