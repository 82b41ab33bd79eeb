/*
 * Reads and upserts LectureTestTable rows, opening a new TestCentreContext for each call and
 * keying rows by lecture code and material code. The Find* and GetAll methods query on the
 * caller's thread and return the result. The Load* methods and the async save run similar work
 * through Alerts.BackgroundRunner.RunInBackground and pass the result to a callback. Saves look up
 * each incoming row by its material and lecture code pair, add it if absent or merge it with
 * UpdateWith if present, then commit once with SaveChanges. Lecture code filters pass
 * OrdinalIgnoreCase, while material code filters use plain Equals.
 */
using Alerts;
using Charting;
using MySql.Data.MySqlClient;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Entity.Migrations;
using System.Linq;
using TestCentre;

namespace App.Services
{
    class LectureTestRepository
    {
        /// <summary>
        /// Returns every row with a matching Regno, or an empty list when none match. ToList runs
        /// the query before the context is disposed, so the list stays usable after the using block
        /// ends.
        /// </summary>
        public static List<LectureTestTable> FindByRegno(string specifiedRegno)
        {
            using (TestCentreContext db = new TestCentreContext())
            {
                return db.LectureTestTable.Where(m => m.Regno.Equals(specifiedRegno, StringComparison.OrdinalIgnoreCase)).ToList();
                
            }
        }


        public static LectureTestTable FindLecture(string specifiedLectureCode, string specifiedMaterialCode)
        {
            using (TestCentreContext db = new TestCentreContext())
            {
                var data= db.LectureTestTable.Where(m => m.LectureCode.Equals(specifiedLectureCode, StringComparison.OrdinalIgnoreCase) && m.MaterialCode.Equals(specifiedMaterialCode)).ToList();
                // All matches are loaded but only the first is kept; with no match the caller gets
                // null and must check for it.
                if(data.Count > 0)
                {
                    return data[0];
                }
                return null;
            }
        }

        /// <summary>
        /// Material codes are matched with Contains against the given list, so an empty list yields
        /// an empty result rather than all rows of the lecture.
        /// </summary>
        public static List<LectureTestTable> FindByLectureAndMaterials(string specifiedLectureCode, List<string> specifiedMaterialType)
        {
            using (TestCentreContext db = new TestCentreContext())
            {
                return db.LectureTestTable.Where(m => m.LectureCode.Equals(specifiedLectureCode, StringComparison.OrdinalIgnoreCase) && specifiedMaterialType.Contains(m.MaterialCode)).ToList();

            }
        }

        public static List<LectureTestTable> FindByLectureCode(string lectureCode)
        {
            using (TestCentreContext db = new TestCentreContext())
            {
                return db.LectureTestTable.Where(m => m.LectureCode.Equals(lectureCode, StringComparison.OrdinalIgnoreCase)).ToList();
            }
        }


        /// <summary>
        /// Loads the whole table into memory in one query.
        /// </summary>
        public static List<LectureTestTable> GetAll()
        {
            using (TestCentreContext db = new TestCentreContext())
            {
                return db.LectureTestTable.ToList();
            }
        }

        /// <summary>
        /// Runs the same query as FindByLectureAndMaterials, but in the background, and hands the
        /// list to after.
        /// </summary>
        public static void LoadLecturesByCodes(string specifiedLectureCode, List<string> materialCode, Action<List<LectureTestTable>> after)
        {
            Alerts.BackgroundRunner.RunInBackground<List<LectureTestTable>>(() =>
            {

                using (TestCentreContext db = new TestCentreContext())
                {
                    return db.LectureTestTable.Where(m => m.LectureCode.Equals(specifiedLectureCode, StringComparison.OrdinalIgnoreCase) && materialCode.Contains(m.MaterialCode)).ToList();
                }
            }, after);
        }

        /// <summary>
        /// Filters by lecture code only, like FindByLectureCode, and passes the resulting list to
        /// after.
        /// </summary>
        public static void LoadLectureByMaterial(string lectureCode, Action<List<LectureTestTable>> after)
        {
            Alerts.BackgroundRunner.RunInBackground<List<LectureTestTable>>(() =>
            {

                using (TestCentreContext db = new TestCentreContext())
                {
                    return db.LectureTestTable.Where(m => m.LectureCode.Equals(lectureCode, StringComparison.OrdinalIgnoreCase)).ToList();
                }
            }, after);
        }

        /// <summary>
        /// Differs from the overload above only in the callback type, single row versus list, which
        /// decides which query runs.
        /// </summary>
        public static void LoadLectureByMaterial(string materialCode, Action<LectureTestTable> callback)
        {
            Alerts.BackgroundRunner.RunInBackground<LectureTestTable>(() =>
            {

                using (TestCentreContext db = new TestCentreContext())
                {
                    // Matches on material code alone, so for a material used by more than one lecture
                    // the first match is returned; no match hands null to the callback.
                    return db.LectureTestTable.Where(m => m.MaterialCode.Equals(materialCode)).FirstOrDefault();
                }
            }, callback);
        }

        /// <summary>
        /// Matches material codes across every lecture; an empty code list gives an empty list to
        /// the callback.
        /// </summary>
        public static void LoadLecturesByMaterials(List<string> materialCodes, Action<List<LectureTestTable>> callback)
        {
            Alerts.BackgroundRunner.RunInBackground<List<LectureTestTable>>(() =>
            {

                using (TestCentreContext db = new TestCentreContext())
                {
                    return db.LectureTestTable.Where(m => materialCodes.Contains(m.MaterialCode)).ToList();
                }
            }, callback);
        }

        public static void LoadAllLectures(Action<List<LectureTestTable>> callback)
        {
            Alerts.BackgroundRunner.RunInBackground<List<LectureTestTable>>(() =>
            {

                using (TestCentreContext db = new TestCentreContext())
                {
                    return db.LectureTestTable.ToList();
                }
            }, callback);
        }

        /// <summary>
        /// Wraps the single row in a one-element list and delegates to the list overload below,
        /// which performs the background upsert.
        /// </summary>
        public static void SaveLecture(LectureTestTable dataModal, Action after)
        {
            LoadLecturesByMaterials(new List<LectureTestTable>() { dataModal }, after);
        }

        /// <summary>
        /// Despite its name, this overload writes rather than loads: it upserts each row in datas
        /// inside a single background context and then invokes after.
        /// </summary>
        public static void LoadLecturesByMaterials(List<LectureTestTable> datas, Action after)
        {
            Alerts.BackgroundRunner.RunInBackground(() =>
            {
        
                using (TestCentreContext db = new TestCentreContext())
                {
                    foreach (var data in datas)
                    {
                        // SingleOrDefault throws if more than one stored row shares the material
                        // and lecture code pair, so each pair is expected to be unique in the
                        // table.
                        var record = db.LectureTestTable.Where(m => m.MaterialCode.Equals(data.MaterialCode) && m.LectureCode.Equals(data.LectureCode)).SingleOrDefault();
                        if (record == null)
                        {
                            db.LectureTestTable.Add(data);


                        }
                        else
                        {
                            // The tracked record is modified in place, so SaveChanges writes the
                            // merged values without a separate update call.
                            record.UpdateWith(data);


                        }

                    }
                    // One SaveChanges commits every add and update in the batch together; if it
                    // throws, none of the batch's changes are written.
                    db.SaveChanges();
                }
            }, after);
        }

        /// <summary>
        /// Synchronous form of the upsert above, running on the caller's thread; SaveLecturesAsync
        /// reuses it for background saves.
        /// </summary>
        public static void SaveLectures(List<LectureTestTable> datas)
        {
            using (TestCentreContext db = new TestCentreContext())
            {
                foreach (var data in datas)
                {
                    var record = db.LectureTestTable.Where(m => m.MaterialCode.Equals(data.MaterialCode) && m.LectureCode.Equals(data.LectureCode)).SingleOrDefault();
                    if (record == null)
                    {
                        db.LectureTestTable.Add(data);
                    }
                    else
                    {
                        record.UpdateWith(data);
                    }

                }
                db.SaveChanges();
            }
        }

        public static void SaveLecturesAsync(List<LectureTestTable> downloaded, Action after)
        {
            Alerts.BackgroundRunner.RunInBackground(() =>
            {
                SaveLectures(downloaded);
            }, after);
        }

        /// <summary>
        /// Finds the row for this lecture and material, or creates one with both timestamps set to
        /// the current PHP-style time. The row goes to after while it is still tracked, then to
        /// newRecord as the background result; newRecord receives existing rows too.
        /// </summary>
        public static void LoadOrCreateLecture(string lectureCode, string regno, string contentCode, LectureMaterial material, Action<LectureTestTable> after, Action<LectureTestTable> newRecord)
        {
            Alerts.BackgroundRunner.RunInBackground<LectureTestTable>(() =>
            {
                using (TestCentreContext db = new TestCentreContext())
                {
                    // The material code is derived once, before the query, so both the lookup and
                    // any new row use the same value.
                    var materialCode = material.GetMaterialCode();
                    var record = db.LectureTestTable.Where(m => m.MaterialCode.Equals(materialCode) && m.LectureCode.Equals(lectureCode)).SingleOrDefault();
                    if (record != null)
                    {
                        // after runs before SaveChanges, so any changes it makes to the tracked
                        // record are persisted.
                        after?.Invoke(record);
                        db.SaveChanges();
                        return record;
                    }
                    else
                    {
                        var data = new LectureTestTable()
                        {
                            MaterialCode = materialCode,
                            LectureCode = lectureCode,
                            Regno = regno,
                            ContentCode = contentCode,
                            LastDate = TimeConverter.PhpNowTimestamp(),
                            EntryDate = TimeConverter.PhpNowTimestamp(),
                        };
                        // Adding before invoking after makes the new entity tracked, so the
                        // callback's edits are saved with the insert.
                        db.LectureTestTable.Add(data);
                        after?.Invoke(data);
                        db.SaveChanges();
                        return data;
                    }

                }
            }, newRecord);
        }

        /// <summary>
        /// Updates only an existing row matched by material and lecture code; if none exists it
        /// returns without saving and, unlike the save methods, creates nothing.
        /// </summary>
        public static void UpdateLecture(LectureTestTable data, Action after)
        {
            Alerts.BackgroundRunner.RunInBackground(() =>
            {

                using (TestCentreContext db = new TestCentreContext())
                {
                    var record = db.LectureTestTable.Where(m => m.MaterialCode.Equals(data.MaterialCode) && m.LectureCode.Equals(data.LectureCode)).SingleOrDefault();
                    if (record == null)
                    {
                        return;
                    }
                    record.UpdateWith(data);
                    db.SaveChanges();
                }
            }, after);
        }
    }
}
