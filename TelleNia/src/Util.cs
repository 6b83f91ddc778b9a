/*
 * Keeps connector settings as named values under one fixed subkey of the machine registry, and the
 * public constants are the value names callers pass. Every method opens the subkey with
 * CreateSubKey, which creates it if absent, so reads also need write access.
 */
using Microsoft.Win32;

namespace TelleNia
{
    public static class Util
    {
        private const string RegistryKey = "SOFTWARE\\AllaTro";

        public const string MilestoneUser = "milestoneUser";
        public const string MilestonePassword = "milestonePassword";
        public const string MilestoneUrlKey = "milestoneUrl";
        public const string ServerPort = "serverPort";
        public const string AlarmOffset = "alarmOffsetMs";

        public static void SaveSetting<T>(string key, T value)
        {
            var registry = Registry.LocalMachine.CreateSubKey(RegistryKey);
            registry.SetValue(key, value);
            registry.Close();
        }

        public static T LoadSetting<T>(string key, T defaultValue)
        {
            var registry = Registry.LocalMachine.CreateSubKey(RegistryKey);
            object value = registry.GetValue(key);
            // A missing value is written back with the default, so later reads return that value.
            if (value == null)
            {
                registry.SetValue(key, defaultValue);
                value = defaultValue;
            }
            registry.Close();
            // This is an unboxing cast, so T must match the stored type: an int saved as a DWORD
            // loads as int, but loading it as long throws.
            return (T)value;
        }

        public static bool TryLoadSetting<T>(string key, out T value)
        {
            var registry = Registry.LocalMachine.CreateSubKey(RegistryKey);
            object result = registry.GetValue(key);
            registry.Close();
            if (result == null)
            {
                // A missing value gives default(T), for example 0 for int or null for string.
                value = default(T);
                return false;
            }
            value = (T)result;
            return true;
        }
    }
}
