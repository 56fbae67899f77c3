using System;
using Welbeza.Tests.DataAccessLayer;
using Xunit;

namespace Welbeza.Tests.ObjectManager
{
    [Collection(TestInstallation.Collection)]
    public class ExecuteTests
    {
        const string Operation =
            "<INPUTXML><OPERATION><OBJECTNAME>ENTITY</OBJECTNAME><METHOD>CREATEDATA</METHOD>" +
            "<PARAM><USER><USERNAME>jdoe</USERNAME></USER></PARAM></OPERATION></INPUTXML>";

        readonly TestInstallation m_Install;
        public ExecuteTests(TestInstallation install) { m_Install = install; }

        [Fact]
        public void ExecuteOpensTheTenantsDataManager()
        {
            string tenant = "OM" + Guid.NewGuid().ToString("N").Substring(0, 8);
            m_Install.WriteTenantConfiguration(tenant,
                "<CONFIGURATION><DATABASE>" +
                "<CONNECTIONSTRING>" + ALCommon.Encrypt("Host=localhost;Database=welbeza") + "</CONNECTIONSTRING>" +
                "<CONNECTIONSTRINGFORSP>" + ALCommon.Encrypt("Host=localhost;Database=welbeza") + "</CONNECTIONSTRINGFORSP>" +
                "<DATABASETYPE>POSTGRESQL</DATABASETYPE><ASSEMBLYNAME>NoSuchProvider</ASSEMBLYNAME>" +
                "</DATABASE><SESSION Timeout=\"600\"/></CONFIGURATION>");

            string input = Operation;
            string response = new ObjectManagerClass(1, "en-US", tenant, false).Execute(ref input);

            // Execute got as far as the tenant's DataManager, which read the tenant configuration
            // and then failed on the missing query processor plug-in.
            Assert.Contains("<ERRORCODE>ExecError</ERRORCODE>", response);
            Assert.Contains("<ERRORTYPE>EXCEPTION</ERRORTYPE>", response);
            Assert.Contains("DataManager..ctor", response);
            Assert.True(CacheManager.IsCached(tenant.ToUpper() + "_CONFIG"));
        }

        [Fact]
        public void OperationLevelTransactionFalseIsRefusedInsideAQueueTransaction()
        {
            string input = "<INPUTXML><TRANSACTION>TRUE</TRANSACTION><OPERATION><TRANSACTION>false</TRANSACTION>" +
                "<OBJECTNAME>ENTITY</OBJECTNAME><METHOD>CREATEDATA</METHOD></OPERATION></INPUTXML>";
            string response = new ObjectManagerClass(1, "en-US", "AnyTenant", false).Execute(ref input);
            Assert.StartsWith("<ERRORCOLLECTION>", response);
            Assert.Contains("Cannot set Transaction = False at Operation level", response);
        }
    }
}
