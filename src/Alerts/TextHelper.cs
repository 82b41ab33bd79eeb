/*
 * Static string helpers that turn HTML fragments into displayable text, format numbers and file
 * sizes, and match keywords against text. NormalizeText is the main pipeline. It substitutes a
 * fixed set of named entities and regex patterns, escapes comments inside style and script
 * elements, and rewrites tag-like runs through regex callbacks. It then strips markup with
 * CleanHtml, runs a second substitution pass when IsMostlyUnchanged allows it, and ends with
 * replaceLongTag. MatchesWords tokenizes through ExtractWords and the StopWords set. The regexes
 * held in static fields are built once and shared by every call.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using Support;

namespace Alerts
{
    static class TextHelper
    {
        /// <summary>
        /// Replaces only the first occurrence of rep by splitting data around the index from
        /// IndexOf, a culture-sensitive search. For example, ReplaceFirst("a-b-c", "-", "+") gives
        /// "a+b-c". When rep is absent, data comes back unchanged.
        /// </summary>
        public static string ReplaceFirst(string data, string rep, string newValue)
        {
            int repLength = rep.Length;
            int newValueLen = newValue.Length;
            // An empty rep is rejected first, because IndexOf would report a match at index 0 and
            // newValue would be inserted at the front.
            if (repLength == 0)
            {
                return data;
            }
            int intIndex = data.IndexOf(rep);
            string strNewData = "";
            if (intIndex >= 0)
            {
                string leftString = "";
                string rightString = "";
                if (intIndex > 0)
                    leftString = data.Substring(0, intIndex);
                int rightIndex = intIndex + rep.Length;
                // When rep ends data, rightIndex equals data.Length and rightString stays empty.
                if (rightIndex < data.Length)
                    rightString = data.Substring(intIndex + rep.Length);
                strNewData = leftString + newValue + rightString;
            }
            else
                strNewData = data;
            return strNewData;
        }

        /// <summary>
        /// Matches one or more CRLF line breaks, each followed by any spaces, tabs or full-width
        /// spaces, so a run of blank or indented lines collapses into a single newline.
        /// </summary>
        private static Regex RegNewLineTrim = new Regex("(\r\n[ \t　]*)+", RegexOptions.Multiline);
        /// <summary>
        /// Matches from one or more '&lt;' up to the nearest '&gt;' on the same line. The lazy
        /// quantifier keeps "&lt;a&gt;text&lt;b&gt;" as two matches, so the text between them
        /// survives.
        /// </summary>
        private static Regex RegTagLike = new Regex("<+[^\n]*?>", RegexOptions.Multiline);
        private static Regex RegNewLine = new Regex("\r\n", RegexOptions.Multiline);
        public static string CleanHtml(string html)
        {
            string tempStr = html;

            // Decoding comes before tag stripping, so encoded markup such as "&lt;b&gt;" first
            // becomes "<b>" and is then removed by RegTagLike.
            tempStr = System.Web.HttpUtility.HtmlDecode(tempStr);
            tempStr = RegNewLineTrim.Replace(tempStr, Environment.NewLine);
            // Any CRLF left after the collapse is converted to Environment.NewLine.
            tempStr = RegNewLine.Replace(tempStr, Environment.NewLine);
            tempStr = RegTagLike.Replace(tempStr, String.Empty);
            return tempStr;
        }

        public static string NormalizeText(string html)
        {
            string tempStr = html;

            // Dictionary.Add throws on a duplicate key, so every key added below must be distinct.
            Dictionary<string, string> list = new Dictionary<string, string>();
            list.Add("and", "&");
            list.Add("lt", "<");
            list.Add("gt", ">");
            list.Add("quot", "\"");
            list.Add("apos", "'");
            list.Add("nbsp", " ");
            list.Add("iexcl", "¡");
            list.Add("cent", "¢");
            list.Add("pound", "£");
            list.Add("curren", "¤");
            list.Add("yen", "¥");
            list.Add("brvbar", "¦");
            list.Add("sect", "§");
            list.Add("uml", "¨");
            list.Add("copy", "©");
            list.Add("ordf", "ª");
            list.Add("laquo", "«");
            list.Add("not", "¬");
            list.Add("reg", "®");
            list.Add("macr", "¯");
            list.Add("deg", "°");
            list.Add("plusmn", "±");
            list.Add("sup2", "²");
            list.Add("sup3", "³");
            list.Add("acute", "´");
            list.Add("micro", "µ");
            list.Add("para", "¶");
            list.Add("middot", "·");
            list.Add("cedil", "¸");
            list.Add("sup1", "¹");
            list.Add("ordm", "º");
            list.Add("raquo", "»");
            list.Add("frac14", "¼");
            list.Add("frac12", "½");
            list.Add("frac34", "¾");
            list.Add("iquest", "¿");
            list.Add("Aacute", "À");
            list.Add("Agrave", "Á");
            list.Add("Acirc", "Â");
            list.Add("Atilde", "Ã");
            list.Add("Auml", "Ä");
            list.Add("Aring", "Å");
            list.Add("AElig", "Æ");
            list.Add("Ccedil", "Ç");
            list.Add("Eacute", "È");
            list.Add("Egrave", "É");
            list.Add("Ecirc", "Ê");
            list.Add("Euml", "Ë");
            list.Add("Iacute", "Ì");
            list.Add("Igrave", "Í");
            list.Add("Icirc", "Î");
            list.Add("Iuml", "Ï");
            list.Add("ETH", "Ð");
            list.Add("Ntilde", "Ñ");
            list.Add("Oacute", "Ò");
            list.Add("Ograve", "Ó");
            list.Add("Ocirc", "Ô");
            list.Add("Otilde", "Õ");
            list.Add("Ouml", "Ö");
            list.Add("times", "×");
            list.Add("Oslash", "Ø");
            list.Add("Uacute", "Ù");
            list.Add("Ugrave", "Ú");
            list.Add("Ucirc", "Û");
            list.Add("Uuml", "Ü");
            list.Add("Yacute", "Ý");
            list.Add("Thorn", "Þ");
            list.Add("szlig", "ß");
            list.Add("aacute", "à");
            list.Add("agrave", "á");
            list.Add("acirc", "â");
            list.Add("atilde", "ã");
            list.Add("auml", "ä");
            list.Add("aring", "å");
            list.Add("aelig", "æ");
            list.Add("ccedil", "ç");
            list.Add("eacute", "è");
            list.Add("egrave", "é");
            list.Add("ecirc", "ê");
            list.Add("euml", "ë");
            list.Add("iacute", "ì");
            list.Add("igrave", "í");
            list.Add("icirc", "î");
            list.Add("iuml", "ï");
            list.Add("eth", "ð");
            list.Add("ntilde", "ñ");
            list.Add("oacute", "ò");
            list.Add("ograve", "ó");
            list.Add("ocirc", "ô");
            list.Add("otilde", "õ");
            list.Add("ouml", "ö");
            list.Add("divide", "÷");
            list.Add("oslash", "ø");
            list.Add("uacute", "ù");
            list.Add("ugrave", "ú");
            list.Add("ucirc", "û");
            list.Add("uuml", "ü");
            list.Add("yacute", "ý");
            list.Add("thorn", "þ");
            list.Add("yuml", "ÿ");
            list.Add("OElig", "Œ");
            list.Add("oelig", "œ");
            list.Add("Scaron", "Š");
            list.Add("scaron", "š");
            list.Add("Yuml", "Ÿ");
            list.Add("fnof", "ƒ");
            list.Add("circ", "ˆ");
            list.Add("tilde", "?");
            list.Add("syncfusion\\.", "fusion.");
            list.Add("&lt;\\/syncfusion&gt;", "&lt;/fusion&gt;");
            list.Add("Syncfusion", "Fusion");

            // An entity name (a key whose value is one character) is replaced only in its "&name;"
            // form, matching case; the other keys are case-insensitive regex patterns.
            foreach (string str in list.Keys)
            {
                if (list[str].Length == 1)
                    tempStr = tempStr.Replace("&" + str + ";", list[str]);
                else
                    tempStr = Regex.Replace(tempStr, str, list[str], RegexOptions.Multiline | RegexOptions.IgnoreCase);
            }

            // The three rewrites run in this order: comments inside style and script elements,
            // then single-line tags, then tags whose quoted values contain angle brackets.
            tempStr = replaceComment(tempStr);
            tempStr = replaceTag(tempStr);
            tempStr = replaceTagAttribute(tempStr);
            StringBuilder sb = new StringBuilder();

            int len = tempStr.Length;
            for (int i = 0; i < len; i++)
            {
                string c = tempStr[i].ToString();
                // ch is the code point at i. A lone surrogate, or the low half of a pair, falls
                // back to its own UTF-16 value, because ConvertToUtf32 would throw on it. c stays
                // a single UTF-16 unit and is appended unchanged unless a "#<code point>;" key
                // supplies a replacement.
                int ch = char.IsSurrogate(tempStr, i) && !char.IsSurrogatePair(tempStr, i) ? tempStr[i] : char.ConvertToUtf32(tempStr, i);
                if (ch > 256)
                {
                    if (list.ContainsKey("#" + ch.ToString() + ";"))
                    {
                        c = list["#" + ch.ToString() + ";"];
                    }
                }
                sb.Append(c);
            }

            // Markup is stripped after the rewrites, so a "<xmp>" prefix added by
            // PrefixWithFirstTag is removed here along with the tag that follows it.
            string returnTempStr = CleanHtml(sb.ToString());
            // The dictionary is cleared and refilled with the second-pass patterns, which are all
            // applied as case-insensitive regexes whatever the value length.
            list.Clear();

            list.Add("&#39;&#39;", "&#34;");
            list.Add("00permille00", "‰");
            list.Add("syncfusion\\.", "fusion.");
            list.Add("Syncfusion", "Fusion");

            // The second pass runs only when IsMostlyUnchanged returns true for the cleaned text;
            // replaceLongTag runs either way.
            if (IsMostlyUnchanged(returnTempStr))
            {
                foreach (string str in list.Keys)
                {
                    returnTempStr = Regex.Replace(returnTempStr, str, list[str], RegexOptions.Multiline | RegexOptions.IgnoreCase);
                }
            }
            returnTempStr = replaceLongTag(returnTempStr);

            return returnTempStr;

        }

        /// <summary>
        /// Matches, on a single line, a '&lt;' followed by a single- or double-quoted run that
        /// itself contains '&lt;' or '&gt;', such as &lt;a title='x&lt;y'. Each match goes to
        /// PrefixWithSecondTag.
        /// </summary>
        private static string replaceTagAttribute(string str)
        {
            string regex = "<[^\n]*'[^'\n\">]*<[^'\n\">]*'|<[^<>\n]*'[^'<>\n]*<[^'<>\n]*'|<[^<>\n]*\"[^\"<>\n]*>[^\"<>\n]*\"|<[^<>\n]*\"[^\"<>\n]*<[^\"<>\n]*\"";
            return Regex.Replace(str, regex,
                PrefixWithSecondTag);

        }

        /// <summary>
        /// Matches each single-line tag that has no '&lt;' or '&gt;' inside it. A tag that begins
        /// with the div data-bind barcode_ prefix written in the lookahead is skipped, and every
        /// other match goes to PrefixWithFirstTag.
        /// </summary>
        private static string replaceTag(string str)
        {
            string regex = "<(?!div data-bind=\"attr: { id: 'barcode_' *)[^<>\r\n]*>";
            return Regex.Replace(str, regex,
                PrefixWithFirstTag);
        }

        /// <summary>
        /// Uses the same single-line tag match as replaceTag, but with a longer exclusion
        /// lookahead; each match is rebuilt by FormatGroupedMatch.
        /// </summary>
        private static string replaceLongTag(string str)
        {
            string regex = "<(?!div data-bind=\"attr: { id: 'barcode_' * +Field * [+] * 'barcode_' * + * + Name })[^<>\r\n]*>";
            return Regex.Replace(str, regex,
                FormatGroupedMatch);
        }

        /// <summary>
        /// The case-sensitive replacements capitalize the attribute names before the prefix is
        /// added, so "&lt;div data-bind='x'&gt;" becomes "&lt;xmp&gt;&lt;div data-Bind='x'&gt;".
        /// </summary>
        private static string PrefixWithFirstTag(Match match)
        {
            string t = Regex.Replace(match.Value, "data-bind", "data-Bind");
            t = Regex.Replace(t, "data-column", "data-Column");

            t = "<xmp>" + t;
            return t;
        }

        /// <summary>
        /// Performs the same attribute-name rewrite as PrefixWithFirstTag, but takes its prefix
        /// from StringTable.GetTagPrefix2.
        /// </summary>
        private static string PrefixWithSecondTag(Match match)
        {
            string t = Regex.Replace(match.Value, "data-bind", "data-Bind");
            t = Regex.Replace(t, "data-column", "data-Column");

            t = StringTable.GetTagPrefix2() + t;
            return t;
        }

        /// <summary>
        /// Reads capture groups 1 and 2. When the second ends with the StringTable.GetString55
        /// text, that text is appended to the first and one character is cut from the end of the
        /// second. Both are then passed to the GetGroupedMatchFormat string, with second as {0} and
        /// first as {1}.
        /// </summary>
        private static string FormatGroupedMatch(Match match)
        {
            string first = match.Groups[1].Value;
            string second = match.Groups[2].Value;
            if (second.EndsWith(StringTable.GetString55()))
            {
                first += StringTable.GetString55();
                second = second.Substring(0, second.Length - 1);
            }
            return string.Format(StringTable.GetGroupedMatchFormat(), second, first);
        }

        ///<summary>
        /// コメントをそのまま表示できるようにエンコードする。対象範囲はscriptタグ、styleタグ。
        /// scriptタグ、styleタグ範囲外のコメントは前半の処理で「&lt;&gt;」に置き換わるので対象外としています。
        /// @param str エンコードする文字列
        /// </summary>
        private static string replaceComment(string str)
        {
            // (.|\n)*? lets an element body span lines, and the lazy quantifier stops at the first
            // closing tag, so two style blocks are matched separately.
            string regex = "<style[\n\t\t ]*[\">]*[^>]*>(.|\n)*?</style>|<script[\n\t\t ]*[\">]*[^>]*>(.|\n)*?</script>";
            return Regex.Replace(str, regex,
                NormalizeMatch);
        }

        /// <summary>
        /// $0 is the whole comment, so "&lt;!--x--&gt;" becomes
        /// "&amp;lt;!--&lt;!--x--&gt;--&amp;gt;". The lookbehind ends the lazy match at the first
        /// "--&gt;", and the pattern does not cross a line break.
        /// </summary>
        private static string NormalizeMatch(Match match)
        {
            return Regex.Replace(match.Value,
                   @"<!--.*?(?<=-->)",
                    "&lt;!--$0--&gt;");
        }

        /// <summary>
        /// Counts '0' characters by deleting them and comparing lengths. It returns true when zeros
        /// make up more than 5% of the text or number more than 10. For example, "a00b" drops from
        /// length 4 to 2, which gives 50, below 95, so the result is true. An empty string gives
        /// 0/0 = NaN, both tests are false, and the result is false.
        /// </summary>
        public static bool IsMostlyUnchanged(string str)
        {
            int length = str.Length;
            int length2 = Regex.Replace(str, @"0", "", RegexOptions.IgnoreCase).Length;
            if ((length2 * 100.0 / (length * 1.0)) < 95 || length - length2 > 10)
            {
                return true;
            }
            return false;
        }

        public static string ReplaceEntities(string str)
        {
            // Order matters: "#39;#39;" is turned into "&#34;" before "#34;" becomes a quote.
            return str.Replace("00permille00", "‰").Replace("#39;#39;", "&#34;").Replace("#34;", "\"");
        }

        /// <summary>
        /// NaN and the infinities get fixed words. Magnitudes below 1 use NumDigitsAfterPoint fixed
        /// decimals, then trailing zeros and the point are trimmed, so 0.5 gives "0.5" and 0 gives
        /// "0". Magnitudes above 1,000,000 use "E5" notation, so 1234567 gives "1.23457E+006".
        /// </summary>
        public static string FormatNumber(double input, int NumDigitsAfterPoint = 5)
        {
            if (Double.IsNaN(input))
            {
                return "NaN";
            }
            if (Double.IsPositiveInfinity(input))
            {
                return "Infinity";
            }
            if (Double.IsNegativeInfinity(input))
            {
                return "-Infinity";
            }

            if (Math.Abs(input) < 1)
            {
                return input.ToString("0." + new string('0', NumDigitsAfterPoint)).TrimEnd('0').TrimEnd('.');
            }
            else if (Math.Abs(input) > 1000000)
            {
                return input.ToString("E5");
            }

            // Counts the integer digits from log10. For 123.456789 with the default of 5,
            // floor(2.09) + 1 = 3, which leaves 2 optional decimals, so "0.##" gives "123.46".
            // Values with five or more integer digits get no decimals.
            int topNumCount = (int)Math.Floor(Math.Log10(Math.Abs(input))) + 1;
            int NumDigitsAfterPointAdj = Math.Max(0, NumDigitsAfterPoint - topNumCount);

            return input.ToString("0." + new string('#', NumDigitsAfterPointAdj));
        }

        /// <summary>
        /// Lowercases the whole string, then uppercases each letter a–z that follows a word
        /// boundary, so "hELLO wORLD" gives "Hello World".
        /// </summary>
        public static string CapitalizeWords(string value)
        {
            string regex = @"\b[a-z]";
            return Regex.Replace(value.ToLower(), regex, UpperCaseMatch);
        }

        private static string UpperCaseMatch(Match match)
        {
            return match.Value.ToUpper();
        }

        /// <summary>
        /// Splits words on single spaces and tests each nonblank piece as a case-insensitive
        /// substring of text. This means "cat dog" matches "Concatenate" through "cat". An empty or
        /// null text returns false before words is read.
        /// </summary>
        public static bool ContainsAnyWord(string words, string text)
        {
            if (String.IsNullOrEmpty(text))
            {
                return false;
            }
            string[] wordList = words.ToLower().Split(' ');
            text = text.ToLower();
            foreach (string word in wordList)
            {
                string trimmed = word.Trim();
                if (!String.IsNullOrEmpty(trimmed) && text.Contains(trimmed))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Uses binary thresholds of 1024, 1024² and 1024³. Below 1024 the unit is "byte", with an
        /// "s" only when size is above 1, so 1 gives "1byte" and 500 gives "500bytes". kB and MB
        /// round to one decimal (1536 gives "1.5kB"), and GB rounds to two.
        /// </summary>
        public static string FormatFileSize(long size)
        {
            string fileExtension = size > 1 ? "s" : "";
            if (size < 1024)
            {
                return size.ToString() + "byte" + fileExtension;
            }

            if (size < 1048576)
            {
                double kb = Math.Round(size / 1024.0, 1);
                return string.Format("{0}kB", kb);
            }
            if (size < 1073741824)
            {
                double MB = Math.Round(size / 1048576.0, 1);
                return string.Format("{0}MB", MB);
            }
            var GB = Math.Round(size / (1024.0 * 1024 * 1024), 2);
            return string.Format("{0}GB", GB);
        }

        /// <summary>
        /// Both inputs are lowercased and tokenized, and a keyword counts as found when some page
        /// word starts with it, so "run" matches "running". With allRequired, every keyword must be
        /// found; otherwise one found keyword is enough.
        /// </summary>
        public static bool MatchesWords(string keywords, string pageText, bool useMorphologicalAnalysis, bool allRequired = false)
        {
            if (String.IsNullOrWhiteSpace(keywords) || String.IsNullOrWhiteSpace(pageText))
            {
                return false;
            }
            keywords = keywords.ToLower();
            pageText = pageText.ToLower();
            var keywordsHashSet = ExtractWords(keywords, useMorphologicalAnalysis);
            HashSet<string> pageHashSet = ExtractWords(pageText, useMorphologicalAnalysis);
            if (keywords.Length == 0)
            {
                return true;
            }
            // If stop-word filtering leaves no keywords, All over the empty set returns true,
            // while Any returns false.
            if (allRequired)
            {
                return keywordsHashSet.All(keyword => pageHashSet.Any(targetWord => targetWord.StartsWith(keyword)));
            }
            return keywordsHashSet.Any(keyword => pageHashSet.Any(targetWord => targetWord.StartsWith(keyword)));
        }

        /// <summary>
        /// Entries are compared ignoring case. Repeated entries such as "if" and "you" are ignored
        /// by HashSet.Add, which does not throw on them.
        /// </summary>
        public static readonly HashSet<string> StopWords =
            new HashSet<string>(StringComparer.OrdinalIgnoreCase)
        {
                "a", "an", "this", "is", "are", 
                "and", "but"
                , "of","on","in","at", "to", "if", "for", "by","o",
                "do","be","it","if", "me", "my", "we", "us",
                "there", "here", "you", "i", "us",
                "she"
                , "he", "he'll", "he's", "she", "they", 
                "them", "one", "can", "your", "ain"
                , "won", "wont", "cant", "you", "your",
                "it", "it's"
        };


        /// <summary>
        /// A token is a run of characters that are neither whitespace nor control or format
        /// characters, bounded by the text's ends or a non-word character, so punctuation stays
        /// attached: "Hello, world!" yields "hello," and "world!". Stop words are removed only when
        /// useMorphologicalAnalysis is set, and duplicate tokens collapse in the set.
        /// </summary>
        public static HashSet<string> ExtractWords(string text, bool useMorphologicalAnalysis)
        {
            IEnumerable<string> matches =
                from Match m
                in Regex.Matches(text, "(?:^|\\W)([^\\s\\p{C}]+)(?=$|\\W)")
                select m.Groups[1].Value.ToLowerInvariant();

            if (useMorphologicalAnalysis)
            {
                matches = matches.Where(w => !StopWords.Contains(w));
            }
            return new HashSet<string>(matches);
        }

    }
}
