/*
 * Represents the absolute value of its first argument. Evaluation applies Math.Abs to it, and the
 * LaTeX form wraps the argument in table strings and then appends the coefficient and exponent.
 * Differentiation builds u/|u|·u′ as a new expression.
 */
using System;
using System.Collections.Generic;
using App.Views;
using Charting;
using Support;

namespace Welnora.Mathsolver.Functions
{
    internal class AbsFuncValue : MathBaseFuncValue
    {
        public AbsFuncValue()
        {
        }

        public AbsFuncValue(List<Expression2> arguments)
        {
            Arguments.AddRange(arguments);
        }

        public override string GetLatexPrefix()
        {
            // With no arguments a fixed table string is returned. The value and derivative methods
            // below read Arguments[0] without this check.
            if (Arguments.Count == 0)
            {
                return StringTable.GetString2902();
            }
            return string.Concat(StringTable.GetString2903(), Arguments[0].ToPlainText(), StringTable.GetString2904());
        }

        public override string FormatLatex(int level)
        {
            string result = GetLatexPrefix();
            if (Coefficient() != null)
            {
                // The coefficient is appended before the exponent, and each passes through
                // NormalizeGroups first.
                result = string.Concat(result, StringTable.GetString895(), TextConverter.NormalizeGroups(Coefficient().ToPlainText()), StringTable.GetString222());
            }
            if (Exponent() != null)
            {
                result = string.Concat(result, StringTable.GetString894(), TextConverter.NormalizeGroups(Exponent().ToPlainText()), StringTable.GetString222());
            }
            return result;
        }

        public override double GetBaseValue()
        {
            return Math.Abs(Arguments[0].GetConstantValue());
        }

        public override double Evaluate(Dictionary<string, double> values)
        {
            return Math.Abs(Arguments[0].Evaluate(values));
        }

        /// <summary>
        /// The sign rule: d|u| = u/|u|·u'.
        /// </summary>
        public override MathExpression Differentiate(string variable)
        {
            Expression2 mu = Arguments[0];
            // The numerator and the reciprocal |u| are separate clones, so the result shares no
            // argument object with this node.
            var up = new Term(new ExpressionWrapper(mu.Clone()));
            var abs = new AbsFuncValue(new List<Expression2>() { mu.Clone() });
            abs.IsReciprocal(true);
            up.Factors().Add(abs);
            // Multiplies by u′. For example, u = 3x gives u′ = 3, so the result is u/|u|·3.
            return new ExpressionWrapper(new Expression2(up).Multiply(mu.GetPartOf(variable), false));
        }
    }
}
