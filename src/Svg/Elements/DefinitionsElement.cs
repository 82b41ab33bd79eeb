using System.Xml.Linq;
using SkiaSharp;
using Alerts;
using Support;

namespace Svg.Elements
{
    /// <summary>
    /// Not drawn on its own, but RenderContent still renders every child when it is called.
    /// </summary>
    class DefinitionsElement : SvgElement2
    {
        public DefinitionsElement(ElementRegistry _doc, XElement _element, SvgElement2 _parrent, int _index) : base(_doc, _element, _parrent, _index)
        {
            this.ElementName = StringTable.DefsTagName();
            this.IsRenderable = false;
        }

        public override SKPath GetPath()
        {
            return new SKPath();
        }

        public override void RenderContent(SKCanvas _canv, SKPaint _paint)
        {
            foreach (SvgElement2 child in this.Children)
            {
                child.Render(_canv, _paint);
            }
        }
    }
}
