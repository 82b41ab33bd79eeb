using System.Collections.Generic;
using App.Services;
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
    }
}
