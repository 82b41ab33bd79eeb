/*
 * Shows a two-part field. On the left is a coloured label block, FillPercent of the width, that
 * carries the control's Text. On the right is a white block hosting an inner control, by default a
 * borderless placeholder text box. Each paint fills both blocks and also moves and resizes the
 * inner control to fit the right block, so the layout follows the size only when a paint happens.
 * IsActive sets the inner padding and whether the right block's corners are rounded.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Drawing2D;
using NiceViews;
using Support;

namespace Alerts
{
    class FilledTextBox : Control
    {
        private Control component = null;
        private int labelWidth = 30;
        private bool LabelAbove = false;
        /// <summary>
        /// When true, the inner control is padded by the corner radius instead of by its own top
        /// offset.
        /// </summary>
        public bool IsActive { get { return LabelAbove; } set { LabelAbove = value; } }
        
        private int LabelHeight = 4;
        public int TextLeftPadding { get { return LabelHeight; } set { LabelHeight = value; } }
        
        private Color LabelColor = ColorTranslator.FromHtml(StringTable.GetString242());
        public Color FillColor { get { return LabelColor; } set { LabelColor = value; } }
        
        public int FillPercent { get { return labelWidth; } set { labelWidth = value; } }
        
        private int labelRadius = 4;
        public int CornerRadius { get { return labelRadius; } set { labelRadius = value; Redraw(); } }

        public Control InnerControl { get { return component; } }
        /// <summary>
        /// The inner control is never null here, because the constructor substitutes a default
        /// control when none is passed.
        /// </summary>
        public String InnerText { get { return component.Text; } set { component.Text = value; } }

        public FilledTextBox(Control a = null)
        {
            if (a == null)
            {
                TextBoxWithPlaceholder inputfield = new TextBoxWithPlaceholder
                {
                    Font = this.Font,
                    Width = 20,
                    BorderStyle = System.Windows.Forms.BorderStyle.None,
                };
                a = inputfield;
            }

            this.component = a;
            this.Controls.Add(this.component);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            e.Graphics.SmoothingMode = SmoothingMode.AntiAlias;
            e.Graphics.InterpolationMode = InterpolationMode.HighQualityBicubic;
            PaintAll(e.Graphics);
        }

        /// <summary>
        /// Paints at once onto a new Graphics instead of invalidating; used when CornerRadius
        /// changes.
        /// </summary>
        private void Redraw() { 
            using (Graphics g = this.CreateGraphics())
                PaintAll(g);
        }
        private void PaintAll(Graphics g) {
            PaintLabel(g);
            PaintInput(g);
        }

        private void PaintLabel(Graphics g)
        {
            // Multiplies before dividing so integer math keeps precision: Width 200 at 30 percent
            // gives 60.
            int cutoff = this.Width * this.labelWidth / 100;

            GraphicsPath path = CustomGraphics.RoundedRect(
                new Rectangle(0, 0, cutoff - 1, this.Height - 1), this.labelRadius, true, false, false, true);
            var labelBrush = new SolidBrush(this.LabelColor);
            g.FillPath(labelBrush, path);

            // The text box starts TextLeftPadding pixels in and ends at the cutoff, and the text
            // is centred vertically in it.
            Rectangle labelTextRect = new Rectangle(LabelHeight, 0, cutoff - LabelHeight, this.Height - 1);
            if (this.Text.Length > 0)
                TextRenderer.DrawText(g, this.Text, this.Font, labelTextRect, this.ForeColor, Color.Transparent, TextFormatFlags.VerticalCenter);

            labelBrush.Dispose();
            path.Dispose();
        }

        private void PaintInput(Graphics g)
        {
            // This is the complement of the label cutoff, so the two blocks always cover the full
            // width: 200 wide at 30 percent gives 140 pixels starting at 60.
            int component_width = this.Width - this.Width * this.labelWidth / 100;
            int component_offset = this.Width - component_width;

            this.component.Top = (this.Height - this.component.Height) / 2;
            // Example: Height 30 and an inner height of 20 give Top 5, so when inactive the
            // padding is 5, the width 130 and the Left 65.
            int padding = this.LabelAbove ? this.labelRadius : this.component.Top;

            this.component.Width = component_width - 2 * (padding);
            this.component.Font = this.Font;
            this.component.Left = component_offset + padding;

            // The corner flags are the reverse of the label's, and the middle pair is set only
            // when IsActive is true.
            GraphicsPath path = CustomGraphics.RoundedRect(
                new Rectangle(component_offset, 0, component_width, this.Height - 1), this.labelRadius, false, this.LabelAbove, this.LabelAbove, false);
            
         
            var Brush = new SolidBrush(System.Drawing.Color.White);
            g.FillPath(Brush, path);
            Brush.Dispose();
            path.Dispose();
        }


    }

}
