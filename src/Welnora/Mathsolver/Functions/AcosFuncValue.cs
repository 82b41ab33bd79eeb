/*
 * Represents the arccosine of its first argument, evaluated with Math.Acos, which gives NaN
 * outside [-1, 1]. Its derivative is a signed term of 1 over a reciprocal square root, multiplied
 * by the argument's derivative.
 */
using System;
using System.Collections.Generic;
using App.Views;
using Charting;
using Support;

namespace Welnora.Mathsolver.Functions
{
    internal class AcosFuncValue : MathBaseFuncValue
    {
        public AcosFuncValue()
        {
        }

        public AcosFuncValue(List<Expression2> arguments)
        {
            Arguments.AddRange(arguments);
        }

        public override double GetBaseValue()
        {
            return Math.Acos(Arguments[0].GetConstantValue());
        }

        public override double Evaluate(Dictionary<string, double> values)
        {
            return Math.Acos(Arguments[0].Evaluate(values));
        }

        public override MathExpression Differentiate(string variable)
        {
            // An argument without the variable gives a zero constant.
            if (!Arguments[0].GetVariableNames().Contains(variable))
            {
                return new NumberConstant(0d);
            }
            Term term = new Term();
            // Sets the term's sign from a table string; this is the only step the arcsine rule
            // lacks.
            term.SetSign(StringTable.GetString8());
            term.Factors().Add(new NumberConstant(1d));
            // The radicand is a table format string filled with the argument through string.Format
            // and parsed back into an Expression2.
            Expression2 radicand = new Expression2(string.Format(StringTable.GetString2905(), Arguments[0]));
            SqrtFuncValue root = new SqrtFuncValue(new List<Expression2> { radicand });
            root.IsReciprocal(true);
            term.Factors().Add(root);
            return new ExpressionWrapper(new Expression2(term).Multiply(Arguments[0].GetPartOf(variable), false));
        }
    }
}
