using System;
using System.Drawing;
using System.Windows.Forms;
using NiceViews;
namespace Alerts
{
    internal class RoundedLabel : Label
    {
        // Design of box
        // Outer border
        public Color BorderColor
        {
            get
            {
                return outerRectangleColor;
            }
            set
            {
                outerRectangleColor = value;
                // Every style setter redraws the label at once.
                Invalidate();
            }
        }
        // Design
        public Color FillColor
        {
            get
            {
                return innerRectColor;
            }
            set
            {
                innerRectColor = value;
                Invalidate();
            }
        }

        // Fields
        private Color outerRectangleColor = Color.Empty;
        private Color innerRectColor = Color.Beige;

        // Outer rectangle strength
        public float BorderWidth
        {
            get
            {
                return borderStrength;
            }
            set
            {
                borderStrength = value;
                Invalidate();
            }
        }
        /// <summary>
        /// Corner radius as a fraction of the shorter client side, not in pixels.
        /// </summary>
        public float CornerRatio
        {
            get
            {
                return borderRadius;
            }
            set
            {
                borderRadius = value;
                Invalidate();
            }
        }

        // Private fields
        private float borderStrength = 2;
        private float borderRadius = 0.5f;

        protected override void OnPaint(PaintEventArgs e)
        {
            Graphics graph = e.Graphics;
            graph.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
            graph.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;
            DrawRoundRect(graph);
            base.OnPaint(e);
        }
        // Draw a round rectangle around a label with a custom border
        private void DrawRoundRect(Graphics graph)
        {
            // The pen is centred on the path, so half the border width lies outside it.
            float borderOffset = borderStrength / 2;
            // Example: 100x40 client with border 2 gives 38; a ratio of 0.5 gives a radius of 19.
            float smallestSize = Math.Min(this.ClientSize.Width, this.ClientSize.Height) - 2 * borderOffset;
            float radius = borderRadius * smallestSize;
            // The path starts half a border width in and is shrunk by a full border width, so all
            // four edges are inset equally.
            System.Drawing.Drawing2D.GraphicsPath path = CustomGraphics.RoundRectangle(borderOffset, borderOffset, this.ClientSize.Width - 2 * borderOffset, this.ClientSize.Height - 2 * borderOffset, radius, radius);
            // Draw bg using inner rect color
            if (!innerRectColor.Equals(Color.Empty))
            {
                using (SolidBrush innerRectBrush = new SolidBrush(innerRectColor))
                {
                    graph.FillPath(innerRectBrush, path);
                }
            }
            // Draw border around using the border color
            if (!borderStrength.Equals(Color.Empty))
            {
                using (Pen pen = new Pen(outerRectangleColor))
                {
                    pen.Width = borderStrength;
                    pen.Alignment = System.Drawing.Drawing2D.PenAlignment.Center;
                    graph.DrawPath(pen, path);
                }
            }
            // Dispose path
            path.Dispose();
        }
    }
}
