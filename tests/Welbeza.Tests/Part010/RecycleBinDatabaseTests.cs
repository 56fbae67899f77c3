using System;
using Welbeza.Services.Engines.DAMEngine;
using Xunit;

namespace Welbeza.Tests.Part010
{
    [Collection(Part011.TestInstallation.Collection)]
    public class RecycleBinDatabaseTests : Part019.DatabaseTenant
    {
        [Fact]
        public void PermanentDeleteIsRefusedForANonAdminUser()
        {
            ulong user = CreateUser("r" + Guid.NewGuid().ToString("N").Substring(0, 10), "");
            string ids = "<IDLIST><SECTIONIDCOLLECTION><SECTIONID>1</SECTIONID></SECTIONIDCOLLECTION></IDLIST>";

            Assert.Contains("DAMENGINE_RECYCLEBIN_USER_NOT_ADMIN_OR_IN_ADMINISTATOR_GROUP", new RecycleBin(user, "en-US", Tenant).MarkForPermanentDelete(ids));
            string admin = new RecycleBin(101, "en-US", Tenant).MarkForPermanentDelete(ids) ?? "";
            Assert.DoesNotContain("USER_NOT_ADMIN", admin);
            Assert.DoesNotContain("USER_IS_ADMIN_FAILED", admin);
        }
    }
}
