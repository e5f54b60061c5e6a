extern alias GarneRia;
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using GarneRia::GarneRia;
using GarneRia::Sylarel.Utils;
using NCMacro;
using NCServicesManager = GarneRia::Sylarel.WebMaps.NCServicesManager;
using Xunit;

namespace Tests
{
    public class GarneRiaTests
    {
        private const string Wgs84 = Helpers.Wgs84;
        private static readonly string Utm36N = Helpers.UtmNorth(36, 33);

        private readonly NCServicesManager services = new NCServicesManager(new NCSObj(), new XMLServiceManagerMCClass());

        [Fact]
        public void PointConvertsFromWgs84ToUtm()
        {
            string[] converted = services.NCConvertProjection_Point(new NCCoorClass { x = 32.85, y = 39.93 }, Wgs84, Utm36N).Split(',');

            // Precision 0 rounds both values to whole metres before comparing, so 32.85, 39.93
            // must round to 487183 and 4419999.
            Assert.Equal(487182.978, double.Parse(converted[0], System.Globalization.CultureInfo.InvariantCulture), 0);
            Assert.Equal(4419998.719, double.Parse(converted[1], System.Globalization.CultureInfo.InvariantCulture), 0);
        }

        [Fact]
        public void WorldConvertsBothCorners()
        {
            // The lower-left corner is the point test's result, so it must come back to 32.85,
            // 39.93. Easting 500000 must give longitude 33.
            NCWorldType world = services.NCConvertProjection_World(new NCWorldType(487182.978, 4419998.719, 500000, 4430000),
                new SylarelProjection(Utm36N), new SylarelProjection(Wgs84));

            Assert.Equal(32.85, world.cll.x, 6);
            Assert.Equal(39.93, world.cll.y, 6);
            Assert.Equal(33, world.cur.x, 6);
            Assert.True(Math.Abs(world.cur.y - 40.0197) < 0.001);
        }

        [Fact]
        public void RegionsKeepThePixelsThatDifferFromTheKey()
        {
            Bitmap bitmap = new Bitmap(5, 3);
            using (Graphics graphics = Graphics.FromImage(bitmap))
                graphics.Clear(Color.White);
            bitmap.SetPixel(1, 0, Color.Red);
            bitmap.SetPixel(2, 0, Color.Red);
            bitmap.SetPixel(4, 1, Color.Black);
            bitmap.SetPixel(0, 2, Color.FromArgb(250, 250, 250));
            // With tolerance 10, the near-white (250,250,250) at 0:2 is expected to count as the
            // key and drop out. The pixel (200,255,255) at 3:2, 55 off in red, is kept.
            bitmap.SetPixel(3, 2, Color.FromArgb(200, 255, 255));

            foreach (Region region in new[] { BitmapToRegion.getRegion(bitmap, Color.White, 10), BitmapToRegion.getRegionFast(bitmap, Color.White, 10) })
            {
                string kept = "";
                for (int y = 0; y < 3; y++)
                    for (int x = 0; x < 5; x++)
                        if (region.IsVisible(x + 0.5f, y + 0.5f))
                            kept += x + ":" + y + " ";
                Assert.Equal("1:0 2:0 4:1 3:2 ", kept);
            }
        }

        [Fact]
        public void MapIconFormShowsTheMapIcon()
        {
            using (frmMapIcon form = new frmMapIcon())
            {
                form.Show();
                PictureBox picture = (PictureBox)form.Controls[0];

                Assert.True(form.Visible);
                Assert.Equal(new Size(27, 32), picture.BackgroundImage.Size);
            }
        }
    }
}
