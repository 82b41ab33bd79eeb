/*
 * Represents e raised to its first argument via Math.Exp. The derivative reproduces the same
 * function of a cloned argument and multiplies it by the argument's derivative, since d eᵘ =
 * eᵘ·u′.
 */
using System;
using System.Collections.Generic;
using App.Views;
using Charting;

namespace Welnora.Mathsolver.Functions
{
    internal class ExpFuncValue : MathBaseFuncValue
    {
        public ExpFuncValue()
        {
        }

        public ExpFuncValue(List<Expression2> arguments)
        {
            Arguments.AddRange(arguments);
        }

        public override double GetBaseValue()
        {
            return Math.Exp(Arguments[0].GetConstantValue());
        }

        public override double Evaluate(Dictionary<string, double> values)
        {
            return Math.Exp(Arguments[0].Evaluate(values));
        }

        public override MathExpression Differentiate(string variable)
        {
            Expression2 argument = Arguments[0];
            // An argument free of the variable short-circuits to a zero constant.
            if (!argument.GetVariableNames().Contains(variable))
            {
                return new NumberConstant(0d);
            }
            Term term = new Term();
            // Cloning keeps the new node independent of this node's argument.
            ExpFuncValue exponential = new ExpFuncValue(new List<Expression2> { argument.Clone() });
            term.Factors().Add(exponential);
            return new ExpressionWrapper(new Expression2(term).Multiply(argument.GetPartOf(variable), false));
        }
    }
}
