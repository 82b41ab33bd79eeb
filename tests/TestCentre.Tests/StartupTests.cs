using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Windows.Forms;
using App.Services;
using App.Views;
using Support;
using Svg.Elements;
using Xunit;
using static TestCentre.Tests.Dialogs;

namespace TestCentre.Tests
{
    /// <summary>
    /// The start: the reset argument; the main window over the database that DatabaseFixture runs
    /// (Form1 switches the servers on at load and stops them when it closes), its pages, Home's tiles
    /// and its server toggle; the centre's settings; the message centre of its notification bell.
    /// </summary>
    [Collection("Database")]
    public class StartupTests
    {
        /// <summary>True when the web server answers a request (any status).</summary>
        static bool Answers(int port)
        {
            try
            {
                using (var client = new WebClient()) client.DownloadString("http://127.0.0.1:" + port + "/");
                return true;
            }
            catch (WebException e)
            {
                return e.Response != null;
            }
        }

        [Fact]
        public void ResetArgumentRemovesTheDataOnlyWhenConfirmed()
        {
            MethodInfo main = typeof(AppConfig).Assembly.GetType("App.Services.Startup").GetMethod("Main", BindingFlags.Static | BindingFlags.NonPublic);
            string dataRoot = AppConfig.DataRoot;
            AppConfig.DataRoot = Path.Combine(Path.GetTempPath(), "tc-reset-" + Guid.NewGuid().ToString("N").Substring(0, 8));
            try
            {
                Directory.CreateDirectory(AppConfig.DataRoot);
                object[] args = { new[] { StringTable.GetResetArgument() } };
                // The message box's buttons: Yes, No.
                Assert.Single(Answering(() => main.Invoke(null, args), d => { d.Controls.OfType<Button>().ElementAt(1).PerformClick(); return true; }));
                Assert.True(Directory.Exists(AppConfig.DataRoot));
                Assert.Single(Answering(() => main.Invoke(null, args), d => { d.Controls.OfType<Button>().ElementAt(0).PerformClick(); return true; }));
                Assert.False(Directory.Exists(AppConfig.DataRoot));
            }
            finally
            {
                AppConfig.DataRoot = dataRoot;
            }
        }

        [Fact]
        public void MainWindowAsksForTheCentreOnAFreshDataFolderBuildsEachPageAndTogglesTheServers()
        {
            // The fixture's data folder is fresh: its first-run marker is not written yet. The
            // web server listens on a free port in place of its default.
            FieldInfo marker = typeof(AppConfig).GetField("FirstRunMarker", BindingFlags.Static | BindingFlags.NonPublic);
            FieldInfo host = typeof(ServerHost).GetField("instance", BindingFlags.Static | BindingFlags.NonPublic);
            object markerPath = marker.GetValue(null);
            marker.SetValue(null, Path.Combine(AppConfig.DataRoot, "installed"));
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int webPort = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            host.SetValue(null, new ServerHost(webPort));
            AppConfig.Initialize();
            var form = new Form1();
            try
            {
                // Load selects the home page, switches the servers on and shows the settings
                // dialog of a first run.
                Assert.StartsWith(StringTable.GetString2015() + ":", Assert.Single(Answering(form.Show, d => false)));
                PageNavigator navigator = PageNavigator.GetInstance();
                var pages = (List<PageDefinition>)typeof(PageNavigator).GetField("pages", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(navigator);
                FieldInfo items = typeof(PageDefinition).GetField("items", BindingFlags.Instance | BindingFlags.NonPublic);
                Assert.NotNull(((List<PageItemBase>)items.GetValue(pages[0]))[0].ItemControl());
                // A later run on this folder is not a first run (it goes straight to the home page).
                AppConfig.Initialize();
                Assert.False(AppConfig.FirstRun);

                Assert.Equal(9, pages.Count);
                for (int i = 0; i < pages.Count; i++)
                {
                    navigator.SelectItem(i, 0, true);
                    Application.DoEvents();
                    Assert.NotNull(((List<PageItemBase>)items.GetValue(pages[i]))[0].ItemControl());
                }
                // The navigator's sections, expanded ones too, stand in one column: it scrolls up and
                // down only.
                var sections = (ScrollableControl)typeof(PageNavigator).GetField("headerHost", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(navigator);
                Assert.All(sections.Controls[0].Controls.Cast<Control>(), section => Assert.Equal(0, section.Left));
                Assert.False(sections.HorizontalScroll.Visible);

                // Home's tiles open the first item of their pages (the account tile the Licence page's).
                var tiles = (Dictionary<string, InfoCard>)typeof(DashboardPage).GetField("tiles", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(((List<PageItemBase>)items.GetValue(pages[0]))[0]);
                // Every tile is laid out within the tiles' panel (Mono sizes an auto-sized flow as one row).
                Assert.All(tiles.Values, tile => Assert.True(tile.CardPanel.Bottom <= tile.CardPanel.Parent.Height));
                MethodInfo click = typeof(Control).GetMethod("OnClick", BindingFlags.Instance | BindingFlags.NonPublic);
                int[] target = { 8, 1, 2, 3, 4, 5, 6, 7 };
                for (int i = 0; i < target.Length; i++)
                {
                    click.Invoke(tiles.Values.ElementAt(i).CardPanel, new object[] { EventArgs.Empty });
                    Assert.Equal(pages[target[i]].Title + ": " + pages[target[i]].GetItemTitle(0), ServerStatusMonitor.GetInstance().StatusLabel.Text);
                }

                // The toggle in the status bar takes the database and the web server down and up,
                // and the web server answers each time it is up.
                ToggleSwitch toggle = ServerStatusMonitor.GetInstance().ServerToggle();
                foreach (bool on in new[] { true, false, true, false, true, false, true })
                {
                    if (toggle.Checked != on) toggle.Toggle();
                    Assert.Equal(on, ServerManager.GetInstance().AreServersRunning());
                    Assert.Equal(on, Answers(webPort));
                }
                Application.DoEvents();
                Assert.False(form.IsDisposed);
            }
            finally
            {
                try
                {
                    form.Close();
                }
                finally
                {
                    DatabaseFixture.DisconnectLocal();
                    // The lists' refresh hooks outlive the window.
                    PagesTests.DropListHooks();
                    // The toggle's check for the server (a timer of the status bar, which outlives the
                    // window) would sign in and check for updates later, in another test's message loop.
                    ((Timer)typeof(ServerStatusMonitor).GetField("timer", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(ServerStatusMonitor.GetInstance())).Enabled = false;
                    // The window is gone: later dialogs must not take it as their owner.
                    Form1.FormInstance = null;
                    host.SetValue(null, null);
                    marker.SetValue(null, markerPath);
                    // Closing stopped the database; the collection's other tests need it.
                    ServerManager.GetInstance().Running = true;
                }
            }
        }

        [Fact]
        public void RefreshIntervalPickedOnTheSettingsPageIsSavedAndTheSettingsReadBackAfterARestart()
        {
            // The centre's settings as stored before (the first-run dialog can't save them: its name
            // field's check and case rest on hidden texts).
            bool? saved = null;
            new ServerSettings { BusinessName = "Centre", Country = "Ghana" }.SaveAsync(ok => saved = ok);
            Pump(() => saved != null);
            ComboBox interval = All(new SettingsPage2().CreateItemControl(0)).OfType<ComboBox>().Single();
            interval.SelectedIndex = 0;
            Pump(() => new ServerSettings().RefreshInterval.ToString() == interval.Text);

            // A restart reads the settings afresh from the database.
            SettingsCache.CachedSettings.Clear();
            Assert.True(SettingsCache.LoadSettings());
            var settings = new ServerSettings();
            Assert.Equal(interval.Text, settings.RefreshInterval.ToString());
            Assert.Equal("Centre", settings.BusinessName);
            Assert.Equal("Ghana", settings.Country);
            Assert.Equal(interval.Text, All(new SettingsPage2().CreateItemControl(0)).OfType<ComboBox>().Single().Text);
        }

        [Fact]
        public void MessageCentreShowsStoredNotificationsMarksThemReadAndClears()
        {
            var pushed = new NotifyTable { Hash = Guid.NewGuid().ToString("N"), Title = "t", Body = "b" };
            ProgressHub.SaveNotification(pushed, null);
            List<NotifyTable> stored = null;
            NotifyService.LoadNotifications(list => stored = list);
            Assert.False(stored.Single(n => n.Hash == pushed.Hash).IsRead());

            NotificationDialogs.ShowNotifications(null);
            Alerts.ModalForm centre = Application.OpenForms.OfType<Alerts.ModalForm>().Single(f => f.Title == StringTable.GetNotificationsTitle());
            try
            {
                NotifyService.LoadNotifications(list => stored = list);
                Assert.True(stored.Single(n => n.Hash == pushed.Hash).IsRead());
                NotifyService.ClearNotifications(null);
                NotifyService.LoadNotifications(list => stored = list);
                Assert.Empty(stored);
            }
            finally
            {
                centre.Close();
            }
        }
    }
}
