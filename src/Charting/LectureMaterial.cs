using System;
using System.Collections.Generic;
using ZenteVia;
using Alerts;

namespace Charting
{
    /// <summary>
    /// One item of a study folder: a lecture (pages or video) or a test, with its tags and whether
    /// it is done. Its code is the material code the lecture activity and lecture test tables
    /// keep.
    /// </summary>
    class LectureMaterial
    {
        public const string LectureType = "LECTURE";
        public const string TestType = "TEST";
        private const string TypeKey = "type";
        private const string TagsKey = "tags";
        private const string CompletedKey = "completed";
        private const string LectureKey = "lecture";
        private const string TestKey = "test";

        private string id;
        private string title;
        private string path;
        private TestFolder folder;
        private string materialType = LectureType;
        private bool completed;
        private LectureAttribute lecture = new LectureAttribute();
        private LectureTestAttribute test = new LectureTestAttribute();

        /// <summary>The item's tags.</summary>
        public List<string> Tags = new List<string>();

        public LectureMaterial(string id, string title, string path, TestFolder folder)
        {
            this.id = id;
            this.title = title;
            this.path = path;
            this.folder = folder;
        }

        public string ID() { return id; }
        public string GetMaterialCode() { return id; }
        public TestFolder Topic() { return folder; }
        public string MaterialName() { return materialType; }
        public bool IsLecture() { return materialType.Equals(LectureType, StringComparison.OrdinalIgnoreCase); }
        public LectureAttribute Lecture() { return lecture; }
        public LectureTestAttribute Test() { return test; }

        /// <summary>The item's name, its title.</summary>
        public string Title() { return title; }

        /// <summary>Whether the item is done.</summary>
        public bool IsCompleted() { return completed; }

        /// <summary>Marks the item not done again.</summary>
        public void ResetCompleted() { completed = false; }

        /// <summary>Whether the title or the code holds the query, case ignored.</summary>
        public bool Matches(string query)
        {
            return title.IndexOf(query, StringComparison.OrdinalIgnoreCase) >= 0 || id.IndexOf(query, StringComparison.OrdinalIgnoreCase) >= 0;
        }

        /// <summary>
        /// Reads the item's type, tags, done flag and its lecture or test settings from its entry
        /// in the folder's data; a missing key keeps the default.
        /// </summary>
        public void LoadEntry(Dictionary<string, object> entry)
        {
            materialType = JsonListHelper.GetValue<string>(entry, TypeKey) ?? materialType;
            Tags = JsonListHelper.ParseList<string>(entry, TagsKey) ?? Tags;
            completed = JsonListHelper.GetValue<bool>(entry, CompletedKey);
            lecture = JsonListHelper.GetValue<LectureAttribute>(entry, LectureKey) ?? lecture;
            test = JsonListHelper.GetValue<LectureTestAttribute>(entry, TestKey) ?? test;
        }
    }
}
