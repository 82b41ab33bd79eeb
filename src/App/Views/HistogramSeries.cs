/*
 * Counts a sequence of numbers into equal-width bins between its minimum and maximum and draws one
 * bar per bin on a DiagramViewport. ComputeBins fills MinValue, MaxValue, BinWidth and Bins. Draw
 * maps these to screen rectangles, and the extent methods report them in data units: X from
 * MinValue to MaxValue, Y from bin counts times HeightScale. The fillPaint and outlinePaint
 * instances are reused and recoloured on each draw, and an empty Bins array makes both Draw
 * methods return without drawing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SkiaSharp;
using Charting;

namespace App.Views
{
    internal partial class HistogramSeries : DiagramItem
    {
        private int binCount;
        private float binWidth;
        private int[] bins;
        private List<string> labels;
        private float minValue;
        private float maxValue;
        private float heightScale;
        private SKColor barColor;
        private SKColor outlineColor;
        private float outlineWidth;

        public int BinCount
        {
            get { return binCount; }
            set { binCount = value; }
        }

        public float BinWidth
        {
            get { return binWidth; }
            set { binWidth = value; }
        }

        public int[] Bins
        {
            get { return bins; }
            set { bins = value; }
        }

        public List<string> Labels
        {
            get { return labels; }
            set { labels = value; }
        }

        public float MinValue
        {
            get { return minValue; }
            set { minValue = value; }
        }

        public float MaxValue
        {
            get { return maxValue; }
            set { maxValue = value; }
        }

        public float HeightScale
        {
            get { return heightScale; }
            set { heightScale = value; }
        }

        public SKColor BarColor
        {
            get { return barColor; }
            set { barColor = value; }
        }

        public SKColor OutlineColor
        {
            get { return outlineColor; }
            set { outlineColor = value; }
        }

        public float OutlineWidth
        {
            get { return outlineWidth; }
            set { outlineWidth = value; }
        }

        /// <summary>
        /// The defaults give ten bins of width 1 but no counts, so nothing draws until bins are
        /// computed or assigned.
        /// </summary>
        public HistogramSeries()
        {
            binCount = 10;
            binWidth = 1f;
            bins = new int[0];
            labels = new List<string>();
            maxValue = 1f;
            heightScale = 1f;
            barColor = SKColors.GreenYellow;
            outlineColor = SKColors.Black;
            outlineWidth = 1f;
        }

        public HistogramSeries(IEnumerable<double> values, int count)
        {
            binCount = 10;
            binWidth = 1f;
            bins = new int[0];
            labels = new List<string>();
            maxValue = 1f;
            heightScale = 1f;
            barColor = SKColors.GreenYellow;
            outlineColor = SKColors.Black;
            outlineWidth = 1f;
            ComputeBins(values, count);
        }

        public void ComputeBins(IEnumerable<double> values, int count)
        {
            // Empty input returns before anything changes, keeping the previous bins; the sequence
            // is enumerated up to four times, by Count, Min, Max and the loop.
            if (values.Count() == 0)
            {
                return;
            }
            MinValue = (float)values.Min();
            MaxValue = (float)values.Max();
            BinCount = count;
            // With values from 0 to 10 and count 5, BinWidth is 2.
            BinWidth = (MaxValue - MinValue) / (float)BinCount;
            Bins = new int[BinCount];
            // Labels is emptied here and is not refilled.
            Labels.Clear();
            foreach (double value in values)
            {
                // The index is the offset from MinValue in bin widths, clamped to the valid range:
                // value 10 gives 5, which is clamped to 4, so the maximum falls in the last bin.
                int index = Math.Max(0, Math.Min(BinCount - 1, (int)((value - MinValue) / BinWidth)));
                Bins[index]++;
            }
        }

        private SKPaint GetOutlinePaint()
        {
            // A null result means no outline is drawn, which happens for an empty colour or for a
            // width of zero or less.
            if (OutlineColor.Equals(SKColor.Empty) || OutlineWidth <= 0f)
            {
                return null;
            }
            // The same outlinePaint instance is reconfigured on each call; no new paint is
            // created.
            SKPaint paint = outlinePaint;
            paint.Color = OutlineColor;
            paint.StrokeWidth = OutlineWidth;
            return paint;
        }

        protected override void Draw(SkiaSharp.SKCanvas canvas, DiagramViewport viewport, GridAxis xAxis, AxisRenderer yAxis)
        {
            if (Bins.Length == 0)
            {
                return;
            }

            SKPaint barPaint = fillPaint;
            barPaint.Color = BarColor;
            float barWidth = BinWidth * viewport.Scale.X;
            SKPaint outline = GetOutlinePaint();
            // The loop runs to BinCount while indexing Bins, so BinCount must not exceed
            // Bins.Length when both are set through the properties.
            for (int i = 0; i < BinCount; i++)
            {
                float binStart = MinValue + (float)i * BinWidth;
                float height = (float)Bins[i] * HeightScale;
                // Bars rise from origin.Y: with MinValue 0, BinWidth 2, i 1, Scale (10, 20),
                // origin (50, 400) and a count of 3, the bar spans X 70 to 90 and Y 340 to 400.
                float left = binStart * viewport.Scale.X + viewport.Origin.X;
                float top = viewport.Origin.Y - height * viewport.Scale.Y;
                SKRect rect = new SKRect(left, top, barWidth + left, height * viewport.Scale.Y + top);
                canvas.DrawRect(rect, barPaint);
                if (outline != null)
                {
                    // This overload takes left, top, width and height.
                    canvas.DrawRect(rect.Left, rect.Top, rect.Width, rect.Height, outline);
                }
            }
        }

        /// <summary>
        /// Fills the given bounds with the bar colour and the outline; the bin data matters only in
        /// that empty bins draw nothing.
        /// </summary>
        public override void Draw(SkiaSharp.SKCanvas canvas, SkiaSharp.SKRect bounds)
        {
            if (Bins.Length == 0)
            {
                return;
            }

            SKPaint barPaint = fillPaint;
            barPaint.Color = BarColor;
            SKPaint outline = GetOutlinePaint();
            canvas.DrawRect(bounds, barPaint);
            if (outline != null)
            {
                canvas.DrawRect(bounds.Left, bounds.Top, bounds.Width, bounds.Height, outline);
            }
        }

        public override SKPoint GetMinPoint(AxisRange range)
        {
            if (Bins.Length == 0)
            {
                return new SKPoint(MinValue, 0f);
            }
            // The Y extent starts at zero, where the bars grow from, and covers the smallest bin count.
            float minHeight = Math.Min(0f, Bins.Min() * HeightScale);
            return new SKPoint(MinValue, minHeight);
        }

        public override SKPoint GetMaxPoint(AxisRange range)
        {
            if (Bins.Length == 0)
            {
                return new SKPoint(MaxValue, 0f);
            }
            // The top of the Y extent is the tallest bar.
            float maxHeight = Bins.Max() * HeightScale;
            return new SKPoint(MaxValue, maxHeight);
        }

        /// <summary>
        /// Combines GetMinPoint and GetMaxPoint into one rectangle in data units, with Top holding
        /// the lower Y and Bottom the higher.
        /// </summary>
        public override SKRect GetBounds9(AxisRange range)
        {
            if (Bins.Length == 0)
            {
                return new SKRect(MinValue, 0f, MaxValue, 0f);
            }
            float minHeight = Math.Min(0f, Bins.Min() * HeightScale);
            float maxHeight = Bins.Max() * HeightScale;
            return new SKRect(MinValue, minHeight, MaxValue, maxHeight);
        }
    }
}
