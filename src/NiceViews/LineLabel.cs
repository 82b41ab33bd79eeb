/*
 * Draws a horizontal rule through the vertical centre of the control. When Text is set, the text
 * is centred on the rule with a gap of LinePad on each side. The parent background is painted
 * first, so only the line and the text stand out.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Windows.Forms;
using Support;

namespace NiceViews
{
    public class LineLabel : Control
    {
        private Color lineColor = ColorTranslator.FromHtml(StringTable.GetString243());
        private int linePad = 4;
        private int lineThickness = 1;
        public Color LineColor { get { return lineColor; } set { lineColor = value; } }

        public int LinePad { get { return linePad; } set { linePad = value; } }

        public int LineThickness { get { return lineThickness; } set { lineThickness = value; } }

        protected override void OnPaint(PaintEventArgs pevent)
        {
            Graphics graphics = pevent.Graphics;
            ButtonRenderer.DrawParentBackground(graphics, this.ClientRectangle, this);
            graphics.SmoothingMode = SmoothingMode.AntiAlias;
            DrawLineWithText(graphics);
        }

        private void DrawLineWithText(Graphics graphics)
        {
            // The thickness is capped at the height, and the line is moved down by half of the
            // space left over.
            int line_thickness = Math.Min(this.LineThickness, this.Height);
            int line_yoffset = (this.Height - line_thickness) / 2;
            Pen pen = new Pen(new SolidBrush(this.lineColor), line_thickness);
            if (this.Text.Length == 0)
            {
                graphics.DrawLine(pen, 0, line_yoffset, this.Width, line_yoffset);
                return;
            }
            Size textSize = TextRenderer.MeasureText(this.Text, this.Font);
            int mid_offset_off = textSize.Width;
            // Gap example: Width 200, text 60 wide and LinePad 4 give a first line from 0 to 66
            // and a second from 134 to 200.
            int mid_offset_left = (this.Width / 2) + (mid_offset_off / 2) + this.LinePad;
            int mid_offset_right = (this.Width / 2) - (mid_offset_off / 2) - this.LinePad;
            graphics.DrawLine(pen, 0, line_yoffset, mid_offset_right, line_yoffset);
            graphics.DrawLine(pen, mid_offset_left, line_yoffset, this.Width, line_yoffset);
            // The text is centred over the whole client area, the same centre the gap was worked
            // out from.
            TextRenderer.DrawText(graphics, this.Text, this.Font, this.ClientRectangle, this.ForeColor, TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter);
        }
    }
}
