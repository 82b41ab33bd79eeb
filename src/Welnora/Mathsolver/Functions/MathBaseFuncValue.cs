/*
 * Base for named math functions that hold a list of argument expressions. The function name comes
 * from the runtime type name, and Create builds a subclass by reflection from a name, so both rely
 * on the type naming pattern. Formatting methods build LaTeX, prefix, debug and annotated text
 * from the name, an optional coefficient and exponent, and the arguments. Validation, variable
 * collection, equality and tree expansion all walk Arguments in order.
 */
using Charting;
using Support;

using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

using Expression2 = App.Views.Expression2;

namespace Welnora.Mathsolver.Functions
{
    /// <summary>
    /// 数学函数的基础类
    /// </summary>
    internal abstract class MathBaseFuncValue : MathExpression
    {
        /// <summary>
        /// The setter is private, so subclasses change the arguments only through the list itself,
        /// for example with AddRange in their constructors.
        /// </summary>
        public List<Expression2> Arguments { get; private set; } = new List<Expression2>();

        protected MathBaseFuncValue()
        {
        }

        /// <summary>
        /// 命令名称
        /// </summary>
        public virtual string GetName()
        {
            string funcname = this.GetType().Name.ToLower();
            // Drops the last nine characters of the lowercased type name, which is the length of
            // FuncValue, so WrapFuncValue yields wrap; a type name shorter than nine characters
            // makes Substring throw.
            funcname = funcname.Substring(0, funcname.Length - 9);
            return funcname;
        }

        public override string GetLatexPrefix()
        {
            string name = this.GetName();
            if (this.Arguments.Count == 0)
            {
                return name;
            }
            return name + StringTable.qgb() + string.Join(StringTable.GetString33(), this.Arguments.Select(x => x.ToPlainText())) + StringTable.qgc();
        }

        public override string GetPrefix()
        {
            string name = this.GetName();
            if (this.Arguments.Count == 0)
            {
                return name;
            }
            return name + StringTable.nwc() + string.Join(StringTable.GetString33(), this.Arguments.Select(x => x.ToString())) + StringTable.GetString174();
        }

        public override string FormatLatex(int order)
        {
            string function = StringTable.GetString18() + this.GetName();
            // The coefficient group comes before the exponent group, and each is added only when
            // present.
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

        public override MathExpression CreateInstance()
        {
            // The arguments are cloned one by one so the new instance does not share argument
            // objects with this one.
            var newdto = new List<Expression2>();
            foreach (var item in Arguments)
            {
                newdto.Add(item.Clone());
            }
            // This needs a constructor taking one List<Expression2>; Activator.CreateInstance
            // throws MissingMethodException when the runtime type has none.
            var f = Activator.CreateInstance(this.GetType(), new object[] { newdto }) as MathBaseFuncValue;
            if (f != null)
            {
                return f;
            }
            return null;
        }

        public static MathBaseFuncValue Create(string functionname, List<Expression2> parameters)
        {
            // The type name is built from this namespace, the function name and a suffix, and
            // looked up without regard to case and without throwing, so a missing name returns
            // null.
            string fullname = typeof(MathBaseFuncValue).Namespace + StringTable.GetString55() + functionname + StringTable.qgd();
            var type = Assembly.GetExecutingAssembly().GetType(fullname, false, true);
            if (type != null)
            {
                // A type that exists but does not derive from MathBaseFuncValue also returns null.
                if (typeof(MathBaseFuncValue).IsAssignableFrom(type))
                {
                    var mif = Activator.CreateInstance(type, new object[] { parameters }) as MathBaseFuncValue;
                    if (mif != null)
                    {
                        return mif;
                    }
                    return null;
                }
            }
            return null;
        }

        public override List<string> GetOwnVariables()
        {
            List<string> result = new List<string>();
            foreach (var item in this.Arguments)
            {
                result.AddRange(item.GetVariableNames());
            }
            // Variable names from all arguments are merged, duplicates removed and the list
            // sorted, so f(y, x, y) gives [x, y].
            return result.Distinct().OrderBy(x => x).ToList();
        }

        public override bool IsWellFormed()
        {
            // A function with no arguments is never well formed and never reducible to a constant
            // in CanBeConstant.
            if (this.Arguments.Count == 0)
            {
                return false;
            }
            foreach (var item in Arguments)
            {
                if (!item.AllTermsSimple())
                {
                    return false;
                }
            }
            return true;
        }

        public MathExpression BindParameters(Dictionary<string, object> dict)
        {
            var c = Arguments.Count;
            for (int i = 0; i < c; i++)
            {
                // Evaluate is called on each argument and its result discarded, and the same
                // instance is returned.
                Arguments[i].Evaluate(dict);
            }
            return this;
        }

        public override bool IsSameKind(object obj)
        {
            // Exact runtime type equality is required, so two different subclasses never match
            // even with equal arguments.
            if (obj == null || obj.GetType() != this.GetType())
            {
                return false;
            }
            var v = (MathBaseFuncValue)obj;
            if (this.Arguments.Count != v.Arguments.Count)
            {
                return false;
            }
            var c = this.Arguments.Count;
            for (int i = 0; i < c; i++)
            {
                // Arguments are compared by position, so f(a, b) and f(b, a) differ.
                if (!this.Arguments[i].Equals(v.Arguments[i]))
                {
                    return false;
                }
            }
            return true;
        }

        public override void WriteDisplayPart(int offset, FormulaRenderer treenode)
        {
            var c = this.Arguments.Count;
            for (int i = 0; i < c; i++)
            {
                // Each argument is expanded into the renderer in order at the same offset;
                // AcceptChildren does the same with ExpandTerms.
                this.Arguments[i].ExpandRecursive(offset, treenode);
            }
        }

        public virtual void AcceptChildren(int offset, FormulaRenderer treenode)
        {
            var c = this.Arguments.Count;
            for (int i = 0; i < c; i++)
            {
                this.Arguments[i].ExpandTerms(offset, treenode);
            }
        }

        public override int GetOrder()
        {
            return 3;
        }

        public List<Expression2> SubstituteArguments(string vname)
        {
            List<Expression2> gulist = new List<Expression2>();
            foreach (var item in Arguments)
            {
                // The result is a new list and Arguments is left unchanged.
                gulist.Add(item.GetPartOf(vname));
            }
            return gulist;
        }

        protected string ToDebugString(int optype)
        {
            string function = StringTable.GetString18() + this.GetName();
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
            // Unlike FormatLatex, the argument group here uses the nza and GetString222 delimiters
            // instead of qgb and qgc.
            function += StringTable.nza() + string.Join(StringTable.GetString33(), this.Arguments.Select(x => x.ToPlainText())) + StringTable.GetString222();
            return function;
        }

        protected string ToAnnotatedString(int optype)
        {
            var funcname = this.GetName();
            string expression = funcname;
            // The exponent is appended before the coefficient here, the reverse of FormatLatex.
            if (Exponent() != null)
            {
                expression += StringTable.GetString175() + Exponent().ToString() + StringTable.GetString174();
            }
            if (Coefficient() != null)
            {
                expression += StringTable.GetString176() + Coefficient().ToString() + StringTable.GetString174();
            }
            if (this.Arguments.Count > 0)
            {
                expression += StringTable.nwc() + string.Join(StringTable.GetString33(), this.Arguments.Select(x => x.ToString())) + StringTable.GetString174();
            }
            // A reciprocal always gets the GetString17 prefix; otherwise the GetString186 prefix
            // is added only when optype is positive.
            if (!IsReciprocal())
            {
                if (optype > 0)
                {
                    expression = StringTable.GetString186() + expression;
                }
            }
            else
            {
                expression = StringTable.GetString17() + expression;
            }
            return expression;
        }

        /// <summary>
        /// 验证项目是否有效
        /// </summary>
        /// <returns></returns>
        public override bool CanBeConstant()
        {
            if (this.Arguments.Count == 0)
            {
                return false;
            }
            foreach (var item in Arguments)
            {
                // Every argument must be fully reduced; a single unreduced argument makes the
                // whole function non-constant.
                if (!item.AllTermsReduced())
                {
                    return false;
                }
            }
            return true;
        }
    }
}
