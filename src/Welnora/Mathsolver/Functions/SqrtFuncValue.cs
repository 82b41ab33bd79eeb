/*
 * Square root of the first argument. Math.Sqrt gives the values, which are NaN for a negative
 * operand. FormatLatex builds on GetLatexPrefix and appends a subscript and a superscript, and
 * Differentiate builds 1/(2√u) times the inner derivative.
 */
using App.Views;
using Charting;
using Support;
using System.Collections.Generic;

namespace Welnora.Mathsolver.Functions
{
    class SqrtFuncValue : MathBaseFuncValue
    {

        public SqrtFuncValue()
        {
        }
        public SqrtFuncValue(List<Expression2> paras)
        {
            this.Arguments.AddRange(paras);
        }


        public override string GetLatexPrefix()
        {
            // With no arguments the placeholder from FunctionEmpty is returned. HasAnyOperand then
            // picks between the SqrtLatexLeft/SqrtLatexRight pair and the SqrtStart form.
            if (Arguments.Count == 0)
            {
                return StringTable.FunctionEmpty();
            }
            if (HasAnyOperand())
            {
                return StringTable.SqrtLatexLeft() + Arguments[0].ToPlainText() + StringTable.SqrtLatexRight();
            }
            return StringTable.SqrtStart() + Arguments[0].ToPlainText() + StringTable.GetString222();
        }

        public override string FormatLatex(int ignoreFromLevel)
        {
            string baseStr = GetLatexPrefix();
            if (Coefficient() != null)
            {
                baseStr += StringTable.DownStart() + TextConverter.NormalizeGroups(Coefficient().ToPlainText()) + StringTable.GetString222();
            }

            if (Exponent() != null)
            {
                baseStr += StringTable.SupStart() + TextConverter.NormalizeGroups(Exponent().ToPlainText()) + StringTable.GetString222();
            }
            return baseStr;
        }

        public override double GetBaseValue()
        {
            return System.Math.Sqrt(Arguments[0].GetConstantValue());
        }

        public override double Evaluate(Dictionary<string, double> kv)
        {
            return System.Math.Sqrt(Arguments[0].Evaluate(kv));
        }
        public override MathExpression Differentiate(string projName)
        {
            Expression2 mu = Arguments[0];

            if (!mu.GetVariableNames().Contains(projName))
            {
                return new NumberConstant(0d);
            }
            // The term is 1 · (2 marked reciprocal) · (√u marked reciprocal), that is 1/(2√u).
            // Example: u = x gives 1/(2√x), which is 0.25 at x = 4.
            var up = new Term(new NumberConstant(1d));
            var two = new NumberConstant(2d);
            two.IsReciprocal(true);
            up.Factors().Add(two);
            // A clone of u keeps the new root from sharing the stored argument.
            var root = new SqrtFuncValue(new List<Expression2>()
                {
                    mu.Clone()
                });
            root.IsReciprocal(true);
            up.Factors().Add(root);
            return new ExpressionWrapper(new Expression2(up).Multiply(mu.GetPartOf(projName), false));
        }
    }
}
