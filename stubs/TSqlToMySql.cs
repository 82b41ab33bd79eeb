// Part of the stand-in for MySql.Data.EntityFramework (see MySqlEFConfiguration.cs): rewrites the
// T-SQL that EF 6.4.4's SQL Server generator prints for the program's queries into MariaDB SQL.
using System.Collections.Generic;
using System.Text;
using System.Text.RegularExpressions;

namespace MySql.Data.EntityFramework
{
    internal static class TSqlToMySql
    {
        private static readonly Regex Word = new Regex(@"\G[A-Za-z_@][A-Za-z0-9_@]*");
        private static readonly Regex Top = new Regex(@"\GTOP\s*\(\s*([^)\s]+)\s*\)\s*", RegexOptions.IgnoreCase);
        private static readonly Regex Literal = new Regex(@"\GN?'(?:[^']|'')*'");

        public static string Rewrite(string sql)
        {
            StringBuilder result = new StringBuilder();
            // Per open parenthesis (index 0 = the whole text), the LIMIT owed by a TOP at that level.
            List<string> limits = new List<string> { null };
            string previousWord = null;
            bool insert = false;
            int i = 0;
            while (i < sql.Length)
            {
                char c = sql[i];
                Match m;
                if ((m = Literal.Match(sql, i)).Success)
                {
                    result.Append(m.Value.Replace("\\", "\\\\"));
                    i += m.Length;
                    previousWord = null;
                }
                else if (c == '[')
                {
                    int end = sql.IndexOf(']', i);
                    string name = sql.Substring(i + 1, end - i - 1);
                    i = end + 1;
                    if (name == "dbo" && i < sql.Length && sql[i] == '.')
                    {
                        i++;
                        continue;
                    }
                    if (previousWord == "INSERT")
                    {
                        result.Append("INTO ");
                    }
                    else if (previousWord == "DELETE")
                    {
                        result.Append("FROM ");
                    }
                    result.Append('`').Append(name).Append('`');
                    previousWord = null;
                }
                else if (c == '(')
                {
                    limits.Add(null);
                    result.Append(c);
                    i++;
                }
                else if (c == ')')
                {
                    AppendLimit(result, limits);
                    result.Append(c);
                    i++;
                }
                else if ((m = Word.Match(sql, i)).Success)
                {
                    string word = m.Value.ToUpperInvariant();
                    Match top = word == "TOP" ? Top.Match(sql, i) : null;
                    if (top != null && top.Success)
                    {
                        limits[limits.Count - 1] = top.Groups[1].Value;
                        i += top.Length;
                        continue;
                    }
                    if (word == "SELECT" && insert && limits.Count == 1)
                    {
                        // The identity read that follows an INSERT is a statement of its own.
                        result.Append("; ");
                        insert = false;
                    }
                    insert |= word == "INSERT";
                    result.Append(Translate(word, m.Value));
                    previousWord = word;
                    i += m.Length;
                }
                else
                {
                    result.Append(c);
                    i++;
                    if (!char.IsWhiteSpace(c))
                    {
                        previousWord = null;
                    }
                }
            }
            AppendLimit(result, limits);
            return CastBit.Replace(result.ToString(), "$1").Replace("AS int)", "AS SIGNED)");
        }

        private static readonly Regex CastBit = new Regex(@"cast\(([01]) as bit\)", RegexOptions.IgnoreCase);

        private static string Translate(string word, string original)
        {
            switch (word)
            {
                case "@@ROWCOUNT": return "ROW_COUNT()";
                case "SCOPE_IDENTITY": return "LAST_INSERT_ID";
                case "LEN": return "CHAR_LENGTH";
                case "MYSQLCONCAT": return "CONCAT";
                default: return original;
            }
        }

        private static void AppendLimit(StringBuilder result, List<string> limits)
        {
            string limit = limits[limits.Count - 1];
            if (limit != null)
            {
                result.Append(" LIMIT ").Append(limit);
            }
            limits.RemoveAt(limits.Count - 1);
            if (limits.Count == 0)
            {
                limits.Add(null);
            }
        }
    }
}
