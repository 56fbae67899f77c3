// Stand-in for the application servers whose logic the commit does not hold (ALStrategicPlannerWS,
// ALICMService, ALMarketingWorkBenchWS, ALCampaignManagerWS, ALFormWS, Utility, ..., and the
// operations of the other services that no engine serves). It handles every *.asmx page of the
// web application (ALServices/web.config): a call whose page has an .asmx file whose class
// holds the requested operation goes to ASP.NET's own web-service handler; any other SOAP call is
// answered with a well-formed response (wrapped, literal, in the request's namespace) that echoes
// the parameters it was sent, so the caller reads its ref parameters back, and holds no result.
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Web;
using System.Web.Compilation;
using System.Web.Services;
using System.Web.Services.Protocols;
using System.Xml.Linq;

namespace ServiceStandIn
{
    public class StandInHandlerFactory : IHttpHandlerFactory
    {
        private readonly WebServiceHandlerFactory Services = new WebServiceHandlerFactory();

        public IHttpHandler GetHandler(HttpContext context, string requestType, string url, string pathTranslated)
        {
            string Action = (context.Request.Headers["SOAPAction"] ?? "").Trim('"');
            Type Service = ServiceClass(pathTranslated);
            if (Service != null && (Action.Length == 0 || HoldsOperation(Service, Action.Substring(Action.LastIndexOf('/') + 1))))
                return Services.GetHandler(context, requestType, url, pathTranslated);
            return new EchoHandler();
        }

        public void ReleaseHandler(IHttpHandler handler)
        {
            if (!(handler is EchoHandler))
                Services.ReleaseHandler(handler);
        }

        // The class named by the page's <%@ WebService Class="..." %> directive, if the page exists.
        private static Type ServiceClass(string Page)
        {
            if (!File.Exists(Page))
                return null;
            Match Directive = Regex.Match(File.ReadAllText(Page), "Class\\s*=\\s*\"([^\"]+)\"", RegexOptions.IgnoreCase);
            return Directive.Success ? BuildManager.GetType(Directive.Groups[1].Value, false) : null;
        }

        private static bool HoldsOperation(Type Service, string Operation)
        {
            return Service.GetMethods().Any(Method =>
            {
                WebMethodAttribute Web = Method.GetCustomAttribute<WebMethodAttribute>();
                return Web != null && (String.IsNullOrEmpty(Web.MessageName) ? Method.Name : Web.MessageName) == Operation;
            });
        }
    }

    /// <summary>
    /// Answers a SOAP call with &lt;Operation&gt;Response holding the parameters of the call as sent.
    /// </summary>
    public class EchoHandler : IHttpHandler
    {
        public bool IsReusable
        {
            get { return true; }
        }

        public void ProcessRequest(HttpContext context)
        {
            XElement Envelope = XDocument.Load(context.Request.InputStream).Root;
            XNamespace Soap = Envelope.Name.Namespace;
            XElement Call = Envelope.Element(Soap + "Body").Elements().First();
            XElement Answer = new XElement(Soap + "Envelope", new XAttribute(XNamespace.Xmlns + "soap", Soap),
                new XElement(Soap + "Body", new XElement(Call.Name.Namespace + (Call.Name.LocalName + "Response"), Call.Elements())));
            context.Response.ContentType = context.Request.ContentType.Split(';')[0] + "; charset=utf-8";
            context.Response.Write("<?xml version=\"1.0\" encoding=\"utf-8\"?>" + Answer.ToString(SaveOptions.DisableFormatting));
        }
    }
}
