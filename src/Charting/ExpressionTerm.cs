/*
 * Pairs one operand of an expression with the operator text that followed it, and turns that pair
 * back into text or into a number. ToString joins operand and operator, and the Is checks compare
 * the operator with single StringTable texts. NumericValue yields the operand's constant only when
 * all its terms are simple and NaN otherwise; ShortText and LongText format that number.
 */
using System;
using Support;

namespace Charting
{
    /// <summary>
    /// This class stores one term of an expression together with the operator symbol that follows it.
    /// </summary>
    class ExpressionTerm
    {
        // Define all variables here:
        private string op = StringTable.GetString11(); private App.Views.Expression2 operand = new App.Views.Expression2();
        public ExpressionTerm(App.Views.Expression2 term, string symbol) { Operand(term); Operator(symbol); }
        public override string ToString()
        {
            return Operand().ToString() + Operator();
        }
        [System.Runtime.CompilerServices.SpecialName]
        public string Operator() { return op; }
        [System.Runtime.CompilerServices.SpecialName]
        public void Operator(string value) { op = value; }

        [System.Runtime.CompilerServices.SpecialName]
        public App.Views.Expression2 Operand() { return operand; }
        [System.Runtime.CompilerServices.SpecialName]
        public void Operand(App.Views.Expression2 value) { operand = value; }
        public bool HasOperator()
        {
            return (!string.IsNullOrEmpty(Operator()));
        }
        /// <summary>
        /// The Is checks call Equals on the operator, so they need it non-null, whereas HasOperator
        /// also treats null as no operator.
        /// </summary>
        public bool IsEquality()
        {
            return Operator().Equals(StringTable.GetString173());
        }
        public bool IsSeparator()
        {
            return Operator().Equals(StringTable.GetString192());
        }
        public bool IsDecimalPoint()
        {
            return Operator().Equals(StringTable.GetString194());
        }
        public bool IsOpenBracket()
        {
            return Operator().Equals(StringTable.GetString778());
        }
        public bool IsCloseBracket()
        {
            return Operator().Equals(StringTable.GetString780());
        }
        public double NumericValue()
        {
            if (Operand().AllTermsSimple()) return Operand().GetConstantValue();
            return double.NaN;
        }
        /// <summary>
        /// FormatNumber gets 5 digits here and 9 in LongText. For 12.34 there are 2 integer digits,
        /// so 3 or 7 optional decimals follow; above one million its fixed format ignores the
        /// count. A term without an operator gets the GetString162 prefix.
        /// </summary>
        public string ShortText()
        {
            string text = TextConverter.FormatNumber(NumericValue(), 5);
            if (HasOperator()) return text;
            return StringTable.GetString162() + text;
        }
        public string LongText()
        {
            string text = TextConverter.FormatNumber(NumericValue(), 9);
            if (HasOperator()) return text;
            return StringTable.GetString162() + text;
        }
    }
}
