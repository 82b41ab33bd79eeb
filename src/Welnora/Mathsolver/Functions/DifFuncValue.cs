/*
 * Represents a derivative of its first argument. The variable comes from the coefficient or from
 * the argument itself, and the derivative is taken as many times as an integer exponent says.
 * EvaluateWith and IsCanonical both resolve the variable, derive, then substitute coefficient
 * assignments into the result; IsCanonical also keeps its last result in a one-entry cache. The
 * object-map Evaluate turns a supplied value for that variable into the coefficient instead of
 * substituting it into the argument.
 */
using System.Collections.Generic;
using System.Linq;
using App.Views;
using Charting;
using Support;

namespace Welnora.Mathsolver.Functions
{
    internal class DifFuncValue : MathBaseFuncValue
    {
        /// <summary>
        /// Single-entry memo for IsCanonical. It holds the argument clone, the derivative clone and
        /// the order, each under a table-string key; a new argument or order overwrites all three.
        /// </summary>
        private Dictionary<string, object> cache = new Dictionary<string, object>();

        public DifFuncValue()
        {
        }

        public DifFuncValue(List<Expression2> arguments)
        {
            Arguments.AddRange(arguments);
        }

        public override double GetBaseValue()
        {
            return double.NaN;
        }

        public override double Evaluate(Dictionary<string, double> values)
        {
            return double.NaN;
        }

        public override MathExpression Differentiate(string variable)
        {
            return new DifFuncValue(SubstituteArguments(variable));
        }

        public override MathExpression DifferentiateChain(string variable)
        {
            // Routes this node's chain-rule call straight to Differentiate, so the two behave
            // identically here.
            return Differentiate(variable);
        }

        public override string GetLatexPrefix()
        {
            string name = GetName();
            if (Arguments.Count == 0)
            {
                return name;
            }
            // The name, then the arguments' plain text joined by a table-string separator, placed
            // between two more table strings.
            return string.Concat(name, StringTable.GetString773(), string.Join(StringTable.GetString33(), Arguments.Select(argument => argument.ToPlainText())), StringTable.GetString222());
        }

        public override string GetPrefix()
        {
            string name = GetName();
            if (Arguments.Count == 0)
            {
                return name;
            }
            // Unlike the LaTeX form, the joined arguments follow the name with no enclosing
            // strings.
            return string.Concat(name, string.Join(StringTable.GetString33(), Arguments.Select(argument => argument.ToString())));
        }

        public override string FormatLatex(int level)
        {
            return ToDebugString(level);
        }

        public override string FormatDisplay(int level)
        {
            return ToAnnotatedString(level);
        }

        public override bool IsCanonical()
        {
            // With no argument there is nothing to differentiate, so the node is not canonical.
            if (Arguments.Count == 0)
            {
                return false;
            }
            Expression2 argument = Arguments[0];
            // An argument that passes AllTermsSimple counts as canonical before the exponent is
            // even checked.
            if (argument.AllTermsSimple())
            {
                return true;
            }
            // A non-integer order cannot drive Derive's loop, so such a node is reported not
            // canonical.
            if (HasExponent() && !Exponent().IsPositiveInteger())
            {
                return false;
            }
            Dictionary<string, Expression2> assignments;
            string variable = ResolveVariable(argument, out assignments);
            int order = GetDerivativeOrder();
            Expression2 derivative;
            // A cache hit needs the same argument text and the same order; the stored order is a
            // boxed int, and Equals matches it against order. The derivative is cloned out because
            // ApplyAssignments changes the copy it is given.
            if (cache.Count > 0
                && cache[StringTable.GetString737()].ToString().Equals(argument.ToString())
                && cache[StringTable.GetString2908()].Equals(order))
            {
                derivative = (cache[StringTable.GetString651()] as Expression2).Clone();
            }
            else
            {
                derivative = Derive(argument, variable, order);
                // Clones are stored so that later changes to the argument or the derivative do not
                // alter the cache.
                cache[StringTable.GetString737()] = argument.Clone();
                cache[StringTable.GetString651()] = derivative.Clone();
                cache[StringTable.GetString2908()] = order;
            }
            ApplyAssignments(derivative, variable, assignments);
            // Canonical here means the derivative, after substitution, passes AllTermsSimple.
            return derivative.AllTermsSimple();
        }

        public override double GetValue()
        {
            return EvaluateWith(new Dictionary<string, double>());
        }

        public override double EvaluateWith(Dictionary<string, double> values)
        {
            Expression2 argument = Arguments[0];
            // An argument that passes AllTermsSimple yields 0 directly, skipping the reciprocal
            // step below.
            if (argument.AllTermsSimple())
            {
                return 0d;
            }
            Dictionary<string, Expression2> assignments;
            string variable = ResolveVariable(argument, out assignments);
            // Unlike IsCanonical, this path never reads or fills the cache.
            Expression2 derivative = Derive(argument, variable, GetDerivativeOrder());
            ApplyAssignments(derivative, variable, assignments);
            double result = derivative.Evaluate(values);
            // A reciprocal node inverts the result: a derivative value of 4 returns 0.25, and 0
            // gives infinity.
            if (IsReciprocal())
            {
                result = 1d / result;
            }
            return result;
        }

        public override MathExpression Evaluate(Dictionary<string, object> values)
        {
            if (Arguments.Count == 0)
            {
                return this;
            }
            Expression2 argument = Arguments[0];
            Dictionary<string, Expression2> assignments;
            string variable = ResolveVariable(argument, out assignments);
            // Works on a copy, so removing the variable does not change the caller's map.
            Dictionary<string, object> remaining = new Dictionary<string, object>(values);
            // A value for the differentiation variable becomes the coefficient: the variable, a
            // table string, then the value's text. This replaces any existing coefficient, and the
            // variable is removed so the argument keeps the variable it is differentiated by.
            if (values.ContainsKey(variable))
            {
                Coefficient(new Expression2(string.Concat(variable, StringTable.GetString173(), values[variable].ToString())));
                remaining.Remove(variable);
            }
            // The remaining values go into the argument, coefficient and exponent. Their return
            // values are not used, and this node itself is returned.
            argument.Evaluate(remaining);
            if (HasCoefficient())
            {
                Coefficient().Evaluate(remaining);
            }
            if (HasExponent())
            {
                Exponent().Evaluate(remaining);
            }
            return this;
        }

        private string ResolveVariable(Expression2 argument, out Dictionary<string, Expression2> assignments)
        {
            // The coefficient takes priority: a single-symbol coefficient names the variable,
            // otherwise the first parsed assignment key does. Without a coefficient, the argument
            // must have exactly one variable; every other case uses the table default.
            List<string> variables = argument.GetVariableNames();
            string variable = StringTable.GetString736();
            assignments = new Dictionary<string, Expression2>();
            if (HasCoefficient())
            {
                assignments = Coefficient().ParseAssignments();
                if (Coefficient().IsSingleSymbol())
                {
                    variable = Coefficient().ToString();
                }
                else if (assignments.Count > 0)
                {
                    variable = assignments.Keys.ElementAt(0);
                }
            }
            else if (variables.Count == 1)
            {
                variable = variables[0];
            }
            return variable;
        }

        private int GetDerivativeOrder()
        {
            // Exponent 3 means a third derivative; no exponent means the first.
            return HasExponent() ? Exponent().ToInteger() : 1;
        }

        private static Expression2 Derive(Expression2 argument, string variable, int order)
        {
            // The first derivative is always taken, so orders of 1, 0 or below all give one
            // derivative. Order 3 runs the loop for steps 1 and 2.
            Expression2 derivative = argument.GetPartOf(variable).Expand();
            for (int step = 1; step < order; step++)
            {
                derivative = derivative.GetPartOf(variable).Expand();
            }
            return derivative;
        }

        private void ApplyAssignments(Expression2 derivative, string variable, Dictionary<string, Expression2> assignments)
        {
            if (!HasCoefficient())
            {
                // With no coefficient there is nothing to substitute.
                return;
            }
            Dictionary<string, object> values = new Dictionary<string, object>();
            // A coefficient that is neither a single symbol nor a set of assignments is
            // substituted whole for the variable. A single-symbol coefficient with no assignments
            // leaves the map empty.
            if (assignments.Count == 0 && !Coefficient().IsSingleSymbol())
            {
                values[variable] = Coefficient().Clone();
            }
            else if (assignments.Count > 0)
            {
                foreach (string key in assignments.Keys)
                {
                    values[key] = assignments[key];
                }
            }
            // The return value is discarded, so the substitution takes effect only through
            // derivative itself.
            derivative.Evaluate(values);
        }
    }
}
