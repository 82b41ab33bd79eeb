namespace Svg.Elements
{
    using Support;
    using Alerts;

    /// <summary>
    /// Minimum and maximum length validation
    /// </summary>
    internal partial class LengthValidator : ValidationRule
    {
        private int minLength, maxLength;
        /// <summary>
        /// Creates a length validation rule
        /// </summary>
        public LengthValidator(int minimum, int maximum, string labelText = "")
            : base(labelText)
        {
            /// <summary>
            /// Minimum length value
            /// </summary>
            minLength = minimum;

            /// <summary>
            /// Maximum length value
            /// </summary>
            maxLength = maximum;
        }

        /// <summary>
        /// Passes when the length is between minLength and maxLength, both ends included.
        /// </summary>
        public override bool IsValid(string input)
        {
            /// <summary>
            /// Does not take beginning and ending spaces into account during detection
            /// </summary>
            if (trimInput)
            {
                input = input.Trim();
            }
            // Length is measured after trimming, so "  ab " counts as 2 when trimInput is set.
            bool re = input.Length >= minLength && !(input.Length > maxLength);
            if (re)
            {
                errorMessage = StringTable.GetString11();
                return re;
            }
            // With equal limits the message states one exact length, and the suffix changes only
            // when that length is above 1.
            if (minLength == maxLength)
            {
                /// <summary>
                /// Display prompt copy
                /// </summary>
                string suffix = maxLength > 1 ? StringTable.GetString26() : StringTable.GetString11();
                errorMessage = string.Format(StringTable.GetString2281(), label, maxLength, suffix);
                return re;
            }
            errorMessage = string.Format(StringTable.GetString2282(), label, minLength, maxLength);
            return re;
        }
    }
}
