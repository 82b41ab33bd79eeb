using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace Alerts
{
    /// <summary>
    /// The body of a modal: a rounded box in the background colour with a border, the title
    /// (Text) in its header and a close cross at the header's right end. Dragging the header moves
    /// the form when dragging is on; a hidden header shows neither title nor cross.
    /// </summary>
    class RoundedCloseButton : Control
    {
        private Color backgroundColor = Color.SteelBlue;
        private Color borderColor = Color.Transparent;
        private int borderWidth = 0;
        private int cornerRadius = 20;
        private int iconOffset = 20;
        private int headerHeight = 50;
        private bool dragEnabled = true;
        private bool headerHidden = false;
        private EventHandler clicked;
        private Point dragStart;
        private bool dragging;

        public RoundedCloseButton()
        {
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw | ControlStyles.UserPaint | ControlStyles.SupportsTransparentBackColor, true);
            BackColor = Color.Transparent;
            ForeColor = Color.White;
        }

        public void AddClicked(EventHandler handler)
        {
            clicked += handler;
        }

        public void BackgroundColor(Color color)
        {
            backgroundColor = color;
            Invalidate();
        }

        public Color BorderColor()
        {
            return borderColor;
        }

        public void BorderColor(Color color)
        {
            borderColor = color;
            Invalidate();
        }

        public int BorderWidth()
        {
            return borderWidth;
        }

        public void BorderWidth(int width)
        {
            borderWidth = width;
            Invalidate();
        }

        public void CornerRadius(int radius)
        {
            cornerRadius = radius;
            Invalidate();
        }

        public void IconOffset(int offset)
        {
            iconOffset = offset;
            Invalidate();
        }

        public void HeaderHeight(int height)
        {
            headerHeight = height;
            Invalidate();
        }

        public void DragEnabled(bool value)
        {
            dragEnabled = value;
        }

        public void IsHidden(bool value)
        {
            headerHidden = value;
            Invalidate();
        }

        /// <summary>
        /// The square at the header's right end that closes.
        /// </summary>
        private Rectangle CloseBounds()
        {
            int size = Math.Max(10, headerHeight / 2);
            return new Rectangle(Width - iconOffset - size, (headerHeight - size) / 2, size, size);
        }

        protected override void OnTextChanged(EventArgs e)
        {
            base.OnTextChanged(e);
            Invalidate();
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            if (headerHidden || e.Button != MouseButtons.Left) return;
            if (CloseBounds().Contains(e.Location))
            {
                clicked?.Invoke(this, EventArgs.Empty);
                return;
            }
            if (dragEnabled && e.Y < headerHeight)
            {
                dragging = true;
                dragStart = e.Location;
            }
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            Form form = FindForm();
            if (dragging && form != null)
                form.Location = new Point(form.Left + e.X - dragStart.X, form.Top + e.Y - dragStart.Y);
            Cursor = !headerHidden && CloseBounds().Contains(e.Location) ? Cursors.Hand : Cursors.Default;
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            dragging = false;
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            Graphics g = e.Graphics;
            g.SmoothingMode = SmoothingMode.AntiAlias;
            Rectangle bounds = new Rectangle(0, 0, Width - 1, Height - 1);
            using (GraphicsPath path = CustomGraphics.RoundedRect(bounds, cornerRadius / 2, true, true, true, true))
            {
                using (SolidBrush brush = new SolidBrush(backgroundColor))
                    g.FillPath(brush, path);
                if (borderWidth > 0 && borderColor.A > 0)
                    using (Pen pen = new Pen(borderColor, borderWidth) { Alignment = PenAlignment.Inset })
                        g.DrawPath(pen, path);
            }
            if (headerHidden) return;
            Rectangle close = CloseBounds();
            TextRenderer.DrawText(g, Text, Font, new Rectangle(iconOffset, 0, Math.Max(0, close.Left - iconOffset), headerHeight), ForeColor,
                TextFormatFlags.Left | TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis);
            using (Pen pen = new Pen(ForeColor, 2))
            {
                g.DrawLine(pen, close.Left, close.Top, close.Right, close.Bottom);
                g.DrawLine(pen, close.Right, close.Top, close.Left, close.Bottom);
            }
        }
    }
}
