/*
 * Holds one test session's data: duration and used time as ints, candidate and exam details, a map
 * from subject to an int, and shuffle flags that default to true. Every string starts as
 * StringTable.GetString11() rather than null.
 */
using System.Collections.Generic;
using Support;

namespace TestCentre
{
	class TestInfo
	{
		public int Duration { get; set; }

		public int UsedTime { get; set; }

		public string CandidateName { get; set; } = StringTable.GetString11();

		public string Regno { get; set; } = StringTable.GetString11();

		public string Code { get; set; } = StringTable.GetString11();

		public string ExamTitle { get; set; } = StringTable.GetString11();

		public Dictionary<string, int> SubjectQuestionMap { get; set; } = new();

		public bool ShuffleQuestion { get; set; } = true;

		public bool ShuffleOption { get; set; } = true;

		public string Photo { get; set; } = StringTable.GetString11();
	}
}
