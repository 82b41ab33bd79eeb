/*
 * Defines the base for single-value checks used by FieldValidator and DelimitedListValidator.
 * Subclasses implement IsValid, and the owning validator writes Label, TrimInput and CaseSensitive
 * into the rule before each call, then reads ErrorMessage after a failure.
 */
using Support;
using Svg.Elements;

namespace Alerts
{
    internal abstract class ValidationRule
    {
        protected string errorMessage = StringTable.GetString11();

        protected bool caseSensitive;

        protected bool trimInput = true;

        protected string label;

        public abstract bool IsValid(string value);

        public string ErrorMessage
        {
            get { return errorMessage; }
        }

        public bool CaseSensitive
        {
            get { return caseSensitive; }
            set { caseSensitive = value; }
        }

        public bool TrimInput
        {
            get { return trimInput; }
            set { trimInput = value; }
        }

        public string Label
        {
            get { return label; }
            set { label = value; }
        }

        /// <summary>
        /// A null or empty label is replaced by a table default, so label is non-empty right after
        /// construction.
        /// </summary>
        public ValidationRule(string label = "")
        {
            if (string.IsNullOrEmpty(label))
            {
                label = StringTable.GetString386();
            }

            this.label = label;
        }

        /// <summary>
        /// True when errorMessage is neither null nor empty.
        /// </summary>
        public bool HasErrorMessage()
        {
            return !string.IsNullOrEmpty(errorMessage);
        }
    }
}
