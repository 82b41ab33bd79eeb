using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using App.Services;
using Support;
using Svg.Elements;
using Xunit;

namespace TestCentre.Tests
{
    /// <summary>
    /// The start: the reset argument; the main window over the database that DatabaseFixture runs
    /// (Form1 switches the servers on at load and stops them when it closes); the message centre
    /// of its notification bell.
    /// </summary>
    [Collection("Database")]
    public class StartupTests
    {
        /// <summary>
        /// While the action runs, a timer answers every modal window that opens (dialogs, message
        /// boxes) with its button of the given index, or closes it, and returns their titles.
        /// </summary>
        static List<string> Answering(Action action, int button)
        {
            var titles = new List<string>();
            var timer = new Timer { Interval = 200 };
            timer.Tick += (s, e) =>
            {
                foreach (Form open in Application.OpenForms.Cast<Form>().Where(f => f.Modal && f.Visible).ToList())
                {
                    titles.Add(open is Alerts.ModalForm ? ((Alerts.ModalForm)open).Title : open.Text);
                    Button choice = open.Controls.OfType<Button>().ElementAtOrDefault(button);
                    if (choice != null) choice.PerformClick();
                    else open.Close();
                }
            };
            timer.Start();
            try
            {
                action();
            }
            finally
            {
                timer.Stop();
            }
            return titles;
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
                Assert.Single(Answering(() => main.Invoke(null, args), 1));
                Assert.True(Directory.Exists(AppConfig.DataRoot));
                Assert.Single(Answering(() => main.Invoke(null, args), 0));
                Assert.False(Directory.Exists(AppConfig.DataRoot));
            }
            finally
            {
                AppConfig.DataRoot = dataRoot;
            }
        }

        [Fact]
        public void MainWindowAsksForTheCentreOnFirstRunAndEachPageBuildsItsScreen()
        {
            AppConfig.FirstRun = true;
            var form = new Form1();
            try
            {
                // Load selects the home page, switches the servers on and shows the settings
                // dialog of a first run.
                List<string> dialogs = Answering(form.Show, -1);
                Assert.Equal(new[] { StringTable.GetString2015() }, dialogs);
                Assert.True(ServerStatusMonitor.GetInstance().ServerToggle().Checked);
                Assert.True(ServerManager.GetInstance().AreServersRunning());

                PageNavigator navigator = PageNavigator.GetInstance();
                var pages = (List<PageDefinition>)typeof(PageNavigator).GetField("pages", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(navigator);
                FieldInfo items = typeof(PageDefinition).GetField("items", BindingFlags.Instance | BindingFlags.NonPublic);
                Assert.Equal(9, pages.Count);
                for (int i = 0; i < pages.Count; i++)
                {
                    navigator.SelectItem(i, 0, true);
                    Application.DoEvents();
                    Assert.NotNull(((List<PageItemBase>)items.GetValue(pages[i]))[0].ItemControl());
                }
            }
            finally
            {
                AppConfig.FirstRun = false;
                form.Close();
                // Closing stopped the database; the collection's other tests need it.
                ServerManager.GetInstance().Running = true;
            }
        }

        [Fact]
        public void MessageCentreShowsStoredNotificationsMarksThemReadAndClears()
        {
            var pushed = new NotifyTable { Hash = Guid.NewGuid().ToString("N"), Title = "t", Body = "b" };
            ProgressHub.hhn(pushed, null);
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
