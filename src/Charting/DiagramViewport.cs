/*
 * Holds the plot rectangle, origin and scale of one chart, together with its text and border
 * styling. GetTitlePaint and GetLabelPaint both set up and return the same SKPaint instance, so a
 * paint fetched from one changes when the other is called; each caller should fetch its paint
 * right before drawing. GetStrokePaint likewise reuses a single stroke paint. ContainsPoint tests
 * raw coordinates, while ContainsScaledPoint multiplies by the scale first.
 */
using SkiaSharp;
using System;
using System.Linq;
using Support;

namespace Charting {
    /// <summary>
    /// 정식 그래프 크기
    /// <paramref name="display">뷰포트 범위</paramref>
    /// <paramref name="ofst">오프셋</paramref>
    /// </summary>
    class DiagramViewport {
        /// <summary>
        /// Pixel rectangle of the plot area; DiagramPanel uses it for clipping, for the border and
        /// for legend placement.
        /// </summary>
        SKRect bounds;
        /// <summary>
        /// 격자 영역
        /// </summary>
        /// <returns></returns>
        public SKRect Bounds {
            get {
                return this.bounds;
            }
            set {
                this.bounds = value;
            }
        }
        /// <summary>
        /// Only stored here; no member shown applies it, and ContainsScaledPoint ignores it.
        /// </summary>
        SKPoint origin;
        /// <summary>
        /// 화면 오프셋
        /// </summary>
        /// <returns></returns>
        public SKPoint Origin {
            get {
                return this.origin;
            }
            set {
                this.origin = value;
            }
        }
        /// <summary>
        /// DiagramPanel.RenderBitmap sets this from the axes' interval lengths.
        /// </summary>
        SKPoint scale;
        /// <summary>
        /// 확대 비율
        /// </summary>
        /// <returns></returns>
        public SKPoint Scale {
            get {
                return this.scale;
            }
            set {
                this.scale = value;
            }
        }
        SKColor textColor = SKColors.White;
        public SKColor TextColor {
            get {
                return this.textColor;
            }
            set {
                this.textColor = value;
            }
        }
        /// <summary>
        /// The title font is used for legend text, and the label font below is used for the chart
        /// caption.
        /// </summary>
        SKTypeface titleFont = SKTypeface.FromFamilyName(StringTable.GetString216(), SKFontStyle.Normal);
        /// <summary>
        /// x축 제목 글꼴
        /// </summary>
        /// <returns></returns>
        public SKTypeface TitleFont {
            get {
                return this.titleFont;
            }
            set {
                this.titleFont = value;
            }
        }

        int titleSize = 12;
        /// <summary>
        /// x축 제목 사이즈
        /// </summary>
        /// <returns></returns>
        public int TitleSize {
            get {
                return this.titleSize;
            }
            set {
                this.titleSize = value;
            }
        }

        SKTypeface labelFont = SKTypeface.FromFamilyName(StringTable.GetString216(), SKFontStyle.Normal);
        /// <summary>
        /// y축 제목 글꼴
        /// </summary>
        /// <returns></returns>
        public SKTypeface LabelFont {
            get {
                return this.labelFont;
            }
            set {
                this.labelFont = value;
            }
        }

        int labelSize = 12;
        /// <summary>
        /// y축 제목 사이즈
        /// </summary>
        /// <returns></returns>
        public int LabelSize {
            get {
                return this.labelSize;
            }
            set {
                this.labelSize = value;
            }
        }

        SKColor strokeColor = SKColors.Black;

        /// <summary>
        /// 테두리 색
        /// </summary>
        /// <returns></returns>
        public SKColor StrokeColor {
            get {
                return this.strokeColor;
            }
            set {
                this.strokeColor = value;
            }
        }

        /// <summary>
        /// An integer width that DiagramPanel halves, with truncation, when it insets the border.
        /// </summary>
        int strokeWidth = 2;

        /// <summary>
        /// 테두리 폭
        /// </summary>
        /// <returns></returns>
        public int StrokeWidth {
            get {
                return this.strokeWidth;
            }
            set {
                this.strokeWidth = value;
            }
        }
        bool isEnabled = false;
        public bool IsEnabled {
            get {
                return this.isEnabled;
            }
            set {
                this.isEnabled = value;
            }
        }

        /// <summary>
        /// Reused by both text getters; each call overwrites its typeface, size and color.
        /// </summary>
        SKPaint textPaint;
        SKPaint strokePaint;
        /// <summary>
        /// 범례 표시 여부
        /// </summary>
        bool isActive = true;

        public bool IsActive { get { return this.isActive; } set { this.isActive = value; } }

        /// <summary>
        /// The text paint gets its fill style and antialiasing once here, while the stroke paint is
        /// configured by GetStrokePaint on each call.
        /// </summary>
        public DiagramViewport(SKRect display, SKPoint ofst, SKPoint expandRate) {
            this.bounds = display;
            this.origin = ofst;
            this.scale = expandRate;
            this.textPaint = new SKPaint();
            this.textPaint.Style = SKPaintStyle.Fill;
            this.textPaint.IsAntialias = true;
            this.strokePaint = new SKPaint();

        }
        /// <summary>
        /// 격자틀 내부 여부
        /// </summary>
        /// <param name="point"></param>
        /// <returns></returns>
        public bool ContainsPoint(SKPoint point) {

            // SKRect.Contains counts the left and top edges as inside and the right and bottom
            // edges as outside.
            return bounds.Contains(point);
        }
        /// <summary>
        /// 격자틀 내부 여부
        /// </summary>
        /// <param name="point"></param>
        /// <returns></returns>
        public bool ContainsScaledPoint(SKPoint point) {
            // The point is multiplied by the scale with no origin offset: (10, 5) at scale (4, 2)
            // is tested as (40, 10).
            SKPoint cursorPosition = new SKPoint(point.X * this.scale.X, point.Y * this.scale.Y);
            return bounds.Contains(cursorPosition);
        }
        /// <summary>
        /// x축 제목 Paint 개체 가져오기
        /// </summary>
        /// <returns></returns>
        public SKPaint GetTitlePaint() {
            // Mutates and returns the shared text paint, so a later GetLabelPaint call changes the
            // same object.
            this.textPaint.Typeface = this.TitleFont;
            this.textPaint.TextSize = this.TitleSize;
            this.textPaint.Color = this.textColor;
            return this.textPaint;
        }
        /// <summary>
        /// y축 제목 Paint 개체 가져오기
        /// </summary>
        /// <returns></returns>
        public SKPaint GetLabelPaint() {
            this.textPaint.Typeface = this.LabelFont;
            this.textPaint.TextSize = this.LabelSize;
            this.textPaint.Color = this.textColor;
            return this.textPaint;
        }
        /// <summary>
        /// 틀 선 Paint 개체 가져오기
        /// </summary>
        /// <returns></returns>
        public SKPaint GetStrokePaint() {
            // Settings are reapplied on every call, so the returned paint reflects the current
            // StrokeColor and StrokeWidth.
            this.strokePaint.Style = SKPaintStyle.Stroke;
            this.strokePaint.Color = this.StrokeColor;
            this.strokePaint.StrokeWidth = this.StrokeWidth;
            return this.strokePaint;
        }
    }
}
