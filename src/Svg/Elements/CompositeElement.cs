/*
 * Stands for the union of its children. The three path methods walk Children in order and skip
 * null entries, as well as any child reporting radial gradient, use, pattern or IsPaintServer2.
 * Each remaining non-empty child path is appended into one new path. Rendering instead draws every
 * child, sorted by its Rotate style value. The clipped variant also intersects each child's
 * transformed path with this element's clip geometry.
 */
namespace Svg.Elements
{
    using System.Collections.Generic;
    using System.Linq;
    using System.Xml.Linq;
    using SkiaSharp;
    using Support;
    using Alerts;

    /// <summary>
    /// Graphics set
    /// </summary>
    internal class CompositeElement : SvgElement2
    {
        /// <summary>
        /// Graphics set
        /// </summary>
        public CompositeElement(ElementRegistry registry, XElement node, SvgElement2 parent, int index) : base(registry, node, parent, index)
        {
            /// <summary>
            /// Graphics element type
            /// </summary>
            ElementName = StringTable.GetString718();
        }

        /// <summary>
        /// Create path
        /// </summary>
        public override SKPath GetPath()
        {
            SKPath path = new SKPath();
            foreach (SvgElement2 gp in Children)
            {
                // Skipped children add nothing. The same filter appears in all three path methods,
                // so a change to it belongs in all three.
                if (gp == null || gp.IsRadialGradient() || gp.IsUse() || gp.IsPattern() || gp.IsPaintServer2())
                {
                    continue;
                }
                SKPath m_path = gp.GetPath();
                if (!m_path.IsEmpty)
                {
                    // Append keeps each child as its own contour instead of joining it to the
                    // previous contour.
                    path.AddPath(m_path, SKPathAddMode.Append);
                }
            }
            return path;
        }

        /// <summary>
        /// Shape content path
        /// </summary>
        public override SKPath GetTransformedPath()
        {
            SKPath path = new SKPath();
            foreach (SvgElement2 gp in Children)
            {
                if (gp == null || gp.IsRadialGradient() || gp.IsUse() || gp.IsPattern() || gp.IsPaintServer2())
                {
                    continue;
                }
                // Unlike GetPath, this collects each child's GetTransformedPath result.
                SKPath m_path = gp.GetTransformedPath();
                if (!m_path.IsEmpty)
                {
                    path.AddPath(m_path, SKPathAddMode.Append);
                }
            }
            return path;
        }

        /// <summary>
        /// Draw graphics element
        /// </summary>
        public override void RenderContent(SKCanvas canvas, SKPaint paint)
        {
            List<SvgElement2> ordered = new List<SvgElement2>(Children);
            // OrderBy is a stable sort, so children with equal Rotate keep document order. Rotate
            // values 2, 0, 1 are drawn in the order 0, 1, 2, with later ones painted over earlier
            // ones. A null child gets the key 0.
            ordered = ordered.OrderBy(child => child == null ? 0 : child.Style.Rotate).ToList();
            foreach (SvgElement2 gp in ordered)
            {
                gp.Render(canvas, paint);
            }
        }

        /// <summary>
        /// Crop path
        /// </summary>
        public override SKPath GetClippedPath()
        {
            SKPath path = new SKPath();
            foreach (SvgElement2 gp in Children)
            {
                if (gp == null || gp.IsRadialGradient() || gp.IsUse() || gp.IsPattern() || gp.IsPaintServer2())
                {
                    continue;
                }
                SKPath m_path = gp.GetTransformedPath();
                if (!m_path.IsEmpty)
                {
                    // The clip geometry is rebuilt for every non-empty child from this element's
                    // computed transform. When it is null, the child path is added unclipped.
                    SKPath gt = BuildClipGeometry(ComputedStyle.Transform);
                    if (gt != null)
                    {
                        // Op returns a new path holding only the overlap of the child path and the
                        // clip.
                        m_path = m_path.Op(gt, SKPathOp.Intersect);
                    }
                    path.AddPath(m_path, SKPathAddMode.Append);
                }
            }
            return path;
        }
    }
}
