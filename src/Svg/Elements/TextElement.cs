/*
 * Renders a text element either from its own text content or, when it has child elements, by
 * passing geometry and drawing on to those children. The font paint is rebuilt from the merged
 * computed style during UpdateTransform and UpdateTransformTree. GetPath and drawing of the
 * element's own text depend on that paint having been set up first.
 */
using System;
using System.Xml.Linq;
using SkiaSharp;
using Alerts;
using Support;

namespace Svg.Elements
{
    class TextElement : SvgElement2
    {
        private String textContent;

        private SKPaint textPaint;

        public TextElement(ElementRegistry _doc, XElement _element, SvgElement2 _parrent, int _index) : base(_doc, _element, _parrent, _index)
        {
            this.textContent = StringTable.GetString11();
            this.ElementName = StringTable.TextTagName();
            // Own text is kept only when there are no child elements; XElement.Value joins all
            // descendant text.
            if(this.Children.Count == 0 && _element!=null) {
                this.textContent = _element.Value.ToString();
            }
            this.textPaint = new SKPaint();
        }

        public SKPaint GetPaint()
        {
            return this.textPaint;
        }

        public void ApplyFont()
        {
            // Reset discards any previous paint settings before the typeface and size are applied.
            this.textPaint.Reset();
            this.textPaint.Typeface = this.GetTypeface();
            this.textPaint.TextSize = (float)this.ComputedStyle.FontSize;
        }

        public SKTypeface GetTypeface()
        {
            return this.ComputedStyle.GetTypeface();
        }

        public SKPoint GetOrigin()
        {
            return new SKPoint(this.Style.X, this.Style.Y);
        }

        public override SKPath GetPath()
        {
            
            SKPath path = new SKPath();
            // With children, the result is the union of their paths and the element's own text is
            // ignored.
            if (this.Children.Count == 0)
            {
                if (String.IsNullOrEmpty(this.textContent))
                {
                    return path;
                }
                SKPoint pt = this.GetOrigin();
                path = this.textPaint.GetTextPath(this.textContent, pt.X, pt.Y);
            }
            else
            {
                foreach (SvgElement2 child in this.Children)
                {
                    path.AddPath(child.GetPath());
                }
            }
            return path;
        }

        public override void RenderContent(SKCanvas _canv, SKPaint _paint)
        {
            if (this.Children.Count > 0)
            {
                foreach(SvgElement2 tsp in this.Children)
                {
                    tsp.Render(_canv, _paint);
                }
            }
            else
            {
                if (String.IsNullOrEmpty(this.textContent))
                {
                    return;
                }
                // Any exception raised while drawing the element's own text is caught and
                // discarded, so that text is simply not drawn.
                try
                {
                    this.RenderGeometry(_canv, _paint);
                }catch(Exception e)
                {
                }
            }
        }

        public override void UpdateTransform()
        {
            this.ComputedStyle = this.Style.Merge(this.Parent.ComputedStyle);
            this.ApplyFont();
        }

        public override void UpdateTransformTree()
        {
            // This element's computed style and font are set before the children update, so
            // children that merge with their parent's computed style see this result.
            this.ComputedStyle = this.Style.Merge(this.Parent.ComputedStyle);
            this.ApplyFont();
            foreach (SvgElement2 ee in this.Children)
            {
                if (ee != null)
                {
                    ee.UpdateTransformTree();
                }
            }
        }
    }
    
}
