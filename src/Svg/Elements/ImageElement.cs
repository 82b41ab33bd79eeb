/*
 * Draws a bitmap decoded from Base64 text held in Style.PreserveAspectRatio, scaled uniformly to
 * fit the X, Y, Width and Height box. The decoded bitmap stays in a field until SetImageData or
 * OnUpdated clears it, and SetBitmap can put one there directly. The element's path is simply the
 * box rectangle.
 */
namespace Svg.Elements
{
    using System;
    using System.Xml.Linq;
    using SkiaSharp;
    using Alerts;
    using Support;

    /// <summary>
    /// Graphics block image
    /// </summary>
    internal partial class ImageElement : SvgElement2
    {
        /// <summary>
        /// Cache for GetBitmap; a null value makes the next GetBitmap call decode again.
        /// </summary>
        private SKBitmap bitmap;

        /// <summary>
        /// Graphics block image
        /// </summary>
        public ImageElement(ElementRegistry registry, XElement node, SvgElement2 parent, int index) : base(registry, node, parent, index)
        {
            /// <summary>
            /// Graphics element type
            /// </summary>
            ElementName = StringTable.GetString58();
        }

        /// <summary>
        /// Set image data for image block
        /// </summary>
        public void SetImageData(string data)
        {
            // The Base64 image text is stored in this style property, and clearing the cache makes
            // the next draw decode the new text.
            Style.PreserveAspectRatio = data;
            bitmap = null;
        }

        /// <summary>
        /// Set image for image block
        /// </summary>
        public void SetBitmap(SKBitmap image)
        {
            bitmap = image;
        }

        /// <summary>
        /// Get range
        /// </summary>
        public SKRect GetBounds4()
        {
            return new SKRect(Style.X, Style.Y, Style.Width + Style.X, Style.Height + Style.Y);
        }

        /// <summary>
        /// Create path
        /// </summary>
        public override SKPath GetPath()
        {
            SKPath re = new SKPath();
            SKRect m_rect = GetBounds4();
            re.AddRect(m_rect);
            return re;
        }

        /// <summary>
        /// Draw graphics element
        /// </summary>
        public override void RenderContent(SKCanvas canvas, SKPaint paint)
        {
            paint.Reset();
            paint.IsAntialias = true;
            // An opacity of 0.5 gives alpha 127, since the cast truncates 127.5. A negative
            // opacity leaves the paint's color as Reset left it.
            if (ComputedStyle.Opacity >= 0)
            {
                paint.Color = paint.Color.WithAlpha((byte)(ComputedStyle.Opacity * 255));
            }
            SKRect bounds = GetBounds4();
            SKBitmap m_map = GetBitmap();
            if (m_map == null)
            {
                return;
            }
            // The smaller ratio keeps the aspect ratio. A 400 by 100 image in a 200 by 100 box
            // gets 0.5 and is drawn 200 by 50 at the box's top-left.
            float m_ratioX = bounds.Width / m_map.Width;
            float m_ratioY = bounds.Height / m_map.Height;
            float m_ratio = Math.Min(m_ratioX, m_ratioY);

            SKMatrix m_matrix = SKMatrix.CreateScale(m_ratio, m_ratio);
            // The scale acts first, then the move to the box corner, then the element's transform.
            // SetMatrix replaces the canvas matrix, and Restore puts the old one back.
            m_matrix = MatrixHelper.PostTranslate(m_matrix, bounds.Left, bounds.Top);
            m_matrix = m_matrix.PostConcat(ComputedStyle.GetTransform());
            canvas.Save();
            canvas.SetMatrix(m_matrix);
            canvas.DrawBitmap(m_map, 0f, 0, paint);
            canvas.Restore();
        }

        /// <summary>
        /// Get image file to draw
        /// </summary>
        public SKBitmap GetBitmap()
        {
            if (bitmap != null)
            {
                return bitmap;
            }
            try
            {
                // Invalid Base64 throws FormatException and lands in the catch. If Decode yields
                // null, that null is stored and returned, so drawing is skipped and decoding is
                // tried again next time.
                var byteArray = Convert.FromBase64String(Style.PreserveAspectRatio);
                bitmap = SKBitmap.Decode(byteArray);
                return bitmap;
            }
            catch (Exception)
            {
                var m_pos = GetBounds4();
                // The fallback is a new empty bitmap sized to the box. It is not cached, so each
                // later call tries decoding again.
                return new SKBitmap((int)m_pos.Width, (int)m_pos.Height, false);
            }
        }

        /// <summary>
        /// Data update
        /// </summary>
        public override void OnUpdated()
        {
            bitmap = null;
        }
    }
}
