/*
 * Tallies one question item across many submissions. It counts how many times the item appeared,
 * how many of those had a response, how many scored above half the item's weight and, for
 * multi-option items, how often each option was picked. The first Question2 seen becomes Record,
 * and its option order defines the answer slots. Later answers are mapped onto those slots by
 * option text rather than position, so differently ordered options still land in the same slot.
 * The rate methods and the text summary are derived from these counters.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Charting;

namespace Svg.Elements
{
    internal class ItemStatistics
    {
        private string code = Support.StringTable.GetString11();

        /// <summary>
        /// The first question seen. Its Options order fixes the meaning of slots 1 to n.
        /// </summary>
        private Charting.Question2 record;

        private int total;

        private int flagged;

        private int aboveHalf;

        /// <summary>
        /// Key 0 counts missing answers, and key i counts picks of Record.Options[i-1].
        /// </summary>
        private System.Collections.Generic.Dictionary<int, int> answerCounts = new System.Collections.Generic.Dictionary<int, int>();

        public string Code
        {
            get
            {
                return code;
            }
            set
            {
                code = value;
            }
        }

        public Charting.Question2 Record
        {
            get
            {
                return record;
            }
            set
            {
                record = value;
            }
        }

        public int Total
        {
            get
            {
                return total;
            }
            set
            {
                total = value;
            }
        }

        public int Flagged
        {
            get
            {
                return flagged;
            }
            set
            {
                flagged = value;
            }
        }

        public int AboveHalf
        {
            get
            {
                return aboveHalf;
            }
            set
            {
                aboveHalf = value;
            }
        }

        public System.Collections.Generic.Dictionary<int, int> AnswerCounts
        {
            get
            {
                return answerCounts;
            }
            set
            {
                answerCounts = value;
            }
        }

        public ItemStatistics(Question2 question)
        {
            Code = question.Key;
            Record = question;
            // Slot 0 is always created, even for items that are not multi-option.
            AnswerCounts[0] = 0;
            if (question.IsMultiOption())
            {
                for (int i = 0; i < question.Options.Length; i++)
                {
                    AnswerCounts[i + 1] = 0;
                }
            }

            // Counting the seed question here means Total starts at 1.
            Accumulate(question);
        }

        public void Accumulate(Question2 question)
        {
            Total += 1;
            Flagged += (question.HasResponse() ? 1 : 0);
            // The score must be strictly above half the weight. With weight 3, a score of 1.5 is
            // not counted but 2 is.
            AboveHalf += ((question.GetScore() > (double)question.Weight / 2.0) ? 1 : 0);
            if (question.IsMultiOption())
            {
                // The answer number is a 1-based index into this submission's own Options, and 0
                // goes to the no-answer slot.
                int num = question.GetAnswerNumber();
                if (num == 0)
                {
                    AnswerCounts[num]++;
                    return;
                }

                // The chosen text is looked up in Record's options. If no text matches, Total
                // still rises but no slot is incremented.
                string chosen = question.Options[num - 1];
                for (int i = 0; i < Record.Options.Length; i++)
                {
                    if (chosen.Equals(Record.Options[i]))
                    {
                        AnswerCounts[i + 1]++;
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Percentage of appearances that had a response; for example, 3 of 4 gives 75. Total is at
        /// least 1 after construction unless it is reset through its setter.
        /// </summary>
        public double PassRate()
        {
            return (double)Flagged * 100.0 / (double)Total;
        }

        public double AboveHalfRate()
        {
            return (double)AboveHalf * 100.0 / (double)Total;
        }

        public string FormatAnswerCounts()
        {
            List<KeyValuePair<int, int>> list = new List<KeyValuePair<int, int>>(AnswerCounts);
            // Sorted by count, highest first.
            list.Sort((x, y) => y.Value.CompareTo(x.Value));
            return string.Join(Support.StringTable.pbd(), list.Select(delegate (KeyValuePair<int, int> pair)
            {
                string str = Support.StringTable.owf();
                if (pair.Key > 0)
                {
                    // Adding 64 turns slot 1 into 'A', slot 2 into 'B' and so on. Slot 0 uses a
                    // table string instead.
                    str = char.ConvertFromUtf32(pair.Key + 64);
                }
                return str + Support.StringTable.GetString83() + pair.Value.ToString();
            }));
        }

        public string DisplayName()
        {
            string text = Code.Replace(Support.StringTable.GetString192(), Support.StringTable.osf());
            // Capitalises the first character. If the code is empty after the replacement,
            // Substring throws.
            return text.Substring(0, 1).ToUpper() + text.Substring(1);
        }
    }
}
