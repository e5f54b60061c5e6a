/*
 * Geocodes an address through the Google Maps search URL in JSON mode and returns its placemarks
 * in the same shape as NCGoogleGeoCoder. The reply is read as UTF-8 and its first nine characters
 * are cut off before parsing. The placemarks are then read by member position, as in the other
 * geocoder. Reverse lookup always returns an empty list.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using System.Windows.Forms;
using JSONUtil;
using System.Web;

namespace Sylarel.WebMaps
{
    public class NCGoogleHackGeoCoder : IGeoCoder
    {
        private string _projectionString = "GEOGCS[\"GCS_WGS_1984\",DATUM[\"D_WGS_1984\",SPHEROID[\"WGS_1984\",6378137,298.257223563]],PRIMEM[\"Greenwich\",0],UNIT[\"Degree\",0.0174532925199433]]";
        private string _apiKey = "";
        /// <summary>
        /// There is no {1} placeholder, so string.Format ignores the _apiKey argument. hl=tr asks
        /// for Turkish-language results.
        /// </summary>
        private string _geocoder = "http://maps.google.com/maps?f=q&source=s_q&output=json&hl=tr&geocode=&q={0}";
        private string _image = "gs_google";

        public List<NCGeocodedLocation> AdressToLocation(string adress)
        {
            List<NCGeocodedLocation> results = new List<NCGeocodedLocation>();
            try
            {
                string url = string.Format(_geocoder, HttpUtility.UrlEncode(adress), _apiKey);
                JSONObject json = FetchData(url);
                KeyValuePair<string, object> pair;

                // The placemark walk matches NCGoogleGeoCoder: third member, then address at
                // member 1 and [lng, lat] under member 4.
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


        public List<NCGeocodedLocation> LocationToAdress(double lt, double ln)
        {
            // Always returns an empty list for any coordinates, without any request.
            return new List<NCGeocodedLocation>();

        }

        private JSONObject FetchData(string url)
        {
            WebRequest request;
            try
            {
                request = WebRequest.Create(url);
                if (ProxyTools.UseProxy)
                {
                    request.Proxy = new WebProxy(ProxyTools.ProxyHost, ProxyTools.ProxyPort);
                    request.Proxy.Credentials = new NetworkCredential(ProxyTools.ProxyUser, ProxyTools.ProxyPass, ProxyTools.ProxyDomain);
                }
                using (HttpWebResponse response = request.GetResponse() as HttpWebResponse)
                {
                    using (Stream stream = response.GetResponseStream())
                    {
                        using (TextReader tr = new StreamReader(stream, System.Text.Encoding.UTF8))
                        {
                            string txt = tr.ReadToEnd();
                            // The first nine characters are dropped before parsing. A reply
                            // shorter than that throws, is logged and yields null.
                            txt = txt.Substring(9);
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

        /// <summary>
        /// Encodes text as UTF-16 little-endian bytes and decodes those bytes as UTF-8. For
        /// example, "A" gives the bytes 0x41 0x00 and comes back as "A" followed by a NUL
        /// character.
        /// </summary>
        public string DecodeString(string text)
        {
            UnicodeEncoding u = new UnicodeEncoding();
            UTF8Encoding utf8 = new UTF8Encoding();
            byte[] b = u.GetBytes(text);

            return utf8.GetString(b, 0, b.Length);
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
