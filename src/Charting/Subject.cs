/*
 * Builds one subject from a JSON entry of the catalog. The entry names a folder under the catalog
 * path and holds a value from which an 8-character key is derived to decrypt the settings file in
 * that folder. The decrypted settings JSON fills the descriptive fields, question counts and exam
 * options. Two of its values, when non-empty, become the objective and theory question sets. A
 * protected store is opened with a second key, derived from the same entry value, when the
 * settings contain a given key. The query methods combine codes from whichever sets exist and drop
 * duplicates.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;

namespace Charting
{
    class Subject
    {
        /// <summary>
        /// Keeps this string-table default unless the settings supply an icon.
        /// </summary>
        private string icon = Support.StringTable.oha();

        public string Misc = Support.StringTable.GetString11();

        /// <summary>
        /// Stays at its default when the entry lacks the key, or when combining the path throws.
        /// </summary>
        public string MergeInfoPath = Support.StringTable.GetString11();

        public const string ContentNameKey = "contentname";

        public const string ContentVersionKey = "contentversion";

        public const string ContentIdKey = "contentid";

        public const string CompanyNameKey = "companyname";

        public const string AuthorIdKey = "authorid";

        public const string RevisionKey = "revision";

        public const string DefaultExamModeKey = "defaultexammode";

        public const string DefaultExamTimeKey = "defaultexamtime";

        public const string EnableExamModeKey = "enableexammode";

        public const string EnableExamTimeKey = "enableexamtime";

        public const string EnableShuffleQuestionKey = "enableshufflequestion";

        public const string EnableShuffleOptionKey = "enableshuffleoption";

        public const string DefaultShuffleQuestionKey = "defaultshufflequestion";

        public const string DefaultShuffleOptionKey = "defaultshuffleoption";

        public const string DefaultExampleUsernameKey = "defaultexampleusername";

        public const string SeasonNameKey = "seasonname";

        public const string QuestionCountKey = "questioncount";

        public const string ObjectiveQuestionCountKey = "objective_questioncount";

        public const string TheoryQuestionCountKey = "theory_questioncount";

        public const string IconKey = "icon";

        public const string MiscKey = "misc";

        public const string MergeInfoKey = "mergeinfo";

        public string Name;

        public string Version;

        public string AuthorId;

        public string CompanyName;

        public string Revision;

        public string SeasonName;

        public int QuestionCount;

        public int ObjectiveQuestionCount;

        public int TheoryQuestionCount;

        /// <summary>
        /// The private defaults hold values exactly as read from settings; the public fields below
        /// start as copies of some of them.
        /// </summary>
        private string defaultExamMode;

        private string defaultExamTime;

        private bool enableExamMode;

        private bool enableExamTime;

        private bool enableShuffleQuestion;

        private bool enableShuffleOption;

        private bool defaultShuffleQuestion;

        private bool defaultShuffleOption;

        private string defaultExampleUsername;

        public string ExampleUsername;

        public string ExamDataPath;

        public bool ShuffleQuestionDefault;

        public bool ShuffleOptionDefault;

        /// <summary>
        /// Passed to both Subject2 instances and used to decrypt the settings file.
        /// </summary>
        public string EncryptionKey;

        public string SubjectPath;

        private string objectiveData;

        private string theoryData;

        /// <summary>
        /// Null when the settings value for it is empty after trimming; the same holds for
        /// TheorySet.
        /// </summary>
        public Subject2 ObjectiveSet;

        public Subject2 TheorySet;

        /// <summary>
        /// Null unless the settings contain the store key.
        /// </summary>
        public SecureVault ProtectedStore;

        public static string[] ExamModeNames = new string[]
        {
            Support.StringTable.oib(),
            Support.StringTable.oic(),
            Support.StringTable.oid()
        };

        public const int KeyLength = 8;

        public const string SettingsFileName = "ssetting.tds";

        public Subject(string a, string e)
        {
            // Every indexer read on either dictionary without ContainsKey throws
            // KeyNotFoundException when the key is missing, so those settings are mandatory.
            Dictionary<string, string> dictionary = JsonConvert.DeserializeObject<Dictionary<string, string>>(a);
            SubjectPath = Common.PathCombine(new string[]
            {
                e,
                dictionary[Support.StringTable.nxk()]
            });
            string text = Common.PathCombine(new string[]
            {
                SubjectPath,
                Support.StringTable.ohb()
            });
            string text2 = dictionary[Support.StringTable.ohc()];
            // The key is the first 8 characters of HashInterleaved over the entry value. The same
            // value is reused below for the store key.
            EncryptionKey = Alerts.CryptoHelper.HashInterleaved(text2).Substring(0, 8);
            // The settings file path combines SubjectPath with a string-table file name.
            Dictionary<string, string> settings = JsonConvert.DeserializeObject<Dictionary<string, string>>(Alerts.CryptoHelper.DecryptFromSource(text, EncryptionKey, null));
            Name = settings[Support.StringTable.ohd()];
            Version = settings[Support.StringTable.ohe()];
            AuthorId = settings[Support.StringTable.ohf()];
            CompanyName = settings[Support.StringTable.ohg()];
            Revision = settings[Support.StringTable.ohh()];
            SeasonName = settings[Support.StringTable.ohi()];
            // A count that is not numeric, or a flag that is not a boolean string, makes the
            // conversion throw and aborts the whole constructor.
            QuestionCount = Convert.ToInt32(settings[Support.StringTable.ohj()]);
            ObjectiveQuestionCount = Convert.ToInt32(settings[Support.StringTable.ohk()]);
            TheoryQuestionCount = Convert.ToInt32(settings[Support.StringTable.ohl()]);
            enableExamMode = Convert.ToBoolean(settings[Support.StringTable.ohm()]);
            enableExamTime = Convert.ToBoolean(settings[Support.StringTable.ohn()]);
            enableShuffleQuestion = Convert.ToBoolean(settings[Support.StringTable.oho()]);
            enableShuffleOption = Convert.ToBoolean(settings[Support.StringTable.ohp()]);
            defaultExamMode = settings[Support.StringTable.ohq()];
            defaultExamTime = settings[Support.StringTable.ohr()];
            defaultShuffleQuestion = Convert.ToBoolean(settings[Support.StringTable.ohs()]);
            defaultShuffleOption = Convert.ToBoolean(settings[Support.StringTable.oht()]);
            defaultExampleUsername = settings[Support.StringTable.ohu()];
            if (settings.ContainsKey(Support.StringTable.ohv()))
            {
                icon = settings[Support.StringTable.ohv()];
            }
            if (dictionary.ContainsKey(Support.StringTable.ohw()))
            {
                try
                {
                    // The merge path is built under the catalog base path and a string-table
                    // folder, not under SubjectPath.
                    MergeInfoPath = Common.PathCombine(new string[]
                    {
                        e,
                        Support.StringTable.ohx(),
                        dictionary[Support.StringTable.ohw()]
                    });
                }
                catch (Exception)
                {
                }
            }
            ExamDataPath = defaultExamTime;
            ExampleUsername = defaultExamMode;
            // Callers may change these public copies; the private fields keep the values read from
            // settings.
            ShuffleQuestionDefault = defaultShuffleQuestion;
            ShuffleOptionDefault = defaultShuffleOption;
            // Trimming makes a whitespace-only value count as empty, so no set is created for it.
            objectiveData = settings[Support.StringTable.ohy()].Trim();
            theoryData = settings[Support.StringTable.ohz()].Trim();
            if (objectiveData.Length > 0)
            {
                // The fourth argument is true for the objective set and false for the theory set.
                ObjectiveSet = new Subject2(objectiveData, SubjectPath, this, true, EncryptionKey);
            }
            if (theoryData.Length > 0)
            {
                TheorySet = new Subject2(theoryData, SubjectPath, this, false, EncryptionKey);
            }
            if (settings.ContainsKey(Support.StringTable.oia()))
            {
                // Keeps the first 32 characters of Sha1Hex over the entry value followed by its
                // upper-case form. For example, "ab" is hashed as "abAB".
                string key = Alerts.CryptoHelper.Sha1Hex(text2 + text2.ToUpper()).Substring(0, 32);
                ProtectedStore = new SecureVault(SubjectPath, key);
            }
        }

        /// <summary>
        /// True if either existing set reports any enabled entry; false when both sets are null.
        /// </summary>
        public bool HasQuestions()
        {
            return (ObjectiveSet != null && ObjectiveSet.HasAnyEnabled()) || (TheorySet != null && TheorySet.HasAnyEnabled());
        }

        /// <summary>
        /// Objective codes come first, followed by theory codes not already present. List.Contains
        /// makes this quadratic in the number of codes.
        /// </summary>
        public List<string> GetAllQuestionIds()
        {
            List<string> list = new List<string>();
            if (ObjectiveSet != null)
            {
                foreach (string text in ObjectiveSet.QuestionCodes)
                {
                    if (!list.Contains(text))
                    {
                        list.Add(text);
                    }
                }
            }
            if (TheorySet != null)
            {
                foreach (string text2 in TheorySet.QuestionCodes)
                {
                    if (!list.Contains(text2))
                    {
                        list.Add(text2);
                    }
                }
            }
            return list;
        }

        /// <summary>
        /// Works like GetAllQuestionIds but gathers each set's marked codes instead.
        /// </summary>
        public List<string> GetAllTopics()
        {
            List<string> list = new List<string>();
            if (ObjectiveSet != null)
            {
                foreach (string text in ObjectiveSet.GetMarkedCodes())
                {
                    if (!list.Contains(text))
                    {
                        list.Add(text);
                    }
                }
            }
            if (TheorySet != null)
            {
                foreach (string text2 in TheorySet.GetMarkedCodes())
                {
                    if (!list.Contains(text2))
                    {
                        list.Add(text2);
                    }
                }
            }
            return list;
        }

        public bool HasObjective()
        {
            return ObjectiveSet != null;
        }

        public bool HasTheory()
        {
            return TheorySet != null;
        }

        /// <summary>
        /// Compares case-insensitively with the enum name Objective. Any other string, including
        /// Theory or a misspelling, returns TheorySet, which may be null. A null argument throws.
        /// </summary>
        public Subject2 GetSetByType(string a)
        {
            if (a.Equals(ExamType.Objective.ToString(), StringComparison.OrdinalIgnoreCase))
            {
                return ObjectiveSet;
            }
            return TheorySet;
        }

        /// <summary>
        /// Returns an empty list, not null, when there is no objective set.
        /// </summary>
        public List<string> GetObjectiveItems()
        {
            List<string> list = new List<string>();
            if (!HasObjective())
            {
                return list;
            }
            list.AddRange(ObjectiveSet.GetActiveCodes());
            return list;
        }

        public enum EXAM_MODES
        {
            Practice,

            Study,

            Mock
        }

        public enum ExamType
        {
            Objective,

            Theory
        }
    }
}
