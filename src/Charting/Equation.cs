/*
 * Holds an equation or inequality as two optional Expression2 sides and a relation string, renders
 * and clones it, and sorts it into cases by which of two string-table variable names appear on
 * each side. IsVariableDefined and HasBothVariables together decide IsSolvable, and
 * NormalizeToZero turns a lone expression that contains both names into one compared against 0.
 * GetEquality maps relation text to MathEquality, and ToRelationSymbol maps back through the
 * string table.
 */
using App.Views;
using Welnora.Mathsolver;
using Support;
using System.Collections.Generic;
using System.Linq;

namespace Charting
{
    internal class Equation
    {
        private Expression2 left;
        private Expression2 right;
        private string relation = StringTable.GetString11();

        public const string VariableYName = "y";
        public const string VariableXName = "x";

        public Expression2 Left
        {
            get { return left; }
            set { left = value; }
        }

        public Expression2 Right
        {
            get { return right; }
            set { right = value; }
        }

        public string Relation
        {
            get { return relation; }
            set { relation = value; }
        }

        public Equation()
        {

        }

        /// <summary>
        /// Both a null relation and an empty relation count as no relation.
        /// </summary>
        public bool HasRelation()
        {
            return !string.IsNullOrEmpty(relation);
        }

        /// <summary>
        /// This functin reduces this expression into string format.
        /// </summary>
        /// <returns>The reduced string representation of the 'Equation' class.</returns>
        public override string ToString()
        {
            // Missing sides are skipped, but the relation is always added between them.
            string text = StringTable.GetString11();
            if (left != null)
            {
                text += left.ToString();
            }
            text += relation;
            if (right != null)
            {
                text += right.ToString();
            }
            return text;
        }

        public string ToDisplayString()
        {
            string text = StringTable.GetString11();
            if (left != null)
            {
                // Same layout as ToString, but the sides are rendered with ToPlainText.
                text += left.ToPlainText();
            }
            text += relation;
            if (right != null)
            {
                text += right.ToPlainText();
            }
            return text;
        }

        public Equation Clone()
        {
            Equation copy = new Equation();
            // A null side stays null in the copy; a side that is set is copied with
            // Expression2.Clone.
            copy.relation = relation;
            if (left != null)
            {
                copy.left = left.Clone();
            }
            if (right != null)
            {
                copy.right = right.Clone();
            }
            return copy;
        }

        public bool IsTrivialEquation()
        {
            // Needs both sides. The left side is checked first, and the result is true only when
            // one side is exactly the first table name and the other side uses neither table name.
            if (left == null || right == null)
            {
                return false;
            }
            List<string> leftNames = left.GetVariableNames();
            List<string> rightNames = right.GetVariableNames();
            if (left.IsSingleSymbol() && left.ToString().Equals(StringTable.GetString735()))
            {
                return !rightNames.Contains(StringTable.GetString736()) && !rightNames.Contains(StringTable.GetString735());
            }
            else if (right.IsSingleSymbol() && right.ToString().Equals(StringTable.GetString735()))
            {
                return !leftNames.Contains(StringTable.GetString736()) && !leftNames.Contains(StringTable.GetString735());
            }
            return false;
        }

        public bool IsVariableDefined()
        {
            if (left == null)
            {
                return false;
            }
            List<string> leftNames = left.GetVariableNames();
            // With no right side, the left side must have at least one variable and must not use
            // the second table name.
            if (right == null)
            {
                return !leftNames.Contains(StringTable.GetString736()) && leftNames.Count > 0;
            }
            List<string> rightNames = right.GetVariableNames();
            // With two sides, one side must be exactly the second table name and the other side
            // must not contain it.
            if (left.IsSingleSymbol() && left.ToString().Equals(StringTable.GetString736()))
            {
                return !rightNames.Contains(StringTable.GetString736());
            }
            else if (right.IsSingleSymbol() && right.ToString().Equals(StringTable.GetString736()))
            {
                return !leftNames.Contains(StringTable.GetString736());
            }
            return false;
        }

        public bool HasBothVariables()
        {
            if (left == null)
            {
                return false;
            }
            if (right == null)
            {
                return false;
            }
            List<string> leftNames = left.GetVariableNames();
            List<string> rightNames = right.GetVariableNames();
            // Names are pooled from both sides, so one name on each side counts as having both.
            List<string> names = new List<string>(leftNames);
            names.AddRange(rightNames);
            names = names.Distinct().ToList();
            if (!names.Contains(StringTable.GetString736()) || !names.Contains(StringTable.GetString735()))
            {
                return false;
            }
            return true;
        }

        public void NormalizeToZero()
        {
            if (left == null)
            {
                return;
            }
            // Acts only on a left-only equation whose left side uses both table names; every other
            // case returns without changes.
            if (right != null)
            {
                return;
            }
            List<string> names = left.GetVariableNames();
            names = names.Distinct().ToList();
            if (!names.Contains(StringTable.GetString736()) || !names.Contains(StringTable.GetString735()))
            {
                return;
            }
            relation = StringTable.GetString173();
            // The right side becomes the constant 0 and the relation is set from the table, so the
            // expression now reads as compared against zero.
            right = new Expression2(0d);
        }

        /// <summary>
        /// Gets whether the equation defines a variable or contains both variables.
        /// </summary>
        public bool IsSolvable()
        {
            return IsVariableDefined() || HasBothVariables();
        }

        public List<string> GetVariables()
        {
            List<string> names = new List<string>();
            if (left != null)
            {
                names.AddRange(left.GetVariableNames());
            }
            if (right != null)
            {
                names.AddRange(right.GetVariableNames());
            }
            // Variables that appear on both sides are listed once.
            names = names.Distinct().ToList();
            return names;
        }

        public Expression2 GetOtherSide(string name)
        {
            // The left side must be set, and the right side too unless the left side matches. The
            // left side is checked first, and the result is null when neither side is exactly the
            // given name.
            if (left.IsSingleSymbol() && left.ToString().Equals(name))
            {
                return right;
            }
            else if (right.IsSingleSymbol() && right.ToString().Equals(name))
            {
                return left;
            }
            return null;
        }

        public bool IsSingleExpression()
        {
            // True only when there is a left side and no relation or right side.
            return left != null && !HasRelation() && right == null;
        }

        public MathEquality GetEquality()
        {
            switch (relation)
            {
                // An empty relation and any text not listed below both map to None.
                case "":
                    return MathEquality.None;
                case "=":
                    return MathEquality.Equal;
                case ">":
                    return MathEquality.GreaterThan;
                case "<":
                    return MathEquality.LessThan;
                case "≠":
                    return MathEquality.NotEqual;
                case "≤":
                    return MathEquality.LessThanOrEqual;
                case "≥":
                    return MathEquality.GreaterThanOrEqual;
                default:
                    return MathEquality.None;
            }
        }

        /// <summary>
        /// Equal and the other listed values map to table strings; None and any other value return
        /// def, which defaults to "=".
        /// </summary>
        public static string ToRelationSymbol(MathEquality eq, string def = "=")
        {
            switch (eq)
            {
                case MathEquality.Equal:
                    return StringTable.GetString173();
                case MathEquality.GreaterThan:
                    return StringTable.GetString192();
                case MathEquality.LessThan:
                    return StringTable.GetString194();
                case MathEquality.NotEqual:
                    return StringTable.GetString892();
                case MathEquality.LessThanOrEqual:
                    return StringTable.GetString780();
                case MathEquality.GreaterThanOrEqual:
                    return StringTable.GetString778();
                default:
                    return def;
            }
        }
    }
}
