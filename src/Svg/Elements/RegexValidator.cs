namespace Svg.Elements
{
    using System.Text.RegularExpressions;
    using Support;
    using Alerts;

    /// <summary>
    /// Regular expression validation
    /// </summary>
    internal partial class RegexValidator : ValidationRule
    {
        private string pattern;
        private Regex regex;
        /// <summary>
        /// Creates a regular expression validation rule
        /// </summary>
        public RegexValidator(string pattern, string labelText = "")
            : base(labelText)
        {
            /// <summary>
            /// Regular expression validation rule
            /// </summary>
            this.pattern = pattern;
        }

        /// <summary>
        /// Returns true when the pattern matches anywhere in the input; if the pattern is not
        /// anchored, a partial match is enough.
        /// </summary>
        public override bool IsValid(string input)
        {
            /// <summary>
            /// Does not take beginning and ending spaces into account during detection
            /// </summary>
            if (trimInput)
            {
                // Trim runs before the match, so leading and trailing spaces never affect the
                // result.
                input = input.Trim();
            }

            /// <summary>
            /// Verify regular expression
            /// </summary>
            if (regex == null)
            {
                // The regex is built on first use and kept, so later changes to pattern or case
                // sensitivity have no effect after that.
                if (caseSensitive)
                {
                    regex = new Regex(pattern);
                }
                else
                {
                    regex = new Regex(pattern, RegexOptions.IgnoreCase);
                }
            }
            bool re = regex.IsMatch(input);
            if (re)
            {
                // Success still sets errorMessage, so a stale message from an earlier failure is
                // replaced.
                errorMessage = StringTable.GetString11();
                return re;
            }
            errorMessage = StringTable.GetString2279() + label + StringTable.GetString2280();
            return re;
        }
    }
}
