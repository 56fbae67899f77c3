using System;
using Welbeza.Services.Engines.InfrastructureEngine;
using Welbeza.SessionManager;
using Xunit;

namespace Welbeza.Tests.InfrastructureEngine
{
    [Collection(DataAccessLayer.TestInstallation.Collection)]
    public class InfrastructureEngineDatabaseTests : DatabaseTenant
    {
        static string Connect(string login, string password, ref ulong sessionID)
        {
            string userXml = null;
            return new InfrastructureEngineClass(0, 0, "en-US", Tenant).Connect(login, password, "127.0.0.1", "WEB", "test", ref sessionID, ref userXml);
        }

        [Fact]
        public void ConnectLocksTheAccountAfterTheTenantsFailureCount()
        {
            string login = "u" + Guid.NewGuid().ToString("N").Substring(0, 10);
            CreateUser(login, Encryption.Encrypt("right1"));
            ulong sessionID = 0;
            Assert.Null(Connect(login, "right1", ref sessionID));
            Assert.NotEqual(0UL, sessionID);

            int count = new TenantSettings(Tenant).AccountPolicySettings.LoginFailureCount;
            for (int i = 1; i < count; i++)
                Assert.Contains("INVALID_LOGINNAME_OR_PASSWORD", Connect(login, "wrong", ref sessionID));
            Assert.Contains("ACCOUNT_LOCKED", Connect(login, "wrong", ref sessionID));
            Assert.Contains("ACCOUNT_LOCKED", Connect(login, "right1", ref sessionID));
        }

        [Fact]
        public void UserPersonalizationReadsBackWhatItStored()
        {
            ulong user = CreateUser("p" + Guid.NewGuid().ToString("N").Substring(0, 10), "");
            var personalization = new UserPersonalization(0, user, "en-US", Tenant);
            string none;
            Assert.Null(personalization.GetUserPersonalization("ADHOCREPORTFILTERPERSONALIZATION", "RPT_7", out none));
            Assert.Null(none);
            foreach (string value in new[] { "<FILTERLIST>first</FILTERLIST>", "<FILTERLIST>second</FILTERLIST>" })
            {
                string stored = value, read;
                Assert.Null(personalization.UpdateUserPersonalization("ADHOCREPORTFILTERPERSONALIZATION", "RPT_7", ref stored));
                Assert.Null(personalization.GetUserPersonalization("ADHOCREPORTFILTERPERSONALIZATION", "RPT_7", out read));
                Assert.Equal("<RPT_7>" + value + "</RPT_7>", System.Text.RegularExpressions.Regex.Replace(read, @">\s+<", "><"));
            }
        }
    }
}
