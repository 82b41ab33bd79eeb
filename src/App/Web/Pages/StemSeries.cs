/*
 * Draws a stem (lollipop) series: for each data point, a vertical line runs from the baseline at
 * the viewport's Origin.Y up to the point, with an optional round marker on top. Every constructor
 * hands its data to PointSeries. The plot Draw gets its points from BuildSegments, using the range
 * the x axis reports from GetData, and the legend Draw shows a single stem inside the legend box.
 */
using System.Collections.Generic;
using Charting;
using App.Views;
using SkiaSharp;

namespace App.Web.Pages
{
    /// <summary>
    /// 棒棒糖图，用来表示离散数据，是柱状图的变体
    /// </summary>
    internal class StemSeries : PointSeries
    {
        /// <summary>
        /// 棒棒糖图，用来表示离散数据，是柱状图的变体
        /// </summary>
        public StemSeries() : base() { }

        /// <summary>
        /// 棒棒糖图，用来表示离散数据，是柱状图的变体
        /// </summary>
        public StemSeries(List<SKPoint> pts) : base(pts) { }

        /// <summary>
        /// 棒棒糖图，用来表示离散数据，是柱状图的变体
        /// </summary>
        public StemSeries(IEnumerable<float> xs, IEnumerable<float> ys) : base(xs, ys) { }

        /// <summary>
        /// 棒棒糖图，用来表示离散数据，是柱状图的变体
        /// </summary>
        public StemSeries(IEnumerable<double> xs, IEnumerable<double> ys) : base(xs, ys) { }

        /// <summary>
        /// 棒棒糖图，用来表示离散数据，是柱状图的变体
        /// </summary>
        public StemSeries(IEnumerable<float> ys) : base(ys) { }

        /// <summary>
        /// 棒棒糖图，用来表示离散数据，是柱状图的变体
        /// </summary>
        public StemSeries(Dictionary<double, int> dict) : base(dict) { }

        protected override void Draw(SKCanvas canvas, DiagramViewport cartesian, GridAxis drawingInfo, AxisRenderer layout)
        {
            SKPaint linePaint = this.fillPaint;
            SKPaint ptsPaint = this.hoverPaint;
            SKPaint paint = this.GetPaint();

            // Points come from the segment builder, fed the axis's current range; segment breaks
            // make no difference here because each point gets its own stem.
            List<List<SKPoint>> list = this.BuildSegments(drawingInfo.GetData());

            foreach(List<SKPoint> child in list)
            {
                foreach(SKPoint pt in child)
                {
                    float x0 = pt.X;
                    float y = pt.Y;

                    float dx = x0 * cartesian.Scale.X + cartesian.Origin.X;
                    float ty = cartesian.Origin.Y - y * cartesian.Scale.Y;
                    float by = cartesian.Origin.Y;

                    // The stem runs from the baseline to the point, and the data-to-pixel
                    // conversion is the same as in BarSeries, with y flipped.
                    canvas.DrawLine(dx, by, dx, ty, paint);
                    if (this.showPoints)
                    {
                        // The marker is two circles: first the wider one in hoverPaint with
                        // diameter pointSize + borderWidth, then the inner one in fillPaint with
                        // diameter pointSize, leaving a ring half a borderWidth thick. pointSize 8
                        // and borderWidth 2 give radii 5 and 4.
                        canvas.DrawCircle(dx, ty, (this.pointSize + this.borderWidth) / 2, ptsPaint);
                        canvas.DrawCircle(dx, ty, this.pointSize / 2, linePaint);
                    }
                }
            }
        }

        public override void Draw(SKCanvas canvas, SKRect area)
        {
            SKPaint linePaint = this.fillPaint;
            SKPaint ptsPaint = this.hoverPaint;
            SKPaint paint = this.GetPaint();

            float x = area.Left + area.Width / 2;
            float y = area.Top + area.Height / 2;
            // In the legend, the stem spans from half a point size below the top down to the
            // bottom, and the marker sits at the centre of the box.
            SKPoint top = new SKPoint(x, area.Top + this.pointSize / 2);
            SKPoint bottom = new SKPoint(x, area.Bottom);

            canvas.DrawLine(top, bottom, paint);
            if (this.showPoints)
            {
                canvas.DrawCircle(x, y, (this.pointSize + this.borderWidth) / 2, ptsPaint);
                canvas.DrawCircle(x, y, this.pointSize / 2, linePaint);
            }
        }
    }
}
