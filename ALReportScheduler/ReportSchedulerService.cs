using System;
using System.Configuration;
using System.ServiceProcess;
using System.Timers;

namespace ALReportScheduler
{
    /// <summary>
    /// Runs ReportScheduler.ProcessReportsForScheduling once a minute. Schedule instances are kept
    /// to the minute and matched to the second, so each pass checks the current minute with the
    /// seconds cut off. A tick that comes while a pass is still running is skipped.
    /// </summary>
    public class ReportSchedulerService : ServiceBase
    {
        public const double CONST_DEFAULT_TIMER_INTERVAL = 1;
        static readonly log4net.ILog log = log4net.LogManager.GetLogger("Service");
        private bool IsProcessingOngoing;
        private Timer SchedulerTimer = new Timer();
        private ReportScheduler Scheduler;

        public ReportSchedulerService()
        {
            this.ServiceName = "ALReportScheduler";
        }

        protected override void OnStart(string[] args)
        {
            log4net.Config.XmlConfigurator.Configure();
            double TimerInterval;
            try
            {
                // Minutes between passes; a missing key gives 0, which takes the default.
                TimerInterval = Convert.ToDouble(ConfigurationManager.AppSettings["TimerInterval"]);
            }
            catch
            {
                TimerInterval = CONST_DEFAULT_TIMER_INTERVAL;
            }
            if (TimerInterval <= 0)
                TimerInterval = CONST_DEFAULT_TIMER_INTERVAL;

            Scheduler = new ReportScheduler();
            SchedulerTimer.Interval = TimerInterval * 60 * 1000;
            SchedulerTimer.Elapsed += SchedulerTimer_Elapsed;
            SchedulerTimer.Enabled = true;
            log.Info("OnStartTimer. Interval = " + TimerInterval);
            // The first pass runs at once rather than a minute later.
            System.Threading.ThreadPool.QueueUserWorkItem(delegate { RunPass(); });
        }

        private void SchedulerTimer_Elapsed(object sender, ElapsedEventArgs e)
        {
            RunPass();
        }

        private void RunPass()
        {
            if (IsProcessingOngoing)
            {
                log.Info("Processing Skipped");
                return;
            }
            IsProcessingOngoing = true;
            try
            {
                DateTime Now = DateTime.Now;
                DateTime TimeToCheck = new DateTime(Now.Year, Now.Month, Now.Day, Now.Hour, Now.Minute, 0);
                log.Info("Processing Started for " + TimeToCheck.ToString("s"));
                Scheduler.ProcessReportsForScheduling(TimeToCheck);
                log.Info("Processing Ended for " + TimeToCheck.ToString("s"));
            }
            catch (Exception ex)
            {
                log.Error("Processing Ended with error " + ex.Message);
            }
            finally
            {
                IsProcessingOngoing = false;
            }
        }

        protected override void OnStop()
        {
            SchedulerTimer.Enabled = false;
            log.Info("OnStopService");
        }
    }
}
