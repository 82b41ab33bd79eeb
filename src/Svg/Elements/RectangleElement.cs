namespace Svg.Elements
{
    using System;
    using System.Xml.Linq;
    using SkiaSharp;
    using Alerts;
    using Support;

    /// <summary>
    /// Graphics rectangle
    /// </summary>
    internal partial class RectangleElement : SvgElement2
    {
        private Action<SKCanvas, SKPaint, SKRect> drawCallback;

        /// <summary>
        /// Graphics rectangle
        /// </summary>
        public RectangleElement(ElementRegistry registry, XElement node, SvgElement2 parent, int index) : base(registry, node, parent, index)
        {
            /// <summary>
            /// Graphics element type
            /// </summary>
            ElementName = StringTable.GetString723();
        }

        /// <summary>
        /// Set event for drawing button
        /// </summary>
        public void SetDrawCallback(Action<SKCanvas, SKPaint, SKRect> callback)
        {
            // Without a callback, RenderContent paints nothing, because the rectangle has no fill of its
            // own.
            drawCallback = callback;
        }

        /// <summary>
        /// Get range
        /// </summary>
        public SKRect GetBounds3()
        {
            return new SKRect(Style.X, Style.Y, Style.Width + Style.X, Style.Height + Style.Y);
        }

        /// <summary>
        /// Create path
        /// </summary>
        public override SKPath GetPath()
        {
            SKPath re = new SKPath();
            SKRect m_rect = GetBounds3();
            re.AddRect(m_rect);
            return re;
        }

        /// <summary>
        /// Draw graphics element
        /// </summary>
        public override void RenderContent(SKCanvas canvas, SKPaint paint)
        {
            // The shared paint is reset first, so settings from the previous element do not carry
            // over into the callback.
            paint.Reset();
            paint.IsAntialias = true;
            if (drawCallback != null)
            {
                canvas.Save();
                SKMatrix m_matrix = ComputedStyle.GetTransform();
                // The canvas matrix is replaced, not combined, with the element's transform; Save
                // and Restore put the old matrix back.
                canvas.SetMatrix(m_matrix);
                drawCallback?.Invoke(canvas, paint, GetBounds3());
                canvas.Restore();
            }
        }
    }
}
