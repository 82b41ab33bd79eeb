/*
 * Turns request data and stored result records into result searches, sorted result lists and flat
 * display rows. ApplySubmissionData reads filter fields from a dictionary and passes them to
 * ResultService.SearchAsync, which reports back only through the callback. SortResults and
 * BuildResultRows both decode each record's stored data through SubmissionStore.DecodeResult and
 * look candidates up by regno in CandidateRepository.CandidatesByRegno. Every dictionary key comes
 * from a StringTable member, so the field names must match those the caller used when it built the
 * data.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TestCentre;
using Support;
using Charting;

namespace App.Services
{
    class ResultProcessor
    {
        public void ApplySubmissionData(System.Collections.Generic.Dictionary<string, object> data, System.Action<OperationResult> callback)
        {
            // The regno field can hold several values joined by the GetString33 separator;
            // RemoveEmptyEntries drops the empty pieces that doubled or trailing separators would
            // produce.
            List<string> regnoParts = data[StringTable.onx()]
                .ToString()
                .Split(new string[] { StringTable.GetString33() }, StringSplitOptions.RemoveEmptyEntries).ToList();
            List<string> regnos = new List<string>();
            foreach (string part in regnoParts)
            {
                // Padding around each regno is stripped so that it matches stored regnos exactly.
                regnos.Add(part.Trim());
            }
            string className = data[StringTable.oxa()].ToString();
            string batchNo = data[StringTable.pmb()].ToString();
            // Convert.ToInt32 accepts a boxed number or numeric text and throws on text that is
            // not numeric; both values go to SearchAsync unchanged.
            int start = System.Convert.ToInt32(data[StringTable.oxb()]);
            int count = System.Convert.ToInt32(data[StringTable.oxc()]);
            ResultService.SearchAsync(regnos, className, batchNo, start, count, callback);
        }

        public List<ResultTable> SortResults(List<ResultTable> results, string sortKey)
        {
            // The list is copied so that the caller's list keeps its order.
            var newResults = new List<ResultTable>(results);
            var testDurations = new Dictionary<string, KeyValuePair<double, int>>();
            // For the score sort, each result is decoded once here rather than on every
            // comparison. The entries are keyed by TestCode, so results that share a code share
            // one entry.
            if (sortKey.Equals(StringTable.olq()))
            {
                SubmissionStore store = new SubmissionStore();

                foreach (ResultTable rt in newResults)
                {
                    var session = store.DecodeResult(rt);
                    testDurations[rt.TestCode] = new KeyValuePair<double, int>(session.GetCurrentScore(), session.GetTotalSeconds());
                }
            }

            newResults.Sort(delegate (ResultTable x, ResultTable y)
            {
                // An unrecognised sortKey leaves every comparison at 0; List.Sort is not stable,
                // so such a list can still come back reordered.
                int index = 0;

                if (sortKey == StringTable.onx())
                {
                    index = x.Regno.CompareTo(y.Regno);
                }
                else if (sortKey == StringTable.oxa())
                {
                    index = x.ClassName.CompareTo(y.ClassName);
                }
                else if (sortKey == StringTable.pmb())
                {
                    index = x.BatchNo.CompareTo(y.BatchNo);
                }
                else if (sortKey == StringTable.omm())
                {
                    // The arguments are swapped so that the newest EntryDate sorts first.
                    index = y.EntryDate.CompareTo(x.EntryDate);
                }
                else if (sortKey == StringTable.nur())
                {
                    var xTable = CandidateRepository.CandidatesByRegno[x.Regno];
                    var yTable = CandidateRepository.CandidatesByRegno[y.Regno];
                    index = xTable.Name.CompareTo(yTable.Name);
                }
                else if (sortKey == StringTable.olq())
                {
                    // Higher score comes first, and equal scores go by fewer total seconds. For
                    // example, (80, 120s) against (80, 90s) puts the 90s result first, and (90,
                    // 300s) against (80, 60s) puts the 90 first regardless of time.
                    var xDuration = testDurations[x.TestCode];
                    var yDuration = testDurations[y.TestCode];
                    if (xDuration.Key == yDuration.Key) index = xDuration.Value.CompareTo(yDuration.Value);
                    else index = yDuration.Key.CompareTo(xDuration.Key);
                }
                
                return index;
            });
            return newResults;
        }
        
        public List<Dictionary<string, object>> BuildResultRows(List<ResultTable> results)
        {
            List<Dictionary<string, object>> dictionaryList = new List<Dictionary<string, object>>();
            // One store decodes all rows, and each decode reads the scoring settings afresh.
            SubmissionStore store = new SubmissionStore();
            foreach (ResultTable resultTable in results)
            {
                Dictionary<string, object> dictionary = new Dictionary<string, object>();
                CandidateTable candidateTable = CandidateRepository.CandidatesByRegno[resultTable.Regno];
                QuizSession session = store.DecodeResult(resultTable);
                dictionary[StringTable.pmc()] = (object)resultTable.Regno;
                dictionary[StringTable.GetString336()] = (object)candidateTable.Name;
                dictionary[StringTable.oxt()] = (object)resultTable.ClassName;
                dictionary[StringTable.pmd()] = (object)resultTable.BatchNo;
                dictionary[StringTable.onm()] = (object)session.GetCurrentScoreInt();
                dictionary[StringTable.pme()] = (object)session.GetMaxScoreInt();
                // The total seconds are passed as text to TimeConverter.Tohms.
                dictionary[StringTable.pmf()] = (object)TimeConverter.Tohms(session.GetTotalSeconds().ToString());
                dictionary[StringTable.pmg()] = (object)session.GetCorrectCount();
                // Per-question lists are flattened into strings joined by the GetString272
                // separator, so each row holds only scalar values.
                dictionary[StringTable.pfs()] = (object)string.Join(StringTable.GetString272(), (IEnumerable<string>)session.GetQuestionKeys());
                dictionary[StringTable.pmh()] = (object)string.Join<int>(StringTable.GetString272(), (IEnumerable<int>)session.GetCorrectCounts());
                dictionary[StringTable.pmi()] = (object)string.Join<int>(StringTable.GetString272(), (IEnumerable<int>)session.GetTertiaryCounts());
                dictionary[StringTable.pmj()] = (object)string.Join(StringTable.GetString272(), (IEnumerable<string>)session.GetSecondaryPairs());
                // Malpractice fields are copied as stored; they keep their defaults when
                // SubmitTestAnswers recorded no entries.
                dictionary[StringTable.pmk()] = (object)resultTable.MalpracticeCount;
                dictionary[StringTable.pml()] = (object)resultTable.Malpractices;
                dictionaryList.Add(dictionary);
            }
            return dictionaryList;
        }
    }
}
