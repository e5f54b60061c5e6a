/*
 * Wraps an NCMacro NCSObj so that a caller can pick objects, points and polygons interactively,
 * and converts the picked geometry into GML through an XML service manager or into a "y:x|y:x"
 * coordinate list. Each method that takes a Form hides that form, pumps messages, runs the pick
 * and shows the form again in a finally block. These methods return a SelectSylarelObjResult that
 * holds the selection and a reference back to this instance. The result classifies the geometry as
 * point, polyline or polygon and calls back into GetPointGML, GetPolyGML and GetPolyPointList.
 * serviceManager is created once, in the constructor.
 */
using System;
using System.Windows.Forms;

namespace GarvoFen
{
    public class SylarelInteraction
    {
        public NCMacro.NCSObj sylarel;
        NCMacro.XMLServiceManagerMC serviceManager;
        string lastError = string.Empty;

        public SylarelInteraction(NCMacro.NCSObj Sylarel)
        {
            sylarel = Sylarel;

            // If creation throws, serviceManager stays null and the failure is swallowed. The GML
            // methods then fail inside their own try blocks and return an empty string.
            try
            {
                serviceManager = new NCMacro.XMLServiceManagerMCClass();
            }
            catch (Exception ex)
            {
                //Hatalı Durumda
            }
        }

        /// <summary>
        /// Returns true only when DelObject returns without throwing. Any exception gives false.
        /// </summary>
        public bool DeleteSylarelObj(NCMacro.SylaRelObj sylarelObj, int objPosNum)
        {
            bool SonucDeger = false;
            try
            {
                sylarel.DelObject(objPosNum, sylarelObj);
                SonucDeger = true;
            }
            catch (Exception ex)
            {
                //Hatalı Durumda
            }

            return SonucDeger;
        }

        /// <summary>
        /// Asks the user for a polygon. The result has IsReady set only when GetPolygon returns
        /// true. An exception from GetPolygon is not caught here and passes to the caller after the
        /// form is shown again.
        /// </summary>
        public SelectSylarelObjResult DrawInSylarel(Form VisibleForm, string SendKeys)
        {
            SelectSylarelObjResult SurveyResult = new SelectSylarelObjResult(this);
            NCMacro.NCPline MyPline = new NCMacro.NCPlineClass();
            try
            {
                if (VisibleForm != null)
                    VisibleForm.Visible = false;
                // Processing pending messages lets the hidden form disappear from the screen
                // before the pick starts.
                Application.DoEvents();

                // Keys are sent only when SendKeys is not empty and the form implements
                // IGisaraForm. A null form fails the is test, so no keys are sent.
                if (!string.IsNullOrEmpty(SendKeys) && VisibleForm is IGisaraForm)
                    (VisibleForm as IGisaraForm).WaitSendKey(SendKeys);


                if (sylarel.GetPolygon("Alan Seç", MyPline))
                {
                    SurveyResult.IsReady = true;
                    // MyPline was filled by GetPolygon, and it is stored only when the pick
                    // succeeds.
                    SurveyResult.SelPoly = MyPline;
                }
            }
            finally
            {
                // Runs even when the pick throws, so the caller's form is not left hidden.
                if (VisibleForm != null)
                    VisibleForm.Visible = true;

                Application.DoEvents();
            }
            return SurveyResult;
        }

        public string GetObjectName(NCMacro.SylaRelObj sylarelObj)
        {
            string SonucDeger;
            // A null object gives an empty name instead of an exception. GetSpatialClass follows
            // the same rule.
            if (sylarelObj == null)
            {
                SonucDeger = string.Empty;
            }
            else
            {
                SonucDeger = sylarelObj.objname;
            }
            return SonucDeger;
        }

        public string GetPointGML(NCMacro.NCCoor SelPoint)
        {
            string SonucDeger = string.Empty;
            string XMLString;
            try
            {
                // Coordinates are written as x then y here. For x=10 and y=20 the request is
                // "<GetGML><COORS>10:20</COORS><OBJECT_TYPE>POINT</OBJECT_TYPE></GetGML>". A null
                // point skips the service call and returns an empty string.
                if (SelPoint != null)
                {
                    XMLString = "<GetGML>";
                    XMLString += "<COORS>";
                    XMLString += SelPoint.x + ":" + SelPoint.y;
                    XMLString += "</COORS>";
                    XMLString += "<OBJECT_TYPE>POINT</OBJECT_TYPE>";
                    XMLString += "</GetGML>";

                    SonucDeger = serviceManager.RunXML("NCDD.GETGML", XMLString, "");
                }
            }
            catch (Exception ex)
            {
            }
            return SonucDeger;
        }

        public string GetPolyGML(NCMacro.NCPline polyline, bool ForClosed, string ObjectTypeStr)
        {
            string SonucDeger = string.Empty;
            try
            {
                string XMLString;
                // An empty or null type defaults to POLYGON. SelectSylarelObjResult.GML passes
                // POINT, POLYLINE or POLYGON here.
                if (string.IsNullOrEmpty(ObjectTypeStr))
                    ObjectTypeStr = "POLYGON";
                XMLString = "<GetGML>";
                XMLString += "<COORS>";
                string cikangm = GetPolyPointList(polyline, ForClosed);
                // A polyline with no vertices returns early without calling the service. A null
                // polyline throws inside GetPolyPointList, and the catch turns that into an empty
                // string.
                if (string.IsNullOrEmpty(cikangm))
                {
                    return "";
                }
                else
                {
                    XMLString += cikangm;
                }
                XMLString += "</COORS>";
                XMLString += "<OBJECT_TYPE>" + ObjectTypeStr + "</OBJECT_TYPE>";
                XMLString += "</GetGML>";

                // Any failure of the service call, including a null serviceManager, is caught and
                // the method returns an empty string.
                SonucDeger = serviceManager.RunXML("NCDD.GETGML", XMLString, "");
            }
            catch (Exception ex)
            {
            }
            return SonucDeger;
        }

        /// <summary>
        /// Builds "y:x" pairs joined by "|". A last vertex that repeats the first is dropped;
        /// ForClosed then adds the first vertex once at the end. For (1,2),(3,4),(1,2): closed
        /// gives "2:1|4:3|2:1", open gives "2:1|4:3". Zero vertices gives "", one gives its pair.
        /// </summary>
        public string GetPolyPointList(NCMacro.NCPline polyline, bool ForClosed)
        {
            string s = string.Empty;
            for (int i = 0; i < polyline.num; i++)
            {
                // i > 0 keeps a single-vertex polyline from dropping its only vertex, because that
                // vertex is both the first and the last.
                if (!((i == polyline.num - 1) && i > 0 && polyline.get_Cor(0).x == polyline.get_Cor(i).x && polyline.get_Cor(0).y == polyline.get_Cor(i).y))
                    s += (s != string.Empty ? "|" : "") + polyline.get_Cor(i).y + ":" + polyline.get_Cor(i).x; //Buranın X-Y şıralaması ters geliyor. GML bu şekilde tanımlanmış bu yüzden ters okuyor.

            }
            // The num check keeps get_Cor(0) from being read on an empty polyline, and a lone
            // vertex from being repeated.
            if (ForClosed && polyline.num > 1)
                s += (s != string.Empty ? "|" : "") + polyline.get_Cor(0).y + ":" + polyline.get_Cor(0).x;

            return s;
        }

        public string GetSpatialClass(NCMacro.SylaRelObj sylarelObj)
        {
            string SonucDeger;
            if (sylarelObj == null)
            {
                SonucDeger = string.Empty;
            }
            else
            {
                SonucDeger = sylarelObj.cls;
            }
            return SonucDeger;
        }

        /// <summary>
        /// Needs at least two vertices, and the first and last must be exactly equal with no
        /// tolerance. (1,2),(3,4),(1,2) is closed; (1,2),(1,2) is closed as well; (1,2),(3,4) is
        /// not.
        /// </summary>
        public bool isClosedNCPline(NCMacro.NCPline polyline)
        {
            return
                polyline != null
                && polyline.num > 1
                &&
                (
                ((polyline.get_Cor(0).x == polyline.get_Cor(polyline.num - 1).x) && (polyline.get_Cor(0).y == polyline.get_Cor(polyline.num - 1).y))
                );
        }

        public bool isPointNCPline(NCMacro.NCPline polyline)
        {
            // True only for exactly one vertex. A polyline with zero vertices counts as neither a
            // point nor closed.
            return (polyline != null) && (polyline.num == 1);
        }

        /// <summary>
        /// Sends the REGEN command string to the host object.
        /// </summary>
        public void SylarelScreenRegen()
        {
            //yenileme
            sylarel.SylarelCommand("REGEN");
        }

        public SelectSylarelObjResult SelectSylarelObj(Form VisibleForm, string prompt, string objTypes)
        {
            // The default list leaves out type codes 0, 1 and 5 (DELETED, POINT, TEXT in
            // SylarelObjTypes). Entries may have spaces around them because Convert.ToInt32 ignores
            // surrounding whitespace; a non-numeric entry throws FormatException.
            if (string.IsNullOrEmpty(objTypes))
                objTypes = " 2, 3, 4, 6, 7, 8, 9, 10, 11, 12, 13, 14";
            // RemoveEmptyEntries drops the gaps in input such as "2,,7", so that input gives {2,
            // 7}. The values are stored as boxed ints in an object array for the overload that
            // takes object[].
            string[] objs = objTypes.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
            object[] items = new object[objs.Length];
            for (int i = 0; i < objs.Length; i++)
                items[i] = Convert.ToInt32(objs[i]);
            return SelectSylarelObj(VisibleForm, prompt, items);
        }

        /// <summary>
        /// Exceptions that escape here reach the caller after the form is shown again. Sonuc is
        /// assigned only when the try block finishes.
        /// </summary>
        public SelectSylarelObjResult SelectSylarelObj(Form VisibleForm, string prompt, object[] objTypes)
        {
            SelectSylarelObjResult Sonuc;
            try
            {
                if (VisibleForm != null)
                    VisibleForm.Visible = false;
                Application.DoEvents();


                SelectSylarelObjResult SurveyResult = new SelectSylarelObjResult(this);
                // The out parameters write straight into the result's fields. IsReady is set only
                // when the pick reports success.
                if (SelectSylarelObj(prompt, objTypes, out SurveyResult.SelObj, out SurveyResult.SelPoly, out SurveyResult.SelNum))
                    SurveyResult.IsReady = true;

                Sonuc = SurveyResult;
            }
            finally
            {
                if (VisibleForm != null)
                    VisibleForm.Visible = true;

                Application.DoEvents();
            }
            return Sonuc;
        }
        // sylarel nesnesi seçme fonksiyonu.
        public bool SelectSylarelObj(string prompt, object[] objTypes, out NCMacro.SylaRelObj SelectedObj, out NCMacro.NCPline SelectedObjPoly, out int ObjPosNum)
        {
            // The out parameters get fresh objects before anything can fail, so the caller never
            // receives unassigned values. ObjPosNum stays -1 when nothing is picked.
            SelectedObj = sylarel.newobject();
            ObjPosNum = -1;

            // This polyline receives the geometry from GetObject. The caller gets a copy of it
            // through GetCopy, not this instance.
            NCMacro.NCPline Polyline = sylarel.newpoly();

            SelectedObjPoly = sylarel.newpoly();
            bool sonuc = false;
            NCMacro.NCCollection Collection = sylarel.newcollection();
            try
            {
                // Only the first entry (index 0) of the returned collection is read, even if it
                // holds more.
                Collection = sylarel.SelectObjectInstantEx(prompt, 1, objTypes);
                if (Collection == null)
                {
                    // Returning here still runs the finally block and leaves the outs at their
                    // initial values.
                    return false;
                }
                if (Collection.NE() > 0)
                {
                    // The position number returned here becomes SelNum in the result that the Form
                    // overload builds.
                    ObjPosNum = Collection.GetObject(0, SelectedObj, Polyline);

                    SelectedObjPoly = Polyline.GetCopy();
                    sonuc = true;
                }
            }
            catch (Exception ex)
            {
                 
            }
            finally
            {
                try
                {
                    Collection = null;
                }
                catch (Exception ex)
                {
                }
            }
            return sonuc;
         
        }


        /// <summary>
        /// Works the same way as DrawInSylarel, but for a single point. SelPoint is set only when
        /// SelectPoint returns true, and an exception passes to the caller after the form is shown
        /// again.
        /// </summary>
        public SelectSylarelObjResult SelectPoint(Form VisibleForm)
        {
            SelectSylarelObjResult SurveyResult = new SelectSylarelObjResult(this);
            NCMacro.NCCoor ms = new NCMacro.NCCoorClass();
            try
            {

                if (VisibleForm != null)
                    VisibleForm.Visible = false;

                Application.DoEvents();

                if (sylarel.SelectPoint("Nokta Seç", ms, -1))
                {
                    SurveyResult.IsReady = true;
                    SurveyResult.SelPoint = ms;
                }
            }
            finally
            {
                if (VisibleForm != null)
                    VisibleForm.Visible = true;

                Application.DoEvents();
            }
            return SurveyResult;
        }

        /// <summary>
        /// Takes the object's extents, widens them by the given east and north amounts, and makes
        /// the result the current window. A null object does nothing, and exceptions are swallowed.
        /// </summary>
        public void Zoom2SylarelObj(NCMacro.SylaRelObj sylarelObj, double expandEast, double expandNorth, bool regen)
        {

            if (sylarelObj != null)
            {
                try
                {
                    NCMacro.NCWorldType sylarelObjWorld = sylarel.ObjectExtends(sylarelObj);
                    sylarelObjWorld.Expand(expandEast, expandNorth);
                    sylarel.SetCurrentWindow(sylarelObjWorld, regen);
                }
                catch (Exception ex)
                {
                }
            }
        }

        /// <summary>
        /// These codes are the numbers used in the objTypes lists passed to SelectSylarelObj.
        /// </summary>
        public enum SylarelObjTypes
        {
            DELETED = 0,
            POINT = 1,
            LINE = 2,
            CIRCLE = 3,
            ARC = 4,
            TEXT = 5,
            SHAPE = 6,
            PLINE = 7,
            SPIRAL = 8,
            IZOHDR = 9,
            RECTANGLE = 10,
            STPAFTA = 11,
            TRIANG = 12,
            BLOCK = 13,
            MARK = 14
        }

        /// <summary>
        /// Holds a pick result. IsReady is false until a pick succeeds. When InSylarel is null, GML
        /// and LitePointList are empty and isPoint and isClosed are false.
        /// </summary>
        public class SelectSylarelObjResult
        {
            private SylarelInteraction InSylarel;
            public bool IsReady;
            public NCMacro.SylaRelObj SelObj;
            public NCMacro.NCPline SelPoly;
            public NCMacro.NCCoor SelPoint;
            public int SelNum;
            /// <summary>
            /// Used only when _isSeted is true. SetPolygon and SetPolyline set both flags together.
            /// </summary>
            private bool _isClosed = false;
            private bool _isSeted = false;

            public SelectSylarelObjResult(SylarelInteraction InSylarel)
            {
                this.InSylarel = InSylarel;
            }

            public string GetLiteString()
            {
                return GetLiteString(string.Empty);
            }

            /// <summary>
            /// Parses AppendVal, finds the highest N among the Type_N keys, and adds Type_{N+1} and
            /// Coords_{N+1}. For Type_1 and Type_3 it adds Type_4 and Coords_4; with no Type_ keys
            /// it adds Type_1. A suffix that is not a number throws FormatException. When the
            /// result is not ready, AppendVal is returned unchanged.
            /// </summary>
            public string GetLiteString(string AppendVal)
            {
                if (IsReady)
                {
                    ParameterParserLite parserLite = new ParameterParserLite(AppendVal);
                    int lastID = 0;
                    foreach (string key in parserLite.AllKeys)
                    {
                        if (key.StartsWith("Type_"))
                        {
                            int ID = Convert.ToInt32(key.Replace("Type_", ""));
                            if (ID > lastID)
                                lastID = ID;
                        }
                    }
                    lastID++;
                    string PointList = LitePointList;
                    // When the point list is empty, no keys are added, but the text is still
                    // serialized again through the parser.
                    if (!string.IsNullOrEmpty(PointList))
                    {
                        parserLite["Type_" + lastID] = GmlTypeName;
                        parserLite["Coords_" + lastID] = PointList;
                    }
                    AppendVal = parserLite.ToString();
                }

                return AppendVal;
            }

            /// <summary>
            /// Forces isClosed to true, so GmlTypeName becomes POLYGON and GetPolyPointList adds
            /// the first vertex again at the end. Returns false and changes nothing when the result
            /// is not ready or is a point.
            /// </summary>
            public bool SetPolygon()
            {
                if (IsReady && !isPoint)
                {
                    _isSeted = true;
                    _isClosed = true;
                    return true;
                }

                return false;
            }

            /// <summary>
            /// Forces isClosed to false, so the output is a polyline even when the first and last
            /// vertices coincide.
            /// </summary>
            public bool SetPolyline()
            {
                if (IsReady && !isPoint)
                {
                    _isSeted = true;
                    _isClosed = false;
                    return true;
                }
                return false;
            }

            public string GML
            {
                get
                {
                    string SonucDeger;
                    if (InSylarel == null || !IsReady)
                        SonucDeger = string.Empty;
                    else
                    {
                        // A point takes priority over SelPoly when both are set.
                        if (SelPoint != null)
                            SonucDeger = InSylarel.GetPointGML(SelPoint);
                        else
                            SonucDeger = InSylarel.GetPolyGML(SelPoly, this.isClosed, this.GmlTypeName);
                    }
                    return SonucDeger;
                }
            }

            public string GmlTypeName
            {
                get
                {
                    string SonucDeger;
                    // Checks in this order: point, then not closed, then closed. A SelPoly with
                    // zero vertices is neither a point nor closed, so it becomes POLYLINE.
                    if (isPoint)
                        SonucDeger = "POINT";
                    else
                        if (!isClosed)
                            SonucDeger = "POLYLINE";
                        else
                            SonucDeger = "POLYGON";

                    return SonucDeger;
                }
            }

            public bool isClosed
            {
                get
                {
                    bool SonucDeger;
                    // An explicit SetPolygon or SetPolyline overrides the closure found from the
                    // vertices.
                    if (_isSeted)
                        SonucDeger = _isClosed;
                    else
                        SonucDeger = (InSylarel != null && SelPoly != null) ? InSylarel.isClosedNCPline(SelPoly) : false;

                    return SonucDeger;
                }
            }

            public bool isPoint
            {
                get
                {
                    bool SonucDeger;
                    // Any set SelPoint makes this a point. Otherwise the vertex count decides, and
                    // a null SelPoly gives false through isPointNCPline.
                    if (SelPoint != null)
                    {
                        SonucDeger = true;
                    }
                    else
                    {
                        if (InSylarel == null)
                            SonucDeger = false;
                        else
                        {
                            SonucDeger = InSylarel.isPointNCPline(SelPoly);
                        }
                    }
                    return SonucDeger;
                }
            }

            public string LitePointList
            {
                get
                {
                    string SonucDeger;
                    if (InSylarel == null || !IsReady)
                        SonucDeger = string.Empty;
                    else
                    {
                        if (SelPoint != null)
                        {
                            // Uses the same y:x order as GetPolyPointList. For x=10 and y=20 this
                            // gives "20:10".
                            SonucDeger = SelPoint.y + ":" + SelPoint.x;
                        }
                        else
                            SonucDeger = InSylarel.GetPolyPointList(SelPoly, this.isClosed);
                    }
                    return SonucDeger;
                }
            }
        }
    }
}
