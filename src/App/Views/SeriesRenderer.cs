/*
 * Turns a series' data points into screen drawing. A subclass supplies runs of data-space points
 * through BuildSegments. Draw maps each finite point to pixels with the viewport's scale and
 * origin, then paints shading for each run, then the connecting lines, then circular markers, in
 * that order so later layers sit on top. The legend overload of Draw paints a one-line sample of
 * the same style inside a rectangle. GetMinPoint, GetMaxPoint and GetBounds9 call BuildSegments
 * again for an axis range and reduce its finite points to extremes in data coordinates.
 */
using System;
using System.Collections.Generic;

using Charting;

using Welnora.Graph;

using SkiaSharp;

namespace App.Views {
    /// <summary>
    /// 线图元素基类.
    /// </summary>
    internal abstract class SeriesRenderer: DiagramItem {
        protected float pointSize = 4;
        protected float borderWidth = 2;
        protected SKColor pointColor = SKColors.Blue;
        protected SKColor borderColor = SKColors.Green;
        protected SKColor strokeColor = SKColors.Blue;
        protected float strokeWidth = 2.0f;
        protected bool showPoints = true;
        protected bool showLines = true;
        protected bool smoothLines;
        /// <summary>
        /// When true, a NaN or infinite point ends the run it falls in; when false the point is
        /// only dropped and its neighbours are joined directly.
        /// </summary>
        private bool breakOnInvalidPoints = true;
        protected float[] dashPattern;
        /// <summary>
        /// When true, dash lengths are multiplied by the average pixel gap between points of the
        /// first screen run, or by the legend sample's width, so dashes stretch with point spacing.
        /// </summary>
        private bool scaleDashToSegment;
        protected SKStrokeCap strokeCap = SKStrokeCap.Round;
        private int fillAlpha = 48; // 渐变色的alpha
        private GraphShadeDirection shadeDirection; // 阴影方向

        /// <summary>
        /// Returns the series as runs of data-space points for a range; Draw and the extent methods
        /// call it again on each use instead of caching the result.
        /// </summary>
        protected abstract List<List<SKPoint>> BuildSegments(AxisRange range);

        public float PointSize {
            get => pointSize;
            set => pointSize = value;
        }

        public float BorderWidth {
            get => borderWidth;
            set => borderWidth = value;
        }

        public SKColor PointColor {
            get => pointColor;
            // Draw reads fillPaint and hoverPaint directly for the marker circles, so this setter
            // and the BorderColor setter push the new color into them at once.
            set {
                pointColor = value;
                fillPaint.Color = value;
            }
        }

        public SKColor BorderColor {
            get => borderColor;
            set {
                borderColor = value;
                hoverPaint.Color = value;
            }
        }

        /// <summary>
        /// Unlike the marker colors, the stroke color is only stored here; GetScaledPaint copies it
        /// into the line paint on each call.
        /// </summary>
        public SKColor StrokeColor {
            get => strokeColor;
            set => strokeColor = value;
        }

        public float StrokeWidth {
            get => strokeWidth;
            set => strokeWidth = value;
        }

        public bool ShowPoints {
            get => showPoints;
            set => showPoints = value;
        }

        public bool ShowLines {
            get => showLines;
            set => showLines = value;
        }

        public bool SmoothLines {
            get => smoothLines;
            set => smoothLines = value;
        }

        public bool BreakOnInvalidPoints {
            get => breakOnInvalidPoints;
            set => breakOnInvalidPoints = value;
        }

        public float[] DashPattern {
            get => dashPattern;
            set => dashPattern = value;
        }

        public bool ScaleDashToSegment {
            get => scaleDashToSegment;
            set => scaleDashToSegment = value;
        }

        public SKStrokeCap StrokeCap {
            get => strokeCap;
            set => strokeCap = value;
        }

        public int FillAlpha {
            get => fillAlpha;
            set => fillAlpha = value;
        }

        public GraphShadeDirection ShadeDirection {
            get => shadeDirection;
            set => shadeDirection = value;
        }

        protected SKPaint GetPaint() {
            return GetScaledPaint(1);
        }

        /// <summary>
        /// Overwrites width, color, dash and cap on the inherited outlinePaint and returns that
        /// same object, so a later call changes a paint an earlier caller still holds. scale
        /// multiplies every dash length; GetPaint passes 1 to use the pattern as given.
        /// </summary>
        protected SKPaint GetScaledPaint(float scale) {
            var paint = outlinePaint;
            paint.StrokeWidth = strokeWidth;
            paint.Color = strokeColor;

            if (dashPattern != null && dashPattern.Length > 0) {
                // At least two slots are allocated so a single value can fill both the on and the
                // off length: pattern {5} with scale 2 becomes {10, 10}.
                var intervals = new float[Math.Max(dashPattern.Length, 2)];

                for (int index = 0; index < dashPattern.Length; index++) {
                    intervals[index] = dashPattern[index] * scale;
                }

                // 注意，如果只有1个浮点数，说明虚线的实线和空白长度相同
                if (dashPattern.Length == 1) intervals[1] = dashPattern[0] * scale;

                paint.PathEffect = SKPathEffect.CreateDash(intervals, 0);
            } else {
                paint.PathEffect = null;
            }
            paint.StrokeCap = strokeCap;
            return paint;
        }

        protected override void Draw(SKCanvas canvas, DiagramViewport viewport, GridAxis gridAxis, AxisRenderer axisRenderer) {
            var fill = fillPaint;
            var border = hoverPaint;

            var segments = BuildSegments(gridAxis.GetData());
            var screenSegments = new List<List<SKPoint>>();
            int pointCount = 0;
            foreach (var segment in segments) {
                screenSegments.Add(new List<SKPoint>());
                foreach (var point in segment) {
                    float x = point.X;
                    float y = point.Y;

                    if (float.IsInfinity(x) || float.IsNaN(x) || float.IsInfinity(y) || float.IsNaN(y)) {
                        // With BreakOnInvalidPoints set, a non-finite point never joins its
                        // neighbours in one run. This only
                        // opens a new run if the current run already holds points, which avoids
                        // empty runs.
                        if (BreakOnInvalidPoints && screenSegments[screenSegments.Count - 1].Count > 0) screenSegments.Add(new List<SKPoint>());
                        continue;
                    }
                    // Data y grows upward and canvas y grows downward, hence the subtraction: with
                    // origin (50, 200) and scale (10, 10), point (3, 4) lands at (80, 160).
                    float screenX = x * viewport.Scale.X + viewport.Origin.X;
                    float screenY = viewport.Origin.Y - y * viewport.Scale.Y;
                    screenSegments[screenSegments.Count - 1].Add(new SKPoint(screenX, screenY));
                    pointCount++;
                }
            }

            // 填阴影
            if (!ShadeDirection.Equals(GraphShadeDirection.None)) {
                foreach (var part in screenSegments) {
                    if (part.Count > 1) this.DrawShade(canvas, part, strokeColor, viewport);
                }
            }

            // 绘制线条
            if (showLines && pointCount > 0) {
                // The dash scale comes from the first run only, and one paint serves all runs.
                var linePaint = ScaleDashToSegment ? GetScaledPaint(AverageSegmentLength(screenSegments[0])) : GetPaint();
                foreach (var part in screenSegments) {
                    if (part.Count > 1) {
                        if (smoothLines) {
                            // Smoothing needs three points, so in smooth mode a two-point run
                            // draws no line.
                            if (part.Count > 2) this.DrawSmoothLine(canvas, part.ToArray(), linePaint);
                        } else {
                            canvas.DrawPoints(SKPointMode.Polygon, part.ToArray(), linePaint);
                        }
                    }
                }
            }

            // 画点
            if (showPoints) {
                foreach (var part in screenSegments) {
                    foreach (var point in part) {
                        float x = point.X;
                        float y = point.Y;
                        try {
                            // The outer diameter is pointSize + borderWidth, 4 + 2 = 6 by default,
                            // giving a border ring of radius 3 around a fill of radius 2.
                            float left = x - (pointSize + borderWidth) / 2f;
                            float top = y - (pointSize + borderWidth) / 2f;
                            SKRect markerRect = new SKRect(left, top, pointSize + borderWidth + left, pointSize + borderWidth + top);
                            // Markers whose square does not fit wholly inside the viewport bounds
                            // are skipped rather than clipped.
                            if (viewport.Bounds.Contains(markerRect)) {
                                canvas.DrawCircle(x, y, (pointSize + borderWidth) / 2f, border);
                                canvas.DrawCircle(x, y, pointSize / 2f, fill);
                            }
                        } catch {
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Follows the run's points, then goes to the right and left corners of the viewport's
        /// bottom or top edge and closes back to the first point, filling the area between the line
        /// and that edge. LessThan fills toward the bottom when viewport.IsActive is true and
        /// toward the top when it is false; GreaterThan does the reverse, and any other direction
        /// returns without drawing. points[0] is read first, so the list must not be empty.
        /// </summary>
        protected void DrawShade(SKCanvas canvas, List<SKPoint> points, SKColor color, DiagramViewport viewport) {
            var bounds = viewport.Bounds;
            var shadeColor = color.WithAlpha((byte)FillAlpha);

            var paint = new SKPaint {
                Color = shadeColor,
                Style = SKPaintStyle.Fill,
                IsAntialias = true,
            };
            var path = new SKPath();
            path.MoveTo(points[0]);

            foreach (var point in points) {
                path.LineTo(point);
            }

            if (ShadeDirection.Equals(GraphShadeDirection.LessThan) && viewport.IsActive
                || ShadeDirection.Equals(GraphShadeDirection.GreaterThan) && !viewport.IsActive) {
                path.LineTo(bounds.Right, bounds.Bottom);
                path.LineTo(bounds.Left, bounds.Bottom);
            } else if (ShadeDirection.Equals(GraphShadeDirection.GreaterThan) && viewport.IsActive
                || ShadeDirection.Equals(GraphShadeDirection.LessThan) && !viewport.IsActive) {
                path.LineTo(bounds.Right, bounds.Top);
                path.LineTo(bounds.Left, bounds.Top);
            } else {
                return;
            }
            path.Close();

            canvas.DrawPath(path, paint);
        }

        /// <summary>
        /// Uses each interior point as a quadratic control point and the midpoints between
        /// neighbours as on-curve joins, so the curve generally passes through only the first and
        /// last points. With p0..p3 the loop runs once, adding QuadTo(p1, mid(p1, p2)), and the
        /// final call adds QuadTo(p2, p3); with three points the loop is skipped and only
        /// QuadTo(p1, p2) is drawn.
        /// </summary>
        protected void DrawSmoothLine(SKCanvas canvas, SKPoint[] points, SKPaint paint) {
            if (points.Length < 3)
                return;

            var path = new SKPath();
            path.MoveTo(points[0]);

            for (int index = 1; index < points.Length - 2; index++) {
                SKPoint current = points[index];
                SKPoint next = points[index + 1];

                // 中点
                SKPoint middle = new SKPoint((current.X + next.X) / 2f, (current.Y + next.Y) / 2f);
                path.QuadTo(current, middle);
            }

            // 最后一段连到终点
            path.QuadTo(points[points.Length - 2], points[points.Length - 1]);

            canvas.DrawPath(path, paint);
        }

        /// <summary>
        /// Draws a legend sample: a marker at the rect's center when points are shown, and a
        /// horizontal line across its full width at mid-height when lines are shown, with dashes
        /// scaled by that width under ScaleDashToSegment.
        /// </summary>
        public override void Draw(SKCanvas canvas, SKRect rect) {
            var fill = fillPaint;
            var border = hoverPaint;

            var centerX = rect.Left + rect.Width / 2f;
            var centerY = rect.Top + rect.Height / 2f;

            if (showPoints) {
                canvas.DrawCircle(centerX, centerY, (pointSize + borderWidth) / 2f, border);
                canvas.DrawCircle(centerX, centerY, pointSize / 2f, fill);
            }

            var start = new SKPoint(rect.Left, centerY);
            var end = new SKPoint(rect.Right, centerY);
            if (showLines) {
                var linePaint = ScaleDashToSegment ? GetScaledPaint(SKPoint.Distance(start, end)) : GetPaint();
                canvas.DrawLine(start, end, linePaint);
            }
        }

        /// <summary>
        /// Takes the smallest finite x and y independently, so the result need not be an actual
        /// data point. An empty run list returns (0, 0), while runs with no finite point leave
        /// float.MaxValue in both coordinates.
        /// </summary>
        public override SKPoint GetMinPoint(AxisRange range) {
            List<List<SKPoint>> segments = BuildSegments(range);

            if (segments.Count == 0)
                return new SKPoint();

            float minX = float.MaxValue;
            float minY = float.MaxValue;

            foreach (var segment in segments) {
                foreach (var point in segment) {
                    if (float.IsNaN(point.X) || float.IsNaN(point.Y) || float.IsInfinity(point.X) || float.IsInfinity(point.Y))
                        continue;
                    minX = Math.Min(minX, point.X);
                    minY = Math.Min(minY, point.Y);
                }
            }
            return new SKPoint(minX, minY);
        }

        /// <summary>
        /// Same rules as GetMinPoint, using maxima; no finite point leaves float.MinValue in both
        /// coordinates.
        /// </summary>
        public override SKPoint GetMaxPoint(AxisRange range) {
            List<List<SKPoint>> segments = BuildSegments(range);

            if (segments.Count == 0)
                return new SKPoint();

            float maxX = float.MinValue;
            float maxY = float.MinValue;

            foreach (var segment in segments) {
                foreach (var point in segment) {
                    if (float.IsNaN(point.X) || float.IsNaN(point.Y) || float.IsInfinity(point.X) || float.IsInfinity(point.Y))
                        continue;
                    maxX = Math.Max(maxX, point.X);
                    maxY = Math.Max(maxY, point.Y);
                }
            }
            return new SKPoint(maxX, maxY);
        }

        /// <summary>
        /// Bounds in data coordinates, with minY as Top and maxY as Bottom; without any finite
        /// point the initial extremes remain, so Left ends greater than Right.
        /// </summary>
        public override SKRect GetBounds9(AxisRange range) {
            float minX = float.MaxValue;
            float maxX = float.MinValue;
            float minY = float.MaxValue;
            float maxY = float.MinValue;

            // 得到原始坐标
            List<List<SKPoint>> segments = BuildSegments(range);

            if (segments.Count == 0)
                return new SKRect();

            foreach (var segment in segments) {
                foreach (var point in segment) {
                    if (float.IsNaN(point.X) || float.IsNaN(point.Y) || float.IsInfinity(point.X) || float.IsInfinity(point.Y))
                        continue;
                    minX = Math.Min(minX, point.X);
                    maxX = Math.Max(maxX, point.X);
                    minY = Math.Min(minY, point.Y);
                    maxY = Math.Max(maxY, point.Y);
                }
            }
            return new SKRect(minX, minY, maxX, maxY);
        }

        /// <summary>
        /// 取得两个元素的平均间距.
        /// </summary>
        public static float AverageSegmentLength(List<SKPoint> points) {
            float total = 0;
            if (points.Count <= 1)
                return 0;

            for (int index = 1; index < points.Count; index++) {
                float distance = SKPoint.Distance(points[index - 1], points[index]);
                total += distance;
            }
            return total / (points.Count - 1);
        }
    }
}
