/*
 * Turns a plain text run into a glyph outline path at the style's X,Y position. The text is
 * captured once at construction. textPaint is rebuilt from the merged computed style whenever
 * UpdateTransform or UpdateTransformTree runs. GetPath reads that paint, so the font applies only
 * after one of those has been called.
 */
using System;
using System.Xml.Linq;
using SkiaSharp;
using Alerts;
using Support;

namespace Svg.Elements
{
    class SimpleTextElement : SvgElement2
    {
        private String textContent;
        private SKPaint textPaint;
        public SimpleTextElement(ElementRegistry _doc, XElement _element, SvgElement2 _parrent, int _index): base(_doc, _element, _parrent, _index)
        {
            this.textContent = StringTable.GetString11();
            this.ElementName = StringTable.TextTagName();
            // Text is kept only when no child elements were created; XElement.Value joins all
            // descendant text.
            if (this.Children.Count == 0 && _element != null)
            {
                this.textContent = _element.Value.ToString();
            }
            this.textPaint = new SKPaint();
        }

        public SKPaint GetTextPaint()
        {
            return this.textPaint;
        }

        /// <summary>
        /// Reset clears every earlier paint setting, so only the typeface and size are set
        /// afterwards.
        /// </summary>
        public void ApplyTextFont()
        {
            this.textPaint.Reset();
            this.textPaint.Typeface = this.GetTextTypeface();
            this.textPaint.TextSize = (float)this.ComputedStyle.FontSize;
        }

        public SKTypeface GetTextTypeface()
        {
            return this.ComputedStyle.GetTypeface();
        }

        public SKPoint GetTextOrigin()
        {
            return new SKPoint(this.Style.X,this.Style.Y);
        }

        public override SKPath GetPath()
        {
            
            SKPath path = new SKPath();
            if (String.IsNullOrEmpty(this.textContent))
            {
                return path;
            }
            SKPoint pt = this.GetTextOrigin();
            // The y value is used as the text baseline.
            path = this.textPaint.GetTextPath(this.textContent, pt.X, pt.Y);

            return path;
        }

        public override void RenderContent(SKCanvas _canv, SKPaint _paint)
        {
            
            this.RenderGeometry(_canv, _paint);            
        }

        public override void UpdateTransform()
        {
            // Requires a parent with a computed style. The merge happens before the font is
            // applied, so the size comes from the merged result.
            this.ComputedStyle = this.Style.Merge(this.Parent.ComputedStyle);
            this.ApplyTextFont();
        }

        public override void UpdateTransformTree()
        {
            this.ComputedStyle = this.Style.Merge(this.Parent.ComputedStyle);
            this.ApplyTextFont();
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
