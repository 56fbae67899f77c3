using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Xml.Linq;
using Microsoft.Win32;
using Welbeza.Tests.Part011;

namespace Welbeza.Tests.Part006
{
    // The campaign-manager side on 127.0.0.1: ALCampaignManagerWS, ALSearchWS and the engine's
    // ALICMService under /ALServices/. Each call is recorded; the reply is the canned inner XML for
    // "Service/Op" or "Op", else the request's own parameters echoed back (ref values kept, result null).
    sealed class CampaignManagerEndpoint : IDisposable
    {
        readonly HttpListener m_Listener = new HttpListener();
        readonly Thread m_Thread;
        readonly Dictionary<string, object> m_OldValues = new Dictionary<string, object>();
        public readonly Dictionary<string, string> Replies = new Dictionary<string, string>();
        public readonly List<(string Service, string Op, XElement Call)> Calls = new List<(string, string, XElement)>();
        public readonly int Port;
        public readonly string Tenant = "Cm" + Guid.NewGuid().ToString("N").Substring(0, 8);

        public CampaignManagerEndpoint(TestInstallation install, bool engineSupported, bool engineSettings = true)
        {
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            Port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            m_Listener.Prefixes.Add("http://127.0.0.1:" + Port + "/");
            m_Listener.Start();
            m_Thread = new Thread(Serve) { IsBackground = true };
            m_Thread.Start();
            SetRegistry("IsCampaignManagerSupported", engineSupported ? "1" : "0");
            SetRegistry("WebServicesURL", "http://127.0.0.1:" + Port + "/ALServices/");
            SetRegistry("EnableLog", null);
            install.WriteTenantConfiguration(Tenant, "<CONFIGURATION>" + (engineSettings
                ? "<CAMPAIGNMANAGERSETTINGS><PROTOCOL>http</PROTOCOL><WEBSERIVCEIP>127.0.0.1:" + Port
                  + "</WEBSERIVCEIP><WEBSERIVCENAME>ALServices</WEBSERIVCENAME></CAMPAIGNMANAGERSETTINGS>" : "")
                + "<STARTDAYOFWEEK>Monday</STARTDAYOFWEEK></CONFIGURATION>");
        }

        void SetRegistry(string name, string value)
        {
            using (RegistryKey key = Registry.LocalMachine.CreateSubKey(@"SOFTWARE\WELBEZA"))
            {
                m_OldValues[name] = key.GetValue(name);
                if (value == null) key.DeleteValue(name, false);
                else key.SetValue(name, value);
            }
        }

        public IEnumerable<string> Ops(string service) => Calls.Where(c => c.Service == service).Select(c => c.Op);

        public XElement Call(string service, string op) => Calls.Last(c => c.Service == service && c.Op == op).Call;

        public static string Arg(XElement call, string name) => (string)call.Elements().FirstOrDefault(e => e.Name.LocalName == name);

        void Serve()
        {
            while (true)
            {
                HttpListenerContext ctx;
                try { ctx = m_Listener.GetContext(); } catch { return; }
                string service = Path.GetFileNameWithoutExtension(ctx.Request.Url.AbsolutePath);
                XDocument request;
                using (var reader = new StreamReader(ctx.Request.InputStream))
                    request = XDocument.Parse(reader.ReadToEnd());
                XElement call = request.Root.Elements().First(e => e.Name.LocalName == "Body").Elements().First();
                string op = call.Name.LocalName;
                string reply;
                lock (Calls)
                {
                    Calls.Add((service, op, call));
                    if (!Replies.TryGetValue(service + "/" + op, out reply) && !Replies.TryGetValue(op, out reply))
                        reply = string.Concat(call.Elements().Select(e => new XElement(call.Name.Namespace + e.Name.LocalName, e.Value).ToString()));
                }
                byte[] body = Encoding.UTF8.GetBytes(
                    "<?xml version=\"1.0\" encoding=\"utf-8\"?><soap:Envelope xmlns:soap=\"http://schemas.xmlsoap.org/soap/envelope/\"><soap:Body><"
                    + op + "Response xmlns=\"" + call.Name.NamespaceName + "\">" + reply + "</" + op + "Response></soap:Body></soap:Envelope>");
                ctx.Response.ContentType = "text/xml; charset=utf-8";
                ctx.Response.ContentLength64 = body.Length;
                ctx.Response.OutputStream.Write(body, 0, body.Length);
                ctx.Response.Close();
            }
        }

        public void Dispose()
        {
            m_Listener.Close();
            using (RegistryKey key = Registry.LocalMachine.CreateSubKey(@"SOFTWARE\WELBEZA"))
                foreach (var old in m_OldValues)
                {
                    if (old.Value == null) key.DeleteValue(old.Key, false);
                    else key.SetValue(old.Key, old.Value);
                }
        }
    }
}
