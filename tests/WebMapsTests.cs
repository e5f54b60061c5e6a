/*
 * Tests the map macro's web-facing helpers. Geocoding is routed through the registry proxy
 * settings, so requests from NCGoogleGeoCoder and NCGoogleHackGeoCoder reach the local server
 * started by Helpers.StartWebServices. The server list, the registry correction values and the
 * nwcllx comparison are exercised through INCVirtualBrowser. NCServicesManager is checked
 * converting a point from geographic WGS 84 to UTM zone 35 north.
 */
using System.Collections.Generic;
using System.Net;
using Microsoft.Win32;
using NCMacro;
using Sylarel.WebMaps;
using Xunit;

namespace Tests
{
    public class WebMapsTests
    {
        private const string Wgs84 = Helpers.Wgs84;
        /// <summary>
        /// Zone 35 north has central meridian 27, the longitude used in the conversion test, so the
        /// easting there comes out at the false easting of 500000.
        /// </summary>
        private static readonly string Utm35N = Helpers.UtmNorth(35, 27);

        private static RegistryKey OnlineMapKey()
        {
            // CreateSubKey opens the key and creates it if absent, so the tests also work on a
            // profile that lacks it.
            return Registry.CurrentUser.CreateSubKey("Sylarel\\OnlineMap");
        }

        [Fact]
        public void GeocodersAnswerThroughTheProxySettings()
        {
            HttpListener server;
            int port = Helpers.StartWebServices(out server);
            using (RegistryKey key = OnlineMapKey())
            {
                key.SetValue("ProxyUse", "True");
                key.SetValue("ProxyHost", "127.0.0.1");
                // The proxy port is the local server's port, so each geocoder request goes there
                // whatever host its URL names.
                key.SetValue("ProxyPort", port.ToString());
            }
            try
            {
                List<NCGeocodedLocation> found = new NCGoogleGeoCoder().AdressToLocation("İzmir");
                Assert.Single(found);
                Assert.Equal("İzmir, Türkiye", found[0].Address);
                Assert.Equal(38.4237, found[0].Latitude, 4);
                Assert.Equal(27.1428, found[0].Longitude, 4);

                List<NCGeocodedLocation> nearest = new NCGoogleGeoCoder().LocationToAdress(41.1, 29.1);
                Assert.Equal("İstanbul, Türkiye", Assert.Single(nearest).Address);
                // Repeating the lookup under tr-TR checks that 41.1 and 29.1 are written into the
                // request with '.' and not with the Turkish comma.
                Helpers.InCulture("tr-TR", () => Assert.Equal("İstanbul, Türkiye", Assert.Single(new NCGoogleGeoCoder().LocationToAdress(41.1, 29.1)).Address));

                // The second geocoder must give exactly the same address and coordinates as the
                // first.
                NCGeocodedLocation hack = Assert.Single(new NCGoogleHackGeoCoder().AdressToLocation("İzmir"));
                Assert.Equal(found[0].Address, hack.Address);
                Assert.Equal(found[0].Latitude, hack.Latitude);
                Assert.Equal(found[0].Longitude, hack.Longitude);

                // An unknown place gives an empty list, not null or an exception.
                Assert.Empty(new NCGoogleGeoCoder().AdressToLocation("Atlantis"));
            }
            finally
            {
                using (RegistryKey key = OnlineMapKey())
                    key.DeleteValue("ProxyUse");
                server.Close();
            }
        }

        [Fact]
        public void ServerListReadsTheShippedPage()
        {
            // GetServerList is static and returns the servers read from the shipped page, indexed
            // by server name.
            ServerParameter server = INCVirtualBrowser.GetServerList()["plain"];

            Assert.Equal("gs_plain.html", server.TemplateName);
            Assert.Equal("plain", server.Name);
            Assert.Equal(0, server.Projection);
            Assert.Equal(0, server.Datum);
            Assert.Equal(0, server.Zone);
            Assert.Equal(0, server.Buffer);
            Assert.EndsWith("\\html\\mt_plain.njv", server.MakroPath);
        }

        [Fact]
        public void RegistryCorrectionIsReadBackAndMissingMeansNone()
        {
            bool use;
            double dx, dy;
            using (INCVirtualBrowser browser = new INCVirtualBrowser(100, 100, "gs_plain.html"))
            {
                using (RegistryKey key = OnlineMapKey())
                {
                    // Passing false makes DeleteValue ignore values that are already missing, so
                    // this case is set up whatever an earlier run left behind.
                    key.DeleteValue("CorrectionUse", false);
                    key.DeleteValue("CorrectionDx", false);
                    key.DeleteValue("CorrectionDy", false);
                }
                // With all three values missing, no correction is reported and dx is 0.
                browser.GetRegCorrection(out use, out dx, out dy);
                Assert.False(use);
                Assert.Equal(0, dx);

                using (RegistryKey key = OnlineMapKey())
                {
                    key.SetValue("CorrectionUse", "True");
                    // The values are stored as strings and parsed back into a bool and doubles.
                    key.SetValue("CorrectionDx", "10.5");
                    key.SetValue("CorrectionDy", "-5");
                }
                browser.GetRegCorrection(out use, out dx, out dy);
                Assert.True(use);
                Assert.Equal(10.5, dx);
                Assert.Equal(-5, dy);

                // CllxChanged compares with the CAD's global parameter nwcllx.
                NCParameter parameter = new NCParameterClass();
                // A null nwcllx counts as unchanged.
                parameter.SetValue("nwcllx", null);
                Assert.False(browser.CllxChanged(parameter, 27.123456));
                // 27.12346 is 27.123456 rounded to five decimals and is expected to count as
                // unchanged, while 28 counts as changed.
                parameter.SetValue("nwcllx", "27.12346");
                Assert.False(browser.CllxChanged(parameter, 27.123456));
                parameter.SetValue("nwcllx", "28");
                Assert.True(browser.CllxChanged(parameter, 27.123456));
            }
        }

        [Fact]
        public void ServicesManagerConvertsAPoint()
        {
            NCServicesManager services = new NCServicesManager(new NCSObj(), new XMLServiceManagerMCClass());
            NCWorldType world = null;

            // Under tr-TR, numbers in the WKT such as 0.9996 must still be read with '.'. The
            // corners (27, 0) and (27, 40), as longitude and latitude, both lie on the central
            // meridian, so both eastings should equal 500000 and the equator should map to
            // northing 0.
            Helpers.InCulture("tr-TR", () => world = services.NCConvertProjection_World(new NCWorldType(27, 0, 27, 40), new SylarelProjection(Wgs84), new SylarelProjection(Utm35N)));

            Assert.Equal(500000, world.cll.x, 3);
            Assert.Equal(0, world.cll.y, 3);
            Assert.Equal(500000, world.cur.x, 3);
            // The northing for latitude 40 is checked only to the whole metre.
            Assert.Equal(4427757.219, world.cur.y, 0);
        }
    }
}
