/*
 * Renders a button as an optional image followed by optional text on a rounded background, and
 * resizes its own Control to fit what it draws. The constructor builds that Control and wires its
 * Paint, MouseEnter, MouseLeave and Click events. Entering or leaving the control sets
 * isHighlighted and the cursor and then redraws, and a click calls the inherited Toggle. Every
 * repaint goes through _paint, which applies the current colours, measures the content, fills the
 * rounded path, and then draws the image and text left to right.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using Alerts;

namespace Svg.Elements
{
    class ImageTextButton : Alerts.FlowItem
    {
        public ImageTextButton(string Txt = null, Image img = null, int Ht = 26)
        {
            text = Txt;

            IconSize = Ht;
            Image = img;

            itemControl = new Control
            {
                Height = itemHeight,
                Margin = new Padding(0),
                Padding = new Padding(0)
            };
            itemControl.Paint += _Paint;
            itemControl.MouseEnter += _MouseEnter;
            itemControl.MouseLeave += _MouseLeave;
            itemControl.Click += _Click;

            currentBackColor = normalBackColor;
            currentForeColor = normalForeColor;
        }

        private void _Paint(object sender, PaintEventArgs e)
        {
            _paint(e.Graphics);
        }

        private void _Click(object sender, EventArgs e)
        {
            Toggle();
        }

        private void _MouseLeave(object sender, EventArgs e)
        {
            isHighlighted = false;
            itemControl.Cursor = Cursors.Default;
            Draw();
        }

        private void _MouseEnter(object sender, EventArgs e)
        {
            isHighlighted = true;
            itemControl.Cursor = Cursors.Hand;
            Draw();
        }

        private void _paint(Graphics gr)
        {
            gr.SmoothingMode = SmoothingMode.HighQuality;
            gr.InterpolationMode = InterpolationMode.HighQualityBicubic;

            ApplyColors();
            int x = leftPadding;

            int ht = itemHeight;

            // The width is padding + image width + measured text width + padding. For example,
            // padding 8, a 16 px image and 40 px of text give 72.
            int width = leftPadding;

            if (image != null)
                width += image.Width;

            int txtWidth = 0;
            if (!string.IsNullOrEmpty(text))
            {
                txtWidth = Convert.ToInt32(TextRenderer.MeasureText(text, font).Width);
                width += txtWidth;
            }

            width += leftPadding;


            // The path uses width - 1 and ht - 1 so that its outline stays inside the control's
            // pixels. topPadding is passed for both of the last two arguments.
            GraphicsPath gp = CustomGraphics.RoundRectangle(0, 0, width - 1, ht - 1, topPadding, topPadding);
            Brush bg = CreateBackgroundBrush();
            gr.FillPath(bg, gp);

            if (image != null)
            {
                // When LayoutEnabled is true, the image is tinted with the current foreground
                // colour. It is centred vertically by integer division: (26 - 16) / 2 = 5.
                gr.DrawImage(
                    LayoutEnabled ?
                    CustomGraphics.Tint(image, currentForeColor)
                    : image, new PointF(x, (ht - image.Height) / 2));
                x += image.Width;
            }

            if (!string.IsNullOrEmpty(text))
            {
                Rectangle rect = new Rectangle(x, 0, txtWidth, ht);
                TextRenderer.DrawText(gr, text, font, rect, currentForeColor, Color.Transparent, TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter);
            }
            // The control takes the measured size while it paints, so the button grows or shrinks
            // with its text.
            itemControl.Width = width;
            itemControl.Height = ht;

            bg.Dispose();
        }

        public override void Draw()
        {
            if (itemControl == null || itemControl.IsDisposed)
                return;
            // Invalidate queues a normal repaint. Painting once more straight away through
            // CreateGraphics shows the new highlight state immediately.
            itemControl.Invalidate();
            using (Graphics g = itemControl.CreateGraphics())
                _paint(g);
        }
    }
}
