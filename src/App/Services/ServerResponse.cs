namespace App.Services
{
    /// <summary>
    /// Result texts of the lecture store. The Total* and PermitSuccess texts are formats: {0} is
    /// the count and {1} the plural ending.
    /// </summary>
    static class ServerResponse
    {
        public const string NoMatchingRecord = "No matching record found";
        public const string RetrievingDataSucceeded = "Data retrieved successfully";
        public const string NoMatchingCode = "No record matches the given codes";
        public const string TotalItemSaved = "{0} item{1} saved";
        public const string NoRecordUpdated = "No record updated";
        public const string TotalItemUpdated = "{0} item{1} updated";
        public const string CodeNotUnique = "A record with this code already exists";
        public const string SubmitSuccess = "Successfully submitted";
        public const string ArrangeTestSuccess = "Lectures successfully arranged";
        public const string UnknownLecture = "Unknown lecture";
        public const string DataUpdatedSuccess = "Data successfully updated";
        public const string TestDeleted = "Successfully deleted";
        public const string NoLectureFound = "No lecture found";
        public const string PermitSuccess = "{0} lecture{1} licensed";
    }
}
