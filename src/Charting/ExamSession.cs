/*
 * Holds a multi-section quiz session: named Quiz sections in a fixed order, a cursor made of the
 * current section key plus each section's own item index, a usage allowance, a mode string, and
 * flags for activation, submission and finishing. A session is built from question sets, from
 * ready Quiz objects, or from a saved dictionary. ToDictionary and ToSummary write state out, and
 * the dictionary constructor, RestoreProgress and TryComplete read it back, matching sections by
 * their position in sectionKeys. Next, Previous and GoTo move the cursor across section
 * boundaries. Activate stamps the start time, decides Finished through HasPassed and recalculates
 * every section's totals.
 */
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using App.Services;

namespace Charting
{
	internal partial class ExamSession
	{
		public const string ModePractice = "PRACTICE";

		public const string ModeMock = "MOCK";

		public const string ModeExam = "EXAM";

		public const string ModeStudy = "STUDY";

		public const string ModePass = "PASS";

		/// <summary>
		/// BuildHint picks one of these four prefixes at random to join an item's feedback to its
		/// explanation.
		/// </summary>
		private string[] hintPrefixes = new string[]
		{
			Support.StringTable.ojc(),
			Support.StringTable.ojd(),
			Support.StringTable.oje(),
			Support.StringTable.ojf()
		};

		private string title = Support.StringTable.GetString11();

		private bool submitted;

		private bool activated;

		private int allowance;

		private int used;

		private string mode = Support.StringTable.GetString11();

		/// <summary>
		/// Keyed by each quiz's SubjectName. Two quizzes with the same name keep only the later one
		/// here, while sectionKeys gets the name twice.
		/// </summary>
		private Dictionary<string, Quiz> sections = new Dictionary<string, Quiz>();

		/// <summary>
		/// Sets the order for navigation and serialization. RestoreProgress and TryComplete pair
		/// saved section entries with sections by their index in this list.
		/// </summary>
		private List<string> sectionKeys = new List<string>();

		/// <summary>
		/// Navigation methods use GetCurrentSection's result without a null check, so this must
		/// name a key present in sections.
		/// </summary>
		private string currentKey = Support.StringTable.GetString11();

		private string code = Support.StringTable.GetString11();

		private string label = Support.StringTable.GetString11();

		private string note = Support.StringTable.GetString11();

		private string reference = Support.StringTable.GetString11();

		private int passPercent;

		/// <summary>
		/// Zero means not started yet. Activate sets it only while it is zero or negative, and
		/// TryComplete overwrites it.
		/// </summary>
		private int startedAt;

		private bool finished;

		private bool hasSections;

		/// <summary>
		/// Built on the first HasPassed call and reused after that, so later scoring reflects the
		/// same QuizSession instance.
		/// </summary>
		private QuizSession scoreSession;

		public string Title
		{
			get
			{
				return this.title;
			}
			set
			{
				this.title = value;
			}
		}

		public string CurrentKey
		{
			get
			{
				return this.currentKey;
			}
			set
			{
				this.currentKey = value;
			}
		}

		/// <summary>
		/// Returns -1 when currentKey is not in the list. With duplicate names it returns the first
		/// position.
		/// </summary>
		public int CurrentIndex
		{
			get
			{
				bool flag = this.sectionKeys == null;
				int result;
				if (flag)
				{
					result = -1;
				}
				else
				{
					result = this.sectionKeys.IndexOf(this.currentKey);
				}
				return result;
			}
		}

		public int PassPercent
		{
			get
			{
				return this.passPercent;
			}
			set
			{
				this.passPercent = value;
			}
		}

		/// <summary>
		/// The fallback to the current time is not stored, so two reads before Activate can return
		/// different values.
		/// </summary>
		public int StartedAt
		{
			get
			{
				int num = this.startedAt;
				int result;
				if (num == 0)
				{
					result = (int)TimeConverter.PhpNowTimestamp();
				}
				else
				{
					result = this.startedAt;
				}
				return result;
			}
		}

		public bool Finished
		{
			get
			{
				return this.finished;
			}
			set
			{
				this.finished = value;
			}
		}

		/// <summary>
		/// Only activated practice and mock sessions, or pass sessions, are
		/// graded.
		/// </summary>
		public bool IsGraded
		{
			get
			{
				return this.activated && (this.IsPractice() || this.IsMock() || this.IsPass());
			}
		}

		/// <summary>
		/// Sections for which IsNotEmpty is false are dropped, and the first kept section becomes
		/// current. If every set is empty, hasSections stays false and currentKey keeps its
		/// default.
		/// </summary>
		public ExamSession(List<QuestionSet> jqs, int duration = 0, string JobTypeEnum = "PRACTICE", bool hide_incorrect_answers = false, bool is_random_pick = true, bool is_LoadForPractice = false, string title = "")
		{
			this.allowance = duration;
			this.mode = JobTypeEnum;
			this.title = title;
			int num = 0;
			foreach (QuestionSet pQuestion in jqs)
			{
				Quiz jqpQuestion = new Quiz(pQuestion, hide_incorrect_answers, is_random_pick, is_LoadForPractice, false);
				bool flag = jqpQuestion.IsNotEmpty();
				if (flag)
				{
					string subjectName = jqpQuestion.SubjectName;
					this.sectionKeys.Add(subjectName);
					this.sections[subjectName] = jqpQuestion;
					this.hasSections = true;
					bool flag2 = num == 0;
					if (flag2)
					{
						this.currentKey = subjectName;
					}
					num++;
				}
			}
		}

		/// <summary>
		/// Unlike the QuestionSet constructor, this one adds every quiz without an emptiness check.
		/// </summary>
		public ExamSession(List<Quiz> jqs, int duration, string JobTypeEnum = "PRACTICE", string title = "")
		{
			this.allowance = duration;
			this.mode = JobTypeEnum;
			this.title = title;
			int num = 0;
			foreach (Quiz jqpQuestion in jqs)
			{
				string subjectName = jqpQuestion.SubjectName;
				this.sectionKeys.Add(subjectName);
				this.sections[subjectName] = jqpQuestion;
				this.hasSections = true;
				bool flag = num == 0;
				if (flag)
				{
					this.currentKey = subjectName;
				}
				num++;
			}
		}

		/// <summary>
		/// Only the title, submitted and pass-percent entries are optional. Every other entry is
		/// read directly, so a missing key throws KeyNotFoundException and a value of the wrong
		/// type throws from the cast or conversion. Note and startedAt are not restored.
		/// </summary>
		public ExamSession(Dictionary<string, object> data)
		{
			bool flag = data.ContainsKey(Support.StringTable.ojg());
			if (flag)
			{
				this.title = data[Support.StringTable.ojg()].ToString();
			}
			if (data.ContainsKey(Support.StringTable.ojw()))
			{
				this.submitted = (bool)data[Support.StringTable.ojw()];
			}
			this.activated = (bool)data[Support.StringTable.ojh()];
			this.mode = data[Support.StringTable.oji()].ToString();
			this.allowance = Convert.ToInt32(data[Support.StringTable.ojj()]);
			this.used = Convert.ToInt32(data[Support.StringTable.ojk()]);
			this.currentKey = data[Support.StringTable.ojl()].ToString();
			this.code = data[Support.StringTable.ojm()].ToString();
			this.reference = data[Support.StringTable.ojn()].ToString();
			this.label = data[Support.StringTable.ojo()].ToString();
			bool flag2 = data.ContainsKey(Support.StringTable.ojp());
			if (flag2)
			{
				this.PassPercent = Convert.ToInt32(data[Support.StringTable.ojp()]);
			}
			// The section list entry has to be present, because ReadList returns null for an
			// absent key and the loop below would then fail.
			List<Dictionary<string, object>> list = ReadList<Dictionary<string, object>>(data, Support.StringTable.ojq());
			Dictionary<string, Quiz> dictionary = new Dictionary<string, Quiz>();
			List<string> list2 = new List<string>();
			foreach (Dictionary<string, object> data2 in list)
			{
				Quiz jqpQuestion = new Quiz(data2);
				string subjectName = jqpQuestion.SubjectName;
				list2.Add(subjectName);
				dictionary[subjectName] = jqpQuestion;
			}
			this.sections = dictionary;
			this.sectionKeys = list2;
			// Set even when the saved list is empty, unlike the list constructors.
			this.hasSections = true;
			bool flag3 = this.activated;
			if (flag3)
			{
				// startedAt is still zero here, so Activate stamps the current time and
				// re-evaluates Finished from the restored state.
				this.Activate();
			}
		}

		/// <summary>
		/// Returns null for an absent key. Any failure, including a value that is not a JArray or
		/// an item that will not convert, returns an empty list and discards items already
		/// converted.
		/// </summary>
		public static List<T> ReadList<T>(Dictionary<string, object> data, string item)
		{
			bool flag = !data.ContainsKey(item);
			List<T> result;
			if (flag)
			{
				result = null;
			}
			else
			{
				try
				{
					// Only data that came through Json.NET holds a JArray here. Passing
					// ToDictionary's output directly, which holds a List, takes the catch path and
					// yields an empty list.
					JArray jarray = (JArray)data[item];
					List<T> list = new List<T>();
					foreach (JToken jtoken in jarray)
					{
						list.Add(jtoken.ToObject<T>());
					}
					result = list;
				}
				catch
				{
					result = new List<T>();
				}
			}
			return result;
		}

		public bool HasSections
		{
			get
			{
				return this.hasSections;
			}
		}

		public Dictionary<string, Quiz> Sections
		{
			get
			{
				return this.sections;
			}
		}

		public List<string> SectionKeys
		{
			get
			{
				return this.sectionKeys;
			}
		}

		/// <summary>
		/// Returns null when currentKey names no section, for example after the QuestionSet
		/// constructor kept no sections.
		/// </summary>
		public Quiz GetCurrentSection()
		{
			bool flag = this.sections.ContainsKey(this.currentKey);
			Quiz result;
			if (flag)
			{
				result = this.sections[this.currentKey];
			}
			else
			{
				result = null;
			}
			return result;
		}

		public string Code
		{
			get
			{
				return this.code;
			}
			set
			{
				this.code = value;
			}
		}

		public string Reference
		{
			get
			{
				return this.reference;
			}
			set
			{
				this.reference = value;
			}
		}

		public string Label
		{
			get
			{
				return this.label;
			}
			set
			{
				this.label = value;
			}
		}

		public string Note
		{
			get
			{
				return this.note;
			}
			set
			{
				this.note = value;
			}
		}

		public bool Submitted
		{
			get
			{
				return this.submitted;
			}
		}

		public bool Activated
		{
			get
			{
				return this.activated;
			}
		}

		public int Allowance
		{
			get
			{
				return this.allowance;
			}
		}

		public int Used
		{
			get
			{
				return this.used;
			}
		}

		/// <summary>
		/// Can go negative if a loaded used value exceeds the allowance. UseAllowance stops at zero
		/// or below.
		/// </summary>
		public int Remaining
		{
			get
			{
				return this.allowance - this.used;
			}
		}

		public string Mode
		{
			get
			{
				return this.mode;
			}
		}

		public bool IsPractice()
		{
			return this.mode.Equals(Support.StringTable.ojr());
		}

		public bool IsMock()
		{
			return this.mode.Equals(Support.StringTable.ojs());
		}

		public bool IsStudy()
		{
			return this.mode.Equals(Support.StringTable.ojt());
		}

		public bool IsPass()
		{
			return this.mode.Equals(Support.StringTable.ojv());
		}

		public bool HasPassed()
		{
			// Only an activated pass session can pass. Any other session reports
			// false and builds no score session.
			bool flag = !this.activated || !this.IsPass();
			bool result;
			if (flag)
			{
				result = false;
			}
			else
			{
				bool flag2 = this.scoreSession == null;
				if (flag2)
				{
					this.scoreSession = new QuizSession(this);
				}
				// Rounds the score percentage and compares it with PassPercent. For example, 7 of
				// 9 gives 77.78, which rounds to 78 and passes a threshold of 75. A maximum score
				// of 0 makes the quotient NaN or infinite, and Convert.ToInt32 then throws
				// OverflowException.
				result = (Convert.ToInt32((double)this.scoreSession.GetCurrentScore() * 100.0 / (double)this.scoreSession.GetMaxScore()) >= this.PassPercent);
			}
			return result;
		}

		/// <summary>
		/// Note and startedAt are not written here, so a session rebuilt from this data starts with
		/// default values for them.
		/// </summary>
		public Dictionary<string, object> ToDictionary(bool includeAnswersInfo = false)
		{
			Dictionary<string, object> dictionary = new Dictionary<string, object>();
			List<Dictionary<string, object>> list = new List<Dictionary<string, object>>();
			// Study sessions always serialize answer information, whatever the caller passes.
			bool flag = this.IsStudy();
			if (flag)
			{
				includeAnswersInfo = true;
			}
			foreach (string text in this.sectionKeys)
			{
				Quiz jqpQuestion = this.sections[text];
				list.Add(jqpQuestion.ToDictionary(includeAnswersInfo));
			}
			dictionary[Support.StringTable.ojg()] = this.title;
			dictionary[Support.StringTable.ojw()] = this.submitted;
			dictionary[Support.StringTable.ojh()] = this.activated;
			dictionary[Support.StringTable.ojq()] = list;
			dictionary[Support.StringTable.ojj()] = this.allowance;
			dictionary[Support.StringTable.oji()] = this.mode;
			dictionary[Support.StringTable.ojk()] = this.used;
			dictionary[Support.StringTable.ojl()] = this.currentKey;
			dictionary[Support.StringTable.ojm()] = this.code;
			dictionary[Support.StringTable.ojn()] = this.reference;
			dictionary[Support.StringTable.ojo()] = this.label;
			dictionary[Support.StringTable.ojp()] = this.passPercent;
			return dictionary;
		}

		/// <summary>
		/// Writes only progress fields and each section's save data. It is the counterpart of
		/// RestoreProgress, which expects the same sections in the same order.
		/// </summary>
		public Dictionary<string, object> ToSummary()
		{
			Dictionary<string, object> dictionary = new Dictionary<string, object>();
			List<Dictionary<string, object>> list = new List<Dictionary<string, object>>();
			foreach (string text in this.sectionKeys)
			{
				Quiz jqpQuestion = this.sections[text];
				list.Add(jqpQuestion.ToSaveData());
			}
			dictionary[Support.StringTable.ojw()] = this.submitted;
			dictionary[Support.StringTable.ojh()] = this.activated;
			dictionary[Support.StringTable.ojq()] = list;
			dictionary[Support.StringTable.ojk()] = this.used;
			dictionary[Support.StringTable.ojl()] = this.currentKey;
			dictionary[Support.StringTable.ojn()] = this.reference;
			return dictionary;
		}

		/// <summary>
		/// Saved section entries are applied by position. More entries than sectionKeys throws
		/// ArgumentOutOfRangeException, and fewer leave the remaining sections untouched. Unlike
		/// the dictionary constructor, this does not call Activate when the data says activated.
		/// </summary>
		public void RestoreProgress(Dictionary<string, object> data)
		{
			if (data.ContainsKey(Support.StringTable.ojw()))
			{
				this.submitted = (bool)data[Support.StringTable.ojw()];
			}
			this.activated = (bool)data[Support.StringTable.ojh()];
			this.used = Convert.ToInt32(data[Support.StringTable.ojk()]);
			this.currentKey = data[Support.StringTable.ojl()].ToString();
			this.reference = data[Support.StringTable.ojn()].ToString();
			List<Dictionary<string, object>> list = ReadList<Dictionary<string, object>>(data, Support.StringTable.ojq());
			int num = 0;
			foreach (Dictionary<string, object> data2 in list)
			{
				this.sections[this.sectionKeys[num]].LoadSaveData(data2);
				num++;
			}
		}

		public bool TryComplete(Dictionary<string, object> data)
		{
			// Accepts the data only if its code, allowance and mode match this session.
			bool flag = !this.code.Equals(data[Support.StringTable.ojm()].ToString()) || this.allowance != Convert.ToInt32(data[Support.StringTable.ojj()]) || this.mode != data[Support.StringTable.oji()].ToString();
			bool result;
			if (flag)
			{
				result = false;
			}
			else
			{
				List<Dictionary<string, object>> list = ReadList<Dictionary<string, object>>(data, Support.StringTable.ojq());
				List<string> list2 = this.sectionKeys;
				int num = 0;
				foreach (string key in list2)
				{
					Quiz jqpQuestion = this.sections[key];
					// The saved list must have at least as many entries as sectionKeys, or the
					// indexer throws.
					Dictionary<string, object> itemData = list[num];
					bool flag2 = !jqpQuestion.TryLoadState(itemData);
					if (flag2)
					{
						// Returning here leaves earlier sections already loaded, while used,
						// currentKey and the flags keep their old values.
						return false;
					}
					num++;
				}
				this.used = Convert.ToInt32(data[Support.StringTable.ojk()]);
				this.currentKey = data[Support.StringTable.ojl()].ToString();
				// Only a fully loaded state marks the session activated and submitted and resets
				// the start time to now.
				this.activated = true;
				this.submitted = true;
				this.startedAt = Convert.ToInt32(Common.CSharpToPhPTime(DateTime.Now.ToFileTime()));
				result = true;
			}
			return result;
		}

		/// <summary>
		/// Answers are keyed by section name rather than listed by position. The submitted and
		/// activated entries are written as true regardless of the session's own flags.
		/// </summary>
		public Dictionary<string, object> ExportAnswers()
		{
			bool flag = this.IsPractice();
			Dictionary<string, object> dictionary = new Dictionary<string, object>();
			Dictionary<string, Dictionary<string, object>> dictionary2 = new Dictionary<string, Dictionary<string, object>>();
			foreach (string text in this.sectionKeys)
			{
				Quiz jqpQuestion = this.sections[text];
				dictionary2[text] = jqpQuestion.GetAnswerData(flag);
			}
			dictionary[Support.StringTable.ojw()] = true;
			dictionary[Support.StringTable.ojh()] = true;
			dictionary[Support.StringTable.ojq()] = dictionary2;
			return dictionary;
		}

		public QuizSession CreateResult()
		{
			return new QuizSession(this);
		}

		/// <summary>
		/// Gives the largest OptionCount over every item of every section, and 0 when there are no
		/// items.
		/// </summary>
		public int HighestEstimate()
		{
			int num = 0;
			foreach (Quiz jqpQuestion in this.Sections.Values)
			{
				foreach (Question2 jfans in jqpQuestion.GetItems())
				{
					num = Math.Max(num, jfans.OptionCount);
				}
			}
			return num;
		}

		public bool IsFirst()
		{
			return this.sectionKeys.IndexOf(this.currentKey) == 0;
		}

		/// <summary>
		/// With no sections, IndexOf returns -1 and Count - 1 is also -1, so this returns true
		/// while IsFirst returns false.
		/// </summary>
		public bool IsLast()
		{
			return this.sectionKeys.IndexOf(this.currentKey) == this.sectionKeys.Count - 1;
		}

		/// <summary>
		/// Moving backward lands on the last item of the target section. Moving forward leaves that
		/// section's saved index as it was.
		/// </summary>
		public void GoTo(string questionGuid, bool isGoPrevious)
		{
			this.currentKey = questionGuid;
			Quiz jqpQuestion = this.GetCurrentSection();
			bool flag = isGoPrevious;
			if (flag)
			{
				jqpQuestion.SetCurrentIndex(jqpQuestion.GetItemCount() - 1);
			}
		}

		public void GoTo(string questionGuid, int interactive_subquestion)
		{
			this.currentKey = questionGuid;
			this.GetCurrentSection().SetCurrentIndex(interactive_subquestion);
		}

		/// <summary>
		/// At a section's last item this moves to the first item of the next key. It returns false
		/// without moving only at the last item of the last section.
		/// </summary>
		public bool Next()
		{
			Quiz jqpQuestion = this.GetCurrentSection();
			bool flag = jqpQuestion.IsAtLast() && this.IsLast();
			bool result;
			if (flag)
			{
				result = false;
			}
			else
			{
				bool flag2 = jqpQuestion.IsAtLast();
				if (flag2)
				{
					int index = this.sectionKeys.IndexOf(this.currentKey) + 1;
					this.GoTo(this.sectionKeys[index], 0);
				}
				else
				{
					jqpQuestion.SetCurrentIndex(jqpQuestion.GetCurrentIndex() + 1);
				}
				result = true;
			}
			return result;
		}

		public bool NextInSection()
		{
			Quiz jqpQuestion = this.GetCurrentSection();
			bool flag = jqpQuestion.IsAtLast();
			bool result;
			if (flag)
			{
				result = false;
			}
			else
			{
				jqpQuestion.SetCurrentIndex(jqpQuestion.GetCurrentIndex() + 1);
				result = true;
			}
			return result;
		}

		/// <summary>
		/// Mirrors Next: at a section's first item it lands on the last item of the previous
		/// section.
		/// </summary>
		public bool Previous()
		{
			Quiz jqpQuestion = this.GetCurrentSection();
			bool flag = jqpQuestion.IsAtFirst() && this.IsFirst();
			bool result;
			if (flag)
			{
				result = false;
			}
			else
			{
				bool flag2 = jqpQuestion.IsAtFirst();
				if (flag2)
				{
					int index = this.sectionKeys.IndexOf(this.currentKey) - 1;
					this.GoTo(this.sectionKeys[index], true);
				}
				else
				{
					jqpQuestion.SetCurrentIndex(jqpQuestion.GetCurrentIndex() - 1);
				}
				result = true;
			}
			return result;
		}

		public bool PreviousInSection()
		{
			Quiz jqpQuestion = this.GetCurrentSection();
			bool flag = jqpQuestion.IsAtFirst();
			bool result;
			if (flag)
			{
				result = false;
			}
			else
			{
				jqpQuestion.SetCurrentIndex(jqpQuestion.GetCurrentIndex() - 1);
				result = true;
			}
			return result;
		}

		public bool IsAtStart()
		{
			return this.IsFirst() && this.GetCurrentSection().IsAtFirst();
		}

		public bool IsSectionStart()
		{
			return this.GetCurrentSection().IsAtFirst();
		}

		public bool IsAtEnd()
		{
			return this.IsLast() && this.GetCurrentSection().IsAtLast();
		}

		public bool IsSectionEnd()
		{
			return this.GetCurrentSection().IsAtLast();
		}

		/// <summary>
		/// Interactive items show a 1-based position, so the third of ten items passes 3 and 10 to
		/// the format. Non-interactive items show their Context instead.
		/// </summary>
		public string GetProgressText()
		{
			Quiz jqpQuestion = this.GetCurrentSection();
			Question2 jfansCurrent = jqpQuestion.GetCurrentItem();
			string result;
			if (!jfansCurrent.IsNotInteractive())
			{
				result = string.Format(Support.StringTable.ojx(), jqpQuestion.GetCurrentIndex() + 1, jqpQuestion.GetItemCount());
			}
			else
			{
				result = jfansCurrent.Context;
			}
			return result;
		}

		/// <summary>
		/// Does nothing once Remaining is zero or less. For example, with an allowance of 3 and
		/// used at 3, no skip is recorded.
		/// </summary>
		public void UseAllowance()
		{
			bool flag = this.Remaining <= 0;
			if (!flag)
			{
				this.used++;
				this.GetCurrentSection().GetCurrentItem().RecordSkip();
			}
		}

		/// <summary>
		/// Keeps an existing start time, so activating again does not restart the clock. activated
		/// is set before HasPassed because HasPassed returns false for an inactive session.
		/// Practice sessions count as finished regardless of score.
		/// </summary>
		public void Activate()
		{
			bool flag = this.startedAt <= 0;
			if (flag)
			{
				this.startedAt = (int)TimeConverter.PhpNowTimestamp();
			}
			this.activated = true;
			this.Finished = this.IsPractice() || this.HasPassed();
			foreach (Quiz jqpQuestion in this.sections.Values)
			{
				jqpQuestion.RecalculateTotals();
			}
		}

		/// <summary>
		/// Numbers the current item from 1 and lists its options only for items that are neither
		/// single-option nor non-interactive.
		/// </summary>
		public string BuildKey()
		{
			Question2 jfansCurrent = this.GetCurrentSection().GetCurrentItem();
			string text = Support.StringTable.ojy() + (this.GetCurrentSection().GetCurrentIndex() + 1).ToString() + Support.StringTable.ojz();
			string str = text;
			string questionText = jfansCurrent.Text;
			string text2 = Support.StringTable.GetString11();
			int num = 64;
			bool flag = !jfansCurrent.IsSingleOption() && !jfansCurrent.IsNotInteractive();
			if (flag)
			{
				foreach (string value in jfansCurrent.Options)
				{
					// num starts at 64 and is incremented before use, so the first option gets
					// code point 65 ("A"), the second gets 66, and so on.
					num++;
					string text3 = char.ConvertFromUtf32(num);
					text2 = text2 + Support.StringTable.oka() + text3 + Support.StringTable.okb() + value;
				}
			}
			return str + questionText + text2;
		}

		public string BuildHint()
		{
			Question2 jfansCurrent = this.GetCurrentSection().GetCurrentItem();
			string str = jfansCurrent.BuildRandomFeedback();
			string explanation = jfansCurrent.Explanation;
			// A new Random is made on each call, and the explanation with its prefix is appended
			// only when the explanation is not empty.
			Random random = new Random();
			bool flag = explanation.Length > 0;
			if (flag)
			{
				str = str + this.hintPrefixes[random.Next(0, this.hintPrefixes.Length)] + Support.StringTable.okc() + explanation;
			}
			return str;
		}
	}
}
