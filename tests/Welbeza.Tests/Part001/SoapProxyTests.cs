using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using System.Web.Services.Protocols;
using System.Xml.Linq;
using Welbeza.WebServices.ALDAMWS;
using Xunit;

namespace Welbeza.Tests.Part001
{
    // A one-request SOAP endpoint on 127.0.0.1: records what the proxy sent, answers with a fixed body.
    sealed class SoapEndpoint : IDisposable
    {
        readonly HttpListener m_Listener = new HttpListener();
        readonly Task m_Serve;
        public string Url { get; }
        public string SoapAction { get; private set; }
        public XDocument Request { get; private set; }

        public SoapEndpoint(string responseBody, int status = 200)
        {
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            Url = "http://127.0.0.1:" + port + "/ALServices/Service.asmx";
            m_Listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
            m_Listener.Start();
            m_Serve = Task.Run(() =>
            {
                var ctx = m_Listener.GetContext();
                SoapAction = ctx.Request.Headers["SOAPAction"];
                using (var reader = new StreamReader(ctx.Request.InputStream))
                    Request = XDocument.Parse(reader.ReadToEnd());
                byte[] body = Encoding.UTF8.GetBytes(
                    "<?xml version=\"1.0\" encoding=\"utf-8\"?><soap:Envelope xmlns:soap=\"http://schemas.xmlsoap.org/soap/envelope/\"><soap:Body>"
                    + responseBody + "</soap:Body></soap:Envelope>");
                ctx.Response.StatusCode = status;
                ctx.Response.ContentType = "text/xml; charset=utf-8";
                ctx.Response.ContentLength64 = body.Length;
                ctx.Response.OutputStream.Write(body, 0, body.Length);
                ctx.Response.Close();
            });
        }

        public void Dispose()
        {
            m_Serve.Wait(TimeSpan.FromSeconds(10));
            m_Listener.Close();
        }
    }

    public class SoapProxyTests
    {
        static readonly XNamespace Soap = "http://schemas.xmlsoap.org/soap/envelope/";
        static readonly XNamespace Ws = "Welbeza.WebServices";

        static ALServiceHeader Header() =>
            new ALServiceHeader { UserID = 7, SessionID = 9001, TenantName = "Acme", Language = "en-US" };

        [Fact]
        public void CreateSectionsOnPathSendsHeaderAndReadsOutValue()
        {
            using (var endpoint = new SoapEndpoint(
                "<CreateSectionsOnPathResponse xmlns=\"Welbeza.WebServices\"><SectionID>42</SectionID></CreateSectionsOnPathResponse>"))
            {
                var ws = new ALDAMWS { Url = endpoint.Url, ALServiceHeaderValue = Header() };

                string result = ws.CreateSectionsOnPath(@"\Marketing\2024", out ulong sectionID);

                Assert.Null(result);
                Assert.Equal(42UL, sectionID);
                Assert.Equal("Welbeza.WebServices/CreateSectionsOnPath", endpoint.SoapAction.Trim('"'));
                var header = endpoint.Request.Root.Element(Soap + "Header").Element(Ws + "ALServiceHeader");
                Assert.Equal("7", (string)header.Element(Ws + "UserID"));
                Assert.Equal("9001", (string)header.Element(Ws + "SessionID"));
                Assert.Equal("Acme", (string)header.Element(Ws + "TenantName"));
                var call = endpoint.Request.Root.Element(Soap + "Body").Element(Ws + "CreateSectionsOnPath");
                Assert.Equal(@"\Marketing\2024", (string)call.Element(Ws + "SectionPath"));
            }
        }

        [Fact]
        public void TypeMaintenanceRefValueIsReplacedByTheReply()
        {
            using (var endpoint = new SoapEndpoint(
                "<GetTypeInfobyNameResponse xmlns=\"Welbeza.WebServices\"><GetTypeInfobyNameResult>OK</GetTypeInfobyNameResult>"
                + "<TypeInfoXML>&lt;TYPE NAME=\"CAMPAIGN\"/&gt;</TypeInfoXML></GetTypeInfobyNameResponse>"))
            {
                var ws = new Welbeza.WebServices.ALTMSWS.ALTMSWS
                {
                    Url = endpoint.Url,
                    ALServiceHeaderValue = new Welbeza.WebServices.ALTMSWS.ALServiceHeader { UserID = 3, TenantName = "Acme" }
                };
                string typeXml = "<OLD/>";

                Assert.Equal("OK", ws.GetTypeInfobyName("ENTITY", "CAMPAIGN", ref typeXml));
                Assert.Equal("<TYPE NAME=\"CAMPAIGN\"/>", typeXml);
                var call = endpoint.Request.Root.Element(Soap + "Body").Element(Ws + "GetTypeInfobyName");
                Assert.Equal("<OLD/>", (string)call.Element(Ws + "TypeInfoXML"));
                Assert.Equal("Acme", (string)endpoint.Request.Root.Element(Soap + "Header").Element(Ws + "ALServiceHeader").Element(Ws + "TenantName"));
            }
        }

        [Fact]
        public void SoapFaultBecomesSoapException()
        {
            using (var endpoint = new SoapEndpoint(
                "<soap:Fault><faultcode>soap:Server</faultcode><faultstring>Tenant not found</faultstring></soap:Fault>", 500))
            {
                var ws = new ALDAMWS { Url = endpoint.Url, ALServiceHeaderValue = Header() };

                var ex = Assert.ThrowsAny<SoapException>(() => ws.UpdateCatalogJob("<JOB ID=\"1\"/>"));
                Assert.Contains("Tenant not found", ex.Message);
            }
        }
    }
}
