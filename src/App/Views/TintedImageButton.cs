/*
 * Draws a selectable list item: a 24-pixel tinted icon and a small label on a coloured background,
 * with a narrow border-coloured bar on the left while selected. CreateControl builds the
 * hand-cursor control, wires the paint, click and hover events and paints once. Clicks go to
 * OnSelect, with the handler kept in onSelected. Hover changes the colour only while the item is
 * not selected. ApplyState switches between the selected and normal colours, which show on the
 * next Draw.
 */
using Alerts;
using App.Services;
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace App.Views
{
    internal partial class TintedImageButton : SectionItem
    {
        private Color TextColor, DisabledColor, SelectedColor, NormalColor, HoverColor, CurrentColor;
        private string Label2;
        private Image Icon2;
        /// <summary>
        /// Layout constants in pixels, set in the static constructor: icon x 42, a gap of 10
        /// between icon and text, and a selection bar 8 wide.
        /// </summary>
        private static int IconLeft, IconGap, SelectedWidth;

        public string Caption
        {
            get { return Label2; }
        }

        public TintedImageButton(string text, Image icon, EventHandler handler)
        {
            TextColor = ThemeColors.BlackAccent;
            DisabledColor = ThemeColors.BlackSecondary;
            Label2 = text;
            // The icon is tinted with TextColor, the same colour as the label, and resized to 24
            // by 24.
            Icon2 = CustomGraphics.ResizeImage(CustomGraphics.Tint(icon, TextColor), new Size(24, 24), true);
            onSelected = handler;
            SelectedColor = ThemeColors.WhiteText;
            NormalColor = ThemeColors.SelectionAlt;
            HoverColor = ThemeColors.HighlightAlt;
            CurrentColor = NormalColor;
        }

        public override Control CreateControl()
        {
            Control control = new Control
            {
                Width = expandedHeight,
                Height = collapsedHeight,
                Cursor = Cursors.Hand,
                Margin = new Padding(0),
                Padding = new Padding(0)
            };
            control.Click += OnClick;
            control.Paint += OnPaint;
            control.MouseEnter += OnMouseEnter;
            control.MouseLeave += OnMouseLeave;
            Graphics graphics = control.CreateGraphics();
            Draw(graphics);
            graphics.Dispose();
            return control;
        }

        private void OnMouseLeave(object sender, EventArgs e)
        {
            // Hover is ignored while the item is selected, so the selected colour is not replaced
            // by the hover or normal colour.
            if (isSelected) return;
            CurrentColor = NormalColor;
            using (Graphics graphics = ((Control)sender).CreateGraphics()) Draw(graphics);
        }

        private void OnMouseEnter(object sender, EventArgs e)
        {
            if (isSelected) return;
            CurrentColor = HoverColor;
            using (Graphics graphics = ((Control)sender).CreateGraphics()) Draw(graphics);
        }

        private void OnClick(object sender, EventArgs e)
        {
            OnSelect();
        }

        private void Draw(Graphics graphics)
        {
            graphics.SmoothingMode = SmoothingMode.HighQuality;
            graphics.InterpolationMode = InterpolationMode.HighQualityBicubic;
            SolidBrush solidBrush = new SolidBrush(CurrentColor);
            // The fill starts one pixel above the top and is one pixel taller, covering y from -1
            // to collapsedHeight.
            graphics.FillRectangle(solidBrush, new RectangleF(0f, -1f, expandedHeight, collapsedHeight + 1));
            solidBrush.Dispose();
            if (isSelected)
            {
                SolidBrush solidBrush2 = new SolidBrush(ThemeColors.BorderColor);
                graphics.FillRectangle(solidBrush2, new RectangleF(0f, 0f, SelectedWidth, collapsedHeight));
                solidBrush2.Dispose();
            }
            Image image = Icon2;
            int num = (collapsedHeight - image.Height) / 2;
            graphics.DrawImage(image, new PointF(IconLeft, num));
            // With IconLeft 42, a 24-pixel icon and IconGap 10, the text starts at x = 76 and its
            // box runs to expandedHeight; with collapsedHeight 40 the icon sits at y = (40 - 24) /
            // 2 = 8.
            int x = IconLeft + image.Width + IconGap;
            Rectangle rectangle = new Rectangle(x, 0, expandedHeight - x, collapsedHeight);
            TextRenderer.DrawText(graphics, Label2, AppFonts.SmallFont, rectangle, TextColor, Color.Transparent, TextFormatFlags.VerticalCenter);
        }

        public override void UpdateLayout()
        {
            if (control == null) return;
            control.Invalidate();
            Graphics graphics = control.CreateGraphics();
            Draw(graphics);
            graphics.Dispose();
        }

        /// <summary>
        /// Unlike the hover handlers, this does not repaint; the new colour shows on the next Draw,
        /// from OnPaint or UpdateLayout.
        /// </summary>
        public override void ApplyState(bool selected)
        {
            isSelected = selected;
            if (selected)
            {
                CurrentColor = SelectedColor;
                return;
            }
            CurrentColor = NormalColor;
        }

        static TintedImageButton()
        {
            IconLeft = 42;
            IconGap = 10;
            SelectedWidth = 8;
        }

        private void OnPaint(object sender, PaintEventArgs e)
        {
            Draw(e.Graphics);
        }
    }
}
