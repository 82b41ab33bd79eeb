using System.Collections.Generic;
using App.Services;
using Xunit;

namespace TestCentre.Tests
{
    public class PagesBTests
    {
        // The Licence page's buy dialog prices an amount with the last discount tier it reaches.
        [Fact]
        public void BuyPriceTakesTheLastTierReachedAndRoundsDown()
        {
            var prices = new PriceTemplate(
                new Dictionary<string, int> { ["T"] = 33 },
                new Dictionary<string, Dictionary<int, int>> { ["T"] = new Dictionary<int, int> { [10] = 5, [50] = 10 } });

            Assert.Equal(new[] { "T" }, prices.GetItemCodes());
            Assert.Equal(0, prices.GetDiscountPercent("T", 9));
            Assert.Equal(297, prices.GetDiscountedPrice("T", 9));
            Assert.Equal(5, prices.GetDiscountPercent("T", 10));
            // 33 * 49 * 0.95 = 1536.15
            Assert.Equal(1536, prices.GetDiscountedPrice("T", 49));
            Assert.Equal(81, prices.GetSavings("T", 49));
            Assert.Equal(10, prices.GetDiscountPercent("T", 50));
            Assert.Throws<KeyNotFoundException>(() => prices.GetDiscountedPrice("U", 1));
        }
    }
}

namespace TestCentre.Tests
{
    using System;
    using System.Linq;
    using System.Reflection;
    using System.Threading;
    using System.Windows.Forms;
    using Alerts;
    using Svg.Elements;
    using App.Services;
    using App.Views;
    using Support;

    [Collection("Database")]
    public class PagesBJobsTests
    {
        static string Unique(string prefix) => prefix + Guid.NewGuid().ToString("N").Substring(0, 8);

        static void Pump(Func<bool> done)
        {
            DateTime until = DateTime.Now.AddSeconds(30);
            while (!done() && DateTime.Now < until) { Application.DoEvents(); Thread.Sleep(10); }
            Assert.True(done());
        }

        static IEnumerable<Control> All(Control root) => root.Controls.Cast<Control>().SelectMany(c => new[] { c }.Concat(All(c)));

        static void Click(Control root, string text) => All(root).OfType<Button>().First(b => b.Text == text).PerformClick();

        /// <summary>While the action runs, a timer hands each modal window that has opened (faded in) to answer, once.</summary>
        static void Answering(Action action, Action<Form> answer)
        {
            var seen = new HashSet<Form>();
            Exception failed = null;
            var timer = new System.Windows.Forms.Timer { Interval = 200 };
            timer.Tick += (s, e) =>
            {
                foreach (Form open in Application.OpenForms.Cast<Form>().Where(f => f.Modal && f.Visible && f.Opacity == 1 && seen.Add(f)).ToList())
                    try { answer(open); } catch (Exception ex) { failed = ex; open.Close(); }
            };
            timer.Start();
            try { action(); } finally { timer.Stop(); }
            if (failed != null) throw failed;
        }

        static ToolStripItem MenuItem(object page, string field, string text)
        {
            object menu = page.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(page);
            ContextMenuBuilder builder = menu as ContextMenuBuilder ?? ((DropdownPanel)menu).MenuBuilder();
            return builder.ContextMenu().Items.Cast<ToolStripItem>().First(i => i.Text == text);
        }

        // The Devices page lists the devices that have called in, narrows them by the dropdown's filters
        // and queues the chosen command for each listed device, for it to take on its next call.
        [Fact]
        public void DevicesPageListsFiltersAndQueuesACommandForTheListedDevices()
        {
            int now = (int)TimeConverter.PhpNowTimestamp();
            string tag = Unique("pc");
            var testing = new DeviceTable { Code = tag + "a", Name = tag + "-A", OngoingExam = 1, UpdateDate = now, EntryDate = now };
            var silent = new DeviceTable { Code = tag + "b", Name = tag + "-B", UpdateDate = now - 3600, EntryDate = now - 3600 };
            Assert.True(DeviceRepository.UpsertDevice(testing));
            Assert.True(DeviceRepository.UpsertDevice(silent));

            var view = new ManageView(StringTable.qhc(), null);
            view.OnActivated();
            var list = (DeviceListPanel)view.ItemControl().Controls.OfType<Alerts.PageNavigator>().Single().Source;
            Pump(() => list.GetDevices().Any(d => d.Code == silent.Code));
            Assert.Contains(list.GetDevices(), d => d.Code == testing.Code);

            Answering(() => MenuItem(view, "dropdown", StringTable.SearchFilterText()).PerformClick(), dialog =>
            {
                All(dialog).OfType<TextBox>().First().Text = tag.ToUpper();
                Click(dialog, StringTable.ApplyText());
            });
            Assert.Equal(new[] { testing.Code, silent.Code }, list.GetDevices().Select(d => d.Code));

            MenuItem(view, "dropdown", StringTable.ConnectedFilterText()).PerformClick();
            Assert.Contains(list.GetDevices(), d => d.Code == testing.Code);
            Assert.DoesNotContain(list.GetDevices(), d => d.Code == silent.Code);

            Answering(() => MenuItem(view, "commandMenu", StringTable.ShutdownText()).PerformClick(), dialog => Click(dialog, StringTable.ShutdownText()));
            Func<List<CommandTable>> queued = () => { using (var db = new TestCentreContext()) return db.CommandTable.Where(c => c.DeviceId == testing.Id || c.DeviceId == silent.Id).ToList(); };
            Pump(() => queued().Count > 0);
            CommandTable command = queued().Single();
            Assert.Equal(testing.Id, command.DeviceId);
            Assert.Equal(nameof(CommandRemoteObject.ShutdownDevice), command.TaskName);
            Assert.True(command.ExpiryDate > now);
            view.OnDeactivated();
        }
    }
}
