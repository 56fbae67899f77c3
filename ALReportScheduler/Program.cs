using System.ServiceProcess;

namespace ALReportScheduler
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
                new ReportSchedulerService()
            };
            ServiceBase.Run(ServicesToRun);
        }
    }
}
