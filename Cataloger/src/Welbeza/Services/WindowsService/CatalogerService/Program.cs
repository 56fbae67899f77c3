/*
 * Adds a process-wide certificate check, then hands one CatalogerService to the service control
 * manager.
 */
using System.ServiceProcess;
using System.Net.Security;
using System.Net;
using System.Security.Cryptography.X509Certificates;

namespace Welbeza.Services.WindowsService.CatalogerService
{
    static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>

        static void Main()
        {
            // HTTPS certificates for web-service calls are accepted only when the framework
            // reported no policy errors.
            ServicePointManager.ServerCertificateValidationCallback += delegate(object objSender, X509Certificate certificate, X509Chain chain, SslPolicyErrors sslPolicyErrors) { return sslPolicyErrors == SslPolicyErrors.None; };

            ServiceBase[] ServicesToRun = new ServiceBase[] { new CatalogerService() };
            ServiceBase.Run(ServicesToRun);
        }
    }
}
