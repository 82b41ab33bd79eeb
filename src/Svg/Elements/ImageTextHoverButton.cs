/*
 * Renders the same image-then-text layout as ImageTextButton but without any background fill, so
 * only the image and text are painted onto its Control. Hover handling depends on IsClickable:
 * when it is false, entering or leaving the control changes neither the highlight, the cursor nor
 * the drawing. The constructor switches LayoutEnabled off, so the image is drawn untinted unless
 * it is turned back on later. A click calls the inherited Toggle, and Draw repaints at once
 * through a fresh Graphics.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using Alerts;

namespace Svg.Elements
{
    class ImageTextHoverButton : Alerts.FlowItem
    {
        public ImageTextHoverButton(string Txt = null, Image img = null, int Ht = 26)
        {
            text = Txt;

            IconSize = Ht;
            Image = img;
            LayoutEnabled = false;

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
            // Non-clickable instances ignore hover entirely: no highlight, no hand cursor and no
            // redraw.
            if (!IsClickable)
                return;
            
            isHighlighted = false;
            itemControl.Cursor = Cursors.Default;
            Draw();
        }

        private void _MouseEnter(object sender, EventArgs e)
        {
            if (!IsClickable)
                return;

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

            int width = leftPadding;

            if (image != null)
                width += image.Width;

            int txtWidth = 0;
            if (!string.IsNullOrEmpty(text))
            {
                txtWidth = Convert.ToInt32(TextRenderer.MeasureText(text, font).Width);
                width += txtWidth;
            }

            // The width still includes both paddings even though no background is filled. For
            // example, padding 8, a 16 px image and 40 px of text give 72.
            width += leftPadding;

            if (image != null)
            {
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
            // The control is resized to the measured content while painting, the same as in
            // ImageTextButton.
            itemControl.Width = width;
            itemControl.Height = ht;
        }

        public override void Draw()
        {
            // Invalidate queues the normal repaint, and the Graphics from CreateGraphics is
            // disposed once the immediate paint is done.
            itemControl.Invalidate();
            Graphics g = itemControl.CreateGraphics();
            _paint(g);
            g.Dispose();
        }
    }
}
