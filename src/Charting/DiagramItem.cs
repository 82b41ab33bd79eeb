/*
 * Abstract base for anything DiagramPanel draws on its chart. Public Render passes the canvas,
 * viewport and both axes to the subclass's protected Draw. The second Draw paints the item's
 * legend swatch into a given rectangle. The GetMinPoint, GetMaxPoint and GetBounds9 overrides
 * report extents from axis data, and the panel merges those extents into overall bounds.
 */
using SkiaSharp;
using Support;
using App.Views;

namespace Charting {
    /// <summary>
    /// 그림을 그리기 위해 x, y로 위치 조정은 해도 되는 객체 목록을 가질 객체 정보
    /// </summary>
    abstract partial class DiagramItem {
        public void Render(SKCanvas grp, DiagramViewport grid, GridAxis horPos, AxisRenderer verPos) { this.Draw(grp, grid, horPos, verPos); }

        protected abstract void Draw(SKCanvas grp, DiagramViewport grid, GridAxis horPos, AxisRenderer verPos);

        public abstract SKPoint GetMaxPoint(AxisRange mat);

        public abstract SKPoint GetMinPoint(AxisRange mat);

        public abstract SKRect GetBounds9(AxisRange mat);

        /// <summary>
        /// 주석
        /// </summary>
        string label = StringTable.GetString11();

        public string Label {
            get {
                return this.label;
            }
            set {
                this.label = value;
            }
        }

        /// <summary>
        /// LegendRenderer calls this with a swatch rectangle that is SwatchWidth wide and as tall
        /// as the item's label text.
        /// </summary>
        public abstract void Draw(SKCanvas grp, SKRect size);

        protected SKPaint fillPaint = new SKPaint { Style = SKPaintStyle.Fill, Color = SKColors.Blue, IsAntialias = true };
        protected SKPaint hoverPaint = new SKPaint { Style = SKPaintStyle.Fill, Color = SKColors.Blue, IsAntialias = true };
        /// <summary>
        /// 선택 관련 선
        /// </summary>
        protected SKPaint outlinePaint = new SKPaint { Style = SKPaintStyle.Stroke, Color = SKColors.Green, IsAntialias = true };

        protected DiagramItem() {
        }
    }
}
