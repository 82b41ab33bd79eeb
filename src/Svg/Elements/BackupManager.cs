/*
 * Backs up, restores and deletes the application's stored data. A backup loads each chosen table
 * from TestCentreContext, serialises it to JSON with Json.NET, encrypts it with the key from
 * GetEncryptionKey and adds it as a zip entry beside copies of several folders. A restore extracts
 * such a zip to a temporary folder and hands that folder to RestoreFromFolder, which decrypts each
 * file present with the same key and passes it to an Import method that only adds rows whose key
 * is not yet stored. Entry names written by RunBackup and paths read by RestoreFromFolder come
 * from the same StringTable calls, so the two must change together. The static busy flag is
 * checked by ShowBackupDialog and ShowRestoreDialog, which refuse to start while it is set; heavy
 * work goes through BackgroundRunner.RunInBackground with a completion callback that updates the
 * status panel and reports the outcome.
 */
using System;
using Ionic.Zip;
using Lib;
using Newtonsoft.Json;
using NiceViews;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Linq.Expressions;
using System.Windows.Forms;
using TestCentre;
using TestCentre.Properties;
using Support;
using Alerts;
using Charting;
using App.Services;
using ControlFactory = Charting.ControlFactory;

namespace Svg.Elements
{
    /// <summary>
    /// Every member is static, so busy is one flag for the whole process and every dialog opened
    /// here shares it.
    /// </summary>
    internal class BackupManager
    {
        public const string CandidatesFileName = "candidates.txt";

        public const string TestsFileName = "tests.txt";

        public const string LecturesFileName = "lectures.txt";

        public const string LectureActivitiesFileName = "lecture_activities.txt";

        public const string LectureTestsFileName = "lecture_tests.txt";

        public const string ContentsFolderName = "Contents";

        public const string ResultsFileName = "results.txt";

        public const string ScorecardsFileName = "scorecards.txt";

        public const string SmsFileName = "sms.txt";

        public const string DevicesFileName = "devices.txt";

        public const string DeviceTestsFileName = "device_tests.txt";

        public const string CorrectionFolderName = "Correction";

        public const string PhotoFolderName = "Photo";

        /// <summary>
        /// Set by RunBackup when the user confirms and cleared in that backup's completion
        /// callback; set by RestoreFromFolder on entry and cleared either on its missing-candidates
        /// return or in its completion callback. Extraction in ShowRestoreDialog runs before it is
        /// set, and ShowClearDialog and ShowDeleteDialog neither read nor set it.
        /// </summary>
        private static bool busy;

        /// <summary>
        /// Shows a message and returns while busy is set; otherwise asks for a target file and
        /// passes the chosen path to RunBackup, which shows the option dialog. Both OK and Yes
        /// count as acceptance, and any other dialog result does nothing.
        /// </summary>
        public static void ShowBackupDialog(Form parent)
        {
            string title = StringTable.psv();
            if (busy)
            {
                ControlFactory.ShowMessageDialog(StringTable.qao(), title, StringTable.GetString11(), null, null);
                return;
            }
            SaveFileDialog save = new SaveFileDialog();
            save.FileName = StringTable.qap();
            save.Title = StringTable.qaq();
            DialogResult dr = save.ShowDialog();
            if (dr == DialogResult.OK || dr == DialogResult.Yes)
            {
                string path = save.FileName;
                // The extension from StringTable.orq() is appended only when the chosen name
                // doesn't already end with it, so RunBackup receives a path that carries it.
                if (!path.EndsWith(StringTable.orq()))
                {
                    path += StringTable.orq();
                }
                RunBackup(parent, path);
            }
        }

        /// <summary>
        /// Shows a modal with one checkbox per optional part and, when the prepended button is
        /// pressed, builds the archive at path in the background. The candidates table, the tests
        /// table and the candidate photo folder are written whatever the checkboxes say; each
        /// ticked box adds its own part. path isn't checked here, so a direct caller must supply
        /// the full file name.
        /// </summary>
        public static void RunBackup(Form parent, string path)
        {
            string title = StringTable.psv();
            ModalForm dialog = ControlFactory.CreateModal(ModalSize.MEDIUM, ModalSize.MEDIUM);
            dialog.AddLabel(StringTable.qar(), true, ContentAlignment.TopLeft, 0f, 1f, true, StringTable.GetString11());
            CheckBox contentsCheckBox = ControlFactory.CreateCheckBox(StringTable.qas(), 30, 0, 0);
            CheckBox resultsCheckBox = ControlFactory.CreateCheckBox(StringTable.qat(), 30, 0, 0);
            CheckBox scorecardsCheckBox = ControlFactory.CreateCheckBox(StringTable.qau(), 30, 0, 0);
            CheckBox lecturesCheckBox = ControlFactory.CreateCheckBox(StringTable.qav(), 30, 0, 0);
            CheckBox photoCheckBox = ControlFactory.CreateCheckBox(StringTable.qaw(), 30, 0, 0);
            CheckBox smsCheckBox = ControlFactory.CreateCheckBox(StringTable.qax(), 30, 0, 0);
            CheckBox devicesCheckBox = ControlFactory.CreateCheckBox(StringTable.qay(), 30, 0, 0);
            dialog.AddControl(contentsCheckBox, 1f, false, StringTable.GetString11());
            dialog.AddControl(resultsCheckBox, 1f, false, StringTable.GetString11());
            dialog.AddControl(scorecardsCheckBox, 1f, false, StringTable.GetString11());
            dialog.AddControl(lecturesCheckBox, 1f, false, StringTable.GetString11());
            dialog.AddControl(photoCheckBox, 1f, false, StringTable.GetString11());
            dialog.AddControl(smsCheckBox, 1f, false, StringTable.GetString11());
            dialog.AddControl(devicesCheckBox, 1f, false, StringTable.GetString11());
            dialog.Title = title;
            dialog.AddCancelButton(StringTable.GetString138());
            dialog.PrependButton(StringTable.oyb(), null, (sender, e) =>
            {
                // busy is raised before the dialog closes, so a backup or restore started from the
                // dialogs is refused until the completion callback below clears it.
                busy = true;
                // Checkbox states are copied into locals on the UI thread before the dialog is
                // dismissed, so the background lambda works only with these bools and never reads
                // the WinForms controls.
                bool includeContents = contentsCheckBox.Checked;
                bool includePhotos = photoCheckBox.Checked;
                bool includeResults = resultsCheckBox.Checked;
                bool includeScorecards = scorecardsCheckBox.Checked;
                bool includeLectures = lecturesCheckBox.Checked;
                bool includeSms = smsCheckBox.Checked;
                bool includeDevices = devicesCheckBox.Checked;
                dialog.Dismiss();
                string progressHandle = StatusPanel.GetInstance().AddItem(title, Resources.data_backup, ItemAlignment.Center);
                // The key is derived once here and reused for every entry, while restore derives
                // it again per file through GetEncryptionKey; both sides must give the same key
                // for a backup to be readable.
                string encryptionKey = GetEncryptionKey();
                Alerts.BackgroundRunner.RunInBackground(() =>
                {
                    ContentStore contents = ServiceLocator.GetApiService();
                    Charting.CandidateRepository candidates = ServiceLocator.GetSyncService();
                    using (TestCentreContext db = new TestCentreContext())
                    {
                        using (ZipFile zip = new ZipFile())
                        {
                            // Each table is loaded whole with ToList, serialised and encrypted to
                            // a string before being added as an entry. The file at path is only
                            // touched by the delete and Save below.
                            List<CandidateTable> candidateList = db.CandidateTable.ToList();
                            zip.AddEntry(StringTable.qbd(), CryptoHelper.EncryptAes(JsonConvert.SerializeObject(candidateList), encryptionKey));
                            // The candidate photo folder is added on every backup, under the entry
                            // name that RestoreFromFolder looks up as correctionPath and copies
                            // back into the same photo folder.
                            zip.AddDirectory(candidates.GetPhotoFolder(), StringTable.qbi());
                            List<TestTable> testList = db.TestTable.ToList();
                            zip.AddEntry(StringTable.qbe(), CryptoHelper.EncryptAes(JsonConvert.SerializeObject(testList), encryptionKey));
                            if (includeContents)
                            {
                                zip.AddDirectory(contents.ContentPath(), StringTable.qbh());
                            }
                            if (includePhotos)
                            {
                                // The photo option archives AppConfig.ConfigFolder under the
                                // StringTable.plm() name; RestoreFromFolder copies that entry back
                                // into AppConfig.ConfigFolder, and ShowDeleteDialog empties the
                                // same folder for the same option.
                                zip.AddDirectory(AppConfig.ConfigFolder, StringTable.plm());
                            }
                            if (includeResults)
                            {
                                List<ResultTable> resultList = db.ResultTable.ToList();
                                zip.AddEntry(StringTable.qbf(), CryptoHelper.EncryptAes(JsonConvert.SerializeObject(resultList), encryptionKey));
                            }
                            if (includeScorecards)
                            {
                                List<ScorecardTable> scorecardList = db.ScorecardTable.ToList();
                                zip.AddEntry(StringTable.qbg(), CryptoHelper.EncryptAes(JsonConvert.SerializeObject(scorecardList), encryptionKey));
                            }
                            if (includeLectures)
                            {
                                // One option writes three lecture entries; restore imports them as
                                // lectures, then activities, then lecture tests, each only if its
                                // entry exists.
                                zip.AddEntry(StringTable.qbm(), CryptoHelper.EncryptAes(JsonConvert.SerializeObject(db.LectureTable.ToList()), encryptionKey));
                                zip.AddEntry(StringTable.qbo(), CryptoHelper.EncryptAes(JsonConvert.SerializeObject(db.LectureActivityTable.ToList()), encryptionKey));
                                zip.AddEntry(StringTable.qbn(), CryptoHelper.EncryptAes(JsonConvert.SerializeObject(db.LectureTestTable.ToList()), encryptionKey));
                            }
                            if (includeSms)
                            {
                                List<SmsTable> smsList = db.SmsTable.ToList();
                                zip.AddEntry(StringTable.qbj(), CryptoHelper.EncryptAes(JsonConvert.SerializeObject(smsList), encryptionKey));
                            }
                            if (includeDevices)
                            {
                                List<DeviceTable> deviceList = db.DeviceTable.ToList();
                                zip.AddEntry(StringTable.qbk(), CryptoHelper.EncryptAes(JsonConvert.SerializeObject(deviceList), encryptionKey));
                                List<DeviceTestTable> deviceTestList = db.DeviceTestTable.ToList();
                                zip.AddEntry(StringTable.qbl(), CryptoHelper.EncryptAes(JsonConvert.SerializeObject(deviceTestList), encryptionKey));
                            }
                            // Because the old file is removed before Save, a previous backup at
                            // the same path is gone even if Save then throws.
                            if (File.Exists(path))
                            {
                                File.Delete(path);
                            }
                            zip.Save(path);
                            // The success result is returned from inside both using blocks, so the
                            // zip and the database context are disposed on the way out.
                            return new OperationResult(true, StringTable.qyx(), null);
                        }
                    }
                }, result =>
                {
                    // busy is cleared first, then the progress item is removed; success shows a
                    // notification with the result's message, and anything else shows that message
                    // in a dialog.
                    busy = false;
                    StatusPanel.GetInstance().RemoveItem(progressHandle);
                    if (result.IsSuccess())
                    {
                        Notifier.ShowNotification(title, result.GetMessage(), null);
                        return;
                    }
                    ControlFactory.ShowMessageDialog(result.GetMessage(), title, StringTable.GetString11(), null, null);
                });
            }, StringTable.GetString11(), StringTable.GetString11());
            dialog.ShowDialog(parent);
        }

        /// <summary>
        /// Refuses while busy is set; otherwise lets the user pick an archive and extracts it in
        /// the background to a new folder under the temp path. Only after a successful extraction
        /// does the completion callback call RestoreFromFolder with that folder, so busy covers the
        /// import phase but not the extraction.
        /// </summary>
        public static void ShowRestoreDialog(Form parent)
        {
            string title = StringTable.psx();
            if (busy)
            {
                ControlFactory.ShowMessageDialog(StringTable.qaz(), title, StringTable.GetString11(), null, null);
                return;
            }
            OpenFileDialog dialog = new OpenFileDialog();
            dialog.Filter = StringTable.qba();
            dialog.Title = StringTable.qbb();
            DialogResult dialogResult = dialog.ShowDialog();
            if (dialogResult == DialogResult.OK || dialogResult == DialogResult.Yes)
            {
                string zipPath = dialog.FileName;
                string progressHandle = StatusPanel.GetInstance().AddItem(StringTable.qbc(), Resources.database_restore, ItemAlignment.Center);
                // The folder, named by Common.GetRandomCode(16) under the system temp path, is
                // created here on the calling thread; it is the folder RestoreFromFolder later
                // reads and finally deletes.
                string extractFolder = Path.Combine(Path.GetTempPath(), Common.GetRandomCode(16));
                Directory.CreateDirectory(extractFolder);
                Alerts.BackgroundRunner.RunInBackground(() =>
                {
                    try
                    {
                        using (ZipFile zip = new ZipFile(zipPath))
                        {
                            // baseFolder is the full extraction path with exactly one trailing
                            // separator, so the prefix test below only matches paths inside it:
                            // with base C:\Temp\abc\, a sibling path C:\Temp\abcd\x fails the
                            // test, which it would pass if the separator were missing.
                            string baseFolder = Path.GetFullPath(extractFolder).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
                            // Every entry is checked before anything is extracted, so one entry
                            // that resolves outside the folder rejects the whole archive. For
                            // example, with base C:\Temp\abc\ an entry named ..\x.txt resolves to
                            // C:\Temp\x.txt, fails the case-insensitive prefix test and throws
                            // IOException, which the catch turns into the failure result.
                            foreach (ZipEntry entry in zip)
                            {
                                string target = Path.GetFullPath(Path.Combine(baseFolder, entry.FileName));
                                if (!target.StartsWith(baseFolder, StringComparison.OrdinalIgnoreCase))
                                {
                                    throw new IOException();
                                }
                            }
                            zip.ExtractAll(extractFolder);
                            return new OperationResult(true, StringTable.qyy(), null);
                        }
                    }
                    catch
                    {
                        // Any exception from opening the zip, the path check or extraction removes
                        // the partly filled folder and falls through to the failure result; on
                        // success the folder is kept for RestoreFromFolder.
                        if (Directory.Exists(extractFolder))
                        {
                            Directory.Delete(extractFolder, true);
                        }
                    }
                    return new OperationResult(false, StringTable.qyz(), null);
                }, result =>
                {
                    StatusPanel.GetInstance().RemoveItem(progressHandle);
                    if (!result.IsSuccess())
                    {
                        ControlFactory.ShowMessageDialog(result.GetMessage(), title, StringTable.GetString11(), null, null);
                        return;
                    }
                    // parent is passed on because RestoreFromFolder marshals its progress updates
                    // through parent.Invoke while the import runs.
                    RestoreFromFolder(parent, extractFolder);
                });
            }
        }

        /// <summary>
        /// Imports a folder laid out like an extracted backup. The candidates file is required;
        /// every other part is imported only if its file or directory exists. Steps run in a fixed
        /// order in the background and stop at the first one that fails, returning the general
        /// failure message, while parts already imported stay stored because each Import method
        /// calls SaveChanges itself. On full success the folder is deleted and candidates are
        /// reloaded.
        /// </summary>
        public static void RestoreFromFolder(Form parent, string folder)
        {
            busy = true;
            string title = StringTable.psx();
            // These paths use the same StringTable names RunBackup gives its entries, so a backup
            // made with fewer options just lacks some paths and those parts are skipped.
            string candidatesPath = Path.Combine(folder, StringTable.qbd());
            string testsPath = Path.Combine(folder, StringTable.qbe());
            string resultsPath = Path.Combine(folder, StringTable.qbf());
            string scorecardsPath = Path.Combine(folder, StringTable.qbg());
            string contentsPath = Path.Combine(folder, StringTable.qbh());
            string photosPath = Path.Combine(folder, StringTable.plm());
            string correctionPath = Path.Combine(folder, StringTable.qbi());
            string smsPath = Path.Combine(folder, StringTable.qbj());
            string devicesPath = Path.Combine(folder, StringTable.qbk());
            string deviceTestsPath = Path.Combine(folder, StringTable.qbl());
            string lecturesPath = Path.Combine(folder, StringTable.qbm());
            string lectureTestsPath = Path.Combine(folder, StringTable.qbn());
            string lectureActivitiesPath = Path.Combine(folder, StringTable.qbo());
            // Without the candidates file the folder isn't treated as a backup: busy is lowered
            // again and only a message is shown.
            if (!File.Exists(candidatesPath))
            {
                busy = false;
                ControlFactory.ShowMessageDialog(StringTable.qbp(), title, StringTable.GetString11(), null, null);
                return;
            }
            // Existence is checked here on the calling thread before the background work starts,
            // so the steps below act on what was present at this moment.
            bool hasTests = File.Exists(testsPath);
            bool hasResults = File.Exists(resultsPath);
            bool hasScorecards = File.Exists(scorecardsPath);
            bool hasLectures = File.Exists(lecturesPath);
            bool hasLectureTests = File.Exists(lectureTestsPath);
            bool hasLectureActivities = File.Exists(lectureActivitiesPath);
            bool hasContents = Directory.Exists(contentsPath);
            bool hasCorrection = Directory.Exists(correctionPath);
            bool hasPhotos = Directory.Exists(photosPath);
            bool hasSms = File.Exists(smsPath);
            bool hasDevices = File.Exists(devicesPath);
            bool hasDeviceTests = File.Exists(deviceTestsPath);
            string progressHandle = StatusPanel.GetInstance().AddItem(StringTable.qbq(), Resources.database_restore, ItemAlignment.Center);
            // Progress calls come from the background lambda, so the status item is changed
            // through parent.Invoke on the UI thread; Invoke blocks the worker until the update
            // has been drawn.
            Action<string> reportProgress = text => parent.Invoke(new MethodInvoker(() =>
            {
                FlowItem item = StatusPanel.GetInstance().GetItem(progressHandle);
                item.Text = text;
                item.Draw();
            }));
            Alerts.BackgroundRunner.RunInBackground(() =>
            {
                ContentStore contents = ServiceLocator.GetApiService();
                Charting.CandidateRepository candidates = ServiceLocator.GetSyncService();
                using (TestCentreContext db = new TestCentreContext())
                {
                    reportProgress(StringTable.qza());
                    // A negative return means the candidates file couldn't be read, decrypted or
                    // parsed, which aborts the restore; a zero return for an empty list still
                    // counts as success.
                    if (ImportCandidates(db, candidatesPath) < 0)
                    {
                        return new OperationResult(false, StringTable.qyz(), null);
                    }
                    if (hasCorrection)
                    {
                        reportProgress(StringTable.qzb());
                        // Folder copies report failure through CopyAllTo returning false and stop
                        // the restore in the same way as a failed import.
                        if (!Common.CopyAllTo(correctionPath, candidates.GetPhotoFolder()))
                        {
                            return new OperationResult(false, StringTable.qyz(), null);
                        }
                    }
                    if (hasContents)
                    {
                        reportProgress(StringTable.qzc());
                        if (!Common.CopyAllTo(contentsPath, contents.ContentPath()))
                        {
                            return new OperationResult(false, StringTable.qyz(), null);
                        }
                    }
                    if (hasTests)
                    {
                        reportProgress(StringTable.qzd());
                        if (ImportTests(db, testsPath) < 0)
                        {
                            return new OperationResult(false, StringTable.qyz(), null);
                        }
                    }
                    if (hasResults)
                    {
                        reportProgress(StringTable.qze());
                        if (ImportResults(db, resultsPath) < 0)
                        {
                            return new OperationResult(false, StringTable.qyz(), null);
                        }
                    }
                    if (hasScorecards)
                    {
                        reportProgress(StringTable.qzf());
                        if (ImportScorecards(db, scorecardsPath) < 0)
                        {
                            return new OperationResult(false, StringTable.qyz(), null);
                        }
                    }
                    if (hasLectures)
                    {
                        reportProgress(StringTable.qzg());
                        if (ImportLectures(db, lecturesPath) < 0)
                        {
                            return new OperationResult(false, StringTable.qyz(), null);
                        }
                    }
                    if (hasLectureActivities)
                    {
                        reportProgress(StringTable.qzh());
                        if (ImportLectureActivities(db, lectureActivitiesPath) < 0)
                        {
                            return new OperationResult(false, StringTable.qyz(), null);
                        }
                    }
                    if (hasLectureTests)
                    {
                        reportProgress(StringTable.qzi());
                        if (ImportLectureTests(db, lectureTestsPath) < 0)
                        {
                            return new OperationResult(false, StringTable.qyz(), null);
                        }
                    }
                    if (hasPhotos)
                    {
                        reportProgress(StringTable.qzj());
                        if (!Common.CopyAllTo(photosPath, AppConfig.ConfigFolder))
                        {
                            return new OperationResult(false, StringTable.qyz(), null);
                        }
                    }
                    if (hasDevices)
                    {
                        reportProgress(StringTable.qzk());
                        if (ImportDevices(db, devicesPath) < 0)
                        {
                            return new OperationResult(false, StringTable.qyz(), null);
                        }
                    }
                    if (hasDeviceTests)
                    {
                        // Device tests reuse the devices progress text, so the status item doesn't
                        // change between these two steps.
                        reportProgress(StringTable.qzk());
                        if (ImportDeviceTests(db, deviceTestsPath) < 0)
                        {
                            return new OperationResult(false, StringTable.qyz(), null);
                        }
                    }
                    if (hasSms)
                    {
                        reportProgress(StringTable.qzl());
                        if (ImportSms(db, smsPath) < 0)
                        {
                            return new OperationResult(false, StringTable.qyz(), null);
                        }
                    }
                    // Whatever folder was passed in is deleted recursively, and only here after
                    // every step has succeeded, so callers must pass a folder meant to be thrown
                    // away.
                    if (Directory.Exists(folder))
                    {
                        Directory.Delete(folder, true);
                    }
                    return new OperationResult(true, StringTable.qzm(), null);
                }
            }, result =>
            {
                // Completion removes the progress item and lowers busy; on success it starts
                // CandidateRepository.LoadAllAsync before notifying, otherwise the failure message
                // is shown in a dialog.
                StatusPanel.GetInstance().RemoveItem(progressHandle);
                busy = false;
                if (result.IsSuccess())
                {
                    App.Services.CandidateRepository.LoadAllAsync(null);
                    Notifier.ShowNotification(title, result.GetMessage(), null);
                    return;
                }
                ControlFactory.ShowMessageDialog(result.GetMessage(), title, StringTable.GetString11(), null, null);
            });
        }

        /// <summary>
        /// Merges the encrypted candidate file at appCode into the table without changing existing
        /// rows, with Regno as the identity. Returns -1 if reading, decrypting or parsing throws, 0
        /// for a null or empty list, and otherwise the number added: with R1 and R2 stored and a
        /// file holding R2 and R3, only R3 is added and 1 is returned.
        /// </summary>
        private static int ImportCandidates(TestCentreContext dh, string appCode)
        {
            List<CandidateTable> ls = new List<CandidateTable>();
            try
            {
                ls = JsonConvert.DeserializeObject<List<CandidateTable>>(CryptoHelper.DecryptAes(File.ReadAllText(appCode), GetEncryptionKey()));
            }
            catch
            {
                return -1;
            }
            if (ls == null || ls.Count == 0)
            {
                return 0;
            }
            int res = 0;
            // Stored rows are indexed through the indexer, so duplicate stored keys just overwrite
            // each other; a null Regno would throw ArgumentNullException here, outside the try, so
            // it propagates instead of giving -1.
            Dictionary<string, CandidateTable> dt = new Dictionary<string, CandidateTable>();
            foreach (CandidateTable item2 in dh.CandidateTable)
            {
                dt[item2.Regno] = item2;
            }
            // dt isn't updated as rows are added, so two file entries sharing a new Regno are both
            // added.
            foreach (CandidateTable item in ls)
            {
                if (!dt.ContainsKey(item.Regno))
                {
                    dh.CandidateTable.Add(item);
                    res++;
                }
            }
            // One SaveChanges commits all of this table's additions, so a failure in
            // RestoreFromFolder's later steps leaves them stored.
            dh.SaveChanges();
            return res;
        }

        /// <summary>
        /// Same merge as ImportCandidates for tests, keyed by Code: -1 on a read, decrypt or parse
        /// failure, 0 for a null or empty list, otherwise the count added.
        /// </summary>
        private static int ImportTests(TestCentreContext dh, string appCode)
        {
            List<TestTable> ls = new List<TestTable>();
            try
            {
                ls = JsonConvert.DeserializeObject<List<TestTable>>(CryptoHelper.DecryptAes(File.ReadAllText(appCode), GetEncryptionKey()));
            }
            catch
            {
                return -1;
            }
            if (ls == null || ls.Count == 0)
            {
                return 0;
            }
            int res = 0;
            Dictionary<string, TestTable> dt = new Dictionary<string, TestTable>();
            foreach (TestTable item2 in dh.TestTable)
            {
                dt[item2.Code] = item2;
            }
            foreach (TestTable item in ls)
            {
                if (!dt.ContainsKey(item.Code))
                {
                    dh.TestTable.Add(item);
                    res++;
                }
            }
            dh.SaveChanges();
            return res;
        }

        /// <summary>
        /// Merges results keyed by TestCode and Regno joined with the StringTable.GetString8()
        /// text, so one candidate can hold results for several tests, while a stored result for the
        /// same pair blocks the incoming one.
        /// </summary>
        private static int ImportResults(TestCentreContext dh, string appCode)
        {
            List<ResultTable> ls = new List<ResultTable>();
            try
            {
                ls = JsonConvert.DeserializeObject<List<ResultTable>>(CryptoHelper.DecryptAes(File.ReadAllText(appCode), GetEncryptionKey()));
            }
            catch
            {
                return -1;
            }
            if (ls == null || ls.Count == 0)
            {
                return 0;
            }
            int res = 0;
            Dictionary<string, ResultTable> dt = new Dictionary<string, ResultTable>();
            foreach (ResultTable item2 in dh.ResultTable)
            {
                // For TestCode T1 and Regno R9 the key is T1, then the joining text, then R9; the
                // loop below builds incoming keys the same way.
                dt[item2.TestCode + StringTable.GetString8() + item2.Regno] = item2;
            }
            foreach (ResultTable item in ls)
            {
                if (!dt.ContainsKey(item.TestCode + StringTable.GetString8() + item.Regno))
                {
                    dh.ResultTable.Add(item);
                    res++;
                }
            }
            dh.SaveChanges();
            return res;
        }

        /// <summary>
        /// Same merge for scorecards, keyed by Code, with the same -1, 0 and count returns.
        /// </summary>
        private static int ImportScorecards(TestCentreContext dh, string appCode)
        {
            List<ScorecardTable> ls = new List<ScorecardTable>();
            try
            {
                ls = JsonConvert.DeserializeObject<List<ScorecardTable>>(CryptoHelper.DecryptAes(File.ReadAllText(appCode), GetEncryptionKey()));
            }
            catch
            {
                return -1;
            }
            if (ls == null || ls.Count == 0)
            {
                return 0;
            }
            int res = 0;
            Dictionary<string, ScorecardTable> dt = new Dictionary<string, ScorecardTable>();
            foreach (ScorecardTable item2 in dh.ScorecardTable)
            {
                dt[item2.Code] = item2;
            }
            foreach (ScorecardTable item in ls)
            {
                if (!dt.ContainsKey(item.Code))
                {
                    dh.ScorecardTable.Add(item);
                    res++;
                }
            }
            dh.SaveChanges();
            return res;
        }

        /// <summary>
        /// Same merge for devices keyed by Code; RestoreFromFolder runs it before
        /// ImportDeviceTests.
        /// </summary>
        private static int ImportDevices(TestCentreContext dh, string appCode)
        {
            List<DeviceTable> ls = new List<DeviceTable>();
            try
            {
                ls = JsonConvert.DeserializeObject<List<DeviceTable>>(CryptoHelper.DecryptAes(File.ReadAllText(appCode), GetEncryptionKey()));
            }
            catch
            {
                return -1;
            }
            if (ls == null || ls.Count == 0)
            {
                return 0;
            }
            int res = 0;
            Dictionary<string, DeviceTable> dt = new Dictionary<string, DeviceTable>();
            foreach (DeviceTable item2 in dh.DeviceTable)
            {
                dt[item2.Code] = item2;
            }
            foreach (DeviceTable item in ls)
            {
                if (!dt.ContainsKey(item.Code))
                {
                    dh.DeviceTable.Add(item);
                    res++;
                }
            }
            dh.SaveChanges();
            return res;
        }

        /// <summary>
        /// Same merge for device tests, keyed by Code alone rather than by any pair of codes.
        /// </summary>
        private static int ImportDeviceTests(TestCentreContext dh, string appCode)
        {
            List<DeviceTestTable> ls = new List<DeviceTestTable>();
            try
            {
                ls = JsonConvert.DeserializeObject<List<DeviceTestTable>>(CryptoHelper.DecryptAes(File.ReadAllText(appCode), GetEncryptionKey()));
            }
            catch
            {
                return -1;
            }
            if (ls == null || ls.Count == 0)
            {
                return 0;
            }
            int res = 0;
            Dictionary<string, DeviceTestTable> dt = new Dictionary<string, DeviceTestTable>();
            foreach (DeviceTestTable item2 in dh.DeviceTestTable)
            {
                dt[item2.Code] = item2;
            }
            foreach (DeviceTestTable item in ls)
            {
                if (!dt.ContainsKey(item.Code))
                {
                    dh.DeviceTestTable.Add(item);
                    res++;
                }
            }
            dh.SaveChanges();
            return res;
        }

        /// <summary>
        /// Same merge for SMS rows, keyed by Name; it is the last step RestoreFromFolder runs.
        /// </summary>
        private static int ImportSms(TestCentreContext dh, string appCode)
        {
            List<SmsTable> ls = new List<SmsTable>();
            try
            {
                ls = JsonConvert.DeserializeObject<List<SmsTable>>(CryptoHelper.DecryptAes(File.ReadAllText(appCode), GetEncryptionKey()));
            }
            catch
            {
                return -1;
            }
            if (ls == null || ls.Count == 0)
            {
                return 0;
            }
            int res = 0;
            Dictionary<string, SmsTable> dt = new Dictionary<string, SmsTable>();
            foreach (SmsTable item2 in dh.SmsTable)
            {
                dt[item2.Name] = item2;
            }
            foreach (SmsTable item in ls)
            {
                if (!dt.ContainsKey(item.Name))
                {
                    dh.SmsTable.Add(item);
                    res++;
                }
            }
            dh.SaveChanges();
            return res;
        }

        /// <summary>
        /// Same merge for lectures keyed by Code; it runs before the lecture activity and lecture
        /// test imports.
        /// </summary>
        private static int ImportLectures(TestCentreContext dh, string appCode)
        {
            List<LectureTable> ls = new List<LectureTable>();
            try
            {
                ls = JsonConvert.DeserializeObject<List<LectureTable>>(CryptoHelper.DecryptAes(File.ReadAllText(appCode), GetEncryptionKey()));
            }
            catch
            {
                return -1;
            }
            if (ls == null || ls.Count == 0)
            {
                return 0;
            }
            int res = 0;
            Dictionary<string, LectureTable> dt = new Dictionary<string, LectureTable>();
            foreach (LectureTable item2 in dh.LectureTable)
            {
                dt[item2.Code] = item2;
            }
            foreach (LectureTable item in ls)
            {
                if (!dt.ContainsKey(item.Code))
                {
                    dh.LectureTable.Add(item);
                    res++;
                }
            }
            dh.SaveChanges();
            return res;
        }

        /// <summary>
        /// Merges lecture tests keyed by LectureCode and MaterialCode joined without a separator,
        /// so lecture AB with material C and lecture A with material BC both give ABC and count as
        /// the same row.
        /// </summary>
        private static int ImportLectureTests(TestCentreContext dh, string appCode)
        {
            List<LectureTestTable> ls = new List<LectureTestTable>();
            try
            {
                ls = JsonConvert.DeserializeObject<List<LectureTestTable>>(CryptoHelper.DecryptAes(File.ReadAllText(appCode), GetEncryptionKey()));
            }
            catch
            {
                return -1;
            }
            if (ls == null || ls.Count == 0)
            {
                return 0;
            }
            int res = 0;
            Dictionary<string, LectureTestTable> dt = new Dictionary<string, LectureTestTable>();
            foreach (LectureTestTable item2 in dh.LectureTestTable)
            {
                dt[item2.LectureCode + item2.MaterialCode] = item2;
            }
            foreach (LectureTestTable item in ls)
            {
                if (!dt.ContainsKey(item.LectureCode + item.MaterialCode))
                {
                    dh.LectureTestTable.Add(item);
                    res++;
                }
            }
            dh.SaveChanges();
            return res;
        }

        /// <summary>
        /// Merges lecture activities with the same joined LectureCode and MaterialCode key as
        /// ImportLectureTests, with the same returns.
        /// </summary>
        private static int ImportLectureActivities(TestCentreContext dh, string appCode)
        {
            List<LectureActivityTable> ls = new List<LectureActivityTable>();
            try
            {
                ls = JsonConvert.DeserializeObject<List<LectureActivityTable>>(CryptoHelper.DecryptAes(File.ReadAllText(appCode), GetEncryptionKey()));
            }
            catch
            {
                return -1;
            }
            if (ls == null || ls.Count == 0)
            {
                return 0;
            }
            int res = 0;
            Dictionary<string, LectureActivityTable> dt = new Dictionary<string, LectureActivityTable>();
            foreach (LectureActivityTable item2 in dh.LectureActivityTable)
            {
                dt[item2.LectureCode + item2.MaterialCode] = item2;
            }
            foreach (LectureActivityTable item in ls)
            {
                if (!dt.ContainsKey(item.LectureCode + item.MaterialCode))
                {
                    dh.LectureActivityTable.Add(item);
                    res++;
                }
            }
            dh.SaveChanges();
            return res;
        }

        /// <summary>
        /// Asks for confirmation and then calls SubmissionStore.RemoveOrphans on a new store in the
        /// background. This path produces no result object, so the completion callback removes the
        /// status item and shows the same notification every time; it neither checks nor sets busy.
        /// </summary>
        public static void ShowClearDialog(Form parent)
        {
            string title = StringTable.qbr();
            ModalForm dialog = ControlFactory.CreateModal(ModalSize.SMALL, ModalSize.SMALL);
            dialog.AddLabel(StringTable.qbs(), false, ContentAlignment.MiddleCenter, 1f, 1f, false, StringTable.GetString11());
            dialog.Title = title;
            dialog.AddCancelButton(StringTable.GetString138());
            dialog.PrependButton(StringTable.oyb(), null, (sender, e) =>
            {
                dialog.Dismiss();
                string progressHandle = StatusPanel.GetInstance().AddItem(title, Resources.clear, ItemAlignment.Center);
                Alerts.BackgroundRunner.RunInBackground(() =>
                {
                    SubmissionStore store = new SubmissionStore();
                    store.RemoveOrphans();
                }, () =>
                {
                    StatusPanel.GetInstance().RemoveItem(progressHandle);
                    Notifier.ShowNotification(title, StringTable.qzn(), null);
                });
            }, StringTable.GetString11(), StringTable.GetString11());
            dialog.ShowDialog(parent);
        }

        /// <summary>
        /// Lets the user pick what to delete and empties it in one background pass on a single
        /// context. Some choices imply others: ticking only tests also resets results and devices,
        /// while ticking candidates clears every part except contents and SMS.
        /// </summary>
        public static void ShowDeleteDialog(Form parent)
        {
            string title = StringTable.ptf();
            ModalForm dialog = ControlFactory.CreateModal(ModalSize.MEDIUM, ModalSize.LARGE);
            dialog.AddLabel(StringTable.qbt(), true, ContentAlignment.TopLeft, 0f, 1f, true, StringTable.GetString11());
            CheckBox candidatesCheckBox = ControlFactory.CreateCheckBox(StringTable.qbu(), 30, 0, 0);
            CheckBox testsCheckBox = ControlFactory.CreateCheckBox(StringTable.qbv(), 30, 0, 0);
            CheckBox contentsCheckBox = ControlFactory.CreateCheckBox(StringTable.qas(), 30, 0, 0);
            CheckBox resultsCheckBox = ControlFactory.CreateCheckBox(StringTable.qat(), 30, 0, 0);
            CheckBox scorecardsCheckBox = ControlFactory.CreateCheckBox(StringTable.qbw(), 30, 0, 0);
            CheckBox lecturesCheckBox = ControlFactory.CreateCheckBox(StringTable.qav(), 30, 0, 0);
            CheckBox photosCheckBox = ControlFactory.CreateCheckBox(StringTable.qaw(), 30, 0, 0);
            CheckBox smsCheckBox = ControlFactory.CreateCheckBox(StringTable.qax(), 30, 0, 0);
            CheckBox devicesCheckBox = ControlFactory.CreateCheckBox(StringTable.qay(), 30, 0, 0);
            dialog.AddControl(candidatesCheckBox, 1f, false, StringTable.GetString11());
            dialog.AddControl(testsCheckBox, 1f, false, StringTable.GetString11());
            dialog.AddControl(contentsCheckBox, 1f, false, StringTable.GetString11());
            dialog.AddControl(resultsCheckBox, 1f, false, StringTable.GetString11());
            dialog.AddControl(scorecardsCheckBox, 1f, false, StringTable.GetString11());
            dialog.AddControl(lecturesCheckBox, 1f, false, StringTable.GetString11());
            dialog.AddControl(photosCheckBox, 1f, false, StringTable.GetString11());
            dialog.AddControl(smsCheckBox, 1f, false, StringTable.GetString11());
            dialog.AddControl(devicesCheckBox, 1f, false, StringTable.GetString11());
            dialog.Title = title;
            dialog.AddCancelButton(StringTable.GetString138());
            dialog.PrependButton(StringTable.oyb(), null, (sender, e) =>
            {
                // Checkbox states are copied on the UI thread before the dialog is dismissed, so
                // the background lambda only reads these bools.
                bool clearCandidates = candidatesCheckBox.Checked;
                bool clearTests = testsCheckBox.Checked;
                bool clearContents = contentsCheckBox.Checked;
                bool clearPhotos = photosCheckBox.Checked;
                bool clearResults = resultsCheckBox.Checked;
                bool clearScorecards = scorecardsCheckBox.Checked;
                bool clearLectures = lecturesCheckBox.Checked;
                bool clearSms = smsCheckBox.Checked;
                bool clearDevices = devicesCheckBox.Checked;
                dialog.Dismiss();
                string progressHandle = StatusPanel.GetInstance().AddItem(title, Resources.delete, ItemAlignment.Center);
                Alerts.BackgroundRunner.RunInBackground(() =>
                {
                    ContentStore contents = ServiceLocator.GetApiService();
                    ServiceLocator.GetSyncService();
                    using (TestCentreContext db = new TestCentreContext())
                    {
                        if (clearCandidates)
                        {
                            App.Services.CandidateRepository.TruncateCandidates(db);
                        }
                        // These conditions use the non-short-circuit | on plain bool locals, which
                        // gives the same result as || here.
                        if (clearTests | clearCandidates)
                        {
                            TestTableRepository.ExecuteMaintenanceCommand(db);
                        }
                        if (clearContents)
                        {
                            Common.ClearDirectory(contents.ContentPath());
                        }
                        // AppConfig.ConfigFolder is emptied for the photo option or for
                        // candidates; it is the folder the backup stores under the photo option.
                        if (clearPhotos | clearCandidates)
                        {
                            Common.ClearDirectory(AppConfig.ConfigFolder);
                        }
                        if (clearResults | clearCandidates | clearTests)
                        {
                            ResultService.ResetTable(db);
                        }
                        if (clearScorecards | clearCandidates)
                        {
                            ScorecardService2.RunSqlCommand(db);
                        }
                        if (clearLectures | clearCandidates)
                        {
                            LectureRepository.ResetTables(db);
                        }
                        if (clearSms)
                        {
                            SmsManager.TruncateSmsTable(db);
                        }
                        if (clearDevices | clearCandidates | clearTests)
                        {
                            DeviceRepository.ClearTables(db);
                        }
                        // A final SaveChanges commits whatever the helper calls left pending on
                        // the shared context.
                        db.SaveChanges();
                    }
                    return new OperationResult(true, StringTable.qzo(), null);
                }, result =>
                {
                    StatusPanel.GetInstance().RemoveItem(progressHandle);
                    if (result.IsSuccess())
                    {
                        // On success the candidate, test and lecture repositories are notified
                        // before the notification is shown; on failure only the message dialog
                        // appears.
                        App.Services.CandidateRepository.InvokeCallbacks();
                        TestTableRepository.InvokeCallbacks();
                        LectureRepository.NotifySubscribers();
                        Notifier.ShowNotification(title, result.GetMessage(), null);
                        return;
                    }
                    ControlFactory.ShowMessageDialog(result.GetMessage(), title, StringTable.GetString11(), null, null);
                });
            }, StringTable.GetString11(), StringTable.GetString11());
            dialog.ShowDialog(parent);
        }

        /// <summary>
        /// Keeps the first 32 characters of CryptoHelper.Sha1Hex applied to StringTable.qbx();
        /// Substring throws if that string is shorter. Backup encryption and every Import method
        /// use this key, so changing it leaves existing archives unreadable by the Import methods.
        /// </summary>
        public static string GetEncryptionKey()
        {
            return CryptoHelper.Sha1Hex(StringTable.qbx()).Substring(0, 32);
        }
    }
}
