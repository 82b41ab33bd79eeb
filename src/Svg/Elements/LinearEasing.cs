/*
 * Identity easing that ignores its points: Evaluate returns (t, t), so the table maps x linearly
 * onto the output range.
 */
using Charting;

namespace Svg.Elements
{

        internal class LinearEasing : BezierEasingBase
        {
            public LinearEasing(float[] points) : base(points)
            {
            }

            public override float[] Evaluate(float t)
            {
                return new float[]
                {
            t,
            t
                };
            }

            /// <summary>
            /// Rebuilt after construction because the constructor used default table settings.
            /// </summary>
            public override BezierEasingBase Clone()
            {
                LinearEasing animationCurve = new LinearEasing(this.PointsValue);
                animationCurve.Build(this.SampleCountValue, this.GranularityValue, this.OutputMinValue, this.OutputMaxValue);
                return animationCurve;
            }
        }
}
