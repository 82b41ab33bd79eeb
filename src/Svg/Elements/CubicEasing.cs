/*
 * Cubic Bezier easing with fixed end points (0, 0) and (1, 1) and two control points taken from
 * the stored values.
 */
using Charting;

namespace Svg.Elements
{

        internal class CubicEasing : BezierEasingBase
        {
            public CubicEasing(float[] points) : base(points)
            {
            }

            public override float[] Evaluate(float t)
            {
                float u = 1f - t;
                float[] p1 = new float[]
                {
            this.PointsValue[0],
            this.PointsValue[1]
                };
                float[] p2 = new float[]
                {
            this.PointsValue[2],
            this.PointsValue[3]
                };
                // Bernstein form 3u²t·P1 + 3ut²·P2 + t³; e.g. EaseInOut at t = 0.5 gives x =
                // 0.375·0.42 + 0.375·0.58 + 0.125 = 0.5, and y = 0.5.
                float x = 3f * u * u * t * p1[0] + 3f * u * t * t * p2[0] + t * t * t;
                float y = 3f * u * u * t * p1[1] + 3f * u * t * t * p2[1] + t * t * t;
                return new float[]
                {
            x,
            y
                };
            }

            /// <summary>
            /// The constructor builds default settings, so the copy is rebuilt with this curve's
            /// resolution, granularity and range.
            /// </summary>
            public override BezierEasingBase Clone()
            {
                CubicEasing animationCurve = new CubicEasing(this.PointsValue);
                animationCurve.Build(this.SampleCountValue, this.GranularityValue, this.OutputMinValue, this.OutputMaxValue);
                return animationCurve;
            }
        }
}
