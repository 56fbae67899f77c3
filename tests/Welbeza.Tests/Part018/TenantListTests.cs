using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using HotFixCommonWorkSpace;
using Welbeza.Tests.Part011;
using Xunit;

namespace Welbeza.Tests.Part018
{
    [Collection(TestInstallation.Collection)]
    public class TenantListTests
    {
        readonly TestInstallation m_Install;
        public TenantListTests(TestInstallation install) { m_Install = install; }

        [Fact]
        public void GetsTheTenantListFromTheInfrastructureServiceNamedInMigrationConfiguration()
        {
            var socket = new TcpListener(IPAddress.Loopback, 0);
            socket.Start();
            int port = ((IPEndPoint)socket.LocalEndpoint).Port;
            socket.Stop();
            using (var setup = new HotFixSetup(m_Install.InstalledPath, ""))
            using (var listener = new HttpListener())
            {
                Directory.CreateDirectory(setup.Dir + "Welbeza Updates");
                File.WriteAllText(setup.Dir + "Welbeza Updates/MigrationConfiguration.xml",
                    "<MigrationConfiguration><DeploymentDetails><WebServices>127.0.0.1:" + port + "</WebServices></DeploymentDetails></MigrationConfiguration>");
                listener.Prefixes.Add("http://127.0.0.1:" + port + "/ALServices/");
                listener.Start();
                string action = null;
                Task server = Task.Run(() =>
                {
                    HttpListenerContext context = listener.GetContext();
                    action = context.Request.Headers["SOAPAction"];
                    byte[] body = Encoding.UTF8.GetBytes(
                        "<soap:Envelope xmlns:soap='http://schemas.xmlsoap.org/soap/envelope/'><soap:Body><GetAllTenantsResponse xmlns='Welbeza.WebServices'>" +
                        "<TenantListXml>&lt;TenantList&gt;&lt;Tenant Name='T1'/&gt;&lt;Tenant Name='T2'/&gt;&lt;/TenantList&gt;</TenantListXml></GetAllTenantsResponse></soap:Body></soap:Envelope>");
                    context.Response.ContentType = "text/xml; charset=utf-8";
                    context.Response.OutputStream.Write(body, 0, body.Length);
                    context.Response.Close();
                });

                string[] tenants = null;
                string error = HotFixCommon.GetTenantList(ref tenants);

                server.Wait(10000);
                Assert.Null(error);
                Assert.Equal(new[] { "T1", "T2" }, tenants);
                Assert.Equal("\"Welbeza.WebServices/GetAllTenants\"", action);
            }
        }
    }
}
