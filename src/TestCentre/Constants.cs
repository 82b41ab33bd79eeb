namespace TestCentre
{
    /// <summary>
    /// Values stored in the tables' columns.
    /// </summary>
    static class Constants
    {
        /// <summary>Mode of a test that runs on the centre's own devices.</summary>
        public const string OFFLINE_MODE = "OFFLINE";
    }
}
