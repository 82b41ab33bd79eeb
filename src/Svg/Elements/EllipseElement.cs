namespace Svg.Elements
{
    using System.Xml.Linq;
    using SkiaSharp;
    using Alerts;
    using Support;

    /// <summary>
    /// Graphics ellipse
    /// </summary>
    internal class EllipseElement : SvgElement2
    {
        /// <summary>
        /// Graphics ellipse
        /// </summary>
        public EllipseElement(ElementRegistry registry, XElement node, SvgElement2 parent, int index) : base(registry, node, parent, index)
        {
            /// <summary>
            /// Graphics element type
            /// </summary>
            ElementName = StringTable.GetString727();
        }

        /// <summary>
        /// Create path
        /// </summary>
        public override SKPath GetPath()
        {
            SKPath re = new SKPath();
            // The bounding box goes from the centre minus the radius to the centre plus the
            // radius, so a centre of 10 and radius 4 gives 6 to 14.
            var m_x = Style.CenterX - Style.RadiusX;
            var m_y = Style.CenterY - Style.RadiusY;
            var m_width = Style.RadiusX * 2f;
            var m_height = Style.RadiusY * 2f;
            SKRect m_rect = new SKRect(m_x, m_y, m_width + m_x, m_height + m_y);
            re.AddOval(m_rect);
            return re;
        }

        /// <summary>
        /// Draw graphics element
        /// </summary>
        public override void RenderContent(SKCanvas canvas, SKPaint paint)
        {
            RenderGeometry(canvas, paint);
        }

        /// <summary>
        /// Get range
        /// </summary>
        public SKRect GetBounds2()
        {
            // Uses the same numbers as GetPath, so these bounds always match the drawn oval.
            var m_x = Style.CenterX - Style.RadiusX;
            var m_y = Style.CenterY - Style.RadiusY;
            var m_width = Style.RadiusX * 2f;
            var m_height = Style.RadiusY * 2f;
            return new SKRect(m_x, m_y, m_width + m_x, m_height + m_y);
        }
    }
}
