/*
 * Interpolates a float between a start value and an end value over a timeline segment, using the
 * base class's ValueAt as the blend fraction, and can apply the result as a rotation in degrees
 * about a pivot.
 */
using SkiaSharp;
using Alerts;
using Charting;

namespace Svg.Elements
{
    class FloatTween : TimelineSegment
    {
        private float startValue;
        private float endValue;

        public FloatTween(int id, int duration, BezierEasingBase use, float start, float end)
            :
            base(id, duration, use)
        {
            startValue = start;
            endValue = end;
        }

        public float ValueAtWithPoint(int msec, SKPoint pivotPoint)
        {
            return ValueAt2(msec);
        }

        public SKMatrix ApplyScaleAt(SKMatrix matrix, int msec, SKPoint pivotPoint)
        {
            float degree = ValueAt2(msec);
            matrix = MatrixHelper.PostRotateDegreesAbout(matrix, degree, pivotPoint.X, pivotPoint.Y);
            return matrix;
        }

        public float ValueAt2(int msec)
        {
            // Before Start the result is 0, not startValue. After Start, a fraction of 0.25 from 0
            // to 90 gives 22.5.
            if (msec < Start) return 0;
            float length = ValueAt(msec);
            return (1 - length) * startValue + length * endValue;
        }
    }
}
