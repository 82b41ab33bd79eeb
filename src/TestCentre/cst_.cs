namespace TestCentre
{
    /// <summary>
    /// Shared constants: the .NET remoting channel property names and address format, and plain
    /// strings.
    /// </summary>
    internal static class cst_
    {
        public const string Port = "port";
        public const string FILT_LEV = "typeFilterLevel";
        public const string CHAN_NAME = "name";
        // tcp://host:port/uri
        public const string CONNECT_PORT = "tcp://{0}:{1}/{2}";
        public const string Empty = "";
        public const string Dot = ".";
        // Hidden texts: the member's own name.
        public const string ActionTextOk = "ActionTextOk";
        public const string Text = "Text";
    }
}
