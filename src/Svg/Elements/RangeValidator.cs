/*
 * Accepts text that parses as a number between a minimum and a maximum, and leaves a message in
 * errorMessage for every outcome.
 */
namespace Svg.Elements
{
    using Support;
    using Alerts;

    /// <summary>
    /// Maximum and minimum value validation
    /// </summary>
    internal partial class RangeValidator : ValidationRule
    {
        private double minimum, maximum;
        /// <summary>
        /// Creates a value range validation rule
        /// </summary>
        public RangeValidator(double min, double max, string labelText = "")
            : base(labelText)
        {
            /// <summary>
            /// Minimum value
            /// </summary>
            minimum = min;

            /// <summary>
            /// Maximum value
            /// </summary>
            maximum = max;
        }

        public override bool IsValid(string input)
        {
            bool re = false;
            if (double.TryParse(input, out double res))
            {
                // Both ends are inclusive: with 1 and 10, both 1 and 10 pass and 10.5 fails. If
                // the minimum exceeds the maximum, no number passes, and NaN always fails.
                re = res >= minimum && res <= maximum;
                if (re)
                {
                    errorMessage = StringTable.GetString11();
                    return re;
                }
                errorMessage = string.Format(StringTable.GetString2283(), label, minimum, maximum);
                return re;
            }
            errorMessage = label + StringTable.GetString2284();
            return re;
        }
    }
}
