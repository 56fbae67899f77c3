using System;
using Welbeza.SessionManager;
using Welbeza.Tests.DataAccessLayer;
using Xunit;

namespace Welbeza.Tests.SessionManager
{
    [Collection(TestInstallation.Collection)]
    public class TenantSettingsTests
    {
        readonly TestInstallation m_Install;
        public TenantSettingsTests(TestInstallation install) { m_Install = install; }

        [Fact]
        public void ReadsTheTenantsLoginRules()
        {
            string tenant = "Rules" + Guid.NewGuid().ToString("N").Substring(0, 8);
            m_Install.WriteTenantConfiguration(tenant,
                "<CONFIGURATION><SESSION Timeout=\"900\" DatabaseUpdateInterval=\"60\"/>" +
                "<CONCURRENTLOGINSETTINGS><ALLOWCONCURRENTLOGINS>no</ALLOWCONCURRENTLOGINS></CONCURRENTLOGINSETTINGS>" +
                "<ACCOUNTPOLICIES><ENABLEACCOUNTLOCKING>false</ENABLEACCOUNTLOCKING><LOGINFAILURECOUNT>5</LOGINFAILURECOUNT></ACCOUNTPOLICIES>" +
                "<PASSWORDPOLICIES><MINIMUMLENGTH>8</MINIMUMLENGTH><REQUIREDIGIT>yes</REQUIREDIGIT><EXPIREAFTERDAYS>90</EXPIREAFTERDAYS></PASSWORDPOLICIES>" +
                "</CONFIGURATION>");

            var settings = new TenantSettings(tenant);

            Assert.False(settings.ConcurrentLoginSettings.ConcurrentLoginsAllowed);
            Assert.True(settings.ConcurrentLoginSettings.ImpersonationByAdminAllowed);
            Assert.Equal(900, settings.SessionSettings.Timeout);
            Assert.Equal(60, settings.SessionSettings.UpdateInDBInterval);
            Assert.False(settings.AccountPolicySettings.EnableAccountLocking);
            Assert.Equal(5, settings.AccountPolicySettings.LoginFailureCount);
            Assert.Equal(1, settings.AccountPolicySettings.AutoUnlockHours);
            Assert.Equal("", settings.AccountPolicySettings.UnlockPassword);
            Assert.Equal(8, settings.PasswordPolicySettings.MinimumLength);
            Assert.True(settings.PasswordPolicySettings.RequireDigit);
            Assert.False(settings.PasswordPolicySettings.RequireSpecialCharacter);
            Assert.Equal(90, settings.PasswordPolicySettings.ExpiryAfterDays);
        }

        [Fact]
        public void FallsBackToDefaultsWhenSectionsAreMissing()
        {
            string tenant = "Defaults" + Guid.NewGuid().ToString("N").Substring(0, 8);
            m_Install.WriteTenantConfiguration(tenant, "<CONFIGURATION/>");

            var settings = new TenantSettings(tenant);

            Assert.True(settings.ConcurrentLoginSettings.ConcurrentLoginsAllowed);
            Assert.Equal(43200, settings.SessionSettings.Timeout);
            Assert.Equal(1800, settings.SessionSettings.UpdateInDBInterval);
            Assert.True(settings.AccountPolicySettings.EnableAccountLocking);
            Assert.Equal(3, settings.AccountPolicySettings.LoginFailureCount);
            Assert.Null(settings.AccountPolicySettings.UnlockPassword);
            Assert.True(settings.PasswordPolicySettings.EnablePasswordExpiry);
            Assert.Equal(30, settings.PasswordPolicySettings.ExpiryAfterDays);
        }

        [Fact]
        public void ASessionElementWithoutATimeoutKeepsTheDefault()
        {
            string tenant = "Session" + Guid.NewGuid().ToString("N").Substring(0, 8);
            m_Install.WriteTenantConfiguration(tenant, "<CONFIGURATION><SESSION DatabaseUpdateInterval=\"60\"/></CONFIGURATION>");

            Assert.Equal(43200, new TenantSettings(tenant).SessionSettings.Timeout);
        }
    }
}
