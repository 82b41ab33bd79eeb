/*
 * Combines a borderless placeholder text box on the left with a painted button area on the right
 * that takes buttonPercent of the width. Both parts are painted as rounded shapes, and painting
 * also lays out the embedded text box, so its size and position follow the last paint. Mouse
 * handlers recolour the button (a darker shade on hover, clickColor while pressed) and redraw at
 * once through CreateGraphics instead of waiting for a paint. Click and MouseClick are raised only
 * while the cursor is over the button area.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Imaging;
using System.Drawing.Drawing2D;
using SkiaSharp;
using System.Drawing.Text;
using Alerts;

namespace NiceViews
{
    public class SearchPanel : Control
    {
        int radius = 4;
        Color textBoxColor = Color.White;
        Color buttonColor = Color.DarkGray;
        Color clickColor = Color.Orange;
        TextBoxWithPlaceholder textBox;

        /// <summary>
        /// Integer share: Width 200 gives a 60-pixel button at x = 140, and Width 205 gives 61 (205
        /// × 30 / 100, truncated).
        /// </summary>
        int buttonPercent = 30; // Portion of width used by button
        int spacing = 4;  // Spacing between controls
        Color buttonColorCurrent = Color.DarkGray;

        bool hover;

        public int Spacing { get => spacing; set { spacing = value; Repaint(); } }
        public Color ClickColor { get => clickColor; set { clickColor = value; Repaint(); } }
        public Color TextBoxColor { get => textBoxColor; set { textBoxColor = value; Repaint(); } }
        /// <summary>
        /// Also resets the current colour so that an idle button shows the new value straight away.
        /// </summary>
        public Color ButtonColor { get => buttonColor; set { buttonColor = value; buttonColorCurrent = buttonColor; Repaint(); } }
        public int Radius { get => radius; set { radius = value; Repaint(); } }
        public TextBoxWithPlaceholder TextBox { get => textBox; }

        public SearchPanel()
        {
            textBox = new TextBoxWithPlaceholder
            {
                Font = Font,
                Width = 20,
                BorderStyle = BorderStyle.None
            };
            Controls.Add(textBox);
        }

        protected override void OnMouseEnter(EventArgs e)
        {
            base.OnMouseEnter(e);
            if (IsAtButtonPosition())
            {
                buttonColorCurrent = ControlPaint.Dark(buttonColor, .1f);
                Repaint();
                hover = true;
            }
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);
            buttonColorCurrent = buttonColor;
            Repaint();
            hover = false;
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            // Catches the cursor moving into the button area after entering over the text box
            // side; the hover flag stops it from redrawing on every move.
            if (!hover && IsAtButtonPosition())
            {
                buttonColorCurrent = ControlPaint.Dark(buttonColor, .1f);
                Repaint();
                hover = true;
            }
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            // This becomes the new over color
            if (IsAtButtonPosition())
            {
                buttonColorCurrent = ControlPaint.Dark(buttonColor, .1f);
                Repaint();
            }
        }

        protected override void OnClick(EventArgs e)
        {
            // Clicks on the text box side are swallowed, so Click handlers see only button clicks.
            if (!IsAtButtonPosition())
                return;
            base.OnClick(e);
        }

        protected override void OnMouseClick(MouseEventArgs e)
        {
            if (!IsAtButtonPosition())
                return;
            base.OnMouseClick(e);
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            // The equality check skips the redraw when the button already shows clickColor.
            if (!buttonColorCurrent.Equals(clickColor) && IsAtButtonPosition())
            {
                buttonColorCurrent = clickColor;
                Repaint();
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            e.Graphics.SmoothingMode = SmoothingMode.AntiAlias;
            e.Graphics.InterpolationMode = InterpolationMode.HighQualityBicubic;

            Repaint(e.Graphics);
        }

        private void Repaint()
        {
            // Draws immediately on a temporary Graphics instead of invalidating.
            using (Graphics g = CreateGraphics())
                Repaint(g);
        }

        private void Repaint(Graphics g)
        {
            DrawTextBox(g);
            DrawButton(g);
        }

        private void DrawTextBox(Graphics g)
        {
            int boxWidth = Width - Width * buttonPercent / 100;
            GraphicsPath path = CustomGraphics.RoundedRect(new Rectangle(0, 0, boxWidth - 1, Height - 1), radius, true, false, false, true);
            SolidBrush brush = new SolidBrush(textBoxColor);
            g.FillPath(brush, path);

            // The text box is inset by the larger of spacing and radius so it stays clear of the
            // rounded corner. With the defaults and a boxWidth of 140, it gets left 4 and width
            // 140 − 4 − 4 = 132.
            int margin = Math.Max(spacing, radius);

            textBox.Width = boxWidth - spacing - margin;
            textBox.Font = Font;
            textBox.Left = margin;
            textBox.Top = (Height - textBox.Height) / 2;

            brush.Dispose();
            path.Dispose();
        }

        private void DrawButton(Graphics g)
        {
            int w = Width * buttonPercent / 100;

            int x = Width - w;
            Rectangle r = new Rectangle(x, 0, w, Height);
            GraphicsPath path = CustomGraphics.RoundedRect(r, radius, false, true, true, false);
            SolidBrush brush = new SolidBrush(buttonColorCurrent);

            g.FillPath(brush, path);

            if (Text.Length > 0) TextRenderer.DrawText(g, Text, Font, r, ForeColor, Color.Transparent, TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter);

            brush.Dispose();
            path.Dispose();
        }

        // Test if mouse is positioned over button
        private bool IsAtButtonPosition()
        {
            // Uses the same split as the drawing code, so the hit area matches the painted button.
            // The cursor position is converted to client coordinates first.
            int boxWidth = Width - Width * buttonPercent / 100;
            return PointToClient(Cursor.Position).X >= boxWidth;
        }
    }
}
