namespace App.Services
{
    /// <summary>
    /// Table and column names of the lecture table, as LectureRepository.ResetTables writes them.
    /// </summary>
    static class AppSettings
    {
        public const string LectureTable = "lecture_info";
        public const string LectureTable_Code = "Code";
        public const string LectureTable_Regno = "Regno";
        public const string LectureTable_Name = "Name";
        public const string LectureTable_License = "License";
        public const string LectureTable_SoftLicense = "soft_license";
        public const string LectureTable_Subject = "Subject";
        public const string LectureTable_ExamOptions = "exam_options";
        public const string LectureTable_ExamOpenOption = "exam_open_option";
        public const string LectureTable_ExamFullscreenOption = "exam_fullscreen_option";
        public const string LectureTable_ExamMaximumTimeLimit = "exam_maximum_time_limit";
        public const string LectureTable_ContentCode = "content_code";
        public const string LectureTable_ContentUrl = "content_url";
        public const string LectureTable_Statistic = "Statistic";
        public const string LectureTable_EntryDate = "entry_date";
        public const string LectureTable_UpdateDate = "update_date";
        public const string LectureTable_EntryUpdateIndex = "entry_update";
    }
}
