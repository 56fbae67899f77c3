using System.ServiceProcess;

namespace PelneVan
{
    static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        static void Main()
        {
            ServiceBase[] ServicesToRun;
            ServicesToRun = new ServiceBase[]
            {
                new PelneVanService()
            };
            // Blocks until the services stop, and works only when the Service Control Manager
            // starts the process.
            ServiceBase.Run(ServicesToRun);
        }
    }
}
