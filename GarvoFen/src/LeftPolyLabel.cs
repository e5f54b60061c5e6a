/*
 * Paints a column of slanted tabs, one per entry of GisaraContentItems, and turns clicks on them
 * into item events. PaintItems walks the items in order, and GetPoints (called through DrawItem)
 * advances a running offset by each title's measured width plus AddHeight, so a tab's length
 * follows its text. The current item is drawn last so it lies over its neighbours. The tab
 * polygons become the control's Region and the running total its Height, so the tabs set the
 * control's shape and size. ContainPoint repeats the same length arithmetic to map a click back to
 * an item, and OnMouseClick raises the matching event.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace GarvoFen
{
    public class LeftPolyLabel : Control
    {
        /// <summary>
        /// Items to show: the order of Values sets tab order and CurrentAppKey marks the selected
        /// tab. OnPaint skips painting while this is null, but PaintNow and ContainPoint read it
        /// unchecked, so it must be assigned before they run.
        /// </summary>
        internal GisaraItemCollection GisaraContentItems;

        /// <summary>
        /// Outline of all tabs from the latest PaintItems call; null when there were no items.
        /// </summary>
        private GraphicsPath path;

        public LeftPolyLabel()
        {
            SetStyle(ControlStyles.UserPaint
                     | ControlStyles.UserMouse
                     | ControlStyles.SupportsTransparentBackColor
                     | ControlStyles.DoubleBuffer, true);
        }

        /// <summary>
        /// Raised by a left click on the tab whose AppKey equals CurrentAppKey; the public event
        /// below only forwards subscriptions to it.
        /// </summary>
        private event AddonManager.GisaraItemAddedEventHanlder OnActiveItemClickEvent;

        public event AddonManager.GisaraItemAddedEventHanlder OnActiveItemClick
        {
            add { OnActiveItemClickEvent += value; }
            remove { OnActiveItemClickEvent -= value; }
        }

        /// <summary>
        /// Raised by a left click on any other tab.
        /// </summary>
        private event AddonManager.GisaraItemAddedEventHanlder OnItemClickEvent;
        public event AddonManager.GisaraItemAddedEventHanlder OnItemClick
        {
            add { OnItemClickEvent += value; }
            remove { OnItemClickEvent -= value; }
        }

        /// <summary>
        /// Raised by a right click that lands on a tab, after LastRightClickCoord is recorded.
        /// </summary>
        private event AddonManager.GisaraItemAddedEventHanlder OnRightClickEvent;
        public event AddonManager.GisaraItemAddedEventHanlder OnRightClick
        {
            add { OnRightClickEvent += value; }
            remove { OnRightClickEvent -= value; }
        }

        private DockPosition _AutoDock = DockPosition.Right;

        /// <summary>
        /// Picks the slant direction in GetPoints and the text rotation in DrawItem; only Left and
        /// Right produce shapes, and setting it repaints.
        /// </summary>
        public DockPosition AutoDock
        {
            get { return _AutoDock; }
            set
            {
                _AutoDock = value;
                Invalidate();
            }
        }

        /// <summary>
        /// Pixels added to each title's measured width to get its tab length; ContainPoint,
        /// DrawItem and GetPoints must all use the same formula or hit-testing and drawing drift
        /// apart.
        /// </summary>
        private int AddHeight = 50;
        /// <summary>
        /// Client coordinates of the latest right click that hit a tab; stays Point.Empty until one
        /// does.
        /// </summary>
        internal Point LastRightClickCoord = Point.Empty;

        /// <summary>
        /// Gives each item, in paint order, a full-width band from h up to h plus its length, and
        /// returns the first band containing p, or null. Example: titles measuring 40 and 30 give
        /// bands 0 to 89 and 90 to 169. The 10-pixel overlap that GetPoints draws is ignored, so a
        /// point in it maps to the earlier item.
        /// </summary>
        protected GisaraItem ContainPoint(Point p)
        {
            int h = 0;
            using (Graphics g = CreateGraphics())
            {
                foreach (var item in GisaraContentItems.Values)
                {
                    int itemheight = (int) g.MeasureString(item.Title, Font).Width + AddHeight;
                    int ch = h;
                    h += itemheight;
                    var rec = new Rectangle(0, ch, Width, itemheight);
                    if (rec.Contains(p))
                        return item;
                }
            }
            return null;
        }

        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
        }

        /// <summary>
        /// Adds the polygon to path before the noDraw check, so a tab that is not drawn still
        /// shapes the Region. totalheight is advanced inside GetPoints, while ch keeps this tab's
        /// start offset for the text rectangle and the Right-dock translation.
        /// </summary>
        private void DrawItem(GisaraItem item, ref int totalheight, Graphics g, GraphicsPath path, bool isSelected, bool noDraw)
        {
            int itemheight = (int)g.MeasureString(item.Title, Font).Width + AddHeight;
            int ch = totalheight;
            var pts = GetPoints(item, ref totalheight, g);

            path.AddPolygon(pts);
            if (noDraw)
                return;
            const int n = 255;
            var pgb = new PathGradientBrush(pts);
            // The selected tab fades from white to the control's BackColor; the others use a blue
            // gradient.
            if(isSelected)
            {
                pgb.CenterColor = Color.White;
                pgb.SurroundColors = new Color[] { Color.White, Color.FromArgb(n, BackColor) };
            }
            else
            {
                pgb.CenterColor = Color.White;
                pgb.SurroundColors = new Color[]{Color.PowderBlue, Color.FromArgb(n, Color.SteelBlue)};                
            }

            g.FillPolygon(pgb, pts, FillMode.Alternate);
            pgb.Dispose();

            // After the rotation the x axis runs along the control's length, so the tab's start
            // offset goes into x. Docked Right, x runs up from the translation, so that starts
            // past the tab's end by the same offset.
            var rec = new Rectangle(ch, 2, itemheight - AddHeight/3, DisplayRectangle.Width);

            StringFormat sf = new StringFormat();
            sf.Alignment = StringAlignment.Center;
            sf.LineAlignment = StringAlignment.Center;

            // Left rotates clockwise about a point just past the right edge, so text reads top to
            // bottom; Right rotates counter-clockwise, so text reads bottom to top.
            switch (AutoDock)
            {
                case DockPosition.Left:
                    g.TranslateTransform(Width + 2, 0);
                    g.RotateTransform(90);
                    break;
                case DockPosition.Right:
                    g.TranslateTransform(0, ch + totalheight);
                    g.RotateTransform(-90);
                    break;
            }
            using (SolidBrush brush = new SolidBrush(ForeColor))
                g.DrawString(item.Title, Font, brush, rec, sf);
            sf.Dispose();
            // Drops the rotation so the next tab drawn on this Graphics starts unrotated.
            g.ResetTransform();
        }

        /// <summary>
        /// Returns the outline built by the last paint, so a paint must have happened first; null
        /// when the collection is empty.
        /// </summary>
        public GraphicsPath GetLastPath()
        {
            if (GisaraContentItems.Count == 0)
                path = null;
            return path;
        }

        /// <summary>
        /// Each tab after the first starts 10 pixels early to overlap its predecessor, and one far
        /// corner is pulled back 20 pixels to slant the edge. Example, Left dock: a first tab of
        /// length 90 gives (0,0), (W,0), (W,70), (0,90) and totalheight 90; a next tab of length 80
        /// starts at 80 and ends at 170. The last point repeats the first to close the shape; other
        /// dock values give null.
        /// </summary>
        private Point[] GetPoints(GisaraItem item, ref int totalheight, Graphics g)
        {
            var sizef = g.MeasureString(item.Title, Font);
            int itemheight = (int)sizef.Width + AddHeight;
            int cy = totalheight;
            totalheight += itemheight;
            if (cy > 0) cy -= 10;
            switch (AutoDock)
            {
                case DockPosition.Left:
                    return new Point[]
                    {
                        new Point(0, cy), new Point(Width, cy), new Point(Width, totalheight - 20),
                        new Point(0, totalheight), new Point(0, cy)
                    };
                case DockPosition.Right:
                    return new Point[]
                    {
                        new Point(0, cy), new Point(Width, cy), new Point(Width, totalheight),
                        new Point(0, totalheight - 20), new Point(0, cy)
                    };
                default:
                    return null;
            }
        }

        /// <summary>
        /// Hit-tests only when some handler is subscribed. A left click on the current tab raises
        /// OnActiveItemClick and on any other tab OnItemClick; a click off every tab raises
        /// nothing, and the base handler runs in all cases.
        /// </summary>
        protected override void OnMouseClick(MouseEventArgs e)
        {
            if (OnItemClickEvent != null || OnActiveItemClickEvent != null || OnRightClickEvent != null)
            {
                var ci = ContainPoint(e.Location);
                if (e.Button == MouseButtons.Left)
                {
                    if (ci != null && ci.AppKey != GisaraContentItems.CurrentAppKey)
                    {
                        if (OnItemClickEvent != null)
                        {
                            OnItemClickEvent(this, ci);
                        }
                    }
                    else if (ci != null && ci.AppKey == GisaraContentItems.CurrentAppKey && OnActiveItemClickEvent != null)
                    {
                        OnActiveItemClickEvent(this, ci);
                    }
                }
                else if (e.Button == MouseButtons.Right && ci != null)
                {
                    LastRightClickCoord = e.Location;
                    if (OnRightClickEvent != null)
                        OnRightClickEvent(this, ci);
                }
            }
            base.OnMouseClick(e);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            if (GisaraContentItems != null)
                PaintItems(e.Graphics);
            base.OnPaint(e);
        }

        /// <summary>
        /// Paints at once on a new Graphics instead of waiting for a paint message, clearing to
        /// BackColor first because PaintItems does not clear.
        /// </summary>
        public void PaintNow()
        {
            using (Graphics g = CreateGraphics())
            {
                g.Clear(BackColor);
                PaintItems(g);
            }
        }

        /// <summary>
        /// On the first pass the current tab only adds its shape; it is then drawn again last from
        /// its saved start ch so it overlaps both neighbours. Region then clips the control to the
        /// tab shapes and Height becomes the total length n.
        /// </summary>
        private void PaintItems(Graphics g)
        {
            if (GisaraContentItems.Count == 0)
                path = null;
            else
            {
                path = new GraphicsPath();
                int n = 0;
                g.CompositingQuality = CompositingQuality.HighQuality;
                g.InterpolationMode = InterpolationMode.HighQualityBicubic;
                g.SmoothingMode = SmoothingMode.AntiAlias;
                path.FillMode = FillMode.Winding;
                GisaraItem nt = null;
                int ch = n;
                foreach (GisaraItem item in GisaraContentItems.Values)
                {
                    if (item.AppKey == GisaraContentItems.CurrentAppKey)
                    {
                        nt = item;
                        ch = n;
                        DrawItem(item, ref n, g, path, false, true);
                    }
                    else
                        DrawItem(item, ref n, g, path, false, false);
                }
                if (nt != null)
                    DrawItem(nt, ref ch, g, path, true, false);
                Region = new Region(path);
                Height = n;
            }
        }
    }
}
