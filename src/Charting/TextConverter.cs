using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Support;

namespace Charting
{
    class TextConverter
    {
        // Define commonly used constant texts here:
        public const string DegreeSymbol = "°";  // Degree symbol
        public const string FactorialSymbol = "!";

        public static bool IsFractionForm(string text) { return GroupedCommandPattern.IsMatch(text); }
        public static bool IsRootForm(string text) { return RootPattern.IsMatch(text); }
        public static bool IsLogForm(string text) { return PercentPattern.IsMatch(text); }
        public static bool IsTrigForm(string text) { return ExponentPattern.IsMatch(text); }
        public static bool IsPowerForm(string text) { return FactorPattern.IsMatch(text); }
        public static bool IsAbsForm(string text) { return TokenPattern.IsMatch(text); }

        public static string ConsumeLeadingText(string text, Svg.Elements.NamedConstant target)
        {
            Match match = LeadingTextPattern.Match(text);
            target.Name = match.Groups[1].Value;
            return match.Groups[2].Value;
        }

        public static string ConsumeLeadingNumber(string text, App.Views.NumberConstant target)
        {
            Match match = NumberPattern.Match(text);
            target.Value = System.Convert.ToDouble(match.Groups[1].Value);
            return match.Groups[2].Value;
        }

        public static string ConsumeLeadingPlainText(string text, App.Views.VariableTerm target)
        {
            Match match = TextBracketPattern.Match(text);
            target.Name = match.Groups[1].Value;
            return match.Groups[2].Value;
        }

        public static string ConsumeLeadingOperand(string text, App.Views.ExpressionWrapper target)
        {
            string[] parts = SplitFirstGroup(text);
            target.Inner = new App.Views.Expression2(NormalizeGroups(parts[0]));
            return parts[1];
        }

        public static string ConsumeLeadingToken(string text, App.Views.Term target)
        {
            Match match = TokenPattern.Match(text);
            if (!match.Success)
            {
                target.SetSign(StringTable.GetString185());
                return text;
            }

            target.SetSign(match.Groups[1].Value);
            return match.Groups[2].Value.ToString();
        }

        public static string ConsumeLeadingFlag(string text, MathExpression target)
        {
            Match match = FlagPattern.Match(text);
            if (!match.Success)
            {
                target.IsReciprocal(false);
                return text;
            }

            if (match.Groups[1].Value.Equals(StringTable.GetString186()))
                target.IsReciprocal(false);
            else
                target.IsReciprocal(true);

            return match.Groups[2].Value.ToString();
        }

        /// <summary>
        /// Removes the given enclosing delimiters as long as they wrap the entire text.
        /// </summary>
        /// <param name="text">The text to unwrap</param>
        /// <param name="open">The opening delimiter</param>
        /// <param name="close">The closing delimiter</param>
        /// <returns>The unwrapped text</returns>
        public static string UnwrapDelimiters(string text, string open, string close)
        {
            // Text of two characters or fewer is never unwrapped, so "()" stays as it is and the
            // recursion always ends on a string that shrinks by two each pass.
            if (text.Length <= 2 || !text.StartsWith(open) || !text.EndsWith(close)) return text;
            int length = text.Length;
            int depth = 0;
            bool wrapsWhole = true;
            // Check if the enclosing delimiters can be removed, such as in case of (a+b)+(c+d) => they cannot.
            for (int index = 0; index < length; index++)
            {
                // Open and close are compared as single characters, so only one-character
                // delimiters are counted correctly.
                if (text[index].ToString().Equals(open)) depth++;
                else if (text[index].ToString().Equals(close)) depth--;
                // Depth returning to zero before the last character means the first opener closes
                // early, as in "(a+b)+(c+d)", so the outer pair does not wrap the whole text and
                // must stay.
                if (depth == 0 && index < length - 1)
                {
                    wrapsWhole = false;
                    break;
                }
            }
            // Unwraps one pair and recurses, so "((a))" becomes "a"; each call only strips a pair
            // that has been proven to enclose everything.
            if (wrapsWhole) text = UnwrapDelimiters(text.Substring(1, text.Length - 2), open, close);
            return text;
        }

        /// <summary>
        /// Repeatedly removes every pair of group delimiters that encloses the entire text.
        /// </summary>
        /// <param name="text">The expression to process</param>
        /// <returns>the processed expression</returns>
        public static string NormalizeGroups(string text)
        {
            int count = GroupDelimiters.Count;
            bool changed = true;
            // Loops until a full pass over all delimiter kinds removes nothing, so mixed nesting
            // of different kinds is peeled whatever their order.
            while (changed)
            {
                string before = text;
                for (int index = 0; index < count; index++)
                {
                    string[] pair = GroupDelimiters[index];
                    if (text.StartsWith(pair[0])) text = UnwrapDelimiters(text, pair[0], pair[1]);
                }
                // Change is detected by length alone, which works because unwrapping only ever
                // removes characters.
                changed = !(before.Length == text.Length);
            }
            return text;
        }

        public static string[] SplitGroup(string text, string open, string close)
        {
            // Text not starting with the opener gives an empty group and the whole text as the
            // rest.
            if (!text.StartsWith(open)) return new string[] { StringTable.GetString11(), text };
            if (text.Equals(open + close)) return new string[] { StringTable.GetString11(), StringTable.GetString11() };
            System.Text.StringBuilder builder = new System.Text.StringBuilder();
            int length = text.Length;
            // Depth starts at one because the opener at index zero is appended before the loop and
            // skipped by it.
            int depth = 1;
            builder.Append(open);
            for (int index = 1; index < length; index++)
            {
                string character = text[index].ToString();
                if (character.Equals(open)) depth++;
                else if (character.Equals(close)) depth--;
                builder.Append(character);
                if (depth == 0) break;
            }
            // An unclosed opener returns everything after it as the group, without the opener, and
            // an empty rest.
            if (depth > 0) return new string[] { builder.ToString().Substring(1), StringTable.GetString11() };
            string group = builder.ToString();
            string rest = StringTable.GetString11();
            // The rest stays empty when the group used up the whole text.
            if (group.Length < text.Length) rest = text.Substring(group.Length);
            return new string[] { group, rest };
        }

        /// <summary>
        /// This function extracts the first part of the beginning of a string, provided the
        /// beginning of the string starts with one of the group delimiter pairs.
        /// </summary>
        /// <param name="text">The text to split</param>
        /// <returns>
        /// 2 strings containing the beginning of the text and the remaining of the string.
        /// If the text does not start with a group delimiter, then the entire text is returned
        /// as the first part and the remaining text is empty.
        /// </returns>
        public static string[] SplitFirstGroup(string text)
        {
            int count = GroupDelimiters.Count;
            for (int index = 0; index < count; index++)
            {
                string[] pair = GroupDelimiters[index];
                // Only the first delimiter kind that the text starts with is used; the order of
                // GroupDelimiters decides.
                if (text.StartsWith(pair[0])) return SplitGroup(text, pair[0], pair[1]);
            }
            // With no leading delimiter the whole text is one part, which is unlike SplitGroup,
            // where it is the rest.
            return new string[] { text, StringTable.GetString11() };
        }

        /// <summary>
        /// This function extracts the first character or the first enclosed group of the text,
        /// and returns it together with the remaining text.
        /// </summary>
        /// <param name="text">The text to split</param>
        /// <returns>The first part and the remaining text</returns>
        public static string[] SplitFirstTerm(string text)
        {
            if (text.Length == 0) return new string[] { StringTable.GetString11(), StringTable.GetString11() };
            if (text.Length == 1) return new string[] { text, StringTable.GetString11() };
            if (GroupedTermPattern.IsMatch(text)) return SplitFirstGroup(text);
            // A fraction-form command gives its second and third regex groups as the term and the
            // rest, not the leading character.
            if (text.StartsWith(StringTable.GetString18()) && IsFractionForm(text))
            {
                Match match = GroupedCommandPattern.Match(text);
                return new string[] { match.Groups[2].Value, match.Groups[3].Value };
            }
            // Otherwise the term is just the first character, so a multi-digit number is split
            // after its first digit.
            return new string[] { text[0].ToString(), text.Substring(1) };
        }

        /// <summary>
        /// This function replaces every symbol of the replacement table with its counterpart.
        /// </summary>
        /// <param name="text">The text to process</param>
        /// <returns>The text with the symbols replaced.</returns>
        public static string ApplyReplacements(string text)
        {
            // Replacements run in dictionary order over the already replaced text, so a later key
            // can match the output of an earlier one; key order matters.
            foreach (string key in SymbolReplacements.Keys)
                text = text.Replace(key, SymbolReplacements[key]);
            return text;
        }

        /// <summary>
        /// This function tidies the input equation and formats it.
        /// </summary>
        /// <param name="text">The expression to be normalized</param>
        /// <returns>equation formatted.</returns>
        public static string Normalize(string text)
        {
            // The steps run in a fixed order: symbols are removed and repeats collapsed before the
            // regex and table replacements, and groups are marked before nested groups are
            // expanded and split commands merged.
            text = text.Replace(StringTable.GetString27(), StringTable.GetString11());

            text = text.Replace(StringTable.GetString770(), StringTable.GetString771());

            text = RemoveSymbols(text);

            text = RepeatedSymbolPattern.Replace(text, StringTable.GetString186());

            // These patterns map several input forms onto the two marker strings that Expression2
            // also treats as operator symbols.
            foreach (Regex pattern in RegexReplacements.Keys)
                text = pattern.Replace(text, RegexReplacements[pattern]);

            // Replace math symbols with their counterparts
            text = ApplyReplacements(text);

            text = MarkGroups(text);

            text = ExpandNestedGroups(text);

            text = MergeSplitCommands(text);
            return text;
        }

        private static string RemoveSymbols(string text)
        {
            foreach (string symbol in RemovedSymbols) text = text.Replace(symbol, StringTable.GetString11());
            return text;
        }

        private static string MarkGroups(string text) { return GroupMarkerPattern.Replace(text, delegate (Match match) { return StringTable.GetString2302() + match.Groups[1].Value + StringTable.GetString174(); }); }

        /// <summary>
        /// Returns the table of math symbols and their replacements, built once and cached.
        /// </summary>
        /// <returns>The table of math symbols</returns>
        public static Dictionary<string, string> SubstitutionTable()
        {
            // The cache is filled on the first call and never rebuilt, so later changes to
            // SymbolReplacements are not seen here.
            if (substitutionCache.Count > 0) return substitutionCache;
            Dictionary<string, string> table = new Dictionary<string, string>();
            foreach (string key in SymbolReplacements.Keys) table[key] = SymbolReplacements[key];
            substitutionCache = table;
            return table;
        }
        /// <summary>
        /// Retrieves the replacement of a math symbol
        /// </summary>
        /// <param name="symbol">The symbol to look up</param>
        /// <param name="suffix">The string appended to a found replacement. Default value is a space.</param>
        /// <returns>The replacement followed by the suffix, or the symbol itself if it is not in the table</returns>
        public static string LookupSubstitution(string symbol, string suffix = " ")
        {
            SubstitutionTable();
            // Only a found replacement gets the suffix; an unknown symbol comes back unchanged
            // with no suffix.
            if (substitutionCache.ContainsKey(symbol)) return substitutionCache[symbol] + suffix;
            return symbol;
        }

        public static string MergeSplitCommands(string text)
        {
            if (text.Length == 0) return text;
            // Handles one match per call and recurses on the text after it, so every match is
            // processed left to right.
            Match match = CollapsedSpacePattern.Match(text);
            if (!match.Success) return text;
            string command = match.Value;
            int start = match.Groups[0].Index;
            string prefix = StringTable.GetString11();
            if (start > 0) { prefix += text.Substring(0, start); }
            // Makes sure every merged command starts with the command prefix string, whether the
            // match had it or not.
            if (!command.StartsWith(StringTable.GetString18())) { command = StringTable.GetString18() + command; }
            text = text.Substring((start + match.Length));
            // Strips matching opener and closer pairs that tightly surround the command, one
            // character from each side per step.
            while ((prefix.Length > 0) && (prefix.EndsWith(StringTable.GetString772()) & (text.Length > 0) && text.StartsWith(StringTable.GetString222())))
            {
                text = text.Substring(1);
                prefix = prefix.Substring(0, prefix.Length - 1);
            }
            prefix += command;
            prefix += MergeSplitCommands(text);
            return prefix;
        }



        public static string SplitOffTerm(string text)
        {
            if (text.Length == 0) return text;
            string[] first = SplitFirstTerm(text);
            string[] second = SplitFirstTerm(first[1]);
            // Joins the first two terms with a separator string and keeps everything after them
            // unchanged.
            return (first[0] + StringTable.GetString17() + second[0] + second[1]);
        }


        public static string ExpandNestedGroups(string text)
        {
            if (text.Length == 0) return text;
            int index = text.IndexOf(StringTable.GetString773());
            if (index == -1) return text;
            // Skips a marker of fixed width five after the found index, then splits off the next
            // two terms and repeats on the rest, so every marker occurrence is expanded.
            return text.Substring(0, index) + ExpandNestedGroups(SplitOffTerm(text.Substring(index + 5)));
        }

        /// <summary>
        /// Breaks the text down into pieces of strings using the given delimiter(default comma)
        /// This function is better than the string.split(string) as it does not break content in braces. Example: {1,2,3,4,5} is not split.
        /// </summary>
        /// <param name="text">The text to split</param>
        /// <param name="delimiter">The delimiter for breaking text. Default is comma ","</param>
        /// <returns>The strings, split by the delimiter. Example: a,{b,c},d => a | {b,c} | d</returns>
        public static List<string> SplitOutsideGroups(string text, string delimiter = ",")
        {
            List<string> parts = new List<string>();
            int depth = 0;
            string current = StringTable.GetString11();
            for (int index = 0; index < text.Length; index++)
            {
                string character = text[index].ToString();
                // A delimiter at depth zero ends the current part only if that part is not empty,
                // so leading or doubled delimiters are dropped instead of giving empty parts.
                if (character == delimiter && depth == 0 && current.Length > 0)
                {
                    parts.Add(current);
                    current = StringTable.GetString11();
                }
                else
                {
                    if (OpenDelimiters.Contains(character)) depth += 1;
                    else if (CloseDelimiters.Contains(character)) depth -= 1;
                    current += character;
                }
            }
            // Closers with no opener make the depth negative, and the split then stops at
            // top-level delimiters.
            if (current.Length > 0) parts.Add(current);
            return parts;
        }

        /// <summary>
        /// Replaces the begin and end delimiters with their markers.
        /// </summary>
        /// <param name="text">The text to process</param>
        /// <returns>Replaced text</returns>
        public static string ReplaceDelimiterPairs(string text)
        {
            // Replace all begin and end delimiters with correct Markers
            text = text.Replace(StringTable.GetString696(), StringTable.GetString774()).Replace(StringTable.GetString174(), StringTable.GetString775());
            text = text.Replace(StringTable.GetString165(), StringTable.GetString776()).Replace(StringTable.GetString166(), StringTable.GetString777());
            return text;
        }

        /// <summary>
        /// Replaces the delimiters with their markers and restores the math symbols of the replacement table.
        /// </summary>
        /// <param name="text">The text to process</param>
        /// <returns>The processed text</returns>
        public static string ReplaceMarkedSymbols(string text)
        {
            // Replace all begin and end delimiters with correct Markers
            string result = ReplaceDelimiterPairs(text);
            // Replace all correct delimiters with readable Markers
            result = result.Replace(StringTable.GetString778(), StringTable.GetString779());
            result = result.Replace(StringTable.GetString780(), StringTable.GetString781());
            // Restore all math symbols
            SubstitutionTable();
            // Every restored symbol gets a trailing string appended, unlike LookupSubstitution,
            // which gives the caller a choice.
            foreach (string key in substitutionCache.Keys) result = result.Replace(key, substitutionCache[key] + StringTable.GetString27());
            return result;
        }


        /// <summary>
        /// Builds the text of a matrix from a row count, a column count and the cell expressions.
        /// </summary>
        /// <param name="items">Row count, column count, then the cells</param>
        /// <param name="environment">The name of the matrix environment</param>
        /// <returns>The matrix text</returns>
        public static string FormatMatrix(List<App.Views.Expression2> items, string environment = "bmatrix")
        {
            // The first two items hold the row and column counts; the cells start at index two.
            int lastRow = items[0].ToInteger() - 1;
            int lastColumn = items[1].ToInteger() - 1;
            string result = StringTable.GetString782() + environment + StringTable.GetString222();
            int cellCount = items.Count - 2;
            for (int row = 0; row <= lastRow; row++)
            {
                for (int column = 0; column <= lastColumn; column++)
                {
                    // The cell index wraps modulo the cell count, so too few cells are reused in
                    // turn. For example, 2x2 with 3 cells uses cells 0,1,2,0. With no cells this
                    // divides by zero.
                    result += items[2 + ((row * (lastColumn + 1) + column) % cellCount)].ToPlainText();
                    if (column < lastColumn) result += StringTable.GetString783();
                    else result += StringTable.GetString784();
                }
            }
            result = result + StringTable.GetString785() + environment + StringTable.GetString222();
            return result;
        }

        /// <summary>
        /// This function formats numbers for display.
        /// Numbers below 1 get up to the given number of decimals, large numbers use their own format,
        /// and other numbers keep about the given number of significant digits.
        /// </summary>
        /// <param name="value">The number to format</param>
        /// <param name="digits">The number of digits for rounding numbers</param>
        /// <returns>The formatted number</returns>
        public static string FormatNumber(double value, int digits = 5)
        {
            if (double.IsNaN(value)) return StringTable.GetString38();
            if (double.IsPositiveInfinity(value)) return StringTable.GetString39();
            if (double.IsNegativeInfinity(value)) return StringTable.GetString40();
            // Values under 1 in size are padded to the given digits and then trimmed, so 0.25 with
            // 5 digits gives "0.25".
            if (Math.Abs(value) < 1) return value.ToString(StringTable.GetString41() + new string('0', digits)).TrimEnd('0').TrimEnd('.');
            if (Math.Abs(value) > 1000000) return value.ToString(StringTable.GetString42());
            // Count of integer digits, for example 123.456 gives floor(2.09)+1 = 3, so 5 digits
            // leaves 2 decimals.
            int integerDigits = (int)Math.Floor(Math.Log10(Math.Abs(value))) + 1;
            // Never negative, so numbers with more integer digits than requested keep all of them
            // and show no decimals.
            int decimals = Math.Max(0, (digits - integerDigits));
            return value.ToString(StringTable.GetString41() + new string('#', decimals));
        }



        /// <summary>
        /// This function replaces variants of symbols with their standard form.
        /// </summary>
        /// <param name="text">The text to process</param>
        /// <returns>The processed text</returns>
        public static string ReplaceSymbolVariants(string text)
        {
            if (string.IsNullOrEmpty(text)) return text;
            Dictionary<string, string> replacements = new Dictionary<string, string>();
            replacements[StringTable.GetString786()] = StringTable.GetString787();
            replacements[StringTable.GetString788()] = StringTable.GetString787();
            replacements[StringTable.GetString789()] = StringTable.GetString790();
            replacements[StringTable.GetString791()] = StringTable.GetString790();
            replacements[StringTable.GetString792()] = StringTable.GetString793();
            replacements[StringTable.GetString794()] = StringTable.GetString795();
            replacements[StringTable.GetString796()] = StringTable.GetString11();
            // The keys are replaced in insertion order; the last entry removes its symbol
            // entirely.
            foreach (string key in replacements.Keys)
            {
                string replacement = replacements[key];
                text = text.Replace(key, replacement);
            }
            return text;
        }



        /// <summary>
        /// This function replaces root forms when the text matches the expression flag pattern.
        /// </summary>
        /// <param name="text">The text to process</param>
        /// <returns>The processed text</returns>
        public static string ReplaceSpecialRoots(string text)
        {
            // The check runs on text with spaces removed, but the replacement is applied to the
            // original text.
            string plain = text.Replace(StringTable.GetString27(), StringTable.GetString11());
            if (ExpressionFlagPattern.Match(plain).Success)
                text = RootFormPattern.Replace(text, StringTable.GetString797());
            return text;
        }

        /// <summary>
        /// This function replaces every match of the whitespace pattern
        /// </summary>
        /// <param name="text">The text to process</param>
        /// <returns>Formatted string</returns>
        public static string StripRedundantWhitespace(string text)
        {
            return WhitespacePattern.Replace(text, StringTable.GetString798());
        }

        public static Regex NumberPattern = new Regex(StringTable.GetString799());
        public static Regex GroupedTermPattern = new Regex(StringTable.GetString800());
        public static Regex TextBracketPattern = new Regex(StringTable.GetString801(), RegexOptions.IgnoreCase);
        public static Regex PercentPattern = new Regex(StringTable.GetString802());
        public static Regex FactorPattern = new Regex(StringTable.GetString803());
        public static Regex ExponentPattern = new Regex(StringTable.GetString804(), RegexOptions.IgnoreCase);
        public static Regex LeadingTextPattern = new Regex(StringTable.GetString805(), RegexOptions.IgnoreCase);
        public static Regex RootPattern = new Regex(StringTable.GetString806(), RegexOptions.IgnoreCase);
        public static Regex GroupedCommandPattern = new Regex(StringTable.GetString807(), RegexOptions.IgnoreCase);
        /// <summary>
        /// Built from the same pattern string as GroupedCommandPattern but held as a separate Regex
        /// instance.
        /// </summary>
        public static Regex BackupGroupedCommandPattern = new Regex(StringTable.GetString807(), RegexOptions.IgnoreCase);
        public static Regex SpacedCommandPattern = new Regex(StringTable.GetString808(), RegexOptions.IgnoreCase);
        public static Regex TokenPattern = new Regex(StringTable.GetString809());
        public static Regex FlagPattern = new Regex(StringTable.GetString810());
        public static Regex CollapsedSpacePattern = new Regex(StringTable.GetString811(), RegexOptions.IgnoreCase);
        public static Regex GroupMarkerPattern = new Regex(StringTable.GetString812());
        public static Regex RepeatedSymbolPattern = new Regex(StringTable.GetString813());
        public static Regex RootFormPattern = new Regex(StringTable.GetString814());
        public static Regex ExpressionFlagPattern = new Regex(StringTable.GetString815(), RegexOptions.IgnoreCase);
        public static Regex WhitespacePattern = new Regex(StringTable.GetString816());
        public static Regex ComplexPattern = new Regex(StringTable.GetString817(), RegexOptions.IgnoreCase);

        public static Dictionary<string, string> SymbolReplacements = new Dictionary<string, string>() {
            {StringTable.GetString818(), StringTable.GetString819()},
            {StringTable.GetString820(), StringTable.GetString821()},
            {StringTable.GetString822(), StringTable.GetString823()},
            {StringTable.GetString824(), StringTable.GetString825()},
            {StringTable.GetString826(), StringTable.GetString827()},
            {StringTable.GetString828(), StringTable.GetString829()},
            {StringTable.GetString830(), StringTable.GetString831()},
            {StringTable.GetString832(), StringTable.GetString834()},
            {StringTable.GetString835(), StringTable.GetString836()},
            {StringTable.GetString837(), StringTable.GetString838()},
            {StringTable.GetString839(), StringTable.GetString840()},
            {StringTable.GetString841(), StringTable.GetString842()},
            {StringTable.GetString843(), StringTable.GetString844()},
            {StringTable.GetString845(), StringTable.GetString846()},
            {StringTable.GetString847(), StringTable.GetString848()},
            {StringTable.GetString849(), StringTable.GetString850()},
            {StringTable.GetString851(), StringTable.GetString852()},
            {StringTable.GetString853(), StringTable.GetString854()},
            {StringTable.GetString855(), StringTable.GetString856()},
            {StringTable.GetString857(), StringTable.GetString858()},
            {StringTable.GetString859(), StringTable.GetString860()},
            {StringTable.GetString861(), StringTable.GetString862()},
            {StringTable.GetString863(), StringTable.GetString864()},
            {StringTable.GetString865(), StringTable.GetString866()},
            {StringTable.GetString867(), StringTable.GetString186()},
            {StringTable.GetString868(), StringTable.GetString17()},
            {StringTable.GetString869(), StringTable.GetString870()},
            {StringTable.GetString871(), StringTable.GetString872()},
            {StringTable.GetString873(), StringTable.GetString874()},
            {StringTable.GetString875(), StringTable.GetString771()},
            {StringTable.GetString770(), StringTable.GetString771()},
            {StringTable.GetString876(), StringTable.GetString877()}};

        public static Dictionary<Regex, string> RegexReplacements = new Dictionary<Regex, string>() {
            {new Regex(StringTable.GetString878()), StringTable.GetString778()},
            {new Regex(StringTable.GetString879()), StringTable.GetString778()},
            {new Regex(StringTable.GetString880()), StringTable.GetString778()},
            {new Regex(StringTable.GetString881()), StringTable.GetString780()},
            {new Regex(StringTable.GetString882()), StringTable.GetString780()},
            {new Regex(StringTable.GetString883()), StringTable.GetString780()}};
        static Dictionary<string, string> substitutionCache = new Dictionary<string, string>();
        /// <summary>
        /// Keys are strings that SymbolReplacements also produces as replacements, so the constants
        /// are found by their normalized symbol.
        /// </summary>
        public static Dictionary<string, double> ConstantValues = new Dictionary<string, double>() {
            {StringTable.GetString850(), 3.141592653589793},
            {StringTable.GetString870(), double.PositiveInfinity}};
        /// <summary>
        /// The order of the pairs sets which kind NormalizeGroups and SplitFirstGroup try first;
        /// each opener here must have the closer at the same index in OpenDelimiters and
        /// CloseDelimiters.
        /// </summary>
        public static List<string[]> GroupDelimiters = new List<string[]>() {
            new string[] {StringTable.GetString696(), StringTable.GetString174()},
            new string[] {StringTable.GetString772(), StringTable.GetString222()},
            new string[] {StringTable.GetString165(), StringTable.GetString166()}};
        public static string[] OpenDelimiters = new string[] { StringTable.GetString696(), StringTable.GetString772(), StringTable.GetString165() };
        public static string[] CloseDelimiters = new string[] { StringTable.GetString174(), StringTable.GetString222(), StringTable.GetString166() };
        public static string[] RemovedSymbols = new string[] { StringTable.GetString884(), StringTable.GetString885(), StringTable.GetString886(), StringTable.GetString887(), StringTable.GetString79(), StringTable.GetString278() };
        public static string[] UngroupedFunctions = new string[] { StringTable.GetString888(), StringTable.GetString889(), StringTable.GetString890(), StringTable.GetString891() };

    }
}
