/*
 * Scorecard rows are validated, imported, uploaded, searched, submitted, decrypted, exported and
 * sorted here. A spreadsheet import runs ImportFileInBackground, then ValidateScorecards, which
 * runs ValidateScorecard on each row, then ScorecardService2.AddScorecards. ValidateScorecard also
 * rewrites each row in place, and later steps depend on its trimmed, upper-cased and defaulted
 * fields. SubmitResult encrypts a submitted summary with a key derived from the scorecard Code.
 * DecryptReport reverses that encryption for export and score sorting. Candidate details come from
 * CandidateRepository.CandidatesByRegno, keyed by the normalized regno.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TestCentre;
using Newtonsoft.Json;
using MiniExcelLibs;
using Alerts;
using Charting;
using Support;

namespace App.Services
{
    class ScorecardService
    {
        /// <summary>
        /// Lazily filled by GetInstance on its first call.
        /// </summary>
        private static ScorecardService instance;

        public static string CreateRandomCode()
        {
            return Common.GetRandomCode(16);
        }

        /// <summary>
        /// Creates the instance on the first call and hands back that same object on later calls;
        /// the null check uses no lock.
        /// </summary>
        public static ScorecardService GetInstance()
        {
            if (instance == null)
            {
                instance = new ScorecardService();
            }
            return instance;
        }

        /// <summary>
        /// Local calendar year as text, used by ValidateScorecard as the default batch number.
        /// </summary>
        public static string GetCurrentYear()
        {
            return DateTime.Now.Year.ToString();
        }

        /// <summary>
        /// Checks one row and normalizes it in place; row is only used to fill the {0}-style slot
        /// in each error message. Fields change as checks pass, so a row that fails partway is left
        /// partly rewritten. Success carries no payload. If keepBatchNo is set, a non-empty Code is
        /// kept once it passes the code validator. In every other case Code is replaced by a new
        /// 16-character random code.
        /// </summary>
        public OperationResult ValidateScorecard(ScorecardTable st, int row , bool keepBatchNo = false)
        {
            if (String.IsNullOrEmpty(st.Regno))
            {
                return new OperationResult(false, string.Format(StringTable.GetRegnoMissing(), row), null);
            }

            // Normalizing before the lookup lets input " ab12 " match the repository key "AB12";
            // the stored Regno keeps the normalized form.
            st.Regno = st.Regno.Trim().ToUpper();

            if (!CandidateRepository.CandidatesByRegno.ContainsKey(st.Regno))
            {
                return new OperationResult(false, string.Format( StringTable.GetCandidateNotFound() , row) , null);
            }

            if (string.IsNullOrEmpty(st.BatchNo))
            {
                // An empty batch number becomes the current year, which must still pass the batch
                // validator below.
                st.BatchNo = GetCurrentYear();
            }

            var batchValidator = FieldValidator.CreateRegno(StringTable.GetBatchNo(), false);

            if (!batchValidator.Validate(st.BatchNo))
            {
                return new OperationResult(false, string.Format(StringTable.GetInvalidBatchNo(), row), null);
            }

            // Status is forced to pending and ClassName is copied from the candidate record,
            // overwriting whatever the sheet held.
            st.BatchNo = batchValidator.ApplyTransforms(st.BatchNo);
            st.Status = TestTable.PENDING_STATUS;
            st.ClassName = CandidateRepository.CandidatesByRegno[st.Regno].ClassName;

            if (string.IsNullOrEmpty(st.ContentCode))
            {
                return new OperationResult(false, string.Format(StringTable.GetContentCodeMissing(), row), null);
            }

            if (keepBatchNo && !string.IsNullOrEmpty(st.Code))
            {
                var tsNoValidator = FieldValidator.CreateCode(StringTable.GetTestNo(), false);

                if (!tsNoValidator.Validate(st.Code) )
                {
                    return new OperationResult(false, string.Format(StringTable.GetInvalidTestNo(), row), null);
                }
            }
            else
            {
                st.Code = CreateRandomCode();
            }

            // Upper-cased, with one substring replaced, so the code matches the keys of the link
            // dictionary fetched next.
            st.ContentCode = st.ContentCode.ToUpper().Replace(StringTable.GetString27(), StringTable.GetString11());

            var dList = ServiceLocator.GetApiService().GetAllLinks();

            // The extension is appended only when the GetString8 text is absent, so a code that
            // already carries it is not extended twice.
            if (!st.ContentCode.Contains(StringTable.GetString8()))
            {
                st.ContentCode += StringTable.GetXmlExtension();           
            }

            // Lookup needs exact key equality, which is why the content code is normalized first.
            if (!dList.ContainsKey(st.ContentCode))
            {
                return new OperationResult(false, string.Format( StringTable.GetContentNotFound() , row), null);
            }

            if (!dList[st.ContentCode].GetIsUnlocked() )
            {
                return new OperationResult(false, string.Format( StringTable.GetContentLocked(), row), null);
            }

            Subject2 d = dList[st.ContentCode];

            if (string.IsNullOrEmpty(st.Subject) )
            {
                return new OperationResult(false, string.Format( StringTable.GetSubjectMissing(), row), null);
            }

            if (string.IsNullOrEmpty(st.Season))
            {
                return new OperationResult(false, string.Format(StringTable.GetSeasonMissing(), row), null);
            }

            string subjectName = st.Subject.Trim();
            string seasonName = st.Season.Trim();

            // The typed subject is resolved through the content's question set, and the set's own
            // Name replaces the typed text below.
            QuestionSet sw = d.FindQuestion(subjectName);

            if (sw == null )
            {
                return new OperationResult(false, string.Format( StringTable.GetSubjectNotFound(), row), null);
            }

            subjectName = sw.Name;

            // Season is matched case-insensitively against the set's FileIds, and the first
            // match's stored spelling replaces the input; e.g. "spring" becomes "Spring" if that
            // is the stored id.
            bool found = false;
            foreach (var item in sw.FileIds)
            {
                if (item.Equals(seasonName, StringComparison.OrdinalIgnoreCase))
                {
                    seasonName = item;
                    found = true;
                    break;
                }
            }

            if (!found)
            {
                return new OperationResult(false, string.Format(StringTable.GetSeasonNotFound(), row), null);
            }

            st.Subject = subjectName;
            st.Season = seasonName;

            // A positive StartDate is kept only if its string form passes the validator. Zero or a
            // negative value becomes one day before now, converted to the PHP-style timestamp used
            // by the other date fields and cast to int.
            if (st.StartDate > 0)
            {
                var startValidator = FieldValidator.CreateStartDate(StringTable.GetStartDateCaption(), false);
                if (!startValidator.Validate(st.StartDate.ToString()))
                {
                    return new OperationResult(false, string.Format(StringTable.GetInvalidStartDate(), row), null);
                }
            }
            else
            {
                st.StartDate = (int)TimeConverter.CSharpToPhPTime(DateTime.Now.AddDays(-1).ToFileTime());
            }

        
            // Same rule as StartDate, except the default deadline is 365 days from now.
            if (st.Deadline > 0)
            {
                var endValidator = FieldValidator.CreateDeadline(StringTable.GetDeadlineCaption(), false);
                if (!endValidator.Validate(st.Deadline.ToString()))
                {
                    return new OperationResult(false, string.Format(StringTable.GetInvalidDeadline(), row), null);
                }
            }
            else
            {
                st.Deadline = (int)TimeConverter.CSharpToPhPTime(DateTime.Now.AddDays(365).ToFileTime());
            }

            // License is reset and EntryDate is stamped with the moment of validation, so
            // re-validating a row moves its entry date.
            st.License = StringTable.GetString11();          
            st.EntryDate =(int) TimeConverter.PhpNowTimestamp();

            return new OperationResult(true, StringTable.GetScorecardValid(), null);
        }

        /// <summary>
        /// Rows are numbered from 1 in list order. The first failing row aborts with its message
        /// plus the import-aborted text, and no later row is checked. An empty list fails at once.
        /// On success the same list, now normalized, is the payload.
        /// </summary>
        public OperationResult ValidateScorecards(List<ScorecardTable> sList)
        {
            if (sList.Count == 0)
            {
                return new OperationResult(false, StringTable.GetNoScorecards(), null);
            }

            var row = 0;
            foreach (ScorecardTable st in sList )
            {
                row++;
                OperationResult pMessage = ValidateScorecard(st, row);
                if (!pMessage.IsSuccess())
                {
                    return new OperationResult(false, pMessage.GetMessage() + StringTable.GetImportAborted(), null);
                }
            }

            return new OperationResult(true ,StringTable.GetImportStarted(), sList);
        }

        /// <summary>
        /// Reading and validation run through BackgroundRunner, and process receives their result.
        /// A failure is passed straight to callback. A success hands the validated list and
        /// callback to AddScorecards, so callback is invoked once from one branch or the other.
        /// </summary>
        public void ImportFileInBackground(string filePath , Action<OperationResult> callback)
        {
            Action<OperationResult> process = (result) =>
            {

                if (!result.IsSuccess())
                {
                    callback?.Invoke(result);
                    return;
                }

                ScorecardService2.AddScorecards((List<ScorecardTable>)result.GetPayload() , callback);
            };

            BackgroundRunner.RunInBackground(() => {

                // Sheet rows with an empty Regno are dropped before validation, so blank trailing
                // rows do not abort the import; reading begins at the configured start cell.
                var sList = MiniExcel.Query<ScorecardTable>(filePath, excelType: ExcelType.UNKNOWN , startCell : StringTable.GetStartCell()).Where( (st) => !string.IsNullOrEmpty(st.Regno)).ToList();

                return ValidateScorecards(sList);

            }, process);      
        }

        /// <summary>
        /// Sends one request holding the batch number and a list of entries. Each entry carries
        /// regno, code, a keep-code flag of 1, and the whole row serialized to JSON. An empty list
        /// is reported through callback without contacting the server. On server success the
        /// returned data dictionary goes to ApplyLicenses with the callback; otherwise the server's
        /// message text is reported.
        /// </summary>
        public void UploadScorecards( List<ScorecardTable> sList , string batchNo , Action<OperationResult> callback)
        {
            if (sList.Count == 0)
            {
                callback?.Invoke(new OperationResult(false, StringTable.GetNothingToUpload(), null));
                return;
            }

            Dictionary<string, object> dic = new Dictionary<string, object>();
            dic[StringTable.GetBatchNoKey()] = batchNo;

            var list = new List<Dictionary<string, object>>();

            foreach (var st in sList)
            {
                var item = new Dictionary<string, object>();

                item[StringTable.GetRegnoKey()] = st.Regno;
                item[StringTable.GetCodeKey()] = st.Code;
                item[StringTable.GetKeepCodeKey()] = 1;
                item[StringTable.GetDataKey()] = Newtonsoft.Json.JsonConvert.SerializeObject(st);

                list.Add(item);
            }

            dic[StringTable.GetListKey()] = list;

            ServerApi serverApi = new ServerApi();
            serverApi.PostObject(dic, (response) =>
            {
                if (response.IsSuccess())
                {
                    ScorecardService2.ApplyLicenses(response.GetValue<Dictionary<string, string>>(StringTable.GetDataKey()), callback);
                    return;
                }

                callback?.Invoke(new OperationResult(false, response.GetMessageText(), null));
            });
        }

        /// <summary>
        /// Turns a search form dictionary into RunSearch arguments. The regno field is split on the
        /// GetString33 separator, empty pieces are dropped and each piece is trimmed. Class name is
        /// optional; bn, status, score-go, created and updated must be present, or the indexer
        /// throws KeyNotFoundException. Convert.ToInt32 throws on text that is not a number.
        /// </summary>
        public void SaveScorecards(Dictionary<string, object> data, Action<OperationResult> callback)
        {
            List<string> regnoList = data[StringTable.GetRegnoKey()].ToString().Split(new string[] { StringTable.GetString33() }, StringSplitOptions.RemoveEmptyEntries).ToList();

            List<string> rList = new List<string>();

            foreach (var item in regnoList)
            {
                rList.Add(item.Trim());
            }

            string className = data.ContainsKey(StringTable.GetClassNameKey()) ? data[StringTable.GetClassNameKey()].ToString() : StringTable.GetString11();

            string bn = data[StringTable.GetBnKey()].ToString();

            string status = data[StringTable.GetStatusKey()].ToString();

            string score_go = data[StringTable.GetScoreGoKey()].ToString();


      
            int created = Convert.ToInt32(data[StringTable.GetCreatedKey()]);
            int updated = Convert.ToInt32(data[StringTable.GetUpdatedKey()]);


            ScorecardService2.RunSearch(rList, className, bn, status, score_go , created, updated , callback );
        }

        /// <summary>
        /// A failed CheckLicenses yields an empty list, so callers see failure the same way as a
        /// batch with no rows.
        /// </summary>
        public List<ScorecardTable> LoadScorecards(string batchNo , bool rmcenter = true)
        {

            var pm = ScorecardService2.CheckLicenses(batchNo , rmcenter);

            if (!pm.IsSuccess())
                return new List<ScorecardTable>();

            return (List<ScorecardTable>)pm.GetPayload();
        }

        /// <summary>
        /// Returns the first card whose subject equals the trimmed text, ignoring case, or null if
        /// none matches.
        /// </summary>
        public ScorecardTable FindBySubject(List<ScorecardTable> sList, string subject )
        {
            subject = subject.Trim();
            foreach ( var st in sList )
            {
                if (st.Subject.Equals(subject, StringComparison.OrdinalIgnoreCase))
                {
                    return st;
                }
            }

            return null;
        }

        /// <summary>
        /// Distinct subjects in first-seen order; List.Contains compares case-sensitively, so
        /// "Math" and "math" both appear.
        /// </summary>
        public List<string> GetSubjectNames(List<ScorecardTable> sList)
        {
            List<string> subjectList = new List<string>();
            foreach (var st in sList)
            {
                if (!subjectList.Contains(st.Subject))
                {
                    subjectList.Add(st.Subject);
                }
            }

            return subjectList;
        }

        /// <summary>
        /// Null when no scorecard has the code, or when BuildRecord cannot resolve its content or
        /// subject.
        /// </summary>
        public ReportSession GetRecordByCode(string code)
        {
            var lst = ScorecardService2.FindByCode(code);

            if (lst == null)
            {
                return null;
            }

            return BuildRecord(lst);       
        }

        /// <summary>
        /// Resolves the content link and then the subject within it, selects the card's season on
        /// that subject, and pairs it with the candidate's name and the content's parent name. The
        /// candidate indexer throws if the regno is not in the repository.
        /// </summary>
        public ReportSession BuildRecord(ScorecardTable sc)
        {
            // 检查测试内容是否已经存在

            var d = ServiceLocator.GetApiService().FindLink(sc.ContentCode);

            if (d == null)
            {
                return null;
            }

            var subject = d.FindQuestion(sc.Subject);

            if (subject == null)
            {
                return null;
            }

            subject.SetSelectedId(sc.Season);

            // 考生信息
            var c = CandidateRepository.CandidatesByRegno[sc.Regno];

            return new ReportSession(subject, sc.Code, c.Name, sc.Regno , d.Parent.Name );
        }

        /// <summary>
        /// Checks run in this order: the submitter's regno against the name validator, lookup by
        /// code, already submitted, then not ongoing. Only after these does the paper get parsed.
        /// Any exception inside the try turns into the generic submit-failed result, including one
        /// thrown after UpdateScorecard has already stored the change.
        /// </summary>
        public OperationResult SubmitResult(Dictionary<string, object> dict)
        {

            string code = dict[StringTable.GetCodeKey()].ToString();

            string userAnswer = dict[StringTable.GetAnswerKey()].ToString().Trim();

            string btrNum = dict[StringTable.GetBtrRegnoKey()].ToString().Trim().ToUpper();

            var validator = FieldValidator.CreateName(StringTable.GetString336(), false);

            if (!validator.Validate(btrNum))
            {
                return new OperationResult(false, StringTable.GetInvalidRegno(), null);
            }


            ScorecardTable sc = ScorecardService2.FindByCode(code);

            if (sc == null)
            {
                return new OperationResult(false, StringTable.GetScorecardNotFound(), null);
            }


            if ( sc.HasSubmitted())
            {
                return new OperationResult(false, StringTable.GetAlreadySubmitted(), null);
            }


            if(!sc.IsOngoing())
            {
                return new OperationResult(false, StringTable.GetNotOngoing(), null);
            }



            try
            {

                var testPaper = new ReportSession(JsonListHelper.GetValue<Dictionary<string, object>>(dict, StringTable.GetPaperKey()));

                // A paper whose AllValid check fails is rejected before anything on the scorecard
                // is touched.
                if (!testPaper.AllValid())
                {
                    return new OperationResult(false, StringTable.GetPaperNotSubmitted(), null);
                }

                var tsObj = new ReportSummary(testPaper, btrNum, userAnswer);

                // The summary is serialized to JSON and AES-encrypted with a key derived from
                // sc.Code. DecryptReport derives the same key from Code, so Code has to stay
                // unchanged after submission for the result to be readable.
                sc.Result = CryptoHelper.EncryptAes(Newtonsoft.Json.JsonConvert.SerializeObject(tsObj.ToDictionary(false)), SubmissionStore.DeriveKey(sc.Code));

                sc.Status = TestTable.SUBMITTED_STATUS;
                // ClassName is refreshed from the current candidate record at submission time.
                sc.ClassName = CandidateRepository.CandidatesByRegno[sc.Regno].ClassName;

                ScorecardService2.UpdateScorecard(sc);

                SaveRecord(testPaper);
            }
            catch (Exception)
            {
                return new OperationResult(false, StringTable.GetSubmitFailed(), null);
            }

            return new OperationResult(true, StringTable.GetSubmitSucceeded(), null);
        }

        /// <summary>
        /// Wraps the session dictionary in a CacheEntry labelled with its Description and saves it
        /// to the primary storage. Any exception during this yields false instead of propagating.
        /// </summary>
        public bool SaveRecord(ReportSession tp)
        {
            var storage = ServiceLocator.CreateStorage();
            ServiceLocator.CreateSecondaryStorage();
            
            try
            {
                var entry = new CacheEntry(tp.Description(), tp.ToDictionary(), 0);

                storage.Save(entry);

                return true;
            } catch (Exception)
            {

            }

            return false;
        }

        public bool HasRecord(string code)
        {
            return ServiceLocator.CreateStorage().Exists(code);
        }

        /// <summary>
        /// Returns null when the code has no stored entry, and also when reading or converting the
        /// stored value throws.
        /// </summary>
        public ReportSession LoadRecord(string code)
        {
            if (!HasRecord(code))
            {
                return null;
            }

            var storage = ServiceLocator.CreateStorage();

            try
            {
                return new ReportSession(JsonListHelper.ConvertTo<Dictionary<string, object>>(storage.GetEntry(code).Value()));
            }
            catch (Exception)
            {

            }

            return null;
        }

        /// <summary>
        /// Result is decrypted only when IsEncrypted says so; otherwise it is parsed as plain JSON.
        /// When the server's obtainable mark is positive, the summary is rescaled to it, e.g. to a
        /// mark of 100. ServerSettings is constructed on every call, and both export and score
        /// sorting call this once per row.
        /// </summary>
        public ReportSummary DecryptReport(ScorecardTable st )
        {

            string json = st.Result;

            if (st.IsEncrypted())
            {
                json = CryptoHelper.DecryptAes(json, SubmissionStore.DeriveKey(st.Code));
            }

            var tsObj = new ReportSummary(Newtonsoft.Json.JsonConvert.DeserializeObject<Dictionary<string, object>>(json));

            var s = new ServerSettings(true);

            if (s.ScorecardObtainableMark > 0 )
            {
                tsObj.ScaleTo(s.ScorecardObtainableMark);
            }


            return tsObj;
        }

        /// <summary>
        /// Builds one map per scorecard, keyed by StringTable column captions. Each row is
        /// decrypted, so a missing candidate or an unreadable Result throws and stops the whole
        /// export.
        /// </summary>
        public List<Dictionary<string, object>> BuildExportRows(List<ScorecardTable> sList)
        {
            var list = new List<Dictionary<string, object>>();

            foreach (var st in sList)
            {
                Dictionary<string, object> map = new Dictionary<string, object>();
                var c = CandidateRepository.CandidatesByRegno[st.Regno];

                var ts = DecryptReport(st);


                map[StringTable.GetCandidateNumber()] = st.Regno;
                map[StringTable.GetString336()] = c.Name;
                map[StringTable.GetClassNameColumn()] = c.ClassName;
                map[StringTable.GetBatchNo()] = st.BatchNo;
                map[StringTable.GetObservableScore()] = ts.ScoreRounded();
                map[StringTable.GetObliviousScore()] = ts.ValueRounded(); 
                map[StringTable.GetOriginalScore()] = ts.ItemCount();
                // Joining a one-element array yields exactly ts.Owner(), with no separator added.
                map[StringTable.GetSubject()] = string.Join(StringTable.GetString272(), new string[] { ts.Owner() }) ;
               

                list.Add(map);
            }

            return list;


        }

        /// <summary>
        /// Same parsing as SaveScorecards, except that status is fixed to submitted and score-go is
        /// optional, falling back to GetString11.
        /// </summary>
        public void SaveResultsBatch( Dictionary<string,object> dict , Action<OperationResult> callback)
        {
            List<string> regnoList = dict[StringTable.GetRegnoKey()].ToString().Split(new string[] { StringTable.GetString33() }, StringSplitOptions.RemoveEmptyEntries).ToList();

            List<string> rList = new List<string>();

            foreach (var item in regnoList)
            {
                rList.Add(item.Trim());
            }

            string className = dict.ContainsKey(StringTable.GetClassNameKey()) ? dict[StringTable.GetClassNameKey()].ToString() : StringTable.GetString11();

            string bn = dict[StringTable.GetBnKey()].ToString();

            string score_go = StringTable.GetString11();

            if (dict.ContainsKey(StringTable.GetScoreGoKey()) )
            {
                score_go = dict[StringTable.GetScoreGoKey()].ToString();
            }

            int created = Convert.ToInt32(dict[StringTable.GetCreatedKey()]);
            int updated = Convert.ToInt32(dict[StringTable.GetUpdatedKey()]);

            ScorecardService2.RunSearch(rList, className, bn, TestTable.SUBMITTED_STATUS, score_go, created, updated, callback);
        }


        /// <summary>
        /// Sorts a copy, so the caller's list keeps its order. order selects the key; an
        /// unrecognized order makes every comparison 0, and List.Sort is not stable, so equal items
        /// may still move. Newest and score orders sort descending.
        /// </summary>
        public List<ScorecardTable> SortScorecards(List<ScorecardTable> list, string order)
        {
            var result = new List<ScorecardTable>(list);

            Dictionary<string, double> markMapper = new Dictionary<string, double>();
            // Scores are decrypted once per card before sorting, not inside the comparer, and
            // keyed by Code; cards sharing a Code get the last one's score.
            if (order.Equals(StringTable.GetObliviousOrder()))
            {
                var ob = new SubmissionStore();
                foreach ( var sc in result )
                {
                    
                    ReportSummary ts = DecryptReport(sc);
        
                    markMapper[sc.Code] = ts.Score();
                }
            }

            result.Sort((a, b) => {
                int flag = 0;

                if (order == StringTable.GetRegnoKey())
                {
                    flag = a.Regno.CompareTo(b.Regno);
                }
                else if (order == StringTable.GetClassNameKey())
                {
                    flag = a.ClassName.CompareTo(b.ClassName); 
                }
                else if (order == StringTable.GetBnKey())
                {
                    flag = a.BatchNo.CompareTo(b.BatchNo);
                }
                else if (order == StringTable.GetNewestOrder())
                {
                    flag = b.EntryDate.CompareTo(a.EntryDate);
                }
                else if (order == StringTable.GetNameOrder())
                {
                    var c1 = CandidateRepository.CandidatesByRegno[a.Regno];
                    var c2 = CandidateRepository.CandidatesByRegno[b.Regno];
                    flag = c1.Name.CompareTo(c2.Name);
                }
                else if (order == StringTable.GetObliviousOrder())
                {
                    // Comparing b to a puts higher scores first, e.g. 90 before 75.
                    flag = markMapper[b.Code].CompareTo(markMapper[a.Code]);
                }


                return flag;
            });

            return result;
        }


    }
}
