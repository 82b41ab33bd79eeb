/*
 * Reads and writes lecture rows through TestCentreContext, and keeps a static table of change
 * listeners. Most queries and writes come in two forms: a plain method that opens its own context
 * and returns directly, and a callback form that hands the work to BackgroundRunner.Run and passes
 * the resulting OperationResult to the caller's delegate. After a successful write, the completion
 * delegates of the callback forms invoke NotifySubscribers, so each registered Action runs once
 * after the caller's own callback. The key helpers hash lecture fields into codes and license
 * keys, and ResetTables creates and seeds the lecture table with raw SQL.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Alerts;
using Support;
using TestCentre;

namespace App.Services
{
    class LectureRepository
    {
        /// <summary>
        /// Listeners are keyed by string, so one key holds at most one callback, and registering a
        /// key again replaces its earlier callback.
        /// </summary>
        private static Dictionary<string, Action> subscribers = new Dictionary<string, Action>();
        /// <summary>
        /// This overload takes a plain Action, so it registers a listener; the overload below that
        /// takes Action&lt;OperationResult&gt; runs a query instead.
        /// </summary>
        public static void ProcessRegno(string key, Action callback)
        {
            subscribers[key] = callback;
        }

        public static void Unsubscribe(string key)
        {
            // The ContainsKey check means an unknown key is ignored rather than reported.
            if (subscribers.ContainsKey(key))
                subscribers.Remove(key);
        }

        public static void ClearSubscriptions()
        {
            subscribers.Clear();
        }

        /// <summary>
        /// Iterates the live dictionary, so a callback that subscribes or unsubscribes during this
        /// loop makes the enumerator throw InvalidOperationException.
        /// </summary>
        public static void NotifySubscribers()
        {
            foreach (var callback in subscribers.Values)
                callback?.Invoke();
        }

        /// <summary>
        /// Synchronous and newest first by EntryDate; a null regno throws because Equals is called
        /// on it, and no match gives an empty list.
        /// </summary>
        public static List<LectureTable> FindLecturesByRegno(string regno)
        {
            using (TestCentreContext db = new TestCentreContext())
            {
                return db.LectureTable.Where((item) => regno.Equals(item.Regno)).OrderByDescending((item) => item.EntryDate).ToList();
            }
        }

        /// <summary>
        /// Wraps the single regno in a list so it shares the multi-regno query and its empty-result
        /// handling.
        /// </summary>
        public static void ProcessRegno(string regno, Action<OperationResult> callback)
        {
            ProcessCandidates(new List<string>() { regno }, callback);
        }
        public static void ProcessCandidates(List<string> regnos, Action<OperationResult> callback)
        {
            BackgroundRunner.Run(() =>
            {
                using (var db = new TestCentreContext())
                {
                    // Matches any row whose Regno is in the list, so ["a","b"] returns the rows of
                    // both candidates mixed together, newest EntryDate first.
                    var lectures = db.LectureTable.Where((item) => regnos.Contains(item.Regno)).OrderByDescending((item) => item.EntryDate).ToList();

                    // An empty match is reported as a failure with NoMatchingRecord and a null
                    // payload, not as success with an empty list.
                    if (lectures.Count == 0)
                        return new OperationResult(false, ServerResponse.NoMatchingRecord, null);

                    return new OperationResult(true, ServerResponse.RetrievingDataSucceeded, lectures);
                }
            }, callback);
        }

        /// <summary>
        /// Reduces the candidate objects to their Regno values and delegates, so duplicate regnos
        /// in the input simply repeat within the Contains list.
        /// </summary>
        public static void ProcessCandidates(List<CandidateTable> candidates, Action<OperationResult> callback)
        {
            List<string> regnos = new List<string>();

            foreach (var candidate in candidates)
            {
                regnos.Add(candidate.Regno);
            }

            ProcessCandidates(regnos, callback);

        }

        public static void ProcessEntryDateRange(int minEntryDate, int maxEntryDate, Action<OperationResult> callback)
        {
            BackgroundRunner.Run(() =>
            {
                using (var db = new TestCentreContext())
                {
                    // Both bounds are inclusive: min 100 and max 200 returns rows stamped 100, 150
                    // and 200, and a min greater than max returns nothing and yields
                    // NoMatchingRecord.
                    var lectures = db.LectureTable.Where((item) => minEntryDate <= item.EntryDate && item.EntryDate <= maxEntryDate).OrderByDescending((item) => item.EntryDate).ToList();

                    if (lectures.Count == 0)
                        return new OperationResult(false, ServerResponse.NoMatchingRecord, null);

                    return new OperationResult(true, ServerResponse.RetrievingDataSucceeded, lectures);
                }
            }, callback);
        }

        public static void ProcessFilteredRegnos(List<string> regnos, string contentCode, string license, int minEntryDate, int maxEntryDate, Action<OperationResult> callback)
        {
            BackgroundRunner.Run(() =>
            {
                using (var db = new TestCentreContext())
                {
                    // An empty regno list switches the regno filter off, so every regno passes.
                    bool noRegnos = regnos.Count == 0;
                    // A minEntryDate of 0 drops the upper bound, while the lower bound still
                    // applies: min 0 with max 500 keeps every row with EntryDate at least 0,
                    // ignoring 500.
                    bool noEntryDate = minEntryDate == 0;
                    string suffix = StringTable.GetString11();

                    var lectures = db.LectureTable.Where(
                        (item) => (noRegnos || regnos.Contains(item.Regno)) &&
                                (minEntryDate <= item.EntryDate && (noEntryDate || item.EntryDate <= maxEntryDate)) &&
                                (string.IsNullOrEmpty(contentCode) || (item.ContentCode.Equals(contentCode))) &&
                                (string.IsNullOrEmpty(license) || license.Equals(!string.IsNullOrEmpty(item.License) + suffix))
                        ).OrderByDescending((item) => item.EntryDate).Take(100000).ToList();

                    if (lectures.Count == 0)
                        return new OperationResult(false, ServerResponse.NoMatchingRecord, null);

                    return new OperationResult(true, ServerResponse.RetrievingDataSucceeded, lectures);
                }
            }, callback);
        }

        /// <summary>
        /// Any exception during the query is swallowed, so callers get an empty list both when the
        /// table is empty and when the read fails.
        /// </summary>
        public static List<LectureTable> GetAllLectures()
        {
            List<LectureTable> lectures = new List<LectureTable>();

            try
            {
                using (TestCentreContext db = new TestCentreContext())
                {
                    lectures = db.LectureTable.OrderByDescending((item) => item.EntryDate).ToList();
                }
            }
            catch
            {
            }

            return lectures;
        }

        public static LectureTable FindLectureByCode(string code)
        {
            using (TestCentreContext db = new TestCentreContext())
            {
                // The match ignores case, unlike the Code lookups in the write methods, and it
                // returns null when no row matches.
                return db.LectureTable.FirstOrDefault((item) => item.Code.Equals(code, StringComparison.OrdinalIgnoreCase));
            }
        }
        /// <summary>
        /// Always reports success, even with zero rows; count limits how many of the newest rows
        /// are returned and defaults to 10000.
        /// </summary>
        public static void ProcessRecentLectures(Action<OperationResult> callback, int count = 10000)
        {
            BackgroundRunner.Run(() =>
            {
                using (TestCentreContext db = new TestCentreContext())
                {
                    var lectures = db.LectureTable.OrderByDescending((item) => item.EntryDate).Take(count).ToList();
                    return new OperationResult(true, StringTable.GetString53(), lectures);
                }
            }, (result) => callback?.Invoke(result));
        }

        /// <summary>
        /// Only reads rows whose Code is in codes; on no match it still passes the empty list along
        /// with NoMatchingCode.
        /// </summary>
        public static void AddLecturesWithCallback(List<string> codes, Action<OperationResult> callback)
        {
            BackgroundRunner.Run(() =>
            {
                using (TestCentreContext db = new TestCentreContext())
                {
                    var lectures = db.LectureTable.Where((item) => codes.Contains(item.Code)).ToList();

                    if (lectures.Count == 0)
                        return new OperationResult(false, ServerResponse.NoMatchingCode, lectures);

                    return new OperationResult(true, StringTable.GetString53(), lectures);
                }
            }, (result) => callback?.Invoke(result));
        }

        /// <summary>
        /// Wraps one lecture so it goes through the batch upsert and its notify step.
        /// </summary>
        public static void ProcessLecture(LectureTable lecture, Action<OperationResult> callback)
        {
            ProcessCandidates(new List<LectureTable>() { lecture }, callback);
        }
        /// <summary>
        /// Upserts by Code: unknown codes are inserted with fresh EntryDate and UpdateDate stamps,
        /// and known codes are merged into the tracked row by UpdateWith, all saved in one
        /// SaveChanges.
        /// </summary>
        public static void ProcessCandidates(List<LectureTable> lectures, Action<OperationResult> callback)
        {
            BackgroundRunner.Run(() =>
            {
                using (TestCentreContext db = new TestCentreContext())
                {
                    foreach (var lecture in lectures)
                    {
                        // SingleOrDefault throws if more than one row shares the code, and that
                        // exception ends the work before anything is saved.
                        var existing = db.LectureTable.SingleOrDefault((item) => item.Code.Equals(lecture.Code));

                        if (existing == null)
                        {
                            lecture.EntryDate = (int)TimeConverter.PhpNowTimestamp();
                            lecture.UpdateDate = lecture.EntryDate;
                            db.LectureTable.Add(lecture);
                        }
                        else
                        {
                            existing.UpdateWith(lecture);
                        }
                    }

                    // The reported count is the input size, not the number of inserts or updates,
                    // so two inputs that both update one row still report 2.
                    int count = lectures.Count;
                    db.SaveChanges();

                    // Picks the count word: 1 item uses GetString11, and 2 or more use
                    // GetString26.
                    string word = count > 1 ? StringTable.GetString26() : StringTable.GetString11();
                    return new OperationResult(true, string.Format(ServerResponse.TotalItemSaved, count, word), null);
                }
            }, (result) =>
            {
                callback?.Invoke(result);
                if (result.IsSuccess())
                    LectureRepository.NotifySubscribers();
            });
        }

        /// <summary>
        /// Synchronous; no listeners are notified by either import method.
        /// </summary>
        public static OperationResult ImportLecture(LectureTable lecture, bool keepLicensed)
        {
            return ImportLectures(new List<LectureTable>() { lecture }, keepLicensed);
        }
        public static OperationResult ImportLectures(List<LectureTable> lectures, bool keepLicensed)
        {
            using (TestCentreContext db = new TestCentreContext())
            {
                int count = 0;

                foreach (var lecture in lectures)
                {
                    var existing = db.LectureTable.SingleOrDefault((item) => item.Code.Equals(lecture.Code));

                    if (existing == null)
                    {
                        lecture.EntryDate = (int)TimeConverter.PhpNowTimestamp();
                        lecture.UpdateDate = lecture.EntryDate;
                        db.LectureTable.Add(lecture);
                        count++;
                    }
                    else if (keepLicensed is false || !existing.IsLicensed())
                    {
                        existing.UpdateWith(lecture);
                        count++;
                    }
                }

                db.SaveChanges();

                // SaveChanges has already run, so an import in which every row was skipped still
                // opens a save but reports NoRecordUpdated. Example: 3 inputs, 1 new and 2
                // existing licensed rows with keepLicensed true gives count 1 and the singular
                // word.
                if (count == 0)
                    return new OperationResult(false, ServerResponse.NoRecordUpdated, null);

                string word = count > 1 ? StringTable.GetString26() : StringTable.GetString11();
                return new OperationResult(true, string.Format(ServerResponse.TotalItemUpdated, count, word), null);
            }
        }

        /// <summary>
        /// Overwrites lecture.Code with the hash from CreateLectureCode before any check, so a
        /// caller-supplied Code is discarded.
        /// </summary>
        public static OperationResult AddLecture(LectureTable lecture)
        {
            lecture.Code = CreateLectureCode(lecture);

            using (TestCentreContext db = new TestCentreContext())
            {
                var existing = db.LectureTable.SingleOrDefault((item) => item.Code.Equals(lecture.Code));

                // A row already holding the derived code ends the call with CodeNotUnique and
                // nothing is written.
                if (existing != null)
                {
                    return new OperationResult(false, ServerResponse.CodeNotUnique, null);
                }

                lecture.EntryDate = (int)TimeConverter.PhpNowTimestamp();
                lecture.UpdateDate = (int)TimeConverter.PhpNowTimestamp();
                db.LectureTable.Add(lecture);
                db.SaveChanges();
                return new OperationResult(true, ServerResponse.SubmitSuccess, null);
            }
        }

        /// <summary>
        /// Runs AddLecture through BackgroundRunner and notifies listeners only on success.
        /// </summary>
        public static void AddLectureWithCallback(LectureTable lecture, Action<OperationResult> callback)
        {
            BackgroundRunner.Run(() =>
            {
                return AddLecture(lecture);
            }, (result) =>
            {
                callback?.Invoke(result);

                if (result.IsSuccess())
                    LectureRepository.NotifySubscribers();
            });
        }

        /// <summary>
        /// Each lecture gets a derived Code and new timestamps; rows whose code already exists are
        /// skipped without notice, and the batch always reports ArrangeTestSuccess.
        /// </summary>
        public static OperationResult AddLectures(List<LectureTable> lectures)
        {
            using (TestCentreContext db = new TestCentreContext())
            {
                foreach (var lecture in lectures)
                {
                    lecture.Code = CreateLectureCode(lecture);
                    lecture.EntryDate = (int)TimeConverter.PhpNowTimestamp();
                    lecture.UpdateDate = (int)TimeConverter.PhpNowTimestamp();

                    // This lookup checks the database only, not lectures added earlier in this
                    // loop, so two inputs that hash to the same code are both added, and
                    // SaveChanges then fails on the primary key.
                    var existing = db.LectureTable.SingleOrDefault((item) => item.Code.Equals(lecture.Code));

                    if (existing == null)
                        db.LectureTable.Add(lecture);
                }

                db.SaveChanges();
                return new OperationResult(true, ServerResponse.ArrangeTestSuccess, null);
            }
        }

        public static void AddLecturesWithCallback(List<LectureTable> lectures, Action<OperationResult> callback)
        {
            BackgroundRunner.Run(() =>
            {
                return AddLectures(lectures);
            }, (result) =>
            {
                callback?.Invoke(result);

                if (result.IsSuccess())
                    LectureRepository.NotifySubscribers();
            });
        }

        /// <summary>
        /// Returns false when the code is unknown, and true after the update is saved.
        /// </summary>
        public static bool UpdateExistingLecture(LectureTable lecture)
        {
            return UpdateExistingLectures(new List<LectureTable>() { lecture });
        }
        public static bool UpdateExistingLectures(List<LectureTable> lectures)
        {
            using (TestCentreContext db = new TestCentreContext())
            {
                foreach (var lecture in lectures)
                {
                    var existing = db.LectureTable.SingleOrDefault((item) => item.Code.Equals(lecture.Code));

                    // Returning here skips SaveChanges, so one unknown code discards the
                    // UpdateWith changes already made to earlier rows in the batch.
                    if (existing == null)
                        return false;

                    existing.UpdateWith(lecture);
                }

                db.SaveChanges();
                return true;
            }
        }

        /// <summary>
        /// Passes a one-item list to RemoveLectures, which merges through UpdateWith rather than
        /// deleting.
        /// </summary>
        public static void RemoveLecture(LectureTable lecture, Action<OperationResult> callback)
        {
            RemoveLectures(new List<LectureTable>() { lecture }, callback);
        }
        public static void RemoveLectures(List<LectureTable> lectures, Action<OperationResult> callback)
        {
            BackgroundRunner.Run(() =>
            {
                using (TestCentreContext db = new TestCentreContext())
                {
                    // Every lecture must already exist by Code; the first missing one returns
                    // UnknownLecture before SaveChanges, so no row in the batch is changed.
                    foreach (var lecture in lectures)
                    {
                        var existing = db.LectureTable.SingleOrDefault((item) => item.Code.Equals(lecture.Code));

                        if (existing == null)
                            return new OperationResult(false, ServerResponse.UnknownLecture, null);

                        existing.UpdateWith(lecture);
                    }

                    db.SaveChanges();
                    return new OperationResult(true, ServerResponse.DataUpdatedSuccess, null);
                }
            }, (result) =>
            {
                callback?.Invoke(result);
                if (result.IsSuccess())
                    LectureRepository.NotifySubscribers();
            });

        }

        /// <summary>
        /// Runs RemoveLectureBatch through BackgroundRunner, which deletes rows for real, and
        /// notifies listeners after the callback on success.
        /// </summary>
        public static void DeleteLectures(List<LectureTable> lectures, Action<OperationResult> callback)
        {
            BackgroundRunner.Run(() =>
            {
                return RemoveLectureBatch(lectures);
            }, (result) =>
            {
                callback?.Invoke(result);
                if (result.IsSuccess())
                    LectureRepository.NotifySubscribers();
            });

        }

        public static OperationResult RemoveLectureBatch(List<LectureTable> lectures)
        {
            using (TestCentreContext db = new TestCentreContext())
            {
                foreach (var lecture in lectures)
                {
                    // Attach lets this fresh context track an entity loaded elsewhere, which
                    // Remove needs before the row can be deleted by its key on SaveChanges.
                    db.LectureTable.Attach(lecture);
                    db.LectureTable.Remove(lecture);
                }

                db.SaveChanges();
                return new OperationResult(true, ServerResponse.TestDeleted, null);
            }
        }

        /// <summary>
        /// licenses decides which rows are touched, because only its keys are used to query;
        /// softLicenses must hold every matched code too, or its indexer throws
        /// KeyNotFoundException and nothing is saved.
        /// </summary>
        public static void SyncLicenses(Dictionary<string, string> licenses, Dictionary<string, string> softLicenses, Action<OperationResult> callback)
        {
            // The key array is copied before BackgroundRunner runs, so later changes to the
            // licenses dictionary do not alter the set of codes queried.
            var codes = licenses.Keys.ToArray();

            BackgroundRunner.Run(() =>
            {
                using (TestCentreContext db = new TestCentreContext())
                {
                    var lectures = db.LectureTable.Where((item) => codes.Contains(item.Code)).ToList();

                    foreach (var lecture in lectures)
                    {
                        lecture.License = licenses[lecture.Code];
                        lecture.SoftLicense = softLicenses[lecture.Code];
                    }

                    int count = lectures.Count;
                    var word = count > 1 ? StringTable.GetString26() : StringTable.GetString11();

                    // No matching row returns NoLectureFound and skips SaveChanges; otherwise
                    // every matched row gets both fields set and saved together.
                    if (count == 0)
                        return new OperationResult(false, ServerResponse.NoLectureFound, null);

                    db.SaveChanges();
                    return new OperationResult(true, string.Format(ServerResponse.PermitSuccess, count, word), null);
                }
            }, (result) =>
            {
                callback?.Invoke(result);
                if (result.IsSuccess())
                    LectureRepository.NotifySubscribers();
            });
        }

        /// <summary>
        /// The code depends only on ContentCode, Regno and the lower-cased Subject. For example,
        /// "C1", "R9" and "Math" hash the string "C1R9math" as Sha1Hex(Sha1Hex(s) + s) and keep its
        /// first 20 characters, so changing Subject case alone gives the same code.
        /// </summary>
        public static string CreateLectureCode(LectureTable lecture)
        {
            new ServerSettings(true);
            var subject = lecture.Subject.ToLower();
            var code = lecture.ContentCode + lecture.Regno + subject;
            code = CryptoHelper.Sha1Hex(CryptoHelper.Sha1Hex(code) + code);
            // Substring needs at least 20 characters, which Sha1Hex must supply.
            code = code.Substring(0, 20);
            return code;
        }

        /// <summary>
        /// Mixes the configured ServerCode with Regno, Code and lower-cased Subject, so the same
        /// lecture gets a different key under another ServerCode; only the first 30 characters are
        /// kept.
        /// </summary>
        public static string CreateLicenseKey(LectureTable lecture)
        {
            var serverCode = new ServerSettings(true).ServerCode;
            var subject = lecture.Subject.ToLower();
            var key = CryptoHelper.Sha1Hex(CryptoHelper.Sha1Hex(serverCode + lecture.Regno + lecture.Code + subject) + CryptoHelper.Sha1Hex(lecture.Code));
            key = key.Substring(0, 30);
            return key;
        }

        /// <summary>
        /// Same shape as CreateLicenseKey without ServerCode, so the soft key depends only on the
        /// lecture's own fields.
        /// </summary>
        public static string CreateSoftLicenseKey(LectureTable lecture)
        {
            new ServerSettings(true);
            var subject = lecture.Subject.ToLower();
            var key = CryptoHelper.Sha1Hex(CryptoHelper.Sha1Hex(lecture.Regno + lecture.Code + subject) + CryptoHelper.Sha1Hex(lecture.Code));
            key = key.Substring(0, 30);
            return key;
        }

        /// <summary>
        /// Recomputes the key from the current fields, so editing Regno, Code or Subject, or
        /// changing ServerCode, makes a stored license fail this check.
        /// </summary>
        public static bool IsLicenseValid(LectureTable lecture)
        {
            if (!lecture.IsLicensed())
                return false;

            return CreateLicenseKey(lecture).Equals(lecture.License);
        }

        /// <summary>
        /// Returns false before hashing when IsSoftLicensed() is false, otherwise compares the
        /// recomputed soft key with the stored one.
        /// </summary>
        public static bool IsSoftLicenseValid(LectureTable lecture)
        {
            if (!lecture.IsSoftLicensed())
                return false;

            return CreateSoftLicenseKey(lecture).Equals(lecture.SoftLicense);
        }

        /// <summary>
        /// Uses MySQL syntax with backtick identifiers and InnoDB, and it does not drop an existing
        /// table, so it fails if the table is already there. Code is the primary key, and EntryDate
        /// with UpdateDate form a BTREE index.
        /// </summary>
        public static void ResetTables(TestCentreContext context)
        {
            context.Database.ExecuteSqlCommand(@"
CREATE TABLE `" + AppSettings.LectureTable + @"` (
    `" + AppSettings.LectureTable_Code + @"` char(30) NOT NULL, 
    `" + AppSettings.LectureTable_Regno + @"` char(30) NOT NULL,
    `" + AppSettings.LectureTable_Name + @"` varchar(200) NOT NULL,
    `" + AppSettings.LectureTable_License + @"` char(32) NOT NULL,
    `" + AppSettings.LectureTable_SoftLicense + @"` char(32) NOT NULL,
    `" + AppSettings.LectureTable_Subject + @"` char(30) NOT NULL,
    `" + AppSettings.LectureTable_ExamOptions + @"` varchar(255) NOT NULL,
    `" + AppSettings.LectureTable_ExamOpenOption + @"` tinyint(1) NOT NULL DEFAULT 0,
    `" + AppSettings.LectureTable_ExamFullscreenOption + @"` tinyint(1) NOT NULL DEFAULT 0,
    `" + AppSettings.LectureTable_ExamMaximumTimeLimit + @"` int(3) NOT NULL DEFAULT 0,
    `" + AppSettings.LectureTable_ContentCode + @"` char(30) NOT NULL DEFAULT '',
    `" + AppSettings.LectureTable_ContentUrl + @"` char(30) NOT NULL DEFAULT '',
    `" + AppSettings.LectureTable_Statistic + @"` int(5) NOT NULL,
    `" + AppSettings.LectureTable_EntryDate + @"` int(11) NOT NULL,
    `" + AppSettings.LectureTable_UpdateDate + @"` int(11) NOT NULL,
    PRIMARY KEY (`" + AppSettings.LectureTable_Code + @"`),
     KEY `" + AppSettings.LectureTable_EntryUpdateIndex + @"` (`" + AppSettings.LectureTable_EntryDate + "`,`" + AppSettings.LectureTable_UpdateDate + @"`) USING BTREE
    ) ENGINE = InnoDB;", new object[] { });

            // Seeds fixed rows in the same column order as the CREATE statement. Before running,
            // every occurrence of the marker "baaaa" in the SQL is replaced with a JSON object, so
            // each seed row stores that JSON in its ExamOptions column.
            context.Database.ExecuteSqlCommand(@"
INSERT INTO `" + AppSettings.LectureTable + "` " + "(`" + AppSettings.LectureTable_Code + "`, `" + AppSettings.LectureTable_Regno + "`, `" + AppSettings.LectureTable_Name + "`, `" + AppSettings.LectureTable_License + "`, `" +
AppSettings.LectureTable_SoftLicense + "`, `" + AppSettings.LectureTable_Subject + "`, `" + AppSettings.LectureTable_ExamOptions + "`, `" +
AppSettings.LectureTable_ExamOpenOption + "`, `" + AppSettings.LectureTable_ExamFullscreenOption + "`, `" +
AppSettings.LectureTable_ExamMaximumTimeLimit + "`, `" + AppSettings.LectureTable_ContentCode + "`, `" + AppSettings.LectureTable_ContentUrl + "`, `" +
AppSettings.LectureTable_Statistic + "`, `" + AppSettings.LectureTable_EntryDate + "`, `" + AppSettings.LectureTable_UpdateDate + @"`) VALUES
('騎跡-無伴星性倒隕毗-十萬八千里', '10f86967', '15ui 關節 rom', 0x34396462376339396538656232663734383932306561666134386338633466, 0x32396430636437376137636466653737343136623539363163663836383039, '測試', 'baaaa', 0, 0, -5, 'ihuiuhiuh', '', 0, 1671326712, 1683116218), 
('1', '10f86967', '15ui 關節 rom', 0x37666336316230623536633361333364316564393338336166383861333333, 0x62656366636233636533393536633062636561396631316336663063303638, '測試', 'baaaa', 0, 0, -5, 'ghuih789', '', 0, 1671330908, 1683116215), 
('9d0b2168ff2e75598b30e33fe98cab34', 'paper002', '柔軟度', 0xe98283e586a437646636396666623930393633613939363365363437643963386133, 0xe998bfe586a438313031343962346664346362336239376236386537666262643565, '物理治療/康復治療', 'baaaa', 1, 0, -1, 'Xy2i75erO4', '', 16, 1666507728, 1683102719), 
('18768e82b38cea5ce3ca7d0baaf14b49', 'paper003', '體位變換', 0xe98283e586a463633834303039633533333733663939386661643764663132, 0xe998bfe586a436613438353036363739666237313835353139303862643163, '物理治療/康復治療', 'baaaa', 1, 0, -1, 'ihuiuhiuh', '', 100, 1666435331, 1683102716), 
('3dbce576eef6144a4c61b4ecf60d4c66', '10f86967', '15ui 關節 rom', 0x383135633263393135333936643863623366303639623966626461663962353331313730633362383638326663396563343134333031363965653161653964, 0xe998bfe586a466653933333863313563383730623963353166393836386430363662363538, '物理治療/康復治療', 'baaaa', 1, 0, -1, 'ihuiuhiuh', '', 20, 1666506113, 1683102714);
".Replace("baaaa", "{\"MvPDvgFSqiszuSwA\": true,\"cISsvNuMgPhxdrux\": true }"), new object[] { });
        }
    }
}
