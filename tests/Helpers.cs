using System;
using System.Globalization;
using System.Net;
using System.Net.Sockets;
using System.Windows.Forms;
using WebServices;
using Xunit;

// Forms, the registry and the language settings are shared by the tests: run them one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    internal static class Helpers
    {
        public const string Wgs84 = "GEOGCS[\"WGS 84\",DATUM[\"WGS_1984\",SPHEROID[\"WGS 84\",6378137,298.257223563]],PRIMEM[\"Greenwich\",0],UNIT[\"degree\",0.0174532925199433]]";

        /// <summary>The WKT of the northern UTM zone with the given central meridian.</summary>
        public static string UtmNorth(int zone, int centralMeridian)
        {
            return "PROJCS[\"WGS 84 / UTM zone " + zone + "N\"," + Wgs84 + ",PROJECTION[\"Transverse_Mercator\"],PARAMETER[\"latitude_of_origin\",0]," +
                "PARAMETER[\"central_meridian\"," + centralMeridian + "],PARAMETER[\"scale_factor\",0.9996],PARAMETER[\"false_easting\",500000],PARAMETER[\"false_northing\",0],UNIT[\"metre\",1]]";
        }

        /// <summary>Runs the step with the named culture as the thread's culture, then restores the old one.</summary>
        public static void InCulture(string name, Action step)
        {
            CultureInfo culture = CultureInfo.CurrentCulture;
            CultureInfo.CurrentCulture = new CultureInfo(name);
            try
            {
                step();
            }
            finally
            {
                CultureInfo.CurrentCulture = culture;
            }
        }

        /// <summary>Starts the web services stand-in on a free port and returns that port.</summary>
        public static int StartWebServices(out HttpListener server)
        {
            TcpListener free = new TcpListener(IPAddress.Loopback, 0);
            free.Start();
            int port = ((IPEndPoint)free.LocalEndpoint).Port;
            free.Stop();
            server = WebServer.Start(port);
            return port;
        }

        /// <summary>Runs the given step on the next modal dialog, as a user answering it would.</summary>
        public static void WhenDialogShows(Action<Form> answer)
        {
            Timer timer = new Timer();
            timer.Interval = 100;
            timer.Tick += delegate
            {
                foreach (Form form in Application.OpenForms)
                {
                    if (form.Modal)
                    {
                        timer.Stop();
                        answer(form);
                        return;
                    }
                }
            };
            timer.Start();
        }
    }
}
