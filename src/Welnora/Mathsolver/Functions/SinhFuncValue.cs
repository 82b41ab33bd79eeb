/*
 * Hyperbolic sine of the first argument, evaluated through Math.Sinh and differentiated as cosh(u)
 * times the inner derivative.
 */
using App.Views;
using Charting;
using System.Collections.Generic;

namespace Welnora.Mathsolver.Functions
{

    class SinhFuncValue : MathBaseFuncValue
    {
        public SinhFuncValue()
        {
        }
        public SinhFuncValue(List<Expression2> paras)
        {
            this.Arguments.AddRange(paras);
        }

        public override double GetBaseValue()
        {
            return System.Math.Sinh(Arguments[0].GetConstantValue());
        }

        public override double Evaluate(Dictionary<string, double> kv)
        {
            return System.Math.Sinh(Arguments[0].Evaluate(kv));
        }

        public override MathExpression Differentiate(string projName)
        {
            Expression2 mu = Arguments[0];
            // When u does not contain projName the result is 0. Otherwise cosh gets a clone of u
            // and is multiplied by GetPartOf(projName), so sinh(2x) yields cosh(2x) times the part
            // for 2x.
            if (!mu.GetVariableNames().Contains(projName))
            {
                return new NumberConstant(0d);
            }
            var up = new Term();
            var cosh = new CoshFuncValue(new List<Expression2>()
                {
                    mu.Clone()
                });
            up.Factors().Add(cosh);
            return new ExpressionWrapper(new Expression2(up).Multiply(mu.GetPartOf(projName), false));
        }
    }
}
