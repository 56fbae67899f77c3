using System;
using Microsoft.Win32;

namespace Welbeza
{
    /// <summary>
    /// Reads the product's settings from the local machine registry (HKEY_LOCAL_MACHINE), for
    /// example SOFTWARE\WELBEZA "Installed Path".
    /// </summary>
    public static class RegistrySettings
    {
        /// <summary>
        /// Returns the value as a string, or null when the key or the value does not exist.
        /// </summary>
        public static string ReadValue(string SubKey, string ValueName)
        {
            using (RegistryKey objKey = Registry.LocalMachine.OpenSubKey(SubKey))
            {
                if (objKey == null)
                {
                    return null;
                }
                object objValue = objKey.GetValue(ValueName);
                return objValue == null ? null : objValue.ToString();
            }
        }
    }
}
