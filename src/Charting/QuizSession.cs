/*
 * Collects the per-section results of one exam sitting into SessionStats keyed by section, built
 * either from a live ExamSession or from a dictionary written by ToStateDictionary. Base totals
 * are fixed at construction. currentScore and maxScore start as copies of them, are rewritten by
 * ApplyScoring or ApplyUniformScoring, and are restored by ResetScores or ResetAllQuestions.
 * questionKeys fixes the order of every per-section list, report row and chart series, and each of
 * its keys must exist in the stats dictionary. BuildReport and BuildChartData turn the current
 * state into a formatted report and nested chart data.
 */
using System.Collections.Generic;
using System;
using App.Services;

namespace Charting
{
    internal class QuizSession
    {
        /// <summary>
        /// Start time as taken from ExamSession.StartedAt; BuildReport and GetFormattedDate convert
        /// it through different helpers.
        /// </summary>
        private int timestamp;

        /// <summary>
        /// Summed from each section's GetTotalAttempts in the live constructor; TimeConverter.Tohms
        /// formats it for the report and chart summary.
        /// </summary>
        private int totalSeconds;

        /// <summary>
        /// Taken from ExamSession.Allowance; it is the divisor of GetRatePerMinute and
        /// GetTimePercent.
        /// </summary>
        private int itemTotal;

        private string title = Support.StringTable.GetString11();

        private string owner = Support.StringTable.GetString11();

        /// <summary>
        /// Summed over sections at construction and not changed afterwards; ResetScores copies it
        /// into maxScore.
        /// </summary>
        private double baseMaxScore;

        /// <summary>
        /// Summed over sections at construction and not changed afterwards; ResetScores copies it
        /// into currentScore.
        /// </summary>
        private double baseScore;

        /// <summary>
        /// Summed from each section's GetItemCount.
        /// </summary>
        private int correctCount;

        /// <summary>
        /// Summed from each section's GetCorrectCount; GetRatePerMinute divides it by itemTotal.
        /// </summary>
        private int eventCount;

        /// <summary>
        /// Summed from each section's GetPartialCount.
        /// </summary>
        private int errorCount;

        /// <summary>
        /// Section order used by every list, report row and chart series; GetAnsweredKeys and the
        /// scoring methods iterate the dictionary instead.
        /// </summary>
        private List<string> questionKeys = new List<string>();

        private Dictionary<string, SessionStats> questions = new Dictionary<string, SessionStats>();

        /// <summary>
        /// Working maximum that ApplyScoring and ApplyUniformScoring overwrite;
        /// ToStateDictionary(true) saves it in place of the base maximum.
        /// </summary>
        private double maxScore;

        /// <summary>
        /// Working score that the scoring methods rebuild from section values;
        /// ToStateDictionary(true) saves it in place of the base score.
        /// </summary>
        private double currentScore;

        /// <summary>
        /// Set only at the end of both constructors.
        /// </summary>
        private bool loaded;

        /// <summary>
        /// Each section's totals are recalculated, then added into the session totals, and the
        /// section is wrapped in a SessionStats under the same key.
        /// </summary>
        public QuizSession(ExamSession session)
        {
            this.title = session.Title;
            this.timestamp = session.StartedAt;
            this.owner = session.Code;
            this.itemTotal = session.Allowance;
            this.questions = new Dictionary<string, SessionStats>();
            this.questionKeys = session.SectionKeys;
            foreach (string text in this.questionKeys)
            {
                Quiz quiz = session.Sections[text];
                // Runs before any of the section's getters are read.
                quiz.RecalculateTotals();
                this.baseScore += quiz.GetTotalScore();
                this.totalSeconds += quiz.GetTotalAttempts();
                this.baseMaxScore += quiz.GetTotalMaxScore();
                this.eventCount += quiz.GetCorrectCount();
                this.errorCount += quiz.GetPartialCount();
                this.correctCount += quiz.GetItemCount();
                this.questions[text] = new SessionStats(quiz);
            }
            // Current scores start equal to the base totals just summed.
            this.ResetScores();
            this.loaded = true;
        }

        /// <summary>
        /// Mirrors ToStateDictionary, so every scalar entry must be present. No separate key list
        /// is saved, so section order comes from the enumeration order of the stored section
        /// dictionary.
        /// </summary>
        public QuizSession(Dictionary<string, object> data)
        {
            this.title = data[Support.StringTable.ojg()].ToString();
            this.timestamp = Convert.ToInt32(data[Support.StringTable.omm()]);
            this.owner = data[Support.StringTable.omn()].ToString();
            this.totalSeconds = Convert.ToInt32(data[Support.StringTable.ojj()]);
            this.baseScore = Convert.ToDouble(data[Support.StringTable.omo()]);
            this.itemTotal = Convert.ToInt32(data[Support.StringTable.omp()]);
            this.baseMaxScore = Convert.ToDouble(data[Support.StringTable.omq()]);
            this.correctCount = Convert.ToInt32(data[Support.StringTable.omr()]);
            this.eventCount = Convert.ToInt32(data[Support.StringTable.oms()]);
            this.errorCount = Convert.ToInt32(data[Support.StringTable.omt()]);
            this.questions = new Dictionary<string, SessionStats>();
            // The section map is read through Alerts.JsonListHelper.GetValue as nested
            // string-keyed dictionaries, one per section.
            Dictionary<string, Dictionary<string, object>> dictionary = Alerts.JsonListHelper.GetValue<Dictionary<string, Dictionary<string, object>>>(data, Support.StringTable.omu());
            this.questionKeys = new List<string>();
            foreach (string text in dictionary.Keys)
            {
                this.questionKeys.Add(text);
                this.questions[text] = new SessionStats(dictionary[text]);
            }
            // The stored scores become both base and current; when they were saved with adjusted
            // set, they are the adjusted figures.
            this.ResetScores();
            this.loaded = true;
        }

        public void ResetScores()
        {
            this.currentScore = this.baseScore;
            this.maxScore = this.baseMaxScore;
        }

        /// <summary>
        /// Undoes ApplyScoring or ApplyUniformScoring: the session totals go back to base and each
        /// SessionStats resets its adjusted values.
        /// </summary>
        public void ResetAllQuestions()
        {
            this.ResetScores();
            foreach (SessionStats stats in this.questions.Values)
            {
                stats.ResetAdjusted();
            }
        }

        public bool IsLoaded()
        {
            return this.loaded;
        }

        public string GetTitle()
        {
            return this.title;
        }

        public int GetTimestamp()
        {
            return this.timestamp;
        }

        public string GetOwner()
        {
            return this.owner;
        }

        public int GetTotalSeconds()
        {
            return this.totalSeconds;
        }

        public double GetCurrentScore()
        {
            return this.currentScore;
        }

        public int GetItemTotal()
        {
            return this.itemTotal;
        }

        public double GetMaxScore()
        {
            return this.maxScore;
        }

        public List<string> GetQuestionKeys()
        {
            return this.questionKeys;
        }

        /// <summary>
        /// Rounds 60 × eventCount / itemTotal to one decimal, with ties away from zero, so 1 event
        /// over 7 gives 8.571, shown as 8.6. The division is in double, so an itemTotal of 0 gives
        /// Infinity, or NaN when eventCount is also 0.
        /// </summary>
        public double GetRatePerMinute()
        {
            return Math.Round(60.0 * this.eventCount / this.itemTotal, 1, MidpointRounding.AwayFromZero);
        }

        public int GetEventCount()
        {
            return this.eventCount;
        }

        public int GetErrorCount()
        {
            return this.errorCount;
        }

        public int GetCorrectCount()
        {
            return this.correctCount;
        }

        public Dictionary<string, SessionStats> GetQuestions()
        {
            return this.questions;
        }

        /// <summary>
        /// Uses the current, possibly adjusted, scores: 15 of 20 gives 75. A maxScore of 0 gives
        /// Infinity or NaN.
        /// </summary>
        public double GetScorePercent()
        {
            return 100.0 * this.GetCurrentScore() / this.GetMaxScore();
        }

        /// <summary>
        /// The cast truncates toward zero, so 74.9 becomes 74.
        /// </summary>
        public int GetScorePercentInt()
        {
            return (int)this.GetScorePercent();
        }

        public int GetCurrentScoreInt()
        {
            return (int)this.GetCurrentScore();
        }

        public double GetTimePercent()
        {
            // Floating-point division keeps the fraction: 100*7/3 gives 233.33. An itemTotal of 0
            // gives 0, as SessionStats does for its rate.
            if (this.GetItemTotal() == 0)
            {
                return 0;
            }
            return 100.0 * this.GetTotalSeconds() / this.GetItemTotal();
        }

        public int GetTimePercentInt()
        {
            return (int)this.GetTimePercent();
        }

        public int GetMaxScoreInt()
        {
            return (int)this.GetMaxScore();
        }

        /// <summary>
        /// Fills the template StringTable.omv() with four arguments, then replaces a placeholder in
        /// it with a table built from one row per section and a total row.
        /// </summary>
        public string BuildReport()
        {
            // The first format argument differs between an empty and a non-empty section list.
            string text = (this.questionKeys.Count == 0) ? Support.StringTable.GetString11() : Support.StringTable.GetString26();
            string text2 = Support.StringTable.omv();
            // The stored timestamp goes through Common.PhPToCSharpTime before
            // DateTime.FromFileTime and is then shown in local time.
            DateTime dateTime = DateTime.FromFileTime(Common.PhPToCSharpTime(this.timestamp));
            string arg = dateTime.ToLocalTime().ToString(Support.StringTable.omw());
            text2 = string.Format(text2, new object[]
            {
                text,
                this.owner,
                string.Join(Support.StringTable.GetString272(), this.questionKeys),
                arg
            });
            string text3 = Support.StringTable.omx();
            Dictionary<string, SessionStats> dictionary = this.questions;
            double num = 0.0;
            // Each section contributes a maximum of 100, so two sections give 200.
            double num2 = (double)(this.questionKeys.Count * 100);
            foreach (string text4 in this.questionKeys)
            {
                SessionStats stats = dictionary[text4];
                double num3 = stats.AdjustedTime();
                int num4 = stats.Duration();
                text3 = string.Concat(new string[]
                {
                    text3,
                    Support.StringTable.omy(),
                    text4,
                    Support.StringTable.omz(),
                    num3.ToString(),
                    Support.StringTable.omz(),
                    num4.ToString(),
                    Support.StringTable.ona()
                });
                // Adds each section's AdjustedTime as a percentage of its AdjustedRate: 8 of 10
                // and 3 of 4 add 80 and 75, giving 155 against 200. A section whose AdjustedRate
                // is 0 makes the sum Infinity or NaN.
                num += 100.0 * num3 / stats.AdjustedRate();
            }
            // The total row shows the current over the maximum score, then the summed percentages
            // over their maximum.
            string str = this.GetCurrentScore().ToString() + Support.StringTable.GetString17() + this.GetMaxScore().ToString() + Support.StringTable.onb() + num.ToString() + Support.StringTable.GetString17() + num2.ToString() + Support.StringTable.GetString174();
            string str2 = TimeConverter.Tohms(string.Concat(this.GetTotalSeconds()));
            text3 = string.Concat(new string[]
            {
                text3,
                Support.StringTable.onc(),
                str,
                Support.StringTable.omz(),
                str2,
                Support.StringTable.ona()
            });
            text3 = Support.StringTable.ond() + text3 + Support.StringTable.one();
            // The table is inserted after string.Format has run, so any braces inside the table
            // are kept out of format parsing.
            return text2.Replace(Support.StringTable.onf(), text3);
        }

        /// <summary>
        /// Builds nested chart data: a summary of score, time and rate; the section keys; three
        /// series from AdjustedTime, Duration and Count in questionKeys order; per-section entry
        /// details; and the full BuildReport text.
        /// </summary>
        public Dictionary<string, object> BuildChartData()
        {
            Dictionary<string, object> dictionary = new Dictionary<string, object>();
            Dictionary<string, string> dictionary2 = new Dictionary<string, string>();
            dictionary2[Support.StringTable.ong()] = (this.GetCurrentScore().ToString() + Support.StringTable.GetString17() + this.GetMaxScore().ToString());
            dictionary2[Support.StringTable.onh()] = TimeConverter.Tohms(string.Concat(this.totalSeconds));
            dictionary2[Support.StringTable.oni()] = string.Concat(this.GetRatePerMinute());
            dictionary[Support.StringTable.onj()] = dictionary2;
            dictionary[Support.StringTable.ojq()] = this.questionKeys;
            Dictionary<string, object> dictionary3 = new Dictionary<string, object>();
            List<double> list = new List<double>();
            List<int> list2 = new List<int>();
            List<int> list3 = new List<int>();
            Dictionary<string, Dictionary<string, object>> dictionary4 = new Dictionary<string, Dictionary<string, object>>();
            Dictionary<string, SessionStats> dictionary5 = this.questions;
            foreach (string text in this.questionKeys)
            {
                SessionStats stats = dictionary5[text];
                list.Add(stats.AdjustedTime());
                list2.Add(stats.Duration());
                list3.Add(stats.Count());
                Dictionary<string, StatEntry> dictionary6 = stats.Entries();
                List<string> list4 = new List<string>();
                List<double> list5 = new List<double>();
                List<double> list6 = new List<double>();
                List<int> list7 = new List<int>();
                foreach (string key in dictionary6.Keys)
                {
                    // Each StatEntry array is read at positions 0, 1 and 2, so it must hold at
                    // least three values; the third is converted to int.
                    double[] array = dictionary6[key].ToArray();
                    list4.Add(key);
                    list5.Add(array[0]);
                    list6.Add(array[1]);
                    list7.Add(Convert.ToInt32(array[2]));
                }
                // Sections without entries are left out of the detail map, so its keys can be a
                // subset of questionKeys.
                if (list4.Count > 0)
                {
                    Dictionary<string, object> dictionary7 = new Dictionary<string, object>();
                    dictionary7[Support.StringTable.onk()] = list4;
                    dictionary7[Support.StringTable.GetString26()] = list5;
                    dictionary7[Support.StringTable.GetString60()] = list6;
                    dictionary7[Support.StringTable.onl()] = list7;
                    dictionary4[text] = dictionary7;
                }
            }
            dictionary3[Support.StringTable.onm()] = list;
            dictionary3[Support.StringTable.onh()] = list2;
            dictionary3[Support.StringTable.onn()] = list3;
            dictionary[Support.StringTable.ono()] = dictionary3;
            dictionary[Support.StringTable.oiv()] = dictionary4;
            dictionary[Support.StringTable.onp()] = this.BuildReport();
            return dictionary;
        }

        /// <summary>
        /// Order follows the enumeration of the stats dictionary, not questionKeys.
        /// </summary>
        public List<string> GetAnsweredKeys()
        {
            List<string> list = new List<string>();
            foreach (string text in this.questions.Keys)
            {
                if (this.questions[text].Entries().Count > 0)
                {
                    list.Add(text);
                }
            }
            return list;
        }

        /// <summary>
        /// Converts through TimeConverter.GetDateTime, unlike BuildReport, and formats in local
        /// time.
        /// </summary>
        public string GetFormattedDate()
        {
            DateTime dateTime = TimeConverter.GetDateTime(this.timestamp);
            return dateTime.ToLocalTime().ToString(Support.StringTable.onq());
        }

        /// <summary>
        /// With adjusted false, it saves the base totals and has each SessionStats save its
        /// unadjusted data. With adjusted true, it saves the current figures, which become the base
        /// when the dictionary constructor reloads them.
        /// </summary>
        public Dictionary<string, object> ToStateDictionary(bool adjusted = false)
        {
            Dictionary<string, object> dictionary = new Dictionary<string, object>();
            dictionary[Support.StringTable.ojg()] = this.title;
            dictionary[Support.StringTable.omm()] = this.timestamp;
            dictionary[Support.StringTable.omn()] = this.owner;
            dictionary[Support.StringTable.ojj()] = this.totalSeconds;
            dictionary[Support.StringTable.omo()] = (adjusted ? this.currentScore : this.baseScore);
            dictionary[Support.StringTable.omp()] = this.itemTotal;
            dictionary[Support.StringTable.omq()] = (adjusted ? this.maxScore : this.baseMaxScore);
            dictionary[Support.StringTable.omr()] = this.correctCount;
            dictionary[Support.StringTable.oms()] = this.eventCount;
            dictionary[Support.StringTable.omt()] = this.errorCount;
            Dictionary<string, Dictionary<string, object>> dictionary2 = new Dictionary<string, Dictionary<string, object>>();
            foreach (string text in this.questions.Keys)
            {
                dictionary2[text] = this.questions[text].ToDictionary(adjusted);
            }
            dictionary[Support.StringTable.omu()] = dictionary2;
            return dictionary;
        }

        /// <summary>
        /// Adds up each section's ScaleNetCount for the given factor without changing the session
        /// scores.
        /// </summary>
        public double SumQuestionScores(double factor)
        {
            double num = 0.0;
            foreach (SessionStats stats in this.questions.Values)
            {
                num += stats.ScaleNetCount(factor);
            }
            return num;
        }

        /// <summary>
        /// Each section is rescaled before its AdjustedTime is read, so the sum reflects the new
        /// ratio, and the session maximum becomes total. Every section receives the same base
        /// maximum.
        /// </summary>
        public void ApplyScoring(int total, double ratio)
        {
            this.currentScore = 0.0;
            foreach (SessionStats stats in this.questions.Values)
            {
                stats.ApplyRatio(total, this.baseMaxScore, ratio);
                this.currentScore += stats.AdjustedTime();
            }
            this.maxScore = total;
        }

        /// <summary>
        /// Every section gets the same total, so the maximum is total times the section count: 3
        /// sections at 10 give 30.
        /// </summary>
        public void ApplyUniformScoring(int total, double rate)
        {
            this.currentScore = 0.0;
            foreach (SessionStats stats in this.questions.Values)
            {
                stats.ApplyRate(total, rate);
                this.currentScore += stats.AdjustedTime();
            }
            this.maxScore = (double)(total * this.questions.Count);
        }

        /// <summary>
        /// Truncates each AdjustedTime toward zero, so 7.9 becomes 7; order follows questionKeys.
        /// </summary>
        public List<int> GetCorrectCounts()
        {
            List<int> list = new List<int>();
            foreach (string key in this.questionKeys)
            {
                list.Add((int)this.questions[key].AdjustedTime());
            }
            return list;
        }

        /// <summary>
        /// Applies the same truncation to AdjustedRate.
        /// </summary>
        public List<int> GetItemCounts()
        {
            List<int> list = new List<int>();
            foreach (string key in this.questionKeys)
            {
                list.Add((int)this.questions[key].AdjustedRate());
            }
            return list;
        }

        public List<int> GetShownCounts()
        {
            List<int> list = new List<int>();
            foreach (string key in this.questionKeys)
            {
                list.Add(this.questions[key].Duration());
            }
            return list;
        }

        /// <summary>
        /// Each entry is the key, the separator and AdjustedTime, for example "sec1:8" with the
        /// default separator.
        /// </summary>
        public List<string> GetColonPairs(string separator = ":")
        {
            List<string> list = new List<string>();
            foreach (string text in this.questionKeys)
            {
                list.Add(text + separator + this.questions[text].AdjustedTime().ToString());
            }
            return list;
        }

        /// <summary>
        /// Joins each key and its AdjustedRate with StringTable.GetString214().
        /// </summary>
        public List<string> GetTimePairs(string separator = ":")
        {
            List<string> list = new List<string>();
            foreach (string text in this.questionKeys)
            {
                list.Add(text + Support.StringTable.GetString214() + this.questions[text].AdjustedRate().ToString());
            }
            return list;
        }

        /// <summary>
        /// Each entry is AdjustedTime and AdjustedRate joined by StringTable.GetString17(), the
        /// separator BuildReport also puts between score and maximum.
        /// </summary>
        public List<string> GetPairStrings()
        {
            List<string> list = new List<string>();
            foreach (string key in this.questionKeys)
            {
                list.Add(this.questions[key].AdjustedTime().ToString() + Support.StringTable.GetString17() + this.questions[key].AdjustedRate().ToString());
            }
            return list;
        }

        public List<string> GetNamedPairs(string separator = ":")
        {
            List<string> list = new List<string>();
            foreach (string text in this.questionKeys)
            {
                list.Add(text + Support.StringTable.GetString214() + this.questions[text].AdjustedTime().ToString() + Support.StringTable.GetString17() + this.questions[text].AdjustedRate().ToString());
            }
            return list;
        }

        /// <summary>
        /// Per-section Count values in questionKeys order, the same series BuildChartData charts.
        /// </summary>
        public List<int> GetSecondaryCounts()
        {
            List<int> list = new List<int>();
            foreach (string key in this.questionKeys)
            {
                list.Add(this.questions[key].Count());
            }
            return list;
        }

        /// <summary>
        /// Pairs each section's Count with its Sets, joined by StringTable.GetString17().
        /// </summary>
        public List<string> GetSecondaryPairs()
        {
            List<string> list = new List<string>();
            foreach (string key in this.questionKeys)
            {
                list.Add(this.questions[key].Count().ToString() + Support.StringTable.GetString17() + this.questions[key].Sets().ToString());
            }
            return list;
        }

        /// <summary>
        /// Per-section Penalties values in questionKeys order.
        /// </summary>
        public List<int> GetTertiaryCounts()
        {
            List<int> list = new List<int>();
            foreach (string key in this.questionKeys)
            {
                list.Add(this.questions[key].Penalties());
            }
            return list;
        }
    }
}
