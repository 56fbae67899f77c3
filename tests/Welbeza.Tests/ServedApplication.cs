using System;
using System.Diagnostics;
using System.IO;
using Xunit;

namespace Welbeza.Tests
{
    /// <summary>
    /// Starts the web application (000_WebServices) under the web server of stubs/AspNetHost at
    /// http://localhost/, the address the code's URLs name, for the tests of one collection; the
    /// services work on the PostgreSQL tenant of setup-tenant.sh (WELBEZA_TEST_TENANT in
    /// WELBEZA_HOME), through the same Mono registry as the tests.
    /// </summary>
    public sealed class ServedApplication : IDisposable
    {
        public const string Collection = "Served application";
        readonly Process m_Host;

        public ServedApplication()
        {
            string root = AppDomain.CurrentDomain.BaseDirectory;
            while (!File.Exists(Path.Combine(root, "Welbeza.sln")))
                root = Path.GetDirectoryName(root.TrimEnd('/'));
            m_Host = Process.Start(new ProcessStartInfo("mono", "\"" + Path.Combine(root, "stubs/AspNetHost/bin/Debug/AspNetHost.exe") + "\" \"" + Path.Combine(root, "000_WebServices") + "\"")
            {
                UseShellExecute = false,
                RedirectStandardOutput = true,
            });
            string line = m_Host.StandardOutput.ReadLine();
            Assert.True(line != null && line.StartsWith("Serving"), "the web application did not start");
        }

        public void Dispose()
        {
            try { m_Host.Kill(); } catch (InvalidOperationException) { }
            m_Host.WaitForExit();
        }
    }

    [CollectionDefinition(ServedApplication.Collection)]
    public class ServedApplicationCollection : ICollectionFixture<ServedApplication> { }
}
