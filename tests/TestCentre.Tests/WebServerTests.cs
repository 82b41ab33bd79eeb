using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Net.Sockets;
using System.Runtime.Remoting.Channels;
using System.Threading.Tasks;
using Alerts;
using App.Services;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Support;
using Xunit;

namespace TestCentre.Tests
{
    public class WebServerTests
    {
        [Fact]
        public void ProgressHubHandsTheUnreadCountToTheChannelsSubscribers()
        {
            // As Form1 and the top bar do: on a notification change each channel callback asks for the count.
            var remote = new List<int>();
            var local = new List<int>();
            ProgressHub.Subscribe("notify-test", () => ProgressHub.AddNotificationCountListener(remote.Add));
            ProgressHub.SubscribeLocal("notify-test", () => ProgressHub.AddNotificationCountListener(local.Add));

            ProgressHub.Publish("notify-test", 3);
            ProgressHub.Publish("other-channel", 5);
            Assert.Equal(new[] { 3 }, remote);
            Assert.Equal(new[] { 3 }, local);

            ProgressHub.Disconnect();
            ProgressHub.DisconnectLocal();
            ProgressHub.Publish("notify-test", 4);
            Assert.Equal(new[] { 3 }, remote);
            Assert.Equal(new[] { 3 }, local);
        }

        internal static int FreePort()
        {
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            return port;
        }
    }

    /// <summary>
    /// One ServerHost and the program's local request channel for the classes that play a browser
    /// or a device.
    /// </summary>
    public class ServerFixture : IDisposable
    {
        internal readonly string Site;
        internal readonly RequestRemoteObject Remote;
        private readonly Svg.Elements.ServerHost host;
        private readonly RequestRemoteObject served;
        private readonly IChannel channel;

        public ServerFixture()
        {
            int port = WebServerTests.FreePort();
            host = new Svg.Elements.ServerHost(port);
            host.Start();
            Site = "http://127.0.0.1:" + port + "/";
            if (ChannelServices.GetChannel(RemotingHost.TestCentreRequest) != null)
            {
                // The main window (StartupTests) registered the program's channel for good.
                Remote = RemotingHost.ConnectRequest(RemotingHost.GetDefaultPort());
                return;
            }
            // The object the program registers as a well-known service, served on a free port and
            // disconnected afterwards, so that the main window can register its own later.
            port = WebServerTests.FreePort();
            channel = new System.Runtime.Remoting.Channels.Tcp.TcpChannel(port);
            ChannelServices.RegisterChannel(channel, false);
            served = new RequestRemoteObject();
            System.Runtime.Remoting.RemotingServices.Marshal(served, "default_call");
            Remote = RemotingHost.ConnectRequest(port);
        }

        public void Dispose()
        {
            host.Stop();
            if (served == null) return;
            System.Runtime.Remoting.RemotingServices.Disconnect(served);
            ChannelServices.UnregisterChannel(channel);
        }
    }

    /// <summary>
    /// ServerHost played as a browser, and the device API (ApiRequest's handlers) played as an exam
    /// client over HTTP and over the local remoting channel. The handlers' method names and keys
    /// are the StringTable's, the same getters the client would be built with.
    /// </summary>
    [Collection("Database")]
    public class ServerHostTests : IClassFixture<ServerFixture>
    {
        private readonly ServerFixture server;
        private readonly RequestRemoteObject remote;

        public ServerHostTests(ServerFixture fixture)
        {
            server = fixture;
            remote = fixture.Remote;
        }

        [Fact]
        public void ServerHostServesAFileFromEachMountAndRefusesAnUnknownRestfulLocation()
        {
            string site = server.Site;
            ServerSettings settings = TestCentre.ServerSettings.GetInstance();
            // Each mount: its request path, the folder it serves, a file there and its type.
            var mounts = new[]
            {
                new[] { StringTable.GetFontRequestPath(), Path.Combine(AppDomain.CurrentDomain.BaseDirectory, StringTable.GetFontFolder()), "exam.woff", "font/woff" },
                new[] { StringTable.GetResourceRequestPath(), ServiceLocator.GetSyncService().GetPhotoFolder(), "R1.png", "image/png" },
                new[] { StringTable.GetImageRequestPath(), settings.GetServerImagePath(), "snap.jpg", "image/jpeg" },
                new[] { StringTable.GetFileRequestPath(), settings.GetServerFilesPath(), "client.apk", "application/vnd.android.package-archive" },
            };
            foreach (string[] mount in mounts)
            {
                Directory.CreateDirectory(mount[1]);
                File.WriteAllText(Path.Combine(mount[1], mount[2]), mount[2]);
            }
            string fontMount = site + StringTable.GetFontRequestPath().TrimStart('/') + "/";

            try
            {
                using (var client = new HttpClient(new HttpClientHandler { UseCookies = false }))
                {
                    foreach (string[] mount in mounts)
                    {
                        HttpResponseMessage file = client.GetAsync(site + mount[0].TrimStart('/') + "/" + mount[2]).Result;
                        Assert.Equal(HttpStatusCode.OK, file.StatusCode);
                        Assert.Equal(mount[3], file.Content.Headers.ContentType.MediaType);
                        Assert.Equal(mount[2], file.Content.ReadAsStringAsync().Result);
                    }
                    Assert.Equal(HttpStatusCode.NotFound, client.GetAsync(fontMount + "missing.woff").Result.StatusCode);

                    // The handler splits the path with the hidden separator (GetString17) and drops the
                    // first piece; the location is what follows the placeholder.
                    HttpResponseMessage refused = client.PostAsync(site + "restful/bogus/x" + StringTable.GetString17() + "bogus", new StringContent("{}")).Result;
                    Assert.Equal(HttpStatusCode.OK, refused.StatusCode);
                    Assert.Contains(refused.Headers.GetValues("Set-Cookie"), c => c.StartsWith(StringTable.GetSessionCookieName() + "="));
                    var answer = JsonConvert.DeserializeObject<Dictionary<string, object>>(refused.Content.ReadAsStringAsync().Result);
                    Assert.Equal(false, answer[StringTable.pij()]);
                    Assert.Equal(StringTable.raq(), answer[StringTable.GetString50()]);

                    // A session cookie the server issued is kept; an unknown one is replaced.
                    string cookie = refused.Headers.GetValues("Set-Cookie").First().Split(';')[0];
                    Assert.False(Get(client, fontMount + "exam.woff", cookie).Headers.Contains("Set-Cookie"));
                    string bogus = StringTable.GetSessionCookieName() + "=bogus";
                    string issued = Get(client, fontMount + "exam.woff", bogus).Headers.GetValues("Set-Cookie").First();
                    Assert.DoesNotContain("=bogus", issued);
                }
            }
            finally
            {
                foreach (string[] mount in mounts)
                    File.Delete(Path.Combine(mount[1], mount[2]));
            }
        }

        private static HttpResponseMessage Get(HttpClient client, string url, string cookie)
        {
            var request = new HttpRequestMessage(HttpMethod.Get, url);
            request.Headers.Add("Cookie", cookie);
            return client.SendAsync(request).Result;
        }

        /// <summary>The device map every request carries; the program registers the device from it.</summary>
        private static readonly Dictionary<string, object> Device = new Dictionary<string, object> { ["Code"] = "DEV1", ["Name"] = "Tab 1", ["Ip"] = "10.0.0.5" };

        /// <summary>ApiRequest's key for a device's encrypted bodies.</summary>
        private static string Key(string device) => CryptoHelper.Sha1Hex(device + CryptoHelper.Sha1Hex(device) + device).Substring(0, 32);

        private static string Body(Dictionary<string, object> data)
        {
            data[AssetInfoChineseX.AssetHashKeyTest] = Device;
            return JsonConvert.SerializeObject(data);
        }

        private Dictionary<string, object> Call(string cls, string method, Dictionary<string, object> data)
        {
            return JsonConvert.DeserializeObject<Dictionary<string, object>>(remote.Process(false, "DEV1", cls, method, Body(data)));
        }

        private static string Unique(string prefix) => prefix + Guid.NewGuid().ToString("N").Substring(0, 8);

        /// <summary>A candidate with one scheduled test in the given status; returns the test's code.</summary>
        private static string Schedule(string regno, string status)
        {
            CandidateRepository.AddCandidate(new CandidateTable { Regno = regno, Name = "Ada" });
            var test = new TestTable { Code = Unique("T"), Regno = regno, ContentCode = "c1", Status = status };
            var done = new TaskCompletionSource<OperationResult>();
            TestTableRepository.AddTests(new List<TestTable> { test }, done.SetResult);
            Assert.True(done.Task.Result.IsSuccess());
            return test.Code;
        }

        /// <summary>Plays the device over HTTP: its body encrypted with its key, the answer decrypted with it.</summary>
        private Dictionary<string, object> Post(string cls, string method, Dictionary<string, object> data)
        {
            using (var client = new HttpClient())
            {
                var request = new HttpRequestMessage(HttpMethod.Post, server.Site + "client/" + cls + "/" + method)
                {
                    Content = new StringContent(CryptoHelper.EncryptAes(Body(data), Key("DEV1")))
                };
                request.Headers.Authorization = new AuthenticationHeaderValue("Bearer", "DEV1");
                HttpResponseMessage answer = client.SendAsync(request).Result;
                Assert.Equal(HttpStatusCode.OK, answer.StatusCode);
                return JsonConvert.DeserializeObject<Dictionary<string, object>>(CryptoHelper.DecryptAes(answer.Content.ReadAsStringAsync().Result, Key("DEV1")));
            }
        }

        [Fact]
        public void HandshakeAnswersTheSettingsWithTheDevicesIdEncryptedWithItsKey()
        {
            var answer = Post("settings", StringTable.GetSettingsCommand(), new Dictionary<string, object>());

            Assert.Equal(true, answer[StringTable.GetSuccessKey()]);
            var settings = ((JObject)answer[StringTable.GetDataKey()])[StringTable.GetSettingsKey()];
            Assert.Equal(ServerSettings.GetInstance().RefreshInterval, (int)settings["refreshinterval"]);
            Assert.True((int)settings[StringTable.GetDeviceIdKey()] > 0);
        }

        [Fact]
        public void StatusCallAnswersTheDevicesStoredNameAndCode()
        {
            var answer = Post("lecture", StringTable.GetDeviceStatusCommand(), new Dictionary<string, object> { [StringTable.GetDeviceCodeKey()] = "DEV1" });

            Assert.Equal(true, answer[StringTable.GetSuccessKey()]);
            var row = (JObject)answer[StringTable.GetDataKey()];
            Assert.Equal("DEV1", (string)row[StringTable.GetCodeKey()]);
            Assert.Equal("Tab 1", (string)row[StringTable.GetNameKey()]);
        }

        [Fact]
        public void ExamRequestsFetchSaveReleaseAndStartTheCandidatesTest()
        {
            string regno = Unique("R"), code = Schedule(regno, TestTable.PENDING_STATUS);
            Func<string, Dictionary<string, object>, Dictionary<string, object>> test = (method, data) => Call("test", method, data);
            var byCode = new Dictionary<string, object> { [StringTable.TestCodeKey()] = code };

            Assert.Equal(StringTable.NoRegnoMessage(), test(StringTable.PrepareTestRequest(), new Dictionary<string, object>())[StringTable.GetString50()]);
            Assert.Equal(StringTable.CandidateNotFoundMessage(), test(StringTable.PrepareTestRequest(), new Dictionary<string, object> { [StringTable.RegnoKey()] = Unique("N") })[StringTable.GetString50()]);
            // A test with no licence for this centre is not handed out.
            Assert.Equal(StringTable.NoTestFoundMessage(), test(StringTable.PrepareTestRequest(), new Dictionary<string, object> { [StringTable.RegnoKey()] = regno })[StringTable.GetString50()]);
            Assert.Equal(StringTable.NotStartedMessage(), test(StringTable.CompleteExamRequest(), byCode)[StringTable.GetString50()]);

            byCode[StringTable.AnswersKey()] = new Dictionary<string, object> { ["Q1"] = "B" };
            Assert.Equal(true, test(StringTable.SaveAnswersRequest(), byCode)[StringTable.StatusKey()]);
            Assert.True(ServiceLocator.CreateSecondaryStorage().Exists(code));
            // Releasing the device drops what a test that has not started kept.
            Assert.Equal(true, test(StringTable.ReleaseDeviceRequest(), byCode)[StringTable.StatusKey()]);
            Assert.False(ServiceLocator.CreateSecondaryStorage().Exists(code));

            Assert.Equal(true, test(StringTable.StartExamRequest(), byCode)[StringTable.StatusKey()]);
            Assert.Equal(TestTable.ONGOING_STATUS, TestTableRepository.FindTestByCode(code).Status);
            // Submitting needs the session the fetch handed out (a licensed test with installed content).
            byCode[StringTable.AnswersKey()] = new Dictionary<string, object>();
            Assert.StartsWith(StringTable.SubmitErrorPrefix(), (string)test(StringTable.CompleteExamRequest(), byCode)[StringTable.GetString50()]);
            Assert.Equal(StringTable.UnrelatedRequestMessage(), test("none", byCode)[StringTable.GetString50()]);
        }

        [Fact]
        public void CorrectionsAreListedOnlyWhenTheCentreAllowsThem()
        {
            string regno = Unique("R"), code = Schedule(regno, TestTable.SUBMITTED_STATUS);
            var byRegno = new Dictionary<string, object> { [StringTable.RegnoKey()] = regno, [StringTable.CodeKey()] = code };
            Assert.Equal(StringTable.CorrectionDisabledMessage(), Call("test", StringTable.ListCorrectableTestsRequest(), byRegno)[StringTable.GetString50()]);

            ServerSettings.GetInstance().TestEnableCorrectionDownload = true;
            try
            {
                var listed = Call("test", StringTable.ListCorrectableTestsRequest(), byRegno);
                Assert.Equal(code, (string)((JArray)listed[StringTable.DataKey()]).Single()[StringTable.CodeKey()]);
                // A script is handed out only for a result of this candidate.
                Assert.Equal(StringTable.ResultNotFoundMessage(), Call("test", StringTable.CorrectionResultRequest(), byRegno)[StringTable.GetString50()]);
            }
            finally
            {
                ServerSettings.GetInstance().TestEnableCorrectionDownload = false;
            }
        }

        [Fact]
        public void HeartbeatLecturesDeviceStatusAndLectureUpdates()
        {
            string regno = Unique("R"), code = Schedule(regno, TestTable.PENDING_STATUS);
            var snapshot = new MemoryStream();
            using (var image = new System.Drawing.Bitmap(2, 2))
                image.Save(snapshot, System.Drawing.Imaging.ImageFormat.Png);
            var progress = new Dictionary<string, object> { [StringTable.GetTestCodeKey()] = code, [StringTable.GetRegnoKey()] = regno, [StringTable.GetSnapshotKey()] = Convert.ToBase64String(snapshot.ToArray()) };
            try
            {
                var heartbeat = Call("refresh", StringTable.GetSubmitTestCommand(), new Dictionary<string, object> { [StringTable.GetTestKey()] = progress });
                Assert.Equal(true, heartbeat[StringTable.GetSuccessKey()]);
                Assert.Equal(TestTable.ONGOING_STATUS, TestTableRepository.FindTestByCode(code).Status);
                // The webcam snapshot is kept for the Devices page.
                Assert.Single(ImageStore.ListFiles(regno, code));
                // A heartbeat for a test the centre doesn't hold is not answered as saved.
                var unknown = new Dictionary<string, object> { [StringTable.GetTestCodeKey()] = Unique("T"), [StringTable.GetRegnoKey()] = regno };
                Assert.Equal(false, Call("refresh", StringTable.GetSubmitTestCommand(), new Dictionary<string, object> { [StringTable.GetTestKey()] = unknown })[StringTable.GetSuccessKey()]);

                var lectures = Call("lecture", StringTable.GetLectureCommand(), new Dictionary<string, object> { [StringTable.GetRegnoKey()] = regno });
                Assert.Equal(StringTable.GetNoLecturesMessage(), lectures[StringTable.GetString50()]);
                var status = Call("lecture", StringTable.GetDeviceStatusCommand(), new Dictionary<string, object> { [StringTable.GetDeviceCodeKey()] = Unique("D") });
                Assert.Equal(false, status[StringTable.GetSuccessKey()]);

                var activity = new LectureActivityTable { Regno = regno, LectureCode = Unique("L"), MaterialCode = "M1", ContentCode = "c1" };
                var updates = new Dictionary<string, object> { [StringTable.ContentCodeKey()] = "c1", [StringTable.RegnoKey()] = regno, [StringTable.ActivitiesKey()] = new[] { activity } };
                Assert.Equal(true, Call("lecture", StringTable.GetExaminerStatusCommand(), updates)[StringTable.GetSuccessKey()]);
                Assert.Equal("M1", LectureActivityRepository.GetByRegno(regno).Single().MaterialCode);
                updates[StringTable.RegnoKey()] = Unique("N");
                Assert.Equal(StringTable.UnknownCandidateMessage(), Call("lecture", StringTable.GetExaminerStatusCommand(), updates)[StringTable.GetString50()]);
            }
            finally
            {
                // The snapshot and the progress the heartbeat kept under the data root.
                ImageStore.ListFiles(regno, code).ForEach(File.Delete);
                ServiceLocator.CreateSecondaryStorage().Remove(code);
            }
        }

        [Fact]
        public void ARequestOfAnUnknownKindOrWithoutADeviceCodeIsRefused()
        {
            foreach (string answer in new[] { remote.Process(false, "DEV1", "none", "none", Body(new Dictionary<string, object>())), remote.Process(false, "", "settings", StringTable.GetSettingsCommand(), Body(new Dictionary<string, object>())) })
            {
                var refused = JsonConvert.DeserializeObject<Dictionary<string, object>>(answer);
                Assert.Equal(false, refused[AssetInfoChineseX.HashKeyAssetMessage]);
                Assert.Equal(ErrorMessageX.asc_UNKNOWN_REASON, refused[StringTable.GetString50()]);
            }
        }
    }
}
