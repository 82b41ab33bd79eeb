/*
 * Wraps an Expression2 so it can stand as a single MathExpression factor. Value, variables,
 * validity, comparison, rendering and differentiation are all handed to the wrapped Inner
 * expression. The text forms put Inner between two table strings unless it is already a single
 * factor, and FormatLatex adds exponent and coefficient suffixes after that. SplitPowers turns a
 * positive integer power into repeated copies and changes this instance while doing so. The
 * parameterless constructor leaves Inner unset, so it must be assigned before any other member is
 * used.
 */
using System.Collections.Generic;
using Charting;
using Support;

namespace App.Views
{
    internal class ExpressionWrapper : MathExpression
    {
        private Expression2 inner;

        public Expression2 Inner
        {
            get { return inner; }
            set { inner = value; }
        }

        public ExpressionWrapper()
        {
        }

        public ExpressionWrapper(Expression2 expression)
        {
            Inner = expression;
        }

        public override string GetPrefix()
        {
            // A single factor needs no grouping, so only compound Inner text gets the enclosing
            // table strings.
            if (Inner.IsSingleFactor())
            {
                return Inner.ToString();
            }
            return string.Concat(StringTable.GetString697(), Inner.ToString(), StringTable.GetString174());
        }

        public override string GetLatexPrefix()
        {
            // Same grouping rule as GetPrefix, but built from Inner's plain-text form.
            if (Inner.IsSingleFactor())
            {
                return Inner.ToPlainText();
            }
            return string.Concat(StringTable.GetString697(), Inner.ToPlainText(), StringTable.GetString174());
        }

        public override string FormatLatex(int level)
        {
            // The prefix is taken before NormalizeExponent runs, while the exponent and
            // coefficient checks below read the state after it runs.
            string result = GetLatexPrefix();
            NormalizeExponent();
            // Only a lone positive term with no operands has its prefix passed through
            // NormalizeGroups.
            if (Inner.Terms.Count == 1 && Inner.Terms[0].IsPositive() && !HasAnyOperand())
            {
                result = TextConverter.NormalizeGroups(result);
            }
            // The exponent is appended before the coefficient, and each sits between table
            // strings.
            if (Exponent() != null)
            {
                result = string.Concat(result, StringTable.GetString894(), Exponent().ToPlainText(), StringTable.GetString222());
            }
            if (Coefficient() != null)
            {
                result = string.Concat(result, StringTable.GetString895(), Coefficient().ToPlainText(), StringTable.GetString222());
            }
            return result;
        }

        public override double GetBaseValue()
        {
            return Inner.GetConstantValue();
        }

        public override double Evaluate(Dictionary<string, double> values)
        {
            return Inner.Evaluate(values);
        }

        public override List<string> GetOwnVariables()
        {
            return Inner.GetVariableNames();
        }

        public override bool IsWellFormed()
        {
            return Inner.AllTermsSimple();
        }

        public override MathExpression CreateInstance()
        {
            return new ExpressionWrapper(Inner.Clone());
        }

        public override bool IsSameKind(object other)
        {
            // Types must match exactly, so a subclass instance never counts as the same kind even
            // when its Inner is equal.
            if (other == null || other.GetType() != GetType())
            {
                return false;
            }
            ExpressionWrapper wrapper = (ExpressionWrapper)other;
            return Inner.Equals(wrapper.Inner);
        }

        public override void WriteDisplayPart(int level, FormulaRenderer renderer)
        {
            Inner.ExpandRecursive(level, renderer);
        }

        /// <summary>
        /// Expands only Inner's terms, whereas WriteDisplayPart expands the whole of Inner
        /// recursively.
        /// </summary>
        public virtual void AcceptChildren(int level, FormulaRenderer renderer)
        {
            Inner.ExpandTerms(level, renderer);
        }

        public override int GetOrder()
        {
            return 4;
        }

        public List<ExpressionWrapper> SplitPowers()
        {
            // With exponent 3, this yields three clones with no exponent each, and this instance
            // is left with no exponent. Any other exponent returns a list holding only this
            // instance.
            if (HasExponent() && Exponent().IsPositiveInteger())
            {
                List<ExpressionWrapper> parts = new List<ExpressionWrapper>();
                int count = Exponent().ToInteger();
                // Clears this instance's exponent before cloning, so every clone starts without
                // one and the caller's object keeps no power.
                base.Exponent(null);
                for (int index = 0; index < count; index++)
                {
                    ExpressionWrapper part = Clone() as ExpressionWrapper;
                    part.Exponent(null);
                    parts.Add(part);
                }
                return parts;
            }
            return new List<ExpressionWrapper> { this };
        }

        public override MathExpression Differentiate(string variable)
        {
            // Only Inner's derivative is kept; this wrapper's exponent, coefficient and reciprocal
            // flag are not passed to the new wrapper.
            return new ExpressionWrapper(Inner.GetPartOf(variable));
        }
    }
}
