using Support;
using System;
using System.Collections.Generic;

namespace Charting {
    /**
     * Settings of a test session, readable from and writable to a key/value map.
     */
    internal class TestSettings {
        /// <summary>
        /// Mode names as plain strings; NoneMode and NoneValue share the same text.
        /// </summary>
        public const string NoneMode = "NONE";
        public const string BasicMode = "BASIC";
        public const string ScientificMode = "SCIENTIFIC";
        public const string SingleMode = "SINGLE";
        public const string PerSubjectMode = "PER SUBJECT";
        public const string TreeMode = "TREE";
        public const string EachSubjectMode = "EACH SUBJECT";
        public const string OverallTestScoreMode = "OVERALL TEST SCORE";
        public const string NoneValue = "NONE";

        /**
         * Stores include user column metadata
         */
        public const string IncludeUserColumnKey = "test_include_user_column";
        /**
         * Stores allow logout metadata
         */
        public const string AllowLogoutKey = "test_allow_logout";
        /**
         * Stores calculator metadata
         */
        public const string CalculatorKey = "test_calculator";
        /**
         * Stores quick view metadata
         */
        public const string QuickViewKey = "test_quick_view";
        /**
         * Stores full screen metadata
         */
        public const string FullScreenKey = "test_full_screen";
        /**
         * Stores test mode metadata
         */
        public const string ModeKey = "test_mode";
        /**
         * Stores obtainable mark metadata
         */
        public const string ObtainableMarkKey = "test_obtainable_mark";
        /**
         * Stores obtainable mark type metadata
         */
        public const string ObtainableMarkTypeKey = "test_obtainable_mark_type";
        /**
         * Stores negative mark metadata
         */
        public const string NegativeMarkKey = "test_negative_mark";
        /**
         * Stores min time to submit metadata
         */
        public const string MinTimeToSubmitKey = "test_min_time_to_submit";
        /**
         * Stores snap candidate metadata
         */
        public const string SnapCandidateKey = "test_snap_candidate";
        /**
         * Stores detect malpractice metadata
         */
        public const string DetectMalpracticeKey = "test_detect_malpractice";
        /// <summary>
        /// Field initializers are the defaults the parameterless constructor keeps and the optional
        /// keys fall back to.
        /// </summary>
        private bool includeUserColumn = true;

        private bool allowLogout = true;

        private string calculator = StringTable.DefaultCalculator();

        private string quickView = StringTable.DefaultQuickView();

        private bool fullScreen = true;

        private string mode = StringTable.DefaultMode();

        /// <summary>
        /// Default mark out of which a test is scored when no value is read.
        /// </summary>
        private int obtainableMark = 100;

        private string obtainableMarkType = StringTable.DefaultMarkType();

        private double negativeMark = 0;

        private int minTimeToSubmit = 0;

        private bool snapCandidate = false;

        private bool detectMalpractice = false;

        /**
         * Retrieves or sets include user column metadata.
         */
        public bool IncludeUserColumn { get { return includeUserColumn; } set { includeUserColumn = value; } }

        /**
         * Retrieves or sets allow logout metadata.
         */
        public bool AllowLogout { get { return allowLogout; } set { allowLogout = value; } }

        /**
         * Retrieves or sets calculator metadata.
         */
        public string Calculator { get { return calculator; } set { calculator = value; } }

        /**
         * Retrieves or sets quick view metadata.
         */
        public string QuickView { get { return quickView; } set { quickView = value; } }

        /**
         * Retrieves or sets full screen metadata.
         */
        public bool FullScreen { get { return fullScreen; } set { fullScreen = value; } }

        /**
         * Retrieves or sets test mode metadata.
         */
        public string Mode { get { return mode; } set { mode = value; } }

        /**
         * Retrieves or sets obtainable mark metadata.
         */
        public int ObtainableMark { get { return obtainableMark; } set { obtainableMark = value; } }

        /**
         * Retrieves or sets obtainable mark type metadata.
         */
        public string ObtainableMarkType { get { return obtainableMarkType; } set { obtainableMarkType = value; } }

        /**
         * Retrieves or sets negative mark metadata.
         */
        public double NegativeMark { get { return negativeMark; } set { negativeMark = value; } }

        /**
         * Retrieves or sets min time to submit metadata.
         */
        public int MinTimeToSubmit { get { return minTimeToSubmit; } set { minTimeToSubmit = value; } }

        /**
         * Retrieves or sets snap candidate metadata.
         */
        public bool SnapCandidate { get { return snapCandidate; } set { snapCandidate = value; } }

        /**
         * Retrieves or sets detect malpractice metadata.
         */
        public bool DetectMalpractice { get { return detectMalpractice; } set { detectMalpractice = value; } }

        /// <summary>
        /// Leaves every setting at its field default.
        /// </summary>
        public TestSettings() {
        }

        /**
         * Reads the settings from a key/value map.
         */
        public TestSettings(Dictionary<string, object> values) {
            // Keys read without a ContainsKey check must be present, or the indexer throws
            // KeyNotFoundException; Convert.ToBoolean also throws on a string other than "True" or
            // "False", ignoring case.
            IncludeUserColumn = Convert.ToBoolean(values[StringTable.IncludeUserColumnName()]);
            AllowLogout = Convert.ToBoolean(values[StringTable.AllowLogoutName()]);
            // A null value in the map throws NullReferenceException here, because ToString is
            // called on it directly.
            Calculator = values[StringTable.CalculatorName()].ToString();
            QuickView = values[StringTable.QuickViewName()].ToString();
            FullScreen = Convert.ToBoolean(values[StringTable.FullScreenName()]);
            Mode = values[StringTable.ModeName()].ToString();
            // Convert.ToInt32 rounds a double half to even, so 99.5 becomes 100 and 98.5 becomes
            // 98; a string such as "99.5" throws FormatException.
            ObtainableMark = Convert.ToInt32(values[StringTable.ObtainableMarkName()]);
            ObtainableMarkType = values[StringTable.ObtainableMarkTypeName()].ToString();

            // The remaining four keys are optional; when one is absent the field keeps its
            // initializer value (0, 0, false, false).
            if (values.ContainsKey(StringTable.NegativeMarkName())) {
                NegativeMark = Convert.ToDouble(values[StringTable.NegativeMarkName()]);
            }

            if (values.ContainsKey(StringTable.MinTimeToSubmitName())) {
                MinTimeToSubmit = Convert.ToInt32(values[StringTable.MinTimeToSubmitName()]);
            }

            if (values.ContainsKey(StringTable.SnapCandidateName())) {
                SnapCandidate = Convert.ToBoolean(values[StringTable.SnapCandidateName()]);
            }

            if (values.ContainsKey(StringTable.DetectMalpracticeName())) {
                DetectMalpractice = Convert.ToBoolean(values[StringTable.DetectMalpracticeName()]);
            }
        }

        /**
         * Whether an obtainable mark type other than none is set.
         */
        public bool HasMarkType() => !ObtainableMarkType.Equals(StringTable.NoMarkType(), StringComparison.OrdinalIgnoreCase);

        /**
         * Whether the obtainable mark type is the default one.
         */
        public bool IsDefaultMarkType() => ObtainableMarkType.Equals(StringTable.DefaultMarkType(), StringComparison.OrdinalIgnoreCase);

        /**
         * Whether the obtainable mark type is the single one.
         */
        public bool IsSingleMarkType() => ObtainableMarkType.Equals(StringTable.SingleMarkType(), StringComparison.OrdinalIgnoreCase);

        /**
         * Writes the settings to a key/value map.
         */
        public Dictionary<string, object> ToDictionary() {
            // NegativeMark is not written here, so a map produced by ToDictionary and read back
            // through the constructor leaves NegativeMark at 0.
            return new Dictionary<string, object>() {
                [StringTable.IncludeUserColumnName()] = IncludeUserColumn,
                [StringTable.AllowLogoutName()] = AllowLogout,
                [StringTable.CalculatorName()] = Calculator,
                [StringTable.QuickViewName()] = QuickView,
                [StringTable.FullScreenName()] = FullScreen,
                [StringTable.ModeName()] = Mode,
                [StringTable.ObtainableMarkName()] = ObtainableMark,
                [StringTable.ObtainableMarkTypeName()] = ObtainableMarkType,
                [StringTable.MinTimeToSubmitName()] = MinTimeToSubmit,
                [StringTable.SnapCandidateName()] = SnapCandidate,
                [StringTable.DetectMalpracticeName()] = DetectMalpractice
            };
        }
    }
}
