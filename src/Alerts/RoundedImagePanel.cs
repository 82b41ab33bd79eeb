/*
 * Paints a panel as a rounded rectangle in three layers: a solid fill, an image clipped to the
 * rounded shape, and a border stroked along the same path. Every setter invalidates, so a change
 * shows on the next paint. SetCornerRatio turns a fraction of the smaller client side into the
 * corner radius.
 */
using System;
using System.Linq;
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.VisualStyles;
using System.Drawing.Drawing2D;
using NiceViews;

namespace Alerts
{
    class RoundedImagePanel : Panel
    {
        private int borderWidth = 2;
        private Color borderColor = Color.White;
        private int borderRadius = 1;
        private Color secondaryColor = Color.AliceBlue;
        private Image iconImage = null;

        public int BorderWidth { get { return borderWidth; } set { borderWidth = value; this.Invalidate(); } }
        
        public Color BorderColor { get { return borderColor; } set { borderColor = value; this.Invalidate(); } }
        
        public int CornerRadius { get { return borderRadius; } set { borderRadius = value; this.Invalidate(); } }
        
        /// <summary>
        /// Hides the inherited BackColor; the rounded fill uses this value, and Color.Empty turns
        /// the fill off.
        /// </summary>
        public new Color BackColor { get { return secondaryColor; } set { secondaryColor = value; this.Invalidate(); } }
        
        public Image BackImage { get { return iconImage; } set { iconImage = value; this.Invalidate(); } }

        public void SetCornerRatio(float f)
        {
            // Integer division: a border width of 3 gives an offset of 1.
            float offset = borderWidth / 2;
            float minSize = Math.Min(this.ClientSize.Width, this.ClientSize.Height);
            float widthHeight = minSize - (offset * 2);

            // Example: a 100 by 80 client area with border 2 gives 80 - 2 = 78, so a ratio of 0.5
            // sets a radius of 39.
            int pixels = (int)(f * widthHeight);
            CornerRadius = pixels;
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            PaintPanel(e.Graphics, this.BackColor, this.BackImage);
        }

        private void PaintPanel(Graphics g, Color color, Image image)
        {
            g.SmoothingMode = SmoothingMode.AntiAlias;
            g.InterpolationMode = InterpolationMode.HighQualityBicubic;
            // Insetting the path by half the border keeps the centred pen stroke inside the client
            // area.
            float offset = borderWidth / 2;

            // The radius is capped at half the smaller client side; a 100 by 120 panel caps it at
            // 50.
            float borderRadius = Math.Min(this.borderRadius, Math.Min(this.ClientSize.Width / 2, this.ClientSize.Height / 2));
            GraphicsPath path = CustomGraphics.RoundRectangle(offset, offset, this.ClientSize.Width - (offset * 2), this.ClientSize.Height - (offset * 2), borderRadius, borderRadius);

            
            if(!color.Equals(Color.Empty))
                using (SolidBrush solidBrush = new SolidBrush(color))
                    g.FillPath(solidBrush, path);

            if (image != null)
            {
                // The graphics state is saved and restored so the border below is not clipped to
                // the path. The image is stretched over the whole client rectangle and then
                // clipped.
                GraphicsState state = g.Save();
                g.SetClip(path, CombineMode.Intersect);
                g.DrawImage(image, this.ClientRectangle);
                g.Restore(state);
            }
            

            if(!borderColor.Equals(Color.Empty))
                using (Pen borderPen = new Pen(this.borderColor))
                {
                    borderPen.Width = borderWidth;
                    borderPen.Alignment = PenAlignment.Center;
                    g.DrawPath(borderPen, path);
                }
            path.Dispose();
        }
    }
}
