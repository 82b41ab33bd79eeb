using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using App.Services;
using Newtonsoft.Json;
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

        [Fact]
        public void ServerHostServesAMountedFileAndRefusesAnUnknownRestfulLocation()
        {
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            string fonts = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, StringTable.GetFontFolder());
            Directory.CreateDirectory(fonts);
            File.WriteAllText(Path.Combine(fonts, "exam.woff"), "woff");
            string site = "http://127.0.0.1:" + port + "/";
            string fontMount = site + StringTable.GetFontRequestPath().TrimStart('/') + "/";

            var host = new Svg.Elements.ServerHost(port);
            host.Start();
            try
            {
                using (var client = new HttpClient(new HttpClientHandler { UseCookies = false }))
                {
                    HttpResponseMessage font = client.GetAsync(fontMount + "exam.woff").Result;
                    Assert.Equal(HttpStatusCode.OK, font.StatusCode);
                    Assert.Equal("woff", font.Content.ReadAsStringAsync().Result);
                    Assert.Equal(HttpStatusCode.NotFound, client.GetAsync(fontMount + "missing.woff").Result.StatusCode);

                    // The location holds a 'b' so that the path split also leaves it an argument under
                    // the placeholder of the hidden separator (GetString17).
                    HttpResponseMessage refused = client.PostAsync(site + "restful/bogus/x", new StringContent("{}")).Result;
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
                host.Stop();
            }
        }

        private static HttpResponseMessage Get(HttpClient client, string url, string cookie)
        {
            var request = new HttpRequestMessage(HttpMethod.Get, url);
            request.Headers.Add("Cookie", cookie);
            return client.SendAsync(request).Result;
        }
    }
}
