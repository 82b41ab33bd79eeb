/*
 * Base for functions that wrap their arguments without computing a numeric value: evaluation
 * returns NaN, differentiation yields a wrapper around a clone of the first argument, and the text
 * forms reuse the debug and annotated formats of the base class.
 */
using App.Views;
using Charting;
using Support;

using System;
using System.Collections.Generic;
using System.Linq;

using Expression2 = App.Views.Expression2;

namespace Welnora.Mathsolver.Functions
{
    internal abstract class WrapFuncValue : MathBaseFuncValue
    {
        public WrapFuncValue() : base()
        {

        }
        public WrapFuncValue(List<Expression2> parameters) : base()
        {
            this.Arguments.AddRange(parameters);
        }

        public override double GetBaseValue()
        {
            // Both GetBaseValue and Evaluate return NaN whatever the inputs are.
            return Double.NaN;
        }

        public override double Evaluate(Dictionary<string, double> dict)
        {
            return Double.NaN;
        }

        public override MathExpression Differentiate(string x)
        {
            // The result ignores x and wraps a copy of the first argument; with no arguments,
            // indexing Arguments throws ArgumentOutOfRangeException.
            return new ExpressionWrapper(Arguments[0].Clone());
        }

        public override MathExpression DifferentiateChain(string x)
        {
            return this.Differentiate(x);
        }

        public override string GetLatexPrefix()
        {
            string function = this.GetName();
            if (this.Arguments.Count == 0)
            {
                return function;
            }
            function += StringTable.nza();
            function += string.Join(StringTable.GetString33(), this.Arguments.Select(x => x.ToPlainText()));
            function += StringTable.GetString222();
            return function;
        }

        public override string GetPrefix()
        {
            string function = this.GetName();
            if (this.Arguments.Count == 0)
            {
                return function;
            }
            // Arguments follow the name directly here, without the opening and closing delimiters
            // that GetLatexPrefix adds.
            function += string.Join(StringTable.GetString33(), this.Arguments.Select(x => x.ToString()));
            return function;
        }


        public override string FormatLatex(int order)
        {
            return ToDebugString(order);
        }

        public override string FormatDisplay(int order)
        {
            return ToAnnotatedString(order);
        }
    }
}
