/*
 * Represents one signed product of factors in an algebra engine: a sign string plus an ordered
 * factor list in which reciprocal factors act as divisors. Callers build terms by mutating the
 * list that Factors() hands out, by multiplying or dividing other terms, or through the
 * constructors. Format and FormatTerms call Normalize first, so rendering can reorder the list and
 * insert a leading 1. Simplify and ExpandProducts rewrite the factor list step by step and log
 * each stage to a FormulaRenderer at the given depth. CollectVariable differentiates the term with
 * respect to one variable using the product and quotient rules.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Charting;
using Svg.Elements;
using system.extra;

namespace App.Views
{
    class Term : IDisplayable
    {
        public const string PlusSign = "+";
        public const string MinusSign = "-";
        public const string PlusMinusSign = "±";

        /// <summary>
        /// Starts as Constant.POSITIVE, but an empty string is also treated as positive by
        /// IsPositive, EffectiveSign and CombineSign.
        /// </summary>
        private string _sign = Constant.POSITIVE;

        public string Sign()
        {
            return _sign;
        }

        public void SetSign(string sign)
        {
            _sign = sign;
        }

        /// <summary>
        /// Factors() returns this list itself, not a copy, so every caller that adds, clears or
        /// reorders through it changes this term directly.
        /// </summary>
        private List<MathExpression> _factors = new List<MathExpression>();

        public List<MathExpression> Factors()
        {
            return _factors;
        }

        private void SetFactors(List<MathExpression> factors)
        {
            _factors = factors;
        }

        public Term()
        {
        }

        public Term(List<MathExpression> factors)
        {
            // Only the references are copied into the new list; the factor objects stay shared
            // with the caller's list.
            this.Factors().AddRange(factors);
        }

        public Term(MathExpression factor)
        {
            this.Factors().Add(factor);
        }

        public bool IsPositive()
        {
            // Only an empty sign or POSITIVE counts as positive, so a ± term is neither positive
            // nor negative.
            return Sign().Length == 0 || Sign().Equals(Constant.POSITIVE);
        }

        public bool IsNegative()
        {
            return Sign().Equals(Constant.NEGATIVE);
        }

        public bool IsPlusMinus()
        {
            return Sign().Equals(Constant.PLUS_MINUS);
        }

        public void SetNegative()
        {
            this.SetSign(Constant.NEGATIVE);
        }

        public void SetPositive()
        {
            this.SetSign(Constant.POSITIVE);
        }

        /// <summary>
        /// Maps an empty sign to POSITIVE so that signs can be compared by value, as CombineSign
        /// and Equals do.
        /// </summary>
        public string EffectiveSign()
        {
            if (Sign().Length == 0)
            {
                return Constant.POSITIVE;
            }

            return this.Sign();
        }

        /// <summary>
        /// Flips + and − in place and returns this same instance; a ± sign is left unchanged.
        /// </summary>
        public Term Negate()
        {
            if (this.IsPositive())
            {
                this.SetNegative();
            }
            else if (this.IsNegative())
            {
                this.SetPositive();
            }

            return this;
        }

        /// <summary>
        /// The index is the term's position in its sum: a positive sign is written only after the
        /// first term, so the sum reads "a+b" and not "+a+b".
        /// </summary>
        public string Format(int index)
        {
            // Normalize may reorder the factors or insert a leading 1, so it has to run before the
            // factors are read for display.
            this.Normalize();

            StringBuilder builder = new StringBuilder();

            for (int i = 0, count = this.Factors().Count; i < count; i++)
            {
                builder.Append(this.Factors()[i].FormatDisplay(i));
            }

            string _text = builder.ToString();

            if (IsPositive())
            {
                // A positive single TextConstant is written without a sign even when it is not the
                // first term.
                if (index > 0 && !IsSingleUnit())
                {
                    _text = this.Sign() + _text;
                }
            }
            else
            {
                // Negative and ± signs are always written, whatever the index.
                _text = this.Sign() + _text;
            }


            return _text;
        }

        public bool IsSingleUnit()
        {
            return Factors().Count == 1 && Factors()[0] is TextConstant;
        }

        public override string ToString()
        {
            return this.Format(0);
        }

        public string ToPlainText()
        {
            return FormatTerms(0);
        }

        /// <summary>
        /// Builds LaTeX text factor by factor; unlike Format, it joins adjacent numbers explicitly
        /// and folds each reciprocal factor into a fraction.
        /// </summary>
        public string FormatTerms(int index)
        {
            this.Normalize();

            string text = Constant.EMPTY;

            for (int count = this.Factors().Count, position = 0; position < count; position++)
            {
                string part = this.Factors()[position].FormatLatex(position);
                // A reciprocal after the first factor turns everything built so far into the upper
                // part of a construct made from OPEN_CALC, MIDDLE_CALC and CLOSE_CALC, with this
                // factor as the lower part. For example, [a, 1/b, c] nests a over b first and then
                // appends c.
                if (position > 0 && this.Factors()[position].IsReciprocal())
                {
                    text = Constant.OPEN_CALC + TextConverter.NormalizeGroups(text) + Constant.MIDDLE_CALC + TextConverter.NormalizeGroups(part) + Constant.CLOSE_CALC;
                }
                else
                {
                    string separator = Constant.EMPTY;
                    // A TIMES_ separator is added only when both the last character so far and the
                    // first character of the next part match NumberPattern, so that two numeric
                    // parts are not run together into one.
                    if (text.Length > 0 && part.Length > 0)
                    {
                        if (TextConverter.NumberPattern.IsMatch(text[text.Length - 1].ToString()))
                        {
                            if (TextConverter.NumberPattern.IsMatch(part[0].ToString()))
                            {
                                separator = Constant.TIMES_;
                            }
                        }
                    }

                    text += separator + part;
                }
            }

            text = TextConverter.NormalizeGroups(text);

            if (IsPositive())
            {
                if (index > 0 && !IsSingleUnit())
                {
                    text = this.Sign() + text;
                }
            }
            else
            {
                text = this.Sign() + text;
            }

            return text;
        }

        public List<string> GetVariables()
        {
            List<string> lst = new List<string>();

            foreach(MathExpression _s in this.Factors())
            {
                lst.AddRange(_s.CollectVariables());
            }
            // Duplicates that come from different factors are removed, and the result is sorted
            // with the default string comparer.
            return lst.Distinct().OrderBy(a => a).ToList();
        }

        /// <summary>
        /// Multiplies the GetValue of every factor, so an empty term gives 1. Any non-positive
        /// sign, including ±, negates the product.
        /// </summary>
        public double ConstantValue()
        {
            double value = 1;

            foreach(var factor in Factors())
            {
                value *= factor.GetValue();
            }

            if (!this.IsPositive())
            {
                value = -value;
            }

            return value;
        }

        /// <summary>
        /// Works the same way as ConstantValue, but takes each factor's value from EvaluateWith, so
        /// any variables are looked up in values.
        /// </summary>
        public double Evaluate(Dictionary<string, double> values)
        {
            double value = 1;

            foreach (var factor in Factors())
            {
                value *= factor.EvaluateWith(values);
            }

            if (!this.IsPositive())
            {
                value = -value;
            }

            return value;
        }

        public int ToInteger()
        {
            // Convert.ToInt32 rounds to the nearest even integer and throws OverflowException for
            // values outside the int range.
            return Convert.ToInt32(this.ConstantValue());
        }

        public bool IsConstant()
        {
            // A term with no factors is not treated as constant, even though ConstantValue would
            // give 1 for it.
            if (this.Factors().Count == 0)
            {
                return false;
            }

            foreach(var v in Factors())
            {
                if(!v.IsCanonical())
                {
                    return false;
                }
            }

            return true;
        }

        public bool IsSimpleTerm()
        {
            if (this.Factors().Count != 1)
            {
                return false;
            }

            var _v = Factors()[0];

            // Accepts exactly one factor that is a number, a variable or a function value,
            // whatever its exponent or coefficient.
            if(_v is NumberConstant || _v is VariableTerm || _v is Welnora.Mathsolver.Functions.MathBaseFuncValue)
            {
                return true;
            }

            return false;
        }

        public bool IsNumericLiteral()
        {
            if (Factors().Count != 1)
            {
                return false;
            }

            var _v = Factors()[0];

            // Narrows IsSingleNumber to a number or named constant that has no operand attached,
            // as reported by HasAnyOperand.
            return IsSingleNumber() && !_v.HasAnyOperand();
        }

        public bool IsSingleNumber()
        {
            if (Factors().Count != 1)
            {
                return false;
            }

            var _v = Factors()[0];

            return _v is NumberConstant || _v is NamedConstant;
        }

        public bool IsPlainSymbol()
        {
            if (Factors().Count != 1)
            {
                return false;
            }

            var _v = Factors()[0];

            return _v is VariableTerm && !_v.HasAnyOperand();
        }

        public bool IsSingleSymbol()
        {
            if (Factors().Count != 1)
            {
                return false;
            }

            var _v = Factors()[0];

            return _v is VariableTerm;
        }

        public bool IsSingleFunction()
        {
            if (Factors().Count != 1)
            {
                return false;
            }

            var _v = Factors()[0];

            return _v is Welnora.Mathsolver.Functions.MathBaseFuncValue && !_v.HasExponent();
        }

        public bool IsSingleFuncValue()
        {
            if (Factors().Count != 1)
            {
                return false;
            }

            var _v = Factors()[0];

            return _v is Welnora.Mathsolver.Functions.MathBaseFuncValue;
        }

        public bool IsZero()
        {
            // Only single-literal terms can be zero here; a product that contains a zero factor
            // among others gives false.
            return IsNumericLiteral() && this.ConstantValue() == 0;
        }

        public bool IsInteger()
        {
            if (!this.IsNumericLiteral())
            {
                return false;
            }

            double value = this.ConstantValue();

            // Convert.ToInt32 rounds to even, so this is true only for whole values. Values
            // outside the int range are not counted as integers.
            return value >= int.MinValue && value <= int.MaxValue && Convert.ToInt32(value) == value;
        }

        /// <summary>
        /// True for an empty term; otherwise every factor must report CanSimplify.
        /// </summary>
        public bool HasOnlyIntegerFactors()
        {
            foreach (var factor in Factors())
            {
                if(!factor.CanSimplify())
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Adds up the non-negative degrees and skips factors that report a negative degree. For
        /// example, degrees 2, −1 and 1 give 3. The result is −1 only when no factor has a degree
        /// of zero or more.
        /// </summary>
        public int Degree()
        {
            int mean = 0;

            int count = 0;

            foreach (var factor in Factors())
            {
                int _i = factor.GetDegree();

                if (_i >= 0)
                {
                    mean += _i;
                    count++;
                }
            }

            if(count > 0)
            {
                return mean;
            }

            return -1;
        }

        public Term Clone()
        {
            // Produces an independent copy: the sign is carried over and every factor is cloned,
            // so changes to the copy do not reach this term.
            Term _obj = new Term();

            _obj.SetSign(this.Sign());

            foreach (var factor in Factors())
            {
                _obj.Factors().Add(factor.Clone());
            }

            return _obj;
        }

        /// <summary>
        /// Fills a new list first and only then clears and refills the factor list, so the list is
        /// not modified while it is being read. Each factor is replaced by its Evaluate result.
        /// </summary>
        public void Evaluate(Dictionary<string,object> values)
        {
            List<MathExpression> _lst = new List<MathExpression>();
            for (int count = this.Factors().Count, index = 0; index < count; index++)
            {
                var _e = this.Factors()[index].Evaluate(values);
                _lst.Add(_e);
            }
            Factors().Clear();
            Factors().AddRange(_lst);
        }

        /// <summary>
        /// Sign of a product: ± wins over everything, equal signs give +, and differing signs give
        /// −. An empty sign counts as "+".
        /// </summary>
        public string CombineSign(string sign)
        {
            if (IsPlusMinus()|| sign.Equals(Constant.PLUS_MINUS))
            {
                return Constant.PLUS_MINUS;
            }

            // An empty incoming sign is mapped to POSITIVE before it is compared, which matches
            // how EffectiveSign treats this term's own sign. For example, "" combined with + gives
            // +, and + combined with − gives −.
            if ((sign.Length == 0 ? Constant.POSITIVE : sign).Equals(this.EffectiveSign()))
            {
                return Constant.POSITIVE;
            }

            return Constant.NEGATIVE;
        }

        /// <summary>
        /// With inPlace set, this term itself is changed and returned. The other term's factors are
        /// always cloned, so the two terms never share factor objects.
        /// </summary>
        public Term Multiply(Term other, bool inPlace = false)
        {
            Term result = inPlace ? this : this.Clone();

            result.Factors().AddRange(other.Clone().Factors());

            result.SetSign(result.CombineSign(other.Sign()));

            return result;
        }

        /// <summary>
        /// The divisor is cloned and each of its factors has its reciprocal flag flipped, so a
        /// factor that was already a divisor multiplies again. The sign is combined exactly as in
        /// Multiply: (2x) ÷ (−y) gives −[2, x, 1/y].
        /// </summary>
        public Term Divide(Term other, bool inPlace = false)
        {
            Term result = inPlace ? this : this.Clone();

            Term divisor = other.Clone();

            foreach (var factor in divisor.Factors())
            {
                factor.IsReciprocal(!factor.IsReciprocal());
            }

            result.Factors().AddRange(divisor.Factors());

            result.SetSign(result.CombineSign(other.Sign()));

            return result;
        }

        /// <summary>
        /// 检查如果数据第一位是负，就插入+1
        /// </summary>
        public void Normalize()
        {
            // Does nothing unless the term is non-empty and its first factor is reciprocal.
            if (this.Factors().Count == 0)
            {
                return;
            }
            
            if(!this.Factors()[0].IsReciprocal())
            {
                return;
            }

            // Each non-reciprocal factor found is swapped with slot 0, which pushes the reciprocal
            // to a later slot. For example, [1/a, b, c] becomes [b, 1/a, c] and then [c, 1/a, b].
            for (int count = this.Factors().Count, index = 1; index < count; index++)
            {
                if (!this.Factors()[index].IsReciprocal())
                {
                    MathExpression factor = this.Factors()[index];
                    this.Factors()[index] = this.Factors()[0];
                    this.Factors()[0] = factor;
                }
            }

            if (!this.Factors()[0].IsReciprocal())
            {
                return;
            }

            // When every factor is reciprocal, a 1 is put in front so the term starts with an
            // ordinary factor. For example, [1/a] becomes [1, 1/a], which FormatTerms then renders
            // as a fraction.
            this.Factors().Insert(0, new NumberConstant(1));
        }

        /// <summary>
        /// 结果 一定要把数据全都打平
        /// </summary>
        public List<Term> ExpandToTerms()
        {
            // Only a term that consists of exactly one plain ExpressionWrapper is unwrapped: it
            // must not be reciprocal and must have no operand. Every other term comes back as a
            // one-element list holding this same instance, not a copy.
            if (this.Factors().Count != 1)
            {
                return new List<Term>() { this };
            }
            var factor = this.Factors()[0];
            if (factor.IsReciprocal())
            {
                return new List<Term>() { this };
            }
            if (factor.HasAnyOperand())
            {
                return new List<Term>() { this };
            }
            if (!(factor is ExpressionWrapper))
            {
                return new List<Term>() { this };
            }

            var expression = ((ExpressionWrapper)factor).Inner.Clone();

            // The inner expression is a clone, so calling Normalize for a negative term and then
            // flattening never changes the wrapped original.
            if (this.IsNegative())
            {
                expression.Normalize();
            }

            expression.FlattenTerms();

            return expression.Terms;
        }

        public override bool Equals(object obj)
        {
            if (obj == null || obj.GetType() != this.GetType())
            {
                return false;
            }

            Term other = (Term)obj;

            // Order is ignored: after the count and the effective sign match, each factor needs
            // only to be found with Contains, which uses the factors' own Equals, in the other
            // list, in both directions.
            if (Factors().Count != other.Factors().Count)
            {
                return false;
            }
            if(!this.EffectiveSign().Equals(other.EffectiveSign()))
            {
                return false;
            }

            for (int i = Factors().Count, j = 0; j < i; j++)
            {
                if(!other.Factors().Contains(Factors()[j]))
                {
                    return false;
                }
                if(!Factors().Contains(other.Factors()[j]))
                {
                    return false;
                }
            }

            return true;
        }

        public void SortFactors()
        {
            // Non-reciprocal factors come first, because false sorts before true. Ties are broken
            // by GetOrder, then by degree when both factors report CanSimplify, and finally by
            // string form. List.Sort is unstable, so factors that compare equal may change places.
            Factors().Sort((a, b) =>
            {
                if(a.IsReciprocal() != b.IsReciprocal())
                {
                    return a.IsReciprocal().CompareTo(b.IsReciprocal());
                }

                int _ordinala = a.GetOrder(), _ordinalb = b.GetOrder();

                if(_ordinala != _ordinalb)
                {
                    return _ordinala.CompareTo(_ordinalb);
                }

                if (a.CanSimplify() && b.CanSimplify())
                {
                    return a.GetDegree().CompareTo(b.GetDegree());
                }

                return a.ToString().CompareTo(b.ToString());

            });
        }

        /// <summary>
        /// Turns the whole term upside down in place; the sign is not touched.
        /// </summary>
        public void InvertFactors()
        {
            foreach (var factor in Factors())
            {
                factor.IsReciprocal(!factor.IsReciprocal());
            }
        }

        public Term Simplify(int depth, FormulaRenderer renderer)
        {
            foreach (var factor in this.Factors())
            {
                // Each factor and the term itself are written to the renderer at this depth before
                // anything changes, which records the starting state.
                factor.Write(depth, renderer);
            }

            renderer.AppendEntry(depth);

            List<MathExpression> merged = new List<MathExpression>();

            List<MathExpression> pending = new List<MathExpression>(this.Factors());

            while (pending.Count > 0)
            {
                var current = pending[0];
                pending.RemoveAt(0);

                int count = pending.Count;

                List<MathExpression> remaining = new List<MathExpression>();

                for (int i = 0; i < count; i++)
                {
                    var other = pending[i];
                    // Merges each later factor of the same kind and equal coefficient into the
                    // first one with Add2. That first factor is one of this term's own objects, so
                    // it is changed in place. Factors that do not match wait for the next pass.
                    if (other.IsSameKind(current) && current.CoefficientEquals(other.Coefficient()))
                    {
                        current.Add2(other);
                    }
                    else
                    {
                        remaining.Add(other);
                    }
                }

                renderer.AppendEntry(depth);

                pending = remaining;

                merged.Add(current);
            }
            Factors().Clear();
            Factors().AddRange(merged);

            // The coefficients and exponents of the merged factors are expanded one level deeper
            // so that their own steps nest under this one.
            foreach (var item in Factors())
            {
                if (item.HasCoefficient())
                {
                    item.Coefficient().ExpandRecursive(depth + 1, renderer);
                }
                if (item.HasExponent())
                {
                    item.Exponent().ExpandRecursive(depth + 1, renderer);
                }
                item.Write(depth + 1, renderer);
            }

            SortFactors();

            renderer.AppendEntry(depth);
            
            double product = 1;

            List<MathExpression> rest = new List<MathExpression>();

            // Sorting has already happened, so the factors that are not folded into the product
            // keep their sorted order in rest.
            foreach (var factor in Factors())
            {
                if (factor.IsCanonical())
                {
                    product *= factor.GetValue();
                }
                else
                {
                    rest.Add(factor);
                }
            }

            // A numeric factor is kept only when the product is not 1, or when nothing else is
            // left. For example, [2, x, −3] gives a product of −6 and rest [x], so the term is
            // negated and becomes [6, x]. An empty term ends up as [1].
            if (product != 1 || rest.Count == 0)
            {
                if (product < 0)
                {
                    this.Negate();
                }
                rest.Insert(0, new NumberConstant(Math.Abs(product)));
            }

            Factors().Clear();
            Factors().AddRange(rest);



            renderer.AppendEntry(depth);

            return this;
        }

        public Expression2 ExpandProducts(int depth, FormulaRenderer renderer)
        {
            List<MathExpression> flattened = new List<MathExpression>();

            // Wrapper factors are first split with SplitPowers, and the rest of the method works
            // on the pieces that result.
            foreach (var factor in Factors())
            {
                if (factor is ExpressionWrapper)
                {
                    flattened.AddRange(((ExpressionWrapper)factor).SplitPowers());
                }
                else
                {
                    flattened.Add(factor);
                }
            }

            this.Factors().Clear();
            this.Factors().AddRange(flattened);

            renderer.AppendEntry(depth);

            List<MathExpression> _ld = new List<MathExpression>();

            List<MathExpression> _fd = new List<MathExpression>();

            List<Expression2> _fs = new List<Expression2>();

            List<Expression2> _ls = new List<Expression2>();

            foreach (var factor in Factors())
            {
                factor.WriteLatex(depth, renderer);

                // Sorts every factor into one of four groups. Plain numerator factors go to _ld
                // and plain denominator factors go to _fd as copies with the reciprocal flag
                // cleared. Bare wrappers, with no coefficient and no exponent, give their inner
                // expressions to _fs for the numerator and _ls for the denominator.
                if (factor.IsReciprocal())
                {
                    if (!(factor is ExpressionWrapper) || factor.HasCoefficient() || factor.HasExponent())
                    {
                        var copy = factor.Clone();
                        copy.IsReciprocal(false);
                        _fd.Add(copy);
                    }
                    else
                    {
                        _ls.Add(((ExpressionWrapper)factor).Inner);
                    }
                }
                else
                {
                    if (!(factor is ExpressionWrapper) || factor.HasCoefficient() || factor.HasExponent())
                    {
                        _ld.Add(factor);
                    }
                    else
                    {
                        _fs.Add(((ExpressionWrapper)factor).Inner);
                    }
                }
            }

            if (Factors().Count <= 1)
            {
                return new Expression2(this);
            }

            // If there are no bare wrappers, there is nothing to distribute, so the term is
            // returned unexpanded inside an Expression2.
            if (_fs.Count == 0 && _ls.Count == 0)
            {
                return new Expression2(this);
            }

            Expression2 _d = new Expression2();
            if (_ld.Count > 0 || _fs.Count > 0)
            {
                _d = this.MultiplyAll(_ld, _fs);
            }


            Expression2 _r = new Expression2();
            if (_fd.Count > 0 || _ls.Count > 0)
            {
                _r = this.MultiplyAll(_fd, _ls);
            }

            Expression2 result = new Expression2();

            if (_d.Terms.Count > 0)
            {
                result.Terms.AddRange(_d.Terms);
            }
            else
            {
                // When every factor is a divisor, the numerator becomes the constant 1 before the
                // division.
                result = new Expression2(1);
            }

            if (_r.Terms.Count > 0)
            {
                result = result.Divide(_r, false);
            }

            if (this.IsNegative())
            {
                result = result.Normalize();
            }

            // Normalize runs on each resulting term, so none of them starts with a reciprocal
            // factor.
            result.ForEachTerm(t => t.Normalize());

            return result;
        }

        /// <summary>
        /// Expects at least one plain factor or one expression; the callers check their counts so
        /// that expressions[0] exists. Inserting the plain factors into expressions changes the
        /// caller's list.
        /// </summary>
        private Expression2 MultiplyAll(List<MathExpression> factors, List<Expression2> expressions)
        {
            if (factors.Count > 0)
            {
                Term _ld = new Term();

                _ld.Factors().AddRange(factors);

                expressions.Insert(0, new Expression2(_ld));
            }

            Expression2 _r = expressions[0];

            // Multiplies from left to right and expands after each step. A fresh FormulaRenderer
            // is used, so these steps do not go to the caller's renderer.
            for (int count = expressions.Count, index = 1; index < count; index++)
            {
                _r = _r.Multiply(expressions[index], false);
                _r.ExpandRecursive(0, new FormulaRenderer { });
            }

            return _r;
        }

        /// <summary>
        /// Returns a new term with the default sign whose factors are the non-canonical ones. The
        /// factor objects are shared with this term, not cloned.
        /// </summary>
        public Term NonConstantPart()
        {
            List<MathExpression> lls = new List<MathExpression>();

            foreach (var factor in this.Factors())
            {
                if (!factor.IsCanonical())
                {
                    lls.Add(factor);
                }
            }

            return new Term(lls);
        }

        /// <summary>
        /// Collects the canonical factors the same way. With defaultToOne set, a term that has none
        /// gives [1] instead of an empty term.
        /// </summary>
        public Term ConstantPart(bool defaultToOne)
        {
            List<MathExpression> lls = new List<MathExpression>();

            foreach (var factor in this.Factors())
            {
                if (factor.IsCanonical())
                {
                    lls.Add(factor);
                }
            }

            if (defaultToOne && lls.Count == 0)
            {
                return new Term(new NumberConstant(1));
            }

            return new Term(lls);
        }

        public bool SameVariables(Term other)
        {
            Term n1 = this.NonConstantPart();
            Term n2 = other.NonConstantPart();

            // Both non-constant parts are new terms with the default sign, so Equals ends up
            // comparing only their factors. Two purely constant terms always match.
            if (n1.Factors().Count == 0 && n2.Factors().Count == 0)
            {
                return true;
            }
            if (n1.Factors().Count != n2.Factors().Count)
            {
                return false;
            }

            return n1.Equals(n2);
        }

        public Term Add4(Term other)
        {
            // The sum of two literals uses their signed values, so 3 + (−5) returns the first term
            // of an Expression2 built from −2.
            if (IsNumericLiteral() && other.IsNumericLiteral())
            {
                Expression2 sum = new Expression2(this.ConstantValue() + other.ConstantValue());

                return sum.Terms[0];
            }

            // When the variables differ, the result is a new term whose two factors are wrappers
            // around each original term.
            if (!this.SameVariables(other))
            {
                Expression2 left = new Expression2(this);

                Expression2 right = new Expression2(other);

                Term combined = new Term();

                combined.Factors().Add(new ExpressionWrapper(left));

                combined.Factors().Add(new ExpressionWrapper(right));

                return combined;
            }

            // Like terms share their variable part and get a wrapper that sums their constant
            // parts, each with its own sign, placed in front. For example, 3x and −5x give [(3 +
            // −5), x]. The result keeps the default sign because the signs live inside the
            // wrapper.
            Term result = this.Clone().NonConstantPart();

            Term ownConstant = this.ConstantPart(true);

            ownConstant.SetSign(this.Sign());

            Term otherConstant = other.ConstantPart(true);

            otherConstant.SetSign(other.Sign());

            ExpressionWrapper wrapper = new ExpressionWrapper(new Expression2(new List<Term> { ownConstant, otherConstant }));

            result.Factors().Insert(0, wrapper);

            return result;
        }

        /// <summary>
        /// Unlike Clone, the sign is not copied, so the copy always has the default sign.
        /// </summary>
        public Term DeepCopy()
        {
            Term _o = new Term();

            foreach (var factor in Factors())
            {
                _o.Factors().Add(factor.Clone());
            }
            return _o;
        }

        /// <summary>
        /// Returns the derivative of the term with respect to the variable. Factors that do not
        /// contain the variable are treated as constants and copied unchanged, and the term's sign
        /// is kept.
        /// </summary>
        public Term CollectVariable(string variable)
        {
            List<MathExpression> _rest = new List<MathExpression>();
            List<MathExpression> _nd = new List<MathExpression>();
            List<MathExpression> _pd = new List<MathExpression>();

            foreach (var v in Factors())
            {
                if (!v.CollectVariables().Contains(variable))
                {
                    _rest.Add(v.Clone());
                    continue;
                }
                if (v.IsReciprocal())
                {
                    var _q = v.Clone();
                    _q.IsReciprocal(false);
                    _pd.Add(_q);
                }
                else
                {
                    _nd.Add(v.Clone());
                }
            }

            // With no factor that depends on the variable, the derivative is the term 0.
            if(_nd.Count == 0 && _pd.Count == 0)
            {
                return new Term(new NumberConstant(0));
            }

            Term _hr = new Term();
            _hr.SetSign(this.Sign());
            _hr.Factors().AddRange(_rest);
            // Numerator-only terms use the product rule, denominator-only terms use the derivative
            // of 1/D, and terms with both use the quotient rule.
            if (_pd.Count == 0)
            {
                _hr.Factors().Add(DifferentiateFactors(_nd, variable));
            }
            else if (_nd.Count == 0)
            {
                _hr.Factors().Add(DifferentiatePower(_pd, variable));
            }
            else
            {
                _hr.Factors().Add(DifferentiateQuotient(_nd, _pd, variable));
            }
            return _hr;
        }

        /// <summary>
        /// A single factor is differentiated with the chain rule by the factor itself. Otherwise
        /// the product rule builds one term per factor: its derivative times every other factor as
        /// a copy with the reciprocal flag cleared. For example, [x, y] gives x'·y + y'·x.
        /// </summary>
        protected MathExpression DifferentiateFactors(List<MathExpression> factors, string variable)
        {
            if (factors.Count == 1)
            {
                return factors[0].DifferentiateChain(variable);
            }

            Expression2 _u = new Expression2();
            foreach (var v in factors)
            {
                Term product = new Term();
                product.Factors().Add(v.DifferentiateChain(variable));
                foreach (var _v in factors)
                {
                    // This is a reference comparison, so only the exact object being
                    // differentiated is left out of its own term.
                    if (_v != v)
                    {
                        var _t = _v.Clone(); _t.IsReciprocal(false);
                        product.Factors().Add(_t);
                    }
                }
                _u.Terms.Add(product);
            }
            
            return new ExpressionWrapper(_u);
        }

        /// <summary>
        /// Builds the quotient rule (D·N′ − N·D′) / D², with N and D as products of the given
        /// factors. Clones keep the caller's factors from ending up inside the new expression.
        /// </summary>
        protected MathExpression DifferentiateQuotient(List<MathExpression> numerator, List<MathExpression> denominator, string variable)
        {
            Term below = new Term(denominator.Select(x => x.Clone()).ToList());

            Term above = new Term(numerator.Select(x => x.Clone()).ToList());

            Expression2 difference = new Expression2();

            Term first = new Term();

            first.Factors().AddRange(below.Clone().Factors());

            first.Factors().Add(DifferentiateFactors(numerator, variable));

            difference.Terms.Add(first);

            Term second = new Term();
            second.SetSign(Constant.NEGATIVE);

            second.Factors().AddRange(above.Clone().Factors());

            second.Factors().Add(DifferentiateFactors(denominator, variable));

            difference.Terms.Add(second);

            ExpressionWrapper square = new ExpressionWrapper(new Expression2(below.Clone()).Power(new Expression2(2), false));

            return new ExpressionWrapper(difference.Divide(new Expression2(new Term(square)), true));
        }
        /// <summary>
        /// The derivative of 1/D is built as −(1·D′) / D², where D is the product of the given
        /// factors.
        /// </summary>
        protected MathExpression DifferentiatePower(List<MathExpression> factors, string variable)
        {
            Term below = new Term(factors.Select(x => x.Clone()).ToList());

            Expression2 numerator = new Expression2();

            Term first = new Term(new NumberConstant(1));

            first.SetSign(Constant.NEGATIVE);

            first.Factors().Add(DifferentiateFactors(factors, variable));

            numerator.Terms.Add(first);

            ExpressionWrapper square = new ExpressionWrapper(new Expression2(below.Clone()).Power(new Expression2(2), false));

            return new ExpressionWrapper(numerator.Divide(new Expression2(new Term(square)), true));
        }

        /// <summary>
        /// Returns the Symbol of the first factor that has a non-empty symbol, or Constant.EMPTY
        /// when no factor has one.
        /// </summary>
        public string FirstName()
        {
            foreach (var _v in this.Factors())
            {
                if (!string.IsNullOrEmpty(_v.Symbol()))
                {
                    return _v.Symbol();
                }
            }

            return Constant.EMPTY;
        }

        /// <summary>
        /// True for an empty term; otherwise every factor must report IsConstantValue.
        /// </summary>
        public bool AllNamedFactors()
        {
            foreach (var _v in this.Factors())
            {
                if (!_v.IsConstantValue())
                {
                    return false;
                }
            }
            return true;
        }

    }
}
