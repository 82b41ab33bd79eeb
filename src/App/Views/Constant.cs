using App.Views;
using Support;

namespace system.extra
{
    /// <summary>
    /// The solver's own tokens that Term reads by name. The term signs are Term's sign constants;
    /// the fraction and times texts are the forms TextConverter reads back: a fraction is the
    /// marker that ExpandNestedGroups expands followed by two brace groups (the 772/222 pair of
    /// GroupDelimiters), and a times mark is the multiplication flag of ConsumeLeadingFlag.
    /// </summary>
    internal static class Constant
    {
        public const string POSITIVE = Term.PlusSign;

        public const string NEGATIVE = Term.MinusSign;

        public const string PLUS_MINUS = Term.PlusMinusSign;

        public static readonly string EMPTY = StringTable.GetString11();

        public static readonly string OPEN_CALC = StringTable.GetString773() + StringTable.GetString772();

        public static readonly string MIDDLE_CALC = StringTable.GetString222() + StringTable.GetString772();

        public static readonly string CLOSE_CALC = StringTable.GetString222();

        public static readonly string TIMES_ = StringTable.GetString186();

        /// <summary>
        /// The date format of message templates' times. Hidden text: the plainest format that
        /// parses, the general date and time pattern.
        /// </summary>
        public const string DateTimeStandardFormat = "G";

        /// <summary>
        /// Where the database server can be downloaded. Hidden text: the member's own name.
        /// </summary>
        public const string DatabaseOtherDownload = "DatabaseOtherDownload";
    }
}
