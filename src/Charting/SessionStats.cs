/*
 * Holds counts and score totals taken from a Quiz, or reloaded from a dictionary, together with
 * per-subject StatEntry values, and derives adjusted values from them. adjustedTime and
 * adjustedRate start as copies of total and maxTotal. ApplyRatio and ApplyRate overwrite them with
 * rescaled whole numbers, and ResetAdjusted restores them. ToDictionary writes either the raw or
 * the adjusted pair under the keys the dictionary constructor reads back.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Dynamic;
using Support;

namespace Charting
{

    class SessionStats
    {
        public string Label;
        public string Category = StringTable.GetString11();
        private int sets;
        private int minutes;
        private int count;
        private int penalties;
        public string Notes;
        private double total;
        private double maxTotal;
        private int duration;
        Dictionary<string, StatEntry> entries = new Dictionary<string, StatEntry>();
        double adjustedRate;
        double adjustedTime;
        private bool active = true;

        public bool IsActive()
        {
            return active;
        }

        public bool IsInactive()
        {
            return !active;
        }

        public int Sets()
        {
            return sets;
        }

        /// <summary>
        /// True only when minutes is above 0.
        /// </summary>
        public bool HasMinutes()
        {
            return minutes <= 0 ? false : true;
        }

        public int Minutes()
        {
            return minutes;
        }

        public double AdjustedTime()
        {
            return adjustedTime;
        }

        public double AdjustedRate()
        {
            return adjustedRate;
        }

        public int Count()
        {
            return count;
        }

        public int Penalties()
        {
            return penalties;
        }

        public int Duration()
        {
            return duration;
        }

        public Dictionary<string, StatEntry> Entries()
        {
            return entries;
        }

        /// <summary>
        /// The fields take the quiz's counts directly: sets gets the item count, minutes the
        /// answered count, count the correct count, penalties the partial count and duration the
        /// total attempts. Each subject's score array becomes a StatEntry.
        /// </summary>
        public SessionStats(Quiz quiz)
        {
            Label = quiz.SubjectName;
            Category = quiz.FolderName;

            sets = quiz.GetItemCount();
            minutes = quiz.GetAnsweredCount();
            count = quiz.GetCorrectCount();
            penalties = quiz.GetPartialCount();

            total = quiz.GetTotalScore();
            maxTotal = quiz.GetTotalMaxScore();

            duration = quiz.GetTotalAttempts();
            entries = new Dictionary<string, StatEntry>();

            Dictionary<string, double[]> scores = quiz.GetScoresBySubject();
            foreach (string key in scores.Keys)
            {
                entries[key] = new StatEntry(key, scores[key]);
            }
            ResetAdjusted();
        }

        /// <summary>
        /// Every key read here must be present, because the indexer throws on a missing one. Only a
        /// null category value is tolerated; it leaves Category at its initial value. Active is
        /// read from the dictionary, whereas the quiz constructor leaves it true.
        /// </summary>
        public SessionStats(Dictionary<string, object> data)
        {
            sets = Convert.ToInt32(data[StringTable.SetsKey()]);
            Label = data[StringTable.LabelKey()].ToString();

            if (data[StringTable.CategoryKey()] != null)
            {
                Category = data[StringTable.CategoryKey()].ToString();
            }

            duration = Convert.ToInt32(data[StringTable.DurationKey()]);

            count = Convert.ToInt32(data[StringTable.CountKey()]);
            penalties = Convert.ToInt32(data[StringTable.PenaltiesKey()]);
            active = Convert.ToBoolean(data[StringTable.ActiveKey()]);

            total = Convert.ToDouble(data[StringTable.TotalKey()]);
            maxTotal = Convert.ToDouble(data[StringTable.MaxTotalKey()]);

            minutes = Convert.ToInt32(data[StringTable.MinutesKey()]);

            // Each array needs at least three elements, since StatEntry reads indexes 0 to 2.
            Dictionary<string, double[]> scores = Alerts.JsonListHelper.GetValue<Dictionary<string, double[]>>(data, StringTable.EntriesKey());
            entries = new Dictionary<string, StatEntry>();
            foreach (string key in scores.Keys)
            {
                entries[key] = new StatEntry(key, scores[key]);
            }
            ResetAdjusted();
        }

        public void ResetAdjusted()
        {
            adjustedTime = total;
            adjustedRate = maxTotal;
        }

        /// <summary>
        /// With adjusted true, adjustedTime and adjustedRate are written under the total and
        /// max-total keys, so a reload treats them as the raw totals.
        /// </summary>
        public Dictionary<string, object> ToDictionary(bool adjusted = false)
        {
            Dictionary<string, object> result = new Dictionary<string, object>();
            result[StringTable.SetsKey()] = sets;
            result[StringTable.LabelKey()] = Label;
            result[StringTable.CategoryKey()] = Category;
            result[StringTable.DurationKey()] = duration;
            result[StringTable.CountKey()] = count;
            result[StringTable.PenaltiesKey()] = penalties;
            result[StringTable.ActiveKey()] = active;
            result[StringTable.TotalKey()] = adjusted ? adjustedTime : total;
            result[StringTable.MaxTotalKey()] = adjusted ? adjustedRate : maxTotal;
            result[StringTable.MinutesKey()] = minutes;

            Dictionary<string, double[]> scores = new Dictionary<string, double[]>();

            foreach (string key in entries.Keys)
            {
                scores[key] = entries[key].ToArray();
            }

            result[StringTable.EntriesKey()] = scores;

            return result;
        }

        /// <summary>
        /// Returns 0 when duration is 0. Otherwise it returns 60 times count over duration, rounded
        /// to one decimal with halves away from zero. E.g. count 5 and duration 7 give 300/7 =
        /// 42.857, which becomes 42.9.
        /// </summary>
        public double RatePerMinute()
        {
            if (duration == 0)
            {
                return 0;
            }

            return Math.Round(60d * count / duration, 1, MidpointRounding.AwayFromZero);
        }

        /// <summary>
        /// E.g. count 8, penalties 2 and factor 0.5 give 3.
        /// </summary>
        public double ScaleNetCount(double factor)
        {
            return (count - penalties) * factor;
        }


        /// <summary>
        /// Subtracts the scaled net count from total and floors the result at 0. It then scales
        /// that value and maxTotal by scale/divisor. E.g. total 10, net count 3, maxTotal 12, scale
        /// 100 and divisor 20 give adjustedTime 35 and adjustedRate 60. Math.Round here rounds
        /// halves to even.
        /// </summary>
        public void ApplyRatio(int scale, double divisor, double penaltyFactor)
        {
            double net = Math.Max(0, total - ScaleNetCount(penaltyFactor));

            adjustedTime = (int)Math.Round(net * scale / divisor);
            adjustedRate = (int)Math.Round(maxTotal * scale / divisor);
        }

        /// <summary>
        /// Expresses the floored net value as a proportion of maxTotal multiplied by scale, and
        /// sets adjustedRate to scale. E.g. net 7, maxTotal 20 and scale 100 give adjustedTime 35.
        /// </summary>
        public void ApplyRate(int scale, double penaltyFactor)
        {
            double net = Math.Max(0, total - ScaleNetCount(penaltyFactor));

            adjustedTime = (int)Math.Round(net * scale / maxTotal);
            adjustedRate = scale;
        }
    }
}
