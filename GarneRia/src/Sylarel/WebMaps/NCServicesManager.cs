/*
 * Converts coordinates between projections by sending XML requests through the held service
 * manager. A point is serialized to GML, then wrapped with the source and target WKT, and the
 * converted coordinate text is read from the reply. World conversion does this for its cll and cur
 * points. It then splits each result on commas and parses the first two values into a new world.
 */
using System.Xml;
using System;
using System.Globalization;

using NCMacro;

namespace Sylarel.WebMaps
{
    public class NCServicesManager
    {
        private XMLServiceManagerMC _xm;
        private NCSObj _nc;

        public NCServicesManager(NCSObj sylarel, XMLServiceManagerMC xmlserv)
        {
            _nc = sylarel;
            _xm = xmlserv;
        }

        public string NCConvertProjection_Point(NCCoor p, string inWkt, string outWkt)
        {
            SylarelGMLConverterMC gml = _nc.NewGMLConverter();
            string cord = gml.Coor2GML(p);


            string temp = "<CONVERTPROJECTION><SYLAREL_GML>{0}<WKT>{1}</WKT></SYLAREL_GML><WKT>{2}</WKT></CONVERTPROJECTION>";

            string request = string.Format(temp, cord, inWkt, outWkt);

            string path = @"CONVERT_PROJECTION/SYLAREL_GML/MultiGeometry/geometryMember/Point/coordinates";


            XmlDocument XMLdoc = new XmlDocument();
            // A null resolver stops the parser from fetching external resources while it loads the
            // service reply.
            XMLdoc.XmlResolver = null;
            XMLdoc.LoadXml(_xm.RunXML("NCDD.CONVERTPROJECTION", request, ""));

            XmlNode node = XMLdoc.SelectSingleNode(path);

            // SelectSingleNode returns null when the reply lacks this path, so reading InnerText
            // then throws a NullReferenceException.
            return node.InnerText;

        }

        public NCWorldType NCConvertProjection_World(
            NCWorldType w,
            SylarelProjection inProj,
            SylarelProjection outProj)
        {
            string inWkt = inProj.GetAsWKT();
            string outWkt = outProj.GetAsWKT();

            string s_cll = NCConvertProjection_Point(w.cll, inWkt, outWkt);
            string s_cur = NCConvertProjection_Point(w.cur, inWkt, outWkt);


            string[] cll = s_cll.Split(",".ToCharArray());
            string[] cur = s_cur.Split(",".ToCharArray());

            // With InvariantCulture, a reply such as "12.5,40.1" parses to 12.5 and 40.1, whatever
            // the machine's regional settings are.
            return _nc.newworld(
                double.Parse(cll[0], CultureInfo.InvariantCulture),
                double.Parse(cll[1], CultureInfo.InvariantCulture),
                double.Parse(cur[0], CultureInfo.InvariantCulture),
                double.Parse(cur[1], CultureInfo.InvariantCulture)
                );
        }
    }
}
