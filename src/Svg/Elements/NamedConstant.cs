/*
 * Represents a named mathematical constant whose numeric value is looked up in
 * TextConverter.ConstantValues whenever the name is set. Both text forms give the name, evaluation
 * gives the stored value regardless of the map, and the derivative is a zero constant.
 */
using System.Collections.Generic;
using App.Views;
using Charting;
using Support;

namespace Svg.Elements
{
    internal class NamedConstant : MathExpression
    {
        /// <summary>
        /// The field starts as a table string, but the parameterless constructor does not go
        /// through the Name setter, so Value stays 0 until Name is assigned.
        /// </summary>
        private string name = StringTable.GetString11();

        private double constantValue;

        public string Name
        {
            get { return name; }
            set
            {
                name = value;
                // Setting Name is the only way Value changes, which keeps the name and its value
                // in step.
                Value = TextConverter.ConstantValues[value];
            }
        }

        public double Value
        {
            get { return constantValue; }
            private set { constantValue = value; }
        }

        public NamedConstant()
        {
        }

        public NamedConstant(string constantName)
        {
            Name = constantName;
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
            // Always well-formed, unlike the variable and text nodes.
            return true;
        }

        public override MathExpression CreateInstance()
        {
            return new NamedConstant(Name);
        }

        public override bool IsSameKind(object other)
        {
            if (other == null || other.GetType() != GetType())
            {
                return false;
            }
            NamedConstant constant = (NamedConstant)other;
            // Compares the looked-up values, not the names, so two names mapped to the same number
            // count as the same kind.
            return Value.Equals(constant.Value);
        }

        public override int GetOrder()
        {
            return 1;
        }

        public override MathExpression Differentiate(string variable)
        {
            return new NumberConstant(0d);
        }
    }
}
