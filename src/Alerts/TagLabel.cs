/*
 * Paints a tag shape. A strip TailHeight pixels tall runs across the full width at the bottom. It
 * joins a tab on the left that is as wide as the text plus the horizontal padding and has rounded
 * top corners. The shape is filled with TagColor, and the text is drawn in ForeColor at the
 * padding offset. The setters only store values, so a caller must invalidate to repaint.
 */
using System;
using System.Linq;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using NiceViews;
namespace Alerts
{
    class TagLabel : Control
    {
        private Color labelColor = Color.Gray;

        public Color TagColor { get { return labelColor; } set { labelColor = value; } }
       
        private int triangleHeight = 4;
        public int TailHeight { get { return triangleHeight; } set { triangleHeight = value; } }
        
        private int borderRadius = 8;
        public int CornerRadius { get { return borderRadius; } set { borderRadius = value; } }

        private int triangleWidth = 4;
        
        /// <summary>
        /// Sets the smallest text width the tab allows, which applies when the text is shorter or
        /// empty.
        /// </summary>
        public int MinWidth { get { return triangleWidth; } set { triangleWidth = value; } }

        public TagLabel()
        {
            this.SetStyle(ControlStyles.UserPaint |
                          ControlStyles.ResizeRedraw |
                          ControlStyles.AllPaintingInWmPaint |
                          ControlStyles.OptimizedDoubleBuffer, true);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            ApplyHighQuality(e.Graphics);
            PaintTag(e.Graphics);
        }

        private void PaintTag(Graphics graphics)
        {
            int paddingLeft = this.Padding.Left, paddingTop = this.Padding.Top;

            int all_Width = this.ClientSize.Width, all_Height = this.ClientSize.Height;
            SizeF textMeasure = CustomGraphics.TextSize(this.Text, this.Font, 0, 0);
            textMeasure = new SizeF(Math.Max(this.triangleWidth, textMeasure.Width), textMeasure.Width);

            // Tab width example: text 40 pixels wide with left and right padding of 6 gives 52.
            RectangleF textColorRect = new RectangleF(0, 0, (textMeasure.Width + paddingLeft) + this.Padding.Right, all_Height);

            GraphicsPath textPath = new GraphicsPath();
            // The outline runs along the bottom, up the right edge to the top of the strip, left
            // to the tab's edge, and then over the top of the tab through the arcs.
            textPath.AddLine(0, ClientSize.Height, ClientSize.Width, ClientSize.Height);
            textPath.AddLine(all_Width, all_Height - this.triangleHeight, textColorRect.Width, all_Height - this.triangleHeight);

            // Arc boxes take a diameter, so doubling makes the drawn corner radius equal
            // CornerRadius: 8 gives a 16 pixel box.
            float radius = this.borderRadius * 2;
            RectangleF topRightCorner = new RectangleF(textColorRect.Width - radius, 0, radius, radius);
            // Sweeps from the tab's right side up to its top edge; GraphicsPath joins it to the
            // previous line with a straight segment.
            textPath.AddArc(topRightCorner, 0, -90);

            RectangleF topLeftCorner = new RectangleF(0, 0, radius, radius);
            textPath.AddArc(topLeftCorner, 270, -90);

            // Closing joins the end of the left arc back to the bottom-left start, which forms the
            // tab's left side.
            textPath.CloseAllFigures();

            SolidBrush labelColorBrush = new SolidBrush(this.labelColor);
            SolidBrush labelTextBrush = new SolidBrush(this.ForeColor);

            graphics.FillPath(labelColorBrush, textPath);
            // GenericTypographic drops the extra GDI+ padding, so the text starts exactly at the
            // padding offset.
            graphics.DrawString(this.Text, this.Font, labelTextBrush, new PointF(paddingLeft, paddingTop), StringFormat.GenericTypographic);

            labelColorBrush.Dispose(); labelTextBrush.Dispose();
        }

        private static void ApplyHighQuality(Graphics graphics)
        {
            graphics.SmoothingMode = SmoothingMode.HighQuality;
            graphics.InterpolationMode = InterpolationMode.HighQualityBilinear;
            graphics.CompositingQuality = CompositingQuality.HighQuality;
            graphics.PixelOffsetMode = PixelOffsetMode.HighQuality;
        }
    }
}
