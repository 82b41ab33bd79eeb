/*
 * Handles exam requests arriving from one test device and carries a candidate's test through its
 * life on that device: preparing a session, starting, saving answers on logout, submitting,
 * releasing the device, and fetching correction sheets for tests already submitted. Handle picks a
 * handler by request path. Every handler returns a dictionary holding a boolean under StatusKey, a
 * message under the GetString50 key and, on some paths, a payload under DataKey. Handlers share
 * state through the inherited Device and through each TestTable's LastDeviceCode, which ties a
 * test to one device; both are written back with DeviceRepository.UpsertDevice and
 * TestTableRepository.TryUpdateTest. PrepareCandidateTest binds a test to the device, StartExam
 * marks it ongoing, SaveAnswers and ReleaseDevice unbind it, and CompleteExam submits it, so the
 * device-conflict check in PrepareCandidateTest depends on those later handlers clearing
 * LastDeviceCode.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using Alerts;
using App.Services;
using Charting;
using Support;
using TestCentre;
using ReportBuilder = App.Services.ReportBuilder;

namespace App.Views
{
    /// <summary>
    /// Serves requests for a single device; Device, inherited from DeviceCommand, is the record
    /// that each handler reads, changes and persists.
    /// </summary>
    internal class DeviceRequestHandler : DeviceCommand
    {
        public DeviceRequestHandler(DeviceTable device) : base(device)
        {
        }

        /// <summary>
        /// Compares requestPath case-insensitively against the StringTable paths in turn, and the
        /// first match wins, so a path that differs from PrepareTestRequest only in letter case
        /// still reaches PrepareCandidateTest.
        /// </summary>
        public override Dictionary<string, object> Handle(string requestPath, Dictionary<string, object> paramMap)
        {
            if (requestPath.Equals(StringTable.PrepareTestRequest(), StringComparison.OrdinalIgnoreCase))
            {
                return PrepareCandidateTest(paramMap);
            }
            if (requestPath.Equals(StringTable.StartExamRequest(), StringComparison.OrdinalIgnoreCase))
            {
                return StartExam(paramMap);
            }
            if (requestPath.Equals(StringTable.ReleaseDeviceRequest(), StringComparison.OrdinalIgnoreCase))
            {
                return ReleaseDevice(paramMap);
            }
            if (requestPath.Equals(StringTable.SaveAnswersRequest(), StringComparison.OrdinalIgnoreCase))
            {
                return SaveAnswers(paramMap);
            }
            if (requestPath.Equals(StringTable.CompleteExamRequest(), StringComparison.OrdinalIgnoreCase))
            {
                return CompleteExam(paramMap);
            }
            if (requestPath.Equals(StringTable.ListCorrectableTestsRequest(), StringComparison.OrdinalIgnoreCase))
            {
                return ListCorrectableTests(paramMap);
            }
            if (requestPath.Equals(StringTable.CorrectionResultRequest(), StringComparison.OrdinalIgnoreCase))
            {
                return GetCorrectionResult(paramMap);
            }

            // Any path not matched above gets a failure status with UnrelatedRequestMessage and no
            // data entry.
            return new Dictionary<string, object> {
                { StringTable.StatusKey(), false }, { StringTable.GetString50(), StringTable.UnrelatedRequestMessage() }
            };
        }

        /// <summary>
        /// Finds the candidate, chooses the first test that still needs work, refuses it when it is
        /// bound to another device or its content is missing, then returns test info, session and
        /// settings, either resuming a stored unsubmitted session or creating and saving a new one.
        /// </summary>
        public Dictionary<string, object> PrepareCandidateTest(Dictionary<string, object> args)
        {
            var result = new Dictionary<string, object>();
            // A request without a regno fails before any lookup takes place.
            if (!args.ContainsKey(StringTable.RegnoKey()))
            {
                result[StringTable.StatusKey()] = false;
                result[StringTable.GetString50()] = StringTable.NoRegnoMessage();
                return result;
            }
            // The regno is uppercased before it reaches FindCandidate, LoadTests and the notices,
            // so "ab12" and "AB12" take the same path.
            var regno = args[StringTable.RegnoKey()].ToString().ToUpper();
            var getCandidateResult = App.Services.CandidateRepository.FindCandidate(regno);
            if (!getCandidateResult.IsSuccess())
            {
                result[StringTable.StatusKey()] = false;
                result[StringTable.GetString50()] = getCandidateResult.GetMessage();
                return result;
            }

            var candidate = getCandidateResult.GetPayload() as CandidateTable;
            var store = new SubmissionStore();
            List<TestTable> tests = store.LoadTests(regno, true);
            // With no tests loaded, the call fails with NoTestFoundMessage and nothing is changed.
            if (tests.Count == 0)
            {
                result[StringTable.StatusKey()] = false;
                result[StringTable.GetString50()] = StringTable.NoTestFoundMessage();
                return result;
            }

            TestTable testRecord = null;
            ExamSession session = null;
            // Walks the tests in their loaded order. A pending test is taken at once, with no
            // session. Otherwise the stored session is loaded: if it exists and is Submitted, the
            // test is submitted through SubmitTest and the walk goes on, and if not, that test is
            // taken with its session, which may be null. Example: tests [A whose session is
            // submitted, B pending] gives A submitted and B chosen with session null.
            foreach (TestTable test in tests)
            {
                if (test.IsPending())
                {
                    testRecord = test;
                    // Clears any session left over from an earlier submitted test; without this, a
                    // pending test would be served another test's session in the resume branch
                    // below.
                    session = null;
                    break;
                }
                session = store.LoadSession(test.Code);
                if (session != null && session.Submitted)
                {
                    store.SubmitTest(test, StringTable.SubmitSource());
                }
                else
                {
                    testRecord = test;
                    break;
                }
            }
            // This is reached only when every loaded test had a submitted session.
            if (testRecord == null)
            {
                result[StringTable.StatusKey()] = false;
                result[StringTable.GetString50()] = StringTable.NoTestFoundMessage();
                return result;
            }
            if (testRecord.IsPostedOnline())
            {
                result[StringTable.StatusKey()] = false;
                result[StringTable.GetString50()] = StringTable.TestAlreadyPostedMessage();
                return result;
            }

            // The preview count goes up before the conflict check, so a refused attempt from
            // another device is still counted.
            DeviceTestRepository.IncrementPreviewCount(testRecord, Device);
            // Refuses a test already bound to a different device. A test with an empty
            // LastDeviceCode, or one bound to this device, passes. The notice gives the candidate,
            // device name, seat and IP on the UI thread.
            if (!string.IsNullOrEmpty(testRecord.LastDeviceCode) && !testRecord.LastDeviceCode.Equals(Device.Code))
            {
                result[StringTable.StatusKey()] = false;
                result[StringTable.GetString50()] = StringTable.TestOnOtherDeviceMessage();
                var noticeData = new Dictionary<string, string>();
                noticeData[StringTable.NoticeTypeKey()] = StringTable.DeviceConflictNotice();
                string notice = string.Concat(new string[] {
                    StringTable.CandidatePrefix(), regno, StringTable.OnDevicePart(), Device.Name,
                    StringTable.SeatPart(), Device.SeatNumber, StringTable.IpPart(), Device.Ip, StringTable.ConflictSuffix()
                });
                PushNotification.ShowOnUiThread(StringTable.DeviceConflictTitle(), notice, noticeData, false);
                return result;
            }

            // Looks up content by the test's ContentCode; when it is null the candidate is refused
            // and a missing-content notice is raised with the same device details.
            Subject2 subject = ServiceLocator.GetApiService().FindLink(testRecord.ContentCode);
            if (subject == null)
            {
                result[StringTable.StatusKey()] = false;
                result[StringTable.GetString50()] = StringTable.ContentNotFoundMessage();
                var noticeData = new Dictionary<string, string>();
                noticeData[StringTable.NoticeCategoryKey()] = StringTable.MissingContentNotice();
                string notice = string.Concat(new string[] {
                    StringTable.CandidatePrefix(), regno, StringTable.ContentPart(), testRecord.ContentCode,
                    StringTable.DevicePart(), Device.Name, StringTable.SeatPart(), Device.SeatNumber,
                    StringTable.IpPart(), Device.Ip, StringTable.ContentHintPart(), testRecord.ContentCode, StringTable.ContentHintSuffix()
                });
                PushNotification.ShowOnUiThread(StringTable.MissingContentTitle(), notice, noticeData, false);
                return result;
            }

            // The sync service, typed here as Charting.CandidateRepository, is used only to fetch
            // the candidate photo as base64.
            Charting.CandidateRepository photoRepository = ServiceLocator.GetSyncService();
            var testInfo = new TestInfo();
            testInfo.Code = testRecord.Code;
            testInfo.CandidateName = candidate.Name;
            testInfo.Duration = testRecord.Duration;
            // The title is the parent's name followed by UnlockedSuffix when the subject is
            // unlocked, or by GetString11 otherwise.
            testInfo.ExamTitle = string.Concat(subject.Parent.Name, subject.GetIsUnlocked() ? StringTable.UnlockedSuffix() : StringTable.GetString11());
            testInfo.Regno = testRecord.Regno;
            testInfo.ShuffleQuestion = testRecord.IsShuffleQuestion();
            testInfo.ShuffleOption = testRecord.IsShuffleOption();
            testInfo.Photo = photoRepository.GetPhotoBase64(candidate, false, false);
            // TestSettings is built from a new ServerSettings(true), while the response's
            // ServerSettingsKey entry uses the shared GetInstance, so the two may come from
            // different sources.
            var serverSettings = new ServerSettings(true);
            var testSettings = new TestSettings(serverSettings.ToArray());
            var resultData = new Dictionary<string, object>();
            var questionCounts = new Dictionary<string, int>();

            // Resume branch: the stored unsubmitted session is returned without being saved again.
            // The counts are keyed by SubjectName, so a later section with the same name
            // overwrites an earlier count.
            if (session != null)
            {
                foreach (Quiz quiz in session.Sections.Values)
                {
                    questionCounts[quiz.SubjectName] = quiz.GetItemCount();
                }
                testInfo.SubjectQuestionMap = questionCounts;
                // Binds the test to this device; the conflict check above uses this value to
                // refuse later requests from other devices.
                testRecord.LastDeviceCode = Device.Code;
                TestTableRepository.TryUpdateTest(testRecord);
                resultData[StringTable.TestInfoKey()] = testInfo;
                resultData[StringTable.SessionKey()] = session.ToDictionary(true);
                resultData[StringTable.SettingsKey()] = testSettings.ToDictionary();
                resultData[StringTable.ServerSettingsKey()] = ServerSettings.GetInstance().ToArray();
                result[StringTable.StatusKey()] = true;
                result[StringTable.GetString50()] = StringTable.GetString53();
                result[StringTable.DataKey()] = resultData;
                return result;
            }

            // Creates a fresh session using the settings' Mode; if this returns null, the test is
            // neither bound nor saved.
            session = store.CreateSession(testRecord, testSettings.Mode);
            if (session == null)
            {
                result[StringTable.StatusKey()] = false;
                result[StringTable.GetString50()] = StringTable.ContentNotFoundMessage();
                return result;
            }
            foreach (Quiz quiz in session.Sections.Values)
            {
                questionCounts[quiz.SubjectName] = quiz.GetItemCount();
            }
            // Stores the new session under the test code. While IsPending() stays true for this
            // test, each call takes the pending branch and creates a fresh session instead of
            // loading this one.
            store.SaveSession(testRecord.Code, session, true);
            testInfo.SubjectQuestionMap = questionCounts;
            testRecord.LastDeviceCode = Device.Code;
            TestTableRepository.TryUpdateTest(testRecord);
            resultData[StringTable.TestInfoKey()] = testInfo;
            resultData[StringTable.SessionKey()] = session.ToDictionary(true);
            resultData[StringTable.SettingsKey()] = testSettings.ToDictionary();
            resultData[StringTable.ServerSettingsKey()] = ServerSettings.GetInstance().ToArray();
            result[StringTable.StatusKey()] = true;
            result[StringTable.GetString50()] = StringTable.GetString53();
            result[StringTable.DataKey()] = resultData;
            return result;
        }

        /// <summary>
        /// Unbinds the test and the device from each other. args must contain TestCodeKey, because
        /// the dictionary indexer throws KeyNotFoundException otherwise.
        /// </summary>
        public Dictionary<string, object> ReleaseDevice(Dictionary<string, object> args)
        {
            var result = new Dictionary<string, object>();
            var resultData = new Dictionary<string, object>();
            // The data dictionary is attached first, so every return carries the current server
            // settings under DataKey.
            result[StringTable.DataKey()] = resultData;
            resultData[StringTable.ServerSettingsKey()] = ServerSettings.GetInstance().ToArray();

            var testCode = args[StringTable.TestCodeKey()].ToString();
            TestTable testRecord = TestTableRepository.FindTestByCode(testCode);
            // Only a test still pending has its SubmissionStore entry removed; a started test
            // keeps its stored data.
            if (testRecord.IsPending())
            {
                var store = new SubmissionStore();
                store.RemoveEntry(testCode);
            }
            // Both sides of the binding are set to GetString11, and the test is saved before the
            // device.
            Device.LastTestCode = StringTable.GetString11();
            testRecord.LastDeviceCode = StringTable.GetString11();
            TestTableRepository.TryUpdateTest(testRecord);
            DeviceRepository.UpsertDevice(Device);

            result[StringTable.StatusKey()] = true;
            result[StringTable.GetString50()] = StringTable.GetString53();
            return result;
        }

        /// <summary>
        /// Marks the exam as under way without checking the current status: it binds test and
        /// device, sets OngoingExam to 1 and the test's Status to ONGOING_STATUS, optionally stores
        /// a candidate image, then persists and increments the start count.
        /// </summary>
        public Dictionary<string, object> StartExam(Dictionary<string, object> inArgs)
        {
            var result = new Dictionary<string, object>();
            var resultData = new Dictionary<string, object>();
            result[StringTable.DataKey()] = resultData;
            resultData[StringTable.ServerSettingsKey()] = ServerSettings.GetInstance().ToArray();

            var testCode = inArgs[StringTable.TestCodeKey()].ToString();
            TestTable testRecord = TestTableRepository.FindTestByCode(testCode);
            testRecord.LastDeviceCode = Device.Code;
            Device.LastTestCode = testCode;
            Device.LastRegno = testRecord.Regno;
            Device.OngoingExam = 1;
            testRecord.Status = TestTable.ONGOING_STATUS;

            // A failure while decoding or saving the image is swallowed, so the start below is
            // still persisted. The image is stored under the regno and test code, dated with the
            // local time.
            try
            {
                if (inArgs.ContainsKey(StringTable.CandidateImageKey()))
                {
                    var candidateRegno = testRecord.Regno;
                    Image candidateImage = CustomGraphics.Base64StringToImage(inArgs[StringTable.CandidateImageKey()].ToString());
                    ImageStore.SaveDatedImage(candidateRegno, testCode, DateTime.Now, candidateImage);
                }
            }
            catch (Exception) { }
            // Persistence happens only after the image attempt: the test first, then the device,
            // then the start counter.
            TestTableRepository.TryUpdateTest(testRecord);
            DeviceRepository.UpsertDevice(Device);
            DeviceTestRepository.IncrementStartCount(testRecord, Device);

            result[StringTable.StatusKey()] = true;
            result[StringTable.GetString50()] = StringTable.GetString53();
            return result;
        }

        /// <summary>
        /// Treats the request as a logout. The device is cleared of its test, OngoingExam is set to
        /// 0 and the logout count goes up, all before the submitted check, so a logout after
        /// submission is still recorded. Answers are then stored and the test is unbound.
        /// </summary>
        public Dictionary<string, object> SaveAnswers(Dictionary<string, object> inArgs)
        {
            var result = new Dictionary<string, object>();
            var resultData = new Dictionary<string, object>();
            result[StringTable.DataKey()] = resultData;
            resultData[StringTable.ServerSettingsKey()] = ServerSettings.GetInstance().ToArray();

            TestTable testRecord = TestTableRepository.FindTestByCode(inArgs[StringTable.TestCodeKey()].ToString());
            Device.LastRegno = testRecord.Regno;
            Device.LastTestCode = StringTable.GetString11();
            Device.OngoingExam = 0;
            DeviceRepository.UpsertDevice(Device);
            DeviceTestRepository.IncrementLogoutCount(testRecord, Device);
            // For a test that is already submitted, success is returned without touching the
            // stored answers or LastDeviceCode.
            if (testRecord.HasSubmitted())
            {
                result[StringTable.StatusKey()] = true;
                result[StringTable.GetString50()] = StringTable.GetString53();
                return result;
            }

            var store = new SubmissionStore();
            // Answers are read from AnswersKey, the same key that CompleteExam reads for the full
            // session.
            var answers = JsonListHelper.GetValue<Dictionary<string, object>>(inArgs, StringTable.AnswersKey());
            try
            {
                // When SaveData returns false, LastDeviceCode is left unchanged, so the test stays
                // bound to this device and other devices are still refused by the conflict check.
                if (!store.SaveData(testRecord.Code, answers))
                {
                    result[StringTable.StatusKey()] = false;
                    result[StringTable.GetString50()] = StringTable.SaveFailedMessage();
                    return result;
                }
                // Unbinds the test only after a successful save, which lets another device take it
                // over through PrepareCandidateTest.
                testRecord.LastDeviceCode = StringTable.GetString11();
                TestTableRepository.TryUpdateTest(testRecord);
                result[StringTable.StatusKey()] = true;
                result[StringTable.GetString50()] = StringTable.GetString53();
            }
            catch
            {
                // An exception during saving reports SaveErrorMessage and leaves the binding in
                // place.
                result[StringTable.StatusKey()] = false;
                result[StringTable.GetString50()] = StringTable.SaveErrorMessage();
            }
            return result;
        }

        /// <summary>
        /// Final submission. The checks run in order: an already submitted test returns success
        /// with AlreadySubmittedMessage, so repeated calls change nothing, and a pending test fails
        /// with NotStartedMessage. Only a started, unsubmitted test is rebuilt, saved and
        /// submitted.
        /// </summary>
        public Dictionary<string, object> CompleteExam(Dictionary<string, object> inArgs)
        {
            var result = new Dictionary<string, object>();
            var resultData = new Dictionary<string, object>();
            result[StringTable.DataKey()] = resultData;
            resultData[StringTable.ServerSettingsKey()] = ServerSettings.GetInstance().ToArray();

            var testCode = inArgs[StringTable.TestCodeKey()].ToString();
            TestTable testRecord = TestTableRepository.FindTestByCode(testCode);
            if (testRecord.HasSubmitted())
            {
                result[StringTable.StatusKey()] = true;
                result[StringTable.GetString50()] = StringTable.AlreadySubmittedMessage();
                return result;
            }
            if (testRecord.IsPending())
            {
                result[StringTable.StatusKey()] = false;
                result[StringTable.GetString50()] = StringTable.NotStartedMessage();
                return result;
            }

            var store = new SubmissionStore();
            var sessionData = JsonListHelper.GetValue<Dictionary<string, object>>(inArgs, StringTable.AnswersKey());
            try
            {
                // As in StartExam, an optional candidate image is saved and any failure is
                // ignored, so the submission goes ahead.
                if (inArgs.ContainsKey(StringTable.CandidateImageKey()))
                {
                    var candidateRegno = testRecord.Regno;
                    Image candidateImage = CustomGraphics.Base64StringToImage(inArgs[StringTable.CandidateImageKey()].ToString());
                    ImageStore.SaveDatedImage(candidateRegno, testCode, DateTime.Now, candidateImage);
                }
            }
            catch (Exception) { }

            try
            {
                // Rebuilds the session from the posted data. One with no sections fails with
                // EmptySessionMessage before anything is stored.
                var session = new ExamSession(sessionData);
                if (!session.HasSections)
                {
                    result[StringTable.StatusKey()] = false;
                    result[StringTable.GetString50()] = StringTable.EmptySessionMessage();
                    return result;
                }
                // The session is saved before it is submitted. If SubmitTestAnswers then fails,
                // the saved session remains while the test and device are left unchanged.
                if (!store.SaveSession(testRecord.Code, session, true))
                {
                    result[StringTable.StatusKey()] = false;
                    result[StringTable.GetString50()] = StringTable.SubmitFailedMessage();
                    return result;
                }
                if (!store.SubmitTestAnswers(testRecord, session, StringTable.SubmitSource(), null))
                {
                    result[StringTable.StatusKey()] = false;
                    result[StringTable.GetString50()] = StringTable.SubmitFailedMessage();
                    return result;
                }
                // Device statistics change only after a successful submit. Because a repeated call
                // returns early on HasSubmitted, TestCount rises by one per test.
                Device.TestCount++;
                Device.LastRegno = testRecord.Regno;
                Device.LastTestCode = StringTable.GetString11();
                Device.OngoingExam = 0;
                DeviceRepository.UpsertDevice(Device);
                DeviceTestRepository.IncrementSubmitCount(testRecord, Device);
                result[StringTable.StatusKey()] = true;
                result[StringTable.GetString50()] = StringTable.SubmittedMessage();
                return result;
            }
            catch (Exception ex)
            {
                // Any exception during rebuild, save or submit is reported as SubmitErrorPrefix
                // followed by the exception's stack trace.
                result[StringTable.StatusKey()] = false;
                result[StringTable.GetString50()] = string.Concat(StringTable.SubmitErrorPrefix(), ex.StackTrace);
                return result;
            }
        }

        /// <summary>
        /// Lists a candidate's submitted tests as code and subjects, provided the
        /// TestEnableCorrectionDownload server setting allows it.
        /// </summary>
        public Dictionary<string, object> ListCorrectableTests(Dictionary<string, object> inArgs)
        {
            var result = new Dictionary<string, object>();
            if (!ServerSettings.GetInstance().TestEnableCorrectionDownload)
            {
                result[StringTable.StatusKey()] = false;
                result[StringTable.GetString50()] = StringTable.CorrectionDisabledMessage();
                return result;
            }
            var regno = inArgs[StringTable.RegnoKey()].ToString();
            // Unlike PrepareCandidateTest, the regno is not uppercased here, so it must match a
            // CandidatesByRegno key exactly.
            if (!App.Services.CandidateRepository.CandidatesByRegno.ContainsKey(regno))
            {
                result[StringTable.StatusKey()] = false;
                result[StringTable.GetString50()] = StringTable.CandidateNotFoundMessage();
                return result;
            }

            var tests = TestTableRepository.ListSubmittedTests(regno, 100);
            // A candidate with no submitted tests gets NoTestsMessage and no data entry.
            if (tests.Count == 0)
            {
                result[StringTable.StatusKey()] = false;
                result[StringTable.GetString50()] = StringTable.NoTestsMessage();
                return result;
            }
            var scripts = new List<Dictionary<string, string>>();
            foreach (var testRecord in tests)
            {
                var script = new Dictionary<string, string>();
                script[StringTable.CodeKey()] = testRecord.Code;
                script[StringTable.SubjectsKey()] = testRecord.Subjects;
                scripts.Add(script);
            }

            result[StringTable.StatusKey()] = true;
            result[StringTable.GetString50()] = StringTable.GetString53();
            result[StringTable.DataKey()] = scripts;
            return result;
        }

        /// <summary>
        /// Returns correction sheets for one submitted test. It has the same setting and candidate
        /// checks as ListCorrectableTests, and then requires that the result belong to that
        /// candidate and that its session is still stored.
        /// </summary>
        public Dictionary<string, object> GetCorrectionResult(Dictionary<string, object> inArgs)
        {
            var result = new Dictionary<string, object>();
            if (!ServerSettings.GetInstance().TestEnableCorrectionDownload)
            {
                result[StringTable.StatusKey()] = false;
                result[StringTable.GetString50()] = StringTable.CorrectionDisabledMessage();
                return result;
            }
            var regno = inArgs[StringTable.RegnoKey()].ToString();
            if (!App.Services.CandidateRepository.CandidatesByRegno.ContainsKey(regno))
            {
                result[StringTable.StatusKey()] = false;
                result[StringTable.GetString50()] = StringTable.CandidateNotFoundMessage();
                return result;
            }

            ResultTable results = ResultService.FindByTestCode(inArgs[StringTable.CodeKey()].ToString());
            // The owner check ignores case: regno "ab1" with a result Regno of "AB1" passes. A
            // code that belongs to another candidate gets the same ResultNotFoundMessage as a
            // missing result.
            if (results == null || !string.Equals(results.Regno, regno, StringComparison.OrdinalIgnoreCase))
            {
                result[StringTable.StatusKey()] = false;
                result[StringTable.GetString50()] = StringTable.ResultNotFoundMessage();
                return result;
            }
            var store = new SubmissionStore();
            ExamSession session = store.LoadSession(results.TestCode);
            if (session == null)
            {
                result[StringTable.StatusKey()] = false;
                result[StringTable.GetString50()] = StringTable.ResultNotFoundMessage();
                return result;
            }

            var renderedSheets = new Dictionary<string, string>();
            // Builds one sheet per section key with ReportBuilder.BuildTestSection, and the data
            // maps each section key to its sheet.
            foreach (string subject in session.SectionKeys)
            {
                string renderedSheet = ReportBuilder.BuildTestSection(session, subject, results.Regno, true);
                renderedSheets[subject] = renderedSheet;
            }

            result[StringTable.StatusKey()] = true;
            result[StringTable.GetString50()] = StringTable.GetString53();
            result[StringTable.DataKey()] = renderedSheets;
            return result;
        }
    }
}
