/*
 * Represents a container whose geometry and drawing come from its children. Child paths are
 * merged, skipping null entries and paint-server-like children, and rendering visits the children
 * sorted by their Rotate style value. At construction, Width and Height fall back to the viewBox
 * size, and GetBounds reports a box of that size at the origin.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using SkiaSharp;
using Alerts;

namespace Svg.Elements
{
    class GroupElement2 : SvgElement2
    {
        public GroupElement2(ElementRegistry _doc, XElement _element, SvgElement2 _parrent, int _index) : base(_doc, _element, _parrent, _index)
        {

            this.InitStyles();
        }

        /// <summary>
        /// Runs only when a viewBox is set. A zero Width or Height is replaced by the viewBox size:
        /// a viewBox width of 100 with no width gives Width 100.
        /// </summary>
        private void InitStyles()
        {
            if (this.Style.ViewBox == null)
            {
                return;
            }
            if (this.Style.Width == 0)
            {
                this.Style.Width = this.Style.ViewBox.Width;
            }
            if (this.Style.Height == 0)
            {
                this.Style.Height = this.Style.ViewBox.Height;
            }
        }

        public override SKPath GetPath()
        {
            SKPath path = new SKPath();
            foreach (SvgElement2 currele in this.Children)
            {
                // Gradients, use references, patterns and other paint servers add no geometry
                // here, and empty child paths are skipped as well.
                if (currele == null || currele.IsRadialGradient() || currele.IsUse() || currele.IsPattern() || currele.IsPaintServer2())
                {
                    continue;
                }
                SKPath ctpath = currele.GetPath();
                if (!ctpath.IsEmpty)
                {
                    path.AddPath(ctpath);
                }
            }
            return path;
        }

        /// <summary>
        /// Uses the same filter as GetPath, but collects each child's already transformed path.
        /// </summary>
        public override SKPath GetTransformedPath()
        {
            SKPath path = new SKPath();
            foreach (SvgElement2 currele in this.Children)
            {
                if (currele == null || currele.IsRadialGradient() || currele.IsUse() || currele.IsPattern() || currele.IsPaintServer2())
                {
                    continue;
                }
                SKPath ctpath = currele.GetTransformedPath();
                if (!ctpath.IsEmpty)
                {
                    path.AddPath(ctpath);
                }
            }
            return path;
        }

        public override void RenderContent(SKCanvas _canv, SKPaint _paint)
        {
            List<SvgElement2> list = new List<SvgElement2>(this.Children);
           
            // Children are drawn in ascending Rotate order. OrderBy is stable, so children
            // with equal values keep their relative order.
            list = list.OrderBy(child => child == null ? 0 : child.Style.Rotate).ToList();
            foreach (SvgElement2 currele in list)
            {
                if (currele != null)
                {
                    currele.Render(_canv, _paint);
                }
            }
        }

        /// <summary>
        /// The origin is always (0,0), whatever position the group has.
        /// </summary>
        public override SKRect GetBounds()
        {
            return new SKRect(0, 0, this.Style.Width, this.Style.Height);
        }
    }
}
