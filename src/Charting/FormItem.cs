/*
 * Describes one form field built from a string dictionary: its name, type, label, value and a list
 * of options, where the value can be replaced through the setter overload. FormItemList creates
 * one of these for each JSON object and collects the values of named items back into a dictionary.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Charting
{
    class FormItem
    {
        private const string NameKey = "name";
        private const string TypeKey = "type";
        private const string LabelKey = "label";
        private const string ValueKey = "value";
        private const string ItemsKey = "items";

        public const string LabelType = "label";
        public const string TextType = "text";
        public const string SelectType = "select";
        public const string CheckType = "check";

        private List<string> options;
        private string name = Support.StringTable.GetString11();
        private string type = Support.StringTable.GetString11();
        private string label = Support.StringTable.GetString11();
        private string value = Support.StringTable.GetString11();

        public FormItem(Dictionary<string, string> values)
        {
            // Each key is optional, and a missing key keeps the StringTable default for that
            // field.
            if (values.ContainsKey(Support.StringTable.nur()))
                name = values[Support.StringTable.nur()];

            if (values.ContainsKey(Support.StringTable.osh()))
                type = values[Support.StringTable.osh()];

            if (values.ContainsKey(Support.StringTable.oeg()))
                label = values[Support.StringTable.oeg()];

            if (values.ContainsKey(Support.StringTable.ovi()))
                value = values[Support.StringTable.ovi()];

            // Options start as an empty list, so Options() still returns a list when the key is
            // absent or its text is not a valid JSON string array.
            options = new List<string>();

            if (values.ContainsKey(Support.StringTable.ovj()))
            {
                try
                {
                    // The options value must itself be a JSON array of strings. A parse failure is
                    // swallowed and keeps the empty list, while the JSON literal null yields a
                    // null list.
                    options = JsonConvert.DeserializeObject<List<string>>(values[Support.StringTable.ovj()]);
                }
                catch (Exception)
                {
                }
            }
        }

        public string Name()
        {
            return name;
        }

        public string Type()
        {
            return type;
        }

        public string Label()
        {
            return label;
        }

        public string Value()
        {
            return value;
        }

        public void Value(string newValue)
        {
            value = newValue;
        }

        public List<string> Options()
        {
            return options;
        }

        public bool HasValue()
        {
            return value != null && value.Length > 0;
        }

        public bool HasName()
        {
            // FormItemList.ToDictionary uses this check to skip unnamed items.
            return name != null && name.Length > 0;
        }
    }
}
