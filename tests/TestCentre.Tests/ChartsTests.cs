using System.Collections.Generic;
using System.Linq;
using App.Services;
using App.Views;
using Charting;
using SkiaSharp;
using Xunit;

namespace TestCentre.Tests
{
    public class ChartsTests
    {
        [Fact]
        public void PlotterAxisRangeRoundTripsThroughTheAxes()
        {
            var plotter = new GraphPlotter();
            plotter.SetXRange(0f, 37f);
            plotter.SetYRange(-10f, 30f, 4f);
            AxisRange x = plotter.Model().XAxis.GetData();
            AxisRange y = plotter.Model().YAxis.GetData();
            Assert.Equal(new[] { 0f, 37f, 4f }, new[] { x.Min, x.Max, x.Step });
            Assert.Equal(new[] { -10f, 30f, 10f }, new[] { y.Min, y.Max, y.Step });
            // The screen positions map back to axis values: the left edge shows Min, the bottom edge Min.
            var bounds = plotter.Model().Viewport.Bounds;
            Assert.Equal(0f, plotter.Model().XAxis.GetPosition(bounds.Left), 3);
            Assert.Equal(-10f, plotter.Model().YAxis.GetPosition(bounds.Bottom), 3);
        }

        [Fact]
        public void NiceRangePicksTidyStepAndTicks()
        {
            AxisRange r = AxisRange.CreateNiceRange(0f, 37f, 10f);
            Assert.Equal(new[] { -4f, 40f, 4f }, new[] { r.Min, r.Max, r.Step });
            Assert.Equal(11, r.TickCount());
            // A low positive range is lowered to start at zero.
            AxisRange low = AxisRange.CreateNiceRange(15f, 60f, 10f);
            Assert.Equal(new[] { 0f, 65f, 5f }, new[] { low.Min, low.Max, low.Step });
        }

        [Fact]
        public void BarChartSetsAxesFromBarBoundsAndDrawsBarsWhereTheDataIs()
        {
            var plotter = new GraphPlotter();
            plotter.AddBarSeries(new List<int> { 3, 5, 7 }, new List<string> { "a", "b", "c" });
            var bars = (BarSeries)plotter.Model().Items.Single();
            SKRect b = bars.GetBounds9(plotter.Model().XAxis.GetData());
            Assert.Equal(new[] { 0.6, 0, 3.4, 7 }, new double[] { b.Left, b.Top, b.Right, b.Bottom }.Select(v => System.Math.Round(v, 4)));
            Assert.Equal("b", plotter.Model().XAxis.CustomLabels[2f]);
            Assert.Equal(8.4f, plotter.Model().YAxis.GetData().Max, 3);

            SKBitmap bmp = plotter.RenderBitmap(400, 400);
            DiagramViewport vp = plotter.Model().Viewport;
            SKPoint Screen(float x, float y) => new SKPoint(x * vp.Scale.X + vp.Origin.X, vp.Origin.Y - y * vp.Scale.Y);
            SKPoint inBar = Screen(2f, 2.5f), aboveBar = Screen(2f, 6f);
            Assert.Equal(bars.FillColor, bmp.GetPixel((int)inBar.X, (int)inBar.Y));
            Assert.NotEqual(bars.FillColor, bmp.GetPixel((int)aboveBar.X, (int)aboveBar.Y));
        }

        [Fact]
        public void HistogramPutsTheMaximumInTheLastBin()
        {
            var plotter = new GraphPlotter();
            plotter.AddHistogram(new List<double> { 0, 1, 2, 3, 10 }, 5);
            var histogram = (HistogramSeries)plotter.Model().Items.Single();
            Assert.Equal(new[] { 2, 2, 0, 0, 1 }, histogram.Bins);
            Assert.Equal(2.4f, plotter.Model().YAxis.GetData().Max, 3);
        }

        [Fact]
        public void DescriptiveStatisticsOfASmallSample()
        {
            var stats = new DescriptiveStatistics(new List<double> { 1, 2, 2, 5, 10 });
            Assert.Equal(5, stats.Count());
            Assert.Equal(4, stats.Mean(), 10);
            Assert.Equal(2, stats.Median(), 10);
            Assert.Equal(10.8, stats.Variance(), 10);
            Assert.Equal(13.5, stats.SampleVariance(), 10);
            Assert.Equal(9, stats.Range(), 10);
            Assert.Equal(new[] { 2.0 }, stats.Modes().ToArray());
        }

        [Fact]
        public void QuartilesInterpolateBetweenNeighbours()
        {
            var sample = new double[] { 1, 2, 4, 7 };
            Assert.Equal(1.75, DescriptiveStatistics.Percentile(sample, 0.25), 10);
            Assert.Equal(3, DescriptiveStatistics.Percentile(sample, 0.5), 10);
            Assert.Equal(4.75, DescriptiveStatistics.Percentile(sample, 0.75), 10);
            Assert.Equal(7, DescriptiveStatistics.Percentile(sample, 1), 10);
        }
    }
}
