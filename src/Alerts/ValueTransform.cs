/*
 * Declares the one-method contract for value rewrites that FieldValidator.ApplyTransforms chains
 * in order.
 */
using Alerts;

namespace Alerts
{
    internal abstract class ValueTransform
    {
        public abstract string Apply(string value);
    }
}
