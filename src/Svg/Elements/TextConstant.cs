/*
 * Holds literal text as an opaque MathExpression leaf. Both text forms return it unchanged, it has
 * no value or variables, it reports itself not well-formed, and it opts out of simplification.
 */
using System.Collections.Generic;
using App.Views;
using Charting;
using Support;

namespace Svg.Elements
{
    internal class TextConstant : MathExpression
    {
        private string text = StringTable.GetString11();

        public string Text
        {
            get { return text; }
            set { text = value; }
        }

        public TextConstant()
        {
        }

        public TextConstant(string content)
        {
            Text = content;
        }

        public override string GetLatexPrefix()
        {
            return Text;
        }

        public override string GetPrefix()
        {
            return Text;
        }

        public override double GetBaseValue()
        {
            // The text has no numeric meaning, so both value methods give NaN.
            return double.NaN;
        }

        public override double Evaluate(Dictionary<string, double> values)
        {
            return double.NaN;
        }

        public override List<string> GetOwnVariables()
        {
            return new List<string>();
        }

        public override bool IsWellFormed()
        {
            return false;
        }

        public override MathExpression CreateInstance()
        {
            return new TextConstant(Text);
        }

        public override bool IsSameKind(object other)
        {
            if (other == null || other.GetType() != GetType())
            {
                return false;
            }
            TextConstant constant = (TextConstant)other;
            // Ordinal string equality, so text that differs only in case is a different node.
            return Text.Equals(constant.Text);
        }

        public override int GetOrder()
        {
            return 5;
        }

        public override MathExpression Differentiate(string variable)
        {
            // Differentiating returns a copy with the same text rather than zero, so the text is
            // carried through derivatives.
            return new TextConstant(Text);
        }

        public override bool CanSimplify()
        {
            // Opts out of simplification.
            return false;
        }
    }
}
