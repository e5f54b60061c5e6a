using System;
using System.Collections.Generic;
using System.Collections;
using System.Configuration.Install;
using JSONUtil;
using NCCustomInstaller;

namespace Examples
{
    /// <summary>
    /// Short examples of the libraries, and the host's part for the installer:
    /// Examples.exe json '<json text>' | install <INSTALLDIR> | uninstall <INSTALLDIR>
    /// </summary>
    public class Program
    {
        public static int Main(string[] args)
        {
            if (args.Length == 0)
            {
                Console.WriteLine("Usage: Examples.exe json '<json text>' | install <INSTALLDIR> | uninstall <INSTALLDIR>");
                return 1;
            }
            switch (args[0])
            {
                case "json":
                    return Json(args[1]);
                case "install":
                    CreateInstaller(args[1]).Install(new Hashtable());
                    return 0;
                case "uninstall":
                    CreateInstaller(args[1]).Uninstall(new Hashtable());
                    return 0;
                default:
                    Console.WriteLine("Unknown example: " + args[0]);
                    return 1;
            }
        }

        private static int Json(string text)
        {
            IJSONObject document = JSONSerializer.Deserialize(text);
            Console.WriteLine(JSONSerializer.Serialize(document));
            JSONObject jsonObject = document as JSONObject;
            if (jsonObject != null)
            {
                foreach (KeyValuePair<string, object> member in jsonObject.Members)
                {
                    Console.WriteLine(member.Key);
                }
            }
            return 0;
        }

        /// <summary>
        /// Plays the installer engine: the installer gets INSTALLDIR as the engine passes it.
        /// </summary>
        private static NCCustomMnuInstaller CreateInstaller(string installDir)
        {
            NCCustomMnuInstaller installer = new NCCustomMnuInstaller();
            installer.Context = new InstallContext(null, new string[] { "INSTALLDIR=" + installDir });
            return installer;
        }
    }
}
