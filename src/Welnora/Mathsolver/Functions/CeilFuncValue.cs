/*
 * Represents the ceiling of its first argument via Math.Ceiling, which rounds toward positive
 * infinity: 2.1 gives 3 and -2.1 gives -2. Its derivative is a zero constant.
 */
using System;
using System.Collections.Generic;
using App.Views;
using Charting;

namespace Welnora.Mathsolver.Functions
{
    internal class CeilFuncValue : MathBaseFuncValue
    {
        public CeilFuncValue()
        {
        }

        public CeilFuncValue(List<Expression2> arguments)
        {
            Arguments.AddRange(arguments);
        }

        public override double GetBaseValue()
        {
            // Reads Arguments[0] with no count check.
            return Math.Ceiling(Arguments[0].GetConstantValue());
        }

        public override double Evaluate(Dictionary<string, double> values)
        {
            return Math.Ceiling(Arguments[0].Evaluate(values));
        }

        public override MathExpression Differentiate(string variable)
        {
            // A step function: its slope is 0 wherever it is differentiable.
            return new NumberConstant(0d);
        }
    }
}
