/*
 * Converts the value to title case under a fixed culture named in the string table, ignoring any
 * user overrides of that culture.
 */
using System.Globalization;
using Support;
using Alerts;

namespace Svg.Elements
{
    internal class TitleCaseTransform : ValueTransform
    {
        public override string Apply(string value)
        {
            TextInfo textInfo = new CultureInfo(StringTable.GetString2289(), useUserOverride: false).TextInfo;
            // Lower-casing first is needed because ToTitleCase leaves all-upper-case words as they
            // are, so "JOHN SMITH" would otherwise stay unchanged.
            return textInfo.ToTitleCase(value.ToLower());
        }
    }
}
