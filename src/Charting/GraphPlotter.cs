/*
 * Builds a chart on a DiagramPanel and renders it to a square SkiaSharp bitmap. The constructor
 * sets up a 1000 by 800 viewport with both axes spanning -6 to 6 in steps of 2, turns grid lines
 * off and hides the X axis line; later calls replace those axis ranges. Set axis titles first,
 * because SetXRange, SetYRange, AddBarSeries and AddHistogram copy the axis Unit into each new
 * range's label at the time they run. PlotSeries parses string values and dispatches to one of two
 * AddBarSeries overloads, which add either a bar series with numbered ticks or a pie series with
 * axis labels hidden.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using App.Views;
using SkiaSharp;

namespace Charting
{
    internal class GraphPlotter
    {
        private DiagramPanel model = new DiagramPanel();

        public DiagramPanel Model()
        {
            return model;
        }

        public GraphPlotter()
        {
            Initialize();
        }

        private void Initialize()
        {
            Model().Viewport.Bounds = new SKRect(0f, 0f, 1000f, 800f);
            Model().ApplyTheme(true);
            Model().YAxis.SetData(new AxisRange(Support.StringTable.GetString11(), -6f, 6f, 2f));
            Model().XAxis.SetData(new AxisRange(Support.StringTable.GetString11(), -6f, 6f, 2f));
            Model().YAxis.ShowGridLines = false;
            Model().XAxis.ShowGridLines = false;
            Model().XAxis.ShowAxisLine = false;
            Model().Viewport.IsEnabled = true;
        }

        public void SetFontFamily(string fontFamily, int labelSize = 10, int titleSize = 12)
        {
            Model().Viewport.LabelFont = SKTypeface.FromFamilyName(fontFamily, SKFontStyle.Normal);
            Model().Viewport.LabelSize = labelSize;
            Model().Viewport.TitleFont = SKTypeface.FromFamilyName(fontFamily, SKFontStyle.Bold);
            Model().Viewport.TitleSize = titleSize;
        }

        public void SetXRange(float min, float max, float ticks = 10f)
        {
            // A tick count below 1, including zero or a negative value, falls back to 10.
            if (ticks < 1f)
            {
                ticks = 10f;
            }
            AxisRange range = AxisRange.CreateNiceRange(min, max, ticks);
            // The nice range keeps its other settings, but its bounds are forced back to exactly
            // the requested min and max.
            range.Min = min;
            range.Max = max;
            range.Label = Model().XAxis.Unit;
            Model().XAxis.SetData(range);
        }

        public void SetYRange(float min, float max, float ticks = 10f)
        {
            if (ticks < 1f)
            {
                ticks = 10f;
            }
            AxisRange range = AxisRange.CreateNiceRange(min, max, ticks);
            range.Min = min;
            range.Max = max;
            // The label is read from the axis Unit now, so a later SetYTitle does not reach this
            // range.
            range.Label = Model().YAxis.Unit;
            Model().YAxis.SetData(range);
        }

        public void SetXTitle(string title)
        {
            Model().XAxis.Unit = title;
        }

        public void SetYTitle(string title)
        {
            Model().YAxis.Unit = title;
        }

        public void SetTitle(string title)
        {
            Model().Caption = title;
        }

        public void PlotSeries(string kind, List<string> labels, List<string> values)
        {
            // An empty value list adds nothing, and so does a kind matching neither table string.
            // The kind comparison ignores case, and Convert throws on any value that is not a
            // number.
            if (values.Count != 0)
            {
                if (kind.Equals(Support.StringTable.GetString900(), StringComparison.OrdinalIgnoreCase))
                {
                    AddBarSeries(values.Select((string value) => Convert.ToInt32(value)).ToList(), labels);
                }
                else if (kind.Equals(Support.StringTable.GetString901(), StringComparison.OrdinalIgnoreCase))
                {
                    AddBarSeries(values.Select((string value) => Convert.ToSingle(value)).ToList(), labels);
                }
            }
        }

        public void AddBarSeries(List<int> values, List<string> labels)
        {
            if (values.Count != 0)
            {
                BarSeries bars = new BarSeries(values);
                model.Items.Add(bars);
                // Bars sit at positions 1 to Count, so the axis runs from 0 to Count+1: three
                // values give an axis of 0 to 4, with one unit free on each side.
                AxisRange range = new AxisRange(Model().XAxis.Unit, 0f, values.Count + 1, 1f);
                Model().XAxis.SetData(range);
                SKRect bounds = bars.GetBounds9(range);
                // The Y axis gets 20% headroom over the bounds' Bottom: a Bottom of 50 gives a
                // range of 0 to 60.
                SetYRange(0f, bounds.Bottom * 1.2f);
                List<float> list = new List<float>();
                // Ticks follow the label list, not the values: one tick is placed at i+1 for each
                // label, whatever the number of values.
                for (int i = 0; i < labels.Count; i++)
                {
                    list.Add(i + 1);
                }
                model.XAxis.SetTicks(list, labels);
            }
        }

        public void AddBarSeries(List<float> values, List<string> labels)
        {
            if (values.Count != 0)
            {
                // The float overload adds a pie series, not bars, with no stroke and an alpha of
                // 200, and turns off both axes' labels.
                PieSeries pie = new PieSeries(values, labels);
                pie.StrokeWidth = 0f;
                pie.Alpha = 200;
                model.Items.Add(pie);
                Model().XAxis.ShowLabels = false;
                Model().YAxis.ShowLabels = false;
            }
        }

        public void AddHistogram(List<double> values, int binCount = 20)
        {
            if (values.Count != 0)
            {
                HistogramSeries histogram = new HistogramSeries(values, binCount);
                histogram.BarColor = PaletteColors.GetPaletteColor(0);
                model.Items.Add(histogram);
                // The X range spans the smallest to the largest sample, widened by CreateNiceRange
                // with 10 ticks.
                AxisRange range = AxisRange.CreateNiceRange((float)values.Min(), (float)values.Max(), 10f);
                range.Label = Model().XAxis.Unit;
                Model().XAxis.SetData(range);
                int value = histogram.Bins.Max();
                // This count range, built from the largest bin, is replaced by the SetYRange call
                // below, so the final Y axis comes from the histogram's bounds plus 20%.
                AxisRange countRange = AxisRange.CreateNiceRange(0f, value, 8f, avoidminus: false);
                countRange.Label = Model().YAxis.Unit;
                Model().YAxis.SetData(countRange);
                SKRect bounds = histogram.GetBounds9(range);
                SetYRange(0f, bounds.Bottom * 1.2f);
            }
        }

        public SKBitmap RenderBitmap(int width, int height)
        {
            // The smaller side is used for both dimensions, so an 800 by 600 request yields a 600
            // by 600 bitmap.
            int num = Math.Min(width, height);
            SKRect bounds = model.FitContent((float)num, (float)num, 0.8f);
            return model.RenderBitmap(bounds, num, num, 1f);
        }
    }
}
