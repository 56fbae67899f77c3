using System;
using Welbeza.Services.Engines.InfrastructureEngine;
using Welbeza.SessionManager;
using Welbeza.Tests.DataAccessLayer;
using Xunit;

namespace Welbeza.Tests.InfrastructureEngine
{
    [Collection(TestInstallation.Collection)]
    public class InfrastructureEngineTests
    {
        readonly TestInstallation m_Install;
        public InfrastructureEngineTests(TestInstallation install) { m_Install = install; }

        string Tenant(string accountPolicies)
        {
            string tenant = "Infra" + Guid.NewGuid().ToString("N").Substring(0, 8);
            m_Install.WriteTenantConfiguration(tenant, "<CONFIGURATION><ACCOUNTPOLICIES>" + accountPolicies + "</ACCOUNTPOLICIES>" +
                "<PASSWORDPOLICIES><MINIMUMLENGTH>6</MINIMUMLENGTH><REQUIREDIGIT>yes</REQUIREDIGIT><EXCLUDENAMES>yes</EXCLUDENAMES></PASSWORDPOLICIES></CONFIGURATION>");
            return tenant;
        }

        [Fact]
        public void AccountLocksWhenFailuresReachTheTenantsCount()
        {
            var settings = new TenantSettings(Tenant("<ENABLEACCOUNTLOCKING>true</ENABLEACCOUNTLOCKING><LOGINFAILURECOUNT>3</LOGINFAILURECOUNT><AUTOUNLOCKHOURS>2</AUTOUNLOCKHOURS>"));

            Assert.False(SessionManagerInterfaceClass.IsLockDue(settings, 2));
            Assert.True(SessionManagerInterfaceClass.IsLockDue(settings, 3));
            Assert.False(SessionManagerInterfaceClass.IsUnlockDue(settings, "2024-01-01T10:00:00", new DateTime(2024, 1, 1, 11, 0, 0)));
            Assert.True(SessionManagerInterfaceClass.IsUnlockDue(settings, "2024-01-01T10:00:00", new DateTime(2024, 1, 1, 12, 0, 0)));
        }

        [Fact]
        public void NoLockWhenTheTenantTurnsLockingOff()
        {
            var settings = new TenantSettings(Tenant("<ENABLEACCOUNTLOCKING>false</ENABLEACCOUNTLOCKING><LOGINFAILURECOUNT>3</LOGINFAILURECOUNT>"));
            Assert.False(SessionManagerInterfaceClass.IsLockDue(settings, 10));
        }

        [Fact]
        public void NewPasswordMustKeepThePolicies()
        {
            var settings = new TenantSettings(Tenant(""));
            Assert.Equal("PASSWORD_TOO_SHORT", SessionManagerInterfaceClass.CheckPasswordPolicies(settings, "ab1"));
            Assert.Equal("PASSWORD_DIGIT_REQUIRED", SessionManagerInterfaceClass.CheckPasswordPolicies(settings, "abcdefg"));
            Assert.Equal("PASSWORD_CONTAINS_NAME", SessionManagerInterfaceClass.CheckPasswordPolicies(settings, "jsmith99", "JSmith"));
            Assert.Null(SessionManagerInterfaceClass.CheckPasswordPolicies(settings, "s3cretpw", "JSmith"));
        }
    }
}
