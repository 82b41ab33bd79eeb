using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using Alerts;
using Charting;
using App.Services;
using Support;
using Xunit;
using static TestCentre.Tests.Dialogs;

namespace TestCentre.Tests
{
    /// <summary>
    /// The Candidates, Tests, Scorecards and Lectures pages' jobs on the database; the Candidates
    /// and Lectures pages' through the pages' own controls, shown in a window.
    /// </summary>
    [Collection("Database")]
    public class PagesTests : IClassFixture<OnlineServiceFixture>
    {
        private static OperationResult Await(Action<Action<OperationResult>> call)
        {
            var done = new TaskCompletionSource<OperationResult>();
            var context = System.Threading.SynchronizationContext.Current;
            System.Threading.SynchronizationContext.SetSynchronizationContext(null);
            try { call(result => done.TrySetResult(result)); }
            finally { System.Threading.SynchronizationContext.SetSynchronizationContext(context); }
            Assert.True(done.Task.Wait(30000));
            return done.Task.Result;
        }

        private static string Unique(string prefix)
        {
            return prefix + Guid.NewGuid().ToString("N").Substring(0, 8).ToUpper();
        }

        // The add form (regno, name, e-mail, phone, class) refuses an empty required name and a
        // regno under four characters, and lets the optional e-mail stay empty.
        [Fact]
        public void TheCandidateFormRefusesEmptyOrShortRequiredFields()
        {
            using (ModalForm form = CandidateDialogs.CreateCandidateDialog(null, null))
            {
                Func<string, BaseInputPanel> field = key => (BaseInputPanel)form.GetControl(key);
                field(StringTable.GetString1403()).Input.Text = "AB1";
                Assert.False(form.ValidateInputs());
                Assert.True(field(StringTable.GetString1403()).HasError());
                Assert.True(field(StringTable.GetString336()).HasError());
                Assert.False(field(StringTable.GetString1404()).HasError());
            }
        }

        /// <summary>
        /// Shows a page item in a window, as its page does; its list's refresh hooks go with it.
        /// </summary>
        private static void OnScreen(Svg.Elements.PageItemBase item, Action test)
        {
            item.OnActivated();
            using (var window = new Form())
            {
                window.Controls.Add(item.ItemControl());
                window.Show();
                try { test(); }
                finally { DropListHooks(); }
            }
        }

        /// <summary>The list pages' refresh hooks, that outlive their controls.</summary>
        internal static void DropListHooks()
        {
            App.Services.CandidateRepository.RemoveCallback(StringTable.qhc());
            TestTableRepository.UnregisterCallback(StringTable.GetString2335());
            ScorecardService2.UnregisterCallback(StringTable.qhc());
            LectureRepository.Unsubscribe(StringTable.ModuleKey());
        }

        private static T Listed<T>(Svg.Elements.PageItemBase item) where T : PageSource
        {
            return (T)item.ItemControl().Controls.OfType<Alerts.PageNavigator>().Single().Source;
        }

        // The Candidates page saves the rows typed in its import table and lists them.
        [Fact]
        public void CandidatesPageSavesTheRowsTypedInItsImportTableAndListsThem()
        {
            var page = new App.Views.CandidatePanel(StringTable.qhc(), null);
            string[] regnos = { Unique("A"), Unique("B") };
            OnScreen(page, () =>
            {
                Answering(() => MenuItem(page, "importMenu", StringTable.qlf()).PerformClick(), dialog =>
                {
                    var table = (System.Data.DataTable)All(dialog).OfType<DataGridView>().Single().DataSource;
                    table.Rows.Clear();
                    foreach (string regno in regnos)
                    {
                        System.Data.DataRow row = table.NewRow();
                        row["Id"] = row["EntryDate"] = "0";
                        row["Regno"] = row["Name"] = regno;
                        table.Rows.Add(row);
                    }
                    Click(dialog, StringTable.oyb());
                    return true;
                });
                Pump(() => Listed<App.Views.CandidateListPanel>(page).GetCandidates().Count(c => regnos.Contains(c.Regno)) == 2);
            });
            Assert.True(App.Services.CandidateRepository.FindCandidate(regnos[1]).IsSuccess());
        }

        // The Candidates page narrows its list by class, by the regno typed, by the name found and
        // by entry date; a regno that no candidate has shows none.
        [Fact]
        public void CandidatesPageFiltersItsListByClassRegnoNameAndDate()
        {
            string cls = Unique("C");
            var rows = new List<CandidateTable>
            {
                new CandidateTable { Regno = Unique("A"), Name = Unique("N"), ClassName = cls },
                new CandidateTable { Regno = Unique("B"), Name = Unique("N"), ClassName = cls },
                new CandidateTable { Regno = Unique("D"), Name = Unique("N") },
            };
            Assert.True(App.Services.CandidateRepository.AddCandidates(rows).IsSuccess());
            var page = new App.Views.CandidatePanel(StringTable.qhc(), null);
            Func<IEnumerable<string>> listed = () => Listed<App.Views.CandidateListPanel>(page).GetCandidates().Select(c => c.Regno).OrderBy(r => r);
            Action<string, Action<Form>> filter = (item, answer) =>
                Answering(() => MenuItem(page, "groupView", item).PerformClick(), dialog => { answer(dialog); return true; });
            OnScreen(page, () =>
            {
                Assert.Subset(new HashSet<string>(listed()), new HashSet<string>(rows.Select(r => r.Regno)));
                filter(StringTable.qli(), dialog => { All(dialog).OfType<ComboBox>().Single().SelectedItem = cls; Click(dialog, StringTable.oyb()); });
                Assert.Equal(rows.Take(2).Select(r => r.Regno).OrderBy(r => r), listed());
                filter(StringTable.qil(), dialog => { All(dialog).OfType<TextBox>().Single().Text = rows[2].Regno; Click(dialog, StringTable.oyb()); });
                Assert.Equal(new[] { rows[2].Regno }, listed());
                filter(StringTable.qlh(), dialog => { All(dialog).OfType<TextBox>().Single().Text = rows[1].Name.ToLower(); Click(dialog, StringTable.qlp()); });
                Assert.Equal(new[] { rows[1].Regno }, listed());
                MenuItem(page, "groupView", "Yesterday").PerformClick();
                Assert.Empty(listed().Intersect(rows.Select(r => r.Regno)));
                MenuItem(page, "groupView", "Today").PerformClick();
                Assert.Subset(new HashSet<string>(listed()), new HashSet<string>(rows.Select(r => r.Regno)));
                filter(StringTable.qil(), dialog => { All(dialog).OfType<TextBox>().Single().Text = Unique("Z"); Click(dialog, StringTable.oyb()); });
                Assert.Empty(listed());
            });
        }

        /// <summary>
        /// Runs a Lectures page test on two candidates of one class with three lectures of a
        /// content package installed for it: the package's subject is written as ContentTests
        /// writes one and put in the content store as its catalogue would (the catalogue itself
        /// rests on a hidden text).
        /// </summary>
        private static void OnLecturesPage(Action<App.Views.CandidateListPanel2, List<LectureTable>, Func<IEnumerable<string>>> test)
        {
            string content = Unique("BIO"), root = Path.Combine(AppConfig.DataRoot, Unique("content"));
            ServiceLocator.GetApiService().Entries()[content] = new Subject(ContentTests.WriteSubject(root, true), root);
            var candidates = new List<CandidateTable> { new CandidateTable { Regno = Unique("L"), Name = "Ada" }, new CandidateTable { Regno = Unique("L"), Name = "Bo" } };
            Assert.True(App.Services.CandidateRepository.AddCandidates(candidates).IsSuccess());
            var lectures = new List<LectureTable>
            {
                new LectureTable { Code = Unique("LC"), Regno = candidates[0].Regno, ContentCode = content, Subject = "Week1" },
                new LectureTable { Code = Unique("LC"), Regno = candidates[0].Regno, ContentCode = content, Subject = "Week2" },
                new LectureTable { Code = Unique("LC"), Regno = candidates[1].Regno, ContentCode = content, Subject = "Week1" },
            };
            Assert.True(Await(cb => LectureRepository.ProcessCandidates(lectures, cb)).IsSuccess());
            var page = new App.Views.CandidateListPanel2(StringTable.CandidateListTitle(), null);
            try
            {
                OnScreen(page, () => test(page, lectures, () => Listed<App.Views.CandidateListView>(page).GetCandidates().Where(g => g.ContentCode == content).Select(g => g.Regno).OrderBy(r => r)));
            }
            finally
            {
                ServiceLocator.GetApiService().Entries().Remove(content);
            }
        }

        // The Lectures page lists the candidates' course groups and narrows them by regno, by
        // content, by licence status and by entry date; a regno without lectures shows none.
        [Fact]
        public void LecturesPageListsCourseGroupsAndFiltersThemByRegnoContentStatusAndDate()
        {
            OnLecturesPage((page, lectures, listed) =>
            {
                string[] both = lectures.Select(l => l.Regno).Distinct().OrderBy(r => r).ToArray();
                // A load that finds nothing says so in a message, which is closed.
                Action<string, Action<Form>, Func<bool>> filter = (item, answer, done) =>
                    Answering(() => MenuItem(page, "filterPanel", item).PerformClick(), Steps(dialog => { answer(dialog); return true; }), done);
                Pump(() => listed().SequenceEqual(both));
                filter(StringTable.RegnoFilterText(), dialog => { All(dialog).OfType<TextBox>().Single().Text = both[1].ToLower(); Click(dialog, StringTable.ConfirmText()); }, () => listed().SequenceEqual(new[] { both[1] }));
                filter(StringTable.CodeFilterText(), dialog => { All(dialog).OfType<ComboBox>().Single().SelectedItem = lectures[0].ContentCode; Click(dialog, StringTable.ConfirmText()); }, () => listed().SequenceEqual(both));
                filter(StringTable.RegnoFilterText(), dialog => { All(dialog).OfType<TextBox>().Single().Text = Unique("N"); Click(dialog, StringTable.ConfirmText()); }, () => Listed<App.Views.CandidateListView>(page).ItemCount() == 0);
                filter(StringTable.StatusFilterText(), dialog => { All(dialog).OfType<ComboBox>().Single().SelectedItem = StringTable.StatusNoText(); Click(dialog, StringTable.ConfirmText()); }, () => listed().SequenceEqual(both));
                Answering(() => MenuItem(page, "filterPanel", "Yesterday").PerformClick(), Steps(), () => !listed().Any());
            });
        }

        // The Lectures page's edit menu deletes the unlicensed lectures of the listed course groups.
        [Fact]
        public void LecturesPageDeletesTheListedGroupsUnlicensedLectures()
        {
            OnLecturesPage((page, lectures, listed) =>
            {
                Pump(() => listed().Count() == 2);
                Answering(() => MenuItem(page, "editMenu", StringTable.DeleteText()).PerformClick(), Press(StringTable.DeleteText()), () => !listed().Any());
                Assert.All(lectures, lecture => Assert.Null(LectureRepository.FindLectureByCode(lecture.Code)));
            });
        }

        // The Lectures page's edit menu asks the online service to licence the listed groups'
        // lectures under the name given; the service refuses, the page says so and the lectures
        // stay unlicensed.
        [Fact]
        public void LecturesPageSaysTheLicenceRequestWasRefusedAndTheLecturesStayUnlicensed()
        {
            OnLecturesPage((page, lectures, listed) =>
            {
                Pump(() => listed().Count() == 2);
                bool refused = false;
                Answering(() => MenuItem(page, "editMenu", StringTable.LicenseText()).PerformClick(), Steps(
                    dialog => { All(dialog).OfType<TextBox>().Single().Text = "JSS1"; Click(dialog, StringTable.ExportText()); return true; },
                    message => { refused = ((ModalForm)message).Title == StringTable.ExportLecturesTitle(); return false; }), () => refused);
                Assert.All(lectures, lecture => Assert.False(LectureRepository.IsLicenseValid(LectureRepository.FindLectureByCode(lecture.Code))));
            });
        }

        // Opens the dropdown entry of a page's item and answers its dialog: the value typed in its
        // text field or picked in its list, then the button; the loop runs until done holds.
        static List<string> Find(object page, string field, string entry, string value, string button, Func<bool> done)
        {
            return Answering(() => MenuItem(page, field, entry).PerformClick(), Steps(dialog =>
            {
                Control input = All(dialog).First(c => c is TextBox || c is ComboBox);
                if (input is ComboBox list) list.SelectedItem = value; else input.Text = value;
                Click(dialog, button);
                return true;
            }), done);
        }

        // The Scorecards page's manager lists the stored scorecards, finds them by group and deletes
        // the listed ones; a group without scorecards shows the page's empty result.
        [Fact]
        public void TheScorecardManagerListsFindsByGroupAndDeletes()
        {
            string a = Unique("A"), b = Unique("B"), group = Unique("G"), empty = Unique("G");
            Assert.True(App.Services.CandidateRepository.AddCandidates(new List<CandidateTable> { new CandidateTable { Regno = a, Name = "Ada", ClassName = group }, new CandidateTable { Regno = b, Name = "Bo", ClassName = empty } }).IsSuccess());
            var cards = new List<ScorecardTable>
            {
                new ScorecardTable { Code = Unique("SC"), Regno = a, ClassName = group, BatchNo = "B1", ContentCode = "MATH", Subject = "Algebra", Status = TestTable.PENDING_STATUS },
                new ScorecardTable { Code = Unique("SC"), Regno = b, ClassName = Unique("G"), BatchNo = "B1", ContentCode = "MATH", Subject = "Algebra", Status = TestTable.PENDING_STATUS },
            };
            Assert.True(Await(cb => ScorecardService2.AddScorecards(cards, cb)).IsSuccess());

            var page = new App.Views.ManagePanel(StringTable.qhc(), null);
            page.OnActivated();
            try
            {
                var list = (App.Views.ScorecardListView2)page.ItemControl().Controls.OfType<Alerts.PageNavigator>().Single().Source;
                Pump(() => list.GetScorecards().Count(c => cards.Any(d => d.Code == c.Code)) == 2);

                Find(page, "filterPanel", StringTable.qli(), group, StringTable.oyb(), () => list.GetScorecards().Count == 1);
                Assert.Equal(cards[0].Code, list.GetScorecards().Single().Code);
                Answering(() => MenuItem(page, "editMenu", StringTable.pob()).PerformClick(), Press(StringTable.delete()), () => ScorecardService2.FindByCode(cards[0].Code) == null);
                Assert.NotNull(ScorecardService2.FindByCode(cards[1].Code));

                List<string> seen = Find(page, "filterPanel", StringTable.qli(), empty, StringTable.oyb(), () => list.GetScorecards().Count == 0);
                Assert.Contains(seen, d => d.StartsWith(StringTable.rel() + ":"));
            }
            finally
            {
                // The page, never shown here, must not hear later changes.
                DropListHooks();
            }
        }

        // Results are exported as PDF by a headless browser found under the data folder (this
        // machine's Chromium linked in where the program's browser download would put it).
        [Fact]
        public void AResultPageIsExportedAsPdf()
        {
            string chrome = Path.Combine(AppConfig.DataRoot, "Chrome", "Linux-1.0.0.0", "chrome-linux64");
            Directory.CreateDirectory(chrome);
            if (!File.Exists(Path.Combine(chrome, "chrome")))
                System.Diagnostics.Process.Start("ln", "-s /usr/bin/chromium " + Path.Combine(chrome, "chrome")).WaitForExit();

            string pdf = Path.Combine(AppConfig.DataRoot, Unique("result") + ".pdf");
            Assert.True(Svg.Elements.PdfExportJob.IsBrowserInstalled());
            Assert.True(Task.Run(() => Svg.Elements.PdfExportJob.ExportPdfAsync("<html><body><h1>Ada: 40/50</h1></body></html>", pdf)).Result);
            Assert.StartsWith("%PDF", File.ReadAllText(pdf).Substring(0, 8));
        }

        // A result grid is printed (here to a file, through this machine's CUPS printer).
        [Fact]
        public void AResultGridIsPrintedToAFile()
        {
            string target = Path.Combine(AppConfig.DataRoot, Unique("print"), "results");
            Directory.CreateDirectory(Path.GetDirectoryName(target));
            using (var grid = new DataGridView())
            using (var host = new Form())
            {
                host.Controls.Add(grid);
                grid.Columns.Add("Name", "Name");
                grid.Columns.Add("Score", "Score");
                grid.Rows.Add("Ada", "40");
                // Mono's print dialog, then its save dialog for the file.
                Answering(() => ExcelExporter.PrintGrid(grid, "Results"), Steps(Press("OK", "Print to fil&e"), FileAnswer(target)), () => File.Exists(target));
            }
            string printed = File.ReadAllText(target);
            Assert.StartsWith("%!PS", printed);
            Assert.Contains("%%Pages: 1", printed);
        }

        // The Tests page's settings tab shows every field and Save, refuses an obtainable mark out
        // of its range and saves one in range to the settings the devices are given. (Reading them
        // back rests on hidden texts: the separators ServerSettings strips from each stored key.)
        [Fact]
        public void TheTestSettingsTabSavesAMarkInRange()
        {
            string key = new ServerSettings(false) { TestObtainableMark = 4242 }.ToArray().Single(kv => Equals(kv.Value, 4242)).Key;
            Func<string> stored = () => SettingsCache.CachedSettings.Where(s => s.Key == key).Select(s => s.Value).SingleOrDefault();
            Control tab = new App.Views.TestsTab().CreateItemControl(2);
            // Sized, then put in the shown window, as the navigator does.
            tab.Size = new Size(800, 600);
            using (var host = new Form { ClientSize = tab.Size })
            {
                host.Show();
                host.Controls.Add(tab);
                Application.DoEvents();
                // Every field and Save lie within the page's panel, and the page scrolls to them.
                Control fields = tab.Controls[0];
                Assert.All(fields.Controls.Cast<Control>(), c => Assert.True(fields.ClientRectangle.Contains(c.Bounds)));
                Assert.True(((ScrollableControl)tab).VerticalScroll.Visible);
                var mark = fields.Controls.OfType<Svg.Elements.TextInputPanel>().First();
                var save = fields.Controls.OfType<NiceViews.RoundButton>().Single();
                mark.Input.Text = "20000";
                save.PerformClick();
                Assert.True(mark.HasError());
                mark.Input.Text = "80";
                save.PerformClick();
                for (int i = 0; i < 100 && stored() != "80"; i++)
                {
                    Application.DoEvents();
                    System.Threading.Thread.Sleep(100);
                }
            }
            Assert.Equal("80", stored());
        }
    
        // Licences come from the online service, which refuses them here: the scorecards sent
        // for licensing stay unlicensed.
        [Fact]
        public void RefusedLicenceRequestsLeaveScorecardsUnlicensed()
        {
            var card = new ScorecardTable { Code = Unique("SC"), Regno = "R1", BatchNo = "B1", ContentCode = "MATH", Subject = "Algebra", Status = "" };
            Assert.True(ScorecardService2.InsertScorecard(card).IsSuccess());

            Assert.False(Await(cb => ScorecardService.GetInstance().UploadScorecards(new List<ScorecardTable> { card }, "B1", cb)).IsSuccess());
            Assert.True(string.IsNullOrEmpty(ScorecardService2.FindByCode(card.Code).License));
        }
    
        // The Tests page's general item lists the stored tests, finds them by batch and deletes the
        // listed ones not taken (a submitted one stays); a batch without tests shows the page's
        // empty result.
        [Fact]
        public void TheTestsPageListsFindsByBatchAndDeletesTestsNotTaken()
        {
            string regno = Unique("R"), batch = Unique("X");
            Assert.True(App.Services.CandidateRepository.AddCandidates(new List<CandidateTable> { new CandidateTable { Regno = regno, Name = "Ada" } }).IsSuccess());
            var tests = new List<TestTable>
            {
                new TestTable { Code = Unique("T"), Regno = regno, BatchNo = batch, ContentCode = "c1", Status = TestTable.PENDING_STATUS },
                new TestTable { Code = Unique("T"), Regno = regno, BatchNo = batch, ContentCode = "c1", Status = TestTable.SUBMITTED_STATUS },
                new TestTable { Code = Unique("T"), Regno = regno, BatchNo = Unique("X"), ContentCode = "c1", Status = TestTable.PENDING_STATUS },
            };
            Assert.True(Await(cb => TestTableRepository.AddTests(tests, cb)).IsSuccess());

            var page = new App.Views.CandidateHomePanel(StringTable.GetGeneralInfoLabel(), null);
            page.OnActivated();
            try
            {
                var list = (App.Views.TestCardList)page.ItemControl().Controls.OfType<Alerts.PageNavigator>().Single().Source;
                Pump(() => list.GetTests().Count(t => t.Regno == regno) == 3);

                Find(page, "mFilterBox", StringTable.GetString1790(), batch.ToLower(), StringTable.GetString1424(), () => list.GetTests().Count == 2);
                Answering(() => MenuItem(page, "mTableViewContextMenu", StringTable.GetString1840()).PerformClick(), Press(StringTable.GetString1840()), () => TestTableRepository.FindTestByCode(tests[0].Code) == null);
                Assert.NotNull(TestTableRepository.FindTestByCode(tests[1].Code));

                List<string> seen = Find(page, "mFilterBox", StringTable.GetString1790(), Unique("X"), StringTable.GetString1424(), () => list.GetTests().Count == 0);
                Assert.Contains(seen, d => d.StartsWith(StringTable.GetString2960() + ":"));
            }
            finally
            {
                // The page, never shown here, must not hear later changes.
                DropListHooks();
            }
        }
    
        // A candidate's photo is saved under the regno's file name; handed out shrunk, a photo
        // over 256 pixels is scaled down on disk, keeping its shape.
        [Fact]
        public void ACandidatesPhotoIsSavedAndShrunkWhenHandedOut()
        {
            var repository = ServiceLocator.GetSyncService();
            var candidate = new CandidateTable { Regno = Unique("P") };
            using (var photo = new Bitmap(600, 300))
            using (var stream = new MemoryStream())
            {
                photo.Save(stream, System.Drawing.Imaging.ImageFormat.Png);
                stream.Position = 0;
                repository.SavePhotoFromStream(candidate, stream);
            }
            Assert.Equal(repository.GetPhotoFileName(candidate.Regno), candidate.Photo);

            string sent = repository.GetPhotoBase64(candidate, false, true);
            using (var image = Image.FromStream(new MemoryStream(Convert.FromBase64String(sent))))
                Assert.Equal(new Size(256, 128), image.Size);
            using (var stored = Image.FromFile(repository.GetPhotoPath(candidate)))
                Assert.Equal(new Size(256, 128), stored.Size);
        }
    
        // A day on which nothing was stored: the custom date range of a page's date filters.
        static bool InTwoThousandOne(Form dialog)
        {
            foreach (DateTimePicker picker in All(dialog).OfType<DateTimePicker>())
                picker.Value = new DateTime(2001, 1, 1);
            Click(dialog, "Show");
            return true;
        }

        // The Tests page's results item lists the stored results and finds them by group; a day
        // without results shows the page's empty result. (The result cards, and so the sorts, rest
        // on hidden texts: decoding a result reads TestSettings from ServerSettings.ToArray.)
        [Fact]
        public void TheResultsItemListsAndFindsResultsByGroup()
        {
            string a = Unique("A"), b = Unique("B"), c = Unique("C"), group = Unique("G");
            Assert.True(App.Services.CandidateRepository.AddCandidates(new List<CandidateTable> { new CandidateTable { Regno = a, Name = "Ada", ClassName = group }, new CandidateTable { Regno = b, Name = "Bo", ClassName = group }, new CandidateTable { Regno = c, Name = "Cy" } }).IsSuccess());
            ResultService.AddRange(new[] { a, b, c }.Select(regno => new ResultTable { Regno = regno, TestCode = Unique("T"), ClassName = regno == c ? Unique("G") : group, Data = "{}" }).ToArray());

            var page = new App.Views.ReportPage(StringTable.GetTestResultsLabel(), null);
            page.OnActivated();
            var list = (App.Views.ResultsListView)page.ItemControl().Controls.OfType<Alerts.PageNavigator>().Single().Source;
            Pump(() => list.GetResults().Count(r => r.Regno == a || r.Regno == b || r.Regno == c) == 3);

            Find(page, "FilterDropdown", StringTable.GetByGroupText(), group, StringTable.GetSearchText(), () => list.GetResults().Count == 2);
            Assert.Equal(new[] { a, b }, list.GetResults().Select(r => r.Regno).OrderBy(r => r));

            bool empty = false;
            Answering(() => MenuItem(page, "FilterDropdown", "Custom_date").PerformClick(), Steps(InTwoThousandOne, d => { empty = ((ModalForm)d).Title == StringTable.GetLoadFailedTitle(); return false; }), () => empty);
            Assert.Empty(list.GetResults());
        }

        // The Scorecards page's results list the submitted scorecards, find them by group, sort them
        // by name and show each candidate's name and score (decrypted from the card) in the columns
        // view; a day without results shows the page's empty result.
        [Fact]
        public void TheScorecardResultsListFindSortAndShowScores()
        {
            string a = Unique("A"), b = Unique("B"), c = Unique("C"), group = Unique("G");
            Assert.True(App.Services.CandidateRepository.AddCandidates(new List<CandidateTable> { new CandidateTable { Regno = a, Name = "Zed", ClassName = group }, new CandidateTable { Regno = b, Name = "Amy", ClassName = group }, new CandidateTable { Regno = c, Name = "Bo" } }).IsSuccess());
            Func<string, double, ScorecardTable> card = (regno, score) =>
            {
                string code = Unique("SCORECARD");
                string result = Newtonsoft.Json.JsonConvert.SerializeObject(new Dictionary<string, object>
                {
                    [StringTable.TitleKey()] = "Maths", [StringTable.NameKey()] = "Term 1", [StringTable.TagKey()] = "",
                    [StringTable.SummaryOwnerKey()] = "Algebra", [StringTable.SummaryTimestampKey()] = 0, [StringTable.ValueKey()] = 50,
                    [StringTable.SummaryScoreKey()] = score, [StringTable.ItemCountKey()] = 20, [StringTable.GroupsKey()] = new Dictionary<string, object>(),
                });
                return new ScorecardTable { Code = code, Regno = regno, ClassName = regno == c ? Unique("G") : group, BatchNo = "B1", ContentCode = "MATH", Status = TestTable.SUBMITTED_STATUS, License = "L", Result = CryptoHelper.EncryptAes(result, SubmissionStore.DeriveKey(code)) };
            };
            Assert.True(Await(cb => ScorecardService2.AddScorecards(new List<ScorecardTable> { card(a, 31.5), card(b, 44), card(c, 10) }, cb)).IsSuccess());

            var page = new App.Views.ScorecardPage(StringTable.PageTitle(), null);
            page.OnActivated();
            var list = (App.Views.ScorecardListView)page.ItemControl().Controls.OfType<Alerts.PageNavigator>().Single().Source;
            Pump(() => list.GetScorecards().Count(s => s.Regno == a || s.Regno == b || s.Regno == c) == 3);

            Find(page, "commandBar", StringTable.FilterSessionText(), group, StringTable.SearchButtonText(), () => list.GetScorecards().Count == 2);
            MenuItem(page, "sortMenu", StringTable.GetString336()).PerformClick();
            Assert.Equal(new[] { b, a }, list.GetScorecards().Select(s => s.Regno));
            System.Data.DataTable columns = null;
            Answering(() => MenuItem(page, "exportMenu", StringTable.ExportColumnsText()).PerformClick(), d => { columns = (System.Data.DataTable)All(d).OfType<DataGridView>().Single().DataSource; return false; });
            Assert.Equal(new object[] { "Amy", "Zed" }, columns.Rows.Cast<System.Data.DataRow>().Select(r => r[StringTable.GetString336()]));
            Assert.Equal(new object[] { "44", "31" }, columns.Rows.Cast<System.Data.DataRow>().Select(r => r[StringTable.GetObservableScore()]));

            bool empty = false;
            Answering(() => MenuItem(page, "commandBar", "Custom_date").PerformClick(), Steps(InTwoThousandOne, d => { empty = ((ModalForm)d).Title == StringTable.LoadErrorTitle(); return false; }), () => empty);
            Assert.Empty(list.GetScorecards());
        }
    }
}
