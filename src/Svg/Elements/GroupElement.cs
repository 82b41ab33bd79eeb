namespace Svg.Elements
{
    using System.Xml.Linq;
    using SkiaSharp;
    using Support;
    using Alerts;

    /// <summary>
    /// Graphics elements
    /// </summary>
    internal class GroupElement : SvgElement2
    {
        /// <summary>
        /// Graphics elements
        /// </summary>
        public GroupElement(ElementRegistry registry, XElement node, SvgElement2 parent, int index) : base(registry, node, parent, index)
        {
            /// <summary>
            /// Graphics element type
            /// </summary>
            ElementName = StringTable.GetString721();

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
            // The group's outline is all its children's outlines merged, and each child is assumed
            // to be non-null.
            SKPath re = new SKPath();
            foreach (SvgElement2 gp in Children)
            {
                SKPath m_path = gp.GetPath();
                if (!m_path.IsEmpty)
                {
                    re.AddPath(m_path);
                }
            }
            return re;
        }

        /// <summary>
        /// Draw graphics element
        /// </summary>
        public override void RenderContent(SKCanvas canvas, SKPaint paint)
        {
            // Group elements do not draw themselves
        }

        /// <summary>
        /// Get corresponding region range
        /// </summary>
        public SKRegion ToRegion()
        {
            SKRegion re = new SKRegion();
            SKRect m_for_region;
            var m_bounds = GetPath();
            m_bounds.GetTightBounds(out m_for_region);

            // The region is clipped to the path's tight bounds, cut to whole pixels, so a
            // fractional edge can lose part of a pixel.
            re.SetPath(GetPath(), new SKRegion(new SKRectI((int)m_for_region.Left, (int)m_for_region.Top, (int)m_for_region.Right, (int)m_for_region.Bottom)));
            return re;
        }
    }
}
