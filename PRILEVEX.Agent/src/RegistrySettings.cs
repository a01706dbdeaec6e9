using System;
using Microsoft.Win32;

namespace PRILEVEX.Agent
{
    /// <summary>
    /// Reads and writes string settings under the local machine key.
    /// </summary>
    public static class RegistrySettings
    {
        private static string constMFTRegistryPath
        {
            get
            {
                // A 4-byte pointer means a 32-bit process; otherwise the 32-bit view under
                // Wow6432Node is used.
                if (IntPtr.Size == 4)
                {
                    return "SOFTWARE\\QuariTo\\Policy Patrol\\MFT";
                }
                else
                {
                    return "SOFTWARE\\Wow6432Node\\QuariTo\\Policy Patrol\\MFT";
                }
            }
        }

        public static string GetSetting(RegistrySettingEnum setting, string def)
        {
            return GetLMValue(constMFTRegistryPath, setting.ToString(), def);
        }

        public static void UpdateSetting(RegistrySettingEnum setting, string value)
        {
            SetLMValue(constMFTRegistryPath, setting.ToString(), value);
        }

        /// <summary>
        /// Returns the default when the key is missing or the value is empty or null. A non-string
        /// value throws on the cast.
        /// </summary>
        private static string GetLMValue(string path, string name, string def)
        {
            FailLogA.Log("Attempting to read registry key path:" + path + " \tname:" + name);
            string result = def;

            using (RegistryKey key = Registry.LocalMachine.OpenSubKey(path, RegistryKeyPermissionCheck.ReadSubTree))
            {
                if (key != null)
                {
                    result = (string)key.GetValue(name);

                    if (string.IsNullOrEmpty(result))
                    {
                        result = def;
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Creates the key when it is missing.
        /// </summary>
        private static void SetLMValue(string path, string name, string value)
        {
            FailLogA.Log("Attempting to write registry key path:" + path + " \tname:" + name);

            using (RegistryKey key = Registry.LocalMachine.CreateSubKey(path))
            {
                if (key != null)
                {
                    key.SetValue(name, value);
                }
            }
        }
    }
}
