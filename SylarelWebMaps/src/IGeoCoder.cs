/*
 * The contract for a geocoder that turns an address into candidate locations and a
 * latitude/longitude pair back into addresses, returning a list that may hold several matches.
 */
using System.Collections.Generic;

namespace Sylarel.WebMaps
{
    public interface IGeoCoder
    {
        List<NCGeocodedLocation> AdressToLocation(string adress);
        List<NCGeocodedLocation> LocationToAdress(double lt, double ln);
        string ProjectionString { get; }
        string ImageResource { get; }
    }
}
