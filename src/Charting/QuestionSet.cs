/*
 * Holds one question set read from an XML element: the ids of its question files, the allowed
 * question counts, an optional topic subset and per-file marks. It turns the user's choice of file
 * and count into file paths and decrypted XML. The constructor fills the fields from child
 * elements and resolves DataPath under the owner's folder. EffectiveId and EffectiveCount then
 * prefer a value set through SetSelectedId or SetSelectedCount over the defaults chosen by
 * CurrentIndex and CurrentCountIndex. Each loader builds a path from DataPath, the id and a
 * suffix, decrypts the file with the owner's parent key and parses it, retrying once on a
 * character-filtered copy if parsing fails.
 */
using System;
using System.Collections.Generic;
using System.Xml.Linq;
using System.Linq;

namespace Charting
{
    class QuestionSet
    {
        public const string RandomId = "RANDOM";

        public const string AllId = "ALL";

        public bool IsSelected;

        public string Name;

        /// <summary>
        /// Ids of the question files, in XML order. CurrentIndex, IndexOfId and GetMarks all work
        /// by position in this array, so Marks lines up with it entry by entry.
        /// </summary>
        public string[] FileIds;

        /// <summary>
        /// Stays null when the subset element is empty. Otherwise it is split on either a
        /// multi-character separator or a single character, depending on which one the text
        /// contains.
        /// </summary>
        public string[] Subset;

        public string State;

        /// <summary>
        /// The literal list set in the constructor is replaced by the parsed list a few lines
        /// later.
        /// </summary>
        public int[] QuestionCounts;

        public bool Compulsory;

        public string FolderName;

        public string CurrentId;

        public int DefaultCount;

        /// <summary>
        /// Read from an attribute of the same element as CurrentCountIndex. Both must be in range
        /// for FileIds and QuestionCounts, or the constructor throws when it indexes them.
        /// </summary>
        public int CurrentIndex;

        public int CurrentCountIndex;

        public string Topic;

        /// <summary>
        /// Null when the marks element is absent; GetMarks then returns 0 for every id.
        /// </summary>
        public int[] Marks;

        /// <summary>
        /// Null or empty means nothing is chosen, and EffectiveId falls back to CurrentId.
        /// </summary>
        private string selectedId;

        /// <summary>
        /// Zero means nothing is chosen, and EffectiveCount falls back to DefaultCount, so a count
        /// of 0 cannot itself be selected.
        /// </summary>
        private int selectedCount;

        /// <summary>
        /// Starts equal to Compulsory.
        /// </summary>
        public bool Enabled;

        /// <summary>
        /// Starts empty and is replaced wholesale by SetSelectedTopics, not copied.
        /// </summary>
        private List<string> selectedTopics;

        public const string SubjectKey = "subject";

        private const string NameKey = "name";

        private const string SubsetKey = "subset";

        private const string FolderKey = "folder";

        private const string NoQuestionKey = "noque";

        private const string IdKey = "id";

        private const string CompulsoryKey = "compulsary";

        private const string RevisionKey = "revision";

        private const string DefaultKey = "default";

        private const string DefaultSubsetKey = "ds";

        private const string DefaultQuestionKey = "dq";

        private const string StateKey = "state";

        private const string TopicsKey = "topics";

        private const string QuizKey = "quiz";

        private const string SubsetQuestionCountKey = "sqcount";

        private const string FileExtension = ".tdx";

        private const string ImagesFolder = "imgs";

        public Subject2 Owner;

        public string DataPath;

        /// <summary>
        /// Used for every decryption in this class; it ends up holding the key of the owner's
        /// parent.
        /// </summary>
        private string encryptionKey;

        /// <summary>
        /// False unless the optional element exists and parses as a boolean.
        /// </summary>
        private bool noQuestions;

        public QuestionSet(XElement a, Subject2 e)
        {
            // Except selectedTopics, which starts empty, each of these fields is reassigned from
            // the XML or the owner later in this constructor.
            QuestionCounts = new int[] { 10, 20, 30, 40, 50 };
            CurrentId = Support.StringTable.GetString11();
            Topic = Support.StringTable.GetString56();
            selectedTopics = new List<string>();
            DataPath = Support.StringTable.GetString11();
            encryptionKey = Support.StringTable.GetString11();
            Owner = e;
            encryptionKey = e.Parent.EncryptionKey;
            // Element returns null for a missing child, and reading .Value on it throws. Every
            // element read here without a Count check is therefore mandatory.
            Name = a.Element(System.Xml.Linq.XName.Get(Support.StringTable.nur())).Value.Trim();
            // Ids and counts are both split on the first character of the same string-table entry.
            // A count that is not numeric makes Convert.ToInt32 throw.
            FileIds = a.Element(System.Xml.Linq.XName.Get(Support.StringTable.oio())).Value.Trim().Split(Support.StringTable.GetString33()[0]);
            QuestionCounts = Array.ConvertAll(a.Element(System.Xml.Linq.XName.Get(Support.StringTable.oip())).Value.Trim().Split(Support.StringTable.GetString33()[0]), new Converter<string, int>(Convert.ToInt32));
            Compulsory = Convert.ToBoolean(a.Element(System.Xml.Linq.XName.Get(Support.StringTable.oiq())).Value.Trim());
            FolderName = a.Element(XName.Get(Support.StringTable.oir())).Value.Trim();
            // Both indices come from one element and choose the defaults. For example, counts
            // 10,20,30 with a count index of 1 give DefaultCount 20.
            CurrentIndex = Convert.ToInt32(a.Element(System.Xml.Linq.XName.Get(Support.StringTable.ois())).Attribute(System.Xml.Linq.XName.Get(Support.StringTable.oit())).Value.Trim());
            CurrentCountIndex = Convert.ToInt32(a.Element(System.Xml.Linq.XName.Get(Support.StringTable.ois())).Attribute(System.Xml.Linq.XName.Get(Support.StringTable.oiu())).Value.Trim());
            CurrentId = FileIds[CurrentIndex];
            DefaultCount = QuestionCounts[CurrentCountIndex];
            State = a.Element(System.Xml.Linq.XName.Get(Support.StringTable.nty())).Value.Trim();
            Topic = a.Element(System.Xml.Linq.XName.Get(Support.StringTable.ohi())).Value.Trim();
            Enabled = Compulsory;
            string text = a.Element(System.Xml.Linq.XName.Get(Support.StringTable.oiv())).Value.Trim();
            // An empty or whitespace-only subset element leaves Subset null, which
            // HasMultipleSubsets and GetSelectedArray both handle.
            if (!string.IsNullOrEmpty(text))
            {
                // The multi-character separator wins when it is present. RemoveEmptyEntries
                // applies only on that branch; the single-character split keeps empty entries.
                if (text.Contains(Support.StringTable.GetString164()))
                {
                    Subset = text.Split(new string[]
                    {
                        Support.StringTable.GetString164()
                    }, StringSplitOptions.RemoveEmptyEntries);
                }
                else
                {
                    Subset = text.Split(Support.StringTable.GetString33()[0]);
                }
            }
            if (a.Elements(XName.Get(Support.StringTable.oiw())).Count() > 0)
            {
                noQuestions = Convert.ToBoolean(a.Element(System.Xml.Linq.XName.Get(Support.StringTable.oiw())).Value);
            }
            if (a.Elements(XName.Get(Support.StringTable.oix())).Count() > 0)
            {
                // Marks are comma separated and matched to FileIds by position. For example, "2,3"
                // gives the first file 2 marks and the second file 3.
                Marks = Array.ConvertAll(a.Element(System.Xml.Linq.XName.Get(Support.StringTable.oix())).Value.Trim().Split(new char[]
                {
                    ','
                }), new Converter<string, int>(Convert.ToInt32));
            }
            // Question files and the meta file are looked up under this folder, inside the owner's
            // folder.
            DataPath = Common.PathCombine(new string[]
            {
                e.FolderPath,
                FolderName
            });
        }

        /// <summary>
        /// Reapplies the index-based defaults. The selected id and count are left alone and still
        /// take precedence in EffectiveId and EffectiveCount.
        /// </summary>
        private void ResetCurrent()
        {
            CurrentId = FileIds[CurrentIndex];
            DefaultCount = QuestionCounts[CurrentCountIndex];
        }

        /// <summary>
        /// Gives the same path that GetQuestionFilePath builds for EffectiveId.
        /// </summary>
        public string GetFilePath()
        {
            return Common.PathCombine(new string[]
            {
                DataPath,
                EffectiveId() + Support.StringTable.oiy()
            });
        }

        /// <summary>
        /// Returns the decrypted text of the effective file without parsing it.
        /// </summary>
        public string LoadContent()
        {
            string a = GetQuestionFilePath(EffectiveId());
            return DecryptContent(a);
        }

        private string GetQuestionFilePath(string a)
        {
            return Common.PathCombine(new string[]
            {
                DataPath,
                a + Support.StringTable.oiy()
            });
        }

        /// <summary>
        /// Every file read in this class goes through here, using encryptionKey.
        /// </summary>
        private string DecryptContent(string a)
        {
            return Alerts.CryptoHelper.DecryptFromSource(a, encryptionKey, (string)null);
        }

        /// <summary>
        /// Merges every file in FileIds. The first file's root becomes the result and the children
        /// of each later root are appended to it, so the result keeps the first root's name and
        /// attributes. Returns null if FileIds is empty.
        /// </summary>
        public XElement LoadAllQuestions()
        {
            XElement xelement = (XElement)null;
            foreach (string text in FileIds)
            {
                string a = GetQuestionFilePath(text);
                string text2 = DecryptContent(a);
                XDocument xdocument;
                try
                {
                    xdocument = XDocument.Parse(text2);
                }
                catch
                {
                    xdocument = XDocument.Parse(SanitizeXml(text2));
                }
                if (xelement == null)
                {
                    xelement = xdocument.Root;
                }
                else
                {
                    xelement.Add(xdocument.Root.Elements());
                }
            }
            return xelement;
        }

        /// <summary>
        /// An index outside FileIds throws before any file is read.
        /// </summary>
        public XElement LoadQuestionAt(int a)
        {
            return LoadQuestion(FileIds[a]);
        }

        public XElement LoadQuestion(string a)
        {
            string a2 = GetQuestionFilePath(a);
            string s = DecryptContent(a2);
            XDocument xdocument;
            try
            {
                xdocument = XDocument.Parse(s);
            }
            catch
            {
                xdocument = XDocument.Parse(SanitizeXml(s));
            }
            return xdocument.Root;
        }

        /// <summary>
        /// When the effective id equals either of two string-table ids, merges all files the same
        /// way LoadAllQuestions does. Otherwise it parses only the effective file.
        /// </summary>
        public XElement LoadAllContent()
        {
            string text = Support.StringTable.GetString11();
            XElement xelement = null;
            if (Support.StringTable.oin().Equals(EffectiveId()) || Support.StringTable.oiz().Equals(EffectiveId()))
            {
                foreach (string text2 in FileIds)
                {
                    string a = GetQuestionFilePath(text2);
                    text = DecryptContent(a);
                    XDocument xdocument;
                    try
                    {
                        xdocument = XDocument.Parse(text);
                    }
                    catch
                    {
                        xdocument = XDocument.Parse(SanitizeXml(text));
                    }
                    if (xelement == null)
                    {
                        xelement = xdocument.Root;
                    }
                    else
                    {
                        xelement.Add(xdocument.Root.Elements());
                    }
                }
            }
            else
            {
                text = LoadContent();
                XDocument xdocument2;
                try
                {
                    xdocument2 = XDocument.Parse(text);
                }
                catch
                {
                    xdocument2 = XDocument.Parse(SanitizeXml(text));
                }
                xelement = xdocument2.Root;
            }
            return xelement;
        }

        /// <summary>
        /// Null means no topic filter: there is no subset, nothing is chosen, or the count of
        /// chosen topics equals the subset size. For example, a subset of 3 with 3 chosen returns
        /// null.
        /// </summary>
        public string[] GetSelectedArray()
        {
            if (Subset == null || Subset.Length == 0 || Subset.Length == selectedTopics.Count || selectedTopics.Count == 0)
            {
                return null;
            }
            return selectedTopics.ToArray();
        }

        public string GetMetaFilePath()
        {
            return Common.PathCombine(new string[]
            {
                DataPath,
                Support.StringTable.oja()
            });
        }

        /// <summary>
        /// Three keys are the same string-table names the constructor reads Name, QuestionCounts
        /// and Subset from. Topics are joined with the multi-character separator the constructor
        /// recognizes when splitting Subset.
        /// </summary>
        public Dictionary<string, string> ToDictionary()
        {
            return new Dictionary<string, string>
            {
                {
                    Support.StringTable.nur(),
                    Name
                },
                {
                    Support.StringTable.ojb(),
                    EffectiveId()
                },
                {
                    Support.StringTable.oip(),
                    EffectiveCount().ToString()
                },
                {
                    Support.StringTable.oiv(),
                    string.Join(Support.StringTable.GetString164(), SelectedTopics())
                }
            };
        }

        /// <summary>
        /// Keeps only characters that XML 1.0 allows: tab, LF, CR, U+0020 to U+D7FF and U+E000 to
        /// U+FFFD. Surrogate halves are dropped, so characters outside the BMP disappear, as do
        /// U+FFFE, U+FFFF and other control characters. Null input returns null.
        /// </summary>
        public static string SanitizeXml(string a)
        {
            if (a == null)
            {
                return null;
            }
            System.Text.StringBuilder stringBuilder = new System.Text.StringBuilder();
            for (int i = 0; i < a.Length; i++)
            {
                char c = a[i];
                if ((c >= ' ' && c <= '\ud7ff') || (c >= '\ue000' && c <= '\ufffd') || c == '\t' || c == '\n' || c == '\r')
                {
                    stringBuilder.Append(c);
                }
            }
            return stringBuilder.ToString();
        }

        /// <summary>
        /// Index 0 holds a string-table label, so label i+1 matches QuestionCounts[i]. For example,
        /// counts 10,20 give three labels.
        /// </summary>
        public string[] GetQuestionCountLabels()
        {
            List<string> list = new List<string>
            {
                Support.StringTable.oiz()
            };
            foreach (int num in QuestionCounts)
            {
                list.Add(num.ToString());
            }
            return list.ToArray();
        }

        /// <summary>
        /// Returns 0 when Marks is null, or when the position found for the id is negative or past
        /// the end of Marks.
        /// </summary>
        public int GetMarks(string a)
        {
            if (Marks == null)
            {
                return 0;
            }
            int num = FileIds.IndexOfThis(a);
            if (num < 0 || num >= Marks.Length)
            {
                return 0;
            }
            return Marks[num];
        }

        public bool HasNoQuestions()
        {
            return noQuestions;
        }

        /// <summary>
        /// Both this and HasTheorySet answer from the owner, not from this set's fields.
        /// </summary>
        public bool HasObjectiveSet()
        {
            return Owner.GetIsLocked();
        }

        public bool HasTheorySet()
        {
            return Owner.GetIsUnlocked();
        }

        /// <summary>
        /// Compares against the same string-table id that LoadAllContent treats as a merge-all
        /// case.
        /// </summary>
        public bool IsObjectiveType()
        {
            return EffectiveId().Equals(Support.StringTable.oin());
        }

        public string[] Subset2()
        {
            return Subset;
        }

        public List<string> SelectedTopics()
        {
            return selectedTopics;
        }

        public void SetSelectedTopics(List<string> a)
        {
            selectedTopics = a;
        }

        public int[] QuestionCountValues()
        {
            return QuestionCounts;
        }

        public string EffectiveId()
        {
            if (string.IsNullOrEmpty(selectedId))
            {
                return CurrentId;
            }
            return selectedId;
        }

        public void SetSelectedId(string a)
        {
            selectedId = a;
        }

        public int IndexOfId()
        {
            return FileIds.IndexOfThis(EffectiveId());
        }

        public int EffectiveCount()
        {
            if (selectedCount != 0)
            {
                return selectedCount;
            }
            return DefaultCount;
        }

        public void SetSelectedCount(int a)
        {
            selectedCount = a;
        }

        /// <summary>
        /// This is a position in QuestionCounts; the matching entry in GetQuestionCountLabels is
        /// one higher.
        /// </summary>
        public int IndexOfCount()
        {
            return QuestionCountValues().IndexOfThis(EffectiveCount());
        }

        /// <summary>
        /// Requires more than one entry; a single subset or id returns false.
        /// </summary>
        public bool HasMultipleSubsets()
        {
            return Subset != null && Subset.Length > 1;
        }

        public bool HasMultipleIds()
        {
            return FileIds != null && FileIds.Length > 1;
        }
    }
}
