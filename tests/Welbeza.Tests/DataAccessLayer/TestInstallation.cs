using System;
using System.IO;
using Microsoft.Win32;
using Xunit;

namespace Welbeza.Tests.DataAccessLayer
{
    /// <summary>
    /// Points SOFTWARE\WELBEZA "Installed Path" at a scratch folder for the tests of one
    /// collection and puts the old value back afterwards. Tests that read or set the value share
    /// the collection so that they do not run at the same time.
    /// </summary>
    public sealed class TestInstallation : IDisposable
    {
        public const string Collection = "Welbeza Installed Path";
        readonly object m_OldValue;
        public readonly string InstalledPath;

        public TestInstallation()
        {
            InstalledPath = Path.Combine(Path.GetTempPath(), "welbeza-tests-" + Guid.NewGuid().ToString("N")) + Path.DirectorySeparatorChar;
            Directory.CreateDirectory(InstalledPath);
            using (RegistryKey key = Registry.LocalMachine.CreateSubKey(@"SOFTWARE\WELBEZA"))
            {
                m_OldValue = key.GetValue("Installed Path");
                key.SetValue("Installed Path", InstalledPath);
            }
        }

        /// <summary>Writes a tenant configuration where ALCommon looks for it.</summary>
        public string WriteTenantConfiguration(string tenantName, string xml)
        {
            string path = ALCommon.GetTenantXMLPath(tenantName);
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.WriteAllText(path, xml);
            return path;
        }

        public void Dispose()
        {
            using (RegistryKey key = Registry.LocalMachine.CreateSubKey(@"SOFTWARE\WELBEZA"))
            {
                if (m_OldValue == null) key.DeleteValue("Installed Path", false);
                else key.SetValue("Installed Path", m_OldValue);
            }
            try { Directory.Delete(InstalledPath, true); } catch { }
        }
    }

    [CollectionDefinition(TestInstallation.Collection)]
    public class TestInstallationCollection : ICollectionFixture<TestInstallation> { }
}
