/*
 * Collects per-question statistics for one subject across a list of stored submissions and renders
 * them as an HTML report. BuildSummaries loads each submission's session through SubmissionStore
 * and skips sessions that are missing or lack the subject's section. It merges each item into the
 * shared Summaries dictionary, keyed by the item's Key. RenderSummary builds that dictionary on
 * demand when it is empty, sorts the statistics by above-half rate, appends ReportBuilder's output
 * for each and wraps the result in a page.
 */
using System;
using System.Collections.Generic;
using Charting;
using Svg.Elements;

namespace App.Services
{
    internal class ResultSummaryBuilder
    {
        /// <summary>
        /// One entry per question Key. The first sighting creates an ItemStatistics and later
        /// sightings accumulate into it. Because the property setter is public, a caller can
        /// replace the whole dictionary.
        /// </summary>
        private Dictionary<string, ItemStatistics> summaries = new Dictionary<string, ItemStatistics>();

        private string caption;

        private string subject;

        private string title;

        private System.Collections.Generic.List<string> submissionIds = new System.Collections.Generic.List<string>();

        private SubmissionStore store;

        public Dictionary<string, ItemStatistics> Summaries
        {
            get
            {
                return summaries;
            }
            set
            {
                summaries = value;
            }
        }

        /// <summary>
        /// The id list is stored by reference. Whatever the caller later adds to or removes from it
        /// is seen by BuildSummaries.
        /// </summary>
        public ResultSummaryBuilder(string subject, string title, System.Collections.Generic.List<string> submissionIds)
        {
            this.subject = subject;
            this.title = title;
            this.submissionIds = submissionIds;
            store = new SubmissionStore();
        }

        public System.Collections.Generic.Dictionary<string, ItemStatistics> BuildSummaries()
        {
            // Clearing first means repeated calls rebuild the totals instead of counting the same
            // submissions twice.
            Summaries.Clear();
            int num = 0;
            foreach (string item in submissionIds)
            {
                ExamSession session = store.LoadSession(item);
                if (session != null && session.Sections.ContainsKey(subject))
                {
                    num++;
                    foreach (Question2 item2 in session.Sections[subject].GetItems())
                    {
                        // A new ItemStatistics already counts the item it is built from, so only
                        // repeat sightings call Accumulate.
                        if (Summaries.ContainsKey(item2.Key))
                        {
                            Summaries[item2.Key].Accumulate(item2);
                        }
                        else
                        {
                            Summaries[item2.Key] = new ItemStatistics(item2);
                        }
                    }
                }
            }

            return Summaries;
        }

        public string RenderSummary(bool ascending)
        {
            // Builds on demand, so callers may render without calling BuildSummaries first.
            if (Summaries.Count == 0)
            {
                BuildSummaries();
            }

            // Still empty after building means no loaded session contained this subject.
            if (Summaries.Count == 0)
            {
                return Support.StringTable.GetString11();
            }

            string text = Support.StringTable.GetString11();
            List<ItemStatistics> list = new List<ItemStatistics>(Summaries.Values);
            // The multiplier flips the comparison. With rates 30 and 70, ascending yields 30 then
            // 70, and descending (-1) yields 70 then 30. Ties have no guaranteed order because
            // List.Sort is unstable.
            int order = ascending ? 1 : -1;
            list.Sort((x, y) => order * x.AboveHalfRate().CompareTo(y.AboveHalfRate()));
            foreach (ItemStatistics item in list)
            {
                text += ReportBuilder.BuildResultHtml(item);
            }

            return text = ReportBuilder.WrapInPage(text);
        }
    }
}
