using System.IO;
using System.Text;

namespace Welbeza
{
    /// <summary>
    /// Session data kept on disk, so that it outlives the process and is seen by every server of
    /// the tenant: one file per key under {Installed Path}Temp\Cache\{Tenant}\{SessionID}\.
    /// Get gives null for a key never added.
    /// </summary>
    public class ALPersistentCache
    {
        private static readonly object m_Lock = new object();

        private static string GetFilePath(string TenantName, string SessionID, string KeyName)
        {
            string strFolder = Path.Combine(ALCommon.GetTempPath(), "Cache", ALCommon.ReplaceSpecialChars(TenantName), ALCommon.ReplaceSpecialChars(SessionID));
            return Path.Combine(strFolder, ALCommon.ReplaceSpecialChars(KeyName) + ".cache");
        }

        public static void Add(string TenantName, string SessionID, string KeyName, string Data)
        {
            string strPath = GetFilePath(TenantName, SessionID, KeyName);
            lock (m_Lock)
            {
                Directory.CreateDirectory(Path.GetDirectoryName(strPath));
                File.WriteAllText(strPath, Data ?? string.Empty, Encoding.UTF8);
            }
        }

        public static string Get(string TenantName, string SessionID, string KeyName)
        {
            string strPath = GetFilePath(TenantName, SessionID, KeyName);
            lock (m_Lock)
            {
                return File.Exists(strPath) ? File.ReadAllText(strPath, Encoding.UTF8) : null;
            }
        }

        public static void Remove(string TenantName, string SessionID, string KeyName)
        {
            string strPath = GetFilePath(TenantName, SessionID, KeyName);
            lock (m_Lock)
            {
                if (File.Exists(strPath))
                    File.Delete(strPath);
            }
        }
    }
}
