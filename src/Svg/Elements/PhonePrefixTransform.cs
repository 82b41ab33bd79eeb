/*
 * Rewrites a phone number that starts with a table marker string by replacing its first character
 * with a configured prefix. Null, empty or short values pass through unchanged.
 */
using Support;
using Alerts;

namespace Svg.Elements
{
    internal class PhonePrefixTransform : ValueTransform
    {
        private string prefix;

        /// <summary>
        /// This default applies only when the constructor is called without an argument;
        /// CreatePhoneNumber passes a table string instead.
        /// </summary>
        public PhonePrefixTransform(string prefix = "+234")
        {
            this.prefix = prefix;
        }

        public override string Apply(string value)
        {
            if (string.IsNullOrEmpty(value) || value.Length < 5)
            {
                return value;
            }

            if (value.StartsWith(StringTable.GetString51()))
            {
                // Exactly one character is removed, whatever the marker's length. For example, a
                // 9-character value starting with the marker becomes the prefix followed by its
                // last 8 characters.
                value = prefix + value.Substring(1);
            }

            return value;
        }
    }
}
