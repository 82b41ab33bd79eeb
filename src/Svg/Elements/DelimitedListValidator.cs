/*
 * Validates a value that holds several entries separated by Delimiter, applying the uniqueness
 * check and every inherited rule to each entry separately. It replaces FieldValidator.Validate but
 * reuses the base fields for label, trim, case and rules. The inherited transforms are unchanged
 * and still act on the whole value through ApplyTransforms.
 */
using System;
using System.Collections.Generic;
using Alerts;
using Support;

namespace Svg.Elements
{
    internal class DelimitedListValidator : FieldValidator
    {
        private string delimiter = StringTable.GetString33();

        private bool enforceUnique = true;

        public string Delimiter
        {
            get { return delimiter; }
            set { delimiter = value; }
        }

        public bool EnforceUnique
        {
            get { return enforceUnique; }
            set { enforceUnique = value; }
        }

        public DelimitedListValidator(string label, bool allowEmpty = false, bool trimInput = true)
            : base(label, allowEmpty, trimInput)
        {
        }

        public override bool Validate(string value)
        {
            if (value == null)
            {
                errorMessage = StringTable.GetString373();
                return false;
            }

            if (value.Length == 0 && AllowEmpty)
            {
                errorMessage = StringTable.GetString11();
                return true;
            }

            // Empty entries are dropped, so with a comma delimiter "A,,B" gives two parts, and a
            // value made only of delimiters gives none.
            string[] parts = value.Split(new string[1] { Delimiter }, StringSplitOptions.RemoveEmptyEntries);
            // A value made only of delimiters, with AllowEmpty set, skips the loop below and
            // passes.
            if (parts.Length == 0 && !AllowEmpty)
            {
                errorMessage = StringTable.GetString373();
                return false;
            }

            List<string> seen = new List<string>();
            foreach (string part in parts)
            {
                if (EnforceUnique)
                {
                    // The duplicate key is trimmed and lower-cased according to the settings, so
                    // with the defaults " ab" and "AB" count as the same entry. The rules still
                    // receive the untrimmed part.
                    string key = part;
                    if (trimInput)
                    {
                        key = key.Trim();
                    }

                    if (!caseSensitive)
                    {
                        key = key.ToLower();
                    }

                    // List.Contains scans every earlier key, so this check is quadratic in the
                    // number of entries.
                    if (seen.Contains(key))
                    {
                        errorMessage = StringTable.GetString2278() + part.Trim();
                        return false;
                    }

                    seen.Add(key);
                }

                foreach (ValidationRule item in rules)
                {
                    item.Label = label;
                    item.TrimInput = trimInput;
                    item.CaseSensitive = caseSensitive;
                    if (!item.IsValid(part))
                    {
                        // The message wraps the offending entry between two table strings after
                        // the rule's own message, so the user can tell which entry failed.
                        errorMessage = item.ErrorMessage + StringTable.GetString1138() + part + StringTable.GetString174();
                        return false;
                    }
                }
            }

            errorMessage = StringTable.GetString11();
            return true;
        }

        /// <summary>
        /// Copies the label-independent settings and shares the same rule instances; transforms are
        /// not copied.
        /// </summary>
        public DelimitedListValidator CloneWithLabel(string label)
        {
            DelimitedListValidator clone = new DelimitedListValidator(label, AllowEmpty, trimInput);
            clone.CaseSensitive = caseSensitive;
            clone.Delimiter = Delimiter;
            clone.EnforceUnique = EnforceUnique;
            foreach (ValidationRule item in rules)
            {
                clone.AddRule(item);
            }

            return clone;
        }
    }
}
