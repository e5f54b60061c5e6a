/*
 * An immutable result of a geocoding lookup. It holds the address, its latitude and longitude, the
 * service that produced it, and the image resource and projection string that go with it. All of
 * these are set once in the constructor and exposed read-only.
 */
namespace Sylarel.WebMaps
{
    public class NCGeocodedLocation
    {
        private string _address;
        private double _latitude;
        private double _longitude;
        private string _source;
        private string _image;
        private string _projection;

        /// <summary>
        /// Latitude comes before longitude, as in IGeoCoder.LocationToAdress; swapping the two
        /// places the point elsewhere without any error.
        /// </summary>
        public NCGeocodedLocation(string address, double latitude, double longitude, string source, string image, string projection)
        {
            _address = address;
            _latitude = latitude;
            _longitude = longitude;
            _source = source;
            _image = image;
            _projection = projection;
        }

        public string Address
        {
            get { return _address; }
        }

        public double Latitude
        {
            get { return _latitude; }
        }

        public double Longitude
        {
            get { return _longitude; }
        }

        public string Source
        {
            get { return _source; }
        }

        public string Image
        {
            get { return _image; }
        }

        public string Projection
        {
            get { return _projection; }
        }
    }
}
