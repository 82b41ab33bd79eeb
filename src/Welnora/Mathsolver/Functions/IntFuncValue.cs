/*
 * Evaluates a definite integral numerically. The single argument is the integrand, the coefficient
 * is evaluated as the lower bound and the exponent as the upper bound, and a SimpsonIntegrator
 * covers the range between them. IsCanonical checks whether the integral has the shape this
 * evaluation handles, and GetValue runs the same path with no variables bound.
 */
using Alerts;
using App.Views;
using Support;
using System.Collections.Generic;

namespace Welnora.Mathsolver.Functions
{

    class IntFuncValue : WrapFuncValue
    {

        public IntFuncValue()
        {
        }
        public IntFuncValue(List<Expression2> paras)
        {
            this.Arguments.AddRange(paras);
        }




        /// <summary>
        /// Canonical means one argument with at most one variable. With a variable, a clone set to
        /// 1 must reduce to simple terms; without one, the argument itself must. Both the exponent
        /// and the coefficient must also exist and be simple.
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
            }
            return HasExponent() && HasCoefficient() && Exponent().AllTermsSimple() && Coefficient().AllTermsSimple();
        }

        public override double GetValue()
        {
            return EvaluateWith(new Dictionary<string, double>());
        }

        public override double EvaluateWith(Dictionary<string, double> kv)
        {
            // Substituting into a clone keeps the stored argument unchanged across calls.
            Expression2 p = Arguments[0].Clone();
            Dictionary<string, object> dvar = new Dictionary<string, object>();
            foreach (var k in kv.Keys)
            {
                dvar[k] = kv[k];
            }
            if (dvar.Count > 0)
            {
                p.Evaluate(dvar);
            }
            double lower = Coefficient().Evaluate(kv);
            double upper = Exponent().Evaluate(kv);
            SimpsonIntegrator c = new SimpsonIntegrator(40);

            var field = p.GetVariableNames();
            var vardic = new Dictionary<string, double>();
            string curfield = StringTable.GetString11();
            // More than one bound variable gives NaN, after both bounds have already been
            // evaluated.
            if (kv.Count > 1)
            {
                return double.NaN;
            }
            // The variable still left in the integrand after substitution becomes the integration
            // variable. If none is left, the StringTable default name is written at each step
            // instead.
            if (field.Count == 1)
            {
                curfield = field[0];
            }
            double r = c.Integrate(x =>
            {
                vardic[curfield] = x;
                return p.Evaluate(vardic);
            }, lower, upper);
            // Example: integrand x from 0 to 2 gives 2, or 0.5 when the reciprocal flag is set.
            if (IsReciprocal())
            {
                r = 1 / r;
            }
            return r;
        }
    }
}
