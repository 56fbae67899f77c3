using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using HotFixCommonWorkSpace;
using Microsoft.Win32;

namespace Welbeza.Tests.HotFixCommonWorkSpace
{
    /// <summary>
    /// Lays out a hot-fix install in the scratch folder of TestInstallation: the hot-fix list
    /// "SASMOM HotFixes\SASMOMHotFixesList.xml" and values under HKLM\SOFTWARE\Welbeza, which are
    /// put back as they were on Dispose.
    /// </summary>
    public sealed class HotFixSetup : IDisposable
    {
        public const string Step = "OldVersionMajorNumber='60' OldVersionMinorNumber='_R14' OldVersionUpdateNumber='1' OldVersionHotFixNumber='0' NewVersionMajorNumber='60' NewVersionMinorNumber='_R14' NewVersionUpdateNumber='1' NewVersionHotFixNumber='1'";
        readonly Dictionary<string, object> m_Old = new Dictionary<string, object>();
        public readonly string Dir;

        public HotFixSetup(string installedPath, string hotFixes)
        {
            Dir = installedPath;
            Directory.CreateDirectory(Dir + "SASMOM HotFixes");
            File.WriteAllText(Dir + "SASMOM HotFixes/SASMOMHotFixesList.xml",
                "<WelbezaHotFixList><WelbezaHotFixes>" + hotFixes + "</WelbezaHotFixes></WelbezaHotFixList>");
            // No component installed unless a test says so: the base path is then the install folder.
            foreach (string component in HotFixCommon.ComponentList.Split(';'))
                SetRegistry(component, "0");
        }

        public void SetRegistry(string name, string value)
        {
            using (RegistryKey key = Registry.LocalMachine.CreateSubKey(@"SOFTWARE\Welbeza"))
            {
                if (!m_Old.ContainsKey(name)) m_Old[name] = key.GetValue(name);
                key.SetValue(name, value);
            }
        }

        /// <summary>All text the tools logged under the install folder.</summary>
        public string Logs()
        {
            return string.Join("\n", Directory.GetFiles(Dir + "Logs", "*", SearchOption.AllDirectories).Select(File.ReadAllText));
        }

        public static object Run(string assembly, string typeName, string method, params object[] args)
        {
            Type type = Assembly.Load(assembly).GetType(typeName, true);
            object instance = Activator.CreateInstance(type, true);
            return type.GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).Invoke(instance, args);
        }

        public void Dispose()
        {
            using (RegistryKey key = Registry.LocalMachine.CreateSubKey(@"SOFTWARE\Welbeza"))
            {
                foreach (var pair in m_Old)
                {
                    if (pair.Value == null) key.DeleteValue(pair.Key, false);
                    else key.SetValue(pair.Key, pair.Value);
                }
            }
        }
    }
}
