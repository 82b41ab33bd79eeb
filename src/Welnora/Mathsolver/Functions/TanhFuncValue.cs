/*
 * Hyperbolic tangent of the first argument, evaluated through Math.Tanh. It is differentiated as
 * an expression of the constant 1 plus a signed tanh²(u) term, multiplied by the inner derivative.
 */
using App.Views;
using Charting;
using Support;
using System.Collections.Generic;

namespace Welnora.Mathsolver.Functions
{

    class TanhFuncValue : MathBaseFuncValue
    {

        public TanhFuncValue()
        {
        }

        public TanhFuncValue(List<Expression2> paras)
        {
            this.Arguments.AddRange(paras);
        }
        public override double GetBaseValue()
        {
            return System.Math.Tanh(Arguments[0].GetConstantValue());
        }

        public override double Evaluate(Dictionary<string, double> kv)
        {
            return System.Math.Tanh(Arguments[0].Evaluate(kv));
        }

        public override MathExpression Differentiate(string projName)
        {
            Expression2 mu = Arguments[0];
            if (!mu.GetVariableNames().Contains(projName))
            {
                return new NumberConstant(0d);
            }
            // The term holds tanh(u) squared over a clone of u, with its sign set from GetString8.
            // It is added as a second term after the constant 1, and the whole expression is
            // multiplied by GetPartOf(projName).
            var sechp = new Term();
            sechp.SetSign(StringTable.GetString8());
            var tanh = new TanhFuncValue(new List<Expression2>() { mu.Clone() });
            tanh.Exponent(new Expression2(2d));
            sechp.Factors().Add(tanh);
            var up = new Expression2(1d);
            up.Terms.Add(sechp);
            return new ExpressionWrapper(up.Multiply(mu.GetPartOf(projName), false));
        }
    }
}
