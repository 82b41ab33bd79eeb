using System;
using System.Collections.Generic;
using System.Linq;
using Support;

namespace App.Services
{
    /// <summary>
    /// Computes all statistics once, in the constructor; the getters only return the stored values.
    /// </summary>
    class DescriptiveStatistics
    {
        protected int count;
        protected double mean;
        protected double maximum;
        protected double minimum;
        protected double sum;
        protected double variance;
        protected double sampleVariance;
        protected double stdDev;
        protected double coefficientOfVariation;
        protected double skewness;
        protected double kurtosis;
        protected double excessKurtosis;
        protected double range;
        protected double meanAbsoluteDeviation;
        protected double q2;
        protected double median;
        protected double q1;
        protected double q3;
        protected double iqr;
        protected bool allIntegers = true;
        protected List<double> modes = new List<double>();
        protected int modeFrequency;
        private List<KeyValuePair<double, int>> frequencies = new List<KeyValuePair<double, int>>();

        public bool AllIntegers()
        {
            return allIntegers;
        }

        public int Count()
        {
            return count;
        }

        public double Mean()
        {
            return mean;
        }

        public double Maximum()
        {
            return maximum;
        }

        public double Minimum()
        {
            return minimum;
        }

        public double Sum()
        {
            return sum;
        }

        public double Variance()
        {
            return variance;
        }

        public double SampleVariance()
        {
            return sampleVariance;
        }

        public double StdDev()
        {
            return stdDev;
        }

        public double CoefficientOfVariation()
        {
            return coefficientOfVariation;
        }

        public double Skewness()
        {
            return skewness;
        }

        protected int ModeFrequency()
        {
            return modeFrequency;
        }

        public List<double> Modes()
        {
            return modes;
        }

        public double Range()
        {
            return range;
        }

        public double MeanAbsoluteDeviation()
        {
            return meanAbsoluteDeviation;
        }

        public double Median()
        {
            return median;
        }

        public double Kurtosis()
        {
            return kurtosis;
        }

        public double ExcessKurtosis()
        {
            return excessKurtosis;
        }

        public double Q2()
        {
            return q2;
        }

        public double Q1()
        {
            return q1;
        }

        public double Q3()
        {
            return q3;
        }

        public double Iqr()
        {
            return iqr;
        }

        public List<KeyValuePair<double, int>> Frequencies()
        {
            return frequencies;
        }

        public void SetFrequencies(List<KeyValuePair<double, int>> value)
        {
            frequencies = value;
        }

        public DescriptiveStatistics(double[] input, int modesLimit = 3)
        {
            Analyze(input, modesLimit);
        }

        public DescriptiveStatistics(List<double> input, int modesLimit = 3)
        {
            Analyze(input.ToArray(), modesLimit);
        }

        /// <summary>
        /// Expects the input already sorted ascending: minimum, maximum, the percentiles and the
        /// run counting of equal values all rely on that order. An empty array leaves every
        /// statistic at zero.
        /// </summary>
        private void Analyze(
            double[] input,
            int modesLimit = 3)
        {
            var arraySize = input.Length;
            count = arraySize;
            if (arraySize == 0)
            {
                return;
            }
            minimum = input[0];
            maximum = input[arraySize - 1];
            range = maximum - minimum;

            median = Percentile(input, 0.5);
            q1 = Percentile(input, 0.25);
            q2 = median;
            q3 = Percentile(input, 0.75);
            iqr = q3 - q1;
            var modeCheckDict = new Dictionary<double, int>();
            var lastValue = double.MinValue;
            var cummDevnFourth = 0.0;
            var absDeviation = 0.0;

            for (var i = 0; i < arraySize; i++)
            {
                var currentValue = input[i];

                allIntegers = allIntegers && IsWhole(currentValue);
                sum += currentValue;


                // Equal values are counted as consecutive runs, which matches the true frequency
                // only for sorted input.
                if (i == 0 || currentValue != lastValue)
                {
                    modeCheckDict[currentValue] = 1;
                }
                else
                {
                    modeCheckDict[currentValue] += 1;
                }

                lastValue = currentValue;
            }

            frequencies = modeCheckDict.ToList();

            // Sorts by frequency, highest first, so the modes are the leading entries that share
            // the top count.
            frequencies.Sort((firstPair, nextPair) => { return nextPair.Value.CompareTo(firstPair.Value); });

            // Indexing [0] is safe here because the input has at least one value.
            modeFrequency = frequencies[0].Value;

            foreach (var item in frequencies)
            {
                //如果元素出现的次数不是最大次数 或 模态数量是否饱和
                if (item.Value != modeFrequency || modes.Count >= modesLimit)
                {
                    break;
                }

                modes.Add(item.Key);
            }

            mean = sum / arraySize;
            //波动性计算
            var cummDevnThird = 0.0;
            //波动性计算
            var cummDevnSquare = 0.0;
            for (var i = 0; i < arraySize; i++)
            {
                var currentValue = input[i];
                cummDevnThird += Math.Pow(currentValue - mean, 3);
                cummDevnFourth += Math.Pow(currentValue - mean, 4);
                cummDevnSquare += Math.Pow(currentValue - mean, 2);
                absDeviation += Math.Abs(currentValue - mean);
            }

            cummDevnThird /= arraySize;
            cummDevnFourth /= arraySize;
            // Sample variance divides by n - 1; for a single value it is 0 / 0, which gives NaN.
            sampleVariance = cummDevnSquare / (arraySize - 1);
            cummDevnSquare /= arraySize;
            variance = cummDevnSquare;
            stdDev = Math.Sqrt(cummDevnSquare);
            absDeviation /= arraySize;
            meanAbsoluteDeviation = absDeviation;
            // Expressed as a percentage; a mean of zero gives infinity or NaN.
            coefficientOfVariation = stdDev * 100 / mean;
            // Skewness and kurtosis are NaN when every value is equal, because stdDev is then
            // zero.
            skewness = cummDevnThird / Math.Pow(stdDev, 3);
            kurtosis = cummDevnFourth / Math.Pow(stdDev, 4);
            excessKurtosis = kurtosis - 3;
            SetFrequencies(frequencies);
        }

        /// <summary>  
        /// 百分比 （百分位数）  
        /// </summary>  
        /// <param name="a">数据</param>  
        /// <param name="perc">百分位数</param>  
        public static double Percentile(double[] a, double perc)
        {
            // Linear interpolation between the neighbours of the rank. Example: for 4 values and
            // perc 0.25 the rank is 0.75, giving a[0] + 0.75 * (a[1] - a[0]).
            var dblTmp = perc * (a.Length - 1);
            var floorIndex = (int)Math.Floor(dblTmp);
            var ceilingIndex = (int)Math.Ceiling(dblTmp);
            double dblUpper = a[floorIndex];
            double dblLower = a[ceilingIndex];
            //使用插值算法 
            return dblUpper + (dblLower - dblUpper) * (dblTmp - floorIndex);
        }

        public Dictionary<string, double> Summary()
        {
            return new Dictionary<string, double>()
            {
                [StringTable.nys()] = mean,
                [StringTable.nyt()] = median,
                [StringTable.nyu()] = Modes().Count == 0 ? double.NaN : Modes()[0],
                [StringTable.nyv()] = variance,
                [StringTable.nyw()] = skewness,
                [StringTable.nyx()] = excessKurtosis
            };
        }

        /// <summary>
        /// True only for whole numbers; NaN and infinities give false, or equal bounds for
        /// infinity.
        /// </summary>
        public static bool IsWhole(double value)
        {
            return Math.Floor(value) == Math.Ceiling(value);
        }

        public double LastMode()
        {
            if (Modes().Count == 0)
            {
                return double.NaN;
            }
            return Modes()[Modes().Count - 1];
        }
    }
}
