namespace Svg.Elements
{
    using System;
    using System.Linq;
    using Support;
    using Alerts;

    /// <summary>
    /// Contains rules
    /// </summary>
    internal partial class ListValidator : ValidationRule
    {
        private string[] values;
        private bool exclude;
        /// <summary>
        /// Creates a list validation rule
        /// </summary>
        public ListValidator(string[] list, string labelText = "", bool excludeListed = false) : base(labelText)
        {
            /// <summary>
            /// Listed values
            /// </summary>
            values = list;

            /// <summary>
            /// Whether listed values are rejected instead of required
            /// </summary>
            exclude = excludeListed;
        }

        public override bool IsValid(string input)
        {
            /// <summary>
            /// Does not take beginning and ending spaces into account during detection
            /// </summary>
            if (trimInput)
            {
                input = input.Trim();
            }
            // A null or empty list accepts every input, whether listed values are required or
            // rejected.
            if (values == null || values.Length == 0)
            {
                errorMessage = StringTable.GetString11();
                return true;
            }
            bool contained = false;
            if (caseSensitive)
            {
                // Case-sensitive matching uses exact string equality; otherwise an ordinal compare
                // that ignores case is used, with no culture rules.
                contained = values.Contains(input);
            }
            else
            {
                contained = values.Contains(input, StringComparer.OrdinalIgnoreCase);
            }
            if (exclude)
            {
                /// <summary>
                /// If contains, validation fails
                /// </summary>
                contained = !contained;
            }
            if (contained)
            {
                errorMessage = StringTable.GetString11();
                return contained;
            }
            // The failure message depends on the mode: a value that is not allowed, or a value
            // that is missing from the list.
            if (exclude)
            {
                errorMessage = label + StringTable.GetString2287();
                return contained;
            }
            errorMessage = label + StringTable.GetString2288();
            return contained;
        }
    }
}
