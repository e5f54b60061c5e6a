/*
 * A command-line driver that picks an example by its first argument and returns 0, or 1 for no
 * argument or an unknown name. Each branch reads its own further arguments. json round-trips text
 * through JSONSerializer, install and uninstall run the menu installer with INSTALLDIR set, and
 * mapicon shows a form. convert reprojects one point between two WKT files, geocode asks two
 * geocoders, servers lists the map servers, and addon drives the add-on container with a host
 * object preloaded with a drawing and queued picks. NCServicesManager is named through the
 * GarneRia extern alias, apart from the directly imported Sylarel.WebMaps namespace.
 */
extern alias GarneRia;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Configuration.Install;
using System.Globalization;
using System.IO;
using System.Windows.Forms;
using GarneRia::GarneRia;
using GarvoFen;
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
    /// | addon [seconds]
    /// </summary>
    public class Program
    {
        public static int Main(string[] args)
        {
            if (args.Length == 0)
            {
                Console.WriteLine("Usage: Examples.exe json '<json text>' | install <INSTALLDIR> | uninstall <INSTALLDIR> | mapicon [seconds] | convert <x> <y> <source WKT file> <target WKT file> | geocode \"<address>\" | geocode <lat> <lng> | servers | addon [seconds]");
                return 1;
            }
            // Each case reads the arguments it needs directly; with too few, args[n] throws
            // IndexOutOfRangeException.
            switch (args[0])
            {
                case "json":
                    return Json(args[1]);
                case "install":
                    // An empty Hashtable serves as the saved state that Install fills and
                    // Uninstall reads.
                    CreateInstaller(args[1]).Install(new Hashtable());
                    return 0;
                case "uninstall":
                    CreateInstaller(args[1]).Uninstall(new Hashtable());
                    return 0;
                case "mapicon":
                    return ShowForm(new frmMapIcon(), args);
                case "convert":
                    // double.Parse here uses the current culture, unlike geocode, so the decimal
                    // separator must match the machine's settings.
                    NCCoor point = new NCCoorClass { x = double.Parse(args[1]), y = double.Parse(args[2]) };
                    NCServicesManager services = new NCServicesManager(new NCSObj(), new XMLServiceManagerMCClass());
                    Console.WriteLine(services.NCConvertProjection_Point(point, File.ReadAllText(args[3]), File.ReadAllText(args[4])));
                    return 0;
                case "geocode":
                    foreach (IGeoCoder geocoder in new IGeoCoder[] { new NCGoogleGeoCoder(), new NCGoogleHackGeoCoder() })
                    {
                        // Three or more arguments mean a reverse lookup of lat and lng; otherwise
                        // args[1] is the address. The invariant culture lets "41.01" parse with a
                        // point on any machine.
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
                case "addon":
                    return Addon(args);
                default:
                    Console.WriteLine("Unknown example: " + args[0]);
                    return 1;
            }
        }

        private static int Json(string text)
        {
            // Printing Serialize(Deserialize(text)) shows the parsed tree written back as text.
            // Member names are listed only when the top level is an object, not an array.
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
            // Example: "mapicon 5" closes the form after 5000 ms. Without a number, the form stays
            // open until the user closes it. A non-number throws before the form is shown.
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
        /// Plays the host (the CAD) for the add-on container: the CAD stand-in holds a drawing and the
        /// picks a user would make; the container shows two pages, their toolbar commands and a control.
        /// </summary>
        private static int Addon(string[] args)
        {
            NCSObj sylarel = new NCSObj();
            // The parcel is in the drawing and is also queued as a selection. A separate polygon
            // is queued as a polygon pick.
            SylaRelObj parcel = new SylaRelObj { objname = "101/5", cls = "PARSEL", Pline = new NCPlineClass(10, 10, 40, 10, 40, 30, 10, 10) };
            sylarel.Drawing.Add(new SylaRelObj { objname = "B1", cls = "BINA", Pline = new NCPlineClass(0, 0, 5, 5) });
            sylarel.Drawing.Add(parcel);
            sylarel.Selections.Enqueue(parcel);
            sylarel.Polygons.Enqueue(new NCPlineClass(12, 12, 30, 12, 30, 25, 12, 12));

            AddonManager manager = new AddonManager();
            manager.setSylarel(sylarel);
            manager.OnItemAdded += delegate(object sender, GisaraItem item) { Console.WriteLine("Added: " + item.AppKey + " (" + item.Title + ")"); };
            string pages = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "pages");
            // App keys carry a prefix before ':', such as "MAP" or "DOC", the same text passed to
            // GetLoadedAppKeyList below.
            manager.OpenURL("Parcels", new Uri(Path.Combine(pages, "parcels.html")).AbsoluteUri, "MAP:Parcels");
            manager.OpenURL("Report", new Uri(Path.Combine(pages, "report.html")).AbsoluteUri, "DOC:Report");
            manager.AddWebContentCommand("MAP:Parcels", "Query", "/tmp/Makrolar/parsel.njv", "Query parcel", "Type=RunMacroFile;GetId=PARSEL;GetIdTypes=7;GetGML=polygon");
            // In ParameterParserLite's format, "Window=Width=400,Height=300" splits only at the
            // first '=', giving key Window and value "Width=400,Height=300".
            manager.AddWebContentCommand("MAP:Parcels", "Report", new Uri(Path.Combine(pages, "report.html")).AbsoluteUri, "Open report", "Type=Window;Window=Width=400,Height=300");
            manager.OpenNetContol("Notes", new TextBox { Multiline = true, Text = "A plain .NET control in the container." }, "DOC:Notes", null);

            Console.WriteLine("Exists(MAP:Parcels): " + manager.Exists("MAP:Parcels"));
            Console.WriteLine("IsLoaded(DOC:Report): " + manager.IsLoaded("DOC:Report"));
            Console.WriteLine("GetLoadedAppKeyList(MAP): " + string.Join(", ", manager.GetLoadedAppKeyList("MAP")));
            Console.WriteLine("GetLoadedAppKeyList(null): " + string.Join(", ", manager.GetLoadedAppKeyList(null)));

            ContentForm container = AddonManager.GetContainerForm(sylarel, true);
            if (args.Length > 1)
            {
                System.Threading.Thread.Sleep(int.Parse(args[1]) * 1000);
                // Close has to run on the form's own thread, so it goes through Invoke while this
                // thread only waits.
                container.Invoke(new MethodInvoker(container.Close));
            }
            // Polls every 200 ms until GetContainerForm gives null for this host, then prints the
            // commands the host recorded.
            while (AddonManager.GetContainerForm(sylarel, true) != null)
                System.Threading.Thread.Sleep(200);
            foreach (string command in sylarel.Commands)
                Console.WriteLine("CAD: " + command);
            return 0;
        }

        /// <summary>
        /// Plays the installer engine: the installer gets INSTALLDIR as the engine passes it.
        /// </summary>
        private static NCCustomMnuInstaller CreateInstaller(string installDir)
        {
            // A fresh InstallContext holding only INSTALLDIR is set before Install or Uninstall is
            // called.
            NCCustomMnuInstaller installer = new NCCustomMnuInstaller();
            installer.Context = new InstallContext();
            installer.Context.Parameters["INSTALLDIR"] = installDir;
            return installer;
        }
    }
}
