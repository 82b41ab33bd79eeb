/*
 * Holds one scored line of a report (name, label, weight, limit, unit and group) behind getter and
 * setter methods. An item is filled either from a Question2 or from a dictionary in the layout
 * ToDictionary writes, so a stored item can be rebuilt with the same values. ReportSession builds,
 * sums and serializes lists of these items.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using Support;

namespace Charting
{
    class ReportItem
    {
        private string name = StringTable.GetString11();
        private string label = StringTable.GetString11();
        /// <summary>
        /// Starts at 1, so an item whose weight is never set still adds 1 to
        /// ReportSession.TotalValue and to its group's weight sum.
        /// </summary>
        private double weight = 1;
        /// <summary>
        /// A negative limit marks the item as not yet scored: IsValid returns false for it, and
        /// ClampedLimit reports 0.
        /// </summary>
        private double limit = -1;
        private string unit = StringTable.GetString11();
        private string group = StringTable.GetString11();

        public string Name()
        {
            return name;
        }

        public void SetName(string value)
        {
            name = value;
        }

        public string Label()
        {
            return label;
        }

        public void SetLabel(string value)
        {
            label = value;
        }

        public double Weight()
        {
            return weight;
        }

        public void SetWeight(double value)
        {
            weight = value;
        }

        public double Limit()
        {
            return limit;
        }

        public void SetLimit(double value)
        {
            limit = value;
        }

        /// <summary>
        /// Negative limits count as zero, e.g. the starting -1 gives 0 while 2.5 stays 2.5.
        /// </summary>
        public double ClampedLimit()
        {
            return Math.Max(0, Limit());
        }

        public string Unit()
        {
            return unit;
        }

        public void SetUnit(string value)
        {
            unit = value;
        }

        public string Group()
        {
            return group;
        }

        public void SetGroup(string value)
        {
            group = value;
        }

        public bool IsValid()
        {
            return Limit() >= 0;
        }

        /// <summary>
        /// Limit and unit keep their initial values here, so the item stays invalid until SetLimit
        /// is given 0 or more.
        /// </summary>
        public ReportItem(Question2 question)
        {
            SetName(question.Key);
            SetLabel(question.Text);
            SetWeight(question.Weight);
            SetGroup(question.Mode);
        }

        /// <summary>
        /// The name, label, value, score and unit keys must all be present, because the indexer
        /// throws KeyNotFoundException otherwise. Only the group key is optional. The value entry
        /// becomes the weight and the score entry becomes the limit.
        /// </summary>
        public ReportItem(Dictionary<string, object> data)
        {
            SetName(data[StringTable.ItemNameKey()].ToString());
            SetLabel(data[StringTable.ItemLabelKey()].ToString());

            SetWeight(Convert.ToDouble(data[StringTable.ValueKey()]));
            SetLimit(Convert.ToDouble(data[StringTable.ScoreKey()]));

            SetUnit(data[StringTable.UnitKey()].ToString());
            if (data.ContainsKey(StringTable.GroupKey()))
            {
                SetGroup(data[StringTable.GroupKey()].ToString());
            }
        }


        /// <summary>
        /// Uses the same keys and the same weight-to-value and limit-to-score mapping as the
        /// dictionary constructor, so the result rebuilds an equal item.
        /// </summary>
        public Dictionary<string, object> ToDictionary()
        {
            return new Dictionary<string, object>
            {
                [StringTable.ItemLabelKey()] = Label(),
                [StringTable.ItemNameKey()] = Name(),
                [StringTable.ValueKey()] = Weight(),
                [StringTable.ScoreKey()] = Limit(),
                [StringTable.UnitKey()] = Unit(),
                [StringTable.GroupKey()] = Group()
            };
        }
    }
}
