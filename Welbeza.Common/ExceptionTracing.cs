using System;
using System.IO;
using System.Text;

namespace Welbeza.Diagnostic
{
    /// <summary>
    /// The platform's shared trace and error log. Entries are appended, per tenant, to
    /// {Installed Path}Logs\{TenantName}\Trace.log (TraceLog) and ...\Error.log (LogError).
    /// Logging never throws to the caller.
    /// </summary>
    public static class ExceptionTracing
    {
        private static readonly object m_LockObject = new object();

        /// <summary>
        /// Appends one trace entry: time, area (the component that writes it) and message.
        /// </summary>
        public static void TraceLog(string Message, string AreaName, string TenantName, DateTime LogDateTime)
        {
            WriteEntry(TenantName, "Trace.log", String.Format("{0:yyyy-MM-dd HH:mm:ss.fff} [{1}] {2}", LogDateTime, AreaName, Message));
        }

        public static void TraceLog(string Message, AreaNames AreaName, string TenantName, DateTime LogDateTime)
        {
            TraceLog(Message, AreaName.ToString(), TenantName, LogDateTime);
        }

        /// <summary>
        /// Appends an error (usually error XML) to the tenant's error log.
        /// </summary>
        public static void LogError(string TenantName, string ErrorXML)
        {
            WriteEntry(TenantName, "Error.log", String.Format("{0:yyyy-MM-dd HH:mm:ss.fff} {1}", DateTime.Now, ErrorXML));
        }

        /// <summary>
        /// Appends an OMError, as its serialized error XML, to the tenant's error log.
        /// </summary>
        public static void LogError(string TenantName, OMError ErrorObj)
        {
            LogError(TenantName, ErrorObj == null ? null : ErrorObj.Serialize());
        }

        private static void WriteEntry(string TenantName, string FileName, string Entry)
        {
            try
            {
                string sInstallDir = ALCommon.GetInstallationDir();
                if (String.IsNullOrEmpty(sInstallDir))
                {
                    sInstallDir = Path.GetTempPath();
                }
                string sFolder = Path.Combine(sInstallDir, "Logs", String.IsNullOrEmpty(TenantName) ? "Common" : TenantName);
                lock (m_LockObject)
                {
                    Directory.CreateDirectory(sFolder);
                    File.AppendAllText(Path.Combine(sFolder, FileName), Entry + Environment.NewLine, Encoding.UTF8);
                }
            }
            catch
            {
            }
        }
    }
}
