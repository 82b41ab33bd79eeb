/*
 * Builds a SkiaSharp radial gradient shader for the element passed in. It can first merge stops
 * and style from another gradient named by Style.FillRule. The center, radius and tile mode come
 * from this gradient's style, and stop children supply the colors and positions. The final matrix
 * combines the element's transform with the gradient transform.
 */
using System;
using System.Collections.Generic;
using System.Xml.Linq;
using SkiaSharp;
using Alerts;
using Support;
using Svg.Elements;

namespace App.Views
{
    class RadialGradientShader : SvgPaintServer
    {
        public RadialGradientShader(ElementRegistry _doc, XElement _element, SvgElement2 _parrent, int _index) : base(_doc, _element, _parrent, _index)
        {
            this.ElementName = StringTable.RadialGradientTagName();
        }

        public override SKShader CreateShader(SKRect _bounds, SvgElement2 _parrent)
        {
            SKRect bounds = _parrent.GetBounds();
            List<SvgElement2> tmpChildList = new List<SvgElement2>();
            // A non-empty FillRule names another element after its first character. That element's
            // stops come first, then this element's. This element's raw attributes are laid over a
            // clone of that element's style, and the merged style replaces this.Style.
            if (!String.IsNullOrEmpty(this.Style.FillRule))
            {
                SvgElement2 grad = this.Document.GetElement(this.Style.FillRule.Substring(1));
                tmpChildList.AddRange(grad.Children);
                tmpChildList.AddRange(this.Children);
                SvgElement style = grad.Style.Clone();
                style.InheritRawAttributes(this.Style);
                this.Style = style;
            }
            else
            {
                tmpChildList = this.Children;
            }
            SKRect bas=bounds;
            if (!String.IsNullOrEmpty(this.Style.GradientUnits) && this.Style.GradientUnits.Equals(StringTable.UserSpaceOnUse()))
            {
                bas = _bounds;
            }
            // When IsNone holds for the attribute, the value is read as a percentage of the box
            // before -Left shifts it: width 200 and CenterX 50 give 100.
            float cx = -bas.Left + (this.Style.IsNone(StringTable.CenterXAttribute()) ? ((bas.Width * this.Style.CenterX) / 100) : this.Style.CenterX);
            float cy = -bas.Top + (this.Style.IsNone(StringTable.CenterYAttribute()) ? ((bas.Height * this.Style.CenterY) / 100) : this.Style.CenterY);
            float cr = this.Style.Radius;
            int clen = tmpChildList.Count;
            SKColor[] colors = new SKColor[clen];
            float[] pos = new float[clen];
            for (int i = 0; i < clen; ++i)
            {
                // Every collected child must be a StopElement, or this cast throws.
                StopElement stop = (StopElement)tmpChildList[i];
                colors[i] = stop.GetColorWithOpacity(_parrent.ComputedStyle);
                float n = (stop.Style.IsNone(StringTable.OffsetAttribute()))?stop.Style.DashOffset / 100:stop.Style.DashOffset;
                pos[i] = n;
            }
            // PostConcat and then PreConcat yield the parent transform times the gradient
            // transform, so points get the gradient transform first.
            SKMatrix matrix = SKMatrix.CreateIdentity();
            if (!_parrent.ComputedStyle.Transform.IsIdentity)
            {
                matrix = matrix.PostConcat(_parrent.ComputedStyle.Transform);
            }
            if (!this.Style.GradientTransform.IsIdentity)
            {
                matrix = matrix.PreConcat(this.Style.GradientTransform);
            }
            return SKShader.CreateRadialGradient(new SKPoint(cx,cy), cr, colors , pos,this.Style.GetTileMode(), matrix);
        }
    }
}
