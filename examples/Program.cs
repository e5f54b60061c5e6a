extern alias GarneRia;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Configuration.Install;
using System.Globalization;
using System.IO;
using System.Windows.Forms;
using GarneRia::GarneRia;
using JSONUtil;
using NCCustomInstaller;
using NCMacro;
using Sylarel.WebMaps;
using NCServicesManager = GarneRia::Sylarel.WebMaps.NCServicesManager;

namespace Examples
{
    /// <summary>
    /// Short examples of the libraries, and the host's part for the installer:
    /// Examples.exe json '<json text>' | install <INSTALLDIR> | uninstall <INSTALLDIR> | mapicon [seconds]
    /// | convert <x> <y> <source WKT file> <target WKT file> | geocode "<address>" | geocode <lat> <lng> | servers
    /// </summary>
    public class Program
    {
        public static int Main(string[] args)
        {
            if (args.Length == 0)
            {
                Console.WriteLine("Usage: Examples.exe json '<json text>' | install <INSTALLDIR> | uninstall <INSTALLDIR> | mapicon [seconds] | convert <x> <y> <source WKT file> <target WKT file> | geocode \"<address>\" | geocode <lat> <lng> | servers");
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
                case "mapicon":
                    return ShowForm(new frmMapIcon(), args);
                case "convert":
                    NCCoor point = new NCCoorClass { x = double.Parse(args[1]), y = double.Parse(args[2]) };
                    NCServicesManager services = new NCServicesManager(new NCSObj(), new XMLServiceManagerMCClass());
                    Console.WriteLine(services.NCConvertProjection_Point(point, File.ReadAllText(args[3]), File.ReadAllText(args[4])));
                    return 0;
                case "geocode":
                    foreach (IGeoCoder geocoder in new IGeoCoder[] { new NCGoogleGeoCoder(), new NCGoogleHackGeoCoder() })
                    {
                        List<NCGeocodedLocation> locations = args.Length > 2
                            ? geocoder.LocationToAdress(double.Parse(args[1], CultureInfo.InvariantCulture), double.Parse(args[2], CultureInfo.InvariantCulture))
                            : geocoder.AdressToLocation(args[1]);
                        Console.WriteLine(geocoder.GetType().Name + ": " + locations.Count + " found");
                        foreach (NCGeocodedLocation location in locations)
                            Console.WriteLine("  " + location.Address + " (" + location.Latitude + ", " + location.Longitude + ") " + location.Source);
                    }
                    return 0;
                case "servers":
                    ServerCollection servers = INCVirtualBrowser.GetServerList();
                    foreach (string name in servers.ServersNames())
                    {
                        ServerParameter server = servers[name];
                        Console.WriteLine(name + ": " + server.TemplateName + " Projection=" + server.Projection + " Datum=" + server.Datum +
                            " Zone=" + server.Zone + " Buffer=" + server.Buffer + " Macro=" + server.MakroPath);
                    }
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
        /// Shows a form until it is closed, or for the seconds given after the example's name.
        /// </summary>
        private static int ShowForm(Form form, string[] args)
        {
            if (args.Length > 1)
            {
                Timer timer = new Timer();
                timer.Interval = int.Parse(args[1]) * 1000;
                timer.Tick += delegate { form.Close(); };
                timer.Start();
            }
            Application.Run(form);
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
