/*
 * Draws or measures another element found through Style.FillRule, whose first character is dropped
 * before lookup. During the call, the target's Style, and while rendering its ComputedStyle too,
 * are swapped for derived ones and restored afterwards, so the target is left as it was.
 */
using System.Xml.Linq;
using SkiaSharp;
using Alerts;
using Support;

namespace Svg.Elements
{
    class UseElement : SvgElement2
    {
        public UseElement(ElementRegistry _doc, XElement _element, SvgElement2 _parrent, int _index) : base(_doc, _element, _parrent, _index)
        {
            this.ElementName = StringTable.UseTagName();
        }

        /// <summary>
        /// Clones the target's style, lays this element's raw attributes over it and overwrites
        /// FillRule with GetString11().
        /// </summary>
        public override SvgElement GetStyle()
        {
            SvgElement style = this.Document.GetElement(this.Style.FillRule.Substring(1)).Style.Clone();
            style.InheritRawAttributes(this.Style);
            style.FillRule = StringTable.GetString11();
            return style;
        }

        public override SKPath GetPath()
        {
            SvgElement2 target = this.Document.GetElement(this.Style.FillRule.Substring(1));
            SvgElement style = this.GetStyle();
            SvgElement savedStyle = target.Style;
            target.Style = style;
            SKPath path = target.GetPath();
            target.Style = savedStyle;
            return path;
        }

        public override void RenderContent(SKCanvas _canv, SKPaint _paint)
        {
            SvgElement2 target = this.Document.GetElement(this.Style.FillRule.Substring(1));
            SvgElement style = this.GetStyle();
            SvgElement savedStyle = target.Style;
            SvgElement savedComputed = target.ComputedStyle;
            target.Style = style;
            // The computed style merges the target's original Style, not the swapped one, with
            // this element's computed style.
            target.ComputedStyle = savedStyle.Merge(this.ComputedStyle);
            target.Render(_canv, _paint);
            target.Style = savedStyle;
            target.ComputedStyle = savedComputed;
        }
    }
}
