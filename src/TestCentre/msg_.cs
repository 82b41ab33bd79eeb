namespace TestCentre
{
    /// <summary>
    /// Button texts of the notification dialogs. Hidden texts: each value is the member's own
    /// name.
    /// </summary>
    internal static class msg_
    {
        public const string OKButton = "OKButton";
        public const string PopupClear = "PopupClear";
        public const string PopupCloseButton = "PopupCloseButton";
    }

    /// <summary>
    /// The title of a notification's copy dialog. Hidden text: the member's own name.
    /// </summary>
    internal static class msg_copy
    {
        public static string GetMsg()
        {
            return "GetMsg";
        }
    }

    /// <summary>
    /// The store address that a notification's app id is appended to. Hidden text: the member's
    /// own name.
    /// </summary>
    internal static class bat_
    {
        public const string PlaystoreRedirectLink = "PlaystoreRedirectLink";
    }

    /// <summary>
    /// The name of the database server's public web folder, copied from its program folder at
    /// each start. Hidden text: the member's own name.
    /// </summary>
    internal static class ConstantX
    {
        public const string asc_PUBLIC = "asc_PUBLIC";
    }
}
