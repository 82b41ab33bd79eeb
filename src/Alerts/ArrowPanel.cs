/*
 * Paints a flow-layout panel as a filled rounded body with a triangular tail in one top corner,
 * and keeps its Padding in step so child controls stay clear of the corners and the tail column.
 * Setters that change horizontal layout (corner radius, tail width, tail side) recompute the
 * padding. Drawing reads the fields at paint time, so the other setters take effect on the next
 * repaint.
 */
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Drawing2D;

namespace Alerts
{
    class ArrowPanel : FlowLayoutPanel
    {
        private int rounding = 10;
        private int bendDepth = 20;
        private int bendWidth = 20;
        private Color tailColor = Color.LightGray;
        private bool tailUp = true;
        private bool straightCornerUpper = false;

        public int GetCornerRadius() => rounding;
        public void SetCornerRadius(int value) { rounding = value; SetPadding(); }
        public int GetArrowWidth() => bendWidth;
        public void SetArrowWidth(int value) { bendWidth = value; SetPadding(); }
        public int GetArrowHeight() => bendDepth;
        public void SetArrowHeight(int value) { bendDepth = value; }
        public Color GetArrowColor() => tailColor;
        public void SetArrowColor(Color value) { tailColor = value; }
        public bool GetArrowOnLeft() => tailUp;
        public void SetArrowOnLeft(bool value) { tailUp = value; SetPadding(); }
        public bool GetArrowFillHidden() => straightCornerUpper;
        public void SetArrowFillHidden(bool value) { straightCornerUpper = value; }

        /// <summary>
        /// Construct a Tip panel
        /// </summary>
        public ArrowPanel()
        {
            // Computed once from the default tail size, 20 × 4 = 80 wide and 20 × 2 = 40 high;
            // later setter calls do not change it.
            this.MinimumSize = new Size(bendWidth * 4, bendDepth * 2);
            SetPadding();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            DrawSelf(e.Graphics);
        }

        private void DrawSelf(Graphics g)
        {
            SolidBrush b = new SolidBrush(tailColor);
            if (tailUp)
            {
                // Tail on the left: with the default 20 × 20 size it runs from (0,0) to (20,0)
                // along the top and points down to (20,20), where the body begins.
                var Tail = new Point[3] { new Point(0, 0), new Point(bendWidth, 0), new Point(bendWidth, bendDepth) };
                // The body starts after the tail column. Subtracting 1 from width and height keeps
                // the path's right and bottom edges inside the client area, e.g. a 200 × 100
                // client gives Rectangle(20, 0, 179, 99).
                GraphicsPath gpu = CustomGraphics.RoundedRect(new Rectangle(bendWidth, 0, ClientRectangle.Width - bendWidth - 1, ClientRectangle.Height - 1), rounding, false, true, true, true);
                g.FillPath(b, gpu);
                // When the fill-hidden flag is set, only the body is filled.
                if (!straightCornerUpper) g.FillPolygon(b, Tail);
                gpu.Dispose();
            }
            else
            {
                // Mirror of the left case: the tail takes the last bendWidth pixels, and the body
                // ends where the tail starts.
                var Tail = new Point[3] { new Point(ClientRectangle.Width - bendWidth - 1, 0), new Point(ClientRectangle.Width - 1, 0), new Point(ClientRectangle.Width - bendWidth - 1, bendDepth) };
                GraphicsPath gpd = CustomGraphics.RoundedRect(new Rectangle(0, 0, ClientRectangle.Width - bendWidth - 1, ClientRectangle.Height - 1), rounding, true, false, true, true);
                g.FillPath(b, gpd);
                if (!straightCornerUpper) g.FillPolygon(b, Tail);
                gpd.Dispose();
            }
            b.Dispose();
        }

        // Adjust padding based on rounding and bendWidth
        private void SetPadding()
        {
            // The default sizes give Padding(30, 10, 10, 10) for a left tail and (10, 10, 30, 10)
            // for a right one: the tail side adds bendWidth to the corner radius.
            if (tailUp)
                Padding = new Padding(bendWidth + rounding, rounding, rounding, rounding);
            else
                Padding = new Padding(rounding, rounding, bendWidth + rounding, rounding);
        }
    }
}
