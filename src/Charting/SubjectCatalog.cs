/*
 * Loads a catalog of subjects from a folder. It decrypts a configuration file, reads optional
 * descriptive values from the resulting JSON, then builds one Subject for each string in the
 * embedded JSON subject list, all rooted at the same base path. When decryption returns null, the
 * constructor returns early with subjects null and loaded false. The subject queries then throw,
 * so IsLoaded needs checking first. IsAllowed checks a name against a comma-separated allow list,
 * where an empty list allows every name.
 */
using Newtonsoft.Json;
using System.Collections.Generic;
using System.Linq;

namespace Charting
{
    class SubjectCatalog
    {
        public const string ConfigFileName = "mconf.tdl";

        private const string ResourceFolder = "res";

        private List<Subject> subjects;

        /// <summary>
        /// Holds the raw JSON list of subject entries; each entry is handed to a Subject
        /// constructor.
        /// </summary>
        private string subjectsJson = Support.StringTable.GetString11();

        public string BasePath;

        public string FolderName;

        public string Title = Support.StringTable.GetString11();

        public string Author = Support.StringTable.GetString11();

        public string Copyright = Support.StringTable.GetString11();

        public string Website = Support.StringTable.GetString11();

        public string ReleaseRevision = Support.StringTable.GetString11();

        public string AllowedTopics = Support.StringTable.GetString11();

        public string Notes = Support.StringTable.GetString11();

        private bool loaded;

        /// <summary>
        /// With g true, a is used as the catalog folder directly. Otherwise the folder is a, then
        /// e, then a string-table subfolder.
        /// </summary>
        public SubjectCatalog(string a, string e, bool g = false)
        {
            FolderName = e;
            string text = g ? a : Common.PathCombine(new string[]
            {
                a,
                e,
                Support.StringTable.oie()
            });
            // Unlike the per-subject files, this one is decrypted with a string-table key rather
            // than a derived one.
            string text2 = Alerts.CryptoHelper.DecryptFromSource(Common.PathCombine(new string[]
            {
                text,
                Support.StringTable.oif()
            }), Support.StringTable.GetString11(), null);
            if (text2 == null)
            {
                return;
            }
            Dictionary<string, string> dictionary = JsonConvert.DeserializeObject<Dictionary<string, string>>(text2);
            // Required: a missing subject list throws here. The optional values below use
            // ContainsKey and keep their defaults when absent.
            subjectsJson = dictionary[Support.StringTable.oig()];
            // Set only after successful decryption, so it stays null on the early return.
            BasePath = text;
            if (dictionary.ContainsKey(Support.StringTable.oih()))
            {
                Title = dictionary[Support.StringTable.oih()];
            }
            if (dictionary.ContainsKey(Support.StringTable.oii()))
            {
                Author = dictionary[Support.StringTable.oii()];
            }
            if (dictionary.ContainsKey(Support.StringTable.oij()))
            {
                Copyright = dictionary[Support.StringTable.oij()];
            }
            if (dictionary.ContainsKey(Support.StringTable.oik()))
            {
                Website = dictionary[Support.StringTable.oik()];
            }
            if (dictionary.ContainsKey(Support.StringTable.nkb()))
            {
                ReleaseRevision = dictionary[Support.StringTable.nkb()];
            }
            if (dictionary.ContainsKey(Support.StringTable.oil()))
            {
                // Removes every occurrence of a string-table entry from the allow list before
                // storing it.
                AllowedTopics = dictionary[Support.StringTable.oil()].Replace(Support.StringTable.GetString27(), Support.StringTable.GetString11());
            }
            if (dictionary.ContainsKey(Support.StringTable.oim()))
            {
                Notes = dictionary[Support.StringTable.oim()];
            }
            List<string> list = JsonConvert.DeserializeObject<List<string>>(subjectsJson);
            subjects = new List<Subject>();
            foreach (string a2 in list)
            {
                // A single failing subject entry throws out of this constructor, leaving loaded
                // false.
                subjects.Add(new Subject(a2, text));
            }
            loaded = true;
        }

        /// <summary>
        /// Upper-cases and trims the whole list once, then splits on commas without trimming each
        /// entry, while the argument is only upper-cased. For example, if "A, B" still has its
        /// space, it allows "A" and " B" but not "B". A null argument throws when the list is
        /// non-empty.
        /// </summary>
        public bool IsAllowed(string a)
        {
            if (string.IsNullOrEmpty(AllowedTopics))
            {
                return true;
            }
            return AllowedTopics.ToUpper().Trim().Split(new char[] { ',' })
                .Contains(a.ToUpper());
        }

        /// <summary>
        /// Throws when the subject list is empty or was never built.
        /// </summary>
        public Subject GetFirstSubject()
        {
            return subjects[0];
        }

        /// <summary>
        /// Returns the first subject whose name matches case-insensitively, or null if none
        /// matches.
        /// </summary>
        public Subject FindSubject(string a)
        {
            foreach (Subject subject in subjects)
            {
                if (subject.Name.Equals(a, System.StringComparison.OrdinalIgnoreCase))
                {
                    return subject;
                }
            }
            return null;
        }

        /// <summary>
        /// Merges every subject's question ids in catalog order, keeping only the first occurrence
        /// of each.
        /// </summary>
        public List<string> GetAllItems()
        {
            List<string> list = new List<string>();
            foreach (Subject subject in subjects)
            {
                foreach (string item in subject.GetAllQuestionIds())
                {
                    if (!list.Contains(item))
                    {
                        list.Add(item);
                    }
                }
            }
            return list;
        }

        public int GetSubjectCount()
        {
            return subjects.Count;
        }

        public bool IsLoaded()
        {
            return loaded;
        }

        private static SubjectCatalog instance;
    }
}
