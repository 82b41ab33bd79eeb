/*
 * Builds a closed polygon path from the flat Style.Points list, read as consecutive x,y pairs, and
 * draws it through RenderGeometry.
 */
using System.Xml.Linq;
using SkiaSharp;
using Alerts;
using Support;

namespace Svg.Elements
{
    class PolygonElement: SvgElement2
    {
        public PolygonElement(ElementRegistry _doc, XElement _element, SvgElement2 _parrent, int _index) : base(_doc, _element, _parrent, _index)
        {
            this.ElementName = StringTable.PolygonTagName();
        }

        /// <summary>
        /// An odd count drops the last value, so five numbers give two points. Fewer than two
        /// numbers give an empty array.
        /// </summary>
        public SKPoint[] GetPoints()
        {
            int l = this.Style.Points.Length;
            SKPoint[] points = new SKPoint[l / 2];
            int j = 0;
            l = points.Length * 2;
            for (int i = 0; i < l; i+=2)
            {
                points[j] = new SKPoint(this.Style.Points[i], this.Style.Points[i + 1]);
                ++j;
            }
            return points;
        }

        public override SKPath GetPath()
        {
            SKPath path = new SKPath();
            SKPoint[] points = this.GetPoints();
            if (points.Length == 0)
            {
                return path;
            }
            path.MoveTo(points[0].X, points[0].Y);
            for (int i = 1; i < points.Length; ++i)
            {
                SKPoint point = points[i];
                path.LineTo(point.X, point.Y);
            }
            // Closing adds the segment back to the first point; a single point yields only a move
            // and a close.
            path.Close();
            return path;
        }

        public override void RenderContent(SKCanvas _canv, SKPaint _paint)
        {
            this.RenderGeometry(_canv, _paint);
        }
    }
}
