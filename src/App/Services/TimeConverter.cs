using System;

namespace App.Services
{
    /// <summary>
    /// Times are stored as Unix timestamps in seconds, as PHP's time() gives them.
    /// </summary>
    internal static class TimeConverter
    {
        public static long PhpNowTimestamp()
        {
            return DateTimeOffset.UtcNow.ToUnixTimeSeconds();
        }
    }
}
