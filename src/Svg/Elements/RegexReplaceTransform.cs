/*
 * Replaces occurrences of a pattern in the value. By default the pattern is a literal substring;
 * when useRegex is set it is a regular expression compiled once in the constructor and reused on
 * every call.
 */
using System.Text.RegularExpressions;
using Support;
using Alerts;

namespace Svg.Elements
{
    internal class RegexReplaceTransform : ValueTransform
    {
        private string pattern = StringTable.GetString11();

        private string replacement = StringTable.GetString11();

        private bool useRegex;

        private Regex regex;

        public RegexReplaceTransform(string pattern, string replacement, bool useRegex = false)
        {
            this.pattern = pattern;
            this.replacement = replacement;
            this.useRegex = useRegex;
            if (useRegex)
            {
                // An invalid pattern throws here, at construction, rather than on first use.
                regex = new Regex(pattern);
            }
        }

        public override string Apply(string value)
        {
            if (useRegex)
            {
                // In regex mode the replacement may use substitutions such as $1 for captured
                // groups.
                return regex.Replace(value, replacement);
            }

            // Literal mode is ordinal and case-sensitive, and an empty pattern makes
            // string.Replace throw.
            return value.Replace(pattern, replacement);
        }
    }
}
