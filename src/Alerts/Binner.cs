/*
 * Splits a sequence of doubles into contiguous Bin ranges with counts. It does this either as
 * equal-width intervals over the data range or with edges at evenly spaced percentiles of the
 * sorted data. Fit records the method and dispatches to one of the two builders, and each builder
 * replaces the Bins array and the stored minimum and maximum. MergeSparseBins can be called
 * afterwards to fold empty bins into their neighbours. The parameterless constructor leaves an
 * empty Bins array and zero bounds until Fit runs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Charting;
using Welnora.Maths;

namespace Alerts
{
        internal class Binner
        {
            BinningMethod binmethod;
            private double minValue;
            private double maxValue;

            public BinningMethod Method
            {
                get => binmethod;
            }

            public double MinValue
            {
                get => minValue;
            }

            public double MaxValue
            {
                get => maxValue;
            }

            public Bin[] Bins => binsValues;
            public int BinCount => binsValues.Length;
            public Binner()
            {

            }

            private Bin[] binsValues = new Bin[0];


            public Binner(IEnumerable<double> values, int numBins, BinningMethod binningMethod = BinningMethod.EqualWidth)
            {
                Fit(values, numBins, binningMethod);
            }
            /// <summary>
            /// Any method other than EqualWidth falls through to the percentile builder.
            /// </summary>
            public void Fit(IEnumerable<double> values, int numBins, BinningMethod binningMethod)
            {
                binmethod = binningMethod;


                if (binningMethod.Equals(BinningMethod.EqualWidth))
                {
                    BinningByEqualWidth(values, numBins);
                    return;
                }


                BinningByEqualFreq(values, numBins);
            }
            private void BinningByEqualWidth(IEnumerable<double> values, int numBins)
            {

                int count = values.Count();

                // Never more bins than values; e.g. 3 values with numBins 10 give 3 bins.
                numBins = Math.Min(numBins, count);

                double minValue = values.Min();
                double maxValue = values.Max();

                double binWidth = (maxValue - minValue) / numBins;

                int[] freq = new int[numBins];

                // Zero width means every value is equal, so all of them are counted in the first
                // bin instead of dividing by zero.
                if (binWidth == 0)
                {
                    freq[0] = count;
                }
                else
                {
                    foreach (double value in values)
                    {
                        // Truncation gives the bin index, and the clamp puts the maximum (whose
                        // index would equal numBins) into the last bin; e.g. range 0 to 10 in 5
                        // bins has width 2, so 7 maps to 3 and 10 maps to 4.
                        int binIndex = (int)Math.Min(numBins - 1, (int)((value - minValue) / binWidth));
                        freq[binIndex]++;
                    }
                }


                binsValues = new Bin[numBins];

                for (int i = 0; i < numBins; i++)
                {
                    binsValues[i] = new Bin(minValue + binWidth * i, minValue + binWidth * (i + 1), freq[i]);
                }

                this.minValue = minValue;
                this.maxValue = maxValue;
            }

            private void BinningByEqualFreq(IEnumerable<double> values, int numBins)
            {
                List<double> valuesList = values.ToList();
                valuesList.Sort();

                double[] valueArray = valuesList.ToArray(); //整列対象

                int nCount = valuesList.Count;

                minValue = valuesList[0];
                maxValue = valuesList[nCount - 1];

                // Every bin receives this same share instead of a counted number of members; e.g.
                // 10 values in 4 bins give 2.5 per bin.
                double freq = nCount / (double)numBins;

                binsValues = new Bin[numBins];

                double freqInterval = 1f / numBins;
                binsValues = new Bin[numBins];


                // Percentile needs the sorted array. Edges sit at p = 1/numBins, 2/numBins and so
                // on, and each upper edge becomes the next lower edge, so bins run contiguously
                // from the minimum to the maximum.
                double lowerBound = DescriptiveStats.Percentile(valueArray, 0);
                for (int i = 0; i < numBins; i++)
                {
                    double upperBound = DescriptiveStats.Percentile(valueArray, freqInterval * (i + 1));
                    binsValues[i] = new Bin(lowerBound, upperBound, freq); // ※区間は左側が閉, 右側が開
                    lowerBound = upperBound;
                }
            }



            /// <summary>
            /// Walks the bins in order, carrying the lower edge and count forward until a bin with
            /// a nonzero count is reached, so empty bins are absorbed into the next non-empty one.
            /// E.g. counts 0,0,3,1 give two bins with counts 3 and 1, the first spanning the first
            /// three ranges. Empty bins after the last non-empty one are not added.
            /// </summary>
            public void MergeSparseBins()
            {
                List<Bin> joinedBinValues = new List<Bin>();
                double min = 0;
                double max = 0;

                double freq = 0;

                int i = 0;
                foreach (Bin binValue in binsValues)
                {
                    if (i == 0)
                    {
                        min = binValue.Lower;
                    }
                    max = binValue.Upper;
                    freq += binValue.Count;
                    if (freq > 0)
                    {
                        joinedBinValues.Add(new Bin(min, max, freq));
                        freq = 0;
                        min = max;
                    }

                    i++;
                }

                binsValues = joinedBinValues.ToArray();
            }
        }
}
