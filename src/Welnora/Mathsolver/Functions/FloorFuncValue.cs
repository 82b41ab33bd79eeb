/*
 * Represents the floor of its first argument via Math.Floor, which rounds toward negative
 * infinity: -2.1 gives -3 and 2.9 gives 2. Its derivative is a zero constant.
 */
using System;
using System.Collections.Generic;
using App.Views;
using Charting;

namespace Welnora.Mathsolver.Functions
{
    internal class FloorFuncValue : MathBaseFuncValue
    {
        public FloorFuncValue()
        {
        }

        public FloorFuncValue(List<Expression2> arguments)
        {
            Arguments.AddRange(arguments);
        }

        public override double GetBaseValue()
        {
            // Reads Arguments[0] with no count check.
            return Math.Floor(Arguments[0].GetConstantValue());
        }

        public override double Evaluate(Dictionary<string, double> values)
        {
            return Math.Floor(Arguments[0].Evaluate(values));
        }

        public override MathExpression Differentiate(string variable)
        {
            // A step function: its slope is 0 wherever it is differentiable.
            return new NumberConstant(0d);
        }
    }
}
