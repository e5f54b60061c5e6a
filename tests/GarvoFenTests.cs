using System;
using System.Drawing;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using GarvoFen;
using Microsoft.Win32;
using NC_UploadDownload;
using NCMacro;
using ParameterManager;
using Xunit;

namespace Tests
{
    public class AddonManagerTests : IDisposable
    {
        private readonly NCSObj sylarel = new NCSObj();
        private readonly AddonManager manager = new AddonManager();
        /// <summary>
        /// A closed triangle: the last point (10,10) repeats the first.
        /// </summary>
        private readonly SylaRelObj parcel = new SylaRelObj { objname = "101/5", cls = "PARSEL", Pline = new NCPlineClass(10, 10, 40, 10, 40, 30, 10, 10) };

        public AddonManagerTests()
        {
            manager.setSylarel(sylarel);
            sylarel.Drawing.Add(new SylaRelObj { objname = "B1", cls = "BINA", Pline = new NCPlineClass(0, 0, 5, 5) });
            sylarel.Drawing.Add(parcel);
        }

        public void Dispose()
        {
            // Close runs through Invoke on the thread that owns the container. The loop then polls
            // every 20 ms until the manager no longer returns a container, so the next step sees
            // it gone. The first test also calls this partway through to close its tabs.
            ContentForm container = AddonManager.GetContainerForm(sylarel, true);
            if (container != null)
                container.Invoke(new MethodInvoker(container.Close));
            while (AddonManager.GetContainerForm(sylarel, true) != null)
                Thread.Sleep(20);
        }

        private void Click(NCWebContent web, string commandId)
        {
            // TagOwner is the toolbar item registered for the command id. PerformClick is
            // marshalled to the control's thread, as a user's click would be.
            ToolStripItem item = web.ToolbarCommands[commandId].TagOwner;
            web.Invoke(new MethodInvoker(item.PerformClick));
        }

        [Fact]
        public void OpenUrlShowsTabsAndCachesThemForReopening()
        {
            manager.OpenURL("Parcels", "file:///tmp/parcels.html", "MAP:Parcels");
            manager.OpenURL("Report", "file:///tmp/report.html", "DOC:Report");

            Assert.True(manager.Exists("MAP:Parcels"));
            Assert.True(manager.Exists("DOC:Report"));
            Assert.True(manager.IsLoaded("DOC:Report"));
            // The lowercase group "map" is expected to match MAP:Parcels and not DOC:Report.
            Assert.Equal(new[] { "MAP:Parcels" }, manager.GetLoadedAppKeyList("map"));
            Assert.Equal(2, AddonManager.GetContainerForm(sylarel, true).Items.Count);

            Dispose();
            Assert.False(manager.Exists("MAP:Parcels"));
            // After the container closes, the key no longer exists but can be reopened from the
            // manager's cache. An unknown key cannot.
            Assert.True(manager.StartFromLoadedCache("MAP:Parcels"));
            Assert.True(manager.Exists("MAP:Parcels"));
            Assert.False(manager.StartFromLoadedCache("DOC:Unknown"));

            Dispose();
            AddonManager noHost = new AddonManager();
            // A manager never given a host through setSylarel still opens content.
            noHost.OpenURL("Notes", "file:///tmp/notes.html", "DOC:Notes");
            Assert.True(noHost.Exists("DOC:Notes"));
        }

        [Fact]
        public void MacroCommandPicksTheObjectAndAreaAndRunsTheMacro()
        {
            manager.OpenURL("Parcels", "file:///tmp/parcels.html", "MAP:Parcels");
            // The options name the command type, the class PARSEL and a polygon. The asserts below
            // expect a macro run and the picked object's class, id and drawn area in the shared
            // parameters.
            Assert.True(manager.AddWebContentCommand("MAP:Parcels", "Query", "/tmp/Makrolar/parsel.njv", "Query", "Type=RunMacroFile;GetId=PARSEL;GetIdTypes=7;GetGML=polygon"));
            NCWebContent web = manager.GetWebContentControl("MAP:Parcels");
            sylarel.Selections.Enqueue(sylarel.Drawing[0]);

            Click(web, "Query");

            // Only B1, of class BINA, was queued and no area was, so this click must run no macro.
            Assert.Empty(sylarel.Commands);

            sylarel.Selections.Enqueue(parcel);
            sylarel.Polygons.Enqueue(new NCPlineClass(12, 12, 30, 12, 30, 25, 12, 12));
            // Now the parcel and a drawn area are both queued, so the click is expected to record
            // the macro run.
            Click(web, "Query");

            Assert.Equal(new[] { "MACRO /tmp/Makrolar/parsel.njv" }, sylarel.Commands);
            NCParameter parameters = new NCParameterClass();
            Assert.Equal("PARSEL", parameters.GetValue("{OBJE}"));
            Assert.Equal("101/5", parameters.GetValue("{ID}"));
            // Each point is expected as y,x: (30,12) appears as 12,30 and (30,25) as 25,30.
            Assert.Contains("<Polygon><coordinates>12,12 12,30 25,30 12,12</coordinates>", (string)parameters.GetValue("{GML}"));
        }

        [Fact]
        public void WindowCommandOpensAWindowOfTheGivenSize()
        {
            manager.OpenURL("Parcels", "file:///tmp/parcels.html", "MAP:Parcels");
            // The Window value is itself a comma-separated list. Width=400px is expected to give a
            // 400-pixel-wide window despite its px suffix.
            manager.AddWebContentCommand("MAP:Parcels", "Report", "file:///tmp/report.html", "Report", "Type=Window;Window=Width=400px,Height=300");
            NCWebContent web = manager.GetWebContentControl("MAP:Parcels");

            Click(web, "Report");

            // The window is looked up in Application.OpenForms on the web control's thread and
            // closed there too.
            WebWindow window = (WebWindow)web.Invoke(new Func<WebWindow>(() => Application.OpenForms.OfType<WebWindow>().First()));
            Assert.Equal(400, window.Width);
            Assert.Equal(300, window.Height);
            Assert.Equal("Report", window.Text);
            web.Invoke(new MethodInvoker(window.Close));
        }
    }

    public class GarvoFenTests
    {
        private static GisaraNetControlItem NetItem(string appKey)
        {
            // The part of the key after the colon is passed as the second argument, as First for
            // A:First, which the paint check below measures as tab text.
            GisaraNetControlItem item = new GisaraNetControlItem(appKey, appKey.Split(':')[1], new TextBox());
            item.IsInternalReady = new ManualResetEvent(false);
            return item;
        }

        [Fact]
        public void ContentFormSwitchesTabsAndClosesWithItsLastItem()
        {
            ContentForm form = new ContentForm(IntPtr.Zero, null) { AutoDock = DockPosition.Left, Hidden = true };
            form.AddNetControl(NetItem("A:First"), null);
            form.AddNetControl(NetItem("B:Second"), null);
            form.Show();
            LeftPolyLabel tabs = form.Controls.OfType<LeftPolyLabel>().Single();
            // Calls the protected OnMouseClick through reflection with a left click at x=5 and the
            // given y.
            Action<int> clickAt = y => typeof(LeftPolyLabel).GetMethod("OnMouseClick", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
                .Invoke(tabs, new object[] { new MouseEventArgs(MouseButtons.Left, 1, 5, y, 0) });

            // The item added last is current.
            Assert.Equal("B:Second", form.Items.CurrentAppKey);
            // Clicking the first tab selects it and shows the form. Clicking the tab that is
            // already current hides the form.
            clickAt(5);
            Assert.Equal("A:First", form.Items.CurrentAppKey);
            Assert.False(form.Hidden);
            clickAt(5);
            Assert.True(form.Hidden);

            // Docked Right, the second tab's title is drawn on the second tab.
            form.AutoDock = DockPosition.Right;
            using (Bitmap bitmap = new Bitmap(tabs.Width, 400))
            using (Graphics g = Graphics.FromImage(bitmap))
            {
                g.Clear(Color.White);
                // Paints through the protected OnPaint into a bitmap 400 pixels high.
                typeof(LeftPolyLabel).GetMethod("OnPaint", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
                    .Invoke(tabs, new object[] { new PaintEventArgs(g, new Rectangle(0, 0, tabs.Width, 400)) });
                // The first tab is taken to span its text width plus 50 pixels. The check looks
                // for a dark pixel (brightness under 0.2) in any row of the back half of the span
                // between that and the label's height. With text 30 px wide and a 300-pixel label,
                // first is 80 and rows 190 to 299 are searched.
                int first = (int)g.MeasureString("First", tabs.Font).Width + 50;
                Assert.Contains(Enumerable.Range(first + (tabs.Height - first) / 2, (tabs.Height - first) / 2), y =>
                    Enumerable.Range(0, tabs.Width).Any(x => bitmap.GetPixel(x, y).GetBrightness() < 0.2));
            }

            // Closing the current A:First makes B:Second current. Closing the last item closes the
            // form, leaving it either disposed or hidden.
            form.CloseCurrent();
            Assert.Equal("B:Second", form.Items.CurrentAppKey);
            form.CloseCurrent();
            Assert.True(form.IsDisposed || !form.Visible);
        }

        [Fact]
        public void InteractionBuildsPointListsLiteStringsAndGml()
        {
            NCSObj sylarel = new NCSObj();
            SylarelInteraction interaction = new SylarelInteraction(sylarel);
            NCPline closed = new NCPlineClass(1, 2, 3, 4, 1, 2);

            // Each point is written y:x and points are joined by |. Passing false drops the
            // closing point that repeats the first.
            Assert.Equal("2:1|4:3|2:1", interaction.GetPolyPointList(closed, true));
            Assert.Equal("2:1|4:3", interaction.GetPolyPointList(closed, false));
            Assert.True(interaction.isClosedNCPline(closed));
            Assert.False(interaction.isClosedNCPline(new NCPlineClass(1, 2, 3, 4)));

            sylarel.Polygons.Enqueue(closed);
            SylarelInteraction.SelectSylarelObjResult area = interaction.DrawInSylarel(null, null);
            Assert.Equal("POLYGON", area.GmlTypeName);
            // GetLiteString keeps the given entries and appends the geometry as entry 4: Type_4
            // and Coords_4.
            Assert.Equal("Type_1=A;Type_3=B;Type_4=POLYGON;Coords_4=2:1|4:3|2:1", area.GetLiteString("Type_1=A;Type_3=B"));
            // A polygon can become a polyline, which drops the closing point. Its GML writes each
            // point as y,x, so (1,2) appears as 2,1.
            Assert.True(area.SetPolyline());
            Assert.Equal("POLYLINE", area.GmlTypeName);
            Assert.Contains("<LineString><coordinates>2,1 4,3</coordinates></LineString>", area.GML);

            sylarel.Points.Enqueue(new NCCoorClass { x = 5, y = 7 });
            SylarelInteraction.SelectSylarelObjResult point = interaction.SelectPoint(null);
            Assert.True(point.isPoint);
            // A point cannot become a polygon or a polyline. Its lite list is y:x (7:5) while its
            // GML is x,y (5,7).
            Assert.False(point.SetPolygon());
            Assert.False(point.SetPolyline());
            Assert.Equal("7:5", point.LitePointList);
            Assert.Contains("<Point><coordinates>5,7</coordinates></Point>", point.GML);

            sylarel.Polygons.Enqueue(new NCPlineClass(1, 2));
            // A drawn area of a single point is expected to come back as a point, with y first in
            // both the lite list 2:1 and the GML 2,1.
            SylarelInteraction.SelectSylarelObjResult single = interaction.DrawInSylarel(null, null);
            Assert.True(single.isPoint);
            Assert.Equal("2:1", single.LitePointList);
            Assert.Contains("<Point><coordinates>2,1</coordinates></Point>", single.GML);

            Assert.False(interaction.SelectPoint(null).IsReady);
        }

        [Fact]
        public void CommandsAreReadyOnlyWithTheirPlaceholdersAndItemsTakeTheirGroup()
        {
            WebContentCommand command = new WebContentCommand("C", "http://host/{Application}/{Url}/{Session}", "C", "Type=Window");

            // A command is ready only when each placeholder in its URL ({Application}, {Url},
            // {Session}) has a value. Empty and null both count as missing.
            Assert.True(command.IsReady("app", "url", "session"));
            Assert.False(command.IsReady("", "url", "session"));
            Assert.False(command.IsReady("app", null, "session"));
            Assert.False(command.IsReady("app", "url", ""));
            // A URL with no placeholders is ready even with all three values null.
            Assert.True(new WebContentCommand("D", "http://host/page", "D", "").IsReady(null, null, null));

            GisaraWebItem item = new GisaraWebItem();
            item.AppKey = "MAP:Layer";
            // The group is the part of the key before the colon. A key without a colon has an
            // empty group.
            Assert.Equal("MAP", item.ApplicationGroupName);
            item.AppKey = "Layer";
            Assert.Equal("", item.ApplicationGroupName);
        }

        [Fact]
        public void ParameterParserKeepsKeysValuesAndOrder()
        {
            // Only the first = splits a pair, so B is x=y. Keys keep their spaces, so Resizable
            // with a trailing space is a different key from Resizable.
            ParameterParserLite parser = new ParameterParserLite("A=1;B=x=y;Resizable =no");

            Assert.Equal("x=y", parser["B"]);
            Assert.Equal("no", parser["Resizable "]);
            Assert.Null(parser["Resizable"]);
            // Setting an existing key keeps its place, while a new key goes to the end. ToString
            // rebuilds the pairs in that order.
            parser["A"] = "9";
            parser["C"] = "3";
            Assert.Equal(new[] { "A", "B", "Resizable ", "C" }, parser.AllKeys);
            Assert.Equal("A=9;B=x=y;Resizable =no;C=3", parser.ToString());
            // The separators can be given: here = between key and value and , between pairs.
            Assert.Equal("300", new ParameterParserLite("Width=400,Height=300", '=', ',')["Height"]);
        }

        [Fact]
        public void ParameterFormatFillsKnownPlaceholders()
        {
            // Writes Server under Sylarel\Parameters\Test in the current user's registry, for the
            // section Test read below.
            using (RegistryKey key = Registry.CurrentUser.CreateSubKey("Sylarel\\Parameters\\Test"))
                key.SetValue("Server", "maps.example");

            // With true, {P@Server} is filled from that value and the unknown {P@Port} is left as
            // it is. With false, no placeholder is filled.
            Assert.Equal("http://maps.example/{P@Port}", new Parameter("Test", true).Format("http://{P@Server}/{P@Port}"));
            Assert.Equal("http://{P@Server}", new Parameter("Test", false).Format("http://{P@Server}"));
        }

        [Fact]
        public void DownloadCopiesTheFileAndUnzipsIt()
        {
            string folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(Path.Combine(folder, "source"));
            File.WriteAllText(Path.Combine(folder, "source", "layer.txt"), "layer");
            string zip = Path.Combine(folder, "layers.zip");
            ZipFile.CreateFromDirectory(Path.Combine(folder, "source"), zip);

            DownloadArgumentBuilder download = new DownloadArgumentBuilder();
            // The download source is the local zip given as a file URI.
            download.DownloadWebSiteUrl = new Uri(zip).AbsoluteUri;
            download.DownloadFileTargetPath = Path.Combine(folder, "target");
            download.DownloadFileUnzip = true;
            // DownloadFileZipPath is taken relative to the target folder: the zip is copied to
            // target and unpacked into target/unzipped.
            download.DownloadFileZipPath = "unzipped";
            download.StartDownloadProcess();

            Assert.True(File.Exists(Path.Combine(folder, "target", "layers.zip")));
            Assert.Equal("layer", File.ReadAllText(Path.Combine(folder, "target", "unzipped", "layer.txt")));
        }
    }
}
