/*
 * Holds a page number, video time, page view count, watch time, a note and a saved flag, and
 * round-trips them through a JSON object. LoadFrom fills the properties from whichever keys are
 * present, and ToDictionary writes back only values that are set, so ToJson and the json
 * constructor pair up.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using Newtonsoft.Json;

namespace Charting
{
    class LearningProgress
    {
        private const string PageNumberKey = "page_number";
        private const string VideoTimeKey = "video_time";
        private const string PageViewCountKey = "page_view_count";
        private const string WatchTimeKey = "watch_time";
        private const string NoteKey = "note";
        private const string FileSavedKey = "file_saved";

        private int pageNumber;

        public int PageNumber
        {
            get { return pageNumber; }
            set { pageNumber = value; }
        }

        private double videoTime;

        public double VideoTime
        {
            get { return videoTime; }
            set { videoTime = value; }
        }

        private int pageViewCount;

        public int PageViewCount
        {
            get { return pageViewCount; }
            set { pageViewCount = value; }
        }

        private int watchTime;

        public int WatchTime
        {
            get { return watchTime; }
            set { watchTime = value; }
        }

        public string Note
        {
            get { return note; }
            set { note = value; }
        }

        public bool FileSaved
        {
            get { return fileSaved; }
            set { fileSaved = value; }
        }

        private string note = Support.StringTable.GetString11();
        private bool fileSaved = false;

        public LearningProgress()
        {
        }

        /// <summary>
        /// Any failure, from bad JSON to a bad value, is swallowed. Properties assigned before the
        /// failure keep their new values, and the rest keep their defaults.
        /// </summary>
        public LearningProgress(string json)
        {
            try
            {
                var values = JsonConvert.DeserializeObject<Dictionary<string, object>>(json);
                LoadFrom(values);
            }
            catch
            {
            }
        }

        public void LoadFrom(Dictionary<string, object> values)
        {
            // A null map, which the JSON text null deserializes to, leaves everything unchanged.
            if (values == null) return;

            // Newtonsoft yields whole numbers as long and fractions as double. Convert.ToInt32
            // accepts both, rounds 4.6 to 5, and throws OverflowException beyond the int range.
            if (values.ContainsKey(Support.StringTable.our())) PageNumber = Convert.ToInt32(values[Support.StringTable.our()]);

            if (values.ContainsKey(Support.StringTable.ous())) VideoTime = Convert.ToDouble(values[Support.StringTable.ous()]);

            if (values.ContainsKey(Support.StringTable.ouu())) PageViewCount = Convert.ToInt32(values[Support.StringTable.ouu()]);

            if (values.ContainsKey(Support.StringTable.ouv())) WatchTime = Convert.ToInt32(values[Support.StringTable.ouv()]);

            // A JSON null under this key gives a null object, so ToString throws; the json
            // constructor swallows that exception.
            if (values.ContainsKey(Support.StringTable.ouw())) Note = values[Support.StringTable.ouw()].ToString();

            if (values.ContainsKey(Support.StringTable.oux())) FileSaved = Convert.ToBoolean(values[Support.StringTable.oux()]);
        }

        public Dictionary<string, object> ToDictionary()
        {
            var values = new Dictionary<string, object>();

            // Only positive numbers, a non-empty note and a true flag are written, so zero,
            // negative or cleared values are dropped. For example, a PageNumber of -1 saves
            // nothing and reloads as 0.
            if (PageNumber > 0) values[Support.StringTable.our()] = PageNumber;

            if (VideoTime > 0) values[Support.StringTable.ous()] = VideoTime;

            if (PageViewCount > 0) values[Support.StringTable.ouu()] = PageViewCount;

            if (WatchTime > 0) values[Support.StringTable.ouv()] = WatchTime;

            if (!string.IsNullOrEmpty(Note)) values[Support.StringTable.ouw()] = Note;

            if (FileSaved) values[Support.StringTable.oux()] = FileSaved;

            return values;
        }

        public string ToJson()
        {
            var values = ToDictionary();
            // When there is nothing to save, the StringTable default is returned instead of
            // serializing an empty map.
            if (values.Count == 0)
                return Support.StringTable.GetString11();
            else
                return Newtonsoft.Json.JsonConvert.SerializeObject(values);
        }
    }
}
