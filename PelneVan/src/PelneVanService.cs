/*
 * Runs as a Windows service that repeatedly asks TextCatalogerManager to process searchable files
 * for all tenants on a timer. OnStart reads the interval in minutes from app settings, creates the
 * cataloger and starts the timer. Each Elapsed tick runs one processing pass, and a tick is
 * skipped while an earlier pass is still running. OnStop stops the timer and disposes the
 * cataloger.
 */
using System;
using System.Net;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;

namespace PelneVan
{
    using System.Net.Mail;
    using System.Configuration;
    using System.ServiceProcess;
    using System.Timers;
    using log4net;

    public partial class PelneVanService : ServiceBase
    {
        public const double CONST_DEFAULT_TIMER_INTERVAL = 5;
        static readonly ILog log = LogManager.GetLogger("Service");
        private bool IsProcessingOngoing;
        private Timer processingTimer = new System.Timers.Timer();
        private double TimerInterval;
        private TextCatalogerManager textCataloger;

        public PelneVanService()
        {
            this.InitializeComponent();
            log.Info("OnStartService");
        }

        protected override void OnStart(string[] args)
        {
            try
            {
                // Registered on the static ServicePointManager, so it applies to every HTTPS
                // connection the process makes.
                ServicePointManager.ServerCertificateValidationCallback += ServerValidateCertificate;
                try
                {
                    TimerInterval = Convert.ToDouble(ConfigurationManager.AppSettings["TimerInterval"]);
                }
                catch
                {
                    TimerInterval = CONST_DEFAULT_TIMER_INTERVAL;
                }
                if (TimerInterval <= 0)
                    TimerInterval = CONST_DEFAULT_TIMER_INTERVAL;

                textCataloger = new TextCatalogerManager();

                processingTimer.Enabled = true;
                // Converts minutes to milliseconds, so 2.5 becomes 150000.
                processingTimer.Interval = (int)(TimerInterval * 60 * 1000);
                processingTimer.Elapsed += processingTimer_Elapsed;
                log.Info("OnStartTimer. Interval = " + TimerInterval);
            }
            catch (Exception ex)
            {
                log.Error("Could not start Service. Error: " + ex.Message);
                // Rethrowing makes the service fail to start instead of running without a timer.
                throw;
            }
        }

        private void processingTimer_Elapsed(object sender, ElapsedEventArgs e)
        {
            log.Info("Timer Event Occurred");
            // Elapsed is raised on thread-pool threads, so a tick that arrives during a long pass
            // returns here instead of starting a second pass.
            if (this.IsProcessingOngoing)
            {
                log.Info("Processing Skipped");
                return;
            }
            log.Info("Processing Started for Timer Event");

            this.IsProcessingOngoing = true;

            try
            {
                textCataloger.ProcessSearchableFilesForAllTenants();
                log.Info("Processing Ended for Timer Event");
            }
            catch (Exception ex)
            {
                // The error is logged and not rethrown, so the timer keeps firing and the next
                // tick tries again.
                log.Error("Processing Ended with error " + ex.Message);
            }
            finally
            {
                this.IsProcessingOngoing = false;
            }
        }

        private bool ServerValidateCertificate(object sender, X509Certificate cert, X509Chain chain, SslPolicyErrors sslError)
        {
            return sslError == SslPolicyErrors.None;
        }

        protected override void OnStop()
        {
            processingTimer.Stop();
            // textCataloger stays null if OnStart failed before creating it.
            if (textCataloger != null)
                textCataloger.Dispose();
            log.Info("OnStopService");
        }

        public class MyPolicy : ICertificatePolicy
        {
            public bool CheckValidationResult(ServicePoint srvPoint,
                X509Certificate certificate, WebRequest request,
                int certificateProblem)
            {
                return certificateProblem == 0;
            }
        }
    }
}
