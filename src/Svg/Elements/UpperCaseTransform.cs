/*
 * Upper-cases the value with the current culture; the Regno, content-code and identifier presets
 * use it.
 */
using Support;
using Alerts;

namespace Svg.Elements
{
    internal class UpperCaseTransform : ValueTransform
    {
        public override string Apply(string value)
        {
            return value.ToUpper();
        }
    }
}
