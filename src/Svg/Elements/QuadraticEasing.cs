/*
 * Quadratic Bezier easing from (0, 0) to (1, 1) with one control point taken from the first two
 * stored values.
 */
using Charting;

namespace Svg.Elements
{

        internal class QuadraticEasing : BezierEasingBase
        {
            public QuadraticEasing(float[] points) : base(points)
            {
            }

            public override float[] Evaluate(float t)
            {
                float u = 1f - t;
                // Computes 2ut·P1 + t²; e.g. t = 0.5 gives x = 0.5·P1x + 0.25.
                float x = 2f * u * t * this.PointsValue[0] + t * t;
                float y = 2f * u * t * this.PointsValue[1] + t * t;
                return new float[]
                {
            x,
            y
                };
            }

            /// <summary>
            /// Copies this curve's resolution, granularity and range onto the new curve's table.
            /// </summary>
            public override BezierEasingBase Clone()
            {
                QuadraticEasing animationCurve = new QuadraticEasing(this.PointsValue);
                animationCurve.Build(this.SampleCountValue, this.GranularityValue, this.OutputMinValue, this.OutputMaxValue);
                return animationCurve;
            }
        }
}
