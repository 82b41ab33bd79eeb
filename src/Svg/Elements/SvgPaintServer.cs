/*
 * Base for paint-server elements: they are parsed and registered like other elements but are
 * marked non-renderable with an empty path. They supply shaders through CreateShader, which
 * SvgElement2.CreateShader calls after resolving a fill or stroke url.
 */
namespace Svg.Elements
{
    using System.Xml.Linq;
    using Alerts;
    using SkiaSharp;

    internal abstract class SvgPaintServer : SvgElement2
    {
        public SvgPaintServer(
            ElementRegistry document,
            XElement element,
            SvgElement2 parent,
            int depth) : base(
            document,
            element,
            parent,
            depth)
        {
            this.IsPaintServer = true;
            this.IsRenderable = false;
        }

        public override SKPath GetPath()
        {
            return new SKPath();
        }

        public override void RenderContent(
            SKCanvas canvas,
            SKPaint paint)
        {
        }

        public abstract SKShader CreateShader(
            SKRect bounds,
            SvgElement2 element);
    }
}
