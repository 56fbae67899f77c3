// Stand-in for IIS, the web server that hosts the product's web services on Windows; this machine
// has none (Debian's xsp4 does not start under Mono 6.8). It serves one ASP.NET application
// folder over HttpListener, with the listener running inside the application's domain. Every
// virtual directory that the services' URLs name (/ALServices/, /ALSearchWS/, /ALReportWS/, ...)
// maps onto that one application, as IIS virtual directories pointing at one folder would.
// Usage: mono AspNetHost.exe APPLICATIONFOLDER [PREFIX]   (PREFIX defaults to http://localhost:80/)
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Threading;
using System.Web;
using System.Web.Hosting;

namespace AspNetHost
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            string ApplicationFolder = Path.GetFullPath(args[0]);
            string Prefix = args.Length > 1 ? args[1] : "http://localhost:80/";
            // The application's domain loads the listener from the application's bin folder.
            string Self = typeof(Program).Assembly.Location;
            File.Copy(Self, Path.Combine(ApplicationFolder, "bin", Path.GetFileName(Self)), true);
            Listener Host = (Listener)ApplicationHost.CreateApplicationHost(typeof(Listener), "/", ApplicationFolder);
            Host.Run(Prefix);
        }
    }

    public class Listener : MarshalByRefObject
    {
        public override object InitializeLifetimeService()
        {
            return null;
        }

        public void Run(string Prefix)
        {
            HttpListener Http = new HttpListener();
            Http.Prefixes.Add(Prefix);
            Http.Start();
            Console.WriteLine("Serving " + HttpRuntime.AppDomainAppPath + " at " + Prefix);
            while (true)
            {
                HttpListenerContext Context = Http.GetContext();
                ThreadPool.QueueUserWorkItem(_ => Serve(Context));
            }
        }

        private static void Serve(HttpListenerContext Context)
        {
            try
            {
                HttpRuntime.ProcessRequest(new ListenerWorkerRequest(Context));
            }
            catch (Exception ex)
            {
                Console.Error.WriteLine(ex);
                Context.Response.StatusCode = 500;
                Context.Response.Close();
            }
        }
    }

    /// <summary>
    /// One request: hands the method, headers and body to ASP.NET and writes its answer back.
    /// </summary>
    public class ListenerWorkerRequest : SimpleWorkerRequest
    {
        private readonly HttpListenerContext Context;
        private readonly byte[] Body;
        private readonly MemoryStream Output = new MemoryStream();

        public ListenerWorkerRequest(HttpListenerContext Context)
            : base(PageOf(Context.Request.Url.AbsolutePath), Context.Request.Url.Query.TrimStart('?'), null)
        {
            this.Context = Context;
            MemoryStream Input = new MemoryStream();
            Context.Request.InputStream.CopyTo(Input);
            Body = Input.ToArray();
        }

        // A service page under any virtual directory is the page of the same name in the application.
        private static string PageOf(string Path)
        {
            return Path.EndsWith(".asmx", StringComparison.OrdinalIgnoreCase) ? Path.Substring(Path.LastIndexOf('/') + 1) : Path.TrimStart('/');
        }

        public override string GetHttpVerbName() { return Context.Request.HttpMethod; }
        public override string GetKnownRequestHeader(int index) { return Context.Request.Headers[GetKnownRequestHeaderName(index)]; }
        public override string GetUnknownRequestHeader(string name) { return Context.Request.Headers[name]; }
        public override string[][] GetUnknownRequestHeaders()
        {
            return Context.Request.Headers.AllKeys.Where(name => GetKnownRequestHeaderIndex(name) < 0).Select(name => new[] { name, Context.Request.Headers[name] }).ToArray();
        }
        public override byte[] GetPreloadedEntityBody() { return Body; }
        public override bool IsEntireEntityBodyIsPreloaded() { return true; }
        public override string GetRemoteAddress() { return Context.Request.RemoteEndPoint.Address.ToString(); }
        public override int GetLocalPort() { return Context.Request.LocalEndPoint.Port; }

        public override void SendStatus(int statusCode, string statusDescription)
        {
            Context.Response.StatusCode = statusCode;
        }

        public override void SendKnownResponseHeader(int index, string value)
        {
            SendUnknownResponseHeader(GetKnownResponseHeaderName(index), value);
        }

        public override void SendUnknownResponseHeader(string name, string value)
        {
            if (String.Equals(name, "Content-Type", StringComparison.OrdinalIgnoreCase))
                Context.Response.ContentType = value;
            else if (!String.Equals(name, "Content-Length", StringComparison.OrdinalIgnoreCase))
                Context.Response.Headers[name] = value;
        }

        public override void SendResponseFromMemory(byte[] data, int length)
        {
            Output.Write(data, 0, length);
        }

        public override void FlushResponse(bool finalFlush)
        {
        }

        public override void EndOfRequest()
        {
            Context.Response.ContentLength64 = Output.Length;
            Output.WriteTo(Context.Response.OutputStream);
            Context.Response.Close();
        }
    }
}
