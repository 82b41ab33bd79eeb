/*
 * Represents a named variable. Evaluation looks the name up in the supplied map, and the variable
 * always reports itself as not well-formed. SubstituteValue replaces it with an expression, a
 * number or a renamed variable, and the replacement keeps this term's reciprocal flag, coefficient
 * and exponent.
 */
using System;
using System.Collections.Generic;
using Charting;
using Support;

namespace App.Views
{
    internal class VariableTerm : MathExpression
    {
        /// <summary>
        /// The name is a table string until one is given.
        /// </summary>
        private string name = StringTable.GetString11();

        public string Name
        {
            get { return name; }
            set { name = value; }
        }

        public VariableTerm()
        {
        }

        public VariableTerm(string variableName)
        {
            Name = variableName;
        }

        public override string GetPrefix()
        {
            return Name;
        }

        public override string GetLatexPrefix()
        {
            return Name;
        }

        public override double GetBaseValue()
        {
            return double.NaN;
        }

        public override double Evaluate(Dictionary<string, double> values)
        {
            // An unbound name gives NaN instead of throwing.
            if (values.ContainsKey(Name))
            {
                return values[Name];
            }
            return double.NaN;
        }

        public override List<string> GetOwnVariables()
        {
            return new List<string> { Name };
        }

        public override bool IsWellFormed()
        {
            return false;
        }

        public override MathExpression CreateInstance()
        {
            return new VariableTerm(Name);
        }

        public MathExpression SubstituteValue(object value)
        {
            // Returns a replacement node; only a string value changes and returns this same
            // instance.
            MathExpression result = null;
            if (value is Expression2)
            {
                // The expression is cloned before wrapping, so the caller's Expression2 is not
                // shared with the result.
                result = new ExpressionWrapper(((Expression2)value).Clone());
            }
            else if (value is string)
            {
                Name = ((string)value).Trim();
                result = this;
            }
            else if (value is double || value is int || value is float || value is long)
            {
                // Non-negative numbers become a NumberConstant and negatives are wrapped in an
                // Expression2. For example, 5 gives NumberConstant(5) and -3 gives
                // ExpressionWrapper(Expression2(-3)).
                double number = Convert.ToDouble(value);
                if (number >= 0d)
                {
                    result = new NumberConstant(number);
                }
                else
                {
                    result = new ExpressionWrapper(new Expression2(number));
                }
            }
            // Any other value type leaves result null, and this call then throws
            // NullReferenceException.
            result.IsReciprocal(IsReciprocal());
            if (HasCoefficient())
            {
                result.Coefficient(Coefficient());
            }
            if (HasExponent())
            {
                result.Exponent(Exponent());
            }
            return result;
        }

        public override bool IsSameKind(object other)
        {
            if (other == null || other.GetType() != GetType())
            {
                return false;
            }
            VariableTerm term = (VariableTerm)other;
            // Ordinal, case-sensitive name match.
            return Name.Equals(term.Name);
        }

        public override int GetOrder()
        {
            return 2;
        }

        public override MathExpression Differentiate(string variable)
        {
            // Only the matching variable differentiates to something non-zero. With no exponent,
            // or an exponent of one, the result is 1; otherwise a bare variable term with no
            // exponent is returned.
            if (variable.Equals(Name))
            {
                if (!HasExponent() || Exponent().IsOne())
                {
                    return new NumberConstant(1d);
                }
                return new VariableTerm(variable);
            }
            return new NumberConstant(0d);
        }
    }
}
