// Stand-in for the outside web services the code calls, which these machines cannot reach: the old
// maps geocoder (/maps/geo, and /maps with a "while(1);" prefix) and the translator's SOAP service
// (/V1/Soap.svc). One HttpListener answers every host on the given port; the code reaches the
// geocoder through its proxy settings and the translator through its URL setting. Answers are
// computed from places.txt and glossary.txt beside this program.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Globalization;
using System.IO;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using System.Web;
using System.Xml;

namespace WebServices
{
    public class WebServer
    {
        private static readonly string Folder = Path.GetDirectoryName(new Uri(typeof(WebServer).Assembly.CodeBase).LocalPath);

        public static HttpListener Start(int port)
        {
            HttpListener listener = new HttpListener();
            listener.Prefixes.Add("http://*:" + port + "/");
            listener.Start();
            listener.BeginGetContext(OnContext, listener);
            return listener;
        }

        private static void OnContext(IAsyncResult result)
        {
            HttpListener listener = (HttpListener)result.AsyncState;
            HttpListenerContext context;
            try
            {
                context = listener.EndGetContext(result);
                listener.BeginGetContext(OnContext, listener);
            }
            catch (ObjectDisposedException)
            {
                return;
            }
            catch (HttpListenerException)
            {
                return;
            }
            string answer;
            NameValueCollection query = HttpUtility.ParseQueryString(context.Request.Url.Query, Encoding.UTF8);
            switch (context.Request.Url.AbsolutePath)
            {
                case "/maps/geo":
                    answer = Geocode(query["q"]);
                    break;
                case "/maps":
                    answer = "while(1);" + Geocode(query["q"]);
                    break;
                case "/V1/Soap.svc":
                    XmlDocument request = new XmlDocument();
                    request.Load(context.Request.InputStream);
                    try
                    {
                        answer = Soap("<TranslateResponse xmlns=\"" + request.GetElementsByTagName("Translate")[0].NamespaceURI + "\"><TranslateResult>" +
                            XmlText(Translate(Value(request, "text"), Value(request, "from"), Value(request, "to"))) + "</TranslateResult></TranslateResponse>");
                    }
                    catch (ArgumentException error)
                    {
                        context.Response.StatusCode = 500;
                        answer = Soap("<soap:Fault><faultcode>soap:Client</faultcode><faultstring>" + XmlText(error.Message) + "</faultstring></soap:Fault>");
                    }
                    context.Response.ContentType = "text/xml; charset=utf-8";
                    break;
                default:
                    context.Response.StatusCode = 404;
                    answer = "Not found";
                    break;
            }
            byte[] body = Encoding.UTF8.GetBytes(answer);
            if (context.Response.ContentType == null)
                context.Response.ContentType = "application/json; charset=utf-8";
            context.Response.ContentLength64 = body.Length;
            context.Response.OutputStream.Write(body, 0, body.Length);
            context.Response.Close();
        }

        /// <summary>
        /// An address gives every place whose name holds it; "lat,lng" gives the nearest place.
        /// </summary>
        public static string Geocode(string q)
        {
            List<string[]> places = new List<string[]>();
            foreach (string line in File.ReadAllLines(Path.Combine(Folder, "places.txt"), Encoding.UTF8))
            {
                if (!line.StartsWith("#") && line.Trim().Length > 0)
                    places.Add(line.Split('|'));
            }
            List<string[]> found = new List<string[]>();
            Match location = Regex.Match(q, @"^\s*(-?[0-9.]+)\s*,\s*(-?[0-9.]+)\s*$");
            if (location.Success)
            {
                double lat = double.Parse(location.Groups[1].Value, CultureInfo.InvariantCulture);
                double lng = double.Parse(location.Groups[2].Value, CultureInfo.InvariantCulture);
                string[] nearest = null;
                double nearestDistance = double.MaxValue;
                foreach (string[] place in places)
                {
                    double dLat = double.Parse(place[1], CultureInfo.InvariantCulture) - lat;
                    double dLng = double.Parse(place[2], CultureInfo.InvariantCulture) - lng;
                    if (dLat * dLat + dLng * dLng < nearestDistance)
                    {
                        nearestDistance = dLat * dLat + dLng * dLng;
                        nearest = place;
                    }
                }
                if (nearest != null)
                    found.Add(nearest);
            }
            else
            {
                foreach (string[] place in places)
                {
                    if (CultureInfo.InvariantCulture.CompareInfo.IndexOf(place[0], q.Trim(), CompareOptions.IgnoreCase) >= 0)
                        found.Add(place);
                }
            }
            StringBuilder json = new StringBuilder();
            // Status code is always 200 here, even with an empty Placemark list; the real geocoder
            // answers an address it cannot find with a different status code.
            json.Append("{\"name\":\"" + Escape(q) + "\",\"Status\":{\"code\":200,\"request\":\"geocode\"},\"Placemark\":[");
            for (int i = 0; i < found.Count; i++)
            {
                json.Append(i > 0 ? "," : "");
                // Accuracy is fixed at 4 here, whereas the real geocoder sets it by how exact the
                // match is.
                json.Append("{\"id\":\"p" + (i + 1) + "\",\"address\":\"" + Escape(found[i][0]) + "\",\"AddressDetails\":{\"Accuracy\":4},");
                json.Append("\"ExtendedData\":{},\"Point\":{\"coordinates\":[" + found[i][2] + "," + found[i][1] + ",0]}}");
            }
            json.Append("]}");
            return json.ToString();
        }

        /// <summary>
        /// Translates word by word through the glossary; unknown words stay as they are. A target
        /// language the glossary lacks for the source language is refused.
        /// </summary>
        public static string Translate(string text, string from, string to)
        {
            Dictionary<string, string> words = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            foreach (string line in File.ReadAllLines(Path.Combine(Folder, "glossary.txt"), Encoding.UTF8))
            {
                string[] entry = line.Split('|');
                if (!line.StartsWith("#") && entry.Length == 4 && entry[0] == from && entry[1] == to)
                    words[entry[2]] = entry[3];
            }
            if (words.Count == 0)
                throw new ArgumentException("The to language is not supported: " + to);
            string translated = Regex.Replace(text, @"\w+", word =>
            {
                string translation;
                if (!words.TryGetValue(word.Value, out translation))
                    return word.Value;
                return char.IsUpper(word.Value[0]) && translation.Length > 0 ? char.ToUpper(translation[0]) + translation.Substring(1) : translation;
            });
            return Regex.Replace(translated, " {2,}", " ").Trim();
        }

        private static string Value(XmlDocument request, string name)
        {
            return request.GetElementsByTagName(name)[0].InnerText;
        }

        private static string Soap(string body)
        {
            return "<?xml version=\"1.0\" encoding=\"utf-8\"?><soap:Envelope xmlns:soap=\"http://schemas.xmlsoap.org/soap/envelope/\"><soap:Body>" +
                body + "</soap:Body></soap:Envelope>";
        }

        private static string XmlText(string text)
        {
            return System.Security.SecurityElement.Escape(text);
        }

        private static string Escape(string text)
        {
            return text.Replace("\\", "\\\\").Replace("\"", "\\\"");
        }
    }
}
