/*
 * Takes a snapshot of a ReportSession, or reloads one from a dictionary, keeping its totals and
 * per-group StatEntry values, and renders them as an HTML summary. The stored totals are set only
 * by the constructors. Score and value are working copies that ScaleTo rescales and ResetScores
 * copies back from the totals. Percent, the rounded getters, ScoreText and BuildReport read the
 * working copies, and ToDictionary writes either the totals or the copies.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Text;
using System.Net;
using Support;
using Alerts;
using App.Services;

namespace Charting
{
    class ReportSummary
    {
        private string title = StringTable.GetString11();
        private string subtitle = StringTable.GetString11();
        private string sourceName = StringTable.GetString11();
        private int timestamp;
        private string tag = StringTable.GetString11();
        private string owner = StringTable.GetString11();
        /// <summary>
        /// totalValue and totalScore keep the totals as loaded. The value and score fields below
        /// start equal to them, and those are the ones ScaleTo changes.
        /// </summary>
        double totalValue;
        double totalScore;
        private int itemCount;
        double value;
        double score;

        public string Title()
        {
            return title;
        }

        public string Subtitle()
        {
            return subtitle;
        }

        public string SourceName()
        {
            return sourceName;
        }

        public int Timestamp()
        {
            return timestamp;
        }

        public string Tag()
        {
            return tag;
        }

        public string Owner()
        {
            return owner;
        }

        public int ItemCount()
        {
            return itemCount;
        }

        public double Value()
        {
            return value;
        }

        public double Score()
        {
            return score;
        }

        /// <summary>
        /// Gives score as a percentage of value, e.g. 15 of 20 gives 75. Returns 0 instead of
        /// dividing when value is 0.
        /// </summary>
        public double Percent()
        {
            if (Value() == 0)
            {
                return 0;
            }

            return (100 * Score()) / Value();
        }

        /// <summary>
        /// The cast truncates toward zero, so 66.67 becomes 66, not 67. ScoreRounded and
        /// ValueRounded below do the same.
        /// </summary>
        public int PercentRounded()
        {
            return (int)Percent();
        }

        public int ScoreRounded()
        {
            return (int)Score();
        }

        public int ValueRounded()
        {
            return (int)Value();
        }

        Dictionary<string, StatEntry> entries = new Dictionary<string, StatEntry>();

        public Dictionary<string, StatEntry> Entries()
        {
            return entries;
        }

        /// <summary>
        /// Session totals come from TotalValue and ValidTotal, and entries come from
        /// SummarizeByGroup, whose keys match those the StatEntry dictionary constructor reads. A
        /// session timestamp of 0 is replaced by the current time here, so the summary stores a
        /// fixed moment. ResetScores runs last so that score and value start equal to the totals.
        /// </summary>
        public ReportSummary(ReportSession session, string title, string subtitle = "")
        {
            this.title = title;
            this.subtitle = subtitle;

            sourceName = session.Name();
            timestamp = session.Timestamp() == 0 ? (int)TimeConverter.PhpNowTimestamp() : session.Timestamp();

            tag = session.Tag();
            owner = session.Owner();

            totalValue = session.TotalValue();
            totalScore = session.ValidTotal();

            itemCount = session.Items().Count();

            Dictionary<string, Dictionary<string, object>> groups = session.SummarizeByGroup();
            foreach (string key in groups.Keys)
            {
                entries[key] = new StatEntry(groups[key]);
            }

            ResetScores();
        }

        /// <summary>
        /// The title, name, tag, owner, timestamp, value, score, item count and groups keys are
        /// required. A missing subtitle keeps the field's initial value. The owner, timestamp and
        /// score keys are the summary-specific ones, not the keys ReportSession uses.
        /// </summary>
        public ReportSummary(Dictionary<string, object> data)
        {
            title = data[StringTable.TitleKey()].ToString();
            sourceName = data[StringTable.NameKey()].ToString();
            if (data.ContainsKey(StringTable.SubtitleKey()))
            {
                subtitle = data[StringTable.SubtitleKey()].ToString();
            }

            tag = data[StringTable.TagKey()].ToString();
            owner = data[StringTable.SummaryOwnerKey()].ToString();
            timestamp = Convert.ToInt32(data[StringTable.SummaryTimestampKey()]);
            totalValue = Convert.ToDouble(data[StringTable.ValueKey()]);
            totalScore = Convert.ToDouble(data[StringTable.SummaryScoreKey()]);
            itemCount = Convert.ToInt32(data[StringTable.ItemCountKey()]);

            Dictionary<string, Dictionary<string, object>> groups = JsonListHelper.GetValue<Dictionary<string, Dictionary<string, object>>>(data , StringTable.GroupsKey());
            foreach (string key in groups.Keys)
            {
                entries[key] = new StatEntry(groups[key]);
            }

            ResetScores();
        }

        /// <summary>
        /// Undoes any ScaleTo by copying the totals back into the working score and value; Reset
        /// does exactly this.
        /// </summary>
        public void ResetScores()
        {
            score = totalScore;
            value = totalValue;
        }


        public void Reset()
        {
            ResetScores();
        }

        public string FormattedTime()
        {
            DateTime time = TimeConverter.GetDateTime(timestamp > 0 ? timestamp : TimeConverter.PhpNowTimestamp());
            return time.ToLocalTime().ToString(StringTable.DateFormat());
        }


        /// <summary>
        /// Always computes from the stored totals, so repeated calls do not compound. E.g.
        /// totalScore 15, totalValue 20 and target 100 give score 75 and value 100, and Percent
        /// stays 75.
        /// </summary>
        public void ScaleTo(int target)
        {
            score = totalScore / totalValue * target;
            value = target;
        }

        public string ScoreText()
        {
            return Score().ToString() + StringTable.GetString17() + Value().ToString();
        }

        /// <summary>
        /// With scaled true, the working score and value are written under the total keys. A
        /// summary rebuilt from that dictionary then takes the scaled numbers as its totals.
        /// </summary>
        public Dictionary<string, object> ToDictionary(bool scaled = false)
        {
            Dictionary<string, object> result = new Dictionary<string, object>();

            result[StringTable.TitleKey()] = title;
            result[StringTable.SubtitleKey()] = subtitle;
            result[StringTable.NameKey()] = sourceName;
            result[StringTable.SummaryOwnerKey()] = owner;
            result[StringTable.SummaryTimestampKey()] = timestamp;
            result[StringTable.TagKey()] = tag;
            result[StringTable.SummaryScoreKey()] = scaled ? score : totalScore;
            result[StringTable.ValueKey()] = scaled ? value : totalValue;
            result[StringTable.ItemCountKey()] = itemCount;

            Dictionary<string, Dictionary<string, object>> groups = new Dictionary<string, Dictionary<string, object>>();
            foreach (string key in entries.Keys)
            {
                groups[key] = entries[key].ToDictionary();
            }
            result[StringTable.GroupsKey()] = groups;

            return result;
        }

        /// <summary>
        /// The score line prints score and value truncated to whole numbers, plus PercentRounded.
        /// The group table appears only when there is more than one entry, sorted by score from
        /// highest down. OrderByDescending is a stable sort, so equal scores keep their enumeration
        /// order.
        /// </summary>
        public string BuildReport()
        {
            StringBuilder report = new StringBuilder();

            report.AppendLine(StringTable.HeaderLine20());
            report.AppendLine(StringTable.HeaderLine03());
            report.AppendLine(StringTable.HeaderLine04());
            report.AppendLine(StringTable.HeaderLine21());
            report.AppendLine(StringTable.HeaderLine06());
            report.AppendLine(StringTable.HeaderLine22());
            report.AppendLine(StringTable.HeaderLine08());
            report.AppendLine(StringTable.HeaderLine23());
            report.AppendLine(StringTable.HeaderLine24());
            report.AppendLine(StringTable.HeaderLine25());
            report.AppendLine(StringTable.HeaderLine12());
            report.AppendLine(StringTable.HeaderLine14());
            report.AppendLine(StringTable.HeaderLine15());
            report.AppendLine(StringTable.HeaderLine16());
            report.AppendLine(StringTable.HeaderLine26());
            report.AppendLine(StringTable.SourceLabel() + WebUtility.HtmlEncode(SourceName()) + StringTable.FieldEnd());
            report.AppendLine(StringTable.SummaryDateLabel() + FormattedTime() + StringTable.FieldEnd());
            report.AppendLine(StringTable.SummaryTagLabel() + WebUtility.HtmlEncode(Tag()) + StringTable.FieldEnd());
            report.AppendLine(StringTable.SummaryOwnerLabel() + WebUtility.HtmlEncode(Owner()) + StringTable.FieldEnd());
            report.AppendLine(StringTable.SummaryScoreLabel() + ((int)score).ToString() + StringTable.ScoreSeparator() + ((int)value).ToString() + StringTable.PercentPrefix() + PercentRounded().ToString() + StringTable.PercentSuffix());
            report.AppendLine(StringTable.SubtitleLabel() + WebUtility.HtmlEncode(subtitle) + StringTable.FieldEnd());
            report.AppendLine(StringTable.SectionEnd());

            if (Entries() != null && Entries().Count > 1)
            {
                report.AppendLine(StringTable.GroupTableHeader01());
                report.AppendLine(StringTable.GroupTableHeader02());
                report.AppendLine(StringTable.GroupTableHeader03());

                List<StatEntry> sorted = Entries().Values.OrderByDescending(entry => entry.Score()).ToList();
                for (int i = 0; i < sorted.Count; i++)
                {
                    StatEntry entry = sorted[i];
                    // Each row shows its 1-based rank, the encoded group label, the score and
                    // weight through Common.FormatValue, and the item count.
                    report.AppendLine(string.Format(StringTable.GroupRowFormat(), i + 1, WebUtility.HtmlEncode(entry.Label()), Common.FormatValue(entry.Score(), 5),
                        Common.FormatValue(entry.Weight(), 5), entry.Count()));

                }

                report.AppendLine(StringTable.SectionEnd());
            }

            report.AppendLine(StringTable.DocumentEnd());
            report.AppendLine(StringTable.HtmlEnd());

            return report.ToString();
        }
    }
}
