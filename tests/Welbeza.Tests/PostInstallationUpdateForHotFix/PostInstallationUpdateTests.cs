using System.IO;
using Welbeza.Tests.DataAccessLayer;
using Welbeza.Tests.HotFixCommonWorkSpace;
using Xunit;

namespace Welbeza.Tests.PostInstallationUpdateForHotFix
{
    [Collection(TestInstallation.Collection)]
    public class PostInstallationUpdateTests
    {
        readonly TestInstallation m_Install;
        public PostInstallationUpdateTests(TestInstallation install) { m_Install = install; }

        [Fact]
        public void FillsThePlaceholdersOfConfigsTheInstallerDropped()
        {
            string dir = m_Install.InstalledPath;
            using (var setup = new HotFixSetup(dir, "<WelbezaHotFix Order='1' " + HotFixSetup.Step + "/>"))
            {
                setup.SetRegistry("SolutionsInstalled", "1");
                Directory.CreateDirectory(dir + "ClientTemplate");
                Directory.CreateDirectory(dir + "Binaries");
                Directory.CreateDirectory(dir + "Welbeza Updates");
                File.WriteAllText(dir + "ClientTemplate/Web.Config", "<configuration><appSettings><add key='SHAREDDRIVEROOT' value=''/></appSettings></configuration>");
                File.WriteAllText(dir + "Welbeza Updates/MigrationConfiguration.xml",
                    "<MigrationConfiguration><DeploymentDetails><WebServices>ws01</WebServices><SharedDriveRoot_Solutions>/srv/share/</SharedDriveRoot_Solutions></DeploymentDetails></MigrationConfiguration>");
                string config = "<configuration><add key='WS' value='http://localhost/ALServices/'/><add key='Root' value='$SHAREDRIVEROOT$x'/></configuration>";
                File.WriteAllText(dir + "Binaries/DAMJobCopy.exe.Config", config);
                File.WriteAllText(dir + "Binaries/ReplicationAgent.exe.Config", config);
                File.WriteAllText(dir + "ALBackupFileList_60__R14_U1_HF1.xml", "<File>" + dir + "Binaries\\DAMJobCopy.exe.Config</File>");

                HotFixSetup.Run("PostInstallationUpdateForHotFix", "PostInstallationUpdateForHotFix.ExecutePostInstallationUpdateForHotFix", "ExcuteUpdates");

                Assert.Equal(config.Replace("localhost", "ws01").Replace("$SHAREDRIVEROOT$", "/srv/share/"), File.ReadAllText(dir + "Binaries/DAMJobCopy.exe.Config"));
                Assert.Equal(config, File.ReadAllText(dir + "Binaries/ReplicationAgent.exe.Config"));
            }
        }

        [Fact]
        public void PointsTheClientSessionStateOfALoadBalancedInstallAtTheSolutionsMachine()
        {
            string dir = m_Install.InstalledPath;
            using (var setup = new HotFixSetup(dir, "<WelbezaHotFix Order='1' " + HotFixSetup.Step + "/>"))
            {
                setup.SetRegistry("SolutionsInstalled", "1");
                Directory.CreateDirectory(dir + "ClientTemplate");
                Directory.CreateDirectory(dir + "Welbeza Updates");
                File.WriteAllText(dir + "ClientTemplate/Web.Config", "<configuration><system.web><sessionState mode='StateServer' stateConnectionString='tcpip=$ASPNETSTATESERVICEIP$:42424'/></system.web></configuration>");
                File.WriteAllText(dir + "Welbeza Updates/MigrationConfiguration.xml",
                    "<MigrationConfiguration><DeploymentDetails><WebServices>ws01</WebServices><Solutions>sol01</Solutions><SharedDriveRoot_Solutions>/srv/share/</SharedDriveRoot_Solutions></DeploymentDetails></MigrationConfiguration>");
                File.WriteAllText(dir + "ALBackupFileList_60__R14_U1_HF1.xml", "<File>" + dir + "ClientTemplate\\Web.Config</File>");

                HotFixSetup.Run("PostInstallationUpdateForHotFix", "PostInstallationUpdateForHotFix.ExecutePostInstallationUpdateForHotFix", "ExcuteUpdates");

                Assert.Contains("tcpip=sol01:42424", File.ReadAllText(dir + "ClientTemplate/Web.Config"));
            }
        }
    }
}
