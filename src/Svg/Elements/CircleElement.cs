/*
 * Circle element whose geometry is one circle at the style's center with the style's radius, drawn
 * through the base class's RenderGeometry.
 */
namespace Svg.Elements
{
    using System.Runtime.CompilerServices;
    using System.Xml.Linq;
    using SkiaSharp;
    using Alerts;
    using Support;

    /// <summary>
    /// Graphics circle
    /// </summary>
    internal class CircleElement : SvgElement2
    {
        public CircleElement(ElementRegistry registry, XElement node, SvgElement2 parent, int index) : base(registry, node, parent, index)
        {
            /// <summary>
            /// Graphics element type
            /// </summary>
            ElementName = StringTable.GetString726();
        }

        public override SKPath GetPath()
        {
            /// <summary>
            /// Create path
            /// </summary>
            SKPath re = new SKPath();
            // A new path is built on every call from the current style values, so a style change
            // shows up in the next result.
            re.AddCircle(Style.CenterX, Style.CenterY, Style.Radius);
            return re;
        }

        public override void RenderContent(SKCanvas canvas, SKPaint paint)
        {
            // Drawing is handed to RenderGeometry with the same canvas and paint.
            RenderGeometry(canvas, paint);
        }
    }
}
