namespace App.Services
{
    /// <summary>
    /// The keys of the message templates' placeholders (sms_placeholders) that TemplateFiller
    /// fills. The program's texts are hidden: each value is the member's own name.
    /// </summary>
    internal static class StringChinese
    {
        public const string Description = "Description";
        public const string BusinessName = "BusinessName";
        public const string BusinessAddress = "BusinessAddress";
        public const string CandidateName = "CandidateName";
        public const string Regno = "Regno";
        public const string CLASS = "CLASS";
        public const string BatchNo = "BatchNo";
        public const string Subjects = "Subjects";
        public const string QuestionCounts = "QuestionCounts";
        public const string SubjectQuestionCounts = "SubjectQuestionCounts";
        public const string Duration = "Duration";
        public const string Timeline = "Timeline";
        public const string To = "To";
        public const string TotalScore = "TotalScore";
        public const string TotalMark = "TotalMark";
        public const string TotalTime = "TotalTime";
        public const string Scores = "Scores";
        public const string Marks = "Marks";
        public const string ScoreMarks = "ScoreMarks";
        public const string Times = "Times";
        public const string SubjectScores = "SubjectScores";
        public const string SubjectScoreMarks = "SubjectScoreMarks";
    }

    /// <summary>
    /// Label texts of the start screen. Hidden texts: each value is the member's own name.
    /// </summary>
    internal static class LabelChinese
    {
        public const string Copyright = "Copyright";
    }
}
