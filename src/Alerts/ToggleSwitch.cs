/*
 * Turns a check box into a pill-shaped switch. The track is filled with the on or off colour. A
 * round knob sits at the right end when checked and at the left end when not, and the matching
 * status text is drawn on the side away from the knob. Painting runs in OnPaint and also directly
 * through CreateGraphics, from the constructor and on every check change, so a new state shows
 * without waiting for an invalidate. The colours and both labels start from string-table values
 * and can be replaced through the properties.
 */
using System;
using System.Linq;
using System.Drawing;
using System.Windows.Forms;
using NiceViews;
using System.Drawing.Drawing2D;
using Support;

namespace Alerts
{
    class ToggleSwitch : CheckBox
    {
        private Color CheckedColor = ColorTranslator.FromHtml(StringTable.GetString5());
        private Color UncheckedColor = ColorTranslator.FromHtml(StringTable.GetString242());
        private Color ToggleColor = ColorTranslator.FromHtml(StringTable.GetString244());
        private string CheckedString = StringTable.GetString245();
        private string UncheckedString = StringTable.GetString246();
        private int ToggleMargin = 4;
        
        public int KnobInset { get { return ToggleMargin; } set { ToggleMargin = value; } }
        
        public string OnText { get { return this.CheckedString; } set { this.CheckedString = value; } }
        
        public string OffText { get { return this.UncheckedString; } set { this.UncheckedString = value; } }
        
        public Color OffBackColor { get { return UncheckedColor; } set { UncheckedColor = value; } }
        
        public Color OnBackColor { get { return CheckedColor; } set { CheckedColor = value; } }
        
        public Color KnobColor { get { return ToggleColor; } set { ToggleColor = value; } }

        public ToggleSwitch()
        {
            // Button appearance drops the check glyph; OnPaint covers the face with the parent
            // background before drawing.
            this.Appearance = Appearance.Button;
            this.ForeColor = Color.White;
            this.Cursor = Cursors.Hand;
            
            RedrawToggle();
        }

        protected override void OnCheckedChanged(EventArgs e)
        {
            base.OnCheckedChanged(e);
            RedrawToggle();
        }

        private void RedrawToggle()
        {
     
            Graphics g = this.CreateGraphics();
            PaintToggle(g);
            g.Dispose();
        }



        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            // Paints the parent background first so the corners outside the pill match the
            // container.
            CheckBoxRenderer.DrawParentBackground(e.Graphics, this.ClientRectangle, this);
            PaintToggle(e.Graphics);
        }
        private void PaintToggle(Graphics g)
        {
          
            g.InterpolationMode = InterpolationMode.HighQualityBicubic;
            g.SmoothingMode = SmoothingMode.AntiAlias;
            Rectangle outerRect = new Rectangle(0, 0, this.Width - 1, this.Height);
            // A radius of half the height rounds the ends fully.
            int outerRadius = this.Height / 2;
        
            GraphicsPath outerPath = CustomGraphics.RoundedRect(outerRect, outerRadius, true, true, true, true);
            var outerBrush = new SolidBrush(this.Checked ? this.CheckedColor : this.UncheckedColor);
            g.FillPath(outerBrush, outerPath);
        
            int innerMargin = this.ToggleMargin;
            int innerOffset = this.ToggleMargin;
            // Knob example: Height 24 and KnobInset 4 give a 16 pixel circle with radius 8. On a
            // switch 60 pixels wide it sits at x 40 when checked and at x 4 when not.
            int innerSize = this.Height - 2 * innerMargin;
            int innerRadius = innerSize / 2;
            int innerX = this.Checked ? this.Width - innerOffset - innerSize : innerOffset;
        
            GraphicsPath innerPath = CustomGraphics.RoundedRect(new Rectangle(innerX, innerMargin, innerSize, innerSize), innerRadius, true, true, true, true);
            var innerBrush = new SolidBrush(this.ToggleColor);
            g.FillPath(innerBrush, innerPath);
            PaintStatusText(g);
        
        }

        private void PaintStatusText(Graphics g)
        {
        

            String statusString = this.Checked ? this.CheckedString : this.UncheckedString;
            // An empty label skips the text drawing.
            if (statusString.Length == 0) return;

            // Capped at half the height so short switches keep room for text: Height 10 gives 5.
            var textPad = Math.Min(6, this.Height / 2);
            // Checked text is left-aligned from textPad. Unchecked text is right-aligned in a box
            // that ends textPad before the right edge. Either way the text sits opposite the knob.
            Rectangle rect = new Rectangle(
                Checked ? textPad : 0,
                0,
                this.ClientRectangle.Width - textPad,
                this.ClientRectangle.Height);

            TextRenderer.DrawText(g,
                statusString,
                this.Font,
                rect,
                this.ForeColor,
                Color.Transparent,
                ((this.Checked) ? TextFormatFlags.Left : TextFormatFlags.Right)
                | TextFormatFlags.VerticalCenter
                | TextFormatFlags.NoPadding | TextFormatFlags.EndEllipsis);
        }
    }
}
