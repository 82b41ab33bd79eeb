/*
 * Draws a clickable header button by hand: a coloured background, a tinted icon on the left, a
 * label, and a right- or down-pointing arrow on the right. The constructor prepares the images
 * once. CreateControl builds a plain Control of controlWidth by controlHeight and wires click,
 * paint and mouse enter/leave handlers, and the painting handlers all funnel into Draw. Mouse
 * events change currentBackColor and repaint at once, a click toggles the owning group, and
 * SetExpanded chooses the arrow before calling UpdateState.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using b;
using d;

namespace Responders
{
    class ImageTextButton : ControlBase
    {
        private static int padding = 10;
        private Image arrowDownImage;
        private Image arrowRightImage;
        private Image arrowImage;
        private Image icon;
        private string label;
        private Color currentBackColor = Color.Green;
        private Color textColor = Color.Black;
        private Color normalBackColor;
        private Color hoverBackColor;

        public ImageTextButton(string text, Image image) {
            label = text;
            // Each image is tinted and resized to 32 by 32 once here, so Draw only has to position
            // them.
            icon = GraphicsHelper.Resize(GraphicsHelper.Tint(image, ButtonColors.Icon), new Size(32, 32), true);
            arrowDownImage = GraphicsHelper.Resize(GraphicsHelper.Tint(TestCentre.Properties.Resources.arrow_down1, Color.Black), new Size(32, 32), true);
            arrowRightImage = GraphicsHelper.Resize(GraphicsHelper.Tint(TestCentre.Properties.Resources.arrow_right1, Color.Black), new Size(32, 32), true);
            arrowImage = arrowRightImage;
            normalBackColor = ButtonColors.Normal;
            hoverBackColor = ButtonColors.Hover;
            // The starting background is the hover colour, which is the same colour OnMouseLeave
            // restores.
            currentBackColor = hoverBackColor;
        }

        public override Control CreateControl()
        {
            textColor = ButtonColors.Text;
            Control control = new Control()
            {
                Width = controlWidth,
                Height = controlHeight,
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

            // Draws once on a temporary Graphics that is disposed right away; later painting comes
            // through the Paint handler.
            Graphics graphics = control.CreateGraphics();
            Draw(graphics);
            graphics.Dispose();

            return control;
        }

        void OnMouseLeave(object a, EventArgs b) {
            currentBackColor = hoverBackColor;
            using (Graphics g = ((Control)a).CreateGraphics()) Draw(g);
        }

        void OnMouseEnter(object a, EventArgs b) {
            currentBackColor = normalBackColor;
            using (Graphics g = ((Control)a).CreateGraphics()) Draw(g);
        }

        void OnClick(object a, EventArgs b) {
            GetGroup().Toggle();
        }

        void Draw(Graphics a) {
            a.SmoothingMode = SmoothingMode.HighQuality;
            a.InterpolationMode = InterpolationMode.HighQualityBicubic;
            Rectangle rectangle_bg = new Rectangle(0, 0, controlWidth, controlHeight);
            // Text starts after the left padding, the icon and a second padding. With padding 10
            // and a 32-pixel icon, it begins at x = 52.
            Rectangle textRectangle = new Rectangle(2 * padding + icon.Width, 0, controlWidth - 2 * padding,
                controlHeight);
            SolidBrush b = new SolidBrush(currentBackColor);
            a.FillRectangle(b, rectangle_bg);
            TextRenderer.DrawText(
                a, label, ButtonFonts.Label, textRectangle, textColor, Color.Transparent, TextFormatFlags.VerticalCenter);
            // The icon and arrow are centred vertically using integer division. For example, a
            // 40-pixel control with a 32-pixel image gives y = 4.
            a.DrawImage(icon, new PointF(padding, (controlHeight - icon.Height) / 2));

            b.Dispose();
            a.DrawImage(arrowImage,
                new PointF(controlWidth - arrowImage.Width - padding, (controlHeight - arrowImage.Height) / 2));
        }

        public override void SetExpanded(bool isChecked)
        {
            // The down arrow marks the expanded state and the right arrow the collapsed one.
            arrowImage = isChecked ? arrowDownImage : arrowRightImage;
            checkState = isChecked;
            UpdateState();
        }

        public override void Redraw()
        {
            // Redraw does nothing until panel has been set.
            if (panel == null) return;
            panel.Invalidate();
            Graphics graphics = panel.CreateGraphics();
            Draw(graphics);
            graphics.Dispose();
        }

        void OnPaint(object a, PaintEventArgs b) {
            Draw(b.Graphics);
        }
    }
}
