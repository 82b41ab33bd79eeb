namespace Alerts
{
    /// <summary>
    /// Key names of the template placeholders (${"key": "value", ...}) that TemplateRenderer reads.
    /// </summary>
    static class Liberica
    {
        /// <summary>
        /// The key whose value replaces the placeholder. Its text is not known, so it holds its
        /// own name, as the string table's placeholders do.
        /// </summary>
        public const string kotlin_uppercase = "kotlin_uppercase";
    }
}
