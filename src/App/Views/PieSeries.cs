/*
 * Draws a pie chart from Values, with one wedge per value sized by its share of the total. Wedges
 * are colored by cycling through Palette and can be outlined. Labels, when present, sit inside
 * their wedges in a color chosen to contrast with the wedge, and the bounds methods report squares
 * built from the axis range.
 */
using System.Collections.Generic;
using System.Linq;
using Charting;
using SkiaSharp;
using static Alerts.SvgUtilities;

namespace App.Views
{
    partial class PieSeries : DiagramItem
    {
        List<float> ehw;
        List<string> ehx;
        /// <summary>
        /// Color strings, parsed with SKColor.Parse at draw time.
        /// </summary>
        string[] ehy;
        SKColor ehz;
        float eia;
        byte eib;

        public List<float> Values
        {
            get { return ehw; }
            set { ehw = value; }
        }
        public List<string> Labels
        {
            get { return ehx; }
            set { ehx = value; }
        }
        public string[] Palette
        {
            get { return ehy; }
            set { ehy = value; }
        }
        public SKColor StrokeColor
        {
            get { return ehz; }
            set { ehz = value; }
        }
        public float StrokeWidth
        {
            get { return eia; }
            set { eia = value; }
        }
        /// <summary>
        /// Fill alpha on a 0-255 scale. The default of 255 draws opaque slices.
        /// </summary>
        public byte Alpha
        {
            get { return eib; }
            set { eib = value; }
        }
        /// <summary>
        /// Defaults: empty values and labels, the LabelSet8 palette, a black outline 2 wide and
        /// opaque fill.
        /// </summary>
        public PieSeries()
        {
            ehw = new List<float>();
            ehx = new List<string>();
            ehy = PaletteColors.LabelSet8;
            ehz = SKColors.Black;
            eia = 2.0f;
            eib = 255;
        }
        /// <summary>
        /// The given lists are stored as they are, so later changes by the caller show up in the
        /// next draw.
        /// </summary>
        public PieSeries(List<float> a, List<string> b)
        {
            ehw = new List<float>();
            ehx = new List<string>();
            ehy = PaletteColors.LabelSet8;
            ehz = SKColors.Black;
            eia = 2.0f;
            eib = 255;
            Values = a;
            Labels = b;
        }
        /// <summary>
        /// Returns null to turn outlines off when the stroke color is SKColor.Empty or the width is
        /// not positive; otherwise it sets color and width on the shared outlinePaint and returns
        /// it.
        /// </summary>
        SKPaint GetStrokePaint()
        {
            if (StrokeColor.Equals(SKColor.Empty) ||
                StrokeWidth <= 0)
            {
                return null;
            }
            var paint = outlinePaint;
            paint.Color = StrokeColor;
            paint.StrokeWidth = StrokeWidth;
            return paint;
        }

        protected override void Draw(SKCanvas ae, DiagramViewport bf, GridAxis bg, AxisRenderer bh)
        {
            if (Values.Count == 0)
            {
                return;
            }
            var paint1 = fillPaint;
            var paint2 = GetStrokePaint();

            var arcCount = Values.Count;
            var sum = Values.Sum();
            var cx = bf.Bounds.MidX;
            var cy = bf.Bounds.MidY;
            var startAngle = 0f;
            // The pie is a centered square with the viewport's shorter side, so it stays round.
            var size = System.Math.Min(bf.Bounds.Width, bf.Bounds.Height);
            var area = new SKRect(cx - size / 2, cy - size / 2, cx + size / 2, cy + size / 2);

            var paint = bf.GetLabelPaint();
            var cl = paint.Color;
            for (int i = 0; i < arcCount; i++)
            {
                // Angles are in degrees: values 1, 2, 1 sum to 4 and give sweeps of 90, 180 and 90
                // starting at 0, 90 and 270.
                float sweepAngle = 360 * Values[i] / sum;
                // Colors wrap by index, so with n palette entries wedge n reuses the first color.
                var baseColor = SKColor.Parse(Palette[i % Palette.Length]);
                paint1.Color = baseColor.WithAlpha(Alpha);
                ae.DrawArc(area, startAngle, sweepAngle, true, paint1);
                if (paint2 != null)
                {
                    ae.DrawArc(area, startAngle, sweepAngle, true, paint2);
                }

                // Labels also wrap by index. Each is centered on its wedge's middle angle at size
                // / 4, halfway from the center to the rim, and adding half the text height lowers
                // the baseline so the text centers vertically; size 400 and a 0..90 wedge put it
                // 100 px out at 45 degrees.
                if (Labels.Count > 0)
                {
                    var s = Labels[i % Labels.Count];
                    var ang = (startAngle + sweepAngle / 2) / 180 * System.Math.PI;
                    var sz = MeasureText(s, paint);
                    var r = size / 4;
                    var x = cx + r * (float)System.Math.Cos(ang) - sz.Width / 2;
                    var y = cy + r * (float)System.Math.Sin(ang) + sz.Height / 2;
                    paint.Color = GetContrastingTextColor(baseColor);
                    ae.DrawText(s, x,y, paint);
                }
                startAngle += sweepAngle;
            }
            // Restores the label paint color that each wedge changed.
            paint.Color = cl;
        }

        /// <summary>
        /// This overload draws nothing.
        /// </summary>
        public override void Draw(SKCanvas Ae, SKRect a)
        {

        }

        /// <summary>
        /// Both coordinates use range.Max; GetMinPoint likewise uses range.Min for both.
        /// </summary>
        public override SKPoint GetMaxPoint(AxisRange range)
        {
            var a = range.Max;
            return new SKPoint(a, a);
        }

        public override SKPoint GetMinPoint(AxisRange range)
        {
            var a = range.Min;
            return new SKPoint(a, a);
        }

        /// <summary>
        /// A square from range.Min to range.Max on both axes.
        /// </summary>
        public override SKRect GetBounds9(AxisRange range)
        {
            var a = range.Min;
            var b = range.Max;
            return new SKRect(a, a, b, b);
        }
    }
}
