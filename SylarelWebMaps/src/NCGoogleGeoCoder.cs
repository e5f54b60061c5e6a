/*
 * Geocodes addresses and coordinates through a Google Maps JSON geocoding URL and turns each
 * placemark in the reply into an NCGeocodedLocation. Each result carries a WGS 1984 geographic WKT
 * and the "gs_google" image name. Both lookups build a URL from _geocoder, fetch and parse the
 * reply through FetchData, then walk it by member position rather than by name. Any failure is
 * logged and ends the walk, returning the locations collected up to that point.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Net;
using System.Windows.Forms;
using JSONUtil;
using System.Web;

namespace Sylarel.WebMaps
{
    public class NCGoogleGeoCoder : IGeoCoder
    {
        /// <summary>
        /// Geographic WGS 1984 in WKT, with degree units; every result gets this string.
        /// </summary>
        private string _projectionString = "GEOGCS[\"GCS_WGS_1984\",DATUM[\"D_WGS_1984\",SPHEROID[\"WGS_1984\",6378137,298.257223563]],PRIMEM[\"Greenwich\",0],UNIT[\"Degree\",0.0174532925199433]]";
        private string _apiKey = "YOUR_GOOGLE_MAPS_API_KEY";
        /// <summary>
        /// {0} takes the encoded query and {1} the key.
        /// </summary>
        private string _geocoder = "http://maps.google.com/maps/geo?output=json&oe=utf-8&q={0}&key={1}";
        private string _image = "gs_google";

        public List<NCGeocodedLocation> AdressToLocation(string adress)
        {
            List<NCGeocodedLocation> results = new List<NCGeocodedLocation>();
            try
            {
                // URL encoding lets spaces and punctuation in the address pass safely as the q
                // parameter.
                string url = string.Format(_geocoder, HttpUtility.UrlEncode(adress), _apiKey);
                JSONObject json = FetchData(url);
                KeyValuePair<string, object> pair;
                
                // The reply's third member is read as the placemark array. A null reply or a
                // shorter member list throws, and the catch below handles it.
                pair = json.Members[2];
                foreach (JSONObject placemark in ((JSONArray)pair.Value).Items)
                {
                    // The second member of a placemark is taken as its address text.
                    pair = placemark.Members[1];
                    string adrs = pair.Value.ToString();

                    // The fifth member is an object whose first member is read as a coordinate
                    // array, with longitude at index 0 and latitude at index 1.
                    pair = placemark.Members[4];
                    pair = ((JSONObject)pair.Value).Members[0];
                    // The JSON reader gives a number; ToString and double.Parse both use the current
                    // culture, so they agree.
                    double lng = double.Parse(((JSONArray)pair.Value).Items[0].ToString());

                    pair = placemark.Members[4];
                    pair = ((JSONObject)pair.Value).Members[0];
                    double lat = double.Parse(((JSONArray)pair.Value).Items[1].ToString());
                    results.Add(new NCGeocodedLocation(adrs, lat, lng, "google", ImageResource, ProjectionString));
                }
            }
            catch (Exception e)
            {
                // Locations already added before the failure stay in the returned list.
                AldeNo.Log(ToString(), e.Message + e.StackTrace);
            }
            return results;
        }

        
        /// <summary>
        /// Reverse lookup uses the same URL form, with the coordinate pair as the query and the
        /// reply walked in the same way.
        /// </summary>
        public List<NCGeocodedLocation> LocationToAdress(double lt, double ln)
        {
             List<NCGeocodedLocation> results = new List<NCGeocodedLocation>();
            try
            {
                // Coordinates go in as "lat,lng" rounded to 6 decimals, e.g. 41.0082376 and
                // 28.9783589 become "41.008238,28.978359"; numbers are formatted with dot decimals
                // in any culture.
                string url = string.Format(_geocoder, Math.Round(lt, 6).ToString(CultureInfo.InvariantCulture)+","+Math.Round(ln,6).ToString(CultureInfo.InvariantCulture), _apiKey);
                JSONObject json = FetchData(url);
                KeyValuePair<string, object> pair;
               
                pair = json.Members[2];
                foreach (JSONObject placemark in ((JSONArray)pair.Value).Items)
                {
                    pair = placemark.Members[1];
                    string adrs = pair.Value.ToString();

                    pair = placemark.Members[4];
                    pair = ((JSONObject)pair.Value).Members[0];
                    double lng = double.Parse(((JSONArray)pair.Value).Items[0].ToString());

                    pair = placemark.Members[4];
                    pair = ((JSONObject)pair.Value).Members[0];
                    double lat = double.Parse(((JSONArray)pair.Value).Items[1].ToString());
                    results.Add(new NCGeocodedLocation(adrs, lat, lng, "google", ImageResource, ProjectionString));
                }
            }
            catch (Exception e)
            {
                AldeNo.Log(ToString(), e.Message + e.StackTrace);
            }
            return results;
            
        }

        /// <summary>
        /// Returns null on any failure, including proxy or HTTP errors, after logging it; callers
        /// hit that null when they read Members.
        /// </summary>
        private JSONObject FetchData(string url)
        {
            WebRequest request;
            try
            {
                request = WebRequest.Create(url);
                // When a proxy is configured, its host, port and credentials are set on each
                // request.
                if (ProxyTools.UseProxy)
                {
                    request.Proxy = new WebProxy(ProxyTools.ProxyHost, ProxyTools.ProxyPort);
                    request.Proxy.Credentials = new NetworkCredential(ProxyTools.ProxyUser, ProxyTools.ProxyPass, ProxyTools.ProxyDomain);
                }
                using (HttpWebResponse response = request.GetResponse() as HttpWebResponse)
                {
                    using (Stream stream = response.GetResponseStream())
                    {
                        using (TextReader tr = new StreamReader(stream))
                        {
                            string txt = tr.ReadToEnd();
                            // A reply whose top level is not a JSON object fails this cast, which
                            // is logged and returns null.
                            return (JSONObject)JSONSerializer.Deserialize(txt);
                        }
                    }
                }

            }
            catch (Exception ex)
            {
                AldeNo.Log(ToString(), ex.Message + ex.StackTrace);
                return null;
            }
        }

        public string ProjectionString
        {
            get
            {
                return _projectionString;
            }
        }

        public string ImageResource
        {
            get
            {
                return _image;
            }
        }
    }
}
