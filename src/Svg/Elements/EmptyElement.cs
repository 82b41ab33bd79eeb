namespace Svg.Elements
{
    using System.Xml.Linq;
    using SkiaSharp;
    using Alerts;
    using Support;

    /// <summary>
    /// Graphics element without geometry
    /// </summary>
    internal class EmptyElement : SvgElement2
    {
        /// <summary>
        /// This element has no outline and is never rendered, but it still takes part in the tree.
        /// </summary>
        public EmptyElement(ElementRegistry registry, XElement node, SvgElement2 parent, int index) : base(registry, node, parent, index)
        {
            /// <summary>
            /// Graphics element type
            /// </summary>
            ElementName = StringTable.GetString719();

            /// <summary>
            /// Mark the element as not renderable
            /// </summary>
            IsRenderable = false;
        }

        /// <summary>
        /// Create path
        /// </summary>
        public override SKPath GetPath()
        {
            // A new empty path is returned each time, so callers that skip empty paths leave this
            // element out.
            return new SKPath();
        }

        /// <summary>
        /// Draw graphics element
        /// </summary>
        public override void RenderContent(SKCanvas canvas, SKPaint paint)
        {
        }
    }
}
