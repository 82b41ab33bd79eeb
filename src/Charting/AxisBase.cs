/*
 * Holds the styling and label state shared by chart axes and leaves geometry to subclasses, which
 * implement drawing, value-to-position mapping and range storage. The constructor builds one
 * SKPaint per role from the field values. The stroke-width and color setters push new values into
 * those paints at once, and the Get*Paint helpers copy the fields in again before handing a paint
 * out. RenderAxis and RenderLabels only forward to the abstract draw methods. Tick labels live in
 * CustomLabels, a map from tick value to text that SetTicks rebuilds, with numeric text coming
 * from FormatLabel.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Support;

using SkiaSharp;

namespace Charting {
    /// <summary>
    /// 坐标系抽象基类.
    /// </summary>
    internal abstract class AxisBase {
        public const int MaxLabels = 16;
        /// <summary>
        /// The viewport passed to the constructor; the label and title paints read their font, size
        /// and text color from it.
        /// </summary>
        protected DiagramViewport plotArea;

        protected const int MaxSamples = 10000;
        protected const int LabelDecimals = 4;

        protected float axisStrokeWidth = 1.5f;
        private float tickLength = 6f;
        protected float gridStrokeWidth = 0.4f;
        protected float minorStrokeWidth = 0.2f;
        protected SKColor axisColor = SKColors.White;
        protected SKColor gridColor = SKColor.Parse(StringTable.oej());
        protected SKColor minorGridColor = SKColor.Parse(StringTable.oek());
        protected float plotLength = 100f;
        protected int tickCount = 5;
        protected bool showAxisLine = true;
        private bool showGridLines = true;
        private bool showLabels = true;
        protected float tickInterval = 10f;
        protected string unit = StringTable.GetString11();
        protected SKPaint axisPaint;
        protected SKPaint gridPaint;
        protected SKPaint minorGridPaint;
        protected SKPaint labelPaint;
        protected SKPaint titlePaint;
        private Dictionary<float, string> customLabels = new Dictionary<float, string>();
        private string defaultLabel = StringTable.oel();

        protected abstract void DrawAxis(SKCanvas canvas);
        protected abstract void DrawLabels(SKCanvas canvas);
        public abstract float GetPosition(float value);
        public abstract void SetData(AxisRange range);
        public abstract AxisRange GetData();
        public abstract float GetExtent();

        public float TickLength {
            get => tickLength;
            set => tickLength = value;
        }

        public float AxisStrokeWidth {
            get => axisStrokeWidth;
            set {
                axisStrokeWidth = value;
                axisPaint.StrokeWidth = value;
            }
        }

        public float GridStrokeWidth {
            get => gridStrokeWidth;
            set {
                gridStrokeWidth = value;
                gridPaint.StrokeWidth = value;
            }
        }

        public float MinorStrokeWidth {
            get => minorStrokeWidth;
            set {
                minorStrokeWidth = value;
                minorGridPaint.StrokeWidth = value;
            }
        }

        public SKColor AxisColor {
            get => axisColor;
            set {
                axisColor = value;
                axisPaint.Color = value;
            }
        }

        public SKColor GridColor {
            get => gridColor;
            set {
                gridColor = value;
                gridPaint.Color = value;
            }
        }

        public SKColor MinorGridColor {
            get => minorGridColor;
            set {
                minorGridColor = value;
                minorGridPaint.Color = value;
            }
        }

        public float PlotLength {
            get => plotLength;
            set => plotLength = value;
        }

        public int TickCount {
            get => tickCount;
            set => tickCount = value;
        }

        public bool ShowAxisLine {
            get => showAxisLine;
            set => showAxisLine = value;
        }

        public bool ShowGridLines {
            get => showGridLines;
            set => showGridLines = value;
        }

        public bool ShowLabels {
            get => showLabels;
            set => showLabels = value;
        }

        public float TickInterval {
            get => tickInterval;
            set => tickInterval = value;
        }

        public string Unit {
            get => unit;
            set => unit = value;
        }

        public DiagramViewport PlotArea => plotArea;

        public Dictionary<float, string> CustomLabels {
            get => customLabels;
            set => customLabels = value;
        }

        public string DefaultLabel {
            get => defaultLabel;
            set => defaultLabel = value;
        }

        /// <summary>
        /// Field initializers run before this body, so each paint starts with the default widths
        /// and colors declared above; only the minor grid paint gets a dash, 1 on and 1 off.
        /// </summary>
        public AxisBase(DiagramViewport viewport) {
            plotArea = viewport;
            axisPaint = new SKPaint {
                IsAntialias = true,
                Style = SKPaintStyle.Stroke,
                StrokeWidth = axisStrokeWidth,
                Color = axisColor
            };

            gridPaint = new SKPaint {
                IsAntialias = true,
                Style = SKPaintStyle.Stroke,
                StrokeWidth = gridStrokeWidth,
                Color = gridColor
            };

            minorGridPaint = new SKPaint {
                IsAntialias = true,
                Style = SKPaintStyle.Stroke,
                StrokeWidth = minorStrokeWidth,
                Color = minorGridColor,
                PathEffect = SKPathEffect.CreateDash(new float[] { 1, 1 }, 0)
            };

            labelPaint = new SKPaint {
                IsAntialias = true,
                Style = SKPaintStyle.Fill,
            };

            titlePaint = new SKPaint {
                IsAntialias = true,
                Style = SKPaintStyle.Fill,
            };
        }

        public void RenderAxis(SKCanvas canvas) {
            DrawAxis(canvas);
        }

        public void RenderLabels(SKCanvas canvas) {
            DrawLabels(canvas);
        }

        protected SKPaint GetAxisPaint() {
            axisPaint.StrokeWidth = axisStrokeWidth;
            axisPaint.Color = axisColor;
            return axisPaint;
        }

        protected SKPaint GetGridPaint() {
            gridPaint.StrokeWidth = gridStrokeWidth;
            gridPaint.Color = gridColor;
            return gridPaint;
        }

        protected SKPaint GetMinorGridPaint() {
            minorGridPaint.StrokeWidth = minorStrokeWidth;
            minorGridPaint.Color = minorGridColor;
            return minorGridPaint;
        }

        /// <summary>
        /// Font, size and color are read from the plot area on every call, so changes there apply
        /// without touching the paint.
        /// </summary>
        protected SKPaint GetLabelPaint() {
            labelPaint.Typeface = plotArea.TitleFont;
            labelPaint.TextSize = plotArea.TitleSize;
            labelPaint.Color = plotArea.TextColor;
            return labelPaint;
        }

        protected SKPaint GetTitlePaint() {
            titlePaint.Typeface = plotArea.LabelFont;
            titlePaint.TextSize = plotArea.LabelSize;
            titlePaint.Color = plotArea.TextColor;
            return titlePaint;
        }

        /// <summary>
        /// With the defaults this is 100 / 5 = 20; a tickCount of 0 gives an infinite float rather
        /// than an exception.
        /// </summary>
        protected float GetTickSpacing() {
            return plotLength / tickCount;
        }

        /// <summary>
        /// Divides plotLength by tickInterval: 100 / 10 = 10 with the defaults.
        /// </summary>
        public float GetIntervalLength() {
            return plotLength / tickInterval;
        }

        /// <summary>
        /// Replaces CustomLabels with a map holding only the given values; a labels list whose
        /// count differs from values leaves everything unchanged. Explicit labels are paired by
        /// index only when unit is non-null. Otherwise each value keeps its existing custom label,
        /// or gets StringTable.GetString11() when custom labels exist but not for that value, or
        /// gets a FormatLabel result when there are no custom labels at all. A repeated value keeps
        /// the last text written for it.
        /// </summary>
        public void SetTicks(List<float> values, List<string> labels = null) {
            int count = values.Count;

            if (labels != null && labels.Count != count)
                return;

            var labelMap = new Dictionary<float, string>();

            if (unit == null || labels == null) {
                if (CustomLabels.Count > 0) {
                    foreach (var value in values) {
                        labelMap[value] = CustomLabels.ContainsKey(value) ? CustomLabels[value] : StringTable.GetString11();
                    }
                }
                else {
                    foreach (var value in values) {
                        labelMap[value] = FormatLabel(value);
                    }
                }
            }
            else {
                for (int index = 0; index < count; index++) {
                    labelMap[values[index]] = labels[index];
                }
            }
            CustomLabels = labelMap;
        }

        /// <summary>
        /// The tick value is tickInterval times index, so index 3 with the default interval 10
        /// formats 30.
        /// </summary>
        public string GetLabel(int index) {
            float value = tickInterval * index;
            string label = FormatLabel(value);
            return label;
        }

        /// <summary>
        /// Keeps about five significant digits. Magnitudes below 1, zero included, take the first
        /// branch, so Log10 never sees 0. Otherwise integerDigits counts the digits before the
        /// point: for 1234.5, Log10 is about 3.09, floor 3, plus 1 gives 4, leaving 5 - 4 = 1
        /// decimal place; from 100000 on (6 digits) the GetString42 format is used instead.
        /// </summary>
        public string FormatLabel(float value) {
            int digits = 5;
            if (Math.Abs(value) < 1f) {
                // Trailing zeros and then a trailing point are trimmed so short fractions show no
                // padding.
                return value.ToString(StringTable.GetString41() + new string('0', digits)).TrimEnd('0').TrimEnd('.');
            }

            int integerDigits = (int)Math.Floor(Math.Log10(Math.Abs((double)value))) + 1;

            if (integerDigits > digits) {
                return value.ToString(StringTable.GetString42());
            }

            int decimals = Math.Max(0, digits - integerDigits);
            return value.ToString(StringTable.GetString41() + new string('#', decimals));
        }

        /// <summary>
        /// The range is fetched, adjusted by AdjustForTicks with the given value and tick count,
        /// then written back through SetData so the subclass applies it.
        /// </summary>
        public void SetValueAt(float value, int ticks) {
            AxisRange range = GetData();
            range.AdjustForTicks(value, ticks);
            SetData(range);
        }
    }
}
