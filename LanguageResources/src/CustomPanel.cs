/*
 * Paints the panel as a rounded rectangle. OnPaint fills the client area with a horizontal
 * gradient from the system control color to white, then draws an outline in the active-border
 * color. RoundCorners builds the rounded path that both the fill and the outline use.
 */
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Drawing2D;

namespace Languages
{
    class CustomPanel : Panel
    {
        public CustomPanel()
        {

        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            using (LinearGradientBrush brush1 = new LinearGradientBrush(this.ClientRectangle, SystemColors.Control, Color.White, LinearGradientMode.Horizontal))
            using (GraphicsPath fill = RoundCorners(this.ClientRectangle, 5))
                e.Graphics.FillPath(brush1, fill);
            // The outline rectangle is one pixel narrower and shorter because a stroke along the
            // full client rectangle's right and bottom edges would fall just outside the visible
            // pixels.
            Rectangle rect1 = new Rectangle(ClientRectangle.X, ClientRectangle.Y, ClientRectangle.Width - 1, ClientRectangle.Height - 1);
            using (Pen pen = new Pen(SystemColors.ActiveBorder))
            using (GraphicsPath border = RoundCorners(rect1, 5))
                e.Graphics.DrawPath(pen, border);
        }

        private static GraphicsPath RoundCorners(RectangleF rect, int cornerRadius)
        {
            GraphicsPath path = new GraphicsPath();
            path.StartFigure();
            // The path runs clockwise from the top-left corner. Each corner is a 90-degree arc
            // inside a square of side 2 * cornerRadius (10 by 10 for radius 5), and straight edges
            // join the arcs.
            path.AddArc(new RectangleF(rect.X, rect.Y, 2 * cornerRadius, 2 * cornerRadius), 180, 90);
            path.AddLine(new PointF(rect.X + cornerRadius, rect.Y), new PointF(rect.X + rect.Width - cornerRadius, rect.Y));
            path.AddArc(new RectangleF(rect.X + rect.Width - 2 * cornerRadius, rect.Y, 2 * cornerRadius, 2 * cornerRadius), 270, 90);
            path.AddLine(new PointF(rect.X + rect.Width, rect.Y + cornerRadius), new PointF(rect.X + rect.Width, rect.Y + rect.Height - cornerRadius));
            path.AddArc(new RectangleF(rect.X + rect.Width - 2 * cornerRadius, rect.Y + rect.Height - 2 * cornerRadius, 2 * cornerRadius, 2 * cornerRadius), 0, 90);
            path.AddLine(new PointF(rect.X + rect.Width - cornerRadius, rect.Y + rect.Height), new PointF(rect.X + cornerRadius, rect.Y + rect.Height));
            path.AddArc(new RectangleF(rect.X, rect.Y + rect.Height - 2 * cornerRadius, 2 * cornerRadius, 2 * cornerRadius), 90, 90);
            path.AddLine(new PointF(rect.X, rect.Y + rect.Height - cornerRadius), new PointF(rect.X, rect.Y + cornerRadius));
            path.CloseFigure();
            return path;
        }
    }
}
