/*
 * Collects a list of ReportItem objects with owner, group, tag, comment, name, number and
 * timestamp data, derives totals and per-group sums from it, and renders an HTML report. A session
 * is filled from a Quiz, from a QuestionSet (through a Quiz built from it), or from a dictionary
 * written by ToDictionary. TotalValue, ValidTotal and SummarizeByGroup all walk the same items
 * list. BuildReport calls FormattedTime, ValidTotal and TotalValue while it writes its header.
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
    class ReportSession
    {
        private string name = StringTable.GetString11();
        private string owner = StringTable.GetString11();
        private string group = StringTable.GetString11();
        private string tag = StringTable.GetString11();
        private string description = string.Empty;
        private string comment = string.Empty;
        /// <summary>
        /// Items() returns this list itself rather than a copy, so callers that add or remove items
        /// change every later total, summary and report.
        /// </summary>
        private List<ReportItem> items = new List<ReportItem>();
        private int number;
        /// <summary>
        /// Stays 0 unless set or loaded. FormattedTime treats 0 or less, and ReportSummary treats
        /// 0, as a request for the current time.
        /// </summary>
        private int timestamp;

        public List<ReportItem> Items()
        {
            return items;
        }

        public int Number()
        {
            return number;
        }

        public void SetNumber(int value)
        {
            number = value;
        }

        public string Name()
        {
            return name;
        }

        public void SetName(string value)
        {
            name = value;
        }

        public string Owner()
        {
            return owner;
        }

        public void SetOwner(string value)
        {
            owner = value;
        }

        public string Group()
        {
            return group;
        }

        public void SetGroup(string value)
        {
            group = value;
        }

        public string Tag()
        {
            return tag;
        }

        public void SetTag(string value)
        {
            tag = value;
        }

        public string Description()
        {
            return description;
        }

        public void SetDescription(string value)
        {
            description = value;
        }

        public string Comment()
        {
            return comment;
        }

        public void SetComment(string value)
        {
            comment = value;
        }

        public int Timestamp()
        {
            return timestamp;
        }

        public void SetTimestamp(int value)
        {
            timestamp = value;
        }

        /// <summary>
        /// Number and timestamp stay 0 here. One item is added per question, in the order
        /// quiz.GetItems yields them.
        /// </summary>
        public ReportSession(Quiz quiz, string description, string tag, string comment, string name)
        {
            SetOwner(quiz.SubjectName);
            SetGroup(quiz.FolderName);
            SetDescription(description);
            SetTag(tag);
            SetComment(comment);
            SetName(name);

            foreach (Question2 question in quiz.GetItems())
            {
                items.Add(new ReportItem(question));
            }

        }

        /// <summary>
        /// Owner comes from the set's name and group from its EffectiveId. The items come from a
        /// Quiz built from the set with the flags passed here, so they follow that quiz's item
        /// order.
        /// </summary>
        public ReportSession(QuestionSet questionSet, string description, string tag, string comment, string name)
        {
            SetOwner(questionSet.Name);
            SetGroup(questionSet.EffectiveId());
            SetDescription(description);
            SetTag(tag);
            SetComment(comment);
            SetName(name);

            Quiz quiz = new Quiz(questionSet, false, false, true, true);

            foreach (Question2 question in quiz.GetItems())
            {
                items.Add(new ReportItem(question));
            }
        }

        /// <summary>
        /// Owner, category and description are required keys, because the indexer throws on a
        /// missing key. Tag, comment, name, number and timestamp are optional and keep their
        /// initial values when absent. The category key fills the session group, while each item
        /// keeps its own group key.
        /// </summary>
        public ReportSession(Dictionary<string, object> data)
        {
            SetOwner(data[StringTable.OwnerKey()].ToString());
            SetGroup(data[StringTable.CategoryKey()].ToString());
            SetDescription(data[StringTable.DescriptionKey()].ToString());
            if (data.ContainsKey(StringTable.TagKey()))
            {
                SetTag(data[StringTable.TagKey()].ToString());
            }

            if (data.ContainsKey(StringTable.CommentKey()))
            {
                SetComment(data[StringTable.CommentKey()].ToString());
            }

            if (data.ContainsKey(StringTable.NameKey()))
            {
                SetName(data[StringTable.NameKey()].ToString());
            }


            if (data.ContainsKey(StringTable.NumberKey()))
            {
                SetNumber(Convert.ToInt32(data[StringTable.NumberKey()]));
            }

            if (data.ContainsKey(StringTable.TimestampKey()))
            {
                SetTimestamp(Convert.ToInt32(data[StringTable.TimestampKey()]));
            }

            // Each dictionary in the items entry becomes a ReportItem through its dictionary
            // constructor, so each one needs that constructor's required keys.
            var itemData = JsonListHelper.ParseList<Dictionary<string, object>>(data, StringTable.ItemsKey());
            foreach (var entry in itemData)
            {
                items.Add(new ReportItem(entry));
            }
        }

        /// <summary>
        /// Writes every field, including the optional ones, under the keys the dictionary
        /// constructor reads. It nests one ReportItem.ToDictionary per item under the items key, so
        /// the result can rebuild the session.
        /// </summary>
        public Dictionary<string, object> ToDictionary()
        {
            Dictionary<string, object> result = new Dictionary<string, object>();
            result[StringTable.OwnerKey()] = Owner();
            result[StringTable.CategoryKey()] = Group();
            result[StringTable.DescriptionKey()] = Description();
            result[StringTable.TagKey()] = Tag();
            result[StringTable.CommentKey()] = Comment();
            result[StringTable.NumberKey()] = Number();
            result[StringTable.NameKey()] = Name();
            result[StringTable.TimestampKey()] = Timestamp();

            List<Dictionary<string, object>> itemList = new List<Dictionary<string, object>>();
            foreach (ReportItem item in items)
            {
                itemList.Add(item.ToDictionary());
            }

            result[StringTable.ItemsKey()] = itemList;

            return result;
        }

        /// <summary>
        /// Returns true for an empty list; otherwise it stops at the first item whose limit is
        /// negative.
        /// </summary>
        public bool AllValid()
        {
            foreach (ReportItem item in items)
            {
                if (!item.IsValid())
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Sums the weights of every item, scored or not; e.g. weights 2 and 1 give 3.
        /// </summary>
        public double TotalValue()
        {
            double sum = 0;

            foreach (ReportItem item in items)
            {
                sum += item.Weight();
            }

            return sum;
        }

        /// <summary>
        /// Adds only limits of 0 or more, so unscored items count nothing; e.g. limits 1.5 and -1
        /// give 1.5. The result equals the sum of the score entries from SummarizeByGroup, which
        /// adds ClampedLimit instead.
        /// </summary>
        public double ValidTotal()
        {
            double sum = 0;

            foreach (ReportItem item in items)
            {
                if (item.IsValid())
                {
                    sum += item.Limit();
                }
            }

            return sum;
        }

        /// <summary>
        /// Returns one summary dictionary per distinct item group, holding the group key, the
        /// clamped score sum, the weight sum and the item count. E.g. two items in one group with
        /// limits -1 and 2 and weights 1 and 3 give score 2, weight 4, count 2.
        /// </summary>
        public Dictionary<string, Dictionary<string, object>> SummarizeByGroup()
        {
            Dictionary<string, Dictionary<string, object>> groups = new Dictionary<string, Dictionary<string, object>>();
            foreach (ReportItem item in items)
            {
                string key = item.Group();

                if (!groups.ContainsKey(key))
                {
                    // The zeros are boxed as double and int so the unboxing casts below match. A
                    // boxed value of another numeric type would make those casts throw
                    // InvalidCastException.
                    groups[item.Group()] = new Dictionary<string, object> { { StringTable.GroupKey(), key }, { StringTable.ScoreKey(), (double)0 }, { StringTable.WeightKey(), (double)0 }, { StringTable.EntryCountKey(), (int)0 } };
                }
                Dictionary<string, object> summary = groups[key];
                summary[StringTable.ScoreKey()] = (double)summary[StringTable.ScoreKey()] + item.ClampedLimit();
                summary[StringTable.WeightKey()] = (double)summary[StringTable.WeightKey()] + item.Weight();
                summary[StringTable.EntryCountKey()] = (int)summary[StringTable.EntryCountKey()] + 1;
            }

            return groups;
        }

        /// <summary>
        /// Falls back to TimeConverter.PhpNowTimestamp when the timestamp is 0 or negative, then
        /// converts to local time and formats with StringTable.DateFormat.
        /// </summary>
        public string FormattedTime()
        {
            DateTime time = TimeConverter.GetDateTime(Timestamp() > 0 ? Timestamp() : TimeConverter.PhpNowTimestamp());
            return time.ToLocalTime().ToString(StringTable.DateFormat());

        }

        /// <summary>
        /// Builds the whole report as one string: fixed header fragments, the session fields, a
        /// score line of ValidTotal against TotalValue, then one table row per item. Free-text
        /// fields and labels pass through WebUtility.HtmlEncode. The StringTable fragments and
        /// formatted numbers are appended as they are, so the order of the fragments decides the
        /// markup structure.
        /// </summary>
        public string BuildReport()
        {
            StringBuilder report = new StringBuilder();

            report.AppendLine(StringTable.HeaderLine01());
            report.AppendLine(StringTable.HeaderLine02());
            report.AppendLine(StringTable.HeaderLine03());
            report.AppendLine(StringTable.HeaderLine04());
            report.AppendLine(StringTable.HeaderLine05());
            report.AppendLine(StringTable.HeaderLine06());
            report.AppendLine(StringTable.HeaderLine07());
            report.AppendLine(StringTable.HeaderLine08());
            report.AppendLine(StringTable.HeaderLine09());
            report.AppendLine(StringTable.HeaderLine10());
            report.AppendLine(StringTable.HeaderLine11());
            report.AppendLine(StringTable.HeaderLine12());
            report.AppendLine(StringTable.HeaderLine13());
            report.AppendLine(StringTable.HeaderLine14());
            report.AppendLine(StringTable.HeaderLine15());
            report.AppendLine(StringTable.HeaderLine16());
            report.AppendLine(StringTable.HeaderLine17());
            report.AppendLine(StringTable.HeaderLine18());
            report.AppendLine(StringTable.HeaderLine19());
            report.AppendLine(StringTable.NameLabel() + WebUtility.HtmlEncode(Name()) + StringTable.FieldEnd());
            report.AppendLine(StringTable.DateLabel() + FormattedTime() + StringTable.FieldEnd());
            report.AppendLine(StringTable.TagLabel() + WebUtility.HtmlEncode(Tag()) + StringTable.FieldEnd());
            report.AppendLine(StringTable.CommentLabel() + WebUtility.HtmlEncode(Comment()) + StringTable.FieldEnd());
            report.AppendLine(StringTable.OwnerLabel() + WebUtility.HtmlEncode(Owner()) + StringTable.FieldEnd());
            report.AppendLine(StringTable.ScoreLabel() + ValidTotal().ToString() + StringTable.ScoreSeparator() + TotalValue().ToString() + StringTable.FieldEnd());

            report.AppendLine(StringTable.SectionEnd());
            report.AppendLine(StringTable.Spacer());
            report.AppendLine(StringTable.HeaderLine17());
            report.AppendLine(StringTable.TableHeader01());
            report.AppendLine(StringTable.TableHeader02());
            report.AppendLine(StringTable.TableHeader03());

            for (int i = 0; i < items.Count; i++)
            {
                ReportItem item = items[i];
                // Replaces every occurrence of StringTable.LabelStripText with
                // StringTable.GetString11 before the label is encoded.
                string label = item.Label().Replace(StringTable.LabelStripText() , StringTable.GetString11());

                report.AppendLine(StringTable.RowStart());
                // Rows are numbered from 1 in list order.
                report.AppendLine(string.Format(StringTable.CellFormat() , (i + 1)));
                report.AppendLine(StringTable.LabelCellStart() + WebUtility.HtmlEncode(label) + StringTable.LabelCellEnd());
                // Shows the raw limit, so an unscored item prints -1 here rather than the 0 used
                // in group sums.
                report.AppendLine(string.Format(StringTable.CellFormat(), item.Limit()));
                report.AppendLine(string.Format(StringTable.CellFormat(), item.Weight()));
                report.AppendLine(StringTable.RowEnd());
            }
            report.AppendLine(StringTable.SectionEnd());
            report.AppendLine(StringTable.Spacer());
            report.AppendLine(StringTable.DocumentEnd());
            report.AppendLine(StringTable.HtmlEnd());

            return report.ToString();
        }
    }
}
