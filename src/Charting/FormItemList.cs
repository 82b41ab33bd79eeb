/*
 * Parses a JSON array of string-valued objects into FormItem objects and can fold them back into a
 * name-to-value dictionary.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Charting
{
    class FormItemList
    {
        private List<FormItem> items;

        public FormItemList(string json)
        {
            items = new List<FormItem>();

            try
            {
                // If the JSON fails to parse, the list stays empty. An element that makes FormItem
                // throw, such as a null entry, stops the loop and keeps the items added before it.
                foreach (Dictionary<string, string> values in JsonConvert.DeserializeObject<List<Dictionary<string, string>>>(json))
                    items.Add(new FormItem(values));
            }
            catch (Exception)
            {
            }
        }

        public List<FormItem> Items()
        {
            return items;
        }

        public bool HasItems()
        {
            return items.Count > 0;
        }

        public Dictionary<string, string> ToDictionary()
        {
            var values = new Dictionary<string, string>();

            foreach (FormItem item in items)
                if (item.HasName())
                    values[item.Name()] = item.Value();

            return values;
        }
    }
}
