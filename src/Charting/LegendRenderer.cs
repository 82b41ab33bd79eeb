/*
 * Draws a box inside the viewport that lists each chart item with a label. MeasureLegend sizes the
 * box from text measured with the title paint and places it with AlignRect inside the viewport
 * less padding. DrawLegend fills and outlines that box, then, row by row, draws each label and
 * asks its item to paint a swatch to the left. Color and width setters copy their value into the
 * matching paint, so fields and paints stay in step.
 */
using SkiaSharp;
using Welnora.SVGraphics;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;
using Alerts;

namespace Charting {
    /// <summary>
    /// 주석 레이어
    /// </summary>
    class LegendRenderer {

        public void DrawLegend(List<DiagramItem> list, SKCanvas grp, DiagramViewport grid) {
            // Nothing is drawn while ShowLegend is false, which is its default, or when the list
            // is empty.
            if (!this.ShowLegend || list.Count == 0) return;
            int cnt = 0;
            foreach (var r in list)
                if (!string.IsNullOrEmpty(r.Label))
                    cnt++;
            // A list whose labels are all null or empty also draws nothing.
            if (cnt == 0) return;
            SKRect rect = this.MeasureLegend(list, grid);
            var br = this.fillPaint;
            grp.DrawRect(rect, br);
            // 테두리
            if (!this.StrokeColor.Equals(SKColor.Empty)) {
                var pip = this.strokePaint;
                // The outline is inset by half the stroke width, truncated: width 1 gives no
                // offset but shrinks the box by 1, and width 3 offsets by 1 and shrinks by 3.
                grp.DrawRect(rect.Left + this.StrokeWidth / 2, rect.Top + this.StrokeWidth / 2, rect.Width - this.StrokeWidth, rect.Height - this.StrokeWidth, pip);
            }
            // tY is the top of the current row, lX is the swatch column, and tX is the text column
            // after the padding, the swatch and the gap.
            float tY = rect.Top + this.Padding;
            float tX = rect.Left + this.Padding + this.SwatchWidth + this.SwatchGap;
            float lX = rect.Left + this.Padding;
            var tPaint = grid.GetTitlePaint();
            foreach (var cm in list) {
                var text = cm.Label;
                if (!string.IsNullOrEmpty(text)) {
                    var sz = SvgUtilities.MeasureText(text, grid.GetTitlePaint());
                    // DrawText takes a baseline, so adding the text height keeps the text inside
                    // its row.
                    var pos = new SKPoint(tX, tY + sz.Height);
                    grp.DrawText(text, pos.X, pos.Y, tPaint);

                    // 선과 선 개체 있으면 추가해주어야함
                    var lRect = new SKRect(lX, tY, this.SwatchWidth + lX, sz.Height + tY);
                    cm.Draw(grp, lRect);

                    // Rows advance by the text height plus padding, the same step MeasureLegend
                    // adds up, so the rows fit the measured box.
                    tY += sz.Height + this.Padding;
                }
            }
        }
        public SKRect MeasureLegend(List<DiagramItem> list, DiagramViewport grid) {
            float x = 0.0f;
            float y = 0.0f;
            float mWid = 0;
            // Height starts with one padding on top and grows with each labeled row: two 12-pixel
            // rows with padding 8 give 8 + 20 + 20 = 48.
            float height = this.Padding;
            foreach (var cm in list) {
                var text = cm.Label;
                if (!string.IsNullOrEmpty(text)) {
                    var sz = SvgUtilities.MeasureText(text, grid.GetTitlePaint());
                    mWid = Math.Max(mWid, sz.Width + this.SwatchGap);
                    height += sz.Height + this.Padding;
                }
            }
            // With the defaults (padding 8, swatch 20, gap 4), a widest label of 60 gives mWid 64
            // and a box width of 8 + 20 + 64 + 16 = 108.
            mWid = this.Padding + this.SwatchWidth + mWid + this.Padding * 2; // 외곽선(bdrPadding) + 선의 가로폭 + 표시문자와 선 사이 + 문장길이 + 우측 여백
            // Alignment happens within the viewport less padding on each side; for TopRight in a
            // viewport 400 wide, the span is 384 and the gap is 384 - 108 = 276.
            var res = AlignRect(mWid, height, grid.Bounds.Width - this.Padding * 2, grid.Bounds.Height - this.Padding * 2, this.alignment);

            // The aligned offset is relative, so padding and the viewport's top-left corner are
            // added back: a viewport left of 0 gives x = 8 + 0 + 276 = 284.
            x = this.Padding + grid.Bounds.Left + res.Left;
            y = this.Padding + grid.Bounds.Top + res.Top;
            return new SKRect(x, y, mWid + x, height + y); ;
        }
        /// <summary>
        /// SVGContentAlignment에 따라 content의 맞춤 위치를 계산합니다.
        /// </summary>
        /// <param name="alignment">컨텐츠가 맞춰질 컨테이너의 위치</param>
        /// <returns>정렬된 컨텐츠의 위치와 크기가 조정된 사각형을 반환합니다.</returns>
        public static SKRect AlignRect(float widContent, float heiContent, float span, float heiMax, SVGContentAlignment alignment) {
            //크기 계산
            //기준
            float widPiv = widContent;
            float heiPiv = heiContent;
            //실제로 보여질 객체(여유폭과 중앙정렬위치, 차트 스타일 계산을 위해 필요)
            float wid = span <= 0 ? widPiv : span;
            // A span or height of zero or less falls back to the content size, which leaves no
            // gap, so the content lands at offset 0 on that axis.
            float hei = heiMax <= 0 ? heiPiv : heiMax;
            // Content larger than the container gives a negative gap, which moves it left or up
            // past the container edge.
            float wGap = wid - widPiv;
            float hGap = hei - heiPiv;
            //계산
            float posX = 0; // x 방향 오프셋 초기화
            float posY = 0; // y 방향 오프셋 초기화

            // 컨테이너와 컨텐츠의 폭 및 높이 차이 계산
            // 컨텐츠 정렬에 따른 x, y 오프셋 계산
            switch (alignment) {
                // Any value not listed here keeps both offsets at 0, the same as TopLeft.
                case SVGContentAlignment.TopLeft:
                    posX = 0;
                    posY = 0;
                    break;
                case SVGContentAlignment.TopCenter:
                    posX = wGap / 2;
                    break;
                case SVGContentAlignment.TopRight:
                    posX = wGap;
                    break;
                case SVGContentAlignment.MiddleLeft:
                    posY = hGap / 2;
                    break;
                case SVGContentAlignment.MiddleCenter:
                    posX = wGap / 2;
                    posY = hGap / 2;
                    break;
                case SVGContentAlignment.MiddleRight:
                    posX = wGap;
                    posY = hGap / 2;
                    break;
                case SVGContentAlignment.BottomLeft:
                    posY = hGap;
                    break;
                case SVGContentAlignment.BottomCenter:
                    posX = wGap / 2;
                    posY = hGap;
                    break;
                case SVGContentAlignment.BottomRight:
                    posX = wGap;
                    posY = hGap;
                    break;
            }

            // 조정된 컨텐츠의 위치(posX, posY)와 크기를 가진 Rectangle 반환
            return new SKRect(posX, posY, widPiv + posX, heiPiv + posY);
        }
        private bool showLegend;
        private SVGContentAlignment alignment = SVGContentAlignment.TopRight;
        private int swatchWidth = 20;
        private int padding = 8;
        protected SKColor fillColor = SKColors.White;
        protected SKColor strokeColor = SKColors.Black;
        protected int strokeWidth = 1;
        private int swatchGap = 4;
        /// <summary>
        /// The paint defaults match the color and width fields, and the setters below keep them
        /// matched.
        /// </summary>
        protected SKPaint fillPaint = new SKPaint { Style = SKPaintStyle.Fill, Color = SKColors.White };
        protected SKPaint strokePaint = new SKPaint { Style = SKPaintStyle.Stroke, Color = SKColors.Black, StrokeWidth = 1 };


        public SVGContentAlignment Alignment {
            get {
                return this.alignment;
            }
            set {
                this.alignment = value;
            }
        }
        public int SwatchWidth {
            get {
                return this.swatchWidth;
            }
            set {
                this.swatchWidth = value;
            }
        }
        /// <summary>
        /// 표시될 문자 여백
        /// </summary>
        public int Padding {
            get {
                return this.padding;
            }
            set {
                this.padding = value;
            }
        }
        /// <summary>
        /// 전면
        /// </summary>
        public SKColor FillColor {
            get {
                return this.fillColor;
            }
            set {
                // DiagramPanel writes this through its BackColor property and ApplyTheme.
                this.fillColor = value;
                this.fillPaint.Color = value;
            }
        }
        /// <summary>
        /// 외곽선 색
        /// </summary>
        public SKColor StrokeColor {
            get {
                return this.strokeColor;
            }
            set {
                this.strokeColor = value;
                this.strokePaint.Color = value;
            }
        }
        /// <summary>
        /// 외곽선 폭
        /// </summary>
        public int StrokeWidth {
            get {
                return this.strokeWidth;
            }
            set {
                this.strokeWidth = value;
                this.strokePaint.StrokeWidth = value;
            }
        }

        public bool ShowLegend {
            get {
                return this.showLegend;
            }
            set {
                this.showLegend = value;
            }
        }

        protected int SwatchGap {
            get {
                return this.swatchGap;
            }
            set {
                this.swatchGap = value;
            }
        }
    }
}
