/*
 * Interpolates a point between two endpoints over a timeline segment, using the base class's
 * ValueAt as the blend fraction, and can apply the result as an X/Y scale about a pivot.
 */
using SkiaSharp;
using Alerts;
using Charting;

namespace Svg.Elements
{
    class PointTween : TimelineSegment
    {
        private SKPoint startPoint;
        private SKPoint endPoint;

        public PointTween(int id, int duration, BezierEasingBase use, SKPoint start, SKPoint end)
            :
            base(id, duration, use)
        {
            startPoint = start;
            endPoint = end;
        }

        public SKPoint PointAtWithPoint(int msec, SKPoint pivotPoint)
        {
            return PointAt(msec);
        }

        public SKMatrix ApplyTranslationAt(SKMatrix matrix, int msec, SKPoint pivotPoint)
        {
            SKPoint scale = PointAt(msec);
            matrix = MatrixHelper.PostScaleAbout(matrix, scale.X, scale.Y, pivotPoint.X, pivotPoint.Y);
            return matrix;
        }

        public SKPoint PointAt(int msec)
        {
            // Before Start the result is (1,1), an identity scale. After Start each axis blends on
            // its own, so a fraction of 0.5 from (1,1) to (2,3) gives (1.5,2).
            if (msec < Start) return new SKPoint(1, 1);
            float length = ValueAt(msec);
            float x = (1 - length) * startPoint.X + length * endPoint.X;
            float y = (1 - length) * startPoint.Y + length * endPoint.Y;
            return new SKPoint(x, y);
        }
    }
}
