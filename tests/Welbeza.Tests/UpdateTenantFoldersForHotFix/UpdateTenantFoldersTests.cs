using System.IO;
using Welbeza.Tests.DataAccessLayer;
using Welbeza.Tests.HotFixCommonWorkSpace;
using Xunit;

namespace Welbeza.Tests.UpdateTenantFoldersForHotFix
{
    [Collection(TestInstallation.Collection)]
    public class UpdateTenantFoldersTests
    {
        readonly TestInstallation m_Install;
        public UpdateTenantFoldersTests(TestInstallation install) { m_Install = install; }

        [Fact]
        public void CopiesTemplateFilesIntoTheTenantFolderAfterBackingThemUp()
        {
            string dir = m_Install.InstalledPath;
            using (new HotFixSetup(dir, "<WelbezaHotFix Order='1' " + HotFixSetup.Step + "/>"))
            {
                Directory.CreateDirectory(dir + "Tenants/ClientTemplate");
                Directory.CreateDirectory(dir + "Tenants/T1");
                File.WriteAllText(dir + "Tenants/ClientTemplate/a.txt", "new");
                File.WriteAllText(dir + "Tenants/ClientTemplate/b.txt", "added");
                File.WriteAllText(dir + "Tenants/T1/a.txt", "old");
                File.WriteAllText(dir + "ALBackupFileList_60__R14_U1_HF1.xml",
                    "<File>" + dir + "Tenants\\ClientTemplate\\a.txt</File><File>" + dir + "Tenants\\ClientTemplate\\b.txt</File><File>" + dir + "Binaries\\x.dll</File>");

                HotFixSetup.Run("UpdateTenantFoldersForHotFix", "UpdateTenantFoldersForHotFix.UpdateTenantFoldersForHotFix", "ExecuteCopy", "T1");

                Assert.Equal("new", File.ReadAllText(dir + "Tenants/T1/a.txt"));
                Assert.Equal("added", File.ReadAllText(dir + "Tenants/T1/b.txt"));
                Assert.Equal("old", File.ReadAllText(dir + "OldInstallationBackup_Before_60__R14_U1_HF1/Tenants/T1/a.txt"));
            }
        }
    }
}
