/*
 * Plots a function given as a delegate by sampling it across the current axis range and returning
 * the samples as polyline segments for the base renderer.
 */
using Charting;
using App.Web.Pages;
using SkiaSharp;
using System;
using System.Collections.Generic;
using System.Linq;

namespace App.Views
{
    /// <summary>
    /// 函数级数（实验性功能）
    /// </summary>
    internal class FunctionSeries : SeriesRenderer
    {
        /// <summary>
        /// 函数
        /// </summary>
        public Func<float, float> Function { get; set; }

        /// <summary>
        /// 步长
        /// </summary>
        public float Step { get; set; }

        /// <summary>
        /// 构造函数
        /// </summary>
        public FunctionSeries()
        {
            this.Step = 0.1f;
        }

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="value">函数</param>
        public FunctionSeries(Func<float, float> value)
        {
            this.Step = 0.1f;
            this.Function = value;
        }

        protected override List<List<SKPoint>> BuildSegments(AxisRange coords)
        {
            if(this.Function == null) { return new List<List<SKPoint>>(); }

            float start = coords.Min;
            float end = coords.Max;
            // Sampling starts at Min, advances by Step and takes count + 1 samples, with at least
            // four. Min -2, Max 8 and Step 0.1 give count 100 and x = -2 … 8, while a range
            // shorter than three steps runs past Max.
            int count = (int)Math.Max(3, Math.Ceiling((end - start) / this.Step));
            float interval = this.Step;

            List<List<SKPoint>> ls = new List<List<SKPoint>>();
            ls.Add(new List<SKPoint>());
            for (int i = 0; i <= count; i++)
            {
                float x = i * interval + start;
                float y = 0;
                try
                {
                    y = this.Function(x);
                    if (float.IsInfinity(y) || float.IsNaN(y))
                    {
                        // An infinite or NaN result ends the current segment so the line breaks at
                        // the gap. A new list is opened only when the current one already has
                        // points, so a run of bad samples adds no empty segments.
                        if(ls[ls.Count - 1].Count > 0) { ls.Add(new List<SKPoint>()); }
                        continue;
                    }
                }
                catch
                {
                    // If the function throws, that sample is dropped without starting a new
                    // segment, so the line joins its neighbours across it.
                    continue;
                }
                ls[ls.Count - 1].Add(new SKPoint(x, y));
            }

            return ls;
        }
    }
}
