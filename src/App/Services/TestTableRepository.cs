/*
 * Reads and writes TestTable rows through TestCentreContext, opening a new context for each
 * operation and disposing it when that operation ends. Many methods run their query or write
 * inside BackgroundRunner.Run, which takes a worker that builds an OperationResult and a
 * continuation that receives it; the others run on the caller's thread and return rows or a result
 * directly. The background writes pass the result to the caller's onAction first and then, only on
 * success, run every change callback held in a static keyed table, so anything registered via
 * RegisterCallback can refresh. The synchronous writes (ImportTests, InsertTest, TryUpdateTests)
 * do not run those callbacks. Inserts and updates match existing rows by Code, and licence keys
 * are computed from server settings and row fields.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TestCentre;
using Support;
using Alerts;

namespace App.Services
{
    class TestTableRepository
    {
        /// <summary>
        /// Static table shared by every caller, mapping a caller-chosen key to one change callback;
        /// it holds at most one callback per key.
        /// </summary>
        private static Dictionary<string, Action> _onDataChanged = new Dictionary<string, Action>();

        /// <summary>
        /// Registering an existing key replaces its earlier callback rather than adding a second
        /// one, so re-registering on each screen load does not multiply notifications.
        /// </summary>
        public static void RegisterCallback(string key, Action onChange)
        {
            _onDataChanged[key] = onChange;
        }

        /// <summary>
        /// Removing a key that was never registered does nothing.
        /// </summary>
        public static void UnregisterCallback(string key)
        {
            if (_onDataChanged.ContainsKey(key))
            {
                _onDataChanged.Remove(key);
            }
        }

        public static void ClearCallbacks()
        {
            _onDataChanged.Clear();
        }

        public static void InvokeCallbacks()
        {
            // Runs every registered callback in turn, over a copy, so a callback may register or
            // unregister while this loop runs.
            foreach (var v in _onDataChanged.Values.ToList())
            {
                v?.Invoke();
            }
        }

        /// <summary>
        /// Wraps the single regno in a one-element list, so results and messages are the same as
        /// for QueryByRegnos.
        /// </summary>
        public static void QueryByRegno(string regno, Action<OperationResult> onAction)
        {
                QueryByRegnos(new List<string>() { regno }, onAction);
        }

        public static void QueryByRegnos(List<string> regnos, Action<OperationResult> onAction)
        {
            // The query runs through BackgroundRunner.Run and its result is handed to onAction. An
            // empty match gives a failed result with null data.
            BackgroundRunner.Run(() => {
                using (var db = new TestCentreContext())
                {
                    // Rows come back newest first by EntryDate; a regno that matches no row simply
                    // adds nothing.
                    var t = db.TestTable.Where(m => regnos.Contains(m.Regno)).OrderByDescending(m => m.EntryDate).ToList();
                    if (t.Count == 0)
                    {
                        return  new OperationResult(false, "No Result Found!", null);
                    }
                    return  new OperationResult(true, "Result Found", t);
                }
            }, onAction);
        }

        /// <summary>
        /// Same shape as QueryByRegnos but matches BatchNo. The failure result carries null rather
        /// than an empty list, so onAction must check success before using the data.
        /// </summary>
        public static void QueryByBatchNos(List<string> batchNos, Action<OperationResult> onAction)
        {
            BackgroundRunner.Run(() => {
                using (var db = new TestCentreContext())
                {
                    var t = db.TestTable.Where(m => batchNos.Contains(m.BatchNo)).OrderByDescending(m => m.EntryDate).ToList();
                    if (t.Count == 0)
                    {
                        return  new OperationResult(false, "No Result Found!", null);
                    }
                    return  new OperationResult(true, "Result Found", t);
                }
            }, onAction);
        }

        /// <summary>
        /// Collects each candidate's Regno in input order, keeping duplicates, and hands the list
        /// to QueryByRegnos. An empty candidate list gives an empty regno list and therefore the
        /// "No Result Found!" failure.
        /// </summary>
        public static void QueryByCandidates(List<CandidateTable> candidateTables, Action<OperationResult> onAction)
        {
             var regnos = new List<String>();
                foreach (var v in candidateTables)
                {
                    regnos.Add(v.Regno);
                }
                QueryByRegnos(regnos, onAction);
        }

        public static void QueryByEntryDateRange(int fromDate, int toDate, Action<OperationResult> onAction)
        {
            BackgroundRunner.Run(() => {
                using (var db = new TestCentreContext())
                {
                    // Both bounds are inclusive, so fromDate 100 and toDate 200 keep rows stamped
                    // 100 and 200. If fromDate is greater than toDate, nothing matches and the
                    // failure result is returned.
                    var t = db.TestTable.Where(m => m.EntryDate >= fromDate && m.EntryDate <= toDate).OrderByDescending(m => m.EntryDate).ToList();
                    if (t.Count == 0)
                    {
                        return new OperationResult(false, "No Result Found!", null);
                    }
                    return  new OperationResult(true, "Result Found", t);
                }
            }, onAction);
        }

        /// <summary>
        /// Combines optional filters, each of which is skipped when its input is empty. regnos must
        /// not be null, because its Count is read before the query runs.
        /// </summary>
        public static void SearchTests(List<string> regnos, string batchNo, string status, string contentCode, int fromDate, int toDate, Action<OperationResult> onAction)
        {
            BackgroundRunner.Run(() => {
                using (var db = new TestCentreContext())
                {
                    bool noRegnos = regnos.Count == 0;
                    bool noBatchNo = String.IsNullOrEmpty(batchNo);
                    // A fromDate of 0 switches off only the upper bound: with fromDate 0 and
                    // toDate 500, every row with EntryDate of 0 or more passes, because the lower
                    // bound is still applied.
                    bool noMinDate = fromDate == 0;
                    bool noContentCode = String.IsNullOrEmpty(contentCode);
                    // Status rules: an empty status matches all rows; NOT_LICENSED_STATUS matches
                    // rows with an empty License; any status also matches rows that have a License
                    // and an equal Status. Output is newest first and capped at 100000 rows.
                    var t = db.TestTable.Where(m => (noRegnos || regnos.Contains(m.Regno)) && (noBatchNo || batchNo.Equals(m.BatchNo, StringComparison.OrdinalIgnoreCase)) && (m.EntryDate >= fromDate && (noMinDate || m.EntryDate <= toDate) && (String.IsNullOrEmpty(status) || (status.Equals(TestTable.NOT_LICENSED_STATUS) && String.IsNullOrEmpty(m.License)) || (!String.IsNullOrEmpty(m.License) && m.Status.Equals(status))) && (noContentCode || m.ContentCode.Equals(contentCode)))).OrderByDescending(m => m.EntryDate).Take(100000).ToList();
                    if (t.Count == 0)
                    {
                        return  new OperationResult(false, "No Result Found!", null);
                    }
                    return  new OperationResult(true, "Result Found", t);
                }
            }, onAction);
        }

        /// <summary>
        /// Loads every row newest first on the caller's thread. Any exception is swallowed and the
        /// empty list created above is returned, because tl is only replaced once ToList completes.
        /// </summary>
        public static List<TestTable> LoadAllTests()
        {
            var tl = new List<TestTable>();
            try
            {
                using (var db = new TestCentreContext())
                {
                    tl = db.TestTable.OrderByDescending(l => l.EntryDate).ToList();
                }
            }
            catch { };
            return tl;
        }

        /// <summary>
        /// Runs synchronously and returns the first row whose Code equals code ignoring case, or
        /// null when none does.
        /// </summary>
        public static TestTable FindTestByCode(string code)
        {
            using (var db = new TestCentreContext())
            {
                return db.TestTable.FirstOrDefault(l => l.Code.Equals(code,StringComparison.OrdinalIgnoreCase));
                
            }
        }
        /// <summary>
        /// Always reports success, even when no rows exist; in that case the data is an empty list.
        /// limit caps the row count, newest first, and defaults to 1000.
        /// </summary>
        public static void LoadRecentTests(Action<OperationResult> onAction, int limit = 1000)
        {
            BackgroundRunner.Run(() =>
            {
                using (var db = new TestCentreContext())
                {
                    var t = db.TestTable.OrderByDescending(m => m.EntryDate).Take(limit).ToList();
                    return  new OperationResult(true, StringTable.GetString53(), t);
                }
            }, (OperationResult rs) => {
                onAction?.Invoke(rs);
            });
        }

        /// <summary>
        /// Unlike the other queries, this one does not sort, and on no match the failure result
        /// carries the empty list instead of null.
        /// </summary>
        public static void QueryByCodes(List<string> codes, Action<OperationResult> onAction)
        {
           
            BackgroundRunner.Run(() =>
            {
                using (var db = new TestCentreContext())
                {
                    var t = db.TestTable.Where(m=> codes.Contains(m.Code)).ToList();
                    if (t.Count == 0)
                    {
                        return  new OperationResult(false, "No result found.", t);
                    }
                    return  new OperationResult(true, StringTable.GetString53(), t);
                }
            }, (OperationResult rs) => {
                onAction?.Invoke(rs);
            });
        }

        public static void AddTest(TestTable testTable,Action<OperationResult> onAction)
        {
            AddTests(new List<TestTable> { testTable}, onAction);
        }

        /// <summary>
        /// Works as an upsert keyed by Code: unknown codes are inserted with fresh timestamps, and
        /// known codes are merged through UpdateWith. All changes are saved in one SaveChanges
        /// call.
        /// </summary>
        public static void AddTests(List<TestTable> testTables, Action<OperationResult> onAction)
        {
            BackgroundRunner.Run(() =>
            {
                using (var db = new TestCentreContext())
                {
                    foreach (var l in testTables)
                    {
                        var lc = db.TestTable.SingleOrDefault(m => m.Code.Equals(l.Code));
                        if (lc == null)
                        {
                            // EntryDate and UpdateDate get the same clock reading here, so a new
                            // row starts with both equal.
                            l.EntryDate = (int)TimeConverter.PhpNowTimestamp();
                            l.UpdateDate = l.EntryDate;
                            db.TestTable.Add(l);
                        }
                        else
                        {
                            lc.UpdateWith(l);
                        }

                    }
                    // The count in the message is the number of inputs, not the number of rows
                    // inserted or changed. An empty input reports 0 and still succeeds.
                    int l1 = testTables.Count;
                    db.SaveChanges();
                    string sl = l1 > 1 ? StringTable.GetString26() : StringTable.GetString11();
                    return  new OperationResult(true, $"{l1} Records {sl} sucessfuly saved", null);
                }
            }, (OperationResult rs) => {
                onAction?.Invoke(rs);
                if (rs.IsSuccess()) {
                    InvokeCallbacks();
                }
            });
        }

        public static OperationResult ImportTest(TestTable testTable, bool validateLicense)
        {
            return ImportTests(new List<TestTable>() { testTable }, validateLicense);
        }
        /// <summary>
        /// Synchronous import that counts only rows actually written. With validateLicense set,
        /// existing rows that are licensed are left untouched. Example: three inputs, one new, one
        /// existing unlicensed and one existing licensed, give c = 2 and a success result.
        /// </summary>
        public static OperationResult ImportTests(List<TestTable> testTables, bool validateLicense)
        {
            using (var db = new TestCentreContext())
            {
                var c = 0;
                foreach (var l in testTables)
                {
                    var lt = db.TestTable.SingleOrDefault(m => m.Code.Equals(l.Code));
                    if (lt == null)
                    {
                        l.EntryDate = (int)TimeConverter.PhpNowTimestamp();
                        l.UpdateDate = l.EntryDate;
                        db.TestTable.Add(l);
                        c++;
                    }
                    else if (!validateLicense || !lt.IsLicensed())
                    {
                        lt.UpdateWith(l);
                        c++;
                    }

                }
                // SaveChanges runs before the zero check, so a call where every input was skipped
                // still saves nothing and reports "Records are not updated".
                db.SaveChanges();
                if (c == 0)
                {
                    return new OperationResult(false, "Records are not updated", null);
                }
                string s = c > 1 ? StringTable.GetString26() : StringTable.GetString11();
                return new OperationResult(true, $"{c} Records {s} sucessfuly saved", null);
            }
        }
        /// <summary>
        /// Inserts only when no row already has this Code; otherwise it returns a failure result
        /// and adds nothing.
        /// </summary>
        public static OperationResult InsertTest(TestTable testTable)
        {
            using (var db = new TestCentreContext())
            {
                var lc = db.TestTable.SingleOrDefault(m => m.Code.Equals(testTable.Code));
                if (lc != null)
                {
                    return new OperationResult(false, "Test already exists.", null);
                }
                // The two timestamps come from separate clock reads, so EntryDate and UpdateDate
                // can differ by a tick.
                testTable.EntryDate = (int)TimeConverter.PhpNowTimestamp();
                testTable.UpdateDate = (int)TimeConverter.PhpNowTimestamp();
                db.TestTable.Add(testTable);
                db.SaveChanges();
                return  new OperationResult(true, $"Test added", null);
            }
        }

        /// <summary>
        /// Runs the same insert-if-absent steps as InsertTest, but on the background runner; change
        /// callbacks fire only when the row was added.
        /// </summary>
        public static void UpdateTest(TestTable testTable, Action<OperationResult> onAction)
        {
            BackgroundRunner.Run(() =>
            {
                using (var db = new TestCentreContext())
                {
                    var lc = db.TestTable.SingleOrDefault(m => m.Code.Equals(testTable.Code));
                    if (lc != null)
                    {
                        return  new OperationResult(false, "Test already exists.", null);
                    }
                    testTable.EntryDate = (int)TimeConverter.PhpNowTimestamp();
                    testTable.UpdateDate = (int)TimeConverter.PhpNowTimestamp();
                    db.TestTable.Add(testTable);
                    db.SaveChanges();
                    return  new OperationResult(true, "Test added", null);
                }
            }, (OperationResult rs) => {
                onAction?.Invoke(rs);
                if (rs.IsSuccess()) {
                    InvokeCallbacks();
                }
            });
        }

        /// <summary>
        /// Adds every input as a new row without looking for existing codes first. All timestamps
        /// are set before AddRange, and the batch is saved in one SaveChanges.
        /// </summary>
        public static void AddNewTests(List<TestTable> testTables, Action<OperationResult> onAction)
        {
            BackgroundRunner.Run(() =>
            {
                using (var db = new TestCentreContext())
                {
                    foreach (var l in testTables)
                    {
                        l.EntryDate = (int)TimeConverter.PhpNowTimestamp();
                        l.UpdateDate = (int)TimeConverter.PhpNowTimestamp();
                    }
                    db.TestTable.AddRange(testTables);
                    db.SaveChanges();
                    return  new OperationResult(true, "New Tests added", null);
                }
            }, (OperationResult rs) => {
                onAction?.Invoke(rs);
                if (rs.IsSuccess()) {
                    InvokeCallbacks();
                }
            });
        }

        public static bool TryUpdateTest(TestTable testTable)
        {
            return TryUpdateTests(new List<TestTable>() { testTable });
        }

        /// <summary>
        /// The work is all-or-nothing: at the first Code with no row it returns false before
        /// SaveChanges, so the UpdateWith merges already applied in this context are discarded with
        /// it.
        /// </summary>
        public static bool TryUpdateTests(List<TestTable> testTables)
        {
            using (var db = new TestCentreContext())
            {
                foreach (var l in testTables)
                {
                    var lc = db.TestTable.SingleOrDefault(m => m.Code.Equals(l.Code));
                    if (lc == null)
                    {
                        return false;
                    }
                    lc.UpdateWith(l);
                }
                db.SaveChanges();
                return true;
            }
        }

        /// <summary>
        /// Only delegates to UpdateTests with a one-element list, so starting a test means merging
        /// its fields into the stored row by Code.
        /// </summary>
        public static void StartTest(TestTable testTable, Action<OperationResult> onAction)
        {
            UpdateTests(new List<TestTable>() { testTable}, onAction);
        }
        
        /// <summary>
        /// Like TryUpdateTests, the first unknown Code ends the worker with "Test not saved yet."
        /// before SaveChanges, so no input in the batch is persisted.
        /// </summary>
        public static void UpdateTests(List<TestTable> testTables, Action<OperationResult> onAction)
        {
            BackgroundRunner.Run(() =>
            {
                using (var db = new TestCentreContext())
                {
                    foreach (var l in testTables)
                    {
                        var lc = db.TestTable.SingleOrDefault(m => m.Code.Equals(l.Code));
                        if (lc == null)
                        {
                            return  new OperationResult(false, "Test not saved yet.", null);
                        }
                        lc.UpdateWith(l);
                    }

                    db.SaveChanges();
                    return  new OperationResult(true, "Test Updated.", null);
                }
            }, (OperationResult rs) => {
                onAction?.Invoke(rs);
                if (rs.IsSuccess()) {
                    InvokeCallbacks();
                }
            });
        }

        /// <summary>
        /// Each input is attached by its key values and then marked deleted, so the objects must
        /// carry the keys of rows that exist; the whole batch is deleted in one SaveChanges.
        /// </summary>
        public static void RemoveTests(List<TestTable> testTables, Action<OperationResult> onAction)
        {
            BackgroundRunner.Run(() =>
            {
                using (var db = new TestCentreContext())
                {
                    foreach (var l in testTables)
                    {
                        db.TestTable.Attach(l);
                        db.TestTable.Remove(l);
                    }
                           db.SaveChanges();
                    return  new OperationResult(true, "Result deleted.", null);
                }
            }, (OperationResult rs) => {
                    onAction?.Invoke(rs);
                    if(rs.IsSuccess()){
                    TestTableRepository.InvokeCallbacks();
                    }
            });
        }

        /// <summary>
        /// Returns a single TestTable, not a list: the first row for this regno in Pending/Ongoing
        /// status, ordered by Status then oldest EntryDate, whose CanStart passes.
        /// </summary>
        public static OperationResult FindStartableTest(string testRegNo)
        {
            using (var db = new TestCentreContext())
            {
                var tl = db.TestTable.Where(m => m.Regno.Equals(testRegNo) && (m.Status.Equals(TestTable.PENDING_STATUS) || m.Status.Equals(TestTable.ONGOING_STATUS))).OrderBy(m => m.Status).ThenBy(m => m.EntryDate).ToList();
                var ptl = new List<TestTable>();
                // ptl keeps the query order, so the row returned is the earliest qualifying row in
                // that ordering.
                foreach (var l in tl)
                {
                    if (l.CanStart()){
                        ptl.Add(l);
                    }
                }
                tl.Sort((a,b)=> a.CompareTo(b));
                tl = ptl;
                if (tl.Count == 0)
                {
                    return  new OperationResult(false, "Test not found.", null);
                }
                return  new OperationResult(true, StringTable.GetString53(), tl[0]);
            }
        }

        /// <summary>
        /// Returns a list of candidate rows: same regno, Pending or Ongoing status, and
        /// PostedOnline equal to 0. Each must have a License equal to the token SubmissionStore
        /// computes from the server code and the row.
        /// </summary>
        public static OperationResult FindLicensedTest(string regno, bool contentNotNeeded = true)
        {
            using (var db = new TestCentreContext())
            {
                var l = db.TestTable.Where(m => m.Regno.Equals(regno) && (m.Status.Equals(TestTable.PENDING_STATUS) || m.Status.Equals(TestTable.ONGOING_STATUS)) && m.PostedOnline==0).OrderBy(m=>m.Status).ThenBy(m=>m.EntryDate).ToList();
                var validTables = new List<TestTable>();

                var sl = new ServerSettings(true);

                foreach (var tt in l)
                {
                    // With contentNotNeeded true (the default), rows must also pass CanStart;
                    // passing false skips CanStart and checks only the token.
                    if (!contentNotNeeded || tt.CanStart())
                    {
                        if (SubmissionStore.ComputeToken(sl.ServerCode,tt).Equals(tt.License))
                        {
                            validTables.Add(tt);
                        }
                    }
                }
                l.Sort((a, b) => a.CompareTo(b));
               l= validTables;
                if (l.Count == 0)
                {
                    return  new OperationResult(false, "Test not found.", null);
                }
                return  new OperationResult(true, StringTable.GetString53(), l);
            }
        }
        /// <summary>
        /// Keys of testLicenses are test codes and values are the licence strings to store. The key
        /// array is copied before the background work starts.
        /// </summary>
        public static void AssignLicenses(Dictionary<string, string> testLicenses , Action<OperationResult> onAction)
        {
            string[] reg = testLicenses.Keys.ToArray();
            BackgroundRunner.Run(()=> {
                using (var db = new TestCentreContext())
                {
                    var l = db.TestTable.Where(m => reg.Contains(m.Code)).ToList();
                    foreach (var t in l)
                    {
                        t.License = testLicenses[t.Code];
                    }
                    var c = l.Count;
                    var s = c > 1 ? StringTable.GetString26() : StringTable.GetString11();
                    // When no code matches, it returns failure before SaveChanges, so nothing is
                    // written and no callbacks run.
                    if (c == 0)
                    {
                        return  new OperationResult(false, $"Tests not found.", null);
                    }
                    db.SaveChanges();
                    return  new OperationResult(true, $"{c} Test{s} updated", null);
                }
            }, (OperationResult rs) => {
                onAction?.Invoke(rs);
                if (rs.IsSuccess())
                {
                    TestTableRepository.InvokeCallbacks();
                }
            });
        }
        /// <summary>
        /// Synchronous; returns up to limit submitted rows for the regno, newest first, and an
        /// empty list when none exist.
        /// </summary>
        public static List<TestTable> ListSubmittedTests(string regNo, int limit = 100)
        {
            using (var db = new TestCentreContext())
            {
                var l = db.TestTable.Where(m => m.Regno.Equals(regNo) && m.Status.Equals(TestTable.SUBMITTED_STATUS)).OrderByDescending(m => m.EntryDate).Take(limit).ToList();
                return l;
            }
        }

        /// <summary>
        /// Formats the StringTable.pdf() template with the server code, Regno, Code, subject count
        /// and Code again. It then hashes that string, appends the SHA-1 hex of Code, hashes the
        /// result once more and keeps the first 30 characters.
        /// </summary>
        public static string ComputeLicenseKey(TestTable testTable)
        {
            var l = new ServerSettings(true);
            var sl = testTable.SubjectList().Length;
            return CryptoHelper.Sha1Hex(CryptoHelper.Sha1Hex(string.Format(StringTable.pdf(), l.ServerCode, testTable.Regno, testTable.Code, sl, testTable.Code)) + CryptoHelper.Sha1Hex(testTable.Code)).Substring(0, 30);
        }

        /// <summary>
        /// An unlicensed row is rejected without hashing; otherwise the stored License must equal
        /// the key ComputeLicenseKey recomputes from the current settings and fields.
        /// </summary>
        public static bool IsLicenseValid(TestTable testTable)
        {
            if (!testTable.IsLicensed())
            {
                return false;
            }
            return ComputeLicenseKey(testTable).Equals(testTable.License);
        }
        /// <summary>
        /// Runs the SQL text returned by StringTable.pdg() on the caller's context with no
        /// parameters; the caller owns and disposes db.
        /// </summary>
        public static void ExecuteMaintenanceCommand(TestCentreContext db)
        {
            db.Database.ExecuteSqlCommand(StringTable.pdg(), Array.Empty<object>());
        }
    }
}
