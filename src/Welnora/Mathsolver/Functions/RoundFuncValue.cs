/*
 * Rounds the first argument to the number of decimal places given by an optional second argument,
 * with zero as the default, both for constant and for variable-bound evaluation.
 */
using App.Views;
using Charting;
using System.Collections.Generic;

namespace Welnora.Mathsolver.Functions
{

    class RoundFuncValue : MathBaseFuncValue
    {

        public RoundFuncValue()
        {
        }
        public RoundFuncValue(List<Expression2> paras)
        {
            this.Arguments.AddRange(paras);
        }

        public override double GetBaseValue()
        {
            // The int cast truncates the digit count, so 2.7 means 2 places. Math.Round throws for
            // counts outside 0 to 15 and rounds midpoints to even, so 2.5 with 0 digits gives 2.
            double digit = 0;
            if (Arguments.Count > 1)
            {
                digit = Arguments[1].GetConstantValue();
            }
            return System.Math.Round(Arguments[0].GetConstantValue(), (int)digit);
        }

        public override double Evaluate(Dictionary<string, double> kv)
        {
            double digit = 0;
            if (Arguments.Count > 1)
            {
                digit = Arguments[1].Evaluate(kv);
            }
            return System.Math.Round(Arguments[0].Evaluate(kv), (int)digit);
        }
        public override MathExpression Differentiate(string projName)
        {
            // A step function: its slope is 0 wherever it is differentiable.
            return new NumberConstant(0d);
        }
    }
}
