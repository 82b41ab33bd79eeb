/*
 * Logarithm function. The first argument is the operand and an optional coefficient is the base,
 * with e as the default. Values come from Math.Log with that base. Differentiate builds the
 * derivative as a product term, and FormatLatex puts the base in a subscript and applies any
 * exponent to the whole log.
 */
using App.Views;
using Charting;
using Support;
using System.Collections.Generic;
using System.Linq;

namespace Welnora.Mathsolver.Functions
{
    class LogFuncValue : MathBaseFuncValue
    {

        public LogFuncValue()
        {
        }
        public LogFuncValue(List<Expression2> paras)
        {
            this.Arguments.AddRange(paras);
        }

        public override double GetBaseValue()
        {
            // Example: operand 8 with coefficient 2 gives 3, and operand e with no coefficient
            // gives 1. Math.Log returns NaN for a negative operand or a base of 1.
            double baser = System.Math.E;
            if (HasCoefficient())
            {
                baser = Coefficient().GetConstantValue();
            }
            return System.Math.Log(Arguments[0].GetConstantValue(), baser);
        }

        public override double Evaluate(Dictionary<string, double> kv)
        {
            double baser = System.Math.E;
            if (HasCoefficient())
            {
                baser = Coefficient().Evaluate(kv);
            }
            return System.Math.Log(Arguments[0].Evaluate(kv), baser);
        }

        public override string FormatLatex(int ignoreFromLevel)
        {
            string s = StringTable.LogName();
            if (Coefficient() != null)
            {
                s += StringTable.DownStart() + TextConverter.NormalizeGroups(Coefficient().ToPlainText()) + StringTable.GetString222();
            }
            s += StringTable.FunctionMiddle() + string.Join(StringTable.GetString33(), Arguments.Select(p => p.ToPlainText())) + StringTable.FunctionRight();
            if (Exponent() != null)
            {
                // With an exponent the whole log is placed after VarStart and before LogSupStart,
                // so the power applies to the log rather than to its operand.
                s = StringTable.VarStart() + s + StringTable.LogSupStart() + TextConverter.NormalizeGroups(Exponent().ToPlainText()) + StringTable.GetString222();
            }
            return s;
        }

        public override MathExpression Differentiate(string projName)
        {

            // The derivative is u'/u, divided by the natural log of the coefficient when there is one.
            Expression2 mu = Arguments[0];
            if (!mu.GetVariableNames().Contains(projName))
            {
                return new NumberConstant(0d);
            }
            var up = new Term();
            up.Factors().Add(new NumberConstant(1d));
            // The reciprocal factor wraps a clone of the operand, so it does not share nodes with
            // the stored argument.
            var divi1 = new ExpressionWrapper(mu.Clone());
            divi1.IsReciprocal(true);
            up.Factors().Add(divi1);
            var divi = new ExpressionWrapper(mu.GetPartOf(projName));
            up.Factors().Add(divi);
            // The base is read with GetConstantValue. Example: base 10 adds the factor 1/ln 10,
            // about 0.434.
            if (HasCoefficient())
            {
                var divi2 = new NumberConstant(1d / System.Math.Log(Coefficient().GetConstantValue()));
                up.Factors().Add(divi2);
            }
            return new ExpressionWrapper(new Expression2(up));
        }
    }
}
