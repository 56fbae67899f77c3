using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Xml;

namespace Welbeza.Tests.Part008
{
    /// <summary>
    /// The DAM and infrastructure web services on a local port: every SOAP call is recorded,
    /// ref parameters are echoed back, and Replies adds out values per operation.
    /// </summary>
    internal sealed class FakeCatalogServices : IDisposable
    {
        private readonly HttpListener Listener = new HttpListener();
        public readonly string BaseUrl;
        public readonly List<KeyValuePair<string, XmlElement>> Calls = new List<KeyValuePair<string, XmlElement>>();
        public readonly Dictionary<string, Func<XmlElement, Dictionary<string, string>>> Replies = new Dictionary<string, Func<XmlElement, Dictionary<string, string>>>();

        public FakeCatalogServices()
        {
            TcpListener Probe = new TcpListener(IPAddress.Loopback, 0);
            Probe.Start();
            int Port = ((IPEndPoint)Probe.LocalEndpoint).Port;
            Probe.Stop();
            BaseUrl = "http://127.0.0.1:" + Port + "/";
            Listener.Prefixes.Add(BaseUrl);
            Listener.Start();
            new Thread(Serve) { IsBackground = true }.Start();
        }

        private void Serve()
        {
            while (Listener.IsListening)
            {
                HttpListenerContext Context;
                try { Context = Listener.GetContext(); } catch { return; }
                XmlDocument Request = new XmlDocument();
                Request.Load(Context.Request.InputStream);
                XmlElement Operation = (XmlElement)Request.GetElementsByTagName("Body", "http://schemas.xmlsoap.org/soap/envelope/")[0].FirstChild;
                Dictionary<string, string> Out = new Dictionary<string, string>();
                foreach (XmlElement Parameter in Operation.ChildNodes)
                    Out[Parameter.LocalName] = Parameter.InnerText;
                lock (Calls) Calls.Add(new KeyValuePair<string, XmlElement>(Operation.LocalName, Operation));
                Func<XmlElement, Dictionary<string, string>> Reply;
                if (Replies.TryGetValue(Operation.LocalName, out Reply))
                    foreach (KeyValuePair<string, string> Value in Reply(Operation))
                        Out[Value.Key] = Value.Value;

                StringBuilder Body = new StringBuilder();
                foreach (KeyValuePair<string, string> Value in Out)
                    if (Value.Value != null)
                        Body.AppendFormat("<{0}>{1}</{0}>", Value.Key, SecurityElementEscape(Value.Value));
                byte[] Bytes = Encoding.UTF8.GetBytes("<?xml version=\"1.0\" encoding=\"utf-8\"?><soap:Envelope xmlns:soap=\"http://schemas.xmlsoap.org/soap/envelope/\"><soap:Body><"
                    + Operation.LocalName + "Response xmlns=\"Welbeza.WebServices\">" + Body + "</" + Operation.LocalName + "Response></soap:Body></soap:Envelope>");
                Context.Response.ContentType = "text/xml; charset=utf-8";
                Context.Response.ContentLength64 = Bytes.Length;
                Context.Response.OutputStream.Write(Bytes, 0, Bytes.Length);
                Context.Response.Close();
            }
        }

        private static string SecurityElementEscape(string Value)
        {
            return System.Security.SecurityElement.Escape(Value);
        }

        public List<XmlElement> CallsOf(string Operation)
        {
            List<XmlElement> Found = new List<XmlElement>();
            lock (Calls)
                foreach (KeyValuePair<string, XmlElement> Call in Calls)
                    if (Call.Key == Operation) Found.Add(Call.Value);
            return Found;
        }

        public void Dispose()
        {
            Listener.Close();
        }
    }
}
