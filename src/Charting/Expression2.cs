/*
 * Holds a whole expression as a list of ExpressionTerm objects, each an operand plus the operator
 * that followed it, along with a computed value and a variable table. Parse normalizes the text
 * through TextConverter and splits it at top-level operator symbols. It then stores the last
 * term's value when NeedsValueUpdate allows and rebuilds the variables. ApplyVariables evaluates
 * the operands with the given values and repeats those last two steps.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Support;

namespace Charting
{
    /// <summary>
    /// This class stores an entire expression, split into terms at the operator symbols,
    /// together with its value and the variables assigned by it.
    /// </summary>
    class Expression2
    {
        // Define commonly used variable functions here:

        [System.Runtime.CompilerServices.SpecialName]
        public List<ExpressionTerm> Terms() { return terms; }
        [System.Runtime.CompilerServices.SpecialName]
        public void Terms(List<ExpressionTerm> value) { terms = value; }

        [System.Runtime.CompilerServices.SpecialName]
        public Dictionary<string, double> Variables() { return variables; }
        [System.Runtime.CompilerServices.SpecialName]
        public void Variables(Dictionary<string, double> value) { variables = value; }

        [System.Runtime.CompilerServices.SpecialName]
        public double Value() { return value; }
        [System.Runtime.CompilerServices.SpecialName]
        public void Value(double value) { this.value = value; }


        // Define all variables here:
        private List<ExpressionTerm> terms = new List<ExpressionTerm>();
        private Dictionary<string, double> variables = new Dictionary<string, double>();
        private double value = double.NaN;
        /// <summary>
        /// Text of the last term as recorded at the end of Parse; NeedsValueUpdate compares the
        /// current last term against it to detect a change, and Clear2 leaves it untouched.
        /// </summary>
        private string lastTermText = StringTable.GetString11();

        public Expression2() { }
        public Expression2(string text) { Parse(text); }
        /// <summary>
        /// Clears list of all elements, symbols and variables declared.
        /// </summary>
        public void Clear2() { Terms().Clear(); Value(double.NaN); Variables().Clear(); }
        public override string ToString()
        {
            string text = StringTable.GetString11();
            foreach (ExpressionTerm term in Terms()) text += term.ToString();
            return text;
        }

        public void Parse(string text)
        {
            // Whitespace is collapsed before normalizing, and all three pieces of state are reset
            // so a reparse never mixes old terms or variables into the new result.
            text = TextConverter.StripRedundantWhitespace(text);
            string normalized = TextConverter.Normalize(text);
            Terms().Clear();
            Variables().Clear();
            Value(double.NaN);
            lastTermText = StringTable.GetString11();
            // depth counts open minus close delimiters from TextConverter, so a symbol inside a
            // group, at depth 1 between an opener and its closer, stays part of the current term.
            int depth = 0;
            string current = StringTable.GetString11();
            for (int index = 0; index < normalized.Length; index++)
            {
                string character = normalized[index].ToString();
                // Splits only at depth 0 and only once text has built up, so a symbol at the very
                // start or right after another symbol is kept in the next term's text rather than
                // forming an empty term. Each entry is compared with one character, so only
                // single-character symbols can split.
                if (OperatorSymbols.Contains(character) && depth == 0 && current.Length > 0)
                {
                    Terms().Add(new ExpressionTerm(new App.Views.Expression2(current), character));
                    current = StringTable.GetString11();
                }
                else
                {
                    if (TextConverter.OpenDelimiters.Contains(character)) depth += 1;
                    else if (TextConverter.CloseDelimiters.Contains(character)) depth -= 1;
                    current += character;
                }
            }
            if (current.Length > 0) Terms().Add(new ExpressionTerm(new App.Views.Expression2(current), StringTable.GetString11()));
            if (NeedsValueUpdate()) Value(LastValue());
            lastTermText = LastTerm() == null ? StringTable.GetString11() : LastTerm().ToString();
            RebuildVariables();
        }
        public ExpressionTerm LastTerm()
        {
            int count = Terms().Count;
            // Returns null for an empty list; LastValue, LastText and LastFormattedText
            // dereference the result and so need at least one term.
            if (count == 0) return null;
            return Terms()[count - 1];

        }
        public bool NeedsValueUpdate()
        {
            if (Terms().Count == 0) return false;
            ExpressionTerm last = LastTerm();
            // True only when the last term has no operator or is an equality, its operand's terms
            // are all simple, and either its text differs from the text recorded by Parse or the
            // operand is not a single constant.
            return ((!last.HasOperator() || last.IsEquality()) && last.Operand().AllTermsSimple() && (!lastTermText.Equals(last.ToString()) || !last.Operand().IsSingleConstant()));
        }
        public double LastValue()
        {
            return LastTerm().NumericValue();
        }
        public string LastText()
        {
            return LastTerm().ShortText();
        }
        public string LastFormattedText()
        {
            return LastTerm().LongText();
        }
        /// <summary>
        /// Binds every single-symbol name found on an equality or operator-less term to one shared
        /// result: the constant of the last such term whose operand is all simple, or the current
        /// Value if there is none. For terms a=, b=, 4 where only 4 is all simple, both a and b map
        /// to 4. The table stays empty when no names are found or the result is NaN.
        /// </summary>
        public void RebuildVariables()
        {
            Variables(new Dictionary<string, double>());
            int count = Terms().Count;
            List<string> names = new List<string>();
            double result = Value();
            for (int index = 0; index < count; index++)
            {
                ExpressionTerm term = Terms()[index];
                if (term.IsEquality() || !term.HasOperator())
                {
                    if (term.Operand().AllTermsSimple()) result = term.Operand().GetConstantValue();
                    else if (term.Operand().IsSingleSymbol()) names.Add(term.Operand().ToString());
                }
            }
            names = names.Distinct().ToList<string>();
            if (names.Count == 0 || double.IsNaN(result)) return;
            foreach (string name in names) { Variables()[name] = result; }
        }
        public void ApplyVariables(Dictionary<string, double> values)
        {
            int count = Terms().Count;
            Dictionary<string, object> arguments = new Dictionary<string, object>();
            foreach (string key in values.Keys) arguments[key] = values[key];
            for (int index = 0; index < count; index++)
            {
                ExpressionTerm term = Terms()[index];
                // The first term is skipped when its operand is a single symbol, so the name on
                // the left of an assignment is not evaluated; every other operand is evaluated
                // with the given values copied into an object dictionary.
                if (!(term.Operand().IsSingleSymbol() && index == 0)) term.Operand().Evaluate(arguments);
            }
            if (NeedsValueUpdate()) Value(LastValue());
            RebuildVariables();

        }
        public bool IsSingleTerm()
        {
            return (Terms().Count == 1 && !LastTerm().HasOperator());
        }
        public bool IsPairOfTerms()
        {
            return (Terms().Count == 2 && !LastTerm().HasOperator());
        }
        public bool IsRelation()
        {
            return (IsPairOfTerms() && SplitOperands().Left().IsSingleSymbol() && SplitOperands().Right().IsSingleConstant());
        }
        /// <summary>
        /// Uses only the first two terms: left and relation from the first, right from the second
        /// when present. Further terms are ignored, and an empty list yields a default Equation.
        /// </summary>
        public Equation SplitOperands()
        {
            int count = Terms().Count;
            Equation equation = new Equation();
            if (count == 0) return equation;
            equation.Left(Terms()[0].Operand());
            equation.Relation(Terms()[0].Operator());
            if (count > 1)
                equation.Right(Terms()[1].Operand());
            return equation;
        }


        public static string[] OperatorSymbols = new string[] { StringTable.GetString173(), StringTable.GetString194(), StringTable.GetString192(), StringTable.GetString778(), StringTable.GetString780() };
    }
}
