/*
 * Defines the shared behaviour of one factor in a symbolic expression: a symbol with an optional
 * exponent and an optional coefficient, both Expression2 values, plus a reciprocal flag.
 * Subclasses supply the parts that depend on their kind, such as the base value, evaluation, own
 * variables and derivative. This base class layers the exponent and the reciprocal on top of them
 * when formatting, evaluating, comparing, cloning and differentiating. Several methods change the
 * object in place: formatting drops an exponent of one, Add2 rewrites the exponent, and Evaluate
 * with an object map alters the operands. Write and WriteLatex feed a FormulaRenderer while they
 * expand each operand.
 */
using Welnora.Mathsolver.Functions;
using System.Collections.Generic;
using System.Linq;
using App.Views;
using Support;
using System;

namespace Charting
{
    internal abstract class MathExpression
    {
        private object tag;

        private string symbol = StringTable.GetString11();

        /// <summary>
        /// Null means no exponent; ExponentOrOne and ExponentEquals treat a missing exponent as 1,
        /// and the coefficient field follows the same rule in CoefficientEquals.
        /// </summary>
        private Expression2 exponent;

        private Expression2 coefficient;

        /// <summary>
        /// When set, GetValue and EvaluateWith return one over the powered value, and FormatDisplay
        /// puts a marker in front of the text.
        /// </summary>
        private bool reciprocal;

        /// <summary>
        /// Subclass hooks that the base methods build on. GetPrefix and GetLatexPrefix start the
        /// formatted text, and GetBaseValue and Evaluate give the value before exponent and
        /// reciprocal. GetOwnVariables feeds CollectVariables, IsWellFormed gates IsCanonical,
        /// CreateInstance backs Clone and DifferentiateChain, IsSameKind gates Equals, and
        /// Differentiate handles the base without its exponent.
        /// </summary>
        public abstract string GetPrefix();

        public abstract string GetLatexPrefix();

        public abstract double GetBaseValue();

        public abstract double Evaluate(Dictionary<string, double> values);

        public abstract List<string> GetOwnVariables();

        public abstract bool IsWellFormed();

        public abstract MathExpression CreateInstance();

        public abstract bool IsSameKind(object other);

        public abstract int GetOrder();

        public abstract MathExpression Differentiate(string variable);

        public Expression2 Exponent()
        {
            return exponent;
        } 

        public void Exponent(Expression2 value)
        {
            exponent = value;
        }

        public Expression2 Coefficient()
        {
            return coefficient;
        }

        public void Coefficient(Expression2 value)
        {
            coefficient = value;
        }

        public bool IsReciprocal()
        {
            return reciprocal;
        }

        public void IsReciprocal(bool value)
        {
            reciprocal = value;
        }

        public string Symbol()
        {
            return symbol;
        }

        public void Symbol(string value)
        {
            symbol = value;
        }

        public bool IsIdentitySymbol()
        {
            return Symbol().Equals(StringTable.GetString798());
        }

        public bool HasExponent()
        {
            return Exponent() != null;
        }

        public bool HasCoefficient()
        {
            return Coefficient() != null;
        }

        public bool HasAnyOperand()
        {
            return Coefficient() != null || Exponent() != null;
        }

        public Expression2 ExponentOrOne()
        {
            if (HasExponent())
            {
                return Exponent();
            }
            // A new Expression2 of 1.0 is built on each call, so changing the returned value does
            // not give this factor an exponent.
            return new Expression2(1.0);
        }

        public virtual void NormalizeExponent()
        {
            if (!HasExponent())
            {
                return;
            }
            // An exponent equal to one is dropped, so x^1 formats like x.
            if (Exponent().IsOne())
            {
                Exponent(null);
            }
        }

        public override string ToString()
        {
            return FormatDisplay(0);
        }

        public virtual string FormatDisplay(int depth)
        {
            string text = GetPrefix() + Symbol();
            // Normalizing here changes the factor itself, so even ToString removes an exponent of
            // one from the object.
            NormalizeExponent();
            if (Exponent() != null)
            {
                text = text + StringTable.GetString175() + Exponent().ToString() + StringTable.GetString174();
            }
            if (Coefficient() != null)
            {
                text = text + StringTable.GetString176() + Coefficient().ToString() + StringTable.GetString174();
            }
            // A reciprocal factor is always marked with one table string. Otherwise a nested
            // factor, with depth above 0, gets a different one, and a top-level factor gets none.
            if (!IsReciprocal())
            {
                if (depth > 0)
                {
                    text = StringTable.GetString186() + text;
                }
            }
            else
            {
                text = StringTable.GetString17() + text;
            }
            return text;
        }

        public virtual string ToLatex()
        {
            return FormatLatex(0);
        }

        public virtual string FormatLatex(int depth)
        {
            // Unlike FormatDisplay, the LaTeX form uses the operands' plain text and adds no
            // marker for the reciprocal flag or the depth.
            string text = GetLatexPrefix() + Symbol();
            NormalizeExponent();
            if (Exponent() != null)
            {
                text = text + StringTable.GetString894() + Exponent().ToPlainText() + StringTable.GetString222();
            }
            if (Coefficient() != null)
            {
                text = text + StringTable.GetString895() + Coefficient().ToPlainText() + StringTable.GetString222();
            }
            return text;
        }

        public virtual double GetValue()
        {
            // For a base value of 2, an exponent of 3 and the reciprocal flag set: 2^3 = 8, then
            // 1/8 = 0.125. The exponent must reduce to a constant, because GetConstantValue is
            // used and no variable map is available.
            double num = GetBaseValue();
            if (Exponent() != null)
            {
                num = Math.Pow(num, Exponent().GetConstantValue());
            }
            if (IsReciprocal())
            {
                num = 1.0 / num;
            }
            return num;
        }

        public virtual double EvaluateWith(Dictionary<string, double> values)
        {
            // Same order as GetValue, but the base and the exponent are both evaluated against the
            // supplied values, so the exponent may contain variables.
            double num = Evaluate(values);
            if (Exponent() != null)
            {
                num = Math.Pow(num, Exponent().Evaluate(values));
            }
            if (IsReciprocal())
            {
                num = 1.0 / num;
            }
            return num;
        }

        public virtual List<string> CollectVariables()
        {
            List<string> list = GetOwnVariables();
            if (Exponent() != null)
            {
                list.AddRange(Exponent().GetVariableNames());
            }
            if (Coefficient() != null)
            {
                list.AddRange(Coefficient().GetVariableNames());
            }
            // Duplicates are removed and the names are sorted, so an x found in both the base and
            // the exponent appears once.
            return list.Distinct().OrderBy((string name) => name).ToList();
        }

        public virtual bool IsCanonical()
        {
            if (!IsWellFormed())
            {
                return false;
            }
            if (HasExponent() && !Exponent().AllTermsSimple())
            {
                return false;
            }
            if (HasCoefficient() && !Coefficient().AllTermsSimple())
            {
                return false;
            }
            return true;
        }

        public virtual bool CanSimplify()
        {
            if (IsCanonical())
            {
                return true;
            }
            // A missing exponent counts as 1 here, so a factor with no exponent and no coefficient
            // that is not a MathBaseFuncValue can still be simplified.
            if (!ExponentOrOne().IsPositiveInteger())
            {
                return false;
            }
            if (this is MathBaseFuncValue)
            {
                return false;
            }
            if (HasCoefficient())
            {
                return false;
            }
            return true;
        }

        public int GetDegree()
        {
            // Gives -1 when the factor can't be simplified, 0 when it is canonical, and otherwise
            // the integer exponent: a non-canonical factor with exponent 3 and no coefficient
            // gives 3.
            if (!CanSimplify())
            {
                return -1;
            }
            if (IsCanonical())
            {
                return 0;
            }
            return ExponentOrOne().ToInteger();
        }

        public MathExpression Clone()
        {
            // CreateInstance supplies the subclass type. The symbol, the reciprocal flag and deep
            // copies of the operands are then set on it; the tag field is not copied.
            MathExpression copy = CreateInstance();
            copy.Symbol(Symbol());
            copy.IsReciprocal(IsReciprocal());
            if (HasCoefficient())
            {
                copy.Coefficient(Coefficient().Clone());
            }
            if (HasExponent())
            {
                copy.Exponent(Exponent().Clone());
            }
            return copy;
        }

        public bool IsVariable()
        {
            return this is VariableTerm;
        }

        public bool IsZeroDegreeVariable()
        {
            return this is VariableTerm && GetDegree() == 0;
        }

        public override bool Equals(object obj)
        {
            // Symbols are not compared here. IsSameKind decides which kind of match is required,
            // and after that the reciprocal flag and both operands must agree.
            if (!IsSameKind(obj))
            {
                return false;
            }
            MathExpression other = (MathExpression)obj;
            if (IsReciprocal() != other.IsReciprocal())
            {
                return false;
            }
            if (!ExponentEquals(other.Exponent()))
            {
                return false;
            }
            if (!CoefficientEquals(other.Coefficient()))
            {
                return false;
            }
            return true;
        }

        public bool ExponentEquals(Expression2 other)
        {
            if (Exponent() == null)
            {
                // A missing exponent matches another missing one or one equal to 1, so x and x^1
                // compare equal.
                return other == null || other.IsOne();
            }
            return Exponent().Equals(other);
        }

        public bool CoefficientEquals(Expression2 other)
        {
            if (Coefficient() == null)
            {
                return other == null || other.IsOne();
            }
            return Coefficient().Equals(other);
        }

        /// <summary>
        /// Empty hook that subclasses override to write their own part before the base appends the
        /// entry.
        /// </summary>
        public virtual void WriteDisplayPart(int depth, FormulaRenderer renderer)
        {
        }

        public virtual void WriteLatexPart(int depth, FormulaRenderer renderer)
        {
        }

        public virtual MathExpression Write(int depth, FormulaRenderer renderer)
        {
            WriteDisplayPart(depth, renderer);
            // The renderer drops an entry equal to its last row, so the appends after each operand
            // add a row only when the rendered source text has changed.
            renderer.AppendEntry(depth);
            if (HasExponent())
            {
                Exponent().ExpandRecursive(depth, renderer);
                renderer.AppendEntry(depth);
            }
            if (HasCoefficient())
            {
                Coefficient().ExpandRecursive(depth, renderer);
                renderer.AppendEntry(depth);
            }
            return this;
        }

        public virtual MathExpression WriteLatex(int depth, FormulaRenderer renderer)
        {
            WriteLatexPart(depth, renderer);
            renderer.AppendEntry(depth);
            if (HasExponent())
            {
                // The LaTeX walk expands operands one level deeper than the factor itself, while
                // Write keeps the same depth.
                Exponent().ExpandTerms(depth + 1, renderer);
                renderer.AppendEntry(depth);
            }
            if (HasCoefficient())
            {
                Coefficient().ExpandTerms(depth + 1, renderer);
                renderer.AppendEntry(depth);
            }
            // After writing, an exponent of one is normalized away, except on WrapFuncValue
            // factors.
            if (!(this is WrapFuncValue))
            {
                NormalizeExponent();
            }
            return this;
        }

        public void Add2(MathExpression other)
        {
            // Exponents combine as when multiplying two powers of the same base. With the same
            // flag they add: 1/x^2 and 1/x^3 give 1/x^5. If only this factor is reciprocal, the
            // result is the other's exponent minus this one with the flag cleared, so 1/x^2 with
            // x^5 gives x^3. Otherwise it is this minus the other, so x^2 with 1/x^5 gives x^-3.
            if (IsReciprocal() == other.IsReciprocal())
            {
                Exponent(ExponentOrOne() + other.ExponentOrOne());
            }
            else if (IsReciprocal())
            {
                Exponent(other.ExponentOrOne() - ExponentOrOne());
                IsReciprocal(false);
            }
            else
            {
                Exponent(ExponentOrOne() - other.ExponentOrOne());
            }
        }

        public virtual MathExpression DifferentiateChain(string variable)
        {
            if (!HasExponent())
            {
                return Differentiate(variable);
            }
            if (Exponent().GetVariableNames().Contains(variable))
            {
                // The base also holds the variable, so the product of the exponent and the chain
                // derivative of a log factor is added to that log factor times the exponent's
                // GetPartOf for the variable. The sum then multiplies a copy of the power whose
                // reciprocal flag is cleared. The log wraps a new CreateInstance, not this factor.
                if (GetOwnVariables().Contains(variable))
                {
                    Term term = new Term();
                    MathExpression copy = Clone();
                    copy.IsReciprocal(false);
                    term.Factors().Add(copy);
                    Expression2 value = new Expression2(term);
                    LogFuncValue logFuncValue = new LogFuncValue(new List<Expression2>
                    {
                        new Expression2(new Term(CreateInstance()))
                    });
                    Expression2 product = new Expression2();
                    product.Terms.AddRange(Exponent().Clone().Terms);
                    product = product.Multiply(new Expression2(new Term(logFuncValue.DifferentiateChain(variable))), append: true);
                    Expression2 logProduct = new Expression2();
                    logProduct.Terms.Add(new Term(logFuncValue.Clone()));
                    logProduct = logProduct.Multiply(Exponent().GetPartOf(variable), append: true);
                    product = product.Add3(logProduct);
                    return new ExpressionWrapper(value.Multiply(product));
                }
                // Here only the exponent holds the variable, so the power copy is multiplied by
                // the log factor times the exponent's GetPartOf alone.
                Term term2 = new Term();
                MathExpression copy2 = Clone();
                copy2.IsReciprocal(false);
                term2.Factors().Add(copy2);
                Expression2 value2 = new Expression2(term2);
                LogFuncValue logFuncValue2 = new LogFuncValue(new List<Expression2>
                {
                    new Expression2(new Term(CreateInstance()))
                });
                Expression2 logProduct2 = new Expression2();
                logProduct2.Terms.Add(new Term(logFuncValue2.Clone()));
                logProduct2 = logProduct2.Multiply(Exponent().GetPartOf(variable));
                return new ExpressionWrapper(value2.Multiply(logProduct2));
            }
            // With a variable-free exponent n, the power rule applies: n times the base raised to
            // n-1 times the derivative of the base without its exponent, e.g. x^3 becomes 3·x^2.
            MathExpression bare = Clone();
            bare.Exponent(null);
            MathExpression derivative = bare.Differentiate(variable);
            MathExpression power = Clone();
            // The exponent minus one is built from a clone, so this factor's own exponent is
            // unchanged; both clones keep the reciprocal flag.
            power.Exponent(Exponent().Clone().Subtract(new Expression2(1.0)));
            Term derivativeTerm = new Term(derivative);
            derivativeTerm.Factors().Add(power);
            return new ExpressionWrapper(Exponent().Clone().Multiply(new Expression2(derivativeTerm)));
        }

        public virtual MathExpression Evaluate(Dictionary<string, object> values)
        {
            // Only a variable whose name is in the map is replaced, by whatever SubstituteValue
            // returns. In every other case this same object comes back with its operands and
            // function parameters updated in place, so callers must use the return value.
            MathExpression result = this;
            if (IsVariable())
            {
                VariableTerm variable = (VariableTerm)result;
                string text = variable.Name;
                if (values.ContainsKey(text))
                {
                    result = variable.SubstituteValue(values[text]);
                }
            }
            else if (result is ExpressionWrapper)
            {
                ((ExpressionWrapper)result).Inner.Evaluate(values);
            }
            if (result.HasCoefficient())
            {
                result.Coefficient().Evaluate(values);
            }
            if (result.HasExponent())
            {
                result.Exponent().Evaluate(values);
            }
            if (result is MathBaseFuncValue)
            {
                ((MathBaseFuncValue)result).BindParameters(values);
            }
            return result;
        }

        public virtual bool CanBeConstant()
        {
            return true;
        }

        public virtual bool IsConstantValue()
        {
            // Constant only when the kind allows it and every operand present has all terms
            // reduced; a missing operand does not block the result.
            if (CanBeConstant() && (!HasCoefficient() || Coefficient().AllTermsReduced()) && (!HasExponent() || Exponent().AllTermsReduced()))
            {
                return true;
            }
            return false;
        }
    }
}
