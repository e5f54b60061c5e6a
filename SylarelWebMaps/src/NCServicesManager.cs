/*
 * Converts coordinates between projections through an XML service manager. A point becomes GML
 * through a converter from the NCSObj. It is wrapped with the input and output WKT in a
 * CONVERTPROJECTION message, run as NCDD.CONVERTPROJECTION, and read back from the reply's
 * coordinates node. A world box is converted one corner at a time, and a new world is built from
 * the two results.
 */
using System;
using System.Globalization;
using Sylarel.WebMaps;
using NCMacro;
using System.Xml;

namespace Sylarel.WebMaps
{
    public class NCServicesManager
    {
        XMLServiceManagerMC _xm;
        NCSObj _nc;

        public NCServicesManager(NCSObj sylarel, XMLServiceManagerMC xmlserv)
        {
            _nc = sylarel;
            _xm = xmlserv;
        }
        public string NCConvertProjection_Point(NCCoor p,string inWkt,string outWkt)
        {
            SylarelGMLConverterMC gmlc = _nc.NewGMLConverter();
            string gml = gmlc.Coor2GML(p);
            // The GML and the input WKT sit inside SYLAREL_GML, and the output WKT follows as a
            // sibling. The values are inserted as they are, without XML escaping.
            string msg = "<CONVERTPROJECTION><SYLAREL_GML>{0}<WKT>{1}</WKT></SYLAREL_GML><WKT>{2}</WKT></CONVERTPROJECTION>";
            msg = string.Format(msg, gml, inWkt, outWkt);
            string xpath = "CONVERT_PROJECTION/SYLAREL_GML/MultiGeometry/geometryMember/Point/coordinates";
            XmlDocument doc = new XmlDocument();
            doc.LoadXml(_xm.RunXML("NCDD.CONVERTPROJECTION", msg, ""));
            // Returns the coordinates text of the first matching node. If the reply lacks that
            // path, SelectSingleNode returns null and reading InnerText throws.
            return doc.SelectSingleNode(xpath).InnerText; 
        }

        public NCWorldType NCConvertProjection_World(NCWorldType w, SylarelProjection inProj, SylarelProjection outProj )
        {
            string inWkt = inProj.GetAsWKT();
            string outWkt = outProj.GetAsWKT();
            // Each corner comes back as "x,y" with dot decimals; index 0 is x and index 1 is y.
            string[] cll=NCConvertProjection_Point(w.cll, inWkt, outWkt).Split(",".ToCharArray());
            // Each corner is a separate service call, so converting one world takes two round
            // trips.
            string[] cur = NCConvertProjection_Point(w.cur, inWkt, outWkt).Split(",".ToCharArray());

            // newworld receives lower-left x, lower-left y, upper-right x, upper-right y, in that
            // order.
            return _nc.newworld(double.Parse(cll[0], CultureInfo.InvariantCulture), double.Parse(cll[1], CultureInfo.InvariantCulture), double.Parse(cur[0], CultureInfo.InvariantCulture), double.Parse(cur[1], CultureInfo.InvariantCulture));
        }
    }
}
