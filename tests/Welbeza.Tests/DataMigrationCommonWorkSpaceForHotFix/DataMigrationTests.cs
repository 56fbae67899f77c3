using System.IO;
using System.Xml;
using Welbeza.Tests.DataAccessLayer;
using Welbeza.Tests.HotFixCommonWorkSpace;
using Xunit;

namespace Welbeza.Tests.DataMigrationCommonWorkSpaceForHotFix
{
    [Collection(TestInstallation.Collection)]
    public class DataMigrationTests
    {
        readonly TestInstallation m_Install;
        public DataMigrationTests(TestInstallation install) { m_Install = install; }

        [Fact]
        public void XmlMigrationMergesTheListedNodesIntoTheInstalledFile()
        {
            string dir = m_Install.InstalledPath;
            string entry = "<WelbezaHotFix Order='1' " + HotFixSetup.Step + "/>";
            using (var setup = new HotFixSetup(dir, entry))
            {
                setup.SetRegistry("WebServicesInstalled", "1");
                Directory.CreateDirectory(dir + "ALServices");
                Directory.CreateDirectory(dir + "MigrationBinaries");
                File.WriteAllText(dir + "ALServices/Web.Config", "<configuration><appSettings><add key='A' value='0'/></appSettings></configuration>");
                File.WriteAllText(dir + "MigrationBinaries/XMLMigrationUtility_From_60_R14_U1_HF0_To_60_R14_U1_HF1.xml",
                    "<XMLConfiguration><Component Name='Welbeza WebServices'><Solution Name='S'><FileList>" +
                    "<File Name='Web.Config' Path='$INSTALLATIONDIR$ALServices\\Web.Config' UseFromBackUp='No'><NodeList>" +
                    "<Node Type='NODE' Operation='CREATE' Path='configuration/appSettings' NodeName=\"add[@key='X']\"><Value><add key='X' value='1'/></Value></Node>" +
                    "</NodeList></File></FileList></Solution></Component></XMLConfiguration>");
                var list = new XmlDocument();
                list.LoadXml(entry);

                HotFixSetup.Run("DataMigrationCommonWorkSpaceForHotFix", "DataMigrationCommonWorkSpaceForHotFix.ExecuteMigrationUpdatesForHotFix",
                    "XMLMigration", false, list.DocumentElement.CreateNavigator(), "T1");

                var config = new XmlDocument();
                config.Load(dir + "ALServices/Web.Config");
                Assert.Equal("1", config.SelectSingleNode("configuration/appSettings/add[@key='X']/@value").Value);
                Assert.Contains("IsProcessed=\"YES\"", File.ReadAllText(dir + "MigrationBinaries/T1_XMLMigrationUtility_From_60_R14_U1_HF0_To_60_R14_U1_HF1.xml"));
            }
        }
    }
}
