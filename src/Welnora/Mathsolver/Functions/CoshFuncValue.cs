/*
 * Represents the hyperbolic cosine of its first argument via Math.Cosh. It differentiates as sinh
 * of the same argument times the argument's derivative.
 */
using System;
using System.Collections.Generic;
using App.Views;
using Charting;

namespace Welnora.Mathsolver.Functions
{
    internal class CoshFuncValue : MathBaseFuncValue
    {
        public CoshFuncValue()
        {
        }

        public CoshFuncValue(List<Expression2> arguments)
        {
            Arguments.AddRange(arguments);
        }

        public override double GetBaseValue()
        {
            return Math.Cosh(Arguments[0].GetConstantValue());
        }

        public override double Evaluate(Dictionary<string, double> values)
        {
            return Math.Cosh(Arguments[0].Evaluate(values));
        }

        public override MathExpression Differentiate(string variable)
        {
            Expression2 argument = Arguments[0];
            // Gives a zero constant when the argument does not contain the variable.
            if (!argument.GetVariableNames().Contains(variable))
            {
                return new NumberConstant(0d);
            }
            Term term = new Term();
            // No sign is set, unlike the cosine rule, because d cosh u = sinh u·u′.
            SinhFuncValue hyperbolicSine = new SinhFuncValue(new List<Expression2> { argument.Clone() });
            term.Factors().Add(hyperbolicSine);
            return new ExpressionWrapper(new Expression2(term).Multiply(argument.GetPartOf(variable), false));
        }
    }
}
