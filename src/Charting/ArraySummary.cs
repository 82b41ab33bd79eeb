/*
 * Summarizes a numeric array in one pass into count, minimum, maximum and mean. Overloads take
 * int, float or double input, and accessors return the results as double or float.
 */
using System;

namespace Charting
{
        internal class ArraySummary
        {
            private double minValue;
            private double maxValue;
            private int count;
            private double mean;

            /// <summary>
            /// The first element seeds minimum and maximum, after which isFirst is true and later
            /// elements only widen the range. An empty array leaves minimum and maximum at 0 and
            /// makes the mean 0.0 / 0, which is NaN.
            /// </summary>
            public ArraySummary(int[] values)
            {
                bool isFirst = false;
                double sum = 0;

                count = values.Length;
                foreach (var v in values)
                {
                    float value = v;
                    sum += value;
                    if (!isFirst)
                    {
                        minValue = value;
                        maxValue = value;
                        isFirst = true;
                    }
                    else
                    {
                        minValue = Math.Min(minValue, value);
                        maxValue = Math.Max(maxValue, value);
                    }
                }
                // Divides by the stored length, so e.g. [2, 4, 9] gives 15 / 3 = 5.
                mean = sum / count;
            }
            /// <summary>
            /// Same pass as the int overload; each float is added into a double sum, so the running
            /// total is not held at float precision.
            /// </summary>
            public ArraySummary(float[] values)
            {
                bool isFirst = false;
                double sum = 0;

                count = values.Length;
                foreach (float value in values)
                {
                    sum += value;
                    if (!isFirst)
                    {
                        minValue = value;
                        maxValue = value;
                        isFirst = true;
                    }
                    else
                    {
                        minValue = Math.Min(minValue, value);
                        maxValue = Math.Max(maxValue, value);
                    }
                }
                mean = sum / count;
            }

            /// <summary>
            /// Same pass over doubles with no conversion.
            /// </summary>
            public ArraySummary(double[] values)
            {
                bool isFirst = false;
                double sum = 0;

                count = values.Length;
                foreach (double value in values)
                {
                    sum += value;
                    if (!isFirst)
                    {
                        minValue = value;
                        maxValue = value;
                        isFirst = true;
                    }
                    else
                    {
                        minValue = Math.Min(minValue, value);
                        maxValue = Math.Max(maxValue, value);
                    }
                }
                mean = sum / count;
            }

            public double Minimum()
            {
                return minValue;
            }
            public double Maximum()
            {
                return maxValue;
            }
            public int Length()
            {
                return count;
            }
            public double Mean()
            {
                return mean;
            }
            /// <summary>
            /// The float accessors narrow the stored doubles, which can round.
            /// </summary>
            public float MinimumFloat()
            {
                return (float)minValue;
            }
            public float MaximumFloat()
            {
                return (float)maxValue;
            }
            public float MeanFloat()
            {
                return (float)mean;
            }
        }
}
