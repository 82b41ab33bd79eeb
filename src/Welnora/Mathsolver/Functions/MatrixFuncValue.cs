/*
 * Holds a matrix as a list of argument expressions. It has no numeric value, so both numeric
 * methods return NaN, and differentiation rebuilds a matrix from the substituted arguments.
 */
using App.Views;
using Charting;
using Support;
using System.Collections.Generic;

namespace Welnora.Mathsolver.Functions
{
    class MatrixFuncValue : MathBaseFuncValue
    {

        public MatrixFuncValue()
        {
        }
        public MatrixFuncValue(List<Expression2> paras)
        {
            this.Arguments.AddRange(paras);
        }

        public override double GetBaseValue()
        {
            return double.NaN;
        }

        public override double Evaluate(Dictionary<string, double> kv)
        {
            return double.NaN;
        }
        public override string FormatLatex(int ignoreFromLevel)
        {
            // Matrix markup needs at least three arguments, with the first two positive integers,
            // and all of them are passed to FormatMatrix. Any other shape falls back to
            // FormatDisplay. Coefficient and exponent are then appended as a subscript and a
            // superscript.
            if (Arguments.Count < 3 || !Arguments[0].IsPositiveInteger() || !Arguments[1].IsPositiveInteger())
            {
                return FormatDisplay(ignoreFromLevel);
            }
            string r = TextConverter.FormatMatrix(Arguments, StringTable.MatrixSeparator());
            if (Coefficient() != null)
            {
                r += StringTable.DownStart() + TextConverter.NormalizeGroups(Coefficient().ToPlainText()) + StringTable.GetString222();
            }
            if (Exponent() != null)
            {
                r += StringTable.SupStart() + TextConverter.NormalizeGroups(Exponent().ToPlainText()) + StringTable.GetString222();
            }
            return r;
        }
        public override MathExpression Differentiate(string projName)
        {
            return new MatrixFuncValue(SubstituteArguments(projName));
        }
    }
}
