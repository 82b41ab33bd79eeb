/*
 * Sine of the first argument, with an optional degree-to-radian conversion, and a symbolic
 * derivative built as cos(u) times the inner derivative.
 */
using App.Views;
using Charting;
using System.Collections.Generic;

namespace Welnora.Mathsolver.Functions
{

    class SinFuncValue : TrigBaseFuncValue
    {

        public SinFuncValue()
        {
        }
        public SinFuncValue(List<Expression2> paras)
        {
            this.Arguments.AddRange(paras);
        }

        public override double GetBaseValue()
        {
            double val = Arguments[0].GetConstantValue();

            // When IsFirstArgumentVariable holds, the value is taken as degrees: 90 becomes π/2,
            // giving 1.
            if (IsFirstArgumentVariable())
            {
                val = val * System.Math.PI / 180;
            }
            return System.Math.Sin(val);
        }

        public override double Evaluate(Dictionary<string, double> kv)
        {
            double val = Arguments[0].Evaluate(kv);

            if (IsFirstArgumentVariable())
            {
                val = val * System.Math.PI / 180;
            }
            return System.Math.Sin(val);
        }

        public override MathExpression Differentiate(string projName)
        {
            Expression2 mu = Arguments[0];
            // An argument that does not contain projName makes the derivative the constant 0.
            if (!mu.GetVariableNames().Contains(projName))
            {
                return new NumberConstant(0d);
            }
            // The cosine gets a clone of u so the new tree shares no nodes with this one. Multiply
            // then applies GetPartOf(projName), the u' factor of the chain rule.
            var up = new Term();
            var cos = new CosFuncValue(new List<Expression2>()
                {
                    mu.Clone()
                });
            up.Factors().Add(cos);
            return new ExpressionWrapper(new Expression2(up).Multiply(mu.GetPartOf(projName), false));
        }
    }
}
