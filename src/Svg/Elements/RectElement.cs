/*
 * Draws a rectangle, optionally with rounded corners, from the style's X, Y, Width, Height and
 * corner radii.
 */
using System.Xml.Linq;
using SkiaSharp;
using Alerts;
using Support;

namespace Svg.Elements
{
    class RectElement : SvgElement2
    {
        public RectElement(ElementRegistry _doc, XElement _element, SvgElement2 _parrent, int _index) : base(_doc, _element, _parrent, _index)
        {
            this.ElementName = StringTable.RectTagName();
        }

        /// <summary>
        /// Right and bottom are X + Width and Y + Height, so X 10 with Width 30 spans 10 to 40.
        /// </summary>
        public SKRect GetBounds5()
        {
            return new SKRect(this.Style.X, this.Style.Y,this.Style.Width + this.Style.X, this.Style.Height + this.Style.Y);
        }
        
        public override SKPath GetPath()
        {
            SKPath path = new SKPath();
            SKRect rect = this.GetBounds5();
            // Radii of zero give square corners.
            path.AddRoundRect(rect, this.Style.RadiusX, this.Style.RadiusY);
            return path;
        }

        public override void RenderContent(SKCanvas _canv, SKPaint _paint)
        {
            this.RenderGeometry(_canv, _paint);
        }
    }
}
