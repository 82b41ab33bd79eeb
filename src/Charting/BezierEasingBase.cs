/*
 * Precomputes an easing curve as a lookup table from integer x positions to output values, so
 * callers read a sampled curve instead of solving it. Subclasses supply Evaluate, which maps a
 * parameter t in 0..1 to an (x, y) point, and Clone. Build samples Evaluate, keys each point by
 * its scaled x and rescales y into the output range. ValueAt then snaps a requested x to a stored
 * key. The static presets create CubicEasing instances from four control values.
 */
using System;
using System.Collections.Generic;
using Svg.Elements;

namespace Charting
{

        internal abstract class BezierEasingBase
        {
            /// <summary>
            /// Control values read by the subclass Evaluate; Clone passes this same array to the
            /// copy.
            /// </summary>
            protected float[] PointsValue;

            protected Dictionary<int, float> LookupValue;

            protected float OutputMinValue;

            protected float OutputMaxValue;

            public abstract float[] Evaluate(float t);

            public abstract BezierEasingBase Clone();

            protected int DefaultSamplesValue = 1000;
            protected int SampleCountValue = 1;
            protected int GranularityValue = 1;
            protected int MaxIndexValue = 1000;
            protected int MinIndexValue = 10000000;

            /// <summary>
            /// Points are stored before Build because Build calls the subclass Evaluate from this
            /// base constructor, before any subclass constructor body runs. The result is a table
            /// of 1001 samples over the output range 0 to 1.
            /// </summary>
            public BezierEasingBase(float[] points)
            {
                this.PointsValue = points;
                this.LookupValue = new Dictionary<int, float>();
                Build(1000, 1, 0f, 1f);
            }

            public int Granularity()
            {
                return this.GranularityValue;
            }

            public float OutputMin()
            {
                return OutputMinValue;
            }

            public float OutputMax()
            {
                return OutputMaxValue;
            }

            /// <summary>
            /// 
            /// </summary>
            /// <param name="resolution"></param>
            /// <param name="divideValue"></param>
            /// <param name="beginValue"></param>
            /// <param name="endValue"></param>
            public void Build(int resolution = 1000, int divideValue = 1, float beginValue = 0, float endValue = 1)
            {
                this.OutputMinValue = beginValue;
                this.OutputMaxValue = endValue;
                this.SampleCountValue = resolution;
                this.GranularityValue = divideValue;
                this.LookupValue = new Dictionary<int, float>();

                this.MaxIndexValue = 0;
                this.MinIndexValue = int.MaxValue;

                // Samples resolution + 1 parameters so that both t = 0 and t = 1 are included.
                for (int i = 0; i <= resolution; i++)
                {
                    float t = (float)i / (float)resolution;
                    float[] controlPoints = this.Evaluate(t);
                    // x is scaled to an integer key and rounded down to a multiple of the
                    // granularity; e.g. x = 0.2346 at resolution 1000 gives 234, and granularity
                    // 10 makes it 230.
                    int key = (int)(controlPoints[0] * resolution);
                    key = key / this.GranularityValue * this.GranularityValue;
                    // Only the first y per key is kept, so where the curve's x repeats or doubles
                    // back, the earliest sample wins.
                    if (!this.LookupValue.ContainsKey(key))
                    {
                        float value = controlPoints[1];
                        // Maps y linearly from 0..1 onto beginValue..endValue; a y beyond that
                        // range, as in the overshoot presets, lands outside the output range.
                        value = (1f - value) * beginValue + value * endValue;
                        this.LookupValue.Add(key, value);
                        this.MaxIndexValue = Math.Max(this.MaxIndexValue, key);
                        this.MinIndexValue = Math.Min(this.MinIndexValue, key);
                    }
                }
            }

            /// <summary>
            /// Snaps x to the granularity and clamps it between the smallest and largest keys. It
            /// then steps down to the nearest stored key, filling gaps where x advanced by more
            /// than one step between samples.
            /// </summary>
            public float ValueAt(int x)
            {
                x = x / this.GranularityValue * this.GranularityValue;
                x = Math.Max(this.MinIndexValue, Math.Min(x, this.MaxIndexValue));
                while (!this.LookupValue.ContainsKey(x) && x > this.MinIndexValue)
                {
                    x -= this.GranularityValue;
                }
                return this.LookupValue[x];
            }

            /// <summary>
            /// Each preset lists x1, y1, x2, y2 of the two inner control points as read by
            /// CubicEasing.Evaluate; the outer points are fixed at (0, 0) and (1, 1).
            /// </summary>
            public static BezierEasingBase Ease()
            {
                return new CubicEasing(new float[]
                {
                    0.25f,
                    0.1f,
                    0.25f,
                    1f
                });
            }

            public static BezierEasingBase EaseIn()
            {
                return new CubicEasing(new float[]
                {
                    0.42f,
                    0f,
                    1f,
                    1f
                });
            }

            public static BezierEasingBase EaseInStrong()
            {
                return new CubicEasing(new float[]
                {
                    0.7f,
                    0f,
                    0.84f,
                    0f
                });
            }

            public static BezierEasingBase EaseOut()
            {
                return new CubicEasing(new float[]
                {
                    0f,
                    0f,
                    0.58f,
                    1f
                });
            }

            public static BezierEasingBase EaseInOut()
            {
                return new CubicEasing(new float[]
                {
                    0.42f,
                    0f,
                    0.58f,
                    1f
                });
            }

            public static BezierEasingBase EaseOutSoft()
            {
                return new CubicEasing(new float[]
                {
                    0.16f,
                    1f,
                    0.3f,
                    1f
                });
            }

            public static BezierEasingBase EaseInOutStrong()
            {
                return new CubicEasing(new float[]
                {
                    0.76f,
                    0f,
                    0.24f,
                    1f
                });
            }

            /// <summary>
            /// A negative y1 and a y2 above 1 make the output dip below the start value and pass
            /// the end value before settling at it.
            /// </summary>
            public static BezierEasingBase BackOvershoot()
            {
                return new CubicEasing(new float[]
                {
                    0.68f,
                    -0.6f,
                    0.32f,
                    1.6f
                });
            }

            public static BezierEasingBase StrongOvershoot()
            {
                return new CubicEasing(new float[]
                {
                    0.99f,
                    0f,
                    0.72f,
                    1.6f
                });
            }
        }
}
