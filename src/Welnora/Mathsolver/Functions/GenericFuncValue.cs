/*
 * Represents a call to a named function with no numeric meaning. It keeps the name and the
 * argument expressions, renders them as plain prefix text or as markup, and rebuilds itself when
 * differentiated. Both numeric methods yield NaN, and it reports itself as neither well formed nor
 * possibly constant.
 */
using App.Views;
using Charting;
using Support;
using System.Collections.Generic;
using System.Linq;

namespace Welnora.Mathsolver.Functions
{
    class GenericFuncValue : MathBaseFuncValue
    {
        /// <summary>
        /// Both constructors first set this to the StringTable default. The two-argument
        /// constructor then overwrites it with the given name.
        /// </summary>
        private string _name;

        public string GetName2()
        {
            return _name;
        }

        private void SetName(string value)
        {
            _name = value;
        }

        public GenericFuncValue()
        {
            _name = StringTable.GetString11();
        }

        public GenericFuncValue(string name, List<Expression2> ps)
        {
            _name = StringTable.GetString11();
            SetName(name);
            this.Arguments.AddRange(ps);
        }


        public override double GetBaseValue()
        {
            return double.NaN;
        }

        public override double Evaluate(Dictionary<string, double> kv)
        {
            return double.NaN;
        }

        public override bool IsWellFormed()
        {
            return false;
        }

        /// <summary>
        /// Arguments are rendered with ToPlainText and joined by the same separator GetPrefix uses.
        /// Coefficient and exponent are left out here, unlike in FormatLatex.
        /// </summary>
        public override string GetLatexPrefix()
        {
            return StringTable.GetString18() + GetName2() + StringTable.FunctionMiddle() + string.Join(StringTable.GetString33(), Arguments.Select(p => p.ToPlainText())) + StringTable.FunctionRight();
        }
        public override string GetPrefix()
        {
            return GetName2() + StringTable.VarStart() + string.Join(StringTable.GetString33(), Arguments.Select(p => p.ToString())) + StringTable.GetString174();
        }

        /// <summary>
        /// The coefficient goes in as a subscript and the exponent as a superscript, each passed
        /// through NormalizeGroups. With no arguments the method returns before FunctionMiddle, so
        /// a bare name with an exponent has no argument part at all.
        /// </summary>
        public override string FormatLatex(int ignoreFromLevel)
        {
            string s = StringTable.GetString18() + GetName2();
            if (Coefficient() != null)
            {
                s += StringTable.DownStart() + TextConverter.NormalizeGroups(Coefficient().ToPlainText()) + StringTable.GetString222();
            }
            if (Exponent() != null)
            {
                s += StringTable.SupStart() + TextConverter.NormalizeGroups(Exponent().ToPlainText()) + StringTable.GetString222();
            }
            if (Arguments.Count == 0)
            {
                return s;
            }
            s += StringTable.FunctionMiddle() + string.Join(StringTable.GetString33(), Arguments.Select(p => p.ToPlainText())) + StringTable.FunctionRight();
            return s;
        }

        /// <summary>
        /// The result is another call of the same name over the arguments SubstituteArguments
        /// returns for projName. It yields NaN too, so the derivative stays unevaluated.
        /// </summary>
        public override MathExpression Differentiate(string projName)
        {
            return new GenericFuncValue(GetName2(), SubstituteArguments(projName));
        }


        public override bool CanBeConstant()
        {
            return false;
        }

    }
}
