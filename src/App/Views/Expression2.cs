/*
 * Holds a sum of terms as a list, builds it by scanning text, combines expressions with arithmetic
 * operators, renders them back to text, and simplifies or solves them. Parse walks the string from
 * the left and hands each recognised leading form to TextConverter helpers, adding factors to the
 * current Term and opening a new Term where a new summand begins. The operator overloads call
 * Add3, Subtract, Multiply, Divide and Power, which rewrite term lists on a clone unless asked to
 * work in place. ExpandRecursive flattens, simplifies, expands products and merges like terms,
 * repeating until the rendered text stops changing. FindRoot passes a one-variable expression and
 * its collected part to a Newton solver through a small state object.
 */
using Alerts;
using Charting;
using Welnora.Mathsolver;
using Welnora.Mathsolver.Functions;
using Support;
using Svg.Elements;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;

namespace App.Views
{
    /// <summary>
    /// Each entry in terms is one summand, so an empty list adds up to 0 in Evaluate and
    /// GetConstantValue.
    /// </summary>
    internal class Expression2 : IDisplayable
    {
        private List<Term> terms = new List<Term>();

        public List<Term> Terms
        {
            get { return terms; }
            // The setter stores the given list itself, so the caller and this expression then
            // share one list.
            set { terms = value; }
        }

        public Expression2()
        {
        }

        /// <summary>
        /// Parse clears the list first, so the terms come only from the string.
        /// </summary>
        public Expression2(string s)
        {
            Parse(s);
        }

        public Expression2(Term term)
        {
            // Stores the result of Clone rather than the passed Term instance.
            Terms.Add(term.Clone());
        }

        public Expression2(List<Term> source)
        {
            foreach (Term item in source)
            {
                Terms.Add(item.Clone());
            }
        }

        /// <summary>
        /// The sign is kept on the term and the factor holds the absolute value; for example -2.5
        /// gives a negative term with a NumberConstant of 2.5.
        /// </summary>
        public Expression2(double value)
        {
            terms = new List<Term>();
            Term term = new Term();
            if (value < 0)
            {
                term.SetNegative();
            }
            term.Factors().Add((new NumberConstant(Math.Abs(value))));
            Terms.Add(term);
        }

        public static explicit operator Expression2(double value)
        {
            return new Expression2(value);
        }

        public static explicit operator Expression2(string value)
        {
            return new Expression2(value);
        }

        /// <summary>
        /// Each operator calls the matching method with append left false, so the left operand is
        /// cloned before the result is built.
        /// </summary>
        public static Expression2 operator +(Expression2 a, Expression2 b)
        {
            return a.Add3(b);
        }

        public static Expression2 operator -(Expression2 a, Expression2 b)
        {
            return a.Subtract(b);
        }

        public static Expression2 operator *(Expression2 a, Expression2 b)
        {
            return a.Multiply(b);
        }

        public static Expression2 operator /(Expression2 a, Expression2 b)
        {
            return a.Divide(b);
        }

        public static Expression2 operator ^(Expression2 a, Expression2 b)
        {
            return a.Power(b);
        }

        /// <summary>
        /// The casts to object make the null tests use reference comparison instead of calling this
        /// operator again.
        /// </summary>
        public static bool operator ==(Expression2 a, Expression2 b)
        {
            if ((object)a == null)
            {
                return (object)b == null;
            }
            return a.Equals(b);
        }

        public static bool operator !=(Expression2 a, Expression2 b)
        {
            return !(a == b);
        }

        public void Parse(string text)
        {
            // Parsing always begins with one term, and ConsumeLeadingToken reads the first token
            // into it before the loop starts.
            Terms.Clear();
            Term term = new Term();
            Terms.Add(term);
            text = TextConverter.ConsumeLeadingToken(text, term);
            // Each branch removes a prefix of text, and the loop ends once the whole string has
            // been used.
            while (text.Length > 0)
            {
                // Each of the first four forms adds a new factor to the current term, reads an
                // optional leading flag into it, and then reads the factor's body with the
                // matching helper.
                if (TextConverter.IsRootForm(text))
                {
                    NamedConstant constant = new NamedConstant();
                    term.Factors().Add(constant);
                    text = TextConverter.ConsumeLeadingFlag(text, constant);
                    text = TextConverter.ConsumeLeadingText(text, constant);
                }
                else if (TextConverter.IsLogForm(text))
                {
                    NumberConstant number = new NumberConstant();
                    term.Factors().Add(number);
                    text = TextConverter.ConsumeLeadingFlag(text, number);
                    text = TextConverter.ConsumeLeadingNumber(text, number);
                }
                else if (TextConverter.IsTrigForm(text))
                {
                    VariableTerm variable = new VariableTerm();
                    term.Factors().Add(variable);
                    text = TextConverter.ConsumeLeadingFlag(text, variable);
                    text = TextConverter.ConsumeLeadingPlainText(text, variable);
                }
                else if (TextConverter.IsPowerForm(text))
                {
                    ExpressionWrapper wrapper = new ExpressionWrapper();
                    term.Factors().Add(wrapper);
                    text = TextConverter.ConsumeLeadingFlag(text, wrapper);
                    text = TextConverter.ConsumeLeadingOperand(text, wrapper);
                }
                else if (text.StartsWith(StringTable.GetString2303()) || text.StartsWith(StringTable.GetString254()))
                {
                    if (term.Factors().Count == 0)
                    {
                        text = text.Substring(1);
                    }
                    else
                    {
                        text = ApplyExponentAndSubscript(text, term.Factors()[term.Factors().Count - 1]);
                    }
                }
                else if (TextConverter.IsAbsForm(text))
                {
                    // This form starts a new summand, whose leading token is read by the same
                    // helper used at the start of Parse.
                    term = new Term();
                    Terms.Add(term);
                    text = TextConverter.ConsumeLeadingToken(text, term);
                }
                else if (TextConverter.IsFractionForm(text))
                {
                    // The flag is read into a NumberConstant that is never added to a term; its
                    // only job is to carry the reciprocal setting that is copied to the function
                    // below.
                    NumberConstant prefix = new NumberConstant();
                    text = TextConverter.ConsumeLeadingFlag(text, prefix);
                    Match match = TextConverter.SpacedCommandPattern.Match(text);
                    string name = match.Groups[1].Value;
                    // A name that MathBaseFuncValue.Create does not recognise still becomes a
                    // GenericFuncValue, so every matched name produces a function factor.
                    MathBaseFuncValue function = MathBaseFuncValue.Create(name, new List<Expression2>());
                    if (function == null)
                    {
                        function = new GenericFuncValue(name, new List<Expression2>());
                    }
                    text = match.Groups[2].Value;
                    string previous;
                    // ApplyExponentAndSubscript handles at most one exponent marker followed by
                    // one subscript marker per call, so the call repeats until the text stops
                    // changing, which also picks up markers in the other order.
                    do
                    {
                        previous = text;
                        text = ApplyExponentAndSubscript(text, function);
                    }
                    while (!previous.Equals(text));
                    string[] parts;
                    // Functions in UngroupedFunctions take all of the remaining text as their
                    // argument and leave nothing after it; all others take only the first term
                    // from SplitFirstTerm.
                    if (TextConverter.UngroupedFunctions.Contains(name))
                    {
                        parts = (new string[]
                        {
                            text,
                            StringTable.GetString11()
                        });
                    }
                    else
                    {
                        parts = TextConverter.SplitFirstTerm(text);
                    }
                    // The argument text is split at the table separator only where it lies outside
                    // groups, and each piece is parsed recursively into its own Expression2.
                    List<Expression2> arguments = TextConverter.SplitOutsideGroups(TextConverter.NormalizeGroups(parts[0]), StringTable.GetString33()).Select(y => new Expression2(y)).ToList();
                    function.Arguments.AddRange(arguments);
                    function.IsReciprocal(prefix.IsReciprocal());
                    term.Factors().Add(function);
                    text = parts[1];
                }
                else if (TextConverter.BackupGroupedCommandPattern.Match(text).Success)
                {
                    // A new term is opened only when the current one already has factors, so no
                    // empty term is left behind.
                    if (term.Factors().Count > 0)
                    {
                        term = new Term();
                        Terms.Add(term);
                    }
                    TextConstant textConstant = new TextConstant();
                    term.Factors().Add(textConstant);
                    text = TextConverter.ConsumeLeadingFlag(text, textConstant);
                    Match match = TextConverter.BackupGroupedCommandPattern.Match(text);
                    // Group 2 of the pattern becomes the constant's text, and group 3 is the text
                    // still to parse.
                    textConstant.Text = match.Groups[2].Value;
                    text = match.Groups[3].Value;
                }
                else
                {
                    // Fallback that reads a single character: one table symbol marks the last
                    // factor, another wraps it as a factorial, and any other character becomes a
                    // standalone text term.
                    string symbol = text[0].ToString();
                    if (symbol.Equals(StringTable.GetString797()) && term.Factors().Count > 0)
                    {
                        term.Factors()[term.Factors().Count - 1].Symbol(symbol);
                        text = text.Substring(1);
                    }
                    else if (symbol.Equals(StringTable.GetString572()) && term.Factors().Count > 0)
                    {
                        MathExpression last = term.Factors()[term.Factors().Count - 1];
                        // The last factor is replaced in place, so the factorial applies only to
                        // that factor and not to the whole term.
                        term.Factors()[term.Factors().Count - 1] = new FactorialFuncValue(last);
                        text = text.Substring(1);
                    }
                    else
                    {
                        // The character gets a term of its own, and another new term is opened for
                        // what follows, so it always sits alone between summands.
                        if (term.Factors().Count > 0)
                        {
                            term = new Term();
                            Terms.Add(term);
                        }
                        term.Factors().Add(new TextConstant(text[0].ToString()));
                        term = new Term();
                        Terms.Add(term);
                        text = text.Substring(1);
                    }
                }
            }
        }

        /// <summary>
        /// Reads an exponent and then a subscript from the start of the text and returns the unread
        /// remainder. A marker at the very end of the text is dropped without setting anything.
        /// </summary>
        public static string ApplyExponentAndSubscript(string text, MathExpression expression)
        {
            if (text.StartsWith(StringTable.GetString2303()))
            {
                text = text.Substring(1);
                if (text.Length > 0)
                {
                    // SplitFirstTerm takes only the first term after the marker as the exponent;
                    // the rest is returned for the caller to keep parsing.
                    string[] parts = TextConverter.SplitFirstTerm(text);
                    expression.Exponent(new Expression2(TextConverter.NormalizeGroups(parts[0])));
                    text = parts[1];
                }
            }
            if (text.StartsWith(StringTable.GetString254()))
            {
                text = text.Substring(1);
                if (text.Length > 0)
                {
                    string[] parts = TextConverter.SplitFirstTerm(text);
                    // The value after the second marker is stored through Coefficient, not
                    // Exponent.
                    expression.Coefficient(new Expression2(TextConverter.NormalizeGroups(parts[0])));
                    text = parts[1];
                }
            }
            return text;
        }

        /// <summary>
        /// This function reduces this expression into string format.
        /// </summary>
        /// <returns>The reduced string representation of the Expression2 class.</returns>
        public override string ToString()
        {
            StringBuilder sb = new StringBuilder();
            int count = Terms.Count;
            for (int i = 0; i < count; i++)
            {
                // After a term whose IsSingleUnit is true, the next term is formatted with
                // position 0, as though it began the expression.
                int position = i;
                if (i > 0 && Terms[i - 1].IsSingleUnit())
                {
                    position = 0;
                }
                sb.Append(Terms[i].Format(position));
            }
            return TextConverter.NormalizeGroups(sb.ToString());
        }

        public string ToPlainText()
        {
            StringBuilder sb = new StringBuilder();
            int count = Terms.Count;
            for (int i = 0; i < count; i++)
            {
                int position = i;
                if (i > 0 && Terms[i - 1].IsSingleUnit())
                {
                    position = 0;
                }
                // Follows the same position rule as ToString but uses FormatTerms for plain
                // output.
                sb.Append(Terms[i].FormatTerms(position));
            }
            return TextConverter.NormalizeGroups(sb.ToString());
        }

        public List<string> GetVariableNames()
        {
            List<string> names = new List<string>();
            foreach (Term term in Terms)
            {
                names.AddRange(term.GetVariables());
            }
            // Names from all terms are de-duplicated and sorted, so the result does not depend on
            // the order of the terms.
            return names.Distinct().OrderBy(x => x).ToList();
        }

        public double GetConstantValue()
        {
            double sum = 0;
            foreach (Term term in Terms)
            {
                // Each term's ConstantValue is added to the sum; an expression with no terms gives
                // 0.
                sum += term.ConstantValue();
            }
            return sum;
        }

        public double Evaluate(Dictionary<string, double> values)
        {
            double result = 0;
            foreach (Term term in Terms)
            {
                // The value is the sum of each term's result for the given variable values.
                result += term.Evaluate(values);
            }
            return result;
        }

        public int ToInteger()
        {
            // Convert.ToInt32 rounds to the nearest integer with ties going to even (2.5 gives 2,
            // 3.5 gives 4) and throws OverflowException outside the Int32 range.
            return Convert.ToInt32(GetConstantValue());
        }

        public bool AllTermsSimple()
        {
            // An empty expression does not count as all-constant, even though every term in it
            // trivially would.
            if (Terms.Count == 0)
            {
                return false;
            }
            foreach (Term term in Terms)
            {
                if (!term.IsConstant())
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Each of these single-term checks returns false unless there is exactly one term, and
        /// then uses a Term predicate.
        /// </summary>
        public bool IsSingleFactor()
        {
            if (Terms.Count != 1)
            {
                return false;
            }
            return Terms[0].IsSimpleTerm();
        }

        public bool IsSingleConstant()
        {
            if (Terms.Count != 1)
            {
                return false;
            }
            return Terms[0].IsNumericLiteral();
        }

        public bool IsSingleSymbolic()
        {
            if (Terms.Count != 1)
            {
                return false;
            }
            return Terms[0].IsSingleNumber();
        }

        public bool IsSingleSymbol()
        {
            if (Terms.Count != 1)
            {
                return false;
            }
            return Terms[0].IsPlainSymbol();
        }

        public bool IsSingleGroup()
        {
            if (Terms.Count != 1)
            {
                return false;
            }
            return Terms[0].IsSingleSymbol();
        }

        public bool IsSingleConstantTerm()
        {
            if (Terms.Count != 1)
            {
                return false;
            }
            return Terms[0].IsNumericLiteral();
        }

        public bool IsSingleFraction()
        {
            if (Terms.Count != 1)
            {
                return false;
            }
            return Terms[0].IsSingleFuncValue();
        }

        public bool IsZero()
        {
            // Requires one literal term, so terms 2 and -2 give false even though their sum is 0.
            return IsSingleConstant() && GetConstantValue() == 0;
        }

        public bool IsOne()
        {
            return IsSingleConstant() && GetConstantValue() == 1;
        }

        public bool IsWholeNumber()
        {
            if (!IsSingleConstant())
            {
                return false;
            }
            else
            {
                // Convert.ToInt32 rounds, so the comparison holds only for whole values; for
                // example 3.0 gives true and 3.2 rounds to 3 and gives false.
                double value = GetConstantValue();
                // A value outside the Int32 range, or NaN, returns false.
                return value >= int.MinValue && value <= int.MaxValue && Convert.ToInt32(value) == value;
            }
        }

        public bool IsPositiveInteger()
        {
            if (!IsWholeNumber())
            {
                return false;
            }
            // The test is strictly greater than zero, so 0 is not a positive integer.
            return GetConstantValue() > 0;
        }

        public bool IsPolynomial()
        {
            // An empty expression counts as a polynomial because no term fails the check.
            foreach (Term term in Terms)
            {
                if (!term.HasOnlyIntegerFactors())
                {
                    return false;
                }
            }

            return true;
        }

        public Expression2 Clone()
        {
            Expression2 returnValue = new Expression2();

            foreach (Term term in Terms)
            {
                returnValue.Terms.Add(term.Clone());
            }

            return returnValue;
        }

        /// <summary>
        /// This overload returns nothing; it only passes the dictionary to each term's Evaluate.
        /// </summary>
        public void Evaluate(Dictionary<string, object> dictionary)
        {
            foreach (Term term in Terms)
            {
                term.Evaluate(dictionary);
            }
        }

        /// <summary>
        /// Calls Negate on every term of this instance and returns it; Subtract clones its argument
        /// before calling this so the argument is not changed.
        /// </summary>
        public Expression2 Normalize()
        {
            foreach (Term term in Terms)
            {
                term.Negate();
            }
            return this;
        }

        /// <summary>
        /// Adds a <see cref="Expression2"/> parameter to the Expression2 class.
        /// </summary>
        /// <param name="expr">An expression that you want to add.</param>
        /// <returns>The calculated result of the given two expression.</returns>
        public Expression2 Add3(Expression2 expr, bool append = false)
        {
            // Addition only joins the two term lists without combining them, so x plus x has two
            // terms until Expand merges them; append true adds to this instance.
            Expression2 sb = append ? this : Clone();
            sb.Terms.AddRange(expr.Clone().Terms);
            return sb;
        }

        /// <summary>
        /// Subtracts a <see cref="Expression2"/> parameter to the Expression2 class.
        /// </summary>
        /// <param name="expr">An expression that you want to subtract.</param>
        /// <returns>The calculated result of the given two expression.</returns>
        public Expression2 Subtract(Expression2 expr, bool append = false)
        {
            Expression2 sb = append ? this : Clone();
            // Subtraction is addition of a negated clone of the argument.
            sb.Terms.AddRange(expr.Clone().Normalize().Terms);
            return sb;
        }

        /// <summary>
        /// Multiplies a <see cref="Expression2"/> parameter to the Expression2 class.
        /// </summary>
        /// <param name="expr">An expression that you want to multiply.</param>
        /// <returns>The calculated result of the given two expression.</returns>
        public Expression2 Multiply(Expression2 expr, bool append = false)
        {
            // Distributes every term of this over every term of expr, so 2 terms times 3 terms
            // gives 6 product terms, which then replace the old list.
            Expression2 sb = append ? this : Clone();
            List<Term> products = new List<Term>();
            foreach (Term term in sb.Terms)
            {
                foreach (Term other in expr.Terms)
                {
                    products.Add(term.Multiply(other, false));
                }
            }
            sb.Terms.Clear();
            sb.Terms.AddRange(products);
            return sb;
        }

        /// <summary>
        /// Divides a <see cref="Expression2"/> parameter to the Expression2 class.
        /// </summary>
        /// <param name="expr">An expression that you want to divide.</param>
        /// <returns>The calculated result of the given two expression.</returns>
        public Expression2 Divide(Expression2 expr, bool append = false)
        {
            Expression2 sb = append ? this : Clone();
            // An empty divisor leaves the dividend unchanged.
            if (expr.Terms.Count == 0)
            {
                return sb;
            }
            if (expr.Terms.Count == 1)
            {
                // A single-term divisor divides each term in place through Term.Divide.
                foreach (Term term in sb.Terms)
                {
                    term.Divide(expr.Terms[0], true);
                }
            }
            else
            {
                // A divisor with several terms is not split; each term gets its own reciprocal
                // ExpressionWrapper around a separate clone of the divisor.
                foreach (Term term in sb.Terms)
                {
                    ExpressionWrapper exp = new ExpressionWrapper(expr.Clone());
                    exp.IsReciprocal(true);
                    term.Factors().Add(exp);
                }
            }
            return sb;
        }

        /// <summary>
        /// Raises this <see cref="Expression2"/> to a power parameter.
        /// </summary>
        /// <param name="expr">An expression that at which power you want to raise this expression to.</param>
        /// <returns>The calculated result of the given two expression.</returns>
        public Expression2 Power(Expression2 expr, bool append = false)
        {
            // An empty exponent leaves the base unchanged.
            if (expr.Terms.Count == 0)
            {
                return append ? this : Clone();
            }
            // The whole expression becomes one wrapped factor carrying the exponent, so the result
            // always has exactly one term.
            ExpressionWrapper wrapper = new ExpressionWrapper(Clone());
            wrapper.Exponent(expr.Clone());
            Expression2 result = new Expression2();
            Term term = new Term();
            term.Factors().Add(wrapper);
            result.Terms.Add(term);
            // With append, this instance takes the result's terms, so both expressions then hold
            // the same Term object.
            if (append)
            {
                Terms.Clear();
                Terms.AddRange(result.Terms);
            }
            return result;
        }

        public void FlattenTerms()
        {
            List<Term> flattened = new List<Term>();
            int count = Terms.Count;
            for (int i = 0; i < count; i++)
            {
                Term term = Terms[i];
                // Each term is replaced by the terms that ExpandToTerms returns for it, in the
                // same order.
                flattened.AddRange(term.ExpandToTerms());
            }
            Terms.Clear();
            Terms.AddRange(flattened);
        }

        public override bool Equals(object obj)
        {
            if (obj == null || obj.GetType() != GetType())
            {
                return false;
            }

            Expression2 expr = (Expression2)obj;

            // Term order does not matter: with equal counts, every term of each list must be found
            // in the other, so [a, b] equals [b, a].
            if (Terms.Count != expr.Terms.Count)
            {
                return false;
            }

            int Count = Terms.Count;
            for (int i = 0; i < Count; i++)
            {
                if (!Terms.Contains(expr.Terms[i]))
                {
                    return false;
                }
                if (!expr.Terms.Contains(Terms[i]))
                {
                    return false;
                }
            }

            return true;
        }

        public bool ContainsVariable(string name)
        {
            return GetVariableNames().Contains(name);
        }

        public Expression2 Expand()
        {
            // Starts the expansion at depth 0 with a new renderer and changes this instance in
            // place.
            return ExpandRecursive(0, new FormulaRenderer());
        }

        public Expression2 ExpandRecursive(int deepness, FormulaRenderer renderer)
        {
            // The rendered text from before this pass is kept so the end of the pass can tell
            // whether anything changed.
            string before = ToString();
            FlattenTerms();
            renderer.AppendEntry(deepness);
            foreach (Term term in Terms)
            {
                term.Simplify(deepness + 1, renderer);
            }
            ExpandTerms(deepness, renderer);
            // Merges like terms: term i absorbs the first later term with the same variables
            // through Add4. If a merge happened, i stays put so more matches are found; for
            // example [2x, 3, 5x] becomes [7x, 3], and then i moves on.
            int i = 0;
            while (i < Terms.Count - 1)
            {
                Term term = Terms[i];
                int count = Terms.Count;
                for (int j = i + 1; j < count; j++)
                {
                    if (j < Terms.Count && term.SameVariables(Terms[j]))
                    {
                        term = term.Add4(Terms[j]);
                        Terms[i] = term;
                        Terms.RemoveAt(j);
                        break;
                    }
                }
                if (count == Terms.Count)
                {
                    i++;
                }
            }
            ForEachTerm(delegate (Term item)
            {
                item.Normalize();
            });
            // Zero terms are removed only when there is more than one term and at least one
            // nonzero term remains, so [x, 0] becomes [x] but [0, 0] stays as it is.
            if (Terms.Count > 1)
            {
                List<Term> nonZero = new List<Term>();
                foreach (Term term in Terms)
                {
                    if (!term.IsZero())
                    {
                        nonZero.Add(term);
                    }
                }
                if (nonZero.Count != Terms.Count && nonZero.Count > 0)
                {
                    Terms.Clear();
                    Terms.AddRange(nonZero);
                }
            }
            renderer.AppendEntry(deepness);
            // The method calls itself at the same depth until a pass leaves the rendered text
            // unchanged.
            if (ToString().Equals(before))
            {
                return this;
            }
            return ExpandRecursive(deepness, renderer);
        }

        public Expression2 ExpandTerms(int deepness, FormulaRenderer renderer)
        {
            List<Term> expanded = new List<Term>();
            foreach (Term term in Terms)
            {
                // Each term is replaced by the terms of the expression its ExpandProducts returns.
                expanded.AddRange(term.ExpandProducts(deepness, renderer).Terms);
            }
            Terms.Clear();
            Terms.AddRange(expanded);
            return this;
        }

        public void SortTerms()
        {
            foreach (Term term in Terms)
            {
                term.SortFactors();
            }
            // Terms are ordered by descending Degree, so degrees 1, 3, 2 become 3, 2, 1; ties are
            // ordered by comparing their Format(2) text.
            Terms.Sort(delegate (Term first, Term second)
            {
                int firstDegree = first.Degree();
                int secondDegree = second.Degree();
                if (firstDegree != secondDegree)
                {
                    return secondDegree.CompareTo(firstDegree);
                }
                return first.Format(2).CompareTo(second.Format(2));
            });
        }

        public int GetDegree()
        {
            // Gives -1 when the expression is not a polynomial and also when it has no terms.
            if (!IsPolynomial())
            {
                return -1;
            }
            int returnValue = -1;
            foreach (Term term in Terms)
            {
                returnValue = Math.Max(returnValue, term.Degree());
            }
            return returnValue;
        }

        public void ForEachTerm(Action<Term> action)
        {
            foreach (Term term in Terms)
            {
                // A null action does nothing instead of throwing.
                if (action != null)
                {
                    action(term);
                }
            }
        }

        public Expression2 GetPartOf(string x)
        {
            Expression2 returnValue = new Expression2();

            foreach (Term term in Terms)
            {
                // Each term gives exactly one result term, so the result has as many terms as this
                // expression.
                returnValue.Terms.Add(term.CollectVariable(x));
            }

            return returnValue;
        }

        public double FindRoot(double v)
        {
            RootSearchState state = new RootSearchState();
            state.Source = this;
            List<string> names = GetVariableNames();
            // Only expressions with exactly one variable are solved; zero or several variables
            // give NaN.
            if (names.Count == 0)
            {
                return double.NaN;
            }
            else if (names.Count > 1)
            {
                return double.NaN;
            }

            state.VariableName = names[0];
            state.VariableValues = new Dictionary<string, double>();
            // The target is the expanded part of the expression collected for that variable.
            state.Target = GetPartOf(state.VariableName).ExpandRecursive(0, new FormulaRenderer());
            NewtonSolver solver = new NewtonSolver(10);
            // The solver starts from v and calls EvaluateDifference with each trial value; if it
            // does not converge, the result is NaN.
            double root = solver.Solve(state.EvaluateDifference, v);
            if (solver.IsConverged())
            {
                return root;
            }
            else
            {
                return double.NaN;
            }
        }

        /// <summary>
        /// Holds the data the solver callback needs, since Solve receives only a method of this
        /// object.
        /// </summary>
        private sealed class RootSearchState
        {
            public Dictionary<string, double> VariableValues;
            public string VariableName;
            public Expression2 Source;
            public Expression2 Target;

            internal Tuple<double, double> EvaluateDifference(double value)
            {
                // Each call overwrites the variable's entry in the shared dictionary before both
                // expressions are evaluated, so Source and Target always see the same trial value.
                VariableValues[VariableName] = value;
                return new Tuple<double, double>(Source.Evaluate(VariableValues), Target.Evaluate(VariableValues));
            }
        }

        public string GetFirstNonEmptyText()
        {
            foreach (Term term in Terms)
            {
                string name = term.FirstName();
                if (!string.IsNullOrEmpty(name))
                {
                    return name;
                }
            }
            // If no term has a non-empty first name, the table string is returned instead.
            return StringTable.GetString11();
        }

        public Dictionary<string, Expression2> ParseAssignments()
        {
            Dictionary<string, Expression2> assignments = new Dictionary<string, Expression2>();
            string s = ToString();
            // The pattern is matched against the rendered text, so at most one entry is made:
            // group 1 becomes the key, and group 3 is parsed as its value.
            Match m = TextConverter.ComplexPattern.Match(s);
            if (m.Success)
            {
                assignments[m.Groups[1].Value] = new Expression2(m.Groups[3].Value);
            }
            return assignments;
        }

        public bool AllTermsReduced()
        {
            // An empty expression gives true because no term fails the check.
            foreach (Term term in Terms)
            {
                if (!term.AllNamedFactors())
                {
                    return false;
                }
            }
            return true;
        }
    }
}
