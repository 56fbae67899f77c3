using System;
using System.Configuration;
using System.Diagnostics;
using System.IO;
using System.ServiceProcess;
using System.Text;

namespace Welbeza.Services.WindowsService.CatalogerHelper
{
    /// <summary>
    /// Logging and restart helpers shared by the Cataloger service and its job processor. Logs are
    /// text files in the Logs folder beside the program: Cataloger_yyyyMMdd.log for the NTFS log
    /// and CatalogerTrace_yyyyMMdd.log for trace lines, which are written only when the appSetting
    /// EnableTraceLogs is TRUE, YES or 1.
    /// </summary>
    public class CatalogerHelper
    {
        private static readonly object LogLock = new object();

        public static string LogFolder
        {
            get { return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Logs"); }
        }

        /// <summary>
        /// Appends a line to the NTFS log, followed by the stack trace when one is given.
        /// </summary>
        public static void WriteLogToNTFS(string Message, StackTrace StackTraceObj)
        {
            StringBuilder LogLine = new StringBuilder();
            LogLine.AppendFormat("{0:yyyy-MM-dd HH:mm:ss.fff} [{1}] {2}", DateTime.Now, System.Threading.Thread.CurrentThread.ManagedThreadId, Message);
            if (StackTraceObj != null)
            {
                LogLine.AppendLine();
                LogLine.Append(StackTraceObj.ToString().TrimEnd());
            }
            AppendLine("Cataloger_", LogLine.ToString());
        }

        /// <summary>
        /// Appends a trace line naming the method it comes from, when trace logs are enabled.
        /// </summary>
        public static void WriteTraceLogs(string Message, StackTrace StackTraceObj, string MethodName)
        {
            string EnableTraceLogs = ConfigurationManager.AppSettings["EnableTraceLogs"];
            if (string.IsNullOrEmpty(EnableTraceLogs))
                return;
            EnableTraceLogs = EnableTraceLogs.ToUpper();
            if (EnableTraceLogs != "TRUE" && EnableTraceLogs != "YES" && EnableTraceLogs != "1")
                return;

            StringBuilder LogLine = new StringBuilder();
            LogLine.AppendFormat("{0:yyyy-MM-dd HH:mm:ss.fff} [{1}] {2}: {3}", DateTime.Now, System.Threading.Thread.CurrentThread.ManagedThreadId, MethodName, Message);
            if (StackTraceObj != null)
            {
                LogLine.AppendLine();
                LogLine.Append(StackTraceObj.ToString().TrimEnd());
            }
            AppendLine("CatalogerTrace_", LogLine.ToString());
        }

        /// <summary>
        /// Stops and starts the named service through the service control manager. Where there is
        /// none (or the call fails), the failure is written to the NTFS log.
        /// </summary>
        public static void Restart(string ServiceName)
        {
            try
            {
                using (ServiceController ServiceControllerObj = new ServiceController(ServiceName))
                {
                    if (ServiceControllerObj.Status != ServiceControllerStatus.Stopped)
                    {
                        ServiceControllerObj.Stop();
                        ServiceControllerObj.WaitForStatus(ServiceControllerStatus.Stopped, TimeSpan.FromMinutes(1));
                    }
                    ServiceControllerObj.Start();
                }
            }
            catch (Exception ex)
            {
                WriteLogToNTFS("Restart of " + ServiceName + " failed: " + ex.Message, null);
            }
        }

        private static void AppendLine(string FilePrefix, string Line)
        {
            lock (LogLock)
            {
                Directory.CreateDirectory(LogFolder);
                File.AppendAllText(Path.Combine(LogFolder, FilePrefix + DateTime.Now.ToString("yyyyMMdd") + ".log"), Line + Environment.NewLine);
            }
        }
    }
}
