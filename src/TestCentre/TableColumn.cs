namespace TestCentre
{
    /// <summary>
    /// Property names shared by the table classes, for lists of columns to leave out.
    /// </summary>
    static class TableColumn
    {
        public const string Id = "Id";
        public const string UpdateDate = "UpdateDate";
        public const string EntryDate = "EntryDate";
    }
}
