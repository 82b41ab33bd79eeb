using Support;
using System;

namespace Alerts
{
    class ArgumentPair
    {
        private string _API;

        private string _Code;

        public ArgumentPair(string text)
        {
            // For null, empty, or text matching the table value in any letter case, both fields
            // stay null.
            if (String.IsNullOrEmpty(text) || text.ToLower().Equals(StringTable.ntw()))
            {
                return;
            }
            // The text is split on spaces and runs of spaces are collapsed. Only the first two
            // words are kept.
            string[] result = text.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            _API = result[0];
            if (result.Length > 1)
            {
                _Code = result[1];
            }
        }
    }
}
