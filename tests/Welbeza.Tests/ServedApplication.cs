using System;
using System.Collections.Specialized;
using System.Configuration;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using Xunit;

namespace Welbeza.Tests
{
    /// <summary>
    /// Starts the web application (ALServices) under the web server of stubs/AspNetHost at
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
            m_Host = Process.Start(new ProcessStartInfo("mono", "\"" + Path.Combine(root, "stubs/AspNetHost/bin/Debug/AspNetHost.exe") + "\" \"" + Path.Combine(root, "ALServices") + "\"")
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

    /// <summary>
    /// A setting that a program or facade reads from appSettings (its .exe.config, a front end's
    /// web.config), set for one test and taken away afterwards; without a value it is the service
    /// URL of the served application's page of that name. Under Mono the first web-service client
    /// replaces a program's appSettings with System.Web's configuration, so the value is set after
    /// one has been made.
    /// </summary>
    public sealed class AppSetting : IDisposable
    {
        readonly string m_Key;

        public AppSetting(string key, string value = null)
        {
            new Welbeza.WebServices.ALSearchWS.Search().Dispose();
            NameValueCollection settings = ConfigurationManager.AppSettings;
            foreach (FieldInfo field in typeof(NameObjectCollectionBase).GetFields(BindingFlags.Instance | BindingFlags.NonPublic))
                if (field.FieldType == typeof(bool) && field.Name.IndexOf("readonly", StringComparison.OrdinalIgnoreCase) >= 0)
                    field.SetValue(settings, false);
            m_Key = key;
            settings[key] = value ?? "http://localhost/ALServices/" + key + ".asmx";
        }

        public void Dispose()
        {
            ConfigurationManager.AppSettings.Remove(m_Key);
        }
    }

    [CollectionDefinition(ServedApplication.Collection)]
    public class ServedApplicationCollection : ICollectionFixture<ServedApplication> { }
}
