/*
 * Reads and writes lecture activity rows through a TestCentreContext that each method opens and
 * disposes itself, so calls share no state. The synchronous queries filter LectureActivityTable by
 * registration number, lecture code or material codes. The Async variants run the same work
 * through Alerts.BackgroundRunner.RunInBackground and hand the result to a callback. The save,
 * upsert and get-or-create methods first look for an existing row, matched by material and lecture
 * code or by Id, then add or update it and call SaveChanges once per batch. GetScoreSummariesAsync
 * and BuildSummary fold activity rows, and for BuildSummary also LectureTestTable rows, into
 * ResultStatistics totals.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Alerts;
using Charting;

namespace App.Services
{
    class LectureActivityRepository
    {

        public static List<TestCentre.LectureActivityTable> GetByRegno(string regno)
        {
            using (var db_ = new TestCentreContext())
            {
                // ToList runs the query while the context is still open, so the caller gets loaded
                // rows rather than a query tied to a disposed context. Regno is compared ignoring
                // case.
                return db_.LectureActivityTable.Where(c => c.Regno.Equals(regno, StringComparison.OrdinalIgnoreCase)).ToList();
            }
        }

        public static List<TestCentre.LectureActivityTable> GetByRegnoAndMaterialCodes(string regno, List<string> materialCodes)
        {
            using (var db_ = new TestCentreContext())
            {
                // A row must match the registration number, ignoring case, and have a MaterialCode
                // in materialCodes, so an empty list yields no rows.
                return db_.LectureActivityTable.Where(c => c.Regno.Equals(regno, StringComparison.OrdinalIgnoreCase) && materialCodes.Contains(c.MaterialCode)).ToList();
            }
        }

        public static List<TestCentre.LectureActivityTable> GetByLectureCode(string lecture_code)
        {
            using (var db_ = new TestCentreContext())
            {
                return db_.LectureActivityTable.Where(c => c.LectureCode.Equals(lecture_code, StringComparison.OrdinalIgnoreCase)).ToList();
            }
        }

        public static List<TestCentre.LectureActivityTable> GetAll()
        {
            using (var db_ = new TestCentreContext())
            {
                // Loads the whole table into memory.
                return db_.LectureActivityTable.ToList();
            }
        }

        public static void GetByRegnoAndMaterialCodesAsync(string regno, List<string> material_codes, Action<List<TestCentre.LectureActivityTable>> action)
        {
            // Runs GetByRegnoAndMaterialCodes in the background and passes the resulting list to
            // action.
            Alerts.BackgroundRunner.RunInBackground(() => GetByRegnoAndMaterialCodes(regno, material_codes), action);
        }

        public static void GetByMaterialCodeAsync(string lecture_code, Action<List<TestCentre.LectureActivityTable>> action)
        {
            // This overload filters by lecture code through GetByLectureCode, not by material
            // code.
            Alerts.BackgroundRunner.RunInBackground(() => GetByLectureCode(lecture_code), action);
        }

        public static void GetByMaterialCodeAsync(string material_code, Action<TestCentre.LectureActivityTable> action)
        {
            Alerts.BackgroundRunner.RunInBackground(() =>
            {
                using (var db_ = new TestCentreContext())
                {
                    // SingleOrDefault gives null when no row has this material code and throws
                    // when more than one does. The comparison here does not ignore case.
                    return db_.LectureActivityTable.SingleOrDefault(c => c.MaterialCode.Equals(material_code));
                }
            }, action);
        }

        public static void GetByMaterialCodesAsync(List<string> material_codes, Action<List<TestCentre.LectureActivityTable>> action)
        {
            Alerts.BackgroundRunner.RunInBackground(() =>
            {
                using (var db_ = new TestCentreContext())
                {
                    // Selects rows whose MaterialCode is in material_codes, with no filter on
                    // lecture or regno.
                    return db_.LectureActivityTable.Where(c => material_codes.Contains(c.MaterialCode)).ToList();
                }
            }, action);
        }

        public static void GetAllAsync(Action<List<TestCentre.LectureActivityTable>> action)
        {
            Alerts.BackgroundRunner.RunInBackground(() => GetAll(), action);
        }

        public static void SaveActivityAsync(TestCentre.LectureActivityTable material, Action action)
        {
            // Wraps the single row in a list and passes it to the batch overload of
            // GetByMaterialCodesAsync, which inserts or updates it.
            GetByMaterialCodesAsync(new List<TestCentre.LectureActivityTable>() { material }, action);
        }

        public static void GetByMaterialCodesAsync(List<TestCentre.LectureActivityTable> materials, Action action)
        {
            // Upserts each row keyed on the pair MaterialCode and LectureCode. An unmatched row is
            // added as is, and a matched one is copied into the tracked entity with UpdateWith.
            // All changes are saved together after the loop, and then action runs.
            Alerts.BackgroundRunner.RunInBackground(() =>
            {
                using (var db_ = new TestCentreContext())
                {
                    foreach (var material in materials)
                    {
                        // SingleOrDefault throws if two stored rows share this MaterialCode and
                        // LectureCode pair.
                        var m = db_.LectureActivityTable.SingleOrDefault(c => c.MaterialCode.Equals(material.MaterialCode) && c.LectureCode.Equals(material.LectureCode));
                        if (m == null)
                        {
                            db_.LectureActivityTable.Add(material);
                        }
                        else
                        {
                            m.UpdateWith(material);
                        }
                    }
                    db_.SaveChanges();
                }
            }, action);
        }

        public static void SaveActivities(List<TestCentre.LectureActivityTable> materials)
        {
            // Inserts only the rows whose MaterialCode and LectureCode pair is not stored yet.
            // Existing rows are left unchanged, unlike the batch GetByMaterialCodesAsync, which
            // updates them.
            using (var database = new TestCentreContext())
            {
                foreach (var material in materials)
                {
                    var m = database.LectureActivityTable.SingleOrDefault(c => c.MaterialCode.Equals(material.MaterialCode) && c.LectureCode.Equals(material.LectureCode));
                    if (m == null)
                    {
                        database.LectureActivityTable.Add(material);
                    }
                }
                database.SaveChanges();
            }
        }

        public static void SaveActivitiesInBackground(List<TestCentre.LectureActivityTable> materials, Action action)
        {
            Alerts.BackgroundRunner.RunInBackground(() => SaveActivities(materials), action);
        }

        public static void GetOrCreateActivityAsync(string lecture_code, string regno, string content_code, LectureMaterial item, Action<TestCentre.LectureActivityTable> action)
        {

            // Returns the first stored row for this lecture code and item ID, or creates, saves
            // and returns a new one. The lookup ignores regno, so a row created under another
            // regno is returned as it is. Regno and content_code only fill in a new row.
            Alerts.BackgroundRunner.RunInBackground(() =>
            {
                using (var database = new TestCentreContext())
                {
                    var id = item.ID();
                    var items = database.LectureActivityTable.Where(c => c.LectureCode.Equals(lecture_code) && c.MaterialCode.Equals(id)).ToList();

                    if (items.Count() > 0)
                    {
                        return items[0];
                    }
                    // A new row starts with ViewCount 0, and its entry and update dates both come
                    // from TimeConverter.PhpNowTimestamp.
                    var m = new TestCentre.LectureActivityTable()
                    {
                        Subject = item.Topic().Name,
                        MaterialCode = id,
                        LectureCode = lecture_code,
                        Regno = regno,
                        ContentCode = content_code,
                        MaterialType = item.MaterialName(),
                        ViewCount = 0,
                        UpdateDate = TimeConverter.PhpNowTimestamp(),
                        EntryDate = TimeConverter.PhpNowTimestamp()
                    };
                    database.LectureActivityTable.Add(m);
                    // Saving inside the background work means the row handed to action is already
                    // stored.
                    database.SaveChanges();

                    return m;
                }
            }, action);
        }

        public static void GetOrCreateActivitiesAsync(string lecture_code, string regno, string content_code, List<LectureMaterial> items, Action<Dictionary<LectureMaterial, TestCentre.LectureActivityTable>> action)
        {
            // Works like GetOrCreateActivityAsync for a list of items. Each item maps to its first
            // stored row or to a newly added one, and a single SaveChanges at the end writes all
            // new rows. For example, three items of which one already exists give one looked-up
            // row and two inserts in one save.
            Alerts.BackgroundRunner.RunInBackground(() =>
            {
                using (var database = new TestCentreContext())
                {
                    var item_material = new Dictionary<LectureMaterial, TestCentre.LectureActivityTable>();
                    foreach (var ci in items)
                    {
                        var id = ci.ID();
                        var ms = database.LectureActivityTable.Where(c => c.LectureCode.Equals(lecture_code) && c.MaterialCode.Equals(id)).ToList();
                        if (ms.Count > 0)
                        {
                            item_material[ci] = ms[0];
                            continue;
                        }
                        var m = new TestCentre.LectureActivityTable()
                        {
                            Subject = ci.Topic().Name,
                            MaterialCode = id,
                            LectureCode = lecture_code,
                            Regno = regno,
                            ContentCode = content_code,
                            MaterialType = ci.MaterialName(),
                            ViewCount = 0,
                            UpdateDate = TimeConverter.PhpNowTimestamp(),
                            EntryDate = TimeConverter.PhpNowTimestamp()
                        };
                        database.LectureActivityTable.Add(m);
                        item_material[ci] = m;
                    }
                    database.SaveChanges();
                    return item_material;
                }
            }, action);
        }

        public static void UpsertActivityAsync(TestCentre.LectureActivityTable material, Action action)
        {
            UpsertActivitiesAsync(new List<TestCentre.LectureActivityTable>() { material }, action);
        }

        public static void UpsertActivitiesAsync(List<TestCentre.LectureActivityTable> materials, Action action)
        {
            // Matches on Id only. Materials whose Id has no stored row are skipped, so this method
            // never inserts.
            Alerts.BackgroundRunner.RunInBackground(() =>
            {
                using (var database = new TestCentreContext())
                {
                    foreach (var material in materials)
                    {
                        var m = database.LectureActivityTable.SingleOrDefault(c => c.Id == material.Id);
                        if (m != null)
                        {
                            m.UpdateWith(material);
                        }
                    }
                    database.SaveChanges();
                }
            }, action);
        }

        public static void GetScoreSummariesAsync(string lecture_code, Dictionary<string, List<LectureMaterial>> team_key_items, Action<Dictionary<string, ResultStatistics>> action)
        {
            // Groups one lecture's activity rows by team key. Each item's ID is mapped to its key,
            // and every key gets a ResultStatistics whose CandidateName is the key, so a team with
            // no rows still appears with zero totals.
            Alerts.BackgroundRunner.RunInBackground(() =>
            {
                var result = new Dictionary<string, ResultStatistics>();
                var material_team = new Dictionary<string, string>();

                foreach (var team_key in team_key_items.Keys)
                {
                    foreach (var item in team_key_items[team_key])
                    {
                        // If an ID is listed under two keys, the key visited later wins.
                        material_team[item.ID()] = team_key;
                    }

                    result[team_key] = new ResultStatistics()
                    {
                        CandidateName = team_key
                    };
                }

                using (var database = new TestCentreContext())
                {
                    var led = database.LectureActivityTable.Where(c => c.LectureCode.Equals(lecture_code));
                    foreach (var led_material in led)
                    {
                        var material_code = led_material.MaterialCode;
                        // Rows whose material code belongs to no team are ignored.
                        if (material_team.ContainsKey(material_code))
                        {
                            // Here FirstAttemptCount counts the matched rows, QuestionCount sums
                            // CompletionLevel, TotalSeconds sums TimeSpent and AverageSeconds sums
                            // ActiveTimeSpent.
                            var perf = result[material_team[material_code]];
                            var t = perf.FirstAttemptCount + 1;
                            perf.FirstAttemptCount = t;
                            perf.QuestionCount += led_material.CompletionLevel;
                            perf.TotalSeconds += led_material.TimeSpent;
                            perf.AverageSeconds += led_material.ActiveTimeSpent;
                        }
                    }

                    foreach (var perf in result.Values)
                    {
                        // Skipping teams with a zero count keeps the division below from dividing
                        // by zero.
                        if (perf.FirstAttemptCount == 0)
                        {
                            continue;
                        }
                        // Turns the summed CompletionLevel into a mean per row: rows at 100 and 50
                        // give 150 / 2 = 75.
                        perf.QuestionCount = perf.QuestionCount / perf.FirstAttemptCount;
                    }
                }
                return result;
            }, action);
        }

        /// <summary>
        /// Builds one ResultStatistics for a TestFolder, whose Name serves both as CandidateName
        /// and as the Subject filter for activity rows. Test rows are looked up by the folder's
        /// item IDs instead.
        /// </summary>
        public static ResultStatistics BuildSummary(string lecture_code, TestFolder bundle)
        {
            var material_codes = new List<string>();
            var items = bundle.items;
            var subject = bundle.Name;
            foreach (var item in items)
            {
                material_codes.Add(item.ID());
            }

            using (var database = new TestCentreContext())
            {
                var material_led = database.LectureActivityTable.Where(c => c.LectureCode.Equals(lecture_code) && c.Subject.Equals(subject)).ToList();
                var activities = new Dictionary<string, TestCentre.LectureActivityTable>();
                foreach (var led_material in material_led)
                {
                    // A later row with the same MaterialCode overwrites an earlier one, so each ID
                    // keeps one activity.
                    activities[led_material.MaterialCode] = led_material;
                }

                var test_led = database.LectureTestTable.Where(c => material_codes.Contains(c.MaterialCode) && c.LectureCode.Equals(lecture_code)).ToList();
                var tests = new Dictionary<string, TestCentre.LectureTestTable>();
                foreach (var led_test in test_led)
                {
                    // Likewise keeps one test row per material code.
                    tests[led_test.MaterialCode] = led_test;
                }

                var stat = new ResultStatistics();
                stat.CandidateName = subject;
                // FirstAttemptCount holds the number of items and is the divisor at the end. An
                // empty folder returns before that division.
                stat.FirstAttemptCount = items.Count;
                if (stat.FirstAttemptCount == 0)
                {
                    return stat;
                }

                foreach (var item in items)
                {
                    var id = item.ID();
                    // Lectures add to RetryCount, RevisitCount (page count) and Percentage
                    // (duration). Other items add to SkippedCount and MarkedCount (obtainable
                    // mark).
                    if (item.IsLecture())
                    {
                        stat.RetryCount++;
                        stat.RevisitCount += item.Lecture().PageCount;
                        stat.Percentage += item.Lecture().Duration;
                    }
                    else
                    {
                        stat.SkippedCount++;
                        stat.MarkedCount += item.Test().ObtainableMark;
                    }

                    if (activities.ContainsKey(id))
                    {
                        var led_material = activities[id];
                        stat.QuestionCount += led_material.CompletionLevel;
                        stat.AverageSeconds += led_material.ActiveTimeSpent;
                        stat.TotalSeconds += led_material.TimeSpent;
                        // A CompletionLevel of 100 or more counts as finished, adding to
                        // CorrectCount for a lecture and to PartialCount otherwise.
                        if (led_material.CompletionLevel >= 100)
                        {
                            if (item.IsLecture())
                            {
                                stat.CorrectCount++;
                            }
                            else
                            {
                                stat.PartialCount++;
                            }
                        }

                        // Reads page views and watch time from the row's stored StateData through
                        // LearningProgress.
                        var progress = new LearningProgress(led_material.StateData);
                        stat.HintCount += progress.PageViewCount;
                        stat.ElapsedSeconds += progress.WatchTime;

                        // Test scores are added only for items that also have an activity row.
                        // FirstScore goes to WrongCount and BestScore to UnansweredCount.
                        if (tests.ContainsKey(id))
                        {
                            var led_test = tests[id];
                            stat.WrongCount += led_test.FirstScore;
                            stat.UnansweredCount += led_test.BestScore;
                        }
                    }
                }
                // Averages CompletionLevel over all items, including those without a row, which
                // add 0: items at 100, at 40 and with no row give 140 / 3.
                stat.QuestionCount = stat.QuestionCount / stat.FirstAttemptCount;
                return stat;
            }
        }

        public static void BuildSummaryAsync(string lecture_code, TestFolder bundle, Action<ResultStatistics> action)
        {
            // The null-conditional invoke lets a caller pass no callback.
            Alerts.BackgroundRunner.RunInBackground(() => BuildSummary(lecture_code, bundle), stat => action?.Invoke(stat));
        }

        
    }
}
