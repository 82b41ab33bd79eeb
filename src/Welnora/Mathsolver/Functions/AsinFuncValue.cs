/*
 * Represents the arcsine of its first argument via Math.Asin, which gives NaN outside [-1, 1]. It
 * differentiates as 1 times a reciprocal square root times the argument's derivative.
 */
using System;
using System.Collections.Generic;
using App.Views;
using Charting;
using Support;

namespace Welnora.Mathsolver.Functions
{
    internal class AsinFuncValue : MathBaseFuncValue
    {
        public AsinFuncValue()
        {
        }

        public AsinFuncValue(List<Expression2> arguments)
        {
            Arguments.AddRange(arguments);
        }

        public override double GetBaseValue()
        {
            return Math.Asin(Arguments[0].GetConstantValue());
        }

        public override double Evaluate(Dictionary<string, double> values)
        {
            return Math.Asin(Arguments[0].Evaluate(values));
        }

        public override MathExpression Differentiate(string variable)
        {
            // Gives a zero constant when the variable does not occur in the argument.
            if (!Arguments[0].GetVariableNames().Contains(variable))
            {
                return new NumberConstant(0d);
            }
            Term term = new Term();
            term.Factors().Add(new NumberConstant(1d));
            // The radicand is a table format string filled with the argument and parsed into an
            // Expression2; the root is then marked reciprocal.
            Expression2 radicand = new Expression2(string.Format(StringTable.GetString2905(), Arguments[0]));
            SqrtFuncValue root = new SqrtFuncValue(new List<Expression2> { radicand });
            root.IsReciprocal(true);
            term.Factors().Add(root);
            // Multiplying by u′ applies the chain rule.
            return new ExpressionWrapper(new Expression2(term).Multiply(Arguments[0].GetPartOf(variable), false));
        }
    }
}
