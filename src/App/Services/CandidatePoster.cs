/*
 * Uploads candidates' test sessions and photos to a server in batches, marks the uploaded tests as
 * posted online, and later downloads returned submissions and images into local storage.
 * StartPosting resets the shared position and result lists, then starts PostNextBatch.
 * PostNextBatch handles the next slice of the candidate list and, once that batch's upload
 * completes or is skipped, calls itself again until every candidate has been read. It then reports
 * the totals through one callback. DownloadSubmissions syncs with the server, runs
 * ImportSubmissions in the background, and reports the regnos and image names it handled back
 * through SubmitLists.
 */
using App.Texts;
using Alerts;
using Charting;
using Lib;
using Newtonsoft.Json;
using Svg.Elements;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using TestCentre;
using ControlFactory = Charting.ControlFactory;

namespace App.Services {
    internal class CandidatePoster {
        /// <summary>
        /// Position of the next candidate to read from candidates; PostNextBatch advances it before
        /// the batch is uploaded.
        /// </summary>
        private int index = 0;
        /// <summary>
        /// Holds the list passed to StartPosting itself, not a copy, so changes the caller makes to
        /// it while posting runs affect the batches.
        /// </summary>
        private List<CandidateTable> candidates = new List<CandidateTable>();
        /// <summary>
        /// Candidates from batches the server accepted; StartPosting clears it, and the final
        /// message counts it.
        /// </summary>
        private List<CandidateTable> uploaded = new List<CandidateTable>();
        /// <summary>
        /// Tests from accepted batches, appended together with their candidates in OnBatchPosted.
        /// </summary>
        private List<TestTable> uploadedTests = new List<TestTable>();
        /// <summary>
        /// Largest batch size; for example, 25 candidates are posted as batches of 10, 10 and 5.
        /// </summary>
        private int loadingStep = 10;
        public CandidatePoster() {
        }
        /// <summary>
        /// Returns before any upload finishes because PostNextBatch is not awaited. LoadResults
        /// runs once after the last batch: on success it shows a notification and invokes callback,
        /// and on failure it shows a dialog and skips callback.
        /// </summary>
        public void StartPosting(List<CandidateTable> candidates, Action callback) {
            this.candidates = candidates;
            this.uploaded.Clear();
            index = 0;
            PostNextBatch(LoadResults);

            void LoadResults(OperationResult result) {
                if (result.IsSuccess()) {
                    Notifier.ShowNotification(ResultTexts.result_import, result.GetMessage(), null);
                    callback?.Invoke();
                } else {
                    ControlFactory.ShowMessageDialog(result.GetMessage(), ResultTexts.result_import, ResultTexts.empty, null, null);
                }
            }
        }
        /// <summary>
        /// False straight away for an empty list, so posting then reports "no new result" without
        /// contacting the server.
        /// </summary>
        public bool HasPending() {
            return index < candidates.Count;
        }
        private async Task PostNextBatch(Action<OperationResult> callback) {
            if(!HasPending()) {
                string message = ResultTexts.empty;
                bool success = false;
                // The plural suffix depends on the total number of candidates, not on how many
                // were uploaded.
                string plural = candidates.Count > 1 ? ResultTexts.s : ResultTexts.empty;
                // With no accepted batch the result is a failure; otherwise, for example, 18 of 25
                // uploaded gives a success message formatted with 18 and 25.
                if(uploaded.Count == 0) {
                    message = ResultTexts.no_new_result_uploaded + plural;
                } else {
                    message = string.Format(ResultTexts.results_uploaded_out_of_max, uploaded.Count, candidates.Count, plural);
                    success = true;
                }
                callback?.Invoke(new OperationResult(success, message, null));
            } else {
                // Clamps the last batch; with 25 candidates and index 20 this gives min(10, 5) =
                // 5.
                int count = Math.Min(loadingStep, this.candidates.Count - index);
                // This local list shadows the field and holds only the current batch.
                List<CandidateTable> candidates = this.candidates.GetRange(index, count);

                // Advanced first so the progress text shows the batch's end position, e.g. "20 of
                // 25" for the second batch.
                index += count;

                string progressId = StatusPanel.GetInstance().AddItem(
                    string.Format(ResultTexts.uploading_candidate_results_progress, index, this.candidates.Count),
                    TestCentre.Properties.Resources.upload,
                    ItemAlignment.Center,
                    null
                );
                // Batch-local lists that shadow the fields; they are merged into the fields only
                // if the server accepts this batch.
                List<CandidateTable> uploaded = new List<CandidateTable>();
                List<TestTable> uploadedTests = new List<TestTable>();
                ContentStore contentStore = ServiceLocator.GetApiService();
                Charting.CandidateRepository candidateRepository = ServiceLocator.GetSyncService();
                ServerSettings settings = new ServerSettings(true);
                var contents = new List<Dictionary<string, object>>();
                SubmissionStore store = new SubmissionStore();
                Dictionary<string, string> files = new Dictionary<string, string>();
                // Runs on a worker thread and yields the path of a zip of photos, or an empty
                // string when no candidate in the batch qualified.
                string content = await Task.Run(() => {
                    foreach (var candidate in candidates) {
                        // Only the first stored test of a candidate is posted; a candidate with no
                        // tests is skipped.
                        List<TestTable> tests = store.LoadTests(candidate.Regno, false);
                        if (tests.Count == 0) {
                            continue;
                        }
                        TestTable test = tests[0];
                        Subject2 link = contentStore.FindLink(test.ContentCode);
                        // A candidate is skipped when the test's content link is not found or its
                        // regno is absent from CandidatesByRegno.
                        if (link == null || !CandidateRepository.CandidatesByRegno.ContainsKey(test.Regno)) {
                            continue;
                        }
                        var info = new TestInfo() {
                            Code = test.Code,
                            CandidateName = candidate.Name,
                            Duration = test.Duration,
                            ExamTitle = link.Parent.Name + (link.GetIsUnlocked() ? ResultTexts.flag_as_waec : ResultTexts.empty),
                            Regno = test.Regno,
                            ShuffleQuestion = test.IsShuffleQuestion(),
                            ShuffleOption = test.IsShuffleOption(),
                            Photo = candidateRepository.GetPhotoBase64(candidate, false, true)
                        };
                        // The same settings array goes into the session mode here and into the
                        // payload under _dat below.
                        TestSettings testSettings = new TestSettings(settings.ToArray());
                        ExamSession result = store.CreateSession(test, testSettings.Mode);
                        if (result != null) {
                            var subjectQuestionMap = new Dictionary<string, int>();
                            // Item counts are keyed by section subject name, so a later section
                            // with the same name overwrites an earlier count.
                            foreach(var subject in result.Sections.Values) {
                                subjectQuestionMap[subject.SubjectName] = subject.GetItemCount();
                            }
                            // Only a candidate whose session saved successfully gets into the
                            // payload, the file map and the batch lists.
                            if (store.SaveSession(test.Code, result, false)) {
                                info.SubjectQuestionMap = subjectQuestionMap;
                                var data = new Dictionary<string, object>();
                                data[ResultTexts.field_regno] = test.Regno;
                                data[ResultTexts.field_test_info] = info;
                                data[ResultTexts.field_test] = test;
                                data[ResultTexts.field_key] = testSettings.ToDictionary();
                                data[ResultTexts._dat] = settings.ToArray();
                                // The payload carries only the photo file name; the full path is
                                // kept in files so the archive entry can be given that same name.
                                var imagePath = store.GetLocalValue(test.Code);
                                data[ResultTexts.field_photo_file] = Path.GetFileName(imagePath);
                                contents.Add(data);
                                // Keyed by regno, so a repeated regno in a batch keeps only the
                                // last photo path.
                                files[test.Regno] = imagePath;
                                uploaded.Add(candidate);
                                uploadedTests.Add(test);
                            }
                        }
                    }
                    // The empty string tells the caller to skip the upload for this batch.
                    if (files.Count == 0) {
                        return ResultTexts.empty;
                    }
                    string tempArchive = Path.GetTempFileName();
                    // The zip path reuses the temporary file's name and directory with the zip
                    // extension.
                    string zip = Path.Combine(Path.GetDirectoryName(tempArchive), Path.GetFileNameWithoutExtension(tempArchive) + ResultTexts.extension_zip);
                    using (System.IO.Compression.ZipArchive archive = System.IO.Compression.ZipFile.Open(zip, System.IO.Compression.ZipArchiveMode.Create)) {
                        foreach(var regno in files.Keys) {
                            var imagePath = files[regno];
                            // Entries are named by file name only, matching field_photo_file in
                            // each payload entry.
                            archive.CreateEntryFromFile(imagePath, Path.GetFileName(imagePath));
                        }
                    }
                    return zip;
                });
                // For an empty batch, the progress item is removed and the next batch starts
                // without an upload; the call is not awaited.
                if (string.IsNullOrEmpty(content)) {
                    StatusPanel.GetInstance().RemoveItem(progressId);
                    PostNextBatch(callback);
                    return;
                }
                Dictionary<string, object> parameters = new Dictionary<string, object>();
                parameters[ResultTexts.field_upload] = contents;
                parameters[ResultTexts.field_centre_id] = settings.GetCentreId();
                // The zip name without extension is sent both as a parameter and as the upload
                // file's Name.
                parameters[ResultTexts.field_photo_file] = Path.GetFileNameWithoutExtension(content);
                UploadFile file = new UploadFile();
                file.FilePath = content;
                file.Name = Path.GetFileNameWithoutExtension(content);
                file.ContentType = ResultTexts.attachment_scores_zip;
                // The upload reports asynchronously through OnBatchPosted, which continues the
                // chain.
                new ServerApi().UploadBatch(new List<UploadFile>() { file }, parameters, OnBatchPosted);

                // Deletes the zip whatever the outcome. On success it merges the batch lists, sets
                // PostedOnline to 1 on each test and persists them. A failed batch is left out of
                // the totals but does not stop the remaining batches.
                void OnBatchPosted(ApiResponse response) {
                    if (File.Exists(content)) {
                        File.Delete(content);
                    }
                    StatusPanel.GetInstance().RemoveItem(progressId);
                    if (response.IsSuccess()) {
                        this.uploaded.AddRange(uploaded);
                        this.uploadedTests.AddRange(uploadedTests);
                        foreach (var test in uploadedTests){
                            test.PostedOnline = 1;
                        }
                        TestTableRepository.UpdateTests(uploadedTests, null);
                    }
                    PostNextBatch(callback);
                }
            }
        }
        /// <summary>
        /// Sends the regnos of the given candidates with an empty image list. On success it sets
        /// PostedOnline to 0 on each paired test, and only after the update finishes does it invoke
        /// callback and notify. An empty map shows a dialog and makes no server call.
        /// </summary>
        public void SubmitResults(Dictionary<CandidateTable, TestTable> results, Action callback) {
            List<CandidateTable> candidates = results.Keys.ToList();
            if (candidates.Count == 0) {
                ControlFactory.ShowMessageDialog(ResultTexts.no_candidate_selected, ResultTexts.submit_results, ResultTexts.empty, null, null);
                return;
            }
            List<string> regnos = new List<string>();
            foreach (CandidateTable candidate in candidates) {
                regnos.Add(candidate.Regno);
            }
            string progressId = StatusPanel.GetInstance().AddItem(ResultTexts.submitting_results, TestCentre.Properties.Resources.upload, ItemAlignment.Center, null);
            new ServerApi().SubmitLists(regnos, new List<string>(), response => {
                StatusPanel.GetInstance().RemoveItem(progressId);
                if (response.IsSuccess()) {
                    foreach (CandidateTable candidate in results.Keys) {
                        results[candidate].PostedOnline = 0;
                    }
                    TestTableRepository.UpdateTests(results.Values.ToList(), saved => {
                        callback?.Invoke();
                        Notifier.ShowNotification(ResultTexts.submit_results, response.GetMessageText(), null);
                    });
                    return;
                }
                ControlFactory.ShowMessageDialog(response.GetMessageText(), ResultTexts.submit_results, ResultTexts.empty, null, null);
            });
        }
        public void DownloadSubmissions(Action callback) {
            string progressId = StatusPanel.GetInstance().AddItem(ResultTexts.downloading_submissions, TestCentre.Properties.Resources.upload, ItemAlignment.Center, null);
            ServerApi api = new ServerApi();
            // Kept so the background import can rewrite this status item's text as it progresses.
            ImageTextHoverButton progressItem = StatusPanel.GetInstance().GetItem(progressId) as ImageTextHoverButton;
            api.SyncServer(OnSynced);

            // On success the import runs in the background. counts holds the session and image
            // totals; a sum of zero shows a dialog and skips callback.
            void OnSynced(ApiResponse response) {
                if (response.IsSuccess()) {
                    List<string> processedRegnos = new List<string>();
                    List<string> processedImages = new List<string>();
                    BackgroundRunner.RunInBackground<int[]>(
                        () => ImportSubmissions(response, progressItem, processedRegnos, processedImages),
                        counts => {
                            StatusPanel.GetInstance().RemoveItem(progressId);
                            if (counts.Sum() == 0) {
                                ControlFactory.ShowMessageDialog(ResultTexts.no_submission_downloaded, ResultTexts.download_submissions, ResultTexts.empty, null, null);
                            } else {
                                Notifier.ShowNotification(ResultTexts.download_submissions, ResultTexts.submissions_downloaded, null);
                                callback?.Invoke();
                            }
                            // The processed lists also hold skipped items (unknown regnos,
                            // ineligible tests, images already on disk), so they are reported even
                            // when nothing was imported; the reply is ignored.
                            if (processedRegnos.Count + processedImages.Count > 0) {
                                new ServerApi().SubmitLists(processedRegnos, processedImages, res => { });
                            }
                        });
                    return;
                }
                StatusPanel.GetInstance().RemoveItem(progressId);
                ControlFactory.ShowMessageDialog(response.GetMessageText(), ResultTexts.download_submissions, ResultTexts.empty, null, null);
            }
        }
        /// <summary>
        /// Runs off the UI thread in two passes, submissions first and then images, and returns
        /// their counts. Each item sits in a try with an empty catch, so a failing item is dropped,
        /// left out of the processed lists, and the loop moves on.
        /// </summary>
        private int[] ImportSubmissions(ApiResponse response, ImageTextHoverButton progressItem, List<string> processedRegnos, List<string> processedImages) {
            int sessionCount = 0;
            int imageCount = 0;
            SubmissionStore store = new SubmissionStore();
            Dictionary<string, object> data = response.GetValue<Dictionary<string, object>>(ResultTexts.field_data);
            List<Dictionary<string, object>> submissions = JsonListHelper.ParseList<Dictionary<string, object>>(data, ResultTexts.field_submissions);
            List<string> imageUrls = JsonListHelper.ParseList<string>(data, ResultTexts.field_images);
            int position = 0;
            int total = submissions.Count;
            foreach (var submission in submissions) {
                position += 1;
                // Invoke runs the delegate on the control's thread and blocks until it finishes,
                // so the captured position is read while it still holds this item's value.
                progressItem.GetControl().Invoke((Action)delegate () {
                    progressItem.Text = string.Format(ResultTexts.downloading_submissions_progress, position, total);
                    progressItem.Draw();
                });
                try {
                    string regno = submission[ResultTexts.field_regno].ToString();
                    string code = submission[ResultTexts.field_test_code].ToString();
                    string url = submission[ResultTexts.field_url].ToString();
                    string passphrase = submission[ResultTexts.field_passphrase].ToString();
                    KeyFrequencyCounter counter = null;
                    // A key-frequency counter is built only when the field is present, non-null
                    // and not an empty string.
                    if (submission.ContainsKey(ResultTexts.field_key_frequency) && submission[ResultTexts.field_key_frequency] != null && !string.IsNullOrEmpty(submission[ResultTexts.field_key_frequency].ToString())) {
                        counter = new KeyFrequencyCounter(submission[ResultTexts.field_key_frequency].ToString());
                    }
                    // An unknown regno is marked processed without importing anything.
                    if (!CandidateRepository.CandidatesByRegno.ContainsKey(regno)) {
                        processedRegnos.Add(regno);
                        continue;
                    }
                    TestTable test = TestTableRepository.FindTestByCode(code);
                    // The test must exist, be unsubmitted, be posted online and be licensed;
                    // otherwise the regno is marked processed and skipped.
                    if (test == null || test.HasSubmitted() || !test.IsPostedOnline() || !test.IsLicensed()) {
                        processedRegnos.Add(regno);
                        continue;
                    }
                    using (Stream stream = RestHelper.OpenStream(url)) {
                        using (StreamReader reader = new StreamReader(stream, Encoding.UTF8)) {
                            // The downloaded body is AES-decrypted with the submission's
                            // passphrase and then parsed as a JSON object.
                            var progress = JsonConvert.DeserializeObject<Dictionary<string, object>>(CryptoHelper.DecryptAes(reader.ReadToEnd(), passphrase));
                            // From here on, any failed check skips the item without marking it
                            // processed, so it is not reported back to the server.
                            if (!progress.ContainsKey(ResultTexts.field_test_code) || !code.Equals(progress[ResultTexts.field_test_code].ToString())) {
                                continue;
                            }
                            ExamSession session = store.LoadSession(code);
                            if (session == null) {
                                continue;
                            }
                            session.RestoreProgress(progress);
                            if (!store.SaveSession(code, session, true)) {
                                continue;
                            }
                            if (!store.SubmitTestAnswers(test, session, ResultTexts.submission_source, counter)) {
                                continue;
                            }
                            // A session is counted only after the restore, the save and the answer
                            // submission have all succeeded.
                            sessionCount += 1;
                            processedRegnos.Add(regno);
                        }
                    }
                } catch {
                }
            }
            position = 0;
            total = imageUrls.Count;
            foreach (string imageUrl in imageUrls) {
                position += 1;
                progressItem.GetControl().Invoke((Action)delegate () {
                    progressItem.Text = string.Format(ResultTexts.downloading_submission_images_progress, position, total);
                    progressItem.Draw();
                });
                try {
                    // The test code is the part of the file name before the first underscore; for
                    // example, "T1_a.jpg" gives "T1".
                    string fileName = Path.GetFileName(new Uri(imageUrl).LocalPath);
                    TestTable test = TestTableRepository.FindTestByCode(fileName.Split('_')[0]);
                    // An image whose test is ineligible, or whose file already exists, is marked
                    // processed without downloading.
                    if (test == null || !test.IsPostedOnline() || !test.IsLicensed() || ImageStore.FileExists(test.Regno, fileName)) {
                        processedImages.Add(fileName);
                        continue;
                    }
                    using (Stream stream = RestHelper.OpenStream(imageUrl)) {
                        using (Image image = Image.FromStream(stream)) {
                            ImageStore.SaveImage(test.Regno, fileName, image);
                            // The image is marked processed only if the file exists after saving,
                            // but imageCount rises whenever SaveImage returns without throwing.
                            if (ImageStore.FileExists(test.Regno, fileName)) {
                                processedImages.Add(fileName);
                            }
                            imageCount += 1;
                        }
                    }
                } catch {
                }
            }
            // Index 0 holds the imported sessions and index 1 the saved images.
            return new int[] { sessionCount, imageCount };
        }
    }
}
