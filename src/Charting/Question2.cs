/*
 * Represents one quiz question, built either from an XML element or from a dictionary written by
 * ToDictionary. It also holds the candidate's response and counters for how often the question was
 * shown, changed and skipped. Choice questions keep their options in Options and a 1-based option
 * number in CorrectAnswer, except single-option ones, which store the expected text there. Open
 * questions keep no options and are scored by ResponseKind against CorrectAnswer or Explanation.
 * GetScore chooses the scoring path, and IsScored, the dictionary exports and BuildRandomFeedback
 * all build on it. ToStateDictionary and RestoreState carry only the key, response and counters,
 * so a question rebuilt from its source can take back a saved attempt.
 */
using Support;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Xml.Linq;
using Alerts;

namespace Charting
{
    internal class Question2
    {
        /// <summary>
        /// Feedback lines BuildRandomFeedback picks from at random when a choice question scores
        /// above zero.
        /// </summary>
        private static string[] CorrectMessages = new string[]
        {
      StringTable.olv(),
      StringTable.olw(),
      StringTable.olx(),
      StringTable.oly(),
      StringTable.olz(),
      StringTable.oma(),
      StringTable.omb()
        };

        /// <summary>
        /// Picked instead when a choice question scores zero and its response parses to a nonzero
        /// number.
        /// </summary>
        private static string[] WrongMessages = new string[]
        {
      StringTable.omc(),
      StringTable.omd(),
      StringTable.ome(),
      StringTable.omf(),
      StringTable.omg(),
      StringTable.omh(),
      StringTable.omi()
        };

        /// <summary>
        /// Picked when a choice question scores zero and GetAnswerNumber yields 0, which includes
        /// an empty or non-numeric response.
        /// </summary>
        private static string[] UnansweredMessages = new string[]
        {
      StringTable.omj(),
      StringTable.omk(),
      StringTable.oml()
        };

        public const string PathSeparator = "/";

        public const string QuestionTag = "que";

        public const string OptionTag = "opt";

        public const string AnswerTag = "ans";

        public const string SolutionTag = "sol";

        public const string TopTag = "top";

        public const string QuestionSetTag = "queset";

        public const string IdTag = "id";

        public const string NoOptionTag = "nopt";

        public const string GroupTag = "grp";

        public const string MarkerTag = "mrk";

        public const string GroupNameTag = "gpn";

        public const string NodeTag = "node";

        public const string NodeTextTag = "ntxt";

        /// <summary>
        /// Identifier compared by RestoreStateIfChanged and written under the same dictionary entry
        /// by ToDictionary and ToStateDictionary.
        /// </summary>
        public string Key = StringTable.GetString11();

        /// <summary>
        /// Read from an attribute only for open questions; choice questions keep the initial value.
        /// </summary>
        public string Label = StringTable.GetString11();

        /// <summary>
        /// For open questions, the constructor's context argument; GetLabelsOrIndex splits it into
        /// labels.
        /// </summary>
        public string Context = StringTable.GetString11();

        /// <summary>
        /// The candidate's answer as text: a 1-based option number for multi-option questions, free
        /// text otherwise. It is changed through SetResponse, which also counts the change, or
        /// replaced wholesale by RestoreState.
        /// </summary>
        private string response = StringTable.GetString11();

        /// <summary>
        /// Set only by the dictionary constructor and written back by ToDictionary; the XML
        /// constructor leaves it at 0.
        /// </summary>
        public int Position;

        /// <summary>
        /// Incremented by RecordShown and saved by both dictionary exports.
        /// </summary>
        private int shownCount;

        /// <summary>
        /// Incremented on every SetResponse call.
        /// </summary>
        private int changeCount;

        /// <summary>
        /// Incremented by RecordSkip.
        /// </summary>
        private int skipCount;

        /// <summary>
        /// Read from and written to the full dictionary; BuildStatsDictionary does not expose it.
        /// </summary>
        private string note = StringTable.GetString11();

        public string Text = StringTable.GetString11();

        public string Mode = StringTable.GetString11();

        /// <summary>
        /// Starts empty, so open questions, which return before any options are read, report zero
        /// options to IsMultiOption and IsSingleOption.
        /// </summary>
        public string[] Options = new string[0];

        /// <summary>
        /// Taken from an attribute in the XML constructor and from Options.Length in the dictionary
        /// constructor; SelectRandomSubset does not update it.
        /// </summary>
        public int OptionCount;

        /// <summary>
        /// Holds a 1-based option number as text for multi-option questions and the option text
        /// itself for single-option ones. For open questions it holds the value read, which
        /// ResponseKind 1 compares against.
        /// </summary>
        public string CorrectAnswer = StringTable.GetString11();

        public string Explanation = StringTable.GetString11();

        public string Comment = StringTable.GetString11();

        /// <summary>
        /// Points awarded for a correct answer; the default of 1.0 stays only when the dictionary
        /// constructor finds no weight entry.
        /// </summary>
        public double Weight = 1.0;

        public string ResponseType = StringTable.GetString11();

        /// <summary>
        /// Parsed from an attribute for choice questions only.
        /// </summary>
        public int ItemCount;

        /// <summary>
        /// Takes the values 0, 1 or 2: the constructor maps ResponseType to 1 or 2 on an exact
        /// match with two table strings, and anything else to 0. Kind 1 scores against
        /// CorrectAnswer, kind 2 against Explanation, and kind 0 scores nothing.
        /// </summary>
        public int ResponseKind = 0;

        /// <summary>
        /// A negative value means unset; any value of 0 or more is returned as it is by
        /// GetOpenScore for open questions, overriding text matching.
        /// </summary>
        public double FixedScore = -1.0;

        /// <summary>
        /// True for choice questions; together with the option count it decides which scoring path
        /// GetScore takes.
        /// </summary>
        private bool choiceMode = true;

        /// <summary>
        /// Created lazily by GetRandom and shared by every instance.
        /// </summary>
        private static Random sharedRandom = null;

        private const string NoExplanationText = "No explanation is provided";

        public Question2(XElement element, bool choice, bool shuffle, string basePath, string context = "", bool embedImages = false)
        {
            this.choiceMode = choice;
            // Required XML parts are read without null checks: a missing attribute or child
            // element makes the Value access throw, so the element must carry all of them.
            this.Key = element.Attribute(XName.Get(StringTable.nty())).Value.Trim();
            this.Text = Question2.ReplaceImagePaths(element.Element(XName.Get(StringTable.okd())).Value, basePath, embedImages);
            this.CorrectAnswer = element.Element(XName.Get(StringTable.oke())).Value;
            this.Explanation = Question2.ReplaceImagePaths(element.Element(XName.Get(StringTable.okf())).Value.Trim(), basePath, embedImages);
            this.Weight = Convert.ToDouble(element.Element(XName.Get(StringTable.okg())).Value.Trim());
            this.Mode = element.Element(XName.Get(StringTable.okh())).Value.Trim();
            // Open questions stop here: they get a ResponseKind, Label and Context and keep empty
            // Options, so the Options-based helpers treat them as having no options.
            if (!choice)
            {
                ResponseType = element.Element(StringTable.oki()).Value;
                if (ResponseType.Equals(StringTable.okj()))
                    ResponseKind = 1;
                else if (ResponseType.Equals(StringTable.okk()))
                    ResponseKind = 2;
                else ResponseKind = 0;
                Label = element.Attribute(StringTable.okl()).Value;
                Context = context;
                response = StringTable.GetString11();
                return;
            }
            this.ItemCount = Convert.ToInt32(element.Attribute(XName.Get(StringTable.okm())).Value.Trim());
            this.OptionCount = Convert.ToInt32(element.Attribute(XName.Get(StringTable.okn())).Value.Trim());
            this.Options = new string[this.OptionCount];
            // The code treats order as a list of 1-based option numbers, where order[k] is the
            // original number of the option placed in slot k.
            int[] order = ShuffleClass.RangeFrom(this.OptionCount);
            // Shuffling is skipped for a single option, and when shuffle is false the order from
            // RangeFrom is used as it is.
            if (shuffle && this.OptionCount > 1)
            {
                order = ShuffleClass.ShuffleByFY<int>(order, 0).ToArray();
                // Remaps the answer to its new slot: with order {3,1,2} and original answer "1",
                // IndexOf finds 1 at index 1, so CorrectAnswer becomes "2".
                this.CorrectAnswer = (Array.IndexOf<int>(order, Convert.ToInt32(this.CorrectAnswer)) + 1).ToString();
            }
            // A single option makes a typed-answer question. Its text becomes CorrectAnswer and is
            // stored without image path replacement, and the explanation gets that answer put in
            // front between two table strings.
            if (this.OptionCount == 1)
            {
                this.Options[0] = element.Elements(StringTable.oko()).ElementAt(0).Value;
                this.response = StringTable.GetString11();
                this.CorrectAnswer = this.Options[0];
                this.Explanation = StringTable.okp() + CorrectAnswer + StringTable.okq() + Explanation;
                return;
            }
            int index = 0;
            // Each option goes to the slot whose order entry equals its original 1-based number.
            // With order {3,1,2} the first option lands in slot 1 and the third in slot 0,
            // matching the remapped CorrectAnswer.
            foreach (XElement item in element.Elements(StringTable.oko()))
            {
                string value = item.Value;
                this.Options[Array.IndexOf<int>(order, index + 1)] = Question2.ReplaceImagePaths(value, basePath, embedImages);
                index++;
            }
        }

        /// <summary>
        /// Rebuilds a question from the entries ToDictionary writes. Every entry read without a
        /// ContainsKey check must be present, or the indexer throws KeyNotFoundException; Weight
        /// and FixedScore keep their defaults when absent. The score and scored flag that
        /// ToDictionary writes are not read back; they are recomputed on demand.
        /// </summary>
        public Question2(Dictionary<string, object> data, bool choice)
        {
            this.choiceMode = choice;
            this.Text = (string)data[StringTable.okd()];
            this.Options = ExamSession.ReadList<string>(data, StringTable.oko()).ToArray<string>();
            this.Explanation = (string)data[StringTable.okf()];
            this.Mode = (string)data[StringTable.okh()];
            if (data.ContainsKey(StringTable.okg()))
            {
                this.Weight = Convert.ToDouble(data[StringTable.okg()]);
            }
            if (data.ContainsKey(StringTable.okr()))
            {
                this.FixedScore = Convert.ToDouble(data[StringTable.okr()]);
            }
            this.CorrectAnswer = (string)data[StringTable.oke()];
            this.Key = (string)data[StringTable.nty()];
            choice = (bool)data[StringTable.oks()];
            this.Position = Convert.ToInt32(data[StringTable.okt()]);
            this.response = data[StringTable.oku()].ToString();
            this.shownCount = Convert.ToInt32(data[StringTable.okv()]);
            this.changeCount = Convert.ToInt32(data[StringTable.okw()]);
            this.skipCount = Convert.ToInt32(data[StringTable.okx()]);
            this.note = data[StringTable.oky()].ToString();
            this.ResponseKind = Convert.ToInt32(data[StringTable.okz()]);
            this.Context = data[StringTable.ola()].ToString();
            // OptionCount follows whatever list was stored, including one trimmed by
            // SelectRandomSubset.
            this.OptionCount = this.Options.Length;
        }

        public string GetResponse()
        {
            return this.response;
        }

        /// <summary>
        /// Each call counts as a change, even one that stores the same value again.
        /// </summary>
        public void SetResponse(string value)
        {
            this.response = value;
            this.changeCount++;
        }

        public string GetContext()
        {
            return this.Context;
        }

        public void RecordSkip()
        {
            this.skipCount++;
        }

        public int GetSkipCount()
        {
            return this.skipCount;
        }

        public int GetChangeCount()
        {
            return this.changeCount;
        }

        public int GetShownCount()
        {
            return this.shownCount;
        }

        public string GetNote()
        {
            return this.note;
        }

        public void RecordShown()
        {
            this.shownCount++;
        }

        /// <summary>
        /// True only for a strictly positive score, so a question whose Weight or FixedScore is 0
        /// never counts as scored, even when answered correctly.
        /// </summary>
        public bool IsScored()
        {
            return this.GetScore() > 0.0;
        }

        public bool IsPrimaryKind()
        {
            return this.ResponseKind == 1;
        }

        public bool IsSecondaryKind()
        {
            return this.ResponseKind == 2;
        }

        public bool IsNeutralKind()
        {
            return this.ResponseKind == 0;
        }

        /// <summary>
        /// Depends on Options.Length rather than OptionCount, so it follows any trimming done by
        /// SelectRandomSubset.
        /// </summary>
        public bool IsMultiOption()
        {
            return this.choiceMode && this.Options.Length > 1;
        }

        /// <summary>
        /// Open questions are exactly those built with choice set to false.
        /// </summary>
        public bool IsNotInteractive()
        {
            return !this.choiceMode;
        }

        public bool IsSingleOption()
        {
            return this.choiceMode && this.Options.Length == 1;
        }

        /// <summary>
        /// Single-option answers are compared against this plain-text form, so HTML in the stored
        /// option does not have to be typed.
        /// </summary>
        public string GetPlainFirstOption()
        {
            return GeneralUtility.HtmlToPlainText(this.Options[0]);
        }

        /// <summary>
        /// Multi-option answers must equal CorrectAnswer as strings, so a response of "02" does not
        /// match "2". Single-option answers go through TextMatches, and everything else goes to
        /// GetOpenScore.
        /// </summary>
        public double GetScore()
        {
            if (this.IsMultiOption())
            {
                if (this.response != this.CorrectAnswer)
                {
                    return 0.0;
                }
                return this.Weight;
            }
            else
            {
                if (this.IsSingleOption())
                {
                    if (!Question2.TextMatches(this.GetPlainFirstOption(), this.response))
                    {
                        return 0.0;
                    }
                    return this.Weight;
                }
                else
                {
                    return this.GetOpenScore();
                }
            }
        }

        /// <summary>
        /// Case-insensitive comparison: both sides are lowercased, have every match of one table
        /// pattern replaced, and are trimmed before an ordinal equality check. Only the differences
        /// that pattern removes are forgiven.
        /// </summary>
        private static bool TextMatches(string expected, string actual)
        {
            string s1 = expected.ToLower();
            string s2 = actual.ToLower().Trim();
            s1 = Regex.Replace(s1, StringTable.olb(), StringTable.GetString27()).Trim();
            s2 = Regex.Replace(s2, StringTable.olb(), StringTable.GetString27()).Trim();
            return s2.Equals(s1);
        }

        /// <summary>
        /// Reached only when GetScore found neither a multi-option nor a single-option question;
        /// the first guard still returns 0 for a choice question with no options. After that, a
        /// FixedScore of 0 or more takes precedence over any matching.
        /// </summary>
        private double GetOpenScore()
        {
            if (!this.IsNotInteractive())
            {
                return 0.0;
            }
            if (this.FixedScore >= 0.0)
            {
                return this.FixedScore;
            }
            if (this.IsPrimaryKind())
            {
                if (!Question2.TextMatches(this.CorrectAnswer, this.response))
                {
                    return 0.0;
                }
                return this.Weight;
            }
            else if (this.IsSecondaryKind())
            {
                // Kind 2 matches the response against Explanation rather than CorrectAnswer.
                if (!Question2.TextMatches(this.Explanation, this.response))
                {
                    return 0.0;
                }
                return this.Weight;
            }
            else
            {
                return 0.0;
            }
        }

        /// <summary>
        /// For multi-option questions the response is parsed as a number and must be above zero, so
        /// "0" reads as unanswered. For other questions any non-empty text counts, including
        /// whitespace.
        /// </summary>
        public bool HasResponse()
        {
            string value = this.response;
            if (string.IsNullOrEmpty(value))
            {
                return false;
            }
            if (this.IsMultiOption())
            {
                return Convert.ToInt32(value) > 0;
            }
            return value.Length > 0;
        }

        public string GetOption(int index)
        {
            return this.Options[index];
        }

        /// <summary>
        /// Rewrites every match of a table pattern in input: each match is joined to basePath with
        /// Common.PathCombine and either kept as that path or, when embedImages is set, replaced by
        /// the output of CustomGraphics.Image2Base64String. A missing file or a failed conversion
        /// replaces the match with StringTable.GetString11() instead of the path.
        /// </summary>
        public static string ReplaceImagePaths(string input, string basePath, bool embedImages = false)
        {
            MatchEvaluator evaluator = (Match evArgs) =>
            {
                string text = evArgs.Value;
                string text2 = Common.PathCombine(new string[]
                {
        basePath,
        text
                });
                if (embedImages)
                {
                    if (System.IO.File.Exists(text2))
                    {
                        // Any exception from the conversion is swallowed, so one bad image does
                        // not stop the rest of the text from being rewritten.
                        try
                        {
                            return CustomGraphics.Image2Base64String(text2, true);
                        }
                        catch
                        {
                        }
                    }
                    return StringTable.GetString11();
                }
                return text2;
            };
            // The regex is built anew on every call.
            Regex regex = new Regex(StringTable.olc());
            return regex.Replace(input, evaluator);
        }

        /// <summary>
        /// Returns capture group 1 of a table pattern, or the whole text when the pattern does not
        /// match.
        /// </summary>
        private string ExtractFirstGroup(string text)
        {
            string pattern = StringTable.old();
            Match match = Regex.Match(text, pattern);
            if (match.Success)
            {
                return match.Groups[1].Value;
            }
            return text;
        }

        /// <summary>
        /// Detects markup by length: group 1 of the same pattern ExtractFirstGroup uses, after two
        /// table strings are replaced, is converted to plain text, and any change in trimmed length
        /// counts as markup. Text the pattern does not match counts as free of markup.
        /// </summary>
        private bool ContainsMarkup(string text)
        {
            string pattern = StringTable.old();
            Match match = Regex.Match(text, pattern);
            if (!match.Success)
            {
                return false;
            }
            string value = match.Groups[1].Value.Replace(StringTable.okq(), StringTable.GetString27()).Replace(StringTable.GetString80(), StringTable.GetString27());
            string value2 = GeneralUtility.HtmlToPlainText(value);
            return value.Trim().Length != value2.Trim().Length;
        }

        /// <summary>
        /// Accepts only short, plain multi-option questions. It rejects one Mode value (compared
        /// lowercased), markup in the text or any option, fewer than four options, text longer than
        /// maxTextLength and any option longer than maxOptionLength. Lengths are measured after
        /// HTML is stripped, so with the defaults a 131-character plain question fails.
        /// </summary>
        public bool PassesQualityChecks(int maxTextLength = 130, int maxOptionLength = 40)
        {
            if (this.Mode.ToLower().Equals(StringTable.ole()))
            {
                return false;
            }
            if (this.ContainsMarkup(this.Text))
            {
                return false;
            }
            if (this.Options.Length < 4)
            {
                return false;
            }
            if (GeneralUtility.HtmlToPlainText(this.Text).Length > maxTextLength)
            {
                return false;
            }
            string[] array = this.Options;
            for (int i = 0; i < array.Length; i++)
            {
                string option = array[i];
                if (this.ContainsMarkup(option))
                {
                    return false;
                }
                if (GeneralUtility.HtmlToPlainText(option).Length > maxOptionLength)
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Overwrites the stored fields in place, so later display and TextMatches see only plain
        /// text; CorrectAnswer is left as it is.
        /// </summary>
        public void StripHtml(bool includeExplanation = false)
        {
            this.Text = GeneralUtility.HtmlToPlainText(this.Text);
            for (int i = 0; i < this.Options.Length; i++)
            {
                this.Options[i] = GeneralUtility.HtmlToPlainText(this.Options[i]);
            }
            if (includeExplanation)
            {
                this.Explanation = GeneralUtility.HtmlToPlainText(this.Explanation);
            }
        }

        /// <summary>
        /// Expects CorrectAnswer to hold a 1-based option number: "3" yields Options[2].
        /// Single-option and open questions store other text there, so the parse throws for them
        /// unless that text is numeric.
        /// </summary>
        public string GetCorrectOption()
        {
            return this.Options[Convert.ToInt32(this.CorrectAnswer) - 1];
        }

        /// <summary>
        /// Returns Explanation unless it contains a table marker string. In that case it returns
        /// Text plus group 1 of the correct option, joined by StringTable.GetString27().
        /// </summary>
        public string BuildFeedback()
        {
            string text = this.Text + StringTable.GetString27() + this.ExtractFirstGroup(this.GetCorrectOption());
            if (!this.Explanation.Contains(StringTable.olf()))
            {
                return this.Explanation;
            }
            return text;
        }

        /// <summary>
        /// Only this question's side is lowercased and stripped of HTML; other is passed to
        /// TextSimilarity.Similarity as given, so callers must prepare it the same way.
        /// </summary>
        public double ComputeSimilarity(string other, bool includeAnswer = true)
        {
            string text = GeneralUtility.HtmlToPlainText(this.Text).ToLower();
            if (includeAnswer)
            {
                text = text + StringTable.GetString27() + GeneralUtility.HtmlToPlainText(this.GetCorrectOption()).ToLower();
            }
            return TextSimilarity.Similarity(text, other);
        }

        /// <summary>
        /// Letters come from code points starting at 65, so options are labelled A, B, C in order.
        /// The closing part lists the same labels from GetOptionLabels, joined by
        /// StringTable.GetString272().
        /// </summary>
        public string BuildDisplayText(int number)
        {
            string text = StringTable.olg() + number.ToString() + StringTable.olh() + this.Text;
            text += StringTable.olh();
            int num = 0;
            string[] array = this.Options;
            for (int i = 0; i < array.Length; i++)
            {
                string value = array[i];
                text = text + StringTable.oli() + char.ConvertFromUtf32(num + 65) + StringTable.olj();
                text += value;
                num++;
            }
            text = text + StringTable.olk() + string.Join(StringTable.GetString272(), this.GetOptionLabels().ToArray());
            return text;
        }

        public string BuildSummaryText()
        {
            string text = StringTable.oll() + this.Text;
            text += StringTable.okq();
            int num = 0;
            string[] array = this.Options;
            for (int i = 0; i < array.Length; i++)
            {
                string value = array[i];
                text = text + StringTable.oli() + char.ConvertFromUtf32(num + 65) + StringTable.olj();
                text += value;
                num++;
            }
            if (!this.IsNotInteractive())
            {
                // The answer letter is code point 64 plus the 1-based option number, so "2" gives
                // B, and a single option always shows A. Open questions get no answer line.
                text = text + StringTable.olm() + char.ConvertFromUtf32((this.IsSingleOption() ? 1 : Convert.ToInt32(this.CorrectAnswer)) + 64) + StringTable.okq();
            }
            text = text + StringTable.oln() + this.Explanation;
            if (!string.IsNullOrEmpty(this.Mode))
            {
                text = text + StringTable.olo() + this.Mode;
            }
            return text;
        }

        /// <summary>
        /// Produces one letter per option, starting at A; the option text itself is not used.
        /// </summary>
        public List<string> GetOptionLabels()
        {
            List<string> list = new List<string>();
            int num = 0;
            string[] array = this.Options;
            for (int i = 0; i < array.Length; i++)
            {
                string option = array[i];
                list.Add(char.ConvertFromUtf32(num + 65));
                num++;
            }
            return list;
        }

        /// <summary>
        /// Counts as present only when the plain-text explanation is non-empty and lacks the table
        /// marker that BuildFeedback also checks.
        /// </summary>
        public bool HasExplanation()
        {
            string s = GeneralUtility.HtmlToPlainText(this.Explanation).Trim();
            return s.Length > 0 && !s.Contains(StringTable.olf());
        }

        public int GetResponseKind()
        {
            return this.ResponseKind;
        }

        /// <summary>
        /// Full export that the dictionary constructor reads back. Unless reveal is set,
        /// Explanation is blanked, CorrectAnswer becomes a table placeholder (one for multi-option
        /// questions, another otherwise), and the scored flag and score are false and 0. Reloading
        /// an unrevealed export therefore loses the answer and the explanation.
        /// </summary>
        public Dictionary<string, object> ToDictionary(bool reveal = false)
        {
            Dictionary<string, object> dictionary = new Dictionary<string, object>();
            dictionary[StringTable.okd()] = this.Text;
            dictionary[StringTable.oko()] = this.Options;
            dictionary[StringTable.okf()] = (reveal ? this.Explanation : StringTable.GetString11());
            dictionary[StringTable.okh()] = this.Mode;
            dictionary[StringTable.okg()] = this.Weight;
            dictionary[StringTable.okr()] = this.FixedScore;
            dictionary[StringTable.oke()] = (reveal ? this.CorrectAnswer : (this.IsMultiOption() ? StringTable.GetString51() : StringTable.GetString11()));
            dictionary[StringTable.nty()] = this.Key;
            dictionary[StringTable.oks()] = this.choiceMode;
            dictionary[StringTable.okt()] = this.Position;
            dictionary[StringTable.ola()] = this.Context;
            dictionary[StringTable.oku()] = this.response;
            dictionary[StringTable.olp()] = (reveal ? this.IsScored() : false);
            dictionary[StringTable.okv()] = this.shownCount;
            dictionary[StringTable.okw()] = this.changeCount;
            dictionary[StringTable.okx()] = this.GetSkipCount();
            dictionary[StringTable.olq()] = (reveal ? this.GetScore() : 0.0);
            dictionary[StringTable.oky()] = this.note;
            dictionary[StringTable.okz()] = this.GetResponseKind();
            return dictionary;
        }

        /// <summary>
        /// Carries only the attempt: the key, the response and the three counters, which are the
        /// five entries RestoreState and RestoreStateIfChanged read back.
        /// </summary>
        public Dictionary<string, object> ToStateDictionary()
        {
            return new Dictionary<string, object>
            {
                {
                    StringTable.nty(),
                    this.Key
                },
                {
                    StringTable.oku(),
                    this.response
                },
                {
                    StringTable.okv(),
                    this.shownCount
                },
                {
                    StringTable.okw(),
                    this.changeCount
                },
                {
                    StringTable.okx(),
                    this.GetSkipCount()
                }
            };
        }

        /// <summary>
        /// Overwrites the key too, without comparing it; RestoreStateIfChanged is the variant that
        /// checks the key first. All five entries must be present.
        /// </summary>
        public void RestoreState(Dictionary<string, object> state)
        {
            this.Key = state[StringTable.nty()].ToString();
            this.response = state[StringTable.oku()].ToString();
            this.shownCount = Convert.ToInt32(state[StringTable.okv()]);
            this.changeCount = Convert.ToInt32(state[StringTable.okw()]);
            this.skipCount = Convert.ToInt32(state[StringTable.okx()]);
        }

        /// <summary>
        /// Applies the saved counters only when the stored key is this question's key; it returns
        /// false and leaves everything unchanged when the keys differ.
        /// </summary>
        public bool RestoreStateIfChanged(Dictionary<string, object> state)
        {
            if (!state[StringTable.nty()].ToString().Equals(this.Key))
            {
                return false;
            }
            this.response = state[StringTable.oku()].ToString();
            this.shownCount = Convert.ToInt32(state[StringTable.okv()]);
            this.changeCount = Convert.ToInt32(state[StringTable.okw()]);
            this.skipCount = Convert.ToInt32(state[StringTable.okx()]);
            return true;
        }

        /// <summary>
        /// Unrevealed, the score and answer are boxed ints and the explanation is
        /// StringTable.GetString11(). Revealed, they hold the double score, the answer string and
        /// the explanation, so readers must convert rather than cast. The note entry is
        /// GetString11() in both cases.
        /// </summary>
        public Dictionary<string, object> BuildStatsDictionary(bool reveal)
        {
            Dictionary<string, object> dictionary = new Dictionary<string, object>();
            dictionary[StringTable.olq()] = 0;
            dictionary[StringTable.olp()] = false;
            dictionary[StringTable.okf()] = StringTable.GetString11();
            dictionary[StringTable.oke()] = 0;
            dictionary[StringTable.oky()] = StringTable.GetString11();
            if (reveal)
            {
                dictionary[StringTable.olq()] = this.GetScore();
                dictionary[StringTable.olp()] = this.IsScored();
                dictionary[StringTable.okf()] = this.Explanation;
                dictionary[StringTable.oke()] = this.CorrectAnswer;
                dictionary[StringTable.oky()] = StringTable.GetString11();
            }
            return dictionary;
        }

        /// <summary>
        /// Parses CorrectAnswer, so it is meaningful only for multi-option questions.
        /// </summary>
        public int GetCorrectIndex()
        {
            return Convert.ToInt32(this.CorrectAnswer);
        }

        /// <summary>
        /// Returns 0 when the response is empty or not a whole number, because the parse exception
        /// is caught; BuildRandomFeedback treats 0 as unanswered.
        /// </summary>
        public int GetAnswerNumber()
        {
            try
            {
                return Convert.ToInt32(this.GetResponse());
            }
            catch
            {
            }
            return 0;
        }

        /// <summary>
        /// Cuts Options down to count entries, keeping the correct option at a random 1-based slot
        /// and filling the other slots with the earliest distractors in original order. It returns
        /// false and changes nothing when count is not below the option count.
        /// </summary>
        public bool SelectRandomSubset(int count)
        {
            if (count >= this.Options.Length)
            {
                return false;
            }
            string[] array = new string[count];
            string correct = this.Options[this.GetCorrectIndex() - 1];
            // num is the new 1-based slot of the correct option, from 1 to count.
            int num = Question2.GetRandom().Next(count) + 1;
            array[num - 1] = correct;
            int num2 = this.GetCorrectIndex();
            int num3 = -1;
            // Trace with five options, correct answer 3, count 3 and num 2. The correct option
            // goes to slot 1, option 0 fills slot 0, and option 1 skips past slot 1 into slot 2.
            // The loop then stops on reaching the correct option at index 2, which equals count -
            // 1, giving {opt0, correct, opt1} and CorrectAnswer "2".
            for (int i = 0; i < this.Options.Length; i++)
            {
                if (i == num2 - 1)
                {
                    if (i == count - 1)
                    {
                        break;
                    }
                }
                else
                {
                    // num3 is the next free slot; it hops over the slot reserved for the correct
                    // option, and the loop ends once it passes the last slot.
                    num3++;
                    if (num3 == num - 1)
                    {
                        num3++;
                    }
                    if (num3 >= count)
                    {
                        break;
                    }
                    array[num3] = this.Options[i];
                }
            }
            // OptionCount is not changed here; IsMultiOption and the other Options-based helpers
            // see the new length.
            this.Options = array;
            this.CorrectAnswer = num.ToString() ?? StringTable.GetString11();
            return true;
        }

        /// <summary>
        /// Builds text only for choice questions: a message chosen by the shared Random from one of
        /// three lists by outcome, followed by the correct answer. The answer is the option text
        /// for a single option, or a letter such as B for answer 2. Open questions get
        /// StringTable.GetString11().
        /// </summary>
        public string BuildRandomFeedback()
        {
            string text = StringTable.GetString11();
            Random random = Question2.GetRandom();
            if (!this.IsNotInteractive())
            {
                if (this.IsScored())
                {
                    text = Question2.CorrectMessages[random.Next(0, Question2.CorrectMessages.Length)];
                }
                else if (this.GetAnswerNumber() == 0)
                {
                    text = Question2.UnansweredMessages[random.Next(0, Question2.UnansweredMessages.Length)];
                }
                else
                {
                    text = Question2.WrongMessages[random.Next(0, Question2.WrongMessages.Length)];
                }
                if (this.IsSingleOption())
                {
                    text = text + StringTable.olr() + this.Options[0] + StringTable.GetString55();
                }
                else
                {
                    string str = char.ConvertFromUtf32(GetCorrectIndex() + 64);
                    text = text + StringTable.ols() + str + StringTable.GetString55();
                }
            }
            return text;
        }

        /// <summary>
        /// Choice questions get a single 1-based label, so index 0 gives "1". Open questions split
        /// Context on two table separators and drop empty pieces, ignoring index.
        /// </summary>
        public string[] GetLabelsOrIndex(int index)
        {
            if (!this.IsNotInteractive())
            {
                return new string[]
                {
        (index + 1).ToString()
                };
            }
            return this.Context.Split(new string[]
            {
        StringTable.GetString17(),
        StringTable.GetString18()
            }, StringSplitOptions.RemoveEmptyEntries);
        }

        /// <summary>
        /// Options are listed only when there are at least two. separator follows the header, each
        /// letter line and each option.
        /// </summary>
        public string ToTextBlock(string separator = "\n")
        {
            string text = StringTable.olt() + separator;
            text += this.Text;
            int num = this.Options.Length;
            if (num > 1)
            {
                for (int i = 0; i < num; i++)
                {
                    text = text + StringTable.olu() + char.ConvertFromUtf32(i + 65) + separator;
                    text = text + this.Options[i] + separator;
                }
            }
            return text;
        }

        /// <summary>
        /// Created on first use; one instance for all questions means successive picks continue one
        /// sequence instead of each call seeding a new generator.
        /// </summary>
        private static Random GetRandom()
        {
            if (Question2.sharedRandom == null)
            {
                Question2.sharedRandom = new Random();
            }
            return Question2.sharedRandom;
        }
    }
}
