/*
 * Keeps exam sessions in two file caches and turns finished sessions into encrypted result
 * records. The primary cache from ServiceLocator.CreateStorage holds a session's full dictionary,
 * and the secondary cache from CreateSecondaryStorage holds its summary or progress. LoadSession
 * rebuilds a session from the first cache and layers progress from the second, while SaveSession
 * writes both or removes the summary. SubmitTestAnswers saves without the summary, encrypts the
 * session state with a key from DeriveKey and adds a ResultTable, which DecodeResult later
 * decrypts with the same key and rescores from server settings. RemoveOrphans deletes primary
 * entries that have no secondary entry, and that includes sessions saved at submission.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using TestCentre;
using Support;
using Alerts;
using Charting;

namespace App.Services
{
	internal class SubmissionStore
	{
		public SubmissionStore()
		{
		}

		/// <summary>
		/// Only the primary cache decides the result, and LoadSession uses this as its gate, so a
		/// key that exists only in the secondary cache loads as null.
		/// </summary>
		public bool ExistsInStores(string key)
		{
			FileCache localCache = ServiceLocator.CreateStorage();
			ServiceLocator.CreateSecondaryStorage();
			return localCache.Exists(key);
		}

		public bool ExistsInBothStores(string key)
		{
			FileCache localCache = ServiceLocator.CreateStorage();
			FileCache sharedCache = ServiceLocator.CreateSecondaryStorage();
			return localCache.Exists(key) && sharedCache.Exists(key);
		}

		public ExamSession LoadSession(string key)
		{
			if (!this.ExistsInStores(key))
			{
				return (ExamSession) null;
			}
			FileCache localCache = ServiceLocator.CreateStorage();
			FileCache sharedCache = ServiceLocator.CreateSecondaryStorage();
			try
			{
				// The full session comes from the primary cache, and progress is restored on top
				// only when a secondary entry exists.
				ExamSession session = new ExamSession(JsonListHelper.ConvertTo<Dictionary<string, object>>(localCache.GetEntry(key).Value()));
				if (sharedCache.Exists(key))
				{
					Dictionary<string, object> progress = JsonListHelper.ConvertTo<Dictionary<string, object>>(sharedCache.GetEntry(key).Value());
					session.RestoreProgress(progress);
				}
				return session;
			}
			catch
			{
			}
			// This is reached after any exception in the try, so a corrupt entry looks the same to
			// callers as an absent one.
			return (ExamSession) null;
		}

		/// <summary>
		/// Writes to the secondary cache only, replacing any summary already stored under the key,
		/// and reports failure as false.
		/// </summary>
		public bool SaveData(string key, Dictionary<string, object> data)
		{
			FileCache cache = ServiceLocator.CreateSecondaryStorage();
			try
			{
				CacheEntry entry = new CacheEntry(key, data, 0);
				cache.Save(entry);
				return true;
			}
			catch
			{
			}
			return false;
		}

		/// <summary>
		/// The primary entry is written first. With keepSummary false the secondary entry is
		/// removed, which later makes the session an orphan for RemoveOrphans. If a step after the
		/// primary save throws, the primary entry stays updated and the method still returns false.
		/// </summary>
		public bool SaveSession(string key, ExamSession session, bool keepSummary = true)
		{
			FileCache localCache = ServiceLocator.CreateStorage();
			FileCache sharedCache = ServiceLocator.CreateSecondaryStorage();
			try
			{
				CacheEntry entry1 = new CacheEntry(key, session.ToDictionary(true), 0);
				localCache.Save(entry1);
				if (keepSummary)
				{
					CacheEntry entry2 = new CacheEntry(key, session.ToSummary(), 0);
					sharedCache.Save(entry2);
				}
				else
				{
					sharedCache.Remove(key);
				}
				return true;
			}
			catch
			{
			}
			return false;
		}

		/// <summary>
		/// Returns the entry's file path, not its contents, or GetString11 when the key is missing.
		/// </summary>
		public string GetLocalValue(string key)
		{
			FileCache cache = ServiceLocator.CreateStorage();
			if (!cache.Exists(key))
			{
				return StringTable.GetString11();
			}
			return cache.GetFilePath(key);
		}

		public string GetSharedValue(string key)
		{
			FileCache cache = ServiceLocator.CreateSecondaryStorage();
			if (!cache.Exists(key))
			{
				return StringTable.GetString11();
			}
			return cache.GetFilePath(key);
		}

		public void RemoveEntry(string key)
		{
			FileCache localCache = ServiceLocator.CreateStorage();
			FileCache sharedCache = ServiceLocator.CreateSecondaryStorage();
			localCache.Remove(key);
			sharedCache.Remove(key);
		}

		/// <summary>
		/// Each file name without its extension is treated as a cache key. The listing is copied
		/// with ToList before any removal, so the deletions do not disturb the enumeration.
		/// </summary>
		public void RemoveOrphans()
		{
			FileCache localCache = ServiceLocator.CreateStorage();
			FileCache sharedCache = ServiceLocator.CreateSecondaryStorage();
			foreach (string fileName in Directory.EnumerateFiles(localCache.GetDirectory()).ToList<string>())
			{
				string fileNameWithoutExtension = Path.GetFileNameWithoutExtension(fileName);
				if (!sharedCache.Exists(fileNameWithoutExtension))
				{
					localCache.Remove(fileNameWithoutExtension);
				}
			}
		}

		/// <summary>
		/// A failed lookup gives an empty list rather than null.
		/// </summary>
		public List<TestTable> LoadTests(string regno, bool licensed = true)
		{
			OperationResult result = TestTableRepository.FindLicensedTest(regno, licensed);
			if (!result.IsSuccess())
				return new List<TestTable>();
			return (List<TestTable>)result.GetPayload();
		}

		public bool SubmitTest(TestTable test, string source = "LOCAL")
		{
			if (test.HasSubmitted())
			{
				return true;
			}
			// A missing or unreadable session arrives as null, which makes SubmitTestAnswers
			// return false.
			ExamSession session = this.LoadSession(test.Code);
			return this.SubmitTestAnswers(test, session, source);
		}

		/// <summary>
		/// Returns true without writing anything for a test that is already submitted, and false
		/// only for a null session. Exceptions from the repositories or the encryption are not
		/// caught here.
		/// </summary>
		public bool SubmitTestAnswers(TestTable test, ExamSession session, string source = "LOCAL", KeyFrequencyCounter malpractices = null)
		{
			if (test.HasSubmitted())
			{
				return true;
			}
			if (session == null)
			{
				return false;
			}
			if (!session.Submitted)
			{
				session.Activate();
			}
			// The summary is dropped so that the submitted session no longer appears as in
			// progress.
			this.SaveSession(test.Code, session, false);
			CandidateTable candidateTable = CandidateRepository.FindCandidate(test.Regno).GetPayload() as CandidateTable;
			QuizSession quizSession = new QuizSession(session);
			Dictionary<string, object> data = quizSession.ToStateDictionary(false);

			// The key comes from the test code, which lets DecodeResult recompute it from
			// ResultTable.TestCode.
			string encodedAndEncryptedResult = CryptoHelper.EncryptAes(Newtonsoft.Json.JsonConvert.SerializeObject(data), SubmissionStore.DeriveKey(test.Code));
			ResultTable newResult = new ResultTable()
			{
				Regno = test.Regno,
				TestCode = test.Code,
				ClassName = candidateTable.ClassName,
				BatchNo = test.BatchNo,
				Data = encodedAndEncryptedResult,
				Encrypted = 1,
				Source = source,
				DeviceCode = test.LastDeviceCode,
				EntryDate = (int)TimeConverter.PhpNowTimestamp()
			};


			// Malpractice data is stored only when the counter holds at least one entry.
			if (malpractices != null && malpractices.EntryCount() > 0)
			{
				newResult.MalpracticeCount = malpractices.EntryCount();
				newResult.Malpractices = malpractices.SerializeFrequencies();
			}

			// Only one result record is kept per test code, but the test is still marked submitted
			// below even when a record already existed.
			if (ResultService.FindByTestCode(test.Code) == null)
			{
				ResultService.Add(newResult);
			}
			// Clearing the device code and setting SUBMITTED_STATUS makes later calls stop at the
			// HasSubmitted check.
			test.LastDeviceCode = StringTable.GetString11();

			test.Status = TestTable.SUBMITTED_STATUS;
			TestTableRepository.TryUpdateTest(test);
			return true;
		}

		/// <summary>
		/// Returns null when the test's content code links to no subject. The subject, season and
		/// question-number lists are read as parallel arrays by index, so the season and
		/// question-number lists must be at least as long as the subject list.
		/// </summary>
		public ExamSession CreateSession(TestTable test, string sessionName)
		{
			Subject2 subject = ServiceLocator.GetApiService().FindLink(test.ContentCode);
			if (subject == null)
			{
				return (ExamSession)null;
			}
			List<Quiz> quizList = new List<Quiz>();
			string[] array1 = test.SubjectList();
			string[] array2 = test.QuestionNumberList();
			string[] array3 = test.SeasonList();
			int[] numArray = new int[array1.Length];
			Dictionary<string, int> dictionary = new Dictionary<string, int>();
			List<Dictionary<string, object>> dictionaryList = new List<Dictionary<string, object>>();
			for (int index = 0; index < array1.Length; ++index)
			{
				string str1 = array1[index];
				string input1 = array3[index];
				string input2 = array2[index];
				// When the question-number entry equals the oiz value, ignoring case, the whole
				// set is used in order and no count is set. Otherwise the entry is parsed as a
				// count, and non-numeric text throws.
				bool ordered = input2.Equals(StringTable.oiz(), StringComparison.OrdinalIgnoreCase);
				QuestionSet questionSet = subject.FindQuestion(str1);
				questionSet.SetSelectedId(input1);
				if (!ordered)
					questionSet.SetSelectedCount(Convert.ToInt32(input2));
				Quiz quiz = new Quiz(questionSet, test.IsShuffleQuestion(), test.IsShuffleOption(), ordered, true);
				numArray[index] = quiz.GetItemCount();
				quizList.Add(quiz);
				dictionary[str1] = quiz.GetItemCount();
				dictionaryList.Add(quiz.ToDictionary(true));
			}
			// The session name gets the pmm suffix only when the subject is unlocked.
			return new ExamSession(quizList, test.Duration, sessionName, subject.Parent.Name + (subject.GetIsUnlocked() ? StringTable.pmm() : StringTable.GetString11()));
		}

		public QuizSession DecodeResult(ResultTable result)
		{
			string s = result.Data;
			// Only records flagged as encrypted are decrypted; any other record's Data is parsed
			// as plain JSON.
			if (result.IsEncrypted())
			{
				s = CryptoHelper.DecryptAes(s, SubmissionStore.DeriveKey(result.TestCode));
			}
			QuizSession session = new QuizSession(Newtonsoft.Json.JsonConvert.DeserializeObject<Dictionary<string, object>>(s));
			ServerSettings serverSettings = new ServerSettings(true);
			TestSettings testSettings = new TestSettings(serverSettings.ToArray());

			// A single mark type applies ApplyScoring, the default type applies
			// ApplyUniformScoring, and any other type keeps the scores as decoded.
			if (testSettings.IsSingleMarkType())
			{
				session.ApplyScoring(testSettings.ObtainableMark, testSettings.NegativeMark);
			}
			else if (testSettings.IsDefaultMarkType())
			{
				session.ApplyUniformScoring(testSettings.ObtainableMark, testSettings.NegativeMark);
			}

			return session;
		}

		/// <summary>
		/// The code must have at least 10 characters or Substring(10) throws. For "ABCDEFGHIJKL",
		/// the hashed input is the code, then "FGHIJKL", then the hash of "KL", and the key is the
		/// first 32 characters of the result.
		/// </summary>
		public static string DeriveKey(string code)
		{
			return CryptoHelper.Sha1Hex(code + code.Substring(5) + CryptoHelper.Sha1Hex(code.Substring(10))).Substring(0, 32);
		}

		public static string ComputeToken(string value, TestTable test)
		{
			return SubmissionStore.BuildToken(value, test.Regno, test.Code, test.SubjectList().Length);
		}

		/// <summary>
		/// The code fills two slots of the pdf format. The hash of the formatted text is joined
		/// with the hash of the code, hashed again and cut to 30 characters.
		/// </summary>
		public static string BuildToken(string value, string regno, string code, int subjectCount)
		{
			return CryptoHelper.Sha1Hex(CryptoHelper.Sha1Hex(string.Format(StringTable.pdf(), (object)value, (object)regno, (object)code, (object)subjectCount, (object)code)) + CryptoHelper.Sha1Hex(code)).Substring(0, 30);
		}
	}
}
