// Stand-in for the CAD system (a host program these machines lack): the geometry types of its
// macro object model. Each COM pair (NCPline/NCPlineClass, NCCoor/NCCoorClass) is a base type and
// the class that "new" creates.
using System;
using System.Collections.Generic;

namespace NCMacro
{
    public class NCCoor
    {
        public double x { get; set; }
        public double y { get; set; }
    }

    public class NCCoorClass : NCCoor
    {
    }

    public class NCPline
    {
        public List<NCCoor> Points = new List<NCCoor>();

        public int num
        {
            get { return Points.Count; }
        }

        public NCCoor get_Cor(int i)
        {
            return Points[i];
        }

        public NCPline GetCopy()
        {
            NCPline copy = new NCPlineClass();
            copy.Points.AddRange(Points);
            return copy;
        }
    }

    public class NCPlineClass : NCPline
    {
        /// <summary>A polyline through the given x, y pairs.</summary>
        public NCPlineClass(params double[] xy)
        {
            for (int i = 0; i + 1 < xy.Length; i += 2)
                Points.Add(new NCCoorClass { x = xy[i], y = xy[i + 1] });
        }
    }

    public class SylaRelObj
    {
        public string objname { get; set; }
        public string cls { get; set; }
        public NCPline Pline = new NCPlineClass();
    }

    public class NCCollection
    {
        private List<KeyValuePair<int, SylaRelObj>> items = new List<KeyValuePair<int, SylaRelObj>>();

        public void Add(int pos, SylaRelObj obj)
        {
            items.Add(new KeyValuePair<int, SylaRelObj>(pos, obj));
        }

        public int NE()
        {
            return items.Count;
        }

        /// <summary>Fills obj and pline with the i'th object and returns its position in the drawing.</summary>
        public int GetObject(int i, SylaRelObj obj, NCPline pline)
        {
            SylaRelObj item = items[i].Value;
            obj.objname = item.objname;
            obj.cls = item.cls;
            obj.Pline = item.Pline;
            pline.Points.Clear();
            pline.Points.AddRange(item.Pline.Points);
            return items[i].Key;
        }
    }

    public class NCWorldType
    {
        public NCCoor cll = new NCCoorClass();
        public NCCoor cur = new NCCoorClass();

        public NCWorldType(double x1, double y1, double x2, double y2)
        {
            cll.x = x1;
            cll.y = y1;
            cur.x = x2;
            cur.y = y2;
        }

        public void Expand(double east, double north)
        {
            cll.x -= east;
            cll.y -= north;
            cur.x += east;
            cur.y += north;
        }
    }

    public class SylarelProjection
    {
        private string wkt;

        public SylarelProjection(string wkt)
        {
            this.wkt = wkt;
        }

        public string GetAsWKT()
        {
            return wkt;
        }
    }
}
