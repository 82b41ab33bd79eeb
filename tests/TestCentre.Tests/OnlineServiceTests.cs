using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using App.Services;
using Newtonsoft.Json;
using Support;
using TestCentre;
using Svg.Elements;
using Xunit;

namespace TestCentre.Tests
{
    /// <summary>Starts the stand-in of the online service on a free port of this machine.</summary>
    public class OnlineServiceFixture : IDisposable
    {
        public readonly Stubs.OnlineService Service;
        private readonly string previousUrl;

        public OnlineServiceFixture()
        {
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            previousUrl = Environment.GetEnvironmentVariable("TESTCENTRE_ONLINE_URL");
            Environment.SetEnvironmentVariable("TESTCENTRE_ONLINE_URL", "http://127.0.0.1:" + port + "/");
            Service = new Stubs.OnlineService(ServerApi.ServiceUrl, StringTable.GetSuccessKey(), StringTable.GetString50(), StringTable.GetDataKey());
            Service.Start();
        }

        public void Dispose()
        {
            Service.Stop();
            Environment.SetEnvironmentVariable("TESTCENTRE_ONLINE_URL", previousUrl);
        }
    }

    public class OnlineServiceTests : IClassFixture<OnlineServiceFixture>
    {
        private readonly Stubs.OnlineService service;

        public OnlineServiceTests(OnlineServiceFixture fixture)
        {
            service = fixture.Service;
        }

        private static ApiResponse Call(Action<ServerApi, Action<ApiResponse>> send)
        {
            TaskCompletionSource<ApiResponse> answer = new TaskCompletionSource<ApiResponse>();
            SynchronizationContext context = SynchronizationContext.Current;
            SynchronizationContext.SetSynchronizationContext(null);
            try
            {
                send(new ServerApi(), response => answer.TrySetResult(response));
            }
            finally
            {
                SynchronizationContext.SetSynchronizationContext(context);
            }
            Assert.True(answer.Task.Wait(30000));
            return answer.Task.Result;
        }

        [Fact]
        public void SyncListsThePublishedNotifications()
        {
            var notification = new Dictionary<string, string> { { "table", "{}" } };
            service.Publish(notification);
            ApiResponse response = Call((api, done) => api.PostEmpty(done));
            Assert.True(response.IsSuccess());
            Assert.Contains(notification, response.GetValue<List<Dictionary<string, string>>>(StringTable.GetDataKey()));
        }

        [Fact]
        public void SmsSendIsRecordedAndAnsweredWithTheRecord()
        {
            var sms = new List<Dictionary<string, string>> { new Dictionary<string, string> { { StringTable.GetRecipientKey(), "5550100" }, { StringTable.GetString50(), "Hello" } } };
            ApiResponse response = Call((api, done) => api.PostListWithKeyDirect(sms, StringTable.GetString11(), done));
            Assert.True(response.IsSuccess());
            Assert.Contains(sms[0], service.Sent);
            Assert.Equal(sms, response.GetValue<List<Dictionary<string, string>>>(StringTable.GetDataKey()));
        }

        [Fact]
        public void LicenceRequestIsRefused()
        {
            var batch = new Dictionary<string, object> { { StringTable.GetBatchNoKey(), "B1" }, { StringTable.GetListKey(), new List<object>() } };
            ApiResponse response = Call((api, done) => api.PostObject(batch, done));
            Assert.False(response.IsSuccess());
            Assert.True(response.IsPersistent());
            Assert.False(response.HasKey(StringTable.GetDataKey()));
        }

        [Fact]
        public void UpdateCheckIsAnsweredWithTheConfiguredVersions()
        {
            service.Versions["CLIENT_PLATFORM"] = "9.1.0";
            ApiResponse response = Call((api, done) => api.PostEmpty(done));
            Assert.Equal("9.1.0", response.GetValue<Dictionary<string, object>>("result")["CLIENT_PLATFORM"]);
        }

        /// <summary>The dialogs touch their controls in the callbacks.</summary>
        [Fact]
        public void AnswerComesBackOnTheCallingUiThread()
        {
            int uiThread = Thread.CurrentThread.ManagedThreadId, callbackThread = -1;
            SynchronizationContext previous = SynchronizationContext.Current;
            SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());
            var timeout = new System.Windows.Forms.Timer { Interval = 30000 };
            timeout.Tick += delegate { Application.ExitThread(); };
            timeout.Start();
            new ServerApi().PostEmpty(response =>
            {
                callbackThread = Thread.CurrentThread.ManagedThreadId;
                Application.ExitThread();
            });
            Application.Run();
            timeout.Dispose();
            SynchronizationContext.SetSynchronizationContext(previous);
            Assert.Equal(uiThread, callbackThread);
        }

        /// <summary>
        /// The buy dialog adds the contact text only to an error that is not the service's own
        /// answer (TipJarManager), so the service's refusal is persistent and a failed connection
        /// is not.
        /// </summary>
        [Fact]
        public void UnpaidPurchaseIsPersistentButAnUnreachableServiceIsNot()
        {
            ApiResponse unpaid = Call((api, done) => api.PostNotification(new Dictionary<string, string>(), done));
            Assert.False(unpaid.IsSuccess());
            Assert.True(unpaid.IsPersistent());

            string url = ServerApi.ServiceUrl;
            Environment.SetEnvironmentVariable("TESTCENTRE_ONLINE_URL", "http://127.0.0.1:1/");
            ApiResponse unreachable;
            try
            {
                unreachable = Call((api, done) => api.PostNotification(new Dictionary<string, string>(), done));
            }
            finally
            {
                Environment.SetEnvironmentVariable("TESTCENTRE_ONLINE_URL", url);
            }
            Assert.False(unreachable.IsSuccess());
            Assert.False(unreachable.IsPersistent());
        }
    }

    /// <summary>
    /// The jobs from their screens through ServerApi to the stand-in and back. A timer answers the
    /// dialogs; the answers come back on this thread's message loop.
    /// </summary>
    [Collection("Database")]
    public class OnlineJobsTests : IClassFixture<OnlineServiceFixture>
    {
        private readonly Stubs.OnlineService service;

        public OnlineJobsTests(OnlineServiceFixture fixture)
        {
            service = fixture.Service;
        }

        static void Fill(Alerts.ModalForm dialog, string name, string value)
        {
            ((Alerts.BaseInputPanel)dialog.GetControl(name)).Input.Text = value;
        }

        static OperationResult Await(Action<Action<OperationResult>> call)
        {
            var done = new TaskCompletionSource<OperationResult>();
            SynchronizationContext context = SynchronizationContext.Current;
            SynchronizationContext.SetSynchronizationContext(null);
            call(result => done.TrySetResult(result));
            SynchronizationContext.SetSynchronizationContext(context);
            Assert.True(done.Task.Wait(30000));
            return done.Task.Result;
        }

        static string Unique(string prefix)
        {
            return prefix + Guid.NewGuid().ToString("N").Substring(0, 8);
        }

        /// <summary>
        /// Starts the job and runs the message loop (on the UI thread's context, where ServerApi
        /// answers) until a dialog is answered false (and closed) or done holds. Each dialog that
        /// opens is given once to answer, which fills it and presses a button, or returns false.
        /// Gives each dialog's title and texts.
        /// </summary>
        static List<string> Run(Action start, Func<Alerts.ModalForm, bool> answer, Func<bool> done = null)
        {
            bool finished = false;
            SynchronizationContext previous = SynchronizationContext.Current;
            SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());
            try
            {
                return Dialogs.Answering(start, dialog =>
                {
                    if (dialog is Alerts.ModalForm modal && answer(modal)) return true;
                    finished = true;
                    return false;
                }, () => finished || done?.Invoke() == true);
            }
            finally
            {
                SynchronizationContext.SetSynchronizationContext(previous);
            }
        }

        [Fact]
        public void UpdateCheckTellsTheLatestVersionThenOffersANewerOne()
        {
            service.Versions.Clear();
            Func<List<string>> check = () => Run(() => new UpdateChecker(null).CheckForUpdates(false), d => false);
            Assert.Equal(new[] { "Check_For_Updates: You_Have_The_Latest_Version" }, check());

            service.Versions["CLIENT_PLATFORM_MIN"] = "zz9";
            service.Versions["SERVER_PLATFORM_DOWNLOAD"] = "http://127.0.0.1:1/setup.exe";
            Assert.Equal(new[] { "Check_For_Updates: Update_Client_Available_2_zz9_3" }, check());
        }

        /// <summary>
        /// The create's second step posts the name, e-mail and the code (its first step's name
        /// and e-mail checks rest on hidden patterns).
        /// </summary>
        [Fact]
        public void AccountCreateThatTheServiceRefusesIsShownAsAnErrorAndNoAccountIsSaved()
        {
            string code = new ServerSettings(true).AccountCode;
            var data = new Dictionary<string, string> { { StringTable.GetString659(), "Ada Centre" }, { StringTable.GetString1695(), "ada@example.com" } };
            List<string> seen = Run(() => new AccountDialogs().ShowAccountDetailsDialog(data), dialog =>
            {
                if (dialog.GetControl(StringTable.GetString1699()) == null) return false;
                Fill(dialog, StringTable.GetString1699(), "C0DE42");
                Dialogs.Click(dialog, StringTable.GetString1423());
                return true;
            });
            Assert.Equal(StringTable.GetString1700() + ": Refused: this service keeps no accounts and gives no licences.", seen.Last());
            Assert.Equal(code, new ServerSettings(true).AccountCode);
        }

        /// <summary>
        /// The account check stays in force: without a signed-in account nothing is posted. (With
        /// the texts as placeholders no stored account loads back, so the buy never gets further.)
        /// </summary>
        [Fact]
        public void BuyingCreditsWithoutAnAccountIsRefusedBeforeAnythingIsPosted()
        {
            Assert.Equal(new[] { StringTable.UnableToListedField() + ": " + StringTable.UnableToBuy() + "SMS" + StringTable.PostFix() },
                Run(() => new TransferDialogs().OpenBuy("SMS"), dialog => false));
        }

        [Fact]
        public void PushedNotificationIsListedInTheMessageCentreMarkedReadAndTheBellCountFollows()
        {
            string hash = Unique("n");
            service.Publish(new Dictionary<string, string> { { StringTable.ovm(), JsonConvert.SerializeObject(new { Hash = hash, Title = "Exam day", Body = "Doors open at 8" }) }, { StringTable.ovn(), "false" } });
            var counts = new List<int>();
            ProgressHub.SubscribeLocal(StringTable.GetNotificationChannel(), () => ProgressHub.AddNotificationCountListener(counts.Add));
            Func<NotifyTable> stored = () =>
            {
                NotifyTable found = null;
                NotifyService.LoadNotifications(list => found = list.SingleOrDefault(n => n.Hash == hash));
                return found;
            };
            try
            {
                Run(() => NotificationDialogs.ShowNotifications(null), dialog => dialog.Title == StringTable.GetNotificationsTitle(), () => stored()?.IsRead() == true);
                Application.OpenForms.OfType<Alerts.ModalForm>().Single(f => f.Title == StringTable.GetNotificationsTitle()).Close();
                Assert.True(stored().IsRead());
                Assert.True(counts.Max() > 0);
                Assert.Equal(0, counts.Last());
            }
            finally
            {
                DatabaseFixture.DisconnectLocal();
            }
        }

        [Fact]
        public void LicenceRequestsAreRefusedAndTheTestStaysUnlicensed()
        {
            var test = new TestTable { Code = Unique("T"), Regno = Unique("L-"), Subjects = "Maths" };
            Assert.True(Await(done => TestTableRepository.AddTests(new List<TestTable> { test }, done)).IsSuccess());
            List<string> seen = Run(() => new TestScheduleEditor(null, null).ConfirmLicensing(new List<TestTable> { test }), dialog =>
            {
                if (dialog.GetControl(StringTable.GetString1433()) == null) return false;
                Fill(dialog, StringTable.GetString1433(), "key-1");
                Dialogs.Click(dialog, StringTable.GetString1679());
                return true;
            });
            const string refused = "Refused: this service keeps no accounts and gives no licences.";
            Assert.Equal(StringTable.GetString2149() + ": " + refused, seen.Last());
            Assert.False(TestTableRepository.FindTestByCode(test.Code).IsLicensed());

            var scorecard = new ScorecardTable { Regno = test.Regno, Code = Unique("S") };
            Assert.Equal(refused, Await(done => ScorecardService.GetInstance().UploadScorecards(new List<ScorecardTable> { scorecard }, "B1", done)).GetMessage());
            var lecture = new LectureTable { Regno = test.Regno, Code = Unique("L"), Subject = "Maths" };
            Assert.Equal(refused, Await(done => LectureImporter.GetInstance().SaveToServer(new List<LectureTable> { lecture }, "E1", done)).GetMessage());
        }
    }
}
