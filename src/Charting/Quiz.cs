/*
 * Builds an ordered list of Question2 items for one QuestionSet and tracks a cursor, a reveal flag
 * and aggregate scores over that list. The first constructor reads the set's XML. When the set has
 * no objective set, it walks nested chapter and topic elements recursively. Otherwise it filters
 * flat question elements by the selected topics and takes a capped number of them, either in
 * document order, in shuffled order, or by shuffled group number. The second constructor rebuilds
 * the quiz from a dictionary of the shape ToDictionary writes. Answers are recorded per item
 * through MarkItem, RevealItem and SetAnswer, and the totals are current only after
 * RecalculateTotals or Refresh runs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using Newtonsoft.Json;
using Support;

namespace Charting
{
	class Quiz
	{
		public const string SubjectKey = "subject";
		public const string SeasonKey = "season";
		public const string TotalQuestionKey = "totalque";
		public const string TotalGroupKey = "totalgrp";
		public const string TotalSubQuestionKey = "totalsubque";
		public const string QNodesKey = "qnodes";

		/// <summary>
		/// Ordered question list that currentIndex and every index-taking method address. The XML
		/// constructor assigns a fresh list before any early return, so it is non-null even when
		/// IsEmpty is set.
		/// </summary>
		List<Question2> items;
		public string FullPath;
		public string SubjectName;
		public string Notes;
		/// <summary>
		/// These aggregates are written only by RecalculateTotals, so they keep their last computed
		/// values until it runs again after answers change.
		/// </summary>
		int answeredCount;
		int correctCount;
		int unansweredCount;
		int partialCount;
		double totalScore;
		double totalMaxScore;
		int totalAttempts;
		/// <summary>
		/// Set by RevealItem and never cleared in this class, so after one reveal the flag stays
		/// true for the whole quiz.
		/// </summary>
		bool isRevealed;
		int currentIndex;
		/// <summary>
		/// Set only on the XML path, when no question survives filtering or the count cap is zero;
		/// the dictionary constructor leaves it false.
		/// </summary>
		public bool IsEmpty;

        public List<Question2> GetItems()
		{
			return items;
		}

		public bool GetIsLeaf()
		{
			return isLeaf;
		}
		public bool GetIsNotLeaf()
		{
			return !isLeaf;
		}
		public int GetCurrentIndex()
		{
			return currentIndex;
		}
		public void SetCurrentIndex(int val)
		{
			// Values above the last index leave the cursor unchanged: with 5 items, 5 is ignored
			// and 4 is accepted.
			if (val > GetItemCount() - 1)
			{
				return;
			}
			currentIndex = val;
		}
		public Question2 GetCurrentItem()
		{
			return items[currentIndex];
		}

		public bool IsNotEmpty()
		{
			return !IsEmpty;
		}

		public int GetItemCount() {
			return items.Count;
		}

		public bool IsAtLast()
		{
			// Uses >= so an empty list, where Count - 1 is -1, reports true while the cursor is 0.
			return currentIndex >= items.Count - 1;
		}
		public bool IsAtFirst()
		{
			return currentIndex == 0;
		}

		public bool GetIsRevealed()
		{
			return isRevealed;
		}

		public int GetAnsweredCount()
		{
			return answeredCount;
		}
		public double GetTotalScore()
		{
			return totalScore;
		}
		public double GetTotalMaxScore()
		{
			return totalMaxScore;
		}
		public int GetCorrectCount()
		{
			return correctCount;
		}
		public int GetPartialCount()
		{
			return partialCount;
		}
		public int GetTotalAttempts()
		{
			return totalAttempts;
		}

		public string FolderName = StringTable.GetString11();
		/// <summary>
		/// Defaults to true. Each constructor replaces it, with HasObjectiveSet or with the stored
		/// flag, and it chooses the loading path and is passed to every Question2.
		/// </summary>
		bool isLeaf = true;

		public Quiz(QuestionSet subd, bool respondall = false, bool subque = true, bool inspectmode = false, bool deduct = false)
		{
			QuestionSet pool = subd;
			XElement subnode = pool.LoadAllContent();
			SubjectName = subnode.Element(XName.Get(StringTable.GetString1157())).Value;
			FolderName = subnode.Element(XName.Get(StringTable.GetString1033())).Value;
			isLeaf = pool.HasObjectiveSet();

			items = new List<Question2>();
			// FullPath is built here, before any early return, so nested and empty quizzes also
			// get it.
			FullPath = Common.PathCombine(SubjectName, FolderName);

			// The nested path returns before the count cap and sampling below, so respondall and
			// subque play no part in it.
			if (!isLeaf) {
				LoadNestedQuestions(pool, inspectmode, deduct);
				return;
			}

			// total_q feeds only the group-sampling branch, where it sets the range of group
			// numbers that ShuffleClass shuffles.
			int total_q = Convert.ToInt32(subnode.Element(XName.Get(StringTable.GetString1233())).Value);
			IEnumerable<XElement> questions = subnode.Elements(XName.Get(StringTable.GetString1234()));

			//Filter the question by pool. Only question for the corresponding subject set is used.
			List<string> topics = pool.SelectedTopics();
			// A null or empty topic list keeps every question. Where is lazy, so every later
			// Count, ElementAt and foreach over questions re-runs this filter against the XML.
			if (topics != null && topics.Count > 0) {
				XName name = XName.Get(StringTable.GetString1065());
				questions = questions.Where(x => topics.Contains(x.Element(name).Value));
			}

			// Inspect mode takes every filtered question. Otherwise the cap is the smaller of the
			// set's effective count and the number available, so EffectiveCount 10 with 7 matching
			// questions gives 7.
			int quecount = inspectmode ? questions.Count() : Math.Min(pool.EffectiveCount(), questions.Count());

			if (quecount == 0) {
				IsEmpty = true;
				return;
			}

			items = new List<Question2>();
			string exam_season = pool.GetMetaFilePath();
			// This branch applies when respondall is false and the set is not objective: it takes
			// the first quecount questions in document order. Objective sets are always shuffled,
			// and respondall on a non-objective set samples by group.
			if (!respondall && !pool.IsObjectiveType()) {
				int ind = 0;
				foreach (XElement node in questions) {
					items.Add(new Question2(node, isLeaf, subque, exam_season, StringTable.GetString11(), deduct));
					ind++;
					if (ind == quecount) {
						break;
					}
				}
			} else {
				if (pool.IsObjectiveType()) {
					// Random sampling
					int[] rndsampling = ShuffleClass.RangeFrom(questions.Count() - 1, 0).ShuffleByFY().ToArray();
					int ind = 0;
					foreach (int n in rndsampling) {
						XElement node = questions.ElementAt(n);
						items.Add(new Question2(node, isLeaf, subque, exam_season, StringTable.GetString11(), deduct));
						ind++;
						if (ind == quecount) {
							break;
						}
					}
				} else {
					// Random sampling via pgrp
					int[] rndsampling = ShuffleClass.RangeFrom(total_q, 1).ShuffleByFY().ToArray();
					int ind = 0;
					XName pgrpname = XName.Get(StringTable.GetString1070());
					foreach (int pgrp in rndsampling) {
						IEnumerable<XElement> pgrp_filter = questions.Where(x => {
							// Every filtered question must carry the group attribute, because
							// .Value on a missing one throws. Matching compares the trimmed text
							// with the group number written as text.
							string tmp = x.Attribute(pgrpname).Value.Trim();
							return tmp.Equals(pgrp.ToString());
						});
						foreach (XElement node in pgrp_filter) {
							items.Add(new Question2(node, isLeaf, subque, exam_season, StringTable.GetString11(), deduct));
							ind++;
							if (ind == quecount) {
								break;
							}
						}
						if (ind == quecount) {
							break;
						}
					}
				}
			}
		}
		//Figurate questions
		void LoadNestedQuestions(QuestionSet pool, bool respondall = true, bool inspectmode = false) {
			// Reloads the content and passes each child of every chapter-level element to
			// CollectQuestions, which appends to items.
			XElement subd = pool.LoadAllContent();
			List<string> filterSub = pool.SelectedTopics();
			string exam_season = pool.GetMetaFilePath();

			// chapter caps how many items CollectQuestions keeps when its respondall argument is
			// false.
			int chapter = Convert.ToInt32(subd.Element(XName.Get(StringTable.GetString1235())).Value);

			foreach (XElement chapd in subd.Elements(XName.Get(StringTable.GetString1236()))) {
				IEnumerable<XElement> topiclist = chapd.Elements();

				foreach (XElement topicd in topiclist) {
					CollectQuestions(topicd, filterSub, StringTable.GetString11(), exam_season, chapter, respondall, inspectmode);
				}
			}

			if (items.Count == 0) {
				IsEmpty = true;
				return;
			}
		}

		void CollectQuestions(XElement node, List<string> filterSub, String path_node, string exam_season, int chapter, bool respondall = true, bool inspectmode = false) {
			XElement cur_node = node;
			// Joins the parent path and this node's name attribute, with no separator when the
			// parent path is empty, so a question three levels deep gets a three-segment path.
			// Every visited node must have that attribute.
			string new_path_node = path_node + (path_node.Length > 0 ? StringTable.GetString17() : StringTable.GetString11()) + cur_node.Attribute(XName.Get(StringTable.GetString1069())).Value;
			if (cur_node.Name.ToString().Equals(StringTable.GetString1234())) {
				if (filterSub == null || filterSub.Count == 0 || filterSub.Contains(cur_node.Element(XName.Get(StringTable.GetString1065())).Value)) {
					Question2 newitem = new Question2(cur_node, isLeaf, false, exam_season, new_path_node, inspectmode);
					// With respondall false, additions stop once items.Count reaches chapter;
					// chapter 20 keeps the first 20 matching questions met in depth-first order.
					if (respondall || items.Count < chapter) {
						items.Add(newitem);
					}
				}
			} else {
				foreach (XElement node_tmp in node.Elements()) {
					// Elements with no content are skipped, so they neither recurse nor become
					// questions.
					if (node_tmp is null || node_tmp.IsEmpty) {
						continue;
					}
					CollectQuestions(node_tmp, filterSub, new_path_node, exam_season, chapter, respondall, inspectmode);
				}
			}
		}

		//Load json
		public Quiz(Dictionary<string, object> objRec)
		{
			// Every key must be present, because the dictionary indexer throws on a missing one.
			// Each stored question dictionary becomes a Question2, kept in stored order.
			SubjectName = objRec[StringTable.GetString659()].ToString();
			FullPath = objRec[StringTable.GetString640()].ToString();
			currentIndex = Convert.ToInt32(objRec[StringTable.GetString1237()]);
			isLeaf = (bool)objRec[StringTable.GetString1076()];
			List<Dictionary<string, object>> queObjs = ExamSession.ReadList<Dictionary<string, object>>(objRec, StringTable.GetString1238());
			List<Question2> qlst = new List<Question2>();
			foreach (var queObj in queObjs)
			{
				Question2 que = new Question2(queObj, isLeaf);
				qlst.Add(que);
			}
			items = qlst;
		}

		public void MarkItem(int index = -1)
		{
			// A negative index, including the default -1, selects the current item; RevealItem and
			// SetAnswer use the same rule.
			index = index >= 0 ? index : currentIndex;
			items[index].RecordSkip();
		}

		public void RevealItem(int index = -1)
		{
			index = index >= 0 ? index : currentIndex;
			items[index].RecordShown();
			isRevealed = true;
		}

		public void SetAnswer(int index = -1, int val = 0)
		{
			index = index >= 0 ? index : currentIndex;
			// The answer is stored as decimal text, so 3 is passed as the string 3.
			items[index].SetResponse(val.ToString());
		}

		public void RecalculateTotals()
		{
			// Resets every counter, then sums over all items in one pass. totalScore sums GetScore
			// and totalMaxScore sums Weight. partialCount counts items with a positive score,
			// totalAttempts sums skip counts, and answeredCount counts items shown at least once.
			// Scores 1, 0 and 0.5 with weights 1, 1 and 1 give 1.5, 3 and a partialCount of 2.
			double corrected_score = 0;
			double total_score = 0; //question score sum
			answeredCount = 0;
			totalAttempts = 0;
			partialCount = 0;
			correctCount = 0;
			unansweredCount = 0;
            foreach (Question2 que in items)
			{
				// correctCount and unansweredCount split the items by HasResponse, so together
				// they always equal the item count.
				correctCount += que.HasResponse() ? 1 : 0;
				unansweredCount += que.HasResponse() == false ? 1 : 0;
				double score = que.GetScore();
				corrected_score += score;
				total_score += que.Weight;
				if (score > 0)
				{
					partialCount++;
				}

				totalAttempts += que.GetSkipCount();
				answeredCount += que.GetShownCount() > 0 ? 1 : 0;
			}
			totalScore = corrected_score;
			totalMaxScore = total_score;
		}

		public void Refresh()
		{
			RecalculateTotals();
		}

		//0:corrected score
		//1:total score
		//2:num of questions
		public Dictionary<string, double[]> GetScoresBySubject()
		{
			// Groups items by Mode and skips empty modes, filling arrays laid out as the index
			// comments above describe. The sort puts a higher score sum first and breaks ties by
			// the smaller weight sum: modes A (2 of 3) and B (2 of 4) tie on score, and A comes
			// first because 3 is less than 4.
			Dictionary<string, double[]> scores = new Dictionary<string, double[]>();
			foreach (Question2 que in items)
			{
                string tmp = que.Mode;
				if (tmp.Length == 0)
				{
					continue;
				}
				if (scores.ContainsKey(tmp))
				{
					scores[tmp][0] += que.GetScore();
					scores[tmp][1] += que.Weight;
					scores[tmp][2] += 1;
				}
				else
				{
					scores[tmp] = new double[] {que.GetScore(), que.Weight, 1};
				}
			}

			//Sort tagScores
			var tagScorelList = scores.ToList();
			tagScorelList.Sort((a, b) => {
				if (!a.Value[0].Equals(b.Value[0]))
				{
					return -1 * a.Value[0].CompareTo(b.Value[0]);
				}
				return a.Value[1].CompareTo(b.Value[1]);
			});
			Dictionary<string, double[]> output = tagScorelList.ToDictionary(x => x.Key, x => x.Value);

			if (output.Count == 1 && String.IsNullOrEmpty(output.ElementAt(0).Key))
			{
				//sub tag not found
				output = new Dictionary<string, double[]>();
			}
			return output;
		}

		public Dictionary<string, object> ToDictionary(bool viewres = false)
		{
			// Full snapshot read back by the dictionary constructor: per-question dictionaries,
			// the leaf flag, names, path, cursor and folder.
			Dictionary<string, object> objLright = new Dictionary<string, object>();
			List<Dictionary<string, object>> litopics = new List<Dictionary<string, object>>();
			items.ForEach(que =>
			{
				litopics.Add(que.ToDictionary(viewres));
			});
			objLright[StringTable.GetString1238()] = litopics;
			objLright[StringTable.GetString1076()] = isLeaf;
			objLright[StringTable.GetString659()] = SubjectName;
			objLright[StringTable.GetString640()] = FullPath;
			objLright[StringTable.GetString1237()] = currentIndex;
			objLright[StringTable.GetString1033()] = FolderName;

			return objLright;
		}

		public Dictionary<string, object> ToSaveData()
		{
			// State-only snapshot, without the leaf flag. It is meant for LoadSaveData or
			// TryLoadState on a quiz already built with the same items.
			Dictionary<string, object> objLright = new Dictionary<string, object>();
			List<Dictionary<string, object>> litopics = new List<Dictionary<string, object>>();
			items.ForEach(que =>
			{
				litopics.Add(que.ToStateDictionary());
			});
			objLright[StringTable.GetString1238()] = litopics;
			objLright[StringTable.GetString659()] = SubjectName;
			objLright[StringTable.GetString640()] = FullPath;
			objLright[StringTable.GetString1033()] = FolderName;
			objLright[StringTable.GetString1237()] = currentIndex;

			return objLright;
		}

		//Load from DTO
		public void LoadSaveData(Dictionary<string, object> objLright)
		{
			// Rows are restored by position, with row i going to items[i]. The quiz must therefore
			// hold the same questions in the same order, and more rows than items throws
			// ArgumentOutOfRangeException.
			SubjectName = objLright[StringTable.GetString659()].ToString();
			FullPath = objLright[StringTable.GetString640()].ToString();
			FolderName = objLright[StringTable.GetString1033()].ToString();
			currentIndex = Convert.ToInt32(objLright[StringTable.GetString1237()]);
			List<Dictionary<string, object>> que_arr = ExamSession.ReadList<Dictionary<string, object>>(objLright, StringTable.GetString1238());
			int i = 0;
			foreach (var que_row in que_arr)
			{
				items[i].RestoreState(que_row);
				i++;
			}
		}

		public bool TryLoadState(Dictionary<string, object> objLright)
		{
			// Returns false without changes when the path or subject name differs. Otherwise the
			// cursor is set first and rows restore in order, so a later rejected row returns false
			// with the cursor and earlier items already updated.
			if (FullPath != objLright[StringTable.GetString640()].ToString() || SubjectName != objLright[StringTable.GetString659()].ToString())
			{
				return false;
			}
			
			currentIndex = Convert.ToInt32(objLright[StringTable.GetString1237()]);
			List<Dictionary<string, object>> que_arr = ExamSession.ReadList<Dictionary<string, object>>(objLright, StringTable.GetString1238());
			int i = 0;
			foreach (var que_row in que_arr)
			{
				if (!items[i].RestoreStateIfChanged(que_row))
				{
					return false;
				}
				i++;
			}
			return true;
        }

        public Dictionary<string, object> GetAnswerData(bool viewres)
		{
			// Stores only the question list, built from BuildStatsDictionary.
			Dictionary<string, object> objLright = new Dictionary<string, object>();
			List<Dictionary<string, object>> litopics = new List<Dictionary<string, object>>();
			items.ForEach(que =>
			{
				litopics.Add(que.BuildStatsDictionary(viewres));
			});
			objLright[StringTable.GetString1238()] = litopics;
			return objLright;
		}

		public SessionStats CreateSummary()
		{
			return new SessionStats(this);
		}

		public List<KeyValuePair<Question2, double>> GetRankedItems(string knowledge, double lb_knwldg = 0d)
		{
			// Keeps items whose similarity is at least lb_knwldg (default 0) and sorts them by
			// similarity, highest first. List.Sort is unstable, so items with equal scores may
			// come back in any order.
			List<KeyValuePair<Question2, double>> output = new List<KeyValuePair<Question2, double>>();
			foreach (Question2 que in items)
			{
				double tmp = que.ComputeSimilarity(knowledge, true);
				if (tmp >= lb_knwldg)
				{
					output.Add(new KeyValuePair<Question2, double>(que, tmp));
				}
			}
			output.Sort((a, b) => {
				return -1 * a.Value.CompareTo(b.Value);
			});
			return output;
		}

		public Question2 FindItemByName(string qname)
		{
			// Linear, case-insensitive ordinal match on Key that returns the first hit, or null.
			// qname must not be null, because Equals is called on it.
			foreach (Question2 que in items)
			{
				if (qname.Equals(que.Key, StringComparison.OrdinalIgnoreCase))
				{
					return que;
				}
			}
			return null;
		}
	}
}
