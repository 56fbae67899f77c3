using HotFixCommonWorkSpace;
using Welbeza.Tests.DataAccessLayer;
using Welbeza.Tests.HotFixCommonWorkSpace;
using Xunit;

namespace Welbeza.Tests.UpdateInstallationSettingsForHotFix
{
    [Collection(TestInstallation.Collection)]
    public class UpdateInstallationSettingsTests
    {
        readonly TestInstallation m_Install;
        public UpdateInstallationSettingsTests(TestInstallation install) { m_Install = install; }

        [Fact]
        public void RunsTheStepsFromTheSourceEntryOnward()
        {
            string earlier = "<WelbezaHotFix Order='1' OldVersionMajorNumber='60' OldVersionMinorNumber='_R13' OldVersionUpdateNumber='9' OldVersionHotFixNumber='9' NewVersionMajorNumber='60' NewVersionMinorNumber='_R14' NewVersionUpdateNumber='1' NewVersionHotFixNumber='0'/>";
            using (var setup = new HotFixSetup(m_Install.InstalledPath, earlier + "<WelbezaHotFix Order='2' Source='Yes' " + HotFixSetup.Step + "/>"))
            {
                HotFixSetup.Run("UpdateInstallationSettingsForHotFix",
                    "UpdateInstallationSettingsForHotFix.ExecuteUpdateInstallationSettingsForHotFix", "ExecuteUpdateSettings");

                Assert.Equal("1", HotFixCommon.HotFixNumber);
                string logs = setup.Logs();
                Assert.Contains("Update Installation Settings for Class (UpdateInstallationSettings60_R14_U1_HF0_To_60_R14_U1_HF1) completed.", logs);
                Assert.DoesNotContain("_R13", logs);
            }
        }
    }
}
