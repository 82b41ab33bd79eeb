/*
 * Tangent of the first argument, with the same degree conversion as the sine when
 * IsFirstArgumentVariable holds, and a symbolic derivative built as 1/cos²(u) times the inner
 * derivative.
 */
using App.Views;
using Charting;
using System.Collections.Generic;

namespace Welnora.Mathsolver.Functions
{
    class TanFuncValue : TrigBaseFuncValue
    {

        public TanFuncValue()
        {
        }
        public TanFuncValue(List<Expression2> paras)
        {
            this.Arguments.AddRange(paras);
        }
        public override double GetBaseValue()
        {
            double val = Arguments[0].GetConstantValue();

            // Example: 45 becomes π/4, giving about 1. At 90 degrees Math.Tan returns a very large
            // finite value rather than infinity, since π/2 is not exact in a double.
            if (IsFirstArgumentVariable())
            {
                val = val * System.Math.PI / 180;
            }
            return System.Math.Tan(val);
        }

        public override double Evaluate(Dictionary<string, double> kv)
        {
            double val = Arguments[0].Evaluate(kv);

            if (IsFirstArgumentVariable())
            {
                val = val * System.Math.PI / 180;
            }
            return System.Math.Tan(val);
        }

        public override MathExpression Differentiate(string projName)
        {
            Expression2 mu = Arguments[0];
            if (!mu.GetVariableNames().Contains(projName))
            {
                return new NumberConstant(0d);
            }
            // cos(u) gets exponent 2 and the reciprocal flag, so the factor is 1/cos²(u). At u = x
            // and x = 0 this factor is 1.
            var up = new Term(new NumberConstant(1d));
            var cosp = new CosFuncValue(new List<Expression2>()
                {
                    mu.Clone()
                });
            cosp.Exponent(new Expression2(2d));
            cosp.IsReciprocal(true);
            up.Factors().Add(cosp);
            return new ExpressionWrapper(new Expression2(up).Multiply(mu.GetPartOf(projName), false));
        }
    }
}
