/*
 * Approximates a limit numerically. The single argument is the expression, and the coefficient
 * holds an assignment of the form variable = point, read through ParseAssignments. EvaluateWith
 * samples the expression just below and just above the point and averages the two samples, falling
 * back to one side when the other is not finite. IsCanonical checks that the shape fits this
 * evaluation, while GetBaseValue and Evaluate give NaN, so a number comes only through GetValue or
 * EvaluateWith.
 */
using App.Views;
using Charting;
using Support;
using System.Collections.Generic;
using System.Linq;

namespace Welnora.Mathsolver.Functions
{
    class LimFuncValue : MathBaseFuncValue
    {
        public LimFuncValue()
        {
        }
        public LimFuncValue(List<Expression2> paras)
        {
            this.Arguments.AddRange(paras);
        }


        public override double GetBaseValue()
        {
            return double.NaN;
        }
        public override double Evaluate(Dictionary<string, double> kv)
        {
            return double.NaN;
        }
        public override MathExpression Differentiate(string projName)
        {
            return new LimFuncValue(SubstituteArguments(projName));
        }

        /// <summary>
        /// The arguments are wrapped between ParaStart and GetString222. GetPrefix below joins them
        /// straight after the name with no opening delimiter.
        /// </summary>
        public override string GetLatexPrefix()
        {
            string baseStr = GetName();
            if (Arguments.Count == 0)
            {
                return baseStr;
            }
            return baseStr + StringTable.ParaStart() + string.Join(StringTable.GetString33(), Arguments.Select(p => p.ToPlainText())) + StringTable.GetString222();
        }

        public override string GetPrefix()
        {
            string baseStr = GetName();
            if (Arguments.Count == 0)
            {
                return baseStr;
            }
            return baseStr + string.Join(StringTable.GetString33(), Arguments.Select(p => p.ToString()));
        }

        public override string FormatLatex(int ignoreFromLevel)
        {
            return ToDebugString(ignoreFromLevel);
        }

        public override string FormatDisplay(int ignoreFromLevel)
        {
            return ToAnnotatedString(ignoreFromLevel);
        }

        /// <summary>
        /// Rules: exactly one argument with at most one variable, and a constant argument is
        /// canonical as soon as its terms are simple. With one variable, the clone evaluated at 1
        /// must be simple, there must be a coefficient and no exponent, and the first assignment
        /// must name that same variable and hold a simple value.
        /// </summary>
        public override bool IsCanonical()
        {
            if (Arguments.Count != 1)
            {
                return false;
            }
            var p = Arguments[0];
            var vars = p.GetVariableNames();
            if (vars.Count > 1)
            {
                return false;
            }
            if (vars.Count == 1)
            {
                p = p.Clone();
                p.Evaluate(new Dictionary<string, object> { { vars[0], 1 } });
                if (!p.AllTermsSimple())
                {
                    return false;
                }
            }
            else
            {
                if (!p.AllTermsSimple())
                {
                    return false;
                }
                return true;
            }
            if (HasExponent() || !HasCoefficient())
            {
                return false;
            }
            var dic = Coefficient().ParseAssignments();
            if (dic.Count == 0)
            {
                return false;
            }
            if (!dic.Keys.ElementAt(0).Equals(vars[0]))
            {
                return false;
            }
            if (!dic.Values.ElementAt(0).AllTermsSimple())
            {
                return false;
            }
            return true;
        }

        public override double GetValue()
        {
            return EvaluateWith(new Dictionary<string, double>());
        }

        public override double EvaluateWith(Dictionary<string, double> kv)
        {
            // A constant argument is returned directly, before the reciprocal flag is looked at.
            Expression2 p = Arguments[0];
            if (p.AllTermsSimple())
            {
                return p.GetConstantValue();
            }
            // Without an assignment in the coefficient there is no point to approach, so the
            // result is NaN.
            var dic = Coefficient().ParseAssignments();
            if (dic.Count == 0)
            {
                return double.NaN;
            }
            var key = dic.Keys.ElementAt(0);
            double val = dic.Values.ElementAt(0).Evaluate(kv);
            // This is the step taken on each side of the point. The dicBak copy leaves the
            // caller's kv untouched.
            double delta = 1e-8;
            Dictionary<string, double> dicBak = new Dictionary<string, double>(kv);
            dicBak[key] = val - delta;
            double v1 = p.Evaluate(dicBak);
            dicBak[key] = val + delta;
            double v2 = p.Evaluate(dicBak);
            double re = 0d;
            // Example: sin(x)/x as x approaches 0 has no value at 0 itself, but both samples at
            // ±1e-8 evaluate close to 1, so their mean of about 1 is returned. If only one side is
            // finite, that side is used. If v1 is not finite, v2 is returned as is, whatever it
            // holds.
            if (double.IsNaN(v1) || double.IsInfinity(v1))
            {
                re = v2;
            }
            else
            {
                if (double.IsNaN(v2) || double.IsInfinity(v2))
                {
                    re = v1;
                }
                else
                {
                    re = (v1 + v2) / 2;
                }
            }

            if (IsReciprocal())
            {
                re = 1 / re;
            }
            return re;
        }
    }
}
