/*
 * Parses a JSON array of objects with string values into a list of dictionaries and serves them by
 * position. Names() gives one value per entry in JSON order, and GetName and GetPath read further
 * values of the entry at a given index.
 */
using System;
using System.Collections.Generic;

using Newtonsoft.Json;

namespace App.Services
{
    class ContentCatalog
    {
        private const String NameKey = "name";
        private const String PathKey = "path";
        private const String CodeKey = "code";

        private List<Dictionary<String, String>> entries = new List<Dictionary<string, string>>();
        private List<String> names = new List<String>();

        private const string BaseUrl = "http://restapi.example/Files/Content/Files/";

        public ContentCatalog(string json)
        {
            this.entries = JsonConvert.DeserializeObject<List<Dictionary<string, string>>>(json);
            foreach (var entry in this.entries)
                names.Add(entry[Support.StringTable.nur()]);
        }

        public List<string> Names() { return names; }

        public string GetName(int index)
        {
            var ci = this.entries[index];
            return ci[Support.StringTable.ojn()];
        }

        /// <summary>
        /// Joins a StringTable prefix, the entry's value and the StringTable.orq() suffix. An index
        /// past the end of the list throws ArgumentOutOfRangeException.
        /// </summary>
        public string GetPath(int index)
        {
            var p = this.entries[index];
            return Support.StringTable.pae() + p[Support.StringTable.nxk()] + Support.StringTable.orq();
        }
    }
}
