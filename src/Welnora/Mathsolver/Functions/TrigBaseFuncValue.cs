/*
 * Base for trigonometric functions that adds the argument list through its constructor, a check on
 * the first argument's text, and its own LaTeX formatting.
 */
using Charting;
using Support;

using System.Collections.Generic;
using System.Linq;

using Expression2 = App.Views.Expression2;

namespace Welnora.Mathsolver.Functions
{
    /// <summary>
    /// 三角函数的基础类
    /// </summary>
    internal abstract class TrigBaseFuncValue : MathBaseFuncValue
    {
        public TrigBaseFuncValue() : base()
        {

        }
        public TrigBaseFuncValue(List<Expression2> parameters) : base()
        {
            this.Arguments.AddRange(parameters);
        }

        public bool IsFirstArgumentVariable()
        {
            // False for a function with no arguments; otherwise the first argument's first
            // non-empty text must equal StringTable.nzz exactly.
            return Arguments.Count > 0 && Arguments[0].GetFirstNonEmptyText().Equals(StringTable.nzz());
        }

        public override string FormatLatex(int order)
        {
            // The name is derived here rather than through GetName, so a subclass overriding
            // GetName does not change this output, and unlike the base version no GetString18
            // prefix is added.
            var tname = this.GetType().Name.Split('.');
            string funcname = tname[tname.Length - 1].ToLower();
            funcname = funcname.Substring(0, funcname.Length - 9);
            string function = funcname;
            if (this.Coefficient() != null)
            {
                function += StringTable.ods() + TextConverter.NormalizeGroups(Coefficient().ToPlainText()) + StringTable.GetString222();
            }
            if (this.Exponent() != null)
            {
                function += StringTable.odr() + TextConverter.NormalizeGroups(Exponent().ToPlainText()) + StringTable.GetString222();
            }
            if (this.Arguments.Count == 0)
            {
                return function;
            }
            function += StringTable.qgb() + string.Join(StringTable.GetString33(), this.Arguments.Select(x => x.ToPlainText())) + StringTable.qgc();
            return function;
        }
    }
}
