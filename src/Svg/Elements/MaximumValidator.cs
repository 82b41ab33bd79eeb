/*
 * Accepts text that parses as a number no larger than a set maximum, and leaves a message in
 * errorMessage for every outcome.
 */
namespace Svg.Elements
{
    using Support;
    using Alerts;

    /// <summary>
    /// Maximum value validation
    /// </summary>
    internal partial class MaximumValidator : ValidationRule
    {
        private double maximum;
        /// <summary>
        /// Creates a maximum value validation rule
        /// </summary>
        public MaximumValidator(double max, string labelText = "")
            : base(labelText)
        {
            /// <summary>
            /// Maximum value
            /// </summary>
            maximum = max;
        }

        public override bool IsValid(string input)
        {
            bool re = false;
            // TryParse uses the current culture, and unparsable text gets the label plus a fixed
            // suffix as its message. A value equal to the maximum passes, while NaN fails the
            // comparison.
            if (double.TryParse(input, out double res))
            {
                re = res <= maximum;
                if (re)
                {
                    errorMessage = StringTable.GetString11();
                    return re;
                }
                errorMessage = string.Format(StringTable.GetString2286(), label, maximum);
                return re;
            }
            errorMessage = label + StringTable.GetString2284();
            return re;
        }
    }
}
