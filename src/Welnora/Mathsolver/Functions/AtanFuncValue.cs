/*
 * Represents the arctangent. One argument uses Math.Atan; two arguments use Math.Atan2, with the
 * first as y and the second as x, so the quadrant is kept. Differentiation wraps a reciprocal
 * expression built from the first argument and multiplies it by that argument's derivative.
 */
using System;
using System.Collections.Generic;
using App.Views;
using Charting;
using Support;

namespace Welnora.Mathsolver.Functions
{
    internal class AtanFuncValue : MathBaseFuncValue
    {
        public AtanFuncValue()
        {
        }

        public AtanFuncValue(List<Expression2> arguments)
        {
            Arguments.AddRange(arguments);
        }

        public override double GetBaseValue()
        {
            // For example, Atan2(1, -1) gives 3π/4, while Atan(1 / -1) would give -π/4.
            if (Arguments.Count == 2)
            {
                return Math.Atan2(Arguments[0].GetConstantValue(), Arguments[1].GetConstantValue());
            }
            return Math.Atan(Arguments[0].GetConstantValue());
        }

        public override double Evaluate(Dictionary<string, double> values)
        {
            if (Arguments.Count == 2)
            {
                return Math.Atan2(Arguments[0].Evaluate(values), Arguments[1].Evaluate(values));
            }
            return Math.Atan(Arguments[0].Evaluate(values));
        }

        public override MathExpression Differentiate(string variable)
        {
            // Only the first argument is checked and differentiated, even when a second is
            // present.
            if (!Arguments[0].GetVariableNames().Contains(variable))
            {
                return new NumberConstant(0d);
            }
            Term term = new Term();
            term.Factors().Add(new NumberConstant(1d));
            // The denominator text comes from a table format string filled with the first
            // argument; it is parsed, wrapped and marked reciprocal.
            ExpressionWrapper denominator = new ExpressionWrapper(new Expression2(string.Format(StringTable.GetString2906(), Arguments[0])));
            denominator.IsReciprocal(true);
            term.Factors().Add(denominator);
            return new ExpressionWrapper(new Expression2(term).Multiply(Arguments[0].GetPartOf(variable), false));
        }
    }
}
