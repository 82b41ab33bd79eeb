/*
 * Represents a determinant node with no numeric value, since both value methods return NaN. Its
 * LaTeX form renders the arguments as a matrix when there are at least three and the first two are
 * positive integers; otherwise it falls back to FormatDisplay.
 */
using System.Collections.Generic;
using App.Views;
using Charting;
using Support;

namespace Welnora.Mathsolver.Functions
{
    internal class DetFuncValue : MathBaseFuncValue
    {
        public DetFuncValue()
        {
        }

        public DetFuncValue(List<Expression2> arguments)
        {
            Arguments.AddRange(arguments);
        }

        public override double GetBaseValue()
        {
            return double.NaN;
        }

        public override double Evaluate(Dictionary<string, double> values)
        {
            return double.NaN;
        }

        public override string FormatLatex(int level)
        {
            if (Arguments.Count < 3 || !Arguments[0].IsPositiveInteger() || !Arguments[1].IsPositiveInteger())
            {
                return FormatDisplay(level);
            }
            // Builds matrix text from all the arguments plus a table string, then appends the
            // coefficient before the exponent, each passed through NormalizeGroups.
            string result = TextConverter.FormatMatrix(Arguments, StringTable.GetString2907());
            if (Coefficient() != null)
            {
                result = string.Concat(result, StringTable.GetString895(), TextConverter.NormalizeGroups(Coefficient().ToPlainText()), StringTable.GetString222());
            }
            if (Exponent() != null)
            {
                result = string.Concat(result, StringTable.GetString894(), TextConverter.NormalizeGroups(Exponent().ToPlainText()), StringTable.GetString222());
            }
            return result;
        }

        public override MathExpression Differentiate(string variable)
        {
            // Returns a new determinant node over whatever SubstituteArguments yields for the
            // variable.
            return new DetFuncValue(SubstituteArguments(variable));
        }
    }
}
