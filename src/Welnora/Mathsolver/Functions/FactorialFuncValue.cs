/*
 * Represents the factorial of its first argument, evaluated for real values through
 * GammaFunctions.Factorial and written in postfix form with the symbol after the argument. One
 * constructor wraps any MathExpression operand and moves its reciprocal flag onto the factorial
 * node. The derivative multiplies a copy of the factorial by an expression built from the argument
 * text, and then by the argument's own derivative.
 */
using System.Collections.Generic;
using App.Views;
using Charting;
using Support;

namespace Welnora.Mathsolver.Functions
{
    internal class FactorialFuncValue : MathBaseFuncValue
    {
        public FactorialFuncValue()
        {
        }

        public FactorialFuncValue(List<Expression2> arguments)
        {
            Arguments.AddRange(arguments);
        }

        public FactorialFuncValue(MathExpression operand)
        {
            // The operand's reciprocal flag moves outward, so 1/x turns into 1/(x!) instead of
            // (1/x)!. The operand itself is changed by this.
            bool reciprocal = operand.IsReciprocal();
            operand.IsReciprocal(false);
            Term term = new Term(operand);
            Arguments.Add(new Expression2(term));
            IsReciprocal(reciprocal);
        }

        public override string GetLatexPrefix()
        {
            string symbol = StringTable.GetString573();
            if (Arguments.Count == 0)
            {
                return symbol;
            }
            // Postfix form: the argument text comes first and the symbol after it.
            return string.Concat(Arguments[0].ToPlainText(), symbol);
        }

        public override string GetPrefix()
        {
            string symbol = StringTable.GetString573();
            if (Arguments.Count == 0)
            {
                return symbol;
            }
            return string.Concat(Arguments[0].ToString(), symbol);
        }

        public override double GetBaseValue()
        {
            // The factorial takes a double, so non-integer arguments are passed on as they are.
            return GammaFunctions.Factorial(Arguments[0].GetConstantValue());
        }

        public override double Evaluate(Dictionary<string, double> values)
        {
            return GammaFunctions.Factorial(Arguments[0].Evaluate(values));
        }

        public override MathExpression Differentiate(string variable)
        {
            Expression2 argument = Arguments[0];
            if (!argument.GetVariableNames().Contains(variable))
            {
                return new NumberConstant(0d);
            }
            Term term = new Term();
            FactorialFuncValue factorial = new FactorialFuncValue(new List<Expression2> { argument.Clone() });
            term.Factors().Add(factorial);
            // The argument text appears three times in the factor named digamma, each time between
            // table strings, and the result is parsed back into an Expression2.
            string text = argument.ToString();
            Expression2 digamma = new Expression2(string.Concat(new string[]
            {
                StringTable.GetString2909(), text,
                StringTable.GetString2910(), text,
                StringTable.GetString2911(), text,
                StringTable.GetString2912()
            }));
            term.Factors().Add(new ExpressionWrapper(digamma));
            // The factors are a copy of the factorial and then that factor, and the product is
            // multiplied by the argument's derivative.
            return new ExpressionWrapper(new Expression2(term).Multiply(argument.GetPartOf(variable), false));
        }
    }
}
