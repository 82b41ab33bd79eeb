/*
 * Owns one chart: its item list, one DiagramViewport that both axes are built on, a legend and a
 * caption. Each color setter pushes its value on into the viewport, the axes and the legend so
 * those parts stay consistent, while ApplyTheme writes a light or dark palette into them directly.
 * RenderBitmap sets the viewport's bounds and scale and then draws, in order, the background,
 * axes, items, legend, border and caption into a new bitmap. MinCorner, MaxCorner and ItemBounds
 * combine item extents, and FitContent centers the viewport inside a given area.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SkiaSharp;
using Welnora.SVGraphics;
using Support;
using Alerts;
using App.Views;
namespace Charting {
    /// <summary>
    /// 레이어
    /// </summary>
    partial class DiagramPanel {
        //객체 목록 관리용
        List<DiagramItem> items;
        /// <summary>
        /// Passed to both axis constructors, and its bounds are rewritten by RenderBitmap and
        /// FitContent.
        /// </summary>
        DiagramViewport viewport;
        GridAxis edm;
        AxisRenderer edn;
        //테두리
        protected SKColor backColor;
        protected SKColor foreColor;
        //그리드
        protected SKColor lineColor;
        protected SKColor fillColor;
        protected SKColor highlightColor;
        private string caption;
        private LegendRenderer legend;
        private bool labelBelow;
        /// <summary>
        /// In dark mode the border becomes white and the other colors are inverted with
        /// SvgUtilities.InvertColor. The values go straight into the viewport, axes and legend
        /// rather than through LineColor, FillColor, HighlightColor or ForeColor, so those
        /// properties keep returning their earlier values; only BackColor is updated.
        /// </summary>
        public void ApplyTheme(bool isDark) {
            // 테두리 및 배경색
            var borderColor = SKColor.Parse(StringTable.ogw());
            var backgroundColor = SKColors.White;
            // 그리드 선
            var gridLineColor = SKColor.Parse(StringTable.ogx());
            var yAxisColor = SKColor.Parse(StringTable.ogy());
            var xAxisColor = SKColor.Parse(StringTable.ogz());
            if (isDark) {
                borderColor = SKColors.White;
                backgroundColor = SvgUtilities.InvertColor(backgroundColor);
                gridLineColor = SvgUtilities.InvertColor(gridLineColor);
                xAxisColor = SvgUtilities.InvertColor(xAxisColor);
                yAxisColor = SvgUtilities.InvertColor(yAxisColor);
            }
            this.BackColor = borderColor;
            this.viewport.StrokeColor = gridLineColor;
            // The text color used by the title and label paints takes the background color: white
            // in light mode, or its inversion in dark mode.
            this.viewport.TextColor = backgroundColor;
            // x, y 선
            this.edm.GridColor = gridLineColor;
            this.edm.MinorGridColor = yAxisColor;
            this.edm.AxisColor = xAxisColor;
            this.edn.GridColor = gridLineColor;
            this.edn.MinorGridColor = yAxisColor;
            this.edn.AxisColor = xAxisColor;
            // The BackColor setter above already gave the legend this fill, so this assignment
            // repeats it.
            legend.FillColor = borderColor;
            legend.StrokeColor = gridLineColor;
        }
        /// <summary>
        /// Returns the live list, so callers add and remove items on it directly.
        /// </summary>
        public List<DiagramItem> Items {
            get {
                return this.items;
            }
        }

        public GridAxis XAxis {
            get {
                return this.edm;
            }
        }
        public AxisRenderer YAxis {
            get {
                return this.edn;
            }
        }
        public DiagramViewport Viewport {
            get {
                return this.viewport;
            }
        }
        /// <summary>
        /// 후면 색
        /// </summary>
        public SKColor BackColor {
            get {
                return this.backColor;
            }
            set {
                this.backColor = value;
                this.legend.FillColor = value;
            }
        }
        /// <summary>
        /// 전면 색
        /// </summary>
        public SKColor ForeColor {
            get {
                return this.foreColor;
            }
            // Also sets the viewport text color, which the caption and legend text paints use.
            set {
                this.foreColor = value;
                this.viewport.TextColor = value;
            }
        }
        /// <summary>
        /// 격자선 색
        /// </summary>
        public SKColor LineColor {
            get {
                return this.lineColor;
            }
            // One grid color feeds the viewport border, the grid lines of both axes and the legend
            // outline.
            set {
                this.lineColor = value;
                this.viewport.StrokeColor = value;
                this.edm.GridColor = value;
                this.edn.GridColor = value;
                this.legend.StrokeColor = value;
            }
        }
        public SKColor FillColor {
            get {
                return this.fillColor;
            }
            set {
                this.fillColor = value;
                this.edm.MinorGridColor = value;
                this.edn.MinorGridColor = value;
            }
        }
        public SKColor HighlightColor {
            get {
                return this.highlightColor;
            }
            set {
                this.highlightColor = value;
                this.edm.AxisColor = value;
                this.edn.AxisColor = value;
            }
        }
        /// <summary>
        /// 격자 제목
        /// </summary>
        public string Caption {
            get {
                return this.caption;
            }
            set {
                this.caption = value;
            }
        }
        public LegendRenderer Legend {
            get {
                return this.legend;
            }
        }
        public bool LabelBelow {
            get {
                return this.labelBelow;
            }
            set {
                this.labelBelow = value;
            }
        }
        public DiagramPanel() {
            // Start-up colors come from StringTable; fill and highlight read the same entry, so
            // they begin equal.
            this.backColor = SvgUtilities.ParseColor(StringTable.ogw());
            this.foreColor = SKColors.White;
            this.lineColor = SKColor.Parse(StringTable.ogx());
            this.fillColor = SKColor.Parse(StringTable.ogy());
            this.highlightColor = SKColor.Parse(StringTable.ogy());
            this.caption = StringTable.GetString11();
            this.legend = new LegendRenderer();
            this.items = new List<DiagramItem>();

            // The viewport starts as a 100 by 100 area with origin (50, 50) and unit scale;
            // RenderBitmap and FitContent later overwrite its bounds.
            this.viewport = new DiagramViewport(new SKRect(0.0f, 0.0f, 100.0f, 100.0f), new SKPoint(50.0f, 50.0f), new SKPoint(1.0f, 1.0f));
            this.edm = new GridAxis(this.viewport);
            this.edn = new AxisRenderer(this.viewport);
        }
        /// <summary>
        /// 오프스크린 버퍼 생성
        /// </summary>
        /// <returns></returns> 
        public SKBitmap RenderBitmap(SKRect leftRight, int width, int height, float zoom = 1) {
            // The source rectangle is truncated to whole pixels before it becomes the viewport
            // bounds; for example, Left 10.7 and Width 80.9 give a plot area from 10 to 90.
            int left = (int)leftRight.Left;
            int top = (int)leftRight.Top;
            int wid = (int)leftRight.Width;
            int hei = (int)leftRight.Height;
            this.Viewport.Bounds = new SKRect(left, top, wid + left, hei + top);
            // The scale comes from each axis's interval length, read after the new bounds are in
            // place.
            this.Viewport.Scale = new SKPoint(this.XAxis.GetIntervalLength(), this.YAxis.GetIntervalLength());
            SKBitmap bmp = new SKBitmap(width, height);
            SKCanvas canvas = new SKCanvas(bmp);
            // Only a zoom above 1 scales the canvas, about the top-left corner; a zoom of 1 or
            // less draws at natural size, and the bitmap size never depends on zoom.
            if (zoom > 1)
                canvas.Scale(zoom, zoom, 0, 0);
            // StrokeWidth is an int, so halving it truncates: widths 2 and 3 both inset the border
            // by 1.
            float borderWid = this.Viewport.StrokeWidth / 2;
            SKPaint borderPaint = this.Viewport.GetStrokePaint();
            //배경색 변경
            canvas.DrawColor(this.BackColor, SKBlendMode.Src);
            // Axes and their labels are drawn before the clip is set, so labels outside the plot
            // area stay visible.
            this.edm.RenderAxis(canvas);
            this.edn.RenderAxis(canvas);
            this.edm.RenderLabels(canvas);
            this.edn.RenderLabels(canvas);
            // Drawing between Save and the Restore below is clipped to the viewport; the caption
            // drawn after Restore is not clipped.
            canvas.Save();
            canvas.ClipRect(this.Viewport.Bounds, SKClipOperation.Intersect);
            // Items are drawn from a copy of the list, so changes to Items during drawing do not
            // disturb the loop, and the legend sees the same set.
            List<DiagramItem> list = new List<DiagramItem>(this.Items);
            foreach (DiagramItem vc in list) {
                vc.Render(canvas, this.Viewport, this.XAxis, this.YAxis);
            }
            this.legend.DrawLegend(list, canvas, this.Viewport);
            // The border is drawn only when at least one axis shows labels, inset by half the
            // stroke so the stroke stays within the bounds.
            if (this.XAxis.ShowLabels || this.YAxis.ShowLabels)
                canvas.DrawRect(left + borderWid, top + borderWid, wid - (borderWid * 2), hei - (borderWid * 2), borderPaint);
            canvas.Restore();
            if (!string.IsNullOrEmpty(caption)) {
                SKPaint textPaint = this.Viewport.GetLabelPaint();
                var size = SvgUtilities.MeasureText(caption, textPaint);
                // The caption is centered on the bitmap width rather than the viewport, with its
                // baseline at the viewport top minus the text height minus 1: a bitmap 400 wide,
                // text 100 by 12 and top 40 give (150, 27).
                SKPoint midTopText = new SKPoint((width - size.Width) / 2, (Viewport.Bounds.Top - size.Height) - 1);
                if (LabelBelow)
                    midTopText.Y= size.Height*2;
                canvas.DrawText(caption, midTopText.X, midTopText.Y, textPaint);
            }
            // Only the canvas is disposed; the caller receives and owns the bitmap.
            canvas.Dispose();
            return bmp;
        }
        /// <summary>
        /// 현재 배치된 모든 객체의 최소 좌표를 반환 - 0,0 위치가 최대 좌표가 되도록하기위해 필요
        /// </summary>
        /// <returns></returns>
        public SKPoint MinCorner() {
            // With no items the result is (0, 0). The X and Y minima are taken independently, so
            // the corner need not belong to any single item. Every item is measured with the
            // horizontal axis data.
            if (Items.Count == 0) return new SKPoint();
            var mat = this.XAxis.GetData();
            var min = new SKPoint(float.MaxValue, float.MaxValue);
            foreach (var vc in this.Items) {
                var pos = vc.GetMinPoint(mat);
                min.X = Math.Min(pos.X, min.X);
                min.Y = Math.Min(pos.Y, min.Y);
            }
            return min;
        }
        /// <summary>
        /// 현재 배치된 모든 객체의 최대 좌표를 반환
        /// </summary>
        /// <returns></returns>
        public SKPoint MaxCorner() {
            // Works like MinCorner: an empty list gives (0, 0), and the first item replaces the
            // float.MinValue seeds.
            if (Items.Count == 0) return new SKPoint();
            var mat = this.XAxis.GetData();
            var max = new SKPoint(float.MinValue, float.MinValue);
            foreach (var vc in this.Items) {
                var pos = vc.GetMaxPoint(mat);
                max.X = Math.Max(pos.X, max.X);
                max.Y = Math.Max(pos.Y, max.Y);
            }
            return max;
        }
        /// <summary>
        /// 현재 배치된 모든 범위 반환
        /// </summary>
        /// <returns></returns>
        public SKRect ItemBounds() {
            // The first item's rectangle seeds the union, so no sentinel values are needed, and
            // each later rectangle can only widen it. An empty list gives an empty rectangle.
            if (Items.Count == 0) return new SKRect();
            var mat = this.XAxis.GetData();
            SKRect res = new SKRect();
            bool blnFirst = true;
            foreach (var vc in this.Items) {
                var r = vc.GetBounds9(mat);
                if (blnFirst) {
                    res = r;
                    blnFirst = false;
                }
                else {
                    res.Left = Math.Min(res.Left, r.Left);
                    res.Top = Math.Min(res.Top, r.Top);
                    res.Right = Math.Max(res.Right, r.Right);
                    res.Bottom = Math.Max(res.Bottom, r.Bottom);
                }
            }
            return res;
        }
        /// <summary>
        /// 뷰포트 이작 가능하도록 최대 영역 산출
        /// </summary>
        /// <param name="width">전체 폭</param>
        /// <param name="height">전체 높이</param>
        /// <returns></returns>
        public SKRect FitContent(float width, float height, float zoom = 0.8f) {
            // zoom is the share of the area the viewport takes, centered in it: width 500 with 0.8
            // gives a margin factor of 0.1, so the rectangle runs from 50 to 450.
            float acvMgn = (1 - zoom) / 2;
            float defWid = width * zoom;
            float defHei = height * zoom;
            float midX = width * acvMgn;
            float midY = height * acvMgn;
            SKRect res= new SKRect(midX, midY ,  defWid + midX, defHei + midY);
            // Each axis's data is read before the bounds change and given back to the same axis
            // afterward.
            var backMat = XAxis.GetData();
            var xMat = YAxis.GetData();
            this.Viewport.Bounds = res;
            YAxis.SetData(xMat);
            XAxis.SetData(backMat);
            return res;
        }
    }
}
