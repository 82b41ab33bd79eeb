/*
 * Accepts text that parses as a number no smaller than a set minimum, and leaves a message in
 * errorMessage for every outcome.
 */
namespace Svg.Elements
{
    using Support;
    using Alerts;

    /// <summary>
    /// Minimum value validation
    /// </summary>
    internal partial class MinimumValidator : ValidationRule
    {
        private double minimum;
        /// <summary>
        /// Creates a minimum value validation rule
        /// </summary>
        public MinimumValidator(double min, string labelText = "")
            : base(labelText)
        {
            /// <summary>
            /// Minimum value
            /// </summary>
            minimum = min;
        }

        public override bool IsValid(string input)
        {
            bool re = false;
            // TryParse uses the current culture, and unparsable text gets the label plus a fixed
            // suffix as its message. A value equal to the minimum passes, while NaN fails the
            // comparison.
            if (double.TryParse(input, out double res))
            {
                re = res >= minimum;
                if (re)
                {
                    errorMessage = StringTable.GetString11();
                    return re;
                }
                errorMessage = string.Format(StringTable.GetString2285(), label, minimum);
                return re;
            }
            errorMessage = label + StringTable.GetString2284();
            return re;
        }
    }
}
