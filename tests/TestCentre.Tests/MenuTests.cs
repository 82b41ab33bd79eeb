using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using App.Services;
using CandidateRepository = App.Services.CandidateRepository;
using Support;
using Svg.Elements;
using Xunit;

namespace TestCentre.Tests
{
    /// <summary>
    /// The main menu's jobs (File, Templates, Tools), each through the code its menu item calls,
    /// over the database that DatabaseFixture runs and a scratch folder for the program's files.
    /// </summary>
    [Collection("Database")]
    public class MenuTests : IDisposable
    {
        readonly string dir = Path.Combine(Path.GetTempPath(), "tc-menus-" + Guid.NewGuid().ToString("N").Substring(0, 8));
        readonly string[] saved = { AppConfig.CacheFolder, AppConfig.ConfigFolder, AppConfig.TempFolder, AppConfig.LogFolder };

        public MenuTests()
        {
            AppConfig.CacheFolder = Folder("cache");
            AppConfig.ConfigFolder = Folder("files");
            AppConfig.TempFolder = Folder("temp");
            AppConfig.LogFolder = Folder("log");
        }

        public void Dispose()
        {
            AppConfig.CacheFolder = saved[0];
            AppConfig.ConfigFolder = saved[1];
            AppConfig.TempFolder = saved[2];
            AppConfig.LogFolder = saved[3];
            Directory.Delete(dir, true);
        }

        string Folder(string name)
        {
            return Directory.CreateDirectory(Path.Combine(dir, name)).FullName;
        }

        static IEnumerable<Control> All(Control parent)
        {
            foreach (Control c in parent.Controls)
            {
                yield return c;
                foreach (Control d in All(c)) yield return d;
            }
        }

        /// <summary>
        /// While the action runs, each modal window that opens is answered by the next step (a
        /// window left without a step is closed); then the message loop runs until done holds.
        /// </summary>
        static void Answering(Action action, Func<bool> done, params Action<Form>[] steps)
        {
            var answered = new HashSet<Form>();
            var timer = new Timer { Interval = 200 };
            int next = 0;
            timer.Tick += delegate
            {
                foreach (Form open in Application.OpenForms.Cast<Form>().Where(f => f.Modal && f.Visible && f.Opacity == 1 && !answered.Contains(f)).ToList())
                {
                    answered.Add(open);
                    if (next < steps.Length) steps[next++](open);
                    else open.Close();
                }
            };
            timer.Start();
            try
            {
                action();
                DateTime end = DateTime.Now.AddSeconds(30);
                while (!done() && DateTime.Now < end)
                {
                    Application.DoEvents();
                    System.Threading.Thread.Sleep(20);
                }
                Assert.True(done());
            }
            finally
            {
                timer.Dispose();
            }
        }

        /// <summary>Answers Mono's file dialog with a path, as a user types it and presses OK.</summary>
        static Action<Form> FileAnswer(string path)
        {
            return dialog =>
            {
                ComboBox box = All(dialog).OfType<ComboBox>().First(c => c.GetType() == typeof(ComboBox) && c.DropDownStyle == ComboBoxStyle.DropDown);
                box.Text = path;
                dialog.AcceptButton.PerformClick();
            };
        }

        /// <summary>Ticks the check boxes of the given texts and presses the button of the given text.</summary>
        static Action<Form> Press(string button, params string[] ticks)
        {
            return dialog =>
            {
                foreach (CheckBox box in All(dialog).OfType<CheckBox>().Where(b => ticks.Contains(b.Text)))
                    box.Checked = true;
                All(dialog).OfType<Button>().First(b => b.Text == button).PerformClick();
            };
        }

        /// <summary>A toast or a dialog that shows the text.</summary>
        static bool Shown(string text)
        {
            return Application.OpenForms.Cast<Form>().Any(f => All(f).Any(c => c.Text == text));
        }

        [Fact(Skip = "Mono's file dialog, answered by a timer, hangs at times in the full run: open on issue 9")]
        public void SaveClientCopiesTheInstallerAtItsConfiguredPathAndReportsAMissingOne()
        {
            string serverConfigPath = AppConfig.ServerConfigPath;
            AppConfig.ServerConfigPath = Folder("server");
            try
            {
                string installer = new ServerSettings(true).GetClientFullPath();
                string target = Path.Combine(dir, "client");
                // The notifier shows no more than three toasts at once: earlier ones are let go first.
                Answering(() => { }, () => Alerts.ToastManager.GetInstance().GetActiveCount() < 3);
                Answering(ClientFileSaver.SaveClient, () => Shown(StringTable.qrv()), FileAnswer(target));
                Assert.False(File.Exists(target + Path.GetExtension(installer)));

                File.WriteAllText(installer, "installer");
                Answering(ClientFileSaver.SaveClient, () => File.Exists(target + Path.GetExtension(installer)), FileAnswer(target));
                Assert.Equal("installer", File.ReadAllText(target + Path.GetExtension(installer)));
            }
            finally
            {
                AppConfig.ServerConfigPath = serverConfigPath;
            }
        }

        [Fact(Skip = "Mono's file dialog, answered by a timer, hangs at times in the full run: open on issue 9")]
        public void CsvTemplateIsSavedUnderTheChosenName()
        {
            string target = Path.Combine(dir, "tests");
            Answering(TemplateExporter.SaveTestCsvTemplate, () => File.Exists(target + StringTable.CsvExtension()), FileAnswer(target));
            Assert.Equal(TestCentre.Properties.Resources.test_csv_template, File.ReadAllText(target + StringTable.CsvExtension()));
        }
    

        [Fact(Skip = "Mono's file dialog, answered by a timer, hangs at times in the full run: open on issue 9")]
        public void BackupThenRestoreBringsBackDeletedCandidatesAndTests()
        {
            string key = Guid.NewGuid().ToString("N").Substring(0, 8).ToUpper();
            string[] regnos = { "BK1" + key, "BK2" + key };
            foreach (string regno in regnos)
                Assert.True(CandidateRepository.AddCandidate(new CandidateTable { Regno = regno, Name = "N" + regno }).IsSuccess());
            var added = new System.Threading.Tasks.TaskCompletionSource<OperationResult>();
            TestTableRepository.AddTests(new List<TestTable> { new TestTable { Code = "T" + key, Regno = regnos[0], ContentCode = "c1" } }, added.SetResult);
            Assert.True(added.Task.Wait(30000));
            var parent = new Form();
            IntPtr handle = parent.Handle;
            string zip = Path.Combine(dir, "backup");

            Answering(() => BackupManager.ShowBackupDialog(parent), () => File.Exists(zip + StringTable.orq()), FileAnswer(zip), Press(StringTable.oyb()));
            using (var db = new TestCentreContext())
            {
                db.CandidateTable.RemoveRange(db.CandidateTable.Where(c => regnos.Contains(c.Regno)));
                db.TestTable.RemoveRange(db.TestTable.Where(t => t.Code == "T" + key));
                db.SaveChanges();
            }
            Assert.False(CandidateRepository.FindCandidate(regnos[0]).IsSuccess());

            // The restore dialog's file filter is a hidden text that the placeholder can't stand
            // in for, so the backup is unzipped here as ShowRestoreDialog does, then restored.
            string folder = Folder("restore");
            using (var zipFile = new Ionic.Zip.ZipFile(zip + StringTable.orq()))
                zipFile.ExtractAll(folder);
            Answering(() => BackupManager.RestoreFromFolder(parent, folder), () => !Directory.Exists(folder));
            Assert.Equal("N" + regnos[1], ((CandidateTable)CandidateRepository.FindCandidate(regnos[1]).GetPayload()).Name);
            Assert.Equal(regnos[0], TestTableRepository.FindTestByCode("T" + key).Regno);
            parent.Dispose();
        }
    

        [Fact]
        public void ClearImagesEmptiesTheImageCacheOnlyWhenConfirmed()
        {
            File.WriteAllText(Path.Combine(Folder("cache/abc"), "shot.png"), "png");
            Answering(() => MenuCommandRouter.Dispatch(StringTable.pkv()), () => true, d => d.Close());
            Assert.True(File.Exists(Path.Combine(AppConfig.CacheFolder, "abc", "shot.png")));
            Answering(() => MenuCommandRouter.Dispatch(StringTable.pkv()), () => Directory.Exists(AppConfig.CacheFolder) && !Directory.EnumerateFileSystemEntries(AppConfig.CacheFolder).Any(), Press(StringTable.oyb()));
        }

        [Fact]
        public void DeleteDataEmptiesThePhotoFolderWhenPhotosAreTicked()
        {
            File.WriteAllText(Path.Combine(Folder("files/Photo"), "a.jpg"), "jpg");
            var parent = new Form();
            Answering(() => BackupManager.ShowDeleteDialog(parent), () => !Directory.EnumerateFileSystemEntries(AppConfig.ConfigFolder).Any(), Press(StringTable.oyb(), StringTable.qaw()));
            parent.Dispose();
        }
    

        [Fact]
        public void ScheduleAndNoticeFindNoPendingOrOngoingTestWithoutAValidLicence()
        {
            string key = Guid.NewGuid().ToString("N").Substring(0, 8).ToUpper();
            var added = new System.Threading.Tasks.TaskCompletionSource<OperationResult>();
            TestTableRepository.AddTests(new List<TestTable>
            {
                new TestTable { Code = "P" + key, Regno = "LT" + key, Status = TestTable.PENDING_STATUS, License = "not-issued", Accreditation = TestTable.NONE_ACCREDITATION, Subjects = "Maths" },
                new TestTable { Code = "O" + key, Regno = "LT" + key, Status = TestTable.ONGOING_STATUS, LastDeviceCode = "D1", Subjects = "Maths" },
            }, added.SetResult);
            Assert.True(added.Task.Wait(30000) && added.Task.Result.IsSuccess());
            // Schedule loads with true, Notice with false.
            Assert.Empty(new SubmissionStore().LoadTests("LT" + key, true));
            Assert.Empty(new SubmissionStore().LoadTests("LT" + key, false));
        }
    }
}
