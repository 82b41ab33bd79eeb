/*
 * Holds one group's or subject's label, score, weight and count, built from explicit values, a
 * three-number array or a dictionary. ToArray and ToDictionary write the same layouts that the
 * array and dictionary constructors read, so the values round-trip.
 */
using System;
using System.Collections.Generic;
using System.Dynamic;
using Support;

namespace Charting
{
    class StatEntry
    {
        private string label = StringTable.GetString11();
        private double score;
        private double weight;
        private int count;

        public string Label()
        {
            return label;
        }

        public double Score()
        {
            return score;
        }

        public double Weight()
        {
            return weight;
        }

        public int Count()
        {
            return count;
        }

        public StatEntry(string label, double score, double weight, int count)
        {
            this.label = label;
            this.score = score;
            this.weight = weight;
            this.count = count;
        }

        /// <summary>
        /// values[0] is the score, values[1] the weight and values[2] the count. Convert.ToInt32
        /// rounds the count to the nearest whole number, with halves going to even.
        /// </summary>
        public StatEntry(string label, double[] values)
        {
            this.label = label;
            score = values[0];
            weight = values[1];
            count = Convert.ToInt32(values[2]);
        }

        /// <summary>
        /// Reads the same keys that ReportSession.SummarizeByGroup writes, so its summaries load
        /// directly.
        /// </summary>
        public StatEntry(Dictionary<string, object> data)
        {
            label = data[StringTable.GroupKey()].ToString();
            score = Convert.ToDouble(data[StringTable.ScoreKey()]);
            weight = Convert.ToDouble(data[StringTable.WeightKey()]);
            count = Convert.ToInt32(data[StringTable.EntryCountKey()]);
        }

        public string ToHtml()
        {
            // Concatenates the label and the three numbers, as they are, into a one-row table.
            return "<table border=1 class='result-table' width='100%'><tr><td>" + label + "</td><td>" + score + "</td><td>" + weight + "</td><td>" + count + "</td></tr></table>";
        }

        public double[] ToArray()
        {
            return new double[] { score, weight, count };
        }

        public Dictionary<string, object> ToDictionary()
        {
            return new Dictionary<string, object>
            {
                [StringTable.GroupKey()] = label,
                [StringTable.ScoreKey()] = score,
                [StringTable.WeightKey()] = weight,
                [StringTable.EntryCountKey()] = count
            };
        }

    }
}
