using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using App.Services;
using Support;
using Xunit;

namespace TestCentre.Tests
{
    /// <summary>Starts the stand-in of the online service on a free port of this machine.</summary>
    public class OnlineServiceFixture : IDisposable
    {
        public readonly Stubs.OnlineService Service;

        public OnlineServiceFixture()
        {
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            Environment.SetEnvironmentVariable("TESTCENTRE_ONLINE_URL", "http://127.0.0.1:" + port + "/");
            Service = new Stubs.OnlineService(ServerApi.ServiceUrl, StringTable.GetSuccessKey(), StringTable.GetString50(), StringTable.GetDataKey());
            Service.Start();
        }

        public void Dispose()
        {
            Service.Stop();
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
}
