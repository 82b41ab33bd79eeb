/*
 * Draws a bar chart series on a Skia canvas, where each entry of Values is a bar height and the
 * entry at the same index of Positions is that bar's centre in data units. The constructors fill
 * both lists, and generate positions 1, 2, 3… when only heights are given. The plot Draw turns
 * each bar into a pixel rectangle using the viewport's Origin and Scale, and the legend Draw fills
 * the legend box with the same paints. The min, max and bounds methods report the data extent used
 * to fit the axes. The fill and outline paints are shared fields that are recoloured on every
 * draw.
 */
using Charting;
using App.Web.Pages;
using SkiaSharp;
using Support;
using System;
using System.Collections.Generic;
using System.Linq;

namespace App.Views
{
    /// <summary>
    /// 柱状图，主要用于离散数据
    /// </summary>
    internal class BarSeries : DiagramItem
    {
        /// <summary>
        /// 各个柱子的高度列表
        /// </summary>
        public List<int> Values { get; set; }

        /// <summary>
        /// 各个柱子的坐标起点
        /// </summary>
        public List<float> Positions { get; set; }

        /// <summary>
        /// 柱子的宽度
        /// </summary>
        public float BarWidth { get; set; }

        /// <summary>
        /// 填充颜色
        /// </summary>
        public SKColor FillColor { get; set; }

        /// <summary>
        /// 描边颜色
        /// </summary>
        public SKColor OutlineColor { get; set; }

        /// <summary>
        /// 描边大小
        /// </summary>
        public float OutlineWidth { get; set; }

        /// <summary>
        /// 默认构造方法
        /// </summary>
        public BarSeries()
        {
            this.Values = new List<int>();
            this.Positions = new List<float>();
            this.BarWidth = 0.8f;
            this.FillColor = SKColor.Parse(StringTable.qge());
            this.OutlineColor = SKColors.Black;
            this.OutlineWidth = 1f;
        }

        /// <summary>
        /// 构造方法
        /// </summary>
        /// <param name="values">Y数据</param>
        public BarSeries(List<int> values)
        {
            this.Values = new List<int>();
            this.Positions = new List<float>();
            this.BarWidth = 0.8f;
            this.FillColor = SKColor.Parse(StringTable.qge());
            this.OutlineColor = SKColors.Black;
            this.OutlineWidth = 1f;
            this.Values.AddRange(values);

            // One position is generated per value, starting at 1, so values [4, 7, 2] get centres
            // 1, 2 and 3.
            int count = this.Values.Count;
            for (int i = 0; i < count; i++)
            {
                this.Positions.Add(i + 1f);
            }
        }

        /// <summary>
        /// 构造方法
        /// </summary>
        /// <param name="values">Y数据</param>
        /// <param name="xs">X数据</param>
        public BarSeries(List<int> values, List<float> xs)
        {
            this.Values = new List<int>();
            this.Positions = new List<float>();
            this.BarWidth = 0.8f;
            this.FillColor = SKColor.Parse(StringTable.qge());
            this.OutlineColor = SKColors.Black;
            this.OutlineWidth = 1f;
            this.Values.AddRange(values);
            this.Positions.AddRange(xs);
        }

        /// <summary>
        /// Returns null when the outline colour is SKColor.Empty or the width is zero or negative,
        /// and callers then skip the stroke pass. Otherwise it updates the shared outlinePaint in
        /// place, so its colour and width follow the current properties.
        /// </summary>
        private SKPaint GetOutlinePaint()
        {
            if(this.OutlineColor.Equals(SKColor.Empty) || this.OutlineWidth <= 0)
            {
                return null;
            }
            SKPaint paint = this.outlinePaint;
            paint.Color = this.OutlineColor;
            paint.StrokeWidth = this.OutlineWidth;
            return paint;
        }
        protected override void Draw(SKCanvas canvas, DiagramViewport cartesian, GridAxis drawingInfo, AxisRenderer layout)
        {
            if(this.Values.Count == 0)
            {
                return;
            }

            SKPaint paint = this.fillPaint;
            paint.Color = this.FillColor;
            // Bar width is converted from data units to pixels; with BarWidth 0.8 and Scale.X 50,
            // each bar is 40 px wide.
            float w = this.BarWidth * cartesian.Scale.X;
            SKPaint paint2 = this.GetOutlinePaint();

            int count = this.Values.Count;
            for(int i = 0; i < count; i++)
            {
                // Positions hold bar centres, so the left edge is shifted back by half a bar
                // width; a bar at 2 with width 0.8 starts at 1.6.
                float x = this.Positions[i] - this.BarWidth / 2f;
                float h = this.Values[i];

                float lx = x * cartesian.Scale.X + cartesian.Origin.X;
                // Bars grow upward from the baseline at Origin.Y, and a negative value puts the
                // rectangle's top below that baseline.
                float ty = cartesian.Origin.Y - h * cartesian.Scale.Y;
                SKRect rect = new SKRect(lx, ty, w + lx, cartesian.Origin.Y);
                canvas.DrawRect(rect, paint);
                // The outline is stroked after the fill so that it stays visible on top of it.
                if(paint2 != null) { canvas.DrawRect(rect, paint2); }
            }
        }
        public override void Draw(SKCanvas canvas, SKRect legendArea)
        {
            if(this.Values.Count == 0)
            {
                return;
            }

            SKPaint paint = this.fillPaint;
            paint.Color = this.FillColor;
            SKPaint paint2 = this.GetOutlinePaint();
            // In the legend, the whole legend rectangle serves as one swatch.
            canvas.DrawRect(legendArea, paint);
            if(paint2 != null) { canvas.DrawRect(legendArea, paint2); }
        }
        public override SKPoint GetMaxPoint(AxisRange info)
        {
            // With no data, the point (0, 0) is returned; GetMinPoint does the same.
            if(this.Values.Count == 0 || this.Positions.Count == 0)
            {
                return new SKPoint();
            }
            float x = this.Positions.Max();
            float y = this.Values.Max();
            return new SKPoint(x, y);
        }
        public override SKPoint GetMinPoint(AxisRange info)
        {
            if(this.Values.Count == 0 || this.Positions.Count == 0)
            {
                return new SKPoint();
            }
            float x = this.Positions.Min();
            float y = this.Values.Min();
            return new SKPoint(x, y);
        }
        public override SKRect GetBounds9(AxisRange info)
        {
            if(this.Values.Count == 0 || this.Positions.Count == 0)
            {
                return new SKRect();
            }
            // Bounds add half a bar on each side and always include zero vertically, which keeps
            // the bars' baseline in view. Positions 1 to 3, width 0.8 and values 2, 5, -1 give x
            // from 0.6 to 3.4 and y from -1 to 5. The rectangle's third and fourth values are its
            // right and bottom edges.
            float x = this.Positions.Min() - this.BarWidth / 2f;
            float ymin = this.Values.Min();
            float w = this.Positions.Max() + this.BarWidth / 2f;
            float ymax = this.Values.Max();
            float y = Math.Min(0, ymin);
            float h = Math.Max(0, ymax);
            return new SKRect(x, y, w, h);
        }


    }
}
