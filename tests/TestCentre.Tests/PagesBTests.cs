using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Alerts;
using App.Services;
using App.Views;
using Support;
using Svg.Elements;
using Xunit;
using static TestCentre.Tests.Dialogs;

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

    /// <summary>
    /// The Devices, Licence and Settings pages' jobs, through the pages' own controls on the database
    /// of the collection (the Home page's counts rest on hidden texts).
    /// </summary>
    [Collection("Database")]
    public class PagesBJobsTests
    {
        static string Unique(string prefix) => prefix + Guid.NewGuid().ToString("N").Substring(0, 8);

        // The Devices page lists the devices that have called in, narrows them by the dropdown's filters
        // and queues the chosen command for each listed device, that the device takes on its next call.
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
                return true;
            });
            Assert.Equal(new[] { testing.Code, silent.Code }, list.GetDevices().Select(d => d.Code));

            MenuItem(view, "dropdown", StringTable.ConnectedFilterText()).PerformClick();
            Assert.Contains(list.GetDevices(), d => d.Code == testing.Code);
            Assert.DoesNotContain(list.GetDevices(), d => d.Code == silent.Code);

            Answering(() => MenuItem(view, "commandMenu", StringTable.ShutdownText()).PerformClick(), Press(StringTable.ShutdownText()));
            Func<List<CommandTable>> queued = () => { using (var db = new TestCentreContext()) return db.CommandTable.Where(c => c.DeviceId == testing.Id || c.DeviceId == silent.Id).ToList(); };
            Pump(() => queued().Count > 0);
            CommandTable command = queued().Single();
            Assert.Equal(testing.Id, command.DeviceId);
            Assert.Equal(nameof(CommandRemoteObject.ShutdownDevice), command.TaskName);
            Assert.True(command.ExpiryDate > now);
            view.OnDeactivated();

            // The device takes it with the answer to its next status call, once.
            Func<object> status = () => ((Dictionary<string, object>)new LectureRequestHandler(testing).GetDeviceStatus(new Dictionary<string, object> { [StringTable.GetDeviceCodeKey()] = testing.Code })[StringTable.GetDataKey()])[RequestKeys.Command];
            Assert.Equal(new[] { command.TaskName }, status());
            Assert.Empty((IEnumerable<string>)status());
        }

        // The Licence page shows the centre as it stands here: no account linked, so not licensed.
        [Fact]
        public void LicencePageShowsTheCentreUnlicensed()
        {
            Control account = new LicensePage().CreateItemControl(0);
            var labels = All(account).OfType<Label>().Select(l => l.Text).ToList();
            Assert.Contains(StringTable.GetString1424(), labels);
            Assert.DoesNotContain(StringTable.GetString2594(), labels);
        }

        // The Licence page's Buy menu lists the credits on sale; a purchase stops at the account check
        // (no account is linked here).
        [Fact]
        public void LicencePageBuyMenuListsTheCreditsAndAPurchaseStopsAtTheAccountCheck()
        {
            var wallet = new WalletPage(StringTable.qrt(), null);
            wallet.OnActivated();
            string credits = "TestCentre" + StringTable.PostFix();
            Assert.Equal(StringTable.UnableToListedField() + ": " + StringTable.UnableToBuy() + credits,
                Assert.Single(Answering(MenuItem(wallet, "buyServerButtons", credits).PerformClick, d => false)));
        }

        // The Settings page's logo button stores the chosen picture as the centre's logo.
        [Fact]
        public void SettingsPageChangesTheLogo()
        {
            string picture = Path.Combine(Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Unique("logo"))).FullName, "logo.png");
            using (var image = new Bitmap(1000, 500)) image.Save(picture);
            // It replaces the logo that the start put in place (AppConfig.Initialize, in the fixture).
            Control server = new SettingsPage2().CreateItemControl(0);
            // The logo goes to the status bar too; its monitor lives in the main window, so one made
            // here (with none, or that of a main window closed before) goes when the test ends (else
            // its server listener acts on a window never shown).
            FieldInfo monitor = typeof(ServerStatusMonitor).GetField("ModelInstance", BindingFlags.Static | BindingFlags.NonPublic);
            bool own = monitor.GetValue(null) == null || ServerStatusMonitor.GetInstance().GetPanel().GetOuterPanel().IsDisposed;
            if (own) monitor.SetValue(null, null);
            try
            {
                Answering(() => Click(server, StringTable.ChangeLogoText()), FileAnswer(picture));
            }
            finally
            {
                if (own) { ServerStatusMonitor.GetInstance().GetPanel().GetOuterPanel().Dispose(); monitor.SetValue(null, null); }
                Directory.Delete(Path.GetDirectoryName(picture), true);
            }
            using (var logo = Image.FromFile(new ServerSettings().GetLogoFullPath()))
                Assert.Equal(new Size(800, 400), logo.Size);
        }

        // The Settings page's download button copies the client installer to where the user chooses.
        [Fact]
        public void SettingsPageSavesTheClientInstallerWhereChosen()
        {
            string client = new ServerSettings().GetClientFullPath();
            Directory.CreateDirectory(Path.GetDirectoryName(client));
            File.Copy(typeof(ServerSettings).Assembly.Location, client, true);
            string target = Path.Combine(Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Unique("client"))).FullName, "client");
            Control server = new SettingsPage2().CreateItemControl(0);
            // The copy's notification comes once the copy has let the file go.
            NoToasts();
            Answering(() => Click(server, StringTable.DownloadClientText()), FileAnswer(target), () => Shown(StringTable.qru()));
            string saved = target + Path.GetExtension(client);
            Assert.Equal(File.ReadAllBytes(client), File.ReadAllBytes(saved));
            Directory.Delete(Path.GetDirectoryName(target), true);
        }

        // The Settings page's SMS tab lists the stored templates and removes the selected one. (Its add
        // and edit dialogs rest on hidden texts: the name check's pattern and the fields' keys.)
        [Fact]
        public void SmsTabListsTheTemplatesAndRemovesTheSelectedOne()
        {
            string name = Unique("Welcome");
            OperationResult added = null;
            SmsManager.AddSms(name, "Centre", "Hello {name}", result => added = result);
            Pump(() => added != null);
            Assert.True(added.IsSuccess());

            Control sms = new SettingsPage2().CreateItemControl(1);
            ComboBox templates = All(sms).OfType<ComboBox>().First();
            Pump(() => templates.Items.Contains(name));
            templates.SelectedItem = name;
            Assert.Contains(All(sms).OfType<Label>(), l => l.Text == "Hello {name}");

            Answering(() => Click(sms, StringTable.GetDeleteText()), Press(StringTable.GetDeleteText()));
            Pump(() => !templates.Items.Contains(name));
            Assert.False(SmsManager.SmsByName.ContainsKey(name));
        }

        // The Settings page's help tab shows the about text, once the start has loaded the product info.
        [Fact]
        public void HelpTabShowsTheAboutText()
        {
            new SplashForm().Dispose();
            Control help = new SettingsPage2().CreateItemControl(2);
            Assert.Equal(TestCentre.Properties.Resources.about_info, All(help).OfType<LinkLabel>().Single().Text);
        }
    }
}
