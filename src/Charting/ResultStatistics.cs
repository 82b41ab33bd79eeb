/*
 * Collects one candidate's result counts and timings, and turns a selection of them into a
 * dictionary keyed by StringTable captions.
 */
using System.Collections.Generic;
using Support;
using App.Services;

namespace Charting
{
    class ResultStatistics
    {
        /// <summary>
        /// Starts as GetString11 rather than null.
        /// </summary>
        public string CandidateName { get; set; } = StringTable.GetString11();
        public int QuestionCount { get; set; }
        /// <summary>
        /// The time properties hold whole seconds; ToDictionary formats them through Tohms.
        /// </summary>
        public int TotalSeconds { get; set; }
        public int AverageSeconds { get; set; }
        public int FirstAttemptCount { get; set; }
        public int RetryCount { get; set; }
        public int SkippedCount { get; set; }
        public int CorrectCount { get; set; }
        public int PartialCount { get; set; }
        public int WrongCount { get; set; }
        public int UnansweredCount { get; set; }
        public int MarkedCount { get; set; }
        public int HintCount { get; set; }
        public int RevisitCount { get; set; }
        public int ElapsedSeconds { get; set; }
        public double Percentage { get; set; }

        /// <summary>
        /// Two entries fall back to GetString8 when the value they test is zero. FirstAttemptCount,
        /// RetryCount, SkippedCount and MarkedCount are not included.
        /// </summary>
        public Dictionary<string, object> ToDictionary()
        {
            return new Dictionary<string, object>
            {
                [StringTable.ouj()] = QuestionCount,
                [StringTable.ouk()] = CorrectCount,
                [StringTable.oul()] = WrongCount,
                [StringTable.oum()] = UnansweredCount,
                [StringTable.oum()] = UnansweredCount,
                [StringTable.oun()] = RevisitCount == 0 ? StringTable.GetString8() : HintCount.ToString(),
                [StringTable.ouo()] = Percentage == 0 ? StringTable.GetString8() : TimeConverter.Tohms(ElapsedSeconds),
                [StringTable.oup()] = PartialCount,
                [StringTable.onh()] = TimeConverter.Tohms(TotalSeconds),
                [StringTable.ouq()] = TimeConverter.Tohms(AverageSeconds)
            };
        }
    }
}
