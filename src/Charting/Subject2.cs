/*
 * Parses one subject's XML into an array of QuestionSet entries and a parallel array of their
 * names, then answers lookups and projections over them. QuestionCodes[i] names Questions[i], and
 * code lookups go through the case-insensitive IndexOfCode. Each GetEnabled method walks Questions
 * in order and projects only the Enabled sets. While the Enabled flags stay unchanged, their
 * results therefore line up index for index with one another and with GetEnabledQuestions.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using Newtonsoft.Json;
using Support;

namespace Charting
{
	class Subject2
	{
		const string SubjectCountKey = "subjectcount";
		const string TabNameKey = "tabname";
		const string FolderNameKey = "foldername";
		const string QuestionCountKey = "questioncount";

		public int QuestionCount;
		public string TabName;
		string folderName;
		/// <summary>
		/// Sized from the declared count rather than from the element count, so the XML must
		/// declare at least as many sets as it contains question elements.
		/// </summary>
		public QuestionSet[] Questions;
		public string[] QuestionCodes;
        public bool IsMarked;
		int level;
        public Subject Parent;
        bool isLocked;

        public int GetLevel()
		{
			return level;
		}

        public bool GetIsLocked()
        {
            return isLocked;
        }

        public bool GetIsUnlocked()
        {
            return !isLocked;
        }

        public string FolderPath = StringTable.GetString11();
        public string Label = StringTable.GetString11();

        public Subject2(string xmlStr, string spath, Subject ansP, bool inspectmode, string subnamec)
		{
			Parent = ansP;
            // The lock flag comes straight from inspectmode.
            this.isLocked = inspectmode;
            this.Label = subnamec;
			XElement subnode = XDocument.Parse(xmlStr).Root;
			QuestionCount = Convert.ToInt32(subnode.Element(XName.Get(StringTable.GetString1229())).Value);
			TabName = subnode.Element(XName.Get(StringTable.GetString1230())).Value;
			folderName = subnode.Element(XName.Get(StringTable.GetString1231())).Value;
			FolderPath = Common.PathCombine(spath, folderName);
			level = Convert.ToInt32(subnode.Element(XName.Get(StringTable.GetString989())).Value);
			Questions = new QuestionSet[QuestionCount];
			QuestionCodes = new string[QuestionCount];

			int i = 0;
			foreach (XElement quenode in subnode.Elements(XName.Get(StringTable.GetString1157())))
			{
				Questions[i] = new QuestionSet(quenode, this);
				// When the folder name equals this StringTable value, every set is preselected.
				if (folderName.Equals(StringTable.GetString1232()))
				{
					Questions[i].IsSelected = true;
				}
				QuestionCodes[i] = Questions[i].Name;
				i++;
			}
		}

		public bool HasQuestions() {
			return GetActiveQuestions().Count > 0;
		}

		public List<QuestionSet> GetActiveQuestions() {
			List<QuestionSet> lst = new List<QuestionSet>();
			foreach (QuestionSet que in Questions) {
				if (que.HasNoQuestions()) {
					lst.Add(que);
				}
			}
			return lst;
		}

		public bool HasCode(string quenamec)
		{
			return IndexOfCode(quenamec) >= 0;
		}
		public int IndexOfCode(string quenamec)
		{
			// The query is trimmed and lowercased, while stored codes are only lowercased: a query
			// of ' AB1 ' matches a stored ab1 or AB1. Returns -1 when nothing matches.
			quenamec = quenamec.ToLower().Trim();
			for (int i = 0; i < QuestionCodes.Length; i++)
			{
				if (QuestionCodes[i].ToLower().Equals(quenamec))
				{
					return i;
				}
			}
			return -1;
		}
		public QuestionSet FindQuestion(string quenamec)
		{
			int i = IndexOfCode(quenamec);
			if (i < 0)
			{
				return null;
			}
			return Questions[i];
		}

		public Dictionary<string, XElement> GetElementMap()
		{
			// Keyed by Name, so a later set with the same name overwrites an earlier one.
			Dictionary<string, XElement> hashMap = new Dictionary<string, XElement>();
			foreach (QuestionSet q in Questions)
			{
				hashMap[q.Name] = q.LoadAllQuestions();
			}
			return hashMap;
		}

		public XElement GetQuestionElement(string quenamec)
		{
			// Finds the position with ShuffleClass.IndexOfThis over QuestionCodes instead of
			// IndexOfCode, so matching follows that helper's rules.
			return Questions[ShuffleClass.IndexOfThis(QuestionCodes, quenamec)].LoadAllQuestions();
		}

		public XElement GetQuestionNode(string quenamec, string subnamec)
		{
			return Questions[ShuffleClass.IndexOfThis(QuestionCodes, quenamec)].LoadQuestion(subnamec);
		}

		public bool HasAnyEnabled()
		{
			bool r = false;
			foreach (QuestionSet q in Questions)
			{
				if (q.Enabled)
				{
					r = true;
					break;
				}
			}
			return r;
		}
		public bool[] GetEnabledFlags()
		{
			List<bool> hmm = new List<bool>();
			foreach (QuestionSet q in Questions)
			{
				if (q.Enabled)
				{
					hmm.Add(q.IsObjectiveType());
				}
			}
			return hmm.ToArray();
		}
		public XElement[] GetEnabledElements()
		{
			List<XElement> hmm = new List<XElement>();
			foreach (QuestionSet q in Questions)
			{
				if (q.Enabled)
				{
					hmm.Add(q.LoadAllContent());
				}
			}
			return hmm.ToArray();
		}
		public string[] GetEnabledNames()
		{
			List<string> hmm = new List<string>();
			foreach (QuestionSet q in Questions)
			{
				if (q.Enabled)
				{
					hmm.Add(q.GetMetaFilePath());
				}
			}
			return hmm.ToArray();
		}
		public string[] GetNamesForCodes(string[] quenames)
		{
			List<string> hmm = new List<string>();
			foreach (string q in quenames)
			{
				// An unknown code makes IndexOfCode return -1 and the array access throws, so
				// every code must exist.
				hmm.Add(Questions[IndexOfCode(q)].GetMetaFilePath());
			}
			return hmm.ToArray();
		}

		public int[] GetEnabledValues()
		{
			List<int> hmm = new List<int>();
			foreach (QuestionSet q in Questions)
			{
				if (q.Enabled)
				{
					hmm.Add(Convert.ToInt32(q.EffectiveCount()));
				}
			}
			return hmm.ToArray();
		}

		public List<string[]> GetEnabledAnswers()
		{
			List<string[]> par = new List<string[]>();
			foreach (QuestionSet q in Questions)
			{
				if (q.Enabled)
				{
					par.Add(q.GetSelectedArray());
				}
			}
			return par;
		}

		public List<QuestionSet> GetEnabledQuestions()
		{
			List<QuestionSet> lst = new List<QuestionSet>();
			foreach (QuestionSet q in Questions)
			{
				if (q.Enabled)
				{
					lst.Add(q);
				}
			}
			return lst;
		}

		int RenumberGroups(XElement[] questions)
		{
			int count = 0;
			int pgrp = 1;
			int pgrpNo = 0;
			string tmpn = StringTable.GetString11();
			foreach (XElement node in questions)
			{
				int tmpp = Convert.ToInt32(node.Attribute(XName.Get(StringTable.GetString1070())).Value.Trim());
				string subname = node.Attribute(XName.Get(StringTable.GetString640())).Value.Split('\\')[1];
				if (count != 0)
				{
					if (tmpp != pgrpNo || !subname.Equals(tmpn))
					{
						pgrp++;
					}
				}
				node.SetAttributeValue(XName.Get(StringTable.GetString1070()), pgrp);
				pgrpNo = tmpp;
				tmpn = subname;
				count++;
			}
			return pgrp;
		}

		public List<string> GetMarkedCodes()
		{
			// Returns the names of sets flagged Compulsory, in array order.
			List<string> imgs = new List<string>();
			foreach (QuestionSet q in Questions)
			{
				if (q.Compulsory)
				{
					imgs.Add(q.Name);
				}
			}
			return imgs;
		}

		public List<string> GetActiveCodes()
		{
			// Uses the same HasNoQuestions test as GetActiveQuestions, but returns codes instead
			// of sets.
			List<string> liSubs = new List<string>();
			for (int i=0;i<QuestionCount;i++) {
				if (Questions[i].HasNoQuestions()) {
					liSubs.Add(QuestionCodes[i]);
				}
			}
			return liSubs;
		}
	}
}
