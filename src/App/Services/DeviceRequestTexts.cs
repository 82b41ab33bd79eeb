namespace App.Services
{
    /// <summary>
    /// Keys of a device request and of its answer. Hidden like the string table's: each holds its own name as a placeholder.
    /// </summary>
    internal static class AssetInfoChineseX
    {
        public const string AssetHashKeyTest = "AssetHashKeyTest";
        public const string HashKeyAssetMessage = "HashKeyAssetMessage";
    }

    /// <summary>
    /// The answer of a device request that failed for an unknown reason. Hidden like the string table's: each holds its own name as a placeholder.
    /// </summary>
    internal static class ErrorMessageX
    {
        public const string asc_UNKNOWN_REASON = "asc_UNKNOWN_REASON";
    }

    /// <summary>
    /// The title and type of the notice shown when a device request fails. Hidden like the string table's: each holds its own name as a placeholder.
    /// </summary>
    internal static class MessageBoxFormChineseX
    {
        public const string asc_ERROR = "asc_ERROR";
        public const string asc_ERROR_REASON = "asc_ERROR_REASON";
        public const string asc_KEY_TYPE = "asc_KEY_TYPE";
    }

    /// <summary>
    /// The text of the notice shown when a device request fails. Hidden like the string table's: each holds its own name as a placeholder.
    /// </summary>
    internal static class TemporaryX
    {
        public const string asc_ASSET_UPDATE_ERROR = "asc_ASSET_UPDATE_ERROR";
    }

    /// <summary>
    /// The key of a candidate entry's list of fields. Hidden like the string table's: each holds its own name as a placeholder.
    /// </summary>
    internal static class CandidateInfoChineseX
    {
        public const string HashKey = "HashKey";
    }
}
