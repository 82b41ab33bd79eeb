/*
 * Holds one numeric value as a MathExpression leaf. Its text is the number's default ToString
 * form, evaluation ignores the variable map, and its derivative is always a zero constant. Write
 * renders the number and then, when it can, folds a constant exponent into the value itself.
 */
using System;
using System.Collections.Generic;
using Charting;

namespace App.Views
{
    internal class NumberConstant : MathExpression
    {
        /// <summary>
        /// NaN marks an unset value, so IsWellFormed reports false until a finite number is stored.
        /// </summary>
        private double number = double.NaN;

        public double Value
        {
            get { return number; }
            set { number = value; }
        }

        public NumberConstant()
        {
        }

        public NumberConstant(double value)
        {
            Value = value;
        }

        public NumberConstant(string value)
        {
            Value = Convert.ToDouble(value);
        }

        public override string GetPrefix()
        {
            return Value.ToString();
        }

        public override string GetLatexPrefix()
        {
            return Value.ToString();
        }

        public override double GetBaseValue()
        {
            return Value;
        }

        public override double Evaluate(Dictionary<string, double> values)
        {
            return Value;
        }

        public override List<string> GetOwnVariables()
        {
            return new List<string>();
        }

        public override bool IsWellFormed()
        {
            return !double.IsNaN(Value) && !double.IsInfinity(Value);
        }

        public override MathExpression CreateInstance()
        {
            return new NumberConstant(Value);
        }

        public override bool IsSameKind(object other)
        {
            if (other == null || other.GetType() != GetType())
            {
                return false;
            }
            NumberConstant constant = (NumberConstant)other;
            // Exact == comparison, so two NaN values never match, and 0.1 + 0.2 does not match
            // 0.3.
            return Value == constant.Value;
        }

        public override int GetOrder()
        {
            return 0;
        }

        public override MathExpression Write(int level, FormulaRenderer renderer)
        {
            // Renders the number, then the exponent and the coefficient one level deeper,
            // appending an entry at this level after each part.
            WriteDisplayPart(level, renderer);
            renderer.AppendEntry(level);
            if (HasExponent())
            {
                Exponent().ExpandRecursive(level + 1, renderer);
                renderer.AppendEntry(level);
            }
            if (HasCoefficient())
            {
                Coefficient().ExpandRecursive(level + 1, renderer);
                renderer.AppendEntry(level);
            }
            // Folds the power into the value when there is no coefficient. For example, Value 2
            // with exponent 3 becomes 8 and the exponent is cleared, so Write changes the object
            // it renders.
            if (HasExponent() && !HasCoefficient() && Exponent().AllTermsSimple())
            {
                Value = Math.Pow(Value, Exponent().GetConstantValue());
                base.Exponent(null);
            }
            return this;
        }

        public override MathExpression Differentiate(string variable)
        {
            return new NumberConstant(0d);
        }
    }
}
