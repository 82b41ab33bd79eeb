/*
 * Collects per-question figures and four summary text lines from a quiz session for a results
 * chart. The constructor creates one value array per series name, each with one slot per question
 * key. It then fills slot i of every series from the i-th question's stats, in the order the
 * session's dictionary enumerates them. The accessor methods read fixed positions 0 to 3, so they
 * depend on there being four series names and four display lines.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

using ZenteVia;
using Support;
using App.Services;

namespace Charting
{
    class ResultChartData
    {
        private string[] displayLines = new string[0];
        /// <summary>
        /// Four series names; their count decides how many value arrays and display lines the
        /// constructor creates.
        /// </summary>
        private string[] seriesNames = new string[] { StringTable.onm(), StringTable.osp(), StringTable.onh(), StringTable.osq() };
        private List<string[]> seriesRows = new List<string[]>();
        private List<double[]> seriesValues = new List<double[]>();

        #region Properties
        public string[] DisplayLines { get { return this.displayLines; } set { this.displayLines = value; } }
        public string[] SeriesNames { get { return this.seriesNames; } set { this.seriesNames = value; } }
        public List<string[]> SeriesRows { get { return this.seriesRows; } set { this.seriesRows = value; } }//struct, outer list is for each data series
        public List<double[]> SeriesValues { get { return this.seriesValues; } set { this.seriesValues = value; } }//struct, outer list is for each data series
        #endregion

        /// <summary>
        /// These index the lists directly and throw if fewer series or lines exist, for example
        /// after SeriesValues or DisplayLines has been replaced through its setter.
        /// </summary>
        public double[] FirstSeries() { return this.SeriesValues[0]; }
        public double[] SecondSeries() { return this.SeriesValues[1]; }
        public double[] ThirdSeries() { return this.SeriesValues[2]; }
        public double[] FourthSeries() { return this.SeriesValues[3]; }
        public string FirstLine() { return this.DisplayLines[0]; }
        public string SecondLine() { return this.DisplayLines[1]; }
        public string ThirdLine() { return this.DisplayLines[2]; }
        public string FourthLine() { return this.DisplayLines[3]; }

        /// <summary>
        /// Represents data information for test session summary
        /// </summary>
        /// <param name="session"></param>
        public ResultChartData(QuizSession session)
        {
            string[] questionNumbers = session.GetQuestionKeys().ToArray();
            foreach (string header in this.SeriesNames) {//Number of series
                // Every series uses the same key array instance as its row labels.
                this.SeriesRows.Add(questionNumbers);
                double[] sums = new double[questionNumbers.Length];
                this.SeriesValues.Add(sums);
            }
            this.DisplayLines = new string[this.SeriesNames.Length];

            // i ties the dictionary's enumeration order to slot positions. The dictionary must
            // have no more entries than there are keys, or the array writes go out of range.
            int i = 0;
            foreach (string bankName in session.GetQuestions().Keys) {
                SessionStats exam = session.GetQuestions()[bankName];
                // Slot i of all four series describes the same question: adjusted time, penalties,
                // duration and rate per minute.
                this.SeriesValues[0][i] = exam.AdjustedTime();
                this.SeriesValues[1][i] = exam.Penalties();
                this.SeriesValues[2][i] = exam.Duration();
                this.SeriesValues[3][i] = exam.RatePerMinute();
                i++;
            }

            this.DisplayLines[0] = string.Format(StringTable.osr(), session.GetCurrentScore(), session.GetMaxScore());
            this.DisplayLines[1] = string.Format(StringTable.osr(), session.GetErrorCount(), session.GetCorrectCount());
            // The total seconds are turned into text before being passed to the
            // hours-minutes-seconds conversion.
            this.DisplayLines[2] = StringTable.oss() + TimeConverter.Tohms(session.GetTotalSeconds().ToString() ?? StringTable.GetString11());
            this.DisplayLines[3] = string.Format(StringTable.ost(), session.GetRatePerMinute());
        }
    }
}
