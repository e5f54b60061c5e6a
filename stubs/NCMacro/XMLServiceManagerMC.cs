// Stand-in for the CAD system (a host program these machines lack): its XML service manager and GML
// converter. NCDD.GETGML builds GML from the request's coordinates; NCDD.CONVERTPROJECTION
// transforms a GML point between two WKT coordinate systems with ProjNET.
using System;
using System.Globalization;
using System.Xml;
using ProjNet.CoordinateSystems;
using ProjNet.CoordinateSystems.Transformations;

namespace NCMacro
{
    public class XMLServiceManagerMC
    {
        public string RunXML(string service, string xml, string options)
        {
            XmlDocument request = new XmlDocument();
            request.LoadXml(xml);
            switch (service)
            {
                case "NCDD.GETGML":
                    // COORS holds "a:b" pairs joined by "|"; GML writes them as "a,b" joined by spaces.
                    string coordinates = request.SelectSingleNode("GetGML/COORS").InnerText.Replace(':', ',').Replace('|', ' ');
                    return SylarelGMLConverterMC.Gml(request.SelectSingleNode("GetGML/OBJECT_TYPE").InnerText, coordinates);
                case "NCDD.CONVERTPROJECTION":
                    string[] point = request.SelectSingleNode("CONVERTPROJECTION/SYLAREL_GML//coordinates").InnerText.Split(',');
                    CoordinateSystemFactory factory = new CoordinateSystemFactory();
                    ICoordinateTransformation transformation = new CoordinateTransformationFactory().CreateFromCoordinateSystems(
                        factory.CreateFromWkt(request.SelectSingleNode("CONVERTPROJECTION/SYLAREL_GML/WKT").InnerText),
                        factory.CreateFromWkt(request.SelectSingleNode("CONVERTPROJECTION/WKT").InnerText));
                    double[] converted = transformation.MathTransform.Transform(new double[] {
                        double.Parse(point[0], CultureInfo.InvariantCulture), double.Parse(point[1], CultureInfo.InvariantCulture) });
                    return "<CONVERT_PROJECTION><SYLAREL_GML>" + SylarelGMLConverterMC.Gml("POINT",
                        converted[0].ToString(CultureInfo.InvariantCulture) + "," + converted[1].ToString(CultureInfo.InvariantCulture)) +
                        "</SYLAREL_GML></CONVERT_PROJECTION>";
                default:
                    throw new ArgumentException("Unknown service: " + service);
            }
        }
    }

    public class XMLServiceManagerMCClass : XMLServiceManagerMC
    {
    }

    public class SylarelGMLConverterMC
    {
        public string Coor2GML(NCCoor point)
        {
            return Gml("POINT", point.x.ToString(CultureInfo.InvariantCulture) + "," + point.y.ToString(CultureInfo.InvariantCulture));
        }

        internal static string Gml(string objectType, string coordinates)
        {
            string geometry = objectType == "POINT" ? "Point" : objectType == "POLYLINE" ? "LineString" : "Polygon";
            return "<MultiGeometry><geometryMember><" + geometry + "><coordinates>" + coordinates +
                "</coordinates></" + geometry + "></geometryMember></MultiGeometry>";
        }
    }
}
