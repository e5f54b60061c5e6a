/*
 * Renders a local HTML map page in an off-screen WebBrowser control, captures it as an image in a
 * cache folder and writes a matching .dre georeference file beside it. GetMap navigates to the
 * page with the requested corners, then pumps the message loop with Application.DoEvents until
 * DocumentCompleted has hooked the page's onclick element and that click has run SaveImage.
 * SaveImage draws the control to a bitmap, asks the page script for its bounds, shifts them by an
 * optional registry offset and hands them to WriteNCDre. The flags _documentLoaded and _imageSaved
 * carry this progress from the event handlers to the waiting loops. GetServerList separately lists
 * the map pages found in the html folder, each with settings read from a companion text file.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using System.IO;
using NCMacro;
using System.Drawing;
using System.Drawing.Imaging;
using Microsoft.Win32;
using Sylarel.Utils;
using System.ComponentModel;
using System.Globalization;

namespace Sylarel.WebMaps
{
    /// <summary>
    /// Owns one WebBrowser for its whole life, and Dispose releases it; each GetMap call reuses
    /// that same control.
    /// </summary>
    public class INCVirtualBrowser : IDisposable
    {
        private WebBrowser _browser = new WebBrowser();
        private static string _baseDir = NCGenericUtils.BaseDirectory;
        /// <summary>
        /// Read once when the type is first used, from the base directory at that time.
        /// </summary>
        private static string _dataDir = _baseDir + "\\html\\";
        private string _fileName = "mapimages";
        /// <summary>
        /// Page file name inside the html folder; UrlPattern and BaseURL append it.
        /// </summary>
        private string _url;
        private int _projection = 0;
        private int _datum = 0;
        private int _zone = 0;
        private int _width = 0;
        private int _height = 0;
        private double _buffer = 0;
        private double[] _currentBounds;
        private bool _documentLoaded = false;
        private bool _imageSaved = false;
        private bool _tilesLoaded = false;
        /// <summary>
        /// Chooses the image format in SaveImage: "jpg" and "png" are kept, and any other value is
        /// replaced by "tif".
        /// </summary>
        private string _extension = "tif";

        /// <summary>
        /// Every image and .dre file goes into this one folder, named from _fileName, so a new
        /// capture with the same name overwrites the last one.
        /// </summary>
        private string _tempFolder = _baseDir+"\\cache\\";
        private BackgroundWorker _worker;

        /// <summary>
        /// Width and height size both the control and the .dre header. A failure to create the
        /// cache folder is only logged, so construction still succeeds, but later saves depend on
        /// that folder existing.
        /// </summary>
        public INCVirtualBrowser(int width,int height,string url)
        {
            _width = width;
            _height = height;
            _url=url;
            if (!Directory.Exists(_tempFolder))
            {
                try
                {
                    Directory.CreateDirectory(_tempFolder);
                }
                catch (Exception ex)
                {
                    AldeNo.Log("TempDirectoryCreate", ex.Message);
                }
            }
            this.Initialize();
        }
        
        private void WorkerInitialize()
        {
            _worker = new BackgroundWorker();
            _worker.DoWork += new DoWorkEventHandler(_worker_DoWork);
            _worker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(_worker_RunWorkerCompleted);
        }

        private void _worker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            
        }

        private void _worker_DoWork(object sender, DoWorkEventArgs e)
        {
            
        }

        #region IDisposable Members

        public void Dispose()
        {
            _browser.Dispose();
        }

        #endregion
        
        private void Initialize()
        {
            // Suppresses the dialogs that script errors in the page would otherwise raise on the
            // control.
            _browser.ScriptErrorsSuppressed = true;
            _browser.DocumentCompleted += new WebBrowserDocumentCompletedEventHandler(_browser_DocumentCompleted);
            _browser.Width = _width;
            _browser.Height = _height;
        }
        private void _browser_DocumentCompleted(object sender, WebBrowserDocumentCompletedEventArgs e)
        {

            // The capture is triggered by the onclick of the element with id applicationDelagator,
            // not by the page load itself. If the page lacks that element, GetElementById returns
            // null and this line throws.
            _browser.Document.GetElementById("applicationDelagator").AttachEventHandler("onclick", IsMapLoaded);
            // Set only after the hook is attached, so GetMap's first loop ends only once the
            // capture trigger is in place.
            _documentLoaded = true;
        }

        private void IsMapLoaded(object sender, EventArgs e)
        {
            _tilesLoaded = true;
            SaveImage();
        }
        private void SaveImage()
        {
            
            // The bitmap takes the control's current size; the Width and Height setters keep that
            // equal to _width and _height, which WriteNCDre records.
            Bitmap bmp = new Bitmap(_browser.Width, _browser.Height);
            _browser.DrawToBitmap(bmp, new Rectangle(0, 0, _browser.Width, _browser.Height));
            if(_extension=="jpg")
            {
                bmp.Save(_tempFolder + _fileName + "." + _extension, ImageFormat.Jpeg);
            }
            else if (_extension == "png")
            {
                bmp.Save(_tempFolder + _fileName + "." + _extension, ImageFormat.Png);
            }
            else
            {
                _extension = "tif";
                bmp.Save(_tempFolder + _fileName + "." + _extension, ImageFormat.Tiff);
            }
            bmp.Dispose();
            
            // The page gives its bounds with dot decimals, whatever the culture.
            string[] coors = _browser.Document.InvokeScript("getBounds").ToString().Split("|".ToCharArray());
            // getBounds must return four numbers joined by "|". With fewer parts, indexing throws
            // here, and _imageSaved is then never set. The parts go on to WriteNCDre in the order
            // cllx, clly, curx, cury.
            _currentBounds = new double[4] {
                    Convert.ToDouble(coors[0], CultureInfo.InvariantCulture),
                    Convert.ToDouble(coors[1], CultureInfo.InvariantCulture),
                    Convert.ToDouble(coors[2], CultureInfo.InvariantCulture),
                    Convert.ToDouble(coors[3], CultureInfo.InvariantCulture)
                    };
            // SetCorrection changes the array in place and returns the same array.
            _currentBounds = SetCorrection(_currentBounds);
            WriteNCDre(
                _tempFolder + _fileName + ".dre",
                _tempFolder + _fileName + "." + _extension,
                _currentBounds[0],
                _currentBounds[1],
                _currentBounds[2],
                _currentBounds[3],
                _width, _height, _zone, _projection, _datum);
            // Set last, so GetMap returns the .dre path only after both the image and the .dre
            // have been written.
            _imageSaved = true;
        }

        /// <summary>
        /// Adds dx to the x values at indexes 0 and 2, and dy to the y values at indexes 1 and 3.
        /// For example, [10, 20, 11, 21] with dx 0.5 and dy -0.2 becomes [10.5, 19.8, 11.5, 20.8].
        /// With correction off, the bounds come back unchanged.
        /// </summary>
        private double[] SetCorrection(double[] bounds)
        {
            bool useCorrection;
            double dx;
            double dy;
            GetRegCorrection(out useCorrection, out dx, out dy);
            if (useCorrection)
            {
                bounds[0] = bounds[0] + dx;
                bounds[1] = bounds[1] + dy;
                bounds[2] = bounds[2] + dx;
                bounds[3] = bounds[3] + dy;
            }
            return bounds;
        }

        /// <summary>
        /// Reads CorrectionUse, CorrectionDx and CorrectionDy from the current user's
        /// Sylarel\OnlineMap key.
        /// </summary>
        public void GetRegCorrection(out bool useCorrection,out double dx,out double dy)
        {
            using (RegistryKey allKey = NCGenericUtils.GetRegSubKey(Registry.CurrentUser, "Sylarel"))
            {
                using (RegistryKey applicationKey = NCGenericUtils.GetRegSubKey(allKey, "OnlineMap"))
                {
                    try
                    {
                        // A missing value makes GetValue return null and ToString throw. The catch
                        // then turns any such failure into no correction with zero offsets. dx and
                        // dy are parsed with the current culture.
                        useCorrection = Convert.ToBoolean(applicationKey.GetValue("CorrectionUse").ToString());
                        dx = Convert.ToDouble(applicationKey.GetValue("CorrectionDx").ToString());
                        dy = Convert.ToDouble(applicationKey.GetValue("CorrectionDy").ToString());
                    }
                    catch
                    {
                        useCorrection = false;
                        dx = 0;
                        dy = 0;
                    }
                }
            }
        }
        
        /// <summary>
        /// Writes an INI-style text file: the raster path, a fixed three-band 8-bit image
        /// description, four tie points from raster corners to map coordinates, and the projection,
        /// datum and zone. It returns drePath unchanged.
        /// </summary>
        private string WriteNCDre(string drePath, string rasterPath,double cllx,double clly,double curx,double cury, int width, int height,int zone, int projection,int datum)
        {
            TextWriter tw = new StreamWriter(drePath);
            tw.WriteLine("[Raster Adi]");
            tw.WriteLine("Raster=" + rasterPath);
            tw.WriteLine("[ImageFileInfo]");
            tw.WriteLine("DriverName=JPEG");
            tw.WriteLine("Width=" + width);
            tw.WriteLine("Height=" + height);
            tw.WriteLine("BandNumber=3");
            tw.WriteLine("Color=3");
            tw.WriteLine("[Band_1]");
            tw.WriteLine("Width=" + width);
            tw.WriteLine("Height=" + height);
            tw.WriteLine("BPP=8");
            tw.WriteLine("ColorType=3");
            tw.WriteLine("DataType=1");
            tw.WriteLine("PaletteType=0");
            tw.WriteLine("MinVal=0");
            tw.WriteLine("MaxVal=255");
            tw.WriteLine("MeanVal=226.387083901861");
            tw.WriteLine("StdDev=36.393758637804");
            tw.WriteLine("Scale=1");
            tw.WriteLine("NOvr=0");
            tw.WriteLine("[Band_2]");
            tw.WriteLine("Width=" + width);
            tw.WriteLine("Height=" + height);
            tw.WriteLine("BPP=8");
            tw.WriteLine("ColorType=4");
            tw.WriteLine("DataType=1");
            tw.WriteLine("PaletteType=0");
            tw.WriteLine("MinVal=0");
            tw.WriteLine("MaxVal=255");
            tw.WriteLine("MeanVal=224.457300493703");
            tw.WriteLine("StdDev=35.5422483059077");
            tw.WriteLine("Scale=1");
            tw.WriteLine("NOvr=0");
            tw.WriteLine("[Band_3]");
            tw.WriteLine("Width=" + width);
            tw.WriteLine("Height=" + height);
            tw.WriteLine("BPP=8");
            tw.WriteLine("ColorType=5");
            tw.WriteLine("DataType=1");
            tw.WriteLine("PaletteType=0");
            tw.WriteLine("MinVal=0");
            tw.WriteLine("MaxVal=255");
            tw.WriteLine("MeanVal=200.865420756933");
            tw.WriteLine("StdDev=49.0744201611168");
            tw.WriteLine("Scale=1");
            tw.WriteLine("NOvr=0");
            tw.WriteLine("[ImageProc]");
            tw.WriteLine("TransEnable=0");
            tw.WriteLine("Trans-R=0");
            tw.WriteLine("Trans-G=0");
            tw.WriteLine("Trans-B=0");
            tw.WriteLine("Code=0");
            tw.WriteLine("Threshold=100");
            tw.WriteLine("Sampling=0");
            tw.WriteLine("[UsableArea]");
            tw.WriteLine("Use=0");
            tw.WriteLine("N=0");
            tw.WriteLine("[UnusableArea]");
            tw.WriteLine("Use=0");
            tw.WriteLine("N=0");
            tw.WriteLine("[RealTimeInfo]");
            tw.WriteLine("Visible Red_Cyan Band=3");
            tw.WriteLine("Visible Green_Magenta Band=2");
            tw.WriteLine("Visible Blue_Yellow Band=1");
            tw.WriteLine("Visible Alpha_Black Band=4");
            tw.WriteLine("NoDataValue=0");
            tw.WriteLine("[Tr-Noktalari]");
            tw.WriteLine("Sayisi=4");
            // Tie point 1 pairs raster (0, 0) with (cllx, clly). Points 2 to 4 go round the other
            // corners, pairing (curx, clly), (curx, cury) and (cllx, cury).
            tw.WriteLine("RasterPY1=0.000000000000000");
            tw.WriteLine("RasterPX1=0.000000000000000");
            tw.WriteLine("HaritaPY1=" + FormatNumber(clly));
            tw.WriteLine("HaritaPX1=" + FormatNumber(cllx));
            tw.WriteLine("RasterPY2=0.000000000000000");
            // PX entries hold 0 or the height, and PY entries hold 0 or the width. For an 800 by
            // 600 capture, point 3 is RasterPX3=600.000000000000000 and
            // RasterPY3=800.000000000000000.
            tw.WriteLine("RasterPX2=" + FormatNumber(height));
            tw.WriteLine("HaritaPY2=" + FormatNumber(clly));
            tw.WriteLine("HaritaPX2=" + FormatNumber(curx));
            tw.WriteLine("RasterPY3=" + FormatNumber(width));
            tw.WriteLine("RasterPX3=" + FormatNumber(height));
            tw.WriteLine("HaritaPY3=" + FormatNumber(cury));
            tw.WriteLine("HaritaPX3=" + FormatNumber(curx));
            tw.WriteLine("RasterPY4=" + FormatNumber(width));
            tw.WriteLine("RasterPX4=0.000000000000000");
            tw.WriteLine("HaritaPY4=" + FormatNumber(cury));
            tw.WriteLine("HaritaPX4=" + FormatNumber(cllx));
            tw.WriteLine("[ProjectionParams]");
            tw.WriteLine("Ver=1");
            // These come from the Projection, Datum and Zone properties, which default to 0 when
            // never set.
            tw.WriteLine("Projeksiyon=" + projection.ToString());
            tw.WriteLine("Datum=" + datum.ToString());
            tw.WriteLine("Zone=" + zone.ToString());
            tw.WriteLine("Param0=0.0000000000");
            tw.WriteLine("Param1=0.0000000000");
            tw.WriteLine("Param2=0.0000000000");
            tw.WriteLine("Param3=0.0000000000");
            tw.WriteLine("Param4=0.0000000000");
            tw.WriteLine("Param5=0.0000000000");
            tw.WriteLine("Param6=0.0000000000");
            tw.WriteLine("Param7=0.0000000000");
            tw.WriteLine("Param8=0.0000000000");
            tw.WriteLine("Param9=0.0000000000");
            tw.WriteLine("Param10=0.0000000000");
            tw.WriteLine("Param11=0.0000000000");
            tw.WriteLine("Param12=0.0000000000");
            tw.WriteLine("Param13=0.0000000000");
            tw.WriteLine("Param14=0.0000000000");
            tw.WriteLine("UnitL=0");
            tw.WriteLine("UnitA=0");
            // Close flushes the buffered lines to disk; before this the file may be incomplete.
            tw.Close();
            tw.Dispose();
            return drePath;
        }
        /// <summary>
        /// Writes the number with 15 fixed decimals and a dot, whatever the culture.
        /// </summary>
        private static string FormatNumber(object s)
        {
            // An int gets the same layout: 800 becomes "800.000000000000000" and 28.5 becomes
            // "28.500000000000000".
            return string.Format(CultureInfo.InvariantCulture, "{0:0.000000000000000}", s);
        }


        /// <summary>
        /// Blocks while pumping the message loop; returns an empty string as soon as the nwcllx
        /// parameter no longer matches this request, so a newer request supersedes it, or when no
        /// image was saved in 100 seconds.
        /// </summary>
        public string GetMap(double cllx, double clly, double curx, double cury,NCParameter param)
        {
            // Each call waits for its own page and image.
            _documentLoaded = false;
            _imageSaved = false;
            // Invariant formatting puts dot decimals in the query, e.g. cllx=28.5, whatever the
            // current culture.
            _browser.Navigate(string.Format(CultureInfo.InvariantCulture, UrlPattern, cllx, clly, curx, cury));
            // DoEvents lets DocumentCompleted run on this thread; without it the flag would never
            // change and the loop would not end.
            while (!_documentLoaded)
            {
                if (CllxChanged(param, cllx))
                    return string.Empty;
                System.Windows.Forms.Application.DoEvents();
            }
            _documentLoaded = true;
            // The clock starts only after the page has loaded, so the 100 seconds cover only the
            // wait for the capture.
            DateTime startTime = DateTime.Now;
            TimeSpan passedTime;
            while (!_imageSaved)
            {
                if (CllxChanged(param, cllx))
                    return string.Empty;
                System.Windows.Forms.Application.DoEvents();
                passedTime = DateTime.Now - startTime;
                // After 100 seconds the wait ends with an empty string, as no new image was saved.
                if (passedTime.TotalSeconds >= 100) return string.Empty;
            }
            // Checked once more, because a newer request may have changed nwcllx while the last
            // events were pumped.
            if (CllxChanged(param, cllx))
                return string.Empty;
            return _tempFolder + _fileName + ".dre";
        }

        public string DrePath 
        { 
            get 
            {
                return _tempFolder + _fileName + ".dre";
            } 
        }

        /// <summary>
        /// Compares cllx, rounded to 5 decimals, with the nwcllx value parsed in the current
        /// culture. For example, 28.9783589 rounds to 28.97836, so an nwcllx of "28.97836" gives
        /// false. A missing value also gives false.
        /// </summary>
        public bool CllxChanged(NCParameter param,double cllx)
        {
            object val = param.GetValue("nwcllx");
            if (val!=null)
            {
                double nwcllx = Convert.ToDouble(val.ToString());
                if (Math.Round(cllx, 5) != nwcllx)
                    return true;
            }
            return false;

        }

        #region Properties

        public static string DataDir
        {
            get
            {
                return _dataDir;
            }
        }

        public string FileName
        {
            get { return _fileName; }
            set { _fileName = value; }
        }
        public int Projection
        {
            get { return _projection; }
            set { _projection = value; }
        }
        public int Datum
        {
            get { return _datum; }
            set { _datum = value; }
        }
        public int Zone
        {
            get { return _zone; }
            set { _zone = value; }
        }

        public int Width
        {
            get { return _width; }
            // The setters also resize the control, so the next capture matches the size written to
            // the .dre.
            set { _width = value; _browser.Width = value; }
        }
        public int Height
        {
            get { return _height; }
            set { _height = value; _browser.Height = value; }
        }
        public double Buffer
        {
            get { return _buffer; }
            set { _buffer = value; }
        }

        public string UrlPattern
        {
            get {
                // Built from the base directory on each call; {0} to {3} take cllx, clly, curx and
                // cury in GetMap's call.
                return "file:///" + NCGenericUtils.BaseDirectory + "\\html\\" + _url + "?cllx={0}&clly={1}&curx={2}&cury={3}";
            }
        }
        public string BaseURL
        {
            get
            {
                return "file:///" + NCGenericUtils.BaseDirectory + "\\html\\" + _url;
            }
        }
       

        #endregion

        /// <summary>
        /// Builds one ServerParameter for each .html file in the html folder, skipping names that
        /// contain "template" or "direction".
        /// </summary>
        public static ServerCollection GetServerList()
        {
            string dataDir = NCGenericUtils.BaseDirectory + "\\html\\";
            DirectoryInfo di = new DirectoryInfo(dataDir);
            FileInfo[] info = di.GetFiles();
            ServerCollection serverList = new ServerCollection();
            foreach (FileInfo f in info)
            {
                if (f.Extension == ".html")
                {
                    if (f.Name.Contains("template") || f.Name.Contains("direction")) continue;
                    ServerParameter par = new ServerParameter();
                    par.TemplateName = f.Name;
                    // The name is the part before the first dot, minus its first three characters.
                    // For example, "gm_road.html" gives "road", a macro path ending in
                    // "mt_road.njv" and the settings file "gm_road.txt".
                    par.Name = f.Name.Split(".".ToCharArray())[0].Substring(3);
                    // The .txt file must have at least four "key=value" lines in the order
                    // projection, datum, zone, buffer. A missing file or a missing line throws out
                    // of this method.
                    string[] parLines = System.IO.File.ReadAllLines(f.Directory.FullName + "\\" + f.Name.Split(".".ToCharArray())[0] + ".txt");
                    par.Projection = Int32.Parse(parLines[0].Split("=".ToCharArray())[1]);
                    par.Datum = Int32.Parse(parLines[1].Split("=".ToCharArray())[1]);
                    par.Zone = Int32.Parse(parLines[2].Split("=".ToCharArray())[1]);
                    // Buffer is parsed as an integer, so a value such as "0.5" throws here.
                    par.Buffer = Int32.Parse(parLines[3].Split("=".ToCharArray())[1]);
                    par.MakroPath = DataDir + "mt_" + par.Name + ".njv";
                    // A second page with the same derived name is dropped, because Add keeps the
                    // first entry.
                    serverList.Add(par.Name, par);
                }
            }
            return serverList;
        }
    }
}
