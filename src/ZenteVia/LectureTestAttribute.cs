/*
 * Holds a test's settings: subject, season, question number, duration, marks, mode, and the
 * retake, shuffle and chat options, each with a default value. Clone uses reflection to copy every
 * public instance property into a new instance. The mode checks compare Mode with strings from the
 * string table.
 */
using System;
using System.Reflection;

using Support;

namespace ZenteVia
{
    class LectureTestAttribute
    {
        public bool IsObjective { get; set; } = true;
        public string Subject { get; set; } = StringTable.GetString11();
        public string Season { get; set; } = StringTable.GetString11();
        public string QuestionNumber { get; set; } = StringTable.oiz();
        public int Duration { get; set; } = 1800;

        public const string PRACTICE_MODE = "PRACTICE";
        public const string MOCK_MODE = "MOCK";
        public const string PASS_MODE = "PASS";
        public const string STUDY_MODE = "STUDY";

        /// <summary>
        /// The default mode is the same string IsPracticeMode compares against, so a new instance
        /// reports practice mode.
        /// </summary>
        public string Mode { get; set; } = StringTable.ojr();
        public int ObtainableMark { get; set; } = 100;
        public int PassMark { get; set; } = 50;
        public bool Retake { get; set; } = true;
        public bool ShuffleQuestion { get; set; } = true;
        public bool ShuffleOption { get; set; } = true;
        public bool EnableChatBot { get; set; } = true;

        public LectureTestAttribute Clone() {
            LectureTestAttribute clone = new LectureTestAttribute();
            // Property values are copied by plain assignment. Because every property here is a
            // string, int or bool, the clone shares no changeable state with the original.
            foreach (PropertyInfo prop in this.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance | BindingFlags.IgnoreCase)) {
                if (prop == null) { continue; }
                prop.SetValue(clone, prop.GetValue(this), null);
            }
            return clone;
        }

        /// <summary>
        /// Equals compares case-sensitively, and Mode must not be null, because Equals is called on
        /// it.
        /// </summary>
        public bool IsPracticeMode() { return this.Mode.Equals(StringTable.ojr()); }
        public bool IsPassMode() { return this.Mode.Equals(StringTable.ojv()); }
        public bool IsStudyMode() { return this.Mode.Equals(StringTable.ojt()); }
        public bool IsMockMode() { return this.Mode.Equals(StringTable.ojs()); }
    }
}
