/*
 * Draws a clickable section header with a tinted icon, a bold label and a right-hand arrow, and
 * toggles its section when clicked. CreateControl builds a hand-cursor control, hooks the paint,
 * click and hover events and draws once. Every later redraw goes through Draw, and mouse enter and
 * leave switch CurrentColor between the hover and normal theme colours. ApplyState swaps the arrow
 * between right and down and repaints through UpdateLayout.
 */
using Alerts;
using App.Services;
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using TestCentre.Properties;

namespace App.Views
{
    internal partial class ArrowTextButton : SectionHeader
    {
        private Color CurrentColor, TextColor, HoverColor, NormalColor;
        private string Label2;
        private Image Icon2, ArrowDownIcon, ArrowRightIcon, ArrowIcon;
        /// <summary>
        /// Left margin in pixels shared by the icon and the arrow; the static constructor sets it
        /// to 10.
        /// </summary>
        private static int IconLeft;

        public ArrowTextButton(string text, Image icon)
        {
            CurrentColor = Color.Green;
            TextColor = Color.Black;
            Label2 = text;
            // All three images are tinted and then resized to 32 by 32, and Draw relies on those
            // sizes to centre them vertically and to place the label.
            Icon2 = CustomGraphics.ResizeImage(CustomGraphics.Tint(icon, ThemeColors.SecondaryBackground), new Size(32, 32), true);
            ArrowDownIcon = CustomGraphics.ResizeImage(CustomGraphics.Tint(Resources.arrow_down1, Color.Black), new Size(32, 32), true);
            ArrowRightIcon = CustomGraphics.ResizeImage(CustomGraphics.Tint(Resources.arrow_right1, Color.Black), new Size(32, 32), true);
            // Starts with the right-pointing arrow until ApplyState is called.
            ArrowIcon = ArrowRightIcon;
            HoverColor = ThemeColors.HighlightBackground;
            NormalColor = ThemeColors.SelectionBackground;
            CurrentColor = NormalColor;
        }

        public override Control CreateControl()
        {
            TextColor = ThemeColors.BlackText;
            Control control = new Control
            {
                Width = expandedHeight,
                Height = collapsedHeight,
                Margin = new Padding(0),
                Padding = new Padding(0),
                Left = 0,
                Top = 0,
                Cursor = Cursors.Hand
            };
            control.Click += OnClick;
            control.Paint += OnPaint;
            control.MouseEnter += OnMouseEnter;
            control.MouseLeave += OnMouseLeave;
            // Paints once straight away through a temporary Graphics, which is disposed here;
            // later paints come through OnPaint.
            Graphics graphics = control.CreateGraphics();
            Draw(graphics);
            graphics.Dispose();
            return control;
        }

        private void OnMouseLeave(object sender, EventArgs e)
        {
            CurrentColor = NormalColor;
            using (Graphics graphics = ((Control)sender).CreateGraphics()) { Draw(graphics); }
        }

        private void OnMouseEnter(object sender, EventArgs e)
        {
            CurrentColor = HoverColor;
            using (Graphics graphics = ((Control)sender).CreateGraphics()) { Draw(graphics); }
        }

        private void OnClick(object sender, EventArgs e)
        {
            // Clicking only toggles the section; the arrow changes only when ApplyState is called.
            Section.Toggle();
        }

        /// <summary>
        /// Width comes from expandedHeight and height from collapsedHeight. With IconLeft 10 and a
        /// 32-pixel icon, the label box starts at x = 2*10 + 32 = 52 and the arrow at x =
        /// expandedHeight - 32 - 10. With collapsedHeight 48, both images sit at y = (48 - 32) / 2
        /// = 8.
        /// </summary>
        private void Draw(Graphics graphics)
        {
            graphics.SmoothingMode = SmoothingMode.HighQuality;
            graphics.InterpolationMode = InterpolationMode.HighQualityBicubic;
            Rectangle rectangle = new Rectangle(0, 0, expandedHeight, collapsedHeight);
            Rectangle layout_rect = new Rectangle(2 * IconLeft + Icon2.Width, 0, expandedHeight - 2 * IconLeft, collapsedHeight);
            // The whole background is filled before the text and images, so each redraw paints
            // over the previous hover or normal colour.
            SolidBrush solidBrush = new SolidBrush(CurrentColor);
            graphics.FillRectangle(solidBrush, rectangle);
            TextRenderer.DrawText(graphics, Label2, AppFonts.BaseBoldFont, layout_rect, TextColor, Color.Transparent, TextFormatFlags.VerticalCenter);
            graphics.DrawImage(Icon2, new PointF(IconLeft, (collapsedHeight - Icon2.Height) / 2));
            solidBrush.Dispose();
            graphics.DrawImage(ArrowIcon, new PointF(expandedHeight - ArrowIcon.Width - IconLeft, (collapsedHeight - ArrowIcon.Height) / 2));
        }

        /// <summary>
        /// Records the expanded state in isActive and repaints at once so the arrow matches that
        /// state.
        /// </summary>
        public override void ApplyState(bool expanded)
        {
            ArrowIcon = expanded ? ArrowDownIcon : ArrowRightIcon;
            isActive = expanded;
            UpdateLayout();
        }

        public override void UpdateLayout()
        {
            // Does nothing until the control field is set, so earlier calls have no effect.
            if (control == null)
            {
                return;
            }
            control.Invalidate();
            Graphics graphics = control.CreateGraphics();
            Draw(graphics);
            graphics.Dispose();
        }

        static ArrowTextButton()
        {
            IconLeft = 10;
        }

        private void OnPaint(object sender, PaintEventArgs e)
        {
            Draw(e.Graphics);
        }
    }
}
