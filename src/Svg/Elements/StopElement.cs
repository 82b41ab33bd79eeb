/*
 * Represents a gradient stop that is never drawn. It supplies a color whose alpha can be replaced
 * using opacities from another element's style.
 */
using System.Xml.Linq;
using SkiaSharp;
using Alerts;
using Support;

namespace Svg.Elements
{
    class StopElement : SvgElement2
    {
        public StopElement(ElementRegistry _doc, XElement _element, SvgElement2 _parrent, int _index) : base(_doc, _element, _parrent, _index)
        {
            this.ElementName = StringTable.StopTagName();
            this.IsRenderable = false;
        }

        public SKColor GetColor()
        {
            return this.GetColorWithOpacity(null);
        }

        /// <summary>
        /// With a style, both opacities are scaled to 0-255 and averaged when both are
        /// non-negative: FillOpacity 1 and Opacity 0.5 give 255 and 127, so alpha is 191. A
        /// negative one is ignored and the other is used alone. The stop color's own alpha is
        /// replaced, not multiplied.
        /// </summary>
        public SKColor GetColorWithOpacity(SvgElement _style)
        {
            SKColor color = this.Style.StopColorValue();
            if (_style != null)
            {
                int fillAlpha = (int)(_style.FillOpacity * 255);
                int alpha = (int)(_style.Opacity * 255);
                if (fillAlpha >= 0 && alpha >= 0)
                {
                    color = color.WithAlpha((byte)((fillAlpha + alpha) / 2));
                }
                else if (fillAlpha >= 0)
                {
                    color = color.WithAlpha((byte)fillAlpha);
                }
                else if (alpha >= 0)
                {
                    color = color.WithAlpha((byte)alpha);
                }
            }
            return color;
        }

        public override SKPath GetPath()
        {
            return new SKPath();
        }

        /// <summary>
        /// Draws nothing; gradient shaders read the color instead.
        /// </summary>
        public override void RenderContent(SKCanvas _canv, SKPaint _paint)
        {
        }
    }
}
