using System;
using System.IO;
using System.Reflection;
using Microsoft.Win32;

namespace Sylarel.Utils
{
    public class NCGenericUtils
    {
        /// <summary>
        /// The folder that holds this assembly; html/ and cache/ live under it.
        /// </summary>
        public static string BaseDirectory
        {
            get { return Path.GetDirectoryName(new Uri(Assembly.GetExecutingAssembly().CodeBase).LocalPath); }
        }

        /// <summary>
        /// Opens the sub key for writing, creating it when it is missing.
        /// </summary>
        public static RegistryKey GetRegSubKey(RegistryKey parent, string name)
        {
            return parent.CreateSubKey(name);
        }
    }
}
