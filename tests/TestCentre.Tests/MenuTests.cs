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
using static TestCentre.Tests.Dialogs;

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

        [Fact]
        public void SaveClientCopiesTheInstallerAtItsConfiguredPathAndReportsAMissingOne()
        {
            string serverConfigPath = AppConfig.ServerConfigPath;
            AppConfig.ServerConfigPath = Folder("server");
            try
            {
                string installer = new ServerSettings(true).GetClientFullPath();
                string target = Path.Combine(dir, "client");
                NoToasts();
                Answering(ClientFileSaver.SaveClient, Steps(FileAnswer(target)), () => Shown(StringTable.qrv()));
                Assert.False(File.Exists(target + Path.GetExtension(installer)));

                File.WriteAllText(installer, "installer");
                NoToasts();
                Answering(ClientFileSaver.SaveClient, Steps(FileAnswer(target)), () => Shown(StringTable.qru()));
                Assert.Equal("installer", File.ReadAllText(target + Path.GetExtension(installer)));
            }
            finally
            {
                AppConfig.ServerConfigPath = serverConfigPath;
            }
        }

        [Fact]
        public void CsvTemplateIsSavedUnderTheChosenName()
        {
            string target = Path.Combine(dir, "tests");
            Answering(TemplateExporter.SaveTestCsvTemplate, Steps(FileAnswer(target)), () => File.Exists(target + StringTable.CsvExtension()));
            Assert.Equal(TestCentre.Properties.Resources.test_csv_template, File.ReadAllText(target + StringTable.CsvExtension()));
        }
    

        [Fact]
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
            // On a fresh data folder the candidates' photo folder is the one the start makes.
            Directory.Delete(ServiceLocator.GetSyncService().GetPhotoFolder(), true);
            AppConfig.Initialize();
            File.WriteAllText(Path.Combine(ServiceLocator.GetSyncService().GetPhotoFolder(), "BK1" + key + ".jpg"), "jpg");

            Answering(() => BackupManager.ShowBackupDialog(parent), Steps(FileAnswer(zip), Press(StringTable.oyb())), () => File.Exists(zip + StringTable.orq()));
            using (var db = new TestCentreContext())
            {
                db.CandidateTable.RemoveRange(db.CandidateTable.Where(c => regnos.Contains(c.Regno)));
                db.TestTable.RemoveRange(db.TestTable.Where(t => t.Code == "T" + key));
                db.SaveChanges();
            }
            CandidateRepository.GetAllCandidates();
            Assert.False(CandidateRepository.CandidatesByRegno.ContainsKey(regnos[0]));

            // The Candidates page lists what the repository holds: the restored candidate is listed again.
            Answering(() => BackupManager.ShowRestoreDialog(parent), Steps(FileAnswer(zip + StringTable.orq())), () => CandidateRepository.CandidatesByRegno.ContainsKey(regnos[0]));
            Assert.Equal("N" + regnos[1], ((CandidateTable)CandidateRepository.FindCandidate(regnos[1]).GetPayload()).Name);
            Assert.Equal(regnos[0], TestTableRepository.FindTestByCode("T" + key).Regno);

            // A backup whose candidates don't decrypt is reported as not restored.
            string broken = Path.Combine(dir, "broken" + StringTable.orq());
            using (var zipFile = new Ionic.Zip.ZipFile())
            {
                zipFile.AddEntry(StringTable.qbd(), "garbage");
                zipFile.Save(broken);
            }
            bool told = false;
            var seen = Answering(() => BackupManager.ShowRestoreDialog(parent), Steps(FileAnswer(broken), d => { told = true; return false; }), () => told);
            Assert.Contains(StringTable.qyz(), seen.Last());

            // A backup whose photos can't be copied back (the photo folder is gone) is reported as not restored.
            Directory.Delete(ServiceLocator.GetSyncService().GetPhotoFolder(), true);
            told = false;
            seen = Answering(() => BackupManager.ShowRestoreDialog(parent), Steps(FileAnswer(zip + StringTable.orq()), d => { told = true; return false; }), () => told);
            Assert.Contains(StringTable.qyz(), seen.Last());
            AppConfig.Initialize();
            parent.Dispose();
        }
    

        [Fact]
        public void ClearImagesEmptiesTheImageCacheOnlyWhenConfirmed()
        {
            File.WriteAllText(Path.Combine(Folder("cache/abc"), "shot.png"), "png");
            Answering(() => MenuCommandRouter.Dispatch(StringTable.pkv()), d => false, () => true);
            Assert.True(File.Exists(Path.Combine(AppConfig.CacheFolder, "abc", "shot.png")));
            // The clear's notification comes once the cache is deleted and made again.
            NoToasts();
            Answering(() => MenuCommandRouter.Dispatch(StringTable.pkv()), Press(StringTable.oyb()), () => Shown(StringTable.qrx()));
            Assert.True(Directory.Exists(AppConfig.CacheFolder) && !Directory.EnumerateFileSystemEntries(AppConfig.CacheFolder).Any());
        }

        [Fact]
        public void DeleteDataEmptiesThePhotoFolderWhenPhotosAreTicked()
        {
            File.WriteAllText(Path.Combine(Folder("files/Photo"), "a.jpg"), "jpg");
            var parent = new Form();
            Answering(() => BackupManager.ShowDeleteDialog(parent), Press(StringTable.oyb(), StringTable.qaw()), () => !Directory.EnumerateFileSystemEntries(AppConfig.ConfigFolder).Any());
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
