/*
 * Lower-cases the value using the current culture's casing rules; null input throws.
 */
using Support;
using Alerts;

namespace Svg.Elements
{
    internal class LowerCaseTransform : ValueTransform
    {
        public override string Apply(string value)
        {
            return value.ToLower();
        }
    }
}
