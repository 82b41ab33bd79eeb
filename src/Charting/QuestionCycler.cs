/*
 * Hands out questions endlessly in the index order from ShuffleClass.RangeFrom. It rebuilds that
 * order and starts again at its first entry whenever the last position is passed, and it counts
 * every question handed out.
 */
using System.Collections.Generic;

namespace Charting
{
    internal class QuestionCycler
    {
        private List<Question2> questions;

        private int position;

        private int[] order;

        private int cycleCount;

        public int GetCycleCount()
        {
            return this.cycleCount;
        }

        public QuestionCycler(List<Question2> items)
        {
            this.questions = items;
            this.Reshuffle();
            this.cycleCount = 1;
        }

        private void Reshuffle()
        {
            this.order = ShuffleClass.RangeFrom(this.questions.Count - 1, 0);
            this.position = 0;
        }

        public Question2 Current()
        {
            return this.questions[this.order[this.position]];
        }

        /// <summary>
        /// cycleCount starts at 1 for the question Current returns before any Advance, and rises by
        /// one with each call.
        /// </summary>
        public Question2 Advance()
        {
            if (this.position == this.questions.Count - 1)
            {
                this.Reshuffle();
            }
            else
            {
                this.position++;
            }
            this.cycleCount++;
            return this.questions[this.order[this.position]];
        }
    }
}
