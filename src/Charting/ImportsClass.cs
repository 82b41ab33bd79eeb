/*
 * Produces HTML strings for the result views from a QuizSession and the series in ResultChartData,
 * by filling format templates from StringTable and joining fragments. ReportBuilder offers an
 * answer report, a per-topic question report, a topic-by-series data table, and a full report that
 * adds topic reports to the answer report. HtmlTemplates holds static helpers that wrap text in a
 * div or a link, or build a table from columns keyed by header text. Output depends only on the
 * session, the series data and ReportBuilder's font and title properties.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Support;
using App.Services;

namespace Charting
{
    class ReportBuilder
    {
        public const string PrimaryColorHex = "#1976D2";

        public string ReportTitle { get; set; } = StringTable.GetString69();
        public int HeadingFontSize { get; set; } = 12;
        public int BodyFontSize { get; set; } = 10;
        public int TitleFontSize { get; set; } = 16;
        /// <summary>
        /// The session that topics, titles, owner, date and questions are all read from.
        /// </summary>
        QuizSession offlineWebServer;
        ResultChartData chartData;
        /// <summary>
        /// When no ResultChartData is passed, one is built from the same session, so both sources
        /// describe one session.
        /// </summary>
        public ReportBuilder(QuizSession _overall, ResultChartData _data = null)
        {
            offlineWebServer = _overall;

            if (_data == null)
            {
                _data = new ResultChartData(_overall);
            }
                
            chartData = _data;
        }

        /// <summary>
        /// Header: the optional title, the session title and the current local time. Body: owner,
        /// joined topic keys and session date. Then one timing row per topic, followed by the
        /// FirstLine and ThirdLine summaries.
        /// </summary>
        public string BuildAnswerReport(string _title, bool _isShowTotalMarks = true)
        {
            var _mks = chartData.SeriesValues;
            var _mq = chartData.SeriesNames;
            var _ss = chartData.DisplayLines;

            string mqn = ReportTitle;

            string titleColor = _isShowTotalMarks ? StringTable.osu() : StringTable.GetString11();
            string time = _isShowTotalMarks ? StringTable.osv() : StringTable.GetString11();
            // A non-empty _title is wrapped between osw and osx; a null or empty one gives
            // GetString11.
            string customTitle = !string.IsNullOrEmpty(_title) ? StringTable.osw() + _title + StringTable.osx() : StringTable.GetString11();

            string tlBody = titleColor + StringTable.osy();
            tlBody = string.Format(tlBody, customTitle, offlineWebServer.GetTitle(), DateTime.Now.ToLocalTime().ToString(StringTable.onq()));

            string templContent = StringTable.osz();

            List<string> topics = offlineWebServer.GetQuestionKeys();
            templContent = string.Format(templContent, offlineWebServer.GetOwner(), string.Join(StringTable.GetString272(), topics), offlineWebServer.GetFormattedDate());

            string time_content = StringTable.ota() + time;

            string time_header = StringTable.GetString11();
            var marks_spents = chartData.ThirdSeries();
            var times_spents = chartData.FirstSeries();
            // Reads position i of ThirdSeries and FirstSeries for topic i, so both need at least
            // as many values as there are topics. The ThirdSeries value is shown through
            // TimeConverter.Tohms, and the FirstSeries value is shown as is.
            for (int i = 0; i < topics.Count; ++i)
            {
                var sq = topics[i];
                double mq = marks_spents[i];
                double ts = times_spents[i];
                time_header += string.Format(StringTable.otb(), sq, ts, TimeConverter.Tohms($"{mq}"));
            }
            time_content = string.Format(time_content, time_header, chartData.FirstLine(), chartData.ThirdLine());

            // Replacements run after all parts are joined, so they reach every part, including
            // topic names.
            return (tlBody + templContent + time_content).Replace(StringTable.otc(), mqn).Replace(StringTable.otd(), StringTable.ote());
        }

        /// <summary>
        /// Lists each question of one topic with a running number from 1, its key, its rounded
        /// score and weight, and its count. The topic must be a key of GetQuestions().
        /// </summary>
        public string BuildTopicReport(string topic, bool _isShowTotalMarks = true)
        {
            string titleColor = _isShowTotalMarks ? StringTable.osu() : StringTable.GetString11();
            string topicColor = _isShowTotalMarks ? StringTable.osv() : StringTable.GetString11();
            string result = StringTable.GetString11();

            string tl = string.Format(StringTable.otf(), HeadingFontSize, ReportTitle);
            // tl styles the data cells and td the header cells, both from HeadingFontSize and
            // ReportTitle.
            string td = string.Format(StringTable.otg(), HeadingFontSize, ReportTitle);

            var data = offlineWebServer.GetQuestions()[topic];

            string tss = StringTable.oth() + td + StringTable.oti() + td + StringTable.otj() + td + StringTable.otk() + td + StringTable.otl();
            int qno = 0;

            foreach (var key in data.Entries().Keys)
            {
                ++qno;
                var qh = data.Entries()[key];

                // Rounds half away from zero: 2.5 becomes 3 and 3.4 becomes 3.
                double pms = Math.Round(qh.Score(), 0, MidpointRounding.AwayFromZero);
                double nms = Math.Round(qh.Weight(), 0, MidpointRounding.AwayFromZero);
                int ls = qh.Count();

                tss += string.Format(StringTable.otm(), tl, qno, tl, key, tl, pms, nms, tl, ls);
            }

            tss = StringTable.otn() + tss + StringTable.oto();
            result = result + tss + StringTable.GetString80();
            result = titleColor + StringTable.otp() + ReportTitle + StringTable.otq() + result + StringTable.otr() + topicColor;

            return result;
        }

        /// <summary>
        /// One header row of series names, one row per topic, and a closing row holding each
        /// series' DisplayLines entry.
        /// </summary>
        public string BuildDataTable()
        {
            List<string> topics = offlineWebServer.GetQuestionKeys();
            string td = string.Format(StringTable.ots(), TitleFontSize, ReportTitle);
            string sumTd = string.Format(StringTable.ott(), TitleFontSize, ReportTitle);

            List<double[]> scoreMatrix = chartData.SeriesValues;
            string[] questions = chartData.SeriesNames;
            string[] slNo = chartData.DisplayLines;

            string result = StringTable.GetString11();
            string summaryHeader = string.Format(StringTable.otu(), sumTd); //Header Row
            foreach (string q in questions) //Columns
            {
                summaryHeader += string.Format(StringTable.otv(), q, sumTd);
            }
            summaryHeader = string.Format(StringTable.GetString85(), summaryHeader);
            result = summaryHeader;
            int count = 0;

            foreach (string topic in topics)
            {
                string row = string.Format(StringTable.otw(), topic, td);
                int index = 0;
                foreach (string question in questions)
                {
                    // SeriesValues is indexed by series, then topic: each inner array is one
                    // series across all topics. For 2 topics and 3 series, the first row reads
                    // [0][0], [1][0] and [2][0].
                    var num = scoreMatrix[index][count];

                    string val = $"{num}";
                    // Columns whose lower-cased name contains otx are shown as time through Tohms.
                    if (question.ToLower().Contains(StringTable.otx()))
                        val = TimeConverter.Tohms($"{val}");

                    row += string.Format(StringTable.otw(), val, td);
                    ++index;
                }

                result += string.Format(StringTable.GetString85(), row);
                ++count;
            }

            summaryHeader = StringTable.oty();
            int sn = 0;
            // Loops over the series names only to count columns, so DisplayLines must be at least
            // as long as SeriesNames.
            foreach (string q in questions)
            {
                summaryHeader += string.Format(StringTable.otv(), slNo[sn], td);
                ++sn;
            }
            summaryHeader = string.Format(StringTable.GetString85(), summaryHeader);
            result += summaryHeader;
            result = string.Format(StringTable.otz(), result);
            return result;
        }

        /// <summary>
        /// Starts with the answer report built with totals off. Only when _isShowTotalMarks is true
        /// are topic reports appended, one per topic with two or more entries, each under its topic
        /// name.
        /// </summary>
        public string BuildFullReport(bool _isShowTotalMarks, string _title="")
        {
            string mqn = BuildAnswerReport(_title, false);

            if (_isShowTotalMarks)
            {
                foreach(var topic in offlineWebServer.GetQuestionKeys())
                {
                    if(offlineWebServer.GetQuestions()[topic].Entries().Count >= 2)
                        mqn = mqn + StringTable.oua() + topic + StringTable.olj() + BuildTopicReport(topic, false) + StringTable.opb();
                }
            }

            return mqn;
        }
    }

    class HtmlTemplates
    {
        public static string WrapInDiv(string submitButtons = "")
        {
            return StringTable.oub() + submitButtons + StringTable.ouc();
        }

        /// <summary>
        /// Prepare table
        /// </summary>
        /// <param name="label">table head</param>
        /// <param name="dic">Multiple rows and columns content</param>
        /// <returns>Prepared table</returns>
        public static string BuildHtmlTable(List<string> label, Dictionary<string, List<string>> dic, bool isPrintHead = true)
        {
            StringBuilder builder = new StringBuilder(StringTable.oqk());
            // With isPrintHead false, the table starts directly with data rows.
            if(isPrintHead)
            {
                builder.Append(StringTable.opg());
                foreach(var head in label)
                {
                    builder.Append(StringTable.oud() + head + StringTable.oue());
                }
                builder.Append(StringTable.opk());
            }
            
            // Row count comes from the first header's list, so label must not be empty, and every
            // header needs a list with at least that many entries. For example, headers A and B
            // with A=[1,2] and B=[3,4] give the rows 1,3 and 2,4.
            int no_of_rows = dic[label[0]].Count;
            for (int row_no = 0; row_no < no_of_rows; ++row_no)
            {
                builder.Append(StringTable.opg());
                foreach (var head in label)
                {
                    string val = dic[head][row_no];
                    builder.Append(StringTable.ouf() + val + StringTable.opj());
                }
                builder.Append(StringTable.opk());
            }

            builder.Append(StringTable.one());
            return builder.ToString();
        }

        /// <summary>
        /// Puts seperator in the first slot and value in the second, between fragments from
        /// StringTable.
        /// </summary>
        public static string WrapLink(string value, string seperator)
        {
            return StringTable.oug() + seperator + StringTable.ouh() + value + StringTable.oui();
        }
    }
}
