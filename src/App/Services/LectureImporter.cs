/*
 * Validates, imports and uploads lecture records. ImportFromExcel reads rows in the background,
 * drops rows without a regno and passes the rest to ValidateAll, which checks and normalises each
 * row through ValidateLecture. On success, SplitAndSave turns each multi-subject row into one row
 * per subject and saves them. SaveToServer posts lectures under a name and hands the returned
 * license maps to LectureRepository.SyncLicenses; SaveFromPayload and ApplyUpdates pass incoming
 * dictionaries on to repositories. Results come back as an OperationResult, either returned or
 * passed to done.
 */
namespace App.Services
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Alerts;
    using Newtonsoft.Json;
    using Support;
    using Svg.Elements;
    using TestCentre;

    class LectureImporter
    {
        /// <summary>
        /// Created by the first GetInstance call; LectureActions also constructs instances
        /// directly.
        /// </summary>
        private static LectureImporter expression_file;
        public static LectureImporter GetInstance()
        {
            if (expression_file == null)
            {
                expression_file = new LectureImporter();
            }

            return expression_file;
        }

        /// <summary>
        /// 检查教师数据, TestCentre库文件存在性
        /// </summary>
        public OperationResult ValidateLecture(LectureTable wisdom, int index, bool isCheck = false)
        {
            // Checks run in order and stop at the first failure, with the 1-based row index in the
            // message. The row is changed along the way: regno and content code are normalised,
            // subjects are rewritten and the license fields and entry date are reset.
            if (string.IsNullOrEmpty(wisdom.Regno))
            {
                return new OperationResult(false, string.Format(StringTable.MissingRegnoFormat(), index), null);
            }

            // The regno is trimmed and upper-cased before the lookup, so it matches only keys
            // stored in that form.
            wisdom.Regno = wisdom.Regno.Trim().ToUpper();
            if (!CandidateRepository.CandidatesByRegno.ContainsKey(wisdom.Regno))
            {
                return new OperationResult(false, string.Format(StringTable.UnknownRegnoFormat(), index), null);
            }

            if (string.IsNullOrEmpty(wisdom.ContentCode))
            {
                return new OperationResult(false, string.Format(StringTable.MissingContentCodeFormat(), index), null);
            }

            // The content code is upper-cased and one StringTable string is replaced by another
            // before the entry lookup.
            wisdom.ContentCode = wisdom.ContentCode.ToUpper().Replace(StringTable.GetString27(), StringTable.GetString11());

            var contents = ServiceLocator.GetApiService().Entries();
            if (!contents.ContainsKey(wisdom.ContentCode))
            {
                return new OperationResult(false, string.Format(StringTable.UnknownContentCodeFormat(), index), null);
            }

            var library = contents[wisdom.ContentCode];
            if (string.IsNullOrEmpty(wisdom.Subject))
            {
                return new OperationResult(false, string.Format(StringTable.MissingSubjectFormat(), index), null);
            }
            if (library.ProtectedStore == null)
            {
                return new OperationResult(false, string.Format(StringTable.ContentNotLoadedFormat(), wisdom.ContentCode, index), null);
            }
            // The subject is split on a StringTable separator with empty parts dropped, so a
            // subject made only of separators leaves no parts and fails below.
            var courses = wisdom.Subject.Trim().Split(new string[] { StringTable.GetString33() }, StringSplitOptions.RemoveEmptyEntries);
            var list = new List<string>();
            if (courses.Length == 0)
            {
                return new OperationResult(false, string.Format(StringTable.EmptySubjectFormat(), index), null);
            }

            foreach (var type in courses)
            {
                // Each part is trimmed and looked up, and the folder's own Name is kept, so the
                // row ends up with the stored spelling rather than the input's.
                var course = library.ProtectedStore.FindFolder(type.Trim());
                if (course == null)
                {
                    return new OperationResult(false, string.Format(StringTable.UnknownSubjectFormat(), type, index), null);
                }

                list.Add(course.Name);
            }

            // The names are rejoined with the same separator, which SplitAndSave splits again
            // later.
            wisdom.Subject = string.Join(StringTable.GetString33(), list);


            wisdom.License = StringTable.GetString11();
            wisdom.SoftLicense = StringTable.GetString11();
            // The entry date is the current timestamp, stored as int.
            wisdom.EntryDate = (int)TimeConverter.PhpNowTimestamp();


            return new OperationResult(true, StringTable.LectureValidMessage(), null);
        }

        /// <summary>
        /// An empty list fails. The first invalid row aborts with a suffix added to its message,
        /// and rows before it are left normalised. On success, the same list is returned as the
        /// payload.
        /// </summary>
        public OperationResult ValidateAll(List<LectureTable> wisdoms)
        {
            if (wisdoms.Count == 0) return new OperationResult(false, StringTable.NoRowsMessage(), null);
            var index = 0;
            foreach (var wisdom in wisdoms)
            {
                index++;
                var result = this.ValidateLecture(wisdom, index);
                if (!result.IsSuccess()) return new OperationResult(false, result.GetMessage() + StringTable.ImportAbortedSuffix(), null);
            }

            return new OperationResult(true, StringTable.ValidationPassedMessage(), wisdoms);
        }
        /// <summary>
        /// A row with one subject is kept as it is. A row with n subjects is cloned n times, each
        /// clone holding one trimmed subject, so subjects A and B become two rows. Everything is
        /// then saved in one call that reports to done.
        /// </summary>
        public void SplitAndSave(List<LectureTable> wisdoms, Action<OperationResult> done)
        {
            var regnos = new List<LectureTable>();
            foreach (var w in wisdoms)
            {
                var courses = w.Subject.Split(new string[] { StringTable.GetString33() }, StringSplitOptions.RemoveEmptyEntries);
                if (courses.Length == 1)
                    regnos.Add(w);
                else
                    foreach (var item in courses)
                    {
                        var w2 = Common.Clone<LectureTable>(w);
                        w2.Subject = item.Trim();
                        regnos.Add(w2);
                    }
            }
            LectureRepository.AddLecturesWithCallback(regnos, done);
        }

        public void ImportFromExcel(string excelpath, Action<OperationResult> done)
        {
            Func<OperationResult> file_task = () =>
            {
                // Reads from the cell given by ExcelStartCell and leaves file-type detection to
                // MiniExcel. Rows without a regno are dropped before validation, so blank rows do
                // not abort the import.
                var excel = MiniExcelLibs.MiniExcel.Query<LectureTable>(excelpath, null, MiniExcelLibs.ExcelType.UNKNOWN, StringTable.ExcelStartCell(), null)
                .Where(m => !string.IsNullOrEmpty(m.Regno))
                .ToList();
                return ValidateAll(excel);
            };
            // On failure, done gets the validation result directly; on success, the validated list
            // goes to SplitAndSave, which calls done.
            Alerts.BackgroundRunner.RunInBackground(file_task, result =>
            {
                if (!result.IsSuccess())
                {
                    done?.Invoke(result);
                    return;
                }
                var wisdom = (List<LectureTable>)result.GetPayload();
                SplitAndSave(wisdom, done);
            });
        }

        /// <summary>
        /// An empty list fails at once, without any request. Each lecture is sent as regno, code,
        /// subject and content code, plus the whole record as JSON under DataKey, all under the
        /// given name. On success, the response's data map supplies the license and soft-license
        /// maps to SyncLicenses, which calls done.
        /// </summary>
        public void SaveToServer(List<LectureTable> wisdoms, string entrance, Action<OperationResult> done)
        {
            if (wisdoms.Count == 0)
            {
                done?.Invoke(new OperationResult(false, StringTable.NothingToSaveMessage(), null));
                return;
            }
            var d = new Dictionary<string, object>();
            d[StringTable.NameKey()] = entrance;
            var lectures = new List<Dictionary<string, object>>();
            foreach (var wisdom in wisdoms)
            {
                var lecture = new Dictionary<string, object>();

                lecture[StringTable.RegnoKey()] = wisdom.Regno;
                lecture[StringTable.CodeKey()] = wisdom.Code;
                lecture[StringTable.SubjectKey()] = wisdom.Subject;
                lecture[StringTable.ContentCodeKey()] = wisdom.ContentCode;
                lecture[StringTable.DataKey()] = JsonConvert.SerializeObject(wisdom, Formatting.None);
                lectures.Add(lecture);
            }
            d[StringTable.LecturesKey()] = lectures;
            var api = new ServerApi();
            api.PostObjectDirect(d, response =>
            {
                if (response.IsSuccess())
                {
                    var payload = response.GetValue<Dictionary<string, object>>(StringTable.DataKey());
                    var licenses = JsonListHelper.GetValue<Dictionary<string, string>>(payload, StringTable.LicensesKey());
                    var soft_licenses = JsonListHelper.GetValue<Dictionary<string, string>>(payload, StringTable.SoftLicensesKey());
                    LectureRepository.SyncLicenses(licenses, soft_licenses, done);
                    return;
                }
                var failure = new OperationResult(false, response.GetMessageText(), null);
                done?.Invoke(failure);
            });
        }
        /// <summary>
        /// The regno, content code, date, entrance and headcount keys are all read by indexer, so
        /// each must be present, and entrance and headcount must convert to int. Regnos are one
        /// string that is split on the separator and trimmed.
        /// </summary>
        public void SaveFromPayload(Dictionary<string, object> data, Action<OperationResult> done)
        {
            var regnos = data[StringTable.RegnoKey()].ToString().Split(new string[] { StringTable.GetString33() }, StringSplitOptions.RemoveEmptyEntries).ToList();
            var wisdoms = new List<string>();
            foreach (var item in regnos)
            {
                wisdoms.Add(item.Trim());
            }

            var lectures = data[StringTable.ContentCodeKey()].ToString();
            var date = data[StringTable.DateKey()].ToString();
            int entrance = Convert.ToInt32(data[StringTable.EntranceKey()]);
            int headcount = Convert.ToInt32(data[StringTable.HeadcountKey()]);
            LectureRepository.ProcessFilteredRegnos(wisdoms, lectures, date, entrance, headcount, done);
        }
        /// <summary>
        /// Unknown regnos are rejected before anything is saved. Activities and tests are saved
        /// only when their keys are present, so a payload may carry either, both or neither.
        /// </summary>
        public OperationResult ApplyUpdates(Dictionary<string, object> data)
        {
            string content_code = data[StringTable.ContentCodeKey()].ToString();
            string regno = data[StringTable.RegnoKey()].ToString();
            if (!CandidateRepository.CandidatesByRegno.ContainsKey(regno))
            {
                return new OperationResult(false, StringTable.UnknownCandidateMessage(), null);
            }

            if (data.ContainsKey(StringTable.ActivitiesKey()))
            {
                LectureActivityRepository.SaveActivities(JsonListHelper.ParseList<LectureActivityTable>(data, StringTable.ActivitiesKey()));
            }

            if (data.ContainsKey(StringTable.TestsKey()))
            {
                LectureTestRepository.SaveLectures(JsonListHelper.ParseList<LectureTestTable>(data, StringTable.TestsKey()));
            }

            return new OperationResult(true, StringTable.UpdatesAppliedMessage(), null);
        }


    }
}
