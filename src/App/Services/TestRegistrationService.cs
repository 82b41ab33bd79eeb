/*
 * Validates and normalises test-registration rows, imports them from spreadsheets and submits them
 * to a server. ValidateTestEntry checks one TestTable against the candidate repository, the
 * accreditation list, the API service's content links and each subject's question codes. It
 * rewrites the row's fields in place and fills in defaults. ValidateTestEntries runs it over a
 * list, stops at the first failure and returns the same list as payload. ImportTestsFromExcel
 * reads a sheet in the background, validates it and only then passes the rows to
 * TestTableRepository. SubmitTestBatch posts one record per test and passes the server's returned
 * map to AssignLicenses. One lazily created instance is shared through GetInstance.
 */
using Charting;
using Svg.Elements;
using MiniExcelLibs;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Data;
using System.Linq;
using TestCentre;

namespace App.Services
{
    internal class TestRegistrationService
    {
        /// <summary>
        /// Created on the first GetInstance call and reused after that.
        /// </summary>
        private static TestRegistrationService instance;

        /// <summary>
        /// The row argument is only inserted into messages. The entry is modified in place as
        /// checks pass, so a row that fails a later check keeps its earlier changes, such as the
        /// uppercased Regno or the Pending status.
        /// </summary>
        public OperationResult ValidateTestEntry(TestTable test, int row, bool keepCode = false)
        {
            if (string.IsNullOrEmpty(test.Regno))
            {
                return new OperationResult(false, string.Format(Support.StringTable.phx(), row));
            }

            // Normalised before the lookup so that, for example, " ab12 " is looked up as "AB12".
            test.Regno = test.Regno.Trim().ToUpper();
            if (!CandidateRepository.CandidatesByRegno.ContainsKey(test.Regno))
            {
                return new OperationResult(false, string.Format(Support.StringTable.phy(), row));
            }

            // A blank batch defaults to the current year as a string, and then has to pass the
            // same validator as supplied values.
            if (string.IsNullOrEmpty(test.BatchNo))
            {
                test.BatchNo = GetCurrentYear();
            }

            Alerts.FieldValidator batchValidator = Alerts.FieldValidator.CreateRegno(Support.StringTable.pmd(), false);
            if (!batchValidator.Validate(test.BatchNo))
            {
                return new OperationResult(false, string.Format(Support.StringTable.pmn(), row));
            }
            // The stored batch is the validator's transformed form, not the raw input.
            test.BatchNo = batchValidator.ApplyTransforms(test.BatchNo);

            test.Status = TestTable.PENDING_STATUS;
            // The shuffle flags accept only 0 or 1.
            if (test.ShuffleQuestion < 0 || test.ShuffleQuestion > 1)
            {
                return new OperationResult(false, string.Format(Support.StringTable.pyu(), row));
            }

            if (test.ShuffleOption < 0 || test.ShuffleOption > 1)
            {
                return new OperationResult(false, string.Format(Support.StringTable.pyv(), row));
            }

            // A blank accreditation becomes NONE before the list check, so blank always passes.
            if (string.IsNullOrEmpty(test.Accreditation))
            {
                test.Accreditation = TestTable.NONE_ACCREDITATION;
            }

            List<string> list = GetAccreditationOptions();
            // Trimmed and uppercased first because List.Contains compares exactly and the options
            // are held in that form.
            test.Accreditation = test.Accreditation.ToUpper().Trim();
            if (!list.Contains(test.Accreditation))
            {
                return new OperationResult(false, string.Format(Support.StringTable.pyw(), row));
            }

            if (string.IsNullOrEmpty(test.ContentCode))
            {
                return new OperationResult(false, string.Format(Support.StringTable.phz(), row));
            }

            // An existing code is kept only when keepCode is set and a code is present. Otherwise
            // a fresh 20-character code replaces it. ValidateTestEntries uses the default false,
            // so batch validation always issues new codes.
            if (keepCode && !string.IsNullOrEmpty(test.Code))
            {
                if (!Alerts.FieldValidator.CreateCode(Support.StringTable.pmo(), false).Validate(test.Code))
                {
                    return new OperationResult(false, string.Format(Support.StringTable.pmp(), row));
                }
            }
            else
            {
                test.Code = GenerateRandomCode();
            }

            // The content code is uppercased with one table string removed, and a suffix is
            // appended when a marker string is absent. Only then is it looked up in the link
            // dictionary.
            test.ContentCode = test.ContentCode.ToUpper().Replace(Support.StringTable.GetString27(), Support.StringTable.GetString11());
            Dictionary<string, Subject2> dictionary = ServiceLocator.GetApiService().GetAllLinks();
            if (!test.ContentCode.Contains(Support.StringTable.GetString8()))
            {
                test.ContentCode += Support.StringTable.ozt();
            }

            if (!dictionary.ContainsKey(test.ContentCode))
            {
                return new OperationResult(false, string.Format(Support.StringTable.pia(), row));
            }

            Subject2 subject = dictionary[test.ContentCode];
            var subjects = new List<string>();
            var seasons = new List<string>();
            var questionNumbers = new List<string>();
            if (string.IsNullOrEmpty(test.Subjects))
            {
                return new OperationResult(false, string.Format(Support.StringTable.pyx(), row));
            }

            if (string.IsNullOrEmpty(test.Seasons))
            {
                return new OperationResult(false, string.Format(Support.StringTable.pyy(), row));
            }

            if (string.IsNullOrEmpty(test.QuestionNumbers))
            {
                return new OperationResult(false, string.Format(Support.StringTable.pyz(), row));
            }

            // All three fields are split on the same separator and empty pieces are dropped. A
            // field that is only whitespace trims to an empty string and yields an empty list,
            // which the check below rejects.
            subjects = test.Subjects.Trim().Split(new string[1] { Support.StringTable.GetString33() }, StringSplitOptions.RemoveEmptyEntries).ToList();
            seasons = test.Seasons.Trim().Split(new string[1] { Support.StringTable.GetString33() }, StringSplitOptions.RemoveEmptyEntries).ToList();
            questionNumbers = test.QuestionNumbers.Trim().ToUpper().Split(new string[1] { Support.StringTable.GetString33() }, StringSplitOptions.RemoveEmptyEntries).ToList();
            if (subjects.Count == 0 || seasons.Count == 0 || questionNumbers.Count == 0)
            {
                return new OperationResult(false, string.Format(Support.StringTable.pza(), row));
            }

            // The subject count drives everything. Shorter season and question-number lists repeat
            // their last element, and longer ones are cut. For example, subjects A,B,C with
            // seasons X and numbers 5,10 become seasons X,X,X and numbers 5,10,10.
            int count = subjects.Count;
            List<string> list2 = new List<string>();
            List<string> list3 = new List<string>();
            for (int i = 0; i < count; i++)
            {
                subjects[i] = subjects[i].Trim();
                list2.Add(seasons[Math.Min(i, seasons.Count - 1)].Trim());
                list3.Add(questionNumbers[Math.Min(i, questionNumbers.Count - 1)].Trim());
            }

            seasons = list2;
            questionNumbers = list3;
            for (int k = 0; k < count; k++)
            {
                string text = subjects[k];
                string text2 = seasons[k];
                string text3 = questionNumbers[k];
                bool flag = false;
                // The match ignores case, and the subject's own spelling of the code replaces the
                // user's.
                foreach (string questionCode in subject.QuestionCodes)
                {
                    if (questionCode.Equals(text, StringComparison.OrdinalIgnoreCase))
                    {
                        subjects[k] = questionCode;
                        text = questionCode;
                        flag = true;
                        break;
                    }
                }

                if (!flag)
                {
                    return new OperationResult(false, string.Format(Support.StringTable.pzb(), text, row));
                }

                QuestionSet questionSet = subject.FindQuestion(text);
                flag = false;
                // The season is matched against the question set's file ids, ignoring case, and
                // the canonical spelling is stored. The loop does not break, so if several ids
                // match, the last one wins.
                foreach (string fileId in questionSet.FileIds)
                {
                    if (fileId.Equals(text2, StringComparison.OrdinalIgnoreCase))
                    {
                        seasons[k] = fileId;
                        text2 = fileId;
                        flag = true;
                    }
                }

                if (!flag)
                {
                    return new OperationResult(false, string.Format(Support.StringTable.pzc(), text2, row));
                }

                // Each question number must be an integer of at least 1, or equal (ignoring case)
                // to one fixed table string.
                if (int.TryParse(text3, out var result))
                {
                    if (result < 1)
                    {
                        return new OperationResult(false, string.Format(Support.StringTable.pzd(), result, row));
                    }
                }
                else if (!text3.Equals(Support.StringTable.oiz(), StringComparison.OrdinalIgnoreCase))
                {
                    return new OperationResult(false, string.Format(Support.StringTable.pzd(), result, row));
                }
            }

            // A positive start date is validated as text. Zero or a negative value is replaced by
            // a timestamp for one day before now, converted through TimeConverter.
            if (test.StartDate > 0)
            {
                Alerts.FieldValidator startDateValidator = Alerts.FieldValidator.CreateStartDate(Support.StringTable.owp(), false);
                if (!startDateValidator.Validate(test.StartDate.ToString()))
                {
                    return new OperationResult(false, string.Format(Support.StringTable.pmu(), row));
                }
            }
            else
            {
                test.StartDate = (int)TimeConverter.CSharpToPhPTime(DateTime.Now.AddDays(-1.0).ToFileTime());
            }

            // Same scheme as the start date, except the default deadline is 365 days from now.
            if (test.Deadline > 0)
            {
                Alerts.FieldValidator deadlineValidator = Alerts.FieldValidator.CreateDeadline(Support.StringTable.pmv(), false);
                if (!deadlineValidator.Validate(test.Deadline.ToString()))
                {
                    return new OperationResult(false, string.Format(Support.StringTable.pmw(), row));
                }
            }
            else
            {
                test.Deadline = (int)TimeConverter.CSharpToPhPTime(DateTime.Now.AddDays(365.0).ToFileTime());
            }

            // Joining the normalised lists back writes the canonical spellings and the padded
            // lengths into the row.
            test.Subjects = string.Join(Support.StringTable.GetString33(), subjects);
            test.Seasons = string.Join(Support.StringTable.GetString33(), seasons);
            test.QuestionNumbers = string.Join(Support.StringTable.GetString33(), questionNumbers);
            // The license is cleared here; SubmitTestBatch later hands the server's response to
            // AssignLicenses.
            test.License = Support.StringTable.GetString11();
            // The entry date is stamped only when every check has passed.
            test.EntryDate = (int)TimeConverter.PhpNowTimestamp();
            return new OperationResult(true, Support.StringTable.pif());
        }

        public OperationResult ValidateTestEntries(List<TestTable> tests)
        {
            if (tests.Count == 0)
            {
                return new OperationResult(false, Support.StringTable.pze());
            }

            // Numbering starts at 1 and counts positions in the list given. After an import
            // filters out rows, this can differ from the spreadsheet row.
            int row = 0;
            foreach (TestTable item in tests)
            {
                row++;
                OperationResult result = ValidateTestEntry(item, row);
                if (!result.IsSuccess())
                {
                    // Stops at the first failing row. Rows before it have already been normalised
                    // in place.
                    return new OperationResult(false, result.GetMessage() + Support.StringTable.pih());
                }
            }

            // The payload is the same list object, now holding the normalised rows.
            return new OperationResult(true, Support.StringTable.oxh(), tests);
        }

        public void ImportTestsFromExcel(string filePath, Action<OperationResult> callback)
        {
            // Reading and validating run in the background. The second lambda receives the result
            // of the first.
            Alerts.BackgroundRunner.RunInBackground<OperationResult>(() =>
            {
                // Rows with an empty Regno are dropped before validation, so blank sheet lines do
                // not fail the import. The start cell passed to MiniExcel comes from the string
                // table.
                List<TestTable> list = MiniExcel.Query<TestTable>(filePath, null, ExcelType.UNKNOWN, Support.StringTable.qgz(), null)
                    .Where(t => !string.IsNullOrEmpty(t.Regno))
                    .ToList();
                return ValidateTestEntries(list);
            }, result =>
            {
                // A validation failure goes to the callback unchanged and nothing is saved.
                if (!result.IsSuccess())
                {
                    callback?.Invoke(result);
                    return;
                }

                // The rows are saved only after every row has validated. It receives the
                // normalised rows.
                TestTableRepository.AddTests((List<TestTable>)result.GetPayload(), callback);
            });
        }

        /// <summary>
        /// An empty list is reported through the callback without sending a request.
        /// </summary>
        public void SubmitTestBatch(List<TestTable> tests, string batchKey, Action<OperationResult> callback)
        {
            if (tests.Count == 0)
            {
                callback?.Invoke(new OperationResult(false, Support.StringTable.pzf()));
            }
            else
            {
                // The request body holds the batch key plus a list with one dictionary per test.
                Dictionary<string, object> dictionary = new Dictionary<string, object>
                {
                    [Support.StringTable.oyk()] = batchKey
                };
                List<Dictionary<string, object>> value = new List<Dictionary<string, object>>();
                foreach (TestTable item in tests)
                {
                    Dictionary<string, object> dictionary2 = new Dictionary<string, object>();
                    dictionary2[Support.StringTable.onx()] = item.Regno;
                    dictionary2[Support.StringTable.ojn()] = item.Code;
                    // Stores how many subjects the row lists, not the subjects themselves.
                    dictionary2[Support.StringTable.pmz()] = item.SubjectList().Length;
                    // The whole row is also sent as JSON.
                    dictionary2[Support.StringTable.oig()] = JsonConvert.SerializeObject(item);
                    Dictionary<string, object> item2 = dictionary2;
                    value.Add(item2);
                }

                dictionary[Support.StringTable.pna()] = value;

                ServerApi request = new ServerApi();
                // The callback runs from the response handler. On success, the map read from the
                // response is passed to AssignLicenses, which also receives the callback. The map
                // is read under the same key used for each row's JSON.
                request.PostObject(dictionary, delegate (ApiResponse response) {
                    if (response.IsSuccess())
                    {
                        TestTableRepository.AssignLicenses(response.GetValue<Dictionary<string, string>>(Support.StringTable.oig()), callback);
                    }
                    else
                    {
                        OperationResult result = new OperationResult(false, response.GetMessageText());
                        callback?.Invoke(result);
                    }
                });
            }
        }

        /// <summary>
        /// Every key read below must be present in parameters, or the dictionary indexer throws.
        /// The two numbers go through Convert.ToInt32, which throws on values it cannot convert.
        /// </summary>
        public void SubmitTestBatchFromParameters(Dictionary<string, object> parameters, Action<OperationResult> callback)
        {
            // The first parameter is split into trimmed entries on the shared separator, with
            // empty entries dropped.
            List<string> list = parameters[Support.StringTable.onx()].ToString().Split(new string[1] { Support.StringTable.GetString33() }, StringSplitOptions.RemoveEmptyEntries).ToList();
            List<string> list2 = new List<string>();
            foreach (string item in list)
            {
                list2.Add(item.Trim());
            }

            string filterA = parameters[Support.StringTable.pmb()].ToString();
            string filterB = parameters[Support.StringTable.pij()].ToString();
            string filterC = parameters[Support.StringTable.pfo()].ToString();
            int numberA = Convert.ToInt32(parameters[Support.StringTable.oxb()]);
            int numberB = Convert.ToInt32(parameters[Support.StringTable.oxc()]);
            TestTableRepository.SearchTests(list2, filterA, filterB, filterC, numberA, numberB, callback);
        }

        public List<string> GetSubjectOptions()
        {
            return new List<string> { Support.StringTable.GetString56(), Support.StringTable.pvq(), Support.StringTable.pvs(), Support.StringTable.pvu(), Support.StringTable.pvw(), Support.StringTable.pvy(), Support.StringTable.pwa(), Support.StringTable.pwb(), Support.StringTable.pwd(), Support.StringTable.GetString161() };
        }

        /// <summary>
        /// These are exactly the values ValidateTestEntry accepts once the input is trimmed and
        /// uppercased.
        /// </summary>
        public List<string> GetAccreditationOptions()
        {
            return new List<string> { TestTable.NONE_ACCREDITATION, TestTable.MANUAL_ACCREDITATION, TestTable.BIOMETRICS_ACCREDITATION };
        }

        public static string GenerateRandomCode()
        {
            return Common.GetRandomCode(20);
        }

        public static TestRegistrationService GetInstance()
        {
            if (TestRegistrationService.instance == null)
            {
                TestRegistrationService.instance = new TestRegistrationService();
            }

            return TestRegistrationService.instance;
        }

        /// <summary>
        /// Uses the local clock.
        /// </summary>
        public static string GetCurrentYear()
        {
            return DateTime.Now.Year.ToString();
        }
    }
}
