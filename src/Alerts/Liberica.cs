namespace Alerts
{
    /// <summary>
    /// Key names of the template placeholders (${"key": "value", ...}) that TemplateRenderer reads.
    /// </summary>
    static class Liberica
    {
        /// <summary>
        /// The key whose value replaces the placeholder; nothing in the tree names it, so the
        /// templates written here use "text".
        /// </summary>
        public const string kotlin_uppercase = "text";
    }
}
