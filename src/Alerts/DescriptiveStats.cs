/*
 * Computes summary statistics of a numeric sample once at construction and exposes them as
 * read-only properties. Static helpers cover percentiles, standard deviations, trimean, median
 * absolute deviation and a grouped-data mode estimate. Calculate reads positions in the array
 * directly, so it expects values already sorted ascending. For non-integer samples it bins the
 * data with Binner and replaces the exact modes with the single interpolated mode from
 * EstimateMode. NumericHelper supplies the whole-number test used there, plus number formatting, a
 * polynomial ratio and a frequency count.
 */
using Welnora.Maths;
using System.Collections.Generic;
using System.Linq;
using Support;
using System;
using Charting;

namespace Alerts
{
        internal class DescriptiveStats
        {
            protected int SampleCountValue;
            protected double MinimumValue;
            protected double MaximumValue;
            protected double SumValue;
            protected double MeanValue;
            protected double PopulationVarianceValue;
            protected double SampleVarianceValue;
            protected double StandardDeviationValue;
            protected double CoefficientOfVariationValue;
            protected double SkewnessValue;
            protected double KurtosisValue;
            protected double ExcessKurtosisValue;
            protected double RangeValue;

            protected double MeanAbsoluteDeviationValue;

            protected double FirstQuartileValue;
            protected double ThirdQuartileValue;
            protected double MedianValue;
            protected double SecondaryMedianValue;
            protected double InterquartileRangeValue;

            protected List<double> ModesValue = new List<double>();
            protected int ModeFrequencyValue;
            protected bool IsIntegerValue = true;

            public bool IsInteger => IsIntegerValue;
            public int Count => SampleCountValue;
            public double Minimum => MinimumValue;
            public double Maximum => MaximumValue;
            public double Sum => SumValue;
            public double Mean => MeanValue;
            public double Variance => PopulationVarianceValue;
            public double StandardDeviation => StandardDeviationValue;
            public double SampleVariance => SampleVarianceValue;
            public double CoefficientOfVariation => CoefficientOfVariationValue;
            public double Skewness => SkewnessValue;
            public double Kurtosis => KurtosisValue;
            public double ExcessKurtosis => ExcessKurtosisValue;
            public double Range => RangeValue;
            public double MeanAbsoluteDeviation => MeanAbsoluteDeviationValue;
            protected int ModeFrequency => ModeFrequencyValue;
            public List<double> Modes => ModesValue;
            public double Median => MedianValue;
            public double FirstQuartile => FirstQuartileValue;
            public double SecondaryMedian => SecondaryMedianValue;
            public double ThirdQuartile => ThirdQuartileValue;
            public double InterquartileRange => InterquartileRangeValue;

            public DescriptiveStats(double[] values, int modeCount = 3)
            {
                Calculate(values, modeCount);
            }
            public DescriptiveStats(List<double> values, int modeCount = 3)
            {
                Calculate(values.ToArray(), modeCount);
            }
            /// <summary>
            /// Values must be sorted ascending, because the minimum, maximum, percentiles and the
            /// run-length mode counts all depend on it. With no values it returns at once, and
            /// every statistic stays zero with no modes.
            /// </summary>
            private void Calculate(double[] values, int modeCount = 3)
            {
                SampleCountValue = values.Length;

                if (SampleCountValue == 0)
                {
                    return;
                }
                MinimumValue = values[0];
                MaximumValue = values[SampleCountValue - 1];
                RangeValue = MaximumValue - MinimumValue;


                MedianValue = Percentile(values, 0.5);
                FirstQuartileValue = Percentile(values, .25);
                SecondaryMedianValue = MedianValue;
                ThirdQuartileValue = Percentile(values, .75);
                InterquartileRangeValue = ThirdQuartileValue - FirstQuartileValue;

                Dictionary<double, int> uniqueValues = new Dictionary<double, int>();
                double p = double.MinValue;
                double pow3 = 0;
                double pow4 = 0;

                for (int i = 0; i < SampleCountValue; i++)
                {
                    double v = values[i];

                    IsIntegerValue = IsIntegerValue && NumericHelper.IsWhole(v);

                    SumValue += v;

                    // Counting runs of equal neighbours only works on sorted input; the first
                    // element of each run resets its count to 1.
                    if (i == 0 || v != p)
                    {
                        uniqueValues[v] = 1;
                    }
                    else
                    {
                        uniqueValues[v] += 1;
                    }
                    p = v;
                }
                var twiceMode = uniqueValues.ToList();

                // Sorting by frequency descending puts the most frequent values first. List.Sort
                // is not stable, so among tied values, which ones fill the modeCount slots is not
                // fixed.
                twiceMode.Sort((a, b) => b.Value.CompareTo(a.Value));
                ModeFrequencyValue = twiceMode[0].Value;
                // Collects values sharing the top frequency, stopping at the first lower frequency
                // or once modeCount modes are held; e.g. counts {2:3, 5:3, 7:1} give modes 2 and 5
                // with frequency 3.
                foreach (var item in twiceMode)
                {
                    if (item.Value != ModeFrequencyValue)
                    {
                        break;
                    }

                    if (ModesValue.Count >= modeCount)
                    {
                        break;
                    }
                    ModesValue.Add(item.Key);
                }

                MeanValue = SumValue / SampleCountValue;
                MeanAbsoluteDeviationValue = 0;
                PopulationVarianceValue = 0;
                // This second pass runs once the mean is known and accumulates the squared, cubed
                // and fourth-power deviations and the absolute deviations.
                for (int i = 0; i < SampleCountValue; i++)
                {
                    double v = values[i];
                    pow3 += Math.Pow(v - MeanValue, 3);
                    pow4 += Math.Pow(v - MeanValue, 4);
                    PopulationVarianceValue += Math.Pow(v - MeanValue, 2);
                    MeanAbsoluteDeviationValue += Math.Abs(v - MeanValue);
                }
                pow3 /= SampleCountValue;
                pow4 /= SampleCountValue;
                // Taken before the division below, so the same sum of squares yields both the n -
                // 1 and the n denominators.
                SampleVarianceValue = PopulationVarianceValue / (SampleCountValue - 1);
                PopulationVarianceValue /= SampleCountValue;

                StandardDeviationValue = Math.Sqrt(PopulationVarianceValue);
                MeanAbsoluteDeviationValue /= SampleCountValue;
                // Expressed as a percentage: standard deviation 2 with mean 8 gives 25.
                CoefficientOfVariationValue = StandardDeviationValue * 100 / MeanValue;
                // Moment ratios on the population variance: skewness is m3 / σ³ and kurtosis is m4
                // / σ⁴, and excess kurtosis subtracts the normal distribution's 3.
                SkewnessValue = pow3 / Math.Pow(StandardDeviationValue, 3);
                KurtosisValue = pow4 / Math.Pow(StandardDeviationValue, 4);
                ExcessKurtosisValue = KurtosisValue - 3;

                // Any non-whole value makes exact modes meaningless, so they are replaced by one
                // estimate from 1 + floor(log2 n) equal-width bins; e.g. 20 values give 5 bins.
                if (!IsIntegerValue)
                {
                    ModesValue.Clear();
                    int nbins = 1 + (int)Math.Log(values.Count(), 2);

                    var mode = EstimateMode(new Binner(values, nbins));
                    ModesValue.Add(mode.Item1);
                    ModeFrequencyValue = mode.Item2;
                }




            }
            /// <summary>
            /// Uses the n - 1 denominator and throws for null or fewer than two values; unlike
            /// Calculate it needs no sorting.
            /// </summary>
            public static double SampleStandardDeviation(double[] values)
            {
                if (values == null || values.Length < 2)
                {
                    throw new System.ArgumentException(StringTable.InsufficientDataMessage());
                }

                double avg = values.Average();
                double sum = values.Sum(d => (d - avg) * (d - avg));
                double variance = sum / (values.Length - 1);
                return System.Math.Sqrt(variance);

            }
            /// <summary>
            /// Same as above with denominator n, and it also requires at least two values.
            /// </summary>
            public static double PopulationStandardDeviation(double[] values)
            {
                if (values == null || values.Length < 2)
                {
                    throw new System.ArgumentException(StringTable.InsufficientDataMessage());
                }

                double avg = values.Average();
                double sum = values.Sum(d => (d - avg) * (d - avg));
                double variance = sum / (values.Length);
                return System.Math.Sqrt(variance);

            }
            /// <summary>
            /// Interpolates linearly between the two ranks around p * (n - 1) of a sorted array,
            /// with p from 0 to 1; e.g. [1,2,3,4] at p = 0.25 gives position 0.75 and 1 + (2 - 1) *
            /// 0.75 = 1.75.
            /// </summary>
            public static double Percentile(double[] values, double p)
            {
                double position = p * (values.Length - 1);

                int lowerIndex = (int)Math.Floor(position);
                int upperIndex = (int)Math.Ceiling(position);

                double lowerValue = values[lowerIndex];
                double upperValue = values[upperIndex];

                return lowerValue + (upperValue - lowerValue) * (position - lowerIndex);

            }
            /// <summary>
            /// Keys come from StringTable; the mode entry is NaN when no mode was found, as for an
            /// empty sample.
            /// </summary>
            public Dictionary<string, double> ToSummary()
            {
                return new Dictionary<string, double>()
                {
                    [StringTable.MeanLabel()] = Mean,
                    [StringTable.MedianLabel()] = Median,
                    [StringTable.ModeLabel()] = Modes.Count == 0 ? double.NaN : Modes[0],
                    [StringTable.VarianceLabel()] = Variance,
                    [StringTable.SkewnessLabel()] = Skewness,
                    [StringTable.ExcessKurtosisLabel()] = ExcessKurtosis,
                };

            }
            /// <summary>
            /// Interpolated mode of grouped data. It takes the first bin with the highest count and
            /// shifts from its lower edge by (f - f_prev) * width / (2f - f_prev - f_next),
            /// treating missing neighbours as count 0; e.g. counts 2,5,3 with the peak bin from 10
            /// to 12 give 10 + 3 * 2 / 5 = 11.2.
            /// </summary>
            public static Tuple<double, int> EstimateMode(Binner binning)
            {
                var bins = binning.Bins.ToList();

                Bin max = bins[0];
                foreach (var bin in bins)
                {
                    if (bin.Count > max.Count)
                    {
                        max = bin;
                    }
                }
                // Bin has no equality override, so IndexOf finds this exact instance.
                var index = bins.IndexOf(max);
                double x = max.Count;
                double x1 = 0;
                double x2 = 0;

                if (index > 0)
                {
                    x1 = bins[index - 1].Count;
                }
                if (index < bins.Count - 1)
                {
                    x2 = bins[index + 1].Count;
                }

                double mode = max.Lower + (x - x1) * max.Width / ((2 * x) - x1 - x2);


                return new Tuple<double, int>(mode, (int)max.Count);

            }
            /// <summary>
            /// Weights the median twice: quartiles 2, 4 and 6 give (2 + 8 + 6) / 4 = 4.
            /// </summary>
            public static double Trimean(double[] values)
            {
                double q1, q2, q3;
                q1 = Percentile(values, .25);
                q2 = Percentile(values, .5);
                q3 = Percentile(values, .75);

                return (q1 + 2 * q2 + q3) / 4;
            }
            /// <summary>
            /// func is applied both to the input and to the sorted absolute deviations, so it must
            /// expect a sorted array. A single value returns 0.
            /// </summary>
            public static double AbsoluteDeviationFrom(double[] values, Func<double[], double> func)
            {
                if (values.Length == 1)
                {
                    return 0;
                }

                double ave = func(values);

                List<double> tmpList = new List<double>();

                foreach (var val in values)
                {
                    tmpList.Add(System.Math.Abs(val - ave));
                }
                tmpList.Sort();

                return func(tmpList.ToArray());
            }
            /// <summary>
            /// Median of the distances from the median; e.g. [1,2,3,4,10] has median 3, sorted
            /// deviations 0,1,1,2,7 and result 1.
            /// </summary>
            public static double MedianAbsoluteDeviation(double[] values)
            {
                return AbsoluteDeviationFrom(values, (val) => Percentile(val, .5));
            }
            /// <summary>
            /// With several tied exact modes this is the one added last, and after the non-integer
            /// path it is the single estimate. Returns NaN when there are none.
            /// </summary>
            public double LastMode()
            {
                if (Modes.Count == 0)
                {
                    return double.NaN;
                }
                return Modes[Modes.Count - 1];
            }
        }
        internal class NumericHelper
        {
            /// <summary>
            /// Non-finite values map to StringTable texts. Finite values pick one of three
            /// StringTable-based formats by magnitude, and an absolute value of exactly 1 falls
            /// into the last branch.
            /// </summary>
            public static string FormatNumber(double d, int decimalPlaces = 5)
            {
                if (double.IsNaN(d))
                {
                    return StringTable.GetString38();
                }
                if (double.IsPositiveInfinity(d))
                {
                    return StringTable.GetString39();
                }
                if (double.IsNegativeInfinity(d))
                {
                    return StringTable.GetString40();
                }

                // Below 1, a fixed number of zero places is used and then trimmed. Above one
                // million, an exponent format is used. Otherwise decimal places shrink as integer
                // digits grow; e.g. 123.456 with 5 places has 3 integer digits and keeps at most 2
                // '#' places.
                if (Math.Abs(d) < 1)
                {
                    return d.ToString(StringTable.GetString41() + new string('0', decimalPlaces))
                            .TrimEnd('0')  // 末尾の0を削除
                            .TrimEnd('.'); // 末尾の. を削除 (全部0の場合の対応)
                }
                else if (Math.Abs(d) > 1000000) // Some arbitrary threshold to decide when to switch to exponential format
                {
                    // 指数表記に変更
                    return d.ToString(StringTable.GetString42());
                }
                else
                {
                    // 整数部の桁数を計算
                    int integerDigits = (int)Math.Floor(Math.Log10(Math.Abs(d))) + 1;
                    // 少数部の桁数を計算
                    int decimalDigits = Math.Max(0, decimalPlaces - integerDigits);
                    // 少数部桁数調整
                    return d.ToString(StringTable.GetString41() + new string('#', decimalDigits));
                }
            }
            /// <summary>
            /// Ratio of two fixed polynomials in t; t = 0 gives 0 because the numerator has a
            /// factor of t.
            /// </summary>
            public static double CorrectionFactor(double t)
            {

                double x1 = 5 * t * (1302 * t * t - 573 * t + 697);
                double x2 = 6 * (1085 * Math.Pow(t, 4) - 1020 * Math.Pow(t, 3) + 910 * Math.Pow(t, 2) - 285 * t + 27);
                double x = x1 / x2;
                return x;
            }
            /// <summary>
            /// Counts occurrences of each distinct value in any order, unlike the run counting in
            /// Calculate.
            /// </summary>
            public static Dictionary<double, int> CountFrequencies(IEnumerable<double> values)
            {

                Dictionary<double, int> count = new Dictionary<double, int>();
                foreach (var value in values)
                {
                    if (count.ContainsKey(value))
                    {
                        count[value]++;
                    }
                    else
                    {
                        count[value] = 1;
                    }
                }

                return count;
            }
            /// <summary>
            /// Floor and ceiling match only for whole numbers. NaN never compares equal, so it
            /// returns false, while infinities return true.
            /// </summary>
            public static bool IsWhole(double val)
            {
                return Math.Floor(val) == Math.Ceiling(val);
            }
        }
}
