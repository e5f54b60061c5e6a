/*
 * Reads the proxy settings as strings from HKCU\Sylarel\OnlineMap on every property access, with
 * no caching, so a registry change shows at the next read. UseProxy and ProxyPort parse the stored
 * text and default to false and 0 when the value is absent.
 */
using System;
using Microsoft.Win32;
using Sylarel.Utils;

namespace Sylarel.WebMaps
{
    /// <summary>
    /// Proxy settings, read from HKCU\Sylarel\OnlineMap; missing values mean no proxy.
    /// </summary>
    public class ProxyTools
    {
        public static bool UseProxy
        {
            // Convert.ToBoolean accepts "true" or "false" in any letter case. Other stored text,
            // such as "1", throws a FormatException.
            get { return Convert.ToBoolean(GetValue("ProxyUse") ?? "false"); }
        }

        public static string ProxyHost
        {
            get { return GetValue("ProxyHost"); }
        }

        public static int ProxyPort
        {
            get { return Convert.ToInt32(GetValue("ProxyPort") ?? "0"); }
        }

        public static string ProxyUser
        {
            get { return GetValue("ProxyUser"); }
        }

        public static string ProxyPass
        {
            get { return GetValue("ProxyPass"); }
        }

        public static string ProxyDomain
        {
            get { return GetValue("ProxyDomain"); }
        }

        private static string GetValue(string name)
        {
            // GetRegSubKey calls CreateSubKey, so reading a value also creates both keys when they
            // are missing.
            using (RegistryKey allKey = NCGenericUtils.GetRegSubKey(Registry.CurrentUser, "Sylarel"))
            {
                using (RegistryKey applicationKey = NCGenericUtils.GetRegSubKey(allKey, "OnlineMap"))
                {
                    object value = applicationKey.GetValue(name);
                    return value == null ? null : value.ToString();
                }
            }
        }
    }
}
