using System;
using System.Collections.Specialized;
using System.Configuration;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading.Tasks;

namespace Welbeza.Tests.Part030
{
    // A one-shot SOAP endpoint on 127.0.0.1: answers the next request with <Op>Response holding
    // the given inner XML, and keeps the request body for the test to check.
    internal sealed class SoapEndpoint : IDisposable
    {
        private readonly HttpListener m_Listener = new HttpListener();
        private readonly Task m_Serve;
        public string Url { get; }
        public string RequestBody { get; private set; }

        // The first web-service client of a process reloads the configuration, which would drop a
        // setting made before it: make that happen first.
        static SoapEndpoint()
        {
            new Welbeza.WebServices.ALReportWS.ALReportWS().Dispose();
        }

        public SoapEndpoint(string operation, string responseInnerXml)
        {
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            Url = "http://127.0.0.1:" + port + "/ws/";
            m_Listener.Prefixes.Add(Url);
            m_Listener.Start();
            m_Serve = Task.Run(() =>
            {
                HttpListenerContext ctx = m_Listener.GetContext();
                using (StreamReader reader = new StreamReader(ctx.Request.InputStream))
                    RequestBody = reader.ReadToEnd();
                byte[] body = System.Text.Encoding.UTF8.GetBytes(
                    "<?xml version=\"1.0\" encoding=\"utf-8\"?><soap:Envelope xmlns:soap=\"http://schemas.xmlsoap.org/soap/envelope/\"><soap:Body>"
                    + "<" + operation + "Response xmlns=\"Welbeza.WebServices\">" + responseInnerXml + "</" + operation + "Response></soap:Body></soap:Envelope>");
                ctx.Response.ContentType = "text/xml; charset=utf-8";
                ctx.Response.OutputStream.Write(body, 0, body.Length);
                ctx.Response.Close();
            });
        }

        // Points the facade's URL key (appSettings) at this endpoint.
        public static void SetAppSetting(string key, string value)
        {
            NameValueCollection settings = ConfigurationManager.AppSettings;
            foreach (FieldInfo field in typeof(NameObjectCollectionBase).GetFields(BindingFlags.Instance | BindingFlags.NonPublic))
                if (field.FieldType == typeof(bool) && field.Name.IndexOf("readonly", StringComparison.OrdinalIgnoreCase) >= 0)
                    field.SetValue(settings, false);
            settings[key] = value;
        }

        public void Dispose()
        {
            m_Serve.Wait(TimeSpan.FromSeconds(5));
            m_Listener.Close();
        }
    }
}
