/*
 * Finite sum. The single argument is the summand, the coefficient gives the start (either an
 * assignment such as k = 1 or a bare simple value), and the exponent gives the end. EvaluateWith
 * adds the summand for each integer index in the inclusive range, with a shortcut for a constant
 * summand. IsCanonical checks that the shape fits this evaluation. Differentiation keeps the sum
 * unevaluated over substituted arguments, and the format methods render the name with its bounds.
 */
using App.Views;
using Charting;
using Support;
using System.Collections.Generic;
using System.Linq;

namespace Welnora.Mathsolver.Functions
{
    class SumFuncValue : WrapFuncValue
    {
        public SumFuncValue()
        {
        }
        public SumFuncValue(List<Expression2> paras)
        {
            this.Arguments.AddRange(paras);
        }



        public override double GetBaseValue()
        {
            // The plain Evaluate overloads give NaN, so a number only comes through GetValue or
            // EvaluateWith.
            return double.NaN;
        }

        public override double Evaluate(Dictionary<string, double> kv)
        {
            return double.NaN;
        }

        public override double GetValue()
        {
            return EvaluateWith(new Dictionary<string, double>());
        }

        /// <summary>
        /// Rules: exactly one argument with at most one variable, and a constant argument is
        /// canonical once its terms are simple. With one variable, the clone evaluated at 1 must be
        /// simple, both bounds must exist, the end must be simple, and the start must resolve to
        /// that variable with a simple value.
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
            if (!HasCoefficient() || !HasExponent())
            {
                return false;
            }
            if (!Exponent().AllTermsSimple())
            {
                return false;
            }
            var dic = Coefficient().ParseAssignments();
            // A simple coefficient with no assignment is taken as the start for the single
            // variable, so a bare 1 acts like an assignment of 1 to it.
            if (dic.Count == 0 && Coefficient().AllTermsSimple())
            {
                dic[vars[0]] = Coefficient().Clone();
            }
            if (dic.Count == 0)
            {
                return false;
            }
            // Only the first parsed assignment is checked, and its name must match the summand's
            // variable.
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

        public override double EvaluateWith(Dictionary<string, double> kv)
        {
            Expression2 p = Arguments[0];
            // A constant summand is multiplied by the number of terms when both bounds are given,
            // and the reciprocal flag is applied.
            if (p.AllTermsSimple())
            {
                double c = p.GetConstantValue();
                if (HasCoefficient() && HasExponent())
                {
                    // The start comes from the first assignment's value or, failing that, from the
                    // coefficient itself, truncated to int. Example: constant 3 from 1 to 4 gives
                    // 3 · 4 = 12. When the end is below the start, the count is clamped to 0.
                    var cdic = Coefficient().ParseAssignments();
                    if (cdic.Count == 0 && !Coefficient().AllTermsSimple())
                    {
                        return double.NaN;
                    }
                    int first = cdic.Count > 0 ? (int)cdic.Values.ElementAt(0).Evaluate(kv) : (int)Coefficient().Evaluate(kv);
                    // The ToInteger result is capped at 1,000,000 here and in the loop below.
                    int last = System.Math.Min(1000_000, Exponent().ToInteger());
                    c = c * System.Math.Max(0, last - first + 1);
                }
                return IsReciprocal() ? 1 / c : c;
            }
            var vars = p.GetVariableNames();
            var dic = Coefficient().ParseAssignments();
            // As in IsCanonical, a bare simple start is bound to the summand's first variable.
            if (dic.Count == 0 && Coefficient().AllTermsSimple())
            {
                dic[vars[0]] = Coefficient().Clone();
            }
            if (dic.Count == 0)
            {
                return double.NaN;
            }
            var key = dic.Keys.ElementAt(0);
            // Both bounds are truncated to int and the loop includes both. Example: summand k from
            // 1 to 3 gives 1 + 2 + 3 = 6. A start above the end leaves re at 0, which the
            // reciprocal flag turns into infinity.
            int lower = (int)dic.Values.ElementAt(0).Evaluate(kv);
            int upper = System.Math.Min(1000_000, Exponent().ToInteger());
            // The copy keeps the index from being written into the caller's kv.
            Dictionary<string, double> dicBak = new Dictionary<string, double>(kv);
            double re = 0d;
            for (int index = lower; index <= upper; index++)
            {
                dicBak[key] = index;
                re = re + p.Evaluate(dicBak);
            }

            if (IsReciprocal())
            {
                re = 1 / re;
            }
            return re;
        }

        public override MathExpression Differentiate(string projName)
        {
            return new SumFuncValue(SubstituteArguments(projName));
        }

        /// <summary>
        /// Delegating means no extra inner-derivative factor is multiplied onto the sum.
        /// </summary>
        public override MathExpression DifferentiateChain(string projName)
        {
            return Differentiate(projName);
        }

        public override string GetLatexPrefix()
        {
            string baseStr = GetName();
            if (Arguments.Count == 0)
            {
                return baseStr;
            }
            return baseStr + StringTable.ParaStart() + string.Join(StringTable.GetString33(), Arguments.Select(p => p.ToPlainText())) + StringTable.GetString222();
        }

        /// <summary>
        /// Unlike GetLatexPrefix, the arguments follow the name with no ParaStart delimiter.
        /// </summary>
        public override string GetPrefix()
        {
            string baseStr = GetName();
            if (Arguments.Count == 0)
            {
                return baseStr;
            }
            return baseStr + string.Join(StringTable.GetString33(), Arguments.Select(p => p.ToString()));
        }

        /// <summary>
        /// Same layout as GetLatexPrefix, but with GetString18 before the name and the bounds as
        /// subscript and superscript ahead of the arguments.
        /// </summary>
        public override string FormatLatex(int ignoreFromLevel)
        {
            string baseStr = StringTable.GetString18() + GetName();
            if (Coefficient() != null)
            {
                baseStr += StringTable.DownStart() + TextConverter.NormalizeGroups(Coefficient().ToPlainText()) + StringTable.GetString222();
            }
            if (Exponent() != null)
            {
                baseStr += StringTable.SupStart() + TextConverter.NormalizeGroups(Exponent().ToPlainText()) + StringTable.GetString222();
            }
            if (Arguments.Count == 0)
            {
                return baseStr;
            }
            baseStr += StringTable.ParaStart() + string.Join(StringTable.GetString33(), Arguments.Select(p => p.ToPlainText())) + StringTable.GetString222();
            return baseStr;
        }

        /// <summary>
        /// The text order is name, exponent, coefficient, then arguments. A reciprocal sum gets the
        /// GetString17 prefix; otherwise GetString186 is added only when ignoreFromLevel is above
        /// 0.
        /// </summary>
        public override string FormatDisplay(int ignoreFromLevel)
        {
            string baseStr = GetName();
            if (Exponent() != null)
            {
                baseStr += StringTable.GetString175() + Exponent().ToString() + StringTable.GetString174();
            }
            if (Coefficient() != null)
            {
                baseStr += StringTable.GetString176() + Coefficient().ToString() + StringTable.GetString174();
            }
            if (Arguments.Count > 0)
            {
                baseStr += StringTable.VarStart() + string.Join(StringTable.GetString33(), Arguments.Select(p => p.ToString())) + StringTable.GetString174();
            }
            if (!IsReciprocal())
            {
                if (ignoreFromLevel > 0)
                {
                    baseStr = StringTable.GetString186() + baseStr;
                }
            }
            else
            {
                baseStr = StringTable.GetString17() + baseStr;
            }
            return baseStr;
        }


    }
}
