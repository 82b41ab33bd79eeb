using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading.Tasks;
using App.Services;
using TestCentre;
using Xunit;
using Xunit.Abstractions;
using Xunit.Sdk;

[assembly: TestFramework("TestCentre.Tests.PrivateDataRoot", "TestCentre.Tests")]

namespace TestCentre.Tests
{
    /// <summary>
    /// Starts the program's database server once, on a fresh data folder and a free port, and
    /// stops it after the last test of the collection.
    /// </summary>
    public class DatabaseFixture : IDisposable
    {
        public DatabaseFixture()
        {
            AppConfig.DataRoot = Path.Combine(Path.GetTempPath(), "tc-db-" + Guid.NewGuid().ToString("N").Substring(0, 8));
            TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            AppConfig.ServerPort = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            AppConfig.Initialize();
            ServerManager.GetInstance().Running = true;
        }

        public void Dispose()
        {
            ServerManager.GetInstance().Shutdown();
            Directory.Delete(AppConfig.DataRoot, true);
        }

        /// <summary>
        /// Clears the hub's local channels (Form1 does so when it closes; a test's own listener
        /// can't be taken off alone) and lets NotifyService hook its listeners again on its next
        /// Subscribe: the clear drops its hook while its flag stays set.
        /// </summary>
        public static void DisconnectLocal()
        {
            ProgressHub.DisconnectLocal();
            typeof(NotifyService).GetField("hooked", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, false);
        }
    }

    /// <summary>
    /// AppConfig fixes its data root under the user's application data when it loads: the tests
    /// get a fresh one of their own for each run (set before any test runs, removed when the
    /// run ends), so no file of another run, or of the user's own data, is read or left.
    /// </summary>
    public class PrivateDataRoot : XunitTestFramework
    {
        public PrivateDataRoot(IMessageSink sink) : base(sink)
        {
            string root = Path.Combine(Path.GetTempPath(), "tc-run-" + Guid.NewGuid().ToString("N").Substring(0, 8));
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", root);
            AppDomain.CurrentDomain.DomainUnload += delegate { if (Directory.Exists(root)) Directory.Delete(root, true); };
        }
    }

    [CollectionDefinition("Database")]
    public class DatabaseCollection : ICollectionFixture<DatabaseFixture>
    {
    }

    [Collection("Database")]
    public class DatabaseTests
    {
        private static OperationResult Await(Action<Action<OperationResult>> call)
        {
            var done = new TaskCompletionSource<OperationResult>();
            call(result => done.SetResult(result));
            Assert.True(done.Task.Wait(30000));
            return done.Task.Result;
        }

        private static string Unique(string prefix)
        {
            return prefix + Guid.NewGuid().ToString("N").Substring(0, 8);
        }

        [Fact]
        public void FirstStartMakesTheSchemaAndTheServerGoesOnline()
        {
            Assert.True(ServerManager.GetInstance().AreServersRunning());
            Assert.True(SettingsCache.LoadSettings());
            Assert.True(DbHelper.TableExists("test_info"));
            Assert.True(DbHelper.ColumnExists("settings", "key"));
            Assert.False(DbHelper.TableExists("no_such_table"));
        }

        [Fact]
        public void ARestartKeepsTheDataAndListenersHearEachChange()
        {
            string key = Unique("k");
            Assert.True(SettingsCache.SaveSetting(key, 7L));
            var heard = new List<bool>();
            ServerManager manager = ServerManager.GetInstance();
            manager.AddStateListener(() => heard.Add(manager.AreServersRunning()));

            manager.Running = false;
            Assert.False(SettingsCache.LoadSettings());
            manager.Running = true;
            Assert.True(SettingsCache.LoadSettings());
            Assert.Equal(7L, SettingsCache.GetLongSetting(key));
            Assert.Equal(new[] { false, true }, heard);
        }

        [Fact]
        public void CandidatesAreAddedFoundAndUpdated()
        {
            string regno = Unique("REG/");
            Assert.True(CandidateRepository.AddCandidate(new CandidateTable { Regno = regno, Name = "Ada" }).IsSuccess());
            var found = (CandidateTable)CandidateRepository.FindCandidate(regno).GetPayload();
            Assert.Equal("Ada", found.Name);

            Assert.True(Await(cb => CandidateRepository.UpdateCandidateAsync(new CandidateTable { Regno = regno, Name = "Ada L" }, cb)).IsSuccess());
            Assert.Equal("Ada L", ((CandidateTable)CandidateRepository.FindCandidate(regno).GetPayload()).Name);
            Assert.Contains(CandidateRepository.GetAllCandidates(), c => c.Regno == regno);

            // A batch that names one new candidate twice, in either case, stores it once.
            string twice = Unique("REG/");
            Assert.True(CandidateRepository.AddCandidates(new List<CandidateTable> { new CandidateTable { Regno = twice, Name = "A" }, new CandidateTable { Regno = twice.ToLower(), Name = "B" } }).IsSuccess());
            Assert.Single(CandidateRepository.GetAllCandidates(), c => c.Regno.Equals(twice, System.StringComparison.OrdinalIgnoreCase));
        }

        [Fact]
        public void AMissingRecordIsReportedAsAFailedResult()
        {
            var missing = CandidateRepository.FindCandidate(Unique("NONE-"));
            Assert.False(missing.IsSuccess());
            Assert.Null(missing.GetPayload());
            Assert.False(Await(cb => CandidateRepository.UpdateCandidateAsync(new CandidateTable { Regno = Unique("NONE-") }, cb)).IsSuccess());
            Assert.Null(TestTableRepository.FindTestByCode(Unique("NONE-")));
        }

        [Fact]
        public void TestsAreScheduledAndFoundByRegnoBatchAndDateRange()
        {
            string batch = Unique("B"), a = Unique("A"), b = Unique("B");
            var tests = new List<TestTable>
            {
                new TestTable { Code = Unique("T"), Regno = a, BatchNo = batch, ContentCode = "c1" },
                new TestTable { Code = Unique("T"), Regno = b, BatchNo = batch, ContentCode = "c2" },
            };
            Assert.True(Await(cb => TestTableRepository.AddTests(tests, cb)).IsSuccess());

            var byRegno = (List<TestTable>)Await(cb => TestTableRepository.QueryByRegno(a.ToLower(), cb)).GetPayload();
            Assert.Equal(tests[0].Code, byRegno.Single().Code);
            Assert.Equal(2, ((List<TestTable>)Await(cb => TestTableRepository.QueryByBatchNos(new List<string> { batch }, cb)).GetPayload()).Count);

            int now = (int)TimeConverter.PhpNowTimestamp();
            var inRange = (List<TestTable>)Await(cb => TestTableRepository.QueryByEntryDateRange(now - 60, now + 60, cb)).GetPayload();
            Assert.Contains(inRange, t => t.Code == tests[1].Code);
            var searched = (List<TestTable>)Await(cb => TestTableRepository.SearchTests(new List<string>(), batch, null, "c2", now - 60, now + 60, cb)).GetPayload();
            Assert.Equal(b, searched.Single().Regno);
            Assert.Equal(tests[1].Regno, TestTableRepository.FindTestByCode(tests[1].Code.ToLower()).Regno);
            Assert.Single((List<TestTable>)Await(cb => TestTableRepository.LoadRecentTests(cb, 1)).GetPayload());
        }

        [Fact]
        public void ResultsAreStoredAndListed()
        {
            string regno = Unique("R\\"), code = Unique("TC\\");
            ResultService.AddRange(new[] { new ResultTable { Regno = regno, TestCode = code, Data = "{}", ClassName = "JSS1" } });
            Assert.Equal(regno, ResultService.FindByTestCode(code).Regno);
            Assert.Single(ResultService.ListByRegno(regno));
            var found = (List<ResultTable>)Await(cb => ResultService.SearchAsync(new List<string> { regno }, "jss1", null, 0, 0, cb)).GetPayload();
            Assert.Equal(code, found.Single().TestCode);
        }

        [Fact]
        public void ScorecardsAreCreatedAndFound()
        {
            string code = Unique("SC");
            Assert.True(ScorecardService2.InsertScorecard(new ScorecardTable { Code = code, Regno = "R1", Subject = "Maths" }).IsSuccess());
            Assert.False(ScorecardService2.InsertScorecard(new ScorecardTable { Code = code }).IsSuccess());
            Assert.Equal("Maths", ScorecardService2.FindByCode(code.ToLower()).Subject);
        }

        [Fact]
        public void LecturesAreAddedAndFoundByRegnoCodeAndLicence()
        {
            string regno = Unique("L");
            var licensed = new LectureTable { Code = Unique("LC"), Regno = regno, ContentCode = "bio", Subject = "Cells", License = "key" };
            var open = new LectureTable { Code = Unique("LC"), Regno = regno, ContentCode = "bio", Subject = "Genes" };
            Assert.True(Await(cb => LectureRepository.ProcessCandidates(new List<LectureTable> { licensed, open }, cb)).IsSuccess());

            Assert.Equal(2, LectureRepository.FindLecturesByRegno(regno).Count);
            Assert.Equal("Genes", LectureRepository.FindLectureByCode(open.Code.ToUpper()).Subject);
            var onlyLicensed = (List<LectureTable>)Await(cb => LectureRepository.ProcessFilteredRegnos(new List<string> { regno }, "bio", "True", 0, 0, cb)).GetPayload();
            Assert.Equal(licensed.Code, onlyLicensed.Single().Code);

            var added = new LectureTable { Regno = Unique("L"), ContentCode = "chem", Subject = "Acids" };
            Assert.True(LectureRepository.AddLecture(added).IsSuccess());
            Assert.False(LectureRepository.AddLecture(new LectureTable { Regno = added.Regno, ContentCode = "chem", Subject = "Acids" }).IsSuccess());
            Assert.Equal(added.Regno, LectureRepository.FindLectureByCode(added.Code).Regno);
        }

        [Fact]
        public void SettingsAreSavedAndRead()
        {
            string key = Unique("k");
            Assert.True(SettingsCache.SaveSetting(key, 42L));
            Assert.True(SettingsCache.SaveSetting(key, 43L));
            Assert.True(SettingsCache.LoadSettings());
            Assert.Equal(43L, SettingsCache.GetLongSetting(key));
        }

        [Fact]
        public void AFoldersSummaryTalliesItsLecturesTestsAndFinishedActivities()
        {
            // A folder of a subject's part as the content's data has it: a lecture and a test.
            var folder = new Charting.TestFolder(Unique("Week"), null);
            var lecture = new Dictionary<string, object> { [Support.StringTable.nur()] = Unique("M"), [Support.StringTable.ons()] = "Cells", [Support.StringTable.osh()] = "cells.pdf",
                ["type"] = "LECTURE", ["lecture"] = new Dictionary<string, object> { ["PageCount"] = 12, ["Duration"] = 600 } };
            var test = new Dictionary<string, object> { [Support.StringTable.nur()] = Unique("M"), [Support.StringTable.ons()] = "Quiz", [Support.StringTable.osh()] = "quiz",
                ["type"] = "TEST", ["test"] = new Dictionary<string, object> { ["ObtainableMark"] = 40 } };
            var data = Newtonsoft.Json.JsonConvert.DeserializeObject<Dictionary<string, object>>(Newtonsoft.Json.JsonConvert.SerializeObject(new Dictionary<string, object>
            {
                [Support.StringTable.osa()] = 2, [Support.StringTable.osb()] = new[] { lecture, test },
                [Support.StringTable.osl()] = "", [Support.StringTable.ohi()] = "", [Support.StringTable.ojn()] = "Week",
            }));
            Assert.True(folder.LoadFromData(data));

            string code = Unique("LC");
            var done = new TaskCompletionSource<LectureActivityTable>();
            LectureActivityRepository.GetOrCreateActivityAsync(code, "R1", "bio", folder.items[0], done.SetResult);
            Assert.True(done.Task.Wait(30000));
            Assert.Equal("LECTURE", done.Task.Result.MaterialType);
            done.Task.Result.CompletionLevel = 100;
            var saved = new TaskCompletionSource<bool>();
            LectureActivityRepository.UpsertActivityAsync(done.Task.Result, () => saved.SetResult(true));
            Assert.True(saved.Task.Wait(30000));

            var summary = LectureActivityRepository.BuildSummary(code, folder);
            Assert.Equal(12, summary.RevisitCount);
            Assert.Equal(600, summary.Percentage);
            Assert.Equal(40, summary.MarkedCount);
            Assert.Equal(1, summary.CorrectCount);
            Assert.Equal(50, summary.QuestionCount);
        }

        [Fact]
        public void NotificationsAreMarkedReadAndCleared()
        {
            // Starts from an empty store: the collection's other tests leave their notifications.
            Assert.True(Await(cb => NotifyService.ClearNotifications(cb)).IsSuccess());
            Assert.True(Await(cb => ProgressHub.SaveNotification(new NotifyTable { Hash = Unique("h"), Title = "Update", Body = "b", Category = "OTHER", Action = "[]" }, cb)).IsSuccess());
            var counts = new List<int>();
            ProgressHub.SubscribeLocal(Support.StringTable.GetNotificationChannel(), () => ProgressHub.AddNotificationCountListener(counts.Add));
            try
            {
                var loaded = new TaskCompletionSource<List<NotifyTable>>();
                NotifyService.LoadNotifications(loaded.SetResult);
                Assert.True(loaded.Task.Wait(30000));
                NotifyTable first = loaded.Task.Result.First(n => n.Read == 0);
                first.Read = 1;
                Assert.True(Await(cb => NotifyService.SaveNotifications(new List<NotifyTable> { first }, cb)).IsSuccess());
                Assert.Equal(new[] { 0 }, counts);
                Assert.True(Await(cb => NotifyService.ClearNotifications(cb)).IsSuccess());
                loaded = new TaskCompletionSource<List<NotifyTable>>();
                NotifyService.LoadNotifications(loaded.SetResult);
                Assert.True(loaded.Task.Wait(30000));
                Assert.Empty(loaded.Task.Result);
            }
            finally
            {
                DatabaseFixture.DisconnectLocal();
            }
        }

        [Fact]
        public void SmsTemplatesAreAddedAndRemoved()
        {
            string name = Unique("Welcome");
            Assert.True(Await(cb => SmsManager.AddSms(name, "Centre", "Hello {name}", cb)).IsSuccess());
            Assert.False(Await(cb => SmsManager.AddSms(name.ToUpper(), "Centre", "again", cb)).IsSuccess());
            Assert.True(SmsManager.SmsByName.ContainsKey(name));
            Assert.True(Await(cb => SmsManager.DeleteSms(name, cb)).IsSuccess());
            Assert.False(Await(cb => SmsManager.DeleteSms(name, cb)).IsSuccess());
        }
    }
}
