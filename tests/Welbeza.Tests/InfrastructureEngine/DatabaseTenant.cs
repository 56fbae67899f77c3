using System;
using Microsoft.Win32;
using Welbeza.Framework;
using Xunit;

namespace Welbeza.Tests.InfrastructureEngine
{
    /// <summary>
    /// Points "Installed Path" at the PostgreSQL tenant of setup-tenant.sh (WELBEZA_TEST_TENANT in
    /// WELBEZA_HOME) for the tests that run against that database.
    /// </summary>
    public abstract class DatabaseTenant : IDisposable
    {
        protected static readonly string Tenant = Environment.GetEnvironmentVariable("WELBEZA_TEST_TENANT") ?? "WelbezaTest";
        readonly object m_OldInstalledPath;

        protected DatabaseTenant()
        {
            string home = Environment.GetEnvironmentVariable("WELBEZA_HOME") ?? "/opt/welbeza/";
            using (RegistryKey key = Registry.LocalMachine.CreateSubKey(@"SOFTWARE\WELBEZA"))
            {
                m_OldInstalledPath = key.GetValue("Installed Path");
                key.SetValue("Installed Path", home.EndsWith("/") ? home : home + "/");
            }
        }

        public void Dispose()
        {
            using (RegistryKey key = Registry.LocalMachine.CreateSubKey(@"SOFTWARE\WELBEZA"))
            {
                if (m_OldInstalledPath == null) key.DeleteValue("Installed Path", false);
                else key.SetValue("Installed Path", m_OldInstalledPath);
            }
        }

        /// <summary>Creates a user through OMInterface and returns its ID.</summary>
        protected static ulong CreateUser(string loginName, string password)
        {
            ulong id = 0;
            ALCommon.GenerateUniqueID(ref id);
            id %= 1000000000000UL;
            string input = "<INPUTXML><OPERATION><OBJECTNAME>ENTITY</OBJECTNAME><METHOD>CREATEDATA</METHOD><PARAM Name=\"INPUTXML\"><USER><USERID>" + id +
                "</USERID><LOGINNAME>" + loginName + "</LOGINNAME><FIRSTNAME>Test</FIRSTNAME><LASTNAME>User</LASTNAME><PASSWORD>" + password + "</PASSWORD></USER></PARAM></OPERATION></INPUTXML>";
            string error = new OMInterface(101, "en-US", Tenant).Execute(ref input);
            Assert.True(error == null, error);
            return id;
        }
    }
}
