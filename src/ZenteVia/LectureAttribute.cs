namespace ZenteVia
{
    /// <summary>
    /// Settings of one lecture (a reading or video material): its number of pages and its running
    /// time in seconds. The lecture counterpart of LectureTestAttribute.
    /// </summary>
    class LectureAttribute
    {
        public int PageCount { get; set; }
        public int Duration { get; set; }
    }
}
