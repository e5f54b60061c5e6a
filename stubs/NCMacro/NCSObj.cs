// Stand-in for the CAD system (a host program these machines lack): its application object NCSObj.
// Picks come from what the driver (an example or a test) gave beforehand; a pick with nothing given
// fails, as a user's cancel does. Commands and macro runs are recorded in Commands.
using System;
using System.Collections.Generic;

namespace NCMacro
{
    public class NCSObj
    {
        /// <summary>Points that the next SelectPoint calls pick, in order.</summary>
        public Queue<NCCoor> Points = new Queue<NCCoor>();
        /// <summary>Areas that the next GetPolygon calls draw, in order.</summary>
        public Queue<NCPline> Polygons = new Queue<NCPline>();
        /// <summary>Drawing objects that the next SelectObjectInstantEx calls pick, in order.</summary>
        public Queue<SylaRelObj> Selections = new Queue<SylaRelObj>();
        /// <summary>The drawing: an object's position is its index.</summary>
        public List<SylaRelObj> Drawing = new List<SylaRelObj>();
        /// <summary>What SylarelCommand and RunMacroFile were asked, as "COMMAND x" and "MACRO x".</summary>
        public List<string> Commands = new List<string>();
        public NCWorldType CurrentWindow;

        public int AppHandle()
        {
            return 0;
        }

        public bool SelectPoint(string prompt, NCCoor point, int mode)
        {
            if (Points.Count == 0)
                return false;
            NCCoor picked = Points.Dequeue();
            point.x = picked.x;
            point.y = picked.y;
            return true;
        }

        public bool GetPolygon(string prompt, NCPline polygon)
        {
            if (Polygons.Count == 0)
                return false;
            polygon.Points.Clear();
            polygon.Points.AddRange(Polygons.Dequeue().Points);
            return true;
        }

        public NCCollection SelectObjectInstantEx(string prompt, int count, object[] objTypes)
        {
            NCCollection collection = newcollection();
            while (Selections.Count > 0 && collection.NE() < count)
            {
                SylaRelObj picked = Selections.Dequeue();
                collection.Add(Drawing.IndexOf(picked), picked);
            }
            return collection;
        }

        public SylaRelObj newobject()
        {
            return new SylaRelObj();
        }

        public NCPline newpoly()
        {
            return new NCPlineClass();
        }

        public NCCollection newcollection()
        {
            return new NCCollection();
        }

        public NCWorldType newworld(double x1, double y1, double x2, double y2)
        {
            return new NCWorldType(x1, y1, x2, y2);
        }

        public NCWorldType ObjectExtends(SylaRelObj obj)
        {
            NCWorldType world = null;
            foreach (NCCoor point in obj.Pline.Points)
            {
                if (world == null)
                    world = newworld(point.x, point.y, point.x, point.y);
                world.cll.x = Math.Min(world.cll.x, point.x);
                world.cll.y = Math.Min(world.cll.y, point.y);
                world.cur.x = Math.Max(world.cur.x, point.x);
                world.cur.y = Math.Max(world.cur.y, point.y);
            }
            return world;
        }

        public void SetCurrentWindow(NCWorldType world, bool regen)
        {
            CurrentWindow = world;
        }

        public void DelObject(int pos, SylaRelObj obj)
        {
            Drawing.RemoveAt(pos);
        }

        public void SylarelCommand(string command)
        {
            Commands.Add("COMMAND " + command);
        }

        public void RunMacroFile(string path)
        {
            Commands.Add("MACRO " + path);
        }

        public SylarelGMLConverterMC NewGMLConverter()
        {
            return new SylarelGMLConverterMC();
        }
    }
}
