namespace TestCentre
{
    /// <summary>
    /// One candidate's scores on one test material of a lecture; like LectureActivityTable it has
    /// no Table attribute, so the table takes the class name.
    /// </summary>
    class LectureTestTable
    {
        public int Id { get; set; }

        public string Regno { get; set; }

        public string LectureCode { get; set; }

        public string ContentCode { get; set; }

        public string MaterialCode { get; set; }

        public int FirstScore { get; set; } = 0;

        public int BestScore { get; set; } = 0;

        public long LastDate { get; set; }

        public long EntryDate { get; set; }

        /// <summary>
        /// The first score stays as first recorded; the best score only rises.
        /// </summary>
        public void UpdateWith(LectureTestTable anotherTable)
        {
            if (anotherTable.BestScore > this.BestScore)
            {
                this.BestScore = anotherTable.BestScore;
            }
            this.LastDate = anotherTable.LastDate;
        }
    }
}
