/*
 * Reads and writes scorecard rows through a new TestCentreContext per call, and also keeps a
 * static in-memory table of string settings plus listeners keyed by code. Most queries filter,
 * sort newest EntryDate first and wrap the rows in an OperationResult; many are passed to
 * BackgroundRunner.Run with the caller's handler as the completion callback. The background write
 * methods call that handler first and then, on success, InvokeCallbacks so every registered
 * listener can react. The synchronous writes return their result directly and fire no listeners.
 * License checks compare a stored License with SubmissionStore.BuildToken(server code, Regno,
 * Code, 1).
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TestCentre;
using Alerts;

namespace App.Services
{
	class ScorecardService2
	{
		// string key value pairs
		static Dictionary<String, String> codes = new Dictionary<String, String>();
		/// <summary>
		/// Listeners keyed by code; registering the same code again replaces the earlier action, so
		/// there is at most one listener per code.
		/// </summary>
		static Dictionary<String, Action> codeActions = new Dictionary<String, Action>();
		public static bool HasSetting(String code) {
			return codes.ContainsKey(code);
		}
		public static void SetSetting(String code, String value) {
			codes[code] = value;
		}
		/// <summary>
		/// Returns true if the code was missing and has now been stored, or if its stored value
		/// already equals the given one. It returns false when the values differ, and in that case
		/// the stored value is left unchanged.
		/// </summary>
		public static bool EnsureSetting(String code, String value) {
			if (!codes.ContainsKey(code)) {
				codes[code] = value;
				return true;
			}
			else {
				return codes[code].Equals(value);
			}
		}
		/// <summary>
		/// no actions run when a code is set!
		/// hooked actions are called when InvokeCallbacks() is called
		/// </summary>
		public static void RegisterCallback(String code, Action actionOnSet) {
			codeActions[code] = actionOnSet;
		}
		public static void UnregisterCallback(String code) {
			if (codeActions.ContainsKey(code)) {
				codeActions.Remove(code);
			}
		}
		public static void ClearCallbacks() {
			codeActions.Clear();
		}
		/// <summary>
		/// run all the actions, the codes are not cleared
		/// </summary>
		public static void InvokeCallbacks() {
			// Runs listeners in dictionary order, over a copy, so a listener may register or
			// unregister a code during this loop.
			foreach (Action a in codeActions.Values.ToList()) {
				if (a != null) {
					a.Invoke();
				}
			}
		}
		/// <summary>
		/// This overload does not register anything. It runs a lookup for the single regno, so its
		/// result handler gets the same OperationResult that RunForCandidates gives for that regno.
		/// </summary>
		public static void RegisterCallback(String regno, Action<OperationResult> processingResult) {
			RunForCandidates(new List<string>() { regno }, processingResult);
		}
		public static void RunForCandidates(List<string> regnoList, Action<OperationResult> processingResult) {
			BackgroundRunner.Run(() => {
				using (TestCentreContext db = new TestCentreContext())   {
					// The Contains call matches any regno in the list. The rows come back newest
					// first; a failure result carries no list.
					List<ScorecardTable> candidates = db.ScorecardTable.Where(x => regnoList.Contains(x.Regno)).OrderByDescending(x => x.EntryDate).ToList();
					if (candidates.Count == 0) {
						return new OperationResult(false, "No candidate found");
					}
					else {
						return new OperationResult(true, "Candidate found", candidates);
					}
				}
			}, processingResult);
		}
		/// <summary>
		/// Same lookup as RunForCandidates, but matched on BatchNo instead of Regno.
		/// </summary>
		public static void AddScorecards(List<string> batchNumList, Action<OperationResult> processingResult) {
			BackgroundRunner.Run(() => {
				using (TestCentreContext db = new TestCentreContext()) {
					List<ScorecardTable> candidates = db.ScorecardTable.Where(x => batchNumList.Contains(x.BatchNo)).OrderByDescending(x => x.EntryDate).ToList();
					if (candidates.Count == 0) {
						return new OperationResult(false, "No candidate found");
					}
					else {
						return new OperationResult(true, "Candidate found", candidates);
					}
				}
			}, processingResult);
		}
		public static void RunForCandidates(List<CandidateTable> cts, Action<OperationResult> processingResult) {
			List<string> regnoList = new List<string>();
			foreach (CandidateTable ct in cts) {
				regnoList.Add(ct.Regno);
			}
			RunForCandidates(regnoList, processingResult);
		}
		/// <summary>
		/// Both bounds are inclusive and use the same integer timestamp scale as EntryDate. For
		/// example, the range 100 to 200 includes rows stamped exactly 100 or 200.
		/// </summary>
		public static void RunForEntryDateRange(int startTime, int endTime, Action<OperationResult> processingResult) {
			BackgroundRunner.Run(() => {
				using (TestCentreContext db = new TestCentreContext()) {
					List<ScorecardTable> candidates = db.ScorecardTable.Where(x => x.EntryDate >= startTime && x.EntryDate <= endTime).OrderByDescending(x => x.EntryDate).ToList();
					if (candidates.Count == 0) {
						return new OperationResult(false, "No candidate found");
					}
					else {
						return new OperationResult(true, "Candidate found", candidates);
					}
				}
			}, processingResult);
		}
		// Search Scorecards
		public static void RunSearch(List<String> regnoList , String className, String batchNo, String status, String contentCode, int lowTime, int highTime, Action<OperationResult> processingResult) {
			BackgroundRunner.Run(() => {
				using (TestCentreContext db = new TestCentreContext()) {
					// Each want flag being true means that filter is switched off: an empty regno
					// list, a null or empty class name or batch number, or a lowTime of 0. A
					// lowTime of 0 disables only the upper bound; EntryDate >= 0 is still tested.
					bool wantRegno = regnoList.Count == 0;
					bool wantClassName = String.IsNullOrEmpty(className);
					bool wantBatchNo = String.IsNullOrEmpty(batchNo);
					bool wantTime = lowTime == 0;
					bool wantContentCode = String.IsNullOrEmpty(contentCode);
					// Class name and batch number are matched without regard to case. An empty
					// status accepts any row. The NOT_LICENSED status selects rows with an empty
					// License. Any other status requires a non-empty License and an exactly
					// matching Status.
					var results = db.ScorecardTable.Where(x => (wantRegno || regnoList.Contains(x.Regno)) && (wantClassName || className.Equals(x.ClassName, StringComparison.OrdinalIgnoreCase)) && (wantBatchNo || batchNo.Equals(x.BatchNo, StringComparison.OrdinalIgnoreCase)) &&
						((x.EntryDate >= lowTime && (wantTime || x.EntryDate <= highTime) && (String.IsNullOrEmpty(status) || (status.Equals(TestTable.NOT_LICENSED_STATUS) && String.IsNullOrEmpty(x.License)) || (!String.IsNullOrEmpty(x.License) && x.Status.Equals(status))) && wantContentCode) || x.ContentCode.Equals(contentCode)))
						.OrderByDescending(x => x.EntryDate).Take(100000).ToList();
					if (results.Count == 0) {
						return new OperationResult(false, "No candidate found");
					}
					else {
						return new OperationResult(true, "Candidate found", results);
					}
				}
			}, processingResult);
		}

		/// <summary>
		/// Any exception while loading is swallowed, so callers get an empty list both on failure
		/// and on an empty table.
		/// </summary>
		public static List<ScorecardTable> LoadAllScorecards() {
			List<ScorecardTable> scorecards = new List<ScorecardTable>();
			try {
				using (TestCentreContext db = new TestCentreContext()) {
					scorecards = db.ScorecardTable.OrderByDescending(x => x.EntryDate).ToList();
				}
			}
			catch {
			}
			return scorecards;
		}
		/// <summary>
		/// Runs synchronously and returns null when no row matches.
		/// </summary>
		public static ScorecardTable FindByCode(String code) {
			using (TestCentreContext db = new TestCentreContext()) {
				return db.ScorecardTable.FirstOrDefault(x => x.Code.Equals(code, StringComparison.OrdinalIgnoreCase));
			}
		}
		/// <summary>
		/// Always reports success, even when the table is empty; listLength defaults to 1000 rows.
		/// </summary>
		public static void RunTopEntries(  Action<OperationResult> processingResult, int listLength = 1000) {
			BackgroundRunner.Run(() => {
				using (TestCentreContext db = new TestCentreContext())  {
					List<ScorecardTable> candidates = db.ScorecardTable.OrderByDescending(x => x.EntryDate).Take(listLength).ToList();

					return new OperationResult(true, "Candidate found", candidates);
				}
			}, result => processingResult?.Invoke(result));
		}
		/// <summary>
		/// Rows are not sorted here, and the failure result still carries the empty list.
		/// </summary>
		public static void RunForCodes(List<string> codeList, Action<OperationResult> processingResult) {
			BackgroundRunner.Run(() => {
				using (TestCentreContext db = new TestCentreContext())  {
					List<ScorecardTable> candidates = db.ScorecardTable.Where(x => codeList.Contains(x.Code)).ToList();
					if (candidates.Count == 0) {
						return new OperationResult(false, "No candidate found", candidates);
					}
					else {
						return new OperationResult(true, "Candidate found", candidates);
					}
				}
			}, result => processingResult?.Invoke(result));
		}
		
		public static void UpsertScorecard(ScorecardTable candidate, Action<OperationResult> processingResult) {
			RunForCandidates(new List<ScorecardTable>() { candidate }, processingResult);
		}
		/// <summary>
		/// Upserts by Code. A new row gets EntryDate and UpdateDate set to the same current
		/// timestamp; an existing row is changed in place through UpdateWith. SingleOrDefault
		/// throws if two stored rows share a code, and that exception escapes the work function.
		/// </summary>
		public static void RunForCandidates(List<ScorecardTable> candidates, Action<OperationResult> processingResult) {
			BackgroundRunner.Run(() => {
				using (TestCentreContext db = new TestCentreContext()) {
					foreach (var can in candidates) {
						ScorecardTable check = db.ScorecardTable.Where(x => x.Code == can.Code).SingleOrDefault();
						if (check == null) {
							can.EntryDate = (int)TimeConverter.PhpNowTimestamp();
							can.UpdateDate = can.EntryDate;
							db.ScorecardTable.Add(can);
						}
						else {
							check.UpdateWith(can);
						}
					}
					// This counts the candidates passed in, not the rows that changed. For
					// example, 3 candidates give "3 scorecard records updated", and 1 or 0 give
					// "record".
					int affectedRows = candidates.Count;

					db.SaveChanges();
					String record = affectedRows > 1 ? "records" : "record";

					return new OperationResult(true, string.Format("{0} scorecard {1} updated", affectedRows, record));
				}
			}, result => {
				// The caller's handler runs before the listeners, so it sees the result before any
				// listener reacts.
				processingResult?.Invoke(result);
				if (result.IsSuccess()) {
					InvokeCallbacks();
				}
			});
		}
		public static OperationResult UpsertScorecardChecked(ScorecardTable candidate, bool skipLicensed) {
			return UpsertScorecardsChecked(new List<ScorecardTable>() { candidate }, skipLicensed);
		}
		/// <summary>
		/// Synchronous upsert that fires no listeners. With skipLicensed set, existing rows that
		/// report IsLicensed are left alone and not counted. For example, one new candidate plus
		/// two licensed existing ones gives affectedRows 1, which produces "1 scorecard record
		/// updated".
		/// </summary>
		public static OperationResult UpsertScorecardsChecked(List<ScorecardTable> candidates, bool skipLicensed) {
			using (TestCentreContext db = new TestCentreContext())   {
				int affectedRows = 0;
				foreach (var can in candidates) {
					ScorecardTable check = db.ScorecardTable.Where(x => x.Code == can.Code).SingleOrDefault();
					if (check == null) {
						can.EntryDate = (int)TimeConverter.PhpNowTimestamp();
						can.UpdateDate = can.EntryDate;
						db.ScorecardTable.Add(can);
						affectedRows += 1;
					}
					// when checked, update only if not licensed
					else if (!skipLicensed || !check.IsLicensed()) {
                        check.UpdateWith(can);
                        affectedRows += 1;
                    }
				}

				// SaveChanges runs even when nothing was counted; the failure result is chosen
				// only afterwards.
				db.SaveChanges();
				if (affectedRows == 0) {
					return new OperationResult(false, "No record updated");
				}
				String record = affectedRows > 1 ? "records" : "record";

				return new OperationResult(true, string.Format("{0} scorecard {1} updated", affectedRows, record));
			}
		}
		

		/// <summary>
		/// Rejects a candidate whose code already exists. Unlike the upsert, this calls
		/// PhpNowTimestamp twice, so EntryDate and UpdateDate may differ slightly.
		/// </summary>
		public static OperationResult InsertScorecard(ScorecardTable candidate) {
			using (TestCentreContext db = new TestCentreContext()) {
				if (db.ScorecardTable.Where(x => x.Code == candidate.Code).SingleOrDefault() != null) {
					return new OperationResult(false, "The scorecard with this code already existed");
				}
				candidate.EntryDate = (int)TimeConverter.PhpNowTimestamp();
				candidate.UpdateDate = (int)TimeConverter.PhpNowTimestamp();
				db.ScorecardTable.Add(candidate);
				db.SaveChanges();
				return new OperationResult(true, "A new scorecard has been added to the system");
			}
		}
		public static void AddScorecard(ScorecardTable candidate, Action<OperationResult> processingResult) {
			BackgroundRunner.Run(() => InsertScorecard(candidate), result => {
				processingResult?.Invoke(result);
				if (result.IsSuccess()) {
					InvokeCallbacks();
				}
			});
		}
		/// <summary>
		/// Inserts every candidate without checking for existing codes, so an existing code is not
		/// merged as the upsert does.
		/// </summary>
		public static void AddScorecards(List<ScorecardTable> candidates, Action<OperationResult> processingResult) {
			BackgroundRunner.Run(() => {
				using (TestCentreContext db = new TestCentreContext()) {
					foreach (var can in candidates) {
						can.EntryDate = (int)TimeConverter.PhpNowTimestamp();
						can.UpdateDate = (int)TimeConverter.PhpNowTimestamp();
					}
					db.ScorecardTable.AddRange(candidates);
					db.SaveChanges();
					return new OperationResult(true, "Scorecards have been added.");
				}
			}, result => {
				processingResult?.Invoke(result);
				if (result.IsSuccess()) {
					InvokeCallbacks();
				}
			});
		}
		public static bool UpdateScorecard(ScorecardTable candidate) {
			return UpdateScorecards(new List<ScorecardTable>() { candidate });
		}
		/// <summary>
		/// Stops at the first code that has no stored row and returns false before SaveChanges.
		/// Updates already applied to earlier rows stay unsaved and are discarded when the context
		/// is disposed.
		/// </summary>
		public static bool UpdateScorecards(List<ScorecardTable> candidates) {
			using (TestCentreContext db = new TestCentreContext()) {
				foreach (var can in candidates) {
					ScorecardTable check = db.ScorecardTable.Where(x => x.Code == can.Code).SingleOrDefault();
					if (check == null) {
						return false;
					}
					check.UpdateWith(can);
				}

				db.SaveChanges();
				return true;
			}
		}
		public static void RunUpdateScorecard(ScorecardTable candidate, Action<OperationResult> processingResult) {
			// Calls the List<ScorecardTable> overload of RunForCodes, which updates rows, not the
			// string-list lookup.
			RunForCodes(new List<ScorecardTable>() { candidate}, processingResult);
		}
		public static void RunForCodes(List<ScorecardTable> candidates, Action<OperationResult> processingResult) {
			BackgroundRunner.Run(() => {
				using (TestCentreContext db = new TestCentreContext()) {
					foreach (var can in candidates) {
						ScorecardTable check = db.ScorecardTable.Where(x => x.Code == can.Code).SingleOrDefault();
						// One missing code aborts the whole batch in the same way, with nothing
						// saved.
						if (check == null) {
							return new OperationResult(false, "The scorecard with this code does not exist");
						}
						check.UpdateWith(can);
					}

					db.SaveChanges();
					return new OperationResult(true, "Scorecards have been updated.");
				}
			}, result => {
				processingResult?.Invoke(result);
				if (result.IsSuccess()) {
					InvokeCallbacks();
				}
			});
		}
		/// <summary>
		/// Attach then Remove deletes each row by its key without loading it first. Each candidate
		/// must carry the key of a stored row.
		/// </summary>
		public static void RunDeleteScorecards(List<ScorecardTable> candidates, Action<OperationResult> processingResult) {
			BackgroundRunner.Run(() => {
				using (TestCentreContext db = new TestCentreContext()) {
					foreach (var candidate in candidates) {
						db.ScorecardTable.Attach(candidate);
						db.ScorecardTable.Remove(candidate);
					}
					db.SaveChanges();
					return new OperationResult(true, "Scorecards have been removed.");
				}
			}, result => {
				processingResult?.Invoke(result);
				if (result.IsSuccess()) {
					InvokeCallbacks();
				}
			});
		}
		/// <summary>
		/// Only PENDING and ONGOING rows for the regno are considered, ordered by Status text and
		/// then oldest EntryDate. The first one whose CanStart returns true is returned as the
		/// single result.
		/// </summary>
		public static OperationResult FindStartableScorecard(String regno) {
			using (TestCentreContext db = new TestCentreContext()) {
				List<ScorecardTable> scorecards = db.ScorecardTable.Where(x => x.Regno.Equals(regno) && (x.Status.Equals(TestTable.PENDING_STATUS) || x.Status.Equals(TestTable.ONGOING_STATUS))).OrderBy(x => x.Status).ThenBy(x => x.EntryDate).ToList();
				List<ScorecardTable> startable = new List<ScorecardTable>();
				foreach (ScorecardTable scorecard in scorecards) {
					if (scorecard.CanStart()) {
						startable.Add(scorecard);
					}
				}
				if (startable.Count == 0) {
					return new OperationResult(false, "No available test found");
				}
				return new OperationResult(true, "Candidate found", startable[0]);
			}
		}
		/// <summary>
		/// A row counts as licensed when its License equals the token rebuilt for this server, its
		/// Regno and its Code. With onlyStartable false, the CanStart test is skipped.
		/// </summary>
		public static OperationResult CheckLicenses(String regno, bool onlyStartable = true) {
			using (TestCentreContext db = new TestCentreContext()) {
				List<ScorecardTable> scorecards = db.ScorecardTable.Where(x => x.Regno.Equals(regno) && (x.Status.Equals(TestTable.PENDING_STATUS) || x.Status.Equals(TestTable.ONGOING_STATUS))).OrderBy(x => x.Status).ThenBy(x => x.EntryDate).ToList();
				List<ScorecardTable> licensed = new List<ScorecardTable>();
				// The settings object is built once and reused for every row in the loop.
				ServerSettings st = new ServerSettings(true);
				foreach (ScorecardTable scorecard in scorecards) {
					if (!onlyStartable || scorecard.CanStart()) {
						if (SubmissionStore.BuildToken(st.ServerCode, scorecard.Regno, scorecard.Code, 1).Equals(scorecard.License)) {
							licensed.Add(scorecard);
						}
					}
				}
				if (licensed.Count == 0) {
					return new OperationResult(false, "No available test found");
				}
				return new OperationResult(true, "Candidate found", licensed);
			}
		}
		/// <summary>
		/// The dictionary keys are matched against each row's Code, and the mapped value becomes
		/// that row's License. Keys with no matching row are ignored.
		/// </summary>
		public static void ApplyLicenses(Dictionary<string, string> regnoLicenseMapping, Action<OperationResult> processingResult) {
			String[] regnoList = regnoLicenseMapping.Keys.ToArray();
			BackgroundRunner.Run(() => {
				using (TestCentreContext db = new TestCentreContext()) {
					List<ScorecardTable> candidates = db.ScorecardTable.Where(x => regnoList.Contains(x.Code)).ToList();
					foreach (var candidate in candidates) {
						candidate.License = regnoLicenseMapping[candidate.Code];
					}
					int affectedRows = candidates.Count;
					String recordStr = affectedRows > 1 ? "records" : "record";
					// When nothing matches, the method returns before SaveChanges, and the failure
					// result keeps listeners from running.
					if (affectedRows == 0) {
						return new OperationResult(false, "No record updated");
					}
					db.SaveChanges();
					return new OperationResult(true, string.Format("{0} scrocard {1} updated", affectedRows, recordStr ));
				}
			}, result => {
				processingResult?.Invoke(result);
				if (result.IsSuccess()) {
					InvokeCallbacks();
				}
			});
		}
		public static List<ScorecardTable> FindRecentSubmitted(String regno, int fetchSize = 100) {
			using (TestCentreContext db = new TestCentreContext()) {
				// Ordering by the negated EntryDate gives newest first; at most fetchSize rows are
				// returned, 100 by default.
				var query = db.ScorecardTable.Where(x => x.Regno.Equals(regno) && x.Status.Equals(TestTable.SUBMITTED_STATUS)).OrderBy(x => -x.EntryDate);
				return query.Take(fetchSize).ToList();
			}
		}
		public static String ComputeLicense(ScorecardTable test) {
			ServerSettings st = new ServerSettings(true);
			// The same 1 is passed in CheckLicenses, so licenses computed here match the ones that
			// method accepts.
			int durationType = 1;
			return SubmissionStore.BuildToken(st.ServerCode, test.Regno, test.Code, durationType);
		}
		/// <summary>
		/// A row without a license is invalid without any token being computed.
		/// </summary>
		public static bool IsLicenseValid(ScorecardTable test) {
			if (!test.IsLicensed()) {
				return false;
			}
			return ComputeLicense(test).Equals(test.License);
		}

		/// <summary>
		/// Sends a raw statement on the caller's context that sorts the stored table by Regno,
		/// ascending.
		/// </summary>
		public static void RunSqlCommand(TestCentreContext db) {
			db.Database.ExecuteSqlCommand("ALTER TABLE `pub_scorecard` ORDER BY `Regno` ASC;");
		}
	}
}
