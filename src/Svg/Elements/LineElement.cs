namespace Svg.Elements
{
    using System.Xml.Linq;
    using SkiaSharp;
    using Alerts;
    using Support;

    /// <summary>
    /// Graphics line segment
    /// </summary>
    internal class LineElement : SvgElement2
    {
        /// <summary>
        /// Graphics line segment
        /// </summary>
        public LineElement(ElementRegistry registry, XElement node, SvgElement2 parent, int index) : base(registry, node, parent, index)
        {
            /// <summary>
            /// Graphics element type
            /// </summary>
            ElementName = StringTable.GetString724();
        }

        /// <summary>
        /// Create path
        /// </summary>
        public override SKPath GetPath()
        {
            // A straight open segment from (X1, Y1) to (X2, Y2), with no closing edge.
            SKPath path = new SKPath();
            path.MoveTo(Style.X1, Style.Y1);
            path.LineTo(Style.X2, Style.Y2);
            return path;
        }

        /// <summary>
        /// Draw graphics element
        /// </summary>
        public override void RenderContent(SKCanvas canvas, SKPaint paint)
        {
            // Fill, stroke and transform handling are left to the shared geometry rendering.
            RenderGeometry(canvas, paint);
        }
    }
}
