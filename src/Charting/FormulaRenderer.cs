/*
 * Collects rows from one displayable source, each a two-entry dictionary holding a format key and
 * a rendered text. AppendEntry renders the source as plain text passed through TextConverter when
 * IsLatex is set, and through its ToString otherwise. It wraps that text in the prefix and suffix
 * and adds it only when the depth passes the MaxDepth filter and the text differs from the last
 * row. MathExpression.Write and WriteLatex call AppendEntry repeatedly while they walk an
 * expression, so the rows record the source as it changes.
 */
using System.Collections.Generic;

namespace Charting
{
    internal class FormulaRenderer
    {
        public const string LatexFormat = "latex";

        public const string StringFormat = "string";

        public const string TagFormat = "tag";

        public const string ContentFormat = "content";

        private IDisplayable source;

        private bool isLatex;

        private List<Dictionary<string, string>> rows = new List<Dictionary<string, string>>();

        private string prefix = Support.StringTable.GetString11();

        private string suffix = Support.StringTable.GetString11();

        /// <summary>
        /// The default of -1, combined with the check in AppendEntry, lets only negative depths add
        /// rows until a limit of zero or more is set.
        /// </summary>
        private int maxDepth = -1;

        public bool IsLatex()
        {
            return isLatex;
        }

        public void IsLatex(bool value)
        {
            isLatex = value;
        }

        public List<Dictionary<string, string>> Rows()
        {
            return rows;
        }

        private void Rows(List<Dictionary<string, string>> value)
        {
            rows = value;
        }

        public string Prefix()
        {
            return prefix;
        }

        public void Prefix(string value)
        {
            prefix = value;
        }

        public string Suffix()
        {
            return suffix;
        }

        public void Suffix(string value)
        {
            suffix = value;
        }

        public int MaxDepth()
        {
            return maxDepth;
        }

        public void MaxDepth(int value)
        {
            maxDepth = value;
        }

        public FormulaRenderer()
        {
        }

        public FormulaRenderer(IDisplayable source)
        {
            this.source = source;
        }

        public FormulaRenderer(IDisplayable source, bool latex)
        {
            this.source = source;
            IsLatex(latex);
        }

        public void AppendEntry(int depth)
        {
            // A negative depth always passes; otherwise depth must not exceed MaxDepth. With
            // MaxDepth 2, depths 0 to 2 add rows and depth 3 does not. Without a source nothing is
            // added.
            if ((depth < 0 || depth <= MaxDepth()) && source != null)
            {
                string key = (IsLatex() ? Support.StringTable.GetString897() : Support.StringTable.GetString896());
                string text = (IsLatex() ? TextConverter.ReplaceMarkedSymbols(source.ToPlainText()) : source.ToString());
                text = Prefix() + text + Suffix();
                if (!IsDuplicate(text))
                {
                    Dictionary<string, string> dictionary = new Dictionary<string, string>();
                    dictionary[Support.StringTable.GetString898()] = key;
                    dictionary[Support.StringTable.GetString899()] = text;
                    Rows().Add(dictionary);
                }
            }
        }

        private bool IsDuplicate(string text)
        {
            if (Rows().Count == 0)
            {
                return false;
            }
            // Only the most recent row is compared, so an earlier text that is not adjacent is
            // still added: rows A, B and then A keep all three.
            return Rows()[Rows().Count - 1][Support.StringTable.GetString899()].Equals(text);
        }

        public static FormulaRenderer Create()
        {
            return new FormulaRenderer();
        }
    }
}
