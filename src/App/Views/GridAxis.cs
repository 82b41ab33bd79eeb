/*
 * Draws the horizontal axis of a cartesian plot: vertical minor and major grid lines, tick marks
 * at the top and bottom borders, numeric tick labels, the origin label and the unit title. SetData
 * takes an AxisRange and fixes the pixel spacing of major ticks and the origin's x position,
 * GetData rebuilds a range from the current viewport, and GetPosition maps a pixel x back to an
 * axis value. The drawing loops step outward from the origin in both directions at once and stop
 * when both sides leave the plot area, capped at 10000 steps. IsEnabled on the viewport chooses
 * between labels pinned to the bottom border and labels that follow the origin.
 */
using Alerts;
using Charting;
using Support;
using SkiaSharp;
using System;
using System.Linq;

namespace App.Views
{
    internal class GridAxis : AxisBase
    {
        public GridAxis(DiagramViewport cartesian) : base(cartesian)
        {
        }

        protected override void DrawAxis(SKCanvas canvas)
        {
            DiagramViewport cart = this.plotArea;
            SKPoint origin = cart.Origin;
            SKRect area = cart.Bounds;
            SKPoint start = new SKPoint(area.Left, origin.Y);
            SKPoint end = new SKPoint(area.Right, origin.Y);
            SKPaint axisPaint = this.GetAxisPaint();
            // Minor lines are drawn with GetMinorGridPaint before the major ones, which use
            // GetGridPaint, so major lines are painted over them.
            SKPaint gridPen = this.GetMinorGridPaint();
            SKPaint subGridPen = this.GetGridPaint();

            bool cond = true;
            int count = 0;

            //绘制子网格
            if (this.showAxisLine && this.tickCount > 1)
            {
                float interval = this.GetTickSpacing();
                cond = true; count = 0;
                while (cond && count < 10000)
                {
                    count++;
                    // Every tickCount-th minor step falls on a major tick, which the next loop
                    // draws, so it is skipped here; with tickCount 5, steps 5, 10, 15… are left
                    // out.
                    if (count % this.tickCount == 0) { continue; }

                    float x = count * interval;
                    //±距离
                    SKPoint end1 = new SKPoint(origin.X + x, area.Top);
                    SKPoint end2 = new SKPoint(origin.X + x, area.Bottom);
                    SKPoint start1 = new SKPoint(origin.X - x, area.Top);
                    SKPoint start2 = new SKPoint(origin.X - x, area.Bottom);
                    // Each step draws the mirrored pair at origin ± x, and each line is drawn only
                    // if its top end lies inside the plot area.
                    if (area.Contains(end1))
                    {
                        //正
                        canvas.DrawLine(end1, end2, gridPen);
                    }
                    if (area.Contains(start1))
                    {
                        //负
                        canvas.DrawLine(start1, start2, gridPen);
                    }

                    //只要有一端处于绘图区域就继续绘制
                    cond = end1.X <= area.Right || start1.X >= area.Left;
                }
            }

            //绘制主刻度和网格 →↑
            count = -1;
            cond = true;
            while (cond && count < 10000)
            {
                count++;
                // Step 0 is the line through the origin, and this loop leaves it out when
                // IsEnabled is false.
                if (count == 0 && !cart.IsEnabled) { continue; }
                float x = count * this.plotLength;
                //±距离
                SKPoint end1 = new SKPoint(origin.X + x, area.Top);
                SKPoint end2 = new SKPoint(origin.X + x, area.Bottom);
                SKPoint start1 = new SKPoint(origin.X - x, area.Top);
                SKPoint start2 = new SKPoint(origin.X - x, area.Bottom);

                if (area.Contains(end1))
                {
                    //正
                    if (this.ShowGridLines)
                    {
                        canvas.DrawLine(end1, end2, subGridPen);
                    }
                    // Tick marks are short segments of TickLength, drawn down from the top border
                    // and up from the bottom border, whether or not grid lines are shown.
                    canvas.DrawLine(end1.X, end1.Y, end1.X, end1.Y + this.TickLength, subGridPen);
                    canvas.DrawLine(end1.X, end2.Y, end1.X, end2.Y - this.TickLength, subGridPen);
                }
                // The negative side and the stop test only begin at step 1, so the origin line is
                // drawn just once.
                if (count != 0)
                {
                    if (area.Contains(start1))
                    {
                        //负
                        if (this.ShowGridLines)
                        {
                            canvas.DrawLine(start1, start2, subGridPen);
                        }
                        canvas.DrawLine(start1.X, start1.Y, start1.X, start1.Y + this.TickLength, subGridPen);
                        canvas.DrawLine(start1.X, start2.Y, start1.X, start2.Y - this.TickLength, subGridPen);
                    }
                    //只要有一端处于绘图区域就继续绘制
                    cond = end1.X <= area.Right || start1.X >= area.Left;
                }
            }

            //X轴不在下边框的情况下，绘制为实线
            if (!cart.IsEnabled && area.Contains(start))
            {
                // The axis is a horizontal stroke across the full width at Origin.Y, drawn last
                // over the grid, and only when that height lies inside the area.
                canvas.DrawLine(start, end, axisPaint);
            }
        }
        protected override void DrawLabels(SKCanvas canvas)
        {
            DiagramViewport cart = this.plotArea;
            SKPoint origin = cart.Origin;
            SKRect area = cart.Bounds;
            // This is the plot area grown by 1 px on each side, so labels that sit exactly on the
            // border still pass the Contains tests.
            SKRect area2 = new SKRect(area.Left - 1, area.Top - 1, area.Width + 1 + area.Left, area.Height + 1 + area.Top);
            SKPoint xStart = new SKPoint(area.Left, origin.Y);
            // When IsEnabled is true, labels hang from the bottom border; otherwise they follow
            // the axis at Origin.Y.
            if (cart.IsEnabled)
            {
                xStart = new SKPoint(area.Left, area.Bottom);
            }

            SKPaint paint = this.GetLabelPaint();
            SKPoint temp = xStart;

            bool cond = true;
            // Labels start at step 1 because the origin label is drawn separately below.
            for (int i = 1; cond && i <= 10000; i++)
            {
                float x = i * this.plotLength;
                SKPoint pt1 = new SKPoint(origin.X + x, area.Top);
                SKPoint pt2 = new SKPoint(origin.X - x, area.Top);

                //正
                if (area2.Contains(pt1))
                {
                    string str = this.GetLabel(i);
                    SKSize size = SvgUtilities.MeasureText(str, paint);
                    // Text is centred on its tick, and its baseline sits below the axis by the
                    // stroke width, the text height and 4 px.
                    SKPoint dp = new SKPoint(pt1.X - size.Width / 2, xStart.Y + this.axisStrokeWidth + size.Height + 4);
                    // When labels follow the origin, they are clamped between area.Top - 4 and
                    // area.Bottom + height + 4. With Bottom at 300, a 12 px label and the origin
                    // at 500, the baseline moves to 316.
                    if (!cart.IsEnabled) { dp = new SKPoint(dp.X, Math.Min(dp.Y, area.Bottom + size.Height + 4)); dp = new SKPoint(dp.X, Math.Max(dp.Y, area.Top - 4)); }
                    // temp keeps the position of the last label drawn, which is used below to
                    // place the unit.
                    temp = dp;
                    canvas.DrawText(str, dp, paint);
                }

                //负
                if (area2.Contains(pt2))
                {
                    string str = this.GetLabel(-i);
                    SKSize size = SvgUtilities.MeasureText(str, paint);
                    SKPoint dp = new SKPoint(pt2.X - size.Width / 2, xStart.Y + this.axisStrokeWidth + size.Height + 4);
                    if (!cart.IsEnabled) { dp = new SKPoint(dp.X, Math.Min(dp.Y, area.Bottom + size.Height + 4)); dp = new SKPoint(dp.X, Math.Max(dp.Y, area.Top - 4)); }
                    temp = dp;
                    canvas.DrawText(str, dp, paint);
                }
                //只要有一端在绘图区域就继续绘制
                cond = pt1.X <= area.Right || pt2.X >= area.Left;
            }

            //绘制原点标签
            string s = StringTable.GetString51();
            SKSize size2 = SvgUtilities.MeasureText(s, paint);
            // The origin label goes to the left of the origin, clear of the axis stroke, and below
            // the axis.
            SKPoint location = new SKPoint(origin.X - size2.Width - this.axisStrokeWidth - 2, origin.Y + this.axisStrokeWidth + size2.Height + 4);

            if (area2.Contains(new SKPoint(location.X, area.Top)))
            {
                if (!cart.IsEnabled)
                {
                    location = new SKPoint(location.X, Math.Min(location.Y, area.Bottom + size2.Height + 4));
                    location = new SKPoint(location.X, Math.Max(location.Y, area.Top - 4));
                    canvas.DrawText(s, location, paint);
                }
                else
                {
                    // With labels on the bottom border, the origin label is centred under the
                    // origin. It is drawn only when that point at the bottom lies within the grown
                    // area.
                    location = new SKPoint(origin.X - size2.Width / 2, xStart.Y + this.axisStrokeWidth + size2.Height + 4);
                    if (area2.Contains(origin.X, area.Bottom - this.axisStrokeWidth))
                    {
                        canvas.DrawText(s, location, paint);
                    }
                }
            }

            //绘制单位
            if (!String.IsNullOrEmpty(this.unit))
            {
                SKPaint paint2 = this.GetTitlePaint();
                SKSize size3 = SvgUtilities.MeasureText(this.unit, paint2);
                // By default the unit is right-aligned 16 px from the right border, one line below
                // the last tick label.
                SKPoint location2 = new SKPoint(area.Right - size3.Width - 16, temp.Y + size3.Height + 4);
                if (cart.IsEnabled)
                {
                    // With labels on the bottom border, the unit text starts at the horizontal
                    // centre, 24 px plus one label height below the border.
                    location2 = new SKPoint(cart.Bounds.Left + cart.Bounds.Width / 2, xStart.Y + size2.Height + 24);
                }
                else
                {
                    // A unit that would fall below the plot area is moved up to just under the
                    // higher of the axis and the last label. One that would rise above the top is
                    // pushed down to sit inside the area.
                    if (location2.Y > area.Bottom)
                    {
                        float ny = Math.Min(xStart.Y, temp.Y) + size2.Height + 8;
                        location2 = new SKPoint(location2.X, ny);
                    }
                    else if (location2.Y - size3.Height < area.Top)
                    {
                        location2 = new SKPoint(location2.X, area.Top + size3.Height + 4);
                    }
                }
                canvas.DrawText(this.unit, location2, paint2);
            }
        }

        /// <summary>
        /// 将绘图坐标转换为坐标轴数值
        /// </summary>
        /// <param name="x"></param>
        /// <returns></returns>
        public override float GetPosition(float x)
        {
            DiagramViewport cart = this.plotArea;
            // This is the inverse of the origin placement in SetData: pixel x minus Origin.X,
            // divided by GetIntervalLength.
            return (x - cart.Origin.X) / this.GetIntervalLength();
        }

        /// <summary>
        /// 解析图
        /// </summary>
        public override void SetData(AxisRange val)
        {
            this.unit = val.Label;
            // plotLength is the pixel distance between major ticks: the area width divided by the
            // range's tick count, with a floor of 1 so the drawing loops always advance.
            this.plotLength = Math.Max(1, this.plotArea.Bounds.Width / val.ExactTickCount());
            this.tickInterval = val.Step;

            float oldLeft = this.plotArea.Bounds.Left;
            // The origin is moved so that val.Min lands on the left border; with Left 50, Min -2
            // and an interval length of 40, Origin.X becomes 130.
            float newLeft = oldLeft - this.GetIntervalLength() * val.Min;
            this.plotArea.Origin = new SKPoint(newLeft, this.plotArea.Origin.Y);
        }
        public override AxisRange GetData()
        {

            // Label, Step, Min and Max are all overwritten below from the current viewport.
            AxisRange val = new AxisRange(StringTable.GetString11(), -2, 8, 1);
            val.Label = this.unit;
            val.Step = (float)Math.Round(this.tickInterval, 5);
            // This is the reverse of SetData: the value at the left border becomes Min, and Max
            // adds the visible width measured in tick intervals.
            float start = (this.plotArea.Bounds.Left - this.plotArea.Origin.X) / this.GetIntervalLength();
            val.Min = (float)Math.Round(start, 4, MidpointRounding.AwayFromZero);
            // With width 400, plotLength 40, tickInterval 1 and start -2, end is 10 × 1 - 2 = 8;
            // both ends are rounded to four decimals.
            float end = this.plotArea.Bounds.Width / this.plotLength * this.tickInterval + start;
            end = (float)Math.Round(end, 4, MidpointRounding.AwayFromZero);
            val.Max = end;
            return val;
        }

        public override float GetExtent()
        {
            string s = StringTable.GetString51();
            SKSize siz = SvgUtilities.MeasureText(s, this.plotArea.GetTitlePaint());
            SKSize siz2 = SvgUtilities.MeasureText(s, this.plotArea.GetLabelPaint());
            // Height reserved for the axis: one title-paint line plus 16 px and one label-paint
            // line plus 2 px, both measured on the origin label text.
            return siz.Height + 16 + siz2.Height + 2;
        }
    }
}
