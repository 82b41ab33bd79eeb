/*
 * Replaces every occurrence of one table string with another; the Regno-list and content-code
 * presets apply it after upper-casing.
 */
using Support;
using Alerts;

namespace Svg.Elements
{
    internal class ReplaceTransform : ValueTransform
    {
        public override string Apply(string value)
        {
            return value.Replace(StringTable.GetString27(), StringTable.GetString11());
        }
    }
}
