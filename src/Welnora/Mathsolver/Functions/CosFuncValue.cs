/*
 * Represents the cosine of its first argument through Math.Cos, converting to radians first when
 * IsFirstArgumentVariable reports true. It differentiates as a signed sine term times the
 * argument's derivative.
 */
using System;
using System.Collections.Generic;
using App.Views;
using Charting;
using Support;

namespace Welnora.Mathsolver.Functions
{
    internal class CosFuncValue : TrigBaseFuncValue
    {
        public CosFuncValue()
        {
        }

        public CosFuncValue(List<Expression2> arguments)
        {
            Arguments.AddRange(arguments);
        }

        public override double GetBaseValue()
        {
            double angle = Arguments[0].GetConstantValue();
            // When the check holds, the argument is taken as degrees: 180 becomes π, so the result
            // is -1. Otherwise the argument is used as radians unchanged.
            if (IsFirstArgumentVariable())
            {
                angle = angle * Math.PI / 180d;
            }
            return Math.Cos(angle);
        }

        public override double Evaluate(Dictionary<string, double> values)
        {
            double angle = Arguments[0].Evaluate(values);
            if (IsFirstArgumentVariable())
            {
                angle = angle * Math.PI / 180d;
            }
            return Math.Cos(angle);
        }

        public override MathExpression Differentiate(string variable)
        {
            Expression2 argument = Arguments[0];
            if (!argument.GetVariableNames().Contains(variable))
            {
                return new NumberConstant(0d);
            }
            Term term = new Term();
            // The term's sign comes from a table string and applies to the sine of a cloned
            // argument.
            term.SetSign(StringTable.GetString8());
            SinFuncValue sine = new SinFuncValue(new List<Expression2> { argument.Clone() });
            term.Factors().Add(sine);
            // Multiplies by u′; an argument without the variable has already returned zero above.
            return new ExpressionWrapper(new Expression2(term).Multiply(argument.GetPartOf(variable), false));
        }
    }
}
