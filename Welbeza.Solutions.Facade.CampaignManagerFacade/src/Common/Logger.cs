/*
 * Appends timestamped entries to one text log file under the installation directory's
 * Logs\CampaignManager folder. Error entries are written on every call, while profile entries are
 * written only when a registry flag is set; both go through WriteLog, which opens, writes and
 * closes the file each time.
 */
using System;
using System.IO;
using Welbeza.Solutions.Facade.CampaignManagerFacade.Common;

namespace Welbeza.Solutions.Facade.CampaignManagerFacade.Common
{
    public static class Logger
    {
        public static void WriteErrorLog(string MethodName, string Message)
        {
            WriteLog(MethodName, Message, "Error");
        }

        public static void WriteProfileLog(string MethodName, string Message)
        {
            bool EnableLog = false;
            // The EnableLog registry value is converted to a number and then to a bool, so a
            // stored 1 turns profiling on, 0 turns it off, and a missing value leaves it off.
            if (ALCommon.ReadRegistryValue(@"SOFTWARE\WELBEZA", "EnableLog") != null)
            {
                EnableLog = Convert.ToBoolean(Convert.ToInt64(ALCommon.ReadRegistryValue(@"SOFTWARE\WELBEZA", "EnableLog")));
            }

            if (EnableLog)
            {
                WriteLog(MethodName, Message, "Profile");
            }
        }

        public static void WriteLog(string MethodName, string Message, string LogName)
        {
            string DirPath = null, FilePath = null;
            string InstallationDir = null;
            FileStream fs = null;
            StreamWriter sw = null;

            InstallationDir = ALSolutionCommon.GetInstallationDir();

            // The path is built by plain concatenation, so the installation directory must end
            // with a separator: for C:\App\ this gives C:\App\Logs\CampaignManager.
            DirPath = InstallationDir + "Logs\\CampaignManager";

            FilePath = DirPath + "\\IcmLog.txt";

            if (!Directory.Exists(DirPath))
            {
                Directory.CreateDirectory(DirPath);
            }

            if (File.Exists(FilePath))
            {
                fs = new FileStream(FilePath, FileMode.Append);
            }
            else
            {
                fs = new FileStream(FilePath, FileMode.Create);
            }

            sw = new StreamWriter(fs);

            DateTime DT = DateTime.Now;

            sw.WriteLine(LogName + "-> Method :- " + MethodName + "; Message :- " + Message + "; Date Time :- " + DT.ToShortDateString() + " " + DT.TimeOfDay.ToString() + ";");
            sw.WriteLine();

            sw.Close();
            fs.Close();
        }
    }
}
